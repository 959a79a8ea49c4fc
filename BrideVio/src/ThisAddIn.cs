/*
 * Loads the add-in's settings into the ribbon and keeps them in step with Excel.
 * ThisAddIn_Startup, wired by InternalStartup, hooks workbook events, reads the saved rights,
 * fills the three ribbon parameter objects through InitialiseParametres, then sets tab and group
 * visibility with ActiveMenu. InitialiseParameters builds one RibbonParamsMOF, either from a JSON
 * file named by a workbook document property or from a Parametres store. It publishes the object
 * on the ribbon and copies values into its controls. State is shared through
 * Globals.Ribbons.BelveVikRubban and the ParamDll fields, so the ribbon must exist first.
 * StartWait and StopWait bracket long work with a threaded wait window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using System.IO;
using ZALLELOR.MOFDll;
using ZALLELOR.Helpers;

namespace BrideVio
{
    public partial class ThisAddIn
    {
        #region Variables

        /// <summary>
        /// Evaluated once, when the type is first initialized, not per instance.
        /// </summary>
        public static string _ParamPath = ZALLELOR.MOFDll.Parametres.GetParametrePath();
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(ThisAddIn));

        /// <summary>
        /// Starts as an empty array rather than null, so loops over it work before any file is
        /// added.
        /// </summary>
        public ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[] GlobalFiles = new ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile[0];
        public List<string> ImportedFiles = new List<string>();

        /// <summary>
        /// Four Parametres stores are opened on the "Excel" key and its Courrier, Digiposte and
        /// Signature sub-keys. ParamDllGlobal holds the service-wide switches (services, options,
        /// rights, circuits, admin flag). The other three feed InitialiseParameters for the
        /// matching ParametersType.
        /// </summary>
        public ZALLELOR.MOFDll.Parametres ParamDllGlobal = new ZALLELOR.MOFDll.Parametres("Excel");
        public ZALLELOR.MOFDll.Parametres ParamDllCourrier = new ZALLELOR.MOFDll.Parametres("Excel" + @"\Courrier");
        public ZALLELOR.MOFDll.Parametres ParamDllDigiposte = new ZALLELOR.MOFDll.Parametres("Excel" + @"\Digiposte");
        public ZALLELOR.MOFDll.Parametres ParamDllSignature = new ZALLELOR.MOFDll.Parametres("Excel" + @"\Signature");

        /// <summary>
        /// contient la demère version du plugin encodée en 3 octets (ex: 032101 pour version 3.2.1) pour ex: la comparaison avec le webservice plugin
        /// </summary>
        public string LastPlugInVersion = "";
        public string CheminPlugInVersion = "";

        public string[] Logs = new string[0];
        /// <summary>
        /// Filled from the Droits parameter in ThisAddIn_Startup and empty until then.
        /// </summary>
        public string Droits = "";

        // Lecture du fichier de circuits de texte
        public DataSet xmlData = new DataSet();

        #endregion

        #region Startup

        public bool test;
        /// <summary>
        /// Reset to false each time ActiveMenu runs.
        /// </summary>
        public bool MultiSIRET;

        public ZALLELOR.WebServicesWrapper.LicenceService.Utilisateurs[] ListeUtilisateur;
        /// <summary>
        /// Etat de la rubban
        /// </summary>
        public enum ParametersType
        {
            /// <summary>
            /// Member names matter. InitialiseParameters uses _TypeParam.ToString(), e.g.
            /// "Courriers", as the name of the workbook document property that may point to a saved
            /// JSON parameter file, so renaming a member changes which property is read. SMS has no
            /// case in ActiveMenu or InitialiseParameters, and Tous is handled only by ActiveMenu,
            /// where it reloads all three sets.
            /// </summary>
            Courriers = 0,
            Digiposte = 1,
            Signature = 2,
            SMS = 3,
            Tous = 4
        }

        /// <summary>
        /// Holds only the most recent wait-window thread, and StopWait aborts whatever is stored
        /// here. Wait windows must not overlap: a second StartWait before StopWait replaces this
        /// reference.
        /// </summary>
        private Thread myThread;
        /// <summary>
        /// Evénement déclenché au démarrage d'un nouveau classeur
        /// </summary>
        /// <param name="Wb"></param>
        private void Application_WorkbookActivate(Excel.Workbook Wb)
        {
            // Runs on every workbook activation, so the ribbon's mail and Digiposte options are
            // refreshed for the workbook that just became active.
            Globals.Ribbons.BelveVikRubban.ActiveOption();
            Globals.Ribbons.BelveVikRubban.ActiveOptionDigiposte();
        }

        /// <summary>
        /// Evénement déclenché à l'ouverture d'un nouveau classeur
        /// </summary>
        /// <param name="Wb"></param>
        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            // A newly opened workbook may carry its own document properties pointing at saved
            // parameter files, so all three sets are reloaded. A failure is shown and logged but
            // not rethrown, so the event handler returns normally.
            try
            {
                InitialiseParametres();
            }
            catch (Exception ex)
            {
                MessageBox.Show("L'erreur suivante s'est produite lors du chargement des paramètres : " + ex.Message);
                _log.Error("Erreur lors du chargement des paramètres!", ex);
            }
        }

        /// <summary>
        /// Démarre une fenêtre d'attente
        /// </summary>
        /// <param name="libelle"> texte apparaissant sur la fenêtre d'attente </param>
        /// <returns> Retourne la fenêtre d'attente </returns>
        public dlgWait StartWait(string libelle = "")
        {
            // The form is created on the calling thread but shown by frm.StartWait on myThread.
            // The caller keeps the returned form and must hand it to StopWait.
            dlgWait frm = new dlgWait();

            try
            {
                // An empty libelle leaves the form's own default label in place.
                if (libelle != "")
                {
                    frm.Libelle = libelle;
                }

                // A failure creating or starting the thread is swallowed, so the caller still
                // receives the form even when no window appears.
                myThread = new Thread(frm.StartWait);
                // Under Mono a window on a second UI thread brings WinForms (X11) down: the wait
                // window is not shown there.
                if (Type.GetType("Mono.Runtime") == null) myThread.Start();
            }
            catch (Exception)
            { }

            // DoEvents lets the UI thread process pending messages, so Excel repaints before the
            // long work begins.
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
                // The form is asked to stop first, then its thread is aborted and the form
                // disposed. An exception at any step skips the later ones and is swallowed.
                frm.StopWait();
                myThread.Abort();
                frm.Dispose();
            }
            catch (Exception)
            { }
            // Pumps pending messages so Excel repaints once the wait window is gone.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Initialiser l'affichage des paramètres de la rubban avec les paramètres du fichier Parametres.dll
        /// </summary>
        public void ActiveMenu(ParametersType _typeParam = ParametersType.Courriers)
        {
            // Gérer la visibilité des différents onglets
            // L'onglet Digiposte suit le service Zenrevio (comme dans Word), l'onglet SMS l'option
            // SMS de ce service, l'onglet Signature électronique le service Contralia.
            Globals.Ribbons.BelveVikRubban.tabDigiposte.Visible = ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            // Options is matched by substring. A value such as "SMS;Circuit" shows the SMS tab,
            // provided ServiceZenrevio is true, and also enables the circuit step further down.
            Globals.Ribbons.BelveVikRubban.tabSMS.Visible = ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Options).Contains("SMS") && ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            Globals.Ribbons.BelveVikRubban.grpZenrevio.Visible = ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            Globals.Ribbons.BelveVikRubban.grpImportPdf.Visible = ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            // Each option group needs both its own switch and ServiceZenrevio. The Courrier and
            // Digiposte groups read AfficheOption from their own store; the SMS group reads
            // AfficheOptionSMS from the global store.
            Globals.Ribbons.BelveVikRubban.grpOptionZenrevio.Visible = ParamDllCourrier.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.AfficheOption) && ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            Globals.Ribbons.BelveVikRubban.grpOptionDigiposte.Visible = ParamDllDigiposte.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.AfficheOption) && ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            Globals.Ribbons.BelveVikRubban.grpOptionSMS.Visible = ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.AfficheOptionSMS) && ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio);
            // Hidden on every call. InitialiseCircuitData, run further down, may show it again.
            Globals.Ribbons.BelveVikRubban.grpCircuitValidation.Visible = false;
            Globals.Ribbons.BelveVikRubban.tabContralia.Visible = ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceContralia);

            clsFunction funct = new clsFunction();
            // Si l'environnement est différent de Release alors notifier que l'environnement est Recette
            if (EnvironmentHelper.Current != EnvironmentWs.Release)
            {
                Globals.Ribbons.BelveVikRubban.grpParamAuthentification.Label = "Administration - Recette";
                Globals.Ribbons.BelveVikRubban.grpAdminSignature.Label = "Administration - Recette";
                Globals.Ribbons.BelveVikRubban.grpAdminDigiposte.Label = "Administration - Recette";
            }
            else
            {
                Globals.Ribbons.BelveVikRubban.grpParamAuthentification.Label = "Administration";
                Globals.Ribbons.BelveVikRubban.grpAdminSignature.Label = "Administration";
                Globals.Ribbons.BelveVikRubban.grpAdminDigiposte.Label = "Administration";
            }
            // The version label is rebuilt on each call from clsFunction.GetProductVersion.
            Globals.Ribbons.BelveVikRubban.grpVersion.Label = "Version actuelle V" + funct.GetProductVersion(); // Gestion de la version

            try
            {
                // Each case fills a RibbonParamsMOF and sets _ParamDllActif, the store the ribbon
                // treats as active. Tous reloads all three sets and makes the Courrier store
                // active. SMS matches no case, leaving parameters and the active store as they
                // were. Errors are only logged, so the visibility work below still runs.
                switch (_typeParam)
                {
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

                    case ParametersType.Tous:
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
            if (ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Options).Contains("Circuit") && ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ServiceZenrevio))
            {
                // Both the Circuit option and ServiceZenrevio are required. Otherwise the circuit
                // group stays hidden by the assignment above.
                InitialiseCircuitData();
            }

            // Cleared on each ActiveMenu call, whichever tab is being set up.
            MultiSIRET = false;

            try
            {
                // Potentiellement mis en commentaire si une erreur est levée au démarrage d'excel (premier démarrage) 
                if (_typeParam == ParametersType.Courriers)
                {
                    // Options and rights are applied only for Courriers, and the option refresh
                    // alone for Digiposte. Signature and Tous skip this block. Errors are logged
                    // and not rethrown.
                    Globals.Ribbons.BelveVikRubban.ActiveOption();
                    Globals.Ribbons.BelveVikRubban.ActiveDroits(true);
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
                // Reads the stores through Globals.ThisAddIn rather than this. Initialize sets
                // Globals.ThisAddIn to this instance, so both name the same object for the running
                // add-in.
                clsFunction funct = new clsFunction();

                // Mise à jour du nom du circuit
                if (funct.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.DossierCircuit), "Aucun") != "Aucun")
                {
                    // btnGerer is shown only for admins, and this is set even when no circuits
                    // file exists.
                    Globals.Ribbons.BelveVikRubban.btnGerer.Visible = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.IsAdmin);
                    bool CircuitExistant = false;

                    // The drop-down is rebuilt from scratch: it is cleared, then "Aucun" is added
                    // first, so the no-circuit choice always precedes the file's entries.
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Clear();
                    var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    item.Label = "Aucun";
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Add(item);

                    // ReadXml adds rows to tables already in the DataSet. Clearing first stops
                    // circuits from an earlier call from being listed twice.
                    xmlData.Clear();
                    //Lecture base
                    if (File.Exists(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.DossierCircuit) + "\\Modeles\\circuits.xml"))
                    {
                        // The file is DossierCircuit + "\Modeles\circuits.xml". A missing file
                        // leaves only the "Aucun" entry and CircuitExistant false.
                        xmlData.ReadXml(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.DossierCircuit) + "\\Modeles\\circuits.xml");
                        // Only a table named "Circuits" is used. Each row's second column
                        // (ItemArray[1]) becomes an item label, and any row at all sets
                        // CircuitExistant.
                        DataTable MonXml = xmlData.Tables["Circuits"];
                        if (MonXml != null)
                        {
                            foreach (DataRow lignext in MonXml.Rows)
                            {
                                {
                                    item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                                    item.Label = lignext.ItemArray[1].ToString();
                                    Globals.Ribbons.BelveVikRubban.cboCircuits.Items.Add(item);
                                    CircuitExistant = true;
                                }
                            }
                        }
                    }
                    // IsNull receives the workbook's Circuit document property first and the
                    // global Circuit parameter second, with "Aucun" as that parameter's default. A
                    // per-workbook choice can therefore differ from the stored one.
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Text = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.Circuit), ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Circuit, "Aucun"));
                    // Admins see the group even with no circuits. The selector and the follow and
                    // validate buttons need at least one circuit row.
                    Globals.Ribbons.BelveVikRubban.grpCircuitValidation.Visible = CircuitExistant || Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.IsAdmin);
                    Globals.Ribbons.BelveVikRubban.lblSelectionner.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.cboCircuits.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.btnSuivre.Visible = CircuitExistant;
                    Globals.Ribbons.BelveVikRubban.btnValider.Visible = CircuitExistant;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and logged. Circuit controls keep whatever state they had
                // reached before the failure.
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
            // Order matters. Each call overwrites _RibbonParameters and ActiveTab, so Courriers,
            // loaded last, is left as the current parameters and active tab.
            InitialiseParameters(ParamDllDigiposte, Globals.Ribbons.BelveVikRubban._RibbonParametersDigiposte, ParametersType.Digiposte);
            InitialiseParameters(ParamDllSignature, Globals.Ribbons.BelveVikRubban._RibbonParametersSignature, ParametersType.Signature);
            InitialiseParameters(ParamDllCourrier, Globals.Ribbons.BelveVikRubban._RibbonParametersCourrier, ParametersType.Courriers);
        }

        /// <summary>
        /// Alimenter tous les paramètres à partir du fichier "Parametres.dll" pour un onglet donnée
        /// </summary>
        public void InitialiseParameters(ZALLELOR.MOFDll.Parametres _FichierParam, ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParam, ParametersType _TypeParam)
        {
            // Builds or refreshes one tab's parameters, publishes them on the ribbon, and copies
            // the main values into that tab's controls.
            clsFunction funct = new clsFunction();
            try
            {
                // A document property named after the type, e.g. "Signature" for
                // ParametersType.Signature, holds a file path. When it is set, the file's JSON
                // replaces _RibbonParam entirely and none of the stored values below are read. A
                // missing or malformed file throws into the catch, so nothing is published for
                // this type.
                if (!string.IsNullOrEmpty(funct.ReadDocumentProperty(_TypeParam.ToString())))
                {
                    _RibbonParam = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLELOR.ClassLibrary.RibbonParamsMOF>(System.IO.File.ReadAllText(funct.ReadDocumentProperty(_TypeParam.ToString())));
                }
                else
                {
                    // Valeurs par défaut des paramètres : Remettre comme au début de la session
                    if (_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.UseMarge) == "")
                    {
                        // The write reaches the store before AjoutMarge is read further down, so
                        // on a first run AjoutMarge comes from this stored "true".
                        _FichierParam.SetParametre(ZALLELOR.MOFDll.ParamName.UseMarge, "true"); // Sinon on a un popup à chaque lancement d'excel
                    }

                    // From here on, the passed object is changed in place. Callers pass the
                    // ribbon's existing per-type object, so any field not assigned below keeps its
                    // earlier value.
                    _RibbonParam.SendMode = ZALLELOR.MOFDll.Outils.GetSendingModeWithDescendingCompatibility(funct.IsNull(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.TypeCourrier), ""));

                    _RibbonParam.EnveloppeType = funct.IsNull(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.TypeEnveloppe), "");

                    // Valeur par défaut du nom d'envoi
                    _RibbonParam.NomEnvoi = funct.IsNull(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.NomEnvoi), "");

                    _RibbonParam.EmailNotification = funct.IsNull(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.NotificationMail), "");

                    _RibbonParam.Color = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ImpCouleur);

                    _RibbonParam.RectoVerso = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ImpRectoVerso);

                    _RibbonParam.FlyLeaf = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.UseFlyLeaf);

                    _RibbonParam.AjoutMarge = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.UseMarge);

                    _RibbonParam.EnveloppeRetourCode = funct.IsNull(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.EnveloppeRetour), "");

                    // Derived from the code above: an empty EnveloppeRetour gives false, and any
                    // non-empty code gives true.
                    _RibbonParam.UseEnveloppeRetour = !string.IsNullOrEmpty(_RibbonParam.EnveloppeRetourCode);

                    // Each of the four address-zone values is read through FormatNumber, with its
                    // own literal as the second argument.
                    _RibbonParam.PdfAdressZoneTop = funct.FormatNumber(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.PdfMarginTop), "38");

                    _RibbonParam.PdfAdressZoneLeft = funct.FormatNumber(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.PdfMarginLeft), "104");

                    _RibbonParam.PdfAdressZoneWidth = funct.FormatNumber(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.PdfMarginWidth), "106");

                    _RibbonParam.PdfAdressZoneHeight = funct.FormatNumber(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.PdfMarginHeight), "45");

                    // Ajout de cette partie de code pour éviter d'anciennes valeurs non compatible : Suppression de IUM
                    if (!string.IsNullOrEmpty(_FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.Methode)) && _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.Methode) == "IUM")
                    {
                        // This rewrites the store itself, so the "IUM" value is gone for later
                        // sessions too. It must also precede the read of Methode just below.
                        _FichierParam.SetParametre(ZALLELOR.MOFDll.ParamName.Methode, Properties.Settings.Default.SeachAdvancedMethod);
                    }

                    // When Methode is absent, the SearchSimpleMethod setting is passed as
                    // GetParametre's second argument.
                    _RibbonParam.Methode = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.Methode, Properties.Settings.Default.SearchSimpleMethod);

                    _RibbonParam.DeleteFile = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.SuppressionFichier);

                    // Valeurs par défaut des conditions : Remettre comme au début de la session
                    _RibbonParam.NewDocumentCode = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeNewDocument);

                    // The new-document, internal-reference and mobile widths pass "0" as second
                    // argument. RegroupementCodeWidth and SIRETWidth pass none.
                    _RibbonParam.NewDocumentCodeWidth = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.LngNewDocument, "0");

                    _RibbonParam.RegroupementCode = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeRegroupement);

                    _RibbonParam.RegroupementCodeWidth = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.LngRefGroupe);

                    _RibbonParam.InternalReference = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeRefInterne);

                    _RibbonParam.InternalReferenceWidth = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.LngRefInterne, "0");

                    _RibbonParam.RectoBeggining = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.CocheCommencerRecto);

                    // Paramètrage spécifique pour la gestion des fonds de page
                    _RibbonParam.BackgroundPath = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.DossierFondDePage, "Aucun");

                    _RibbonParam.BackgroundPage = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.FondDePage, "Aucun");

                    _RibbonParam.BackgroundPageOnlyInFirstPage = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.FondDePageOu);

                    // Paramètrage spécifique pour la gestion des pages à insérer
                    _RibbonParam.PageToInsert = new EsycomFile();
                    // PageToInsert is reset to an empty file first, so an earlier page does not
                    // survive when the setting is "Aucun" or the file no longer exists.
                    _RibbonParam.PageToInsert.FileName = "";
                    _RibbonParam.PageToInsert.FileData = null;
                    _RibbonParam.PageToInsertFullName = "";
                    _RibbonParam.InsertPageVerso = false;
                    string fileName = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.PageToInsert, "Aucun");
                    // Only an existing file is loaded: its bytes, bare name and full path are
                    // stored, and InsertPageVerso becomes true. PageToInsertWhere is assigned only
                    // in this branch, so otherwise it keeps its earlier value.
                    if (fileName != "Aucun" && File.Exists(fileName))
                    {
                        Byte[] bFile = funct.FileToByteArray(fileName);
                        _RibbonParam.PageToInsert.FileData = bFile;
                        _RibbonParam.PageToInsert.FileName = Path.GetFileName(fileName);
                        _RibbonParam.PageToInsertFullName = fileName;
                        _RibbonParam.PageToInsertWhere = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.InsertOu);
                        _RibbonParam.InsertPageVerso = true;
                    }

                    _RibbonParam.GestionPND = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.GestionPND);

                    _RibbonParam.PrintCustomerRef = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.PrintCustomerRef);
                    
                    _RibbonParam.ElectronicPND = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.ElectronicPND);

                    // EmailNotification is assigned a second time here from the raw parameter.
                    // This value replaces the IsNull result set above.
                    _RibbonParam.EmailNotification = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.NotificationMail);

                    _RibbonParam.EmailCode = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeEmail);

                    _RibbonParam.StandardArchivage = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.ArchivageStandard, "Aucun");

                    _RibbonParam.ElectronicAR = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.GestionARElectronique);

                    _RibbonParam.DigiposteArchivage = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.ArchivageDigiposte, "50 ans");

                    _RibbonParam.DigipostePayList = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.DigiposteBulletin);

                    _RibbonParam.DigiposteOther = _FichierParam.GetBooleanParametre(ZALLELOR.MOFDll.ParamName.DigiposteAutre);

                    _RibbonParam.SIRETCode = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.SIRETCode);

                    _RibbonParam.SIRETWidth = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.SIRETWidth);

                    _RibbonParam.SignAction = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.Action);

                    _RibbonParam.SignAuthentification = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.ModeIdentification);

                    _RibbonParam.NomDestinataire = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeNomDestinataire);

                    _RibbonParam.Mobile = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.CodeMobile);

                    _RibbonParam.MobileWitdh = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.LngMobile, "0");
                   
                    // Format Mof
                    _RibbonParam.BreakingType = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureType, "ADRESSEMOF");
                    
                    _RibbonParam.LngChangedValue = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureLngChgmtValeur, "0");
                    
                    _RibbonParam.SearchTerm = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureTermeCherche, "");
                    
                    _RibbonParam.NbPages = _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureNbPages, "1");                   
                    
                    // IsNull receives the workbook's document property first and the stored
                    // parameter second for these three breaking settings. One workbook can
                    // therefore carry its own search value, area and criterion.
                    _RibbonParam.SearchValue = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.RuptureValeurChercheeChgmtValeur), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureValeurChercheeChgmtValeur));
                        
                    _RibbonParam.AreaTerm = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.RuptureZoneTerme), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureZoneTerme));
                        
                    _RibbonParam.BreakingCriteria = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.RuptureCritere), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.RuptureCritere));                    
                }

                // RibbonParameters stocke tous les paramètres en cours
                Globals.Ribbons.BelveVikRubban._RibbonParameters = _RibbonParam;
                // This and _RibbonParameters are overwritten on every call, so they reflect
                // whichever type was loaded last.
                Globals.Ribbons.BelveVikRubban.ActiveTab = _TypeParam;

                // Each case stores the object in its per-type field, so a JSON-loaded object
                // replaces the ribbon's previous one. It then copies values into that tab's
                // controls.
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
                        // Interface SMS
                        Globals.Ribbons.BelveVikRubban.txtTexteSMS.Text = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.MsgCellule), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.MsgCellule));
                        // The SMS controls are filled only in the Courriers case. IsNull receives
                        // the document property first and the stored parameter second.
                        Globals.Ribbons.BelveVikRubban.txtNumLigneSMS.Text = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.SMSLigneTitre), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.SMSLigneTitre));
                        Globals.Ribbons.BelveVikRubban.cboPortableSMS.Text = funct.IsNull(funct.ReadDocumentProperty(ZALLELOR.MOFDll.ParamName.TelColonne), _FichierParam.GetParametre(ZALLELOR.MOFDll.ParamName.TelColonne));                        
                        break;

                    case ParametersType.Digiposte:
                        Globals.Ribbons.BelveVikRubban._RibbonParametersDigiposte = _RibbonParam;
                        // True shows the pay-slip send mode; false shows the other mode.
                        Globals.Ribbons.BelveVikRubban.cboModeEnvoiDigiposte.Text = _RibbonParam.DigipostePayList ? "Digiposte - Bulletins de paie" : "Digiposte - Autres";
                        Globals.Ribbons.BelveVikRubban.cboTypeEnveloppeDigiposte.Text = _RibbonParam.EnveloppeType;
                        Globals.Ribbons.BelveVikRubban.chkCouleurDigiposte.Checked = _RibbonParam.Color;
                        Globals.Ribbons.BelveVikRubban.chkRectoVersoDigiposte.Checked = _RibbonParam.RectoVerso;
                        Globals.Ribbons.BelveVikRubban.chkFlyleafDigiposte.Checked = _RibbonParam.FlyLeaf;
                        break;

                    case ParametersType.Signature:
                        Globals.Ribbons.BelveVikRubban._RibbonParametersSignature = _RibbonParam;
                        Globals.Ribbons.BelveVikRubban.cboAction.Text = _RibbonParam.SignAction;
                        Globals.Ribbons.BelveVikRubban.cboIdentification.Text = _RibbonParam.SignAuthentification;
                        break;
                }

            }
            catch (Exception ex)
            {
                // The error is logged with the type name and swallowed. Ribbon assignments already
                // made in this call stay in place.
                _log.Error("Erreur lors de l'initialisation des paramètres : " + _TypeParam.ToString(), ex);
            }
        }
        #endregion

        #region "Code Automatique de démarrage Excel"

        /// <summary>
        /// Démarrage du complément : charge les paramètres de chaque onglet, affiche le ruban selon
        /// les paramètres et suit l'ouverture et l'activation des classeurs.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Handlers are attached on each startup, before any parameters are loaded.
            this.Application.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(Application_WorkbookOpen);
            this.Application.WorkbookActivate += new Excel.AppEvents_WorkbookActivateEventHandler(Application_WorkbookActivate);
            // Les droits enregistrés lors de la dernière authentification restreignent les options.
            Droits = ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Droits);
            // After all three sets are loaded, ActiveMenu runs with its Courriers default. It
            // loads the Courrier set a second time and makes that store active.
            InitialiseParametres();
            ActiveMenu();
            // La fenêtre de version annonce la nouvelle version relevée lors d'un envoi.
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro()) dll.AffichePopupVersion("Excel");
        }

        /// <summary>
        /// Fermeture : la mise à jour programmée (bouton "Mise à jour" ou fenêtre de version) se lance.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            // Both objects are disposed by the using statements. A download starts only when the
            // Versions store's VersionMajProgrammee flag is true.
            using (Parametres Versions = new Parametres("Versions"))
            using (DalleTro.DalleTro dll = new DalleTro.DalleTro())
            {
                if (Versions.GetBooleanParametre(ParamName.VersionMajProgrammee)) dll.TelechargeVersion("Excel");
            }
        }

        private void InternalStartup()
        {
            // FinishInitialization calls this before OnStartup, so the Startup handler is attached
            // before that event is raised.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
