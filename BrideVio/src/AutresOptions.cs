/*
 * A settings dialog that edits options held in the ribbon's shared parameters object. On load it
 * copies each stored value into its control. It then enables, disables, clears or hides controls
 * according to the send mode, the active tab and the rights string, sometimes overwriting the
 * values it just loaded. Most values are written back only when the close button copies the
 * controls into the parameters. The verso-page checkbox is different: it writes the chosen file
 * and the ribbon's recto-verso checkbox at once, and uses the recto-verso state captured at load
 * to undo that.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZALLELOR.MOFDll;

namespace BrideVio
{
    public partial class AutresOptions : Form
    {
        private IContainer components;
        private Button btnClose;
        private Telerik.WinControls.UI.RadCheckBox chkPND;
        private Telerik.WinControls.UI.RadTextBox txtNotificationMail;
        private Telerik.WinControls.UI.RadLabel lblNotificationMail;
        private PictureBox h_pnd;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadDropDownList cboArchivageStandard;
        private Telerik.WinControls.UI.RadLabel labArchivageDigiposte;
        private Telerik.WinControls.UI.RadDropDownList cboArchivageDigiposte;
        private Panel panel4;
        private PictureBox h_pageauverso;
        private Label lblTitrePageVerso;
        private Telerik.WinControls.UI.RadCheckBox chkAddPage;
        private Telerik.WinControls.UI.RadDropDownList cboVerso;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private OpenFileDialog dlgFindFile;
        private Telerik.WinControls.UI.RadPanel radPanel5;
        private Telerik.WinControls.UI.RadPanel radPanel13;
        private PictureBox h_ARElectronique;
        private Telerik.WinControls.UI.RadCheckBox chkGestionARElectronique;
        private Panel panel14;
        private PictureBox h_EnveloppeRetour;
        private Telerik.WinControls.UI.RadTextBox txtCodeEnveloppeRetour;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Panel panel13;
        private Label label1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadPanel radPanel16;
        private PictureBox h_ajoutMarge;
        private Telerik.WinControls.UI.RadCheckBox chkAjoutMarge;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadPanel radPanel19;
        private PictureBox h_archivage;
        private Telerik.WinControls.UI.RadLabel lblArchivageStandard;
        private Panel pnlDigiposte;
        private Panel pnlOptionPapier;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private PictureBox h_PrintCustomerRef;
        private Telerik.WinControls.UI.RadCheckBox chkPrintCustomerRef;
        private Telerik.WinControls.UI.RadPanel radPanel6;
        private PictureBox h_electronicpnd;
        private Telerik.WinControls.UI.RadCheckBox chkElectronicPND;
        private Telerik.WinControls.UI.RadLabel radLabel6;

        /// <summary>
        /// Used here only to read the chosen verso file into a byte array in CherchePage.
        /// </summary>
        clsFunction Utils = new clsFunction();

        /// <summary>
        /// Ribbon recto-verso state as it was when the dialog loaded; restored when the user
        /// removes the inserted verso page.
        /// </summary>
        bool RectoVersoChecked;

        public AutresOptions()
        {
            InitializeComponent();
        }

        private void AutresOptions_Load(object sender, EventArgs e)
        {
            // Captured before anything in this dialog can change the ribbon checkbox, so removing
            // the page returns it to the user's setting from before the dialog opened.
            RectoVersoChecked = Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked;

            chkPrintCustomerRef.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.PrintCustomerRef;
            chkElectronicPND.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicPND;
            chkPND.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.GestionPND;
            // Undelivered-mail handling is allowed only when the send mode is none of the five
            // kinds tested. When it is disabled, the next line also unchecks it, so closing saves
            // false.
            chkPND.Enabled = !Outils.IsOldRecommandee(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && !Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && !Outils.IsZenrevioFacture(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && !Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && !Outils.IsLettreSuivie(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode);
            if (!chkPND.Enabled) { chkPND.Checked = false; }
            txtCodeEnveloppeRetour.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.EnveloppeRetourCode;
            // Customer reference and electronic undelivered-mail options exist only in LREL mode,
            // where the return-envelope code is also emptied and locked. In every other mode both
            // options are unchecked, so closing saves false for them.
            if (Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
            {
                chkPrintCustomerRef.Enabled = true;
                chkElectronicPND.Enabled = true;
                txtCodeEnveloppeRetour.Text = "";
                txtCodeEnveloppeRetour.Enabled = false;

            }
            else
            {
                chkPrintCustomerRef.Enabled = false;
                chkPrintCustomerRef.Checked = false;
                chkElectronicPND.Enabled = false;
                chkElectronicPND.Checked = false;
            }


            
            txtNotificationMail.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailNotification;
            cboArchivageStandard.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.StandardArchivage;
            cboArchivageDigiposte.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteArchivage;
            chkGestionARElectronique.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicAR;
            chkAjoutMarge.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.AjoutMarge;

            // Works on a local copy of the loaded value so it can be corrected for the mode before
            // being shown. This code expects the combo to hold at least five items.
            string ValeurArchivageVisible = cboArchivageStandard.Text;
            // In old recommandée or LREL mode, the first two items are disabled and any value
            // other than "3 ans", "6 ans" or "10 ans" is replaced. For example, a saved "Aucun"
            // becomes "3 ans". In other modes a saved "11 ans" becomes "Aucun".
            if (Outils.IsOldRecommandee(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) || Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
            {
                cboArchivageStandard.Items[0].Enabled = false;
                cboArchivageStandard.Items[1].Enabled = false;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;

                if ((ValeurArchivageVisible != "3 ans") && (ValeurArchivageVisible != "6 ans") && (ValeurArchivageVisible != "10 ans")) ValeurArchivageVisible = "3 ans";
            }
            else
            {
                cboArchivageStandard.Items[0].Enabled = true;
                cboArchivageStandard.Items[1].Enabled = true;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;
                if (ValeurArchivageVisible == "11 ans") ValeurArchivageVisible = "Aucun";
            }

            // The corrected text is what the close button will save, even if the user never
            // touches the combo.
            cboArchivageStandard.Text = ValeurArchivageVisible;

            // Electronic AR is offered only for LR copro or old recommandée with AR. Otherwise it
            // is also unchecked, so closing saves false.
            chkGestionARElectronique.Enabled = (Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) || Outils.IsOldRecommandeeAR(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode));
            if (!chkGestionARElectronique.Enabled) { chkGestionARElectronique.Checked = false; }

            // On the Digiposte tab, if neither pay-list nor other is set, pay-list is set directly
            // on the parameters, not on close. Without the other flag, Digiposte archiving is
            // locked to "50 ans" and standard items 1, 2 and 4 are disabled. This does not change
            // text already chosen for the standard combo.
            if (Globals.Ribbons.BelveVikRubban.ActiveTab == ThisAddIn.ParametersType.Digiposte)
            {
                pnlDigiposte.Visible = true;

                if (!Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList && !Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther)
                {
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList = true;
                }

                if (Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther)
                {
                    cboArchivageDigiposte.Enabled = true;
                }
                else
                {
                    cboArchivageDigiposte.Enabled = false;
                    cboArchivageDigiposte.Text = "50 ans";
                    cboArchivageStandard.Items[1].Enabled = false;
                    cboArchivageStandard.Items[2].Enabled = false;
                    cboArchivageStandard.Items[4].Enabled = false;
                }
                // The standard archiving label is reworded only on this tab.
                lblArchivageStandard.Text = "Archivage employeur (€) :";

                // No return envelope on the Digiposte tab; the cleared text also makes the close
                // handler save an empty code.
                txtCodeEnveloppeRetour.Text = "";
                txtCodeEnveloppeRetour.Enabled = false;
            }
            else
            {
                // The form is shrunk by the panel's height so that hiding the panel does not leave
                // an empty band.
                Height -= pnlDigiposte.Height;

                pnlDigiposte.Visible = false;
            }

            // The archiving help icon is shown only in the Zenrevio facture mode.
            h_archivage.Visible = Outils.IsZenrevioFacture(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode);
            
            cboVerso.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertWhere;
            // Disabled while Checked is set from code, because the CheckStateChanging handler acts
            // only when the box is enabled. Without this, loading would show the warning and open
            // the file dialog.
            chkAddPage.Enabled = false;
            // A non-empty stored full path means a verso page is already inserted; the position
            // combo is usable only then.
            chkAddPage.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "");
            chkAddPage.Enabled = true;
            cboVerso.Enabled = (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "");
            if (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "")
            {
                lblTitrePageVerso.Text = "Insertion du fichier «" + Path.GetFileName(Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName) + "» au verso ";
            }
            else
            {
                lblTitrePageVerso.Text = "Insertion d'une page au verso";
            }
            cboVerso.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertWhere;

            Outils.Info(this);

            // Rights narrow the options further, and only when the rights string is non-empty;
            // null or empty leaves the controls as set above. Each test is a substring check. The
            // enables are ANDed with their current state, so rights can disable a control but
            // never re-enable one the send mode disabled.
            if (!string.IsNullOrEmpty(Globals.ThisAddIn.Droits))
            {
                if (Globals.Ribbons.BelveVikRubban.ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    // On the Digiposte tab, the standard archiving combo and its label are hidden
                    // without the paper digital archiving right.
                    cboArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                    lblArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                }

                chkPND.Enabled = chkPND.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_UNDELIVERED_MAIL");
                chkGestionARElectronique.Enabled = chkGestionARElectronique.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_AR");
            }
        }

        /// <summary>
        /// Copies every control back into the parameters, including values forced during load, then
        /// closes the form. Apart from the verso-page changes and the Digiposte pay-list default,
        /// the parameters change only here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PrintCustomerRef = chkPrintCustomerRef.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicPND = chkElectronicPND.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.GestionPND = chkPND.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailNotification = txtNotificationMail.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.StandardArchivage = cboArchivageStandard.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteArchivage = cboArchivageDigiposte.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertWhere = cboVerso.Text;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.AjoutMarge = chkAjoutMarge.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicAR = chkGestionARElectronique.Checked;
            Globals.Ribbons.BelveVikRubban._RibbonParameters.EnveloppeRetourCode = txtCodeEnveloppeRetour.Text;
            // The return envelope is used only when a code is entered, the active tab is
            // Courriers, and the mode is none of LR copro, LREL or lettre suivie. For example,
            // code "A1" in LREL mode gives false.
            Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour = (!string.IsNullOrEmpty(txtCodeEnveloppeRetour.Text) && !Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && !Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode) && (Globals.Ribbons.BelveVikRubban.ActiveTab == ThisAddIn.ParametersType.Courriers) && !Outils.IsLettreSuivie(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode));

            Close();
        }

        /// <summary>
        /// An empty address is accepted. A non-empty one that fails the e-mail check shows an error
        /// and cancels validation, which keeps focus in the box until the address is fixed or
        /// cleared.
        /// </summary>
        private void txtNotificationMail_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtNotificationMail.Text) && !new RegexUtilities().IsValidEmail(txtNotificationMail.Text))
            {
                MessageBox.Show("Le format de l'adresse mail saisie n'est pas correct.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtNotificationMail.Focus();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true only when the user confirms a file. It then stores the file's bytes, its
        /// bare name and its full path, flags the verso insertion and checks the ribbon's
        /// recto-verso box. On cancel, nothing in the parameters changes.
        /// </summary>
        private bool CherchePage()
        {
            bool RetVal = false;

            // Single selection is forced only for this call. The dialog is switched back to
            // multi-select afterwards, whatever the outcome.
            dlgFindFile.Multiselect = false;
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                byte[] FileContent = Utils.FileToByteArray(dlgFindFile.FileName);
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileData = FileContent;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName = Path.GetFileName(dlgFindFile.FileName);
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName = dlgFindFile.FileName;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.InsertPageVerso = true;
                Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = true;
                RetVal = true;
            }
            dlgFindFile.Multiselect = true;

            return RetVal;
        }

        /// <summary>
        /// Runs before the state changes, so Checked still holds the old value. True means the user
        /// is removing the page; false means the user is adding one. The warning appears on every
        /// user toggle, even if the file dialog is then cancelled.
        /// </summary>
        private void chkAddPage_CheckStateChanging(object sender, Telerik.WinControls.UI.CheckStateChangingEventArgs args)
        {
            if (chkAddPage.Enabled)
            {
                MessageBox.Show("Il est fortement conseiller de prévisualiser votre courrier après avoir changé le paramétrage de l'insertion d'une page au verso !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                if (chkAddPage.Checked == true)
                {
                    // Removing the page clears its name, data and path, and the cleared path is
                    // what marks "no page" at the next load. The ribbon recto-verso box gets back
                    // the state captured at load and is unlocked.
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName = "";
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileData = null;
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName = "";
                    cboVerso.Enabled = false;
                    lblTitrePageVerso.Text = "Insertion d'une page au verso";
                    Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = RectoVersoChecked;
                    Globals.Ribbons.BelveVikRubban.chkRectoVerso.Enabled = true;
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.InsertPageVerso = false;
                }
                else
                {
                    // When a file is chosen, recto-verso is kept checked and disabled on the
                    // ribbon while the page is inserted. When the dialog is cancelled, the state
                    // change is cancelled, so the box stays unchecked.
                    if (CherchePage())
                    {
                        cboVerso.Enabled = true;
                        lblTitrePageVerso.Text = "Insertion du fichier «" + Path.GetFileName(Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName) + "» au verso";
                        Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = true;
                        Globals.Ribbons.BelveVikRubban.chkRectoVerso.Enabled = false;
                    }
                    else
                    {
                        args.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
