/*
 * Handles the ribbon's button, check box and combo box events for the Word add-in: signature
 * zones, mailing options, approval circuits, model saving and update scheduling. Signature zones
 * are shared through the document itself. AddSignature draws a shape and writes a document
 * property with the same name holding "type;page", and RechercheSignatures later walks the shapes
 * and reads those properties back to build the zone list. Mailing handlers write into the
 * RibbonParamsMOF objects held as fields, and btnCreerModel serialises the per-tab ones to a .mof
 * file. The co credentials are copied into each dialog that needs them before it opens.
 */
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.Services;
using System.Windows.Forms;
using ZALLELOR.ClassLibrary;
using Microsoft.Office.Core;
using ZALLELOR.MOFDll;
using System.Net.Mail;
using Word = Microsoft.Office.Interop.Word;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Newtonsoft.Json;
using iTextSharp;
using LorveVio.Properties;

namespace LorveVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    { 

        /// <summary>
        /// Helper used here to read and write the active document's custom properties, which carry
        /// the signature zones and the saved model path.
        /// </summary>
        clsFunction Utils = new clsFunction();
        
        string retour = "";
        string DossierEnvoyer = "";
        string DossierAEnvoyer = "";
        public ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile PageToInsert = new ZALLELOR.WebServicesWrapper.ToolsService.EsycomFile();
        public string PageToInsertFullName = "";
        public Authentification co = new Authentification();
        public string CurrentUserName = "";
        /// <summary>
        /// Constant values for the two window modes; they are not compared against anything in this
        /// file.
        /// </summary>
        private string C_DoubleFenetre = "double"; 
        private string C_SimpleFenetre = "simple";
        /// <summary>
        /// Starts at No.
        /// </summary>
        private DialogResult OuvrirSuivi = DialogResult.No;
        private string TypeEnvoiCourant = "";
        private string PrefixeCourrier = "";
        /// <summary>
        /// Starts empty rather than null, so code can read its length before anything is added.
        /// </summary>
        private LigneSuivi[] LstLigneSuivi = new LigneSuivi[0];
        private ZALLELOR.ClassLibrary.InfoEnvoi BATEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi();
        private string[] CarnetAdresse = new string[0];
        DalleTro.DalleTro dll = new DalleTro.DalleTro();
        /// <summary>
        /// Options edited by the mailing-tab handlers below: SendMode from the letter type combo,
        /// and the return envelope flag and code.
        /// </summary>
        public ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParameters = new ZALLELOR.ClassLibrary.RibbonParamsMOF();
        /// <summary>
        /// One parameter set per ribbon tab; btnCreerModel serialises the one matching ActiveTab to
        /// JSON.
        /// </summary>
        public ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParametersCourrier = new RibbonParamsMOF();
        public ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParametersDigiposte = new RibbonParamsMOF();
        public ZALLELOR.ClassLibrary.RibbonParamsMOF _RibbonParametersSignature = new RibbonParamsMOF();
        /// <summary>
        /// Fixed labels for the two Digiposte choices.
        /// </summary>
        private string C_DIGIPOSTE_BULLETIN = "Digiposte - Bulletins de paie";
        private string C_DIGIPOSTE_AUTRES = "Digiposte - Autres";

