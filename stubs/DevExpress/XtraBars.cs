// Stand-in for DevExpress.XtraBars and DevExpress.XtraBars.Ribbon as the settings form uses them:
// the ribbon is a WinForms ToolStrip showing the groups of its first page, bar items are its
// buttons (a drop-down button opens a popup menu or a popup container), and ItemClick is raised
// when the user clicks one.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars
{
    /// <summary>Lets a form take the skin's title bar; plain WinForms draws its own.</summary>
    public class FormAssistant : Component
    {
    }

    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public enum BarButtonStyle { Default, DropDown }

    public class BarItemImageOptions : ImageOptions
    {
        public Image LargeImage { get; set; }
    }

    /// <summary>A command shown as a button in a ribbon group or an entry in a popup menu.</summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();
        private string caption = "";

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                foreach (ToolStripItem view in views)
                    view.Text = value;
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public event ItemClickEventHandler ItemClick;

        /// <summary>The button (or, in a menu, the menu entry) that shows this item.</summary>
        internal ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = inMenu ? new ToolStripMenuItem() : CreateButton();
            view.Text = caption;
            view.Image = inMenu ? ImageOptions.Image : ImageOptions.LargeImage ?? ImageOptions.Image;
            if (!inMenu)
                view.TextImageRelation = TextImageRelation.ImageAboveText;
            if (view is ToolStripSplitButton split)
                split.ButtonClick += (sender, e) => ItemClick?.Invoke(this, new ItemClickEventArgs());
            else if (!(view is ToolStripDropDownButton))
                view.Click += (sender, e) => ItemClick?.Invoke(this, new ItemClickEventArgs());
            view.Disposed += (sender, e) => views.Remove(view);
            views.Add(view);
            return view;
        }

        internal virtual ToolStripItem CreateButton() => new ToolStripButton();
    }

    public class BarBaseButtonItem : BarItem
    {
        public BarButtonStyle ButtonStyle { get; set; }
    }

    /// <summary>
    /// A button; with ButtonStyle DropDown and a DropDownControl it opens that popup, as a whole
    /// (ActAsDropDown) or from its arrow.
    /// </summary>
    public class BarButtonItem : BarBaseButtonItem
    {
        public bool ActAsDropDown { get; set; }

        public PopupControl DropDownControl { get; set; }

        internal override ToolStripItem CreateButton()
        {
            ToolStripDropDown dropDown = ButtonStyle == BarButtonStyle.DropDown ? PopupOf(DropDownControl) : null;
            if (dropDown == null)
                return new ToolStripButton();
            if (ActAsDropDown)
                return new ToolStripDropDownButton { DropDown = dropDown };
            return new ToolStripSplitButton { DropDown = dropDown };
        }

        private static ToolStripDropDown PopupOf(PopupControl control)
        {
            if (control is PopupMenuBase menu)
                return menu.DropDown;
            if (control is PopupControlContainer container)
            {
                var dropDown = new ToolStripDropDown();
                dropDown.Items.Add(new ToolStripControlHost(container));
                dropDown.Opening += (sender, e) => container.Visible = true;
                return dropDown;
            }
            return null;
        }
    }

    public class BarButtonGroup : BarItem
    {
    }

    public class RibbonGalleryBarItem : BarItem
    {
        public BaseGallery Gallery { get; } = new BaseGallery();
    }

    public class BarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            Add(link);
            return link;
        }
    }

    /// <summary>A menu of bar items, shown as a WinForms context menu.</summary>
    public class PopupMenuBase : Component, ISupportInitialize, PopupControl
    {
        private ContextMenuStrip dropDown;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public string Name { get; set; }

        public RibbonControl Ribbon { get; set; }

        internal ToolStripDropDown DropDown
        {
            get
            {
                if (dropDown == null)
                {
                    dropDown = new ContextMenuStrip();
                    foreach (BarItemLink link in ItemLinks)
                        dropDown.Items.Add(link.Item.CreateView(true));
                }
                return dropDown;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dropDown?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class PopupMenu : PopupMenuBase
    {
        public PopupMenu(IContainer container) { container?.Add(this); }
    }

    /// <summary>A panel of controls that a drop-down button shows as its popup.</summary>
    public class PopupControlContainer : PanelControl, PopupControl
    {
        public PopupControlContainer(IContainer container) { container?.Add(this); }

        public RibbonControl Ribbon { get; set; }
    }
}

namespace DevExpress.Utils.Controls
{
    /// <summary>What a drop-down bar button can open: a popup menu or a popup container.</summary>
    public interface PopupControl
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>A form with a ribbon across its top.</summary>
    public class RibbonForm : XtraForm
    {
        private RibbonControl ribbon;

        public RibbonControl Ribbon
        {
            get { return ribbon; }
            set
            {
                ribbon = value;
                if (value != null)
                    value.Dock = DockStyle.Top;
            }
        }
    }

    public enum ShowPageHeadersMode { Default, Hide }

    public enum GallerySizeMode { Default }

    /// <summary>
    /// The ribbon: a tool strip with the buttons of its first page's groups, each group closed by
    /// its caption. It is laid out when its initialisation ends, or else when it is first shown.
    /// </summary>
    public class RibbonControl : ToolStrip, ISupportInitialize
    {
        public RibbonControl()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            ImageScalingSize = new Size(32, 32);
        }

        public new BarItems Items { get; } = new BarItems();

        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();

        public BarItem SearchEditItem { get; } = new BarItem();

        public int MaxItemId { get; set; }

        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();

        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowFullScreenButton { get; set; }
        public DefaultBoolean ShowMoreCommandsButton { get; set; }
        public DefaultBoolean ShowPageHeadersInFormCaption { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }

        /// <summary>With Hide the page's caption is not shown, only its groups.</summary>
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { LayOut(); }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (base.Items.Count == 0)
                LayOut();
        }

        private void LayOut()
        {
            base.Items.Clear();
            if (Pages.Count == 0)
                return;
            RibbonPage page = Pages[0];
            if (ShowPageHeadersMode != ShowPageHeadersMode.Hide)
                base.Items.Add(new ToolStripLabel(page.Text) { Font = new Font(Font, FontStyle.Bold) });
            foreach (RibbonPageGroup group in page.Groups)
            {
                foreach (BarItemLink link in group.ItemLinks)
                    base.Items.Add(link.Item.CreateView(false));
                base.Items.Add(group.CreateCaption());
                base.Items.Add(new ToolStripSeparator());
            }
        }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonPage
    {
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();

        public string Name { get; set; }

        public string Text { get; set; }
    }

    public class RibbonPageGroup
    {
        private ToolStripLabel caption;
        private string text;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (caption != null)
                    caption.Text = value;
            }
        }

        internal ToolStripLabel CreateCaption()
        {
            caption = new ToolStripLabel(text) { ForeColor = SystemColors.GrayText };
            return caption;
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages)
                Add(page);
        }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
                Add(group);
        }
    }

    /// <summary>A gallery shown in a panel; its groups hold no items until code adds them.</summary>
    public class GalleryControl : Panel, ISupportInitialize
    {
        public BaseGallery Gallery { get; } = new BaseGallery();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The area of a GalleryControl where its items are drawn.</summary>
    public class GalleryControlClient : Control
    {
        public GalleryControl GalleryControl { get; set; }
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        public void AddRange(GalleryItemGroup[] groups)
        {
            foreach (GalleryItemGroup group in groups)
                Add(group);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();

        public GallerySizeMode AutoSize { get; set; }

        public int ColumnCount { get; set; }

        public int RowCount { get; set; }
    }
}
