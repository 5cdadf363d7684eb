/*
 * Gives the program one shared gateway to the Act database. A lazily created singleton sits on top
 * of one static ActFramework, and every method reaches it through GetFramework. The methods log
 * the user in and off and read lookup lists such as activity types, regarding picklists,
 * priorities and active users. They also turn selected grid records into typed entity lists with
 * display columns, and save contacts, optionally finding or creating a company by name and linking
 * it. The framework and the singleton each sit behind their own lock, and no code path here holds
 * both locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Lookups;

using BrataVik.Shared;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Entities;
using Act.Framework.PickLists;
using Act.Framework.MutableEntities;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Guards creation of the singleton instance in GetInstance.
        /// </summary>
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Guards creation of the shared ActFramework in GetFramework, separately from the instance
        /// lock.
        /// </summary>
        private static readonly object frameworkLock = new object();

        private static ActProcessor instance = null;
        private static ActFramework actFramework = null;
        private static Logger logger = null;
        /// <summary>
        /// Assigned once, in the same locked block that creates the singleton, using the attachment
        /// system history type.
        /// </summary>
        private static Act.Framework.Histories.HistoryType sentEmailHistoryType = null;

        /// <summary>
        /// True only while LogIn is running; LogIn clears it in its finally block, whether or not
        /// it succeeds.
        /// </summary>
        private bool isLoggingIn;

        public bool IsLoggedIn
        {
            get
            {
                // GetFramework creates the framework on demand, so the first read of this property
                // constructs it.
                var frame = GetFramework();
                if (frame == null) { return false; }
                return frame.IsLoggedIn;
            }
        }

        /// <summary>
        /// Creates one ActFramework on first use and returns that same object to every later
        /// caller; the lock stops two threads from each constructing one.
        /// </summary>
        private static ActFramework GetFramework()
        {
            lock (frameworkLock)
            {
                if (actFramework == null)
                {
                    actFramework = new ActFramework();
                }
                return actFramework;
            }
        }

        /// <summary>
        /// Singleton Get for This Process
        /// </summary>
        public static ActProcessor GetInstance
        {
            // Checks and creates under the lock, so concurrent first calls still end up with one
            // instance and one history type.
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ActProcessor();
                        sentEmailHistoryType = new Act.Framework.Histories.HistoryType(Act.Framework.Histories.SystemHistoryType.Attachment);
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Builds the names of active activity types in the order the framework returns them;
        /// inactive types are left out.
        /// </summary>
        public List<string> GetActivityTypes()
        {
            var alist = new List<string>();
            foreach (ActivityType at in GetFramework().Activities.GetActivityTypes())
            {
                if (at.IsActive)
                {
                    alist.Add(at.Name);
                }
            }
            return alist;
        }

        /// <summary>
        /// Looks up the activity type by name, then reads that type's regarding picklist; items
        /// whose Value is null are skipped, and the rest are added as their ToString text.
        /// </summary>
        public List<string> GetActRegardingTypes(string type)
        {
            var tlist = new List<string>();

            var ActType = GetFramework().Activities.GetActivityType(type);
            var lst = GetFramework().Activities.GetRegardingPicklist(ActType);

            foreach (PickListItem pli in lst.Items)
            {
                if (pli.Value != null)
                {
                    tlist.Add(pli.Value.ToString());
                }
            }

            return tlist;
        }

        public string GetCurrentUserContactName()
        {
            // Returns the display text of the contact record linked to the signed-in user.
            return GetFramework().CurrentUser.Contact.ToString();
        }

        public List<string> GetActUserContacts()
        {
            var ulist = new List<string>();

            // Only active users are listed, each as its linked contact's text.
            foreach (User u in GetFramework().Users.ActiveUsers)
            {
                ulist.Add(u.Contact.ToString());
            }
            return ulist;
        }
        /// <summary>
        /// Swallows every exception, so a failed log off never reaches the caller.
        /// </summary>
        public void LogOff()
        {
            try
            {
                GetFramework().LogOff();
            }
            catch { }
        }

        public List<string> GetPriorityTypes()
        {
            var plist = new List<string>();

            // Names come back in the order the framework returns the priorities.
            var list = GetFramework().Activities.GetActivityPriorities(true);

            foreach (ActivityPriority ap in list)
            {
                plist.Add(ap.Name);
            }
            return plist;
        }

        /// <summary>
        /// Reads the same priority list as GetPriorityTypes but keeps the ActivityPriority objects
        /// instead of their names.
        /// </summary>
        public List<ActivityPriority> GetActivityPriorityTypes()
        {
            var plist = new List<ActivityPriority>();

            var list = GetFramework().Activities.GetActivityPriorities(true);

            foreach (ActivityPriority ap in list)
            {
                plist.Add(ap);
            }
            return plist;
        }

        public bool IsLoggingIn
        {
            get { return isLoggingIn; }
            // Private setter, so only this class, in LogIn, can change the flag.
            private set { isLoggingIn = value; }
        }

        /// <summary>
        /// Wraps the primary email descriptor with its display name, so a caller can show the label
        /// and later pass the object back to UpdateContactField.
        /// </summary>
        public ActFieldObject GetEmailField()
        {
            var fd = GetFramework().Contacts.GetContactFieldDescriptor(ActContact.PrimaryEmailAddressField, true);

            return new ActFieldObject(fd, fd.DisplayName);
        }

        public ActFieldObject GetContactNameField()
        {
            var fd = GetFramework().Contacts.GetContactFieldDescriptor(ActContact.FullNameField, true);

            return new ActFieldObject(fd, fd.DisplayName);
        }



        /// <summary>
        /// Turns the framework's known log-on failures into plain Exceptions carrying readable
        /// messages, and logs each one before rethrowing.
        /// </summary>
        public void LogIn(string DB, string Username, string Password)
        {
            try
            {
                this.IsLoggingIn = true;
                logger.Log("Using Database: " + DB);
                // For example, with DB null the log reads "Using Database: ", and if LogOn then
                // throws an exception not caught below, the caller sees "No database selected".
                GetFramework().LogOn(DB, Username, Password);
                logger.Log("LogIn Success");
            }
            catch (LockedDatabaseException)
            {
                string msg = "Signing into this database has exceeded the maximum number of allowed users.";
                logger.Log(msg, LogLevel.EXCEPTION);
                throw new Exception(msg);
            }
            catch (ActVersionMismatchException x)
            {
                string msg = "The Database to which you are attempting to login is older " +
                             "than this version of BrataVik, or Act is not installed properly.";
                // Logs the database version and the required version separately before the full
                // exception text.
                logger.Log("Database: " + x.Database.Version);
                logger.Log("Required Version: " + x.RequiredVersion);
                logger.Log(x.ToString(), LogLevel.EXCEPTION);
                throw new Exception(msg);
            }
            catch (CumulativeUserCountException)
            {
                string x = "The current user count on this database is already " +
                           "exceeding the license level for Act.";
                logger.Log(x, LogLevel.EXCEPTION);
                throw new Exception(x);
            }
            catch (Exception e)
            {
                // Catch-all for any other failure; a null DB name is reported as no selection, and
                // any other failure carries the original exception text.
                string x = "";
                if (DB == null)
                {
                    x = "No database selected";
                    logger.Log(x, LogLevel.EXCEPTION);
                    throw new Exception(x);
                }
                else
                {
                    x = "Could not connect to Act database.\n\nError:" + e.ToString();
                    logger.Log(x, LogLevel.EXCEPTION);
                    throw new Exception(x);
                }
            }
            finally
            {
                this.IsLoggingIn = false;
            }

        }

        /// <summary>
        /// Gathers the IDs of the selected records, refetches them as a typed Act list with no sort
        /// criteria, and adds the columns a grid shows. Each item is cast to Entity, so a
        /// non-Entity item throws InvalidCastException. It returns null for a null input or any
        /// entity type not handled here.
        /// </summary>
        public Object GetEntityListFromObjectList(List<Object> selectedRecords, EntityType type)
        {
            var idlist = new List<Guid>();
            if (selectedRecords != null)
            {
                foreach (Entity record in selectedRecords)
                {
                    idlist.Add(record.ID);
                }
                if (type == EntityType.Contacts)
                {
                    // The "as" cast yields null if the result is not a ContactList, and the column
                    // step is then skipped.
                    var list = GetFramework().Contacts.GetContactsByID(new SortCriteria[0], idlist.ToArray()) as ContactList;
                    if(list != null)
                    {
                        // Adds three display columns: full name, account name and primary email.
                        list.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor(ActContact.FullNameField, true));
                        list.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor(ActContact.AccountName, true));
                        list.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor(ActContact.PrimaryEmailAddressField, true));
                    }
                    return list;
                }
                else if (type == EntityType.Companies)
                {
                    var list = GetFramework().Companies.GetCompaniesByID(new SortCriteria[0], idlist.ToArray()) as CompanyList;
                    if (list != null)
                    {
                        // Companies get one column, the company name.
                        list.FieldDescriptors.Add(GetFramework().Companies.GetCompanyFieldDescriptor(ActCompany.CompanyNameField, true));
                    }
                    return list;
                }
                else if (type == EntityType.Groups)
                {
                    var list = GetFramework().Groups.GetGroupsByID(new SortCriteria[0], idlist.ToArray()) as GroupList;
                    if (list != null)
                    {
                        list.FieldDescriptors.Add(GetFramework().Groups.GetGroupFieldDescriptor(ActGroup.GroupNameField, true));
                    }
                    return list;
                }
                else if (type == EntityType.Opportunities)
                {
                    var list = GetFramework().Opportunities.GetOpportunitiesByID(new SortCriteria[0], idlist.ToArray()) as OpportunityList;
                    if (list != null)
                    {
                        // Opportunities get four columns: product, company name, number and
                        // description.
                        list.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ActOpportunity.ProductField, true));
                        list.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ActOpportunity.OpportunityCompanyName, true));
                        list.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ActOpportunity.OpportunityNumberField, true));
                        list.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ActOpportunity.OpportunityDescription, true));
                    }
                    return list;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        public string GetContactEmailAddress(object recipient)
        {
            // Reads the primary email of the recipient cast as a Contact.
            Contact c = recipient as Contact;
            return c.PrimaryEmailAddress;
        }

        /// <summary>
        /// Returns the entity's ID, or Guid.Empty when the item is not an Entity; for example, a
        /// string row item yields Guid.Empty.
        /// </summary>
        public Guid GetRecordID(object dataBoundItem)
        {
            try
            {
                Entity entity = dataBoundItem as Entity;
                if (entity != null) { return entity.ID; }
            }
            catch { }
            return Guid.Empty;
        }


        /// <summary>
        /// Saves the contact first. When asked, it then looks up a company whose name equals the
        /// contact's company text, creates one if there is none, links the contact to it and saves
        /// the contact again.
        /// </summary>
        public void UpdateContactFields(Object contact, bool createAndLinkCompany)
        {
            Contact c = (Contact)contact;
            Company company = null;

            c.Update();
            logger.Log("Contact updated");

            if (!createAndLinkCompany) { return; }
            // A null or empty company name ends the method after the first save, and nothing is
            // linked.
            if (String.IsNullOrEmpty(c.Company)) { return; }

            var cList = new List<Criteria>();
            CompanyList list = null;

            CriteriaColumn ccrit = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Companies.GetCompanyFieldDescriptor(ActCompany.CompanyNameField, true));
            // Builds a single criterion: company name equal to the contact's company text.
            cList.Add(new Criteria(LogicalOperator.End, 0, 0, ccrit, OperatorEnum.EqualTo, c.Company));

            // If several companies share the name, the first one returned is used.
            list = GetFramework().Lookups.LookupCompaniesReplace(cList.ToArray()).GetCompanies(new SortCriteria[0]) as CompanyList;
            if (list != null && list.Count > 0)
            {
                company = list[0] as Company;
            }
            if (company == null)
            {
                company = GetFramework().Companies.CreateCompany();
                company.Name = c.Company;
                // The new company is saved before the contact is linked to it.
                company.Update();
            }
            c.LinkToCompany(company);
            // The second update saves the link made just above.
            c.Update();
        }


        public void UpdateContactField(Object contact, object fd, string sValue)
        {
            var c = contact as Contact;
            if (fd == null) { return; }
            // fd must be an ActFieldObject that wraps a ContactFieldDescriptor, such as the one
            // returned by GetEmailField; a null fd makes the call do nothing.
            var fdesc = (ContactFieldDescriptor)(((ActFieldObject)fd).FieldDescriptor);

            SetFieldValue(sValue, fdesc, c);
        }

    }

}
