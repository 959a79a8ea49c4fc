// Stand-in for the Patagames Pdfium.Net SDK (stubs/Patagames), a licensed PDF renderer that is not
// served and is not rebuilt here. Its licence key check stays in force: PdfCommon.Initialize
// refuses every key, so the library is never initialised and PdfDocument.Load fails the way an
// uninitialised library does. Only the members the product calls are here.
using System;
using System.Collections.Generic;

namespace Patagames.Pdf.Net
{
    public static class PdfCommon
    {
        /// <summary>Never true: no licence key is accepted.</summary>
        public static bool IsInitialize
        {
            get { return false; }
        }

        public static void Initialize(string licenseKey, string specificPath = null)
        {
            throw new InvalidOperationException("Pdfium: the licence key was refused, the library is not initialised.");
        }

        public static void Release()
        {
            // Nothing was initialised, so there is nothing to release.
        }
    }

    public class PdfDocument : IDisposable
    {
        private PdfDocument()
        {
        }

        public IList<PdfPage> Pages { get; private set; }

        public static PdfDocument Load(string path, object forms = null, string password = null)
        {
            throw new InvalidOperationException("Pdfium is not initialised: call PdfCommon.Initialize with a valid licence key first.");
        }

        public void Dispose()
        {
        }
    }

    public class PdfPage : IDisposable
    {
        private PdfPage()
        {
        }

        public PdfText Text { get; private set; }

        public void Dispose()
        {
        }
    }

    public class PdfText
    {
        private PdfText()
        {
        }

        public string GetBoundedText(float left, float top, float right, float bottom)
        {
            throw new InvalidOperationException("Pdfium is not initialised: call PdfCommon.Initialize with a valid licence key first.");
        }
    }
}
