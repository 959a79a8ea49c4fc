/*
 * Exercises the Contralia electronic-signature tab. Tests choose the action and identification,
 * import PDFs into rows, and place visual zones for the active row. They then launch the circuit
 * and read back the PDF sent, the request recorded and the status list. The helpers divide the
 * work: Envoi builds a ready two-page contract row, ImageSignature records a user signature image,
 * PlaceZones drives the page and zone forms, and Lance confirms a launch and returns its summary.
 * Zone positions are given in millimetres and checked in PDF points through Points, with a
 * one-point tolerance.
 */
using System.Drawing;
using System.Drawing.Imaging;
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
    /// <summary>
    /// The electronic-signature tab: action and identification, PDFs to sign, visual signature
    /// zones, the signature circuit with the user's signature image, its status.
    /// </summary>
    public class SignatureTests
    {
        /// <summary>
        /// The "Excel\Signature" section returned by Connecte. Tests write the title row and the
        /// image path into it.
        /// </summary>
        private readonly Parametres signature;

        public SignatureTests() { signature = Classeur.Connecte("Signature"); }

        /// <summary>A contract: the recipient's name in the window, then his e-mail and mobile.</summary>
        private static string[] Contrat(string nom, string email, string mobile)
            => new[] { "150;50;" + nom, "20;100;Email : " + email, "20;105;Mobile : " + mobile, "20;120;Contrat de prestation" };

        /// <summary>The sheet the import leaves: titles on row 2, a two-page contract ready on row 3 (active).</summary>
        private Classeur Envoi()
        {
            // The second page has no recipient, so it stays with the contract, which gives the row
            // 2 pages.
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "contrat-1.pdf"), Contrat("Jean DUPONT", "jean.dupont@client.example", "0612345678"), new[] { "20;40;Conditions générales" });
            signature.SetParametre(ParamName.ZenrevioLigneTitre, "2");
            // Row 2 holds the titles and row 3 the contract. Column 5 is Resultat and column 7 is
            // Fichier.
            return new Classeur("Nom de l'envoi : contrats;", "A envoyer;Nom du destinataire;Email;Mobile;Resultat;Nb Pages;Fichier",
                "O;Jean DUPONT;jean.dupont@client.example;0612345678;Zenrevio : Votre envoi est prêt à partir!;2;" + Classeur.AEnvoyer + "\\contrat-1.pdf");
        }

        /// <summary>The user's signature image, named in the signature settings.</summary>
        private void ImageSignature()
        {
            string image = Path.Combine(TestEnv.NewFolder("image"), "signature.png");
            // A 120 × 40 navy PNG. Tests find it in the sent PDF as an image, not as its colour.
            using (var b = new Bitmap(120, 40))
            {
                using (var g = Graphics.FromImage(b))
                    g.FillRectangle(Brushes.Navy, 0, 0, 120, 40);
                b.Save(image, ImageFormat.Png);
            }
            signature.SetParametre(ParamName.ImageSignature, image);
        }

        /// <summary>"Gérer les signatures visuelles" on the active row: the page, then the zones drawn (mm).</summary>
        private static void PlaceZones(Classeur excel, string page, string expediteur, string destinataire1 = "")
        {
            using (var d = new Dialogues())
            {
                // The page form comes first, then the zone form. Dialogues expects them in that
                // order.
                d.Fenetre<global::BrideVio.dlgNumPage>(f => { f.txtNumPage.Text = page; Dialogues.Clique(f, "btnOk"); })
                 .Fenetre<global::DalleTro.frmZoneSignature>(f =>
                 {
                     // An empty argument leaves the zone unset, so a call can place a sender zone
                     // alone.
                     f.txtSignatureExpediteur.Text = expediteur == "" ? "" : "Zone expéditeur (" + expediteur + ")";
                     f.txtSignatureDestinataire1.Text = destinataire1 == "" ? "" : "Zone destinataire 1 (" + destinataire1 + ")";
                     Dialogues.Clique(f, "btnValider");
                 });
                // Acts on the row currently selected in the sheet, so callers select a cell of row
                // 3 first.
                excel.Clic("btnAddFournisseur");
                Assert.Equal(0, d.Restants);
            }
        }

        /// <summary>
        /// PDF points from millimetres through iTextSharp, for comparing PdfPig bounds.
        /// </summary>
        private static double Points(float mm) => iTextSharp.text.Utilities.MillimetersToPoints(mm);

        /// <summary>"Lancer le circuit": confirmed, then the summary box (its text).</summary>
        private static string Lance(Classeur excel)
        {
            using (var d = new Dialogues())
            {
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnBeginTransaction");
                Assert.Equal(0, d.Restants);
                // Single fails unless exactly one message box was shown.
                return d.Messages.Single();
            }
        }

        [Fact]
        public void L_action_choisie_fixe_ou_libere_le_moyen_d_identification()
        {
            using (var excel = new Classeur("Nom"))
            {
                Assert.True(excel.Onglet("tabContralia").Visible);
                var identification = excel.Controle<RibbonComboBox>("cboIdentification");
                // "Face à face" fixes the identification to a handwritten signature and locks the
                // list.
                excel.Saisit("cboAction", "Face à face");
                Assert.Equal("Signature manuscrite", identification.Text);
                Assert.False(identification.Enabled);
                excel.Saisit("cboAction", "Signer et envoyer");
                Assert.Equal("Aucun", identification.Text);
                Assert.False(identification.Enabled);
                // Only this action lets the user choose the identification.
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                Assert.True(identification.Enabled);
                excel.Saisit("cboIdentification", "Code SMS");
                Assert.Equal("Code SMS", identification.Text);
            }
        }

        [Fact]
        public void Les_PDF_importes_sont_listes_par_signataire_avec_la_zone_par_defaut()
        {
            string lot = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("a-signer"), "contrats.pdf"),
                Contrat("Jean DUPONT", "jean.dupont@client.example", "0612345678"),
                new[] { "20;40;Conditions générales" },
                Contrat("Anne MARTIN", "anne.martin@client.example", "0698765432"));
            using (var excel = new Classeur("Nom"))
            {
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                using (var d = new Dialogues())
                {
                    // The zone is left at its defaults: the name is read in the address window.
                    d.Fenetre<global::BrideVio.dglParamPdfSignature>(f =>
                    {
                        Prive.Champ<RadTextBox>(f, "txtMail").Text = "Email :";
                        Prive.Champ<RadTextBox>(f, "txtMobile").Text = "Mobile :";
                        // The mobile is read as 10 characters after "Mobile :", the length of
                        // "0612345678".
                        Prive.Champ<RadTextBox>(f, "txtLngMobile").Text = "10";
                        Dialogues.Clique(f, "btnOk");
                    }).Fichier(lot).Boite("Voulez-vous importer d'autres fichiers PDF", "No");
                    excel.Clic("btnImportPDFSignature");
                    Assert.Equal(0, d.Restants);
                }
                Assert.Equal("Nom du destinataire", excel.Texte(2, 2));
                // The PDF is read from its end: one row per contract, the last one first.
                var lignes = new[] { 3, 4 }.Select(l => string.Join("|", Enumerable.Range(1, 6).Select(c => excel.Texte(l, c)))).ToArray();
                Assert.Equal(new[] { "O|Anne MARTIN|anne.martin@client.example|0698765432|Zenrevio : Votre envoi est prêt à partir!|1",
                                     "O|Jean DUPONT|jean.dupont@client.example|0612345678|Zenrevio : Votre envoi est prêt à partir!|2" }, lignes);
                // Backslashes in the written path are turned into slashes before Pdf.Textes reads
                // the file. Jean's file holds both of his pages.
                Assert.Equal(2, Pdf.Textes(excel.Texte(4, 7).Replace('\\', '/')).Length);
                // The send reads its title row from the same setting as the import wrote.
                Assert.Equal("2", signature.GetParametre(ParamName.ZenrevioLigneTitre));
            }
        }

        [Fact]
        public void Une_zone_videe_reprend_sa_largeur_et_sa_hauteur_par_defaut()
        {
            using (var excel = new Classeur("Nom"))
            {
                // Emptying both sizes makes the dialog show its defaults, 106 and 45.
                excel.Ruban._RibbonParametersSignature.PdfAdressZoneWidth = "";
                excel.Ruban._RibbonParametersSignature.PdfAdressZoneHeight = "";
                string largeur = null, hauteur = null;
                using (var d = new Dialogues())
                {
                    d.Fenetre<global::BrideVio.dglParamPdfSignature>(f =>
                    {
                        largeur = Prive.Champ<RadTextBox>(f, "txtPdfMarginWidth").Text;
                        hauteur = Prive.Champ<RadTextBox>(f, "txtPdfMarginHeight").Text;
                        // Cancel ends the click with no import. Only the values shown are of
                        // interest.
                        Dialogues.Clique(f, "btnCancel");
                    });
                    excel.Clic("btnImportPDFSignature");
                    Assert.Equal(0, d.Restants);
                }
                Assert.Equal(new[] { "106", "45" }, new[] { largeur, hauteur });
            }
        }

        [Fact]
        public void La_feuille_exportee_en_PDF_est_importee_pour_signature()
        {
            // The three rows become the exported PDF's text. The e-mail after "Email :" fills
            // column 3 of the new sheet.
            using (var excel = new Classeur("Devis n° 12;", "Email : client@exemple.fr;", "Montant : 1200 euros;"))
            {
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                using (var d = new Dialogues())
                {
                    d.Fenetre<global::BrideVio.dglParamPdfSignature>(f =>
                    {
                        Prive.Champ<RadTextBox>(f, "txtMail").Text = "Email :";
                        Dialogues.Clique(f, "btnOk");
                    });
                    excel.Clic("btnExportPDFSignature");
                    Assert.Equal(0, d.Restants);
                }
                Assert.StartsWith("Envoi ", (string)excel.Feuille.Name);
                Assert.Equal("client@exemple.fr", excel.Texte(3, 3));
                string fichier = excel.Texte(3, 7).Replace('\\', '/');
                Assert.Contains("Montant : 1200 euros", Pdf.Textes(fichier)[0]);
            }
        }

        [Fact]
        public void Les_zones_tracees_sont_enregistrees_sous_les_types_que_lit_le_circuit()
        {
            using (var excel = Envoi())
            {
                excel.Feuille.Cells[3, 2].Select();
                // Page 2, with a sender zone at 20 and a recipient zone at 110 from the left edge.
                PlaceZones(excel, "2", "20:230:30:60", "110:230:30:60");

                // Each zone is stored as a workbook property holding its signature type and page,
                // separated by ";".
                Assert.Equal("organizationSignature;2", excel.Propriete("SignF01"));
                Assert.Equal("signatorySignature;2", excel.Propriete("SignD12"));
                dynamic onglet = excel.Host.Excel.ActiveWorkbook.Worksheets["Signatures Visuelles"];
                var zones = ((System.Collections.IEnumerable)onglet.Shapes).Cast<Microsoft.Office.Interop.Excel.Shape>().ToList();
                Assert.Equal(new[] { "SignF01", "SignD12" }, zones.Select(z => z.Name));
                // Zone shapes on the "Signatures Visuelles" sheet are in points: the recipient
                // zone's 110 mm left gives MillimetersToPoints(110), compared to 2 decimals.
                Assert.Equal(iTextSharp.text.Utilities.MillimetersToPoints(110), zones[1].Left, 2);
            }
        }

        [Fact]
        public void Le_circuit_part_avec_l_image_de_signature_sur_chaque_zone_placee()
        {
            ImageSignature();
            using (var excel = Envoi())
            {
                excel.Feuille.Cells[3, 2].Select();
                // Page 1 gets a sender and a recipient zone, and page 2 only a sender zone.
                PlaceZones(excel, "1", "20:230:30:60", "110:230:30:60");
                PlaceZones(excel, "2", "20:100:30:60");
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                excel.Saisit("cboIdentification", "Code e-mail");

                Assert.Contains("courriers envoyés : 1", Lance(excel));
                Assert.Contains("Cycle de signature lancé (2 étape(s), 2 page(s))", excel.Texte(3, 5));
                // Envois gives the folder holding the files sent with the launch, read below as
                // the signed PDF.
                string cycle = Doublures.Envois("LanceScenarioV2").Single();
                string requete = Doublures.Requetes("LanceScenarioV2").Single();
                // "Code e-mail" is sent as this signature type.
                Assert.Contains("<TypeSignature>OTP par Mail</TypeSignature>", requete);
                Assert.Contains("<DestEmail>jean.dupont@client.example</DestEmail>", requete);
                Assert.Contains("<TypeSignature>signatorySignaturePoint1</TypeSignature>", requete);

                // The image fills each sender zone below its 10 mm signature strip.
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(cycle, "contrat-1.pdf")))
                {
                    // Single on page 1 shows that only the sender zone receives the image, even
                    // though two zones were placed there.
                    var page1 = doc.GetPage(1).GetImages().Single().Bounds;
                    Assert.InRange(page1.Left, Points(20) - 1, Points(20) + 1);
                    // For "20:230:30:60" the image bottom sits at 230 + 30 = 260 mm from the top.
                    // On a page 842 points high that is 842 − Points(260) from the bottom.
                    Assert.InRange(page1.Bottom, 842 - Points(260) - 1, 842 - Points(260) + 1);
                    // The image is 30 − 10 = 20 mm high, below the 10 mm strip.
                    Assert.InRange(page1.Height, Points(20) - 1, Points(20) + 1);
                    var page2 = doc.GetPage(2).GetImages().Single().Bounds;
                    // The page-2 zone at 100 mm gives a bottom at 100 + 30 = 130 mm.
                    Assert.InRange(page2.Bottom, 842 - Points(130) - 1, 842 - Points(130) + 1);
                }
            }
        }

        [Fact]
        public void L_apercu_de_signature_montre_l_image_sur_la_zone_placee()
        {
            ImageSignature();
                        using (var excel = Envoi())
            {
                excel.Feuille.Cells[3, 2].Select();
                PlaceZones(excel, "1", "20:230:30:60");
                using (var d = new Dialogues())
                {
                    excel.Clic("btnPrevisuSignature");
                    // The preview must open without any form or box.
                    Assert.Empty(d.Inattendus);
                }
                // Ouverts lists what was opened. The part before "#" is the preview PDF's path.
                string apercu = Doublures.Ouverts().Single().Split('#')[0];
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(apercu))
                    Assert.InRange(doc.GetPage(1).GetImages().Single().Bounds.Left, Points(20) - 1, Points(20) + 1);
            }
        }

        [Fact]
        public void Une_zone_supprimee_ne_bloque_plus_le_lancement()
        {
            ImageSignature();
            using (var excel = Envoi())
            {
                excel.Feuille.Cells[3, 2].Select();
                PlaceZones(excel, "1", "20:230:30:60");
                PlaceZones(excel, "2", "20:100:30:60");
                using (var d = new Dialogues())
                {
                    d.Fenetre<global::BrideVio.dlgDeleteSignature>(f =>
                    {
                        var liste = Prive.Champ<ComboBox>(f, "cboSignature");
                        // Selects the entry for SignF02, the sender zone placed on page 2.
                        liste.SelectedIndex = liste.Items.Cast<string>().ToList().FindIndex(i => i.StartsWith("SignF02"));
                        Dialogues.Clique(f, "btnDelete");
                        Dialogues.Clique(f, "btnFermer");
                    }).Boite("Souhaitez-vous supprimer la signature SignF02", "Yes");
                    excel.Clic("btnDelSignature");
                    Assert.Equal(0, d.Restants);
                }
                // The zone's workbook property is gone once it is deleted.
                Assert.Null(excel.Propriete("SignF02"));
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                excel.Saisit("cboIdentification", "Code SMS");

                Assert.Contains("courriers envoyés : 1", Lance(excel));
                string cycle = Doublures.Envois("LanceScenarioV2").Single();
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(cycle, "contrat-1.pdf")))
                {
                    Assert.Single(doc.GetPage(1).GetImages());
                    // With the page-2 zone deleted, only page 1 carries the image.
                    Assert.Empty(doc.GetPage(2).GetImages());
                }
            }
        }

        [Fact]
        public void Le_statut_liste_les_circuits_du_compte_enregistre()
        {
            using (var excel = new Classeur("Nom"))
            {
                var co = new Authentification { Login = "client1", UserName = "Paul Martin" };
                var etapes = new[] { new ScenarioContralia { Designation = "Signer et envoyer pour signature", Ordre = 1, Destinataire = new DestinataireCourrier { DestAdrsLine1 = "Jean DUPONT", DestEmail = "jean.dupont@client.example" } } };
                var contrat = new EsycomFile { FileName = "contrat-1.pdf", FileData = File.ReadAllBytes(Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "contrat-1.pdf"), new[] { "20;20;Contrat" })) };
                // The circuit is launched straight through the service under the stored login, so
                // the status form has exactly one document to list.
                using (var service = ToolsService.Create())
                    Assert.DoesNotContain("Erreur", service.LanceScenarioV2(co, etapes, contrat, new Signature[0], "contrats", "", null).Message);

                string[] lignes = null;
                using (var d = new Dialogues())
                {
                    d.Fenetre<frmDocumentsContralia>(f => { lignes = Dialogues.Lignes(f, "grdDocuments"); f.Close(); });
                    excel.Clic("btnStatutTrans");
                    Assert.Equal(0, d.Restants);
                }
                Assert.Single(lignes);
                Assert.Contains("contrat-1.pdf", lignes[0]);
                Assert.Contains("Cycle de signature lancé", lignes[0]);
            }
        }
    }
}
