// Plain stand-in for Office/VSTO (stubs/Office, named in the README): the PDF work behind Excel's
// and Word's ExportAsFixedFormat and the Word document stood in by a PDF (its custom properties in
// the PDF's document information), done with the LGPL iTextSharp port.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.util;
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

        /// <summary>The document information entries other than the standard ones.</summary>
        internal static IEnumerable<KeyValuePair<string, string>> Properties(string path)
            => new PdfReader(File.ReadAllBytes(path)).Info.Where(entry => !Standard.Contains(entry.Key)).ToList();

        /// <summary>Rewrites the PDF with these entries in place of its former non-standard ones.</summary>
        internal static void WriteProperties(string path, IDictionary<string, string> properties)
        {
            var reader = new PdfReader(File.ReadAllBytes(path));
            var info = new NullValueDictionary<string, string>();
            foreach (string name in reader.Info.Keys.Where(name => !Standard.Contains(name)))
                info[name] = null;
            foreach (KeyValuePair<string, string> property in properties)
                info[property.Key] = property.Value;
            using (var stream = new FileStream(path, FileMode.Create))
                new PdfStamper(reader, stream) { MoreInfo = info }.Close();
        }

        private static readonly string[] Standard = { "Title", "Author", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate", "Trapped" };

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
