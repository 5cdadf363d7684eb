/*
 * Creates or updates a calendar activity from field data and returns its id. When a non-empty id
 * resolves to an instance that is neither deleted nor cleared, that activity is overwritten in
 * place and saved. Otherwise a new activity is built from the same fields, given a type through a
 * chain of fallbacks, and saved. Both paths turn recipient strings into contacts: matches are
 * collected as distinct ids, and the current user's own contact is used when nothing matches. A
 * small helper at the end returns a shallow copy of a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Contacts;
using BrataVik.Shared;
using Act.Shared.Collections;

namespace BrataVik.ActEngine
{
    public sealed partial class ActProcessor
    {
        /// <summary>
        /// Both `a` and `a.Recipients` must be non-null, because the recipient loop enumerates the
        /// list directly. The returned id belongs to whichever activity was saved, either the
        /// existing one or the newly created one.
        /// </summary>
        public Guid CreateOrUpdateActivity(ActivityFieldData a, Guid activityId)
        {
            ActivityTemplate activityTemplate = null;
            CalendarDelegateGrantor templateOrganizer;
            HashSet<Guid> templateContactIds;
            ActivityType activityType;
            ActivityList activityList;
            Activity activity;
            CalendarDelegateGrantor activityOrganizer;
            HashSet<Guid> activityContactIds;
            ActivityType newActivityType;

            // An empty id skips the lookup entirely and goes straight to creation.
            if (GuidsDiffer(activityId, Guid.Empty))
            {
                activityList = GetActivityInstancesByActivityId(GetActivityManager(GetFramework()), new Guid[] { activityId });
                // A null or empty lookup result falls through to creation without logging
                // anything. Only the deleted or cleared case below writes a log message first.
                if (activityList != null && GetActivityCount(activityList) != 0)
                {
                    activity = GetActivityAt(activityList, 0);
                    // A deleted or cleared instance is never edited. Execution logs at the next
                    // statement after this block and then creates a new activity, so the caller
                    // gets back a different id from the one it passed in.
                    if (!IsActivityDeleted(activity) && !IsActivityCleared(activity))
                    {
                        activityContactIds = new HashSet<Guid>();
                        // The organizer is always replaced with the current user's delegate
                        // grantor, whoever organized the activity before.
                        activityOrganizer = GetDelegateGrantor(GetCalendarDelegateManager(GetFramework()), GetUserId(GetCurrentUser(GetFramework())));
                        SetActivityOrganizer(activity, activityOrganizer);
                        SetActivityStartTime(activity, GetFieldDataStartTime(a));
                        SetActivityEndTime(activity, GetFieldDataEndTime(a));
                        SetActivityTimeless(activity, IsFieldDataTimeless(a));
                        SetActivityRegarding(activity, GetFieldDataRegarding(a));
                        SetActivityDetails(activity, GetFieldDataDetails(a));
                        SetActivityIsPrivate(activity, GetFieldDataIsPrivate(a));
                        SetActivityLocation(activity, GetFieldDataLocation(a));
                        // One recipient string can match several contacts, and every match is
                        // added. For example, a string that matches two contacts adds two ids. The
                        // HashSet stores each contact only once, even when several recipients
                        // match the same contact.
                        foreach (string recipient in a.Recipients)
                        {
                            if (IsNullOrEmpty(recipient))
                            {
                                continue;
                            }
                            ContactList contacts = FindContactsByAnyField(recipient);
                            if (contacts == null)
                            {
                                continue;
                            }
                            // The enumerator is walked by hand. The finally block disposes it when
                            // it implements IDisposable, so it is released even if a cast or id
                            // read throws.
                            IEnumerator enumerator = (IEnumerator)GetDataListEnumerator(contacts);
                            try
                            {
                                while (EnumeratorMoveNext(enumerator))
                                {
                                    Contact contact = (Contact)GetEnumeratorCurrent(enumerator);
                                    activityContactIds.Add(GetEntityId(contact));
                                }
                            }
                            finally
                            {
                                IDisposable disposable = enumerator as IDisposable;
                                if (disposable != null)
                                {
                                    DisposeObject(disposable);
                                }
                            }
                        }
                        // With no resolved contacts, the activity still gets one: the current
                        // user's contact.
                        if (GetGuidSetCount(activityContactIds) == 0)
                        {
                            AddActivityContact(GetActivityContacts(activity), GetUserContact(GetCurrentUser(GetFramework())));
                        }
                        else
                        {
                            foreach (Guid contactId in activityContactIds)
                            {
                                // Each id is fetched again by itself with no sort criteria, and
                                // the first result is attached.
                                AddActivityContact(GetActivityContacts(activity), GetContactAt(GetContactsById(GetContactManager(GetFramework()), new SortCriteria[0], new Guid[] { contactId }), 0));
                            }
                        }
                        SetActivityIsAlarmed(activity, GetFieldDataIsAlarmed(a));
                        SetActivityLeadMinutes(activity, GetFieldDataAlarmDuration(a));
                        // The type is looked up by name. On this path a null result or the same
                        // type reference leaves the current type untouched, and there is no
                        // fallback as on the creation path.
                        newActivityType = (ActivityType)GetActivityTypeByName(GetActivityManager(GetFramework()), ValueToString(GetFieldDataActivityType(a)));
                        if (newActivityType != null && !ReferenceEquals(GetActivityBaseType(activity), newActivityType))
                        {
                            SetActivityBaseType(activity, newActivityType);
                        }
                        LogMessage(logger, GetResourceString(2522));
                        // Saving happens only after every field, contact and type change above has
                        // been applied.
                        UpdateActivity(activity);
                        LogMessage(logger, (string)GetLanguageString(GetLanguageSelector(), GetResourceString(2562)));
                        return GetActivityId(activity);
                    }
                    LogMessage(logger, GetResourceString(2326));
                }
            }

            // Creation is reached for an empty id, an id that finds nothing, or an instance that
            // is deleted or cleared.
            activityTemplate = (ActivityTemplate)CreateActivity(GetActivityManager(GetFramework()));
            templateContactIds = new HashSet<Guid>();
            templateOrganizer = GetDelegateGrantor(GetCalendarDelegateManager(GetFramework()), GetUserId(GetCurrentUser(GetFramework())));
            SetActivityOrganizer(activityTemplate, templateOrganizer);
            SetActivityStartTime(activityTemplate, GetFieldDataStartTime(a));
            SetActivityEndTime(activityTemplate, GetFieldDataEndTime(a));
            SetActivityTimeless(activityTemplate, IsFieldDataTimeless(a));
            SetActivityRegarding(activityTemplate, GetFieldDataRegarding(a));
            SetActivityDetails(activityTemplate, GetFieldDataDetails(a));
            SetTemplateIsPrivate(activityTemplate, GetFieldDataIsPrivate(a));
            SetTemplateLocation(activityTemplate, GetFieldDataLocation(a));
            // The recipient handling repeats the update path: empty strings and null searches are
            // skipped, and ids are collected without duplicates.
            foreach (string recipient in a.Recipients)
            {
                if (IsNullOrEmpty(recipient))
                {
                    continue;
                }
                ContactList contacts = FindContactsByAnyField(recipient);
                if (contacts == null)
                {
                    continue;
                }
                IEnumerator enumerator = (IEnumerator)GetDataListEnumerator(contacts);
                try
                {
                    while (EnumeratorMoveNext(enumerator))
                    {
                        Contact contact = (Contact)GetEnumeratorCurrent(enumerator);
                        templateContactIds.Add(GetEntityId(contact));
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        DisposeObject(disposable);
                    }
                }
            }
            // As on the update path, the current user's contact is attached when no recipient
            // resolved.
            if (GetGuidSetCount(templateContactIds) == 0)
            {
                AddActivityContact(GetActivityContacts(activityTemplate), GetUserContact(GetCurrentUser(GetFramework())));
            }
            else
            {
                foreach (Guid contactId in templateContactIds)
                {
                    AddActivityContact(GetActivityContacts(activityTemplate), GetContactAt(GetContactsById(GetContactManager(GetFramework()), new SortCriteria[0], new Guid[] { contactId }), 0));
                }
            }
            SetTemplateIsAlarmed(activityTemplate, GetFieldDataIsAlarmed(a));
            SetTemplateLeadMinutes(activityTemplate, GetFieldDataAlarmDuration(a));
            activityType = (ActivityType)GetActivityTypeByName(GetActivityManager(GetFramework()), ValueToString(GetFieldDataActivityType(a)));
            // Fallback order for the type: the name lookup first, then the standard Meeting type
            // when the name equals resource string 2580, otherwise the first entry of
            // GetActivityTypes. An empty type array would throw at index 0.
            if (activityType == null)
            {
                if (StringEquals(GetFieldDataActivityType(a), GetResourceString(2580)))
                {
                    activityType = (ActivityType)GetActivityTypeByStandard(GetActivityManager(GetFramework()), StandardActivityType.Meeting);
                }
                else
                {
                    activityType = (ActivityType)((object[])GetActivityTypes(GetActivityManager(GetFramework())))[0];
                }
            }
            // A type is always assigned on this path before the save.
            SetActivityBaseType(activityTemplate, activityType);
            LogMessage(logger, GetResourceString(2522));
            UpdateActivity(activityTemplate);
            LogMessage(logger, GetResourceString(2594));
            // Reading the saved activity back by its id acts as a check. A failure is only logged
            // at error level, and the id is still returned.
            try
            {
                GetActivityAt(GetActivityInstancesByActivityId(GetActivityManager(GetFramework()), new Guid[] { GetTemplateId(activityTemplate) }), 0);
            }
            catch
            {
                LogMessage(logger, GetResourceString(2658), LogLevel.Error);
            }
            return GetTemplateId(activityTemplate);
        }

        /// <summary>
        /// Returns a new list holding the same element references in the same order. Elements are
        /// not copied, and a null argument throws when GetEnumerator is called on it.
        /// </summary>
        public List<object> CreateCopyOfList(List<object> selectedObjects)
        {
            List<object> list = new List<object>();
            using (List<object>.Enumerator enumerator = selectedObjects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    list.Add(enumerator.Current);
                }
            }
            return list;
        }
    }
}
