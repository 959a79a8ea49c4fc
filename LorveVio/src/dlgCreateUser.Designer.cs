namespace LorveVio
{
    partial class dlgCreateUser
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNom = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtZenrevioUser = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.txtZenrevioPwd = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMailAdmin = new Telerik.WinControls.UI.RadTextBox();
            this.chkIsAdmin = new Telerik.WinControls.UI.RadCheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.label1);
            this.radPanel1.Controls.Add(this.txtNom);
            this.radPanel1.Location = new System.Drawing.Point(12, 12);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(396, 24);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 18);
            this.label1.Text = "Nom* :";
            // 
            // txtNom
            // 
            this.txtNom.Location = new System.Drawing.Point(156, 1);
            this.txtNom.Name = "txtNom";
            this.txtNom.Size = new System.Drawing.Size(236, 20);
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.label2);
            this.radPanel2.Controls.Add(this.txtZenrevioUser);
            this.radPanel2.Location = new System.Drawing.Point(12, 40);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(396, 24);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 18);
            this.label2.Text = "Identifiant Zenrevio* :";
            // 
            // txtZenrevioUser
            // 
            this.txtZenrevioUser.Location = new System.Drawing.Point(156, 1);
            this.txtZenrevioUser.Name = "txtZenrevioUser";
            this.txtZenrevioUser.Size = new System.Drawing.Size(236, 20);
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.label3);
            this.radPanel3.Controls.Add(this.txtZenrevioPwd);
            this.radPanel3.Location = new System.Drawing.Point(12, 68);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(396, 24);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 18);
            this.label3.Text = "Mot de passe* :";
            // 
            // txtZenrevioPwd
            // 
            this.txtZenrevioPwd.Location = new System.Drawing.Point(156, 1);
            this.txtZenrevioPwd.Name = "txtZenrevioPwd";
            this.txtZenrevioPwd.PasswordChar = '*';
            this.txtZenrevioPwd.Size = new System.Drawing.Size(236, 20);
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.label4);
            this.radPanel4.Controls.Add(this.txtMailAdmin);
            this.radPanel4.Location = new System.Drawing.Point(12, 96);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(396, 24);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 18);
            this.label4.Text = "E-mail administrateur :";
            // 
            // txtMailAdmin
            // 
            this.txtMailAdmin.Location = new System.Drawing.Point(156, 1);
            this.txtMailAdmin.Name = "txtMailAdmin";
            this.txtMailAdmin.Size = new System.Drawing.Size(236, 20);
            // 
            // chkIsAdmin
            // 
            this.chkIsAdmin.Location = new System.Drawing.Point(168, 126);
            this.chkIsAdmin.Name = "chkIsAdmin";
            this.chkIsAdmin.Size = new System.Drawing.Size(200, 20);
            this.chkIsAdmin.Text = "Administrateur";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(308, 158);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 26);
            this.btnSave.Text = "Enregistrer";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dlgCreateUser
            // 
            this.AcceptButton = this.btnSave;
            this.ClientSize = new System.Drawing.Size(420, 196);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radPanel2);
            this.Controls.Add(this.radPanel3);
            this.Controls.Add(this.radPanel4);
            this.Controls.Add(this.chkIsAdmin);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgCreateUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Utilisateur Zenrevio";
            this.Load += new System.EventHandler(this.dlgCreateUser_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
