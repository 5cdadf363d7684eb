/*
 * Shows a modal settings dialog with four tabs: a server login, per-database options, an ignore
 * list and sync. Captions come from numbered resource strings through LookupText, and most are
 * passed through the language selector again when the form loads. OK closes the dialog only once a
 * database is picked. Test Connection logs Act off and back in with the typed values. While that
 * runs, a loader dialog spins on its own thread. ShowLoader, ThreadStartingPoint and CloseLoader
 * all share the loaderForm field, so Act must be set and the loader started before the blocking
 * calls.
 */
using System;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.OutlookAddin.Properties;

namespace BrataVik.OutlookPlugin
{
	/// <summary>
	/// Apart from captions, this class never reads or sets the check boxes, the account list or the
	/// database list's items. Their values change only by the user or by code outside the class,
	/// through the internal and protected internal fields below.
	/// </summary>
	public class ConfigureDatabaseForm : Form
	{
		/// <summary>
		/// Must be set before Test Connection is clicked, because btnTestConnection_Click calls
		/// LogOff and LogIn on it directly.
		/// </summary>
		public ActProcessor Act { get; set; }
		/// <summary>
		/// Written on the loader thread by ThreadStartingPoint and read on the form's thread by
		/// CloseLoader. It stays null until the first loader thread has run, and it keeps pointing
		/// at a disposed form after a close.
		/// </summary>
		private LoaderForm loaderForm;
		/// <summary>
		/// Turns a looked-up resource string into the selected language's text; Configure_Load,
		/// btnAdd_Click and the success message all go through it.
		/// </summary>
		LanguageSelector ls = LanguageSelector.GetInstance;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblServer;
		internal System.Windows.Forms.TextBox txtPassword;
		internal System.Windows.Forms.TextBox txtUserName;
		internal System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.GroupBox grpServer;
		private System.Windows.Forms.GroupBox grpDatabase;
		private System.Windows.Forms.Label lblDatabase;
		internal System.Windows.Forms.ComboBox cboDatabase;
		private System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.CheckBox chkIsDefault;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpSettings;
		private System.Windows.Forms.Button btnTestConnection;
		internal System.Windows.Forms.CheckBox chkAttachOnly;
		private System.Windows.Forms.TabPage tpSync;
		internal System.Windows.Forms.CheckBox chkSyncEnabled;
		private System.Windows.Forms.GroupBox grpSync;
		protected internal System.Windows.Forms.CheckBox ckbAttachAllSent;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Label lblAttachAllSent;
		private System.Windows.Forms.GroupBox grpLinkHistory;
		private System.Windows.Forms.TabPage tpIgnoreList;
		private System.Windows.Forms.GroupBox grpIgnoreList;
		private System.Windows.Forms.Label lblIgnoreList;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		protected internal System.Windows.Forms.ListBox lbIgnoreList;
		protected internal System.Windows.Forms.CheckBox ckbAttachIncoming;
		protected internal System.Windows.Forms.CheckBox ckbLinkHistoryToOpp;
		protected internal System.Windows.Forms.CheckBox ckbLinkHistoryToCompany;
		private System.Windows.Forms.GroupBox grpAccounts;
		private System.Windows.Forms.Label lblAccounts;
		protected internal System.Windows.Forms.CheckedListBox cklbAccounts;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuEula;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		protected internal System.Windows.Forms.CheckBox ckbChangeIcon;
		
		public ConfigureDatabaseForm()
		{
			// Builds the controls with designer captions; Configure_Load later replaces most of
			// them when the form is shown.
			InitializeComponent();
		}

		/// <summary>
		/// Resolves a resource string by its numeric id. Every caption, control name and dialog
		/// title in this form goes through it.
		/// </summary>
		private static string LookupText(int id)
		{
			return ResourceData.ResourceLookup.GetString(id);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// cboDatabase is a DropDownList, so Text is empty only when no database is selected.
			// Setting DialogResult closes the modal dialog; otherwise the dialog stays open.
			if (!String.IsNullOrEmpty(cboDatabase.Text))
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			else
				System.Windows.Forms.MessageBox.Show(LookupText(8190), LookupText(1500), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			// OpenFileDialog throws ArgumentException unless this string has the
			// "description|pattern" form, so the resource must keep that shape.
			ofd.Filter	= LookupText(8292);
			ofd.RestoreDirectory = true;
			// The chosen file path is put into the server field, so the server field holds either
			// a server name or a file path.
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				txtServer.Text = ofd.FileName;
			}
		}
		/// <summary>
		/// Launch the help screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void About_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutform = new AboutForm();
			aboutform.ParentForm = this;
			aboutform.ShowDialog();
		}

