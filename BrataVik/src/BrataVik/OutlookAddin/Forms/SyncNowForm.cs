/*
 * Runs one chosen contact or activity sync on a background task while a borderless progress dialog
 * with a Cancel button is shown. The caller constructs the form with a SyncType and flag, sets the
 * public properties, and shows it; Load starts the task, which calls SyncEngine.Instance with a
 * shared cancellation token and a callback that stores the latest record count. A 500 ms timer
 * copies that count into the progress panel, and a continuation on the UI thread reports failure,
 * cancellation or success and closes the form. Closing the form requests cancellation through the
 * token.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Utils.Animation;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using System.Windows.Forms;
using BrataVik.Lang;
using BrataVik.Shared;

namespace BrataVik.OutlookAddin.Forms
{
    /// <summary>The sync a SyncNowForm runs: one direction or both, of contacts or activities.</summary>
    public enum SyncType
    {
        ContactSyncOutlookToAct,
        ContactSyncActToOutlook,
        ActivitySyncOutlookToAct,
        ActivitySyncActToOutlook,
        /// <summary>
        /// Two-way values run Act-to-Outlook first, then Outlook-to-Act, one after the other in the
        /// same task.
        /// </summary>
        TwoWayContactSync,
        TwoWayActivitySync
    }

    public class SyncNowForm : XtraForm
    {
        /// <summary>
        /// These are set by the caller before the form loads and are read on the background task;
        /// only the activity syncs use the dates and ActivityType.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string ActivityType { get; set; }
        public ContactFieldMap ContactFieldMap { get; set; }
        public string OverwriteAction { get; set; }
        public HashSet<string> FieldsToDupeCheck { get; set; }
        public string GroupName { get; set; }

        private readonly SyncType _syncType;
        private readonly bool _newRecordsOnly;
        /// <summary>
        /// Its token goes to every SyncEngine call, and FormClosing cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Overwritten by the engine's progress callback and read by the timer, so the panel shows
        /// the latest count at most 500 ms late.
        /// </summary>
        private int _recordCount = 0;
        private readonly System.Windows.Forms.Timer _timer;

        private System.ComponentModel.IContainer components;
        private FormAssistant formAssistant1;
        private SimpleButton btnCancel;
        private ProgressPanel progressPanel1;

        public SyncNowForm(SyncType syncType, bool newRecordsOnly)
        {
            InitializeComponent();
            _syncType = syncType;
            _newRecordsOnly = newRecordsOnly;
            _cancellationTokenSource = new CancellationTokenSource();

            // A WinForms timer ticks on the UI thread, so Timer_Tick can touch progressPanel1
            // directly; it starts at construction, before the sync runs.
            _timer = new System.Windows.Forms.Timer();
            _timer.Interval = 500;
            _timer.Tick += Timer_Tick;
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            progressPanel1.Description = string.Format(LangStrings.SyncNowForm_TimerOnTick_Synced__0__records___, _recordCount);
        }

        /// <summary>
        /// Closing triggers FormClosing, which requests cancellation; the sync itself then ends
        /// through the token.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e) => Close();

        /// <summary>
        /// Only errors raised while setting up or starting the task land here; errors inside the
        /// sync arrive in OnSyncComplete instead.
        /// </summary>
        private void SyncNowForm_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeUserInterface();
                StartSync();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, LangStrings.CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Replaces the designer's fixed "Cancel" text with the localized caption.
        /// </summary>
        private void InitializeUserInterface() => btnCancel.Text = LangStrings.CAPTION_CANCEL;

        /// <summary>
        /// The task is created unstarted so the continuation can be attached before it runs.
        /// </summary>
        private void StartSync()
        {
            _recordCount = 0;

            Task SyncTask;

            switch (_syncType)
            {
                case SyncType.ContactSyncOutlookToAct:
                    SyncTask = new Task(() => ContactSyncOutlookToAct());
                    break;

                case SyncType.ContactSyncActToOutlook:
                    SyncTask = new Task(() => ContactSyncActToOutlook());
                    break;

                case SyncType.ActivitySyncOutlookToAct:
                    SyncTask = new Task(() => ActivitySyncOutlookToAct());
                    break;

                case SyncType.ActivitySyncActToOutlook:
                    SyncTask = new Task(() => ActivitySyncActToOutlook());
                    break;

                case SyncType.TwoWayContactSync:
                    SyncTask = new Task(() => TwoWayContactSync());
                    break;

                case SyncType.TwoWayActivitySync:
                    SyncTask = new Task(() => TwoWayActivitySync());
                    break;

                default:
                    throw new Exception("Invalid option was selected");
            }

            // FromCurrentSynchronizationContext captures the WinForms context because StartSync
            // runs from Load on the UI thread, so OnSyncComplete can show message boxes and close
            // the form.
            SyncTask.ContinueWith(OnSyncComplete, TaskScheduler.FromCurrentSynchronizationContext());
            SyncTask.Start();
        }

        private void TwoWayActivitySync()
        {
            ActivitySyncActToOutlook();
            ActivitySyncOutlookToAct();
        }

        /// <summary>
        /// The contact syncs pass DateTime.MinValue as the first argument instead of FromDate.
        /// </summary>
        private void ContactSyncActToOutlook() => SyncEngine.Instance.ContactSyncActToOutlook(DateTime.MinValue, GroupName, _newRecordsOnly, ContactFieldMap, FieldsToDupeCheck, OverwriteAction, _cancellationTokenSource.Token, (int _recordCount) => this._recordCount = _recordCount);
        private void ContactSyncOutlookToAct() => SyncEngine.Instance.ContactSyncOutlookToAct(DateTime.MinValue, _newRecordsOnly, ContactFieldMap, FieldsToDupeCheck, OverwriteAction, _cancellationTokenSource.Token, (int _recordCount) => this._recordCount = _recordCount);
        private void ActivitySyncActToOutlook() => SyncEngine.Instance.ActivitySyncActToOutlook(FromDate, ToDate, ActivityType, _newRecordsOnly, _cancellationTokenSource.Token, (int _recordCount) => this._recordCount = _recordCount);
        private void ActivitySyncOutlookToAct() => SyncEngine.Instance.ActivitySyncOutlookToAct(FromDate, ToDate, ActivityType, _newRecordsOnly, _cancellationTokenSource.Token, (int _recordCount) => this._recordCount = _recordCount);

        private void TwoWayContactSync()
        {
            ContactSyncActToOutlook();
            ContactSyncOutlookToAct();
        }

        /// <summary>
        /// Checks run in order: a fault wins over cancellation, and success is reported only when
        /// neither applies.
        /// </summary>
        private void OnSyncComplete(Task task)
        {
            if (task.IsFaulted)
            {
                Exception ex = task.Exception;

                // Shows the inner exception's message, not the AggregateException wrapper's.
                if ((ex != null) && (task.Exception.InnerExceptions != null))
                {
                    ex = task.Exception.InnerException;
                }

                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Sync_process_failed__ + ex?.Message, LangStrings.CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.Log(ex?.ToString(), LogLevel.Error);
            }
            else if (task.IsCanceled || _cancellationTokenSource.IsCancellationRequested)
            {
                // The token source is checked as well as IsCanceled because the sync methods
                // receive the token and may return normally after a cancel.
                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Sync_process_has_been_cancelled_, LangStrings.CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Synced_data_successfully_, LangStrings.CAPTION_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The timer is stopped before Close so the panel is no longer updated.
            this._timer?.Stop();

            Close();
        }

        private void ProgressHandler(int _recordCount) => this._recordCount = _recordCount;

        /// <summary>
        /// Fires for both the Cancel button and OnSyncComplete's Close.
        /// </summary>
        private void SyncNowForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cancellationTokenSource?.Cancel();
        }

        #region Dispose

        /// <summary>
        /// The null check matters because InitializeComponent never assigns components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Lays out a borderless 262 by 120 dialog, centred on its parent, with the progress panel
        /// above the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.SuspendLayout();
            this.btnCancel.Location = new Point(91, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.progressPanel1.Appearance.BackColor = Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.ContentAlignment = ContentAlignment.MiddleCenter;
            this.progressPanel1.Location = new Point(12, 12);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new Size(231, 66);
            this.progressPanel1.TabIndex = 1;
            this.progressPanel1.Text = "progressPanel1";
            this.progressPanel1.WaitAnimationType = WaitingAnimatorType.Line;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(262, 120);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncNowForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sync Now";
            this.FormClosing += new FormClosingEventHandler(this.SyncNowForm_FormClosing);
            this.Load += new EventHandler(this.SyncNowForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
