using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrataVik.OutlookAddin.Forms;
using DevExpress.XtraWaitForm;
using OlDefaultFolders = Microsoft.Office.Interop.Outlook.OlDefaultFolders;
using Xunit;

namespace BrataVik.Tests
{
    /// <summary>
    /// SyncNowForm shown the way the ribbon shows it (modeless), over the engine set up as for
    /// SyncEngineTests. Its result is a message box: a timer closes it and keeps its text, and the
    /// form's progress line as it stood then.
    /// </summary>
    public class SyncNowFormTests : SyncTestBase
    {
        private string message, progress;

        private void Show(SyncType type, Action<SyncNowForm> whileOpen = null) => FormUi.Run(() =>
        {
            var form = new SyncNowForm(type, false) { FromDate = Day.AddDays(-1), ToDate = Day.AddDays(2), ActivityType = "Call", GroupName = "Nobody" };
            var opened = Stopwatch.StartNew();
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) { opened.Restart(); return; }
                if (opened.ElapsedMilliseconds < 700) return;
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                if (!form.IsDisposed) progress = ((ProgressPanel)form.Controls.Find("progressPanel1", true)[0]).Description;
                box.Close();
            };
            closer.Start();
            form.Show();
            whileOpen?.Invoke(form);
            for (var waited = Stopwatch.StartNew(); (message == null || !form.IsDisposed) && waited.Elapsed.TotalSeconds < 30; Thread.Sleep(10))
                Application.DoEvents();
            closer.Dispose();
            Assert.True(form.IsDisposed);
        });

        [Fact]
        public void ItRunsTheSyncAndReportsTheCount()
        {
            Start();
            Appointment("First", Day.AddHours(9));
            Appointment("Second", Day.AddHours(11));

            Show(SyncType.ActivitySyncOutlookToAct);

            Assert.Equal(2, Stored("Activities").Count);
            Assert.Equal(new[] { "Synced data successfully", "Synced 2 records" }, new[] { message, progress });
        }

        [Fact]
        public void TwoWaySyncsLinkEachActivityToOneAppointment()
        {
            Start(Activity("From Act!", Day.AddHours(9)));
            Appointment("From Outlook", Day.AddHours(11));

            Show(SyncType.TwoWayActivitySync);
            Show(SyncType.TwoWayActivitySync);

            Assert.Equal(2, Stored("Activities").Count);
            Assert.Equal(2, Calendar().Length);
        }

        [Fact]
        public void AFailedSyncAndAnUnknownSyncTypeAreReported()
        {
            Start();

            Show(SyncType.ContactSyncActToOutlook);
            Assert.StartsWith("Sync process failed", message);

            Show((SyncType)99);
            Assert.Equal("Invalid option was selected", message);
        }

        [Fact]
        public void CancelStopsTheSyncAndSaysSo()
        {
            Start(Activity("First", Day.AddHours(9)), Activity("Second", Day.AddHours(11)));
            var inFirst = new ManualResetEventSlim();
            var goOn = new ManualResetEventSlim();
            Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.ItemAdd += item => { inFirst.Set(); goOn.Wait(); };

            Show(SyncType.ActivitySyncActToOutlook, form =>
            {
                while (!inFirst.IsSet) Application.DoEvents();
                ((Button)form.Controls.Find("btnCancel", true)[0]).PerformClick();
                goOn.Set();
            });

            Assert.Single(Calendar());
            Assert.Equal("Sync process has been cancelled", message);
        }
    }
}
