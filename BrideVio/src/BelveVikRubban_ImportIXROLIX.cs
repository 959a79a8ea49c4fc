/*
 * Imports PDF bulletins into a new send sheet of the active Excel workbook. For each chosen PDF,
 * the library splits it into recipient entries. The code then replaces each entry's grouping code
 * and internal reference with a value found near a "MATRICULE :" label, can add a leading page and
 * a page background, and appends the entry to one shared array. The user can add further batches
 * in a loop; afterwards entries may be merged by grouping code and one Excel row is written per
 * entry with a status text. The remaining handlers open the circuit management, tracking and
 * validation forms.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Excel;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using BrideVio.Properties;
using System.IO;
using iTextSharp.text.pdf;
using DalleTro;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Runs the whole import in a fixed order. It checks the send folder, asks about shared
        /// attachments, reads settings after the parameter dialog, processes the first batch, loops
        /// over extra batches until the user answers No, then groups and lists the entries. Any
        /// exception outside the per-file handler ends the run: the wait dialog is closed if one is
        /// open and the message is shown.
        /// </summary>
        private void ImportBulletinsIXROLIX()
        {
            try
            {
                Utils.ControleDossierAEnvoyer(false);
                // The question is only asked when shared attachments exist, because the && skips
                // the box for an empty array. Answering No empties GlobalFiles and puts the button
                // label back to its default text.
                if (Globals.ThisAddIn.GlobalFiles.Length != 0 && MessageBox.Show("Des annexes sont jointes à votre envoi ! Souhaitez-vous les conserver ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    Array.Resize(ref Globals.ThisAddIn.GlobalFiles, 0);
                    Globals.Ribbons.BelveVikRubban.btnAddGlobalFile.Label = "Joindre des annexes communes";
                }

                // NumLine is the Excel row used by AjoutLigneExcel; entries are written from row
                // 3, and the row is advanced once per entry at the end.
                NumLine = 3;
                InfoEnvoi[] InfoEnvoyerTmp = new InfoEnvoi[0];

                string Grp = "Aucun";
                // These four values are saved here because the dialog and the width defaulting
                // below change _RibbonParameters; they are written back after a run that imported
                // files.
                string RegroupementCode = _RibbonParameters.RegroupementCode;
                string RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth;
                string RefInterne = _RibbonParameters.InternalReference;
                string RefInterneWidth = _RibbonParameters.InternalReferenceWidth;
                float PdfAdressPositionX;
                // TryParse leaves 0 when the setting is not numeric; the value is read again after
                // the dialog closes.
                float.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop, out PdfAdressPositionX);
                // An empty width becomes "15" so that int.Parse gets a number: "" gives 15, while
                // "20" stays 20.
                _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                int RegroupementCodeWidth_Int = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);

                //Saisit des parametres
                dglParamPdf ods = new dglParamPdf();
                // PremierImport is true only for this first dialog; the dialogs in the later loop
                // set it to false.
                ods.PremierImport = true;
                // Cancelling returns before any sheet is created or any file is read.
                if (ods.ShowDialog() != DialogResult.OK)
                    return;

                Application.DoEvents();
                // The settings are read again because the dialog may have changed them; here
                // float.Parse and int.Parse throw on text that is not numeric, and the outer catch
                // reports it.
                PdfAdressPositionX = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                RegroupementCodeWidth_Int = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                // Grp takes the grouping code from the dialog; the value "Aucun" later means no
                // grouping step.
                Grp = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                string RefInterneCode = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                // RefInterneWidth_Int stays 0 when the stored width is not numeric.
                int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out int RefInterneWidth_Int);
                string EmailCode = Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode;
                string MobileCode = _RibbonParameters.Mobile;

                //Recuperation des fichiers a importer
                string[] FichierAImporter = new string[0]; //fichiers a importer
                // When the dialog holds a last tested file, it is offered first; the file picker
                // opens only if that offer is declined or there is none.
                if (ods.FichierTester != "")
                {
                    if (MessageBox.Show("Souhaitez-vous importer le dernier fichier testé ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Array.Resize(ref FichierAImporter, 1);
                        FichierAImporter.SetValue(ods.FichierTester, 0);
                    }
                }

                // The picker can return several files; cancelling it leaves the array empty, so
                // nothing is imported and the code goes straight to the final cleanup.
                if ((FichierAImporter.Count() == 0) && (dlgFindFile.ShowDialog() == DialogResult.OK))
                    FichierAImporter = dlgFindFile.FileNames;


                // The send sheet, the header and every entry are built only when at least one file
                // was chosen.
                if (FichierAImporter.Count() != 0)
                {
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Création de l'onglet d'envoi. Veuillez patientez...");
                    Application.DoEvents();

                    //Creation de l'onglet pour l'export de résulats
                    Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();   //Creation d'un onglet 
                    // The date and time parts are not zero-padded: month 1 with day 12 and month
                    // 11 with day 2 both give "112" after the year.
                    ws.Name = "Envoi " + DateTime.Now.Year.ToString() + "" + DateTime.Now.Month.ToString() + "" + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString();
                    ws.Select();

                    //Construit la liste Excel
                    ConstruitEnteteExcel();
                    Application.DoEvents();
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement en cours. Veuillez patientez...");
                    Application.DoEvents();

                    // IndexFile counts files across all batches and is never reset, so a file in a
                    // later batch is passed a higher index than every earlier file.
                    int IndexFile = 0;

                    foreach (string Filename in FichierAImporter)
                    {
                        InfoEnvoi[] InfoEnvoyerTmpCopy = new InfoEnvoi[0];
                        IndexFile++;

                        // The library reads the address zone of the file and returns one entry per
                        // recipient. The send folder with a trailing backslash is where it writes,
                        // and the settings read above plus the method parameter are passed along.
                        InfoEnvoyerTmpCopy = dll.ChercheAdresseDansPdfOrdonner(Filename, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer, "", false) + @"\", 105f, PdfAdressPositionX, 105f, 55f, IndexFile, Grp, RegroupementCodeWidth_Int, RefInterneCode, RefInterneWidth_Int, EmailCode, MobileCode, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.Methode, "", false), "", 0, false, null);

                        // Entries that contain a matricule get it as both their grouping code and
                        // internal reference; other entries keep the library's values.
                        InfoEnvoyerTmpCopy = ChercheMatriculeIxrolixDansPDF(InfoEnvoyerTmpCopy);

                        foreach (InfoEnvoi tmpInfo in InfoEnvoyerTmpCopy)
                        {
                            //Insertion d'une page
                            if (_RibbonParameters.PageToInsert.FileData != null)
                            {
                                DalleTro.DalleTro.InsertPageOptions IPO = DalleTro.DalleTro.InsertPageOptions.PremierePage;
                                tmpInfo.FullPathPdf = dll.InsertPageToPDF(tmpInfo.FullPathPdf, _RibbonParameters.PageToInsert, IPO, chkRectoVerso.Checked);
                                tmpInfo.NbPages++;
                            }

                            //Ajout du fond de page 
                            string FileBackgroundPdf = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                            if (File.Exists(FileBackgroundPdf))//fond de page
                            {
                                DalleTro.DalleTro.InsertFondPageOptions IFPO = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                // The option limits the background to the first page; otherwise it
                                // is added to every page.
                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                    IFPO = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;
                                tmpInfo.FullPathPdf = dll.AddFondDePageToPDF(tmpInfo.FullPathPdf, FileBackgroundPdf, chkRectoVerso.Checked, IFPO);
                            }

                            //Ajout a la liste
                            int len = InfoEnvoyerTmp.Length;
                            Array.Resize<InfoEnvoi>(ref InfoEnvoyerTmp, len + 1);
                            InfoEnvoyerTmp.SetValue(tmpInfo, len);
                        }

                        // The source PDF goes to SupprimeFichierImport once all of its entries are
                        // processed.
                        SupprimeFichierImport(Filename);
                    }

                    //Arrete le chargement
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    // Each Yes opens the dialog again; cancelling it only returns to this
                    // question, so the loop ends only on No.
                    while (MessageBox.Show("Voulez-vous importer d'autres fichiers PDF à regrouper et/ou envoyer ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //Saisit des parametres
                        ods = new dglParamPdf();
                        ods.PremierImport = false;
                        if (ods.ShowDialog() == DialogResult.OK)
                        {
                            Application.DoEvents();

                            PdfAdressPositionX = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                            _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                            RegroupementCodeWidth_Int = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                            Grp = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                            // In later batches an empty grouping code is turned into "Aucun", so
                            // it counts as no grouping.
                            Grp = Grp == "" ? "Aucun" : Grp;
                            RefInterneCode = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                            int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out RefInterneWidth_Int);

                            //Ajout du fond de page sur chaque resultat

                            string FileBackgroundPdf = "";
                            // In later batches the background is looked up only when the setting
                            // is not null and not "aucun" in any letter case; after that, any
                            // non-empty path is applied without checking that the file exists.
                            if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                            {
                                FileBackgroundPdf = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                            }
                            
                            //Recuperation des fichiers a importer
                            string[] FichierAImporter2 = new string[0]; //fichiers a importer
                            if (ods.FichierTester != "")
                            {
                                if (MessageBox.Show("Souhaitez-vous importer le dernier fichier tester ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    Array.Resize(ref FichierAImporter2, 1);
                                    FichierAImporter2.SetValue(ods.FichierTester, 0);
                                }
                            }

                            if ((FichierAImporter2.Count() == 0) && (dlgFindFile.ShowDialog() == DialogResult.OK))
                                FichierAImporter2 = dlgFindFile.FileNames;


                            if (FichierAImporter2.Count() != 0)
                            {
                                dlgWaitGlobal = Globals.ThisAddIn.StartWait("Ajout des fichiers en cours. Veuillez patientez...");
                                foreach (string Filename in FichierAImporter2)
                                {
                                    // Each file has its own try block, so an error in one file is
                                    // shown and the loop goes on with the next file; entries
                                    // already appended stay in the list.
                                    try
                                    {
                                        IndexFile++;

                                        InfoEnvoi[] TmpOrig = dll.ChercheAdresseDansPdfOrdonner(Filename, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer, "", false) + @"\", 105f, PdfAdressPositionX, 105f, 55f, IndexFile, Grp, RegroupementCodeWidth_Int, RefInterneCode, RefInterneWidth_Int, EmailCode, MobileCode, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.Methode, "", false), "", 0, false, null);

                                        //verifie matricule
                                        TmpOrig = ChercheMatriculeIxrolixDansPDF(TmpOrig);

                                        foreach (InfoEnvoi tmpInfo in TmpOrig)
                                        {
                                            //Insertion d'une page
                                            if (_RibbonParameters.PageToInsert.FileData != null)
                                            {
                                                DalleTro.DalleTro.InsertPageOptions IPO = DalleTro.DalleTro.InsertPageOptions.PremierePage;
                                                tmpInfo.FullPathPdf = dll.InsertPageToPDF(tmpInfo.FullPathPdf, _RibbonParameters.PageToInsert, IPO, chkRectoVerso.Checked);
                                                tmpInfo.NbPages++;
                                            }

                                            //Ajout du fond de page
                                            if (FileBackgroundPdf != "")
                                            {
                                                DalleTro.DalleTro.InsertFondPageOptions IFPO = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                                    IFPO = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;

                                                tmpInfo.FullPathPdf = dll.AddFondDePageToPDF(tmpInfo.FullPathPdf, FileBackgroundPdf, chkRectoVerso.Checked, IFPO);
                                            }

                                            //Ajout 
                                            int len = InfoEnvoyerTmp.Length;
                                            Array.Resize<InfoEnvoi>(ref InfoEnvoyerTmp, len + 1);
                                            InfoEnvoyerTmp.SetValue(tmpInfo, len);
                                            // This call sits inside the entry loop, so it runs
                                            // once per entry of the file, and not at all when the
                                            // file yields no entries.
                                            SupprimeFichierImport(Filename);


                                        }

                                    }
                                    catch (Exception EXT)
                                    {
                                        // The wait dialog is closed before the error box and
                                        // opened again after it, so the remaining files of the
                                        // batch run under a wait dialog.
                                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                        Application.DoEvents();
                                        MessageBox.Show(Utils.IsNull("Erreur : Une erreur est survenue lors du traitement de l'import ! Veuillez contacter votre administrateur système (" + EXT.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 0800 00 00 00 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Ajout des fichiers en cours. Veuillez patientez...");
                                    }
                                }
                                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                            }

                        }
                    }


                    // The page to insert is cleared so that a later import starts without it.
                    _RibbonParameters.PageToInsert.FileData = null;
                    // Grp holds the value from the last accepted dialog, so that choice decides
                    // whether all collected entries are grouped.
                    if (Grp != "Aucun")
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                        Application.DoEvents();

                        // OldGrouperPdf receives every entry, uses the send folder as both source
                        // and target, and its result replaces the array, so the rows below show
                        // the grouped entries.
                        InfoEnvoyerTmp = dll.OldGrouperPdf(InfoEnvoyerTmp, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer, "", false) + @"\", _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer, "", false) + @"\", _RibbonParameters.RectoBeggining);
                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    foreach (InfoEnvoi itmp in InfoEnvoyerTmp)
                    {
                        // An entry without a postal code gets an error row. An entry with page
                        // breaks gets a "to check" row. Only the remaining entries get the ready
                        // row, which is the only row written with true.
                        if (Utils.IsNull(itmp.Destinataire.DestCP, "") == "")
                            AjoutLigneExcel(itmp, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                        else
                        {
                            if (!itmp.AvecSautDePage)
                                AjoutLigneExcel(itmp, "Zenrevio : Votre envoi est prêt à partir!", true);
                            else
                                AjoutLigneExcel(itmp, "Zenrevio : A vérifier, votre envoi contient des sauts de page qui peuvent-être issue d'une erreur d'adresse. Veuillez vérifier avant de l'envoyer!", false);
                        }
                        NumLine++;
                    }

                    // The saved settings are written back on this path only; an import with no
                    // files chosen leaves the width defaulting from above in place.
                    _RibbonParameters.RegroupementCode = RegroupementCode;
                    _RibbonParameters.RegroupementCodeWidth = RegroupementCodeWidth;
                    _RibbonParameters.InternalReference = RefInterne;
                    _RibbonParameters.InternalReferenceWidth = RefInterneWidth;
                }

                // This cleanup runs even when no file was chosen; the autofit and the A1 selection
                // then apply to whichever sheet is active.
                Array.Resize(ref InfoEnvoyerTmp, 0);
                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception ex)
            {
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                }
                MessageBox.Show("Erreur : " + ex.Message);
            }
        }

        /// <summary>
        /// Opens each entry's PDF, searches it for a matricule, and writes a non-empty result into
        /// both the grouping code and the internal reference. The entries are changed in place, and
        /// the same array is returned. Each reader is closed and disposed before the next entry is
        /// opened.
        /// </summary>
        public InfoEnvoi[] ChercheMatriculeIxrolixDansPDF(ZALLELOR.ClassLibrary.InfoEnvoi[] infoOrigine)
        {
            foreach (InfoEnvoi info in infoOrigine)
            {
                iTextSharp.text.pdf.PdfReader reader = new PdfReader(info.FullPathPdf);
                string Matricule = ChercheMatricule(ref reader, ref dll);
                if(Matricule != "")
                {
                    info.CodeRegroupement = Matricule;
                    info.RefInterne = Matricule;
                }
                reader.Close();
                reader.Dispose();
                
            }

            return infoOrigine;
        }

     


        /// <summary>
        /// Gets text for a region of the PDF through the library, using the method parameter and
        /// the "CODE" option. It splits the text on each '\r' and each '\n' separately and finds
        /// the first element that, trimmed and uppercased, contains "MATRICULE :". It returns the
        /// trimmed element just before that one: "12345\nMATRICULE : x" gives "12345". The result
        /// is "" when the label is absent or is in the first element.
        /// </summary>
        public string ChercheMatricule(ref iTextSharp.text.pdf.PdfReader doc, ref DalleTro.DalleTro dll)
        {
            string Matricule = "";
            string Adress = dll.DecoupePdfReader(ref doc, 0, 0, 210, 270, 1, (_ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.Methode, "", false)), "CODE");
            Char[] param = { '\r', '\n' };
            string[] AdressLine = Adress.Split(param);
            for (int i = 0; i < AdressLine.Count(); i++)
            {
                if (AdressLine[i].Trim().ToUpper().Contains("MATRICULE :"))
                {
                    if (i - 1 >= 0)
                    {
                        Matricule = AdressLine[i - 1].Trim();
                        break;
                    }
                }
            }
            return Matricule;
        }

        /// <summary>
        /// Both combo boxes refresh the ribbon options through ActiveOption whenever their text
        /// changes.
        /// </summary>
        private void cboScenario_TextChanged(object sender, RibbonControlEventArgs e)
        {
            ActiveOption();
        }

        private void cboTypeSignature_TextChanged(object sender, RibbonControlEventArgs e)
        {
            ActiveOption();
        }

        ///// <summary>
        ///// Boutton pour gerer les circuits
        ///// </summary>
        ///// <param name="sender"></param>
        ///// <param name="e"></param>
        private void btnGerer_Click(object sender, RibbonControlEventArgs e)
        {
            // First use is detected before the dialog opens, by the absence of circuits.xml under
            // the circuit folder's Modeles subfolder. After the dialog, first use opens the letter
            // parameters menu, and any other use reloads the circuit data.
            bool PremiereUtilisation = !File.Exists(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit, "", false) + @"\Modeles\circuits.xml");

            frmGererCircuits fgc = new frmGererCircuits();
            // The form edits this XML file and gets the add-in's shared xmlData; IsSignature is
            // false for this button.
            fgc.xmlPath = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit, "", false) + @"\Modeles\circuits.xml";
            fgc.xmlData = Globals.ThisAddIn.xmlData;
            fgc.IsSignature = false;
            fgc.InitialiseGrille();

            fgc.ShowDialog();

            if (PremiereUtilisation)
                Globals.ThisAddIn.ActiveMenu(ThisAddIn.ParametersType.Courriers);
            else
                Globals.ThisAddIn.InitialiseCircuitData();
        }

        private void btnSuivre_Click(object sender, RibbonControlEventArgs e)
        {
            // The login, user name and password of the ribbon's connection are copied into the
            // form's connection before it is shown.
            frmSuiviCircuit fsc = new frmSuiviCircuit();
            fsc.co.Login = this.co.Login;
            fsc.co.UserName = this.co.UserName;
            fsc.co.Password = this.co.Password;

            fsc.ShowDialog();
        }

        private void btnValider_Click(object sender, RibbonControlEventArgs e)
        {
            frmValiderCircuit fvc = new frmValiderCircuit();
            fvc.co.Login = this.co.Login;
            fvc.co.UserName = this.co.UserName;
            fvc.co.Password = this.co.Password;
            // The validator is the ExpMail global parameter; the connection details are copied the
            // same way as for tracking.
            fvc.Validateur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);

            fvc.ShowDialog();
        }
    }
}
