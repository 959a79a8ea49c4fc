/*
 * Sends the active Word document through signature circuits of a remote tools service, one PDF
 * letter per recipient. LanceTransaction checks the ribbon choices and the sender parameters,
 * exports the document to PDF, has the dll split it into letters and group them, asks for
 * confirmation, then for each letter picks scenarios, completes the recipient, stamps a signature
 * image and uploads it. The field Erreur carries the outcome: 0 when the run starts, 4 when the
 * whole send stops, 1 when a letter fails but the batch goes on. cboAction.Text is put back to the
 * chosen action on most exits. The two scenario pickers list custom circuit names, one from an XML
 * file and one from the sheets of an Excel workbook, and return "" when nothing is chosen.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Application = System.Windows.Forms.Application;
using DalleTro;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;

namespace LorveVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        private void LanceTransaction()
        {
            // Holds the failure text for the current letter, reused by the error paths inside the
            // send loop.
            string m = "";

            // Both combo boxes must hold text before anything is exported, because the send loop
            // branches on the action and checks the identification text for "sms".
            if (string.IsNullOrEmpty(cboAction.Text) || string.IsNullOrEmpty(cboIdentification.Text))
            {
                MessageBox.Show("Erreur : L'action et le moyen d'identification doivent-être sélectionnés !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Erreur = 4;
                return;
            }

            // Sender data comes from the global parameter set, while the folders below come from
            // the active one (_ParamDllActif).
            DestinataireCourrier destCourrier = new DestinataireCourrier();
            // Only the sender's postal code decides whether the sender is configured; the other
            // fields are copied even when empty.
            if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "").Length > 0)
            {
                destCourrier.DestEmail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "");
                destCourrier.DestAdrsLine1 = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "");
                // Surname and first name are joined with a single space, so when both are missing
                // the line holds just " ".
                destCourrier.DestAdrsLine2 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, ""), "") + " " + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""), "");
                destCourrier.DestAdrsLine3 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1, ""), "");
                destCourrier.DestAdrsLine4 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2, ""), "");
                destCourrier.DestAdrsLine5 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3, ""), "");
                destCourrier.DestCity = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille, "");
                destCourrier.DestCP = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "");
                destCourrier.DestGSMNumber = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMobile, "");
            }
            else
            {
                MessageBox.Show("Les informations d'expéditeur sont obligatoires !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Erreur = 4;
                return;
            }

            // Documents are exported into DossierAEnvoyer, and after a successful send they are
            // moved to DossierEnvoyer or deleted, depending on EnregistreFichier.
            DossierAEnvoyer = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "");
            DossierEnvoyer = _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "");
            EnregistreFichier = _ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer);
            // Starts as an empty array and is replaced for each letter by the chosen scenario
            // selector; null marks a failed selection.
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[] lstScenarios = new ScenarioContralia[0];

            // Erreur is reset only after the early checks pass, so a run rejected above still ends
            // with 4.
            Erreur = 0;
            // The tracking list is emptied so that lines from an earlier run don't stay in this
            // run's report.
            Array.Resize(ref LstLigneSuivi, 0);
            try
            {
                ZALLELOR.WebServicesWrapper.ToolsService.Signature[] sign = RechercheSignatures();
                // The date parts are joined without zero padding, so a one-digit month, day, hour
                // or minute adds a single character, and both ".docx" and ".doc" are removed from
                // the document name.
                PrefixeCourrier = "Envoi " + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + " - " + Globals.ThisAddIn.Application.ActiveDocument.Name.Replace(".docx", "").Replace(".doc", "");

                // DoEvents after each StartWait or StopWait lets the wait window paint or close
                // before the next blocking call.
                frm = Globals.ThisAddIn.StartWait("Préparation de " + Globals.ThisAddIn.Application.ActiveDocument.Name + ". Veuillez patientez...");
                Application.DoEvents();
                string FileForLoad = DossierAEnvoyer + @"\" + PrefixeCourrier + ".pdf";
                object missing = Type.Missing;
                try
                {
                    // Exports the whole document without opening it afterwards, without document
                    // properties or bookmarks, with structure tags and bitmaps for missing fonts,
                    // and not as PDF/A. The From and To values of 1 are ignored for an
                    // all-document range.
                    Globals.ThisAddIn.Application.ActiveDocument.ExportAsFixedFormat(FileForLoad,
                                                                                     WdExportFormat.wdExportFormatPDF,
                                                                                     false,
                                                                                     WdExportOptimizeFor.wdExportOptimizeForPrint,
                                                                                     WdExportRange.wdExportAllDocument,
                                                                                     1,
                                                                                     1,
                                                                                     WdExportItem.wdExportDocumentContent,
                                                                                     false,
                                                                                     true,
                                                                                     WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                                                                                     true,
                                                                                     true,
                                                                                     false, ref missing);
                }
                catch (Exception)
                {
                    try
                    {
                        // If the export fails, saving the document in PDF format is tried as a
                        // second way to produce the same file.
                        Globals.ThisAddIn.Application.ActiveDocument.SaveAs(FileForLoad, WdSaveFormat.wdFormatPDF,
                                                                            missing, missing, missing, missing, missing,
                                                                            missing, missing, missing, missing, missing,
                                                                            missing, missing, missing, missing);
                    }
                    catch (Exception ex)
                    {
                        Globals.ThisAddIn.StopWait(frm);
                        Application.DoEvents();
                        MessageBox.Show(Utils.IsNull("Erreur : Une erreur est survenue lors de la copie du fichier dans le répertoire d'envoi paramétré ! Veuillez contacter votre administrateur système (" + ex.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 0000 00 00 00 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Globals.ThisAddIn.StopWait(frm);
                        Erreur = 4;
                        return;
                    }
                }

                // One parameter object travels through extraction, grouping and building, and its
                // InfoPdfs list is what the send loop walks through.
                ParametresPdfAEnvoyer p = new ParametresPdfAEnvoyer();
                #region Regrouplement et extraction
                try
                {
                    // Passed by reference to the extraction, so the dll can advance the order
                    // number.
                    int lOrdre = 1;
                    p.Pdfs = new string[1] { FileForLoad };
                    // Each address-zone value is run through Utils.FormatNumber and float.Parse,
                    // falling back to 105, 40, 105 and 40 when the ribbon setting is missing.
                    p.CalcLeft = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "105"));
                    p.CalcTop = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "40"));
                    p.CalcWidth = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "105"));
                    p.CalcHeight = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "40"));
                    p.CodeMail = _RibbonParameters.EmailCode;
                    p.CodeMobile = _RibbonParameters.Mobile;
                    p.CodeNomPrenom = Utils.IsNull(_RibbonParameters.NomDestinataire, "Aucun");
                    p.CodeRegroupement = _RibbonParameters.RegroupementCode;
                    p.DossierAEnvoyer = DossierAEnvoyer + @"\";
                    int tmp;
                    // A width that isn't a whole number becomes 0, as does LngChgmtValeur below.
                    p.lngCodeRegroupement = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth, out tmp) ? tmp : 0;
                    p.lngRefInterne = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out tmp) ? tmp : 0;
                    p.Methode = _RibbonParameters.Methode;
                    p.Ordre = lOrdre;
                    p.RectoVerso = false;
                    p.RefInterne = _RibbonParameters.InternalReference;
                    p.SupprimerFichierOrigine = false;
                    p.Annexes = Globals.ThisAddIn.GlobalFiles;
                    p.AnnexeDevant = _RibbonParameters.AnnexInFront;
                    p.Service = "Contralia";
                    p.TypeRupture = _RibbonParameters.BreakingType;
                    p.LngChgmtValeur = int.TryParse(_RibbonParameters.LngChangedValue, out tmp) ? tmp : 0;
                    p.TermeCherche = _RibbonParameters.SearchTerm;
                    p.MethodeRupture = _RibbonParameters.Methode;
                    p.RuptureZoneTerme = _RibbonParameters.AreaTerm;
                    p.CritereRupture = _RibbonParameters.BreakingCriteria;

                    // Produces one InfoEnvoi per letter found in the exported PDF, each holding a
                    // recipient and a PDF path.
                    p.InfoPdfs = dll.SimpleExctractionPDF(p, ref lOrdre, false, null);
                    try
                    {
                        // The full exported PDF has served its purpose once extraction is done,
                        // and a failed delete is ignored so it can't cancel the send.
                        if (File.Exists(FileForLoad))
                            File.Delete(FileForLoad);
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception ex)
                {
                    // On an extraction failure the exported PDF and any info files already created
                    // are removed before returning with Erreur 4.
                    if (File.Exists(FileForLoad))
                        File.Delete(FileForLoad);
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    MessageBox.Show(Utils.IsNull("Erreur : Une erreur est survenue lors de l'extraction des informations d'envoi ! Veuillez contacter votre administrateur système (" + ex.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 0000 00 00 00 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Erreur = 4;
                    dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                    return;
                }
                #endregion
                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();

                //Regroupement
                frm = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                Application.DoEvents();
                // Reads and writes in the same folder, and passes the ribbon's recto-verso choice
                // separately, since p.RectoVerso stays false.
                p.InfoPdfs = dll.GrouperPdf(p, DossierAEnvoyer + @"\", DossierAEnvoyer + @"\", _RibbonParameters.RectoVerso);
                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();

                dll.ContruitPdfAEnvoyer(p, false, false);

                // sélection du scénario
                string tmpActionPerso = "";
                // Keeps the action chosen before any scenario step, used to restore the combo box
                // and to choose the scenario selector for every letter.
                string ActionAncienne = cboAction.Text;

                if (cboAction.Text == "Circuits personnalisés")
                {
                    // An empty name means no circuit was chosen or none exists, and the whole send
                    // is cancelled.
                    tmpActionPerso = SelectionneScenarioPerso();
                    if (tmpActionPerso == "")
                    {
                        cboAction.Text = ActionAncienne;
                        Erreur = 4;
                        dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                        return;
                    }
                }
                else
                    tmpActionPerso = cboAction.Text;

                LanceEnvoi f = new LanceEnvoi();
                f.IsSignature = true;
                string tmpMsg = "";
                // The confirmation text names the circuit for custom circuits, the single
                // recipient for one letter, or the count otherwise, as in "Confirmez-vous l'envoi
                // à 3 destinataires ?" for three letters.
                if (cboAction.Text == "Circuits personnalisés")
                    tmpMsg = "Confirmez-vous l'envoi du circuit de signature personnalisé ?" + Environment.NewLine + "Circuit sélectionné : " + tmpActionPerso;
                else if (p.InfoPdfs.Count() == 1)
                    tmpMsg = "Confirmez-vous l'envoi à " + p.InfoPdfs[0].Destinataire.DestAdrsLine1 + " ?" + Environment.NewLine + "Action sélectionnée : " + tmpActionPerso + Environment.NewLine + "Moyen d'identification : "
                             + cboIdentification.Text;
                else
                    tmpMsg = "Confirmez-vous l'envoi à " + p.InfoPdfs.Count() + " destinataires ?" + Environment.NewLine + "Action sélectionnée : " + tmpActionPerso + Environment.NewLine + "Moyen d'identification : "
                             + cboIdentification.Text;

                f.InfosEnvoi = tmpMsg;
                f.ShowDialog();
                // The result is read before the form reference is dropped; anything other than
                // confirmation cancels the send and removes the info files.
                bool tmpModal = f.ModalResult;
                f = null;

                string tmpPrefixeCourrier = PrefixeCourrier;
                if (tmpModal == false)
                {
                    Erreur = 4;
                    cboAction.Text = ActionAncienne;
                    dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                    Globals.ThisAddIn.StopWait(frm);
                    return;
                }
                else
                {
                    // Once confirmed, every letter is uploaded under the send name from the ribbon
                    // parameters instead of the date-based prefix.
                    tmpPrefixeCourrier = _RibbonParameters.NomEnvoi;
                }

                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();

                // Envoi
                foreach (InfoEnvoi info in p.InfoPdfs)
                {
                    // Only the file name is kept, because the move or delete after sending
                    // rebuilds the path under DossierAEnvoyer.
                    string tmpFileForUpload = Path.GetFileName(info.FullPathPdf);

                    // A copy is edited so that corrections typed for this letter stay out of
                    // info.Destinataire.
                    DestinataireCourrier tmpDestCourrier = Utils.CopyDestinataire(info.Destinataire);

                    // Selectionne Scenario : l'action choisie, qu'un circuit personnalisé en face
                    // à face remplace dans cboAction pour la lettre en cours.
                    switch (ActionAncienne)
                    {
                        case "Signer et envoyer":
                            // The recipient and the signature array go by reference, so the array
                            // uploaded later is whatever the selector leaves in sign.
                            lstScenarios = SelectionneSignerEtEnvoyer(ref tmpDestCourrier, ref sign);
                            break;

                        case "Signer et envoyer pour signature":
                            lstScenarios = SelectionneSignerEtEnvoyerPourSignature(ref tmpDestCourrier, ref destCourrier, "Signer et envoyer pour signature", ref sign);
                            break;

                        case "Face à face":
                            lstScenarios = SelectionneSignerEtEnvoyerPourSignature(ref tmpDestCourrier, ref destCourrier, "Face à face", ref sign);
                            break;

                        case "Circuits personnalisés":
                            lstScenarios = ExecuteScenarioPerso(ref tmpDestCourrier, ref destCourrier, ref sign, tmpActionPerso);
                            break;

                        default:
                            // Any other action text yields null, which goes to the circuit-error
                            // branch below.
                            lstScenarios = null;
                            break;
                    }

                    if (lstScenarios != null)
                    {
                        // Vérification du destinataire
                        if (Utils.IsNull(tmpDestCourrier.DestEmail, "") == "" || Utils.IsNull(tmpDestCourrier.DestAdrsLine1, "") == "" || (Utils.IsNull(tmpDestCourrier.DestGSMNumber, "") == "" && cboIdentification.Text.ToLower().Contains("sms")))
                        {
                            // Builds one line per missing item, and the mobile is listed only when
                            // the identification text contains "sms" in any case.
                            string tmp = Utils.IsNull(tmpDestCourrier.DestAdrsLine1, "") == "" ? "Nom manquant" + Environment.NewLine : "";
                            tmp += Utils.IsNull(tmpDestCourrier.DestEmail, "") == "" ? "E-mail manquant" + Environment.NewLine : "";
                            tmp += Utils.IsNull(tmpDestCourrier.DestGSMNumber, "") == "" && cboIdentification.Text.ToLower().Contains("sms") ? "Tél. portable obligatoire pour une identification par " + cboIdentification.Text + Environment.NewLine : "";
                            if (MessageBox.Show("Les informations du destinataire sont incomplète!" + Environment.NewLine + tmp + "Souhaitez-vous les saisir manuellement ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                            {
                                dlgSaisieMailetMobile DlgTmp = new dlgSaisieMailetMobile();
                                DlgTmp.lblCaptionDestinataire.Text = "Renseigner les coordonnées du destinataire";
                                DlgTmp.txtMail.Text = tmpDestCourrier.DestEmail;
                                DlgTmp.txtMobile.Text = tmpDestCourrier.DestGSMNumber;
                                DlgTmp.txtNomPrenom.Text = tmpDestCourrier.DestAdrsLine1;
                                DlgTmp.ShowDialog();
                                // Name and e-mail are required in the manual entry, but the mobile
                                // is accepted as typed, even when empty.
                                if (DlgTmp.txtMail.Text != "" && DlgTmp.txtNomPrenom.Text != "")
                                {
                                    tmpDestCourrier.DestEmail = DlgTmp.txtMail.Text;
                                    tmpDestCourrier.DestGSMNumber = DlgTmp.txtMobile.Text;
                                    tmpDestCourrier.DestAdrsLine1 = DlgTmp.txtNomPrenom.Text;
                                }
                                else
                                {
                                    m = "Les informations de destinataire sont obligatoires !";
                                    // With a single letter a missing recipient stops the whole
                                    // send, while in a batch the letter is logged with Erreur 1
                                    // and skipped.
                                    if (p.InfoPdfs.Count() == 1)
                                    {
                                        Erreur = 4;
                                        MessageBox.Show(m, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cboAction.Text = ActionAncienne;
                                        dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                                        return;
                                    }
                                    Erreur = 1;
                                    AjoutLigneExcel(info, m, "", "", 0, "");
                                    continue;
                                }
                                DlgTmp = null;
                            }
                            else
                            {
                                m = "Les informations de destinataire sont obligatoires !";
                                if (p.InfoPdfs.Count() == 1)
                                {
                                    cboAction.Text = ActionAncienne;
                                    dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                                    Erreur = 4;
                                    return;
                                }
                                else
                                {
                                    // In a batch, refusing the manual entry lets the user choose
                                    // between cancelling everything and skipping only this letter.
                                    if (MessageBox.Show("Souhaitez-vous annuler l'envoi complet?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        cboAction.Text = ActionAncienne;
                                        dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                                        Erreur = 4;
                                        return;
                                    }
                                    else
                                    {
                                        Erreur = 1;
                                        AjoutLigneExcel(info, m, "", "", 0, "");
                                        continue;
                                    }
                                }
                            }
                        }
                        if (tmpDestCourrier.DestAdrsLine1 != null)
                        {
                            // Dots count as spaces. "Dupont Jean" gives name Dupont and first name
                            // Jean, a single word gives first name "-", and "Dupont  Jean" with
                            // two spaces splits into three parts and reaches the default case,
                            // which gives "Jean" after Trim.
                            string[] tmpInfoNom = tmpDestCourrier.DestAdrsLine1.Replace(".", " ").Split(' ');
                            switch (tmpInfoNom.Count())
                            {
                                case 1:
                                    tmpDestCourrier.DestNom = tmpInfoNom[0];
                                    tmpDestCourrier.DestPrenom = "-";
                                    break;

                                case 2:
                                    tmpDestCourrier.DestNom = tmpInfoNom[0];
                                    tmpDestCourrier.DestPrenom = tmpInfoNom[1];
                                    break;

                                default:
                                    tmpDestCourrier.DestNom = tmpInfoNom[0];
                                    // With three or more parts, the first word is removed from the
                                    // whole line and the rest, trimmed, becomes the first name.
                                    tmpDestCourrier.DestPrenom = tmpDestCourrier.DestAdrsLine1.Replace(".", " ").Replace(tmpInfoNom[0], "").Trim();
                                    break;
                            }
                        }

                        // Scan automatique des signatures
                        frm = Globals.ThisAddIn.StartWait("Numérisation de " + tmpPrefixeCourrier + ". Veuillez patientez...");
                        Application.DoEvents();

                        // Stamping happens only when the configured image file exists, and only
                        // for the organisation's zones (Fournisseur, Contractant) placed on a page
                        // above 0, those RechercheSignatures sized for the image.
                        string SignatureGraphiqueFichier = _ParamDllActif.GetParametre(ParamName.ImageSignature, "");
                        // With no image parameter, or a path that doesn't exist, the letter is
                        // sent without a stamped image.
                        if (!string.IsNullOrEmpty(SignatureGraphiqueFichier) && File.Exists(SignatureGraphiqueFichier))
                        {
                            System.Drawing.Image img = System.Drawing.Image.FromFile(SignatureGraphiqueFichier);
                            foreach (ZALLELOR.WebServicesWrapper.ToolsService.Signature si in sign)
                            {
                                int tmpPage = 0;
                                // A page that doesn't parse counts as 0, which excludes the zone
                                // from stamping.
                                if (int.TryParse(si.Page, out tmpPage) == false)
                                    tmpPage = 0;

                                if ((si.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Fournisseur || si.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Contractant) && tmpPage > 0)
                                {
                                    float llx = float.Parse(si.llx);
                                    // Position holds the zone's height (RechercheSignatures), and lly
                                    // the foot of the 10 mm (about 28.35 pt) signature strip at the
                                    // zone's top: the image fills the zone below that strip, from the
                                    // zone's foot. float.Parse follows the current culture, so the
                                    // service values must use the machine's decimal separator.
                                    float lly = float.Parse(si.lly) - float.Parse(si.Position) + Utilities.MillimetersToPoints(10);
                                    float urx = float.Parse(si.urx);
                                    // With lly 500, Position 60 and 10 mm at about 28.35 pt, lly
                                    // becomes 468.35 and ury 31.65.
                                    float ury = float.Parse(si.Position) - Utilities.MillimetersToPoints(10);

                                    // The PDF bytes are read again from the path for every zone,
                                    // so each stamp starts from the file as it stands on disk.
                                    dll.AjouteSignatureGraphique(Utils.FileToByteArray(info.FullPathPdf), info.FullPathPdf, SignatureGraphiqueFichier, tmpPage, llx, lly, urx, ury);
                                }
                            }
                        }

                        EsycomFile file = new EsycomFile();
                        // Every letter in the batch carries the same send name, taken from the
                        // ribbon parameters.
                        file.FileName = tmpPrefixeCourrier;
                        file.FileData = Utils.FileToByteArray(info.FullPathPdf);

                        RetourEnvoiCourrier rtr;
                        // The service client is created for one call and disposed as soon as the
                        // scenario has been launched.
                        using (var ws = ZALLELOR.WebServicesWrapper.ToolsService.ToolsService.Create())
                        {
                            // Sends the session field co, the scenarios, the PDF, the signature
                            // zones, the send name and the dll's mail template in one call.
                            rtr = ws.LanceScenarioV2(co, lstScenarios, file, sign, _RibbonParameters.NomEnvoi, dll.GetMailTemplate(), null);
                        }

                        Globals.ThisAddIn.StopWait(frm);
                        Application.DoEvents();

                        // Success and failure come back in the same text, and any message
                        // containing "Erreur" is logged as a failed letter.
                        if (rtr.Message.Contains("Erreur"))
                        {
                            Erreur = 1;
                            AjoutLigneExcel(info, rtr.Message, "", "", 0, "");
                        }
                        else
                        {
                            // Reads the combo box rather than ActionAncienne, so it also sees a
                            // face-to-face action set during scenario selection for this letter.
                            if (cboAction.Text == "Face à face")
                            {
                                // The reply is split on ';', and its first two parts are used as
                                // the transaction id and the phase number in the signing page URL,
                                // which opens in Internet Explorer.
                                string[] tmpResultat = rtr.Message.Split(';');
                                string UrlDebut = ZALLELOR.Helpers.EnvironmentHelper.GetBaseUrlEsyCom();
                                string strUrl = ZALLELOR.Helpers.UrlHelper.Concat(UrlDebut
                                    , "pages"
                                    , String.Format("Signatures.aspx?TransactionId={0}&NumPhase={1}&Reponse=1", tmpResultat[0], tmpResultat[1]));
                                Process proc = new Process();
                                proc.StartInfo.UseShellExecute = true;
                                proc.StartInfo.FileName = "iexplore";
                                proc.StartInfo.Arguments = strUrl;
                                proc.Start();
                            }

                            if (EnregistreFichier)
                            {
                                try
                                {
                                    // Move failures are ignored, leaving the file in the to-send
                                    // folder.
                                    if (File.Exists(DossierAEnvoyer + @"\" + tmpFileForUpload))
                                        File.Move(DossierAEnvoyer + @"\" + tmpFileForUpload, DossierEnvoyer + @"\" + tmpFileForUpload);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                if (File.Exists(DossierAEnvoyer + @"\" + tmpFileForUpload))
                                    File.Delete(DossierAEnvoyer + @"\" + tmpFileForUpload);
                            }
                        }
                    }
                    else
                    {
                        // A null scenario list stops a single-letter send with a message, and in a
                        // batch it only logs the letter with Erreur 1.
                        m = "Erreur lors de la recherche du circuit de signature !" + Environment.NewLine + "Vérifiez votre document ou le paramétrage du circuit de signature personnalisé.";
                        if (p.InfoPdfs.Count() == 1)
                        {
                            Erreur = 4;
                            MessageBox.Show(m, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            cboAction.Text = ActionAncienne;
                            dll.SupprimeFichierInfoEnvoi(p.InfoPdfs);
                            return;
                        }
                        else
                        {
                            Erreur = 1;
                            AjoutLigneExcel(info, m, "", "", 0, "");
                        }
                    }
                }
                // Puts back the action chosen at the start, since scenario steps may have changed
                // the combo box text.
                cboAction.Text = ActionAncienne;
            }
            catch (Exception ex)
            {
                // Errors thrown anywhere in the send end here with a message only, leaving Erreur
                // and the combo box as they were at that moment.
                MessageBox.Show("Erreur : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists custom scenarios as the sheet names of the workbook that DossierScenario points
        /// to, skipping the "Aide" and "Modèle" sheets, and returns the chosen name or "".
        /// </summary>
        public string SelectionneScenarioPersoSAV()
        {
            string[] tab;
            string strSelection = "";
            if (File.Exists(_ParamDllActif.GetParametre(ParamName.DossierScenario, "")))
            {
                tab = new string[0];
                frm = Globals.ThisAddIn.StartWait("Chargement des scénarios...");
                Application.DoEvents();

                // Creates the COM object for that class id, hidden and without alerts, so the
                // workbook is read without any window or prompt.
                Excel.Application excelApp = (Excel.Application)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excelApp.Visible = false;
                excelApp.DisplayAlerts = false;

                foreach (Excel.Worksheet w in excelApp.Workbooks.Open(_ParamDllActif.GetParametre(ParamName.DossierScenario, "")).Worksheets)
                {
                    if (w.Name != "Aide" && w.Name != "Modèle")
                    {
                        // The array grows by one for each kept sheet, preserving the workbook's
                        // sheet order.
                        int idx = tab.Count();
                        Array.Resize(ref tab, idx + 1);
                        tab.SetValue(w.Name, idx);
                    }
                }

                if (tab.Count() > 0)
                {
                    dlgSelectScenario frmScenario = new dlgSelectScenario();
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    strSelection = frmScenario.SelectionnerScenario(tab);
                }
                else
                {
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    MessageBox.Show("Erreur : Aucun scénario personnalisé n'est paramétré !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The workbook is closed and Excel quits before the COM reference is released and
                // a collection is forced, so no hidden Excel process is left behind.
                excelApp.ActiveWorkbook.Close();
                excelApp.Parent.Quit();

                Marshal.ReleaseComObject(excelApp);
                excelApp = null;

                GC.Collect();
            }
            else
                MessageBox.Show("Erreur : Aucun fichier de scénario personnalisé n'est paramétré !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return strSelection;
        }

        /// <summary>
        /// Lists custom circuits from Modeles\CircuitsSignature.xml in the DossierScenario folder
        /// and returns the chosen name, or "" when the file, the table or the choice is missing;
        /// LanceTransaction treats "" as a cancel.
        /// </summary>
        public string SelectionneScenarioPerso()
        {
            string[] tab;
            string strSelection = "";
            DataSet ds = new DataSet();
            if (File.Exists(Path.Combine(_ParamDllActif.GetParametre(ParamName.DossierScenario, ""), "Modeles", "CircuitsSignature.xml")))
            {
                tab = new string[0];
                frm = Globals.ThisAddIn.StartWait("Chargement des scénarios...");
                Application.DoEvents();

                ds.Clear();
                ds.ReadXml(Path.Combine(_ParamDllActif.GetParametre(ParamName.DossierScenario, ""), "Modeles", "CircuitsSignature.xml"));
                // Without a "Circuits" table the list stays empty, and the user gets the
                // no-circuit message.
                DataTable dt = ds.Tables["Circuits"];
                if (dt != null)
                    foreach (DataRow i in dt.Rows)
                    {
                        int idx = tab.Count();
                        Array.Resize(ref tab, idx + 1);
                        // The second column of each row is taken as the circuit name shown in the
                        // dialog.
                        tab.SetValue(i.ItemArray[1].ToString(), idx);
                    }

                // The wait window is closed before the selection dialog opens, so the two don't
                // overlap.
                if (tab.Count() > 0)
                {
                    dlgSelectScenario frmScenario = new dlgSelectScenario();
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    strSelection = frmScenario.SelectionnerScenario(tab);
                }
                else
                {
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    MessageBox.Show("Erreur : Aucun circuit de signature personnalisé n'est paramétré !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                MessageBox.Show("Erreur : Aucun fichier de circuit de signature personnalisé n'est paramétré !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return strSelection;
        }
    }
}
