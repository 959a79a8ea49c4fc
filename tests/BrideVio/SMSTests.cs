/*
 * Covers the SMS tab. The campaign's message cell, title row and mobile column are saved into the
 * workbook and come back after reopening. A send is made through the service for each row, and the
 * statuses are then refreshed into the sheet. Campagne lays out the sheet: the message in G1,
 * titles on row 2, two recipients on rows 3 and 4. The constructor's "SMS" option is what makes
 * the tab visible.
 */
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The SMS tab: settings saved in the workbook, a campaign sent from the sheet, its statuses.</summary>
    public class SMSTests
    {
        /// <summary>
        /// Options "SMS" shows tabSMS. The returned section is not needed.
        /// </summary>
        public SMSTests() { Classeur.Connecte("SMS", "SMS"); }

        /// <summary>Row 2 holds the titles, G1 the message; two recipients.</summary>
        private static Classeur Campagne()
            => new Classeur(";;;;;;Bonjour @Nom votre commande est prête", "Nom;Mobile;Resultat;Statut;LastErreur", "DUPONT;0612345678", "MARTIN;0698765432");

        [Fact]
        public void Les_parametres_SMS_sont_enregistres_dans_le_classeur_et_relus()
        {
            using (var excel = Campagne())
            {
                Assert.True(excel.Onglet("tabSMS").Visible);
                excel.Saisit("txtTexteSMS", "G1");
                excel.Saisit("txtNumLigneSMS", "2");
                excel.Saisit("cboPortableSMS", "B");
                excel.Clic("btnSaveSMSParametres");

                // The path is captured before shutdown. Reopening the saved file shows the three
                // values come from the workbook, not from the ribbon's memory.
                string classeur = excel.Host.Excel.ActiveWorkbook.FullName;
                excel.Host.Excel.ActiveWorkbook.Save();
                excel.Host.Shutdown();
                excel.Ouvre(classeur);
                Assert.Equal("G1", excel.Controle<RibbonEditBox>("txtTexteSMS").Text);
                Assert.Equal("2", excel.Controle<RibbonEditBox>("txtNumLigneSMS").Text);
                Assert.Equal("B", excel.Controle<RibbonComboBox>("cboPortableSMS").Text);
            }
        }

        [Fact]
        public void La_campagne_part_avec_les_identifiants_enregistres_et_ses_statuts_sont_relus()
        {
            using (var excel = Campagne())
            {
                excel.Saisit("txtTexteSMS", "G1");
                excel.Saisit("txtNumLigneSMS", "2");
                excel.Saisit("cboPortableSMS", "B");

                using (var d = new Dialogues())
                {
                    d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi de SMS terminé");
                    excel.Clic("btnLancer");
                    // Exactly one message box appears, with this full text.
                    Assert.Equal(new[] { "Traitement d'envoi de SMS terminé." }, d.Messages);
                }
                // Resultat (column 3) names each row's own mobile number.
                Assert.EndsWith("SMS pris en compte pour 0612345678", excel.Texte(3, 3));
                Assert.EndsWith("SMS pris en compte pour 0698765432", excel.Texte(4, 3));
                var requetes = Doublures.Requetes("EnvoiZenrevioSMS");
                // One request per recipient row.
                Assert.Equal(2, requetes.Length);
                // "@Nom" is replaced by each row's Nom cell, and the login is the one Connecte
                // stored.
                Assert.Contains(requetes, x => x.Contains("Bonjour DUPONT votre commande est prête") && x.Contains("<Login>client1</Login>"));

                using (var d = new Dialogues())
                {
                    d.Boite("Traitement terminé.");
                    excel.Clic("btnRefresh");
                    Assert.Equal(0, d.Restants);
                }
                // Refresh writes the status into column 4, followed by " le " and a time that
                // varies, so only the prefix is compared.
                Assert.StartsWith("SMS pris en compte pour 0612345678 le ", excel.Texte(3, 4));
                Assert.StartsWith("SMS pris en compte pour 0698765432 le ", excel.Texte(4, 4));
            }
        }
    }
}
