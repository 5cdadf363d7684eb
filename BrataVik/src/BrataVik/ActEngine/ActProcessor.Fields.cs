/*
 * Finds contacts that may duplicate incoming data, resolves Act framework field descriptors by
 * display name, and lists editable fields, history types and contact fields for the calling code.
 * The framework-facing methods fetch fresh descriptors or lookups from GetFramework() on each
 * call, so nothing here is cached; the only state in use is the framework connection and the
 * logger. Field names are matched by display name, compared case-insensitively through ToLower.
 * The two contact-list helpers change and return the caller's own list, adding a contact only when
 * no entry with the same ID is already present.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Shared;
using Act.Framework.Contacts;
using Act.Framework.Persistence;
using Act.Framework.TemporaryIdentifiers;
using Act.Shared.Collections;
using Act.Framework.ActMessaging.Options;
using Act.Framework.ActMessaging;
using Act.Framework.ActMessaging.ActMessages;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using System.Linq;
using Act.Framework.TemporaryComparisons;
using System.ComponentModel;
using Act.Framework.ActMessaging.MessageCallbacks;
using Act.Framework.ActAttachments;
using Act.Framework.Users;
using Act.Framework.SmartLinking;
using Act.Framework.Opportunities;
using Act.Shared.BusinessLogic;
using Act.Framework.Histories;
using Act.Framework.Companies;
using BrataVik.Shared;
using BrataVik.Config;
using Act.Framework.MutableEntities;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Builds one equality criterion for each contact field that is both named in
        /// fieldsToDupeCheck and mapped to non-empty incoming data, runs a contact lookup, and
        /// returns the IDs found. Callers must handle two kinds of "no result": an empty set when
        /// no fields are requested, and null when no criterion could be built or the lookup returns
        /// no list.
        /// </summary>
        public HashSet<Guid> FindDuplicateContact(ContactFieldMap map, HashSet<string> fieldsToDupeCheck, ContactFieldObject contactData)
        {
            if (fieldsToDupeCheck == null || fieldsToDupeCheck.Count == 0)
            {
                return new HashSet<Guid>();
            }

            // The outer loop walks every descriptor the framework reports and the inner loop walks
            // the requested names. The map is only consulted to learn which ContactFieldObject
            // property feeds a matching descriptor.
            ContactFieldDescriptor[] contactFieldDescriptors = GetFramework().Contacts.GetContactFieldDescriptors();
            List<Criteria> criteria = new List<Criteria>();
            HashSet<Guid> cList = new HashSet<Guid>();
            foreach (ContactFieldDescriptor desc in contactFieldDescriptors)
            {
                foreach (string str in fieldsToDupeCheck)
                {
                    if (desc.DisplayName.ToLower() == str.ToLower())
                    {
                        object data = null;
                        // Each branch compares the display name that the map assigns to one
                        // property with the requested name. The first matching branch in this
                        // order wins, so if two map entries hold the same name, the earlier one
                        // supplies the value. For example, with str "E-mail" and map.Email1 equal
                        // to "e-mail", data becomes contactData.Email1. Unmapped entries are null
                        // and compare as "" through ValueToString.
                        if (ValueToString(map.FullName).ToLower() == str.ToLower())
                        {
                            data = contactData.FullName;
                        }
                        else if (ValueToString(map.Birthday).ToLower() == str.ToLower())
                        {
                            data = contactData.Birthday;
                        }
                        else if (ValueToString(map.IMAddress).ToLower() == str.ToLower())
                        {
                            data = contactData.IMAddress;
                        }
                        else if (ValueToString(map.Department).ToLower() == str.ToLower())
                        {
                            data = contactData.Department;
                        }
                        else if (ValueToString(map.Website).ToLower() == str.ToLower())
                        {
                            data = contactData.Website;
                        }
                        else if (ValueToString(map.Company).ToLower() == str.ToLower())
                        {
                            data = contactData.Company;
                        }
                        else if (ValueToString(map.Email1).ToLower() == str.ToLower())
                        {
                            data = contactData.Email1;
                        }
                        else if (ValueToString(map.Email2).ToLower() == str.ToLower())
                        {
                            data = contactData.Email2;
                        }
                        else if (ValueToString(map.Email3).ToLower() == str.ToLower())
                        {
                            data = contactData.Email3;
                        }
                        else if (ValueToString(map.BusAddress).ToLower() == str.ToLower())
                        {
                            data = contactData.BusAddress;
                        }
                        else if (ValueToString(map.HomeAddress).ToLower() == str.ToLower())
                        {
                            data = contactData.HomeAddress;
                        }
                        else if (ValueToString(map.MailingAddress).ToLower() == str.ToLower())
                        {
                            data = contactData.MailingAddress;
                        }
                        else if (ValueToString(map.OtherAddress).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherAddress;
                        }
                        else if (ValueToString(map.BusCity).ToLower() == str.ToLower())
                        {
                            data = contactData.BusCity;
                        }
                        else if (ValueToString(map.HomeCity).ToLower() == str.ToLower())
                        {
                            data = contactData.HomeCity;
                        }
                        else if (ValueToString(map.MailingCity).ToLower() == str.ToLower())
                        {
                            data = contactData.MailingCity;
                        }
                        else if (ValueToString(map.OtherCity).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherCity;
                        }
                        else if (ValueToString(map.BusProvince).ToLower() == str.ToLower())
                        {
                            data = contactData.BusProvince;
                        }
                        else if (ValueToString(map.HomeProvince).ToLower() == str.ToLower())
                        {
                            data = contactData.HomeProvince;
                        }
                        else if (ValueToString(map.MailingProvince).ToLower() == str.ToLower())
                        {
                            data = contactData.MailingProvince;
                        }
                        else if (ValueToString(map.OtherProvince).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherProvince;
                        }
                        else if (ValueToString(map.BusPostalCode).ToLower() == str.ToLower())
                        {
                            data = contactData.BusPostalCode;
                        }
                        else if (ValueToString(map.HomePostalCode).ToLower() == str.ToLower())
                        {
                            data = contactData.HomePostalCode;
                        }
                        else if (ValueToString(map.MailingPostalCode).ToLower() == str.ToLower())
                        {
                            data = contactData.MailingPostalCode;
                        }
                        else if (ValueToString(map.OtherPostalCode).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherPostalCode;
                        }
                        else if (ValueToString(map.BusCountry).ToLower() == str.ToLower())
                        {
                            data = contactData.BusCountry;
                        }
                        else if (ValueToString(map.HomeCountry).ToLower() == str.ToLower())
                        {
                            data = contactData.HomeCountry;
                        }
                        else if (ValueToString(map.MailingCountry).ToLower() == str.ToLower())
                        {
                            data = contactData.MailingCountry;
                        }
                        else if (ValueToString(map.OtherCountry).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherCountry;
                        }
                        else if (ValueToString(map.PrimaryPhone).ToLower() == str.ToLower())
                        {
                            data = contactData.PrimaryPhone;
                        }
                        else if (ValueToString(map.HomePhone).ToLower() == str.ToLower())
                        {
                            data = contactData.HomePhone;
                        }
                        else if (ValueToString(map.MobilePhone).ToLower() == str.ToLower())
                        {
                            data = contactData.MobilePhone;
                        }
                        else if (ValueToString(map.FaxPhone).ToLower() == str.ToLower())
                        {
                            data = contactData.FaxPhone;
                        }
                        else if (ValueToString(map.OtherPhone).ToLower() == str.ToLower())
                        {
                            data = contactData.OtherPhone;
                        }
                        else if (ValueToString(map.JobTitle).ToLower() == str.ToLower())
                        {
                            data = contactData.JobTitle;
                        }

                        // A null or blank value adds no criterion, so an empty incoming field
                        // never drives a match. In that case the inner loop keeps scanning the
                        // remaining names.
                        if (data != null && data.ToString() != "")
                        {
                            CriteriaColumn cc = GetFramework().Lookups.GetCriteriaColumn(desc);
                            criteria.Add(new Criteria(LogicalOperator.AND, 0, 0, cc, OperatorEnum.EQ, data));

                            // Once a criterion exists for this descriptor, the remaining names are
                            // skipped so the same field is not added twice.
                            break;
                        }
                    }
                }
            }

            // With nothing usable to search on, null is returned rather than an empty set, unlike
            // the early return above.
            if (criteria.Count == 0)
            {
                return null;
            }

            // Every criterion is created with AND; only the final one is switched to OR before the
            // lookup runs. With a single criterion, that one criterion gets OR.
            criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.OR;

            // The lookup result is read with no sort criteria. Each contact's ID goes into a
            // HashSet, so a contact returned twice appears once.
            ContactList contacts = GetFramework().Lookups.LookupContactsReplace(criteria.ToArray(), true, true).GetContacts(new SortCriteria[0]);
            if (contacts != null)
            {
                foreach (Contact contact in contacts)
                {
                    cList.Add(contact.ID);
                }
                return cList;
            }
            return null;
        }

        /// <summary>
        /// Converts null to "" so that the comparisons above can call ToLower on unmapped map
        /// entries without a null check.
        /// </summary>
        private string ValueToString(object a)
        {
            if (a != null)
            {
                return a.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the first contact descriptor whose display name equals fieldName ignoring case.
        /// A null or empty name returns null without logging; an unknown name logs an error and
        /// also returns null, so callers cannot tell the two cases apart from the result.
        /// </summary>
        private ContactFieldDescriptor FindContactFieldDescriptor(string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            ContactFieldDescriptor[] contactFieldDescriptors = GetFramework().Contacts.GetContactFieldDescriptors();

            for (int i = 0; i < contactFieldDescriptors.Length; i++)
            {
                if (contactFieldDescriptors[i].DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return contactFieldDescriptors[i];
                }
            }

            logger.Log("GetContactFieldDescriptor() : ContactFieldDescriptor cannot be found for " + fieldName, LogLevel.ERROR);
            return null;
        }

        /// <summary>
        /// Performs the same first-match, case-insensitive lookup against group descriptors and
        /// returns the match as the shared MutableEntityFieldDescriptor type. A null or empty name
        /// returns null silently; a miss is logged.
        /// </summary>
        private MutableEntityFieldDescriptor FindGroupFieldDescriptor(string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            GroupFieldDescriptor[] groupFieldDescriptors = GetFramework().Groups.GetGroupFieldDescriptors();

            for (int i = 0; i < groupFieldDescriptors.Length; i++)
            {
                if (groupFieldDescriptors[i].DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return groupFieldDescriptors[i];
                }
            }

            logger.Log("GetGroupFieldDescriptor() : GroupFieldDescriptor cannot be found for " + fieldName, LogLevel.ERROR);
            return null;
        }

        /// <summary>
        /// Performs the same lookup against company descriptors, with the same null-or-empty and
        /// not-found behaviour as the group version.
        /// </summary>
        private MutableEntityFieldDescriptor FindCompanyFieldDescriptor(string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            CompanyFieldDescriptor[] companyFieldDescriptors = GetFramework().Companies.GetCompanyFieldDescriptors();

            for (int i = 0; i < companyFieldDescriptors.Length; i++)
            {
                if (companyFieldDescriptors[i].DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return companyFieldDescriptors[i];
                }
            }

            logger.Log("GetGroupFieldDescriptor() : GroupFieldDescriptor cannot be found for " + fieldName, LogLevel.ERROR);
            return null;
        }

        /// <summary>
        /// Performs the same lookup against opportunity descriptors, with the same null-or-empty
        /// and not-found behaviour.
        /// </summary>
        private MutableEntityFieldDescriptor FindOpportunityFieldDescriptor(string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            OpportunityFieldDescriptor[] descriptors = GetFramework().Opportunities.GetOpportunityFieldDescriptors();

            for (int i = 0; i < descriptors.Length; i++)
            {
                if (descriptors[i].DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return descriptors[i];
                }
            }

            logger.Log("GetGroupFieldDescriptor() : GroupFieldDescriptor cannot be found for " + fieldName, LogLevel.ERROR);
            return null;
        }

        /// <summary>
        /// Lists company fields sorted by display name using OrderBy's default string comparison,
        /// skipping read-only descriptors. Each ActFieldObject pairs the descriptor with its
        /// display name.
        /// </summary>
        public List<ActFieldObject> GetCompanyFields()
        {
            List<ActFieldObject> fields = new List<ActFieldObject>();

            CompanyFieldDescriptor[] companyfieldDescriptors = GetFramework().Companies.GetCompanyFieldDescriptors();
            companyfieldDescriptors = companyfieldDescriptors.OrderBy(x => x.DisplayName).ToArray();
            foreach (CompanyFieldDescriptor desc in companyfieldDescriptors)
            {
                if (desc.IsReadOnly)
                {
                    continue;
                }

                ActFieldObject field = new ActFieldObject(desc, desc.DisplayName);
                fields.Add(field);
            }

            return fields;
        }

        /// <summary>
        /// Lists group fields the same way: sorted by display name, read-only ones skipped.
        /// </summary>
        public List<ActFieldObject> GetGroupFields()
        {
            List<ActFieldObject> fields = new List<ActFieldObject>();

            GroupFieldDescriptor[] groupfieldDescriptors = GetFramework().Groups.GetGroupFieldDescriptors();
            groupfieldDescriptors = groupfieldDescriptors.OrderBy(x => x.DisplayName).ToArray();
            foreach (GroupFieldDescriptor desc in groupfieldDescriptors)
            {
                if (desc.IsReadOnly)
                {
                    continue;
                }

                ActFieldObject field = new ActFieldObject(desc, desc.DisplayName);
                fields.Add(field);
            }

            return fields;
        }

        /// <summary>
        /// Lists opportunity fields the same way: sorted by display name, read-only ones skipped.
        /// </summary>
        public List<ActFieldObject> GetOpportunityFields()
        {
            List<ActFieldObject> fields = new List<ActFieldObject>();

            OpportunityFieldDescriptor[] opportunityfieldDescriptors = GetFramework().Opportunities.GetOpportunityFieldDescriptors();
            opportunityfieldDescriptors = opportunityfieldDescriptors.OrderBy(x => x.DisplayName).ToArray();
            foreach (OpportunityFieldDescriptor desc in opportunityfieldDescriptors)
            {
                if (desc.IsReadOnly)
                {
                    continue;
                }

                ActFieldObject field = new ActFieldObject(desc, desc.DisplayName);
                fields.Add(field);
            }

            return fields;
        }

        /// <summary>
        /// Lists contact fields the same way. The ToList step before OrderBy does not change the
        /// result.
        /// </summary>
        public List<ActFieldObject> GetContactFields()
        {
            List<ActFieldObject> fields = new List<ActFieldObject>();

            ContactFieldDescriptor[] fieldDescriptors = GetFramework().Contacts.GetContactFieldDescriptors().ToList().OrderBy(x => x.DisplayName).ToArray();
            foreach (ContactFieldDescriptor desc in fieldDescriptors)
            {
                if (desc.IsReadOnly)
                {
                    continue;
                }
                ActFieldObject field = new ActFieldObject(desc, desc.DisplayName);
                fields.Add(field);
            }

            return fields;
        }

        /// <summary>
        /// Collects history type names in the order the framework returns them.
        /// </summary>
        public List<string> getAllHistoryType()
        {
            List<string> historyTypes = new List<string>();

            HistoryType[] histTypes = GetFramework().Histories.GetHistoryTypes();
            foreach(var t in histTypes)
            {
                historyTypes.Add(t.Name);
            }
            return historyTypes;
        }

        /// <summary>
        /// Passes the name straight to the framework and returns whatever it finds.
        /// </summary>
        public HistoryType getOneHistoryType(String typeName)
        {
            return GetFramework().Histories.GetHistoryType(typeName);
        }

        /// <summary>
        /// Searches the history types fetched with arguments (false, true) for the first one whose
        /// string form equals that of the system e-mail type, and returns that string.
        /// </summary>
        public String GetEmailAutoAttachedDisplayName()
        {
            //Get the correct history type for the auto-attached emails.
            HistoryType historyType = new HistoryType(SystemHistoryType.EMAIL);

            return GetFramework().Histories.GetHistoryTypes(false, true).
                   FirstOrDefault(x => x.ToString() == historyType.ToString()).ToString();
        }

        /// <summary>
        /// Ensures the current user's own contact is in the list, changing and returning the same
        /// list instance. Every element must be a Contact, because the loop below casts each one.
        /// </summary>
        public List<object> AppendMyContact(List<Object> selectedContacts)
        {
            Act.Framework.Contacts.Contact myContact = GetFramework().CurrentUser.Contact;

            bool hasContactInList = false;
            if (selectedContacts.Count == 0)
            {
                selectedContacts.Add(myContact);
            }
            else
            {
                // Compares entries by ID, not by reference, and scans the whole list without
                // stopping early. If a matching contact is already present, nothing is added.
                foreach (Contact contact in selectedContacts)
                {
                    if (contact.ID == myContact.ID)
                    {
                        hasContactInList = true;
                    }
                }

                if (!hasContactInList)
                {
                    selectedContacts.Add(myContact);
                }
            }

            return selectedContacts;
        }

        public List<object> AppendContactById(Guid id, List<Object> selectedContacts)
        {
            // Only the first result is used. An ID that matches no contact leaves the list as it
            // was.
            ContactList contacts = GetFramework().Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { id });
            if (contacts.Count == 0)
            {
                return selectedContacts;
            }

            bool hasContactInList = false;
            // An empty list gets the found contact directly; otherwise the same ID scan used in
            // AppendMyContact decides whether to add it.
            if (selectedContacts.Count == 0)
            {
                selectedContacts.Add(contacts[0]);
            }
            else
            {
                foreach (Contact contact in selectedContacts)
                {
                    if (contact.ID == contacts[0].ID)
                    {
                        hasContactInList = true;
                    }
                }

                if (!hasContactInList)
                {
                    selectedContacts.Add(contacts[0]);
                }
            }

            return selectedContacts;
        }

        /// <summary>
        /// Returns the display names of contact fields whose data type is one of the listed text,
        /// boolean, numeric, list or currency types, or the enum's default value. Fields of any
        /// other type are left out. Names follow the order of the framework's descriptor array,
        /// unsorted, unlike the Get*Fields methods above.
        /// </summary>
        public List<string> GetContactExclusionFields()
        {
            List<string> contactFields = new List<string>();

            ContactFieldDescriptor[] contactFieldDescriptors = GetFramework().Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < contactFieldDescriptors.Length; i++)
            {
                if (contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Text || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Text16 || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Boolean
                    || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Double || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.List || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Currency
                    || contactFieldDescriptors[i].ACTFieldType == Act.Framework.Database.FieldDataType.Integer32 || contactFieldDescriptors[i].ACTFieldType == default(Act.Framework.Database.FieldDataType))
                {
                    contactFields.Add(contactFieldDescriptors[i].DisplayName);
                }
            }
            return contactFields;
        }
    }
}
