/*
 * Copies contact data in both directions between an Act database and the default Outlook contacts
 * folder, as one part of the SyncEngine class. In the Act-to-Outlook pass, each contact of a named
 * Act group edited since the last sync is mapped field by field onto a new or existing Outlook
 * ContactItem. That item is tagged with the Act contact ID in a text user property. In the
 * Outlook-to-Act pass, each Outlook contact modified since the last sync goes to
 * SendContactItemToAct, which looks for its Act partner first through that stored ID, then through
 * a duplicate search, and otherwise creates one and writes its ID back to Outlook. Failures on
 * single records are logged and the loops continue, and both passes report a running count through
 * the progress callback and stop early on cancellation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace BrataVik.Shared
{
    /// <summary>
    /// Normalized stuff that needs to sync from Outlook to ACT
    /// </summary>

    public sealed partial class SyncEngine
    {
        /* Write Contacts To Outlook */
        /// <summary>
        /// Sync Act Contacts To Outlook
        /// </summary>
        /// <param name="token"></param>
        /// <param name="progressCallback"></param>
        public void ContactSyncActToOutlook(DateTime originalLastSync, string groupName, bool syncNew, ContactFieldMap map, HashSet<string> fieldsToDupeCheck, string overwriteAction, CancellationToken token, Action<int> progressCallback)
        {
            mLogger.Log(null);
            // The descriptor fetched here is what IsAfterEditDate compares each group member
            // against inside the loop.
            var dateField = mActFramework.Contacts.GetContactFieldDescriptor(null, true);
            // An unset last-sync date (DateTime.MinValue) is replaced by 1 January 1990, so on a
            // first run every contact edited since then counts as changed.
            if (originalLastSync == DateTime.MinValue)
                originalLastSync = new DateTime(1990, 1, 1);

            // The group is matched by exact, case-sensitive name; when several groups share that
            // name, the first one returned is used.
            var group = mActFramework.Groups.GetGroups(null).OfType<Act.Framework.Groups.Group>()
                                          .FirstOrDefault(x => x.Name == groupName);

            // A missing group ends the whole pass with an exception before any contact is touched,
            // so the caller has to handle it.
            if (group == null)
                throw new System.Exception(null + groupName);

            var contactsInGroup = group.GetContacts(System.Array.Empty<Act.Shared.Collections.SortCriteria>());
            Logger.Instance.Log(String.Format(null, contactsInGroup?.Count));

            int progressVal = 0;

            // A null member list makes the pass finish with nothing written and no progress
            // reported.
            if (contactsInGroup != null)
            {
                foreach (Act.Framework.Contacts.Contact cg in contactsInGroup)
                {
                    // o is declared outside the try so the finally block can release whatever
                    // Outlook item this iteration obtained, or null when it never got that far.
                    ContactItem o = null;
                    try
                    {
                        // Cancellation is checked for each member; returning inside the try still
                        // runs the finally, which at this point only has a null item to release.
                        if (token.IsCancellationRequested) return;
                        // The full contact is fetched again by the member's ID and used for all
                        // mapping below; if none comes back, c is null and reading c.ID further
                        // down throws, which the catch logs before the loop moves on.
                        Act.Framework.Contacts.Contact c = mActFramework.Contacts.GetContactsByID(null, cg.ID).FirstOrDefault() as Act.Framework.Contacts.Contact;

                        // The edit-date filter is applied before progress is counted, so
                        // progressVal counts only contacts that are actually considered for
                        // writing.
                        if (!IsAfterEditDate(cg, dateField, originalLastSync)) continue;
                        progressVal++;
                        if (progressCallback != null)
                        {
                            progressCallback(progressVal);
                        }
                        Logger.Instance.Log(String.Format(null, c) + progressVal.ToString());

                        // The lookup uses the Act ID, the same value stored in the user property
                        // when the item was last written.
                        o = GetContactInOutlookById(c.ID);
                        var isNew = false;
                        // With no linked item a blank Outlook contact is created, and isNew
                        // exempts it from the newer-in-Outlook check below; when an item exists
                        // and syncNew is true it is left untouched, so that mode only adds
                        // contacts missing from Outlook.
                        if (o == null)
                        {
                            mLogger.Log(null);
                            o = (ContactItem)OutlookApp.CreateItem(OlItemType.olContactItem);
                            isNew = true;
                        }
                        else if (syncNew)
                        {
                            continue;
                        }

                        // Existing items edited in Outlook after the Act record's last change are
                        // skipped so the Outlook edit is kept; for example an item modified at
                        // 10:05 against an Act record last changed at 10:00 is not overwritten.
                        if (o.LastModificationTime > c.LastModified && !isNew)
                        {
                            mLogger.Log(null);
                            mLogger.Log(null + o.FullName);
                            continue;
                        }

                        // Names are copied directly; every other field is read through the
                        // ContactFieldMap, so the map decides which Act field feeds each Outlook
                        // property.
                        o.FirstName = c.FirstName;
                        o.LastName = c.LastName;
                        o.FullName = c.FullName;

                        // Outlook properties are assigned unconditionally, so any value already
                        // held in Outlook for these fields is replaced by whatever
                        // GetContactFieldValue returns.
                        o.IMAddress = GetContactFieldValue(c, map.IMAddress, mActFramework);
                        o.Department = GetContactFieldValue(c, map.Department, mActFramework);
                        o.WebPage = GetContactFieldValue(c, map.Website, mActFramework);
                        o.BusinessTelephoneNumber = GetContactFieldValue(c, map.PrimaryPhone, mActFramework);
                        o.HomeTelephoneNumber = GetContactFieldValue(c, map.HomePhone, mActFramework);
                        o.MobileTelephoneNumber = GetContactFieldValue(c, map.MobilePhone, mActFramework);
                        o.BusinessFaxNumber = GetContactFieldValue(c, map.FaxPhone, mActFramework);
                        o.OtherTelephoneNumber = GetContactFieldValue(c, map.OtherPhone, mActFramework);
                        o.Email1Address = GetContactFieldValue(c, map.Email1, mActFramework);
                        o.Email2Address = GetContactFieldValue(c, map.Email2, mActFramework);
                        o.Email3Address = GetContactFieldValue(c, map.Email3, mActFramework);

                        o.BusinessAddressStreet = GetContactFieldValue(c, map.BusAddress, mActFramework);
                        o.BusinessAddressCity = GetContactFieldValue(c, map.BusCity, mActFramework);
                        o.BusinessAddressState = GetContactFieldValue(c, map.BusProvince, mActFramework);
                        o.BusinessAddressPostalCode = GetContactFieldValue(c, map.BusPostalCode, mActFramework);
                        o.BusinessAddressCountry = GetContactFieldValue(c, map.BusCountry, mActFramework);

                        o.HomeAddressStreet = GetContactFieldValue(c, map.HomeAddress, mActFramework);
                        o.HomeAddressCity = GetContactFieldValue(c, map.HomeCity, mActFramework);
                        o.HomeAddressState = GetContactFieldValue(c, map.HomeProvince, mActFramework);
                        o.HomeAddressPostalCode = GetContactFieldValue(c, map.HomePostalCode, mActFramework);
                        o.HomeAddressCountry = GetContactFieldValue(c, map.HomeCountry, mActFramework);

                        o.OtherAddressStreet = GetContactFieldValue(c, map.OtherAddress, mActFramework);
                        o.OtherAddressCity = GetContactFieldValue(c, map.OtherCity, mActFramework);
                        o.OtherAddressState = GetContactFieldValue(c, map.OtherProvince, mActFramework);
                        o.OtherAddressPostalCode = GetContactFieldValue(c, map.OtherPostalCode, mActFramework);
                        o.OtherAddressCountry = GetContactFieldValue(c, map.OtherCountry, mActFramework);

                        o.JobTitle = GetContactFieldValue(c, map.JobTitle, mActFramework);
                        o.CompanyName = GetContactFieldValue(c, map.Company, mActFramework);

                        // Reminders are switched off on every item written, new or updated.
                        o.ReminderSet = false;

                        //Add UPN as an extended attribute (this is how we will makeit easy to find and update later
                        o.UserProperties.Add(null, OlUserPropertyType.olText).Value = c.ID.ToString();

                        // Nothing set above reaches the Outlook store until Save, so a failure
                        // before this line leaves a new item unsaved and an existing one unchanged
                        // in the store.
                        o.Save();
                    }
                    catch (System.Exception im)
                    {
                        // Only the exception message is logged here, while the Outlook-to-Act pass
                        // logs the full exception text.
                        mLogger.Log(null + im.Message, LogLevel.ERROR);
                    }
                    finally
                    {
                        // The COM reference is released on every pass, skipped or failed too, so
                        // Outlook items do not pile up during large groups.
                        OutlookHelper.ReleaseComObject(o);
                    }
                }
            }

        }
        /// <summary>
        /// Sync Outlook Contacts to ACT
        /// </summary>
        /// <param name="lastSyncTime"></param>
        /// <param name="token"></param>
        /// <param name="progressCallback"></param>
        public void ContactSyncOutlookToAct(DateTime lastSyncTime, bool syncNew, ContactFieldMap map, HashSet<string> fieldsToDupeCheck, string overwriteAction, CancellationToken token, Action<int> progressCallback)
        {

            // The whole pass runs in one try whose empty catch ends it silently on any error not
            // handled per contact.
            mLogger.Log(null);
            try
            {
                var ns = OutlookApp.GetNamespace(null);
                // Only the default contacts folder of the current profile is read; other contact
                // folders take no part.
                var contactsFolder = ns.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                var dts = null + lastSyncTime.ToString((string)null) + null;
                // Restrict narrows the folder to items admitted by the filter built from
                // lastSyncTime; items outside it never reach SendContactItemToAct.
                Items _contacts = contactsFolder.Items.Restrict(dts);
                int progressVal = 0;

                if (_contacts != null)
                {
                    foreach (object item in _contacts)
                    {


                        // Cancellation breaks rather than returns, so the release calls after the
                        // loop still run.
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        // Distribution lists share the folder and are not contacts.
                        ContactItem contact = item as ContactItem;
                        // Items that are not ContactItem are skipped before progress is counted.
                        if (contact == null)
                        {
                            continue;
                        }

                        // progressVal counts every contact item handed on, whether or not
                        // SendContactItemToAct succeeds or changes anything.
                        progressVal++;

                        if (progressCallback != null)
                        {
                            progressCallback(progressVal);
                        }

                        try
                        {
                            SendContactItemToAct(contact, syncNew, map, fieldsToDupeCheck, overwriteAction);
                        }
                        catch (System.Exception im)
                        {
                            // A failure on one contact is logged and the loop moves on, as in the
                            // Act-to-Outlook direction.
                            mLogger.Log(im.ToString(), LogLevel.ERROR);
                        }
                    }
                    // Release runs from the innermost object outwards: the filtered items, then
                    // the folder, then the namespace.
                    OutlookHelper.ReleaseComObject(_contacts);
                }
                OutlookHelper.ReleaseComObject(contactsFolder);
                OutlookHelper.ReleaseComObject(ns);
            }
            catch
            {
                //Outlook is Busy - (i've encountered issues with Exchange Data Retrieval here)
            }
        }

        #region Sync Outlook -> Act Items
        /// <summary>
        /// Sync each Outlook Contact to a matching ACT contact via the UIDDupeItems updating the field FullName, FirstName, LastName, Company
        /// and the phone numbers and UID field.
        /// </summary>
        /// <param name="contact">The ContactItem (a windows COM object conrtol) representing an individual contact in Outlook</param>
        /// <param name="syncNewOnly">Determines if primary Sync should be performed or if just New/UID should be updated</param>
        public void SendContactItemToAct(ContactItem contact, bool syncNewOnly, ContactFieldMap map, HashSet<string> fieldsToDupeCheck, string overwriteAction)
        {
            //All of your syncing happens here
            Logger.Instance.Log(null + contact.FullName);
            // All Outlook properties are read once into a ContactFieldObject, and the duplicate
            // search and the update work from this snapshot instead of the COM item; it also
            // carries Birthday and the mailing address, which the Act-to-Outlook pass does not
            // write back.
            var cItem = new ContactFieldObject()
            {
                FullName = contact.FullName,
                Birthday = contact.Birthday,
                IMAddress = contact.IMAddress,
                Department = contact.Department,
                Website = contact.WebPage,
                Company = contact.CompanyName,
                Email1 = contact.Email1Address,
                Email2 = contact.Email2Address,
                Email3 = contact.Email3Address,
                BusAddress = contact.BusinessAddressStreet,
                HomeAddress = contact.HomeAddressStreet,
                MailingAddress = contact.MailingAddressStreet,
                OtherAddress = contact.OtherAddressStreet,
                BusCity = contact.BusinessAddressCity,
                HomeCity = contact.HomeAddressCity,
                MailingCity = contact.MailingAddressCity,
                OtherCity = contact.OtherAddressCity,
                BusProvince = contact.BusinessAddressState,
                HomeProvince = contact.HomeAddressState,
                MailingProvince = contact.MailingAddressState,
                OtherProvince = contact.OtherAddressState,
                BusPostalCode = contact.BusinessAddressPostalCode,
                HomePostalCode = contact.HomeAddressPostalCode,
                MailingPostalCode = contact.MailingAddressPostalCode,
                OtherPostalCode = contact.OtherAddressPostalCode,
                BusCountry = contact.BusinessAddressCountry,
                HomeCountry = contact.HomeAddressCountry,
                MailingCountry = contact.MailingAddressCountry,
                OtherCountry = contact.OtherAddressCountry,
                PrimaryPhone = contact.BusinessTelephoneNumber,
                HomePhone = contact.HomeTelephoneNumber,
                MobilePhone = contact.MobileTelephoneNumber,
                FaxPhone = contact.BusinessFaxNumber,
                OtherPhone = contact.OtherTelephoneNumber,
                JobTitle = contact.JobTitle
            };
            Logger.Instance.Log(null);
            Logger.Instance.Log(null);

            // Check and see if we are able to find a "master" contact to match against:
            //#1: Check to see if we are  an existing exchange contact (based on
            var dupeContacts = GetContactLinkedToOutlookContactID(contact);
            // Matching runs in a fixed order: the Act ID stored on the Outlook item wins, and only
            // when it is missing or points at no Act contact is the field-based duplicate search
            // tried.
            if (dupeContacts == null || dupeContacts.Count == 0)
            {
                dupeContacts = FindDuplicateContact(map, fieldsToDupeCheck, cItem);
            }

            // If no dupe was found, create an empty contact in ACT and blindly overwrite 
            if (dupeContacts == null || dupeContacts.Count == 0)
            {
                // With no match by either route, the contact is created in Act and filled by a
                // full overwrite, and its new ID is stored on the Outlook item so the next run
                // takes the linked path instead of searching again.
                Logger.Instance.Log(null);

                dupeContacts = CreateEmptyContact(cItem.FullName);

                Guid cid = UpdateContact(dupeContacts, map, cItem, UpdateType.Overwrite, null, null, null);
                //Write UID Back to Outlook
                contact.UserProperties.Add(null, OlUserPropertyType.olText).Value = cid.ToString();
                // Save persists the new user property; without it the link would not be stored and
                // the next run would search or create again.
                contact.Save();
                Logger.Instance.Log(null + cItem.FullName);
                return;
            }

            // With syncNewOnly, matched contacts are left alone, so only unmatched ones get
            // created.
            if (syncNewOnly)
            {
                return;
            }

            //compare dates by UID
            var origDate = mActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], dupeContacts.ToArray())[0].LastModified;
            var currDate = contact.LastModificationTime;
            // Only the first contact returned for the matched IDs supplies the Act edit date; when
            // it is newer than the Outlook item's last change, the Act record is kept and nothing
            // is updated.
            if (origDate > currDate)
            {
                mLogger.Log(null);
                return;
            }

            Logger.Instance.Log(null + dupeContacts.Count.ToString() + null + overwriteAction);
            //Always Overwrite
            if (overwriteAction == null)
            {
                UpdateContact(dupeContacts, map, cItem, UpdateType.Overwrite, null, null, null);
                Logger.Instance.Log(null);
                return;
            }
            //Always do not Overwrite
            else if (overwriteAction == null)
            {
                UpdateContact(dupeContacts, map, cItem, UpdateType.OverwriteIfBlank, null, null, null);
                Logger.Instance.Log(null);
                return;
            }
            //Ask always (Default)
            else
            {
                // This remaining choice only logs and returns, so no Act data is changed on this
                // path.
                Logger.Instance.Log(null);
                return;
            }
        }
        #endregion
        /// <summary>
        /// Returns the Act contact IDs matching the ID stored in the Outlook item's text user
        /// property, or null when the property is absent, holds no value, or names no existing Act
        /// contact; null sends the caller on to the duplicate search.
        /// </summary>
        private HashSet<Guid> GetContactLinkedToOutlookContactID(ContactItem contact)
        {
            object fldValue = null;
            HashSet<Guid> cids = new HashSet<Guid>();
            // Check if the user has attributed the UUP ID to this record
            // Check if record has been tagged with Name ID
            UserProperty uidField = contact.UserProperties.Find(null, OlUserPropertyType.olText);
            if (uidField != null)
            {
                fldValue = uidField.Value;
            }

            if (fldValue == null)
            {
                return null;
            }
            // Guid.Parse throws a FormatException on text that is not a GUID; the exception leaves
            // this method, and in the Outlook-to-Act pass it is logged for that contact.
            Guid cid = Guid.Parse(fldValue.ToString());
            Act.Framework.Contacts.ContactList c = mActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], cid);
            if (c == null || c.Count == 0)
            {
                return null;
            }

            var foundIds = (from cont in c
                         select cont.ID).ToList();
            // The IDs go into a HashSet, so a repeated ID appears only once.
            cids.UnionWith(foundIds);
            return cids;
        }
        /// <summary>
        /// Creates and saves an Act contact holding only the full name, returning its ID in a
        /// one-element set so it can be passed wherever a matched set is expected.
        /// </summary>
        public HashSet<Guid> CreateEmptyContact(string fullName)
        {
            mLogger.Log(null + fullName);
            Act.Framework.Contacts.Contact newCont = mActFramework.Contacts.CreateContact();
            newCont.FullName = fullName;
            // Update persists the new contact before its ID is read and returned for writing back
            // to Outlook.
            newCont.Update();
            mLogger.Log(null + newCont.ID.ToString());
            return new HashSet<Guid> { newCont.ID };
        }
        /// <summary>
        /// Links an Act contact to a company, to groups or to opportunities depending on
        /// recordType; records must be a List&lt;object&gt; of the matching Act type, and any other
        /// recordType has no effect.
        /// </summary>
        private void LinkContactToRecords(Act.Framework.Contacts.Contact contact, object records, Act.Framework.RecordType recordType)
        {
            // A null records argument means nothing to link and returns before any cast.
            if (records == null)
            {
                return;
            }

            try
            {
                // Company links use only the first list element; an empty list makes objs[0]
                // throw, which the catch below logs.
                if (recordType == Act.Framework.RecordType.Company) //Company Filter
                {
                    // The cast to List<object> throws when records is any other type, including an
                    // array, and that too ends in the catch.
                    List<object> objs = (List<object>)records;
                    //link the Contact to the Company
                    ActEngine.ActProcessor.LinkContactToCompany(contact, (Act.Framework.Companies.Company)objs[0]);
                    //Update the edited Date(to trigger the sync)
                    ActEngine.ActProcessor.UpdateEntity(contact);
                }
                else if (recordType == Act.Framework.RecordType.Group) //Group Filter
                {
                    //if the object is a list, loop through them and add + item
                    foreach (Act.Framework.Groups.Group g in (List<object>)records)
                    {
                        //Link the Contact to the Group using the new method
                        ActEngine.ActProcessor.AppendStaticContacts(g, ActEngine.ActProcessor.GetContactAsList(mActFramework.Contacts, contact));

                        //Update the edited Date (to trigger the sync)
                        ActEngine.ActProcessor.UpdateEntity(g);
                    }
                }
                else if (recordType == Act.Framework.RecordType.Opportunity) //Opportunity Filter
                {
                    //if the object is a list, loop through them and add + item
                    foreach (Act.Framework.Opportunities.Opportunity p in (List<object>)records)
                    {
                        //2-way Sync
                        ActEngine.ActProcessor.UpdateOpportunityContacts(p, new Guid[] { contact.ID }, new Guid[] { });

                        //Update the edited Date (to trigger the sync)
                        ActEngine.ActProcessor.UpdateEntity(p);
                    }
                }
            }
            catch (System.Exception z)
            {
                // Errors are logged and swallowed, so a failed link does not stop the caller;
                // links made before the failure, such as earlier groups in the list, stay in
                // place.
                mLogger.Log(z.ToString(), LogLevel.ERROR);
            }
        }
    }
}
