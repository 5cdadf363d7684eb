// Stand-in for DevExpress.Utils (appearances, image options), DevExpress.Utils.Animation (wait
// animation kinds) and DevExpress.LookAndFeel (the skin setting) as the add-in's forms use them.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>Colours and font of a control: each value set is applied to the control at once.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private Color backColor;
        private Font font;

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
            TextOptions = new TextOptions(owner);
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; owner.BackColor = value; }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; owner.Font = value; }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public TextOptions TextOptions { get; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Text alignment of a label-like control.</summary>
    public class TextOptions
    {
        private readonly Control owner;
        private HorzAlignment hAlignment;

        public TextOptions(Control owner) { this.owner = owner; }

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set
            {
                hAlignment = value;
                if (owner is Label label)
                    label.TextAlign = value == HorzAlignment.Center ? ContentAlignment.MiddleCenter
                        : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>The image of a button or bar item; setting it shows it on the control.</summary>
    public class ImageOptions
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; OnImageChanged(); }
        }

        protected virtual void OnImageChanged() { }
    }
}

namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Line }

    public enum MotionType { Default }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>The skin chosen for the whole process; the stand-in draws plain WinForms controls.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; }

        public void SetSkinStyle(string skinName) { SkinName = skinName; }
    }
}