		private void Configure_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer texts with strings from the language selector, so the form
			// follows the chosen language each time it loads.
			this.Text = ls.GetString(LookupText(8342));
			tpGeneral.Text = ls.GetString(LookupText(8358));
			tpSettings.Text = ls.GetString(LookupText(8374));
			grpServer.Text = ls.GetString(LookupText(8390));
			lblServer.Text = ls.GetString(LookupText(8406));
			lblUserName.Text = ls.GetString(LookupText(8422));
			lblPassword.Text = ls.GetString(LookupText(8438));
			btnTestConnection.Text = ls.GetString(LookupText(8454));
			btnOk.Text = ls.GetString(LookupText(8470));
			btnCancel.Text = ls.GetString(LookupText(8486));
			grpDatabase.Text = ls.GetString(LookupText(8502));
			lblDatabase.Text = ls.GetString(LookupText(8518));
			chkIsDefault.Text = ls.GetString(LookupText(8534));
			grpIgnoreList.Text = ls.GetString(LookupText(8550));
			ckbAttachIncoming.Text = ls.GetString(LookupText(8566));
			lblIgnoreList.Text = ls.GetString(LookupText(8582));
			chkAttachOnly.Text = ls.GetString(LookupText(8598));
			// lblInfo sits on the form itself, between the menu and the tab control, not on any
			// tab page.
			lblInfo.Text = ls.GetString(LookupText(8616));
			chkAttachOnly.Text = ls.GetString(LookupText(8634));
			lblAttachAllSent.Text = ls.GetString(LookupText(8652));
			tpSync.Text = ls.GetString(LookupText(8670));
			grpSync.Text = ls.GetString(LookupText(8688));
			chkSyncEnabled.Text = ls.GetString(LookupText(8706));
			tpIgnoreList.Text = ls.GetString(LookupText(8724));
			grpLinkHistory.Text = ls.GetString(LookupText(8742));
			ckbLinkHistoryToCompany.Text = ls.GetString(LookupText(8760));
			ckbLinkHistoryToOpp.Text = ls.GetString(LookupText(8778));
			grpAccounts.Text = ls.GetString(LookupText(8796));
			lblAccounts.Text = ls.GetString(LookupText(8814));
		}

		/// <summary>
		/// btnCancel sets no DialogResult, so a caller sees OK only when btnOK_Click has set it.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// InputBox returns an empty string when the user cancels, and the blank check below
			// drops that case. The box is placed half a form width to the left of the form and
			// half a form height below its top.
			String retValue = 
				Microsoft.VisualBasic.Interaction.InputBox(ls.GetString(LookupText(8848)), LookupText(1500), "", this.Location.X - this.Width/2, this.Location.Y + this.Height/2);
			// Blank entries and exact duplicates are skipped. Contains compares with Equals, so
			// entries that differ only in case are both kept.
			if (!String.IsNullOrWhiteSpace(retValue) && !lbIgnoreList.Items.Contains(retValue)) lbIgnoreList.Items.Add(retValue);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so the click then does nothing.
			if (lbIgnoreList.SelectedIndex >= 0)
			{
				lbIgnoreList.Items.RemoveAt(lbIgnoreList.SelectedIndex);
			}
		}
		/// <summary>
		/// Launch the help screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AboutForm_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutform = new AboutForm();
			aboutform.ParentForm = this;
			aboutform.ShowDialog();
		}
		/// <summary>
		/// Launch the EULA screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EULAForm_Click(object sender, System.EventArgs e)
		{
			EULAForm eulaform = new EULAForm();
			// A form shown with ShowDialog is not disposed on close, so it is disposed here even
			// if ShowDialog throws.
			try
			{
				eulaform.ShowDialog();
			} finally {
				eulaform.Dispose();
			}
		}
		
		/// <summary>
		/// Only the components container is released here; child controls are disposed by
		/// base.Dispose through the Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			// The loader is shown first so it is on screen while the blocking log-off and log-in
			// calls below run on this thread.
			ShowLoader();
			try
			{
				// Any existing session is ended first so the test always starts from a fresh
				// log-in; a failure here, such as no open session, is ignored on purpose.
				Act.LogOff();
			} catch {}
			try
			{
				// The values are tested exactly as typed, before OK, so the user can check them
				// without saving.
				Act.LogIn(txtServer.Text, txtUserName.Text, txtPassword.Text);
				CloseLoader();
				// Reached only when LogIn returns without throwing, which is the sole success
				// signal this test uses.
				System.Windows.Forms.MessageBox.Show(ls.GetString(LookupText(8832)), LookupText(1500), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			} catch (System.Exception ex) {
				// The loader is closed before the message box so it does not sit over the error;
				// the exception text itself is shown to the user.
				CloseLoader(); System.Windows.Forms.MessageBox.Show(ex.Message, LookupText(1500), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}
			CloseLoader();
		}

		/// <summary>
		/// Helps to have a loading screen while querying SQL-Server, when entering new data
		/// </summary>
		private void CloseLoader()
		{
			// The loader was created on another thread, so it must be closed through Invoke on
			// that thread; one whose handle is not made yet is stopped, and closes as it loads.
			// Errors are swallowed because the form may be missing or already disposed.
			try
			{ if (loaderForm.IsHandleCreated) loaderForm.Invoke(new System.Windows.Forms.MethodInvoker(CloseLoaderAction)); else loaderForm.Stop(); } catch {}
		}

		/// <summary>
		/// Kill the LoadingForm
		/// </summary>
		private void CloseLoaderAction()
		{
			// Close ends the loader thread's ShowDialog. Dispose follows because a form shown with
			// ShowDialog is not disposed when it closes.
			loaderForm.Close();
			loaderForm.Dispose();
		}
		
		/// <summary>
		/// Displays a simple Loading Screen when querying the server
		/// </summary>
		private void ShowLoader()
		{
			// Closes any loader left from an earlier call before a new one is started. When none
			// exists yet, the exception is swallowed inside CloseLoader.
			CloseLoader();
			// A failure to start the thread is swallowed, and the sleep still runs, so the test
			// then proceeds with no loader on screen.
			try
			{
				// The loader gets its own thread because ShowDialog there runs a separate message
				// loop, which keeps it painting while this thread is blocked by the server call.
				System.Threading.Thread t = new System.Threading.Thread(
					new System.Threading.ThreadStart(ThreadStartingPoint));
				t.Start();
			} catch {}
			// Gives the new thread time to create loaderForm. If CloseLoader runs before that, the
			// close is silently skipped.
			System.Threading.Thread.Sleep(100);
		}

		/// <summary>
		/// Thread Starter
		/// </summary>
		private void ThreadStartingPoint()
		{
			// Creating the form on this thread ties its window handle to this thread, which is why
			// CloseLoader must go through Invoke.
			loaderForm = new LoaderForm();
			// Blocks this thread until CloseLoaderAction closes the form, after which the thread
			// ends. IsBackground is left false, so the thread keeps running until this dialog
			// closes.
			loaderForm.ShowDialog();
		}

		/// <summary>
		/// Every control name and designer caption, and the icon's resource key, is resolved
		/// through LookupText. Layout is suspended on each container while it is filled and resumed
		/// at the end, so positions are computed once. Tabs appear in the order they are added to
		/// tabControl (General, Settings, Ignore list, Sync), not in the order of their TabIndex
		/// values.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureDatabaseForm));
			this.btnOk = new System.Windows.Forms.Button();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblServer = new System.Windows.Forms.Label();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEula = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.grpServer = new System.Windows.Forms.GroupBox();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.grpDatabase = new System.Windows.Forms.GroupBox();
			this.lblAttachAllSent = new System.Windows.Forms.Label();
			this.ckbAttachAllSent = new System.Windows.Forms.CheckBox();
			this.chkAttachOnly = new System.Windows.Forms.CheckBox();
			this.chkIsDefault = new System.Windows.Forms.CheckBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cboDatabase = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.tpSettings = new System.Windows.Forms.TabPage();
			this.grpAccounts = new System.Windows.Forms.GroupBox();
			this.cklbAccounts = new System.Windows.Forms.CheckedListBox();
			this.lblAccounts = new System.Windows.Forms.Label();
			this.grpLinkHistory = new System.Windows.Forms.GroupBox();
			this.ckbLinkHistoryToOpp = new System.Windows.Forms.CheckBox();
			this.ckbLinkHistoryToCompany = new System.Windows.Forms.CheckBox();
			this.tpIgnoreList = new System.Windows.Forms.TabPage();
			this.grpIgnoreList = new System.Windows.Forms.GroupBox();
			this.lblIgnoreList = new System.Windows.Forms.Label();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lbIgnoreList = new System.Windows.Forms.ListBox();
			this.ckbAttachIncoming = new System.Windows.Forms.CheckBox();
			this.tpSync = new System.Windows.Forms.TabPage();
			this.grpSync = new System.Windows.Forms.GroupBox();
			this.chkSyncEnabled = new System.Windows.Forms.CheckBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.ckbChangeIcon = new System.Windows.Forms.CheckBox();
			this.menuStrip.SuspendLayout();
			this.grpServer.SuspendLayout();
			this.grpDatabase.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpSettings.SuspendLayout();
			this.grpAccounts.SuspendLayout();
			this.grpLinkHistory.SuspendLayout();
			this.tpIgnoreList.SuspendLayout();
			this.grpIgnoreList.SuspendLayout();
			this.tpSync.SuspendLayout();
			this.grpSync.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(366, 471);
			this.btnOk.Name = LookupText(8864);
			this.btnOk.Size = new System.Drawing.Size(138, 23);
			this.btnOk.TabIndex = 13;
			this.btnOk.Text = LookupText(8882);
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(134, 79);
			this.txtPassword.Name = LookupText(8916);
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(369, 20);
			this.txtPassword.TabIndex = 3;
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(134, 53);
			this.txtUserName.Name = LookupText(8940);
			this.txtUserName.Size = new System.Drawing.Size(369, 20);
			this.txtUserName.TabIndex = 2;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(510, 25);
			this.btnBrowse.Name = LookupText(8964);
			this.btnBrowse.Size = new System.Drawing.Size(35, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = LookupText(8986);
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(134, 27);
			this.txtServer.Name = LookupText(8996);
			this.txtServer.Size = new System.Drawing.Size(369, 20);
			this.txtServer.TabIndex = 0;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(6, 82);
			this.lblPassword.Name = LookupText(9028);
			this.lblPassword.Size = new System.Drawing.Size(56, 13);
			this.lblPassword.TabIndex = 6;
			this.lblPassword.Text = LookupText(9054);
			// 
			// lblUserName
			// 
			this.lblUserName.AutoSize = true;
			this.lblUserName.Location = new System.Drawing.Point(6, 56);
			this.lblUserName.Name = LookupText(9076);
			this.lblUserName.Size = new System.Drawing.Size(58, 13);
			this.lblUserName.TabIndex = 7;
			this.lblUserName.Text = LookupText(9102);
			// 
			// lblServer
			// 
			this.lblServer.AutoSize = true;
			this.lblServer.Location = new System.Drawing.Point(6, 30);
			this.lblServer.Name = LookupText(9124);
			this.lblServer.Size = new System.Drawing.Size(81, 13);
			this.lblServer.TabIndex = 8;
			this.lblServer.Text = LookupText(9158);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuHelp});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = LookupText(9190);
			this.menuStrip.Size = new System.Drawing.Size(595, 24);
			this.menuStrip.TabIndex = 14;
			this.menuStrip.Text = LookupText(9190);
			// 
			// mnuHelp
			// 
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuEula,
			this.mnuAbout});
			this.mnuHelp.Image = Resources.r7wTbKAG9X;
			this.mnuHelp.Name = LookupText(9214);
			this.mnuHelp.Size = new System.Drawing.Size(68, 20);
			this.mnuHelp.Text = LookupText(7738);
			// 
			// mnuEula
			// 
			this.mnuEula.Name = LookupText(9260);
			this.mnuEula.Size = new System.Drawing.Size(177, 22);
			this.mnuEula.Text = LookupText(9306);
			this.mnuEula.Click += new System.EventHandler(this.EULAForm_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = LookupText(9318);
			this.mnuAbout.Size = new System.Drawing.Size(177, 22);
			this.mnuAbout.Text = LookupText(9368);
			this.mnuAbout.Click += new System.EventHandler(this.AboutForm_Click);
			// 
			// grpServer
			// 
			this.grpServer.Controls.Add(this.btnTestConnection);
			this.grpServer.Controls.Add(this.lblServer);
			this.grpServer.Controls.Add(this.lblUserName);
			this.grpServer.Controls.Add(this.txtPassword);
			this.grpServer.Controls.Add(this.lblPassword);
			this.grpServer.Controls.Add(this.txtUserName);
			this.grpServer.Controls.Add(this.txtServer);
			this.grpServer.Controls.Add(this.btnBrowse);
			this.grpServer.Location = new System.Drawing.Point(6, 6);
			this.grpServer.Name = LookupText(9406);
			this.grpServer.Size = new System.Drawing.Size(551, 142);
			this.grpServer.TabIndex = 15;
			this.grpServer.TabStop = false;
			this.grpServer.Text = LookupText(9452);
			// 
			// btnTestConnection
			// 
			this.btnTestConnection.Location = new System.Drawing.Point(238, 107);
			this.btnTestConnection.Name = LookupText(9498);
			this.btnTestConnection.Size = new System.Drawing.Size(122, 23);
			this.btnTestConnection.TabIndex = 16;
			this.btnTestConnection.Text = LookupText(9518);
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// grpDatabase
			// 
			this.grpDatabase.Controls.Add(this.ckbChangeIcon);
			this.grpDatabase.Controls.Add(this.lblAttachAllSent);
			this.grpDatabase.Controls.Add(this.ckbAttachAllSent);
			this.grpDatabase.Controls.Add(this.chkAttachOnly);
			this.grpDatabase.Controls.Add(this.chkIsDefault);
			this.grpDatabase.Controls.Add(this.lblDatabase);
			this.grpDatabase.Controls.Add(this.cboDatabase);
			this.grpDatabase.Location = new System.Drawing.Point(6, 8);
			this.grpDatabase.Name = LookupText(9534);
			this.grpDatabase.Size = new System.Drawing.Size(551, 138);
			this.grpDatabase.TabIndex = 16;
			this.grpDatabase.TabStop = false;
			this.grpDatabase.Text = LookupText(9572);
			// 
			// lblAttachAllSent
			// 
			this.lblAttachAllSent.Location = new System.Drawing.Point(26, 89);
			this.lblAttachAllSent.Name = LookupText(9622);
			this.lblAttachAllSent.Size = new System.Drawing.Size(489, 15);
			this.lblAttachAllSent.TabIndex = 5;
			this.lblAttachAllSent.Text = LookupText(9650);
			// 
			// ckbAttachAllSent
			// 
			this.ckbAttachAllSent.AutoSize = true;
			this.ckbAttachAllSent.Location = new System.Drawing.Point(9, 87);
			this.ckbAttachAllSent.Name = LookupText(9792);
			this.ckbAttachAllSent.Size = new System.Drawing.Size(15, 14);
			this.ckbAttachAllSent.TabIndex = 4;
			this.ckbAttachAllSent.UseVisualStyleBackColor = true;
			// 
			// chkAttachOnly
			// 
			this.chkAttachOnly.AutoSize = true;
			this.chkAttachOnly.Location = new System.Drawing.Point(9, 68);
			this.chkAttachOnly.Name = LookupText(9828);
			this.chkAttachOnly.Size = new System.Drawing.Size(121, 17);
			this.chkAttachOnly.TabIndex = 3;
			this.chkAttachOnly.Text = LookupText(9874);
			this.chkAttachOnly.UseVisualStyleBackColor = true;
			// 
			// chkIsDefault
			// 
			this.chkIsDefault.AutoSize = true;
			this.chkIsDefault.Location = new System.Drawing.Point(9, 48);
			this.chkIsDefault.Name = LookupText(9918);
			this.chkIsDefault.Size = new System.Drawing.Size(198, 17);
			this.chkIsDefault.TabIndex = 2;
			this.chkIsDefault.Text = LookupText(9952);
			this.chkIsDefault.UseVisualStyleBackColor = true;
			// 
			// lblDatabase
			// 
			this.lblDatabase.AutoSize = true;
			this.lblDatabase.Location = new System.Drawing.Point(6, 23);
			this.lblDatabase.Name = LookupText(10028);
			this.lblDatabase.Size = new System.Drawing.Size(69, 13);
			this.lblDatabase.TabIndex = 1;
			this.lblDatabase.Text = LookupText(10060);
			// 
			// cboDatabase
			// 
			this.cboDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabase.FormattingEnabled = true;
			this.cboDatabase.Location = new System.Drawing.Point(107, 20);
			this.cboDatabase.Name = LookupText(10090);
			this.cboDatabase.Size = new System.Drawing.Size(399, 21);
			this.cboDatabase.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(504, 471);
			this.btnCancel.Name = LookupText(10120);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = LookupText(10142);
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpGeneral);
			this.tabControl.Controls.Add(this.tpSettings);
			this.tabControl.Controls.Add(this.tpIgnoreList);
			this.tabControl.Controls.Add(this.tpSync);
			this.tabControl.Location = new System.Drawing.Point(12, 65);
			this.tabControl.Name = LookupText(10160);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(571, 400);
			this.tabControl.TabIndex = 18;
			// 
			// tpGeneral
			// 
			this.tpGeneral.BackColor = System.Drawing.SystemColors.Control;
			this.tpGeneral.Controls.Add(this.grpServer);
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = LookupText(10186);
			this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tpGeneral.Size = new System.Drawing.Size(563, 362);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = LookupText(10216);
			// 
			// tpSettings
			// 
			this.tpSettings.BackColor = System.Drawing.SystemColors.Control;
			this.tpSettings.Controls.Add(this.grpAccounts);
			this.tpSettings.Controls.Add(this.grpLinkHistory);
			this.tpSettings.Controls.Add(this.grpDatabase);
			this.tpSettings.Location = new System.Drawing.Point(4, 22);
			this.tpSettings.Name = LookupText(10244);
			this.tpSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tpSettings.Size = new System.Drawing.Size(563, 374);
			this.tpSettings.TabIndex = 1;
			this.tpSettings.Text = LookupText(10284);
			// 
			// grpAccounts
			// 
			this.grpAccounts.Controls.Add(this.cklbAccounts);
			this.grpAccounts.Controls.Add(this.lblAccounts);
			this.grpAccounts.Location = new System.Drawing.Point(6, 235);
			this.grpAccounts.Name = LookupText(10322);
			this.grpAccounts.Size = new System.Drawing.Size(551, 135);
			this.grpAccounts.TabIndex = 19;
			this.grpAccounts.TabStop = false;
			this.grpAccounts.Text = LookupText(10360);
			// 
			// cklbAccounts
			// 
			this.cklbAccounts.CheckOnClick = true;
			this.cklbAccounts.FormattingEnabled = true;
			this.cklbAccounts.Location = new System.Drawing.Point(8, 41);
			this.cklbAccounts.Name = LookupText(10398);
			this.cklbAccounts.Size = new System.Drawing.Size(537, 94);
			this.cklbAccounts.TabIndex = 7;
			// 
			// lblAccounts
			// 
			this.lblAccounts.AutoSize = true;
			this.lblAccounts.Location = new System.Drawing.Point(6, 21);
			this.lblAccounts.Name = LookupText(10426);
			this.lblAccounts.Size = new System.Drawing.Size(301, 13);
			this.lblAccounts.TabIndex = 6;
			this.lblAccounts.Text = LookupText(10468);
			// 
			// grpLinkHistory
			// 
			this.grpLinkHistory.Controls.Add(this.ckbLinkHistoryToOpp);
			this.grpLinkHistory.Controls.Add(this.ckbLinkHistoryToCompany);
			this.grpLinkHistory.Location = new System.Drawing.Point(6, 152);
			this.grpLinkHistory.Name = LookupText(10598);
			this.grpLinkHistory.Size = new System.Drawing.Size(551, 77);
			this.grpLinkHistory.TabIndex = 18;
			this.grpLinkHistory.TabStop = false;
			this.grpLinkHistory.Text = LookupText(10634);
			// 
			// ckbLinkHistoryToOpp
			// 
			this.ckbLinkHistoryToOpp.AutoSize = true;
			this.ckbLinkHistoryToOpp.Location = new System.Drawing.Point(8, 42);
			this.ckbLinkHistoryToOpp.Name = LookupText(10668);
			this.ckbLinkHistoryToOpp.Size = new System.Drawing.Size(411, 17);
			this.ckbLinkHistoryToOpp.TabIndex = 1;
			this.ckbLinkHistoryToOpp.Text = LookupText(10710);
			this.ckbLinkHistoryToOpp.UseVisualStyleBackColor = true;
			// 
			// ckbLinkHistoryToCompany
			// 
			this.ckbLinkHistoryToCompany.AutoSize = true;
			this.ckbLinkHistoryToCompany.Location = new System.Drawing.Point(8, 19);
			this.ckbLinkHistoryToCompany.Name = LookupText(10878);
			this.ckbLinkHistoryToCompany.Size = new System.Drawing.Size(368, 17);
			this.ckbLinkHistoryToCompany.TabIndex = 0;
			this.ckbLinkHistoryToCompany.Text = LookupText(10928);
			this.ckbLinkHistoryToCompany.UseVisualStyleBackColor = true;
			// 
			// tpIgnoreList
			// 
			this.tpIgnoreList.Controls.Add(this.grpIgnoreList);
			this.tpIgnoreList.Location = new System.Drawing.Point(4, 22);
			this.tpIgnoreList.Name = LookupText(11074);
			this.tpIgnoreList.Padding = new System.Windows.Forms.Padding(3);
			this.tpIgnoreList.Size = new System.Drawing.Size(563, 362);
			this.tpIgnoreList.TabIndex = 3;
			this.tpIgnoreList.Text = LookupText(11114);
			this.tpIgnoreList.UseVisualStyleBackColor = true;
			// 
			// grpIgnoreList
			// 
			this.grpIgnoreList.Controls.Add(this.lblIgnoreList);
			this.grpIgnoreList.Controls.Add(this.btnRemove);
			this.grpIgnoreList.Controls.Add(this.btnAdd);
			this.grpIgnoreList.Controls.Add(this.lbIgnoreList);
			this.grpIgnoreList.Controls.Add(this.ckbAttachIncoming);
			this.grpIgnoreList.Location = new System.Drawing.Point(6, 6);
			this.grpIgnoreList.Name = LookupText(11152);
			this.grpIgnoreList.Size = new System.Drawing.Size(551, 216);
			this.grpIgnoreList.TabIndex = 17;
			this.grpIgnoreList.TabStop = false;
			this.grpIgnoreList.Text = LookupText(11174);
			// 
			// lblIgnoreList
			// 
			this.lblIgnoreList.AutoSize = true;
			this.lblIgnoreList.Location = new System.Drawing.Point(6, 56);
			this.lblIgnoreList.Name = LookupText(11238);
			this.lblIgnoreList.Size = new System.Drawing.Size(312, 13);
			this.lblIgnoreList.TabIndex = 6;
			this.lblIgnoreList.Text = LookupText(11260);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(512, 106);
			this.btnRemove.Name = LookupText(11394);
			this.btnRemove.Size = new System.Drawing.Size(33, 23);
			this.btnRemove.TabIndex = 5;
			this.btnRemove.Text = LookupText(11410);
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(512, 76);
			this.btnAdd.Name = LookupText(11416);
			this.btnAdd.Size = new System.Drawing.Size(33, 23);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = LookupText(11432);
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lbIgnoreList
			// 
			this.lbIgnoreList.FormattingEnabled = true;
			this.lbIgnoreList.Location = new System.Drawing.Point(6, 76);
			this.lbIgnoreList.Name = LookupText(11438);
			this.lbIgnoreList.Size = new System.Drawing.Size(500, 134);
			this.lbIgnoreList.TabIndex = 3;
			// 
			// ckbAttachIncoming
			// 
			this.ckbAttachIncoming.AutoSize = true;
			this.ckbAttachIncoming.Location = new System.Drawing.Point(9, 23);
			this.ckbAttachIncoming.Name = LookupText(11466);
			this.ckbAttachIncoming.Size = new System.Drawing.Size(198, 17);
			this.ckbAttachIncoming.TabIndex = 2;
			this.ckbAttachIncoming.Text = LookupText(11504);
			this.ckbAttachIncoming.UseVisualStyleBackColor = true;
			// 
			// tpSync
			// 
			this.tpSync.BackColor = System.Drawing.SystemColors.Control;
			this.tpSync.Controls.Add(this.grpSync);
			this.tpSync.Location = new System.Drawing.Point(4, 22);
			this.tpSync.Name = LookupText(11580);
			this.tpSync.Size = new System.Drawing.Size(563, 362);
			this.tpSync.TabIndex = 2;
			this.tpSync.Text = LookupText(11600);
			// 
			// grpSync
			// 
			this.grpSync.Controls.Add(this.chkSyncEnabled);
			this.grpSync.Location = new System.Drawing.Point(6, 3);
			this.grpSync.Name = LookupText(11616);
			this.grpSync.Size = new System.Drawing.Size(554, 46);
			this.grpSync.TabIndex = 17;
			this.grpSync.TabStop = false;
			this.grpSync.Text = LookupText(11652);
			// 
			// chkSyncEnabled
			// 
			this.chkSyncEnabled.AutoSize = true;
			this.chkSyncEnabled.Location = new System.Drawing.Point(6, 19);
			this.chkSyncEnabled.Name = LookupText(11686);
			this.chkSyncEnabled.Size = new System.Drawing.Size(197, 17);
			this.chkSyncEnabled.TabIndex = 2;
			this.chkSyncEnabled.Text = LookupText(11728);
			this.chkSyncEnabled.UseVisualStyleBackColor = true;
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(18, 38);
			this.lblInfo.Name = LookupText(11802);
			this.lblInfo.Size = new System.Drawing.Size(380, 13);
			this.lblInfo.TabIndex = 17;
			this.lblInfo.Text = LookupText(11820);
			// 
			// ckbChangeIcon
			// 
			this.ckbChangeIcon.AutoSize = true;
			this.ckbChangeIcon.Location = new System.Drawing.Point(9, 107);
			this.ckbChangeIcon.Name = LookupText(11990);
			this.ckbChangeIcon.Size = new System.Drawing.Size(316, 17);
			this.ckbChangeIcon.TabIndex = 6;
			this.ckbChangeIcon.Text = LookupText(12020);
			this.ckbChangeIcon.UseVisualStyleBackColor = true;
			// 
			// ConfigureDatabaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(595, 506);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.menuStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject(LookupText(140));
			this.MainMenuStrip = this.menuStrip;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = LookupText(12144);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = LookupText(12190);
			this.Load += new System.EventHandler(this.Configure_Load);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.grpServer.ResumeLayout(false);
			this.grpServer.PerformLayout();
			this.grpDatabase.ResumeLayout(false);
			this.grpDatabase.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpSettings.ResumeLayout(false);
			this.grpAccounts.ResumeLayout(false);
			this.grpAccounts.PerformLayout();
			this.grpLinkHistory.ResumeLayout(false);
			this.grpLinkHistory.PerformLayout();
			this.tpIgnoreList.ResumeLayout(false);
			this.grpIgnoreList.ResumeLayout(false);
			this.grpIgnoreList.PerformLayout();
			this.tpSync.ResumeLayout(false);
			this.grpSync.ResumeLayout(false);
			this.grpSync.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
