using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using OfficeHost;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The Excel add-in started as Excel starts it, through the launcher's host.</summary>
    public class DemarrageTests
    {
        public DemarrageTests() { TestEnv.Init(); }

        [Fact]
        public void Le_ruban_demarre_avec_les_parametres_enregistres()
        {
            var global = new Parametres("Excel");
            global.SetParametre(ParamName.ServiceZenrevio, "true");
            global.SetParametre(ParamName.Options, "Digiposte");
            global.SetParametre(ParamName.ServiceContralia, "false");
            var courrier = new Parametres(@"Excel\Courrier");
            courrier.SetParametre(ParamName.AfficheOption, "true");
            courrier.SetParametre(ParamName.TypeCourrier, "Recommandé AR (J+3)");
            courrier.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
            courrier.SetParametre(ParamName.ImpCouleur, "true");
            courrier.SetParametre(ParamName.GestionARElectronique, "false");
            var digiposte = new Parametres(@"Excel\Digiposte");
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            digiposte.SetParametre(ParamName.DigiposteBulletin, "true");
            string classeur = Path.Combine(TestEnv.NewFolder("demarrage"), "envois.csv");
            File.WriteAllText(classeur, "Nom,Ville\nDUPONT,PARIS\n");

            var host = Host.Start(typeof(global::BrideVio.ThisAddIn).Assembly.Location, classeur);
            try
            {
                RibbonBase ruban = host.Ribbons.Single();
                RibbonTab Onglet(string nom) => ruban.Tabs.Single(t => t.Name == nom);
                RibbonGroup Groupe(string nom) => ruban.Tabs.SelectMany(t => t.Groups).Single(g => g.Name == nom);
                T Controle<T>(string nom) where T : RibbonControl => ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

                Assert.Equal("envois.csv", host.Excel.ActiveWorkbook.Name);
                Assert.True(Onglet("tabDigiposte").Visible);
                Assert.False(Onglet("tabSMS").Visible);
                Assert.False(Onglet("tabContralia").Visible);
                Assert.True(Groupe("grpZenrevio").Visible);
                Assert.True(Groupe("grpImportPdf").Visible);
                Assert.True(Groupe("grpOptionZenrevio").Visible);
                Assert.False(Groupe("grpOptionDigiposte").Visible);
                Assert.StartsWith("Version actuelle V", Groupe("grpVersion").Label);

                Assert.Equal("Recommandé AR (J+3)", Controle<RibbonComboBox>("cboTypeLettre").Text);
                Assert.True(Controle<RibbonCheckBox>("chkCouleur").Checked);
                // A registered letter has no double-window envelope: the list and the choice follow.
                var enveloppe = Controle<RibbonComboBox>("cboTypeEnveloppe");
                Assert.Equal("Petit format (DL) - Simple fenêtre", enveloppe.Text);
                Assert.DoesNotContain(enveloppe.Items, i => i.Label.Contains("Double"));
                Assert.Equal("Digiposte - Bulletins de paie", Controle<RibbonComboBox>("cboModeEnvoiDigiposte").Text);
            }
            finally
            {
                host.Shutdown();
            }
        }
    }
}
