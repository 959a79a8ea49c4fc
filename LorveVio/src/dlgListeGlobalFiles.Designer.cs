namespace LorveVio
{
    partial class dlgListeGlobalFiles
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.LstGlobalFile = new Telerik.WinControls.UI.RadListControl();
            this.radPanel6 = new Telerik.WinControls.UI.RadPanel();
            this.btnAddAnnexe = new System.Windows.Forms.Button();
            this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
            this.btnMonte = new System.Windows.Forms.Button();
            this.btnDescend = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.lineShape1 = new Microsoft.VisualBasic.PowerPacks.LineShape();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.chkAnnexeDevant = new System.Windows.Forms.CheckBox();
            this.btnEnreg = new System.Windows.Forms.Button();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(456, 18);
            this.label1.Text = "Annexes jointes à chaque courrier (double-clic pour ouvrir) :";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.LstGlobalFile);
            this.radPanel1.Location = new System.Drawing.Point(12, 34);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(340, 210);
            // 
            // LstGlobalFile
            // 
            this.LstGlobalFile.Name = "LstGlobalFile";
            this.LstGlobalFile.Size = new System.Drawing.Size(340, 210);
            this.LstGlobalFile.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.LstGlobalFile_SelectedIndexChanged);
            this.LstGlobalFile.DoubleClick += new System.EventHandler(this.LstGlobalFile_DoubleClick);
            // 
            // radPanel6
            // 
            this.radPanel6.Controls.Add(this.btnAddAnnexe);
            this.radPanel6.Location = new System.Drawing.Point(360, 34);
            this.radPanel6.Name = "radPanel6";
            this.radPanel6.Size = new System.Drawing.Size(108, 32);
            // 
            // btnAddAnnexe
            // 
            this.btnAddAnnexe.Name = "btnAddAnnexe";
            this.btnAddAnnexe.Size = new System.Drawing.Size(108, 26);
            this.btnAddAnnexe.Text = "Ajouter...";
            this.btnAddAnnexe.Click += new System.EventHandler(this.btnAddAnnexe_Click);
            // 
            // radPanel5
            // 
            this.radPanel5.Controls.Add(this.btnMonte);
            this.radPanel5.Controls.Add(this.btnDescend);
            this.radPanel5.Controls.Add(this.btnDelete);
            this.radPanel5.Location = new System.Drawing.Point(360, 74);
            this.radPanel5.Name = "radPanel5";
            this.radPanel5.Size = new System.Drawing.Size(108, 96);
            // 
            // btnMonte
            // 
            this.btnMonte.Enabled = false;
            this.btnMonte.Name = "btnMonte";
            this.btnMonte.Size = new System.Drawing.Size(108, 26);
            this.btnMonte.Text = "Monter";
            this.btnMonte.Click += new System.EventHandler(this.btnMonte_Click);
            // 
            // btnDescend
            // 
            this.btnDescend.Enabled = false;
            this.btnDescend.Location = new System.Drawing.Point(0, 32);
            this.btnDescend.Name = "btnDescend";
            this.btnDescend.Size = new System.Drawing.Size(108, 26);
            this.btnDescend.Text = "Descendre";
            this.btnDescend.Click += new System.EventHandler(this.btnDescend_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(0, 64);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(108, 26);
            this.btnDelete.Text = "Supprimer";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // shapeContainer1
            // 
            this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.lineShape1});
            this.shapeContainer1.Location = new System.Drawing.Point(0, 252);
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Size = new System.Drawing.Size(480, 4);
            // 
            // lineShape1
            // 
            this.lineShape1.Name = "lineShape1";
            this.lineShape1.X1 = 12;
            this.lineShape1.X2 = 468;
            this.lineShape1.Y1 = 1;
            this.lineShape1.Y2 = 1;
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.chkAnnexeDevant);
            this.radPanel3.Controls.Add(this.btnEnreg);
            this.radPanel3.Location = new System.Drawing.Point(12, 264);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(456, 56);
            // 
            // chkAnnexeDevant
            // 
            this.chkAnnexeDevant.Location = new System.Drawing.Point(0, 4);
            this.chkAnnexeDevant.Name = "chkAnnexeDevant";
            this.chkAnnexeDevant.Size = new System.Drawing.Size(330, 20);
            this.chkAnnexeDevant.Text = "Placer les annexes devant le courrier";
            this.chkAnnexeDevant.Click += new System.EventHandler(this.chkAnnexeDevant_Click);
            // 
            // btnEnreg
            // 
            this.btnEnreg.Location = new System.Drawing.Point(348, 28);
            this.btnEnreg.Name = "btnEnreg";
            this.btnEnreg.Size = new System.Drawing.Size(108, 26);
            this.btnEnreg.Text = "Fermer";
            this.btnEnreg.Click += new System.EventHandler(this.btnEnreg_Click);
            // 
            // dlgFindFile
            // 
            this.dlgFindFile.Filter = "Fichiers PDF (*.pdf)|*.pdf";
            this.dlgFindFile.Multiselect = true;
            this.dlgFindFile.Title = "Sélectionner les annexes à joindre";
            // 
            // dlgListeGlobalFiles
            // 
            this.CancelButton = this.btnEnreg;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radPanel6);
            this.Controls.Add(this.radPanel5);
            this.Controls.Add(this.shapeContainer1);
            this.Controls.Add(this.radPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgListeGlobalFiles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Annexes communes";
            this.Load += new System.EventHandler(this.dlgListeGlobalFiles_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgListeGlobalFiles_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
