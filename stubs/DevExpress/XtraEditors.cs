// Stand-in for DevExpress.XtraEditors: the form, message and input boxes, label, button, group and
// panel the add-in's forms use, each built on the nearest WinForms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Implementation;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new BaseFormIconOptions(this); }

        public BaseFormIconOptions IconOptions { get; }
    }

    /// <summary>The window icon of a form, given as an icon or as an image.</summary>
    public class BaseFormIconOptions
    {
        private readonly Form form;
        private Image image;

        public BaseFormIconOptions(Form form) { this.form = form; }

        public Icon Icon
        {
            get { return form.Icon; }
            set { form.Icon = value; }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (value is Bitmap bitmap)
                    form.Icon = Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }

    /// <summary>Shows a real message box and returns the button the user pressed.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => MessageBox.Show(text, caption, buttons, icon);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            => MessageBox.Show(text, caption, buttons, icon, defaultButton);
    }

    /// <summary>A small dialog asking for one line of text.</summary>
    public static class XtraInputBox
    {
        /// <summary>Returns what the user typed, or null when the dialog is cancelled.</summary>
        public static string Show(string prompt, string title, string defaultResponse, MessageBoxButtons buttons)
        {
            using (var form = new Form())
            {
                var label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true };
                var box = new TextBox { Text = defaultResponse, Location = new Point(12, 36), Width = 300 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 68) };
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(324, 102);
                form.Controls.AddRange(new Control[] { label, box, ok });
                form.AcceptButton = ok;
                if (buttons == MessageBoxButtons.OKCancel)
                {
                    var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 68) };
                    form.Controls.Add(cancel);
                    form.CancelButton = cancel;
                }
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }

    /// <summary>A control whose colours and font are set through Appearance.</summary>
    public interface BaseStyleControl
    {
        AppearanceObject Appearance { get; }
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>
    /// A label. With AllowHtmlString the tags in Text are taken out of what is shown; Text keeps
    /// them. AutoSizeMode Vertical keeps the width and grows the height as the text wraps.
    /// </summary>
    public class LabelControl : Label, BaseStyleControl
    {
        private string text = "";
        private bool allowHtmlString;
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AutoSize = true;
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }

        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; Text = text; }
        }

        public new string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                base.Text = allowHtmlString ? Regex.Replace(text, "<[^>]*>", "") : text;
                FitHeight();
            }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0)
                return;
            int height = TextRenderer.MeasureText(base.Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (height != Height)
                Height = height;
        }
    }

    public enum ImageLocation { Default, MiddleCenter }

    public class SimpleButton : Button, BaseStyleControl
    {
        public SimpleButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject(this);
            ImageOptions = new SimpleButtonImageOptions(this);
        }

        public AppearanceObject Appearance { get; }

        public SimpleButtonImageOptions ImageOptions { get; }
    }

    /// <summary>A captioned frame around other controls.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Implementation
{
    /// <summary>The image of a SimpleButton and where it sits on the button.</summary>
    public class SimpleButtonImageOptions : ImageOptions
    {
        private readonly Button button;
        private ImageLocation location;

        public SimpleButtonImageOptions(Button button) { this.button = button; }

        public ImageLocation Location
        {
            get { return location; }
            set { location = value; OnImageChanged(); }
        }

        protected override void OnImageChanged()
        {
            button.Image = Image;
            bool centre = location == ImageLocation.MiddleCenter;
            button.ImageAlign = centre ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            button.TextImageRelation = centre ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
        }
    }
}
