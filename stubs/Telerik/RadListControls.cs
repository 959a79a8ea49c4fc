// Stand-in for Telerik UI for WinForms (stubs/Telerik, named in the README): RadDropDownList on
// ComboBox and RadListControl on ListBox, whose items are RadListDataItems and whose
// SelectedIndexChanged carries the new position.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadListDataItem
    {
        internal RadListDataItemCollection Owner;

        public string Text { get; set; } = "";

        /// <summary>A disabled item stays in the list but the user cannot pick it.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Position of the item in its list, -1 while it is in none.</summary>
        public int RowIndex
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        // The WinForms lists show the ToString of their items.
        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The items of a list, kept in the WinForms control's own item list.</summary>
    public class RadListDataItemCollection
    {
        private readonly IList _items;

        internal RadListDataItemCollection(IList items)
        {
            _items = items;
        }

        public RadListDataItem this[int index]
        {
            get { return (RadListDataItem)_items[index]; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public void Add(RadListDataItem item)
        {
            item.Owner = this;
            _items.Add(item);
        }

        public void Add(string text)
        {
            Add(new RadListDataItem { Text = text });
        }

        public void Clear()
        {
            _items.Clear();
        }

        internal int IndexOf(RadListDataItem item)
        {
            return _items.IndexOf(item);
        }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private int _lastEnabledIndex = -1;

        public RadDropDownList()
        {
            Items = new RadListDataItemCollection(base.Items);
        }

        public new RadListDataItemCollection Items { get; }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        // The user cannot choose a disabled item: the keyboard (the box has the focus) moves on to
        // the next enabled item, and a disabled item picked from the list brings the last enabled
        // choice back.
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (Focused && IsDisabled(SelectedIndex))
            {
                int step = SelectedIndex > _lastEnabledIndex ? 1 : -1;
                int next = SelectedIndex + step;
                while (IsDisabled(next)) next += step;
                SelectedIndex = next >= 0 && next < Items.Count ? next : LastEnabledIndex();
                return;
            }
            base.OnSelectedIndexChanged(e);
            if (!IsDisabled(SelectedIndex)) _lastEnabledIndex = SelectedIndex;
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (IsDisabled(SelectedIndex))
            {
                SelectedIndex = LastEnabledIndex();
                return;
            }
            base.OnSelectionChangeCommitted(e);
        }

        private int LastEnabledIndex()
        {
            return _lastEnabledIndex < Items.Count ? _lastEnabledIndex : -1;
        }

        private bool IsDisabled(int index)
        {
            return index >= 0 && index < Items.Count && !Items[index].Enabled;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadListControl : ListBox, ISupportInitialize
    {
        public RadListControl()
        {
            Items = new RadListDataItemCollection(base.Items);
        }

        public new RadListDataItemCollection Items { get; }

        /// <summary>The selected item, null when none is.</summary>
        public RadListDataItem ActiveItem
        {
            get { return SelectedIndex < 0 ? null : Items[SelectedIndex]; }
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
