/*
 * Writes single imported values into entity fields and reads company, contact, group and
 * opportunity records through lookups. ApplyFieldValue reads a field's current value, picks a
 * conversion by the field's data type, writes only when the converted value differs, and then
 * saves the entity. GetCompanyList and GetContactsList either fetch every record or pass a
 * non-empty filter to BuildLookup, which turns it into equality criteria on fixed fields; they
 * then attach the columns to show. The remaining public members hand out the framework, list the
 * writable contact field names, and log off and release the framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.Companies;
using BrataVik.Config;
using Act.Shared;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using System.ComponentModel;
using BrataVik.Lang;
using Act.Framework.Lookups;
using Act.Framework.RemoteEntities;
using Act.Framework.Groups;
using Act.Framework.Database;
using BrataVik.Shared;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SearchCriterias;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        #region Private methods

        /// <summary>
        /// Writes newValue into the field fdColumn of entity o, converting the text by the field's
        /// data type, and saves o with UpdateEntity. A null descriptor returns at once, with no
        /// logging and no save. Conversion or write errors are caught per type and logged, so a bad
        /// value leaves the field unchanged but the entity is still saved. Errors while reading the
        /// current value or while saving are caught by the outer handler and logged the same way.
        /// </summary>
        private void ApplyFieldValue(string newValue, MutableEntityFieldDescriptor fdColumn, MutableEntity o, UpdateType updateMode)
        {
            // aktualisiere einen einzelnen Feldwert
            if (fdColumn == null) {
                return;
            }

            // The target field's display name and the incoming value are logged before anything is
            // read, so the log also shows attempts that are later skipped or fail.
            LogMessage(logger, ConcatStrings(GetResourceString(2194), GetDisplayName(fdColumn)));
            LogMessage(logger, ConcatStrings(GetResourceString(2212), newValue));

            try {
                // The current value is turned into a string so that every type branch can compare
                // against it and test it for emptiness in the same way.
                string currentValue = ValueToString(GetPropertyValue(fdColumn, o));

                // In OverwriteOnlyNotEmptyValues mode only empty fields are filled. A field
                // holding "abc" is left as it is, while a null or "" field goes on to be written.
                // Other modes fall through and overwrite.
                if (updateMode == UpdateType.OverwriteOnlyNotEmptyValues && currentValue != null && !StringEquals(currentValue, "")) {
                    return;
                }

                switch (GetFieldType(fdColumn)) {
                    // Text-like types take the string as given. The write is skipped when the text
                    // already matches, so an unchanged value causes no field change.
                    case FieldDataType.Character:
                    case FieldDataType.InitialCaps:
                    case FieldDataType.Lowercase:
                    case FieldDataType.Uppercase:
                    case FieldDataType.Memo:
                    case FieldDataType.Phone:
                    case FieldDataType.Email:
                    case FieldDataType.URL:
                        try {
                            if (StringNotEquals(currentValue, newValue)) {
                                SetPropertyValue(fdColumn, o, newValue);
                            }
                        } catch (Exception ex) {
                            LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
                        }

                        break;

                    // Date and time types parse the text to a nullable DateTime. An empty current
                    // value is always overwritten; otherwise both values are parsed and compared,
                    // and only a differing date is written. A parse failure on either side lands
                    // in the catch below and is logged.
                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                    case FieldDataType.Time:
                    case FieldDataType.AnnualEvent:
                        try {
                            DateTime? datevalue = ParseDateTime(newValue);

                            if (IsNullOrEmpty(currentValue) || datevalue != ParseDateTime(currentValue)) {
                                SetPropertyValue(fdColumn, o, datevalue);
                            }
                        } catch (Exception ex) {
                            LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
                        }
                        break;

                    // Decimals follow the same rule as dates. If both sides parse to 12.5, nothing
                    // is written; a current value of 10 with a new value of 12.5 writes 12.5.
                    case FieldDataType.Currency:
                    case FieldDataType.Decimal:
                        try {
                            decimal decvalue = ParseDecimal(newValue);

                            if (IsNullOrEmpty(currentValue) || decvalue != ParseDecimal(currentValue)) {
                                SetPropertyValue(fdColumn, o, decvalue);
                            }
                        } catch (Exception ex) {
                            LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
                        }
                        break;

                    // Whole numbers follow the same rule. A new "12" against a current "12" is
                    // skipped, while against "7" or an empty value it writes 12.
                    case FieldDataType.Number:
                        try {
                            int intvalue = ParseInt(newValue);

                            if (IsNullOrEmpty(currentValue) || intvalue != ParseInt(currentValue)) {
                                SetPropertyValue(fdColumn, o, intvalue);
                            }
                        } catch (Exception ex) {
                            LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
                        }
                        break;

                    // newValue counts as true when, upper-cased, it equals either of two resource
                    // strings, or when, as given, it equals a third. True is written unless the
                    // current value, upper-cased, already equals the second of those strings. Any
                    // other input means false, which is written only when the current value is
                    // neither empty nor equal, upper-cased, to another resource string.
                    case FieldDataType.YesNo:
                        try {
                            if (StringEquals(ToUpperString(newValue), GetResourceString(2290))
                                || StringEquals(ToUpperString(newValue), GetResourceString(2300))
                                || StringEquals(newValue, GetResourceString(2312))) {
                                if (!StringEquals(ToUpperString(currentValue), GetResourceString(2300))) {
                                    SetPropertyValue(fdColumn, o, true);
                                }
                            } else if (!StringEquals(ToUpperString(currentValue), GetResourceString(3838))
                                && !StringEquals(ToUpperString(currentValue), "")) {
                                SetPropertyValue(fdColumn, o, false);
                            }
                        } catch (Exception ex) {
                            LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
                        }

                        break;
                    // Other data types get no write, but the entity is still passed to
                    // UpdateEntity below.
                    default:
                        break;
                }
                // Saving runs after every branch, including branches that skipped or failed their
                // write.
                UpdateEntity(o);
            } catch (Exception ex) {
                LogMessage(logger, ConcatFourStrings(GetResourceString(2230), fdColumn?.ToString(), GetResourceString(2282), GetExceptionMessage(ex)), LogLevel.Error);
            }
        }


        #endregion

        #region Public methods
        /// <summary>
        /// Return a list from all companies matching the 
        /// initial filter
        /// </summary>
        /// <param name="initialFilter">Filter as string, mostly from the users input</param>
        /// <returns>Found Companies</returns>
        public object GetCompanyList(string initialFilter, List<string> fieldsList)
        {
            // Any exception is logged and null is returned, so a caller gets null both on error
            // and when no list was produced.
            try {
                List<Criteria> OCriteriaList = new List<Criteria>();
                CompanyList companies = null;

                // A non-empty filter runs a company lookup through BuildLookup; null or "" fetches
                // every company. Both paths sort ascending by AKTZEILE1.
                if (!string.IsNullOrEmpty(initialFilter)) {
                    // The cast relies on BuildLookup returning its company lookup for
                    // RecordType.Company. OCriteriaList is a fresh list, so only this filter's
                    // criterion is used.
                    companies = ((CompanyLookup)BuildLookup(initialFilter, OCriteriaList, RecordType.Company))
                        .GetCompanies(new SortCriteria[] { new SortCriteria(GetFramework().Companies.GetCompanyFieldDescriptor("AKTZEILE1", true), ListSortDirection.Ascending) });
                } else {
                    companies = GetFramework().Companies.GetCompanies(new SortCriteria[] { new SortCriteria(GetFramework().Companies.GetCompanyFieldDescriptor("AKTZEILE1", true), ListSortDirection.Ascending) });
                }
                if (companies != null) {
                    // With no requested fields, the list carries only the AKTZEILE1 column.
                    // Otherwise each name is resolved by FindCompanyFieldDescriptor and added in
                    // the order given.
                    if (fieldsList == null || fieldsList.Count == 0) {
                        companies.FieldDescriptors.Add(GetFramework().Companies.GetCompanyFieldDescriptor("AKTZEILE1", true));
                    } else {
                        foreach (string fields in fieldsList) {
                            companies.FieldDescriptors.Add(FindCompanyFieldDescriptor(fields));
                        }
                    }
                    // The typed list is returned as object, so a caller must cast it to
                    // CompanyList to use it.
                    return companies;
                }
                return null;
            } catch (Exception ex) {
                logger.Log(GetResourceString(3852) + ex.Message, LogLevel.Error);
            }
            return null;
        }

        /// <summary>
        /// Return a list from all contacts matching the 
        /// initial filter
        /// </summary>
        /// <param name="initialFilter">Filter as string, mostly from the users input</param>
        /// <returns>Found Contacts</returns>
        public object GetContactsList(string initialFilter, List<string> fieldsList)
        {
            try {
                List<Criteria> OCriteriaList = new List<Criteria>();
                ContactList contacts = null;

                // Same flow as GetCompanyList, but for contacts sorted ascending by Name.
                if (!string.IsNullOrEmpty(initialFilter)) {
                    contacts = ((ContactLookup)BuildLookup(initialFilter, OCriteriaList, RecordType.Contact))
                        .GetContacts(new SortCriteria[] { new SortCriteria(GetFramework().Contacts.GetContactFieldDescriptor("Name", true), ListSortDirection.Ascending) });
                } else {
                    contacts = GetFramework().Contacts.GetContacts(new SortCriteria[] { new SortCriteria(GetFramework().Contacts.GetContactFieldDescriptor("Name", true), ListSortDirection.Ascending) });
                }
                if (contacts != null) {
                    // The default columns are Name, Vorname and _PFIRMA, the same three fields
                    // BuildLookup searches for contacts.
                    if (fieldsList == null || fieldsList.Count == 0) {
                        contacts.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor("Name", true));
                        contacts.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor("Vorname", true));
                        contacts.FieldDescriptors.Add(GetFramework().Contacts.GetContactFieldDescriptor("_PFIRMA", true));
                    } else {
                        foreach (string fields in fieldsList) {
                            contacts.FieldDescriptors.Add(FindContactFieldDescriptor(fields));
                        }
                    }
                    return contacts;
                }
                return null;
            } catch (Exception ex) {
                logger.Log(GetResourceString(3612) + ex.Message, LogLevel.Error);
            }
            return null;
        }

        /// <summary>
        /// Returns a Lookup object, with all the restrictions needed
        /// </summary>
        /// <param name="initialFilter">Wildcarded search</param>
        /// <param name="OCriteriaList">List to add the restrictions</param>
        /// <param name="OWhatToLook">Indicates what type of record we're looking for</param>
        /// <returns>Lookup object</returns>
        private Lookup BuildLookup(string initialFilter, List<Criteria> OCriteriaList, RecordType OWhatToLook)
        {
            //List for multiple search options
            if (OWhatToLook == RecordType.Contact) {
                // Each criterion compares one field for equality with the whole filter. The
                // earlier criteria carry Or and the last carries End, so a contact matches when
                // Name, Vorname or _PFIRMA equals the filter. Criteria are appended to the
                // caller's list, so a list that already holds entries is extended rather than
                // replaced.
                CriteriaColumn lookupFirstName = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Contacts.GetContactFieldDescriptor("Name", true));
                CriteriaColumn lookupLastName = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Contacts.GetContactFieldDescriptor("Vorname", true));
                CriteriaColumn lookupCompanyName = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Contacts.GetContactFieldDescriptor("_PFIRMA", true));

                OCriteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, lookupFirstName, OperatorEnum.EqualTo, initialFilter));
                OCriteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, lookupLastName, OperatorEnum.EqualTo, initialFilter));
                OCriteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, lookupCompanyName, OperatorEnum.EqualTo, initialFilter));

                // The collected criteria are copied to an array for the lookup call.
                return GetFramework().Lookups.LookupContactsReplace(OCriteriaList.ToArray(), true, true);
            } else if (OWhatToLook == RecordType.Company) {

                // Companies are matched on AKTZEILE1 alone, so the single criterion carries End.
                CriteriaColumn lookupName = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Companies.GetCompanyFieldDescriptor("AKTZEILE1", true));

                OCriteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, lookupName, OperatorEnum.EqualTo, initialFilter));

                return GetFramework().Lookups.LookupCompaniesReplace(OCriteriaList.ToArray());
            } else if (OWhatToLook == RecordType.Group) {
                // Groups are matched on GROUPNAME alone, again with one End criterion.
                CriteriaColumn lookupGroupName = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Groups.GetGroupFieldDescriptor("GROUPNAME", true));
                OCriteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, lookupGroupName, OperatorEnum.EqualTo, initialFilter));
                return GetFramework().Lookups.LookupGroupsReplace(OCriteriaList.ToArray());
            } else if (OWhatToLook == RecordType.Opportunity) {
                CriteriaColumn lookupDescription = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Opportunities.GetMutableEntityFieldDescriptor("Description", true));
                CriteriaColumn lookupCompany = GetFramework().Lookups.GetCriteriaColumn(GetFramework().Opportunities.GetMutableEntityFieldDescriptor("Company", true));

                // Opportunities match when Company or Description equals the filter. Company comes
                // first with Or, and Description closes the chain with End.
                OCriteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, lookupCompany, OperatorEnum.EqualTo, initialFilter));
                OCriteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, lookupDescription, OperatorEnum.EqualTo, initialFilter));

                return GetFramework().Lookups.LookupOpportunitiesReplace(OCriteriaList.ToArray());
            }
            // Any other record type yields null and leaves OCriteriaList unchanged.
            return null;
        }


        /// <summary>
        /// Returns the framework instance as object for the use with an add-in
        /// </summary>
        /// <returns></returns>
        public object GetActFwkAsObject()
        {
            return GetFramework();
        }

        /// <summary>
        /// Returns a list of all fields, which are writable
        /// from the current user permissions
        /// </summary>
        /// <returns>List of Strings with all col names</returns>
        public List<string> GetActFields()
        {
            List<string> retval = new List<string>();
            // Only contact field descriptors are scanned, so company and other entity fields never
            // appear. Read-only fields are dropped, and display names rather than internal names
            // are returned.
            foreach (ContactFieldDescriptor fd in GetFramework().Contacts.GetContactFieldDescriptors()) {
                if (!fd.IsReadOnly) {
                    retval.Add(fd.DisplayName);
                }
            }
            return retval;
        }


        /// <summary>
        /// Clean up everything, and dispose all objects
        /// </summary>
        public void Dispose()
        {
            // Log-off failures are swallowed so that DisposeFramework still runs. An exception
            // from DisposeFramework itself is not caught and reaches the caller.
            try {
                LogOffFramework(GetFramework());
            } catch {
            }
            DisposeFramework(GetFramework());
        }
        #endregion
    }
}
