namespace LorveVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl3 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl4 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl5 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl6 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl7 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl8 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl9 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl10 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl11 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl12 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl13 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl14 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl15 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl16 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl17 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl18 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl19 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl20 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl21 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl22 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl23 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl24 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl25 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl26 = this.Factory.CreateRibbonDropDownItem();
            this.TabAction = this.Factory.CreateRibbonTab();
            this.grpOptionZenrevio = this.Factory.CreateRibbonGroup();
            this.cboTypeLettre = this.Factory.CreateRibbonComboBox();
            this.cboTypeEnveloppe = this.Factory.CreateRibbonComboBox();
            this.chkFlyLeaf = this.Factory.CreateRibbonCheckBox();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.chkCouleur = this.Factory.CreateRibbonCheckBox();
            this.chkRectoVerso = this.Factory.CreateRibbonCheckBox();
            this.separator6 = this.Factory.CreateRibbonSeparator();
            this.cboFondDePage = this.Factory.CreateRibbonComboBox();
            this.chkFondPageOu = this.Factory.CreateRibbonCheckBox();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.btnTestImportPdf = this.Factory.CreateRibbonButton();
            this.separator9 = this.Factory.CreateRibbonSeparator();
            this.btnAutresOptions = this.Factory.CreateRibbonButton();
            this.grpAnnexe = this.Factory.CreateRibbonGroup();
            this.btnAddGlobalFile = this.Factory.CreateRibbonButton();
            this.grpCircuitValidation = this.Factory.CreateRibbonGroup();
            this.lblSelectionner = this.Factory.CreateRibbonLabel();
            this.cboCircuits = this.Factory.CreateRibbonComboBox();
            this.btnSuivre = this.Factory.CreateRibbonButton();
            this.btnGerer = this.Factory.CreateRibbonButton();
            this.btnValider = this.Factory.CreateRibbonButton();
            this.grpZenrevio = this.Factory.CreateRibbonGroup();
            this.btnBAT = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.btnSimulEnvoi = this.Factory.CreateRibbonButton();
            this.btnCourrier = this.Factory.CreateRibbonButton();
            this.sepZenrevio = this.Factory.CreateRibbonSeparator();
            this.btnStatutZenrevio = this.Factory.CreateRibbonButton();
            this.grpParamAuthentification = this.Factory.CreateRibbonGroup();
            this.btnCreerModel = this.Factory.CreateRibbonButton();
            this.btnParamGlobal = this.Factory.CreateRibbonButton();
            this.btnHelp = this.Factory.CreateRibbonButton();
            this.grpVersion = this.Factory.CreateRibbonGroup();
            this.btnMaj = this.Factory.CreateRibbonButton();
            this.btnAlerte = this.Factory.CreateRibbonButton();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.tabContralia = this.Factory.CreateRibbonTab();
            this.grpScenario = this.Factory.CreateRibbonGroup();
            this.cboAction = this.Factory.CreateRibbonComboBox();
            this.cboIdentification = this.Factory.CreateRibbonComboBox();
            this.grpPreparation = this.Factory.CreateRibbonGroup();
            this.btnDefineZoneAdrContralia = this.Factory.CreateRibbonButton();
            this.btnAddFournisseur = this.Factory.CreateRibbonButton();
            this.btnAddContractant = this.Factory.CreateRibbonButton();
            this.btnDeleteSignature = this.Factory.CreateRibbonButton();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.btnAnnexe = this.Factory.CreateRibbonButton();
            this.grpTransactions = this.Factory.CreateRibbonGroup();
            this.btnPrevisuSignature = this.Factory.CreateRibbonButton();
            this.btnBeginTransaction = this.Factory.CreateRibbonButton();
            this.btnStatutTrans = this.Factory.CreateRibbonButton();
            this.separator5 = this.Factory.CreateRibbonSeparator();
            this.btnListeDocument = this.Factory.CreateRibbonButton();
            this.grpAdminSignature = this.Factory.CreateRibbonGroup();
            this.btnCreerModeleSignature = this.Factory.CreateRibbonButton();
            this.btnParamContralia = this.Factory.CreateRibbonButton();
            this.button5 = this.Factory.CreateRibbonButton();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.tabDigiposte = this.Factory.CreateRibbonTab();
            this.grpOptionDigiposte = this.Factory.CreateRibbonGroup();
            this.cboModeEnvoiDigiposte = this.Factory.CreateRibbonComboBox();
            this.cboTypeEnveloppeDigiposte = this.Factory.CreateRibbonComboBox();
            this.chkFlyleafDigiposte = this.Factory.CreateRibbonCheckBox();
            this.separator7 = this.Factory.CreateRibbonSeparator();
            this.chkCouleurDigiposte = this.Factory.CreateRibbonCheckBox();
            this.chkRectoVersoDigiposte = this.Factory.CreateRibbonCheckBox();
            this.separator8 = this.Factory.CreateRibbonSeparator();
            this.cboFondDePageDigiposte = this.Factory.CreateRibbonComboBox();
            this.chkFondPageOuDigiposte = this.Factory.CreateRibbonCheckBox();
            this.separator10 = this.Factory.CreateRibbonSeparator();
            this.btnDefineZoneDigiposte = this.Factory.CreateRibbonButton();
            this.separator11 = this.Factory.CreateRibbonSeparator();
            this.btnOtherOptionDigiposte = this.Factory.CreateRibbonButton();
            this.grpAnnexDigiposte = this.Factory.CreateRibbonGroup();
            this.btnAnnexDigiposte = this.Factory.CreateRibbonButton();
            this.grpDigiposte = this.Factory.CreateRibbonGroup();
            this.btnViewDigiposte = this.Factory.CreateRibbonButton();
            this.separator12 = this.Factory.CreateRibbonSeparator();
            this.btnPreparDigiposte = this.Factory.CreateRibbonButton();
            this.btnSendDigiposte = this.Factory.CreateRibbonButton();
            this.separator13 = this.Factory.CreateRibbonSeparator();
            this.btnSuiviDigiposte = this.Factory.CreateRibbonButton();
            this.grpAdminDigiposte = this.Factory.CreateRibbonGroup();
            this.btnSaveModelDigiposte = this.Factory.CreateRibbonButton();
            this.btnParamsDigiposte = this.Factory.CreateRibbonButton();
            this.btnHelpDigiposte = this.Factory.CreateRibbonButton();
            this.TabAction.SuspendLayout();
            this.grpOptionZenrevio.SuspendLayout();
            this.grpAnnexe.SuspendLayout();
            this.grpCircuitValidation.SuspendLayout();
            this.grpZenrevio.SuspendLayout();
            this.grpParamAuthentification.SuspendLayout();
            this.grpVersion.SuspendLayout();
            this.tabContralia.SuspendLayout();
            this.grpScenario.SuspendLayout();
            this.grpPreparation.SuspendLayout();
            this.grpTransactions.SuspendLayout();
            this.grpAdminSignature.SuspendLayout();
            this.tabDigiposte.SuspendLayout();
            this.grpOptionDigiposte.SuspendLayout();
            this.grpAnnexDigiposte.SuspendLayout();
            this.grpDigiposte.SuspendLayout();
            this.grpAdminDigiposte.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabAction
            // 
            this.TabAction.Groups.Add(this.grpOptionZenrevio);
            this.TabAction.Groups.Add(this.grpAnnexe);
            this.TabAction.Groups.Add(this.grpCircuitValidation);
            this.TabAction.Groups.Add(this.grpZenrevio);
            this.TabAction.Groups.Add(this.grpParamAuthentification);
            this.TabAction.Groups.Add(this.grpVersion);
            this.TabAction.Label = "Courrier";
            this.TabAction.Name = "TabAction";
            // 
            // grpOptionZenrevio
            // 
            this.grpOptionZenrevio.Items.Add(this.cboTypeLettre);
            this.grpOptionZenrevio.Items.Add(this.cboTypeEnveloppe);
            this.grpOptionZenrevio.Items.Add(this.chkFlyLeaf);
            this.grpOptionZenrevio.Items.Add(this.separator1);
            this.grpOptionZenrevio.Items.Add(this.chkCouleur);
            this.grpOptionZenrevio.Items.Add(this.chkRectoVerso);
            this.grpOptionZenrevio.Items.Add(this.separator6);
            this.grpOptionZenrevio.Items.Add(this.cboFondDePage);
            this.grpOptionZenrevio.Items.Add(this.chkFondPageOu);
            this.grpOptionZenrevio.Items.Add(this.separator4);
            this.grpOptionZenrevio.Items.Add(this.btnTestImportPdf);
            this.grpOptionZenrevio.Items.Add(this.separator9);
            this.grpOptionZenrevio.Items.Add(this.btnAutresOptions);
            this.grpOptionZenrevio.Label = "Options Zenrevio";
            this.grpOptionZenrevio.Name = "grpOptionZenrevio";
            // 
            // cboTypeLettre
            // 
            ribbonDropDownItemImpl3.Label = "Courant (J+3)";
            ribbonDropDownItemImpl3.Tag = "Uniquement pour la france métropolitaine";
            ribbonDropDownItemImpl4.Label = "Economique (J+4)";
            ribbonDropDownItemImpl4.Tag = "Uniquement pour la france métropolitaine";
            ribbonDropDownItemImpl5.Label = "Recommandé (J+3)";
            ribbonDropDownItemImpl6.Label = "Recommandé AR (J+3)";
            ribbonDropDownItemImpl7.Label = "Recommandé (J+2)";
            ribbonDropDownItemImpl8.Label = "Recommandé AR (J+2)";
            ribbonDropDownItemImpl9.Label = "Lettre suivie (J+3)";
            ribbonDropDownItemImpl10.Label = "Important (J+2)";
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl3);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl4);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl5);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl6);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl7);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl8);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl9);
            this.cboTypeLettre.Items.Add(ribbonDropDownItemImpl10);
            this.cboTypeLettre.Label = "Mode d\'envoi";
            this.cboTypeLettre.Name = "cboTypeLettre";
            this.cboTypeLettre.Text = null;
            this.cboTypeLettre.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeLettre_TextChanged);
            // 
            // cboTypeEnveloppe
            // 
            ribbonDropDownItemImpl11.Label = "Petit format (DL) - Simple fenêtre";
            ribbonDropDownItemImpl12.Label = "Petit format (DL) - Double fenêtre";
            ribbonDropDownItemImpl13.Label = "Grand format A4 (C4) - 4 feuilles min.";
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItemImpl11);
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItemImpl12);
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItemImpl13);
            this.cboTypeEnveloppe.Label = "Enveloppe";
            this.cboTypeEnveloppe.Name = "cboTypeEnveloppe";
            this.cboTypeEnveloppe.Text = null;
            this.cboTypeEnveloppe.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeEnveloppe_TextChanged);
            // 
            // chkFlyLeaf
            // 
            this.chkFlyLeaf.Label = "Page porte-adresse";
            this.chkFlyLeaf.Name = "chkFlyLeaf";
            this.chkFlyLeaf.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.chkFlyLeaf_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // chkCouleur
            // 
            this.chkCouleur.Label = "Couleur";
            this.chkCouleur.Name = "chkCouleur";
            // 
            // chkRectoVerso
            // 
            this.chkRectoVerso.Label = "Recto verso";
            this.chkRectoVerso.Name = "chkRectoVerso";
            this.chkRectoVerso.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.chkRectoVerso_Click);
            // 
            // separator6
            // 
            this.separator6.Name = "separator6";
            // 
            // cboFondDePage
            // 
            this.cboFondDePage.Label = "Fond de page";
            this.cboFondDePage.Name = "cboFondDePage";
            this.cboFondDePage.Text = "Aucun";
            this.cboFondDePage.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboFondDePage_TextChanged);
            // 
            // chkFondPageOu
            // 
            this.chkFondPageOu.Label = "Uniquement 1ère page";
            this.chkFondPageOu.Name = "chkFondPageOu";
            this.chkFondPageOu.SuperTip = "Insérer le fond de page uniquement sur la 1ère page";
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            // 
            // btnTestImportPdf
            // 
            this.btnTestImportPdf.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnTestImportPdf.Image = global::LorveVio.Properties.Resources.ico_signature_zone_recherche;
            this.btnTestImportPdf.Label = "Définir zone de recherche";
            this.btnTestImportPdf.Name = "btnTestImportPdf";
            this.btnTestImportPdf.ShowImage = true;
            this.btnTestImportPdf.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnTestImportPdf_Click);
            // 
            // separator9
            // 
            this.separator9.Name = "separator9";
            // 
            // btnAutresOptions
            // 
            this.btnAutresOptions.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAutresOptions.Image = global::LorveVio.Properties.Resources.ico_courrier_options;
            this.btnAutresOptions.Label = "Autres options";
            this.btnAutresOptions.Name = "btnAutresOptions";
            this.btnAutresOptions.ShowImage = true;
            this.btnAutresOptions.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAutresOptions_Click);
            // 
            // grpAnnexe
            // 
            this.grpAnnexe.Items.Add(this.btnAddGlobalFile);
            this.grpAnnexe.Label = "Annexes";
            this.grpAnnexe.Name = "grpAnnexe";
            // 
            // btnAddGlobalFile
            // 
            this.btnAddGlobalFile.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddGlobalFile.Image = global::LorveVio.Properties.Resources.ico_joindre_annexe;
            this.btnAddGlobalFile.Label = "Joindre des annexes communes";
            this.btnAddGlobalFile.Name = "btnAddGlobalFile";
            this.btnAddGlobalFile.ShowImage = true;
            this.btnAddGlobalFile.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddGlobalFile_Click);
            // 
            // grpCircuitValidation
            // 
            this.grpCircuitValidation.Items.Add(this.lblSelectionner);
            this.grpCircuitValidation.Items.Add(this.cboCircuits);
            this.grpCircuitValidation.Items.Add(this.btnSuivre);
            this.grpCircuitValidation.Items.Add(this.btnGerer);
            this.grpCircuitValidation.Items.Add(this.btnValider);
            this.grpCircuitValidation.Label = "Circuits de validation";
            this.grpCircuitValidation.Name = "grpCircuitValidation";
            // 
            // lblSelectionner
            // 
            this.lblSelectionner.Label = "Sélectionner";
            this.lblSelectionner.Name = "lblSelectionner";
            // 
            // cboCircuits
            // 
            this.cboCircuits.Label = " ";
            this.cboCircuits.Name = "cboCircuits";
            this.cboCircuits.ShowLabel = false;
            this.cboCircuits.Text = null;
            // 
            // btnSuivre
            // 
            this.btnSuivre.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSuivre.Image = global::LorveVio.Properties.Resources.ico_workflow_suivi;
            this.btnSuivre.Label = "Suivre";
            this.btnSuivre.Name = "btnSuivre";
            this.btnSuivre.ShowImage = true;
            this.btnSuivre.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSuivre_Click);
            // 
            // btnGerer
            // 
            this.btnGerer.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnGerer.Image = global::LorveVio.Properties.Resources.ico_workflow_gerer;
            this.btnGerer.Label = "Gérer";
            this.btnGerer.Name = "btnGerer";
            this.btnGerer.ShowImage = true;
            this.btnGerer.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnGerer_Click);
            // 
            // btnValider
            // 
            this.btnValider.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnValider.Image = global::LorveVio.Properties.Resources.ico_workflow_valider;
            this.btnValider.Label = "Valider";
            this.btnValider.Name = "btnValider";
            this.btnValider.ShowImage = true;
            this.btnValider.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnValider_Click);
            // 
            // grpZenrevio
            // 
            this.grpZenrevio.Items.Add(this.btnBAT);
            this.grpZenrevio.Items.Add(this.separator2);
            this.grpZenrevio.Items.Add(this.btnSimulEnvoi);
            this.grpZenrevio.Items.Add(this.btnCourrier);
            this.grpZenrevio.Items.Add(this.sepZenrevio);
            this.grpZenrevio.Items.Add(this.btnStatutZenrevio);
            this.grpZenrevio.Label = "Courrier Zenrevio";
            this.grpZenrevio.Name = "grpZenrevio";
            // 
            // btnBAT
            // 
            this.btnBAT.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnBAT.Image = global::LorveVio.Properties.Resources.ico_previsu;
            this.btnBAT.Label = "Aperçu";
            this.btnBAT.Name = "btnBAT";
            this.btnBAT.ShowImage = true;
            this.btnBAT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // btnSimulEnvoi
            // 
            this.btnSimulEnvoi.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSimulEnvoi.Image = global::LorveVio.Properties.Resources.ico_courrier_envoi;
            this.btnSimulEnvoi.Label = "Préparer l\'envoi";
            this.btnSimulEnvoi.Name = "btnSimulEnvoi";
            this.btnSimulEnvoi.ShowImage = true;
            this.btnSimulEnvoi.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSimulEnvoi_Click);
            // 
            // btnCourrier
            // 
            this.btnCourrier.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCourrier.Image = global::LorveVio.Properties.Resources.ico_courrier_envoi_21;
            this.btnCourrier.Label = "Envoyer courrier";
            this.btnCourrier.Name = "btnCourrier";
            this.btnCourrier.ShowImage = true;
            this.btnCourrier.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCourrier_Click);
            // 
            // sepZenrevio
            // 
            this.sepZenrevio.Name = "sepZenrevio";
            // 
            // btnStatutZenrevio
            // 
            this.btnStatutZenrevio.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnStatutZenrevio.Image = global::LorveVio.Properties.Resources.ico_courrier_statuts;
            this.btnStatutZenrevio.Label = "Suivi des envois";
            this.btnStatutZenrevio.Name = "btnStatutZenrevio";
            this.btnStatutZenrevio.ShowImage = true;
            this.btnStatutZenrevio.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutZenrevio_Click);
            // 
            // grpParamAuthentification
            // 
            this.grpParamAuthentification.Items.Add(this.btnCreerModel);
            this.grpParamAuthentification.Items.Add(this.btnParamGlobal);
            this.grpParamAuthentification.Items.Add(this.btnHelp);
            this.grpParamAuthentification.Label = "Administration";
            this.grpParamAuthentification.Name = "grpParamAuthentification";
            // 
            // btnCreerModel
            // 
            this.btnCreerModel.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCreerModel.Image = global::LorveVio.Properties.Resources.ico_enregistrer;
            this.btnCreerModel.Label = "Créer un modèle";
            this.btnCreerModel.Name = "btnCreerModel";
            this.btnCreerModel.ShowImage = true;
            this.btnCreerModel.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModel_Click);
            // 
            // btnParamGlobal
            // 
            this.btnParamGlobal.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamGlobal.Image = global::LorveVio.Properties.Resources.ico_parametres_courrier;
            this.btnParamGlobal.Label = "Paramètres généraux";
            this.btnParamGlobal.Name = "btnParamGlobal";
            this.btnParamGlobal.ShowImage = true;
            this.btnParamGlobal.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamGlobal_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnHelp.Image = global::LorveVio.Properties.Resources.ico_user_aide;
            this.btnHelp.Label = "Aide à l\'utilisation";
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ShowImage = true;
            this.btnHelp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // grpVersion
            // 
            this.grpVersion.Items.Add(this.btnMaj);
            this.grpVersion.Items.Add(this.btnAlerte);
            this.grpVersion.Label = "Version actuelle";
            this.grpVersion.Name = "grpVersion";
            // 
            // btnMaj
            // 
            this.btnMaj.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnMaj.Label = "MAJ programmé à la fermeture de Word et Excel";
            this.btnMaj.Name = "btnMaj";
            this.btnMaj.ShowImage = true;
            this.btnMaj.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnMaj_Click);
            // 
            // btnAlerte
            // 
            this.btnAlerte.Label = "Nouvelle version disponible";
            this.btnAlerte.Name = "btnAlerte";
            this.btnAlerte.ShowImage = true;
            this.btnAlerte.Visible = false;
            // 
            // dlgFindFile
            // 
            this.dlgFindFile.DefaultExt = "*.pdf";
            this.dlgFindFile.Filter = "Acrobat|*.pdf";
            this.dlgFindFile.Multiselect = true;
            // 
            // tabContralia
            // 
            this.tabContralia.Groups.Add(this.grpScenario);
            this.tabContralia.Groups.Add(this.grpPreparation);
            this.tabContralia.Groups.Add(this.grpTransactions);
            this.tabContralia.Groups.Add(this.grpAdminSignature);
            this.tabContralia.Label = "Signature électronique";
            this.tabContralia.Name = "tabContralia";
            this.tabContralia.Visible = false;
            // 
            // grpScenario
            // 
            this.grpScenario.Items.Add(this.cboAction);
            this.grpScenario.Items.Add(this.cboIdentification);
            this.grpScenario.Label = "Choix du scénario";
            this.grpScenario.Name = "grpScenario";
            // 
            // cboAction
            // 
            ribbonDropDownItemImpl14.Label = "Signer et envoyer pour signature";
            ribbonDropDownItemImpl15.Label = "Face à face";
            ribbonDropDownItemImpl16.Label = "Signer et envoyer";
            ribbonDropDownItemImpl17.Label = "Circuits personnalisés";
            this.cboAction.Items.Add(ribbonDropDownItemImpl14);
            this.cboAction.Items.Add(ribbonDropDownItemImpl15);
            this.cboAction.Items.Add(ribbonDropDownItemImpl16);
            this.cboAction.Items.Add(ribbonDropDownItemImpl17);
            this.cboAction.Label = "Action";
            this.cboAction.Name = "cboAction";
            this.cboAction.Text = "Signer et envoyer";
            this.cboAction.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboScenario_TextChanged);
            // 
            // cboIdentification
            // 
            ribbonDropDownItemImpl18.Label = "Code SMS";
            ribbonDropDownItemImpl19.Label = "Code e-mail";
            ribbonDropDownItemImpl20.Label = "Signature manuscrite";
            ribbonDropDownItemImpl21.Label = "Certificat nominatif";
            this.cboIdentification.Items.Add(ribbonDropDownItemImpl18);
            this.cboIdentification.Items.Add(ribbonDropDownItemImpl19);
            this.cboIdentification.Items.Add(ribbonDropDownItemImpl20);
            this.cboIdentification.Items.Add(ribbonDropDownItemImpl21);
            this.cboIdentification.Label = "Moyen d\'identification";
            this.cboIdentification.Name = "cboIdentification";
            this.cboIdentification.Text = "SMS";
            // 
            // grpPreparation
            // 
            this.grpPreparation.Items.Add(this.btnDefineZoneAdrContralia);
            this.grpPreparation.Items.Add(this.btnAddFournisseur);
            this.grpPreparation.Items.Add(this.btnAddContractant);
            this.grpPreparation.Items.Add(this.btnDeleteSignature);
            this.grpPreparation.Items.Add(this.separator3);
            this.grpPreparation.Items.Add(this.btnAnnexe);
            this.grpPreparation.Label = "Préparation";
            this.grpPreparation.Name = "grpPreparation";
            // 
            // btnDefineZoneAdrContralia
            // 
            this.btnDefineZoneAdrContralia.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDefineZoneAdrContralia.Image = global::LorveVio.Properties.Resources.ico_signature_zone_recherche;
            this.btnDefineZoneAdrContralia.Label = "Définir zone de recherche";
            this.btnDefineZoneAdrContralia.Name = "btnDefineZoneAdrContralia";
            this.btnDefineZoneAdrContralia.ShowImage = true;
            this.btnDefineZoneAdrContralia.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnDefineZoneAdrContralia_Click);
            // 
            // btnAddFournisseur
            // 
            this.btnAddFournisseur.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddFournisseur.Image = global::LorveVio.Properties.Resources.ico_signature_ajouter;
            this.btnAddFournisseur.Label = "Gérer les zones de signature";
            this.btnAddFournisseur.Name = "btnAddFournisseur";
            this.btnAddFournisseur.ShowImage = true;
            this.btnAddFournisseur.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddFournisseur_Click);
            // 
            // btnAddContractant
            // 
            this.btnAddContractant.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddContractant.Image = global::LorveVio.Properties.Resources.ico_signature_ajouter_destinataire;
            this.btnAddContractant.Label = "Ajouter la signature de votre destinataire";
            this.btnAddContractant.Name = "btnAddContractant";
            this.btnAddContractant.ShowImage = true;
            this.btnAddContractant.Visible = false;
            this.btnAddContractant.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddContractant_Click);
            // 
            // btnDeleteSignature
            // 
            this.btnDeleteSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDeleteSignature.Image = global::LorveVio.Properties.Resources.ico_signature_supprimer;
            this.btnDeleteSignature.Label = "Supprimer une signature";
            this.btnDeleteSignature.Name = "btnDeleteSignature";
            this.btnDeleteSignature.ShowImage = true;
            this.btnDeleteSignature.Visible = false;
            this.btnDeleteSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnDeleteSignature_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            // 
            // btnAnnexe
            // 
            this.btnAnnexe.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAnnexe.Image = global::LorveVio.Properties.Resources.ico_joindre_annexe;
            this.btnAnnexe.Label = "Joindre des annexes communes";
            this.btnAnnexe.Name = "btnAnnexe";
            this.btnAnnexe.OfficeImageId = "SaveAttachments";
            this.btnAnnexe.ShowImage = true;
            this.btnAnnexe.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddGlobalFile_Click);
            // 
            // grpTransactions
            // 
            this.grpTransactions.Items.Add(this.btnPrevisuSignature);
            this.grpTransactions.Items.Add(this.btnBeginTransaction);
            this.grpTransactions.Items.Add(this.btnStatutTrans);
            this.grpTransactions.Items.Add(this.separator5);
            this.grpTransactions.Items.Add(this.btnListeDocument);
            this.grpTransactions.Label = "Circuits";
            this.grpTransactions.Name = "grpTransactions";
            // 
            // btnPrevisuSignature
            // 
            this.btnPrevisuSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnPrevisuSignature.Image = global::LorveVio.Properties.Resources.ico_previsu;
            this.btnPrevisuSignature.Label = "Aperçu";
            this.btnPrevisuSignature.Name = "btnPrevisuSignature";
            this.btnPrevisuSignature.ShowImage = true;
            this.btnPrevisuSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // btnBeginTransaction
            // 
            this.btnBeginTransaction.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnBeginTransaction.Image = global::LorveVio.Properties.Resources.ico_signature_lancer_transaction;
            this.btnBeginTransaction.Label = "Lancer le circuit";
            this.btnBeginTransaction.Name = "btnBeginTransaction";
            this.btnBeginTransaction.ShowImage = true;
            this.btnBeginTransaction.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBeginTransaction_Click);
            // 
            // btnStatutTrans
            // 
            this.btnStatutTrans.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnStatutTrans.Image = global::LorveVio.Properties.Resources.ico_signature_statut_transaction;
            this.btnStatutTrans.Label = "Statut de la transaction";
            this.btnStatutTrans.Name = "btnStatutTrans";
            this.btnStatutTrans.ShowImage = true;
            this.btnStatutTrans.Visible = false;
            this.btnStatutTrans.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutTrans_Click);
            // 
            // separator5
            // 
            this.separator5.Name = "separator5";
            // 
            // btnListeDocument
            // 
            this.btnListeDocument.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnListeDocument.Image = global::LorveVio.Properties.Resources.ico_signature_statut_transaction;
            this.btnListeDocument.Label = "Statut de vos circuits";
            this.btnListeDocument.Name = "btnListeDocument";
            this.btnListeDocument.OfficeImageId = "FileOpen";
            this.btnListeDocument.ShowImage = true;
            this.btnListeDocument.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnListeDocument_Click);
            // 
            // grpAdminSignature
            // 
            this.grpAdminSignature.Items.Add(this.btnCreerModeleSignature);
            this.grpAdminSignature.Items.Add(this.btnParamContralia);
            this.grpAdminSignature.Items.Add(this.button5);
            this.grpAdminSignature.Label = "Administration";
            this.grpAdminSignature.Name = "grpAdminSignature";
            // 
            // btnCreerModeleSignature
            // 
            this.btnCreerModeleSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCreerModeleSignature.Image = global::LorveVio.Properties.Resources.ico_enregistrer;
            this.btnCreerModeleSignature.Label = "Créer un modèle";
            this.btnCreerModeleSignature.Name = "btnCreerModeleSignature";
            this.btnCreerModeleSignature.ShowImage = true;
            this.btnCreerModeleSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModel_Click);
            // 
            // btnParamContralia
            // 
            this.btnParamContralia.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamContralia.Image = global::LorveVio.Properties.Resources.ico_signature_parametres;
            this.btnParamContralia.Label = "Paramétres généraux";
            this.btnParamContralia.Name = "btnParamContralia";
            this.btnParamContralia.ShowImage = true;
            this.btnParamContralia.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamContralia_Click);
            // 
            // button5
            // 
            this.button5.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button5.Image = global::LorveVio.Properties.Resources.ico_user_aide;
            this.button5.Label = "Aide à l\'utilisation";
            this.button5.Name = "button5";
            this.button5.ShowImage = true;
            this.button5.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // dlgFindImage
            // 
            this.dlgFindImage.Filter = "Images |*.jpg;*.jpeg;*.gif;*.png";
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.DefaultExt = "*.docx";
            this.dlgSaveFile.Filter = "Word (*.docx) | *.docx";
            // 
            // tabDigiposte
            // 
            this.tabDigiposte.Groups.Add(this.grpOptionDigiposte);
            this.tabDigiposte.Groups.Add(this.grpAnnexDigiposte);
            this.tabDigiposte.Groups.Add(this.grpDigiposte);
            this.tabDigiposte.Groups.Add(this.grpAdminDigiposte);
            this.tabDigiposte.Label = "Digiposte";
            this.tabDigiposte.Name = "tabDigiposte";
            this.tabDigiposte.Visible = false;
            // 
            // grpOptionDigiposte
            // 
            this.grpOptionDigiposte.Items.Add(this.cboModeEnvoiDigiposte);
            this.grpOptionDigiposte.Items.Add(this.cboTypeEnveloppeDigiposte);
            this.grpOptionDigiposte.Items.Add(this.chkFlyleafDigiposte);
            this.grpOptionDigiposte.Items.Add(this.separator7);
            this.grpOptionDigiposte.Items.Add(this.chkCouleurDigiposte);
            this.grpOptionDigiposte.Items.Add(this.chkRectoVersoDigiposte);
            this.grpOptionDigiposte.Items.Add(this.separator8);
            this.grpOptionDigiposte.Items.Add(this.cboFondDePageDigiposte);
            this.grpOptionDigiposte.Items.Add(this.chkFondPageOuDigiposte);
            this.grpOptionDigiposte.Items.Add(this.separator10);
            this.grpOptionDigiposte.Items.Add(this.btnDefineZoneDigiposte);
            this.grpOptionDigiposte.Items.Add(this.separator11);
            this.grpOptionDigiposte.Items.Add(this.btnOtherOptionDigiposte);
            this.grpOptionDigiposte.Label = "Options Digiposte";
            this.grpOptionDigiposte.Name = "grpOptionDigiposte";
            // 
            // cboModeEnvoiDigiposte
            // 
            ribbonDropDownItemImpl22.Label = "Digiposte - Bulletins de paie";
            ribbonDropDownItemImpl22.Tag = "";
            ribbonDropDownItemImpl23.Label = "Digiposte - Autres";
            ribbonDropDownItemImpl23.Tag = "";
            this.cboModeEnvoiDigiposte.Items.Add(ribbonDropDownItemImpl22);
            this.cboModeEnvoiDigiposte.Items.Add(ribbonDropDownItemImpl23);
            this.cboModeEnvoiDigiposte.Label = "Mode d\'envoi";
            this.cboModeEnvoiDigiposte.Name = "cboModeEnvoiDigiposte";
            this.cboModeEnvoiDigiposte.Text = null;
            this.cboModeEnvoiDigiposte.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeLettre_TextChanged);
            // 
            // cboTypeEnveloppeDigiposte
            // 
            ribbonDropDownItemImpl24.Label = "Petit format (DL) - Simple fenêtre";
            ribbonDropDownItemImpl25.Label = "Petit format (DL) - Double fenêtre";
            ribbonDropDownItemImpl26.Label = "Grand format A4 (C4) - 4 feuilles min.";
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItemImpl24);
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItemImpl25);
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItemImpl26);
            this.cboTypeEnveloppeDigiposte.Label = "Enveloppe";
            this.cboTypeEnveloppeDigiposte.Name = "cboTypeEnveloppeDigiposte";
            this.cboTypeEnveloppeDigiposte.Text = null;
            this.cboTypeEnveloppeDigiposte.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeEnveloppe_TextChanged);
            // 
            // chkFlyleafDigiposte
            // 
            this.chkFlyleafDigiposte.Label = "Page porte-adresse";
            this.chkFlyleafDigiposte.Name = "chkFlyleafDigiposte";
            // 
            // separator7
            // 
            this.separator7.Name = "separator7";
            // 
            // chkCouleurDigiposte
            // 
            this.chkCouleurDigiposte.Label = "Couleur";
            this.chkCouleurDigiposte.Name = "chkCouleurDigiposte";
            // 
            // chkRectoVersoDigiposte
            // 
            this.chkRectoVersoDigiposte.Label = "Recto verso";
            this.chkRectoVersoDigiposte.Name = "chkRectoVersoDigiposte";
            // 
            // separator8
            // 
            this.separator8.Name = "separator8";
            // 
            // cboFondDePageDigiposte
            // 
            this.cboFondDePageDigiposte.Label = "Fond de page";
            this.cboFondDePageDigiposte.Name = "cboFondDePageDigiposte";
            this.cboFondDePageDigiposte.Text = "Aucun";
            this.cboFondDePageDigiposte.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboFondDePage_TextChanged);
            // 
            // chkFondPageOuDigiposte
            // 
            this.chkFondPageOuDigiposte.Label = "Uniquement 1ère page";
            this.chkFondPageOuDigiposte.Name = "chkFondPageOuDigiposte";
            this.chkFondPageOuDigiposte.SuperTip = "Insérer le fond de page uniquement sur la 1ère page";
            // 
            // separator10
            // 
            this.separator10.Name = "separator10";
            // 
            // btnDefineZoneDigiposte
            // 
            this.btnDefineZoneDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDefineZoneDigiposte.Image = global::LorveVio.Properties.Resources.ico_signature_zone_recherche;
            this.btnDefineZoneDigiposte.Label = "Définir zone de recherche";
            this.btnDefineZoneDigiposte.Name = "btnDefineZoneDigiposte";
            this.btnDefineZoneDigiposte.ShowImage = true;
            this.btnDefineZoneDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnTestImportPdf_Click);
            // 
            // separator11
            // 
            this.separator11.Name = "separator11";
            // 
            // btnOtherOptionDigiposte
            // 
            this.btnOtherOptionDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnOtherOptionDigiposte.Image = global::LorveVio.Properties.Resources.ico_courrier_options;
            this.btnOtherOptionDigiposte.Label = "Autres options";
            this.btnOtherOptionDigiposte.Name = "btnOtherOptionDigiposte";
            this.btnOtherOptionDigiposte.ShowImage = true;
            this.btnOtherOptionDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAutresOptions_Click);
            // 
            // grpAnnexDigiposte
            // 
            this.grpAnnexDigiposte.Items.Add(this.btnAnnexDigiposte);
            this.grpAnnexDigiposte.Label = "Annexes";
            this.grpAnnexDigiposte.Name = "grpAnnexDigiposte";
            // 
            // btnAnnexDigiposte
            // 
            this.btnAnnexDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAnnexDigiposte.Image = global::LorveVio.Properties.Resources.ico_joindre_annexe;
            this.btnAnnexDigiposte.Label = "Joindre des annexes communes";
            this.btnAnnexDigiposte.Name = "btnAnnexDigiposte";
            this.btnAnnexDigiposte.ShowImage = true;
            this.btnAnnexDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddGlobalFile_Click);
            // 
            // grpDigiposte
            // 
            this.grpDigiposte.Items.Add(this.btnViewDigiposte);
            this.grpDigiposte.Items.Add(this.separator12);
            this.grpDigiposte.Items.Add(this.btnPreparDigiposte);
            this.grpDigiposte.Items.Add(this.btnSendDigiposte);
            this.grpDigiposte.Items.Add(this.separator13);
            this.grpDigiposte.Items.Add(this.btnSuiviDigiposte);
            this.grpDigiposte.Label = "Envoi";
            this.grpDigiposte.Name = "grpDigiposte";
            // 
            // btnViewDigiposte
            // 
            this.btnViewDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnViewDigiposte.Image = global::LorveVio.Properties.Resources.ico_previsu;
            this.btnViewDigiposte.Label = "Aperçu";
            this.btnViewDigiposte.Name = "btnViewDigiposte";
            this.btnViewDigiposte.ShowImage = true;
            this.btnViewDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // separator12
            // 
            this.separator12.Name = "separator12";
            // 
            // btnPreparDigiposte
            // 
            this.btnPreparDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnPreparDigiposte.Image = global::LorveVio.Properties.Resources.ico_courrier_envoi;
            this.btnPreparDigiposte.Label = "Préparer l\'envoi";
            this.btnPreparDigiposte.Name = "btnPreparDigiposte";
            this.btnPreparDigiposte.ShowImage = true;
            this.btnPreparDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSimulEnvoi_Click);
            // 
            // btnSendDigiposte
            // 
            this.btnSendDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSendDigiposte.Image = global::LorveVio.Properties.Resources.ico_courrier_envoi_21;
            this.btnSendDigiposte.Label = "Envoyer courrier";
            this.btnSendDigiposte.Name = "btnSendDigiposte";
            this.btnSendDigiposte.ShowImage = true;
            this.btnSendDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCourrier_Click);
            // 
            // separator13
            // 
            this.separator13.Name = "separator13";
            // 
            // btnSuiviDigiposte
            // 
            this.btnSuiviDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSuiviDigiposte.Image = global::LorveVio.Properties.Resources.ico_courrier_statuts;
            this.btnSuiviDigiposte.Label = "Suivi des envois";
            this.btnSuiviDigiposte.Name = "btnSuiviDigiposte";
            this.btnSuiviDigiposte.ShowImage = true;
            this.btnSuiviDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutZenrevio_Click);
            // 
            // grpAdminDigiposte
            // 
            this.grpAdminDigiposte.Items.Add(this.btnSaveModelDigiposte);
            this.grpAdminDigiposte.Items.Add(this.btnParamsDigiposte);
            this.grpAdminDigiposte.Items.Add(this.btnHelpDigiposte);
            this.grpAdminDigiposte.Label = "Administration";
            this.grpAdminDigiposte.Name = "grpAdminDigiposte";
            // 
            // btnSaveModelDigiposte
            // 
            this.btnSaveModelDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSaveModelDigiposte.Image = global::LorveVio.Properties.Resources.ico_enregistrer;
            this.btnSaveModelDigiposte.Label = "Créer un modèle";
            this.btnSaveModelDigiposte.Name = "btnSaveModelDigiposte";
            this.btnSaveModelDigiposte.ShowImage = true;
            this.btnSaveModelDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModel_Click);
            // 
            // btnParamsDigiposte
            // 
            this.btnParamsDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamsDigiposte.Image = global::LorveVio.Properties.Resources.ico_parametres_courrier;
            this.btnParamsDigiposte.Label = "Paramètres généraux";
            this.btnParamsDigiposte.Name = "btnParamsDigiposte";
            this.btnParamsDigiposte.ShowImage = true;
            this.btnParamsDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamsDigiposte_Click);
            // 
            // btnHelpDigiposte
            // 
            this.btnHelpDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnHelpDigiposte.Image = global::LorveVio.Properties.Resources.ico_user_aide;
            this.btnHelpDigiposte.Label = "Aide à l\'utilisation";
            this.btnHelpDigiposte.Name = "btnHelpDigiposte";
            this.btnHelpDigiposte.ShowImage = true;
            this.btnHelpDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // BelveVikRubban
            // 
            this.Name = "BelveVikRubban";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.TabAction);
            this.Tabs.Add(this.tabDigiposte);
            this.Tabs.Add(this.tabContralia);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.BelveVikRubban_Load);
            this.TabAction.ResumeLayout(false);
            this.TabAction.PerformLayout();
            this.grpOptionZenrevio.ResumeLayout(false);
            this.grpOptionZenrevio.PerformLayout();
            this.grpAnnexe.ResumeLayout(false);
            this.grpAnnexe.PerformLayout();
            this.grpCircuitValidation.ResumeLayout(false);
            this.grpCircuitValidation.PerformLayout();
            this.grpZenrevio.ResumeLayout(false);
            this.grpZenrevio.PerformLayout();
            this.grpParamAuthentification.ResumeLayout(false);
            this.grpParamAuthentification.PerformLayout();
            this.grpVersion.ResumeLayout(false);
            this.grpVersion.PerformLayout();
            this.tabContralia.ResumeLayout(false);
            this.tabContralia.PerformLayout();
            this.grpScenario.ResumeLayout(false);
            this.grpScenario.PerformLayout();
            this.grpPreparation.ResumeLayout(false);
            this.grpPreparation.PerformLayout();
            this.grpTransactions.ResumeLayout(false);
            this.grpTransactions.PerformLayout();
            this.grpAdminSignature.ResumeLayout(false);
            this.grpAdminSignature.PerformLayout();
            this.tabDigiposte.ResumeLayout(false);
            this.tabDigiposte.PerformLayout();
            this.grpOptionDigiposte.ResumeLayout(false);
            this.grpOptionDigiposte.PerformLayout();
            this.grpAnnexDigiposte.ResumeLayout(false);
            this.grpAnnexDigiposte.PerformLayout();
            this.grpDigiposte.ResumeLayout(false);
            this.grpDigiposte.PerformLayout();
            this.grpAdminDigiposte.ResumeLayout(false);
            this.grpAdminDigiposte.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
