// Stand-in for DevExpress.XtraTab: the tab control and its pages, built on the WinForms TabControl.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }

        private XtraTabPage pendingPage;

        /// <summary>A page chosen before it is added is selected when it is added.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                pendingPage = value;
                if (value != null && TabPages.Contains(value))
                    SelectedTab = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == pendingPage)
                SelectedTab = pendingPage;
        }

        private DefaultBoolean showTabHeader;

        /// <summary>False hides the tab headers, so pages change only from code.</summary>
        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                if (value != DefaultBoolean.False)
                    return;
                Appearance = TabAppearance.FlatButtons;
                SizeMode = TabSizeMode.Fixed;
                ItemSize = new System.Drawing.Size(0, 1);
            }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class XtraTabPageCollection : TabControl.TabPageCollection
    {
        public XtraTabPageCollection(TabControl owner) : base(owner) { }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { Appearance = new PageAppearance(this); }

        public PageAppearance Appearance { get; }
    }

    /// <summary>The appearance of a tab page; PageClient is its client area.</summary>
    public class PageAppearance
    {
        public PageAppearance(Control page) { PageClient = new AppearanceObject(page); }

        public AppearanceObject PageClient { get; }
    }
}
