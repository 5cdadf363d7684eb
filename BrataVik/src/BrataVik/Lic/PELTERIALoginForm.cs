using System;
using System.Windows.Forms;
using BrataVik.Lang;
using DevExpress.XtraEditors;

namespace BrataVik.Lic
{
    /// <summary>
    /// The licence login: the user and licence key go to QLicenseManager, which asks the licence
    /// server; the server's answer is shown when it refuses.
    /// </summary>
    public class PELTERIALoginForm : XtraForm
    {
        private LabelControl lblUser;
        private TextBox txtUser;
        private LabelControl lblLicenseKey;
        private TextBox txtLicenseKey;
        private LabelControl lblStatus;
        private SimpleButton btnLogin;
        private SimpleButton btnCancel;

        public PELTERIALoginForm()
        {
            InitializeComponent();
            lblLicenseKey.Text = LangStrings.AboutForm_AboutForm_Load_License_Key;
            txtUser.Text = QLicenseManager.GetInstance.User ?? Environment.UserName;
            txtLicenseKey.Text = QLicenseManager.GetInstance.LicenseKey;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (QLicenseManager.GetInstance.Login(txtUser.Text.Trim(), txtLicenseKey.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            lblStatus.Text = QLicenseManager.GetInstance.ServerMessage;
        }

        private void InitializeComponent()
        {
            lblUser = new LabelControl { Location = new System.Drawing.Point(12, 15), Name = "lblUser", Text = "User:" };
            txtUser = new TextBox { Location = new System.Drawing.Point(110, 12), Name = "txtUser", Size = new System.Drawing.Size(250, 21), TabIndex = 0 };
            lblLicenseKey = new LabelControl { Location = new System.Drawing.Point(12, 42), Name = "lblLicenseKey", Text = "Key:" };
            txtLicenseKey = new TextBox { Location = new System.Drawing.Point(110, 39), Name = "txtLicenseKey", Size = new System.Drawing.Size(250, 21), TabIndex = 1 };
            lblStatus = new LabelControl { Location = new System.Drawing.Point(12, 70), Name = "lblStatus", AutoSizeMode = LabelAutoSizeMode.Vertical, Width = 348, ForeColor = System.Drawing.Color.DarkRed };
            btnLogin = new SimpleButton { Location = new System.Drawing.Point(204, 112), Name = "btnLogin", Size = new System.Drawing.Size(75, 23), TabIndex = 2, Text = "&OK" };
            btnCancel = new SimpleButton { Location = new System.Drawing.Point(285, 112), Name = "btnCancel", Size = new System.Drawing.Size(75, 23), TabIndex = 3, Text = "&Cancel", DialogResult = DialogResult.Cancel };
            btnLogin.Click += new EventHandler(btnLogin_Click);
            AcceptButton = btnLogin;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(372, 147);
            Controls.AddRange(new Control[] { lblUser, txtUser, lblLicenseKey, txtLicenseKey, lblStatus, btnLogin, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "PELTERIALoginForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Licence";
        }
    }
}
