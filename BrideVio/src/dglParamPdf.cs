/*
 * Edits the PDF mail-sending parameters held in Globals.Ribbons.BelveVikRubban._RibbonParameters,
 * in the Courriers or Digiposte mode set by the ribbon's active tab. Load copies the parameters
 * into the controls and into private string buffers. btnZone_Click passes those values to frmZone
 * for interactive zone picking and copies its answers back. btnOk_Click checks the required terms,
 * writes everything back to the parameters and ribbon controls, then calls the ribbon's
 * ActiveOption or ActiveOptionDigiposte. AfficheOptionSelonModeEnvoi runs again whenever the mode
 * or zone values change, to relabel the sections and show or hide the optional panels. Cancel
 * skips the write-back, but Load and the Digiposte combo handler have already changed a few
 * parameters directly.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DalleTro;
using ZALLELOR.MOFDll;
using System.Threading;
using static ZALLELOR.MOFDll.Outils;
using static BrideVio.ThisAddIn;

namespace BrideVio
{
    /// <summary>
    /// Fenêtre pour de récupérer les paramètres d'envoi du courrier (PDF)
    /// </summary>
    public partial class dglParamPdf : Form
    {
        /// <summary>
        /// Must be set before the form is shown: Load uses it to enable the send-mode combos and
        /// show the background panel, and btnZone_Click passes it to frmZone as
        /// IsDocumentPrincipal.
        /// </summary>
        public bool PremierImport = false;

        /// <summary>
        /// Chemin pour le test du paramétrage
        /// </summary>
        public string FichierTester = "";

        /// <summary>
        /// Width of the mobile search term, which has no text box of its own. It is loaded from
        /// MobileWitdh, replaced by frmZone's width value after a zone pick, and written back on
        /// OK.
        /// </summary>
        public string LngMobile = "0";
        /// <summary>
        /// Buffers for break and search settings that this form has no controls for. Load
        /// overwrites these initial values, frmZone is the only place that edits them, and
        /// btnOk_Click saves them as they stand.
        /// </summary>
        private string TypeRupture = "CHGMT_VALEUR";
        private string LngChgmtValeur = "0";
        private string TermeCherche = "";
        private string NbPages = "1";
        private string ValeurCherchee = "";
        private string ZoneTerme = "";
        private string CritereRupture = "";
        private string SIRETCode = "";
        private string SIRETWidth = "0";
        /// <summary>
        /// Evaluated once, when the form is constructed, so switching the ribbon tab while the
        /// dialog exists does not change the mode it works in.
        /// </summary>
        private bool IsDigiposte = Globals.Ribbons.BelveVikRubban.ActiveTab == ParametersType.Digiposte;

        /// <summary>
        /// The two fixed entries of the Digiposte combo. The chosen text sets DigipostePayList and
        /// DigiposteOther, and Load picks the entry from DigipostePayList.
        /// </summary>
        private const String C_Bulletins = "Digiposte - Bulletins de paie";
        private const String C_Autres = "Digiposte - Autres";

        /// <summary>
        /// Helper used for number formatting, null defaults and filling the background combo.
        /// </summary>
        private clsFunction Utils = new clsFunction();

        #region Contrôles

        /// <summary>
        /// Container for the designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnTestParam;
        private Telerik.WinControls.UI.RadTextBox txtPdfMarginTop;
        private Telerik.WinControls.UI.RadTextBox txtCodeRegroupement;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.OpenFileDialog dlgFindFile;
        private System.Windows.Forms.OpenFileDialog dlgFindImage;
        private Telerik.WinControls.UI.RadTextBox txtLngRefGroupe;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadTextBox txtMobile;
        private Telerik.WinControls.UI.RadDropDownList cboModeEnvoi;
        private Telerik.WinControls.UI.RadLabel lblFondDePage;
        private Telerik.WinControls.UI.RadLabel labOptionsEnvoi;
        private Telerik.WinControls.UI.RadLabel labParamRechercheAdresse;
        private System.Windows.Forms.Button btnCancel;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadDropDownList cboFondDePage;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadCheckBox chkCommencerRecto;
        private System.Windows.Forms.PictureBox h_email;
        private System.Windows.Forms.PictureBox h_termeregroupement;
        private System.Windows.Forms.PictureBox h_refcourrier;
        private System.Windows.Forms.PictureBox h_matricule;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadPanel pnlEmail;
        private Telerik.WinControls.UI.RadPanel radPanel9;
        private Telerik.WinControls.UI.RadPanel pnlButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox h_rechercheavance;
        private Telerik.WinControls.UI.RadCheckBox chkMethode;
        private Telerik.WinControls.UI.RadCheckBox chkFondPageOu;
        private Telerik.WinControls.UI.RadLabel labAutres;
        private Telerik.WinControls.UI.RadCheckBox chkSuppressionFichier;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadPanel radPanel11;
        private System.Windows.Forms.PictureBox h_lngNewDocument;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadTextBox txtLngNewDocument;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private System.Windows.Forms.PictureBox h_termeNewDocument;
        private Telerik.WinControls.UI.RadTextBox txtCodeNewDocument;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox h_supprimeimport;
        private System.Windows.Forms.Button btnDefZoneAdresse;
        private Telerik.WinControls.UI.RadTextBox txtPdfMarginHeight;
        private Telerik.WinControls.UI.RadTextBox txtPdfMarginWidth;
        private Telerik.WinControls.UI.RadTextBox txtPdfMarginLeft;
        private System.Windows.Forms.PictureBox h_refFacture;
        private Telerik.WinControls.UI.RadTextBox txtLngRefInterne;
        private Telerik.WinControls.UI.RadTextBox txtRefInterne;
        private Telerik.WinControls.UI.RadTextBox txtRechercheComplementaire;
        private System.Windows.Forms.Label labRegroupementEnvoi;
        private Telerik.WinControls.UI.RadLabel labRechercheComplementaire;
        private Telerik.WinControls.UI.RadLabel labReferenceEnvoi;
        private System.Windows.Forms.Panel pnlFondDePage;
        private System.Windows.Forms.Panel pnlGeneral;
        private System.Windows.Forms.Panel pnlAutres;
        /// <summary>
        /// Shown in place of cboModeEnvoi in Digiposte mode. Both combos stay disabled unless
        /// PremierImport is set.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList cboModeEnvoiDigiposte;

        #endregion

        #region Initialisation

        /// <summary>
        /// Constructeur
        /// </summary>
        public dglParamPdf()
        {
            // Builds the controls declared above and wires their handlers; the rest of the class
            // relies on them existing.
            this.InitializeComponent();
        }

        /// <summary>
        /// Evénement sur chargement fenêtre
        /// </summary>
        private void dglParamPdf_Load(object sender, EventArgs e)
        {
            // Only one of the two send-mode combos is visible, chosen by the mode fixed at
            // construction.
            cboModeEnvoiDigiposte.Visible = IsDigiposte;
            cboModeEnvoi.Visible = !IsDigiposte;

            // The send mode can be changed only on the first import; after that the combos just
            // display the saved mode.
            cboModeEnvoi.Enabled = PremierImport;
            cboModeEnvoiDigiposte.Enabled = PremierImport;

            //Initialisation des paramètres de l'envoi simple au valeur en mémoire
            if (IsDigiposte)
            {
                // A false DigipostePayList selects the "Autres" entry, even when DigiposteOther is
                // also false.
                cboModeEnvoiDigiposte.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList ? C_Bulletins : C_Autres;
            }
            else
            {
                cboModeEnvoi.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode;
            }

            // The recto option is offered only when it is already on. When it is off, the box is
            // hidden and unchecked, so btnOk_Click keeps RectoBeggining false.
            if (Globals.Ribbons.BelveVikRubban._RibbonParameters.RectoBeggining == true)
            {
                chkCommencerRecto.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.RectoBeggining;
                chkCommencerRecto.Visible = true;
            }
            else
            {
                chkCommencerRecto.Checked = false;
                chkCommencerRecto.Visible = false;
            }

            // Checked only when the saved method equals the advanced-method setting. Any other
            // value leaves it unchecked, and btnOk_Click then saves the simple method.
            chkMethode.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode == Properties.Settings.Default.SeachAdvancedMethod);

            txtRefInterne.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
            txtLngRefInterne.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth;
            LngMobile = Globals.Ribbons.BelveVikRubban._RibbonParameters.MobileWitdh;
            // The complementary search box holds the SIRET term in Digiposte mode and the e-mail
            // term otherwise, which matches how btnOk_Click and btnZone_Click read it back.
            txtRechercheComplementaire.Text = Globals.Ribbons.BelveVikRubban.ActiveTab == ParametersType.Digiposte
                                            ? Globals.Ribbons.BelveVikRubban._RibbonParameters.SIRETCode
                                            : Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode;
            txtMobile.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.Mobile;
            txtCodeRegroupement.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
            txtLngRefGroupe.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth;

            // Runs after the fields above are filled, so labels and panel visibility match the
            // loaded mode.
            AfficheOptionSelonModeEnvoi();
            // Normalises the stored top margin to the current culture's separator and writes it
            // straight back into the shared parameters. Example: under a culture using ",", "40.5"
            // becomes "40,5"; under one using ".", "40,5" becomes "40.5". The other three margins
            // go to FormatNumber as stored.
            string decimalseparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop = Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop.Replace(",", decimalseparator);
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop = Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop.Replace(".", decimalseparator);
            // Each margin goes through FormatNumber with its own second argument: 40 for top, 100
            // for left, 50 for width and 110 for height.
            txtPdfMarginTop.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop, "40");
            txtPdfMarginLeft.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneLeft, "100");
            txtPdfMarginWidth.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneWidth, "50");
            txtPdfMarginHeight.Text = Utils.FormatNumber(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneHeight, "110");

            // Fills the background combo using the configured background path and current page,
            // then selects the saved page by its text.
            Utils.ChargeComboTelerik(Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPath, this.cboFondDePage, Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage);
            cboFondDePage.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage;
            this.chkFondPageOu.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPageOnlyInFirstPage;
            // The comparison is made in upper case, so "Aucun" in any letter case hides the
            // first-page-only option.
            this.chkFondPageOu.Visible = (this.cboFondDePage.Text.ToUpper() != "AUCUN");

            // En fonction du paramètrage on coche ou décoche la méthode avancé de recherche
            this.chkMethode.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode == Properties.Settings.Default.SeachAdvancedMethod);

            this.txtCodeNewDocument.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCode;
            this.txtLngNewDocument.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCodeWidth;
            // Copies the break and search settings into the buffers that btnZone_Click hands to
            // frmZone.
            TypeRupture = Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingType;
            LngChgmtValeur = Globals.Ribbons.BelveVikRubban._RibbonParameters.LngChangedValue;
            TermeCherche = Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchTerm;
            NbPages = Globals.Ribbons.BelveVikRubban._RibbonParameters.NbPages;
            ValeurCherchee = Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchValue;
            ZoneTerme = Globals.Ribbons.BelveVikRubban._RibbonParameters.AreaTerm;
            CritereRupture = Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingCriteria;
            if (IsDigiposte)
            {
                SIRETCode = Globals.Ribbons.BelveVikRubban._RibbonParameters.SIRETCode;
                SIRETWidth = Globals.Ribbons.BelveVikRubban._RibbonParameters.SIRETWidth;
            }

            Outils.Info(this);

            // Cleared on every load so that no earlier file is reported. A successful test or zone
            // pick sets it again.
            FichierTester = "";
            labAutres.Visible = true;
            chkSuppressionFichier.Visible = true;
            // The delete-file option is always shown and starts from the saved DeleteFile flag.
            chkSuppressionFichier.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.DeleteFile;

            // The background section is offered only on the first import.
            pnlFondDePage.Visible = PremierImport;
            if (!pnlFondDePage.Visible)
            {
                // Shrinks the form by the hidden panel's height so the window does not keep that
                // space.
                Height -= pnlFondDePage.Height;
            }

        }

        #endregion

        #region Events principaux

        /// <summary>
        /// Evénement sur changement de la valeur du comboBox
        /// </summary>
        private void cboModeEnvoi_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Relabels the search sections when the Courriers send mode changes, because invoice
            // mode adds the e-mail or identifier search.
            this.AfficheOptionSelonModeEnvoi();
        }

        private void cboModeEnvoiDigiposte_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Written straight into the shared parameters, before OK, because
            // AfficheOptionSelonModeEnvoi, btnOk_Click and btnZone_Click read the flags from
            // there. A text that matches neither constant clears both flags.
            Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList = cboModeEnvoiDigiposte.Text == C_Bulletins;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther = cboModeEnvoiDigiposte.Text == C_Autres;
            this.AfficheOptionSelonModeEnvoi();
        }

        /// <summary>
        /// Evénement sur changement de la valeur du comboBox du fond de page
        /// </summary>
        private void cboFondDePage_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Same rule as in Load: any background other than "AUCUN" shows the first-page-only
            // option.
            this.chkFondPageOu.Visible = (this.cboFondDePage.Text.ToUpper() != "AUCUN");
        }

        /// <summary>
        /// Evénement sur validation de la zone de texte de la marge en haut
        /// </summary>
        private void txtPdfMarginTop_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
			// On remplace le séparateur décimal par celui de la culture courante
			var decimalseparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            // Both separators are replaced, so the user may type either one. With a "," culture,
            // "12.5" becomes "12,5". Only the top margin is normalised this way.
            txtPdfMarginTop.Text = txtPdfMarginTop.Text.Replace(",", decimalseparator);
            txtPdfMarginTop.Text = txtPdfMarginTop.Text.Replace(".", decimalseparator);
        }

        /// <summary>
        /// EVénement sur validation de la fenêtre
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //Vérification avant l'enregistrement des paramètres
            if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text))
            {
                // In invoice mode a reference term is required. The check fails when IsNull
                // returns the "Aucun" placeholder; the dialog then stays open and nothing is
                // saved.
                if (Utils.IsNull(txtRefInterne.Text, "Aucun") == "Aucun")
                {
                    MessageBox.Show("Vous devez obligatoirement indiquer un terme de référence facture !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The complementary box holds the e-mail term here. EmailCode is therefore saved
                // only in invoice mode and keeps its previous value in other modes.
                Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode = txtRechercheComplementaire.Text;
            }

            // In Digiposte mode the reference term is the employee number for pay slips or the
            // Digiposte identifier for other documents. It is required in both cases.
            if (IsDigiposte)
            {
                if (Utils.IsNull(txtRefInterne.Text, "Aucun") == "Aucun")
                {
                    var typeRef = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther ? "l'identifiant Digiposte" : "le matricule";
                    MessageBox.Show("Vous devez obligatoirement indiquer un terme pour " + typeRef + " !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // SIRET is required only for pay slips when MultiSIRET is set. The check uses the
                // SIRETCode field, taken here from the text box that shows the SIRET term.
                SIRETCode = txtRechercheComplementaire.Text;
                if (Utils.IsNull(SIRETCode, "Aucun") == "Aucun" && Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET)
                {
                    MessageBox.Show("Vous devez obligatoirement indiquer un terme pour le SIRET !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Mirrors the dialog's choice onto the ribbon's Digiposte combo. The pay-list
                // flags were already stored by the combo handler.
                Globals.Ribbons.BelveVikRubban.cboModeEnvoiDigiposte.Text = cboModeEnvoiDigiposte.Text;
            }
            else
            {
                // SendMode and the ribbon's letter-type combo follow the dialog's choice. In
                // Digiposte mode SendMode is left as it was.
                Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode = cboModeEnvoi.Text;
                Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text = cboModeEnvoi.Text;
            }

            // From here on every value is written back whether or not the user changed it.
            Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode = txtCodeRegroupement.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth = txtLngRefGroupe.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference = txtRefInterne.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth = txtLngRefInterne.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.Mobile = txtMobile.Text;
            // Sauvegarde des options liées à l'adresse
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop = txtPdfMarginTop.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneLeft = txtPdfMarginLeft.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneWidth = txtPdfMarginWidth.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneHeight = txtPdfMarginHeight.Text;

            // Saving always stores one of the two named methods, whereas the test passes an empty
            // method when the box is unchecked.
            if (chkMethode.Checked == true)
            {
                Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode = Properties.Settings.Default.SeachAdvancedMethod;
            }
            else
            {
                Globals.Ribbons.BelveVikRubban._RibbonParameters.Methode = Properties.Settings.Default.SearchSimpleMethod;
            }

            // Stored even while the background panel is hidden; the value is then whatever Load
            // selected.
            Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPage = cboFondDePage.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOu.Checked;

            Globals.Ribbons.BelveVikRubban._RibbonParameters.RectoBeggining = chkCommencerRecto.Checked;
            // Starting on the recto turns on the ribbon's recto-verso box when it is off. This
            // step never turns that box off.
            if (chkCommencerRecto.Checked == true && Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked == false)
            {
                Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = true;

            }

            Globals.Ribbons.BelveVikRubban._RibbonParameters.DeleteFile = chkSuppressionFichier.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCode = this.txtCodeNewDocument.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCodeWidth = this.txtLngNewDocument.Text;
            // These fields are edited only through frmZone (SIRETCode also through the text box in
            // Digiposte mode) and keep their loaded values otherwise.
            // SIRETCode and SIRETWidth are loaded only in Digiposte mode; in other modes they keep
            // their defaults or whatever frmZone returned.
            Globals.Ribbons.BelveVikRubban._RibbonParameters.MobileWitdh = LngMobile;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.SIRETCode = SIRETCode;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.SIRETWidth = SIRETWidth;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingType = TypeRupture;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.LngChangedValue = LngChgmtValeur;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchTerm = TermeCherche;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.NbPages = NbPages;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.SearchValue = ValeurCherchee;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.AreaTerm = ZoneTerme;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.BreakingCriteria = CritereRupture;

            //Enregistrement des paramètres
            if (Globals.Ribbons.BelveVikRubban.ActiveTab == ParametersType.Courriers)
            {
                Globals.Ribbons.BelveVikRubban.ActiveOption();
            }
            else
            {
                Globals.Ribbons.BelveVikRubban.ActiveOptionDigiposte();
            }

            // The caller tells OK from Cancel through DialogResult.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Evénement sur validation du bouton test
        /// </summary>
        private void btnTestParam_Click(object sender, EventArgs e)
        {
            // Runs the address search on a chosen PDF using the current, unsaved control values,
            // so the user can check them before pressing OK.
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                var pdfReader = new DalleTro.DalleTro();
                try
                {
                    // A blank or non-numeric width parses to 0 without raising an error.
                    int tmpInt;
                    int.TryParse(txtLngRefGroupe.Text, out tmpInt);
                    int tmpInt2;
                    int.TryParse(txtLngRefInterne.Text, out tmpInt2);
                    // When the advanced box is unchecked, an empty method string is passed.
                    var methode = "";
                    if (chkMethode.Checked == true)
                    {
                        methode = Properties.Settings.Default.SeachAdvancedMethod;
                    }

                    // Each margin is formatted with FormatNumber using 104, 38, 106 and 45 as its
                    // second argument, not the values Load uses. float.Parse reads the current
                    // culture's separator.
                    var result = pdfReader.TestPdfReader(
                        dlgFindFile.FileName,
                            float.Parse(Utils.FormatNumber(txtPdfMarginLeft.Text, "104")),
                            float.Parse(Utils.FormatNumber(txtPdfMarginTop.Text, "38")),
                            float.Parse(Utils.FormatNumber(txtPdfMarginWidth.Text, "106")),
                            float.Parse(Utils.FormatNumber(txtPdfMarginHeight.Text, "45")),
                            1,
                            txtCodeRegroupement.Text,
                            tmpInt,
                            txtRefInterne.Text,
                            tmpInt2,
                            "",
                            0,
                            txtRechercheComplementaire.Text,
                            txtMobile.Text,
                            methode,
                            "");
                    // The reader's result text is shown unchanged. The file is remembered in
                    // FichierTester only when the test did not throw.
                    MessageBox.Show(result, "Test emplacement de l'adresse", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    FichierTester = dlgFindFile.FileName;
                }
                catch (Exception ex)
                {
                    // Any exception from the reader or from parsing is reported here and leaves
                    // FichierTester unchanged.
                    MessageBox.Show("Une erreur est survenue lors de votre test : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

        }

        /// <summary>
        /// Evénement sur clic du bouton annulé
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing the controls back. Changes already made by Load and by the
            // Digiposte combo handler stay in the parameters.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Evénement sur validation du bouton zone
        /// </summary>
        private void btnZone_Click(object sender, EventArgs e)
        {
            // Lets the user pick a PDF, opens frmZone on it preloaded with the current controls
            // and buffers, then copies frmZone's fields back into this form. Nothing reaches the
            // parameters until OK.
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The reader only packs the address zone into one text and unpacks it again.
                    // It is disposed at the end of the block.
                    using (var pdfReader = new DalleTro.DalleTro())
                    {
                        var frmGetZone = new frmZone();
                        frmGetZone.PdfPath = dlgFindFile.FileName;
                        // The address-book flag is true when the CarnetAdresse parameter is
                        // non-empty. AfficheOptionSelonModeEnvoi uses the same test to choose
                        // between the e-mail and identifier labels.
                        frmGetZone.CarnetAdresse = !String.IsNullOrEmpty(Globals.ThisAddIn.ParamDllCourrier.GetParametre(ZALLELOR.MOFDll.ParamName.CarnetAdresse, "", false));
                        frmGetZone.chkMethode.Checked = chkMethode.Checked;
                        frmGetZone.Methode = chkMethode.Checked ? Properties.Settings.Default.SeachAdvancedMethod : Properties.Settings.Default.SearchSimpleMethod;
                        frmGetZone.AfficherMethode = true;
                        frmGetZone.IsDigiposte = IsDigiposte;
                        frmGetZone.IsMultiSIRET = Globals.ThisAddIn.MultiSIRET;
                        frmGetZone.IsBulletin = IsDigiposte && Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList;
                        frmGetZone.IsFacture = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text);
                        frmGetZone.txtLngRefGroupe.Text = txtLngRefGroupe.Text;
                        frmGetZone.txtLngRefInterne.Text = txtLngRefInterne.Text;
                        frmGetZone.txtRegroupement.Text = txtCodeRegroupement.Text;
                        // The four margins are packed in left, top, height, width order, and
                        // DecodeZone's indexes 0 to 3 are read back below in that same order.
                        frmGetZone.txtAdresse.Text = pdfReader.EncodeZone("Zone adresse", txtPdfMarginLeft.Text, txtPdfMarginTop.Text, txtPdfMarginHeight.Text, txtPdfMarginWidth.Text);
                        frmGetZone.txtRefInterne.Text = txtRefInterne.Text;
                        frmGetZone.txtEmail.Text = txtRechercheComplementaire.Text;
                        // frmZone has a single field pair for mobile or SIRET. In Digiposte mode
                        // it receives the SIRET buffers; otherwise it receives the mobile term and
                        // LngMobile.
                        frmGetZone.txtMobileSIRET.Text = IsDigiposte ? SIRETCode : txtMobile.Text;
                        frmGetZone.txtLngMobileSIRET.Text = IsDigiposte ? SIRETWidth : LngMobile;
                        // An empty break type is sent as "CHGMT_VALEUR", the same value as the
                        // field's default. The ribbon's "ADRESSEMOF" is frmZone's "ADRESSE".
                        frmGetZone.TypeRypture = Utils.IsNull(TypeRupture, "CHGMT_VALEUR") == "ADRESSEMOF" ? "ADRESSE" : Utils.IsNull(TypeRupture, "CHGMT_VALEUR");
                        frmGetZone.tbLngChgmtValeur.Text = LngChgmtValeur;
                        // Empty search terms go to frmZone as "Aucun"; an empty zone term or break
                        // criterion goes as an empty string.
                        frmGetZone.tbTermeCherche.Text = Utils.IsNull(TermeCherche, "Aucun");
                        frmGetZone.tbNbPages.Text = NbPages;
                        frmGetZone.tbValeurChercheeChgmtValeur.Text = Utils.IsNull(ValeurCherchee, "Aucun");
                        frmGetZone.tbZoneTerme.Text = Utils.IsNull(ZoneTerme, "");
                        frmGetZone.txtCritereRupture.Text = Utils.IsNull(CritereRupture, "");
                        frmGetZone.IsDocumentPrincipal = PremierImport;

                        frmGetZone.ShowDialog();
                        // Once frmZone closes, its values replace the dialog's controls and
                        // buffers.
                        txtCodeRegroupement.Text = frmGetZone.txtRegroupement.Text;
                        txtPdfMarginLeft.Text = pdfReader.DecodeZone(frmGetZone.txtAdresse.Text)[0];
                        txtPdfMarginTop.Text = pdfReader.DecodeZone(frmGetZone.txtAdresse.Text)[1];
                        txtPdfMarginHeight.Text = pdfReader.DecodeZone(frmGetZone.txtAdresse.Text)[2];
                        txtPdfMarginWidth.Text = pdfReader.DecodeZone(frmGetZone.txtAdresse.Text)[3];
                        txtRefInterne.Text = frmGetZone.txtRefInterne.Text;
                        // In Digiposte mode the SIRET term returned by frmZone fills the
                        // complementary box, which btnOk_Click later reads into SIRETCode.
                        txtRechercheComplementaire.Text = IsDigiposte ? frmGetZone.txtMobileSIRET.Text : frmGetZone.txtEmail.Text;
                        // txtMobile, LngMobile, SIRETCode and SIRETWidth all take frmZone's single
                        // mobile-or-SIRET pair, whatever the mode.
                        txtMobile.Text = frmGetZone.txtMobileSIRET.Text;
                        chkMethode.Checked = frmGetZone.chkMethode.Checked;
                        txtLngRefGroupe.Text = frmGetZone.txtLngRefGroupe.Text;
                        txtLngRefInterne.Text = frmGetZone.txtLngRefInterne.Text;
                        LngMobile = frmGetZone.txtLngMobileSIRET.Text;

                        FichierTester = dlgFindFile.FileName;
                        SIRETCode = frmGetZone.txtMobileSIRET.Text;
                        SIRETWidth = frmGetZone.txtLngMobileSIRET.Text;
                        // Reverses the mapping made when frmZone was opened, so "ADRESSE" is
                        // stored as "ADRESSEMOF". A selected value that is not a string becomes
                        // null.
                        TypeRupture = (frmGetZone.cboTypeRupture.SelectedValue as String) == "ADRESSE" ? "ADRESSEMOF" : frmGetZone.cboTypeRupture.SelectedValue as String;
                        LngChgmtValeur = frmGetZone.tbLngChgmtValeur.Text;
                        TermeCherche = frmGetZone.tbTermeCherche.Text;
                        NbPages = frmGetZone.tbNbPages.Text;
                        ValeurCherchee = frmGetZone.tbValeurChercheeChgmtValeur.Text;
                        ZoneTerme = frmGetZone.tbZoneTerme.Text;
                        CritereRupture = frmGetZone.txtCritereRupture.Text;
                        // Refreshes labels and panels, because the returned values may change what
                        // is shown.
                        this.AfficheOptionSelonModeEnvoi();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is shown in a message. Values copied back before the exception
                    // was thrown stay in the controls.
                    MessageBox.Show("Une erreur s'est produite lors de la définition de la zone de recherche : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        #endregion

		#region Fonctions diverses

		/// <summary>
		/// Sets the search-section labels and chooses which optional panels and help icons are
		/// visible. It uses the mode fixed at construction, the Digiposte pay-list flag, the
		/// Courriers send mode and MultiSIRET. It is called from Load, from both combo handlers and
		/// after a zone pick.
		/// </summary>
		private void AfficheOptionSelonModeEnvoi()
        {
            if (IsDigiposte)
            {
                labReferenceEnvoi.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList
                                            ? "Paramètres de recherche du matricule Digiposte :"
                                            : "Paramètres de recherche de l'identifiant Digiposte :";
                labRechercheComplementaire.Text = "Paramètres de recherche du n° de SIRET :";
                // The SIRET search is offered only for pay slips with MultiSIRET on, the same rule
                // btnOk_Click uses to require it.
                labRechercheComplementaire.Visible = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET;
                pnlEmail.Visible = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET;
                h_email.Visible = false;
            }
            else
            {
                labReferenceEnvoi.Text = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text) ? "Paramètres de recherche de la référence facture :" : "Paramètres de recherche de la référence du courrier :";
                if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text))
                {
                    // With no CarnetAdresse parameter the invoice's extra term is an e-mail
                    // address; with one, it is an identifier.
                    if (String.IsNullOrEmpty(Globals.ThisAddIn.ParamDllCourrier.GetParametre(ParamName.CarnetAdresse, "", false)))
                    {
                        labRechercheComplementaire.Text = "Paramètres de recherche de l'adresse e-mail :";
                    }
                    else
                    {
                        labRechercheComplementaire.Text = "Paramètres de recherche de l'identifiant :";
                    }
                    h_email.Visible = true;
                    pnlEmail.Visible = true;
                }
                // Outside invoice mode the complementary label and panel are hidden.
                labRechercheComplementaire.Visible = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text);
                pnlEmail.Visible = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text);
            }
            // The reference help icons follow the mode: plain letter reference, Digiposte employee
            // number, or invoice reference.
            h_refcourrier.Visible = !IsDigiposte && !ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text);
            h_matricule.Visible = IsDigiposte;
            h_refFacture.Visible = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(cboModeEnvoi.Text);
            // The help icons are placed against the label's right edge, since the label text
            // changes with the mode.
            h_matricule.Left = labReferenceEnvoi.Right - 4;
            h_refcourrier.Left = labReferenceEnvoi.Right - 2;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only on explicit disposal, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
