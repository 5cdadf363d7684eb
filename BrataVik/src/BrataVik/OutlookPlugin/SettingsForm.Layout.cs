/*
 * Builds the whole settings window in one pass. It creates each control and ribbon item into the
 * form's fields, then pauses initialization and layout on the containers. It then sets every
 * control's position, size, caption and tab order, binds click events to handler methods of this
 * form, and nests controls into groups, groups into tab pages, and pages into the tab control. At
 * the end it closes the initialization and layout pauses in the same nesting. Images and the icon
 * are read from the form's resource manager by key, and the three popup menus and the popup
 * container are handed the shared components container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Office.Tools.Ribbon;
using System.Management;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.XtraBars;
using BrataVik.Lang;
using BrataVik.DataStruct;

namespace BrataVik.OutlookPlugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void BuildLayout()
        {
            // The resource manager and the gallery group are locals, first given default values
            // and then assigned a few lines below. The gallery group stays reachable after the
            // method returns only because it is added to galleryBarSkins' gallery further down.
            System.ComponentModel.ComponentResourceManager resources = default;
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = default;
            // components must exist before the popup container and the three popup menus are
            // constructed, because each of them is passed this container in its constructor.
            components = new System.ComponentModel.Container();
            // The manager is keyed on the SettingsForm type, so every GetObject call below looks
            // up an entry in this form's resource file by a string key such as "$this.Icon". If an
            // entry is renamed on only one side, the lookup finds nothing and no image or icon is
            // loaded.
            resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            // All controls are constructed before any property is set. Later steps link items to
            // one another by reference, for example a ribbon button to its dropdown or a checkbox
            // to its group. A field used before its own constructor line here would still be null
            // at that point.
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            txtPassword = new System.Windows.Forms.TextBox();
            txtUserName = new System.Windows.Forms.TextBox();
            btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            txtDatabase = new System.Windows.Forms.TextBox();
            lblPassword = new DevExpress.XtraEditors.LabelControl();
            lblUserName = new DevExpress.XtraEditors.LabelControl();
            lblDatabase = new DevExpress.XtraEditors.LabelControl();
            btnTestConnection = new DevExpress.XtraEditors.SimpleButton();
            ckbAttachIncoming = new System.Windows.Forms.CheckBox();
            ckbChangeIcon = new System.Windows.Forms.CheckBox();
            lblAttachAllSent = new DevExpress.XtraEditors.LabelControl();
            ckbAttachAllSent = new System.Windows.Forms.CheckBox();
            chkMakeHistoryPrivate = new System.Windows.Forms.CheckBox();
            chkAttachToUsers = new System.Windows.Forms.CheckBox();
            lblAttachAs = new DevExpress.XtraEditors.LabelControl();
            cmbHistoryRecordType = new System.Windows.Forms.ComboBox();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            cklbAccounts = new System.Windows.Forms.CheckedListBox();
            lblAccounts = new DevExpress.XtraEditors.LabelControl();
            ckbPromptToCreateContact = new System.Windows.Forms.CheckBox();
            ckbLinkHistoryToOpp = new System.Windows.Forms.CheckBox();
            ckbLinkHistoryToCompany = new System.Windows.Forms.CheckBox();
            lblIgnoreHint = new DevExpress.XtraEditors.LabelControl();
            lblIgnoreList = new DevExpress.XtraEditors.LabelControl();
            btnSaveSettings = new DevExpress.XtraEditors.SimpleButton();
            btnClearLog = new DevExpress.XtraEditors.SimpleButton();
            lbIgnoreList = new System.Windows.Forms.ListBox();
            formAssistant = new DevExpress.XtraBars.FormAssistant();
            ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            barBtnHelp = new DevExpress.XtraBars.BarButtonItem();
            popupContainer = new DevExpress.XtraBars.PopupControlContainer(components);
            galleryControl = new DevExpress.XtraBars.Ribbon.GalleryControl();
            galleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            galleryBarSkins = new DevExpress.XtraBars.RibbonGalleryBarItem();
            barBtnEula = new DevExpress.XtraBars.BarButtonItem();
            popupMenuTools = new DevExpress.XtraBars.PopupMenu(components);
            barBtnShowEula = new DevExpress.XtraBars.BarButtonItem();
            barBtnViewLogs = new DevExpress.XtraBars.BarButtonItem();
            barBtnReset = new DevExpress.XtraBars.BarButtonItem();
            barBtnGroup = new DevExpress.XtraBars.BarButtonGroup();
            barBtnAdmin = new DevExpress.XtraBars.BarButtonItem();
            popupMenuHelp = new DevExpress.XtraBars.PopupMenu(components);
            barBtnDocs = new DevExpress.XtraBars.BarButtonItem();
            ribbonPageSettings = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonGroupVisual = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonGroupHelp = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonGroupAdmin = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            popupMenuAdmin = new DevExpress.XtraBars.PopupMenu(components);
            ribbonPageMain = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageAbout = new DevExpress.XtraBars.Ribbon.RibbonPage();
            barBtnAbout = new DevExpress.XtraBars.BarButtonItem();
            lblRestartNote = new DevExpress.XtraEditors.LabelControl();
            tabMain = new DevExpress.XtraTab.XtraTabControl();
            tabGeneral = new DevExpress.XtraTab.XtraTabPage();
            grpGeneral = new DevExpress.XtraEditors.GroupControl();
            tabAdvanced = new DevExpress.XtraTab.XtraTabPage();
            grpAccounts = new DevExpress.XtraEditors.GroupControl();
            grpHistory = new DevExpress.XtraEditors.GroupControl();
            grpHistoryAttachment = new DevExpress.XtraEditors.GroupControl();
            btnLoad = new DevExpress.XtraEditors.SimpleButton();
            lblSkinNote = new DevExpress.XtraEditors.LabelControl();
            cmbHistoryType = new System.Windows.Forms.ComboBox();
            tabExclusions = new DevExpress.XtraTab.XtraTabPage();
            lblNote = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)ribbonControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupContainer).BeginInit();
            // Each container that receives children is put into initialization and suspended
            // layout before its children are configured, so individual property changes don't each
            // trigger a relayout. Every BeginInit and SuspendLayout here has a matching EndInit
            // and ResumeLayout at the end of the method, and a new container needs both pairs
            // added.
            popupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)galleryControl).BeginInit();
            galleryControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)popupMenuTools).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenuHelp).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenuAdmin).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabMain).BeginInit();
            tabMain.SuspendLayout();
            tabGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpGeneral).BeginInit();
            grpGeneral.SuspendLayout();
            tabAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpAccounts).BeginInit();
            grpAccounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpHistory).BeginInit();
            grpHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpHistoryAttachment).BeginInit();
            grpHistoryAttachment.SuspendLayout();
            tabExclusions.SuspendLayout();
            // The form itself is suspended last and resumed last, so its own layout pass runs only
            // after all nested containers have been restored.
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Appearance.BackColor = System.Drawing.Color.White;
            // DevExpress appearance values take effect only when their matching Use flag is set.
            // Without UseBackColor, the white BackColor above would be ignored and the skin color
            // drawn instead.
            btnOk.Appearance.Options.UseBackColor = true;
            // btnOk and btnClose share Y 687 and height 23, ending at 710 inside the 722-high
            // client area. btnOk spans X 379 to 508, exactly where btnClose begins, so widening
            // btnOk or moving it right makes the two buttons overlap.
            btnOk.Location = new System.Drawing.Point(379, 687);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(129, 23);
            // TabIndex orders focus only among controls with the same parent. Among the form's
            // direct children, btnOk (13) comes before btnClose (17).
            btnOk.TabIndex = 13;
            btnOk.Text = "btnOk";
            btnOk.Click += new EventHandler(OnOkClicked);
            // 
            // txtPassword
            // 
            txtPassword.Location = new System.Drawing.Point(133, 83);
            txtPassword.Name = "txtPassword";
            // PasswordChar affects only what is drawn. The Text property still returns the typed
            // value in full.
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(369, 20);
            // Inside grpGeneral the focus order is txtDatabase (0), btnBrowse (1), txtUserName
            // (2), txtPassword (3), following the rows at Y 31, 57 and 83. The labels take indexes
            // 6 to 8 and btnTestConnection takes 16, so focus moves to those only after the
            // password box.
            txtPassword.TabIndex = 3;
            // 
            // txtUserName
            // 
            txtUserName.Location = new System.Drawing.Point(133, 57);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new System.Drawing.Size(369, 20);
            txtUserName.TabIndex = 2;
            // 
            // btnBrowse
            // 
            btnBrowse.Location = new System.Drawing.Point(509, 29);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(35, 23);
            btnBrowse.TabIndex = 1;
            btnBrowse.Text = "btnOk";
            btnBrowse.Click += new EventHandler(OnBrowseFileClicked);
            // 
            // txtDatabase
            // 
            txtDatabase.Location = new System.Drawing.Point(133, 31);
            txtDatabase.Name = "txtDatabase";
            txtDatabase.Size = new System.Drawing.Size(369, 20);
            txtDatabase.TabIndex = 0;
            // 
            // lblPassword
            // 
            lblPassword.Location = new System.Drawing.Point(5, 86);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(49, 13);
            lblPassword.TabIndex = 6;
            lblPassword.Text = "lblPassword";
            // 
            // lblUserName
            // 
            lblUserName.Location = new System.Drawing.Point(5, 60);
            lblUserName.Name = "lblUserName";
            lblUserName.Size = new System.Drawing.Size(51, 13);
            lblUserName.TabIndex = 7;
            lblUserName.Text = "Web login";
            // 
            // lblDatabase
            // 
            lblDatabase.Location = new System.Drawing.Point(5, 34);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new System.Drawing.Size(74, 13);
            lblDatabase.TabIndex = 8;
            lblDatabase.Text = "lblDatabase";
            // 
            // btnTestConnection
            // 
            btnTestConnection.Location = new System.Drawing.Point(237, 111);
            btnTestConnection.Name = "btnTestConnection";
            btnTestConnection.Size = new System.Drawing.Size(122, 23);
            btnTestConnection.TabIndex = 16;
            btnTestConnection.Text = "btnTestConnection";
            btnTestConnection.Click += new EventHandler(OnConnectClicked);
            // 
            // ckbAttachIncoming
            // 
            ckbAttachIncoming.AutoSize = true;
            // The checkboxes in grpHistoryAttachment are stacked by hand about 20 px apart (Y 78,
            // 98, 119, 139, 160). The lowest ends at 177, inside the group's 186 px height, so a
            // new row needs the group enlarged and the groups below it moved.
            ckbAttachIncoming.Location = new System.Drawing.Point(8, 160);
            ckbAttachIncoming.Name = "ckbAttachIncoming";
            ckbAttachIncoming.Size = new System.Drawing.Size(198, 17);
            ckbAttachIncoming.TabIndex = 7;
            ckbAttachIncoming.Text = "Attach incoming emails to an opportunity";
            ckbAttachIncoming.UseVisualStyleBackColor = true;
            // 
            // ckbChangeIcon
            // 
            ckbChangeIcon.AutoSize = true;
            ckbChangeIcon.Location = new System.Drawing.Point(8, 139);
            ckbChangeIcon.Name = "ckbChangeIcon";
            ckbChangeIcon.Size = new System.Drawing.Size(316, 17);
            ckbChangeIcon.TabIndex = 6;
            ckbChangeIcon.Text = "Groupware icon overlay on Editor window and auto-add company relationship.";
            ckbChangeIcon.UseVisualStyleBackColor = true;
            // 
            // lblAttachAllSent
            // 
            lblAttachAllSent.Location = new System.Drawing.Point(27, 119);
            lblAttachAllSent.Name = "lblAttachAllSent";
            lblAttachAllSent.Size = new System.Drawing.Size(322, 13);
            lblAttachAllSent.TabIndex = 5;
            lblAttachAllSent.Text = "Password";
            lblAttachAllSent.Click += new EventHandler(OnAttachAllSentLabelClicked);
            // 
            // ckbAttachAllSent
            // 
            ckbAttachAllSent.AutoSize = true;
            ckbAttachAllSent.Location = new System.Drawing.Point(8, 119);
            ckbAttachAllSent.Name = "ckbAttachAllSent";
            // The checkbox is sized to the box alone (15x14) and has no Text. Its caption comes
            // from lblAttachAllSent placed next to it.
            ckbAttachAllSent.Size = new System.Drawing.Size(15, 14);
            ckbAttachAllSent.TabIndex = 4;
            ckbAttachAllSent.UseVisualStyleBackColor = true;
            // Click fires only for user clicks and keyboard toggles. Setting Checked from code
            // raises CheckedChanged but not Click, so loading a saved value into this box does not
            // run OnAttachAllSentChanged.
            ckbAttachAllSent.Click += new EventHandler(OnAttachAllSentChanged);
            // 
            // chkMakeHistoryPrivate
            // 
            chkMakeHistoryPrivate.AutoSize = true;
            chkMakeHistoryPrivate.Location = new System.Drawing.Point(8, 98);
            chkMakeHistoryPrivate.Name = "chkMakeHistoryPrivate";
            chkMakeHistoryPrivate.Size = new System.Drawing.Size(121, 17);
            chkMakeHistoryPrivate.TabIndex = 3;
            chkMakeHistoryPrivate.Text = "chkMakeHistoryPrivate";
            chkMakeHistoryPrivate.UseVisualStyleBackColor = true;
            // 
            // chkAttachToUsers
            // 
            chkAttachToUsers.AutoSize = true;
            chkAttachToUsers.Location = new System.Drawing.Point(8, 78);
            chkAttachToUsers.Name = "chkAttachToUsers";
            chkAttachToUsers.Size = new System.Drawing.Size(198, 17);
            chkAttachToUsers.TabIndex = 2;
            chkAttachToUsers.Text = "Create tasks in background";
            chkAttachToUsers.UseVisualStyleBackColor = true;
            // 
            // lblAttachAs
            // 
            lblAttachAs.Location = new System.Drawing.Point(7, 29);
            lblAttachAs.Name = "lblAttachAs";
            lblAttachAs.Size = new System.Drawing.Size(48, 13);
            lblAttachAs.TabIndex = 1;
            lblAttachAs.Text = "Account";
            // 
            // cmbHistoryRecordType
            // 
            cmbHistoryRecordType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbHistoryRecordType.FormattingEnabled = true;
            // Both combo boxes in grpHistoryAttachment start at X 108, to the right of the labels
            // at X 7.
            cmbHistoryRecordType.Location = new System.Drawing.Point(108, 26);
            cmbHistoryRecordType.Name = "cmbHistoryRecordType";
            cmbHistoryRecordType.Size = new System.Drawing.Size(439, 21);
            cmbHistoryRecordType.TabIndex = 0;
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(508, 687);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 17;
            btnClose.Text = "btnClose";
            btnClose.Click += new EventHandler(OnCancelClicked);
            // 
            // cklbAccounts
            // 
            cklbAccounts.CheckOnClick = true;
            cklbAccounts.FormattingEnabled = true;
            cklbAccounts.Location = new System.Drawing.Point(10, 46);
            cklbAccounts.Name = "cklbAccounts";
            cklbAccounts.Size = new System.Drawing.Size(537, 109);
            cklbAccounts.TabIndex = 7;
            // 
            // lblAccounts
            // 
            lblAccounts.AllowHtmlString = true;
            lblAccounts.Location = new System.Drawing.Point(11, 26);
            lblAccounts.Name = "lblAccounts";
            lblAccounts.Size = new System.Drawing.Size(300, 13);
            lblAccounts.TabIndex = 6;
            lblAccounts.Text = "The following accounts will be selected for data synchronization.";
            // 
            // ckbPromptToCreateContact
            // 
            ckbPromptToCreateContact.AutoSize = true;
            ckbPromptToCreateContact.Location = new System.Drawing.Point(5, 74);
            ckbPromptToCreateContact.Name = "ckbPromptToCreateContact";
            ckbPromptToCreateContact.Size = new System.Drawing.Size(367, 17);
            ckbPromptToCreateContact.TabIndex = 1;
            ckbPromptToCreateContact.Text = "Prompt the user with a selection window when creating a new contact.";
            ckbPromptToCreateContact.UseVisualStyleBackColor = true;
            // 
            // ckbLinkHistoryToOpp
            // 
            ckbLinkHistoryToOpp.AutoSize = true;
            ckbLinkHistoryToOpp.Location = new System.Drawing.Point(5, 51);
            ckbLinkHistoryToOpp.Name = "ckbLinkHistoryToOpp";
            ckbLinkHistoryToOpp.Size = new System.Drawing.Size(411, 17);
            ckbLinkHistoryToOpp.TabIndex = 1;
            ckbLinkHistoryToOpp.Text = "Link Outlook Email/Tasks/Appointments as history to nearest opportunity";
            ckbLinkHistoryToOpp.UseVisualStyleBackColor = true;
            // 
            // ckbLinkHistoryToCompany
            // 
            ckbLinkHistoryToCompany.AutoSize = true;
            ckbLinkHistoryToCompany.Location = new System.Drawing.Point(5, 28);
            ckbLinkHistoryToCompany.Name = "ckbLinkHistoryToCompany";
            ckbLinkHistoryToCompany.Size = new System.Drawing.Size(368, 17);
            ckbLinkHistoryToCompany.TabIndex = 0;
            ckbLinkHistoryToCompany.Text = "Link Outlook Email/Tasks/Appointments as history to nearest company";
            ckbLinkHistoryToCompany.UseVisualStyleBackColor = true;
            // 
            // lblIgnoreHint
            // 
            lblIgnoreHint.AllowHtmlString = true;
            lblIgnoreHint.Location = new System.Drawing.Point(3, 25);
            lblIgnoreHint.Name = "lblIgnoreHint";
            lblIgnoreHint.Size = new System.Drawing.Size(252, 13);
            lblIgnoreHint.TabIndex = 11;
            lblIgnoreHint.Text = "lblIgnoreHint";
            // 
            // lblIgnoreList
            // 
            lblIgnoreList.AllowHtmlString = true;
            lblIgnoreList.Location = new System.Drawing.Point(3, 6);
            lblIgnoreList.Name = "lblIgnoreList";
            lblIgnoreList.Size = new System.Drawing.Size(482, 13);
            lblIgnoreList.TabIndex = 10;
            lblIgnoreList.Text = "Define the activities that are linked to Outlook Tasks/Appointments/Emails ";
            // 
            // btnSaveSettings
            // 
            btnSaveSettings.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnSaveSettings.ImageOptions.Image");
            btnSaveSettings.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            // btnClearLog's top at Y 49 lines up with lbIgnoreList's top. This button sits one
            // button height plus 6 px lower (49 + 28 + 6 = 83).
            btnSaveSettings.Location = new System.Drawing.Point(528, 83);
            btnSaveSettings.Name = "btnSaveSettings";
            btnSaveSettings.Size = new System.Drawing.Size(34, 28);
            btnSaveSettings.TabIndex = 9;
            // This button's Click is bound to RemoveSelectedIgnoreItem, and btnClearLog's just
            // below is bound to PromptAddIgnoreItem. Which action a button performs follows from
            // these bindings and not from the button names.
            btnSaveSettings.Click += new EventHandler(RemoveSelectedIgnoreItem);
            // 
            // btnClearLog
            // 
            btnClearLog.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnClearLog.ImageOptions.Image");
            btnClearLog.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnClearLog.Location = new System.Drawing.Point(528, 49);
            btnClearLog.Name = "btnClearLog";
            btnClearLog.Size = new System.Drawing.Size(34, 28);
            btnClearLog.TabIndex = 8;
            btnClearLog.Click += new EventHandler(PromptAddIgnoreItem);
            // 
            // lbIgnoreList
            // 
            lbIgnoreList.FormattingEnabled = true;
            lbIgnoreList.Location = new System.Drawing.Point(3, 49);
            lbIgnoreList.Name = "lbIgnoreList";
            // The list spans X 3 to 522 and Y 49 to 443. The image buttons start 6 px to its right
            // at X 528, and lblNote starts 6 px below it at Y 449.
            lbIgnoreList.Size = new System.Drawing.Size(519, 394);
            lbIgnoreList.TabIndex = 7;
            // 
            // ribbonControl
            // 
            ribbonControl.ExpandCollapseItem.Id = 0;
            // A bar item must be in this collection before it can be linked into a ribbon group or
            // popup menu. The two built-in items come first, followed by the form's buttons and
            // the skin gallery.
            ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl.ExpandCollapseItem, ribbonControl.SearchEditItem, barBtnHelp, galleryBarSkins, barBtnEula, barBtnShowEula, barBtnReset, barBtnViewLogs, barBtnGroup, barBtnAdmin, barBtnDocs });
            ribbonControl.Location = new System.Drawing.Point(0, 0);
            // MaxItemId is the next Id the ribbon hands out, so it must stay above every Id
            // assigned here. The highest is barBtnDocs at 14. A new item should take 15 and raise
            // this value.
            ribbonControl.MaxItemId = 15;
            ribbonControl.Name = "ribbonControl";
            // Only ribbonPageSettings is added to the ribbon. With page headers hidden below, its
            // groups appear as a single toolbar strip with no page tab above them.
            ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { ribbonPageSettings });
            // These flags remove the application button, display options, expand and collapse,
            // full screen, more commands and toolbar customization. What remains is a fixed strip
            // of group buttons inside the 132 px ribbon height.
            ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.ShowFullScreenButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.ShowMoreCommandsButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            ribbonControl.ShowQatLocationSelector = false;
            ribbonControl.ShowToolbarCustomizeItem = false;
            ribbonControl.Size = new System.Drawing.Size(598, 132);
            ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // barBtnHelp
            // 
            barBtnHelp.ActAsDropDown = true;
            barBtnHelp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            barBtnHelp.Caption = "barBtnHelp";
            barBtnHelp.DropDownControl = popupContainer;
            barBtnHelp.Id = 4;
            barBtnHelp.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("barBtnHelp.ImageOptions.Image");
            barBtnHelp.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("barBtnHelp.ImageOptions.LargeImage");
            barBtnHelp.Name = "barBtnHelp";
            barBtnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnNoOpItemClicked);
            // 
            // popupContainer
            // 
            popupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            popupContainer.Controls.Add(galleryControl);
            popupContainer.Location = new System.Drawing.Point(508, 43);
            popupContainer.Name = "popupContainer";
            popupContainer.Ribbon = ribbonControl;
            popupContainer.Size = new System.Drawing.Size(152, 74);
            popupContainer.TabIndex = 16;
            popupContainer.Visible = false;
            // 
            // galleryControl
            // 
            galleryControl.Controls.Add(galleryClient);
            galleryControl.Location = new System.Drawing.Point(13, 5);
            galleryControl.Name = "galleryControl";
            galleryControl.Size = new System.Drawing.Size(73, 52);
            galleryControl.TabIndex = 20;
            galleryControl.Text = "galleryControl";
            // 
            // galleryClient
            // 
            galleryClient.GalleryControl = galleryControl;
            galleryClient.Location = new System.Drawing.Point(2, 2);
            galleryClient.Size = new System.Drawing.Size(52, 48);
            // 
            // galleryBarSkins
            // 
            galleryBarSkins.Caption = "galleryBarSkins";
            galleryItemGroup1.Caption = "galleryItemGroup1";
            galleryBarSkins.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] { galleryItemGroup1 });
            galleryBarSkins.Id = 5;
            galleryBarSkins.Name = "galleryBarSkins";
            // 
            // barBtnEula
            // 
            barBtnEula.ActAsDropDown = true;
            barBtnEula.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            barBtnEula.Caption = "barBtnEula";
            barBtnEula.DropDownControl = popupMenuTools;
            barBtnEula.Id = 8;
            barBtnEula.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("barBtnEula.ImageOptions.Image");
            barBtnEula.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("barBtnEula.ImageOptions.LargeImage");
            barBtnEula.Name = "barBtnEula";
            // 
            // popupMenuTools
            // 
            popupMenuTools.ItemLinks.Add(barBtnShowEula);
            popupMenuTools.ItemLinks.Add(barBtnViewLogs);
            popupMenuTools.ItemLinks.Add(barBtnReset);
            popupMenuTools.Name = "popupMenuTools";
            popupMenuTools.Ribbon = ribbonControl;
            // 
            // barBtnShowEula
            // 
            barBtnShowEula.Caption = " ";
            barBtnShowEula.Id = 9;
            barBtnShowEula.Name = "barBtnShowEula";
            barBtnShowEula.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnEulaItemClicked);
            // 
            // barBtnViewLogs
            // 
            barBtnViewLogs.Caption = "Log Email";
            barBtnViewLogs.Id = 11;
            barBtnViewLogs.Name = "barBtnViewLogs";
            barBtnViewLogs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OpenAppDataFolder);
            // 
            // barBtnReset
            // 
            barBtnReset.Caption = "barBtnReset";
            barBtnReset.Id = 10;
            barBtnReset.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("barBtnReset.ImageOptions.Image");
            barBtnReset.Name = "barBtnReset";
            barBtnReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnAboutItemClicked);
            // 
            // barBtnGroup
            // 
            barBtnGroup.Caption = "Salesforce CRM";
            barBtnGroup.Id = 12;
            barBtnGroup.Name = "barBtnGroup";
            // 
            // barBtnAdmin
            // 
            barBtnAdmin.ActAsDropDown = true;
            barBtnAdmin.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            barBtnAdmin.Caption = " ";
            barBtnAdmin.DropDownControl = popupMenuHelp;
            barBtnAdmin.Id = 13;
            barBtnAdmin.ImageOptions.Image = global::BrataVik.OutlookAddin.Properties.Resources.AdminSmall;
            barBtnAdmin.ImageOptions.LargeImage = global::BrataVik.OutlookAddin.Properties.Resources.AdminLarge;
            barBtnAdmin.Name = "barBtnAdmin";
            // 
            // popupMenuHelp
            // 
            popupMenuHelp.ItemLinks.Add(barBtnDocs);
            popupMenuHelp.Name = "popupMenuHelp";
            popupMenuHelp.Ribbon = ribbonControl;
            // 
            // barBtnDocs
            // 
            barBtnDocs.Caption = "Auto-create contact";
            barBtnDocs.Id = 14;
            barBtnDocs.ImageOptions.Image = global::BrataVik.OutlookAddin.Properties.Resources.DocsSmall;
            barBtnDocs.ImageOptions.LargeImage = global::BrataVik.OutlookAddin.Properties.Resources.DocsLarge;
            barBtnDocs.Name = "barBtnDocs";
            // The only entry in popupMenuHelp runs LaunchExternalTool when clicked.
            barBtnDocs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(LaunchExternalTool);
            // 
            // ribbonPageSettings
            // 
            ribbonPageSettings.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonGroupVisual, ribbonGroupHelp, ribbonGroupAdmin });
            ribbonPageSettings.Name = "ribbonPageSettings";
            ribbonPageSettings.Text = "ribbonPageSettings";
            // 
            // ribbonGroupVisual
            // 
            ribbonGroupVisual.ItemLinks.Add(barBtnHelp);
            ribbonGroupVisual.Name = "ribbonGroupVisual";
            ribbonGroupVisual.Text = "Install Logo";
            // 
            // ribbonGroupHelp
            // 
            ribbonGroupHelp.ItemLinks.Add(barBtnEula);
            ribbonGroupHelp.Name = "ribbonGroupHelp";
            ribbonGroupHelp.Text = "Configuration";
            // 
            // ribbonGroupAdmin
            // 
            ribbonGroupAdmin.ItemLinks.Add(barBtnAdmin);
            ribbonGroupAdmin.Name = "ribbonGroupAdmin";
            ribbonGroupAdmin.Text = "Import";
            // 
            // popupMenuAdmin
            // 
            popupMenuAdmin.Name = "popupMenuAdmin";
            popupMenuAdmin.Ribbon = ribbonControl;
            // 
            // ribbonPageMain
            // 
            ribbonPageMain.Name = "ribbonPageMain";
            ribbonPageMain.Text = "ribbonPageMain";
            // 
            // ribbonPageAbout
            // 
            ribbonPageAbout.Name = "ribbonPageAbout";
            ribbonPageAbout.Text = "ribbonPageAbout";
            // 
            // barBtnAbout
            // 
            barBtnAbout.Caption = "barBtnAbout";
            barBtnAbout.Id = 6;
            barBtnAbout.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("barBtnAbout.ImageOptions.LargeImage");
            barBtnAbout.Name = "barBtnAbout";
            // 
            // lblRestartNote
            // 
            lblRestartNote.AllowHtmlString = true;
            // Vertical auto-size keeps the 568 px width and grows the height to fit wrapped text.
            // tabMain starts at Y 178, leaving 31 px below this label's Y 147 before the two
            // overlap.
            lblRestartNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblRestartNote.Location = new System.Drawing.Point(12, 147);
            lblRestartNote.Name = "lblRestartNote";
            lblRestartNote.Size = new System.Drawing.Size(568, 13);
            lblRestartNote.TabIndex = 20;
            lblRestartNote.Text = "Groupware import features";
            // 
            // tabMain
            // 
            tabMain.Location = new System.Drawing.Point(12, 178);
            tabMain.Name = "tabMain";
            // The form opens on tabGeneral. Page order in the header follows the AddRange:
            // tabGeneral, tabAdvanced, tabExclusions.
            tabMain.SelectedTabPage = tabGeneral;
            tabMain.Size = new System.Drawing.Size(569, 503);
            tabMain.TabIndex = 16;
            tabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabGeneral, tabAdvanced, tabExclusions });
            // 
            // tabGeneral
            // 
            tabGeneral.Controls.Add(grpGeneral);
            tabGeneral.Name = "tabGeneral";
            // Each page is 567 by 478, which is the tab control's client area. The remaining 25 px
            // of the control's 503 px height hold the tab headers.
            tabGeneral.Size = new System.Drawing.Size(567, 478);
            tabGeneral.Text = "tabGeneral";
            // 
            // grpGeneral
            // 
            grpGeneral.Controls.Add(btnTestConnection);
            grpGeneral.Controls.Add(lblDatabase);
            grpGeneral.Controls.Add(btnBrowse);
            grpGeneral.Controls.Add(lblUserName);
            grpGeneral.Controls.Add(txtDatabase);
            grpGeneral.Controls.Add(txtPassword);
            grpGeneral.Controls.Add(txtUserName);
            grpGeneral.Controls.Add(lblPassword);
            grpGeneral.Location = new System.Drawing.Point(3, 3);
            grpGeneral.Name = "grpGeneral";
            grpGeneral.Size = new System.Drawing.Size(548, 156);
            grpGeneral.TabIndex = 0;
            grpGeneral.Text = "grpGeneral";
            // 
            // tabAdvanced
            // 
            tabAdvanced.Controls.Add(grpAccounts);
            tabAdvanced.Controls.Add(grpHistory);
            tabAdvanced.Controls.Add(grpHistoryAttachment);
            tabAdvanced.Name = "tabAdvanced";
            tabAdvanced.Size = new System.Drawing.Size(567, 478);
            tabAdvanced.Text = "tabAdvanced";
            // 
            // grpAccounts
            // 
            grpAccounts.Controls.Add(cklbAccounts);
            grpAccounts.Controls.Add(lblAccounts);
            // grpHistoryAttachment (Y 5, height 186), grpHistory (Y 197, height 100) and grpAccounts (Y 303,
            // height 172) are stacked by absolute position. For example, grpAccounts starts at
            // 5+186+6+100+6 = 303. Resizing one group means moving the groups below it by hand.
            grpAccounts.Location = new System.Drawing.Point(3, 303);
            grpAccounts.Name = "grpAccounts";
            grpAccounts.Size = new System.Drawing.Size(550, 172);
            grpAccounts.TabIndex = 2;
            grpAccounts.Text = "grpAccounts";
            // 
            // grpHistory
            // 
            grpHistory.Controls.Add(ckbPromptToCreateContact);
            grpHistory.Controls.Add(ckbLinkHistoryToCompany);
            grpHistory.Controls.Add(ckbLinkHistoryToOpp);
            grpHistory.Location = new System.Drawing.Point(3, 197);
            grpHistory.Name = "grpHistory";
            grpHistory.Size = new System.Drawing.Size(550, 100);
            grpHistory.TabIndex = 1;
            grpHistory.Text = "grpHistory";
            // 
            // grpHistoryAttachment
            // 
            grpHistoryAttachment.Controls.Add(btnLoad);
            grpHistoryAttachment.Controls.Add(lblSkinNote);
            grpHistoryAttachment.Controls.Add(cmbHistoryType);
            grpHistoryAttachment.Controls.Add(ckbAttachAllSent);
            grpHistoryAttachment.Controls.Add(ckbAttachIncoming);
            grpHistoryAttachment.Controls.Add(lblAttachAs);
            grpHistoryAttachment.Controls.Add(ckbChangeIcon);
            grpHistoryAttachment.Controls.Add(cmbHistoryRecordType);
            grpHistoryAttachment.Controls.Add(lblAttachAllSent);
            grpHistoryAttachment.Controls.Add(chkAttachToUsers);
            grpHistoryAttachment.Controls.Add(chkMakeHistoryPrivate);
            grpHistoryAttachment.Location = new System.Drawing.Point(3, 5);
            grpHistoryAttachment.Name = "grpHistoryAttachment";
            grpHistoryAttachment.Size = new System.Drawing.Size(550, 186);
            grpHistoryAttachment.TabIndex = 0;
            grpHistoryAttachment.Text = "grpHistoryAttachment";
            // 
            // btnLoad
            // 
            btnLoad.Location = new System.Drawing.Point(469, 51);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new System.Drawing.Size(75, 23);
            btnLoad.TabIndex = 10;
            btnLoad.Text = "btnLoad";
            btnLoad.Click += new EventHandler(LoadHistoryTypes);
            // 
            // lblSkinNote
            // 
            lblSkinNote.Location = new System.Drawing.Point(7, 56);
            lblSkinNote.Name = "lblSkinNote";
            lblSkinNote.Size = new System.Drawing.Size(62, 13);
            lblSkinNote.TabIndex = 9;
            lblSkinNote.Text = "Salesforce CRM";
            // 
            // cmbHistoryType
            // 
            cmbHistoryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // cmbHistoryType starts disabled, so it can't be used until something enables it at
            // runtime.
            cmbHistoryType.Enabled = false;
            cmbHistoryType.FormattingEnabled = true;
            cmbHistoryType.Location = new System.Drawing.Point(108, 53);
            cmbHistoryType.Name = "cmbHistoryType";
            cmbHistoryType.Size = new System.Drawing.Size(355, 21);
            // Sorted orders items alphabetically as they are added, so an item's index does not
            // match the order it was added. WinForms also refuses to combine Sorted set to true
            // with a DataSource, so this combo has to be filled through Items.
            cmbHistoryType.Sorted = true;
            cmbHistoryType.TabIndex = 8;
            // 
            // tabExclusions
            // 
            tabExclusions.Controls.Add(lblNote);
            tabExclusions.Controls.Add(lblIgnoreHint);
            tabExclusions.Controls.Add(lblIgnoreList);
            tabExclusions.Controls.Add(lbIgnoreList);
            tabExclusions.Controls.Add(btnSaveSettings);
            tabExclusions.Controls.Add(btnClearLog);
            tabExclusions.Name = "tabExclusions";
            tabExclusions.Size = new System.Drawing.Size(567, 478);
            tabExclusions.Text = "Local Paths";
            // 
            // lblNote
            // 
            lblNote.AllowHtmlString = true;
            lblNote.Location = new System.Drawing.Point(3, 449);
            lblNote.Name = "lblNote";
            lblNote.Size = new System.Drawing.Size(465, 13);
            lblNote.TabIndex = 12;
            lblNote.Text = "Save record attachments in OneDrive with secured sharing (authentication)";
            // 
            // SettingsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(598, 722);
            // Controls added earlier sit higher in the z-order, so tabMain draws above
            // lblRestartNote, the hidden popupContainer and the buttons, and ribbonControl, added
            // last, is at the back.
            Controls.Add(tabMain);
            Controls.Add(lblRestartNote);
            Controls.Add(popupContainer);
            Controls.Add(btnClose);
            Controls.Add(btnOk);
            Controls.Add(ribbonControl);
            // A fixed single border with both maximize and minimize turned off keeps the window at
            // its 598 by 722 client size. The absolute positions above rely on that.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            // Assigning Ribbon lets this RibbonForm draw ribbonControl integrated with its title
            // bar.
            Ribbon = ribbonControl;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "SettingsForm";
            // ApplyLocalization runs on Load, after this method has built the controls and before
            // the form is first shown. Any caption it assigns therefore replaces the fixed strings
            // set above before the user sees them.
            Load += new EventHandler(ApplyLocalization);
            ((System.ComponentModel.ISupportInitialize)ribbonControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupContainer).EndInit();
            // ResumeLayout(false) lifts the suspension without an immediate layout pass.
            // Containers whose children auto-size get a PerformLayout call right after, so those
            // sizes are computed once everything is in place.
            popupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)galleryControl).EndInit();
            galleryControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)popupMenuTools).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenuHelp).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenuAdmin).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabMain).EndInit();
            tabMain.ResumeLayout(false);
            tabGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grpGeneral).EndInit();
            grpGeneral.ResumeLayout(false);
            // grpGeneral, grpAccounts, grpHistory, grpHistoryAttachment and tabExclusions each
            // hold auto-sized checkboxes or labels, so each gets an explicit layout pass here.
            grpGeneral.PerformLayout();
            tabAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grpAccounts).EndInit();
            grpAccounts.ResumeLayout(false);
            grpAccounts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grpHistory).EndInit();
            grpHistory.ResumeLayout(false);
            grpHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grpHistoryAttachment).EndInit();
            grpHistoryAttachment.ResumeLayout(false);
            grpHistoryAttachment.PerformLayout();
            tabExclusions.ResumeLayout(false);
            tabExclusions.PerformLayout();
            // The form resumes last, after all nested containers, and the final PerformLayout lays
            // out its direct children, including tabMain and the ribbon, in a single pass.
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
