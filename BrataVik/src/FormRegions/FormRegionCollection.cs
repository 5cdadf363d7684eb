/*
 * Wraps a list of form regions and adds two typed lookups that ask the add-in host for the
 * AddinFormRegion attached to an Outlook explorer or inspector window. Both reach the host through
 * AddinRoot.AddinHost.ThisAddIn, which must be set before either lookup is called.
 */
namespace FormRegions
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using Microsoft.Office.Interop.Outlook;
  using Microsoft.Office.Tools.Outlook;

  [System.Diagnostics.DebuggerNonUserCode()]
  [System.Reflection.DefaultMember("Item")]
  internal sealed class FormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
  {
    /// <summary>
    /// The list goes to the base class unchanged, and this type keeps no state of its own.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
            base(list)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName()]
    internal AddinForms.AddinFormRegion GetFormRegionForExplorer(Microsoft.Office.Interop.Outlook.Explorer explorer)
    {
      // The explicit cast throws InvalidCastException if the host returns another type, while a
      // null result passes through as null.
      return ((AddinForms.AddinFormRegion)(((Microsoft.Office.Tools.Outlook.OutlookAddInBase)(AddinRoot.AddinHost.ThisAddIn)).GetFormRegions(explorer, typeof(AddinForms.AddinFormRegion))));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName()]
    internal AddinForms.AddinFormRegion GetFormRegionForInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
    {
      // Same lookup and cast as for explorers, keyed on an inspector window instead.
      return ((AddinForms.AddinFormRegion)(((Microsoft.Office.Tools.Outlook.OutlookAddInBase)(AddinRoot.AddinHost.ThisAddIn)).GetFormRegions(inspector, typeof(AddinForms.AddinFormRegion))));
    }
  }
}
