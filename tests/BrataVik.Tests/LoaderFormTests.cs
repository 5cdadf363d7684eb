using System.Threading;
using System.Windows.Forms;
using BrataVik.OutlookPlugin;
using DevExpress.XtraWaitForm;
using Xunit;
using static BrataVik.Tests.FormUi;

namespace BrataVik.Tests
{
    public class LoaderFormTests
    {
        [Fact]
        public void LoaderShowsItsTextUntilStopped()
        {
            Run(() =>
            {
                // A window of the add-in is open while ThisAddIn starts and stops the loader.
                var window = new Form();
                window.Show();
                var loader = new LoaderForm();
                loader.Start();
                Assert.True(SpinWait.SpinUntil(() => loader.Visible && loader.IsHandleCreated, 5000));

                loader.SetText("Connecting");
                var panel = (ProgressPanel)loader.Controls[0];
                Assert.True(SpinWait.SpinUntil(() => panel.Caption == "Connecting", 5000));

                loader.Stop();
                Assert.True(SpinWait.SpinUntil(() => !loader.Visible, 5000));
                Assert.True(Pump(() => window.Enabled));
                window.Close();
            });
        }

        [Fact]
        public void LoaderStoppedAsSoonAsStartedCloses()
        {
            Run(() =>
            {
                var loader = new LoaderForm();
                bool closed = false;
                loader.FormClosed += (s, e) => closed = true;
                loader.Start();
                loader.Stop();
                Assert.True(SpinWait.SpinUntil(() => closed, 5000));
            });
        }

        [Fact]
        public void LoaderShownAsTheSettingsFormShowsItHasItsPanel()
        {
            Run(() =>
            {
                var loader = new LoaderForm();
                loader.Show();
                loader.SetText("Connecting");
                Assert.True(Pump(() => ((ProgressPanel)loader.Controls[0]).Caption == "Connecting"));
                loader.Stop();
                Assert.True(Pump(() => loader.IsDisposed));
            });
        }
    }
}
