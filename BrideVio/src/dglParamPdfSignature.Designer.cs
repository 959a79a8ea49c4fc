namespace BrideVio
{
    partial class dglParamPdfSignature
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labOptionsEnvoi = new Telerik.WinControls.UI.RadLabel();
            this.picInfoBulle = new System.Windows.Forms.PictureBox();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.cboModeEnvoi = new Telerik.WinControls.UI.RadDropDownList();
            this.labParamRechercheAdresse = new Telerik.WinControls.UI.RadLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkMethode = new Telerik.WinControls.UI.RadCheckBox();
            this.h_rechercheavance = new System.Windows.Forms.PictureBox();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.lblpdfTopMargin = new Telerik.WinControls.UI.RadLabel();
            this.txtPdfMarginTop = new Telerik.WinControls.UI.RadTextBox();
            this.lblcmHautDocument = new Telerik.WinControls.UI.RadLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPdfMarginLeft = new Telerik.WinControls.UI.RadTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPdfMarginWidth = new Telerik.WinControls.UI.RadTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPdfMarginHeight = new Telerik.WinControls.UI.RadTextBox();
            this.btnDefZoneAdresse = new System.Windows.Forms.Button();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeRegroupement = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeregroupement = new System.Windows.Forms.PictureBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngRefGroupe = new Telerik.WinControls.UI.RadTextBox();
            this.h_lngregroupement = new System.Windows.Forms.PictureBox();
            this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.txtMail = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeemail = new System.Windows.Forms.PictureBox();
            this.radPanel7 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.txtMobile = new Telerik.WinControls.UI.RadTextBox();
            this.h_termemobile = new System.Windows.Forms.PictureBox();
            this.radPanel8 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngMobile = new Telerik.WinControls.UI.RadTextBox();
            this.h_lngmobile = new System.Windows.Forms.PictureBox();
            this.radPanel12 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.txtNomDestinataire = new Telerik.WinControls.UI.RadTextBox();
            this.h_termenomdestinataire = new System.Windows.Forms.PictureBox();
            this.radTextBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.radPanel11 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeNewDocument = new System.Windows.Forms.PictureBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_lngNewDocument = new System.Windows.Forms.PictureBox();
            this.radPanel9 = new Telerik.WinControls.UI.RadPanel();
            this.lblFondDePage = new Telerik.WinControls.UI.RadLabel();
            this.cboFondDePage = new Telerik.WinControls.UI.RadDropDownList();
            this.chkFondPageOu = new Telerik.WinControls.UI.RadCheckBox();
            this.labAutres = new Telerik.WinControls.UI.RadLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkSuppressionFichier = new Telerik.WinControls.UI.RadCheckBox();
            this.h_supprimeimport = new System.Windows.Forms.PictureBox();
            this.radPanel10 = new Telerik.WinControls.UI.RadPanel();
            this.btnTestParam = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // labOptionsEnvoi
            // 
            this.labOptionsEnvoi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labOptionsEnvoi.Location = new System.Drawing.Point(12, 8);
            this.labOptionsEnvoi.Name = "labOptionsEnvoi";
            this.labOptionsEnvoi.Size = new System.Drawing.Size(496, 18);
            this.labOptionsEnvoi.Text = "Options d'envoi";
            // 
            // picInfoBulle
            // 
            this.picInfoBulle.Location = new System.Drawing.Point(308, 4);
            this.picInfoBulle.Name = "picInfoBulle";
            this.picInfoBulle.Size = new System.Drawing.Size(200, 24);
            this.picInfoBulle.Visible = false;
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(12, 35);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(180, 18);
            this.radLabel10.Text = "Action :";
            // 
            // cboModeEnvoi
            // 
            this.cboModeEnvoi.Items.Add("Signer et envoyer pour signature");
            this.cboModeEnvoi.Items.Add("Face à face");
            this.cboModeEnvoi.Items.Add("Signer et envoyer");
            this.cboModeEnvoi.Items.Add("Circuits personnalisés");
            this.cboModeEnvoi.Location = new System.Drawing.Point(198, 33);
            this.cboModeEnvoi.Name = "cboModeEnvoi";
            this.cboModeEnvoi.Size = new System.Drawing.Size(250, 20);
            this.cboModeEnvoi.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboModeEnvoi_SelectedIndexChanged);
            // 
            // labParamRechercheAdresse
            // 
            this.labParamRechercheAdresse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labParamRechercheAdresse.Location = new System.Drawing.Point(12, 64);
            this.labParamRechercheAdresse.Name = "labParamRechercheAdresse";
            this.labParamRechercheAdresse.Size = new System.Drawing.Size(496, 18);
            this.labParamRechercheAdresse.Text = "Paramètres de recherche du destinataire";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkMethode);
            this.panel1.Controls.Add(this.h_rechercheavance);
            this.panel1.Location = new System.Drawing.Point(12, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 24);
            // 
            // chkMethode
            // 
            this.chkMethode.Location = new System.Drawing.Point(0, 2);
            this.chkMethode.Name = "chkMethode";
            this.chkMethode.Size = new System.Drawing.Size(300, 20);
            this.chkMethode.Text = "Méthode de recherche avancée";
            // 
            // h_rechercheavance
            // 
            this.h_rechercheavance.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_rechercheavance.Location = new System.Drawing.Point(306, 4);
            this.h_rechercheavance.Name = "h_rechercheavance";
            this.h_rechercheavance.Size = new System.Drawing.Size(16, 16);
            this.h_rechercheavance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.radLabel11);
            this.radPanel2.Controls.Add(this.label4);
            this.radPanel2.Controls.Add(this.lblpdfTopMargin);
            this.radPanel2.Controls.Add(this.txtPdfMarginTop);
            this.radPanel2.Controls.Add(this.lblcmHautDocument);
            this.radPanel2.Controls.Add(this.label1);
            this.radPanel2.Controls.Add(this.txtPdfMarginLeft);
            this.radPanel2.Controls.Add(this.label2);
            this.radPanel2.Controls.Add(this.txtPdfMarginWidth);
            this.radPanel2.Controls.Add(this.label3);
            this.radPanel2.Controls.Add(this.txtPdfMarginHeight);
            this.radPanel2.Controls.Add(this.btnDefZoneAdresse);
            this.radPanel2.Location = new System.Drawing.Point(12, 116);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(496, 126);
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(0, 3);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(200, 18);
            this.radLabel11.Text = "Zone de l'adresse du destinataire";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(204, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 18);
            this.label4.Text = "(en millimètres) :";
            // 
            // lblpdfTopMargin
            // 
            this.lblpdfTopMargin.Location = new System.Drawing.Point(0, 29);
            this.lblpdfTopMargin.Name = "lblpdfTopMargin";
            this.lblpdfTopMargin.Size = new System.Drawing.Size(164, 18);
            this.lblpdfTopMargin.Text = "Haut :";
            // 
            // txtPdfMarginTop
            // 
            this.txtPdfMarginTop.Location = new System.Drawing.Point(170, 27);
            this.txtPdfMarginTop.Name = "txtPdfMarginTop";
            this.txtPdfMarginTop.Size = new System.Drawing.Size(60, 20);
            this.txtPdfMarginTop.Validating += new System.ComponentModel.CancelEventHandler(this.txtPdfMarginTop_Validating);
            // 
            // lblcmHautDocument
            // 
            this.lblcmHautDocument.Location = new System.Drawing.Point(236, 29);
            this.lblcmHautDocument.Name = "lblcmHautDocument";
            this.lblcmHautDocument.Size = new System.Drawing.Size(200, 18);
            this.lblcmHautDocument.Text = "depuis le haut du document";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 18);
            this.label1.Text = "Gauche :";
            // 
            // txtPdfMarginLeft
            // 
            this.txtPdfMarginLeft.Location = new System.Drawing.Point(170, 53);
            this.txtPdfMarginLeft.Name = "txtPdfMarginLeft";
            this.txtPdfMarginLeft.Size = new System.Drawing.Size(60, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 18);
            this.label2.Text = "Largeur :";
            // 
            // txtPdfMarginWidth
            // 
            this.txtPdfMarginWidth.Location = new System.Drawing.Point(170, 79);
            this.txtPdfMarginWidth.Name = "txtPdfMarginWidth";
            this.txtPdfMarginWidth.Size = new System.Drawing.Size(60, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(164, 18);
            this.label3.Text = "Hauteur :";
            // 
            // txtPdfMarginHeight
            // 
            this.txtPdfMarginHeight.Location = new System.Drawing.Point(170, 105);
            this.txtPdfMarginHeight.Name = "txtPdfMarginHeight";
            this.txtPdfMarginHeight.Size = new System.Drawing.Size(60, 20);
            // 
            // btnDefZoneAdresse
            // 
            this.btnDefZoneAdresse.Location = new System.Drawing.Point(286, 100);
            this.btnDefZoneAdresse.Name = "btnDefZoneAdresse";
            this.btnDefZoneAdresse.Size = new System.Drawing.Size(210, 24);
            this.btnDefZoneAdresse.Text = "Définir les zones de recherche...";
            this.btnDefZoneAdresse.Click += new System.EventHandler(this.btnDefZoneAdresse_Click);
            // 
            // radLabel9
            // 
            this.radLabel9.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel9.Location = new System.Drawing.Point(12, 246);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(496, 18);
            this.radLabel9.Text = "Termes de recherche";
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.radLabel1);
            this.radPanel3.Controls.Add(this.txtCodeRegroupement);
            this.radPanel3.Controls.Add(this.h_termeregroupement);
            this.radPanel3.Controls.Add(this.radLabel2);
            this.radPanel3.Controls.Add(this.txtLngRefGroupe);
            this.radPanel3.Controls.Add(this.h_lngregroupement);
            this.radPanel3.Location = new System.Drawing.Point(12, 268);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(496, 50);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(0, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(180, 18);
            this.radLabel1.Text = "Terme de regroupement :";
            // 
            // txtCodeRegroupement
            // 
            this.txtCodeRegroupement.Location = new System.Drawing.Point(186, 1);
            this.txtCodeRegroupement.Name = "txtCodeRegroupement";
            this.txtCodeRegroupement.Size = new System.Drawing.Size(250, 20);
            this.txtCodeRegroupement.Validating += new System.ComponentModel.CancelEventHandler(this.txtCodeRegroupement_Validating);
            // 
            // h_termeregroupement
            // 
            this.h_termeregroupement.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeregroupement.Location = new System.Drawing.Point(442, 3);
            this.h_termeregroupement.Name = "h_termeregroupement";
            this.h_termeregroupement.Size = new System.Drawing.Size(16, 16);
            this.h_termeregroupement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(0, 29);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(180, 18);
            this.radLabel2.Text = "Nombre de caractères :";
            // 
            // txtLngRefGroupe
            // 
            this.txtLngRefGroupe.Location = new System.Drawing.Point(186, 27);
            this.txtLngRefGroupe.Name = "txtLngRefGroupe";
            this.txtLngRefGroupe.Size = new System.Drawing.Size(40, 20);
            this.txtLngRefGroupe.TextChanged += new System.EventHandler(this.txtLngRefGroupe_TextChanged);
            // 
            // h_lngregroupement
            // 
            this.h_lngregroupement.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_lngregroupement.Location = new System.Drawing.Point(232, 29);
            this.h_lngregroupement.Name = "h_lngregroupement";
            this.h_lngregroupement.Size = new System.Drawing.Size(16, 16);
            this.h_lngregroupement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel5
            // 
            this.radPanel5.Controls.Add(this.radLabel3);
            this.radPanel5.Controls.Add(this.txtMail);
            this.radPanel5.Controls.Add(this.h_termeemail);
            this.radPanel5.Location = new System.Drawing.Point(12, 322);
            this.radPanel5.Name = "radPanel5";
            this.radPanel5.Size = new System.Drawing.Size(496, 24);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(0, 3);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(180, 18);
            this.radLabel3.Text = "Terme de l'adresse e-mail :";
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(186, 1);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(250, 20);
            // 
            // h_termeemail
            // 
            this.h_termeemail.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeemail.Location = new System.Drawing.Point(442, 3);
            this.h_termeemail.Name = "h_termeemail";
            this.h_termeemail.Size = new System.Drawing.Size(16, 16);
            this.h_termeemail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel7
            // 
            this.radPanel7.Controls.Add(this.radLabel4);
            this.radPanel7.Controls.Add(this.txtMobile);
            this.radPanel7.Controls.Add(this.h_termemobile);
            this.radPanel7.Location = new System.Drawing.Point(12, 348);
            this.radPanel7.Name = "radPanel7";
            this.radPanel7.Size = new System.Drawing.Size(496, 24);
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(0, 3);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(180, 18);
            this.radLabel4.Text = "Terme du n° de mobile :";
            // 
            // txtMobile
            // 
            this.txtMobile.Location = new System.Drawing.Point(186, 1);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(250, 20);
            // 
            // h_termemobile
            // 
            this.h_termemobile.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termemobile.Location = new System.Drawing.Point(442, 3);
            this.h_termemobile.Name = "h_termemobile";
            this.h_termemobile.Size = new System.Drawing.Size(16, 16);
            this.h_termemobile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel8
            // 
            this.radPanel8.Controls.Add(this.radLabel5);
            this.radPanel8.Controls.Add(this.txtLngMobile);
            this.radPanel8.Controls.Add(this.h_lngmobile);
            this.radPanel8.Location = new System.Drawing.Point(12, 374);
            this.radPanel8.Name = "radPanel8";
            this.radPanel8.Size = new System.Drawing.Size(496, 24);
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(0, 3);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(180, 18);
            this.radLabel5.Text = "Nombre de caractères :";
            // 
            // txtLngMobile
            // 
            this.txtLngMobile.Location = new System.Drawing.Point(186, 1);
            this.txtLngMobile.Name = "txtLngMobile";
            this.txtLngMobile.Size = new System.Drawing.Size(40, 20);
            // 
            // h_lngmobile
            // 
            this.h_lngmobile.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_lngmobile.Location = new System.Drawing.Point(232, 3);
            this.h_lngmobile.Name = "h_lngmobile";
            this.h_lngmobile.Size = new System.Drawing.Size(16, 16);
            this.h_lngmobile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel12
            // 
            this.radPanel12.Controls.Add(this.radLabel12);
            this.radPanel12.Controls.Add(this.txtNomDestinataire);
            this.radPanel12.Controls.Add(this.h_termenomdestinataire);
            this.radPanel12.Controls.Add(this.radTextBox1);
            this.radPanel12.Controls.Add(this.pictureBox1);
            this.radPanel12.Location = new System.Drawing.Point(12, 400);
            this.radPanel12.Name = "radPanel12";
            this.radPanel12.Size = new System.Drawing.Size(496, 24);
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(0, 3);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.Size = new System.Drawing.Size(180, 18);
            this.radLabel12.Text = "Terme du nom du destinataire :";
            // 
            // txtNomDestinataire
            // 
            this.txtNomDestinataire.Location = new System.Drawing.Point(186, 1);
            this.txtNomDestinataire.Name = "txtNomDestinataire";
            this.txtNomDestinataire.Size = new System.Drawing.Size(250, 20);
            // 
            // h_termenomdestinataire
            // 
            this.h_termenomdestinataire.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termenomdestinataire.Location = new System.Drawing.Point(442, 3);
            this.h_termenomdestinataire.Name = "h_termenomdestinataire";
            this.h_termenomdestinataire.Size = new System.Drawing.Size(16, 16);
            this.h_termenomdestinataire.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radTextBox1
            // 
            this.radTextBox1.Name = "radTextBox1";
            this.radTextBox1.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Visible = false;
            // 
            // radPanel11
            // 
            this.radPanel11.Controls.Add(this.radLabel6);
            this.radPanel11.Controls.Add(this.radLabel8);
            this.radPanel11.Controls.Add(this.txtCodeNewDocument);
            this.radPanel11.Controls.Add(this.h_termeNewDocument);
            this.radPanel11.Controls.Add(this.radLabel7);
            this.radPanel11.Controls.Add(this.txtLngNewDocument);
            this.radPanel11.Controls.Add(this.h_lngNewDocument);
            this.radPanel11.Location = new System.Drawing.Point(12, 430);
            this.radPanel11.Name = "radPanel11";
            this.radPanel11.Size = new System.Drawing.Size(496, 76);
            // 
            // radLabel6
            // 
            this.radLabel6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel6.Location = new System.Drawing.Point(0, 4);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(496, 18);
            this.radLabel6.Text = "Nouveau document";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(0, 27);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(180, 18);
            this.radLabel8.Text = "Terme de nouveau document :";
            // 
            // txtCodeNewDocument
            // 
            this.txtCodeNewDocument.Location = new System.Drawing.Point(186, 25);
            this.txtCodeNewDocument.Name = "txtCodeNewDocument";
            this.txtCodeNewDocument.Size = new System.Drawing.Size(250, 20);
            // 
            // h_termeNewDocument
            // 
            this.h_termeNewDocument.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeNewDocument.Location = new System.Drawing.Point(442, 27);
            this.h_termeNewDocument.Name = "h_termeNewDocument";
            this.h_termeNewDocument.Size = new System.Drawing.Size(16, 16);
            this.h_termeNewDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(0, 53);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(180, 18);
            this.radLabel7.Text = "Nombre de caractères :";
            // 
            // txtLngNewDocument
            // 
            this.txtLngNewDocument.Location = new System.Drawing.Point(186, 51);
            this.txtLngNewDocument.Name = "txtLngNewDocument";
            this.txtLngNewDocument.Size = new System.Drawing.Size(40, 20);
            // 
            // h_lngNewDocument
            // 
            this.h_lngNewDocument.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_lngNewDocument.Location = new System.Drawing.Point(232, 53);
            this.h_lngNewDocument.Name = "h_lngNewDocument";
            this.h_lngNewDocument.Size = new System.Drawing.Size(16, 16);
            this.h_lngNewDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel9
            // 
            this.radPanel9.Controls.Add(this.lblFondDePage);
            this.radPanel9.Controls.Add(this.cboFondDePage);
            this.radPanel9.Controls.Add(this.chkFondPageOu);
            this.radPanel9.Location = new System.Drawing.Point(12, 510);
            this.radPanel9.Name = "radPanel9";
            this.radPanel9.Size = new System.Drawing.Size(496, 52);
            // 
            // lblFondDePage
            // 
            this.lblFondDePage.Location = new System.Drawing.Point(0, 3);
            this.lblFondDePage.Name = "lblFondDePage";
            this.lblFondDePage.Size = new System.Drawing.Size(180, 18);
            this.lblFondDePage.Text = "Fond de page :";
            // 
            // cboFondDePage
            // 
            this.cboFondDePage.Location = new System.Drawing.Point(186, 1);
            this.cboFondDePage.Name = "cboFondDePage";
            this.cboFondDePage.Size = new System.Drawing.Size(250, 20);
            this.cboFondDePage.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboFondDePage_SelectedIndexChanged);
            // 
            // chkFondPageOu
            // 
            this.chkFondPageOu.Location = new System.Drawing.Point(186, 28);
            this.chkFondPageOu.Name = "chkFondPageOu";
            this.chkFondPageOu.Size = new System.Drawing.Size(300, 20);
            this.chkFondPageOu.Text = "Uniquement sur la 1ère page";
            // 
            // labAutres
            // 
            this.labAutres.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labAutres.Location = new System.Drawing.Point(12, 566);
            this.labAutres.Name = "labAutres";
            this.labAutres.Size = new System.Drawing.Size(496, 18);
            this.labAutres.Text = "Autres";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkSuppressionFichier);
            this.panel2.Controls.Add(this.h_supprimeimport);
            this.panel2.Location = new System.Drawing.Point(12, 588);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(496, 24);
            // 
            // chkSuppressionFichier
            // 
            this.chkSuppressionFichier.Location = new System.Drawing.Point(0, 2);
            this.chkSuppressionFichier.Name = "chkSuppressionFichier";
            this.chkSuppressionFichier.Size = new System.Drawing.Size(300, 20);
            this.chkSuppressionFichier.Text = "Supprimer le fichier importé";
            // 
            // h_supprimeimport
            // 
            this.h_supprimeimport.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_supprimeimport.Location = new System.Drawing.Point(306, 4);
            this.h_supprimeimport.Name = "h_supprimeimport";
            this.h_supprimeimport.Size = new System.Drawing.Size(16, 16);
            this.h_supprimeimport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel10
            // 
            this.radPanel10.Controls.Add(this.btnTestParam);
            this.radPanel10.Controls.Add(this.btnOk);
            this.radPanel10.Controls.Add(this.btnCancel);
            this.radPanel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel10.Location = new System.Drawing.Point(0, 618);
            this.radPanel10.Name = "radPanel10";
            this.radPanel10.Size = new System.Drawing.Size(520, 44);
            // 
            // btnTestParam
            // 
            this.btnTestParam.Location = new System.Drawing.Point(12, 9);
            this.btnTestParam.Name = "btnTestParam";
            this.btnTestParam.Size = new System.Drawing.Size(160, 26);
            this.btnTestParam.Text = "Tester le paramétrage...";
            this.btnTestParam.Click += new System.EventHandler(this.btnTestParam_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(330, 9);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 26);
            this.btnOk.Text = "Valider";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(423, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 26);
            this.btnCancel.Text = "Annuler";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dlgFindFile
            // 
            this.dlgFindFile.Filter = "Fichiers PDF (*.pdf)|*.pdf";
            this.dlgFindFile.Title = "Sélectionner un fichier PDF";
            // 
            // dlgFindImage
            // 
            this.dlgFindImage.Filter = "Images (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            // 
            // dglParamPdfSignature
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 662);
            this.Controls.Add(this.labOptionsEnvoi);
            this.Controls.Add(this.picInfoBulle);
            this.Controls.Add(this.radLabel10);
            this.Controls.Add(this.cboModeEnvoi);
            this.Controls.Add(this.labParamRechercheAdresse);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.radPanel2);
            this.Controls.Add(this.radLabel9);
            this.Controls.Add(this.radPanel3);
            this.Controls.Add(this.radPanel5);
            this.Controls.Add(this.radPanel7);
            this.Controls.Add(this.radPanel8);
            this.Controls.Add(this.radPanel12);
            this.Controls.Add(this.radPanel11);
            this.Controls.Add(this.radPanel9);
            this.Controls.Add(this.labAutres);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.radPanel10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dglParamPdfSignature";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paramètres d'import des documents à signer";
            this.Load += new System.EventHandler(this.dglParamPdf_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
