/*
 * Fixed-size dialog prefilled with page 1; pressing Enter or clicking OK closes it with
 * DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrideVio
{
    /// <summary>
    /// Demande le numéro de la page du PDF où placer la signature visuelle (txtNumPage).
    /// </summary>
    public class dlgNumPage : Form
    {
        /// <summary>
        /// Public so the caller can read the raw text afterwards; nothing here checks that it is a
        /// number.
        /// </summary>
        public TextBox txtNumPage;
        private Label lblNumPage;
        private Button btnOk;

        public dlgNumPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblNumPage = new Label();
            txtNumPage = new TextBox();
            btnOk = new Button();
            SuspendLayout();
            // 
            // lblNumPage
            // 
            lblNumPage.AutoSize = true;
            lblNumPage.Location = new Point(12, 15);
            lblNumPage.Name = "lblNumPage";
            lblNumPage.Text = "Numéro de la page de la signature :";
            // 
            // txtNumPage
            // 
            txtNumPage.Location = new Point(210, 12);
            txtNumPage.Name = "txtNumPage";
            txtNumPage.Size = new Size(50, 20);
            txtNumPage.Text = "1";
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(185, 45);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.Text = "OK";
            // 
            // dlgNumPage
            // 
            AcceptButton = btnOk;
            ClientSize = new Size(275, 80);
            Controls.Add(lblNumPage);
            Controls.Add(txtNumPage);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dlgNumPage";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Zenrevio Office";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
