/*
 * Ribbon button handlers and the column lookups they rely on. A settings choice reloads the
 * general parameters and then those of one tab before menus are re-enabled. Sending first checks
 * for updates at most once per week, and can disable both send buttons before calling
 * SendCourrier. Common annexes are appended to the shared GlobalFiles array, and its count is
 * mirrored on three ribbon labels. ChercheColonne turns a header title on the active sheet into a
 * column letter, and each Colonne* helper stores that letter in its own field.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        private void BelveVikRubban_Load(object sender, RibbonUIEventArgs e)
        {
        }

        #region Paramètres

        /// <summary>
        /// Paramètres d'un onglet : reprend le fichier de paramétrage choisi (paramètres généraux,
        /// puis ceux de l'onglet), puis réaffiche le ruban selon ces paramètres.
        /// </summary>
        private void AfficheParametre(ThisAddIn.ParametersType Onglet)
        {
            // Any failure while loading either file or activating menus ends up in the message box
            // below, and the ribbon stays as it was.
            try
            {
                using (OpenFileDialog dlgParametre = new OpenFileDialog())
                {
                    dlgParametre.InitialDirectory = ThisAddIn._ParamPath;
                    dlgParametre.Filter = "XML|*.xml";
                    if (dlgParametre.ShowDialog() != DialogResult.OK)
                    {
                        // If the dialog is cancelled, no parameters are reloaded and ActiveMenu is
                        // not called.
                        return;
                    }
                    string FichierParametre = dlgParametre.FileName;
                    // The general parameters are always extracted before the tab-specific ones, so
                    // the tab's values are applied after the general ones.
                    Globals.ThisAddIn.ParamDllGlobal.ExtractAllParamFromFile(FichierParametre);
                    switch (Onglet)
                    {
                        case ThisAddIn.ParametersType.Courriers:
                            Globals.ThisAddIn.ParamDllCourrier.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Courrier"));
                            break;
                        case ThisAddIn.ParametersType.Digiposte:
                            Globals.ThisAddIn.ParamDllDigiposte.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Digiposte"));
                            break;
                        case ThisAddIn.ParametersType.Signature:
                            Globals.ThisAddIn.ParamDllSignature.ExtractAllParamFromFile(Path.Combine(FichierParametre, "Signature"));
                            break;
                    }
                }
                //Active les menu par direction
                Globals.ThisAddIn.ActiveMenu(Onglet);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur lors de l'affichage de la fenêtre des paramètres : " + ex.Message + Environment.NewLine + "Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel).", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Afficher les paramètres généraux
        /// </summary>
        private void btnParamGlobal_Click(object sender, RibbonControlEventArgs e)
        {
            // This button always opens the settings for the Courriers tab.
            AfficheParametre(ThisAddIn.ParametersType.Courriers);
        }

        /// <summary>
        /// Afficher l'aide
        /// </summary>
        private void btnHelp_Click(object sender, RibbonControlEventArgs e)
        {
            // The guide is rewritten from the embedded resource on each click; writing fails while
            // the PDF is open in a viewer.
            string path = Path.Combine(ThisAddIn._ParamPath, "Documentation Zenrevio Office.pdf");
            try
            {
                if (File.Exists(path)) File.Delete(path);
                File.WriteAllBytes(path, Properties.Resources.ZenrevioOffice_Guide_Utilisateur);

                // Opens the guide in the browser, as frmBAT opens its PDF.
                Process.Start(new ProcessStartInfo("iexplore", "\"" + path + "\""));
            }
            catch (Exception)
            {
                // Any exception here, including one from Process.Start, is reported with this same
                // "already open" message.
                MessageBox.Show("Le fichier d'aide est déjà ouvert !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion

        #region Envoi

        /// <summary>
        /// Envoie les courriers de l'onglet d'envoi actif.
        /// </summary>
        private void btnCourrier_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // This must run before the update check and the send.
                InitialiseRibbonParameters(sender);
                #region Vérification version plus récente disponible
                try
                {
                    using (Parametres Param = new Parametres("Versions", ""))
                    {
                        // The update check runs at most once per week number; an alert level of
                        // "0" blocks sending.
                        string param = Param.GetParametre(ParamName.LastVerifMaj, "0");
                        // The week number is compared as text. For example, a stored "6" against a
                        // current "7" triggers a new check, while a second click during week 7
                        // skips it.
                        string thisWeek = CultureInfo.CurrentUICulture.Calendar.GetWeekOfYear(DateTime.Today, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();

                        if (param != thisWeek)
                        {
                            Versions newVersion = Outils.GetVersionning(Utils.GetProductVersion(), Param.GetBooleanParametre(ParamName.IsInstallTSE));

                            if (newVersion != null)
                            {
                                Param.SetParametre(ParamName.VersionNew, newVersion.LienTelechargement);
                                Param.SetParametre(ParamName.VersionMessage, newVersion.Message);
                                Param.SetParametre(ParamName.VersionNiveau, newVersion.NiveauAlerte.ToString());
                                // If DateApplication is null, this throws into the empty catch
                                // below. The week is then not recorded, so the check repeats on
                                // the next click, and the send still goes ahead.
                                Param.SetParametre(ParamName.VersionDate, newVersion.DateApplication.Value.ToString("dd/MM/yyyy"));
                                Param.SetParametre(ParamName.VersionEvolution, newVersion.Evolutions);

                                if (newVersion.NiveauAlerte.ToString() == "0")
                                {
                                    MessageBox.Show(newVersion.Message, "Mise à jour Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    btnCourrier.Enabled = false;
                                    btnSendDigiposte.Enabled = false;
                                    // This return leaves the whole method, so neither SendCourrier
                                    // nor RefreshActiveTabRibbonParameters runs. LastVerifMaj is
                                    // also not updated.
                                    return;
                                }
                            }
                            // The week is recorded whether or not a newer version was found, so
                            // the web service is queried at most once per week.
                            Param.SetParametre(ParamName.LastVerifMaj, thisWeek);
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                // Update-check failures are swallowed above, so sending proceeds even when the
                // version service cannot be reached.
                SendCourrier(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur lors du traitement de l'envoi : " + ex.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            // This runs after the send whether it succeeded or its error was shown, but not after
            // the blocking-update return.
            RefreshActiveTabRibbonParameters(sender);
        }

        /// <summary>
        /// Annexes communes : ajoutées à la suite du pli de chaque destinataire.
        /// </summary>
        private void btnAddGlobalFile_Click(object sender, RibbonControlEventArgs e)
        {
            // CpAnnexes holds the current length of GlobalFiles and is the index where the next
            // file goes.
            int CpAnnexes = Globals.ThisAddIn.GlobalFiles.Count();
            // IsNewTab runs, and PreviousActiveTab updates, only when annexes already exist.
            if (CpAnnexes > 0 && IsNewTab(sender))
            {
                if (MessageBox.Show("Des annexes ont été importés pour un autre envoi. Souhaitez-vous les conserver ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    Utils.PurgeAnnex();
                    // The count is reset to 0 so the next Array.Resize keeps only one slot, and
                    // new files overwrite from index 0.
                    CpAnnexes = 0;
                }
            }
            MessageBox.Show("Attention, l'annexe ne doit pas être personnalisée. Le fichier importé viendra s'ajouter à la suite du pli de chaque destinataire.", "Annexes communes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Multiselect is set on each call because the dialog is shared with other handlers.
            dlgFindFile.Multiselect = true;
            if (dlgFindFile.ShowDialog() == DialogResult.OK)
            {
                foreach (string FichierAnnexe in dlgFindFile.FileNames)
                {
                    // The array grows by one for each file. For example, with 2 existing annexes
                    // and 3 chosen files, it grows to 3, 4, then 5, and the label reads "Gérer les
                    // annexes (5)".
                    Array.Resize(ref Globals.ThisAddIn.GlobalFiles, CpAnnexes + 1);
                    var gl = new EsycomFile();
                    gl.FileData = Utils.FileToByteArray(FichierAnnexe);
                    gl.FileName = Path.GetFileName(FichierAnnexe);
                    Globals.ThisAddIn.GlobalFiles.SetValue(gl, CpAnnexes);
                    CpAnnexes = CpAnnexes + 1;
                }
                // The labels change only when the dialog returns OK. The three buttons share one
                // text so every tab shows the same annex count.
                btnAddGlobalFile.Label = CpAnnexes > 0 ? "Gérer les annexes (" + CpAnnexes.ToString() + ")" : "Joindre des annexes communes";
                btnAddAnnexeSignature.Label = btnAddGlobalFile.Label;
                btnAnnexDigiposte.Label = btnAddGlobalFile.Label;
            }
        }

        #endregion

        #region Colonnes de l'onglet d'envoi

        /// <summary>
        /// Lettre de la colonne dont le titre, sur la ligne des titres (NumLigne) de la feuille
        /// active, est l'un des titres donnés (sans tenir compte de la casse) ; "" sinon.
        /// </summary>
        private string ChercheColonne(params string[] Titres)
        {
            int LigneTitre;
            if (!int.TryParse(NumLigne, out LigneTitre))
            {
                // If the title-row number is not an integer, every lookup yields "".
                return "";
            }
            dynamic Feuille = Globals.ThisAddIn.Application.ActiveSheet;
            // Columns are scanned left to right across the used range, and the first matching
            // title wins. Column reports the absolute sheet index even when the used range does
            // not start at column A.
            foreach (Microsoft.Office.Interop.Excel.Range Colonne in Feuille.UsedRange.Columns)
            {
                string Titre = Feuille.Cells[LigneTitre, Colonne.Column].Text;
                // Only the cell text is trimmed. The titles passed in must already be free of
                // surrounding spaces.
                if (Titres.Any(t => string.Equals(t, Titre.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    string Lettre = "";
                    // This builds a base-26 letter with no zero digit. For column 28, the first
                    // step gives 27 % 26 = 1, which is "B". Then n becomes 27 / 26 = 1, giving 0 %
                    // 26 = 0, which is "A", so the result is "AB". For column 26, the result is
                    // just "Z".
                    for (int n = Colonne.Column; n > 0; n = (n - 1) / 26)
                    {
                        Lettre = (char)('A' + (n - 1) % 26) + Lettre;
                    }
                    return Lettre;
                }
            }
            return "";
        }

        /// <summary>
        /// Each helper overwrites its field on every call, with "" when the title is absent.
        /// Resultat accepts the title with or without the accent.
        /// </summary>
        private void ColonneResultat() { Resultat = ChercheColonne("Resultat", "Résultat"); }
        private void ColonneStatut() { Statut = ChercheColonne("Statut"); }
        private void ColonneLastErreur() { LastErreur = ChercheColonne("LastErreur"); }
        private void ColonneFichier() { Fichier = ChercheColonne("Fichier"); }
        private void ColonneNbPage() { NbPage = ChercheColonne("Nb Pages"); }
        private void ColonneMatricule() { Matricule = ChercheColonne("Matricule"); }
        private void ColonneIdDigiposte() { IdDigiposte = ChercheColonne("Id.Digiposte"); }
        private void ColonneRefCourrier() { RefCourrier = ChercheColonne("Réf du courrier"); }
        private void ColonneAffranchissement() { Affranchissement = ChercheColonne("Affranchissement"); }
        private void ColonneEmail() { Email = ChercheColonne("Email"); }

        #endregion
    }
}
