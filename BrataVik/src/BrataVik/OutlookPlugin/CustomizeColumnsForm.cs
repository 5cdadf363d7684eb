/*
 * Shows a dialog for choosing which fields of an Act entity type to use as columns, and in what
 * order. On Load it asks the ActProcessor for the fields of the given EntityType and fills the
 * left list with each display name not already in SelectedFields. The arrow buttons move names
 * between the left list and lbSelectedFields, and the up and down buttons reorder
 * lbSelectedFields. The chosen, ordered names stay in lbSelectedFields, which is reachable from
 * outside the class. SelectedFields has to be set before the form loads for its names to be left
 * out.
 */
using BrataVik.ActEngine;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrataVik.OutlookPlugin
{
	public class CustomizeColumnsForm : XtraForm
	{
		private ActProcessor act;

		private EntityType type;

		private string _ContactName;

		private string _ContactEmailAddress;

		/// <summary>
		/// Display names kept out of the left list at Load time; null means no name is excluded.
		/// </summary>
		private List<string> _SelectedFields;

		private IContainer components = null;

		private SimpleButton btnCancel;

		private SimpleButton btnMoveUp;

		private SimpleButton btnMoveDown;

		private ListBox allListBox;

		private SimpleButton btnAdd;

		private SimpleButton btnAddAll;

		private SimpleButton btnRemoveAll;

		private SimpleButton btnRemove;

		internal SimpleButton okButton;

		protected internal ListBox lbSelectedFields;

		private FormAssistant formAssistant;

		public string ContactName
		{
			get
			{
				return this._ContactName;
			}
			internal set
			{
				this._ContactName = value;
			}
		}

		public string ContactEmailAddress
		{
			get
			{
				return this._ContactEmailAddress;
			}
			internal set
			{
				this._ContactEmailAddress = value;
			}
		}

		public List<string> SelectedFields
		{
			get
			{
				return this._SelectedFields;
			}
			set
			{
				this._SelectedFields = value;
			}
		}

		public CustomizeColumnsForm(ActProcessor act, EntityType type)
		{
			this.InitializeComponent();
			this.act = act;
			this.type = type;

			// UserLookAndFeel.Default is shared, so this skin applies to every DevExpress control
			// that uses the default look and feel, not just this form.
			if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
			{
				UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// On a form shown with ShowDialog, setting DialogResult closes the form and makes
			// ShowDialog return OK.
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Closing a modal form while its DialogResult is still None makes ShowDialog return
			// Cancel.
			base.Close();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			if (this.allListBox.SelectedItems.Count >= 1)
			{
				this.AddSelectedItem();
			}
		}

		/// <summary>
		/// Moves only SelectedItem, the first selected entry. The name is appended to the end of
		/// the unsorted right list.
		/// </summary>
		private void AddSelectedItem()
		{
			object selectedItem = this.allListBox.SelectedItem;
			this.allListBox.Items.Remove(selectedItem);
			this.lbSelectedFields.Items.Add(selectedItem);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (this.lbSelectedFields.SelectedItems.Count < 1)
			{
				return;
			}
			object selectedItem = this.lbSelectedFields.SelectedItem;
			this.lbSelectedFields.Items.Remove(selectedItem);
			// allListBox is Sorted, so a returned name goes back to its alphabetical place rather
			// than the end.
			this.allListBox.Items.Add(selectedItem);
		}

		private void btnAddAll_Click(object sender, EventArgs e)
		{
			// Appends every left-hand name in its current alphabetical order after whatever is
			// already selected, then empties the left list.
			object[] itemsCopy = new object[this.allListBox.Items.Count];
			this.allListBox.Items.CopyTo(itemsCopy, 0);
			for (int i = 0; i < itemsCopy.Length; i++)
			{
				object allListBoxItem = itemsCopy[i];
				this.lbSelectedFields.Items.Add(allListBoxItem);
			}
			this.allListBox.Items.Clear();
		}

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			object[] itemsCopy = new object[this.lbSelectedFields.Items.Count];
			this.lbSelectedFields.Items.CopyTo(itemsCopy, 0);
			for (int i = 0; i < itemsCopy.Length; i++)
			{
				object selectedFieldsItem = itemsCopy[i];
				this.allListBox.Items.Add(selectedFieldsItem);
			}
			this.lbSelectedFields.Items.Clear();
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			// Nothing to do with no selection or on the last item. Example: with three items and
			// index 1 selected, the item is removed and reinserted at 2, and the selection follows
			// it.
			if (this.lbSelectedFields.SelectedIndex == -1 || this.lbSelectedFields.SelectedIndex == this.lbSelectedFields.Items.Count - 1)
			{
				return;
			}
			int selectedIndex = this.lbSelectedFields.SelectedIndex;
			object item = this.lbSelectedFields.Items[selectedIndex];
			this.lbSelectedFields.Items.RemoveAt(selectedIndex);
			this.lbSelectedFields.Items.Insert(selectedIndex + 1, item);
			this.lbSelectedFields.SelectedIndex = selectedIndex + 1;
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			// Mirror of move down: index 0 or no selection is ignored, otherwise the item swaps
			// places with the one above.
			if (this.lbSelectedFields.SelectedIndex == -1 || this.lbSelectedFields.SelectedIndex == 0)
			{
				return;
			}
			int selectedIndex = this.lbSelectedFields.SelectedIndex;
			object item = this.lbSelectedFields.Items[selectedIndex];
			this.lbSelectedFields.Items.RemoveAt(selectedIndex);
			this.lbSelectedFields.Items.Insert(selectedIndex - 1, item);
			this.lbSelectedFields.SelectedIndex = selectedIndex - 1;
		}

		private void CustomizeColumnsForm_Load(object sender, EventArgs e)
		{
			List<ActFieldObject> fields = null;

			if (this.type == EntityType.CONTACT)
			{
				fields = this.act.GetContactFields();
			}
			else if (this.type == EntityType.COMPANY)
			{
				fields = this.act.GetCompanyFields();
			}
			else if (this.type == EntityType.GROUP)
			{
				fields = this.act.GetGroupFields();
			}
			else if (this.type == EntityType.OPPORTUNITY)
			{
				fields = this.act.GetOpportunityFields();
			}

			foreach (ActFieldObject field in fields)
			{
				// The match is on DisplayName with List.Contains, so it is exact and
				// case-sensitive.
				if (this.SelectedFields == null || !this.SelectedFields.Contains(field.DisplayName))
				{
					this.allListBox.Items.Add(field.DisplayName);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The left list is Sorted while lbSelectedFields is not, because the order of the right
		/// list is set by the user. okButton is registered under the control name "btnOK".
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CustomizeColumnsForm));
			this.okButton = new SimpleButton();
			this.btnCancel = new SimpleButton();
			this.btnMoveUp = new SimpleButton();
			this.btnMoveDown = new SimpleButton();
			this.allListBox = new ListBox();
			this.lbSelectedFields = new ListBox();
			this.btnAdd = new SimpleButton();
			this.btnAddAll = new SimpleButton();
			this.btnRemoveAll = new SimpleButton();
			this.btnRemove = new SimpleButton();
			this.formAssistant = new FormAssistant();
			base.SuspendLayout();
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.Location = new Point(214, 259);
			this.okButton.Name = "btnOK";
			this.okButton.Size = new Size(104, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&OK";
			this.okButton.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(324, 259);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(104, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new EventHandler(btnCancel_Click);
			this.btnMoveUp.ImageOptions.Image = (Image)componentResourceManager.GetObject("btnMoveUp.Image");
			this.btnMoveUp.Location = new Point(403, 29);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new Size(24, 37);
			this.btnMoveUp.TabIndex = 4;
			this.btnMoveUp.Click += new EventHandler(btnMoveUp_Click);
			this.btnMoveDown.BackgroundImageLayout = ImageLayout.Center;
			this.btnMoveDown.ImageOptions.Image = (Image)componentResourceManager.GetObject("btnMoveDown.Image");
			this.btnMoveDown.Location = new Point(403, 72);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new Size(24, 39);
			this.btnMoveDown.TabIndex = 5;
			this.btnMoveDown.Click += new EventHandler(btnMoveDown_Click);
			this.allListBox.FormattingEnabled = true;
			this.allListBox.Location = new Point(12, 29);
			this.allListBox.Name = "allListBox";
			this.allListBox.Size = new Size(177, 199);
			this.allListBox.Sorted = true;
			this.allListBox.TabIndex = 6;
			this.lbSelectedFields.FormattingEnabled = true;
			this.lbSelectedFields.Location = new Point(238, 29);
			this.lbSelectedFields.Name = "lbSelectedFields";
			this.lbSelectedFields.Size = new Size(159, 199);
			this.lbSelectedFields.TabIndex = 7;
			this.btnAdd.Location = new Point(195, 29);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(37, 25);
			this.btnAdd.TabIndex = 8;
			this.btnAdd.Text = "&>";
			this.btnAdd.Click += new EventHandler(btnAdd_Click);
			this.btnAddAll.Location = new Point(195, 125);
			this.btnAddAll.Name = "btnAddAll";
			this.btnAddAll.Size = new Size(37, 25);
			this.btnAddAll.TabIndex = 9;
			this.btnAddAll.Text = ">>";
			this.btnAddAll.Click += new EventHandler(btnAddAll_Click);
			this.btnRemoveAll.Location = new Point(195, 173);
			this.btnRemoveAll.Name = "btnRemoveAll";
			this.btnRemoveAll.Size = new Size(37, 25);
			this.btnRemoveAll.TabIndex = 10;
			this.btnRemoveAll.Text = "<<";
			this.btnRemoveAll.Click += new EventHandler(btnRemoveAll_Click);
			this.btnRemove.Location = new Point(195, 77);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(37, 25);
			this.btnRemove.TabIndex = 11;
			this.btnRemove.Text = "&<";
			this.btnRemove.Click += new EventHandler(btnRemove_Click);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(440, 294);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnRemoveAll);
			this.Controls.Add(this.btnAddAll);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lbSelectedFields);
			this.Controls.Add(this.allListBox);
			this.Controls.Add(this.btnMoveDown);
			this.Controls.Add(this.btnMoveUp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.okButton);
			this.DoubleBuffered = true;
			base.IconOptions.Icon = (Icon)componentResourceManager.GetObject("CustomizeColumnsForm.IconOptions.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeColumnsForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize Columns";
			this.Load += new EventHandler(CustomizeColumnsForm_Load);
			base.ResumeLayout(false);
		}
	}
}
