using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OfficeHost;
using Telerik.WinControls.UI;
using Xunit;
using ZALLELOR.Helpers;
using ZALLELOR.MOFDll;
using Tests.DalleTro;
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
        private static Parametres Global => new Parametres("Word");

        private static global::LorveVio.dlgParamEsyCom Ouvre(Onglet onglet)
        {
            var d = new global::LorveVio.dlgParamEsyCom { OngletParametre = onglet };
            d.Show();
            Application.DoEvents();
            return d;
        }

        private static T Champ<T>(object d, string nom) => Word003.Champ<T>(d, nom);

        private static bool Page(global::LorveVio.dlgParamEsyCom d, string page)
            => Champ<RadPageView>(d, "PwvParam").Controls.Contains(Champ<Control>(d, page));

        private static void Clic(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

        private static void Valide(Form zone) => ((Button)zone.Controls.Find("btnValider", true)[0]).PerformClick();

        [Fact]
        public void S_authentifier_montre_le_refus_du_service_de_licence()
        {
            Host host = Word003.Demarre("param-authentification", (g, s) => g.SetParametre(ParamName.IsConnected, "false"));
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Assert.False(Page(d, "PvpUtilisateurs"));
                Assert.False(Champ<Button>(d, "btnSave").Enabled);
                using (var f = new Fenetres())
                {
                    Word003.Appelle(d, "btnAuthentification_Click");
                    Champ<RadTextBox>(d, "txtCodeExterne").Text = "C123";
                    Word003.Appelle(d, "btnAuthentification_Click");
                    Assert.Equal(new[] {
                        "Des information sont manquantes pour vous authentifier !" + Environment.NewLine + " - Code client Zenrevio",
                        "Erreur d'authentification : Vérifier vos identifiants." }, f.Messages);
                }
                Assert.False(Global.GetBooleanParametre(ParamName.IsConnected));
                Assert.True(string.IsNullOrEmpty(((global::LorveVio.BelveVikRubban)host.Ribbons.Single()).co.Login));
                Assert.Equal("S'authentifier", Champ<Button>(d, "btnAuthentification").Text);
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Changer_d_utilisateur_reprend_le_compte_choisi_et_son_mot_de_passe_chiffre()
        {
            Host host = Word003.Demarre("param-utilisateur", (g, s) =>
            {
                g.SetParametre(ParamName.ListeUserName, "Jean Dupont;Marie Curie");
                g.SetParametre(ParamName.ListeUserId, "jdupont;mcurie");
                g.SetParametre(ParamName.ListeUserPwd, "secret;radium", true);
                g.SetParametre(ParamName.ListeIsAdmin, "False;True");
            });
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Word003.Appelle(d, "RefreshCboUser");
                var cbo = Champ<RadDropDownList>(d, "cboUtilisateur");
                cbo.SelectedIndex = 1;
                Assert.Equal("mcurie", Global.GetParametre(ParamName.User));
                Assert.Equal("Marie Curie", Global.GetParametre(ParamName.UserName));
                Assert.Equal("radium", Global.GetParametre(ParamName.Pwd, "", true));
                Assert.NotEqual("radium", Global.GetParametre(ParamName.Pwd));
                Assert.True(Page(d, "PvpUtilisateurs"));

                // Connecté, le bouton « Changer d'utilisateur » déconnecte et rend la saisie.
                Assert.Equal("Changer d'utilisateur", Champ<Button>(d, "btnAuthentification").Text);
                Word003.Appelle(d, "btnAuthentification_Click");
                Assert.False(Global.GetBooleanParametre(ParamName.IsConnected));
                Assert.Equal("", Global.GetParametre(ParamName.User));
                Assert.Equal("S'authentifier", Champ<Button>(d, "btnAuthentification").Text);
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Passer_en_recette_change_d_environnement_puis_revient_en_production()
        {
            Host host = Word003.Demarre("param-environnement");
            var d = Ouvre(Onglet.Courriers);
            var groupe = host.Ribbons.Single().Tabs.SelectMany(t => t.Groups).Single(g => g.Name == "grpZenrevio");
            try
            {
                var case_ = Champ<CheckBox>(d, "chkChangeEnvironnement");
                using (var f = new Fenetres())
                {
                    Clic(case_);
                    Assert.StartsWith("ATTENTION ! Souhaitez-vous réellement passer en environnement de RECETTE", Assert.Single(f.Messages));
                }
                Assert.Equal(EnvironmentWs.RECETTE, EnvironmentHelper.Current);
                Assert.Equal("Courrier Zenrevio (RECETTE)", groupe.Label);
                Assert.Equal("Zenrevio-test", Global.GetParametre(ParamName.User));
                Assert.Equal("jdupont", Global.GetParametre(ParamName.PreviousUser));

                Clic(case_);
                Assert.Equal(EnvironmentWs.PRODUCTION, EnvironmentHelper.Current);
                Assert.Equal("Courrier Zenrevio", groupe.Label);
                Assert.Equal("jdupont", Global.GetParametre(ParamName.User));
                Assert.Equal("secret", Global.GetParametre(ParamName.Pwd, "", true));
                // Les réglages enregistrés à chaque bascule gardent l'adresse des pages de signature.
                Assert.Equal("http://localhost/", EnvironmentHelper.GetBaseUrlEsyCom());
            }
            finally
            {
                EnvironmentHelper.BasculeEnvironement(EnvironmentWs.PRODUCTION);
                d.Close();
                host.Shutdown();
            }
        }

        [Fact]
        public void L_expediteur_les_dossiers_et_les_choix_par_defaut_enregistres_se_relisent()
        {
            Host host = Word003.Demarre("param-enregistrement");
            string dossier = TestEnv.NewFolder("param-a-envoyer");
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Champ<RadTextBox>(d, "txtSociete").Text = "Martin & Fils";
                Champ<RadTextBox>(d, "txtCP").Text = "69002";
                Champ<RadTextBox>(d, "txtVille").Text = "Lyon";
                using (new Fenetres(b => Word003.Fichier(b, dossier)))
                    Word003.Appelle(d, "btnPrepareFilePath_Click");
                Champ<RadDropDownList>(d, "cboTypeLettre").Text = "Economique (J+4)";
                Champ<RadCheckBox>(d, "chkCouleur").Checked = true;
                using (var f = new Fenetres())
                {
                    Word003.Appelle(d, "btnSave_Click");
                    Assert.Empty(f.Messages);
                }
                d.Close();

                d = Ouvre(Onglet.Courriers);
                Assert.Equal("Martin & Fils", Champ<RadTextBox>(d, "txtSociete").Text);
                Assert.Equal("69002", Champ<RadTextBox>(d, "txtCP").Text);
                Assert.Equal(dossier, Champ<RadTextBox>(d, "txtPrepareFilePath").Text);
                Assert.Equal("Economique (J+4)", Champ<RadDropDownList>(d, "cboTypeLettre").Text);
                Assert.True(Champ<RadCheckBox>(d, "chkCouleur").Checked);
                // Le ruban reprend les choix enregistrés.
                Assert.Equal("Economique (J+4)", Word003.Controle<Microsoft.Office.Tools.Ribbon.RibbonComboBox>(host.Ribbons.Single(), "cboTypeLettre").Text);
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Les_zones_de_recherche_reviennent_dans_les_parametres_de_la_signature()
        {
            Host host = Word003.Demarre("param-zones", (g, s) => s.SetParametre(ParamName.RuptureType, "ADRESSE"));
            var d = Ouvre(Onglet.Signature);
            try
            {
                Assert.Equal("Email :", Champ<RadTextBox>(d, "txtIdDestEmailSE").Text);
                using (new Fenetres(z =>
                {
                    var zone = (global::DalleTro.frmZone)z;
                    Assert.True(zone.IsSignature);
                    zone.txtEmail.Text = "Courriel :";
                    Valide(zone);
                }))
                    Word003.Appelle(d, "btnZoneSignature_Click");
                using (new Fenetres(z =>
                {
                    var zone = (global::DalleTro.frmZone)z;
                    Assert.False(zone.IsSignature);
                    zone.txtAdresse.Text = "Zone adresse (10:20:30:40)";
                    Valide(zone);
                }))
                    Word003.Appelle(d, "btnTestParam_Click");
                Assert.Equal("Courriel :", Champ<RadTextBox>(d, "txtIdDestEmailSE").Text);
                Assert.Equal(new[] { "10", "20", "30", "40" }, new[] { "txtPdfMarginLeft", "txtPdfMarginTop", "txtPdfMarginHeight", "txtPdfMarginWidth" }
                    .Select(t => Champ<RadTextBox>(d, t).Text));
                Word003.Appelle(d, "btnSave_Click");
                Assert.Equal("Courriel :", new Parametres(@"Word\Signature").GetParametre(ParamName.CodeEmail));
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void L_image_de_signature_et_le_carnet_d_adresses_choisis_sont_enregistres()
        {
            Host host = Word003.Demarre("param-fichiers");
            string dossier = TestEnv.NewFolder("param-fichiers");
            string image = Path.Combine(dossier, "signature.png");
            string carnet = Path.Combine(dossier, "carnet.xlsx");
            File.WriteAllText(image, "");
            File.WriteAllText(carnet, "Id,Email");
            var d = Ouvre(Onglet.Signature);
            try
            {
                using (new Fenetres(b => Word003.Fichier(b, image)))
                    Word003.Appelle(d, "btnImageSignature_Click");
                using (new Fenetres(b => Word003.Fichier(b, carnet)))
                    Word003.Appelle(d, "btnCarnetAdresse_Click");
                Word003.Appelle(d, "btnSave_Click");
                var signature = new Parametres(@"Word\Signature");
                Assert.Equal(image, signature.GetParametre(ParamName.ImageSignature));
                Assert.Equal(carnet, signature.GetParametre(ParamName.CarnetAdresse));
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Les_circuits_de_signature_personnalises_s_ouvrent_sur_leur_fichier()
        {
            string dossier = TestEnv.NewFolder("param-circuits");
            Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
            File.WriteAllText(Path.Combine(dossier, "Modeles", "CircuitsSignature.xml"),
                "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Agence</NomCircuit></Circuits></NewDataSet>");
            Host host = Word003.Demarre("param-circuits", (g, s) => s.SetParametre(ParamName.DossierScenario, dossier));
            var d = Ouvre(Onglet.Signature);
            try
            {
                ZALLELOR.MOFDll.frmGererCircuits circuits = null;
                using (new Fenetres(c => { circuits = (ZALLELOR.MOFDll.frmGererCircuits)c; c.Close(); }))
                    Word003.Appelle(d, "btnSaisiScenario_Click");
                Assert.True(circuits.IsSignature);
                Assert.Equal("Agence", circuits.xmlData.Tables["Circuits"].Rows[0]["NomCircuit"]);
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Les_parametres_exportes_en_XML_se_reimportent()
        {
            Host host = Word003.Demarre("param-xml");
            string fichier = Path.Combine(TestEnv.NewFolder("param-xml"), "parametres.xml");
            var courrier = new Parametres(@"Word\Courrier");
            courrier.SetParametre(ParamName.NomEnvoi, "Relances");
            var d = Ouvre(Onglet.Courriers);
            try
            {
                using (new Fenetres(b => Word003.Fichier(b, fichier)))
                    Word003.Appelle(d, "btnExport_Click");
                courrier.SetParametre(ParamName.NomEnvoi, "Autre envoi");
                using (var f = new Fenetres(b => Word003.Fichier(b, fichier)))
                {
                    Word003.Appelle(d, "btnFindParametre_Click");
                    Assert.Empty(f.Messages);
                }
                Assert.Equal("Relances", courrier.GetParametre(ParamName.NomEnvoi));
                Assert.Equal("Relances", Champ<RadTextBox>(d, "txtCodeVentilation").Text);
            }
            finally { d.Close(); host.Shutdown(); }
        }

        [Fact]
        public void Un_administrateur_ajoute_ou_modifie_un_utilisateur_et_voit_le_refus_du_service()
        {
            Host host = Word003.Demarre("param-utilisateurs", (g, s) => g.SetParametre(ParamName.IsAdmin, "True"));
            var d = Ouvre(Onglet.Courriers);
            try
            {
                Assert.True(Page(d, "PvpUtilisateurs"));
                using (var f = new Fenetres(c =>
                {
                    var u = (global::LorveVio.dlgCreateUser)c;
                    Word003.Appelle(u, "btnSave_Click");
                    u.txtNom.Text = "Marie Curie";
                    u.txtZenrevioUser.Text = "mcurie";
                    u.txtZenrevioPwd.Text = "radium";
                    Word003.Appelle(u, "btnSave_Click");
                    u.Close();
                }))
                {
                    Word003.Appelle(d, "btnAddUser_Click");
                    Assert.Equal(2, f.Messages.Count);
                    Assert.Equal("Toutes les zones marquées d'une * sont obligatoires!", f.Messages[0]);
                    Assert.StartsWith("Erreur : Le service de licence refuse la demande", f.Messages[1]);
                }

                var modif = new global::LorveVio.dlgCreateUser { IsUpdate = true, OldName = "Marie Curie", OldZenrevioUser = "mcurie", OldZenrevioPwd = "radium" };
                modif.Show();
                Application.DoEvents();
                Assert.Equal("mcurie", modif.txtZenrevioUser.Text);
                Assert.False(modif.txtZenrevioPwd.Enabled);
                modif.txtNom.Text = "Marie Sklodowska-Curie";
                using (var f = new Fenetres())
                {
                    Word003.Appelle(modif, "btnSave_Click");
                    Assert.StartsWith("Erreur : Le service de licence refuse la demande", Assert.Single(f.Messages));
                }
                // Refusée, la modification laisse la fenêtre ouverte pour la corriger.
                Assert.True(modif.Visible);
                modif.Close();
            }
            finally { d.Close(); host.Shutdown(); }
        }
    }
}
