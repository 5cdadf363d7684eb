/*
 * Shows an About dialog listing the program version, the licence key and the licence expiry, with
 * its captions localized when the form loads. The constructor builds the controls and may apply
 * the ribbon's skin. On Load the captions are set first and LoadLicenseDetails then fills the
 * boxes from the shared QLicenseManager instance. Double-clicking the licence key box opens a
 * login dialog and reloads the details. Other buttons open the config folder in the shell or
 * unregister licences after the user confirms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Diagnostics;
using BrataVik.Lic;
using BrataVik.Shared;
using BrataVik.Lang;
using BrataVik.OutlookAddin;

namespace BrataVik.OutlookPlugin
{
	/// <summary>
	/// Derives from the DevExpress XtraForm, so the default look and feel set in the constructor
	/// applies to this dialog.
	/// </summary>
	public class AboutForm : DevExpress.XtraEditors.XtraForm
	{
		private bool _doUpdate;
        public bool doUpdate
        {
            get { return _doUpdate; }
            set { _doUpdate = value; }
        }

		private Form _parentForm;
		public Form ParentForm
		{
			get { return _parentForm; }
			set { _parentForm = value; }
		}

        private BackgroundWorker bw_CheckForNewVersion = new BackgroundWorker();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.TextBox lblVersionNo;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private System.Windows.Forms.TextBox lblLicenseDetails;
        private DevExpress.XtraEditors.LabelControl lblLicenseNo;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.TextBox txtLicenseDetails;
        private DevExpress.XtraEditors.LabelControl lblLicenseType;
        private DevExpress.XtraEditors.LabelControl lblExpiry;
        private System.Windows.Forms.TextBox lblExpiryDate;
        private DevExpress.XtraEditors.LabelControl lblClientName;
        private DevExpress.XtraEditors.SimpleButton btnViewLogs;
        private DevExpress.XtraEditors.SimpleButton btnDeleteLicense;

		public AboutForm()
		{
            InitializeComponent();

            // Only overrides the global DevExpress skin when the ribbon has a skin name, so an
            // empty name leaves the current look and feel in place.
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME)) { DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME; }
		}

		private void cmdMoreInfo_Click(object sender, EventArgs e)
		{ }

		/// <summary>
		/// Wired to the Load event in InitializeComponent, so the captions are replaced once,
		/// before the dialog first appears.
		/// </summary>
		private void AboutForm_Load(object sender, EventArgs e)
		{
			btnDeleteLicense.Text = LangStrings.AboutForm_AboutForm_Load_Delete_License;
			btnViewLogs.Text = LangStrings.AboutForm_AboutForm_Load_View_logs;
			this.Text = LangStrings.CAPTION_ABOUT;
			this.lblVersion.Text = LangStrings.AboutForm_AboutForm_Load_Version;
			lblLicenseNo.Text = LangStrings.AboutForm_AboutForm_Load_License_Key;
			lblExpiry.Text = LangStrings.AboutForm_AboutForm_Load_Subscription_Expiry_;
			lblLicenseType.Text = LangStrings.AboutForm_AboutForm_Load__3rd_Party_Licenses;
			// Runs after the captions are set, so the localized texts appear even if loading the
			// licence details throws.
			LoadLicenseDetails();
		}

		private void LoadLicenseDetails()
		{
			// Any failure while reading licence or version data is swallowed, leaving the affected
			// boxes blank instead of stopping the dialog from opening.
			try
			{
				// Casts the shared instance returned by GetInstance; a failed cast throws, and the
				// catch below absorbs it like any other read error.
				QLicenseManager licenseInfo = (QLicenseManager)QLicenseManager.GetInstance;
				lblLicenseDetails.Text = licenseInfo.LicenseKey;
				lblVersionNo.Text = Helpers.GetVersion();

				// The expiry box is filled only for a licensed install; otherwise it stays empty.
				if (licenseInfo.IsLicensed)
				{
					// The box gets a fixed localized text rather than a date read from the
					// licence.
					lblExpiryDate.Text = LangStrings.AboutForm_LoadLicenseDetails_N_A__Perpetual_Licence_;
				}
			}
			catch { }

		}//LoadLicenseDetails

		private void cmdOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void cmdCheckLicense_Click(object sender, EventArgs e)
		{
			// The using block disposes the login form once its modal dialog returns, whatever
			// button closed it.
			using (PELTERIALoginForm loginForm = new PELTERIALoginForm())
			{
				loginForm.ShowDialog();
			}
			// Reloads after the login dialog closes, so a licence entered there shows without
			// reopening the form.
			LoadLicenseDetails();
		}

		private void cmdBrowseConfigFiles_Click(object sender, EventArgs e)
		{
			// The config folder setting is appended to the roaming AppData path with no separator
			// added, so it has to begin with a path separator.
			Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + UserSettings.Default.CnfgFolder);
		}

		/// <summary>
		/// Wired to btnDeleteLicense's Click. The confirmation and the removal both run inside the
		/// try, so a failure in either one reaches the catch.
		/// </summary>
		private void cmdDeleteLicense_Click(object sender, EventArgs e)
		{
			try
			{
				// Licences are removed only after the user answers Yes; any other answer leaves
				// them untouched.
				if (XtraMessageBox.Show(LangStrings.AboutForm_btnDeleteLicense_Click_Do_you_really_wish_to_un_register_any_licenses_on_this_machine_, "Title", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					((QLicenseManager)QLicenseManager.GetInstance).Unregister();
					// Reads IsLicensed again straight after Unregister, so the singleton
					// re-evaluates its state before the success message is shown; the result is
					// discarded.
					_ = ((QLicenseManager)QLicenseManager.GetInstance).IsLicensed;
					XtraMessageBox.Show(LangStrings.AboutForm_btnDeleteLicense_Click_Licensing_data_removed_successfully, "Title", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				// Shows only the exception message, so a failed unregister is reported to the user
				// and the form stays open.
				XtraMessageBox.Show(ex.Message);
			}
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// The designer's components are disposed only on an explicit Dispose call; when disposing
        /// is false, the call just passes to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, positions and wires every control. AboutForm_Load later replaces most captions
        /// set here with localized strings, but btnOK, lblClientName and txtLicenseDetails keep the
        /// texts given here. The licence key box's DoubleClick is routed to the login handler.
        /// btnViewLogs opens the config folder, and btnDeleteLicense runs the unregister handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof(AboutForm) );
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblVersionNo = new System.Windows.Forms.TextBox();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblLicenseDetails = new System.Windows.Forms.TextBox();
            this.lblLicenseNo = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.txtLicenseDetails = new System.Windows.Forms.TextBox();
            this.lblLicenseType = new DevExpress.XtraEditors.LabelControl();
            this.lblExpiry = new DevExpress.XtraEditors.LabelControl();
            this.lblExpiryDate = new System.Windows.Forms.TextBox();
            this.lblClientName = new DevExpress.XtraEditors.LabelControl();
            this.btnViewLogs = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteLicense = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(175, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(124, 117);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            // 
            // lblVersionNo
            // 
            this.lblVersionNo.Location = new System.Drawing.Point(126, 212);
            this.lblVersionNo.Name = "lblVersionNo";
            this.lblVersionNo.ReadOnly = true;
            this.lblVersionNo.Size = new System.Drawing.Size(224, 21);
            this.lblVersionNo.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(20, 215);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(35, 13);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "Version:";
            // 
            // lblLicenseDetails
            // 
            this.lblLicenseDetails.Location = new System.Drawing.Point(126, 185);
            this.lblLicenseDetails.Name = "lblLicenseDetails";
            this.lblLicenseDetails.ReadOnly = true;
            this.lblLicenseDetails.Size = new System.Drawing.Size(224, 21);
            this.lblLicenseDetails.TabIndex = 0;
            this.lblLicenseDetails.DoubleClick += new System.EventHandler(this.cmdCheckLicense_Click);
            // 
            // lblLicenseNo
            // 
            this.lblLicenseNo.Location = new System.Drawing.Point(20, 188);
            this.lblLicenseNo.Name = "lblLicenseNo";
            this.lblLicenseNo.Size = new System.Drawing.Size(56, 13);
            this.lblLicenseNo.TabIndex = 8;
            this.lblLicenseNo.Text = "Name:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(202, 491);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtLicenseDetails
            // 
            this.txtLicenseDetails.Location = new System.Drawing.Point(20, 323);
            this.txtLicenseDetails.Multiline = true;
            this.txtLicenseDetails.Name = "txtLicenseDetails";
            this.txtLicenseDetails.ReadOnly = true;
            this.txtLicenseDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLicenseDetails.Size = new System.Drawing.Size(442, 137);
            this.txtLicenseDetails.TabIndex = 14;
            this.txtLicenseDetails.Text = resources.GetString("txtLicenseDetails.Text");
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.Location = new System.Drawing.Point(20, 304);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(88, 13);
            this.lblLicenseType.TabIndex = 6;
            this.lblLicenseType.Text = "License Details:";
            // 
            // lblExpiry
            // 
            this.lblExpiry.Location = new System.Drawing.Point(20, 242);
            this.lblExpiry.Name = "lblExpiry";
            this.lblExpiry.Size = new System.Drawing.Size(95, 13);
            this.lblExpiry.TabIndex = 6;
            this.lblExpiry.Text = "Expiry:";
            // 
            // lblExpiryDate
            // 
            this.lblExpiryDate.Location = new System.Drawing.Point(126, 239);
            this.lblExpiryDate.Name = "lblExpiryDate";
            this.lblExpiryDate.ReadOnly = true;
            this.lblExpiryDate.Size = new System.Drawing.Size(224, 21);
            this.lblExpiryDate.TabIndex = 2;
            // 
            // lblClientName
            // 
            this.lblClientName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientName.Appearance.Options.UseFont = true;
            this.lblClientName.Location = new System.Drawing.Point(202, 135);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(71, 13);
            this.lblClientName.TabIndex = 16;
            this.lblClientName.Text = "Title";
            // 
            // btnViewLogs
            // 
            this.btnViewLogs.Location = new System.Drawing.Point(356, 212);
            this.btnViewLogs.Name = "btnViewLogs";
            this.btnViewLogs.Size = new System.Drawing.Size(109, 23);
            this.btnViewLogs.TabIndex = 19;
            this.btnViewLogs.Text = "&Close";
            this.btnViewLogs.Click += new System.EventHandler(this.cmdBrowseConfigFiles_Click);
            // 
            // btnDeleteLicense
            // 
            this.btnDeleteLicense.Location = new System.Drawing.Point(356, 185);
            this.btnDeleteLicense.Name = "btnDeleteLicense";
            this.btnDeleteLicense.Size = new System.Drawing.Size(109, 23);
            this.btnDeleteLicense.TabIndex = 20;
            this.btnDeleteLicense.Text = "Check Online Subscription";
            this.btnDeleteLicense.Click += new System.EventHandler(this.cmdDeleteLicense_Click);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 526);
            this.Controls.Add(this.btnDeleteLicense);
            this.Controls.Add(this.btnViewLogs);
            this.Controls.Add(this.lblClientName);
            this.Controls.Add(this.txtLicenseDetails);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblExpiryDate);
            this.Controls.Add(this.lblVersionNo);
            this.Controls.Add(this.lblExpiry);
            this.Controls.Add(this.lblLicenseType);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblLicenseDetails);
            this.Controls.Add(this.lblLicenseNo);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
