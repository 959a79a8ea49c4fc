/*
 * Turns chosen PDF files into per-recipient send entries and lists them on a new Excel sheet. The
 * user first picks one or more PDFs in the "bulletin" dialog, and ChercheAdresseBulletinDorroZa
 * splits each one into page blocks, one block per page that has a recipient address.
 * ImportPDFDorroZa then offers five optional dialogs for further PDFs, handled by
 * TraitementReleveDorroZa. It gathers every InfoEnvoi into one array, groups it with OldGrouperPdf
 * after the first set and again at the end, and writes one status row per entry that has a
 * recipient. The shared dlgFindFile settings and several ribbon parameters are saved first and put
 * back afterwards, and a wait dialog in dlgWaitGlobal is started and stopped around each phase.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using ZALLELOR.MOFDll;
using DalleTro;
using iTextSharp.text;
using iTextSharp.text.pdf;

using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        /// <summary>
        /// Splits one PDF into blocks, each starting at a page where the address search finds a
        /// city and running up to the page before the next such block. Pages are scanned from last
        /// to first, so each block's end is already known when its first page is reached. Every
        /// block is extracted to its own file next to PathPDFDestination and returned as an
        /// InfoEnvoi. Its grouping code is read from the block's first page with the "bulletin"
        /// mode.
        /// </summary>
        public ZALLELOR.ClassLibrary.InfoEnvoi[] ChercheAdresseBulletinDorroZa(string PathPDFOrigine, string PathPDFDestination, float distanceInCmFromBottom, int Ordre, string CodeRegroupement = "", int LngRef = 0, string IdRefInterne = "", int LngRefInterne = 0)
        {
            // Grows by one slot per block, so an empty array means no block was cut.
            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];

            int intNbPage = 0;
            bool boolAvecSautDePage = false;
            iTextSharp.text.pdf.PdfReader pdfReader;

            pdfReader = new iTextSharp.text.pdf.PdfReader(PathPDFOrigine);
            // intNbPage holds the last page of the block being built; it starts at the page count
            // and moves down after each block is cut.
            intNbPage = pdfReader.NumberOfPages;

            // Example with 5 pages and a city found only on pages 3 and 1: pages 5 and 4 are
            // skipped, page 3 cuts pages 3 to 5 and sets intNbPage to 2, page 2 is skipped, and
            // page 1 cuts pages 1 to 2.
            for (int i = pdfReader.NumberOfPages; i > 0; i--)
            {
                // A fresh recipient for each page, so a page with no address does not carry over
                // the previous page's city.
                ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier destCourrier = new ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier();

                dll.LocalOriginePDFPath = PathPDFOrigine;

                // Fills destCourrier with the address found on page i, using the search method set
                // in the active DLL parameters.
                dll.ChercheAdresseDansPdf(ref pdfReader, 105, distanceInCmFromBottom, 105, 55, i, ref destCourrier, "", "", _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.Methode), "", null);
                string cheminInput;
                // The output name is the source name without ".pdf", plus the block's last page
                // number. In the 5-page example, "x.pdf" gives "x-5.pdf" and "x-2.pdf", so the
                // names are unique within one source file.
                cheminInput = (System.IO.Path.GetFileName(PathPDFOrigine).Replace(".pdf", "") + "-" + intNbPage.ToString() + ".pdf");
                // Only the directory part of PathPDFDestination is used. The caller passes a
                // folder ending in a backslash, so GetDirectoryName returns that folder itself.
                string strCheminFileSort = (System.IO.Path.GetDirectoryName(PathPDFDestination) + "\\" + cheminInput);

                //On crée un bloc envoi si la ville du destinataire est present
                //Sinon on ajoute le numero de page au lot courant
                if (Utils.IsNull(destCourrier.DestCity, "") != "" || i == 1)
                {

                    // Copies pages i to intNbPage into the file named above.
                    dll.ExtractPages(ref pdfReader, strCheminFileSort, i, intNbPage);

                    int intCount = infoEnvois.Length;
                    Array.Resize(ref infoEnvois, intCount + 1);
                    // NbPages counts the block's pages: with i = 3 and intNbPage = 5 it is 5 - 3 +
                    // 1 = 3.
                    ZALLELOR.ClassLibrary.InfoEnvoi infoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi
                    {
                        Destinataire = destCourrier,
                        FullPathPdf = strCheminFileSort,
                        AvecSautDePage = boolAvecSautDePage,
                        NumPage = i,
                        CodeRegroupement = ChercheMatriculeDansPdfDorroZa(ref pdfReader, i, ref dll, CodeRegroupement, "bulletin"),
                        Ordre = Ordre,
                        NbPages = (intNbPage - i) + 1
                    };
                    // The internal reference takes the same value as the grouping code found on
                    // the block's first page.
                    infoEnvoi.RefInterne = infoEnvoi.CodeRegroupement;
                    infoEnvois.SetValue(infoEnvoi, intCount);
                    infoEnvoi = null;
                    // The next block, found further back, must end just before this one starts.
                    intNbPage = i - 1;
                    boolAvecSautDePage = false;
                    destCourrier = null;
                }
            }

            // The reader is closed only after the loop, because every search and extraction uses
            // the same open reader.
            pdfReader.Close();
            pdfReader.Dispose();

            // Blocks come back in reverse page order: the block holding the last pages is first.
            return infoEnvois;
        }

        /// <summary>
        /// Runs the whole import from the ribbon. Cancelling the first dialog ends the run without
        /// creating a sheet. Cancelling any later dialog only skips that category. Any exception
        /// stops the wait dialog and is shown in a message box, and then the dialog and ribbon
        /// settings are not put back.
        /// </summary>
        private void ImportPDFDorroZa()
        {
            try
            {
                ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[] _ArrObjFile = new ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[0];
                // The row counter restarts at 3 on each import and is moved forward once per row
                // written at the end.
                NumLine = 3;

                ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvoisTotal = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                string strCodeRegroupement2 = "Aucun";

                // Copies of the ribbon values that this method changes. They are written back once
                // all categories have been handled.
                string RegroupementCode = _RibbonParameters.RegroupementCode;
                string RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth;
                string InternalReference = _RibbonParameters.InternalReference;
                string InternalReferenceWidth = _RibbonParameters.InternalReferenceWidth;

                float.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop, out float floatPDFZoneTop);
                // float.Parse on the same text replaces the TryParse result and throws
                // FormatException on non-numeric text; the catch below reports it.
                floatPDFZoneTop = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                // The address-zone top value is passed to the split as the distance from the page
                // bottom.
                float floatFooterHeight = floatPDFZoneTop;

                // Controle si la zone existe
                _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                // The width is parsed only after an empty value has been replaced by "15", but any
                // other non-numeric text still throws here.
                int intPDFZoneWidth = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);

                strCodeRegroupement2 = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                string strCodeRegroupement;

                strCodeRegroupement = strCodeRegroupement2;
                string strRefInterne = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                int intReferenceWidth;
                // TryParse leaves the reference width at 0 when the text is empty or not numeric.
                int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out intReferenceWidth);

                Utils.ControleDossierAEnvoyer(false);

                // The dialog is shared with other features, so its settings are saved here and
                // restored after all dialogs have been shown.
                string tmpFileDialogTitle = dlgFindFile.Title;
                string tmpFileDialogDefaultExt = dlgFindFile.DefaultExt;
                string tmpFileDialogFilter = dlgFindFile.Filter;
                string tmpFileDialogFileName = dlgFindFile.FileName;

                // Bulletins
                dlgFindFile.Title = "Choix du bulletin";
                dlgFindFile.DefaultExt = "*.pdf";
                dlgFindFile.Filter = "Fichier PDF|*.pdf";
                dlgFindFile.FileName = "*.pdf";

                // The last folder used is the starting folder only when one has been saved.
                if (_RibbonParameters.SpecifiquesImportPath != null && _RibbonParameters.SpecifiquesImportPath != "")
                {
                    dlgFindFile.InitialDirectory = _RibbonParameters.SpecifiquesImportPath;
                }

                // Cancel skips all processing and goes straight to restoring the dialog settings.
                if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                {
                    // Remembers the chosen folder so the following dialogs, and the next import,
                    // open there.
                    _RibbonParameters.SpecifiquesImportPath = System.IO.Path.GetDirectoryName(dlgFindFile.FileName);
                    dlgFindFile.InitialDirectory = _RibbonParameters.SpecifiquesImportPath;

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Création de l'onglet d'envoi. Veuillez patientez...");
                    Application.DoEvents();


                    int intNbFichiers = _ArrObjFile.Count<ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile>();
                    int intNbFichiersASplitter = dlgFindFile.FileNames.Count<string>();

                    // The new sheet is selected before ConstruitEnteteExcel so that the header and
                    // the rows added later go to it.
                    Excel.Worksheet objExcelExport = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                    // The date parts are joined without zero-padding, so the name changes only
                    // once a minute.
                    objExcelExport.Name = "Envoi " + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute;
                    objExcelExport.Select();
                    ConstruitEnteteExcel();

                    Application.DoEvents();
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des bulletins en cours. Veuillez patientez...");
                    Application.DoEvents();

                    // Counts files across every dialog in this run and is passed as the order
                    // value, so entries from later categories keep numbering on after the first
                    // set.
                    int intIterator = 0;
                    foreach (String element in dlgFindFile.FileNames)
                    {
                        ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                        intIterator++;

                        // The first set uses the grouping code exactly as read. The "Aucun"
                        // default set further down applies only to the later categories.
                        foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in ChercheAdresseBulletinDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement, intPDFZoneWidth, strRefInterne, intReferenceWidth))
                        {
                            string strFondDePagePath = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);

                            // The background is added only when the background file resolves to an
                            // existing path, and only for the first set of files.
                            if (File.Exists(strFondDePagePath))
                            {
                                DalleTro.DalleTro.InsertFondPageOptions options = DalleTro.DalleTro.InsertFondPageOptions.ToutesPages;
                                // Either every page or only the first page gets the background, as
                                // set in the ribbon options.
                                if (_RibbonParameters.BackgroundPageOnlyInFirstPage)
                                {
                                    options = DalleTro.DalleTro.InsertFondPageOptions.PremierePage;
                                }

                                // The entry now points to the file returned with the background
                                // added, not to the split file.
                                infos.FullPathPdf = dll.AddFondDePageToPDF(infos.FullPathPdf, strFondDePagePath, chkRectoVerso.Checked, options);
                            }

                            // Entries from all files and all categories end up in this one array,
                            // in the order they were processed.
                            int intCount2 = infoEnvoisTotal.Length;
                            Array.Resize(ref infoEnvoisTotal, intCount2 + 1);
                            infoEnvoisTotal.SetValue(infos, intCount2);
                        }
                    }

                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                    Application.DoEvents();

                    // First grouping covers only the first set, with false as the last flag; the
                    // final grouping below runs with true over everything.
                    infoEnvoisTotal = dll.OldGrouperPdf(infoEnvoisTotal, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", false);

                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    bool isChecked = chkRectoVerso.Checked;

                    // The parameters are read again before the other categories, and the
                    // empty-width default is applied again.
                    floatPDFZoneTop = float.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.PdfAdressZoneTop);
                    floatFooterHeight = floatPDFZoneTop;

                    // Controle si la zone existe
                    _RibbonParameters.RegroupementCodeWidth = _RibbonParameters.RegroupementCodeWidth == "" ? "15" : _RibbonParameters.RegroupementCodeWidth;
                    intPDFZoneWidth = int.Parse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth);

                    strCodeRegroupement2 = Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCode;
                    strRefInterne = Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReference;
                    int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out intReferenceWidth);

                    // An empty grouping code becomes "Aucun" for all the dialogs that follow.
                    strCodeRegroupement2 = strCodeRegroupement2 == "" ? "Aucun" : strCodeRegroupement2;

                    // Each remaining category has its own dialog. Cancelling one skips only that
                    // category, and the run continues with the next dialog.
                    dlgFindFile.Title = "Choix du relevé cadre";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des relevés cadres en cours. Veuillez patientez...");
                        Application.DoEvents();

                        foreach (String element in dlgFindFile.FileNames)
                        {
                            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                            intIterator++;

                            // Files in this category are processed in "releve" mode.
                            ZALLELOR.ClassLibrary.InfoEnvoi[] tmpInfoEnvois = TraitementReleveDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement2, intPDFZoneWidth, strRefInterne, intReferenceWidth, "releve");
                            foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in tmpInfoEnvois)
                            {
                                int intCount = infoEnvoisTotal.Length;
                                Array.Resize(ref infoEnvoisTotal, intCount + 1);
                                infoEnvoisTotal.SetValue(infos, intCount);
                            }
                        }

                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgFindFile.Title = "Choix du relevé non cadre";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des relevés non cadres en cours. Veuillez patientez...");
                        Application.DoEvents();

                        foreach (String element in dlgFindFile.FileNames)
                        {
                            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                            intIterator++;

                            // This category also uses "releve" mode, the same as the previous
                            // dialog; only the dialog title and wait message differ.
                            ZALLELOR.ClassLibrary.InfoEnvoi[] tmpInfoEnvois = TraitementReleveDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement2, intPDFZoneWidth, strRefInterne, intReferenceWidth, "releve");
                            foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in tmpInfoEnvois)
                            {
                                int intCount = infoEnvoisTotal.Length;
                                Array.Resize(ref infoEnvoisTotal, intCount + 1);
                                infoEnvoisTotal.SetValue(infos, intCount);
                            }
                        }

                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgFindFile.Title = "Choix du relevé de délégation";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des relevés de délégation en cours. Veuillez patientez...");
                        Application.DoEvents();

                        foreach (String element in dlgFindFile.FileNames)
                        {
                            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                            intIterator++;

                            // Files in this category are processed in "delegation" mode.
                            ZALLELOR.ClassLibrary.InfoEnvoi[] tmpInfoEnvois = TraitementReleveDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement2, intPDFZoneWidth, strRefInterne, intReferenceWidth, "delegation");
                            foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in tmpInfoEnvois)
                            {
                                int intCount = infoEnvoisTotal.Length;
                                Array.Resize(ref infoEnvoisTotal, intCount + 1);
                                infoEnvoisTotal.SetValue(infos, intCount);
                            }
                        }

                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgFindFile.Title = "Choix du fichier d'astreinte";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement du fichier d'astreinte en cours. Veuillez patientez...");
                        Application.DoEvents();

                        foreach (String element in dlgFindFile.FileNames)
                        {
                            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                            intIterator++;

                            // Files in this category are processed in "astreinte" mode.
                            ZALLELOR.ClassLibrary.InfoEnvoi[] tmpInfoEnvois = TraitementReleveDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement2, intPDFZoneWidth, strRefInterne, intReferenceWidth, "astreinte");
                            foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in tmpInfoEnvois)
                            {
                                int intCount = infoEnvoisTotal.Length;
                                Array.Resize(ref infoEnvoisTotal, intCount + 1);
                                infoEnvoisTotal.SetValue(infos, intCount);
                            }
                        }

                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgFindFile.Title = "Choix autres documents nominatifs (multi-sélection autorisée)";
                    dlgFindFile.DefaultExt = "*.pdf";
                    dlgFindFile.Filter = "Fichier PDF|*.pdf";
                    dlgFindFile.FileName = "*.pdf";

                    if (dlgFindFile.ShowDialog() == DialogResult.OK) // Gestion du bouton annuler
                    {
                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("Traitement des autres documents nominatifs en cours. Veuillez patientez...");
                        Application.DoEvents();

                        foreach (String element in dlgFindFile.FileNames)
                        {
                            ZALLELOR.ClassLibrary.InfoEnvoi[] infoEnvois = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                            intIterator++;

                            // Files in this category are processed in "autre" mode.
                            ZALLELOR.ClassLibrary.InfoEnvoi[] tmpInfoEnvois = TraitementReleveDorroZa(element, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", floatFooterHeight, intIterator, strCodeRegroupement2, intPDFZoneWidth, strRefInterne, intReferenceWidth, "autre");
                            foreach (ZALLELOR.ClassLibrary.InfoEnvoi infos in tmpInfoEnvois)
                            {
                                int intCount = infoEnvoisTotal.Length;
                                Array.Resize(ref infoEnvoisTotal, intCount + 1);
                                infoEnvoisTotal.SetValue(infos, intCount);
                            }
                        }

                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                        Application.DoEvents();
                    }

                    dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                    Application.DoEvents();

                    // Final grouping over every collected entry, including the first set that was
                    // already grouped above, this time with the last flag set to true.
                    infoEnvoisTotal = dll.OldGrouperPdf(infoEnvoisTotal, _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\", true);
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();

                    foreach (ZALLELOR.ClassLibrary.InfoEnvoi element in infoEnvoisTotal)
                    {
                        // Entries without a recipient get no row and do not advance the row
                        // counter.
                        if (element.Destinataire != null)
                        {
                            // The row status depends only on the postal code: an empty code marks
                            // the entry as an error, any other value marks it ready.
                            if (Utils.IsNull(element.Destinataire.DestCP, "") == "")
                            {
                                AjoutLigneExcel(element, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                            }
                            else
                            {
                                AjoutLigneExcel(element, "Zenrevio : Votre envoi est prêt à partir!", true);
                            }

                            NumLine++;
                        }
                    }

                    // Puts back the ribbon values saved at the start, which undoes the "15" width
                    // default written above.
                    _RibbonParameters.RegroupementCode = RegroupementCode;
                    _RibbonParameters.RegroupementCodeWidth = RegroupementCodeWidth;
                    _RibbonParameters.InternalReference = InternalReference;
                    _RibbonParameters.InternalReferenceWidth = InternalReferenceWidth;
                }

                // The dialog settings are restored whether or not the first dialog was accepted,
                // but not when an exception was thrown.
                dlgFindFile.Title = tmpFileDialogTitle;
                dlgFindFile.DefaultExt = tmpFileDialogDefaultExt;
                dlgFindFile.Filter = tmpFileDialogFilter;
                dlgFindFile.FileName = tmpFileDialogFileName;

                // Empties the collected entries once the rows have been written.
                Array.Resize(ref infoEnvoisTotal, 0);

                // Works on the active sheet: after a full run this is the new send sheet, and
                // after a cancel it is whichever sheet was already active.
                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception ex)
            {
                // dlgWaitGlobal stays null only if no wait dialog was started, so this check
                // guards the StopWait call.
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                }
                MessageBox.Show("Erreur : " + ex.Message);
            }
        }
    }
}
