/*
 * Runs the add-in's startup and shutdown inside Word. At startup it reads the stored rights, then
 * loads the parameters of the three sending tabs into the ribbon's parameter objects and controls,
 * and then builds the validation-circuit list from an XML file. ActiveMenu is the entry point,
 * called with Tous at startup: it sets tab and group visibility, dispatches to
 * InitialiseParameters (through InitialiseParametres for Tous), then to InitialiseCircuitData and
 * then to the ribbon's option activation. InitialiseParameters fills the ribbon's shared
 * _RibbonParameters, ActiveTab and per-tab fields, so the tab loaded last becomes current.
 * StartWait and StopWait share myThread, and at shutdown a scheduled update is launched when the
 * Versions store asks for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZALLELOR.Helpers;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace LorveVio
{
    public partial class ThisAddIn
    {
        #region Variables

        /// <summary>
        /// Static, so it is read once, when the class is first used, before any instance exists.
        /// </summary>
        public static string _ParamPath = ZALLELOR.MOFDll.Parametres.GetParametrePath();
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(ThisAddIn));

        /// <summary>
        /// Starts as an empty array rather than null, so callers can read Length or loop before any
        /// file is added.
        /// </summary>
        public EsycomFile[] GlobalFiles = new EsycomFile[0];
        public List<string> ImportedFiles = new List<string>();

        /// <summary>
        /// Chaque onglet lit sa propre section sous "Word" ; ParamDllGlobal lit la racine "Word"
        /// commune à tous les onglets.
        /// </summary>
        public ZALLELOR.MOFDll.Parametres ParamDllGlobal = new ZALLELOR.MOFDll.Parametres("Word");
        /// <summary>
        /// Each store is paired with one tab: ActiveMenu and InitialiseParametres pass
        /// ParamDllCourrier, ParamDllDigiposte or ParamDllSignature to InitialiseParameters
        /// together with the matching ribbon parameter object.
        /// </summary>
        public ZALLELOR.MOFDll.Parametres ParamDllCourrier = new ZALLELOR.MOFDll.Parametres("Word" + @"\Courrier");
        public ZALLELOR.MOFDll.Parametres ParamDllDigiposte = new ZALLELOR.MOFDll.Parametres("Word" + @"\Digiposte");
        public ZALLELOR.MOFDll.Parametres ParamDllSignature = new ZALLELOR.MOFDll.Parametres("Word" + @"\Signature");

        /// <summary>
        /// Stays empty if the read in ThisAddIn_Startup throws, because the assignment is then
        /// skipped.
        /// </summary>
        public string Droits = "";

        // Lecture du fichier de circuits de texte
        public DataSet xmlData = new DataSet();

        /// <summary>
        /// Reset to false on every ActiveMenu call, whichever tab is being loaded.
        /// </summary>
        public bool MultiSIRET;

        /// <summary>
        /// Vrai pendant une préparation des envois (rien n'est envoyé) ; la fin de l'envoi le lit
        /// pour ouvrir le fichier de suivi.
        /// </summary>
        public bool PreparerEnvoi;

        /// <summary>
        /// Les modes Digiposte, tels que les liste cboModeEnvoiDigiposte.
        /// </summary>
        public string C_Bulletins = "Digiposte - Bulletins de paie";
        /// <summary>
        /// In the Digiposte case of InitialiseParameters, C_Bulletins is shown when
        /// DigipostePayList is true and C_Autres otherwise.
        /// </summary>
        public string C_Autres = "Digiposte - Autres";

        #endregion

        #region Startup

        /// <summary>
        /// Etat de la rubban
        /// </summary>
        public enum ParametersType
        {
            /// <summary>
            /// The member name also serves, through ToString, as the document property name that
            /// InitialiseParameters looks up, so renaming a member changes which saved model a
            /// document uses.
            /// </summary>
            Courriers = 0,
            Digiposte = 1,
            Signature = 2,
            SMS = 3,
            /// <summary>
            /// Tous is not a tab: ActiveMenu loads all three tabs for it, and the final switch in
            /// InitialiseParameters has no case for it or for SMS.
            /// </summary>
            Tous = 4
        }

        /// <summary>
        /// Shared by StartWait and StopWait. A second StartWait before StopWait replaces it, so
        /// StopWait then acts only on the latest thread.
        /// </summary>
        private Thread myThread;

        /// <summary>
        /// Au démarrage de Word : les droits de la dernière authentification (un changement de
        /// droits ne prend effet qu'au redémarrage de Word), les paramètres des trois onglets, les
        /// onglets et groupes que les services permettent, puis les modes d'envoi selon les droits.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // The steps run in order. If one throws, the later ones are skipped and the message is
            // shown and logged.
            try
            {
                // Read before ActiveMenu runs.
                Droits = ParamDllGlobal.GetParametre(ParamName.Droits);
                // Tous loads every tab and leaves the courier store as _ParamDllActif.
                ActiveMenu(ParametersType.Tous);
                Globals.Ribbons.BelveVikRubban.ActiveDroits(true);
                // La fenêtre de version annonce la nouvelle version relevée lors d'un envoi.
                using (DalleTro.DalleTro dll = new DalleTro.DalleTro()) dll.AffichePopupVersion("Word");
            }
            catch (Exception ex)
            {
                // Word keeps running after the message; the error is also logged with its stack.
                MessageBox.Show("L'erreur suivante s'est produite lors du chargement des paramètres : " + ex.Message);
                _log.Error("Erreur lors du chargement des paramètres!", ex);
            }
        }

        /// <summary>
        /// Fermeture : la mise à jour programmée (bouton "Mise à jour" ou fenêtre de version) se lance.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            // Both objects are disposed when the using blocks end. There is no try here, so an
            // exception from the read or the download leaves the handler.
            using (Parametres Versions = new Parametres("Versions"))
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                // Nothing is downloaded unless VersionMajProgrammee is true.
                if (Versions.GetBooleanParametre(ParamName.VersionMajProgrammee)) dll.TelechargeVersion("Word");
            }
        }

        /// <summary>
        /// Démarre une fenêtre d'attente
        /// </summary>
        /// <param name="libelle"> texte apparaissant sur la fenêtre d'attente </param>
        /// <returns> Retourne la fenêtre d'attente </returns>
        public dlgWait StartWait(string libelle = "")
        {
            // The form is created on the calling thread and handed to the new thread through its
            // StartWait method.
            dlgWait frm = new dlgWait();
            try
            {
                // An empty libelle keeps the window's own label.
                if (libelle != "")
                {
                    frm.Libelle = libelle;
                }
                myThread = new Thread(frm.StartWait);
                // Sous Mono, une fenêtre sur un second fil d'interface fait tomber le WinForms (X11) :
                // la fenêtre d'attente n'y est pas montrée.
                if (Type.GetType("Mono.Runtime") == null) myThread.Start();
            }
            catch (Exception)
            { }
            // The form is returned even when starting the thread failed, because the exception is
            // swallowed. This lets StopWait still be called with it. DoEvents lets the calling
            // thread process pending messages first.
            System.Windows.Forms.Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Ferme la fenêtre d'attente
        /// </summary>
        /// <param name="frm"> La fenêtre d'attente </param>
        public void StopWait(dlgWait frm)
        {
            try
            {
                // The form is told to stop, its thread is aborted, and then the form is disposed.
                // Any exception in these steps is swallowed and skips the steps after it.
                frm.StopWait();
                myThread.Abort();
                frm.Dispose();
            }
            catch (Exception)
            { }
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Initialiser l'affichage des paramètres de la rubban avec les paramètres du fichier Parametres.dll
        /// </summary>
        public void ActiveMenu(ParametersType _typeParam = ParametersType.Courriers)
        {
            // Gérer la visibilité des différents onglets
            bool ServiceZenrevio = ParamDllGlobal.GetBooleanParametre(ParamName.ServiceZenrevio);
            // The second tab and the two main groups follow the service flag read above. Each
            // option group needs both its tab's AfficheOption (true by default) and that flag.
            Globals.Ribbons.BelveVikRubban.tabDigiposte.Visible = ServiceZenrevio;
            Globals.Ribbons.BelveVikRubban.tabContralia.Visible = ParamDllGlobal.GetBooleanParametre(ParamName.ServiceContralia);
            Globals.Ribbons.BelveVikRubban.grpZenrevio.Visible = ServiceZenrevio;
            Globals.Ribbons.BelveVikRubban.grpOptionZenrevio.Visible = ParamDllCourrier.GetBooleanParametre(ParamName.AfficheOption, true) && ServiceZenrevio;
            Globals.Ribbons.BelveVikRubban.grpOptionDigiposte.Visible = ParamDllDigiposte.GetBooleanParametre(ParamName.AfficheOption, true) && ServiceZenrevio;
            // Hidden on every call. Only InitialiseCircuitData, run further down, can show it
            // again, which is why the circuit step comes after the rest.
            Globals.Ribbons.BelveVikRubban.grpCircuitValidation.Visible = false;

            clsFunction funct = new clsFunction();
            // The group label gets a suffix only when EnvironmentHelper.Current is RECETTE.
            Globals.Ribbons.BelveVikRubban.grpZenrevio.Label = EnvironmentHelper.Current == EnvironmentWs.RECETTE ? "Courrier Zenrevio (RECETTE)" : "Courrier Zenrevio";
            Globals.Ribbons.BelveVikRubban.grpVersion.Label = "Version actuelle V" + funct.GetProductVersion(); // Gestion de la version

            try
            {
                // Errors while loading a tab are only logged, so the circuit and option steps
                // below still run.
                switch (_typeParam)
                {
                    // Each single-tab case loads that tab and makes its store the active one in
                    // _ParamDllActif.
                    case ParametersType.Courriers:
                        InitialiseParameters(ParamDllCourrier, Globals.Ribbons.BelveVikRubban._RibbonParametersCourrier, ParametersType.Courriers);
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = ParamDllCourrier;
                        break;

                    case ParametersType.Digiposte:
                        InitialiseParameters(ParamDllDigiposte, Globals.Ribbons.BelveVikRubban._RibbonParametersDigiposte, ParametersType.Digiposte);
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = ParamDllDigiposte;
                        break;

                    case ParametersType.Signature:
                        InitialiseParameters(ParamDllSignature, Globals.Ribbons.BelveVikRubban._RibbonParametersSignature, ParametersType.Signature);
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = ParamDllSignature;
                        break;

                    // Tous charge les trois onglets ; Courriers, chargé en dernier, devient l'onglet actif.
                    case ParametersType.Tous:
                        // InitialiseParametres loads the three tabs with the courier tab last.
                        InitialiseParametres();
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = ParamDllCourrier;
                        break;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Erreur lors de l'initialisation des paramètres.", ex);
            }

            // Ordre d'initialisation important (Traiter le circuit après le reste)
            if (ParamDllGlobal.GetParametre(ParamName.Options).Contains("Circuit") && ServiceZenrevio)
            {
                // Runs only when the global Options text contains "Circuit" and the service flag
                // is on. For example, Options "Circuit" with the flag off skips it.
                InitialiseCircuitData();
            }

            MultiSIRET = false;

            try
            {
                // Courriers and Tous activate the courier options and Digiposte activates its own.
                // Signature and SMS activate none.
                if (_typeParam == ParametersType.Courriers || _typeParam == ParametersType.Tous)
                {
                    Globals.Ribbons.BelveVikRubban.ActiveOption();
                }
                else if (_typeParam == ParametersType.Digiposte)
                {
                    Globals.Ribbons.BelveVikRubban.ActiveOptionDigiposte();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Erreur lors de l'activation du rubban", ex);
            }
        }

        /// <summary>
        /// Récupérer les paramètres depuis la base et changer le paramètre du fichier xml
        /// </summary>
        public void InitialiseCircuitData()
        {
            try
            {
                clsFunction funct = new clsFunction();

                // Mise à jour du nom du circuit
                if (funct.IsNull(ParamDllGlobal.GetParametre(ParamName.DossierCircuit), "Aucun") != "Aucun")
                {
                    // This block only runs when DossierCircuit holds something other than "Aucun".
                    // Otherwise the group stays as ActiveMenu left it, hidden. btnGerer follows
                    // IsAdmin.
                    Globals.Ribbons.BelveVikRubban.btnGerer.Visible = ParamDllGlobal.GetBooleanParametre(ParamName.IsAdmin);
                    bool CircuitExistant = false;

                    // The list is rebuilt from scratch with "Aucun" first, so it keeps that entry
                    // even when the file is missing or empty.
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Clear();
                    var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    item.Label = "Aucun";
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Add(item);

                    // Clears the rows from a previous call so that ReadXml does not add to them.
                    xmlData.Clear();
                    //Lecture base
                    string FichierCircuits = Path.Combine(ParamDllGlobal.GetParametre(ParamName.DossierCircuit), "Modeles", "circuits.xml");
                    // The path is DossierCircuit\Modeles\circuits.xml. A missing file leaves only
                    // "Aucun" and CircuitExistant false.
                    if (File.Exists(FichierCircuits))
                    {
                        xmlData.ReadXml(FichierCircuits);
                        // Only a table named "Circuits" is used. Each of its rows adds the text of
                        // its second column, ItemArray[1], as an item label.
                        DataTable MonXml = xmlData.Tables["Circuits"];
                        if (MonXml != null)
                        {
                            foreach (DataRow lignext in MonXml.Rows)
                            {
                                item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                                item.Label = lignext.ItemArray[1].ToString();
                                Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Add(item);
                                CircuitExistant = true;
                            }
                        }
                    }
                    // The selection comes from the document's Circuit property first, then from
                    // the global Circuit parameter, and finally falls back to "Aucun".
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Text = funct.IsNull(funct.ReadDocumentProperty(ParamName.Circuit), ParamDllGlobal.GetParametre(ParamName.Circuit, "Aucun"));
                    // For example, with no circuit rows and IsAdmin true, the group is visible
                    // with only btnGerer shown, while the selector and the follow and validate
                    // buttons stay hidden.
                    Globals.Ribbons.BelveVikRubban.grpCircuitValidation.Visible = CircuitExistant || ParamDllGlobal.GetBooleanParametre(ParamName.IsAdmin);
                    Globals.Ribbons.BelveVikRubban.lblSelectionner.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.btnSuivre.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.btnValider.Visible = CircuitExistant;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and logged. The ribbon keeps whatever state it had reached
                // when the exception occurred.
                MessageBox.Show("Erreur lors du chargement des circuits de validation : " + ex.Message
                                + Environment.NewLine + @"Veuillez contact le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel).", @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _log.Error("Erreur lors du chargement des circuits de validation!", ex);
            }
        }

        /// <summary>
        /// Alimenter tous les paramètres à partir du fichier "Parametres.dll"
        /// </summary>
        public void InitialiseParametres()
        {
            // Each call overwrites _RibbonParameters, ActiveTab and PreviousActiveTab, so loading
            // the courier tab last leaves it current.
            InitialiseParameters(ParamDllDigiposte, Globals.Ribbons.BelveVikRubban._RibbonParametersDigiposte, ParametersType.Digiposte);
            InitialiseParameters(ParamDllSignature, Globals.Ribbons.BelveVikRubban._RibbonParametersSignature, ParametersType.Signature);
            InitialiseParameters(ParamDllCourrier, Globals.Ribbons.BelveVikRubban._RibbonParametersCourrier, ParametersType.Courriers);
        }

        /// <summary>
        /// Alimenter tous les paramètres à partir du fichier "Parametres.dll" pour un onglet donnée.
        /// Un modèle enregistré dans le document (propriété nommée comme l'onglet) remplace les
        /// paramètres.
        /// </summary>
        public void InitialiseParameters(ZALLELOR.MOFDll.Parametres _FichierParam, ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParam, ParametersType _TypeParam)
        {
            clsFunction funct = new clsFunction();
            try
            {
                // The property is named after the tab, e.g. "Courriers". A non-empty value is used
                // as a file path whose JSON text is deserialized into a new object that replaces
                // the one passed in, and none of the store reads below happen.
                if (!string.IsNullOrEmpty(funct.ReadDocumentProperty(_TypeParam.ToString())))
                {
                    _RibbonParam = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLELOR.ClassLibrary.RibbonParamsMOF>(System.IO.File.ReadAllText(funct.ReadDocumentProperty(_TypeParam.ToString())));
                }
                else
                {
                    // Otherwise each field is read from the tab's store. IsNull, FormatNumber and
                    // the second argument of GetParametre supply fallback values such as "", "0",
                    // "Aucun" or "ADRESSE".
                    _RibbonParam.SendMode = ZALLELOR.MOFDll.Outils.GetSendingModeWithDescendingCompatibility(funct.IsNull(_FichierParam.GetParametre(ParamName.TypeCourrier), ""));
                    _RibbonParam.EnveloppeType = funct.IsNull(_FichierParam.GetParametre(ParamName.TypeEnveloppe), "");
                    _RibbonParam.NomEnvoi = funct.IsNull(_FichierParam.GetParametre(ParamName.NomEnvoi), "");
                    _RibbonParam.Color = _FichierParam.GetBooleanParametre(ParamName.ImpCouleur);
                    _RibbonParam.RectoVerso = _FichierParam.GetBooleanParametre(ParamName.ImpRectoVerso);
                    _RibbonParam.FlyLeaf = _FichierParam.GetBooleanParametre(ParamName.UseFlyLeaf);
                    _RibbonParam.EnveloppeRetourCode = funct.IsNull(_FichierParam.GetParametre(ParamName.EnveloppeRetour), "");
                    // Derived rather than stored: true only when a return-envelope code was read,
                    // so "" gives false.
                    _RibbonParam.UseEnveloppeRetour = !string.IsNullOrEmpty(_RibbonParam.EnveloppeRetourCode);
                    _RibbonParam.PdfAdressZoneTop = funct.FormatNumber(_FichierParam.GetParametre(ParamName.PdfMarginTop), "38");
                    _RibbonParam.PdfAdressZoneLeft = funct.FormatNumber(_FichierParam.GetParametre(ParamName.PdfMarginLeft), "104");
                    _RibbonParam.PdfAdressZoneWidth = funct.FormatNumber(_FichierParam.GetParametre(ParamName.PdfMarginWidth), "106");
                    _RibbonParam.PdfAdressZoneHeight = funct.FormatNumber(_FichierParam.GetParametre(ParamName.PdfMarginHeight), "45");

                    // Ajout de cette partie de code pour éviter d'anciennes valeurs non compatible : Suppression de IUM
                    if (_FichierParam.GetParametre(ParamName.Methode) == "IUM")
                    {
                        // An old "IUM" value is rewritten in the store to the advanced method code
                        // from Settings, so the read just below returns that code.
                        _FichierParam.SetParametre(ParamName.Methode, Properties.Settings.Default.SeachAdvancedMethod);
                    }
                    // When no method is stored, the simple method code from Settings is used.
                    _RibbonParam.Methode = _FichierParam.GetParametre(ParamName.Methode, Properties.Settings.Default.SearchSimpleMethod);

                    // Valeurs par défaut des conditions : Remettre comme au début de la session
                    _RibbonParam.NewDocumentCode = _FichierParam.GetParametre(ParamName.CodeNewDocument);
                    _RibbonParam.NewDocumentCodeWidth = _FichierParam.GetParametre(ParamName.LngNewDocument, "0");
                    _RibbonParam.RegroupementCode = _FichierParam.GetParametre(ParamName.CodeRegroupement);
                    _RibbonParam.RegroupementCodeWidth = _FichierParam.GetParametre(ParamName.LngRefGroupe);
                    _RibbonParam.InternalReference = _FichierParam.GetParametre(ParamName.CodeRefInterne);
                    _RibbonParam.InternalReferenceWidth = _FichierParam.GetParametre(ParamName.LngRefInterne, "0");

                    // Paramètrage spécifique pour la gestion des fonds de page
                    _RibbonParam.BackgroundPage = _FichierParam.GetParametre(ParamName.FondDePage, "Aucun");
                    _RibbonParam.BackgroundPageOnlyInFirstPage = _FichierParam.GetBooleanParametre(ParamName.FondDePageOu);

                    // Paramètrage spécifique pour la gestion des pages à insérer
                    _RibbonParam.PageToInsert = new EsycomFile();
                    // PageToInsert starts as an empty file. It is filled, and PageToInsertWhere is
                    // set, only when the stored name is not "Aucun" and that file exists.
                    _RibbonParam.PageToInsert.FileName = "";
                    _RibbonParam.PageToInsert.FileData = null;
                    _RibbonParam.PageToInsertFullName = "";
                    string fileName = _FichierParam.GetParametre(ParamName.PageToInsert, "Aucun");
                    if (fileName != "Aucun" && File.Exists(fileName))
                    {
                        _RibbonParam.PageToInsert.FileData = funct.FileToByteArray(fileName);
                        _RibbonParam.PageToInsert.FileName = Path.GetFileName(fileName);
                        _RibbonParam.PageToInsertFullName = fileName;
                        _RibbonParam.PageToInsertWhere = _FichierParam.GetParametre(ParamName.InsertOu);
                    }

                    _RibbonParam.GestionPND = _FichierParam.GetBooleanParametre(ParamName.GestionPND);
                    _RibbonParam.PrintCustomerRef = _FichierParam.GetBooleanParametre(ParamName.PrintCustomerRef);
                    _RibbonParam.ElectronicPND = _FichierParam.GetBooleanParametre(ParamName.ElectronicPND);
                    _RibbonParam.EmailNotification = _FichierParam.GetParametre(ParamName.NotificationMail);
                    _RibbonParam.EmailCode = _FichierParam.GetParametre(ParamName.CodeEmail);
                    _RibbonParam.StandardArchivage = _FichierParam.GetParametre(ParamName.ArchivageStandard, "Aucun");
                    _RibbonParam.ElectronicAR = _FichierParam.GetBooleanParametre(ParamName.GestionARElectronique);
                    _RibbonParam.DigiposteArchivage = _FichierParam.GetParametre(ParamName.ArchivageDigiposte, "50 ans");
                    _RibbonParam.DigipostePayList = _FichierParam.GetBooleanParametre(ParamName.DigiposteBulletin);
                    _RibbonParam.DigiposteOther = _FichierParam.GetBooleanParametre(ParamName.DigiposteAutre);
                    _RibbonParam.SIRETCode = _FichierParam.GetParametre(ParamName.SIRETCode);
                    _RibbonParam.SIRETWidth = _FichierParam.GetParametre(ParamName.SIRETWidth);
                    _RibbonParam.SignAction = _FichierParam.GetParametre(ParamName.Action);
                    _RibbonParam.SignAuthentification = _FichierParam.GetParametre(ParamName.ModeIdentification);
                    _RibbonParam.NomDestinataire = _FichierParam.GetParametre(ParamName.CodeNomDestinataire);
                    _RibbonParam.Mobile = _FichierParam.GetParametre(ParamName.CodeMobile);
                    _RibbonParam.MobileWitdh = _FichierParam.GetParametre(ParamName.LngMobile, "0");

                    // Format Mof
                    _RibbonParam.BreakingType = _FichierParam.GetParametre(ParamName.RuptureType, "ADRESSE");
                    _RibbonParam.LngChangedValue = _FichierParam.GetParametre(ParamName.RuptureLngChgmtValeur, "0");
                    _RibbonParam.SearchTerm = _FichierParam.GetParametre(ParamName.RuptureTermeCherche, "");
                    _RibbonParam.NbPages = _FichierParam.GetParametre(ParamName.RuptureNbPages, "1");
                    // These three prefer a value saved in the document's properties over the tab's
                    // store, so one document can keep its own breaking settings.
                    _RibbonParam.SearchValue = funct.IsNull(funct.ReadDocumentProperty(ParamName.RuptureValeurChercheeChgmtValeur), _FichierParam.GetParametre(ParamName.RuptureValeurChercheeChgmtValeur));
                    _RibbonParam.AreaTerm = funct.IsNull(funct.ReadDocumentProperty(ParamName.RuptureZoneTerme), _FichierParam.GetParametre(ParamName.RuptureZoneTerme));
                    _RibbonParam.BreakingCriteria = funct.IsNull(funct.ReadDocumentProperty(ParamName.RuptureCritere), _FichierParam.GetParametre(ParamName.RuptureCritere));
                }

                // RibbonParameters stocke tous les paramètres en cours
                Globals.Ribbons.BelveVikRubban._RibbonParameters = _RibbonParam;
                // Set for every tab, including a deserialized model. Whichever call runs last
                // decides the current tab.
                Globals.Ribbons.BelveVikRubban.ActiveTab = _TypeParam;
                Globals.Ribbons.BelveVikRubban.PreviousActiveTab = _TypeParam;

                // Copies the object into the tab's own field and its controls. SMS and Tous have
                // no case, so they only set the shared fields above.
                switch (_TypeParam)
                {
                    case ParametersType.Courriers:
                        // Seule cette variable stockera les paramètres Courrier
                        Globals.Ribbons.BelveVikRubban._RibbonParametersCourrier = _RibbonParam;
                        // Assigne la valeur en cours à l'interface
                        Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text = _RibbonParam.SendMode;
                        Globals.Ribbons.BelveVikRubban.cboTypeEnveloppe.Text = _RibbonParam.EnveloppeType;
                        Globals.Ribbons.BelveVikRubban.chkCouleur.Checked = _RibbonParam.Color;
                        Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = _RibbonParam.RectoVerso;
                        Globals.Ribbons.BelveVikRubban.chkFlyLeaf.Checked = _RibbonParam.FlyLeaf;
                        // Les fonds de page du dossier de l'onglet
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = _FichierParam;
                        // The background-page combo is filled from the tab's DossierFondDePage
                        // folder before its Text is set to the loaded value.
                        funct.ChargeComboRibbon(_FichierParam.GetParametre(ParamName.DossierFondDePage), Globals.Ribbons.BelveVikRubban.cboFondDePage);
                        Globals.Ribbons.BelveVikRubban.cboFondDePage.Text = _RibbonParam.BackgroundPage;
                        Globals.Ribbons.BelveVikRubban.chkFondPageOu.Checked = _RibbonParam.BackgroundPageOnlyInFirstPage;
                        break;

                    case ParametersType.Digiposte:
                        Globals.Ribbons.BelveVikRubban._RibbonParametersDigiposte = _RibbonParam;
                        Globals.Ribbons.BelveVikRubban.cboModeEnvoiDigiposte.Text = _RibbonParam.DigipostePayList ? C_Bulletins : C_Autres;
                        Globals.Ribbons.BelveVikRubban.cboTypeEnveloppeDigiposte.Text = _RibbonParam.EnveloppeType;
                        Globals.Ribbons.BelveVikRubban.chkCouleurDigiposte.Checked = _RibbonParam.Color;
                        Globals.Ribbons.BelveVikRubban.chkRectoVersoDigiposte.Checked = _RibbonParam.RectoVerso;
                        Globals.Ribbons.BelveVikRubban.chkFlyleafDigiposte.Checked = _RibbonParam.FlyLeaf;
                        // Setting _ParamDllActif here means that after InitialiseParametres it
                        // points to the courier store, which ActiveMenu then sets again.
                        Globals.Ribbons.BelveVikRubban._ParamDllActif = _FichierParam;
                        funct.ChargeComboRibbon(_FichierParam.GetParametre(ParamName.DossierFondDePage), Globals.Ribbons.BelveVikRubban.cboFondDePageDigiposte);
                        Globals.Ribbons.BelveVikRubban.cboFondDePageDigiposte.Text = _RibbonParam.BackgroundPage;
                        Globals.Ribbons.BelveVikRubban.chkFondPageOuDigiposte.Checked = _RibbonParam.BackgroundPageOnlyInFirstPage;
                        break;

                    case ParametersType.Signature:
                        // The Signature tab only updates its action and identification controls.
                        Globals.Ribbons.BelveVikRubban._RibbonParametersSignature = _RibbonParam;
                        Globals.Ribbons.BelveVikRubban.cboAction.Text = _RibbonParam.SignAction;
                        Globals.Ribbons.BelveVikRubban.cboIdentification.Text = _RibbonParam.SignAuthentification;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the tab name but not shown. A failure part-way leaves
                // the fields and controls set before it in place.
                _log.Error("Erreur lors de l'initialisation des paramètres : " + _TypeParam.ToString(), ex);
            }
        }
        #endregion

        #region "Code Automatique de démarrage Word"

        /// <summary>
        /// FinishInitialization calls this before OnStartup, so both handlers are attached before
        /// Startup is raised.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
