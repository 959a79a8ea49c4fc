/*
 * Builds the signing scenarios (arrays of ScenarioContralia) for four send modes: the recipient
 * signs alone; the sender signs and then the recipient; the recipient signs and then the sender;
 * or the sender signs and the signed document is mailed to the recipient. Each scenario takes the
 * sender's name, company and mail from Globals.ThisAddIn.ParamDllGlobal and substitutes them, with
 * recipient fields, into placeholders in the subject and HTML body. The recipient's identification
 * method comes from the cboIdentification combo through GetTypeSignature. A second part cuts a PDF
 * into one file per recipient by scanning pages from the last to the first for an address, and
 * reads a piece number from each block's first page. Both parts use the shared dll helper, and the
 * PDF part also reads the Methode setting from _ParamDllActif.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using Excel = Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;
using log4net;
using System.Windows.Forms;
using System.Linq;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System.IO;
using ZALLELOR.ClassLibrary;
using Microsoft.Office.Interop.Excel;
using DalleTro;


namespace BrideVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        public ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[]
            SelectionneEnvoyerPourSignature(ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Dest,
                                            ref ZALLELOR.WebServicesWrapper.ToolsService.Signature[] SignatureFournisseur)
        {

            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[] objReturn = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[1];
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();

            obj.Destinataire = Dest;
            obj.Designation = "Envoyer pour signature";
            obj.FichierJoint = "1 - Joint au mail";
            obj.LibelleRefus = "Refuser";
            obj.LibelleValidation = "ici";
            // Word-generated HTML body. The placeholders it contains are @Nom, @Prenom,
            // @PrenomExp, @NomExp, @Fichier and @Accepter.
            obj.MailCorp = "<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns:m=\"http://schemas.microsoft.com/office/2004/12/omml\" xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\"><meta name=Generator content=\"Microsoft Word 15 (filtered medium)\"><style>@font-face\t{font-family:\"Cambria Math\";\tpanose-1:2 4 5 3 5 4 6 3 2 4;}@font-face\t{font-family:Calibri;\tpanose-1:2 15 5 2 2 2 4 3 2 4;}/* Style Definitions */p.MsoNormal, li.MsoNormal, div.MsoNormal\t{margin:0cm;\tmargin-bottom:.0001pt;\tfont-size:11.0pt;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}a:link, span.MsoHyperlink\t{mso-style-priority:99;\tcolor:#0563C1;\ttext-decoration:underline;}a:visited, span.MsoHyperlinkFollowed\t{mso-style-priority:99;\tcolor:#954F72;\ttext-decoration:underline;}span.EmailStyle17\t{mso-style-type:personal-compose;\tfont-family:\"Calibri\",sans-serif;\tcolor:windowtext;}.MsoChpDefault\t{mso-style-type:export-only;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}@page WordSection1\t{size:612.0pt 792.0pt;\tmargin:70.85pt 70.85pt 70.85pt 70.85pt;}div.WordSection1\t{page:WordSection1;}--></style><!--[if gte mso 9]><xml><o:shapedefaults v:ext=\"edit\" spidmax=\"1026\" /></xml><![endif]--><!--[if gte mso 9]><xml><o:shapelayout v:ext=\"edit\"><o:idmap v:ext=\"edit\" data=\"1\" /></o:shapelayout></xml><![endif]--></head><body lang=FR link=\"#0563C1\" vlink=\"#954F72\"><div class=WordSection1><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Bonjour @Nom @Prenom,<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 @PrenomExp @NomExp vous demande de consulter et de signer électroniquement le document « @Fichier», en cliquant @Accepter.<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Lorsque tous les signataires auront signé le document, vous recevrez un mail contenant la copie de l'original signé en pièce jointe. Nous vous invitons à la conserver précieusement. <o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 <span style='color:#5B9BD5'>Cordialement,<o:p></o:p></span></p><p class=MsoNormal><span style='color:#5B9BD5'>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Services de signature numérique Zenrevio<o:p></o:p></span></p></div></body></html>";
            // @NomExp and @PrenomExp must be replaced before @Nom and @Prenom. String.Replace
            // matches any occurrence, so replacing @Nom first would turn @NomExp into the
            // recipient's last name followed by "Exp".
            obj.MailCorp = obj.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            // String.Replace removes the placeholder when the new value is null, so a recipient
            // with no DestNom just drops the name from the greeting.
            obj.MailCorp = obj.MailCorp.Replace("@Nom", Dest.DestNom);
            obj.MailCorp = obj.MailCorp.Replace("@Prenom", Dest.DestPrenom);
            obj.MailCorp = obj.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));

            // When the sender company parameter comes back empty, the sender's last and first
            // name, joined by a space, stand in for @RaisonSociale. Otherwise the company name is
            // used.
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false), "") == "")
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            else
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false));


            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            obj.MailSujet = "Document « @Fichier » à signer électroniquement";
            // Ordre and Position are 1 because this is the only step of the scenario.
            obj.Ordre = 1;
            obj.Position = 1;
            // The identification method is read from the ribbon combo's current text when this
            // method runs, so the combo must already hold the user's choice.
            obj.TypeSignature = GetTypeSignature(cboIdentification.Text);

            objReturn.SetValue(obj, 0);

            return objReturn;

        }


        /// <summary>
        /// Maps the identification label shown in the combo to the signature type value placed in
        /// ScenarioContralia.TypeSignature. Example: "Code SMS" is lowered to "code sms" and gives
        /// "OTP par SMS".
        /// </summary>
        private string GetTypeSignature(string Valeur)
        {
            string strReturn = "";

            // Matching ignores case because of ToLower. A null Valeur throws, so callers must pass
            // the combo text or another non-null string.
            switch (Valeur.ToLower())
            {
                case "code sms":
                    strReturn = "OTP par SMS";
                    break;
                case "code e-mail":
                    strReturn = "OTP par Mail";
                    break;
                case "certificat nominatif":
                    strReturn = "Certificat";
                    break;
                case "signature manuscrite":
                    strReturn = "Manuscrite";
                    break;
                case "signer":
                    strReturn = "Par expéditeur";
                    break;
                case "sans identification":
                    strReturn = "Par consentement";
                    break;
                // Any other text, including an empty string, is returned unchanged and with its
                // original casing, so a value already in the target form passes through.
                default:
                    strReturn = Valeur;
                    break;
            }

            return strReturn;

        }

        /// <summary>
        /// Returns two steps: the sender signs first (Ordre 1), then the recipient (Ordre 2).
        /// DesignationSignatureDestinataire is used as the designation of both steps.
        /// </summary>
        public ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[]
            SelectionneSignerEtEnvoyerPourSignature(ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Dest, ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Exped, string DesignationSignatureDestinataire,
                                                    ref ZALLELOR.WebServicesWrapper.ToolsService.Signature[] SignatureFournisseur)
        {
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[] objReturn = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[2];
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia obj;
            obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();
            obj.Designation = DesignationSignatureDestinataire;
            obj.Destinataire = Exped;
            // The sender's step attaches no file and has an empty subject and body, because it
            // only records the sender's own signature.
            obj.FichierJoint = "0 - Non";
            obj.MailCorp = "";
            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            obj.MailSujet = "";
            obj.Ordre = 1;
            // The sender always signs "Par expéditeur", whatever the combo holds. Only the
            // recipient's step uses GetTypeSignature.
            obj.TypeSignature = "Par expéditeur";
            obj.TypeDestinataire = "Expéditeur";

            objReturn.SetValue(obj, 0);

            // A new instance is built for the recipient's step, so the values stored in slot 0
            // stay as set.
            obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();
            obj.Destinataire = Dest;
            obj.Designation = DesignationSignatureDestinataire;
            obj.FichierJoint = "0 - Non";
            obj.LibelleRefus = "Refuser";
            obj.LibelleValidation = "Cliquez ici";
            // The body starts from the dll mail template. @BODY is replaced with plain text that
            // carries @Nom, @NomExp, @PrenomExp, @RaisonSociale, @Fichier and @Accepter.
            obj.MailCorp = dll.GetMailTemplate();
            obj.MailCorp = obj.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp de la société @RaisonSociale pour signature.<br><br>@Accepter pour le consulter. Vous pourrez le signer ou le refuser.<br><br>Lorsque tous les utilisateurs auront signé le document, vous recevrez un mail contenant le document signé en pièce-jointe.");
            obj.MailCorp = obj.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            // Here @Nom takes the recipient's first address line (DestAdrsLine1), not DestNom. It
            // runs after @NomExp and @PrenomExp are filled, for the same prefix reason as in the
            // other modes.
            obj.MailCorp = obj.MailCorp.Replace("@Nom", Dest.DestAdrsLine1);
            obj.MailCorp = obj.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));

            // The same company fallback as the recipient-only mode: an empty company gives "ExpNom
            // ExpPrenom".
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false), "") == "")
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            else
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false));


            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            obj.MailSujet = "Document « @Fichier » à signer électroniquement";
            // Ordre 2 places the recipient's signature after the sender's step, which holds Ordre
            // 1.
            obj.Ordre = 2;
            obj.Position = 1;
            obj.TypeSignature = GetTypeSignature(cboIdentification.Text);

            objReturn.SetValue(obj, 1);


            return objReturn;
        }


        /// <summary>
        /// Reverse order of SelectionneSignerEtEnvoyerPourSignature: the recipient signs first with
        /// the full Word HTML body, then the sender signs last. Both steps use the fixed
        /// designation "Envoyer pour signature et signer".
        /// </summary>
        public ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[]
            SelectionneEnvoyerPourSignatureEtSigner(ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Dest, ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Exped,
                                                    ref ZALLELOR.WebServicesWrapper.ToolsService.Signature[] SignatureFournisseur)
        {
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[] objReturn = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[2];
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia obj;

            obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();
            obj.Destinataire = Dest;
            obj.Designation = "Envoyer pour signature et signer";
            obj.FichierJoint = "0 - Non";
            obj.LibelleRefus = "Refuser";
            obj.LibelleValidation = "Signer";
            obj.MailCorp = "<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns:m=\"http://schemas.microsoft.com/office/2004/12/omml\" xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\"><meta name=Generator content=\"Microsoft Word 15 (filtered medium)\"><style>@font-face\t{font-family:\"Cambria Math\";\tpanose-1:2 4 5 3 5 4 6 3 2 4;}@font-face\t{font-family:Calibri;\tpanose-1:2 15 5 2 2 2 4 3 2 4;}/* Style Definitions */p.MsoNormal, li.MsoNormal, div.MsoNormal\t{margin:0cm;\tmargin-bottom:.0001pt;\tfont-size:11.0pt;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}a:link, span.MsoHyperlink\t{mso-style-priority:99;\tcolor:#0563C1;\ttext-decoration:underline;}a:visited, span.MsoHyperlinkFollowed\t{mso-style-priority:99;\tcolor:#954F72;\ttext-decoration:underline;}span.EmailStyle17\t{mso-style-type:personal-compose;\tfont-family:\"Calibri\",sans-serif;\tcolor:windowtext;}.MsoChpDefault\t{mso-style-type:export-only;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}@page WordSection1\t{size:612.0pt 792.0pt;\tmargin:70.85pt 70.85pt 70.85pt 70.85pt;}div.WordSection1\t{page:WordSection1;}--></style><!--[if gte mso 9]><xml><o:shapedefaults v:ext=\"edit\" spidmax=\"1026\" /></xml><![endif]--><!--[if gte mso 9]><xml><o:shapelayout v:ext=\"edit\"><o:idmap v:ext=\"edit\" data=\"1\" /></o:shapelayout></xml><![endif]--></head><body lang=FR link=\"#0563C1\" vlink=\"#954F72\"><div class=WordSection1><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Bonjour @Nom @Prenom,<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 @PrenomExp @NomExp vous demande de consulter et de signer électroniquement le document « @Fichier», en cliquant @Accepter.<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Lorsque tous les signataires auront signé le document, vous recevrez un mail contenant la copie de l'original signé en pièce jointe. Nous vous invitons à la conserver précieusement. <o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 <span style='color:#5B9BD5'>Cordialement,<o:p></o:p></span></p><p class=MsoNormal><span style='color:#5B9BD5'>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Services de signature numérique Zenrevio<o:p></o:p></span></p></div></body></html>";
            // Prefix-first replacement again: @NomExp and @PrenomExp go before @Nom and @Prenom.
            obj.MailCorp = obj.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@Nom", Dest.DestNom);
            obj.MailCorp = obj.MailCorp.Replace("@Prenom", Dest.DestPrenom);
            obj.MailCorp = obj.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));

            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false), "") == "")
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            else
                obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false));


            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            // This subject has no @Fichier placeholder, unlike the subjects of the other modes.
            obj.MailSujet = "Envoi de courrier numerique pour signature";
            obj.Ordre = 1;
            obj.Position = 1;
            obj.TypeSignature = GetTypeSignature(cboIdentification.Text);

            objReturn.SetValue(obj, 0);

            // Second step for the sender, with no attachment and an empty subject and body,
            // signing "Par expéditeur".
            obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();
            obj.Designation = "Envoyer pour signature et signer";
            obj.Destinataire = Exped;
            obj.FichierJoint = "0 - Non";
            obj.MailCorp = "";
            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            obj.MailSujet = "";
            // Ordre 2 makes the sender sign only after the recipient's Ordre 1 step.
            obj.Ordre = 2;
            obj.TypeSignature = "Par expéditeur";
            obj.TypeDestinataire = "Expéditeur";
            obj.Position = 1;


            objReturn.SetValue(obj, 1);


            return objReturn;
        }



        /// <summary>
        /// Returns a single step in which the signature is made "Par expéditeur" and the document
        /// goes to Dest as a mail attachment ("1 - Joint au mail"). The body informs the recipient
        /// and does not ask for a signature.
        /// </summary>
        public ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[]
            SelectionneSignerEtEnvoyer(ref ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Dest,
                                            ref ZALLELOR.WebServicesWrapper.ToolsService.Signature[] SignatureFournisseur)
        {


            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[] objReturn = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia[1];
            ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia obj;

            // The display name for @RaisonSociale is worked out once here: the company when set,
            // otherwise "ExpNom ExpPrenom".
            string SenderName = "";
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false), "") == "")
                SenderName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false);
            else
                SenderName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false);

            obj = new ZALLELOR.WebServicesWrapper.ToolsService.ScenarioContralia();
            obj.Designation = "Signer et Envoyer";
            obj.Destinataire = Dest;
            // The subject keeps @Fichier, and the body keeps @Fichier and any template
            // placeholders other than those replaced below.
            obj.MailSujet = "Le document signé « @Fichier » vous a été envoyé pour information";
            obj.MailCorp = dll.GetMailTemplate();
            obj.MailCorp = obj.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Veuillez trouver en pièce-jointe le document « @Fichier » signé et envoyé par @PrenomExp @NomExp de la société @RaisonSociale.<br><br>Nous vous invitons à le conserver.");
            obj.MailCorp = obj.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            // @Nom takes DestAdrsLine1 and is replaced only after @NomExp, so the sender's name is
            // not cut into.
            obj.MailCorp = obj.MailCorp.Replace("@Nom", Dest.DestAdrsLine1);
            obj.MailCorp = obj.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false));
            obj.MailCorp = obj.MailCorp.Replace("@RaisonSociale", SenderName);

            obj.TypeSignature = "Par expéditeur";
            obj.TypeDestinataire = "Expéditeur";
            obj.FichierJoint = "1 - Joint au mail";
            obj.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
            // Ordre 1 is the only step. Position is left at whatever the type sets by default.
            obj.Ordre = 1;

            objReturn.SetValue(obj, 0);


            return objReturn;
        }


        /// <summary>
        /// Opens the parameter screen on its signature settings.
        /// </summary>
        private void btnParamSignature_Click(object sender, RibbonControlEventArgs e)
        {
            AfficheParametre(ThisAddIn.ParametersType.Signature);
        }


        #region Decoupage par destinataire

        /// <summary>
        /// Splits PathPDFOrigine into one PDF per recipient and returns one InfoEnvoi per part.
        /// Pages are scanned from the last to the first. A page where an address with a city is
        /// found, or page 1, starts a block that runs to the page before the previously found
        /// block. Example with 5 pages and addresses on pages 1 and 3: i=5 and i=4 find nothing;
        /// i=3 extracts pages 3–5 into "name-5.pdf" (NbPages 3); i=2 finds nothing; i=1 extracts
        /// pages 1–2 into "name-2.pdf" (NbPages 2).
        /// </summary>
        public ZALLELOR.ClassLibrary.InfoEnvoi[] ChercheAdresseMermier(string PathPDFOrigine, string PathPDFDestination, float distanceInCmFromBottom, int Ordre, string CodeRegroupement,
                                                                    int LngRef, string IdRefInterne, int LngRefInterne)
        {

            // Starts empty and grows by one slot per block, so a PDF with no pages returns an
            // empty array.
            ZALLELOR.ClassLibrary.InfoEnvoi[] ItemReturn = new ZALLELOR.ClassLibrary.InfoEnvoi[0];

            int PosPdfX2 = 0;

            iTextSharp.text.pdf.PdfReader doc = new iTextSharp.text.pdf.PdfReader(PathPDFOrigine);
            // PosPdfX2 is the last page of the block not yet cut. It starts at the page count and
            // moves down after each extraction.
            PosPdfX2 = doc.NumberOfPages;


            bool bolAvecSautDePage = false;
            //Ce compte à rebours permet d'avoir le choix d'intérpreter le document par le bas ou par le haut


            for (int i = doc.NumberOfPages; i > 0; i--)
            {

                // A new recipient for each page, filled by ChercheAdresseDansPdf through ref. Its
                // DestCity decides whether this page starts a block.
                ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier Dest = new ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier();
                dll.LocalOriginePDFPath = PathPDFOrigine;

                // Searches the address zone given by these fixed coordinates and the caller's
                // distance from the bottom, using the Methode read from _ParamDllActif.
                dll.ChercheAdresseDansPdf(ref doc, 105F, distanceInCmFromBottom, 105F, 55F, i,
                                          ref Dest, "", "", _ParamDllActif.GetParametre(ParamName.Methode, "", false), "", null);

                // The output name is the source file name without ".pdf" plus "-" and the block's
                // last page, e.g. "Lot.pdf" with a block ending on page 5 gives "Lot-5.pdf". The
                // file is placed in the folder of PathPDFDestination, and the file name part of
                // that path is not used.
                string strFilename = System.IO.Path.GetFileName(PathPDFOrigine).Replace(".pdf", "") + "-" + PosPdfX2.ToString() + ".pdf";
                string NomFichiersplit = System.IO.Path.GetDirectoryName(PathPDFDestination) + @"\" + strFilename;

                // Page 1 always closes the scan, so any pages before the first recognised address
                // still end up in a block with an empty recipient.
                if (Utils.IsNull(Dest.DestCity, "") != "" || i == 1) //Destinataire trouvé ou 1er bordereaux
                {
                    // Writes pages i through PosPdfX2, inclusive, to the output file.
                    dll.ExtractPages(ref doc, NomFichiersplit, i, PosPdfX2);

                    int idx = ItemReturn.Length;
                    System.Array.Resize(ref ItemReturn, idx + 1);
                    ZALLELOR.ClassLibrary.InfoEnvoi NewEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();
                    NewEnvoi.Destinataire = Dest;
                    NewEnvoi.FullPathPdf = NomFichiersplit;
                    NewEnvoi.AvecSautDePage = bolAvecSautDePage;
                    NewEnvoi.NumPage = i;

                    // The piece number is read from page i, the first page of the block, and is
                    // used both as the grouping code and as the internal reference.
                    NewEnvoi.CodeRegroupement = ChercheNumPieceDansPdf(ref doc, i, ref dll);

                    NewEnvoi.RefInterne = NewEnvoi.CodeRegroupement;
                    NewEnvoi.Ordre = Ordre;
                    // Inclusive page count of the block: with i=3 and PosPdfX2=5, NbPages is 3.
                    NewEnvoi.NbPages = PosPdfX2 - i + 1;


                    ItemReturn.SetValue(NewEnvoi, idx);
                    NewEnvoi = null;

                    // The next block ends on the page just above this one.
                    PosPdfX2 = i - 1;
                    bolAvecSautDePage = false;
                    Dest = null;
                }
            }

            // The reader is closed only after every page has been scanned and extracted, since
            // each extraction reads from it.
            doc.Close();
            doc.Dispose();
            // Entries come in reverse page order: the block nearest the end of the PDF is first.
            return ItemReturn;
        }
        #endregion

        #region Routines utilitaires


        /// <summary>
        /// Reads the text in a fixed zone at the top of the page and returns the second and third
        /// space-separated tokens of the line after the "n° de pièce" label, joined by "|". Returns
        /// "" when the label is absent or that line is too short.
        /// </summary>
        public string ChercheNumPieceDansPdf(ref iTextSharp.text.pdf.PdfReader doc, int PageNumber, ref DalleTro.DalleTro dll)
        {
            string strReturn = "";

            // The zone (0,0)–(210,150) is extracted with the same Methode setting as the address
            // search, plus the "CODE" argument.
            string strTexte = dll.DecoupePdfReader(ref doc, 0F, 0F, 210F, 150F, PageNumber, _ParamDllActif.GetParametre(ParamName.Methode, "", false), "CODE");

            char[] separators = new char[] { '\r', '\n' };
            String[] Items = strTexte.Split(separators);

            for (int i = 0; i < Items.Count<string>(); i++)
            {
                // The first item whose trimmed, lower-cased text contains the label wins. Later
                // matches are ignored because each branch ends with break.
                if (Items[i].Trim().ToLower().Contains("n° de pièce"))
                {
                    // The text is split on '\r' and '\n' one at a time, so each CRLF break leaves
                    // an empty item. The value is read two items after the label line. If the
                    // label is one of the last two items, no number is read and "" is returned.
                    if (i + 2 >= Items.Length)
                        break;
                    // Splitting on single spaces keeps empty tokens, so two spaces in a row shift
                    // the positions read below.
                    string[] DecoupageCode = Items[i + 2].Trim().Split(' ');
                    if (DecoupageCode.Length < 3)
                        break;
                    // Token 0 is dropped: a value line "N 4512 A" gives "4512|A".
                    strReturn = DecoupageCode[1].Trim() + "|" + DecoupageCode[2].Trim();
                    break;
                }
            }
            return strReturn;

        }
        #endregion
    }
}
