using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using msoLib = Microsoft.Office.Core;
using Telerik.WinControls.UI;
using Microsoft.VisualBasic;
using ZallelorIni;
using Get_Donnee;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.WebServicesWrapper;
using System.Data.OleDb;
using ZALLELOR.ClassLibrary;
using static BrideVio.XtraMessageBox;
using ZALLELOR.MOFDll.Nieuport;
using ZALLELOR.MOFDll;
using System.Linq.Expressions;
using Microsoft.CSharp.RuntimeBinder;
using WIS = Microsoft.Office.Interop.Excel.XlWindowState;
using BrideVio.Ribbon_Clear_File;
using BrideVio.Ribbon_ReplicateRows;
using log4net;
using vxml_string.Classes;
using vxml_string.Forms;

namespace BrideVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        #region logging

        /// <summary>
        /// Static, so every ribbon instance shares one logger named after this type, which log4net
        /// configuration can filter by.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(BelveVikRubban));

        #endregion
    }
}
