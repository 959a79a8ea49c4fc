/*
 * Writes a mail-tracking record into an Excel workbook, with one row for each entry of
 * LstLigneSuivi. InitialiseSuiviContralia chooses the workbook inside DossierEnvoyer, creating it
 * from embedded template bytes if needed, and opens it in a hidden Excel instance. It then finds
 * the first empty cell in column B from row 3 down and hands each entry to
 * CreerLigneExcelContralia. Afterwards it saves and quits Excel and saves the Word document.
 * Failures are not thrown; they are reported through the shared Erreur and retour fields. The
 * header and row methods share one layout: column A holds the O/N send flag, and columns B to P
 * hold the recipient data.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.MOFDll;
using ZALLELOR.ClassLibrary;
using DalleTro;

namespace LorveVio
{
    public partial class BelveVikRubban
    {
        #region "Contralia"

        /// <summary>
        /// Fills row NumLine across columns A to P in the same order as the header captions. Column
        /// A gets "O" when EnvoiOk is true and "N" otherwise.
        /// </summary>
        public void CreerLigneExcelContralia(Worksheet Feuille, LigneSuivi dest, int NumLine, bool EnvoiOk)
        {
            Feuille.Cells[NumLine, 2].Select();

            if (dest != null)
            {
                // The "@" format is set before the value so that Excel stores it as text; for
                // example, a postal code "01000" stays "01000" instead of becoming the number
                // 1000.
                Feuille.Cells[NumLine, 2].NumberFormat = "@";
                Feuille.Cells[NumLine, 2] = dest.adrs1;

                Feuille.Cells[NumLine, 3].NumberFormat = "@";
                Feuille.Cells[NumLine, 3] = dest.adrs2;

                Feuille.Cells[NumLine, 4].NumberFormat = "@";
                Feuille.Cells[NumLine, 4] = dest.adrs3;

                Feuille.Cells[NumLine, 5].NumberFormat = "@";
                Feuille.Cells[NumLine, 5] = dest.adrs4;

                Feuille.Cells[NumLine, 6].NumberFormat = "@";
                Feuille.Cells[NumLine, 6] = dest.adrs5;

                Feuille.Cells[NumLine, 7].NumberFormat = "@";
                Feuille.Cells[NumLine, 7] = dest.CP;

                Feuille.Cells[NumLine, 8] = dest.Ville;
                Feuille.Cells[NumLine, 9] = dest.Pays;
            }

            Feuille.Cells[NumLine, 10] = dest.Email;

            Feuille.Cells[NumLine, 11].NumberFormat = "@";
            Feuille.Cells[NumLine, 11] = dest.Mobile;

            Feuille.Cells[NumLine, 12].NumberFormat = "@";
            Feuille.Cells[NumLine, 12] = dest.RefInterne;

            Feuille.Cells[NumLine, 13].NumberFormat = "@";
            Feuille.Cells[NumLine, 13] = dest.NbPage;

            Feuille.Cells[NumLine, 14] = dest.Resultat;

            // A cell comment is added to the Resultat cell only when Commentaire has text.
            if (!string.IsNullOrEmpty(dest.Commentaire)) Feuille.Cells[NumLine, 14].AddComment(dest.Commentaire);

            // Column O takes the current text of the cboAction ribbon box, so every row written in
            // one call gets the same scenario.
            Feuille.Cells[NumLine, 15] = cboAction.Text;

            // "Non enregistré" marks an entry with no saved file. Any other value becomes a
            // hyperlink in column P whose target and display text are the path, with the tooltip
            // "Ouvrir le fichier".
            if (dest.Fichier != "Non enregistré")
                Feuille.Hyperlinks.Add(Feuille.Cells[NumLine, 16], dest.Fichier, string.Empty, "Ouvrir le fichier", dest.Fichier);
            else
                Feuille.Cells[NumLine, 16] = "Non enregistré";

            if (EnvoiOk)
            {
                Feuille.Cells[NumLine, 1] = "O";
            }
            else
            {
                Feuille.Cells[NumLine, 1] = "N";
            }
        }
        /// <summary>
        /// Turns A2:P3 into an Excel table styled TableStyleMedium2, and xlGuess lets Excel decide
        /// whether row 2 is a header. The captions are written into row 2, so data rows start at
        /// row 3.
        /// </summary>
        public void ConstruitEnteteExcelContralia(Worksheet Feuille)
        {
            var cellRange = Feuille.Range["A2", "P3"];
            var ListObject = Feuille.ListObjects.AddEx(XlListObjectSourceType.xlSrcRange, cellRange, System.Type.Missing, XlYesNoGuess.xlGuess, System.Type.Missing, System.Type.Missing);
            ListObject.TableStyle = "TableStyleMedium2";

            Feuille.Cells[2, 2].Select();
            Feuille.Cells[2, 2] = "Adresse Ligne 1";
            Feuille.Cells[2, 3] = "Adresse Ligne 2";
            Feuille.Cells[2, 4] = "Adresse Ligne 3";
            Feuille.Cells[2, 5] = "Adresse Ligne 4";
            Feuille.Cells[2, 6] = "Adresse Ligne 5";
            Feuille.Cells[2, 7] = "CP";
            Feuille.Cells[2, 8] = "Ville";
            Feuille.Cells[2, 9] = "Pays";
            Feuille.Cells[2, 10] = "Email";
            Feuille.Cells[2, 11] = "Mobile";
            Feuille.Cells[2, 12] = "Réf du courrier";
            Feuille.Cells[2, 13] = "Nb pages";
            Feuille.Cells[2, 14] = "Resultat";
            Feuille.Cells[2, 15] = "Scénario";
            Feuille.Cells[2, 16] = "Fichier";
            Feuille.Cells[2, 1] = "A envoyer";
        }
        /// <summary>
        /// Action pour ouvrir le fichier de suivi ou de le créer s'il n'existe pas.
        /// </summary>
        private void InitialiseSuiviContralia(Microsoft.Office.Interop.Word.Document WordEnCours)
        {
            // Both folders must be non-empty; otherwise Erreur is set to 3 with a settings
            // message, and Excel is never opened.
            if (Utils.IsNull(DossierAEnvoyer, "") != "" && Utils.IsNull(DossierEnvoyer, "") != "")
            {
                string FichierExcel = "";

                Workbook FichierWorkBook = null;

                // This is the first data row, just under the header in row 2.
                Int32 xlLigne = 3;

                try
                {
                    // DoEvents lets the wait form paint before the blocking Excel work starts.
                    frm = Globals.ThisAddIn.StartWait("Création du fichier de suivi. Veuillez patientez...");
                    System.Windows.Forms.Application.DoEvents();

                    // When UseUnFichierSuivi is true, one shared workbook with a fixed name is
                    // used for all mailings. Otherwise each mailing gets its own workbook named
                    // PrefixeCourrier + ".xlsx". In both cases an existing file is reused and
                    // added to, not overwritten.
                    if (_ParamDllActif.GetBooleanParametre("UseUnFichierSuivi", false))
                    {
                        FichierExcel = Path.Combine(DossierEnvoyer, "SuiviEnvoiEsyCom.xlsx");

                        if (!File.Exists(FichierExcel))
                        {
                            // Fichier excel
                            var bytes = LorveVio.Properties.Resources.Word_EsyCom;
                            System.IO.File.WriteAllBytes(FichierExcel, bytes);
                        }
                    }
                    else
                    {
                        FichierExcel = Path.Combine(DossierEnvoyer, PrefixeCourrier + ".xlsx");

                        if (!File.Exists(FichierExcel))
                        {
                            var bytes = LorveVio.Properties.Resources.Word_EsyCom_Zenrevio;
                            System.IO.File.WriteAllBytes(FichierExcel, bytes);
                        }
                    }

                    // The message repeats until Utils.fileIsOpen reports the file as closed; its
                    // only button is OK, so the user cannot cancel from here.
                    while (Utils.fileIsOpen(FichierExcel))
                    {
                        MessageBox.Show("Le fichier de suivi des envois est ouvert. Veuillez le fermer avant de continuer." + Environment.NewLine + "Cliquez sur Ok après avoir fermé le fichier.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    var fichierExcel = new Microsoft.Office.Interop.Excel.Application();

                    fichierExcel.Visible = false;
                    // With alerts off, the later Save and Quit calls do not stop on Excel prompts
                    // in the hidden instance.
                    fichierExcel.DisplayAlerts = false;

                    FichierWorkBook = fichierExcel.Workbooks.Open(FichierExcel, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    Utils.WriteDocumentProperty("Suivi", FichierExcel);

                    // Entête
                    if (!_ParamDllActif.GetBooleanParametre("UseUnFichierSuivi", false))
                    {
                        if (xlLigne == 3) ConstruitEnteteExcelContralia(FichierWorkBook.ActiveSheet);
                    }

                    if (Globals.ThisAddIn.PreparerEnvoi)
                    {
                        // Only in preparation mode is WriteExcelProperties given the workbook, by
                        // reference.
                        WriteExcelProperties(ref FichierWorkBook);
                    }

                    Worksheet Feuille = FichierWorkBook.ActiveSheet;

                    // Scans column B from row xlLigne down and treats the first empty cell as the
                    // start. All entries are then written on consecutive rows, and the break ends
                    // the scan. Example: rows 3 to 7 are filled, so with 4 entries rows 8 to 11
                    // are written.
                    foreach (var Cellule in Feuille.Columns[2, Type.Missing].Rows)
                    {
                        if (Cellule.Row >= xlLigne)
                        {
                            if (Cellule.Text == "")
                            {
                                int xlLigner = Cellule.Row;

                                var count = LstLigneSuivi.Count();

                                foreach (var dest in LstLigneSuivi)
                                {
                                    var EnvoiOk = false;

                                    // The flag is "O" only in preparation mode and only when
                                    // Resultat does not contain "Erreur"; in every other case it
                                    // is "N".
                                    if (Globals.ThisAddIn.PreparerEnvoi)
                                    {
                                        EnvoiOk = !dest.Resultat.Contains("Erreur");
                                    }

                                    CreerLigneExcelContralia(Feuille, dest, xlLigner, EnvoiOk);
                                    xlLigner = xlLigner + 1;
                                }
                                break;
                            }
                        }
                    }

                    Feuille.Columns.AutoFit();

                    FichierWorkBook.Save();
                    // Excel is quit through the application's Parent. The COM object is then
                    // released and a collection is forced, so the hidden Excel process is not kept
                    // alive by this reference.
                    fichierExcel.Parent.Quit();

                    if (Marshal.IsComObject(fichierExcel)) Marshal.ReleaseComObject(fichierExcel);
                    fichierExcel = null;

                    GC.Collect();

                    // Clearing Saved makes Save write the Word document even when Word sees no
                    // pending change.
                    WordEnCours.Saved = false;
                    WordEnCours.Save();

                    Globals.ThisAddIn.StopWait(frm);
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // On failure the wait form is closed, and an opened workbook is closed without
                    // saving. The exception message goes into retour with Erreur 3 instead of
                    // being rethrown.
                    Globals.ThisAddIn.StopWait(frm);

                    System.Windows.Forms.Application.DoEvents();

                    if (System.IO.File.Exists(FichierExcel) && FichierWorkBook != null)
                    {
                        FichierWorkBook.Close(false, Type.Missing, Type.Missing);
                    }

                    Erreur = 3;
                    retour = "Erreur système : " + ex.Message + ". Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel).";
                }
            }
            else
            {
                Erreur = 3;
                retour = "Erreur : Les informations de paramétrage sont incomplète. Vérifier vos paramètres.";
            }
        }

        private void btnParamContralia_Click(object sender, RibbonControlEventArgs e)
        {
            // Opens the parameter screen with the Signature parameter type.
            AfficheParametre(ThisAddIn.ParametersType.Signature);
        }


        #endregion

    }

}
