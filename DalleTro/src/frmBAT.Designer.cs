namespace DalleTro
{
   partial class frmBAT
   {
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
         this.label1 = new System.Windows.Forms.Label();
         this.btnRecevoir = new System.Windows.Forms.Button();
         this.PdfNavigateur = new Telerik.WinControls.UI.RadPdfViewerNavigator();
         this.PdfViewer = new Telerik.WinControls.UI.RadPdfViewer();
         //
         // radPanel1
         //
         this.radPanel1.Controls.Add(this.label1);
         this.radPanel1.Controls.Add(this.btnRecevoir);
         this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.radPanel1.Name = "radPanel1";
         this.radPanel1.Size = new System.Drawing.Size(640, 44);
         //
         // label1
         //
         this.label1.Location = new System.Drawing.Point(10, 12);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(480, 20);
         this.label1.Text = "Bon à tirer de votre envoi.";
         //
         // btnRecevoir
         //
         this.btnRecevoir.Location = new System.Drawing.Point(500, 8);
         this.btnRecevoir.Name = "btnRecevoir";
         this.btnRecevoir.Size = new System.Drawing.Size(130, 28);
         this.btnRecevoir.Text = "Recevoir le BAT";
         this.btnRecevoir.Click += new System.EventHandler(this.btnRecevoir_Click);
         //
         // PdfNavigateur
         //
         this.PdfNavigateur.AssociatedViewer = this.PdfViewer;
         this.PdfNavigateur.Dock = System.Windows.Forms.DockStyle.Top;
         this.PdfNavigateur.Name = "PdfNavigateur";
         this.PdfNavigateur.Size = new System.Drawing.Size(640, 38);
         //
         // PdfViewer
         //
         this.PdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.PdfViewer.Name = "PdfViewer";
         //
         // frmBAT
         //
         this.ClientSize = new System.Drawing.Size(640, 880);
         this.Controls.Add(this.PdfViewer);
         this.Controls.Add(this.PdfNavigateur);
         this.Controls.Add(this.radPanel1);
         this.Name = "frmBAT";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Bon à tirer";
         this.Load += new System.EventHandler(this.frmBAT_Load);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBAT_FormClosing);
      }
   }
}
