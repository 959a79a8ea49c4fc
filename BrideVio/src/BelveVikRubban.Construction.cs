/*
 * Ribbon logic for an Excel add-in. SelectionneCircuit turns the circuit picked in cboCircuits
 * into an ordered array of ScenarioContralia steps. It reads the Circuits and Etapes tables of
 * Globals.ThisAddIn.xmlData and fills each step's recipient, mail text and reminders.
 * btnCreerModele_Click saves the workbook as a model. It first calls InitialiseRibbonParameters,
 * then writes the parameter object matching ActiveTab to a JSON ".mof" file and stores that path
 * in a document property. It then saves the workbook and finally calls
 * RefreshActiveTabRibbonParameters. The remaining handlers schedule an add-in update or forward
 * Digiposte events.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using LogManager = log4net.LogManager;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Each of these text fields starts as "A" and is plain instance state of the ribbon,
        /// shared by its methods.
        /// </summary>
        string Resultat = "A";
        string Statut = "A";
        string LastErreur = "A";
        string RefCourrier = "A";
        public string NbPage = "A";
        string Fichier = "A";
        string Matricule = "A";
        string IdDigiposte = "A";
        string Affranchissement = "A";
        string Email = "A";

        /// <summary>
        /// The values "double" and "simple" are held in ordinary instance fields, not const, so
        /// they can be reassigned at run time.
        /// </summary>
        string C_DoubleFenetre = "double";
        string C_SimpleFenetre = "simple";
        public string NumLigne = "";
        public int NumLine;

        /// <summary>
        /// Tous is the starting tab. btnCreerModele_Click writes a ".mof" file only for Courriers,
        /// Digiposte or Signature, so with Tous it still saves the workbook but writes no parameter
        /// file.
        /// </summary>
        public ThisAddIn.ParametersType ActiveTab = ThisAddIn.ParametersType.Tous;
        public ThisAddIn.ParametersType PreviousActiveTab = ThisAddIn.ParametersType.Tous;
        dlgWait dlgWaitGlobal = null;
        /// <summary>
        /// These line counters start at zero for each ribbon instance.
        /// </summary>
        int NbLignesEnErreur = 0;
        int NbLignesEnvoyees = 0;
        int NbLignesTotal = 0;

        /// <summary>
        /// An authentication object is created with the ribbon, so co is never null at first.
        /// </summary>
        public ZALLELOR.WebServicesWrapper.ToolsService.Authentification co = new ZALLELOR.WebServicesWrapper.ToolsService.Authentification();
        public string CurrentUserName = "";

        public ParametresPdfAEnvoyer pdfs = new ParametresPdfAEnvoyer();

        /// <summary>
        /// dll supplies the mail template that SelectionneCircuit loads once per circuit step.
        /// </summary>
        public DalleTro.DalleTro dll = new DalleTro.DalleTro();
        clsFunction Utils = new clsFunction();

        /// <summary>
        /// These arrays start empty rather than null, so Length is 0 until they are filled.
        /// </summary>
        public string[] Signatures = new string[0];
        ZALLELOR.WebServicesWrapper.ToolsService.Signature[] ListeSignatures = new ZALLELOR.WebServicesWrapper.ToolsService.Signature[0];

        public string[] CarnetAdresse = new string[0];

        /// <summary>
        /// The break type defaults to "CHGMT_VALEUR", and its length is kept as the string "0", not
        /// a number.
        /// </summary>
        public string TypeRupture = "CHGMT_VALEUR";
        public string LngChgmtValeur = "0";
        public string TermeCherche = "";
        public string NbPages = "";
        public string ValeurCherchee = "";
        public string ZoneTerme = "";
        public string CritereRupture = "";
        string ArchivageDigiposte = "";
        string ArchivageEntrepriseDigiposte = "";


        /// <summary>
        /// There is one parameter set per tab plus a general one. btnCreerModele_Click serializes
        /// only the set that matches ActiveTab.
        /// </summary>
        public RibbonParamsMOF _RibbonParameters = new RibbonParamsMOF();
        public RibbonParamsMOF _RibbonParametersCourrier = new RibbonParamsMOF();
        public RibbonParamsMOF _RibbonParametersDigiposte = new RibbonParamsMOF();
        public RibbonParamsMOF _RibbonParametersSignature = new RibbonParamsMOF();

        /// <summary>
        /// These are the two Digiposte labels kept as private fields.
        /// </summary>
        private string C_DIGIPOSTE_BULLETIN = "Digiposte - Bulletins de paie";
        private string C_DIGIPOSTE_AUTRES = "Digiposte - Autres";

        /// <summary>
        /// The constructor passes the VSTO ribbon factory to the base class, and
        /// InitializeComponent then builds the ribbon controls.
        /// </summary>
        public BelveVikRubban() : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// components is disposed only on an explicit dispose and only when it exists; the base
        /// class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Get Selected circuit of Contralia
        public ScenarioContralia[] SelectionneCircuit()
        {
            // This array stays empty, and is returned as is, when there is no XML data, no circuit
            // matches the combo text, the guid is empty, or the circuit has no steps.
            ScenarioContralia[] InfoCircuit = new ScenarioContralia[] { };
            if (Globals.ThisAddIn.xmlData != null)
            {
                System.Data.DataTable Directions = Globals.ThisAddIn.xmlData.Tables["Circuits"];
                System.Data.DataTable Services = Globals.ThisAddIn.xmlData.Tables["Etapes"];

                // The circuit name is compared exactly with cboCircuits.Text. With duplicate names
                // only the first row counts.
                DataRow selectedCircuit = Directions.AsEnumerable().Where(e => e.Field<string>("NomCircuit") == cboCircuits.Text).FirstOrDefault();

                string CircuitId = selectedCircuit != null ? selectedCircuit.Field<string>("guid") : null;
                if (!String.IsNullOrEmpty(CircuitId))
                {
                    // The sender is built as first name + " " + last name. If both are empty the
                    // result is " ", which is whitespace, so the check below falls back to the
                    // company name.
                    string expediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom, "") + " " +
                                        Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom, "");

                    if (string.IsNullOrWhiteSpace(expediteur))
                    {
                        expediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete, "");
                    }

                    // Steps are sorted by Numero parsed as an integer, so "2" comes before "10".
                    // Sorting as text would put "10" first. A non-numeric Numero makes Int32.Parse
                    // throw.
                    var steps = Services.AsEnumerable().Where(e => e.Field<string>("CircuitId") == CircuitId).OrderBy(e => Int32.Parse(e.Field<string>("Numero")));
                    // iOrdre is both the 1-based Ordre given to the step and the array length
                    // after that step is added.
                    int iOrdre = 1;
                    foreach (DataRow r in steps)
                    {
                        var tmpScenario = new ScenarioContralia();
                        // Destinataire
                        ZALLELOR.WebServicesWrapper.ToolsService.Rappels[] tmpDesRappel = new ZALLELOR.WebServicesWrapper.ToolsService.Rappels[] { };

                        tmpScenario.Designation = cboCircuits.Text;
                        tmpScenario.NomExpediteur = expediteur;
                        tmpScenario.MobileExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll
                            .ParamName.ExpMobile, "");

                        // The validator is put in DestNom. DestPrenom is a single space, not
                        // empty.
                        DestinataireCourrier des = new DestinataireCourrier()
                        {
                            DestNom = r.Field<string>("Validateur"),
                            DestPrenom = " ",
                            DestEmail = r.Field<string>("MailValidateur"),
                            DestGSMNumber = r.Field<string>("MobileValidateur"),
                        };

                        tmpScenario.Destinataire = des;
                        tmpScenario.Ordre = iOrdre;
                        // Setting des to null clears only the local variable;
                        // tmpScenario.Destinataire still holds the recipient.
                        des = null;
                        tmpScenario.TypeSignature = r.Field<string>("Type");
                        
                        // A fresh template is loaded for every step because @BODY and the other
                        // markers are replaced in place on this copy.
                        tmpScenario.MailCorp = dll.GetMailTemplate();

                        // The type is compared in lower case, so "Pour Information" also matches.
                        // Any other value gets the validation subject and body.
                        if (tmpScenario.TypeSignature.ToLower() == "pour information")
                        {
                            tmpScenario.MailSujet = "Envoi pour information du document « @Fichier »";
                            tmpScenario.MailCorp = tmpScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier », édité par @Expediteur vous a été envoyé pour information.");
                        }
                        else
                        {
                            tmpScenario.MailSujet = "Demande de validation du document @Fichier pour envoi";
                            tmpScenario.MailCorp = tmpScenario.MailCorp.Replace("@BODY", "Bonjour @Nom,<br><br>Le document « @Fichier » vous a été envoyé par @Expediteur pour validation.<br><br>Merci de @Accepter ou @Refuser ce document.");
                        }
                        // Only @Nom and @Expediteur are replaced here; @Fichier, @Accepter and
                        // @Refuser stay in the subject and body as written.
                        tmpScenario.MailCorp = tmpScenario.MailCorp.Replace("@Nom", tmpScenario.Destinataire.DestNom);
                        tmpScenario.MailCorp = tmpScenario.MailCorp.Replace("@Expediteur", expediteur);

                        tmpScenario.LibelleRefus = "refuser";
                        tmpScenario.LibelleValidation = "valider";
                        
                        tmpScenario.MailExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll
                            .ParamName.ExpMail, "");
                        int iRappel = 0;
                        
                        // Mail alerts override SMS, and both together give "ALL". For example, SMS
                        // "true" with mail "false" gives "SMS", while neither flag gives "".
                        tmpScenario.MediaRappel = r.Field<string>("AlerteSMSValidateur").ToLower() == "true" ? "SMS" : "";
                        tmpScenario.MediaRappel = r.Field<string>("AlerteMailValidateur").ToLower() == "true" ? "Email" : tmpScenario.MediaRappel;
                        
                        if (r.Field<string>("AlerteSMSValidateur").ToLower() == "true" && r.Field<string>("AlerteMailValidateur").ToLower() == "true")
                        {
                            tmpScenario.MediaRappel = "ALL";
                        }

                        // A delay of "0" means no reminder for the validator. Any other value must
                        // parse as an int, or int.Parse throws.
                        if (r.Field<string>("DelaiRelanceValidateur").ToLower() != "0")
                        {
                            var uneRappel = new ZALLELOR.WebServicesWrapper.ToolsService.Rappels()
                            {
                                DelaiRappel = int.Parse(r.Field<string>("DelaiRelanceValidateur")),
                                MediaRappel = r.Field<string>("AlerteSMSValidateur").ToLower() == "true" ? "SMSValidateur" : "",
                                MailDestinataire = r.Field<string>("MailValidateur"),
                                MobileDestinataire = r.Field<string>("MobileValidateur"),
                                NomDestinataire = r.Field<string>("Validateur")
                            };
                            // The same rule applies as for the step media, with a "Validateur"
                            // suffix. "MAILValidateur" wins over "SMSValidateur", and both give
                            // "ALLValidateur".
                            uneRappel.MediaRappel = r.Field<string>("AlerteMailValidateur").ToLower() == "true" ? "MAILValidateur" : uneRappel.MediaRappel;

                            if (r.Field<string>("AlerteSMSValidateur").ToLower() == "true" && r.Field<string>("AlerteMailValidateur").ToLower() == "true")
                            {
                                uneRappel.MediaRappel = "ALLValidateur";
                            }
                            
                            // This grow-by-one pattern appends the reminder: read the count,
                            // resize to count+1, then write at the old count. Validator,
                            // substitute and final-delay reminders end up in that order.
                            iRappel = tmpDesRappel.Count();
                            Array.Resize(ref tmpDesRappel, iRappel + 1);
                            tmpDesRappel.SetValue(uneRappel, iRappel);
                        }

                        // The substitute reminder follows the same rules as the validator's, using
                        // the Suppleant columns and suffix.
                        if (r.Field<string>("DelaiRelanceSuppleant").ToLower() != "0")
                        {
                            var uneRappel = new ZALLELOR.WebServicesWrapper.ToolsService.Rappels()
                            {
                                DelaiRappel = int.Parse(r.Field<string>("DelaiRelanceSuppleant")),
                                MediaRappel = r.Field<string>("AlerteSMSSuppleant").ToLower() == "true" ? "SMSSuppleant" : "",
                                MailDestinataire = r.Field<string>("MailSuppleant"),
                                MobileDestinataire = r.Field<string>("MobileSuppleant"),
                                NomDestinataire = r.Field<string>("Suppleant")
                            };
                            uneRappel.MediaRappel = r.Field<string>("AlerteMailSuppleant").ToLower() == "true" ? "MAILSuppleant" : uneRappel.MediaRappel;
                            
                            if (r.Field<string>("AlerteSMSSuppleant").ToLower() == "true" && r.Field<string>("AlerteMailSuppleant").ToLower() == "true")
                            {
                                uneRappel.MediaRappel = "ALLSuppleant";
                            }
                            
                            iRappel = tmpDesRappel.Count();
                            Array.Resize(ref tmpDesRappel, iRappel + 1);
                            tmpDesRappel.SetValue(uneRappel, iRappel);
                        }

                        // Dernier délai
                        if (r.Field<string>("DernierDelai").ToLower() != "0")
                        {
                            // The final-delay entry uses the ActionHorsDelais text as its media
                            // and targets the sender's own ExpMail address, not the step's
                            // recipient.
                            var uneRappel = new ZALLELOR.WebServicesWrapper.ToolsService.Rappels()
                            {
                                DelaiRappel = int.Parse(r.Field<string>("DernierDelai")),
                                MediaRappel = r.Field<string>("ActionHorsDelais"),
                                MailDestinataire = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMail, "")
                            };

                            iRappel = tmpDesRappel.Count();
                            Array.Resize(ref tmpDesRappel, iRappel + 1);
                            tmpDesRappel.SetValue(uneRappel, iRappel);
                        }

                        tmpScenario.Rappels = tmpDesRappel;

                        // The result array grows by one per step, and the scenario goes at index
                        // iOrdre-1. The first step fills index 0 with length 1.
                        Array.Resize(ref InfoCircuit, iOrdre);
                        InfoCircuit.SetValue(tmpScenario, iOrdre - 1);
                        iOrdre++;
                    }
                }
            }
            else
            {
                // This branch runs only when no XML data is loaded. The caller still gets the
                // empty array.
                MessageBox.Show("Erreur : Aucun fichier de scénario personnalisé n'est paramétré !",
                    "Contralia",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return InfoCircuit;
        }

        #region Evenement générique


        #region Quand le Ruban s'affiche
        private void btnCreerModele_Click(object sender, RibbonControlEventArgs e)
        {
            // Nothing happens unless the user confirms the save dialog.
            if (dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                // This runs with the same sender before any parameter object is serialized.
                InitialiseRibbonParameters(sender);
                // ".mof" is appended to the full chosen name. For example, "paie.xlsx" becomes
                // "paie.xlsx.mof", written next to the workbook.
                String parametersFile = dlgSaveFile.FileName + ".mof";
                switch (ActiveTab)
                {
                    case ThisAddIn.ParametersType.Courriers:
                        string jsonCourriers = JsonConvert.SerializeObject(_RibbonParametersCourrier);
                        File.WriteAllText(parametersFile, jsonCourriers);
                        // The document property is named after the tab, such as "Courriers", and
                        // holds the ".mof" path. The workbook itself therefore records which
                        // parameter file belongs to it.
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Courriers.ToString(), parametersFile);
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        string jsonDigiposte = JsonConvert.SerializeObject(_RibbonParametersDigiposte);
                        File.WriteAllText(parametersFile, jsonDigiposte);
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Digiposte.ToString(), parametersFile);
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        string jsonSignature = JsonConvert.SerializeObject(_RibbonParametersSignature);
                        File.WriteAllText(parametersFile, jsonSignature);
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Signature.ToString(), parametersFile);
                        break;
                }

                // The workbook is marked as changed before SaveAs writes it under the new name.
                Globals.ThisAddIn.Application.ActiveWorkbook.Saved = false;
                try
                {
                    // On failure, the ".mof" file and the document property written above stay in
                    // place; only the error message is shown.
                    Globals.ThisAddIn.Application.ActiveWorkbook.SaveAs(dlgSaveFile.FileName,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing);

                    MessageBox.Show("Le fichier " + Globals.ThisAddIn.Application.ActiveWorkbook.Name + " a été correctement enregistrer comme modèle.",
                        "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erreur lors de l'enregistrement du fichier " + Globals.ThisAddIn.Application.ActiveWorkbook.Name + " comme modèle." + Environment.NewLine + ex.Message,
                        "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The refresh runs whether SaveAs succeeded or failed.
                RefreshActiveTabRibbonParameters(sender);
            }
        }


        private void btnMaj_Click(object sender, RibbonControlEventArgs e)
        {
            // Settings are read from the "Versions" section, and the using block disposes the
            // Parametres object when the handler ends.
            using (Parametres param = new Parametres("Versions", string.Empty))
            {
                // A non-empty VersionNew means a newer version is known. Otherwise the user is
                // told the version is current.
                if (!string.IsNullOrEmpty(param.GetParametre(ParamName.VersionNew, "")))
                {
                    bool versionProgrammee = param.GetBooleanParametre(ParamName.VersionMajProgrammee, false);
                    bool isInstallTSE = param.GetBooleanParametre(ParamName.IsInstallTSE, false);

                    // On a TSE install the user is only told to contact IT, and no setting or
                    // button changes.
                    if (isInstallTSE)
                    {
                        MessageBox.Show("Contactez votre service informatique pour faire la mise à jour.",
                        "Mise à jour Zenrevio Office",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The first click stores VersionMajProgrammee as "true", swaps the button
                        // icon and label, and hides btnAlerte. Later clicks see the flag and only
                        // repeat the warning.
                        if (!versionProgrammee)
                        {
                            MessageBox.Show("Rappel : la mise à jour se fera à la fermeture de Word et Excel." +
                                  Environment.NewLine + "Si vous souhaitez la faire dès maintenant, vous devez fermer Word et Excel.",
                                "Mise à jour Zenrevio Office",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            param.SetParametre(ParamName.VersionMajProgrammee, "true");
                            btnMaj.Image = BrideVio.Properties.Resources.ico_version_maj_programmee;
                            btnMaj.Label = "MAJ programmée à la fermeture de Word et Excel";
                            btnAlerte.Visible = false;
                        }
                        else
                        {
                            MessageBox.Show("La mise à jour est déjà programmée à la fermeture de Word et Excel." +
                                Environment.NewLine + "Si vous souhaitez la faire dès maintenant, vous devez fermer Word et Excel.",
                                "Mise à jour Zenrevio Office",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Votre version est déjà à jour.",
                    "Mise à jour Zenrevio Office",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                }
            }
        }

        #endregion

        #region Evenement Onglet DIGIPOSTE

        /// <summary>
        /// Every text change in the envelope type combo re-evaluates the Digiposte options.
        /// </summary>
        private void cboTypeEnveloppeDigiposte_TextChanged(object sender, RibbonControlEventArgs e)
        {
            ActiveOptionDigiposte();
        }

        #endregion

        #region Gestion Paramétre Digiposte

        /// <summary>
        /// The button opens the parameter screen for the Digiposte type.
        /// </summary>
        private void btnGlobalParametersDigiposte_Click(object sender, RibbonControlEventArgs e)
        {
            AfficheParametre(ThisAddIn.ParametersType.Digiposte);
        }



        #endregion

        #endregion
    }
}
