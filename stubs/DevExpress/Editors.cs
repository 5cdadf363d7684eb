// Stand-in for the DevExpress editors the add-in's forms use (DevExpress.XtraEditors CheckEdit,
// ComboBoxEdit, SpinEdit, MarqueeProgressBarControl, their Properties in
// DevExpress.XtraEditors.Repository and the helper types in DevExpress.XtraEditors.Controls), each
// built on the nearest WinForms control; Properties pass their settings to that control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>An editor whose value is read and set as EditValue.</summary>
    public interface BaseEdit
    {
        object EditValue { get; set; }
    }

    /// <summary>A check box; its caption is Text or Properties.Caption, its value Checked.</summary>
    public class CheckEdit : CheckBox, BaseEdit
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit(this); }

        public RepositoryItemCheckEdit Properties { get; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = Convert.ToBoolean(value); }
        }
    }

    /// <summary>
    /// A combo box; Properties.Items are its items, Properties.TextEditStyle HideTextEditor makes it
    /// a drop-down list, EditValue is the chosen item (or the typed text).
    /// </summary>
    public class ComboBoxEdit : ComboBox, BaseEdit
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }

        public RepositoryItemComboBox Properties { get; }

        public object EditValue
        {
            get { return SelectedIndex >= 0 ? SelectedItem : (Text.Length > 0 ? Text : null); }
            set
            {
                int index = value == null ? -1 : Items.IndexOf(value);
                SelectedIndex = index;
                if (index < 0 && DropDownStyle == ComboBoxStyle.DropDown)
                    Text = value?.ToString() ?? "";
            }
        }
    }

    /// <summary>A number box with up and down buttons; EditValue is its decimal Value.</summary>
    public class SpinEdit : NumericUpDown, BaseEdit
    {
        public SpinEdit() { Properties = new RepositoryItemSpinEdit(this); }

        public RepositoryItemSpinEdit Properties { get; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value))); }
        }
    }

    /// <summary>A progress bar that runs without end, showing that work goes on.</summary>
    public class MarqueeProgressBarControl : ProgressBar, BaseEdit
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            Properties = new RepositoryItemMarqueeProgressBar();
        }

        public RepositoryItemMarqueeProgressBar Properties { get; }

        /// <summary>A running bar shows no amount, so the value is only kept.</summary>
        public object EditValue { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor; the designer brackets them with BeginInit and EndInit.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox owner;

        public BaseRepositoryItemCheckEdit(CheckBox owner) { this.owner = owner; }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        public RepositoryItemCheckEdit(CheckBox owner) : base(owner) { }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private readonly ComboBox combo;
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit(ComboBox combo) { this.combo = combo; }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary>HideTextEditor lets the user only pick from the list.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                if (combo != null)
                    combo.DropDownStyle = value == TextEditStyles.HideTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBox combo;
        private Size popupFormSize;

        public RepositoryItemComboBox(ComboBox combo) : base(combo)
        {
            this.combo = combo;
            Items = new ComboBoxItemCollection(combo);
        }

        public ComboBoxItemCollection Items { get; }

        public bool Sorted
        {
            get { return combo.Sorted; }
            set { combo.Sorted = value; }
        }

        /// <summary>A width above zero widens the drop-down list.</summary>
        public Size PopupFormSize
        {
            get { return popupFormSize; }
            set
            {
                popupFormSize = value;
                if (value.Width > 0)
                    combo.DropDownWidth = value.Width;
            }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private readonly NumericUpDown spin;

        public RepositoryItemSpinEdit(NumericUpDown spin) : base(null) { this.spin = spin; }

        public decimal MinValue
        {
            get { return spin.Minimum; }
            set { spin.Minimum = value; }
        }

        public decimal MaxValue
        {
            get { return spin.Maximum; }
            set { spin.Maximum = value; }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, HideTextEditor }

    public enum BorderStyles { Default, NoBorder }

    /// <summary>A button of a button editor; a combo or spin box draws its own.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                Add(button);
        }
    }

    /// <summary>The items of a ComboBoxEdit: the items of its combo box.</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox combo;

        public ComboBoxItemCollection(ComboBox combo) { this.combo = combo; }

        public void AddRange(object[] items) => combo.Items.AddRange(items);

        public void Clear() => combo.Items.Clear();
    }
}
