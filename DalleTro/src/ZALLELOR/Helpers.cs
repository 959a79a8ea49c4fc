// Pièce partagée du produit (ZALLELOR.Helpers), écrite d'après ses appelants (compléments Excel et
// Word) : l'environnement du service (production ou recette), enregistré dans les réglages du
// wrapper des services web, l'adresse des pages de signature et la concaténation d'adresses.
using System.Linq;
using Reglages = ZALLELOR.WebServicesWrapper.Properties.Settings;

namespace ZALLELOR.Helpers
{
    /// <summary>
    /// Environnements du service. Release et Production sont d'autres noms de PRODUCTION.
    /// </summary>
    public enum EnvironmentWs
    {
        PRODUCTION,
        RECETTE,
        Release = PRODUCTION,
        Production = PRODUCTION
    }

    public static class EnvironmentHelper
    {
        /// <summary>
        /// Environnement choisi ; toute valeur autre que RECETTE est la production.
        /// </summary>
        public static EnvironmentWs Current
        {
            get { return Reglages.Default.Environnement == "RECETTE" ? EnvironmentWs.RECETTE : EnvironmentWs.PRODUCTION; }
        }

        /// <summary>
        /// Change d'environnement ; l'appelant enregistre les réglages (Settings.Default.Save()).
        /// </summary>
        public static void BasculeEnvironement(EnvironmentWs Environnement)
        {
            Reglages.Default.Environnement = Environnement == EnvironmentWs.RECETTE ? "RECETTE" : "PRODUCTION";
        }

        /// <summary>
        /// Adresse de base des pages EsyCom (signature en face à face), réglage UrlEsyCom.
        /// </summary>
        public static string GetBaseUrlEsyCom()
        {
            return Reglages.Default.UrlEsyCom;
        }
    }

    public static class UrlHelper
    {
        /// <summary>
        /// Assemble les morceaux d'une adresse avec un seul "/" entre chacun.
        /// </summary>
        public static string Concat(params string[] Morceaux)
        {
            return string.Join("/", Morceaux.Where(m => !string.IsNullOrEmpty(m)).Select((m, i) => i == 0 ? m.TrimEnd('/') : m.Trim('/')));
        }
    }
}
