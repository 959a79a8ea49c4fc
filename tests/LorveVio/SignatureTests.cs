using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using OfficeHost;
using Xunit;
using ZALLELOR.MOFDll;
using Tests.DalleTro;
using Timer = System.Windows.Forms.Timer;

namespace Tests.LorveVio
{
    /// <summary>
    /// Ce qu'il faut aux tests du complément Word : le démarrer dans le lanceur sur une lettre
    /// connectée (ce qu'une authentification réussie enregistre), et répondre à ses fenêtres.
    /// </summary>
    internal static class Word003
    {
        public static T Controle<T>(RibbonBase ruban, string nom) where T : RibbonControl
            => ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        public static void Clique(Host host, string bouton)
            => host.Click(Controle<RibbonButton>(host.Ribbons.Single(), bouton));

        /// <summary>Le journal du navigateur de test et le dossier du service de test.</summary>
        public static string Navigateur;
        public static string Service;

        /// <summary>
        /// Une lettre d'une page (nom, e-mail et mobile du destinataire derrière leurs codes),
        /// ouverte dans Word après les réglages d'un compte connecté aux services Zenrevio et
        /// signature ; `prepare` complète les réglages avant le démarrage.
        /// </summary>
        public static Host Demarre(string nom, Action<Parametres, Parametres> prepare = null, params string[][] autresLettres)
        {
            TestEnv.Init();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
            string dossier = TestEnv.NewFolder(nom);
            Service = TestEnv.NewFolder(nom + "-service");
            Environment.SetEnvironmentVariable("ZENREVIO_SERVICE_DIR", Service);
            Navigateur = Path.Combine(dossier, "iexplore.log");
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", Navigateur);
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "browser"));
            if (!Environment.GetEnvironmentVariable("PATH").Contains(stub))
                Environment.SetEnvironmentVariable("PATH", stub + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

            var global = new Parametres("Word");
            foreach (var v in new Dictionary<string, string> {
                { ParamName.IsConnected, "true" }, { ParamName.ServiceZenrevio, "true" }, { ParamName.ServiceContralia, "true" },
                { ParamName.User, "jdupont" }, { ParamName.UserName, "Jean Dupont" },
                { ParamName.ExpSociete, "Dupont SA" }, { ParamName.ExpNom, "Dupont" }, { ParamName.ExpPrenom, "Jean" },
                { ParamName.ExpCP, "75011" }, { ParamName.ExpVille, "Paris" }, { ParamName.ExpMail, "jean.dupont@exemple.fr" } })
                global.SetParametre(v.Key, v.Value);
            global.SetParametre(ParamName.Pwd, "secret", true);
            // La liste des comptes que l'authentification enregistre (RefreshListeUtilisateur).
            global.SetParametre(ParamName.ListeUserName, "Jean Dupont");
            global.SetParametre(ParamName.ListeUserId, "jdupont");
            global.SetParametre(ParamName.ListeUserPwd, "secret", true);
            global.SetParametre(ParamName.ListeIsAdmin, "False");

            var signature = new Parametres(@"Word\Signature");
            foreach (var v in new Dictionary<string, string> {
                { ParamName.DossierAEnvoyer, Directory.CreateDirectory(Path.Combine(dossier, "A envoyer")).FullName },
                { ParamName.DossierEnvoyer, Directory.CreateDirectory(Path.Combine(dossier, "Envoyes")).FullName },
                { ParamName.EnregistrerFichierEnvoyer, "true" }, { ParamName.NomEnvoi, "Contrat" },
                { ParamName.Action, "Signer et envoyer pour signature" }, { ParamName.ModeIdentification, "Code e-mail" },
                { ParamName.CodeNomDestinataire, "Nom :" }, { ParamName.CodeEmail, "Email :" }, { ParamName.CodeMobile, "Mobile :" } })
                signature.SetParametre(v.Key, v.Value);
            // Les dossiers du courrier ne sont pas ceux de la signature.
            var courrier = new Parametres(@"Word\Courrier");
            courrier.SetParametre(ParamName.DossierAEnvoyer, TestEnv.NewFolder(nom + "-courrier"));
            courrier.SetParametre(ParamName.DossierEnvoyer, TestEnv.NewFolder(nom + "-courrier-envoye"));
            prepare?.Invoke(global, signature);

            string pdf = PdfTest.Ecrit(Path.Combine(dossier, "Contrat.pdf"), new[] { new[] {
                "20;40;Nom : Anne Martin", "20;45;Email : anne.martin@exemple.fr", "20;50;Mobile : 0601020304", "20;120;Madame," } }
                .Concat(autresLettres).ToArray());
            Host host = Host.Start(typeof(global::LorveVio.ThisAddIn).Assembly.Location, pdf);
            // Ce que l'authentification donne au ruban.
            if (global.GetBooleanParametre(ParamName.IsConnected))
            {
                var ruban = (global::LorveVio.BelveVikRubban)host.Ribbons.Single();
                ruban.co.Login = "jdupont";
                ruban.co.Password = "secret";
                ruban.co.UserName = "Jean Dupont";
            }
            return host;
        }

