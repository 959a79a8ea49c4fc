// Local stand-in for the maker's web service ToolsService (stubs/WebServices, named in the README):
// the data classes and enums that the add-ins and DalleTro exchange with it, with only the members
// their code uses.
using System;
using System.Xml.Serialization;

namespace ZALLELOR.WebServicesWrapper.ToolsService
{
    public class Authentification
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
    }

    public class EsycomFile
    {
        public string FileName { get; set; }
        // Written beside request.xml as a file of its own, so it is left out of the XML.
        [XmlIgnore]
        public byte[] FileData { get; set; }
    }

    public class DestinataireCourrier
    {
        public string DestTitre { get; set; }
        public string DestNom { get; set; }
        public string DestPrenom { get; set; }
        public string DestCompany { get; set; }
        public string DestService { get; set; }
        public string DestAdrsLine1 { get; set; }
        public string DestAdrsLine2 { get; set; }
        public string DestAdrsLine3 { get; set; }
        public string DestAdrsLine4 { get; set; }
        public string DestAdrsLine5 { get; set; }
        public string DestCP { get; set; }
        public string DestCity { get; set; }
        public string DestPays { get; set; }
        public string DestEmail { get; set; }
        public string DestPhoneNumber { get; set; }
        public string DestGSMNumber { get; set; }
        public string Sujet { get; set; }
        public string HTMLContent { get; set; }
        public bool PriorAgeement { get; set; }
        public string ExternalID { get; set; }
        public bool IsChorus { get; set; }
    }

    public class RetourEnvoiCourrier
    {
        public string Message { get; set; }
        public string MediaId { get; set; }
        public string RequestID { get; set; }
        public string Affranchissement { get; set; }
        public int NbPage { get; set; }
        public string InformationComplementaire { get; set; }
        public EsycomFile DocumentEnvoyer { get; set; }
    }

    public class ParametresEnvoi
    {
        public EsycomFile[] AttachedFiles { get; set; }
        public DestinataireCourrier Destinataire { get; set; }
        public DestinataireCourrier Expediteur { get; set; }
        public ComMediaType TypeCourrier { get; set; }
        public string DepositType { get; set; }
        public int ArchivageStandard { get; set; }
        public int ArchivageDigiposte { get; set; }
        public MlvPostageClass ModeEnvoiComplementaire { get; set; }
        public MlvPostageClass ClassePapier { get; set; }
        public int? ModeEnvoi { get; set; }
        public MlvEnvelopeType TypeEnveloppe { get; set; }
        public MlvEnvelopeWindowType Fenetre { get; set; }
        public bool GestionPND { get; set; }
        public bool GestionARElectronique { get; set; }
        public string NotificationEmail { get; set; }
        public string RefInterne { get; set; }
        public bool ReferenceToPrintEnabled { get; set; }
        public bool RectoVerso { get; set; }
        public bool FlyLeaf { get; set; }
        public bool Couleur { get; set; }
        public string CodeVentilation { get; set; }
        public DateTime DateProduction { get; set; }
        public bool ShrinkPage { get; set; }
        public bool ShrinkPageRenseigner { get; set; }
        public string ReturnEnvelopeRef { get; set; }
        public string CampagneId { get; set; }
        public string EmailReply { get; set; }
        public string MsgObject { get; set; }
        public string EmailFooter { get; set; }
        public bool EnvoiAutomatique { get; set; }
    }

    public class ParametresSMS
    {
        public string Message { get; set; }
        public string MobileExpediteur { get; set; }
        public string MobileDestinataire { get; set; }
        public MlvOfferType TypeSMS { get; set; }
    }

    public class StatutMedia
    {
        public string LastResult { get; set; }
    }

    public class Versions
    {
        public string Message { get; set; }
        public int NiveauAlerte { get; set; }
        public string LienTelechargement { get; set; }
        public DateTime? DateApplication { get; set; }
        public string Evolutions { get; set; }
    }

    /// <summary>A recorded send as the tracking lists show it (ListeEnvois).</summary>
    public class SuiviEnvoi
    {
        public string Id { get; set; }
        public DateTime Date { get; set; }
        public string UserName { get; set; }
        public string NomEnvoi { get; set; }
        public string Destinataire { get; set; }
        public string RefInterne { get; set; }
        public string Fichier { get; set; }
        public string Statut { get; set; }
        public string ValidateurEnAttente { get; set; }
    }

    public class ScenarioContralia
    {
        public string Designation { get; set; }
        public int Ordre { get; set; }
        public int Position { get; set; }
        public DestinataireCourrier Destinataire { get; set; }
        public string TypeDestinataire { get; set; }
        public string TypeSignature { get; set; }
        public string NomExpediteur { get; set; }
        public string MailExpediteur { get; set; }
        public string MobileExpediteur { get; set; }
        public string MailSujet { get; set; }
        public string MailCorp { get; set; }
        public string FichierJoint { get; set; }
        public string LibelleValidation { get; set; }
        public string LibelleRefus { get; set; }
        public string MediaRappel { get; set; }
        public Rappels[] Rappels { get; set; }
    }

    public class Rappels
    {
        public int DelaiRappel { get; set; }
        public string MediaRappel { get; set; }
        public string NomDestinataire { get; set; }
        public string MailDestinataire { get; set; }
        public string MobileDestinataire { get; set; }
    }

    public class Signature
    {
        public TypesSignature TypeSignature { get; set; }
        public string Page { get; set; }
        public string Position { get; set; }
        public string llx { get; set; }
        public string lly { get; set; }
        public string urx { get; set; }
        public string ury { get; set; }
    }

    public class EsyPdf
    {
        public class Rupture
        {
            public string code { get; set; }
            public string displayName { get; set; }
        }
    }

    public enum TypesSignature
    {
        Fournisseur,
        Contractant,
        ContractantFacultatif,
        ContractantFacultatifImage,
        Autre,
        organizationSignature,
        tampon,
        signatorySignaturePoint1,
        signatoryImagePoint1,
        parafeEditor
    }

    public enum ComMediaType
    {
        postal,
        Email,
        Digiposte,
        digiposte
    }

    public enum MlvPostageClass
    {
        Courant_J_3,
        courrier_prioritaire
    }

    public enum MlvEnvelopeType
    {
        GRANDE,
        PETITE,
        Double_window,
        BIG_NO_WINDOW,
        SMALL_SIMPLE_WINDOW,
        s64x114
    }

    public enum MlvEnvelopeWindowType
    {
        C65_simple,
        C65_double,
        single_window,
        double_window
    }

    public enum MlvOfferType
    {
        Premium
    }
}
