using System.Windows.Forms;
using BrataVik.Lic;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using Xunit;

namespace BrataVik.Tests
{
    public class LicenceTests
    {
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        [Fact]
        public void LicenceLoginIsRefused()
        {
            FormUi.Run(() =>
            {
                using (var login = new PELTERIALoginForm())
                {
                    login.Show();
                    Find<TextBox>(login, "txtUser").Text = "ann";
                    Find<TextBox>(login, "txtLicenseKey").Text = "K-123";
                    Find<Button>(login, "btnLogin").PerformClick();

                    Assert.True(login.Visible);
                    Assert.Contains("K-123", Find<Label>(login, "lblStatus").Text);
                    Assert.False(QLicenseManager.GetInstance.IsLicenseActivated());
                    Assert.False(QLicenseManager.GetInstance.IsLicensed);
                }
            });
            QLicenseManager.GetInstance.Unregister();
        }

        [Fact]
        public void AboutShowsVersionAndKeptKeyUntilUnregistered()
        {
            QLicenseManager.GetInstance.Login("ann", "K-456");
            QLicenseManager.GetInstance.Initialize();
            FormUi.Run(() =>
            {
                using (var about = new AboutForm())
                {
                    about.Show();
                    Assert.Equal(Helpers.GetVersion(), Find<TextBox>(about, "lblVersionNo").Text);
                    Assert.Equal("K-456", Find<TextBox>(about, "lblLicenseDetails").Text);
                    Assert.Equal("", Find<TextBox>(about, "lblExpiryDate").Text);
                }
            });

            QLicenseManager.GetInstance.Unregister();
            QLicenseManager.GetInstance.Initialize();
            Assert.Null(QLicenseManager.GetInstance.LicenseKey);
        }
    }
}
