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
            // Hiding the dialog ends its ShowDialog loop, which then drops the handle.
            Assert.True(SpinWait.SpinUntil(() => !loader.IsHandleCreated, 5000));
        }
    }
}
