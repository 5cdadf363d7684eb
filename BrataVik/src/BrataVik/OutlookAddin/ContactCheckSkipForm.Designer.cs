using DevExpress.XtraBars;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;

namespace BrataVik.OutlookAddin
{
    partial class ContactCheckSkipForm
    {
        private IContainer components = null;
        public LabelControl lblPrompt;
        private SimpleButton cmdSkip;
        private SimpleButton cmdOk;
        private SimpleButton cmdAll;
        private FormAssistant formAssistant1;

        public ContactCheckSkipForm()
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
        }

        private void cmdOk_Click(object sender, System.EventArgs e) { DialogResult = DialogResult.OK; }
        private void cmdAll_Click(object sender, System.EventArgs e) { DialogResult = DialogResult.Retry; }
        private void cmdSkip_Click(object sender, System.EventArgs e) { DialogResult = DialogResult.Abort; }
        protected override void Dispose(bool disposing) { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactCheckSkipForm));
            lblPrompt = new DevExpress.XtraEditors.LabelControl();
            cmdOk = new DevExpress.XtraEditors.SimpleButton();
            cmdAll = new DevExpress.XtraEditors.SimpleButton();
            cmdSkip = new DevExpress.XtraEditors.SimpleButton();
            formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            SuspendLayout();
            // 
            // lblPrompt
            // 
            lblPrompt.AllowHtmlString = true;
            lblPrompt.AutoSizeMode = LabelAutoSizeMode.None;
            lblPrompt.Location = new Point(12, 9);
            lblPrompt.Name = "lblPrompt";
            lblPrompt.Size = new Size(521, 13);
            lblPrompt.TabIndex = 0;
            lblPrompt.Text = resources.GetString("lblPrompt.Text");
            // 
            // cmdSkip
            // 
            cmdSkip.Location = new Point(458, 69);
            cmdSkip.Name = "cmdSkip";
            cmdSkip.Size = new Size(75, 23);
            cmdSkip.TabIndex = 3;
            cmdSkip.Text = "Überspringen";
            cmdSkip.Click += new System.EventHandler(cmdSkip_Click);
            // 
            // cmdOk
            // 
            cmdOk.Location = new Point(296, 69);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 1;
            cmdOk.Text = "Vergleichen";
            cmdOk.Click += new System.EventHandler(cmdOk_Click);
            // 
            // cmdAll
            // 
            cmdAll.Location = new Point(377, 69);
            cmdAll.Name = "cmdAll";
            cmdAll.Size = new Size(75, 23);
            cmdAll.TabIndex = 2;
            cmdAll.Text = "Immer";
            cmdAll.Click += new System.EventHandler(cmdAll_Click);
            // 
            // ContactCheckForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(545, 103);
            Controls.Add(cmdSkip);
            Controls.Add(cmdAll);
            Controls.Add(cmdOk);
            Controls.Add(lblPrompt);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("ContactCheckForm.IconOptions.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContactCheckForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kontakt-Vergleich - Skip";
            ResumeLayout(false);
        }
        #endregion
    }
}
