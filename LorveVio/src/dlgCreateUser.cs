/*
 * Dialog that collects a user's name, admin email, service login, service password and admin flag,
 * and sends them to the licence web service either as a new user or as a change to an existing
 * one. The caller chooses the mode by setting IsUpdate and, for an update, the three Old fields
 * before the form loads. The load handler copies those values into the text boxes and locks login
 * and password. On save, the handler validates the fields, builds the user record and calls the
 * service, then shows its reply. It closes the form only when the reply holds no error marker.
 */
namespace LorveVio
{
    using ZALLELOR.WebServicesWrapper.LicenceService;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using log4net;

    public partial class dlgCreateUser : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(dlgCreateUser));
        /// <summary>
        /// Selects the update path in both the load and save handlers, so it must be set before the
        /// form is shown, because the load handler reads it once.
        /// </summary>
        public bool IsUpdate = false;
        private IContainer components;
        public RadTextBox txtNom;
        public RadTextBox txtZenrevioUser;
        public RadTextBox txtZenrevioPwd;
        public RadCheckBox chkIsAdmin;
        private Button btnSave;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        public RadTextBox txtMailAdmin;
        private RadPanel radPanel1;
        private RadPanel radPanel2;
        private RadPanel radPanel3;
        private RadPanel radPanel4;

        /// <summary>
        /// Values of the user being edited; they prefill the fields on load and are sent as the
        /// first record passed to ModifieUtilisateur, next to the new one.
        /// </summary>
        public string OldZenrevioUser = "";
        public string OldZenrevioPwd = "";
        public string OldName = "";

        public dlgCreateUser()
        {
            this.InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Name, login and password are required; the admin email may stay empty.
            if (string.IsNullOrEmpty(this.txtNom.Text) || (string.IsNullOrEmpty(this.txtZenrevioUser.Text) || string.IsNullOrEmpty(this.txtZenrevioPwd.Text)))
            {
                MessageBox.Show("Toutes les zones marquées d'une * sont obligatoires!", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Both the responsible login and the added-by field take the same configured User
            // parameter, read with an empty default.
            var user = new Utilisateurs
            {
                LoginResponsable = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.User, "", false),
                AjouterPar = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.User, "", false),
                IsAdmin = chkIsAdmin.Checked,
                Nom = this.txtNom.Text,
                MailAdmin = this.txtMailAdmin.Text,
                ServiceLogin = this.txtZenrevioUser.Text,
                ServicePwd = this.txtZenrevioPwd.Text,
                Service = "Zenrevio"
            };

            using (LicenceService ws = LicenceService.Create())
            {
                var result = "";
                if (this.IsUpdate)
                {
                    var userOLD = new Utilisateurs
                    {
                        ServiceLogin = OldZenrevioUser,
                        ServicePwd = OldZenrevioPwd,
                        Nom = OldName
                    };                    
                    _log.Debug("Appel WS pour modification de " + OldName);
                    result = ws.ModifieUtilisateur(userOLD, user);
                    // The service reports failure inside its text reply; any occurrence of erreur
                    // in any letter case counts as an error, and returning here leaves the dialog
                    // open with the entered values.
                    if (result.ToLower().Contains("erreur"))
                    {
                        MessageBox.Show(result, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        _log.Error("Erreur lors de la modification de " + OldName + " " + result);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(result, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    _log.Debug("Appel WS pour creation de " + user.Nom);
                    // The returned record replaces the local one, so the error check and the log
                    // line below read the service's ResultatEnregistrement and its Nom.
                    user = ws.AjouteNewUtilisateur(user);
                    if (user.ResultatEnregistrement.ToLower().Contains("erreur"))
                    {
                        MessageBox.Show(user.ResultatEnregistrement, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        _log.Error("Erreur lors de la création de " + user.Nom + " " + user.ResultatEnregistrement);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("L'utilisateur a été créé et activé." + Environment.NewLine + "Merci d'avoir choisi Zenrevio Office.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }          
            // Reached only when neither branch returned on an error reply.
            this.Close();
        }


        private void dlgCreateUser_Load(object sender, EventArgs e)
        {
          if (this.IsUpdate)
            {
                this.txtZenrevioUser.Text = this.OldZenrevioUser;
                this.txtZenrevioPwd.Text = this.OldZenrevioPwd;
                this.txtNom.Text = this.OldName;
                // Login and password are read-only in update mode, so save sends the old values
                // again as the new login and password.
                this.txtZenrevioUser.Enabled = false;
                this.txtZenrevioPwd.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
