using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrataVik.Tests
{
    /// <summary>
    /// ActProcessor as the add-in calls it, each test on a stand-in database of its own. They share
    /// the one ActProcessor of the process, so they run one after another (one class).
    /// </summary>
    public class ActProcessorTests
    {
        private static readonly Guid Me = Guid.NewGuid(), Ann = Guid.NewGuid(), Bob = Guid.NewGuid(),
            Acme = Guid.NewGuid(), Vip = Guid.NewGuid(), Deal = Guid.NewGuid();

        private static object Rec(Guid id, object fields, Guid[] companies = null) =>
            new { Id = id, Fields = fields, CompanyIds = companies ?? new Guid[0] };

        private static object Field(string name) => new { Name = name, Type = "Character" };

        /// <summary>
        /// The user Chris (contact Chris Cole); Ann Lee of Acme, in the group VIP and the pending
        /// opportunity Deal; Bob Ray, marked to be left out; types, priorities, a process, a product.
        /// Fields named as the German database of the lookup lists names them are added.
        /// </summary>
        private static string NewDatabase(string version = "1")
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, JsonConvert.SerializeObject(new
            {
                Version = version,
                Users = new[] { new { Name = "Chris", Password = "pw", ContactId = Me } },
                Fields = new
                {
                    Contact = new[] { Field("Name"), Field("Vorname"), Field("_PFIRMA"), Field("Exclude") },
                    Company = new[] { Field("AKTZEILE1") },
                    Group = new[] { Field("GROUPNAME") },
                    Opportunity = new[] { Field("Description") },
                },
                Contacts = new[]
                {
                    Rec(Me, new Dictionary<string, string> { ["Full Name"] = "Chris Cole", ["E-mail"] = "chris@crm.test", ["Name"] = "Cole" }),
                    Rec(Ann, new Dictionary<string, string> { ["Full Name"] = "Ann Lee", ["E-mail"] = "ann@acme.test", ["Name"] = "Lee", ["Organisation"] = "Acme" }, new[] { Acme }),
                    Rec(Bob, new Dictionary<string, string> { ["Full Name"] = "Bob Ray", ["E-mail"] = "bob@acme.test", ["Exclude"] = "Yes" }),
                },
                Companies = new[] { Rec(Acme, new Dictionary<string, string> { ["Company"] = "Acme", ["AKTZEILE1"] = "Acme" }) },
                Groups = new[] { new { Id = Vip, Fields = new Dictionary<string, string> { ["Group"] = "VIP", ["GROUPNAME"] = "VIP" }, ContactIds = new[] { Ann } } },
                Opportunities = new[] { new { Id = Deal, Fields = new Dictionary<string, string> { ["Opportunity Name"] = "Deal", ["Company"] = "Acme", ["Status"] = "0" }, ContactIds = new[] { Ann } } },
                Processes = new object[] { new { Name = "Sales", Stages = new[] { "Lead", "Won" } }, new { Name = "Old", Active = false } },
                Products = new[] { new { Name = "Widget", Cost = 2m, Price = 5m } },
                ActivityTypes = new object[] { new { Name = "Call", Regarding = new[] { "Follow up" } }, new { Name = "Meeting", Standard = "Meeting" }, new { Name = "Fax", Active = false } },
                Priorities = new[] { "Low", "High" },
                HistoryTypes = new[] { "Call Completed" },
            }));
            return path;
        }

        private static ActProcessor LoggedInto(string database)
        {
            ActProcessor act = ActProcessor.GetInstance;
            act.LogIn(database, "Chris", "pw");
            return act;
        }

        private static JObject Stored(string database) => JObject.Parse(File.ReadAllText(database));

        private static ActFramework Framework(ActProcessor act) => (ActFramework)act.GetActFwkAsObject();

        private static Contact ContactOf(ActProcessor act, Guid id) => Framework(act).Contacts.GetContactsByID(null, id)[0];

        [Fact]
        public void LoginNeedsTheDatabaseTheUserAndThePassword()
        {
            string database = NewDatabase();
            ActProcessor act = ActProcessor.GetInstance;
            act.LogOff();

            Assert.StartsWith("Could not connect", Assert.Throws<Exception>(() => act.LogIn(database + ".missing", "Chris", "pw")).Message);
            Assert.Throws<Exception>(() => act.LogIn(database, "Nobody", "pw"));
            Assert.Throws<Exception>(() => act.LogIn(database, "Chris", "wrong"));
            Assert.Equal("No database selected", Assert.Throws<Exception>(() => act.LogIn(null, "Chris", "pw")).Message);
            Assert.Contains("older", Assert.Throws<Exception>(() => act.LogIn(NewDatabase("0"), "Chris", "pw")).Message);
            Assert.False(act.IsLoggedIn);

            act.LogIn(database, "chris", "pw");
            Assert.True(act.IsLoggedIn);
            Assert.False(act.IsLoggingIn);
            Assert.Equal("Chris Cole", act.GetCurrentUserContactName());
            Assert.Equal(new[] { "Chris Cole" }, act.GetActUserContacts());

            act.LogOff();
            Assert.False(act.IsLoggedIn);
        }

        [Fact]
        public void ContactsAreFoundByEmailLeavingOutTheExcludedAndTheUsers()
        {
            ActProcessor act = LoggedInto(NewDatabase());
            var both = new List<string> { "ann@acme.test", "bob@acme.test" };

            Assert.Equal(new[] { "Ann Lee" }, act.GetContactsListByEmails(both, true, "Exclude", "Yes").Select(c => c.ToString()));
            Assert.Equal(2, act.GetContactsListByEmails(both, true, null, null).Count);
            Assert.Null(act.GetContactsListByEmails(both, true, "No such field", "Yes"));
            Assert.Empty(act.GetContactsListByEmails(new List<string> { "chris@crm.test" }, false, null, null));
            Assert.Single(act.GetContactsListByEmails(new List<string> { "chris@crm.test" }, true, null, null));
            Assert.Empty(act.GetContactsListByEmails(new List<string>(), true, null, null));

            Assert.Equal(new[] { Ann }, act.LookupContactIDsByEmail("ANN@acme.test"));
            Assert.Equal(new[] { Ann, Bob }, act.LookupContactIDsByDomain("someone@acme.test").OrderBy(id => id == Bob));
            Assert.True(act.IsContactIgnored("bob@acme.test", "Exclude", "Yes"));
            Assert.False(act.IsContactIgnored("ann@acme.test", "Exclude", "Yes"));
            Assert.False(act.IsContactIgnored("nobody@acme.test", "Exclude", "Yes"));
            Assert.Contains("Exclude", act.GetContactExclusionFields());
        }

        [Fact]
        public void AContactIsMadeFieldByFieldAndLinkedToItsCompany()
        {
            string database = NewDatabase();
            ActProcessor act = LoggedInto(database);
            List<ActFieldObject> fields = act.GetContactFields();

            object dana = act.CreateAndGetEmptyContact();
            act.UpdateContactField(dana, act.GetContactNameField(), "Dana Fox");
            act.UpdateContactField(dana, act.GetEmailField(), "dana@fox.test");
            act.UpdateContactField(dana, fields.First(f => f.ToString() == "Company"), "Fox Ltd");
            act.UpdateContactField(dana, fields.First(f => f.ToString() == "Birth Date"), "not a date");
            act.UpdateContactFields(dana, true);

            Contact stored = ContactOf(act, act.LookupContactIDsByEmail("dana@fox.test").Single());
            Assert.Equal("Dana Fox", stored.FullName);
            Assert.Equal("Fox Ltd", stored.GetLinkedCompany()[0].Name);

            // A contact of a company already kept is linked to it; no second company is made.
            object eve = act.CreateAndGetEmptyContact();
            act.UpdateContactField(eve, fields.First(f => f.ToString() == "Company"), "Acme");
            act.UpdateContactFields(eve, true);
            Assert.Equal(Acme, ContactOf(act, act.GetContactId(eve)).GetLinkedCompany()[0].ID);
            Assert.Equal(2, Stored(database)["Companies"].Count());
        }

        [Fact]
        public void UpdatingAContactLinksItsRecordsThenStopsAtTheHiddenFieldName()
        {
            string database = NewDatabase();
            ActProcessor act = LoggedInto(database);
            var config = new ConfigurationItem();
            config.SeedContactMap();
            var framework = Framework(act);
            HashSet<Guid> eve = act.CreateEmptyContact("Eve Hart");

            Exception stop = Record.Exception(() => act.UpdateContact(eve, config.ContactMap, new ContactFieldObject { FullName = "Eve Hart", JobTitle = "CEO" },
                UpdateType.Overwrite, new List<object> { framework.Companies.GetCompaniesByID(null, Acme)[0] },
                new List<object> { framework.Groups.GetGroupsByID(null, Vip)[0] }, new List<object> { framework.Opportunities.GetOpportunitiesByID(null, Deal)[0] }));

            // The full-name field is looked up by a hidden name ("#56"), which names no field.
            Assert.IsType<NullReferenceException>(stop);
            Contact stored = ContactOf(act, eve.Single());
            Assert.Equal(Acme, stored.GetLinkedCompany()[0].ID);
            Assert.Contains(eve.Single(), framework.Groups.GetGroupsByID(null, Vip)[0].GetContacts(null).Select(c => c.ID));
            Assert.Equal(new[] { "Deal" }, stored.GetOpportunities(null, null).Select(o => o.ToString()));
            Assert.Equal(Guid.Empty, act.UpdateContact(new HashSet<Guid> { Guid.NewGuid() }, config.ContactMap, new ContactFieldObject(), UpdateType.None, null, null, null));
        }

        [Fact]
        public void DuplicatesMatchEveryCheckedField()
        {
            ActProcessor act = LoggedInto(NewDatabase());
            var config = new ConfigurationItem();
            config.SeedContactMap();
            var byNameAndMail = new HashSet<string> { "Contact", "E-mail" };

            Assert.Equal(new[] { Ann }, act.FindDuplicateContact(config.ContactMap, byNameAndMail, new ContactFieldObject { FullName = "Ann Lee", Email1 = "ann@acme.test" }));
            Assert.Empty(act.FindDuplicateContact(config.ContactMap, byNameAndMail, new ContactFieldObject { FullName = "Ann Other", Email1 = "ann@acme.test" }));
            Assert.Empty(act.FindDuplicateContact(config.ContactMap, new HashSet<string>(), new ContactFieldObject { FullName = "Ann Lee" }));
            Assert.Null(act.FindDuplicateContact(config.ContactMap, byNameAndMail, new ContactFieldObject()));
        }

        [Fact]
        public void AnActivityIsLinkedToItsContactsCompaniesGroupsAndOpportunities()
        {
            string database = NewDatabase();
            ActProcessor act = LoggedInto(database);
            var framework = Framework(act);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "agenda");

            Assert.Equal(new[] { "Call", "Meeting" }, act.GetActivityTypes());
            Assert.Equal(new[] { "Follow up" }, act.GetActRegardingTypes("Call"));
            Assert.Equal(new[] { "Low", "High" }, act.GetPriorityTypes());

            Guid id = act.CreateActivity(new ActivityFieldData
            {
                ActivityType = "Call", Priority = "High", ScheduleFor = "Chris Cole", Regarding = "Plan", StartTime = DateTime.Today, EndTime = DateTime.Today.AddHours(1),
                ContactList = { ContactOf(act, Ann) }, CompanyList = { framework.Companies.GetCompaniesByID(null, Acme)[0] },
                GroupList = { framework.Groups.GetGroupsByID(null, Vip)[0] }, OpportunityList = { framework.Opportunities.GetOpportunitiesByID(null, Deal)[0] },
            }, file);

            Activity activity = framework.Activities.GetActivityInstancesByActivityId(new[] { id })[0];
            Assert.Equal("Call", activity.Type.Name);
            Assert.Equal("High", activity.Priority.Name);
            Assert.Equal(new[] { "Ann Lee" }, activity.ActivityContacts.Cast<object>().Select(c => c.ToString()));
            JToken stored = Stored(database)["Activities"].Single();
            Assert.Equal(new[] { Acme, Vip, Deal }, new[] { "CompanyIds", "GroupIds", "OpportunityIds" }.Select(k => (Guid)stored[k].Single()));
            Assert.Equal("agenda", File.ReadAllText((string)stored["Attachment"]["FileName"]));
            Assert.Throws<InvalidOperationException>(() => act.CreateActivity(new ActivityFieldData { ActivityType = "Unknown" }, null));
        }

        [Fact]
        public void ASyncedActivityIsCreatedOnceThenUpdatedInPlace()
        {
            ActProcessor act = LoggedInto(NewDatabase());
            var framework = Framework(act);
            var data = new ActivityFieldData { ActivityType = "Meeting", Regarding = "Review", Recipients = { "ann@acme.test", "" } };

            Guid id = act.CreateOrUpdateActivity(data, Guid.Empty);
            data.Regarding = "Review moved";
            data.ActivityType = "Unknown";
            Assert.Equal(id, act.CreateOrUpdateActivity(data, id));

            Activity activity = framework.Activities.GetActivityInstancesByActivityId(new[] { id })[0];
            Assert.Equal("Review moved", activity.Regarding);
            Assert.Equal("Meeting", activity.Type.Name);
            Assert.Equal(new[] { "Ann Lee" }, activity.ActivityContacts.Cast<object>().Select(c => c.ToString()));

            // An id that names no activity makes a new one; no matched recipient schedules it with the user.
            Guid other = act.CreateOrUpdateActivity(new ActivityFieldData { Recipients = { "stranger@x.test" } }, Guid.NewGuid());
            Activity made = framework.Activities.GetActivityInstancesByActivityId(new[] { other })[0];
            Assert.Equal("Call", made.Type.Name);
            Assert.Equal(new[] { "Chris Cole" }, made.ActivityContacts.Cast<object>().Select(c => c.ToString()));
        }

        [Fact]
        public void AnEmailIsFiledAsHistoryAsItsRecordTypeSays()
        {
            string database = NewDatabase();
            ActProcessor act = LoggedInto(database);
            string mail = Path.GetTempFileName();
            File.WriteAllText(mail, "mail");
            var ann = new List<object> { ContactOf(act, Ann) };
            Guid Attach(HistoryRecordType type, bool hasAttachment = false, bool link = false) =>
                act.AttachEmailToAct(mail, "Hello", "Body", new DateTime(2024, 5, 1), ann, null, null, null, type, hasAttachment, false, true, link, link);
            JToken History(Guid id) => Stored(database)["Histories"].Single(h => (Guid)h["Id"] == id);

            Assert.Equal(new[] { "Attachment", "E-mail Auto-attached", "E-mail Sent", "Call Completed" }, act.getAllHistoryType());
            Assert.Equal("E-mail Sent", act.GetEmailSentHistoryType());
            Assert.Equal("E-mail Auto-attached", act.GetEmailAutoAttachedDisplayName());
            act.SetEmaiHistoryType("Call Completed");

            var kept = new Dictionary<HistoryRecordType, (string, bool)>
            {
                [HistoryRecordType.EmailLink] = ("View BrataVik_2 for Details.\nHello", false),
                [HistoryRecordType.EmailMessageTextOnly] = ("Body", false),
                [HistoryRecordType.EmailMessageWithAttachment] = ("Body", true),
                [HistoryRecordType.EmailMessageWithoutAttachment] = (null, true),
                [HistoryRecordType.Email] = ("Body", false),
            };
            foreach (var k in kept)
            {
                JToken history = History(Attach(k.Key));
                Assert.Equal(k.Value.Item1, (string)history["Details"]);
                Assert.Equal(k.Value.Item2, history["Attachment"].HasValues);
                Assert.Equal(1000, (int)history["TypeId"]);
                Assert.True((bool)history["Private"]);
                Assert.Equal(new[] { Ann }, history["ContactIds"].Select(t => (Guid)t));
            }
            Assert.True(History(Attach(HistoryRecordType.Email, hasAttachment: true))["Attachment"].HasValues);
            Assert.Equal(Guid.Empty, Attach(HistoryRecordType.Meeting));

            // Linking to companies and opportunities adds the contact's company and pending opportunities.
            JToken linked = History(Attach(HistoryRecordType.EmailLink, link: true));
            Assert.Equal(new[] { Acme }, linked["CompanyIds"].Select(t => (Guid)t));
            Assert.Equal(new[] { Deal }, linked["OpportunityIds"].Select(t => (Guid)t));
        }

        [Fact]
        public void TheLookupListsKeepWhatTheFilterNames()
        {
            ActProcessor act = LoggedInto(NewDatabase());

            var contacts = (ContactList)act.GetContactsList("Lee", null);
            Assert.Equal(new[] { "Ann Lee" }, contacts.Select(c => c.ToString()));
            Assert.Equal(new[] { "Name", "Vorname", "_PFIRMA" }, contacts.FieldDescriptors.Select(d => d.Name));
            var all = (ContactList)act.GetContactsList("", new List<string> { "e-mail" });
            Assert.Equal(new[] { "Bob Ray", "Chris Cole", "Ann Lee" }, all.Select(c => c.ToString()));
            Assert.Equal("E-mail", all.FieldDescriptors.Single().DisplayName);

            Assert.Equal(new[] { "Acme" }, ((Act.Shared.Collections.DataList)act.GetCompanyList("Acme", null)).Select(c => c.ToString()));
            Assert.Empty((Act.Shared.Collections.DataList)act.GetCompanyList("Nobody", null));
            Assert.Equal(new[] { "VIP" }, ((Act.Shared.Collections.DataList)act.GetGroupList("VIP", null)).Select(g => g.ToString()));
            Assert.Equal(new[] { "Deal" }, ((Act.Shared.Collections.DataList)act.GetOpportunityList("Acme", null)).Select(o => o.ToString()));
            Assert.Equal(new[] { "VIP" }, act.GetAllGroupNames());

            var picked = (ContactList)act.GetEntityListFromObjectList(new List<object> { ContactOf(act, Ann) }, EntityType.Contacts);
            Assert.Equal(new[] { "Contact", "Company", "E-mail" }, picked.FieldDescriptors.Select(d => d.DisplayName));
            Assert.Equal("Ann Lee; Chris Cole", act.GetContactNames(act.AppendMyContact(new List<object> { picked[0] })));
        }

        [Fact]
        public void AnOpportunityTakesItsProcessStageAndProduct()
        {
            string database = NewDatabase();
            ActProcessor act = LoggedInto(database);

            Assert.Equal(new[] { "Sales" }, act.GetActiveProcesses());
            Assert.Equal(new[] { "Lead", "Won" }, act.GetStages("Sales"));
            Assert.Equal("Widget", act.GetProducts().Single().Name);
            Assert.Equal(5m, act.GetProducts().Single().Price);

            var ann = new List<object> { ContactOf(act, Ann) };
            act.CreateOpportunity(ann, "Big deal", 0, "Sales", "Won", "Widget", 3, 5, 15, new DateTime(2024, 6, 30));
            Assert.Throws<Exception>(() => act.CreateOpportunity(ann, "No", 0, "Old", "Lead", "Widget", 1, 1, 1, DateTime.Today));
            Assert.Throws<Exception>(() => act.CreateOpportunity(ann, "No", 0, "Sales", "Lost", "Widget", 1, 1, 1, DateTime.Today));

            var opportunity = ContactOf(act, Ann).GetOpportunities(null, null).Cast<Act.Framework.Opportunities.Opportunity>().Single(o => o.Name == "Big deal");
            Assert.Equal("Won", opportunity.Stage.Name);
            Assert.Equal(new DateTime(2024, 6, 30), opportunity.EstimatedCloseDate);
            JToken line = Stored(database)["OpportunityProducts"].Single();
            Assert.Equal(new object[] { "Widget", 2m, 15m, opportunity.ID }, new object[] { (string)line["Name"], (decimal)line["Cost"], (decimal)line["Total"], (Guid)line["OpportunityIds"].Single() });
        }
    }
}
