// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Outlook,
// Microsoft.Office.Tools.Ribbon, Microsoft.VisualStudio.Tools.Applications.Runtime): the add-in base
// class with its lifecycle, and the generated collections' base classes the add-in derives from.
//
// A host loads an add-in the way the VSTO runtime does: it finds the class marked
// [StartupObject], constructs it, and calls Connect(application), which hands over the
// Application and runs Initialize -> InitializeDataBindings -> CreateRibbonExtensibilityObject
// (kept in RibbonExtensibility) -> FinishInitialization (the add-in calls OnStartup there, which
// raises Startup). Disconnect() runs OnShutdown, which raises Shutdown.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Office.Core;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    // Marks the class the runtime starts (the add-in's ThisAddIn).
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    // The data cache of a document-level solution. An add-in has no document, so its DataHost is
    // null (the generated code checks for that).
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string name);
        void StopCaching(object hostItem, string name);
        bool IsCached(object hostItem, string name);
        bool NeedsFill(object hostItem, string name);
    }
}

namespace Microsoft.Office.Tools
{
    // The add-in's task panes. None are added by this add-in; the collection only takes part in
    // the generated initialisation and shutdown.
    public sealed class CustomTaskPaneCollection : ISupportInitialize, IDisposable
    {
        internal CustomTaskPaneCollection()
        {
        }

        // With no panes there is nothing to batch, show or release.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

    public interface Factory
    {
        CustomTaskPaneCollection CreateCustomTaskPaneCollection(object hostItemProvider, IServiceProvider serviceProvider, string primaryCookie, string identifier, object containerComponent);
    }

    internal sealed class AddInFactory : Factory
    {
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object hostItemProvider, IServiceProvider serviceProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollection();
        }
    }

    public interface IFormRegion { }

    public abstract class FormRegionCollectionBase
    {
        protected FormRegionCollectionBase(IList<IFormRegion> formRegions)
        {
            FormRegions = formRegions;
        }

        protected IList<IFormRegion> FormRegions { get; }
    }

    public abstract class OutlookAddInBase : ISupportInitialize
    {
        private OutlookApplication application;

        protected OutlookAddInBase()
        {
            Factory = new AddInFactory();
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        // What the generated Globals.Factory hands out.
        public Factory Factory { get; }

        // The ribbon the add-in gave on Connect; the host asks it for the ribbon XML.
        public IRibbonExtensibility RibbonExtensibility { get; private set; }

        protected ICachedDataHost DataHost => null;

        // Host side: Outlook loads the add-in.
        public void Connect(OutlookApplication application)
        {
            if (this.application != null) throw new InvalidOperationException("The add-in is already loaded.");
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Initialize();
            InitializeDataBindings();
            RibbonExtensibility = CreateRibbonExtensibilityObject();
            FinishInitialization();
        }

        // Host side: Outlook unloads the add-in.
        public void Disconnect()
        {
            if (application == null) throw new InvalidOperationException("The add-in is not loaded.");
            OnShutdown();
            application = null;
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        // The host's object of the given type; Outlook has one, its Application.
        protected T GetHostItem<T>(Type type, string cookie)
        {
            if (application == null) throw new InvalidOperationException("The add-in is not loaded.");
            if (!type.IsInstanceOfType(application)) throw new ArgumentException("The host has no item of type " + type + ".", nameof(type));
            return (T)application;
        }

        // The form regions the add-in shows in a window. The add-in registers no form region, so
        // no window has one.
        public object GetFormRegions(object window, Type formRegionType)
        {
            return null;
        }

        // Nothing of the base class waits on a batch of settings, so these only mark the span.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    // The generated Globals.Ribbons collection: the ribbons of one window are a collection of the
    // same kind, tied to that window. The add-in's ribbon is XML (IRibbonExtensibility), so no
    // designer ribbons fill these collections.
    public abstract class RibbonCollectionBase
    {
        public object Context { get; private set; }

        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase, new()
        {
            return new T { Context = context };
        }
    }
}
