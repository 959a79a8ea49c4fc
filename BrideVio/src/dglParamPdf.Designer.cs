namespace BrideVio
{
    partial class dglParamPdf
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlGeneral = new System.Windows.Forms.Panel();
            this.labOptionsEnvoi = new Telerik.WinControls.UI.RadLabel();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.cboModeEnvoi = new Telerik.WinControls.UI.RadDropDownList();
            this.cboModeEnvoiDigiposte = new Telerik.WinControls.UI.RadDropDownList();
            this.chkCommencerRecto = new Telerik.WinControls.UI.RadCheckBox();
            this.labParamRechercheAdresse = new Telerik.WinControls.UI.RadLabel();
            this.radPanel9 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.txtPdfMarginTop = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginLeft = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginWidth = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginHeight = new Telerik.WinControls.UI.RadTextBox();
            this.btnDefZoneAdresse = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkMethode = new Telerik.WinControls.UI.RadCheckBox();
            this.h_rechercheavance = new System.Windows.Forms.PictureBox();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.labRegroupementEnvoi = new System.Windows.Forms.Label();
            this.h_termeregroupement = new System.Windows.Forms.PictureBox();
            this.txtCodeRegroupement = new Telerik.WinControls.UI.RadTextBox();
            this.txtLngRefGroupe = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.labReferenceEnvoi = new Telerik.WinControls.UI.RadLabel();
            this.h_refcourrier = new System.Windows.Forms.PictureBox();
            this.h_matricule = new System.Windows.Forms.PictureBox();
            this.h_refFacture = new System.Windows.Forms.PictureBox();
            this.txtRefInterne = new Telerik.WinControls.UI.RadTextBox();
            this.txtLngRefInterne = new Telerik.WinControls.UI.RadTextBox();
            this.labRechercheComplementaire = new Telerik.WinControls.UI.RadLabel();
            this.pnlEmail = new Telerik.WinControls.UI.RadPanel();
            this.txtRechercheComplementaire = new Telerik.WinControls.UI.RadTextBox();
            this.h_email = new System.Windows.Forms.PictureBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtMobile = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel11 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeNewDocument = new System.Windows.Forms.PictureBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_lngNewDocument = new System.Windows.Forms.PictureBox();
            this.pnlAutres = new System.Windows.Forms.Panel();
            this.labAutres = new Telerik.WinControls.UI.RadLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkSuppressionFichier = new Telerik.WinControls.UI.RadCheckBox();
            this.h_supprimeimport = new System.Windows.Forms.PictureBox();
            this.pnlFondDePage = new System.Windows.Forms.Panel();
            this.lblFondDePage = new Telerik.WinControls.UI.RadLabel();
            this.cboFondDePage = new Telerik.WinControls.UI.RadDropDownList();
            this.chkFondPageOu = new Telerik.WinControls.UI.RadCheckBox();
            this.pnlButton = new Telerik.WinControls.UI.RadPanel();
            this.btnTestParam = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.Controls.Add(this.labOptionsEnvoi);
            this.pnlGeneral.Controls.Add(this.radLabel10);
            this.pnlGeneral.Controls.Add(this.cboModeEnvoi);
            this.pnlGeneral.Controls.Add(this.cboModeEnvoiDigiposte);
            this.pnlGeneral.Controls.Add(this.chkCommencerRecto);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.Size = new System.Drawing.Size(520, 84);
            // 
            // labOptionsEnvoi
            // 
            this.labOptionsEnvoi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labOptionsEnvoi.Location = new System.Drawing.Point(12, 8);
            this.labOptionsEnvoi.Name = "labOptionsEnvoi";
            this.labOptionsEnvoi.Size = new System.Drawing.Size(496, 18);
            this.labOptionsEnvoi.Text = "Options d'envoi";
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(12, 35);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(180, 18);
            this.radLabel10.Text = "Mode d'envoi :";
            // 
            // cboModeEnvoi
            // 
            this.cboModeEnvoi.Items.Add("Courant (J+3)");
            this.cboModeEnvoi.Items.Add("Economique (J+4)");
            this.cboModeEnvoi.Items.Add("Recommandé (J+3)");
            this.cboModeEnvoi.Items.Add("Recommandé AR (J+3)");
            this.cboModeEnvoi.Items.Add("LCN COPRO");
            this.cboModeEnvoi.Items.Add("Courrier electronique recommandé");
            this.cboModeEnvoi.Items.Add("Zenrevio Facture");
            this.cboModeEnvoi.Items.Add("Lettre suivie (J+3)");
            this.cboModeEnvoi.Items.Add("Recommandé (J+2)");
            this.cboModeEnvoi.Items.Add("Recommandé AR (J+2)");
            this.cboModeEnvoi.Items.Add("Important (J+2)");
            this.cboModeEnvoi.Location = new System.Drawing.Point(198, 33);
            this.cboModeEnvoi.Name = "cboModeEnvoi";
            this.cboModeEnvoi.Size = new System.Drawing.Size(250, 20);
            this.cboModeEnvoi.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboModeEnvoi_SelectedIndexChanged);
            // 
            // cboModeEnvoiDigiposte
            // 
            this.cboModeEnvoiDigiposte.Items.Add("Digiposte - Bulletins de paie");
            this.cboModeEnvoiDigiposte.Items.Add("Digiposte - Autres");
            this.cboModeEnvoiDigiposte.Location = new System.Drawing.Point(198, 33);
            this.cboModeEnvoiDigiposte.Name = "cboModeEnvoiDigiposte";
            this.cboModeEnvoiDigiposte.Size = new System.Drawing.Size(250, 20);
            this.cboModeEnvoiDigiposte.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboModeEnvoiDigiposte_SelectedIndexChanged);
            // 
            // chkCommencerRecto
            // 
            this.chkCommencerRecto.Location = new System.Drawing.Point(12, 60);
            this.chkCommencerRecto.Name = "chkCommencerRecto";
            this.chkCommencerRecto.Size = new System.Drawing.Size(400, 20);
            this.chkCommencerRecto.Text = "Commencer chaque courrier sur un recto";
            // 
            // labParamRechercheAdresse
            // 
            this.labParamRechercheAdresse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labParamRechercheAdresse.Location = new System.Drawing.Point(12, 88);
            this.labParamRechercheAdresse.Name = "labParamRechercheAdresse";
            this.labParamRechercheAdresse.Size = new System.Drawing.Size(496, 18);
            this.labParamRechercheAdresse.Text = "Paramètres de recherche de l'adresse";
            // 
            // radPanel9
            // 
            this.radPanel9.Controls.Add(this.radLabel11);
            this.radPanel9.Controls.Add(this.txtPdfMarginTop);
            this.radPanel9.Controls.Add(this.txtPdfMarginLeft);
            this.radPanel9.Controls.Add(this.txtPdfMarginWidth);
            this.radPanel9.Controls.Add(this.txtPdfMarginHeight);
            this.radPanel9.Controls.Add(this.btnDefZoneAdresse);
            this.radPanel9.Location = new System.Drawing.Point(12, 112);
            this.radPanel9.Name = "radPanel9";
            this.radPanel9.Size = new System.Drawing.Size(496, 50);
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(0, 3);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(496, 18);
            this.radLabel11.Text = "Zone adresse en mm (haut, gauche, largeur, hauteur) :";
            // 
            // txtPdfMarginTop
            // 
            this.txtPdfMarginTop.Location = new System.Drawing.Point(0, 26);
            this.txtPdfMarginTop.Name = "txtPdfMarginTop";
            this.txtPdfMarginTop.Size = new System.Drawing.Size(56, 20);
            this.txtPdfMarginTop.Validating += new System.ComponentModel.CancelEventHandler(this.txtPdfMarginTop_Validating);
            // 
            // txtPdfMarginLeft
            // 
            this.txtPdfMarginLeft.Location = new System.Drawing.Point(62, 26);
            this.txtPdfMarginLeft.Name = "txtPdfMarginLeft";
            this.txtPdfMarginLeft.Size = new System.Drawing.Size(56, 20);
            // 
            // txtPdfMarginWidth
            // 
            this.txtPdfMarginWidth.Location = new System.Drawing.Point(124, 26);
            this.txtPdfMarginWidth.Name = "txtPdfMarginWidth";
            this.txtPdfMarginWidth.Size = new System.Drawing.Size(56, 20);
            // 
            // txtPdfMarginHeight
            // 
            this.txtPdfMarginHeight.Location = new System.Drawing.Point(186, 26);
            this.txtPdfMarginHeight.Name = "txtPdfMarginHeight";
            this.txtPdfMarginHeight.Size = new System.Drawing.Size(56, 20);
            // 
            // btnDefZoneAdresse
            // 
            this.btnDefZoneAdresse.Location = new System.Drawing.Point(286, 24);
            this.btnDefZoneAdresse.Name = "btnDefZoneAdresse";
            this.btnDefZoneAdresse.Size = new System.Drawing.Size(210, 24);
            this.btnDefZoneAdresse.Text = "Définir les zones de recherche...";
            this.btnDefZoneAdresse.Click += new System.EventHandler(this.btnZone_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkMethode);
            this.panel1.Controls.Add(this.h_rechercheavance);
            this.panel1.Location = new System.Drawing.Point(12, 166);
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
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.labRegroupementEnvoi);
            this.radPanel3.Controls.Add(this.h_termeregroupement);
            this.radPanel3.Controls.Add(this.txtCodeRegroupement);
            this.radPanel3.Controls.Add(this.txtLngRefGroupe);
            this.radPanel3.Location = new System.Drawing.Point(12, 194);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(496, 48);
            // 
            // labRegroupementEnvoi
            // 
            this.labRegroupementEnvoi.Location = new System.Drawing.Point(0, 3);
            this.labRegroupementEnvoi.Name = "labRegroupementEnvoi";
            this.labRegroupementEnvoi.Size = new System.Drawing.Size(330, 18);
            this.labRegroupementEnvoi.Text = "Paramètres de recherche du code de regroupement :";
            // 
            // h_termeregroupement
            // 
            this.h_termeregroupement.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeregroupement.Location = new System.Drawing.Point(334, 3);
            this.h_termeregroupement.Name = "h_termeregroupement";
            this.h_termeregroupement.Size = new System.Drawing.Size(16, 16);
            this.h_termeregroupement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // txtCodeRegroupement
            // 
            this.txtCodeRegroupement.Location = new System.Drawing.Point(0, 24);
            this.txtCodeRegroupement.Name = "txtCodeRegroupement";
            this.txtCodeRegroupement.Size = new System.Drawing.Size(250, 20);
            // 
            // txtLngRefGroupe
            // 
            this.txtLngRefGroupe.Location = new System.Drawing.Point(256, 24);
            this.txtLngRefGroupe.Name = "txtLngRefGroupe";
            this.txtLngRefGroupe.Size = new System.Drawing.Size(40, 20);
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.labReferenceEnvoi);
            this.radPanel4.Controls.Add(this.h_refcourrier);
            this.radPanel4.Controls.Add(this.h_matricule);
            this.radPanel4.Controls.Add(this.h_refFacture);
            this.radPanel4.Controls.Add(this.txtRefInterne);
            this.radPanel4.Controls.Add(this.txtLngRefInterne);
            this.radPanel4.Location = new System.Drawing.Point(12, 246);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(496, 48);
            // 
            // labReferenceEnvoi
            // 
            this.labReferenceEnvoi.AutoSize = true;
            this.labReferenceEnvoi.Location = new System.Drawing.Point(0, 3);
            this.labReferenceEnvoi.Name = "labReferenceEnvoi";
            this.labReferenceEnvoi.Size = new System.Drawing.Size(330, 18);
            this.labReferenceEnvoi.Text = "Paramètres de recherche de la référence du courrier :";
            // 
            // h_refcourrier
            // 
            this.h_refcourrier.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_refcourrier.Location = new System.Drawing.Point(334, 3);
            this.h_refcourrier.Name = "h_refcourrier";
            this.h_refcourrier.Size = new System.Drawing.Size(16, 16);
            this.h_refcourrier.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // h_matricule
            // 
            this.h_matricule.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_matricule.Location = new System.Drawing.Point(334, 3);
            this.h_matricule.Name = "h_matricule";
            this.h_matricule.Size = new System.Drawing.Size(16, 16);
            this.h_matricule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // h_refFacture
            // 
            this.h_refFacture.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_refFacture.Location = new System.Drawing.Point(334, 3);
            this.h_refFacture.Name = "h_refFacture";
            this.h_refFacture.Size = new System.Drawing.Size(16, 16);
            this.h_refFacture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // txtRefInterne
            // 
            this.txtRefInterne.Location = new System.Drawing.Point(0, 24);
            this.txtRefInterne.Name = "txtRefInterne";
            this.txtRefInterne.Size = new System.Drawing.Size(250, 20);
            // 
            // txtLngRefInterne
            // 
            this.txtLngRefInterne.Location = new System.Drawing.Point(256, 24);
            this.txtLngRefInterne.Name = "txtLngRefInterne";
            this.txtLngRefInterne.Size = new System.Drawing.Size(40, 20);
            // 
            // labRechercheComplementaire
            // 
            this.labRechercheComplementaire.Location = new System.Drawing.Point(12, 301);
            this.labRechercheComplementaire.Name = "labRechercheComplementaire";
            this.labRechercheComplementaire.Size = new System.Drawing.Size(496, 18);
            this.labRechercheComplementaire.Text = "Paramètres de recherche de l'adresse e-mail :";
            // 
            // pnlEmail
            // 
            this.pnlEmail.Controls.Add(this.txtRechercheComplementaire);
            this.pnlEmail.Controls.Add(this.h_email);
            this.pnlEmail.Location = new System.Drawing.Point(12, 322);
            this.pnlEmail.Name = "pnlEmail";
            this.pnlEmail.Size = new System.Drawing.Size(496, 24);
            // 
            // txtRechercheComplementaire
            // 
            this.txtRechercheComplementaire.Location = new System.Drawing.Point(0, 1);
            this.txtRechercheComplementaire.Name = "txtRechercheComplementaire";
            this.txtRechercheComplementaire.Size = new System.Drawing.Size(250, 20);
            // 
            // h_email
            // 
            this.h_email.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_email.Location = new System.Drawing.Point(256, 3);
            this.h_email.Name = "h_email";
            this.h_email.Size = new System.Drawing.Size(16, 16);
            this.h_email.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 353);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(180, 18);
            this.radLabel1.Text = "Terme du n° de mobile :";
            // 
            // txtMobile
            // 
            this.txtMobile.Location = new System.Drawing.Point(198, 351);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(250, 20);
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
            this.radPanel11.Location = new System.Drawing.Point(12, 378);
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
            // pnlAutres
            // 
            this.pnlAutres.Controls.Add(this.labAutres);
            this.pnlAutres.Controls.Add(this.panel2);
            this.pnlAutres.Location = new System.Drawing.Point(0, 458);
            this.pnlAutres.Name = "pnlAutres";
            this.pnlAutres.Size = new System.Drawing.Size(520, 52);
            // 
            // labAutres
            // 
            this.labAutres.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labAutres.Location = new System.Drawing.Point(12, 4);
            this.labAutres.Name = "labAutres";
            this.labAutres.Size = new System.Drawing.Size(496, 18);
            this.labAutres.Text = "Autres";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkSuppressionFichier);
            this.panel2.Controls.Add(this.h_supprimeimport);
            this.panel2.Location = new System.Drawing.Point(12, 26);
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
            // pnlFondDePage
            // 
            this.pnlFondDePage.Controls.Add(this.lblFondDePage);
            this.pnlFondDePage.Controls.Add(this.cboFondDePage);
            this.pnlFondDePage.Controls.Add(this.chkFondPageOu);
            this.pnlFondDePage.Location = new System.Drawing.Point(0, 510);
            this.pnlFondDePage.Name = "pnlFondDePage";
            this.pnlFondDePage.Size = new System.Drawing.Size(520, 56);
            // 
            // lblFondDePage
            // 
            this.lblFondDePage.Location = new System.Drawing.Point(12, 7);
            this.lblFondDePage.Name = "lblFondDePage";
            this.lblFondDePage.Size = new System.Drawing.Size(180, 18);
            this.lblFondDePage.Text = "Fond de page :";
            // 
            // cboFondDePage
            // 
            this.cboFondDePage.Location = new System.Drawing.Point(198, 5);
            this.cboFondDePage.Name = "cboFondDePage";
            this.cboFondDePage.Size = new System.Drawing.Size(250, 20);
            this.cboFondDePage.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboFondDePage_SelectedIndexChanged);
            // 
            // chkFondPageOu
            // 
            this.chkFondPageOu.Location = new System.Drawing.Point(198, 31);
            this.chkFondPageOu.Name = "chkFondPageOu";
            this.chkFondPageOu.Size = new System.Drawing.Size(300, 20);
            this.chkFondPageOu.Text = "Uniquement sur la 1ère page";
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnTestParam);
            this.pnlButton.Controls.Add(this.btnOk);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 566);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(520, 44);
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
            // dglParamPdf
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 610);
            this.Controls.Add(this.pnlGeneral);
            this.Controls.Add(this.labParamRechercheAdresse);
            this.Controls.Add(this.radPanel9);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.radPanel3);
            this.Controls.Add(this.radPanel4);
            this.Controls.Add(this.labRechercheComplementaire);
            this.Controls.Add(this.pnlEmail);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.txtMobile);
            this.Controls.Add(this.radPanel11);
            this.Controls.Add(this.pnlAutres);
            this.Controls.Add(this.pnlFondDePage);
            this.Controls.Add(this.pnlButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dglParamPdf";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paramètres d'import des courriers";
            this.Load += new System.EventHandler(this.dglParamPdf_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
