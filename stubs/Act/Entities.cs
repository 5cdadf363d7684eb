// Stand-in for the records of the Act! SDK (contacts, companies, groups, opportunities), their lists
// and managers. An entity holds a copy of its record; Update writes the copy to the database file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.Persistence;
using Act.Shared.Collections;

namespace Act.Framework.Entities
{
    public abstract class Entity : IData
    {
        internal readonly ActFramework Fw;
        internal readonly string Kind;
        internal readonly Rec Rec;

        internal Entity(ActFramework fw, string kind, Rec rec) { Fw = fw; Kind = kind; Rec = rec; }

        public Guid ID => Rec.Id;

        /// <summary>Lists fetched apart hold copies of a record: two entities of one kind and id are
        /// the same record (the link dialog finds a selected record again in a new list).</summary>
        public override bool Equals(object obj) => obj is Entity other && other.Kind == Kind && other.ID == ID;

        public override int GetHashCode() => ID.GetHashCode();

        internal string Get(string field) => Rec.Fields.TryGetValue(field, out string v) ? v : null;
        internal void Set(string field, string value) { if (value == null) Rec.Fields.Remove(field); else Rec.Fields[field] = value; }

        /// <summary>A fresh copy of a stored record as the entity of its kind.</summary>
        internal static Entity Wrap(ActFramework fw, string kind, Rec rec)
        {
            rec = Db.Copy(rec);
            switch (kind)
            {
                case "Contact": return new Contacts.Contact(fw, rec);
                case "Company": return new Companies.Company(fw, rec);
                case "Group": return new Groups.Group(fw, rec);
                default: return new Opportunities.Opportunity(fw, rec);
            }
        }

        /// <summary>The stored records of a kind with the given ids, sorted, as a list.</summary>
        internal static TList ListOf<TList>(ActFramework fw, string kind, IEnumerable<Guid> ids, SortCriteria[] sort) where TList : DataList, new() =>
            ListOf<TList>(fw, kind, fw.Data.Records(kind).Where(r => ids == null || ids.Contains(r.Id)), sort);

        internal static TList ListOf<TList>(ActFramework fw, string kind, IEnumerable<Rec> recs, SortCriteria[] sort) where TList : DataList, new()
        {
            var list = new TList();
            list.Items.AddRange(SortCriteria.Apply(sort, recs).Select(r => Wrap(fw, kind, r)));
            return list;
        }

        /// <summary>The fields of a kind, each made into its descriptor type.</summary>
        internal static T[] Descriptors<T>(ActFramework fw, string kind, Func<FieldDef, T> make) => fw.Data.FieldDefs(kind).Select(make).ToArray();

