/*
 * Builds a header row for a styled Excel table on the active sheet. It first records row 2 as the
 * title row in the active parameters, then creates a table over A2:N3, or A2:O3 when one extra
 * column is needed. It then writes the column titles left to right across row 2. A running column
 * index keeps each title in place, so inserting the optional Email or SIRET column shifts every
 * later title one column to the right.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Excel_Interop = Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;
using System.Xml.Serialization;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// La ligne d'entête dans excel (colonnes verticales)
        /// </summary>
        public void ConstruitEnteteExcel()
        {
            _log.Info("Construit l'entête de colonne");

            // One-based column index for the next title; each title written moves it one column to
            // the right.
            int i = 1;

            // Row 2 is also the row every title below is written into.
            _ParamDllActif.SetParametre(ParamName.ZenrevioLigneTitre, "2", false);
            // This must match the union of the Email and SIRET branches below. Without the extra
            // column there are 14 titles, ending at N; with it there are 15, ending at O. If the
            // two drift apart, the titles and the table width no longer line up.
            bool colonneSupp = Outils.IsZenrevioFacture(_RibbonParameters.SendMode) || (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET);
            Excel_Interop.Range range = Globals.ThisAddIn.Application.ActiveSheet.Range["A2", colonneSupp ? "O3" : "N3"];

            range.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;

            // The last argument marks the range's first row (row 2) as the table header, so row 3
            // is the first data row.
            Excel.ListObject EsyComTable = Globals.ThisAddIn.Application.ActiveSheet.ListObjects.Add(Excel.XlListObjectSourceType.xlSrcRange, range, "TblEsyCom", true);
            EsyComTable.TableStyle = "TableStyleMedium2";

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 2].Select();
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "A envoyer";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Nb Pages";
            i++;

            // On the Digiposte tab, this column is "Id.Digiposte" when DigiposteOther is set and
            // "Matricule" otherwise. On every other tab it is "Réf du courrier".
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = ActiveTab == ThisAddIn.ParametersType.Digiposte
                ? (_RibbonParameters.DigiposteOther
                    ? "Id.Digiposte"
                    : "Matricule")
                : "Réf du courrier";
            i++;

            // At most one extra column is added. Email takes precedence, so SIRET is never written
            // when the send mode is Zenrevio-invoiced.
            if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Email";
                i++;
            }
            else if (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET)
            {
                Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "SIRET";
                i++;
            }

            // The "@" format makes Excel keep entries in this cell as text.
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Adresse Ligne 1";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Adresse Ligne 2";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Adresse Ligne 3";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Adresse Ligne 4";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Adresse Ligne 5";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "CP";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i].NumberFormat = "@";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Ville";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Pays";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Resultat";
            i++;

            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Affranchissement";
            i++;

            // Fichier is the fifteenth title when the extra column exists, landing in O. Otherwise
            // it is the fourteenth, in N.
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, i] = "Fichier";
        }
    }
}
