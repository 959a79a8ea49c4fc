/*
 * Ribbon event handlers keep the shared _RibbonParameters and the ribbon controls in step with the
 * chosen send mode, and build a French summary of the sending options. cboTypeLettre_TextChanged
 * writes the selected mode into _RibbonParameters.SendMode before calling ActiveOption, because
 * ActiveOption reads that value to enable, force or reset envelope, colour, flyleaf, archiving,
 * return-envelope and AR settings. The Digiposte path goes through ActiveOptionDigiposte instead
 * and does not update SendMode from its combo. ConstruitOption then reads the same parameters,
 * plus attachment and circuit state, to produce the recap text. Settings come from _ParamDllActif
 * and from the add-in's ParamDllGlobal.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Microsoft.VisualStudio.Tools.Applications.Runtime;
using ZALLELOR.MOFDll;
using Excel = Microsoft.Office.Interop.Excel;

using ZALLELOR.ClassLibrary;
using ZALLELOR.WebServicesWrapper.ToolsService;
using log4net;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        #region btnStatutMaileva

        private void btnStatutZenrevio_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The wait dialog is shown first, and DoEvents lets it paint before the blocking work
            // starts.
            this.dlgWaitGlobal = Globals.ThisAddIn.StartWait("Ouverture en cours...");
            Application.DoEvents();
            // Cell A1 of the active sheet holds the send name with a fixed label in front of it.
            // Removing that label turns "Nom de l'envoi : Relances" into "Relances", which is then
            // passed to the search.
            string nomEnvoi = Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Text;

            nomEnvoi = Utils.IsNull(nomEnvoi, "").Replace("Nom de l'envoi : ", "");

            ZALLELOR.MOFDll.frmEnvois f = new ZALLELOR.MOFDll.frmEnvois();

            // The wait dialog is closed before OuvreRecherche is called, so it is gone by the time
            // the search opens.
            Globals.ThisAddIn.StopWait(dlgWaitGlobal);
            Application.DoEvents();
            // The user-name and user-id lists are split on ';' into two arrays that are passed
            // side by side. For the login, password and user name, the connection's or current
            // value is paired through Utils.IsNull with the matching global parameter.
            f.OuvreRecherche(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ListeUserName).Split(';'),
                             Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ListeUserId).Split(';'),
                             _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierEnvoyer),
                             Utils.IsNull(this.co.Login, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.User)), 
                             Utils.IsNull(this.co.Password, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Pwd, "", true)), 
                             nomEnvoi, 
                             Utils.IsNull(this.CurrentUserName, Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.UserName))); 
        }

#endregion

        /// <summary>
        /// Permet de déterminer le type d'enveloppe à utliser
        /// Petit format, simple ou double fenêtre ou Grand format avec feuillet séparateur
        /// </summary>
        /// <param name="NombrePage"></param>
        /// <returns></returns>
        private MlvEnvelopeType TypeEnveloppe(int NombrePage)
        {
            // The label's start is compared, ignoring case. Any label starting with "Grand" gives
            // the large no-window envelope, and every other label, empty included, gives the small
            // single-window one. NombrePage is not used.
            if (this._RibbonParameters.EnveloppeType.ToUpper().StartsWith("GRAND"))
                return MlvEnvelopeType.BIG_NO_WINDOW;
            else
                return MlvEnvelopeType.SMALL_SIMPLE_WINDOW;
        }

        

        
        /// <summary>
        /// Recherche le fichier de fond de page portant le nom passé en paramètre
        /// </summary>
        /// <param name="fondPage"></param>
        /// <returns></returns>
        public string RechercheFichierFondDePage(string fondPage)
        {
            // Stays empty when no file in the folder matches, so callers get "" rather than null.
            string path = "";

            // An absent folder makes GetFiles throw DirectoryNotFoundException, so this method
            // needs a valid DossierFondDePage setting.
            DirectoryInfo d = new DirectoryInfo(_ParamDllActif.GetParametre(ParamName.DossierFondDePage));
            foreach (FileInfo f in d.GetFiles())
            {
                // The file name without its extension is compared exactly and case-sensitively.
                // "Entete.pdf" matches "Entete" but not "entete". Files with no extension are
                // compared by their full name.
                if (fondPage == (f.Extension == "" ? f.Name : f.Name.Replace(f.Extension, "")))
                {
                    path = f.FullName;
                    // The first match returned by GetFiles wins, and any later files with the same
                    // base name are ignored.
                    break;
                }
            }

            return path;
        }

        private void chkRectoVerso_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The warning appears only when a background page other than "Aucun" is set and the
            // box has just been checked. Unchecking shows nothing, and the box is never reverted.
            if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun") != "Aucun" && ((Microsoft.Office.Tools.Ribbon.RibbonCheckBox)sender).Checked)
                MessageBox.Show("ATTENTION ! Vous avez associé un fond de page aux documents à envoyer. Si vous modifiez cette option, vous devez refaire votre import afin de positionner correctement le fond de page.", "Maileva Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #region btnAutresOptions

        private void btnAutresOptions_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // Sauvegarde courrier actif
            this.InitialiseRibbonParameters(sender);

            // ShowDialog blocks until the options form closes. The refresh below runs whether the
            // user confirmed or cancelled.
            AutresOptions f = new AutresOptions();
            f.ShowDialog();

            Application.DoEvents();
            // En cas d'annulation, on recharge le paramétrage du type de courrier
            this.RefreshActiveTabRibbonParameters(sender);
        }


        #endregion

        
        

        /// <summary>
        /// Builds a multi-line recap. CountPapier and CountDemat are read only in the Maileva
        /// facture branch, and the result always ends with a newline followed by two spaces.
        /// </summary>
        private string ConstruitOption(int CountLigne, int CountPapier = 0, int CountDemat = 0)
        {
            string Option = "";

            // Invoice mode lists paper and dematerialised invoices separately, with deeper
            // indentation for their sub-options.
            if (Outils.IsMailevaFacture(_RibbonParameters.SendMode))
            {
                string s1 = "     - " + CountPapier.ToString() + " facture(s) papier";
                // This line is built every time but appended only when CountDemat is above zero.
                string s2 = "     - " + CountDemat.ToString() + " facture(s) dématérialisée(s)" + Environment.NewLine + "         Avec archivage 11 ans";
                string s3 = "";
                string s4 = "";

                // Colour, envelope, duplex and the related sub-options appear only when there are
                // paper invoices. With CountPapier 0, Option is still empty when the
                // dematerialised line is added.
                if (CountPapier > 0)
                {
                    s3 = this._RibbonParameters.Color ? "         Couleur" : "         Noir et blanc";
                    s4 = "         " + this._RibbonParameters.EnveloppeType;
                    // s5 always starts as "Recto" or "Recto verso", so each later option is placed
                    // on its own new line.
                    string s5 = this._RibbonParameters.RectoVerso ? "         Recto verso" : "         Recto";

                    // The flyleaf mention applies only to small ("Petit") envelopes outside LR
                    // Copro.
                    if (this._RibbonParameters.EnveloppeType.Contains("Petit") && !Outils.IsLRCopro(_RibbonParameters.SendMode) && this._RibbonParameters.FlyLeaf)
                    {
                        if (s5 != "")
                            s5 += Environment.NewLine;
                        s5 += "         Avec page porte-adresse";
                    }
                    if (this._RibbonParameters.GestionPND)
                    {
                        if (s5 != "")
                            s5 += Environment.NewLine;
                        s5 += "         Avec gestion des PND";
                    }
                    if (this._RibbonParameters.StandardArchivage.ToLower() != "aucun")
                    {
                        if (s5 != "")
                            s5 += Environment.NewLine;
                        s5 += "         Avec archivage " + this._RibbonParameters.StandardArchivage;
                    }
                    // The return-envelope flag is read through the ribbon instance that Globals
                    // exposes, not through this.
                    if (Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour)
                    {
                        if (s5 != "")
                            s5 += Environment.NewLine;
                        s5 += "         Avec enveloppe retour (Code : " + _RibbonParameters.EnveloppeRetourCode + ")";
                    }
                    Option = s1 + Environment.NewLine +
                                  s3 + Environment.NewLine +
                                  s4 + Environment.NewLine +
                                  s5;
                }
                if (CountDemat > 0)
                {
                    if (Option != "")
                        Option += Environment.NewLine;
                    Option += s2;
                }
                // The attachment count comes from the add-in's GlobalFiles, which is shared across
                // the sending and not held in _RibbonParameters.
                if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                {
                    if (Option != "")
                        Option += Environment.NewLine;
                    Option += "     - " + Globals.ThisAddIn.GlobalFiles.Count().ToString() + " annexe(s) jointe(s)";
                }
                // An insert page counts as set when PageToInsertFullName is something other than
                // "Aucun". Its short name then comes from PageToInsert.FileName.
                if (Utils.IsNull(_RibbonParameters.PageToInsertFullName, "Aucun") != "Aucun")
                {
                    if (Option != "")
                        Option += Environment.NewLine;
                    Option += "         Avec fichier " + _RibbonParameters.PageToInsert.FileName + " joint au verso " + _RibbonParameters.PageToInsertWhere;
                }
                // A validation circuit is listed when the circuits combo shows something other
                // than "Aucun". Automatic or manual sending is read from the global
                // EnvoiAutomatique flag.
                if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                {
                    if (Option != "")
                        Option += Environment.NewLine;
                    var envoiAutomatique = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.EnvoiAutomatique);
                    string circuitAutomatique = envoiAutomatique ? "Envoi automatique" : "Envoi manuel";
                    Option += "     - Circuit de validation : " + cboCircuits.Text + " (" + circuitAutomatique + ")";
                }
                // In invoice mode the count sits on the header line itself. For example,
                // CountLigne 4, CountPapier 0 and CountDemat 4, with no attachments, insert page
                // or circuit, give "Récapitulatif de l'envoi : 4 envois(s) Maileva", then the
                // dematerialised line with its 11-year archiving line, then the trailing newline.
                Option = "Récapitulatif de l'envoi : " + CountLigne.ToString() + " envois(s) Maileva" + Environment.NewLine +
                        Option;
            }
            else
            {
                string s3 = "";
                string s4 = "";

                // LR Copro gets no colour or envelope lines, since ActiveOption forces those
                // values for that mode.
                if (!Outils.IsLRCopro(_RibbonParameters.SendMode))
                {
                    s3 = this._RibbonParameters.Color ? "     - Couleur" : "     - Noir et blanc";
                    s4 = "     - " + _RibbonParameters.EnveloppeType;
                }
                string s5 = this._RibbonParameters.RectoVerso ? "     - Recto verso" : "     - Recto";

                if (this._RibbonParameters.EnveloppeType.Contains("Petit") && !Outils.IsLRCopro(_RibbonParameters.SendMode) && this._RibbonParameters.FlyLeaf)
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec page porte-adresse";
                }
                // Paper PND handling is shown only outside LREL, while the digital PND line and
                // the customer-reference line below are shown only for LREL.
                if (this._RibbonParameters.GestionPND & !Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec gestion des PND";
                }
                if (this._RibbonParameters.ElectronicPND & Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec gestion numérique des PND";
                }
                if (this._RibbonParameters.PrintCustomerRef && Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec impression de la réf. interne";
                }
                if (this._RibbonParameters.StandardArchivage.ToLower() != "aucun")
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    // On the Digiposte tab the standard archiving line is labelled as employer
                    // archiving, and a separate Digiposte archiving line is always added after it.
                    if (this.ActiveTab == ThisAddIn.ParametersType.Digiposte)
                        s5 += "     - Avec archivage employeur " + this._RibbonParameters.StandardArchivage;
                    else
                        s5 += "     - Avec archivage " + this._RibbonParameters.StandardArchivage;
                }
                if (this.ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec archivage Digiposte " + this._RibbonParameters.DigiposteArchivage;

                }
                // The return envelope is never listed for LREL, even when UseEnveloppeRetour is
                // set.
                if (Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour && !Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec enveloppe retour (Code : " + _RibbonParameters.EnveloppeRetourCode + ")";
                }
                if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - " + Globals.ThisAddIn.GlobalFiles.Count().ToString() + " annexe(s) jointe(s)";
                }
                if (Utils.IsNull(_RibbonParameters.PageToInsertFullName, "Aucun") != "Aucun")
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    s5 += "     - Avec fichier " + _RibbonParameters.PageToInsert.FileName + " joint au verso " + _RibbonParameters.PageToInsertWhere;
                }
                if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                {
                    if (s5 != "")
                        s5 += Environment.NewLine;
                    var envoiAutomatique = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.EnvoiAutomatique);
                    string circuitAutomatique = envoiAutomatique ? "Envoi automatique" : "Envoi manuel";
                    s5 += "     - Circuit de validation : " + cboCircuits.Text + " (" + circuitAutomatique + ")";
                }
                string Affranchissement;
                // On Digiposte the postage line is worded as applying only if the item goes out on
                // paper.
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                    Affranchissement = "     - Affranchissement si envoi papier : ";
                else
                    Affranchissement = "     - Affranchissement : ";


                // The envelope line s4 is left out for both LR Copro and LREL, and the colour line
                // s3 only for LR Copro. The electronic AR line is inserted just after postage when
                // ElectronicAR is set.
                Option = Affranchissement + _RibbonParameters.SendMode + Environment.NewLine +
                            (_RibbonParameters.ElectronicAR ? "     - Gestion électronique des AR" + Environment.NewLine : "") +
                            (!Outils.IsLRCopro(_RibbonParameters.SendMode) ? s3 + Environment.NewLine : "") +
                            (!Outils.IsLRCopro(_RibbonParameters.SendMode) && !Outils.IsLREL(_RibbonParameters.SendMode) ? s4 + Environment.NewLine : "") +
                            s5;

                // The header differs by tab: Digiposte counts "envois(s) Digiposte", other tabs
                // count "courrier(s) Maileva", each on its own line under the title.
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                    Option = "Récapitulatif de l'envoi : " + Environment.NewLine +
                        "     - " + CountLigne.ToString() + " envois(s) Digiposte" + Environment.NewLine +
                        Option;
                else
                    Option = "Récapitulatif de l'envoi : " + Environment.NewLine +
                        "     - " + CountLigne.ToString() + " courrier(s) Maileva" + Environment.NewLine +
                        Option;
            }
            Option += Environment.NewLine + "  ";
            return Option;
        }



        #region cboTypeLettre_TextChanged

        private void cboTypeLettre_TextChanged(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The same handler serves both the Maileva and the Digiposte type combos, which are
            // told apart by a control name containing "digiposte".
            Microsoft.Office.Tools.Ribbon.RibbonComboBox cbo = (Microsoft.Office.Tools.Ribbon.RibbonComboBox)sender;
            if (cbo.Name.ToLower().Contains("digiposte"))
                this.ActiveOptionDigiposte();
            else
            {
                // SendMode must be written before ActiveOption, because every rule inside it reads
                // this value.
                this._RibbonParameters.SendMode = cbo.Text;
                this.ActiveOption();
            }

            if (Outils.IsMailevaFacture(this._RibbonParameters.SendMode))
            {
                // A sheet whose document property mentions "Regroupement" came from a grouped
                // import. In that case Maileva facture is refused and the combo goes back to the
                // configured TypeCourrier, with "Courant (J+3)" as the default, after mapping it
                // through GetSendingModeWithDescendingCompatibility.
                if (Utils.IsNull(Utils.ReadDocumentProperty(Globals.ThisAddIn.Application.ActiveSheet.Name), "").Contains("Regroupement"))
                {
                    MessageBox.Show("Vous ne pouvez pas sélectionner Maileva facture après avoir fait un regroupement lors de votre import.", "Maileva Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cboTypeLettre.Text = Outils.GetSendingModeWithDescendingCompatibility(_ParamDllActif.GetParametre(ParamName.TypeCourrier, "Courant (J+3)"));
                }
            }
        }

        /// <summary>
        /// Applies the rules of the current SendMode to the envelope, colour, flyleaf, archiving,
        /// PND, return envelope, identification and electronic AR settings, and finishes by
        /// refreshing export rights.
        /// </summary>
        public void ActiveOption()
        {
            this.cboTypeEnveloppe.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode);
            chkCouleur.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode);
            // A return envelope is used only when a code is set and the mode is neither LR Copro
            // nor lettre suivie.
            this._RibbonParameters.UseEnveloppeRetour = !string.IsNullOrEmpty(this._RibbonParameters.EnveloppeRetourCode) && !Outils.IsLRCopro(_RibbonParameters.SendMode) && !Outils.IsLettreSuivie(_RibbonParameters.SendMode);

            // Active gènération ou non d'enveloppe selon le type de recommandée
            if (Outils.IsLRCopro(_RibbonParameters.SendMode))
            {
                // LR Copro forces the large C4 envelope, black and white and no return envelope,
                // and the flyleaf ends up checked.
                this.chkFlyLeaf.Checked = false;
                this.cboTypeEnveloppe.Text = "Grand format A4 (C4) - 4 feuilles min.";
                this.chkCouleur.Checked = false;
                this.chkFlyLeaf.Checked = true;
                this._RibbonParameters.UseEnveloppeRetour = false;
            }
            else if (!this.cboTypeEnveloppe.Text.Contains("Petit"))
                this.chkFlyLeaf.Checked = true;

            // Old registered mail and LREL share the restricted envelope list and archiving
            // choices. PND handling is switched on for LREL and off for the other registered
            // modes.
            if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode))
            {
                this._RibbonParameters.GestionPND = Outils.IsLREL(_RibbonParameters.SendMode);
                if (Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    //petit format force pour LRE+LSE
                    _RibbonParameters.EnveloppeType = "Petit format (DL) - Simple fenêtre";
                    // For LREL, the parameter and the combo are both set to the simple-window
                    // small envelope and the combo is locked.
                    this.cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
                    this.cboTypeEnveloppe.Enabled = false;
                    
                }
                else
                {
                    this.cboTypeEnveloppe.Enabled = true;
                }
                // Registered modes accept only "3 ans", "6 ans" or "10 ans". Any other value, such
                // as "Aucun" or "11 ans", becomes "3 ans".
                if (this._RibbonParameters.StandardArchivage != "3 ans" && this._RibbonParameters.StandardArchivage != "6 ans" && this._RibbonParameters.StandardArchivage != "10 ans")
                    this._RibbonParameters.StandardArchivage = "3 ans";


                // The list is rebuilt with only simple-window small and C4 envelopes. A selected
                // double-window envelope, which is not offered here, falls back to simple window.
                Microsoft.Office.Tools.Ribbon.RibbonDropDownItem item2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                cboTypeEnveloppe.Items.Clear();
                item2.Label = "Petit format (DL) - Simple fenêtre";
                this.cboTypeEnveloppe.Items.Add(item2);
                item2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                item2.Label = "Grand format A4 (C4) - 4 feuilles min.";
                this.cboTypeEnveloppe.Items.Add(item2);
                if (this.cboTypeEnveloppe.Text == "Petit format (DL) - Double fenêtre")
                    this.cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
            }
            else
            {
                // Only Maileva facture may keep "11 ans": it moves any archiving other than
                // "Aucun" to "11 ans", while the other modes turn "11 ans" into "Aucun".
                if (Outils.IsMailevaFacture(this._RibbonParameters.SendMode))
                {
                    if (this._RibbonParameters.StandardArchivage != "Aucun" && this._RibbonParameters.StandardArchivage != "11 ans")
                        this._RibbonParameters.StandardArchivage = "11 ans";
                }
                else
                {
                    if (this._RibbonParameters.StandardArchivage == "11 ans")
                        this._RibbonParameters.StandardArchivage = "Aucun";
                }
                // pas recommandee
                Microsoft.Office.Tools.Ribbon.RibbonDropDownItem item2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                // Non-registered modes get all three envelope choices, and the current text is
                // kept as it is.
                cboTypeEnveloppe.Items.Clear();
                item2.Label = "Petit format (DL) - Simple fenêtre";
                this.cboTypeEnveloppe.Items.Add(item2);
                item2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                item2.Label = "Petit format (DL) - Double fenêtre";
                this.cboTypeEnveloppe.Items.Add(item2);
                item2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                item2.Label = "Grand format A4 (C4) - 4 feuilles min.";
                this.cboTypeEnveloppe.Items.Add(item2);
            }
            // This is computed after the envelope text may have been forced above, so the flyleaf
            // box follows the final envelope: enabled only for small envelopes outside LR Copro.
            this.chkFlyLeaf.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode) && this.cboTypeEnveloppe.Text.Contains("Petit");

            // Active ou non des combos / checkbox
            this.cboAction.Enabled = true;
            this.cboIdentification.Enabled = true;

            // Custom circuits and sign-and-send actions clear and lock identification, and
            // face-to-face locks it to a handwritten signature. Any other action leaves it
            // editable.
            if (this.cboAction.Text == "Circuits personnalisés" || this.cboAction.Text == "Signer et envoyer")
            {
                this.cboIdentification.Text = "Aucun";
                this.cboIdentification.Enabled = false;
            }
            else if (this.cboAction.Text == "Face à face")
            {
                this.cboIdentification.Text = "Signature manuscrite";
                this.cboIdentification.Enabled = false;
            }

            // Electronic AR is kept only for LR Copro or old registered mail with AR, and is
            // cleared for every other mode.
            if (!(Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsOldRecommandeeAR(_RibbonParameters.SendMode)))
                this._RibbonParameters.ElectronicAR = false;
            else if (!this._RibbonParameters.ElectronicAR)
            {
                // When the mode allows electronic AR but it is off, the user is asked whether to
                // keep it. This happens only if the active parameters or the document property
                // enable it, and only a Yes turns it on.
                if (_ParamDllActif.GetBooleanParametre(ParamName.GestionARElectronique) || Utils.ReadDocumentProperty(ParamName.GestionARElectronique) == "True")
                {
                    if(MessageBox.Show("Souhaitez-vous conserver l'option Gestion électronique des AR ?", "Maileva Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _log.Info("Activation gestion électronique des AR sur demande utilisateur.");
                        this._RibbonParameters.ElectronicAR = true;
                    }
                }
            }
            

            // Active ou non des droits d'export sur des menus
            this.ActiveDroits(false);
        }
        #endregion

        /// <summary>
        /// Digiposte counterpart of ActiveOption. It reads the Digiposte combos rather than
        /// SendMode, and never uses a return envelope.
        /// </summary>
        public void ActiveOptionDigiposte()
        {
            this.chkFlyleafDigiposte.Enabled = this.cboTypeEnveloppeDigiposte.Text.Contains("Petit");
            this._RibbonParameters.UseEnveloppeRetour = false;
            // Any send mode other than "digiposte - autres", compared ignoring case, counts as a
            // pay slip with fixed "50 ans" archiving. The "autres" mode takes its archiving period
            // from the ArchivageDigiposte setting.
            if (this.cboModeEnvoiDigiposte.Text.ToLower() != "digiposte - autres")
            {
                this._RibbonParameters.DigipostePayList = true;
                this._RibbonParameters.DigiposteOther = false;
                this._RibbonParameters.DigiposteArchivage = "50 ans";
            }
            else
            {
                this._RibbonParameters.DigipostePayList = false;
                this._RibbonParameters.DigiposteOther = true;
                this._RibbonParameters.DigiposteArchivage = this._ParamDllActif.GetParametre(ParamName.ArchivageDigiposte);
            }
            // Force le feuillet séparateur hors petit format
            if (!this.cboTypeEnveloppeDigiposte.Text.Contains("Petit"))
                this.chkFlyleafDigiposte.Checked = true;

            // Gestion archivage
            if (this._RibbonParameters.StandardArchivage == "11 ans")
                this._RibbonParameters.StandardArchivage = "Aucun";

        }
    }
}
