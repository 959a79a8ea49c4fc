// Plain stand-in for Office/VSTO (stubs/Office, named in the README): the PDF work behind Excel's
// and Word's ExportAsFixedFormat and the Word document stood in by a PDF, done with the LGPL
// iTextSharp port.
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace OfficeStandIn
{
    internal static class Pdf
    {
        /// <summary>An A4 PDF holding one paragraph per line.</summary>
        internal static void WriteLines(string path, IEnumerable<string> lines)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (string line in lines)
                    document.Add(new Paragraph(line.Length == 0 ? " " : line));
                document.Close();
            }
        }

        internal static int PageCount(string path) => new PdfReader(File.ReadAllBytes(path)).NumberOfPages;

        /// <summary>Height in points of the first page.</summary>
        internal static float FirstPageHeight(string path) => new PdfReader(File.ReadAllBytes(path)).GetPageSizeWithRotation(1).Height;

        /// <summary>Writes pages first..last of the source PDF to the target.</summary>
        internal static void CopyPages(string source, int first, int last, string target)
        {
            var reader = new PdfReader(File.ReadAllBytes(source));
            reader.SelectPages(first + "-" + last);
            using (var stream = new FileStream(target, FileMode.Create))
                new PdfStamper(reader, stream).Close();
        }
    }
}
