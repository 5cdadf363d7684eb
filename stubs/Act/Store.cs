// Stand-in for the Act! database: a JSON file at the path given to ActFramework.LogOn, with the
// attached files in a folder beside it ("<file>.files"). The file is read again when another
// process has written it, and written after every Update.
#pragma warning disable CS0649 // the records' fields are filled from the JSON file
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework.Database;
using Newtonsoft.Json;

namespace Act.Framework.Persistence
{
    /// <summary>A contact, company, group or opportunity: its field values by field name, and its links.</summary>
    internal sealed class Rec
    {
        public Guid Id = Guid.NewGuid();
        public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<Guid> ContactIds = new List<Guid>();
        public List<Guid> CompanyIds = new List<Guid>();
        public List<Guid> GroupIds = new List<Guid>();
        public List<Guid> OpportunityIds = new List<Guid>();
        public DateTime EditDate;
    }

    internal sealed class FieldDef
    {
        public string Name;
        public string DisplayName;
        public FieldDataType Type;
        public bool ReadOnly;
    }

    internal sealed class UserRec { public Guid Id = Guid.NewGuid(); public string Name; public string Password = ""; public Guid ContactId; public bool Active = true; }
    internal sealed class ActivityTypeRec { public string Name; public bool Active = true; public Activities.StandardActivityType? Standard; public List<string> Regarding = new List<string>(); }
    internal sealed class ProcessRec { public string Name; public bool Active = true; public List<string> Stages = new List<string>(); }
    internal sealed class ProductRec { public Guid Id = Guid.NewGuid(); public string Name; public decimal Cost; public decimal Price; public List<Guid> OpportunityIds = new List<Guid>(); public decimal Quantity; public decimal Total; public decimal Discount; }
    internal sealed class AttachmentRec { public string FileName; public string DisplayName; public int Mate; public bool Personal; }

    internal sealed class ActivityRec
    {
        public Guid Id = Guid.NewGuid();
        public string Type, Priority, Regarding, Details, Location;
        public DateTime Start, End, EditDate;
        public bool Timeless, Private, Alarmed, Cleared, Deleted;
        public int LeadMinutes;
        public Guid Organizer;
        public List<Guid> ContactIds = new List<Guid>(), CompanyIds = new List<Guid>(), GroupIds = new List<Guid>(), OpportunityIds = new List<Guid>();
        public AttachmentRec Attachment;
    }

    internal sealed class HistoryRec
    {
        public Guid Id = Guid.NewGuid();
        public int TypeId;
        public string Regarding, Details;
        public DateTime Start, End, EditDate;
        public bool Private, Timeless;
        public Guid ActivityId, RecordManager, CreatedBy;
        public List<Guid> ContactIds = new List<Guid>(), CompanyIds = new List<Guid>(), GroupIds = new List<Guid>(), OpportunityIds = new List<Guid>();
        public AttachmentRec Attachment;
    }

    /// <summary>The whole database as the JSON file holds it.</summary>
    internal sealed class Db
    {
        /// <summary>The database version this stand-in opens; a file naming another one is refused.</summary>
        public const string CurrentVersion = "1";

        public string Version = CurrentVersion;
        public List<UserRec> Users = new List<UserRec>();
        /// <summary>Fields beyond the standard ones, by record kind ("Contact", "Company", "Group", "Opportunity").</summary>
        public Dictionary<string, List<FieldDef>> Fields = new Dictionary<string, List<FieldDef>>(StringComparer.OrdinalIgnoreCase);
        public List<Rec> Contacts = new List<Rec>(), Companies = new List<Rec>(), Groups = new List<Rec>(), Opportunities = new List<Rec>();
        public List<ProcessRec> Processes = new List<ProcessRec>();
        public List<ProductRec> Products = new List<ProductRec>();
        public List<ProductRec> OpportunityProducts = new List<ProductRec>();
        public List<ActivityTypeRec> ActivityTypes = new List<ActivityTypeRec>();
        public List<string> Priorities = new List<string>();
        public List<ActivityRec> Activities = new List<ActivityRec>();
        public List<string> HistoryTypes = new List<string>();
        public List<HistoryRec> Histories = new List<HistoryRec>();

