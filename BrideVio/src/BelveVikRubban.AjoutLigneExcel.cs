/*
 * Writes one row of the active Excel sheet for each sent mail at row NumLine, which this method
 * reads but does not advance, so the caller must set it before each call. Column 1 gets an O or N
 * status flag, then the page count, the internal reference, an optional e-mail or SIRET column,
 * eight recipient address columns, the result text and a link to the PDF. A running counter places
 * every column, so later positions depend on which optional columns were written.
 */
using System.Data;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;

using Office = Microsoft.Office.Core;
using System.Security.Cryptography;
using ZALLELOR.MOFDll;
using ZALLELOR.ClassLibrary;


namespace BrideVio
{
    public partial class BelveVikRubban
    {

        /// <summary>
        /// When EnvoiOk is omitted it defaults to true, so the row is flagged "O".
        /// </summary>
        public void AjoutLigneExcel(InfoEnvoi Courrier, string Resultat, bool EnvoiOk = true)
        {
            // Column 1 is kept for the status flag, so data starts at 2, and Col is advanced after
            // each write.
            int Col = 2;
            //Remplissage ligne excel
            Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 2].Select();

            if (EnvoiOk == true)
            {
                //Ok
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 1] = "O";
            }
            else
            {
                //Ko
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 1] = "N";
            }

            //Nombre de pages
            Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.NbPages.ToString();
            Col = Col + 1;

            //Format numérique de la cellule en texte
            Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
            // Because the text format is applied first, Excel keeps the reference exactly as given
            // instead of turning a numeric-looking value into a number.
            Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.RefInterne;
            Col = Col + 1;
			
            // The e-mail or company-number column exists only in these modes, so every later
            // column shifts with the mode. Example: Zenrevio invoice mode with a recipient puts the
            // address in 5 to 12, the result in 13 and the link in 15.
            if (ZALLELOR.MOFDll.Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                if (Courrier.Destinataire != null)
                    Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestEmail;
                // Col advances even without a recipient, so the e-mail column stays reserved and
                // empty.
                Col = Col + 1;
            }
            else if(ActiveTab == ThisAddIn.ParametersType.Digiposte) // Digiposte
            {
                // Unlike invoice mode, no column is reserved here unless both the pay-list option
                // and multi-SIRET are on.
                if (_RibbonParameters.DigipostePayList && Globals.ThisAddIn.MultiSIRET)
                {
                    // Text format keeps the SIRET digits from being converted to a number.
                    Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@"; 
                    Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.RecipientSiret;
                    Col = Col + 1;
                }
            }

            //Si contact : Adresse 1 à 5
            if (Courrier.Destinataire != null)
            {
                // The five address lines and the postal code are written as text, while city and
                // country keep the cell's default format.
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestAdrsLine1;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestAdrsLine2;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestAdrsLine3;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestAdrsLine4;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestAdrsLine5;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col].NumberFormat = "@";
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestCP;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestCity;
                Col = Col + 1;

                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Courrier.Destinataire.DestPays;
                Col = Col + 1;
            }
            else
            {
                // Without a recipient, eight columns are skipped (five address lines, postal code,
                // city, country), so the result lands where it would with an address.
                Col = Col + 8;
            }

            //Résultat de l'envoi
            Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = Resultat;
            // Adding 2 leaves one empty column between the result and the link, for example result
            // in 13 and link in 15.
            Col = Col + 2;

            //Url Pdf
            if (Courrier.FullPathPdf != "Erreur")
            {
                // The path is used both as the link address and as its displayed text.
                dynamic Liens = Globals.ThisAddIn.Application.ActiveSheet.Hyperlinks.Add(Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col], Courrier.FullPathPdf, string.Empty, "Ouvrir le fichier", Courrier.FullPathPdf);
            }
            else
            {
                Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, Col] = "Non enregistré";
            }

            // DoEvents handles pending window messages so the interface can repaint between rows.
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
