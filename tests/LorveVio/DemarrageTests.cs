using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Tools.Ribbon;
using OfficeHost;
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
        private static T Controle<T>(RibbonBase ruban, string nom) where T : RibbonControl
            => ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        private static RibbonTab Onglet(RibbonBase ruban, string nom) => ruban.Tabs.Single(t => t.Name == nom);

        [Fact]
        public void Le_ruban_Word_demarre_avec_les_parametres_enregistres()
        {
            TestEnv.Init();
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

            string pdf = Path.Combine(dossier, "Lettre.pdf");
            using (var fs = new FileStream(pdf, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new Paragraph("Madame, Monsieur,"));
                doc.Close();
            }

            Host host = Host.Start(typeof(global::LorveVio.ThisAddIn).Assembly.Location, pdf);
            try
            {
                var ruban = (global::LorveVio.BelveVikRubban)host.Ribbons.Single();
                Assert.Equal("Lettre.pdf", host.Word.ActiveDocument.Name);

                Assert.Equal("Economique (J+4)", Controle<RibbonComboBox>(ruban, "cboTypeLettre").Text);
                Assert.Equal("Economique (J+4)", ruban._RibbonParametersCourrier.SendMode);
                Assert.True(Controle<RibbonCheckBox>(ruban, "chkCouleur").Checked);
                Assert.Equal(new[] { "Aucun", "Entete" }, Controle<RibbonComboBox>(ruban, "cboFondDePage").Items.Select(i => i.Label));
                Assert.Equal("Entete", Controle<RibbonComboBox>(ruban, "cboFondDePage").Text);
                Assert.Equal("Digiposte - Autres", Controle<RibbonComboBox>(ruban, "cboModeEnvoiDigiposte").Text);
                Assert.Equal(new[] { "Aucun", "Validation direction" }, Controle<RibbonComboBox>(ruban, "cboCircuits").Items.Select(i => i.Label));

                // Les onglets que les services permettent.
                Assert.True(Onglet(ruban, "tabDigiposte").Visible);
                Assert.False(Onglet(ruban, "tabContralia").Visible);

                // Les droits : pas de recto verso, et sans archivage numérique la lettre suivie
                // quitte la liste des modes d'envoi.
                Assert.False(Controle<RibbonCheckBox>(ruban, "chkRectoVerso").Enabled);
                Assert.DoesNotContain("Lettre suivie (J+3)", Controle<RibbonComboBox>(ruban, "cboTypeLettre").Items.Select(i => i.Label));

                // Rien au démarrage ne se connecte : seule l'authentification remplit co.
                Assert.True(string.IsNullOrEmpty(ruban.co.Login));
            }
            finally
            {
                host.Shutdown();
            }
        }
    }
}
