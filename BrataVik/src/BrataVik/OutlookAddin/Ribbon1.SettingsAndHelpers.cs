/*
 * Drives the Settings ribbon button, the quick-attach progress dialog, the startup splash screen,
 * and a group of object-typed static wrappers over configuration, logging, licensing and runtime
 * calls. OnSettingsClicked fills a SettingsForm from the Outlook accounts and the shared
 * configItem, and on OK writes every field back, saves through configManager and reloads
 * configItem. The progress dialog lives on its own thread: StartProgressThread starts
 * RunProgressDialog, which stores the form in the shared attachProgress field, and
 * CloseProgressSafely later marshals CloseAndDisposeProgress onto that form's thread. The wrappers
 * cast their object arguments to the real types, so a wrong type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Lic;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using DevExpress.LookAndFeel;
using DevExpress.XtraSplashScreen;
using Localization;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// Runs once, before any static member of Ribbon1 is first used, and sets SKIN_NAME.
        /// </summary>
        static Ribbon1()
        {
            SKIN_NAME = "";
        }

        /// <summary>
        /// Ribbon callback for the Settings button. Any exception raised while filling, showing or
        /// saving the form is caught at the end and shown to the user, so it never reaches Office.
        /// </summary>
        public void OnSettingsClicked(IRibbonControl control)
        {
            try
            {
                // Until initialization has finished, the user only gets a notice and no form is
                // built.
                if (!IsInitialized)
                {
                    MessageBox.Show(LangStrings.Ribbon1_OnSettingsClicked_BrataVik_is_not_yet_fully_initialized__Please_wait_a_few_seconds_and_try_again_, (string)GetResourceString(38), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                var settingsForm = new SettingsForm();
                // Each account is cast to Outlook.Account, and only non-empty user names are
                // listed. Two accounts with the same user name produce two list entries.
                var accounts = OutlookApp.Session.Accounts;
                if (accounts != null)
                {
                    foreach (var account in accounts)
                    {
                        var userName = ((Outlook.Account)account).UserName;

                        if (!string.IsNullOrEmpty(userName))
                        {
                            settingsForm.cklbAccounts.Items.Add(userName);
                        }
                    }
                }

                // Drops the local reference to the Accounts collection once the names have been
                // copied into the form.
                accounts = null;

                if (configItem != null)
                {
                    // Pre-checks each listed account whose name is found in AccountsToIgnore. This
                    // is an exact Contains on the stored collection, so the names must match as
                    // stored.
                    for (int i = 0; i < settingsForm.cklbAccounts.Items.Count; i++)
                    {
                        string accountName = settingsForm.cklbAccounts.Items[i].ToString();
                        if (configItem.AccountsToIgnore.Contains(accountName))
                        {
                            settingsForm.cklbAccounts.SetItemChecked(i, true);
                        }
                    }

                    settingsForm.Processor = actProcessor;
                    settingsForm.SentHistoryType = configItem.SentEmailHistoryType;
                    settingsForm.txtDatabase.Text = configItem.DatabaseName;
                    settingsForm.txtUserName.Text = configItem.Username;
                    // The password is kept encrypted in the config and decrypted only for display.
                    // It is encrypted again with EncryptToString when saved.
                    settingsForm.txtPassword.Text = new Norreren.Utilities.Outlook.SimpleAES().DecryptString(configItem.Password);
                    SetCheckBoxChecked(settingsForm.chkAttachToUsers, GetAttachToUsers(configItem));
                    SetCheckBoxChecked(settingsForm.ckbAttachIncoming, configItem.AttachIncomingEmails);
                    SetCheckBoxChecked(settingsForm.chkMakeHistoryPrivate, IsHistoryPrivate(configItem));
                    SetCheckBoxChecked(settingsForm.ckbAttachAllSent, configItem.AttachAllSentEmails);
                    SetCheckBoxChecked(settingsForm.ckbLinkHistoryToCompany, IsLinkEmailsToCompanies(configItem));
                    SetCheckBoxChecked(settingsForm.ckbLinkHistoryToOpp, IsLinkEmailsToOpps(configItem));
                    SetCheckBoxChecked(settingsForm.ckbChangeIcon, IsChangeMailIcon(configItem));
                    SetCheckBoxChecked(settingsForm.ckbPromptToCreateContact, configItem.PromptToCreateContact);

                    // The order of these six entries is the contract for both the switch below and
                    // the if-chain on save: index 0 is Interactions through index 5 is Tasks.
                    // Reordering them without changing both mappings stores the wrong record type.
                    settingsForm.cmbHistoryRecordType.Items.AddRange(
                        new object[]
                        {
                            GetResourceString(22694),
                            LookupString(languageSelector, GetResourceString(21760)),
                            LookupString(languageSelector, GetResourceString(21776)),
                            LookupString(languageSelector, GetResourceString(21792)),
                            LookupString(languageSelector, GetResourceString(21808)),
                            LookupString(languageSelector, GetResourceString(21824))
                        }
                    );

                    settingsForm.SkinName = configItem.SkinName;
                    // If the stored type matches none of these cases, no index is set here, and
                    // the combo box keeps whatever selection it already had.
                    switch (GetHistoryRecordType(configItem))
                    {
                        case HistoryRecordType.Interactions:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 0;
                            break;
                        case HistoryRecordType.Emails:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 1;
                            break;
                        case HistoryRecordType.Appointments:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 2;
                            break;
                        case HistoryRecordType.Literature:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 3;
                            break;
                        case HistoryRecordType.Letters:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 4;
                            break;
                        case HistoryRecordType.Tasks:
                            settingsForm.cmbHistoryRecordType.SelectedIndex = 5;
                            break;
                    }

                    foreach (var domain in configItem.DomainsToIgnore)
                    {
                        settingsForm.lbIgnoreList.Items.Add(domain);
                    }
                }

                // Only OK writes anything back. Any other result leaves configItem untouched.
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    configItem.SentEmailHistoryType = settingsForm.SentHistoryType;
                    configItem.DatabaseName = settingsForm.txtDatabase.Text;
                    configItem.Username = settingsForm.txtUserName.Text;
                    configItem.Password = new Norreren.Utilities.Outlook.SimpleAES().EncryptToString(settingsForm.txtPassword.Text);
                    configItem.AttachToUsers = settingsForm.chkAttachToUsers.Checked;

                    // The ignore list is replaced rather than merged. It is refilled from the list
                    // box below, so a domain removed in the form is removed from the config.
                    configItem.DomainsToIgnore = new List<string>();

                    configItem.AttachIncomingEmails = settingsForm.ckbAttachIncoming.Checked;
                    configItem.MakeHistoryPrivate = settingsForm.chkMakeHistoryPrivate.Checked;
                    configItem.AttachAllSentEmails = settingsForm.ckbAttachAllSent.Checked;
                    configItem.LinkEmailsToCompanies = settingsForm.ckbLinkHistoryToCompany.Checked;
                    configItem.LinkEmailsToOpps = settingsForm.ckbLinkHistoryToOpp.Checked;
                    configItem.ChangeMailIcon = settingsForm.ckbChangeIcon.Checked;
                    configItem.PromptToCreateContact = settingsForm.ckbPromptToCreateContact.Checked;
                    // The form's SkinName was seeded from the current config above and takes the
                    // skin chosen in the form on OK.
                    configItem.SkinName = settingsForm.SkinName;

                    for (var j = 0; j < settingsForm.lbIgnoreList.Items.Count; ++j)
                    {
                        configItem.DomainsToIgnore.Add(settingsForm.lbIgnoreList.Items[j].ToString());
                    }

                    // If SelectedIndex is outside 0 to 5, for example -1 when nothing is selected,
                    // none of the branches run and HistoryRecordType keeps its previous value.
                    if (settingsForm.cmbHistoryRecordType.SelectedIndex == 0)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Interactions;
                    }
                    else if (settingsForm.cmbHistoryRecordType.SelectedIndex == 1)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Emails;
                    }
                    else if (settingsForm.cmbHistoryRecordType.SelectedIndex == 2)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Appointments;
                    }
                    else if (settingsForm.cmbHistoryRecordType.SelectedIndex == 3)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Literature;
                    }
                    else if (settingsForm.cmbHistoryRecordType.SelectedIndex == 4)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Letters;
                    }
                    else if (settingsForm.cmbHistoryRecordType.SelectedIndex == 5)
                    {
                        configItem.HistoryRecordType = HistoryRecordType.Tasks;
                    }

                    // Rebuilt only from checked entries currently in the list. An ignored account
                    // that is no longer in the Outlook profile is therefore dropped from the set
                    // on save.
                    configItem.AccountsToIgnore = new HashSet<string>();

                    for (var i = 0; i < settingsForm.cklbAccounts.Items.Count; ++i)
                    {
                        string accountName = settingsForm.cklbAccounts.Items[i].ToString();
                        if (settingsForm.cklbAccounts.GetItemCheckState(i) == CheckState.Checked)
                        {
                            configItem.AccountsToIgnore.Add(accountName);
                        }
                    }

                    // After saving, the config is reloaded so that configItem holds what was
                    // actually persisted rather than the in-memory copy.
                    configManager.SaveConfig(configItem);

                    configItem = configManager.LoadConfig();

                    MessageBox.Show(LangStrings.Ribbon1_OnSettingsClicked_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_, (string)GetResourceString(38), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception ex)
            {
                // The exception is appended through its ToString, so the message includes the
                // exception type and stack trace, not only its Message.
                MessageBox.Show((string)GetResourceString(22706) + ex, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Invoke runs CloseAndDisposeProgress on the thread that owns the dialog. Every failure is
        /// swallowed, such as a handle that has not been created yet or a form that was already
        /// disposed. attachProgress is not cleared afterwards, so a second call finds the disposed
        /// form, and the resulting exception is ignored here.
        /// </summary>
        private void CloseProgressSafely()
        {
            try
            {
                if (attachProgress != null)
                {
                    attachProgress.Invoke(new MethodInvoker(CloseAndDisposeProgress));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any earlier dialog is closed before a new thread creates another one. The 100 ms pause
        /// gives the new thread time to create the form and assign attachProgress before the caller
        /// goes on; nothing else waits for that assignment.
        /// </summary>
        private void StartProgressThread()
        {
            CloseProgressSafely();

            try
            {
                new Thread(RunProgressDialog).Start();
            }
            catch
            {
            }
            Thread.Sleep(100);
        }

        /// <summary>
        /// Closes the fluent splash screen; any failure, for example no splash being shown, is
        /// ignored.
        /// </summary>
        private void RunStartupTaskSafely()
        {
            try
            {
                SplashScreenManager.CloseFluentSplashScreen();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the DevExpress fluent splash screen with a circular loading indicator. The left
        /// footer formats a resource string with the current year and then appends a second
        /// resource string on a new line. Any failure is ignored, and the caller continues without
        /// a splash.
        /// </summary>
        private void ShowSplashScreen()
        {
            try
            {
                SplashScreenManager.ShowFluentSplashScreen(new FluentSplashScreenOptions
                {
                    Title = (string)GetResourceString(22766),
                    Subtitle = (string)GetResourceString(38),
                    RightFooter = "",
                    LeftFooter = string.Format((string)GetResourceString(22810), DateTime.Now.Year) + Environment.NewLine + (string)GetResourceString(22870),
                    LoadingIndicatorType = FluentLoadingIndicatorType.Circular,
                    OpacityColor = Color.Gray,
                    Opacity = 130
                }, null, null, true, false, true, SplashFormStartPosition.Default, default(Point));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compares the requested name with each manifest resource name, ignoring case, so "a.TXT"
        /// matches "a.txt". The first match is read as text to the end and returned. Null is
        /// returned when no name matches.
        /// </summary>
        private static string ReadEmbeddedResourceText(object resourceName)
        {
            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            string[] resources = exeAssembly.GetManifestResourceNames();

            for (int i = 0; i < resources.Length; ++i)
            {
                if (string.Compare((string)resourceName, resources[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader sr = new StreamReader(exeAssembly.GetManifestResourceStream(resources[i])))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Must run on the dialog's own thread and is reached through Invoke in
        /// CloseProgressSafely. It sets the form's CloseForm flag, closes the form, and then
        /// disposes it.
        /// </summary>
        private void CloseAndDisposeProgress()
        {
            attachProgress.CloseForm = true;
            CloseForm(attachProgress);
            attachProgress.Dispose();
        }

        /// <summary>
        /// Body of the thread started by StartProgressThread. ShowDialog runs a modal message loop
        /// that blocks this thread, so the thread ends only when the dialog closes.
        /// </summary>
        private void RunProgressDialog()
        {
            attachProgress = new QuickAttachProgress();
            attachProgress.ShowDialog();
        }

        /// <summary>
        /// Returns the paths of the files directly in that directory, not in subdirectories, as an
        /// object the caller must cast back to a string array.
        /// </summary>
        internal static object GetFilesForPath(object path)
        {
            return Directory.GetFiles((string)path);
        }

        internal static object GetLoggerInstance()
        {
            return Logger.Instance;
        }

        /// <summary>
        /// Returns the looked-up text typed as object, which is why callers in this file cast it to
        /// string.
        /// </summary>
        internal static object GetResourceString(int id)
        {
            return ResourceLookup.GetString(id);
        }

        internal static object GetSyncEngineInstance()
        {
            return SyncEngine.Instance;
        }

        internal static object GetEnvironmentVariableValue(object name)
        {
            return Environment.GetEnvironmentVariable((string)name);
        }

        internal static object GetCurrentAppDomain()
        {
            return AppDomain.CurrentDomain;
        }

        /// <summary>
        /// Each call adds one more subscription. Calling it twice with the same handler makes the
        /// handler run twice per resolve request.
        /// </summary>
        internal static void AddAssemblyResolveHandler(object domain, object handler)
        {
            ((AppDomain)domain).AssemblyResolve += (ResolveEventHandler)handler;
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so one null operand yields the other
        /// string unchanged.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static void LogWithLevel(object logger, object message, LogLevel level)
        {
            ((Logger)logger).Log((string)message, level);
        }

        internal static void LogMessage(object logger, object message)
        {
            ((Logger)logger).Log((string)message);
        }

        /// <summary>
        /// Cancel throws ObjectDisposedException if the token source has already been disposed.
        /// </summary>
        internal static void RequestCancellation(object tokenSource)
        {
            ((CancellationTokenSource)tokenSource).Cancel();
        }

        internal static object GetOutlookApp()
        {
            return OutlookApp;
        }

        internal static object GetLanguageSelector()
        {
            return LanguageSelector.GetInstance;
        }

        /// <summary>
        /// Passes the integer culture value through to the selector's SetCurrentCulture unchanged.
        /// </summary>
        internal static void SetLanguageCulture(object selector, int culture)
        {
            ((LanguageSelector)selector).SetCurrentCulture(culture);
        }

        internal static void AddDoWorkHandler(object worker, object handler)
        {
            ((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is already busy, so DoWork
        /// handlers should be added with AddDoWorkHandler before this call.
        /// </summary>
        internal static void StartBackgroundWork(object worker)
        {
            ((BackgroundWorker)worker).RunWorkerAsync();
        }

        internal static object GetActProcessor()
        {
            return ActProcessor.GetInstance;
        }

        internal static object GetAppVersion()
        {
            return Shared.Helpers.GetVersion();
        }

        internal static object LoadConfiguration(object manager)
        {
            return ((ConfigManager)manager).LoadConfig();
        }

        /// <summary>
        /// Calls SeedContactMap on the configuration item; a non-ConfigurationItem argument throws
        /// on the cast.
        /// </summary>
        internal static void InvokeSeedContactMap(object item)
        {
            ((ConfigurationItem)item).SeedContactMap();
        }

        internal static object GetContactMap(object item)
        {
            return ((ConfigurationItem)item).ContactMap;
        }

        /// <summary>
        /// The map argument must be a ContactFieldMap, or the cast throws before anything is
        /// assigned.
        /// </summary>
        internal static void SetContactMap(object item, object map)
        {
            ((ConfigurationItem)item).ContactMap = (ContactFieldMap)map;
        }

        internal static object GetUserLookAndFeel()
        {
            return UserLookAndFeel.Default;
        }

        internal static object GetSkinName(object item)
        {
            return ((ConfigurationItem)item).SkinName;
        }

        /// <summary>
        /// Sets the skin on the shared default look-and-feel object returned by GetUserLookAndFeel,
        /// so it applies wherever that default is in use.
        /// </summary>
        internal static void SetUserSkinName(object lookAndFeel, object skinName)
        {
            ((UserLookAndFeel)lookAndFeel).SkinName = (string)skinName;
        }

        internal static object GetLicenseManager()
        {
            return QLicenseManager.GetInstance;
        }

        /// <summary>
        /// Only forwards to Initialize on the QLicenseManager instance passed in, typically the one
        /// from GetLicenseManager.
        /// </summary>
        internal static void InitializeLicenseManager(object manager)
        {
            ((QLicenseManager)manager).Initialize();
        }

        internal static object GetLicenseKey(object manager)
        {
            return ((QLicenseManager)manager).LicenseKey;
        }

        internal static object GetActFrameworkObject(object processor)
        {
            return ((ActProcessor)processor).GetActFwkAsObject();
        }

        /// <summary>
        /// The owner is forwarded as object, while the application must be an Outlook.Application
        /// or the cast throws before Initialize runs.
        /// </summary>
        internal static void InitializeSyncEngine(object engine, object owner, object application)
        {
            ((SyncEngine)engine).Initialize(owner, (Outlook.Application)application);
        }

        internal static object GetSentEmailHistoryType(object item)
        {
            return ((ConfigurationItem)item).SentEmailHistoryType;
        }

        /// <summary>
        /// True for null, empty, or whitespace-only strings. A non-string argument throws on the
        /// cast instead of returning false.
        /// </summary>
        internal static bool IsBlankString(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }
    }
}
