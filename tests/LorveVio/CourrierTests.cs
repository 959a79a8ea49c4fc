/*
 * xUnit facts that drive the Courrier tab of the Word add-in from its ribbon. Each test builds a
 * CourrierTest, opens a Dialogues scope, starts the add-in on a PDF lot and clicks or fills ribbon
 * controls. It then checks the ribbon state, the files in AEnvoyer, Envoyes or the circuit folder,
 * the strings Doublures.Requetes returns for a request name, and the Formulaires and Messages that
 * Dialogues collected. The Formulaire callback answers each form that opens, so it must be set
 * before the click that opens the form. Parameters must be written before Demarre, because the
 * ribbon reads them when it starts. Confirme, Circuits and LanceCircuit are the shared set-ups.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.LorveVio
{
    /// <summary>
    /// Les travaux de l'onglet Courrier du complément Word, lancés depuis le ruban du lanceur sur
    /// un lot de lettres en PDF, comme l'utilisateur les lance.
    /// </summary>
    public class CourrierTests
    {
        /// <summary>
        /// Lot places the three address entries at x 110, y 50, 55 and 60, inside the window block.
        /// The '&gt;' entry is the fourth (index 3), so it goes to x 20, y 135 (120 + 5 × 3), below
        /// the address. The tests later find R001 and R002 as the internal reference that follows
        /// the "Réf :" code set in CourrierTest.
        /// </summary>
        internal static readonly string[] Dupont = { "M. Jean DUPONT", "12 rue des Lilas", "75011 PARIS", ">Réf : R001" };
        internal static readonly string[] Martin = { "Mme Anne MARTIN", "3 place Bellecour", "69002 LYON", ">Réf : R002" };

        /// <summary>La confirmation d'envoi est acceptée, les autres fenêtres fermées.</summary>
        internal static void Confirme(Form f)
        {
            // Only the send confirmation is accepted. Every other form is closed unanswered, which
            // is how the version test ends up with dlgVersion dismissed.
            if (f is LanceEnvoi) Dialogues.Clique(f, "btnEnvoyer");
            else f.Close();
        }

        [Fact]
        public void Les_options_suivent_le_mode_d_envoi_et_les_droits()
        {
            using (var t = new CourrierTest("word-options"))
            using (var d = new Dialogues())
            {
                // The rights grant only duplex and fly leaf, with no postage class and no colour.
                // That is why the mode list shrinks to two entries and chkCouleur stays disabled,
                // while chkRectoVerso is enabled.
                t.Global.SetParametre(ParamName.Droits, "PAPER_PRINT_DUPLEX;PAPER_USE_FLY_LEAF");
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                var enveloppe = t.Controle<RibbonComboBox>("cboTypeEnveloppe");
                // Sans droit d'affranchissement courant, économique ni recommandé, ces modes quittent la liste.
                Assert.Equal(new[] { "Lettre suivie (J+3)", "Important (J+2)" }, t.Controle<RibbonComboBox>("cboTypeLettre").Items.Select(i => i.Label));

                // The mode is chosen from the ribbon after start-up, so it overrides the
                // TypeCourrier that CourrierTest saved.
                t.Saisit("cboTypeLettre", "Courrier electronique recommandé");

                Assert.Equal("Courrier electronique recommandé", t.Ruban._RibbonParameters.SendMode);
                // CourrierTest saved the double-window DL envelope. This mode replaces it with the
                // single-window one and locks the combo, so the saved choice can't come back.
                Assert.Equal("Petit format (DL) - Simple fenêtre", enveloppe.Text);
                Assert.False(enveloppe.Enabled);
                Assert.DoesNotContain("Petit format (DL) - Double fenêtre", enveloppe.Items.Select(i => i.Label));
                // The mode change also sets StandardArchivage on the global ribbon parameters, not
                // on the Courrier ones.
                Assert.Equal("3 ans", t.Ruban._RibbonParameters.StandardArchivage);
                // Sans le droit PAPER_PRINT_COLOR, la couleur reste fermée.
                Assert.False(t.Controle<RibbonCheckBox>("chkCouleur").Enabled);
                Assert.True(t.Controle<RibbonCheckBox>("chkRectoVerso").Enabled);
            }
        }

        [Fact]
        public void Le_fond_de_page_choisi_est_pose_sur_les_lettres_preparees()
        {
            using (var t = new CourrierTest("word-fond"))
            using (var d = new Dialogues())
            {
                // The combo label is the file name without its extension: Papier.png is offered as
                // "Papier", as Entete.pdf becomes "Entete" at start-up.
                string fonds = Directory.CreateDirectory(Path.Combine(t.Dossier, "Fonds")).FullName;
                using (var image = new System.Drawing.Bitmap(20, 20)) image.Save(Path.Combine(fonds, "Papier.png"), System.Drawing.Imaging.ImageFormat.Png);
                // DossierFondDePage must be written before Demarre, or the combo is filled without
                // this folder.
                t.Courrier.SetParametre(ParamName.DossierFondDePage, fonds);
                t.Demarre(t.Lot("Relance.pdf", Dupont));

                t.Saisit("cboFondDePage", "Papier");
                // The extra background option appears only once a background other than "Aucun" is
                // picked.
                Assert.True(t.Controle<RibbonCheckBox>("chkFondPageOu").Visible);
                t.Clic("btnSimulEnvoi");

                var lettre = Directory.GetFiles(t.AEnvoyer, "*.pdf").Single();
                Assert.Contains("DUPONT", Pdf.Textes(lettre)[0]);
                // The lot itself holds only text, so any image on the first page can only come
                // from the chosen background.
                Assert.True(Pdf.Images(lettre)[0] > 0);
            }
        }

        [Fact]
        public void La_zone_de_recherche_est_definie_sur_la_page_courante()
        {
            using (var t = new CourrierTest("word-zone"))
            using (var d = new Dialogues())
            {
                // The lot has two letters, yet the zone form must receive a one-page PDF: only the
                // current page is handed to it.
                t.Demarre(t.Lot("Relance.pdf", Dupont, Martin));
                int pages = 0;
                d.Formulaire = f =>
                {
                    var zone = (global::DalleTro.frmZone)f;
                    pages = Pdf.Textes(zone.PdfPath).Length;
                    zone.txtRefInterne.Text = "Dossier :";
                    // The assertions below read 100 back as the left edge and 50 as the height of
                    // this entry.
                    zone.txtAdresse.Text = "Zone adresse(100:40:50:100)";
                    Dialogues.Clique(zone, "btnValider");
                };

                t.Clic("btnTestImportPdf");

                Assert.Equal(new[] { "frmZone" }, d.Formulaires);
                Assert.Equal(1, pages);
                Assert.Equal("Dossier :", t.Ruban._RibbonParametersCourrier.InternalReference);
                Assert.Equal("100", t.Ruban._RibbonParametersCourrier.PdfAdressZoneLeft);
                Assert.Equal("50", t.Ruban._RibbonParametersCourrier.PdfAdressZoneHeight);
                // La zone définie sert au découpage suivant.
                t.Clic("btnSimulEnvoi");
                // Two files show that the new zone still finds both addresses when the lot is
                // split.
                Assert.Equal(2, Directory.GetFiles(t.AEnvoyer, "*.pdf").Length);
            }
        }

        [Fact]
        public void Les_autres_options_sont_reprises_dans_les_parametres_de_l_envoi()
        {
            using (var t = new CourrierTest("word-autres-options"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                d.Formulaire = f =>
                {
                    ((Telerik.WinControls.UI.RadCheckBox)f.Controls.Find("chkPND", true)[0]).Checked = true;
                    f.Controls.Find("txtNotificationMail", true)[0].Text = "retours@societe.example";
                    f.Controls.Find("txtCodeEnveloppeRetour", true)[0].Text = "ER42";
                    // Closing through btnClose keeps the entries, as the assertions below depend
                    // on it.
                    Dialogues.Clique(f, "btnClose");
                };

                t.Clic("btnAutresOptions");

                Assert.Equal(new[] { "AutresOptions" }, d.Formulaires);
                var p = t.Ruban._RibbonParametersCourrier;
                Assert.True(p.GestionPND);
                Assert.Equal("retours@societe.example", p.EmailNotification);
                Assert.Equal("ER42", p.EnveloppeRetourCode);
                // Nothing sets UseEnveloppeRetour directly: entering a return-envelope code is
                // enough to turn it on.
                Assert.True(p.UseEnveloppeRetour);
            }
        }

        [Fact]
        public void Les_annexes_communes_choisies_sont_listees_et_jointes_a_chaque_lettre()
        {
            using (var t = new CourrierTest("word-annexes"))
            using (var d = new Dialogues())
            {
                string annexe = t.Page("Conditions.pdf", "CONDITIONS GENERALES");
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                d.Formulaire = f =>
                {
                    // Two forms open, the list dialog and a file chooser. The handler branches on
                    // the type, so it doesn't depend on their order.
                    if (f is global::LorveVio.dlgListeGlobalFiles) Dialogues.Clique(f, "btnEnreg");
                    else Dialogues.Choisit(f, annexe);
                };

                t.Clic("btnAddGlobalFile");

                // The warning is shown when an annex is added.
                Assert.Contains(d.Messages, m => m.StartsWith("Attention, l'annexe ne doit pas être personnalisée"));
                // The annex list lives on the add-in, not on one tab. That is why both the
                // Courrier and the Digiposte buttons show the same count.
                Assert.Equal("Conditions.pdf", ((global::LorveVio.ThisAddIn)t.Host.AddIn).GlobalFiles.Single().FileName);
                Assert.Equal("Gérer les annexes (1)", t.Controle<RibbonButton>("btnAddGlobalFile").Label);
                Assert.Equal("Gérer les annexes (1)", t.Controle<RibbonButton>("btnAnnexDigiposte").Label);

                t.Clic("btnSimulEnvoi");
                var textes = Pdf.Textes(Directory.GetFiles(t.AEnvoyer, "*.pdf").Single());
                Assert.Contains("DUPONT", textes[0]);
                // The first page still carries the letter and the last page carries the annex, so
                // the annex is appended after each letter.
                Assert.Contains("CONDITIONS GENERALES", textes.Last());
            }
        }

        [Fact]
        public void L_apercu_montre_la_premiere_lettre_et_son_adresse_dans_le_navigateur()
        {
            using (var t = new CourrierTest("word-apercu"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Relance.pdf", Dupont, Martin));

                t.Clic("btnBAT");

                // The preview is written under the parameter folder, not next to the lot.
                string apercu = Path.Combine(Parametres.GetParametrePath(), "Apercu", "AperçuWordPdf.pdf");
                Assert.StartsWith(apercu + "#toolbar=1", Doublures.Ouverts()[0].Replace('\\', '/'));
                var textes = Pdf.Textes(apercu);
                // The expected text is upper case, unlike the source line "M. Jean DUPONT", so it
                // matches the address as written into the preview.
                Assert.Contains("JEAN DUPONT", textes[0]);
                // Only the first letter of the lot is previewed: no page may name MARTIN.
                Assert.DoesNotContain(textes, p => p.Contains("MARTIN"));
                Assert.True(t.Host.Word.Visible);
                Assert.True(t.Controle<RibbonButton>("btnBAT").Enabled);
            }
        }

        [Fact]
        public void Preparer_ecrit_les_lettres_et_le_fichier_de_suivi_sans_rien_envoyer()
        {
            using (var t = new CourrierTest("word-preparer"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Relance.pdf", Dupont, Martin));

                t.Clic("btnSimulEnvoi");

                Assert.Contains(d.Messages, m => m.StartsWith("Les envois ont été préparés avec succès"));
                Assert.Equal(2, Directory.GetFiles(t.AEnvoyer, "*.pdf").Length);
                // No send request may exist: preparing only writes files.
                Assert.Empty(Doublures.Requetes("EnvoiCourrierSansRetourFichierV3"));
                // The tracking file is named "Envoi de " plus the lot's file name, extension
                // included, then ".xlsx".
                string suivi = Path.Combine(t.AEnvoyer, "Envoi de Relance.pdf.xlsx");
                var lignes = File.ReadAllLines(suivi);
                // Each letter gives one line that carries its reference, its city and the "ready"
                // status.
                Assert.Contains(lignes, l => l.Contains("R001") && l.Contains("PARIS") && l.Contains("votre envoi est prêt à partir"));
                Assert.Contains(lignes, l => l.Contains("R002") && l.Contains("LYON"));
                Assert.True(File.Exists(suivi + ".cou"));
                // The document property "Suivi" records where the tracking file went.
                Assert.Equal(suivi, t.Propriete("Suivi").Replace('\\', '/'));
            }
        }

        [Fact]
        public void Envoyer_depose_chaque_lettre_au_service_apres_confirmation()
        {
            using (var t = new CourrierTest("word-envoyer"))
            using (var d = new Dialogues { Formulaire = Confirme })
            {
                // With this flag, sent letters are moved to Envoyes: AEnvoyer must end empty.
                t.Courrier.SetParametre(ParamName.EnregistrerFichierEnvoyer, "true");
                t.Demarre(t.Lot("Relance.pdf", Dupont, Martin));

                t.Clic("btnCourrier");

                Assert.Equal(new[] { "LanceEnvoi" }, d.Formulaires);
                Assert.Contains(d.Messages, m => m.StartsWith("Les envois ont été pris en compte avec succès"));
                var envois = Doublures.Requetes("EnvoiCourrierSansRetourFichierV3");
                Assert.Equal(2, envois.Length);
                // RefInterne comes from the text after the "Réf :" code, DestCity from the address
                // block, and CodeVentilation from the NomEnvoi "Relances" set in CourrierTest.
                Assert.Contains(envois, e => e.Contains("<RefInterne>R001</RefInterne>") && e.Contains("<DestCity>PARIS</DestCity>"));
                Assert.Contains(envois, e => e.Contains("<RefInterne>R002</RefInterne>") && e.Contains("<CodeVentilation>Relances</CodeVentilation>"));
                Assert.Equal(2, Directory.GetFiles(t.Envoyes, "*.pdf").Length);
                Assert.Empty(Directory.GetFiles(t.AEnvoyer, "*.pdf"));
            }
        }

        [Fact]
        public void Une_lettre_envoyee_qui_ne_peut_etre_rangee_reste_a_envoyer()
        {
            using (var t = new CourrierTest("word-rangement"))
            using (var d = new Dialogues { Formulaire = Confirme })
            {
                t.Courrier.SetParametre(ParamName.EnregistrerFichierEnvoyer, "true");
                // This folder is never created, so moving the sent letter cannot succeed.
                t.Courrier.SetParametre(ParamName.DossierEnvoyer, Path.Combine(t.Dossier, "Absent"));
                t.Demarre(t.Lot("Relance.pdf", Dupont));

                t.Clic("btnCourrier");

                // The request still goes out once, but the letter stays in AEnvoyer instead of
                // being lost.
                Assert.Single(Doublures.Requetes("EnvoiCourrierSansRetourFichierV3"));
                Assert.Single(Directory.GetFiles(t.AEnvoyer, "*.pdf"));
            }
        }

        [Fact]
        public void Une_alerte_de_niveau_0_du_service_bloque_chaque_envoi_meme_apres_un_redemarrage()
        {
            using (var t = new CourrierTest("word-version"))
            using (var d = new Dialogues { Formulaire = Confirme })
            {
                string versions = Directory.CreateDirectory(Path.Combine(Doublures.Service, "versions", "Office")).FullName;
                const string bloque = "Cette version n'est plus acceptée : mettez à jour Zenrevio Office.";
                // A version notice with alert level 0 carries the message that every blocked
                // attempt must show.
                File.WriteAllText(Path.Combine(versions, "99.0.xml"),
                    "<Versions><Message>" + bloque + "</Message><NiveauAlerte>0</NiveauAlerte>"
                    + "<LienTelechargement>http://localhost/maj</LienTelechargement></Versions>");
                string lot = t.Lot("Relance.pdf", Dupont);
                t.Demarre(lot);

                t.Clic("btnCourrier");
                // After the first blocked attempt, the Courrier send button is disabled.
                Assert.False(t.Controle<RibbonButton>("btnCourrier").Enabled);
                t.Clic("btnSendDigiposte");
                // Started again, the add-in shows the version notice, and the send is still blocked.
                t.Dispose();
                t.Demarre(lot);
                t.Clic("btnCourrier");

                // Three attempts in all: Courrier, Digiposte, then Courrier after the restart.
                // Each shows the message once, while dlgVersion opens only at the restart.
                Assert.Equal(new[] { bloque, bloque, bloque }, d.Messages);
                Assert.Equal(new[] { "dlgVersion" }, d.Formulaires);
                // After a circuit launch, other tests find a LanceCircuit folder here. Finding
                // only "versions" means no send request reached the service.
                Assert.Equal(new[] { "versions" }, Directory.GetDirectories(Doublures.Service).Select(Path.GetFileName));
                // The download link of the notice is stored as VersionNew in the "Versions"
                // parameters.
                Assert.Equal("http://localhost/maj", new Parametres("Versions").GetParametre(ParamName.VersionNew));
            }
        }

        [Fact]
        public void En_courrier_electronique_recommande_les_coordonnees_manquantes_sont_saisies_et_la_lettre_part_en_LRE()
        {
            using (var t = new CourrierTest("word-lre"))
            using (var d = new Dialogues())
            {
                // This mode sends the letter electronically. The notification mail is set so that,
                // here, only the recipient's own mail and mobile are missing.
                t.Courrier.SetParametre(ParamName.TypeCourrier, "Courrier electronique recommandé");
                t.Courrier.SetParametre(ParamName.NotificationMail, "retours@societe.example");
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                d.Formulaire = f =>
                {
                    // The coordinates form is filled. Any other form, here the confirmation, goes
                    // through Confirme.
                    if (f is dlgSaisieMailetMobile saisie)
                    {
                        saisie.txtMail.Text = "jean.dupont@example.fr";
                        saisie.txtMobile.Text = "0611223344";
                        Dialogues.Clique(f, "btnValider");
                    }
                    else Confirme(f);
                };

                t.Clic("btnCourrier");

                // The missing coordinates are asked for after the send is confirmed, not before.
                Assert.Equal(new[] { "LanceEnvoi", "dlgSaisieMailetMobile" }, d.Formulaires);
                var lre = Doublures.Requetes("EnvoiLRTE");
                Assert.Single(lre);
                Assert.Contains("jean.dupont@example.fr", lre[0]);
                Assert.Contains("0611223344", lre[0]);
                // The letter goes out only as an EnvoiLRTE request, never as a paper send.
                Assert.Empty(Doublures.Requetes("EnvoiCourrierSansRetourFichierV3"));
                Assert.Contains(d.Messages, m => m.StartsWith("Les envois ont été pris en compte avec succès"));
            }
        }

        /// <summary>Un circuit d'une étape, validée par l'expéditeur lui-même.</summary>
        internal static string Circuits(CourrierTest t)
        {
            // CreateDirectory creates both Circuits and Modeles and returns Modeles. Parent gives
            // the Circuits folder, which DossierCircuit must point at, with circuits.xml inside
            // its Modeles subfolder.
            string dossier = Directory.CreateDirectory(Path.Combine(t.Dossier, "Circuits", "Modeles")).Parent.FullName;
            // The only step's validator has the mail and mobile that CourrierTest gave the sender.
            // That is why the sender can validate it in
            // Valider_accepte_l_etape_qui_attend_l_expediteur.
            File.WriteAllText(Path.Combine(dossier, "Modeles", "circuits.xml"),
                "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Validation direction</NomCircuit></Circuits>"
                + "<Etapes><CircuitId>c1</CircuitId><Numero>1</Numero><Type>Pour validation</Type><Validateur>Paul Durand</Validateur>"
                + "<MailValidateur>paul.durand@societe.example</MailValidateur><MobileValidateur>0601020304</MobileValidateur>"
                + "<AlerteSMSValidateur>False</AlerteSMSValidateur><AlerteMailValidateur>True</AlerteMailValidateur><DelaiRelanceValidateur>0</DelaiRelanceValidateur>"
                + "<Suppleant></Suppleant><MailSuppleant></MailSuppleant><MobileSuppleant></MobileSuppleant><AlerteSMSSuppleant>False</AlerteSMSSuppleant>"
                + "<AlerteMailSuppleant>False</AlerteMailSuppleant><DelaiRelanceSuppleant>0</DelaiRelanceSuppleant><DernierDelai>0</DernierDelai>"
                + "<ActionHorsDelais>Annuler</ActionHorsDelais></Etapes></NewDataSet>");
            // Circuit option, admin flag and folder are written before Demarre, so Circuits must
            // run before LanceCircuit.
            t.Global.SetParametre(ParamName.Options, "Circuit");
            t.Global.SetParametre(ParamName.IsAdmin, "true");
            t.Global.SetParametre(ParamName.DossierCircuit, dossier);
            return dossier;
        }

        /// <summary>La lettre de M. Dupont envoyée par le circuit choisi dans le ruban.</summary>
        internal static void LanceCircuit(CourrierTest t, Dialogues d)
        {
            t.Demarre(t.Lot("Relance.pdf", Dupont));
            // The circuit is picked by its NomCircuit label in the combo.
            t.Saisit("cboCircuits", "Validation direction");
            // Formulaire is replaced here, so any handler the caller set earlier is lost.
            d.Formulaire = Confirme;
            t.Clic("btnCourrier");
        }

        [Fact]
        public void Le_circuit_choisi_lance_la_validation_de_la_lettre_au_lieu_de_l_envoyer()
        {
            using (var t = new CourrierTest("word-circuit"))
            using (var d = new Dialogues())
            {
                string dossier = Circuits(t);

                LanceCircuit(t, d);

                // Choosing a circuit leaves the send mode saved in CourrierTest unchanged.
                Assert.Equal("Economique (J+4)", t.Ruban._RibbonParametersCourrier.SendMode);
                Assert.Contains(d.Messages, m => m.StartsWith("Le circuit de validation a été lancé avec succès"));
                var circuits = Doublures.Requetes("LanceCircuit");
                Assert.Single(circuits);
                Assert.Contains("paul.durand@societe.example", circuits[0]);
                Assert.Empty(Doublures.Requetes("EnvoiCourrierSansRetourFichierV3"));
                // La lettre attend dans le dossier des circuits, où le circuit la prend.
                var lettre = Directory.GetFiles(dossier, "*.pdf").Single();
                // The circuit request names the letter file, so the file and the request must
                // agree.
                Assert.Contains(Path.GetFileName(lettre), circuits[0]);
                Assert.Empty(Directory.GetFiles(t.Envoyes));
            }
        }

        [Fact]
        public void Suivre_liste_les_circuits_lances()
        {
            using (var t = new CourrierTest("word-suivre"))
            using (var d = new Dialogues())
            {
                Circuits(t);
                LanceCircuit(t, d);
                // -1 shows that the form never opened, which is different from a grid with no
                // rows.
                int lignes = -1;
                // LanceCircuit left Confirme in place; this handler replaces it for the tracking
                // form.
                d.Formulaire = f => { lignes = ((DataGridView)f.Controls.Find("grdCircuits", true)[0]).Rows.Count; f.Close(); };

                t.Clic("btnSuivre");

                // LanceEnvoi opened first, so the tracking form is the last one.
                Assert.Equal("frmSuiviCircuit", d.Formulaires.Last());
                Assert.Equal(1, lignes);
            }
        }

        [Fact]
        public void Gerer_enregistre_un_nouveau_circuit_que_le_ruban_propose_ensuite()
        {
            using (var t = new CourrierTest("word-gerer"))
            using (var d = new Dialogues())
            {
                // The folder is not created, so the add-in must create Modeles and circuits.xml
                // itself.
                string dossier = Path.Combine(t.Dossier, "Circuits");
                t.Global.SetParametre(ParamName.Options, "Circuit");
                t.Global.SetParametre(ParamName.IsAdmin, "true");
                t.Global.SetParametre(ParamName.DossierCircuit, dossier);
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                d.Formulaire = f =>
                {
                    f.Controls.Find("txtNomCircuit", true)[0].Text = "Visa comptable";
                    Dialogues.Clique(f, "btnNouveau");
                    f.Close();
                };

                t.Clic("btnGerer");

                Assert.Equal(new[] { "frmGererCircuits" }, d.Formulaires);
                Assert.True(File.Exists(Path.Combine(dossier, "Modeles", "circuits.xml")));
                // The new circuit reaches the ribbon combo without a restart.
                Assert.Contains("Visa comptable", t.Controle<RibbonComboBox>("cboCircuits").Items.Select(i => i.Label));
            }
        }

        [Fact]
        public void Valider_accepte_l_etape_qui_attend_l_expediteur()
        {
            using (var t = new CourrierTest("word-valider"))
            using (var d = new Dialogues())
            {
                Circuits(t);
                LanceCircuit(t, d);
                // Null stays only if the validation form never opened.
                string resultat = null;
                d.Formulaire = f =>
                {
                    // The grid is reached through Prive.Champ by field name, not through
                    // Controls.Find.
                    var grille = Prive.Champ<DataGridView>(f, "grdCircuits");
                    // Selecting the only row picks the step that waits for the sender before
                    // btnValider is clicked.
                    grille.CurrentCell = grille.Rows[0].Cells[0];
                    Dialogues.Clique(f, "btnValider");
                    resultat = f.Controls.Find("lblResultat", true)[0].Text;
                    f.Close();
                };

                t.Clic("btnValider");

                Assert.Equal("frmValiderCircuit", d.Formulaires.Last());
                Assert.False(string.IsNullOrEmpty(resultat));
                // A single LanceCircuit folder under the service means one launch. Its etape.txt
                // must hold 1, the Numero of the validated step.
                string etape = Directory.GetDirectories(Path.Combine(Doublures.Service, "LanceCircuit")).Single();
                Assert.Equal("1", File.ReadAllText(Path.Combine(etape, "etape.txt")).Trim());
            }
        }

        [Fact]
        public void Le_suivi_des_envois_montre_les_envois_du_compte()
        {
            using (var t = new CourrierTest("word-suivi"))
            using (var d = new Dialogues { Formulaire = Confirme })
            {
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                // One send is made first, so the list has exactly one entry to show.
                t.Clic("btnCourrier");
                string[] ligne = null;
                d.Formulaire = f =>
                {
                    ligne = Dialogues.Lignes(f, "grdEnvois");
                    f.Close();
                };

                t.Clic("btnStatutZenrevio");

                Assert.Equal("frmEnvois", d.Formulaires.Last());
                // One line for the single send, carrying its reference and the NomEnvoi
                // "Relances".
                Assert.Single(ligne);
                Assert.Contains("R001", ligne[0]);
                Assert.Contains("Relances", ligne[0]);
            }
        }

        [Fact]
        public void Enregistrer_comme_modele_ecrit_les_parametres_et_la_propriete_du_document()
        {
            using (var t = new CourrierTest("word-modele"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Relance.pdf", Dupont));
                string modele = Path.Combine(t.Dossier, "Modele relance.pdf");
                // The chooser's path is where the model is saved, and the .mof file is written
                // beside it.
                d.Formulaire = f => Dialogues.Choisit(f, modele);
                // Courant differs from the saved Economique, so the reopened ribbon can only show
                // it if it came from the model.
                t.Saisit("cboTypeLettre", "Courant (J+3)");

                t.Clic("btnCreerModel");

                Assert.Contains(d.Messages, m => m.Contains("a été correctement enregistrer comme modèle"));
                Assert.Contains("\"SendMode\":\"Courant (J+3)\"", File.ReadAllText(modele + ".mof"));
                // Rouvert, le document enregistré reprend son modèle plutôt que les paramètres.
                t.Host.Shutdown();
                t.Demarre(modele);
                Assert.Equal(modele + ".mof", t.Propriete("Courriers"));
                // The model's mode wins over the Economique still saved in the Courrier
                // parameters.
                Assert.Equal("Courant (J+3)", t.Controle<RibbonComboBox>("cboTypeLettre").Text);
            }
        }

        [Fact]
        public void La_mise_a_jour_est_programmee_une_fois_puis_lancee_a_la_fermeture()
        {
            using (var t = new CourrierTest("word-maj"))
            using (var d = new Dialogues())
            {
                var stock = new Parametres("Versions");
                // Installeur returns the value stored as VersionNew and gives, in marque, a path
                // that must exist once the installer has run.
                stock.SetParametre(ParamName.VersionNew, Doublures.Installeur(out string marque));
                stock.SetParametre(ParamName.VersionMessage, "Version 2 disponible");
                t.Demarre(t.Lot("Relance.pdf", Dupont));

                t.Clic("btnMaj");
                // The second click must not schedule again; it only says the update is already
                // scheduled.
                t.Clic("btnMaj");

                Assert.StartsWith("Rappel : la mise à jour se fera à la fermeture de Word et Excel.", d.Messages[0]);
                Assert.StartsWith("La mise à jour est déjà programmée", d.Messages[1]);
                // The schedule is kept in the Versions parameters, and the button label changes
                // with it.
                Assert.True(stock.GetBooleanParametre(ParamName.VersionMajProgrammee));
                Assert.Equal("MAJ programmée à la fermeture de Word et Excel", t.Controle<RibbonButton>("btnMaj").Label);

                // Closing Word asks, then runs the installer.
                t.Dispose();
                // At close, the stored VersionMessage is shown before the installer runs.
                Assert.StartsWith("Version 2 disponible", d.Messages[2]);
                Assert.True(File.Exists(marque));
            }
        }
    }
}
