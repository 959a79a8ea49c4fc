// Stand-in for three iTextSharp 5 members that the LGPL iTextSharp port (4.1.6 API) lacks
// (stubs/iTextSharp.Parser): PdfCopy.AddDocument(PdfReader), PdfStamper.MarkUsed(PdfObject) and
// Image.ScaleToFit(Rectangle). Extension methods in the namespaces the callers import; each does
// its work with the port.
using System.Reflection;

namespace iTextSharp.text.pdf
{
    public static class PdfCopyExtensions
    {
        /// <summary>Appends every page of the reader, in order.</summary>
        public static void AddDocument(this PdfCopy copy, PdfReader reader)
        {
            for (int i = 1; i <= reader.NumberOfPages; i++)
                copy.AddPage(copy.GetImportedPage(reader, i));
        }
    }

    public static class PdfStamperExtensions
    {
        // The port keeps this method on its stamper writer without making it public.
        private static readonly MethodInfo markUsed = typeof(PdfStamperImp).GetMethod("MarkUsed",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(PdfObject) }, null);

        /// <summary>Flags a changed object so that the stamper writes it out.</summary>
        public static void MarkUsed(this PdfStamper stamper, PdfObject obj)
        {
            markUsed.Invoke(stamper.Writer, new object[] { obj });
        }
    }
}

namespace iTextSharp.text
{
    public static class ImageExtensions
    {
        /// <summary>Scales the image to fit the rectangle's width and height, keeping its ratio.</summary>
        public static void ScaleToFit(this Image image, Rectangle rect)
        {
            image.ScaleToFit(rect.Width, rect.Height);
        }
    }
}
