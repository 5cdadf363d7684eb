/*
 * Shows a borderless, topmost wait window with an animated progress panel. Start runs it modally
 * on a thread-pool thread, and SetText and Stop post their work to that thread with BeginInvoke. A
 * volatile flag closes a window that was stopped before it loaded.
 */
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrataVik.OutlookPlugin
{
	public class LoaderForm : Form
	{
		private IContainer components = null;

		private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;

		/// <summary>
		/// Stop writes this on the caller's thread, and the Load handler reads it on the dialog's
		/// thread.
		/// </summary>
		private volatile bool stopped;

		public LoaderForm()
		{
			InitializeComponent();
		}

		private void AfterShown(object sender, EventArgs e)
		{
			// A Stop that came before the handle existed closes the loader as soon as it loads.
			if (stopped)
				BeginInvoke(new Action(Close));
		}

		public void SetText(string Text)
		{
			// BeginInvoke throws while the form has no window handle, so a caption set before the
			// dialog exists is dropped.
			try
			{
				BeginInvoke((Action)delegate
				{
					progressPanel1.Caption = Text;
				});
			}
			catch
			{
			}
		}

		public void Start()
		{
			try
			{
				Task.Run((Action)delegate
				{
					ShowDialog();
					BringToFront();
					Application.DoEvents();
				});
			}
			catch
			{
			}
		}

		public void Stop()
		{
			stopped = true;
			try
			{
				// Close ends the dialog's loop and gives the windows it disabled back their input;
				// a modal dialog ended by Hide leaves them disabled under Mono.
				BeginInvoke(new Action(Close));
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
			SuspendLayout();
			progressPanel1.AnimationSpeed = 5f;
			progressPanel1.Appearance.BackColor = Color.Transparent;
			progressPanel1.Appearance.Options.UseBackColor = true;
			progressPanel1.AppearanceCaption.Options.UseTextOptions = true;
			progressPanel1.AppearanceCaption.TextOptions.HAlignment = HorzAlignment.Center;
			progressPanel1.AppearanceDescription.Options.UseTextOptions = true;
			progressPanel1.AppearanceDescription.TextOptions.HAlignment = HorzAlignment.Center;
			progressPanel1.BarAnimationMotionType = (MotionType)1;
			progressPanel1.Caption = "";
			progressPanel1.Description = "Loading Plugin...";
			progressPanel1.Location = new Point(90, 12);
			progressPanel1.Name = "progressPanel1";
			progressPanel1.Size = new Size(259, 93);
			progressPanel1.TabIndex = 0;
			progressPanel1.Text = "progressPanel1";
			progressPanel1.WaitAnimationType = (WaitingAnimatorType)1;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(376, 117);
			Controls.Add(progressPanel1);
			FormBorderStyle = FormBorderStyle.None;
			Name = "LoaderForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "LoaderForm";
			TopMost = true;
			Load += AfterShown;
			ResumeLayout(false);
		}
	}
}
