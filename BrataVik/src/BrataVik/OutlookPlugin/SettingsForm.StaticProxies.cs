/*
 * Static one-line proxies let the form's setup code configure WinForms and DevExpress ribbon,
 * gallery, tab and form objects while holding them only as object. Each proxy casts its arguments
 * to the concrete type it needs and reads or writes one property, adds to one collection, or
 * subscribes one handler. The getters return collections or option objects that the caller passes
 * back into a matching proxy: GetRibbonItems into AddBarItems, GetBarItemImageOptions into
 * SetBarItemImageOptionsLargeImage, GetControlChildren into AddControlToCollection. A wrong
 * runtime type throws InvalidCastException at the cast, and a null target throws
 * NullReferenceException when its member is used. The proxies do not order calls, so the caller
 * must end initialization and layout last.
 */
using System;
using System.Windows.Forms;
using BrataVik.DataStruct;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using System.Drawing;
using BrataVik.Shared;
using System.Collections.Generic;
using BrataVik.OutlookAddin.Properties;
using BrataVik.Lang;
using DevExpress.XtraEditors.Implementation;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace BrataVik.OutlookPlugin
{
	public partial class SettingsForm : RibbonForm
	{
		internal static void SetComboBoxDropDownStyle(object comboBox, ComboBoxStyle style)
		{
			((ComboBox)comboBox).DropDownStyle = style;
		}

		internal static void SetListControlFormattingEnabled(object listControl, bool enabled)
		{
			((ListControl)listControl).FormattingEnabled = enabled;
		}

		internal static void SetCheckedListBoxCheckOnClick(object listBox, bool checkOnClick)
		{
			((CheckedListBox)listBox).CheckOnClick = checkOnClick;
		}

		internal static void SetLabelAllowHtmlString(object label, bool allow)
		{
			((LabelControl)label).AllowHtmlString = allow;
		}

		/// <summary>
		/// The options object returned here is what SetImageOptionsImage and
		/// SetSimpleButtonImageLocation expect as their first argument. The Image setter casts it
		/// to the general ImageOptions type, and the Location setter casts it to the
		/// button-specific type.
		/// </summary>
		internal static object GetSimpleButtonImageOptions(object button)
		{
			return ((SimpleButton)button).ImageOptions;
		}

		/// <summary>
		/// Returns null rather than throwing when the manager has no entry with that name. In that
		/// case the image or icon setters that receive the result store null. The name must be a
		/// string or null, or the cast throws.
		/// </summary>
		internal static object GetResourceObject(object resourceManager, object name)
		{
			return ((ResourceManager)resourceManager).GetObject((string)name);
		}

		internal static void SetImageOptionsImage(object options, object image)
		{
			((DevExpress.Utils.ImageOptions)options).Image = (System.Drawing.Image)image;
		}

		internal static void SetSimpleButtonImageLocation(object options, DevExpress.XtraEditors.ImageLocation location)
		{
			((SimpleButtonImageOptions)options).Location = location;
		}

		internal static object GetRibbonExpandCollapseItem(object ribbon)
		{
			return ((RibbonControl)ribbon).ExpandCollapseItem;
		}

		internal static void SetBarItemId(object item, int id)
		{
			((BarItem)item).Id = id;
		}

		internal static object GetRibbonItems(object ribbon)
		{
			return ((RibbonControl)ribbon).Items;
		}

		internal static object GetRibbonSearchEditItem(object ribbon)
		{
			return ((RibbonControl)ribbon).SearchEditItem;
		}

		/// <summary>
		/// The array cast relies on C# array covariance. For example, a BarButtonItem[] passes as
		/// BarItem[], but an object[] holding the same items throws InvalidCastException. The same
		/// rule applies to the page, group, gallery group and tab page AddRange proxies.
		/// </summary>
		internal static void AddBarItems(object items, object range)
		{
			((BarItems)items).AddRange((BarItem[])range);
		}

		internal static void SetRibbonMaxItemId(object ribbon, int maxItemId)
		{
			((RibbonControl)ribbon).MaxItemId = maxItemId;
		}

		internal static object GetRibbonPages(object ribbon)
		{
			return ((RibbonControl)ribbon).Pages;
		}

		internal static void AddRibbonPages(object pages, object range)
		{
			((RibbonPageCollection)pages).AddRange((RibbonPage[])range);
		}

		/// <summary>
		/// DefaultBoolean has a third state, Default, besides True and False, which leaves the
		/// choice to the ribbon. The Show proxies below that take DefaultBoolean accept all three
		/// states, whereas the Qat and customize-item proxies take a plain bool.
		/// </summary>
		internal static void SetRibbonShowApplicationButton(object ribbon, DefaultBoolean value)
		{
			((RibbonControl)ribbon).ShowApplicationButton = value;
		}

		internal static void SetRibbonShowDisplayOptionsMenuButton(object ribbon, DefaultBoolean value)
		{
			((RibbonControl)ribbon).ShowDisplayOptionsMenuButton = value;
		}

		internal static void SetRibbonShowExpandCollapseButton(object ribbon, DefaultBoolean value)
		{
			((RibbonControl)ribbon).ShowExpandCollapseButton = value;
		}

		internal static void SetRibbonShowMoreCommandsButton(object ribbon, DefaultBoolean value)
		{
			((RibbonControl)ribbon).ShowMoreCommandsButton = value;
		}

		internal static void SetRibbonShowPageHeadersInFormCaption(object ribbon, DefaultBoolean value)
		{
			((RibbonControl)ribbon).ShowPageHeadersInFormCaption = value;
		}

		internal static void SetRibbonShowPageHeadersMode(object ribbon, ShowPageHeadersMode mode)
		{
			((RibbonControl)ribbon).ShowPageHeadersMode = mode;
		}

		internal static void SetRibbonShowQatLocationSelector(object ribbon, bool show)
		{
			((RibbonControl)ribbon).ShowQatLocationSelector = show;
		}

		internal static void SetRibbonShowToolbarCustomizeItem(object ribbon, bool show)
		{
			((RibbonControl)ribbon).ShowToolbarCustomizeItem = show;
		}

		/// <summary>
		/// Returns the quick access toolbar, which is the object
		/// SetQuickAccessToolbarShowCustomizeItem expects.
		/// </summary>
		internal static object GetRibbonToolbar(object ribbon)
		{
			return ((RibbonControl)ribbon).Toolbar;
		}

		internal static void SetQuickAccessToolbarShowCustomizeItem(object toolbar, bool show)
		{
			((RibbonQuickAccessToolbar)toolbar).ShowCustomizeItem = show;
		}

		/// <summary>
		/// Dropdown behaviour comes from three proxies used together. This one sets ActAsDropDown,
		/// SetBaseButtonItemStyle sets the style, and SetButtonDropDownControl supplies the popup
		/// to open.
		/// </summary>
		internal static void SetButtonActAsDropDown(object button, bool actAsDropDown)
		{
			((BarButtonItem)button).ActAsDropDown = actAsDropDown;
		}

		internal static void SetBaseButtonItemStyle(object button, BarButtonStyle style)
		{
			((BarBaseButtonItem)button).ButtonStyle = style;
		}

		/// <summary>
		/// The control must be a PopupControl, such as a popup menu or PopupControlContainer, or
		/// the cast throws.
		/// </summary>
		internal static void SetButtonDropDownControl(object button, object control)
		{
			((BarButtonItem)button).DropDownControl = (PopupControl)control;
		}

		internal static object GetBarItemImageOptions(object item)
		{
			return ((BarItem)item).ImageOptions;
		}

		internal static void SetBarItemImageOptionsLargeImage(object options, object image)
		{
			((BarItemImageOptions)options).LargeImage = (System.Drawing.Image)image;
		}

		/// <summary>
		/// A null name passes the string cast and is assigned as null.
		/// </summary>
		internal static void SetBarItemName(object item, object name)
		{
			((BarItem)item).Name = (string)name;
		}

		/// <summary>
		/// Uses +=, so calling this twice with the same handler subscribes it twice, and each click
		/// then runs it twice.
		/// </summary>
		internal static void AddBarItemClickHandler(object item, object handler)
		{
			((BarItem)item).ItemClick += (ItemClickEventHandler)handler;
		}

		internal static void SetPanelBorderStyle(object panel, BorderStyles style)
		{
			((PanelControl)panel).BorderStyle = style;
		}

		internal static object GetControlChildren(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void AddControlToCollection(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}

		/// <summary>
		/// Links the container to the ribbon so the container can show as a ribbon popup.
		/// </summary>
		internal static void SetPopupControlContainerRibbon(object container, object ribbon)
		{
			((PopupControlContainer)container).Ribbon = (RibbonControl)ribbon;
		}

		internal static void SetControlVisible(object control, bool visible)
		{
			((Control)control).Visible = visible;
		}

		/// <summary>
		/// The client is given its gallery here, and its placement comes from
		/// SetGalleryClientLocation and SetGalleryClientSize.
		/// </summary>
		internal static void SetGalleryClientGalleryControl(object client, object galleryControl)
		{
			((GalleryControlClient)client).GalleryControl = (GalleryControl)galleryControl;
		}

		internal static void SetGalleryClientLocation(object client, Point location)
		{
			((GalleryControlClient)client).Location = location;
		}

		internal static void SetGalleryClientSize(object client, Size size)
		{
			((GalleryControlClient)client).Size = size;
		}

		internal static void SetGalleryItemGroupCaption(object group, object caption)
		{
			((GalleryItemGroup)group).Caption = (string)caption;
		}

		/// <summary>
		/// The gallery returned here is what GetBaseGalleryGroups expects, so item groups are added
		/// through these two proxies in sequence.
		/// </summary>
		internal static object GetRibbonGalleryBarItemGallery(object item)
		{
			return ((RibbonGalleryBarItem)item).Gallery;
		}

		internal static object GetBaseGalleryGroups(object gallery)
		{
			return ((BaseGallery)gallery).Groups;
		}

		internal static void AddGalleryItemGroups(object groups, object range)
		{
			((GalleryItemGroupCollection)groups).AddRange((GalleryItemGroup[])range);
		}

		internal static object GetPopupMenuItemLinks(object menu)
		{
			return ((PopupMenuBase)menu).ItemLinks;
		}

		/// <summary>
		/// Unlike the other adders, returns the new link so the caller can set link-level options
		/// on it.
		/// </summary>
		internal static object AddBarItemLink(object links, object item)
		{
			return ((BarItemLinkCollection)links).Add((BarItem)item);
		}

		internal static void SetPopupMenuBaseName(object menu, object name)
		{
			((PopupMenuBase)menu).Name = (string)name;
		}

		internal static void SetPopupMenuBaseRibbon(object menu, object ribbon)
		{
			((PopupMenuBase)menu).Ribbon = (RibbonControl)ribbon;
		}

		/// <summary>
		/// Each of these four getters returns what the named Resources member returns, typed as
		/// object. The caller casts the result in whichever setter receives it, for example Image
		/// in SetImageOptionsImage or Icon in SetBaseFormIconOptionsIcon.
		/// </summary>
		internal static object GetPluginResourceOne()
		{
			return Resources.cicsAWtvgm();
		}

		internal static object GetPluginResourceTwo()
		{
			return Resources.VeksTvCLc3();
		}

		internal static object GetPluginResourceThree()
		{
			return Resources.beMseSg8V9();
		}

		internal static object GetPluginResourceFour()
		{
			return Resources.PErsXpLeXf();
		}

		/// <summary>
		/// Returns the page's group collection, which AddRibbonPageGroups fills with an array of
		/// RibbonPageGroup.
		/// </summary>
		internal static object GetRibbonPageGroups(object page)
		{
			return ((RibbonPage)page).Groups;
		}

		internal static void AddRibbonPageGroups(object groups, object range)
		{
			((RibbonPageGroupCollection)groups).AddRange((RibbonPageGroup[])range);
		}

		internal static void SetRibbonPageName(object page, object name)
		{
			((RibbonPage)page).Name = (string)name;
		}

		internal static void SetRibbonPageText(object page, object text)
		{
			((RibbonPage)page).Text = (string)text;
		}

		internal static object GetRibbonPageGroupItemLinks(object group)
		{
			return ((RibbonPageGroup)group).ItemLinks;
		}

		internal static void SetRibbonPageGroupName(object group, object name)
		{
			((RibbonPageGroup)group).Name = (string)name;
		}

		internal static void SetLabelAutoSizeMode(object label, LabelAutoSizeMode mode)
		{
			((LabelControl)label).AutoSizeMode = mode;
		}

		/// <summary>
		/// The page passed here should already be in the control's TabPages, added through
		/// AddTabPages, before it is selected.
		/// </summary>
		internal static void SetTabControlSelectedTabPage(object tabControl, object page)
		{
			((XtraTabControl)tabControl).SelectedTabPage = (XtraTabPage)page;
		}

		internal static object GetTabControlTabPages(object tabControl)
		{
			return ((XtraTabControl)tabControl).TabPages;
		}

		internal static void AddTabPages(object pages, object range)
		{
			((XtraTabPageCollection)pages).AddRange((XtraTabPage[])range);
		}

		internal static void SetTabPageSize(object page, Size size)
		{
			((XtraTabPage)page).Size = size;
		}

		internal static void SetComboBoxSorted(object comboBox, bool sorted)
		{
			((ComboBox)comboBox).Sorted = sorted;
		}

		/// <summary>
		/// Together with SetContainerControlAutoScaleMode, records the design-time scale baseline
		/// that WinForms compares against the runtime font or DPI when resizing the form.
		/// </summary>
		internal static void SetContainerControlAutoScaleDimensions(object container, SizeF dimensions)
		{
			((ContainerControl)container).AutoScaleDimensions = dimensions;
		}

		internal static void SetContainerControlAutoScaleMode(object container, AutoScaleMode mode)
		{
			((ContainerControl)container).AutoScaleMode = mode;
		}

		internal static void SetFormClientSize(object form, Size size)
		{
			((Form)form).ClientSize = size;
		}

		/// <summary>
		/// Casts to Control rather than Form, so it accepts any control and behaves exactly like
		/// GetControlChildren.
		/// </summary>
		internal static object GetFormChildren(object form)
		{
			return ((Control)form).Controls;
		}

		internal static void SetFormBorderStyle(object form, FormBorderStyle style)
		{
			((Form)form).FormBorderStyle = style;
		}

		internal static object GetXtraFormIconOptions(object form)
		{
			return ((XtraForm)form).IconOptions;
		}

		internal static void SetBaseFormIconOptionsIcon(object options, object icon)
		{
			((BaseFormIconOptions)options).Icon = (Icon)icon;
		}

		internal static void SetFormMaximizeBox(object form, bool maximizeBox)
		{
			((Form)form).MaximizeBox = maximizeBox;
		}

		internal static void SetFormMinimizeBox(object form, bool minimizeBox)
		{
			((Form)form).MinimizeBox = minimizeBox;
		}

		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		/// <summary>
		/// Assigns the ribbon that the form shows in its caption area.
		/// </summary>
		internal static void SetRibbonFormRibbon(object form, object ribbon)
		{
			((RibbonForm)form).Ribbon = (RibbonControl)ribbon;
		}

		internal static void SetFormStartPosition(object form, FormStartPosition position)
		{
			((Form)form).StartPosition = position;
		}

		/// <summary>
		/// The handler runs when the form loads, just before it is first shown, not when it is
		/// constructed.
		/// </summary>
		internal static void AddFormLoadHandler(object form, object handler)
		{
			((Form)form).Load += (EventHandler)handler;
		}

		/// <summary>
		/// Closes a batch begun by BeginInit on the same component. Until then, property changes
		/// may be held back instead of applied, so this call belongs after all property setters.
		/// </summary>
		internal static void EndComponentInit(object component)
		{
			((ISupportInitialize)component).EndInit();
		}

		/// <summary>
		/// Passing false re-enables layout without running it at once, leaving the actual pass to
		/// PerformControlLayout.
		/// </summary>
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void PerformControlLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		/// <summary>
		/// Casts to XtraForm, so it requires a DevExpress form, whereas PerformXtraFormLayout below
		/// accepts any Control.
		/// </summary>
		internal static void ResumeXtraFormLayout(object form, bool performLayout)
		{
			((XtraForm)form).ResumeLayout(performLayout);
		}

		internal static void PerformXtraFormLayout(object form)
		{
			((Control)form).PerformLayout();
		}
	}
}
