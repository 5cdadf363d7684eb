// Stand-in for DevExpress.XtraWaitForm.ProgressPanel (a caption, a description and a running bar)
// and DevExpress.XtraSplashScreen.SplashScreenManager (a start-up splash window shown on its own
// thread until it is closed).
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A panel saying that work goes on: caption, description and a running bar.</summary>
    public class ProgressPanel : Panel, BaseStyleControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 12, Style = ProgressBarStyle.Marquee };
        private float animationSpeed = 1f;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(bar);
            Controls.Add(description);
            Controls.Add(caption);
            Appearance = new AppearanceObject(this);
            AppearanceCaption = new AppearanceObject(caption);
            AppearanceDescription = new AppearanceObject(description);
        }

        public AppearanceObject Appearance { get; }

        public AppearanceObject AppearanceCaption { get; }

        public AppearanceObject AppearanceDescription { get; }

        public string Caption
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        public string Description
        {
            get { return description.Text; }
            set { description.Text = value; }
        }

        /// <summary>Higher is faster; 1 moves the bar a step every 100 ms.</summary>
        public float AnimationSpeed
        {
            get { return animationSpeed; }
            set
            {
                animationSpeed = value;
                bar.MarqueeAnimationSpeed = Math.Max(1, (int)(100 / Math.Max(value, 0.01f)));
            }
        }

        public MotionType BarAnimationMotionType { get; set; }

        public WaitingAnimatorType WaitAnimationType { get; set; }

        public ContentAlignment ContentAlignment { get; set; }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public enum FluentLoadingIndicatorType { Circular }

    public enum SplashFormStartPosition { Default, Manual }

    public class FluentSplashScreenOptions
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string LeftFooter { get; set; }
        public string RightFooter { get; set; }
        public FluentLoadingIndicatorType LoadingIndicatorType { get; set; }

        /// <summary>The colour laid over the splash's background, Opacity (0 to 255) strong.</summary>
        public Color OpacityColor { get; set; }
        public int Opacity { get; set; }
    }

    /// <summary>
    /// Shows one splash window at a time on a thread of its own, so it stays drawn while the
    /// caller works, and closes it on request.
    /// </summary>
    public class SplashScreenManager
    {
        private static Form splash;
        private static bool fadeOutOnClose;

        /// <summary>
        /// Returns once the window is shown. With throwIfShown a second splash while one is open
        /// throws InvalidOperationException; otherwise the open one is closed first.
        /// </summary>
        public static void ShowFluentSplashScreen(FluentSplashScreenOptions options, Form parentForm, EventHandler shown,
            bool fadeIn, bool fadeOut, bool throwIfShown, SplashFormStartPosition startPos, Point location)
        {
            if (splash != null)
            {
                if (throwIfShown)
                    throw new InvalidOperationException("A splash screen is already shown.");
                CloseForm();
            }
            Rectangle parent = parentForm?.Bounds ?? Rectangle.Empty;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    Form form = CreateFluentForm(options);
                    form.StartPosition = startPos == SplashFormStartPosition.Manual || !parent.IsEmpty ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
                    if (startPos == SplashFormStartPosition.Manual)
                        form.Location = location;
                    else if (!parent.IsEmpty)
                        form.Location = new Point(parent.X + (parent.Width - form.Width) / 2, parent.Y + (parent.Height - form.Height) / 2);
                    if (fadeIn)
                        form.Opacity = 0;
                    form.Shown += (sender, e) =>
                    {
                        if (fadeIn)
                            Fade(form, 0, 1);
                        splash = form;
                        fadeOutOnClose = fadeOut;
                        ready.Set();
                        shown?.Invoke(form, EventArgs.Empty);
                    };
                    Application.Run(form);
                }
                finally
                {
                    ready.Set();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static void CloseFluentSplashScreen() => CloseForm();

        /// <summary>Closes the splash window shown, if any.</summary>
        public static void CloseForm()
        {
            Form form = splash;
            splash = null;
            if (form == null || form.IsDisposed)
                return;
            form.Invoke((Action)delegate
            {
                if (fadeOutOnClose)
                    Fade(form, 1, 0);
                form.Close();
            });
        }

        private static void Fade(Form form, double from, double to)
        {
            for (int step = 0; step <= 5; step++)
            {
                form.Opacity = from + (to - from) * step / 5;
                Application.DoEvents();
                Thread.Sleep(30);
            }
        }

        private static Form CreateFluentForm(FluentSplashScreenOptions options)
        {
            Color back = SystemColors.Window;
            double weight = Math.Max(0, Math.Min(255, options.Opacity)) / 255.0;
            Color over = options.OpacityColor.IsEmpty ? back : options.OpacityColor;
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                ClientSize = new Size(520, 300),
                BackColor = Color.FromArgb(
                    (int)(back.R + (over.R - back.R) * weight),
                    (int)(back.G + (over.G - back.G) * weight),
                    (int)(back.B + (over.B - back.B) * weight))
            };
            form.Controls.Add(new Label { Text = options.Title, Location = new Point(24, 40), Size = new Size(472, 40), Font = new Font(Control.DefaultFont.FontFamily, 20f) });
            form.Controls.Add(new Label { Text = options.Subtitle, Location = new Point(24, 84), Size = new Size(472, 24) });
            form.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(24, 150), Size = new Size(472, 10) });
            form.Controls.Add(new Label { Text = options.LeftFooter, Location = new Point(24, 230), Size = new Size(300, 56) });
            form.Controls.Add(new Label { Text = options.RightFooter, Location = new Point(330, 230), Size = new Size(166, 56), TextAlign = ContentAlignment.TopRight });
            return form;
        }
    }
}
