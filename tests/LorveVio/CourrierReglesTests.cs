/*
 * Tests the Courrier tab rules of the Word add-in. One test checks the address check that runs
 * before a send. Another checks that the page stored for the back of letters is added to the
 * prepared PDF. A third checks that choosing a circuit leaves the send mode alone. Each test
 * starts the add-in on a one-letter batch through CourrierTest, after any settings it needs are
 * stored. Dialogs are answered by Dialogues handlers.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace Tests.LorveVio
{
    /// <summary>
    /// Les règles sur lesquelles reposent les envois de l'onglet Courrier : l'adresse contrôlée
    /// avant l'envoi, la page au verso, le circuit qui ne touche pas au mode d'envoi.
    /// </summary>
    public class CourrierReglesTests
    {
        [Fact]
        public void Une_adresse_francaise_sans_code_postal_est_refusee_avant_l_envoi()
        {
            using (var t = new CourrierTest("word-sans-cp"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Relance.pdf", CourrierTests.Dupont));
                var roux = new DestinataireCourrier { DestAdrsLine1 = "M. Paul ROUX", DestAdrsLine2 = "5 rue Haute", DestCity = "PARIS" };
                // The letter is a one-page PDF built from text, read into bytes as the send
                // expects.
                var lettre = new EsycomFile { FileName = "Roux.pdf", FileData = File.ReadAllBytes(t.Page("Roux.pdf", "Monsieur,")) };

                // SendZenrevio is called directly with a French recipient who has no postal code.
                var retour = (RetourEnvoiCourrier)Prive.Appelle(t.Ruban, "SendZenrevio", roux, lettre, "R003", "campagne");

                Assert.Equal("Erreur : les informations d'adresse du destinataire sont incomplètes!", retour.Message);
                // The ribbon's Erreur field is left at 2 after the refused address.
                Assert.Equal(2, Prive.Champ<int>(t.Ruban, "Erreur"));
                // Une adresse à l'étranger n'a pas toujours de code postal.
                roux.DestPays = "CH";
                // The same recipient with a Swiss country code gets past the address check.
                Assert.DoesNotContain("adresse", ((RetourEnvoiCourrier)Prive.Appelle(t.Ruban, "SendZenrevio", roux, lettre, "R003", "campagne")).Message);
            }
        }

        [Fact]
        public void La_page_au_verso_des_parametres_est_inseree_dans_les_lettres_et_montree_dans_les_autres_options()
        {
            using (var t = new CourrierTest("word-verso"))
            using (var d = new Dialogues())
            {
                // The back page and its options are stored before Demarre, so the ribbon reads
                // them at start-up.
                t.Courrier.SetParametre(ParamName.PageToInsert, t.Page("Verso.pdf", "CONDITIONS AU VERSO"));
                t.Courrier.SetParametre(ParamName.InsertOu, "toutes les pages");
                t.Courrier.SetParametre(ParamName.ImpRectoVerso, "true");
                t.Demarre(t.Lot("Relance.pdf", CourrierTests.Dupont));
                bool coche = false;
                // The options form is read, not changed: the handler only records whether
                // chkAddPage is ticked, then closes it.
                d.Formulaire = f => { coche = ((Telerik.WinControls.UI.RadCheckBox)f.Controls.Find("chkAddPage", true)[0]).Checked; f.Close(); };

                t.Clic("btnAutresOptions");
                t.Clic("btnSimulEnvoi");

                Assert.True(coche);
                // The simulated send leaves one PDF in the outgoing folder; its page texts show
                // the letter first and the back page second.
                var textes = Pdf.Textes(Directory.GetFiles(t.AEnvoyer, "*.pdf").Single());
                Assert.Equal(2, textes.Length);
                Assert.Contains("DUPONT", textes[0]);
                Assert.Contains("CONDITIONS AU VERSO", textes[1]);
            }
        }

        [Fact]
        public void Choisir_un_circuit_laisse_le_mode_d_envoi_et_ses_enveloppes()
        {
            using (var t = new CourrierTest("word-circuit-mode"))
            using (var d = new Dialogues())
            {
                // Registers the circuits that the combo box offers.
                CourrierTests.Circuits(t);
                t.Courrier.SetParametre(ParamName.TypeCourrier, "Recommandé (J+3)");
                t.Demarre(t.Lot("Relance.pdf", CourrierTests.Dupont));

                t.Saisit("cboCircuits", "Validation direction");

                // The registered-mail mode stored before start-up is still the ribbon's send mode.
                Assert.Equal("Recommandé (J+3)", t.Ruban._RibbonParameters.SendMode);
                // The envelope list still follows the registered-mail mode, which does not offer
                // this double-window envelope.
                Assert.DoesNotContain("Petit format (DL) - Double fenêtre", t.Controle<RibbonComboBox>("cboTypeEnveloppe").Items.Select(i => i.Label));
            }
        }
    }
}
