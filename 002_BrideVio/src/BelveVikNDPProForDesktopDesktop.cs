using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ZallelorIni;
using Get_Donnee;
using Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;
using Telerik.WinControls.UI;

namespace BrideVio
{
    public class BelveVikNDPProForDesktopDesktop
    {
        private void btnPartialFilter_Click(object sender, EventArgs e)
        {

        }
    }
}
