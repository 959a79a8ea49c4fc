using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace Tests.Shared
{
    /// <summary>The shared windows driven as the add-ins open them, on the web-service stand-in's records.</summary>
    public class FormulairesPartagesTests
    {
        public FormulairesPartagesTests() { Doublures.Prepare(); }

        static Authentification Compte(string utilisateur)
        {
            return new Authentification { Login = "client-test", Password = "secret", UserName = utilisateur };
        }

        static ParametresEnvoi Courrier(string nomEnvoi)
        {
            return new ParametresEnvoi
            {
                AttachedFiles = new[] { new EsycomFile { FileName = "facture-001.pdf", FileData = File.ReadAllBytes(Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("courrier"), "facture-001.pdf"), new[] { "20;20;Courrier de test" })) } },
                Destinataire = new DestinataireCourrier { DestAdrsLine1 = "M. Jean DUPONT", DestCP = "75011", DestCity = "PARIS" },
                CodeVentilation = nomEnvoi,
                RefInterne = "F001"
            };
        }

        [Fact]
        public void Le_suivi_des_envois_montre_le_courrier_enregistre_par_le_service()
        {
            using (var ts = ToolsService.Create())
            {
                Assert.DoesNotContain("Erreur", ts.EnvoiCourrierSansRetourFichierV3(Compte("Paul"), Courrier("Relances mars"), null).Message);
                ts.EnvoiCourrierSansRetourFichierV3(Compte("Marie"), Courrier("Relances mars"), null);
                ts.EnvoiCourrierSansRetourFichierV3(new Authentification { Login = "autre-compte", UserName = "Paul" }, Courrier("Relances mars"), null);
            }

            string[] lignes = null;
            using (var f = new frmEnvois())
            {
                f.Shown += (s, e) =>
                {
                    lignes = Dialogues.Lignes(f, "grdEnvois");
                    f.Close();
                };
                f.OuvreRecherche(new[] { "Paul", "Marie" }, new[] { "1", "2" }, TestEnv.NewFolder("envoyes"), "client-test", "secret", "relances", "Paul");
            }

            var ligne = Assert.Single(lignes).Split('|');
            Assert.Equal("Paul", ligne[1]);
            Assert.Equal("Relances mars", ligne[2]);
            Assert.Equal("M. Jean DUPONT 75011 PARIS", ligne[3]);
            Assert.Equal("F001", ligne[4]);
            Assert.Equal("facture-001.pdf", ligne[5]);
            Assert.StartsWith("Courrier pris en compte (1 page(s))", ligne[6]);
        }

        [Fact]
        public void Les_circuits_saisis_sont_enregistres_et_relus_comme_les_complements_les_lisent()
        {
            string fichier = Path.Combine(TestEnv.NewFolder("circuits"), "Modeles", "circuits.xml");
            using (var f = new frmGererCircuits { xmlPath = fichier, xmlData = new DataSet(), IsSignature = false })
            {
                f.InitialiseGrille();
                f.Show();
                Application.DoEvents();
                Prive.Champ<TextBox>(f, "txtNomCircuit").Text = "Direction";
                Dialogues.Clique(f, "btnNouveau");
                Dialogues.Clique(f, "btnAjouterEtape");
                Dialogues.Clique(f, "btnAjouterEtape");
                var etapes = Prive.Champ<DataGridView>(f, "grdEtapes");
                Application.DoEvents();
                Assert.Equal(2, etapes.Rows.Count);
                etapes.Rows[0].Cells["Validateur"].Value = "Anne Martin";
                etapes.Rows[0].Cells["MailValidateur"].Value = "anne@exemple.fr";
                etapes.Rows[1].Cells["Type"].Value = "Pour information";
                etapes.Rows[1].Cells["AlerteMailValidateur"].Value = "True";
                Dialogues.Clique(f, "btnEnregistrer");
                f.Close();
            }

            // Read back as ThisAddIn.InitialiseCircuitData and SelectionneCircuit read it.
            var ds = new DataSet();
            ds.ReadXml(fichier);
            DataRow circuit = ds.Tables["Circuits"].Rows.Cast<DataRow>().Single();
            Assert.Equal("Direction", circuit.ItemArray[1].ToString());
            var lues = ds.Tables["Etapes"].Rows.Cast<DataRow>().Where(e => (string)e["CircuitId"] == (string)circuit["guid"])
                         .OrderBy(e => int.Parse((string)e["Numero"])).ToArray();
            Assert.Equal(2, lues.Length);
            Assert.Equal("anne@exemple.fr", (string)lues[0]["MailValidateur"]);
            Assert.Equal("pour validation", ((string)lues[0]["Type"]).ToLower());
            Assert.Equal("false", ((string)lues[0]["AlerteSMSValidateur"]).ToLower());
            Assert.Equal("0", (string)lues[0]["DelaiRelanceValidateur"]);
            Assert.Equal("", (string)lues[0]["MobileValidateur"]);
            Assert.Equal("pour information", ((string)lues[1]["Type"]).ToLower());
            Assert.Equal("true", ((string)lues[1]["AlerteMailValidateur"]).ToLower());
        }

        [Fact]
        public void Un_circuit_de_signature_et_ses_etapes_sont_supprimes_ensemble()
        {
            string fichier = Path.Combine(TestEnv.NewFolder("signature"), "Modeles", "CircuitsSignature.xml");
            using (var f = new frmGererCircuits { xmlPath = fichier, xmlData = new DataSet(), IsSignature = true })
            {
                f.InitialiseGrille();
                f.Show();
                Application.DoEvents();
                foreach (string nom in new[] { "Contrats", "Avenants" })
                {
                    Prive.Champ<TextBox>(f, "txtNomCircuit").Text = nom;
                    Dialogues.Clique(f, "btnNouveau");
                    Dialogues.Clique(f, "btnAjouterEtape");
                }
                Dialogues.Clique(f, "btnEnregistrer");

                var ds = new DataSet();
                ds.ReadXml(fichier);
                DataRow etape = ds.Tables["EtapesSignature"].Rows[1];
                Assert.Equal(ds.Tables["Circuits"].Rows[1]["guid"], etape["CircuitId"]);
                Assert.Equal("envoyer pour signature", ((string)etape["Action"]).ToLower());
                Assert.Equal("Définir par les zones de recherche", (string)etape["Destinataire"]);
                Assert.Equal("", (string)etape["MailSujet"]);

                Dialogues.Clique(f, "btnSupprimer");
                f.Close();
            }

            var relu = new DataSet();
            relu.ReadXml(fichier);
            Assert.Equal("Contrats", relu.Tables["Circuits"].Rows.Cast<DataRow>().Single()["NomCircuit"]);
            Assert.Single(relu.Tables["EtapesSignature"].Rows);
        }

        [Fact]
        public void Le_validateur_valide_l_etape_qui_l_attend_puis_le_suivant_refuse()
        {
            var etapes = new[]
            {
                new ScenarioContralia { Designation = "Direction", Ordre = 1, TypeSignature = "Pour validation", Destinataire = new DestinataireCourrier { DestNom = "Anne", DestEmail = "anne@exemple.fr" } },
                new ScenarioContralia { Designation = "Direction", Ordre = 2, TypeSignature = "Pour information", Destinataire = new DestinataireCourrier { DestNom = "Luc", DestEmail = "luc@exemple.fr" } },
                new ScenarioContralia { Designation = "Direction", Ordre = 3, TypeSignature = "Pour validation", Destinataire = new DestinataireCourrier { DestNom = "Paul", DestEmail = "paul@exemple.fr" } }
            };
            using (var ts = ToolsService.Create())
            {
                Assert.DoesNotContain("Erreur", ts.LanceCircuit(Compte("Marie"), etapes, Courrier("Relances"), "facture-001.pdf", "Relances").Message);
            }

            using (var f = new frmValiderCircuit { Validateur = "paul@exemple.fr" })
            {
                f.co.Login = "client-test";
                f.Show();
                Application.DoEvents();
                Assert.Equal(0, Prive.Champ<DataGridView>(f, "grdCircuits").Rows.Count);
                f.Close();
            }
            using (var f = new frmValiderCircuit { Validateur = "Anne@Exemple.fr" })
            {
                f.co.Login = "client-test";
                f.Show();
                Application.DoEvents();
                Assert.Equal(1, Prive.Champ<DataGridView>(f, "grdCircuits").Rows.Count);
                Dialogues.Clique(f, "btnValider");
                Assert.StartsWith("Étape 1 validée par Anne@Exemple.fr, en attente de paul@exemple.fr (étape 3)", Prive.Champ<Label>(f, "lblResultat").Text);
                Assert.Equal(0, Prive.Champ<DataGridView>(f, "grdCircuits").Rows.Count);
                f.Close();
            }
            using (var f = new frmValiderCircuit { Validateur = "paul@exemple.fr" })
            {
                f.co.Login = "client-test";
                f.Show();
                Application.DoEvents();
                Dialogues.Clique(f, "btnRefuser");
                Assert.StartsWith("Étape 3 refusée par paul@exemple.fr, circuit refusé", Prive.Champ<Label>(f, "lblResultat").Text);
                f.Close();
            }
            using (var f = new frmSuiviCircuit())
            {
                f.co.Login = "client-test";
                f.Show();
                Application.DoEvents();
                string[] ligne = Dialogues.Lignes(f, "grdCircuits")[0].Split('|');
                Assert.Equal("", ligne[5]);
                Assert.StartsWith("Étape 3 refusée", ligne[6]);
                f.Close();
            }
        }
    }
}
