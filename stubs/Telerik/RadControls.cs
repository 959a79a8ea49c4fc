// Stand-in for Telerik UI for WinForms (stubs/Telerik, named in the README): the simple Rad
// controls are thin subclasses of the matching WinForms controls, with only the Telerik members
// that the product calls added. ISupportInitialize is there because Telerik designers call
// BeginInit/EndInit on every Rad control.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    public class TextChangingEventArgs : CancelEventArgs
    {
        /// <summary>The text the box is about to take.</summary>
        public string NewValue { get; set; }
    }

    /// <summary>Declared as a form field only; nothing reads it.</summary>
    public class RootRadElement
    {
    }
}

namespace Telerik.WinControls.UI
{
    public delegate void CheckStateChangingEventHandler(object sender, CheckStateChangingEventArgs args);

    public class CheckStateChangingEventArgs : CancelEventArgs
    {
    }

    public class RadLabel : Label, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RibbonForm : Form
    {
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        private string _acceptedText = "";
        private bool _restoring;

        /// <summary>
        /// Raised for each change of Text. A handler that sets Cancel puts the previous text back.
        /// </summary>
        public event TextChangingEventHandler TextChanging;

        protected override void OnTextChanged(EventArgs e)
        {
            if (_restoring) return;
            var args = new TextChangingEventArgs { NewValue = Text };
            TextChanging?.Invoke(this, args);
            if (args.Cancel)
            {
                _restoring = true;
                Text = _acceptedText;
                _restoring = false;
                return;
            }
            _acceptedText = Text;
            base.OnTextChanged(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox()
        {
            // The click toggles the box itself, after asking CheckStateChanging.
            AutoCheck = false;
        }

        /// <summary>
        /// Raised before a click changes the box: Checked still holds the old state and a handler
        /// may set Cancel to keep it. Changes made from code through Checked do not raise it.
        /// </summary>
        public event CheckStateChangingEventHandler CheckStateChanging;

        protected override void OnClick(EventArgs e)
        {
            var args = new CheckStateChangingEventArgs();
            CheckStateChanging?.Invoke(this, args);
            if (!args.Cancel) Checked = !Checked;
            base.OnClick(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
