/*
 * Writes one result row into the active Excel sheet for a sent letter. The row index comes from
 * NumLine, a member shared across the ribbon class, so callers must set it before each call. The
 * row holds recipient details, the result text, the page count, a PDF link and an O or N sent
 * flag.
 */
using System.Windows.Forms;
using System.Data.OleDb;
#region Referencement
using System.Linq;
using System.Dynamic;
using ZALLELOR.ClassLibrary;
using System.Data;
using log4net;
using Newtonsoft.Json;
#endregion


namespace BrideVio
{
	public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
	{

		#region Envoi
		public void AjoutLigneExcelSignature(InfoEnvoi Courrier, string Resultat, bool EnvoiOk)
		{
			Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 2].Select();
			// With no recipient, columns 2 to 4 keep whatever they already held.
			if ((Courrier.Destinataire != null))
			{
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 2].NumberFormat = "@";
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 2].Value2 = Courrier.Destinataire.DestAdrsLine1;
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 3].Value2 = Courrier.Destinataire.DestEmail;
				// Text format stops Excel from turning the phone number into a number and dropping
				// a leading zero.
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 4].NumberFormat = "@";
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 4].Value2 = Courrier.Destinataire.DestGSMNumber;
			};


			Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 5].Value2 = Resultat;
			Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 6].Value2 = Courrier.NbPages.ToString();
			// "Erreur" in FullPathPdf means no file was saved, so plain text replaces the link.
			if ((Courrier.FullPathPdf != "Erreur"))
			{
				Globals.ThisAddIn.Application.ActiveSheet.Hyperlinks.Add(Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 7], Courrier.FullPathPdf, string.Empty, "Ouvrir le fichier", Courrier.FullPathPdf);
			}
			else
			{
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 7].Value2 = "Non enregistré";
			};
			if ((EnvoiOk))
			{
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 1].Value2 = "O";
			}
			else
			{
				Globals.ThisAddIn.Application.ActiveSheet.Cells[NumLine, 1].Value2 = "N";
			};

			// Lets pending window messages run so the sheet visibly updates between rows.
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion
	}
}
