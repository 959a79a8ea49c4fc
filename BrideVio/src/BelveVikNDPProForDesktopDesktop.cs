/*
 * A single class whose only member, a click handler, has an empty body and does nothing.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using ZALLELOR.MOFDll;

namespace BrideVio
{
    public class BelveVikNDPProForDesktopDesktop
    {
        private void btnPartialFilter_Click(object sender, EventArgs e)
        {

        }
    }
}
