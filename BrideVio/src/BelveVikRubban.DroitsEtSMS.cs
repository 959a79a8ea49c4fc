/*
 * Part of the ribbon class that trims printing and mailing options to the user's rights and sends
 * one SMS per worksheet row through the tools web service. ActiveDroits reads the add-in's rights
 * string and uses RetireOptions to remove combo-box choices by label. The SMS send button first
 * runs ControlParam, which fills NumLigne and the column fields that both row passes read. The
 * first pass counts rows to send and handles earlier errors, and the second sends each row whose
 * result cell is empty and writes the service reply into that cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.ClassLibrary;
using Microsoft.Office.Interop.Excel;
using Environment = System.Environment;
using System.Data;
using System.IO;
using System.Linq;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        #region FormsLoadEvents
        /// <summary>
        /// Initialisation true also filters the letter-type list; with false, only the checkboxes
        /// and the envelope list are touched. Nothing happens when the rights string is null or
        /// empty.
        /// </summary>
        public void ActiveDroits(bool Initialisation)
        {
            // Every right test below is a substring search on one string, not a lookup of separate
            // tokens.
            if (string.IsNullOrEmpty(Globals.ThisAddIn.Droits) == false)
            {
                // ANDing with the current state means a right can only disable a checkbox, never
                // re-enable one that was already off.
                this.chkCouleur.Enabled = this.chkCouleur.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_COLOR");
                this.chkRectoVerso.Enabled = this.chkRectoVerso.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_DUPLEX");
                this.chkFlyLeaf.Enabled = this.chkFlyLeaf.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF");
                // ActiveOption rebuilds the envelope list, so its rule applies on every pass.
                if (!Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF"))
                    RetireOptions(this.cboTypeEnveloppe, l => l.StartsWith("Grand"));
                // Items are removed by their label, whatever their position in the list.
                if (Initialisation)
                {
                    // "Courant (J+3)" stays if either the standard class or the large-account
                    // letter class is granted.
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_STANDARD") && !Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_LETTRE_GRAND_COMPTE"))
                        RetireOptions(this.cboTypeLettre, l => l == "Courant (J+3)");
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_ECOPLI_GRAND_COMPTE"))
                        RetireOptions(this.cboTypeLettre, l => l == "Economique (J+4)");
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_RECOMMANDE"))
                        RetireOptions(this.cboTypeLettre, Outils.IsOldRecommandee);
                    if (!Globals.ThisAddIn.Droits.Contains("REALESTATE"))
                        RetireOptions(this.cboTypeLettre, Outils.IsLRCopro);
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING"))
                        RetireOptions(this.cboTypeLettre, Outils.IsZenrevioFacture);
                }
            }
        }

        /// <summary>
        /// Retire de la liste les choix dont le libellé répond à la règle.
        /// </summary>
        private void RetireOptions(RibbonComboBox Liste, Func<string, bool> Regle)
        {
            // ToList copies the matching items first, so removing them does not change the
            // collection while it is being enumerated.
            foreach (RibbonDropDownItem Item in Liste.Items.Where(i => Regle(i.Label)).ToList())
                Liste.Items.Remove(Item);
        }
        #endregion

        #region FormsEvents
        /// <summary>
        /// Shared by several envelope combos: a sender whose name contains "digiposte", in any
        /// case, gets the Digiposte option logic, and any other sender gets the general one.
        /// </summary>
        private void cboTypeEnveloppe_TextChanged(object sender, RibbonControlEventArgs e)
        {
            if (((RibbonComboBox)sender).Name.ToLower().Contains("digiposte"))
                ActiveOptionDigiposte();
            else
                ActiveOption();
        }
        #endregion

        #region SMSEvents
        /// <summary>
        /// Stores the message cell address, the title row number and the phone column as document
        /// properties, so the settings stay with the workbook.
        /// </summary>
        private void btnSaveSMSParametres_Click(object sender, RibbonControlEventArgs e)
        {
            ((clsFunction)Utils).WriteDocumentProperty(ZALLELOR.MOFDll.ParamName.MsgCellule, txtTexteSMS.Text);
            ((clsFunction)Utils).WriteDocumentProperty(ZALLELOR.MOFDll.ParamName.SMSLigneTitre, txtNumLigneSMS.Text);
            ((clsFunction)Utils).WriteDocumentProperty(ZALLELOR.MOFDll.ParamName.TelColonne, cboPortableSMS.Text);
        }
        
        //Execution de la requete
        private void btnLancer_Click(object sender, RibbonControlEventArgs e)
        {
            // An empty string means the parameters passed every check, and ControlParam has also
            // refreshed NumLigne and the column fields used below.
            String lcResult = ControlParam();
            int RetourEnvoi = 0;
            // Counts consecutive rows with no phone number: an empty row that finds it already at
            // 5 (the sixth in a row) stops the scan.
            int nbLignVide = 0;
            string Message = "";
            Boolean bErreur = false;
            Boolean bContinue = true;
            Boolean bRefaire = false;
            Boolean bRefaireFinal = false;
            // Disabled during the run to block a second click; the finally block turns it back on
            // even if an exception escapes.
            btnLancer.Enabled = false;
            try
            {

            // Si pas de message -> on controle le parametrage
            if (lcResult == "")
            {
                // On recupere l'onglet actif 
                Worksheet osheet = ((Worksheet)Globals.ThisAddIn.Application.ActiveSheet);
                // The message template is read from the cell address typed in the ribbon, on the
                // active sheet.
                Range nomsms = osheet.Range[txtTexteSMS.Text];
                SendKeys.Send("{ESC}");
                System.Windows.Forms.Application.DoEvents();
                if (nomsms.Text != "")
                {
                    // lignes de la colonne sms
                    foreach (Range rrow in osheet.Rows)
                    {
                        // Only rows below the title row are handled, e.g. NumLigne "1" starts at
                        // row 2.
                        if (rrow.Row >= int.Parse(NumLigne) + 1)
                        {
                            // Range["C1"] on a row range is relative to that row, so this reads
                            // the phone column of the current row, not row 1.
                            if (rrow.Range[cboPortableSMS.Text + "1"].Text != "")
                            {
                                nbLignVide = 0;
                                String Verif = osheet.Range[string.Concat(Resultat, rrow.Row)].Text;
                                // Rows with no result yet are counted as pending sends.
                                if (Utils.IsNull(Verif, "") == "")
                                    RetourEnvoi = RetourEnvoi + 1;
                                if (Utils.IsNull(Verif, "").Contains("Erreur") & bContinue == true)
                                {
                                    // Defaults to Yes so that, once "resend all" is chosen, later
                                    // error rows are resent without a prompt.
                                    DialogResult res = DialogResult.Yes;
                                    if (bRefaireFinal == false)
                                    {
                                        rrow.Select();
                                        res = System.Windows.Forms.MessageBox.Show("L'envoi précédent de la ligne n° " + rrow.Row + " est en erreur. Souhaitez-vous relancer l'envoi ?" + Environment.NewLine + "Annuler pour ne plus relancer les erreurs.", "Zenrevio Office", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    }
                                    // Yes resends this row, No leaves its error in place so the
                                    // second pass skips it, and Cancel stops all further error
                                    // prompts for this run.
                                    if (res != DialogResult.Cancel)
                                    {
                                        if (res == DialogResult.Yes)
                                        {
                                            // The "resend all following errors" question is asked
                                            // only after the first Yes.
                                            if (bRefaire == false)
                                            {
                                                if ((System.Windows.Forms.MessageBox.Show("Souhaitez-vous relancer toutes les lignes en erreur suivantes ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                                                    bRefaireFinal = true;
                                                bRefaire = true;
                                            }
                                            // The old result is kept in the last-error column,
                                            // then cleared so the second pass, which only sends
                                            // rows with an empty result, picks this row up.
                                            osheet.Range[LastErreur + rrow.Row].Value = osheet.Range[Resultat + rrow.Row].Value;
                                            osheet.Range[Resultat + rrow.Row].Value = "";
                                            RetourEnvoi = RetourEnvoi + 1;
                                        }
                                    }
                                    else
                                    {
                                        bContinue = false;
                                    }
                                }
                            }
                            else
                            {
                                if (nbLignVide >= 5)
                                    break;
                                else
                                    nbLignVide = nbLignVide + 1;
                            }
                        }
                    }
                                    
                    if (RetourEnvoi > 0)
                    {
                        LanceEnvoi le = new LanceEnvoi()
                        {
                            InfosEnvoi = "Confirmez-vous l'envoi de " + RetourEnvoi + " SMS"
                        };
                        le.ShowDialog();
                        // ModalResult is true only when the user confirmed in the dialog;
                        // otherwise nothing is sent.
                        if (le.ModalResult)
                        {
                            // Cell A1 of the sheet receives the send name.
                            Globals.ThisAddIn.Application.ActiveSheet.Range["A1"].Value = "Nom de l'envoi : " + _RibbonParameters.NomEnvoi;
                            dlgWait wait = Globals.ThisAddIn.StartWait("");
                            // Identifiants du compte repris des paramètres tant qu'aucun n'est connu
                            if (Utils.IsNull(co.Login, "") == "")
                            {
                                co.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.User, "", false);
                                co.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.Pwd, "", true);
                                co.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.UserName, "", false);
                            }
                            ZALLELOR.WebServicesWrapper.ToolsService.RetourEnvoiCourrier result = new ZALLELOR.WebServicesWrapper.ToolsService.RetourEnvoiCourrier();
                            // Same row walk as the first pass: start below the title row and stop
                            // on the sixth consecutive row with no phone.
                            foreach (Range rrow in osheet.Rows)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (rrow.Row >= int.Parse(NumLigne) + 1)
                                {
                                    if (rrow.Range[cboPortableSMS.Text + "1"].Text != "")
                                    {
                                        nbLignVide = 0;
                                        // A non-empty result means the row was already sent or
                                        // kept its earlier error, so it is not sent again.
                                        if ((rrow.Range[Resultat + "1"].Text == ""))
                                        {
                                            try
                                            {
                                                // The template in the message cell is filled with
                                                // values from the current row.
                                                Message = Utils.RetourneMessageWithVariable(nomsms.Cells.Value, rrow);
                                                ParametresSMS parametre = new ParametresSMS();
                                                parametre.Message = Message;
                                                parametre.MobileExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpMobile, "", false);
                                                parametre.MobileDestinataire = rrow.Range[cboPortableSMS.Text + "1"].Text;
                                                parametre.TypeSMS = ZALLELOR.WebServicesWrapper.ToolsService.MlvOfferType.Premium;
                                                // A new service client is created and disposed for
                                                // each row sent.
                                                using (ZALLELOR.WebServicesWrapper.ToolsService.ToolsService dar1 = ZALLELOR.WebServicesWrapper.ToolsService.ToolsService.Create())
                                                {
                                                    result = dar1.EnvoiZenrevioSMS(this.co, parametre);
                                                }
                                                // Written as "MediaId : Message"; a reply message
                                                // containing "Erreur" makes a later run offer the
                                                // row for resending.
                                                rrow.Range[Resultat + "1"].Value = result.MediaId + " : " + result.Message;
                                                if (result.Message.Contains("Erreur"))
                                                    bErreur = true;
                                            }
                                            catch (Exception err)
                                            {
                                                bErreur = true;
                                                // The exception text is written as the result,
                                                // prefixed with "Erreur" so a later run offers the
                                                // row for resend.
                                                rrow.Range[Resultat + "1"].Value = "Erreur : " + err.Message;
                                            }
                                        }
                                        // Each row with a phone number is selected, so the sheet
                                        // follows the progress of the run.
                                        rrow.Select();
                                    }
                                    else
                                    {
                                        if (nbLignVide >= 5)
                                            break;
                                        else
                                            nbLignVide = nbLignVide + 1;
                                    }
                                }
                            }
                            Globals.ThisAddIn.StopWait(wait);
                            System.Windows.Forms.Application.DoEvents();
                        }
                        // The final message reports whether any row failed, from either the
                        // service reply or an exception.
                        if (bErreur)
                            System.Windows.Forms.MessageBox.Show("Traitement d'envoi de SMS terminé avec erreur(s).", "Envoi SMS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        else
                            System.Windows.Forms.MessageBox.Show("Traitement d'envoi de SMS terminé.", "Envoi SMS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Il n'y a aucun SMS à envoyer !", "Envoi SMS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("La cellule paramétrée pour contenir le message est vide", "Envoi SMS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(lcResult, "Envoi SMS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            }
            finally
            {
                btnLancer.Enabled = true;
            }
        }

        
        private string ControlParam()
        {
            NumLigne = txtNumLigneSMS.Text;
            // The column helpers run before any check can return, so they run on every call
            // whatever the outcome.
            ColonneResultat();
            ColonneStatut();
            ColonneLastErreur();

            // Controle des infos d'envoi
            if (txtTexteSMS.Text == "")
                return "Vous devez indiquer la cellule contenant le message !";
            // Requires one leading character from the class followed at once by a digit: "B4"
            // matches, while "AB4" fails because its second character is not a digit.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[a|A-z|Z][0-9]");
            if (regex.IsMatch(txtTexteSMS.Text) == false)
                return "La définition de la cellule contenant le message n'est pas correct ! Elle doit contenir une lettre et un chiffre au minimum";
            int oNum;
            // The title row must parse as an integer, because both send passes call int.Parse on
            // NumLigne.
            if (int.TryParse(NumLigne, out oNum) == false)
                return "Le paramètre de ligne des titres doit-être numérique !";
            if (Resultat == "")
                return "La colonne des résultats doit être créée !";
            if (Statut == "")
                return "La colonne des statuts doit être créée !";
            // The result column must differ from the phone column and from the status column, so
            // writing results overwrites neither.
            if (Resultat == cboPortableSMS.Text)
                return "La colonne des résultats ne peut être identique à la colonne des téléphones !";
            if (Resultat == Statut)
                return "La colonne des résultats ne peut être identique à la colonne des statut !";
            return "";
        }
        #endregion

        #region Refresh
        // Bouton générique pour rafraichier les statuts d'envois
        private void btnRefresh_Click(object sender, RibbonControlEventArgs e)
        {
            // Status refresh for sends of the "SMS" kind.
            GetStatutEnvoi("SMS");
        }
        #endregion

        #region FormsOpenForms
        private void btnParamSMS_Click(object sender, RibbonControlEventArgs e)
        {
            // Opens the parameters screen in its SMS mode.
            AfficheParametre(ThisAddIn.ParametersType.SMS);
        }
        #endregion
    }
}
