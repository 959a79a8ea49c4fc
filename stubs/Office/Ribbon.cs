// Plain stand-in for VSTO's ribbon (Microsoft.Office.Tools.Ribbon; stubs/Office, named in the
// README): plain objects holding what the ribbon Designers set. Each change is announced through
// PropertyChanged (and item lists through CollectionChanged) so that the launcher's window
// (stubs/OfficeHost) follows it; the launcher raises Load, Click and TextChanged as Office would.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { Control = control; }

        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonLoadImageEventArgs : EventArgs { }

    public abstract class RibbonComponent : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T Get<T>(T byDefault = default(T), [CallerMemberName] string property = null)
            => values.TryGetValue(property, out object value) ? (T)value : byDefault;

        protected void Set(object value, [CallerMemberName] string property = null)
        {
            values[property] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public string Label { get => Get<string>(); set => Set(value); }
        public object Tag { get; set; }

        /// <summary>
        /// These three do nothing in this stub, so each Set announces its change at once. VSTO's
        /// versions suspend and resume the component's layout logic while the Designer sets
        /// properties.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public bool Enabled { get => Get(true); set => Set(value); }
        public bool Visible { get => Get(true); set => Set(value); }
    }

    public class RibbonTab : RibbonComponent
    {
        public bool Visible { get => Get(true); set => Set(value); }
        public IList<RibbonGroup> Groups { get; } = new ObservableCollection<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public bool Visible { get => Get(true); set => Set(value); }
        public IList<RibbonControl> Items { get; } = new ObservableCollection<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public RibbonControlSize ControlSize { get => Get<RibbonControlSize>(); set => Set(value); }
        public Image Image { get => Get<Image>(); set => Set(value); }
        public bool ShowImage { get => Get<bool>(); set => Set(value); }
        public string OfficeImageId { get => Get<string>(); set => Set(value); }

        internal void RaiseClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonCheckBox : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public bool Checked { get => Get<bool>(); set => Set(value); }
        public string SuperTip { get => Get<string>(); set => Set(value); }

        /// <summary>A click toggles the box, then raises Click.</summary>
        internal void RaiseClick()
        {
            Checked = !Checked;
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonComboBox : RibbonControl
    {
        public event RibbonControlEventHandler TextChanged;

        public string Text { get => Get<string>(); set => Set(value); }
        public bool ShowLabel { get => Get(true); set => Set(value); }
        public IList<RibbonDropDownItem> Items { get; } = new ObservableCollection<RibbonDropDownItem>();

        /// <summary>The user typed or picked a text.</summary>
        internal void RaiseTextChanged(string text)
        {
            Text = text;
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonEditBox : RibbonControl
    {
        public event RibbonControlEventHandler TextChanged;

        public string Text { get => Get<string>(); set => Set(value); }

        internal void RaiseTextChanged(string text)
        {
            Text = text;
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonLabel : RibbonControl { }

    public class RibbonSeparator : RibbonControl { }

    public class RibbonDropDownItem : RibbonComponent { }

    public class RibbonFactory
    {
        /// <summary>The ribbons built on this factory, in their order of creation.</summary>
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonComboBox CreateRibbonComboBox() => new RibbonComboBox();
        public RibbonCheckBox CreateRibbonCheckBox() => new RibbonCheckBox();
        public RibbonEditBox CreateRibbonEditBox() => new RibbonEditBox();
        public RibbonLabel CreateRibbonLabel() => new RibbonLabel();
        public RibbonSeparator CreateRibbonSeparator() => new RibbonSeparator();
        public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItem();
    }

    public abstract class RibbonBase : Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        /// <summary>
        /// These are empty here as well. VSTO instead suspends the ribbon's layout logic until
        /// ResumeLayout is called.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }

        internal void RaiseLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }

        /// <summary>The ribbon of type T that the host created on this factory, or null.</summary>
        protected T GetRibbon<T>() where T : RibbonBase => factory.Ribbons.OfType<T>().FirstOrDefault();
    }
}
