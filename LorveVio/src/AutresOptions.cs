/*
 * Shows a dialog of extra sending options whose controls are filled from the ribbon's shared
 * parameter object and ribbon controls. On load, the stored send mode, the letter type selected in
 * the ribbon, the active tab and the rights string decide which options are enabled, visible or
 * forced to a value. Ticking the verso-page box opens a file picker, stores the chosen file in the
 * parameters at once, and forces the ribbon recto-verso box on. Unticking it clears that file and
 * restores the recto-verso state saved at load. Most other options are copied back only when the
 * close button's check passes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ZALLELOR.MOFDll;

namespace LorveVio
{
    public partial class AutresOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Helper used here only to read the chosen verso-page file into a byte array.
        /// </summary>
        private clsFunction Utils = new clsFunction();
        
        #region Déclarations
        /// <summary>
        /// Ribbon recto-verso state captured at load. It is put back when the verso page is
        /// removed, because choosing a verso page forces that box on and locks it.
        /// </summary>
        private bool RectoVersoChecked = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog dlgFindImage;
        private System.Windows.Forms.OpenFileDialog dlgFindFile;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private Telerik.WinControls.UI.RadLabel labArchivageDigiposte;
        private Telerik.WinControls.UI.RadDropDownList cboArchivageDigiposte;
        private System.Windows.Forms.Panel pnlDigiposte;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private System.Windows.Forms.Panel pnlOptionPapier;
        private Telerik.WinControls.UI.RadPanel radPanel19;
        private System.Windows.Forms.PictureBox h_archivage;
        private Telerik.WinControls.UI.RadLabel lblArchivageStandard;
        private Telerik.WinControls.UI.RadDropDownList cboArchivageStandard;
        private Telerik.WinControls.UI.RadPanel pnlPnd;
        private System.Windows.Forms.PictureBox h_pnd;
        private Telerik.WinControls.UI.RadCheckBox chkPND;
        private Telerik.WinControls.UI.RadPanel radPanel11;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.PictureBox h_EnveloppeRetour;
        private Telerik.WinControls.UI.RadTextBox txtCodeEnveloppeRetour;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadPanel radPanel8;
        private System.Windows.Forms.PictureBox h_ARElectronique;
        private Telerik.WinControls.UI.RadCheckBox chkGestionARElectronique;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox h_pageauverso;
        private System.Windows.Forms.Label lblTitrePageVerso;
        private Telerik.WinControls.UI.RadCheckBox chkAddPage;
        private System.Windows.Forms.Button btnClose;
        private Telerik.WinControls.UI.RadDropDownList cboVerso;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblTitreGestionPND;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private System.Windows.Forms.PictureBox h_PrintCustomerRef;
        private Telerik.WinControls.UI.RadCheckBox chkPrintCustomerRef;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private System.Windows.Forms.PictureBox h_electronicpnd;
        private Telerik.WinControls.UI.RadCheckBox chkElectronicPND;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private Telerik.WinControls.UI.RadTextBox txtNotificationMail;
        private Telerik.WinControls.UI.RadLabel lblNotificationMail;
        #endregion


        #region Init

        public AutresOptions()
        {
            InitializeComponent();
        }
        #endregion
        #region Evenements

        /// <summary>
        /// Fills the controls from the ribbon parameters, then narrows them. Later steps can
        /// disable or clear what an earlier step set, so the order of the steps matters.
        /// </summary>
        private void AutresOptions_Load(object sender, EventArgs e)
        {
            RectoVersoChecked = Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked;

            chkPrintCustomerRef.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.PrintCustomerRef;
            cboVerso.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertWhere;
            chkPND.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.GestionPND;
            chkElectronicPND.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicPND;

            // PND handling is unavailable for these send modes. A disabled box is also unticked,
            // so that close cannot store true for it.
            chkPND.Enabled = !(ZALLELOR.MOFDll.Outils.IsOldRecommandee(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode)
                || ZALLELOR.MOFDll.Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode)
                || ZALLELOR.MOFDll.Outils.IsZenrevioFacture(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode)
                || ZALLELOR.MOFDll.Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode)
                || ZALLELOR.MOFDll.Outils.IsLettreSuivie(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode));
            if (!chkPND.Enabled)
            {
                chkPND.Checked = false;
            }

            txtCodeEnveloppeRetour.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.EnveloppeRetourCode;
            // Customer-reference printing and electronic PND apply only to the LREL mode, where
            // the return-envelope code is cleared and locked instead. In every other mode both
            // boxes are unticked, so close stores false for them.
            if (ZALLELOR.MOFDll.Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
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

            // The archiving help icon is shown only for this send mode.
            if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
                h_archivage.Visible = true;
            else
                h_archivage.Visible = false;

            cboArchivageStandard.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.StandardArchivage;
            cboArchivageDigiposte.Text = Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteArchivage;
            chkGestionARElectronique.Checked = Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicAR;

            // The standard archiving choice is adjusted in a local copy and written back once at
            // the end. It is checked against the letter type currently selected in the ribbon, not
            // against the stored send mode.
            string value = cboArchivageStandard.Text;

            if (ZALLELOR.MOFDll.Outils.IsOldRecommandee(Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text)
                || ZALLELOR.MOFDll.Outils.IsLREL(Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text))
            {
                // For these letter types the first two entries are disabled. A stored value other
                // than "3 ans", "6 ans" or "10 ans" falls back to "3 ans"; for example, a stored
                // "Aucun" becomes "3 ans".
                cboArchivageStandard.Items[0].Enabled = false;
                cboArchivageStandard.Items[1].Enabled = false;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;

                if (value != "3 ans" && value != "6 ans" && value != "10 ans")
                {
                    value = "3 ans";
                }
            }
            else
            {
                cboArchivageStandard.Items[0].Enabled = true;
                cboArchivageStandard.Items[1].Enabled = true;
                cboArchivageStandard.Items[2].Enabled = true;
                cboArchivageStandard.Items[3].Enabled = true;
                cboArchivageStandard.Items[4].Enabled = true;

                // All five entries are usable here, but "11 ans" is not kept: it turns into
                // "Aucun".
                if (value == "11 ans")
                {
                    value = "Aucun";
                }
            }
            cboArchivageStandard.Text = value;

            // Electronic AR is enabled only for these two letter types. Otherwise it is unticked,
            // so close saves false.
            chkGestionARElectronique.Enabled = ZALLELOR.MOFDll.Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text)
                || ZALLELOR.MOFDll.Outils.IsOldRecommandeeAR(Globals.Ribbons.BelveVikRubban.cboTypeLettre.Text);
            if (!chkGestionARElectronique.Enabled)
            {
                chkGestionARElectronique.Checked = false;
            }

            // On the Digiposte tab the extra panel is shown, and at least one of DigipostePayList
            // or DigiposteOther is made true, with pay list as the default. This writes to the
            // shared parameters immediately, not on close.
            if (Globals.Ribbons.BelveVikRubban.ActiveTab == LorveVio.ThisAddIn.ParametersType.Digiposte)
            {
                pnlDigiposte.Visible = true;
                if (!Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList &&  !Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther)
                {
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.DigipostePayList = true;
                }
                if (Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteOther)
                {
                    cboArchivageDigiposte.Enabled = true;
                }
                else
                {
                    // Without DigiposteOther, Digiposte archiving is locked to "50 ans", and
                    // standard entries 1, 2 and 4 are disabled on top of the letter-type rule
                    // above.
                    cboArchivageDigiposte.Enabled = false;
                    cboArchivageDigiposte.Text = "50 ans";
                    cboArchivageStandard.Items[1].Enabled = false;
                    cboArchivageStandard.Items[2].Enabled = false;
                    cboArchivageStandard.Items[4].Enabled = false;
                }
                lblArchivageStandard.Text = "Archivage employeur (€) :";

                // The return-envelope code is cleared and locked on this tab. This matches close,
                // which allows a return envelope only on the Courriers tab.
                txtCodeEnveloppeRetour.Text = "";
                txtCodeEnveloppeRetour.Enabled = false;
            }
            else
            {
                // Only on the other tabs is the form shortened, by exactly the hidden panel's
                // height, so the Digiposte layout keeps its full height.
                this.Height -= pnlDigiposte.Height;
                pnlDigiposte.Visible = false;
            }

            // The box is disabled while its initial state is set, because the CheckStateChanging
            // handler acts only when the box is enabled. Without this, loading could show the
            // warning and open the file picker.
            chkAddPage.Enabled = false;
            chkAddPage.Checked = (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "");
            chkAddPage.Enabled = true;
            // A non-empty full path means a verso page is already chosen. The position list is
            // usable only in that case.
            cboVerso.Enabled = (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "");
            if (Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName != "")
            {
                lblTitrePageVerso.Text = "Insertion du fichier «" + Path.GetFileName(Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName) + "» au verso ";
            }
            else
            {
                lblTitrePageVerso.Text = "Insertion d'une page au verso";
            }

            ZALLELOR.MOFDll.Outils.Info(this);

            // Rights are applied only when the rights string is non-empty; a null or empty string
            // leaves every state above unchanged.
            if (!string.IsNullOrEmpty(Globals.ThisAddIn.Droits))
            {
                if (Globals.Ribbons.BelveVikRubban.ActiveTab == LorveVio.ThisAddIn.ParametersType.Digiposte)
                {
                    // Each right is a plain substring test on the rights string.
                    cboArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                    lblArchivageStandard.Visible = Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING");
                }

                // Rights are combined with AND here, so a right cannot re-enable a box that an
                // earlier rule disabled.
                chkPND.Enabled = chkPND.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_UNDELIVERED_MAIL");
                chkGestionARElectronique.Enabled = chkGestionARElectronique.Enabled && Globals.ThisAddIn.Droits.Contains("PAPER_TREAT_AR");
            }
        }

        /// <summary>
        /// Runs before the check state changes, so Checked still holds the old value: true means
        /// the user is unticking, false means ticking. Nothing happens while the box is disabled,
        /// as during load.
        /// </summary>
        private void chkAddPage_CheckStateChanging(object sender, Telerik.WinControls.UI.CheckStateChangingEventArgs args)
        {
            if (chkAddPage.Enabled)
            {
                MessageBox.Show("Il est fortement conseiller de prévisualiser votre courrier après avoir changé le paramétrage de l'insertion d'une page au verso !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (chkAddPage.Checked)
                {
                    // Unticking drops the chosen file, gives the ribbon recto-verso box back its
                    // state from load, and unlocks it.
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName = "";
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileData = null;
                    Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName = "";
                    cboVerso.Enabled = false;
                    lblTitrePageVerso.Text = "Insertion d'une page au verso";
                    Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = RectoVersoChecked;
                    Globals.Ribbons.BelveVikRubban.chkRectoVerso.Enabled = true;
                }
                else
                {
                    // Ticking asks for a file. If the picker is cancelled, the tick is cancelled
                    // too, so the box never shows ticked without a file.
                    if (CherchePage())
                    {
                        cboVerso.Enabled = true;
                        lblTitrePageVerso.Text = "Insertion du fichier «" + Path.GetFileName(Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName) + "» au verso";
                        // The ribbon recto-verso box is forced on and locked while a verso page is
                        // chosen.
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
        /// An empty address passes. A non-empty one must pass the email check; otherwise the
        /// Validating event is cancelled and focus stays in the box.
        /// </summary>
        private void txtNotificationMail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtNotificationMail.Text))
            {
                RegexUtilities utilities = new RegexUtilities();
                if (!utilities.IsValidEmail(txtNotificationMail.Text))
                {
                    MessageBox.Show("Le format de l'adresse mail saisie n'est pas correct.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtNotificationMail.Focus();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when a file was picked. The file's bytes, its bare name and its full
        /// path are then stored in the shared parameters at once, before close.
        /// </summary>
        private bool CherchePage()
        {
            bool result = false;

            dlgFindFile.Multiselect = false;
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                byte[] secFile = Utils.FileToByteArray(dlgFindFile.FileName);
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileData = secFile;

                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName = Path.GetFileName(dlgFindFile.FileName);
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName = dlgFindFile.FileName;
                Globals.Ribbons.BelveVikRubban.chkRectoVerso.Checked = true;

                result = true;
            }
            // The dialog is set back to multi-select after use, whatever the outcome.
            dlgFindFile.Multiselect = true;
            return result;
        }

        /// <summary>
        /// Clears the verso-page file the same way unticking does, but leaves the check box, title
        /// label and ribbon recto-verso box unchanged.
        /// </summary>
        private void btnDeleteInsertPage_Click(object sender, System.EventArgs e)
        {
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileName = "";
            Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsert.FileData = null;

            Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertFullName = "";
        }
        #endregion

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Saving is refused and the form stays open when PND is ticked without a notification
            // address. Otherwise every option is copied back and the form closes.
            if (chkPND.Checked && string.IsNullOrEmpty(txtNotificationMail.Text))
            {
                MessageBox.Show("L'adresse mail de notification est obligatoire si l'option PND est sélectionnée !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PageToInsertWhere = cboVerso.Text;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.GestionPND = chkPND.Checked;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicPND = chkElectronicPND.Checked;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.PrintCustomerRef = chkPrintCustomerRef.Checked;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.EmailNotification = txtNotificationMail.Text;

                Globals.Ribbons.BelveVikRubban._RibbonParameters.StandardArchivage = cboArchivageStandard.Text;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.DigiposteArchivage = cboArchivageDigiposte.Text;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.ElectronicAR = chkGestionARElectronique.Checked;
                Globals.Ribbons.BelveVikRubban._RibbonParameters.EnveloppeRetourCode = txtCodeEnveloppeRetour.Text;
                // A return envelope is used only with a non-empty code, on the Courriers tab, and
                // outside the IsLRCopro, IsLREL and IsLettreSuivie send modes. For example, a code
                // entered in a LettreSuivie mode is stored, but UseEnveloppeRetour stays false.
                Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour = (!string.IsNullOrEmpty(txtCodeEnveloppeRetour.Text))
                    && (!ZALLELOR.MOFDll.Outils.IsLRCopro(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
                    && (!ZALLELOR.MOFDll.Outils.IsLREL(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode))
                    && (Globals.Ribbons.BelveVikRubban.ActiveTab == ThisAddIn.ParametersType.Courriers)
                    && (!ZALLELOR.MOFDll.Outils.IsLettreSuivie(Globals.Ribbons.BelveVikRubban._RibbonParameters.SendMode));

                Close();
            }
        }

        /// <summary>
        /// Releases the designer components container, if there is one, only on an explicit
        /// dispose. It then lets the base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
