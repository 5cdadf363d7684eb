using System;
using System.Windows.Forms;
using BrataVik.Lang;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookAddin
{
    /// <summary>
    /// The end-user licence agreement, opened from SettingsForm's help menu: its title and text come
    /// from LangStrings (EULAForm_* and eula).
    /// </summary>
    public class EULAForm : XtraForm
    {
        internal LabelControl lblTitle;
        internal RichTextBox txtEula;
        internal SimpleButton btnClose;

        public EULAForm()
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
            {
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
            }
        }

        private void InitializeComponent()
        {
            lblTitle = new LabelControl();
            txtEula = new RichTextBox();
            btnClose = new SimpleButton();
            SuspendLayout();
            lblTitle.Location = new System.Drawing.Point(12, 12);
            lblTitle.Name = "lblTitle";
            txtEula.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtEula.Location = new System.Drawing.Point(12, 36);
            txtEula.Name = "txtEula";
            txtEula.ReadOnly = true;
            txtEula.Size = new System.Drawing.Size(560, 370);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new System.Drawing.Point(497, 416);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.Click += new EventHandler(btnClose_Click);
            AcceptButton = btnClose;
            ClientSize = new System.Drawing.Size(584, 451);
            Controls.Add(lblTitle);
            Controls.Add(txtEula);
            Controls.Add(btnClose);
            Name = "EULAForm";
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(EULAForm_Load);
            ResumeLayout(false);
        }

        private void EULAForm_Load(object sender, EventArgs e)
        {
            Text = LangStrings.EULAForm_EULAForm_Load_End_user_License_Agreement;
            lblTitle.Text = LangStrings.EULAForm_EULAForm_Load_End_user_License_Agreement1;
            txtEula.Text = LangStrings.eula;
            btnClose.Text = LangStrings.CAPTION_CLOSE;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
