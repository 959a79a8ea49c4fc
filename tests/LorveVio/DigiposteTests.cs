/*
 * Tests the Digiposte tab of the Word add-in. The Digiposte helper builds a CourrierTest whose
 * Digiposte section holds payslip mode, a ten-year archive and a C4 envelope. The tests then drive
 * the tab's buttons and combo boxes, answering dialogs through Dialogues. They check the ribbon's
 * Digiposte parameters, the request recorded by the service double, the tracking file and the
 * prepared PDFs. The Courrier tab's own settings are also checked, to show that Digiposte choices
 * do not leak into them.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using ZALLELOR.MOFDll;

namespace Tests.LorveVio
{
    /// <summary>
    /// L'onglet Digiposte du complément Word : les mêmes travaux que l'onglet Courrier, avec ses
    /// propres réglages, un dépôt Digiposte et l'identifiant du destinataire obligatoire.
    /// </summary>
    public class DigiposteTests
    {
        /// <summary>
        /// These settings go into the Digiposte section only; the Courrier section keeps the values
        /// the CourrierTest constructor stored.
        /// </summary>
        private static CourrierTest Digiposte(string nom)
        {
            var t = new CourrierTest(nom);
            t.Digiposte.SetParametre(ParamName.DigiposteBulletin, "true");
            t.Digiposte.SetParametre(ParamName.ArchivageDigiposte, "10 ans");
            t.Digiposte.SetParametre(ParamName.TypeEnveloppe, "Grand format A4 (C4) - 4 feuilles min.");
            return t;
        }

        [Fact]
        public void Le_mode_Digiposte_regle_l_archivage_et_les_autres_options_montrent_l_archivage_employeur()
        {
            using (var t = Digiposte("digiposte-options"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Paie.pdf", CourrierTests.Dupont));
                string libelle = null;
                // The options form is only read: the label text is recorded and the form closed.
                d.Formulaire = f => { libelle = f.Controls.Find("lblArchivageStandard", true)[0].Text; f.Close(); };

                t.Clic("btnOtherOptionDigiposte");
                Assert.Equal("Archivage employeur (€) :", libelle);

                // Other mode keeps the ten years stored by the helper.
                t.Saisit("cboModeEnvoiDigiposte", "Digiposte - Autres");
                Assert.True(t.Ruban._RibbonParametersDigiposte.DigiposteOther);
                Assert.Equal("10 ans", t.Ruban._RibbonParametersDigiposte.DigiposteArchivage);
                // Switching to payslips replaces the archive with 50 years.
                t.Saisit("cboModeEnvoiDigiposte", "Digiposte - Bulletins de paie");
                Assert.True(t.Ruban._RibbonParametersDigiposte.DigipostePayList);
                Assert.Equal("50 ans", t.Ruban._RibbonParametersDigiposte.DigiposteArchivage);
            }
        }

        [Fact]
        public void La_zone_de_recherche_Digiposte_cherche_le_matricule_du_bulletin()
        {
            using (var t = Digiposte("digiposte-zone"))
            using (var d = new Dialogues())
            {
                t.Demarre(t.Lot("Paie.pdf", CourrierTests.Dupont));
                bool digiposte = false, bulletin = false;
                // The handler checks the flags the zone form was opened with, enters the payslip
                // reference label and validates.
                d.Formulaire = f =>
                {
                    var zone = (global::DalleTro.frmZone)f;
                    digiposte = zone.IsDigiposte;
                    bulletin = zone.IsBulletin;
                    zone.txtRefInterne.Text = "Matricule :";
                    Dialogues.Clique(zone, "btnValider");
                };

                t.Clic("btnDefineZoneDigiposte");

                Assert.True(digiposte);
                Assert.True(bulletin);
                Assert.Equal("Matricule :", t.Ruban._RibbonParametersDigiposte.InternalReference);
                // The Courrier tab keeps its own reference label, so the zone change touched only
                // the Digiposte parameters.
                Assert.Equal("Réf :", t.Ruban._RibbonParametersCourrier.InternalReference);
            }
        }

        [Fact]
        public void Envoyer_depose_les_bulletins_sur_Digiposte_avec_les_reglages_de_l_onglet()
        {
            // Confirme answers the confirmation forms, so the send runs to its end.
            using (var t = Digiposte("digiposte-envoyer"))
            using (var d = new Dialogues { Formulaire = CourrierTests.Confirme })
            {
                t.Demarre(t.Lot("Paie.pdf", CourrierTests.Dupont));

                t.Clic("btnSendDigiposte");

                Assert.Contains(d.Messages, m => m.StartsWith("Les envois ont été pris en compte avec succès"));
                // Single fails if the service double recorded zero or several deposit requests.
                var depot = Doublures.Requetes("EnvoiCourrierSansRetourFichierV3").Single();
                Assert.Contains("<TypeCourrier>Digiposte</TypeCourrier>", depot);
                Assert.Contains("<ExternalID>R001</ExternalID>", depot);
                Assert.Contains("<DepositType>PAYSLIP</DepositType>", depot);
                // L'enveloppe est celle de l'onglet Digiposte, pas celle de l'onglet Courrier.
                Assert.Contains("<TypeEnveloppe>GRANDE</TypeEnveloppe>", depot);
                // The window value is also checked in the request that uses the Digiposte
                // envelope.
                Assert.Contains("<Fenetre>C65_simple</Fenetre>", depot);
            }
        }

        [Fact]
        public void Un_bulletin_sans_identifiant_du_destinataire_n_est_pas_depose_et_va_au_suivi()
        {
            using (var t = Digiposte("digiposte-sans-id"))
            using (var d = new Dialogues { Formulaire = CourrierTests.Confirme })
            {
                // The second letter keeps only the first three lines of the Martin address, so it
                // is missing the recipient key.
                t.Demarre(t.Lot("Paie.pdf", CourrierTests.Dupont, CourrierTests.Martin.Take(3).ToArray()));

                t.Clic("btnSendDigiposte");

                Assert.Contains(d.Messages, m => m.StartsWith("Zenrevio vous informe que certains plis ne sont pas conformes"));
                // Only the first letter is deposited: the request is still single and carries
                // R001.
                Assert.Contains("<ExternalID>R001</ExternalID>", Doublures.Requetes("EnvoiCourrierSansRetourFichierV3").Single());
                // The tracking file under the sent folder is read as text lines, one header and
                // one line per letter.
                var suivi = File.ReadAllLines(Directory.GetFiles(t.Envoyes, "Relances_*.xlsx").Single());
                Assert.Contains(suivi, l => l.StartsWith("A envoyer,Nb Pages,Matricule,"));
                // The refused letter is listed with the reason it was not deposited.
                Assert.Contains(suivi, l => l.Contains("MARTIN") && l.Contains("La clé unique du destinataire est obligatoire pour Digiposte."));
            }
        }

        [Fact]
        public void Le_fond_de_page_Digiposte_choisi_apres_une_option_est_pose_sur_les_bulletins()
        {
            using (var t = Digiposte("digiposte-fond"))
            using (var d = new Dialogues())
            {
                string fonds = Directory.CreateDirectory(Path.Combine(t.Dossier, "Fonds")).FullName;
                // A 20 × 20 PNG gives the background folder one entry, which the combo box offers
                // as Logo.
                using (var image = new System.Drawing.Bitmap(20, 20)) image.Save(Path.Combine(fonds, "Logo.png"), System.Drawing.Imaging.ImageFormat.Png);
                t.Digiposte.SetParametre(ParamName.DossierFondDePage, fonds);
                t.Demarre(t.Lot("Paie.pdf", CourrierTests.Dupont));

                // The options button is pressed before the background is chosen, as the test name
                // requires.
                t.Clic("btnOtherOptionDigiposte");
                t.Saisit("cboFondDePageDigiposte", "Logo");
                t.Clic("btnPreparDigiposte");

                var bulletin = Directory.GetFiles(t.AEnvoyer, "*.pdf").Single();
                // The prepared payslip's first page now holds at least one image.
                Assert.True(Pdf.Images(bulletin)[0] > 0);
                // The Courrier tab's background stays at Aucun, so the Digiposte choice did not
                // reach it.
                Assert.Equal("Aucun", t.Controle<RibbonComboBox>("cboFondDePage").Text);
            }
        }
    }
}
