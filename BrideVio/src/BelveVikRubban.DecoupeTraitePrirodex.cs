/*
 * Cuts each page of a PDF into three horizontal bands of a 210 × 297 mm page, writes each band as
 * its own PDF, and reads a code from each band's text. A band is queued in ListeInfo only when a
 * code was found; otherwise its file is deleted. DecoupeTraitePrirodexNew does this in one pass
 * per page: it reads codes from text regions of the source page, then writes each band on a page
 * whose page box frames that band. DecoupeTraitePrirodex runs extractpartOfPdf,
 * DecoupeTraitePrirodexTraitement1 and DecoupeTraitePrirodexTraitement2 in that order, because
 * each step opens files in the destination folder that the step before left there. Both routes
 * share the dll field, grow the caller's ref array by one element per kept band, and give each
 * entry appended in one call the same order value, Ordre + 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.util;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using ZALLELOR.MOFDll;
using Path = System.IO.Path;


namespace BrideVio
{
    public partial class BelveVikRubban
    {
        //##############################################################################################################################
        //'Découpe des pages en 3 pdf
        private void DecoupeTraitePrirodexNew(string Fichier, string PathPDFDestination, ref ZALLELOR.ClassLibrary.InfoEnvoi[] ListeInfo, int Ordre)
        {

            string TmpFile = "";
            string MyFile = "";
            float xmin = 0;
            float ymin = 0;
            float width = 0;
            float heigth = 0;            

            int NmbElem = 0;


            // Ordre is passed by value, so this increment stays local. Every entry this call
            // appends carries the caller's value plus one: a caller passing 4 gets 5 on all bands
            // of all pages.
            Ordre = Ordre + 1;

            // One reader serves the whole loop, because each band of each page is both searched
            // and imported from it. It is closed only after the last page.
            PdfReader reader = new PdfReader(Fichier);

            // PdfReader numbers pages from 1, hence the inclusive upper bound.
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                //##########################################################################################################################
                TmpFile = Path.GetFileName(Fichier).Replace(".pdf", "") + "-" + i.ToString() + "-1.pdf";
                // Files are named <source name>-<page>-<band>.pdf, so the top band of page 2 of
                // "Lot.pdf" becomes "Lot-2-1.pdf". Replace removes every lower-case ".pdf" in the
                // name, not only the extension. The folder comes from PathPDFDestination's
                // directory, joined with a backslash.
                MyFile = Path.GetDirectoryName(PathPDFDestination) + "\\" + TmpFile;

                // The three search strips use RectangleJ origin-plus-size values, so each reads a
                // 99 mm strip: 198–297, 99–198 and 0–99 mm above the bottom edge.
                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(198);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(99);

                // An empty result here later decides that the top band file is deleted instead of
                // queued. All three codes are read before any band file is written.
                string CodeRegroupement1 = ChercheNumPieceDansTraiteParNomFichier(xmin, ymin, width, heigth, i, ref reader, ref  dll);

                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(99);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(99);

                string CodeRegroupement2 = ChercheNumPieceDansTraiteParNomFichier(xmin, ymin, width, heigth, i, ref reader, ref  dll);


                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(99);

                string CodeRegroupement3 = ChercheNumPieceDansTraiteParNomFichier(xmin, ymin, width, heigth, i, ref reader, ref  dll);

                //'##########################################################################################################################
                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                // From here the four values are the corners of an iTextSharp.text.Rectangle (llx,
                // lly, urx, ury), not origin and size. 198 and 297 mm frame the top 99 mm of the
                // page, matching the first search strip.
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(198);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(297);

                // The new document's page box is exactly this band. The whole imported page is
                // placed at 0,0 and keeps its own coordinates, so only the part lying between 198
                // and 297 mm falls on the output page.
                var document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(xmin, ymin, width, heigth));
                // FileMode.Create truncates any existing file of the same name, such as one left
                // by an earlier run on the same source.
                var stream = new System.IO.FileStream(MyFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                var pdfWriter = PdfWriter.GetInstance(document, stream);


                document.Open();
                PdfContentByte cb = pdfWriter.DirectContent;
                // The same source page is imported once per band. Each of the three files carries
                // the full page content behind a smaller page box.
                var page = pdfWriter.GetImportedPage(reader, i);
                cb.AddTemplate(page, 0, 0);
                pdfWriter.Flush();
                // Closing the document finishes the file. The handle must be released before
                // File.Delete below can remove a band that had no code.
                document.Close();
                stream.Close();
                pdfWriter.Close();

                //'Ajouter page à la liste
                ZALLELOR.ClassLibrary.InfoEnvoi DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                // The current length is also the index of the new slot. Array.Resize copies into a
                // new array and reassigns the ref, so the caller sees the longer array. With 2
                // entries before, the new entry lands at index 2.
                NmbElem = ListeInfo.Length;
                DataInfoEnvoi.FullPathPdf = MyFile;
                DataInfoEnvoi.AvecSautDePage = false;
                DataInfoEnvoi.NumPage = 1;
                DataInfoEnvoi.CodeRegroupement = CodeRegroupement1;
                DataInfoEnvoi.RefInterne = "traite";
                DataInfoEnvoi.Ordre = Ordre;
                DataInfoEnvoi.NbPages = 1;
                // A null or empty code means the marker line was not found in that strip. The file
                // just written is then removed and nothing is queued.
                if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                {
                    Array.Resize(ref ListeInfo, NmbElem + 1);
                    ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                }
                else
                {
                    System.IO.File.Delete(MyFile);    
                }
                DataInfoEnvoi = null;
                //##########################################################################################################################
                //'##########################################################################################################################
                TmpFile = Path.GetFileName(Fichier).Replace(".pdf", "") + "-" + i.ToString() + "-2.pdf";
                MyFile = Path.GetDirectoryName(PathPDFDestination) + "\\" + TmpFile;

                // This export rectangle runs from 99 to 207 mm, 108 mm tall. It also includes 9 mm
                // above the 99–198 mm strip that CodeRegroupement2 was read from.
                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(99);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(207);

                document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(xmin, ymin, width, heigth));
                stream = new System.IO.FileStream(MyFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pdfWriter = PdfWriter.GetInstance(document, stream);


                document.Open();
                cb = pdfWriter.DirectContent;
                page = pdfWriter.GetImportedPage(reader, i);
                cb.AddTemplate(page, 0, 0);
                pdfWriter.Flush();
                document.Close();
                stream.Close();
                pdfWriter.Close();

                DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                NmbElem = ListeInfo.Length;
                DataInfoEnvoi.FullPathPdf = MyFile;
                DataInfoEnvoi.AvecSautDePage = false;
                DataInfoEnvoi.NumPage = 1;
                // The middle code comes from the 99–198 mm search strip read at the top of this
                // page's iteration.
                DataInfoEnvoi.CodeRegroupement = CodeRegroupement2;
                DataInfoEnvoi.RefInterne = "traite";
                DataInfoEnvoi.Ordre = Ordre;
                DataInfoEnvoi.NbPages = 1;
                if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                {
                    Array.Resize(ref ListeInfo, NmbElem + 1);
                    ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                }
                else
                {
                    System.IO.File.Delete(MyFile);
                }
                DataInfoEnvoi = null;
                //'##########################################################################################################################
                //'##########################################################################################################################
                TmpFile = Path.GetFileName(Fichier).Replace(".pdf", "") + "-" + i.ToString() + "-3.pdf";
                MyFile = Path.GetDirectoryName(PathPDFDestination) + "\\" + TmpFile;

                // Bottom band, 0–99 mm, the same area as the third search strip.
                xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                ymin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                heigth = iTextSharp.text.Utilities.MillimetersToPoints(99);

                document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(xmin, ymin, width, heigth));
                stream = new System.IO.FileStream(MyFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pdfWriter = PdfWriter.GetInstance(document, stream);


                document.Open();
                cb = pdfWriter.DirectContent;
                page = pdfWriter.GetImportedPage(reader, i);
                cb.AddTemplate(page, 0, 0);
                pdfWriter.Flush();
                document.Close();
                stream.Close();
                pdfWriter.Close();

                DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                NmbElem = ListeInfo.Length;
                DataInfoEnvoi.FullPathPdf = MyFile;
                DataInfoEnvoi.AvecSautDePage = false;
                DataInfoEnvoi.NumPage = 1;
                DataInfoEnvoi.CodeRegroupement = CodeRegroupement3;
                DataInfoEnvoi.RefInterne = "traite";
                DataInfoEnvoi.Ordre = Ordre;
                DataInfoEnvoi.NbPages = 1;
                if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                {
                    Array.Resize(ref ListeInfo, NmbElem + 1);
                    ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                }
                else
                {
                    System.IO.File.Delete(MyFile);
                }
                DataInfoEnvoi = null;
            }

            reader.Close();
            reader.Dispose();
        }
        //##############################################################################################################################
       

        private iTextSharp.text.Rectangle getOutputPageSize(iTextSharp.text.Rectangle pageSize, PdfReader reader, int page)
        {            
            // TextMarginFinder records the bounds of each text chunk rendered on the page. The
            // resulting rectangle is the smallest box that holds all text on that page, in points.
            var strategy = new iTextSharp.text.pdf.parser.PdfReaderContentParser(reader).ProcessContent(page, new iTextSharp.text.pdf.parser.TextMarginFinder()) as iTextSharp.text.pdf.parser.TextMarginFinder;
            // GetLlx/GetLly/GetUrx/GetUry map directly onto the Rectangle corner constructor, so
            // no width or height arithmetic is needed.
            return new iTextSharp.text.Rectangle(strategy.GetLlx(), strategy.GetLly(), strategy.GetUrx(), strategy.GetUry());            
        }
    

          //'##############################################################################################################################
        private void extractpartOfPdf(string Fichier, string PathPDFDestination)
        {

            // This is the same <name>_copie.pdf path that DecoupeTraitePrirodexTraitement1 writes
            // and deletes. When run through DecoupeTraitePrirodex, this file does not survive the
            // chain.
            string TmpFile = Path.GetFileName(Fichier).Replace(".pdf", "") + "_copie.pdf";
            string MyFile = Path.GetDirectoryName(PathPDFDestination) + "\\" + TmpFile;

            // The true argument to RandomAccessFileOrArray loads the whole file into memory before
            // parsing.
            PdfReader readertmp = new iTextSharp.text.pdf.PdfReader(new RandomAccessFileOrArray(Fichier, true), null);
            // These values are Rectangle corners: (0, 207 mm) to (210 mm, 297 mm), the top 90 mm
            // of the page.
            float xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
            float ymin = iTextSharp.text.Utilities.MillimetersToPoints(207);
            float width = iTextSharp.text.Utilities.MillimetersToPoints(210);
            float heigth = iTextSharp.text.Utilities.MillimetersToPoints(297);

            var region = new iTextSharp.text.Rectangle(xmin, ymin, width, heigth);
            var filter = new iTextSharp.text.pdf.parser.RegionTextRenderFilter(region);
            // Only text whose rendering falls inside the region reaches
            // LocationTextExtractionStrategy, which orders the kept chunks by position into lines.
            iTextSharp.text.pdf.parser.ITextExtractionStrategy textExtractionStrategy = new iTextSharp.text.pdf.parser.FilteredTextRenderListener(new iTextSharp.text.pdf.parser.LocationTextExtractionStrategy(), filter);
            // Only page 1 is read here; later pages of Fichier play no part in this method.
            string text = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(readertmp, 1, textExtractionStrategy);

            // FileShare.None blocks other opens of the file while this text-only document is
            // written.
            var fs = new System.IO.FileStream(MyFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            var doc = new iTextSharp.text.Document();
            iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fs);

            doc.Open();
            // The band's text becomes one plain paragraph in the default font; its position and
            // original fonts are not kept.
            doc.Add(new iTextSharp.text.Paragraph(text));
            doc.Close();

            readertmp.Close();
            readertmp.Dispose();


            ////'##########################################################################################################################
            //'##########################################################################################################################
            string SourcePdfPath = Fichier;
            // OutputPdfPath is the same file as MyFile, and FileMode.Create below truncates it.
            // The paragraph document written above is replaced by the page-band version.
            string OutputPdfPath = MyFile;
            
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(SourcePdfPath);

            xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
            ymin = iTextSharp.text.Utilities.MillimetersToPoints(207);
            width = iTextSharp.text.Utilities.MillimetersToPoints(210);
            heigth = iTextSharp.text.Utilities.MillimetersToPoints(297);

            // The page box is the same 207–297 mm band. Importing page 1 at 0,0 leaves only that
            // band on the output page.
            var document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(xmin, ymin, width, heigth));
            var stream = new System.IO.FileStream(OutputPdfPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            var pdfWriter = PdfWriter.GetInstance(document, stream);


            document.Open();
            PdfContentByte cb = pdfWriter.DirectContent;
            // Only page 1 is imported, so the output has one page however many pages Fichier has.
            var page = pdfWriter.GetImportedPage(reader, 1);
            cb.AddTemplate(page, 0, 0);
            document.Close();
            stream.Close();
            pdfWriter.Close();
            reader.Close();

            return;
            //'##########################################################################################################################
        }
        //'##############################################################################################################################
        

        //'##############################################################################################################################
        private void DecoupeTraitePrirodexTraitement1(string Fichier, string PathPDFDestination)
        {
            // This intermediate copy in the destination folder is shared by the three cropping
            // passes below and deleted once all three are done.
            string TmpFile = Path.GetFileName(Fichier).Replace(".pdf", "") + "_copie.pdf";
            string MyFile = Path.GetDirectoryName(PathPDFDestination) + "\\" + TmpFile;
        
            PdfReader readertmp = new iTextSharp.text.pdf.PdfReader(new RandomAccessFileOrArray(Fichier, true), null);
            // Each pass below opens MyFile, so the copy of pages 1 to NumberOfPages must exist on
            // disk after this call.
            dll.ExtractPages(ref readertmp, MyFile, 1, readertmp.NumberOfPages);
            // The temporary reader is released before the copy is reopened three times below.
            readertmp.Close();
            readertmp.Dispose();

            //'##########################################################################################################################
            //'##########################################################################################################################
            using (iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(new RandomAccessFileOrArray(MyFile, true), null))
            {
                string NomPdfSortie = "";
                int NombreDePages = reader.NumberOfPages;


                NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-1.pdf";
                // Output <name>-1.pdf holds every page of the copy, each cropped to the top band.
                var stream = new System.IO.FileStream(Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                // iTextSharp refuses to stamp a reader that a stamper has already used. That is
                // why each band opens MyFile again with a fresh reader instead of sharing one.
                var stamper = new PdfStamper(reader, stream);
                float xmin = 0;
                float ymin = 0;
                float width = 0;
                float heigth = 0;
                iTextSharp.text.Rectangle rootPageRect = null;
                PdfDictionary page = null;

                for (int i = 1; i <= NombreDePages; i++)
                {
                    // Corners (0, 207 mm)–(210 mm, 297 mm) give the top 90 mm. The values do not
                    // depend on i, so every page gets the same crop.
                    xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                    ymin = iTextSharp.text.Utilities.MillimetersToPoints(207);
                    width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                    heigth = iTextSharp.text.Utilities.MillimetersToPoints(297);

                    rootPageRect = new iTextSharp.text.Rectangle(xmin, ymin, width, heigth);
                    page = reader.GetPageN(i);
                    // Only the CropBox is replaced, as [llx lly urx ury] in points. The MediaBox
                    // and page content stay whole, so viewers show the band while the rest of the
                    // page remains in the file.
                    page.Put(iTextSharp.text.pdf.PdfName.Cropbox, new iTextSharp.text.pdf.PdfArray(new float[] { rootPageRect.GetLeft(0), rootPageRect.GetBottom(0), rootPageRect.GetRight(0), rootPageRect.GetTop(0) }));
                    // MarkUsed flags the edited page dictionary for the stamper to write out.
                    stamper.MarkUsed(page);
                }
                // Closing the stamper completes <name>-1.pdf, which
                // DecoupeTraitePrirodexTraitement2 opens later.
                stamper.Close();
                stamper.Dispose();
                stream.Close();
                stream.Dispose();
                reader.Close();
                reader.Dispose();    
            }


            //####################
            using (PdfReader reader = new iTextSharp.text.pdf.PdfReader(new RandomAccessFileOrArray(MyFile, true), null))
            {
                string NomPdfSortie = "";
                int NombreDePages = reader.NumberOfPages;


                // Output <name>-2.pdf: same page count as the copy, each page cropped to the
                // middle band.
                NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-2.pdf";
                var stream = new System.IO.FileStream(Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                var stamper = new PdfStamper(reader, stream);
                float xmin = 0;
                float ymin = 0;
                float width = 0;
                float heigth = 0;
                iTextSharp.text.Rectangle rootPageRect = null;
                PdfDictionary page = null;
                for (int i = 1; i <= NombreDePages; i++)
                {
                    xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                    // The middle band runs from 99 to 207 mm, 108 mm tall. It meets the top band
                    // at 207 mm without overlap.
                    ymin = iTextSharp.text.Utilities.MillimetersToPoints(99);
                    width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                    heigth = iTextSharp.text.Utilities.MillimetersToPoints(207);

                    rootPageRect = new iTextSharp.text.Rectangle(xmin, ymin, width, heigth);
                    page = reader.GetPageN(i);
                    page.Put(iTextSharp.text.pdf.PdfName.Cropbox, new iTextSharp.text.pdf.PdfArray(new float[] { rootPageRect.GetLeft(0), rootPageRect.GetBottom(0), rootPageRect.GetRight(0), rootPageRect.GetTop(0) }));
                    stamper.MarkUsed(page);
                }
                stamper.Close();
                stamper.Dispose();
                stream.Close();
                stream.Dispose();
                reader.Close();
                reader.Dispose(); 
            }


            //####################

            using (iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(new RandomAccessFileOrArray(MyFile, true), null))
            {
                string NomPdfSortie = "";
                int NombreDePages = reader.NumberOfPages;

                // Output <name>-3.pdf: same page count, each page cropped to the bottom band.
                NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-3.pdf";
                var stream = new System.IO.FileStream(Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                var stamper = new PdfStamper(reader, stream);
                float xmin = 0;
                float ymin = 0;
                float width = 0;
                float heigth = 0;
                iTextSharp.text.Rectangle rootPageRect = null;
                PdfDictionary page = null;

                for (int i = 1; i <= NombreDePages; i++)
                {
                    xmin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                    // The bottom band runs from 0 to 99 mm. The three crops tile the full 297 mm
                    // with no gap: 0–99, 99–207 and 207–297.
                    ymin = iTextSharp.text.Utilities.MillimetersToPoints(0);
                    width = iTextSharp.text.Utilities.MillimetersToPoints(210);
                    heigth = iTextSharp.text.Utilities.MillimetersToPoints(99);

                    rootPageRect = new iTextSharp.text.Rectangle(xmin, ymin, width, heigth);
                    page = reader.GetPageN(i);
                    page.Put(iTextSharp.text.pdf.PdfName.Cropbox, new iTextSharp.text.pdf.PdfArray(new float[] { rootPageRect.GetLeft(0), rootPageRect.GetBottom(0), rootPageRect.GetRight(0), rootPageRect.GetTop(0) }));
                    stamper.MarkUsed(page);
                }
                stamper.Close();
                stamper.Dispose();
                stream.Close();
                stream.Dispose();
                reader.Close();
                reader.Dispose();    
            }


            // This runs only after all three readers are closed. Only the three cropped files
            // remain, as input for DecoupeTraitePrirodexTraitement2.
            System.IO.File.Delete(MyFile);

            

            //'##########################################################################################################################            
        }
        //'##############################################################################################################################
        
        //'##############################################################################################################################
        private void DecoupeTraitePrirodexTraitement2(string Fichier, string PathPDFDestination, ref ZALLELOR.ClassLibrary.InfoEnvoi[] ListeInfo, int Ordre)
        {
            //'##########################################################################################################################

            int NmbElem = 0;
            
            string NomPdfSortie = "";
            string Pdf_court = "";
            string PdfSource = "";
            PdfReader Pdf_Source;
            PdfReader Petit_Pdf;

            // Ordre is passed by value, so every entry queued here, across all three band files,
            // gets the caller's value plus one.
            Ordre = Ordre + 1;
            
            // Reads the "-1", "-2" and "-3" files that DecoupeTraitePrirodexTraitement1 wrote to the
            // same folder under the same naming. If one is missing, opening it fails.
            NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-1.pdf";
            PdfSource = Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie;
            //'##########################################################################################################################
            using (Pdf_Source = new PdfReader(new RandomAccessFileOrArray(PdfSource, true), null))
            {
                // Each band file has as many pages as the original, so each page here is one slip.
                int Pages_TOT = Pdf_Source.NumberOfPages;
                // Queue order here is all top slips of every page, then all middle slips, then all
                // bottom slips. DecoupeTraitePrirodexNew orders page by page instead.
                for (int Pages = 1; Pages <= Pages_TOT; Pages++)
                {
                    // Page 4 of "Lot-1.pdf" is written as "Lot-1-4.pdf": band number first, then
                    // page. DecoupeTraitePrirodexNew uses the reverse, "Lot-4-1.pdf".
                    Pdf_court = Path.GetFileName(PdfSource).Replace(".pdf", "") + "-" + Pages.ToString() + ".pdf";
                    NomPdfSortie = Path.GetDirectoryName(PathPDFDestination) + "\\" + Pdf_court;
                    // Pdf_Source is used again for the next page after this call, so the loop
                    // depends on the call leaving it usable.
                    dll.ExtractPages(ref Pdf_Source, NomPdfSortie, Pages, Pages);

                    // The code search reads this one-page file rather than the whole band file, so
                    // each slip gets its own code.
                    using (Petit_Pdf = new PdfReader(new RandomAccessFileOrArray(NomPdfSortie, true), null))
                    {
                        //Ajouter page à la liste
                        ZALLELOR.ClassLibrary.InfoEnvoi DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                        NmbElem = ListeInfo.Length;
                        DataInfoEnvoi.FullPathPdf = NomPdfSortie;
                        DataInfoEnvoi.AvecSautDePage = false;
                        DataInfoEnvoi.NumPage = 1;
                        // An empty result means the marker line was not found, and the slip file
                        // is deleted below.
                        DataInfoEnvoi.CodeRegroupement = ChercheNumPieceDansTraite(ref Petit_Pdf, ref dll);
                        DataInfoEnvoi.RefInterne = "traite";
                        DataInfoEnvoi.Ordre = Ordre;
                        DataInfoEnvoi.NbPages = 1;

                        // The slip reader is closed first so the file is not held open when
                        // File.Delete below runs.
                        Petit_Pdf.Close();
                        Petit_Pdf.Dispose();
                        if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                        {
                            Array.Resize(ref ListeInfo, NmbElem + 1);
                            ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                        }
                        else
                        {
                            System.IO.File.Delete(NomPdfSortie);
                        }
                        DataInfoEnvoi = null;
                    }
            
                }

                // After the last slip, the whole band file is removed; only the per-page files
                // that had a code remain.
                Pdf_Source.Close();
                Pdf_Source.Dispose();
                System.IO.File.Delete(PdfSource);
            }

            //'##########################################################################################################################          
            NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-2.pdf";
            // The second band file is processed only after every slip of the first. Its slips are
            // named <name>-2-<page>.pdf.
            PdfSource = Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie;
            //'##########################################################################################################################
            using (Pdf_Source = new PdfReader(new RandomAccessFileOrArray(PdfSource, true), null))
            {
                int Pages_TOT = Pdf_Source.NumberOfPages;
                for (int Pages = 1; Pages <= Pages_TOT; Pages++)
                {
                    Pdf_court = Path.GetFileName(PdfSource).Replace(".pdf", "") + "-" + Pages.ToString() + ".pdf";
                    NomPdfSortie = Path.GetDirectoryName(PathPDFDestination) + "\\" + Pdf_court;
                    dll.ExtractPages(ref Pdf_Source, NomPdfSortie, Pages, Pages);
                    // This reader is opened by path without a using block, so only the explicit
                    // Close and Dispose below release it before the possible delete.
                    Petit_Pdf = new iTextSharp.text.pdf.PdfReader(NomPdfSortie);
                    ZALLELOR.ClassLibrary.InfoEnvoi DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                    NmbElem = ListeInfo.Length;
                    DataInfoEnvoi.FullPathPdf = NomPdfSortie;
                    DataInfoEnvoi.AvecSautDePage = false;
                    DataInfoEnvoi.NumPage = 1;
                    DataInfoEnvoi.CodeRegroupement = ChercheNumPieceDansTraite(ref Petit_Pdf, ref dll);
                    DataInfoEnvoi.RefInterne = "traite";
                    DataInfoEnvoi.Ordre = Ordre;
                    DataInfoEnvoi.NbPages = 1;

                    Petit_Pdf.Close();
                    Petit_Pdf.Dispose();
                    if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                    {
                        Array.Resize(ref ListeInfo, NmbElem + 1);
                        ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                    }
                    else
                    {
                        System.IO.File.Delete(NomPdfSortie);
                    }
                    DataInfoEnvoi = null;
                }

                Pdf_Source.Close();
                Pdf_Source.Dispose();
                System.IO.File.Delete(PdfSource);
            }
            //'##########################################################################################################################
            NomPdfSortie = Path.GetFileName(Fichier).Replace(".pdf", "") + "-3.pdf";
            // The third band file is processed last, so bottom slips come after all top and middle
            // slips in ListeInfo.
            PdfSource = Path.GetDirectoryName(PathPDFDestination) + "\\" + NomPdfSortie;
            //'##########################################################################################################################
            using (Pdf_Source = new PdfReader(new RandomAccessFileOrArray(PdfSource, true), null))
            {
                int Pages_TOT = Pdf_Source.NumberOfPages;
                for (int Pages = 1; Pages <= (Pages_TOT); Pages++)
                {
                    Pdf_court = Path.GetFileName(PdfSource).Replace(".pdf", "") + "-" + Pages.ToString() + ".pdf";
                    NomPdfSortie = Path.GetDirectoryName(PathPDFDestination) + "\\" + Pdf_court;
                    dll.ExtractPages(ref Pdf_Source, NomPdfSortie, Pages, Pages);
                    Petit_Pdf = new iTextSharp.text.pdf.PdfReader(NomPdfSortie);
                    ZALLELOR.ClassLibrary.InfoEnvoi DataInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();


                    NmbElem = ListeInfo.Length;
                    DataInfoEnvoi.FullPathPdf = NomPdfSortie;
                    DataInfoEnvoi.AvecSautDePage = false;
                    DataInfoEnvoi.NumPage = 1;
                    DataInfoEnvoi.CodeRegroupement = ChercheNumPieceDansTraite(ref Petit_Pdf, ref dll);
                    DataInfoEnvoi.RefInterne = "traite";
                    DataInfoEnvoi.Ordre = Ordre;
                    DataInfoEnvoi.NbPages = 1;

                    Petit_Pdf.Close();
                    Petit_Pdf.Dispose();
                    if (DataInfoEnvoi.CodeRegroupement != null && DataInfoEnvoi.CodeRegroupement != "")
                    {
                        Array.Resize(ref ListeInfo, NmbElem + 1);
                        ListeInfo.SetValue(DataInfoEnvoi, NmbElem);
                    }
                    else
                    {
                        System.IO.File.Delete(NomPdfSortie);
                    }
                    DataInfoEnvoi = null;
                }
                Pdf_Source.Close();
                Pdf_Source.Dispose();
                System.IO.File.Delete(PdfSource);
            }
            //'##########################################################################################################################            
        }
        //'##############################################################################################################################


        //'##############################################################################################################################
        private void DecoupeTraitePrirodex(string Fichier, string PathPDFDestination, ref ZALLELOR.ClassLibrary.InfoEnvoi[] ListeInfo, int Ordre)
        {
            //'##########################################################################################################################
            extractpartOfPdf(Fichier, PathPDFDestination);
            //'##########################################################################################################################
            DecoupeTraitePrirodexTraitement1(Fichier, PathPDFDestination);
            //'##########################################################################################################################
            DecoupeTraitePrirodexTraitement2(Fichier, PathPDFDestination, ref ListeInfo, Ordre);
            //'##########################################################################################################################
        }
        //'##############################################################################################################
        //'##############################################################################################################################


        public string ChercheNumPieceDansTraite(ref PdfReader doc, ref DalleTro.DalleTro dll)
        {
            // Retour stays empty unless the marker line is found. Callers treat empty as "no code"
            // and delete the slip file.
            string Retour = "";
            string FullTexte = "";
            // The text comes from dll.DecoupePdfReader over 0, 0, 210, 297 on page 1, with a
            // method value looked up in _ParamDllActif. The parsing below relies only on lines
            // separated by CR and/or LF.
            FullTexte = dll.DecoupePdfReader(ref doc, 0, 0, 210, 297, 1, _ParamDllActif.GetParametre(ParamName.Methode, "", false), "CODE");

            char[] Separator = new char[] { '\r', '\n' };
            // Splitting on single characters keeps empty entries, so a "\r\n" pair yields an extra
            // empty element: "a\r\nb" gives ["a", "", "b"]. The fixed index 7 below counts those
            // empties.
            string[] MyData = FullTexte.Split(Separator);
            for (int i = 0; i < (MyData.Count()); i++)
            {
                // The match ignores case and surrounding spaces but must be the whole line; extra
                // text on the same line prevents a match.
                if (MyData[i].Trim().ToLower() == "prirodex brimelin")
                {
                    // The code is read from element 7 of the whole split, not from a position
                    // relative to the marker. Fewer than 8 elements, or no '/' in that element,
                    // makes the indexing throw IndexOutOfRangeException.
                    string[] CODE = MyData[7].Trim().Split(new char[] { '/' });
                    // The two parts are swapped around a pipe: "A12 / 345" becomes "345|A12". With
                    // more than one '/', parts after the second are dropped.
                    Retour = CODE[1].Trim() + "|" + CODE[0].Trim();
                    break;
                }
            }
            //'##########################################################################################################################
            return Retour;
        }

        /// <summary>
        /// This method uses the same marker and element-7 parsing as ChercheNumPieceDansTraite. The
        /// text, however, is read directly with iTextSharp from one region of one page of an
        /// already open reader, so DecoupeTraitePrirodexNew can search each band before writing any
        /// file. doc is passed by ref but not reassigned.
        /// </summary>
        public string ChercheNumPieceDansTraiteParNomFichier(float distanceInPixelsFromLeft, float distanceInPixelsFromBottom, float width, float height, int pageNumber, ref PdfReader doc, ref DalleTro.DalleTro dll)
        {
            string Retour = "";
            string FullTexte = "";

            // Callers pass PDF points, already converted from millimetres. RectangleJ takes an
            // origin plus a width and height, so (0, 198 mm, 210 mm, 99 mm) covers the band from
            // 198 to 297 mm. The page Rectangle in DecoupeTraitePrirodexNew takes two corners
            // instead.
            RectangleJ region = new RectangleJ(distanceInPixelsFromLeft, distanceInPixelsFromBottom, width, height);
            // FilteredTextRenderListener takes an array of filters and keeps only chunks that
            // every filter allows; here there is just the region filter.
            RenderFilter[] filter = new RenderFilter[1];
            filter[0] = new RegionTextRenderFilter(region);
            ITextExtractionStrategy textExtractionStrategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), filter);
            // Only chunks rendered inside the region are kept; LocationTextExtractionStrategy then
            // orders them top to bottom into lines.
            FullTexte = PdfTextExtractor.GetTextFromPage(doc, pageNumber, textExtractionStrategy);
            // The string is encoded in Encoding.Default, those bytes are converted to UTF-8, and
            // the result is decoded as UTF-8. The text comes back unchanged except for characters
            // the default code page cannot represent, which come back replaced. Where
            // Encoding.Default is UTF-8, as on .NET Core, nothing changes.
            FullTexte = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(FullTexte)));

            char[] Separator = new char[] { '\r', '\n' };
            // Splitting on both characters handles "\n" and "\r\n" endings, but a "\r\n" pair
            // leaves an empty element between lines, which shifts what the fixed index 7 points
            // to.
            string[] MyData = FullTexte.Split(Separator);

            for (int i = 0; i < (MyData.Count()); i++)
            {
                // The marker must be the whole trimmed line, compared in lower case, so "PRIRODEX
                // BRIMELIN" matches but a line with extra words does not.
                if (MyData[i].Trim().ToLower() == "prirodex brimelin")
                {
                    // Index 7 counts from the start of this region's text, so the code must be on
                    // the eighth line within the band, not within the page. A shorter band, or no
                    // '/', throws IndexOutOfRangeException.
                    string[] CODE = MyData[7].Trim().Split(new char[] { '/' });
                    // As in ChercheNumPieceDansTraite, "A12 / 345" becomes "345|A12".
                    // DecoupeTraitePrirodexNew stores this value as the band's CodeRegroupement.
                    Retour = CODE[1].Trim() + "|" + CODE[0].Trim();
                    break;
                }
            }
            //'##########################################################################################################################
            return Retour;
        }

        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
        //##############################################################################################################################
    }
}
