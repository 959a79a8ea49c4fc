/*
 * Ribbon logic for a Word add-in that checks send settings, sends the active document and reports
 * the result. Envoyer validates the settings for the chosen send mode, resets the shared Erreur
 * code and LstLigneSuivi list, picks an output folder, saves the document and then sends it,
 * either through mail merge or as a single document. A completion routine such as
 * FinEnvoiContralia later reads Erreur, LstLigneSuivi and Globals.ThisAddIn.PreparerEnvoi to pick
 * the message to show and whether to open the follow-up workbook through GetStatutCourrier.
 * WriteExcelProperties saves the ribbon settings of whichever tab ActiveTab names as JSON beside a
 * workbook.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using System.IO;
using log4net;
using Newtonsoft.Json;
using Word = Microsoft.Office.Interop.Word;
using EnumParam = ZALLELOR.MOFDll.ParamName;
using ZALLELOR.MOFDll;
using Microsoft.Office.Interop.Excel;
using word = Microsoft.Office.Interop.Word;

namespace LorveVio
{
	public partial class BelveVikRubban :
			Microsoft.Office.Tools.Ribbon.RibbonBase
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(BelveVikRubban));
		dlgWait frm;
		bool EnregistreFichier;
		private const int C_NoErreur = 0;
		private const int C_ErreurAvecSuivi = 1;
		private const int C_ErreurAdresse = 2;
		private const int C_ErreurSansSuivi = 3;
		private const int C_Cancel = 4;
		/// <summary>
		/// Result code of the current send, holding one of the C_ constants above. Envoyer resets
		/// it to C_NoErreur before sending, and FinEnvoiContralia switches on it afterwards; any
		/// value it does not list, including C_NoErreur, falls to its success branch.
		/// </summary>
		private int Erreur;
		/// <summary>
		/// The code must be exactly five characters: a two-character prefix from 01 to 98, or the
		/// letters 2A or 2B, then three digits. For example, "75001" and "2A004" match, while
		/// "99001" (prefix above 98) and "7500" (too short) do not.
		/// </summary>
		public const string ZIP_REGEX = @"^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";

		/// <summary>
		/// Selects which settings object WriteExcelProperties serializes, and which sidecar
		/// extension and document property it uses.
		/// </summary>
		public ThisAddIn.ParametersType ActiveTab = ThisAddIn.ParametersType.Courriers;
		public ThisAddIn.ParametersType PreviousActiveTab = ThisAddIn.ParametersType.Courriers;

		/// <summary>
		/// Parameter source for the current tab. Envoyer reads the notification address and both
		/// folder paths from it, but reads the sender company from the add-in's global parameters.
		/// </summary>
		public ZALLELOR.MOFDll.Parametres _ParamDllActif;

		private System.ComponentModel.IContainer components;
		internal Microsoft.Office.Tools.Ribbon.RibbonTab TabAction;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpParamAuthentification;
		public Microsoft.Office.Tools.Ribbon.RibbonSeparator sepZenrevio;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpZenrevio;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptionZenrevio;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeEnveloppe;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFlyLeaf;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkCouleur;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkRectoVerso;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeLettre;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
		private System.Windows.Forms.OpenFileDialog dlgFindFile;
		internal Microsoft.Office.Tools.Ribbon.RibbonTab tabContralia;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpPreparation;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpTransactions;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAnnexe;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpScenario;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboIdentification;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboAction;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAdminSignature;
		private System.Windows.Forms.OpenFileDialog dlgFindImage;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator9;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator5;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboFondDePage;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFondPageOu;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpCircuitValidation;
		internal Microsoft.Office.Tools.Ribbon.RibbonLabel lblSelectionner;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboCircuits;
		private System.Windows.Forms.SaveFileDialog dlgSaveFile;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpVersion;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator6;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptionDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboModeEnvoiDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeEnveloppeDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFlyleafDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator7;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkCouleurDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkRectoVersoDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator8;
		internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboFondDePageDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFondPageOuDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator10;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator11;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAnnexDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator12;
		public Microsoft.Office.Tools.Ribbon.RibbonSeparator separator13;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAdminDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonTab tabDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnTestImportPdf;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAutresOptions;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddGlobalFile;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSuivre;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGerer;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnValider;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBAT;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSimulEnvoi;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCourrier;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnStatutZenrevio;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreerModel;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamGlobal;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelp;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnMaj;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAlerte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDefineZoneAdrContralia;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddFournisseur;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddContractant;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDeleteSignature;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAnnexe;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPrevisuSignature;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBeginTransaction;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnStatutTrans;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnListeDocument;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreerModeleSignature;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamContralia;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton button5;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDefineZoneDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnOtherOptionDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAnnexDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnViewDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPreparDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSendDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSuiviDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveModelDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamsDigiposte;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelpDigiposte;

		private void BelveVikRubban_Load(object sender, RibbonUIEventArgs e)
		{
		}
		/// <summary>
		/// Opens the settings dialog modally, already on the given tab. Any exception is caught and
		/// shown in a message box, so the ribbon callback never lets it escape.
		/// </summary>
		private void AfficheParametre(ThisAddIn.ParametersType Onglet)
		{
			try {
				dlgParamEsyCom frmParametres = new dlgParamEsyCom();
				frmParametres.OngletParametre = Onglet;
				frmParametres.ShowDialog();
			} catch (Exception ex) {
				MessageBox.Show("Erreur lors de l'affichage de la fenêtre des paramètres : " + ex.Message + Environment.NewLine + "Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel).", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

		}
		private void chkRectoVerso_Click(object sender, RibbonControlEventArgs e)
		{

		}

		/// <summary>
		/// Writes the active tab's settings as JSON to a file named after the workbook's full path
		/// plus a suffix, then stores that path in a custom document property named after the tab.
		/// For example, C:\s\suivi.xlsx with the first tab gives C:\s\suivi.xlsx.cou under the
		/// property "Courriers". If ActiveTab matches none of the three cases, nothing is written.
		/// </summary>
		private void WriteExcelProperties(ref Microsoft.Office.Interop.Excel.Workbook ClasseurSuivi)
		{
			switch (ActiveTab) {
				case ThisAddIn.ParametersType.Courriers:
					string jsonContentCourrier = JsonConvert.SerializeObject(_RibbonParametersCourrier);
					System.IO.File.WriteAllText(ClasseurSuivi.FullName + ".cou", jsonContentCourrier);
					ClasseurSuivi.CustomDocumentProperties[ThisAddIn.ParametersType.Courriers.ToString()] = ClasseurSuivi.FullName + ".cou";
					break;
				case ThisAddIn.ParametersType.Digiposte:
					string jsonContentDigiposte = JsonConvert.SerializeObject(_RibbonParametersDigiposte);
					System.IO.File.WriteAllText(ClasseurSuivi.FullName + ".dig", jsonContentDigiposte);
					ClasseurSuivi.CustomDocumentProperties[ThisAddIn.ParametersType.Digiposte.ToString()] = ClasseurSuivi.FullName + ".dig";
					break;
				case ThisAddIn.ParametersType.Signature:
					string jsonContentSignature = JsonConvert.SerializeObject(_RibbonParametersSignature);
					System.IO.File.WriteAllText(ClasseurSuivi.FullName + ".sig", jsonContentSignature);
					ClasseurSuivi.CustomDocumentProperties[ThisAddIn.ParametersType.Signature.ToString()] = ClasseurSuivi.FullName + ".sig";
					break;
			}
		}

		/// <summary>
		/// A cancelled send stops here, before the follow-up list is processed or any message is
		/// shown.
		/// </summary>
		private void FinEnvoiContralia(Word.Document WordEnCours)
		{
			if (Erreur == C_Cancel) {
				return;
			}

			// LstLigneSuivi holds only this send's rows, because Envoyer empties it first.
			// Follow-up is initialised only when at least one row was recorded.
			if (Enumerable.Count(LstLigneSuivi) > 0) {
				InitialiseSuiviContralia(WordEnCours);
			}
			// Word is brought to the front, and pending Windows messages are processed so the
			// window is redrawn before the modal message box opens over it.
			Globals.ThisAddIn.Application.Activate();
			System.Windows.Forms.Application.DoEvents();
			switch (Erreur) {
				case C_ErreurAvecSuivi:
					MessageBox.Show("Zenrevio vous informe que certains plis ne sont pas conformes aux règles d’envoi, nous vous invitons à consulter le fichier de suivi.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					GetStatutCourrier();
					break;
				case C_ErreurAdresse:
					MessageBox.Show("Zenrevio Office a recensé des erreurs sur les informations d'adresse. " + Environment.NewLine + "Si votre envoi est lié à un publipostage :" + Environment.NewLine + "     - Assurez-vous d'avoir ajouté un bloc adresse !" + Environment.NewLine + "     - Vérifiez la liaison des informations de vos données en cliquant sur le bouton 'Faire correspondre les champs' de l'onglet 'PUBLIPOSTAGE' !" + Environment.NewLine + "Le fichier de suivi des envois préparés va s'ouvrir.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					GetStatutCourrier();
					break;
				// No follow-up file exists in this case, so only the text in retour is shown, with
				// the fallback text passed to Utils.IsNull standing in for it.
				case C_ErreurSansSuivi:
					MessageBox.Show(Utils.IsNull(retour, "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					break;
				default:
					// Globals.ThisAddIn.PreparerEnvoi was set by Envoyer. A prepare-only run opens
					// the follow-up workbook; a real send only confirms the send.
					if (Globals.ThisAddIn.PreparerEnvoi)
					{
						MessageBox.Show("Les envois ont été préparés avec succès.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
						GetStatutCourrier();
					}
					else
						MessageBox.Show("Les envois ont été pris en compte avec succès. Vous pouvez visualiser les résultats en cliquant sur le bouton «\u00A0Statut de vos circuits\u00A0».", "Confirmation d’envoi", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
			}
		}

		/// <summary>
		/// Takes the follow-up file path from the "Suivi" document property. It opens that file
		/// only when the path ends with "xlsx" and the file still exists; in every other case it
		/// explains why nothing can be shown.
		/// </summary>
		private void GetStatutCourrier()
		{
			string FichierSuivi;
			FichierSuivi = Utils.ReadDocumentProperty("Suivi");
			if (Utils.IsNull(FichierSuivi, "") != "") {
				// The check looks only at the last four characters, so "C:\s\suivi.xlsx" is
				// opened, while "suivi.csv" gets the message to look in the follow-up folder
				// instead.
				if (FichierSuivi.Substring(FichierSuivi.Length - 4, 4) == "xlsx") {
					if (!System.IO.File.Exists(FichierSuivi)) {
						MessageBox.Show("Les informations de suivi ne sont pas disponibles. Le fichier a été supprimé.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					else {
						// The workbook opens in a new visible, maximised Excel instance that is
						// left open for the user. Nothing here closes it or releases it.
						Microsoft.Office.Interop.Excel.Application oXL = new Microsoft.Office.Interop.Excel.Application();

						oXL.Visible = true;
						oXL.DisplayAlerts = true;
						oXL.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;
						Microsoft.Office.Interop.Excel.Workbook oWB = (Microsoft.Office.Interop.Excel.Workbook)oXL.Workbooks.Open(FichierSuivi, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

						Microsoft.Office.Interop.Excel.Worksheet oSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.ActiveSheet;
					}
				}
				else {
					MessageBox.Show("Les informations de suivi ne sont pas disponibles. Rechercher dans le dossier de suivi paramétré.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			else {
				MessageBox.Show("Les courriers de ce fichier n'ont pas été envoyés.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The checks run in a fixed order and stop at the first failure, before any state is
		/// changed: a billing reference for the billing mode, then a notification e-mail, then
		/// sender details for the registered-style modes.
		/// </summary>
		public void Envoyer(bool PreparerEnvoi)
		{
			if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode)) {
				// An empty reference and the placeholder "Aucun" are both rejected.
				if (Utils.IsNull(_RibbonParameters.InternalReference, "") == "" || _RibbonParameters.InternalReference == "Aucun") {
					MessageBox.Show("Vous devez obligatoirement indiquer un terme de référence facture !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			if (ZALLELOR.MOFDll.Outils.IsLREL(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsOldRecommandee(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsLRCopro(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode)) {
				if (_ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.NotificationMail) == "") {
					MessageBox.Show("Erreur : L'adresse e-mail de notification est obligatoire pour l'affranchissement sélectionné.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			if (ZALLELOR.MOFDll.Outils.IsOldRecommandee(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsLRCopro(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsLREL(_RibbonParameters.SendMode) || ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode)) {
				if (string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete))) {
					MessageBox.Show("Erreur : Les informations d'expéditeur sont obligatoires pour l'affranchissement sélectionné.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			// Both the error code and the follow-up list are reset only after validation passes.
			// This keeps a failed check from wiping the results of the previous send.
			Erreur = C_NoErreur;
			Array.Resize(ref LstLigneSuivi, 0);

			// The output folder depends on the mode. A prepare-only run uses the to-send folder. A
			// real send with no circuit selected (combo text empty or "Aucun") uses the sent
			// folder. Otherwise it uses the global circuit folder.
			if (PreparerEnvoi)
				DossierEnvoyer = _ParamDllActif.GetParametre(EnumParam.DossierAEnvoyer);
			else if (Utils.IsNull(cboCircuits.Text, "Aucun") == "Aucun")
				DossierEnvoyer = _ParamDllActif.GetParametre(EnumParam.DossierEnvoyer);
			else
				DossierEnvoyer = Globals.ThisAddIn.ParamDllGlobal.GetParametre(EnumParam.DossierCircuit);

			// Nothing is sent unless the document is saved first. If saving fails, the method ends
			// without a message of its own.
			if (SaveDocBeforeSend(Globals.ThisAddIn.Application.ActiveDocument)) {
				DossierAEnvoyer = _ParamDllActif.GetParametre(EnumParam.DossierAEnvoyer);

				// Both folder paths must be non-empty. For a prepare-only run both come from the
				// same parameter, so a single missing value blocks the send.
				if (Utils.IsNull(DossierEnvoyer, "") != "" && Utils.IsNull(DossierAEnvoyer, "") != "") {
					// This flag is stored globally so that the completion routine can tell a
					// preparation from a real send.
					Globals.ThisAddIn.PreparerEnvoi = PreparerEnvoi;
					// When the document is not sent through mail merge, the active document is
					// sent directly as both source and target, and the completion step runs right
					// away.
					if (EnvoiParPublipostage() == false) {
						SendCourrier(Globals.ThisAddIn.Application.ActiveDocument, Globals.ThisAddIn.Application.ActiveDocument, false, 0);
						FinEnvoi(Globals.ThisAddIn.Application.ActiveDocument);
					}
				}
				else {
					MessageBox.Show("Les informations de paramétrage sont incomplètes. Vérifier vos paramètres.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
