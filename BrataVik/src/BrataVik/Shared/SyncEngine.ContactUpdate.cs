/*
 * Matches incoming contact data against the contact database and writes it into an existing
 * contact one mapped field at a time. FindDuplicateContact turns the caller's chosen dedupe field
 * names into lookup criteria and returns the IDs of matching contacts. UpdateContact takes a set
 * of that shape, passes the first contact found to LinkContactToRecords with the company, group
 * and opportunity lists, and then sends each ContactFieldObject value through UpdateEntity.
 * GetMapContactFieldDescriptor resolves the field names in ContactFieldMap to descriptors, and a
 * name it cannot resolve makes the update of that field a no-op. All methods share the static
 * mActFramework and mLogger set up by the static constructor.
 */
namespace BrataVik.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Act.Framework;
    using Act.Framework.Contacts;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    /// <summary>
    /// Represents a synchronization engine
    /// </summary>
    public sealed partial class SyncEngine
    {
        #region Private Methods

        /// <summary>
        /// Updates an entity.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="field">The field.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="updateType">The update type.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Very defensive of null arguments is not always necessary as they are prevalidated.")]
        private void UpdateEntity(string value, MutableEntityFieldDescriptor field, MutableEntity entity, UpdateType updateType)
        {
            // A null descriptor is what GetMapContactFieldDescriptor returns for an unmapped or
            // unknown field name, so this return skips such fields silently: nothing is logged and
            // Update is not called.
            if (field == null)
            {
                return;
            }

            // Logging happens before the blank check and the type switch, so fields that are later
            // skipped by OverwriteIfBlank, or left unchanged, still appear in the log with their
            // incoming value.
            mLogger.Log("Updating: " + field.DisplayName);
            mLogger.Log("    Value: " + value);

            try
            {
                // The current value is read as a string once and reused by every branch, both for
                // the blank check and for the change comparison.
                string oldDataString = ToString(field.GetValue(entity));
                // With OverwriteIfBlank an existing non-empty value always wins, and the method
                // returns before Update is called; any other update type falls through and may
                // overwrite.
                if (updateType == UpdateType.OverwriteIfBlank && oldDataString != null && oldDataString != string.Empty)
                {
                    return;
                }

                // Field types not listed in any case set nothing, yet control still reaches
                // entity.Update below.
                switch (field.FieldType)
                {
                    case Act.Framework.Database.FieldDataType.String:
                    case Act.Framework.Database.FieldDataType.Enum:
                    case Act.Framework.Database.FieldDataType.EnumMRU:
                    case Act.Framework.Database.FieldDataType.EnumMRUWithButtons:
                    case Act.Framework.Database.FieldDataType.EnumMRUWithFilters:
                    case Act.Framework.Database.FieldDataType.EnumMRUWithFiltersAndButtons:
                    case Act.Framework.Database.FieldDataType.PartialDate:
                    case Act.Framework.Database.FieldDataType.List:
                        try
                        {
                            // Text-like types are written only when the text differs, e.g. old
                            // "Sales" and new "Sales" writes nothing; the comparison is ordinal
                            // and case-sensitive, so "sales" would replace "Sales".
                            if (oldDataString != value)
                            {
                                field.SetValue(entity, value);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Each branch catches its own conversion or write failure, so the
                            // error is logged and execution still continues to entity.Update for
                            // this field.
                            mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
                        }

                        break;
                    case Act.Framework.Database.FieldDataType.Date:
                    case Act.Framework.Database.FieldDataType.DateAndTime:
                    case Act.Framework.Database.FieldDataType.DateAndTimeMRU:
                    case Act.Framework.Database.FieldDataType.TimeOnly:
                        try
                        {
                            // Convert.ToDateTime parses with the current culture; a null value
                            // becomes DateTime.MinValue, while an empty or unparsable string
                            // throws and is logged by the catch below.
                            DateTime? x = Convert.ToDateTime(value);

                            // Dates only move forward: the new value is written when the field is
                            // blank or strictly later than the stored one. For example, stored 1
                            // March 2020 with incoming 5 June 2021 is written, but incoming 1
                            // January 2019 leaves the field as is. The stored string is parsed
                            // back the same way, so it must also be readable in the current
                            // culture.
                            if (string.IsNullOrEmpty(oldDataString) || x > Convert.ToDateTime(oldDataString))
                            {
                                field.SetValue(entity, x);
                            }
                        }
                        catch (Exception ex)
                        {
                            mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
                        }

                        break;
                    case Act.Framework.Database.FieldDataType.Currency:
                    case Act.Framework.Database.FieldDataType.Decimal:
                        try
                        {
                            // A null value converts to 0 here; an empty or non-numeric string
                            // throws and is logged.
                            decimal x = Convert.ToDecimal(value);

                            // Numbers are compared by value, not by text, so stored "12.50" and
                            // incoming "12.5" are equal and nothing is written.
                            if (string.IsNullOrEmpty(oldDataString) || x != Convert.ToDecimal(oldDataString))
                            {
                                field.SetValue(entity, x);
                            }
                        }
                        catch (Exception ex)
                        {
                            mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
                        }

                        break;
                    case Act.Framework.Database.FieldDataType.Int:
                        try
                        {
                            // Only whole numbers parse: "3.5" throws a FormatException that is
                            // logged, leaving the field unchanged, and a null value becomes 0.
                            int x = Convert.ToInt32(value);
                            // The comparison is numeric, so stored "007" and incoming "7" count as
                            // equal and no write happens.
                            if (string.IsNullOrEmpty(oldDataString) || x != Convert.ToInt32(oldDataString))
                            {
                                field.SetValue(entity, x);
                            }
                        }
                        catch (Exception ex)
                        {
                            mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
                        }

                        break;
                    case Act.Framework.Database.FieldDataType.YesNo:
                        try
                        {
                            // Only the exact strings "Yes", "True" and "1" count as true; the
                            // match is case-sensitive, so "yes" or "true" take the false path.
                            if (ToString(value) == "Yes"
                                || ToString(value) == "True"
                                || value == "1")
                            {
                                // A true value is written unless the stored text is already
                                // "True", which avoids rewriting an unchanged flag.
                                if (ToString(oldDataString) != "True")
                                {
                                    field.SetValue(entity, true);
                                }
                            }
                            else if (ToString(oldDataString) != "False"
                                && ToString(oldDataString) != string.Empty)
                            {
                                // Any other incoming value clears the flag only when the stored
                                // text is neither "False" nor empty, so a blank flag stays blank:
                                // incoming "No" over "" writes nothing, while incoming "No" over
                                // "True" writes false.
                                field.SetValue(entity, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
                        }

                        break;
                }

                // Update runs once for every non-null field that passes the blank check, even when
                // no branch changed a value, so UpdateContact commits the contact once per field
                // it processes.
                entity.Update();
            }
            catch (Exception ex)
            {
                // The outer handler covers failures outside the per-type try blocks, such as
                // reading the old value or the Update call itself, so one failing field never
                // stops the caller's remaining fields.
                mLogger.Log(string.Format(" Exception updating field {0} ... {1}", field, ex.ToString()), LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Updates a contact
        /// </summary>
        /// <param name="lstConID">The list con identifier.</param>
        /// <param name="contactMap">The contact map.</param>
        /// <param name="contactData">The contact data.</param>
        /// <param name="updateType">Type of the update.</param>
        /// <param name="Company">The company.</param>
        /// <param name="GroupList">The group list.</param>
        /// <param name="OppList">The opp list.</param>
        /// <returns>
        /// An ID
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Very defensive of null arguments is not always necessary as they are prevalidated.")]
        public Guid UpdateContact(HashSet<Guid> lstConID, ContactFieldMap contactMap, ContactFieldObject contactData, UpdateType updateType, List<object> Company, List<object> GroupList, List<object> OppList)
        {
            ContactList contacts;
            // All IDs in the set are requested with no sort order; a null list is treated as a
            // failed lookup, and Guid.Empty is returned to signal that no contact was updated.
            if ((contacts = mActFramework.Contacts.GetContactsByID(new SortCriteria[0], lstConID.ToArray())) == null)
            {
                mLogger.Log("Error: " + "Failed to find Contact");
                return Guid.Empty;
            }

            // Only the first contact of the list receives the links and field values; any further
            // IDs in the set are left untouched.
            Contact contact = contacts[0];
            mLogger.Log("Contact.GetNotes: " + contact.ToString());

            // The three link calls run before any field is written: organisation first, then
            // group, then opportunity.
            this.LinkContactToRecords(contact, Company, RecordType.Organisation);
            this.LinkContactToRecords(contact, GroupList, RecordType.Group);
            this.LinkContactToRecords(contact, OppList, RecordType.Opportunity);

            // These two lines overwrite the caller's map entries for full name and company with
            // the display names of the "Full Name" and "Organisation" descriptors, so whatever the
            // caller mapped there is replaced, and the map object stays changed after the call.
            contactMap.FullName = mActFramework.Contacts.GetContactFieldDescriptor("Full Name", true).DisplayName;
            contactMap.Company = mActFramework.Contacts.GetContactFieldDescriptor("Organisation", true).DisplayName;
            // Each field is written through its own UpdateEntity call with the same updateType; a
            // map entry that is null, empty or unknown resolves to a null descriptor, and that
            // field is skipped.
            this.UpdateEntity(contactData.FullName, this.GetMapContactFieldDescriptor(contactMap.FullName), contact, updateType);
            // The birthday is turned into a short date string in the current culture and parsed
            // back the same way inside UpdateEntity, so both steps rely on running under the same
            // culture.
            this.UpdateEntity(contactData.Birthday.ToShortDateString(), this.GetMapContactFieldDescriptor(contactMap.Birthday), contact, updateType);
            this.UpdateEntity(contactData.BusAddress, this.GetMapContactFieldDescriptor(contactMap.BusAddress), contact, updateType);
            this.UpdateEntity(contactData.BusCity, this.GetMapContactFieldDescriptor(contactMap.BusCity), contact, updateType);
            this.UpdateEntity(contactData.BusCountry, this.GetMapContactFieldDescriptor(contactMap.BusCountry), contact, updateType);
            this.UpdateEntity(contactData.BusPostalCode, this.GetMapContactFieldDescriptor(contactMap.BusPostalCode), contact, updateType);
            this.UpdateEntity(contactData.BusProvince, this.GetMapContactFieldDescriptor(contactMap.BusProvince), contact, updateType);
            this.UpdateEntity(contactData.Company, this.GetMapContactFieldDescriptor(contactMap.Company), contact, updateType);
            this.UpdateEntity(contactData.Department, this.GetMapContactFieldDescriptor(contactMap.Department), contact, updateType);
            this.UpdateEntity(contactData.Email1, this.GetMapContactFieldDescriptor(contactMap.Email1), contact, updateType);
            this.UpdateEntity(contactData.Email2, this.GetMapContactFieldDescriptor(contactMap.Email2), contact, updateType);
            this.UpdateEntity(contactData.Email3, this.GetMapContactFieldDescriptor(contactMap.Email3), contact, updateType);
            this.UpdateEntity(contactData.FaxPhone, this.GetMapContactFieldDescriptor(contactMap.FaxPhone), contact, updateType);
            this.UpdateEntity(contactData.HomeAddress, this.GetMapContactFieldDescriptor(contactMap.HomeAddress), contact, updateType);
            this.UpdateEntity(contactData.HomeCity, this.GetMapContactFieldDescriptor(contactMap.HomeCity), contact, updateType);
            this.UpdateEntity(contactData.HomeCountry, this.GetMapContactFieldDescriptor(contactMap.HomeCountry), contact, updateType);
            this.UpdateEntity(contactData.HomePhone, this.GetMapContactFieldDescriptor(contactMap.HomePhone), contact, updateType);
            this.UpdateEntity(contactData.HomePostalCode, this.GetMapContactFieldDescriptor(contactMap.HomePostalCode), contact, updateType);
            this.UpdateEntity(contactData.HomeProvince, this.GetMapContactFieldDescriptor(contactMap.HomeProvince), contact, updateType);
            this.UpdateEntity(contactData.IMAddress, this.GetMapContactFieldDescriptor(contactMap.IMAddress), contact, updateType);
            this.UpdateEntity(contactData.MailingAddress, this.GetMapContactFieldDescriptor(contactMap.MailingAddress), contact, updateType);
            this.UpdateEntity(contactData.MailingCity, this.GetMapContactFieldDescriptor(contactMap.MailingCity), contact, updateType);
            this.UpdateEntity(contactData.MailingCountry, this.GetMapContactFieldDescriptor(contactMap.MailingCountry), contact, updateType);
            this.UpdateEntity(contactData.MailingPostalCode, this.GetMapContactFieldDescriptor(contactMap.MailingPostalCode), contact, updateType);
            this.UpdateEntity(contactData.MailingProvince, this.GetMapContactFieldDescriptor(contactMap.MailingProvince), contact, updateType);
            this.UpdateEntity(contactData.MobilePhone, this.GetMapContactFieldDescriptor(contactMap.MobilePhone), contact, updateType);
            this.UpdateEntity(contactData.OtherAddress, this.GetMapContactFieldDescriptor(contactMap.OtherAddress), contact, updateType);
            this.UpdateEntity(contactData.OtherCity, this.GetMapContactFieldDescriptor(contactMap.OtherCity), contact, updateType);
            this.UpdateEntity(contactData.OtherCountry, this.GetMapContactFieldDescriptor(contactMap.OtherCountry), contact, updateType);
            this.UpdateEntity(contactData.OtherPhone, this.GetMapContactFieldDescriptor(contactMap.OtherPhone), contact, updateType);
            this.UpdateEntity(contactData.OtherPostalCode, this.GetMapContactFieldDescriptor(contactMap.OtherPostalCode), contact, updateType);
            this.UpdateEntity(contactData.OtherProvince, this.GetMapContactFieldDescriptor(contactMap.OtherProvince), contact, updateType);
            this.UpdateEntity(contactData.PrimaryPhone, this.GetMapContactFieldDescriptor(contactMap.PrimaryPhone), contact, updateType);
            this.UpdateEntity(contactData.Website, this.GetMapContactFieldDescriptor(contactMap.Website), contact, updateType);
            this.UpdateEntity(contactData.Department, this.GetMapContactFieldDescriptor(contactMap.Department), contact, updateType);
            this.UpdateEntity(contactData.JobTitle, this.GetMapContactFieldDescriptor(contactMap.JobTitle), contact, updateType);

            // The returned ID is that of the first contact in the looked-up list, the one that
            // actually received the updates.
            return contact.ID;
        }

        /// <summary>
        /// Gets the map entity field descriptor.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>The field descriptor</returns>
        private ContactFieldDescriptor GetMapContactFieldDescriptor(string fieldName)
        {
            // Null or empty names return null without logging, which UpdateEntity treats as a
            // field to skip.
            if (string.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            // The descriptor array is cloned before iteration, so the loop walks its own copy of
            // the array.
            foreach (var item in (ContactFieldDescriptor[])mActFramework.Contacts.GetContactFieldDescriptors().Clone())
            {
                // Spaces are stripped from both sides, but case must match: map name "MobilePhone"
                // finds the descriptor "Mobile Phone", while "mobile phone" finds nothing. The
                // first match in descriptor order wins.
                if (item.DisplayName.Replace(" ", "") == fieldName.Replace(" ", ""))
                {
                    return item;
                }
            }

            // An unmatched name is logged as an error and null is returned, so the field is
            // skipped rather than failing the whole update.
            mLogger.Log("Cannot find contact field for name: " + fieldName, LogLevel.ERROR);

            return null;
        }

        /// <summary>
        /// Finds the duplicate contact.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="fieldsToDupeCheck">The fields to dupe check.</param>
        /// <param name="contactData">The contact data.</param>
        /// <returns>Founded items</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Very defensive of null arguments is not always necessary as they are prevalidated."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Very defensive of null arguments is not always necessary as they are prevalidated."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Very defensive of null arguments is not always necessary as they are prevalidated.")]
        public HashSet<Guid> FindDuplicateContact(ContactFieldMap map, HashSet<string> fieldsToDupeCheck, ContactFieldObject contactData)
        {
            // No dedupe fields gives an empty set, whereas later paths return null when no
            // criterion can be built or the lookup yields no contact list, so callers have to
            // handle both an empty set and null.
            if (fieldsToDupeCheck == null || fieldsToDupeCheck.Count == 0)
            {
                return new HashSet<Guid>();
            }

            var contactFieldDescriptors = mActFramework.Contacts.GetContactFieldDescriptors();

            /***************************************************************************
             * Assemble Criteria list
             **************************************************************************/ 
            var criteriaList = new List<Criteria>();

            // Collects the IDs of matched contacts; it is returned only when the lookup produced a
            // contact list.
            var lstConID = new HashSet<Guid>();

            // The outer loop runs over all contact descriptors, so criteria come out in descriptor
            // order, not in the order of fieldsToDupeCheck.
            foreach (var descr in contactFieldDescriptors)
            {
                foreach (var field in fieldsToDupeCheck)
                {
                    // Descriptor names and requested fields are compared case-insensitively with
                    // current-culture lowercasing; unlike GetMapContactFieldDescriptor, spaces
                    // matter here.
                    if (descr.DisplayName.ToLower() == field.ToLower())
                    {
                        object value = null;
                        // The requested field is then checked against the map's names in a fixed
                        // order, and the first hit picks the contactData property to compare. If
                        // no map entry names this field, value stays null and the next requested
                        // field is tried.
                        if (ToString(map.FullName).ToLower() == field.ToLower())
                        {
                            value = contactData.FullName;
                        }
                        else if (ToString(map.Birthday).ToLower() == field.ToLower())
                        {
                            // Birthday is taken as its boxed date value rather than as a string,
                            // so its ToString below is never empty, and it always yields a
                            // criterion when it is requested.
                            value = contactData.Birthday;
                        }
                        else if (ToString(map.IMAddress).ToLower() == field.ToLower())
                        {
                            value = contactData.IMAddress;
                        }
                        else if (ToString(map.Department).ToLower() == field.ToLower())
                        {
                            value = contactData.Department;
                        }
                        else if (ToString(map.Website).ToLower() == field.ToLower())
                        {
                            value = contactData.Website;
                        }
                        else if (ToString(map.Company).ToLower() == field.ToLower())
                        {
                            value = contactData.Company;
                        }
                        else if (ToString(map.Email1).ToLower() == field.ToLower())
                        {
                            value = contactData.Email1;
                        }
                        else if (ToString(map.Email2).ToLower() == field.ToLower())
                        {
                            value = contactData.Email2;
                        }
                        else if (ToString(map.Email3).ToLower() == field.ToLower())
                        {
                            value = contactData.Email3;
                        }
                        else if (ToString(map.BusAddress).ToLower() == field.ToLower())
                        {
                            value = contactData.BusAddress;
                        }
                        else if (ToString(map.HomeAddress).ToLower() == field.ToLower())
                        {
                            value = contactData.HomeAddress;
                        }
                        else if (ToString(map.MailingAddress).ToLower() == field.ToLower())
                        {
                            value = contactData.MailingAddress;
                        }
                        else if (ToString(map.OtherAddress).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherAddress;
                        }    
                        else if (ToString(map.BusCity).ToLower() == field.ToLower())
                        {
                            value = contactData.BusCity;
                        }
                        else if (ToString(map.HomeCity).ToLower() == field.ToLower())
                        {
                            value = contactData.HomeCity;
                        }
                        else if (ToString(map.MailingCity).ToLower() == field.ToLower())
                        {
                            value = contactData.MailingCity;
                        }   
                        else if (ToString(map.OtherCity).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherCity;
                        }
                        else if (ToString(map.BusProvince).ToLower() == field.ToLower())
                        {
                            value = contactData.BusProvince;
                        }
                        else if (ToString(map.HomeProvince).ToLower() == field.ToLower())
                        {
                            value = contactData.HomeProvince;
                        }
                        else if (ToString(map.MailingProvince).ToLower() == field.ToLower())
                        {
                            value = contactData.MailingProvince;
                        }                        
                        else if (ToString(map.OtherProvince).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherProvince;
                        }
                        else if (ToString(map.BusPostalCode).ToLower() == field.ToLower())
                        {
                            value = contactData.BusPostalCode;
                        }
                        else if (ToString(map.HomePostalCode).ToLower() == field.ToLower())
                        {
                            value = contactData.HomePostalCode;
                        }
                        else if (ToString(map.MailingPostalCode).ToLower() == field.ToLower())
                        {
                            value = contactData.MailingPostalCode;
                        }
                        else if (ToString(map.OtherPostalCode).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherPostalCode;
                        }
                        else if (ToString(map.BusCountry).ToLower() == field.ToLower())
                        {
                            value = contactData.BusCountry;
                        }
                        else if (ToString(map.HomeCountry).ToLower() == field.ToLower())
                        {
                            value = contactData.HomeCountry;
                        }
                        else if (ToString(map.MailingCountry).ToLower() == field.ToLower())
                        {
                            value = contactData.MailingCountry;
                        } 
                        else if (ToString(map.OtherCountry).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherCountry;
                        }
                        else if (ToString(map.PrimaryPhone).ToLower() == field.ToLower())
                        {
                            value = contactData.PrimaryPhone;
                        }
                        else if (ToString(map.HomePhone).ToLower() == field.ToLower())
                        {
                            value = contactData.HomePhone;
                        }
                        else if (ToString(map.MobilePhone).ToLower() == field.ToLower())
                        {
                            value = contactData.MobilePhone;
                        }
                        else if (ToString(map.FaxPhone).ToLower() == field.ToLower())
                        {
                            value = contactData.FaxPhone;
                        } 
                        else if (ToString(map.OtherPhone).ToLower() == field.ToLower())
                        {
                            value = contactData.OtherPhone;
                        }
                        else if (ToString(map.JobTitle).ToLower() == field.ToLower())
                        {
                            value = contactData.JobTitle;
                        }


                        // Null and empty values produce no criterion, so only fields that carry
                        // incoming data take part in the match.
                        if (value != null && value.ToString() != string.Empty)
                        {
                            // The lookup column comes from the descriptor that matched, not from
                            // the map name, so the criterion targets the database field itself.
                            var criteriaColumn = mActFramework.Lookups.GetCriteriaColumn(descr);

                            // All subsequent criteria values have an 'Or' logical operator
                            Criteria criteria = new Criteria(
                                LogicalOperator.Or,
                                0,                              // Bracket Opening
                                0,                              // Bracket Closing
                                criteriaColumn,                 // Criteria Column
                                OperatorEnum.Equal,             // Operator
                                value);                         // Value to compare
          
                            // Every criterion is added with Or, and after the loop only the last
                            // one in the list is switched to And. For example, requested Email1
                            // and Full Name with values give two criteria: the earlier
                            // descriptor's keeps Or and the later one's gets And.
                            criteriaList.Add(criteria);
                            // The break leaves the loop over requested fields, so each descriptor
                            // contributes at most one criterion even if several requested names
                            // match it.
                            break;
                        }
                    }
                }
            }

            // We will need to perform the dupe check
            if (criteriaList.Count == 0)
            {
                // Null here means that none of the requested fields both resolved to a descriptor
                // and carried a value, so no lookup was run.
                return null;
            }

            // Check that the last criteria value has an 'And' logical operator
            criteriaList[criteriaList.Count - 1].LogicalOperator = LogicalOperator.And;

            // Perform the lookup            
            var lookupResult = mActFramework.Lookups.LookupContactsReplace(criteriaList.ToArray(), true, true);

            /***************************************************************************
             * Process Results
             **************************************************************************/
            var contacts = lookupResult.GetContacts(new SortCriteria[0]);
            // A non-null list becomes a set of IDs, which is empty when the lookup matched
            // nothing; a null list returns null instead.
            if (contacts != null)
            {
                foreach (Contact conInfo in contacts)
                {
                    // Adding to a HashSet ignores repeated IDs, so each matched contact appears
                    // once, ready to pass to UpdateContact.
                    lstConID.Add(conInfo.ID);
                }

                return lstConID;
            }
            else
            {
                return null;
            }

        }

        #endregion

        /// <summary>
        /// Initializes the <see cref="SyncEngine" /> class.
        /// </summary>
        static SyncEngine()
        {
            // The static constructor runs once per AppDomain. It creates the shared log and leaves
            // mActFramework null, so any lookup made while mActFramework is still null throws a
            // NullReferenceException.
            mInstance = null;
            // Every method in this part logs through mLogger, and because the static constructor
            // runs before any member of SyncEngine is used, the logger is in place before the
            // first log call.
            mLogger = GetLogger();
            mActFramework = null;
        }
    }
}
