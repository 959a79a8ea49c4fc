/*
 * Holds the settings for a PDF sending job as mutable auto-properties with no logic or validation,
 * so any value not set keeps its default: arrays null, numbers zero, flags false.
 */
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.ClassLibrary
{
    public class ParametresPdfAEnvoyer
    {
        /// <summary>
        /// Null until assigned, and nothing here ties its length to InfoPdfs, so callers must keep
        /// any pairing between the two arrays.
        /// </summary>
        public string[] Pdfs { get; set; }
        public string DossierAEnvoyer { get; set; }
        /// <summary>
        /// The four Calc values are floats, unlike the int width fields, and nothing here fixes
        /// their unit or range.
        /// </summary>
        public float CalcTop { get; set; }
        public float CalcLeft { get; set; }
        public float CalcHeight { get; set; }
        public float CalcWidth { get; set; }
        public int Ordre { get; set; }
        public string CodeRegroupement { get; set; }
        /// <summary>
        /// Stored apart from CodeRegroupement, so setting one never updates the other; the other
        /// lng-prefixed pairs behave the same way.
        /// </summary>
        public int lngCodeRegroupement { get; set; }
        public string RefInterne { get; set; }
        public int lngRefInterne { get; set; }
        public string CodeMail { get; set; }
        public string CodeMobile { get; set; }
        public int MobileWidth { get; set; }
        public string SIRETCode { get; set; }
        public int SIRETWidth { get; set; }
        public string CodeNomPrenom { get; set; }
        public string Methode { get; set; }
        public string FondDePage { get; set; }
        public bool InsertFondPageInFirstPage { get; set; }
        public bool RectoVerso { get; set; }
        public bool SupprimerFichierOrigine { get; set; }
        /// <summary>
        /// Declared as EsycomFile, unlike FondDePage which is a plain string.
        /// </summary>
        public EsycomFile PageToInsert { get; set; }
        public string InsertOu { get; set; }
        public InfoEnvoi[] InfoPdfs { get; set; }
        /// <summary>
        /// Annexes use EsycomFile like PageToInsert, while Pdfs holds plain strings.
        /// </summary>
        public EsycomFile[] Annexes { get; set; }
        public bool AnnexeDevant { get; set; }
        public int IndexFichier { get; set; }
        public string Service { get; set; }
        public string CodeNewDocument { get; set; }
        public int lngCodeNewDocument { get; set; }
        public string TypeRupture { get; set; }
        public string MethodeRupture { get; set; }
        public string CritereRupture { get; set; }
        public string RuptureNbPages { get; set; }
        public string RuptureZoneTerme { get; set; }
        public string TermeCherche { get; set; }
        public string ValeurChercheeChgmtValeur { get; set; }
        public int LngChgmtValeur { get; set; }
    }
}
