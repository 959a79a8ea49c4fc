/*
 * Dialog that manages the shared attachment list held in Globals.ThisAddIn.GlobalFiles: adding
 * files from disk, removing one, moving one up or down, and opening one for viewing. Every edit
 * rebuilds that array as a whole and then refills the list control from it, so list position i
 * matches array index i. Opening writes the file's bytes to a temporary folder under the parameter
 * path. Closing the form deletes that folder and puts the attachment count on three ribbon button
 * labels. The checkbox copies its state to the ribbon's AnnexInFront parameter.
 */
namespace LorveVio
{
    using Microsoft.VisualBasic.PowerPacks;
    using ZALLELOR.WebServicesWrapper.ToolsService;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Data;

    public partial class dlgListeGlobalFiles : Form
    {
        private IContainer components;
        private RadListControl LstGlobalFile;
        private RadPanel radPanel3;
        private RadPanel radPanel1;
        private RadPanel radPanel5;
        private Button btnMonte;
        private Button btnDescend;
        private Button btnDelete;
        private RadPanel radPanel6;
        private Button btnAddAnnexe;
        private OpenFileDialog dlgFindFile;
        private ShapeContainer shapeContainer1;
        private LineShape lineShape1;
        public CheckBox chkAnnexeDevant;
        private Button btnEnreg;
        private Label label1;
        /// <summary>
        /// Supplies FileToByteArray for reading the picked files.
        /// </summary>
        private clsFunction Utils = new clsFunction();

        public dlgListeGlobalFiles()
        {
            this.InitializeComponent();
        }

        private void btnAddAnnexe_Click(object sender, EventArgs e)
        {
            if (this.dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                // The array grows by one slot per picked file, appended after the existing ones;
                // with 2 files held and 3 picked, slots 2, 3 and 4 are filled and the final length
                // is 5.
                int length = Globals.ThisAddIn.GlobalFiles.Length;
                foreach (string str in this.dlgFindFile.FileNames)
                {
                    Array.Resize<EsycomFile>(ref Globals.ThisAddIn.GlobalFiles, length + 1);
                    var annexFile = new EsycomFile();
                    // The whole file is read into memory, and only its name without the folder is
                    // kept.
                    var array = this.Utils.FileToByteArray(str);
                    annexFile.FileData = array;
                    annexFile.FileName = System.IO.Path.GetFileName(str);
                    Globals.ThisAddIn.GlobalFiles.SetValue(annexFile, length);
                    length++;
                }
                // The list is refilled from the array so its order matches the array indices used
                // by the move and delete handlers.
                this.LstGlobalFile.Items.Clear();
                foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
                {
                    this.LstGlobalFile.Items.Add(file.FileName);
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With no selection there is nothing to remove.
            if (this.LstGlobalFile.SelectedIndex < 0)
            {
                return;
            }
            // Copies every entry except the selected one, shifting later ones down by one; with
            // [A, B, C] and B selected, the result is [A, C].
            var globalFiles = new EsycomFile[Globals.ThisAddIn.GlobalFiles.Length - 1];
            var index = 0;
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                if (index < this.LstGlobalFile.SelectedIndex)
                {
                    globalFiles.SetValue(file, index);
                }
                if (index > this.LstGlobalFile.SelectedIndex)
                {
                    globalFiles.SetValue(file, index - 1);
                }
                index++;
            }
            this.LstGlobalFile.Items.Clear();
            Globals.ThisAddIn.GlobalFiles = globalFiles;
            foreach (EsycomFile file2 in Globals.ThisAddIn.GlobalFiles)
            {
                this.LstGlobalFile.Items.Add(file2.FileName);
            }
            this.LstGlobalFile.SelectedIndex = 0;
            // Delete stays enabled only while files remain.
            this.btnDelete.Enabled = Globals.ThisAddIn.GlobalFiles.Length != 0;
        }

        private void btnDescend_Click(object sender, EventArgs e)
        {
            var globalFiles = new EsycomFile[Globals.ThisAddIn.GlobalFiles.Length];
            var index = 0;
            // Target selection is computed before the swap so the moved file stays selected after
            // the list is refilled.
            var num2 = this.LstGlobalFile.SelectedIndex + 1;
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                if (index == this.LstGlobalFile.SelectedIndex)
                {
                    // The selected file and the one below it trade places; with [A, B, C, D] and B
                    // selected, the result is [A, C, B, D] and selection moves to 2. The enable
                    // rule in LstGlobalFile_SelectedIndexChanged keeps this button off for the
                    // last entry, so index + 1 stays inside the array.
                    globalFiles.SetValue(file, (index + 1));
                }
                else if (index == (this.LstGlobalFile.SelectedIndex + 1))
                {
                    globalFiles.SetValue(file, index - 1);
                }
                else
                {
                    globalFiles.SetValue(file, index);
                }
                index++;
            }
            Globals.ThisAddIn.GlobalFiles = globalFiles;
            this.LstGlobalFile.Items.Clear();
            foreach (EsycomFile file2 in Globals.ThisAddIn.GlobalFiles)
            {
                this.LstGlobalFile.Items.Add(file2.FileName);
            }
            this.LstGlobalFile.SelectedIndex = num2;
        }

