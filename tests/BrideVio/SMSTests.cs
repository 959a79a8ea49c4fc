using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The SMS tab: settings saved in the workbook, a campaign sent from the sheet, its statuses.</summary>
    public class SMSTests
    {
        public SMSTests() { Excel002.Connecte("SMS"); }

        /// <summary>Row 2 holds the titles, G1 the message; two recipients.</summary>
        private static string Campagne()
        {
            string classeur = Path.Combine(TestEnv.NewFolder("sms"), "campagne.csv");
            File.WriteAllText(classeur, ";;;;;;Bonjour @Nom votre commande est prête\nNom;Mobile;Resultat;Statut;LastErreur\nDUPONT;0612345678\nMARTIN;0698765432\n");
            return classeur;
        }

        [Fact]
        public void Les_parametres_SMS_sont_enregistres_dans_le_classeur_et_relus()
        {
            using (var excel = new Excel002(Campagne()))
            {
                Assert.True(excel.Ruban.Tabs.Single(t => t.Name == "tabSMS").Visible);
                excel.Host.Enter(excel.Controle<RibbonEditBox>("txtTexteSMS"), "G1");
                excel.Host.Enter(excel.Controle<RibbonEditBox>("txtNumLigneSMS"), "2");
                excel.Host.Enter(excel.Controle<RibbonComboBox>("cboPortableSMS"), "B");
                excel.Host.Click(excel.Controle<RibbonButton>("btnSaveSMSParametres"));

                excel.Host.Enter(excel.Controle<RibbonEditBox>("txtTexteSMS"), "");
                excel.Host.Enter(excel.Controle<RibbonComboBox>("cboPortableSMS"), "");
                ((global::BrideVio.ThisAddIn)excel.Host.AddIn).InitialiseParametres();
                Assert.Equal("G1", excel.Controle<RibbonEditBox>("txtTexteSMS").Text);
                Assert.Equal("2", excel.Controle<RibbonEditBox>("txtNumLigneSMS").Text);
                Assert.Equal("B", excel.Controle<RibbonComboBox>("cboPortableSMS").Text);
            }
        }

        [Fact]
        public void La_campagne_part_avec_les_identifiants_enregistres_et_ses_statuts_sont_relus()
        {
            using (var excel = new Excel002(Campagne()))
            {
                excel.Host.Enter(excel.Controle<RibbonEditBox>("txtTexteSMS"), "G1");
                excel.Host.Enter(excel.Controle<RibbonEditBox>("txtNumLigneSMS"), "2");
                excel.Host.Enter(excel.Controle<RibbonComboBox>("cboPortableSMS"), "B");

                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fenetre<LanceEnvoi>(f => Reponses.Clique(f, "btnEnvoyer")))
                     .Puis(r.Boite("Traitement d'envoi de SMS terminé"));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnLancer"));
                    Assert.Equal(new[] { "Traitement d'envoi de SMS terminé." }, r.Messages);
                }
                Assert.EndsWith("SMS pris en compte pour 0612345678", excel.Texte(3, 3));
                Assert.EndsWith("SMS pris en compte pour 0698765432", excel.Texte(4, 3));
                var envois = excel.Envois("EnvoiZenrevioSMS");
                Assert.Equal(2, envois.Length);
                var requetes = envois.Select(d => File.ReadAllText(Path.Combine(d, "request.xml"))).ToArray();
                Assert.Contains(requetes, x => x.Contains("Bonjour DUPONT votre commande est prête") && x.Contains("<Login>client1</Login>"));

                using (var r = new Reponses())
                {
                    r.Puis(r.Boite("Traitement terminé."));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnRefresh"));
                    Assert.Equal(0, r.Restantes);
                }
                Assert.StartsWith("SMS pris en compte pour 0612345678 le ", excel.Texte(3, 4));
                Assert.StartsWith("SMS pris en compte pour 0698765432 le ", excel.Texte(4, 4));
            }
        }
    }
}
