/*
 * Declares the logger for the ribbon class as one part of a partial class. The field is static and
 * read-only, so every instance shares one log4net logger named after the BelveVikRubban type.
 */
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using msoLib = Microsoft.Office.Core;
using Microsoft.VisualBasic;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System.Data.OleDb;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using System.Linq.Expressions;
using Microsoft.CSharp.RuntimeBinder;
using WIS = Microsoft.Office.Interop.Excel.XlWindowState;
using BrideVio.Ribbon_ReplicateRows;
using log4net;

namespace BrideVio
{
    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        #region logging

        private static readonly ILog _log = LogManager.GetLogger(typeof(BelveVikRubban));

        #endregion
    }
}