        [JsonIgnore] public string Path;
        [JsonIgnore] private DateTime stamp;

        public static Db Load(string path)
        {
            var db = JsonConvert.DeserializeObject<Db>(File.ReadAllText(path)) ?? new Db();
            db.Path = path;
            db.stamp = File.GetLastWriteTimeUtc(path);
            return db;
        }

        /// <summary>This database, or the file's newer content when another process wrote it.</summary>
        public Db Fresh() => File.GetLastWriteTimeUtc(Path) != stamp ? Load(Path) : this;

        public void Save()
        {
            File.WriteAllText(Path, JsonConvert.SerializeObject(this, Formatting.Indented));
            stamp = File.GetLastWriteTimeUtc(Path);
        }

        public string FilesFolder => Path + ".files";

        public List<Rec> Records(string kind) =>
            kind == "Contact" ? Contacts : kind == "Company" ? Companies : kind == "Group" ? Groups : Opportunities;

        /// <summary>Writes a copy of the record over the stored one with its id, or adds it, and saves.</summary>
        public void Put<T>(List<T> list, T rec, Func<T, Guid> id)
        {
            int i = list.FindIndex(r => id(r) == id(rec));
            if (i < 0) list.Add(Copy(rec)); else list[i] = Copy(rec);
            Save();
        }

        public static T Copy<T>(T o) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o));

        /// <summary>The standard fields of each record kind; the display name is the name but for the
        /// contact's full name ("Full Name", shown as "Contact") and company ("Organisation", shown as "Company").</summary>
        private static readonly Dictionary<string, (string, FieldDataType)[]> Standard = new Dictionary<string, (string, FieldDataType)[]>
        {
            ["Contact"] = new[] { ("Full Name", FieldDataType.Character), ("Organisation", FieldDataType.Character), ("E-mail", FieldDataType.Email),
                ("Title", FieldDataType.Character), ("Department", FieldDataType.Character), ("Phone", FieldDataType.Phone),
                ("Mobile Phone", FieldDataType.Phone), ("Home Phone", FieldDataType.Phone), ("Fax Phone", FieldDataType.Phone),
                ("Web Site", FieldDataType.URL), ("Address 1", FieldDataType.Character), ("City", FieldDataType.Character),
                ("State", FieldDataType.Character), ("ZIP Code", FieldDataType.Character), ("Country", FieldDataType.Character),
                ("Birth Date", FieldDataType.Date) },
            ["Company"] = new[] { ("Company", FieldDataType.Character) },
            ["Group"] = new[] { ("Group", FieldDataType.Character) },
            ["Opportunity"] = new[] { ("Opportunity Name", FieldDataType.Character), ("Company", FieldDataType.Character),
                ("Product", FieldDataType.Character), ("Number", FieldDataType.Number), ("Status", FieldDataType.Number),
                ("Process", FieldDataType.Character), ("Stage", FieldDataType.Character), ("Estimated Close Date", FieldDataType.Date) },
        };

        private static readonly Dictionary<string, string> Shown = new Dictionary<string, string> { ["Full Name"] = "Contact", ["Organisation"] = "Company" };

        public IEnumerable<FieldDef> FieldDefs(string kind) =>
            Standard[kind].Select(f => new FieldDef { Name = f.Item1, DisplayName = Shown.TryGetValue(f.Item1, out string shown) ? shown : f.Item1, Type = f.Item2 })
                .Concat(Fields.TryGetValue(kind, out var more) ? more.Select(f => { f.DisplayName = f.DisplayName ?? f.Name; return f; }) : Enumerable.Empty<FieldDef>());
    }
}
