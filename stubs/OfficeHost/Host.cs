// Launcher for the Office stand-in (stubs/OfficeHost, named in the README): does the host's part
// of starting a VSTO add-in and no more. Start loads the add-in, creates the Excel or Word
// Application (with the given workbook CSV or PDF document open), then runs the add-in's start in
// Office's order; Show opens the window (HostWindow) and runs OnShutdown when it closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    public class Host : IServiceProvider
    {
        private Host(object application) { Application = application; }

        /// <summary>The Excel.Application or Word.Application the add-in runs in.</summary>
        public object Application { get; }
        public AddInBase AddIn { get; private set; }
        public IList<RibbonBase> Ribbons { get; private set; }
        public Excel.Application Excel => Application as Excel.Application;
        public Word.Application Word => Application as Word.Application;

        /// <summary>
        /// Loads the add-in, opens the document (none: a new workbook for Excel, no document for
        /// Word), creates ThisAddIn, runs Initialize and InitializeDataBindings, creates every
        /// ribbon of the add-in (its Startup reads them), runs FinishInitialization (InternalStartup,
        /// then Startup), raises each ribbon's Load, then WorkbookOpen and WorkbookActivate for a
        /// workbook opened at start.
        /// </summary>
        public static Host Start(string addinPath, string documentPath = null)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(addinPath));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string candidate = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
            Assembly addin = Assembly.LoadFrom(addinPath);
            Type startup = addin.GetTypes().Single(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            ConstructorInfo constructor = startup.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(c => c.GetParameters().Length == 2);
            bool excel = constructor.GetParameters()[0].ParameterType == typeof(Microsoft.Office.Tools.Excel.ApplicationFactory);

            Host host;
            Factory factory;
            Excel.Workbook opened = null;
            if (excel)
            {
                var application = new Excel.Application { Visible = true };
                opened = documentPath == null ? null : application.Workbooks.Open(documentPath);
                if (opened == null)
                    application.Workbooks.AddNew();
                host = new Host(application);
                factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
            }
            else
            {
                var application = new Word.Application();
                if (documentPath != null)
                    application.Documents.Open(documentPath);
                host = new Host(application);
                factory = new Microsoft.Office.Tools.Word.ApplicationFactory();
            }

            host.AddIn = (AddInBase)constructor.Invoke(new object[] { factory, host });
            IEntryPoint entry = host.AddIn;
            entry.Initialize(host);
            entry.InitializeDataBindings();
            foreach (Type ribbon in addin.GetTypes().Where(t => !t.IsAbstract && typeof(RibbonBase).IsAssignableFrom(t)))
                Activator.CreateInstance(ribbon, true);
            host.Ribbons = factory.GetRibbonFactory().Ribbons;
            entry.FinishInitialization();
            foreach (RibbonBase ribbon in host.Ribbons)
                ribbon.RaiseLoad();
            if (opened != null)
                host.Excel.RaiseOpened(opened);
            return host;
        }

        /// <summary>The host's objects for GetHostItem: its Application.</summary>
        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(Application) ? Application : null;

        /// <summary>A click on a ribbon button or check box (a check box toggles first).</summary>
        public void Click(RibbonControl control)
        {
            if (control is RibbonCheckBox box)
                box.RaiseClick();
            else
                ((RibbonButton)control).RaiseClick();
        }

        /// <summary>The user types or picks a text in a ribbon combo box or edit box.</summary>
        public void Enter(RibbonControl control, string text)
        {
            if (control is RibbonComboBox combo)
                combo.RaiseTextChanged(text);
            else
                ((RibbonEditBox)control).RaiseTextChanged(text);
        }

        /// <summary>Shows the window until it is closed, then shuts the add-in down.</summary>
        public void Show()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new HostWindow(this));
            Shutdown();
        }

        public void Shutdown() => ((IEntryPoint)AddIn).OnShutdown();
    }
}
