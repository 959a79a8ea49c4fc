/*
 * Runs the DalleTro split, group and finish steps end to end on small PDFs from Pdf.Ecrit, where
 * each page is an array of "x;y;text" strings. SimpleExctractionPDF cuts one print run into
 * letters by reading the address zone set by the Calc fields. GrouperPdf and GrouperPdfV2 merge
 * letters that share a CodeRegroupement into one duplex mailing. ConstruitPliAEnvoyer and the
 * blank-page methods finish a single letter file. Every test builds its inputs in a fresh folder
 * from TestEnv.NewFolder, disposes the DalleTro instance with using, and checks page counts and
 * page texts read back from the files written.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZALLELOR.ClassLibrary;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Dll = global::DalleTro.DalleTro;

namespace Tests.DalleTro
{
    /// <summary>Splitting a print run into letters, grouping them into mailings, building the letter PDF.</summary>
    public class DecoupeGroupeTests
    {
        /// <summary>
        /// TestEnv.Init runs before every test, because xUnit creates a new instance of the class
        /// for each test.
        /// </summary>
        public DecoupeGroupeTests() { TestEnv.Init(); }

        [Fact]
        public void Un_lot_est_decoupe_en_courriers_a_chaque_nouvelle_adresse()
        {
            var dir = TestEnv.NewFolder("decoupe");
            // There are three pages: Dupont's letter, a continuation page whose only text sits at
            // x 20, left of the zone that starts at CalcLeft 100, and Martin's letter. Only pages
            // 1 and 3 give an address in the zone.
            var lot = Pdf.Ecrit(Path.Combine(dir, "lot.pdf"),
                Pdf.Lettre(Pdf.Dupont),
                new[] { "20;40;suite du courrier" },
                Pdf.Lettre(Pdf.Martin));
            // The zone is left 100, top 40, 100 wide and 50 high, and TypeRupture "adresse" breaks
            // on the address. "Aucun" is the grouping label and the new-document label; used as a
            // label in PdfOutilsTests, it gives an empty value.
            var p = new ParametresPdfAEnvoyer
            {
                Pdfs = new[] { lot }, DossierAEnvoyer = TestEnv.NewFolder("envoi") + Path.DirectorySeparatorChar,
                CalcLeft = 100, CalcTop = 40, CalcWidth = 100, CalcHeight = 50,
                CodeRegroupement = "Aucun", CodeNewDocument = "Aucun", Methode = "Simple", TypeRupture = "adresse"
            };
            // ordre is passed by reference, so the call can update it.
            int ordre = 0;
            using (var dll = new Dll())
            {
                var envois = dll.SimpleExctractionPDF(p, ref ordre);

                // Pages 1 and 2 form Dupont's letter and page 3 forms Martin's, so the counts are
                // 2 and then 1, in file order.
                Assert.Equal(new[] { 2, 1 }, envois.Select(e => e.NbPages));
                Assert.Equal(new[] { "75011", "69002" }, envois.Select(e => e.Destinataire.DestCP));
                Assert.Equal("M. Jean DUPONT", envois[0].Destinataire.DestAdrsLine1);
                Assert.Equal("LYON", envois[1].Destinataire.DestCity);
                // Each letter has its own file, and the real page count of that file matches the
                // NbPages it reports.
                Assert.All(envois, e => Assert.Equal(e.NbPages, Pdf.Pages(e.FullPathPdf)));
                // Index 1 is the second page of Dupont's file, which shows that the continuation
                // page stayed with the letter before it.
                Assert.Contains("suite du courrier", Pdf.Textes(envois[0].FullPathPdf)[1]);
            }
        }

        [Fact]
        public void En_facture_le_dernier_courrier_sans_email_garde_son_propre_regroupement()
        {
            var dir = TestEnv.NewFolder("facture");
            // Dupont's letter has an email line and invoice F1 below its address, a continuation
            // page follows, and Martin's letter has invoice F2 but no email line.
            var lot = Pdf.Ecrit(Path.Combine(dir, "factures.pdf"),
                Pdf.Lettre(Pdf.Dupont, "20;100;Email : jean@dupont.example", "20;110;Facture : F1"),
                new[] { "20;40;suite" },
                Pdf.Lettre(Pdf.Martin, "20;110;Facture : F2"));
            // CodeMail and RefInterne are the labels whose following values are read as the
            // recipient's email and the internal reference.
            var p = new ParametresPdfAEnvoyer
            {
                Pdfs = new[] { lot }, DossierAEnvoyer = TestEnv.NewFolder("envoi") + Path.DirectorySeparatorChar,
                CalcLeft = 100, CalcTop = 40, CalcWidth = 100, CalcHeight = 50, CodeMail = "Email :", RefInterne = "Facture :",
                CodeRegroupement = "Aucun", CodeNewDocument = "Aucun", Methode = "Simple", TypeRupture = "adresse"
            };
            int ordre = 0;
            using (var dll = new Dll())
            {
                // The third argument, true, selects the invoice handling that the assertions below
                // describe.
                var envois = dll.SimpleExctractionPDF(p, ref ordre, true);

                // The first letter has an email, and its grouping code is its invoice number, F1.
                Assert.Equal("F1", envois[0].CodeRegroupement);
                Assert.Equal("", envois[1].Destinataire.DestEmail);
                Assert.Equal("F2", envois[1].RefInterne);
                // The last letter has no email: it still records F2 as RefInterne, but its
                // grouping code is something other than F2.
                Assert.NotEqual("F2", envois[1].CodeRegroupement);
            }
        }

        [Fact]
        public void Les_courriers_de_meme_code_sont_fusionnes_en_un_pli_qui_commence_au_recto()
        {
            var dir = TestEnv.NewFolder("grouper");
            var a = Pdf.Ecrit(Path.Combine(dir, "a.pdf"), new[] { "20;20;A1" });
            var b = Pdf.Ecrit(Path.Combine(dir, "b.pdf"), new[] { "20;20;B1" }, new[] { "20;20;B2" }, new[] { "20;20;B3" });
            var c = Pdf.Ecrit(Path.Combine(dir, "c.pdf"), new[] { "20;20;C1" });
            // a and b share the grouping code C1 and c alone has C2, with page counts of 1, 3 and
            // 1.
            var p = new ParametresPdfAEnvoyer
            {
                RectoVerso = true,
                InfoPdfs = new[]
                {
                    new InfoEnvoi { FullPathPdf = a, CodeRegroupement = "C1", CodeNewDocument = "a", NbPages = 1, NumPage = 1 },
                    new InfoEnvoi { FullPathPdf = b, CodeRegroupement = "C1", CodeNewDocument = "b", NbPages = 3, NumPage = 2 },
                    new InfoEnvoi { FullPathPdf = c, CodeRegroupement = "C2", CodeNewDocument = "c", NbPages = 1, NumPage = 3 }
                }
            };
            var sortie = TestEnv.NewFolder("plis") + Path.DirectorySeparatorChar;
            using (var dll = new Dll())
            {
                // Files listed in InfoPdfs are merged from dir into sortie, and one result comes
                // back for each grouping code.
                var plis = dll.GrouperPdf(p, dir, sortie, true);

                Assert.Equal(2, plis.Length);
                var pli = plis.Single(x => x.CodeRegroupement == "C1");
                // The merged file is named after the first file, followed by the number of files
                // grouped.
                Assert.EndsWith("a.pdf ! 2 fichiers groupés.pdf", pli.FullPathPdf);
                // a (1 page) gets a blank back page, b (3 pages) one too: 2 + 4.
                Assert.Equal(6, pli.NbPages);
                var textes = Pdf.Textes(pli.FullPathPdf);
                Assert.Equal(6, textes.Length);
                // Page index 1 is the blank back of A1, which is why B1 starts at index 2, on a
                // front side.
                Assert.Contains("A1", textes[0]);
                Assert.Contains("B1", textes[2]);
                // Once merged, source file a no longer exists in dir.
                Assert.False(File.Exists(a));
            }
        }

        [Fact]
        public void Un_document_en_plusieurs_fichiers_recoit_sa_page_blanche_a_sa_fin()
        {
            // Document a: 1 page; document b: 1 page then 2 pages, 3 in all. In duplex each ends on a
            // blank back page, the one of b after B3, not inside b.
            foreach (bool v2 in new[] { false, true })
            {
                // Each pass uses its own folder, so the GrouperPdf run and the GrouperPdfV2 run
                // work on separate files.
                var dir = TestEnv.NewFolder(v2 ? "document-v2" : "document");
                var p = new ParametresPdfAEnvoyer
                {
                    RectoVerso = true,
                    InfoPdfs = new[]
                    {
                        new InfoEnvoi { FullPathPdf = Pdf.Ecrit(Path.Combine(dir, "a.pdf"), new[] { "20;20;A1" }), CodeRegroupement = "C1", CodeNewDocument = "a", NbPages = 1, NumPage = 1 },
                        new InfoEnvoi { FullPathPdf = Pdf.Ecrit(Path.Combine(dir, "b1.pdf"), new[] { "20;20;B1" }), CodeRegroupement = "C1", CodeNewDocument = "b", NbPages = 1, NumPage = 2 },
                        new InfoEnvoi { FullPathPdf = Pdf.Ecrit(Path.Combine(dir, "b2.pdf"), new[] { "20;20;B2" }, new[] { "20;20;B3" }), CodeRegroupement = "C1", CodeNewDocument = "b", NbPages = 2, NumPage = 3 }
                    }
                };
                var sortie = TestEnv.NewFolder("plis") + Path.DirectorySeparatorChar;
                using (var dll = new Dll())
                {
                    // Both methods must give a single mailing, because all three files share C1.
                    var pli = (v2 ? dll.GrouperPdfV2(p, dir, sortie, true) : dll.GrouperPdf(p, dir, sortie, true)).Single();
                    // The count alone cannot show where the blank page went: a blank after b1
                    // would also give 2 + 2 + 2 = 6 pages, so the texts are checked below.
                    Assert.Equal(6, pli.NbPages);
                    var textes = Pdf.Textes(pli.FullPathPdf).Select(t => t.Trim()).ToArray();
                    // Indexes 1 and 5 are the blanks. B2 at index 3, directly after B1, shows that
                    // no blank was put between the two files of document b.
                    Assert.Equal(new[] { "A1", "B1", "B2", "B3" }, new[] { textes[0], textes[2], textes[3], textes[4] });
                    // The final blank page carries a marker text, which is how blank pages are
                    // told apart from content pages here.
                    Assert.Contains("IsMailevaOfficeBlankPage", textes[5]);
                }
            }
        }

        [Fact]
        public void Le_pli_recoit_la_page_inseree_le_fond_et_ses_pieces_jointes_sans_page_blanche_finale()
        {
            var dir = TestEnv.NewFolder("pli");
            var lettre = Pdf.Ecrit(Path.Combine(dir, "lettre.pdf"), new[] { "20;20;LETTRE" });
            var insert = Pdf.Ecrit(Path.Combine(dir, "insert.pdf"), new[] { "20;20;INSERT" });
            var pj = Pdf.Ecrit(Path.Combine(dir, "pj.pdf"), new[] { "20;20;PIECE" });
            var fond = Path.Combine(dir, "fond.png");
            // A 20 by 20 PNG serves as the page background, FondDePage.
            using (var bmp = new System.Drawing.Bitmap(20, 20)) bmp.Save(fond, System.Drawing.Imaging.ImageFormat.Png);
            // InsertOu says where PageToInsert goes, here after the last page, and the
            // PiecesJointes are appended after it.
            var envoi = new InfoEnvoi
            {
                FullPathPdf = lettre, FondDePage = fond, InsertOu = "la dernière page",
                PageToInsert = new EsycomFile { FileName = "insert.pdf", FileData = File.ReadAllBytes(insert) },
                PiecesJointes = new[] { new InfoEnvoi { FullPathPdf = pj } }
            };
            using (var dll = new Dll())
            {
                // The result is written back over the letter file, and envoi.NbPages is updated to
                // match.
                dll.ConstruitPliAEnvoyer(envoi, true, 1);

                var textes = Pdf.Textes(lettre);
                // One letter page, plus one inserted page, plus one attachment page makes 3, an
                // odd count that gets no trailing blank.
                Assert.Equal(3, envoi.NbPages);
                Assert.Equal(3, textes.Length);
                Assert.Contains("LETTRE", textes[0]);
                Assert.Contains("INSERT", textes[1]);
                Assert.Contains("PIECE", textes[2]);
                // Page 1 must have an XObject resource dictionary, which is where the background
                // image is expected to sit.
                var reader = new iTextSharp.text.pdf.PdfReader(lettre);
                var xobjets = reader.GetPageN(1).GetAsDict(iTextSharp.text.pdf.PdfName.Resources).GetAsDict(iTextSharp.text.pdf.PdfName.Xobject);
                Assert.NotNull(xobjets);
                reader.Close();
            }
        }

        [Fact]
        public void Les_pages_blanches_marquees_sont_retirees_sauf_en_recto_verso_hors_derniere()
        {
            var dir = TestEnv.NewFolder("blanche");
            var f = Pdf.Ecrit(Path.Combine(dir, "f.pdf"), new[] { "20;20;P1" });
            using (var dll = new Dll())
            {
                // Two blank pages are added after P1, first with false and then with true as the
                // second argument.
                dll.InsertBlankPageToPDF(f, false);
                dll.InsertBlankPageToPDF(f, true);
                Assert.Equal(3, Pdf.Pages(f));
                // Pdf.Repare is expected to return false after each rewrite of the file.
                Assert.False(Pdf.Repare(f));

                // DeleteBlankPage with true removes one of the two blanks and leaves 2 pages.
                dll.DeleteBlankPage(f, true);
                Assert.Equal(2, Pdf.Pages(f));
                Assert.False(Pdf.Repare(f));
                // With false the remaining blank goes too, and only P1 is left.
                dll.DeleteBlankPage(f, false);
                Assert.Equal(new[] { "P1" }, Pdf.Textes(f).Select(t => t.Trim()));
            }
        }
    }
}
