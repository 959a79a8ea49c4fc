/*
 * Turns the top of the active sheet into a styled Excel table for a signature send. It records row
 * 2 as the title row in the active parameters, builds the table over A2:G3 and writes the seven
 * column captions into row 2.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Core;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using System.Diagnostics.Eventing.Reader;
using CheckBox = System.Windows.Forms.CheckBox;
using DataSet = System.Data.DataSet;
using ComboBox = System.Windows.Forms.ComboBox;

namespace BrideVio
{
    /// <summary>
    /// Classe contenant les méthodes liées au ruban et au comportement du complément.
    /// </summary>
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Construit l'entête du document Excel pour une signature.
        /// </summary>
        public void ConstruitEnteteExcelSignature()
        {
            // Row 2 is recorded as the title row because the captions below are written into row
            // 2.
            _ParamDllActif.SetParametre(ParamName.ZenrevioLigneTitre, "2", false);
            Range TblStartExcel;
            // A2:G3 spans columns A to G, one column per caption, with row 3 as the first data
            // row.
            TblStartExcel = Globals.ThisAddIn.Application.ActiveSheet.range["A2", "G3"];
            TblStartExcel.VerticalAlignment = XlVAlign.xlVAlignTop;
            Microsoft.Office.Interop.Excel.ListObject TblEsyCom;
            // Adding the table gives the range Excel's table header and filter behaviour before
            // the captions overwrite the header cells.
            TblEsyCom = Globals.ThisAddIn.Application.ActiveSheet.ListObjects.Add(
                Microsoft.Office.Interop.Excel.XlListObjectSourceType.xlSrcRange,
                TblStartExcel, "TblEsyCom", true);
            TblEsyCom.TableStyle = "TableStyleMedium2";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 2].Select();
            // Setting B2 to text format keeps its caption stored as literal text.
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 2].NumberFormat = "@";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 2] = "Nom du destinataire";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 3] = "Email";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 4] = "Mobile";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 5] = "Resultat";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 6] = "Nb Pages";
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 7] = "Fichier";
            // Column A is filled last, with the "A envoyer" caption.
            Globals.ThisAddIn.Application.ActiveSheet.Cells[2, 1] = "A envoyer";
        }
    }
}
