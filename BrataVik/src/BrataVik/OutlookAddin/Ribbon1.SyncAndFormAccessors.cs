/*
 * These static helpers let other code of the partial Ribbon1 class work through untyped object
 * references: each casts its arguments to a concrete type and forwards to one property, method or
 * library call. They cover four areas. One is sync configuration, where saved items are loaded,
 * their last-sync ticks read or set, and then saved. Another is timing and background work built
 * from DateTime arithmetic, Thread.Sleep and Task.Run. The rest handle Act! login and settings,
 * and the setup and display of WinForms and DevExpress dialogs. A wrong runtime type makes a cast
 * throw InvalidCastException, and a null target makes the member access throw
 * NullReferenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Tools = Microsoft.Office.Tools;
using System.Text;
using System.Threading.Tasks;
using DevExpress.XtraEditors;
using Norreren.Utilities.Outlook;
using BrataVik.OutlookAddin.Forms;
using BrataVik.Config;
using BrataVik.Lic;
using BrataVik.Shared;
using BrataVik.ActEngine;
using BrataVik.DataStruct;
using BrataVik.OutlookPlugin;
using BrataVik.Lang;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Passes the history type string to the processor's SetEmaiHistoryType; a null historyType
        /// casts to a null string rather than throwing.
        /// </summary>
        internal static void ApplyEmailHistoryType(object processor, object historyType)
        {
            ((ActProcessor)processor).SetEmaiHistoryType((string)historyType);
        }
        internal static object GetActivitySyncSettings(object config)
        {
            return ((ConfigurationItem)config).ActivitySyncSettings;
        }
        internal static bool IsSyncEnabled(object settings)
        {
            return ((SyncSettings)settings).Enabled;
        }
        internal static object LoadActivitySyncConfig(object manager)
        {
            return ((ActivitySyncConfigManager)manager).LoadConfig();
        }
        /// <summary>
        /// Ticks are 100-nanosecond units, so they round-trip exactly with SetLastSyncTicks; new
        /// DateTime(ticks) turns the value back into a date.
        /// </summary>
        internal static long GetLastSyncTicks(object item)
        {
            return ((SyncConfigItem)item).LastSyncTicks;
        }
        internal static CancellationToken GetCancellationToken(object source)
        {
            return ((CancellationTokenSource)source).Token;
        }
        /// <summary>
        /// The delegate must be an Action; any other delegate type fails the cast. If the token is
        /// already cancelled, Task.Run never starts the action and the returned task ends
        /// cancelled, which IsTaskCanceled then reports.
        /// </summary>
        internal static object RunTaskAsync(object action, CancellationToken token)
        {
            return Task.Run((Action)action, token);
        }
        internal static object GetContactSyncSettings(object config)
        {
            return ((ConfigurationItem)config).ContactSyncSettings;
        }
        internal static object LoadContactSyncConfig(object manager)
        {
            return ((ContactSyncConfigManager)manager).LoadConfig();
        }
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }
        /// <summary>
        /// Shows the DevExpress-skinned box, while ShowMessageBox shows the standard Windows one;
        /// both block until the user answers and return the button pressed.
        /// </summary>
        internal static DialogResult ShowXtraMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XtraMessageBox.Show((string)text, (string)caption, buttons, icon);
        }
        internal static TimeSpan ReadSyncInterval(object settings)
        {
            return ((SyncSettings)settings).GetSyncInterval();
        }
        /// <summary>
        /// The result can overflow: adding a span past DateTime.MaxValue throws
        /// ArgumentOutOfRangeException. For example, 10:00 plus a 15-minute interval gives 10:15.
        /// </summary>
        internal static DateTime AddTimeSpan(DateTime date, TimeSpan span)
        {
            return date + span;
        }
        /// <summary>
        /// Returns local time, so values compared with it should also be local.
        /// </summary>
        internal static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }
        /// <summary>
        /// The comparison is strict and uses ticks only, ignoring Kind: equal times return false,
        /// so a due time equal to now is not yet past.
        /// </summary>
        internal static bool IsAfter(DateTime first, DateTime second)
        {
            return first > second;
        }
        /// <summary>
        /// Blocks the calling thread; on Outlook's UI thread the window stops responding for the
        /// whole pause. A value of 0 only yields the time slice, and negatives other than -1 throw.
        /// </summary>
        internal static void Pause(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
        /// <summary>
        /// Takes exactly one argument: "Sync from {0}?" with "X" gives "Sync from X?". A format
        /// using {1} throws FormatException, and a null format throws ArgumentNullException.
        /// </summary>
        internal static object FormatText(object format, object arg)
        {
            return string.Format((string)format, arg);
        }
        internal static void SetLastSyncTicks(object item, long ticks)
        {
            ((SyncConfigItem)item).LastSyncTicks = ticks;
        }
        /// <summary>
        /// Returns the manager's SaveConfig result, so a false return is the only sign here that
        /// saving failed.
        /// </summary>
        internal static bool SaveActivitySyncConfig(object manager, object item)
        {
            return ((ActivitySyncConfigManager)manager).SaveConfig((SyncConfigItem)item);
        }
        internal static DateTime ReadPastActivityDate(object settings)
        {
            return ((ActivitySyncSettings)settings).GetPastActivityDate();
        }
        internal static DateTime ReadFutureActivityDate(object settings)
        {
            return ((ActivitySyncSettings)settings).GetFutureActivityDate();
        }
        /// <summary>
        /// Returns the raw integer direction, so callers need to map it to captions such as those
        /// from GetOutlookToActCaption.
        /// </summary>
        internal static int ReadSyncDirection(object settings)
        {
            return ((SyncSettings)settings).SyncDirection;
        }
        internal static object GetActivityType(object config)
        {
            return ((ConfigurationItem)config).ActivityType;
        }
        internal static bool IsSyncNewRecordsOnly(object settings)
        {
            return ((SyncSettings)settings).SyncNewRecordsOnly;
        }
        internal static bool SaveContactSyncConfig(object manager, object item)
        {
            return ((ContactSyncConfigManager)manager).SaveConfig((SyncConfigItem)item);
        }
        internal static object GetOverwriteAction(object config)
        {
            return ((ConfigurationItem)config).OverwriteAction;
        }
        internal static object GetGroupName(object settings)
        {
            return ((ContactSyncSettings)settings).GroupName;
        }
        internal static bool IsTaskCanceled(object task)
        {
            return ((Task)task).IsCanceled;
        }
        internal static object GetThisAddIn()
        {
            return Globals.ThisAddIn;
        }
        /// <summary>
        /// Writes the static OutlookApp field, which is shared by every Ribbon1 instance and by
        /// every other member of this partial class.
        /// </summary>
        internal static void SetOutlookApp(object application)
        {
            OutlookApp = (Outlook.Application)application;
        }
        /// <summary>
        /// Icon.ToBitmap creates a new Bitmap, which the caller then owns and should dispose.
        /// </summary>
        internal static object ConvertIconToBitmap(object icon)
        {
            return ((Icon)icon).ToBitmap();
        }
        /// <summary>
        /// These four methods make up the non-generic enumeration protocol. MoveToNextItem must
        /// return true before GetCurrentItem is read, and reading Current before the first move, or
        /// after a false, is not valid.
        /// </summary>
        internal static object GetEnumeratorOf(object enumerable)
        {
            return ((IEnumerable)enumerable).GetEnumerator();
        }
        internal static object GetCurrentItem(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }
        internal static bool MoveToNextItem(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }
        /// <summary>
        /// Only works on objects that implement IDisposable; a plain non-generic IEnumerator that
        /// lacks it fails the cast.
        /// </summary>
        internal static void DisposeResource(object resource)
        {
            ((IDisposable)resource).Dispose();
        }
        internal static Type ResolveType(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
        /// <summary>
        /// Builds a CallSiteBinder that converts a dynamic value to the given type, with the
        /// context type used for accessibility checks; it is returned as object for use with a call
        /// site.
        /// </summary>
        internal static object ConvertWithBinder(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags flags, Type type, Type context)
        {
            return Microsoft.CSharp.RuntimeBinder.Binder.Convert(flags, type, context);
        }
        internal static bool IsFrenchLanguage(object selector)
        {
            return ((LanguageSelector)selector).IsFrench;
        }
        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive; two nulls count as equal,
        /// and "a" does not equal "A".
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }
        /// <summary>
        /// String.Concat treats a null part as empty: "a", null, "c" gives "ac".
        /// </summary>
        internal static object ConcatStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }
        /// <summary>
        /// Forwards to ReadEmbeddedResourceText on this class and returns its result unchanged.
        /// </summary>
        internal static object ReadEmbeddedResource(object value)
        {
            return ReadEmbeddedResourceText(value);
        }
        internal static object GetDatabaseName(object config)
        {
            return ((ConfigurationItem)config).DatabaseName;
        }
        internal static bool CheckLicenseActivated(object manager)
        {
            return ((QLicenseManager)manager).IsLicenseActivated();
        }
        internal static bool CheckLoggedIn(object processor)
        {
            return ((ActProcessor)processor).IsLoggedIn;
        }
        /// <summary>
        /// Stays separate from CheckLoggedIn, so a login still in progress can be told apart from
        /// one that has finished.
        /// </summary>
        internal static bool CheckLoggingIn(object processor)
        {
            return ((ActProcessor)processor).IsLoggingIn;
        }
        internal static object GetUsername(object config)
        {
            return ((ConfigurationItem)config).Username;
        }
        internal static object GetPassword(object config)
        {
            return ((ConfigurationItem)config).Password;
        }
        /// <summary>
        /// The stored password text goes through the decryptor's DecryptString before it reaches
        /// LogInProcessor.
        /// </summary>
        internal static object DecryptText(object aes, object text)
        {
            return ((SimpleAES)aes).DecryptString((string)text);
        }
        internal static void LogInProcessor(object processor, object database, object username, object password)
        {
            ((ActProcessor)processor).LogIn((string)database, (string)username, (string)password);
        }
        /// <summary>
        /// The comparer ignores culture, so "abc" and "ABC" match in dictionaries or sets built
        /// with it.
        /// </summary>
        internal static object GetOrdinalIgnoreCaseComparer()
        {
            return StringComparer.OrdinalIgnoreCase;
        }
        internal static object GetOutlookToActCaption()
        {
            return LangStrings.Ribbon1_OnSyncCalendarNowClicked_Outlook_to_Act_;
        }
        internal static object GetActToOutlookCaption()
        {
            return LangStrings.Ribbon1_OnSyncCalendarNowClicked_Act__to_Outlook;
        }
        internal static object GetActAndOutlookCaption()
        {
            return LangStrings.Ribbon1_OnSyncCalendarNowClicked_Act__and_Outlook;
        }
        /// <summary>
        /// The prompt and contact prompt are meant to go through FormatText, which fills the
        /// format's single placeholder.
        /// </summary>
        internal static object GetCalendarSyncPrompt()
        {
            return LangStrings.Ribbon1_OnSyncCalendarNowClicked_Do_you_really_wish_to_sync_Calendar_from__0___;
        }
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }
        internal static void SetFormStartPosition(object form, FormStartPosition position)
        {
            ((Form)form).StartPosition = position;
        }
        /// <summary>
        /// Gives the cursor in screen coordinates. Screen.FromPoint falls back to the nearest
        /// screen when the point is on none, and WorkingArea excludes taskbars.
        /// </summary>
        internal static Point GetCursorPosition()
        {
            return Cursor.Position;
        }
        internal static object GetScreenFromPoint(Point point)
        {
            return Screen.FromPoint(point);
        }
        internal static Rectangle GetWorkingArea(object screen)
        {
            return ((Screen)screen).WorkingArea;
        }
        internal static Size GetFormSize(object form)
        {
            return ((Form)form).Size;
        }
        /// <summary>
        /// Left and Top set before a form is shown are kept only when its StartPosition is Manual;
        /// otherwise the start position overrides them.
        /// </summary>
        internal static void SetControlLeft(object control, int left)
        {
            ((Control)control).Left = left;
        }
        internal static void SetControlTop(object control, int top)
        {
            ((Control)control).Top = top;
        }
        internal static void SetFormTopMost(object form, bool topMost)
        {
            ((Form)form).TopMost = topMost;
        }
        internal static void SetSyncFromDate(object form, DateTime value)
        {
            ((SyncNowForm)form).FromDate = value;
        }
        internal static void SetSyncToDate(object form, DateTime value)
        {
            ((SyncNowForm)form).ToDate = value;
        }
        internal static void SetSyncActivityType(object form, object activityType)
        {
            ((SyncNowForm)form).ActivityType = (string)activityType;
        }
        /// <summary>
        /// Shows the form modelessly and returns at once, unlike ShowFormDialog, which blocks until
        /// the form closes.
        /// </summary>
        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }
        internal static object GetContactSyncPrompt()
        {
            return LangStrings.Ribbon1_OnSyncContactsNowClicked_Do_you_really_wish_to_sync_Contacts_from__0__;
        }
        internal static void SetContactFieldMap(object form, object map)
        {
            ((SyncNowForm)form).ContactFieldMap = (ContactFieldMap)map;
        }
        internal static void SetSyncOverwriteAction(object form, object action)
        {
            ((SyncNowForm)form).OverwriteAction = (string)action;
        }
        internal static void SetSyncGroupName(object form, object groupName)
        {
            ((SyncNowForm)form).GroupName = (string)groupName;
        }
        internal static void SetSyncSettingsFormOutlookApp(object form, object application)
        {
            ((SyncSettingsForm)form).OutlookApp = (Outlook.Application)application;
        }
        internal static DialogResult ShowFormDialog(object form)
        {
            return ((Form)form).ShowDialog();
        }
        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }
        /// <summary>
        /// Returns the index at which the item was added; in a sorted combo this need not be the
        /// last index.
        /// </summary>
        internal static int AddComboItem(object items, object item)
        {
            return ((ComboBox.ObjectCollection)items).Add(item);
        }
        /// <summary>
        /// The string[] result works with AddComboItemRange because array covariance lets string[]
        /// be cast to object[].
        /// </summary>
        internal static object ToStringArray(object list)
        {
            return ((List<string>)list).ToArray();
        }
        internal static void AddComboItemRange(object items, object range)
        {
            ((ComboBox.ObjectCollection)items).AddRange((object[])range);
        }
        internal static void ClearComboItems(object items)
        {
            ((ComboBox.ObjectCollection)items).Clear();
        }
        internal static object GetActExclusionField(object config)
        {
            return ((ConfigurationItem)config).ActExclusionField;
        }
        /// <summary>
        /// Matches the first item that starts with the text, ignoring case, and returns -1 when
        /// none does.
        /// </summary>
        internal static int FindComboString(object comboBox, object text)
        {
            return ((ComboBox)comboBox).FindString((string)text);
        }
        /// <summary>
        /// An index of -1 clears the selection, so a FindComboString miss passed straight in leaves
        /// nothing selected. Any other out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetSelectedIndex(object listControl, int index)
        {
            ((ListControl)listControl).SelectedIndex = index;
        }
        internal static object GetActExclusionValue(object config)
        {
            return ((ConfigurationItem)config).ActExclusionValue;
        }
        /// <summary>
        /// A null text sets the control to an empty string.
        /// </summary>
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }
        internal static void SetFieldMapperMap(object form, object map)
        {
            ((ContactFieldMapperForm)form).Map = (ContactFieldMap)map;
        }
        internal static void SetFieldMapperOverwriteAction(object form, object action)
        {
            ((ContactFieldMapperForm)form).OverwriteAction = (string)action;
        }
        internal static bool IsAutoActivityCreation(object config)
        {
            return ((ConfigurationItem)config).AutoActivityCreation;
        }
        /// <summary>
        /// Setting Checked raises the edit's change events just as a user click would.
        /// </summary>
        internal static void SetCheckEditChecked(object checkEdit, bool value)
        {
            ((CheckEdit)checkEdit).Checked = value;
        }
        internal static bool IsAlwaysAttachEmail(object config)
        {
            return ((ConfigurationItem)config).AlwaysAttachEmailToActivity;
        }
        internal static object GetOppProcess(object config)
        {
            return ((ConfigurationItem)config).OppProcess;
        }
        internal static object GetOppStage(object config)
        {
            return ((ConfigurationItem)config).OppStage;
        }
        internal static object GetOppProduct(object config)
        {
            return ((ConfigurationItem)config).OppProduct;
        }
        internal static int GetOppQuantity(object config)
        {
            return ((ConfigurationItem)config).OppQuantity;
        }
        /// <summary>
        /// The int-to-decimal widening is exact: a quantity of 3 becomes 3m.
        /// </summary>
        internal static decimal IntToDecimal(int value)
        {
            return value;
        }
    }
}
