// Stand-in for the histories and attached files of the Act! SDK: history types (the system ones
// and those the database adds), histories linked to records, files copied beside the database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Persistence;
using Act.Shared.Collections;

namespace Act.Framework.Histories
{
    public enum SystemHistoryType { Attachment = 101, EMAIL = 0x68, EmailSent = 105 }

    public class HistoryType
    {
        internal static readonly Dictionary<SystemHistoryType, string> SystemNames = new Dictionary<SystemHistoryType, string>
        {
            [SystemHistoryType.Attachment] = "Attachment",
            [SystemHistoryType.EMAIL] = "E-mail Auto-attached",
            [SystemHistoryType.EmailSent] = "E-mail Sent",
        };

        /// <summary>Ids of the database's own history types start here.</summary>
        internal const int FirstCustomId = 1000;

        public HistoryType(SystemHistoryType type) : this((int)type, SystemNames[type]) { }

        internal HistoryType(int id, string name) { HistoryTypeId = id; Name = name; }

        public int HistoryTypeId { get; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public class History
    {
        private readonly ActFramework fw;
        internal readonly HistoryRec Rec;
        internal History(ActFramework fw, HistoryRec rec) { this.fw = fw; Rec = rec; }

        public Guid ID => Rec.Id;
        public bool IsPrivate { get => Rec.Private; set => Rec.Private = value; }

        public void Update()
        {
            Rec.EditDate = DateTime.Now;
            Db db = fw.Data;
            db.Put(db.Histories, Rec, r => r.Id);
        }
    }

    public class HistoryManager
    {
        private readonly ActFramework fw;
        internal HistoryManager(ActFramework fw) { this.fw = fw; }

        /// <summary>The system history types, then the database's own.</summary>
        public HistoryType[] GetHistoryTypes() => GetHistoryTypes(true, true).ToArray();

        public IEnumerable<HistoryType> GetHistoryTypes(bool includeDatabaseTypes, bool includeSystemTypes) =>
            (includeSystemTypes ? HistoryType.SystemNames.Keys.Select(t => new HistoryType(t)) : Enumerable.Empty<HistoryType>())
            .Concat(includeDatabaseTypes ? fw.Data.HistoryTypes.Select((n, i) => new HistoryType(HistoryType.FirstCustomId + i, n)) : Enumerable.Empty<HistoryType>());

        public HistoryType GetHistoryType(string name) => GetHistoryTypes().FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>A new history of the type, linked to the records of the lists (any may be null); stored by its Update.</summary>
        public History CreateHistory(Contacts.ContactList contacts, Groups.GroupList groups, Companies.CompanyList companies, Opportunities.OpportunityList opportunities,
            Guid activityId, HistoryType type, bool isTimeless, DateTime start, DateTime end, string regarding, string details,
            SupplementalFiles.Attachment attachment, Guid recordManager, Guid createdBy)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            List<Guid> Ids(DataList list) => list?.Select(r => r.ID).ToList() ?? new List<Guid>();
            return new History(fw, new HistoryRec
            {
                TypeId = type.HistoryTypeId, ActivityId = activityId, Timeless = isTimeless, Start = start, End = end,
                Regarding = regarding, Details = details, Attachment = attachment?.Rec, RecordManager = recordManager, CreatedBy = createdBy,
                ContactIds = Ids(contacts), GroupIds = Ids(groups), CompanyIds = Ids(companies), OpportunityIds = Ids(opportunities),
            });
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    /// <summary>What the attached file belongs to.</summary>
    public enum AttachmentMate { Activity = 1, History = 2 }

    public class Attachment
    {
        internal readonly AttachmentRec Rec;
        internal Attachment(AttachmentRec rec) { Rec = rec; }

        /// <summary>The copy of the file kept beside the database.</summary>
        public string FileName => Rec.FileName;
        public string DisplayName => Rec.DisplayName;
        public bool Personal => Rec.Personal;
    }

    public class SupplementalFileManager
    {
        private readonly ActFramework fw;
        internal SupplementalFileManager(ActFramework fw) { this.fw = fw; }

        /// <summary>Copies the file into the database's files folder; a missing file throws.</summary>
        public Attachment CreateAttachment(AttachmentMate mate, string fileName, string displayName, bool personal)
        {
            string folder = Path.Combine(fw.Data.FilesFolder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, Path.GetFileName(fileName));
            File.Copy(fileName, copy);
            return new Attachment(new AttachmentRec { FileName = copy, DisplayName = displayName, Mate = (int)mate, Personal = personal });
        }
    }
}
