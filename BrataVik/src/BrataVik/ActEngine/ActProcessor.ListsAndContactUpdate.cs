/*
 * Builds sorted opportunity and group lists for display and updates one contact's fields and links
 * from caller-supplied data, all through the framework object returned by GetFramework. The two
 * list methods follow the same path: with a filter string they run the lookup that BuildLookup
 * produces for the record type, otherwise they fetch every record, then attach either a default
 * set of columns or the columns named by the caller. UpdateContact loads a contact by ID, hands
 * company, group and opportunity objects to LinkRecords, then writes each mapped field through
 * ApplyFieldValue. Errors in the list methods and in LinkRecords are logged and swallowed rather
 * than rethrown.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Activities;
using Act.Shared.Collections;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Returns the opportunity list typed as object, so callers must cast it back; a null
        /// result means either no list came back or an exception was logged.
        /// </summary>
        public object GetOpportunityList(string initialFilter, List<string> fieldsList)
        {
            try
            {
                // Filled in only by BuildLookup; nothing later in this method reads it.
                List<Criteria> initializedFilters = new List<Criteria>();
                Act.Framework.Opportunities.OpportunityList opportunityList = null;

                // An empty or null filter falls through to the unfiltered fetch below, so both
                // branches end with a list sorted ascending on the same field descriptor.
                if (!string.IsNullOrEmpty(initialFilter))
                {
                    // The cast assumes BuildLookup returns an OpportunityLookup for
                    // RecordType.Opportunity; any other type throws InvalidCastException, which
                    // the catch below turns into a null result.
                    OpportunityLookup opportunityLookup = (OpportunityLookup)BuildLookup(initialFilter, initializedFilters, RecordType.Opportunity);

                    MutableEntityFieldDescriptor descriptor = GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(1922), true);
                    opportunityList = opportunityLookup.GetOpportunities(new SortCriteria[] { new SortCriteria(descriptor, 
                        ListSortDirection.Ascending) });
                }
                else
                {
                    //this is for the normal no filter case
                    MutableEntityFieldDescriptor descriptor = GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(1922), true);
                    opportunityList = GetFramework().Opportunities.GetOpportunities(new SortCriteria[] { new SortCriteria(descriptor,
                        ListSortDirection.Ascending) });
                }

                if (opportunityList != null)
                {
                    // No requested fields, either null or empty, means four fixed default columns
                    // are attached, the first being the same field the list is sorted on.
                    if (fieldsList == null || fieldsList.Count == 0)
                    {
                        opportunityList.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(1922), true));
                        opportunityList.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(1966), true));
                        opportunityList.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(2018), true));
                        opportunityList.FieldDescriptors.Add(GetFramework().Opportunities.GetMutableEntityFieldDescriptor(ResourceHost.StringLookup.GetString(2090), true));
                    }
                    else
                    {
                        //populate the fields of the opportunityList by iterating through
                        //the field list, and adding it to the list one by one
                        foreach (string fieldName in fieldsList)
                        {
                            // Each name is resolved on its own, so the columns appear in the
                            // caller's order, and a repeated name is added again.
                            opportunityList.FieldDescriptors.Add(FindOpportunityFieldDescriptor(fieldName));
                        }
                    }

                    return opportunityList;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Logs only the message, not the stack trace, and falls through to the null
                // return.
                logger.Log(ResourceHost.StringLookup.GetString(3672) + ex.Message, LogLevel.CriticalError);
            }
            return null;
        }

        /// <summary>
        /// Groups are fetched with no sort criteria, and OfType drops any item that is not a Group.
        /// Unlike the list methods there is no try block here, so framework errors reach the
        /// caller.
        /// </summary>
        public List<string> GetAllGroupNames()
        {
            return GetFramework().Groups.GetGroups(null).OfType<Group>().Select(s => s.GroupName).ToList();
        }

        /// <summary>
        /// Mirrors GetOpportunityList for groups: the same filter-or-fetch-all branching, a single
        /// default column, and null on failure.
        /// </summary>
        public object GetGroupList(string initialFilter, List<string> fieldsList)
        {
            try
            {
                List<Criteria> initializedFilters = new List<Criteria>();
                Act.Framework.Groups.GroupList groupList = null;

                if (!string.IsNullOrEmpty(initialFilter))
                {
                    // The cast expects BuildLookup to return a GroupLookup for RecordType.Group;
                    // if it does not, the exception is logged and null is returned.
                    GroupLookup gl = (GroupLookup)BuildLookup(initialFilter, initializedFilters, RecordType.Group);

                    groupList = gl.GetGroups(new SortCriteria[] { new SortCriteria(GetFramework().Groups.GetGroupFieldDescriptor(ResourceHost.StringLookup.GetString(1890), true),
                        ListSortDirection.Ascending) });
                }
                else
                {
                    groupList = GetFramework().Groups.GetGroups(new SortCriteria[] { new SortCriteria(GetFramework().Groups.GetGroupFieldDescriptor(ResourceHost.StringLookup.GetString(1890), true), 
                        ListSortDirection.Ascending) });
                }

                if (groupList != null)
                {
                    // Without requested fields only the sort field is shown as a column.
                    if (fieldsList == null || fieldsList.Count == 0)
                    {
                        groupList.FieldDescriptors.Add(GetFramework().Groups.GetGroupFieldDescriptor(ResourceHost.StringLookup.GetString(1890), true));
                    }
                    else
                    {
                        //populate the fields of the groupList by iterating through
                        //the field list, and adding it to the list one by one
                        foreach (string fieldName in fieldsList)
                        {
                            // Names are resolved one at a time, so the columns keep the caller's
                            // order and duplicates are not removed.
                            groupList.FieldDescriptors.Add(FindGroupFieldDescriptor(fieldName));
                        }
                    }

                    return groupList;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                logger.Log(ResourceHost.StringLookup.GetString(3672) + ex.Message, LogLevel.CriticalError);
            }
            return null;
        }

        /// <summary>
        /// Update values for a contact with values entered by the user, and link it to the given company, groups and opportunities.
        /// </summary>
        /// <param name="lstConID">Contact IDs; the first contact found is updated</param>
        public Guid UpdateContact(HashSet<Guid> lstConID, ContactFieldMap contactMap, ContactFieldObject contactData, UpdateType updateType, 
            List<object> Company, List<object> GroupList, List<object> OppList)
        {
            // An empty SortCriteria array asks for no ordering, and a HashSet carries none either,
            // so when several IDs are given, which contact is updated depends on the order the
            // returned list happens to have.
            Act.Framework.Contacts.ContactList conList = GetFramework().Contacts.GetContactsByID(new SortCriteria[0],
                lstConID.ToArray());

            // Returns Guid.Empty, not an exception, when no ID matches, so callers must test for
            // Guid.Empty.
            if (conList == null || conList.Count == 0)
            {
                logger.Log(ResourceHost.StringLookup.GetString(3726));
                return Guid.Empty;
            }
            Act.Framework.Contacts.Contact con = conList[0];

            logger.Log(ResourceHost.StringLookup.GetString(3780) + con.ToString());
            // Links are made before any field is written. LinkRecords logs and swallows its own
            // exceptions, so a failed link does not stop the field updates below.
            LinkRecords(con, Company, RecordType.Company);
            LinkRecords(con, GroupList, RecordType.Group);
            LinkRecords(con, OppList, RecordType.Opportunity);

            //update the db with the specified information
            contactMap.FullName = GetFramework().Contacts.GetContactFieldDescriptor(ResourceHost.StringLookup.GetString(56), true).DisplayName;

            contactMap.Company = GetFramework().Contacts.GetContactFieldDescriptor(ResourceHost.StringLookup.GetString(1804), true).DisplayName;

            // Each call resolves the map's field name to a descriptor and passes the value, the
            // contact and updateType to ApplyFieldValue, which decides how the value is applied.
            ApplyFieldValue(contactData.FullName, FindContactFieldDescriptor(contactMap.FullName), con, updateType);
            // The birthday is passed as a short date string, so its format follows the current
            // culture.
            ApplyFieldValue(contactData.Birthday.ToShortDateString(), FindContactFieldDescriptor(contactMap.Birthday), con, updateType);
            ApplyFieldValue(contactData.BusAddress, FindContactFieldDescriptor(contactMap.BusAddress), con, updateType);
            ApplyFieldValue(contactData.BusCity, FindContactFieldDescriptor(contactMap.BusCity), con, updateType);
            ApplyFieldValue(contactData.BusCountry, FindContactFieldDescriptor(contactMap.BusCountry), con, updateType);
            ApplyFieldValue(contactData.BusPostalCode, FindContactFieldDescriptor(contactMap.BusPostalCode), con, updateType);
            ApplyFieldValue(contactData.BusProvince, FindContactFieldDescriptor(contactMap.BusProvince), con, updateType);
            ApplyFieldValue(contactData.Company, FindContactFieldDescriptor(contactMap.Company), con, updateType);
            ApplyFieldValue(contactData.Department, FindContactFieldDescriptor(contactMap.Department), con, updateType);
            ApplyFieldValue(contactData.Email1, FindContactFieldDescriptor(contactMap.Email1), con, updateType);
            ApplyFieldValue(contactData.Email2, FindContactFieldDescriptor(contactMap.Email2), con, updateType);
            ApplyFieldValue(contactData.Email3, FindContactFieldDescriptor(contactMap.Email3), con, updateType);
            ApplyFieldValue(contactData.FaxPhone, FindContactFieldDescriptor(contactMap.FaxPhone), con, updateType);
            ApplyFieldValue(contactData.HomeAddress, FindContactFieldDescriptor(contactMap.HomeAddress), con, updateType);
            ApplyFieldValue(contactData.HomeCity, FindContactFieldDescriptor(contactMap.HomeCity), con, updateType);
            ApplyFieldValue(contactData.HomeCountry, FindContactFieldDescriptor(contactMap.HomeCountry), con, updateType);
            ApplyFieldValue(contactData.HomePhone, FindContactFieldDescriptor(contactMap.HomePhone), con, updateType);
            ApplyFieldValue(contactData.HomePostalCode, FindContactFieldDescriptor(contactMap.HomePostalCode), con, updateType);
            ApplyFieldValue(contactData.HomeProvince, FindContactFieldDescriptor(contactMap.HomeProvince), con, updateType);
            ApplyFieldValue(contactData.IMAddress, FindContactFieldDescriptor(contactMap.IMAddress), con, updateType);
            ApplyFieldValue(contactData.MailingAddress, FindContactFieldDescriptor(contactMap.MailingAddress), con, updateType);
            ApplyFieldValue(contactData.MailingCity, FindContactFieldDescriptor(contactMap.MailingCity), con, updateType);
            ApplyFieldValue(contactData.MailingCountry, FindContactFieldDescriptor(contactMap.MailingCountry), con, updateType);
            ApplyFieldValue(contactData.MailingPostalCode, FindContactFieldDescriptor(contactMap.MailingPostalCode), con, updateType);
            ApplyFieldValue(contactData.MailingProvince, FindContactFieldDescriptor(contactMap.MailingProvince), con, updateType);
            ApplyFieldValue(contactData.MobilePhone, FindContactFieldDescriptor(contactMap.MobilePhone), con, updateType);
            ApplyFieldValue(contactData.OtherAddress, FindContactFieldDescriptor(contactMap.OtherAddress), con, updateType);
            ApplyFieldValue(contactData.OtherCity, FindContactFieldDescriptor(contactMap.OtherCity), con, updateType);
            ApplyFieldValue(contactData.OtherCountry, FindContactFieldDescriptor(contactMap.OtherCountry), con, updateType);
            ApplyFieldValue(contactData.OtherPhone, FindContactFieldDescriptor(contactMap.OtherPhone), con, updateType);
            ApplyFieldValue(contactData.OtherPostalCode, FindContactFieldDescriptor(contactMap.OtherPostalCode), con, updateType);
            ApplyFieldValue(contactData.OtherProvince, FindContactFieldDescriptor(contactMap.OtherProvince), con, updateType);
            ApplyFieldValue(contactData.PrimaryPhone, FindContactFieldDescriptor(contactMap.PrimaryPhone), con, updateType);
            ApplyFieldValue(contactData.Website, FindContactFieldDescriptor(contactMap.Website), con, updateType);
            ApplyFieldValue(contactData.Department, FindContactFieldDescriptor(contactMap.Department), con, updateType);
            ApplyFieldValue(contactData.JobTitle, FindContactFieldDescriptor(contactMap.JobTitle), con, updateType);

            // The ID of the contact actually updated is returned, which may be any one of the IDs
            // passed in.
            return con.ID;
        }

        /// <summary>
        /// Takes records as object and casts it to List&lt;object&gt; in each branch; any other
        /// collection type throws inside the try and is only logged.
        /// </summary>
        private void LinkRecords(Contact c, object records, RecordType recordType)
        {
            // A null list means nothing to link for that record type.
            if (records == null) return;
            try
            {            
                if (recordType == RecordType.Company)
                {
                    // Only the first element is used as the company. An empty list throws when it
                    // is indexed, and that exception is caught and logged below.
                    List<object> cadObj = (List<object>)records;
                    LinkContactToCompany(c, (Company)cadObj[0]);
                    // After linking, the contact itself is saved, not the company.
                    UpdateEntity(c);
                }
                else if (recordType == RecordType.Group)
                {
                    List<object> grpObj = (List<object>)records;

                    // The foreach casts each element to Group, so a non-Group element throws and
                    // stops the loop. Groups handled before it remain updated, because each one is
                    // saved inside the loop.
                    foreach (Group g in grpObj)
                    {
                        // The contact is wrapped in a single-item list and appended as a static
                        // member of each group.
                        AppendStaticContacts(g, GetContactAsList(GetContactManager(GetFramework()), c));
                        UpdateEntity(g);
                    }
                }
                else if (recordType == RecordType.Opportunity)
                {
                    List<object> oppObj = (List<object>)records;

                    foreach (Act.Framework.Opportunities.Opportunity opp in oppObj)
                    {
                        // Passes the contact's ID as the only contact to add and an empty array as
                        // the contacts to remove, then saves each opportunity in turn.
                        UpdateOpportunityContacts(opp, new Guid[] { GetEntityId(c) }, new Guid[0]);

                        UpdateEntity(opp);
                    }
                }
            }
            catch (Exception e)
            {
                // The full exception text is logged, including the stack trace, unlike the list
                // methods, which log only the message.
                LogMessage(logger, e.ToString(), LogLevel.CriticalError);
            }            
        }
    }
} //end namespace
