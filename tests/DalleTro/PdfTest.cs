using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Tests.DalleTro
{
    /// <summary>Small PDFs for the tests, written with iTextSharp, and their text read back with PdfPig.</summary>
    internal static class PdfTest
    {
        /// <summary>One A4 page per array; each entry is "x;y;text", x and y in mm from the top-left corner.</summary>
        public static string Ecrit(string path, params string[][] pages)
        {
            using (var fs = new FileStream(path, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                var bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                foreach (var page in pages)
                {
                    var cb = writer.DirectContent;
                    cb.BeginText();
                    cb.SetFontAndSize(bf, 10);
                    foreach (var entry in page)
                    {
                        var p = entry.Split(new[] { ';' }, 3);
                        cb.ShowTextAligned(Element.ALIGN_LEFT, p[2], Utilities.MillimetersToPoints(float.Parse(p[0])),
                            PageSize.A4.Height - Utilities.MillimetersToPoints(float.Parse(p[1])), 0);
                    }
                    cb.EndText();
                    writer.PageEmpty = false;
                    doc.NewPage();
                }
                doc.Close();
            }
            return path;
        }

        /// <summary>A letter page: the address in the window at 110 mm / 50 mm, and a body line.</summary>
        public static string[] Lettre(string nom, string rue, string cpVille, params string[] autres)
        {
            return new[] { "110;50;" + nom, "110;55;" + rue, "110;60;" + cpVille, "20;120;Madame, Monsieur," }.Concat(autres).ToArray();
        }

        public static int Pages(string path)
        {
            var reader = new PdfReader(path);
            int n = reader.NumberOfPages;
            reader.Close();
            return n;
        }

        /// <summary>True when iTextSharp had to rebuild the file's cross-reference table to open it (a damaged file).</summary>
        public static bool Repare(string path)
        {
            var reader = new PdfReader(path);
            bool repare = reader.IsRebuilt();
            reader.Close();
            return repare;
        }

        /// <summary>Text of each page, read by PdfPig (a reader that does not rebuild a damaged file).</summary>
        public static string[] Textes(string path)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(path))
            {
                return doc.GetPages().Select(p => p.Text).ToArray();
            }
        }
    }
}
