// Stand-in for Telerik UI for WinForms (stubs/Telerik, named in the README): RadPageView is a
// TabControl whose pages are RadPageViewPages, and RadGridView a DataGridView with Telerik's
// column types; both raise the Telerik events that the product handles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadPageViewPage : TabPage
    {
        public string Title { get; set; }
    }

    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        public RadPageViewCancelEventArgs(RadPageViewPage page)
        {
            Page = page;
        }

        public RadPageViewPage Page { get; }
    }

    public class RadPageView : TabControl, ISupportInitialize
    {
        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; }
        }

        public IEnumerable<RadPageViewPage> Pages
        {
            get { return TabPages.OfType<RadPageViewPage>(); }
        }

        /// <summary>Raised before another page is shown; Cancel keeps the current one.</summary>
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            var args = new RadPageViewCancelEventArgs(e.TabPage as RadPageViewPage);
            SelectedPageChanging?.Invoke(this, args);
            if (args.Cancel) e.Cancel = true;
            base.OnSelecting(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
    }

    public abstract class GridViewDataColumn : DataGridViewColumn
    {
        protected GridViewDataColumn(DataGridViewCell cellTemplate) : base(cellTemplate)
        {
        }

        /// <summary>The property of the bound items that the column shows.</summary>
        public string FieldName
        {
            get { return DataPropertyName; }
            set { DataPropertyName = value; }
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() : base(new DataGridViewTextBoxCell())
        {
        }
    }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn() : base(new DataGridViewCheckBoxCell())
        {
        }
    }

    public class RadGridView : DataGridView
    {
        public new event GridViewCellEventHandler CellDoubleClick;

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            CellDoubleClick?.Invoke(this, new GridViewCellEventArgs());
        }
    }
}
