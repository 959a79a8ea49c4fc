using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Telerik.WinControls.UI;
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace Tests.BrideVio
{
    /// <summary>The Digiposte tab: options, import of pay slips, preview, deposits, tracking, settings.</summary>
    public class DigiposteTests
    {
        private readonly Parametres digiposte;
        private readonly string aEnvoyer, envoyes;

        public DigiposteTests()
        {
            Excel002.Connecte();
            digiposte = Excel002.Dossiers(@"Excel\Digiposte", out aEnvoyer, out envoyes);
            digiposte.SetParametre(ParamName.DigiposteBulletin, "true");
            digiposte.SetParametre(ParamName.DigiposteAutre, "false");
            digiposte.SetParametre(ParamName.ArchivageDigiposte, "30 ans");
            digiposte.SetParametre(ParamName.ArchivageStandard, "Aucun");
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            digiposte.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
            digiposte.SetParametre(ParamName.UseFlyLeaf, "false");
            // The ribbon's default break: a new letter at each new address.
            digiposte.SetParametre(ParamName.RuptureType, "ADRESSEMOF");
        }

        private static string Classeur(string contenu = "Nom\nDUPONT\n")
        {
            string classeur = Path.Combine(TestEnv.NewFolder("digiposte"), "paie.csv");
            File.WriteAllText(classeur, contenu);
            return classeur;
        }

        /// <summary>A pay slip: the employee's address in the window, the number under "Matricule :".</summary>
        private static string[] Bulletin(string nom, string rue, string cpVille, string matricule)
            => new[] { "110;50;" + nom, "110;55;" + rue, "110;60;" + cpVille, "20;100;Matricule : " + matricule, "20;120;Bulletin de paie" };

        /// <summary>The sheet an import leaves: titles on row 2, one pay slip ready on row 3.</summary>
        private string Envoi(string matricule)
        {
            Pdf.Ecrit(Path.Combine(aEnvoyer, "paie-1.pdf"), Bulletin("M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", matricule));
            digiposte.SetParametre(ParamName.ZenrevioLigneTitre, "2");
            return Classeur("Nom de l'envoi : paie;\nA envoyer;Nb Pages;Matricule;Adresse Ligne 1;Adresse Ligne 2;Adresse Ligne 3;Adresse Ligne 4;Adresse Ligne 5;CP;Ville;Pays;Resultat;Affranchissement;Fichier\n"
                + "O;1;" + matricule + ";M. Jean DUPONT;12 rue des Lilas;;;;75011;PARIS;;Zenrevio : votre envoi est prêt à partir.;;" + aEnvoyer + "\\paie-1.pdf\n");
        }

        [Fact]
        public void Le_mode_autres_documents_prend_l_archivage_choisi_dans_les_autres_options()
        {
            using (var excel = new Excel002(Classeur()))
            {
                // The tab follows the Zenrevio service alone: no "Digiposte" in the options.
                Assert.True(excel.Ruban.Tabs.Single(t => t.Name == "tabDigiposte").Visible);
                excel.Host.Enter(excel.Controle<RibbonComboBox>("cboModeEnvoiDigiposte"), "Digiposte - Autres");
                bool archivageLibre = false;
                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fenetre<global::BrideVio.AutresOptions>(f =>
                    {
                        var archivage = Reponses.Champ<RadDropDownList>(f, "cboArchivageDigiposte");
                        archivageLibre = archivage.Enabled;
                        archivage.Text = "10 ans";
                        Reponses.Clique(f, "btnClose");
                    }));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnOtherOptionDigiposte"));
                    Assert.Equal(0, r.Restantes);
                }
                Assert.True(archivageLibre);
                var options = excel.Rubban._RibbonParametersDigiposte;
                Assert.True(options.DigiposteOther);
                Assert.False(options.DigipostePayList);
                Assert.Equal("10 ans", options.DigiposteArchivage);

                // Pay slips are always archived 50 years.
                excel.Host.Enter(excel.Controle<RibbonComboBox>("cboModeEnvoiDigiposte"), "Digiposte - Bulletins de paie");
                Assert.True(excel.Rubban._RibbonParametersDigiposte.DigipostePayList);
                Assert.Equal("50 ans", excel.Rubban._RibbonParametersDigiposte.DigiposteArchivage);
            }
        }

        [Fact]
        public void Le_recto_verso_Digiposte_avertit_quand_un_fond_de_page_est_associe()
        {
            using (var excel = new Excel002(Classeur()))
            {
                excel.Rubban._RibbonParameters.BackgroundPage = "Papier à en-tête";
                using (var r = new Reponses())
                {
                    r.Puis(r.Boite("fond de page"));
                    excel.Host.Click(excel.Controle<RibbonCheckBox>("chkRectoVersoDigiposte"));
                    Assert.Equal(0, r.Restantes);
                }
                Assert.False(excel.Controle<RibbonCheckBox>("chkRectoVerso").Checked);
            }
        }

        [Fact]
        public void Les_bulletins_importes_sont_listes_par_matricule()
        {
            string lot = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("bulletins"), "bulletins.pdf"),
                Bulletin("M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", "M001"),
                new[] { "20;40;suite du bulletin" },
                Bulletin("Mme Anne MARTIN", "3 place Bellecour", "69002 LYON", "M002"));
            using (var excel = new Excel002(Classeur()))
            {
                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fenetre<global::BrideVio.dglParamPdf>(f =>
                    {
                        Reponses.Champ<RadTextBox>(f, "txtRefInterne").Text = "Matricule :";
                        Reponses.Champ<RadTextBox>(f, "txtLngRefInterne").Text = "4";
                        Reponses.Champ<RadTextBox>(f, "txtPdfMarginTop").Text = "40";
                        Reponses.Champ<RadTextBox>(f, "txtPdfMarginLeft").Text = "100";
                        Reponses.Champ<RadTextBox>(f, "txtPdfMarginWidth").Text = "100";
                        Reponses.Champ<RadTextBox>(f, "txtPdfMarginHeight").Text = "50";
                        Reponses.Clique(f, "btnOk");
                    })).Puis(Reponses.Fichier(lot));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnDocPrincDigiposte"));
                    Assert.Equal(0, r.Restantes);
                }
                Assert.StartsWith("Envoi ", (string)excel.Feuille.Name);
                Assert.Equal("Matricule", excel.Texte(2, 3));
                Assert.Equal(new[] { "M001", "M002" }, new[] { excel.Texte(3, 3), excel.Texte(4, 3) });
                Assert.Equal("2", excel.Texte(3, 2));
                Assert.Equal("M. Jean DUPONT", excel.Texte(3, 4));
                Assert.Equal("69002", excel.Texte(4, 9));
                Assert.Equal("Zenrevio : votre envoi est prêt à partir.", excel.Texte(3, 12));
            }
        }

        [Fact]
        public void L_apercu_montre_le_bulletin_de_la_ligne_choisie()
        {
            string journal = Excel002.Navigateur();
            using (var excel = new Excel002(Envoi("M001")))
            {
                excel.Feuille.Cells[3, 2].Select();
                excel.Host.Click(excel.Controle<RibbonButton>("btnViewDigiposte"));
                string apercu = Excel002.Ouvert(journal).Split('#')[0];
                Assert.Contains("Matricule : M001", Pdf.Textes(apercu)[0]);
                Assert.True(excel.Controle<RibbonButton>("btnBAT").Enabled);
            }
        }

        [Fact]
        public void Les_bulletins_sont_deposes_dans_le_coffre_Digiposte_de_chaque_salarie()
        {
            using (var excel = new Excel002(Envoi("M001")))
            {
                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fenetre<LanceEnvoi>(f => Reponses.Clique(f, "btnEnvoyer")))
                     .Puis(r.Boite("Traitement d'envoi Zenrevio terminé"));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnSendDigiposte"));
                    Assert.Equal(0, r.Restantes);
                    Assert.Contains("courriers envoyés : 1", r.Messages[0]);
                }
                Assert.Contains("Dépôt Digiposte pris en compte (1 page(s))", excel.Texte(3, 12));
                Assert.Equal("Digiposte", excel.Texte(3, 13));
                Assert.Equal("N", excel.Texte(3, 1));
                string depot = excel.Envois("EnvoiCourrierSansRetourFichierV3").Single();
                string requete = File.ReadAllText(Path.Combine(depot, "request.xml"));
                Assert.Contains("<TypeCourrier>digiposte</TypeCourrier>", requete);
                Assert.Contains("<DepositType>PAYSLIP</DepositType>", requete);
                Assert.Contains("<ExternalID>M001</ExternalID>", requete);
                Assert.Contains("<ArchivageDigiposte>600</ArchivageDigiposte>", requete);
                Assert.True(File.Exists(Path.Combine(envoyes, "paie-1.pdf")));
            }
        }

        [Fact]
        public void Le_suivi_liste_les_depots_du_compte()
        {
            using (var excel = new Excel002(Classeur("Nom de l'envoi : paie;\n")))
            {
                var co = new Authentification { Login = "client1", UserName = "Paul Martin" };
                var depot = new ParametresEnvoi
                {
                    TypeCourrier = ComMediaType.digiposte, CodeVentilation = "paie",
                    Destinataire = new DestinataireCourrier { DestAdrsLine1 = "M. Jean DUPONT", ExternalID = "M001" },
                    AttachedFiles = new[] { new EsycomFile { FileName = "paie-1.pdf", FileData = File.ReadAllBytes(Pdf.Ecrit(Path.Combine(aEnvoyer, "paie-1.pdf"), new[] { "20;20;Bulletin" })) } }
                };
                using (var service = ToolsService.Create())
                    Assert.DoesNotContain("Erreur", service.EnvoiCourrierSansRetourFichierV3(co, depot, null).Message);

                string[] lignes = null;
                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fenetre<frmEnvois>(f =>
                    {
                        var grille = Reponses.Tous(f).OfType<DataGridView>().Single();
                        lignes = grille.Rows.Cast<DataGridViewRow>().Select(l => string.Join("|", l.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                        f.Close();
                    }));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnSuiviDigiposte"));
                    Assert.Equal(0, r.Restantes);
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
            digiposte.ExtractToFile(fichier);
            digiposte.SetParametre(ParamName.AfficheOption, "false");
            using (var excel = new Excel002(Classeur()))
            {
                Assert.False(excel.Ruban.Tabs.SelectMany(t => t.Groups).Single(g => g.Name == "grpOptionDigiposte").Visible);
                using (var r = new Reponses())
                {
                    r.Puis(Reponses.Fichier(fichier));
                    excel.Host.Click(excel.Controle<RibbonButton>("btnGlobalParametersDigiposte"));
                    Assert.Equal(0, r.Restantes);
                }
                Assert.True(excel.Ruban.Tabs.SelectMany(t => t.Groups).Single(g => g.Name == "grpOptionDigiposte").Visible);
                Assert.True(digiposte.GetBooleanParametre(ParamName.AfficheOption));
            }
        }
    }
}
