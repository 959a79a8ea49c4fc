// Plain stand-in for Excel's object model (Microsoft.Office.Interop.Excel; stubs/Office, named in
// the README). Cells live in memory; a workbook opens from a CSV file whatever its extension and
// Save/SaveAs write its active sheet back as CSV (as Excel does for CSV), its custom document
// properties to `<file>.properties` (XML) beside it. Only what the add-ins call is here,
// including what they reach through `dynamic`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlVAlign { xlVAlignCenter = -4108, xlVAlignTop = -4160 }
    public enum XlListObjectSourceType { xlSrcRange = 1 }
    public enum XlYesNoGuess { xlGuess = 0 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlPageOrientation { xlPortrait = 1 }
    public enum XlPaperSize { xlPaperA4 = 9 }
    public enum XlFixedFormatType { xlTypePDF = 0 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0 }
    public enum XlWindowState { xlMaximized = -4137 }

    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;

        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;
        /// <summary>The selected cell of the active sheet (the launcher's grid selects it too).</summary>
        public Range ActiveCell => ActiveWorkbook?.active.Selection;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public XlWindowState WindowState { get; set; }
        public dynamic Parent => this;

        public void Quit()
        {
            // Closes every workbook without saving and without asking; Excel's Quit asks about
            // unsaved workbooks unless DisplayAlerts is false, and DisplayAlerts is only
            // remembered here.
            foreach (Workbook workbook in Workbooks.List.ToList())
                workbook.Close(false);
        }

        internal void Activate(Workbook workbook)
        {
            if (ActiveWorkbook == workbook)
                return;
            ActiveWorkbook = workbook;
            if (workbook != null)
                WorkbookActivate?.Invoke(workbook);
        }

        /// <summary>An opened workbook becomes active: WorkbookOpen, then WorkbookActivate.</summary>
        internal void RaiseOpened(Workbook workbook)
        {
            ActiveWorkbook = workbook;
            WorkbookOpen?.Invoke(workbook);
            WorkbookActivate?.Invoke(workbook);
        }
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> List = new List<Workbook>();
        private int created;

        internal Workbooks(Application application) { this.application = application; }

        /// <summary>Reads the file as CSV and makes it the active workbook (an open one is only activated).</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            Workbook workbook = List.FirstOrDefault(w => w.FullName == Filename);
            if (workbook != null)
            {
                application.Activate(workbook);
                return workbook;
            }
            workbook = new Workbook(application, Filename);
            // Any file is parsed as delimited text whatever its extension or the Format argument;
            // Excel opens native workbook formats in their own format.
            workbook.Read();
            List.Add(workbook);
            application.RaiseOpened(workbook);
            return workbook;
        }

        /// <summary>A new empty workbook, as Excel starts with.</summary>
        internal Workbook AddNew()
        {
            var workbook = new Workbook(application, null) { Name = "Classeur" + ++created };
            workbook.Worksheets.Add();
            List.Add(workbook);
            application.ActiveWorkbook = workbook;
            return workbook;
        }
    }

    public class _Workbook
    {
        internal readonly Application Application;
        internal readonly List<Worksheet> List = new List<Worksheet>();
        internal Worksheet active;
        internal int SheetsCreated;
        private string path;
        private char separator = ',';

        internal _Workbook(Application application, string path)
        {
            Application = application;
            SetPath(path);
        }

        public string Name { get; internal set; }
        public string FullName => path ?? Name;
        public bool Saved { get; set; } = true;
        public Sheets Worksheets => new Sheets(this);
        public Sheets Sheets => Worksheets;
        public dynamic ActiveSheet => active;
        public dynamic CustomDocumentProperties { get; } = new DocumentProperties();

        public void Save()
        {
            if (path == null)
                throw new COMException("Ce classeur n'a pas encore de fichier : utilisez Enregistrer sous.");
            var text = new StringBuilder();
            // Writes only the active sheet, as CSV from A1 to the last used row and column, with a
            // UTF-8 byte order mark; Excel saves every sheet, in the workbook's own file format.
            ExcelRange used = (ExcelRange)active.UsedRange;
            for (int row = 1; row <= used.R2; row++)
                text.Append(string.Join(separator.ToString(), Enumerable.Range(1, used.C2).Select(column => Quote(active.Text(row, column))))).Append("\r\n");
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(true));
            Dictionary<string, string> properties = ((DocumentProperties)CustomDocumentProperties).ToText();
            if (properties.Count == 0)
                File.Delete(path + ".properties");
            else
                new XElement("properties", properties.Select(p => new XElement("property", new XAttribute("name", p.Key), p.Value))).Save(path + ".properties");
            Saved = true;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            // FileFormat and every other option are ignored, so the file is always written as CSV.
            if (!LateBoundObject.IsMissing(Filename))
                SetPath((string)Filename);
            Save();
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // A missing SaveChanges closes without saving or asking; Excel asks the user when the
            // workbook has unsaved changes.
            if (!LateBoundObject.IsMissing(SaveChanges) && (bool)SaveChanges)
                SaveAs(Filename);
            Application.Workbooks.List.Remove((Workbook)this);
            if (Application.ActiveWorkbook == this)
                Application.Activate(Application.Workbooks.List.LastOrDefault());
        }

        private void SetPath(string newPath)
        {
            path = newPath;
            if (newPath != null)
                Name = newPath.Substring(newPath.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        internal void Read()
        {
            byte[] bytes = File.ReadAllBytes(path);
            string content;
            try { content = new UTF8Encoding(false, true).GetString(bytes).TrimStart('\uFEFF'); }
            catch (DecoderFallbackException) { content = Encoding.GetEncoding(1252).GetString(bytes); }
            string firstLine = content.Split('\n')[0];
            separator = new[] { ',', ';', '\t' }.OrderByDescending(c => firstLine.Count(x => x == c)).First();
            Worksheet sheet = new Sheets(this).Add();
            sheet.Name = Path.GetFileNameWithoutExtension(Name);
            int row = 1, column = 1, i = 0;
            var field = new StringBuilder();
            bool quoted = false;
            while (i <= content.Length)
            {
                char c = i < content.Length ? content[i] : '\n';
                i++;
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i < content.Length && content[i] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == separator || c == '\n')
                {
                    if (field.Length > 0)
                        sheet.Cell(row, column, true).Value = field.ToString();
                    field.Clear();
                    column++;
                    if (c == '\n') { row++; column = 1; }
                }
                else if (c != '\r') field.Append(c);
            }
            if (File.Exists(path + ".properties"))
                ((DocumentProperties)CustomDocumentProperties).Load(XElement.Load(path + ".properties").Elements()
                    .Select(p => new KeyValuePair<string, string>((string)p.Attribute("name"), p.Value)));
            Saved = true;
        }

        private string Quote(string value)
            => value.IndexOfAny(new[] { separator, '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application application, string path) : base(application, path) { }
    }

    public class Sheets : IEnumerable
    {
        private readonly _Workbook workbook;

        internal Sheets(_Workbook workbook) { this.workbook = workbook; }

        /// <summary>By 1-based position or by name.</summary>
        public dynamic this[object Index] => Index is string name
            ? workbook.List.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("Feuille introuvable : " + name)
            : workbook.List[Convert.ToInt32(Index) - 1];

        /// <summary>A new sheet, before the active one unless Before or After says where; it becomes active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Count and Type are ignored, so one worksheet is always added; Excel adds Count
            // sheets.
            int index = Before is Worksheet before ? workbook.List.IndexOf(before)
                : After is Worksheet after ? workbook.List.IndexOf(after) + 1
                : workbook.active == null ? 0 : workbook.List.IndexOf(workbook.active);
            var sheet = new Worksheet(workbook, "Feuil" + ++workbook.SheetsCreated);
            workbook.List.Insert(index, sheet);
            workbook.active = sheet;
            workbook.Saved = false;
            return sheet;
        }

        public IEnumerator GetEnumerator() => workbook.List.ToList().GetEnumerator();
    }

    public class _Worksheet : LateBoundObject
    {
        internal const int MaxRow = 1048576, MaxColumn = 16384;
        internal readonly _Workbook Workbook;
        internal readonly Dictionary<(int Row, int Column), ExcelCell> CellMap = new Dictionary<(int, int), ExcelCell>();
        internal Range Selection;
        private string name;
        private XlSheetVisibility visible = XlSheetVisibility.xlSheetVisible;

        internal _Worksheet(_Workbook workbook, string name)
        {
            Workbook = workbook;
            this.name = name;
            Selection = new ExcelRange(this, 1, 1, 1, 1);
        }

        public string Name
        {
            get => name;
            set
            {
                // Only duplicate names are rejected; Excel also rejects names longer than 31
                // characters or holding characters such as : \ / ? * [ ].
                if (Workbook.List.Any(s => s != this && string.Equals(s.name, value, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("Ce nom de feuille est déjà utilisé : " + value);
                name = value;
            }
        }

        /// <summary>Hiding the active sheet activates the next visible one.</summary>
        public XlSheetVisibility Visible
        {
            get => visible;
            set
            {
                // Hiding the last visible sheet is accepted and it stays active; Excel refuses to
                // hide the only visible sheet.
                visible = value;
                if (value != XlSheetVisibility.xlSheetVisible && Workbook.active == this)
                    Workbook.active = Workbook.List.Skip(Workbook.List.IndexOf((Worksheet)this)).Concat(Workbook.List)
                        .FirstOrDefault(s => s.visible == XlSheetVisibility.xlSheetVisible) ?? Workbook.active;
            }
        }

        public Range Cells => new ExcelRange(this, 1, 1, MaxRow, MaxColumn);
        public Range Rows => new ExcelRange(this, 1, 1, MaxRow, MaxColumn, 'r');
        public Range Columns => new ExcelRange(this, 1, 1, MaxRow, MaxColumn, 'c');
        /// <summary>Range["A1"], Range["A2", "M3"]: the cells at that address.</summary>
        public Range Range => Cells;
        public Range get_Range(object Cell1, object Cell2 = null) => Cells[Cell1, Cell2];

        /// <summary>From the first to the last cell holding a value (A1 when none does).</summary>
        public Range UsedRange
        {
            get
            {
                // Only cells with a value count, so a cell that holds only a number format,
                // comment or link does not widen the range; in Excel, formatting also widens
                // UsedRange.
                var used = CellMap.Where(c => c.Value.Value != null).Select(c => c.Key).ToList();
                return used.Count == 0 ? new ExcelRange(this, 1, 1, 1, 1)
                    : new ExcelRange(this, used.Min(c => c.Row), used.Min(c => c.Column), used.Max(c => c.Row), used.Max(c => c.Column));
            }
        }

        public Hyperlinks Hyperlinks => new Hyperlinks((ExcelRange)Cells);
        public ListObjects ListObjects { get; } = new ListObjects();
        public Shapes Shapes { get; } = new Shapes();
        public PageSetup PageSetup { get; } = new PageSetup();

        public void Select(object Replace = null) => Activate();

        public void Activate()
        {
            Workbook.active = (Worksheet)this;
            Workbook.Application.Activate((Workbook)Workbook);
        }

        public void Delete()
        {
            if (Workbook.List.Count(s => s.visible == XlSheetVisibility.xlSheetVisible && s != this) == 0)
                throw new COMException("Un classeur doit contenir au moins une feuille visible.");
            int index = Workbook.List.IndexOf((Worksheet)this);
            Workbook.List.Remove((Worksheet)this);
            if (Workbook.active == this)
                Workbook.active = Workbook.List.Count == 0 ? null : Workbook.List[Math.Min(index, Workbook.List.Count - 1)];
            Workbook.Saved = false;
        }

        /// <summary>A simple PDF of the used range: one line per row, the cells' texts joined by " | ".</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
            object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
            // Orientation, Zoom, paper size, print areas and Quality are ignored, and the PDF
            // holds plain text lines only.
            ExcelRange used = (ExcelRange)UsedRange;
            var lines = Enumerable.Range(used.R1, used.R2 - used.R1 + 1)
                .Select(row => string.Join(" | ", Enumerable.Range(used.C1, used.C2 - used.C1 + 1).Select(column => Text(row, column))));
            Pdf.WriteLines((string)Filename, lines);
        }

        internal ExcelCell Cell(int row, int column, bool create)
        {
            if (!CellMap.TryGetValue((row, column), out ExcelCell cell) && create)
                CellMap[(row, column)] = cell = new ExcelCell();
            if (create)
                Workbook.Saved = false;
            return cell;
        }

        /// <summary>
        /// Converts the value with the current culture and ignores the cell's NumberFormat; Excel's
        /// Text shows the value as formatted.
        /// </summary>
        internal string Text(int row, int column)
            => Convert.ToString(Cell(row, column, false)?.Value, System.Globalization.CultureInfo.CurrentCulture);
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(_Workbook workbook, string name) : base(workbook, name) { }
    }

    /// <summary>
    /// A block of cells. Its indexer reads Item(row, column) relative to the block, the n-th row,
    /// column or cell (after Rows, Columns, Cells), or an address ("A1", "A2:M3", ("A2", "M3")).
    /// </summary>
    public interface Range : IEnumerable
    {
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }
        Range Range { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        dynamic Text { get; }
        dynamic Value { get; set; }
        dynamic Value2 { get; set; }
        void set_Value(object RangeValueDataType, object value);
        dynamic NumberFormat { get; set; }
        Font Font { get; }
        dynamic RowHeight { get; set; }
        dynamic VerticalAlignment { get; set; }
        Hyperlinks Hyperlinks { get; }
        Comment AddComment(object Text = null);
        dynamic Select();
        dynamic Copy(object Destination = null);
        dynamic AutoFit();
    }

    public class Font
    {
        public dynamic Bold { get; set; }
    }

    public class Comment { }

    public class Hyperlink { }

    public class Hyperlinks
    {
        private readonly ExcelRange scope;

        internal Hyperlinks(ExcelRange scope) { this.scope = scope; }

        /// <summary>Links the anchor cell to the address; the cell shows TextToDisplay.</summary>
        public Hyperlink Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var anchor = (ExcelRange)Anchor;
            anchor.Sheet.Cell(anchor.R1, anchor.C1, true).Link = Address;
            if (!LateBoundObject.IsMissing(TextToDisplay) || anchor.Value == null)
                anchor.Value = LateBoundObject.IsMissing(TextToDisplay) ? Address : TextToDisplay;
            return new Hyperlink();
        }

        public void Delete()
        {
            foreach (ExcelCell cell in scope.Sheet.CellMap.Where(c => scope.Contains(c.Key.Row, c.Key.Column)).Select(c => c.Value))
                cell.Link = null;
        }
    }

    public class ListObject
    {
        public dynamic TableStyle { get; set; }
    }

    /// <summary>Tables are only remembered.</summary>
    public class ListObjects
    {
        private readonly List<ListObject> tables = new List<ListObject>();

        public ListObject Add(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null, object LinkSource = null,
            object XlListObjectHasHeaders = null, object Destination = null, object TableStyleName = null)
        {
            var table = new ListObject { TableStyle = TableStyleName };
            tables.Add(table);
            return table;
        }

        public ListObject AddEx(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null, object LinkSource = null,
            object XlListObjectHasHeaders = null, object Destination = null, object TableStyleName = null)
            => Add(SourceType, Source, LinkSource, XlListObjectHasHeaders, Destination, TableStyleName);
    }

    public class Shapes : IEnumerable
    {
        internal readonly List<Shape> List = new List<Shape>();
        private int created;

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            var shape = new Shape(this) { Name = "Rectangle " + ++created, Left = Left, Top = Top, Width = Width, Height = Height };
            List.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class Shape
    {
        private readonly Shapes owner;

        internal Shape(Shapes owner) { this.owner = owner; }

        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();

        public void Delete() => owner.List.Remove(this);
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public float Transparency { get; set; }
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }

    /// <summary>Only remembered.</summary>
    public class PageSetup
    {
        public XlPageOrientation Orientation { get; set; } = XlPageOrientation.xlPortrait;
        public dynamic Zoom { get; set; } = 100;
        public dynamic FitToPagesWide { get; set; } = 1;
        public dynamic FitToPagesTall { get; set; } = 1;
        public XlPaperSize PaperSize { get; set; } = XlPaperSize.xlPaperA4;
    }
}

namespace OfficeStandIn
{
    using Microsoft.Office.Interop.Excel;

    public class ExcelCell
    {
        internal object Value, NumberFormat;
        internal string Comment, Link;
    }

    /// <summary>The cells R1..R2 x C1..C2 of a sheet; Kind 'r' or 'c' after Rows or Columns.</summary>
    public class ExcelRange : LateBoundObject, Range
    {
        internal readonly _Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;
        private readonly char kind;

        internal ExcelRange(_Worksheet sheet, int r1, int c1, int r2, int c2, char kind = ' ')
        {
            if (r1 < 1 || c1 < 1 || r2 > _Worksheet.MaxRow || c2 > _Worksheet.MaxColumn)
                throw new COMException("Plage hors de la feuille.");
            Sheet = sheet;
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
            this.kind = kind;
        }

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => Resolve(RowIndex, ColumnIndex);
            set => Resolve(RowIndex, ColumnIndex).Value = value is Range range ? range.Value : value;
        }

        Range Range.Range => this;
        public Range get_Range(object Cell1, object Cell2 = null) => Resolve(Cell1, Cell2);
        public Range Rows => new ExcelRange(Sheet, R1, C1, R2, C2, 'r');
        public Range Columns => new ExcelRange(Sheet, R1, C1, R2, C2, 'c');
        public Range Cells => new ExcelRange(Sheet, R1, C1, R2, C2);
        public int Row => R1;
        public int Column => C1;
        public int Count => kind == 'r' ? R2 - R1 + 1 : kind == 'c' ? C2 - C1 + 1 : checked((R2 - R1 + 1) * (C2 - C1 + 1));
        public dynamic Text => Sheet.Text(R1, C1);

        public dynamic Value
        {
            // Reads the first cell only; for a range of several cells, Excel returns a
            // two-dimensional array.
            get => Sheet.Cell(R1, C1, false)?.Value;
            // An array is stored whole in each cell instead of being spread over the cells as
            // Excel does.
            set => Each(cell => cell.Value = value is string text && text.Length == 0 ? null : value);
        }

        /// <summary>
        /// Same as Value here; in Excel, Value2 gives dates and currency as plain numbers.
        /// </summary>
        public dynamic Value2 { get => Value; set => Value = value; }
        public void set_Value(object RangeValueDataType, object value) => Value = value;

        public dynamic NumberFormat
        {
            get => Sheet.Cell(R1, C1, false)?.NumberFormat ?? "General";
            set => Each(cell => cell.NumberFormat = value);
        }

        /// <summary>Fonts, heights and alignments are accepted and ignored.</summary>
        public Font Font => new Font();
        public dynamic RowHeight { get; set; }
        public dynamic VerticalAlignment { get; set; }
        public Hyperlinks Hyperlinks => new Hyperlinks(this);

        /// <summary>Like Excel, a cell takes one comment only.</summary>
        public Comment AddComment(object Text = null)
        {
            ExcelCell cell = Sheet.Cell(R1, C1, true);
            if (cell.Comment != null)
                throw new COMException("La cellule a déjà un commentaire.");
            cell.Comment = Convert.ToString(Text);
            return new Comment();
        }

        /// <summary>The first cell becomes the sheet's active cell.</summary>
        public dynamic Select()
        {
            // Does not check that the sheet is active; Excel's Select fails on a sheet that is not
            // active.
            Sheet.Selection = new ExcelRange(Sheet, R1, C1, R1, C1);
            return true;
        }

        public dynamic Copy(object Destination = null)
        {
            // Copies values only, not number formats, comments or links; without a Destination
            // nothing happens, where Excel copies to the clipboard.
            if (Destination is ExcelRange target)
                for (int row = R1; row <= R2; row++)
                    for (int column = C1; column <= C2; column++)
                        target[row - R1 + 1, column - C1 + 1] = Sheet.Cell(row, column, false)?.Value;
            return true;
        }

        /// <summary>
        /// Changes nothing; Excel resizes the columns or rows to fit their contents.
        /// </summary>
        public dynamic AutoFit() => true;

        /// <summary>Each row (after Rows), each column (after Columns) or each cell, row by row.</summary>
        public IEnumerator GetEnumerator()
        {
            if (kind == 'c')
            {
                for (int column = C1; column <= C2; column++)
                    yield return new ExcelRange(Sheet, R1, column, R2, column);
                yield break;
            }
            for (int row = R1; row <= R2; row++)
            {
                if (kind == 'r')
                    yield return new ExcelRange(Sheet, row, C1, row, C2);
                else
                    for (int column = C1; column <= C2; column++)
                        yield return Cell(row, column);
            }
        }

        internal bool Contains(int row, int column) => row >= R1 && row <= R2 && column >= C1 && column <= C2;

        internal ExcelRange Resolve(object rowIndex, object columnIndex)
        {
            if (rowIndex is ExcelRange first)
                return Span(first, IsMissing(columnIndex) ? first : (ExcelRange)columnIndex);
            if (rowIndex is string address && !int.TryParse(address, out _))
            {
                string[] corners = address.Replace("$", "").Split(':');
                ExcelRange start = At(corners[0]);
                ExcelRange end = corners.Length > 1 ? At(corners[1])
                    : IsMissing(columnIndex) ? start
                    : columnIndex is ExcelRange range ? range : At((string)columnIndex);
                return Span(start, end);
            }
            int index = Convert.ToInt32(rowIndex);
            if (IsMissing(columnIndex))
            {
                if (kind == 'r')
                    return new ExcelRange(Sheet, R1 + index - 1, C1, R1 + index - 1, C2);
                if (kind == 'c')
                    return new ExcelRange(Sheet, R1, C1 + index - 1, R2, C1 + index - 1);
                int width = C2 - C1 + 1;
                return Cell(R1 + (index - 1) / width, C1 + (index - 1) % width);
            }
            int column = columnIndex is string letters ? ColumnNumber(letters) : Convert.ToInt32(columnIndex);
            return Cell(R1 + index - 1, C1 + column - 1);
        }

        // "B3" relative to this block's first cell.
        private ExcelRange At(string address)
        {
            int digits = address.IndexOfAny("0123456789".ToCharArray());
            if (digits < 1)
                throw new COMException("Adresse de plage invalide : " + address);
            return Cell(R1 + int.Parse(address.Substring(digits)) - 1, C1 + ColumnNumber(address.Substring(0, digits)) - 1);
        }

        private ExcelRange Cell(int row, int column) => new ExcelRange(Sheet, row, column, row, column);

        private ExcelRange Span(ExcelRange a, ExcelRange b)
            => new ExcelRange(Sheet, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));

        private static int ColumnNumber(string letters)
            => letters.ToUpperInvariant().Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);

        private void Each(Action<ExcelCell> change)
        {
            for (int row = R1; row <= R2; row++)
                for (int column = C1; column <= C2; column++)
                    change(Sheet.Cell(row, column, true));
        }

        protected override object Member(string name)
            => string.Equals(name, "Range", StringComparison.OrdinalIgnoreCase) ? this : base.Member(name);
    }
}
