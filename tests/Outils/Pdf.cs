using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Tests
{
    /// <summary>Small PDFs for the tests, written with iTextSharp, and what they hold read back.</summary>
    internal static class Pdf
    {
        public static readonly string[] Dupont = { "M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS" };
        public static readonly string[] Martin = { "Mme Anne MARTIN", "3 place Bellecour", "69002 LYON" };

        /// <summary>One A4 page per array of "x;y;text", x and y in mm from the top-left corner.</summary>
        public static string Ecrit(string chemin, params string[][] pages)
        {
            using (var fs = new FileStream(chemin, FileMode.Create))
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
                    foreach (var ligne in page)
                    {
                        var p = ligne.Split(new[] { ';' }, 3);
                        cb.ShowTextAligned(Element.ALIGN_LEFT, p[2], Utilities.MillimetersToPoints(float.Parse(p[0])),
                            PageSize.A4.Height - Utilities.MillimetersToPoints(float.Parse(p[1])), 0);
                    }
                    cb.EndText();
                    writer.PageEmpty = false;
                    doc.NewPage();
                }
                doc.Close();
            }
            return chemin;
        }

        /// <summary>A letter page: the recipient's lines in the address window (110 mm, from 50 mm down), a body line, then the other entries.</summary>
        public static string[] Lettre(string[] adresse, params string[] autres)
            => adresse.Select((l, i) => "110;" + (50 + 5 * i) + ";" + l).Concat(new[] { "20;120;Madame, Monsieur," }).Concat(autres).ToArray();

        /// <summary>The text of each page, read by PdfPig (a reader that does not rebuild a damaged file).</summary>
        public static string[] Textes(string chemin)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(chemin)))
                return doc.GetPages().Select(p => p.Text).ToArray();
        }

        /// <summary>The number of images on each page (a background page is one).</summary>
        public static int[] Images(string chemin)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(chemin)))
                return doc.GetPages().Select(p => p.GetImages().Count()).ToArray();
        }

        public static int Pages(string chemin)
        {
            var reader = new PdfReader(chemin);
            int n = reader.NumberOfPages;
            reader.Close();
            return n;
        }

        /// <summary>True when iTextSharp had to rebuild the file's cross-reference table to open it (a damaged file).</summary>
        public static bool Repare(string chemin)
        {
            var reader = new PdfReader(chemin);
            bool repare = reader.IsRebuilt();
            reader.Close();
            return repare;
        }
    }
}
