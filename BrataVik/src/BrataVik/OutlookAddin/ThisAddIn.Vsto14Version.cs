namespace BrataVik.OutlookAddin
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.IO;
	using System.Windows.Forms;
	using System.Collections;
	using BrataVik;
	using BrataVik.Shared;
	using BrataVik.Config;
	using BrataVik.ActEngine;
	using BrataVik.Lang;
	using BrataVik.Lic;
	using Outlook = Microsoft.Office.Interop.Outlook;
	using Microsoft.Office.Core;
	using Microsoft.Office.Tools.Outlook;
	using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using System.Timers;
    using BrataVik.OutlookPlugin;
    using Norreren.Utilities.Outlook;

    [StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
	{
		static ConfigManager cm;

		static ConfigurationItem ci;

		private ActProcessor _ap;
		public static Outlook.Application _outlookApplication = null;
		public static LanguageSelector ls;
        private Logger LogManager;
		public static string AddInTitle = "BrataVik";
		public static string fnMessageBox = "BrataVik";
		public static bool bSendingManually = false;
		public static List<object> SentList = new List<object>();
        private List<string> _sentManuallyHashes = new List<string>();
        private List<string> _attachAllSentItemsCheck = new List<string>();

        private Queue<object> _attachAllInboxItemsQueue = new Queue<object>();
        private string _attachAllInboxItemsLastProcessedItemHash = "";
        private bool LockTimerElapse;
        
        private LoaderForm loader;

        internal Outlook.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CTPs;

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void LoadConfiguration()
        {
            try
            {
                cm = new ConfigManager();
                _ap = ActProcessor.GetInstance;
                ls = LanguageSelector.GetInstance();
                SentList = new List<object>();
                ci = cm.LoadConfig();

                if (ci == null)
                {
                    ci = new ConfigurationItem();
                    ci.SeedContactMap();
                }

                if (ci.ContactMap == null)
                    ci.ContactMap = new ContactFieldMap();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error while loading the configuration: " + e.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private System.Timers.Timer AttachAllInboxItemsTimer;

        private void AttachAllInboxItemsTimerOnTimedEvent(Object source, ElapsedEventArgs e)
        {
            lock (_attachAllInboxItemsQueue)
            {
                if (LockTimerElapse == true)
                {
                    return;
                }

                LockTimerElapse = true;
            }

            try
            {
                if (_attachAllInboxItemsQueue.Count == 0)
                {
                    return;
                }

                while(_ap.IsLoggingIn == true)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                if (!_ap.IsLoggedIn)
                {
                    LockMessageBox();
                    try
                    {
                        _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                    }
                    finally
                    {
                        UnlockMessageBox();
                    }
                }

                object oObject;
                lock (_attachAllInboxItemsQueue)
                {
                    oObject = _attachAllInboxItemsQueue.Dequeue();
                }

                AttachAllInboxItemsTimerOnTimedEvent1(oObject);
            } catch (Exception ei)
            {
                LogManager.Log("OutlookAddin:AttachAllInboxItemsTimerOnTimedEvent " + ei.Message, LogLevel.Error);
            }
            finally
            {
                LockTimerElapse = false;
            }
        }

        private void AttachAllInboxItemsTimerOnTimedEvent1(Object source)
        {
            try
            {
                Outlook.MailItem moMail = source as Outlook.MailItem;

                if (moMail == null)
                {
                    return;
                }

                LogManager.Log("Received new mail: " + moMail.Subject);

                if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
                {
                    LogManager.Log("License isn't activated yet, incoming mail is not attached.", LogLevel.Info);
                    return;
                }

                if (!_ap.IsLoggedIn)
                {
                    try
                    {
                        _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                    }
                    catch (Exception ex)
                    {
                        LogManager.Log(ex.Message, LogLevel.Error);
                        return;
                    }
                }

                string senderEmailAddress = OutlookHelper.GetSMTPAddress(moMail);
                LogManager.Log("Sent by" + senderEmailAddress);

                foreach (string domain in ci.DomainsToIgnore ?? new List<string>())
                {
                    if (senderEmailAddress.ToLower().EndsWith(domain.ToLower()))
                    {
                        LogManager.Log("The domain of the sender has been ignored.");
                        return;
                    }
                }

                var eList = new List<string>() { senderEmailAddress };

                LogManager.Log("Subject: " + moMail.Subject);

                string actTmpPath = Path.GetTempPath();

                string fileName = Path.Combine(actTmpPath, Helpers.MakeValidFileName(moMail.Subject) + ".msg");

                bool hasAttachments = false;

                if (moMail.Attachments != null && moMail.Attachments.Count > 0)
                {
                    hasAttachments = true;
                }

                if (File.Exists(fileName))
                    File.Delete(fileName);

                moMail.SaveAs(fileName);

                List<object> AddrCompaniesPersonsList = _ap.GetContactsListByEmails(eList, ci.AttachToUsers);

                if (AddrCompaniesPersonsList == null || AddrCompaniesPersonsList.Count == 0)
                {
                    LogManager.Log("No contact found for this email. Aborting.");
                    return;
                }

                _ap.AttachEmailToAct(fileName, moMail.Subject, moMail.Body, moMail.SentOn, AddrCompaniesPersonsList, null, null, null, ci.HistoryRecordType, hasAttachments, true, ci.MakeHistoryPrivate, ci.LinkEmailsToCompanies, ci.LinkEmailsToOpps);

                if (ci.ChangeMailIcon == true)
                    OutlookHelper.ChangeMailIcon(moMail);

                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                LogManager.Log("OutlookAddin:AttachAllInboxItemsTimerOnTimedEvent1 " + ex.ToString(), LogLevel.Error);
            }
        }

        private void Inbox_NewMail(object source)
        {
            try
            {
                if (ci.AttachIncomingEmails == false)
                {
                    return;
                }

                if (!_ap.IsLoggedIn)
                {
                    LockMessageBox();
                    try
                    {
                        _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                    }
                    catch (Exception ex)
                    {
                        UnlockMessageBox();
                        MessageBox.Show(ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    UnlockMessageBox();
                }

                if (source is Outlook.MailItem)
                {
                    Outlook.MailItem moMail = (Outlook.MailItem)source;

                    if (!moMail.UnRead)
                    {
                        return;
                    }

                    string hash = GetMailItemHash(moMail);

                    if (string.Equals(_attachAllInboxItemsLastProcessedItemHash, hash))
                    {
                        return;
                    }

                    string newHash = GetMailItemHash(moMail);

                    lock (_attachAllInboxItemsQueue)
                    {
                        foreach (object o in this._attachAllInboxItemsQueue)
                        {
                            Outlook.MailItem omi = o as Outlook.MailItem;

                            string hash1 = GetMailItemHash(omi);
                            if (string.Equals(hash1, newHash))
                            {
                                LogManager.Log("Item hash: " + hash1);
                                return;
                            }
                        }

                        _attachAllInboxItemsQueue.Enqueue(moMail);
                    }
                    LogManager.Log("Item enqueued: " + newHash);
                    _attachAllInboxItemsLastProcessedItemHash = hash;
                }
            }
            catch (Exception e)
            {
                LogManager.Log("OutlookAddin:Inbox_NewMail " + e.ToString(), LogLevel.Error);
            }
        }

        private void Calendar_ItemAdd(object item)
        {
            try
            {
                Outlook.AppointmentItem appointment = item as Outlook.AppointmentItem;

                if (appointment?.MeetingStatus == Outlook.OlMeetingStatus.olMeetingReceived && appointment.ResponseStatus != Outlook.OlResponseStatus.olResponseAccepted)
                {
                    return;
                }

                if (appointment != null)
                {
                    if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
                    {
                        return;
                    }

                    if (!_ap.IsLoggedIn)
                    {
                        LockMessageBox();
                        loader.SetText("Logging in to Act!...");
                        try
                        {
                            _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                        }
                        catch (Exception ex)
                        {
                            UnlockMessageBox();
                            MessageBox.Show(ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        UnlockMessageBox();
                    }

                    CreateActivityInActFromMeetingItem(appointment);
                }
            }
            catch
            {
            }
        }

        public void CreateActivityInActFromMeetingItem(Outlook.AppointmentItem appointment)
        {
            CreateActivityForm cf = new CreateActivityForm();

            if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
            {
                return;
            }

            if (!_ap.IsLoggedIn)
            {
                LockMessageBox();
                loader.SetText("Logging in to Act!...");

                try
                {
                    _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                }
                catch (Exception e)
                {
                    UnlockMessageBox();
                    MessageBox.Show(e.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                UnlockMessageBox();
            }

            try
            {
                cf.IsLoading = true;
                cf._act = _ap;
                cf.InitialRegarding = appointment.Subject;

                List<string> recipEmails = new List<string>();

                if (appointment.Recipients != null)
                {
                    foreach (Microsoft.Office.Interop.Outlook.Recipient recip in appointment.Recipients)
                    {
                        recipEmails.Add(OutlookHelper.GetSMTPAddressFromRecipient(recip));
                    }
                }

                List<object> AddrCompaniesPersonsList = _ap.GetContactsListByEmails(recipEmails, true);
                cf.SelectedContacts = AddrCompaniesPersonsList;

                cf.tComment.Text = appointment.Body;

                cf.dtStart.Value = appointment.StartInStartTimeZone;
                cf.dtEnd.Value = appointment.EndInEndTimeZone;
                cf.dtStartActivity.Value = appointment.StartInStartTimeZone;
                cf.dtEndActivity.Value = appointment.EndInEndTimeZone;

                cf.cAlldayActivity.Checked = appointment.AllDayEvent;

                if (appointment.Sensitivity == Outlook.OlSensitivity.olPrivate || appointment.Sensitivity == Outlook.OlSensitivity.olConfidential)
                    cf.chkPrivate.Checked = true;

                cf.cbReminder.Checked = appointment.ReminderSet;

                cf.numReminder.Value = (decimal)appointment.ReminderMinutesBeforeStart;

                cf.Show();
            }
            catch (Exception e)
            {
                MessageBox.Show("Create activity: " + e.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SentItems_ItemAdd(object Item)
        {
            if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
            {
                LogManager.Log("License isn't activated yet, no livelinks generation.", LogLevel.Info);
                return;
            }

            try
            {
                if (Item != null)
                {
                    if (Item is Outlook.MailItem)
                    {
                        Outlook.MailItem moMail = (Outlook.MailItem)Item;

                        string hash = GetMailItemHash(moMail);

                        if (_sentManuallyHashes.Contains(hash))
                        {
                            _sentManuallyHashes.Remove(hash);
                            return;
                        }

                        if (!ci.AttachAllSentItems)
                        {
                            bool isMarked = false;
                            LogManager.Log("Checking sent item: " + hash);

                            if (_attachAllSentItemsCheck.Contains(hash))
                            {
                                isMarked = true;
                                _attachAllSentItemsCheck.Remove(hash);
                                LogManager.Log("Sent item was marked for attaching.");
                            }

                            if (!isMarked)
                            {
                                LogManager.Log("Sent item was not marked for attaching. Skipping.");
                                return;
                            }
                        }

                        if (!_ap.IsLoggedIn)
                        {
                            LockMessageBox();
                            try
                            {
                                _ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
                            }
                            catch (Exception ex)
                            {
                                UnlockMessageBox();
                                MessageBox.Show(ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            UnlockMessageBox();
                        }

                        List<string> eList = RetrieveRecipientEmailAddresses(moMail);

                        LogManager.Log("Subject: " + moMail.Subject);
                        string actTmpPath = Path.GetTempPath();

                        string fileName = Path.Combine(actTmpPath, Helpers.MakeValidFileName(moMail.Subject) + ".msg");

                        bool hasAttachments = false;
                        if (moMail.Attachments != null && moMail.Attachments.Count > 0)
                            hasAttachments = true;
                        if (File.Exists(fileName))
                            File.Delete(fileName);
                        moMail.SaveAs(fileName);

                        List<object> AddrCompaniesPersonsList = _ap.GetContactsListByEmails(eList, ci.AttachToUsers);
                        if (AddrCompaniesPersonsList == null || AddrCompaniesPersonsList.Count == 0)
                        {
                            LogManager.Log("No contact found for this email. Aborting.");
                            return;
                        }

                        _ap.AttachEmailToAct(fileName, moMail.Subject, moMail.Body, moMail.SentOn, AddrCompaniesPersonsList, new List<object>(), new List<object>(), new List<object>(), ci.HistoryRecordType, hasAttachments, false, ci.MakeHistoryPrivate, ci.LinkEmailsToCompanies, ci.LinkEmailsToOpps);
                        if (ci.ChangeMailIcon == true)
                            OutlookHelper.ChangeMailIcon(moMail);
                        File.Delete(fileName);
                    }
                    else
                    {
                        LogManager.Log("Sent item is not a mail item.", LogLevel.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Combines the subject of the mail with a hash of its body. Done so we can store mails (by checking the hash) that haven't yet been sent (or received), to prevent attaching
        /// twice if the mail is sent (or received) twice. 
        /// </summary>
        /// <param name="e"></param>
        private string GetMailItemHash(Outlook.MailItem e)
        {
            return (e != null ? e.Subject : null) + GetHashString(e.Body);
        }

        public static byte[] GetHash(string inputString)
        {
            return System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputString));
        }

        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            byte[] bH = GetHash(inputString);
            for (int i = 0; i < bH.Length; i++)
            {
                byte b = bH[i];
                
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        private void Application_ItemSend(object Item, ref bool Cancel)
		{
			if (bSendingManually)
			{
				bSendingManually = false;
				Outlook.MailItem sentMail = (Outlook.MailItem)Item;
				string sentHash = GetMailItemHash(sentMail);
				_sentManuallyHashes.Add(sentHash);
				return;
			}

			try {
				if (Item is Outlook.MailItem)
				{
					LogManager.Log("Item Send");

					if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
					{
						LogManager.Log("License isn't activated yet, no livelinks generation.", LogLevel.Info);
						return;
					}

					if (!_ap.IsLoggedIn)
					{
						LogManager.Log("Not logged in");
						LockMessageBox();
						try
						{
							_ap.LogIn(ci.DatabaseName, ci.Username, new SimpleAES().DecryptString(ci.Password));
							LogManager.Log("Logged in");
						}
						catch (Exception ex)
						{
							UnlockMessageBox();
							MessageBox.Show(ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						UnlockMessageBox();
					}

					if (!ci.AttachAllSentItems)
					{
						Outlook.MailItem moMail = (Outlook.MailItem)Item;
						string hash = GetMailItemHash(moMail);
						LogManager.Log("Item marked for attaching: " + hash);
						_attachAllSentItemsCheck.Add(hash);
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Log(ex.ToString(), LogLevel.Error);
				MessageBox.Show("Error while sending email: " + ex.Message, fnMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static List<string> RetrieveRecipientEmailAddresses(object item)
		{
			var rAdressList = new  List<string>();

			foreach (Outlook.Recipient recipient in ((Outlook._MailItem)item).Recipients)
			{
				rAdressList.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
			}

			return rAdressList;
		}

		private void LockMessageBox()
		{
			UnlockMessageBox();
			try
			{
				System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(RunBackgroundWorker));
				t.Start();
			}
			catch { }
			System.Threading.Thread.Sleep(100);
		}

		private void UnlockMessageBox()
		{
			try
			{
				if (loader != null)
					loader.Invoke(new MethodInvoker(CloseLoader));
			}
			catch { }
		}

		private void CloseLoader()
		{
			loader.Close();
			loader.Dispose();
		}

		private void RunBackgroundWorker()
		{
			loader = new LoaderForm();
			loader.ShowDialog();
		}

		private double GetNumericVersion()
		{
			try
			{
				string[] versionNumbers = _outlookApplication.Version.Split(new char[] { '.' });
				var numericVersion = double.Parse(versionNumbers[0]);
				return numericVersion;
			}
			catch
			{
				return 0;
			}
		}

		protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
		{
			return new Ribbon1();
		}

        //create contextmenu for Attachment
        private void CreateAttachmentContextMenu()
        {
            CommandBar oCommandBar;
            string[] oFormats;
            int i;
            string sFormat;
            oCommandBar = _outlookApplication.ActiveExplorer().CommandBars["Attachment"];
            oCommandBar.Visible = true;
            cmdPasteAttachmentName = (CommandBarButton)oCommandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            cmdPasteAttachmentName.Style = MsoButtonStyle.msoButtonIconAndCaption;
            try
            {
                IDataObject cbData;
                cbData = Clipboard.GetDataObject();
                DataObject oMemoryData = new DataObject();
                oFormats = cbData.GetFormats(false);
                for (i = 0; i < oFormats.Length; i++)
                {
                    sFormat = oFormats[i];
                    oMemoryData.SetData(sFormat, cbData.GetData(sFormat));
                }

                cmdPasteAttachmentName.PasteFace();
                cmdPasteAttachmentName.Caption = btnPasteName;
                Clipboard.SetDataObject(oMemoryData, true);
                cmdPasteAttachmentName.Caption = btnPasteName;
            }
            catch (Exception ex1)
            {
                MessageBox.Show((ex1.InnerException ?? ex1).Message);
            }
        }

        CommandBarButton cmdPasteAttachmentName;
        static string btnPasteName = "Paste attachment name";

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
        }

        #region VSTO Generated Code

        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            AddinRoot.AddinHost.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        #region Data binding helper methods

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeCachedData()
        {
            if (this.DataHost != null && this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeData()
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void BindToData()
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string controlName)
        {
            this.DataHost.StartCaching(this, controlName);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string controlName)
        {
            this.DataHost.StopCaching(this, controlName);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool MustStartCaching(string controlName)
        {
            return this.DataHost.NeedsFill(this, controlName);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string controlName)
        {
            return this.DataHost.IsCached(this, controlName);
        }

#pragma warning restore 1591

        #endregion

        #region VSTO runtime initialization

        /// <summary>
        /// Begins VSTO initialization for this item and its children.
        /// </summary>
        /// <remarks>
        /// Do not use or alter this code, it is used by the VSTO runtime to initialize host items.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        private void BeginInitialization()
        {
            this.BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CTPs)).BeginInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        private void EndInitialization()
        {
            ((System.ComponentModel.ISupportInitialize)(this.CTPs)).EndInit();
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        private void InitializeControls()
        {
            this.CTPs = AddinRoot.AddinHost.GetFactory().CreateCustomTaskPaneCollection(null, null, "CTPs", "CTPs", this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        private void InitializeComponents()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            this.CTPs.Dispose();
            base.OnShutdown();
        }

        #endregion


        #endregion
    }

}
