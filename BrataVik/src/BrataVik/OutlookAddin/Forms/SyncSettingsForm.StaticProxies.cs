/*
 * Gathers thin static helpers for the settings form. Each one takes its target as object, casts it
 * to the WinForms, DevExpress, Outlook interop, task or configuration type it expects, and then
 * reads, sets or calls exactly one member. A target of the wrong type throws InvalidCastException.
 * A null target passes the cast and then throws NullReferenceException when the member is used,
 * while null strings pass through unchanged. The helpers share no state and can be called in any
 * order, except that paired layout and initialization calls must match. Each is marked NoInlining,
 * so the JIT keeps it as a real call rather than folding it into its caller.
 */
using BrataVik;
using BrataVik.Config;
using BrataVik.DataStruct.DataClass;
using BrataVik.Lang;
using BrataVik.OutlookAddin.Properties;
using BrataVik.Shared;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrataVik.OutlookAddin.Forms
{
public partial class SyncSettingsForm : XtraForm
{
  /// <summary>
  /// Text getters like this one return a LangStrings entry boxed as object, and the message box
  /// helpers below cast it back to string.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetSettingsSavedMessage() => (object) LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_;

  /// <summary>
  /// Both text arguments must be strings or null. The result is the button the user pressed, for
  /// example DialogResult.OK for MessageBoxButtons.OK.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static DialogResult ShowMessageBox(
    object text,
    object caption,
    MessageBoxButtons buttons,
    MessageBoxIcon icon)
  {
    return XtraMessageBox.Show((string) text, (string) caption, buttons, icon);
  }

  /// <summary>
  /// On a form shown with ShowDialog, any value other than None hides the modal form and makes
  /// ShowDialog return that value. None leaves the form open.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormDialogResult(object form, DialogResult value) => ((Form) form).DialogResult = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetClearCalendarConfirmMessage() => (object) LangStrings.SyncSettingsForm_btnClearCalendar_Click_Do_you_really_wish_to_delete_all_Calendar_entries_in_Outlook_;

  /// <summary>
  /// Works like ShowMessageBox, but defaultButton picks the button that Enter triggers. For
  /// example, Button2 with YesNo makes No the default, so a stray Enter does not confirm.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static DialogResult ShowMessageBoxWithDefault(
    object text,
    object caption,
    MessageBoxButtons buttons,
    MessageBoxIcon icon,
    MessageBoxDefaultButton defaultButton)
  {
    return XtraMessageBox.Show((string) text, (string) caption, buttons, icon, defaultButton);
  }

  /// <summary>
  /// Token throws ObjectDisposedException once the source is disposed, so it has to be read before
  /// disposal.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static CancellationToken GetCancellationToken(object source)
  {
    return ((CancellationTokenSource) source).Token;
  }

  /// <summary>
  /// Start and Stop act on a WinForms timer, which raises Tick on the thread that owns the form.
  /// Stopping a timer that is already stopped has no effect.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void StartTimer(object timer) => ((System.Windows.Forms.Timer) timer).Start();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void StopTimer(object timer) => ((System.Windows.Forms.Timer) timer).Stop();

  /// <summary>
  /// For a completed task, IsFaulted and IsCanceled are never both true. Both are false while the
  /// task runs and after it runs to completion.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static bool IsTaskFaulted(object task) => ((Task) task).IsFaulted;

  /// <summary>
  /// Task.Exception is an AggregateException wrapping the task's failures, or null when the task
  /// did not fault. GetInnerException on it yields the first wrapped exception.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetTaskException(object task) => (object) ((Task) task).Exception;

  /// <summary>
  /// Returns null when there is no inner exception.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetInnerException(object exception) => (object) ((Exception) exception).InnerException;

  /// <summary>
  /// String concatenation treats a null operand as empty, so ("Error: ", null) yields "Error: ". A
  /// non-string operand throws InvalidCastException.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object ConcatStrings(object first, object second) => (object) ((string) first + (string) second);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static bool IsTaskCanceled(object task) => ((Task) task).IsCanceled;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetClearingCancelledMessage() => (object) LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetCalendarClearedMessage() => (object) LangStrings.SyncSettingsForm_ClearCalendarFinish_Calendar_cleared_successfully_;

  /// <summary>
  /// Reads Count through the Outlook Items COM interface, so each call crosses into Outlook.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int GetOutlookItemsCount(object items)
  {
    return ((Microsoft.Office.Interop.Outlook._Items) items).Count;
  }

  /// <summary>
  /// Together with CreateBinderArgumentInfo and ConvertBinder, this supplies the pieces the C#
  /// runtime binder uses to build call sites for dynamic operations.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

  /// <summary>
  /// name may be null, which is the usual value for an unnamed positional argument.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object CreateBinderArgumentInfo(
    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags flags,
    object name)
  {
    return Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(flags, (string) name);
  }

  /// <summary>
  /// Decrements the reference count of the runtime callable wrapper and returns the new count. At
  /// zero the wrapper drops its COM reference, and any later use of that object throws
  /// InvalidComObjectException.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ReleaseComObject(object comObject) => Marshal.ReleaseComObject(comObject);

  /// <summary>
  /// Cancel marks the token as cancelled and runs registered callbacks synchronously on the calling
  /// thread. A second call adds nothing, and the call throws ObjectDisposedException if the source
  /// is disposed.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void CancelPendingOperation(object source) => ((CancellationTokenSource) source).Cancel();

  /// <summary>
  /// Close raises FormClosing first, so a handler attached through AddFormClosingHandler can still
  /// cancel the close.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void CloseForm(object form) => ((Form) form).Close();

  /// <summary>
  /// Has the same effect as CancelPendingOperation.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void CancelRunningOperation(object source) => ((CancellationTokenSource) source).Cancel();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetClearContactsConfirmMessage() => (object) LangStrings.SyncSettingsForm_btnClearContacts_Click_Do_you_really_wish_to_delete_all_Contact_entries_in_Outlook_;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetContactsClearedMessage() => (object) LangStrings.SyncSettingsForm_ClearContactsFinish_Data_cleared_successfully_;

  /// <summary>
  /// Builds a binder that converts to type, with context as the type whose accessibility rules
  /// apply.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object ConvertBinder(
    Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags flags,
    Type type,
    Type context)
  {
    return Microsoft.CSharp.RuntimeBinder.Binder.Convert(flags, type, context);
  }

  /// <summary>
  /// Deletes the item through the Outlook ContactItem COM interface. The COM wrapper itself is not
  /// released by this call.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void DeleteContactItem(object contact)
  {
    ((Microsoft.Office.Interop.Outlook._ContactItem) contact).Delete();
  }

  /// <summary>
  /// File.Exists returns false, rather than throwing, for a null, empty or malformed path or when
  /// access is denied.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static bool FileExists(object path) => System.IO.File.Exists((string) path);

  /// <summary>
  /// File.Delete does not throw when the file is already absent. It does throw for a null or empty
  /// path or for a file that is in use.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void DeleteFile(object path) => System.IO.File.Delete((string) path);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetLastSyncClearedMessage() => (object) LangStrings.SyncSettingsForm_btnClearLastSyncContact_Click_Last_sync_date_has_been_cleared__Your_next_sync_will_sync_all_available_records_;

  /// <summary>
  /// The config getters and the SyncNowForm setters hand values across as object. A value passed to
  /// a setter must already be the type that setter casts to, otherwise InvalidCastException is
  /// thrown.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetConfigContactMap(object config)
  {
    return (object) ((ConfigurationItem) config).ContactMap;
  }

  /// <summary>
  /// Throws InvalidCastException unless value is a ContactFieldMap or null.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowContactFieldMap(object form, object value)
  {
    ((SyncNowForm) form).ContactFieldMap = (ContactFieldMap) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetConfigOverwriteAction(object config)
  {
    return (object) ((ConfigurationItem) config).OverwriteAction;
  }

  /// <summary>
  /// value must be a string or null, and the same holds for the group name and activity type
  /// setters.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowOverwriteAction(object form, object value)
  {
    ((SyncNowForm) form).OverwriteAction = (string) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowGroupName(object form, object value)
  {
    ((SyncNowForm) form).GroupName = (string) value;
  }

  /// <summary>
  /// Blocks until the form closes. A form shown modally is hidden rather than disposed when it
  /// closes, so it still needs DisposeObject afterwards.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static DialogResult ShowFormDialog(object form) => ((Form) form).ShowDialog();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void DisposeObject(object disposable) => ((IDisposable) disposable).Dispose();

  /// <summary>
  /// Returns whatever bound ActivitySyncSettings computes. No clamping or validation is done here.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static DateTime GetPastActivityDate2(object settings)
  {
    return ((ActivitySyncSettings) settings).GetPastActivityDate();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static DateTime GetFutureActivityDate2(object settings)
  {
    return ((ActivitySyncSettings) settings).GetFutureActivityDate();
  }

  /// <summary>
  /// FromDate and ToDate are set separately, and nothing here checks that FromDate comes before
  /// ToDate.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowFromDate(object form, DateTime value)
  {
    ((SyncNowForm) form).FromDate = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowToDate(object form, DateTime value)
  {
    ((SyncNowForm) form).ToDate = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetConfigActivityType(object config)
  {
    return (object) ((ConfigurationItem) config).ActivityType;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSyncNowActivityType(object form, object value)
  {
    ((SyncNowForm) form).ActivityType = (string) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetTwoWaySyncCalendarWarning() => (object) LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_BrataVik_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Calendar_is_cleared_prior_to_the_first_sync_;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetTwoWaySyncContactsWarning() => (object) LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_BrataVik_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Contacts_list_is_cleared_prior_to_the_first_sync_;

  /// <summary>
  /// Selects by position in TabPages, whereas SetSelectedTabPage selects by page object.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSelectedTabPageIndex(object tabControl, int value)
  {
    ((XtraTabControl) tabControl).SelectedTabPageIndex = value;
  }

  /// <summary>
  /// Calls the form's own Dispose(bool). Passing true releases managed components as well as
  /// unmanaged resources.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void DisposeForm(object form, bool disposing) => ((SyncSettingsForm) form).Dispose(disposing);

  /// <summary>
  /// Each BeginInitialize must be matched by an EndInitialize on the same component, so that the
  /// component treats the property changes made in between as one batch.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void BeginInitialize(object component) => ((ISupportInitialize) component).BeginInit();

  /// <summary>
  /// Layout stays suspended until a matching ResumeControlLayout call, and nested suspends are
  /// counted.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SuspendControlLayout(object control) => ((Control) control).SuspendLayout();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetCheckEditProperties(object checkEdit)
  {
    return (object) ((CheckEdit) checkEdit).Properties;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetMarqueeProgressBarProperties(object progressBar)
  {
    return (object) ((MarqueeProgressBarControl) progressBar).Properties;
  }

  /// <summary>
  /// Works like SuspendControlLayout but is typed for XtraForm. Pair it with ResumeFormLayout.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SuspendFormLayout(object form) => ((XtraForm) form).SuspendLayout();

  /// <summary>
  /// When this is true, the label parses HTML-like formatting tags in its Text.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetLabelAllowHtml(object label, bool value)
  {
    ((LabelControl) label).AllowHtmlString = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetLabelAutoSizeMode(object label, LabelAutoSizeMode value)
  {
    ((LabelControl) label).AutoSizeMode = value;
  }

  /// <summary>
  /// Location is measured in the client coordinates of the parent control.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetControlLocation(object control, Point value) => ((Control) control).Location = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetControlName(object control, object value) => ((Control) control).Name = (string) value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetControlSize(object control, Size value) => ((Control) control).Size = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetControlTabIndex(object control, int value) => ((Control) control).TabIndex = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetSelectedTabPage(object tabControl, object page)
  {
    ((XtraTabControl) tabControl).SelectedTabPage = (XtraTabPage) page;
  }

  /// <summary>
  /// Returns the live collection, so pages added through AddTabPages show on the control
  /// immediately.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetTabPages(object tabControl)
  {
    return (object) ((XtraTabControl) tabControl).TabPages;
  }

  /// <summary>
  /// newPages must be an XtraTabPage array. Its pages are appended in array order.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddTabPages(object pages, object newPages)
  {
    ((XtraTabPageCollection) pages).AddRange((XtraTabPage[]) newPages);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetTabPageAppearance(object page) => (object) ((XtraTabPage) page).Appearance;

  /// <summary>
  /// PageClient is the appearance of the page's client area, which SetAppearanceBackColor can then
  /// recolor.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetPageClientAppearance(object appearance)
  {
    return (object) ((PageAppearance) appearance).PageClient;
  }

  /// <summary>
  /// SystemColors.Control follows the current Windows color scheme rather than being a fixed color.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static Color GetControlColor() => SystemColors.Control;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetAppearanceBackColor(object appearance, Color value)
  {
    ((AppearanceObject) appearance).BackColor = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetAppearanceOptions(object appearance)
  {
    return (object) ((AppearanceObject) appearance).Options;
  }

  /// <summary>
  /// UseBackColor must be true for a BackColor set on the appearance to override the skin's color.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetUseBackColor(object options, bool value)
  {
    ((AppearanceOptions) options).UseBackColor = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetChildControls(object control)
  {
    return (object) ((Control) control).Controls;
  }

  /// <summary>
  /// Adding a control that already has a parent moves it out of the old parent's collection.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddControl(object controls, object control)
  {
    ((Control.ControlCollection) controls).Add((Control) control);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetTabPageSize(object page, Size value) => ((XtraTabPage) page).Size = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetButtonImageOptions(object button)
  {
    return (object) ((SimpleButton) button).ImageOptions;
  }

  /// <summary>
  /// GetObject looks the name up for the current UI culture, falls back to neutral resources, and
  /// returns null if no resource has that name.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetResourceObject(object resources, object name)
  {
    return ((ResourceManager) resources).GetObject((string) name);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetImageOptionsImage(object options, object image)
  {
    ((ImageOptions) options).Image = (Image) image;
  }

  /// <summary>
  /// Each call adds one more subscription, so adding the same handler twice makes it run twice per
  /// click. The other Add...Handler helpers behave the same way.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddClickHandler(object control, object handler)
  {
    ((Control) control).Click += (EventHandler) handler;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetCheckEditCaption(object properties, object value)
  {
    ((BaseRepositoryItemCheckEdit) properties).Caption = (string) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetButtons(object properties)
  {
    return (object) ((RepositoryItemButtonEdit) properties).Buttons;
  }

  /// <summary>
  /// newButtons must be an EditorButton array. Its buttons are appended after any already in the
  /// collection.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddEditorButtons(object buttons, object newButtons)
  {
    ((EditorButtonCollection) buttons).AddRange((EditorButton[]) newButtons);
  }

  /// <summary>
  /// TextEditStyle controls whether typing is allowed. For example, DisableTextEditor leaves only
  /// the editor buttons active.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetTextEditStyle(object properties, TextEditStyles value)
  {
    ((RepositoryItemButtonEdit) properties).TextEditStyle = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddSelectedIndexChangedHandler(object comboBox, object handler)
  {
    ((ComboBoxEdit) comboBox).SelectedIndexChanged += (EventHandler) handler;
  }

  /// <summary>
  /// EditValue accepts any object, and the editor displays or converts it as its own type allows.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetEditValue(object editor, object value) => ((BaseEdit) editor).EditValue = value;

  /// <summary>
  /// GetString returns null for a missing name and throws InvalidOperationException when the named
  /// resource is not a string.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetResourceString(object resources, object name)
  {
    return ((ResourceManager) resources).GetString((string) name);
  }

  /// <summary>
  /// With Sorted true, the combo box lists its items alphabetically instead of in insertion order.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetComboBoxSorted(object properties, bool value)
  {
    ((RepositoryItemComboBox) properties).Sorted = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetPanelBorderStyle(object panel, BorderStyles value)
  {
    ((PanelControl) panel).BorderStyle = value;
  }

  /// <summary>
  /// Returns the appearance of a DevExpress style control, such as a panel, for use with the
  /// appearance helpers above.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetStyleAppearance(object control)
  {
    return (object) ((BaseStyleControl) control).Appearance;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static Color GetTransparentColor() => Color.Transparent;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetProgressPanelCaption(object panel, object value)
  {
    ((DevExpress.XtraWaitForm.ProgressPanel) panel).Caption = (string) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static Color GetDodgerBlueColor() => Color.DodgerBlue;

  /// <summary>
  /// AutoScaleDimensions records the design-time scaling baseline. Setting AutoScaleMode after it
  /// lets the form compare that baseline to the current display and scale to match.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetAutoScaleDimensions(object control, SizeF value)
  {
    ((ContainerControl) control).AutoScaleDimensions = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetAutoScaleMode(object control, AutoScaleMode value)
  {
    ((ContainerControl) control).AutoScaleMode = value;
  }

  /// <summary>
  /// ClientSize excludes the title bar and borders, so the outer size of the form is larger.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormClientSize(object form, Size value) => ((Form) form).ClientSize = value;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetFormControls(object control)
  {
    return (object) ((Control) control).Controls;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormBorderStyle(object form, FormBorderStyle value)
  {
    ((Form) form).FormBorderStyle = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetFormIconOptions(object form)
  {
    return (object) ((XtraForm) form).IconOptions;
  }

  /// <summary>
  /// Returns the value of that Resources member as object, without casting it.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetResourcesImage() => Resources.Rx6sbsBqaN();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormMaximizeBox(object form, bool value)
  {
    ((Form) form).MaximizeBox = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormMinimizeBox(object form, bool value)
  {
    ((Form) form).MinimizeBox = value;
  }

  /// <summary>
  /// Has the same effect as SetControlName.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetElementName(object control, object value)
  {
    ((Control) control).Name = (string) value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void SetFormStartPosition(object form, FormStartPosition value)
  {
    ((Form) form).StartPosition = value;
  }

  /// <summary>
  /// FormClosing fires before the form closes, and a handler can stop the close by setting
  /// FormClosingEventArgs.Cancel.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddFormClosingHandler(object form, object handler)
  {
    ((Form) form).FormClosing += (FormClosingEventHandler) handler;
  }

  /// <summary>
  /// Load fires once, just before the form is first shown.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void AddFormLoadHandler(object form, object handler)
  {
    ((Form) form).Load += (EventHandler) handler;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void EndInitialize(object component) => ((ISupportInitialize) component).EndInit();

  /// <summary>
  /// With performLayout false, this only lifts the suspension. PerformControlLayout then forces the
  /// layout pass, as in the usual designer sequence.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void ResumeControlLayout(object control, bool performLayout)
  {
    ((Control) control).ResumeLayout(performLayout);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void PerformControlLayout(object control) => ((Control) control).PerformLayout();

  /// <summary>
  /// Ends the suspension begun by SuspendFormLayout. With true, pending layout is applied
  /// immediately.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void ResumeFormLayout(object form, bool performLayout) => ((XtraForm) form).ResumeLayout(performLayout);
}
}
