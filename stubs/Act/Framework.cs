// Stand-in for Act.Framework.ActFramework of the Act! SDK: signs on to a database (a JSON file, see
// Store.cs) and hands out the managers the add-in calls.
using System;
using System.IO;
using System.Linq;
using Act.Framework.Persistence;

namespace Act.Framework
{
    public class ActFramework : IDisposable
    {
        private Db db;

        public bool IsLoggedIn => db != null;

        /// <summary>Opens the database file. A missing file, an unknown or inactive user, a wrong password or
        /// a file of another database version is refused with an exception.</summary>
        public void LogOn(string database, string userName, string password)
        {
            if (database == null) throw new ArgumentNullException(nameof(database));
            if (!File.Exists(database)) throw new FileNotFoundException("No database at " + database, database);
            Db opened = Db.Load(database);
            if (opened.Version != Db.CurrentVersion) throw new ActVersionMismatchException(new DatabaseInfo { Version = opened.Version }, Db.CurrentVersion);
            UserRec user = opened.Users.FirstOrDefault(u => u.Active && string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
            if (user == null) throw new UnauthorizedAccessException("Unknown user: " + userName);
            if (user.Password != (password ?? "")) throw new UnauthorizedAccessException("Wrong password for " + userName);
            db = opened;
            CurrentUserId = user.Id;
        }

        public void LogOff() => db = null;

        public void Dispose() => LogOff();

        internal Guid CurrentUserId;

        /// <summary>The signed-on database, read again when another process has written the file.</summary>
        internal Db Data => db == null ? throw new InvalidOperationException("Not logged on to an Act! database.") : (db = db.Fresh());

        public Users.User CurrentUser => Users.Users.FirstOrDefault(u => u.ID == CurrentUserId);
        public Users.UserManager Users => new Users.UserManager(this);
        public Contacts.ContactManager Contacts => new Contacts.ContactManager(this);
        public Companies.CompanyManager Companies => new Companies.CompanyManager(this);
        public Groups.GroupManager Groups => new Groups.GroupManager(this);
        public Opportunities.OpportunityManager Opportunities => new Opportunities.OpportunityManager(this);
        public Opportunities.StageManager StageManager => new Opportunities.StageManager(this);
        public Opportunities.ProductManager Products => new Opportunities.ProductManager(this);
        public Activities.ActivityManager Activities => new Activities.ActivityManager(this);
        public CalendarDelegates.CalendarDelegateManager CalendarDelegates => new CalendarDelegates.CalendarDelegateManager(this);
        public Histories.HistoryManager Histories => new Histories.HistoryManager(this);
        public SupplementalFiles.SupplementalFileManager SupplementalFileManager => new SupplementalFiles.SupplementalFileManager(this);
        public Lookups.LookupManager Lookups => new Lookups.LookupManager(this);
    }

    public class DatabaseInfo
    {
        public string Version { get; internal set; }
    }

    /// <summary>The database file is of another version than this framework opens.</summary>
    public class ActVersionMismatchException : Exception
    {
        public ActVersionMismatchException(DatabaseInfo database, string requiredVersion)
            : base("Database version " + database.Version + ", required " + requiredVersion)
        {
            Database = database;
            RequiredVersion = requiredVersion;
        }

        public DatabaseInfo Database { get; }
        public string RequiredVersion { get; }
    }

    /// <summary>More users are signed on than the database allows; this stand-in keeps no count, so it never raises it.</summary>
    public class LockedDatabaseException : Exception { }

    /// <summary>More users are set up than the licence allows; this stand-in keeps no licence, so it never raises it.</summary>
    public class CumulativeUserCountException : Exception { }

    /// <summary>A filter on a related list; the callers pass none.</summary>
    public interface IFilterCriteria { }

    public enum RecordType { Contact, Company, Group, Opportunity, Organisation = Company }
}

namespace Act.Framework.ComponentModel
{
    /// <summary>A record in a list (contact, company, group, opportunity).</summary>
    public interface IData
    {
        Guid ID { get; }
    }
}
