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
        public HashSet<string> FieldsToDupeCheck { get; set; } = new HashSet<string>();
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

        // SettingsForm (Ribbon1.OnSettingsClicked).
        public string SentEmailHistoryType { get; set; }
        public bool AttachToUsers { get; set; }
        public bool AttachIncomingEmails { get; set; }
        public bool AttachAllSentEmails { get; set; }
        public bool LinkEmailsToCompanies { get; set; }
        public bool LinkEmailsToOpps { get; set; }
        public bool PromptToCreateContact { get; set; }
        public string SkinName { get; set; }
        public List<string> DomainsToIgnore { get; set; } = new List<string>();
        public HashSet<string> AccountsToIgnore { get; set; } = new HashSet<string>();

        // ContactFieldMapperForm (Ribbon1.OnMappingClicked); CreateActivityForm and CreateOppForm
        // read the activity and opportunity defaults.
        public string ActivityType { get; set; }
        public bool AutoActivityCreation { get; set; }
        public bool AlwaysAttachEmailToActivity { get; set; }
        public string OppProcess { get; set; }
        public string OppStage { get; set; }
        public string OppProduct { get; set; }
        /// <summary>
        /// Both start at 1, the least the mapping form's spin boxes take.
        /// </summary>
        public int OppQuantity { get; set; } = 1;
        /// <summary>
        /// Days from today.
        /// </summary>
        public int OppEstimatedCloseDate { get; set; } = 1;
        public bool MappingSet { get; set; }

        // Ribbon1: Quick Attach marks the filed mails read; the compose window's Send without
        // attaching acts (on unless the stored settings turn it off).
        public bool MarkOutlookEmailAsRead { get; set; }
        public bool ShowSendingOptionButtonInRibbon { get; set; } = true;
    }
}
