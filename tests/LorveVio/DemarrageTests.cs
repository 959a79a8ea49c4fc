using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.LorveVio
{
    /// <summary>
    /// Le complément Word démarre comme Word le démarre (le lanceur du stand-in Office), sur un
    /// document PDF, et son ruban reprend les paramètres enregistrés.
    /// </summary>
    public class DemarrageTests
    {
        [Fact]
        public void Le_ruban_Word_demarre_avec_les_parametres_enregistres()
        {
            Doublures.Prepare();
            string dossier = TestEnv.NewFolder("word-demarrage");

            // Ce qu'une authentification réussie a enregistré : le service Zenrevio, ses options et
            // les droits du compte (ni recto verso, ni archivage numérique).
            var global = new Parametres("Word");
            global.SetParametre(ParamName.ServiceZenrevio, "true");
            global.SetParametre(ParamName.ServiceContralia, "false");
            global.SetParametre(ParamName.Options, "Circuit");
            global.SetParametre(ParamName.Droits, "PAPER_PRINT_COLOR;PAPER_USE_FLY_LEAF;PAPER_POSTAGE_CLASS_STANDARD;PAPER_POSTAGE_CLASS_ECOPLI_GRAND_COMPTE;PAPER_POSTAGE_CLASS_RECOMMANDE;REALESTATE");
            Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
            File.WriteAllText(Path.Combine(dossier, "Modeles", "circuits.xml"),
                "<NewDataSet><Circuits><guid>1</guid><NomCircuit>Validation direction</NomCircuit></Circuits></NewDataSet>");
            global.SetParametre(ParamName.DossierCircuit, dossier);

            var courrier = new Parametres(@"Word\Courrier");
            courrier.SetParametre(ParamName.TypeCourrier, "Economique (J+4)");
            courrier.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Simple fenêtre");
            courrier.SetParametre(ParamName.ImpCouleur, "true");
            string fonds = TestEnv.NewFolder("word-fonds");
            File.WriteAllBytes(Path.Combine(fonds, "Entete.pdf"), new byte[0]);
            courrier.SetParametre(ParamName.DossierFondDePage, fonds);
            courrier.SetParametre(ParamName.FondDePage, "Entete");
            new Parametres(@"Word\Digiposte").SetParametre(ParamName.DigiposteBulletin, "false");

            string pdf = Pdf.Ecrit(Path.Combine(dossier, "Lettre.pdf"), new[] { "20;20;Madame, Monsieur," });

            using (var word = new Complement<global::LorveVio.BelveVikRubban>().Ouvre(pdf))
            {
                Assert.Equal("Lettre.pdf", word.Host.Word.ActiveDocument.Name);

                Assert.Equal("Economique (J+4)", word.Controle<RibbonComboBox>("cboTypeLettre").Text);
                Assert.Equal("Economique (J+4)", word.Ruban._RibbonParametersCourrier.SendMode);
                Assert.True(word.Controle<RibbonCheckBox>("chkCouleur").Checked);
                Assert.Equal(new[] { "Aucun", "Entete" }, word.Controle<RibbonComboBox>("cboFondDePage").Items.Select(i => i.Label));
                Assert.Equal("Entete", word.Controle<RibbonComboBox>("cboFondDePage").Text);
                Assert.Equal("Digiposte - Autres", word.Controle<RibbonComboBox>("cboModeEnvoiDigiposte").Text);
                Assert.Equal(new[] { "Aucun", "Validation direction" }, word.Controle<RibbonComboBox>("cboCircuits").Items.Select(i => i.Label));

                // Les onglets que les services permettent.
                Assert.True(word.Onglet("tabDigiposte").Visible);
                Assert.False(word.Onglet("tabContralia").Visible);

                // Les droits : pas de recto verso ; sans archivage numérique, la lettre suivie reste.
                Assert.False(word.Controle<RibbonCheckBox>("chkRectoVerso").Enabled);
                Assert.Contains("Lettre suivie (J+3)", word.Controle<RibbonComboBox>("cboTypeLettre").Items.Select(i => i.Label));

                // Rien au démarrage ne se connecte : seule l'authentification remplit co.
                Assert.True(string.IsNullOrEmpty(word.Ruban.co.Login));
            }
        }
    }
}
