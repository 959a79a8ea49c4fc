/*
 * Builds the ordered step arrays that describe a signature or validation circuit for sending a
 * document, as part of an Office ribbon class. One method reads circuit definitions from an XML
 * file in the configured scenario folder. It turns each matching step into a step object with
 * recipient, signature type, mail subject and HTML body, and it may prompt the user for missing
 * contacts or overwrite the caller's recipient through its ref parameter. A second method builds a
 * single step in which the caller's recipient signs, with the signature type taken from the
 * identification combo box. A third reads circuits already loaded in the add-in's DataSet, picked
 * by the circuits combo box, and attaches up to three reminder entries to each step, while
 * placeholders such as @NomExp are filled from sender parameters of the global parameter object.
 */
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using log4net;
using ZALLELOR.MOFDll;
using Microsoft.Office.Interop.Word;
using System.IO;
using System.Data;
using WinWSCourrier = ZALLELOR.WebServicesWrapper.ToolsService;

namespace LorveVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Turns the circuit named ScenarioName into one step per matching EtapesSignature row. It
        /// returns an empty array after an error box when the file or the circuit is missing, and
        /// null when the user closes the contact dialog without a mail or a name. Dest is ref
        /// because a step with fixed contacts can overwrite its fields for the caller.
        /// </summary>
        public WinWSCourrier.ScenarioContralia[] ExecuteScenarioPerso(ref WinWSCourrier.DestinataireCourrier Dest, ref WinWSCourrier.DestinataireCourrier Exped, ref WinWSCourrier.Signature[] SignaturesPhysique, string ScenarioName)
        {
            // Starts empty so that the not-found paths return a zero-length array rather than
            // null; the loop grows it by one slot per step.
            WinWSCourrier.ScenarioContralia[] ScenarioContralia = new WinWSCourrier.ScenarioContralia[0];

            // The path is the scenario folder parameter joined with Modeles and
            // CircuitsSignature.xml; the ReadXml call below builds the same path again.
            if (System.IO.File.Exists(Path.Combine(_ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierScenario, "", false), "Modeles", "CircuitsSignature.xml")) == true)
            {
                DataSet PersoData = new DataSet();

                // Lets the UI message loop handle pending messages before the synchronous XML
                // load.
                System.Windows.Forms.Application.DoEvents();
                PersoData.Clear();
                PersoData.ReadXml(Path.Combine(_ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierScenario, "", false), "Modeles", "CircuitsSignature.xml"));

                // The NomCircuit match is exact and case-sensitive. With duplicate names the first
                // row wins, and no match gives null, which leads to the error box below.
                var Circuits = PersoData.Tables["Circuits"].AsEnumerable().Where(c => c.Field<string>("NomCircuit") == ScenarioName).FirstOrDefault();

                if (Circuits != null)
                {
                    // Steps are linked by CircuitId equal to the circuit's guid and are not
                    // sorted, so they keep the row order of the XML file.
                    var Etapes = PersoData.Tables["EtapesSignature"].AsEnumerable().Where(e => e.Field<string>("CircuitId") == Circuits.Field<string>("guid"));
                    // Positions for fixed-contact steps start at 2 because position 1 goes to
                    // every step whose recipient comes from the search zones; e.g. steps [zones,
                    // fixed, fixed] get positions 1, 2, 3.
                    int Pos = 2;

                    foreach (DataRow Etape in Etapes)
                    {
                        // Equals the number of steps already built, since the array grows by
                        // exactly one per iteration. It serves both as the slot index and, plus
                        // one, as the step order.
                        int sCount = ScenarioContralia.Count();
                        WinWSCourrier.ScenarioContralia MonScenario = new WinWSCourrier.ScenarioContralia();

                        MonScenario.Designation = ScenarioName;
                        // A 'signer' step, in any case, has the sender sign. The recipient is
                        // Exped and only the fixed fields below are set, with no position, labels
                        // or mail templates.
                        if (Etape.Field<string>("Action").ToLower() == "signer")
                        {
                            // Sender-signing steps get 'Par expéditeur', the sender mail
                            // parameter, empty subject and body, and FichierJoint '0 - Non'.
                            MonScenario.Destinataire = Exped;
                            MonScenario.FichierJoint = "0 - Non";
                            MonScenario.MailCorp = "";
                            MonScenario.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "", false);
                            MonScenario.MailSujet = "";
                            MonScenario.Ordre = sCount + 1;
                            MonScenario.TypeDestinataire = "Expéditeur";
                            MonScenario.TypeSignature = "Par expéditeur";
                        }
                        else
                        {
                            // Destinataire decides where the recipient comes from: the search-zone
                            // value copies Dest, and any other value uses the contacts stored on
                            // the row.
                            string TypeDest = Etape.Field<string>("Destinataire");
                            MonScenario.TypeDestinataire = TypeDest;
                            // Action picks the signature type. Actions starting with 'pour' keep
                            // their own text as the type, 'signer et envoyer' means signing by the
                            // sender, and all others map the Identification column through
                            // GetTypeSignature.
                            if (Etape.Field<string>("Action").ToLower().StartsWith("pour"))
                            {
                                MonScenario.TypeSignature = Etape.Field<string>("Action");
                            }
                            else if (Etape.Field<string>("Action").ToLower() == "signer et envoyer")
                            {
                                MonScenario.TypeSignature = "Par expéditeur";
                            }
                            else
                            {
                                MonScenario.TypeSignature = GetTypeSignature(Etape.Field<string>("Identification"));
                            }

                            // Only the first step can switch to face-to-face mode, and doing so
                            // also sets the ribbon's action combo box as a UI side effect. The
                            // handwritten type set here replaces the one chosen above and is the
                            // one the SMS check below sees.
                            if (sCount==0 && Etape.Field<string>("Action").ToLower().Contains("face à face"))
                            {
                                cboAction.Text = "Face à face";
                                MonScenario.Designation = "Face à face";
                                MonScenario.TypeSignature = "Manuscrite";
                            }
                            switch (TypeDest)
                            {
                                // Search-zone recipients all share position 1. Each gets a new
                                // recipient object that takes Dest's name line, email and mobile
                                // at this moment, so later reassignments of Dest's fields don't
                                // reach it.
                                case "Définir par les zones de recherche":
                                    MonScenario.Position = 1;
                                    MonScenario.Destinataire = new WinWSCourrier.DestinataireCourrier();
                                    MonScenario.Destinataire.DestAdrsLine1 = Dest.DestAdrsLine1;
                                    MonScenario.Destinataire.DestEmail = Dest.DestEmail;
                                    MonScenario.Destinataire.DestGSMNumber = Dest.DestGSMNumber;
                                    break;
                                default:
                                    {
                                        string sNom = Etape.Field<string>("NomPrenom");
                                        string sMail = Etape.Field<string>("Email");
                                        string sMobile = Etape.Field<string>("Mobile");
                                        // The dialog is needed when the row lacks a mail or a
                                        // name, or lacks a mobile while the signature type
                                        // contains 'sms'; e.g. a type containing 'sms' with mail
                                        // and name but an empty mobile opens it.
                                        if (string.IsNullOrEmpty(sMail) || string.IsNullOrEmpty(sNom) || (string.IsNullOrEmpty(sMobile) && MonScenario.TypeSignature.ToLower().Contains("sms")))
                                        {
                                            ZALLELOR.MOFDll.dlgSaisieMailetMobile FrmMM = new ZALLELOR.MOFDll.dlgSaisieMailetMobile();
                                            // The prompt names the step by its Numero column so
                                            // the user knows which circuit line to complete.
                                            FrmMM.lblCaptionDestinataire.Text = "Renseigner les coordonnées du destinataire de la ligne " + Etape.Field<string>("Numero") + " du circuit.";
                                            FrmMM.ShowDialog();
                                            // Mail and name are required from the dialog, while
                                            // the mobile is taken as typed, even empty. Leaving
                                            // either required box empty aborts the whole circuit
                                            // with null and discards the steps already built.
                                            if (!string.IsNullOrEmpty(FrmMM.txtMail.Text) && !string.IsNullOrEmpty(FrmMM.txtNomPrenom.Text))
                                            {
                                                sMail = FrmMM.txtMail.Text;
                                                sMobile = FrmMM.txtMobile.Text;
                                                sNom = FrmMM.txtNomPrenom.Text;
                                            }
                                            else
                                            {
                                                return null;
                                            }
                                            FrmMM = null;
                                        }
                                        // Each fixed-contact step gets its own recipient object,
                                        // built from the row values or from the dialog values.
                                        var destin = new WinWSCourrier.DestinataireCourrier();
                                        destin.DestAdrsLine1 = sNom;
                                        destin.DestEmail = sMail;
                                        destin.DestGSMNumber = sMobile;
                                        MonScenario.Destinataire = destin;
                                        // Because && binds tighter than ||, Dest is overwritten
                                        // when its email or name line is empty, or when its mobile
                                        // is empty and the type contains 'sms'. The first step
                                        // that meets this fills Dest, and the caller sees the
                                        // change through the ref parameter; later steps then find
                                        // those fields filled unless the mobile stayed empty.
                                        if (Utils.IsNull(Dest.DestEmail, "") == "" || Utils.IsNull(Dest.DestAdrsLine1, "") == "" || Utils.IsNull(Dest.DestGSMNumber, "")=="" && MonScenario.TypeSignature.ToLower().Contains("sms"))
                                        {
                                            Dest.DestAdrsLine1 = sNom;
                                            Dest.DestEmail = sMail;
                                            Dest.DestGSMNumber = sMobile;
                                        }
                                        // Pos advances only for fixed-contact steps, so
                                        // search-zone steps don't use up a position number.
                                        MonScenario.Position = Pos;
                                        Pos++;
                                        destin = null;
                                    }
                                    break;
                            }

                            // With no subject on the row, the default subject is chosen by an
                            // exact, case-sensitive match on Action. Any other Action leaves the
                            // subject unset here, and the substitution block below is then skipped
                            // if it is empty.
                            if (string.IsNullOrEmpty(Etape.Field<string>("MailSujet")))
                            {
                                switch (Etape.Field<string>("Action"))
                                {
                                    case "Envoyer pour signature":
                                        MonScenario.MailSujet = @"Document « @Fichier » à signer électroniquement";
                                        break;
                                    case "Signer et envoyer":
                                        MonScenario.MailSujet = @"Le document signé « @Fichier » vous a été envoyé pour information";
                                        break;
                                    case "Pour validation":
                                        MonScenario.MailSujet = @"Demande de validation du document « @Fichier » pour envoi";
                                        break;
                                    case "Pour information":
                                        MonScenario.MailSujet = @"Envoi pour information du document « @Fichier »";
                                        break;
                                }

                            }
                            else
                            {
                                MonScenario.MailSujet = Etape.Field<string>("MailSujet");
                            }

                            // Placeholders are filled only in a non-empty subject. @Expediteur
                            // becomes name then first name, e.g. ExpNom 'N' and ExpPrenom 'P' give
                            // 'N P'. @Destinataire takes the step recipient's name line, and
                            // @Fichier is not replaced here.
                            if (!string.IsNullOrEmpty(MonScenario.MailSujet))
                            {
                                MonScenario.MailSujet = MonScenario.MailSujet.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false));
                                MonScenario.MailSujet = MonScenario.MailSujet.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                MonScenario.MailSujet = MonScenario.MailSujet.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                MonScenario.MailSujet = MonScenario.MailSujet.Replace("@Destinataire", MonScenario.Destinataire.DestAdrsLine1);
                                // @RaisonSociale falls back to the sender's name and first name
                                // when the company parameter is null or empty.
                                if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false), "") == "")
                                {
                                    MonScenario.MailSujet = MonScenario.MailSujet.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                }
                                else
                                {
                                    MonScenario.MailSujet = MonScenario.MailSujet.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false));
                                }
                            }

                            // An empty MailCorp column means the HTML template from
                            // dll.GetMailTemplate, with @BODY replaced by a text chosen by Action;
                            // for an Action outside the four cases, @BODY stays. A non-empty
                            // column is a file path whose whole text becomes the body, and
                            // File.ReadAllText throws if it can't be read.
                            if (string.IsNullOrEmpty(Etape.Field<string>("MailCorp")))
                            {
                                MonScenario.MailCorp = dll.GetMailTemplate();
                                switch (Etape.Field<string>("Action"))
                                {
                                    case "Envoyer pour signature":
                                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp de la société @RaisonSociale pour signature.<br><br>@Accepter pour le consulter. Vous pourrez le signer ou le refuser.<br><br>Lorsque tous les utilisateurs auront signé le document, vous recevrez un mail contenant le document signé en pièce-jointe.");
                                        break;
                                    case "Signer et envoyer":
                                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Veuillez trouver en pièce-jointe le document « @Fichier » signé et envoyé par @PrenomExp @NomExp de la société @RaisonSociale.<br><br>Nous vous invitons à le conserver.");
                                        break;
                                    case "Pour validation":
                                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp pour validation.<br><br>@Accepter pour le consulter. Vous pourrez le valider ou le rejeter.");
                                        break;
                                    case "Pour information":
                                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier », édité par @PrenomExp @NomExp vous a été envoyé pour information.");
                                        break;
                                }
                            }
                            else
                            {
                                MonScenario.MailCorp = System.IO.File.ReadAllText(Etape.Field<string>("MailCorp"));
                            }

                            if (!string.IsNullOrEmpty(MonScenario.MailCorp))
                            {
                                // @NomExp must be replaced before @Nom, since '@Nom' is a prefix
                                // of '@NomExp' and would otherwise turn it into the recipient's
                                // name followed by 'Exp'. @Accepter and @Fichier stay in the body.
                                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false));
                                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Nom", MonScenario.Destinataire.DestAdrsLine1);
                                if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false), "") == "")
                                {
                                    MonScenario.MailCorp = MonScenario.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
                                }
                                else
                                {
                                    MonScenario.MailCorp = MonScenario.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false));
                                }
                            }

                            // Defaults: the validation label is 'Cliquez ici' and the refusal
                            // label is 'refuser'. The file is attached only when EnvoiFichier is
                            // exactly 'true' in lowercase.
                            MonScenario.LibelleValidation = string.IsNullOrEmpty(Etape.Field<string>("LibelleValidation")) ? "Cliquez ici" : Etape.Field<string>("LibelleValidation");
                            MonScenario.LibelleRefus = string.IsNullOrEmpty(Etape.Field<string>("LibelleRefus")) ? "refuser" : Etape.Field<string>("LibelleRefus");
                            MonScenario.FichierJoint = (Etape.Field<string>("EnvoiFichier") == "true") ? "1 - Joint au mail" : "0 - Non";
                            MonScenario.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "", false);
                            // The order is the 1-based index among all steps, sender-signing steps
                            // included, unlike Position, which counts only fixed-contact steps.
                            MonScenario.Ordre = sCount + 1;
                        }

                        // Array.Resize copies into a new array one slot longer, and the step then
                        // goes into the new last slot.
                        System.Array.Resize(ref ScenarioContralia, sCount + 1);
                        ScenarioContralia.SetValue(MonScenario, sCount);
                    }
                }
                else
                {
                    // On a missing circuit or file the user sees an error box, and the method
                    // still returns the empty array.
                    System.Windows.Forms.MessageBox.Show("Erreur : Le circuit de signature sélectionné n'a pas été retrouvé !", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Erreur : Aucun fichier de scénario personnalisé n'est paramétré !", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return ScenarioContralia;
        }

        /// <summary>
        /// Builds a one-step circuit in which Dest, the same object the caller passed, is asked to
        /// sign the document, with the file attached to the mail. The signature type comes from the
        /// ribbon's identification combo box.
        /// </summary>
        public WinWSCourrier.ScenarioContralia[] SelectionneEnvoyerPourSignature(ref WinWSCourrier.DestinataireCourrier Dest, ref WinWSCourrier.Signature[] SignatureFournisseur)
        {
            WinWSCourrier.ScenarioContralia[] ScenarioContralia = new WinWSCourrier.ScenarioContralia[1];
            WinWSCourrier.ScenarioContralia MonScenario = new WinWSCourrier.ScenarioContralia();
            MonScenario.Destinataire = Dest;
            MonScenario.Designation = "Envoyer pour signature";
            MonScenario.FichierJoint = "1 - Joint au mail";
            MonScenario.LibelleRefus = "Refuser";
            MonScenario.LibelleValidation = "ici";
            // Fixed HTML body with placeholders. The sender, recipient and company placeholders
            // are filled below, while @Fichier and @Accepter are not.
            MonScenario.MailCorp = "<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns:m=\"http://schemas.microsoft.com/office/2004/12/omml\" xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\"><meta name=Generator content=\"Microsoft Word 15 (filtered medium)\"><style>@font-face\t{font-family:\"Cambria Math\";\tpanose-1:2 4 5 3 5 4 6 3 2 4;}@font-face\t{font-family:Calibri;\tpanose-1:2 15 5 2 2 2 4 3 2 4;}/* Style Definitions */p.MsoNormal, li.MsoNormal, div.MsoNormal\t{margin:0cm;\tmargin-bottom:.0001pt;\tfont-size:11.0pt;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}a:link, span.MsoHyperlink\t{mso-style-priority:99;\tcolor:#0563C1;\ttext-decoration:underline;}a:visited, span.MsoHyperlinkFollowed\t{mso-style-priority:99;\tcolor:#954F72;\ttext-decoration:underline;}span.EmailStyle17\t{mso-style-type:personal-compose;\tfont-family:\"Calibri\",sans-serif;\tcolor:windowtext;}.MsoChpDefault\t{mso-style-type:export-only;\tfont-family:\"Calibri\",sans-serif;\tmso-fareast-language:EN-US;}@page WordSection1\t{size:612.0pt 792.0pt;\tmargin:70.85pt 70.85pt 70.85pt 70.85pt;}div.WordSection1\t{page:WordSection1;}--></style><!--[if gte mso 9]><xml><o:shapedefaults v:ext=\"edit\" spidmax=\"1026\" /></xml><![endif]--><!--[if gte mso 9]><xml><o:shapelayout v:ext=\"edit\"><o:idmap v:ext=\"edit\" data=\"1\" /></o:shapelayout></xml><![endif]--></head><body lang=FR link=\"#0563C1\" vlink=\"#954F72\"><div class=WordSection1><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Bonjour @Nom @Prenom,<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 @PrenomExp @NomExp vous demande de consulter et de signer électroniquement le document « @Fichier», en cliquant @Accepter.<o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Lorsque tous les signataires auront signé le document, vous recevrez un mail contenant la copie de l'original signé en pièce jointe. Nous vous invitons à la conserver précieusement. <o:p></o:p></p><p class=MsoNormal><o:p>&nbsp;</o:p></p><p class=MsoNormal>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 <span style='color:#5B9BD5'>Cordialement,<o:p></o:p></span></p><p class=MsoNormal><span style='color:#5B9BD5'>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0 Services de signature numérique Zenrevio<o:p></o:p></span></p></div></body></html>";
            // Replacement order matters: @NomExp and @PrenomExp go first so that the later @Nom
            // and @Prenom passes can't match their prefixes. A null DestNom or DestPrenom makes
            // String.Replace delete the placeholder.
            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false));
            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Nom", Dest.DestNom);
            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Prenom", Dest.DestPrenom);
            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
            if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false), "") == "")
            {
                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false));
            }
            else
            {
                MonScenario.MailCorp = MonScenario.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "", false));
            }
            MonScenario.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "", false);
            MonScenario.MailSujet = "Envoi de courrier numerique pour signature";
            // Order and position are both 1 because this circuit has a single step.
            MonScenario.Ordre = 1;
            MonScenario.Position = 1;
            MonScenario.TypeSignature = GetTypeSignature(cboIdentification.Text);
            ScenarioContralia.SetValue(MonScenario, 0);
            return ScenarioContralia;
        }

        /// <summary>
        /// Builds the circuit chosen in the circuits combo box from the DataSet already loaded in
        /// the add-in, using its Circuits and Etapes tables. Each step goes to the validator named
        /// on the row and carries up to three reminders. An unknown circuit gives an empty array
        /// with no message, and a missing DataSet shows an error box.
        /// </summary>
        public WinWSCourrier.ScenarioContralia[] SelectionneCircuit()
        {
            WinWSCourrier.ScenarioContralia[] ScenarioContralia = new WinWSCourrier.ScenarioContralia[] { };

            if (Globals.ThisAddIn.xmlData != null)
            {
                DataTable DtCircuits = Globals.ThisAddIn.xmlData.Tables["Circuits"];
                DataTable DtEtapes = Globals.ThisAddIn.xmlData.Tables["Etapes"];
                var Circuits = DtCircuits.AsEnumerable().Where(e => e.Field<string>("NomCircuit") == cboCircuits.Text).FirstOrDefault();
                // A missing circuit or an empty guid skips the loop, so the result stays the empty
                // array.
                string CircuitId = Circuits == null ? null : Circuits.Field<string>("guid");
                if (string.IsNullOrEmpty(CircuitId) == false)
                {
                    // The sender appears as first name then name, e.g. 'P N', unlike the
                    // name-then-first-name order used for @Expediteur in the other methods.
                    string NomPreExp = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "", false) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "", false);
                    // Steps are ordered numerically by Numero, so '10' comes after '9'; int.Parse
                    // throws if a Numero is not an integer.
                    var Etapes = DtEtapes.AsEnumerable().Where(e => e.Field<string>("CircuitId") == CircuitId).OrderBy(e => int.Parse(e.Field<string>("Numero")));
                    // Pos is the 1-based step number, used both as Ordre and as the new length of
                    // the result array.
                    int Pos = 1;

                    foreach (DataRow Etape in Etapes)
                    {
                        WinWSCourrier.ScenarioContralia MonScenario = new WinWSCourrier.ScenarioContralia();
                        WinWSCourrier.Rappels[] MonRappel = new WinWSCourrier.Rappels[] { };
                        MonScenario.Designation = cboCircuits.Text;
                        MonScenario.NomExpediteur = NomPreExp;
                        MonScenario.MobileExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMobile, "", false);
                        var monvalid = new WinWSCourrier.DestinataireCourrier();
                        monvalid.DestNom = Etape.Field<string>("Validateur");
                        // The validator's whole name goes into DestNom, and the first name is a
                        // single space.
                        monvalid.DestPrenom = " ";
                        monvalid.DestEmail = Etape.Field<string>("MailValidateur");
                        monvalid.DestGSMNumber = Etape.Field<string>("MobileValidateur");
                        MonScenario.Destinataire = monvalid;
                        MonScenario.Ordre = Pos;
                        monvalid = null;
                        MonScenario.TypeSignature = Etape.Field<string>("Type");
                        MonScenario.MailCorp = dll.GetMailTemplate();
                        // A 'pour information' type, in any case, gets the information subject and
                        // body. Every other type gets the validation texts, which carry both
                        // @Accepter and @Refuser.
                        if (MonScenario.TypeSignature.ToLower() == "pour information")
                        {
                            MonScenario.MailSujet = @"Envoi pour information du document « @Fichier »";
                            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier », édité par @Expediteur vous a été envoyé pour information.");

                        }
                        else
                        {
                            MonScenario.MailSujet = @"Demande de validation du document « @Fichier » pour envoi";
                            MonScenario.MailCorp = MonScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @Expediteur pour validation.<br><br>Merci de @Accepter ou @Refuser ce document.");
                        }

                        // Only @Nom and @Expediteur are filled here; @Fichier, @Accepter and
                        // @Refuser stay in the subject and body.
                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Nom", MonScenario.Destinataire.DestNom);
                        MonScenario.MailCorp = MonScenario.MailCorp.Replace("@Expediteur", NomPreExp);

                        MonScenario.LibelleRefus = "refuser";
                        MonScenario.LibelleValidation = "valider";
                        MonScenario.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "", false);
                        int ArrayCount = 0;                     
                        // The reminder media comes from the two alert flags: SMS only gives 'SMS',
                        // mail only 'Email', both 'ALL', and neither an empty string. The mail
                        // line overrides the SMS line, then the both-case replaces that.
                        MonScenario.MediaRappel = Etape.Field<string>("AlerteSMSValidateur").ToLower() == "true" ? "SMS" : "";
                        MonScenario.MediaRappel = Etape.Field<string>("AlerteMailValidateur").ToLower() == "true" ? "Email" : MonScenario.MediaRappel;
                        if (Etape.Field<string>("AlerteSMSValidateur").ToLower() == "true" && Etape.Field<string>("AlerteMailValidateur").ToLower() == "true")
                        {
                            MonScenario.MediaRappel = "ALL";
                        }

                        // A delay of exactly '0' means no validator reminder, and any other value
                        // is parsed as the delay, which must be an integer. Media names follow the
                        // rule above with a 'Validateur' suffix, e.g. both flags give
                        // 'ALLValidateur'.
                        if (Etape.Field<string>("DelaiRelanceValidateur").ToLower() != "0")
                        {
                            var MonRapp = new WinWSCourrier.Rappels();
                            MonRapp.DelaiRappel = int.Parse(Etape.Field<string>("DelaiRelanceValidateur"));
                            MonRapp.MediaRappel = Etape.Field<string>("AlerteSMSValidateur").ToLower() == "true" ? "SMSValidateur" : "";
                            MonRapp.MediaRappel = Etape.Field<string>("AlerteMailValidateur").ToLower() == "true" ? "MAILValidateur" : MonRapp.MediaRappel;
                            if (Etape.Field<string>("AlerteSMSValidateur").ToLower() == "true" && Etape.Field<string>("AlerteMailValidateur").ToLower() == "true")
                            {
                                MonRapp.MediaRappel = "ALLValidateur";
                            }
                            MonRapp.MailDestinataire = Etape.Field<string>("MailValidateur");
                            MonRapp.MobileDestinataire = Etape.Field<string>("MobileValidateur");
                            MonRapp.NomDestinataire = Etape.Field<string>("Validateur");
                            ArrayCount = MonRappel.Count();
                            Array.Resize(ref MonRappel, ArrayCount + 1);
                            MonRappel.SetValue(MonRapp, ArrayCount);
                        }

                        // The same rule applies to the substitute, with 'Suppleant' suffixes and
                        // the substitute's contacts. For example, delays '3', '0' and '7' for
                        // validator, substitute and last deadline give two reminders, in that
                        // order.
                        if (Etape.Field<string>("DelaiRelanceSuppleant").ToLower() != "0")
                        {
                            var MonRapp = new WinWSCourrier.Rappels();
                            MonRapp.DelaiRappel = int.Parse(Etape.Field<string>("DelaiRelanceSuppleant"));
                            MonRapp.MediaRappel = Etape.Field<string>("AlerteSMSSuppleant").ToLower() == "true" ? "SMSSuppleant" : "";
                            MonRapp.MediaRappel = Etape.Field<string>("AlerteMailSuppleant").ToLower() == "true" ? "MAILSuppleant" : MonRapp.MediaRappel;
                            if (Etape.Field<string>("AlerteSMSSuppleant").ToLower() == "true" && Etape.Field<string>("AlerteMailSuppleant").ToLower() == "true")
                            {
                                MonRapp.MediaRappel = "ALLSuppleant";
                            }
                            MonRapp.MailDestinataire = Etape.Field<string>("MailSuppleant");
                            MonRapp.MobileDestinataire = Etape.Field<string>("MobileSuppleant");
                            MonRapp.NomDestinataire = Etape.Field<string>("Suppleant");
                            ArrayCount = MonRappel.Count();
                            Array.Resize(ref MonRappel, ArrayCount + 1);
                            MonRappel.SetValue(MonRapp, ArrayCount);
                        }

                        // The last-deadline reminder goes to the sender's mail parameter, and its
                        // media is the raw ActionHorsDelais value.
                        if (Etape.Field<string>("DernierDelai").ToLower() != "0")
                        {
                            var MonRapp = new WinWSCourrier.Rappels();
                            MonRapp.DelaiRappel = int.Parse(Etape.Field<string>("DernierDelai"));
                            MonRapp.MediaRappel = Etape.Field<string>("ActionHorsDelais");
                            MonRapp.MailDestinataire = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "", false);
                            ArrayCount = MonRappel.Count();
                            Array.Resize(ref MonRappel, ArrayCount + 1);
                            MonRappel.SetValue(MonRapp, ArrayCount);
                        }

                        // The reminder array is empty when all three delays are '0'.
                        MonScenario.Rappels = MonRappel;
                        // Grows the result to Pos slots and stores the step at index Pos - 1, so
                        // the array stays dense and in step order.
                        Array.Resize(ref ScenarioContralia, Pos);
                        ScenarioContralia.SetValue(MonScenario, Pos - 1);
                        Pos++;
                    }
                }
            }
            else
            {
                // Without a loaded DataSet the user sees an error box, and the empty array is
                // returned.
                System.Windows.Forms.MessageBox.Show("Erreur : Aucun fichier de scénario personnalisé n'est paramétré !", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return ScenarioContralia;
        }

    }
}
