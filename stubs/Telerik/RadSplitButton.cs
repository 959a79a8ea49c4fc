// Stand-in for Telerik UI for WinForms (stubs/Telerik, named in the README): RadSplitButton is a
// Button whose right-hand arrow opens its items in a drop-down menu; a click elsewhere is the
// button's own Click. The items are plain objects that raise Click and know the element that
// owns them, as the callers walk item -> owner element -> drop-down menu -> button.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadItem
    {
        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>The element whose Items hold this item.</summary>
        public object Owner { get; internal set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RadItemOwnerCollection : Collection<RadItem>
    {
        private readonly object _owner;

        internal RadItemOwnerCollection(object owner)
        {
            _owner = owner;
        }

        public void AddRange(params RadItem[] items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, RadItem item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
        }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadMenuItem : RadItem
    {
    }

    public class RadDropDownMenu : ContextMenuStrip
    {
        internal RadDropDownMenu(Control rootTreeHandler)
        {
            RootTreeHandler = rootTreeHandler;
        }

        /// <summary>The control the menu drops down from.</summary>
        public Control RootTreeHandler { get; }
    }

    public class RadSplitButtonElement
    {
        internal RadSplitButtonElement(RadDropDownMenu dropDownMenu)
        {
            DropDownMenu = dropDownMenu;
        }

        public RadDropDownMenu DropDownMenu { get; }
    }

    public class RadSplitButton : Button, ISupportInitialize
    {
        private const int ArrowWidth = 16;
        private readonly RadSplitButtonElement _element;
        private bool _arrowPressed;

        public RadSplitButton()
        {
            _element = new RadSplitButtonElement(new RadDropDownMenu(this));
            Items = new RadItemOwnerCollection(_element);
        }

        public RadItemOwnerCollection Items { get; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _arrowPressed = Items.Count > 0 && e.X >= Width - ArrowWidth;
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (_arrowPressed)
            {
                _arrowPressed = false;
                ShowDropDown();
                return;
            }
            base.OnClick(e);
        }

        private void ShowDropDown()
        {
            var menu = _element.DropDownMenu;
            menu.Items.Clear();
            foreach (var item in Items)
            {
                var entry = new ToolStripMenuItem(item.Text);
                var clicked = item;
                entry.Click += (sender, e) => clicked.PerformClick();
                menu.Items.Add(entry);
            }
            menu.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Items.Count == 0) return;
            int x = Width - ArrowWidth;
            int y = Height / 2;
            pevent.Graphics.DrawLine(SystemPens.ControlDark, x, 4, x, Height - 5);
            pevent.Graphics.FillPolygon(SystemBrushes.ControlText,
                new[] { new Point(x + 4, y - 2), new Point(x + 12, y - 2), new Point(x + 8, y + 2) });
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
