/*
 * Shows the stored contact field map in an editable grid and writes the user's edits back when OK
 * is pressed. On load, each row pairs a display label with its current target field and a
 * duplicate-check flag taken from FieldToDupeCheck. On OK, the handler looks each label up again
 * through GetMappedField to rebuild Map, then rebuilds FieldToDupeCheck from the flag column. A
 * row is found on OK only if the same resource string was used to add it on load. The process
 * combo fills the stage combo's items through Act.GetStages.
 */
using BrataVik.ActEngine;
using BrataVik.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrataVik.OutlookAddin.Properties;

#endregion

namespace BrataVik.OutlookPlugin
{
    public partial class ContactFieldMapperForm : DevExpress.XtraEditors.XtraForm
    {
        private void ActFieldMapper_Load(Object sender, EventArgs e)
		{
            // Rows and combo items are cleared before filling, so loading again does not double
            // them. The empty item goes first so a row can be set to no target. Such a row yields
            // "" from GetMappedField, and IsDupeChecked treats a blank target as unchecked.
            mappingGrid.Rows.Clear();
            actFieldColumn.Items.Clear();
            actFieldColumn.Items.Add("");
            actFieldColumn.Items.AddRange(ActFields.ToArray());

			// Each row is added inside its own try so that a failure on one row skips only that
			// row and the rest of the grid still fills. Cell order is the row label, then the
			// target field, then the duplicate-check flag. GetMappedField and the OK handler read
			// cells by these indexes.
			try { mappingGrid.Rows.Add(Resources.address_workHomeOther_CompanyName, Map.Company, IsDupeChecked(Map.Company)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localImAddress, Map.IMAddress, IsDupeChecked(Map.IMAddress)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localDepartment, Map.Department, IsDupeChecked(Map.Department)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localBirthday, Map.Birthday, IsDupeChecked(Map.Birthday)); } catch { }
            try { mappingGrid.Rows.Add(Resources.Web, Map.Website, IsDupeChecked(Map.Website)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_DPhone, Map.PrimaryPhone, IsDupeChecked(Map.PrimaryPhone)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Phone, Map.HomePhone, IsDupeChecked(Map.HomePhone)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Mobile, Map.MobilePhone, IsDupeChecked(Map.MobilePhone)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Fax, Map.FaxPhone, IsDupeChecked(Map.FaxPhone)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_OtherPhone, Map.OtherPhone, IsDupeChecked(Map.OtherPhone)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localEmailAddress, Map.Email1, IsDupeChecked(Map.Email1)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Email2, Map.Email2, IsDupeChecked(Map.Email2)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Email3, Map.Email3, IsDupeChecked(Map.Email3)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress1, Map.BusAddress, IsDupeChecked(Map.BusAddress)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress1_City, Map.BusCity, IsDupeChecked(Map.BusCity)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress1_State, Map.BusProvince, IsDupeChecked(Map.BusProvince)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress1_PostalCode, Map.BusPostalCode, IsDupeChecked(Map.BusPostalCode)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress1_Country, Map.BusCountry, IsDupeChecked(Map.BusCountry)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress2, Map.HomeAddress, IsDupeChecked(Map.HomeAddress)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress2_City, Map.HomeCity, IsDupeChecked(Map.HomeCity)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress2_State, Map.HomeProvince, IsDupeChecked(Map.HomeProvince)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress2_PostalCode, Map.HomePostalCode, IsDupeChecked(Map.HomePostalCode)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localAddress2_Country, Map.HomeCountry, IsDupeChecked(Map.HomeCountry)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Street, Map.OtherAddress, IsDupeChecked(Map.OtherAddress)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_City, Map.OtherCity, IsDupeChecked(Map.OtherCity)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_State, Map.OtherProvince, IsDupeChecked(Map.OtherProvince)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_PostalCode, Map.OtherPostalCode, IsDupeChecked(Map.OtherPostalCode)); } catch { }
            try { mappingGrid.Rows.Add(Resources.address_workHomeOther_Country, Map.OtherCountry, IsDupeChecked(Map.OtherCountry)); } catch { }
            try { mappingGrid.Rows.Add(Resources.localJobTitle, Map.JobTitle, IsDupeChecked(Map.JobTitle)); } catch { }
        }

