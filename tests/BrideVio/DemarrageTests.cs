/*
 * Checks that the ribbon opened on a workbook reflects the settings already in the store. The
 * global "Excel" section chooses which tabs show, the "Excel\Courrier" and "Excel\Digiposte"
 * sections choose which option groups show, and their values fill the combo boxes. The test opens
 * through a bare Complement rather than Classeur, so only the settings written here apply, with no
 * signed-in account.
 */
using System.IO;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The Excel add-in started as Excel starts it, through the launcher's host.</summary>
    public class DemarrageTests
    {
        /// <summary>
        /// Runs before each test, ahead of any setting written by that test.
        /// </summary>
        public DemarrageTests() { Doublures.Prepare(); }

        [Fact]
        public void Le_ruban_demarre_avec_les_parametres_enregistres()
        {
            var global = new Parametres("Excel");
            // Zenrevio with the "Digiposte" option and Contralia off should show tabDigiposte and
            // hide tabSMS and tabContralia, as the first asserts check.
            global.SetParametre(ParamName.ServiceZenrevio, "true");
            global.SetParametre(ParamName.Options, "Digiposte");
            global.SetParametre(ParamName.ServiceContralia, "false");
            var courrier = new Parametres(@"Excel\Courrier");
            // AfficheOption true here shows grpOptionZenrevio, and the false value at the
            // Digiposte section below hides grpOptionDigiposte.
            courrier.SetParametre(ParamName.AfficheOption, "true");
            courrier.SetParametre(ParamName.TypeCourrier, "Recommandé AR (J+3)");
            // The stored envelope is a double-window one, which the registered letter type above
            // does not allow. The asserts further down expect the ribbon to replace it.
            courrier.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
            courrier.SetParametre(ParamName.ImpCouleur, "true");
            courrier.SetParametre(ParamName.GestionARElectronique, "false");
            var digiposte = new Parametres(@"Excel\Digiposte");
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            digiposte.SetParametre(ParamName.DigiposteBulletin, "true");
            string classeur = Path.Combine(TestEnv.NewFolder("demarrage"), "envois.csv");
            // A header row and one data row, enough for Excel to open a workbook named after the
            // file.
            File.WriteAllText(classeur, "Nom,Ville\nDUPONT,PARIS\n");

            using (var excel = new Complement<global::BrideVio.BelveVikRubban>().Ouvre(classeur))
            {
                Assert.Equal("envois.csv", excel.Host.Excel.ActiveWorkbook.Name);
                Assert.True(excel.Onglet("tabDigiposte").Visible);
                Assert.False(excel.Onglet("tabSMS").Visible);
                Assert.False(excel.Onglet("tabContralia").Visible);
                Assert.True(excel.Groupe("grpZenrevio").Visible);
                Assert.True(excel.Groupe("grpImportPdf").Visible);
                Assert.True(excel.Groupe("grpOptionZenrevio").Visible);
                Assert.False(excel.Groupe("grpOptionDigiposte").Visible);
                // Only the prefix is checked, because the version number that follows comes from
                // the add-in build.
                Assert.StartsWith("Version actuelle V", excel.Groupe("grpVersion").Label);

                Assert.Equal("Recommandé AR (J+3)", excel.Controle<RibbonComboBox>("cboTypeLettre").Text);
                Assert.True(excel.Controle<RibbonCheckBox>("chkCouleur").Checked);
                // A registered letter has no double-window envelope: the list and the choice follow.
                var enveloppe = excel.Controle<RibbonComboBox>("cboTypeEnveloppe");
                Assert.Equal("Petit format (DL) - Simple fenêtre", enveloppe.Text);
                // The double-window entries are removed from the list itself, not only from the
                // current choice.
                Assert.DoesNotContain(enveloppe.Items, i => i.Label.Contains("Double"));
                // DigiposteBulletin true in the Digiposte section selects the pay-slip mode.
                Assert.Equal("Digiposte - Bulletins de paie", excel.Controle<RibbonComboBox>("cboModeEnvoiDigiposte").Text);
            }
        }
    }
}