        /// <summary>
        /// The ribbon base is built from the add-in's ribbon factory, and InitializeComponent then
        /// creates the controls whose events are handled in this class.
        /// </summary>
        public BelveVikRubban()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are only released on an explicit dispose, not when
            // called from a finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the signature zones for the active document from every shape whose name contains
        /// "Sign" and whose property of the same name holds a "type;page" value. It also hides the
        /// outline of each zone shape, anchors it to the page, and hides the fill of shapes named
        /// with "Visuelle". The result always holds at least one Fournisseur and one
        /// ContractantFacultatif, because defaults are appended when either is missing.
        /// </summary>
        private ZALLELOR.WebServicesWrapper.ToolsService.Signature[] RechercheSignatures()
        {
            ZALLELOR.WebServicesWrapper.ToolsService.Signature[] LstOutil;
            LstOutil = new ZALLELOR.WebServicesWrapper.ToolsService.Signature[0];
            Microsoft.Office.Interop.Word.Shapes a;
            a = Globals.ThisAddIn.Application.ActiveDocument.Shapes;
            // Page height in points, used to turn Word's top-based vertical position into a
            // bottom-based one.
            float d = Globals.ThisAddIn.Application.ActiveDocument.PageSetup.PageHeight;
            // Counts organisation zones, so the first one met becomes Fournisseur and any later
            // ones become Contractant.
            int indice = 0;
            int indiceSignatory = 0;
            foreach (Microsoft.Office.Interop.Word.Shape marChamp in a)
            {
                if (marChamp.Name.Contains("Sign"))
                {
                    try {
                    {
                        // A shape with no property, or with a property lacking ";", is not a zone
                        // and is skipped without error.
                        if (Utils.ReadDocumentProperty(marChamp.Name) != null && Utils.ReadDocumentProperty(marChamp.Name).Contains(";"))
                        {
                            int noTraitIndex = LstOutil.Count();
                            ZALLELOR.WebServicesWrapper.ToolsService.Signature courtrait = new ZALLELOR.WebServicesWrapper.ToolsService.Signature();
                            // Element 0 is the zone type and element 1 the page number as written
                            // by AddSignature.
                            string[] lectureZone = Utils.ReadDocumentProperty(marChamp.Name).Split(';');
                            switch (lectureZone[0])
                            {
                                case "organizationSignature":
                                    courtrait.TypeSignature = (indice == 0 ? ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Fournisseur : ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Contractant);
                                    indice++;
                                    break;
                                case "signatorySignature":
                                    // Position is the sixth character of the shape name; a shape
                                    // named Sign_2 gives "2". A name shorter than six characters
                                    // throws here, and the catch below reports it and skips the
                                    // zone.
                                    courtrait.Position = marChamp.Name.Substring(5, 1);
                                    courtrait.TypeSignature = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.ContractantFacultatif;
                                    indiceSignatory++;
                                    break;
                                case "signatoryImage":
                                    courtrait.Position = "1";
                                    courtrait.TypeSignature = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.ContractantFacultatifImage;
                                    break;
                                default:
                                    courtrait.TypeSignature = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Autre;
                                    break;

                            }
                            // The shape is anchored to the page before its Left and Top are read
                            // below, so the coordinates are measured from the page edges.
                            marChamp.Select();
                            marChamp.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                            marChamp.RelativeHorizontalPosition = Word.WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage;
                            marChamp.RelativeVerticalPosition = Word.WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;
                            // Height used for the zone; it is replaced for organisation zones when
                            // a signature image is configured.
                            float ht = marChamp.Height;

                            if (courtrait.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Fournisseur || courtrait.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Contractant)
                            {
                                // With a signature image set, the zone height becomes 10 mm, about
                                // 28.35 points, and the shape's real height is passed instead in
                                // Position.
                                if (!string.IsNullOrEmpty(_ParamDllActif.GetParametre(ParamName.ImageSignature)))
                                {
                                    ht = iTextSharp.text.Utilities.MillimetersToPoints(10f);
                                    courtrait.Position = marChamp.Height.ToString();
                                }

                            }
                            courtrait.Page = lectureZone[1];

                            // llx is the left edge; urx and ury hold the width and height rather
                            // than corner coordinates.
                            courtrait.llx = ((int)marChamp.Left).ToString();
                            // Bottom edge measured up from the page foot: with a page height of
                            // 842, Top 700 and a 75-point zone, lly is 842 - 775 = 67; with the 10
                            // mm image height it is 842 - 728.35, cast to 113.
                            courtrait.lly = ((int)(d - (marChamp.Top + ht))).ToString();
                            courtrait.urx = ((int)marChamp.Width).ToString();
                            courtrait.ury = ((int)ht).ToString();
                            // The list grows only once the zone is complete, so a zone that
                            // throws leaves no empty slot.
                            Array.Resize(ref LstOutil, noTraitIndex + 1);
                            LstOutil.SetValue(courtrait, noTraitIndex);
                        }
                    }
                    }catch (Exception ex)
                {
                    // The error is shown and the loop moves on to the next shape, so one bad zone
                    // does not stop the others.
                    MessageBox.Show(ex.Message);
                }
            }
            // Runs for every shape, whether or not it is a signature zone.
            if (marChamp.Name.Contains("Visuelle"))
                {
                    marChamp.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                }
            }

            // No organisation zone was found, so a default is appended on page 0 at the left, 150
            // by 75 points with lly 750.
            if (LstOutil.Where(s => s.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Fournisseur).Count() == 0)
            { // signature organisation
                int noTraitIndex = LstOutil.Count();
                Array.Resize(ref LstOutil, noTraitIndex + 1);
                ZALLELOR.WebServicesWrapper.ToolsService.Signature courtrait = new ZALLELOR.WebServicesWrapper.ToolsService.Signature();
                courtrait.TypeSignature = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.Fournisseur; //1er signature
                courtrait.Page = "0";
                courtrait.llx = "20";
                courtrait.lly = "750";
                courtrait.urx = "150";
                courtrait.ury = "75";
                courtrait.Position = "0";
                LstOutil.SetValue(courtrait, noTraitIndex);
            }

            // Only a ContractantFacultatif counts here; Contractant zones coming from extra
            // organisation properties do not prevent this default at llx 245.
            if (LstOutil.Where(s => s.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.ContractantFacultatif).Count() == 0)
            { // signature signatory
                int noTraitIndex = LstOutil.Count();
                Array.Resize(ref LstOutil, noTraitIndex + 1);
                ZALLELOR.WebServicesWrapper.ToolsService.Signature courtrait = new ZALLELOR.WebServicesWrapper.ToolsService.Signature();
                courtrait.TypeSignature = ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.ContractantFacultatif;
                courtrait.Page = "0";
                courtrait.llx = "245";
                courtrait.lly = "750";
                courtrait.urx = "150";
                courtrait.ury = "75";
                courtrait.Position = "1";
                LstOutil.SetValue(courtrait, noTraitIndex);
            }

            return LstOutil;
        }

        

