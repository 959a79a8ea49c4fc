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
    }
}
