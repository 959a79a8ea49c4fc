using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.DalleTro
{
    /// <summary>frmZone, frmZoneSignature and frmBAT, created and driven as the add-ins drive them.</summary>
    public class FormulairesTests
    {
        public FormulairesTests() { TestEnv.Init(); }

        static string Courrier(string nom)
        {
            return PdfTest.Ecrit(Path.Combine(TestEnv.NewFolder(nom), "courrier.pdf"),
                PdfTest.Lettre("M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", "20;100;Client : C001", "20;105;Portable : 0601020304"));
        }

        static void Appelle(object cible, string methode, params object[] args)
        {
            cible.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cible, args);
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
                frm.Show();
                Application.DoEvents();

                Assert.Equal("10", frm.txtLngMobileSIRET.Text);
                Assert.Equal("C001", frm.txtResultRegroupement.Text);
                Assert.StartsWith("M. Jean DUPONT", frm.Controls.Find("txtResultAdresse", true)[0].Text);
                Assert.Contains("75011 PARIS", frm.Controls.Find("txtResultAdresse", true)[0].Text);

                frm.txtRegroupement.Text = "Adresse";
                Appelle(frm, "btnValider_Click", frm, EventArgs.Empty);
                Assert.Equal("Adresse", frm.txtRegroupement.Text);
            }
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
                // form reports it in a message box, which the timer closes.
                int messages = 0;
                var minuterie = new System.Windows.Forms.Timer { Interval = 200 };
                minuterie.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != frm).ToList()) { messages++; f.Close(); }
                };
                minuterie.Start();
                frm.chkMethode.Checked = true;
                Appelle(frm, "chkMethode_Click", frm.chkMethode, EventArgs.Empty);
                minuterie.Dispose();
                Assert.Equal("IUM", frm.Methode);
                Assert.True(messages > 0);
                frm.Close();
            }
        }

        [Fact]
        public void frmZoneSignature_une_zone_tracee_est_rendue_en_millimetres_et_redessinee()
        {
            using (var frm = new global::DalleTro.frmZoneSignature())
            {
                frm.PdfPath = Courrier("signature");
                frm.txtSignatureDestinataire1.Text = "Zone destinataire 1 (10:20:30:40)";
                frm.Show();
                Application.DoEvents();
                Assert.Single(frm.rectangles);

                var bouton = frm.Controls.Find("btnSignatureExpediteur", true)[0];
                Appelle(frm, "btnTracer_Click", bouton, EventArgs.Empty);
                Appelle(frm, "PdfViewer_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 100, 150, 0));
                Appelle(frm, "PdfViewer_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0));

                Assert.StartsWith("Zone expéditeur (", frm.txtSignatureExpediteur.Text);
                var r = frm.rectangles.Last();
                Assert.Equal(new[] { 100, 150, 200, 50 }, new[] { r.X, r.Y, r.Width, r.Height });

                Appelle(frm, "btnValider_Click", frm, EventArgs.Empty);
                Assert.True(frm.Save);
                Assert.StartsWith("Zone expéditeur (", frm.txtSignatureExpediteur.Text);
            }
        }

        [Fact]
        public void frmBAT_ajoute_le_pave_adresse_et_ouvre_le_bat_dans_le_navigateur()
        {
            var pdf = Courrier("bat");
            var journal = Path.Combine(TestEnv.NewFolder("navigateur"), "iexplore.log");
            // The browser stand-in (stubs/browser/iexplore) goes on PATH, as the README's start command puts it.
            var navigateur = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "browser"));
            Environment.SetEnvironmentVariable("PATH", navigateur + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", journal);
            using (var frm = new global::DalleTro.frmBAT())
            {
                frm.PdfPath = pdf;
                frm.Adresse = "Mme Anne MARTIN" + Environment.NewLine + "69002 LYON";
                frm.AjouteMarge = true;
                frm.AfficheBAT();
            }
            for (int i = 0; i < 100 && !File.Exists(journal); i++) Thread.Sleep(50);
            Assert.StartsWith(pdf + "#toolbar=1", File.ReadAllText(journal));
            var textes = PdfTest.Textes(pdf);
            Assert.Single(textes);
            Assert.Contains("Anne MARTIN", textes[0]);
            Assert.Contains("Jean DUPONT", textes[0]);
            Assert.False(PdfTest.Repare(pdf));
        }
    }
}
