// Plain stand-in for the VSTO runtime (stubs/Office, named in the README): the add-in base class,
// the factories and collections that the generated ThisAddIn code calls, and the entry point
// through which the launcher (stubs/OfficeHost) starts an add-in the way Office does.
using System;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }

        public int Index { get; }
    }

    /// <summary>The calls the host makes on an add-in, in this order.</summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    public abstract class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;

        /// <summary>
        /// Every argument is ignored and the collection comes back empty, with no link to the host
        /// item, unlike the VSTO factory.
        /// </summary>
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
            => new CustomTaskPaneCollection();

        public SmartTagCollection CreateSmartTagCollection(IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
            => new SmartTagCollection();
    }

    public class CustomTaskPaneCollection : IDisposable
    {
        /// <summary>
        /// BeginInit, EndInit and Dispose have empty bodies here, so no task pane is ever created
        /// or released.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public class SmartTagCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public abstract class AddInBase : IEntryPoint
    {
        private readonly IServiceProvider serviceProvider;

        /// <summary>
        /// Only the service provider is kept; factory, primaryCookie and identifier are ignored.
        /// </summary>
        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>No cached data in the stand-in.</summary>
        public ICachedDataProvider DataHost => null;

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        /// <summary>The host's object (its Application) of the given type.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie) => (T)serviceProvider.GetService(type);

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// hostContext is ignored: host items come from the provider given to the constructor.
        /// </summary>
        void IEntryPoint.Initialize(IServiceProvider hostContext) => Initialize();
        void IEntryPoint.InitializeDataBindings() => InitializeDataBindings();
        void IEntryPoint.FinishInitialization() => FinishInitialization();
        void IEntryPoint.OnShutdown() => OnShutdown();
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public sealed class ApplicationFactory : Factory
    {
        internal ApplicationFactory() { }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public sealed class ApplicationFactory : Factory
    {
        internal ApplicationFactory() { }
    }
}
