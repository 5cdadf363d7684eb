using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookAddin
{
    public partial class ContactCheckSkipForm : XtraForm
    {
    }
}
