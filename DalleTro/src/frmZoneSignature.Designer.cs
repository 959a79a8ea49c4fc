namespace DalleTro
{
    partial class frmZoneSignature
    {
        private System.ComponentModel.IContainer components = null;

        private Telerik.WinControls.UI.RadPdfViewer PdfViewer;
        private System.Windows.Forms.Panel pnlSignature;
        private System.Windows.Forms.Panel pnlDimensionSignature;
        public System.Windows.Forms.TextBox txtSignatureDestinataire2;
        public System.Windows.Forms.TextBox txtSignatureExpediteur;
        public System.Windows.Forms.TextBox txtSignatureDestinataire1;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Panel panel6;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private System.Windows.Forms.Button btnSignatureExpediteur;
        private System.Windows.Forms.Button btnSignatureDestinataire1;
        private System.Windows.Forms.Button btnSignatureDestinataire2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtSignatureDestinataire3;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private System.Windows.Forms.Button btnSignatureDestinataire3;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PdfViewer = new Telerik.WinControls.UI.RadPdfViewer();
            this.PdfViewer.Name = "PdfViewer";
            this.PdfViewer.Location = new System.Drawing.Point(0, 0);
            this.PdfViewer.Size = new System.Drawing.Size(615, 842);
            this.pnlSignature = new System.Windows.Forms.Panel();
            this.pnlSignature.Name = "pnlSignature";
            this.pnlSignature.Location = new System.Drawing.Point(615, 0);
            this.pnlSignature.Size = new System.Drawing.Size(330, 842);
            this.pnlSignature.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel6.Name = "panel6";
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Size = new System.Drawing.Size(330, 70);
            this.pnlSignature.Controls.Add(this.panel6);
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Location = new System.Drawing.Point(10, 8);
            this.radLabel11.Size = new System.Drawing.Size(310, 20);
            this.radLabel11.Text = "Zones de signature";
            this.panel6.Controls.Add(this.radLabel11);
            this.label2 = new System.Windows.Forms.Label();
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(10, 32);
            this.label2.Size = new System.Drawing.Size(310, 34);
            this.label2.Text = "Cliquez sur Tracer puis dessinez la zone sur la page.";
            this.panel6.Controls.Add(this.label2);
            this.pnlDimensionSignature = new System.Windows.Forms.Panel();
            this.pnlDimensionSignature.Name = "pnlDimensionSignature";
            this.pnlDimensionSignature.Location = new System.Drawing.Point(0, 75);
            this.pnlDimensionSignature.Size = new System.Drawing.Size(330, 250);
            this.pnlSignature.Controls.Add(this.pnlDimensionSignature);
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Location = new System.Drawing.Point(10, 5);
            this.radLabel9.Size = new System.Drawing.Size(200, 20);
            this.radLabel9.Text = "Expéditeur :";
            this.pnlDimensionSignature.Controls.Add(this.radLabel9);
            this.txtSignatureExpediteur = new System.Windows.Forms.TextBox();
            this.txtSignatureExpediteur.Name = "txtSignatureExpediteur";
            this.txtSignatureExpediteur.Location = new System.Drawing.Point(10, 29);
            this.txtSignatureExpediteur.Size = new System.Drawing.Size(230, 22);
            this.txtSignatureExpediteur.ReadOnly = true;
            this.pnlDimensionSignature.Controls.Add(this.txtSignatureExpediteur);
            this.btnSignatureExpediteur = new System.Windows.Forms.Button();
            this.btnSignatureExpediteur.Name = "btnSignatureExpediteur";
            this.btnSignatureExpediteur.Location = new System.Drawing.Point(245, 27);
            this.btnSignatureExpediteur.Size = new System.Drawing.Size(75, 26);
            this.btnSignatureExpediteur.Text = "Tracer";
            this.pnlDimensionSignature.Controls.Add(this.btnSignatureExpediteur);
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Location = new System.Drawing.Point(10, 65);
            this.radLabel6.Size = new System.Drawing.Size(200, 20);
            this.radLabel6.Text = "Destinataire 1 :";
            this.pnlDimensionSignature.Controls.Add(this.radLabel6);
            this.txtSignatureDestinataire1 = new System.Windows.Forms.TextBox();
            this.txtSignatureDestinataire1.Name = "txtSignatureDestinataire1";
            this.txtSignatureDestinataire1.Location = new System.Drawing.Point(10, 89);
            this.txtSignatureDestinataire1.Size = new System.Drawing.Size(230, 22);
            this.txtSignatureDestinataire1.ReadOnly = true;
            this.pnlDimensionSignature.Controls.Add(this.txtSignatureDestinataire1);
            this.btnSignatureDestinataire1 = new System.Windows.Forms.Button();
            this.btnSignatureDestinataire1.Name = "btnSignatureDestinataire1";
            this.btnSignatureDestinataire1.Location = new System.Drawing.Point(245, 87);
            this.btnSignatureDestinataire1.Size = new System.Drawing.Size(75, 26);
            this.btnSignatureDestinataire1.Text = "Tracer";
            this.pnlDimensionSignature.Controls.Add(this.btnSignatureDestinataire1);
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Location = new System.Drawing.Point(10, 125);
            this.radLabel7.Size = new System.Drawing.Size(200, 20);
            this.radLabel7.Text = "Destinataire 2 :";
            this.pnlDimensionSignature.Controls.Add(this.radLabel7);
            this.txtSignatureDestinataire2 = new System.Windows.Forms.TextBox();
            this.txtSignatureDestinataire2.Name = "txtSignatureDestinataire2";
            this.txtSignatureDestinataire2.Location = new System.Drawing.Point(10, 149);
            this.txtSignatureDestinataire2.Size = new System.Drawing.Size(230, 22);
            this.txtSignatureDestinataire2.ReadOnly = true;
            this.pnlDimensionSignature.Controls.Add(this.txtSignatureDestinataire2);
            this.btnSignatureDestinataire2 = new System.Windows.Forms.Button();
            this.btnSignatureDestinataire2.Name = "btnSignatureDestinataire2";
            this.btnSignatureDestinataire2.Location = new System.Drawing.Point(245, 147);
            this.btnSignatureDestinataire2.Size = new System.Drawing.Size(75, 26);
            this.btnSignatureDestinataire2.Text = "Tracer";
            this.pnlDimensionSignature.Controls.Add(this.btnSignatureDestinataire2);
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Location = new System.Drawing.Point(10, 185);
            this.radLabel5.Size = new System.Drawing.Size(200, 20);
            this.radLabel5.Text = "Destinataire 3 :";
            this.pnlDimensionSignature.Controls.Add(this.radLabel5);
            this.txtSignatureDestinataire3 = new System.Windows.Forms.TextBox();
            this.txtSignatureDestinataire3.Name = "txtSignatureDestinataire3";
            this.txtSignatureDestinataire3.Location = new System.Drawing.Point(10, 209);
            this.txtSignatureDestinataire3.Size = new System.Drawing.Size(230, 22);
            this.txtSignatureDestinataire3.ReadOnly = true;
            this.pnlDimensionSignature.Controls.Add(this.txtSignatureDestinataire3);
            this.btnSignatureDestinataire3 = new System.Windows.Forms.Button();
            this.btnSignatureDestinataire3.Name = "btnSignatureDestinataire3";
            this.btnSignatureDestinataire3.Location = new System.Drawing.Point(245, 207);
            this.btnSignatureDestinataire3.Size = new System.Drawing.Size(75, 26);
            this.btnSignatureDestinataire3.Text = "Tracer";
            this.pnlDimensionSignature.Controls.Add(this.btnSignatureDestinataire3);
            this.label1 = new System.Windows.Forms.Label();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(10, 330);
            this.label1.Size = new System.Drawing.Size(310, 34);
            this.label1.Text = "Les zones sont en millimètres : gauche:haut:hauteur:largeur.";
            this.pnlSignature.Controls.Add(this.label1);
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel4.Name = "panel4";
            this.panel4.Location = new System.Drawing.Point(0, 380);
            this.panel4.Size = new System.Drawing.Size(330, 40);
            this.pnlSignature.Controls.Add(this.panel4);
            this.btnValider = new System.Windows.Forms.Button();
            this.btnValider.Name = "btnValider";
            this.btnValider.Location = new System.Drawing.Point(130, 7);
            this.btnValider.Size = new System.Drawing.Size(90, 26);
            this.btnValider.Text = "Valider";
            this.panel4.Controls.Add(this.btnValider);
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Location = new System.Drawing.Point(230, 7);
            this.btnAnnuler.Size = new System.Drawing.Size(90, 26);
            this.btnAnnuler.Text = "Annuler";
            this.panel4.Controls.Add(this.btnAnnuler);
            this.Load += new System.EventHandler(this.frmZoneAdresse_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmZoneAdresse_FormClosing);
            this.PdfViewer.Paint += new System.Windows.Forms.PaintEventHandler(this.PdfViewer_Paint);
            this.PdfViewer.DocumentLoaded += new System.EventHandler(this.PdfViewer_DocumentLoaded);
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            this.btnSignatureExpediteur.Click += new System.EventHandler(this.btnTracer_Click);
            this.btnSignatureDestinataire1.Click += new System.EventHandler(this.btnTracer_Click);
            this.btnSignatureDestinataire2.Click += new System.EventHandler(this.btnTracer_Click);
            this.btnSignatureDestinataire3.Click += new System.EventHandler(this.btnTracer_Click);
            this.Controls.Add(this.PdfViewer);
            this.Controls.Add(this.pnlSignature);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(945, 842);
            this.Name = "frmZoneSignature";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zones de signature";
        }
    }
}
