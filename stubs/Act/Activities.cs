// Stand-in for the activities of the Act! SDK: activity types (with their regarding lists),
// priorities, scheduled activities and the users and calendars they are scheduled for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Persistence;

namespace Act.Framework.Activities
{
    public enum StandardActivityType { Meeting = 2 }

    public enum ActivityRecurPeriod { OneTime }

    public enum FirstInstanceRestriction { ActivityOnly }

    /// <summary>A filter on the activities of a task list.</summary>
    public interface IActivityFilterCriteria { }

    /// <summary>A filter written as text: name='value' pairs joined by "and"; the name aus_person_id
    /// is the id of the user the activity is scheduled for. Other names are refused.</summary>
    public class ActivityStaticTextFilterCriteria : IActivityFilterCriteria
    {
        private readonly string text;
        public ActivityStaticTextFilterCriteria(string text) { this.text = text; }

        internal bool Matches(ActivityRec activity) =>
            System.Text.RegularExpressions.Regex.Matches(text, @"(\w+)\s*=\s*'([^']*)'").Cast<System.Text.RegularExpressions.Match>().All(m =>
                m.Groups[1].Value == "aus_person_id" ? Guid.Parse(m.Groups[2].Value) == activity.Organizer : throw new NotSupportedException("Filter on " + m.Groups[1].Value));
    }

    public class ActivityType
    {
        internal readonly ActivityTypeRec Rec;
        internal ActivityType(ActivityTypeRec rec) { Rec = rec; }

        public string Name => Rec.Name;
        public bool IsActive => Rec.Active;
        public override string ToString() => Name;
    }

