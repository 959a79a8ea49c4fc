/*
 * Builds the ordered step arrays that describe three signing workflows for the web service: the
 * sender signs and then sends for signature, the recipient signs first and then the sender, or the
 * sender signs and sends the signed copy for information. Each scenario method fills one
 * ScenarioContralia per step with its recipient, order, signature type, attachment mode and mail
 * subject and body. Mail bodies are HTML in which @ placeholders are replaced with sender values
 * from Globals.ThisAddIn.ParamDllGlobal and with recipient fields. GetTypeSignature turns the
 * identification combobox text into the web service label, and the two send-for-signature
 * scenarios read cboIdentification when they are called.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.MOFDll;

namespace LorveVio
{
    public partial class BelveVikRubban
    {

        // Fonction pour passer d'une valeur affichée dans la combobox à une valeur comprise par le webservice
        private string GetTypeSignature(string Valeur)
        {
            // Matching is case-insensitive because the input is lowered first, so "Code SMS" gives
            // "OTP par SMS"; Valeur must not be null since ToLower is called on it.
            string result = "";
            switch (Valeur.ToLower())
            {
                case "code sms":
                    result = "OTP par SMS";
                    break;
                case "code e-mail":
                    result = "OTP par Mail";
                    break;
                case "certificat nominatif":
                    result = "Certificat";
                    break;
                case "signature manuscrite":
                    result = "Manuscrite";
                    break;
                // "signer" maps to the same "Par expéditeur" label that the scenarios put on the
                // sender's own step.
                case "signer":
                    result = "Par expéditeur";
                    break;
                case "sans identification":
                    result = "Par consentement";
                    break;
                default:
                    // Text that matches no case is passed on unchanged, so a value already in web
                    // service form goes through as it is.
                    result = Valeur;
                    break;
            }
            return result;
        }

        // Scenario : Signer puis envoyer pour signature
        public ScenarioContralia[] SelectionneSignerEtEnvoyerPourSignature(ref DestinataireCourrier Dest, ref DestinataireCourrier Exped, string DesignationSignatureDestinataire, ref Signature[] SignatureFournisseur)
        {
            // Array index follows Ordre minus one: index 0 is the sender step (Ordre 1), index 1
            // the recipient step (Ordre 2).
            ScenarioContralia[] Scenario = new ScenarioContralia[2];

            ScenarioContralia Signature = new ScenarioContralia();
            Signature.Designation = DesignationSignatureDestinataire;
            Signature.Destinataire = Exped;
            // "0 - Non" means the document is not attached to this step's mail.
            Signature.FichierJoint = "0 - Non";
            // The sender's own step has an empty subject and body, unlike the recipient step built
            // below.
            Signature.MailCorp = "";
            Signature.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            Signature.MailSujet = "";
            Signature.Ordre = 1;
            Signature.TypeDestinataire = "Expéditeur";
            Signature.TypeSignature = "Par expéditeur";
            Scenario.SetValue(Signature, 0);

            ScenarioContralia MailDest = new ScenarioContralia();
            MailDest.Destinataire = Dest;
            MailDest.Designation = DesignationSignatureDestinataire;
            MailDest.FichierJoint = "0 - Non";
            MailDest.LibelleRefus = "Refuser";
            MailDest.LibelleValidation = "Cliquez ici";
            // The base HTML comes from dll.GetMailTemplate, and @BODY must be replaced first
            // because the text put in its place brings the @Nom, @NomExp, @PrenomExp and
            // @RaisonSociale placeholders that the next lines fill.
            MailDest.MailCorp = dll.GetMailTemplate();
            MailDest.MailCorp = MailDest.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp de la société @RaisonSociale pour signature.<br><br>@Accepter pour le consulter. Vous pourrez le signer ou le refuser.<br><br>Lorsque tous les utilisateurs auront signé le document, vous recevrez un mail contenant le document signé en pièce-jointe.");
            // @NomExp and @PrenomExp are replaced before @Nom because "@Nom" is a prefix of
            // "@NomExp": if DestAdrsLine1 were "Martin" and @Nom went first, "@NomExp" would
            // become "MartinExp".
            MailDest.MailCorp = MailDest.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom));
            MailDest.MailCorp = MailDest.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            // In this scenario the recipient's name is taken from DestAdrsLine1, whereas the next
            // scenario uses DestNom and DestPrenom.
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Nom", Dest.DestAdrsLine1);
            // @Expediteur is built as surname then first name, separated by a space.
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            // When the company parameter gives an empty string through Utils.IsNull, the sender's
            // "surname first name" stands in for the company name.
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete), "") == "")
            {
                MailDest.MailCorp = MailDest.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            }
            else
            {
                MailDest.MailCorp = MailDest.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete));
            }
            MailDest.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            // @Fichier is not replaced in this file, in the subject or in the body.
            MailDest.MailSujet = "Document « @Fichier » à signer électroniquement";
            MailDest.Ordre = 2;
            MailDest.Position = 1;
            // The recipient's identification method is read from the combobox at call time and
            // converted to the web service label.
            MailDest.TypeSignature = GetTypeSignature(cboIdentification.Text);
            Scenario.SetValue(MailDest, 1);

            return (Scenario);
        }

        // Scenario : Envoyer pour signature puis signer
        public ScenarioContralia[] SelectionneEnvoyerPourSignatureEtSigner(ref DestinataireCourrier Dest, ref DestinataireCourrier Exped, ref Signature[] SignatureFournisseur)
        {
            // In this order the recipient step comes first (index 0, Ordre 1) and the sender signs
            // second (index 1, Ordre 2).
            ScenarioContralia[] Scenario = new ScenarioContralia[2];

            ScenarioContralia MailDest = new ScenarioContralia();
            MailDest.Destinataire = Dest;
            MailDest.Designation = "Envoyer pour signature et signer";
            MailDest.FichierJoint = "0 - Non";
            MailDest.LibelleRefus = "Refuser";
            MailDest.LibelleValidation = "Cliquez ici";
            // The body here is a full inline Word-style HTML page rather than the dll template,
            // and it greets the recipient with @Nom @Prenom.
            MailDest.MailCorp = "<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns:m=\"http://schemas.microsoft.com/office/2004/12/omml\" xmlns=\"http://www.w3.org/TR/REC-html40\">" +
                                "<head><meta http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\"><meta name=Generator content=\"Microsoft Word 15 (filtered medium)\"><style>" +
                                "@font-face\t{font-family:\"Cambria Math\";\tpanose-1:2 4 5 3 5 4 6 3 2 4;}@font-face\t{font-family:Calibri;\tpanose-1:2 15 5 2 2 2 4 3 2 4;}/* Style Definitions */p.MsoNormal, li.MsoNormal, div.MsoNormal\t{margin:0cm;\tmargin-bottom:.0001pt;\tfont-size:11.0pt;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}a:link, span.MsoHyperlink\t{mso-style-priority:99;\tcolor:#0563C1;\ttext-decoration:underline;}a:visited, span.MsoHyperlinkFollowed\t{mso-style-priority:99;\tcolor:#954F72;\ttext-decoration:underline;}span.EmailStyle17\t{mso-style-type:personal-compose;\tfont-family:\"Calibri\",sans-serif;\tcolor:windowtext;}.MsoChpDefault\t{mso-style-type:export-only;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}@page WordSection1\t{size:612.0pt 792.0pt;\tmargin:70.85pt 70.85pt 70.85pt 70.85pt;}div.WordSection1\t{page:WordSection1;}--></style><!--[if gte mso 9]><xml><o:shapedefaults v:ext=\"edit\" spidmax=\"1026\" /></xml><![endif]--><!--[if gte mso 9]><xml><o:shapelayout v:ext=\"edit\"><o:idmap v:ext=\"edit\" data=\"1\" /></o:shapelayout></xml><![endif]-->" +
                                "</head><body lang=FR link=\"#0563C1\" vlink=\"#954F72\"><div class=WordSection1><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Bonjour @Nom @Prenom,<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp de la société @RaisonSociale pour signature.<p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 @Accepter pour le consulter. Vous pourrez le signer ou le refuser.<o:p></o:p></p><o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Lorsque tous les utilisateurs auront signé le document, vous recevrez un mail contenant le document signé en pièce-jointe.<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Cordialement,<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p></div></body></html>";
            // As in the previous scenario, the sender placeholders are replaced before @Nom and
            // @Prenom, since both are prefixes of @NomExp and @PrenomExp.
            MailDest.MailCorp = MailDest.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom));
            MailDest.MailCorp = MailDest.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Nom", Dest.DestNom);
            // @Prenom must follow the @PrenomExp replacement, or "@PrenomExp" would become the
            // recipient's first name followed by "Exp".
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Prenom", Dest.DestPrenom);
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            // A missing company name again falls back to the sender's "surname first name".
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete), "") == "")
            {
                MailDest.MailCorp = MailDest.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            }
            else
            {
                MailDest.MailCorp = MailDest.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete));
            }

            MailDest.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            MailDest.MailSujet = "Document « @Fichier » à signer électroniquement";
            MailDest.Ordre = 1;
            MailDest.Position = 1;
            // The identification type is taken from cboIdentification, as in the first scenario.
            MailDest.TypeSignature = GetTypeSignature(cboIdentification.Text);
            Scenario.SetValue(MailDest, 0);

            ScenarioContralia Signature = new ScenarioContralia();
            // Both steps carry the same fixed designation, while the first scenario takes it from
            // the caller.
            Signature.Designation = "Envoyer pour signature et signer";
            Signature.Destinataire = Exped;
            Signature.FichierJoint = "0 - Non";
            Signature.MailCorp = "";
            Signature.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            Signature.MailSujet = "";
            Signature.Ordre = 2;
            Signature.TypeDestinataire = "Expéditeur";
            Signature.TypeSignature = "Par expéditeur";
            // Position is set on the sender step here, but not on the sender step of the first
            // scenario.
            Signature.Position = 1;
            Scenario.SetValue(Signature, 1);

            return (Scenario);
        }

        // Scenario : Signer puis envoyer
        public ScenarioContralia[] SelectionneSignerEtEnvoyer(ref DestinataireCourrier Dest, ref Signature[] SignatureFournisseur)
        {
            // Only one step: the signed document is mailed to the recipient and no further
            // signature is asked for.
            ScenarioContralia[] Scenario = new ScenarioContralia[1];

            // The company name or fallback is worked out once here and used for @RaisonSociale
            // below.
            string raisonsoc = "";
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete), "") == "")
            {
                raisonsoc = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom);
            }
            else
            {
                raisonsoc = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete);
            }

            ScenarioContralia MailDest = new ScenarioContralia();
            MailDest.Designation = "Signer et Envoyer";
            MailDest.Destinataire = Dest;
            // The subject keeps @Fichier for later substitution, and it tells the recipient the
            // document is sent for information.
            MailDest.MailSujet = "Le document signé « @Fichier » vous a été envoyé pour information";
            MailDest.MailCorp = dll.GetMailTemplate();
            // @BODY is replaced before the other placeholders because this text brings @Nom,
            // @PrenomExp, @NomExp and @RaisonSociale.
            MailDest.MailCorp = MailDest.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Veuillez trouver en pièce-jointe le document « @Fichier » signé et envoyé par @PrenomExp @NomExp de la société @RaisonSociale.<br><br>Nous vous invitons à le conserver.");

            MailDest.MailCorp = MailDest.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom));
            MailDest.MailCorp = MailDest.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            // @Nom is filled from DestAdrsLine1, after @NomExp, for the prefix reason given in the
            // first scenario.
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Nom", Dest.DestAdrsLine1);
            MailDest.MailCorp = MailDest.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom));
            MailDest.MailCorp = MailDest.MailCorp.Replace("@RaisonSociale", raisonsoc);
            // The single step is typed as the sender's signature with "Par expéditeur" even though
            // its Destinataire is the recipient.
            MailDest.TypeDestinataire = "Expéditeur";
            MailDest.TypeSignature = "Par expéditeur";
            // "1 - Joint au mail" attaches the signed document to the mail, as the body text tells
            // the recipient.
            MailDest.FichierJoint = "1 - Joint au mail";
            MailDest.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            MailDest.Ordre = 1;
            Scenario.SetValue(MailDest, 0);

            return (Scenario);
        }


    }
}
