/*
 * Wraps a list of Outlook form regions in a sealed collection that passes the list unchanged to
 * the Office tools base collection and adds no members.
 */
using System.Resources;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;
namespace BrataVik.OutlookAddin
{
    /// <summary>
    /// The attribute makes the debugger step over this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class WindowFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        /// <summary>
        /// Holds no state of its own, so all collection behavior comes from the base class.
        /// </summary>
        public WindowFormRegionCollection(global::System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> formRegions) : 
            base(formRegions)
        {
        }
    }
}
