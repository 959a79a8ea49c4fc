#define USE_INTERNAL_FORM

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using DalleTro;
using ZALLELOR.MOFDll;
using BrideVio.Properties;
using TWUI = Telerik.WinControls.UI;

namespace BrideVio
{
	public partial class dglParamPdfSignature : Form
	{
		#region . Fields / Classes lanchers / Services

		/// <summary>
		/// Lancement de la boîte de dialogue en première importation
		/// </summary>
		public bool PremierImport = false;
		/// <summary>
		/// boîte de dialogue Patientez svp
		/// </summary>
		private dlgWait frm;

		private IContainer components;
		private Button btnTestParam;
		private TWUI.RadTextBox txtPdfMarginTop;
		private TWUI.RadLabel lblpdfTopMargin;
		private TWUI.RadTextBox txtCodeRegroupement;
		private Button btnOk;
		private OpenFileDialog dlgFindFile;
		private TWUI.RadLabel radLabel2;
		private OpenFileDialog dlgFindImage;
		private TWUI.RadTextBox txtLngRefGroupe;
		private TWUI.RadLabel radLabel3;
		private TWUI.RadLabel radLabel4;
		private TWUI.RadTextBox txtLngMobile;
		private TWUI.RadLabel radLabel5;
		private TWUI.RadTextBox txtMobile;
		private TWUI.RadLabel radLabel11;
		private TWUI.RadDropDownList cboModeEnvoi;
		private TWUI.RadLabel lblFondDePage;
		private TWUI.RadLabel labOptionsEnvoi;
		private TWUI.RadLabel labParamRechercheAdresse;
		private Button btnCancel;
		private TWUI.RadLabel radLabel10;
		private TWUI.RadDropDownList cboFondDePage;
		private TWUI.RadTextBox txtMail;
		private TWUI.RadLabel radLabel1;
		private PictureBox h_termeemail;
		private PictureBox h_lngmobile;
		private PictureBox h_lngregroupement;
		private PictureBox h_termeregroupement;
		private PictureBox picInfoBulle;
		private PictureBox h_termemobile;
		private TWUI.RadLabel lblcmHautDocument;
		private TWUI.RadPanel radPanel2;
		private TWUI.RadPanel radPanel3;
		private TWUI.RadPanel radPanel5;
		private TWUI.RadPanel radPanel7;
		private TWUI.RadPanel radPanel8;
		private TWUI.RadPanel radPanel9;
		private TWUI.RadPanel radPanel10;
		private Panel panel1;
		private PictureBox h_rechercheavance;
		private TWUI.RadCheckBox chkMethode;
		private TWUI.RadCheckBox chkFondPageOu;
		private TWUI.RadLabel labAutres;
		private TWUI.RadCheckBox chkSuppressionFichier;
		private TWUI.RadLabel radLabel6;
		private TWUI.RadPanel radPanel11;
		private PictureBox h_lngNewDocument;
		private TWUI.RadLabel radLabel7;
		private TWUI.RadTextBox txtLngNewDocument;
		private TWUI.RadLabel radLabel8;
		private PictureBox h_termeNewDocument;
		private TWUI.RadTextBox txtCodeNewDocument;
		private Panel panel2;
		private PictureBox h_supprimeimport;
		private Button btnDefZoneAdresse;
		private TWUI.RadTextBox txtPdfMarginHeight;
		private TWUI.RadTextBox txtPdfMarginWidth;
		private TWUI.RadTextBox txtPdfMarginLeft;
		private Label label1;
		private Label label2;
		private Label label3;
		private TWUI.RadPanel radPanel12;
		private PictureBox pictureBox1;
		private TWUI.RadLabel radLabel9;
		private TWUI.RadTextBox radTextBox1;
		private TWUI.RadLabel radLabel12;
		private PictureBox h_termenomdestinataire;
		private TWUI.RadTextBox txtNomDestinataire;
		private Label label4;

		public String FichierTester = "";
		public String TypeRupture = "CHGMT_VALEUR";
		public String LngChgmtValeur = "0";
		public String TermeCherche = "";
		public String NbPages = "1";
		public String ValeurCherchee = "";
		public String ZoneTerme = "";
		public String CritereRupture = "";
		private string _FichierEnCours = "";

		// Utilitaire de formatage de données
		clsFunction Utils = new clsFunction();

		#endregion . Fields / Classes lanchers / Services

		#region Main

		public dglParamPdfSignature()
		{
#if USE_INTERNAL_FORM
			frm = Globals.ThisAddIn.StartWait("Ouverture en cours...");
#endif
			InitializeComponent();
#if USE_INTERNAL_FORM
			Globals.ThisAddIn.StopWait(frm);
#endif
		}

