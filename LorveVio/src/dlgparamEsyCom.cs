/*
 * Edits the add-in's settings in a tabbed dialog. On load it picks the per-type parameter store
 * (_ParametersFile) from OngletParametre, builds the allowed tabs with ActiveParam, then fills
 * every control with Affiche. Values live in two stores: ParamDllGlobal holds sign-in, sender and
 * circuit data shared by all types, and _ParametersFile holds everything specific to the current
 * type. Enregistre writes the controls back to both once ControleDonnees passes. Authentification
 * calls the licence web service, records which services, rights and options the account has, then
 * redraws and saves. Two handlers open a zone dialog on a PDF export of the active document and
 * copy the break-settings fields back for the next save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using ZALLELOR.Helpers;
using Word = Microsoft.Office.Interop.Word;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using System.Linq;
using DalleTro;
using System.ComponentModel;
using System.Drawing;
using ZALLELOR.MOFDll;

namespace LorveVio
{
    /// <summary>
    /// Dialog class for zenrevio add in for Word
    /// </summary>
    public partial class dlgParamEsyCom : Form
    {
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(dlgParamEsyCom));

        #region Attributs privés
        /// <summary>
        /// Helper instance used here for the product version, for filling the background-page combo
        /// from a folder, and for null handling when reading the users grid.
        /// </summary>
        clsFunction Utils = new clsFunction();
        /// <summary>
        /// Full path of the page to insert on the back; an empty string means no page. Affiche
        /// loads it, CherchePage sets it, unchecking chkAddPage clears it, and Enregistre saves it
        /// as ParamName.PageToInsert.
        /// </summary>
        string PageToInsertFullName;
        /// <summary>
        /// Encoder used by btnTestParam_Click to pack the four address margins into one zone string
        /// and to unpack the zone the dialog returns. Affiche uses its own short-lived instance
        /// instead of this one.
        /// </summary>
        DalleTro.DalleTro dll = new DalleTro.DalleTro();
        /// <summary>
        /// These seven public fields hold the document-break settings. They have no controls of
        /// their own: Affiche loads them from _ParametersFile, both zone dialogs read and overwrite
        /// them, and Enregistre writes them back.
        /// </summary>
        public string TypeRupture = "CHGMT_VALEUR";
        public string LngChgmtValeur = "0";
        public string TermeRecherche = "";
        public string NbPages = "";
        public string ValeurCherchee = "";
        public string ZoneTerme = "";
        public string CritereRupture = "";
        /// <summary>
        /// The SIRET code and width are only carried through. Affiche reads them and Enregistre
        /// writes them back unchanged, and only for ParametersType.Digiposte.
        /// </summary>
        private string SIRETCode = "";
        private string SIRETWidth = "0";
        /// <summary>
        /// Display texts of the two send modes, compared with cboModeEnvoiDigiposte.Text, so the
        /// combo items must match them exactly. Enregistre stores each comparison as its own
        /// boolean.
        /// </summary>
        private string C_DIGIPOSTE_BULLETIN = "Digiposte - Bulletins de paie";
        private string C_DIGIPOSTE_AUTRES = "Digiposte - Autres";
        /// <summary>
        /// Set by the caller before the form loads. It selects the parameter store, the visible
        /// tabs, and which branches of Affiche, Enregistre and AfficheOptionSelonModeEnvoi run.
        /// </summary>
        public ThisAddIn.ParametersType OngletParametre;
        /// <summary>
        /// Per-type parameter store chosen in the Load handler. OngletParametre must be one of the
        /// four types handled there, otherwise this stays null and every later read or write goes
        /// through a null store.
        /// </summary>
        private Parametres _ParametersFile;
        /// <summary>
        /// Wait-window handle reused by the constructor and by Authentification. Each StartWait is
        /// paired with a StopWait on it.
        /// </summary>
        dlgWait frm;
        #endregion

        #region Contrôles
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBouton;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.Button btnSave;
        private RadPageView PwvParam;
        private RadPageViewPage PvpAuthentification;
        private RadTextBox txtMotDePasse;
        private RadLabel lblPassword;
        private RadLabel lblUser;
        private RadTextBox txtIdentifiant;
        private RadPageViewPage PvpZenrevio;
        private RadPageViewPage PvpContralia;
        private RadPageViewPage PvpUtilisateurs;
        private RadLabel radLabel8;
        private RadLabel lblModeEnvoi;
        private RadLabel lblOptEnvoi;
        private RadLabel radLabel9;
        private RadDropDownList cboTypeLettre;
        private RadDropDownList cboTypeEnveloppe;
        private RadLabel radLabel17;
        private System.Windows.Forms.Button btnSendFilePathZenrevio;
        private RadTextBox txtSendFilePathZenrevio;
        private System.Windows.Forms.FolderBrowserDialog dlgFindPath;
        private System.Windows.Forms.Button btnSendFilePathEvelop;
        private RadTextBox txtDossierAEnvoyerContralia;
        private RadLabel radLabel24;
        private RadLabel radLabel26;
        private RadLabel radLabel27;
        private System.Windows.Forms.Button btnSaveAndClose;
        private System.Windows.Forms.Button btnSuiviFilePathEvelop;
        private RadTextBox txtDossierEnvoyerContralia;
        private RadLabel radLabel20;
        private RadTextBox txtCodeVentilation;
        private RadCheckBox chkFlyLeaf;
        private RadCheckBox chkRectoVerso;
        private RadCheckBox chkCouleur;
        private RadCheckBox chkAfficheOption;
        private RadCheckBox chkSendFilePathZenrevio;
        private RadCheckBox chkSavFileSendContralia;
        private RadTextBox txtCopyright;
        private System.Windows.Forms.Button btnAddUser;
        private RadLabel radLabel42;
        private System.Windows.Forms.OpenFileDialog dlgFindParametre;
        private System.Windows.Forms.Button btnParamScenario;
        private RadTextBox txtScenarioFile;
        private RadLabel radLabel13;
        private RadLabel radLabel12;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.Button btnSaisiScenario;
        private RadLabel radLabel49;
        private RadTextBox txtIdDestMobileSE;
        private RadLabel radLabel46;
        private RadTextBox txtIdDestEmailSE;
        private RadDropDownList cboAction;
        private RadLabel radLabel16;
        private RadCheckBox chkMethode;
        private System.Windows.Forms.Button btnAuthentification;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox h_AfficherOption;
        private System.Windows.Forms.PictureBox h_authentificationEsycom;
        private System.Windows.Forms.PictureBox h_optionsEnvoi;
        private System.Windows.Forms.PictureBox h_nomEnvoiDef;
        private System.Windows.Forms.PictureBox h_infoUtilisateurs;
        private RadDropDownList cboArchivageStandard;
        private RadLabel labArchivageDigiposte;
        private RadDropDownList cboArchivageDigiposte;
        private RadPanel pnlExpediteur;
        private System.Windows.Forms.PictureBox h_fichierParamWord;
        private System.Windows.Forms.PictureBox h_informationsExpediteur;
        private RadTextBox txtExpMobile;
        private RadLabel radLabel10;
        private RadTextBox txtSociete;
        private RadTextBox txtAdresseL5;
        private RadTextBox txtAdresseL4;
        private System.Windows.Forms.Button btnFindParametre;
        private RadTextBox txtAdresseL3;
        private RadTextBox txtPrenom;
        private RadTextBox txtVille;
        private RadTextBox txtExpMail;
        private RadTextBox txtCP;
        private RadTextBox txtNom;
        private RadLabel radLabel2;
        private RadLabel radLabel5;
        private RadLabel radLabel14;
        private RadLabel radLabel4;
        private RadLabel radLabel3;
        private RadLabel radLabel1;
        private RadLabel lblSociete;
        private RadLabel lblTitleExpediteur;
        private System.Windows.Forms.CheckBox chkChangeEnvironnement;
        private System.Windows.Forms.Button btnTestParam;
        private RadDropDownList cboUtilisateur;
        private RadPanel radPanel4;
        private RadPanel radPanel5;
        private RadPanel radPanel7;
        private System.Windows.Forms.Button btnPrepareFilePath;
        private RadTextBox txtPrepareFilePath;
        private RadLabel radLabel30;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox h_rechercheavance;
        private RadPageViewPage pvpAutresOptions;
        private RadCheckBox chkAddPage;
        private RadDropDownList cboVerso;
        private RadLabel radLabel18;
        private RadPanel radPanel10;
        private System.Windows.Forms.OpenFileDialog dlgFindFile;
        private RadPanel radPanel9;
        private System.Windows.Forms.PictureBox h_pageauverso;
        private System.Windows.Forms.Label lblTitrePageVerso;
        private RadPanel radPanel11;
        private System.Windows.Forms.PictureBox h_lngNewDocument;
        private RadLabel radLabel31;
        private RadTextBox txtLngNewDocument;
        private RadLabel radLabel32;
        private System.Windows.Forms.PictureBox h_termeNewDocument;
        private RadTextBox txtCodeNewDocument;
        private RadLabel radLabel33;
        private RadCheckBox chkFondPageOu;
        private System.Windows.Forms.PictureBox h_gestionFondsPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnZenrevioBackGroundPagePath;
        private RadDropDownList cboFondDePage;
        private RadTextBox txtZenrevioBackGroundPagePath;
        private RadLabel radLabel11;
        private RadLabel radLabel51;
        private RadTextBox txtPdfMarginHeight;
        private RadTextBox txtPdfMarginWidth;
        private RadTextBox txtPdfMarginLeft;
        private RadPanel radPanel12;
        private System.Windows.Forms.Button btnZoneSignature;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel2;
        private RadTextBox radTextBox1;
        private RadTextBox radTextBox2;
        private RadTextBox radTextBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private RadCheckBox radCheckBox1;
        private RadLabel radLabel19;
        private RadTextBox txtCodeNomDestinataire;
        private RadDropDownList cboIdentification;
        private RadLabel lblTypeOTP;
        private RadPageViewPage PvpCircuit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnSelCircuit;
        private RadTextBox txtCircuitPath;
        private RadLabel radLabel29;
        private System.Windows.Forms.CheckBox chkEnvoiAutomatique;
        private RadDropDownList cboEnvoiComplementaireFacture;
        private RadLabel radLabel35;
        private RadDropDownList cboEnvoiComplementaireDIGIPOSTE;
        private RadLabel radLabel34;
        private System.Windows.Forms.Label label8;
        private RadPanel radPanel19;
        private System.Windows.Forms.PictureBox h_archivage;
        private RadLabel lblArchivageStandard;
        private RadTextBox txtCodeExterne;
        private System.Windows.Forms.Label lblCodeExterne;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private RadGridView lstUtilisateurs;
        private System.Windows.Forms.Button btnImageSignature;
        private RadTextBox txtImageSignature;
        private RadLabel radLabel37;
        private System.Windows.Forms.OpenFileDialog dlgFindImage;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnActualiseOption;
        private RadTextBox txtLngMobile;
        private RadPageViewPage pvpZenrevioFacture;
        private RadPanel radPanel8;
        private System.Windows.Forms.PictureBox h_ARElectronique;
        private RadCheckBox chkGestionARElectronique;
        private RadPanel radPanel1;
        private System.Windows.Forms.PictureBox h_pnd;
        private RadCheckBox chkPND;
        private RadTextBox txtNotificationMail;
        private RadLabel radLabel15;
        private System.Windows.Forms.Label label5;
        private RadTextBox txtColonneEmail;
        private RadLabel radLabel67;
        private RadLabel radLabel70;
        private System.Windows.Forms.Button btnCarnetAdresse;
        private RadTextBox txtColonneId;
        private RadLabel radLabel68;
        private RadLabel radLabel69;
        private RadTextBox txtCarnetAdresse;
        private RadTextBox txtPdfMarginTop;
        private RadPanel radPanel16;
        private System.Windows.Forms.TextBox textBox1;
        private RadTextBox txtZoneAdresse;
        private RadPanel radPanel2;
        private System.Windows.Forms.PictureBox h_regroupement;
        private RadTextBox txtCodeRegroupement;
        private RadPanel radPanel3;
        private System.Windows.Forms.PictureBox h_refFacture;
        private System.Windows.Forms.PictureBox h_refcourrier;
        private System.Windows.Forms.PictureBox h_matricule;
        private RadTextBox txtRefInterne;
        private RadLabel lblSearchEmail;
        private RadLabel lblSearchRefInterne;
        private RadLabel lblSearchRegroupement;
        private RadLabel lblSearchAdresse;
        private RadPanel pnlEmail;
        private System.Windows.Forms.PictureBox h_termeemail;
        private RadTextBox txtMail;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtLngRefInterne;
        private System.Windows.Forms.TextBox txtLngRefGroupe;
        private System.Windows.Forms.TextBox txtLngMobileSignature;
        private System.Windows.Forms.TextBox txtLngRefInterneSignature;
        private System.Windows.Forms.TextBox txtLngGroupeSignature;
        private System.Windows.Forms.PictureBox h_SignatureFacture;
        private System.Windows.Forms.PictureBox h_ObjetFacture;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private RadTextBox tbSignatureMailZenrevioFacture;
        private RadTextBox tbObjetMailZenrevioFacture;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnAddFondDePage;
        private System.Windows.Forms.CheckBox chkGrouperValidation;
        private RadDropDownList cboModeEnvoiDigiposte;
        private System.Windows.Forms.Panel pnlDigiposte;
        private RadPanel radPanel6;
        private System.Windows.Forms.PictureBox h_PrintCustomerRef;
        private RadCheckBox chkPrintCustomerRef;
        private RadPanel radPanel13;
        private System.Windows.Forms.PictureBox h_electronicpnd;
        private RadCheckBox chkElectronicPND;
        private System.Windows.Forms.Label label9;
        #endregion

        #region Constructeur
        /// <summary>
        /// Shows a wait window while the designer controls are created, then closes it. No
        /// parameters are read yet: OngletParametre is only used in Load, so the caller can still
        /// set it after construction.
        /// </summary>
        public dlgParamEsyCom()
        {
            frm = Globals.ThisAddIn.StartWait("Ouverture en cours...");
            InitializeComponent();
            Globals.ThisAddIn.StopWait(frm);
        }
        #endregion

        #region Methodes
        #region Form
        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void dlgParamEsyCom_Load(object sender, EventArgs e)
        {
            // Picks the parameter store for the requested type. SMS shares the mail store with
            // Courriers, so both edit the same values.
            switch (OngletParametre)
            {
                case ThisAddIn.ParametersType.Courriers:
                    _ParametersFile = Globals.ThisAddIn.ParamDllCourrier;
                    break;
                case ThisAddIn.ParametersType.Signature:
                    _ParametersFile = Globals.ThisAddIn.ParamDllSignature;
                    break;
                case ThisAddIn.ParametersType.SMS:
                    _ParametersFile = Globals.ThisAddIn.ParamDllCourrier;
                    break;
                case ThisAddIn.ParametersType.Digiposte:
                    _ParametersFile = Globals.ThisAddIn.ParamDllDigiposte;
                    break;
            }

            // The tab set is built before the controls are filled. Both steps read the connection,
            // admin and service flags from ParamDllGlobal, so they reflect the last sign-in.
            ActiveParam(); //Active les onglets autorisés

            Affiche(); //Affiche toutes les valeurs contenue dans les paramètres

            Copyright(); //Affiche les mentions légales
        }

        public void Copyright()
        {
            EnvironmentWs env = EnvironmentHelper.Current;
            string VersionActuelle = Utils.GetProductVersion();

            switch (env)
            {
                case EnvironmentWs.RECETTE:
                    txtCopyright.Text = "Zenrevio pour Microsoft® Word (Version actuelle v " + VersionActuelle + " - Recette) " + Environment.NewLine;
                    break;
                default:
                    txtCopyright.Text = "Zenrevio pour Microsoft® Word (Version actuelle v " + VersionActuelle + ") " + Environment.NewLine;
                    break;
            }
            txtCopyright.Text += "JALNEREX ZALLELOR © 2021 " + Environment.NewLine + Environment.NewLine;
            txtCopyright.Text += "Avertissement : ce programme est protégé par la loi relative au droit d’auteur. " +
           "Toute reproduction ou distribution partielle ou totale du logiciel, par quelque moyen que ce soit, est strictement interdite. " +
           "Toute personne ne respectant pas ces dispositions se rendra coupable du délit de contrefaçon et sera passible des sanctions pénales prévues par la loi.";
        }

        #endregion

        #region Click
        /// <summary>
        /// Ferme la forme sans sauvegarder les modifications
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            // Closes without writing anything. Changes already stored by sign-in, sign-out, an
            // environment switch or a user change are written at once and stay.
            this.Close();
        }

        /// <summary>
        /// Sauvegarde les modifications
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves without closing. Nothing is written when ControleDonnees rejects the input,
            // and any exception from the stores is shown instead of being thrown on.
            try
            {
                if (ControleDonnees())
                {
                    Enregistre();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Une erreur s'est produite lors de l'enregistrement des paramètres ! " + ex.Message + ". Vérifier votre saisie.", "EsyCom", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DefinePathFile returns the parameter folder when the picker is cancelled or the folder
        /// cannot be written, so the box is overwritten in those cases too. The same holds for
        /// every folder button that uses it.
        /// </summary>
        private void btnSendFilePathZenrevio_Click(object sender, EventArgs e)
        {
            this.txtSendFilePathZenrevio.Text = DefinePathFile();
        }

        /// <summary>
        /// Takes the same save path as btnSave_Click, but the dialog closes only after a successful
        /// save. A failed check or an exception keeps it open with the input intact.
        /// </summary>
        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (ControleDonnees())
                {
                    Enregistre();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Une erreur s'est produite lors de l'enregistrement des paramètres ! " + ex.Message + ". Vérifier votre saisie.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After the creation dialog closes, the users are fetched again from the web service, so
        /// the grid and the stored user lists include the new account.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {
            dlgCreateUser frm = new dlgCreateUser();
            frm.ShowDialog();
            this.RefreshListeUtilisateur();
        }

        private void btnSendFilePathEvelop_Click(object sender, EventArgs e)
        {
            this.txtDossierAEnvoyerContralia.Text = DefinePathFile();
        }

        private void btnSuiviFilePathEvelop_Click(object sender, EventArgs e)
        {
            this.txtDossierEnvoyerContralia.Text = DefinePathFile();
        }

        /// <summary>
        /// Cherche le fichier de paramètres
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFindParametre_Click(object sender, EventArgs e)
        {
            // The dialog starts in the add-in parameter folder and lists only XML files. Its
            // filter and extension are set again on every use because btnCarnetAdresse_Click
            // reuses the same dialog for Excel files.
            dlgFindParametre.InitialDirectory = ThisAddIn._ParamPath;
            dlgFindParametre.DefaultExt = "*.xml";
            dlgFindParametre.FileName = "*.xml";
            dlgFindParametre.Filter = "XML|*.xml";
            if (dlgFindParametre.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // ImportParametre catches and reports its own read errors, so this catch
                    // mainly sees failures raised while Affiche reloads the controls from the
                    // imported values.
                    ImportParametre(dlgFindParametre.FileName);
                    Affiche();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Le fichier de paramètres n'est pas au format attendu ! Vérifiez votre fichier ! (" + ex.Message + ")",
                        "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnParamScenario_Click(object sender, EventArgs e)
        {
            this.txtScenarioFile.Text = DefinePathFile();
        }

        private void btnSaisiScenario_Click(object sender, EventArgs e)
        {
            try
            {
                // The circuits file is located under Modeles\CircuitsSignature.xml inside the
                // chosen folder. Without a folder that path cannot be built, so the editor is not
                // opened.
                if (string.IsNullOrEmpty(txtScenarioFile.Text))
                {
                    MessageBox.Show("Vous devez définir le chemin d'accès aux circuits de signature personnalisés!", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ZALLELOR.MOFDll.frmGererCircuits frm = new ZALLELOR.MOFDll.frmGererCircuits
                {
                    xmlPath = txtScenarioFile.Text + "\\Modeles\\CircuitsSignature.xml"
                };
                // When the file does not exist yet, the editor receives an empty DataSet and
                // starts with no circuits; its xmlPath still names that file.
                DataSet ds = new DataSet();
                ds.Clear();
                if (File.Exists(Path.Combine(txtScenarioFile.Text, "Modeles", "CircuitsSignature.xml")))
                {
                    ds.ReadXml(Path.Combine(txtScenarioFile.Text, "Modeles", "CircuitsSignature.xml"));
                }
                frm.xmlData = ds;
                // The editor is given its data and signature mode before InitialiseGrille is
                // called, and it is then shown modally.
                frm.IsSignature= true;
                frm.InitialiseGrille();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur lors du chargement de la fenêtre de paramétrage : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAuthentification_Click(object sender, EventArgs e)
        {
            // This button both signs in and signs out. When connected (Affiche then labels it for
            // changing user) it clears the session; otherwise it checks the three fields and calls
            // Authentification.
            if (!Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected))
            {
                string message = "";

                // Each missing field adds its own line, so one message lists every gap. For
                // example, an empty user and password give a two-line list, and no sign-in is
                // attempted.
                if (string.IsNullOrEmpty(this.txtIdentifiant.Text))
                {
                    message = Environment.NewLine + " - Utilisateur";

                }
                if (string.IsNullOrEmpty(this.txtMotDePasse.Text))
                {
                    message += Environment.NewLine + " - Mot de passe";
                }
                if (string.IsNullOrEmpty(this.txtCodeExterne.Text))
                {
                    message += Environment.NewLine + " - Code client Zenrevio";
                }


                if (message != "")
                {
                    MessageBox.Show("Des information sont manquantes pour vous authentifier !" + message, "Authentification Zenrevio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string Resultat = Authentification();

                // Authentification returns an empty string on success and a message for the user
                // otherwise.
                if (Resultat != "")
                {
                    MessageBox.Show(Resultat, "Authentification Zenrevio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }
            else
            {
                // Sign-out resets the connection flag and both service flags, then clears the
                // credentials and the customer code. Affiche then shows the login fields again and
                // disables both save buttons.
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsConnected, "false");
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceContralia, "false");
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceZenrevio, "false");
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.User, "");
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Pwd, "");
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.CodeClientExterne, "");
                this.Affiche();
            }
        }

        private void btnZenrevioBackGroundPagePath_Click(object sender, EventArgs e)
        {
            // The combo is reloaded from the newly chosen folder. The stored background name, or
            // "Aucun" when none is stored, is passed along as the choice to keep.
            this.txtZenrevioBackGroundPagePath.Text = DefinePathFile();
            Utils.ChargeComboTelerik(txtZenrevioBackGroundPagePath.Text, cboFondDePage,
                _ParametersFile.GetParametre(ParamName.FondDePage, "Aucun"));
        }

        private void btnTestParam_Click(object sender, EventArgs e)
        {

            try
            {
                //Permet de calculer la marge importante sur toutes les pages
                string filePathSource = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), "PositionAdresse.pdf");
                // The active document is exported to PositionAdresse.pdf in the internet cache
                // folder. The zone dialog receives this file through PdfPath, and the file is
                // deleted once the dialog closes.
                Word.Application appWord = Globals.ThisAddIn.Application;
                appWord.ActiveDocument.ExportAsFixedFormat(filePathSource, Word.WdExportFormat.wdExportFormatPDF, false,
                    Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportAllDocument, 1, 1,
                    Word.WdExportItem.wdExportDocumentContent, false, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                    true, true, false, Type.Missing);

                // The dialog is seeded with the current search zones and break settings. The
                // address zone goes in as one string that EncodeZone packs from left, top, height
                // and width, in that order.
                frmZone frm = new frmZone();
                frm.PdfPath = filePathSource;
                frm.chkMethode.Checked = false;
                frm.AfficherMethode = false;
                frm.CarnetAdresse = !string.IsNullOrEmpty(txtCarnetAdresse.Text);
                frm.txtLngRefGroupe.Text = txtLngRefGroupe.Text;
                frm.txtLngRefInterne.Text = txtLngRefInterne.Text;
                frm.txtLngMobileSIRET.Text = txtLngMobile.Text;
                frm.IsDigiposte = OngletParametre == ThisAddIn.ParametersType.Digiposte;
                // IsBulletin compares the send-mode combo text with the bulletin constant.
                // IsFacture asks Outils about the letter-type text.
                frm.IsBulletin = this.cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_BULLETIN;
                frm.IsMultiSIRET = Globals.ThisAddIn.MultiSIRET;
                frm.IsFacture = Outils.IsZenrevioFacture(cboTypeLettre.Text);
                frm.IsSignature = false;
                frm.txtAdresse.Text = dll.EncodeZone("Zone adresse", txtPdfMarginLeft.Text, this.txtPdfMarginTop.Text, this.txtPdfMarginHeight.Text, this.txtPdfMarginWidth.Text);
                frm.txtRegroupement.Text = this.txtCodeRegroupement.Text;
                frm.txtRefInterne.Text = this.txtRefInterne.Text;
                frm.txtEmail.Text = this.txtMail.Text;
                frm.TypeRypture = TypeRupture;
                frm.tbLngChgmtValeur.Text = LngChgmtValeur;
                frm.tbTermeCherche.Text = TermeRecherche;
                frm.tbNbPages.Text = NbPages;
                frm.tbValeurChercheeChgmtValeur.Text = ValeurCherchee;
                frm.tbZoneTerme.Text = ZoneTerme;
                frm.txtCritereRupture.Text = CritereRupture;
                // The result of ShowDialog is not checked. Every field below is copied back after
                // the dialog closes, whatever closed it.
                frm.ShowDialog();
                System.IO.File.Delete(filePathSource);
                txtCodeRegroupement.Text = frm.txtRegroupement.Text;
                // DecodeZone is read by index in the same order that EncodeZone took its
                // arguments: 0 is left, 1 top, 2 height and 3 width. The same string is decoded
                // once for each of the four parts.
                txtPdfMarginLeft.Text = this.dll.DecodeZone(frm.txtAdresse.Text)[0];
                txtPdfMarginTop.Text = this.dll.DecodeZone(frm.txtAdresse.Text)[1];
                txtPdfMarginHeight.Text = this.dll.DecodeZone(frm.txtAdresse.Text)[2];
                txtPdfMarginWidth.Text = this.dll.DecodeZone(frm.txtAdresse.Text)[3];
                txtRefInterne.Text = frm.txtRefInterne.Text;
                txtMail.Text = frm.txtEmail.Text;
                txtLngRefGroupe.Text = frm.txtLngRefGroupe.Text;
                txtLngRefInterne.Text = frm.txtLngRefInterne.Text;
                txtLngMobile.Text = frm.txtLngMobileSIRET.Text;
                chkMethode.Checked = frm.chkMethode.Checked;
                // SelectedValue is cast with "as", so a value that is not a string becomes null in
                // TypeRupture.
                TypeRupture = (frm.cboTypeRupture.SelectedValue as string);
                LngChgmtValeur = frm.tbLngChgmtValeur.Text;
                TermeRecherche = frm.tbTermeCherche.Text;
                NbPages = frm.tbNbPages.Text;
                ValeurCherchee = frm.tbValeurChercheeChgmtValeur.Text;
                ZoneTerme = frm.tbZoneTerme.Text;
                CritereRupture = frm.txtCritereRupture.Text;
            }
            catch (Exception ex)
            {
                // Arrête l'attente si le traitement prend trop de temps
                Globals.ThisAddIn.StopWait(frm);

                MessageBox.Show("Une erreur s'est produite lors de la définition de la zone de recherche : " + ex.Message,
                    "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            dlgSaveFile.InitialDirectory = ThisAddIn._ParamPath;
            dlgSaveFile.DefaultExt = "*.xml";
            dlgSaveFile.FileName = "*.xml";
            dlgSaveFile.Filter = "XML|*.xml";
            if (dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                // The parameter set of the current type is passed to the export, which writes the
                // global parameters with it.
                string FichierParametre = dlgSaveFile.FileName;
                _ParametersFile.ExtractToFile(FichierParametre);
            }
        }

        private void btnPrepareFilePath_Click(object sender, EventArgs e)
        {
            this.txtPrepareFilePath.Text = DefinePathFile();
        }
        #endregion

        #region Leave,Vlidating, Changed
        /// <summary>
        /// Despite the handler's name, it checks txtPdfMarginTop. Text that does not parse as a
        /// float is replaced by "40", and both characters are selected so the user can type over
        /// them. Only the parse is tested here.
        /// </summary>
        private void txtNbreLigneAControler_Leave(object sender, EventArgs e)
        {
            float test;
            if (!float.TryParse(txtPdfMarginTop.Text, out test))
            {
                MessageBox.Show("La hauteur doit-être comprise entre 0 et 29 cm !", "EsyCom", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtPdfMarginTop.Text = "40";
                txtPdfMarginTop.SelectionStart = 0;
                txtPdfMarginTop.SelectionLength = 2;
                txtPdfMarginTop.Select();
            }
        }

        /// <summary>
        /// An empty address is accepted. A malformed one shows a message and puts the focus back,
        /// but e.Cancel stays false, so leaving the field is not blocked. The notification-mail
        /// handler below follows the same rule.
        /// </summary>
        private void txtExpMail_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtExpMail.Text) && !new RegexUtilities().IsValidEmail(txtExpMail.Text))
            {
                MessageBox.Show("Le format de l'adresse mail saisie n'est pas correct.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtExpMail.Focus();
            }
        }

        private void txtNotificationMail_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtNotificationMail.Text) && !new RegexUtilities().IsValidEmail(txtNotificationMail.Text))
            {
                MessageBox.Show("Le format de l'adresse mail saisie n'est pas correct.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtNotificationMail.Focus();
            }
        }

        /// <summary>
        /// By the time Click runs, the box already shows its new state. Only switching to the test
        /// environment asks for confirmation, and a refusal unchecks the box without calling
        /// ChangeEnvironnement. Unchecking switches back to production at once.
        /// </summary>
        private void chkChangeEnvironnement_Click(object sender, EventArgs e)
        {
            //Confirmation du choix
            DialogResult result = DialogResult.Yes;
            if (this.chkChangeEnvironnement.Checked)
            {
                result = MessageBox.Show("ATTENTION ! Souhaitez-vous réellement passer en environnement de RECETTE ! Les courriers ne seront pas envoyé !", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }

            if (result == DialogResult.Yes)
            {
                this.ChangeEnvironnement(this.chkChangeEnvironnement.Checked);
                this.chkChangeEnvironnement.Text = this.chkChangeEnvironnement.Checked ? "Décocher pour revenir à l'environnement de production" : "Cocher pour passer en envionnement de recette";
            }
            else
            {
                this.chkChangeEnvironnement.Checked = false;
            }

        }
        #endregion
        #region Selection

        private void cboTypeLettre_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            this.AfficheOptionSelonModeEnvoi();
        }

        /// <summary>
        /// Acts only when the picked name differs from the stored UserName, which also stops the
        /// assignments below from acting twice. The four stored lists are split on ';' and read at
        /// the same index, so they must be in the combo's order. For example, with ListeUserName
        /// "A;B" and ListeUserId "a1;b1", picking index 1 loads "b1".
        /// </summary>
        private void cboUtilisateur_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (cboUtilisateur.SelectedIndex > -1 && cboUtilisateur.Text != Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName))
            {
                string[] Id = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserId).Split(';');
                string[] Pwd = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserPwd, "", true).Split(';');
                string[] Name = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserName).Split(';');
                string[] Admin = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeIsAdmin).Split(';');
                txtIdentifiant.Text = Id[cboUtilisateur.SelectedIndex];
                txtMotDePasse.Text = Pwd[cboUtilisateur.SelectedIndex];
                cboUtilisateur.Text = Name[cboUtilisateur.SelectedIndex];
                string IsAdmin = Admin[cboUtilisateur.SelectedIndex];

                // The chosen account becomes the stored current user with its admin flag. The
                // users list, the controls and the tabs are then rebuilt for that account's
                // rights.
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.UserName, cboUtilisateur.Text);
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.User, txtIdentifiant.Text);
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Pwd, txtMotDePasse.Text, true);
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsAdmin, IsAdmin);

                RefreshListeUtilisateur();
                Affiche();
                this.ActiveParam();
            }
        }

        #endregion

        #region Actions
        /// <summary>
        /// Enregistre les paramètres
        /// </summary>
        private void Enregistre()
        {
            //Paramètres généraux
            //Expéditeur
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpSociete, this.txtSociete.Text);
            // Enregistre writes the controls back in two groups. Sender details, customer code and
            // circuit settings go to the global store shared by all types; the rest goes to
            // _ParametersFile for the current type. When a name is written twice, the later write
            // wins, and the Signature block below relies on that.
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpNom, this.txtNom.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpPrenom, this.txtPrenom.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpAdr1, this.txtAdresseL3.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpAdr2, this.txtAdresseL4.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpAdr3, this.txtAdresseL5.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpCP, this.txtCP.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpVille, this.txtVille.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpMail, this.txtExpMail.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ExpMobile, this.txtExpMobile.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.CodeClientExterne, this.txtCodeExterne.Text);
            //Contralia
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.DossierCircuit, this.txtCircuitPath.Text);
            // CircuitsParametrer is stored as "True" or "False" depending on whether the circuit
            // path contains a backslash; an empty path gives "False".
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.CircuitsParametrer, this.txtCircuitPath.Text.Contains(@"\").ToString());
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.EnvoiAutomatique, this.chkEnvoiAutomatique.Checked.ToString());
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.GrouperValidation, this.chkGrouperValidation.Checked.ToString());

            //Paramètres propre au type de fichier (Créations courrier ou signature)
            _ParametersFile.SetParametre(ParamName.DossierEnvoyer, this.txtSendFilePathZenrevio.Text);
            _ParametersFile.SetParametre(ParamName.DossierAEnvoyer, this.txtPrepareFilePath.Text);
            _ParametersFile.SetParametre(ParamName.EnregistrerFichierEnvoyer, this.chkSendFilePathZenrevio.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.AfficheOption, this.chkAfficheOption.Checked.ToString());
            // Only types other than Digiposte take the letter type from the combo. The Digiposte
            // branch stores a fixed type, the SIRET values carried from Affiche, and one boolean
            // per send mode. For example, the bulletin mode gives DigiposteBulletin "True" and
            // DigiposteAutre "False".
            if (OngletParametre != ThisAddIn.ParametersType.Digiposte)
            {
                //Zenrevio
                _ParametersFile.SetParametre(ParamName.TypeCourrier, cboTypeLettre.Text);
            }
            else
            {
                //Digiposte
                _ParametersFile.SetParametre(ParamName.TypeCourrier, "Economique (J+4)");
                _ParametersFile.SetParametre(ParamName.SIRETCode, SIRETCode);
                _ParametersFile.SetParametre(ParamName.SIRETWidth, SIRETWidth);
                _ParametersFile.SetParametre(ParamName.DigiposteBulletin, (this.cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_BULLETIN).ToString());
                _ParametersFile.SetParametre(ParamName.DigiposteAutre, (this.cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_AUTRES).ToString());
            }
            _ParametersFile.SetParametre(ParamName.TypeEnveloppe, cboTypeEnveloppe.Text);
            _ParametersFile.SetParametre(ParamName.NotificationMail, this.txtNotificationMail.Text);
            _ParametersFile.SetParametre(ParamName.ImpCouleur, this.chkCouleur.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.ImpRectoVerso, this.chkRectoVerso.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.UseFlyLeaf, this.chkFlyLeaf.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.GestionPND, this.chkPND.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.ElectronicPND, this.chkElectronicPND.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.PrintCustomerRef, this.chkPrintCustomerRef.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.NomEnvoi, this.txtCodeVentilation.Text);
            _ParametersFile.SetParametre(ParamName.PdfMarginTop, this.txtPdfMarginTop.Text);
            _ParametersFile.SetParametre(ParamName.PdfMarginLeft, this.txtPdfMarginLeft.Text);
            _ParametersFile.SetParametre(ParamName.PdfMarginWidth, this.txtPdfMarginWidth.Text);
            _ParametersFile.SetParametre(ParamName.PdfMarginHeight, this.txtPdfMarginHeight.Text);
            _ParametersFile.SetParametre(ParamName.CodeRegroupement, this.txtCodeRegroupement.Text);
            _ParametersFile.SetParametre(ParamName.LngRefGroupe, this.txtLngRefGroupe.Text);
            _ParametersFile.SetParametre(ParamName.CodeRefInterne, this.txtRefInterne.Text);
            _ParametersFile.SetParametre(ParamName.LngRefInterne, this.txtLngRefInterne.Text);

            // The search method is stored as one of two strings from the application settings.
            // Affiche turns it back into the checkbox by comparing with the advanced string, so
            // any other stored value reads as unchecked.
            if (chkMethode.Checked)
            {
                _ParametersFile.SetParametre(ParamName.Methode, Properties.Settings.Default.SeachAdvancedMethod);
            }
            else
            {
                _ParametersFile.SetParametre(ParamName.Methode, Properties.Settings.Default.SearchSimpleMethod);
            }
            _ParametersFile.SetParametre(ParamName.GestionARElectronique, this.chkGestionARElectronique.Checked.ToString());
            _ParametersFile.SetParametre(ParamName.DossierFondDePage, this.txtZenrevioBackGroundPagePath.Text);
            _ParametersFile.SetParametre(ParamName.FondDePage, this.cboFondDePage.Text);
            _ParametersFile.SetParametre(ParamName.FondDePageOu, this.chkFondPageOu.Checked.ToString());
            // PageToInsertFullName, not the chkAddPage state, carries the page choice. An empty
            // string means no page, and Affiche uses that to decide the checkbox state.
            _ParametersFile.SetParametre(ParamName.PageToInsert, PageToInsertFullName);
            _ParametersFile.SetParametre(ParamName.InsertOu, this.cboVerso.Text);
            _ParametersFile.SetParametre(ParamName.ModeEnvoiComplementaire, this.cboEnvoiComplementaireFacture.Text);
            _ParametersFile.SetParametre(ParamName.RuptureType, TypeRupture);
            _ParametersFile.SetParametre(ParamName.RuptureLngChgmtValeur, LngChgmtValeur);
            _ParametersFile.SetParametre(ParamName.RuptureTermeCherche, TermeRecherche);
            _ParametersFile.SetParametre(ParamName.RuptureNbPages, NbPages);
            _ParametersFile.SetParametre(ParamName.RuptureValeurChercheeChgmtValeur, ValeurCherchee);
            _ParametersFile.SetParametre(ParamName.RuptureZoneTerme, ZoneTerme);
            _ParametersFile.SetParametre(ParamName.RuptureCritere, CritereRupture);
            _ParametersFile.SetParametre(ParamName.CodeEmail, this.txtMail.Text);
            // For Signature these writes come after the generic ones. They overwrite the folders,
            // the save flag, the mail code and the group and reference lengths with the values
            // from the signature tab.
            if (OngletParametre == ThisAddIn.ParametersType.Signature)
            {
                _ParametersFile.SetParametre(ParamName.DossierAEnvoyer, this.txtDossierAEnvoyerContralia.Text);
                _ParametersFile.SetParametre(ParamName.DossierEnvoyer, this.txtDossierEnvoyerContralia.Text);
                _ParametersFile.SetParametre(ParamName.EnregistrerFichierEnvoyer, this.chkSavFileSendContralia.Checked.ToString());
                _ParametersFile.SetParametre(ParamName.DossierScenario, this.txtScenarioFile.Text);
                _ParametersFile.SetParametre(ParamName.CodeEmail, this.txtIdDestEmailSE.Text);
                _ParametersFile.SetParametre(ParamName.CodeMobile, this.txtIdDestMobileSE.Text);
                _ParametersFile.SetParametre(ParamName.CodeNomDestinataire, txtCodeNomDestinataire.Text);
                _ParametersFile.SetParametre(ParamName.Action, this.cboAction.Text);
                _ParametersFile.SetParametre(ParamName.ModeIdentification, this.cboIdentification.Text);
                _ParametersFile.SetParametre(ParamName.ImageSignature, this.txtImageSignature.Text);
                _ParametersFile.SetParametre(ParamName.LngRefGroupe, txtLngGroupeSignature.Text);
                _ParametersFile.SetParametre(ParamName.LngRefInterne, txtLngRefInterneSignature.Text);
                _ParametersFile.SetParametre(ParamName.LngMobile, txtLngMobileSignature.Text);
            }
             _ParametersFile.SetParametre(ParamName.ArchivageStandard, this.cboArchivageStandard.Text);
             _ParametersFile.SetParametre(ParamName.ArchivageDigiposte, this.cboArchivageDigiposte.Text);
            _ParametersFile.SetParametre(ParamName.CodeNewDocument, this.txtCodeNewDocument.Text);
            _ParametersFile.SetParametre(ParamName.LngNewDocument, this.txtLngNewDocument.Text);

            _ParametersFile.SetParametre(ParamName.CarnetAdresse, txtCarnetAdresse.Text);
            _ParametersFile.SetParametre(ParamName.ColonneId, txtColonneId.Text);
            _ParametersFile.SetParametre(ParamName.ColonneEmail, txtColonneEmail.Text);

            _ParametersFile.SetParametre(ParamName.ObjetMailZenrevioFacture, tbObjetMailZenrevioFacture.Text);
            _ParametersFile.SetParametre(ParamName.SignatureMailZenrevioFacture, tbSignatureMailZenrevioFacture.Text);

            //Active les menu par direction
            Globals.ThisAddIn.ActiveMenu(OngletParametre);
        }
        /// <summary>
        /// A missing file is ignored without a message. The global store reads the chosen file; the
        /// per-type store then reads a path made by appending the type name to that file path, so
        /// x.xml gives x.xml\Courrier. SMS imports only the global part. Read errors are logged and
        /// shown here and are not thrown on.
        /// </summary>
        private void ImportParametre(string FichierParametre)
        {
            if (File.Exists(FichierParametre))
            {
                //catch des exceptions de lecture XML et des erreurs de patterns si le chemin pointé n'est pas correct
                try
                {
                    //Récupère les paramètres généraux
                    Globals.ThisAddIn.ParamDllGlobal.ExtractAllParamFromFile(FichierParametre);
                    switch (OngletParametre)
                    {
                        case ThisAddIn.ParametersType.Courriers:
                            _ParametersFile.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Courrier"));
                            break;
                        case ThisAddIn.ParametersType.Digiposte:
                            _ParametersFile.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Digiposte"));
                            break;
                        case ThisAddIn.ParametersType.Signature:
                            _ParametersFile.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Signature"));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Erreur lors de l'import du fichier de paramétrage !", ex);
                    MessageBox.Show("Erreur lors de l'import du fichier de paramétrage ! (" + ex.Message + ")", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Action du bouton authentification
        /// </summary>
        private string Authentification()
        {
            //Inscription du résultat de l'authentification dans les paramètres  
            string ErrorMessage = "Erreur d'authentification : Vérifier vos identifiants.";
            // The connection and service flags are reset, and the typed credentials stored, before
            // the service is called. Any early return therefore leaves the session disconnected,
            // with the new credentials kept. The password is written with a third argument of
            // true, as every password read and write in this file is.
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsConnected, "false");
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceContralia, "false");
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceZenrevio, "false");
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.User, this.txtIdentifiant.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.CodeClientExterne, this.txtCodeExterne.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Pwd, this.txtMotDePasse.Text, true);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.AfficheOption, "true");

            // auth carries the credentials. enreg adds the sender and customer details that are
            // sent with the sign-in call.
            ZALLELOR.WebServicesWrapper.LicenceService.Authentification auth = new ZALLELOR.WebServicesWrapper.LicenceService.Authentification();
            auth.Login = txtIdentifiant.Text;
            auth.Password = txtMotDePasse.Text;

            ZALLELOR.WebServicesWrapper.LicenceService.Enregistrement enreg = new ZALLELOR.WebServicesWrapper.LicenceService.Enregistrement();
            enreg.ServiceLogin = txtIdentifiant.Text;
            enreg.ServicePwd = txtMotDePasse.Text;
            enreg.Service = "Zenrevio";
            enreg.CodePostal = txtCP.Text;
            enreg.MailAdmin = txtExpMail.Text;
            enreg.CodeClientExterne = txtCodeExterne.Text;
            enreg.RaisonSociale = txtSociete.Text;
            enreg.UserName = txtPrenom.Text + " " + txtNom.Text;
            
            using (ZALLELOR.WebServicesWrapper.LicenceService.LicenceService ws = ZALLELOR.WebServicesWrapper.LicenceService.LicenceService.Create())
            {
                // A failed connection check returns the generic error before anything is marked as
                // connected.
                if(!ws.VerifieConnexion(auth)) return ErrorMessage;

                ZALLELOR.WebServicesWrapper.LicenceService.AccesServices userInfos = ws.AuthentifierUtilisateur(auth, enreg);
                // A non-zero SMCAccesServiceID grants the first service and stores the admin flag,
                // display name and options string. Zero returns the first-connection message and
                // skips the second service check.
                if (userInfos.SMCAccesServiceID != 0)
                {
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsConnected, "true");
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceZenrevio, "true");
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsAdmin, userInfos.IsAdmin.ToString());
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.UserName, userInfos.UserName);
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Options, userInfos.Options);

                    // Démarre l'attente si le traitement prend trop de temps
                    frm = Globals.ThisAddIn.StartWait("Vérification de vos droits...");
                    try
                    {
                        // Rights are fetched while a wait window is shown. The finally block
                        // closes the window even if the call throws, and the exception then leaves
                        // Authentification.
                        Globals.ThisAddIn.Droits =
                            Outils.GetAuthorisation(this.txtIdentifiant.Text, this.txtMotDePasse.Text);
                    }
                    finally
                    {
                        // Stoppe l'attente
                        Globals.ThisAddIn.StopWait(frm);
                    }
                    // A change compared with the stored rights only produces a warning. The new
                    // rights are stored anyway, and the warning says they take effect after Word
                    // restarts.
                    if (Globals.ThisAddIn.Droits != Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Droits))
                    {
                        MessageBox.Show("Attention! La modification de vos droits d'accès ne prendra effet qu'après le redémarrage de Word.",
                            "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Droits, Globals.ThisAddIn.Droits);
                }
                else
                {
                    return "Pour votre 1ère connexion, les informations marquées d'une * sont obligatoire!";
                }

                //Contralia
                userInfos = ws.GetServiceInfos(auth, "Contralia");
                // Contralia is checked only after Zenrevio succeeded, and its IsAdmin overwrites
                // the one set for Zenrevio.
                if (userInfos.SMCAccesServiceID != 0)
                {
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsConnected, "true");
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ServiceContralia, "true");
                    Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.IsAdmin, userInfos.IsAdmin.ToString());
                }
            }

            //Au moins un service est activé
            if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected))
            {
                // Once any service is active, the ribbon's connection object gets the stored
                // login, name and password. The users list, the controls, the saved parameters and
                // the tabs are then rebuilt in that order, so Enregistre saves the values that
                // Affiche has just shown.
                Globals.Ribbons.BelveVikRubban.co.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User);
                Globals.Ribbons.BelveVikRubban.co.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName);
                Globals.Ribbons.BelveVikRubban.co.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);

                this.RefreshListeUtilisateur();
                this.Affiche();
                this.Enregistre();
                this.ActiveParam();
                return "";
            }
            return ErrorMessage;
        }

        /// <summary>
        /// Controle des données
        /// </summary>
        /// <returns></returns>
        private bool ControleDonnees()
        {
            // ControleDonnees gathers one line per missing required value and shows them all in
            // one message. It returns false only when at least one line was added. The
            // notification mail is required when PND handling is checked, or when the letter type
            // is one of the three modes tested through Outils.
            bool Valide = true;
            string message = "";

            if (chkPND.Checked && string.IsNullOrEmpty(this.txtNotificationMail.Text))
            {
                message = Environment.NewLine + "     - L'adresse mail de notification pour la gestion des PND";

            }
            if (Outils.IsOldRecommandee(cboTypeLettre.Text) || Outils.IsLRCopro(cboTypeLettre.Text) || Outils.IsZenrevioFacture(cboTypeLettre.Text))
            {
                if (string.IsNullOrEmpty(this.txtNotificationMail.Text))
                {
                    message = Environment.NewLine + "     - L'adresse mail de notification pour le mode d'envois sélectionné";
                }
            }
            //Expéditeur
            if (string.IsNullOrEmpty(this.txtSociete.Text))
            {
                message += Environment.NewLine + "     - Raison sociale de l'expéditeur";
            }
            if (string.IsNullOrEmpty(this.txtNom.Text))
            {
                message += Environment.NewLine + "     - Nom de l'expéditeur";
            }
            if (string.IsNullOrEmpty(this.txtPrenom.Text))
            {
                message += Environment.NewLine + "     - Prénom de l'expéditeur";
            }
            if (string.IsNullOrEmpty(this.txtCP.Text))
            {
                message += Environment.NewLine + "     - Code postal de l'expéditeur";
            }
            if (string.IsNullOrEmpty(this.txtVille.Text))
            {
                message += Environment.NewLine + "     - Ville de l'expéditeur";
            }
            if (string.IsNullOrEmpty(this.txtExpMail.Text))
            {
                message += Environment.NewLine + "     - Adresse e-mail de l'expéditeur";
            }
            if (!string.IsNullOrEmpty(message))
            {
                Valide = false;
                MessageBox.Show("Les informations suivantes sont obligatoires !" + message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return Valide;
        }

        /// <summary>
        /// Sélectionne un répertoire accessible en écriture
        /// </summary>
        private string DefinePathFile()
        {
            // The parameter folder is the fallback result. A chosen folder is accepted only if a
            // subfolder can be created in it and removed again. Cancelling, or a failure that is
            // shown to the user, returns the fallback; a read-only folder, for example, yields
            // ThisAddIn._ParamPath.
            string folder = ThisAddIn._ParamPath;

            if (dlgFindPath.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Directory.CreateDirectory(dlgFindPath.SelectedPath + "\\EsyComTmpFile");
                    Directory.Delete(dlgFindPath.SelectedPath + "\\EsyComTmpFile");
                    folder = dlgFindPath.SelectedPath;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Vous devez avoir les droits en écriture dans le répertoire d'envoi paramétré ! Veuillez contacter votre administrateur système (" + ex.Message + ")",
                        "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return folder;
        }

        /// <summary>
        /// Change l'environnement entre la production et la recette
        /// </summary>
        /// <param name="enRecette"></param>
        private void ChangeEnvironnement(bool enRecette)
        {
            // Going to test saves the current identifier, password and name as the Previous values
            // and switches to fixed test credentials. Going back restores the Previous values.
            // Both paths then store the result as the current user and relabel the ribbon group.
            if (enRecette)
            {
                EnvironmentHelper.BasculeEnvironement(EnvironmentWs.RECETTE);

                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.PreviousUser, txtIdentifiant.Text);
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.PreviousPwd, txtMotDePasse.Text, true);
                Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.PreviousUserName, cboUtilisateur.Text);
                txtIdentifiant.Text = "Zenrevio-test";
                txtMotDePasse.Text = "Zenrevio-test";
                cboUtilisateur.Text = "Admin ZALLELOR";

                //Modifie le libellé du groupe
                Globals.Ribbons.BelveVikRubban.grpZenrevio.Label = "Courrier Zenrevio (RECETTE)";
            }
            else
            {
                EnvironmentHelper.BasculeEnvironement(EnvironmentWs.PRODUCTION);

                txtIdentifiant.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.PreviousUser);
                txtMotDePasse.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.PreviousPwd, "", true);
                cboUtilisateur.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.PreviousUserName);

                //Modifie le libellé du groupe
                Globals.Ribbons.BelveVikRubban.grpZenrevio.Label = "Courrier Zenrevio";
            }

            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.User, txtIdentifiant.Text);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.Pwd, txtMotDePasse.Text, true);
            Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.UserName, cboUtilisateur.Text);

            // Both settings stores are saved so the environment choice is kept for later sessions.
            ZALLELOR.WebServicesWrapper.Properties.Settings.Default.Save();
            LorveVio.Properties.Settings.Default.Save();

            // Réauthentification
            Copyright();
            // With no identifier to reuse, the sign-in button handler runs instead: if still
            // connected it signs out, otherwise it lists the missing fields. With an identifier,
            // sign-in is tried at once and any error is shown.
            if (string.IsNullOrEmpty(txtIdentifiant.Text))
            {
                this.btnAuthentification_Click(null, null);
            }
            else
            {
                string Resultat = Authentification();
                if (Resultat != "")
                {
                    MessageBox.Show(Resultat, "Authentification Zenrevio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Double-clicking the image reveals the environment checkbox, which Affiche otherwise
        /// shows only while in the test environment.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            this.chkChangeEnvironnement.Visible = true;
        }

        #endregion
        #region Affichage
        /// <summary>
        /// Runs before a page becomes current. The users page reloads the list from the service,
        /// and the sign-in page refills the user combo when other pages exist. Errors are logged,
        /// and the page change still goes ahead.
        /// </summary>
        private void PwvParam_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            try
            {
                if (e.Page == PvpUtilisateurs)
                {
                    this.RefreshListeUtilisateur();
                }
                else if (e.Page == PvpAuthentification && PwvParam.Pages.Count() > 1)
                {
                    this.RefreshCboUser();
                }
            }
            catch (Exception Ex)
            {
                _log.Error("Erreur lors du changement de page de paramètre!", Ex);
            }
        }
        /// <summary>
        /// Affiche les options définis dans le fichier de paramétrage
        /// </summary>
        private void Affiche()
        {
            // Reloads every control from the two stores. It is called on load, after an import,
            // after sign-in and sign-out, and after a user change. For ParametersType.Digiposte it
            // swaps the letter-type combo for the send-mode combo and relabels the options title.
            pnlDigiposte.Visible = OngletParametre == ThisAddIn.ParametersType.Digiposte;
            lblOptEnvoi.Text = (OngletParametre == ThisAddIn.ParametersType.Digiposte) ? "Option d'envoi DIGIPOSTE" : "Option d'envoi";
            cboTypeLettre.Visible = (OngletParametre != ThisAddIn.ParametersType.Digiposte);
            cboModeEnvoiDigiposte.Visible = (OngletParametre == ThisAddIn.ParametersType.Digiposte);

            #region Authentification
            //Connecté la zone login reste disponible
            if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected))
            {
                // When connected, only the user combo is shown. The identifier, password and
                // customer code are hidden but are still filled below, because Authentification
                // and ChangeEnvironnement read them.
                txtIdentifiant.Visible = false;
                txtMotDePasse.Visible = false;
                lblPassword.Visible = false;
                lblCodeExterne.Visible = false;
                txtCodeExterne.Visible = false;
                cboUtilisateur.Visible = true;
            }
            else
            {
                cboUtilisateur.Visible = false;
                txtIdentifiant.Visible = true;
                txtMotDePasse.Visible = true;
                lblPassword.Visible = true;
                lblCodeExterne.Visible = true;
                txtCodeExterne.Visible = true;
                txtIdentifiant.Focus();
            }

            //Affiche le bouton de sauvegarde existanr si service activ&&
            btnSave.Enabled = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected);
            btnSaveAndClose.Enabled = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected);
            btnAuthentification.Text = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected) ? "Changer d'utilisateur" : "S'authentifier";
            btnFindParametre.Visible = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected);
            txtIdentifiant.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User);
            txtMotDePasse.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);
            cboUtilisateur.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName);
            // The checkbox is checked and shown only while the current environment is the test
            // one. Setting Checked in code asks for no confirmation; that happens only in its
            // Click handler.
            chkChangeEnvironnement.Checked = chkChangeEnvironnement.Visible = EnvironmentHelper.Current == EnvironmentWs.RECETTE;
            chkChangeEnvironnement.Text = this.chkChangeEnvironnement.Checked ? "Décocher pour revenir à l'environnement de production" : "Cocher pour passer en envionnement de recette";
            #endregion

            #region Expéditeur
            txtSociete.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete);
            txtNom.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom);
            txtPrenom.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom);
            txtAdresseL3.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1);
            txtAdresseL4.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2);
            txtAdresseL5.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3);
            txtCP.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP);
            txtVille.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille);
            txtExpMail.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            txtExpMobile.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMobile);
            txtCodeExterne.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.CodeClientExterne);
            #endregion

            #region Général
            cboTypeEnveloppe.Text = _ParametersFile.GetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Simple fenêtre");
            // The stored letter type goes through GetSendingModeWithDescendingCompatibility before
            // it is shown. A missing value falls back to "Courant (J+3)".
            cboTypeLettre.Text = ZALLELOR.MOFDll.Outils.GetSendingModeWithDescendingCompatibility(_ParametersFile.GetParametre(ParamName.TypeCourrier, "Courant (J+3)"));
            txtNotificationMail.Text = _ParametersFile.GetParametre(ParamName.NotificationMail);
            //Source du document à envoyer
            txtPrepareFilePath.Text = _ParametersFile.GetParametre(ParamName.DossierAEnvoyer);            
            //Fichier envoyé
            chkSendFilePathZenrevio.Checked = _ParametersFile.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer);
            txtSendFilePathZenrevio.Text = _ParametersFile.GetParametre(ParamName.DossierEnvoyer);
            //Options d'envois
            chkCouleur.Checked = _ParametersFile.GetBooleanParametre(ParamName.ImpCouleur);
            chkRectoVerso.Checked = _ParametersFile.GetBooleanParametre(ParamName.ImpRectoVerso);
            chkFlyLeaf.Checked = _ParametersFile.GetBooleanParametre(ParamName.UseFlyLeaf);
            chkPND.Checked = _ParametersFile.GetBooleanParametre(ParamName.GestionPND);
            chkElectronicPND.Checked = _ParametersFile.GetBooleanParametre(ParamName.ElectronicPND);
            chkPrintCustomerRef.Checked = _ParametersFile.GetBooleanParametre(ParamName.PrintCustomerRef);
            txtCodeVentilation.Text = _ParametersFile.GetParametre(ParamName.NomEnvoi);
            // AfficheOption is the only flag here read with true as its second argument.
            chkAfficheOption.Checked = _ParametersFile.GetBooleanParametre(ParamName.AfficheOption, true);

            //Positoinnement de l'adresse sur le PDF
            txtPdfMarginTop.Text = _ParametersFile.GetParametre(ParamName.PdfMarginTop, "38");
            txtPdfMarginLeft.Text = _ParametersFile.GetParametre(ParamName.PdfMarginLeft, "104");
            txtPdfMarginWidth.Text = _ParametersFile.GetParametre(ParamName.PdfMarginWidth, "106");
            txtPdfMarginHeight.Text = _ParametersFile.GetParametre(ParamName.PdfMarginHeight, "45");
            // A local encoder, disposed after use, packs the four margins into the zone text shown
            // to the user. With nothing stored, the defaults 38, 104, 106 and 45 are packed.
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                txtZoneAdresse.Text = dll.EncodeZone("Zone adresse", txtPdfMarginLeft.Text, txtPdfMarginTop.Text, txtPdfMarginHeight.Text, txtPdfMarginWidth.Text);
            }
            //Méthode d'identification
            txtCodeRegroupement.Text = _ParametersFile.GetParametre(ParamName.CodeRegroupement, "Aucun");
            txtLngRefGroupe.Text = _ParametersFile.GetParametre(ParamName.LngRefGroupe, "0");
            txtLngMobile.Text = _ParametersFile.GetParametre(ParamName.LngMobile, "0");

            // chkMethode is checked only when the stored method equals the advanced-search setting
            // string.
            chkMethode.Checked = _ParametersFile.GetParametre(ParamName.Methode, "") == Properties.Settings.Default.SeachAdvancedMethod;
            txtRefInterne.Text = _ParametersFile.GetParametre(ParamName.CodeRefInterne, "Aucun");
            txtLngRefInterne.Text = _ParametersFile.GetParametre(ParamName.LngRefInterne, "0");
            txtMail.Text = _ParametersFile.GetParametre(ParamName.CodeEmail);
            //Fond de page
            cboFondDePage.Text = _ParametersFile.GetParametre(ParamName.FondDePage);
            chkFondPageOu.Checked = _ParametersFile.GetBooleanParametre(ParamName.FondDePageOu);
            chkFondPageOu.Visible = this.cboFondDePage.Text.ToUpper() != "AUCUN";
            //Page à insérer
            chkAddPage.Enabled = false;
            chkAddPage.Checked = _ParametersFile.GetParametre(ParamName.PageToInsert) != "";
            chkAddPage.Enabled = true;
            cboVerso.Enabled = _ParametersFile.GetParametre(ParamName.PageToInsert) != "";
            cboVerso.Text = _ParametersFile.GetParametre(ParamName.InsertOu, "la 1ère page");
            if (_ParametersFile.GetParametre(ParamName.PageToInsert) != "")
            {
                lblTitrePageVerso.Text = "Insertion du fichier «" + Path.GetFileName(_ParametersFile.GetParametre(ParamName.PageToInsert)) + "» au verso ";
            }
            else
            {
                lblTitrePageVerso.Text = "Insertion d'une page au verso";
            }
            PageToInsertFullName = _ParametersFile.GetParametre(ParamName.PageToInsert);
            // When both send-mode flags are true, the second assignment wins and the combo shows
            // the other-documents mode.
            if (_ParametersFile.GetBooleanParametre(ParamName.DigiposteBulletin))
            {
                this.cboModeEnvoiDigiposte.Text = C_DIGIPOSTE_BULLETIN;
            }
            if (_ParametersFile.GetBooleanParametre(ParamName.DigiposteAutre))
            {
                this.cboModeEnvoiDigiposte.Text = C_DIGIPOSTE_AUTRES;
            }
            SIRETCode = _ParametersFile.GetParametre(ParamName.SIRETCode);
            SIRETWidth = _ParametersFile.GetParametre(ParamName.SIRETWidth);
            // The dependent options are recalculated after the letter type and send mode are set,
            // but before archiving, backgrounds and address-book fields are loaded. The archiving
            // texts loaded next replace whatever values it picked.
            AfficheOptionSelonModeEnvoi();

            //Archivage
            this.cboArchivageStandard.Text = _ParametersFile.GetParametre(ParamName.ArchivageStandard, "Aucun");
            this.cboArchivageDigiposte.Text = _ParametersFile.GetParametre(ParamName.ArchivageDigiposte, "50 ans");
            //AR électronique
            chkGestionARElectronique.Checked = _ParametersFile.GetBooleanParametre(ParamName.GestionARElectronique);
            txtZenrevioBackGroundPagePath.Text = _ParametersFile.GetParametre(ParamName.DossierFondDePage);

            //Charge les fonds de pages
            Utils.ChargeComboTelerik(_ParametersFile.GetParametre(ParamName.DossierFondDePage, ""), cboFondDePage, _ParametersFile.GetParametre(ParamName.FondDePage, "Aucun"));
            cboFondDePage.Text = _ParametersFile.GetParametre(ParamName.FondDePage, "Aucun");

            txtCodeNewDocument.Text = _ParametersFile.GetParametre(ParamName.CodeNewDocument, "Aucun");
            txtLngNewDocument.Text = _ParametersFile.GetParametre(ParamName.LngNewDocument,"0");

            #endregion

            #region Contralia
            // The signature-tab fields are filled only when the signature service flag is set.
            // Otherwise they keep their previous text, and for the Signature type Enregistre
            // writes that text back.
            if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.ServiceContralia))
            {
                txtDossierAEnvoyerContralia.Text = _ParametersFile.GetParametre(ParamName.DossierAEnvoyer);
                txtDossierEnvoyerContralia.Text = _ParametersFile.GetParametre(ParamName.DossierEnvoyer);
                chkSavFileSendContralia.Checked = _ParametersFile.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer);

                txtScenarioFile.Text = _ParametersFile.GetParametre(ParamName.DossierScenario);


                txtIdDestEmailSE.Text = _ParametersFile.GetParametre(ParamName.CodeEmail);
                txtCodeNomDestinataire.Text = _ParametersFile.GetParametre(ParamName.CodeNomDestinataire);
                cboAction.Text = _ParametersFile.GetParametre(ParamName.Action);
                cboIdentification.Text = _ParametersFile.GetParametre(ParamName.ModeIdentification);
                txtImageSignature.Text = _ParametersFile.GetParametre(ParamName.ImageSignature);
                txtLngRefInterneSignature.Text = _ParametersFile.GetParametre(ParamName.LngRefInterne);
                txtLngGroupeSignature.Text = _ParametersFile.GetParametre(ParamName.LngRefGroupe);
                txtLngMobileSignature.Text = _ParametersFile.GetParametre(ParamName.LngMobile);
                txtIdDestMobileSE.Text = _ParametersFile.GetParametre(ParamName.CodeMobile);
            }
            #endregion

            #region Contralia GENERALE
            txtCircuitPath.Text = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit);
            chkEnvoiAutomatique.Checked = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.EnvoiAutomatique);
            chkGrouperValidation.Checked = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.GrouperValidation);
            #endregion

            #region Zenrevio Facture
            cboEnvoiComplementaireFacture.Text = _ParametersFile.GetParametre(ParamName.ModeEnvoiComplementaire);

            txtCarnetAdresse.Text = _ParametersFile.GetParametre(ParamName.CarnetAdresse);
            txtColonneId.Text = _ParametersFile.GetParametre(ParamName.ColonneId, "A");
            txtColonneEmail.Text = _ParametersFile.GetParametre(ParamName.ColonneEmail, "B");

            tbObjetMailZenrevioFacture.Text = _ParametersFile.GetParametre(ParamName.ObjetMailZenrevioFacture, "");
            tbSignatureMailZenrevioFacture.Text = _ParametersFile.GetParametre(ParamName.SignatureMailZenrevioFacture, "");
            #endregion
            #region Generation MOF2
            // The break settings are loaded last, into the fields shared with the zone dialogs.
            // The value length defaults to "0"; the others use the store's own default.
            TypeRupture = _ParametersFile.GetParametre(ParamName.RuptureType);
            LngChgmtValeur = _ParametersFile.GetParametre(ParamName.RuptureLngChgmtValeur, "0");
            TermeRecherche = _ParametersFile.GetParametre(ParamName.RuptureTermeCherche);
            NbPages = _ParametersFile.GetParametre(ParamName.RuptureNbPages);
            ValeurCherchee = _ParametersFile.GetParametre(ParamName.RuptureValeurChercheeChgmtValeur);
            ZoneTerme = _ParametersFile.GetParametre(ParamName.RuptureZoneTerme);
            CritereRupture = _ParametersFile.GetParametre(ParamName.RuptureCritere);
            #endregion
        }

        private void RefreshListeUtilisateur()
        {
            // User stays empty for admins. Non-admins pass their stored UserName as the second
            // argument to ListeUtilisateursV2.
            string Name = "", Id = "", Pwd = "", Mail = "", IsAdmin = "", User = "";
            if (!Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsAdmin))
            {
                User = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName);
            }
            using (ZALLELOR.WebServicesWrapper.LicenceService.LicenceService ws = ZALLELOR.WebServicesWrapper.LicenceService.LicenceService.Create())
            {   // Charge la liste des utilisateurs
                ZALLELOR.WebServicesWrapper.LicenceService.Utilisateurs[] users = ws.ListeUtilisateursV2(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User), User);
                // The grid is bound to the returned array, and the same rows are also flattened
                // into ';'-separated lists that cboUtilisateur_SelectedIndexChanged indexes.
                lstUtilisateurs.DataSource = users;
                //Liste des log des utilisateurs 
                if (users.Count() == 0)
                {
                    Name = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName) + ";";
                    Id = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User) + ";";
                    Pwd = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true) + ";";
                    Mail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail) + ";";
                    IsAdmin = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.IsAdmin) + ";";
                }
                else
                {
                    foreach (ZALLELOR.WebServicesWrapper.LicenceService.Utilisateurs user in users)
                    {
                        Name += user.Nom + ";";
                        Id += user.EsyComLogin + ";";
                        Pwd += user.EsyComPassword + ";";
                        Mail += user.MailAdmin + ";";
                        IsAdmin += user.IsAdmin.ToString() + ";";
                    }
                }
            }

            //Enregistre la liste des utilisateurs
            if (Name.ToString() != "") { Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ListeUserName, Name.TrimEnd().Substring(0, Name.TrimEnd().Length - 1)); }
            if (Id.ToString() != "") { Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ListeUserId, Id.TrimEnd().Substring(0, Id.TrimEnd().Length - 1)); }
            if (Pwd.ToString() != "") { Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ListeUserPwd, Pwd.TrimEnd().Substring(0, Pwd.TrimEnd().Length - 1), true); }
            if (IsAdmin.ToString() != "") { Globals.ThisAddIn.ParamDllGlobal.SetParametre(ParamName.ListeIsAdmin, IsAdmin.TrimEnd().Substring(0, IsAdmin.TrimEnd().Length - 1)); }
        }
        
        /// <summary>
        /// Remplis le Combo des utilisateurs
        /// </summary>
        private void RefreshCboUser()
        {
            //liste des utilisateurs
            string[] Name = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserName).Split(';');

            // Rebuilds the combo from the stored name list and selects the entry that matches the
            // stored UserName. If none matches, the first entry is selected. An empty list still
            // yields one empty item, because Split returns one element.
            cboUtilisateur.Items.Clear();
            foreach (string Utilisateur in Name)
            {
                RadListDataItem rdi = new RadListDataItem();
                rdi.Text = Utilisateur;
                cboUtilisateur.Items.Add(rdi);
                if (Utilisateur == Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName))
                {
                    cboUtilisateur.SelectedIndex = rdi.RowIndex;
                }
            }
            if (string.IsNullOrEmpty(this.cboUtilisateur.Text))
            {
                this.cboUtilisateur.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Affiche les onglets selon le niveau de droits
        /// </summary>
        private void ActiveParam()
        {
            #region Authentification
            // Rebuilds the tab set from scratch: the sign-in page first, then each page added only
            // when the stored flags and OngletParametre allow it. Each block swallows its own
            // exceptions, so a failing block does not stop the later ones.
            PwvParam.Controls.Clear();
            PwvParam.Controls.Add(PvpAuthentification);
            try
            {
                // Only admins get the users page.
                if (!Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsAdmin))
                {
                    PwvParam.Controls.Remove(PvpUtilisateurs);
                }
                else
                {
                    PwvParam.Controls.Add(PvpUtilisateurs);
                }
                if (!Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected))
                {
                    this.PwvParam.SelectedPage = this.PvpAuthentification;
                }
            }
            catch (Exception)
            {
            }
            #endregion
            #region Zenrevio
            try
            {
                //Zenrevio
                if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.ServiceZenrevio))
                {
                    // Courriers and Digiposte share the same two pages, retitled per type; SMS and
                    // Signature get neither. Without the mail service flag neither page is added.
                    if (OngletParametre == ThisAddIn.ParametersType.Courriers)
                    {
                        PvpZenrevio.Text = "Paramètres courriers";
                        PvpZenrevio.Title = "Paramètres courriers";
                        PwvParam.Controls.Add(PvpZenrevio);
                        PwvParam.Controls.Add(pvpAutresOptions);
                        this.PwvParam.SelectedPage = this.PvpZenrevio;
                    }
                    else if (OngletParametre == ThisAddIn.ParametersType.Digiposte)
                    {
                        PvpZenrevio.Text = "Paramètres DIGIPOSTE";
                        PvpZenrevio.Title = "Paramètres DIGIPOSTE";
                        this.lblArchivageStandard.Text = "Archivage employeur (€) :";
                        PwvParam.Controls.Add(PvpZenrevio);
                        PwvParam.Controls.Add(pvpAutresOptions);
                        this.PwvParam.SelectedPage = this.PvpZenrevio;
                    }
                    else
                    {
                        PwvParam.Controls.Remove(PvpZenrevio);
                        PwvParam.Controls.Remove(pvpAutresOptions);
                    }

                }
            }
            catch (Exception)
            {
            }
            #endregion
            #region Contralia
            try
            {
                //Contralia
                if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.ServiceContralia)
                    && OngletParametre == ThisAddIn.ParametersType.Signature)
                {
                    // For Signature this selection comes after Zenrevio's and wins.
                    PwvParam.Controls.Add(PvpContralia);
                    this.PwvParam.SelectedPage = this.PvpContralia;
                }
                else
                {
                    PwvParam.Controls.Remove(PvpContralia);
                }
            }
            catch (Exception)
            {
            }
            #endregion
            #region Circuit Zenrevio
            try
            {
                //Zenrevio circuit
                string options = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Options);
                // The circuit page needs Zenrevio, the mail type, and "Circuit" in the Options
                // string returned at sign-in.
                if (Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.ServiceZenrevio)
                    && OngletParametre == ThisAddIn.ParametersType.Courriers
                    && options.Contains("Circuit"))
                {
                    PwvParam.Controls.Add(PvpCircuit);
                }
                else
                {
                    PwvParam.Controls.Remove(PvpCircuit);
                }
                // When not connected, the sign-in page is always the one selected, overriding any
                // selection made above.
                if (!Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.IsConnected))
                {
                    this.PwvParam.SelectedPage = this.PvpAuthentification;
                }
            }
            catch (Exception)
            {
            }
            #endregion
            #region Format
            // Every page that was added gets the same info setup from Outils and the same
            // background colour.
            foreach (RadPageViewPage p in PwvParam.Controls)
            {
                Outils.Info(p);
                p.BackColor = Color.FromName("#f0efee");
            }
            #endregion
        }
        private void AfficheOptionSelonModeEnvoi()
        {
            // Recomputes which options the current send mode allows and forces the values that
            // depend on it. It runs on load and whenever the mode or a signature combo changes.
            // The mode text comes from the send-mode combo for ParametersType.Digiposte and from
            // the letter-type combo otherwise.
            string modeEnvoi =  OngletParametre == ThisAddIn.ParametersType.Digiposte ? cboModeEnvoiDigiposte.Text: cboTypeLettre.Text;
            string ArchivageStandard = cboArchivageStandard.Text;
            // Both electronic options start disabled, and only modes for which Outils.IsLREL is
            // true enable them again below.
            chkElectronicPND.Enabled = false ;
            chkPrintCustomerRef.Enabled = false;
            // For old registered or IsLREL modes, only archive items 2 to 4 stay selectable, and
            // any other archive text becomes "3 ans"; "Aucun", for example, turns into "3 ans".
            // Envelope item 1 is disabled.
            if (Outils.IsOldRecommandee(modeEnvoi) ||
                Outils.IsLREL(modeEnvoi))
            {
                chkElectronicPND.Enabled = Outils.IsLREL(modeEnvoi);
                chkPrintCustomerRef.Enabled = Outils.IsLREL(modeEnvoi);
                cboArchivageStandard.Items[0].Enabled = false;
                cboArchivageStandard.Items[1].Enabled = false;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;
                if (ArchivageStandard != "3 ans" && ArchivageStandard != "6 ans" && ArchivageStandard != "10 ans")
                {
                    ArchivageStandard = "3 ans";
                }
                cboTypeEnveloppe.Items[1].Enabled = false;
                // IsLREL modes lock the envelope to the small simple-window format. The other
                // registered modes only turn a double-window choice into the simple-window one.
                if (Outils.IsLREL(modeEnvoi))
                {
                    this.cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
                    this.cboTypeEnveloppe.Enabled = false;
                }
                else if (this.cboTypeEnveloppe.Text == "Petit format (DL) - Double fenêtre")
                {
                    this.cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
                    this.cboTypeEnveloppe.Enabled = true;
                }
                else
                {
                    this.cboTypeEnveloppe.Enabled = true;
                }
            }
            else
            {
                // Other modes reopen every archive item and envelope item 1, map "11 ans" to
                // "Aucun", and clear the electronic receipt option.
                cboArchivageStandard.Items[0].Enabled = true;
                cboArchivageStandard.Items[1].Enabled = true;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;
                if (ArchivageStandard == "11 ans") { ArchivageStandard = "Aucun"; }
                chkGestionARElectronique.Checked = false;
                cboTypeEnveloppe.Items[1].Enabled = true;
            }
            this.cboArchivageStandard.Text = ArchivageStandard;
            if (!Outils.IsLREL(modeEnvoi))
            {
                this.chkElectronicPND.Checked = false;
                this.chkPrintCustomerRef.Checked = false;
            }    
            
            // For IsLRCopro modes, the fly leaf is checked, the large A4 envelope is set and
            // colour is turned off. Any envelope whose name lacks "Petit" checks the fly leaf as
            // well.
            if (Outils.IsLRCopro(modeEnvoi))
            {
                this.chkFlyLeaf.Checked = true;
                this.cboTypeEnveloppe.Text = "Grand format A4 (C4) - 4 feuilles min.";
                this.chkCouleur.Checked = false;
            }
            if (!this.cboTypeEnveloppe.Text.Contains("Petit"))
            {
                this.chkFlyLeaf.Checked = true;
            }
            // The reference label is chosen by the mode text, compared case-insensitively.
            // "zenrevio facture" is matched literally here, while the other rules use
            // Outils.IsZenrevioFacture.
            this.lblSearchRefInterne.Text = modeEnvoi.ToLower() == C_DIGIPOSTE_BULLETIN.ToLower()? "Paramètres de recherche du matricule Digiposte :" : modeEnvoi.ToLower() == C_DIGIPOSTE_AUTRES.ToLower()? "Paramètres de recherche de l'identifiant Digiposte :": modeEnvoi.ToLower() == "zenrevio facture" ? "Paramètres de recherche de la référence facture :": "Paramètres de recherche de la référence du courrier :";
            // The fly leaf stays editable only for small envelopes outside IsLRCopro. The envelope
            // is locked for IsLRCopro and IsLREL, and colour is locked for IsLRCopro.
            this.chkFlyLeaf.Enabled = this.cboTypeEnveloppe.Text.Contains("Petit") && !Outils.IsLRCopro(modeEnvoi);
            this.cboTypeEnveloppe.Enabled = !Outils.IsLRCopro(modeEnvoi) && !Outils.IsLREL(modeEnvoi) ;
            this.chkCouleur.Enabled = !Outils.IsLRCopro(modeEnvoi);
            this.lblSearchEmail.Text = !string.IsNullOrEmpty(txtCarnetAdresse.Text) ? "Paramètres de recherche de l'identifiant :" : "Paramètres de recherche de l'adresse e-mail :";

            // The email search label and panel appear only for modes Outils.IsZenrevioFacture
            // accepts. The label reads as an identifier search when an address-book path is set.
            this.lblSearchEmail.Visible = Outils.IsZenrevioFacture(modeEnvoi);
            this.pnlEmail.Visible = Outils.IsZenrevioFacture(modeEnvoi);
            // For ParametersType.Digiposte, the other-documents mode clears standard archiving and
            // lets the user pick the second archive duration. The bulletin mode fixes that
            // duration at "50 ans" and disables standard archive items 1, 2 and 4.
            if (OngletParametre == ThisAddIn.ParametersType.Digiposte)
            {
                if (this.cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_AUTRES)
                {
                    this.cboArchivageStandard.Text = "Aucun";
                    this.cboArchivageDigiposte.Enabled = true;
                }
                else
                {
                    this.cboArchivageDigiposte.Enabled = false;
                    this.cboArchivageDigiposte.Text = "50 ans";
                    cboArchivageStandard.Items[1].Enabled = false;
                    cboArchivageStandard.Items[2].Enabled = false;
                    cboArchivageStandard.Items[4].Enabled = false;
                }
            }
            h_archivage.Visible = Outils.IsZenrevioFacture(modeEnvoi);
           
            h_refcourrier.Visible = OngletParametre != ThisAddIn.ParametersType.Digiposte && !Outils.IsZenrevioFacture(modeEnvoi);
            h_matricule.Visible = OngletParametre == ThisAddIn.ParametersType.Digiposte;
            h_refFacture.Visible = Outils.IsZenrevioFacture(modeEnvoi);
            // PND handling is refused for old registered, copro, invoice, tracked and IsLREL
            // modes, and is unchecked when refused. Electronic receipt is allowed only for
            // IsLRCopro and IsOldRecommandeeAR modes.
            this.chkPND.Enabled = !Outils.IsOldRecommandee(modeEnvoi) && !Outils.IsLRCopro(modeEnvoi) && !Outils.IsZenrevioFacture(modeEnvoi) && !Outils.IsLettreSuivie(modeEnvoi) && !Outils.IsLREL(modeEnvoi);

            if (!chkPND.Enabled) { this.chkPND.Checked = false; }
            this.chkGestionARElectronique.Enabled = Outils.IsLRCopro(modeEnvoi) || Outils.IsOldRecommandeeAR(modeEnvoi);
            if (!chkGestionARElectronique.Enabled) { this.chkGestionARElectronique.Checked = false; }

            #region Signature Contralia
            // Signature actions: custom circuits or sign-and-send force identification to "Aucun",
            // and face-to-face forces a handwritten signature. In either case the identification
            // combo is locked.
            this.cboAction.Enabled = true;
            this.cboIdentification.Enabled = true;
            if (this.cboAction.Text == "Circuits personnalisés" || this.cboAction.Text == "Signer et envoyer")
            {
                cboIdentification.Text = "Aucun";
                cboIdentification.Enabled = false;
            }
            else if (this.cboAction.Text == "Face à face")
            {
                cboIdentification.Text = "Signature manuscrite";
                cboIdentification.Enabled = false;
            }
            #endregion
            #region Option compte
            // Account rights narrow what the mode rules allowed: an option stays enabled only if
            // it already was and the rights string contains its code. The test is a substring
            // match on one string, and empty rights restrict nothing. Letter-type items follow the
            // rights alone; rights holding only PAPER_POSTAGE_CLASS_RECOMMANDE, for example,
            // enable items 2 and 3 and disable 0, 1, 4 and 6.
            if (!string.IsNullOrEmpty(Globals.ThisAddIn.Droits))
            {
                this.cboArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                this.lblArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                this.chkPND.Enabled = this.chkPND.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_UNDELIVERED_MAIL");
                this.chkCouleur.Enabled = this.chkCouleur.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_COLOR");
                this.chkRectoVerso.Enabled = this.chkRectoVerso.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_DUPLEX");
                this.chkGestionARElectronique.Enabled = this.chkGestionARElectronique.Enabled && this.chkGestionARElectronique.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_AR");
                this.chkFlyLeaf.Enabled = this.chkFlyLeaf.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF");
                cboTypeLettre.Items[0].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_STANDARD") || Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_LETTRE_GRAND_COMPTE");
                cboTypeLettre.Items[1].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_ECOPLI_GRAND_COMPTE");
                cboTypeLettre.Items[2].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_RECOMMANDE");
                cboTypeLettre.Items[3].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_RECOMMANDE");
                cboTypeLettre.Items[4].Enabled = Globals.ThisAddIn.Droits.Contains("REALESTATE");
                cboTypeLettre.Items[6].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                cboTypeEnveloppe.Items[2].Enabled = Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF");
            }
            #endregion
        }
        /// <summary>
        /// Opens the user dialog in update mode for the current grid row, passing its old name,
        /// login and password. Cells are read by column name, and the admin cell is cast to bool,
        /// so it must hold a boolean. The list is reloaded afterwards.
        /// </summary>
        private void lstUtilisateurs_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            dlgCreateUser frm = new dlgCreateUser();
            frm.IsUpdate = true;
            frm.OldName = lstUtilisateurs.CurrentRow.Cells["txtNom"].Value.ToString();
            frm.OldZenrevioUser = lstUtilisateurs.CurrentRow.Cells["txtUserZenrevio"].Value.ToString();
            frm.OldZenrevioPwd = lstUtilisateurs.CurrentRow.Cells["txtPwdZenrevio"].Value.ToString();
            frm.txtMailAdmin.Text = Utils.IsNull(Convert.ToString(lstUtilisateurs.CurrentRow.Cells["txtMail"].Value), "");
            frm.chkIsAdmin.Checked = (bool)lstUtilisateurs.CurrentRow.Cells["ChkIsAdmin"].Value;
            _log.Debug("Modification de " + frm.OldName);
            frm.ShowDialog();
            this.RefreshListeUtilisateur();
        }

        #endregion
        #region Méthode pour choix fond de page au verso
        #region Affichage
        /// <summary>
        /// The background position option is shown only when a background other than "Aucun" is
        /// chosen, compared without regard to case.
        /// </summary>
        private void cboFondDePage_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            this.chkFondPageOu.Visible = this.cboFondDePage.Text.ToUpper() != "AUCUN";
        }

        /// <summary>
        /// Lets the user pick one file for the back page and records its full path. On cancel it
        /// returns false and leaves PageToInsertFullName unchanged. Multiselect is switched back on
        /// afterwards.
        /// </summary>
        private bool CherchePage()
        {
            bool Resultat = false;
            dlgFindFile.Multiselect = false;
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                PageToInsertFullName = dlgFindFile.FileName;
                Resultat = true;
            }
            dlgFindFile.Multiselect = true;
            return Resultat;
        }

        private void chkAddPage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised before the state changes, so Checked still holds the old state. Unchecking clears
        /// the page and disables the position combo. Checking needs a file from CherchePage, and a
        /// cancelled pick cancels the change so the box stays unchecked. The warning appears on
        /// every user change, even one that is then cancelled.
        /// </summary>
        private void chkAddPage_CheckStateChanging(object sender, CheckStateChangingEventArgs args)
        {
            if (chkAddPage.Enabled)
            {
                MessageBox.Show("Il est fortement conseiller de prévisualiser votre courrier après avoir changé le paramétrage de l'insertion d'une page au verso !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (chkAddPage.Checked)
                {
                    PageToInsertFullName = "";
                    cboVerso.Enabled = false;
                    lblTitrePageVerso.Text = "Insertion d'une page au verso";
                }
                else
                {
                    if (CherchePage())
                    {
                        cboVerso.Enabled = true;
                        lblTitrePageVerso.Text = "Insertion du fichier «" + System.IO.Path.GetFileName(PageToInsertFullName) + "» au verso";
                    }
                    else
                    {
                        args.Cancel = true;
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Action courrier Signature
        /// <summary>
        /// Both signature combos re-run the option rules, because the identification lock depends
        /// on the chosen action.
        /// </summary>
        private void cboScenarioParDefaut_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            this.AfficheOptionSelonModeEnvoi();
        }
        private void cboTypeSignature_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            this.AfficheOptionSelonModeEnvoi();
        }

        #endregion

        /// <summary>
        /// Méthode pour la sélection du répertoire des circuits personnalisés.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelCircuit_Click(object sender, EventArgs e)
        {
            this.txtCircuitPath.Text = DefinePathFile();
        }

        /// <summary>
        /// Hides the outline of every shape whose name contains "Sign" before exporting, so those
        /// frames are not drawn in the PDF given to the zone dialog. The outlines are not restored
        /// here.
        /// </summary>
        private void btnZoneSignature_Click(object sender, EventArgs e)
        {
            foreach (Word.Shape shp in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
            {
                if (shp.Name.Contains("Sign"))
                {
                    shp.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                }
            }
            // The export runs outside the try, so an export failure leaves this handler without
            // showing the message below.
            string filePathSource = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), "PositionAdresse.pdf");
            Word.Application appWord = Globals.ThisAddIn.Application;
            appWord.ActiveDocument.ExportAsFixedFormat(filePathSource, Word.WdExportFormat.wdExportFormatPDF, false,
                Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportAllDocument, 1, 1,
                Word.WdExportItem.wdExportDocumentContent, false, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                true, true, false, Type.Missing);
            try
            {
                // Unlike btnTestParam_Click, the dialog receives the signature-tab fields. The
                // address box carries the recipient-name code rather than a packed margin zone,
                // and the internal reference starts empty.
                frmZone frm = new frmZone();
                frm.PdfPath = filePathSource;
                frm.chkMethode.Checked = false;
                frm.AfficherMethode = false;
                frm.IsDigiposte = false;
                frm.IsFacture = false;
                frm.IsSignature = true;
                frm.CarnetAdresse = !(string.IsNullOrEmpty(txtCarnetAdresse.Text));
                frm.txtLngMobileSIRET.Text = txtLngMobileSignature.Text;
                frm.txtLngRefGroupe.Text = txtLngGroupeSignature.Text;
                frm.txtLngRefInterne.Text = txtLngRefInterneSignature.Text;
                frm.txtAdresse.Text = txtCodeNomDestinataire.Text;
                frm.txtRegroupement.Text = txtCodeRegroupement.Text;
                frm.txtRefInterne.Text = "";
                frm.txtEmail.Text = txtIdDestEmailSE.Text;
                frm.txtMobileSIRET.Text = this.txtIdDestMobileSE.Text;
                frm.TypeRypture = TypeRupture;
                frm.tbLngChgmtValeur.Text = LngChgmtValeur;
                frm.tbTermeCherche.Text = TermeRecherche;
                frm.tbNbPages.Text = NbPages;
                frm.tbValeurChercheeChgmtValeur.Text = ValeurCherchee;
                frm.tbZoneTerme.Text = ZoneTerme;
                frm.txtCritereRupture.Text = CritereRupture;
                frm.ShowDialog();
                // The PDF is deleted, and every field is copied back whatever closed the dialog.
                System.IO.File.Delete(filePathSource);
                txtCodeRegroupement.Text = frm.txtRegroupement.Text;
                txtCodeNomDestinataire.Text = frm.txtAdresse.Text;
                txtIdDestEmailSE.Text = frm.txtEmail.Text;
                txtIdDestMobileSE.Text = frm.txtMobileSIRET.Text;
                txtLngMobileSignature.Text = frm.txtLngMobileSIRET.Text;
                txtLngGroupeSignature.Text = frm.txtLngRefGroupe.Text;
                txtLngRefInterneSignature.Text = frm.txtLngRefInterne.Text;
                TypeRupture = (frm.cboTypeRupture.SelectedValue as string);
                LngChgmtValeur = frm.tbLngChgmtValeur.Text;
                TermeRecherche = frm.tbTermeCherche.Text;
                NbPages = frm.tbNbPages.Text;
                ValeurCherchee = frm.tbValeurChercheeChgmtValeur.Text;
                ZoneTerme = frm.tbZoneTerme.Text;
                CritereRupture = frm.txtCritereRupture.Text;
            }
            catch (Exception ex)
            {
                // Arrête l'attente si le traitement prend trop de temps
                Globals.ThisAddIn.StopWait(frm);

                MessageBox.Show("Une erreur s'est produite lors de la définition de la zone de recherche : " + ex.Message,
                    "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnImageSignature_Click(object sender, EventArgs e)
        {
            // Only the chosen path is stored; the image itself is not copied anywhere.
            dlgFindImage.Multiselect = false;
            if (dlgFindImage.ShowDialog() == DialogResult.OK)
            {
                txtImageSignature.Text = dlgFindImage.FileName;
            }
        }

        /// <summary>
        /// Cherche le fichier carnet d'adresse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCarnetAdresse_Click(object sender, EventArgs e)
        {
            // Reuses the parameter-file dialog with an Excel filter. btnFindParametre_Click resets
            // the filter and folder before its own use, so this change does not carry over to the
            // import.
            this.dlgFindParametre.DefaultExt = "*.xlsx";
            this.dlgFindParametre.FileName = "*.xlsx";
            this.dlgFindParametre.Filter = "Excel|*.xlsx";
            if (this.dlgFindParametre.ShowDialog() == DialogResult.OK)
            {
                this.txtCarnetAdresse.Text = this.dlgFindParametre.FileName;
            }
        }


        private void btnActualiseOption_Click(object sender, EventArgs e)
        {
            // Signing in again refreshes the services, rights and options from the service. On
            // success Authentification has already redrawn and saved, so only a failure needs the
            // extra redraw here.
            string Resultat = this.Authentification();
            if (Resultat != "")
            {
                MessageBox.Show(Resultat, "Authentification Zenrevio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Affiche();
                this.ActiveParam();
            }
        }

        private void txtSociete_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtCodeExterne_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtMotDePasse_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnAddFondDePage_Click(object sender, EventArgs e)
        {
            // Without a folder, backgrounds go to a FondDePage folder under the parameter path,
            // which is created when missing.
            if (string.IsNullOrEmpty(txtZenrevioBackGroundPagePath.Text))
            {
                txtZenrevioBackGroundPagePath.Text = ThisAddIn._ParamPath + @"\FondDePage";
            }
            if (!Directory.Exists(txtZenrevioBackGroundPagePath.Text))
            {
                Directory.CreateDirectory(txtZenrevioBackGroundPagePath.Text);
            }
            if (dlgFindImage.ShowDialog() == DialogResult.OK)
            {
                string OldFile = dlgFindImage.FileName;
                string NewFile = dlgFindImage.SafeFileName;
                // The chosen image is copied into the folder under its own name, replacing any
                // file with that name. The combo is then reloaded and the new entry selected by
                // its name without the extension; for example, logo.png selects "logo".
                File.Copy(OldFile, txtZenrevioBackGroundPagePath.Text + @"\" + NewFile, true);
                Utils.ChargeComboTelerik(this.txtZenrevioBackGroundPagePath.Text, this.cboFondDePage, _ParametersFile.GetParametre(ParamName.FondDePage, "Aucun"));
                DirectoryInfo di = new DirectoryInfo(txtZenrevioBackGroundPagePath.Text);

                foreach (FileInfo fileBack in di.GetFiles())
                {
                    if (NewFile == fileBack.Name)
                    {
                        cboFondDePage.Text = fileBack.Name.Replace(fileBack.Extension, "");
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer components container, then lets the base form finish disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
