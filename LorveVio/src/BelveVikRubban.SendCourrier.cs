/*
 * Sends the open Word document as one or more letters through the ribbon's mail workflow. Unless
 * the add-in is only preparing a send, it first checks and adjusts the ribbon settings with
 * prompts. It then exports the current document to a single PDF in the send folder and hands that
 * PDF to `dll` to split it into letters, group them and build the final files. Outside proof
 * (`BAT`) mode, it shows a confirmation dialog and submits each letter. In `BAT` mode it only
 * keeps the last built letter in `BATEnvoi`. Outcomes are reported through the shared `Erreur`
 * field, and the shared `frm` field holds the wait window of the current phase. `GetUNCPath` turns
 * a mapped drive letter into its network share path.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Application = System.Windows.Forms.Application;
using Word = Microsoft.Office.Interop.Word;

namespace LorveVio
{
    public partial class BelveVikRubban
    {

        #region Fonctions Privees

        /// <summary>
        /// `WordOrigine` is used only for its name, and `WordEnCours` is the document actually
        /// exported. When `BAT` is true and `NbPageMax` is above zero, only pages 1 to `NbPageMax`
        /// go into the PDF. Most aborts set `Erreur` to 4, and a failed individual letter sets it
        /// to 1 while the loop moves on to the remaining letters.
        /// </summary>
        private void SendCourrier(Word.Document WordOrigine, Word.Document WordEnCours, bool BAT = false, int NbPageMax = 0)
        {
            // Holds whether the send mode is the invoice mode; several later checks call
            // `IsZenrevioFacture` again instead of reading this value.
            var zenreviofacture = Outils.IsZenrevioFacture(_RibbonParameters.SendMode);
            // Holds the result of the latest per-letter send; it is only inspected inside the send
            // loop.
            var value = new RetourEnvoiCourrier();

            // A validation circuit counts as selected when the combo text is anything other than
            // "Aucun", and it then needs a sender email. This check sits outside the
            // `PreparerEnvoi` branch, so it also applies when the add-in is only preparing a send.
            if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun" &&
                string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail)))
            {
                MessageBox.Show(
                    "Erreur : Vous devez obligatoirement renseigner votre adresse email pour exécuter un circuit de validation !",
                    "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Erreur = 4;
                return;
            }

            // Every interactive setting check below is skipped when the add-in is only preparing a
            // send.
            if (!Globals.ThisAddIn.PreparerEnvoi)
            {
                EnregistreFichier =
                    _ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer);

                // The Digiposte tab skips the archiving, mode and mandatory-field checks, but it
                // still gets the envelope and flyleaf check further down.
                if (ActiveTab != ThisAddIn.ParametersType.Digiposte)
                {
                    // The archiving prompt only appears for modes that are not old registered
                    // mail, invoice or LREL. Answering No turns archiving off by setting it to
                    // "Aucun".
                    if (!Outils.IsOldRecommandee(_RibbonParameters.SendMode) &&
                        !zenreviofacture && !Outils.IsLREL(_RibbonParameters.SendMode) &&
                        _RibbonParameters.StandardArchivage != "Aucun")
                    {
                        if (MessageBox.Show(
                                "Vos paramètres indiquent un archivage de " +
                                _RibbonParameters.StandardArchivage + " pour un envoi '" +
                                _RibbonParameters.SendMode + "'." + Environment.NewLine +
                                "Souhaitez-vous conserver cet archivage ?", "Zenrevio Office",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No)
                        {
                            _RibbonParameters.StandardArchivage = "Aucun";
                        }
                    }

                    // In invoice mode with archiving set to "Aucun", answering No to the
                    // confirmation restores an archive period of "11 ans".
                    if (zenreviofacture && _RibbonParameters.StandardArchivage == "Aucun" &&
                        MessageBox.Show("Vous n’avez pas retenu l’archivage pour les factures papier." +
                                        Environment.NewLine + "Confirmez-vous ce choix ?",
                            "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.No)
                    {
                        _RibbonParameters.StandardArchivage = "11 ans";
                    }

                    // These two modes stop the method with a message and leave `Erreur` untouched.
                    if (_RibbonParameters.SendMode == "Lettre certifiée numérique" ||
                        _RibbonParameters.SendMode == "LCN COPRO")
                    {
                        MessageBox.Show(
                            "Erreur : Nous vous présentons nos excuses mais cette option n'est pas encore opérationnelle.",
                            "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Registered, co-ownership registered, invoice and LREL modes require a
                    // notification email.
                    if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) ||
                        Outils.IsLRCopro(_RibbonParameters.SendMode) ||
                        Outils.IsZenrevioFacture(_RibbonParameters.SendMode) ||
                        Outils.IsLREL(_RibbonParameters.SendMode))
                    {
                        if (_ParamDllActif.GetParametre(ParamName.NotificationMail) == "")
                        {
                            MessageBox.Show(
                                "Erreur : L'adresse e-mail de notification est obligatoire pour l'affranchissement sélectionné.",
                                "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun" &&
                        string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail)))
                    {
                        MessageBox.Show(
                            "Erreur : Vous devez obligatoirement renseigner votre adresse email pour exécuter un circuit de validation !",
                            "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The sender company is required for the same modes except LREL.
                    if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) ||
                        Outils.IsLRCopro(_RibbonParameters.SendMode) ||
                        Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                    {
                        if (string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete)))
                        {
                            MessageBox.Show(
                                "Erreur : Les informations d'expéditeur sont obligatoires pour  l'affranchissement sélectionné.",
                                "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                // The envelope test is case-insensitive, so any type containing "petit" combined
                // with a flyleaf triggers the prompt. Answering No drops the flyleaf.
                if (_RibbonParameters.EnveloppeType.ToLower().Contains("petit") &&
                    _RibbonParameters.FlyLeaf)
                {
                    if (MessageBox.Show("Vous avez sélectionné une page porte-adresse avec une enveloppe petit format." +
                                        Environment.NewLine +
                                        "Souhaitez-vous conserver cette page porte-adresse ?", "Zenrevio Office",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        _RibbonParameters.FlyLeaf = false;
                    }
                }
            }
            Utils.ControleDossierAEnvoyer(_ParamDllActif.GetParametre(ParamName.DossierAEnvoyer));
            // ".docx" is stripped before ".doc", so "Rapport.docx" becomes "Envoi de Rapport". In
            // the reverse order it would become "Envoi de Rapportx".
            PrefixeCourrier = "Envoi de " + WordOrigine.Name.Replace(".docx", "").Replace(".doc", "");

            // Each phase stops the previous wait window before starting the next one. The
            // `DoEvents` calls let the window paint while the UI thread is busy.
            frm = Globals.ThisAddIn.StartWait("Export en PDF de " + WordOrigine.Name + ". Veuillez patientez...");
            Application.DoEvents();

            // For example, a `DossierAEnvoyer` of "C:\Envoi" gives "C:\Envoi\Envoi de
            // Rapport.pdf". This file is temporary and is removed after extraction.
            var pathToPdf = DossierAEnvoyer + "\\" + PrefixeCourrier + ".pdf";
            try
            {
                // The positional arguments select: do not open after export, optimise for print, a
                // page range from 1 to `NbPageMax`, content only, no document properties, keep
                // IRM, no bookmarks, structure tags, bitmap missing fonts and no PDF/A.
                if (BAT && NbPageMax > 0)
                {
                    WordEnCours.ExportAsFixedFormat(pathToPdf, WdExportFormat.wdExportFormatPDF, false,
                        WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportFromTo, 1, NbPageMax,
                        WdExportItem.wdExportDocumentContent, false, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                        true, true, false, Type.Missing);
                }
                else
                {
                    // Without a page limit, the whole document is exported with default options.
                    WordEnCours.ExportAsFixedFormat(pathToPdf, WdExportFormat.wdExportFormatPDF);
                }
            }
            catch (Exception)
            {
                // The fallback saves the whole document as PDF, so a page limit cannot apply. In
                // `BAT` mode with a limit, the user may cancel, which sets `Erreur` to 4.
                try
                {
                    if (BAT && NbPageMax > 0 && MessageBox.Show(
                            "Attention : l'export standard a échoué. Zenrevio Office va tenter un export avancé. Cette fonctionnalité n'étant pas compatible avec la sélection de pages, l'export sera plus long. Voulez vous continuer ?",
                            "Zenrevio Office", MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                    {
                        Globals.ThisAddIn.StopWait(frm);
                        Erreur = 4;
                        return;
                    }

                    WordEnCours.SaveAs(pathToPdf, WdSaveFormat.wdFormatPDF);
                }
                catch (Exception ex)
                {
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    // The shown message includes the exception text from the failed `SaveAs`.
                    MessageBox.Show(Utils.IsNull(
                        "Erreur : Une erreur est survenue lors de la copie du fichier dans le répertoire d'envoi paramétré ! Veuillez contacter votre administrateur système (" +
                        ex.Message +
                        ")",
                        "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 01 00 00 00 00 (service gratuit + prix d’appel)."),
                        "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Globals.ThisAddIn.StopWait(frm);
                    Erreur = 4;
                    return;
                }
            }

            Globals.ThisAddIn.StopWait(frm);
            Application.DoEvents();
            frm = Globals.ThisAddIn.StartWait("Extraction des courriers. Veuillez patientez...");
            Application.DoEvents();

            // Only invoice mode loads the address book into `CarnetAdresse`. The extraction then
            // receives it together with the invoice flag.
            if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                Utils.ChargeCarnetAdresse(ref CarnetAdresse);
            }

            var pdfaenvoyer = new ParametresPdfAEnvoyer();
            try
            {
                // `ordre` starts the letter numbering at 1. It is copied into `Ordre` and also
                // passed by reference to the extraction.
                var ordre = 1;
                pdfaenvoyer.Pdfs = new string[1] { pathToPdf };

                // The second argument of `Utils.FormatNumber` is the fallback text for each
                // address zone value: 38, 104, 45 and 106. If `float.Parse` fails, the outer catch
                // reports an extraction error and sets `Erreur` to 4.
                pdfaenvoyer.CalcTop = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "38"));
                pdfaenvoyer.CalcLeft = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "104"));
                pdfaenvoyer.CalcHeight = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "45"));
                pdfaenvoyer.CalcWidth = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "106"));

                if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                {
                    pdfaenvoyer.CodeMail = _RibbonParameters.EmailCode;
                }

                pdfaenvoyer.CodeMobile = _RibbonParameters.Mobile;
                var res = 0;
                // Unparsable widths fall back to 0, except the grouping code width, which falls
                // back to 15. For example, "abc" there yields 15.
                pdfaenvoyer.MobileWidth = int.TryParse(_RibbonParameters.MobileWitdh, out res) ? res : 0;
                pdfaenvoyer.CodeRegroupement = _RibbonParameters.RegroupementCode;
                pdfaenvoyer.lngCodeRegroupement = int.TryParse(_RibbonParameters.RegroupementCodeWidth, out res) ? res : 15;
                pdfaenvoyer.DossierAEnvoyer = DossierAEnvoyer + "\\";
                // A background page of "Aucun" in any case means no background, which is passed on
                // as an empty string. Any other value is resolved to a file by
                // `RechercheFichierFondDePage`.
                if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                {
                    pdfaenvoyer.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                }
                else
                {
                    pdfaenvoyer.FondDePage = "";
                }

                pdfaenvoyer.InsertFondPageInFirstPage = _RibbonParameters.BackgroundPageOnlyInFirstPage;
                pdfaenvoyer.InsertOu = _RibbonParameters.PageToInsertWhere;
                pdfaenvoyer.lngRefInterne = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out res) ? res : 0;
                pdfaenvoyer.Methode = _RibbonParameters.Methode;
                pdfaenvoyer.Ordre = ordre;
                // An insert page is passed on only when it actually carries file data.
                pdfaenvoyer.PageToInsert = _RibbonParameters.PageToInsert?.FileData != null ? _RibbonParameters.PageToInsert : null;
                pdfaenvoyer.RectoVerso = _RibbonParameters.RectoVerso;
                pdfaenvoyer.RefInterne = _RibbonParameters.InternalReference;
                // The extraction keeps the exported PDF, and this method deletes it itself right
                // after the call.
                pdfaenvoyer.SupprimerFichierOrigine = false;
                pdfaenvoyer.Annexes = Globals.ThisAddIn.GlobalFiles;
                pdfaenvoyer.AnnexeDevant = _RibbonParameters.AnnexInFront;
                pdfaenvoyer.CodeNewDocument = _RibbonParameters.NewDocumentCode;
                pdfaenvoyer.lngCodeNewDocument = int.TryParse(_RibbonParameters.NewDocumentCodeWidth, out res) ? res : 0;
                pdfaenvoyer.TypeRupture = _RibbonParameters.BreakingType;
                pdfaenvoyer.LngChgmtValeur = int.TryParse(_RibbonParameters.LngChangedValue, out res) ? res : 0;
                pdfaenvoyer.TermeCherche = _RibbonParameters.SearchTerm;
                pdfaenvoyer.MethodeRupture = _RibbonParameters.Methode;
                pdfaenvoyer.CritereRupture = _RibbonParameters.BreakingCriteria;
                pdfaenvoyer.ValeurChercheeChgmtValeur = _RibbonParameters.SearchValue;
                pdfaenvoyer.SIRETCode = _RibbonParameters.SIRETCode;
                pdfaenvoyer.SIRETWidth = int.TryParse(_RibbonParameters.SIRETWidth, out res) ? res : 0;
                // The result has one entry per letter. Each entry carries the recipient, the path
                // of its own PDF and its internal reference, which the send loop uses later.
                pdfaenvoyer.InfoPdfs = dll.SimpleExctractionPDF(pdfaenvoyer, ref ordre,
                    Outils.IsZenrevioFacture(_RibbonParameters.SendMode), CarnetAdresse);

                try
                {
                    // Deletion is best effort, because the letters have already been extracted and
                    // a leftover temporary file does not stop the send.
                    if (File.Exists(pathToPdf)) { File.Delete(pathToPdf); }
                }
                catch (Exception)
                {
                    // ignored
                }
            }
            catch (Exception ex)
            {
                // On extraction failure, the wait window is closed and the exported PDF is removed
                // before the error is shown. `Erreur` is then set to 4.
                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();
                if (File.Exists(pathToPdf)) { File.Delete(pathToPdf); }
                MessageBox.Show(Utils.IsNull(
                    "Erreur : Une erreur est survenue lors de l'extraction des informations d'envoi ! Veuillez contacter votre administrateur système (" +
                    ex.Message +
                    ")",
                    "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 01 00 00 00 00 (service gratuit + prix d’appel)."),
                    "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Erreur = 4;
                return;
            }

            Globals.ThisAddIn.StopWait(frm);
            Application.DoEvents();
            frm = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
            Application.DoEvents();

            // Grouping replaces `InfoPdfs` with its result. It reads from and writes to the same
            // send folder and honours the duplex setting.
            pdfaenvoyer.InfoPdfs = dll.GrouperPdf(pdfaenvoyer, DossierAEnvoyer + "\\",
            DossierAEnvoyer + "\\", _RibbonParameters.RectoVerso);

            Globals.ThisAddIn.StopWait(frm);
            Application.DoEvents();

            // Builds the final letter files from the grouped list.
            dll.ContruitPdfAEnvoyer(pdfaenvoyer, false, false);

            // `StopSend` ends up holding the dialog's `ModalResult`, and true means go ahead with
            // the send. When only preparing, no dialog is shown, so it stays true.
            var StopSend = true;

            if (!BAT)
            {
                if (!Globals.ThisAddIn.PreparerEnvoi)
                {
                    var f = new LanceEnvoi();

                    if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                    {
                        // In invoice mode, letters whose recipient has no email count as standard
                        // mail and the rest as email. For example, 5 letters with 2 emails give
                        // `ConstruitOption(5, 3, 2)`.
                        var nbstandard = 0;
                        var nbemail = 0;
                        foreach (var pdfinfoenvoi in pdfaenvoyer.InfoPdfs)
                        {
                            if (string.IsNullOrEmpty(pdfinfoenvoi.Destinataire.DestEmail)) { nbstandard += 1; }
                            else { nbemail += 1; }
                        }

                        f.InfosEnvoi = ConstruitOption(pdfaenvoyer.InfoPdfs.Count(), nbstandard, nbemail);
                    }
                    else
                    {
                        f.InfosEnvoi = ConstruitOption(pdfaenvoyer.InfoPdfs.Count(), 0, 0);
                    }

                    f.ShowDialog();
                    try
                    {
                        StopSend = f.ModalResult;
                    }
                    finally
                    {
                        f = null;
                    }

                    // The prefix becomes `NomEnvoi` plus month, day, hour, minute and second,
                    // without zero padding. For example, "Lot" on 3 July at 09:05:02 gives
                    // "Lot_7_3_9_5_2".
                    PrefixeCourrier = _RibbonParameters.NomEnvoi + "_" +
                                      DateTime.Now.Month + "_" +
                                      DateTime.Now.Day + "_" +
                                      DateTime.Now.Hour + "_" +
                                      DateTime.Now.Minute + "_" +
                                      DateTime.Now.Second;
                }

                if (StopSend)
                {
                    // One GUID is shared by every letter of this batch, so their sends can be tied
                    // together.
                    var guid = Guid.NewGuid().ToString();
                    if (Globals.ThisAddIn.PreparerEnvoi)
                    {
                        frm = Globals.ThisAddIn.StartWait("Préparation en cours. Veuillez patientez...");
                    }
                    else
                    {
                        frm = Globals.ThisAddIn.StartWait("Envoi en cours. Veuillez patientez...");
                    }

                    Application.DoEvents();
                    foreach (var infosenvoi in pdfaenvoyer.InfoPdfs)
                    {

                        var destinataire = new DestinataireCourrier();
                        destinataire = Utils.CopyDestinataire(infosenvoi.Destinataire);
                        // Each letter's PDF is read fully into memory and sent under its own file
                        // name.
                        var fichierpdf = new EsycomFile()
                        {
                            FileData = Utils.FileToByteArray(infosenvoi.FullPathPdf),
                            FileName = Path.GetFileName(infosenvoi.FullPathPdf)
                        };
                        value = SendZenrevio(destinataire, fichierpdf, infosenvoi.RefInterne, guid);
                        // A result message containing "erreur" in any case marks the letter as
                        // failed. It is logged with empty tracking fields, `Erreur` becomes 1, and
                        // the remaining letters are still sent.
                        if (value.Message.ToLower().Contains("erreur"))
                        {
                            AjoutLigneExcel(infosenvoi, value.Message, infosenvoi.RefInterne, "", 0, "");
                            Erreur = 1;
                        }
                        else
                        {
                            // Successful sends are logged with their tracking details only when
                            // preparing. A real send logs nothing for them here.
                            if (Globals.ThisAddIn.PreparerEnvoi)
                            {
                                AjoutLigneExcel(infosenvoi, value.MediaId + " : " + value.Message, value.RequestID, value.Affranchissement, value.NbPage, value.InformationComplementaire);
                            }
                        }
                        Application.DoEvents();
                    }
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                }
                else
                {
                    // On cancel, the generated per-letter info files are removed and `Erreur` is
                    // set to 4.
                    dll.SupprimeFichierInfoEnvoi(pdfaenvoyer.InfoPdfs);
                    Erreur = 4;
                }
            }
            else
            {
                // In `BAT` mode nothing is sent; the last built letter becomes `BATEnvoi`. An
                // empty list leaves `BATEnvoi` as it was.
                var count = pdfaenvoyer.InfoPdfs.Count();
                if (count > 0)
                {
                    BATEnvoi = pdfaenvoyer.InfoPdfs[count - 1];
                }
            }

            // Hands focus back to Word's active document after the dialogs and wait windows.
            Globals.ThisAddIn.Application.ActiveDocument.Activate();
        }

        /// <summary>
        /// A path that already starts with two backslashes is returned as is. Otherwise the WMI
        /// `Win32_LogicalDisk` instance keyed by `path` is queried, so `path` must be a drive
        /// identifier such as "Z:". A `DriveType` of 4 means a network drive, for which
        /// `ProviderName` gives the share root. For example, "Z:" mapped to "\\srv\share" returns
        /// "\\srv\share", while a local "C:" returns "C:".
        /// </summary>
        public string GetUNCPath(string path)
        {
            if (path.StartsWith(@"\\"))
            {
                return path;
            }
            var mo = new ManagementObject();
            mo.Path = new ManagementPath($"Win32_LogicalDisk='{path}'");
            var driveType = Convert.ToUInt32(mo["DriveType"]);
            const uint networkDrive = 4;
            return driveType == networkDrive ? Convert.ToString(mo["ProviderName"]) : path;
        }
        #endregion
    }
}
