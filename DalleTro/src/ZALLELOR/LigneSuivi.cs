// Pièce partagée du produit (ZALLELOR.ClassLibrary.LigneSuivi), écrite d'après ses appelants
// (complément Word) : une ligne du fichier de suivi des envois.
namespace ZALLELOR.ClassLibrary
{
    public class LigneSuivi
    {
        public string adrs1 { get; set; }
        public string adrs2 { get; set; }
        public string adrs3 { get; set; }
        public string adrs4 { get; set; }
        public string adrs5 { get; set; }
        public string CP { get; set; }
        public string Ville { get; set; }
        public string Pays { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string RecipientSiret { get; set; }
        public string Fichier { get; set; }
        public string Resultat { get; set; }
        public string Commentaire { get; set; }
        public string RefInterne { get; set; }
        public string Affranchissement { get; set; }
        public int NbPage { get; set; }
    }
}
