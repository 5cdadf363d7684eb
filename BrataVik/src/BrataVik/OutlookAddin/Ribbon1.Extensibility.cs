/*
 * Implements the Outlook ribbon callbacks: the ribbon markup for each window type and language,
 * the button icons, visibility checks driven by the current selection or inspector, and the
 * calendar "sync now" command. OnLoad keeps the ribbon UI object, hands the Outlook application to
 * the shared setup and loads language settings before the buttons are used. Commands first pass
 * through LoginAndLicenseCheck. That method needs a stored username and a valid licence, logs in
 * with the decrypted stored password when not already logged in, and scans the session's accounts
 * once after the first successful login. The licensed calendar sync turns the configured direction
 * into a sync type and caption, asks the user to confirm, then opens SyncNowForm at the
 * bottom-right of the current screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.DataStruct;
using BrataVik.Lang;
using BrataVik.OutlookAddin.Forms;
using BrataVik.Shared;
using Norreren.Utilities;
using Norreren.Utilities.Outlook;
using LogLevel = BrataVik.Shared.LogLevel;
using Microsoft.Office.Core;
using Account = Microsoft.Office.Interop.Outlook.Account;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Selection = Microsoft.Office.Interop.Outlook.Selection;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        #region IRibbonExtensibility Members

        /// <summary>
        /// Stores the ribbon UI in the same ribbonUi field that Ribbon_Load writes, then sets the
        /// Outlook application and loads the language settings in that order.
        /// </summary>
        public void OnLoad(IRibbonUI ribbonUI)
        {
            ribbonUi = ribbonUI;
            SetOutlookApp(((ThisAddIn)GetThisAddIn()).Application);
            LoadLanguageSettings();
        }

        public Bitmap GetDBIcon(IRibbonControl control)
        {
            // Each icon getter returns a Clone of the resource bitmap, so every call hands the
            // ribbon a separate Bitmap object.
            return (Bitmap)Properties.Resources.dbico_big.Clone();
        }

        public Bitmap GetNewContactIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.addcontact_big.Clone();
        }

        public Bitmap GetContactImage(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.contact_small.Clone();
        }

        public Bitmap GetSendMailIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.sendmail_big.Clone();
        }

        public Bitmap GetNewActivityIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.appointments_small.Clone();
        }

        public Bitmap QuickAttachToActImage(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.addtodb.Clone();
        }

        public Bitmap GetArrowImage(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.arrow_green.Clone();
        }

        public Bitmap GetMappingIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.addmapping.Clone();
        }

        public Bitmap GetSyncIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.sync_up_down_big.Clone();
        }

        public Bitmap GetSyncNowIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.sync_up_down.Clone();
        }

        public Bitmap GetCalendarSyncIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.calendar_sync_icon.Clone();
        }

        public Bitmap GetContactSyncIcon(IRibbonControl control)
        {
            return (Bitmap)Properties.Resources.contact_sync_icon.Clone();
        }

        public bool OnSendActivityVisible(IRibbonControl control)
        {
            try 
            {
                // Only the first selected item decides: an appointment, task request or task gives
                // true, and anything else breaks out to false. An empty selection also gives
                // false. A context that is not a Selection makes `as` yield null, so the foreach
                // throws and the empty catch turns that into false.
                foreach (var item in control.Context as Selection)
                {
                    if (item is Microsoft.Office.Interop.Outlook.AppointmentItem)
                        return true;
                    else
                    {
                        if (item is Microsoft.Office.Interop.Outlook.TaskRequestItem || item is Microsoft.Office.Interop.Outlook.TaskItem)
                        {
                            return true;
                        }
                        else break;
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public bool OnSendContactVisible(IRibbonControl control)
        {
            try
            {
                // As with activities, only the first selected item is checked, and a non-contact
                // item, an empty selection or a non-Selection context all end in false.
                foreach (var item in control.Context as Selection)
                {
                    if (item is Microsoft.Office.Interop.Outlook.ContactItem)
                        return true;
                    else break;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public bool OnReadMessageButtonVisible(IRibbonControl control)
        {
            try
            {
                // Only an inspector window whose open item is a mail item shows the button;
                // explorer contexts and any COM failure give false.
                if (control.Context is Microsoft.Office.Interop.Outlook.Inspector)
                {
                    if (((Microsoft.Office.Interop.Outlook.Inspector)control.Context).CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
                        return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        public bool OnSendEmailVisible(IRibbonControl control)
        {
            try
            {
                // A context that is itself a mail item shows the button directly; otherwise the
                // first item of the selection decides.
                if (control.Context is Microsoft.Office.Interop.Outlook.MailItem)
                    return true;
                else
                {
                    foreach (var item in control.Context as Selection)
                    {
                        if (item is Microsoft.Office.Interop.Outlook.MailItem)
                        {
                            return true;
                        }
                        else break;
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public string GetCustomUI(string ribbonID)
        {
            string languageName;
            // The selector is kept in the languageSelector field as well as being used here.
            languageSelector = (LanguageSelector)GetLanguageSelector();
            // The UI culture of the calling thread picks the language.
            if (!IsFrenchLanguage(languageSelector))
            {
                languageName = Properties.Resources.LanguageName;
            }
            else
            {
                languageName = Properties.Resources.AlternateLanguageName;
            }

            // The resource name is the prefix, the language name and a per-window suffix. For
            // example, the explorer window with the default language reads the Ribbon1 markup. Any
            // other ribbon ID gets an empty string, so no custom markup is supplied for that
            // window.
            if (ribbonID == "Microsoft.Outlook.Explorer")
                return ReadEmbeddedResourceText(Properties.Resources.RibbonResourcePrefix + languageName + Properties.Resources.Ribbon1);
            if (ribbonID == "Microsoft.Outlook.Mail.Read")
                return ReadEmbeddedResourceText(Properties.Resources.RibbonResourcePrefix + languageName + Properties.Resources.Ribbon2);
            if (ribbonID == "Microsoft.Outlook.Mail.Compose")
                return ReadEmbeddedResourceText(Properties.Resources.RibbonResourcePrefix + languageName + Properties.Resources.Ribbon3);
            return "";

        }

        #endregion

        #region Ribbon Callbacks

        /// <summary>
        /// Writes the same field as OnLoad but skips the application and language setup.
        /// </summary>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            this.ribbonUi = ribbonUI;
        }

        public bool LoginAndLicenseCheck()
        {
            bool bSuccess = false;
            // A missing username fails quietly, with no log entry and no message box.
            if (string.IsNullOrEmpty(configItem.Username))
                return false;

            if (!((Lic.QLicenseManager)GetLicenseManager()).IsLicensed)
            {
                logger.Log(Properties.Resources.LicenseInvalid, LogLevel.Debug);
                return false;
            }

            // An existing session returns at once without the splash screen or the account scan.
            bSuccess = actProcessor.IsLoggedIn;
            if (bSuccess)
                return bSuccess;

            ShowSplashScreen();
            try
            {
                // This empty loop spins the calling thread until a login already in progress
                // finishes, so two logins never overlap.
                do
                {
                } while (actProcessor.IsLoggingIn);

                // The password is stored encrypted in the configuration and decrypted only for
                // this call.
                actProcessor.LogIn(configItem.DatabaseName, configItem.Username, new SimpleAES().DecryptString(configItem.Password));
                bSuccess = actProcessor.IsLoggedIn;
                // The account scan runs at most once per instance, because CollectAccountAddresses
                // sets accountsScanned in its finally block even when the scan fails.
                if (!accountsScanned & bSuccess)
                {
                    CollectAccountAddresses();
                }
            }
            catch (Exception ex)
            {
                // RunStartupTaskSafely runs on both the failure and the success path, so it
                // follows every login attempt that showed the splash screen.
                RunStartupTaskSafely();
                // The exception text is shown to the user and false is returned, so the calling
                // command does nothing.
                MessageBox.Show(ex.Message, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            RunStartupTaskSafely();
            return bSuccess;
        }

        public void OnSyncCalendarNowClicked(IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
                return;
            OnSyncCalendarNowClickedLicensed(control);
        }

        /// <summary>
        /// OnSyncCalendarNowClicked behind the licence check.
        /// </summary>
        private void OnSyncCalendarNowClickedLicensed(IRibbonControl control)
        {
            string action = "";
            SyncType syncType;

            switch (ReadSyncDirection(GetActivitySyncSettings(configItem)))
            {
                case SyncModeOutlookToAct:
                    action = (string)GetOutlookToActCaption();
                    syncType = SyncType.ActivitySyncOutlookToAct;
                    break;
                case SyncModeActToOutlook:
                    action = (string)GetActToOutlookCaption();
                    syncType = SyncType.ActivitySyncActToOutlook;
                    break;
                case SyncModeBothDirections:
                    action = (string)GetActAndOutlookCaption();
                    syncType = SyncType.TwoWayActivitySync;
                    break;
                // Any direction outside 0 to 2 falls back to a contact sync type and leaves the
                // action text empty, so the confirmation names no direction.
                default:
                    syncType = SyncType.ContactSyncOutlookToAct;
                    break;
            }

            // The direction caption fills the prompt's placeholder, and any answer other than Yes,
            // including closing the box, cancels the sync.
            if (MessageBox.Show(string.Format((string)GetCalendarSyncPrompt(), action),
                dialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // The date range, the new-records-only flag and the activity type all come from the
            // activity sync settings, fetched again for each read.
            var syncFrom = ReadPastActivityDate(GetActivitySyncSettings(configItem));
            var syncTo = ReadFutureActivityDate(GetActivitySyncSettings(configItem));
            var dialog = new SyncNowForm(syncType, IsSyncNewRecordsOnly(GetActivitySyncSettings(configItem)));
            dialog.StartPosition = FormStartPosition.Manual;
            var rectangle = GetWorkingArea(GetScreenFromPoint(GetCursorPosition()));

            // Places the sync window in the bottom-right corner of the working area of the screen
            // under the cursor, clear of the taskbar.
            dialog.Left = rectangle.Right - dialog.Width;
            // For example, with a working area whose right edge is 1920 and bottom edge is 1040, a
            // 400 by 300 dialog gets Left 1520 and Top 740.
            dialog.Top = rectangle.Bottom - dialog.Height;
            dialog.UseWaitCursor = true;
            dialog.FromDate = syncFrom;
            dialog.ToDate = syncTo;
            SetSyncActivityType(dialog, GetActivityType(configItem));
            // Show opens the form without blocking, so this method returns while the sync window
            // stays open; the dates and activity type must be set before this call.
            dialog.Show();
        }
        #endregion

        #region Helpers
        private void CollectAccountAddresses()
        {
            try
            {
                // Builds the list of the user's own addresses, then walks every account in the
                // session and logs a debug entry for each SMTP address not in that list.
                List<string> myEmailAddresses = OutlookHelper.GetMyEmailAddresses(Globals.ThisAddIn.Application);

                foreach (var account in Globals.ThisAddIn.Application.Session.Accounts)
                {
                    string address = ((Account)account).SmtpAddress;
                    if (myEmailAddresses.Contains(address, StringComparer.OrdinalIgnoreCase)) continue;

                    logger.Log(Properties.Resources.AddingUser + address + Properties.Resources.ContactSync, LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere, for example while reading the accounts, is logged as an
                // error and the remaining accounts are not visited.
                logger.Log(Properties.Resources.ErrorAddingUsers + ex.Message, LogLevel.Error);
            }
            finally
            {
                // The flag is set in the finally block so that a failed scan is not retried on
                // later logins.
                accountsScanned = true;
                logger.Log(Properties.Resources.AddedUsers);
            }
        }
        #endregion
    }
}
