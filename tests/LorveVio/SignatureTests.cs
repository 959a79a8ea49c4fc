/*
 * Drives the Word add-in's electronic-signature ribbon tab end to end, one scenario per test.
 * Contrat.Demarre resets the environment and writes the settings of a logged-in account into the
 * global, signature and mail stores. It then lets the test change them, writes the letter PDF,
 * opens it in the add-in and logs in; it must run first because the reset empties the settings
 * store. Each test clicks or fills ribbon controls through Complement inside a Dialogues block,
 * which must exist before the click whose windows it answers. Results are read from the service's
 * record folders, the browser log, the document's custom properties and the settings stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;
using Word = Tests.Complement<LorveVio.BelveVikRubban>;

namespace Tests.LorveVio
{
    /// <summary>Le complément Word démarré sur une lettre, connecté (ce qu'une authentification réussie enregistre).</summary>
    internal static class Contrat
    {
        /// <summary>
        /// Une lettre d'une page (nom, e-mail et mobile du destinataire derrière leurs codes),
        /// ouverte dans Word après les réglages d'un compte connecté aux services Zenrevio et
        /// signature ; `prepare` complète les réglages avant le démarrage.
        /// </summary>
        public static Word Demarre(string nom, Action<Parametres, Parametres> prepare = null, params string[][] autresLettres)
        {
            // Runs first because it deletes the settings file and points the service records and
            // the browser log at fresh folders; settings written before it would be lost, and
            // Envois or Ouverts could see another test's activity.
            Doublures.Prepare();
            // Each test passes a different name, so this folder, which holds the letter and the
            // signature's two send folders, is its own.
            string dossier = TestEnv.NewFolder(nom);
            var global = new Parametres("Word");
            // Each pair is written on its own, so their order does not matter; a key repeated in
            // this initializer would throw before anything is written.
            foreach (var v in new Dictionary<string, string> {
                { ParamName.IsConnected, "true" }, { ParamName.ServiceZenrevio, "true" }, { ParamName.ServiceContralia, "true" },
                { ParamName.User, "jdupont" }, { ParamName.UserName, "Jean Dupont" },
                { ParamName.ExpSociete, "Dupont SA" }, { ParamName.ExpNom, "Dupont" }, { ParamName.ExpPrenom, "Jean" },
                { ParamName.ExpCP, "75011" }, { ParamName.ExpVille, "Paris" }, { ParamName.ExpMail, "jean.dupont@exemple.fr" } })
                global.SetParametre(v.Key, v.Value);
            // The two password values are the only settings here written with the third argument
            // set to true.
            global.SetParametre(ParamName.Pwd, "secret", true);
            // La liste des comptes que l'authentification enregistre (RefreshListeUtilisateur).
            global.SetParametre(ParamName.ListeUserName, "Jean Dupont");
            global.SetParametre(ParamName.ListeUserId, "jdupont");
            global.SetParametre(ParamName.ListeUserPwd, "secret", true);
            global.SetParametre(ParamName.ListeIsAdmin, "False");

            // The three recipient codes are the exact prefixes of the letter lines written below;
            // the zone test also expects the e-mail code to appear unchanged in its form.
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
            // Runs after the defaults and before the letter is opened, so whatever the test sets
            // replaces them and is what the add-in reads when it starts, for instance the
            // face-to-face test's action and identification mode.
            prepare?.Invoke(global, signature);

            // The first letter always carries the recipient's name, e-mail and mobile lines and a
            // salutation; each array in autresLettres follows it as a further letter, so one extra
            // array gives two letters.
            string pdf = Pdf.Ecrit(Path.Combine(dossier, "Contrat.pdf"), new[] { new[] {
                "20;40;Nom : Anne Martin", "20;45;Email : anne.martin@exemple.fr", "20;50;Mobile : 0601020304", "20;120;Madame," } }
                .Concat(autresLettres).ToArray());
            // The host starts the add-in on the PDF, and Ouvre keeps the single ribbon it exposes,
            // failing if there is none or several.
            var word = new Word().Ouvre(pdf);
            // Read back after prepare, so a test could turn IsConnected off and skip the login;
            // with the defaults above it is "true" and the login helper runs on the ribbon.
            if (global.GetBooleanParametre(ParamName.IsConnected))
                CourrierTest.Connecte(word.Ruban);
            // The caller owns the add-in: disposing it shuts the host down, which is why every
            // test opens it in a using block.
            return word;
        }
    }

    /// <summary>L'onglet Signature électronique du complément Word, lancé depuis ses contrôles.</summary>
    public class SignatureTests
    {
        /// <summary>Répond à la demande de page d'une zone (InputBox) et confirme le lancement.</summary>
        private static void Repond(Form d, string page = "1")
        {
            // The launch window gets its launch button; any other window is taken for the page
            // prompt and must hold exactly one TextBox, otherwise Single throws and Dialogues
            // records the error and closes the window.
            if (d is LanceEnvoi) Dialogues.Bouton(d, "Lancer la signature");
            else { d.Controls.OfType<TextBox>().Single().Text = page; Dialogues.Bouton(d, "OK"); }
        }

        /// <summary>
        /// The action list drives the identification list: face to face forces a disabled
        /// handwritten mode, plain signing sets none, and signing for signature re-enables the
        /// choice; the last step checks only that it is enabled again.
        /// </summary>
        [Fact]
        public void L_action_choisie_fixe_le_moyen_d_identification()
        {
            using (var word = Contrat.Demarre("signature-action"))
            {
                // Controle searches every group of every tab and throws unless exactly one control
                // of that type bears the name.
                var identification = word.Controle<RibbonComboBox>("cboIdentification");
                word.Saisit("cboAction", "Face à face");
                Assert.Equal("Signature manuscrite", identification.Text);
                Assert.False(identification.Enabled);
                word.Saisit("cboAction", "Signer et envoyer");
                Assert.Equal("Aucun", identification.Text);
                word.Saisit("cboAction", "Signer et envoyer pour signature");
                Assert.True(identification.Enabled);
            }
        }

        [Fact]
        public void La_zone_du_destinataire_va_dans_les_reglages_de_la_signature()
        {
            using (var word = Contrat.Demarre("signature-zone"))
            {
                // Shape type 1 is a rectangle, placed 20 points from the left and 600 from the
                // top, 150 by 75; its name is the one the adding test shows the add-in giving the
                // first supplier zone.
                var zone = word.Host.Word.ActiveDocument.Shapes.AddShape(1, 20, 600, 150, 75);
                zone.Name = "SignF1";
                // Set inside the handler because the zone form exists only during the click; the
                // assertion after the block reports what was seen.
                bool cadreCache = false;
                using (new Dialogues { Formulaire = d =>
                {
                    // The cast throws for any other form, and Dialogues would then record the
                    // error and close it, so only the zone form can satisfy the checks after the
                    // click.
                    var frm = (global::DalleTro.frmZone)d;
                    // An assertion failing in here is caught by Dialogues, not by the test: the
                    // form is closed, and the test then fails on the checks after the click.
                    Assert.True(frm.IsSignature);
                    Assert.True(File.Exists(frm.PdfPath));
                    cadreCache = zone.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse;
                    Assert.Equal("Email :", frm.txtEmail.Text);
                    // The new code is validated in the form; the two ribbon parameter objects then
                    // show it reached the signature settings and not the mail settings.
                    frm.txtEmail.Text = "Courriel :";
                    Dialogues.Clique(frm, "btnValider");
                } })
                    word.Clic("btnDefineZoneAdrContralia");
                Assert.True(cadreCache);
                Assert.Equal("Courriel :", word.Ruban._RibbonParametersSignature.EmailCode);
                Assert.NotEqual("Courriel :", word.Ruban._RibbonParametersCourrier.EmailCode);
            }
        }

        [Fact]
        public void Ajouter_une_signature_place_une_zone_Sign_et_sa_propriete_type_page()
        {
            using (var word = Contrat.Demarre("signature-ajout"))
            {
                // Both clicks sit in one Dialogues block, so the page prompt of each is answered
                // with page 1.
                using (new Dialogues { Formulaire = d => Repond(d, "1") })
                {
                    word.Clic("btnAddFournisseur");
                    word.Clic("btnAddContractant");
                }
                var zones = word.Host.Word.ActiveDocument.Shapes.Cast<Microsoft.Office.Interop.Word.Shape>().Select(z => z.Name).ToArray();
                // The supplier zone comes first, then the contractant's; each custom property
                // holds the role, a semicolon and the page answered.
                Assert.Equal(new[] { "SignF1", "Sign_1" }, zones);
                Assert.Equal("organizationSignature;1", word.Propriete("SignF1"));
                Assert.Equal("signatorySignature;1", word.Propriete("Sign_1"));
            }
        }

        [Fact]
        public void Supprimer_une_signature_retire_sa_propriete()
        {
            using (var word = Contrat.Demarre("signature-suppression"))
            {
                using (new Dialogues { Formulaire = d => Repond(d, "1") })
                    word.Clic("btnAddFournisseur");
                string[] liste = null;
                // The delete window must hold a single ComboBox whose items list the zones; they
                // are captured before deleting. Clicking Supprimer raises a confirmation box,
                // which the timer, with nothing awaited, answers with its first button; Fermer
                // then closes the window.
                using (var f = new Dialogues { Formulaire = d =>
                {
                    var choix = d.Controls.OfType<ComboBox>().Single();
                    liste = choix.Items.Cast<string>().ToArray();
                    Dialogues.Bouton(d, "Supprimer");
                    Dialogues.Bouton(d, "Fermer");
                } })
                {
                    word.Clic("btnDeleteSignature");
                    // Exactly one message box appeared, the confirmation naming the zone and its
                    // page.
                    Assert.Equal(new[] { "Souhaitez-vous supprimer la signature SignF1: Votre signature en page 1" }, f.Messages);
                }
                Assert.Equal(new[] { "SignF1: Votre signature en page 1" }, liste);
                // Propriete returns null when no custom property has the name, so the zone's
                // property is gone.
                Assert.Null(word.Propriete("SignF1"));
            }
        }

        [Fact]
        public void Une_annexe_jointe_depuis_l_onglet_signature_part_devant_la_lettre()
        {
            using (var word = Contrat.Demarre("signature-annexe"))
            {
                string annexe = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("annexe"), "CGV.pdf"), new[] { "20;40;Conditions generales" });
                // Three windows are answered: the annex list, where the in-front box is ticked and
                // the list closed; the launch window; and any other, taken for the file picker and
                // given the annex path.
                using (var f = new Dialogues { Formulaire = d =>
                {
                    if (d is global::LorveVio.dlgListeGlobalFiles liste)
                    {
                        // OnClick is invoked through reflection, so the checkbox's own click
                        // handling runs instead of only its Checked value changing.
                        Prive.Appelle(liste.chkAnnexeDevant, "OnClick", EventArgs.Empty);
                        liste.Close();
                    }
                    else if (d is LanceEnvoi) Repond(d);
                    else Dialogues.Choisit(d, annexe);
                } })
                {
                    word.Clic("btnAnnexe");
                    // The label counts the attached annexes, one here.
                    Assert.Equal("Gérer les annexes (1)", word.Controle<RibbonButton>("btnAnnexe").Label);
                    word.Clic("btnBeginTransaction");
                }
                // Exactly one launch was recorded, and its folder holds the sent document under
                // the name Contrat.
                string envoi = Assert.Single(Doublures.Envois("LanceScenarioV2"));
                var pages = Pdf.Textes(Path.Combine(envoi, "Contrat"));
                // Two pages: the annex first, as the ticked box asks, then the one-page letter.
                Assert.Equal(2, pages.Length);
                Assert.Contains("Conditions generales", pages[0]);
                Assert.Contains("Anne Martin", pages[1]);
            }
        }

        [Fact]
        public void L_apercu_de_signature_montre_la_lettre_telle_quelle_sans_changer_l_action()
        {
            using (var word = Contrat.Demarre("signature-apercu"))
            {
                // The action is changed first so the last assertion shows the preview left the
                // choice alone.
                word.Saisit("cboAction", "Signer et envoyer");
                // Default answers only: forms are closed and message boxes get their first button.
                using (new Dialogues())
                    word.Clic("btnPrevisuSignature");
                // Ouverts waits up to ten seconds (100 checks, 100 ms apart) for the browser log;
                // only the part of the first entry before '#' is used as the previewed file's
                // path.
                string apercu = Doublures.Ouverts()[0].Split('#')[0];
                // Same text, page by page, as the open letter: the preview adds nothing to it.
                Assert.Equal(Pdf.Textes(word.Host.Word.ActiveDocument.FullName), Pdf.Textes(apercu));
                Assert.Equal("Signer et envoyer", word.Controle<RibbonComboBox>("cboAction").Text);
            }
        }

        [Fact]
        public void Lancer_le_circuit_envoie_la_lettre_pour_signature_avec_les_reglages_de_la_signature()
        {
            using (var word = Contrat.Demarre("signature-circuit"))
            {
                using (var f = new Dialogues { Formulaire = d => Repond(d) })
                {
                    word.Clic("btnBeginTransaction");
                    // The only message box is the success notice; its text has non-breaking spaces
                    // inside the guillemets, which must match exactly.
                    Assert.Equal(new[] { "Les envois ont été pris en compte avec succès. Vous pouvez visualiser les résultats en cliquant sur le bouton «\u00A0Statut de vos circuits\u00A0»." }, f.Messages);
                }
                string envoi = Assert.Single(Doublures.Envois("LanceScenarioV2"));
                var requete = System.Xml.Linq.XDocument.Load(Path.Combine(envoi, "request.xml"));
                // Two steps are sent: the sender's, with the account's ExpMail address, then the
                // recipient's, with the address read from the letter and identification by a code
                // sent by e-mail, as ModeIdentification asks.
                var etapes = requete.Descendants("ScenarioContralia").ToArray();
                Assert.Equal(2, etapes.Length);
                Assert.Equal("jean.dupont@exemple.fr", (string)etapes[0].Element("Destinataire").Element("DestEmail"));
                Assert.Equal("anne.martin@exemple.fr", (string)etapes[1].Element("Destinataire").Element("DestEmail"));
                Assert.Equal("OTP par Mail", (string)etapes[1].Element("TypeSignature"));
                // La lettre envoyée est rangée dans le dossier des envois de la signature.
                string envoyes = new Parametres(@"Word\Signature").GetParametre(ParamName.DossierEnvoyer);
                Assert.Single(Directory.GetFiles(envoyes, "*.pdf"));
            }
        }

        [Fact]
        public void Une_zone_de_signataire_mal_nommee_est_signalee_et_le_circuit_part_sans_elle()
        {
            using (var word = Contrat.Demarre("signature-zone-nom"))
            {
                // "Sign1" is too short to carry the signatory's rank in its sixth character.
                word.Host.Word.ActiveDocument.Shapes.AddShape(1, 245, 600, 150, 75).Name = "Sign1";
                ((Microsoft.Office.Core.DocumentProperties)word.Host.Word.ActiveDocument.CustomDocumentProperties)
                    .Add("Sign1", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "signatorySignature;1");
                using (var f = new Dialogues { Formulaire = d => Repond(d) })
                {
                    word.Clic("btnBeginTransaction");
                    // Two message boxes: the first, its text unchecked, reports the misnamed zone;
                    // the second is the usual success notice.
                    Assert.Equal(2, f.Messages.Count);
                    Assert.StartsWith("Les envois ont été pris en compte avec succès", f.Messages[1]);
                }
                // The circuit still leaves, once, without the misnamed zone.
                Assert.Single(Doublures.Envois("LanceScenarioV2"));
            }
        }

        [Fact]
        public void Une_lettre_dont_les_coordonnees_restent_incompletes_ne_part_pas()
        {
            using (var word = Contrat.Demarre("signature-incomplete", null, new[] { "20;45;Email : marc.petit@exemple.fr", "20;120;Monsieur," }))
            {
                // La seconde lettre n'a pas de nom : la saisie manuelle est acceptée, puis fermée vide.
                using (var f = new Dialogues { Formulaire = d => { if (d is dlgSaisieMailetMobile) d.Close(); else Repond(d); } })
                {
                    // The manual-entry window is closed empty; every other window, launch or page
                    // prompt, goes to Repond.
                    word.Clic("btnBeginTransaction");
                    // The first message reports the incomplete recipient and is matched on its
                    // exact wording.
                    Assert.StartsWith("Les informations du destinataire sont incomplète!", f.Messages[0]);
                }
                // Only the complete first letter is launched; its request carries that letter's
                // address.
                string envoi = Assert.Single(Doublures.Envois("LanceScenarioV2"));
                Assert.Contains("anne.martin@exemple.fr", File.ReadAllText(Path.Combine(envoi, "request.xml")));
            }
        }

        [Fact]
        public void Le_face_a_face_ouvre_la_page_de_signature_de_ce_poste()
        {
            // Set before the add-in opens, so the ribbon starts on face to face with handwritten
            // identification.
            using (var word = Contrat.Demarre("signature-face", (g, s) =>
            {
                s.SetParametre(ParamName.Action, "Face à face");
                s.SetParametre(ParamName.ModeIdentification, "Signature manuscrite");
            }))
            {
                using (new Dialogues { Formulaire = d => Repond(d) })
                    word.Clic("btnBeginTransaction");
                // The record folder's name is taken as the transaction id.
                string id = Path.GetFileName(Assert.Single(Doublures.Envois("LanceScenarioV2")));
                // Exactly one page is opened: the signature page address carrying that id, phase 2
                // and response 1, so the signing happens on this machine.
                Assert.Equal("http://localhost/pages/Signatures.aspx?TransactionId=" + id + "&NumPhase=2&Reponse=1", Doublures.Ouverts().Single());
            }
        }

        [Fact]
        public void L_image_de_signature_est_apposee_dans_la_zone_placee()
        {
            string image = Path.Combine(TestEnv.NewFolder("image"), "signature.png");
            // A blank 60 by 20 PNG is written to its own folder; the bitmap is disposed once
            // saved.
            using (var bmp = new System.Drawing.Bitmap(60, 20)) bmp.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            // The image path goes into the signature settings before the add-in starts.
            using (var word = Contrat.Demarre("signature-image", (g, s) => s.SetParametre(ParamName.ImageSignature, image)))
            {
                using (new Dialogues { Formulaire = d => Repond(d, "1") })
                {
                    word.Clic("btnAddFournisseur");
                    // Repond answers the page prompt with "1", then the launch window with its
                    // button.
                    word.Clic("btnBeginTransaction");
                }
                string envoi = Assert.Single(Doublures.Envois("LanceScenarioV2"));
                // La zone : 150 x 75 points, à 20 points du bord gauche et 75 points du pied de page ;
                // l'image la remplit sous la bande de 10 mm de la signature électronique.
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(envoi, "Contrat")))
                {
                    // PdfPig bounds are in points from the page's bottom-left corner. The top
                    // check follows from the zone: 75 + 75 − 10 mm (about 28.35 points) ≈ 121.65,
                    // inside the 120 to 123 range.
                    var b = Assert.Single(pdf.GetPage(1).GetImages()).Bounds;
                    Assert.InRange(b.Left, 19, 21);
                    Assert.InRange(b.Width, 149, 151);
                    Assert.InRange(b.Bottom, 74, 76);
                    Assert.InRange(b.Top, 120, 123);
                }
            }
        }

        [Fact]
        public void Un_circuit_personnalise_en_face_a_face_sert_a_chaque_lettre()
        {
            using (var word = Contrat.Demarre("signature-perso", (g, s) =>
            {
                // The circuit file is written under Modeles in the folder DossierScenario points
                // to, before the add-in starts.
                string dossier = TestEnv.NewFolder("circuits-signature");
                Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
                // Placeholders: {0} step number, {1} action, {2} how the recipient is found, {3}
                // name, {4} e-mail.
                string etape = "<EtapesSignature><CircuitId>c1</CircuitId><Numero>{0}</Numero><Action>{1}</Action><Destinataire>{2}</Destinataire>"
                    + "<Identification>Signature manuscrite</Identification><NomPrenom>{3}</NomPrenom><Email>{4}</Email><Mobile /><MailSujet /><MailCorp />"
                    + "<LibelleValidation /><LibelleRefus /><EnvoiFichier>false</EnvoiFichier></EtapesSignature>";
                // One circuit with two steps: face to face for the recipient found by the letter's
                // search zones, then for information to a fixed contact.
                File.WriteAllText(Path.Combine(dossier, "Modeles", "CircuitsSignature.xml"), "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Agence</NomCircuit></Circuits>"
                    + string.Format(etape, 1, "Face à face", "Définir par les zones de recherche", "", "")
                    + string.Format(etape, 2, "Pour information", "Contact", "Paul Durand", "paul.durand@exemple.fr") + "</NewDataSet>");
                s.SetParametre(ParamName.DossierScenario, dossier);
                s.SetParametre(ParamName.Action, "Circuits personnalisés");
            }, new[] { "20;40;Nom : Marc Petit", "20;45;Email : marc.petit@exemple.fr", "20;120;Monsieur," }))
            {
                // The circuit chooser is validated with its default choice; other windows go to
                // Repond.
                using (new Dialogues { Formulaire = d => { if (d is dlgSelectScenario) Dialogues.Bouton(d, "Valider"); else Repond(d); } })
                    word.Clic("btnBeginTransaction");
                var envois = Doublures.Envois("LanceScenarioV2");
                // One launch per letter, two here, each with the circuit's two steps in order.
                Assert.Equal(2, envois.Length);
                foreach (string envoi in envois)
                {
                    var etapes = System.Xml.Linq.XDocument.Load(Path.Combine(envoi, "request.xml")).Descendants("ScenarioContralia").ToArray();
                    Assert.Equal(new[] { "Manuscrite", "Pour information" }, etapes.Select(e => (string)e.Element("TypeSignature")));
                }
                // Chaque lettre ouvre sa page de signature en face à face.
                Assert.Equal(2, Doublures.Ouverts().Length);
                // The ribbon action stays on custom circuits after launching.
                Assert.Equal("Circuits personnalisés", word.Controle<RibbonComboBox>("cboAction").Text);
            }
        }

        [Fact]
        public void Une_lettre_refusee_va_dans_le_fichier_de_suivi_que_le_statut_ouvre()
        {
            using (var word = Contrat.Demarre("signature-suivi"))
            {
                // Every page prompt gets page 3, beyond the one-page letter.
                using (var f = new Dialogues { Formulaire = d => Repond(d, "3") })
                {
                    // Before any launch, the status reports nothing sent.
                    word.Clic("btnStatutTrans");
                    Assert.Equal(new[] { "Les courriers de ce fichier n'ont pas été envoyés." }, f.Messages);
                    // Une zone en page 3 d'une lettre d'une page : le service refuse la lettre.
                    word.Clic("btnAddFournisseur");
                    word.Clic("btnBeginTransaction");
                    word.Clic("btnStatutTrans");
                    // Exactly two messages over all four clicks: the launch itself raised no
                    // message box, and the second status click warns that some items are not
                    // conformant.
                    Assert.Equal(2, f.Messages.Count);
                    Assert.StartsWith("Zenrevio vous informe que certains plis ne sont pas conformes", f.Messages[1]);
                }
                // Nothing reached the launch operation.
                Assert.Empty(Doublures.Envois("LanceScenarioV2"));
                string envoyes = new Parametres(@"Word\Signature").GetParametre(ParamName.DossierEnvoyer);
                // The tracking file sits in the signature's sent folder and is read as plain text
                // lines.
                string suivi = Assert.Single(Directory.GetFiles(envoyes, "*.xlsx"));
                var ligne = File.ReadAllLines(suivi).Single(l => l.Contains("anne.martin@exemple.fr"));
                // The recipient's row starts with "N," and carries the page error and the chosen
                // action.
                Assert.StartsWith("N,", ligne);
                Assert.Contains("Erreur : La zone de signature Fournisseur est placée page 3", ligne);
                Assert.Contains("Signer et envoyer pour signature", ligne);
            }
        }

        [Fact]
        public void Le_statut_de_vos_circuits_liste_les_signatures_lancees()
        {
            using (var word = Contrat.Demarre("signature-statut"))
            {
                string[] lignes = null;
                // The document list's grid is captured and the list closed; the launch window and
                // page prompt go to Repond.
                using (new Dialogues { Formulaire = d =>
                {
                    if (d is frmDocumentsContralia liste)
                    {
                        // Lignes skips the new-row placeholder and joins each row's cells with
                        // "|".
                        lignes = Dialogues.Lignes(liste, "grdDocuments");
                        liste.Close();
                    }
                    else Repond(d);
                } })
                {
                    word.Clic("btnBeginTransaction");
                    word.Clic("btnListeDocument");
                }
                // One row for the one circuit: column 1 holds the account's user name, 2 the send
                // name, 5 the status.
                var ligne = Assert.Single(lignes).Split('|');
                Assert.Equal("Jean Dupont", ligne[1]);
                Assert.Equal("Contrat", ligne[2]);
                Assert.StartsWith("Cycle de signature lancé", ligne[5]);
            }
        }

        [Fact]
        public void Enregistrer_comme_modele_garde_les_choix_de_l_onglet_signature()
        {
            using (var word = Contrat.Demarre("signature-modele"))
            {
                // Given without extension: the add-in saves ".docx" and a ".docx.mof" beside it.
                string modele = Path.Combine(TestEnv.NewFolder("modele"), "Contrat type");
                word.Saisit("cboAction", "Signer et envoyer");
                // Every form goes to the picker answer; message boxes still get their first
                // button, because Formulaire only sees windows that are not message boxes.
                using (var f = new Dialogues { Formulaire = d => Dialogues.Choisit(d, modele) })
                {
                    word.Clic("btnCreerModeleSignature");
                    Assert.Equal(new[] { "Le fichier Contrat type.docx a été correctement enregistrer comme modèle." }, f.Messages);
                }
                // The document's "Signature" custom property points to the saved .mof file.
                Assert.Equal(modele + ".docx.mof", word.Propriete("Signature"));
                // The .mof is JSON: it keeps the action chosen on the ribbon and the e-mail code
                // from the settings.
                var mof = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLELOR.ClassLibrary.RibbonParamsMOF>(File.ReadAllText(modele + ".docx.mof"));
                Assert.Equal("Signer et envoyer", mof.SignAction);
                Assert.Equal("Email :", mof.EmailCode);
                Assert.Equal("Signer et envoyer", word.Controle<RibbonComboBox>("cboAction").Text);
            }
        }

        [Fact]
        public void Les_parametres_de_la_signature_s_ouvrent_sur_la_page_signature()
        {
            using (var word = Contrat.Demarre("signature-parametres"))
            {
                string page = null, scenario = null;
                using (new Dialogues { Formulaire = d =>
                {
                    // Read through reflection while the window is open; a null selected page
                    // leaves page null and fails the check below.
                    page = Prive.Champ<Telerik.WinControls.UI.RadPageView>(d, "PwvParam").SelectedPage?.Name;
                    scenario = Prive.Champ<Telerik.WinControls.UI.RadDropDownList>(d, "cboAction").Text;
                    d.Close();
                } })
                    word.Clic("btnParamContralia");
                // The window opens on the signature page, its action list showing the stored
                // action.
                Assert.Equal("PvpContralia", page);
                Assert.Equal("Signer et envoyer pour signature", scenario);
            }
        }

        [Fact]
        public void L_aide_ouvre_le_guide_dans_le_navigateur()
        {
            using (var word = Contrat.Demarre("signature-aide"))
            {
                using (var f = new Dialogues())
                {
                    // button5 is the help button; no message box appears.
                    word.Clic("button5");
                    Assert.Empty(f.Messages);
                }
                // The single entry opened is the guide PDF in the settings folder, and it has at
                // least one page.
                string guide = Doublures.Ouverts().Single();
                Assert.Equal(Path.Combine(Parametres.GetParametrePath(), "Documentation Zenrevio Office.pdf"), guide);
                Assert.True(Pdf.Pages(guide) > 0);
            }
        }
    }
}
