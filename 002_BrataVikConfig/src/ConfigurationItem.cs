using System.Collections.Generic;
using BrataVik.Shared;
using Newtonsoft.Json;

namespace BrataVik.Config
{
    /// <summary>
    /// The add-in's settings, as ConfigManager stores them.
    /// </summary>
    public class ConfigurationItem
    {
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Kept encrypted (SimpleAES).
        /// </summary>
        public string Password { get; set; }
        public ContactFieldMap ContactMap { get; set; }
        public ActivitySyncSettings ActivitySyncSettings { get; set; } = new ActivitySyncSettings();
        public ContactSyncSettings ContactSyncSettings { get; set; } = new ContactSyncSettings();
        /// <summary>
        /// The Act! history type name incoming mail is filed under; empty for the system e-mail type.
        /// </summary>
        public string historyType { get; set; }
        public HistoryRecordType HistoryRecordType { get; set; }
        public bool MakeHistoryPrivate { get; set; }
        public bool ChangeMailIcon { get; set; }
        /// <summary>
        /// The Act! contact field and value that mark a contact to be left out of filing.
        /// </summary>
        public string ActExclusionField { get; set; }
        public string ActExclusionValue { get; set; }
        public HashSet<string> FieldsToDupeCheck { get; set; }
        public string OverwriteAction { get; set; }
        /// <summary>
        /// The Act! contact fields (display names) CreateContactForm shows, in order, and those
        /// ContactFieldSelectForm offers besides them.
        /// </summary>
        public List<string> SelectedContactField { get; set; } = new List<string>();
        public List<string> originalContactField { get; set; } = new List<string>();

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Maps the Outlook contact fields to the Act! fields of the same meaning.
        /// </summary>
        public void SeedContactMap()
        {
            ContactMap = new ContactFieldMap
            {
                FullName = "Contact",
                Company = "Company",
                Email1 = "E-mail",
                JobTitle = "Title",
                Department = "Department",
                PrimaryPhone = "Phone",
                MobilePhone = "Mobile Phone",
                HomePhone = "Home Phone",
                FaxPhone = "Fax Phone",
                Website = "Web Site",
                BusAddress = "Address 1",
                BusCity = "City",
                BusProvince = "State",
                BusPostalCode = "ZIP Code",
                BusCountry = "Country"
            };
        }
    }
}
