using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.ClassLibrary
{
    /// <summary>
    /// Un courrier à envoyer : le PDF, son destinataire, ce qu'il faut y ajouter avant l'envoi
    /// (page insérée, fond de page, annexes, pièces jointes) et le résultat de l'envoi.
    /// </summary>
    public class InfoEnvoi
    {
        public DestinataireCourrier Destinataire { get; set; }
        public string FullPathPdf { get; set; }
        public string Fichier { get; set; }
        public string CodeRegroupement { get; set; }
        public string RefInterne { get; set; }
        public string CodeNewDocument { get; set; }
        public string Matricule { get; set; }
        public string RecipientSiret { get; set; }
        public bool AvecSautDePage { get; set; }
        public int NumPage { get; set; }
        public int Ordre { get; set; }
        public int NbPages { get; set; }
        public int NbPageAnnexe { get; set; }
        public EsycomFile PageToInsert { get; set; }
        public string InsertOu { get; set; }
        public string FondDePage { get; set; }
        public bool InsertFondPageInFirstPage { get; set; }
        public EsycomFile[] Annexes { get; set; }
        public bool AnnexeDevant { get; set; }
        public InfoEnvoi[] PiecesJointes { get; set; }
        public RetourEnvoiCourrier ResultatEnvoi { get; set; }

        public InfoEnvoi()
        {
        }

        /// <summary>
        /// Copie d'un courrier ; le résultat d'envoi n'est repris que si AvecResultat est vrai.
        /// </summary>
        public InfoEnvoi(InfoEnvoi Source, bool AvecResultat)
        {
            Destinataire = Source.Destinataire;
            FullPathPdf = Source.FullPathPdf;
            Fichier = Source.Fichier;
            CodeRegroupement = Source.CodeRegroupement;
            RefInterne = Source.RefInterne;
            CodeNewDocument = Source.CodeNewDocument;
            Matricule = Source.Matricule;
            RecipientSiret = Source.RecipientSiret;
            AvecSautDePage = Source.AvecSautDePage;
            NumPage = Source.NumPage;
            Ordre = Source.Ordre;
            NbPages = Source.NbPages;
            NbPageAnnexe = Source.NbPageAnnexe;
            PageToInsert = Source.PageToInsert;
            InsertOu = Source.InsertOu;
            FondDePage = Source.FondDePage;
            InsertFondPageInFirstPage = Source.InsertFondPageInFirstPage;
            Annexes = Source.Annexes;
            AnnexeDevant = Source.AnnexeDevant;
            PiecesJointes = Source.PiecesJointes;
            ResultatEnvoi = AvecResultat ? Source.ResultatEnvoi : null;
        }
    }
}
