// Stand-in for the lookups of the Act! SDK: a lookup keeps the records whose field values meet its
// criteria (equal, not equal, like; joined by and / or, with parentheses).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework.Database;
using Act.Framework.Persistence;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    /// <summary>How a criterion joins the next one; None (End) closes the chain.</summary>
    public enum LogicalOperator { None = 0, And = 1, Or = 2, End = None, AND = And, OR = Or }

    /// <summary>Like matches the whole text against the value, where '%' or '*' stand for any text.</summary>
    public enum OperatorEnum { EqualTo = 3, Like = 7, NotEqualTo = 14, Equal = EqualTo, EQ = EqualTo }

    public class CriteriaColumn
    {
        internal readonly DBFieldDescriptor Field;
        internal CriteriaColumn(DBFieldDescriptor field) { Field = field; }
    }

    public class Criteria
    {
        public Criteria(LogicalOperator logicalOperator, byte leftParentheses, byte rightParentheses, CriteriaColumn column, OperatorEnum op, object value)
        {
            LogicalOperator = logicalOperator;
            LeftParentheses = leftParentheses;
            RightParentheses = rightParentheses;
            Column = column;
            Operator = op;
            Value = value;
        }

        public LogicalOperator LogicalOperator { get; set; }
        public byte LeftParentheses { get; set; }
        public byte RightParentheses { get; set; }
        public CriteriaColumn Column { get; }
        public OperatorEnum Operator { get; }
        public object Value { get; }

        private static string Text(object o) => o is DateTime d ? d.ToString("o") : Convert.ToString(o, CultureInfo.InvariantCulture) ?? "";

        private bool Holds(Rec rec)
        {
            string have = Text(Column?.Field?.Read(rec)), want = Text(Value);
            if (Operator == OperatorEnum.Like)
                return Regex.IsMatch(have, "^" + Regex.Escape(want).Replace("%", ".*").Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            bool equal = string.Equals(have, want, StringComparison.OrdinalIgnoreCase);
            return Operator == OperatorEnum.NotEqualTo ? !equal : equal;
        }

        /// <summary>Whether the record meets the criteria: And binds before Or, parentheses group.</summary>
        internal static bool Match(Criteria[] criteria, Rec rec)
        {
            var tokens = new List<object>();
            for (int i = 0; i < criteria.Length; i++)
            {
                tokens.AddRange(Enumerable.Repeat<object>("(", criteria[i].LeftParentheses));
                tokens.Add(criteria[i]);
                tokens.AddRange(Enumerable.Repeat<object>(")", criteria[i].RightParentheses));
                if (i < criteria.Length - 1) tokens.Add(criteria[i].LogicalOperator == LogicalOperator.Or ? "|" : "&");
            }
            int at = 0;
            return tokens.Count == 0 || Any(tokens, ref at, rec);
        }

        private static bool Any(List<object> t, ref int at, Rec rec)
        {
            bool v = All(t, ref at, rec);
            while (at < t.Count && "|".Equals(t[at])) { at++; v |= All(t, ref at, rec); }
            return v;
        }

        private static bool All(List<object> t, ref int at, Rec rec)
        {
            bool v = One(t, ref at, rec);
            while (at < t.Count && "&".Equals(t[at])) { at++; v &= One(t, ref at, rec); }
            return v;
        }

        private static bool One(List<object> t, ref int at, Rec rec)
        {
            if (!"(".Equals(t[at])) return ((Criteria)t[at++]).Holds(rec);
            at++;
            bool v = Any(t, ref at, rec);
            if (at < t.Count && ")".Equals(t[at])) at++;
            return v;
        }
    }

    public abstract class Lookup
    {
        internal readonly ActFramework Fw;
        private readonly string kind;
        private readonly Criteria[] criteria;
        private readonly Func<Rec, bool> also;

        internal Lookup(ActFramework fw, string kind, Criteria[] criteria, Func<Rec, bool> also = null)
        {
            Fw = fw; this.kind = kind; this.criteria = criteria ?? new Criteria[0]; this.also = also ?? (r => true);
        }

        internal T Found<T>(SortCriteria[] sort) where T : DataList, new() =>
            Entities.Entity.ListOf<T>(Fw, kind, Fw.Data.Records(kind).Where(r => also(r) && Criteria.Match(criteria, r)), sort);
    }

    public class ContactLookup : Lookup
    {
        internal ContactLookup(ActFramework fw, Criteria[] c, Func<Rec, bool> also) : base(fw, "Contact", c, also) { }
        public Contacts.ContactList GetContacts(SortCriteria[] sort) => Found<Contacts.ContactList>(sort);
    }

    public class CompanyLookup : Lookup
    {
        internal CompanyLookup(ActFramework fw, Criteria[] c) : base(fw, "Company", c) { }
        public Companies.CompanyList GetCompanies(SortCriteria[] sort) => Found<Companies.CompanyList>(sort);
    }

    public class GroupLookup : Lookup
    {
        internal GroupLookup(ActFramework fw, Criteria[] c) : base(fw, "Group", c) { }
        public Groups.GroupList GetGroups(SortCriteria[] sort) => Found<Groups.GroupList>(sort);
    }

    public class OpportunityLookup : Lookup
    {
        internal OpportunityLookup(ActFramework fw, Criteria[] c) : base(fw, "Opportunity", c) { }
        public Opportunities.OpportunityList GetOpportunities(SortCriteria[] sort) => Found<Opportunities.OpportunityList>(sort);
    }

    public class LookupManager
    {
        private readonly ActFramework fw;
        internal LookupManager(ActFramework fw) { this.fw = fw; }

        public CriteriaColumn GetCriteriaColumn(DBFieldDescriptor field) => new CriteriaColumn(field);

        /// <summary>The contacts meeting the criteria. This stand-in keeps no private records, so the first
        /// flag has nothing to leave out; without the second, the users' own contact records are left out.</summary>
        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool includePrivate, bool includeUsers)
        {
            var userContacts = new HashSet<Guid>(fw.Data.Users.Select(u => u.ContactId));
            return new ContactLookup(fw, criteria, r => includeUsers || !userContacts.Contains(r.Id));
        }

        public CompanyLookup LookupCompaniesReplace(Criteria[] criteria) => new CompanyLookup(fw, criteria);
        public GroupLookup LookupGroupsReplace(Criteria[] criteria) => new GroupLookup(fw, criteria);
        public OpportunityLookup LookupOpportunitiesReplace(Criteria[] criteria) => new OpportunityLookup(fw, criteria);
    }
}
