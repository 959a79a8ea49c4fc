/*
 * Finds the PDF for the active worksheet row, or builds a merged one, and lets the user place
 * signature zones on a chosen page of it. The file name comes from the first run of titled
 * columns, in a column whose header contains "Fichier". A bare name is resolved against a
 * parameter folder, and the file is copied into the internet cache. With no such file, the
 * add-in's global files are merged into "Bat.pdf", and the send package in `pdfs` is prepared
 * through `dll`. Existing rectangles for the chosen page are read from a hidden "Signatures
 * Visuelles" sheet into the zone form and deleted. Each zone the form returns is rebuilt as a
 * shape, and its type and page are recorded both in a document property and in `Signatures`.
 */
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.IO;
using Office = Microsoft.Office.Core;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using iTextSharp.text;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.Office.Core;
using iTextSharp.text.pdf;


namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Supplies the title-row number and the default folder for bare file names used by
        /// AddSignature.
        /// </summary>
        public Parametres _ParamDllActif = new Parametres();

        private void AddSignature(string TypeSignature)
        {
            Excel._Worksheet ActiveSheet = Globals.ThisAddIn.Application.ActiveSheet;
            // This is parsed before any try block, so a non-numeric title-row parameter raises out
            // of the method instead of reaching the message boxes below.
            int NumLigTitre = int.Parse(_ParamDllActif.GetParametre(ParamName.ZenrevioLigneTitre));
            bool FirstColFileWasFound = false;
            string FullPathBat = "";
            string cellContent = "";
            InfoEnvoi pieceAEnvoyer = new InfoEnvoi();

            // Sends Escape to the active window and pumps pending messages before the sheet is
            // read.
            SendKeys.Send(@"{ESC}");
            Application.DoEvents();

            try
            {
                // The active cell's row selects which row's file cell is read in each "Fichier"
                // column.
                int NumLigneEnCours = Globals.ThisAddIn.Application.ActiveCell.Row;

                // Columns are scanned left to right. Once one titled column has been seen, the
                // first column with an empty header ends the scan, so only the first contiguous
                // block of titled columns counts.
                foreach (Excel.Range myRows in ActiveSheet.Columns)
                {
                    if ((myRows.Rows[NumLigTitre] as Excel.Range).Text != "")
                    {
                        FirstColFileWasFound = true;
                        // Every "Fichier" column in the block is examined. A later column whose
                        // file exists replaces the earlier result, and a later column naming a
                        // missing file resets it to empty.
                        if (((myRows.Rows[NumLigTitre] as Excel.Range).Text as string).Contains("Fichier"))
                        {
                            string firstFilePath = "";
                            string FirstFileName = "";


                            firstFilePath = ((myRows.Rows[NumLigneEnCours] as Excel.Range).Text as string);

                            // A value containing a backslash is taken as a full path. A bare name
                            // such as "devis.pdf" becomes "<DossierAEnvoyer>\devis.pdf" and keeps
                            // "devis.pdf" as its name.
                            if (firstFilePath.Contains(@"\"))
                            { FirstFileName = Path.GetFileName(firstFilePath); }
                            else if (!string.IsNullOrEmpty(firstFilePath))
                            {
                                FirstFileName = firstFilePath;
                                firstFilePath = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer) + @"\" + firstFilePath;
                            }

                            if (!string.IsNullOrEmpty(firstFilePath))
                            {
                                if (File.Exists(firstFilePath))
                                {
                                    if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), FirstFileName)))
                                    {
                                        File.Delete((Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), FirstFileName)));
                                    }

                                    // The overwrite flag replaces any earlier copy of the same
                                    // name in the cache. The cached copy, not the source file, is
                                    // what the signature form opens.
                                    File.Copy(firstFilePath, (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), FirstFileName)), true);

                                    FullPathBat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), FirstFileName);
                                    cellContent = FirstFileName;
                                }
                                else
                                {
                                    FullPathBat = "";
                                    cellContent = "";
                                }
                            }
                        }
                    }
                    else if (FirstColFileWasFound)
                    {
                        break;
                    }
                }

                // When no row file was found, the global files are merged into "Bat.pdf" in the
                // cache, and that merged file becomes the target.
                if (string.IsNullOrEmpty(cellContent))
                {
                    if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                    {
                        FullPathBat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Bat.pdf");
                        dll.CreateMergedPDF(FullPathBat, Globals.ThisAddIn.GlobalFiles, "Bat.pdf");
                        cellContent = "Bat.pdf";
                    }
                }


                // The send package is rebuilt only when global files exist. It holds one entry
                // pointing at the chosen PDF, with the global files as annexes, and front/back
                // printing is off.
                if (!string.IsNullOrEmpty(cellContent))
                {
                    if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                    {
                        pdfs.InfoPdfs = new ZALLELOR.ClassLibrary.InfoEnvoi[] { new InfoEnvoi() {
                                FullPathPdf = FullPathBat}};
                        pdfs.RectoVerso = false;
                        // An insert page is passed on only when it carries file data; otherwise
                        // the package's insert page is cleared.
                        if (_RibbonParameters.PageToInsert.FileData != null)
                        {
                            pdfs.PageToInsert = _RibbonParameters.PageToInsert;
                        }
                        else
                        {
                            pdfs.PageToInsert = null;
                        }
                        pdfs.InsertOu = _RibbonParameters.PageToInsertWhere;

                        pdfs.Annexes = Globals.ThisAddIn.GlobalFiles;
                        pdfs.AnnexeDevant = _RibbonParameters.AnnexInFront;

                        pdfs.IndexFichier = 1;

                        dll.ContruitPdfAEnvoyer(pdfs, true, true);
                    }

                }


            }
            catch (Exception ex)
            {
                // On failure the BAT button is re-enabled and the method stops before any dialog
                // is shown.
                MessageBox.Show("Erreur lors de la préparation du fichier Excel : " + ex.ToString(), @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                btnBAT.Enabled = true;
                return;
            }

            if (!string.IsNullOrEmpty(cellContent))
            {
                // The check trims trailing spaces and ignores case, so "Plan.PDF " passes while
                // "note.docx" is rejected.
                if (!cellContent.TrimEnd().ToLower().EndsWith("pdf"))
                {
                    MessageBox.Show("Désolé ! Actuellement seuls les fichiers Acrobat (pdf) sont accessibles pour cette fonctionnalité.", @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                try
                {
                    Excel.Shape[] shapesToDelete = { };


                    // The page dialog is modal. Its text is read after it closes and before it is
                    // disposed.
                    dlgNumPage frm = new dlgNumPage();
                    frm.ShowDialog();
                    int PageNum = 1;
                    // TryParse sets its output to 0 on failure, so the explicit reset is what
                    // makes empty or non-numeric input mean page 1.
                    if (!int.TryParse(frm.txtNumPage.Text, out PageNum))
                    {
                        PageNum = 1;
                    }
                    frm.Dispose();

                    // The zone sheet is created hidden on first use, and later calls find it by
                    // name.
                    Excel.Worksheet wsSignatures = Utils.ChercheOnglet(@"Signatures Visuelles");

                    if (wsSignatures == null)
                    {
                        wsSignatures = (Excel.Worksheet)Globals.ThisAddIn.Application.Worksheets.Add();
                        wsSignatures.Name = @"Signatures Visuelles";
                        wsSignatures.Visible = Excel.XlSheetVisibility.xlSheetHidden;
                    }

                    DalleTro.frmZoneSignature frmSignature = new DalleTro.frmZoneSignature();
                    frmSignature.PageNum = PageNum;

                    float ptLeft;
                    float ptTop;
                    float ptHeight;
                    float ptWidth;

                    // Zone rectangles keep their left, top, width and height in points on this
                    // sheet.
                    Excel.Shapes exShapes = wsSignatures.Shapes;

                    // Counts the signature shapes that will remain. It then serves as the numeric
                    // suffix of each new shape name and as its slot in Signatures.
                    int MyShapesSignature = 0;

                    //traitement des signatures existantes
                    try
                    {
                        foreach (Excel.Shape exShape in exShapes)
                        {
                            if (exShape.Name.Contains("Sign"))
                            {
                                MyShapesSignature++;
                                // The document property named after the shape holds "type;page",
                                // and field 1 is the page. A missing or malformed property throws
                                // into the silent catch below.
                                int sigPageNum = int.Parse(Utils.ReadDocumentProperty(exShape.Name).Split(';')[1]);

                                if (PageNum == sigPageNum)
                                {
                                    string TMPFILE = "";
                                    // Characters 4–5 follow the "Sign" prefix. "D1", "D2" and "D3"
                                    // fill the recipient boxes, and anything else, such as "F0",
                                    // fills the sender box.
                                    switch (exShape.Name.Substring(4, 2))
                                    {
                                        case "D1":

                                            TMPFILE = "Zone destinataire 1";

                                            // Points are converted to millimetres, rounded to two
                                            // decimals and encoded for the form; for example 72 pt
                                            // gives 25.4.
                                            frmSignature.txtSignatureDestinataire1.Text = dll.EncodeZone(TMPFILE,
                                                /*left*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Left), 2).ToString(),
                                                /*top*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Top), 2).ToString(),
                                                /*height*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Height), 2).ToString(),
                                                /*width*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Width), 2).ToString());
                                            break;
                                        case "D2":
                                            TMPFILE = "Zone destinataire 2";

                                            frmSignature.txtSignatureDestinataire2.Text = dll.EncodeZone(TMPFILE,
                                                /*left*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Left), 2).ToString(),
                                                /*top*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Top), 2).ToString(),
                                                /*height*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Height), 2).ToString(),
                                                /*width*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Width), 2).ToString());
                                            break;
                                        case "D3":
                                            TMPFILE = "Zone destinataire 3";

                                            frmSignature.txtSignatureDestinataire3.Text = dll.EncodeZone(TMPFILE,
                                                /*left*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Left), 2).ToString(),
                                                /*top*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Top), 2).ToString(),
                                                /*height*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Height), 2).ToString(),
                                                /*width*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Width), 2).ToString());
                                            break;

                                        default:
                                            TMPFILE = @"Zone expéditeur";
                                            frmSignature.txtSignatureExpediteur.Text = dll.EncodeZone(TMPFILE,
                                                /*left*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Left), 2).ToString(),
                                                /*top*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Top), 2).ToString(),
                                                /*height*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Height), 2).ToString(),
                                                /*width*/Math.Round(iTextSharp.text.Utilities.PointsToMillimeters(exShape.Width), 2).ToString());
                                            break;
                                    }
                                    // A zone on the chosen page is handed to the form and then
                                    // removed, so its property is dropped, it no longer counts,
                                    // and its shape is queued for deletion.
                                    Utils.DeleteDocumentProperty(exShape.Name);
                                    MyShapesSignature--;

                                    int oldShapesCount = shapesToDelete.Count();

                                    Array.Resize(ref shapesToDelete, oldShapesCount + 1);
                                    shapesToDelete.SetValue(exShape, oldShapesCount);
                                }
                            }
                        }

                        // Deletion waits until enumeration has finished so the Shapes collection
                        // is not changed while it is being iterated.
                        foreach (Excel.Shape exShape in shapesToDelete)
                        {
                            exShape.Delete();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The form gets the cached or merged PDF so the zones can be drawn over it.
                    // Its text boxes are read only after it closes.
                    frmSignature.PdfPath = FullPathBat;
                    frmSignature.ShowDialog();

                    if (!string.IsNullOrEmpty(frmSignature.txtSignatureExpediteur.Text))
                    {
                        // Keeps the text after the first '(', removes ')' and splits on ':' into
                        // left, top, height and width in millimetres. For example "(10:20:15:50)"
                        // gives about 28.35, 56.69, 42.52 and 141.73 points.
                        string txtA = frmSignature.txtSignatureExpediteur.Text.Split('(')[1].Replace(")", "");
                        ptLeft = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[0]));
                        ptTop = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[1]));
                        ptHeight = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[2]));
                        ptWidth = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[3]));

                        // AddShape takes width before height, which is the reverse of the order in
                        // the encoded text.
                        Excel.Shape myShape = wsSignatures.Shapes.AddShape(Office.MsoAutoShapeType.msoShapeRectangle, ptLeft, ptTop, ptWidth, ptHeight);
                        MyShapesSignature++;
                        // The counter is raised before naming. With 2 remaining shapes the new
                        // name is "SignF03", and its "F0" sends it to the sender branch when it is
                        // reloaded.
                        myShape.Name = "SignF0" + MyShapesSignature.ToString();
                        myShape.Fill.Visible = Office.MsoTriState.msoFalse;
                        myShape.Line.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
                        myShape.Line.Transparency = 0;
                        // Both fill and outline are hidden, so the rectangle only stores a
                        // position and is not drawn on the sheet.
                        myShape.Line.Visible = Office.MsoTriState.msoFalse;

                        // The array is grown to one more than the counter so that the counter is a
                        // valid index. Index 0 is never written here.
                        Array.Resize(ref Signatures, MyShapesSignature + 1);
                        string tmpFlag = "";
                        tmpFlag = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.organizationSignature + ";" + PageNum.ToString();
                        Signatures.SetValue(tmpFlag, MyShapesSignature);
                        // The same "type;page" flag is stored under the shape's name, and a later
                        // call reads it back to find the shape's page.
                        Utils.WriteDocumentProperty(myShape.Name, tmpFlag);
                    }

                    // Recipient 1 follows the sender's parse-and-build steps, with a red outline
                    // and the "D1" name tag.
                    if (!string.IsNullOrEmpty(frmSignature.txtSignatureDestinataire1.Text))
                    {
                        string txtA = frmSignature.txtSignatureDestinataire1.Text.Split('(')[1].Replace(")", "");
                        ptLeft = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[0]));
                        ptTop = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[1]));
                        ptHeight = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[2]));
                        ptWidth = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[3]));

                        Excel.Shape myShape = wsSignatures.Shapes.AddShape(Office.MsoAutoShapeType.msoShapeRectangle, ptLeft, ptTop, ptWidth, ptHeight);
                        MyShapesSignature++;
                        myShape.Name = "SignD1" + MyShapesSignature.ToString();
                        myShape.Fill.Visible = Office.MsoTriState.msoFalse;
                        myShape.Line.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        myShape.Line.Transparency = 0;
                        myShape.Line.Visible = Office.MsoTriState.msoFalse;

                        Array.Resize(ref Signatures, MyShapesSignature + 1);
                        string tmpFlag = "";
                        tmpFlag = "signatorySignature;" + PageNum.ToString();
                        Signatures.SetValue(tmpFlag, MyShapesSignature);
                        Utils.WriteDocumentProperty(myShape.Name, tmpFlag);
                    }

                    // Recipient 2 follows the same steps, with a blue outline and the "D2" tag.
                    if (!string.IsNullOrEmpty(frmSignature.txtSignatureDestinataire2.Text))
                    {
                        string txtA = frmSignature.txtSignatureDestinataire2.Text.Split('(')[1].Replace(")", "");
                        ptLeft = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[0]));
                        ptTop = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[1]));
                        ptHeight = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[2]));
                        ptWidth = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[3]));

                        Excel.Shape myShape = wsSignatures.Shapes.AddShape(Office.MsoAutoShapeType.msoShapeRectangle, ptLeft, ptTop, ptWidth, ptHeight);
                        MyShapesSignature++;
                        myShape.Name = "SignD2" + MyShapesSignature.ToString();
                        myShape.Fill.Visible = Office.MsoTriState.msoFalse;
                        myShape.Line.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue);
                        myShape.Line.Transparency = 0;
                        myShape.Line.Visible = Office.MsoTriState.msoFalse;

                        Array.Resize(ref Signatures, MyShapesSignature + 1);
                        string tmpFlag = "";
                        tmpFlag = "signatorySignature;" + PageNum.ToString();
                        Signatures.SetValue(tmpFlag, MyShapesSignature);
                        Utils.WriteDocumentProperty(myShape.Name, tmpFlag);
                    }

                    // Recipient 3 follows the same steps, with a blue outline and the "D3" tag.
                    if (!string.IsNullOrEmpty(frmSignature.txtSignatureDestinataire3.Text))
                    {
                        string txtA = frmSignature.txtSignatureDestinataire3.Text.Split('(')[1].Replace(")", "");
                        ptLeft = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[0]));
                        ptTop = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[1]));
                        ptHeight = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[2]));
                        ptWidth = iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(txtA.Split(':')[3]));

                        Excel.Shape myShape = wsSignatures.Shapes.AddShape(Office.MsoAutoShapeType.msoShapeRectangle, ptLeft, ptTop, ptWidth, ptHeight);
                        MyShapesSignature++;
                        myShape.Name = "SignD3" + MyShapesSignature.ToString();
                        myShape.Fill.Visible = Office.MsoTriState.msoFalse;
                        myShape.Line.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue);
                        myShape.Line.Transparency = 0;
                        myShape.Line.Visible = Office.MsoTriState.msoFalse;

                        Array.Resize(ref Signatures, MyShapesSignature + 1);
                        string tmpFlag = "";
                        tmpFlag = "signatorySignature;" + PageNum.ToString();
                        Signatures.SetValue(tmpFlag, MyShapesSignature);
                        Utils.WriteDocumentProperty(myShape.Name, tmpFlag);

                    }
                }
                catch (Exception ex)
                {
                    // Errors from the page dialog, sheet creation, the zone form or parsing the
                    // returned coordinates are all reported here.
                    MessageBox.Show("Erreur lors de la transformation en image : " + ex.ToString(), @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            else
            {
                // Reached when neither a row file nor any global files produced a target PDF.
                MessageBox.Show("Aucun fichier trouvé ! Il a peut-être été supprimé lors d'un précédent import.", @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

    }
}
