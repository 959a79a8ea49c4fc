/*
 * Lists the custom document properties of the active Excel workbook whose names start with "Sign",
 * and deletes the one chosen along with each same-named shape on the "Signatures Visuelles" sheet.
 * Load fills the combo box. After each confirmed delete, the properties are read again and the
 * list is rebuilt, so the combo box and the cached collection stay in step with the workbook.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TWUI = Telerik.WinControls.UI;
using Office = Microsoft.Office.Core;

namespace BrideVio
{
    public class dlgDeleteSignature : Form
    {
        /// <summary>
        /// Collection from the last refresh. The delete handler looks the key up here, so a refresh
        /// must run first, as Load does.
        /// </summary>
        private Office.DocumentProperties EsyComProperties;
        private IContainer components;
        private ComboBox cboSignature;
        private Button btnDelete;
        private Button btnFermer;
        private TWUI.RadLabel radLabel10;
        private TWUI.RadLabel labOptionsEnvoi;

        public dlgDeleteSignature()
        {
            InitializeComponent();
        }

        private void dlgDeleteSignature_Load(object sender, EventArgs e)
        {
            RefreshConSignature();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Souhaitez-vous supprimer la signature " + cboSignature.Text, "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Each item begins with the property name and a ':', so the text before the first
                // ':' is the key to delete. The zone drawn under that name goes with it.
                string Nom = cboSignature.Text.Split(':')[0];
                EsyComProperties[Nom].Delete();
                // Every shape on that sheet whose name equals the key is deleted, not only the
                // first one.
                foreach (Microsoft.Office.Interop.Excel.Shape Zone in new clsFunction().ChercheOnglet("Signatures Visuelles").Shapes)
                    if (Zone.Name == Nom) Zone.Delete();
                RefreshConSignature();
            }
        }


        private void btnFermer_Click(object sender, EventArgs e)
        {
            // The control box is hidden, so this button (also the Escape key, as CancelButton)
            // closes the dialog.
            Dispose();
        }

        private void RefreshConSignature()
        {
            // The properties are re-read from the active workbook on every refresh, so a deleted
            // one drops out of the list.
            EsyComProperties = (Office.DocumentProperties)Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;
            cboSignature.Items.Clear();
            foreach (Office.DocumentProperty p in EsyComProperties)
            {
                if (p.Name.StartsWith("Sign"))
                {
                    // The value is ';'-separated: the first field says whose signature it is and
                    // the second gives the page. For example, "Sign1" = "organizationSignature;2"
                    // lists as "Sign1: Votre signature en page 2".
                    string[] valeurs = ((string)p.Value).Split(';');
                    string strTemp = "";
                    // A value with no ';' has no second field, and valeurs[1] throws for it.
                    if (valeurs[0] == "organizationSignature")
                        strTemp = p.Name + ": Votre signature en page " + valeurs[1];
                    else
                        strTemp = p.Name + ": Signature du destinataire en page " + valeurs[1];
                    cboSignature.Items.Add(strTemp);
                }
            }
            // Delete is enabled before the placeholder is added, so only real signatures count and
            // the placeholder text can never reach the delete.
            btnDelete.Enabled = cboSignature.Items.Count > 0;
            if (cboSignature.Items.Count == 0)
            {
                cboSignature.Items.Add("Aucune signature apposée sur ce document");
            }
            // Index 0 always exists here, because the placeholder fills an otherwise empty list.
            cboSignature.SelectedIndex = 0;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter is wired to btnDelete as AcceptButton, so it opens the same confirmation prompt.
        /// Load is hooked here, which is how the list first gets filled.
        /// </summary>
        private void InitializeComponent()
        {
            cboSignature = new ComboBox();
            btnDelete = new Button();
            btnFermer = new Button();
            radLabel10 = new TWUI.RadLabel();
            labOptionsEnvoi = new TWUI.RadLabel();
            ((ISupportInitialize)radLabel10).BeginInit();
            ((ISupportInitialize)labOptionsEnvoi).BeginInit();
            SuspendLayout();
            // 
            // cboSignature
            // 
            cboSignature.FormattingEnabled = true;
            cboSignature.Location = new Point(217, 35);
            cboSignature.Name = "cboSignature";
            cboSignature.Size = new Size(298, 21);
            cboSignature.TabIndex = 0;
            // 
            // btnDelete
            // 
            btnDelete.Location = new Point(316, 62);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(100, 24);
            btnDelete.TabIndex = 1;
            btnDelete.Text = "Supprimer";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // 
            // btnFermer
            // 
            btnFermer.Location = new Point(422, 62);
            btnFermer.Name = "btnFermer";
            btnFermer.Size = new Size(93, 23);
            btnFermer.TabIndex = 2;
            btnFermer.Text = "Fermer";
            btnFermer.UseVisualStyleBackColor = true;
            btnFermer.Click += new EventHandler(btnFermer_Click);
            // 
            // radLabel10
            // 
            radLabel10.Location = new Point(13, 35);
            radLabel10.Name = "radLabel10";
            radLabel10.Size = new Size(198, 18);
            radLabel10.TabIndex = 72;
            radLabel10.Text = "Sélectionner la signature à supprimer :";
            // 
            // labOptionsEnvoi
            // 
            labOptionsEnvoi.Font = new Font("Calibri", 12F, FontStyle.Bold);
            labOptionsEnvoi.Location = new Point(12, 12);
            labOptionsEnvoi.Name = "labOptionsEnvoi";
            labOptionsEnvoi.Size = new Size(80, 24);
            labOptionsEnvoi.TabIndex = 71;
            labOptionsEnvoi.Text = "Signatures";
            // 
            // dlgDeleteSignature
            // 
            AcceptButton = btnDelete;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnFermer;
            ClientSize = new Size(524, 97);
            ControlBox = false;
            Controls.Add(radLabel10);
            Controls.Add(labOptionsEnvoi);
            Controls.Add(btnFermer);
            Controls.Add(btnDelete);
            Controls.Add(cboSignature);
            Name = "dlgDeleteSignature";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Suppression de signature";
            Load += new EventHandler(dlgDeleteSignature_Load);
            ((ISupportInitialize)radLabel10).EndInit();
            ((ISupportInitialize)labOptionsEnvoi).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
