/*
 * Turns form and mail data into Act! records: scheduled activities, empty contacts and e-mail
 * histories, plus a contact search by e-mail address and comma-joined display names.
 * CreateActivity copies an ActivityFieldData onto a new activity template through the class's
 * getter and setter helpers and saves it. AttachEmailToAct resolves the chosen contacts, groups,
 * companies and opportunities to framework lists by ID before writing one history. It can also
 * pull in each contact's linked company and pending opportunities. Every framework call goes
 * through GetFramework(), so the framework must be connected before any of these methods runs.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database.TableDescriptors;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared;
using Act.Shared.Collections;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Builds and saves one activity from the field data and returns the new activity's ID; a
        /// non-blank attachmentFilePath also attaches that file to the activity.
        /// </summary>
        public Guid CreateActivity(ActivityFieldData a, string attachmentFilePath)
        {
            // The state object only wraps the field data so that its MatchesPriority can serve as
            // the predicate for picking a priority further down.
            ActivityState state = new ActivityState();
            state.FieldData = a;
            ActivityTemplate activityTemplate = GetFramework().Activities.CreateActivity();
            CalendarDelegateGrantor grantor = null;
            Guid userID = Guid.Empty;
            // The organizer is found by comparing each user's contact text with the schedule-for
            // value; the first match wins, and with no match userID stays Guid.Empty and the
            // grantor lookup is made with the empty ID.
            Act.Framework.Users.User[] users = (Act.Framework.Users.User[])GetUserManagerUsers(GetFrameworkUsers(GetFramework()));
            for (int i = 0; i < users.Length; i++)
            {
                Act.Framework.Users.User user = users[i];
                if (StringEquals(GetUserContact(user).ToString(), GetFieldDataScheduleFor(a)))
                {
                    userID = GetUserId(user);
                    break;
                }
            }
            grantor = GetDelegateGrantor(GetCalendarDelegateManager(GetFramework()), userID);
            SetActivityOrganizer(activityTemplate, grantor);
            SetActivityStartTime(activityTemplate, GetFieldDataStartTime(a));
            SetActivityEndTime(activityTemplate, GetFieldDataEndTime(a));
            SetActivityTimeless(activityTemplate, IsFieldDataTimeless(a));
            SetActivityRegarding(activityTemplate, GetFieldDataRegarding(a));
            SetActivityDetails(activityTemplate, GetFieldDataDetails(a));
            // Privacy must be set before the attachment is created, because the attachment reads
            // its private flag back from this template.
            SetTemplateIsPrivate(activityTemplate, GetFieldDataIsPrivate(a));
            SetTemplateLocation(activityTemplate, GetFieldDataLocation(a));
            // FirstOrDefault yields the first priority type the field data matches, or null when
            // none matches.
            SetActivityPriority(activityTemplate, GetActivityPriorityTypes().FirstOrDefault<ActivityPriority>(state.MatchesPriority));
            foreach (Act.Framework.Contacts.Contact contact in a.ContactList)
            {
                AddActivityContact(GetActivityContacts(activityTemplate), contact);
            }
            // Companies, groups and opportunities are each reduced to an ID list and re-fetched
            // through their manager. A list is assigned to the template only when it has at least
            // one ID, so an empty selection leaves that property as the template created it.
            List<Guid> list = new List<Guid>();
            foreach (Company company in a.CompanyList)
            {
                list.Add(company.ID);
            }
            if (list.Count > 0)
            {
                SetTemplateCompanies(activityTemplate, GetCompaniesById(GetCompanyManager(GetFramework()), new SortCriteria[0], list.ToArray()));
            }
            list = new List<Guid>();
            foreach (Group group in a.GroupList)
            {
                list.Add(group.ID);
            }
            if (list.Count > 0)
            {
                SetTemplateGroups(activityTemplate, GetGroupsById(GetFrameworkGroups(GetFramework()), new SortCriteria[0], list.ToArray()));
            }
            list = new List<Guid>();
            foreach (Act.Framework.Opportunities.Opportunity opp in a.OpportunityList)
            {
                list.Add(opp.ID);
            }
            if (list.Count > 0)
            {
                SetTemplateOpportunities(activityTemplate, GetOpportunitiesById(GetFrameworkOpportunities(GetFramework()), new SortCriteria[0], list.ToArray()));
            }
            SetTemplateIsAlarmed(activityTemplate, GetFieldDataIsAlarmed(a));
            SetTemplateLeadMinutes(activityTemplate, GetFieldDataAlarmDuration(a));
            // The activity type is looked up by its name, taken from the field data's type value
            // as a string.
            SetActivityBaseType(activityTemplate, GetActivityTypeByName(GetFramework().Activities, ValueToString(GetFieldDataActivityType(a))));
            if (!IsBlankText(attachmentFilePath))
            {
                Attachment attachment = (Attachment)CreateAttachment(GetFramework().SupplementalFileManager, Act.Framework.SupplementalFiles.AttachmentMate.Activity, attachmentFilePath, GetFileNameOnly(attachmentFilePath), GetTemplateIsPrivate(activityTemplate));
                SetTemplateAttachment(activityTemplate, attachment);
            }
            // The two resource messages bracket the save, so a log missing the second message
            // shows that UpdateActivity did not complete.
            LogMessage(logger, GetResourceString(2522));
            UpdateActivity(activityTemplate);
            LogMessage(logger, GetResourceString(2594));
            // The ID is read from the template after UpdateActivity has run.
            return GetTemplateId(activityTemplate);
        }

        /// <summary>
        /// Saves a contact with no fields set and returns it typed as object; callers must cast it
        /// back to Contact.
        /// </summary>
        public object CreateAndGetEmptyContact()
        {
            LogMessage(logger, GetResourceString(2922));
            object empty = GetFramework().Contacts.CreateContact();
            ((Contact)empty).Update();
            LogMessage(logger, GetResourceString(2978));
            return empty;
        }
        /// <summary>
        /// Saves a new contact that carries only the given full name and returns a set holding just
        /// its ID, in the same form the other lookups use for contact IDs.
        /// </summary>
        public HashSet<Guid> CreateEmptyContact(string fullName)
        {
            logger.Log("Creating and empty contact with name: " + fullName);
            Contact contact = GetFramework().Contacts.CreateContact();
            contact.FullName = fullName;
            contact.Update();
            logger.Log("Contact " + contact.ID.ToString());
            return new HashSet<Guid>() { contact.ID };
        }

        /// <summary>
        /// Writes one history for a mail item and returns its ID. Meetings are skipped and return
        /// Guid.Empty. Any other exception is logged at error level and thrown again to the caller.
        /// </summary>
        public Guid AttachEmailToAct(string sMailPath, string sSubject, string sBodyText, DateTime dtSentDate, List<object> selectedContacts, List<object> selectedCompany, List<object> selectedGroups, List<object> selectedOpportunities, HistoryRecordType historyRecordType, bool HasAttachment, bool IsIncomingMessage, bool Private, bool linkToCompanies, bool linkToOpps)
        {
            try
            {
                if (historyRecordType == HistoryRecordType.Meeting)
                {
                    logger.Log("The type of the record to be added is a meeting and will not be processed!");
                    return Guid.Empty;
                }
                ContactList contacts = null;
                CompanyList companies = null;
                GroupList groups = null;
                OpportunityList opportunitys = null;
                // A missing date (DateTime.MinValue) or a year above 0xdac, that is 3500, is
                // replaced by the current local time. The history then uses this value as both its
                // start and its end.
                if ((dtSentDate == DateTime.MinValue) || (dtSentDate.Year > 0xdac))
                {
                    dtSentDate = DateTime.Now;
                }
                // Each selection is gathered into a HashSet of IDs, so an item picked twice, or
                // reached through two contacts, is fetched only once.
                HashSet<Guid> values = new HashSet<Guid>();
                if (selectedContacts != null)
                {
                    foreach (Contact contact in selectedContacts)
                    {
                        values.Add(contact.ID);
                        if (linkToCompanies)
                        {
                            if (selectedCompany == null)
                            {
                                // Linked companies and pending opportunities are appended to the
                                // lists passed in. A caller that reuses selectedCompany or
                                // selectedOpportunities after this call will see the added items.
                                selectedCompany = new List<object>();
                            }
                            // Only the first linked company is taken. Any exception while reading
                            // it is ignored, so the contact itself is still included.
                            try
                            {
                                CompanyList linkedCompanies = contact.GetLinkedCompany();
                                if (linkedCompanies != null)
                                {
                                    selectedCompany.Add(linkedCompanies[0]);
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (linkToOpps)
                        {
                            if (selectedOpportunities == null)
                            {
                                selectedOpportunities = new List<object>();
                            }
                            OpportunityList opportunities = contact.GetOpportunities(new SortCriteria[0], new Act.Framework.IFilterCriteria[0]);
                            if (opportunities != null)
                            {
                                foreach (Opportunity opportunity in opportunities)
                                {
                                    // Only opportunities whose status is Pending are linked.
                                    // Opportunities in any other status stay off the history.
                                    if (opportunity.Status == OpportunityStatus.Pending)
                                    {
                                        selectedOpportunities.Add(opportunity);
                                    }
                                }
                            }
                        }
                    }
                }
                if (values.Count > 0)
                {
                    contacts = GetFramework().Contacts.GetContactsByID(new SortCriteria[0], values.ToArray<Guid>());
                }
                values = new HashSet<Guid>();
                if (selectedGroups != null)
                {
                    foreach (Group group in selectedGroups)
                    {
                        values.Add(group.ID);
                    }
                }
                if (values.Count > 0)
                {
                    groups = GetFramework().Groups.GetGroupsByID(new SortCriteria[0], values.ToArray<Guid>());
                }
                values = new HashSet<Guid>();
                if (selectedCompany != null)
                {
                    foreach (Company company in selectedCompany)
                    {
                        values.Add(company.ID);
                    }
                }
                if (values.Count > 0)
                {
                    companies = GetFramework().Companies.GetCompaniesByID(new SortCriteria[0], values.ToArray<Guid>());
                }
                values = new HashSet<Guid>();
                if (selectedOpportunities != null)
                {
                    foreach (Opportunity selectedOpportunity in selectedOpportunities)
                    {
                        values.Add(selectedOpportunity.ID);
                    }
                }
                // Description stays null unless a branch below gives it the body text or the link
                // text. Regarding is always the subject.
                string description = null;
                string regarding = sSubject;
                if (values.Count > 0)
                {
                    opportunitys = GetFramework().Opportunities.GetOpportunitiesByID(new SortCriteria[0], values.ToArray<Guid>());
                }
                Attachment attachment = null;
                // For Email, a set HasAttachment stores the mail file as an attachment without a
                // body, and otherwise the body is stored without a file.
                // EmailMessageWithAttachment stores both. The chain that follows sets only the
                // attachment for EmailMessageWithoutAttachment, only the body for
                // EmailMessageTextOnly, and the link text plus the subject for EmailLink. The
                // first two checks are separate ifs, so EmailMessageWithAttachment matches no
                // branch of that chain.
                if (historyRecordType == HistoryRecordType.Email)
                {
                    if (HasAttachment)
                    {
                        // The history attachment is created with its private flag false, whatever
                        // value Private has.
                        attachment = GetFramework().SupplementalFileManager.CreateAttachment(Act.Framework.SupplementalFiles.AttachmentMate.History, sMailPath, Path.GetFileName(sMailPath), false);
                    }
                    else
                    {
                        description = sBodyText;
                    }
                }
                if (historyRecordType == HistoryRecordType.EmailMessageWithAttachment)
                {
                    attachment = GetFramework().SupplementalFileManager.CreateAttachment(Act.Framework.SupplementalFiles.AttachmentMate.History, sMailPath, Path.GetFileName(sMailPath), false);
                    description = sBodyText;
                }
                if (historyRecordType == HistoryRecordType.EmailMessageWithoutAttachment)
                {
                    attachment = GetFramework().SupplementalFileManager.CreateAttachment(Act.Framework.SupplementalFiles.AttachmentMate.History, sMailPath, Path.GetFileName(sMailPath), false);
                }
                else if (historyRecordType == HistoryRecordType.EmailMessageTextOnly)
                {
                    description = sBodyText;
                }
                else if (historyRecordType == HistoryRecordType.EmailLink)
                {
                    description = "View BrataVik_2 for Details.\n" + sSubject;
                }
                // The configuration is loaded from storage again on every call, so a change to the
                // history type takes effect with the next mail.
                ConfigurationItem item = new ConfigManager().LoadConfig();
                HistoryType historyType = null;
                // Incoming mail uses the configured history type by name; when none is configured,
                // a fixed system type is used instead. Outgoing mail always uses sentEmailHistoryType.
                if (IsIncomingMessage)
                {
                    if ((item.historyType == null) || item.historyType.Equals(""))
                    {
                        historyType = new HistoryType(Act.Framework.Histories.SystemHistoryType.EMAIL);
                    }
                    else
                    {
                        historyType = GetFramework().Histories.GetHistoryType(item.historyType);
                    }
                }
                else
                {
                    historyType = sentEmailHistoryType;
                }
                // Any of the four lists can still be null when nothing of that kind was selected.
                // The current user is passed in both user positions.
                Act.Framework.Histories.History history = GetFramework().Histories.CreateHistory(contacts, groups, companies, opportunitys, Guid.Empty, historyType, false, dtSentDate, dtSentDate, regarding, description, attachment, GetFramework().CurrentUser.ID, GetFramework().CurrentUser.ID);
                // Privacy is applied after the history is created, so a second Update is needed to
                // save it.
                history.IsPrivate = Private;
                history.Update();
                return history.ID;
            }
            catch (Exception e)
            {
                logger.Log(e.ToString(), LogLevel.Error);
                throw e;
            }
        }
        /// <summary>
        /// Finds contacts with any Unicode string field exactly equal to any of the given
        /// addresses. When a valid exclusionField is given, contacts whose field equals
        /// exclusionValue are dropped. The method returns an empty list when no criteria could be
        /// built, and null when the lookup yields no contact list or throws. That includes an
        /// unknown exclusion field, which is thrown inside the try and logged here.
        /// </summary>
        public List<object> GetContactsListByEmails(List<string> lstAddress, bool AttachToUsers, string exclusionField, string exclusionValue)
        {
            try
            {
                string strContacts = "";
                foreach (string address in lstAddress)
                {
                    strContacts = strContacts + address + ",  ";
                }
                logger.Log("Looking up contacts with emails: " + strContacts);
                List<Criteria> list = new List<Criteria>();
                List<object> foundContacts = new List<object>();
                ContactFieldDescriptor[] descriptors = GetFramework().Contacts.GetContactFieldDescriptors();
                // One OR criterion is added per address and string field. For example, two
                // addresses and three Unicode string fields give six criteria.
                foreach (string email in lstAddress)
                {
                    foreach (ContactFieldDescriptor descriptor in descriptors)
                    {
                        if (descriptor.ACTFieldType == Act.Framework.Database.FieldDataType.UnicodeString)
                        {
                            list.Add(new Criteria(LogicalOperator.Or, 0, 0, GetFramework().Lookups.GetCriteriaColumn(descriptor), OperatorEnum.EqualTo, email));
                        }
                    }
                }
                if (!string.IsNullOrEmpty(exclusionField) && list.Count > 0)
                {
                    ContactFieldDescriptor exclusionDescriptor = GetFramework().Contacts.GetContactFieldDescriptors().FirstOrDefault((f) => f.Name == exclusionField);
                    if (exclusionDescriptor == null)
                    {
                        throw new Exception("Exclusion field not valid: " + exclusionField);
                    }
                    // The OR block is wrapped in one pair of parentheses, and its last criterion
                    // is joined by And to the added NotEqualTo test. The result reads (a OR b OR
                    // …) AND field <> value.
                    list[0].LeftParentheses = 1;
                    list[list.Count - 1].RightParentheses = 1;
                    list[list.Count - 1].LogicalOperator = LogicalOperator.And;
                    list.Add(new Criteria(LogicalOperator.None, 1, 1, GetFramework().Lookups.GetCriteriaColumn(exclusionDescriptor), OperatorEnum.NotEqualTo, exclusionValue));
                }
                if (list.Count > 0)
                {
                    // The last criterion is set to None, so no joining operator is left dangling
                    // at the end. This applies whether or not the exclusion test was appended.
                    list[list.Count - 1].LogicalOperator = LogicalOperator.None;
                }
                else
                {
                    return new List<object>();
                }
                // The third argument, AttachToUsers, is passed straight to the lookup. The results
                // are copied into a List<object> to match the selection lists taken by
                // AttachEmailToAct.
                ContactList contacts = GetFramework().Lookups.LookupContactsReplace(list.ToArray(), true, AttachToUsers).GetContacts(new SortCriteria[0]);
                if (contacts != null)
                {
                    foreach (Contact contact in contacts)
                    {
                        foundContacts.Add(contact);
                    }
                    logger.Log("Contacts found: " + foundContacts.Count.ToString() + ". Returning...");
                    return foundContacts;
                }
                logger.Log("No contacts found.");
            }
            catch (Exception ex)
            {
                logger.Log("Fatal error while seeking for contacts by email: " + ex.ToString(), LogLevel.Error);
            }
            return null;
        }
        /// <summary>
        /// Joins the opportunities' ToString values with commas and no spaces. A null list, or an
        /// element that is not an Opportunity, makes the method return an empty string instead of a
        /// partial result.
        /// </summary>
        public string GetOpportunityNames(List<object> selectedOpps)
        {
            string oppNames = "";
            try
            {
                int index = 0;
                foreach (Opportunity opp in selectedOpps)
                {
                    oppNames += opp.ToString();
                    index++;
                    // A comma follows every name but the last.
                    if ((selectedOpps.Count > 1) && index < selectedOpps.Count)
                    {
                        oppNames += ",";
                    }
                }
                return oppNames;
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Same joining rule for companies: three companies A, B and C give "A,B,C", and a single
        /// company gives its name alone. Any exception, including from a null list or a wrong
        /// element type, returns an empty string.
        /// </summary>
        public string GetCompanyName(List<object> selectedCompany)
        {
            string compName = "";
            try
            {
                int index = 0;
                foreach (Company company in selectedCompany)
                {
                    compName += company.ToString();
                    index++;
                    if ((selectedCompany.Count > 1) && index < selectedCompany.Count)
                    {
                        compName += ",";
                    }
                }
                return compName;
            }
            catch
            {
            }
            return "";
        }
    }
}
