// Transitional: the forms read Ribbon1.SKIN_NAME, and ThisAddIn makes a Ribbon1 as its ribbon object
// and calls its OnClose, before Ribbon1's own files are in the build. It gives no ribbon XML, so
// the host shows no ribbon. Deleted when Ribbon1.cs (which declares these) comes in.
namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        public static string SKIN_NAME;

        public string GetCustomUI(string ribbonID)
        {
            return null;
        }

        public void OnClose()
        {
        }
    }
}
