/*
 * Drives the Word add-in's settings window and its user window by calling their private event
 * handlers directly, while a Dialogues instance answers and records every message box or picker
 * they open. Each test starts the add-in with Contrat.Demarre under its own name, opens the
 * settings window on one tab with Ouvre, acts on its controls, then checks the stored settings
 * through new Parametres instances and the form's fields. The licence service refuses every call,
 * so each test expects a refusal message after the step that reaches it. Every test closes the
 * window before disposing the add-in, in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using ZALLELOR.Helpers;
using ZALLELOR.MOFDll;
using Onglet = LorveVio.ThisAddIn.ParametersType;

namespace Tests.LorveVio
{
    /// <summary>
    /// La fenêtre des paramètres du complément Word (dlgParamEsyCom) et celle des utilisateurs
    /// (dlgCreateUser), menées par leurs gestionnaires. Le service de licence refuse toujours : ce
    /// qui suit l'authentification part de l'état qu'une authentification réussie enregistre.
    /// </summary>
    public class ParametresTests
    {
        /// <summary>
        /// Each read builds a new Parametres on "Word", so no instance is shared between
        /// assertions.
        /// </summary>
        private static Parametres Global => new Parametres("Word");

        /// <summary>
        /// Opens the settings window on a given tab and returns it shown, for the test to drive.
        /// </summary>
        private static global::LorveVio.dlgParamEsyCom Ouvre(Onglet onglet)
        {
            // The tab goes in the initializer, so it is already set when Show first displays the
            // form.
            var d = new global::LorveVio.dlgParamEsyCom { OngletParametre = onglet };
            d.Show();
            // Runs the window messages queued by Show, so the form has finished loading before the
            // test reads its controls.
            Application.DoEvents();
            return d;
        }

        /// <summary>
        /// True when the named page is currently one of the page view's controls; a page taken out
        /// of the view is not found there.
        /// </summary>
        private static bool Page(global::LorveVio.dlgParamEsyCom d, string page)
            => Prive.Champ<RadPageView>(d, "PwvParam").Controls.Contains(Prive.Champ<Control>(d, page));

        /// <summary>Un gestionnaire de la fenêtre, appelé comme son contrôle l'appelle.</summary>
        private static void Declenche(Form f, string gestionnaire) => Prive.Appelle(f, gestionnaire, null, EventArgs.Empty);

        /// <summary>
        /// The settings hold IsConnected as "false", so the window opens disconnected: the users
        /// page is absent and saving is disabled.
        /// </summary>
        [Fact]
        public void S_authentifier_montre_le_refus_du_service_de_licence()
        {
            var word = Contrat.Demarre("param-authentification", (g, s) => g.SetParametre(ParamName.IsConnected, "false"));
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Assert.False(Page(d, "PvpUtilisateurs"));
                Assert.False(Prive.Champ<Button>(d, "btnSave").Enabled);
                using (var f = new Dialogues())
                {
                    // The first click has an empty client code and gets the missing-information
                    // message; the second, with "C123", gets the refusal instead. The two texts
                    // must arrive in that order.
                    Declenche(d, "btnAuthentification_Click");
                    Prive.Champ<RadTextBox>(d, "txtCodeExterne").Text = "C123";
                    Declenche(d, "btnAuthentification_Click");
                    Assert.Equal(new[] {
                        "Des information sont manquantes pour vous authentifier !" + Environment.NewLine + " - Code client Zenrevio",
                        "Erreur d'authentification : Vérifier vos identifiants." }, f.Messages);
                }
                // The refusal leaves the disconnected state unchanged: no connection flag, no
                // ribbon login, and the button still offers to authenticate.
                Assert.False(Global.GetBooleanParametre(ParamName.IsConnected));
                Assert.True(string.IsNullOrEmpty(word.Ruban.co.Login));
                Assert.Equal("S'authentifier", Prive.Champ<Button>(d, "btnAuthentification").Text);
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Changer_d_utilisateur_reprend_le_compte_choisi_et_son_mot_de_passe_chiffre()
        {
            var word = Contrat.Demarre("param-utilisateur", (g, s) =>
            {
                // The four lists are parallel and split on ";": entry i of each list describes the
                // same user.
                g.SetParametre(ParamName.ListeUserName, "Jean Dupont;Marie Curie");
                g.SetParametre(ParamName.ListeUserId, "jdupont;mcurie");
                // The third argument true stores the passwords in their encrypted form, as the
                // add-in keeps them.
                g.SetParametre(ParamName.ListeUserPwd, "secret;radium", true);
                g.SetParametre(ParamName.ListeIsAdmin, "False;True");
            });
            var d = Ouvre(Onglet.Courriers);
            try
            {
                // Fills the drop-down from the stored lists; selecting an index before this call
                // would find no items.
                Prive.Appelle(d, "RefreshCboUser");
                var cbo = Prive.Champ<RadDropDownList>(d, "cboUtilisateur");
                // Selecting index 1 picks the second entry of every list, that is "Marie Curie",
                // "mcurie", "radium" and "True", and the selection handler writes them to the
                // current user's settings.
                cbo.SelectedIndex = 1;
                Assert.Equal("mcurie", Global.GetParametre(ParamName.User));
                Assert.Equal("Marie Curie", Global.GetParametre(ParamName.UserName));
                // Read with decryption the password is "radium"; read raw it differs, which shows
                // it was stored encrypted.
                Assert.Equal("radium", Global.GetParametre(ParamName.Pwd, "", true));
                Assert.NotEqual("radium", Global.GetParametre(ParamName.Pwd));
                Assert.True(Page(d, "PvpUtilisateurs"));

                // Connecté, le bouton « Changer d'utilisateur » déconnecte et rend la saisie.
                Assert.Equal("Changer d'utilisateur", Prive.Champ<Button>(d, "btnAuthentification").Text);
                // When connected, the same handler disconnects: it clears User and sets the button
                // back to "S'authentifier".
                Declenche(d, "btnAuthentification_Click");
                Assert.False(Global.GetBooleanParametre(ParamName.IsConnected));
                Assert.Equal("", Global.GetParametre(ParamName.User));
                Assert.Equal("S'authentifier", Prive.Champ<Button>(d, "btnAuthentification").Text);
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Passer_en_recette_change_d_environnement_puis_revient_en_production()
        {
            var word = Contrat.Demarre("param-environnement");
            var d = Ouvre(Onglet.Courriers);
            // Kept before the switch, so the test can read the group's label after each change of
            // environment.
            var groupe = word.Groupe("grpZenrevio");
            try
            {
                var case_ = Prive.Champ<CheckBox>(d, "chkChangeEnvironnement");
                using (var f = new Dialogues())
                {
                    // Runs the check box's click path, which toggles it and runs its handlers, as
                    // a real click does. Dialogues answers the confirmation with its first button,
                    // Yes.
                    Prive.Appelle(case_, "OnClick", EventArgs.Empty);
                    Assert.Equal(2, f.Messages.Count);
                    Assert.StartsWith("ATTENTION ! Souhaitez-vous réellement passer en environnement de RECETTE", f.Messages[0]);
                    // Le service de licence refuse la reconnexion, et l'utilisateur en est averti.
                    Assert.StartsWith("Erreur d'authentification", f.Messages[1]);
                }
                // EnvironmentHelper.Current is static, so the switch is seen by every later reader
                // in the process.
                Assert.Equal(EnvironmentWs.RECETTE, EnvironmentHelper.Current);
                Assert.Equal("Courrier Zenrevio (RECETTE)", groupe.Label);
                // The test account replaces the user, and the production user is kept in
                // PreviousUser so that switching back can restore it.
                Assert.Equal("Zenrevio-test", Global.GetParametre(ParamName.User));
                Assert.Equal("jdupont", Global.GetParametre(ParamName.PreviousUser));

                // Going back to production asks for no confirmation; only the reconnection refusal
                // appears.
                using (var f = new Dialogues())
                {
                    Prive.Appelle(case_, "OnClick", EventArgs.Empty);
                    Assert.StartsWith("Erreur d'authentification", Assert.Single(f.Messages));
                }
                Assert.Equal(EnvironmentWs.PRODUCTION, EnvironmentHelper.Current);
                Assert.Equal("Courrier Zenrevio", groupe.Label);
                // The user and the decrypted password come back from the saved production account.
                Assert.Equal("jdupont", Global.GetParametre(ParamName.User));
                Assert.Equal("secret", Global.GetParametre(ParamName.Pwd, "", true));
                // Les réglages enregistrés à chaque bascule gardent l'adresse des pages de signature.
                Assert.Equal("http://localhost/", EnvironmentHelper.GetBaseUrlEsyCom());
            }
            finally
            {
                // Puts production back even when an assertion failed, since the static environment
                // would otherwise carry over into the next tests.
                EnvironmentHelper.BasculeEnvironement(EnvironmentWs.PRODUCTION);
                d.Close();
                word.Dispose();
            }
        }

        [Fact]
        public void L_expediteur_les_dossiers_et_les_choix_par_defaut_enregistres_se_relisent()
        {
            var word = Contrat.Demarre("param-enregistrement");
            // A folder created for this test, chosen below through the folder picker.
            string dossier = TestEnv.NewFolder("param-a-envoyer");
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Prive.Champ<RadTextBox>(d, "txtSociete").Text = "Martin & Fils";
                Prive.Champ<RadTextBox>(d, "txtCP").Text = "69002";
                Prive.Champ<RadTextBox>(d, "txtVille").Text = "Lyon";
                // Choisit sets the folder picker's path and closes it with OK, the same result as
                // a user choosing the folder.
                using (new Dialogues { Formulaire = b => Dialogues.Choisit(b, dossier) })
                    Declenche(d, "btnPrepareFilePath_Click");
                Prive.Champ<RadDropDownList>(d, "cboTypeLettre").Text = "Economique (J+4)";
                Prive.Champ<RadCheckBox>(d, "chkCouleur").Checked = true;
                using (var f = new Dialogues())
                {
                    // A complete save shows no message box.
                    Declenche(d, "btnSave_Click");
                    Assert.Empty(f.Messages);
                }
                // Closing the window and opening a new one shows that the values below come from
                // the stored settings, not from the old form's fields.
                d.Close();

                d = Ouvre(Onglet.Courriers);
                Assert.Equal("Martin & Fils", Prive.Champ<RadTextBox>(d, "txtSociete").Text);
                Assert.Equal("69002", Prive.Champ<RadTextBox>(d, "txtCP").Text);
                Assert.Equal(dossier, Prive.Champ<RadTextBox>(d, "txtPrepareFilePath").Text);
                Assert.Equal("Economique (J+4)", Prive.Champ<RadDropDownList>(d, "cboTypeLettre").Text);
                Assert.True(Prive.Champ<RadCheckBox>(d, "chkCouleur").Checked);
                // Le ruban reprend les choix enregistrés.
                Assert.Equal("Economique (J+4)", word.Controle<Microsoft.Office.Tools.Ribbon.RibbonComboBox>("cboTypeLettre").Text);
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Les_zones_de_recherche_reviennent_dans_les_parametres_de_la_signature()
        {
            // A second setting holds RuptureType "ADRESSE" before the window opens.
            var word = Contrat.Demarre("param-zones", (g, s) => s.SetParametre(ParamName.RuptureType, "ADRESSE"));
            var d = Ouvre(Onglet.Signature);
            try
            {
                // The field starts with the stored e-mail marker, replaced below through the zone
                // window.
                Assert.Equal("Email :", Prive.Champ<RadTextBox>(d, "txtIdDestEmailSE").Text);
                using (new Dialogues { Formulaire = z =>
                {
                    // The signature button opens the zone window in signature mode; it confirms
                    // the new e-mail marker with its own Valider button.
                    var zone = (global::DalleTro.frmZone)z;
                    Assert.True(zone.IsSignature);
                    zone.txtEmail.Text = "Courriel :";
                    Dialogues.Clique(zone, "btnValider");
                } })
                    Declenche(d, "btnZoneSignature_Click");
                using (new Dialogues { Formulaire = z =>
                {
                    // The test button opens the same window outside signature mode, for the
                    // address zone instead.
                    var zone = (global::DalleTro.frmZone)z;
                    Assert.False(zone.IsSignature);
                    zone.txtAdresse.Text = "Zone adresse (10:20:30:40)";
                    Dialogues.Clique(zone, "btnValider");
                } })
                    Declenche(d, "btnTestParam_Click");
                Assert.Equal("Courriel :", Prive.Champ<RadTextBox>(d, "txtIdDestEmailSE").Text);
                // The zone text "(10:20:30:40)" is split into four values that land, in order, in
                // the left, top, height and width margin fields.
                Assert.Equal(new[] { "10", "20", "30", "40" }, new[] { "txtPdfMarginLeft", "txtPdfMarginTop", "txtPdfMarginHeight", "txtPdfMarginWidth" }
                    .Select(t => Prive.Champ<RadTextBox>(d, t).Text));
                Declenche(d, "btnSave_Click");
                // After saving, the marker is stored under the Word\Signature settings as
                // CodeEmail.
                Assert.Equal("Courriel :", new Parametres(@"Word\Signature").GetParametre(ParamName.CodeEmail));
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void L_image_de_signature_et_le_carnet_d_adresses_choisis_sont_enregistres()
        {
            var word = Contrat.Demarre("param-fichiers");
            string dossier = TestEnv.NewFolder("param-fichiers");
            string image = Path.Combine(dossier, "signature.png");
            string carnet = Path.Combine(dossier, "carnet.xlsx");
            // The files are created so that the paths chosen in the pickers point to real files.
            File.WriteAllText(image, "");
            File.WriteAllText(carnet, "Id,Email");
            var d = Ouvre(Onglet.Signature);
            try
            {
                // Each picker gets its path from Choisit; the save below stores both paths under
                // Word\Signature.
                using (new Dialogues { Formulaire = b => Dialogues.Choisit(b, image) })
                    Declenche(d, "btnImageSignature_Click");
                using (new Dialogues { Formulaire = b => Dialogues.Choisit(b, carnet) })
                    Declenche(d, "btnCarnetAdresse_Click");
                Declenche(d, "btnSave_Click");
                var signature = new Parametres(@"Word\Signature");
                Assert.Equal(image, signature.GetParametre(ParamName.ImageSignature));
                Assert.Equal(carnet, signature.GetParametre(ParamName.CarnetAdresse));
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Les_circuits_de_signature_personnalises_s_ouvrent_sur_leur_fichier()
        {
            string dossier = TestEnv.NewFolder("param-circuits");
            Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
            // A circuits file with one circuit, "Agence", in the Modeles folder that
            // DossierScenario points to.
            File.WriteAllText(Path.Combine(dossier, "Modeles", "CircuitsSignature.xml"),
                "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Agence</NomCircuit></Circuits></NewDataSet>");
            var word = Contrat.Demarre("param-circuits", (g, s) => s.SetParametre(ParamName.DossierScenario, dossier));
            var d = Ouvre(Onglet.Signature);
            try
            {
                ZALLELOR.MOFDll.frmGererCircuits circuits = null;
                // The circuits window is kept for the assertions, then closed so the handler can
                // return; its loaded data can still be read afterwards.
                using (new Dialogues { Formulaire = c => { circuits = (ZALLELOR.MOFDll.frmGererCircuits)c; c.Close(); } })
                    Declenche(d, "btnSaisiScenario_Click");
                Assert.True(circuits.IsSignature);
                Assert.Equal("Agence", circuits.xmlData.Tables["Circuits"].Rows[0]["NomCircuit"]);
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Les_parametres_exportes_en_XML_se_reimportent()
        {
            var word = Contrat.Demarre("param-xml");
            // The export and the import below use this same path.
            string fichier = Path.Combine(TestEnv.NewFolder("param-xml"), "parametres.xml");
            var courrier = new Parametres(@"Word\Courrier");
            var general = new Parametres("Word");
            // One value in each of the two settings keys, to check that export and import cover
            // both.
            courrier.SetParametre(ParamName.NomEnvoi, "Relances");
            general.SetParametre(ParamName.ExpVille, "Lyon");
            var d = Ouvre(Onglet.Courriers);
            try
            {
                using (new Dialogues { Formulaire = b => Dialogues.Choisit(b, fichier) })
                    Declenche(d, "btnExport_Click");
                // Both values change after the export, so only a successful import can bring the
                // earlier ones back.
                courrier.SetParametre(ParamName.NomEnvoi, "Autre envoi");
                general.SetParametre(ParamName.ExpVille, "Paris");
                using (var f = new Dialogues { Formulaire = b => Dialogues.Choisit(b, fichier) })
                {
                    // The import shows no message box when the file is read without error.
                    Declenche(d, "btnFindParametre_Click");
                    Assert.Empty(f.Messages);
                }
                Assert.Equal("Relances", courrier.GetParametre(ParamName.NomEnvoi));
                // The imported values also reach the open form: NomEnvoi shows in
                // txtCodeVentilation and the city in txtVille.
                Assert.Equal("Relances", Prive.Champ<RadTextBox>(d, "txtCodeVentilation").Text);
                Assert.Equal("Lyon", general.GetParametre(ParamName.ExpVille));
                Assert.Equal("Lyon", Prive.Champ<RadTextBox>(d, "txtVille").Text);
            }
            finally { d.Close(); word.Dispose(); }
        }

        [Fact]
        public void Un_administrateur_ajoute_ou_modifie_un_utilisateur_et_voit_le_refus_du_service()
        {
            // With IsAdmin set, the users page is part of the window.
            var word = Contrat.Demarre("param-utilisateurs", (g, s) => g.SetParametre(ParamName.IsAdmin, "True"));
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Assert.True(Page(d, "PvpUtilisateurs"));
                using (var f = new Dialogues { Formulaire = c =>
                {
                    var u = (global::LorveVio.dlgCreateUser)c;
                    // Saving the empty form shows the required-fields message first; after the
                    // three fields are filled, the second save reaches the licence service and
                    // gets its refusal.
                    Declenche(u, "btnSave_Click");
                    u.txtNom.Text = "Marie Curie";
                    u.txtZenrevioUser.Text = "mcurie";
                    u.txtZenrevioPwd.Text = "radium";
                    Declenche(u, "btnSave_Click");
                    // The window is closed here so that btnAddUser_Click can return.
                    u.Close();
                } })
                {
                    Declenche(d, "btnAddUser_Click");
                    // Two message boxes, in order: the missing fields, then the refusal.
                    Assert.Equal(2, f.Messages.Count);
                    Assert.Equal("Toutes les zones marquées d'une * sont obligatoires!", f.Messages[0]);
                    Assert.StartsWith("Erreur : Le service de licence refuse la demande", f.Messages[1]);
                }

                // In update mode the window fills its fields from the old values and disables the
                // password field.
                var modif = new global::LorveVio.dlgCreateUser { IsUpdate = true, OldName = "Marie Curie", OldZenrevioUser = "mcurie", OldZenrevioPwd = "radium" };
                modif.Show();
                Application.DoEvents();
                Assert.Equal("mcurie", modif.txtZenrevioUser.Text);
                Assert.False(modif.txtZenrevioPwd.Enabled);
                modif.txtNom.Text = "Marie Sklodowska-Curie";
                using (var f = new Dialogues())
                {
                    Declenche(modif, "btnSave_Click");
                    // Renaming the user also goes to the licence service and gets one refusal.
                    Assert.StartsWith("Erreur : Le service de licence refuse la demande", Assert.Single(f.Messages));
                }
                // Refusée, la modification laisse la fenêtre ouverte pour la corriger.
                Assert.True(modif.Visible);
                // Closed by hand, since the refused save left the window open.
                modif.Close();
            }
            finally { d.Close(); word.Dispose(); }
        }
    }
}
