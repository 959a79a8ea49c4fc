/*
 * Shared fixtures for the BrideVio add-in tests. Connecte writes a signed-in account into fresh
 * "Excel" settings and one tab's section into "Excel\<tab>". It creates two new folders and
 * publishes them in the static AEnvoyer and Envoyes fields, where tests place their PDFs and look
 * for sent copies. It returns that section so callers can add tab settings before the workbook
 * opens. The constructor writes its lines to a CSV file and opens it through the inherited host.
 */
using System.Collections.Generic;
using System.IO;
using ZALLELOR.MOFDll;

namespace Tests.BrideVio
{
    /// <summary>The Excel add-in started on a workbook: a CSV file of these lines.</summary>
    internal sealed class Classeur : Complement<global::BrideVio.BelveVikRubban>
    {
        /// <summary>
        /// Reassigned by every Connecte call. The assembly disables test parallelization, so these
        /// always hold the folders of the running test.
        /// </summary>
        public static string AEnvoyer, Envoyes;

        /// <summary>
        /// The settings a successful sign-in (account, services, sender) and a first setup of one
        /// tab (its folders) leave, in a new store; the tab's settings.
        /// </summary>
        public static Parametres Connecte(string onglet, string options = "")
        {
            Doublures.Prepare();
            var global = new Parametres("Excel");
            foreach (var p in new Dictionary<string, string>
            {
                [ParamName.User] = "client1", [ParamName.UserName] = "Paul Martin", [ParamName.ServiceZenrevio] = "true",
                [ParamName.ServiceContralia] = "true", [ParamName.Options] = options, [ParamName.IsAdmin] = "false",
                [ParamName.Droits] = "", [ParamName.DossierCircuit] = "", [ParamName.Circuit] = "Aucun",
                [ParamName.ExpSociete] = "ACME", [ParamName.ExpNom] = "Martin", [ParamName.ExpPrenom] = "Paul",
                [ParamName.ExpMail] = "paul.martin@acme.example", [ParamName.ExpMobile] = "0600000000", [ParamName.ExpAdr1] = "1 rue de la Paix",
                [ParamName.ExpCP] = "75002", [ParamName.ExpVille] = "PARIS",
            })
                global.SetParametre(p.Key, p.Value);
            global.SetParametre(ParamName.Pwd, "secret", true);

            // The section is keyed by the tab name under "Excel", so Connecte("Digiposte") fills
            // "Excel\Digiposte".
            var section = new Parametres(@"Excel\" + onglet);
            AEnvoyer = TestEnv.NewFolder("a-envoyer");
            Envoyes = TestEnv.NewFolder("envoyes");
            foreach (var p in new Dictionary<string, string>
            {
                [ParamName.DossierAEnvoyer] = AEnvoyer, [ParamName.DossierEnvoyer] = Envoyes, [ParamName.EnregistrerFichierEnvoyer] = "true",
                [ParamName.NotificationMail] = "notif@acme.example", [ParamName.ImageSignature] = "",
            })
                section.SetParametre(p.Key, p.Value);
            return section;
        }

        public Classeur(params string[] lignes)
        {
            // Each workbook gets its own new folder. The file name stays "classeur.csv", and the
            // workbook's name therefore stays the same across tests.
            string chemin = Path.Combine(TestEnv.NewFolder("classeur"), "classeur.csv");
            // Each argument becomes one row. Tests separate the cells of a row with semicolons.
            File.WriteAllLines(chemin, lignes);
            Ouvre(chemin);
        }

        public global::BrideVio.ThisAddIn AddIn => (global::BrideVio.ThisAddIn)Host.AddIn;

        public dynamic Feuille => Host.Excel.ActiveSheet;

        /// <summary>
        /// Cells is 1-based (row, column) and Text is the displayed value, so Texte(3, 12) reads L3
        /// as shown.
        /// </summary>
        public string Texte(int ligne, int colonne) => Feuille.Cells[ligne, colonne].Text;
    }
}