        internal static T Descriptor<T>(ActFramework fw, string kind, string name, bool ignoreCase, Func<FieldDef, T> make) where T : DBFieldDescriptor =>
            Descriptors(fw, kind, make).FirstOrDefault(d => string.Equals(d.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntity : Entities.Entity
    {
        internal MutableEntity(ActFramework fw, string kind, Rec rec) : base(fw, kind, rec) { }

        /// <summary>Saves the record: its field values and links replace the stored ones.</summary>
        public void Update()
        {
            Rec.EditDate = DateTime.Now;
            Db db = Fw.Data;
            db.Put(db.Records(Kind), Rec, r => r.Id);
        }
    }
}

namespace Act.Shared.Collections
{
    /// <summary>A read-only list of records; bound to a grid, its FieldDescriptors are the columns.</summary>
    public abstract class DataList : IEnumerable<IData>, IList, System.ComponentModel.ITypedList
    {
        internal readonly List<IData> Items = new List<IData>();

        public int Count => Items.Count;
        public List<DBFieldDescriptor> FieldDescriptors { get; } = new List<DBFieldDescriptor>();

        public IEnumerator<IData> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ITypedList.GetItemProperties(System.ComponentModel.PropertyDescriptor[] accessors) =>
            new System.ComponentModel.PropertyDescriptorCollection(FieldDescriptors.Where(d => d != null).ToArray());
        string System.ComponentModel.ITypedList.GetListName(System.ComponentModel.PropertyDescriptor[] accessors) => GetType().Name;

        object IList.this[int index] { get => Items[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => true;
        bool IList.IsFixedSize => true;
        bool IList.Contains(object value) => ((IList)Items).Contains(value);
        int IList.IndexOf(object value) => ((IList)Items).IndexOf(value);
        int IList.Add(object value) => throw new NotSupportedException();
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) => throw new NotSupportedException();
        void IList.RemoveAt(int index) => throw new NotSupportedException();
        void IList.Clear() => throw new NotSupportedException();
        void ICollection.CopyTo(Array array, int index) => ((IList)Items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
    }

    public class SortCriteria
    {
        private readonly System.ComponentModel.PropertyDescriptor field;
        private readonly System.ComponentModel.ListSortDirection direction;

        public SortCriteria(System.ComponentModel.PropertyDescriptor field, System.ComponentModel.ListSortDirection direction)
        {
            this.field = field;
            this.direction = direction;
        }

        /// <summary>The records ordered by each criterion in turn; a criterion without a field orders nothing.</summary>
        internal static IEnumerable<Rec> Apply(SortCriteria[] sort, IEnumerable<Rec> recs)
        {
            IOrderedEnumerable<Rec> ordered = null;
            foreach (SortCriteria s in sort ?? new SortCriteria[0])
            {
                if (!(s.field is DBFieldDescriptor d)) continue;
                Func<Rec, object> key = d.Read;
                bool up = s.direction == System.ComponentModel.ListSortDirection.Ascending;
                ordered = ordered == null ? (up ? recs.OrderBy(key, Comparer<object>.Default) : recs.OrderByDescending(key, Comparer<object>.Default))
                    : (up ? ordered.ThenBy(key, Comparer<object>.Default) : ordered.ThenByDescending(key, Comparer<object>.Default));
            }
            return ordered ?? recs;
        }
    }
}

namespace Act.Framework.Contacts
{
    public static class ActContact
    {
        public const string FullNameField = "Full Name";
        public const string AccountName = "Organisation";
        public const string PrimaryEmailAddressField = "E-mail";
    }

    public class Contact : MutableEntity
    {
        internal Contact(ActFramework fw, Rec rec) : base(fw, "Contact", rec) { }

        public string FullName { get => Get(ActContact.FullNameField); set => Set(ActContact.FullNameField, value); }
        public string Company { get => Get(ActContact.AccountName); set => Set(ActContact.AccountName, value); }
        public string PrimaryEmailAddress => Get(ActContact.PrimaryEmailAddressField);
        /// <summary>The first and the last word of the full name.</summary>
        public string FirstName => FullName?.Split(' ').First();
        public string LastName => FullName?.Split(' ').Last();
        public DateTime LastModified => Rec.EditDate;

        /// <summary>Links the company; saved with the contact's next Update.</summary>
        public void LinkToCompany(Companies.Company company) { if (!Rec.CompanyIds.Contains(company.ID)) Rec.CompanyIds.Add(company.ID); }

        public Companies.CompanyList GetLinkedCompany() => ListOf<Companies.CompanyList>(Fw, "Company", Rec.CompanyIds, null);

        public Opportunities.OpportunityList GetOpportunities(SortCriteria[] sort, IFilterCriteria[] filters) =>
            ListOf<Opportunities.OpportunityList>(Fw, "Opportunity", Fw.Data.Opportunities.Where(o => o.ContactIds.Contains(ID)), sort);

        public override string ToString() => FullName ?? "";
    }

    public class ContactList : DataList
    {
        public Contact this[int index] => (Contact)Items[index];
    }

    public class ContactManager
    {
        private readonly ActFramework fw;
        internal ContactManager(ActFramework fw) { this.fw = fw; }

        public ContactFieldDescriptor[] GetContactFieldDescriptors() => Entities.Entity.Descriptors(fw, "Contact", d => new ContactFieldDescriptor(d));
        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool ignoreCase) => Entities.Entity.Descriptor(fw, "Contact", name, ignoreCase, d => new ContactFieldDescriptor(d));
        public Contact CreateContact() => new Contact(fw, new Rec());
        public ContactList GetContacts(SortCriteria[] sort) => Entities.Entity.ListOf<ContactList>(fw, "Contact", (Guid[])null, sort);
        public ContactList GetContactsByID(SortCriteria[] sort, params Guid[] ids) => Entities.Entity.ListOf<ContactList>(fw, "Contact", ids, sort);
        public ContactList GetContactAsContactList(Contact contact) { var list = new ContactList(); list.Items.Add(contact); return list; }
    }
}

namespace Act.Framework.Companies
{
    public static class ActCompany
    {
        public const string CompanyNameField = "Company";
    }

    public class Company : MutableEntity
    {
        internal Company(ActFramework fw, Rec rec) : base(fw, "Company", rec) { }

        public string Name { get => Get(ActCompany.CompanyNameField); set => Set(ActCompany.CompanyNameField, value); }
        public override string ToString() => Name ?? "";
    }

    public class CompanyList : DataList
    {
        public Company this[int index] => (Company)Items[index];
    }

    public class CompanyManager
    {
        private readonly ActFramework fw;
        internal CompanyManager(ActFramework fw) { this.fw = fw; }

        public CompanyFieldDescriptor[] GetCompanyFieldDescriptors() => Entities.Entity.Descriptors(fw, "Company", d => new CompanyFieldDescriptor(d));
        public CompanyFieldDescriptor GetCompanyFieldDescriptor(string name, bool ignoreCase) => Entities.Entity.Descriptor(fw, "Company", name, ignoreCase, d => new CompanyFieldDescriptor(d));
        public Company CreateCompany() => new Company(fw, new Rec());
        public CompanyList GetCompanies(SortCriteria[] sort) => Entities.Entity.ListOf<CompanyList>(fw, "Company", (Guid[])null, sort);
        public CompanyList GetCompaniesByID(SortCriteria[] sort, params Guid[] ids) => Entities.Entity.ListOf<CompanyList>(fw, "Company", ids, sort);
    }
}

namespace Act.Framework.Groups
{
    public static class ActGroup
    {
        public const string GroupNameField = "Group";
    }

    public class Group : MutableEntity
    {
        internal Group(ActFramework fw, Rec rec) : base(fw, "Group", rec) { }

        public string GroupName => Get(ActGroup.GroupNameField);
        public string Name => GroupName;

        /// <summary>Adds the contacts to the group's members; saved with the group's next Update.</summary>
        public void AppendStaticContacts(Contacts.ContactList contacts)
        {
            foreach (IData c in contacts) if (!Rec.ContactIds.Contains(c.ID)) Rec.ContactIds.Add(c.ID);
        }

        public Contacts.ContactList GetContacts(SortCriteria[] sort) => ListOf<Contacts.ContactList>(Fw, "Contact", Rec.ContactIds, sort);

        public override string ToString() => GroupName ?? "";
    }

    public class GroupList : DataList
    {
        public Group this[int index] => (Group)Items[index];
    }

    public class GroupManager
    {
        private readonly ActFramework fw;
        internal GroupManager(ActFramework fw) { this.fw = fw; }

        public GroupFieldDescriptor[] GetGroupFieldDescriptors() => Entities.Entity.Descriptors(fw, "Group", d => new GroupFieldDescriptor(d));
        public GroupFieldDescriptor GetGroupFieldDescriptor(string name, bool ignoreCase) => Entities.Entity.Descriptor(fw, "Group", name, ignoreCase, d => new GroupFieldDescriptor(d));
        public GroupList GetGroups(SortCriteria[] sort) => Entities.Entity.ListOf<GroupList>(fw, "Group", (Guid[])null, sort);
        public GroupList GetGroupsByID(SortCriteria[] sort, params Guid[] ids) => Entities.Entity.ListOf<GroupList>(fw, "Group", ids, sort);
    }
}

namespace Act.Framework.Opportunities
{
    public static class ActOpportunity
    {
        public const string OpportunityDescription = "Opportunity Name";
        public const string OpportunityCompanyName = "Company";
        public const string ProductField = "Product";
        public const string OpportunityNumberField = "Number";
    }

    public enum OpportunityStatus { Pending = 0 }

    public class Opportunity : MutableEntity
    {
        internal Opportunity(ActFramework fw, Rec rec) : base(fw, "Opportunity", rec) { }

        private OpportunityFieldDescriptor Field(string name) => Fw.Opportunities.GetOpportunityFieldDescriptors().First(d => d.Name == name);

        public string Name { get => Get(ActOpportunity.OpportunityDescription); set => Set(ActOpportunity.OpportunityDescription, value); }
        public OpportunityStatus Status { get => (OpportunityStatus)((int?)Field("Status").Read(Rec) ?? 0); set => Field("Status").Write(Rec, (int)value); }
        public DateTime EstimatedCloseDate { get => (DateTime?)Field("Estimated Close Date").Read(Rec) ?? default(DateTime); set => Field("Estimated Close Date").Write(Rec, value); }

        /// <summary>The stage (of its process) the opportunity is in; null when none is set.</summary>
        public Stage Stage
        {
            get => Get("Stage") == null ? null : new Stage(Get("Stage"), Get("Process"));
            set { Set("Stage", value?.Name); Set("Process", value?.ProcessName); }
        }

        /// <summary>Links the first contacts and unlinks the second; saved with the next Update.</summary>
        public void UpdateContacts(Guid[] added, Guid[] removed)
        {
            Rec.ContactIds.AddRange(added.Where(id => !Rec.ContactIds.Contains(id)));
            Rec.ContactIds.RemoveAll(removed.Contains);
        }

        public override string ToString() => Name ?? "";
    }

    public class OpportunityList : DataList
    {
        public Opportunity this[int index] => (Opportunity)Items[index];
    }

    public class OpportunityManager
    {
        private readonly ActFramework fw;
        internal OpportunityManager(ActFramework fw) { this.fw = fw; }

        public OpportunityFieldDescriptor[] GetOpportunityFieldDescriptors() => Entities.Entity.Descriptors(fw, "Opportunity", d => new OpportunityFieldDescriptor(d));
        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(string name, bool ignoreCase) => Entities.Entity.Descriptor(fw, "Opportunity", name, ignoreCase, d => new OpportunityFieldDescriptor(d));
        public Opportunity CreateOpportunity() => new Opportunity(fw, new Rec());
        public OpportunityList GetOpportunities(SortCriteria[] sort) => Entities.Entity.ListOf<OpportunityList>(fw, "Opportunity", (Guid[])null, sort);
        public OpportunityList GetOpportunitiesByID(SortCriteria[] sort, params Guid[] ids) => Entities.Entity.ListOf<OpportunityList>(fw, "Opportunity", ids, sort);
        public OpportunityList GetOpportunityAsOpportunityList(Opportunity opportunity) { var list = new OpportunityList(); list.Items.Add(opportunity); return list; }
    }
}
