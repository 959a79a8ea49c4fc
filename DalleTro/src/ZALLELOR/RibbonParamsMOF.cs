// Pièce partagée du produit (ZALLELOR.ClassLibrary.RibbonParamsMOF), écrite d'après ses appelants
// (rubans des compléments Excel et Word) : les paramètres d'envoi affichés par un onglet du ruban,
// enregistrés en JSON (Newtonsoft) à côté du classeur ou du document.
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.ClassLibrary
{
    public class RibbonParamsMOF
    {
        #region Envoi
        public string SendMode { get; set; }
        public string EnveloppeType { get; set; }
        public string NomEnvoi { get; set; }
        public string EmailNotification { get; set; }
        public string EnveloppeRetourCode { get; set; }
        public bool UseEnveloppeRetour { get; set; }
        public bool Color { get; set; }
        public bool RectoVerso { get; set; }
        public bool FlyLeaf { get; set; }
        public bool AjoutMarge { get; set; }
        public bool DeleteFile { get; set; }
        public bool GestionPND { get; set; }
        public bool PrintCustomerRef { get; set; }
        public bool ElectronicPND { get; set; }
        public bool ElectronicAR { get; set; }
        public string StandardArchivage { get; set; }
        public string DigiposteArchivage { get; set; }
        public bool DigipostePayList { get; set; }
        public bool DigiposteOther { get; set; }
        public string ProductionDate { get; set; }
        #endregion

        #region Zones de recherche dans le PDF
        public string PdfAdressZoneTop { get; set; }
        public string PdfAdressZoneLeft { get; set; }
        public string PdfAdressZoneWidth { get; set; }
        public string PdfAdressZoneHeight { get; set; }
        public string Methode { get; set; }
        public string NewDocumentCode { get; set; }
        public string NewDocumentCodeWidth { get; set; }
        public string RegroupementCode { get; set; }
        public string RegroupementCodeWidth { get; set; }
        public string InternalReference { get; set; }
        public string InternalReferenceWidth { get; set; }
        public string EmailCode { get; set; }
        public string SIRETCode { get; set; }
        public string SIRETWidth { get; set; }
        public string NomDestinataire { get; set; }
        public string Mobile { get; set; }
        public string MobileWitdh { get; set; }
        public bool RectoBeggining { get; set; }
        #endregion

        #region Rupture
        public string BreakingType { get; set; }
        public string LngChangedValue { get; set; }
        public string SearchTerm { get; set; }
        public string NbPages { get; set; }
        public string SearchValue { get; set; }
        public string AreaTerm { get; set; }
        public string BreakingCriteria { get; set; }
        #endregion

        #region Fond de page, page insérée et annexes
        public string BackgroundPath { get; set; }
        public string BackgroundPage { get; set; }
        public bool BackgroundPageOnlyInFirstPage { get; set; }
        public EsycomFile PageToInsert { get; set; }
        public string PageToInsertFullName { get; set; }
        public string PageToInsertWhere { get; set; }
        public bool InsertPageVerso { get; set; }
        public bool AnnexInFront { get; set; }
        #endregion

        #region Signature et imports spécifiques
        public string SignAction { get; set; }
        public string SignAuthentification { get; set; }
        public string SpecifiquesImportPath { get; set; }
        #endregion
    }
}