    public class ActivityPriority
    {
        internal ActivityPriority(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    /// <summary>A contact an activity is scheduled with.</summary>
    public class ActivityContact
    {
        private readonly Contacts.Contact contact;
        internal ActivityContact(Contacts.Contact contact) { this.contact = contact; }
        public string EmailAddress => contact.PrimaryEmailAddress;
        public override string ToString() => contact.ToString();
    }

    public class ActivityContactCollection : IEnumerable
    {
        private readonly ActivityBase activity;
        internal ActivityContactCollection(ActivityBase activity) { this.activity = activity; }

        /// <summary>Schedules the activity with the contact (once); returns its position.</summary>
        public int Add(Contacts.Contact contact)
        {
            if (!activity.Rec.ContactIds.Contains(contact.ID)) activity.Rec.ContactIds.Add(contact.ID);
            return activity.Rec.ContactIds.IndexOf(contact.ID);
        }

        public IEnumerator GetEnumerator() =>
            activity.Fw.Contacts.GetContactsByID(null, activity.Rec.ContactIds.ToArray()).Cast<Contacts.Contact>().Select(c => new ActivityContact(c)).GetEnumerator();
    }

    public abstract class ActivityBase
    {
        internal readonly ActFramework Fw;
        internal readonly ActivityRec Rec;
        internal ActivityBase(ActFramework fw, ActivityRec rec) { Fw = fw; Rec = rec; }

        public Guid ActivityId => Rec.Id;
        public Guid ID => Rec.Id;
        public DateTime StartTime { get => Rec.Start; set => Rec.Start = value; }
        public DateTime EndTime { get => Rec.End; set => Rec.End = value; }
        public bool IsTimeless { get => Rec.Timeless; set => Rec.Timeless = value; }
        public string Regarding { get => Rec.Regarding; set => Rec.Regarding = value; }
        public string Details { get => Rec.Details; set => Rec.Details = value; }
        public bool IsPrivate { get => Rec.Private; set => Rec.Private = value; }
        public string Location { get => Rec.Location; set => Rec.Location = value; }
        public bool IsAlarmed { get => Rec.Alarmed; set => Rec.Alarmed = value; }
        public int LeadMinutes { get => Rec.LeadMinutes; set => Rec.LeadMinutes = value; }
        public bool IsCleared => Rec.Cleared;
        public bool IsDeleted => Rec.Deleted;
        public DateTime EditDate => Rec.EditDate;

        public ActivityType Type
        {
            get => Fw.Activities.GetActivityType(Rec.Type);
            set => Rec.Type = value?.Name;
        }

        public ActivityPriority Priority
        {
            get => Rec.Priority == null ? null : new ActivityPriority(Rec.Priority);
            set => Rec.Priority = value?.Name;
        }

        /// <summary>The calendar the activity is scheduled on; setting null keeps the current one.</summary>
        public CalendarDelegates.CalendarDelegateGrantor Organizer
        {
            get => new CalendarDelegates.CalendarDelegateGrantor(Rec.Organizer);
            set { if (value != null) Rec.Organizer = value.GrantorId; }
        }

        public ActivityContactCollection ActivityContacts => new ActivityContactCollection(this);

        // The names the calendar sync gives some of the members above.
        public Guid ActivityID => Rec.Id;
        public ActivityContactCollection Contacts => ActivityContacts;
        public int AlarmLeadMinutes => LeadMinutes;
        public CalendarDelegates.CalendarDelegateGrantor CalendarDelegateGrantor { get => Organizer; set => Organizer = value; }
        public ActivityType ActivityType { get => Type; set => Type = value; }

        /// <summary>Activities kept here happen once and always have a start and an end.</summary>
        public ActivityRecurPeriod RecurPeriod => ActivityRecurPeriod.OneTime;
        public bool IsRecurring => RecurPeriod != ActivityRecurPeriod.OneTime;
        public bool HasStartTime => true;
        public bool HasEndTime => true;
        public bool UseAllDayBanner => IsTimeless;
        public DateTime ScheduledDate => Rec.Start.Date;

        /// <summary>Minutes from start to end; setting it moves the end.</summary>
        public int Duration { get => (int)(Rec.End - Rec.Start).TotalMinutes; set => Rec.End = Rec.Start.AddMinutes(value); }

        /// <summary>Saves the activity; an activity must have a type.</summary>
        public void Update()
        {
            if (Fw.Activities.GetActivityType(Rec.Type) == null) throw new InvalidOperationException("An activity needs an activity type.");
            Rec.EditDate = DateTime.Now;
            Db db = Fw.Data;
            db.Put(db.Activities, Rec, r => r.Id);
        }

        public override string ToString() => Regarding ?? "";
    }

    public class Activity : ActivityBase
    {
        internal Activity(ActFramework fw, ActivityRec rec) : base(fw, rec) { }
    }

    /// <summary>A new activity, with the companies, groups, opportunities and file it is linked to.</summary>
    public class ActivityTemplate : Activity
    {
        internal ActivityTemplate(ActFramework fw, ActivityRec rec) : base(fw, rec) { }

        public void SetCompanies(Companies.CompanyList companies) => Rec.CompanyIds = companies.Select(c => c.ID).ToList();
        public void SetGroups(Groups.GroupList groups) => Rec.GroupIds = groups.Select(g => g.ID).ToList();
        public void SetOpportunities(Opportunities.OpportunityList opportunities) => Rec.OpportunityIds = opportunities.Select(o => o.ID).ToList();

        public SupplementalFiles.Attachment Attachment
        {
            get => Rec.Attachment == null ? null : new SupplementalFiles.Attachment(Rec.Attachment);
            set => Rec.Attachment = value?.Rec;
        }
    }

    public class ActivityList : IEnumerable
    {
        private readonly List<Activity> items;
        internal ActivityList(IEnumerable<Activity> items) { this.items = items.ToList(); }

        public int Count => items.Count;
        public Activity this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ActivityManager
    {
        private readonly ActFramework fw;
        internal ActivityManager(ActFramework fw) { this.fw = fw; }

        public ActivityType[] GetActivityTypes() => fw.Data.ActivityTypes.Select(t => new ActivityType(t)).ToArray();

        public ActivityType GetActivityType(string name) => GetActivityTypes().FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public ActivityType GetActivityType(StandardActivityType standard) => GetActivityTypes().FirstOrDefault(t => t.Rec.Standard == standard);

        /// <summary>The regarding texts offered for the type; none for no type.</summary>
        public PickLists.PickList GetRegardingPicklist(ActivityType type) => new PickLists.PickList(type?.Rec.Regarding ?? new List<string>());

        /// <summary>The priorities in their stored order; every priority kept here is active, so the flag leaves none out.</summary>
        public ActivityPriority[] GetActivityPriorities(bool activeOnly) => fw.Data.Priorities.Select(p => new ActivityPriority(p)).ToArray();

        /// <summary>A new activity scheduled on the current user's calendar; stored by its Update.</summary>
        public ActivityTemplate CreateActivity() => new ActivityTemplate(fw, new ActivityRec { Organizer = fw.CurrentUserId, Start = DateTime.Now, End = DateTime.Now });

        public ActivityTemplate CreateActivityTemplate() => CreateActivity();

        public ActivityList GetActivityListFromIDs(Guid[] ids) => GetActivityInstancesByActivityId(ids);

        /// <summary>The activities of the users (all for null) meeting the filters and overlapping the dates;
        /// cleared ones only when asked. Each activity is listed once, whatever the restriction.</summary>
        public ActivityList GetTaskListItems(Users.User[] users, IActivityFilterCriteria[] filters, DateTime from, DateTime to, FirstInstanceRestriction restriction, bool includeCleared) =>
            new ActivityList(fw.Data.Activities
                .Where(a => (users == null || users.Any(u => u.ID == a.Organizer)) && a.Start <= to && a.End >= from && (includeCleared || !a.Cleared) && !a.Deleted
                    && (filters ?? new IActivityFilterCriteria[0]).All(f => ((ActivityStaticTextFilterCriteria)f).Matches(a)))
                .Select(a => new Activity(fw, Db.Copy(a))));

        public ActivityList GetActivityInstancesByActivityId(Guid[] ids) =>
            new ActivityList(fw.Data.Activities.Where(a => ids.Contains(a.Id)).Select(a => new Activity(fw, Db.Copy(a))));
    }
}

namespace Act.Framework.PickLists
{
    public class PickListItem
    {
        internal PickListItem(object value) { Value = value; }
        public object Value { get; }
    }

    public class PickList
    {
        internal PickList(IEnumerable<string> values) { Items = values.Select(v => new PickListItem(v)).ToArray(); }
        public PickListItem[] Items { get; }
    }
}

namespace Act.Framework.CalendarDelegates
{
    /// <summary>The calendar of one user that activities can be scheduled on.</summary>
    public class CalendarDelegateGrantor
    {
        internal readonly Guid GrantorId;
        internal CalendarDelegateGrantor(Guid grantorId) { GrantorId = grantorId; }
    }

    public class CalendarDelegateManager
    {
        private readonly ActFramework fw;
        internal CalendarDelegateManager(ActFramework fw) { this.fw = fw; }

        /// <summary>The calendar a user schedules on, which is the user's own; null for an unknown user.</summary>
        public CalendarDelegateGrantor GetCalendarDelegateGrantorByAccessorId(Guid accessorId) =>
            fw.Data.Users.Any(u => u.Id == accessorId) ? new CalendarDelegateGrantor(accessorId) : null;

        public CalendarDelegateGrantor GetCalendarDelegateGrantor(Guid userId) => GetCalendarDelegateGrantorByAccessorId(userId);
    }
}

namespace Act.Framework.Users
{
    public class User
    {
        private readonly ActFramework fw;
        internal readonly UserRec Rec;
        internal User(ActFramework fw, UserRec rec) { this.fw = fw; Rec = rec; }

        public Guid ID => Rec.Id;
        /// <summary>The user's own contact record; null when the database has none for the user.</summary>
        public Contacts.Contact Contact => fw.Contacts.GetContactsByID(null, Rec.ContactId).Cast<Contacts.Contact>().FirstOrDefault();
        public override string ToString() => Rec.Name;
    }

    public class UserManager
    {
        private readonly ActFramework fw;
        internal UserManager(ActFramework fw) { this.fw = fw; }

        public User[] Users => fw.Data.Users.Select(u => new User(fw, u)).ToArray();
        public User[] ActiveUsers => Users.Where(u => u.Rec.Active).ToArray();
    }
}

namespace Act.Framework.Activities
{
    /// <summary>An activity of the to-do kind; named by the sync code, which makes none.</summary>
    public class Task : Activity
    {
        internal Task(ActFramework fw, ActivityRec rec) : base(fw, rec) { }
    }
}
