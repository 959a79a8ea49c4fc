// Plain stand-in for Word's object model (Microsoft.Office.Interop.Word; stubs/Office, named in
// the README). A document is stood in by a PDF file: its pages are the PDF's pages, export writes
// the chosen pages to a new PDF, Save/SaveAs write the custom document properties to the PDF's
// document information; shapes and protection live in memory; a PDF has no mail-merge data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Each enum keeps only a few of Word's members, with Word's numeric values.
    /// </summary>
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0, wdExportCurrentPage = 2, wdExportFromTo = 3 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }
    public enum WdSaveFormat { wdFormatPDF = 17 }
    public enum WdStatistic { wdStatisticPages = 2 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyReading = 3 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionPage = 1 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionPage = 1 }
    public enum WdMailMergeState { wdNormalDocument = 0, wdMainAndDataSource = 2 }
    public enum WdMailMergeDestination { wdSendToNewDocument = 0 }

    public delegate void ApplicationEvents4_MailMergeAfterMergeEventHandler(Document Doc, Document DocResult);

    public class Application
    {
        public Application() { Documents = new Documents(); }

#pragma warning disable 67 // The stand-in has no mail merge to raise it.
        public event ApplicationEvents4_MailMergeAfterMergeEventHandler MailMergeAfterMerge;
#pragma warning restore 67

        public Documents Documents { get; }
        public Document ActiveDocument => Documents.Active ?? throw new COMException("Cette commande n'est pas disponible car aucun document n'est ouvert.");
        /// <summary>
        /// Starts true here, whereas a Word Application created through automation starts hidden.
        /// </summary>
        public bool Visible { get; set; } = true;

        public void Activate() { }
    }

    public class Documents
    {
        internal readonly List<Document> List = new List<Document>();
        internal Document Active;

        /// <summary>Opens a PDF file as the active document.</summary>
        public Document Open(object FileName)
        {
            // FileName must be a string path to a PDF; the many other optional arguments of Word's
            // Open are absent.
            var document = new Document(this, (string)FileName);
            List.Add(document);
            return Active = document;
        }
    }

    public class Document
    {
        private readonly Documents owner;
        private string password;

        internal Document(Documents owner, string path)
        {
            this.owner = owner;
            FullName = path;
            PageSetup = new PageSetup { PageHeight = Pdf.FirstPageHeight(path) };
            ((DocumentProperties)CustomDocumentProperties).Load(Pdf.Properties(path));
        }

        public string FullName { get; private set; }
        public string Name => FullName.Substring(FullName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        public bool Saved { get; set; } = true;
        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
        public Shapes Shapes { get; } = new Shapes();
        public dynamic CustomDocumentProperties { get; } = new DocumentProperties();
        public PageSetup PageSetup { get; }
        public MailMerge MailMerge { get; } = new MailMerge();

        /// <summary>The content is the PDF itself: only the custom properties are written.</summary>
        public void Save()
        {
            Pdf.WriteProperties(FullName, ((DocumentProperties)CustomDocumentProperties).ToText());
            Saved = true;
        }

        /// <summary>In PDF format, a copy of the whole document as last saved; otherwise the document moves to the new file and is saved.</summary>
        public void SaveAs(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null,
            object SaveNativePictureFormat = null, object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null,
            object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null)
        {
            string target = (string)FileName;
            if (Path.GetFullPath(target) != Path.GetFullPath(FullName))
                File.Copy(FullName, target, true);
            if (!(FileFormat is WdSaveFormat format && format == WdSaveFormat.wdFormatPDF))
            {
                FullName = target;
                Save();
            }
            Saved = true;
        }

        /// <summary>
        /// Takes only FileName and FileFormat, where Word's SaveAs2 takes many more optional
        /// arguments.
        /// </summary>
        public void SaveAs2(object FileName = null, object FileFormat = null) => SaveAs(FileName, FileFormat);

        /// <summary>Writes all pages, the first page (the current one) or pages From..To (To stops at the last page).</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport = false,
            WdExportOptimizeFor OptimizeFor = WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange Range = WdExportRange.wdExportAllDocument,
            int From = 1, int To = 1, WdExportItem Item = WdExportItem.wdExportDocumentContent, bool IncludeDocProps = false, bool KeepIRM = true,
            WdExportCreateBookmarks CreateBookmarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks, bool DocStructureTags = true,
            bool BitmapMissingFonts = true, bool UseISO19005_1 = false, object FixedFormatExtClassPtr = null)
        {
            int pages = Pdf.PageCount(FullName);
            int first = Range == WdExportRange.wdExportFromTo ? From : 1;
            int last = Range == WdExportRange.wdExportFromTo ? Math.Min(To, pages) : Range == WdExportRange.wdExportCurrentPage ? 1 : pages;
            if (first < 1 || first > last)
                throw new COMException("Pages à exporter invalides : " + From + " à " + To + ".");
            Pdf.CopyPages(FullName, first, last, OutputFileName);
        }

        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
            => ExportAsFixedFormat(OutputFileName, ExportFormat, OpenAfterExport, OptimizeFor, Range, From, To, Item, IncludeDocProps, KeepIRM,
                CreateBookmarks, DocStructureTags, BitmapMissingFonts, UseISO19005_1, FixedFormatExtClassPtr);

        /// <summary>
        /// Statistic is ignored, so the PDF's page count comes back for any statistic, where Word
        /// counts words, lines or characters as asked.
        /// </summary>
        public int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes = null) => Pdf.PageCount(FullName);

        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null, object UseIRM = null, object EnforceStyleLock = null)
        {
            if (ProtectionType != WdProtectionType.wdNoProtection)
                throw new COMException("Le document est déjà protégé.");
            ProtectionType = Type;
            password = LateBoundObject.IsMissing(Password) ? "" : (string)Password;
        }

        /// <summary>A wrong password throws and leaves the protection.</summary>
        public void Unprotect(object Password = null)
        {
            if (ProtectionType == WdProtectionType.wdNoProtection)
                return;
            if ((LateBoundObject.IsMissing(Password) ? "" : (string)Password) != password)
                throw new COMException("Le mot de passe est incorrect.");
            ProtectionType = WdProtectionType.wdNoProtection;
        }

        public void Unprotect(ref object Password) => Unprotect(Password);

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only a boolean true saves. Word's WdSaveOptions values such as wdSaveChanges (-1)
            // close the document unsaved, nothing prompts, and OriginalFormat and RouteDocument
            // are ignored.
            if (SaveChanges is bool save && save)
                Save();
            owner.List.Remove(this);
            if (owner.Active == this)
                owner.Active = owner.List.LastOrDefault();
        }

        public void Activate() => owner.Active = this;
    }

    /// <summary>A PDF has no mail-merge data source: a document is never a main document.</summary>
    public class MailMerge
    {
        public WdMailMergeState State => WdMailMergeState.wdNormalDocument;
        public WdMailMergeDestination Destination { get; set; }

        public void Execute(object Pause = null) => throw new COMException("Ce document n'est pas un document principal de publipostage.");
    }

    /// <summary>In points, from the PDF's first page.</summary>
    public class PageSetup
    {
        public float PageHeight { get; set; }
    }

    public class Shapes : IEnumerable
    {
        internal readonly List<Shape> List = new List<Shape>();
        private int created;

        /// <summary>A zone drawn on the document, by the add-in or as a Word user draws one.</summary>
        public Shape AddShape(int Type, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            // Type and Anchor are ignored: every shape is named Rectangle followed by a running
            // count, where Word names a shape after its type.
            var shape = new Shape { Name = "Rectangle " + ++created, Left = Left, Top = Top, Width = Width, Height = Height };
            List.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class Shape
    {
        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public LineFormat Line { get; } = new LineFormat();
        public FillFormat Fill { get; } = new FillFormat();

        /// <summary>
        /// Does nothing; Word would select the shape.
        /// </summary>
        public void Select(object Replace = null) { }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }
}
