using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using Microsoft.Office.Interop.Outlook;

namespace BrataVik.OutlookAddin.Forms
{
    /// <summary>
    /// Creates an Act! opportunity for the contacts of a mail (Ribbon1.CreateOppInAct): named after
    /// the mail's subject, with process, stage, product, quantity and close date, their defaults
    /// taken from the config (ContactFieldMapperForm's opportunity settings).
    /// </summary>
    public class CreateOppForm : XtraForm
    {
        public ActProcessor Act { get; set; }
        public ConfigurationItem Config { get; set; }
        public string Subject { get; set; }
        public MailItem MailItem { get; set; }
        /// <summary>The Act! contacts the opportunity is for (the first is linked).</summary>
        public List<object> SelectedContacts { get; set; } = new List<object>();

        internal TextBox txtSubject;
        internal ComboBoxEdit cbProcess;
        internal ComboBoxEdit cbStage;
        internal ComboBoxEdit cbProduct;
        internal SpinEdit spnQuantity;
        internal DateTimePicker dtpCloseDate;
        internal SimpleButton btnCreate;
        internal SimpleButton btnCancel;

        public CreateOppForm()
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
            {
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
            }
        }

        private void InitializeComponent()
        {
            txtSubject = new TextBox { Name = "txtSubject" };
            cbProcess = new ComboBoxEdit { Name = "cbProcess" };
            cbStage = new ComboBoxEdit { Name = "cbStage" };
            cbProduct = new ComboBoxEdit { Name = "cbProduct" };
            spnQuantity = new SpinEdit { Name = "spnQuantity", Minimum = 1, Maximum = 999999999 };
            dtpCloseDate = new DateTimePicker { Name = "dtpCloseDate" };
            btnCreate = new SimpleButton { Name = "btnCreate", Text = "OK" };
            btnCancel = new SimpleButton { Name = "btnCancel", Text = LangStrings.CAPTION_CANCEL };
            SuspendLayout();
            int y = 12;
            foreach (Control control in new Control[] { txtSubject, cbProcess, cbStage, cbProduct, spnQuantity, dtpCloseDate })
            {
                control.SetBounds(12, y, 360, 20);
                Controls.Add(control);
                y += 30;
            }
            cbProcess.SelectedIndexChanged += new EventHandler(cbProcess_SelectedIndexChanged);
            btnCreate.SetBounds(216, y, 75, 23);
            btnCreate.Click += new EventHandler(btnCreate_Click);
            btnCancel.SetBounds(297, y, 75, 23);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.Add(btnCreate);
            Controls.Add(btnCancel);
            ClientSize = new System.Drawing.Size(384, y + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "CreateOppForm";
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(CreateOppForm_Load);
            ResumeLayout(false);
        }

        private void CreateOppForm_Load(object sender, EventArgs e)
        {
            Text = LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Opportunity_Settings;
            txtSubject.Text = Subject;
            cbProcess.Properties.Items.AddRange(Act.GetActiveProcesses().ToArray());
            cbProduct.Properties.Items.AddRange(Act.GetProducts().ToArray());
            // The defaults set in ContactFieldMapperForm; the close date lies that many days ahead.
            cbProcess.SelectedIndex = cbProcess.FindStringExact(Config.OppProcess);
            cbStage.SelectedIndex = cbStage.FindStringExact(Config.OppStage);
            cbProduct.SelectedIndex = cbProduct.FindStringExact(Config.OppProduct);
            spnQuantity.Value = Math.Max(spnQuantity.Minimum, Config.OppQuantity);
            dtpCloseDate.Value = DateTime.Today.AddDays(Config.OppEstimatedCloseDate);
        }

        private void cbProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbStage.Properties.Items.Clear();
            cbStage.Properties.Items.AddRange(Act.GetStages(cbProcess.Text).ToArray());
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                decimal price = cbProduct.SelectedItem is ProductDto product ? product.Price : 0m;
                Act.CreateOpportunity(SelectedContacts, txtSubject.Text, 0, cbProcess.Text, cbStage.Text, cbProduct.Text,
                    spnQuantity.Value, price, price * spnQuantity.Value, dtpCloseDate.Value);
                DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, LangStrings.CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
