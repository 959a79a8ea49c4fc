namespace BrideVio
{
    partial class AutresOptions
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.chkPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_pnd = new System.Windows.Forms.PictureBox();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.lblNotificationMail = new Telerik.WinControls.UI.RadLabel();
            this.txtNotificationMail = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel6 = new Telerik.WinControls.UI.RadPanel();
            this.chkElectronicPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_electronicpnd = new System.Windows.Forms.PictureBox();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.chkPrintCustomerRef = new Telerik.WinControls.UI.RadCheckBox();
            this.h_PrintCustomerRef = new System.Windows.Forms.PictureBox();
            this.radPanel13 = new Telerik.WinControls.UI.RadPanel();
            this.chkGestionARElectronique = new Telerik.WinControls.UI.RadCheckBox();
            this.h_ARElectronique = new System.Windows.Forms.PictureBox();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel19 = new Telerik.WinControls.UI.RadPanel();
            this.lblArchivageStandard = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageStandard = new Telerik.WinControls.UI.RadDropDownList();
            this.h_archivage = new System.Windows.Forms.PictureBox();
            this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel16 = new Telerik.WinControls.UI.RadPanel();
            this.chkAjoutMarge = new Telerik.WinControls.UI.RadCheckBox();
            this.h_ajoutMarge = new System.Windows.Forms.PictureBox();
            this.pnlOptionPapier = new System.Windows.Forms.Panel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeEnveloppeRetour = new Telerik.WinControls.UI.RadTextBox();
            this.h_EnveloppeRetour = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblTitrePageVerso = new System.Windows.Forms.Label();
            this.h_pageauverso = new System.Windows.Forms.PictureBox();
            this.chkAddPage = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.cboVerso = new Telerik.WinControls.UI.RadDropDownList();
            this.pnlDigiposte = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labArchivageDigiposte = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageDigiposte = new Telerik.WinControls.UI.RadDropDownList();
            this.btnClose = new System.Windows.Forms.Button();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // radLabel6
            // 
            this.radLabel6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel6.Location = new System.Drawing.Point(12, 10);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(446, 18);
            this.radLabel6.Text = "Options complémentaires de l'envoi";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Controls.Add(this.chkPND);
            this.radPanel1.Controls.Add(this.h_pnd);
            this.radPanel1.Controls.Add(this.radPanel3);
            this.radPanel1.Controls.Add(this.radPanel6);
            this.radPanel1.Controls.Add(this.radPanel2);
            this.radPanel1.Controls.Add(this.radPanel13);
            this.radPanel1.Location = new System.Drawing.Point(12, 34);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(446, 150);
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel1.Location = new System.Drawing.Point(0, 4);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(446, 18);
            this.radLabel1.Text = "Plis non distribués et accusés de réception";
            // 
            // chkPND
            // 
            this.chkPND.Location = new System.Drawing.Point(0, 28);
            this.chkPND.Name = "chkPND";
            this.chkPND.Size = new System.Drawing.Size(400, 20);
            this.chkPND.Text = "Gestion des PND (plis non distribués)";
            // 
            // h_pnd
            // 
            this.h_pnd.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_pnd.Location = new System.Drawing.Point(426, 30);
            this.h_pnd.Name = "h_pnd";
            this.h_pnd.Size = new System.Drawing.Size(16, 16);
            this.h_pnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.lblNotificationMail);
            this.radPanel3.Controls.Add(this.txtNotificationMail);
            this.radPanel3.Location = new System.Drawing.Point(0, 52);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(446, 24);
            // 
            // lblNotificationMail
            // 
            this.lblNotificationMail.Location = new System.Drawing.Point(0, 3);
            this.lblNotificationMail.Name = "lblNotificationMail";
            this.lblNotificationMail.Size = new System.Drawing.Size(160, 18);
            this.lblNotificationMail.Text = "E-mail de notification :";
            // 
            // txtNotificationMail
            // 
            this.txtNotificationMail.Location = new System.Drawing.Point(166, 1);
            this.txtNotificationMail.Name = "txtNotificationMail";
            this.txtNotificationMail.Size = new System.Drawing.Size(254, 20);
            this.txtNotificationMail.Validating += new System.ComponentModel.CancelEventHandler(this.txtNotificationMail_Validating);
            // 
            // radPanel6
            // 
            this.radPanel6.Controls.Add(this.chkElectronicPND);
            this.radPanel6.Controls.Add(this.h_electronicpnd);
            this.radPanel6.Location = new System.Drawing.Point(0, 78);
            this.radPanel6.Name = "radPanel6";
            this.radPanel6.Size = new System.Drawing.Size(446, 24);
            // 
            // chkElectronicPND
            // 
            this.chkElectronicPND.Location = new System.Drawing.Point(0, 2);
            this.chkElectronicPND.Name = "chkElectronicPND";
            this.chkElectronicPND.Size = new System.Drawing.Size(400, 20);
            this.chkElectronicPND.Text = "Recevoir les PND sous forme électronique";
            // 
            // h_electronicpnd
            // 
            this.h_electronicpnd.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_electronicpnd.Location = new System.Drawing.Point(426, 4);
            this.h_electronicpnd.Name = "h_electronicpnd";
            this.h_electronicpnd.Size = new System.Drawing.Size(16, 16);
            this.h_electronicpnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.chkPrintCustomerRef);
            this.radPanel2.Controls.Add(this.h_PrintCustomerRef);
            this.radPanel2.Location = new System.Drawing.Point(0, 102);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(446, 24);
            // 
            // chkPrintCustomerRef
            // 
            this.chkPrintCustomerRef.Location = new System.Drawing.Point(0, 2);
            this.chkPrintCustomerRef.Name = "chkPrintCustomerRef";
            this.chkPrintCustomerRef.Size = new System.Drawing.Size(400, 20);
            this.chkPrintCustomerRef.Text = "Imprimer la référence du courrier";
            // 
            // h_PrintCustomerRef
            // 
            this.h_PrintCustomerRef.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_PrintCustomerRef.Location = new System.Drawing.Point(426, 4);
            this.h_PrintCustomerRef.Name = "h_PrintCustomerRef";
            this.h_PrintCustomerRef.Size = new System.Drawing.Size(16, 16);
            this.h_PrintCustomerRef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel13
            // 
            this.radPanel13.Controls.Add(this.chkGestionARElectronique);
            this.radPanel13.Controls.Add(this.h_ARElectronique);
            this.radPanel13.Location = new System.Drawing.Point(0, 126);
            this.radPanel13.Name = "radPanel13";
            this.radPanel13.Size = new System.Drawing.Size(446, 24);
            // 
            // chkGestionARElectronique
            // 
            this.chkGestionARElectronique.Location = new System.Drawing.Point(0, 2);
            this.chkGestionARElectronique.Name = "chkGestionARElectronique";
            this.chkGestionARElectronique.Size = new System.Drawing.Size(400, 20);
            this.chkGestionARElectronique.Text = "Recevoir l'accusé de réception sous forme électronique";
            // 
            // h_ARElectronique
            // 
            this.h_ARElectronique.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_ARElectronique.Location = new System.Drawing.Point(426, 4);
            this.h_ARElectronique.Name = "h_ARElectronique";
            this.h_ARElectronique.Size = new System.Drawing.Size(16, 16);
            this.h_ARElectronique.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.radLabel2);
            this.radPanel4.Controls.Add(this.radPanel19);
            this.radPanel4.Location = new System.Drawing.Point(12, 192);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(446, 48);
            // 
            // radLabel2
            // 
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel2.Location = new System.Drawing.Point(0, 4);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(446, 18);
            this.radLabel2.Text = "Archivage";
            // 
            // radPanel19
            // 
            this.radPanel19.Controls.Add(this.lblArchivageStandard);
            this.radPanel19.Controls.Add(this.cboArchivageStandard);
            this.radPanel19.Controls.Add(this.h_archivage);
            this.radPanel19.Location = new System.Drawing.Point(0, 24);
            this.radPanel19.Name = "radPanel19";
            this.radPanel19.Size = new System.Drawing.Size(446, 24);
            // 
            // lblArchivageStandard
            // 
            this.lblArchivageStandard.Location = new System.Drawing.Point(0, 3);
            this.lblArchivageStandard.Name = "lblArchivageStandard";
            this.lblArchivageStandard.Size = new System.Drawing.Size(160, 18);
            this.lblArchivageStandard.Text = "Archivage (€) :";
            // 
            // cboArchivageStandard
            // 
            this.cboArchivageStandard.Items.Add("Aucun");
            this.cboArchivageStandard.Items.Add("1 an");
            this.cboArchivageStandard.Items.Add("3 ans");
            this.cboArchivageStandard.Items.Add("6 ans");
            this.cboArchivageStandard.Items.Add("10 ans");
            this.cboArchivageStandard.Items.Add("11 ans");
            this.cboArchivageStandard.Location = new System.Drawing.Point(166, 1);
            this.cboArchivageStandard.Name = "cboArchivageStandard";
            this.cboArchivageStandard.Size = new System.Drawing.Size(150, 20);
            // 
            // h_archivage
            // 
            this.h_archivage.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_archivage.Location = new System.Drawing.Point(322, 3);
            this.h_archivage.Name = "h_archivage";
            this.h_archivage.Size = new System.Drawing.Size(16, 16);
            this.h_archivage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel5
            // 
            this.radPanel5.Controls.Add(this.radLabel4);
            this.radPanel5.Controls.Add(this.radPanel16);
            this.radPanel5.Location = new System.Drawing.Point(12, 248);
            this.radPanel5.Name = "radPanel5";
            this.radPanel5.Size = new System.Drawing.Size(446, 48);
            // 
            // radLabel4
            // 
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel4.Location = new System.Drawing.Point(0, 4);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(446, 18);
            this.radLabel4.Text = "Mise en page";
            // 
            // radPanel16
            // 
            this.radPanel16.Controls.Add(this.chkAjoutMarge);
            this.radPanel16.Controls.Add(this.h_ajoutMarge);
            this.radPanel16.Location = new System.Drawing.Point(0, 24);
            this.radPanel16.Name = "radPanel16";
            this.radPanel16.Size = new System.Drawing.Size(446, 24);
            // 
            // chkAjoutMarge
            // 
            this.chkAjoutMarge.Location = new System.Drawing.Point(0, 2);
            this.chkAjoutMarge.Name = "chkAjoutMarge";
            this.chkAjoutMarge.Size = new System.Drawing.Size(400, 20);
            this.chkAjoutMarge.Text = "Ajouter une marge pour les mentions postales";
            // 
            // h_ajoutMarge
            // 
            this.h_ajoutMarge.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_ajoutMarge.Location = new System.Drawing.Point(426, 4);
            this.h_ajoutMarge.Name = "h_ajoutMarge";
            this.h_ajoutMarge.Size = new System.Drawing.Size(16, 16);
            this.h_ajoutMarge.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pnlOptionPapier
            // 
            this.pnlOptionPapier.Controls.Add(this.radLabel5);
            this.pnlOptionPapier.Controls.Add(this.panel14);
            this.pnlOptionPapier.Controls.Add(this.panel4);
            this.pnlOptionPapier.Location = new System.Drawing.Point(12, 304);
            this.pnlOptionPapier.Name = "pnlOptionPapier";
            this.pnlOptionPapier.Size = new System.Drawing.Size(446, 106);
            // 
            // radLabel5
            // 
            this.radLabel5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel5.Location = new System.Drawing.Point(0, 4);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(446, 18);
            this.radLabel5.Text = "Options papier";
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.radLabel7);
            this.panel14.Controls.Add(this.txtCodeEnveloppeRetour);
            this.panel14.Controls.Add(this.h_EnveloppeRetour);
            this.panel14.Location = new System.Drawing.Point(0, 24);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(446, 24);
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(0, 3);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(160, 18);
            this.radLabel7.Text = "Code enveloppe retour :";
            // 
            // txtCodeEnveloppeRetour
            // 
            this.txtCodeEnveloppeRetour.Location = new System.Drawing.Point(166, 1);
            this.txtCodeEnveloppeRetour.Name = "txtCodeEnveloppeRetour";
            this.txtCodeEnveloppeRetour.Size = new System.Drawing.Size(150, 20);
            // 
            // h_EnveloppeRetour
            // 
            this.h_EnveloppeRetour.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_EnveloppeRetour.Location = new System.Drawing.Point(322, 3);
            this.h_EnveloppeRetour.Name = "h_EnveloppeRetour";
            this.h_EnveloppeRetour.Size = new System.Drawing.Size(16, 16);
            this.h_EnveloppeRetour.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblTitrePageVerso);
            this.panel4.Controls.Add(this.h_pageauverso);
            this.panel4.Controls.Add(this.chkAddPage);
            this.panel4.Controls.Add(this.radLabel3);
            this.panel4.Controls.Add(this.cboVerso);
            this.panel4.Location = new System.Drawing.Point(0, 52);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(446, 54);
            // 
            // lblTitrePageVerso
            // 
            this.lblTitrePageVerso.Location = new System.Drawing.Point(0, 3);
            this.lblTitrePageVerso.Name = "lblTitrePageVerso";
            this.lblTitrePageVerso.Size = new System.Drawing.Size(400, 18);
            this.lblTitrePageVerso.Text = "Insertion d'une page au verso";
            // 
            // h_pageauverso
            // 
            this.h_pageauverso.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_pageauverso.Location = new System.Drawing.Point(426, 3);
            this.h_pageauverso.Name = "h_pageauverso";
            this.h_pageauverso.Size = new System.Drawing.Size(16, 16);
            this.h_pageauverso.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // chkAddPage
            // 
            this.chkAddPage.Location = new System.Drawing.Point(0, 30);
            this.chkAddPage.Name = "chkAddPage";
            this.chkAddPage.Size = new System.Drawing.Size(150, 20);
            this.chkAddPage.Text = "Insérer une page";
            this.chkAddPage.CheckStateChanging += new Telerik.WinControls.UI.CheckStateChangingEventHandler(this.chkAddPage_CheckStateChanging);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(166, 31);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(80, 18);
            this.radLabel3.Text = "au verso de :";
            // 
            // cboVerso
            // 
            this.cboVerso.Items.Add("la 1ère page");
            this.cboVerso.Items.Add("toutes les pages");
            this.cboVerso.Items.Add("la dernière page");
            this.cboVerso.Location = new System.Drawing.Point(250, 29);
            this.cboVerso.Name = "cboVerso";
            this.cboVerso.Size = new System.Drawing.Size(170, 20);
            // 
            // pnlDigiposte
            // 
            this.pnlDigiposte.Controls.Add(this.panel13);
            this.pnlDigiposte.Controls.Add(this.labArchivageDigiposte);
            this.pnlDigiposte.Controls.Add(this.cboArchivageDigiposte);
            this.pnlDigiposte.Location = new System.Drawing.Point(12, 418);
            this.pnlDigiposte.Name = "pnlDigiposte";
            this.pnlDigiposte.Size = new System.Drawing.Size(446, 52);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.label1);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(446, 22);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(446, 18);
            this.label1.Text = "Digiposte";
            // 
            // labArchivageDigiposte
            // 
            this.labArchivageDigiposte.Location = new System.Drawing.Point(0, 29);
            this.labArchivageDigiposte.Name = "labArchivageDigiposte";
            this.labArchivageDigiposte.Size = new System.Drawing.Size(160, 18);
            this.labArchivageDigiposte.Text = "Archivage Digiposte :";
            // 
            // cboArchivageDigiposte
            // 
            this.cboArchivageDigiposte.Items.Add("5 ans");
            this.cboArchivageDigiposte.Items.Add("50 ans");
            this.cboArchivageDigiposte.Location = new System.Drawing.Point(166, 27);
            this.cboArchivageDigiposte.Name = "cboArchivageDigiposte";
            this.cboArchivageDigiposte.Size = new System.Drawing.Size(150, 20);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(370, 480);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 26);
            this.btnClose.Text = "Fermer";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dlgFindFile
            // 
            this.dlgFindFile.Filter = "Fichiers PDF (*.pdf)|*.pdf";
            this.dlgFindFile.Title = "Sélectionner la page à insérer au verso";
            // 
            // AutresOptions
            // 
            this.ClientSize = new System.Drawing.Size(470, 518);
            this.Controls.Add(this.radLabel6);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radPanel4);
            this.Controls.Add(this.radPanel5);
            this.Controls.Add(this.pnlOptionPapier);
            this.Controls.Add(this.pnlDigiposte);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutresOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Autres options";
            this.Load += new System.EventHandler(this.AutresOptions_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
