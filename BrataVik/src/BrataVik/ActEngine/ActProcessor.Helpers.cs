/*
 * Wraps single Act framework operations (property reads and writes, manager lookups, list access,
 * comparisons and parsing) in internal static helpers for ActProcessor, so callers that hold Act
 * objects as plain object references can still use them. Each helper casts its arguments to one
 * concrete type and does one get, set or call, with no fields and no shared state. Because return
 * types line up, the helpers chain: GetFrameworkGroups feeds GetGroupsById, whose result goes to
 * SetTemplateGroups, and GetGuidListToArray supplies the Guid[] that the *ById lookups cast to. A
 * wrong argument type throws InvalidCastException at the cast, before any framework code runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared.Collections;

using BrataVik.Lang;
using BrataVik.Shared;

namespace BrataVik.ActEngine
{
	public sealed partial class ActProcessor
	{
		/// <summary>
		/// A null regarding passes the string cast and is assigned as null, while a non-string
		/// value throws InvalidCastException; the activity only needs to be an ActivityBase.
		/// </summary>
		internal static void SetActivityRegarding(object activity, object regarding)
		{
			((ActivityBase) activity).Regarding = (string) regarding;
		}

		internal static object GetFieldDataDetails(object fieldData)
		{
			return ((ActivityFieldData) fieldData).Details;
		}

		internal static void SetActivityDetails(object activity, object details)
		{
			((ActivityBase) activity).Details = (string) details;
		}

		internal static bool GetFieldDataIsPrivate(object fieldData)
		{
			return ((ActivityFieldData) fieldData).IsPrivate;
		}

		/// <summary>
		/// This cast is to Activity, not ActivityBase, so an ActivityTemplate passed here fails the
		/// cast; templates go through SetTemplateIsPrivate instead, and the same split applies to
		/// Location, IsAlarmed and LeadMinutes.
		/// </summary>
		internal static void SetActivityIsPrivate(object activity, bool isPrivate)
		{
			((Activity) activity).IsPrivate = isPrivate;
		}

		internal static object GetFieldDataLocation(object fieldData)
		{
			return ((ActivityFieldData) fieldData).Location;
		}

		internal static void SetActivityLocation(object activity, object location)
		{
			((Activity) activity).Location = (string) location;
		}

		/// <summary>
		/// The returned enumerator is used with EnumeratorMoveNext, then GetEnumeratorCurrent, and
		/// released through DisposeObject when it is IDisposable.
		/// </summary>
		internal static object GetDataListEnumerator(object dataList)
		{
			return ((DataList) dataList).GetEnumerator();
		}

		internal static object GetEnumeratorCurrent(object enumerator)
		{
			// By the IEnumerator contract, Current is valid only after MoveNext has returned true,
			// so EnumeratorMoveNext must run first for each element.
			return ((IEnumerator) enumerator).Current;
		}

		internal static bool EnumeratorMoveNext(object enumerator)
		{
			return ((IEnumerator) enumerator).MoveNext();
		}

		/// <summary>
		/// Any IDisposable is accepted; a value that does not implement it throws
		/// InvalidCastException instead of being ignored.
		/// </summary>
		internal static void DisposeObject(object disposable)
		{
			((IDisposable) disposable).Dispose();
		}

		/// <summary>
		/// The set holds each Guid once, so adding the same id twice leaves Count at 1; the count
		/// is of distinct ids.
		/// </summary>
		internal static int GetGuidSetCount(object guidSet)
		{
			return ((HashSet<Guid>) guidSet).Count;
		}

		internal static object GetActivityContacts(object activity)
		{
			return ((ActivityBase) activity).ActivityContacts;
		}

		/// <summary>
		/// The ids must already be a Guid[]; passing a List&lt;Guid&gt; fails the cast, so
		/// GetGuidListToArray is the step that bridges a collected list to this lookup.
		/// </summary>
		internal static object GetContactsById(object contactManager, object sortCriteria, object ids)
		{
			return ((ContactManager) contactManager).GetContactsByID((SortCriteria[]) sortCriteria, (Guid[]) ids);
		}

		internal static object GetContactAt(object contactList, int index)
		{
			return ((ContactList) contactList)[index];
		}

		/// <summary>
		/// Returns whatever int the collection's Add produces; the contact must be a Contact, such
		/// as one read through GetContactAt.
		/// </summary>
		internal static int AddActivityContact(object activityContacts, object contact)
		{
			return ((ActivityContactCollection) activityContacts).Add((Contact) contact);
		}

		internal static bool GetFieldDataIsAlarmed(object fieldData)
		{
			return ((ActivityFieldData) fieldData).IsAlarmed;
		}

		internal static void SetActivityIsAlarmed(object activity, bool isAlarmed)
		{
			((Activity) activity).IsAlarmed = isAlarmed;
		}

		internal static int GetFieldDataAlarmDuration(object fieldData)
		{
			// The int read here has the same type as the leadMinutes parameter of
			// SetActivityLeadMinutes and SetTemplateLeadMinutes, so it can be passed straight to
			// either.
			return ((ActivityFieldData) fieldData).AlarmDuration;
		}

		internal static void SetActivityLeadMinutes(object activity, int leadMinutes)
		{
			((Activity) activity).LeadMinutes = leadMinutes;
		}

		internal static object GetFieldDataActivityType(object fieldData)
		{
			return ((ActivityFieldData) fieldData).ActivityType;
		}

		internal static object GetActivityTypeByName(object activityManager, object name)
		{
			// Looks up the type by its name string; GetActivityTypeByStandard below is the
			// overload that takes a StandardActivityType value instead.
			return ((ActivityManager) activityManager).GetActivityType((string) name);
		}

		internal static object GetActivityBaseType(object activity)
		{
			return ((ActivityBase) activity).Type;
		}

		internal static void SetActivityBaseType(object activity, object activityType)
		{
			((ActivityBase) activity).Type = (ActivityType) activityType;
		}

		internal static void UpdateActivity(object activity)
		{
			((ActivityBase) activity).Update();
		}

		internal static object GetLanguageSelector()
		{
			return LanguageSelector.GetInstance;
		}

		internal static object GetLanguageString(object languageSelector, object key)
		{
			return ((LanguageSelector) languageSelector).GetString((string) key);
		}

		internal static Guid GetActivityId(object activity)
		{
			return ((Activity) activity).ActivityId;
		}

		internal static void SetTemplateIsPrivate(object template, bool isPrivate)
		{
			((ActivityTemplate) template).IsPrivate = isPrivate;
		}

		internal static void SetTemplateLocation(object template, object location)
		{
			((ActivityTemplate) template).Location = (string) location;
		}

		internal static void SetTemplateIsAlarmed(object template, bool isAlarmed)
		{
			((ActivityTemplate) template).IsAlarmed = isAlarmed;
		}

		internal static void SetTemplateLeadMinutes(object template, int leadMinutes)
		{
			((ActivityTemplate) template).LeadMinutes = leadMinutes;
		}

		internal static bool StringEquals(object left, object right)
		{
			// String == compares contents ordinally and is case-sensitive: "Call" and "call"
			// differ, while two null values count as equal.
			return (string) left == (string) right;
		}

		internal static object GetActivityTypeByStandard(object activityManager, StandardActivityType standardType)
		{
			return ((ActivityManager) activityManager).GetActivityType(standardType);
		}

		internal static object GetActivityTypes(object activityManager)
		{
			return ((ActivityManager) activityManager).GetActivityTypes();
		}

		internal static Guid GetTemplateId(object template)
		{
			return ((ActivityTemplate) template).ActivityId;
		}

		internal static object GetFrameworkUsers(object framework)
		{
			return ((ActFramework) framework).Users;
		}

		internal static object GetUserManagerUsers(object userManager)
		{
			return ((UserManager) userManager).Users;
		}

		internal static object GetFieldDataScheduleFor(object fieldData)
		{
			return ((ActivityFieldData) fieldData).ScheduleFor;
		}

		/// <summary>
		/// Unboxing requires priority to be a boxed ActivityPriority; a null reference throws
		/// NullReferenceException at the unbox.
		/// </summary>
		internal static void SetActivityPriority(object activity, object priority)
		{
			((ActivityBase) activity).Priority = (ActivityPriority) priority;
		}

		internal static int GetGuidListCount(object guidList)
		{
			return ((List<Guid>) guidList).Count;
		}

		internal static object GetGuidListToArray(object guidList)
		{
			// ToArray copies into a new array, so later changes to the list do not reach the array
			// already passed to a lookup.
			return ((List<Guid>) guidList).ToArray();
		}

		internal static object GetCompaniesById(object companyManager, object sortCriteria, object ids)
		{
			return ((CompanyManager) companyManager).GetCompaniesByID((SortCriteria[]) sortCriteria, (Guid[]) ids);
		}

		/// <summary>
		/// Takes the CompanyList produced by GetCompaniesById; the groups and opportunities setters
		/// below follow the same lookup-then-set pattern.
		/// </summary>
		internal static void SetTemplateCompanies(object template, object companies)
		{
			((ActivityTemplate) template).SetCompanies((CompanyList) companies);
		}

		internal static object GetFrameworkGroups(object framework)
		{
			return ((ActFramework) framework).Groups;
		}

		internal static object GetGroupsById(object groupManager, object sortCriteria, object ids)
		{
			return ((GroupManager) groupManager).GetGroupsByID((SortCriteria[]) sortCriteria, (Guid[]) ids);
		}

		internal static void SetTemplateGroups(object template, object groups)
		{
			((ActivityTemplate) template).SetGroups((GroupList) groups);
		}

		internal static object GetFrameworkOpportunities(object framework)
		{
			return ((ActFramework) framework).Opportunities;
		}

		internal static object GetOpportunitiesById(object opportunityManager, object sortCriteria, object ids)
		{
			return ((OpportunityManager) opportunityManager).GetOpportunitiesByID((SortCriteria[]) sortCriteria, (Guid[]) ids);
		}

		internal static void SetTemplateOpportunities(object template, object opportunities)
		{
			((ActivityTemplate) template).SetOpportunities((OpportunityList) opportunities);
		}

		internal static bool IsBlankText(object text)
		{
			// True for null, "" and whitespace-only text such as "  \t"; IsNullOrEmpty further
			// down returns false for that last case.
			return string.IsNullOrWhiteSpace((string) text);
		}

		internal static object GetSupplementalFileManager(object framework)
		{
			return ((ActFramework) framework).SupplementalFileManager;
		}

		internal static object GetFileNameOnly(object path)
		{
			// Keeps only the part after the last directory separator, so "C:\docs\plan.pdf" yields
			// "plan.pdf"; a null path gives null.
			return Path.GetFileName((string) path);
		}

		internal static bool GetTemplateIsPrivate(object template)
		{
			return ((ActivityTemplate) template).IsPrivate;
		}

		internal static object CreateAttachment(object supplementalFileManager, AttachmentMate attachmentMate, object fileName, object displayName, bool personal)
		{
			// The personal flag is a plain bool, so a template's privacy read through
			// GetTemplateIsPrivate can be passed straight in.
			return ((SupplementalFileManager) supplementalFileManager).CreateAttachment(attachmentMate, (string) fileName, (string) displayName, personal);
		}

		internal static void SetTemplateAttachment(object template, object attachment)
		{
			((ActivityTemplate) template).Attachment = (Attachment) attachment;
		}

		internal static object CreateContact(object contactManager)
		{
			return ((ContactManager) contactManager).CreateContact();
		}

		internal static object GetContactAsList(object contactManager, object contact)
		{
			return ((ContactManager) contactManager).GetContactAsContactList((Contact) contact);
		}

		internal static void AppendStaticContacts(object group, object contacts)
		{
			((Group) group).AppendStaticContacts((ContactList) contacts);
		}

		internal static void UpdateOpportunityContacts(object opportunity, object addedIds, object removedIds)
		{
			((Opportunity) opportunity).UpdateContacts((Guid[]) addedIds, (Guid[]) removedIds);
		}

		internal static object GetPropertyValue(object propertyDescriptor, object component)
		{
			// Reads through the component model, so the same code path works for any property that
			// a field descriptor exposes.
			return ((PropertyDescriptor) propertyDescriptor).GetValue(component);
		}

		internal static bool StringNotEquals(object left, object right)
		{
			return (string) left != (string) right;
		}

		internal static bool DateTimeNotEquals(DateTime left, DateTime right)
		{
			// DateTime inequality compares only Ticks and ignores Kind, so a UTC value and a local
			// value with the same ticks count as equal here.
			return left != right;
		}

		internal static bool DecimalNotEquals(decimal left, decimal right)
		{
			// Decimal comparison is by numeric value, so 1.0m and 1.00m are equal and this returns
			// false even though their scales differ.
			return left != right;
		}

		internal static void DisposeFramework(object framework)
		{
			((ActFramework) framework).Dispose();
		}

		internal static object ToLowerText(object text)
		{
			// ToLower follows the current culture, so results for some letters depend on the
			// machine's culture setting.
			return ((string) text).ToLower();
		}

		internal static object GetGroupFieldDescriptors(object groupManager)
		{
			return ((GroupManager) groupManager).GetGroupFieldDescriptors();
		}

		internal static object GetCompanyFieldDescriptors(object companyManager)
		{
			return ((CompanyManager) companyManager).GetCompanyFieldDescriptors();
		}

		internal static object GetOpportunityFieldDescriptors(object opportunityManager)
		{
			return ((OpportunityManager) opportunityManager).GetOpportunityFieldDescriptors();
		}

		internal static object GetFrameworkHistories(object framework)
		{
			return ((ActFramework) framework).Histories;
		}

		internal static object GetHistoryTypeByName(object historyManager, object name)
		{
			return ((HistoryManager) historyManager).GetHistoryType((string) name);
		}

		internal static object GetHistoryTypesFiltered(object historyManager, bool first, bool second)
		{
			return ((HistoryManager) historyManager).GetHistoryTypes(first, second);
		}

		internal static int GetHistoryTypeId(object historyType)
		{
			return ((HistoryType) historyType).HistoryTypeId;
		}

		internal static object GetHistoryTypes(object historyManager)
		{
			return ((HistoryManager) historyManager).GetHistoryTypes();
		}

		internal static object GetHistoryTypeName(object historyType)
		{
			return ((HistoryType) historyType).Name;
		}

		internal static object GetLogger()
		{
			return Logger.Instance;
		}

		internal static string ConcatStrings(string first, string second)
		{
			// string.Concat treats null as empty, so ("Error: ", null) gives "Error: " without
			// throwing.
			return string.Concat(first, second);
		}

		internal static void LogMessage(Logger logger, string message, LogLevel level)
		{
			logger.Log(message, level);
		}

		internal static void LogMessage(Logger logger, string message)
		{
			logger.Log(message);
		}

		internal static bool IsNullOrEmpty(string value)
		{
			// Unlike IsBlankText, whitespace counts as content: "  " returns false here.
			return string.IsNullOrEmpty(value);
		}

		internal static bool GuidsDiffer(Guid first, Guid second)
		{
			return first != second;
		}

		internal static DateTime GetFieldDataStartTime(ActivityFieldData fieldData)
		{
			return fieldData.StartTime;
		}

		internal static DateTime GetFieldDataEndTime(ActivityFieldData fieldData)
		{
			return fieldData.EndTime;
		}

		internal static string GetFieldDataRegarding(ActivityFieldData fieldData)
		{
			return fieldData.Regarding;
		}

		internal static bool IsFieldDataTimeless(ActivityFieldData fieldData)
		{
			return fieldData.IsTimeless;
		}

		internal static ActivityManager GetActivityManager(ActFramework framework)
		{
			return framework.Activities;
		}

		internal static ActivityList GetActivityInstancesByActivityId(ActivityManager manager, Guid[] activityIds)
		{
			// Takes an array of activity ids and returns an ActivityList that GetActivityCount and
			// GetActivityAt then read by index.
			return manager.GetActivityInstancesByActivityId(activityIds);
		}

		internal static int GetActivityCount(ActivityList activities)
		{
			return activities.Count;
		}

		internal static Activity CreateActivity(ActivityManager manager)
		{
			return manager.CreateActivity();
		}

		internal static Activity GetActivityAt(ActivityList activities, int index)
		{
			return activities[index];
		}

		internal static bool IsActivityDeleted(Activity activity)
		{
			return activity.IsDeleted;
		}

		internal static bool IsActivityCleared(Activity activity)
		{
			return activity.IsCleared;
		}

		internal static CalendarDelegateManager GetCalendarDelegateManager(ActFramework framework)
		{
			return framework.CalendarDelegates;
		}

		internal static User GetCurrentUser(ActFramework framework)
		{
			return framework.CurrentUser;
		}

		internal static Guid GetUserId(User user)
		{
			return user.ID;
		}

		internal static Contact GetUserContact(User user)
		{
			return user.Contact;
		}

		internal static CalendarDelegateGrantor GetDelegateGrantor(CalendarDelegateManager manager, Guid accessorId)
		{
			// The accessor id can come from GetUserId on GetCurrentUser, and the grantor found
			// here is the type SetActivityOrganizer expects.
			return manager.GetCalendarDelegateGrantorByAccessorId(accessorId);
		}

		internal static void SetActivityOrganizer(ActivityBase activity, CalendarDelegateGrantor organizer)
		{
			activity.Organizer = organizer;
		}

		internal static void SetActivityStartTime(ActivityBase activity, DateTime value)
		{
			activity.StartTime = value;
		}

		internal static void SetActivityEndTime(ActivityBase activity, DateTime value)
		{
			activity.EndTime = value;
		}

		internal static void SetActivityTimeless(ActivityBase activity, bool value)
		{
			activity.IsTimeless = value;
		}

		internal static Guid GetEntityId(Entity entity)
		{
			// Accepts any Entity, so contacts, companies and other entity types share this one id
			// reader.
			return entity.ID;
		}

		internal static ContactManager GetContactManager(ActFramework framework)
		{
			return framework.Contacts;
		}

		internal static ContactFieldDescriptor[] GetContactFieldDescriptors(ContactManager manager)
		{
			return manager.GetContactFieldDescriptors();
		}

		internal static FieldDataType GetFieldType(DBFieldDescriptor descriptor)
		{
			// Takes the base DBFieldDescriptor, so contact descriptors from
			// GetContactFieldDescriptors can be passed here as well.
			return descriptor.ACTFieldType;
		}

		internal static Act.Framework.Lookups.LookupManager GetLookupManager(ActFramework framework)
		{
			return framework.Lookups;
		}

		internal static string GetResourceString(int id)
		{
			// The global:: prefix resolves Localization from the root namespace, so a same-named
			// namespace under BrataVik cannot shadow it.
			return global::Localization.ResourceLookup.GetString(id);
		}

		internal static string GetDisplayName(object propertyDescriptor)
		{
			return ((PropertyDescriptor) propertyDescriptor).DisplayName;
		}

		internal static void SetPropertyValue(object propertyDescriptor, object component, object value)
		{
			((PropertyDescriptor) propertyDescriptor).SetValue(component, value);
		}

		internal static string ConcatFourStrings(string first, string second, string third, string fourth)
		{
			// Like ConcatStrings, each null argument is treated as empty.
			return string.Concat(first, second, third, fourth);
		}

		internal static string GetExceptionMessage(Exception exception)
		{
			return exception.Message;
		}

		internal static object ToUpperString(object text)
		{
			// ToUpper also uses the current culture, matching ToLowerText.
			return ((string) text).ToUpper();
		}

		internal static DateTime ParseDateTime(string text)
		{
			// Parsing uses the current culture; null text throws ArgumentNullException and
			// unparsable text throws FormatException.
			return DateTime.Parse(text);
		}

		internal static decimal ParseDecimal(string text)
		{
			return decimal.Parse(text);
		}

		internal static int ParseInt(string text)
		{
			// Text outside the int range, such as "3000000000", throws OverflowException instead
			// of wrapping.
			return int.Parse(text);
		}

		internal static object GetContactCriteriaColumn(object lookupManager, object descriptor)
		{
			return ((Act.Framework.Lookups.LookupManager) lookupManager).GetCriteriaColumn((ContactFieldDescriptor) descriptor);
		}

		internal static object ReplaceContactLookup(object lookupManager, object criteria, bool includePrivate, bool includeUsers)
		{
			// The criteria must already be an array of Criteria; the two flags are passed through
			// unchanged.
			return ((Act.Framework.Lookups.LookupManager) lookupManager).LookupContactsReplace((Act.Framework.Lookups.Criteria[]) criteria, includePrivate, includeUsers);
		}

		internal static object FetchContacts(object contactLookup, object sortCriteria)
		{
			return ((Act.Framework.Lookups.ContactLookup) contactLookup).GetContacts((SortCriteria[]) sortCriteria);
		}

		internal static object GetCompanyManager(object framework)
		{
			return ((ActFramework) framework).Companies;
		}

		internal static void LinkContactToCompany(object contact, object company)
		{
			((Contact) contact).LinkToCompany((Company) company);
		}

		internal static void UpdateEntity(object entity)
		{
			((Act.Framework.MutableEntities.MutableEntity) entity).Update();
		}

		internal static void LogOffFramework(object framework)
		{
			((ActFramework) framework).LogOff();
		}
	}
}