        #region BOUTON DU TAB "ADRESSES & SIGNATURES"
        private void btnAddFournisseur_Click(object sender, RibbonControlEventArgs e)
        {
            AddSignature("Fournisseur");
        }

        private void btnAddContractant_Click(object sender, RibbonControlEventArgs e)
        {
            AddSignature("Contractant");
        }

        /// <summary>
        /// Ajoute une zone de signature sur la page indiquée : une forme "Sign..." et la propriété
        /// du document du même nom, "type;page", que RechercheSignatures et dlgDeleteSignature
        /// relisent. Fournisseur est la signature de l'organisation ("SignF"), Contractant celle
        /// d'un destinataire ("Sign_" suivi de son rang, que RechercheSignatures lit en position).
        /// </summary>
        private void AddSignature(string TypeSignature)
        {
            Word.Document Doc = Globals.ThisAddIn.Application.ActiveDocument;
            // The dialog offers "1" by default; cancelling, a non-numeric entry or a value below 1
            // leaves the document unchanged.
            int NumPage;
            if (!int.TryParse(Microsoft.VisualBasic.Interaction.InputBox("Indiquez le numéro de la page à signer.", "Zenrevio Office", "1"), out NumPage) || NumPage < 1)
            {
                return;
            }

            bool Organisation = TypeSignature == "Fournisseur";
            string Prefixe = Organisation ? "SignF" : "Sign_";
            // The new rank is one more than the count of existing shapes with the same prefix:
            // with Sign_1 and Sign_2 present the new shape is Sign_3.
            int Rang = 1;
            foreach (Word.Shape CS in Doc.Shapes)
            {
                if (CS.Name.StartsWith(Prefixe)) Rang++;
            }

            // Un cadre de 150 x 75 points en bas de page, à gauche pour l'organisation et à droite
            // pour un destinataire, que l'utilisateur place ensuite sur le document.
            Word.Shape Zone = Doc.Shapes.AddShape((int)MsoAutoShapeType.msoShapeRectangle, Organisation ? 20 : 245, Doc.PageSetup.PageHeight - 150, 150, 75);
            // The shape is anchored to the page so that its position matches the page-based
            // reading done in RechercheSignatures.
            Zone.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage;
            Zone.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;
            Zone.Fill.Visible = MsoTriState.msoFalse;
            Zone.Name = Prefixe + Rang.ToString();
            // Written after the name is set, because the property key must equal the final shape
            // name, for example "Sign_3" with "signatorySignature;2".
            Utils.WriteDocumentProperty(Zone.Name, (Organisation ? "organizationSignature" : "signatorySignature") + ";" + NumPage.ToString());
        }

        private void btnStatutTrans_Click(object sender, RibbonControlEventArgs e)
        {
            GetStatutCourrier();
        }

        private void btnListeDocument_Click(object sender, RibbonControlEventArgs e)
        {

            // The list form receives the ribbon's current credentials before it opens.
            frmDocumentsContralia frmListeDocumentsContralia = new frmDocumentsContralia();
            frmListeDocumentsContralia.co.Login = co.Login;
            frmListeDocumentsContralia.co.Password = co.Password;
            frmListeDocumentsContralia.co.UserName = co.UserName;
            frmListeDocumentsContralia.ShowDialog();
        }
        #endregion

