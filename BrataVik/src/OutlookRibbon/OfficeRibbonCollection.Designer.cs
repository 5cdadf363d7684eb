namespace OutlookRibbon
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Reflection.DefaultMemberAttribute("Item")]
    internal sealed class OfficeRibbonCollection :
        global::Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal OfficeRibbonCollection GetExplorerCollection(
            global::Microsoft.Office.Interop.Outlook.Explorer explorer)
        {
            return base.GetRibbonContextCollection<OfficeRibbonCollection>(explorer);
        }

        internal OfficeRibbonCollection GetInspectorCollection(
            global::Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            return base.GetRibbonContextCollection<OfficeRibbonCollection>(inspector);
        }
    }
}
