namespace OutlookRibbon {
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class OutlookRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        internal OutlookRibbonCollection GetInspectorRibbons(Microsoft.Office.Interop.Outlook.Inspector inspector) {
            return this.GetRibbonContextCollection<OutlookRibbon.OutlookRibbonCollection>(inspector);
        }
        internal OutlookRibbonCollection GetExplorerRibbons(Microsoft.Office.Interop.Outlook.Explorer explorer) {
            return this.GetRibbonContextCollection<OutlookRibbon.OutlookRibbonCollection>(explorer);
        }

        internal static void InitializeRibbons() {
            RibbonStartup.Instance.Initialize();
        }

        internal static bool IsRibbonEnabled() {
            return true;
        }

        internal static bool IsRibbonDisabled() {
            return false;
        }
    }
}