        #region Evenements des contrôles du TAB Courriers
        private void cboFondDePage_TextChanged(object sender, RibbonControlEventArgs e)
        {
            // Both check boxes are refreshed whichever combo fired; the comparison with "AUCUN"
            // ignores case.
            chkFondPageOu.Visible = (cboFondDePage.Text.ToUpper() != "AUCUN" ? true : false);
            chkFondPageOuDigiposte.Visible = (cboFondDePageDigiposte.Text.ToUpper() != "AUCUN" ? true : false);
        }

        private void cboTypeLettre_TextChanged(object sender, RibbonControlEventArgs e)
        {
            // Shared by the mailing and Digiposte combos; the control name tells which tab's
            // options to refresh.
            var c= (RibbonComboBox)sender;
            if (c.Name.ToLower().Contains("digiposte"))
            {
                ActiveOptionDigiposte();

            }
            else
            {
                // SendMode is stored before ActiveOption runs, so the refresh sees the newly
                // chosen letter type.
                _RibbonParameters.SendMode = c.Text;
                ActiveOption();
            }
        }

        private void chkFlyLeaf_Click(object sender, RibbonControlEventArgs e)
        {
            ActiveOption();
        }

        private void chkUseEnveloppeT_Click(object sender, RibbonControlEventArgs e)
        {
            // When the flag is set, a return envelope code is requested; a blank or
            // whitespace-only entry, including a cancelled dialog, turns the flag back off.
            if (_RibbonParameters.UseEnveloppeRetour == true)
            {
                _RibbonParameters.EnveloppeRetourCode = Microsoft.VisualBasic.Interaction.InputBox("Indiquez le code de l'enveloppe retour.", "Zenrevio Office");
                _RibbonParameters.EnveloppeRetourCode = _RibbonParameters.EnveloppeRetourCode.Trim();
                if (_RibbonParameters.EnveloppeRetourCode=="")
                {
                    _RibbonParameters.UseEnveloppeRetour = false;
                }
            }
            else
            {
                // Clearing the flag also clears any code entered earlier.
                _RibbonParameters.EnveloppeRetourCode = "";
            }
        }

        private void cboTypeEnveloppe_TextChanged(object sender, RibbonControlEventArgs e)
        {
            var c = (RibbonComboBox)sender;
            if (c.Name.ToLower().Contains("digiposte"))
            {
                ActiveOptionDigiposte();

            }
            else
            {
                ActiveOption();
            }

        }

        #endregion

        #region Evenements des controles de l'onglet signature

        private void btnDeleteSignature_Click(object sender, RibbonControlEventArgs e)
        {
            dlgDeleteSignature frm = new dlgDeleteSignature();
            frm.ShowDialog();
        }

        private void cboScenario_TextChanged(object sender, RibbonControlEventArgs e)
        {
            ActiveOption();
        }
        private void cboTypeSignature_TextChanged(object sender, RibbonControlEventArgs e)
        {
            ActiveOption();
        }

        private void btnGerer_Click(object sender, RibbonControlEventArgs e)
        {
            // Checked before the dialog opens, because the dialog can create circuits.xml; this
            // records whether it existed beforehand.
            bool bFirstConfig = !System.IO.File.Exists(System.IO.Path.Combine(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit), "Modeles", "circuits.xml"));
            
