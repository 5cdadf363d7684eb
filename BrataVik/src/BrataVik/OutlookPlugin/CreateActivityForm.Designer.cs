using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookPlugin
{
    // The layout of CreateActivityForm, which the sources lack: the controls CreateActivityForm.cs
    // declares, their captions set by its load handler, its handlers wired. The pickers are named
    // as the code reads them: dtpEndTime holds the start date, dtpStartDate the start time,
    // dtpEndDate the end date and dtpStartTime the end time; chkAttachEmail turns the alarm on.
    public partial class CreateActivityForm
    {
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateActivityForm));
            components = new System.ComponentModel.Container();
            formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            groupControl1 = new GroupControl();
            groupControl2 = new GroupControl();
            groupControl3 = new GroupControl();
            labelControl1 = new LabelControl();
            labelControl2 = new LabelControl();
            labelControl3 = new LabelControl();
            labelControl4 = new LabelControl();
            labelControl5 = new LabelControl();
            labelControl6 = new LabelControl();
            labelControl7 = new LabelControl();
            labelControl8 = new LabelControl();
            labelControl9 = new LabelControl();
            labelControl10 = new LabelControl();
            labelControl11 = new LabelControl();
            txtLinkedRecords = new TextBox();
            txtDetails = new TextBox();
            txtLocation = new TextBox();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            simpleButton3 = new SimpleButton();
            simpleButton4 = new SimpleButton();
            simpleButton5 = new SimpleButton();
            simpleButton6 = new SimpleButton();
            simpleButton7 = new SimpleButton();
            btnLinkMyContact = new SimpleButton();
            cboActivityType = new ComboBox();
            cboRegarding = new ComboBox();
            cboScheduleFor = new ComboBox();
            cboPriority = new ComboBox();
            dtpEndTime = new DateTimePicker();
            dtpStartDate = new DateTimePicker();
            dtpEndDate = new DateTimePicker();
            dtpStartTime = new DateTimePicker();
            chkTimeless = new CheckBox();
            chkPrivate = new CheckBox();
            chkAttachEmail = new CheckBox();
            numAlarmMinutes = new NumericUpDown();
            chkScheduleMeeting = new CheckBox();
            chkAttachMailItem = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)numAlarmMinutes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkAttachMailItem.Properties).BeginInit();
            tabControl1.SuspendLayout();
            SuspendLayout();
            // 
            // groupControl1: the linked records and the buttons that link them
            // 
            Place(groupControl1, "groupControl1", 6, 6, 556, 176);
            Place(labelControl1, "labelControl1", 8, 26, 200, 13);
            Place(txtLinkedRecords, "txtLinkedRecords", 8, 44, 398, 124);
            txtLinkedRecords.Multiline = true;
            txtLinkedRecords.ReadOnly = true;
            txtLinkedRecords.ScrollBars = ScrollBars.Vertical;
            Place(simpleButton3, "simpleButton3", 414, 24, 134, 23);
            simpleButton3.Click += new EventHandler(btnLinkContacts_Click);
            Place(simpleButton6, "simpleButton6", 414, 48, 134, 23);
            simpleButton6.Click += new EventHandler(btnLinkCompanies_Click);
            Place(simpleButton5, "simpleButton5", 414, 72, 134, 23);
            simpleButton5.Click += new EventHandler(btnLinkGroups_Click);
            Place(simpleButton4, "simpleButton4", 414, 96, 134, 23);
            simpleButton4.Click += new EventHandler(btnLinkOpportunities_Click);
            Place(btnLinkMyContact, "btnLinkMyContact", 414, 120, 134, 23);
            btnLinkMyContact.Click += new EventHandler(btnLinkMyContact_Click);
            Place(simpleButton7, "simpleButton7", 414, 144, 134, 23);
            simpleButton7.Click += new EventHandler(btnNewContact_Click);
            groupControl1.Controls.AddRange(new Control[] { labelControl1, txtLinkedRecords, simpleButton3, simpleButton6, simpleButton5, simpleButton4, btnLinkMyContact, simpleButton7 });
            // 
            // groupControl2: type, regarding, scheduled for, priority, location
            // 
            Place(groupControl2, "groupControl2", 6, 188, 556, 126);
            Place(labelControl4, "labelControl4", 8, 29, 90, 13);
            Place(cboActivityType, "cboActivityType", 104, 26, 170, 21);
            cboActivityType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboActivityType.SelectedIndexChanged += new EventHandler(cboActivityType_SelectedIndexChanged);
            Place(labelControl2, "labelControl2", 284, 29, 90, 13);
            Place(cboScheduleFor, "cboScheduleFor", 378, 26, 170, 21);
            Place(labelControl5, "labelControl5", 8, 56, 90, 13);
            Place(cboRegarding, "cboRegarding", 104, 53, 444, 21);
            Place(labelControl3, "labelControl3", 8, 83, 90, 13);
            Place(cboPriority, "cboPriority", 104, 80, 170, 21);
            cboPriority.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(labelControl11, "labelControl11", 284, 83, 90, 13);
            Place(txtLocation, "txtLocation", 378, 80, 170, 20);
            groupControl2.Controls.AddRange(new Control[] { labelControl4, cboActivityType, labelControl2, cboScheduleFor, labelControl5, cboRegarding, labelControl3, cboPriority, labelControl11, txtLocation });
            // 
            // groupControl3: start and end, timeless, private, alarm
            // 
            Place(groupControl3, "groupControl3", 6, 320, 556, 98);
            Place(labelControl9, "labelControl9", 8, 29, 90, 13);
            Place(dtpEndTime, "dtpEndTime", 104, 26, 110, 20);
            dtpEndTime.Format = DateTimePickerFormat.Short;
            dtpEndTime.ValueChanged += new EventHandler(dtpEndTime_ValueChanged);
            Place(labelControl7, "labelControl7", 222, 29, 60, 13);
            Place(dtpStartDate, "dtpStartDate", 286, 26, 90, 20);
            dtpStartDate.Format = DateTimePickerFormat.Time;
            dtpStartDate.ShowUpDown = true;
            dtpStartDate.ValueChanged += new EventHandler(dtpStartDate_ValueChanged);
            Place(labelControl8, "labelControl8", 8, 55, 90, 13);
            Place(dtpEndDate, "dtpEndDate", 104, 52, 110, 20);
            dtpEndDate.Format = DateTimePickerFormat.Short;
            Place(labelControl6, "labelControl6", 222, 55, 60, 13);
            Place(dtpStartTime, "dtpStartTime", 286, 52, 90, 20);
            dtpStartTime.Format = DateTimePickerFormat.Time;
            dtpStartTime.ShowUpDown = true;
            Place(chkTimeless, "chkTimeless", 390, 26, 158, 20);
            Place(chkPrivate, "chkPrivate", 390, 52, 158, 20);
            Place(chkAttachEmail, "chkAttachEmail", 104, 74, 110, 20);
            Place(numAlarmMinutes, "numAlarmMinutes", 222, 74, 60, 20);
            numAlarmMinutes.Maximum = 100000;
            groupControl3.Controls.AddRange(new Control[] { labelControl9, dtpEndTime, labelControl7, dtpStartDate, labelControl8, dtpEndDate, labelControl6, dtpStartTime, chkTimeless, chkPrivate, chkAttachEmail, numAlarmMinutes });
            // 
            // tabPage1, tabPage2 (the details)
            // 
            tabPage1.Name = "tabPage1";
            tabPage1.Controls.AddRange(new Control[] { groupControl1, groupControl2, groupControl3 });
            tabPage2.Name = "tabPage2";
            Place(labelControl10, "labelControl10", 6, 6, 200, 13);
            Place(txtDetails, "txtDetails", 6, 24, 556, 392);
            txtDetails.Multiline = true;
            txtDetails.ScrollBars = ScrollBars.Vertical;
            tabPage2.Controls.AddRange(new Control[] { labelControl10, txtDetails });
            Place(tabControl1, "tabControl1", 12, 12, 576, 450);
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            // 
            // below the tabs: attach the mail, schedule a meeting, create, cancel
            // 
            Place(chkAttachMailItem, "chkAttachMailItem", 12, 470, 300, 20);
            Place(chkScheduleMeeting, "chkScheduleMeeting", 12, 494, 300, 20);
            Place(simpleButton1, "simpleButton1", 432, 480, 75, 23);
            simpleButton1.Appearance.BackColor = Color.DodgerBlue;
            simpleButton1.Appearance.Options.UseBackColor = true;
            simpleButton1.Click += new EventHandler(btnCreate_Click);
            Place(simpleButton2, "simpleButton2", 513, 480, 75, 23);
            simpleButton2.Click += new EventHandler(btnCancel_Click);
            // 
            // CreateActivityForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(600, 520);
            Controls.AddRange(new Control[] { tabControl1, chkAttachMailItem, chkScheduleMeeting, simpleButton1, simpleButton2 });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CreateActivityForm";
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(CreateActivityForm_Load);
            ((System.ComponentModel.ISupportInitialize)numAlarmMinutes).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkAttachMailItem.Properties).EndInit();
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Names and places a control; a button's caption is its name until the load handler sets
        /// it.
        /// </summary>
        private static void Place(Control control, string name, int x, int y, int width, int height)
        {
            control.Name = name;
            if (control is ButtonBase)
                control.Text = name;
            control.SetBounds(x, y, width, height);
        }
    }
}
