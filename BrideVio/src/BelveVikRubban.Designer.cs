namespace BrideVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem1 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem2 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem3 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem4 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem5 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem6 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem7 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem8 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem9 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem10 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem11 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem12 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem13 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem14 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem15 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem16 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem17 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem18 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem19 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem20 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem21 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem22 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem23 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem24 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem25 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem26 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem27 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem28 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem29 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem30 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem31 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem32 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem33 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem34 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem35 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem36 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem37 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem38 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem39 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem40 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem41 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem42 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem43 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem44 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem45 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem46 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem47 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem48 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem49 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem50 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem51 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem52 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem53 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem54 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem55 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem56 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem57 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem58 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem59 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem60 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem61 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem62 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem63 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem64 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem65 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem66 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem67 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem68 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem69 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem70 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem71 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem72 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem73 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem74 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem75 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItem76 = this.Factory.CreateRibbonDropDownItem();
            this.TabAction = this.Factory.CreateRibbonTab();
            this.grpOptionZenrevio = this.Factory.CreateRibbonGroup();
            this.cboTypeLettre = this.Factory.CreateRibbonComboBox();
            this.cboTypeEnveloppe = this.Factory.CreateRibbonComboBox();
            this.chkFlyLeaf = this.Factory.CreateRibbonCheckBox();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.chkCouleur = this.Factory.CreateRibbonCheckBox();
            this.chkRectoVerso = this.Factory.CreateRibbonCheckBox();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.btnAutresOptions = this.Factory.CreateRibbonButton();
            this.grpImportPdf = this.Factory.CreateRibbonGroup();
            this.btnImportCourrier = this.Factory.CreateRibbonButton();
            this.btnPJ = this.Factory.CreateRibbonButton();
            this.separator12 = this.Factory.CreateRibbonSeparator();
            this.btnAddGlobalFile = this.Factory.CreateRibbonButton();
            this.grpCircuitValidation = this.Factory.CreateRibbonGroup();
            this.lblSelectionner = this.Factory.CreateRibbonLabel();
            this.cboCircuits = this.Factory.CreateRibbonComboBox();
            this.btnSuivre = this.Factory.CreateRibbonButton();
            this.btnGerer = this.Factory.CreateRibbonButton();
            this.btnValider = this.Factory.CreateRibbonButton();
            this.grpZenrevio = this.Factory.CreateRibbonGroup();
            this.btnBAT = this.Factory.CreateRibbonButton();
            this.sepZenrevio = this.Factory.CreateRibbonSeparator();
            this.btnCourrier = this.Factory.CreateRibbonButton();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.btnStatutZenrevio = this.Factory.CreateRibbonButton();
            this.grpParamAuthentification = this.Factory.CreateRibbonGroup();
            this.btnCreerModele = this.Factory.CreateRibbonButton();
            this.btnParamGlobal = this.Factory.CreateRibbonButton();
            this.btnHelp = this.Factory.CreateRibbonButton();
            this.grpVersion = this.Factory.CreateRibbonGroup();
            this.btnMaj = this.Factory.CreateRibbonButton();
            this.btnAlerte = this.Factory.CreateRibbonButton();
            this.dlgFindPath = new System.Windows.Forms.FolderBrowserDialog();
            this.dlgFindFile = new System.Windows.Forms.OpenFileDialog();
            this.dlgFindImage = new System.Windows.Forms.OpenFileDialog();
            this.tabContralia = this.Factory.CreateRibbonTab();
            this.grpScenario = this.Factory.CreateRibbonGroup();
            this.cboAction = this.Factory.CreateRibbonComboBox();
            this.cboIdentification = this.Factory.CreateRibbonComboBox();
            this.grpPreparation = this.Factory.CreateRibbonGroup();
            this.btnExportPDFSignature = this.Factory.CreateRibbonButton();
            this.btnImportPDFSignature = this.Factory.CreateRibbonButton();
            this.separator7 = this.Factory.CreateRibbonSeparator();
            this.btnAddFournisseur = this.Factory.CreateRibbonButton();
            this.separator5 = this.Factory.CreateRibbonSeparator();
            this.btnAddAnnexeSignature = this.Factory.CreateRibbonButton();
            this.btnAddContractant = this.Factory.CreateRibbonButton();
            this.btnDelSignature = this.Factory.CreateRibbonButton();
            this.grpTransactions = this.Factory.CreateRibbonGroup();
            this.btnPrevisuSignature = this.Factory.CreateRibbonButton();
            this.btnBeginTransaction = this.Factory.CreateRibbonButton();
            this.btnStatutTrans = this.Factory.CreateRibbonButton();
            this.grpAdminSignature = this.Factory.CreateRibbonGroup();
            this.btnCreerModeleSignature = this.Factory.CreateRibbonButton();
            this.btnParamSignature = this.Factory.CreateRibbonButton();
            this.btnHelpSignature = this.Factory.CreateRibbonButton();
            this.tabSMS = this.Factory.CreateRibbonTab();
            this.grpOptionSMS = this.Factory.CreateRibbonGroup();
            this.txtTexteSMS = this.Factory.CreateRibbonEditBox();
            this.txtNumLigneSMS = this.Factory.CreateRibbonEditBox();
            this.cboPortableSMS = this.Factory.CreateRibbonComboBox();
            this.cboReponseSMS = this.Factory.CreateRibbonComboBox();
            this.separator8 = this.Factory.CreateRibbonSeparator();
            this.btnSaveSMSParametres = this.Factory.CreateRibbonButton();
            this.grpEnvoiSMS = this.Factory.CreateRibbonGroup();
            this.btnLancer = this.Factory.CreateRibbonButton();
            this.btnRefresh = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.btnParamSMS = this.Factory.CreateRibbonButton();
            this.button8 = this.Factory.CreateRibbonButton();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.tabDigiposte = this.Factory.CreateRibbonTab();
            this.grpOptionDigiposte = this.Factory.CreateRibbonGroup();
            this.cboModeEnvoiDigiposte = this.Factory.CreateRibbonComboBox();
            this.cboTypeEnveloppeDigiposte = this.Factory.CreateRibbonComboBox();
            this.chkFlyleafDigiposte = this.Factory.CreateRibbonCheckBox();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.chkCouleurDigiposte = this.Factory.CreateRibbonCheckBox();
            this.chkRectoVersoDigiposte = this.Factory.CreateRibbonCheckBox();
            this.separator6 = this.Factory.CreateRibbonSeparator();
            this.btnOtherOptionDigiposte = this.Factory.CreateRibbonButton();
            this.grpImportDigiposte = this.Factory.CreateRibbonGroup();
            this.btnDocPrincDigiposte = this.Factory.CreateRibbonButton();
            this.btnPJDigiposte = this.Factory.CreateRibbonButton();
            this.separator9 = this.Factory.CreateRibbonSeparator();
            this.btnAnnexDigiposte = this.Factory.CreateRibbonButton();
            this.grpDigiposte = this.Factory.CreateRibbonGroup();
            this.btnViewDigiposte = this.Factory.CreateRibbonButton();
            this.separator10 = this.Factory.CreateRibbonSeparator();
            this.btnSendDigiposte = this.Factory.CreateRibbonButton();
            this.separator11 = this.Factory.CreateRibbonSeparator();
            this.btnSuiviDigiposte = this.Factory.CreateRibbonButton();
            this.grpAdminDigiposte = this.Factory.CreateRibbonGroup();
            this.btnCreateModelDigiposte = this.Factory.CreateRibbonButton();
            this.btnGlobalParametersDigiposte = this.Factory.CreateRibbonButton();
            this.btnHelpDigiposte = this.Factory.CreateRibbonButton();
            this.TabAction.SuspendLayout();
            this.grpOptionZenrevio.SuspendLayout();
            this.grpImportPdf.SuspendLayout();
            this.grpCircuitValidation.SuspendLayout();
            this.grpZenrevio.SuspendLayout();
            this.grpParamAuthentification.SuspendLayout();
            this.grpVersion.SuspendLayout();
            this.tabContralia.SuspendLayout();
            this.grpScenario.SuspendLayout();
            this.grpPreparation.SuspendLayout();
            this.grpTransactions.SuspendLayout();
            this.grpAdminSignature.SuspendLayout();
            this.tabSMS.SuspendLayout();
            this.grpOptionSMS.SuspendLayout();
            this.grpEnvoiSMS.SuspendLayout();
            this.group2.SuspendLayout();
            this.tabDigiposte.SuspendLayout();
            this.grpOptionDigiposte.SuspendLayout();
            this.grpImportDigiposte.SuspendLayout();
            this.grpDigiposte.SuspendLayout();
            this.grpAdminDigiposte.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabAction
            // 
            this.TabAction.Groups.Add(this.grpOptionZenrevio);
            this.TabAction.Groups.Add(this.grpImportPdf);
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
            this.grpOptionZenrevio.Items.Add(this.separator2);
            this.grpOptionZenrevio.Items.Add(this.btnAutresOptions);
            this.grpOptionZenrevio.Label = "Options Zenrevio";
            this.grpOptionZenrevio.Name = "grpOptionZenrevio";
            // 
            // cboTypeLettre
            // 
            ribbonDropDownItem1.Label = "Courant (J+3)";
            ribbonDropDownItem1.Tag = "Uniquement pour la france métropolitaine";
            ribbonDropDownItem2.Label = "Economique (J+4)";
            ribbonDropDownItem2.Tag = "Uniquement pour la france métropolitaine";
            ribbonDropDownItem3.Label = "Recommandé (J+3)";
            ribbonDropDownItem4.Label = "Recommandé AR (J+3)";
            ribbonDropDownItem5.Label = "Recommandé (J+2)";
            ribbonDropDownItem6.Label = "Recommandé AR (J+2)";
            ribbonDropDownItem7.Label = "Lettre suivie (J+3)";
            ribbonDropDownItem8.Label = "Important (J+2)";
            this.cboTypeLettre.Items.Add(ribbonDropDownItem1);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem2);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem3);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem4);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem5);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem6);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem7);
            this.cboTypeLettre.Items.Add(ribbonDropDownItem8);
            this.cboTypeLettre.Label = "Mode d\'envoi";
            this.cboTypeLettre.Name = "cboTypeLettre";
            this.cboTypeLettre.Text = null;
            this.cboTypeLettre.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeLettre_TextChanged);
            // 
            // cboTypeEnveloppe
            // 
            ribbonDropDownItem9.Label = "Petit format (DL) - Simple fenêtre";
            ribbonDropDownItem10.Label = "Petit format (DL) - Double fenêtre";
            ribbonDropDownItem11.Label = "Grand format A4 (C4) - 4 feuilles min.";
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItem9);
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItem10);
            this.cboTypeEnveloppe.Items.Add(ribbonDropDownItem11);
            this.cboTypeEnveloppe.Label = "Enveloppe";
            this.cboTypeEnveloppe.Name = "cboTypeEnveloppe";
            this.cboTypeEnveloppe.Text = null;
            this.cboTypeEnveloppe.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeEnveloppe_TextChanged);
            // 
            // chkFlyLeaf
            // 
            this.chkFlyLeaf.Label = "Page porte-adresse";
            this.chkFlyLeaf.Name = "chkFlyLeaf";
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
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // btnAutresOptions
            // 
            this.btnAutresOptions.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAutresOptions.Image = global::BrideVio.Properties.Resources.ico_courrier_options;
            this.btnAutresOptions.Label = "Autres options";
            this.btnAutresOptions.Name = "btnAutresOptions";
            this.btnAutresOptions.ShowImage = true;
            this.btnAutresOptions.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAutresOptions_Click);
            // 
            // grpImportPdf
            // 
            this.grpImportPdf.Items.Add(this.btnImportCourrier);
            this.grpImportPdf.Items.Add(this.btnPJ);
            this.grpImportPdf.Items.Add(this.separator12);
            this.grpImportPdf.Items.Add(this.btnAddGlobalFile);
            this.grpImportPdf.Label = "Import documents";
            this.grpImportPdf.Name = "grpImportPdf";
            // 
            // btnImportCourrier
            // 
            this.btnImportCourrier.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnImportCourrier.Image = Properties.Resources.ico_courrier_import;
            this.btnImportCourrier.Label = "Importer courriers principaux";
            this.btnImportCourrier.Name = "btnImportCourrier";
            this.btnImportCourrier.ShowImage = true;
            this.btnImportCourrier.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnImportCourrier_Click);
            // 
            // btnPJ
            // 
            this.btnPJ.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnPJ.Enabled = false;
            this.btnPJ.Image = Properties.Resources.ico_ajouter_annexe;
            this.btnPJ.Label = "Importer pièces jointes nominatives";
            this.btnPJ.Name = "btnPJ";
            this.btnPJ.ShowImage = true;
            this.btnPJ.Visible = false;
            this.btnPJ.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnImportPJ_Click);
            // 
            // separator12
            // 
            this.separator12.Name = "separator12";
            // 
            // btnAddGlobalFile
            // 
            this.btnAddGlobalFile.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddGlobalFile.Image = Properties.Resources.ico_joindre_annexe;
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
            this.btnSuivre.Image = global::BrideVio.Properties.Resources.ico_workflow_suivi;
            this.btnSuivre.Label = "Suivre";
            this.btnSuivre.Name = "btnSuivre";
            this.btnSuivre.ShowImage = true;
            this.btnSuivre.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSuivre_Click);
            // 
            // btnGerer
            // 
            this.btnGerer.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnGerer.Image = global::BrideVio.Properties.Resources.ico_workflow_gerer;
            this.btnGerer.Label = "Gérer";
            this.btnGerer.Name = "btnGerer";
            this.btnGerer.ShowImage = true;
            this.btnGerer.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnGerer_Click);
            // 
            // btnValider
            // 
            this.btnValider.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnValider.Image = global::BrideVio.Properties.Resources.ico_workflow_valider;
            this.btnValider.Label = "Valider";
            this.btnValider.Name = "btnValider";
            this.btnValider.ShowImage = true;
            this.btnValider.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnValider_Click);
            // 
            // grpZenrevio
            // 
            this.grpZenrevio.Items.Add(this.btnBAT);
            this.grpZenrevio.Items.Add(this.sepZenrevio);
            this.grpZenrevio.Items.Add(this.btnCourrier);
            this.grpZenrevio.Items.Add(this.separator3);
            this.grpZenrevio.Items.Add(this.btnStatutZenrevio);
            this.grpZenrevio.Label = "Courrier Zenrevio";
            this.grpZenrevio.Name = "grpZenrevio";
            // 
            // btnBAT
            // 
            this.btnBAT.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnBAT.Image = Properties.Resources.ico_previsu;
            this.btnBAT.Label = "Aperçu";
            this.btnBAT.Name = "btnBAT";
            this.btnBAT.ShowImage = true;
            this.btnBAT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // sepZenrevio
            // 
            this.sepZenrevio.Name = "sepZenrevio";
            // 
            // btnCourrier
            // 
            this.btnCourrier.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCourrier.Image = Properties.Resources.ico_courrier_envoi_21;
            this.btnCourrier.Label = "Envoyer courrier";
            this.btnCourrier.Name = "btnCourrier";
            this.btnCourrier.ShowImage = true;
            this.btnCourrier.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCourrier_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            // 
            // btnStatutZenrevio
            // 
            this.btnStatutZenrevio.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnStatutZenrevio.Image = Properties.Resources.ico_courrier_statuts;
            this.btnStatutZenrevio.Label = "Suivi des envois";
            this.btnStatutZenrevio.Name = "btnStatutZenrevio";
            this.btnStatutZenrevio.ShowImage = true;
            this.btnStatutZenrevio.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutZenrevio_Click);
            // 
            // grpParamAuthentification
            // 
            this.grpParamAuthentification.Items.Add(this.btnCreerModele);
            this.grpParamAuthentification.Items.Add(this.btnParamGlobal);
            this.grpParamAuthentification.Items.Add(this.btnHelp);
            this.grpParamAuthentification.Label = "Administration";
            this.grpParamAuthentification.Name = "grpParamAuthentification";
            // 
            // btnCreerModele
            // 
            this.btnCreerModele.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCreerModele.Image = Properties.Resources.ico_enregistrer;
            this.btnCreerModele.Label = "Créer un modèle";
            this.btnCreerModele.Name = "btnCreerModele";
            this.btnCreerModele.ShowImage = true;
            this.btnCreerModele.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModele_Click);
            // 
            // btnParamGlobal
            // 
            this.btnParamGlobal.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamGlobal.Image = Properties.Resources.ico_parametres_courrier;
            this.btnParamGlobal.Label = "Paramètres généraux";
            this.btnParamGlobal.Name = "btnParamGlobal";
            this.btnParamGlobal.ShowImage = true;
            this.btnParamGlobal.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamGlobal_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnHelp.Image = Properties.Resources.ico_user_aide;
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
            this.btnMaj.Label = "Mise à jour";
            this.btnMaj.Name = "btnMaj";
            this.btnMaj.ShowImage = true;
            this.btnMaj.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnMaj_Click);
            // 
            // btnAlerte
            // 
            this.btnAlerte.Label = "button1";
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
            // dlgFindImage
            // 
            this.dlgFindImage.Filter = "Images |*.jpg;*.jpeg;*.gif;*.png";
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
            this.grpScenario.Label = "Options de signature";
            this.grpScenario.Name = "grpScenario";
            // 
            // cboAction
            // 
            ribbonDropDownItem12.Label = "Signer et envoyer pour signature";
            ribbonDropDownItem13.Label = "Face à face";
            ribbonDropDownItem14.Label = "Signer et envoyer";
            ribbonDropDownItem15.Label = "Circuits personnalisés";
            this.cboAction.Items.Add(ribbonDropDownItem12);
            this.cboAction.Items.Add(ribbonDropDownItem13);
            this.cboAction.Items.Add(ribbonDropDownItem14);
            this.cboAction.Items.Add(ribbonDropDownItem15);
            this.cboAction.Label = "Action";
            this.cboAction.Name = "cboAction";
            this.cboAction.Text = null;
            this.cboAction.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboScenario_TextChanged);
            // 
            // cboIdentification
            // 
            ribbonDropDownItem16.Label = "Code SMS";
            ribbonDropDownItem17.Label = "Code e-mail";
            ribbonDropDownItem18.Label = "Signature manuscrite";
            ribbonDropDownItem19.Label = "Certificat nominatif";
            this.cboIdentification.Items.Add(ribbonDropDownItem16);
            this.cboIdentification.Items.Add(ribbonDropDownItem17);
            this.cboIdentification.Items.Add(ribbonDropDownItem18);
            this.cboIdentification.Items.Add(ribbonDropDownItem19);
            this.cboIdentification.Label = "Moyen d\'identification";
            this.cboIdentification.Name = "cboIdentification";
            this.cboIdentification.Text = "SMS";
            // 
            // grpPreparation
            // 
            this.grpPreparation.Items.Add(this.btnExportPDFSignature);
            this.grpPreparation.Items.Add(this.btnImportPDFSignature);
            this.grpPreparation.Items.Add(this.separator7);
            this.grpPreparation.Items.Add(this.btnAddFournisseur);
            this.grpPreparation.Items.Add(this.separator5);
            this.grpPreparation.Items.Add(this.btnAddAnnexeSignature);
            this.grpPreparation.Items.Add(this.btnAddContractant);
            this.grpPreparation.Items.Add(this.btnDelSignature);
            this.grpPreparation.Label = "Préparation";
            this.grpPreparation.Name = "grpPreparation";
            // 
            // btnExportPDFSignature
            // 
            this.btnExportPDFSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnExportPDFSignature.Image = Properties.Resources.ico_exportPDF_envoi;
            this.btnExportPDFSignature.Label = "Exporter pour envoi";
            this.btnExportPDFSignature.Name = "btnExportPDFSignature";
            this.btnExportPDFSignature.ShowImage = true;
            this.btnExportPDFSignature.Visible = false;
            this.btnExportPDFSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnExportPDFSignature_Click);
            // 
            // btnImportPDFSignature
            // 
            this.btnImportPDFSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnImportPDFSignature.Image = Properties.Resources.ico_signature_import_document;
            this.btnImportPDFSignature.Label = "Importer PDF";
            this.btnImportPDFSignature.Name = "btnImportPDFSignature";
            this.btnImportPDFSignature.ShowImage = true;
            this.btnImportPDFSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnImportPDFSignature_Click);
            // 
            // separator7
            // 
            this.separator7.Name = "separator7";
            // 
            // btnAddFournisseur
            // 
            this.btnAddFournisseur.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddFournisseur.Image = Properties.Resources.ico_signature_ajouter;
            this.btnAddFournisseur.Label = "Gérer les signatures visuelles";
            this.btnAddFournisseur.Name = "btnAddFournisseur";
            this.btnAddFournisseur.ShowImage = true;
            this.btnAddFournisseur.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddFournisseur_Click);
            // 
            // separator5
            // 
            this.separator5.Name = "separator5";
            // 
            // btnAddAnnexeSignature
            // 
            this.btnAddAnnexeSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddAnnexeSignature.Image = Properties.Resources.ico_ajouter_annexe;
            this.btnAddAnnexeSignature.Label = "Joindre des annexes communes";
            this.btnAddAnnexeSignature.Name = "btnAddAnnexeSignature";
            this.btnAddAnnexeSignature.OfficeImageId = "SaveAttachments";
            this.btnAddAnnexeSignature.ShowImage = true;
            this.btnAddAnnexeSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddGlobalFile_Click);
            // 
            // btnAddContractant
            // 
            this.btnAddContractant.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddContractant.Image = Properties.Resources.ico_signature_ajouter_destinataire;
            this.btnAddContractant.Label = "Ajouter la signature de votre destinataire";
            this.btnAddContractant.Name = "btnAddContractant";
            this.btnAddContractant.ShowImage = true;
            this.btnAddContractant.Visible = false;
            this.btnAddContractant.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddContractant_Click);
            // 
            // btnDelSignature
            // 
            this.btnDelSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDelSignature.Image = Properties.Resources.ico_signature_supprimer;
            this.btnDelSignature.Label = "Supprimer une signature";
            this.btnDelSignature.Name = "btnDelSignature";
            this.btnDelSignature.ShowImage = true;
            this.btnDelSignature.Visible = false;
            this.btnDelSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnDelSignature_Click);
            // 
            // grpTransactions
            // 
            this.grpTransactions.Items.Add(this.btnPrevisuSignature);
            this.grpTransactions.Items.Add(this.btnBeginTransaction);
            this.grpTransactions.Items.Add(this.btnStatutTrans);
            this.grpTransactions.Label = "Circuits";
            this.grpTransactions.Name = "grpTransactions";
            // 
            // btnPrevisuSignature
            // 
            this.btnPrevisuSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnPrevisuSignature.Image = Properties.Resources.ico_previsu;
            this.btnPrevisuSignature.Label = "Aperçu";
            this.btnPrevisuSignature.Name = "btnPrevisuSignature";
            this.btnPrevisuSignature.ShowImage = true;
            this.btnPrevisuSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // btnBeginTransaction
            // 
            this.btnBeginTransaction.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnBeginTransaction.Image = Properties.Resources.ico_signature_lancer_transaction;
            this.btnBeginTransaction.Label = "Lancer le circuit";
            this.btnBeginTransaction.Name = "btnBeginTransaction";
            this.btnBeginTransaction.ShowImage = true;
            this.btnBeginTransaction.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBeginTransaction_Click);
            // 
            // btnStatutTrans
            // 
            this.btnStatutTrans.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnStatutTrans.Image = Properties.Resources.ico_signature_statut_transaction;
            this.btnStatutTrans.Label = "Statut de vos circuits";
            this.btnStatutTrans.Name = "btnStatutTrans";
            this.btnStatutTrans.ShowImage = true;
            this.btnStatutTrans.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutTrans_Click);
            // 
            // grpAdminSignature
            // 
            this.grpAdminSignature.Items.Add(this.btnCreerModeleSignature);
            this.grpAdminSignature.Items.Add(this.btnParamSignature);
            this.grpAdminSignature.Items.Add(this.btnHelpSignature);
            this.grpAdminSignature.Label = "Administration";
            this.grpAdminSignature.Name = "grpAdminSignature";
            // 
            // btnCreerModeleSignature
            // 
            this.btnCreerModeleSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCreerModeleSignature.Image = Properties.Resources.ico_enregistrer;
            this.btnCreerModeleSignature.Label = "Créer un modèle";
            this.btnCreerModeleSignature.Name = "btnCreerModeleSignature";
            this.btnCreerModeleSignature.ShowImage = true;
            this.btnCreerModeleSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModele_Click);
            // 
            // btnParamSignature
            // 
            this.btnParamSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamSignature.Image = Properties.Resources.ico_signature_parametres;
            this.btnParamSignature.Label = "Paramétres généraux";
            this.btnParamSignature.Name = "btnParamSignature";
            this.btnParamSignature.ShowImage = true;
            this.btnParamSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamSignature_Click);
            // 
            // btnHelpSignature
            // 
            this.btnHelpSignature.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnHelpSignature.Image = Properties.Resources.ico_user_aide;
            this.btnHelpSignature.Label = "Aide à l\'utilisation";
            this.btnHelpSignature.Name = "btnHelpSignature";
            this.btnHelpSignature.ShowImage = true;
            this.btnHelpSignature.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // tabSMS
            // 
            this.tabSMS.Groups.Add(this.grpOptionSMS);
            this.tabSMS.Groups.Add(this.grpEnvoiSMS);
            this.tabSMS.Groups.Add(this.group2);
            this.tabSMS.Label = "SMS";
            this.tabSMS.Name = "tabSMS";
            this.tabSMS.Visible = false;
            // 
            // grpOptionSMS
            // 
            this.grpOptionSMS.Items.Add(this.txtTexteSMS);
            this.grpOptionSMS.Items.Add(this.txtNumLigneSMS);
            this.grpOptionSMS.Items.Add(this.cboPortableSMS);
            this.grpOptionSMS.Items.Add(this.cboReponseSMS);
            this.grpOptionSMS.Items.Add(this.separator8);
            this.grpOptionSMS.Items.Add(this.btnSaveSMSParametres);
            this.grpOptionSMS.Label = "Options SMS";
            this.grpOptionSMS.Name = "grpOptionSMS";
            // 
            // txtTexteSMS
            // 
            this.txtTexteSMS.Label = "Cellule contenant le texte du SMS";
            this.txtTexteSMS.Name = "txtTexteSMS";
            this.txtTexteSMS.Text = null;
            // 
            // txtNumLigneSMS
            // 
            this.txtNumLigneSMS.Label = "N° de ligne des titres";
            this.txtNumLigneSMS.Name = "txtNumLigneSMS";
            this.txtNumLigneSMS.Text = null;
            // 
            // cboPortableSMS
            // 
            ribbonDropDownItem20.Label = "A";
            ribbonDropDownItem21.Label = "B";
            ribbonDropDownItem22.Label = "C";
            ribbonDropDownItem23.Label = "D";
            ribbonDropDownItem24.Label = "E";
            ribbonDropDownItem25.Label = "F";
            ribbonDropDownItem26.Label = "G";
            ribbonDropDownItem27.Label = "H";
            ribbonDropDownItem28.Label = "I";
            ribbonDropDownItem29.Label = "J";
            ribbonDropDownItem30.Label = "K";
            ribbonDropDownItem31.Label = "L";
            ribbonDropDownItem32.Label = "M";
            ribbonDropDownItem33.Label = "N";
            ribbonDropDownItem34.Label = "O";
            ribbonDropDownItem35.Label = "P";
            ribbonDropDownItem36.Label = "Q";
            ribbonDropDownItem37.Label = "R";
            ribbonDropDownItem38.Label = "S";
            ribbonDropDownItem39.Label = "T";
            ribbonDropDownItem40.Label = "U";
            ribbonDropDownItem41.Label = "V";
            ribbonDropDownItem42.Label = "W";
            ribbonDropDownItem43.Label = "X";
            ribbonDropDownItem44.Label = "Y";
            ribbonDropDownItem45.Label = "Z";
            this.cboPortableSMS.Items.Add(ribbonDropDownItem20);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem21);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem22);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem23);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem24);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem25);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem26);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem27);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem28);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem29);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem30);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem31);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem32);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem33);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem34);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem35);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem36);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem37);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem38);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem39);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem40);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem41);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem42);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem43);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem44);
            this.cboPortableSMS.Items.Add(ribbonDropDownItem45);
            this.cboPortableSMS.Label = "Colonne utilisée pour le N° de portable";
            this.cboPortableSMS.Name = "cboPortableSMS";
            this.cboPortableSMS.Text = null;
            // 
            // cboReponseSMS
            // 
            ribbonDropDownItem46.Label = "A";
            ribbonDropDownItem47.Label = "B";
            ribbonDropDownItem48.Label = "C";
            ribbonDropDownItem49.Label = "D";
            ribbonDropDownItem50.Label = "E";
            ribbonDropDownItem51.Label = "F";
            ribbonDropDownItem52.Label = "G";
            ribbonDropDownItem53.Label = "H";
            ribbonDropDownItem54.Label = "I";
            ribbonDropDownItem55.Label = "J";
            ribbonDropDownItem56.Label = "K";
            ribbonDropDownItem57.Label = "L";
            ribbonDropDownItem58.Label = "M";
            ribbonDropDownItem59.Label = "N";
            ribbonDropDownItem60.Label = "O";
            ribbonDropDownItem61.Label = "P";
            ribbonDropDownItem62.Label = "Q";
            ribbonDropDownItem63.Label = "R";
            ribbonDropDownItem64.Label = "S";
            ribbonDropDownItem65.Label = "T";
            ribbonDropDownItem66.Label = "U";
            ribbonDropDownItem67.Label = "V";
            ribbonDropDownItem68.Label = "W";
            ribbonDropDownItem69.Label = "X";
            ribbonDropDownItem70.Label = "Y";
            ribbonDropDownItem71.Label = "Z";
            this.cboReponseSMS.Items.Add(ribbonDropDownItem46);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem47);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem48);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem49);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem50);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem51);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem52);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem53);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem54);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem55);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem56);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem57);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem58);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem59);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem60);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem61);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem62);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem63);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem64);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem65);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem66);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem67);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem68);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem69);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem70);
            this.cboReponseSMS.Items.Add(ribbonDropDownItem71);
            this.cboReponseSMS.Label = "Colonne d\'affichage des réponses";
            this.cboReponseSMS.Name = "cboReponseSMS";
            this.cboReponseSMS.Text = null;
            this.cboReponseSMS.Visible = false;
            // 
            // separator8
            // 
            this.separator8.Name = "separator8";
            // 
            // btnSaveSMSParametres
            // 
            this.btnSaveSMSParametres.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSaveSMSParametres.Label = "Enregistrer pour ce document";
            this.btnSaveSMSParametres.Name = "btnSaveSMSParametres";
            this.btnSaveSMSParametres.OfficeImageId = "FileSave";
            this.btnSaveSMSParametres.ShowImage = true;
            this.btnSaveSMSParametres.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSaveSMSParametres_Click);
            // 
            // grpEnvoiSMS
            // 
            this.grpEnvoiSMS.Items.Add(this.btnLancer);
            this.grpEnvoiSMS.Items.Add(this.btnRefresh);
            this.grpEnvoiSMS.Label = "SMS";
            this.grpEnvoiSMS.Name = "grpEnvoiSMS";
            // 
            // btnLancer
            // 
            this.btnLancer.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnLancer.Label = "Envoyer les SMS";
            this.btnLancer.Name = "btnLancer";
            this.btnLancer.ShowImage = true;
            this.btnLancer.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnLancer_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnRefresh.Label = "Statuts";
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ShowImage = true;
            this.btnRefresh.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnRefresh_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.btnParamSMS);
            this.group2.Items.Add(this.button8);
            this.group2.Label = "Administration";
            this.group2.Name = "group2";
            // 
            // btnParamSMS
            // 
            this.btnParamSMS.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnParamSMS.Label = "Paramétres SMS";
            this.btnParamSMS.Name = "btnParamSMS";
            this.btnParamSMS.ShowImage = true;
            this.btnParamSMS.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnParamSMS_Click);
            // 
            // button8
            // 
            this.button8.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button8.Label = "Aide à l\'utilisation";
            this.button8.Name = "button8";
            this.button8.ShowImage = true;
            this.button8.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.DefaultExt = "*.xlsx";
            this.dlgSaveFile.Filter = "Excel (*.xlsx) | *.xlsx";
            // 
            // tabDigiposte
            // 
            this.tabDigiposte.Groups.Add(this.grpOptionDigiposte);
            this.tabDigiposte.Groups.Add(this.grpImportDigiposte);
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
            this.grpOptionDigiposte.Items.Add(this.separator4);
            this.grpOptionDigiposte.Items.Add(this.chkCouleurDigiposte);
            this.grpOptionDigiposte.Items.Add(this.chkRectoVersoDigiposte);
            this.grpOptionDigiposte.Items.Add(this.separator6);
            this.grpOptionDigiposte.Items.Add(this.btnOtherOptionDigiposte);
            this.grpOptionDigiposte.Label = "Options Digiposte";
            this.grpOptionDigiposte.Name = "grpOptionDigiposte";
            // 
            // cboModeEnvoiDigiposte
            // 
            ribbonDropDownItem72.Label = "Digiposte - Bulletins de paie";
            ribbonDropDownItem73.Label = "Digiposte - Autres";
            this.cboModeEnvoiDigiposte.Items.Add(ribbonDropDownItem72);
            this.cboModeEnvoiDigiposte.Items.Add(ribbonDropDownItem73);
            this.cboModeEnvoiDigiposte.Label = "Mode d\'envoi";
            this.cboModeEnvoiDigiposte.Name = "cboModeEnvoiDigiposte";
            this.cboModeEnvoiDigiposte.Text = null;
            this.cboModeEnvoiDigiposte.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cboTypeLettre_TextChanged);
            // 
            // cboTypeEnveloppeDigiposte
            // 
            ribbonDropDownItem74.Label = "Petit format (DL) - Simple fenêtre";
            ribbonDropDownItem75.Label = "Petit format (DL) - Double fenêtre";
            ribbonDropDownItem76.Label = "Grand format A4 (C4) - 4 feuilles min.";
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItem74);
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItem75);
            this.cboTypeEnveloppeDigiposte.Items.Add(ribbonDropDownItem76);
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
            // separator4
            // 
            this.separator4.Name = "separator4";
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
            this.chkRectoVersoDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.chkRectoVerso_Click);
            // 
            // separator6
            // 
            this.separator6.Name = "separator6";
            // 
            // btnOtherOptionDigiposte
            // 
            this.btnOtherOptionDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnOtherOptionDigiposte.Image = global::BrideVio.Properties.Resources.ico_courrier_options;
            this.btnOtherOptionDigiposte.Label = "Autres options";
            this.btnOtherOptionDigiposte.Name = "btnOtherOptionDigiposte";
            this.btnOtherOptionDigiposte.ShowImage = true;
            this.btnOtherOptionDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAutresOptions_Click);
            // 
            // grpImportDigiposte
            // 
            this.grpImportDigiposte.Items.Add(this.btnDocPrincDigiposte);
            this.grpImportDigiposte.Items.Add(this.btnPJDigiposte);
            this.grpImportDigiposte.Items.Add(this.separator9);
            this.grpImportDigiposte.Items.Add(this.btnAnnexDigiposte);
            this.grpImportDigiposte.Label = "Import Documents";
            this.grpImportDigiposte.Name = "grpImportDigiposte";
            // 
            // btnDocPrincDigiposte
            // 
            this.btnDocPrincDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDocPrincDigiposte.Image = Properties.Resources.ico_courrier_import;
            this.btnDocPrincDigiposte.Label = "Importer courriers principaux";
            this.btnDocPrincDigiposte.Name = "btnDocPrincDigiposte";
            this.btnDocPrincDigiposte.ShowImage = true;
            this.btnDocPrincDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnImportCourrier_Click);
            // 
            // btnPJDigiposte
            // 
            this.btnPJDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnPJDigiposte.Enabled = false;
            this.btnPJDigiposte.Image = Properties.Resources.ico_ajouter_annexe;
            this.btnPJDigiposte.Label = "Importer pièces jointes nominatives";
            this.btnPJDigiposte.Name = "btnPJDigiposte";
            this.btnPJDigiposte.ShowImage = true;
            this.btnPJDigiposte.Visible = false;
            // 
            // separator9
            // 
            this.separator9.Name = "separator9";
            // 
            // btnAnnexDigiposte
            // 
            this.btnAnnexDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAnnexDigiposte.Image = Properties.Resources.ico_joindre_annexe;
            this.btnAnnexDigiposte.Label = "Joindre des annexes communes";
            this.btnAnnexDigiposte.Name = "btnAnnexDigiposte";
            this.btnAnnexDigiposte.ShowImage = true;
            this.btnAnnexDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddGlobalFile_Click);
            // 
            // grpDigiposte
            // 
            this.grpDigiposte.Items.Add(this.btnViewDigiposte);
            this.grpDigiposte.Items.Add(this.separator10);
            this.grpDigiposte.Items.Add(this.btnSendDigiposte);
            this.grpDigiposte.Items.Add(this.separator11);
            this.grpDigiposte.Items.Add(this.btnSuiviDigiposte);
            this.grpDigiposte.Label = "Envoi";
            this.grpDigiposte.Name = "grpDigiposte";
            // 
            // btnViewDigiposte
            // 
            this.btnViewDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnViewDigiposte.Image = Properties.Resources.ico_previsu;
            this.btnViewDigiposte.Label = "Aperçu";
            this.btnViewDigiposte.Name = "btnViewDigiposte";
            this.btnViewDigiposte.ShowImage = true;
            this.btnViewDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBAT_Click);
            // 
            // separator10
            // 
            this.separator10.Name = "separator10";
            // 
            // btnSendDigiposte
            // 
            this.btnSendDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSendDigiposte.Image = Properties.Resources.ico_courrier_envoi_21;
            this.btnSendDigiposte.Label = "Envoyer";
            this.btnSendDigiposte.Name = "btnSendDigiposte";
            this.btnSendDigiposte.ShowImage = true;
            this.btnSendDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCourrier_Click);
            // 
            // separator11
            // 
            this.separator11.Name = "separator11";
            // 
            // btnSuiviDigiposte
            // 
            this.btnSuiviDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSuiviDigiposte.Image = Properties.Resources.ico_courrier_statuts;
            this.btnSuiviDigiposte.Label = "Suivi des envois";
            this.btnSuiviDigiposte.Name = "btnSuiviDigiposte";
            this.btnSuiviDigiposte.ShowImage = true;
            this.btnSuiviDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStatutZenrevio_Click);
            // 
            // grpAdminDigiposte
            // 
            this.grpAdminDigiposte.Items.Add(this.btnCreateModelDigiposte);
            this.grpAdminDigiposte.Items.Add(this.btnGlobalParametersDigiposte);
            this.grpAdminDigiposte.Items.Add(this.btnHelpDigiposte);
            this.grpAdminDigiposte.Label = "Administration";
            this.grpAdminDigiposte.Name = "grpAdminDigiposte";
            // 
            // btnCreateModelDigiposte
            // 
            this.btnCreateModelDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCreateModelDigiposte.Image = Properties.Resources.ico_enregistrer;
            this.btnCreateModelDigiposte.Label = "Créer un modèle";
            this.btnCreateModelDigiposte.Name = "btnCreateModelDigiposte";
            this.btnCreateModelDigiposte.ShowImage = true;
            this.btnCreateModelDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreerModele_Click);
            // 
            // btnGlobalParametersDigiposte
            // 
            this.btnGlobalParametersDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnGlobalParametersDigiposte.Image = Properties.Resources.ico_parametres_courrier;
            this.btnGlobalParametersDigiposte.Label = "Paramètres généraux";
            this.btnGlobalParametersDigiposte.Name = "btnGlobalParametersDigiposte";
            this.btnGlobalParametersDigiposte.ShowImage = true;
            this.btnGlobalParametersDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnGlobalParametersDigiposte_Click);
            // 
            // btnHelpDigiposte
            // 
            this.btnHelpDigiposte.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnHelpDigiposte.Image = Properties.Resources.ico_user_aide;
            this.btnHelpDigiposte.Label = "Aide à l\'utilisation";
            this.btnHelpDigiposte.Name = "btnHelpDigiposte";
            this.btnHelpDigiposte.ShowImage = true;
            this.btnHelpDigiposte.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnHelp_Click);
            // 
            // BelveVikRubban
            // 
            this.Name = "BelveVikRubban";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.TabAction);
            this.Tabs.Add(this.tabDigiposte);
            this.Tabs.Add(this.tabSMS);
            this.Tabs.Add(this.tabContralia);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.BelveVikRubban_Load);
            this.TabAction.ResumeLayout(false);
            this.TabAction.PerformLayout();
            this.grpOptionZenrevio.ResumeLayout(false);
            this.grpOptionZenrevio.PerformLayout();
            this.grpImportPdf.ResumeLayout(false);
            this.grpImportPdf.PerformLayout();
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
            this.tabSMS.ResumeLayout(false);
            this.tabSMS.PerformLayout();
            this.grpOptionSMS.ResumeLayout(false);
            this.grpOptionSMS.PerformLayout();
            this.grpEnvoiSMS.ResumeLayout(false);
            this.grpEnvoiSMS.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.tabDigiposte.ResumeLayout(false);
            this.tabDigiposte.PerformLayout();
            this.grpOptionDigiposte.ResumeLayout(false);
            this.grpOptionDigiposte.PerformLayout();
            this.grpImportDigiposte.ResumeLayout(false);
            this.grpImportDigiposte.PerformLayout();
            this.grpDigiposte.ResumeLayout(false);
            this.grpDigiposte.PerformLayout();
            this.grpAdminDigiposte.ResumeLayout(false);
            this.grpAdminDigiposte.PerformLayout();
            this.ResumeLayout(false);

        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab TabAction;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptionZenrevio;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeLettre;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeEnveloppe;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFlyLeaf;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkCouleur;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkRectoVerso;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAutresOptions;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpImportPdf;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnImportCourrier;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPJ;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddGlobalFile;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpCircuitValidation;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel lblSelectionner;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboCircuits;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSuivre;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGerer;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnValider;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpZenrevio;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBAT;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator sepZenrevio;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCourrier;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnStatutZenrevio;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpParamAuthentification;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreerModele;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamGlobal;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelp;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpVersion;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnMaj;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAlerte;
        internal System.Windows.Forms.FolderBrowserDialog dlgFindPath;
        internal System.Windows.Forms.OpenFileDialog dlgFindFile;
        internal System.Windows.Forms.OpenFileDialog dlgFindImage;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabContralia;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpScenario;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboAction;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboIdentification;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpPreparation;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExportPDFSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnImportPDFSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator7;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddFournisseur;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator5;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddAnnexeSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddContractant;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDelSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpTransactions;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPrevisuSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBeginTransaction;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnStatutTrans;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAdminSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreerModeleSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelpSignature;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptionSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox txtTexteSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox txtNumLigneSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboPortableSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboReponseSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator8;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveSMSParametres;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpEnvoiSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnLancer;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefresh;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnParamSMS;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button8;
        internal System.Windows.Forms.SaveFileDialog dlgSaveFile;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptionDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboModeEnvoiDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboTypeEnveloppeDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkFlyleafDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkCouleurDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkRectoVersoDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator6;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnOtherOptionDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpImportDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDocPrincDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPJDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator9;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAnnexDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnViewDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator10;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSendDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator11;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSuiviDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAdminDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreateModelDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGlobalParametersDigiposte;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelpDigiposte;
    }
}
