using System.IO;
using System.Linq;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>
    /// The customer-specific imports the add-in holds (no ribbon control starts them): each one
    /// called on PDFs laid out as its code reads them, listing one mailing a row.
    /// </summary>
    public class ImportsTests
    {
        private readonly Parametres courrier;

        public ImportsTests()
        {
            courrier = Classeur.Connecte("Courrier");
            // These imports look for the chosen background page in its folder, none chosen.
            courrier.SetParametre(ParamName.DossierFondDePage, TestEnv.NewFolder("fonds"));
        }

        private static string Lot(string nom, params string[][] pages) => Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("lot"), nom), pages);

        /// <summary>The rows written from row 3: "Réf du courrier|Adresse Ligne 1|Adresse Ligne 2|CP|Resultat".</summary>
        private static string[] Lignes(Classeur excel)
            => Enumerable.Range(3, 10).TakeWhile(l => excel.Texte(l, 1) != "")
                .Select(l => string.Join("|", new[] { 3, 4, 5, 9, 12 }.Select(c => excel.Texte(l, c)))).ToArray();

        private static Dialogues Parametres_puis_fichier(string fichier)
            => new Dialogues().Fenetre<global::BrideVio.dglParamPdf>(f => Dialogues.Clique(f, "btnOk")).Fichier(fichier)
                .Boite("Voulez-vous importer d'autres fichiers PDF", "No");

        [Fact]
        public void IXROLIX_les_bulletins_sont_regroupes_par_le_matricule_ecrit_au_dessus_de_son_libelle()
        {
            string lot = Lot("bulletins.pdf",
                new[] { "110;50;M. Jean DUPONT", "110;55;12 rue des Lilas", "110;60;75011 PARIS", "20;100;E0042", "20;105;MATRICULE :", "20;120;Bulletin de janvier" },
                new[] { "20;40;Suite du bulletin" },
                new[] { "110;50;Mme Anne MARTIN", "110;55;3 place Bellecour", "110;60;69002 LYON", "20;100;E0077", "20;105;MATRICULE :" },
                new[] { "110;50;M. Jean DUPONT", "110;55;12 rue des Lilas", "110;60;75011 PARIS", "20;100;E0042", "20;105;MATRICULE :", "20;120;Bulletin de février" });
            using (var excel = new Classeur("Nom"))
            using (var d = Parametres_puis_fichier(lot))
            {
                Prive.Appelle(excel.Ruban, "ImportBulletinsIXROLIX");
                Assert.Empty(d.Inattendus);
                Assert.Equal(0, d.Restants);
                var lignes = Lignes(excel);
                Assert.Equal(2, lignes.Length);
                Assert.Contains("E0042|M. Jean DUPONT|12 rue des Lilas|75011|Zenrevio : Votre envoi est prêt à partir!", lignes);
                Assert.Contains("E0077|Mme Anne MARTIN|3 place Bellecour|69002|Zenrevio : Votre envoi est prêt à partir!", lignes);
                Assert.Equal("3", excel.Texte(lignes[0].StartsWith("E0042") ? 3 : 4, 2));
            }
        }

        [Fact]
        public void Zalbera_le_nom_lu_sous_A_L_ATTENTION_DE_entre_dans_l_adresse()
        {
            string lot = Lot("factures.pdf",
                new[] { "110;50;SOCIETE ALPHA", "110;55;5 avenue Foch", "110;60;75016 PARIS", "110;85;A L'ATTENTION DE:", "110;90;M. Paul DURAND", "20;120;Facture F1" });
            using (var excel = new Classeur("Nom"))
            using (var d = Parametres_puis_fichier(lot))
            {
                Prive.Appelle(excel.Ruban, "ImportFacturesZalbera");
                Assert.Empty(d.Inattendus);
                Assert.Equal(0, d.Restants);
                Assert.Equal(new[] { "|SOCIETE ALPHA|M. Paul DURAND|75016|Zenrevio : Votre envoi est prêt à partir!" }, Lignes(excel));
                Assert.Equal("5 avenue Foch", excel.Texte(3, 6));
            }
        }

        [Fact]
        public void DorroZa_bulletin_et_releve_d_un_matricule_partent_ensemble()
        {
            courrier.SetParametre(ParamName.CodeRegroupement, "Matricule");
            string bulletins = Lot("bulletins.pdf",
                new[] { "102;8;Matricule", "102;14;0012345", "110;50;M. Jean DUPONT", "110;55;12 rue des Lilas", "110;60;75011 PARIS", "20;120;Bulletin" },
                new[] { "102;8;Matricule", "102;14;0067890", "110;50;Mme Anne MARTIN", "110;55;3 place Bellecour", "110;60;69002 LYON", "20;120;Bulletin" });
            string releves = Lot("releves.pdf", new[] { "185;10;0012345", "20;60;Relevé cadre" });
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                d.Fichier(bulletins).Fichier(releves).Fichier(null).Fichier(null).Fichier(null).Fichier(null);
                Prive.Appelle(excel.Ruban, "ImportPDFDorroZa");
                Assert.Empty(d.Inattendus);
                Assert.Equal(0, d.Restants);
                var lignes = Lignes(excel);
                Assert.Equal(2, lignes.Length);
                Assert.Contains("0012345|M. Jean DUPONT|12 rue des Lilas|75011|Zenrevio : Votre envoi est prêt à partir!", lignes);
                Assert.Contains("0067890|Mme Anne MARTIN|3 place Bellecour|69002|Zenrevio : Votre envoi est prêt à partir!", lignes);
                int dupont = lignes[0].StartsWith("0012345") ? 3 : 4;
                // The statement follows the pay slip in the same mailing, starting on a recto.
                var pages = Pdf.Textes(excel.Texte(dupont, 14).Replace('\\', '/'));
                Assert.Contains("Bulletin", pages.First());
                Assert.Contains("Relevé cadre", pages.Last());
            }
        }

        [Fact]
        public void Prirodex_la_traite_rejoint_la_facture_de_meme_numero_de_piece_et_le_client_est_readresse()
        {
            string factures = Lot("factures.pdf",
                new[] { "110;50;SARL BETA", "110;55;8 rue Neuve", "110;60;33000 BORDEAUX", "20;100;N° de pièce", "20;105;Client Pièce", "20;110;FAC 123 456", "20;130;Facture" });
            // A page of bills of exchange: three bands of 99 mm, the marker then the number "B / A" on the eighth line.
            string[] Traite(int haut, string numero) => new[] { "PRIRODEX BRIMELIN", "Lettre de change", "a", "b", "c", "d", "e", numero }
                .Select((t, i) => "20;" + (haut + 10 + 5 * i) + ";" + t).ToArray();
            string traites = Lot("traites.pdf", Traite(0, "456 / 123").Concat(Traite(99, "999 / 888")).ToArray());
            // The customers' workbook: number, then the new address (E) and an e-mail copy (H).
            string clients = Path.Combine(TestEnv.NewFolder("clients"), "clients.xlsx");
            File.WriteAllText(clients, "Client;B;C;D;Adresse;Adresse 2;Adresse 3;Email;I;Statut\n123;;;;SARL BETA|Service compta|8 rue Neuve|33000 BORDEAUX;;;compta@beta.example;;O\n");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                d.Fichier(factures).Fichier(traites).Fichier(clients);
                Prive.Appelle(excel.Ruban, "ImportPDFPrirodex");
                Assert.Empty(d.Inattendus);
                Assert.Equal(0, d.Restants);
                var lignes = Lignes(excel);
                Assert.Equal(3, lignes.Length);
                Assert.Contains("123|456|SARL BETA|Service compta|33000|Zenrevio : Votre envoi est prêt à partir!", lignes);
                Assert.Contains("123|456|Envoi par Email|compta@beta.example|00000|Zenrevio : Votre envoi est prêt à partir!", lignes);
                Assert.Contains("||||Zenrevio : Traite sans facture correspondante !", lignes);
                int facture = Enumerable.Range(3, 3).Single(l => excel.Texte(l, 5) == "Service compta");
                // The bill of exchange follows its invoice in the same mailing, starting on a recto.
                var pages = Pdf.Textes(excel.Texte(facture, 14).Replace('\\', '/'));
                Assert.Contains("Facture", pages.First());
                Assert.Contains("Lettre de change", pages.Last());
            }
        }
    }
}
