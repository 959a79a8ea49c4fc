namespace BrideVio.Ribbon_ReplicateRows
{
    partial class Ribbon_ReplicateRows
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ntxtReplicate = new Telerik.WinControls.UI.RadTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ntxtReplicate
            // 
            this.ntxtReplicate.Location = new System.Drawing.Point(12, 14);
            this.ntxtReplicate.Name = "ntxtReplicate";
            this.ntxtReplicate.Size = new System.Drawing.Size(236, 20);
            this.ntxtReplicate.Text = "1";
            this.ntxtReplicate.TextChanging += new Telerik.WinControls.TextChangingEventHandler(this.ntxtReplicate_TextChanging);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(168, 42);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.Text = "OK";
            // 
            // Ribbon_ReplicateRows
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(260, 76);
            this.Controls.Add(this.ntxtReplicate);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Ribbon_ReplicateRows";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nombre de lignes à répliquer";
            this.Load += new System.EventHandler(this.Ribbon_ReplicateRows_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Ribbon_ReplicateRows_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadTextBox ntxtReplicate;
        private System.Windows.Forms.Button btnOk;
    }
}
