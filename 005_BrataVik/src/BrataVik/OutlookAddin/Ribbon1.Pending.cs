// Transitional: the forms read Ribbon1.SKIN_NAME before Ribbon1's own files are in the build.
// Deleted when Ribbon1.cs (which declares SKIN_NAME) comes in.
namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1
    {
        public static string SKIN_NAME;
    }
}