            frmGererCircuits frmGestion = new frmGererCircuits() { xmlPath = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit) + "\\Modeles\\circuits.xml", xmlData = Globals.ThisAddIn.xmlData };
            frmGestion.InitialiseGrille();

            frmGestion.ShowDialog();
            // On the first configuration the mailing menu is activated; otherwise the circuit data
            // is reloaded from the edited file.
            if (bFirstConfig==true)
            {
                Globals.ThisAddIn.ActiveMenu(ThisAddIn.ParametersType.Courriers);
            }
            else
            {
                Globals.ThisAddIn.InitialiseCircuitData();
            }
        }

        private void btnSuivre_Click(object sender, RibbonControlEventArgs e)
        {
            ZALLELOR.MOFDll.frmSuiviCircuit frmSuivi = new frmSuiviCircuit();
            frmSuivi.co.Login = co.Login;
            frmSuivi.co.Password = co.Password;
            frmSuivi.co.UserName = co.UserName;
            frmSuivi.ShowDialog();
        }

        private void btnValider_Click(object sender, RibbonControlEventArgs e)
        {
            ZALLELOR.MOFDll.frmValiderCircuit frmValidation = new frmValiderCircuit();
            frmValidation.co.Login = co.Login;
            frmValidation.co.Password = co.Password;
            frmValidation.co.UserName = co.UserName;
            // The validator is the sender address from the global parameters.
            frmValidation.Validateur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
            frmValidation.ShowDialog();
        }

        #endregion

        private void BelveVikRubban_LoadImage(object sender, RibbonLoadImageEventArgs e)
        {
            MessageBox.Show("RubanLoadImage");
        }

        private void btnDefineZoneAdrContralia_Click(object sender, RibbonControlEventArgs e)
        {
            // Ribbon parameters are initialised from the clicked control before the address zone
            // is handled.
            InitialiseRibbonParameters(sender);
            GereZone(true);
        }

        private void btnCreerModel_Click(object sender, RibbonControlEventArgs e)
        {
            //Save Param
            if (dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                InitialiseRibbonParameters(sender);
                // The parameters go to a file named after the chosen name with ".mof" appended,
                // beside the saved document.
                string fileSave = dlgSaveFile.FileName + ".mof";
                switch(ActiveTab)
                {
                    case ThisAddIn.ParametersType.Courriers:
                        var jsonContentCourrier = JsonConvert.SerializeObject(_RibbonParametersCourrier);
                        System.IO.File.WriteAllText(fileSave, jsonContentCourrier);
                        // The .mof path is stored in a document property named after the tab type
                        // before SaveAs2, so the saved model carries the link.
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Courriers.ToString(), fileSave);
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        var jsonContentDigiposte = JsonConvert.SerializeObject(_RibbonParametersDigiposte);
                        System.IO.File.WriteAllText(fileSave, jsonContentDigiposte);
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Digiposte.ToString(), fileSave);
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        var jsonContentSignature = JsonConvert.SerializeObject(_RibbonParametersSignature);
                        System.IO.File.WriteAllText(fileSave, jsonContentSignature);
                        Utils.WriteDocumentProperty(ThisAddIn.ParametersType.Signature.ToString(), fileSave);
                        break;
                }
                try
                {
                    // Saved under the chosen name without the .mof suffix; a save failure is
                    // reported but the ribbon is still refreshed after.
                    Globals.ThisAddIn.Application.ActiveDocument.SaveAs2(dlgSaveFile.FileName);
                    MessageBox.Show("Le fichier " + Globals.ThisAddIn.Application.ActiveDocument.Name + " a été correctement enregistrer comme modèle.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } catch(Exception ex)
                {
                    MessageBox.Show("Erreur lors de l'enregistrement du fichier " + Globals.ThisAddIn.Application.ActiveDocument.Name + " comme modèle." + Environment.NewLine + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                RefreshActiveTabRibbonParameters(sender);
            }
        }


        private void btnMaj_Click(object sender, RibbonControlEventArgs e)
        {
            // The "Versions" parameter set is disposed when this block ends.
            using (var param = new Parametres("Versions"))
            {
                // An empty VersionNew means no newer version is available.
                if (!string.IsNullOrEmpty(param.GetParametre(ParamName.VersionNew)))
                {
                    bool majPay = param.GetBooleanParametre(ParamName.VersionMajProgrammee);
                    // Installations flagged as TSE cannot update themselves, so the user is sent
                    // to their IT department.
                    if (param.GetBooleanParametre(ParamName.IsInstallTSE))
                    {
                        MessageBox.Show(@"Contactez votre service informatique pour faire la mise à jour.", "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else if (!majPay)
                    {
                        MessageBox.Show(@"Rappel : la mise à jour se fera à la fermeture de Word et Excel." + Environment.NewLine + "Si vous souhaitez la faire dès maintenant, vous devez fermer Word et Excel.", "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Schedules the update for when Word and Excel close, then changes the
                        // button and hides the alert so a second click takes the already-scheduled
                        // branch.
                        param.SetParametre(ParamName.VersionMajProgrammee, "true");
                        btnMaj.Image = Properties.Resources.ico_version_maj_programmee;
                        btnMaj.Label = "MAJ programmée à la fermeture de Word et Excel";
                        btnAlerte.Visible = false;
                    } else
                    {
                        MessageBox.Show(@"La mise à jour est déjà programmée à la fermeture de Word et Excel." + Environment.NewLine + "Si vous souhaitez la faire dès maintenant, vous devez fermer Word et Excel.", "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                } else
                {
                    MessageBox.Show(@"Votre version est déjà à jour.", "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnParamsDigiposte_Click(object sender, RibbonControlEventArgs e)
        {
            // Opens the parameter screen for the Digiposte settings.
            AfficheParametre(ThisAddIn.ParametersType.Digiposte);
        }
    }
}
