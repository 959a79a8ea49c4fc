/*
 * Imports PDF files into a new Excel worksheet as a list of mailings. Each chosen PDF is passed to
 * the dll object, which cuts it by the address zone into per-recipient items. The recipient name
 * found after an attention marker is then pushed into each address, an optional extra page and
 * background image are added, and every item is gathered into one array. The user can run further
 * rounds whose items share the same running order number and array, and the array is regrouped
 * when a regroupement code is set, before each item becomes a worksheet row. Other methods split a
 * PDF backwards into pieces that each start at a page carrying a matricule of up to seven
 * characters, and read that matricule from a page region chosen by annex type. Shared state lives
 * in ribbon fields: _RibbonParameters, dll, the dlgWaitGlobal wait dialog and the NumLine row
 * counter.
 */
using iTextSharp.text.pdf;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Reads the ribbon parameters after the settings dialog, processes a first batch of files,
        /// then loops while the user asks for more rounds. Any exception in the first round or in
        /// the final steps is caught by the outer handler, which shows its message and ends the
        /// import.
        /// </summary>
        private void ImportFacturesZalbera()
        {
            try
            {
                Utils.ControleDossierAEnvoyer(false);
                // Common annexes already attached are kept unless the user answers No, in which
                // case the array is emptied and the button caption goes back to its empty-state
                // text.
                if (Globals.ThisAddIn.GlobalFiles.Length > 0)
                {
                    DialogResult drResultat = System.Windows.Forms.MessageBox.Show("Des annexes sont jointes à votre envoi ! Souhaitez-vous les conserver ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (drResultat == DialogResult.No)
                    {
                        Array.Resize(ref Globals.ThisAddIn.GlobalFiles, 0);
                        Globals.Ribbons.BelveVikRubban.btnAddGlobalFile.Label = "Joindre des annexes communes";
                    }
                }
                ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[] ourFile = new ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[] { };


                // NumLine starts at 3 and advances by one after each AjoutLigneExcel call, so with
                // four items the calls see 3, 4, 5 and 6.
                NumLine = 3;
                ZALLELOR.ClassLibrary.InfoEnvoi[] arrInfo = new InfoEnvoi[] { };

                string CodeRegCourant = "Aucun";

                // The regroupement code, internal reference and their widths are saved here and
                // written back after the rows are added, so values set in the dialogs during this
                // import don't stay in _RibbonParameters. The restore runs only when at least one
                // file was chosen.
                string oldRegroupementCode = _RibbonParameters.RegroupementCode;
                string oldRegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth;
                string oldInternalReference = _RibbonParameters.InternalReference;
                string oldInternalReferenceWidth = _RibbonParameters.InternalReferenceWidth;

                // An empty width becomes "15" before int.Parse. A non-numeric width makes
                // int.Parse throw, which the outer catch reports.
                _RibbonParameters.RegroupementCodeWidth = (_RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth);
                int CodeRegWidthCourant = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);

                // PremierImport set to true marks the first round; later rounds open a new dialog
                // with false.
                dglParamPdf dlgParamExtract = new dglParamPdf();
                dlgParamExtract.PremierImport = true;
                // Cancelling the first dialog ends the import before any sheet is created. The
                // only parameter touched so far is an empty width, which is now "15".
                if (dlgParamExtract.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                Application.DoEvents();

                // Zone values are read only after the dialog closes, so whatever it left in
                // _RibbonParameters is used. float.Parse throws on text it cannot read, and the
                // outer catch reports it.
                float distanceZoneTopCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "38"));
                float distanceZoneLeftCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "104"));
                float distanceZoneHeightCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "45"));
                float distanceZoneWidthCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "106"));

                _RibbonParameters.RegroupementCodeWidth = (_RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth);
                CodeRegWidthCourant = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                CodeRegCourant = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                // An empty code is normalised to "Aucun", the value that later turns regrouping
                // off.
                CodeRegCourant = (CodeRegCourant == "" ? "Aucun" : CodeRegCourant);

                string cleInterneCourante = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                // int.TryParse sets its out argument to 0 when parsing fails, so an empty or
                // non-numeric width gives 0 here, not 10.
                int ParsedIdRefInterne = 10;
                int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out ParsedIdRefInterne);

                // Email and mobile are read once and reused unchanged in every later round.
                string EmailCourant = Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailCode;
                string MobileCourant = _RibbonParameters.Mobile;

                string[] arrFichiers = new string[] { };

                // If the dialog reports a tested file and the user accepts it, only that file is
                // imported and the file picker is skipped.
                if (dlgParamExtract.FichierTester != "" && System.Windows.Forms.MessageBox.Show("Souhaitez-vous importer le dernier fichier testé ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Array.Resize(ref arrFichiers, 1);
                    arrFichiers.SetValue(dlgParamExtract.FichierTester, 0);
                }

                // Otherwise the picker's selection is used. Cancelling it leaves the array empty,
                // and no sheet is created.
                if (arrFichiers.Count() == 0)
                {
                    if (dlgFindFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        arrFichiers = dlgFindFile.FileNames;
                    }
                }

                if (arrFichiers.Count() != 0)
                {
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Création de l'onglet d'envoi. Veuillez patientez...");
                    Application.DoEvents();
                    int countUserFile = ourFile.Count();
                    int countFileSelected = dlgFindFile.FileNames.Count();

                    dynamic oSheet = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    Microsoft.Office.Interop.Excel.Worksheet newSheet = oSheet;
                    // Date parts are concatenated without padding, so for example month 3 and day
                    // 5 appear as "35".
                    newSheet.Name = ("Envoi " + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute);

                    ((Microsoft.Office.Interop.Excel.Worksheet)oSheet).Select(Type.Missing);

                    // The new sheet was selected just above, so it is the active sheet that the
                    // final AutoFit and A1 selection act on.
                    ConstruitEnteteExcel();
                    Application.DoEvents();
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);

                    // The header wait dialog has been stopped and a new one is started for
                    // processing; each is tracked in the dlgWaitGlobal field, which the catch
                    // handlers also stop.
                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement en cours. Veuillez patientez...");
                    Application.DoEvents();
                    // numOrdre counts source files, not items, and keeps counting across later
                    // rounds, so the third file overall gets 3 whichever round it came from.
                    int numOrdre = 0;
                    foreach (string fichierCourant in arrFichiers)
                    {
                        InfoEnvoi[] arrInfo_cur = new InfoEnvoi[] { };

                        numOrdre += 1;

                        // The dll splits one source PDF into items by reading the address zone and
                        // writes results under the sending folder. The same call is repeated for
                        // each file of later rounds.
                        arrInfo_cur = dll.ChercheAdresseDansPdfOrdonner(fichierCourant,
                                                            _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\"
                                                            , distanceZoneLeftCourante
                                                            , distanceZoneTopCourante
                                                            , distanceZoneWidthCourante
                                                            , distanceZoneHeightCourante
                                                            , numOrdre, CodeRegCourant, CodeRegWidthCourant, cleInterneCourante, ParsedIdRefInterne, EmailCourant, MobileCourant, _ParamDllActif.GetParametre(ParamName.Methode), "", 0);

                        // Adds the name found after the attention marker to each item's address
                        // before any page is inserted, so the search reads the PDF as the dll
                        // produced it.
                        arrInfo_cur = ChercheNomDestinataireZalberaDansPDF(arrInfo_cur, distanceZoneTopCourante);

                        // The recto-verso box is read once per file here, while later rounds read
                        // it at each insertion.
                        bool isRecto = chkRectoVerso.Checked;

                        foreach (InfoEnvoi FichierCour in arrInfo_cur)
                        {
                            // When an extra page is configured it is inserted into every item, and
                            // NbPages is raised by one to match.
                            if (_RibbonParameters.PageToInsert.FileData != null)
                            {
                                DalleTro.DalleTro.InsertPageOptions option = DalleTro.DalleTro.InsertPageOptions.ToutesPages;
                                FichierCour.FullPathPdf = dll.InsertPageToPDF(FichierCour.FullPathPdf, _RibbonParameters.PageToInsert, option, isRecto);
                                FichierCour.NbPages += 1;
                            }

                            // In the first round the background is applied only when the resolved
                            // path names an existing file. PremierePage limits it to the first
                            // page when BackgroundPageOnlyInFirstPage is set.
                            string imgPath = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                            if (File.Exists(imgPath))
                            {
                                DalleTro.DalleTro.InsertFondPageOptions OptionFond = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                {
                                    OptionFond = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;
                                }
                                FichierCour.FullPathPdf = dll.AddFondDePageToPDF(FichierCour.FullPathPdf, imgPath, isRecto, OptionFond);
                            }

                            // Items are appended one at a time by growing the array, which keeps
                            // the order of files and, within a file, the order returned by the two
                            // search calls.
                            Array.Resize(ref arrInfo, arrInfo.Length + 1);
                            arrInfo.SetValue(FichierCour, arrInfo.Length - 1);
                        }
                        // The source file is passed to SupprimeFichierImport once all its items
                        // are collected.
                        SupprimeFichierImport(fichierCourant);


                    }
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                    // Each Yes starts another round with a fresh dialog. Cancelling that dialog
                    // skips the round but the question is asked again, and No leaves the loop.
                    while (System.Windows.Forms.MessageBox.Show("Voulez-vous importer d'autres fichiers PDF à regrouper et/ou envoyer ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Import d'autres fichiers
                        dlgParamExtract = new dglParamPdf();
                        dlgParamExtract.PremierImport = false;
                        if (dlgParamExtract.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            Application.DoEvents();
                            // Zone, regroupement and internal reference settings are re-read for
                            // this round, so each round may use its own values. The last round's
                            // CodeRegCourant decides the regrouping below.
                            distanceZoneTopCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "38"));
                            distanceZoneLeftCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "104"));
                            distanceZoneHeightCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "45"));
                            distanceZoneWidthCourante = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "106"));


                            _RibbonParameters.RegroupementCodeWidth = (_RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth);
                            CodeRegWidthCourant = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);
                            CodeRegCourant = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;

                            cleInterneCourante = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;

                            int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out ParsedIdRefInterne);

                            CodeRegCourant = (CodeRegCourant == "" ? "Aucun" : CodeRegCourant);

                            string imgPath = "";
                            // Here the background path is resolved once per round, and only when
                            // the setting is neither null nor "Aucun" in any letter case. It is
                            // then used without checking that the file exists.
                            if(Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                            {
                                imgPath = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                            }

                            string[] arrFichiers2 = new string[] { };
                            if (dlgParamExtract.FichierTester != "" && System.Windows.Forms.MessageBox.Show("Souhaitez-vous importer le dernier fichier tester ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Array.Resize(ref arrFichiers2, 1);
                                arrFichiers2.SetValue(dlgParamExtract.FichierTester, 0);
                            }
                            if (arrFichiers2.Count() == 0)
                            {
                                if (dlgFindFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    arrFichiers2 = dlgFindFile.FileNames;
                                }
                            }
                            if (arrFichiers2.Count() != 0)
                            {
                                dlgWaitGlobal = Globals.ThisAddIn.StartWait("Ajout des fichiers en cours. Veuillez patientez...");
                                foreach (string fichierCourant in arrFichiers2)
                                {

                                    try
                                    {
                                        // numOrdre is raised before the search, so a file that
                                        // then fails still uses up its order number.
                                        numOrdre += 1;
                                        InfoEnvoi[] arrInfo_cur = new InfoEnvoi[] { };


                                        arrInfo_cur = dll.ChercheAdresseDansPdfOrdonner(fichierCourant,
                                                                            _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\"
                                                                            , distanceZoneLeftCourante
                                                                            , distanceZoneTopCourante
                                                                            , distanceZoneWidthCourante
                                                                            , distanceZoneHeightCourante
                                                                            , numOrdre, CodeRegCourant, CodeRegWidthCourant, cleInterneCourante, ParsedIdRefInterne, EmailCourant, MobileCourant, _ParamDllActif.GetParametre(ParamName.Methode), "", 0);

                                        arrInfo_cur = ChercheNomDestinataireZalberaDansPDF(arrInfo_cur, distanceZoneTopCourante);



                                        foreach (InfoEnvoi FichierCour in arrInfo_cur)
                                        {
                                            if (_RibbonParameters.PageToInsert.FileData != null)
                                            {
                                                DalleTro.DalleTro.InsertPageOptions option = DalleTro.DalleTro.InsertPageOptions.ToutesPages;
                                                FichierCour.FullPathPdf = dll.InsertPageToPDF(FichierCour.FullPathPdf, _RibbonParameters.PageToInsert, option, chkRectoVerso.Checked);
                                                FichierCour.NbPages += 1;
                                            }
                                            if(imgPath != "")
                                            {
                                                DalleTro.DalleTro.InsertFondPageOptions OptionFond = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                                {
                                                    OptionFond = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;
                                                }
                                                FichierCour.FullPathPdf = dll.AddFondDePageToPDF(FichierCour.FullPathPdf, imgPath, chkRectoVerso.Checked, OptionFond);
                                            }
                                            Array.Resize(ref arrInfo, arrInfo.Length + 1);
                                            arrInfo.SetValue(FichierCour, arrInfo.Length - 1);
                                            // In later rounds SupprimeFichierImport is called
                                            // after each item of a file, not once per file.
                                            SupprimeFichierImport(fichierCourant);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure in a later round skips this file, and the
                                        // items collected so far are kept.
                                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                        System.Windows.Forms.Application.DoEvents();
                                        System.Windows.Forms.MessageBox.Show(Utils.IsNull("Erreur : Une erreur est survenue lors du traitement de l'import ! Veuillez contacter votre administrateur système (" + ex.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 0800 00 00 00 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        // The wait dialog is restarted so the next file runs under
                                        // it again, and the StopWait after the loop has a dialog
                                        // to stop.
                                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Ajout des fichiers en cours. Veuillez patientez...");
                                        continue;
                                    }
                                }
                                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                arrFichiers2 = null;
                            }
                        }

                    }

                    // Cleared once all rounds are done, so the extra page is not inserted into a
                    // later import.
                    _RibbonParameters.PageToInsert.FileData = null;


                    // Regrouping runs only when the last round's code is not "Aucun".
                    // OldGrouperPdf gets the sending folder as both source and destination and
                    // replaces arrInfo with its result, so the rows below reflect the regrouped
                    // items.
                    if (CodeRegCourant != "Aucun")
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                        Application.DoEvents();
                        arrInfo = dll.OldGrouperPdf(arrInfo, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + "\\", _RibbonParameters.RectoBeggining);
                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }


                    foreach (ZALLELOR.ClassLibrary.InfoEnvoi FichierCour in arrInfo)
                    {
                        // Each item gives one row with a status. A missing postal code is an error
                        // and a page-break flag is a warning, and both pass false as the last
                        // argument; a complete item passes true.
                        if (Utils.IsNull(FichierCour.Destinataire.DestCP, "") == "")
                        {
                            AjoutLigneExcel(FichierCour, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                        }
                        else
                        {
                            if (!FichierCour.AvecSautDePage)
                            {
                                AjoutLigneExcel(FichierCour, "Zenrevio : Votre envoi est prêt à partir!", true);
                            }
                            else
                            {
                                AjoutLigneExcel(FichierCour, "Zenrevio : A vérifier, votre envoi contient des sauts de page qui peuvent-être issue d'une erreur d'adresse. Veuillez vérifier avant de l'envoyer!", false);
                            }
                        }

                        NumLine += 1;

                    }



                    _RibbonParameters.RegroupementCode = oldRegroupementCode;
                    _RibbonParameters.RegroupementCodeWidth = oldRegroupementCodeWidth;
                    _RibbonParameters.InternalReference = oldInternalReference;
                    _RibbonParameters.InternalReferenceWidth = oldInternalReferenceWidth;
                }

                // The array is emptied even when no file was chosen. The AutoFit and A1 selection
                // below then act on whatever sheet is active.
                Array.Resize(ref arrInfo, 0);




                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception ex)
            {
                // dlgWaitGlobal is a field and may still hold a dialog started by this import, so
                // it is stopped before the error message is shown.
                if(dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    System.Windows.Forms.Application.DoEvents();
                }
                System.Windows.Forms.MessageBox.Show("Erreur : " + ex.Message);
            }
        }



        /// <summary>
        /// Ajoute à l'adresse de chaque envoi le nom du destinataire trouvé dans son PDF
        /// </summary>
        /// <param name="infoOrigine"></param>
        /// <param name="distanceInCmFromBottom"></param>
        /// <returns></returns>
        public InfoEnvoi[] ChercheNomDestinataireZalberaDansPDF(InfoEnvoi[] infoOrigine, float distanceInCmFromBottom)
        {
            InfoEnvoi[] retour = new InfoEnvoi[infoOrigine.Length];

            string newLine1 = "";
            // Each item's PDF is opened, searched and closed in turn.
            foreach (InfoEnvoi fullPath in infoOrigine)
            {
                iTextSharp.text.pdf.PdfReader infosReader = new iTextSharp.text.pdf.PdfReader(fullPath.FullPathPdf);
                newLine1 = ChercheNomDestinataireDansPdf(ref infosReader, ref dll, distanceInCmFromBottom);
                if (newLine1 != "")
                {
                    fullPath.Destinataire.DestAdrsLine5 = fullPath.Destinataire.DestAdrsLine4;
                    fullPath.Destinataire.DestAdrsLine4 = fullPath.Destinataire.DestAdrsLine3;
                    fullPath.Destinataire.DestAdrsLine3 = fullPath.Destinataire.DestAdrsLine2;
                    fullPath.Destinataire.DestAdrsLine2 = newLine1;
                    fullPath.Destinataire.DestAdrsLine1 = fullPath.Destinataire.DestAdrsLine1;
                }
                infosReader.Close();
                infosReader.Dispose();

            }
            // Returns the same array it was given, with its items changed in place.
            return infoOrigine;
        }

        /// <summary>
        /// Reads text from a fixed region of page 1 through DecoupePdfReader, with the vertical
        /// position taken from distanceInCmFromBottom. Returns the trimmed line after the first
        /// line that contains "A L'ATTENTION DE:" in any letter case, or "" when the marker is
        /// missing or is on the last line.
        /// </summary>
        public string ChercheNomDestinataireDansPdf(ref iTextSharp.text.pdf.PdfReader doc, ref DalleTro.DalleTro dll, float distanceInCmFromBottom)
        {
            string retour = "";
            string lesDatas = dll.DecoupePdfReader(ref doc, 105, (float)distanceInCmFromBottom, 105, 55, 1, _ParamDllActif.GetParametre(ParamName.Methode), "CODE");
            char[] delimiters = new char[] { '\r', '\n' };
            string[] LesLignes = lesDatas.Split(delimiters);
            for (int i = 0; i < LesLignes.Count(); i++)
            {
                if (LesLignes[i].Trim().ToUpper().Contains("A L'ATTENTION DE:"))
                {
                    if (i + 1 < LesLignes.Count())
                    {
                        retour = LesLignes[i + 1].Trim();
                    }
                    break;
                }
            }
            return retour;
        }


        /// <summary>
        /// Cuts a PDF into pieces by walking pages from last to first. A page with a matricule, or
        /// page 1, closes a piece running from it to the page before the previous cut, extracted as
        /// &lt;source name&gt;-&lt;last page&gt;.pdf into the destination's folder. For 5 pages
        /// with a matricule on page 4 only, page 4 gives pages 4 to 5 as "-5" with NbPages 2, then
        /// page 1 gives pages 1 to 3 as "-3" with NbPages 3. Items come out in reverse page order,
        /// each with a new empty recipient.
        /// </summary>
        public InfoEnvoi[] TraitementReleveDorroZa(string PathPDFOrigine, string PathPDFDestination, float distanceInCmFromBottom, int Ordre, string CodeRegroupement, int LngRef, string IdRefInterne, int LngRefInterne, string typeAnnexe)
        {

            ZALLELOR.ClassLibrary.InfoEnvoi[] arrInfo_cur = new InfoEnvoi[] { };

            int numPageFin = 0;

            bool AvecSautDePage = false;

            iTextSharp.text.pdf.PdfReader doc = new iTextSharp.text.pdf.PdfReader(PathPDFOrigine);

            numPageFin = doc.NumberOfPages;

            for (int numPage = doc.NumberOfPages; numPage > 0; numPage--)
            {
                ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier dest_cur = new ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier();
                dll.LocalOriginePDFPath = PathPDFOrigine;
                // The file name suffix is the piece's last page, numPageFin, not the page being
                // tested.
                string PathPDFCour = System.IO.Path.GetFileName(PathPDFOrigine).Replace(".pdf", "") + "-" + numPageFin.ToString() + ".pdf";
                string FullPathPdfCour = System.IO.Path.GetDirectoryName(PathPDFDestination) + "\\" + PathPDFCour;


                string matricule = ChercheMatriculeDansPdfDorroZa(ref doc, numPage, ref dll, CodeRegroupement, typeAnnexe);
                // Page 1 always closes the remaining piece, even with an empty matricule, so every
                // page ends up in exactly one piece.
                if (matricule != "" || numPage == 1)
                {
                    dll.ExtractPages(ref doc, FullPathPdfCour, numPage, numPageFin);

                    int idxArrInfo = arrInfo_cur.Length;
                    Array.Resize(ref arrInfo_cur, idxArrInfo + 1);
                    ZALLELOR.ClassLibrary.InfoEnvoi infoEnvoi_cur = new InfoEnvoi();
                    infoEnvoi_cur.Destinataire = dest_cur;
                    infoEnvoi_cur.FullPathPdf = FullPathPdfCour;
                    infoEnvoi_cur.AvecSautDePage = AvecSautDePage;
                    infoEnvoi_cur.NumPage = numPage;
                    infoEnvoi_cur.CodeRegroupement = matricule;
                    // RefInterne copies the matricule, so both hold the seven-character padded
                    // form or are empty.
                    infoEnvoi_cur.RefInterne = infoEnvoi_cur.CodeRegroupement;
                    infoEnvoi_cur.Ordre = Ordre;
                    infoEnvoi_cur.NbPages = numPageFin - numPage + 1;
                    arrInfo_cur.SetValue(infoEnvoi_cur, idxArrInfo);
                    infoEnvoi_cur = null;
                    // The next piece will end just before this page.
                    numPageFin = numPage - 1;
                    AvecSautDePage = false;
                    dest_cur = null;

                }
            }
            doc.Close();
            doc.Dispose();
            return arrInfo_cur;
        }

        /// <summary>
        /// Reads a region of the given page and returns the first space-separated word of the line
        /// two places after the first line containing CodeRegroupement, or "" when no line contains
        /// it.
        /// </summary>
        public string obsolete_ChercheMatriculeDansPdfBulletinDorroZa(ref iTextSharp.text.pdf.PdfReader doc, int PageNumber, ref DalleTro.DalleTro dll, string CodeRegroupement)
        {
            string retour = "";

            string lesDatas = dll.DecoupePdfReader(ref doc, 0, 0, 210, 150, PageNumber, _ParamDllActif.GetParametre(ParamName.Methode), "CODE");

            char[] delimiters = new char[] { '\r', '\n' };

            string[] LesLignes = lesDatas.Split(delimiters);

            for (int i = 0; i < LesLignes.Count(); i++)
            {
                if (LesLignes[i].Trim().Contains(CodeRegroupement))
                {
                    retour = LesLignes[i + 2].Trim().Split(' ')[0].Trim();
                    break;
                }
            }
            return retour;
        }


        /// <summary>
        /// Chooses how to read the matricule from typeAnnexe. The result is kept only if it has one
        /// to seven characters, all digits or spaces, and is returned left-padded with spaces to
        /// seven. Unknown types give "".
        /// </summary>
        public string ChercheMatriculeDansPdfDorroZa(ref iTextSharp.text.pdf.PdfReader doc, int PageNumber, ref DalleTro.DalleTro dll, string CodeRegroupement, string typeAnnexe)
        {
            string retour = "";
            string lesDatas = "";

            char[] delimiters = new char[] { '\r', '\n' };

            // Bulletin: after the first line containing CodeRegroupement, the first non-blank line
            // that does not itself contain the code supplies its first space-separated word.
            if (typeAnnexe == "bulletin")
            {
                lesDatas = dll.DecoupePdfReader(ref doc, 100, 0, 30, 20, PageNumber, _ParamDllActif.GetParametre(ParamName.Methode), "CODE");

                string[] LesLignes = lesDatas.Split(delimiters);
                int i = 0;
                bool isFound = false;

                while (i < LesLignes.Count())
                {
                    if (LesLignes[i].Trim().Contains(CodeRegroupement))
                    {
                        isFound = true;
                    }
                    else if (LesLignes[i].Trim() != "" && isFound)
                    {
                        string[] valeurMatricule = LesLignes[i].Trim().Split(' ');
                        if (LesLignes.Count() >= 1)
                        {
                            retour = valeurMatricule[0].Trim();
                            break;
                        }
                    }
                    i++;
                }
            }
            else if (typeAnnexe == "releve")
            {
                // Releve and delegation take the first line of their own region as it is,
                // untrimmed, so any spaces in it count toward the seven-character limit.
                lesDatas = dll.DecoupePdfReader(ref doc, 180, 0, 30, 30, PageNumber, _ParamDllActif.GetParametre(ParamName.Methode), "CODE");

                string[] LesLignes = lesDatas.Split(delimiters);
                if (LesLignes.Count() > 0)
                {
                    retour = LesLignes[0].ToString();
                }
            }
            else if (typeAnnexe == "delegation")
            {
                lesDatas = dll.DecoupePdfReader(ref doc, 50, 4, 30, 10, PageNumber, _ParamDllActif.GetParametre(ParamName.Methode), "CODE");

                string[] LesLignes = lesDatas.Split(delimiters);
                if (LesLignes.Count() > 0)
                {
                    retour = LesLignes[0].ToString();
                }
            }
            else if (typeAnnexe == "astreinte" || typeAnnexe == "autre")
            {
                // Astreinte and autre search the page for the code, using the advanced method when
                // it is the active method and the simple method otherwise. The first split entry
                // is the search result up to its first line break.
                if (_ParamDllActif.GetParametre(ParamName.Methode) == BrideVio.Properties.Settings.Default.SeachAdvancedMethod)
                {
                    lesDatas = dll.ChercheCodeRegroupementDansPdf(ref doc, CodeRegroupement, 0, PageNumber
                                                                    , BrideVio.Properties.Settings.Default.SeachAdvancedMethod
                                                                    ) + Environment.NewLine;
                }
                else
                {
                    lesDatas = dll.ChercheCodeRegroupementDansPdf(ref doc, CodeRegroupement, 0, PageNumber
                                                                    , BrideVio.Properties.Settings.Default.SearchSimpleMethod
                                                                    ) + Environment.NewLine;
                }
                string[] LesLignes = lesDatas.Split(delimiters);
                if (LesLignes.Count() > 0)
                {
                    retour = LesLignes[0].ToString();
                }
            }
            else
            {
                retour = "";
            }

            // Vérification de la forme du matricule : 
            // 7 caractères au plus, chiffres uniquement

            if (retour.Length > 7 || retour.Length == 0)
            {
                retour = ""; // MAT invalide , pas matricule
            }
            else
            {
                // For example, "4521" becomes "   4521" and is kept, while "45B1" pads to "
                // 45B1" and fails at the B, giving "".
                retour = retour.PadLeft(7);
                for (int matpos = 0; matpos < 7; matpos++)
                {
                    if (retour.Substring(matpos, 1).IndexOfAny(" 0123456789".ToCharArray()) == -1)
                    {
                        retour = "";
                        break;
                    }
                }
            }
            return retour;
        }

    }
}
