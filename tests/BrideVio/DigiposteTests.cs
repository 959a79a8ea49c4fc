/*
 * Drives the Digiposte tab end to end. The constructor signs in through Classeur.Connecte and
 * fills the Digiposte section. Each test then opens a workbook, clicks ribbon controls, and
 * answers the forms and message boxes it expects through Dialogues. Results are read from sheet
 * cells, from the ribbon's parameter objects, or from requests the service records, listed per
 * operation by Doublures. Envoi and Bulletin build the pay-slip PDF and the sheet an import would
 * leave, so send tests can skip the import.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Telerik.WinControls.UI;
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace Tests.BrideVio
{
    /// <summary>The Digiposte tab: options, import of pay slips, deposits, tracking, settings.</summary>
    public class DigiposteTests
    {
        /// <summary>
        /// The "Excel\Digiposte" section returned by Connecte. Tests change it before opening a
        /// workbook, and one test reads it back afterwards.
        /// </summary>
        private readonly Parametres digiposte;

        public DigiposteTests()
        {
            // Connecte is called without options, so the global Options setting is empty. One test
            // relies on this to show that the tab depends only on the Zenrevio service.
            digiposte = Classeur.Connecte("Digiposte");
            digiposte.SetParametre(ParamName.DigiposteBulletin, "true");
            digiposte.SetParametre(ParamName.DigiposteAutre, "false");
            // The 30-year value is overridden by pay-slip mode, which the send test checks through
            // the request it records.
            digiposte.SetParametre(ParamName.ArchivageDigiposte, "30 ans");
            digiposte.SetParametre(ParamName.ArchivageStandard, "Aucun");
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            digiposte.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
            digiposte.SetParametre(ParamName.UseFlyLeaf, "false");
            // The ribbon's default break: a new letter at each new address.
            digiposte.SetParametre(ParamName.RuptureType, "ADRESSEMOF");
        }

        /// <summary>A pay slip: the employee's address in the window, the number under "Matricule :".</summary>
        private static string[] Bulletin(string nom, string rue, string cpVille, string matricule)
            => new[] { "110;50;" + nom, "110;55;" + rue, "110;60;" + cpVille, "20;100;Matricule : " + matricule, "20;120;Bulletin de paie" };

        /// <summary>The sheet an import leaves: titles on row 2, one pay slip ready on row 3.</summary>
        private Classeur Envoi(string matricule)
        {
            // Each Bulletin entry is "x;y;text". The name, street and town sit at x 110 from y 50
            // to 60, and the employee number sits under "Matricule :".
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "paie-1.pdf"), Bulletin("M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", matricule));
            // Must match the sheet below, whose titles are on row 2.
            digiposte.SetParametre(ParamName.ZenrevioLigneTitre, "2");
            // Row 1 holds the send name, row 2 the titles, and row 3 one slip marked "O" with 1
            // page. The PDF path is in column 14 (Fichier), and Resultat is column 12.
            return new Classeur("Nom de l'envoi : paie;", "A envoyer;Nb Pages;Matricule;Adresse Ligne 1;Adresse Ligne 2;Adresse Ligne 3;Adresse Ligne 4;Adresse Ligne 5;CP;Ville;Pays;Resultat;Affranchissement;Fichier",
                "O;1;" + matricule + ";M. Jean DUPONT;12 rue des Lilas;;;;75011;PARIS;;Zenrevio : votre envoi est prêt à partir.;;" + Classeur.AEnvoyer + "\\paie-1.pdf");
        }

        [Fact]
        public void Le_mode_autres_documents_prend_l_archivage_choisi_dans_les_autres_options()
        {
            using (var excel = new Classeur("Nom", "DUPONT"))
            {
                // The tab follows the Zenrevio service alone: no "Digiposte" in the options.
                Assert.True(excel.Onglet("tabDigiposte").Visible);
                // "Autres" mode opens the AutresOptions form from btnOtherOptionDigiposte, where
                // the archive duration can be changed.
                excel.Saisit("cboModeEnvoiDigiposte", "Digiposte - Autres");
                bool archivageLibre = false;
                using (var d = new Dialogues())
                {
                    // The archive state is captured inside the handler because the form closes
                    // before the click returns.
                    d.Fenetre<global::BrideVio.AutresOptions>(f =>
                    {
                        var archivage = Prive.Champ<RadDropDownList>(f, "cboArchivageDigiposte");
                        archivageLibre = archivage.Enabled;
                        archivage.Text = "10 ans";
                        Dialogues.Clique(f, "btnClose");
                    });
                    excel.Clic("btnOtherOptionDigiposte");
                    // A count of zero means every registered form and box appeared. The same check
                    // follows each use of Dialogues.
                    Assert.Equal(0, d.Restants);
                }
                Assert.True(archivageLibre);
                var options = excel.Ruban._RibbonParametersDigiposte;
                Assert.True(options.DigiposteOther);
                Assert.False(options.DigipostePayList);
                Assert.Equal("10 ans", options.DigiposteArchivage);

                // Pay slips are always archived 50 years.
                excel.Saisit("cboModeEnvoiDigiposte", "Digiposte - Bulletins de paie");
                Assert.True(excel.Ruban._RibbonParametersDigiposte.DigipostePayList);
                Assert.Equal("50 ans", excel.Ruban._RibbonParametersDigiposte.DigiposteArchivage);
            }
        }

        [Fact]
        public void Le_recto_verso_Digiposte_avertit_quand_un_fond_de_page_est_associe()
        {
            using (var excel = new Classeur("Nom", "DUPONT"))
            {
                // A background page is associated before the click so the recto-verso check has a
                // reason to warn.
                excel.Ruban._RibbonParameters.BackgroundPage = "Papier à en-tête";
                using (var d = new Dialogues())
                {
                    // The expected message box is matched on part of its text.
                    d.Boite("fond de page");
                    excel.Clic("chkRectoVersoDigiposte");
                    Assert.Equal(0, d.Restants);
                }
                // After the warning the recto-verso box is left unchecked.
                Assert.False(excel.Controle<RibbonCheckBox>("chkRectoVerso").Checked);
            }
        }

        [Fact]
        public void Les_bulletins_importes_sont_listes_par_matricule()
        {
            // Three pages: DUPONT's slip, a page with no employee number, then MARTIN's slip. The
            // middle page joins DUPONT's letter, which gives him 2 pages.
            string lot = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("bulletins"), "bulletins.pdf"),
                Bulletin("M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", "M001"),
                new[] { "20;40;suite du bulletin" },
                Bulletin("Mme Anne MARTIN", "3 place Bellecour", "69002 LYON", "M002"));
            using (var excel = new Classeur("Nom", "DUPONT"))
            {
                using (var d = new Dialogues())
                {
                    d.Fenetre<global::BrideVio.dglParamPdf>(f =>
                    {
                        Prive.Champ<RadTextBox>(f, "txtRefInterne").Text = "Matricule :";
                        // The reference is read as 4 characters after "Matricule :", which is
                        // exactly "M001".
                        Prive.Champ<RadTextBox>(f, "txtLngRefInterne").Text = "4";
                        // The address zone spans left 100 to 200 and top 40 to 90. That encloses
                        // the name, street and town written at x 110, y 50 to 60.
                        Prive.Champ<RadTextBox>(f, "txtPdfMarginTop").Text = "40";
                        Prive.Champ<RadTextBox>(f, "txtPdfMarginLeft").Text = "100";
                        Prive.Champ<RadTextBox>(f, "txtPdfMarginWidth").Text = "100";
                        Prive.Champ<RadTextBox>(f, "txtPdfMarginHeight").Text = "50";
                        Dialogues.Clique(f, "btnOk");
                    }).Fichier(lot);
                    excel.Clic("btnDocPrincDigiposte");
                    Assert.Equal(0, d.Restants);
                }
                // The import leaves a new active sheet whose name starts with "Envoi ".
                Assert.StartsWith("Envoi ", (string)excel.Feuille.Name);
                Assert.Equal("Matricule", excel.Texte(2, 3));
                Assert.Equal(new[] { "M001", "M002" }, new[] { excel.Texte(3, 3), excel.Texte(4, 3) });
                Assert.Equal("2", excel.Texte(3, 2));
                Assert.Equal("M. Jean DUPONT", excel.Texte(3, 4));
                // Column 9 is CP, read from the second slip's "69002 LYON" line.
                Assert.Equal("69002", excel.Texte(4, 9));
                Assert.Equal("Zenrevio : votre envoi est prêt à partir.", excel.Texte(3, 12));
            }
        }

        [Fact]
        public void Les_bulletins_sont_deposes_dans_le_coffre_Digiposte_de_chaque_salarie()
        {
            using (var excel = Envoi("M001"))
            {
                using (var d = new Dialogues())
                {
                    // The LanceEnvoi form is confirmed, then the end-of-processing box is
                    // expected. Its text is kept in d.Messages.
                    d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                    excel.Clic("btnSendDigiposte");
                    Assert.Equal(0, d.Restants);
                    Assert.Contains("courriers envoyés : 1", d.Messages[0]);
                }
                Assert.Contains("Dépôt Digiposte pris en compte (1 page(s))", excel.Texte(3, 12));
                Assert.Equal("Digiposte", excel.Texte(3, 13));
                // The sent row's "O" in A envoyer becomes "N".
                Assert.Equal("N", excel.Texte(3, 1));
                // Exactly one deposit request is expected for the single row.
                string requete = Doublures.Requetes("EnvoiCourrierSansRetourFichierV3").Single();
                Assert.Contains("<TypeCourrier>digiposte</TypeCourrier>", requete);
                Assert.Contains("<DepositType>PAYSLIP</DepositType>", requete);
                Assert.Contains("<ExternalID>M001</ExternalID>", requete);
                // The request carries 600, not the section's 30-year value, because pay-slip mode
                // fixes the archive.
                Assert.Contains("<ArchivageDigiposte>600</ArchivageDigiposte>", requete);
                // A copy lands in Envoyes because Connecte sets EnregistrerFichierEnvoyer to true.
                Assert.True(File.Exists(Path.Combine(Classeur.Envoyes, "paie-1.pdf")));
            }
        }

        [Fact]
        public void Le_suivi_liste_les_depots_du_compte()
        {
            using (var excel = new Classeur("Nom de l'envoi : paie;"))
            {
                // The deposit is made straight through the service under the login Connecte
                // stored, so tracking for that account has one entry to list.
                var co = new Authentification { Login = "client1", UserName = "Paul Martin" };
                var depot = new ParametresEnvoi
                {
                    TypeCourrier = ComMediaType.digiposte, CodeVentilation = "paie",
                    Destinataire = new DestinataireCourrier { DestAdrsLine1 = "M. Jean DUPONT", ExternalID = "M001" },
                    AttachedFiles = new[] { new EsycomFile { FileName = "paie-1.pdf", FileData = File.ReadAllBytes(Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "paie-1.pdf"), new[] { "20;20;Bulletin" })) } }
                };
                using (var service = ToolsService.Create())
                    Assert.DoesNotContain("Erreur", service.EnvoiCourrierSansRetourFichierV3(co, depot, null).Message);

                string[] lignes = null;
                using (var d = new Dialogues())
                {
                    // Grid rows are read inside the handler before the form is closed.
                    d.Fenetre<frmEnvois>(f => { lignes = Dialogues.Lignes(f, "grdEnvois"); f.Close(); });
                    excel.Clic("btnSuiviDigiposte");
                    Assert.Equal(0, d.Restants);
                }
                Assert.Single(lignes);
                Assert.Contains("M. Jean DUPONT", lignes[0]);
                Assert.Contains("Dépôt Digiposte pris en compte", lignes[0]);
            }
        }

        [Fact]
        public void Les_parametres_Digiposte_repris_d_un_fichier_affichent_les_options()
        {
            string fichier = Path.Combine(TestEnv.NewFolder("parametres"), "parametres.xml");
            digiposte.SetParametre(ParamName.AfficheOption, "true");
            // The file is exported with AfficheOption true, then the store is set back to false.
            // Only importing the file can make the group visible again.
            digiposte.ExtractToFile(fichier);
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            using (var excel = new Classeur("Nom", "DUPONT"))
            {
                Assert.False(excel.Groupe("grpOptionDigiposte").Visible);
                using (var d = new Dialogues())
                {
                    d.Fichier(fichier);
                    excel.Clic("btnGlobalParametersDigiposte");
                    Assert.Equal(0, d.Restants);
                }
                Assert.True(excel.Groupe("grpOptionDigiposte").Visible);
                // Importing the file also writes the value into the store.
                Assert.True(digiposte.GetBooleanParametre(ParamName.AfficheOption));
            }
        }
    }
}
