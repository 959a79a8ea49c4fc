/*
 * Ribbon handlers for signature work in an Excel add-in. The import path takes PDFs from the user
 * or a fresh export of the active sheet, groups them through the shared dll object and writes one
 * status row per result onto the sheet. LanceTransaction stamps a configured image onto the
 * sender's signature zones and rebuilds the PDF with the ribbon's page options. It replaces the
 * caller's Files array with that single file, fills the sender from global parameters, and calls
 * the web service scenario picked in cboAction. The methods share the pdfs, NumLine and
 * dlgWaitGlobal fields, and most handlers call InitialiseRibbonParameters first so that
 * _RibbonParameters is current.
 */
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using System.IO;
using Microsoft.Office.Interop.Excel;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System.Reflection;
using log4net;
using log4net.Config;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using iTextSharp.text;
using ZALLELOR.Helpers;
using System.Windows.Forms;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        /// <summary>
        /// Suppression des fichiers après envoi
        /// </summary>
        private void SupprimeFichierImport(string Selectfile)
        {

            bool SupprimerFichiers;
            // The parameter defaults to false, so nothing is deleted when it is absent, and a path
            // that no longer exists is skipped rather than raising.
            SupprimerFichiers = _ParamDllActif.GetBooleanParametre(ParamName.SuppressionFichier, false);

            if (SupprimerFichiers)
            {
                if (File.Exists(Selectfile)) File.Delete(Selectfile);
            }

        }

        private void btnImportPDFSignature_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);
            // An empty file name makes ImportPDFSignature ask for the files itself and offer
            // further rounds of import.
            ImportPDFSignature("");
        }

        private void btnExportPDFSignature_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet NomSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;

                // The timestamp parts are appended without padding, so minute 5 adds "5" rather
                // than "05", and 9:05 adds "95" after the day.
                string fichierExport = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + "\\" + NomSheet.Name + System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + ".pdf";
                // Zoom must be false for the FitToPages settings to take effect, so the whole
                // sheet is scaled onto one portrait A4 page.
                NomSheet.PageSetup.Orientation = Microsoft.Office.Interop.Excel.XlPageOrientation.xlPortrait;
                NomSheet.PageSetup.Zoom = false;
                NomSheet.PageSetup.FitToPagesWide = 1;
                NomSheet.PageSetup.FitToPagesTall = 1;
                NomSheet.PageSetup.PaperSize = Microsoft.Office.Interop.Excel.XlPaperSize.xlPaperA4;
                // The export keeps document properties and honours the print area. The new PDF's
                // path is then passed on, which skips the file picker and the extra import rounds.
                NomSheet.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, fichierExport, Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard, true, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                ImportPDFSignature(fichierExport);
            }
            catch (Exception ex)
            {
                // Any failure in page setup, export or the import below ends here, with only the
                // exception message shown.
                MessageBox.Show("Erreur : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Imports PDFs, groups them in the send folder, and writes a status row per grouped result
        /// onto the active sheet.
        /// </summary>
        private void ImportPDFSignature(string FileName)
        {
            try
            {
                // A fresh parameter object for each run; LanceTransaction later reuses this same
                // field.
                pdfs = new ParametresPdfAEnvoyer();

                // Row counter used by AjoutLigneExcelSignature. It restarts at 3 on every run and
                // is advanced after each row written.
                NumLine = 3;

                InfoEnvoi[] InfoPdfs = new InfoEnvoi[0];
                int Increment = 0;
                // Increment is passed by reference. A null result ends the run before any grouping
                // or wait dialog.
                InfoPdfs = ImportCourrier(true, ref Increment, true, FileName);

                if (InfoPdfs == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(FileName))
                {
                    // Extra rounds are offered only when no file was given. Increment is raised
                    // before each call so every round receives a new value.
                    while (MessageBox.Show("Voulez-vous importer d'autres fichiers PDF à regrouper et/ou envoyer ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Increment++;
                        InfoEnvoi[] FilesInfoEnvoi = ImportCourrier(false, ref Increment, true, "");
                        if (FilesInfoEnvoi != null)
                        {
                            foreach (InfoEnvoi FileInfoEnvoi in FilesInfoEnvoi)
                            {
                                // The array grows one slot per file: with 2 entries, NewCount is
                                // 3, and the new file goes to index 2.
                                int NewCount = InfoPdfs.Count() + 1;
                                Array.Resize(ref InfoPdfs, NewCount);
                                InfoPdfs.SetValue(FileInfoEnvoi, NewCount - 1);
                            }
                        }
                    }
                }

                pdfs.InfoPdfs = InfoPdfs;
                // The dialog is kept in a field so the catch below can close it if grouping
                // throws.
                dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");

                // Lets the wait dialog paint before the blocking grouping call.
                System.Windows.Forms.Application.DoEvents();
                // The send folder is passed as both folder arguments, so grouped files are read
                // and written there.
                InfoPdfs = dll.GrouperPdf(pdfs, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + "\\", _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + "\\", _RibbonParameters.RectoBeggining);
                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                System.Windows.Forms.Application.DoEvents();

                foreach (InfoEnvoi InfoEnvoi in InfoPdfs)
                {

                    // Utils.IsNull turns null into "", so a null and an empty e-mail both get the
                    // error row, and that row is written with false.
                    if (Utils.IsNull(InfoEnvoi.Destinataire.DestEmail, "") == "")
                    {
                        AjoutLigneExcelSignature(InfoEnvoi, "Erreur : L'adresse e-mail est obligatoire!", false);
                        NumLine++;
                        continue;
                    }

                    // Results flagged with page breaks get a warning row with false instead of the
                    // ready row written with true.
                    if (InfoEnvoi.AvecSautDePage == false)
                    {
                        AjoutLigneExcelSignature(InfoEnvoi, "Zenrevio : Votre envoi est prêt à partir!", true);
                    }
                    else
                    {
                        AjoutLigneExcelSignature(InfoEnvoi, "Zenrevio : A vérifier, votre envoi contient des sauts de page qui peuvent-être issue d'une erreur d'adresse e-mail. Veuillez vérifier avant de l'envoyer!", false);
                    }
                    NumLine++;
                }

                // Drops the local references to the grouped results once their rows are written.
                Array.Resize(ref InfoPdfs, 0);

                // Column widths are fitted to the new status text, and the selection is moved back
                // to A1.
                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();

            }
            catch(Exception exc)
            {
                // The wait dialog is closed only when the field holds one.
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    System.Windows.Forms.Application.DoEvents();
                }
                MessageBox.Show("Erreur : " + exc.Message);
            }
        }

        private void btnAddFournisseur_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);
            // The signature kind is passed as a literal; btnAddContractant below uses the other
            // value.
            AddSignature("Fournisseur");
        }

        private void btnAddContractant_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);
            AddSignature("Contractant");
        }


        private void btnDelSignature_Click(object sender, RibbonControlEventArgs e)
        {
            // Shown without InitialiseRibbonParameters, unlike the other handlers.
            dlgDeleteSignature FormDeleteSignature = new dlgDeleteSignature();
            FormDeleteSignature.ShowDialog();
        }

        private void btnBeginTransaction_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);
            SendCourrier(true);
        }

        private void btnStatutTrans_Click(object sender, RibbonControlEventArgs e)
        {
            frmDocumentsContralia dlg = new frmDocumentsContralia();
            // Each credential comes from co when set, and otherwise from the global parameters.
            dlg.co.Login = Utils.IsNull(co.Login, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User));
            dlg.co.Password = Utils.IsNull(co.Password, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true));
            dlg.co.UserName = Utils.IsNull(co.UserName, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName));
            dlg.ShowDialog();
        }

        /// <summary>
        /// Lance la transaction de signature avec paramétrage du workflow en fonction des choix utilisateur de l'action à exécuter.
        /// </summary>
        private RetourEnvoiCourrier LanceTransaction(DestinataireCourrier Destinataire, ref EsycomFile[] Files, string RefInterne, string LigneEnCours, string ScenarioName, bool ModeSilencieux)
        {
            // Message carries the outcome, and failures start with "Erreur", which the Face à face
            // branch below tests. On success, Files is replaced through ref by a one-element array
            // holding the built PDF.
            RetourEnvoiCourrier RetourEnvoi = new RetourEnvoiCourrier();


            ScenarioContralia[] ArrayNwkConcat = new ScenarioContralia[0];

            // The sender e-mail is checked before any file work, so a missing value returns
            // without touching files or dialogs.
            if (string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false)))
            {
                RetourEnvoi.Message = "Erreur : L'adresse e-mail de l'expéditeur doit obligatoirement être renseignée.";
                return RetourEnvoi;
            }

            DestinataireCourrier ExpediteurCourrierContralia;
            // LstSignatures is handed by ref to the scenario builders, which can replace it before
            // it is sent to the service.
            Signature[] LstSignatures = ListeSignatures;

            try
            {
                // In silent mode no wait dialog is opened, and every StopWait below is guarded by
                // the same test.
                if (ModeSilencieux == false)
                {
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Lancement du scénario...");
                }

                EsycomFile[] Attaches = new EsycomFile[0];

                foreach (EsycomFile File in Files)
                {
                    int NewCount = Attaches.Count() + 1;
                    Array.Resize(ref Attaches, NewCount);
                    Files.SetValue(File, NewCount - 1);
                }


                // Only the first file is used. An empty Files array throws here and ends in the
                // catch below with its copy-error message.
                string FilePath = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + "\\" + Files[0].FileName;
                string FileImage = _ParamDllActif.GetParametre(ParamName.ImageSignature, "", false);

                // Stamping happens only when the image parameter is set and the file exists.
                if (!string.IsNullOrEmpty(FileImage) && File.Exists(FileImage))
                {
                    System.Drawing.Image.FromFile(FileImage);
                    foreach (Signature SignatureItem in LstSignatures)
                    {

                        int PageInformations = 0;

                        // A page that is not a number becomes 0, and such zones are skipped by the
                        // test below.
                        if (!int.TryParse(SignatureItem.Page, out PageInformations))
                        {
                            PageInformations = 0;
                        }
                        // Only the sender's zones (organizationSignature, then tampon) receive the
                        // signature image.
                        if (SignatureItem.TypeSignature == TypesSignature.organizationSignature || SignatureItem.TypeSignature == TypesSignature.tampon)
                        {
                            if (PageInformations > 0)
                            {
                                float X1, Y1, X2, Y2;

                                // float.Parse follows the current culture and throws on bad text.
                                // With lly 700 and Position 100, 10 mm is about 28.35 points, so
                                // Y1 is 628.35 and Y2 is 71.65.
                                X1 = float.Parse(SignatureItem.llx);
                                Y1 = float.Parse(SignatureItem.lly) - float.Parse(SignatureItem.Position) + Utilities.MillimetersToPoints(10);
                                X2 = float.Parse(SignatureItem.urx);
                                Y2 = float.Parse(SignatureItem.Position) - Utilities.MillimetersToPoints(10);

                                // Each zone is stamped on the file as the previous zones left it.
                                dll.AjouteSignatureGraphique(Utils.FileToByteArray(FilePath), FilePath, FileImage, PageInformations, X1, Y1, X2, Y2);
                            }
                        }
                    }

                }

                // One entry for this recipient, pointing at the working file, replaces whatever
                // pdfs held from the import.
                InfoEnvoi[] PdfsInfos = new InfoEnvoi[1];

                PdfsInfos[0] = new InfoEnvoi();
                PdfsInfos[0].Destinataire = Destinataire;
                PdfsInfos[0].FullPathPdf = FilePath;

                pdfs.InfoPdfs = PdfsInfos;

                // A null background counts as "Aucun", and the test ignores case, so "AUCUN" also
                // means no background.
                if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                {
                    pdfs.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                }

                pdfs.InsertFondPageInFirstPage = _RibbonParameters.BackgroundPageOnlyInFirstPage;
                pdfs.RectoVerso = _RibbonParameters.RectoVerso;
                // A page to insert is passed only when it carries data; otherwise it is cleared to
                // null.
                if (_RibbonParameters.PageToInsert.FileData != null)
                    pdfs.PageToInsert = _RibbonParameters.PageToInsert;
                else
                    pdfs.PageToInsert = null;
                pdfs.InsertOu = _RibbonParameters.PageToInsertWhere;
                pdfs.Annexes = Globals.ThisAddIn.GlobalFiles;
                pdfs.AnnexeDevant = _RibbonParameters.AnnexInFront;

                pdfs.IndexFichier = 1;
                pdfs.Service = "Contralia";

                // The bytes read next come from FilePath, so what gets sent is whatever sits at
                // that path after this build.
                dll.ContruitPdfAEnvoyer(pdfs, true, true);

                EsycomFile FileEnvoi = new EsycomFile();
                FileEnvoi.FileData = Utils.FileToByteArray(FilePath);
                FileEnvoi.FileName = Path.GetFileName(FilePath);
                int NewCount2 = Files.Count();
                // The caller's array is emptied and shrunk to one slot holding the built file; the
                // caller sees this through ref.
                Array.Clear(Files, 0, NewCount2);
                NewCount2 = 1;
                Array.Resize(ref Files, NewCount2);
                Files.SetValue(FileEnvoi, NewCount2 - 1);


                // An optional archive copy overwrites any file of the same name. The working file
                // is then deleted either way.
                if (_ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer, false))
                {
                    File.Copy(FilePath, _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "", false) + "\\" + Files[0].FileName, true);
                }
                File.Delete(FilePath);

            }
            catch (Exception exp)
            {
                // Any failure above, including a parse or stamping error, reports the copy message
                // after closing the wait dialog.
                if (ModeSilencieux == false)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                }
                RetourEnvoi.Message = "Erreur : Une erreur est survenue lors de la copie du fichier dans le répertoire d'envoi paramétré ! Veuillez contacter votre administrateur système (" + exp.Message + ")";
                return RetourEnvoi;
            }


            if (Files.Count() == 0)
            {
                RetourEnvoi.Message = "Erreur : Aucun fichier n'est joint à votre envoi.";
                return RetourEnvoi;
            }

            ExpediteurCourrierContralia = new DestinataireCourrier();

            // The sender is filled only when a postcode is set; without one, the method returns an
            // error.
            if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "", false).Length > 0)
            {
                ExpediteurCourrierContralia.DestEmail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
                ExpediteurCourrierContralia.DestAdrsLine1 = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false);
                // A missing last or first name becomes "", which leaves a stray space at one end
                // of the line.
                ExpediteurCourrierContralia.DestAdrsLine2 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false), "") + " " + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false), "");
                ExpediteurCourrierContralia.DestAdrsLine3 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1, "", false), "");
                ExpediteurCourrierContralia.DestAdrsLine4 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2, "", false), "");
                ExpediteurCourrierContralia.DestAdrsLine5 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3, "", false), "");
                ExpediteurCourrierContralia.DestCity = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille, "", false);
                ExpediteurCourrierContralia.DestCP = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "", false);
                ExpediteurCourrierContralia.DestGSMNumber = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMobile, "", false);
            }
            else
            {
                if (ModeSilencieux == false)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                }
                RetourEnvoi.Message = "Erreur : Les informations d'expéditeur sont obligatoires !";
                return RetourEnvoi;
            }

            // pdfs.InfoPdfs was set to the one-entry array above before the PDF was built.
            foreach (InfoEnvoi PdfInfo in pdfs.InfoPdfs)
            {
                // Destin is passed by ref to the scenario builders, which may change it.
                DestinataireCourrier Destin = Utils.CopyDestinataire(PdfInfo.Destinataire);

                string command = this.cboAction.Text;

                // A text matching no case leaves ArrayNwkConcat as before; on the first pass, that
                // is the empty, non-null array from the start.
                switch (command)
                {
                    case "Signer et envoyer":
                        ArrayNwkConcat = SelectionneSignerEtEnvoyer(ref Destin, ref LstSignatures);
                        break;
                    case "Signer et envoyer pour signature":
                        ArrayNwkConcat = SelectionneSignerEtEnvoyerPourSignature(ref Destin, ref ExpediteurCourrierContralia, "Signer et envoyer pour signature", ref LstSignatures);
                        break;
                    case "Face à face":
                        ArrayNwkConcat = SelectionneSignerEtEnvoyerPourSignature(ref Destin, ref ExpediteurCourrierContralia, "Face à face", ref LstSignatures);
                        break;
                    case "Circuits personnalisés":
                        ArrayNwkConcat = ExecuteScenarioPerso(ref Destin, ref ExpediteurCourrierContralia, ref LstSignatures, ScenarioName, ModeSilencieux);
                        break;
                }
                if (Destin.DestAdrsLine1 != null)
                {
                    // Dots become hyphens and the text is split on spaces. One word gives Nom with
                    // Prenom "-", and two words give Nom then Prenom. Three or more use the second
                    // and third words, so "Mme A B" gives Nom "A" and Prenom "B". A double space
                    // yields an empty word that is counted.
                    string[] DestNomPrenom = Destin.DestAdrsLine1.Replace(".", "-").Split(' ');
                    switch (DestNomPrenom.Count())
                    {
                        case 1:
                            Destin.DestNom = DestNomPrenom[0];
                            Destin.DestPrenom = "-";
                            break;
                        case 2:
                            Destin.DestNom = DestNomPrenom[0];
                            Destin.DestPrenom = DestNomPrenom[1];
                            break;
                        default:
                            Destin.DestNom = DestNomPrenom[1];
                            Destin.DestPrenom = DestNomPrenom[2];
                            break;
                    }
                }

                // A null from a builder skips the service call, and RetourEnvoi keeps its earlier
                // value.
                if (ArrayNwkConcat != null)
                {
                    // A service client is created and disposed for each call.
                    using (ToolsService TS = ToolsService.Create())
                    {
                        RetourEnvoi = TS.LanceScenarioV2(co, ArrayNwkConcat, Files[0], LstSignatures, _RibbonParameters.NomEnvoi, dll.GetMailTemplate(), null);
                    }

                    if ((RetourEnvoi.Message.Contains("Erreur") == false) && (cboAction.Text == "Face à face"))
                    {
                        // A successful face-to-face call is expected to return
                        // "transaction;phase". Both parts are escaped into the query of the
                        // signing page URL.
                        string[] RetourMessageWS = RetourEnvoi.Message.Split(';');
                        if (RetourMessageWS.Count() > 1)
                        {
                            string TransactionId = Uri.EscapeDataString(RetourMessageWS[0]);
                            string NumPhase = Uri.EscapeDataString(RetourMessageWS[1]);

                            string BaseUrl = EnvironmentHelper.GetBaseUrlEsyCom();
                            string UrlPourNumId = UrlHelper.Concat(BaseUrl, "pages", string.Format("Signatures.aspx?TransactionId={0}&NumPhase={1}&Reponse=1", TransactionId, NumPhase));
                            System.Diagnostics.Process browser = new System.Diagnostics.Process();
                            // Started through the shell with the URL as its argument, after which
                            // the message is replaced with a confirmation.
                            browser.StartInfo.FileName = "iexplore";
                            browser.StartInfo.Arguments = UrlPourNumId;
                            browser.StartInfo.UseShellExecute = true;
                            browser.Start();

                            RetourEnvoi.Message = "Le cycle de signature a été lancé.";
                        }
                    }
                }

                // The combo is set back to the text read at the start of this pass.
                cboAction.Text = command;

            }
            if (ModeSilencieux == false)
            {
                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
            }

            // With several entries, only the last pass's result would be returned.
            return RetourEnvoi;
        }
    }
}
