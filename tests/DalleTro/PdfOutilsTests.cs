/*
 * Tests DalleTro's lower-level PDF tools one by one: plain and duplex merging, font migration,
 * logo and signature stamping, page extraction, reading the text inside a zone, reading a value
 * after a label, parsing a recipient address and resizing pages to A4. Sources come from Pdf.Ecrit
 * or from iTextSharp directly. Where a method takes an iTextSharp PdfReader by ref, the test opens
 * the reader, passes it in and closes it after the DalleTro instance is disposed. Results are
 * checked by reading the output back, through the Pdf helpers or straight from iTextSharp page
 * dictionaries.
 */
using System.IO;
using System.Linq;
using Xunit;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Dll = global::DalleTro.DalleTro;

namespace Tests.DalleTro
{
    /// <summary>Merging, extracting pages, reading zones and labelled values, signature stamp, margins.</summary>
    public class PdfOutilsTests
    {
        /// <summary>
        /// TestEnv.Init runs before every test, once per new instance of the class.
        /// </summary>
        public PdfOutilsTests() { TestEnv.Init(); }

        [Fact]
        public void La_fusion_recto_verso_ajoute_une_page_blanche_apres_un_fichier_impair()
        {
            var dir = TestEnv.NewFolder("fusion");
            var un = Pdf.Ecrit(Path.Combine(dir, "un.pdf"), new[] { "20;20;UN" });
            var deux = Pdf.Ecrit(Path.Combine(dir, "deux.pdf"), new[] { "20;20;DEUX-A" }, new[] { "20;20;DEUX-B" });
            // Both files are passed in memory as EsycomFile name and bytes, in the order un then
            // deux.
            var fichiers = new[] { un, deux }.Select(f => new EsycomFile { FileName = Path.GetFileName(f), FileData = File.ReadAllBytes(f) }).ToArray();
            using (var dll = new Dll())
            {
                // The plain merge writes the target path and also returns its bytes under the name
                // given.
                var simple = dll.CreateMergedPDF(Path.Combine(dir, "simple.pdf"), fichiers, "simple.pdf");
                var rv = dll.CreateMergedPDFRectoVerso(Path.Combine(dir, "rv.pdf"), fichiers, "rv.pdf");

                Assert.Equal("simple.pdf", simple.FileName);
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "simple.pdf")), simple.FileData);
                Assert.Equal(3, Pdf.Textes(Path.Combine(dir, "simple.pdf")).Length);
                var textes = Pdf.Textes(Path.Combine(dir, "rv.pdf"));
                // un has 1 page, so the duplex merge adds a blank after it: 1 + 1 + 2 = 4, with
                // DEUX-A at index 2 on a front side.
                Assert.Equal(4, textes.Length);
                Assert.Contains("UN", textes[0]);
                Assert.Contains("DEUX-A", textes[2]);
            }
        }

        [Fact]
        public void La_migration_remplace_la_police_de_la_premiere_page_par_Arial()
        {
            var pdf = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("migration"), "lettre.pdf"), Pdf.Lettre(Pdf.Dupont));
            using (var dll = new Dll())
                dll.MigratePDF(pdf);

            var reader = new PdfReader(pdf);
            // Every font listed on page 1 must now have Arial as its BaseFont.
            var polices = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            Assert.NotEmpty(polices.Keys);
            foreach (PdfName nom in polices.Keys)
                Assert.Equal(new PdfName("Arial"), polices.GetAsDict(nom).Get(PdfName.Basefont));
            reader.Close();
            // The text must still be extractable after the font swap.
            Assert.Contains("DUPONT", Pdf.Textes(pdf)[0]);

            // A Type3 font has no BaseFont: it is left as it is and the document is kept.
            var type3 = Path.Combine(TestEnv.NewFolder("migration-type3"), "lettre.pdf");
            using (var fs = new FileStream(type3, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                // A one-glyph Type3 font whose glyph 'x' is drawn as a rectangle path.
                var police = new Type3Font(writer, new[] { 'x' }, false);
                police.DefineGlyph('x', 500, 0, 0, 500, 500).Rectangle(0, 0, 500, 500);
                var cb = writer.DirectContent;
                cb.BeginText();
                cb.SetFontAndSize(police, 12);
                cb.ShowText("x");
                cb.EndText();
                doc.Close();
            }
            using (var dll = new Dll())
                dll.MigratePDF(type3);
            // After migration the file must still open with its single page.
            Assert.Equal(1, Pdf.Pages(type3));
        }

        [Fact]
        public void Un_logo_introuvable_laisse_le_pdf_intact()
        {
            var dir = TestEnv.NewFolder("logo");
            var pdf = Pdf.Ecrit(Path.Combine(dir, "lettre.pdf"), Pdf.Lettre(Pdf.Dupont));
            // The bytes from before the call are kept to show that the file is unchanged when the
            // image is missing.
            var avant = File.ReadAllBytes(pdf);
            using (var dll = new Dll())
                Assert.ThrowsAny<System.Exception>(() => dll.AddLogoToPDF(pdf, Path.Combine(dir, "absent.png"), false));
            Assert.Equal(avant, File.ReadAllBytes(pdf));
        }

        [Fact]
        public void Les_pages_demandees_sont_extraites_dans_un_fichier_lisible()
        {
            var dir = TestEnv.NewFolder("extraire");
            var src = Pdf.Ecrit(Path.Combine(dir, "src.pdf"), new[] { "20;20;P1" }, new[] { "20;20;P2" }, new[] { "20;20;P3" });
            var reader = new PdfReader(src);
            using (var dll = new Dll())
            {
                // Pages 2 through 3, counted from 1, are copied into out.pdf. The reader is still
                // open afterwards and the test closes it.
                dll.ExtractPages(ref reader, Path.Combine(dir, "out.pdf"), 2, 3);
            }
            reader.Close();
            Assert.Equal(new[] { "P2", "P3" }, Pdf.Textes(Path.Combine(dir, "out.pdf")).Select(t => t.Trim()));
        }

        [Fact]
        public void Le_texte_lu_est_celui_de_la_zone_seulement()
        {
            var dir = TestEnv.NewFolder("zone");
            // DANS sits at x 110, y 50, HORS at x 180 and DESSOUS at y 150.
            var src = Pdf.Ecrit(Path.Combine(dir, "z.pdf"), new[] { "110;50;DANS", "180;50;HORS", "110;150;DESSOUS" });
            var reader = new PdfReader(src);
            using (var dll = new Dll())
            {
                // Left 100 mm, top 40 mm, 50 mm wide and 30 mm high: the zone ends at 150 mm.
                string texte = dll.DecoupePdfReader(ref reader, 100, 40, 50, 30, 1, "Simple", "ADRESSE");
                // The vertical range runs from 40 to 70, so DESSOUS at y 150 falls outside, as
                // does HORS at x 180, past 150.
                Assert.Contains("DANS", texte);
                Assert.DoesNotContain("HORS", texte);
                Assert.DoesNotContain("DESSOUS", texte);
                // The zone text lists left, top, height and width, so (100:40:30:50) is the same
                // rectangle as in the call above.
                Assert.Equal("DANS", dll.ChercheCodeRegroupementDansPdfParZone(ref reader, "Zone regroupement (100:40:30:50)", 1, "Simple"));
                // The "PDFTOOLS" reader rebuilds the lines of the zone from a one-page copy.
                dll.LocalOriginePDFPath = src;
                // LocalOriginePDFPath must be set before the PDFTOOLS read, and each line it
                // returns ends with a newline.
                Assert.Equal("DANS\n", dll.DecoupePdfReader(ref reader, 100, 40, 50, 30, 1, "PDFTOOLS", "ADRESSE"));
            }
            reader.Close();
        }

        [Fact]
        public void La_valeur_est_lue_apres_son_libelle_selon_la_longueur_demandee()
        {
            var dir = TestEnv.NewFolder("code");
            var src = Pdf.Ecrit(Path.Combine(dir, "c.pdf"), new[] { "20;30;Client : C001 suite", "20;40;Dossier : AB-12 XY Z", "20;50;Numéro :", "20;55;N789 reste" });
            var reader = new PdfReader(src);
            using (var dll = new Dll())
            {
                // Length 0 gives the word after the label and stops before "suite".
                Assert.Equal("C001", dll.ChercheCodeRegroupementDansPdf(ref reader, "Client :", 0, 1, "Simple"));
                // -1 keeps "AB-12 XY" from "AB-12 XY Z", dropping its last word.
                Assert.Equal("AB-12 XY", dll.ChercheCodeRegroupementDansPdf(ref reader, "Dossier :", -1, 1, "Simple"));
                // A positive length takes that many characters, so 4 gives AB-1.
                Assert.Equal("AB-1", dll.ChercheCodeRegroupementDansPdf(ref reader, "Dossier :", 4, 1, "Simple"));
                // Nothing follows "Numéro :" on its own line, so N789 is taken from the next line
                // at y 55, with -2 and with 0 alike.
                Assert.Equal("N789", dll.ChercheCodeRegroupementDansPdf(ref reader, "Numéro :", -2, 1, "Simple"));
                Assert.Equal("N789", dll.ChercheCodeRegroupementDansPdf(ref reader, "Numéro :", 0, 1, "Simple"));
                // "Aucun" as the label gives an empty value.
                Assert.Equal("", dll.ChercheCodeRegroupementDansPdf(ref reader, "Aucun", 0, 1, "Simple"));
                // This overload takes the file path instead of a reader and gives the same value.
                Assert.Equal("C001", dll.ChercheCodeRegroupementDansPdf("Client :", 0, 1, "Simple", src));
            }
            reader.Close();
        }

        [Fact]
        public void L_adresse_du_destinataire_et_son_email_du_carnet_sont_lus()
        {
            var dir = TestEnv.NewFolder("adresse");
            var src = Pdf.Ecrit(Path.Combine(dir, "a.pdf"),
                Pdf.Lettre(new[] { "SARL DURAND", "Service comptable", "33000 BORDEAUX" }, "20;100;Client : C001", "20;105;Tel : 0601020304"));
            var reader = new PdfReader(src);
            var dest = new DestinataireCourrier();
            using (var dll = new Dll())
            {
                // The zone is left 100, top 40, 100 wide and 50 high. The value after "Client :"
                // is looked up in the address book lines, which have the form code;email;type, and
                // "Tel :" gives the mobile number.
                dll.ChercheAdresseDansPdf(ref reader, 100, 40, 100, 50, 1, ref dest, "Client :", "Tel :", "Simple", "",
                    new[] { "C999;autre@example.com;papier", "C001;compta@durand.example;Chorus" });
            }
            reader.Close();
            // The last address line is split into postcode and city, and the lines before it fill
            // DestAdrsLine1 and DestAdrsLine2.
            Assert.Equal(new[] { "SARL DURAND", "Service comptable" }, new[] { dest.DestAdrsLine1, dest.DestAdrsLine2 });
            // FR is set as the country when no country line follows the city.
            Assert.Equal(new[] { "33000", "BORDEAUX", "FR" }, new[] { dest.DestCP, dest.DestCity, dest.DestPays });
            // C001 matches the second book entry, so its email is used and its third field,
            // Chorus, sets IsChorus. The C999 entry has no effect.
            Assert.Equal("compta@durand.example", dest.DestEmail);
            Assert.True(dest.IsChorus);
            Assert.Equal("0601020304", dest.DestGSMNumber);
        }

        [Fact]
        public void Une_adresse_etrangere_prend_le_code_du_pays_de_sa_derniere_ligne()
        {
            var dir = TestEnv.NewFolder("etranger");
            var src = Pdf.Ecrit(Path.Combine(dir, "a.pdf"), new[] { "110;50;Mme Eva MEIER", "110;55;Hauptstrasse 5", "110;60;8001 ZURICH", "110;65;SUISSE" });
            var reader = new PdfReader(src);
            var dest = new DestinataireCourrier();
            using (var dll = new Dll())
            {
                dll.ChercheAdresseDansPdf(ref reader, 100, 40, 100, 50, 1, ref dest, "", "", "Simple");
            }
            reader.Close();
            // SUISSE becomes CH and is not kept as an address line. The postcode and city come
            // from the line above it, and DestAdrsLine3 stays empty.
            Assert.Equal(new[] { "CH", "8001", "ZURICH", "" }, new[] { dest.DestPays, dest.DestCP, dest.DestCity, dest.DestAdrsLine3 });
        }

        [Fact]
        public void La_signature_est_apposee_sur_la_page_demandee()
        {
            var dir = TestEnv.NewFolder("signature");
            var src = Pdf.Ecrit(Path.Combine(dir, "s.pdf"), new[] { "20;20;P1" }, new[] { "20;20;P2" });
            var image = Path.Combine(dir, "sig.png");
            using (var bmp = new System.Drawing.Bitmap(40, 20)) bmp.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            var sortie = Path.Combine(dir, "signe.pdf");
            using (var dll = new Dll())
            {
                // Stamps the image on page 2 at the position and size given, reading the source
                // from bytes and writing the result to sortie.
                dll.AjouteSignatureGraphique(File.ReadAllBytes(src), sortie, image, 2, 100, 100, 80, 40);
            }
            var reader = new PdfReader(sortie);
            // Only page 2 gains an XObject resource, the one that holds the stamped image.
            Assert.Null(reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject));
            Assert.NotNull(reader.GetPageN(2).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject));
            reader.Close();
        }

        [Fact]
        public void Les_marges_ramenent_chaque_page_au_format_A4()
        {
            var dir = TestEnv.NewFolder("marge");
            var src = Path.Combine(dir, "letter.pdf");
            using (var fs = new FileStream(src, FileMode.Create))
            {
                // A US Letter page is used as input, so resizing to A4 has a real effect.
                var doc = new Document(PageSize.Letter);
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new Paragraph("LETTRE US"));
                doc.Close();
            }
            using (var dll = new Dll())
            {
                // The file is rewritten in place, and the same bytes are returned.
                var octets = dll.AjouterMargePDF(src, true);
                Assert.Equal(File.ReadAllBytes(src), octets);
            }
            var reader = new PdfReader(src);
            // Width and height are compared to A4 at zero decimal places.
            Assert.Equal(PageSize.A4.Width, reader.GetPageSize(1).Width, 0);
            Assert.Equal(PageSize.A4.Height, reader.GetPageSize(1).Height, 0);
            reader.Close();
            Assert.Contains("LETTRE US", Pdf.Textes(src)[0]);
            // After the rewrite, Pdf.Repare is expected to return false.
            Assert.False(Pdf.Repare(src));
        }
    }
}
