// Launcher for the Office stand-in (stubs/OfficeHost, named in the README): the window standing in
// for Office's. The ribbon's tabs, groups and controls follow the ribbon objects; a click or an
// entry raises the ribbon control's event. Beside them: the active sheet's cells (Excel) or the
// open PDF document (Word), read again a few times a second.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using OfficeStandIn;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    /// <summary>
    /// Builds a window that shows the add-in's ribbon and the active Excel sheet or Word PDF
    /// document from the Host, and passes button and check box clicks to host.Click and committed
    /// entries to host.Enter. Bind fills each ribbon-built control once and again on every
    /// PropertyChanged, going through BeginInvoke when the event comes from another thread. Menu,
    /// file and ribbon actions go through Run, which shows an exception in a message box and then
    /// redraws the document. A 400 ms timer calls ShowDocument, which reads the sheets, cells,
    /// selection, shapes and properties again. Set leaves a list untouched when its texts are
    /// unchanged. The following flag keeps the grid's own move to Excel's active cell from being
    /// sent back to Excel as a Select.
    /// </summary>
    internal class HostWindow : Form
    {
        private readonly Host host;
        private readonly Timer timer = new Timer { Interval = 400 };
        private readonly ComboBox sheets = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 };
        private readonly Label status = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersWidth = 64, SelectionMode = DataGridViewSelectionMode.CellSelect
        };
        private readonly ListBox shapes = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListBox properties = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private List<Excel.Worksheet> sheetList = new List<Excel.Worksheet>();
        private Excel.Worksheet shown;
        private bool following;

        public HostWindow(Host host)
        {
            this.host = host;
            Text = (host.Excel != null ? "Excel" : "Word") + " (stand-in) - " + host.AddIn.GetType().Assembly.GetName().Name;
            Size = new Size(1240, 960);
            StartPosition = FormStartPosition.CenterScreen;

            var ribbon = new TabControl { Dock = DockStyle.Top, Height = 215 };
            foreach (RibbonTab tab in host.Ribbons.SelectMany(r => r.Tabs))
                ribbon.TabPages.Add(Page(tab));
            Control document = host.Excel != null ? ExcelPane() : WordPane();
            document.Dock = DockStyle.Fill;
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("Fichier");
            file.DropDownItems.Add("Ouvrir...", null, (s, e) => Open());
            file.DropDownItems.Add("Enregistrer", null, (s, e) => Run(() => Save(false)));
            if (host.Excel != null)
                file.DropDownItems.Add("Enregistrer sous...", null, (s, e) => Run(() => Save(true)));
            file.DropDownItems.Add("Quitter", null, (s, e) => Close());
            menu.Items.Add(file);
            Controls.Add(document);
            Controls.Add(ribbon);
            Controls.Add(menu);
            MainMenuStrip = menu;

            timer.Tick += (s, e) => ShowDocument();
            timer.Start();
            FormClosed += (s, e) => timer.Stop();
            ShowDocument();
        }

        // Runs a user action as Office runs an add-in's handler: an exception is shown, not fatal.
        private void Run(Action action)
        {
            try { action(); }
            catch (Exception ex) { MessageBox.Show(this, ex.ToString(), "Erreur dans le complément", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            if (!IsDisposed)
                ShowDocument();
        }

        private void Bind(RibbonComponent component, Action update)
        {
            update();
            component.PropertyChanged += (s, e) =>
            {
                if (InvokeRequired) BeginInvoke(update);
                else update();
            };
        }

        private TabPage Page(RibbonTab tab)
        {
            var page = new TabPage();
            var groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            page.Controls.Add(groups);
            foreach (RibbonGroup group in tab.Groups)
                groups.Controls.Add(Group(group));
            Bind(tab, () =>
            {
                // Unlike Office, which does not show a tab whose Visible is false, a hidden tab
                // stays in this window with " (masqué)" after its label and with its groups
                // disabled.
                page.Text = tab.Label + (tab.Visible ? "" : " (masqué)");
                groups.Enabled = tab.Visible;
            });
            return page;
        }

        private Control Group(RibbonGroup group)
        {
            // The group's controls stand in columns of four, as on Office's ribbon.
            var box = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            var columns = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Location = new Point(4, 18) };
            box.Controls.Add(columns);
            Control[] items = group.Items.Select(Item).Where(c => c != null).ToArray();
            for (int i = 0; i < items.Length; i += 4)
            {
                var column = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
                column.Controls.AddRange(items.Skip(i).Take(4).ToArray());
                columns.Controls.Add(column);
            }
            Bind(group, () =>
            {
                box.Text = group.Label;
                box.Visible = group.Visible;
            });
            return box;
        }

        private Control Item(RibbonControl control)
        {
            Control ui;
            Action update;
            switch (control)
            {
                case RibbonButton button:
                    var push = new Button { AutoSize = true };
                    push.Click += (s, e) => Run(() => host.Click(button));
                    ui = push;
                    update = () => push.Text = button.Label;
                    break;
                case RibbonCheckBox check:
                    var box = new CheckBox { AutoSize = true, AutoCheck = false };
                    box.Click += (s, e) => Run(() => host.Click(check));
                    ui = box;
                    update = () => { box.Text = check.Label; box.Checked = check.Checked; };
                    break;
                case RibbonComboBox combo:
                    var list = new ComboBox { Width = 210 };
                    Action items = () =>
                    {
                        list.Items.Clear();
                        list.Items.AddRange(combo.Items.Select(i => (object)(i.Label ?? "")).ToArray());
                    };
                    items();
                    ((INotifyCollectionChanged)combo.Items).CollectionChanged += (s, e) => items();
                    list.SelectionChangeCommitted += (s, e) => Commit(combo, (string)list.SelectedItem, combo.Text);
                    ui = Labelled(control, list, () => combo.ShowLabel, () => combo.Text);
                    update = () => { };
                    break;
                case RibbonEditBox edit:
                    ui = Labelled(control, new TextBox { Width = 210 }, () => true, () => edit.Text);
                    update = () => { };
                    break;
                case RibbonLabel label:
                    var text = new Label { AutoSize = true, Padding = new Padding(0, 4, 0, 4) };
                    ui = text;
                    update = () => text.Text = label.Label;
                    break;
                default:
                    return null;
            }
            Bind(control, () =>
            {
                update();
                ui.Visible = control.Visible;
                ui.Enabled = control.Enabled;
            });
            return ui;
        }

        // A combo box or edit box with its label; the entry is committed by Enter or on leaving.
        private Control Labelled(RibbonControl control, Control input, Func<bool> showLabel, Func<string> text)
        {
            var label = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            panel.Controls.Add(label);
            panel.Controls.Add(input);
            input.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(control, input.Text, text()); };
            input.Leave += (s, e) => Commit(control, input.Text, text());
            Bind(control, () =>
            {
                label.Text = control.Label;
                label.Visible = showLabel();
                if (input.Text != (text() ?? ""))
                    input.Text = text() ?? "";
            });
            return panel;
        }

        private void Commit(RibbonControl control, string text, string current)
        {
            if (text != null && text != (current ?? ""))
                Run(() => host.Enter(control, text));
        }

        private Control ExcelPane()
        {
            grid.CellValueNeeded += (s, e) => e.Value = shown?.Text(e.RowIndex + 1, e.ColumnIndex + 1);
            grid.CellValuePushed += (s, e) => Run(() => shown.Cells[e.RowIndex + 1, e.ColumnIndex + 1].Value = e.Value as string);
            grid.CellToolTipTextNeeded += (s, e) =>
            {
                ExcelCell cell = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : shown?.Cell(e.RowIndex + 1, e.ColumnIndex + 1, false);
                e.ToolTipText = string.Join(Environment.NewLine, new[] { cell?.Link, cell?.Comment }.Where(t => t != null));
            };
            grid.CurrentCellChanged += (s, e) =>
            {
                if (!following && shown != null && grid.CurrentCell != null)
                    shown.Cells[grid.CurrentCell.RowIndex + 1, grid.CurrentCell.ColumnIndex + 1].Select();
            };
            grid.RowPostPaint += (s, e) => TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), grid.Font,
                new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth - 4, e.RowBounds.Height), Color.Black,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            sheets.SelectionChangeCommitted += (s, e) => Run(() => sheetList[sheets.SelectedIndex].Activate());

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(new Label { Text = "Feuille :", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            top.Controls.Add(sheets);
            top.Controls.Add(status);
            var pane = new Panel();
            pane.Controls.Add(grid);
            pane.Controls.Add(top);
            return pane;
        }

        private Control WordPane()
        {
            var open = new Button { Text = "Ouvrir un autre PDF...", AutoSize = true };
            open.Click += (s, e) => Open();
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(open);
            top.Controls.Add(status);
            var lists = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            lists.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            lists.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            lists.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            lists.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            lists.Controls.Add(new Label { Text = "Formes", AutoSize = true }, 0, 0);
            lists.Controls.Add(new Label { Text = "Propriétés du document", AutoSize = true }, 1, 0);
            lists.Controls.Add(shapes, 0, 1);
            lists.Controls.Add(properties, 1, 1);
            var pane = new Panel();
            pane.Controls.Add(lists);
            pane.Controls.Add(top);
            return pane;
        }

        private void ShowDocument()
        {
            if (host.Excel != null)
                ShowSheet();
            else
                ShowPdf();
        }

        private void ShowSheet()
        {
            Excel.Application application = host.Excel;
            sheetList = application.Workbooks.List.SelectMany(w => w.List).ToList();
            // Unlike Excel, which shows no tab for a hidden sheet, every sheet of every open
            // workbook is listed here, and a hidden one has " (masquée)" after its name.
            Set(sheets.Items, sheetList.Select(s => s.Workbook.Name + " : " + s.Name
                + (s.Visible == Excel.XlSheetVisibility.xlSheetVisible ? "" : " (masquée)")));
            shown = application.ActiveWorkbook?.active;
            if (sheets.SelectedIndex != sheetList.IndexOf(shown))
                sheets.SelectedIndex = sheetList.IndexOf(shown);
            if (shown == null)
            {
                grid.RowCount = 0;
                status.Text = "Aucun classeur ouvert";
                return;
            }
            var used = (ExcelRange)shown.UsedRange;
            // Unlike Excel's fixed grid, the grid only reaches a little past the used range, with
            // at least 12 columns and 50 rows. For example, a used range ending at row 40, column
            // 5 gives 60 rows and 12 columns. An active cell beyond these bounds is then not
            // selected in the grid.
            int columns = Math.Max(used.C2 + 3, 12), rows = Math.Max(used.R2 + 20, 50);
            if (grid.ColumnCount != columns)
            {
                grid.ColumnCount = columns;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.HeaderText = Letters(column.Index + 1);
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            if (grid.RowCount != rows)
                grid.RowCount = rows;
            var selection = (ExcelRange)shown.Selection;
            status.Text = "Classeur : " + shown.Workbook.FullName + "    Cellule active : " + Letters(selection.C1) + selection.R1;
            if (selection.R1 <= rows && selection.C1 <= columns && (grid.CurrentCell == null
                || grid.CurrentCell.RowIndex != selection.R1 - 1 || grid.CurrentCell.ColumnIndex != selection.C1 - 1))
            {
                following = true;
                grid.CurrentCell = grid[selection.C1 - 1, selection.R1 - 1];
                following = false;
            }
            grid.Invalidate();
        }

        private void ShowPdf()
        {
            Word.Document document = host.Word.Documents.Active;
            if (document == null)
            {
                status.Text = "Aucun document ouvert";
                shapes.Items.Clear();
                properties.Items.Clear();
                return;
            }
            string info = document.Name + "    " + document.FullName + "    " + document.ComputeStatistics(Word.WdStatistic.wdStatisticPages)
                + " page(s)    protection : " + document.ProtectionType + "    enregistré : " + (document.Saved ? "oui" : "non");
            if (status.Text != info)
                status.Text = info;
            Set(shapes.Items, document.Shapes.Cast<Word.Shape>().Select(s => string.Format("{0}  (gauche {1:0}, haut {2:0}, {3:0} x {4:0} pt)  contour {5}, remplissage {6}",
                s.Name, s.Left, s.Top, s.Width, s.Height, s.Line.Visible, s.Fill.Visible)));
            Set(properties.Items, ((DocumentProperties)document.CustomDocumentProperties).Cast<DocumentProperty>().Select(p => p.Name + " = " + (object)p.Value));
        }

        private static void Set(System.Collections.IList items, IEnumerable<string> texts)
        {
            string[] wanted = texts.ToArray();
            if (wanted.SequenceEqual(items.Cast<object>().Select(i => i.ToString())))
                return;
            items.Clear();
            foreach (string text in wanted)
                items.Add(text);
        }

        private void Open()
        {
            bool excel = host.Excel != null;
            using (var dialog = new OpenFileDialog { Filter = excel ? "Classeur CSV (*.csv)|*.csv|Tous les fichiers|*.*" : "Document PDF (*.pdf)|*.pdf" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Run(() =>
                    {
                        if (excel) host.Excel.Workbooks.Open(dialog.FileName);
                        else host.Word.Documents.Open(dialog.FileName);
                    });
        }

        private void Save(bool choose)
        {
            if (host.Word != null)
            {
                host.Word.ActiveDocument.Save();
                return;
            }
            Excel.Workbook workbook = host.Excel.ActiveWorkbook;
            if (!choose)
            {
                try { workbook.Save(); return; }
                catch (COMException) { }
            }
            using (var dialog = new SaveFileDialog { Filter = "Classeur CSV (*.csv)|*.csv", FileName = workbook.Name })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    workbook.SaveAs(dialog.FileName);
        }

        private static string Letters(int column)
            => column <= 26 ? ((char)('A' + column - 1)).ToString() : Letters((column - 1) / 26) + (char)('A' + (column - 1) % 26);
    }
}
