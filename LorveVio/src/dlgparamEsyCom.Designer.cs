namespace LorveVio
{
    partial class dlgParamEsyCom
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            this.PwvParam = new Telerik.WinControls.UI.RadPageView();
            this.pnlBouton = new System.Windows.Forms.Panel();
            this.btnFindParametre = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.h_fichierParamWord = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveAndClose = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.PvpAuthentification = new Telerik.WinControls.UI.RadPageViewPage();
            this.label2 = new System.Windows.Forms.Label();
            this.h_authentificationEsycom = new System.Windows.Forms.PictureBox();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.lblUser = new Telerik.WinControls.UI.RadLabel();
            this.txtIdentifiant = new Telerik.WinControls.UI.RadTextBox();
            this.cboUtilisateur = new Telerik.WinControls.UI.RadDropDownList();
            this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
            this.lblPassword = new Telerik.WinControls.UI.RadLabel();
            this.txtMotDePasse = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel7 = new Telerik.WinControls.UI.RadPanel();
            this.lblCodeExterne = new System.Windows.Forms.Label();
            this.txtCodeExterne = new Telerik.WinControls.UI.RadTextBox();
            this.btnAuthentification = new System.Windows.Forms.Button();
            this.btnActualiseOption = new System.Windows.Forms.Button();
            this.chkChangeEnvironnement = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitleExpediteur = new Telerik.WinControls.UI.RadLabel();
            this.pnlExpediteur = new Telerik.WinControls.UI.RadPanel();
            this.h_informationsExpediteur = new System.Windows.Forms.PictureBox();
            this.lblSociete = new Telerik.WinControls.UI.RadLabel();
            this.txtSociete = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtNom = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.txtPrenom = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.txtAdresseL3 = new Telerik.WinControls.UI.RadTextBox();
            this.txtAdresseL4 = new Telerik.WinControls.UI.RadTextBox();
            this.txtAdresseL5 = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.txtCP = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.txtVille = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.txtExpMail = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.txtExpMobile = new Telerik.WinControls.UI.RadTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCopyright = new Telerik.WinControls.UI.RadTextBox();
            this.PvpZenrevio = new Telerik.WinControls.UI.RadPageViewPage();
            this.lblOptEnvoi = new Telerik.WinControls.UI.RadLabel();
            this.h_optionsEnvoi = new System.Windows.Forms.PictureBox();
            this.lblModeEnvoi = new Telerik.WinControls.UI.RadLabel();
            this.cboTypeLettre = new Telerik.WinControls.UI.RadDropDownList();
            this.cboModeEnvoiDigiposte = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.cboTypeEnveloppe = new Telerik.WinControls.UI.RadDropDownList();
            this.chkCouleur = new Telerik.WinControls.UI.RadCheckBox();
            this.chkRectoVerso = new Telerik.WinControls.UI.RadCheckBox();
            this.chkFlyLeaf = new Telerik.WinControls.UI.RadCheckBox();
            this.chkAfficheOption = new Telerik.WinControls.UI.RadCheckBox();
            this.h_AfficherOption = new System.Windows.Forms.PictureBox();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeVentilation = new Telerik.WinControls.UI.RadTextBox();
            this.h_nomEnvoiDef = new System.Windows.Forms.PictureBox();
            this.radPanel19 = new Telerik.WinControls.UI.RadPanel();
            this.lblArchivageStandard = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageStandard = new Telerik.WinControls.UI.RadDropDownList();
            this.h_archivage = new System.Windows.Forms.PictureBox();
            this.pnlDigiposte = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.labArchivageDigiposte = new Telerik.WinControls.UI.RadLabel();
            this.cboArchivageDigiposte = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel34 = new Telerik.WinControls.UI.RadLabel();
            this.cboEnvoiComplementaireDIGIPOSTE = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel30 = new Telerik.WinControls.UI.RadLabel();
            this.txtPrepareFilePath = new Telerik.WinControls.UI.RadTextBox();
            this.btnPrepareFilePath = new System.Windows.Forms.Button();
            this.chkSendFilePathZenrevio = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel17 = new Telerik.WinControls.UI.RadLabel();
            this.txtSendFilePathZenrevio = new Telerik.WinControls.UI.RadTextBox();
            this.btnSendFilePathZenrevio = new System.Windows.Forms.Button();
            this.lblSearchAdresse = new Telerik.WinControls.UI.RadLabel();
            this.radPanel16 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel51 = new Telerik.WinControls.UI.RadLabel();
            this.txtPdfMarginTop = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginLeft = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginWidth = new Telerik.WinControls.UI.RadTextBox();
            this.txtPdfMarginHeight = new Telerik.WinControls.UI.RadTextBox();
            this.txtZoneAdresse = new Telerik.WinControls.UI.RadTextBox();
            this.btnTestParam = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkMethode = new Telerik.WinControls.UI.RadCheckBox();
            this.h_rechercheavance = new System.Windows.Forms.PictureBox();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.lblSearchRegroupement = new Telerik.WinControls.UI.RadLabel();
            this.h_regroupement = new System.Windows.Forms.PictureBox();
            this.txtCodeRegroupement = new Telerik.WinControls.UI.RadTextBox();
            this.txtLngRefGroupe = new System.Windows.Forms.TextBox();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.lblSearchRefInterne = new Telerik.WinControls.UI.RadLabel();
            this.h_refcourrier = new System.Windows.Forms.PictureBox();
            this.h_matricule = new System.Windows.Forms.PictureBox();
            this.h_refFacture = new System.Windows.Forms.PictureBox();
            this.txtRefInterne = new Telerik.WinControls.UI.RadTextBox();
            this.txtLngRefInterne = new System.Windows.Forms.TextBox();
            this.lblSearchEmail = new Telerik.WinControls.UI.RadLabel();
            this.pnlEmail = new Telerik.WinControls.UI.RadPanel();
            this.txtMail = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeemail = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLngMobile = new Telerik.WinControls.UI.RadTextBox();
            this.pvpAutresOptions = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.chkPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_pnd = new System.Windows.Forms.PictureBox();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.txtNotificationMail = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel13 = new Telerik.WinControls.UI.RadPanel();
            this.chkElectronicPND = new Telerik.WinControls.UI.RadCheckBox();
            this.h_electronicpnd = new System.Windows.Forms.PictureBox();
            this.radPanel6 = new Telerik.WinControls.UI.RadPanel();
            this.chkPrintCustomerRef = new Telerik.WinControls.UI.RadCheckBox();
            this.h_PrintCustomerRef = new System.Windows.Forms.PictureBox();
            this.radPanel8 = new Telerik.WinControls.UI.RadPanel();
            this.chkGestionARElectronique = new Telerik.WinControls.UI.RadCheckBox();
            this.h_ARElectronique = new System.Windows.Forms.PictureBox();
            this.radPanel9 = new Telerik.WinControls.UI.RadPanel();
            this.lblTitrePageVerso = new System.Windows.Forms.Label();
            this.h_pageauverso = new System.Windows.Forms.PictureBox();
            this.chkAddPage = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel18 = new Telerik.WinControls.UI.RadLabel();
            this.cboVerso = new Telerik.WinControls.UI.RadDropDownList();
            this.radPanel11 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel31 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_termeNewDocument = new System.Windows.Forms.PictureBox();
            this.radLabel32 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngNewDocument = new Telerik.WinControls.UI.RadTextBox();
            this.h_lngNewDocument = new System.Windows.Forms.PictureBox();
            this.radPanel10 = new Telerik.WinControls.UI.RadPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.h_gestionFondsPage = new System.Windows.Forms.PictureBox();
            this.radLabel33 = new Telerik.WinControls.UI.RadLabel();
            this.txtZenrevioBackGroundPagePath = new Telerik.WinControls.UI.RadTextBox();
            this.btnZenrevioBackGroundPagePath = new System.Windows.Forms.Button();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.cboFondDePage = new Telerik.WinControls.UI.RadDropDownList();
            this.btnAddFondDePage = new System.Windows.Forms.Button();
            this.chkFondPageOu = new Telerik.WinControls.UI.RadCheckBox();
            this.PvpContralia = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel24 = new Telerik.WinControls.UI.RadLabel();
            this.txtDossierAEnvoyerContralia = new Telerik.WinControls.UI.RadTextBox();
            this.btnSendFilePathEvelop = new System.Windows.Forms.Button();
            this.chkSavFileSendContralia = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel26 = new Telerik.WinControls.UI.RadLabel();
            this.txtDossierEnvoyerContralia = new Telerik.WinControls.UI.RadTextBox();
            this.btnSuiviFilePathEvelop = new System.Windows.Forms.Button();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.txtScenarioFile = new Telerik.WinControls.UI.RadTextBox();
            this.btnParamScenario = new System.Windows.Forms.Button();
            this.btnSaisiScenario = new System.Windows.Forms.Button();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            this.cboAction = new Telerik.WinControls.UI.RadDropDownList();
            this.lblTypeOTP = new Telerik.WinControls.UI.RadLabel();
            this.cboIdentification = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel37 = new Telerik.WinControls.UI.RadLabel();
            this.txtImageSignature = new Telerik.WinControls.UI.RadTextBox();
            this.btnImageSignature = new System.Windows.Forms.Button();
            this.radPanel12 = new Telerik.WinControls.UI.RadPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.radLabel19 = new Telerik.WinControls.UI.RadLabel();
            this.txtCodeNomDestinataire = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel46 = new Telerik.WinControls.UI.RadLabel();
            this.txtIdDestEmailSE = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel49 = new Telerik.WinControls.UI.RadLabel();
            this.txtIdDestMobileSE = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngMobileSignature = new System.Windows.Forms.TextBox();
            this.radLabel20 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngGroupeSignature = new System.Windows.Forms.TextBox();
            this.radLabel27 = new Telerik.WinControls.UI.RadLabel();
            this.txtLngRefInterneSignature = new System.Windows.Forms.TextBox();
            this.btnZoneSignature = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radTextBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.radTextBox2 = new Telerik.WinControls.UI.RadTextBox();
            this.radTextBox3 = new Telerik.WinControls.UI.RadTextBox();
            this.radCheckBox1 = new Telerik.WinControls.UI.RadCheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.PvpCircuit = new Telerik.WinControls.UI.RadPageViewPage();
            this.label7 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radLabel29 = new Telerik.WinControls.UI.RadLabel();
            this.txtCircuitPath = new Telerik.WinControls.UI.RadTextBox();
            this.btnSelCircuit = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.chkEnvoiAutomatique = new System.Windows.Forms.CheckBox();
            this.chkGrouperValidation = new System.Windows.Forms.CheckBox();
            this.pvpZenrevioFacture = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel35 = new Telerik.WinControls.UI.RadLabel();
            this.cboEnvoiComplementaireFacture = new Telerik.WinControls.UI.RadDropDownList();
            this.label5 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radLabel67 = new Telerik.WinControls.UI.RadLabel();
            this.txtCarnetAdresse = new Telerik.WinControls.UI.RadTextBox();
            this.btnCarnetAdresse = new System.Windows.Forms.Button();
            this.radLabel68 = new Telerik.WinControls.UI.RadLabel();
            this.txtColonneId = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel69 = new Telerik.WinControls.UI.RadLabel();
            this.txtColonneEmail = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel70 = new Telerik.WinControls.UI.RadLabel();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbObjetMailZenrevioFacture = new Telerik.WinControls.UI.RadTextBox();
            this.h_ObjetFacture = new System.Windows.Forms.PictureBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbSignatureMailZenrevioFacture = new Telerik.WinControls.UI.RadTextBox();
            this.h_SignatureFacture = new System.Windows.Forms.PictureBox();
            this.PvpUtilisateurs = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel42 = new Telerik.WinControls.UI.RadLabel();
            this.h_infoUtilisateurs = new System.Windows.Forms.PictureBox();
            this.lstUtilisateurs = new Telerik.WinControls.UI.RadGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.dlgFindPath = new System.Windows.Forms.FolderBrowserDialog();
            this.dlgFindParametre = new System.Windows.Forms.OpenFileDialog();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // PwvParam
            // 
            this.PwvParam.Controls.Add(this.PvpAuthentification);
            this.PwvParam.Controls.Add(this.PvpZenrevio);
            this.PwvParam.Controls.Add(this.pvpAutresOptions);
            this.PwvParam.Controls.Add(this.PvpContralia);
            this.PwvParam.Controls.Add(this.PvpCircuit);
            this.PwvParam.Controls.Add(this.pvpZenrevioFacture);
            this.PwvParam.Controls.Add(this.PvpUtilisateurs);
            this.PwvParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PwvParam.Name = "PwvParam";
            this.PwvParam.SelectedPageChanging += new System.EventHandler<Telerik.WinControls.UI.RadPageViewCancelEventArgs>(this.PwvParam_SelectedPageChanging);
            // 
            // pnlBouton
            // 
            this.pnlBouton.Controls.Add(this.btnFindParametre);
            this.pnlBouton.Controls.Add(this.btnExport);
            this.pnlBouton.Controls.Add(this.h_fichierParamWord);
            this.pnlBouton.Controls.Add(this.btnSave);
            this.pnlBouton.Controls.Add(this.btnSaveAndClose);
            this.pnlBouton.Controls.Add(this.btnQuit);
            this.pnlBouton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBouton.Location = new System.Drawing.Point(0, 516);
            this.pnlBouton.Name = "pnlBouton";
            this.pnlBouton.Size = new System.Drawing.Size(820, 44);
            // 
            // btnFindParametre
            // 
            this.btnFindParametre.Location = new System.Drawing.Point(12, 9);
            this.btnFindParametre.Name = "btnFindParametre";
            this.btnFindParametre.Size = new System.Drawing.Size(100, 26);
            this.btnFindParametre.Text = "Importer...";
            this.btnFindParametre.Click += new System.EventHandler(this.btnFindParametre_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(118, 9);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(100, 26);
            this.btnExport.Text = "Exporter...";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // h_fichierParamWord
            // 
            this.h_fichierParamWord.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_fichierParamWord.Location = new System.Drawing.Point(224, 14);
            this.h_fichierParamWord.Name = "h_fichierParamWord";
            this.h_fichierParamWord.Size = new System.Drawing.Size(16, 16);
            this.h_fichierParamWord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(400, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 26);
            this.btnSave.Text = "Enregistrer";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAndClose
            // 
            this.btnSaveAndClose.Location = new System.Drawing.Point(516, 9);
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            this.btnSaveAndClose.Size = new System.Drawing.Size(170, 26);
            this.btnSaveAndClose.Text = "Enregistrer et fermer";
            this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new System.Drawing.Point(698, 9);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(110, 26);
            this.btnQuit.Text = "Fermer";
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // PvpAuthentification
            // 
            this.PvpAuthentification.Controls.Add(this.label2);
            this.PvpAuthentification.Controls.Add(this.h_authentificationEsycom);
            this.PvpAuthentification.Controls.Add(this.radPanel4);
            this.PvpAuthentification.Controls.Add(this.radPanel5);
            this.PvpAuthentification.Controls.Add(this.radPanel7);
            this.PvpAuthentification.Controls.Add(this.btnAuthentification);
            this.PvpAuthentification.Controls.Add(this.btnActualiseOption);
            this.PvpAuthentification.Controls.Add(this.chkChangeEnvironnement);
            this.PvpAuthentification.Controls.Add(this.pictureBox1);
            this.PvpAuthentification.Controls.Add(this.lblTitleExpediteur);
            this.PvpAuthentification.Controls.Add(this.pnlExpediteur);
            this.PvpAuthentification.Controls.Add(this.label3);
            this.PvpAuthentification.Controls.Add(this.txtCopyright);
            this.PvpAuthentification.Name = "PvpAuthentification";
            this.PvpAuthentification.Text = "Authentification";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(12, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 18);
            this.label2.Text = "Compte Zenrevio";
            // 
            // h_authentificationEsycom
            // 
            this.h_authentificationEsycom.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_authentificationEsycom.Location = new System.Drawing.Point(374, 10);
            this.h_authentificationEsycom.Name = "h_authentificationEsycom";
            this.h_authentificationEsycom.Size = new System.Drawing.Size(16, 16);
            this.h_authentificationEsycom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.lblUser);
            this.radPanel4.Controls.Add(this.txtIdentifiant);
            this.radPanel4.Controls.Add(this.cboUtilisateur);
            this.radPanel4.Location = new System.Drawing.Point(12, 34);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(380, 24);
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(0, 3);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(150, 18);
            this.lblUser.Text = "Utilisateur :";
            // 
            // txtIdentifiant
            // 
            this.txtIdentifiant.Location = new System.Drawing.Point(156, 1);
            this.txtIdentifiant.Name = "txtIdentifiant";
            this.txtIdentifiant.Size = new System.Drawing.Size(210, 20);
            // 
            // cboUtilisateur
            // 
            this.cboUtilisateur.Location = new System.Drawing.Point(156, 1);
            this.cboUtilisateur.Name = "cboUtilisateur";
            this.cboUtilisateur.Size = new System.Drawing.Size(210, 20);
            this.cboUtilisateur.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboUtilisateur_SelectedIndexChanged);
            // 
            // radPanel5
            // 
            this.radPanel5.Controls.Add(this.lblPassword);
            this.radPanel5.Controls.Add(this.txtMotDePasse);
            this.radPanel5.Location = new System.Drawing.Point(12, 60);
            this.radPanel5.Name = "radPanel5";
            this.radPanel5.Size = new System.Drawing.Size(380, 24);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(0, 3);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(150, 18);
            this.lblPassword.Text = "Mot de passe :";
            // 
            // txtMotDePasse
            // 
            this.txtMotDePasse.Location = new System.Drawing.Point(156, 1);
            this.txtMotDePasse.Name = "txtMotDePasse";
            this.txtMotDePasse.PasswordChar = '*';
            this.txtMotDePasse.Size = new System.Drawing.Size(210, 20);
            this.txtMotDePasse.TextChanged += new System.EventHandler(this.txtMotDePasse_TextChanged);
            // 
            // radPanel7
            // 
            this.radPanel7.Controls.Add(this.lblCodeExterne);
            this.radPanel7.Controls.Add(this.txtCodeExterne);
            this.radPanel7.Location = new System.Drawing.Point(12, 86);
            this.radPanel7.Name = "radPanel7";
            this.radPanel7.Size = new System.Drawing.Size(380, 24);
            // 
            // lblCodeExterne
            // 
            this.lblCodeExterne.Location = new System.Drawing.Point(0, 3);
            this.lblCodeExterne.Name = "lblCodeExterne";
            this.lblCodeExterne.Size = new System.Drawing.Size(150, 18);
            this.lblCodeExterne.Text = "Code client Zenrevio :";
            // 
            // txtCodeExterne
            // 
            this.txtCodeExterne.Location = new System.Drawing.Point(156, 1);
            this.txtCodeExterne.Name = "txtCodeExterne";
            this.txtCodeExterne.Size = new System.Drawing.Size(210, 20);
            this.txtCodeExterne.TextChanged += new System.EventHandler(this.txtCodeExterne_TextChanged);
            // 
            // btnAuthentification
            // 
            this.btnAuthentification.Location = new System.Drawing.Point(168, 116);
            this.btnAuthentification.Name = "btnAuthentification";
            this.btnAuthentification.Size = new System.Drawing.Size(210, 26);
            this.btnAuthentification.Text = "S'authentifier";
            this.btnAuthentification.Click += new System.EventHandler(this.btnAuthentification_Click);
            // 
            // btnActualiseOption
            // 
            this.btnActualiseOption.Location = new System.Drawing.Point(168, 146);
            this.btnActualiseOption.Name = "btnActualiseOption";
            this.btnActualiseOption.Size = new System.Drawing.Size(210, 26);
            this.btnActualiseOption.Text = "Actualiser les options";
            this.btnActualiseOption.Click += new System.EventHandler(this.btnActualiseOption_Click);
            // 
            // chkChangeEnvironnement
            // 
            this.chkChangeEnvironnement.Location = new System.Drawing.Point(12, 182);
            this.chkChangeEnvironnement.Name = "chkChangeEnvironnement";
            this.chkChangeEnvironnement.Size = new System.Drawing.Size(380, 20);
            this.chkChangeEnvironnement.Text = "Cocher pour passer en environnement de recette";
            this.chkChangeEnvironnement.Click += new System.EventHandler(this.chkChangeEnvironnement_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 266);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // lblTitleExpediteur
            // 
            this.lblTitleExpediteur.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitleExpediteur.Location = new System.Drawing.Point(412, 10);
            this.lblTitleExpediteur.Name = "lblTitleExpediteur";
            this.lblTitleExpediteur.Size = new System.Drawing.Size(200, 18);
            this.lblTitleExpediteur.Text = "Expéditeur";
            // 
            // pnlExpediteur
            // 
            this.pnlExpediteur.Controls.Add(this.h_informationsExpediteur);
            this.pnlExpediteur.Controls.Add(this.lblSociete);
            this.pnlExpediteur.Controls.Add(this.txtSociete);
            this.pnlExpediteur.Controls.Add(this.radLabel1);
            this.pnlExpediteur.Controls.Add(this.txtNom);
            this.pnlExpediteur.Controls.Add(this.radLabel2);
            this.pnlExpediteur.Controls.Add(this.txtPrenom);
            this.pnlExpediteur.Controls.Add(this.radLabel3);
            this.pnlExpediteur.Controls.Add(this.txtAdresseL3);
            this.pnlExpediteur.Controls.Add(this.txtAdresseL4);
            this.pnlExpediteur.Controls.Add(this.txtAdresseL5);
            this.pnlExpediteur.Controls.Add(this.radLabel4);
            this.pnlExpediteur.Controls.Add(this.txtCP);
            this.pnlExpediteur.Controls.Add(this.radLabel5);
            this.pnlExpediteur.Controls.Add(this.txtVille);
            this.pnlExpediteur.Controls.Add(this.radLabel14);
            this.pnlExpediteur.Controls.Add(this.txtExpMail);
            this.pnlExpediteur.Controls.Add(this.radLabel10);
            this.pnlExpediteur.Controls.Add(this.txtExpMobile);
            this.pnlExpediteur.Location = new System.Drawing.Point(412, 34);
            this.pnlExpediteur.Name = "pnlExpediteur";
            this.pnlExpediteur.Size = new System.Drawing.Size(390, 262);
            // 
            // h_informationsExpediteur
            // 
            this.h_informationsExpediteur.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_informationsExpediteur.Location = new System.Drawing.Point(372, 3);
            this.h_informationsExpediteur.Name = "h_informationsExpediteur";
            this.h_informationsExpediteur.Size = new System.Drawing.Size(16, 16);
            this.h_informationsExpediteur.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblSociete
            // 
            this.lblSociete.Location = new System.Drawing.Point(0, 3);
            this.lblSociete.Name = "lblSociete";
            this.lblSociete.Size = new System.Drawing.Size(150, 18);
            this.lblSociete.Text = "Raison sociale* :";
            // 
            // txtSociete
            // 
            this.txtSociete.Location = new System.Drawing.Point(156, 1);
            this.txtSociete.Name = "txtSociete";
            this.txtSociete.Size = new System.Drawing.Size(210, 20);
            this.txtSociete.TextChanged += new System.EventHandler(this.txtSociete_TextChanged);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(0, 29);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(150, 18);
            this.radLabel1.Text = "Nom* :";
            // 
            // txtNom
            // 
            this.txtNom.Location = new System.Drawing.Point(156, 27);
            this.txtNom.Name = "txtNom";
            this.txtNom.Size = new System.Drawing.Size(210, 20);
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(0, 55);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(150, 18);
            this.radLabel2.Text = "Prénom* :";
            // 
            // txtPrenom
            // 
            this.txtPrenom.Location = new System.Drawing.Point(156, 53);
            this.txtPrenom.Name = "txtPrenom";
            this.txtPrenom.Size = new System.Drawing.Size(210, 20);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(0, 81);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(150, 18);
            this.radLabel3.Text = "Adresse :";
            // 
            // txtAdresseL3
            // 
            this.txtAdresseL3.Location = new System.Drawing.Point(156, 79);
            this.txtAdresseL3.Name = "txtAdresseL3";
            this.txtAdresseL3.Size = new System.Drawing.Size(210, 20);
            // 
            // txtAdresseL4
            // 
            this.txtAdresseL4.Location = new System.Drawing.Point(156, 105);
            this.txtAdresseL4.Name = "txtAdresseL4";
            this.txtAdresseL4.Size = new System.Drawing.Size(210, 20);
            // 
            // txtAdresseL5
            // 
            this.txtAdresseL5.Location = new System.Drawing.Point(156, 131);
            this.txtAdresseL5.Name = "txtAdresseL5";
            this.txtAdresseL5.Size = new System.Drawing.Size(210, 20);
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(0, 159);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(150, 18);
            this.radLabel4.Text = "Code postal* :";
            // 
            // txtCP
            // 
            this.txtCP.Location = new System.Drawing.Point(156, 157);
            this.txtCP.Name = "txtCP";
            this.txtCP.Size = new System.Drawing.Size(210, 20);
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(0, 185);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(150, 18);
            this.radLabel5.Text = "Ville* :";
            // 
            // txtVille
            // 
            this.txtVille.Location = new System.Drawing.Point(156, 183);
            this.txtVille.Name = "txtVille";
            this.txtVille.Size = new System.Drawing.Size(210, 20);
            // 
            // radLabel14
            // 
            this.radLabel14.Location = new System.Drawing.Point(0, 211);
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.Size = new System.Drawing.Size(150, 18);
            this.radLabel14.Text = "E-mail* :";
            // 
            // txtExpMail
            // 
            this.txtExpMail.Location = new System.Drawing.Point(156, 209);
            this.txtExpMail.Name = "txtExpMail";
            this.txtExpMail.Size = new System.Drawing.Size(210, 20);
            this.txtExpMail.Validating += new System.ComponentModel.CancelEventHandler(this.txtExpMail_Validating);
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(0, 237);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(150, 18);
            this.radLabel10.Text = "Mobile :";
            // 
            // txtExpMobile
            // 
            this.txtExpMobile.Location = new System.Drawing.Point(156, 235);
            this.txtExpMobile.Name = "txtExpMobile";
            this.txtExpMobile.Size = new System.Drawing.Size(210, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(412, 300);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(390, 18);
            this.label3.Text = "* : informations obligatoires";
            // 
            // txtCopyright
            // 
            this.txtCopyright.Location = new System.Drawing.Point(12, 326);
            this.txtCopyright.Multiline = true;
            this.txtCopyright.Name = "txtCopyright";
            this.txtCopyright.ReadOnly = true;
            this.txtCopyright.Size = new System.Drawing.Size(788, 120);
            // 
            // PvpZenrevio
            // 
            this.PvpZenrevio.Controls.Add(this.lblOptEnvoi);
            this.PvpZenrevio.Controls.Add(this.h_optionsEnvoi);
            this.PvpZenrevio.Controls.Add(this.lblModeEnvoi);
            this.PvpZenrevio.Controls.Add(this.cboTypeLettre);
            this.PvpZenrevio.Controls.Add(this.cboModeEnvoiDigiposte);
            this.PvpZenrevio.Controls.Add(this.radLabel9);
            this.PvpZenrevio.Controls.Add(this.cboTypeEnveloppe);
            this.PvpZenrevio.Controls.Add(this.chkCouleur);
            this.PvpZenrevio.Controls.Add(this.chkRectoVerso);
            this.PvpZenrevio.Controls.Add(this.chkFlyLeaf);
            this.PvpZenrevio.Controls.Add(this.chkAfficheOption);
            this.PvpZenrevio.Controls.Add(this.h_AfficherOption);
            this.PvpZenrevio.Controls.Add(this.radLabel8);
            this.PvpZenrevio.Controls.Add(this.txtCodeVentilation);
            this.PvpZenrevio.Controls.Add(this.h_nomEnvoiDef);
            this.PvpZenrevio.Controls.Add(this.radPanel19);
            this.PvpZenrevio.Controls.Add(this.pnlDigiposte);
            this.PvpZenrevio.Controls.Add(this.radLabel30);
            this.PvpZenrevio.Controls.Add(this.txtPrepareFilePath);
            this.PvpZenrevio.Controls.Add(this.btnPrepareFilePath);
            this.PvpZenrevio.Controls.Add(this.chkSendFilePathZenrevio);
            this.PvpZenrevio.Controls.Add(this.radLabel17);
            this.PvpZenrevio.Controls.Add(this.txtSendFilePathZenrevio);
            this.PvpZenrevio.Controls.Add(this.btnSendFilePathZenrevio);
            this.PvpZenrevio.Controls.Add(this.lblSearchAdresse);
            this.PvpZenrevio.Controls.Add(this.radPanel16);
            this.PvpZenrevio.Controls.Add(this.panel1);
            this.PvpZenrevio.Controls.Add(this.h_rechercheavance);
            this.PvpZenrevio.Controls.Add(this.radPanel2);
            this.PvpZenrevio.Controls.Add(this.radPanel3);
            this.PvpZenrevio.Controls.Add(this.lblSearchEmail);
            this.PvpZenrevio.Controls.Add(this.pnlEmail);
            this.PvpZenrevio.Controls.Add(this.label4);
            this.PvpZenrevio.Controls.Add(this.txtLngMobile);
            this.PvpZenrevio.Name = "PvpZenrevio";
            this.PvpZenrevio.Text = "Paramètres courriers";
            // 
            // lblOptEnvoi
            // 
            this.lblOptEnvoi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblOptEnvoi.Location = new System.Drawing.Point(12, 10);
            this.lblOptEnvoi.Name = "lblOptEnvoi";
            this.lblOptEnvoi.Size = new System.Drawing.Size(300, 18);
            this.lblOptEnvoi.Text = "Option d'envoi";
            // 
            // h_optionsEnvoi
            // 
            this.h_optionsEnvoi.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_optionsEnvoi.Location = new System.Drawing.Point(374, 10);
            this.h_optionsEnvoi.Name = "h_optionsEnvoi";
            this.h_optionsEnvoi.Size = new System.Drawing.Size(16, 16);
            this.h_optionsEnvoi.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblModeEnvoi
            // 
            this.lblModeEnvoi.Location = new System.Drawing.Point(12, 37);
            this.lblModeEnvoi.Name = "lblModeEnvoi";
            this.lblModeEnvoi.Size = new System.Drawing.Size(150, 18);
            this.lblModeEnvoi.Text = "Mode d'envoi :";
            // 
            // cboTypeLettre
            // 
            this.cboTypeLettre.Items.Add("Courant (J+3)");
            this.cboTypeLettre.Items.Add("Economique (J+4)");
            this.cboTypeLettre.Items.Add("Recommandé (J+3)");
            this.cboTypeLettre.Items.Add("Recommandé AR (J+3)");
            this.cboTypeLettre.Items.Add("LCN COPRO");
            this.cboTypeLettre.Items.Add("Courrier electronique recommandé");
            this.cboTypeLettre.Items.Add("Zenrevio Facture");
            this.cboTypeLettre.Items.Add("Lettre suivie (J+3)");
            this.cboTypeLettre.Items.Add("Recommandé (J+2)");
            this.cboTypeLettre.Items.Add("Recommandé AR (J+2)");
            this.cboTypeLettre.Items.Add("Important (J+2)");
            this.cboTypeLettre.Location = new System.Drawing.Point(168, 35);
            this.cboTypeLettre.Name = "cboTypeLettre";
            this.cboTypeLettre.Size = new System.Drawing.Size(210, 20);
            this.cboTypeLettre.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboTypeLettre_SelectedIndexChanged);
            // 
            // cboModeEnvoiDigiposte
            // 
            this.cboModeEnvoiDigiposte.Items.Add("Digiposte - Bulletins de paie");
            this.cboModeEnvoiDigiposte.Items.Add("Digiposte - Autres");
            this.cboModeEnvoiDigiposte.Location = new System.Drawing.Point(168, 35);
            this.cboModeEnvoiDigiposte.Name = "cboModeEnvoiDigiposte";
            this.cboModeEnvoiDigiposte.Size = new System.Drawing.Size(210, 20);
            this.cboModeEnvoiDigiposte.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboTypeLettre_SelectedIndexChanged);
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(12, 63);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(150, 18);
            this.radLabel9.Text = "Enveloppe :";
            // 
            // cboTypeEnveloppe
            // 
            this.cboTypeEnveloppe.Items.Add("Petit format (DL) - Simple fenêtre");
            this.cboTypeEnveloppe.Items.Add("Petit format (DL) - Double fenêtre");
            this.cboTypeEnveloppe.Items.Add("Grand format A4 (C4) - 4 feuilles min.");
            this.cboTypeEnveloppe.Location = new System.Drawing.Point(168, 61);
            this.cboTypeEnveloppe.Name = "cboTypeEnveloppe";
            this.cboTypeEnveloppe.Size = new System.Drawing.Size(210, 20);
            // 
            // chkCouleur
            // 
            this.chkCouleur.Location = new System.Drawing.Point(12, 88);
            this.chkCouleur.Name = "chkCouleur";
            this.chkCouleur.Size = new System.Drawing.Size(100, 20);
            this.chkCouleur.Text = "Couleur";
            // 
            // chkRectoVerso
            // 
            this.chkRectoVerso.Location = new System.Drawing.Point(118, 88);
            this.chkRectoVerso.Name = "chkRectoVerso";
            this.chkRectoVerso.Size = new System.Drawing.Size(110, 20);
            this.chkRectoVerso.Text = "Recto verso";
            // 
            // chkFlyLeaf
            // 
            this.chkFlyLeaf.Location = new System.Drawing.Point(234, 88);
            this.chkFlyLeaf.Name = "chkFlyLeaf";
            this.chkFlyLeaf.Size = new System.Drawing.Size(150, 20);
            this.chkFlyLeaf.Text = "Page porte-adresse";
            // 
            // chkAfficheOption
            // 
            this.chkAfficheOption.Location = new System.Drawing.Point(12, 114);
            this.chkAfficheOption.Name = "chkAfficheOption";
            this.chkAfficheOption.Size = new System.Drawing.Size(330, 20);
            this.chkAfficheOption.Text = "Afficher les options dans le ruban";
            // 
            // h_AfficherOption
            // 
            this.h_AfficherOption.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_AfficherOption.Location = new System.Drawing.Point(374, 116);
            this.h_AfficherOption.Name = "h_AfficherOption";
            this.h_AfficherOption.Size = new System.Drawing.Size(16, 16);
            this.h_AfficherOption.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(12, 143);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(170, 18);
            this.radLabel8.Text = "Nom de l'envoi par défaut :";
            // 
            // txtCodeVentilation
            // 
            this.txtCodeVentilation.Location = new System.Drawing.Point(188, 141);
            this.txtCodeVentilation.Name = "txtCodeVentilation";
            this.txtCodeVentilation.Size = new System.Drawing.Size(180, 20);
            // 
            // h_nomEnvoiDef
            // 
            this.h_nomEnvoiDef.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_nomEnvoiDef.Location = new System.Drawing.Point(374, 143);
            this.h_nomEnvoiDef.Name = "h_nomEnvoiDef";
            this.h_nomEnvoiDef.Size = new System.Drawing.Size(16, 16);
            this.h_nomEnvoiDef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel19
            // 
            this.radPanel19.Controls.Add(this.lblArchivageStandard);
            this.radPanel19.Controls.Add(this.cboArchivageStandard);
            this.radPanel19.Controls.Add(this.h_archivage);
            this.radPanel19.Location = new System.Drawing.Point(12, 168);
            this.radPanel19.Name = "radPanel19";
            this.radPanel19.Size = new System.Drawing.Size(380, 24);
            // 
            // lblArchivageStandard
            // 
            this.lblArchivageStandard.Location = new System.Drawing.Point(0, 3);
            this.lblArchivageStandard.Name = "lblArchivageStandard";
            this.lblArchivageStandard.Size = new System.Drawing.Size(150, 18);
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
            this.cboArchivageStandard.Location = new System.Drawing.Point(156, 1);
            this.cboArchivageStandard.Name = "cboArchivageStandard";
            this.cboArchivageStandard.Size = new System.Drawing.Size(150, 20);
            // 
            // h_archivage
            // 
            this.h_archivage.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_archivage.Location = new System.Drawing.Point(362, 3);
            this.h_archivage.Name = "h_archivage";
            this.h_archivage.Size = new System.Drawing.Size(16, 16);
            this.h_archivage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pnlDigiposte
            // 
            this.pnlDigiposte.Controls.Add(this.label9);
            this.pnlDigiposte.Controls.Add(this.labArchivageDigiposte);
            this.pnlDigiposte.Controls.Add(this.cboArchivageDigiposte);
            this.pnlDigiposte.Controls.Add(this.radLabel34);
            this.pnlDigiposte.Controls.Add(this.cboEnvoiComplementaireDIGIPOSTE);
            this.pnlDigiposte.Location = new System.Drawing.Point(12, 196);
            this.pnlDigiposte.Name = "pnlDigiposte";
            this.pnlDigiposte.Size = new System.Drawing.Size(380, 50);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(0, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(200, 18);
            this.label9.Text = "Digiposte";
            // 
            // labArchivageDigiposte
            // 
            this.labArchivageDigiposte.Location = new System.Drawing.Point(0, 27);
            this.labArchivageDigiposte.Name = "labArchivageDigiposte";
            this.labArchivageDigiposte.Size = new System.Drawing.Size(150, 18);
            this.labArchivageDigiposte.Text = "Archivage Digiposte :";
            // 
            // cboArchivageDigiposte
            // 
            this.cboArchivageDigiposte.Items.Add("5 ans");
            this.cboArchivageDigiposte.Items.Add("50 ans");
            this.cboArchivageDigiposte.Location = new System.Drawing.Point(156, 25);
            this.cboArchivageDigiposte.Name = "cboArchivageDigiposte";
            this.cboArchivageDigiposte.Size = new System.Drawing.Size(150, 20);
            // 
            // radLabel34
            // 
            this.radLabel34.Name = "radLabel34";
            this.radLabel34.Visible = false;
            // 
            // cboEnvoiComplementaireDIGIPOSTE
            // 
            this.cboEnvoiComplementaireDIGIPOSTE.Name = "cboEnvoiComplementaireDIGIPOSTE";
            this.cboEnvoiComplementaireDIGIPOSTE.Visible = false;
            // 
            // radLabel30
            // 
            this.radLabel30.Location = new System.Drawing.Point(12, 255);
            this.radLabel30.Name = "radLabel30";
            this.radLabel30.Size = new System.Drawing.Size(330, 18);
            this.radLabel30.Text = "Dossier des documents à préparer :";
            // 
            // txtPrepareFilePath
            // 
            this.txtPrepareFilePath.Location = new System.Drawing.Point(12, 276);
            this.txtPrepareFilePath.Name = "txtPrepareFilePath";
            this.txtPrepareFilePath.Size = new System.Drawing.Size(330, 20);
            // 
            // btnPrepareFilePath
            // 
            this.btnPrepareFilePath.Location = new System.Drawing.Point(348, 275);
            this.btnPrepareFilePath.Name = "btnPrepareFilePath";
            this.btnPrepareFilePath.Size = new System.Drawing.Size(30, 22);
            this.btnPrepareFilePath.Text = "...";
            this.btnPrepareFilePath.Click += new System.EventHandler(this.btnPrepareFilePath_Click);
            // 
            // chkSendFilePathZenrevio
            // 
            this.chkSendFilePathZenrevio.Location = new System.Drawing.Point(12, 304);
            this.chkSendFilePathZenrevio.Name = "chkSendFilePathZenrevio";
            this.chkSendFilePathZenrevio.Size = new System.Drawing.Size(380, 20);
            this.chkSendFilePathZenrevio.Text = "Enregistrer une copie des fichiers envoyés";
            // 
            // radLabel17
            // 
            this.radLabel17.Location = new System.Drawing.Point(12, 329);
            this.radLabel17.Name = "radLabel17";
            this.radLabel17.Size = new System.Drawing.Size(330, 18);
            this.radLabel17.Text = "Dossier des fichiers envoyés :";
            // 
            // txtSendFilePathZenrevio
            // 
            this.txtSendFilePathZenrevio.Location = new System.Drawing.Point(12, 350);
            this.txtSendFilePathZenrevio.Name = "txtSendFilePathZenrevio";
            this.txtSendFilePathZenrevio.Size = new System.Drawing.Size(330, 20);
            // 
            // btnSendFilePathZenrevio
            // 
            this.btnSendFilePathZenrevio.Location = new System.Drawing.Point(348, 349);
            this.btnSendFilePathZenrevio.Name = "btnSendFilePathZenrevio";
            this.btnSendFilePathZenrevio.Size = new System.Drawing.Size(30, 22);
            this.btnSendFilePathZenrevio.Text = "...";
            this.btnSendFilePathZenrevio.Click += new System.EventHandler(this.btnSendFilePathZenrevio_Click);
            // 
            // lblSearchAdresse
            // 
            this.lblSearchAdresse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSearchAdresse.Location = new System.Drawing.Point(412, 10);
            this.lblSearchAdresse.Name = "lblSearchAdresse";
            this.lblSearchAdresse.Size = new System.Drawing.Size(390, 18);
            this.lblSearchAdresse.Text = "Paramètres de recherche de l'adresse";
            // 
            // radPanel16
            // 
            this.radPanel16.Controls.Add(this.radLabel51);
            this.radPanel16.Controls.Add(this.txtPdfMarginTop);
            this.radPanel16.Controls.Add(this.txtPdfMarginLeft);
            this.radPanel16.Controls.Add(this.txtPdfMarginWidth);
            this.radPanel16.Controls.Add(this.txtPdfMarginHeight);
            this.radPanel16.Controls.Add(this.txtZoneAdresse);
            this.radPanel16.Controls.Add(this.btnTestParam);
            this.radPanel16.Location = new System.Drawing.Point(412, 32);
            this.radPanel16.Name = "radPanel16";
            this.radPanel16.Size = new System.Drawing.Size(390, 76);
            // 
            // radLabel51
            // 
            this.radLabel51.Location = new System.Drawing.Point(0, 3);
            this.radLabel51.Name = "radLabel51";
            this.radLabel51.Size = new System.Drawing.Size(390, 18);
            this.radLabel51.Text = "Zone adresse en mm (haut, gauche, largeur, hauteur) :";
            // 
            // txtPdfMarginTop
            // 
            this.txtPdfMarginTop.Location = new System.Drawing.Point(0, 24);
            this.txtPdfMarginTop.Name = "txtPdfMarginTop";
            this.txtPdfMarginTop.Size = new System.Drawing.Size(54, 20);
            this.txtPdfMarginTop.Leave += new System.EventHandler(this.txtNbreLigneAControler_Leave);
            // 
            // txtPdfMarginLeft
            // 
            this.txtPdfMarginLeft.Location = new System.Drawing.Point(60, 24);
            this.txtPdfMarginLeft.Name = "txtPdfMarginLeft";
            this.txtPdfMarginLeft.Size = new System.Drawing.Size(54, 20);
            // 
            // txtPdfMarginWidth
            // 
            this.txtPdfMarginWidth.Location = new System.Drawing.Point(120, 24);
            this.txtPdfMarginWidth.Name = "txtPdfMarginWidth";
            this.txtPdfMarginWidth.Size = new System.Drawing.Size(54, 20);
            // 
            // txtPdfMarginHeight
            // 
            this.txtPdfMarginHeight.Location = new System.Drawing.Point(180, 24);
            this.txtPdfMarginHeight.Name = "txtPdfMarginHeight";
            this.txtPdfMarginHeight.Size = new System.Drawing.Size(54, 20);
            // 
            // txtZoneAdresse
            // 
            this.txtZoneAdresse.Location = new System.Drawing.Point(0, 52);
            this.txtZoneAdresse.Name = "txtZoneAdresse";
            this.txtZoneAdresse.ReadOnly = true;
            this.txtZoneAdresse.Size = new System.Drawing.Size(230, 20);
            // 
            // btnTestParam
            // 
            this.btnTestParam.Location = new System.Drawing.Point(236, 50);
            this.btnTestParam.Name = "btnTestParam";
            this.btnTestParam.Size = new System.Drawing.Size(154, 24);
            this.btnTestParam.Text = "Définir les zones...";
            this.btnTestParam.Click += new System.EventHandler(this.btnTestParam_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkMethode);
            this.panel1.Location = new System.Drawing.Point(412, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(290, 24);
            // 
            // chkMethode
            // 
            this.chkMethode.Location = new System.Drawing.Point(0, 2);
            this.chkMethode.Name = "chkMethode";
            this.chkMethode.Size = new System.Drawing.Size(290, 20);
            this.chkMethode.Text = "Méthode de recherche avancée";
            // 
            // h_rechercheavance
            // 
            this.h_rechercheavance.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_rechercheavance.Location = new System.Drawing.Point(708, 116);
            this.h_rechercheavance.Name = "h_rechercheavance";
            this.h_rechercheavance.Size = new System.Drawing.Size(16, 16);
            this.h_rechercheavance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.lblSearchRegroupement);
            this.radPanel2.Controls.Add(this.h_regroupement);
            this.radPanel2.Controls.Add(this.txtCodeRegroupement);
            this.radPanel2.Controls.Add(this.txtLngRefGroupe);
            this.radPanel2.Location = new System.Drawing.Point(412, 140);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(390, 48);
            // 
            // lblSearchRegroupement
            // 
            this.lblSearchRegroupement.Location = new System.Drawing.Point(0, 3);
            this.lblSearchRegroupement.Name = "lblSearchRegroupement";
            this.lblSearchRegroupement.Size = new System.Drawing.Size(340, 18);
            this.lblSearchRegroupement.Text = "Paramètres de recherche du code de regroupement :";
            // 
            // h_regroupement
            // 
            this.h_regroupement.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_regroupement.Location = new System.Drawing.Point(372, 3);
            this.h_regroupement.Name = "h_regroupement";
            this.h_regroupement.Size = new System.Drawing.Size(16, 16);
            this.h_regroupement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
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
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.lblSearchRefInterne);
            this.radPanel3.Controls.Add(this.h_refcourrier);
            this.radPanel3.Controls.Add(this.h_matricule);
            this.radPanel3.Controls.Add(this.h_refFacture);
            this.radPanel3.Controls.Add(this.txtRefInterne);
            this.radPanel3.Controls.Add(this.txtLngRefInterne);
            this.radPanel3.Location = new System.Drawing.Point(412, 192);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(390, 48);
            // 
            // lblSearchRefInterne
            // 
            this.lblSearchRefInterne.Location = new System.Drawing.Point(0, 3);
            this.lblSearchRefInterne.Name = "lblSearchRefInterne";
            this.lblSearchRefInterne.Size = new System.Drawing.Size(340, 18);
            this.lblSearchRefInterne.Text = "Paramètres de recherche de la référence du courrier :";
            // 
            // h_refcourrier
            // 
            this.h_refcourrier.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_refcourrier.Location = new System.Drawing.Point(372, 3);
            this.h_refcourrier.Name = "h_refcourrier";
            this.h_refcourrier.Size = new System.Drawing.Size(16, 16);
            this.h_refcourrier.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // h_matricule
            // 
            this.h_matricule.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_matricule.Location = new System.Drawing.Point(372, 3);
            this.h_matricule.Name = "h_matricule";
            this.h_matricule.Size = new System.Drawing.Size(16, 16);
            this.h_matricule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // h_refFacture
            // 
            this.h_refFacture.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_refFacture.Location = new System.Drawing.Point(372, 3);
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
            // lblSearchEmail
            // 
            this.lblSearchEmail.Location = new System.Drawing.Point(412, 247);
            this.lblSearchEmail.Name = "lblSearchEmail";
            this.lblSearchEmail.Size = new System.Drawing.Size(390, 18);
            this.lblSearchEmail.Text = "Paramètres de recherche de l'adresse e-mail :";
            // 
            // pnlEmail
            // 
            this.pnlEmail.Controls.Add(this.txtMail);
            this.pnlEmail.Controls.Add(this.h_termeemail);
            this.pnlEmail.Location = new System.Drawing.Point(412, 268);
            this.pnlEmail.Name = "pnlEmail";
            this.pnlEmail.Size = new System.Drawing.Size(390, 24);
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(0, 1);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(250, 20);
            // 
            // h_termeemail
            // 
            this.h_termeemail.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeemail.Location = new System.Drawing.Point(256, 3);
            this.h_termeemail.Name = "h_termeemail";
            this.h_termeemail.Size = new System.Drawing.Size(16, 16);
            this.h_termeemail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(412, 299);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(250, 18);
            this.label4.Text = "Nombre de caractères du n° de mobile :";
            // 
            // txtLngMobile
            // 
            this.txtLngMobile.Location = new System.Drawing.Point(668, 297);
            this.txtLngMobile.Name = "txtLngMobile";
            this.txtLngMobile.Size = new System.Drawing.Size(40, 20);
            // 
            // pvpAutresOptions
            // 
            this.pvpAutresOptions.Controls.Add(this.radPanel1);
            this.pvpAutresOptions.Controls.Add(this.radPanel13);
            this.pvpAutresOptions.Controls.Add(this.radPanel6);
            this.pvpAutresOptions.Controls.Add(this.radPanel8);
            this.pvpAutresOptions.Controls.Add(this.radPanel9);
            this.pvpAutresOptions.Controls.Add(this.radPanel11);
            this.pvpAutresOptions.Controls.Add(this.radPanel10);
            this.pvpAutresOptions.Name = "pvpAutresOptions";
            this.pvpAutresOptions.Text = "Autres options";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.chkPND);
            this.radPanel1.Controls.Add(this.h_pnd);
            this.radPanel1.Controls.Add(this.radLabel15);
            this.radPanel1.Controls.Add(this.txtNotificationMail);
            this.radPanel1.Location = new System.Drawing.Point(12, 10);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(380, 50);
            // 
            // chkPND
            // 
            this.chkPND.Location = new System.Drawing.Point(0, 2);
            this.chkPND.Name = "chkPND";
            this.chkPND.Size = new System.Drawing.Size(350, 20);
            this.chkPND.Text = "Gestion des PND (plis non distribués)";
            // 
            // h_pnd
            // 
            this.h_pnd.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_pnd.Location = new System.Drawing.Point(362, 4);
            this.h_pnd.Name = "h_pnd";
            this.h_pnd.Size = new System.Drawing.Size(16, 16);
            this.h_pnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel15
            // 
            this.radLabel15.Location = new System.Drawing.Point(0, 29);
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.Size = new System.Drawing.Size(150, 18);
            this.radLabel15.Text = "E-mail de notification :";
            // 
            // txtNotificationMail
            // 
            this.txtNotificationMail.Location = new System.Drawing.Point(156, 27);
            this.txtNotificationMail.Name = "txtNotificationMail";
            this.txtNotificationMail.Size = new System.Drawing.Size(210, 20);
            this.txtNotificationMail.Validating += new System.ComponentModel.CancelEventHandler(this.txtNotificationMail_Validating);
            // 
            // radPanel13
            // 
            this.radPanel13.Controls.Add(this.chkElectronicPND);
            this.radPanel13.Controls.Add(this.h_electronicpnd);
            this.radPanel13.Location = new System.Drawing.Point(12, 66);
            this.radPanel13.Name = "radPanel13";
            this.radPanel13.Size = new System.Drawing.Size(380, 24);
            // 
            // chkElectronicPND
            // 
            this.chkElectronicPND.Location = new System.Drawing.Point(0, 2);
            this.chkElectronicPND.Name = "chkElectronicPND";
            this.chkElectronicPND.Size = new System.Drawing.Size(350, 20);
            this.chkElectronicPND.Text = "Recevoir les PND sous forme électronique";
            // 
            // h_electronicpnd
            // 
            this.h_electronicpnd.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_electronicpnd.Location = new System.Drawing.Point(362, 4);
            this.h_electronicpnd.Name = "h_electronicpnd";
            this.h_electronicpnd.Size = new System.Drawing.Size(16, 16);
            this.h_electronicpnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel6
            // 
            this.radPanel6.Controls.Add(this.chkPrintCustomerRef);
            this.radPanel6.Controls.Add(this.h_PrintCustomerRef);
            this.radPanel6.Location = new System.Drawing.Point(12, 92);
            this.radPanel6.Name = "radPanel6";
            this.radPanel6.Size = new System.Drawing.Size(380, 24);
            // 
            // chkPrintCustomerRef
            // 
            this.chkPrintCustomerRef.Location = new System.Drawing.Point(0, 2);
            this.chkPrintCustomerRef.Name = "chkPrintCustomerRef";
            this.chkPrintCustomerRef.Size = new System.Drawing.Size(350, 20);
            this.chkPrintCustomerRef.Text = "Imprimer la référence du courrier";
            // 
            // h_PrintCustomerRef
            // 
            this.h_PrintCustomerRef.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_PrintCustomerRef.Location = new System.Drawing.Point(362, 4);
            this.h_PrintCustomerRef.Name = "h_PrintCustomerRef";
            this.h_PrintCustomerRef.Size = new System.Drawing.Size(16, 16);
            this.h_PrintCustomerRef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel8
            // 
            this.radPanel8.Controls.Add(this.chkGestionARElectronique);
            this.radPanel8.Controls.Add(this.h_ARElectronique);
            this.radPanel8.Location = new System.Drawing.Point(12, 118);
            this.radPanel8.Name = "radPanel8";
            this.radPanel8.Size = new System.Drawing.Size(380, 24);
            // 
            // chkGestionARElectronique
            // 
            this.chkGestionARElectronique.Location = new System.Drawing.Point(0, 2);
            this.chkGestionARElectronique.Name = "chkGestionARElectronique";
            this.chkGestionARElectronique.Size = new System.Drawing.Size(350, 20);
            this.chkGestionARElectronique.Text = "Recevoir l'accusé de réception sous forme électronique";
            // 
            // h_ARElectronique
            // 
            this.h_ARElectronique.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_ARElectronique.Location = new System.Drawing.Point(362, 4);
            this.h_ARElectronique.Name = "h_ARElectronique";
            this.h_ARElectronique.Size = new System.Drawing.Size(16, 16);
            this.h_ARElectronique.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel9
            // 
            this.radPanel9.Controls.Add(this.lblTitrePageVerso);
            this.radPanel9.Controls.Add(this.h_pageauverso);
            this.radPanel9.Controls.Add(this.chkAddPage);
            this.radPanel9.Controls.Add(this.radLabel18);
            this.radPanel9.Controls.Add(this.cboVerso);
            this.radPanel9.Location = new System.Drawing.Point(12, 150);
            this.radPanel9.Name = "radPanel9";
            this.radPanel9.Size = new System.Drawing.Size(380, 50);
            // 
            // lblTitrePageVerso
            // 
            this.lblTitrePageVerso.Location = new System.Drawing.Point(0, 3);
            this.lblTitrePageVerso.Name = "lblTitrePageVerso";
            this.lblTitrePageVerso.Size = new System.Drawing.Size(340, 18);
            this.lblTitrePageVerso.Text = "Insertion d'une page au verso";
            // 
            // h_pageauverso
            // 
            this.h_pageauverso.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_pageauverso.Location = new System.Drawing.Point(362, 3);
            this.h_pageauverso.Name = "h_pageauverso";
            this.h_pageauverso.Size = new System.Drawing.Size(16, 16);
            this.h_pageauverso.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // chkAddPage
            // 
            this.chkAddPage.Location = new System.Drawing.Point(0, 27);
            this.chkAddPage.Name = "chkAddPage";
            this.chkAddPage.Size = new System.Drawing.Size(130, 20);
            this.chkAddPage.Text = "Insérer une page";
            this.chkAddPage.Click += new System.EventHandler(this.chkAddPage_Click);
            this.chkAddPage.CheckStateChanging += new Telerik.WinControls.UI.CheckStateChangingEventHandler(this.chkAddPage_CheckStateChanging);
            // 
            // radLabel18
            // 
            this.radLabel18.Location = new System.Drawing.Point(136, 28);
            this.radLabel18.Name = "radLabel18";
            this.radLabel18.Size = new System.Drawing.Size(80, 18);
            this.radLabel18.Text = "au verso de :";
            // 
            // cboVerso
            // 
            this.cboVerso.Items.Add("la 1ère page");
            this.cboVerso.Items.Add("toutes les pages");
            this.cboVerso.Items.Add("la dernière page");
            this.cboVerso.Location = new System.Drawing.Point(220, 26);
            this.cboVerso.Name = "cboVerso";
            this.cboVerso.Size = new System.Drawing.Size(146, 20);
            // 
            // radPanel11
            // 
            this.radPanel11.Controls.Add(this.radLabel31);
            this.radPanel11.Controls.Add(this.txtCodeNewDocument);
            this.radPanel11.Controls.Add(this.h_termeNewDocument);
            this.radPanel11.Controls.Add(this.radLabel32);
            this.radPanel11.Controls.Add(this.txtLngNewDocument);
            this.radPanel11.Controls.Add(this.h_lngNewDocument);
            this.radPanel11.Location = new System.Drawing.Point(12, 206);
            this.radPanel11.Name = "radPanel11";
            this.radPanel11.Size = new System.Drawing.Size(380, 50);
            // 
            // radLabel31
            // 
            this.radLabel31.Location = new System.Drawing.Point(0, 3);
            this.radLabel31.Name = "radLabel31";
            this.radLabel31.Size = new System.Drawing.Size(170, 18);
            this.radLabel31.Text = "Terme de nouveau document :";
            // 
            // txtCodeNewDocument
            // 
            this.txtCodeNewDocument.Location = new System.Drawing.Point(176, 1);
            this.txtCodeNewDocument.Name = "txtCodeNewDocument";
            this.txtCodeNewDocument.Size = new System.Drawing.Size(180, 20);
            // 
            // h_termeNewDocument
            // 
            this.h_termeNewDocument.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_termeNewDocument.Location = new System.Drawing.Point(362, 3);
            this.h_termeNewDocument.Name = "h_termeNewDocument";
            this.h_termeNewDocument.Size = new System.Drawing.Size(16, 16);
            this.h_termeNewDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel32
            // 
            this.radLabel32.Location = new System.Drawing.Point(0, 29);
            this.radLabel32.Name = "radLabel32";
            this.radLabel32.Size = new System.Drawing.Size(170, 18);
            this.radLabel32.Text = "Nombre de caractères :";
            // 
            // txtLngNewDocument
            // 
            this.txtLngNewDocument.Location = new System.Drawing.Point(176, 27);
            this.txtLngNewDocument.Name = "txtLngNewDocument";
            this.txtLngNewDocument.Size = new System.Drawing.Size(40, 20);
            // 
            // h_lngNewDocument
            // 
            this.h_lngNewDocument.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_lngNewDocument.Location = new System.Drawing.Point(222, 29);
            this.h_lngNewDocument.Name = "h_lngNewDocument";
            this.h_lngNewDocument.Size = new System.Drawing.Size(16, 16);
            this.h_lngNewDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radPanel10
            // 
            this.radPanel10.Controls.Add(this.label1);
            this.radPanel10.Controls.Add(this.h_gestionFondsPage);
            this.radPanel10.Controls.Add(this.radLabel33);
            this.radPanel10.Controls.Add(this.txtZenrevioBackGroundPagePath);
            this.radPanel10.Controls.Add(this.btnZenrevioBackGroundPagePath);
            this.radPanel10.Controls.Add(this.radLabel11);
            this.radPanel10.Controls.Add(this.cboFondDePage);
            this.radPanel10.Controls.Add(this.btnAddFondDePage);
            this.radPanel10.Controls.Add(this.chkFondPageOu);
            this.radPanel10.Location = new System.Drawing.Point(412, 10);
            this.radPanel10.Name = "radPanel10";
            this.radPanel10.Size = new System.Drawing.Size(390, 130);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 18);
            this.label1.Text = "Fonds de page";
            // 
            // h_gestionFondsPage
            // 
            this.h_gestionFondsPage.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_gestionFondsPage.Location = new System.Drawing.Point(372, 3);
            this.h_gestionFondsPage.Name = "h_gestionFondsPage";
            this.h_gestionFondsPage.Size = new System.Drawing.Size(16, 16);
            this.h_gestionFondsPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // radLabel33
            // 
            this.radLabel33.Location = new System.Drawing.Point(0, 27);
            this.radLabel33.Name = "radLabel33";
            this.radLabel33.Size = new System.Drawing.Size(330, 18);
            this.radLabel33.Text = "Dossier des fonds de page :";
            // 
            // txtZenrevioBackGroundPagePath
            // 
            this.txtZenrevioBackGroundPagePath.Location = new System.Drawing.Point(0, 48);
            this.txtZenrevioBackGroundPagePath.Name = "txtZenrevioBackGroundPagePath";
            this.txtZenrevioBackGroundPagePath.Size = new System.Drawing.Size(330, 20);
            // 
            // btnZenrevioBackGroundPagePath
            // 
            this.btnZenrevioBackGroundPagePath.Location = new System.Drawing.Point(336, 47);
            this.btnZenrevioBackGroundPagePath.Name = "btnZenrevioBackGroundPagePath";
            this.btnZenrevioBackGroundPagePath.Size = new System.Drawing.Size(30, 22);
            this.btnZenrevioBackGroundPagePath.Text = "...";
            this.btnZenrevioBackGroundPagePath.Click += new System.EventHandler(this.btnZenrevioBackGroundPagePath_Click);
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(0, 81);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(94, 18);
            this.radLabel11.Text = "Fond de page :";
            // 
            // cboFondDePage
            // 
            this.cboFondDePage.Location = new System.Drawing.Point(100, 79);
            this.cboFondDePage.Name = "cboFondDePage";
            this.cboFondDePage.Size = new System.Drawing.Size(200, 20);
            this.cboFondDePage.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboFondDePage_SelectedIndexChanged);
            // 
            // btnAddFondDePage
            // 
            this.btnAddFondDePage.Location = new System.Drawing.Point(306, 77);
            this.btnAddFondDePage.Name = "btnAddFondDePage";
            this.btnAddFondDePage.Size = new System.Drawing.Size(84, 24);
            this.btnAddFondDePage.Text = "Ajouter...";
            this.btnAddFondDePage.Click += new System.EventHandler(this.btnAddFondDePage_Click);
            // 
            // chkFondPageOu
            // 
            this.chkFondPageOu.Location = new System.Drawing.Point(100, 105);
            this.chkFondPageOu.Name = "chkFondPageOu";
            this.chkFondPageOu.Size = new System.Drawing.Size(250, 20);
            this.chkFondPageOu.Text = "Uniquement sur la 1ère page";
            // 
            // PvpContralia
            // 
            this.PvpContralia.Controls.Add(this.radLabel24);
            this.PvpContralia.Controls.Add(this.txtDossierAEnvoyerContralia);
            this.PvpContralia.Controls.Add(this.btnSendFilePathEvelop);
            this.PvpContralia.Controls.Add(this.chkSavFileSendContralia);
            this.PvpContralia.Controls.Add(this.radLabel26);
            this.PvpContralia.Controls.Add(this.txtDossierEnvoyerContralia);
            this.PvpContralia.Controls.Add(this.btnSuiviFilePathEvelop);
            this.PvpContralia.Controls.Add(this.radLabel13);
            this.PvpContralia.Controls.Add(this.txtScenarioFile);
            this.PvpContralia.Controls.Add(this.btnParamScenario);
            this.PvpContralia.Controls.Add(this.btnSaisiScenario);
            this.PvpContralia.Controls.Add(this.radLabel16);
            this.PvpContralia.Controls.Add(this.cboAction);
            this.PvpContralia.Controls.Add(this.lblTypeOTP);
            this.PvpContralia.Controls.Add(this.cboIdentification);
            this.PvpContralia.Controls.Add(this.radLabel37);
            this.PvpContralia.Controls.Add(this.txtImageSignature);
            this.PvpContralia.Controls.Add(this.btnImageSignature);
            this.PvpContralia.Controls.Add(this.radPanel12);
            this.PvpContralia.Controls.Add(this.panel2);
            this.PvpContralia.Name = "PvpContralia";
            this.PvpContralia.Text = "Signature électronique";
            // 
            // radLabel24
            // 
            this.radLabel24.Location = new System.Drawing.Point(12, 13);
            this.radLabel24.Name = "radLabel24";
            this.radLabel24.Size = new System.Drawing.Size(330, 18);
            this.radLabel24.Text = "Dossier des documents à signer :";
            // 
            // txtDossierAEnvoyerContralia
            // 
            this.txtDossierAEnvoyerContralia.Location = new System.Drawing.Point(12, 34);
            this.txtDossierAEnvoyerContralia.Name = "txtDossierAEnvoyerContralia";
            this.txtDossierAEnvoyerContralia.Size = new System.Drawing.Size(330, 20);
            // 
            // btnSendFilePathEvelop
            // 
            this.btnSendFilePathEvelop.Location = new System.Drawing.Point(348, 33);
            this.btnSendFilePathEvelop.Name = "btnSendFilePathEvelop";
            this.btnSendFilePathEvelop.Size = new System.Drawing.Size(30, 22);
            this.btnSendFilePathEvelop.Text = "...";
            this.btnSendFilePathEvelop.Click += new System.EventHandler(this.btnSendFilePathEvelop_Click);
            // 
            // chkSavFileSendContralia
            // 
            this.chkSavFileSendContralia.Location = new System.Drawing.Point(12, 62);
            this.chkSavFileSendContralia.Name = "chkSavFileSendContralia";
            this.chkSavFileSendContralia.Size = new System.Drawing.Size(380, 20);
            this.chkSavFileSendContralia.Text = "Enregistrer une copie des documents envoyés";
            // 
            // radLabel26
            // 
            this.radLabel26.Location = new System.Drawing.Point(12, 87);
            this.radLabel26.Name = "radLabel26";
            this.radLabel26.Size = new System.Drawing.Size(330, 18);
            this.radLabel26.Text = "Dossier des documents envoyés :";
            // 
            // txtDossierEnvoyerContralia
            // 
            this.txtDossierEnvoyerContralia.Location = new System.Drawing.Point(12, 108);
            this.txtDossierEnvoyerContralia.Name = "txtDossierEnvoyerContralia";
            this.txtDossierEnvoyerContralia.Size = new System.Drawing.Size(330, 20);
            // 
            // btnSuiviFilePathEvelop
            // 
            this.btnSuiviFilePathEvelop.Location = new System.Drawing.Point(348, 107);
            this.btnSuiviFilePathEvelop.Name = "btnSuiviFilePathEvelop";
            this.btnSuiviFilePathEvelop.Size = new System.Drawing.Size(30, 22);
            this.btnSuiviFilePathEvelop.Text = "...";
            this.btnSuiviFilePathEvelop.Click += new System.EventHandler(this.btnSuiviFilePathEvelop_Click);
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(12, 139);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Size = new System.Drawing.Size(330, 18);
            this.radLabel13.Text = "Dossier des circuits de signature personnalisés :";
            // 
            // txtScenarioFile
            // 
            this.txtScenarioFile.Location = new System.Drawing.Point(12, 160);
            this.txtScenarioFile.Name = "txtScenarioFile";
            this.txtScenarioFile.Size = new System.Drawing.Size(330, 20);
            // 
            // btnParamScenario
            // 
            this.btnParamScenario.Location = new System.Drawing.Point(348, 159);
            this.btnParamScenario.Name = "btnParamScenario";
            this.btnParamScenario.Size = new System.Drawing.Size(30, 22);
            this.btnParamScenario.Text = "...";
            this.btnParamScenario.Click += new System.EventHandler(this.btnParamScenario_Click);
            // 
            // btnSaisiScenario
            // 
            this.btnSaisiScenario.Location = new System.Drawing.Point(168, 188);
            this.btnSaisiScenario.Name = "btnSaisiScenario";
            this.btnSaisiScenario.Size = new System.Drawing.Size(210, 26);
            this.btnSaisiScenario.Text = "Gérer les circuits de signature...";
            this.btnSaisiScenario.Click += new System.EventHandler(this.btnSaisiScenario_Click);
            // 
            // radLabel16
            // 
            this.radLabel16.Location = new System.Drawing.Point(12, 227);
            this.radLabel16.Name = "radLabel16";
            this.radLabel16.Size = new System.Drawing.Size(150, 18);
            this.radLabel16.Text = "Action par défaut :";
            // 
            // cboAction
            // 
            this.cboAction.Items.Add("Signer et envoyer pour signature");
            this.cboAction.Items.Add("Face à face");
            this.cboAction.Items.Add("Signer et envoyer");
            this.cboAction.Items.Add("Circuits personnalisés");
            this.cboAction.Location = new System.Drawing.Point(168, 225);
            this.cboAction.Name = "cboAction";
            this.cboAction.Size = new System.Drawing.Size(210, 20);
            this.cboAction.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboScenarioParDefaut_SelectedIndexChanged);
            // 
            // lblTypeOTP
            // 
            this.lblTypeOTP.Location = new System.Drawing.Point(12, 253);
            this.lblTypeOTP.Name = "lblTypeOTP";
            this.lblTypeOTP.Size = new System.Drawing.Size(150, 18);
            this.lblTypeOTP.Text = "Moyen d'identification :";
            // 
            // cboIdentification
            // 
            this.cboIdentification.Items.Add("Code SMS");
            this.cboIdentification.Items.Add("Code e-mail");
            this.cboIdentification.Items.Add("Signature manuscrite");
            this.cboIdentification.Items.Add("Certificat nominatif");
            this.cboIdentification.Location = new System.Drawing.Point(168, 251);
            this.cboIdentification.Name = "cboIdentification";
            this.cboIdentification.Size = new System.Drawing.Size(210, 20);
            this.cboIdentification.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboTypeSignature_SelectedIndexChanged);
            // 
            // radLabel37
            // 
            this.radLabel37.Location = new System.Drawing.Point(12, 281);
            this.radLabel37.Name = "radLabel37";
            this.radLabel37.Size = new System.Drawing.Size(330, 18);
            this.radLabel37.Text = "Image de la signature :";
            // 
            // txtImageSignature
            // 
            this.txtImageSignature.Location = new System.Drawing.Point(12, 302);
            this.txtImageSignature.Name = "txtImageSignature";
            this.txtImageSignature.Size = new System.Drawing.Size(330, 20);
            // 
            // btnImageSignature
            // 
            this.btnImageSignature.Location = new System.Drawing.Point(348, 301);
            this.btnImageSignature.Name = "btnImageSignature";
            this.btnImageSignature.Size = new System.Drawing.Size(30, 22);
            this.btnImageSignature.Text = "...";
            this.btnImageSignature.Click += new System.EventHandler(this.btnImageSignature_Click);
            // 
            // radPanel12
            // 
            this.radPanel12.Controls.Add(this.label6);
            this.radPanel12.Controls.Add(this.radLabel19);
            this.radPanel12.Controls.Add(this.txtCodeNomDestinataire);
            this.radPanel12.Controls.Add(this.radLabel46);
            this.radPanel12.Controls.Add(this.txtIdDestEmailSE);
            this.radPanel12.Controls.Add(this.radLabel49);
            this.radPanel12.Controls.Add(this.txtIdDestMobileSE);
            this.radPanel12.Controls.Add(this.radLabel12);
            this.radPanel12.Controls.Add(this.txtLngMobileSignature);
            this.radPanel12.Controls.Add(this.radLabel20);
            this.radPanel12.Controls.Add(this.txtLngGroupeSignature);
            this.radPanel12.Controls.Add(this.radLabel27);
            this.radPanel12.Controls.Add(this.txtLngRefInterneSignature);
            this.radPanel12.Controls.Add(this.btnZoneSignature);
            this.radPanel12.Location = new System.Drawing.Point(412, 10);
            this.radPanel12.Name = "radPanel12";
            this.radPanel12.Size = new System.Drawing.Size(390, 218);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(0, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(390, 18);
            this.label6.Text = "Paramètres de recherche du destinataire";
            // 
            // radLabel19
            // 
            this.radLabel19.Location = new System.Drawing.Point(0, 27);
            this.radLabel19.Name = "radLabel19";
            this.radLabel19.Size = new System.Drawing.Size(200, 18);
            this.radLabel19.Text = "Terme du nom du destinataire :";
            // 
            // txtCodeNomDestinataire
            // 
            this.txtCodeNomDestinataire.Location = new System.Drawing.Point(206, 25);
            this.txtCodeNomDestinataire.Name = "txtCodeNomDestinataire";
            this.txtCodeNomDestinataire.Size = new System.Drawing.Size(180, 20);
            // 
            // radLabel46
            // 
            this.radLabel46.Location = new System.Drawing.Point(0, 53);
            this.radLabel46.Name = "radLabel46";
            this.radLabel46.Size = new System.Drawing.Size(200, 18);
            this.radLabel46.Text = "Terme de l'adresse e-mail :";
            // 
            // txtIdDestEmailSE
            // 
            this.txtIdDestEmailSE.Location = new System.Drawing.Point(206, 51);
            this.txtIdDestEmailSE.Name = "txtIdDestEmailSE";
            this.txtIdDestEmailSE.Size = new System.Drawing.Size(180, 20);
            // 
            // radLabel49
            // 
            this.radLabel49.Location = new System.Drawing.Point(0, 79);
            this.radLabel49.Name = "radLabel49";
            this.radLabel49.Size = new System.Drawing.Size(200, 18);
            this.radLabel49.Text = "Terme du n° de mobile :";
            // 
            // txtIdDestMobileSE
            // 
            this.txtIdDestMobileSE.Location = new System.Drawing.Point(206, 77);
            this.txtIdDestMobileSE.Name = "txtIdDestMobileSE";
            this.txtIdDestMobileSE.Size = new System.Drawing.Size(180, 20);
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(0, 105);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.Size = new System.Drawing.Size(200, 18);
            this.radLabel12.Text = "Caractères du n° de mobile :";
            // 
            // txtLngMobileSignature
            // 
            this.txtLngMobileSignature.Location = new System.Drawing.Point(206, 103);
            this.txtLngMobileSignature.Name = "txtLngMobileSignature";
            this.txtLngMobileSignature.Size = new System.Drawing.Size(40, 20);
            // 
            // radLabel20
            // 
            this.radLabel20.Location = new System.Drawing.Point(0, 131);
            this.radLabel20.Name = "radLabel20";
            this.radLabel20.Size = new System.Drawing.Size(200, 18);
            this.radLabel20.Text = "Caractères du regroupement :";
            // 
            // txtLngGroupeSignature
            // 
            this.txtLngGroupeSignature.Location = new System.Drawing.Point(206, 129);
            this.txtLngGroupeSignature.Name = "txtLngGroupeSignature";
            this.txtLngGroupeSignature.Size = new System.Drawing.Size(40, 20);
            // 
            // radLabel27
            // 
            this.radLabel27.Location = new System.Drawing.Point(0, 157);
            this.radLabel27.Name = "radLabel27";
            this.radLabel27.Size = new System.Drawing.Size(200, 18);
            this.radLabel27.Text = "Caractères de la référence :";
            // 
            // txtLngRefInterneSignature
            // 
            this.txtLngRefInterneSignature.Location = new System.Drawing.Point(206, 155);
            this.txtLngRefInterneSignature.Name = "txtLngRefInterneSignature";
            this.txtLngRefInterneSignature.Size = new System.Drawing.Size(40, 20);
            // 
            // btnZoneSignature
            // 
            this.btnZoneSignature.Location = new System.Drawing.Point(180, 186);
            this.btnZoneSignature.Name = "btnZoneSignature";
            this.btnZoneSignature.Size = new System.Drawing.Size(210, 26);
            this.btnZoneSignature.Text = "Définir les zones de recherche...";
            this.btnZoneSignature.Click += new System.EventHandler(this.btnZoneSignature_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radTextBox1);
            this.panel2.Controls.Add(this.radTextBox2);
            this.panel2.Controls.Add(this.radTextBox3);
            this.panel2.Controls.Add(this.radCheckBox1);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Name = "panel2";
            this.panel2.Visible = false;
            // 
            // radTextBox1
            // 
            this.radTextBox1.Name = "radTextBox1";
            // 
            // radTextBox2
            // 
            this.radTextBox2.Name = "radTextBox2";
            // 
            // radTextBox3
            // 
            this.radTextBox3.Name = "radTextBox3";
            // 
            // radCheckBox1
            // 
            this.radCheckBox1.Name = "radCheckBox1";
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            // 
            // PvpCircuit
            // 
            this.PvpCircuit.Controls.Add(this.label7);
            this.PvpCircuit.Controls.Add(this.panel4);
            this.PvpCircuit.Controls.Add(this.label8);
            this.PvpCircuit.Controls.Add(this.chkEnvoiAutomatique);
            this.PvpCircuit.Controls.Add(this.chkGrouperValidation);
            this.PvpCircuit.Name = "PvpCircuit";
            this.PvpCircuit.Text = "Circuits de validation";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(12, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(400, 18);
            this.label7.Text = "Circuits de validation";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radLabel29);
            this.panel4.Controls.Add(this.txtCircuitPath);
            this.panel4.Controls.Add(this.btnSelCircuit);
            this.panel4.Location = new System.Drawing.Point(12, 34);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(380, 50);
            // 
            // radLabel29
            // 
            this.radLabel29.Location = new System.Drawing.Point(0, 3);
            this.radLabel29.Name = "radLabel29";
            this.radLabel29.Size = new System.Drawing.Size(330, 18);
            this.radLabel29.Text = "Dossier des circuits :";
            // 
            // txtCircuitPath
            // 
            this.txtCircuitPath.Location = new System.Drawing.Point(0, 24);
            this.txtCircuitPath.Name = "txtCircuitPath";
            this.txtCircuitPath.Size = new System.Drawing.Size(330, 20);
            // 
            // btnSelCircuit
            // 
            this.btnSelCircuit.Location = new System.Drawing.Point(336, 23);
            this.btnSelCircuit.Name = "btnSelCircuit";
            this.btnSelCircuit.Size = new System.Drawing.Size(30, 22);
            this.btnSelCircuit.Text = "...";
            this.btnSelCircuit.Click += new System.EventHandler(this.btnSelCircuit_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(780, 18);
            this.label8.Text = "Les circuits sont enregistrés dans le sous-dossier Modeles de ce dossier.";
            // 
            // chkEnvoiAutomatique
            // 
            this.chkEnvoiAutomatique.Location = new System.Drawing.Point(12, 114);
            this.chkEnvoiAutomatique.Name = "chkEnvoiAutomatique";
            this.chkEnvoiAutomatique.Size = new System.Drawing.Size(400, 20);
            this.chkEnvoiAutomatique.Text = "Envoi automatique après la dernière validation";
            // 
            // chkGrouperValidation
            // 
            this.chkGrouperValidation.Location = new System.Drawing.Point(12, 140);
            this.chkGrouperValidation.Name = "chkGrouperValidation";
            this.chkGrouperValidation.Size = new System.Drawing.Size(400, 20);
            this.chkGrouperValidation.Text = "Grouper les validations";
            // 
            // pvpZenrevioFacture
            // 
            this.pvpZenrevioFacture.Controls.Add(this.radLabel35);
            this.pvpZenrevioFacture.Controls.Add(this.cboEnvoiComplementaireFacture);
            this.pvpZenrevioFacture.Controls.Add(this.label5);
            this.pvpZenrevioFacture.Controls.Add(this.panel5);
            this.pvpZenrevioFacture.Controls.Add(this.label12);
            this.pvpZenrevioFacture.Controls.Add(this.label10);
            this.pvpZenrevioFacture.Controls.Add(this.tbObjetMailZenrevioFacture);
            this.pvpZenrevioFacture.Controls.Add(this.h_ObjetFacture);
            this.pvpZenrevioFacture.Controls.Add(this.label11);
            this.pvpZenrevioFacture.Controls.Add(this.tbSignatureMailZenrevioFacture);
            this.pvpZenrevioFacture.Controls.Add(this.h_SignatureFacture);
            this.pvpZenrevioFacture.Name = "pvpZenrevioFacture";
            this.pvpZenrevioFacture.Text = "Zenrevio Facture";
            // 
            // radLabel35
            // 
            this.radLabel35.Location = new System.Drawing.Point(12, 13);
            this.radLabel35.Name = "radLabel35";
            this.radLabel35.Size = new System.Drawing.Size(150, 18);
            this.radLabel35.Text = "Envoi complémentaire :";
            // 
            // cboEnvoiComplementaireFacture
            // 
            this.cboEnvoiComplementaireFacture.Items.Add("Courant (J+3)");
            this.cboEnvoiComplementaireFacture.Items.Add("Economique (J+4)");
            this.cboEnvoiComplementaireFacture.Items.Add("Recommandé (J+3)");
            this.cboEnvoiComplementaireFacture.Items.Add("Recommandé AR (J+3)");
            this.cboEnvoiComplementaireFacture.Items.Add("Recommandé (J+2)");
            this.cboEnvoiComplementaireFacture.Items.Add("Recommandé AR (J+2)");
            this.cboEnvoiComplementaireFacture.Items.Add("Lettre suivie (J+3)");
            this.cboEnvoiComplementaireFacture.Items.Add("Important (J+2)");
            this.cboEnvoiComplementaireFacture.Location = new System.Drawing.Point(168, 11);
            this.cboEnvoiComplementaireFacture.Name = "cboEnvoiComplementaireFacture";
            this.cboEnvoiComplementaireFacture.Size = new System.Drawing.Size(210, 20);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(12, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(300, 18);
            this.label5.Text = "Carnet d'adresses";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radLabel67);
            this.panel5.Controls.Add(this.txtCarnetAdresse);
            this.panel5.Controls.Add(this.btnCarnetAdresse);
            this.panel5.Controls.Add(this.radLabel68);
            this.panel5.Controls.Add(this.txtColonneId);
            this.panel5.Controls.Add(this.radLabel69);
            this.panel5.Controls.Add(this.txtColonneEmail);
            this.panel5.Controls.Add(this.radLabel70);
            this.panel5.Location = new System.Drawing.Point(12, 66);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(380, 108);
            // 
            // radLabel67
            // 
            this.radLabel67.Location = new System.Drawing.Point(0, 3);
            this.radLabel67.Name = "radLabel67";
            this.radLabel67.Size = new System.Drawing.Size(330, 18);
            this.radLabel67.Text = "Fichier du carnet d'adresses :";
            // 
            // txtCarnetAdresse
            // 
            this.txtCarnetAdresse.Location = new System.Drawing.Point(0, 24);
            this.txtCarnetAdresse.Name = "txtCarnetAdresse";
            this.txtCarnetAdresse.Size = new System.Drawing.Size(330, 20);
            // 
            // btnCarnetAdresse
            // 
            this.btnCarnetAdresse.Location = new System.Drawing.Point(336, 23);
            this.btnCarnetAdresse.Name = "btnCarnetAdresse";
            this.btnCarnetAdresse.Size = new System.Drawing.Size(30, 22);
            this.btnCarnetAdresse.Text = "...";
            this.btnCarnetAdresse.Click += new System.EventHandler(this.btnCarnetAdresse_Click);
            // 
            // radLabel68
            // 
            this.radLabel68.Location = new System.Drawing.Point(0, 59);
            this.radLabel68.Name = "radLabel68";
            this.radLabel68.Size = new System.Drawing.Size(170, 18);
            this.radLabel68.Text = "Colonne de l'identifiant :";
            // 
            // txtColonneId
            // 
            this.txtColonneId.Location = new System.Drawing.Point(176, 57);
            this.txtColonneId.Name = "txtColonneId";
            this.txtColonneId.Size = new System.Drawing.Size(40, 20);
            // 
            // radLabel69
            // 
            this.radLabel69.Location = new System.Drawing.Point(0, 85);
            this.radLabel69.Name = "radLabel69";
            this.radLabel69.Size = new System.Drawing.Size(170, 18);
            this.radLabel69.Text = "Colonne de l'adresse e-mail :";
            // 
            // txtColonneEmail
            // 
            this.txtColonneEmail.Location = new System.Drawing.Point(176, 83);
            this.txtColonneEmail.Name = "txtColonneEmail";
            this.txtColonneEmail.Size = new System.Drawing.Size(40, 20);
            // 
            // radLabel70
            // 
            this.radLabel70.Location = new System.Drawing.Point(226, 59);
            this.radLabel70.Name = "radLabel70";
            this.radLabel70.Size = new System.Drawing.Size(150, 18);
            this.radLabel70.Text = "(lettre de la colonne)";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(412, 10);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(390, 18);
            this.label12.Text = "Mail d'accompagnement de la facture";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(412, 37);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 18);
            this.label10.Text = "Objet :";
            // 
            // tbObjetMailZenrevioFacture
            // 
            this.tbObjetMailZenrevioFacture.Location = new System.Drawing.Point(498, 35);
            this.tbObjetMailZenrevioFacture.Name = "tbObjetMailZenrevioFacture";
            this.tbObjetMailZenrevioFacture.Size = new System.Drawing.Size(280, 20);
            // 
            // h_ObjetFacture
            // 
            this.h_ObjetFacture.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_ObjetFacture.Location = new System.Drawing.Point(784, 37);
            this.h_ObjetFacture.Name = "h_ObjetFacture";
            this.h_ObjetFacture.Size = new System.Drawing.Size(16, 16);
            this.h_ObjetFacture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(412, 63);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 18);
            this.label11.Text = "Signature :";
            // 
            // tbSignatureMailZenrevioFacture
            // 
            this.tbSignatureMailZenrevioFacture.Location = new System.Drawing.Point(498, 61);
            this.tbSignatureMailZenrevioFacture.Multiline = true;
            this.tbSignatureMailZenrevioFacture.Name = "tbSignatureMailZenrevioFacture";
            this.tbSignatureMailZenrevioFacture.Size = new System.Drawing.Size(280, 100);
            // 
            // h_SignatureFacture
            // 
            this.h_SignatureFacture.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_SignatureFacture.Location = new System.Drawing.Point(784, 63);
            this.h_SignatureFacture.Name = "h_SignatureFacture";
            this.h_SignatureFacture.Size = new System.Drawing.Size(16, 16);
            this.h_SignatureFacture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // PvpUtilisateurs
            // 
            this.PvpUtilisateurs.Controls.Add(this.radLabel42);
            this.PvpUtilisateurs.Controls.Add(this.h_infoUtilisateurs);
            this.PvpUtilisateurs.Controls.Add(this.lstUtilisateurs);
            this.PvpUtilisateurs.Controls.Add(this.panel3);
            this.PvpUtilisateurs.Name = "PvpUtilisateurs";
            this.PvpUtilisateurs.Text = "Utilisateurs";
            // 
            // radLabel42
            // 
            this.radLabel42.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radLabel42.Location = new System.Drawing.Point(12, 10);
            this.radLabel42.Name = "radLabel42";
            this.radLabel42.Size = new System.Drawing.Size(300, 18);
            this.radLabel42.Text = "Utilisateurs";
            // 
            // h_infoUtilisateurs
            // 
            this.h_infoUtilisateurs.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.h_infoUtilisateurs.Location = new System.Drawing.Point(332, 10);
            this.h_infoUtilisateurs.Name = "h_infoUtilisateurs";
            this.h_infoUtilisateurs.Size = new System.Drawing.Size(16, 16);
            this.h_infoUtilisateurs.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lstUtilisateurs
            // 
            gridViewTextBoxColumn1.FieldName = "Nom";
            gridViewTextBoxColumn1.HeaderText = "Nom";
            gridViewTextBoxColumn1.Name = "txtNom";
            gridViewTextBoxColumn1.Width = 180;
            gridViewTextBoxColumn2.FieldName = "EsyComLogin";
            gridViewTextBoxColumn2.HeaderText = "Identifiant";
            gridViewTextBoxColumn2.Name = "txtUserZenrevio";
            gridViewTextBoxColumn2.Width = 150;
            gridViewTextBoxColumn3.FieldName = "EsyComPassword";
            gridViewTextBoxColumn3.HeaderText = "Mot de passe";
            gridViewTextBoxColumn3.Name = "txtPwdZenrevio";
            gridViewTextBoxColumn3.Width = 110;
            gridViewTextBoxColumn4.FieldName = "MailAdmin";
            gridViewTextBoxColumn4.HeaderText = "E-mail administrateur";
            gridViewTextBoxColumn4.Name = "txtMail";
            gridViewTextBoxColumn4.Width = 200;
            gridViewCheckBoxColumn1.FieldName = "IsAdmin";
            gridViewCheckBoxColumn1.HeaderText = "Administrateur";
            gridViewCheckBoxColumn1.Name = "ChkIsAdmin";
            gridViewCheckBoxColumn1.Width = 90;
            this.lstUtilisateurs.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
                gridViewTextBoxColumn1, gridViewTextBoxColumn2, gridViewTextBoxColumn3, gridViewTextBoxColumn4, gridViewCheckBoxColumn1});
            this.lstUtilisateurs.AutoGenerateColumns = false;
            this.lstUtilisateurs.Location = new System.Drawing.Point(12, 34);
            this.lstUtilisateurs.Name = "lstUtilisateurs";
            this.lstUtilisateurs.ReadOnly = true;
            this.lstUtilisateurs.Size = new System.Drawing.Size(788, 380);
            this.lstUtilisateurs.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.lstUtilisateurs_CellDoubleClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnAddUser);
            this.panel3.Location = new System.Drawing.Point(12, 420);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(788, 32);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Location = new System.Drawing.Point(0, 3);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(200, 26);
            this.btnAddUser.Text = "Ajouter un utilisateur...";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // dlgFindPath
            // 
            // 
            // dlgFindParametre
            // 
            // 
            // dlgSaveFile
            // 
            // 
            // dlgFindFile
            // 
            this.dlgFindFile.Filter = "Fichiers PDF (*.pdf)|*.pdf";
            this.dlgFindFile.Title = "Sélectionner la page à insérer au verso";
            // 
            // dlgFindImage
            // 
            // 
            // dlgParamEsyCom
            // 
            this.CancelButton = this.btnQuit;
            this.ClientSize = new System.Drawing.Size(820, 560);
            this.Controls.Add(this.PwvParam);
            this.Controls.Add(this.pnlBouton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgParamEsyCom";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Paramètres Zenrevio Office";
            this.Load += new System.EventHandler(this.dlgParamEsyCom_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
