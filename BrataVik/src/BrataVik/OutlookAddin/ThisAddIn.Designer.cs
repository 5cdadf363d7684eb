// The add-in's generated part (VSTO's ThisAddIn.Designer.cs is not in the sources): the host's
// Application and the task panes that ThisAddIn.Initialize fills, the constructor the runtime
// calls, and Globals, through which the add-in's classes reach the add-in and the runtime's factory.
namespace BrataVik.OutlookAddin
{
    public sealed partial class ThisAddIn
    {
        internal Microsoft.Office.Interop.Outlook.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CTPs;

        public ThisAddIn()
        {
            Globals.Factory = this.Factory;
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Outlook.Factory Factory { get; set; }
    }
}
