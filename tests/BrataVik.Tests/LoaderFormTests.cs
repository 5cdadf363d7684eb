using System.Threading;
using BrataVik.OutlookPlugin;
using DevExpress.XtraWaitForm;
using Xunit;

namespace BrataVik.Tests
{
    public class LoaderFormTests
    {
        [Fact]
        public void LoaderShowsItsTextUntilStopped()
        {
            var loader = new LoaderForm();
            loader.Start();
            Assert.True(SpinWait.SpinUntil(() => loader.Visible && loader.IsHandleCreated, 5000));

            loader.SetText("Connecting");
            var panel = (ProgressPanel)loader.Controls[0];
            Assert.True(SpinWait.SpinUntil(() => panel.Caption == "Connecting", 5000));

            loader.Stop();
            Assert.True(SpinWait.SpinUntil(() => !loader.Visible, 5000));
            // Under Mono hiding a dialog may end its loop and take its handle with it.
            try { loader.BeginInvoke(new System.Action(loader.Close)); } catch (System.InvalidOperationException) { }
        }
    }
}