		private void dglParamPdf_Load(object sender, EventArgs e)
		{
			cboModeEnvoi.Text = Globals.Ribbons.BelveVikRubban.cboAction.Text;
			cboModeEnvoi.Enabled = PremierImport;

			txtCodeRegroupement.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
			txtLngRefGroupe.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth;

			chkMethode.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode == Settings.Default.SeachAdvancedMethod);
			txtMail.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode;
			txtMobile.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.Mobile;
			txtLngMobile.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.MobileWitdh;
			txtNomDestinataire.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.NomDestinataire;
			// Zone Origine
			txtPdfMarginTop.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop, "38");
			txtPdfMarginTop.Left = (lblpdfTopMargin.Left + 170);
			txtPdfMarginLeft.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneLeft, "104");
			txtPdfMarginWidth.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneWidth, "106");
			txtPdfMarginHeight.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneHeight, "45");

			// La liste des fonds de pages
			Utils.ChargeComboTelerik(Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPath, cboFondDePage, Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage);
			cboFondDePage.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage;
			chkFondPageOu.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPageOnlyInFirstPage;
			chkFondPageOu.Visible = cboFondDePage.Text.ToUpper() != "AUCUN";

			// Méthode de recherche
			chkMethode.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode == Settings.Default.SeachAdvancedMethod);

            // Numérotation des documents
            txtCodeNewDocument.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCode;
            txtLngNewDocument.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCodeWidth;

			picInfoBulle.Visible = false;

			TypeRupture = Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingType;
			LngChgmtValeur = Globals.Ribbons.BelveVikRubban._RibbonParameters.LngChangedValue;
			TermeCherche = Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchTerm;
			NbPages = Globals.Ribbons.BelveVikRubban._RibbonParameters.NbPages;
			ValeurCherchee = Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchValue;
			ZoneTerme = Globals.Ribbons.BelveVikRubban._RibbonParameters.AreaTerm;
			CritereRupture = Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingCriteria;

			ZALLELOR.MOFDll.Outils.Info(this);

			// Gestion du fichier en cours de traitement
			_FichierEnCours = FichierTester;
			FichierTester = "";

			// Gestion du paramètre pour la suppression des fichiers
			labAutres.Visible = true;
			chkSuppressionFichier.Visible = true;
			chkSuppressionFichier.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.DeleteFile;
		}

		#endregion Main

		#region Display methods

		private void cboModeEnvoi_SelectedIndexChanged(object sender, TWUI.Data.PositionChangedEventArgs e)
		{
		}

		#endregion Display methods

		private void AfficheInfoBulle(TWUI.RadTextBox ActuelSaisie)
		{
			if (!picInfoBulle.Visible)
			{
				picInfoBulle.Top = (ActuelSaisie.Parent.Top - picInfoBulle.Height);
				picInfoBulle.Left = ActuelSaisie.Parent.Left;
				picInfoBulle.Visible = true;
			}
		}

		private void txtLngRefGroupe_TextChanged(object sender, EventArgs e)
		{
			String strSauv = txtLngRefGroupe.Text;
			try
			{
				if (txtLngRefGroupe.Text != "")
					int.Parse(txtLngRefGroupe.Text);
			}
			catch (Exception)
			{
				MessageBox.Show("La longueur doit-être un nombre entier !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtLngRefGroupe.Text = strSauv.Substring(0, strSauv.Length - 1);
			}
		}

		private void txtPdfMarginTop_Validating(object sender, CancelEventArgs e)
		{
			string sep = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
			txtPdfMarginTop.Text = txtPdfMarginTop.Text.Replace(",", sep);
			txtPdfMarginTop.Text = txtPdfMarginTop.Text.Replace(".", sep);
		}

		private void txtCodeRegroupement_Validating(object sender, CancelEventArgs e)
		{
			picInfoBulle.Visible = false;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Globals.Ribbons.BelveVikRubban.cboAction.Text = cboModeEnvoi.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode = txtCodeRegroupement.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth = txtLngRefGroupe.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode = txtMail.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.Mobile = txtMobile.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.MobileWitdh = txtLngMobile.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.NomDestinataire = txtNomDestinataire.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop = txtPdfMarginTop.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneLeft = txtPdfMarginLeft.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneWidth = txtPdfMarginWidth.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneHeight = txtPdfMarginHeight.Text;

			if (chkMethode.Checked)
				Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode = Settings.Default.SeachAdvancedMethod;
			else
				Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode = Settings.Default.SearchSimpleMethod;

			Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage = cboFondDePage.Text;

			Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOu.Checked;

			Globals.Ribbons.BelveVikRubban._RibbonParameters.DeleteFile = chkSuppressionFichier.Checked;

			Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCode = txtCodeNewDocument.Text;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCodeWidth = txtLngNewDocument.Text;

			// Caractéristiques du signature en plus :)
			Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingType = TypeRupture;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.LngChangedValue = LngChgmtValeur;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchTerm = TermeCherche;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.NbPages = NbPages;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchValue = ValeurCherchee;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.AreaTerm = ZoneTerme;
			Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingCriteria = CritereRupture;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnTestParam_Click(object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty(_FichierEnCours))
			{
				if (dlgFindFile.ShowDialog() == DialogResult.OK)
					FichierTester = dlgFindFile.FileName;
				else
					return;
			}
			else
				FichierTester = _FichierEnCours;
			DalleTro.DalleTro ed = new DalleTro.DalleTro();
			// Valeurs par défaut si non saisie
			try
			{
				Int32 intLngRefGroupe;
				Int32.TryParse(txtLngRefGroupe.Text, out intLngRefGroupe);
				Int32 intLngMobile;
				Int32.TryParse(txtLngMobile.Text, out intLngMobile);

				String strMethode = "";
				if (chkMethode.Checked)
					strMethode = Settings.Default.SeachAdvancedMethod;
				
				MessageBox.Show(ed.TestPdfReader(FichierTester, float.Parse(Utils.FormatNumber(txtPdfMarginLeft.Text, "104")),
													float.Parse(Utils.FormatNumber(txtPdfMarginTop.Text, "38")),
													float.Parse(Utils.FormatNumber(txtPdfMarginWidth.Text, "106")),
													float.Parse(Utils.FormatNumber(txtPdfMarginHeight.Text, "45")),
													1,
													txtCodeRegroupement.Text,
													intLngRefGroupe,
													txtMobile.Text,
													intLngMobile,
													"",
													0,
													txtMail.Text,
													txtMobile.Text,
													strMethode,
													txtNomDestinataire.Text
													)
												, "Test emplacement de l'adresse", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exp)
			{
				MessageBox.Show("Une erreur est survenue lors de votre test : " + exp.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void cboFondDePage_SelectedIndexChanged(object sender, TWUI.Data.PositionChangedEventArgs e)
		{
			chkFondPageOu.Visible = (cboFondDePage.Text.ToUpper() != "AUCUN");
		}

		private void btnDefZoneAdresse_Click(object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty(_FichierEnCours))
			{
				if (dlgFindFile.ShowDialog() == DialogResult.OK)
					FichierTester = dlgFindFile.FileName;
				else
					return;
			}
			else
				FichierTester = _FichierEnCours;
			try
			{
				using (DalleTro.DalleTro ed = new DalleTro.DalleTro())
				{
					// Mettre le fichier dans la zone de recherche

					frmZone dlg = new frmZone();
					dlg.PdfPath = FichierTester;
					dlg.Methode = chkMethode.Checked ? Settings.Default.SeachAdvancedMethod : Settings.Default.SearchSimpleMethod;
					dlg.CarnetAdresse = !string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllCourrier.GetParametre(ParamName.CarnetAdresse, "", false));
					dlg.chkMethode.Checked = chkMethode.Checked;
					dlg.AfficherMethode = true;
					dlg.IsDigiposte = false;
					dlg.IsFacture = false;
					dlg.IsSignature = true;
					// Ajout des valeurs saisies
					dlg.txtLngMobileSIRET.Text = txtLngMobile.Text;
					dlg.txtLngRefGroupe.Text = txtLngRefGroupe.Text;
					dlg.txtRegroupement.Text = txtCodeRegroupement.Text;
					dlg.txtRefInterne.Text = "";
					dlg.txtAdresse.Text = txtNomDestinataire.Text;
					dlg.txtEmail.Text = txtMail.Text;
					dlg.txtMobileSIRET.Text = txtMobile.Text;
					dlg.TypeRypture = Utils.IsNull(TypeRupture, "CHGMT_VALEUR");
					dlg.tbLngChgmtValeur.Text = LngChgmtValeur;
					dlg.tbTermeCherche.Text = Utils.IsNull(TermeCherche, "Aucun");
					dlg.tbNbPages.Text = NbPages;
					dlg.tbValeurChercheeChgmtValeur.Text = Utils.IsNull(ValeurCherchee, "Aucun");
					dlg.tbZoneTerme.Text = Utils.IsNull(ZoneTerme, "");
					dlg.txtCritereRupture.Text = Utils.IsNull(CritereRupture, "");

					dlg.ShowDialog();
					txtCodeRegroupement.Text = dlg.txtRegroupement.Text;
					txtNomDestinataire.Text = dlg.txtAdresse.Text;
					txtMail.Text = dlg.txtEmail.Text;
					txtMobile.Text = dlg.txtMobileSIRET.Text;
					txtLngMobile.Text = dlg.txtLngMobileSIRET.Text;
					txtLngRefGroupe.Text = dlg.txtLngRefGroupe.Text;
					chkMethode.Checked = dlg.chkMethode.Checked;
					TypeRupture = dlg.cboTypeRupture.SelectedValue as string;
					LngChgmtValeur = dlg.tbLngChgmtValeur.Text;
					TermeCherche = dlg.tbTermeCherche.Text;
					NbPages = dlg.tbNbPages.Text;
					ValeurCherchee = dlg.tbValeurChercheeChgmtValeur.Text;
					ZoneTerme = dlg.tbZoneTerme.Text;
					CritereRupture = dlg.txtCritereRupture.Text;
				}
			}
			catch (Exception exp)
			{
				Globals.ThisAddIn.StopWait(frm);
				MessageBox.Show("Une erreur s'est produite lors de la définition de la zone de recherche : " + exp.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
