/*
 * Writes the rows of a mailing-tracking Excel workbook that sits next to the sent documents.
 * InitialiseSuivi picks a shared or per-mailing workbook, creating it from an embedded template
 * when absent, and waits until no other process has it open. It then opens it in a hidden Excel
 * instance and builds the header table through ConstruitEnteteExcel in per-mailing mode. It
 * appends one row per LstLigneSuivi entry after the last filled row, saves, quits Excel and saves
 * the Word document. Failures are reported through Erreur and retour.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZALLELOR.ClassLibrary;
using LorveVio.Properties;
using ZALLELOR.MOFDll;
using Microsoft.Office.Interop.Excel;
using System.Linq;
using System.Reflection;
using log4net;

namespace LorveVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        /// <summary>
        /// Both folder settings must be non-empty, otherwise nothing is written and Erreur is set
        /// to 3 with a configuration message. lgDepart is the first data row, just below the header
        /// in row 2.
        /// </summary>
        void InitialiseSuivi(Microsoft.Office.Interop.Word.Document WordEnCours)
        {
            if (Utils.IsNull(DossierAEnvoyer, "") != "" && Utils.IsNull(DossierEnvoyer, "") != "")
            {
                string NomFichierSource = "";
                Microsoft.Office.Interop.Excel.Workbook xlWorkbook = null;
                int lgDepart = 3;

                try
                {
                    frm = Globals.ThisAddIn.StartWait("Création du fichier de suivi. Veuillez patientez...");
                    System.Windows.Forms.Application.DoEvents();

                    // The template is copied only when the file does not exist yet, so an existing
                    // workbook keeps its rows and new ones are appended.
                    if (_ParamDllActif.GetBooleanParametre("UseUnFichierSuivi", false))
                    {
                        NomFichierSource = DossierEnvoyer + "\\SuiviEnvoiEsyCom.xlsx";
                        if (!File.Exists(NomFichierSource))
                        {
                            byte[] Octets = Resources.Word_EsyCom;
                            File.WriteAllBytes(NomFichierSource, Octets);
                        }
                    }
                    else
                    {
                        NomFichierSource = DossierEnvoyer + "\\" + PrefixeCourrier + ".xlsx";
                        if (!File.Exists(NomFichierSource))
                        {
                            byte[] Octets = Resources.Word_EsyCom_Zenrevio;
                            File.WriteAllBytes(NomFichierSource, Octets);
                        }
                    }

                    // Blocks the add-in until the user closes the workbook, re-checking after each
                    // OK click.
                    while (Utils.fileIsOpen(NomFichierSource))
                    {
                        MessageBox.Show("Le fichier de suivi des envois est ouvert. Veuillez le fermer avant de continuer." + System.Environment.NewLine + "Cliquez sur Ok après avoir fermé le fichier.", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }

                    //Open excel application and document
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                    xlApp.Visible = false;
                    xlApp.DisplayAlerts = false;
                    xlWorkbook = xlApp.Workbooks.Open(NomFichierSource);
                    // Stores the workbook path under the "Suivi" name so the tracking file can be
                    // found from the document.
                    Utils.WriteDocumentProperty("Suivi", NomFichierSource);

                    // Only the per-mailing workbook gets its header table built here.
                    if (!_ParamDllActif.GetBooleanParametre("UseUnFichierSuivi", false) && lgDepart == 3)
                    {
                        ConstruitEnteteExcel(xlWorkbook.ActiveSheet);
                    }

                    if (Globals.ThisAddIn.PreparerEnvoi)
                    {
                        WriteExcelProperties(ref xlWorkbook);
                    }

                    Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.ActiveSheet;

                    // Scans column B from row lgDepart and stops at the first empty cell. For
                    // example, if B3:B5 are filled, writing starts at row 6 and three entries go
                    // to rows 6, 7 and 8.
                    foreach (Microsoft.Office.Interop.Excel.Range cell in xlWorksheet.Columns[2, System.Type.Missing].Rows)
                    {
                        if (cell.Row >= lgDepart)
                        {
                            if (cell.Text == "")
                            {
                                int lstart = cell.Row;

                                bool WithMultiple = LstLigneSuivi.Count() > 0;
                                foreach (LigneSuivi lignesuivi in LstLigneSuivi)
                                {
                                    // OK stays false unless an envoi is being prepared and the
                                    // entry's Resultat has no "Erreur" text.
                                    bool OK = false;
                                    if (Globals.ThisAddIn.PreparerEnvoi)
                                        OK = !lignesuivi.Resultat.Contains("Erreur");

                                    CreerLigneExcel(xlWorksheet, lignesuivi, lstart, OK, WithMultiple);

                                    lstart++;
                                }

                                break;
                            }
                        }
                    }

                    xlWorksheet.Columns.AutoFit();

                    // Save the workbook and quit Excel.
                    xlWorkbook.Save();
                    // Quits Excel and releases the COM object; the forced collection frees the
                    // remaining runtime wrappers so the Excel process can exit.
                    xlApp.Parent.Quit();
                    if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
                    xlApp = null;
                    GC.Collect();

                    // Marking the document as unsaved makes Save actually write it, so the
                    // property set above is persisted.
                    WordEnCours.Saved = false;
                    WordEnCours.Save();

                    Globals.ThisAddIn.StopWait(frm);
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // Closes the wait form first so the error state is not hidden behind it, then
                    // closes the workbook without saving.
                    Globals.ThisAddIn.StopWait(frm);
                    System.Windows.Forms.Application.DoEvents();

                    if (File.Exists(NomFichierSource) && xlWorkbook != null)
                    {
                        xlWorkbook.Close(false, System.Type.Missing, System.Type.Missing);
                    }

                    Erreur = 3;
                    retour = "Erreur système : " + ex.Message + ". Veuillez contacter le Service Client Zenrevio au 01 00 00 00 00 (service gratuit + prix d’appel).";
                }
            }
            else
            {
                Erreur = 3;
                retour = "Erreur : Les informations de paramétrage sont incomplète. Vérifier vos paramètres.";
            }
        }

        /// <summary>
        /// Permet de construire l'entête de colonne
        /// </summary>
        public void ConstruitEnteteExcel(Microsoft.Office.Interop.Excel.Worksheet Feuille)
        {
            _log.Info("Construit l'entête de colonne");

            // j is the 1-based column index, starting at column A and advanced after each header
            // cell.
            int j = 1;

            // Records row 2 as the title row, matching the row the header cells are written to.
            _ParamDllActif.SetParametre(ZALLELOR.MOFDll.ParamName.ZenrevioLigneTitre, "2", false);

            // The table spans A2:N3, 14 columns with row 2 as the header. With the Email or SIRET
            // column it spans A2:O3 and Fichier lands in O. Without it, Fichier lands in N.
            bool avecColonneSup = ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode) || (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET == true);
            Microsoft.Office.Interop.Excel.Range objRng = Feuille.get_Range("A2", avecColonneSup ? "O3" : "N3");

            objRng.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;
            // xlGuess lets Excel treat row 2 as the header row of the new table.
            Microsoft.Office.Interop.Excel.ListObject list = Feuille.ListObjects.AddEx(Microsoft.Office.Interop.Excel.XlListObjectSourceType.xlSrcRange, objRng, Type.Missing, Microsoft.Office.Interop.Excel.XlYesNoGuess.xlGuess, Type.Missing, Type.Missing);
            list.TableStyle = "TableStyleMedium2";

            Feuille.Cells[2, 2].Select();
            Feuille.Cells[2, j] = "A envoyer";
            j++;
            Feuille.Cells[2, j] = "Nb Pages";
            j++;

            // In Digiposte mode the third column holds either the Digiposte identifier or the
            // employee number, depending on DigiposteOther.
            if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                Feuille.Cells[2, j] = _RibbonParameters.DigiposteOther ? "Id.Digiposte" : "Matricule";
            else
                Feuille.Cells[2, j] = "Réf du courrier";
            j++;

            // At most one extra column is added: Email takes priority over SIRET when both
            // conditions hold.
            if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                Feuille.Cells[2, j] = "Email";
                j++;
            }
            else if (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET == true)
            {
                Feuille.Cells[2, j] = "SIRET";
                j++;
            }

            // The address headers get the text format "@" before their value is written.
            Feuille.Cells[2, j].NumberFormat = "@";
            Feuille.Cells[2, j] = "Adresse Ligne 1";
            j++;

            Feuille.Cells[2, j].NumberFormat = "@";
            Feuille.Cells[2, j] = "Adresse Ligne 2";
            j++;

            Feuille.Cells[2, j].NumberFormat = "@";
            Feuille.Cells[2, j] = "Adresse Ligne 3";
            j++;

            Feuille.Cells[2, j].NumberFormat = "@";
            Feuille.Cells[2, j] = "Adresse Ligne 4";
            j++;

            Feuille.Cells[2, j].NumberFormat = "@";
            Feuille.Cells[2, j] = "Adresse Ligne 5";
            j++;

            // For CP the text format is applied after the header value is written.
            Feuille.Cells[2, j] = "CP";
            Feuille.Cells[2, j].NumberFormat = "@";
            j++;

            Feuille.Cells[2, j] = "Ville";
            j++;

            Feuille.Cells[2, j] = "Pays";
            j++;

            Feuille.Cells[2, j] = "Resultat";
            j++;

            Feuille.Cells[2, j] = "Affranchissement";
            j++;

            // Fichier is the last column, the 14th or 15th depending on the extra column.
            Feuille.Cells[2, j] = "Fichier";
        }
    }
}
