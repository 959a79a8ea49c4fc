namespace DalleTro
{
    partial class frmZone
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel pnlGauche;
        private Telerik.WinControls.UI.RadPdfViewer PdfViewer;
        private Telerik.WinControls.UI.RadLabel lblResultat;
        private Telerik.WinControls.UI.RadLabel lblAdresse;
        private Telerik.WinControls.UI.RadLabel lblRegroupement;
        public System.Windows.Forms.TextBox txtAdresse;
        public System.Windows.Forms.TextBox txtRegroupement;
        private System.Windows.Forms.TextBox txtResultAdresse;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private System.Windows.Forms.Panel pnlCourrier;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadLabel lblResultAdresse;
        private Telerik.WinControls.UI.RadLabel lblResultRegroupement;
        public System.Windows.Forms.TextBox txtResultRegroupement;
        private System.Windows.Forms.Panel pnlResultEmail;
        public System.Windows.Forms.TextBox txtResultEmail;
        private Telerik.WinControls.UI.RadLabel lblResultEmail;
        private System.Windows.Forms.Panel pnlResultPortable;
        public System.Windows.Forms.TextBox txtResultPortable;
        private Telerik.WinControls.UI.RadLabel lblResultPortable;
        private System.Windows.Forms.Panel pnlResultReference;
        public System.Windows.Forms.TextBox txtResultReference;
        private Telerik.WinControls.UI.RadLabel lblresultReference;
        private System.Windows.Forms.Panel pnlBouton;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnValider;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirAdresse;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirRegroupement;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirNomPrenom;
        private Telerik.WinControls.UI.RadMenuItem mnuIdNomPrenom;
        private Telerik.WinControls.UI.RadMenuItem mnuValNomPrenom;
        private Telerik.WinControls.UI.RadMenuItem mnuIdRegroupement;
        private Telerik.WinControls.UI.RadButton btnSupprimerRegroupement;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadMenuItem mnuRegroupeAdresse;
        public System.Windows.Forms.Panel pnlRechercheAvancee;
        private System.Windows.Forms.PictureBox h_rechercheavance;
        public Telerik.WinControls.UI.RadCheckBox chkMethode;
        private System.Windows.Forms.Panel pnlPortable;
        private Telerik.WinControls.UI.RadButton btnSupprimerPortable;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirPortable;
        private Telerik.WinControls.UI.RadMenuItem mnuIdPortable;
        private Telerik.WinControls.UI.RadMenuItem mnuValPortable;
        public System.Windows.Forms.TextBox txtMobile;
        private Telerik.WinControls.UI.RadLabel lblPortable;
        private System.Windows.Forms.Panel pnlEmail;
        private Telerik.WinControls.UI.RadButton btnSupprimerEmail;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirEmail;
        private Telerik.WinControls.UI.RadMenuItem mnuIdEmail;
        private Telerik.WinControls.UI.RadMenuItem mnuValEmail;
        public System.Windows.Forms.TextBox txtEmail;
        private Telerik.WinControls.UI.RadLabel lblEmail;
        private System.Windows.Forms.Panel pnlReference;
        private Telerik.WinControls.UI.RadButton btnSupprimerRefInterne;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirRefInterne;
        private Telerik.WinControls.UI.RadMenuItem mnuIdRefInterne;
        private Telerik.WinControls.UI.RadMenuItem mnuValRefInterne;
        public System.Windows.Forms.TextBox txtRefInterne;
        private Telerik.WinControls.UI.RadLabel lblReference;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel pnlNbCaractereMobile;
        private System.Windows.Forms.Panel pnlNbCaractMobile;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox txtLngMobile;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboTypeRechercheMobile;
        private System.Windows.Forms.Panel pnlNbCaractereRef;
        private System.Windows.Forms.Panel pnlNbCaractRef;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txtLngRefInterne;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboTypeRechercheRef;
        private System.Windows.Forms.Panel pnlNbCaractereRegroupement;
        private System.Windows.Forms.Panel pnlNbCaractGroupe;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txtLngRefGroupe;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTypeRechercheGroupe;
        private System.Windows.Forms.Panel pnlRuptureDetailsChgtValeur;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private System.Windows.Forms.Panel pnlRuptureDetailsPage;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private System.Windows.Forms.Panel pnlRupture;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirChgmtValeur;
        private Telerik.WinControls.UI.RadMenuItem mnuIdChgmtValeur;
        private Telerik.WinControls.UI.RadMenuItem mnuValChgmtValeur;
        private System.Windows.Forms.Panel pnlRuptureDetailsTerme;
        private Telerik.WinControls.UI.RadSplitButton btnDefinirZoneTerme;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadButton btnSupprimerTerme;
        private Telerik.WinControls.UI.RadButton btnSupprimerChgmtValeur;
        public System.Windows.Forms.TextBox tbTermeCherche;
        private System.Windows.Forms.Panel pnlNbCaractereRuptureChgmtValeur;
        private System.Windows.Forms.Panel pnlNbCaractValeurChercher;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox tbLngChgmtValeur;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboTypeRechercheRuptureChgmtValeur;
        public System.Windows.Forms.ComboBox cboTypeRupture;
        private System.Windows.Forms.Panel pnlValeurChercher;
        public System.Windows.Forms.TextBox txtCritereRupture;
        public System.Windows.Forms.TextBox tbNbPages;
        public System.Windows.Forms.TextBox tbValeurChercheeChgmtValeur;
        public System.Windows.Forms.TextBox tbZoneTerme;
        private System.Windows.Forms.Panel pnlResultatValeur;
        public System.Windows.Forms.TextBox txtValeurCherchee;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private System.Windows.Forms.Label lblAvertissementRupture;
    }
}
