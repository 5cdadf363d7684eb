using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Shared;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OutlookStandIn;
using Xunit;

namespace BrataVik.Tests
{
    /// <summary>
    /// SyncEngine as the add-in starts it (Act! signed on through ActProcessor, then Initialize with
    /// its framework and Outlook), between a stand-in mailbox and a stand-in Act! database. The
    /// Outlook filters carry dates as dd.MM.yyyy, so the user's locale here is German.
    /// </summary>
    public abstract class SyncTestBase : IDisposable
    {
        internal static readonly DateTime Day = new DateTime(2024, 3, 5);
        internal static readonly Guid Me = Guid.NewGuid(), Ann = Guid.NewGuid(), UserId = Guid.NewGuid();

        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        internal string Database;
        internal OutlookApplication Outlook;

        /// <summary>The user Chris; Ann Lee (title Boss, no phone) in the group VIP; the types Call and
        /// Meeting; the given activities.</summary>
        internal void Start(params object[] activities)
        {
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            Database = Path.GetTempFileName();
            File.WriteAllText(Database, JsonConvert.SerializeObject(new
            {
                Users = new[] { new { Id = UserId, Name = "Chris", Password = "pw", ContactId = Me } },
                Contacts = new[]
                {
                    new { Id = Me, Fields = new Dictionary<string, string> { ["Full Name"] = "Chris Cole", ["E-mail"] = "chris@crm.test" } },
                    new { Id = Ann, Fields = new Dictionary<string, string> { ["Full Name"] = "Ann Lee", ["E-mail"] = "ann@acme.test", ["Title"] = "Boss" } },
                },
                Groups = new[] { new { Fields = new Dictionary<string, string> { ["Group"] = "VIP" }, ContactIds = new[] { Ann } } },
                ActivityTypes = new object[] { new { Name = "Call" }, new { Name = "Meeting", Standard = "Meeting" } },
                Activities = activities,
            }));
            Outlook = new OutlookApplication();
            ActProcessor act = ActProcessor.GetInstance;
            act.LogIn(Database, "Chris", "pw");
            SyncEngine.Instance.Initialize(act.GetActFwkAsObject(), Outlook);
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = null;
        }

        internal static object Activity(string regarding, DateTime start) => new
        {
            Id = Guid.NewGuid(), Type = "Call", Regarding = regarding, Details = "<b>Agenda</b>", Start = start, End = start.AddHours(1),
            Organizer = UserId, ContactIds = new[] { Ann }, EditDate = start.AddDays(-10),
        };

        internal AppointmentItem Appointment(string subject, DateTime start, string attendee = null)
        {
            var item = (AppointmentItem)Outlook.CreateItem(OlItemType.olAppointmentItem);
            item.Subject = subject;
            item.Start = start;
            item.End = start.AddHours(1);
            if (attendee != null) ((OutlookRecipients)item.Recipients).Add(new OutlookAddressEntry(attendee, attendee, "SMTP"), 1);
            item.Save();
            return item;
        }

        internal ContactItem Contact(string name, string email, string phone, string title)
        {
            var item = (ContactItem)Outlook.CreateItem(OlItemType.olContactItem);
            item.FullName = name;
            item.Email1Address = email;
            item.BusinessTelephoneNumber = phone;
            item.JobTitle = title;
            item.Save();
            return item;
        }

        internal JArray Stored(string part) => (JArray)JObject.Parse(File.ReadAllText(Database))[part];

        internal JToken StoredContact(string name) => Stored("Contacts").Single(c => (string)c["Fields"]["Full Name"] == name);

        internal object[] Calendar() => Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Cast<object>().ToArray();

    }

    public class SyncEngineTests : SyncTestBase
    {
        private static void OutlookToAct(bool newOnly, CancellationToken ct = default(CancellationToken), Action<int> progress = null) =>
            SyncEngine.Instance.ActivitySyncOutlookToAct(Day.AddDays(-1), Day.AddDays(2), "Call", newOnly, ct, progress);

        private static void ActToOutlook() =>
            SyncEngine.Instance.ActivitySyncActToOutlook(Day.AddDays(-1), Day.AddDays(2), "Call", false, CancellationToken.None, null);

        private static void ContactToAct(ContactItem contact, bool newOnly, string overwriteAction)
        {
            var config = new ConfigurationItem();
            config.SeedContactMap();
            SyncEngine.Instance.SendContactItemToAct(contact, newOnly, config.ContactMap, new HashSet<string> { "E-mail" }, overwriteAction);
        }

