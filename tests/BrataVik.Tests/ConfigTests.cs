using System.IO;
using BrataVik.Config;
using Xunit;

namespace BrataVik.Tests
{
    public class ConfigTests
    {
        private static ConfigManager ManagerAt(string path) => new ConfigManager { sConfigPath = path };

        [Fact]
        public void SavedConfigLoadsBack()
        {
            string path = Path.GetTempFileName();
            var item = new ConfigurationItem { DatabaseName = "crm.pad", Username = "Chris" };
            item.SeedContactMap();
            item.ContactSyncSettings.GroupName = "Customers";

            ManagerAt(path).SaveConfig(item);
            ConfigurationItem loaded = ManagerAt(path).LoadConfig();

            Assert.Equal("crm.pad", loaded.DatabaseName);
            Assert.Equal("Chris", loaded.Username);
            Assert.Equal("E-mail", loaded.ContactMap.Email1);
            Assert.Equal("Customers", loaded.ContactSyncSettings.GroupName);
        }

        [Fact]
        public void NothingStoredLoadsAsNull()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Null(ManagerAt(path).LoadConfig());
            Assert.Null(new ContactSyncConfigManager { sConfigPath = path }.LoadConfig());
        }

        [Fact]
        public void LastSyncTimeIsKept()
        {
            string path = Path.GetTempFileName();
            var manager = new ActivitySyncConfigManager { sConfigPath = path };
            manager.SaveConfig(new SyncConfigItem { LastSyncTicks = 42 });
            Assert.Equal(42, manager.LoadConfig().LastSyncTicks);
        }

        [Fact]
        public void PasswordRoundTripsEncrypted()
        {
            var aes = new Norreren.Utilities.Outlook.SimpleAES();
            string encrypted = aes.EncryptToString("s3cret");
            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", aes.DecryptString(encrypted));
        }
    }
}
