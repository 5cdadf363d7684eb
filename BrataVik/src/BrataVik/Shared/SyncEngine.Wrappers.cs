/*
 * Provides internal static one-line pass-throughs, each forwarding one call or property access to
 * the .NET runtime, the Outlook interop object model or the Act framework and returning its result
 * unchanged. The regions group them by target: runtime helpers for locking, enumeration, disposal,
 * string, GUID and date checks and COM release; Outlook appointments and their user properties;
 * Act activity field data; Act activities, templates and activity types; and Act contacts. No
 * method keeps state or checks its arguments, so any exception from the wrapped member reaches the
 * caller as is, and wrappers that touch a member of a null argument throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Activities;
using ACTContactList = Act.Framework.Contacts.ContactList;
using OutlookTask = Microsoft.Office.Interop.Outlook.TaskItem;
using ACTTask = Act.Framework.Activities.Task;
using Act.Shared.Collections;
using Act.Shared.Enums;
using Act.Framework.Users;
using Act.Framework.Entities;
using Act.Framework.ComponentModel;
using Act.Framework.CalendarDelegates;
using Act.Framework.Database;
using System.IO;
using System.Security.Permissions;
using Act.Shared.Object;
using DevExpress.XtraRichEdit;
using Act.Framework.Conversations;
using System.Linq;

namespace BrataVik.Shared
{
    public sealed partial class SyncEngine
    {
        #region runtime helpers
        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException unless the calling thread holds the
        /// lock on this same object, so each call must match an earlier Monitor.Enter made on the
        /// same thread.
        /// </summary>
        internal static void ExitMonitor(object lockObject)
        {
            System.Threading.Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Lists only files directly inside the path, not those in subdirectories, as full paths in
        /// no guaranteed order; a missing directory throws DirectoryNotFoundException.
        /// </summary>
        internal static string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// The returned binder converts a dynamic value to type, applying the member accessibility
        /// of context; flags such as an explicit-conversion flag choose how the conversion is
        /// bound.
        /// </summary>
        internal static System.Runtime.CompilerServices.CallSiteBinder CreateConvertBinder(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags flags, Type type, Type context)
        {
            return Microsoft.CSharp.RuntimeBinder.Binder.Convert(flags, type, context);
        }

        internal static Logger GetLogger()
        {
            return Logger.Instance;
        }

        /// <summary>
        /// Together with GetCurrent and MoveNext this walks the non-generic enumeration protocol:
        /// MoveNext must return true before Current is read, and Current is undefined once MoveNext
        /// returns false.
        /// </summary>
        internal static System.Collections.IEnumerator GetEnumerator(System.Collections.IEnumerable enumerable)
        {
            return enumerable.GetEnumerator();
        }

        /// <summary>
        /// Because this is the non-generic Current, value-type elements come back boxed as object.
        /// </summary>
        internal static object GetCurrent(System.Collections.IEnumerator enumerator)
        {
            return enumerator.Current;
        }

        internal static bool MoveNext(System.Collections.IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static void Dispose(IDisposable disposable)
        {
            disposable.Dispose();
        }

        /// <summary>
        /// True for null, for an empty string and for text made only of whitespace, so "  \t" gives
        /// true while " a " gives false.
        /// </summary>
        internal static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// The one-argument StartsWith compares using the current culture, not ordinally; an empty
        /// prefix always matches and a null prefix throws ArgumentNullException.
        /// </summary>
        internal static bool StartsWith(string value, string prefix)
        {
            return value.StartsWith(prefix);
        }

        /// <summary>
        /// String == compares contents ordinally and case-sensitively: two nulls are equal, while
        /// null and an empty string are not.
        /// </summary>
        internal static bool StringsEqual(string first, string second)
        {
            return first == second;
        }

        /// <summary>
        /// Guid.Parse accepts the hyphenated, braced, parenthesized and plain 32-digit forms; any
        /// other text throws FormatException and null throws ArgumentNullException.
        /// </summary>
        internal static Guid ParseGuid(string value)
        {
            return Guid.Parse(value);
        }

        /// <summary>
        /// Strictly later: equal values give false. DateTime comparison looks only at ticks and
        /// ignores Kind, so a local and a UTC value for the same instant can compare as different.
        /// </summary>
        internal static bool IsLater(DateTime first, DateTime second)
        {
            return first > second;
        }

        /// <summary>
        /// Decrements the runtime callable wrapper's reference count and returns the new count;
        /// once it reaches zero the wrapper drops its COM reference and any later use of that
        /// object throws InvalidComObjectException.
        /// </summary>
        internal static int ReleaseComObject(object comObject)
        {
            return Marshal.ReleaseComObject(comObject);
        }
        #endregion

        #region Outlook appointment
        internal static bool IsAppointmentRecurring(_AppointmentItem appointment)
        {
            return appointment.IsRecurring;
        }

        internal static string GetAppointmentSubject(_AppointmentItem appointment)
        {
            return appointment.Subject;
        }

        internal static UserProperties GetAppointmentUserProperties(_AppointmentItem appointment)
        {
            return appointment.UserProperties;
        }

        /// <summary>
        /// Outlook reports Start and End in local time.
        /// </summary>
        internal static DateTime GetAppointmentStart(_AppointmentItem appointment)
        {
            return appointment.Start;
        }

        internal static DateTime GetAppointmentEnd(_AppointmentItem appointment)
        {
            return appointment.End;
        }

        internal static string GetAppointmentLocation(_AppointmentItem appointment)
        {
            return appointment.Location;
        }

        internal static bool IsAppointmentAllDay(_AppointmentItem appointment)
        {
            return appointment.AllDayEvent;
        }

        internal static bool IsAppointmentReminderSet(_AppointmentItem appointment)
        {
            return appointment.ReminderSet;
        }

        /// <summary>
        /// Outlook keeps this value even when ReminderSet is false, so it only means a reminder
        /// when IsAppointmentReminderSet returns true.
        /// </summary>
        internal static int GetAppointmentReminderMinutes(_AppointmentItem appointment)
        {
            return appointment.ReminderMinutesBeforeStart;
        }

        internal static DateTime GetAppointmentLastModificationTime(_AppointmentItem appointment)
        {
            return appointment.LastModificationTime;
        }

        internal static string GetAppointmentBody(_AppointmentItem appointment)
        {
            return appointment.Body;
        }

        internal static OlSensitivity GetAppointmentSensitivity(_AppointmentItem appointment)
        {
            return appointment.Sensitivity;
        }

        internal static Recipients GetAppointmentRecipients(_AppointmentItem appointment)
        {
            return appointment.Recipients;
        }

        /// <summary>
        /// Writes the item's pending changes, including user property values set through
        /// SetUserPropertyValue, back to its Outlook folder.
        /// </summary>
        internal static void SaveAppointment(_AppointmentItem appointment)
        {
            appointment.Save();
        }

        internal static string GetSmtpAddress(Microsoft.Office.Interop.Outlook.Recipient recipient)
        {
            return OutlookHelper.GetSMTPAddressFromRecipient(recipient);
        }

        internal static string GetUserPropertyName(UserProperty property)
        {
            return property.Name;
        }

        internal static object GetUserPropertyValue(UserProperty property)
        {
            return property.Value;
        }

        internal static void SetUserPropertyValue(UserProperty property, object value)
        {
            property.Value = value;
        }

        /// <summary>
        /// The index may be a property name or a one-based position, as in other Outlook
        /// collections, so position 1 is the first property.
        /// </summary>
        internal static UserProperty GetUserProperty(UserProperties properties, object index)
        {
            return properties[index];
        }

        internal static int GetUserPropertiesCount(UserProperties properties)
        {
            return properties.Count;
        }

        /// <summary>
        /// Removal is by one-based position and shifts the later properties down by one, so an
        /// index taken before a removal can name a different property afterwards.
        /// </summary>
        internal static void RemoveUserProperty(UserProperties properties, int index)
        {
            properties.Remove(index);
        }

        /// <summary>
        /// Outlook's Add takes the property name, its value type, whether to also add it to the
        /// folder's fields, and an optional display format; optional arguments can be passed as
        /// Type.Missing.
        /// </summary>
        internal static UserProperty AddUserProperty(UserProperties properties, string name, OlUserPropertyType type, object addToFolderFields, object displayFormat)
        {
            return properties.Add(name, type, addToFolderFields, displayFormat);
        }
        #endregion

        #region activity field data
        /// <summary>
        /// The setters in this region only assign one property each on the field data object and do
        /// nothing else with it.
        /// </summary>
        internal static void SetFieldDataStartTime(ActivityFieldData fieldData, DateTime value)
        {
            fieldData.StartTime = value;
        }

        internal static void SetFieldDataEndTime(ActivityFieldData fieldData, DateTime value)
        {
            fieldData.EndTime = value;
        }

        internal static void SetFieldDataLocation(ActivityFieldData fieldData, string value)
        {
            fieldData.Location = value;
        }

        internal static string GetFieldDataLocation(ActivityFieldData fieldData)
        {
            return fieldData.Location;
        }

        internal static void SetFieldDataRegarding(ActivityFieldData fieldData, string value)
        {
            fieldData.Regarding = value;
        }

        internal static void SetFieldDataTimeless(ActivityFieldData fieldData, bool value)
        {
            fieldData.IsTimeless = value;
        }

        internal static void SetFieldDataAlarmed(ActivityFieldData fieldData, bool value)
        {
            fieldData.IsAlarmed = value;
        }

        internal static bool IsFieldDataAlarmed(ActivityFieldData fieldData)
        {
            return fieldData.IsAlarmed;
        }

        internal static void SetFieldDataAlarmDuration(ActivityFieldData fieldData, int value)
        {
            fieldData.AlarmDuration = value;
        }

        internal static int GetFieldDataAlarmDuration(ActivityFieldData fieldData)
        {
            return fieldData.AlarmDuration;
        }

        internal static void SetFieldDataActivityType(ActivityFieldData fieldData, string value)
        {
            fieldData.ActivityType = value;
        }

        internal static string GetFieldDataActivityType(ActivityFieldData fieldData)
        {
            return fieldData.ActivityType;
        }

        internal static void SetFieldDataModifiedDate(ActivityFieldData fieldData, DateTime value)
        {
            fieldData.ModifiedDate = value;
        }

        internal static DateTime GetFieldDataModifiedDate(ActivityFieldData fieldData)
        {
            return fieldData.ModifiedDate;
        }

        internal static void SetFieldDataDetails(ActivityFieldData fieldData, string value)
        {
            fieldData.Details = value;
        }

        internal static string GetFieldDataDetails(ActivityFieldData fieldData)
        {
            return fieldData.Details;
        }

        internal static void SetFieldDataPrivate(ActivityFieldData fieldData, bool value)
        {
            fieldData.IsPrivate = value;
        }

        internal static bool IsFieldDataPrivate(ActivityFieldData fieldData)
        {
            return fieldData.IsPrivate;
        }
        #endregion

        #region ACT activities
        internal static DateTime GetActivityEditDate(Activity activity)
        {
            return activity.EditDate;
        }

        internal static Guid GetActivityId(Activity activity)
        {
            return activity.ActivityId;
        }

        /// <summary>
        /// The Regarding and Details setters take ActivityBase, while the setters for private,
        /// location, alarm and lead minutes need an Activity.
        /// </summary>
        internal static void SetActivityRegarding(ActivityBase activity, string value)
        {
            activity.Regarding = value;
        }

        internal static void SetActivityDetails(ActivityBase activity, string value)
        {
            activity.Details = value;
        }

        internal static void SetActivityPrivate(Activity activity, bool value)
        {
            activity.IsPrivate = value;
        }

        internal static void SetActivityLocation(Activity activity, string value)
        {
            activity.Location = value;
        }

        internal static void SetActivityAlarmed(Activity activity, bool value)
        {
            activity.IsAlarmed = value;
        }

        internal static void SetActivityLeadMinutes(Activity activity, int value)
        {
            activity.LeadMinutes = value;
        }

        /// <summary>
        /// The setters in this region assign properties only and never call Update, so Update is a
        /// separate call.
        /// </summary>
        internal static void UpdateActivity(ActivityBase activity)
        {
            activity.Update();
        }

        internal static void SetTemplatePrivate(ActivityTemplate template, bool value)
        {
            template.IsPrivate = value;
        }

        internal static void SetTemplateAlarmed(ActivityTemplate template, bool value)
        {
            template.IsAlarmed = value;
        }

        internal static void SetTemplateLeadMinutes(ActivityTemplate template, int value)
        {
            template.LeadMinutes = value;
        }

        internal static Guid GetTemplateActivityId(ActivityTemplate template)
        {
            return template.ActivityId;
        }

        /// <summary>
        /// Looks an activity type up by its name; GetStandardActivityType below does the same
        /// through the StandardActivityType enumeration.
        /// </summary>
        internal static ActivityType GetActivityTypeByName(ActivityManager manager, string name)
        {
            return manager.GetActivityType(name);
        }

        internal static ActivityType GetStandardActivityType(ActivityManager manager, StandardActivityType type)
        {
            return manager.GetActivityType(type);
        }

        internal static ActivityType[] GetActivityTypes(ActivityManager manager)
        {
            return manager.GetActivityTypes();
        }

        /// <summary>
        /// Assigns the activity type object itself, such as one returned by the lookups above, not
        /// a type name.
        /// </summary>
        internal static void SetActivityType(ActivityBase activity, ActivityType type)
        {
            activity.Type = type;
        }
        #endregion

        #region ACT contacts
        internal static System.Collections.IEnumerator GetDataListEnumerator(DataList list)
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// A HashSet stores no duplicates, so this counts distinct ids: adding the same Guid twice
        /// leaves the count at one.
        /// </summary>
        internal static int GetGuidSetCount(HashSet<Guid> ids)
        {
            return ids.Count;
        }

        internal static ActivityContactCollection GetActivityContacts(ActivityBase activity)
        {
            return activity.ActivityContacts;
        }

        /// <summary>
        /// Fetches the contacts whose ids appear in contactIds, ordered by the given sort criteria.
        /// </summary>
        internal static ACTContactList GetContactsById(ContactManager manager, SortCriteria[] sortCriteria, Guid[] contactIds)
        {
            return manager.GetContactsByID(sortCriteria, contactIds);
        }

        /// <summary>
        /// Reads the list through its indexer by position.
        /// </summary>
        internal static Contact GetContactAt(ACTContactList contacts, int index)
        {
            return contacts[index];
        }

        /// <summary>
        /// Returns the int that the activity's ActivityContacts collection gives back from Add.
        /// </summary>
        internal static int AddActivityContact(ActivityContactCollection activityContacts, Contact contact)
        {
            return activityContacts.Add(contact);
        }

        #endregion
    }
}
