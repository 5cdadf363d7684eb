#pragma warning disable
using BrataVik.Lang;

namespace BrataVik.OutlookPlugin
{
    partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore
