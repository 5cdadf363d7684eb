// The add-in's strongly-typed resources (Properties/Resources.resx, which is missing from the
// sources): its plainest working form, strings holding their key names and blank images.
namespace BrataVik.OutlookAddin.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BrataVik.OutlookAddin.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Web => ResourceManager.GetString("Web", Culture);
        internal static string address_workHomeOther_City => ResourceManager.GetString("address_workHomeOther_City", Culture);
        internal static string address_workHomeOther_CompanyName => ResourceManager.GetString("address_workHomeOther_CompanyName", Culture);
        internal static string address_workHomeOther_Country => ResourceManager.GetString("address_workHomeOther_Country", Culture);
        internal static string address_workHomeOther_DPhone => ResourceManager.GetString("address_workHomeOther_DPhone", Culture);
        internal static string address_workHomeOther_Email2 => ResourceManager.GetString("address_workHomeOther_Email2", Culture);
        internal static string address_workHomeOther_Email3 => ResourceManager.GetString("address_workHomeOther_Email3", Culture);
        internal static string address_workHomeOther_Fax => ResourceManager.GetString("address_workHomeOther_Fax", Culture);
        internal static string address_workHomeOther_Mobile => ResourceManager.GetString("address_workHomeOther_Mobile", Culture);
        internal static string address_workHomeOther_OtherPhone => ResourceManager.GetString("address_workHomeOther_OtherPhone", Culture);
        internal static string address_workHomeOther_Phone => ResourceManager.GetString("address_workHomeOther_Phone", Culture);
        internal static string address_workHomeOther_PostalCode => ResourceManager.GetString("address_workHomeOther_PostalCode", Culture);
        internal static string address_workHomeOther_State => ResourceManager.GetString("address_workHomeOther_State", Culture);
        internal static string address_workHomeOther_Street => ResourceManager.GetString("address_workHomeOther_Street", Culture);
        internal static string appTitle => ResourceManager.GetString("appTitle", Culture);
        internal static string localAddress1 => ResourceManager.GetString("localAddress1", Culture);
        internal static string localAddress1_City => ResourceManager.GetString("localAddress1_City", Culture);
        internal static string localAddress1_Country => ResourceManager.GetString("localAddress1_Country", Culture);
        internal static string localAddress1_PostalCode => ResourceManager.GetString("localAddress1_PostalCode", Culture);
        internal static string localAddress1_State => ResourceManager.GetString("localAddress1_State", Culture);
        internal static string localAddress2 => ResourceManager.GetString("localAddress2", Culture);
        internal static string localAddress2_City => ResourceManager.GetString("localAddress2_City", Culture);
        internal static string localAddress2_Country => ResourceManager.GetString("localAddress2_Country", Culture);
        internal static string localAddress2_PostalCode => ResourceManager.GetString("localAddress2_PostalCode", Culture);
        internal static string localAddress2_State => ResourceManager.GetString("localAddress2_State", Culture);
        internal static string localBirthday => ResourceManager.GetString("localBirthday", Culture);
        internal static string localDepartment => ResourceManager.GetString("localDepartment", Culture);
        internal static string localEmailAddress => ResourceManager.GetString("localEmailAddress", Culture);
        internal static string localImAddress => ResourceManager.GetString("localImAddress", Culture);
        internal static string localJobTitle => ResourceManager.GetString("localJobTitle", Culture);
        internal static string msgActivityRequired => ResourceManager.GetString("msgActivityRequired", Culture);
        internal static global::System.Drawing.Bitmap AdminSmall => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AdminSmall", Culture);
        internal static global::System.Drawing.Bitmap AdminLarge => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AdminLarge", Culture);
        internal static global::System.Drawing.Bitmap DocsSmall => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DocsSmall", Culture);
        internal static global::System.Drawing.Bitmap AppIcon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AppIcon", Culture);
        internal static global::System.Drawing.Bitmap DocsLarge => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DocsLarge", Culture);
        // Ribbon1: log texts, the ribbon XML's resource name parts, the buttons' images.
        internal static string AddedUsers => ResourceManager.GetString("AddedUsers", Culture);
        internal static string AddingUser => ResourceManager.GetString("AddingUser", Culture);
        internal static string AlternateLanguageName => ResourceManager.GetString("AlternateLanguageName", Culture);
        internal static string ContactSync => ResourceManager.GetString("ContactSync", Culture);
        internal static string ErrorAddingUsers => ResourceManager.GetString("ErrorAddingUsers", Culture);
        internal static string LanguageName => ResourceManager.GetString("LanguageName", Culture);
        internal static string LicenseInvalid => ResourceManager.GetString("LicenseInvalid", Culture);
        internal static string Ribbon1 => ResourceManager.GetString("Ribbon1", Culture);
        internal static string Ribbon2 => ResourceManager.GetString("Ribbon2", Culture);
        internal static string Ribbon3 => ResourceManager.GetString("Ribbon3", Culture);
        internal static string RibbonResourcePrefix => ResourceManager.GetString("RibbonResourcePrefix", Culture);
        internal static global::System.Drawing.Bitmap addcontact_big => (global::System.Drawing.Bitmap)ResourceManager.GetObject("addcontact_big", Culture);
        internal static global::System.Drawing.Bitmap addmapping => (global::System.Drawing.Bitmap)ResourceManager.GetObject("addmapping", Culture);
        internal static global::System.Drawing.Bitmap addtodb => (global::System.Drawing.Bitmap)ResourceManager.GetObject("addtodb", Culture);
        internal static global::System.Drawing.Bitmap appointments_small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appointments_small", Culture);
        internal static global::System.Drawing.Bitmap arrow_green => (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_green", Culture);
        internal static global::System.Drawing.Bitmap calendar_sync_icon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("calendar_sync_icon", Culture);
        internal static global::System.Drawing.Bitmap contact_small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("contact_small", Culture);
        internal static global::System.Drawing.Bitmap contact_sync_icon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("contact_sync_icon", Culture);
        internal static global::System.Drawing.Bitmap dbico_big => (global::System.Drawing.Bitmap)ResourceManager.GetObject("dbico_big", Culture);
        internal static global::System.Drawing.Bitmap sendmail_big => (global::System.Drawing.Bitmap)ResourceManager.GetObject("sendmail_big", Culture);
        internal static global::System.Drawing.Bitmap sync_up_down => (global::System.Drawing.Bitmap)ResourceManager.GetObject("sync_up_down", Culture);
        internal static global::System.Drawing.Bitmap sync_up_down_big => (global::System.Drawing.Bitmap)ResourceManager.GetObject("sync_up_down_big", Culture);
        // ConfigureDatabaseForm: the Help menu's image.
        internal static global::System.Drawing.Bitmap r7wTbKAG9X => (global::System.Drawing.Bitmap)ResourceManager.GetObject("r7wTbKAG9X", Culture);
    }
}
