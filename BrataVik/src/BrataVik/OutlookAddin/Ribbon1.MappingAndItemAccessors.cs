/*
 * Static accessors that let untyped callers read and write members of configuration items, add-in
 * forms, Outlook interop items and WinForms or DevExpress controls, each through a single cast.
 * Every helper takes object parameters and casts them to the concrete type before one member
 * access or one forwarded call. A wrong runtime type throws InvalidCastException. A null target
 * throws NullReferenceException on member access, while a null value in a string setter is simply
 * assigned. SaveConfiguration hands a ConfigurationItem to ConfigManager.SaveConfig and returns
 * its bool result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.DataStruct;
using BrataVik.Lang;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using BrataVik.OutlookAddin.Forms;
using Microsoft.Office.Interop.Outlook;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1
    {
        /// <summary>
        /// The decimal is assigned unchanged; any limit the SpinEdit applies is left to the
        /// control.
        /// </summary>
        internal static void SetSpinValue(object spinEdit, decimal value)
        {
            ((SpinEdit)spinEdit).Value = value;
        }

        internal static int GetOppEstimatedCloseDate(object config)
        {
            return ((ConfigurationItem)config).OppEstimatedCloseDate;
        }

        internal static object GetHistoryType(object config)
        {
            return ((ConfigurationItem)config).historyType;
        }

        /// <summary>
        /// string.Equals(string) compares ordinally and case-sensitively, so "Call" and "call" are
        /// unequal. A null second argument gives false, but a null first argument throws.
        /// </summary>
        internal static bool StringsEqual(object first, object second)
        {
            return ((string)first).Equals((string)second);
        }

        /// <summary>
        /// Whatever the processor returns is passed back as object with no null substitution.
        /// </summary>
        internal static object GetAutoAttachedDisplayName(object act)
        {
            return ((ActProcessor)act).GetEmailAutoAttachedDisplayName();
        }

        /// <summary>
        /// Map is handed back as the form holds it, so a caller that changes it works on the form's
        /// own instance.
        /// </summary>
        internal static object GetFieldMap(object mapperForm)
        {
            return ((ContactFieldMapperForm)mapperForm).Map;
        }

        internal static object GetFieldMapperOverwriteAction(object mapperForm)
        {
            return ((ContactFieldMapperForm)mapperForm).OverwriteAction;
        }

        internal static void SetOverwriteAction(object config, object value)
        {
            ((ConfigurationItem)config).OverwriteAction = (string)value;
        }

        internal static object GetControlText(object control)
        {
            return ((System.Windows.Forms.Control)control).Text;
        }

        internal static void SetActivityType(object config, object value)
        {
            ((ConfigurationItem)config).ActivityType = (string)value;
        }

        internal static bool GetCheckEditChecked(object checkEdit)
        {
            return ((CheckEdit)checkEdit).Checked;
        }

        internal static void SetAutoActivityCreation(object config, bool value)
        {
            ((ConfigurationItem)config).AutoActivityCreation = value;
        }

        internal static void SetHistoryType(object config, object value)
        {
            ((ConfigurationItem)config).historyType = (string)value;
        }

        internal static void SetActExclusionField(object config, object value)
        {
            ((ConfigurationItem)config).ActExclusionField = (string)value;
        }

        internal static void SetActExclusionValue(object config, object value)
        {
            ((ConfigurationItem)config).ActExclusionValue = (string)value;
        }

        internal static void SetAlwaysAttachEmailToActivity(object config, bool value)
        {
            ((ConfigurationItem)config).AlwaysAttachEmailToActivity = value;
        }

        internal static void SetOppProcess(object config, object value)
        {
            ((ConfigurationItem)config).OppProcess = (string)value;
        }

        internal static void SetOppStage(object config, object value)
        {
            ((ConfigurationItem)config).OppStage = (string)value;
        }

        internal static void SetOppProduct(object config, object value)
        {
            ((ConfigurationItem)config).OppProduct = (string)value;
        }

        /// <summary>
        /// The decimal from this getter is what ConvertDecimalToInt narrows before the integer
        /// opportunity setters below.
        /// </summary>
        internal static decimal GetSpinValue(object spinEdit)
        {
            return ((SpinEdit)spinEdit).Value;
        }

        /// <summary>
        /// The explicit cast truncates toward zero, so 7.9m gives 7 and -2.5m gives -2. A value
        /// beyond the int range throws OverflowException rather than wrapping.
        /// </summary>
        internal static int ConvertDecimalToInt(decimal value)
        {
            return (int)value;
        }

        internal static void SetOppQuantity(object config, int value)
        {
            ((ConfigurationItem)config).OppQuantity = value;
        }

        internal static void SetOppEstimatedCloseDate(object config, int value)
        {
            ((ConfigurationItem)config).OppEstimatedCloseDate = value;
        }

        internal static void SetMappingSet(object config, bool value)
        {
            ((ConfigurationItem)config).MappingSet = value;
        }

        internal static bool SaveConfiguration(object manager, object config)
        {
            // The bool is whatever SaveConfig reports, so failure handling is left to the caller.
            return ((ConfigManager)manager).SaveConfig((ConfigurationItem)config);
        }

        internal static bool IsMappingSet(object config)
        {
            return ((ConfigurationItem)config).MappingSet;
        }

        internal static object GetNoFieldMappingsMessage()
        {
            return LangStrings.Ribbon1_SendContactToAct_You_have_not_yet_defined_any_Contact_field_mappings__Before_continuing__it_is_strongly_recommended_that_you_review_the_field_mappings_section__Would_you_like_to_do_this_now_;
        }

        /// <summary>
        /// Writes the form's _act field directly, so no property logic runs on assignment.
        /// </summary>
        internal static void SetSendToActProcessor(object form, object act)
        {
            ((SendToActForm)form)._act = (ActProcessor)act;
        }

        internal static void SetSendToActConfig(object form, object config)
        {
            ((SendToActForm)form).config = (ConfigurationItem)config;
        }

        /// <summary>
        /// Count is the number of items selected in the Outlook selection; it is 0 when nothing is
        /// selected.
        /// </summary>
        internal static int GetSelectionCount(object selection)
        {
            return ((Selection)selection).Count;
        }

        internal static object GetSmtpAddress(object mailItem)
        {
            return OutlookHelper.GetSMTPAddress((MailItem)mailItem);
        }

        internal static void SetActCommand(object dataObject, BrataVik.Shared.Server.CommandType command)
        {
            ((ActDataObject)dataObject).Command = command;
        }

        internal static void SetActArgs(object dataObject, object args)
        {
            ((ActDataObject)dataObject).Args = (string[])args;
        }

        internal static void ForwardCommandToAct(object client, object dataObject)
        {
            ((ActClient)client).SendCommandToAct((ActDataObject)dataObject);
        }

        /// <summary>
        /// A key that is not a string throws InvalidCastException before the lookup is made.
        /// </summary>
        internal static object LookupString(object selector, object key)
        {
            // A text the language has no entry for shows its key (a hidden key its marker), as a
            // list item must not be null.
            return ((LanguageSelector)selector).GetString((string)key) ?? key;
        }

        /// <summary>
        /// The cast needs an actual List&lt;object&gt;. Because generic lists are invariant, a
        /// List&lt;string&gt; fails here with InvalidCastException.
        /// </summary>
        internal static int GetListCount(object list)
        {
            return ((List<object>)list).Count;
        }

        internal static void SetCreateContactEmail(object form, object value)
        {
            ((CreateContactForm)form).ContactEmailAddress = (string)value;
        }

        internal static void SetCreateContactName(object form, object value)
        {
            ((CreateContactForm)form).ContactName = (string)value;
        }

        /// <summary>
        /// A HashSet keeps each Guid once, so adding the same id twice still counts 1.
        /// </summary>
        internal static int GetGuidSetCount(object set)
        {
            return ((HashSet<Guid>)set).Count;
        }

        internal static void SetIsImportingMail(object form, bool value)
        {
            ((SendToActForm)form).IsImportingMail = value;
        }

        internal static void SetSendToActOutlookApp(object form, object app)
        {
            ((SendToActForm)form).OutlookApp = (Microsoft.Office.Interop.Outlook.Application)app;
        }

        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// The maximum sets the scale that the progress values below are reported against; for a
        /// maximum of 5, a progress of 3 is three of five steps.
        /// </summary>
        internal static void SetQuickAttachMaximum(object progressForm, int max)
        {
            ((QuickAttachProgress)progressForm).SetMaximum(max);
        }

        internal static void SetQuickAttachProgress(object progressForm, int progress)
        {
            ((QuickAttachProgress)progressForm).SetProgress(progress);
        }

        internal static void SetQuickAttachText(object progressForm, object text)
        {
            ((QuickAttachProgress)progressForm).SetText((string)text);
        }

        /// <summary>
        /// ToLower uses the current culture, so results can differ by locale, for example for "I"
        /// under a Turkish culture.
        /// </summary>
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }

        internal static object GetContactNotFoundMessage()
        {
            return LangStrings.Ribbon1_QuickAttach_A_Contact_with_email_address__b__0___b__was_not_found_in_the_database__Would_you_like_BrataVik_to_create_a_new_Contact_;
        }

        /// <summary>
        /// The returned temp path ends with a directory separator, so a file name can be appended
        /// by plain concatenation.
        /// </summary>
        internal static object GetTempFolder()
        {
            return Path.GetTempPath();
        }

        internal static object ToValidFileName(object name)
        {
            return Helpers.MakeValidFileName((string)name);
        }

        /// <summary>
        /// string.Concat treats null parts as empty, so "a", null, "b", "c" gives "abc" instead of
        /// throwing.
        /// </summary>
        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// With the array overload, a part that is rooted discards the parts before it. {"C:\\tmp",
        /// "x.msg"} gives "C:\\tmp\\x.msg". A null array or null element throws
        /// ArgumentNullException.
        /// </summary>
        internal static object CombinePathParts(object parts)
        {
            return Path.Combine((string[])parts);
        }

        /// <summary>
        /// File.Exists never throws: a null, empty or malformed path, or one the caller may not
        /// read, all give false.
        /// </summary>
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// File.Delete does nothing when the file is missing, but throws DirectoryNotFoundException
        /// when its folder is missing.
        /// </summary>
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        internal static bool GetAttachToUsers(object config)
        {
            return ((ConfigurationItem)config).AttachToUsers;
        }

        /// <summary>
        /// The attachment type is read without opening the attachment, so callers can branch on it
        /// before saving or attaching it.
        /// </summary>
        internal static OlAttachmentType GetAttachmentType(object attachment)
        {
            return ((Attachment)attachment).Type;
        }

        internal static DateTime GetSentOn(object mailItem)
        {
            return ((_MailItem)mailItem).SentOn;
        }

        internal static HistoryRecordType GetHistoryRecordType(object config)
        {
            return ((ConfigurationItem)config).HistoryRecordType;
        }

        internal static bool IsHistoryPrivate(object config)
        {
            return ((ConfigurationItem)config).MakeHistoryPrivate;
        }

        internal static bool IsLinkEmailsToCompanies(object config)
        {
            return ((ConfigurationItem)config).LinkEmailsToCompanies;
        }

        internal static bool IsLinkEmailsToOpps(object config)
        {
            return ((ConfigurationItem)config).LinkEmailsToOpps;
        }

        /// <summary>
        /// The mail item and id are passed on unchanged to OutlookHelper.SaveHistoryId.
        /// </summary>
        internal static void SaveMailHistoryId(object mailItem, Guid historyId)
        {
            OutlookHelper.SaveHistoryId((MailItem)mailItem, historyId);
        }

        internal static bool IsChangeMailIcon(object config)
        {
            return ((ConfigurationItem)config).ChangeMailIcon;
        }

        internal static void ApplyMailIcon(object mailItem)
        {
            OutlookHelper.ChangeMailIcon((MailItem)mailItem);
        }

        /// <summary>
        /// The cast to _MailItem is needed because MailItem exposes both a Send method and a Send
        /// event, and the interface form resolves that ambiguity to the method.
        /// </summary>
        internal static void SendMailItem(object mailItem)
        {
            ((_MailItem)mailItem).Send();
        }

        internal static void SetCreateOppAct(object form, object act)
        {
            ((CreateOppForm)form).Act = (ActProcessor)act;
        }

        internal static void SetCreateOppConfig(object form, object config)
        {
            ((CreateOppForm)form).Config = (ConfigurationItem)config;
        }

        internal static void SetCreateOppSubject(object form, object subject)
        {
            ((CreateOppForm)form).Subject = (string)subject;
        }

        internal static void SetCreateOppMailItem(object form, object mailItem)
        {
            ((CreateOppForm)form).MailItem = (MailItem)mailItem;
        }

        internal static void ReleaseComObjectRef(object comObject)
        {
            OutlookHelper.ReleaseComObject(comObject);
        }

        internal static void SetActivityInitialRegarding(object form, object regarding)
        {
            ((CreateActivityForm)form).InitialRegarding = (string)regarding;
        }

        /// <summary>
        /// Only null and "" count as empty; a whitespace string such as " " returns false.
        /// </summary>
        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// The recipient is passed unchanged to OutlookHelper.GetSMTPAddressFromRecipient, which
        /// produces the returned address.
        /// </summary>
        internal static object GetSmtpAddressFromRecipient(object recipient)
        {
            return OutlookHelper.GetSMTPAddressFromRecipient((Recipient)recipient);
        }

        internal static void SetActivityMailItem(object form, object mailItem)
        {
            ((CreateActivityForm)form).MailItem = (MailItem)mailItem;
        }

        /// <summary>
        /// Reads the form's isCreated field directly, so the result reflects whatever the form set
        /// before this call.
        /// </summary>
        internal static bool IsActivityCreated(object form)
        {
            return ((CreateActivityForm)form).isCreated;
        }

        internal static void SetActivityContactName(object form, object name)
        {
            ((CreateActivityForm)form).ContactName = (string)name;
        }

        internal static void SetActivityContactEmail(object form, object email)
        {
            ((CreateActivityForm)form).ContactEmailAddress = (string)email;
        }

        internal static void SetActivityIsLoading(object form, bool value)
        {
            ((CreateActivityForm)form).IsLoading = value;
        }

        /// <summary>
        /// StartInStartTimeZone is expressed in the appointment's own start time zone. GetStart
        /// further down returns Start in local time, so the two can differ for a meeting set in
        /// another zone.
        /// </summary>
        internal static DateTime GetStartInStartTimeZone(object appointment)
        {
            return ((_AppointmentItem)appointment).StartInStartTimeZone;
        }

        /// <summary>
        /// DateTimePicker.Value throws ArgumentOutOfRangeException for a value outside the picker's
        /// MinDate to MaxDate range.
        /// </summary>
        internal static void SetDateTimePickerValue(object picker, DateTime value)
        {
            ((DateTimePicker)picker).Value = value;
        }

        /// <summary>
        /// EndInEndTimeZone uses the appointment's end time zone, which can differ from its start
        /// zone. GetEnd returns End in local time.
        /// </summary>
        internal static DateTime GetEndInEndTimeZone(object appointment)
        {
            return ((_AppointmentItem)appointment).EndInEndTimeZone;
        }

        internal static bool IsAllDayEvent(object appointment)
        {
            return ((_AppointmentItem)appointment).AllDayEvent;
        }

        /// <summary>
        /// Assigning Checked raises CheckedChanged when the state actually changes, so any handler
        /// runs during this call.
        /// </summary>
        internal static void SetCheckBoxChecked(object checkBox, bool value)
        {
            ((System.Windows.Forms.CheckBox)checkBox).Checked = value;
        }

        internal static OlSensitivity GetSensitivity(object appointment)
        {
            return ((_AppointmentItem)appointment).Sensitivity;
        }

        internal static bool IsReminderSet(object appointment)
        {
            return ((_AppointmentItem)appointment).ReminderSet;
        }

        /// <summary>
        /// The count is minutes ahead of Start; 15 means the reminder fires a quarter hour before
        /// the appointment begins.
        /// </summary>
        internal static int GetReminderMinutesBeforeStart(object appointment)
        {
            return ((_AppointmentItem)appointment).ReminderMinutesBeforeStart;
        }

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies outside the
        /// control's Minimum to Maximum range.
        /// </summary>
        internal static void SetNumericUpDownValue(object numericUpDown, decimal value)
        {
            ((NumericUpDown)numericUpDown).Value = value;
        }

        /// <summary>
        /// If the second part is rooted, Path.Combine returns it alone and ignores the first.
        /// </summary>
        internal static object CombinePathPair(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        internal static object GetUnexpectedErrorMessage()
        {
            return LangStrings.Ribbon1_SendActivityToAct_Unexpected_error_occurred__;
        }

        internal static object GetActivitySentMessage()
        {
            return LangStrings.Ribbon1_SendActivityToAct_Activity_sent_to_Act__successfully_;
        }

        /// <summary>
        /// Start is given in local time, unlike StartInStartTimeZone above.
        /// </summary>
        internal static DateTime GetStart(object appointment)
        {
            return ((_AppointmentItem)appointment).Start;
        }

        /// <summary>
        /// The start and end setters copy DateTime values as given, with no time-zone conversion in
        /// between.
        /// </summary>
        internal static void SetActivityStartTime(object fieldData, DateTime value)
        {
            ((ActivityFieldData)fieldData).StartTime = value;
        }

        internal static DateTime GetEnd(object appointment)
        {
            return ((_AppointmentItem)appointment).End;
        }

        internal static void SetActivityEndTime(object fieldData, DateTime value)
        {
            ((ActivityFieldData)fieldData).EndTime = value;
        }

        internal static void SetActivityRegarding(object fieldData, object value)
        {
            ((ActivityFieldData)fieldData).Regarding = (string)value;
        }

        internal static void SetActivityIsTimeless(object fieldData, bool value)
        {
            ((ActivityFieldData)fieldData).IsTimeless = value;
        }

        internal static void SetActivityIsAlarmed(object fieldData, bool value)
        {
            ((ActivityFieldData)fieldData).IsAlarmed = value;
        }

        /// <summary>
        /// The int is stored as given; no unit conversion happens here.
        /// </summary>
        internal static void SetActivityAlarmDuration(object fieldData, int value)
        {
            ((ActivityFieldData)fieldData).AlarmDuration = value;
        }

        internal static void SetActivityFieldType(object fieldData, object value)
        {
            ((ActivityFieldData)fieldData).ActivityType = (string)value;
        }

        internal static void SetActivityDetails(object fieldData, object value)
        {
            ((ActivityFieldData)fieldData).Details = (string)value;
        }

        internal static void SetActivityIsPrivate(object fieldData, bool value)
        {
            ((ActivityFieldData)fieldData).IsPrivate = value;
        }

        internal static void SetActivityLocation(object fieldData, object value)
        {
            ((ActivityFieldData)fieldData).Location = (string)value;
        }

        /// <summary>
        /// StartsWith(string) compares using the current culture. An empty prefix always matches,
        /// and a null prefix throws ArgumentNullException.
        /// </summary>
        internal static bool StringStartsWith(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix);
        }

        internal static Guid ParseGuid(object text)
        {
            // Guid.Parse accepts the usual forms, such as 32 hex digits with or without hyphens or
            // braces. Any other text throws FormatException, and null throws
            // ArgumentNullException.
            return Guid.Parse((string)text);
        }
    }
}
