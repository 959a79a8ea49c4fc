/*
 * Drives the circuit management form inside the test process the way the add-ins open it. The
 * caller supplies the XML file path, an empty DataSet and the signature flag, calls
 * InitialiseGrille, then shows the form. Private text boxes and grids are reached through
 * Prive.Champ, buttons are triggered by name through Dialogues.Clique, and Application.DoEvents
 * lets the form handle pending messages. Each test then reloads the written XML into a fresh
 * DataSet and checks the circuits, their steps and the defaults the form filled in.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.Shared
{
    /// <summary>The shared circuit window driven as the add-ins open it.</summary>
    public class FormulairesPartagesTests
    {
        public FormulairesPartagesTests() { Doublures.Prepare(); }

        [Fact]
        public void Les_circuits_saisis_sont_enregistres_et_relus_comme_les_complements_les_lisent()
        {
            // The test does not create the Modeles folder, so ReadXml below fails unless the save
            // creates it.
            string fichier = Path.Combine(TestEnv.NewFolder("circuits"), "Modeles", "circuits.xml");
            using (var f = new frmGererCircuits { xmlPath = fichier, xmlData = new DataSet(), IsSignature = false })
            {
                f.InitialiseGrille();
                f.Show();
                Application.DoEvents();
                Prive.Champ<TextBox>(f, "txtNomCircuit").Text = "Direction";
                // The name is entered before btnNouveau creates the circuit; each btnAjouterEtape
                // then adds one step row.
                Dialogues.Clique(f, "btnNouveau");
                Dialogues.Clique(f, "btnAjouterEtape");
                Dialogues.Clique(f, "btnAjouterEtape");
                var etapes = Prive.Champ<DataGridView>(f, "grdEtapes");
                // Pending messages are handled so that the grid shows both new rows before they
                // are counted.
                Application.DoEvents();
                Assert.Equal(2, etapes.Rows.Count);
                etapes.Rows[0].Cells["Validateur"].Value = "Anne Martin";
                etapes.Rows[0].Cells["MailValidateur"].Value = "anne@exemple.fr";
                etapes.Rows[1].Cells["Type"].Value = "Pour information";
                etapes.Rows[1].Cells["AlerteMailValidateur"].Value = "True";
                Dialogues.Clique(f, "btnEnregistrer");
                // A second circuit, deleted with its step.
                Prive.Champ<TextBox>(f, "txtNomCircuit").Text = "Brouillon";
                Dialogues.Clique(f, "btnNouveau");
                Dialogues.Clique(f, "btnAjouterEtape");
                // After btnSupprimer the file holds neither Brouillon nor its step, although
                // btnEnregistrer is not clicked again, so deleting or closing the form writes the
                // file.
                Dialogues.Clique(f, "btnSupprimer");
                f.Close();
            }

            // Read back as ThisAddIn.InitialiseCircuitData and SelectionneCircuit read it.
            var ds = new DataSet();
            ds.ReadXml(fichier);
            // Single fails if the deleted circuit is still in the file.
            DataRow circuit = ds.Tables["Circuits"].Rows.Cast<DataRow>().Single();
            // Column 1 is read by position, which is where the circuit name sits.
            Assert.Equal("Direction", circuit.ItemArray[1].ToString());
            // Steps link to their circuit through a CircuitId equal to its guid. Numero is stored
            // as text, so it is parsed before sorting, since as text 10 would sort before 2.
            var lues = ds.Tables["Etapes"].Rows.Cast<DataRow>().Where(e => (string)e["CircuitId"] == (string)circuit["guid"])
                         .OrderBy(e => int.Parse((string)e["Numero"])).ToArray();
            Assert.Equal(2, lues.Length);
            // The table holds only these two steps, so the deleted circuit's step is gone as well.
            Assert.Equal(2, ds.Tables["Etapes"].Rows.Count);
            Assert.Equal("anne@exemple.fr", (string)lues[0]["MailValidateur"]);
            // Row 0's type, SMS alert, delay and mobile were never set, so these are the values
            // the form writes by default.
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
            // With IsSignature set, steps are stored in the EtapesSignature table rather than in
            // Etapes.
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
                // One save after both circuits are created writes both of them, each with one
                // step.
                Dialogues.Clique(f, "btnEnregistrer");

                var ds = new DataSet();
                ds.ReadXml(fichier);
                // This relies on row order: the second step row must belong to the second circuit
                // row.
                DataRow etape = ds.Tables["EtapesSignature"].Rows[1];
                Assert.Equal(ds.Tables["Circuits"].Rows[1]["guid"], etape["CircuitId"]);
                // These are the defaults of a new signature step; only the action is compared
                // case-insensitively.
                Assert.Equal("envoyer pour signature", ((string)etape["Action"]).ToLower());
                Assert.Equal("Définir par les zones de recherche", (string)etape["Destinataire"]);
                Assert.Equal("", (string)etape["MailSujet"]);

                // Afterwards only Contrats remains, with one step, so this click removed Avenants
                // together with its step; the file is read again after Close.
                Dialogues.Clique(f, "btnSupprimer");
                f.Close();
            }

            var relu = new DataSet();
            relu.ReadXml(fichier);
            Assert.Equal("Contrats", relu.Tables["Circuits"].Rows.Cast<DataRow>().Single()["NomCircuit"]);
            Assert.Single(relu.Tables["EtapesSignature"].Rows);
        }
    }
}
