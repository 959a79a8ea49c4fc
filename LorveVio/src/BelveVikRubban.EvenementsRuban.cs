/*
 * Runs the ribbon buttons of the Word add-in. The preview exports the active document to PDF and
 * passes it through the extraction, grouping and building calls of `dll`. It then keeps only the
 * first resulting letter and shows it with its formatted address in frmBAT. The simulation and
 * send buttons both call Envoyer, and other buttons open tracking, settings and the help guide.
 * Each tab (Courriers, Digiposte, Signature) has its own parameter set: InitialiseRibbonParameters
 * loads the tab's controls into `_RibbonParameters` and picks `_ParamDllActif` before any work,
 * and RefreshActiveTabRibbonParameters writes the set back to its tab field and controls
 * afterwards.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic;
using Word = Microsoft.Office.Interop.Word;
using ZALLELOR.MOFDll;
using ZALLELOR.ClassLibrary;
using Microsoft.Office.Tools.Ribbon;
using Timer = System.Windows.Forms.Timer;
using Task = System.Threading.Tasks.Task;
using System.Threading;
using System.Security;
using System.Drawing;
using DalleTro;

namespace LorveVio
{
    public partial class BelveVikRubban
    {
        #region Gestion Evenements du Ruban
        #region SIMULATION ENVOI
        /// <summary>
        /// Builds the preview in stages: load parameters, clear the old preview file, save the
        /// document, export the chosen pages to PDF, extract sending info, group, build, keep the
        /// first built letter as the preview, then display it. Each failing stage shows a message
        /// and returns early. Those early returns all happen before btnBAT is disabled, so the
        /// button stays usable.
        /// </summary>
        private void btnBAT_Click(object sender, RibbonControlEventArgs e)
        {
            // Must run first so `_RibbonParameters` and `_ParamDllActif` match the clicked tab
            // before DossierAEnvoyer is read from the active parameter source.
            InitialiseRibbonParameters(sender);
            Application.DoEvents();
            DossierAEnvoyer = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer);
            // The cast assumes the sender is a RibbonButton. Its Name is used later to set
            // f.IsSignature.
            RibbonButton btn = (RibbonButton)sender;

            // A fixed path under the add-in parameter folder, so each preview overwrites the file
            // left by the previous one.
            String BATFile = Path.Combine(ThisAddIn._ParamPath, "Apercu", "AperçuWordPdf.pdf");
            if (!Directory.Exists(Path.GetDirectoryName(BATFile)))
            {
                // The folder is hidden only when it is created here. A folder that already exists
                // keeps its current attributes.
                Directory.CreateDirectory(Path.GetDirectoryName(BATFile)).Attributes = FileAttributes.Hidden;
            }
            try
            {
                // If deleting the old preview throws, for instance while it is still open, the
                // catch clears BATFile, reports the problem and stops before the document is saved
                // or exported.
                if (File.Exists(BATFile))
                {
                    File.Delete(BATFile);
                }
            }
            catch (Exception)
            {
                BATFile = "";
                // StopWait receives the shared frm field. No wait form has been started yet in
                // this handler.
                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();
                MessageBox.Show("Impossible de prévisualiser votre document. Fermez la prévisualisation en cours et réessayez. ", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // The document is saved first, then SaveDocBeforeSend decides whether the export block
            // runs at all. When it returns false, execution goes straight to the display step with
            // whatever BATEnvoi already holds.
            Globals.ThisAddIn.Application.ActiveDocument.Save();
            if (SaveDocBeforeSend(Globals.ThisAddIn.Application.ActiveDocument))
            {
                // Documents of 20 pages or fewer are exported whole (pages 1 to PageNumBef).
                // Longer ones prompt the user for a page count.
                int PageNumBef = Globals.ThisAddIn.Application.ActiveDocument.ComputeStatistics(Word.WdStatistic.wdStatisticPages);
                if (PageNumBef > 20)
                {
                    string NbPages = Interaction.InputBox("Votre document est volumineux !" + 
                       "\n\rLa génération de la prévisualisation peut mettre du temps. "+
                       "Veuillez saisir le nombre de pages à prendre en compte (conseillé <40 pages).", "Zenrevio Office", "", -1, -1);
                    // Typing "35" exports pages 1 to 35. Empty or non-numeric input, including
                    // Cancel (InputBox returns an empty string), sets PageNumBef to 0.
                    if (!int.TryParse(NbPages, out PageNumBef))
                    {
                        PageNumBef = 0;
                    }
                }
                try
                {
                    // Positional arguments in Word's order: OpenAfterExport false, print
                    // optimisation, range From 1 To PageNumBef, IncludeDocProps false, KeepIRM
                    // true, no bookmarks, DocStructureTags true, BitmapMissingFonts true,
                    // UseISO19005_1 false.
                    Globals.ThisAddIn.Application.ActiveDocument.ExportAsFixedFormat(BATFile,
                          Word.WdExportFormat.wdExportFormatPDF, false,
                          Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
                          Word.WdExportRange.wdExportFromTo, 1, PageNumBef,
                          Word.WdExportItem.wdExportDocumentContent, false, true,
                          Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                          true, true, false, Type.Missing);
                }
                catch (Exception ex)
                {
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    MessageBox.Show("Erreur lors de l'exportation du fichier en PDF!" + Environment.NewLine + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                /////////extract info
                BATEnvoi = new InfoEnvoi();
                // The new wait form is stored in frm, so the catch blocks and the StopWait after
                // extraction close this form.
                frm = Globals.ThisAddIn.StartWait("Extraction des courriers. Veuillez patientez...");
                Application.DoEvents();

                // ParamPdf carries every setting through the three dll calls. SimpleExctractionPDF
                // fills InfoPdfs, GrouperPdf replaces that list, and ContruitPdfAEnvoyer builds
                // from the result.
                ParametresPdfAEnvoyer ParamPdf = new ParametresPdfAEnvoyer();
                try
                {
                    // iPage starts at 1 and is passed by ref to SimpleExctractionPDF. Ordre is set
                    // from this starting value before that call.
                    int iPage = 1;
                    int iValeur;
                    ParamPdf.Pdfs = new string[1] { BATFile };
                    // The address zone rectangle comes from the ribbon parameters, each passed
                    // through Utils.FormatNumber with a default string (105, 40, 105, 40).
                    // float.Parse uses the current culture, and a text it rejects throws into the
                    // catch below.
                    ParamPdf.CalcLeft = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneLeft, "105"));
                    ParamPdf.CalcTop = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneTop, "40"));
                    ParamPdf.CalcWidth = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneWidth, "105"));
                    ParamPdf.CalcHeight = float.Parse(Utils.FormatNumber(_RibbonParameters.PdfAdressZoneHeight, "40"));

                    ParamPdf.CodeMail = _RibbonParameters.EmailCode;
                    ParamPdf.CodeMobile = _RibbonParameters.Mobile;
                    ParamPdf.CodeRegroupement = _RibbonParameters.RegroupementCode;
                    // A trailing backslash is appended so the value reads as a folder path.
                    ParamPdf.DossierAEnvoyer = DossierAEnvoyer + "\\";
                    // A null background name counts as "Aucun". The comparison is lowercase, so
                    // "AUCUN" or "aucun" also leave FondDePage unset.
                    if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                    {
                        ParamPdf.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                    }
                    ParamPdf.InsertFondPageInFirstPage = _RibbonParameters.BackgroundPageOnlyInFirstPage;
                    ParamPdf.InsertOu = _RibbonParameters.PageToInsertWhere;
                    // The widths are parsed from text with fallbacks: "6" gives 6, while an empty
                    // or non-numeric value gives 4 for the regroupement code width and 0 for the
                    // internal reference width. This line reads the ribbon instance through
                    // Globals.Ribbons.
                    ParamPdf.lngCodeRegroupement = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.RegroupementCodeWidth, out iValeur) ? iValeur : 4;
                    ParamPdf.lngRefInterne = int.TryParse(Globals.Ribbons.BelveVikRubban._RibbonParameters.InternalReferenceWidth, out iValeur) ? iValeur : 0;
                    ParamPdf.Methode = _RibbonParameters.Methode;
                    ParamPdf.Ordre = iPage;
                    // A page to insert is passed only when it carries file data. A set whose
                    // FileData is null is treated as no page.
                    if (_RibbonParameters.PageToInsert?.FileData != null)
                    {
                        ParamPdf.PageToInsert = _RibbonParameters.PageToInsert;
                    }
                    else
                    {
                        ParamPdf.PageToInsert = null;
                    }
                    ParamPdf.RectoVerso = _RibbonParameters.RectoVerso;
                    ParamPdf.RefInterne = _RibbonParameters.InternalReference;

                    // The dll is told not to remove the source PDF. This handler deletes BATFile
                    // itself after building.
                    ParamPdf.SupprimerFichierOrigine = false;
                    // Annexes come from the add-in-wide GlobalFiles list, and AnnexeDevant sets
                    // their position from the ribbon setting.
                    ParamPdf.Annexes = Globals.ThisAddIn.GlobalFiles;
                    ParamPdf.AnnexeDevant = _RibbonParameters.AnnexInFront;
                    ParamPdf.CodeNewDocument = _RibbonParameters.NewDocumentCode;
                    ParamPdf.lngCodeNewDocument = int.TryParse(_RibbonParameters.NewDocumentCodeWidth, out iValeur) ? iValeur : 0;
                    ParamPdf.TypeRupture = _RibbonParameters.BreakingType;
                    // Same parsing rule as the widths above: unparsable text gives 0.
                    ParamPdf.LngChgmtValeur = int.TryParse(_RibbonParameters.LngChangedValue, out iValeur) ? iValeur : 0;
                    ParamPdf.TermeCherche = _RibbonParameters.SearchTerm;
                    ParamPdf.RuptureZoneTerme = _RibbonParameters.AreaTerm;
                    // MethodeRupture receives the same Methode value as Methode above.
                    ParamPdf.MethodeRupture = _RibbonParameters.Methode;
                    ParamPdf.CritereRupture = _RibbonParameters.BreakingCriteria;
                    ParamPdf.InfoPdfs = dll.SimpleExctractionPDF(ParamPdf, ref iPage, false, null);
                }
                catch (Exception ex)
                {
                    // Any failure while filling ParamPdf or during extraction closes the wait
                    // form, shows the exception message and aborts the preview.
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    MessageBox.Show(("Erreur : Une erreur est survenue lors de l'extraction des informations d'envoi ! Veuillez contacter votre administrateur système (" + ex.Message + ")").IsNull("Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();

                //group and generate
                frm = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                Application.DoEvents();

                // The preview folder is passed as both directory arguments, so grouped files are
                // written next to BATFile. RectoVerso is passed again explicitly.
                ParamPdf.InfoPdfs = dll.GrouperPdf(ParamPdf, Path.GetDirectoryName(BATFile) + "\\", Path.GetDirectoryName(BATFile) + "\\", _RibbonParameters.RectoVerso);

                Globals.ThisAddIn.StopWait(frm);
                Application.DoEvents();
                // After the final PDFs are built, the raw export at BATFile is deleted so the
                // first built letter can take its path.
                dll.ContruitPdfAEnvoyer(ParamPdf, false, false);
                File.Delete(BATFile);

                // Only the first letter is kept. It is copied to BATFile, its own file is deleted
                // and its entry is repointed; every other built file is deleted. With three
                // letters, one file remains at BATFile and two are removed.
                for (int i = 0; i < ParamPdf.InfoPdfs.Count(); i++)
                {
                    try
                    {
                        if (i == 0)
                        {
                            File.Copy(ParamPdf.InfoPdfs[i].FullPathPdf, BATFile, true);
                            File.Delete(ParamPdf.InfoPdfs[i].FullPathPdf);
                            ParamPdf.InfoPdfs[i].FullPathPdf = BATFile;
                        }
                        else
                        {
                            File.Delete(ParamPdf.InfoPdfs[i].FullPathPdf);
                        }
                    }
                    catch (Exception)
                    {
                        // A copy or delete failure, such as a locked file, aborts with the same
                        // message used when the old preview could not be removed.
                        BATFile = "";
                        Globals.ThisAddIn.StopWait(frm);
                        Application.DoEvents();
                        MessageBox.Show("Impossible de prévisualiser votre document. Fermez la prévisualisation en cours et réessayez.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                // BATEnvoi takes the first letter's info. Its path and recipient feed the preview
                // window below.
                BATEnvoi = ParamPdf.InfoPdfs[0];
                // An empty or null path ends the handler silently after closing the wait form.
                if (Utils.IsNull(BATEnvoi.FullPathPdf, "") == "")
                {
                    Globals.ThisAddIn.StopWait(frm);
                    Application.DoEvents();
                    return;
                }
            }
            // Read outside the export block, so it also serves when SaveDocBeforeSend returned
            // false.
            string pdfPath = BATEnvoi.FullPathPdf;
            // Disabling btnBAT guards against a second click while the preview is open. It is
            // re-enabled on both the success path and the error path below.
            if (btnBAT.Enabled)
            {
                btnBAT.Enabled = false;


                try
                {
                    frmBAT f = new frmBAT();
                    f.PdfPath = pdfPath;

                    #region Informations destinataire
                    // Null address fields become empty strings so the Length, ToUpper and PadRight
                    // calls below cannot throw on null.
                    BATEnvoi.Destinataire.DestAdrsLine1 = BATEnvoi.Destinataire.DestAdrsLine1.IsNull("");
                    BATEnvoi.Destinataire.DestAdrsLine2 = BATEnvoi.Destinataire.DestAdrsLine2.IsNull("");
                    BATEnvoi.Destinataire.DestAdrsLine3 = BATEnvoi.Destinataire.DestAdrsLine3.IsNull("");
                    BATEnvoi.Destinataire.DestAdrsLine4 = BATEnvoi.Destinataire.DestAdrsLine4.IsNull("");
                    BATEnvoi.Destinataire.DestAdrsLine5 = BATEnvoi.Destinataire.DestAdrsLine5.IsNull("");
                    BATEnvoi.Destinataire.DestCP = BATEnvoi.Destinataire.DestCP.IsNull("");
                    BATEnvoi.Destinataire.DestCity = BATEnvoi.Destinataire.DestCity.IsNull("");
                    BATEnvoi.Destinataire.DestPays = BATEnvoi.Destinataire.DestPays.IsNull("");
                    f.Adresse = "";
                    // Each non-empty line is uppercased and fitted to exactly 38 characters:
                    // PadRight fills short lines with spaces, and Substring cuts longer ones. A
                    // 45-character line keeps its first 38 characters. Empty lines are skipped.
                    if (BATEnvoi.Destinataire.DestAdrsLine1.Length > 0)
                    {
                        f.Adresse = f.Adresse + BATEnvoi.Destinataire.DestAdrsLine1.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                    }
                    if (BATEnvoi.Destinataire.DestAdrsLine2.Length > 0)
                    {
                        f.Adresse = f.Adresse + BATEnvoi.Destinataire.DestAdrsLine2.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                    }
                    if (BATEnvoi.Destinataire.DestAdrsLine3.Length > 0)
                    {
                        f.Adresse = f.Adresse + BATEnvoi.Destinataire.DestAdrsLine3.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                    }
                    if (BATEnvoi.Destinataire.DestAdrsLine4.Length > 0)
                    {
                        f.Adresse = f.Adresse + BATEnvoi.Destinataire.DestAdrsLine4.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                    }
                    if (BATEnvoi.Destinataire.DestAdrsLine5.Length > 0)
                    {
                        f.Adresse = f.Adresse + BATEnvoi.Destinataire.DestAdrsLine5.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                    }

                    // The country code is compared uppercase. For "fr" the last line is postal
                    // code plus city, e.g. "75001 PARIS" padded to 38, with no trailing newline.
                    // For other codes that line ends with a newline and is followed by the country
                    // name from dll.NomPays, also fitted to 38.
                    if (BATEnvoi.Destinataire.DestPays.ToUpper() == "FR")
                    {
                        f.Adresse = f.Adresse + (BATEnvoi.Destinataire.DestCP.ToUpper() + " " + BATEnvoi.Destinataire.DestCity.ToUpper()).PadRight(38).Substring(0, 38);
                    }
                    else
                    {
                        f.Adresse = f.Adresse + (BATEnvoi.Destinataire.DestCP.ToUpper() + " " + BATEnvoi.Destinataire.DestCity.ToUpper()).PadRight(38).Substring(0, 38) + Environment.NewLine;
                        f.Adresse = f.Adresse + dll.NomPays(BATEnvoi.Destinataire.DestPays.ToUpper()).PadRight(38).Substring(0, 38);
                    }

                    // The sender block is built only when a sender postal code is configured and
                    // FlyLeaf is on. Otherwise AdresseExpediteur is left unset. It joins company,
                    // name and first name, three address lines, then postal code and city.
                    if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP).Length > 0 && _RibbonParameters.FlyLeaf)
                    {
                        f.AdresseExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete) + Environment.NewLine
                      + (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom) + Environment.NewLine).IsNull("")
                        + (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1) + Environment.NewLine).IsNull("")
                        + (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2) + Environment.NewLine).IsNull("")
                        + (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3) + Environment.NewLine).IsNull("")
                        + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille);
                    }
                    #endregion
                    // Landscape when the envelope text contains "grand" (checked in lowercase),
                    // unless Outils.IsLRCopro returns true for the send mode.
                    f.Paysage = _RibbonParameters.EnveloppeType.ToLower().Contains("grand") && !ZALLELOR.MOFDll.Outils.IsLRCopro(_RibbonParameters.SendMode);
                    f.PagePorteAdresse = (bool)_RibbonParameters.FlyLeaf;
                    f.WithEnveloppeRetour = !string.IsNullOrEmpty(_RibbonParameters.EnveloppeRetourCode);
                    // Contains is case-sensitive, and only the envelope text is lowercased before
                    // the comparison with C_SimpleFenetre.
                    f.DoubleFenetre = !_RibbonParameters.EnveloppeType.ToLower().Contains(C_SimpleFenetre);
                    f.AjouteMarge = true;
                    // The same handler serves the signature preview button, told apart by its name.
                    f.IsSignature = (btn.Name == "btnPrevisuSignature");
                    f.RectoVerso = (bool)_RibbonParameters.RectoVerso;
                    // Exceptions from AfficheBAT are swallowed here, so the next lines always make
                    // Word visible again afterwards.
                    try
                    {
                        Globals.ThisAddIn.Application.Visible = false; //Permet de cacher word le temps de faire tourner l'aperçu
                        Application.DoEvents();
                        f.AfficheBAT();
                    }
                    catch (Exception) { }

                    Globals.ThisAddIn.Application.Visible = true;
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // Restores Word only if the failure came after it was hidden. The whole
                    // exception, including its stack trace, is concatenated into the message.
                    if (!Globals.ThisAddIn.Application.Visible)
                    {
                        Globals.ThisAddIn.Application.Visible = true;
                        Application.DoEvents();
                    }
                    MessageBox.Show("Erreur lors de la transformation en image : " + ex, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    btnBAT.Enabled = true;
                    return;
                }
                btnBAT.Enabled = true;
                // Runs only on the success path. Both failure paths return before this write-back
                // to the tab controls.
                RefreshActiveTabRibbonParameters(sender);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Afficher une fenêtre de simulation d'envoi, qui permet le paramètrage des envois,
        /// le visionnage des lettres, etc...
        /// </summary>
        private void btnSimulEnvoi_Click(object sender, RibbonControlEventArgs e)
        {
            // The unprotect password is read from the "Protection" document property. A null value
            // becomes an empty string.
            string WordProtecPwd = Utils.ReadDocumentProperty("Protection").IsNull("");
            // The protection type is read before any change, so the finally block restores
            // read-only protection only if it was there at the start.
            Word.WdProtectionType pro = Globals.ThisAddIn.Application.ActiveDocument.ProtectionType;
            try
            {
                // Only read-only protection is lifted. Other protection types are left in place
                // while Envoyer runs.
                if (pro == Word.WdProtectionType.wdAllowOnlyReading) Globals.ThisAddIn.Application.ActiveDocument.Unprotect(WordProtecPwd);

                ////////enregistrement des params et sauvegarde doc

                InitialiseRibbonParameters(sender);

                // The same Envoyer call as the send button, which passes false instead.
                Envoyer(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur lors du traitement de l'envoi : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Read-only protection is reapplied with the same password even when Envoyer
                // threw.
                if (pro == Word.WdProtectionType.wdAllowOnlyReading) Globals.ThisAddIn.Application.ActiveDocument.Protect(Word.WdProtectionType.wdAllowOnlyReading, Password: WordProtecPwd);
            }

            // Runs after the finally block, so the controls show whatever Envoyer left in the
            // active set.
            RefreshActiveTabRibbonParameters(sender);
        }
        #endregion

        /// <summary>
        /// In the new-tab branch the Digiposte mode is compared exactly with C_DIGIPOSTE_BULLETIN
        /// and C_DIGIPOSTE_AUTRES. The refresh branch compares lowercase text with the add-in's
        /// C_Bulletins and C_Autres.
        /// </summary>
        private void InitialiseRibbonParameters(object sender)
        {
            // On a tab change, the active parameter set is first switched to that tab's set and
            // then filled from its controls. Otherwise the current set is just refreshed from the
            // controls. The Signature tab copies its action and identification.
            if (IsNewTab(sender))
            {
                switch (ActiveTab)
                {
                    case ThisAddIn.ParametersType.Courriers:
                        _RibbonParameters = _RibbonParametersCourrier;
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppe.Text;
                        _RibbonParameters.SendMode = cboTypeLettre.Text;
                        _RibbonParameters.Color = chkCouleur.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyLeaf.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVerso.Checked;
                        _RibbonParameters.BackgroundPage = cboFondDePage.Text;
                        _RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOu.Checked;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        _RibbonParameters = _RibbonParametersDigiposte;
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppeDigiposte.Text;
                        _RibbonParameters.DigipostePayList = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_BULLETIN;
                        _RibbonParameters.DigiposteOther = cboModeEnvoiDigiposte.Text == C_DIGIPOSTE_AUTRES;
                        _RibbonParameters.Color = chkCouleurDigiposte.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyleafDigiposte.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVersoDigiposte.Checked;
                        _RibbonParameters.BackgroundPage = cboFondDePageDigiposte.Text;
                        _RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOuDigiposte.Checked;
                        // Digiposte always uses this fixed send mode, whatever the controls show.
                        _RibbonParameters.SendMode = "Economique (J+4)";
                        _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        _RibbonParameters = _RibbonParametersSignature;
                        _RibbonParameters.SignAction = cboAction.Text;
                        _RibbonParameters.SignAuthentification = cboIdentification.Text;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                        break;
                }
                // The new-tab branch returns here, so the refresh branch below never runs on the
                // same call.
                return;
            }
            else
            {
                switch (ActiveTab)
                {
                    case ThisAddIn.ParametersType.Courriers:
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppe.Text;
                        _RibbonParameters.SendMode = cboTypeLettre.Text;
                        _RibbonParameters.Color = chkCouleur.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyLeaf.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVerso.Checked;
                        _RibbonParameters.BackgroundPage = cboFondDePage.Text;
                        _RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOu.Checked;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                        break;
                    case ThisAddIn.ParametersType.Digiposte:
                        _RibbonParameters.EnveloppeType = cboTypeEnveloppeDigiposte.Text;
                        _RibbonParameters.DigipostePayList = cboModeEnvoiDigiposte.Text.ToLower() == Globals.ThisAddIn.C_Bulletins.ToLower();
                        _RibbonParameters.DigiposteOther = cboModeEnvoiDigiposte.Text.ToLower() == Globals.ThisAddIn.C_Autres.ToLower();
                        _RibbonParameters.Color = chkCouleurDigiposte.Checked;
                        _RibbonParameters.FlyLeaf = chkFlyleafDigiposte.Checked;
                        _RibbonParameters.RectoVerso = chkRectoVersoDigiposte.Checked;
                        _RibbonParameters.BackgroundPage = cboFondDePageDigiposte.Text;
                        _RibbonParameters.BackgroundPageOnlyInFirstPage = chkFondPageOuDigiposte.Checked;
						_RibbonParameters.SendMode = "Economique (J+4)";
                        _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                        break;
                    case ThisAddIn.ParametersType.Signature:
                        _RibbonParameters.SignAction = cboAction.Text;
                        _RibbonParameters.SignAuthentification = cboIdentification.Text;
                        _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the active set back into the field of the tab it belongs to, copies its values
        /// into that tab's controls and reselects `_ParamDllActif`. Background page settings are
        /// read from the controls in InitialiseRibbonParameters but not written back here.
        /// </summary>
        private void RefreshActiveTabRibbonParameters(object sender)
        {
            if (sender is RibbonButton)
            {
                RibbonButton btn = (RibbonButton)sender;
                // The tab is derived from the clicked button's name. "signature" is tested second,
                // so it wins over "digiposte", and any other name means Courriers. For example, a
                // name containing "Digiposte" selects Digiposte. Every button of the signature tab
                // selects Signature. A sender that is not a RibbonButton keeps the current ActiveTab.
                ActiveTab = btn.Name.ToLower().Contains("digiposte") ? ThisAddIn.ParametersType.Digiposte : ThisAddIn.ParametersType.Courriers;
                ActiveTab = btn.Name.ToLower().Contains("signature") || tabContralia.Groups.Any(g => g.Items.Contains(btn)) ? ThisAddIn.ParametersType.Signature : ActiveTab;
            }
            switch (ActiveTab)
            {
                case ThisAddIn.ParametersType.Courriers:
                    _RibbonParametersCourrier = _RibbonParameters;
                    cboTypeEnveloppe.Text = _RibbonParameters.EnveloppeType;
                    cboTypeLettre.Text = _RibbonParameters.SendMode;
                    chkCouleur.Checked = _RibbonParameters.Color;
                    chkFlyLeaf.Checked = _RibbonParameters.FlyLeaf;
                    chkRectoVerso.Checked = _RibbonParameters.RectoVerso;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllCourrier;
                    break;
                case ThisAddIn.ParametersType.Digiposte:
                    _RibbonParametersDigiposte = _RibbonParameters;
                    cboTypeEnveloppeDigiposte.Text = _RibbonParameters.EnveloppeType;
                    // The combo shows the bulletin mode only when DigipostePayList is true. Any
                    // other set, including one where both flags are false, shows the "autres"
                    // mode.
                    cboModeEnvoiDigiposte.Text = _RibbonParameters.DigipostePayList ? C_DIGIPOSTE_BULLETIN : C_DIGIPOSTE_AUTRES;
                    chkCouleurDigiposte.Checked = _RibbonParameters.Color;
                    chkFlyleafDigiposte.Checked = _RibbonParameters.FlyLeaf;
                    chkRectoVersoDigiposte.Checked = _RibbonParameters.RectoVerso;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllDigiposte;
                    break;
                case ThisAddIn.ParametersType.Signature:
                    _RibbonParametersSignature = _RibbonParameters;
                    cboAction.Text = _RibbonParameters.SignAction;
                    cboIdentification.Text = _RibbonParameters.SignAuthentification;
                    _ParamDllActif = Globals.ThisAddIn.ParamDllSignature;
                    break;
            }
        }
        #region Boutons bas de page
        /// <summary>
        /// Envoie le document actif.
        /// </summary>
        private void btnCourrier_Click(object sender, RibbonControlEventArgs e)
        {
            // Same protection handling as the simulation handler: remember the type, lift
            // read-only protection, restore it in finally.
            string WordProtecPwd = Utils.ReadDocumentProperty("Protection").IsNull("");
            Word.WdProtectionType pro = Globals.ThisAddIn.Application.ActiveDocument.ProtectionType;
            try
            {
                if (pro == Word.WdProtectionType.wdAllowOnlyReading) Globals.ThisAddIn.Application.ActiveDocument.Unprotect(WordProtecPwd);

                InitialiseRibbonParameters(sender);
                #region Vérification version plus récente disponible
                // The update check runs at most once per week number. The week uses
                // FirstFourDayWeek starting Monday, and the stored default "0" forces a check on
                // the first click.
                try
                {
                    using (Parametres Param = new Parametres("Versions", ""))
                    {
                        string param = Param.GetParametre(ParamName.LastVerifMaj, "0");
                        string thisWeek = CultureInfo.CurrentUICulture.Calendar.GetWeekOfYear(DateTime.Today, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();

                        if (param != thisWeek)
                        {
                            // Any exception in this region, such as a null DateApplication when
                            // its Value is read, is caught by the empty catch below. The send then
                            // goes ahead.
                            ZALLELOR.WebServicesWrapper.ToolsService.Versions newVersion = ZALLELOR.MOFDll.Outils.GetVersionning(Utils.GetProductVersion(), Param.GetBooleanParametre(ParamName.IsInstallTSE));

                            if (newVersion != null)
                            {
                                Param.SetParametre(ParamName.VersionNew, newVersion.LienTelechargement);
                                Param.SetParametre(ParamName.VersionMessage, newVersion.Message);
                                Param.SetParametre(ParamName.VersionNiveau, newVersion.NiveauAlerte.ToString());
                                Param.SetParametre(ParamName.VersionDate, newVersion.DateApplication.Value.ToString("dd/MM/yyyy"));
                                Param.SetParametre(ParamName.VersionEvolution, newVersion.Evolutions);
								
                                // Alert level "0" shows the message, disables btnCourrier and
                                // returns before Envoyer. The finally block and the refresh below
                                // still run.
                                if (newVersion.NiveauAlerte.ToString() == "0")
                                {
                                    MessageBox.Show(newVersion.Message, "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    btnCourrier.Enabled = false;
                                    return;
                                }
                            }
                            // The week is recorded only when no blocking version was returned,
                            // including when GetVersionning returned null.
                            Param.SetParametre(ParamName.LastVerifMaj, thisWeek);
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                // Reached after the version check unless that check returned on a blocking alert.
                Envoyer(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur lors du traitement de l'envoi : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                if (pro == Word.WdProtectionType.wdAllowOnlyReading) Globals.ThisAddIn.Application.ActiveDocument.Protect(Word.WdProtectionType.wdAllowOnlyReading, Password: WordProtecPwd);
            }

            RefreshActiveTabRibbonParameters(sender);
        }

        /// <summary>
        /// Ouvrir le statut des envois (suivi).
        /// </summary>
        private void btnStatutZenrevio_Click(object sender, RibbonControlEventArgs e)
        {
            // The wait form covers only the setup. It is closed before OuvreRecherche, which may
            // block while its window is open.
            frm = Globals.ThisAddIn.StartWait("Ouverture en cours...");
            Application.DoEvents();
            frmEnvois Envi = new frmEnvois();
            string NomEnvoi = Utils.ReadDocumentProperty("Suivi");
            if (!string.IsNullOrEmpty(NomEnvoi))
            {
                NomEnvoi = Globals.ThisAddIn.Application.ActiveDocument.Name;
            }
            Globals.ThisAddIn.StopWait(frm);
            Application.DoEvents();
            // User names and ids come from ';'-separated parameters. Login, password and user name
            // from co and CurrentUserName fall back to the stored global parameters when null. The
            // send name passed is taken from the active parameter set.
            Envi.OuvreRecherche((Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserName)).Split(';'),
                (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ListeUserId)).Split(';'),
                Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierEnvoyer),
                co.Login.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User)),
                co.Password.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true)),
                _RibbonParameters.NomEnvoi,
                CurrentUserName.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName))
                );

        }

        /// <summary>
        /// Afficher les paramètres généraux
        /// </summary>
        private void btnParamGlobal_Click(object sender, RibbonControlEventArgs e)
        {
            // Always opens the Courriers settings, whichever tab the user is on.
            AfficheParametre(ThisAddIn.ParametersType.Courriers);
        }

        /// <summary>
        /// Afficher l'aide
        /// </summary>
        private void btnHelp_Click(object sender, RibbonControlEventArgs e)
        {
            // Removes a leftover DocWord.pdf from the parameter folder before writing the guide.
            if (File.Exists(ThisAddIn._ParamPath + "\\DocWord.pdf")) File.Delete(ThisAddIn._ParamPath + "\\DocWord.pdf");
            string path = Path.Combine(ThisAddIn._ParamPath, "Documentation Zenrevio Office.pdf");
            try
            {
                // If the guide is open, deleting or rewriting it throws, and the catch reports
                // that it is already open. Otherwise the embedded resource is written out fresh on
                // each click.
                if (File.Exists(path)) File.Delete(path);
                byte[] fileDoc = Properties.Resources.ZenrevioOffice_Guide_Utilisateur_V2_4;
                File.WriteAllBytes(path, fileDoc);

                // Opens the guide in the browser, as frmBAT opens its PDF.
                Process.Start(new ProcessStartInfo("iexplore", "\"" + path + "\""));
            }
            catch (Exception)
            {
                MessageBox.Show("Le fichier d'aide est déjà ouvert !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion
        #endregion
    }
}
