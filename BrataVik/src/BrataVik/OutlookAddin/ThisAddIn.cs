using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Lic;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Norreren.Utilities.Outlook;
using BrataVik.OutlookAddin.Classes.Server;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Reflection;
using Logger = BrataVik.Shared.Logger;
using LogLevel = BrataVik.Shared.LogLevel;

namespace BrataVik.OutlookAddin
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        private Ribbon1 ribbon;

        private static Outlook.Application outlookAppInstance;
        private static InteropServerProcessor interopServer;
        private static string messageBoxCaption;
        public static int LanguageId;
        private static List<object> pendingItems;
        public static bool bSendingManually;
        private static string defaultFolderName;

        private readonly Logger logger = Logger.Instance;
        private ConfigManager configManager;
        private ConfigurationItem configItem;
        private ActProcessor actProcessor;
        private LanguageSelector languageSelector;

        // Incoming mail waits here until the timer files it (AutoRecord).
        private readonly Queue<object> mailQueue = new Queue<object>();
        private System.Timers.Timer mailQueueTimer;
        private bool isQueueProcessing;
        private string lastQueuedHash;
        // Sent mails to file (marked at ItemSend) and to skip (sent manually), by GetUniqueId.
        private readonly List<string> markedMailHashes = new List<string>();
        private readonly List<string> skippedMailHashes = new List<string>();

        // The Outlook collections whose events are hooked; kept so the hooks stay alive.
        private Items inboxItems;
        private Items sentItems;
        private Items calendarItems;

        public static Outlook.Application OutlookApp
        {
            get { return outlookAppInstance; }
            private set { outlookAppInstance = value; }
        }

        static ThisAddIn()
        {
            interopServer = null;
            messageBoxCaption = GetResourceString(38);
            LanguageId = 0;
            pendingItems = new List<object>();
            bSendingManually = false;
            defaultFolderName = GetResourceString(25728);
        }

        private static string GetResourceString(int id)
        {
            return global::Localization.ResourceLookup.GetString(id);
        }

        private void Application_Startup(object sender, EventArgs e)
        {
            try
            {

                string sWindowsDir = Environment.GetEnvironmentVariable("WINDIR");
                string filePath = "";

                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(delegate (object s, ResolveEventArgs args)
                {
                    AssemblyName assemblyName = new AssemblyName(args.Name);

                    if (!assemblyName.Name.StartsWith("Lang"))
                    {
                        return null;
                    }

                    if (assemblyName.Name.ToLower().EndsWith(GetResourceString(30438)))
                    {
                        return null;
                    }

                    filePath = Path.Combine(sWindowsDir, GetResourceString(30460) + assemblyName.Name + GetResourceString(954));
                    string[] folders = Directory.GetDirectories(filePath);

                    foreach (string folder in folders)
                    {
                        if (!CheckIfAnyFilePresent(folder))
                        {
                            continue;
                        }

                        filePath = Path.Combine(filePath, folder);
                    }

                    filePath = Path.Combine(filePath, assemblyName.Name + ".dll");
                    Assembly retAssembly = Assembly.LoadFrom(filePath);
                    Logger.Instance.Log(GetResourceString(30590) + filePath);
                    return retAssembly;
                });

                Task.Run(() => InitializeAddinAsync());
            }
            catch (Exception ex)
            {
                string message = "Error occured in Application_Startup. Details: " + ex.ToString();
                logger.Log(message, LogLevel.Error);
                XtraMessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Loads the config, keeps Outlook, hooks its events and starts the mail-queue timer and the
        // interop server (Act!'s Open command).
        private Task InitializeAddinAsync()
        {
            try
            {
                LoadConfig();
                OutlookApp = Application;
                Navigation.ItemNavigator.Application = Application;

                NameSpace session = Application.Session;
                inboxItems = session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items;
                inboxItems.ItemAdd += SyncMailItem;
                sentItems = session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items;
                sentItems.ItemAdd += SentItems_ItemAdd;
                calendarItems = session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items;
                calendarItems.ItemAdd += CreateActivityInCall;
                Application.ItemSend += SendEmailManually;
                ((ApplicationEvents_11_Event)Application).Quit += QuitAddin;

                mailQueueTimer = new System.Timers.Timer(1000);
                mailQueueTimer.Elapsed += AutoRecord;
                mailQueueTimer.Start();

                interopServer = new InteropServerProcessor();
                interopServer.StartServer();
            }
            catch (Exception ex)
            {
                logger.Log("Error occured in InitializeAddinAsync. Details: " + ex.ToString(), LogLevel.Error);
            }
            return Task.CompletedTask;
        }

        static bool CheckIfAnyFilePresent(object folder)
        {
            return Directory.GetFiles((string)folder).Any();
        }

        private void DisableContactReminder(object Item, ref bool Cancel)
        {
            if (Item is ContactItem contact)
            {
                contact.ReminderSet = false;
            }
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
        }

        private void AutoRecord(object sender, ElapsedEventArgs e)
        {
            lock (mailQueue)
            {
                if (isQueueProcessing) { return; }
                isQueueProcessing = true;
            }
            try
            {
                if (mailQueue.Count <= 0)
                {
                    return;
                }

                while (actProcessor.IsLoggingIn)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                if (!actProcessor.IsLoggedIn)
                {
                    ShowSplashScreen();
                    try
                    {
                        actProcessor.LogIn(configItem.DatabaseName, configItem.Username, new SimpleAES().DecryptString(configItem.Password));
                    }
                    finally
                    {
                        CloseSplashScreen();
                    }
                }

                object queued;
                lock (mailQueue)
                {
                    queued = mailQueue.Dequeue();
                }
                ImportIncomingEmail(queued);
            }
            catch (Exception ex)
            {
                logger.Log("Error while creating activity in background. Details: " + ex.Message, LogLevel.Error);
            }
            finally
            {
                isQueueProcessing = false;
            }
        }

        private bool EnsureLoggedIn()
        {
            if (actProcessor.IsLoggedIn)
            {
                return true;
            }

            ShowSplashScreen();
            while (true)
            {
                try
                {
                    if (actProcessor.IsLoggingIn)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    actProcessor.LogIn(configItem.DatabaseName, configItem.Username, new SimpleAES().DecryptString(configItem.Password));
                    return true;
                }
                catch (Exception ex)
                {
                    CloseSplashScreen();
                    XtraMessageBox.Show(ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    CloseSplashScreen();
                }
            }
        }

        private void CreateActivityInCall(object Item)
        {
            try
            {
                AppointmentItem appointment = null;
                if (Item is AppointmentItem ai)
                {
                    appointment = ai;
                }
                if (appointment?.MeetingStatus == Outlook.OlMeetingStatus.olMeetingReceived)
                {
                    if (appointment.ResponseStatus != Outlook.OlResponseStatus.olResponseAccepted)
                    {
                        return;
                    }
                }
                if (appointment != null)
                {
                    // License
                    if (!QLicenseManager.GetInstance.IsLicenseActivated())
                    {
                        return;
                    }

                    try
                    {
                        _ = appointment.UserProperties;
                    }
                    catch { }

                    // User property
                    if (appointment.UserProperties != null)
                    {
                        for (int i = 1; i <= appointment.UserProperties.Count; i++)
                        {
                            if (appointment.UserProperties[i].Name.StartsWith("LiveWrapper"))
                            {
                                return;
                            }
                        }
                    }

                    if (!EnsureLoggedIn())
                    {
                        return;
                    }

                    CreateActivityInActFromMeetingItem(appointment);
                }
            }
            catch { }
        }

        private string GetExtendedRegarding(AppointmentItem a)
        {
            try
            {
                return a.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/string/{00062002-0000-0000-C000-000000000046}/Extended Regarding") as string;
            }
            catch
            {
                // Outlook throws for an appointment without the property.
                return null;
            }
        }

        private string GetExtendedContactDetails(AppointmentItem a)
        {
            try
            {
                return a.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/string/{00062002-0000-0000-C000-000000000046}/Extended Contact Details") as string;
            }
            catch
            {
                // Outlook throws for an appointment without the property.
                return null;
            }
        }

        public void CreateActivityInActFromMeetingItem(AppointmentItem appointment)
        {
            CreateActivityForm form = new CreateActivityForm(configItem);
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return;
            }
            OpenActivityForm(form, appointment);
        }

        // Behind the licence check: fills the activity form from the meeting and shows it.
        private void OpenActivityForm(CreateActivityForm form, AppointmentItem appointment)
        {
            if (!EnsureLoggedIn())
            {
                return;
            }
            try
            {
                form.IsLoading = true;
                form._act = actProcessor;
                form.InitialRegarding = appointment.Subject;
                List<string> emailAddresses = new List<string>();
                if (appointment.Recipients != null)
                {
                    foreach (Microsoft.Office.Interop.Outlook.Recipient attendee in appointment.Recipients)
                    {
                        emailAddresses.Add(OutlookHelper.GetSMTPAddressFromRecipient(attendee));
                    }
                }
                List<object> contactsList = actProcessor.GetContactsListByEmails(emailAddresses, true, configItem.ActExclusionField, configItem.ActExclusionValue);
                form.SelectedContacts = contactsList;
                form.txtDetails.Text = appointment.Body;
                form.dtpEndTime.Value = appointment.StartInStartTimeZone;
                form.dtpEndDate.Value = appointment.EndInEndTimeZone;
                form.dtpStartDate.Value = appointment.StartInStartTimeZone;
                form.dtpStartTime.Value = appointment.EndInEndTimeZone;
                form.chkTimeless.Checked = appointment.AllDayEvent;
                if (appointment.Sensitivity == Outlook.OlSensitivity.olPrivate || appointment.Sensitivity == Outlook.OlSensitivity.olConfidential)
                {
                    form.chkPrivate.Checked = true;
                }
                form.chkAttachEmail.Checked = appointment.ReminderSet;
                form.numAlarmMinutes.Value = appointment.ReminderMinutesBeforeStart;
                form.ContactEmailAddress = GetExtendedRegarding(appointment);
                form.ContactName = GetExtendedContactDetails(appointment);
                form.Show();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error when creating activity in Act! from Outlook call: " + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SyncMailItem(object Item)
        {
            try
            {
                if (!configItem.AttachIncomingEmails) return;
                if (!EnsureLoggedIn()) return;
                MailItem item = Item as MailItem;
                if (item != null)
                {
                    if (item.UnRead == false) return;

                    string hash = GetUniqueId(item);

                    if (lastQueuedHash == hash) return;

                    string newHash = GetUniqueId(item);

                    lock (mailQueue)
                    {
                        foreach (object queued in mailQueue)
                        {
                            MailItem mail = queued as MailItem;

                            string queuedHash = GetUniqueId(mail);

                            if (queuedHash == newHash)
                            {
                                logger.Log(GetResourceString(25128) + queuedHash);
                                return;
                            }
                        }

                        mailQueue.Enqueue(item);
                    }

                    logger.Log(GetResourceString(25208) + newHash);

                    lastQueuedHash = hash;
                }
            }
            catch (Exception e)
            {
                logger.Log(GetResourceString(25278) + e.ToString(), LogLevel.Error);
            }
        }

        private void SendEmailManually(object Item, ref bool Cancel)
        {
            if (bSendingManually)
            {
                bSendingManually = false;
                MailItem mail = (MailItem)Item;
                string id = GetUniqueId(mail);
                skippedMailHashes.Add(id);
                return;
            }

            try
            {
                if (Item is MailItem)
                {
                    logger.Log(GetResourceString(25336));

                    // Licensing
                    if (!QLicenseManager.GetInstance.IsLicenseActivated())
                    {
                        logger.Log(GetResourceString(23378), LogLevel.Warning);
                        return;
                    }

                    if (!EnsureLoggedIn())
                    {
                        return;
                    }

                    if (!configItem.AttachAllSentEmails)
                    {
                        MailItem mail = (MailItem)Item;
                        string id = GetUniqueId(mail);
                        logger.Log(GetResourceString(25384) + id);
                        markedMailHashes.Add(id);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Log(e.ToString(), LogLevel.Error);

                XtraMessageBox.Show(GetResourceString(25426) + e.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SentItems_ItemAdd(object Item)
        {
            // Licensing
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                logger.Log(GetResourceString(23378), LogLevel.Warning);
                return;
            }

            FileSentEmail(Item);
        }

        // Behind the licence check: files the sent mail as history on its recipients' Act! contacts.
        private void FileSentEmail(object Item)
        {
            try
            {
                if (Item != null)
                {
                    if (Item is MailItem)
                    {
                        MailItem mail = (MailItem)Item;

                        string id = GetUniqueId(mail);

                        if (skippedMailHashes.Contains(id))
                        {
                            skippedMailHashes.Remove(id);
                            return;
                        }

                        if (!configItem.AttachAllSentEmails)
                        {
                            bool selected = false;

                            logger.Log(GetResourceString(23426) + id);

                            if (markedMailHashes.Contains(id))
                            {
                                selected = true;
                                markedMailHashes.Remove(id);
                                logger.Log(GetResourceString(23472));
                            }

                            if (!selected)
                            {
                                logger.Log(GetResourceString(23526));
                                return;
                            }
                        }

                        if (!EnsureLoggedIn())
                        {
                            return;
                        }

                        logger.Log(GetResourceString(21990) + mail.Subject);

                        string tempPath = Path.GetTempPath();

                        string path = Path.Combine(tempPath + GetResourceString(954) + Helpers.MakeValidFileName(mail.Subject) + ".msg");

                        bool hasAttachment = false;

                        if (mail.Attachments != null && mail.Attachments.Count > 0)
                        {
                            hasAttachment = true;
                        }

                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }

                        mail.SaveAs(path, Type.Missing);

                        string user = OutlookHelper.GetSMTPAddress(mail);
                        List<String> emailAddresses = OutlookHelper.GetMyEmailAddresses(OutlookApp);

                        List<string> actEmail = new List<string>();

                        bool skipLinkByCompany = false;

                        if (!emailAddresses.Contains(user.ToLower()))
                        {
                            actEmail.Add(user);

                            skipLinkByCompany = true;
                        }

                        else
                        {
                            skipLinkByCompany = false;

                            foreach (string email in GetRecipientAddresses(mail))
                            {
                                actEmail.Add(email);
                            }
                        }

                        if (configItem.DomainsToIgnore != null)
                        {
                            foreach (string t in configItem.DomainsToIgnore)
                            {
                                actEmail.RemoveAll(x => x.EndsWith(t));
                            }
                        }

                        if (actEmail.Count == 0)
                        {
                            logger.Log("Attach To Act! failed, probably related to exclusion filter. AttachedCount is '0'");
                            return;
                        }

                        bool ignoreAllNotFound = false;

                        List<Object> contactsList = actProcessor.GetContactsListByEmails(actEmail, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);

                        if (configItem.PromptToCreateContact == true && skipLinkByCompany == false)
                        {
                            foreach (string email in actEmail)
                            {
                                bool bFoundIgnoreDomain = false;
                                foreach (string ignoreDomainsEntry in configItem.DomainsToIgnore ?? new List<string>())
                                {
                                    if (email.ToLower().EndsWith(ignoreDomainsEntry.ToLower()))
                                    {
                                        logger.Log(email + GetResourceString(23776));
                                        bFoundIgnoreDomain = true;
                                        break;
                                    }
                                }
                                if (bFoundIgnoreDomain == true) continue;

                                var contactsTmpList = actProcessor.GetContactsListByEmails(new List<String> { email }, true, configItem.ActExclusionField, configItem.ActExclusionValue);
                                if (contactsTmpList == null || contactsTmpList.Count == 0)
                                {
                                    if (ignoreAllNotFound == false && !actProcessor.IsContactIgnored(email, configItem.ActExclusionField, configItem.ActExclusionValue))
                                    {
                                        var form_question = new ContactCheckSkipForm();
                                        form_question.lblPrompt.Text = string.Format(GetResourceString(23920), email);

                                        var answer = form_question.ShowDialog();
                                        if (answer == DialogResult.Abort)
                                        {
                                            ignoreAllNotFound = true;
                                        }
                                        else if (answer == DialogResult.OK)
                                        {
                                            // Create in Act!
                                            CreateContactForm form = new CreateContactForm() { _act = actProcessor, conf_Item = configItem };
                                            form.ContactEmailAddress = email;
                                            form.ContactName = String.Empty;
                                            form.ShowDialog();
                                        }
                                        else if (answer == DialogResult.Retry)
                                        {
                                            SendEmailToAct(mail);
                                            return;
                                        }
                                    }
                                }
                            }

                            contactsList = actProcessor.GetContactsListByEmails(actEmail, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);
                        }


                        if (contactsList == null || contactsList.Count == 0)
                        {
                            logger.Log("Unable to locate contact in Act! or contact has exclusion flag set, not sending Outlook email to Act!.");
                            return;
                        }

                        var historyId = actProcessor.AttachEmailToAct(path, mail.Subject, mail.Body, mail.SentOn, contactsList, new List<Object>(), new List<Object>(), new List<Object>(), configItem.HistoryRecordType, hasAttachment, false, configItem.MakeHistoryPrivate, configItem.LinkEmailsToCompanies, configItem.LinkEmailsToOpps);

                        OutlookHelper.SaveHistoryId(mail, historyId);

                        if (configItem.ChangeMailIcon)
                        {
                            OutlookHelper.ChangeMailIcon(mail);
                        }

                        File.Delete(path);
                    }
                    else
                    {
                        logger.Log("Unable to attach this type of message in Act!, item is not mail item.", LogLevel.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Log(e.ToString(), LogLevel.Error);

                XtraMessageBox.Show(e.Message, GetResourceString(38), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void SendEmailToAct(MailItem mail)
        {
            try
            {
                using (var form = new SendToActForm())
                {
                    form.config = configItem;
                    form.SelectedRecords = new List<object>() { mail };
                    form.IsImportingMail = true;
                    form._act = actProcessor;
                    form.OutlookApp = OutlookApp;
                    form.historyTypeComboBox.Items.Add(Ribbon1.LookupString(languageSelector, GetResourceString(21760)));
                    form.historyTypeComboBox.Items.Add(Ribbon1.LookupString(languageSelector, GetResourceString(21776)));
                    form.historyTypeComboBox.Items.Add(Ribbon1.LookupString(languageSelector, GetResourceString(21792)));
                    form.historyTypeComboBox.Items.Add(Ribbon1.LookupString(languageSelector, GetResourceString(21808)));
                    form.historyTypeComboBox.Items.Add(Ribbon1.LookupString(languageSelector, GetResourceString(21824)));

                    form.ShowDialog();
                }
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(GetResourceString(21520) + e.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadConfig()
        {
            try
            {
                configManager = new ConfigManager();
                actProcessor = ActProcessor.GetInstance;
                languageSelector = LanguageSelector.GetInstance;
                pendingItems = new List<object>();
                configItem = configManager.LoadConfig();

                // On first run, create a configuration seeded with the default contact map
                if (configItem == null)
                {
                    configItem = new ConfigurationItem();
                    configItem.SeedContactMap();
                }

                // If the contact map has never been created, create a new blank one
                if (configItem.ContactMap == null)
                {
                    configItem.ContactMap = new ContactFieldMap();
                }

                ConfigurationItem loggedConfig = configManager.LoadConfig();
                if (loggedConfig != null)
                {
                    loggedConfig.Password = "PAAAACT";

                    logger.Log("Configuration loaded: " + loggedConfig.ToJson());
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error when loading COnfig. Details: " + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (ex.InnerException != null)
                {
                    XtraMessageBox.Show("Error when loading Config. Inner Details: " + ex.InnerException.ToString(), messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void ImportIncomingEmail(object queued)
        {
            try
            {
                MailItem item = queued as MailItem;
                if (item == null)
                {
                    return;
                }

                logger.Log(GetResourceString(24448) + item.Subject);

                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    logger.Log(GetResourceString(24516), LogLevel.Warning);
                    return;
                }

                FileIncomingEmail(item);
            }
            catch
            {
            }
        }

        // Behind the licence check: files the mail as history on its sender's Act! contacts.
        private void FileIncomingEmail(MailItem item)
        {
            try
            {
                if (!EnsureLoggedIn())
                {
                    return;
                }

                string user = OutlookHelper.GetSMTPAddress(item);

                logger.Log(GetResourceString(24644) + user);

                foreach (string email in configItem.DomainsToIgnore ?? new List<string>())
                {
                    if (user.ToLower().EndsWith(email.ToLower()))
                    {
                        logger.Log("[DEBUG] domain ignored, skipping...");
                        return;
                    }
                }

                List<string> emailAddresses = new List<string>() { user };

                logger.Log(GetResourceString(21990) + item.Subject);

                string tempPath = Path.GetTempPath();
                string path = Path.Combine(tempPath + GetResourceString(954) + Helpers.MakeValidFileName(item.Subject) + ".msg");

                bool hasAttachment = false;

                if (item.Attachments != null && item.Attachments.Count > 0)
                {
                    hasAttachment = true;
                }

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                item.SaveAs(path, Type.Missing);

                var contactsList = actProcessor.GetContactsListByEmails(emailAddresses, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);

                if (contactsList == null || contactsList.Count == 0)
                {
                    logger.Log(GetResourceString(22052));
                    return;
                }

                var result = actProcessor.AttachEmailToAct(path, item.Subject, item.Body, item.SentOn, contactsList, null, null, null, configItem.HistoryRecordType, hasAttachment, true, configItem.MakeHistoryPrivate, configItem.LinkEmailsToCompanies, configItem.LinkEmailsToOpps);

                OutlookHelper.SaveHistoryId(item, result);

                if (configItem.ChangeMailIcon)
                {
                    OutlookHelper.ChangeMailIcon(item);
                }

                File.Delete(path);
            }
            catch (Exception ex)
            {
                logger.Log("Error while filing incoming email. Details: " + ex.ToString(), LogLevel.Error);
            }
        }

        private string GetUniqueId(MailItem mail)
        {
            string body = mail.Body;
            if (string.IsNullOrEmpty(body))
            {
                body = mail.HTMLBody;
            }
            if (string.IsNullOrEmpty(body))
            {
                body = mail.RTFBody;
            }
            if (string.IsNullOrEmpty(body))
            {
                body = "";
            }

            string subject = mail != null ? mail.Subject : null;
            return subject + GetHashString(body);
        }

        public static byte[] GetHash(string inputString)
        {
            HashAlgorithm algorithm = MD5.Create();
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }

        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        private static List<string> GetRecipientAddresses(object mail)
        {
            List<string> list = new List<string>();
            foreach (Outlook.Recipient r in ((MailItem)mail).Recipients)
            {
                list.Add(OutlookHelper.GetSMTPAddressFromRecipient(r));
            }
            return list;
        }

        private void CloseSplashScreen()
        {
            try
            {
                SplashScreenManager.CloseForm();
            }
            catch { }
        }

        private void ShowSplashScreen()
        {
            try
            {
                FluentSplashScreenOptions options = new FluentSplashScreenOptions();
                options.Title = GetResourceString(22766);
                options.Subtitle = GetResourceString(38);
                options.RightFooter = "";
                options.LeftFooter = string.Format(GetResourceString(22810), DateTime.Now.Year) + Environment.NewLine + GetResourceString(22870);
                options.LoadingIndicatorType = (FluentLoadingIndicatorType)3;
                options.OpacityColor = Color.Gray;
                options.Opacity = 130;
                SplashScreenManager.ShowFluentSplashScreen(options, null, null, true, false, true, SplashFormStartPosition.Default, default(Point));
            }
            catch { }
        }

        private void QuitAddin()
        {
            try
            {
                ribbon.OnClose();
                interopServer?.StopServer();
            }
            catch { }
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(Application_Startup);
            this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
        }

        #region VSTO generated code

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            try
            {
                try
                {
                    string sWindowsDir = Environment.GetEnvironmentVariable("WINDIR");
                    string filePath = "";

                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(delegate (object s, ResolveEventArgs args)
                    {
                        var assemblyName = new AssemblyName(args.Name);

                        if (!assemblyName.Name.StartsWith("Lang"))
                        {
                            return null;
                        }

                        if (assemblyName.Name.ToLower().EndsWith(GetResourceString(30438)))
                        {
                            return null;
                        }

                        filePath = Path.Combine(sWindowsDir, GetResourceString(30460) + assemblyName.Name + GetResourceString(954));
                        string[] folders = Directory.GetDirectories(filePath);

                        foreach (string folder in folders)
                        {
                            if (!CheckIfAnyFilePresent(folder))
                            {
                                continue;
                            }

                            filePath = Path.Combine(filePath, folder);
                        }

                        filePath = Path.Combine(filePath, assemblyName.Name + ".dll");
                        Assembly retAssembly = Assembly.LoadFrom(filePath);
                        Logger.Instance.Log(GetResourceString(30540) + filePath);
                        return retAssembly;
                    });
                }
                catch (Exception ex)
                {
                    string message = "Error occured in Application_Startup. Details: " + ex.ToString();
                    logger.Log(message, LogLevel.Error);
                }
                Logger.Instance.Log("Initialize ribbon...");
                ribbon = new Ribbon1();
                return ribbon;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return null;

        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Outlook.Application>(typeof(Outlook.Application), GetResourceString(25668));
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        private void InitializeData()
        {
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        private void StartCaching(string controlName)
        {
            this.DataHost.StartCaching(this, controlName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        private void StopCaching(string controlName)
        {
            this.DataHost.StopCaching(this, controlName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        private bool IsCached(string controlName)
        {
            return this.DataHost.IsCached(this, controlName);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        private void BeginInitialization()
        {
            base.BeginInit();
            this.CTPs.BeginInit();
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        private void EndInitialization()
        {
            this.CTPs.EndInit();
            base.EndInit();
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.CTPs = Globals.Factory.CreateCustomTaskPaneCollection(null, null, GetResourceString(25694), GetResourceString(25694), this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        protected override void OnShutdown()
        {
            this.CTPs.Dispose();
            base.OnShutdown();
        }

        #endregion
    }
}
