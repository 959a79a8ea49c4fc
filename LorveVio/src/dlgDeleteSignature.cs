/*
 * Lets the user pick one of the active document's signature properties and delete it. On Load,
 * RefreshCboSignature caches the document's custom properties in EsyComProperties and fills the
 * combo box. btnDelete_Click asks for confirmation and deletes the chosen property through that
 * same cached collection. It then refreshes, so the list and the Delete button match the document
 * again.
 */
namespace LorveVio
{
    using Microsoft.Office.Core;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class dlgDeleteSignature : Form
    {
        /// <summary>
        /// Set by RefreshCboSignature, so Load must run before btnDelete_Click can look a key up
        /// here.
        /// </summary>
        private DocumentProperties EsyComProperties;
        private IContainer components;
        private ComboBox cboSignature;
        private Button btnDelete;
        private Button btnFermer;
        private RadLabel radLabel10;
        private RadLabel labOptionsEnvoi;

        public dlgDeleteSignature()
        {
            this.InitializeComponent();
        }

        private void dlgDeleteSignature_Load(object sender, EventArgs e)
        {
            this.RefreshCboSignature();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The prompt shows the full item text, for example "Sign1: Votre signature en page 2".
            if (MessageBox.Show("Souhaitez-vous supprimer la signature " + this.cboSignature.Text, "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Each item begins with the property name and a ':', so the text before the first
                // ':' is the key to delete.
                this.EsyComProperties[this.cboSignature.Text.Split(':')[0]].Delete();
                // The list is rebuilt from the document, so the deleted entry disappears; after
                // the last one, Delete is disabled and the placeholder is shown.
                this.RefreshCboSignature();
            }
        }

        private void btnFermer_Click(object sender, EventArgs e)
        {
            // Escape also ends here, because btnFermer is the CancelButton and the form has no
            // control box.
            base.Dispose();
        }

        /// <summary>
        /// Lists every custom document property whose name starts with "Sign". Its value is split
        /// on ';': the first field "organizationSignature" means the user's own signature, and
        /// anything else means the recipient's. The second field is the page, so each value needs
        /// at least one ';'.
        /// </summary>
        private void RefreshCboSignature()
        {
            this.EsyComProperties = (DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
            this.cboSignature.Items.Clear();
            
            foreach (DocumentProperty property in this.EsyComProperties)
            {
                // StartsWith(string) is case-sensitive, so a property named "sign1" is not listed.
                if (property.Name.StartsWith("Sign"))
                {
                    // The cast needs a string value. For example, "organizationSignature;2" splits
                    // to ["organizationSignature", "2"], which gives "Sign1: Votre signature en
                    // page 2".
                    string[] strArray = ((string)property.Value).Split(new char[] { ';' });
                    string item = "";
                    if (strArray[0] == "organizationSignature")
                    {
                        item = property.Name + ": Votre signature en page " + strArray[1];
                    }
                    else 
                    {
                        item = property.Name + ": Signature du destinataire en page " + strArray[1];
                    }

                    this.cboSignature.Items.Add(item);
                }
            }
            // Computed before the placeholder text is added, so Delete is enabled only when real
            // signatures exist.
            this.btnDelete.Enabled = this.cboSignature.Items.Count > 0;
            if (this.cboSignature.Items.Count == 0)
            {
                this.cboSignature.Items.Add("Aucune signature apposée sur ce document");
            }
            // The list always holds at least one entry here, so index 0 is valid.
            this.cboSignature.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter start a deletion, which still asks for confirmation first.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboSignature = new ComboBox();
            this.btnDelete = new Button();
            this.btnFermer = new Button();
            this.radLabel10 = new RadLabel();
            this.labOptionsEnvoi = new RadLabel();
            ((ISupportInitialize)this.radLabel10).BeginInit();
            ((ISupportInitialize)this.labOptionsEnvoi).BeginInit();
            this.SuspendLayout();
            // 
            // cboSignature
            // 
            this.cboSignature.FormattingEnabled = true;
            this.cboSignature.Location = new Point(217, 35);
            this.cboSignature.Name = "cboSignature";
            this.cboSignature.Size = new Size(298, 21);
            this.cboSignature.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(316, 62);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(100, 24);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Supprimer";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnFermer
            // 
            this.btnFermer.Location = new Point(422, 62);
            this.btnFermer.Name = "btnFermer";
            this.btnFermer.Size = new Size(93, 23);
            this.btnFermer.TabIndex = 2;
            this.btnFermer.Text = "Fermer";
            this.btnFermer.UseVisualStyleBackColor = true;
            this.btnFermer.Click += new EventHandler(this.btnFermer_Click);
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new Point(13, 35);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new Size(198, 18);
            this.radLabel10.TabIndex = 72;
            this.radLabel10.Text = "Sélectionner la signature à supprimer :";
            // 
            // labOptionsEnvoi
            // 
            this.labOptionsEnvoi.Font = new Font("Calibri", 12f, FontStyle.Bold);
            this.labOptionsEnvoi.Location = new Point(12, 12);
            this.labOptionsEnvoi.Name = "labOptionsEnvoi";
            this.labOptionsEnvoi.Size = new Size(80, 24);
            this.labOptionsEnvoi.TabIndex = 71;
            this.labOptionsEnvoi.Text = "Signatures";
            // 
            // dlgDeleteSignature
            // 
            this.AcceptButton = this.btnDelete;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnFermer;
            this.ClientSize = new Size(524, 97);
            this.ControlBox = false;
            this.Controls.Add(this.radLabel10);
            this.Controls.Add(this.labOptionsEnvoi);
            this.Controls.Add(this.btnFermer);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cboSignature);
            this.Name = "dlgDeleteSignature";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Suppression de signature";
            this.Load += new EventHandler(this.dlgDeleteSignature_Load);
            ((ISupportInitialize)this.radLabel10).EndInit();
            ((ISupportInitialize)this.labOptionsEnvoi).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