        /// <summary>
        /// Turns a cell value into text, with null becoming "", so callers can parse or store it
        /// without a null check. For a check cell holding true it returns "True".
        /// </summary>
        private string ValueToString(object value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Scans the grid from the top and returns the target of the first row whose label text
        /// equals rowLabel exactly, using ordinal, case-sensitive string comparison. A row with no
        /// target selected, or no row with that label at all, gives "". For example, if the Company
        /// row's combo is set to the empty item, newMap.Company becomes "".
        /// </summary>
        private String GetMappedField(String rowLabel)
        {

            foreach (DataGridViewRow row in mappingGrid.Rows)
            {
                if (row.Cells[0].Value.ToString().Equals(rowLabel))
                {
                    if (row.Cells[1].Value != null)
                    {
                        return row.Cells[1].Value.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            return "";
        }
        
        /// <summary>
        /// Returns true only for a non-blank field found in FieldToDupeCheck. A row whose target is
        /// null, "" or whitespace therefore starts unchecked, even if the set holds "".
        /// </summary>
        private bool IsDupeChecked(String field)
        {
            if (string.IsNullOrWhiteSpace(field))
            {
                return false;
            }
            if(FieldToDupeCheck.Contains(field))
            {
                return true;
            }
            return false;
        }

        private void simpleButtonOK_Click(Object sender, EventArgs e)
        {
            // An activity must be chosen before anything is saved. If the combo is blank or
            // whitespace only, the handler warns, shows the activity tab and returns. Map,
            // FieldToDupeCheck and OverwriteAction keep their old values and the form stays open.
            if (string.IsNullOrWhiteSpace(activityCombo.Text))
            {
                MessageBox.Show(Resources.msgActivityRequired, Resources.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                activityTab.Show();
                return;
            }

            // Save to map
            var newMap = new ContactFieldMap();
            // Each label passed here must be the same resource used to add the row in the load
            // handler. A mismatch, or a row whose add failed, silently saves "" for that field.
            newMap.Company = GetMappedField(Resources.address_workHomeOther_CompanyName);
            newMap.IMAddress = GetMappedField(Resources.localImAddress);
            newMap.Department = GetMappedField(Resources.localDepartment);
            newMap.Birthday = GetMappedField(Resources.localBirthday);
            newMap.Website = GetMappedField(Resources.Web);
            newMap.PrimaryPhone = GetMappedField(Resources.address_workHomeOther_DPhone);
            newMap.HomePhone = GetMappedField(Resources.address_workHomeOther_Phone);
            newMap.MobilePhone = GetMappedField(Resources.address_workHomeOther_Mobile);
            newMap.FaxPhone = GetMappedField(Resources.address_workHomeOther_Fax);
            newMap.OtherPhone = GetMappedField(Resources.address_workHomeOther_OtherPhone);
            newMap.Email1 = GetMappedField(Resources.localEmailAddress);
            newMap.Email2 = GetMappedField(Resources.address_workHomeOther_Email2);
            newMap.Email3 = GetMappedField(Resources.address_workHomeOther_Email3);
            newMap.BusAddress = GetMappedField(Resources.localAddress1);
            newMap.HomeAddress = GetMappedField(Resources.localAddress2);
            newMap.OtherAddress = GetMappedField(Resources.address_workHomeOther_Street);
            newMap.BusCity = GetMappedField(Resources.localAddress1_City);
            newMap.HomeCity = GetMappedField(Resources.localAddress2_City);
            newMap.OtherCity = GetMappedField(Resources.address_workHomeOther_City);
            newMap.BusProvince = GetMappedField(Resources.localAddress1_State);
            newMap.HomeProvince = GetMappedField(Resources.localAddress2_State);
            newMap.OtherProvince = GetMappedField(Resources.address_workHomeOther_State);
            newMap.BusPostalCode = GetMappedField(Resources.localAddress1_PostalCode);
            newMap.HomePostalCode = GetMappedField(Resources.localAddress2_PostalCode);
            // From here on Map refers to newMap, so these remaining assignments land on the same new
            // object.
            Map = newMap;
            Map.OtherPostalCode = GetMappedField(Resources.address_workHomeOther_PostalCode);
            Map.BusCountry = GetMappedField(Resources.localAddress1_Country);
            Map.HomeCountry = GetMappedField(Resources.localAddress2_Country);
            Map.OtherCountry = GetMappedField(Resources.address_workHomeOther_Country);
            Map.JobTitle = GetMappedField(Resources.localJobTitle);

            // The set is replaced rather than added to, so unchecking a box drops that field from
            // duplicate checking. Entries come from every row whose flag is set, keyed by that
            // row's target. Two checked rows mapped to the same target give one entry, and a
            // checked row with no target adds "".
            FieldToDupeCheck = new HashSet<string>();
            for (var i = 0; i < mappingGrid.Rows.Count; i++)
            {

                // The flag cell's value is turned into text and parsed back, so a cell holding
                // true becomes "True", which bool.Parse reads as true.
                if (bool.Parse(ValueToString(mappingGrid.Rows[i].Cells[2].Value)))
                {
                    var map_value = ValueToString(mappingGrid.Rows[i].Cells[1].Value);

                    FieldToDupeCheck.Add(map_value);
                }
            }

            // The overwrite choice is stored as the combo's display text, not as an index.
            OverwriteAction = overwriteCombo.Text;

			// Setting DialogResult on a form shown with ShowDialog hides it and returns OK to the
			// caller of ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult leaves Map, FieldToDupeCheck and
            // OverwriteAction unchanged, and a modal form closed this way reports Cancel.
            this.Close();
        }

		private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Grid data errors, such as a stored target missing from the combo items, are neither
			// raised as exceptions nor shown in the grid's default error dialog, so the row and its
			// mapping stay.
			e.ThrowException = false;
		}

		private void cbShowActFieldsWithType_Click(object sender, EventArgs e)
		{
		}

		private void cbProcess_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Refills the stage list for the newly selected process. The old stages are cleared
			// first so they never mix with the new ones, and the new list comes from Act.GetStages
			// using the process combo's text.
			var process = this.cbProcess.Text;
			this.cbStage.Properties.Items.Clear();
			List<string> stages = null;
			stages = this.Act.GetStages(process);
			this.cbStage.Properties.Items.AddRange(stages.ToArray());
		}

		private void cbStage_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void cbProduct_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void historyGroup_Enter(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Disposes the designer components container only on an explicit Dispose, when disposing
        /// is true, not from the finalizer. It then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