        private void btnEnreg_Click(object sender, EventArgs e)
        {
            // Edits are already applied to GlobalFiles as they are made; the closing handler
            // handles the cleanup and the labels.
            this.Close();
        }

        private void btnMonte_Click(object sender, EventArgs e)
        {
            var globalFiles = new EsycomFile[Globals.ThisAddIn.GlobalFiles.Length];
            var index = 0;
            var num2 = this.LstGlobalFile.SelectedIndex - 1;
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                if (index == this.LstGlobalFile.SelectedIndex)
                {
                    // Mirror of the move down: with [A, B, C] and C selected, the result is [A, C,
                    // B] and selection moves to 1. The button is enabled only when the selection
                    // is above 0, so index - 1 stays inside the array.
                    globalFiles.SetValue(file, index - 1);
                }
                else if (index == (this.LstGlobalFile.SelectedIndex - 1))
                {
                    globalFiles.SetValue(file, index + 1);
                }
                else
                {
                    globalFiles.SetValue(file, index);
                }
                index++;
            }
            Globals.ThisAddIn.GlobalFiles = globalFiles;
            this.LstGlobalFile.Items.Clear();
            foreach (EsycomFile file2 in Globals.ThisAddIn.GlobalFiles)
            {
                this.LstGlobalFile.Items.Add(file2.FileName);
            }
            this.LstGlobalFile.SelectedIndex = num2;
        }

        private void chkAnnexeDevant_Click(object sender, EventArgs e)
        {
            Globals.Ribbons.BelveVikRubban._RibbonParameters.AnnexInFront = this.chkAnnexeDevant.Checked;
        }

        private void dlgListeGlobalFiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                var path = Path.Combine(ThisAddIn._ParamPath, "tmpDlgListeGlobalFiles");
                if (Directory.Exists(path))
                {
                    // Removes the copies written by the double-click handler; if the delete
                    // throws, for example while an opened copy is locked, the catch below keeps
                    // the form open.
                    Directory.Delete(path, true);
                }
                var length = Globals.ThisAddIn.GlobalFiles.Length;
                // All three ribbon buttons get the same label: with 3 files it reads Gérer les
                // annexes (3), and with none it invites the user to attach files.
                Globals.Ribbons.BelveVikRubban.btnAddGlobalFile.Label = (length > 0) ? ("Gérer les annexes (" + length.ToString() + ")") : "Joindre des annexes communes";
                Globals.Ribbons.BelveVikRubban.btnAnnexe.Label = (length > 0) ? ("Gérer les annexes (" + length.ToString() + ")") : "Joindre des annexes communes";
                Globals.Ribbons.BelveVikRubban.btnAnnexDigiposte.Label = (length > 0) ? ("Gérer les annexes (" + length.ToString() + ")") : "Joindre des annexes communes";
            }
            catch (Exception)
            {
                MessageBox.Show("Une annexe est ouverte. Veuillez la fermer avant de quitter la liste des annexes", "Zenrevio Office");
                // Cancelling keeps the dialog open so the user can close the file and try again;
                // the ribbon labels are not updated on this path.
                e.Cancel = true;
            }
        }

        private void dlgListeGlobalFiles_Load(object sender, EventArgs e)
        {
            // The list is filled from the shared array, so entries added in an earlier session
            // appear again.
            this.LstGlobalFile.Items.Clear();
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                this.LstGlobalFile.Items.Add(file.FileName);
            }
        }

        private void LstGlobalFile_DoubleClick(object sender, EventArgs e)
        {
            if (this.LstGlobalFile.ActiveItem != null)
            {
                foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
                {
                    // Files are matched by name, not by list position, so every entry with that
                    // name is written and opened.
                    if (file.FileName.ToString() == this.LstGlobalFile.ActiveItem.ToString())
                    {
                        var path = Path.Combine(ThisAddIn._ParamPath, "tmpDlgListeGlobalFiles");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        var filePath = Path.Combine(path, file.FileName);
                        try
                        {
                            if (File.Exists(filePath))
                            {
                                // An older copy with the same name is removed first so the written
                                // file holds the current bytes.
                                File.Delete(filePath);
                            }
                            File.WriteAllBytes(filePath, file.FileData);
                            // Opens the file in the browser, as frmBAT opens its PDF.
                            System.Diagnostics.Process.Start("iexplore", "\"" + filePath + "\"");
                            Application.DoEvents();
                        }
                        catch (Exception exception)
                        {
                            // Errors while writing or starting the viewer are shown to the user
                            // and not rethrown, so the dialog stays usable.
                            MessageBox.Show("Impossible d'ouvrir l'annexe ! Erreur : " + exception.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
            }
        }

        private void LstGlobalFile_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Move down needs a selection that is not the last entry; move up needs one that is
            // not the first.
            this.btnDescend.Enabled = this.LstGlobalFile.SelectedIndex >= 0 && this.LstGlobalFile.SelectedIndex < (this.LstGlobalFile.Items.Count - 1);
            this.btnMonte.Enabled = this.LstGlobalFile.SelectedIndex > 0;
            // Delete is enabled on any selection change, even one that clears the selection; the
            // delete handler itself returns when SelectedIndex is below zero.
            this.btnDelete.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
