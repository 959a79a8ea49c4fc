/*
 * Drives the frmZone, frmZoneSignature and frmBAT dialogs. Each test sets PdfPath and the text
 * boxes, shows the form and pumps messages with Application.DoEvents so the preview runs, then
 * checks the boxes it fills. Private handlers such as btnValider_Click and the PdfViewer mouse
 * handlers are called by name through Prive.Appelle instead of by simulated clicks. Message boxes
 * are captured with Dialogues, and documents opened for display are read back from Doublures,
 * which the constructor prepares before each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.DalleTro
{
    /// <summary>frmZone, frmZoneSignature and frmBAT, created and driven as the add-ins drive them.</summary>
    public class FormulairesTests
    {
        /// <summary>
        /// Doublures.Prepare runs before every test, because xUnit builds a new instance of the
        /// class for each test.
        /// </summary>
        public FormulairesTests() { Doublures.Prepare(); }

        /// <summary>
        /// Writes Dupont's letter into a fresh folder named by nom, with a client code label and a
        /// mobile number label below the address.
        /// </summary>
        static string Courrier(string nom)
        {
            return Pdf.Ecrit(Path.Combine(TestEnv.NewFolder(nom), "courrier.pdf"),
                Pdf.Lettre(Pdf.Dupont, "20;100;Client : C001", "20;105;Portable : 0601020304"));
        }

        [Fact]
        public void frmZone_affiche_les_valeurs_trouvees_et_rend_les_siennes_apres_validation()
        {
            using (var frm = new global::DalleTro.frmZone())
            {
                frm.PdfPath = Courrier("frmzone");
                frm.txtLngMobileSIRET.Text = "10";
                frm.txtMobileSIRET.Text = "Portable :";
                frm.txtAdresse.Text = "Zone adresse (100:40:50:100)";
                frm.txtRegroupement.Text = "Client :";
                // The values are set before Show, so the preview run by DoEvents uses them.
                frm.Show();
                Application.DoEvents();

                Assert.Equal("10", frm.txtLngMobileSIRET.Text);
                // The label "Client :" finds the value C001 that Courrier wrote after it.
                Assert.Equal("C001", frm.txtResultRegroupement.Text);
                // The address preview reads the zone (100:40:50:100) and lists Dupont's lines,
                // with the name first and the postcode and city later.
                Assert.StartsWith("M. Jean DUPONT", frm.Controls.Find("txtResultAdresse", true)[0].Text);
                Assert.Contains("75011 PARIS", frm.Controls.Find("txtResultAdresse", true)[0].Text);

                frm.txtRegroupement.Text = "Adresse";
                // Validation must keep "Adresse" as the user typed it.
                Prive.Appelle(frm, "btnValider_Click", frm, EventArgs.Empty);
                Assert.Equal("Adresse", frm.txtRegroupement.Text);
            }
        }

        [Fact]
        public void frmZone_trace_l_adresse_quand_l_apercu_commence_par_Zone()
        {
            using (var frm = new global::DalleTro.frmZone())
            {
                // The first address line itself begins with "Zone", the same word that zone texts
                // start with.
                frm.PdfPath = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("frmzone-tracer"), "courrier.pdf"),
                    Pdf.Lettre(new[] { "Zone Industrielle des Alouettes", "M. Jean DUPONT", "75011 PARIS" }));
                frm.txtAdresse.Text = "Zone adresse (100:40:50:100)";
                frm.Show();
                Application.DoEvents();
                Assert.StartsWith("Zone Industrielle", frm.Controls.Find("txtResultAdresse", true)[0].Text);

                // The define-address handler is given the form's own button as sender, as a real
                // click would give it.
                Prive.Appelle(frm, "btnDefinirAdresse_Click", frm.Controls.Find("btnDefinirAdresse", true)[0], EventArgs.Empty);
                Assert.Equal("", frm.txtAdresse.Text);
                frm.Close();
            }
        }

        [Fact]
        public void frmZone_un_texte_Zone_sans_parenthese_reste_tel_quel_et_une_zone_decimale_suit_la_culture()
        {
            // The current culture is saved so that the finally block can restore it for later
            // tests on this thread.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                // The grouping preview reports that "Zone client" is not a zone in a message box.
                using (new Dialogues())
                using (var frm = new global::DalleTro.frmZone())
                {
                    frm.PdfPath = Courrier("frmzone-texte");
                    frm.txtRegroupement.Text = "Zone client";
                    frm.Show();
                    Application.DoEvents();
                    // A grouping text that starts with "Zone" but has no parentheses draws no
                    // rectangle.
                    Assert.Empty(frm.rectangles);

                    frm.txtAdresse.Text = "Zone industrielle, rue des Lilas";
                    Assert.Equal("Zone industrielle, rue des Lilas", frm.txtAdresse.Text);
                    // Under fr-FR the comma is the decimal separator, so 10,5 reads as 10.5. Each
                    // figure comes back ten times larger: 10,5 becomes 105, 4.0 becomes 40, 5
                    // becomes 50 and 10 becomes 100.
                    frm.txtAdresse.Text = "Zone adresse (10,5:4.0:5:10)";
                    Assert.Equal("Zone adresse (105:40:50:100)", frm.txtAdresse.Text);
                    frm.Close();
                }
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void frmZone_la_case_recherche_avancee_choisit_la_methode_avancee()
        {
            using (var frm = new global::DalleTro.frmZone())
            {
                frm.PdfPath = Courrier("methode");
                frm.Show();
                Application.DoEvents();
                // The advanced reader's licence is refused (the Pdfium stand-in accepts no key): the
                // form reports it in a message box.
                using (var d = new Dialogues())
                {
                    // Checking the box and then calling its handler switches Methode to "IUM", and
                    // d collects the licence message box.
                    frm.chkMethode.Checked = true;
                    Prive.Appelle(frm, "chkMethode_Click", frm.chkMethode, EventArgs.Empty);
                    Assert.Equal("IUM", frm.Methode);
                    Assert.NotEmpty(d.Messages);
                }
                frm.Close();
            }
        }

        [Fact]
        public void frmZoneSignature_une_zone_tracee_est_rendue_en_millimetres_et_redessinee()
        {
            using (var frm = new global::DalleTro.frmZoneSignature())
            {
                frm.PdfPath = Courrier("signature");
                // The zone text is set before Show, so the form draws one rectangle for it on
                // load.
                frm.txtSignatureDestinataire1.Text = "Zone destinataire 1 (10:20:30:40)";
                frm.Show();
                Application.DoEvents();
                Assert.Single(frm.rectangles);

                var bouton = frm.Controls.Find("btnSignatureExpediteur", true)[0];
                // btnTracer_Click, with the sender button as the target, starts tracing for that
                // zone. Mouse down and mouse up then give its two corners in viewer coordinates.
                Prive.Appelle(frm, "btnTracer_Click", bouton, EventArgs.Empty);
                Prive.Appelle(frm, "PdfViewer_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 100, 150, 0));
                Prive.Appelle(frm, "PdfViewer_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0));

                Assert.StartsWith("Zone expéditeur (", frm.txtSignatureExpediteur.Text);
                var r = frm.rectangles.Last();
                // The top-left corner is the mouse-down point, the width is 300 - 100 = 200 and
                // the height is 200 - 150 = 50.
                Assert.Equal(new[] { 100, 150, 200, 50 }, new[] { r.X, r.Y, r.Width, r.Height });

                Prive.Appelle(frm, "btnValider_Click", frm, EventArgs.Empty);
                Assert.True(frm.Save);
                Assert.StartsWith("Zone expéditeur (", frm.txtSignatureExpediteur.Text);
            }
        }

        [Fact]
        public void frmBAT_ajoute_le_pave_adresse_et_ouvre_le_bat_dans_le_navigateur()
        {
            // The letter already holds Dupont's address, and frmBAT adds a second address block to
            // the same page.
            var pdf = Courrier("bat");
            using (var frm = new global::DalleTro.frmBAT())
            {
                frm.PdfPath = pdf;
                frm.Adresse = "Mme Anne MARTIN" + Environment.NewLine + "69002 LYON";
                frm.AjouteMarge = true;
                // AfficheBAT rewrites the PDF in place and opens it, and the opened path is read
                // back from Doublures.Ouverts.
                frm.AfficheBAT();
            }
            // The path is opened with the "#toolbar=1" fragment appended.
            Assert.StartsWith(pdf + "#toolbar=1", Doublures.Ouverts()[0]);
            var textes = Pdf.Textes(pdf);
            // Both addresses end up on the one existing page, so no page is added.
            Assert.Single(textes);
            Assert.Contains("Anne MARTIN", textes[0]);
            Assert.Contains("Jean DUPONT", textes[0]);
            Assert.False(Pdf.Repare(pdf));
        }
    }
}
