namespace OutlookRibbon
{
    [global::System.Reflection.DefaultMember("Item")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class OutlookRibbonCollection : global::Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal global::OutlookRibbon.OutlookRibbonCollection GetInspectorRibbon(global::Microsoft.Office.Interop.Outlook.Inspector e)
        {
            return this.GetRibbonContextCollection<global::OutlookRibbon.OutlookRibbonCollection>(e);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        internal global::OutlookRibbon.OutlookRibbonCollection GetExplorerRibbon(global::Microsoft.Office.Interop.Outlook.Explorer e)
        {
            return this.GetRibbonContextCollection<global::OutlookRibbon.OutlookRibbonCollection>(e);
        }
    }
}
