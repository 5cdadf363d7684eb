namespace OutlookRibbons
{
    using OLSO0IsIebsdp2Qcpd;
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Runtime.CompilerServices;
    using global::Microsoft.Office.Core;
    using global::Microsoft.Office.Interop.Outlook;
    using global::Microsoft.Office.Tools.Ribbon;
    
    [DebuggerNonUserCode()]
    [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class RibbonCollection : RibbonCollectionBase
    {
        internal global::OutlookRibbons.RibbonCollection this[Inspector inspector]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetRibbonContextCollection<global::OutlookRibbons.RibbonCollection>(inspector);
            }
        }
        
        internal global::OutlookRibbons.RibbonCollection this[Explorer explorer]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetRibbonContextCollection<global::OutlookRibbons.RibbonCollection>(explorer);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRibbon()
        {
            Bootstrapper.sAMRg9nz0OEet();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRibbonVisible()
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRibbonDisabled()
        {
            return false;
        }
    }
}
