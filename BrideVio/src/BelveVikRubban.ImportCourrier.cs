/*
 * Imports PDF letters into an Excel workbook and keeps the per-tab ribbon settings in step with
 * the ribbon controls. ImportCourrier shows a parameter dialog and copies the active
 * _RibbonParameters and _ParamDllActif into the shared pdfs settings object. It then gathers the
 * files and rejects any already imported, creates the sending sheet on a first import, and hands
 * the files to dll.SimpleExctractionPDF. The three tab methods share ActiveTab, PreviousActiveTab,
 * _RibbonParameters, _ParamDllActif and the three stored per-tab parameter fields. IsNewTab
 * detects a tab change from the clicked button, InitialiseRibbonParameters reads control values
 * into the parameters, and RefreshActiveTabRibbonParameters writes them back to the controls.
 * Because ImportCourrier reads every setting from _RibbonParameters, the tab those fields were
 * last set for decides what an import uses.
 */
using DalleTro;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _Excel = Microsoft.Office.Interop.Excel;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Méthode d'import des courriers à envoyer.
        /// Permet de charger tous les fichiers PDF à envoyer. Le tout est stocké dans la feuille courant du classeur excel et est mis en forme
        /// afin d'être traité par la Zenrevio Office dll.
        /// On vérifie aussi les paramètres qui nous permette d'appeler la Dll de traitement et de séparation des documents PDF en différents envoi.
        /// </summary>
        public InfoEnvoi[] ImportCourrier(bool PremierImport, ref int Ordre, bool IsSignature = false, string FileName = "")
        {
            // Starts empty rather than null. The method returns null when a parameter dialog is
            // cancelled, a file was already imported or processing throws. It returns this empty
            // array when no file ends up selected, so callers can tell the two cases apart.
            InfoEnvoi[] rEnvois = new InfoEnvoi[] { };
            string FichierTester;
            // Signature mode uses its own parameter dialog, which also receives FileName so that a
            // file handed in by the caller is known to the dialog.
            if (IsSignature)
            {
                dglParamPdfSignature frmParamPdf = new dglParamPdfSignature();

                frmParamPdf.PremierImport = PremierImport;
                frmParamPdf.FichierTester = FileName;

                if (frmParamPdf.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                // A non-empty FileName from the caller takes precedence over the dialog's main
                // file; with an empty FileName the dialog's choice is used.
                FichierTester = string.IsNullOrEmpty(FileName) ? frmParamPdf.FichierTester : FileName;
            }
            else
            {
                dglParamPdf frmParamPdf = new dglParamPdf();
                frmParamPdf.PremierImport = PremierImport;
                if (frmParamPdf.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                FichierTester = frmParamPdf.FichierTester;
            }

            // Processes pending window messages so the closed dialog is gone before the slower
            // work below starts.
            System.Windows.Forms.Application.DoEvents();

            //Charge le carnet d'adresse uniquement si nécessaire
            if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                // The address book is loaded only for this send mode. The same send-mode test is
                // passed with CarnetAdresse to the extraction call further down, so both checks
                // must stay identical.
                Utils.ChargeCarnetAdresse(ref CarnetAdresse);
            }

            // float.Parse throws on text that is not a number. This parsing runs outside the try
            // block below, before any file is chosen; each call passes its own literal fallback
            // string to Utils.FormatNumber.
            pdfs.CalcTop = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "38"));
            pdfs.CalcLeft = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "104"));
            pdfs.CalcHeight = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "45"));
            pdfs.CalcWidth = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "106"));
            // The mail code is set only in signature mode or for the address-book send mode; in
            // other cases pdfs.CodeMail keeps the value an earlier import put in the shared pdfs
            // object.
            if (IsSignature)
            {
                pdfs.CodeMail = _RibbonParameters.EmailCode;
            }
            else if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                pdfs.CodeMail = _RibbonParameters.EmailCode;
            }
            pdfs.CodeMobile = _RibbonParameters.Mobile;
            // Each width uses int.TryParse with a fallback for empty or non-integer text: 0 for
            // most widths, 15 for the grouping code width. For example, "12" gives 12 and "" gives
            // 15 there. outValue is reused by every parse, and the ternary reads it only on
            // success.
            pdfs.MobileWidth = int.TryParse(_RibbonParameters.MobileWitdh, out int outValue) ? outValue : 0;
            pdfs.CodeRegroupement = _RibbonParameters.RegroupementCode;
            pdfs.lngCodeRegroupement = int.TryParse(_RibbonParameters.RegroupementCodeWidth, out outValue) ? outValue : 15;
            // The folder read from the active parameter set is given a trailing backslash before
            // being passed on.
            pdfs.DossierAEnvoyer = $@"{_ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false)}\";
            // A background page is used only outside signature mode, and only when the setting
            // differs from "aucun" in any letter case. The chosen name is resolved to a file by
            // RechercheFichierFondDePage.
            if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun" && !IsSignature)
            {
                pdfs.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                // The background choice is reset once read, so the next import on these parameters
                // has no background unless one is picked again.
                _RibbonParameters.BackgroundPage = "Aucun";
            }
            else
            {
                pdfs.FondDePage = "";
            }

            // Signature mode forces this flag, and RectoVerso below, to false whatever the ribbon
            // parameters hold.
            pdfs.InsertFondPageInFirstPage = !IsSignature && _RibbonParameters.BackgroundPageOnlyInFirstPage;
            pdfs.lngRefInterne = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out outValue) ? outValue : 0;
            pdfs.Methode = _RibbonParameters.Methode;
            pdfs.Ordre = Ordre;
            pdfs.InsertOu = _RibbonParameters.PageToInsertWhere;
            // The service name passed to the extraction depends only on IsSignature.
            pdfs.Service = IsSignature ? "Contralia" : "Zenrevio";
            pdfs.PageToInsert = null;

            pdfs.RectoVerso = !IsSignature && _RibbonParameters.RectoVerso;
            pdfs.RefInterne = _RibbonParameters.InternalReference;
            pdfs.SupprimerFichierOrigine = _RibbonParameters.DeleteFile;
            pdfs.CodeNewDocument = _RibbonParameters.NewDocumentCode;

            pdfs.lngCodeNewDocument = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.NewDocumentCodeWidth, out outValue) ? outValue : 0;

            // The recipient name code is filled only for signature sends and is blank otherwise.
            pdfs.CodeNomPrenom = IsSignature ? _RibbonParameters.NomDestinataire : "";
            pdfs.SIRETCode = _RibbonParameters.SIRETCode;
            pdfs.SIRETWidth = int.TryParse(_RibbonParameters.SIRETWidth, out outValue) ? outValue : 0;
            pdfs.TypeRupture = _RibbonParameters.BreakingType;
            pdfs.LngChgmtValeur = int.TryParse(_RibbonParameters.LngChangedValue, out outValue) ? outValue : 0;
            pdfs.TermeCherche = _RibbonParameters.SearchTerm;
            // MethodeRupture receives the same Methode value as pdfs.Methode above.
            pdfs.MethodeRupture = _RibbonParameters.Methode;
            pdfs.CritereRupture = _RibbonParameters.BreakingCriteria;
            pdfs.ValeurChercheeChgmtValeur = _RibbonParameters.SearchValue;
            _log.Info($"Type de rupture choisie : {pdfs.TypeRupture}");

            string[] FichiersSelectionnes = new string[] { };
            // A main file from the dialog or caller is offered first. Without a FileName the user
            // must confirm it; with a FileName it is taken without asking. Declining leaves the
            // list empty, which opens the file picker next.
            if (FichierTester != "")
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    if (MessageBox.Show("Souhaitez-vous importer le fichier principal sélectionné ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Array.Resize(ref FichiersSelectionnes, 1);
                        FichiersSelectionnes.SetValue(FichierTester, 0);
                    }
                }
                else
                {
                    Array.Resize(ref FichiersSelectionnes, 1);
                    FichiersSelectionnes.SetValue(FichierTester, 0);
                }
            }

            // The picker opens only when no main file was taken. Cancelling it leaves the list
            // empty, so the method skips all processing and returns the empty array without
            // creating a sheet.
            if (FichiersSelectionnes.Count() == 0 && dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                FichiersSelectionnes = dlgFindFile.FileNames;
                // These first-import checks run only for files chosen in the picker, not for a
                // main file taken above.
                if (PremierImport)
                {
                    Utils.ControleDossierAEnvoyer(IsSignature);

                    // Annexes already in GlobalFiles are purged only when the user answers No.
                    if (Globals.ThisAddIn.GlobalFiles.Length > 0)
                        if (MessageBox.Show("Des annexes sont jointes à votre envoi ! Souhaitez-vous les conserver ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            Utils.PurgeAnnex();
                        }
                }
            }

            Worksheet laFeuille;
            // Every name is checked before any processing, and only the file name without its
            // folder is recorded. On the first already-imported file, earlier names of this
            // selection are already in ImportedFiles. The whole selection then goes to
            // Utils.PurgeImportInError before null is returned.
            foreach (string FichierASelectionne in FichiersSelectionnes)
            {
                if (Utils.IsImportedFile(FichierASelectionne))
                {
                    Utils.PurgeImportInError(FichiersSelectionnes);
                    return null;
                }

                Globals.ThisAddIn.ImportedFiles.Add(System.IO.Path.GetFileName(FichierASelectionne));
            }

            if (FichiersSelectionnes.Count() > 0)
            {
                try
                {
                    // Only a first import creates a sheet and its headers; later imports skip
                    // straight to processing.
                    if (PremierImport)
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Création de l'onglet d'envoi. Veuillez patientez...");
                        SendKeys.Send("{ESC}");
                        System.Windows.Forms.Application.DoEvents();
                        //Créé une nouvelle feuille de calcul en fonction des infos de param (nom)
                        laFeuille = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                        // Year, month, day, hour, minute and second are joined without zero
                        // padding, so the name's length varies with single-digit parts.
                        laFeuille.Name = "Envoi " + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString()
                                        + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                        laFeuille.Select();

                        //Construit les premiere cellule si besion
                        if (IsSignature)
                        {
                            // Headers are built only here, for a newly created sheet, with a
                            // layout chosen by mode.
                            ConstruitEnteteExcelSignature();
                        }
                        else
                        {
                            ConstruitEnteteExcel();
                        }

                        System.Windows.Forms.Application.DoEvents();
                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    }

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement en cours. Veuillez patientez...");
                    System.Windows.Forms.Application.DoEvents();

                    // pdfs carries every setting gathered above. Ordre is passed by ref, so any
                    // change the extraction makes to it reaches the caller, who passed it in by
                    // ref too.
                    pdfs.Pdfs = FichiersSelectionnes;
                    rEnvois = dll.SimpleExctractionPDF(pdfs, ref Ordre, Outils.IsZenrevioFacture(_RibbonParameters.SendMode), CarnetAdresse);
                    if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun" && !IsSignature)
                    {
                        // The background goes on every page unless InsertFondPageInFirstPage is
                        // set, in which case it goes on the first page only. It is applied to each
                        // returned envoi's PDF with the recto-verso setting.
                        var InsertIn = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                        if (pdfs.InsertFondPageInFirstPage)
                            InsertIn = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;

                        foreach (InfoEnvoi rEnvoi in rEnvois)
                            dll.AddFondDePageToPDF(rEnvoi.FullPathPdf,
                                        pdfs.FondDePage,
                                        pdfs.RectoVerso,
                                        InsertIn);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the wait window is closed before the message, the exception text
                    // is shown inside the message, the exception is logged, and null is returned.
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    System.Windows.Forms.Application.DoEvents();
                    MessageBox.Show(Utils.IsNull("Erreur : Une erreur est survenue lors du traitement de l'import ! Veuillez contacter votre administrateur système (" + ex.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 0800 00 00 00 (service gratuit + prix d’appel)."),
                        "Zenrevio Office",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    _log.Error("Une erreur est survenue lors du traitement de l'import !", ex);
                    return null;
                }

                // Reached only on success, since the catch closes the wait window itself and
                // returns.
                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                System.Windows.Forms.Application.DoEvents();
            }

            return rEnvois;
        }

        /// <summary>
        /// Copies the current ribbon control values into the active tab's parameters and selects
        /// the matching _ParamDllActif. IsNewTab is called once and updates ActiveTab and
        /// PreviousActiveTab as a side effect. On a tab change, _RibbonParameters is first switched
        /// to that tab's stored parameters; otherwise the current object is updated in place.
        /// </summary>
        private void InitialiseRibbonParameters(object sender)
        {
            if (IsNewTab(sender))
            {
                switch (ActiveTab)
                {
                    default:
                        break;
                    case ThisAddIn.ParametersType.Courriers:
                        _RibbonParameters = _RibbonParametersCourrier;
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppe.Text;
                        _RibbonParameters.SendMode = cboTypeLettre.Text;
                        _RibbonParameters.Color = chkCouleur.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyLeaf.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVerso.Checked;
                        // Only on a switch to this tab, a breaking type of "adresse" in any letter
                        // case becomes "ADRESSEMOF"; the same-tab branch below does not map it.
                        if (_RibbonParameters.BreakingType.ToLower() == "adresse")
                            _RibbonParameters.BreakingType = "ADRESSEMOF";
                        _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        _RibbonParameters = _RibbonParametersDigiposte;
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppeDigiposte.Text;
                        // The mode combo text is compared with the two constants; text matching
                        // neither sets both flags to false.
                        _RibbonParameters.DigipostePayList = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_BULLETIN;
                        _RibbonParameters.DigiposteOther = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_AUTRES;
                        _RibbonParameters.Color = chkCouleurDigiposte.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyleafDigiposte.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVersoDigiposte.Checked;
                        // This tab always gets the same fixed send mode, whatever the controls
                        // show.
                        _RibbonParameters.SendMode = "Economique (J+4)";
                        _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        _RibbonParameters = _RibbonParametersSignature;
                        _RibbonParameters.SignAction = cboAction.Text;
                        _RibbonParameters.SignAuthentification = cboIdentification.Text;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                        break;
                }
            }
            else
            {
                // Same copying as above, but into the current _RibbonParameters without swapping
                // it for the stored per-tab object.
                switch (ActiveTab)
                {
                    default:
                        break;
                    case ThisAddIn.ParametersType.Courriers:
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppe.Text;
                        _RibbonParameters.SendMode = cboTypeLettre.Text;
                        _RibbonParameters.Color = chkCouleur.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyLeaf.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVerso.Checked;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppeDigiposte.Text;
                        _RibbonParameters.DigipostePayList = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_BULLETIN;
                        _RibbonParameters.DigiposteOther = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_AUTRES;
                        _RibbonParameters.Color = chkCouleurDigiposte.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyleafDigiposte.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVersoDigiposte.Checked;
                        _RibbonParameters.SendMode = "Economique (J+4)";
                        _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        _RibbonParameters.SignAction = cboAction.Text;
                        _RibbonParameters.SignAuthentification = cboIdentification.Text;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                        break;
                }
            }
        }

        /// <summary>
        /// Works in the reverse direction: stores _RibbonParameters as the active tab's saved
        /// parameters and writes its values back into that tab's controls. Unlike IsNewTab, it does
        /// not touch PreviousActiveTab.
        /// </summary>
        private void RefreshActiveTabRibbonParameters(object sender)
        {
            if (sender is RibbonButton)
            {
                var obj = ((RibbonButton)sender);
                // The tab comes from the button name. "signature" wins over "digiposte", any other
                // name means Courriers, and a sender that is not a RibbonButton keeps the current
                // ActiveTab. Every button of the signature tab selects Signature.
                ActiveTab = obj.Name.ToLower().Contains("digiposte") ? ThisAddIn.ParametersType.Digiposte : ThisAddIn.ParametersType.Courriers;
                ActiveTab = obj.Name.ToLower().Contains("signature") || tabContralia.Groups.Any(g => g.Items.Contains(obj)) ? ThisAddIn.ParametersType.Signature : ActiveTab;
            }

            switch (ActiveTab)
            {
                default:
                    break;
                case ThisAddIn.ParametersType.Courriers:
                    _RibbonParametersCourrier = _RibbonParameters;
                    cboTypeEnveloppe.Text = _RibbonParameters.EnveloppeType;
                    cboTypeLettre.Text = _RibbonParameters.SendMode;
                    chkCouleur.Checked = _RibbonParameters.Color;
                    chkFlyLeaf.Checked = _RibbonParameters.FlyLeaf;
                    chkRectoVerso.Checked = _RibbonParameters.RectoVerso;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                    break;
                case ThisAddIn.ParametersType.Digiposte:
                    _RibbonParametersDigiposte = _RibbonParameters;
                    cboTypeEnveloppeDigiposte.Text = _RibbonParameters.EnveloppeType;
                    // Only DigipostePayList is read here; when it is false the combo gets the
                    // other-mode constant whatever DigiposteOther holds.
                    cboModeEnvoiDigiposte.Text = _RibbonParameters.DigipostePayList ? C_DIGIPOSTE_BULLETIN : C_DIGIPOSTE_AUTRES;
                    chkCouleurDigiposte.Checked = _RibbonParameters.Color;
                    chkFlyleafDigiposte.Checked = _RibbonParameters.FlyLeaf;
                    chkRectoVersoDigiposte.Checked = _RibbonParameters.RectoVerso;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                    break;
                case ThisAddIn.ParametersType.Signature:
                    _RibbonParametersSignature = _RibbonParameters;
                    cboAction.Text = _RibbonParameters.SignAction;
                    cboIdentification.Text = _RibbonParameters.SignAuthentification;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                    break;
            }
        }

        /// <summary>
        /// Works out the tab from the button in the same way as the refresh method, then reports
        /// whether it differs from the tab recorded on the previous call. For example, after a
        /// Courriers button, a button named "btnImportDigiposte" returns true, and clicking it
        /// again returns false. A non-button sender keeps ActiveTab, so it returns false unless
        /// ActiveTab was changed elsewhere since the last call.
        /// </summary>
        public bool IsNewTab(object sender)
        {
            if (sender is RibbonButton)
            {
                var obj = ((RibbonButton)sender);
                ActiveTab = obj.Name.ToLower().Contains("digiposte") ? ThisAddIn.ParametersType.Digiposte : ThisAddIn.ParametersType.Courriers;
                ActiveTab = obj.Name.ToLower().Contains("signature") || tabContralia.Groups.Any(g => g.Items.Contains(obj)) ? ThisAddIn.ParametersType.Signature : ActiveTab;
            }

            var IsNew = ActiveTab != PreviousActiveTab;
            // Recording the tab makes the result one-shot: a second call with the same sender
            // returns false, so it must be called only once per click.
            PreviousActiveTab = ActiveTab;
            return IsNew;
        }
    }
}
