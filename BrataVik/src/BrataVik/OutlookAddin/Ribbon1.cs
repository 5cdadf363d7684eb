/*
 * Sets up an Outlook ribbon add-in and runs two timed sync loops in the background. The
 * constructor hooks assembly resolution. LoadLanguageSettings sets the UI culture and starts
 * InitializeAddin on a worker thread. InitializeAddin loads the configuration, licence and sync
 * engine, then starts RunActivitySync and RunContactSync as tasks when each is enabled. These
 * loops share the static configItem, the sync engine and the last-sync times. When setup finishes,
 * IsInitialized becomes true and the ribbon controls are invalidated so callbacks such as
 * GetIsInitializedRibbon are read again. OnClose cancels both loops through their token sources.
 */
using BrataVik;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrataVik.OutlookAddin
{
    [ComVisible(true)]
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Direction codes compared with what ReadSyncDirection returns. Any other value runs
        /// nothing in RunActivitySync, but runs both directions in RunContactSync.
        /// </summary>
        private const int SyncModeOutlookToAct = 0;
        private const int SyncModeActToOutlook = 1;
        private const int SyncModeBothDirections = 2;

        /// <summary>
        /// The logger field is set by its initializer, which runs before this body, so the catch
        /// and the final log call can use it.
        /// </summary>
        public Ribbon1()
        {
            try
            {
                String windowsDir = Environment.GetEnvironmentVariable("WINDIR");
                String filePath = "";

                // Probe order: the Windows directory first, then the add-in's own folder, with
                // three of the add-in's own assemblies never taken from that folder so the default
                // binder keeps them.
                ResolveEventHandler resolveEventHandler = (sender, args) =>
                {
                    String assemblyName = new AssemblyName(args.Name).Name + ".dll";

                    filePath = windowsDir + "\\" + assemblyName;
                    if (File.Exists(filePath))
                    {
                        return Assembly.LoadFrom(filePath);
                    }

                    if (args.Name.StartsWith("BrataVik.DataStruct"))
                    {
                        return null;
                    }

                    if (args.Name.StartsWith("BrataVik.CrmCondition"))
                    {
                        return null;
                    }

                    if (args.Name.StartsWith("BrataVik.Forms"))
                    {
                        return null;
                    }

                    // The folder is taken from the location of the assembly running this handler.
                    filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + assemblyName;
                    // A name found in neither folder gives null, so the load goes on as it would
                    // without this handler.
                    return File.Exists(filePath) ? Assembly.LoadFrom(filePath) : null;
                };
                // The handler stays attached to the AppDomain from here on and is consulted for
                // every assembly the default binder cannot find.
                AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;
            }
            catch (Exception e)
            {
                logger.Log("BrataVik Log: assembly can not resolved: ERROR: " + e.ToString(), Shared.LogLevel.ERROR);
            }
            logger.Log("Entering Ribbon constructor...");
        }

        /// <summary>
        /// One static field backs this property, so every Ribbon1 instance sees the same Outlook
        /// application.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.Application OutlookApp
        {
            get { return outlookApplication; }
            set { outlookApplication = value; }
        }

        /// <summary>
        /// Only requests cancellation and does not wait. Each sync loop sees the request at the end
        /// of its current iteration, after any sleep or pass in progress.
        /// </summary>
        public void OnClose() {
            // stop all background workers
            if (activitySyncCancellation != null) activitySyncCancellation.Cancel();
            if (contactSyncCancellation != null) contactSyncCancellation.Cancel();
        }

        private void LoadLanguageSettings()
        {
            // Cleared before the worker starts, so the ribbon reports not ready until
            // InitializeAddin sets the flag again at its end.
            IsInitialized = false;

            // Reads the language ID of Outlook's user interface (msoLanguageIDUI), which is passed
            // on to SetLanguageCulture.
            int languageId = ((Microsoft.Office.Interop.Outlook._Application)GetOutlookApp())
                .LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI];
            SetLanguageCulture(GetLanguageSelector(), languageId);

            BackgroundWorker backgroundWorkerInitialize = new BackgroundWorker();
            backgroundWorkerInitialize.DoWork +=
                new DoWorkEventHandler(InitializeAddin);
            // InitializeAddin runs on a thread-pool thread, so configuration and licence loading
            // do not block Outlook's UI thread.
            backgroundWorkerInitialize.RunWorkerAsync();
        }

        private void InitializeAddin(object sender, DoWorkEventArgs e)
        {
            try
            {
                configManager = new Config.ConfigManager();
                actProcessor = (ActEngine.ActProcessor)GetActProcessor();
                languageSelector = (Lang.LanguageSelector)GetLanguageSelector();

                logger.Log((string)GetResourceString(19052) + GetAppVersion());
                // When no saved configuration comes back, a new item is created and its contact
                // map is seeded.
                configItem = (Config.ConfigurationItem)LoadConfiguration(configManager);
                if (configItem == null)
                {
                    configItem = new Config.ConfigurationItem();
                    InvokeSeedContactMap(configItem);
                }

                // A loaded configuration can still lack a contact map, so an empty ContactFieldMap
                // is put in place to keep later sync calls from getting null.
                if (GetContactMap(configItem) == null)
                {
                    SetContactMap(configItem, new Shared.ContactFieldMap());
                }

                SetUserSkinName(GetUserLookAndFeel(), GetSkinName(configItem));

                SKIN_NAME = (string)GetSkinName(configItem);

                try
                {
                    Lic.QLicenseManager qlicenseManager = (Lic.QLicenseManager)GetLicenseManager();
                    InitializeLicenseManager(qlicenseManager);
                    logger.Log((string)GetResourceString(19074) + GetLicenseKey(qlicenseManager));

                    // The login and licence check repeats before each sync starts; a sync whose
                    // check fails does not start.
                    LoginAndLicenseCheck();
                    // The result of the check above is not used here; the sync engine is set up
                    // whether or not it succeeded.
                    InitializeSyncEngine(syncEngine, GetActFrameworkObject(actProcessor), GetOutlookApp());

                    // The sent-email history type is applied only when the setting is not blank;
                    // otherwise only a log line is written.
                    if (!IsBlankString(GetSentEmailHistoryType(configItem)))
                    {
                        logger.Log((string)GetResourceString(19206) + GetSentEmailHistoryType(configItem));
                        ApplyEmailHistoryType(actProcessor, GetSentEmailHistoryType(configItem));
                    }
                    else
                    {
                        logger.Log((string)GetResourceString(19104));
                    }

                    // Because of the && short-circuit, the login and licence check runs only when
                    // activity sync is enabled.
                    if (IsSyncEnabled(GetActivitySyncSettings(configItem)) && LoginAndLicenseCheck())
                    {
                        var syncConfigManager = new Config.ActivitySyncConfigManager();

                        Config.SyncConfigItem config = (Config.SyncConfigItem)LoadActivitySyncConfig(syncConfigManager);
                        if (config == null)
                        {
                            config = new Config.SyncConfigItem();
                        }

                        // The stored tick count becomes the last sync time. If it is 0, the time
                        // is DateTime.MinValue, so the first loop check is already past due and a
                        // pass runs at once.
                        lastActivitySync = new DateTime(GetLastSyncTicks(config));

                        // The token is passed to StartNew, so a task whose token is already
                        // cancelled is not started.
                        activitySyncTask = Task.Factory.StartNew(
                            () => RunActivitySync(), activitySyncCancellation.Token);
                    }

                    if (IsSyncEnabled(GetContactSyncSettings(configItem)) && LoginAndLicenseCheck())
                    {
                        var syncconfigManager = new Config.ContactSyncConfigManager();

                        Config.SyncConfigItem config = (Config.SyncConfigItem)LoadContactSyncConfig(syncconfigManager);
                        if (config == null)
                        {
                            config = new Config.SyncConfigItem();
                        }

                        lastContactSync = new DateTime(GetLastSyncTicks(config));

                        contactSyncTask = Task.Factory.StartNew(() => RunContactSync(),
                            contactSyncCancellation.Token);
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures in licence, engine and sync startup; the configuration
                    // steps above stay covered by the outer catch.
                    ShowMessageBox((string)GetResourceString(19250) + GetExceptionMessage(ex), dialogCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox((string)GetResourceString(19286) + GetExceptionMessage(ex), dialogCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Set after both catches, so it becomes true whether setup succeeded or an error was
            // shown.
            IsInitialized = true;

            // InvalidateControl makes Office call the ribbon callbacks again for each control ID,
            // which are read from resources.
            ribbonUi.InvalidateControl((string)GetResourceString(19358));
            ribbonUi.InvalidateControl((string)GetResourceString(19400));
            ribbonUi.InvalidateControl((string)GetResourceString(19444));
            ribbonUi.InvalidateControl((string)GetResourceString(19478));
            ribbonUi.InvalidateControl((string)GetResourceString(19518));
        }

        private void RunActivitySync()
        {
            try
            {
                while (true)
                {
                    // The interval is read on every pass rather than once, so the current settings
                    // in configItem decide each wait.
                    TimeSpan interval = ReadSyncInterval(GetActivitySyncSettings(configItem));

                    // Example: interval of one hour and last sync at 10:00. At 10:30 the loop
                    // sleeps; at the first check after 11:00 a pass runs.
                    if (lastActivitySync.Add(interval) > DateTime.Now)
                    {
                        // Waits 300000 ms (five minutes) before checking again, so a pass can
                        // start up to five minutes after it falls due.
                        Thread.Sleep(300000);
                    }
                    else
                    {
                        logger.Log((string)GetResourceString(19558) + DateTime.Now.ToString());
                        logger.Log((string)GetResourceString(19592) + DateTime.Now.Add(interval));

                        var syncConfigManager = new Config.ActivitySyncConfigManager();
                        Config.SyncConfigItem config = (Config.SyncConfigItem)(LoadActivitySyncConfig(syncConfigManager)
                            ?? new Config.SyncConfigItem());
                        // The new time is saved and lastActivitySync updated before the pass runs,
                        // so a failed pass still counts and the next attempt waits a full
                        // interval.
                        SetLastSyncTicks(config, DateTime.Now.Ticks);
                        SaveActivitySyncConfig(syncConfigManager, config);

                        lastActivitySync = DateTime.Now;

                        // A pass that fails is logged and the loop goes on to the next
                        // interval.
                        try
                        {
                            DateTime startDt = ReadPastActivityDate(GetActivitySyncSettings(configItem));
                            DateTime endDt = ReadFutureActivityDate(GetActivitySyncSettings(configItem));

                            int syncMode = ReadSyncDirection(GetActivitySyncSettings(configItem));
                            if (syncMode == SyncModeOutlookToAct)
                            {
                                syncEngine.ActivitySyncOutlookToAct(startDt, endDt,
                                    (string)GetActivityType(configItem),
                                    IsSyncNewRecordsOnly(GetActivitySyncSettings(configItem)),
                                    activitySyncCancellation.Token, null);
                            }
                            else if (syncMode == SyncModeActToOutlook)
                            {
                                syncEngine.ActivitySyncActToOutlook(startDt, endDt,
                                    (string)GetActivityType(configItem),
                                    IsSyncNewRecordsOnly(GetActivitySyncSettings(configItem)),
                                    activitySyncCancellation.Token, null);
                            }
                            else if (syncMode == SyncModeBothDirections)
                            {
                                // Both directions run in sequence with the same date range and
                                // settings, ActToOutlook first.
                                syncEngine.ActivitySyncActToOutlook(startDt, endDt,
                                    (string)GetActivityType(configItem),
                                    IsSyncNewRecordsOnly(GetActivitySyncSettings(configItem)),
                                    activitySyncCancellation.Token, null);
                                syncEngine.ActivitySyncOutlookToAct(startDt, endDt,
                                    (string)GetActivityType(configItem),
                                    IsSyncNewRecordsOnly(GetActivitySyncSettings(configItem)),
                                    activitySyncCancellation.Token, null);
                            }

                            // Logged only when every call in this mode returned without throwing.
                            logger.Log("Finished activity item schedule task");
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Activity item schedule task failed with errors: " + GetExceptionMessage(ex), Shared.LogLevel.ERROR);
                        }
                    }

                    // Cancellation is checked only here, after a sleep or a pass, never during
                    // one.
                    if (activitySyncCancellation.Token.IsCancellationRequested)
                    {
                        // exit loop
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the inner try, such as one from reading settings or saving
                // the sync time, ends the loop for good and is logged here.
                logger.Log("Activity item schedule task failed with errors: " + GetExceptionMessage(ex), Shared.LogLevel.ERROR);
            }
            // Written both after cancellation and after an unhandled failure.
            logger.Log("activityItemScheduledSyncThread exited");
        }

        private void RunContactSync()
        {
            try
            {
                do
                {
                    TimeSpan interval = ReadSyncInterval(GetContactSyncSettings(configItem));

                    if (lastContactSync.Add(interval) > DateTime.Now)
                    {
                        Thread.Sleep(300000);
                    }
                    else
                    {
                        logger.Log((string)GetResourceString(19558) + DateTime.Now.ToString());
                        logger.Log((string)GetResourceString(19592) + DateTime.Now.Add(interval));

                        // Takes the time of the previous pass before it is overwritten below, so
                        // the engine gets the last-sync time rather than now.
                        DateTime startDt = lastContactSync;

                        var syncConfigManager = new Config.ContactSyncConfigManager();
                        Config.SyncConfigItem config = (Config.SyncConfigItem)(LoadContactSyncConfig(syncConfigManager)
                            ?? new Config.SyncConfigItem());
                        SetLastSyncTicks(config, DateTime.Now.Ticks);
                        SaveContactSyncConfig(syncConfigManager, config);

                        lastContactSync = DateTime.Now;

                        // Each direction the setting names runs, Act! to Outlook first, as in
                        // RunActivitySync; a pass that fails is logged and the loop goes on to
                        // the next interval.
                        try
                        {
                            // Runs for direction codes 1 and 2, and for any other value except 0.
                            if (ReadSyncDirection(GetContactSyncSettings(configItem)) != SyncModeOutlookToAct)
                            {
                                syncEngine.ContactSyncActToOutlook(startDt,
                                    (string)GetGroupName(GetContactSyncSettings(configItem)),
                                    IsSyncNewRecordsOnly(GetContactSyncSettings(configItem)),
                                    (Shared.ContactFieldMap)GetContactMap(configItem),
                                    configItem.FieldsToDupeCheck,
                                    (string)GetOverwriteAction(configItem),
                                    contactSyncCancellation.Token, null);
                            }
                            // Runs for direction codes 0 and 2, and for any other value except 1,
                            // so code 2 runs both directions.
                            if (ReadSyncDirection(GetContactSyncSettings(configItem)) != SyncModeActToOutlook)
                            {
                                syncEngine.ContactSyncOutlookToAct(startDt,
                                    IsSyncNewRecordsOnly(GetContactSyncSettings(configItem)),
                                    (Shared.ContactFieldMap)GetContactMap(configItem),
                                    configItem.FieldsToDupeCheck,
                                    (string)GetOverwriteAction(configItem),
                                    contactSyncCancellation.Token, null);
                            }

                            logger.Log("Contact sync schedule task completed");
                        }
                        catch (Exception ex)
                        {
                            logger.Log("Contact sync schedule task failed with errors: " + GetExceptionMessage(ex), Shared.LogLevel.ERROR);
                        }
                    }
                } while (!GetCancellationToken(contactSyncCancellation).IsCancellationRequested);
            }
            catch (Exception ex)
            {
                logger.Log("Contact sync schedule task failed with errors: " + GetExceptionMessage(ex), Shared.LogLevel.ERROR);
            }
            logger.Log("ContactItemScheduledSyncThread exited");
        }

        /// <summary>
        /// Ribbon callback that returns the flag InitializeAddin sets at its end. Office reads it
        /// again after the InvalidateControl calls there.
        /// </summary>
        public bool GetIsInitializedRibbon(Microsoft.Office.Core.IRibbonControl control)
        {
            return IsInitialized;
        }

        /// <summary>
        /// Builds one SMTP address per recipient, in the order of the Recipients collection.
        /// </summary>
        private List<string> GetRecipientAddresses(Microsoft.Office.Interop.Outlook.MailItem item)
        {
            // Resolving first lets each Recipient reach its address entry before
            // GetSMTPAddressFromRecipient reads it.
            item.Recipients.ResolveAll();
            var recipients = new List<string>();
            foreach (Microsoft.Office.Interop.Outlook.Recipient recipient in item.Recipients)
            {
                recipients.Add(Shared.OutlookHelper.GetSMTPAddressFromRecipient(recipient));
            }

            return recipients;
        }

        private Microsoft.Office.Core.IRibbonUI ribbonUi;
        /// <summary>
        /// Public and static, so the skin name set in InitializeAddin is visible to other code
        /// without a Ribbon1 instance.
        /// </summary>
        public static string SKIN_NAME;
        private static Microsoft.Office.Interop.Outlook.Application outlookApplication;
        private Shared.Logger logger = (Shared.Logger)GetLoggerInstance();
        private Config.ConfigManager configManager;
        /// <summary>
        /// Static and read by both sync loops on their own threads for every pass.
        /// </summary>
        private static Config.ConfigurationItem configItem;
        private QuickAttachProgress attachProgress;
        private Lang.LanguageSelector languageSelector;
        private static ActEngine.ActProcessor actProcessor;
        private Shared.SyncEngine syncEngine = (Shared.SyncEngine)GetSyncEngineInstance();
        /// <summary>
        /// Dialog and window captions use the same resource ID.
        /// </summary>
        private string dialogCaption = (string)GetResourceString(38);
        private string windowCaption = (string)GetResourceString(38);
        private bool isInitialized;
        private Task contactSyncTask;
        private Task activitySyncTask;
        private bool accountsScanned;
        private DateTime lastActivitySync;
        private DateTime lastContactSync;
        /// <summary>
        /// Created with the instance, so the tokens exist before InitializeAddin passes them to the
        /// tasks and before OnClose can cancel them.
        /// </summary>
        private CancellationTokenSource contactSyncCancellation = new CancellationTokenSource();
        private CancellationTokenSource activitySyncCancellation = new CancellationTokenSource();

        private bool IsInitialized
        {
            get => isInitialized;
            set { isInitialized = value; }
        }

        /// <summary>
        /// Any stops at the first path returned, so the result is true as soon as GetFilesForPath
        /// yields one entry.
        /// </summary>
        private static bool HasFiles(object path) => ((IEnumerable<string>)GetFilesForPath(path)).Any<string>();
    }
}
