// Pièce partagée du produit (ZALLELOR.MOFDll.Outils), écrite d'après ses appelants (compléments
// Excel et Word) : règles des modes d'envoi, versions et droits demandés au service, infobulles.
using System;
using System.Net;
using System.Windows.Forms;
using ZALLELOR.Helpers;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.MOFDll
{
    public static class Outils
    {
        /// <summary>
        /// Modes d'envoi actuels, dans l'ordre de ModesEnvoi.
        /// </summary>
        private static readonly string[] LibellesModesEnvoi =
        {
            "Courant (J+3)", "Economique (J+4)", "Recommandé (J+3)", "Recommandé AR (J+3)", "Recommandé (J+2)",
            "Recommandé AR (J+2)", "Lettre suivie (J+3)", "Important (J+2)", "Zenrevio Facture",
            "Courrier electronique recommandé", "LCN COPRO"
        };

        public enum ModesEnvoi
        {
            CourantJ3 = 1,
            EconomiqueJ4,
            RecommandeJ3,
            RecommandeARJ3,
            RecommandeJ2,
            RecommandeARJ2,
            LettreSuivieJ3,
            ImportantJ2,
            ZenrevioFacture,
            CourrierElectroniqueRecommande,
            LcnCopro
        }

        private static string Mode(string sendMode)
        {
            return (sendMode ?? "").Trim().ToLower();
        }

        /// <summary>
        /// Facture dématérialisée, sous son nom actuel ou sous l'ancien (Maileva Facture).
        /// </summary>
        public static bool IsZenrevioFacture(string sendMode)
        {
            return Mode(sendMode) == "zenrevio facture" || Mode(sendMode) == "maileva facture";
        }

        public static bool IsMailevaFacture(string sendMode)
        {
            return IsZenrevioFacture(sendMode);
        }

        /// <summary>
        /// Lettre recommandée électronique, sous son nom actuel ou sous l'ancien (Lettre certifiée numérique).
        /// </summary>
        public static bool IsLREL(string sendMode)
        {
            return Mode(sendMode).StartsWith("courrier electronique recommandé") || Mode(sendMode).StartsWith("lettre certifiée numérique");
        }

        public static bool IsLRCopro(string sendMode)
        {
            return Mode(sendMode).Contains("copro");
        }

        /// <summary>
        /// Recommandé papier (J+3 ou J+2), avec ou sans AR.
        /// </summary>
        public static bool IsOldRecommandee(string sendMode)
        {
            return Mode(sendMode).StartsWith("recommandé");
        }

        public static bool IsOldRecommandeeAR(string sendMode)
        {
            return Mode(sendMode).StartsWith("recommandé ar");
        }

        public static bool IsLettreSuivie(string sendMode)
        {
            return Mode(sendMode).StartsWith("lettre suivie");
        }

        /// <summary>
        /// Classe d'affranchissement du papier : prioritaire pour les modes en J+2, courante sinon.
        /// </summary>
        public static MlvPostageClass ClassCourrier(string sendMode)
        {
            return Mode(sendMode).Contains("(j+2)") ? MlvPostageClass.courrier_prioritaire : MlvPostageClass.Courant_J_3;
        }

        /// <summary>
        /// Libellé actuel d'un mode d'envoi enregistré sous un ancien libellé ; les autres restent tels quels.
        /// </summary>
        public static string GetSendingModeWithDescendingCompatibility(string sendMode)
        {
            switch (Mode(sendMode))
            {
                case "maileva facture":
                    return "Zenrevio Facture";
                case "lettre certifiée numérique":
                    return "Courrier electronique recommandé";
                default:
                    return sendMode;
            }
        }

        /// <summary>
        /// Mode d'envoi transmis au service (ModeEnvoi) ; null pour un libellé inconnu ou vide.
        /// </summary>
        public static ModesEnvoi? GetEnumValueFromSendingMode(string sendMode)
        {
            int i = Array.FindIndex(LibellesModesEnvoi, l => l.ToLower() == Mode(GetSendingModeWithDescendingCompatibility(sendMode)));
            return i < 0 ? (ModesEnvoi?)null : (ModesEnvoi)(i + 1);
        }

        /// <summary>
        /// Infobulles des images d'aide (DalleTro.Info).
        /// </summary>
        public static void Info(Form sender)
        {
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                dll.Info(sender);
            }
        }

        public static void Info(Telerik.WinControls.UI.RadPageViewPage sender)
        {
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                dll.Info(sender);
            }
        }

        /// <summary>
        /// Version plus récente que VersionActuelle, demandée au service de l'environnement choisi ; null sinon.
        /// </summary>
        public static Versions GetVersionning(string VersionActuelle, bool IsInstallTSE)
        {
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                return dll.GetVersionning(VersionActuelle, Environnement(), IsInstallTSE);
            }
        }

        /// <summary>
        /// Droits du compte, demandés au service de l'environnement choisi.
        /// </summary>
        public static string GetAuthorisation(string Login, string Password)
        {
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                return dll.GetAuthorisation(Login, Password, Environnement(), WebRequest.GetSystemWebProxy());
            }
        }

        private static string Environnement()
        {
            return EnvironmentHelper.Current == EnvironmentWs.RECETTE ? "RECETTE" : "PRODUCTION";
        }

        /// <summary>
        /// Texte, ou RemplacePar quand il est nul ou vide.
        /// </summary>
        public static string IsNull(this string Texte, string RemplacePar)
        {
            return string.IsNullOrEmpty(Texte) ? RemplacePar : Texte;
        }
    }
}
