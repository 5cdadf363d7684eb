namespace OutlookRibbons {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows.Forms;
    using Microsoft.Office.Tools.Ribbon;
    using Outlook = Microsoft.Office.Interop.Outlook;
    
    
    /// <summary>
    /// Typed view over the add-in's ribbons; each lookup narrows it to the ribbons shown in one
    /// Outlook window, keyed by that window's Inspector or Explorer object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Reflection.DefaultMemberAttribute("Item")]
    internal sealed class OutlookRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        
        internal OutlookRibbonCollection GetInspectorRibbon(Microsoft.Office.Interop.Outlook.Inspector inspector) {
            // The same call serves both window kinds, so the lookup depends only on which window
            // object is passed in.
            return this.GetRibbonContextCollection<OutlookRibbonCollection>(inspector);
        }
        
        internal OutlookRibbonCollection GetExplorerRibbon(Microsoft.Office.Interop.Outlook.Explorer explorer) {
            return this.GetRibbonContextCollection<OutlookRibbonCollection>(explorer);
        }
    }
}
