using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System.Data;
using DalleTro;
using ZALLELOR.MOFDll;
using task = System.Threading.Tasks;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Permet de rechercher les signatures décrites dans l'onglet "Signatures Visuelles" (Objets multimédias) de la feuille active.
        /// Les signatures trouvées sont stockées dans le tableau ListeSignatures
        /// </summary>
        private void RechercheSignatures()
        {
            // ListeSignatures is a shared field; it is emptied first so each call rebuilds the
            // list from scratch instead of appending to the previous result.
            Array.Resize(ref ListeSignatures, 0);

            //Récupérer les propriétés du document
            Microsoft.Office.Core.DocumentProperties props = (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;

            //Recherche sur la feuille ActiveSheet
            Excel.Shapes shapes = Globals.ThisAddIn.Application.ActiveSheet.Shapes;

            //Recherche sur le second onglet (cas des doc source XML + Xfdf)
            Excel.Worksheet ws = Utils.ChercheOnglet("Signatures Visuelles");
            // When a sheet named "Signatures Visuelles" exists, its shapes replace those of the
            // active sheet entirely; the active sheet is only searched when that sheet is absent.
            if (ws != null)
            {
                shapes = ws.Shapes;
            }

            // Excel measures Top from the top edge while the stored lly counts from the bottom, so
            // this fixed page height is used to flip the vertical axis.
            float PageHeight = 842;

            //Récupérer les paramètres Parafes et Sign
            int Prec = 0;
            int Posterieur = 0;
            // Prec counts organizationSignature shapes seen so far: the first one keeps that type
            // and every later one becomes tampon, so three such shapes give organizationSignature,
            // tampon, tampon.
            foreach (Excel.Shape oShape in shapes)
            {
                // Only shapes whose name contains "Sign" are taken, and the shape name is also the
                // key of the custom document property that describes it.
                if (oShape.Name.Contains("Sign"))
                {
                    //Créer un nouvel enregistrement de type 'Signature'
                    int i = ListeSignatures.Count();
                    Array.Resize(ref ListeSignatures, i + 1);
                    Signature signature = new Signature();

                    // The property value is split on ';': field 0 selects the signature type in
                    // the switch and field 1 becomes the page number.
                    string[] Param = Utils.ReadDocumentProperty(oShape.Name).Split(';');
                    switch (Param[0])
                    {
                        case "organizationSignature":
                            signature.TypeSignature = (Prec == 0 ? TypesSignature.organizationSignature : TypesSignature.tampon);
                            Prec++;
                            break;
                        case "signatorySignature":
                            // The position is the single character at index 5 of the shape name,
                            // that is its sixth character.
                            signature.Position = oShape.Name.Substring(5, 1);
                            signature.TypeSignature = TypesSignature.signatorySignaturePoint1;
                            Posterieur++;
                            break;
                        case "signatoryImage":
                            signature.Position = "1";
                            signature.TypeSignature = TypesSignature.signatoryImagePoint1;
                            break;
                        // Any other value in field 0, including an empty one, is treated as
                        // parafeEditor.
                        default:
                            signature.TypeSignature = TypesSignature.parafeEditor;
                            break;
                    }

                    // cy is the height used for the coordinates below; it is the shape height
                    // unless replaced for organization and tampon entries.
                    float cy = oShape.Height;
                    if (signature.TypeSignature == TypesSignature.organizationSignature || signature.TypeSignature == TypesSignature.tampon)
                    {
                        // When an ImageSignature parameter is configured, organization and tampon
                        // entries get a fixed height of 10 mm, about 28.35 points, and the shape's
                        // own height is kept as text in Position instead.
                        if (!String.IsNullOrEmpty(_ParamDllActif.GetParametre(ParamName.ImageSignature, "")))
                        {
                            cy = iTextSharp.text.Utilities.MillimetersToPoints(10f);
                            signature.Position = oShape.Height.ToString();
                        }
                    }

                    //Enregistrement des informations de signature trouvées
                    signature.Page = Param[1];
                    signature.llx = ((int)oShape.Left).ToString();
                    // Worked example: Top 100 and Height 50 give lly = 842 - 150 = 692 and ury =
                    // 50; with the 10 mm height the same shape gives 842 - 128.35, truncated to
                    // 713, and ury 28. urx holds the width rather than a right-hand coordinate,
                    // and every value is truncated to a whole number and stored as a string.
                    signature.lly = ((int)(PageHeight - (oShape.Top + cy))).ToString();
                    signature.urx = ((int)oShape.Width).ToString();
                    signature.ury = ((int)cy).ToString();
                    ListeSignatures.SetValue(signature, i);
                }
            }

            // Compléter automatiquement le tableau des signatures si :
            // - Aucune signature effectuée par le signataire (Type = 3 = 'Dans le doc au point 1 du fichier')
            // - Aucune signature effectuée par l'organisation (Type = 0 = Dans le doc à la position 0)
            if (ListeSignatures.Where(s => s.TypeSignature == TypesSignature.organizationSignature).Count() == 0)
            {
                // These fallbacks run after the scan so that a sheet without matching shapes still
                // yields one organization entry and one signatory entry, each with fixed default
                // coordinates on page 0; entries of other types satisfy neither check.
                int i = ListeSignatures.Count();
                Array.Resize(ref ListeSignatures, i + 1);
                Signature s = new Signature { TypeSignature = TypesSignature.organizationSignature, Page = "0", llx = "20", lly = "750", urx = "150", ury = "75", Position = "0" };
                ListeSignatures.SetValue(s, i);
            }
            // This check is independent of the organization one, so a scan that finds nothing ends
            // with exactly two entries.
            if (ListeSignatures.Where(s => s.TypeSignature == TypesSignature.signatorySignaturePoint1).Count() == 0)
            {
                int i = ListeSignatures.Count();
                Array.Resize(ref ListeSignatures, i + 1);
                Signature s = new Signature { TypeSignature = TypesSignature.signatorySignaturePoint1, Page = "0", llx = "245", lly = "750", urx = "150", ury = "75", Position = "1" };
                ListeSignatures.SetValue(s, i);
            }
        }

        /// <summary>
        /// Permet de récupérer un scénario personnalisé dans le classeur de scénarios paramétré.
        /// </summary>
        public string SelectionneScenarioPersoSAV()
        {
            //Permet de récupérer le nom des différents circuits de signature dans le cas de Contralia SAV.
            string ScenarioName = "";
            // Here the DossierScenario parameter is used as the path of a workbook file, whereas
            // the two other methods treat it as a folder and append \Modeles\CircuitsSignature.xml
            // to it.
            if (File.Exists(_ParamDllActif.GetParametre(ParamName.DossierScenario, "")))
            {
                string[] NomsCircuits = new string[0];

                // Créer une nouvelle instance d'Excel
                Excel.Application app = new Excel.Application();
                // The scenario workbook is opened in a separate Excel instance that is hidden and
                // has alerts turned off, not in the user's own session.
                app.Visible = false;
                app.DisplayAlerts = false;

                // Every sheet except "Aide" and "Modèle" counts as one scenario, and its sheet
                // name is the scenario name offered to the user.
                foreach (Excel.Worksheet ws in app.Workbooks.Open(_ParamDllActif.GetParametre(ParamName.DossierScenario, "")).Worksheets)
                {
                    if (ws.Name != "Aide" && ws.Name != "Modèle")
                    {
                        int i = NomsCircuits.Count();
                        Array.Resize(ref NomsCircuits, i + 1);
                        NomsCircuits.SetValue(ws.Name, i);
                    }
                }
                if (NomsCircuits.Count() > 0)
                {
                    //Créer une nouvelle fenetre de selection de scénario
                    dlgSelectScenario Select = new dlgSelectScenario();
                    ScenarioName = Select.SelectionnerScenario(NomsCircuits);
                }
                else
                {
                    // Errors are reported through the returned string rather than a message box,
                    // so a caller receives this error text in place of a scenario name.
                    ScenarioName = "Erreur : Aucun scénario personnalisé n'est paramétré !";
                }

                ((Excel._Workbook)app.ActiveWorkbook).Close();
                // Fermer Excel
                app.Parent.Quit();
                // The workbook is closed and the application quit first, then the COM reference is
                // released, set to null and a garbage collection forced, in that order.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(app);

                app = null;
                GC.Collect();
            }
            else
            {
                // The same text-based error reporting applies when the configured workbook path
                // does not exist.
                ScenarioName = "Erreur : Aucun fichier de scénario personnalisé n'est paramétré !";
            }
            return ScenarioName;
        }

        /// <summary>
        /// Permet de récupérer un scénario personnalisé dans le fichier "CircuitsSignature.xml".
        /// </summary>
        public string SelectionneScenarioPerso()
        {
            // An empty string is returned on both error paths, which show a message box instead of
            // returning text.
            string ScenarioName = "";
            DataSet ds = new DataSet();
            if (File.Exists(_ParamDllActif.GetParametre(ParamName.DossierScenario, "") + @"\Modeles\CircuitsSignature.xml"))
            {
                string[] NomsCircuits = new string[0];

                // A wait dialog is shown while the XML file is read; DoEvents lets the window
                // paint before the blocking read starts.
                dlgWait dlg = Globals.ThisAddIn.StartWait("Chargement des scénarios...");
                Application.DoEvents();

                ds.Clear();
                ds.ReadXml(_ParamDllActif.GetParametre(ParamName.DossierScenario, "") + @"\Modeles\CircuitsSignature.xml");
                // If the file has no "Circuits" table the name list stays empty and the error
                // branch below runs.
                DataTable Circuits = ds.Tables["Circuits"];
                if (Circuits != null)
                {
                    foreach (DataRow circuit in Circuits.Rows)
                    {
                        int i = NomsCircuits.Count();
                        Array.Resize(ref NomsCircuits, i + 1);
                        // The scenario name is taken from the second column of each row by
                        // position, not by column name.
                        NomsCircuits.SetValue(circuit.ItemArray[1].ToString(), i);
                    }
                }

                if (NomsCircuits.Count() > 0)
                {
                    //Créer une nouvelle fenetre de selection de scénario
                    dlgSelectScenario Select = new dlgSelectScenario();

                    // The wait dialog is closed before the selection dialog opens, and likewise
                    // before the error message in the other branch, so it does not stay open
                    // behind either modal window.
                    Globals.ThisAddIn.StopWait(dlg);
                    Application.DoEvents();

                    ScenarioName = Select.SelectionnerScenario(NomsCircuits);
                }
                else
                {
                    Globals.ThisAddIn.StopWait(dlg);
                    Application.DoEvents();
                    MessageBox.Show("Erreur : Aucun circuit de signature personnalisé n'est paramétré !", "Contralia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // A missing file shows this error and still returns the empty string.
                MessageBox.Show("Erreur : Aucun fichier de circuit de signature personnalisé n'est paramétré !", "Contralia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return ScenarioName;
        }

        /// <summary>
        /// Permet de récupérer les informations d'un scénario personnalisé à partir du fichier "CircuitsSignature.xml".
        /// </summary>
        public ScenarioContralia[] ExecuteScenarioPerso(ref DestinataireCourrier Dest, ref DestinataireCourrier Exped, ref Signature[] SignaturesPhysique, string ScenarioName, bool ModeSilencieux)
        {
            //Renvoie un tableau de scénarios
            ScenarioContralia[] ListeScenario = new ScenarioContralia[0];

            // The same XML file that SelectionneScenarioPerso lists is read again here, so the
            // name received must come from that file's circuits.
            if (File.Exists(_ParamDllActif.GetParametre(ParamName.DossierScenario, "") + @"\Modeles\CircuitsSignature.xml"))
            {
                DataSet ds = new DataSet();

                string[] NomsCircuits = new string[0];

                //Essayer de récupérer le bon tableau !
                ds.Clear();
                ds.ReadXml(_ParamDllActif.GetParametre(ParamName.DossierScenario, "") + @"\Modeles\CircuitsSignature.xml");
                var CircuitInfos = from c in ds.Tables["Circuits"].AsEnumerable()
                                   where c.Field<string>("NomCircuit") == ScenarioName
                                   select c;
                // Only the first circuit whose NomCircuit equals ScenarioName is used; later rows
                // with the same name are ignored.
                DataRow Circuits = CircuitInfos.FirstOrDefault();
                if (Circuits != null)
                {
                    //Récupérer les différents signataires
                    var SignatairesInfos = from e in ds.Tables["EtapesSignature"].AsEnumerable()
                                           where e.Field<string>("CircuitId") == Circuits.Field<string>("guid")
                                           select e;
                    // Steps are linked to the circuit by comparing their CircuitId with the
                    // circuit's guid column and are processed in the file's row order. ordre
                    // starts at 2 and advances only for steps with explicit contact details, so
                    // those steps get positions 2, 3, 4 in turn, while steps resolved from search
                    // zones all get position 1.
                    int ordre = 2; //Le premier signataire ne peut être que l'émetteur !
                    foreach (var row in SignatairesInfos)
                    {
                        //Identifier le prochain scenario de signature
                        int NextScenario = ListeScenario.Count();
                        //Créer le scénario de signature
                        ScenarioContralia sc = new ScenarioContralia();
                        Rappels[] Rappels = new Rappels[0];

                        //Info générales
                        sc.Designation = ScenarioName;

                        string action = row.Field<string>("Action");

                        // A "signer" step, matched case-insensitively, always targets the sender
                        // passed in Exped, with no attachment, an empty subject and body, and the
                        // sender mail from the global parameters; none of the recipient, subject
                        // or body handling below applies to it.
                        if (action.ToLower() == "signer")
                        {
                            //Action Signer, l'exp et le dest est toujours le même et public, faut forcer le scénario
                            sc.Destinataire = Exped;
                            sc.FichierJoint = "0 - Non";
                            sc.MailCorp = "";
                            sc.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "");
                            sc.MailSujet = "";
                            // Ordre is the 1-based index of the step among all steps built so far,
                            // so it runs 1, 2, 3 whatever the action; Position follows the
                            // separate ordre counter.
                            sc.Ordre = NextScenario + 1;
                            sc.TypeDestinataire = "Expéditeur";
                            sc.TypeSignature = "Par expéditeur";
                        }
                        else
                        {
                            //Type de destinataire
                            string type = row.Field<string>("Destinataire");
                            sc.TypeDestinataire = type;

                            //Type de la signature
                            if (row.Field<string>("Action").ToLower().StartsWith("pour"))
                            {
                                sc.TypeSignature = row.Field<string>("Action");
                            }
                            else if (row.Field<string>("Action").ToLower() == "signer et envoyer")
                            {
                                sc.TypeSignature = "Par expéditeur";
                            }
                            else
                            {
                                sc.TypeSignature = GetTypeSignature(row.Field<string>("Identification"));
                            }

                            //Forcer le face à face si il n'y a qu'un seul signataire et que on demande d'etre en face à face
                            if (NextScenario == 0)
                            {
                                if (row.Field<string>("Action").ToLower().Contains("face à face"))
                                {
                                    cboAction.Text = "Face à face";
                                    sc.Designation = "Face à face";
                                    sc.TypeSignature = "Manuscrite";
                                }
                            }

                            //Destinataire
                            if (type == "Définir par les zones de recherche")
                            {
                                // For this recipient type, the contact details are copied from
                                // Dest, the recipient found in the document, into a new object,
                                // and the step gets position 1.
                                sc.Position = 1;
                                sc.Destinataire = new DestinataireCourrier();
                                sc.Destinataire.DestAdrsLine1 = Dest.DestAdrsLine1;
                                sc.Destinataire.DestEmail = Dest.DestEmail;
                                sc.Destinataire.DestGSMNumber = Dest.DestGSMNumber;
                            }
                            else
                            {
                                string Nom = row.Field<string>("NomPrenom");
                                string Mail = row.Field<string>("Email");
                                string Mob = row.Field<string>("Mobile");
                                // When the name or the mail is missing from the file, the user is
                                // asked to enter them; in silent mode the Excel application is
                                // made visible while the dialog is open.
                                if (String.IsNullOrEmpty(Mail) || String.IsNullOrEmpty(Nom))
                                {
                                    if (ModeSilencieux)
                                    {
                                        Globals.ThisAddIn.Application.Visible = true;
                                    }
                                    //Il faut afficher la fenetre de dialogue
                                    dlgSaisieMailetMobile dlgMail = new dlgSaisieMailetMobile();
                                    dlgMail.lblCaptionDestinataire.Text = "Renseigner les coordonnées du destinataire de la ligne " + row.Field<string>("Numero") + " du scénario.";
                                    dlgMail.ShowDialog();

                                    // If the user leaves the mail or the name empty, the method
                                    // returns null at once and discards the steps built so far, so
                                    // callers must handle null as well as an empty array.
                                    if (!String.IsNullOrEmpty(dlgMail.txtMail.Text) && !String.IsNullOrEmpty(dlgMail.txtNomPrenom.Text))
                                    {
                                        //OK on a la bonne saisie
                                        Mail = dlgMail.txtMail.Text;
                                        Mob = dlgMail.txtMobile.Text;
                                        Nom = dlgMail.txtNomPrenom.Text;
                                    }
                                    else
                                    {
                                        //Le NomPrenom et le mail ne sont pas renseignés
                                        return null;
                                    }
                                    dlgMail = null;
                                }
                                // In silent mode the application is hidden again after every
                                // explicit recipient, whether or not the dialog was shown.
                                if (ModeSilencieux)
                                {
                                    Globals.ThisAddIn.Application.Visible = false;
                                }
                                DestinataireCourrier destscenar = new DestinataireCourrier();
                                destscenar.DestAdrsLine1 = Nom;
                                destscenar.DestEmail = Mail;
                                destscenar.DestGSMNumber = Mob;

                                // Dest is passed by reference, so when its mail or name is empty,
                                // or its phone is empty for an SMS signature, it is overwritten
                                // with this step's contact and the caller sees the change.
                                if (Utils.IsNull(Dest.DestEmail, "") == "" || Utils.IsNull(Dest.DestAdrsLine1, "") == "" || Utils.IsNull(Dest.DestGSMNumber, "") == "" & sc.TypeSignature.ToLower().Contains("sms"))
                                {
                                    Dest.DestAdrsLine1 = Nom;
                                    Dest.DestEmail = Mail;
                                    Dest.DestGSMNumber = Mob;
                                }

                                //Destinataire du scenario
                                sc.Destinataire = destscenar;

                                //Position du scenario
                                sc.Position = ordre;
                                ordre++;
                            }

                            //Sujet du mail
                            if (string.IsNullOrEmpty(row.Field<string>("MailSujet")))
                            {
                                //Controler que des sujets n'ont pas été saisi en base
                                switch (row.Field<string>("Action"))
                                {
                                    // With no subject in the file, a built-in subject is chosen by
                                    // exact, case-sensitive action text; any other action leaves
                                    // MailSujet unset, which also skips the substitutions below.
                                    case "Envoyer pour signature":
                                        sc.MailSujet = "Document « @Fichier » à signer électroniquement";
                                        break;
                                    case "Signer et envoyer":
                                        sc.MailSujet = "Le document signé « @Fichier » vous a été envoyé pour information";
                                        break;
                                    case "Pour validation":
                                        sc.MailSujet = "Demande de validation du document « @Fichier » pour envoi";
                                        break;
                                    case "Pour information":
                                        sc.MailSujet = "Envoi pour information du document « @Fichier » à envoyer";
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                sc.MailSujet = row.Field<string>("MailSujet");
                            }
                            if (!string.IsNullOrEmpty(sc.MailSujet))
                            {
                                // Subject placeholders are replaced from the global sender
                                // parameters; @Fichier is not replaced in this method and stays in
                                // the text.
                                sc.MailSujet = sc.MailSujet.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, ""));
                                sc.MailSujet = sc.MailSujet.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));
                                sc.MailSujet = sc.MailSujet.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "") + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));
                                sc.MailSujet = sc.MailSujet.Replace("@Destinataire", sc.Destinataire.DestAdrsLine1);
                                // @RaisonSociale falls back to the sender's last and first name
                                // when no company is configured, so ExpNom "X" and ExpPrenom "Y"
                                // give "X Y".
                                if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, ""), "") == "")
                                {
                                    sc.MailSujet = sc.MailSujet.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "") + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));
                                }
                                else
                                {
                                    sc.MailSujet = sc.MailSujet.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, ""));
                                }
                            }

                            //Corps du mail
                            if (string.IsNullOrEmpty(row.Field<string>("MailCorp")))
                            {
                                // With no body in the file, the mail template from dll is used and
                                // its @BODY marker is filled with a text chosen by action; for any
                                // other action the template is kept unchanged.
                                sc.MailCorp = dll.GetMailTemplate();
                                switch (row.Field<string>("Action"))
                                {
                                    case "Envoyer pour signature":
                                        sc.MailCorp = sc.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp de la société @RaisonSociale pour signature.<br><br>@Accepter pour le consulter. Vous pourrez le signer ou le refuser.<br><br>Lorsque tous les utilisateurs auront signé le document, vous recevrez un mail contenant le document signé en pièce-jointe.");
                                        break;
                                    case "Signer et envoyer":
                                        sc.MailCorp = sc.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Veuillez trouver en pièce-jointe le document « @Fichier » signé et envoyé par @PrenomExp @NomExp de la société @RaisonSociale.<br><br>Nous vous invitons à le conserver.");
                                        break;
                                    case "Pour validation":
                                        sc.MailCorp = sc.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @PrenomExp @NomExp pour validation.<br><br>@Accepter pour le consulter. Vous pourrez le valider ou le rejeter.");
                                        break;
                                    case "Pour information":
                                        sc.MailCorp = sc.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier », édité par @PrenomExp @NomExp vous a été envoyé pour information.");
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                //Usage d'un path qui pointe sur un fichier HTML qui contient le corps du mail
                                sc.MailCorp = File.ReadAllText(row.Field<string>("MailCorp"));
                            }
                            // A non-empty MailCorp value is read as the path of an HTML file
                            // holding the body. @NomExp must be replaced before @Nom: since @Nom
                            // is a prefix of @NomExp, the reverse order would turn "@NomExp" into
                            // the recipient's name followed by "Exp".
                            if (!string.IsNullOrEmpty(sc.MailCorp))
                            {
                                sc.MailCorp = sc.MailCorp.Replace("@NomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, ""));
                                sc.MailCorp = sc.MailCorp.Replace("@PrenomExp", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));

                                sc.MailCorp = sc.MailCorp.Replace("@Expediteur", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "") + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));
                                // The body uses @Nom for the recipient while the subject uses
                                // @Destinataire; @Accepter and @Fichier are not replaced here.
                                sc.MailCorp = sc.MailCorp.Replace("@Nom", sc.Destinataire.DestAdrsLine1);

                                if (Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, ""), "") == "")
                                {
                                    sc.MailCorp = sc.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "") + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""));
                                }
                                else
                                {
                                    sc.MailCorp = sc.MailCorp.Replace("@RaisonSociale", Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, ""));
                                }
                            }
                            // Missing labels default to "Cliquez ici" and "refuser"; the
                            // attachment flag is set only for the exact string "true", so "True"
                            // or "1" mean no attachment.
                            sc.LibelleValidation = String.IsNullOrEmpty(row.Field<string>("LibelleValidation")) ? "Cliquez ici" : row.Field<string>("LibelleValidation");
                            sc.LibelleRefus = String.IsNullOrEmpty(row.Field<string>("LibelleRefus")) ? "refuser" : row.Field<string>("LibelleRefus");
                            sc.FichierJoint = (row.Field<string>("EnvoiFichier") == "true" ? "1 - Joint au mail" : "0 - Non");
                            sc.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "");
                            sc.Ordre = NextScenario + 1;
                        }
                        //Enregistrer le type de signature
                        Array.Resize(ref ListeScenario, NextScenario + 1);
                        // Each step, including "signer" ones, is stored at index NextScenario, so
                        // the result keeps the row order of the file.
                        ListeScenario.SetValue(sc, NextScenario);
                    }
                }
                else
                {
                    // When the circuit is not found or the file is missing, a message box is shown
                    // and the still empty array is returned, unlike the null returned when the
                    // contact entry is abandoned.
                    MessageBox.Show("Erreur : Le circuit de signature sélectionné n'a pas été retrouvé !", "Contralia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Erreur : Aucun fichier de scénario personnalisé n'est paramétré !", "Contralia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return ListeScenario;
        }
    }
}
