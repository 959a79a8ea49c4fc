/*
 * Drives the add-in's Courrier tab through its ribbon. Each fact writes settings with Parametres
 * and opens a workbook with Classeur. It then queues on a Dialogues the answers for the forms,
 * file pickers and message boxes it expects, and clicks a control. Last, it checks the cells, the
 * ribbon state and what Doublures recorded. xUnit builds a new instance per fact, so the
 * constructor lays down the same Courrier settings each time, and a fact overwrites single keys
 * before opening its Classeur. EnvoiPret supplies the rows an import leaves, so the send, preview
 * and follow-up facts start from a sheet that is ready to go.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Telerik.WinControls.UI;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The jobs of the Courrier tab, clicked on the ribbon as the user clicks them.</summary>
    public class CourrierTests
    {
        /// <summary>
        /// Address lines of two recipients: index 0 goes in column 4 (Adresse Ligne 1) and index 1
        /// in column 5, as EnvoiPret writes them.
        /// </summary>
        private static readonly string[] Dupont = Pdf.Dupont, Martin = Pdf.Martin;

        /// <summary>The titles of an "Envoi ..." sheet, as the import writes them on row 2.</summary>
        private const string Titres = "A envoyer;Nb Pages;Réf du courrier;Adresse Ligne 1;Adresse Ligne 2;Adresse Ligne 3;Adresse Ligne 4;Adresse Ligne 5;CP;Ville;Pays;Resultat;Affranchissement;Fichier";

        /// <summary>
        /// The Courrier section settings returned by Classeur.Connecte; facts write into it before
        /// the ribbon reads it, except the model fact, which changes it before reopening.
        /// </summary>
        private readonly Parametres courrier;

        /// <summary>Signed in, without the signature service, the Courrier tab set up once.</summary>
        public CourrierTests()
        {
            // Returns the settings of the Courrier section, which the dictionary below fills.
            courrier = Classeur.Connecte("Courrier");
            // The signature service is switched off on the Excel section; only the signature fact
            // at the end turns it back on.
            new Parametres("Excel").SetParametre(ParamName.ServiceContralia, "false");
            // The base every fact starts from: ordinary mail, a small double-window envelope, no
            // address page, black and white, single-sided, no archive, no electronic receipt, a
            // break on the address and the send name relances.
            foreach (var p in new Dictionary<string, string>
            {
                [ParamName.AfficheOption] = "true", [ParamName.TypeCourrier] = "Courant (J+3)", [ParamName.TypeEnveloppe] = "Petit format (DL) - Double fenêtre",
                [ParamName.UseFlyLeaf] = "false", [ParamName.ImpCouleur] = "false", [ParamName.ImpRectoVerso] = "false",
                [ParamName.ArchivageStandard] = "Aucun", [ParamName.GestionARElectronique] = "false",
                [ParamName.RuptureType] = "ADRESSEMOF", [ParamName.NomEnvoi] = "relances",
            })
                courrier.SetParametre(p.Key, p.Value);
        }

        /// <summary>The sheet an import leaves: titles on row 2, Dupont's letter ready on row 3.</summary>
        private static string[] EnvoiPret()
        {
            // Writes the letter that the link on row 3 points to, so the send and the preview find
            // it in AEnvoyer.
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "lettre-1.pdf"), Pdf.Lettre(Dupont));
            // The link the import writes: the folder of letters to send, then the letter's name.
            string lettre = Classeur.AEnvoyer + "\\lettre-1.pdf";
            // Declares row 2 as the title row, matching the Titres line returned below.
            new Parametres(@"Excel\Courrier").SetParametre(ParamName.ZenrevioLigneTitre, "2");
            // Row 1 names the send and row 2 holds the 14 titles. Row 3 fills them in order: O in
            // column 1, one page in column 2, R001 in column 3, the two address lines in columns 4
            // and 5, 75011 and PARIS in columns 9 and 10, the ready message in column 12 and the
            // link in column 14.
            return new[] { "Nom de l'envoi : relances;", Titres,
                "O;1;R001;" + Dupont[0] + ";" + Dupont[1] + ";;;;75011;PARIS;;Zenrevio : votre envoi est prêt à partir.;;" + lettre };
        }

        [Fact]
        public void L_import_decoupe_le_lot_par_adresse_et_liste_une_lettre_par_ligne()
        {
            // Four pages: a letter with one address line and no postcode, the Dupont letter, a
            // page with a single text and no address, and the Martin letter. The import gives row
            // 3 for the first page, marked N, and row 4 for the Dupont letter with the next page
            // joined (2 pages). Row 5 holds the Martin letter (1 page).
            string lot = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("lot"), "relances.pdf"),
                Pdf.Lettre(new[] { "Société Sans Adresse" }), Pdf.Lettre(Dupont), new[] { "20;40;suite de la lettre" }, Pdf.Lettre(Martin));
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // Queued before the click: the PDF settings form is closed with OK, and the file
                // picker is answered with the batch path.
                d.Fenetre<global::BrideVio.dglParamPdf>(f => Dialogues.Clique(f, "btnOk")).Fichier(lot);
                excel.Clic("btnImportCourrier");
                Assert.Equal(0, d.Restants);
                // Inattendus must be empty; its entries are joined into the failure message so a
                // failing run shows them.
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));

                // The import writes to a sheet whose name begins with Envoi, with the titles on
                // row 2 as in Titres, so column 3 is Réf du courrier.
                Assert.StartsWith("Envoi ", (string)excel.Feuille.Name);
                Assert.Equal("Réf du courrier", excel.Texte(2, 3));
                // A letter without a postcode is listed as an error, not to be sent.
                Assert.Equal("N", excel.Texte(3, 1));
                // Column 12 is Resultat; only the start of the error text is matched.
                Assert.StartsWith("Erreur : Adresse destinataire manquante", excel.Texte(3, 12));
                // Row 4: send flag, 2 pages (the letter and the page after it), first address
                // line, postcode, town and the ready message.
                Assert.Equal(new[] { "O", "2", "M. Jean DUPONT", "75011", "PARIS", "Zenrevio : votre envoi est prêt à partir." },
                    new[] { excel.Texte(4, 1), excel.Texte(4, 2), excel.Texte(4, 4), excel.Texte(4, 9), excel.Texte(4, 10), excel.Texte(4, 12) });
                Assert.Equal(new[] { "O", "1", "Mme Anne MARTIN", "69002" }, new[] { excel.Texte(5, 1), excel.Texte(5, 2), excel.Texte(5, 4), excel.Texte(5, 9) });
                // Column 14 links the PDF cut out for the row; reading it back shows the second
                // page went with the Dupont letter.
                string[] pages = Pdf.Textes(excel.Texte(4, 14));
                Assert.Equal(2, pages.Length);
                Assert.Contains("suite de la lettre", pages[1]);
                Assert.Contains("Mme Anne MARTIN", Pdf.Textes(excel.Texte(5, 14)).Single());
                // The import stores its title row in the Courrier settings; EnvoiPret sets the
                // same value by hand for the other facts.
                Assert.Equal("2", courrier.GetParametre(ParamName.ZenrevioLigneTitre));
            }
        }

        [Fact]
        public void L_import_regroupe_les_lettres_d_un_meme_dossier()
        {
            // Three letters tagged D01, D02 and D01. With the grouping label "Dossier :" and a
            // reference length of 3, the two D01 letters merge into row 3 with 2 pages. D02 gives
            // row 4 with 1 page, and row 5 stays empty.
            string lot = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("lot"), "dossiers.pdf"),
                Pdf.Lettre(Dupont, "20;30;Dossier : D01"),
                Pdf.Lettre(Martin, "20;30;Dossier : D02"),
                Pdf.Lettre(Dupont, "20;30;Dossier : D01"));
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // The form's private text boxes are filled through Prive.Champ before OK; the
                // import then asks whether to add more files to group, and the queued answer is
                // No.
                d.Fenetre<global::BrideVio.dglParamPdf>(f =>
                {
                    Prive.Champ<RadTextBox>(f, "txtCodeRegroupement").Text = "Dossier :";
                    Prive.Champ<RadTextBox>(f, "txtLngRefGroupe").Text = "3";
                    Dialogues.Clique(f, "btnOk");
                }).Fichier(lot).Boite("Voulez-vous importer d'autres fichiers à regrouper", "No");
                excel.Clic("btnImportCourrier");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // Pages and first address line of rows 3 and 4, and an empty row 5, checked in one
                // array.
                Assert.Equal(new[] { "2", "M. Jean DUPONT", "1", "Mme Anne MARTIN", "" }, new[] { excel.Texte(3, 2), excel.Texte(3, 4), excel.Texte(4, 2), excel.Texte(4, 4), excel.Texte(5, 4) });
                Assert.Equal(2, Pdf.Textes(excel.Texte(3, 14)).Length);
                // The sheet is marked as grouped: the invoice mode is refused on it.
                d.Boite("Vous ne pouvez pas sélectionner Maileva facture");
                // Typing the invoice mode must raise the queued refusal box; Restants at zero
                // shows it came.
                excel.Saisit("cboTypeLettre", "Zenrevio Facture");
                Assert.Equal(0, d.Restants);
            }
        }

        [Fact]
        public void L_envoi_part_par_le_service_et_ecrit_le_resultat_sur_chaque_ligne()
        {
            // The second row's letter is missing: its row must not take the first row's result.
            // The third row's attachment is missing: its letter must not go without it.
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "lettre-3.pdf"), Pdf.Lettre(Martin));
            // EnvoiPret's rows plus R002 and R003, both with the Martin address; row 5 carries a
            // 15th field with the attachment path, and of the two new letters only lettre-3 is
            // written.
            var lignes = EnvoiPret().Concat(new[] { "O;1;R002;" + Martin[0] + ";" + Martin[1] + ";;;;69002;LYON;;;;" + Classeur.AEnvoyer + "\\lettre-2.pdf",
                "O;1;R003;" + Martin[0] + ";" + Martin[1] + ";;;;69002;LYON;;;;" + Classeur.AEnvoyer + "\\lettre-3.pdf;" + Classeur.AEnvoyer + "\\annexe.pdf" }).ToArray();
            // Adds a 15th title, Fichier joint, so the extra path on row 5 sits under a titled
            // column.
            lignes[1] += ";Fichier joint";
            using (var excel = new Classeur(lignes))
            using (var d = new Dialogues())
            {
                // The send form is confirmed with btnEnvoyer, then the end box is expected; its
                // text is read back from Messages[0] below.
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnCourrier");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // Of the three rows only row 3 goes out, so the count of letters sent is 1.
                Assert.True(d.Messages[0].Contains("courriers envoyés : 1"), d.Messages[0]);

                // Doublures holds exactly one send for the operation used for letters without a
                // return file; its file name is what the sheet reports.
                string envoi = Doublures.Envois("EnvoiCourrierSansRetourFichierV3").Single();
                // After sending, row 3 shows the send name and the page count in Resultat. Column
                // 1 flips to N, and the reference R001 in column 3 is replaced by the send name.
                Assert.Equal(Path.GetFileName(envoi) + " : Courrier pris en compte (1 page(s))", excel.Texte(3, 12));
                Assert.Equal("N", excel.Texte(3, 1));
                Assert.Equal(Path.GetFileName(envoi), excel.Texte(3, 3));
                // The send name on row 1 is left as it was.
                Assert.Equal("Nom de l'envoi : relances", excel.Texte(1, 1));
                // The request carries the first address line, the reference R001 read before
                // column 3 was replaced, and the login of the connected account.
                string requete = Doublures.Requetes("EnvoiCourrierSansRetourFichierV3").Single();
                Assert.Contains("<DestAdrsLine1>M. Jean DUPONT</DestAdrsLine1>", requete);
                Assert.Contains("<RefInterne>R001</RefInterne>", requete);
                Assert.Contains("<Login>client1</Login>", requete);
                // The sent PDF is moved from AEnvoyer to Envoyes.
                Assert.True(File.Exists(Path.Combine(Classeur.Envoyes, "lettre-1.pdf")));
                Assert.False(File.Exists(Path.Combine(Classeur.AEnvoyer, "lettre-1.pdf")));
                // Row 4 gets its own error and keeps R002, so nothing from row 3 carries over; row
                // 5 fails too because of its attachment, even though lettre-3 exists.
                Assert.StartsWith("Erreur : Fichier introuvable", excel.Texte(4, 12));
                Assert.Equal("R002", excel.Texte(4, 3));
                Assert.StartsWith("Erreur : Fichier introuvable", excel.Texte(5, 12));
            }
        }

        [Fact]
        public void Une_lettre_envoyee_qui_ne_peut_etre_rangee_reste_a_envoyer()
        {
            // Points the folder for sent letters at a subfolder that is never created.
            courrier.SetParametre(ParamName.DossierEnvoyer, Path.Combine(Classeur.Envoyes, "absent"));
            using (var excel = new Classeur(EnvoiPret()))
            using (var d = new Dialogues())
            {
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnCourrier");
                // The letter still goes out once, but it cannot be moved, so the PDF stays in
                // AEnvoyer.
                Assert.Single(Doublures.Envois("EnvoiCourrierSansRetourFichierV3"));
                Assert.True(File.Exists(Path.Combine(Classeur.AEnvoyer, "lettre-1.pdf")));
            }
        }

        [Fact]
        public void Une_alerte_de_niveau_0_du_service_bloque_l_envoi_meme_apres_un_redemarrage()
        {
            const string bloque = "Cette version n'est plus acceptée : mettez à jour Zenrevio Office.";
            // Writes a versions notice for Office, named 99.0.xml, with the blocking message and
            // alert level 0; both sessions below expect that message on the send click.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Doublures.Service, "versions", "Office")).FullName, "99.0.xml"),
                "<Versions><Message>" + bloque + "</Message><NiveauAlerte>0</NiveauAlerte><LienTelechargement>http://localhost/maj</LienTelechargement></Versions>");
            string[] lignes = EnvoiPret();
            // One Dialogues spans both sessions, so the boxes and forms of the restart are counted
            // with the first ones.
            using (var d = new Dialogues())
            {
                using (var excel = new Classeur(lignes))
                {
                    // The send click shows the notice instead of sending, and both send buttons
                    // are then disabled.
                    d.Boite(bloque);
                    excel.Clic("btnCourrier");
                    Assert.False(excel.Controle<RibbonButton>("btnCourrier").Enabled);
                    Assert.False(excel.Controle<RibbonButton>("btnSendDigiposte").Enabled);
                }
                // Started again, the add-in shows the version notice, and the send is still blocked.
                using (var excel = new Classeur(lignes))
                {
                    // In the second session the same box is expected again on the click.
                    d.Boite(bloque);
                    excel.Clic("btnCourrier");
                }
                Assert.Equal(0, d.Restants);
                // Across both sessions the only form shown is the version dialog, and no send
                // reaches the service.
                Assert.Equal(new[] { "dlgVersion" }, d.Formulaires);
                Assert.Empty(Doublures.Envois("EnvoiCourrierSansRetourFichierV3"));
            }
        }

        [Fact]
        public void L_apercu_montre_la_lettre_de_la_ligne_choisie_sous_son_adresse()
        {
            using (var excel = new Classeur(EnvoiPret()))
            using (var d = new Dialogues())
            {
                // Selects a cell on row 3, so the preview uses that row's letter and address.
                excel.Feuille.Cells[3, 2].Select();
                excel.Clic("btnBAT");
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // The preview opens one file; the part before '#' is its path, and anything after
                // it is dropped before reading.
                string apercu = Doublures.Ouverts().Single().Split('#')[0];
                string page = Pdf.Textes(apercu)[0];
                Assert.Contains("Madame, Monsieur,", page);
                // The address appears in capitals, with the postcode and the town on one line.
                Assert.Contains("M. JEAN DUPONT", page);
                Assert.Contains("75011 PARIS", page);
            }
        }

        [Fact]
        public void Le_mode_d_envoi_recommande_regle_enveloppe_archivage_et_PND()
        {
            // Return-mail handling is turned on in the settings, to show the registered mode
            // switching it off.
            courrier.SetParametre(ParamName.GestionPND, "true");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                var enveloppe = excel.Controle<RibbonComboBox>("cboTypeEnveloppe");
                // With ordinary mail the double-window envelope is offered.
                Assert.Contains(enveloppe.Items, i => i.Label.Contains("Double"));
                // Choosing registered with receipt removes the double window and falls back to the
                // small single window. It also turns return-mail handling off and sets archiving
                // to 3 ans.
                excel.Saisit("cboTypeLettre", "Recommandé AR (J+3)");
                var options = excel.Ruban._RibbonParameters;
                Assert.Equal("Recommandé AR (J+3)", options.SendMode);
                Assert.DoesNotContain(enveloppe.Items, i => i.Label.Contains("Double"));
                Assert.Equal("Petit format (DL) - Simple fenêtre", enveloppe.Text);
                Assert.False(options.GestionPND);
                Assert.Equal("3 ans", options.StandardArchivage);

                // A large envelope always carries the address page.
                excel.Saisit("cboTypeEnveloppe", "Grand format A4 (C4) - 4 feuilles min.");
                // The address page box is ticked and locked while the large envelope is chosen.
                Assert.True(excel.Controle<RibbonCheckBox>("chkFlyLeaf").Checked);
                Assert.False(excel.Controle<RibbonCheckBox>("chkFlyLeaf").Enabled);
                // Back on ordinary mail, the double window is offered again.
                excel.Saisit("cboTypeLettre", "Courant (J+3)");
                Assert.Contains(enveloppe.Items, i => i.Label.Contains("Double"));
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
            }
        }

        [Fact]
        public void Les_autres_options_reviennent_dans_les_parametres_du_courrier()
        {
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // The options form is filled through its private fields and closed with btnClose;
                // the values are then read from the ribbon's parameters.
                d.Fenetre<global::BrideVio.AutresOptions>(f =>
                {
                    Prive.Champ<RadCheckBox>(f, "chkPND").Checked = true;
                    Prive.Champ<RadTextBox>(f, "txtNotificationMail").Text = "suivi@acme.example";
                    Prive.Champ<RadDropDownList>(f, "cboArchivageStandard").Text = "6 ans";
                    Prive.Champ<RadTextBox>(f, "txtCodeEnveloppeRetour").Text = "ENV01";
                    Dialogues.Clique(f, "btnClose");
                });
                excel.Clic("btnAutresOptions");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                var options = excel.Ruban._RibbonParametersCourrier;
                // _RibbonParametersCourrier and _RibbonParameters are the same object, so the
                // values below hold through either.
                Assert.Same(options, excel.Ruban._RibbonParameters);
                Assert.True(options.GestionPND);
                Assert.Equal("suivi@acme.example", options.EmailNotification);
                Assert.Equal("6 ans", options.StandardArchivage);
                Assert.Equal("ENV01", options.EnveloppeRetourCode);
                // UseEnveloppeRetour is not set on the form; it comes on along with the return
                // envelope code.
                Assert.True(options.UseEnveloppeRetour);
            }
        }

        [Fact]
        public void L_import_des_pieces_jointes_les_regroupe_par_dossier()
        {
            // The same three tagged letters as the grouping import, imported as attachments onto a
            // sheet that holds only the send name and the titles.
            string pj = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("pj"), "pieces.pdf"),
                Pdf.Lettre(Dupont, "20;30;Dossier : D01"),
                Pdf.Lettre(Martin, "20;30;Dossier : D02"),
                Pdf.Lettre(Dupont, "20;30;Dossier : D01"));
            using (var excel = new Classeur("Nom de l'envoi : relances;", Titres))
            using (var d = new Dialogues())
            {
                d.Fenetre<global::BrideVio.dglParamPdf>(f =>
                {
                    Prive.Champ<RadTextBox>(f, "txtCodeRegroupement").Text = "Dossier :";
                    Prive.Champ<RadTextBox>(f, "txtLngRefGroupe").Text = "3";
                    Dialogues.Clique(f, "btnOk");
                }).Fichier(pj);
                // btnPJ runs this import; unlike btnImportCourrier in the grouping fact, no
                // question about more files is queued.
                excel.Clic("btnPJ");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // The D01 letters are grouped on row 3 with 2 pages, and D02 is on row 4 with 1
                // page.
                Assert.Equal(new[] { "2", "M. Jean DUPONT", "1", "Mme Anne MARTIN" }, new[] { excel.Texte(3, 2), excel.Texte(3, 4), excel.Texte(4, 2), excel.Texte(4, 4) });
                Assert.Equal(2, Pdf.Textes(excel.Texte(3, 14)).Length);
            }
        }

        [Fact]
        public void Les_annexes_communes_sont_jointes_a_l_envoi()
        {
            // A one-page PDF with a single text, added as an annex common to every letter.
            string annexe = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("annexe"), "conditions.pdf"), new[] { "20;20;Conditions générales" });
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // A reminder that the annex must not be personalised, and the picker answered with
                // the annex path.
                d.Boite("l'annexe ne doit pas être personnalisée").Fichier(annexe);
                excel.Clic("btnAddGlobalFile");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // The button label counts the annexes the add-in holds.
                Assert.Equal("Gérer les annexes (1)", excel.Controle<RibbonButton>("btnAddGlobalFile").Label);
                var annexes = excel.AddIn.GlobalFiles;
                Assert.Equal("conditions.pdf", annexes.Single().FileName);
                // The add-in keeps the annex's bytes, equal to the file on disk.
                Assert.Equal(File.ReadAllBytes(annexe), annexes.Single().FileData);
            }
        }

        [Fact]
        public void Un_circuit_cree_par_l_administrateur_valide_l_envoi_suivi_et_valide()
        {
            // Circuits are enabled on the Excel section, the user is an administrator, and
            // circuits are kept in a new folder.
            var global = new Parametres("Excel");
            global.SetParametre(ParamName.Options, "Circuit");
            global.SetParametre(ParamName.IsAdmin, "true");
            global.SetParametre(ParamName.DossierCircuit, TestEnv.NewFolder("circuits"));
            using (var excel = new Classeur(EnvoiPret()))
            using (var d = new Dialogues())
            {
                // The circuit group shows, but the circuit list is hidden before any circuit is
                // created.
                Assert.True(excel.Groupe("grpCircuitValidation").Visible);
                Assert.False(excel.Controle<RibbonComboBox>("cboCircuits").Visible);
                // The management form names a circuit, creates it and adds a step. It writes the
                // step's validator name and address straight into the form's data table, then
                // saves and closes.
                d.Fenetre<frmGererCircuits>(f =>
                {
                    Prive.Champ<System.Windows.Forms.TextBox>(f, "txtNomCircuit").Text = "Direction";
                    Dialogues.Clique(f, "btnNouveau");
                    Dialogues.Clique(f, "btnAjouterEtape");
                    var etape = f.xmlData.Tables["Etapes"].Rows[0];
                    etape["Validateur"] = "Paul Martin";
                    etape["MailValidateur"] = "paul.martin@acme.example";
                    Dialogues.Clique(f, "btnEnregistrer");
                    f.Close();
                });
                excel.Clic("btnGerer");
                Assert.Equal(0, d.Restants);
                // The new circuit is listed after Aucun.
                Assert.Equal(new[] { "Aucun", "Direction" }, excel.Controle<RibbonComboBox>("cboCircuits").Items.Select(i => i.Label));

                excel.Saisit("cboCircuits", "Direction");
                string recapitulatif = null;
                // The send form's summary text is kept before confirming, to check that it names
                // the circuit.
                d.Fenetre<LanceEnvoi>(f => { recapitulatif = f.InfosEnvoi; Dialogues.Clique(f, "btnEnvoyer"); }).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnCourrier");
                Assert.Equal(0, d.Restants);
                Assert.Contains("Circuit de validation : Direction (Envoi manuel)", recapitulatif);
                // With a circuit, row 3's result reports the circuit launched with its step and
                // page counts, and the circuit request carries the validator's address.
                Assert.Contains("« Direction » lancé (1 étape(s), 1 page(s))", excel.Texte(3, 12));
                Assert.Contains("<DestEmail>paul.martin@acme.example</DestEmail>", Doublures.Requetes("LanceCircuit").Single());

                string[] suivi = null;
                // The follow-up form's grid has a single row, naming the validator.
                d.Fenetre<frmSuiviCircuit>(f => { suivi = Dialogues.Lignes(f, "grdCircuits"); f.Close(); });
                excel.Clic("btnSuivre");
                Assert.Equal(0, d.Restants);
                Assert.Contains("paul.martin@acme.example", suivi.Single());

                string decision = null;
                // Validating step 1 completes the one-step circuit; the result label is read
                // before the form closes.
                d.Fenetre<frmValiderCircuit>(f =>
                {
                    Dialogues.Clique(f, "btnValider");
                    decision = Prive.Champ<System.Windows.Forms.Label>(f, "lblResultat").Text;
                    f.Close();
                });
                excel.Clic("btnValider");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.StartsWith("Étape 1 validée par paul.martin@acme.example, circuit validé", decision);
            }
        }

        [Fact]
        public void Le_suivi_liste_les_courriers_de_l_envoi()
        {
            using (var excel = new Classeur(EnvoiPret()))
            using (var d = new Dialogues())
            {
                // Sends row 3 first, so the status list has an entry to show.
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnCourrier");
                string[] lignes = null;
                d.Fenetre<frmEnvois>(f => { lignes = Dialogues.Lignes(f, "grdEnvois"); f.Close(); });
                // The status form lists one line with the recipient, the send name and the result.
                excel.Clic("btnStatutZenrevio");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.Contains("M. Jean DUPONT", lignes.Single());
                Assert.Contains("relances", lignes.Single());
                Assert.Contains("Courrier pris en compte", lignes.Single());
            }
        }

        [Fact]
        public void Le_modele_garde_les_parametres_du_courrier_avec_le_classeur()
        {
            // Path of the model workbook; the model settings go in a file beside it with .mof
            // appended.
            string modele = Path.Combine(TestEnv.NewFolder("modele"), "relances.xlsx");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // Registered mail and colour are chosen on the ribbon before saving the model.
                excel.Saisit("cboTypeLettre", "Recommandé (J+3)");
                excel.Clic("chkCouleur");
                d.Fichier(modele).Boite("a été correctement enregistrer comme modèle");
                excel.Clic("btnCreerModele");
                Assert.Equal(0, d.Restants);
                // The settings file is JSON and keeps the chosen mode under SendMode.
                Assert.Contains("\"SendMode\":\"Recommandé (J+3)\"", File.ReadAllText(modele + ".mof"));

                // The saved workbook, opened again, takes its model over the settings.
                courrier.SetParametre(ParamName.TypeCourrier, "Economique (J+4)");
                // The host is shut and the model reopened, so the ribbon shows whether the model's
                // mode or the settings' Economique mode wins.
                excel.Host.Shutdown();
                excel.Ouvre(modele);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.Equal("Recommandé (J+3)", excel.Controle<RibbonComboBox>("cboTypeLettre").Text);
                // The envelope follows the registered mode: the small single window.
                Assert.Equal("Petit format (DL) - Simple fenêtre", excel.Controle<RibbonComboBox>("cboTypeEnveloppe").Text);
                Assert.True(excel.Controle<RibbonCheckBox>("chkCouleur").Checked);
            }
        }

        [Fact]
        public void Les_parametres_exportes_par_Word_s_affichent_sur_le_ruban_d_Excel()
        {
            // Excel starts with options hidden and the service off. The Word sections hold the
            // service on, a sender company, options shown, registered mail and colour.
            courrier.SetParametre(ParamName.AfficheOption, "false");
            new Parametres("Excel").SetParametre(ParamName.ServiceZenrevio, "false");
            var word = new Parametres("Word");
            word.SetParametre(ParamName.ServiceZenrevio, "true");
            word.SetParametre(ParamName.ExpSociete, "ACME Services");
            var wordCourrier = new Parametres(@"Word\Courrier");
            wordCourrier.SetParametre(ParamName.AfficheOption, "true");
            wordCourrier.SetParametre(ParamName.TypeCourrier, "Recommandé (J+3)");
            wordCourrier.SetParametre(ParamName.ImpCouleur, "true");
            // The export of the Word settings dialog's Courrier tab.
            string fichier = Path.Combine(TestEnv.NewFolder("parametres"), "parametres.xml");
            // Exports the Word Courrier section to an XML file, which btnParamGlobal imports
            // below.
            wordCourrier.ExtractToFile(fichier);
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // The service group is hidden before the import.
                Assert.False(excel.Groupe("grpZenrevio").Visible);
                d.Fichier(fichier);
                excel.Clic("btnParamGlobal");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.True(excel.Groupe("grpZenrevio").Visible);
                Assert.True(excel.Groupe("grpOptionZenrevio").Visible);
                Assert.Equal("Recommandé (J+3)", excel.Controle<RibbonComboBox>("cboTypeLettre").Text);
                Assert.True(excel.Controle<RibbonCheckBox>("chkCouleur").Checked);
                // The sender company, set on the Word section and not on Word Courrier, still
                // reaches the Excel section.
                Assert.Equal("ACME Services", new Parametres("Excel").GetParametre(ParamName.ExpSociete));
            }
        }

        [Fact]
        public void La_zone_d_adresse_tracee_puis_testee_sert_a_l_import_du_pdf_choisi()
        {
            // A one-letter PDF, used both for drawing the zone and for the import.
            string lettre = Pdf.Ecrit(Path.Combine(TestEnv.NewFolder("test-zone"), "dupont.pdf"), Pdf.Lettre(Dupont));
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                string zone = null;
                // On the PDF settings form the fact defines the zone, tests the settings and
                // clicks OK. The queued answers follow: a picker and the zone form, then a picker
                // and a box showing the address read. Last comes the question about importing the
                // chosen file, answered Yes.
                d.Fenetre<global::BrideVio.dglParamPdf>(f =>
                {
                    Dialogues.Clique(f, "btnDefZoneAdresse");
                    Dialogues.Clique(f, "btnTestParam");
                    Dialogues.Clique(f, "btnOk");
                }).Fichier(lettre).Fenetre<global::DalleTro.frmZone>(f =>
                {
                    // The zone form first shows the zone found on the letter, kept for the check
                    // below, then gets a zone typed in.
                    zone = f.txtAdresse.Text;
                    f.txtAdresse.Text = "Zone adresse(100:40:50:100)";
                    Dialogues.Clique(f, "btnValider");
                }).Fichier(lettre).Boite("DUPONT").Boite("Souhaitez-vous importer le fichier principal sélectionné ?", "Yes");
                excel.Clic("btnImportCourrier");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // Read as left:top:height:width, as the later assertion maps them: 104, 38, 45 and
                // 106 were found on the letter.
                Assert.Equal("Zone adresse(104:38:45:106)", zone);
                // The test box shows the postcode read in the zone.
                Assert.Contains("75011", d.Messages[0]);
                var options = excel.Ruban._RibbonParametersCourrier;
                // The typed zone is stored: left 100, top 40, height 50, width 100.
                Assert.Equal(new[] { "100", "40", "50", "100" }, new[] { options.PdfAdressZoneLeft, options.PdfAdressZoneTop, options.PdfAdressZoneHeight, options.PdfAdressZoneWidth });
                // The ribbon's name of the address break comes back from the zone dialog.
                Assert.Equal("ADRESSEMOF", options.BreakingType);
                // The import used that zone and fills row 3 with the first address line.
                Assert.Equal("M. Jean DUPONT", excel.Texte(3, 4));
            }
        }

        [Fact]
        public void L_aide_ouvre_le_guide_dans_la_visionneuse()
        {
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // The SMS tab's "Aide à l'utilisation" runs the same handler as the other tabs' help.
                excel.Clic("button8");
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // The guide is the only file opened; it lies in the add-in's parameter folder and
                // has readable text.
                string guide = Doublures.Ouverts().Single();
                Assert.Equal(Path.Combine(global::BrideVio.ThisAddIn._ParamPath, "Documentation Zenrevio Office.pdf"), guide);
                Assert.NotEmpty(Pdf.Textes(guide));
            }
        }

        [Fact]
        public void La_mise_a_jour_est_programmee_puis_lancee_a_la_fermeture()
        {
            // Versions section: an installer from Doublures, whose marker path comes back in
            // marque, a message, no update scheduled yet, and IsInstallTSE false.
            var versions = new Parametres("Versions", "");
            versions.SetParametre(ParamName.VersionNew, Doublures.Installeur(out string marque));
            versions.SetParametre(ParamName.VersionMessage, "Version 2 disponible");
            versions.SetParametre(ParamName.VersionMajProgrammee, "false");
            versions.SetParametre(ParamName.IsInstallTSE, "false");
            using (var d = new Dialogues())
            {
                // Not in a using block: disposing it is the closing step under test.
                var excel = new Classeur("Nom");
                d.Boite("Rappel : la mise à jour se fera à la fermeture");
                // The first click schedules the update and shows a reminder; the setting and the
                // button label then change.
                excel.Clic("btnMaj");
                Assert.Equal(0, d.Restants);
                Assert.True(versions.GetBooleanParametre(ParamName.VersionMajProgrammee));
                Assert.Equal("MAJ programmée à la fermeture de Word et Excel", excel.Controle<RibbonButton>("btnMaj").Label);
                d.Boite("La mise à jour est déjà programmée");
                // A second click only reports that the update is already scheduled.
                excel.Clic("btnMaj");
                // Closing Excel asks, then runs the installer.
                d.Boite("Version 2 disponible", "Yes");
                // Closing asks with the version message; the Yes answer runs the installer, which
                // leaves the marker file.
                excel.Dispose();
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.True(File.Exists(marque));
            }
        }

        // Faults in the rules and branches the jobs rest on.

        [Fact]
        public void Les_droits_retirent_les_options_par_leur_libelle()
        {
            // Gives the Excel section two rights.
            new Parametres("Excel").SetParametre(ParamName.Droits, "PAPER_PRINT_COLOR;PAPER_POSTAGE_CLASS_STANDARD");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                // With these rights only three mail modes are listed. Colour stays enabled, duplex
                // is disabled, and no large envelope is offered.
                Assert.Equal(new[] { "Courant (J+3)", "Lettre suivie (J+3)", "Important (J+2)" }, excel.Controle<RibbonComboBox>("cboTypeLettre").Items.Select(i => i.Label));
                Assert.True(excel.Controle<RibbonCheckBox>("chkCouleur").Enabled);
                Assert.False(excel.Controle<RibbonCheckBox>("chkRectoVerso").Enabled);
                var enveloppe = excel.Controle<RibbonComboBox>("cboTypeEnveloppe");
                Assert.DoesNotContain(enveloppe.Items, i => i.Label.StartsWith("Grand"));
                // A new choice rebuilds the envelope list: the right still holds.
                excel.Saisit("cboTypeLettre", "Important (J+2)");
                // After the switch, the list holds only the two small envelopes.
                Assert.Equal(new[] { "Petit format (DL) - Simple fenêtre", "Petit format (DL) - Double fenêtre" }, enveloppe.Items.Select(i => i.Label));
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
            }
        }

        [Fact]
        public void Choisir_un_circuit_ne_change_pas_le_mode_d_envoi()
        {
            // A circuit folder holding Modeles\circuits.xml with one circuit, so the list has an
            // entry without the management form.
            string dossier = TestEnv.NewFolder("circuits");
            Directory.CreateDirectory(Path.Combine(dossier, "Modeles"));
            File.WriteAllText(Path.Combine(dossier, "Modeles", "circuits.xml"),
                "<NewDataSet><Circuits><guid>c1</guid><NomCircuit>Direction</NomCircuit><Description /></Circuits></NewDataSet>");
            var global = new Parametres("Excel");
            global.SetParametre(ParamName.Options, "Circuit");
            global.SetParametre(ParamName.DossierCircuit, dossier);
            // Registered with receipt, with the electronic receipt on.
            courrier.SetParametre(ParamName.TypeCourrier, "Recommandé AR (J+3)");
            courrier.SetParametre(ParamName.GestionARElectronique, "true");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                Assert.True(excel.Ruban._RibbonParameters.ElectronicAR);
                // Choosing the circuit leaves the mode, the electronic receipt and the envelope
                // list unchanged.
                excel.Saisit("cboCircuits", "Direction");
                Assert.Equal("Recommandé AR (J+3)", excel.Ruban._RibbonParameters.SendMode);
                Assert.True(excel.Ruban._RibbonParameters.ElectronicAR);
                Assert.DoesNotContain(excel.Controle<RibbonComboBox>("cboTypeEnveloppe").Items, i => i.Label.Contains("Double"));
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
            }
        }

        [Fact]
        public void La_facture_refusee_apres_un_regroupement_rend_le_mode_enregistre_sous_son_nom_actuel()
        {
            // The stored mode is under a name that the ribbon shows with another label.
            courrier.SetParametre(ParamName.TypeCourrier, "Lettre certifiée numérique");
            using (var excel = new Classeur("Nom"))
            using (var d = new Dialogues())
            {
                var mode = excel.Controle<RibbonComboBox>("cboTypeLettre");
                // On opening, the list shows the current label for the stored mode.
                Assert.Equal("Courrier electronique recommandé", mode.Text);
                // The import left this mark on the sheet: its letters were grouped.
                excel.Host.Excel.ActiveWorkbook.CustomDocumentProperties.Add((string)excel.Feuille.Name, false,
                    Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "Regroupement", Type.Missing);
                // On a sheet marked as grouped, the invoice mode is refused with a box, and the
                // list goes back to the stored mode under its current label.
                d.Boite("Vous ne pouvez pas sélectionner Maileva facture");
                excel.Saisit("cboTypeLettre", "Zenrevio Facture");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.Equal("Courrier electronique recommandé", mode.Text);
            }
        }

        [Fact]
        public void L_apercu_ecrit_le_pays_du_destinataire_et_non_son_prenom()
        {
            // A Belgian address written as lettre-1.pdf, with no country line in the letter.
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "lettre-1.pdf"), Pdf.Lettre(new[] { "M. Jan PEETERS", "Grote Markt 1", "1000 BRUXELLES" }));
            // Titles on row 1 this time, matching the sheet below.
            new Parametres(@"Excel\Courrier").SetParametre(ParamName.ZenrevioLigneTitre, "1");
            // Pays sits in column 2 and Prénom in column 3, before the address columns, and the
            // file is given as a bare name.
            using (var excel = new Classeur("Nom;Pays;Prénom;Adresse Ligne 1;Adresse Ligne 2;Adresse Ligne 3;Adresse Ligne 4;Adresse Ligne 5;CP;Ville;Fichier",
                "PEETERS;BE;Jan;M. Jan PEETERS;Grote Markt 1;;;;1000;BRUXELLES;lettre-1.pdf"))
            using (var d = new Dialogues())
            {
                // Row 2 holds the only letter.
                excel.Feuille.Cells[2, 1].Select();
                excel.Clic("btnBAT");
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                string page = Pdf.Textes(Doublures.Ouverts().Single().Split('#')[0])[0];
                Assert.Contains("1000 BRUXELLES", page);
                // The code BE in the Pays column comes out as BELGIQUE on the preview, and no
                // French country line is added.
                Assert.Contains("BELGIQUE", page);
                Assert.DoesNotContain("FRANCE", page);
            }
        }

        [Fact]
        public void Un_envoi_sans_type_d_enveloppe_part_en_petit_format()
        {
            // No envelope type in the settings.
            courrier.SetParametre(ParamName.TypeEnveloppe, "");
            using (var excel = new Classeur(EnvoiPret()))
            using (var d = new Dialogues())
            {
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnCourrier");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                Assert.EndsWith("Courrier pris en compte (1 page(s))", excel.Texte(3, 12));
                // The request then names the small single-window envelope.
                Assert.Contains("<TypeEnveloppe>SMALL_SIMPLE_WINDOW</TypeEnveloppe>", Doublures.Requetes("EnvoiCourrierSansRetourFichierV3").Single());
            }
        }

        [Fact]
        public void Une_signature_sans_code_postal_d_expediteur_est_comptee_en_erreur()
        {
            // The sender's postcode is emptied and the signature service turned on.
            new Parametres("Excel").SetParametre(ParamName.ExpCP, "");
            new Parametres("Excel").SetParametre(ParamName.ServiceContralia, "true");
            // Signature section: the same folders as the mail, no signature image, and titles on
            // row 2.
            var signature = new Parametres(@"Excel\Signature");
            signature.SetParametre(ParamName.DossierAEnvoyer, Classeur.AEnvoyer);
            signature.SetParametre(ParamName.DossierEnvoyer, Classeur.Envoyes);
            signature.SetParametre(ParamName.ImageSignature, "");
            signature.SetParametre(ParamName.ZenrevioLigneTitre, "2");
            // A one-page contract with two texts.
            Pdf.Ecrit(Path.Combine(Classeur.AEnvoyer, "contrat-1.pdf"), new[] { "150;50;Jean DUPONT", "20;120;Contrat de prestation" });
            // The signature sheet has 7 columns: send flag, name, email, mobile, Resultat in
            // column 5, page count and file.
            using (var excel = new Classeur("Nom de l'envoi : contrats;", "A envoyer;Nom du destinataire;Email;Mobile;Resultat;Nb Pages;Fichier",
                "O;Jean DUPONT;jean.dupont@client.example;0612345678;Zenrevio : Votre envoi est prêt à partir!;1;" + Classeur.AEnvoyer + "\\contrat-1.pdf"))
            using (var d = new Dialogues())
            {
                // Sign and send for signature, with the e-mail code as the identification.
                excel.Saisit("cboAction", "Signer et envoyer pour signature");
                excel.Saisit("cboIdentification", "Code e-mail");
                d.Fenetre<LanceEnvoi>(f => Dialogues.Clique(f, "btnEnvoyer")).Boite("Traitement d'envoi Zenrevio terminé");
                excel.Clic("btnBeginTransaction");
                Assert.Equal(0, d.Restants);
                Assert.True(d.Inattendus.Count == 0, string.Join("\n", d.Inattendus));
                // The final box counts one error, column 5 says sender information is required,
                // and nothing reaches the scenario operation.
                Assert.Contains("courriers en erreur : 1", d.Messages.Single());
                Assert.Equal("Erreur : Les informations d'expéditeur sont obligatoires !", excel.Texte(3, 5));
                Assert.Empty(Doublures.Envois("LanceScenarioV2"));
            }
        }
    }
}
