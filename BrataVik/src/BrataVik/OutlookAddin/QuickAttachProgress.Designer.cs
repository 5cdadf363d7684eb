namespace BrataVik.OutlookAddin {
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using BrataVik.Lang;
    using DevExpress.LookAndFeel;

    public class QuickAttachProgress : DevExpress.XtraEditors.XtraForm {

        private bool closeForm = false;
        public bool CloseForm { get { return closeForm; } set { closeForm = value; } }

        public QuickAttachProgress() {
            this.InitializeComponent();
            if (!String.IsNullOrEmpty(Ribbon1.SKIN_NAME))
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickAttachProgress));
            this.progress = new System.Windows.Forms.ProgressBar();
            this.label = new DevExpress.XtraEditors.LabelControl();
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.SuspendLayout();
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(12, 12);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(514, 13);
            this.progress.TabIndex = 0;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(12, 38);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(0, 13);
            this.label.TabIndex = 1;
            // 
            // QuickAttachProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 64);
            this.Controls.Add(this.label);
            this.Controls.Add(this.progress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickAttachProgress";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Lang.LangStrings.QuickAttachProgress_LoadStrings_Attaching_Messages;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.detachFormOnClosingEvent_EventHandler);
            this.Load += new EventHandler(this.QuickAttachProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Prevents the progress window from closing unless CloseForm is set.
        /// </summary>
        private void detachFormOnClosingEvent_EventHandler(object sender, FormClosingEventArgs e) {
            if (!closeForm)
                e.Cancel = true;
        }

        /// <summary>
        /// Call this method to update the progress
        /// </summary>
        /// <param name="progress">The new value of the progress bar.</param>
        public void SetProgress(int progress) {
            this.progress.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate { this.progress.Value = progress; }));
            Application.DoEvents();
        }

        /// <summary>
        /// Call this method to get the actual progress state
        /// </summary>
        public int GetProgress() {
            int prog = 0;
            this.progress.Invoke(new System.Windows.Forms.MethodInvoker(delegate { prog = this.progress.Value; }));
            return prog;
        }

        /// <summary>
        /// Call this method to set the maximum of the progressbar
        /// </summary>
        /// <param name="max">The maximum value of the progress bar will get this value.</param>
        public void SetMaximum(int max) {
            this.progress.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate { this.progress.Maximum = max; }));
        }

        /// <summary>
        /// Call this method to set a text somewhere at the progress
        /// </summary>
        /// <param name="text">The text</param>
        public void SetText(string text) {
            this.label.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate { this.label.Text = text; }));
        }

        private System.ComponentModel.IContainer components = null;
        private ProgressBar progress;
        private DevExpress.XtraEditors.LabelControl label;
        private FormAssistant formAssistant1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void QuickAttachProgress_Load(object sender, EventArgs e) {
            LoadStrings();
        }

        private void LoadStrings() {
            this.Text = LangStrings.QuickAttachProgress_LoadStrings_Attaching_Messages;
        }
    }
}
