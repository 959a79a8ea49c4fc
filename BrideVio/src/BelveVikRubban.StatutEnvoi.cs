/*
 * Fills a status column on the active Excel sheet by asking the web tools service for the delivery
 * status of each sent item. GetStatutEnvoi first checks the parameters for the chosen mail type,
 * then reads each data row's result cell, extracts the identifier written before the colon, and
 * writes the service reply or the error text into the status cell.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Xml.XPath;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        private void GetStatutEnvoi(string TypeCourrier)
        {

            string strTmp = "";
            // Only the exact value "SMS" uses the SMS parameter check; any other type uses the
            // mail check. An empty string from either check means the parameters are valid.
            if (TypeCourrier == "SMS")
            {
                strTmp = ControlParam();
            }
            else
            {
                strTmp = ControlParamCourrier(false);
            }
            
            // Counts consecutive empty result cells so the scan can end after the data instead of
            // running through every sheet row.
            int EssaisErr = 0;
            if (strTmp == "")
            {
                dlgWait OjbDlgWait = Globals.ThisAddIn.StartWait("");
                _Worksheet MonSheet = Globals.ThisAddIn.Application.ActiveSheet;
                ZALLELOR.WebServicesWrapper.ToolsService.StatutMedia Sms = new ZALLELOR.WebServicesWrapper.ToolsService.StatutMedia();
                SendKeys.Send("{ESC}");
                System.Windows.Forms.Application.DoEvents();
                foreach (Range row in MonSheet.Rows)
                {
                    // Rows up to the header line number are skipped, so data starts on the row
                    // after NumLigne.
                    if (row.Row >= int.Parse(NumLigne) + 1)
                    {
                        if (row.get_Range(Resultat + "1").Text != "")
                        {
                            EssaisErr = 0;
                            // Rows with "Erreur" or no colon are not queried and their status cell
                            // is left unchanged.
                            if ((!row.get_Range(Resultat + "1").Text.Contains("Erreur"))
                            && (row.get_Range(Resultat + "1").Text.Contains(":")))
                            {
                                try
                                {
                                    co.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User);
                                    co.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName);
                                    // Credentials are read again for every queried row; the DEMO
                                    // login is sent with an empty password.
                                    if (co.Login == "DEMO")
                                    {
                                        co.Password = "";
                                    }
                                    else
                                    {
                                        co.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);
                                    }
                                    using (ToolsService MonService = ToolsService.Create())
                                    {

                                        // The identifier stops one character before the colon, so
                                        // "12345 : OK" gives "12345". A colon in the first
                                        // position gives a negative length, which throws and is
                                        // handled by the catch below.
                                        Sms = MonService.GetStatutCourrierZenrevio(row.get_Range(Resultat + "1").Text.Substring(0, row.get_Range(Resultat + "1").Text.IndexOf(":") - 1), co);
                                    }
                                    row.get_Range(Statut + "1").set_Value(Type.Missing, Sms.LastResult);
                                }
                                catch (Exception Ex)
                                {
                                    // A failure on one row is written into that row's status cell
                                    // and the scan goes on.
                                    row.get_Range(Statut + "1").set_Value(Type.Missing, Ex.Message);
                                }
                            }
                        }
                        else
                        {
                            // With five empties already counted, the sixth consecutive empty
                            // result cell ends the loop.
                            if (EssaisErr >= 5) { break; }
                            EssaisErr++;
                        }
                    }
                }

                Globals.ThisAddIn.StopWait(OjbDlgWait);
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                MessageBox.Show(strTmp, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // This message is shown even when the parameter check failed.
            MessageBox.Show("Traitement terminé.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
