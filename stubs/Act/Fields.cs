// Stand-in for the field descriptors of the Act! SDK: each reads and writes one field of a record
// (a System.ComponentModel.PropertyDescriptor over the record's stored value).
using System;
using System.ComponentModel;
using System.Globalization;
using Act.Framework.Entities;
using Act.Framework.Persistence;

namespace Act.Framework.Database
{
    /// <summary>
    /// Field types. ACTFieldType gives a field's kind (Character to List); DataType gives how it is
    /// stored (AnsiChar for e-mail addresses, WideString for other text) and FieldType the shorter set
    /// (String for all text). Some callers name one kind twice: those names are aliases.
    /// </summary>
    public enum FieldDataType
    {
        Character = 0, InitialCaps, Lowercase, Uppercase, Memo, Phone, Email, URL,
        Date, DateTime, Time, AnnualEvent, Currency, Decimal, Number, YesNo, List,
        AnsiChar, String, WideChar, WideString, AnsiLongString, WideLongString, FuzzyDate,
        Enum, EnumMRU, EnumMRUWithButtons, EnumMRUWithFilters, EnumMRUWithFiltersAndButtons, PartialDate, DateAndTimeMRU, Text16,
        Text = Character, UnicodeString = Email, DateAndTime = DateTime, TimeOnly = Time,
        Double = Decimal, Int = Number, Integer = Number, Integer32 = Number, Logical = YesNo, Boolean = YesNo
    }

    public abstract class DBFieldDescriptor : PropertyDescriptor
    {
        internal readonly FieldDef Def;

        internal DBFieldDescriptor(FieldDef def) : base(def.Name, null) { Def = def; }

        public override string DisplayName => Def.DisplayName;
        public override bool IsReadOnly => Def.ReadOnly;
        public FieldDataType ACTFieldType => Def.Type;
        public FieldDataType DataType => Def.Type == FieldDataType.Email ? FieldDataType.AnsiChar : Def.Type == FieldDataType.Memo || !IsText ? Def.Type : FieldDataType.WideString;
        public FieldDataType FieldType => Def.Type == FieldDataType.List || !IsText ? Def.Type : FieldDataType.String;

        private bool IsText => Def.Type <= FieldDataType.URL || Def.Type == FieldDataType.List;
        private bool IsDate => Def.Type >= FieldDataType.Date && Def.Type <= FieldDataType.AnnualEvent;

        public override Type ComponentType => typeof(Entity);
        public override Type PropertyType =>
            IsDate ? typeof(DateTime) : Def.Type == FieldDataType.Currency || Def.Type == FieldDataType.Decimal ? typeof(decimal)
            : Def.Type == FieldDataType.Number ? typeof(int) : Def.Type == FieldDataType.YesNo ? typeof(bool) : typeof(string);

        public override object GetValue(object component) => Read(((Entity)component).Rec);

        public override void SetValue(object component, object value)
        {
            if (IsReadOnly) throw new InvalidOperationException(DisplayName + " is read-only.");
            Write(((Entity)component).Rec, value);
        }

        /// <summary>The stored text as a value of the field's type; null when the field is empty.</summary>
        internal object Read(Rec rec)
        {
            if (!rec.Fields.TryGetValue(Name, out string text) || string.IsNullOrEmpty(text)) return null;
            if (PropertyType == typeof(string)) return text;
            return Convert.ChangeType(IsDate ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : (object)text, PropertyType, CultureInfo.InvariantCulture);
        }

        /// <summary>Stores the value as text: null clears the field, a value not of the field's type throws.</summary>
        internal void Write(Rec rec, object value)
        {
            if (value == null) { rec.Fields.Remove(Name); return; }
            object typed = value is string s && PropertyType != typeof(string) ? Convert.ChangeType(s, PropertyType, CultureInfo.CurrentCulture) : Convert.ChangeType(value, PropertyType, CultureInfo.InvariantCulture);
            rec.Fields[Name] = typed is DateTime d ? d.ToString("o") : Convert.ToString(typed, CultureInfo.InvariantCulture);
        }

        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
        public override string ToString() => DisplayName;
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntityFieldDescriptor : Database.DBFieldDescriptor
    {
        internal MutableEntityFieldDescriptor(FieldDef def) : base(def) { }
    }
}

namespace Act.Framework.Contacts
{
    public sealed class ContactFieldDescriptor : MutableEntities.MutableEntityFieldDescriptor { internal ContactFieldDescriptor(FieldDef def) : base(def) { } }
}

namespace Act.Framework.Companies
{
    public sealed class CompanyFieldDescriptor : MutableEntities.MutableEntityFieldDescriptor { internal CompanyFieldDescriptor(FieldDef def) : base(def) { } }
}

namespace Act.Framework.Groups
{
    public sealed class GroupFieldDescriptor : MutableEntities.MutableEntityFieldDescriptor { internal GroupFieldDescriptor(FieldDef def) : base(def) { } }
}

namespace Act.Framework.Opportunities
{
    public sealed class OpportunityFieldDescriptor : MutableEntities.MutableEntityFieldDescriptor { internal OpportunityFieldDescriptor(FieldDef def) : base(def) { } }
}
