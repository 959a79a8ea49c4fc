/*
 * Ribbon handlers and helpers for the send workflow of a Word add-in: they write one tracking row
 * per recipient into an Excel sheet, send a mail-merge main document through its merged result,
 * prompt to save before a send, pick the envelope size, import background images, manage common
 * annexes and define search zones on a PDF of the current page. ActiveTab and PreviousActiveTab
 * are shared state. IsNewTab sets ActiveTab from the clicked button and moves it into
 * PreviousActiveTab, and btnAddGlobalFile_Click compares the two to tell whether existing annexes
 * belong to another send. The wait form held in frm is shared between EnvoiParPublipostage, its
 * merge handler and the error path of GereZone.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;
using ZALLELOR.ClassLibrary;
using ToolsService = ZALLELOR.WebServicesWrapper.ToolsService;
using DalleTro;

namespace LorveVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Writes one recipient's row from column 1, advancing NumCol so each value lands after the
        /// last. Column 1 is "O" when EnvoiOk and "N" otherwise, then come pages, internal
        /// reference, an optional email or SIRET column, eight address columns, and finally result,
        /// postage and file. Example: in invoice mode the result is in column 13, postage in 14 and
        /// the file link in 15; without the optional column they shift to 12, 13 and 14.
        /// </summary>
        public void CreerLigneExcel(Excel.Worksheet Feuille, LigneSuivi dest, int NumLine, bool EnvoiOk, bool GrosEnvoi)
        {
            int NumCol = 2;
            Feuille.Cells[NumLine, NumCol].Select();
            if (EnvoiOk) { Feuille.Cells[NumLine, 1] = "O"; }
            else { Feuille.Cells[NumLine, 1] = "N"; }
            Feuille.Cells[NumLine, NumCol] = dest.NbPage.ToString();
            NumCol = NumCol + 1;
            // The "@" text format is set before the value so Excel keeps the reference as typed
            // instead of converting a numeric-looking value, which would drop its leading zeros.
            Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
            Feuille.Cells[NumLine, NumCol] = dest.RefInterne;
            NumCol = NumCol + 1;
            // At most one optional column is written. Invoice mode takes precedence, and the
            // Digiposte SIRET column needs the Digiposte tab, the pay-list option and several
            // SIRETs.
            if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                Feuille.Cells[NumLine, NumCol] = dest.Email;
                NumCol = NumCol + 1;
            }
            // -> Digiposte
            else if (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET)
            {
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.RecipientSiret;
                NumCol = NumCol + 1;
            }
            // <- Digiposte
            if (!string.IsNullOrEmpty(dest.adrs1))
            {
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.adrs1;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.adrs2;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.adrs3;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.adrs4;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.adrs5;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol].NumberFormat = "@";
                Feuille.Cells[NumLine, NumCol] = dest.CP;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol] = dest.Ville;
                NumCol = NumCol + 1;
                Feuille.Cells[NumLine, NumCol] = dest.Pays;
                NumCol = NumCol + 1;
            }
            else { NumCol = NumCol + 8; }

            Feuille.Cells[NumLine, NumCol] = dest.Resultat;
            NumCol = NumCol + 1;

            Feuille.Cells[NumLine, NumCol] = dest.Affranchissement;
            NumCol = NumCol + 1;

            // The marker "Non enregistré" means there is no file to link, so it is written as
            // plain text. Any other value becomes a hyperlink whose address and shown text are
            // both the path, with "Ouvrir le fichier" as screen tip.
            if (dest.Fichier != "Non enregistré") { Feuille.Hyperlinks.Add(Feuille.Cells[NumLine, NumCol], dest.Fichier, string.Empty, "Ouvrir le fichier", dest.Fichier); }
            else { Feuille.Cells[NumLine, NumCol] = "Non enregistré"; }
        }

        /// <summary>
        /// Un document principal de publipostage est fusionné dans un nouveau document : l'envoi
        /// se fait alors sur le document fusionné, dans Application_MailMergeAfterMerge, et la
        /// méthode retourne true. Un document ordinaire n'est pas fusionné : false, l'appelant
        /// l'envoie lui-même.
        /// </summary>
        private bool EnvoiParPublipostage()
        {
            Word.Document Doc = Globals.ThisAddIn.Application.ActiveDocument;
            // Only a main document with its data source attached is merged; any other state,
            // including a plain document, returns false.
            if (Doc.MailMerge.State != Word.WdMailMergeState.wdMainAndDataSource)
            {
                return false;
            }

            // frm is a shared field. This wait form is closed by Application_MailMergeAfterMerge
            // on success or by the catch below on failure.
            frm = Globals.ThisAddIn.StartWait("Publipostage de " + Doc.Name + ". Veuillez patientez...");
            // The handler is attached only around Execute and detached in finally, so only the
            // merge started here triggers a send; a merge the user later runs from Word does not.
            Globals.ThisAddIn.Application.MailMergeAfterMerge += Application_MailMergeAfterMerge;
            try
            {
                Doc.MailMerge.Destination = Word.WdMailMergeDestination.wdSendToNewDocument;
                // With Pause set to false, Word does not stop on merge errors to show its
                // troubleshooting dialog.
                Doc.MailMerge.Execute(false);
            }
            catch (Exception)
            {
                Globals.ThisAddIn.StopWait(frm);
                // The exception is rethrown so the caller sees the failure; finally still removes
                // the subscription.
                throw;
            }
            finally
            {
                Globals.ThisAddIn.Application.MailMergeAfterMerge -= Application_MailMergeAfterMerge;
            }
            return true;
        }

        private void Application_MailMergeAfterMerge(Word.Document Doc, Word.Document DocResult)
        {
            // Missing.Value fills the optional COM arguments of Close. objFalse is passed as
            // SaveChanges, so the merged document is discarded without a prompt.
            object missing = System.Reflection.Missing.Value;
            object objFalse = false;

            // The wait form is closed and pending messages are processed, so it disappears from
            // screen before the send starts.
            Globals.ThisAddIn.StopWait(frm);
            System.Windows.Forms.Application.DoEvents();
            // The merged result is what gets sent. Doc, the main document, is passed alongside it
            // and then handed to FinEnvoi once the merged copy is closed.
            SendCourrier(Doc, DocResult, false, 0);
            DocResult.Close(ref objFalse, ref missing, ref missing);
            FinEnvoi(Doc);
        }

        /// <summary>
        /// Returns false only when the user chooses Cancel. A document with no pending changes
        /// returns true with no prompt; Yes saves it first, and No continues with the changes
        /// unsaved.
        /// </summary>
        public bool SaveDocBeforeSend(Word.Document DocToSave)
        {
            bool Answer = true;
            if (!DocToSave.Saved)
            {
                DialogResult Rep = MessageBox.Show("Des modifications sont en attente d'enregistrement ! Souhaitez-vous enregistrer vos modifications ?", "Zenrevio Office", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                switch (Rep)
                {
                    case DialogResult.Yes:
                        DocToSave.Save();
                        break;
                    case DialogResult.Cancel:
                        Answer = false;
                        break;
                }
            }
            return Answer;
        }

        private ToolsService.MlvEnvelopeType TypeEnveloppe()
        {
            // Only the first five characters, upper-cased, are compared: "Grande enveloppe" or
            // "grand" give GRANDE, and every other value gives PETITE. The setting must hold at
            // least five characters, or Substring throws ArgumentOutOfRangeException.
            if (_RibbonParameters.EnveloppeType.Substring(0, 5).ToUpper() == "GRAND")
            {
                return ToolsService.MlvEnvelopeType.GRANDE;
            }
            else
            {
                return ToolsService.MlvEnvelopeType.PETITE;
            }
        }

        private void btnAddFondDePage_Click_1(object sender, RibbonControlEventArgs e)
        {
            // An empty folder setting is first stored as a FondDePage subfolder of
            // ThisAddIn._ParamPath. It is then read back, so FindPath comes from the stored
            // parameter.
            if (_ParamDllActif.GetParametre(ParamName.DossierFondDePage,"") == "")
            {
                _ParamDllActif.SetParametre(ParamName.DossierFondDePage, ThisAddIn._ParamPath + "\\FondDePage");
            }
            string FindPath = _ParamDllActif.GetParametre(ParamName.DossierFondDePage,"");
            // The folder is created before the dialog opens, so the copy below has a target
            // directory.
            if (!Directory.Exists(FindPath)) { Directory.CreateDirectory(FindPath); }
            if (dlgFindImage.ShowDialog() == DialogResult.OK)
            {
                string FullPath = dlgFindImage.FileName;
                string FileName= dlgFindImage.SafeFileName;
                // The copy overwrites any image of the same name already in the folder.
                File.Copy(FullPath, FindPath + "\\" + FileName, true);
                // The combo is reloaded from the folder so the new image is listed before it
                // becomes the chosen background.
                Utils.ChargeComboRibbon(FindPath, cboFondDePage);
                DirectoryInfo di = new DirectoryInfo(FindPath);
                // The copied file is looked up by exact name to set BackgroundPage to its name
                // without extension; for example, "entete.png" gives "entete".
                foreach (FileInfo File in di.GetFiles())
                {
                    if (FileName== File.Name)
                    {
                        _RibbonParameters.BackgroundPage = File.Name.Replace(File.Extension, "");
                        break;
                    }
                }
            }
        }

        public bool IsNewTab(object sender)
        {
            // Only ribbon buttons change ActiveTab. Any other sender leaves it as it is, and the
            // method just compares it with the previous tab.
            if (sender is RibbonButton)
            {
                RibbonButton btn = (RibbonButton)sender;
                // A name containing "digiposte", in any case, selects Digiposte; any other name
                // selects Courriers.
                ActiveTab = btn.Name.ToLower().Contains("digiposte") ? ThisAddIn.ParametersType.Digiposte : ThisAddIn.ParametersType.Courriers;
                // "signature" wins over "digiposte": a button name containing both gives
                // Signature, as does every button of the signature tab.
                ActiveTab = btn.Name.ToLower().Contains("signature") || tabContralia.Groups.Any(g => g.Items.Contains(btn)) ? ThisAddIn.ParametersType.Signature : ActiveTab;
            }

            // PreviousActiveTab is updated on every call, so a second call for the same tab
            // returns false and the first call for another tab returns true.
            bool result = ActiveTab != PreviousActiveTab;
            PreviousActiveTab = ActiveTab;
            return result ;
        }

        private void btnAddGlobalFile_Click(object sender, RibbonControlEventArgs e)
        {
            // Number of common annexes already held before this click.
            int CpAnnexes = Globals.ThisAddIn.GlobalFiles.Count();
            // The parameters of the clicked tab become the active ones (the annex order is one of
            // them); the annexes came from another send when that tab differs from the last one.
            ThisAddIn.ParametersType OngletPrecedent = PreviousActiveTab;
            InitialiseRibbonParameters(sender);
            // The question is asked only when annexes exist and the tab changed. Answering No
            // empties them and sets the count to zero, so the file picker opens.
            if (CpAnnexes > 0 && ActiveTab != OngletPrecedent)
            {
                DialogResult rep;
                rep = MessageBox.Show("Des annexes ont été importés pour un autre envoi. Souhaitez-vous les conserver ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rep == DialogResult.No)
                    {
                        Utils.PurgeAnnex();
                        CpAnnexes = 0;
                    }
            }
            MessageBox.Show("Attention, l'annexe ne doit pas être personnalisée. Le fichier importé viendra s'ajouter à la suite du pli de chaque destinataire.", "Annexes communes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // When the annexes are kept, the picker is skipped and the user goes straight to the
            // management dialog.
            if (CpAnnexes == 0)
            {
                dlgFindFile.Multiselect = true;
                if (dlgFindFile.ShowDialog() == DialogResult.OK)
                {
                    foreach (string Fichier in dlgFindFile.FileNames)
                    {
                        // The shared array grows by one slot per selected file, and each file is
                        // read whole into memory. Starting from zero, three files end up in slots
                        // 0, 1 and 2.
                        Array.Resize(ref Globals.ThisAddIn.GlobalFiles, CpAnnexes + 1);
                        var gl = new ToolsService.EsycomFile();
                        var file = Utils.FileToByteArray(Fichier);
                        gl.FileData = file;
                        gl.FileName = Path.GetFileName(Fichier);
                        Globals.ThisAddIn.GlobalFiles.SetValue(gl, CpAnnexes);
                        CpAnnexes = CpAnnexes + 1;
                        gl = null;
                    }
                    // The three annex buttons get the same label; for example, three files give
                    // "Gérer les annexes (3)". The labels change only when the picker is
                    // confirmed.
                    btnAddGlobalFile.Label = CpAnnexes > 0 ? "Gérer les annexes (" + CpAnnexes.ToString() + ")" : "Joindre des annexes communes";
                    btnAnnexe.Label = CpAnnexes > 0 ? "Gérer les annexes (" + CpAnnexes.ToString() + ")" : "Joindre des annexes communes";
                    btnAnnexDigiposte.Label = CpAnnexes > 0 ? "Gérer les annexes (" + CpAnnexes.ToString() + ")" : "Joindre des annexes communes";
                }
            }
            // The management dialog opens on every path, including after a cancelled picker, with
            // chkAnnexeDevant preset from AnnexInFront.
            dlgListeGlobalFiles fGlobalFiles = new dlgListeGlobalFiles();
            fGlobalFiles.chkAnnexeDevant.Checked = _RibbonParameters.AnnexInFront;
            fGlobalFiles.ShowDialog();
        }

        private void btnTestImportPdf_Click(object sender, RibbonControlEventArgs e)
        {
            // The zone is edited on the parameters loaded for the clicked tab, between
            // InitialiseRibbonParameters and RefreshActiveTabRibbonParameters.
            InitialiseRibbonParameters(sender);
            GereZone(false);
            RefreshActiveTabRibbonParameters(sender);
        }

        /// <summary>
        /// Exports the active document's current page as a temporary PDF and lets the user set
        /// zones and breaking settings on it in frmZone. The form's fields are then copied back
        /// into _RibbonParameters. IsSignature decides which fields are shown and where the shared
        /// text boxes are stored.
        /// </summary>
        private void GereZone(bool IsSignature)
        {
            // The PDF has a fixed name in the Internet cache folder, so each run overwrites the
            // previous export; the file is deleted once the form closes.
            string PDFFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "PositionAdresse.pdf");
            if (IsSignature)
            {
                // In signature mode, the outlines of shapes whose name contains "Sign" are hidden
                // before the export, so they don't appear in the PDF.
                foreach (Word.Shape CS in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
                {
                    if (CS.Name.Contains("Sign"))
                    {
                        CS.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    }
                }
            }
            // wdExportCurrentPage exports just the current page, so the 1, 1 range arguments are
            // not used. The export sits outside the try, so its errors reach the caller instead of
            // the message box below.
            Globals.ThisAddIn.Application.ActiveDocument.ExportAsFixedFormat(PDFFile, Word.WdExportFormat.wdExportFormatPDF, false, Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportCurrentPage, 1, 1, Word.WdExportItem.wdExportDocumentContent, false, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false);
            try
            {
                frmZone AreaUI = new frmZone();
                AreaUI.PdfPath = PDFFile;
                AreaUI.IsSignature = IsSignature;
                AreaUI.TypeRypture = _RibbonParameters.BreakingType;
                AreaUI.tbLngChgmtValeur.Text = _RibbonParameters.LngChangedValue;
                AreaUI.tbTermeCherche.Text = _RibbonParameters.SearchTerm;
                AreaUI.tbNbPages.Text = _RibbonParameters.NbPages;
                AreaUI.tbValeurChercheeChgmtValeur.Text = _RibbonParameters.SearchValue;
                AreaUI.tbZoneTerme.Text = _RibbonParameters.AreaTerm;
                AreaUI.txtCritereRupture.Text = _RibbonParameters.BreakingCriteria;
                // The two branches map the same text boxes to different settings. txtAdresse holds
                // NomDestinataire for a signature but the encoded address zone otherwise, and
                // txtMobileSIRET with its width box holds Mobile and MobileWitdh or SIRETCode and
                // SIRETWidth.
                if (IsSignature)
                {
                    AreaUI.chkMethode.Checked = false;
                    AreaUI.AfficherMethode = false;
                    AreaUI.IsDigiposte = false;
                    AreaUI.IsFacture = false;
                    AreaUI.txtMobileSIRET.Text = _RibbonParameters.Mobile;
                    AreaUI.txtLngMobileSIRET.Text = _RibbonParameters.MobileWitdh;
                    AreaUI.txtLngRefGroupe.Text = _RibbonParameters.RegroupementCodeWidth;
                    AreaUI.txtLngRefInterne.Text = _RibbonParameters.InternalReferenceWidth;
                    AreaUI.txtAdresse.Text = _RibbonParameters.NomDestinataire;
                    AreaUI.txtRegroupement.Text = _RibbonParameters.RegroupementCode;
                    AreaUI.txtRefInterne.Text = _RibbonParameters.InternalReference;
                    AreaUI.txtEmail.Text = _RibbonParameters.EmailCode;
                    // The dialog result is not checked: the PDF is deleted, then whatever the
                    // fields hold when the form closes is written back.
                    AreaUI.ShowDialog();
                    File.Delete(PDFFile);
                    _RibbonParameters.RegroupementCode = AreaUI.txtRegroupement.Text;
                    _RibbonParameters.NomDestinataire = AreaUI.txtAdresse.Text;
                    _RibbonParameters.EmailCode = AreaUI.txtEmail.Text;
                    _RibbonParameters.InternalReference = AreaUI.txtRefInterne.Text;
                    _RibbonParameters.Mobile = AreaUI.txtMobileSIRET.Text;
                    _RibbonParameters.MobileWitdh = AreaUI.txtLngMobileSIRET.Text;
                    _RibbonParameters.RegroupementCodeWidth = AreaUI.txtLngRefGroupe.Text;
                    _RibbonParameters.InternalReferenceWidth = AreaUI.txtLngRefInterne.Text;
                }
                else
                {
                    AreaUI.chkMethode.Checked = false;
                    AreaUI.AfficherMethode = false;
                    // The address-book flag is on whenever the CarnetAdresse parameter is
                    // non-empty.
                    AreaUI.CarnetAdresse = !string.IsNullOrEmpty(_ParamDllActif.GetParametre(ParamName.CarnetAdresse,""));
                    AreaUI.IsDigiposte = (ActiveTab == ThisAddIn.ParametersType.Digiposte);
                    AreaUI.IsBulletin = ActiveTab == ThisAddIn.ParametersType.Digiposte && Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList;
                    AreaUI.IsFacture = Outils.IsZenrevioFacture(_RibbonParameters.SendMode);
                    AreaUI.IsMultiSIRET = Globals.ThisAddIn.MultiSIRET;
                    AreaUI.txtLngRefInterne.Text = _RibbonParameters.InternalReferenceWidth;
                    AreaUI.txtLngRefGroupe.Text = _RibbonParameters.RegroupementCodeWidth;
                    // The four address-zone numbers travel through one text box. They are passed
                    // to EncodeZone in the order left, top, height, width, and read back from
                    // DecodeZone indices 0 to 3 in that same order.
                    AreaUI.txtAdresse.Text = dll.EncodeZone("Zone adresse", _RibbonParameters.PdfAdressZoneLeft,
                        _RibbonParameters.PdfAdressZoneTop,
                        _RibbonParameters.PdfAdressZoneHeight,
                        _RibbonParameters.PdfAdressZoneWidth);
                    AreaUI.txtRegroupement.Text = _RibbonParameters.RegroupementCode;
                    AreaUI.txtRefInterne.Text = _RibbonParameters.InternalReference;
                    AreaUI.txtEmail.Text = _RibbonParameters.EmailCode;
                    AreaUI.txtMobileSIRET.Text= _RibbonParameters.SIRETCode;
                    AreaUI.txtLngMobileSIRET.Text= _RibbonParameters.SIRETWidth;
                    AreaUI.ShowDialog();
                    File.Delete(PDFFile);
                    _RibbonParameters.RegroupementCode = AreaUI.txtRegroupement.Text;
                    _RibbonParameters.PdfAdressZoneLeft = dll.DecodeZone(AreaUI.txtAdresse.Text)[0];
                    _RibbonParameters.PdfAdressZoneTop = dll.DecodeZone(AreaUI.txtAdresse.Text)[1];
                    _RibbonParameters.PdfAdressZoneHeight = dll.DecodeZone(AreaUI.txtAdresse.Text)[2];
                    _RibbonParameters.PdfAdressZoneWidth = dll.DecodeZone(AreaUI.txtAdresse.Text)[3];
                    _RibbonParameters.InternalReference = AreaUI.txtRefInterne.Text;
                    _RibbonParameters.EmailCode = AreaUI.txtEmail.Text;
                    _RibbonParameters.SIRETCode = AreaUI.txtMobileSIRET.Text;
                    _RibbonParameters.SIRETWidth = AreaUI.txtLngMobileSIRET.Text;
                    _RibbonParameters.InternalReferenceWidth = AreaUI.txtLngRefInterne.Text;
                    _RibbonParameters.RegroupementCodeWidth = AreaUI.txtLngRefGroupe.Text;
                }
                // Both branches end here, so the breaking settings are saved in either mode.
                // BreakingType becomes null when no value is selected or the selected value is not
                // a string.
                _RibbonParameters.BreakingType = AreaUI.cboTypeRupture.SelectedValue as string;
                _RibbonParameters.LngChangedValue = AreaUI.tbLngChgmtValeur.Text;
                _RibbonParameters.SearchTerm = AreaUI.tbTermeCherche.Text;
                _RibbonParameters.NbPages = AreaUI.tbNbPages.Text;
                _RibbonParameters.SearchValue = AreaUI.tbValeurChercheeChgmtValeur.Text;
                _RibbonParameters.AreaTerm = AreaUI.tbZoneTerme.Text;
                _RibbonParameters.BreakingCriteria = AreaUI.txtCritereRupture.Text;
                ActiveOption();
            }
            catch (Exception Erreur)
            {
                // An exception raised after the export, up to ActiveOption, lands here. The wait
                // form in frm is closed, the message is shown and the error is logged, and
                // _RibbonParameters keeps whatever was copied back before the failure.
                Globals.ThisAddIn.StopWait(frm);
                MessageBox.Show("Une erreur s'est produite lors de la définition de la zone de recherche : " + Erreur.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _log.Error("Une erreur s'est produite lors de la définition de la zone de recherche !", Erreur);
            }
        }

        private void btnAutresOptions_Click(object sender, RibbonControlEventArgs e)
        {
            // Same sequence as the PDF zone button: load the clicked tab's parameters, edit them
            // in a modal dialog, then refresh. DoEvents lets pending window messages run after the
            // dialog closes and before the refresh.
            InitialiseRibbonParameters(sender);
            AutresOptions fOptions = new AutresOptions();
            fOptions.ShowDialog();
            System.Windows.Forms.Application.DoEvents();
            RefreshActiveTabRibbonParameters(sender);
        }
    }
}
