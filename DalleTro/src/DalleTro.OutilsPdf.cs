/*
 * Utilities for the partial DalleTro class, built on iTextSharp and Patagames Pdf. They read files
 * into bytes, stamp a signature image, merge documents (optionally padding them for double-sided
 * printing), redraw pages onto A4 inside margins, copy single pages and pull text from a
 * millimetre zone of a page. Text lookups flow from ChercheCodeRegroupementDansPdf or its zone
 * variant into DecoupePdfReader, which picks an extraction engine by method name. For two of those
 * engines it first copies the page to a temporary file named after LocalOriginePDFPath, so that
 * field must be set before those paths run. Zones are written as 'Type(Left:Top:Height:Width)' by
 * EncodeZone and read back through DecodeZone and FormatNumber. The class also runs a wait dialog
 * on a thread kept in myThread between StartWait and StopWait, and drives update checks and
 * prompts through stored 'Versions' parameters.
 */
using ZALLELOR.WebServicesWrapper.ToolsService;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using Patagames.Pdf.Net;
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.util;

namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        /// <summary>
        /// converti un fichier .pdf en .bytes
        /// </summary>
        /// <param name="_FileName">chemin du fichier .pdf a convertir</param>
        /// <returns>fichier .pdf convertie en .bytes</returns>
        public byte[] FileToByteArray(string _FileName)
        {
            // Reads the whole file with one ReadBytes call sized from the length FileInfo reports;
            // the merge and margin methods below use it to return the content of the file they
            // have just written.
            byte[] _Buffer = null;
            try
            {
                FileStream _FileStream = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
                BinaryReader _BinaryReader = new BinaryReader(_FileStream);
                long _TotalBytes = new FileInfo(_FileName).Length;
                _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);
                _FileStream.Close();
                _FileStream.Dispose();
                _BinaryReader.Close();
                _BinaryReader.Dispose();
            }
            catch (Exception _Exception)
            {
                throw _Exception;
            }
            return _Buffer;
        }

        /// <summary>
        /// Retourne une chaine de caractère nromalisé de la chaine passé en paramètre
        /// </summary>
        /// <param name="stIn">chaine à normaliser</param>
        /// <returns>chaine normalisé</returns>
        public string RemoveAccent(string stIn)
        {
            // FormD splits accented letters into a base letter followed by combining marks, so 'é'
            // becomes 'e' plus U+0301; the loop keeps every character except those NonSpacingMark
            // ones, turning 'Élève' into 'Eleve'. A null input throws at Normalize.
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            // After recomposing to FormC, the nine characters Windows forbids in file names are
            // removed, so the result can be used as part of a file name; spaces and other
            // characters are kept.
            return (sb.ToString().Normalize(NormalizationForm.FormC)).Replace("/", "").Replace("\\", "").Replace(">", "").Replace("<", "").Replace(":", "").Replace("\"", "").Replace("|", "").Replace("?", "").Replace("*", "");
        }

        /// <summary>
        /// Permet d'ajouter graphiquement une signature electronique dans un pdf original
        /// </summary>
        /// <param name="SourceFile">Fichier pdf original</param>
        /// <param name="PdfPath">Fichier pdf cible</param>
        /// <param name="ImageSignaturePath">Localisation de l'image de signature</param>
        /// <param name="NumPage">Numero de la page recevant la signature</param>
        public void AjouteSignatureGraphique(byte[] SourceFile, string PdfPath, string ImageSignaturePath, int NumPage, float X, float Y, float Width, float Height)
        {
            // The target is deleted and then recreated with FileMode.Create, so any existing file
            // at PdfPath is replaced by the stamped copy.
            if (System.IO.File.Exists(PdfPath))
            {
                System.IO.File.Delete(PdfPath);
            }
            // The source bytes go into a PdfReader that the stamper writes through; the reader is
            // closed only after the stamper and file stream are finished with it.
            iTextSharp.text.pdf.PdfReader reader = new PdfReader(SourceFile);
            Rectangle size = reader.GetPageSizeWithRotation(1);
            Document document = new Document(size);

            using (FileStream fs = new FileStream(PdfPath, FileMode.Create))
            {
                using (PdfStamper stamper = new PdfStamper(reader, fs))
                {
                    //pour le positiuonnement , l origine est le coin gauche en bas.
                    // on prend un format et non pas une position
                    // avec width et height

                    PdfContentByte content = stamper.GetOverContent(NumPage);
                    // X, Y, Width and Height are in PDF points with the origin at the bottom-left
                    // of page NumPage, which is 1-based; ScaleAbsolute stretches the image to
                    // exactly that box, without keeping its aspect ratio, and GetOverContent draws
                    // it above the existing page content.
                    Image img = iTextSharp.text.Image.GetInstance(ImageSignaturePath);
                    PdfPCell pCell = new PdfPCell(img, true);
                    img.SetAbsolutePosition(X, Y);
                    img.ScaleAbsolute(Width, Height);
                    content.AddImage(img);

                    content.Fill();
                    content.Stroke();
                    // Closing the stamper writes the modified PDF into fs, so it has to happen
                    // before the stream is closed.
                    stamper.Close();

                }
                fs.Close();

            }

            document.Close();
            reader.Close();


        }

        /// <summary>
        /// Concatenates the pages of every source file, in array order, into targetPDF with
        /// PdfCopy, then reads the written file back into a new result object named RetourFileName.
        /// </summary>
        public ToolsServices.EsycomFile CreateMergedPDF(string targetPDF, ToolsServices.EsycomFile[] sourceFile, string RetourFileName)
        {
            ToolsServices.EsycomFile LePdfCree = new ToolsServices.EsycomFile();
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception)
            {
                // If an existing target cannot be deleted, the method returns the freshly created
                // result object without filling it, instead of throwing.
                return LePdfCree;
            }



            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                // The A4 size only seeds the Document; PdfCopy keeps each imported page at its own
                // size.
                Document pdfDoc = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();


                foreach (ToolsServices.EsycomFile file in sourceFile)
                {

                    // Each reader is closed right after AddDocument, once its pages have been
                    // copied into the output.
                    PdfReader reader = new PdfReader(file.FileData);
                    pdf.AddDocument(reader);
                    reader.Close();
                    reader = null;
                }

                if (pdfDoc != null)
                    pdfDoc.Close();

                // Closing the document and the copy flushes the PDF to the stream; the file is
                // only complete after this, which is why FileToByteArray runs afterwards.
                pdf.Close();
                stream.Close();
                stream.Dispose();
                byte[] DonneesPdf = FileToByteArray(targetPDF);
                LePdfCree.FileData = DonneesPdf;
                LePdfCree.FileName = RetourFileName;

            }
            return LePdfCree;
        }

        /// <summary>
        /// Same merge as CreateMergedPDF, but each document with an odd page count is followed by
        /// one blank page, so that in double-sided printing the next document starts on a front
        /// side; the last document is never padded. Example: sources of 3, 2 and 1 pages give 3 + 1
        /// blank + 2 + 1 = 7 pages.
        /// </summary>
        public ToolsServices.EsycomFile CreateMergedPDFRectoVerso(string targetPDF, ToolsServices.EsycomFile[] sourceFile, string RetourFileName)
        {
            ToolsServices.EsycomFile LePdfCree = new ToolsServices.EsycomFile();
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception)
            {
                return LePdfCree;
            }



            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();

                // The blank page comes from an embedded PDF resource; its first page is imported
                // once and that same imported page is added at every padding point.
                PdfReader BlanckPage = new PdfReader(Properties.Resources.BlankPage);

                PdfWriter Writer = pdf;
                PdfImportedPage Page = Writer.GetImportedPage(BlanckPage, 1);

                int MaxValue = sourceFile.Length;
                int CurrentValue = 0;
                foreach (ToolsServices.EsycomFile file in sourceFile)
                {
                    CurrentValue++;
                    PdfReader reader = new PdfReader(file.FileData);

                    pdf.AddDocument(reader);
                    // The bit test checks for an odd count: 3 & 1 == 1 pads, while 2 & 1 == 0 does
                    // not.
                    if ((reader.NumberOfPages & 1) == 1)
                    {
                        // CurrentValue counts files from 1, so this comparison skips padding after
                        // the final file.
                        if (CurrentValue < MaxValue)
                        {
                            pdf.AddPage(Page);
                        }
                    }
                    reader.Close();
                    reader = null;
                }
                // Any exception from closing the document is swallowed, so the copy and the stream
                // are still closed and the file is read back.
                try
                {
                    if (pdfDoc != null)
                        pdfDoc.Close();
                }
                catch (Exception)
                {
                }
                pdf.Close();
                stream.Close();
                stream.Dispose();
                byte[] DonneesPdf = FileToByteArray(targetPDF);
                LePdfCree.FileData = DonneesPdf;
                LePdfCree.FileName = RetourFileName;

            }
            return LePdfCree;
        }

        /// <summary>
        /// Redraws every page of targetPDF onto a fresh A4 page, scaled to fit inside the margins
        /// and turned where needed, overwrites targetPDF with the result and returns its bytes.
        /// </summary>
        public byte[] AjouterMargePDF(string targetPDF, bool shrinkPage = false, bool paysage = false)
        {
            float MarginWidthPage1 = 0;
            float MarginHeightPage1 = 0;
            float MarginWidthPage2 = 0;
            float MarginHeightPage2 = 0;
            // Margins are in millimetres and go to the Document constructor in left, right, top,
            // bottom order. shrinkPage therefore gives 4 mm left and right and 6 mm top and
            // bottom; without it all margins are 0 and a portrait A4 source is drawn at scale 1.
            if (shrinkPage)
            {
                MarginWidthPage1 = 4;
                MarginHeightPage1 = 4;
                MarginWidthPage2 = 6;
                MarginHeightPage2 = 6;
            }

            // The whole file is loaded into memory first, so the reader does not keep targetPDF
            // open when it is overwritten at the end.
            PdfReader reader = new PdfReader(new MemoryStream(System.IO.File.ReadAllBytes(targetPDF)));

            Document document = new Document(PageSize.A4, Utilities.MillimetersToPoints(MarginWidthPage1), Utilities.MillimetersToPoints(MarginHeightPage1), Utilities.MillimetersToPoints(MarginWidthPage2), Utilities.MillimetersToPoints(MarginHeightPage2));

            MemoryStream stream = new MemoryStream();

            PdfWriter writer = PdfWriter.GetInstance(document, stream);
            document.Open();
            var content = writer.DirectContent;

            for (int page = 1; page <= reader.NumberOfPages; ++page)
            {
                document.NewPage();
                PdfImportedPage impPage = writer.GetImportedPage(reader, page);

                float xRatio = 0;
                float xPecart = 0;
                float xTaille = 0;
                float xMarge = 0;
                // Portrait source pages (taller than wide) are scaled without rotation; square and
                // landscape pages go to the else branch and are turned a quarter turn to fill the
                // portrait A4 sheet.
                if (impPage.Height > impPage.Width)
                {
                    // xRatio fits the width between the margins and xPecart the height between
                    // them, each on its own, so the aspect ratio is not kept. With shrinkPage on
                    // an A4 source (595 x 842 pt), 4 mm is about 11.34 pt and 6 mm about 17.01 pt,
                    // giving xRatio ≈ 572.3 / 595 ≈ 0.962 and xPecart ≈ 808 / 842 ≈ 0.960.
                    xRatio = (document.PageSize.Width - document.LeftMargin - document.RightMargin) / impPage.Width;
                    xPecart = (document.PageSize.Height - document.TopMargin - document.BottomMargin) / impPage.Height;
                    xTaille = document.LeftMargin;
                    // The scaled height equals the space between the top and bottom margins, so
                    // xMarge works out to (top + bottom) / 2, about 17.01 pt in the shrinkPage
                    // example, and serves as the vertical offset.
                    xMarge = (document.PageSize.Height - (impPage.Height * xPecart)) / 2;

                    // With paysage, only the first page is treated differently: its matrix negates
                    // both axes, turning the page upside down, and swaps the scales (xPecart
                    // across, xRatio up), offset by the imported width minus xMarge and the
                    // imported height minus the left margin.
                    if (paysage && page == 1)
                    {
                        float xpos1 = 0f - xPecart;
                        float xpos2 = 0;
                        float xpos3 = 0;
                        float xpos4 = 0f - xRatio;
                        float xpos5 = impPage.Width - xMarge;
                        float xpos6 = impPage.Height - xTaille;
                        content.AddTemplate(impPage, xpos1, xpos2, xpos3, xpos4, xpos5, xpos6);
                    }
                    else
                    {
                        // AddTemplate takes the matrix a, b, c, d, e, f, mapping (x, y) to (a·x +
                        // c·y + e, b·x + d·y + f); here it is a plain scale shifted by the left
                        // margin across and by xMarge up.
                        content.AddTemplate(impPage, xRatio, 0, 0, xPecart, xTaille, xMarge);
                    }
                }
                else
                {
                    // A landscape source is about to be turned, so its height is fitted to the
                    // usable width and its width to the usable height.
                    xRatio = (document.PageSize.Width - document.LeftMargin - document.RightMargin) / impPage.Height;
                    xPecart = (document.PageSize.Height - document.TopMargin - document.BottomMargin) / impPage.Width;
                    xTaille = document.LeftMargin;
                    xMarge = (document.PageSize.Height - (impPage.Width * xPecart)) / 2;
                    if (paysage && page == 1)
                    {
                        // On the first page with paysage, x' = xRatio·y + left margin and y' =
                        // −xPecart·x + (width − xMarge), which is a quarter turn clockwise.
                        content.AddTemplate(impPage, 0, 0f - xPecart, xRatio, 0, xTaille, impPage.Width - xMarge);
                    }
                    else
                    {
                        // Otherwise x' = −xRatio·y + (height − left margin) and y' = xPecart·x +
                        // xMarge, which is a quarter turn counterclockwise.
                        content.AddTemplate(impPage, 0, xPecart, 0f - xRatio, 0, impPage.Height - xTaille, xMarge);
                    }

                }

            }

            if (document != null)
                document.Close();
            // The rebuilt PDF replaces targetPDF on disk, and the returned bytes are read back
            // from that file.
            System.IO.File.WriteAllBytes(targetPDF, stream.GetBuffer());
            stream.Close();
            byte[] DonneesPdf = FileToByteArray(targetPDF);

            return DonneesPdf;

        }

        /// <summary>
        /// extrait un pdf d un fichier pdf
        /// /// </summary>
        /// <param name="reader">Variable du fichier Pdf a recouper</param>
        /// <param name="outputPdfPath">Chemin du Pdf recoupé</param>
        /// <param name="startPage">page a recouper au debut</param>
        /// <param name="endPage">raport de la fin de recoupe</param>
        public void ExtractPages(ref PdfReader reader, string outputPdfPath, int startPage, int endPage)
        {
            try
            {
                // A start after the end is clamped to the end, so the call then copies only page
                // endPage; page numbers are 1-based and both bounds are included.
                if (startPage > endPage)
                {
                    startPage = endPage;
                }
                Document document;

                using (System.IO.FileStream output = new System.IO.FileStream(outputPdfPath, System.IO.FileMode.Create))
                {
                    // The A4 size only seeds the Document; PdfCopy keeps each copied page at its
                    // original size.
                    document = new Document(PageSize.A4);
                    PdfImportedPage importedPage;
                    PdfCopy pdfCopyProvider = new PdfCopy(document, output);
                    PdfWriter pdfWriter = pdfCopyProvider;
                    document.Open();

                    for (var i = startPage; i <= endPage; i++)
                    {
                        importedPage = pdfWriter.GetImportedPage(reader, i);
                        pdfCopyProvider.AddPage(importedPage);
                    }

                    // The reader is not closed here; it stays with the caller, which closes it or
                    // keeps using it.
                    pdfCopyProvider.Close();
                    pdfCopyProvider.Dispose();

                    output.Close();
                    output.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// retourne le texte de la zone selectionné
        /// </summary>
        /// <param name="doc">Variable du fichier Pdf a recouper</param>
        /// <param name="Left">position a gauche du cadre</param>
        /// <param name="Top">position en haut du cadre</param>
        /// <param name="Height">hauteur du cadre</param>
        /// <param name="Witdh">largeur du cadre</param>
        /// <param name="PageNumber">Sous forme numerique le numero de page</param>
        /// <returns></returns>
        public string DecoupePdfReader(ref PdfReader doc, float Left, float Top, float Witdh, float Height, int PageNumber, string Methode, string Cible)
        {
            // Left, Top, Witdh and Height are millimetres on an A4 sheet measured from its
            // top-left corner. Methode chooses the extraction engine, and every branch produces
            // one string that is re-encoded below.
            string resultat = "";
            switch (Methode)
            {
                case "PDFTOOLS":
                    // PDFTOOLS copies the requested page alone into a temp file named after
                    // LocalOriginePDFPath, so inside that file it is page 1; the temp file is
                    // deleted once it has been read.
                    string TempPdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(LocalOriginePDFPath));
                    ExtractPages(ref doc, TempPdf, PageNumber, PageNumber);

                    ObleRoExctract ExtractObleRo = new ObleRoExctract();
                    // The exact full A4 box 0, 0, 210, 297 is taken as a request for the whole
                    // page's text rather than for a zone.
                    if (Left == 0 && Top == 0 && Witdh == 210 && Height == 297)
                    {
                        // Each returned line is appended with a trailing '\n'; the code search
                        // later relies on this to detect a label standing alone on its line.
                        string[] Extrait = ExtractObleRo.extractReconstructedText(TempPdf, 1, -1, 2.5F);
                        for (int i = 0; i < Extrait.Length; i++)
                        {
                            resultat += Extrait[i] + "\n";
                        }
                    }
                    else
                    {
                        // The zone call takes Height before Witdh, the reverse of this method's
                        // own parameter order.
                        string[] Extrait = ExtractObleRo.ExtractionParZoneAvecToleranceVerticale(TempPdf, 1, Left, Top, Height, Witdh, 2.5F, 2);
                        for (int i = 0; i < Extrait.Length; i++)
                        {
                            resultat += Extrait[i] + "\n";
                        }
                    }

                    System.IO.File.Delete(TempPdf);
                    break;
                // IUM and AVANCEE share one path: a one-page temp copy read by the Patagames
                // engine, then deleted.
                case "IUM":
                case "AVANCEE":
                    string TempPdfIUM = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(LocalOriginePDFPath));
                    ExtractPages(ref doc, TempPdfIUM, PageNumber, PageNumber);
                    resultat = DecoupePdfIUM(TempPdfIUM, Left, Top, Witdh, Height, PageNumber, Cible);
                    System.IO.File.Delete(TempPdfIUM);
                    break;
                default :
                    // The default engine is iTextSharp, which reads the page straight from doc
                    // without a temp file. Coordinates become points with the origin moved to the
                    // bottom-left, y1 = 297 − Top − Height; for example Top 40 and Height 50 give
                    // a rectangle from 207 mm to 257 mm above the bottom edge. x2 and y2 are the
                    // width and height passed to RectangleJ.
                    float x1 = Utilities.MillimetersToPoints(Left);
                    float y1 = Utilities.MillimetersToPoints(297 - Top - Height);
                    float x2 = Utilities.MillimetersToPoints(Witdh);
                    float y2 = Utilities.MillimetersToPoints(Height);

                    System.util.RectangleJ rect = new System.util.RectangleJ(x1, y1, x2, y2);

                    RenderFilter[] renderFilter = new RenderFilter[1];
                    renderFilter[0] = new RegionTextRenderFilter(rect);
                    // Only text chunks inside the rectangle reach the location strategy, which
                    // orders them by position into lines.
                    ITextExtractionStrategy strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), renderFilter);
                    resultat = PdfTextExtractor.GetTextFromPage(doc, PageNumber, strategy);
                    break;
            }

            // The text is encoded in the system default code page, converted to UTF-8 and decoded
            // as UTF-8, so the result is the text as that code page can represent it.
            resultat = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.Default,
                                                                     System.Text.Encoding.UTF8,
                                                                     System.Text.Encoding.Default.GetBytes(resultat)));
            return resultat;
        }

        /// <summary>
        /// Reads the text inside a millimetre box on the first page of FichierSource, which its
        /// caller supplies as a one-page copy.
        /// </summary>
        public string DecoupePdfIUM(string FichierSource, float Left, float Top, float Witdh, float Height, int PageNumber, string Cible)
        {
            //IMPORTANTE : Initialisation de la DLL
            if (!PdfCommon.IsInitialize)
            {
                // The library must be initialized before any document is loaded; the check keeps
                // this to once per release.
                PdfCommon.Initialize("PDFIUM_LICENSE_KEY");
            }

            var pdfDoc = Patagames.Pdf.Net.PdfDocument.Load(FichierSource);
            // Hauteur is the bottom edge of the box in millimetres, measured from the bottom of an
            // A4 sheet; GetBoundedText takes left, top, right and bottom in points with a
            // bottom-left origin. Example: Left 100, Top 40, Witdh 100 and Height 50 give left
            // 100, top 257, right 200 and bottom 207 mm before conversion.
            float Hauteur = 297 - Top - Height;

            Patagames.Pdf.Net.PdfPage page = pdfDoc.Pages[0];
            string text = "";

            text = page.Text.GetBoundedText(
                        Utilities.MillimetersToPoints(Left),
                        Utilities.MillimetersToPoints(Hauteur + Height),
                        Utilities.MillimetersToPoints(Left + Witdh),
                        Utilities.MillimetersToPoints(Hauteur));

            page.Dispose();
            pdfDoc.Dispose();
            // The library is released only when PageNumber is 1 or less; for later pages it stays
            // initialized, and after a release the IsInitialize check initializes it again on the
            // next call.
            if (PageNumber <= 1) PdfCommon.Release();

            return text;
        }

        /// <summary>
        /// Converti un tableau de buyte d une variable , en fichier physique
        /// </summary>
        /// <param name="CheminFichier">Cheminfichier du fichier physique cree</param>
        /// <param name="TableauDeByte">variable contenant les donnés du PDF</param>
        public void TableauDeByteVersFicher(string CheminFichier, Byte[] TableauDeByte)
        {
            // FileMode.Create replaces any existing file at the path with the given bytes.
            var _FileStream = new FileStream(@CheminFichier, FileMode.Create);
            _FileStream.Write(TableauDeByte, 0, TableauDeByte.Length);
            _FileStream.Close();
        }

        /// <summary>
        /// Retourne une variable Contenant les elements d'une ligne séparé sous forme de varible chaine
        /// </summary>
        /// <param name="Ligne">La ligne a separer en tableau</param>
        /// <returns>le tableau des lignes</returns>
        public string[] RetourneCPVille(string Ligne)
        {
            // Splits on single spaces, so repeated spaces produce empty entries.
            string[] Cp;
            Cp = Ligne.Split(' ');
            switch (Cp.Length)
            {
                case 0:
                    {
                        System.Array.Resize(ref Cp, 2);
                        Cp[0] = "";
                        Cp[1] = "";
                        break;
                    }
                case 1:
                    //Attention il faut inverse la premiere et deuxieme occurence
                    {
                        // A single word is taken as the city: it moves to index 1 and index 0
                        // becomes empty.
                        System.Array.Resize(ref Cp, 2);
                        Cp[1] = Cp[0];
                        Cp[0] = "";
                        break;
                    }
                // Two words stay as split, first word at index 0 and second at index 1.
                case 2:
                    break;
                default:
                    // With three or more words, index 1 gets the line with every occurrence of the
                    // first word removed, trimmed, and the extra elements stay in the array.
                    // Example: '12345 VILLE NORD' gives ['12345', 'VILLE NORD', 'NORD'].
                    Cp[1] = Ligne.Replace(Cp[0], "").Trim();
                    break;
            }
            return Cp;
        }

        /// <summary>
        /// Commence une attente visuelle
        /// </summary>
        /// <param name="libelle">le libelle a affiche</param>
        /// <returns>retourne la fenetre ouverte</returns>
        public dlgWait StartWait(string libelle = "")
        {
            // The dialog's StartWait runs on a new thread stored in myThread, so the caller keeps
            // running while the dialog shows; a second StartWait before StopWait overwrites
            // myThread.
            dlgWait dlg = new dlgWait();
            if (libelle != "")
            {
                dlg.Libelle = libelle;
            }
            myThread = new Thread(new ThreadStart(dlg.StartWait)) {  };
            myThread.Start();
            return dlg;
        }

        /// <summary>
        /// arret l'attente visuel
        /// </summary>
        /// <param name="frm"></param>
        public void StopWait(dlgWait frm)
        {
            try
            {
                // The dialog is stopped first, then the thread saved by StartWait is aborted; any
                // exception from these steps or from disposing the dialog is swallowed.
                frm.StopWait();
                myThread.Abort();
                try
                {
                    frm.Dispose();
                }
                catch (Exception)
                { 
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Procedure pour recupération du versionning des DLL
        /// </summary>
        public Versions GetVersionning(string VersionActuelle, string Environnement, bool IsInstallTSE)
        {
            Versions NewVersion = null;
            try
            {
                // Points the stored ToolsService URL at the environment's ToolsService.asmx and
                // saves the settings before the service proxy is created.
                Properties.Settings.Default.DalleTro_ToolsServices_ToolsService = GetServiceURL("ToolsService.asmx", Environnement);
                Properties.Settings.Default.Save();
                string PlugIn = "Office";
                // The plugin sent to GetVersion is "TSE" for a TSE install and "Office" otherwise.
                if (IsInstallTSE)
                {
                    PlugIn = "TSE";
                }
                using (ToolsService Service = new ToolsService())
                {
                    NewVersion = Service.GetVersion(VersionActuelle, PlugIn);
                }
            }
            catch (Exception)
            {
            }
            // Any failure, including one in the service call, is swallowed and null is returned.
            return NewVersion;
        }

        /// <summary>
        /// Procedure pour telechargement des derniere version des DLL
        /// </summary>
        public void TelechargeVersion(string PlugIn)
        {
            try
            {
                using (Parametres Service = new Parametres("Versions"))
                {
                    // The three values come from the 'Versions' parameter group; an empty message
                    // means nothing is pending and no prompt is shown.
                    string message = Service.GetParametre(ParamName.VersionMessage, "");
                    string niveau = Service.GetParametre(ParamName.VersionNiveau, "");
                    string fichier = Service.GetParametre(ParamName.VersionNew, "");
                    if (!String.IsNullOrEmpty(message))
                    {
                        MessageBoxIcon icone;
                        // Levels 1, 2 and unknown values show an information icon, 3 a warning,
                        // and 4 and 0 an error.
                        switch (niveau)
                        {
                            case "1":
                                icone = MessageBoxIcon.Information;
                                break;
                            case "2":
                                icone = MessageBoxIcon.Information;
                                break;
                            case "3":
                                icone = MessageBoxIcon.Warning;
                                break;
                            case "4":
                                icone = MessageBoxIcon.Error;
                                break;
                            case "0":
                                icone = MessageBoxIcon.Error;
                                break;
                            default:
                                icone = MessageBoxIcon.Information;
                                break;
                        }
                        message = message + System.Environment.NewLine + "Cliquer sur OUI pour lancer la mise à jour." + System.Environment.NewLine + "La mise à jour ne sera effectif qu'après le redémarage de " + PlugIn;
                        if (MessageBox.Show(message, "Zenrevio Office", MessageBoxButtons.YesNo, icone) == DialogResult.Yes)
                        {
                            // On Yes the file named by VersionNew is started, and this call blocks
                            // until that process exits.
                            ProcessStartInfo psi = new ProcessStartInfo(fichier, "");
                            using (Process proc2 = Process.Start(psi))
                            {
                                proc2.WaitForExit();
                            }
                            // The pending update parameters are cleared only after the process has
                            // ended; answering No keeps them, so the prompt appears again on the
                            // next call.
                            Service.SetParametre(ParamName.VersionNew, "");
                            Service.SetParametre(ParamName.VersionMessage, "");
                            Service.SetParametre(ParamName.VersionNiveau, "");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void AffichePopupVersion(string plugin)
        {
            try
            {
                using (Parametres Service = new Parametres("Versions"))
                {
                    // The popup is suppressed when the user opted out, when it was already shown
                    // in Excel or Word, or when an update is already scheduled.
                    bool VersionNePlusAfficher = Service.GetBooleanParametre(ParamName.VersionNePlusAfficher, false);
                    VersionNePlusAfficher = VersionNePlusAfficher || Service.GetBooleanParametre(ParamName.VersionAfficherDansExcel, false);
                    VersionNePlusAfficher = VersionNePlusAfficher || Service.GetBooleanParametre(ParamName.VersionAfficherDansWord, false);
                    bool VersionMajProgrammee = Service.GetBooleanParametre(ParamName.VersionMajProgrammee, false);
                    if (!VersionNePlusAfficher)
                    {
                        if (!VersionMajProgrammee)
                        {
                            string message = Service.GetParametre(ParamName.VersionMessage, "");
                            string niveau = Service.GetParametre(ParamName.VersionNiveau, "");
                            string fichier = Service.GetParametre(ParamName.VersionNew, "");
                            if (!(String.IsNullOrEmpty(message)))
                            {
                                using (dlgVersion dlg = new dlgVersion())
                                {
                                    // Levels 1 and 2 show the OK icon, 3 the attention icon, and
                                    // any other value the alert icon.
                                    switch (niveau)
                                    {
                                        case "1":
                                            dlg.pbIcone.Image = Properties.Resources.ico_info_ok;
                                            break;
                                        case "2":
                                            dlg.pbIcone.Image = Properties.Resources.ico_info_ok;
                                            break;
                                        case "3":
                                            dlg.pbIcone.Image = Properties.Resources.ico_info_attention;
                                            break;
                                        default:
                                            dlg.pbIcone.Image = Properties.Resources.ico_info_alerte;
                                            break;
                                    }
                                    dlg.IsTSE = Service.GetBooleanParametre(ParamName.IsInstallTSE, false);

                                    dlg.lblMessage.Text = message;
                                    dlg.ShowDialog();
                                    // Accepting the update in the dialog only schedules it by
                                    // setting VersionMajProgrammee, which also stops later popups.
                                    if (dlg.MAJ)
                                    {
                                        Service.SetParametre(ParamName.VersionMajProgrammee, "true");
                                    }
                                    // The opt-out is read from the checkbox that matches the
                                    // install type, one for TSE and one for the other case.
                                    if (dlg.IsTSE)
                                    {
                                        Service.SetParametre(ParamName.VersionNePlusAfficher, dlg.chkNePlusAfficherTSE.Checked.ToString());
                                    }
                                    else
                                    {
                                        Service.SetParametre(ParamName.VersionNePlusAfficher, dlg.chkNePlusAfficher.Checked.ToString());
                                    }
                                }
                                // The popup is marked as shown in Word, or in Excel for any other
                                // plugin value; both flags feed the suppression test above, so
                                // later calls skip the popup.
                                if (plugin == "Word")
                                {
                                    Service.SetParametre(ParamName.VersionAfficherDansWord, "true");
                                }
                                else
                                {
                                    Service.SetParametre(ParamName.VersionAfficherDansExcel, "true");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the value after the label CodeRegroupement in the text of page PageNumber and
        /// returns it trimmed, or an empty string when the label is null or not found.
        /// </summary>
        public string ChercheCodeRegroupementDansPdf(ref PdfReader doc, string CodeRegroupement, int LngRef, int PageNumber, string Methode, string FileFullPath = "")
        {
            string temp = "";

            if (CodeRegroupement != null)
            {
                // Line breaks are removed so the label can match inside a single extracted line.
                CodeRegroupement = CodeRegroupement.Replace("\n", "").Replace("\r", "");

                // LocalOriginePDFPath names the temp file used in DecoupePdfReader, so it is
                // filled from FileFullPath when still empty.
                if (String.IsNullOrEmpty(this.LocalOriginePDFPath))
                {
                    this.LocalOriginePDFPath = FileFullPath;
                }
                // Labels that IsNull maps to "" or "Aucun" skip the search. A label starting with
                // 'zone' in any case is a zone definition like 'Zone(Left:Top:Height:Width)' and
                // is resolved by position, not by text.
                if (IsNull(CodeRegroupement, "") != "" && IsNull(CodeRegroupement, "") != "Aucun")
                    if (CodeRegroupement.ToLower().StartsWith("zone"))
                    {
                        temp = this.ChercheCodeRegroupementDansPdfParZone(ref doc, CodeRegroupement, PageNumber, Methode);
                    }
                    else
                    {
                        // The full A4 box makes DecoupePdfReader return the whole page's text.
                        string Pdf = DecoupePdfReader(ref doc, 0, 0, 210, 297, PageNumber, Methode, "CODE");
                        bool ChercheCodeBlock = false;
                        bool trouve = false;
                        // ChercheCodeBlock means the value sits on the line after the label. This
                        // holds when the label, ignoring spaces, ends a line in the extracted
                        // text, or when LngRef is -2.
                        if (Pdf.Replace(" ", "").Contains(CodeRegroupement.Replace(" ", "").TrimEnd() + "\n") || LngRef == -2)
                        {
                            ChercheCodeBlock = true;
                        }
                        // Splitting on both '\r' and '\n' can leave empty entries between them.
                        string[] Ligne = Pdf.Split('\r', '\n');
                        foreach (string ExtractedLine in Ligne)
                        {
                            // The first line containing the label enters this block, as does any
                            // line once trouve is set; the break at the end of the block means
                            // only one line is ever read.
                            if (ExtractedLine.Contains(CodeRegroupement) | trouve)
                            {
                                // In block mode the label line itself is skipped, and the next
                                // line is read from its start.
                                if (ChercheCodeBlock)
                                {
                                    trouve = true;
                                    ChercheCodeBlock = false;
                                    continue;
                                }
                                int I;
                                if (trouve)
                                {
                                    I = 0;
                                }
                                else
                                {
                                    I = ExtractedLine.IndexOf(CodeRegroupement);
                                }
                                // Apresligne holds the line from the label onward, so any text
                                // before the label is dropped.
                                string Apresligne = ExtractedLine.Substring(I);

                                // Example with line 'Ref client: 12345 ABC' and label 'Ref
                                // client:': LngRef 0 and -2 give '12345', -1 gives '12345 ABC',
                                // and 3 gives '123'.
                                switch (LngRef)
                                {
                                    case 0:
                                        {
                                            temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                                            break;
                                        }
                                    case -1:
                                        {
                                            if (Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ').Length > 1)
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0] + " " + Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[1];

                                            }
                                            else
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];

                                            }
                                            break;
                                        }
                                    case -2:
                                        {
                                            temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                                            break;
                                        }
                                    default:
                                        {
                                            // A positive LngRef is capped at the remaining text
                                            // length. A negative value other than -1 and -2 makes
                                            // Substring throw, which is swallowed and leaves the
                                            // result empty.
                                            LngRef = LngRef >= Apresligne.Replace(CodeRegroupement, "").Trim().Length ? Apresligne.Replace(CodeRegroupement, "").Trim().Length : LngRef;
                                            try
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Substring(0, LngRef);
                                            }
                                            catch (Exception)
                                            {
                                            }

                                            break;
                                        }
                                }
                                break;
                            }
                        }
                    }
            }
            return temp.Trim();
        }

        /// <summary>
        /// Same search as the ref overload, but this one opens FileFullPath itself, does nothing
        /// when the file does not exist, and closes the reader at the end. Unlike that overload, it
        /// does not strip line breaks from the label.
        /// </summary>
        public string ChercheCodeRegroupementDansPdf(string CodeRegroupement, int LngRef, int PageNumber, string Methode, string FileFullPath)
        {
            string temp = "";

            if (System.IO.File.Exists(FileFullPath))
            {

                iTextSharp.text.pdf.PdfReader doc = new iTextSharp.text.pdf.PdfReader(FileFullPath);
                if (String.IsNullOrEmpty(this.LocalOriginePDFPath))
                {
                    this.LocalOriginePDFPath = FileFullPath;
                }
                if (IsNull(CodeRegroupement, "") != "" && IsNull(CodeRegroupement, "") != "Aucun")
                    if (CodeRegroupement.ToLower().StartsWith("zone"))
                    {
                        temp = this.ChercheCodeRegroupementDansPdfParZone(ref doc, CodeRegroupement, PageNumber, Methode);
                    }
                    else
                    {
                        string Pdf = DecoupePdfReader(ref doc, 0, 0, 210, 297, PageNumber, Methode, "CODE");
                        bool ChercheCodeBlock = false;
                        bool trouve = false;
                        // As in the ref overload, a label that ends a line or LngRef -2 means the
                        // value is taken from the following line.
                        if (Pdf.Replace(" ", "").Contains(CodeRegroupement.Replace(" ", "").TrimEnd() + "\n") || LngRef == -2)
                        {
                            ChercheCodeBlock = true;
                        }
                        string[] Ligne = Pdf.Split('\r', '\n');
                        foreach (string ExtractedLine in Ligne)
                        {
                            if (ExtractedLine.Contains(CodeRegroupement) | trouve)
                            {
                                if (ChercheCodeBlock)
                                {
                                    trouve = true;
                                    ChercheCodeBlock = false;
                                    continue;
                                }
                                int I;
                                if (trouve)
                                {
                                    I = 0;
                                }
                                else
                                {
                                    I = ExtractedLine.IndexOf(CodeRegroupement);
                                }
                                string Apresligne = ExtractedLine.Substring(I);

                                switch (LngRef)
                                {
                                    case 0:
                                        {
                                            temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                                            break;
                                        }
                                    case -1:
                                        {
                                            if (Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ').Length > 1)
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0] + " " + Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[1];

                                            }
                                            else
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];

                                            }
                                            break;
                                        }
                                    case -2:
                                        {
                                            temp = Apresligne.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                                            break;
                                        }
                                    default:
                                        {
                                            LngRef = LngRef >= Apresligne.Replace(CodeRegroupement, "").Trim().Length ? Apresligne.Replace(CodeRegroupement, "").Trim().Length : LngRef;
                                            try
                                            {
                                                temp = Apresligne.Replace(CodeRegroupement, "").Trim().Substring(0, LngRef);
                                            }
                                            catch (Exception)
                                            {
                                            }

                                            break;
                                        }
                                }
                                break;
                            }
                        }
                    }
                // The reader is opened and closed within this call, so callers pass only a path.
                doc.Close();
                doc.Dispose();
            }
            return temp.Trim();
        }

        /// <summary>
        /// Reads the box from a label such as 'Zone adresse(100:40:50:100)' and returns the first
        /// line, or first tab-separated cell, of the text found there.
        /// </summary>
        public string ChercheCodeRegroupementDansPdfParZone(ref PdfReader doc, string Zone, int PageNumber, string Methode)
        {
            string temp = "";
            // DecodeZone is called once per coordinate; missing or non-numeric parts fall back to
            // 0, 0, 290 and 210 mm for left, top, height and width.
            string Left = FormatNumber(DecodeZone(Zone)[0], "0");
            string Top = FormatNumber(DecodeZone(Zone)[1], "0");
            string Height = FormatNumber(DecodeZone(Zone)[2], "290");
            string Width = FormatNumber(DecodeZone(Zone)[3], "210");
            // float.Parse uses the current culture, which is why FormatNumber has already
            // rewritten the separators to that culture's.
            string Pdf = DecoupePdfReader(ref doc, float.Parse(Left), float.Parse(Top), float.Parse(Width), float.Parse(Height), PageNumber, Methode, "CODE");
            // Trimming the whole text first keeps a leading blank line from becoming Ligne[0].
            string[] Ligne = Pdf.Trim().Split('\r', '\n', '\t');
            temp = Ligne[0].Trim();
            return temp.Trim();
        }

        public string[] DecodeZone(string Zone)
        {
            // Takes the text after the first '(', drops every ')' and splits on ':', so 'Zone
            // adresse(100:40:50:100)' gives ['100', '40', '50', '100']. A label without '(' makes
            // the [1] index throw.
            string temp = Zone.Split('(')[1].Replace(")", "");
            return temp.Split(':');
        }

        public string FormatNumber(string Number, string defaut)
        {
            // Both ',' and '.' become the current culture's currency decimal separator, so '12.5'
            // turns into '12,5' under a French culture. If the result fails IsNumeric, the default
            // is returned with the same rewrite.
            CultureInfo CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string decimalSeperator = CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            Number = Number.Replace(",", decimalSeperator).Replace(".", decimalSeperator);
            if (!IsNumeric(Number))
            {
                Number = defaut.Replace(",", decimalSeperator).Replace(".", decimalSeperator);
            }
            return Number;
        }

        public string EncodeZone(string TypeZone, string Left, string Top, string Height, string Width)
        {
            // Only for 'Zone adresse' are empty parts filled with 100, 40, 50 and 100 mm; other
            // types keep them empty, and FormatNumber later replaces them with its defaults.
            if (TypeZone == "Zone adresse")
            {
                Left = String.IsNullOrEmpty(Left) ? "100" : Left;
                Top = String.IsNullOrEmpty(Top) ? "40" : Top;
                Height = String.IsNullOrEmpty(Height) ? "50" : Height;
                Width = String.IsNullOrEmpty(Width) ? "100" : Width;
            }
            // The Left:Top:Height:Width order matches the indexes that
            // ChercheCodeRegroupementDansPdfParZone reads after DecodeZone.
            return TypeZone + "(" + Left + ":" + Top + ":" + Height + ":" + Width + ")";
        }
    }
}
