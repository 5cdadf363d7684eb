/*
 * Part of ActProcessor that writes text values into entity fields, converting by field data type,
 * and looks up contacts by an email address or its domain. SetFieldValue picks a parser per
 * FieldDataType and hands the typed value to SetPropertyValue, logging rather than throwing when
 * conversion or assignment fails. The contact finders build one Criteria per AnsiChar contact
 * field, chain them with OR, clear the operator on the last one, and run the lookup through
 * ReplaceContactLookup and FetchContacts. The public Lookup methods turn those results into sets
 * of contact IDs, and two helpers join selected contact or group names.
 */
using System;
using System.Collections.Generic;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Decisions;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Accounts;
using BrataVik.Shared;
using Act.Shared.Collections;
using Act.Framework.Database;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Converts data to the type the descriptor declares and assigns it to entity; every
        /// failure is logged at Error level and swallowed, so one bad value never aborts the
        /// caller.
        /// </summary>
        private void SetFieldValue(string data, MutableEntityFieldDescriptor descriptor, Entity entity)
        {
            #region LOG

            logger.Log("Descriptor: " + GetDisplayName(descriptor));
            logger.Log("Data: " + data);
            #endregion

            try
            {
                // Null or empty input returns before any assignment, so an empty value leaves the
                // existing field content unchanged instead of clearing it.
                if ((data == null) || (data == "")) { return; }

                // Data types not listed in these cases match no branch, so nothing is assigned and
                // nothing is logged.
                switch (descriptor.DataType)
                {
                    case FieldDataType.AnsiChar:
                    case FieldDataType.String:
                    case FieldDataType.WideChar:
                    case FieldDataType.WideString:
                    case FieldDataType.AnsiLongString:
                    case FieldDataType.WideLongString:
                    case FieldDataType.Memo:
                    case FieldDataType.Character:
                        try
                        {
                            // Text-like types take the string unchanged, with no trimming or
                            // length check here.
                            SetPropertyValue(descriptor, entity, data);
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
                        }

                        break;

                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                    case FieldDataType.Time:
                    case FieldDataType.FuzzyDate:
                        DateTime? dt;
                        try
                        {
                            // DateTime.Parse follows the current culture, so "03/04/2020" may mean
                            // March or April depending on the machine; unparseable text throws and
                            // is logged below.
                            dt = DateTime.Parse(data);
                            SetPropertyValue(descriptor, entity, dt);

                        }
                        catch (Exception ex)
                        {
                            logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
                        }
                        break;

                    case FieldDataType.Decimal:
                    case FieldDataType.Currency:
                        decimal dec;
                        try
                        {
                            // Decimal.Parse is also culture-dependent, so "1,5" can fail or read
                            // differently depending on the decimal separator.
                            dec = Decimal.Parse(data);
                            SetPropertyValue(descriptor, entity, dec);
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
                        }
                        break;

                    case FieldDataType.Integer:
                        int i;
                        try
                        {
                            // Values outside Int32 range such as "3000000000" throw
                            // OverflowException, which the catch logs, leaving the field unset.
                            i = Int32.Parse(data);
                            SetPropertyValue(descriptor, entity, i);
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
                        }
                        break;

                    case FieldDataType.Logical:
                        try
                        {
                            // "true", "T" and "1" give true, with the letter forms matched
                            // case-insensitively; any other text, such as "yes" or "0", sets false
                            // rather than being rejected.
                            if ((data.ToUpper() == "TRUE") || (data.ToUpper() == "T") || (data == "1"))
                            {
                                SetPropertyValue(descriptor, entity, true);
                            }
                            else
                            {
                                SetPropertyValue(descriptor, entity, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-type blocks, for example while reading
                // descriptor.DataType.
                logger.Log("Failed to copy field " + descriptor + ":" + ex.Message, LogLevel.Error);
            }
        }


        /// <summary>
        /// Matches emailAddress exactly against every AnsiChar contact field. If no descriptor is
        /// AnsiChar the list stays empty and indexing its last element throws, because nothing
        /// guards against it.
        /// </summary>
        private ContactList FindContactsByEmail(string emailAddress)
        {
            List<Criteria> criteria;
            criteria = new List<Criteria>();

            ContactFieldDescriptor[] descriptors = GetContactFieldDescriptors(GetContactManager(GetFramework()));

            // Query the email address fields
            foreach (var emailfield in descriptors)
            {
                // Only AnsiChar descriptors become criteria; each is ORed with the next so a match
                // in any one field returns the contact.
                if (emailfield.DataType == FieldDataType.AnsiChar)
                {
                    criteria.Add(new Criteria(
                      LogicalOperator.Or
                      , 0
                      , 0
                      , (CriteriaColumn)GetContactCriteriaColumn(GetLookupManager(GetFramework()), emailfield)
                      , OperatorEnum.Equal
                      , emailAddress
                    ));
                }
            }

            // Remove last OR 
            criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.None;

            Criteria[] criterias = criteria.ToArray();

            // Do the query
            return (ContactList)FetchContacts(ReplaceContactLookup(GetLookupManager(GetFramework()), criterias, true, true), null);
        }

        /// <summary>
        /// Finds contacts whose AnsiChar fields end with "@" followed by the domain of
        /// emailAddress, using a LIKE pattern.
        /// </summary>
        private ContactList FindContactsByDomain(string emailAddress)
        {
            List<Criteria> criteria;
            Criteria[] criterias;

            criteria = new List<Criteria>();

            ContactFieldDescriptor[] descriptors = GetContactFieldDescriptors(GetContactManager(GetFramework()));

            string domain = emailAddress.Split(new char[] { '@' })[1];

            // Query the email address fields
            foreach (var emailfield in descriptors)
            {
                if (emailfield.DataType == FieldDataType.AnsiChar)
                {
                    criteria.Add(new Criteria(
                      LogicalOperator.Or
                      , 0
                      , 0
                      , (CriteriaColumn)GetContactCriteriaColumn(GetLookupManager(GetFramework()), emailfield)
                      , OperatorEnum.Like
                      , "%@" + domain
                    ));
                }
            }

            // Remove last OR
            criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.None;

            criterias = criteria.ToArray();

            // Do the query
            return (ContactList)FetchContacts(ReplaceContactLookup(GetLookupManager(GetFramework()), criterias, true, true), null);
        }

        /// <summary>
        /// Joins the contacts' ToString values with "; ", so three contacts give "A; B; C" and one
        /// gives "A" with no separator.
        /// </summary>
        public string GetContactNames(List<object> selectedContacts)
        {
            var names = "";

            try
            {
                // loop through and add the contact names to the list.
                // need the loop to get the separators in
                for (var i = 0; i < selectedContacts.Count; i++)
                {
                    // A non-Contact element, or a null list, throws into the empty catch, and the
                    // method returns "" instead of the partial string.
                    var con = (Contact)selectedContacts[i];
                    names += con.ToString();

                    if (selectedContacts.Count > 1 && i != selectedContacts.Count - 1)
                    {
                        names += "; ";
                    }
                }

                return names;
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Same joining as GetContactNames for groups; index counts items already appended, so the
        /// separator is skipped after the last one.
        /// </summary>
        public string GetGroupNames(List<object> selectedGroups)
        {
            var names = "";

            try
            {
                var index = 0;

                // loop through and add the group names to the list. need the loop to get the separators in
                foreach (Group g in selectedGroups)
                {
                    names += g.ToString();
                    index++;

                    if (selectedGroups.Count > 1 && index < selectedGroups.Count)
                    {
                        names += "; ";
                    }
                }

                return names;
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Builds the same exact-match query as FindContactsByEmail, but returns null for a null or
        /// empty address instead of querying.
        /// </summary>
        private ContactList FindContactsByAnyField(string emailAddress)
        {
            List<Criteria> criteria;
            ContactFieldDescriptor[] descriptors;
            int i;

            if (string.IsNullOrEmpty(emailAddress))
            {
                return null;
            }

            criteria = new List<Criteria>();

            descriptors = GetContactFieldDescriptors(GetContactManager(GetFramework()));

            for (i = 0; i < descriptors.Length; i++)
            {
                if (descriptors[i].DataType == FieldDataType.AnsiChar)
                {
                    criteria.Add(new Criteria(
                      LogicalOperator.Or
                      , 0
                      , 0
                      , (CriteriaColumn)GetContactCriteriaColumn(GetLookupManager(GetFramework()), descriptors[i])
                      , OperatorEnum.Equal
                      , emailAddress
                    ));
                }
            }

            // Clears OR on the final criterion so the chain ends; with no AnsiChar descriptors
            // this index throws.
            criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.None;

            // Do the query
            // Passes an empty sort array where the other finders pass null; both request unsorted
            // results from the fetch.
            return (ContactList)FetchContacts(ReplaceContactLookup(GetLookupManager(GetFramework()), criteria.ToArray(), true, true), new SortCriteria[0]);
        }

        /// <summary>
        /// Passes lstEmail as one value to the exact-match finder and collects the matching contact
        /// IDs; no match gives an empty set.
        /// </summary>
        public System.Collections.Generic.HashSet<Guid> LookupContactIDsByEmail(string lstEmail)
        {
            System.Collections.Generic.HashSet<Guid> ids = new System.Collections.Generic.HashSet<Guid>();

            var contacts = FindContactsByEmail(lstEmail);
            if (contacts != null)
            {
                foreach (Contact contact in contacts)
                    ids.Add(contact.ID);
            }

            return ids;
        }

        /// <summary>
        /// Collects the IDs of contacts matched by domain; an address without "@" makes
        /// FindContactsByDomain throw, and that exception is not caught here.
        /// </summary>
        public System.Collections.Generic.HashSet<Guid> LookupContactIDsByDomain(string emailAddress)
        {
            System.Collections.Generic.HashSet<Guid> ids = new System.Collections.Generic.HashSet<Guid>();

            var contacts = FindContactsByDomain(emailAddress);
            if (contacts != null)
            {
                foreach (Contact contact in contacts)
                    ids.Add(contact.ID);
            }

            return ids;
        }

    }
}