        [Fact]
        public void AppointmentsInTheRangeBecomeActivitiesOnceAndLaterEditsUpdateThem()
        {
            Start();
            AppointmentItem call = Appointment("Call Ann", Day.AddHours(9), "ann@acme.test");
            Appointment("Last year", Day.AddYears(-1));
            Appointment("Ends after the last day", Day.AddDays(3).AddHours(9));
            var counts = new List<int>();

            OutlookToAct(false, progress: counts.Add);

            JToken activity = Stored("Activities").Single();
            Assert.Equal(new[] { 1 }, counts);
            Assert.Equal(new[] { "Call Ann", "Call", Ann.ToString() }, new[] { (string)activity["Regarding"], (string)activity["Type"], (string)activity["ContactIds"][0] });
            Assert.Equal((string)activity["Id"], (string)call.UserProperties.Find("_Outlook_Generated").Value);

            OutlookToAct(false);
            Assert.Single(Stored("Activities"));

            call.Subject = "Call Ann again";
            call.Save();
            OutlookToAct(true);
            Assert.Equal("Call Ann", (string)Stored("Activities").Single()["Regarding"]);
            OutlookToAct(false);
            Assert.Equal("Call Ann again", (string)Stored("Activities").Single()["Regarding"]);
        }

        [Fact]
        public void AnAppointmentEndingOnTheLastDayOfTheRangeIsSynced()
        {
            Start();
            Appointment("Last day", Day.AddDays(2).AddHours(9));

            OutlookToAct(false);

            Assert.Equal("Last day", (string)Stored("Activities").Single()["Regarding"]);
        }

        [Fact]
        public void CancellingLetsTheItemInProgressFinishAndStopsTheRest()
        {
            Start();
            Appointment("First", Day.AddHours(9));
            Appointment("Second", Day.AddHours(11));
            var cts = new CancellationTokenSource();

            OutlookToAct(false, cts.Token, n => cts.Cancel());

            Assert.Equal("First", (string)Stored("Activities").Single()["Regarding"]);
        }

        [Fact]
        public void ActivitiesInTheRangeBecomeAppointmentsOnceAndClearedOnesAreRemoved()
        {
            Start(Activity("Review", Day.AddHours(10)), Activity("Old", Day.AddYears(-1)));

            ActToOutlook();

            var item = (AppointmentItem)Calendar().Single();
            Assert.Equal(new object[] { "Review", Day.AddHours(10), Day.AddHours(11) }, new object[] { item.Subject, item.Start, item.End });
            Assert.Equal((string)Stored("Activities")[0]["Id"], (string)item.UserProperties.Find("_Outlook_Generated").Value);
            Assert.Matches(@"(?s)^\{\\rtf.*Agenda", Encoding.ASCII.GetString((byte[])item.RTFBody));
            Assert.Contains("ann@acme.test", item.Recipients.Cast<OutlookRecipient>().Single().Name);

            ActToOutlook();
            Assert.Single(Calendar());

            JObject db = JObject.Parse(File.ReadAllText(Database));
            db["Activities"][0]["Cleared"] = true;
            File.WriteAllText(Database, db.ToString());
            ActToOutlook();
            Assert.Empty(Calendar());
        }

        [Fact]
        public void AnActivityEditedAfterItsAppointmentIsRewrittenWithOneRecipientPerContact()
        {
            Start(new { Id = Guid.NewGuid(), Type = "Call", Regarding = "Review", Details = "", Start = Day.AddHours(10), End = Day.AddHours(11),
                Organizer = UserId, ContactIds = new[] { Ann, Me }, EditDate = DateTime.Now.AddDays(1) });

            ActToOutlook();
            ActToOutlook();

            Assert.Equal(2, ((AppointmentItem)Calendar().Single()).Recipients.Count);
        }

        [Fact]
        public void AnOutlookContactNoActContactMatchesIsCreatedWithTheMappedFieldsAndLinked()
        {
            Start();
            ContactItem dan = Contact("Dan Fox", "dan@fox.test", "555", "Chief");

            ContactToAct(dan, false, null);
            ContactToAct(dan, false, null);

            JToken stored = StoredContact("Dan Fox");
            Assert.Equal(3, Stored("Contacts").Count);
            Assert.Equal(new[] { "dan@fox.test", "555", "Chief" }, new[] { "E-mail", "Phone", "Title" }.Select(f => (string)stored["Fields"][f]));
            Assert.Equal((string)stored["Id"], (string)dan.UserProperties.Find(null).Value);
        }

        [Fact]
        public void AContactTheDuplicateCheckFindsIsOverwrittenOnlyWithoutAnOverwriteAction()
        {
            Start();
            ContactItem ann = Contact("Ann Lee", "ann@acme.test", "777", "Intern");

            ContactToAct(ann, true, null);
            ContactToAct(ann, false, "Ask");
            Assert.Null(StoredContact("Ann Lee")["Fields"]["Phone"]);

            ContactToAct(ann, false, null);
            JToken stored = StoredContact("Ann Lee");
            Assert.Equal(new[] { "777", "Intern" }, new[] { (string)stored["Fields"]["Phone"], (string)stored["Fields"]["Title"] });
            Assert.Equal(2, Stored("Contacts").Count);
        }
    }
}
