/*
 * Imports a batch of invoice PDFs into the add-in and lists each mailing they produce on a new
 * worksheet. ImportPDFPrirodex chains three file dialogs: invoice PDFs (required), draft PDFs
 * (optional) and Excel scenario files (optional). All three feed one growing InfoEnvoi array. That
 * array is passed by reference to DecoupeTraitePrirodexNew and ChargeFichierParametrage, and then
 * replaced by the result of dll.OldGrouperPdf. CopyEnvoi duplicates one entry, and its PDF, under
 * an extended grouping code for another recipient.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using BrideVio.Properties;
using System.Data;
using Application = System.Windows.Forms.Application;
namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Copie et modifie les informations relatives à un envoi
        /// Ajout de l'envoi à la liste envoyée en paramètre
        /// </summary>
        /// <param name="ListeInfo">Liste d'informations de ou des envois à effectuer</param>
        /// <param name="EnvoiACopier">Envoi que l'on désire copier</param>
        /// <param name="Destinataire">
        /// Destinataire de l'envoi que l'on désire créer,
        /// ce destinataire remplacera le destinataire actuel de l'envoi copié
        /// </param>
        /// <param name="ComplementRegroupement">
        /// Complément au code de regroupement de l'envoi copié
        /// pour l'envoi que l'on créer
        /// </param>
        private void CopyEnvoi(ref InfoEnvoi[] ListeInfo,
                                InfoEnvoi EnvoiACopier,
                                ref DestinataireCourrier Destinataire,
                                string ComplementRegroupement)
        {
            //Recherche de la prochaine ligne utilisable dans la liste 
            int new_index = ListeInfo.Count();

            //Copie de l'envoi temporaire (traite) actuel
            InfoEnvoi NewEnvoi = new InfoEnvoi();

            //Copie et renommage du fichier de l'envoi temporaire avec un autre code de regroupement en paramètre
            //En l'occurence le code de regroupement + le complément fournit en paramètre de la fonction
            string NewFileName = EnvoiACopier.FullPathPdf.Replace(".pdf", "") + ComplementRegroupement + ".pdf";
            // File.Copy fails when the target already exists, so a stale copy is removed first.
            // For "C:\out\F1.pdf" with complement "_B", the copy is "C:\out\F1_B.pdf".
            if (File.Exists(NewFileName)) File.Delete(NewFileName);
            File.Copy(EnvoiACopier.FullPathPdf, NewFileName);

            NewEnvoi.AvecSautDePage = EnvoiACopier.AvecSautDePage;
            // The complement is appended to the grouping code as well as to the file name, so the
            // copy is grouped apart from the source entry.
            NewEnvoi.CodeRegroupement = EnvoiACopier.CodeRegroupement + ComplementRegroupement;
            // Only the recipient and the appended suffixes differ from the source entry. Every
            // other field is copied unchanged.
            NewEnvoi.Destinataire = Destinataire;
            NewEnvoi.FullPathPdf = NewFileName;
            NewEnvoi.Matricule = EnvoiACopier.Matricule;
            NewEnvoi.NbPages = EnvoiACopier.NbPages;
            NewEnvoi.NumPage = EnvoiACopier.NumPage;
            NewEnvoi.Ordre = EnvoiACopier.Ordre;
            NewEnvoi.RefInterne = EnvoiACopier.RefInterne;

            // Appends one slot at the end. A list of 3 entries grows to 4, and the copy lands at
            // index 3.
            Array.Resize(ref ListeInfo, new_index + 1); //on rajoute une ligne à la fin du tableau

            ListeInfo.SetValue(NewEnvoi, new_index);
            NewEnvoi = null;
        }

        private void ImportPDFPrirodex()
        {
            // Any exception from here on closes the wait dialog if one was started, shows its
            // message, and ends the import.
            try
            {
                EsycomFile[] FilesToSend = new EsycomFile[0];

                //Première ligne pour traiter BelveVik
                NumLine = 3;
                // Accumulates every mailing entry across all three steps. It grows by one slot per
                // appended entry.
                InfoEnvoi[] mListeInfo = new InfoEnvoi[0];
                string regroup = "Aucun";
                // Keeps the user's grouping and reference settings so they can be put back once
                // the import finishes.
                string _regroupCode = _RibbonParameters.RegroupementCode;
                string _regroupCodeWidth = _RibbonParameters.RegroupementCodeWidth;
                string _refInt = _RibbonParameters.InternalReference;
                string _refIntWidth = _RibbonParameters.InternalReferenceWidth;

                float topAddress = 0;
                // A failed TryParse leaves topAddress at 0, but the float.Parse below still throws
                // on the same invalid text.
                float.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop, out topAddress);
                // An empty grouping-code width defaults to "15" before it is parsed. A non-numeric
                // width makes int.Parse throw into the catch.
                _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                int regroupcodewidth = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                topAddress = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                regroupcodewidth = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                regroup = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                string refint = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                int refintwidth = 0;
                // A missing or non-numeric internal-reference width leaves refintwidth at 0.
                int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out refintwidth);

                // The shared file dialog is reconfigured three times below, so its title,
                // extension, filter and file name are saved here and restored at the end.
                string savetitle = dlgFindFile.Title;
                string savext = dlgFindFile.DefaultExt;
                string savfilter = dlgFindFile.Filter;
                string savfilename = dlgFindFile.FileName;

                dlgFindFile.Title = "Charger le fichier de factures";
                dlgFindFile.DefaultExt = "*.pdf";
                dlgFindFile.Filter = "Fichier PDF|*.pdf";
                dlgFindFile.FileName = "*.pdf";

                // Starts in the last folder used for this import, falling back to the configured
                // outgoing folder when none is stored.
                if (_RibbonParameters.SpecifiquesImportPath != null && _RibbonParameters.SpecifiquesImportPath != "")
                {
                    dlgFindFile.InitialDirectory = _RibbonParameters.SpecifiquesImportPath;
                }
                else
                {
                    dlgFindFile.InitialDirectory = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer);
                }

                // Cancelling the invoice dialog skips the whole import. Only the dialog settings
                // are restored, and the columns are autofitted.
                if (dlgFindFile.ShowDialog() == DialogResult.OK)
                {
                    // Stores the folder of the chosen file so the next import opens there.
                    _RibbonParameters.SpecifiquesImportPath = Path.GetDirectoryName(dlgFindFile.FileName);
                    dlgFindFile.InitialDirectory = _RibbonParameters.SpecifiquesImportPath;
                    //Lance la boite de dialogue d'attente
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Création de l'onglet d'envoi. Veuillez patientez...");
                    // DoEvents lets the wait window paint before the long Excel and PDF work
                    // blocks the UI thread.
                    Application.DoEvents();

                    int nbfiles = FilesToSend.Count();
                    int nbdocuments = dlgFindFile.FileNames.Count();

                    // The new sheet is added to the active workbook.
                    Worksheet w_out = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                    // The date parts are concatenated unpadded and without separators, so month 3
                    // and minute 5 are written as "3" and "5".
                    w_out.Name = "Envoi " + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute;
                    // Selecting the sheet makes it the ActiveSheet that the autofit at the end
                    // works on.
                    w_out.Select();
                    ConstruitEnteteExcel();
                    Application.DoEvents();
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement en cours. Veuillez patientez...");
                    Application.DoEvents();


                    // A 1-based file counter passed to the address search. After the loop it holds
                    // the number of invoice files, which is handed to the draft splitting.
                    int FileNumber = 0;
                    foreach (string FileName in dlgFindFile.FileNames)
                    {
                        InfoEnvoi[] mr_Info = new InfoEnvoi[0];
                        FileNumber++;
                        // Each selected PDF yields its own array of mailing entries, one per
                        // mailing found in it, built from the address-zone top, grouping code and
                        // reference settings.
                        mr_Info = ChercheAdresseMermier(FileName, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", topAddress, FileNumber, regroup, regroupcodewidth, refint, refintwidth);
                        bool owith = chkRectoVerso.Checked;
                        foreach (InfoEnvoi mr_Info1 in mr_Info)
                        {
                            // Ajout au fichier de la page spécifiée
                            if (_RibbonParameters.PageToInsert.FileData != null)
                            {
                                DalleTro.DalleTro.InsertPageOptions InsertOption;
                                // Maps the ribbon's placement text to an insert option. Any other
                                // text, including null, inserts the extra page at the first page.
                                switch (_RibbonParameters.PageToInsertWhere)
                                {
                                    case "De toutes les pages":
                                        InsertOption = DalleTro.DalleTro.InsertPageOptions.ToutesPages;
                                        break;
                                    case "De la dernière page":
                                        InsertOption = DalleTro.DalleTro.InsertPageOptions.DernierePage;
                                        break;
                                    default:
                                        InsertOption = DalleTro.DalleTro.InsertPageOptions.PremierePage;
                                        break;
                                }
                                // The entry's path is replaced by the path the library returns, so
                                // later steps work on the file that contains the inserted page.
                                mr_Info1.FullPathPdf = dll.InsertPageToPDF(mr_Info1.FullPathPdf, _RibbonParameters.PageToInsert, InsertOption, chkRectoVerso.Checked);
                            }

                            // A background is applied only when the resolved file exists on disk.
                            // Otherwise the entry is left as it is.
                            string BackgroundFilePath = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                            if (File.Exists(BackgroundFilePath))
                            {
                                DalleTro.DalleTro.InsertFondPageOptions Options = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                // Applies the background to every page unless the ribbon limits it
                                // to the first page.
                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                    Options = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;
                                mr_Info1.FullPathPdf = dll.AddFondDePageToPDF(mr_Info1.FullPathPdf, BackgroundFilePath, chkRectoVerso.Checked, Options);
                            }
                            //--------------------------------------------------------------------------------
                            int idxEnvoi = mListeInfo.Length;
                            // Appends the entry after whatever was gathered from previous files.
                            Array.Resize(ref mListeInfo, idxEnvoi + 1);
                            mListeInfo.SetValue(mr_Info1, idxEnvoi);
                        }
                    }
                    // Closes the processing wait window before the next file dialog opens.
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    // Re-reads the ribbon settings after the invoice pass. An invalid address-zone
                    // top throws here too.
                    topAddress = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                    _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                    regroupcodewidth = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                    regroup = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                    refint = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                    refintwidth = 0;
                    int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out refintwidth);

                    // An empty grouping code is replaced by "Aucun".
                    regroup = regroup == "" ? "Aucun" : regroup;
                    dlgFindFile.Title = "Charger le fichier de traite";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    // Draft files are optional. Cancelling skips this step and continues to the
                    // scenario files.
                    if (dlgFindFile.ShowDialog() == DialogResult.OK)
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des traites en cours. Veuillez patientez...");
                        Application.DoEvents();
                        foreach (string FileName in dlgFindFile.FileNames)
                        {
                            // Runs after all invoices are collected. mListeInfo is passed by
                            // reference, so the splitting routine can add draft entries to it or
                            // change existing ones.
                            DecoupeTraitePrirodexNew(FileName, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", ref mListeInfo, FileNumber);
                        }
                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgFindFile.Title = "Charger le fichier de scénarios";
                    dlgFindFile.DefaultExt = "*.xlsx";
                    dlgFindFile.Filter = "Excel|*.xlsx";
                    dlgFindFile.FileName = "*.xlsx";

                    // Scenario files are optional too, and run after the drafts so they can act on
                    // draft entries as well.
                    if (dlgFindFile.ShowDialog() == DialogResult.OK)
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Paramétrage en cours. Veuillez patientez...");
                        Application.DoEvents();
                        foreach (string FileName in dlgFindFile.FileNames)
                        {
                            // Each workbook is applied to the same shared list in the order the
                            // files were selected.
                            ChargeFichierParametrage(FileName, ref mListeInfo);
                        }
                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                    Application.DoEvents();
                    // The grouped result replaces the list. The same outgoing folder is used as
                    // both source and destination.
                    mListeInfo = dll.OldGrouperPdf(mListeInfo, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", true);
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    // Writes one worksheet row per grouped entry. Entries with no recipient that
                    // are not drafts produce no row.
                    foreach (InfoEnvoi info in mListeInfo)
                    {
                        // A draft is recognised by an internal reference of "traite", in any case.
                        // It is reported as not sent, and its reference is cleared before the row
                        // is written.
                        if (info.RefInterne.ToLower() == "traite")
                        {
                            info.RefInterne = "";
                            // AvecSautDePage chooses between "set not to be sent" and "no matching
                            // invoice" for the draft's message.
                            if (info.AvecSautDePage)
                                AjoutLigneExcel(info, "Zenrevio : Traite paramétrée pour ne pas être envoyée!", false);
                            else
                                AjoutLigneExcel(info, "Zenrevio : Traite sans facture correspondante !", false);
                            // NumLine starts at 3 and advances once per written row.
                            NumLine++;
                        }
                        else if (info.Destinataire != null)
                        {
                            // An empty postal code from Utils.IsNull flags the address as missing.
                            // The last argument to AjoutLigneExcel is true only for an entry that
                            // is ready to send.
                            if (Utils.IsNull(info.Destinataire.DestCP, "") == "")
                                AjoutLigneExcel(info, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                            else
                                AjoutLigneExcel(info, "Zenrevio : Votre envoi est prêt à partir!", true);
                            NumLine++;
                        }
                    }

                    // Puts back the settings saved at the start, undoing the "15" width default
                    // written earlier. This happens only when the invoice dialog was accepted.
                    _RibbonParameters.RegroupementCode = _regroupCode;
                    _RibbonParameters.RegroupementCodeWidth = _regroupCodeWidth;
                    _RibbonParameters.InternalReference = _refInt;
                    _RibbonParameters.InternalReferenceWidth = _refIntWidth;
                }
                // Restores the dialog settings saved before the three imports, whether or not the
                // invoice dialog was accepted.
                dlgFindFile.Title = savetitle;
                dlgFindFile.DefaultExt = savext;
                dlgFindFile.Filter = savfilter;
                dlgFindFile.FileName = savfilename;

                // Empties the local list once its rows are on the sheet.
                Array.Resize(ref mListeInfo, 0);
                //Ajustement des colonnes du fichier excel
                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception e)
            {
                // Closes the wait window only when one has been started, so a failure does not
                // leave it on screen.
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                }
                // Shows only the exception message. The worksheet and any PDFs already produced
                // are left as they are.
                MessageBox.Show("Erreur : " + e.Message);
            }
        }

    }
}
