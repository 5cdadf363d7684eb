/*
 * Fetches the ribbon collection tied to one Outlook inspector or explorer window, so callers can
 * reach ribbons for that window; both lookups defer to the base class's generic context-collection
 * method, differing only in window type.
 */
namespace App.Ribbons
{
    using Microsoft.Office.Tools.Ribbon;
    using System.Diagnostics;
    
    #region VSTO generated code
    
    [global::System.Reflection.DefaultMember("Item")]
    [DebuggerNonUserCode()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
    internal sealed class OutlookRibbons : RibbonCollectionBase
    {
        internal OutlookRibbons GetInspectorRibbons(Microsoft.Office.Interop.Outlook.Inspector e)
        {
            // The type argument makes the base return this same collection type, scoped to the
            // passed window.
            return base.GetRibbonContextCollection<OutlookRibbons>(e);
        }
        internal OutlookRibbons GetExplorerRibbons(Microsoft.Office.Interop.Outlook.Explorer e)
        {
            return base.GetRibbonContextCollection<OutlookRibbons>(e);
        }
    }
    
    #endregion
}
