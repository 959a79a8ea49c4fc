using System.IO;
using System.Linq;
using ZALLELOR.MOFDll;

namespace Tests.LorveVio
{
    /// <summary>
    /// Ce que les tests des onglets Courrier et Digiposte du complément Word partagent : des
    /// paramètres comme les laisse une authentification réussie, un lot de lettres écrit en PDF,
    /// le complément démarré dans le lanceur.
    /// </summary>
    internal sealed class CourrierTest : Complement<global::LorveVio.BelveVikRubban>
    {
        public readonly string Dossier, AEnvoyer, Envoyes;
        public readonly Parametres Global, Courrier, Digiposte;

        /// <summary>
        /// Paramètres neufs : l'expéditeur, le compte, les dossiers d'envoi et la référence
        /// interne « Réf : » des deux onglets, sans restriction de droits.
        /// </summary>
        public CourrierTest(string nom)
        {
            Doublures.Prepare();
            Global = new Parametres("Word");
            Courrier = new Parametres(@"Word\Courrier");
            Digiposte = new Parametres(@"Word\Digiposte");
            Dossier = TestEnv.NewFolder(nom);
            AEnvoyer = Directory.CreateDirectory(Path.Combine(Dossier, "AEnvoyer")).FullName;
            Envoyes = Directory.CreateDirectory(Path.Combine(Dossier, "Envoyes")).FullName;

            Global.SetParametre(ParamName.ServiceZenrevio, "true");
            Global.SetParametre(ParamName.User, "client@societe.example");
            Global.SetParametre(ParamName.Pwd, "secret", true);
            Global.SetParametre(ParamName.UserName, "Client");
            Global.SetParametre(ParamName.ExpSociete, "Société Exemple");
            Global.SetParametre(ParamName.ExpNom, "Durand");
            Global.SetParametre(ParamName.ExpPrenom, "Paul");
            Global.SetParametre(ParamName.ExpAdr1, "1 rue de la Gare");
            Global.SetParametre(ParamName.ExpCP, "44000");
            Global.SetParametre(ParamName.ExpVille, "NANTES");
            Global.SetParametre(ParamName.ExpMail, "paul.durand@societe.example");
            Global.SetParametre(ParamName.ExpMobile, "0601020304");
            foreach (var onglet in new[] { Courrier, Digiposte })
            {
                onglet.SetParametre(ParamName.DossierAEnvoyer, AEnvoyer);
                onglet.SetParametre(ParamName.DossierEnvoyer, Envoyes);
                onglet.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
                onglet.SetParametre(ParamName.CodeRefInterne, "Réf :");
                onglet.SetParametre(ParamName.NomEnvoi, "Relances");
            }
            Courrier.SetParametre(ParamName.TypeCourrier, "Economique (J+4)");
        }

        /// <summary>Le complément démarré sur le document, connecté comme après une authentification.</summary>
        public CourrierTest Demarre(string document)
        {
            Ouvre(document);
            Connecte(Ruban);
            return this;
        }

        /// <summary>Ce que l'authentification donne au ruban : le compte enregistré.</summary>
        public static void Connecte(global::LorveVio.BelveVikRubban ruban)
        {
            var global = new Parametres("Word");
            ruban.co.Login = global.GetParametre(ParamName.User);
            ruban.co.Password = global.GetParametre(ParamName.Pwd, "", true);
            ruban.co.UserName = global.GetParametre(ParamName.UserName);
        }

        /// <summary>
        /// Un lot en PDF, une page A4 par lettre : le bloc adresse dans la fenêtre (110 mm du bord
        /// gauche, 50 mm du haut), une ligne par élément de l'adresse, puis les lignes marquées « > » plus bas.
        /// </summary>
        public string Lot(string nom, params string[][] lettres)
            => Pdf.Ecrit(Path.Combine(Dossier, nom), lettres.Select(lettre => lettre.Select((l, i) =>
                l.StartsWith(">") ? "20;" + (120 + 5 * i) + ";" + l.Substring(1) : "110;" + (50 + 5 * i) + ";" + l).ToArray()).ToArray());

        /// <summary>Un PDF d'une page qui porte un texte (un fond de page, une annexe, une page au verso).</summary>
        public string Page(string nom, string texte) => Lot(nom, new[] { ">" + texte });
    }
}
