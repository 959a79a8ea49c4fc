namespace LorveVio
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblTitreGestionPND = new System.Windows.Forms.Label();
            this.pnlPnd = new Telerik.WinControls.UI.RadPanel();
            this.chkPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_pnd = new System.Windows.Forms.PictureBox();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.chkElectronicPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_electronicpnd = new System.Windows.Forms.PictureBox();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.chkPrintCustomerRef = new Telerik.WinControls.UI.RadCheckBox();
            this.h_PrintCustomerRef = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.radPanel11 = new Telerik.WinControls.UI.RadPanel();
            this.lblNotificationMail = new Telerik.WinControls.UI.RadLabel();
            this.txtNotificationMail = new Telerik.WinControls.UI.RadTextBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.radPanel8 = new Telerik.WinControls.UI.RadPanel();
            this.chkGestionARElectronique = new Telerik.WinControls.UI.RadCheckBox();
            this.h_ARElectronique = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel19 = new Telerik.WinControls.UI.RadPanel();
            this.lblArchivageStandard = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageStandard = new Telerik.WinControls.UI.RadDropDownList();
            this.h_archivage = new System.Windows.Forms.PictureBox();
            this.pnlOptionPapier = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeEnveloppeRetour = new Telerik.WinControls.UI.RadTextBox();
            this.h_EnveloppeRetour = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lblTitrePageVerso = new System.Windows.Forms.Label();
            this.h_pageauverso = new System.Windows.Forms.PictureBox();
            this.chkAddPage = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.cboVerso = new Telerik.WinControls.UI.RadDropDownList();
            this.pnlDigiposte = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.labArchivageDigiposte = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageDigiposte = new Telerik.WinControls.UI.RadDropDownList();
            this.btnClose = new System.Windows.Forms.Button();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblTitreGestionPND);
            this.panel3.Location = new System.Drawing.Point(12, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(446, 22);
            // 
            // lblTitreGestionPND
            // 
            this.lblTitreGestionPND.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitreGestionPND.Location = new System.Drawing.Point(0, 3);
            this.lblTitreGestionPND.Name = "lblTitreGestionPND";
            this.lblTitreGestionPND.Size = new System.Drawing.Size(446, 18);
            this.lblTitreGestionPND.Text = "Gestion des PND et de la référence";
            // 
            // pnlPnd
            // 
            this.pnlPnd.Controls.Add(this.chkPND);
            this.pnlPnd.Controls.Add(this.h_pnd);
            this.pnlPnd.Location = new System.Drawing.Point(12, 34);
            this.pnlPnd.Name = "pnlPnd";
            this.pnlPnd.Size = new System.Drawing.Size(446, 24);
            // 
            // chkPND
            // 
            this.chkPND.Location = new System.Drawing.Point(0, 2);
            this.chkPND.Name = "chkPND";
            this.chkPND.Size = new System.Drawing.Size(400, 20);
            this.chkPND.Text = "Gestion des PND (plis non distribués)";
            // 
            // h_pnd
            // 
            this.h_pnd.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_pnd.Location = new System.Drawing.Point(426, 4);
            this.h_pnd.Name = "h_pnd";
            this.h_pnd.Size = new System.Drawing.Size(16, 16);
            this.h_pnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.chkElectronicPND);
            this.radPanel2.Controls.Add(this.h_electronicpnd);
            this.radPanel2.Location = new System.Drawing.Point(12, 58);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(446, 24);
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
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.chkPrintCustomerRef);
            this.radPanel1.Controls.Add(this.h_PrintCustomerRef);
            this.radPanel1.Location = new System.Drawing.Point(12, 82);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(446, 24);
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
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(12, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 22);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(446, 18);
            this.label2.Text = "Notification";
            // 
            // radPanel11
            // 
            this.radPanel11.Controls.Add(this.lblNotificationMail);
            this.radPanel11.Controls.Add(this.txtNotificationMail);
            this.radPanel11.Location = new System.Drawing.Point(12, 136);
            this.radPanel11.Name = "radPanel11";
            this.radPanel11.Size = new System.Drawing.Size(446, 24);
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
            // panel13
            // 
            this.panel13.Controls.Add(this.label1);
            this.panel13.Location = new System.Drawing.Point(12, 166);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(446, 22);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(446, 18);
            this.label1.Text = "Accusé de réception";
            // 
            // radPanel8
            // 
            this.radPanel8.Controls.Add(this.chkGestionARElectronique);
            this.radPanel8.Controls.Add(this.h_ARElectronique);
            this.radPanel8.Location = new System.Drawing.Point(12, 190);
            this.radPanel8.Name = "radPanel8";
            this.radPanel8.Size = new System.Drawing.Size(446, 24);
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
            // panel5
            // 
            this.panel5.Controls.Add(this.radLabel1);
            this.panel5.Location = new System.Drawing.Point(12, 220);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(446, 22);
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel1.Location = new System.Drawing.Point(0, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(446, 18);
            this.radLabel1.Text = "Archivage";
            // 
            // radPanel19
            // 
            this.radPanel19.Controls.Add(this.lblArchivageStandard);
            this.radPanel19.Controls.Add(this.cboArchivageStandard);
            this.radPanel19.Controls.Add(this.h_archivage);
            this.radPanel19.Location = new System.Drawing.Point(12, 244);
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
            // pnlOptionPapier
            // 
            this.pnlOptionPapier.Controls.Add(this.panel10);
            this.pnlOptionPapier.Controls.Add(this.panel14);
            this.pnlOptionPapier.Controls.Add(this.panel4);
            this.pnlOptionPapier.Controls.Add(this.panel11);
            this.pnlOptionPapier.Location = new System.Drawing.Point(12, 274);
            this.pnlOptionPapier.Name = "pnlOptionPapier";
            this.pnlOptionPapier.Size = new System.Drawing.Size(446, 102);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.radLabel2);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(446, 22);
            // 
            // radLabel2
            // 
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel2.Location = new System.Drawing.Point(0, 3);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(446, 18);
            this.radLabel2.Text = "Options papier";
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
            this.panel4.Location = new System.Drawing.Point(0, 52);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(446, 24);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.chkAddPage);
            this.panel11.Controls.Add(this.radLabel6);
            this.panel11.Controls.Add(this.cboVerso);
            this.panel11.Location = new System.Drawing.Point(0, 78);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(446, 24);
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
            this.chkAddPage.Location = new System.Drawing.Point(0, 2);
            this.chkAddPage.Name = "chkAddPage";
            this.chkAddPage.Size = new System.Drawing.Size(150, 20);
            this.chkAddPage.Text = "Insérer une page";
            this.chkAddPage.CheckStateChanging += new Telerik.WinControls.UI.CheckStateChangingEventHandler(this.chkAddPage_CheckStateChanging);
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(166, 3);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(80, 18);
            this.radLabel6.Text = "au verso de :";
            // 
            // cboVerso
            // 
            this.cboVerso.Items.Add("la 1ère page");
            this.cboVerso.Items.Add("toutes les pages");
            this.cboVerso.Items.Add("la dernière page");
            this.cboVerso.Location = new System.Drawing.Point(250, 1);
            this.cboVerso.Name = "cboVerso";
            this.cboVerso.Size = new System.Drawing.Size(170, 20);
            // 
            // pnlDigiposte
            // 
            this.pnlDigiposte.Controls.Add(this.panel12);
            this.pnlDigiposte.Location = new System.Drawing.Point(12, 384);
            this.pnlDigiposte.Name = "pnlDigiposte";
            this.pnlDigiposte.Size = new System.Drawing.Size(446, 30);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.labArchivageDigiposte);
            this.panel12.Controls.Add(this.cboArchivageDigiposte);
            this.panel12.Location = new System.Drawing.Point(0, 3);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(446, 24);
            // 
            // labArchivageDigiposte
            // 
            this.labArchivageDigiposte.Location = new System.Drawing.Point(0, 3);
            this.labArchivageDigiposte.Name = "labArchivageDigiposte";
            this.labArchivageDigiposte.Size = new System.Drawing.Size(160, 18);
            this.labArchivageDigiposte.Text = "Archivage Digiposte :";
            // 
            // cboArchivageDigiposte
            // 
            this.cboArchivageDigiposte.Items.Add("5 ans");
            this.cboArchivageDigiposte.Items.Add("50 ans");
            this.cboArchivageDigiposte.Location = new System.Drawing.Point(166, 1);
            this.cboArchivageDigiposte.Name = "cboArchivageDigiposte";
            this.cboArchivageDigiposte.Size = new System.Drawing.Size(150, 20);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(370, 448);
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
            // dlgFindImage
            // 
            this.dlgFindImage.Filter = "Images (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            // 
            // AutresOptions
            // 
            this.ClientSize = new System.Drawing.Size(470, 486);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlPnd);
            this.Controls.Add(this.radPanel2);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.radPanel11);
            this.Controls.Add(this.panel13);
            this.Controls.Add(this.radPanel8);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.radPanel19);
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