        /// <summary>Le texte d'une boîte de message de Mono, null pour une autre fenêtre.</summary>
        public static string Message(Form f)
            => f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string;

        public static void Bouton(Form f, string texte)
            => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == texte).PerformClick();

        /// <summary>Choisit un fichier ou un dossier dans la boîte de Mono ouverte par le code.</summary>
        public static void Fichier(Form boite, string chemin)
        {
            const BindingFlags prive = BindingFlags.Instance | BindingFlags.NonPublic;
            object dialogue = boite.GetType().GetField("owner", prive).GetValue(boite);
            if (dialogue is FolderBrowserDialog dossier)
            {
                dossier.SelectedPath = chemin;
                boite.DialogResult = DialogResult.OK;
                return;
            }
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", prive).GetValue(dialogue)).Text = chemin;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", prive).Invoke(dialogue, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Ce que le navigateur de test a reçu, une fois qu'il l'a écrit.</summary>
        public static string Attend(string journal)
        {
            for (int i = 0; i < 100 && !File.Exists(journal); i++) Thread.Sleep(50);
            return File.ReadAllText(journal);
        }

        /// <summary>Appelle un gestionnaire privé d'un formulaire, comme son contrôle le ferait.</summary>
        public static void Appelle(object objet, string methode)
            => objet.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objet, methode.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : new object[0]);

        /// <summary>Un champ privé d'un formulaire.</summary>
        public static T Champ<T>(object objet, string nom)
            => (T)objet.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objet);

        /// <summary>Les enregistrements du service pour une opération.</summary>
        public static string[] Envois(string operation)
        {
            string d = Path.Combine(Service, operation);
            return Directory.Exists(d) ? Directory.GetDirectories(d) : new string[0];
        }
    }

    /// <summary>
    /// Répond aux fenêtres modales que le code ouvre : un minuteur de l'interface passe chaque
    /// nouvelle fenêtre au test (les boîtes de message reçoivent la réponse donnée, "OK" à défaut)
    /// et relève le texte des messages.
    /// </summary>
    internal sealed class Fenetres : IDisposable
    {
        private readonly Timer minuterie = new Timer { Interval = 100 };
        private readonly HashSet<Form> vues = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public Fenetres(Action<Form> dialogue = null, string reponse = "Yes")
        {
            // Les fenêtres déjà ouvertes (celle que le test a ouverte) ne sont pas les siennes.
            vues.UnionWith(Application.OpenForms.Cast<Form>());
            minuterie.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is dlgWait) && f.Visible && !vues.Contains(f)).ToList())
                {
                    vues.Add(f);
                    // Hors du minuteur : une réponse qui ouvre une autre fenêtre modale ne le bloque pas.
                    f.BeginInvoke((Action)(() => Repond(f, dialogue, reponse)));
                }
            };
            minuterie.Start();
        }

        private void Repond(Form f, Action<Form> dialogue, string reponse)
        {
            string texte = Word003.Message(f);
            if (texte != null)
            {
                Messages.Add(texte);
                Word003.Bouton(f, f.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == reponse) ? reponse : "OK");
                return;
            }
            try { if (dialogue != null) dialogue(f); else f.Close(); }
            catch (Exception ex) { Messages.Add(f.GetType().Name + " : " + ex.Message); f.Close(); }
        }

        public void Dispose() => minuterie.Dispose();
    }

    /// <summary>L'onglet Signature électronique du complément Word, lancé depuis ses contrôles.</summary>
    public class SignatureTests
    {
        private static global::LorveVio.BelveVikRubban Ruban(Host host) => (global::LorveVio.BelveVikRubban)host.Ribbons.Single();

        /// <summary>Répond à la demande de page d'une zone (InputBox) et confirme le lancement.</summary>
        private static void Repond(Form d, string page = "1")
        {
            if (d is LanceEnvoi) Word003.Bouton(d, "Lancer la signature");
            else { d.Controls.OfType<TextBox>().Single().Text = page; Word003.Bouton(d, "OK"); }
        }

        private static string Propriete(Host host, string nom)
            => ((System.Collections.IEnumerable)host.Word.ActiveDocument.CustomDocumentProperties).Cast<dynamic>().Where(p => p.Name == nom).Select(p => (string)p.Value).SingleOrDefault();

        [Fact]
        public void L_action_choisie_fixe_le_moyen_d_identification()
        {
            Host host = Word003.Demarre("signature-action");
            try
            {
                var identification = Word003.Controle<RibbonComboBox>(Ruban(host), "cboIdentification");
                host.Enter(Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction"), "Face à face");
                Assert.Equal("Signature manuscrite", identification.Text);
                Assert.False(identification.Enabled);
                host.Enter(Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction"), "Signer et envoyer");
                Assert.Equal("Aucun", identification.Text);
                host.Enter(Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction"), "Signer et envoyer pour signature");
                Assert.True(identification.Enabled);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void La_zone_du_destinataire_va_dans_les_reglages_de_la_signature()
        {
            Host host = Word003.Demarre("signature-zone");
            try
            {
                var zone = host.Word.ActiveDocument.Shapes.AddShape(1, 20, 600, 150, 75);
                zone.Name = "SignF1";
                bool cadreCache = false;
                using (new Fenetres(d =>
                {
                    var frm = (global::DalleTro.frmZone)d;
                    Assert.True(frm.IsSignature);
                    Assert.True(File.Exists(frm.PdfPath));
                    cadreCache = zone.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse;
                    Assert.Equal("Email :", frm.txtEmail.Text);
                    frm.txtEmail.Text = "Courriel :";
                    ((Button)frm.Controls.Find("btnValider", true)[0]).PerformClick();
                }))
                    Word003.Clique(host, "btnDefineZoneAdrContralia");
                Assert.True(cadreCache);
                Assert.Equal("Courriel :", Ruban(host)._RibbonParametersSignature.EmailCode);
                Assert.NotEqual("Courriel :", Ruban(host)._RibbonParametersCourrier.EmailCode);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Ajouter_une_signature_place_une_zone_Sign_et_sa_propriete_type_page()
        {
            Host host = Word003.Demarre("signature-ajout");
            try
            {
                using (new Fenetres(d => Repond(d, "1")))
                {
                    Word003.Clique(host, "btnAddFournisseur");
                    Word003.Clique(host, "btnAddContractant");
                }
                var zones = host.Word.ActiveDocument.Shapes.Cast<Microsoft.Office.Interop.Word.Shape>().Select(z => z.Name).ToArray();
                Assert.Equal(new[] { "SignF1", "Sign_1" }, zones);
                Assert.Equal("organizationSignature;1", Propriete(host, "SignF1"));
                Assert.Equal("signatorySignature;1", Propriete(host, "Sign_1"));
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Supprimer_une_signature_retire_sa_propriete()
        {
            Host host = Word003.Demarre("signature-suppression");
            try
            {
                using (new Fenetres(d => Repond(d, "1")))
                    Word003.Clique(host, "btnAddFournisseur");
                string[] liste = null;
                using (var f = new Fenetres(d =>
                {
                    var choix = d.Controls.OfType<ComboBox>().Single();
                    liste = choix.Items.Cast<string>().ToArray();
                    Word003.Bouton(d, "Supprimer");
                    Word003.Bouton(d, "Fermer");
                }))
                {
                    Word003.Clique(host, "btnDeleteSignature");
                    Assert.Equal(new[] { "Souhaitez-vous supprimer la signature SignF1: Votre signature en page 1" }, f.Messages);
                }
                Assert.Equal(new[] { "SignF1: Votre signature en page 1" }, liste);
                Assert.Null(Propriete(host, "SignF1"));
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Une_annexe_jointe_depuis_l_onglet_signature_part_devant_la_lettre()
        {
            Host host = Word003.Demarre("signature-annexe");
            try
            {
                string annexe = PdfTest.Ecrit(Path.Combine(TestEnv.NewFolder("annexe"), "CGV.pdf"), new[] { "20;40;Conditions generales" });
                using (var f = new Fenetres(d =>
                {
                    if (d is global::LorveVio.dlgListeGlobalFiles liste)
                    {
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste.chkAnnexeDevant, new object[] { EventArgs.Empty });
                        liste.Close();
                    }
                    else if (d is LanceEnvoi) Repond(d);
                    else Word003.Fichier(d, annexe);
                }))
                {
                    Word003.Clique(host, "btnAnnexe");
                    Assert.Equal("Gérer les annexes (1)", Word003.Controle<RibbonButton>(Ruban(host), "btnAnnexe").Label);
                    Word003.Clique(host, "btnBeginTransaction");
                }
                string envoi = Assert.Single(Word003.Envois("LanceScenarioV2"));
                var pages = PdfTest.Textes(Path.Combine(envoi, "Contrat"));
                Assert.Equal(2, pages.Length);
                Assert.Contains("Conditions generales", pages[0]);
                Assert.Contains("Anne Martin", pages[1]);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void L_apercu_de_signature_montre_la_lettre_telle_quelle_sans_changer_l_action()
        {
            Host host = Word003.Demarre("signature-apercu");
            try
            {
                host.Enter(Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction"), "Signer et envoyer");
                using (var f = new Fenetres())
                    Word003.Clique(host, "btnPrevisuSignature");
                string apercu = Word003.Attend(Word003.Navigateur).Split('#')[0];
                Assert.Equal(PdfTest.Textes(host.Word.ActiveDocument.FullName), PdfTest.Textes(apercu));
                Assert.Equal("Signer et envoyer", Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction").Text);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Lancer_le_circuit_envoie_la_lettre_pour_signature_avec_les_reglages_de_la_signature()
        {
            Host host = Word003.Demarre("signature-circuit");
            try
            {
                using (var f = new Fenetres(d => Repond(d)))
                {
                    Word003.Clique(host, "btnBeginTransaction");
                    Assert.Equal(new[] { "Les envois ont été pris en compte avec succès. Vous pouvez visualiser les résultats en cliquant sur le bouton «\u00A0Statut de vos circuits\u00A0»." }, f.Messages);
                }
                string envoi = Assert.Single(Word003.Envois("LanceScenarioV2"));
                var requete = System.Xml.Linq.XDocument.Load(Path.Combine(envoi, "request.xml"));
                var etapes = requete.Descendants("ScenarioContralia").ToArray();
                Assert.Equal(2, etapes.Length);
                Assert.Equal("jean.dupont@exemple.fr", (string)etapes[0].Element("Destinataire").Element("DestEmail"));
                Assert.Equal("anne.martin@exemple.fr", (string)etapes[1].Element("Destinataire").Element("DestEmail"));
                Assert.Equal("OTP par Mail", (string)etapes[1].Element("TypeSignature"));
                // La lettre envoyée est rangée dans le dossier des envois de la signature.
                string envoyes = new Parametres(@"Word\Signature").GetParametre(ParamName.DossierEnvoyer);
                Assert.Single(Directory.GetFiles(envoyes, "*.pdf"));
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Le_face_a_face_ouvre_la_page_de_signature_de_ce_poste()
        {
            Host host = Word003.Demarre("signature-face", (g, s) =>
            {
                s.SetParametre(ParamName.Action, "Face à face");
                s.SetParametre(ParamName.ModeIdentification, "Signature manuscrite");
            });
            try
            {
                using (new Fenetres(d => Repond(d)))
                    Word003.Clique(host, "btnBeginTransaction");
                string id = Path.GetFileName(Assert.Single(Word003.Envois("LanceScenarioV2")));
                Assert.Equal("http://localhost/pages/Signatures.aspx?TransactionId=" + id + "&NumPhase=2&Reponse=1", Word003.Attend(Word003.Navigateur).Trim());
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void L_image_de_signature_est_apposee_dans_la_zone_placee()
        {
            string image = Path.Combine(TestEnv.NewFolder("image"), "signature.png");
            using (var bmp = new System.Drawing.Bitmap(60, 20)) bmp.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            Host host = Word003.Demarre("signature-image", (g, s) => s.SetParametre(ParamName.ImageSignature, image));
            try
            {
                using (new Fenetres(d => Repond(d, "1")))
                {
                    Word003.Clique(host, "btnAddFournisseur");
                    Word003.Clique(host, "btnBeginTransaction");
                }
                string envoi = Assert.Single(Word003.Envois("LanceScenarioV2"));
                // La zone : 150 x 75 points, à 20 points du bord gauche et 75 points du pied de page ;
                // l'image la remplit sous la bande de 10 mm de la signature électronique.
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(envoi, "Contrat")))
                {
                    var b = Assert.Single(pdf.GetPage(1).GetImages()).Bounds;
                    Assert.InRange(b.Left, 19, 21);
                    Assert.InRange(b.Width, 149, 151);
                    Assert.InRange(b.Bottom, 74, 76);
                    Assert.InRange(b.Top, 120, 123);
                }
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Un_circuit_personnalise_en_face_a_face_sert_a_chaque_lettre()
        {
            Host host = Word003.Demarre("signature-perso", (g, s) =>
            {
                string dossier = TestEnv.NewFolder("circuits-signature");
                Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
                string etape = "<EtapesSignature><CircuitId>c1</CircuitId><Numero>{0}</Numero><Action>{1}</Action><Destinataire>{2}</Destinataire>"
                    + "<Identification>Signature manuscrite</Identification><NomPrenom>{3}</NomPrenom><Email>{4}</Email><Mobile /><MailSujet /><MailCorp />"
                    + "<LibelleValidation /><LibelleRefus /><EnvoiFichier>false</EnvoiFichier></EtapesSignature>";
                File.WriteAllText(Path.Combine(dossier, "Modeles", "CircuitsSignature.xml"), "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Agence</NomCircuit></Circuits>"
                    + string.Format(etape, 1, "Face à face", "Définir par les zones de recherche", "", "")
                    + string.Format(etape, 2, "Pour information", "Contact", "Paul Durand", "paul.durand@exemple.fr") + "</NewDataSet>");
                s.SetParametre(ParamName.DossierScenario, dossier);
                s.SetParametre(ParamName.Action, "Circuits personnalisés");
            }, new[] { "20;40;Nom : Marc Petit", "20;45;Email : marc.petit@exemple.fr", "20;120;Monsieur," });
            try
            {
                using (new Fenetres(d => { if (d is dlgSelectScenario) Word003.Bouton(d, "Valider"); else Repond(d); }))
                    Word003.Clique(host, "btnBeginTransaction");
                var envois = Word003.Envois("LanceScenarioV2");
                Assert.Equal(2, envois.Length);
                foreach (string envoi in envois)
                {
                    var etapes = System.Xml.Linq.XDocument.Load(Path.Combine(envoi, "request.xml")).Descendants("ScenarioContralia").ToArray();
                    Assert.Equal(new[] { "Manuscrite", "Pour information" }, etapes.Select(e => (string)e.Element("TypeSignature")));
                }
                // Chaque lettre ouvre sa page de signature en face à face.
                Word003.Attend(Word003.Navigateur);
                Assert.Equal(2, File.ReadAllLines(Word003.Navigateur).Length);
                Assert.Equal("Circuits personnalisés", Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction").Text);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Une_lettre_refusee_va_dans_le_fichier_de_suivi_que_le_statut_ouvre()
        {
            Host host = Word003.Demarre("signature-suivi");
            try
            {
                using (var f = new Fenetres(d => Repond(d, "3")))
                {
                    Word003.Clique(host, "btnStatutTrans");
                    Assert.Equal(new[] { "Les courriers de ce fichier n'ont pas été envoyés." }, f.Messages);
                    // Une zone en page 3 d'une lettre d'une page : le service refuse la lettre.
                    Word003.Clique(host, "btnAddFournisseur");
                    Word003.Clique(host, "btnBeginTransaction");
                    Word003.Clique(host, "btnStatutTrans");
                    Assert.Equal(2, f.Messages.Count);
                    Assert.StartsWith("Zenrevio vous informe que certains plis ne sont pas conformes", f.Messages[1]);
                }
                Assert.Empty(Word003.Envois("LanceScenarioV2"));
                string envoyes = new Parametres(@"Word\Signature").GetParametre(ParamName.DossierEnvoyer);
                string suivi = Assert.Single(Directory.GetFiles(envoyes, "*.xlsx"));
                var ligne = File.ReadAllLines(suivi).Single(l => l.Contains("anne.martin@exemple.fr"));
                Assert.StartsWith("N,", ligne);
                Assert.Contains("Erreur : La zone de signature Fournisseur est placée page 3", ligne);
                Assert.Contains("Signer et envoyer pour signature", ligne);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Le_statut_de_vos_circuits_liste_les_signatures_lancees()
        {
            Host host = Word003.Demarre("signature-statut");
            try
            {
                string[][] lignes = null;
                using (new Fenetres(d =>
                {
                    if (d is frmDocumentsContralia liste)
                    {
                        lignes = Word003.Champ<DataGridView>(liste, "grdDocuments").Rows.Cast<DataGridViewRow>()
                            .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
                        liste.Close();
                    }
                    else Repond(d);
                }))
                {
                    Word003.Clique(host, "btnBeginTransaction");
                    Word003.Clique(host, "btnListeDocument");
                }
                var ligne = Assert.Single(lignes);
                Assert.Equal("Jean Dupont", ligne[1]);
                Assert.Equal("Contrat", ligne[2]);
                Assert.StartsWith("Cycle de signature lancé", ligne[5]);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Enregistrer_comme_modele_garde_les_choix_de_l_onglet_signature()
        {
            Host host = Word003.Demarre("signature-modele");
            try
            {
                string modele = Path.Combine(TestEnv.NewFolder("modele"), "Contrat type");
                host.Enter(Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction"), "Signer et envoyer");
                using (var f = new Fenetres(d => Word003.Fichier(d, modele)))
                {
                    Word003.Clique(host, "btnCreerModeleSignature");
                    Assert.Equal(new[] { "Le fichier Contrat type.docx a été correctement enregistrer comme modèle." }, f.Messages);
                }
                Assert.Equal(modele + ".docx.mof", Propriete(host, "Signature"));
                var mof = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLELOR.ClassLibrary.RibbonParamsMOF>(File.ReadAllText(modele + ".docx.mof"));
                Assert.Equal("Signer et envoyer", mof.SignAction);
                Assert.Equal("Email :", mof.EmailCode);
                Assert.Equal("Signer et envoyer", Word003.Controle<RibbonComboBox>(Ruban(host), "cboAction").Text);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void Les_parametres_de_la_signature_s_ouvrent_sur_la_page_signature()
        {
            Host host = Word003.Demarre("signature-parametres");
            try
            {
                string page = null, scenario = null;
                using (new Fenetres(d =>
                {
                    page = Word003.Champ<Telerik.WinControls.UI.RadPageView>(d, "PwvParam").SelectedPage?.Name;
                    scenario = Word003.Champ<Telerik.WinControls.UI.RadDropDownList>(d, "cboAction").Text;
                    d.Close();
                }))
                    Word003.Clique(host, "btnParamContralia");
                Assert.Equal("PvpContralia", page);
                Assert.Equal("Signer et envoyer pour signature", scenario);
            }
            finally { host.Shutdown(); }
        }

        [Fact]
        public void L_aide_ouvre_le_guide_dans_le_navigateur()
        {
            Host host = Word003.Demarre("signature-aide");
            try
            {
                using (var f = new Fenetres())
                {
                    Word003.Clique(host, "button5");
                    Assert.Empty(f.Messages);
                }
                string guide = Word003.Attend(Word003.Navigateur).Trim();
                Assert.Equal(Path.Combine(Parametres.GetParametrePath(), "Documentation Zenrevio Office.pdf"), guide);
                Assert.True(PdfTest.Pages(guide) > 0);
            }
            finally { host.Shutdown(); }
        }
    }
}
