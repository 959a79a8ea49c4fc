/*
 * Reads a settings workbook and applies it to the send entries in ListeInfo. From row 2, the first
 * sheet holds a client number in column A, address cells in E to G, an email address in H and a
 * status in J. ChargeFichierParametrage rewrites recipients, adds copies through CopyEnvoi, and
 * rejects entries by prefixing "Rejeter" to their grouping code.
 * SupprimeRegroupementTraitesNonConcernees only rejects entries whose status is N. Both methods
 * open the workbook in the running Excel instance, close it, and reactivate the sheet that was
 * active before. RetourneAdresse turns a pipe-separated address cell into a DestinataireCourrier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using ZALLELOR.ClassLibrary;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Rows are read from row 2 and reading stops at the first row whose column A is empty.
        /// Entries are matched by substring, so client number 12 also picks entries whose grouping
        /// code contains 123.
        /// </summary>
        private void ChargeFichierParametrage(string Fichier, ref InfoEnvoi[] ListeInfo)
        {
            // Saved here because Workbooks.Open makes the opened workbook the active one.
            Excel.Worksheet WorkSheetSource = Globals.ThisAddIn.Application.ActiveSheet;

            Excel.Workbook xlApp = Globals.ThisAddIn.Application.Workbooks.Open(Fichier);
            Excel.Worksheet xlWorkSheet2 = xlApp.Sheets[1];

            // Rows covers every row of the sheet, so only the breaks below end the loop at the end
            // of the data.
            foreach (Excel.Range Ligne in xlWorkSheet2.Rows)
            {
                if (Ligne.Row > 1)
                {
                    if (xlWorkSheet2.Range["A" + Ligne.Row.ToString()].Text == "") { break; }

                    string NumClient = xlWorkSheet2.Range["A" + Ligne.Row.ToString()].Text;
                    if (NumClient == "") { break; }

                    // The array is taken from ListeInfo when this line runs. If CopyEnvoi below
                    // assigns a different array to ListeInfo, this loop keeps walking the earlier
                    // one.
                    IEnumerable<InfoEnvoi> Resultat2 = ListeInfo.Where(l => l.CodeRegroupement.Contains(NumClient));

                    foreach (InfoEnvoi Modif in Resultat2)
                    {
                        // The comparison with "N" is exact, so a lowercase "n" goes to the else
                        // branch.
                        string Status = xlWorkSheet2.Range["J" + Ligne.Row.ToString()].Text;
                        // A processed entry ("traite", in any case) with status N is rejected and
                        // starts a new page. Column E, when filled, still replaces its recipient,
                        // but no copies are made from columns F to H.
                        if (Status == "N" && Modif.RefInterne.ToLower() == "traite")
                        {
                            Modif.CodeRegroupement = "Rejeter" + Modif.CodeRegroupement;
                            Modif.AvecSautDePage = true;
                            string LigneAdrs = xlWorkSheet2.Range["E" + Ligne.Row.ToString()].Text;
                            if (Utils.IsNull(LigneAdrs, "") != "")
                            {
                                string[] LignesAdrs = LigneAdrs.Split('|');
                                Modif.Destinataire = RetourneAdresse(ref LignesAdrs);
                            }
                        }
                        else
                        {
                            // Column E replaces the entry's own recipient. Columns F and G each
                            // add a postal copy tagged "L2" and "L3", and column H adds an email
                            // copy tagged "EMAIL"; all of them are built from Modif.
                            string LigneAdrs = xlWorkSheet2.Range["E" + Ligne.Row.ToString()].Text;
                            if (Utils.IsNull(LigneAdrs, "") != "")
                            {
                                string[] LignesAdrs = LigneAdrs.Split('|');
                                Modif.Destinataire = RetourneAdresse(ref LignesAdrs);
                            }
                            string LigneAdrs2 = xlWorkSheet2.Range["F" + Ligne.Row.ToString()].Text;
                            if (Utils.IsNull(LigneAdrs2, "") != "")
                            {
                                string[] LignesAdrs = LigneAdrs2.Split('|');
                                DestinataireCourrier Destinataire = RetourneAdresse(ref LignesAdrs);
                                CopyEnvoi(ref ListeInfo, Modif, ref Destinataire, "L2");
                            }
                            string LigneAdrs3 = xlWorkSheet2.Range["G" + Ligne.Row.ToString()].Text;
                            if (Utils.IsNull(LigneAdrs3, "") != "")
                            {
                                string[] LignesAdrs = LigneAdrs3.Split('|');
                                DestinataireCourrier Destinataire = RetourneAdresse(ref LignesAdrs);
                                CopyEnvoi(ref ListeInfo, Modif, ref Destinataire, "L3");
                            }
                            string LigneAdrs4 = xlWorkSheet2.Range["H" + Ligne.Row.ToString()].Text;
                            if (Utils.IsNull(LigneAdrs4, "") != "")
                            {
                                DestinataireCourrier Destinataire = new DestinataireCourrier();
                                Destinataire.DestAdrsLine1 = "Envoi par Email";
                                Destinataire.DestEmail = LigneAdrs4;
                                Destinataire.DestAdrsLine2 = Destinataire.DestEmail;
                                Destinataire.DestCP = "00000";
                                Destinataire.DestCity = "EMAIL";
                                Destinataire.DestPays = "FR";
                                CopyEnvoi(ref ListeInfo, Modif, ref Destinataire, "EMAIL");
                            }
                            // When all four cells are empty, the entry is rejected and its
                            // recipient is cleared field by field. This relies on
                            // Modif.Destinataire not being null.
                            if (Utils.IsNull(LigneAdrs, "") == "" && Utils.IsNull(LigneAdrs2, "") == "" && Utils.IsNull(LigneAdrs3, "") == "" && Utils.IsNull(LigneAdrs4, "") == "")
                            {
                                Modif.CodeRegroupement = "Rejeter" + Modif.CodeRegroupement;
                                Modif.Destinataire.DestAdrsLine1 = "";
                                Modif.Destinataire.DestAdrsLine2 = "";
                                Modif.Destinataire.DestAdrsLine3 = "";
                                Modif.Destinataire.DestAdrsLine4 = "";
                                Modif.Destinataire.DestAdrsLine5 = "";
                                Modif.Destinataire.DestCP = "";
                                Modif.Destinataire.DestCity = "";
                                Modif.Destinataire.DestPays = "";
                                Modif.Destinataire.DestEmail = "";
                            }
                        }
                    }
                }
            }
            xlApp.Close();
            xlApp = null;
            // Returns focus to the sheet that was active before Workbooks.Open.
            WorkSheetSource.Activate();
        }

        /// <summary>
        /// For each client row whose status is N (in any case), rejects the entries whose grouping
        /// code contains the client number and whose Fichier contains "traiterb". Each matching row
        /// adds another "Rejeter" prefix, so a client listed twice gets the prefix twice.
        /// </summary>
        private void SupprimeRegroupementTraitesNonConcernees(string Fichier, ref InfoEnvoi[] ListeInfo)
        {
        
            try
            {
                Excel.Worksheet WorkSheetSource = Globals.ThisAddIn.Application.ActiveSheet;

                Excel.Workbook xlApp = Globals.ThisAddIn.Application.Workbooks.Open(Fichier);
                Excel.Worksheet xlWorkSheet2 = xlApp.Sheets[1];
                // Only the first column with a filled row 2 is walked, and the break below ends
                // the search there. Which column it is does not change the result, because the
                // client number and status are always read from A and J. If no column has a filled
                // row 2, every column is checked and nothing changes.
                foreach (Excel.Range Colonne in xlWorkSheet2.Columns)
                {
                    if (Colonne.Rows[2].Text != "")
                    {
                        foreach (Excel.Range Ligne in Colonne.Rows)
                        {
                            if (Ligne.Row > 1)
                            {
                                string NumClient = xlWorkSheet2.Range["A" + Ligne.Row.ToString()].Text;
                                string Status = xlWorkSheet2.Range["J" + Ligne.Row.ToString()].Text;
                                if (NumClient == "") { break; }
                                if (Status.ToUpper() == "N")
                                {
                                    // Both filters are case-sensitive substring tests.
                                    IEnumerable<InfoEnvoi> Resultat2 = ListeInfo.Where(l => l.CodeRegroupement.Contains(NumClient)).Where(l => l.Fichier.Contains("traiterb"));
                                    foreach (InfoEnvoi modif in Resultat2)
                                    {
                                        modif.CodeRegroupement = "Rejeter" + modif.CodeRegroupement;
                                    }
                                }

                            }
                        }
                        break;
                    }
                }
                xlApp.Close();
                xlApp = null;
                WorkSheetSource.Activate();
            }
            catch (Exception)
            {
                // The wait dialog is closed and the failure passed on to the caller. Rejections
                // made before the failure remain in ListeInfo.
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    System.Windows.Forms.Application.DoEvents();
                }
                throw;
            }
        }

        private DestinataireCourrier RetourneAdresse(ref string[] LignesAdresse)
        {
            DestinataireCourrier nouvelAdresse = new DestinataireCourrier();
            int NbrLignes = LignesAdresse.Count();
            // The last line is passed to dll.CodePays. An empty result or "FR" selects the
            // domestic layout, where the last line holds the postal code and city. Any other
            // result selects the foreign layout, where the last line is the country and the line
            // before it holds the postal code and city.
            string Pays = dll.CodePays(LignesAdresse[NbrLignes - 1]);
            if (Utils.IsNull(Pays, "") == "" || Utils.IsNull(Pays, "") == "FR")
            {
                if (NbrLignes >= 2)
                {
                    nouvelAdresse.DestAdrsLine1 = LignesAdresse[0];
                    switch (NbrLignes)
                    {
                        case 3:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            break;
                        case 4:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            nouvelAdresse.DestAdrsLine3 = LignesAdresse[2];
                            break;
                        case 5:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            nouvelAdresse.DestAdrsLine3 = LignesAdresse[2];
                            nouvelAdresse.DestAdrsLine4 = LignesAdresse[3];
                            break;
                        case 6:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            nouvelAdresse.DestAdrsLine3 = LignesAdresse[2];
                            nouvelAdresse.DestAdrsLine4 = LignesAdresse[3];
                            nouvelAdresse.DestAdrsLine5 = LignesAdresse[4];
                            break;
                    }
                    // Substring throws ArgumentOutOfRangeException when the line is shorter than
                    // five characters. The city is what remains, trimmed, after Replace removes
                    // every occurrence of those five characters.
                    nouvelAdresse.DestCP = LignesAdresse[NbrLignes-1].Substring(0, 5);
                    nouvelAdresse.DestCity = LignesAdresse[NbrLignes-1].Replace(LignesAdresse[NbrLignes - 1].Substring(0, 5), "").Trim();
                    nouvelAdresse.DestPays = "FR";
                }
            }
            else
            {
                if (NbrLignes >= 3)
                {
                    nouvelAdresse.DestAdrsLine1 = LignesAdresse[0];
                    switch (NbrLignes)
                    {
                        case 4:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            break;
                        case 5:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            nouvelAdresse.DestAdrsLine3 = LignesAdresse[2];
                            break;
                        case 6:
                            nouvelAdresse.DestAdrsLine2 = LignesAdresse[1];
                            nouvelAdresse.DestAdrsLine3 = LignesAdresse[2];
                            nouvelAdresse.DestAdrsLine4 = LignesAdresse[3];
                            break;
                    }
                    nouvelAdresse.DestCP = LignesAdresse[NbrLignes - 2].Substring(0, 5);
                    nouvelAdresse.DestCity = LignesAdresse[NbrLignes - 2].Replace(LignesAdresse[NbrLignes - 2].Substring(0, 5), "").Trim();
                    // DestPays holds the value dll.CodePays returned for the last line, not the
                    // text of that line.
                    nouvelAdresse.DestPays = Pays;
                }
            }
            return nouvelAdresse;
        }
    }
}
