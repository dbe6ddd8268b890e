/*
 * Models the ribbon's application menus: the 2007 menu with left and right tool areas and a footer
 * toolbar, and the 2010 backstage with a navigation menu and a content area. Areas and the content
 * area reach the manager only through their owning menu. That link is not serialized, and
 * InitRibbon passes the menu back down after loading. Each menu builds its own agent.
 * ApplicationMenuAgent fills and measures the left, right and footer item lists that
 * ApplicationMenuControlUIElement then lays out. BackStageMenuAgent opens a window over the form,
 * and BackStageManager keeps the column that window shows for the active content tool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base of the areas of an application menu that hold tools (the menu's tool areas, the backstage navigation menu).
	/// </summary>
	[Serializable]
	public abstract partial class ApplicationMenuAreaBase : SubObjectBase, ISerializable, IToolsCollectionOwner, IApplicationMenuAreaDesignerInfo
	{
		/// <summary>
		/// This field is not serialized. A loaded area has no menu until InitFileMenu sets one, and
		/// until then ToolbarsManager and Ribbon return null.
		/// </summary>
		[NonSerialized]
		private PopupMenuTool fileMenu;
		private ToolsCollection tools;
		private MenuSettings settings;
		[NonSerialized]
		private AccessibleObject accessibilityObject;

		internal ApplicationMenuAreaBase(PopupMenuTool fileMenu)
		{
			this.fileMenu = fileMenu;
		}

		/// <summary>
		/// Only the "Tools" and "Settings" entries are read, and any other entry name is skipped.
		/// The menu link stays null here.
		/// </summary>
		protected ApplicationMenuAreaBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Tools": this.tools = RibbonUtils.Read(entry, this.tools); break;
					case "Settings": this.settings = RibbonUtils.Read(entry, this.settings); break;
				}
			}
		}

		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An empty tool collection is left out, so a loaded area with no tools starts with no
			// collection at all.
			if (this.tools != null && this.tools.Count > 0)
				info.AddValue("Tools", this.tools);
			if (this.settings != null)
				info.AddValue("Settings", this.settings);
		}

		/// <summary>
		/// The interface call goes to the virtual method so that derived areas can add their own
		/// entries after these.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>The application menu this area belongs to.</summary>
		internal PopupMenuTool FileMenu
		{
			get { return this.fileMenu; }
		}

		/// <summary>
		/// Called after loading. Besides setting the menu, it gives this area to a deserialized
		/// tool collection that has no owner yet; a collection that already has an owner keeps it.
		/// </summary>
		internal void InitFileMenu(PopupMenuTool fileMenu)
		{
			this.fileMenu = fileMenu;
			if (this.tools != null && this.tools.CollectionOwner == null)
				this.tools.InitOwner(this);
		}

		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.fileMenu != null ? this.fileMenu.ToolbarsManager : null; }
		}

		[Browsable(false)]
		public Ribbon Ribbon
		{
			get { return this.ToolbarsManager != null ? this.ToolbarsManager.Ribbon : null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolsCollection Tools
		{
			get { return RibbonUtils.OwnedTools(ref this.tools, this); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuSettings Settings
		{
			// Settings are created on first read. HasSettings and ShouldSerialize look at the
			// field itself, so calling them never creates settings.
			get { return this.settings ?? (this.settings = new MenuSettings(this)); }
		}

		internal bool HasSettings
		{
			get { return this.settings != null; }
		}

		internal ApplicationMenuAreaSettingsResolved SettingsResolved
		{
			// A new resolved object is built on each read, and none is cached.
			get { return new ApplicationMenuAreaSettingsResolved(this); }
		}

		internal virtual int DefaultMinWidth
		{
			get { return 0; }
		}

		internal virtual bool DefaultShowTooltips
		{
			get { return true; }
		}

		/// <summary>
		/// Derived areas override these defaults; ApplicationMenuLeftArea turns large images on.
		/// </summary>
		internal virtual bool DefaultUseLargeImages
		{
			get { return false; }
		}

		/// <summary>Index of the first menu item of this area in the menu agent's items.</summary>
		internal virtual int FirstItemIndex
		{
			get { return 0; }
		}

		internal virtual MenuItemsCollection MenuItems
		{
			// The base answer is all of the file menu's agent items, and it needs the menu link to
			// be set. ApplicationMenuArea narrows it to the area's own items.
			get { return this.fileMenu.MenuAgent.MenuItems; }
		}

		protected internal abstract UIElement GetUIElement(UIElement parent);

		protected abstract UIElement UIElement { get; }

		[Browsable(false)]
		public abstract UIRole UIRole { get; }

		[Browsable(false)]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				// The object is built once and cached. A NavigationMenu gets its own accessible
				// type, and every other area gets the wrapper defined below.
				if (this.accessibilityObject == null)
					this.accessibilityObject = this is NavigationMenu ? new NavigationMenu.NavigationMenuAccessibleObject((NavigationMenu)this) : (AccessibleObject)new ApplicationMenuAreaAccessibleObject(this);
				return this.accessibilityObject;
			}
		}

		internal Rectangle ScreenRect
		{
			get
			{
				UIElement element = this.UIElement;
				// The result is empty while the area has no element, or while its element is on no
				// control; otherwise the element's rect is mapped from its control to screen
				// coordinates.
				if (element == null || element.Control == null)
					return Rectangle.Empty;
				return element.Control.RectangleToScreen(element.Rect);
			}
		}

		internal virtual void ResolveAppearance(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The role's appearance is merged first and the area's own settings appearance after
			// it, with the same requested flags passed on by reference.
			if (role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			if (this.HasSettings && this.Settings.HasAppearance)
				this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);
		}

		protected virtual void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			// Any tool added or removed is reported as a change of the Tools property.
			this.NotifyPropChange(PropertyIds.Tools);
		}

		protected virtual void OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			this.NotifyPropChange(PropertyIds.Tools);
		}

		public override bool ShouldSerialize()
		{
			// ApplicationMenu.GetObjectData uses this to leave out areas that have neither tools
			// nor settings worth saving.
			return (this.tools != null && this.tools.Count > 0) || (this.settings != null && this.settings.ShouldSerialize());
		}

		public override void Reset()
		{
			if (this.tools != null)
				this.tools.Clear();
			if (this.settings != null)
				this.settings.Reset();
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this.ToolbarsManager; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		/// <summary>
		/// As owner of its tool collection, the area is never read-only, allows duplicate keys,
		/// rejects empty keys and asks for tools to be cloned when they are added.
		/// </summary>
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection) { return false; }
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection) { return AllowDuplicates.Always; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection) { return false; }
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection) { return true; }
		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.OnToolAddedToCollection(tool, toolsCollection); }
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.OnToolRemovedFromCollection(tool, toolsCollection); }
		/// <summary>
		/// An area refuses its own menu tool, or any tool that counts as the same logical tool, so
		/// the menu cannot be placed inside itself.
		/// </summary>
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection) { return !tool.IsSameLogicalTool(this.fileMenu); }

		/// <summary>
		/// This is null for the backstage, whose menu is an ApplicationMenu2010 and not an
		/// ApplicationMenu.
		/// </summary>
		IApplicationMenuDesignerInfo IApplicationMenuAreaDesignerInfo.ApplicationMenu { get { return this.fileMenu as ApplicationMenu; } }
		IApplicationMenuAreaSettingsResolvedDesignerInfo IApplicationMenuAreaDesignerInfo.SettingsResolved { get { return this.SettingsResolved; } }

		// Accessible object of an area: its bounds and its tools.
		private sealed class ApplicationMenuAreaAccessibleObject : AccessibleObjectWrapper
		{
			private readonly ApplicationMenuAreaBase area;

			internal ApplicationMenuAreaAccessibleObject(ApplicationMenuAreaBase area)
			{
				this.area = area;
			}

			public override Rectangle Bounds { get { return this.area.ScreenRect; } }

			// A menu's popup is named as the menu that opens it.
			public override string Name { get { return this.area.FileMenu.AccessibilityObject.Name; } }

			/// <summary>
			/// The parent is the menu's accessible object, which places the area below the menu in
			/// the accessibility tree.
			/// </summary>
			public override AccessibleObject Parent { get { return this.area.FileMenu.AccessibilityObject; } }

			public override AccessibleRole Role { get { return AccessibleRole.MenuPopup; } }

			/// <summary>
			/// The children are the area's tools, in collection order.
			/// </summary>
			public override int GetChildCount() { return this.area.Tools.Count; }

			public override AccessibleObject GetChild(int index)
			{
				// An index out of range gives null rather than an exception.
				return index >= 0 && index < this.area.Tools.Count ? this.area.Tools[index].AccessibilityObject : null;
			}
		}
	}

	/// <summary>
	/// A tool area of the (2007 style) application menu.
	/// </summary>
	[Serializable]
	public partial class ApplicationMenuArea : ApplicationMenuAreaBase
	{
		[NonSerialized]
		private UIElement uiElement;

		internal ApplicationMenuArea(ApplicationMenu menu) : base(menu)
		{
		}

		protected ApplicationMenuArea(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Browsable(false)]
		public ApplicationMenu ApplicationMenu
		{
			get { return this.FileMenu as ApplicationMenu; }
		}

		protected internal override UIElement GetUIElement(UIElement parent)
		{
			// The cached element is reused only while it has the same parent; a new parent element
			// gets a new ApplicationMenuAreaUIElement.
			MenuItemAreaUIElement element = this.uiElement as MenuItemAreaUIElement;
			if (element == null || element.Parent != parent)
				this.uiElement = element = new ApplicationMenuAreaUIElement(parent, this);
			return element;
		}

		protected override UIElement UIElement
		{
			get { return this.uiElement; }
		}

		/// <summary>The menu items of this area's tools.</summary>
		internal override MenuItemsCollection MenuItems
		{
			// The agent is asked with this area as context: ApplicationMenuAgent answers the right
			// area with its own list and the left area with the base items.
			get { return this.FileMenu.MenuAgent.GetMenuItems(this); }
		}

		public override UIRole UIRole
		{
			get { return this.ToolbarsManager == null ? null : StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.ApplicationMenu); }
		}
	}

	/// <summary>
	/// The left (command) tool area of the application menu.
	/// </summary>
	[Serializable]
	public partial class ApplicationMenuLeftArea : ApplicationMenuArea
	{
		internal ApplicationMenuLeftArea(ApplicationMenu menu) : base(menu)
		{
		}

		protected ApplicationMenuLeftArea(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal override bool DefaultUseLargeImages
		{
			get { return true; }
		}

		public override UIRole UIRole
		{
			get { return this.ToolbarsManager == null ? null : StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.ApplicationMenu); }
		}
	}

	/// <summary>
	/// Base of the ribbon's application menus: the menu tool bound to its ribbon.
	/// </summary>
	[Serializable]
	public abstract partial class ApplicationMenuBase : PopupMenuTool
	{
		/// <summary>
		/// This field is not serialized. A loaded menu has no ribbon until InitRibbon, so Ribbon
		/// and FallbackToolbarsManager give null, and the button lookups find nothing.
		/// </summary>
		[NonSerialized]
		private Ribbon ribbon;

		internal ApplicationMenuBase(Ribbon ribbon, string key) : base(key)
		{
			this.ribbon = ribbon;
		}

		protected ApplicationMenuBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal virtual void InitRibbon(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		[Browsable(false)]
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		internal override UltraToolbarsManager FallbackToolbarsManager
		{
			// This lets the menu find the manager through its ribbon.
			get { return this.ribbon != null ? this.ribbon.ToolbarsManager : null; }
		}

		/// <summary>Opens the menu as a click on the ribbon's application menu button does.</summary>
		internal override void DoDefaultActionInternal()
		{
			// While the menu is closed and the ribbon shows its menu button, a simulated button
			// click opens it the way a user's click would. When the menu is open, or there is no
			// ribbon or no button, the base action runs.
			ButtonUIElementBase button = this.ribbon != null ? this.ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)) as ButtonUIElementBase : null;
			if (!this.IsOpen && button != null)
				button.PerformClick();
			else
				base.DoDefaultActionInternal();
		}

		/// <summary>Opens the menu below the ribbon's application menu button, as a click on the button does.</summary>
		public override void DropDown(bool delay)
		{
			UIElement button = this.ribbon != null ? this.ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)) : null;
			// The popup's top left corner is the button's bottom left corner, mapped to the
			// screen. With no ribbon, no button element or no control, nothing opens.
			if (button != null && button.Control != null)
				this.ShowPopup(button.Control.PointToScreen(new Point(button.Rect.Left, button.Rect.Bottom)), button.Control);
		}

		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new ApplicationMenuAccessibleObject(this);
		}

		// The menu's object: named as its button reads (the caption, else "File"), a child of the ribbon's object.
		private sealed class ApplicationMenuAccessibleObject : ToolAccessibleObject
		{
			private readonly ApplicationMenuBase menu;

			internal ApplicationMenuAccessibleObject(ApplicationMenuBase menu) : base(menu)
			{
				this.menu = menu;
			}

			public override string Name
			{
				// An empty or null caption reads as "File".
				get { return string.IsNullOrEmpty(base.Name) ? "File" : base.Name; }
			}

			public override AccessibleObject Parent
			{
				// The parent is null while the menu is bound to no ribbon.
				get { return this.menu.Ribbon != null ? this.menu.Ribbon.AccessibilityObject : null; }
			}
		}
	}

	/// <summary>
	/// The 2007 style application menu: a left command area and a right area (recent items) with a footer toolbar.
	/// </summary>
	[Serializable]
	public partial class ApplicationMenu : ApplicationMenuBase, IApplicationMenuDesignerInfo
	{
		private ApplicationMenuLeftArea toolAreaLeft;
		private ApplicationMenuArea toolAreaRight;

		internal ApplicationMenu(Ribbon ribbon) : base(ribbon, "ApplicationMenu")
		{
		}

		/// <summary>
		/// Only the area entries are read here; the base constructor reads the tool's own entries,
		/// and the areas get their menu link later from InitRibbon.
		/// </summary>
		protected ApplicationMenu(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "ToolAreaLeft": this.toolAreaLeft = RibbonUtils.Read(entry, this.toolAreaLeft); break;
					case "ToolAreaRight": this.toolAreaRight = RibbonUtils.Read(entry, this.toolAreaRight); break;
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Areas with no tools or settings to save are left out; the getters create them again,
			// empty, on first read.
			if (this.toolAreaLeft != null && this.toolAreaLeft.ShouldSerialize())
				info.AddValue("ToolAreaLeft", this.toolAreaLeft);
			if (this.toolAreaRight != null && this.toolAreaRight.ShouldSerialize())
				info.AddValue("ToolAreaRight", this.toolAreaRight);
		}

		/// <summary>
		/// This rebinds after loading: the base sets the ribbon, and then each area that already
		/// exists gets this menu back.
		/// </summary>
		internal override void InitRibbon(Ribbon ribbon)
		{
			base.InitRibbon(ribbon);
			if (this.toolAreaLeft != null)
				this.toolAreaLeft.InitFileMenu(this);
			if (this.toolAreaRight != null)
				this.toolAreaRight.InitFileMenu(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuLeftArea ToolAreaLeft
		{
			// The area is created on first read and is already bound to this menu.
			get { return this.toolAreaLeft ?? (this.toolAreaLeft = new ApplicationMenuLeftArea(this)); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuArea ToolAreaRight
		{
			get { return this.toolAreaRight ?? (this.toolAreaRight = new ApplicationMenuArea(this)); }
		}

		private ApplicationMenuFooterToolbar footerToolbar;

		/// <summary>The toolbar along the bottom of the menu (Options, Exit, ...).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuFooterToolbar FooterToolbar
		{
			// The toolbar is created on first read; its constructor stores this menu and keeps the
			// toolbar out of the toolbar list.
			get { return this.footerToolbar ?? (this.footerToolbar = new ApplicationMenuFooterToolbar(this)); }
		}

		/// <summary>Screen rectangle of the drop-downs opened from the left area (none open: empty).</summary>
		internal Rectangle LeftAreaOwnedMenuDropDownRect
		{
			get { return this.ToolAreaLeft.ScreenRect; }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			return new ApplicationMenuAgent(this);
		}

		/// <summary>While the menu is open its left and right areas and its footer toolbar are its accessible children.</summary>
		internal override int AccessibleChildCount
		{
			// This count agrees with GetAccessibleChild: an open menu has children 0 to 2 (left
			// area, right area, footer), and a closed menu has none.
			get { return this.IsOpen ? 3 : 0; }
		}

		internal override AccessibleObject GetAccessibleChild(int index)
		{
			if (!this.IsOpen || index < 0 || index > 2)
				return null;

			return index == 0 ? this.ToolAreaLeft.AccessibilityObject : index == 1 ? this.ToolAreaRight.AccessibilityObject : this.FooterToolbar.AccessibilityObject;
		}

		IRibbonDesignerInfo IApplicationMenuDesignerInfo.Ribbon { get { return this.Ribbon; } }

		void IApplicationMenuDesignerInfo.RefreshDropDownContents()
		{
			this.RefreshDropDownContents();
		}
	}

	/// <summary>
	/// The toolbar along the bottom of the 2007 style application menu.
	/// </summary>
	[Serializable]
	public partial class ApplicationMenuFooterToolbar : UltraToolbar
	{
		[NonSerialized]
		private ApplicationMenu applicationMenu;

		internal ApplicationMenuFooterToolbar(ApplicationMenu menu) : base("ApplicationMenuFooterToolbar")
		{
			this.applicationMenu = menu;
			this.ShowInToolbarList = false;
		}

		protected ApplicationMenuFooterToolbar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Browsable(false)]
		public ApplicationMenu ApplicationMenu
		{
			get { return this.applicationMenu; }
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			// The manager comes through the menu while the toolbar is attached to one, and
			// otherwise as for any toolbar.
			get { return this.applicationMenu != null ? this.applicationMenu.ToolbarsManager : base.ToolbarsManager; }
		}
	}

	/// <summary>
	/// The backstage (2010 style) application menu: a navigation menu on the left and a content area.
	/// </summary>
	[Serializable]
	public partial class ApplicationMenu2010 : ApplicationMenuBase
	{
		private NavigationMenu navigationMenu;
		private ContentArea contentArea;
		/// <summary>
		/// Default means that the manager's style decides; see DisplayStyleResolved.
		/// </summary>
		private ApplicationMenu2010DisplayStyle displayStyle = ApplicationMenu2010DisplayStyle.Default;
		[NonSerialized]
		private BackStageManager backStageManager;

		internal ApplicationMenu2010(Ribbon ribbon) : base(ribbon, "ApplicationMenu2010")
		{
		}

		protected ApplicationMenu2010(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "NavigationMenu": this.navigationMenu = RibbonUtils.Read(entry, this.navigationMenu); break;
					case "ContentArea": this.contentArea = RibbonUtils.Read(entry, this.contentArea); break;
					case "DisplayStyle": this.displayStyle = RibbonUtils.Read(entry, this.displayStyle); break;
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The display style is written even when it is Default. The navigation menu and the
			// content area are written only when they have something to save.
			info.AddValue("DisplayStyle", this.displayStyle);
			if (this.navigationMenu != null && this.navigationMenu.ShouldSerialize())
				info.AddValue("NavigationMenu", this.navigationMenu);
			if (this.contentArea != null && this.contentArea.ShouldSerialize())
				info.AddValue("ContentArea", this.contentArea);
		}

		internal override void InitRibbon(Ribbon ribbon)
		{
			base.InitRibbon(ribbon);
			if (this.navigationMenu != null)
				this.navigationMenu.InitFileMenu(this);
			// The content area is not an ApplicationMenuAreaBase, so it is bound through its own
			// InitMenu.
			if (this.contentArea != null)
				this.contentArea.InitMenu(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigationMenu NavigationMenu
		{
			get { return this.navigationMenu ?? (this.navigationMenu = new NavigationMenu(this)); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ContentArea ContentArea
		{
			get { return this.contentArea ?? (this.contentArea = new ContentArea(this)); }
		}

		public ApplicationMenu2010DisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; this.NotifyPropChange(PropertyIds.DisplayStyle); }
		}

		/// <summary>The display style, Default following the manager's style.</summary>
		internal ApplicationMenu2010DisplayStyle DisplayStyleResolved
		{
			get
			{
				if (this.displayStyle != ApplicationMenu2010DisplayStyle.Default)
					return this.displayStyle;

				UltraToolbarsManager manager = this.ToolbarsManager;
				// An explicit style is returned as set. Default gives Office2013 when the
				// manager's resolved style is Office2013, and Office2010 for any other style or
				// when there is no manager.
				return manager != null && manager.StyleResolved == ToolbarStyle.Office2013 ? ApplicationMenu2010DisplayStyle.Office2013 : ApplicationMenu2010DisplayStyle.Office2010;
			}
		}

		internal BackStageManager BackStageManager
		{
			// The manager is created on first read; HasBackStageManager tests for it without
			// creating one.
			get { return this.backStageManager ?? (this.backStageManager = new BackStageManager(this)); }
		}

		internal bool HasBackStageManager
		{
			get { return this.backStageManager != null; }
		}

		internal BackStageMenuAgent BackStageMenuAgent
		{
			// This is null when the agent is of another type.
			get { return this.MenuAgent as BackStageMenuAgent; }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			return new BackStageMenuAgent(this);
		}

		/// <summary>While the backstage is open its back button and navigation menu are the menu's accessible children.</summary>
		internal override int AccessibleChildCount
		{
			// An open backstage maps index 0 to the back button and index 1 to the navigation
			// menu, as GetAccessibleChild does; a closed one has no children.
			get { return this.IsOpen ? 2 : 0; }
		}

		internal override AccessibleObject GetAccessibleChild(int index)
		{
			if (!this.IsOpen || index < 0 || index > 1)
				return null;

			return index == 0 ? this.NavigationMenu.BackStageBackButtonAccessibilityObject : this.NavigationMenu.AccessibilityObject;
		}
	}

	/// <summary>
	/// Keeps the columns the backstage content area shows: the active content tool's menus or control.
	/// </summary>
	internal partial class BackStageManager
	{
		private readonly ApplicationMenu2010 menu;
		/// <summary>
		/// The tool whose content the area shows; it is null until one is chosen.
		/// </summary>
		private PopupToolBase activeContentTool;
		/// <summary>
		/// The list holds one MenuInfo per column and is null while no tool is active.
		/// </summary>
		private List<MenuInfo> menuInfoList;

		internal BackStageManager(ApplicationMenu2010 menu)
		{
			this.menu = menu;
		}

		internal bool HasMenuInfoList
		{
			get { return this.menuInfoList != null; }
		}

		internal List<MenuInfo> MenuInfoList
		{
			get { return this.menuInfoList; }
		}

		/// <summary>Builds the column list for the active content tool, choosing the default tool when none is active.</summary>
		internal void RefreshMenuList()
		{
			// With no active tool, the first eligible tool is chosen. Otherwise the same tool is
			// set again, which rebuilds the list, raises the event and repaints.
			if (this.activeContentTool == null)
				this.AssignDefaultContentTool();
			else
				this.ActiveContentTool = this.activeContentTool;
		}

		internal PopupToolBase ActiveContentTool
		{
			get { return this.activeContentTool; }
			set
			{
				// Only a control container's control is hidden, and only when another tool
				// replaces it; setting the same tool again leaves its control shown.
				PopupControlContainerTool old = this.activeContentTool as PopupControlContainerTool;
				if (old != null && old != value && old.Control != null)
					old.Control.Visible = false;
				this.activeContentTool = value;
				// The list is rebuilt on every set: null for no tool, and otherwise a single
				// column for the new tool.
				this.menuInfoList = null;
				if (value != null)
				{
					this.menuInfoList = new List<MenuInfo>();
					this.menuInfoList.Add(new MenuInfo(value));
				}
				// The event is raised on every set, even when the tool is unchanged; without a
				// ribbon or a manager, no event is raised.
				this.menu.Ribbon?.ToolbarsManager?.FireEvent(ToolbarEventIds.BackstageActiveContentToolChanged, new EventArgs());
				// The backstage window and its children are repainted only when the agent's popup
				// control is a BackStageViewControl.
				BackStageViewControl control = this.menu.MenuAgent.PopupControl as BackStageViewControl;
				if (control != null)
					control.Invalidate(true);
			}
		}

		/// <summary>Makes the first enabled, visible popup tool of the navigation menu the active content tool.</summary>
		internal void AssignDefaultContentTool()
		{
			// This walks the navigation tools in order. With BackInfo (a button tool), Print and
			// Share, Print is chosen as the first popup tool that is enabled and visible. When no
			// tool qualifies, nothing is set and the active tool stays as it was.
			foreach (ToolBase tool in this.menu.NavigationMenu.Tools)
			{
				PopupToolBase popup = tool as PopupToolBase;
				if (popup != null && popup.EnabledResolved && popup.VisibleResolved)
				{
					this.ActiveContentTool = popup;
					return;
				}
			}
		}

		/// <summary>One column of the content area: a tool and the element that shows it.</summary>
		internal partial class MenuInfo
		{
			private readonly ToolBase tool;
			private UIElement element;

			internal MenuInfo(ToolBase tool)
			{
				this.tool = tool;
			}

			internal ToolBase Tool
			{
				get { return this.tool; }
			}

			/// <summary>
			/// A hosted control gives its own size, any other popup gives the drop-down size its
			/// agent asks for, and a tool that is not a popup gives Size.Empty.
			/// </summary>
			internal Size PreferredSize
			{
				get
				{
					PopupControlContainerTool container = this.tool as PopupControlContainerTool;
					if (container != null && container.Control != null)
						return container.Control.Size;

					PopupToolBase popup = this.tool as PopupToolBase;
					return popup != null ? popup.MenuAgent.CalculateRequiredDropDownSize() : Size.Empty;
				}
			}

			internal UIElement GetUIElement(UIElement parent)
			{
				// The element is rebuilt only for a new parent. The cast in the else branch holds
				// because ActiveContentTool only takes PopupToolBase tools.
				if (this.element == null || this.element.Parent != parent)
				{
					PopupControlContainerTool container = this.tool as PopupControlContainerTool;
					if (container != null)
						this.element = new ContentAreaControlUIElement(parent, container);
					else
						this.element = new BackStageContentAreaMenuUIElement(parent, ((PopupToolBase)this.tool).MenuAgent);
				}
				return this.element;
			}
		}
	}

	/// <summary>
	/// The menu agent of the 2007 style application menu: its items are the tools of the left area; the right area and
	/// the footer toolbar keep their items in collections of their own.
	/// </summary>
	internal partial class ApplicationMenuAgent : PopupMenuAgent
	{
		/// <summary>
		/// The left area's items are the base MenuItems; these two lists keep the right area's and
		/// the footer's items apart.
		/// </summary>
		private readonly MenuItemsCollection rightItems;
		private readonly MenuItemsCollection footerItems;
		private int leftAreaWidth;
		/// <summary>
		/// Both values are set by CalculateRequiredDropDownSize and read by
		/// ApplicationMenuControlUIElement, so the size must be calculated before layout;
		/// GetPopupControl does this when it builds the window.
		/// </summary>
		private int footerHeight;

		internal ApplicationMenuAgent(ApplicationMenu menu) : base(menu)
		{
			this.rightItems = new MenuItemsCollection(this);
			this.footerItems = new MenuItemsCollection(this);
		}

		internal int LeftAreaWidth
		{
			get { return this.leftAreaWidth; }
		}

		internal int FooterHeight
		{
			get { return this.footerHeight; }
		}

		protected override void PopulateMenuItems()
		{
			ApplicationMenu menu = (ApplicationMenu)this.PopupMenuTool;
			// Only visible tools get items. The left area's items go into the base list, and the
			// right area's and the footer's into their own.
			this.PopulateToolMenuItems(menu.ToolAreaLeft.Tools, tool => tool.VisibleResolved);
			this.PopulateToolMenuItems(menu.ToolAreaRight.Tools, tool => tool.VisibleResolved, this.rightItems);
			this.PopulateToolMenuItems(menu.FooterToolbar.Tools, tool => tool.VisibleResolved, this.footerItems);
		}

		/// <summary>The items of an item's own collection, of the right area or of the footer toolbar; else the left area's.</summary>
		internal override MenuItemsCollection GetMenuItems(object context)
		{
			ApplicationMenu menu = (ApplicationMenu)this.PopupMenuTool;
			MenuItemBase item = context as MenuItemBase;
			// An item returns the list it belongs to, so a right-area or footer item finds its own
			// list rather than the left area's.
			if (item != null && item.ParentCollection != null)
				return item.ParentCollection;
			if (context == menu.ToolAreaRight)
				return this.rightItems;
			return context == menu.FooterToolbar ? this.footerItems : base.GetMenuItems(context);
		}

		/// <summary>The left area's size, the right area beside it and the footer's buttons below both.</summary>
		internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
		{
			base.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);
			// Padding is counted on both sides of the items when the agent includes it, and is 0
			// otherwise.
			int padding = this.IncludePaddingAroundMenuItems ? 2 * this.Metrics.PaddingAroundMenuitem : 0;
			Size left = this.GetItemsSize(this.MenuItems), right = this.GetItemsSize(this.rightItems);
			this.leftAreaWidth = left.Width + padding;
			this.footerHeight = 0;
			int footerWidth = 0;
			// Each footer button takes its width plus 4, and the footer is as high as its highest
			// button plus 4. For example, buttons of 60x22 and 40x24 give footerWidth 108 and
			// footerHeight 28.
			foreach (MenuItemBase item in this.footerItems)
			{
				footerWidth += item.CachedSize.Width + 4;
				this.footerHeight = Math.Max(this.footerHeight, item.CachedSize.Height + 4);
			}

			// The width grows by the right area, or by however far the footer runs past the left
			// area if that is more. Example: with left width 150, right width 200, padding 4 and a
			// footer width of 108, max(204, -42) adds 204. The height grows only by the right
			// area's excess over the left, plus the footer.
			preferredSize.Width += Math.Max(right.Width + padding, footerWidth - left.Width);
			preferredSize.Height += Math.Max(0, right.Height - left.Height) + this.footerHeight;
			// All four sizes are the same, so the menu keeps one fixed size.
			minSize = preferredMinSize = maxSize = preferredSize;
		}

		private Size GetItemsSize(MenuItemsCollection items)
		{
			bool chevron;
			Size min, preferredMin, preferred, max;
			// Only the preferred size is used; the chevron flag and the other sizes are dropped.
			this.CalculateSizeRequiredForMenuItems(items, 0, out chevron, out min, out preferredMin, out preferred, out max);
			return preferred;
		}

		protected internal override PopupControlBase GetPopupControl()
		{
			ApplicationMenuControl control = new ApplicationMenuControl(this);
			// Calculating the size here also sets LeftAreaWidth and FooterHeight, which the
			// control's layout reads.
			control.Size = this.CalculateRequiredDropDownSize();
			return control;
		}

		/// <summary>The menu opens even when only its areas hold tools.</summary>
		protected internal override bool OkToDropDown
		{
			// The menu opens when it is enabled and either the menu itself or one of its tool
			// areas holds a tool; footer tools alone do not open it.
			get { return this.PopupMenuTool.EnabledResolved && (this.PopupMenuTool.Tools.Count > 0 || ((ApplicationMenu)this.PopupMenuTool).ToolAreaLeft.Tools.Count > 0 || ((ApplicationMenu)this.PopupMenuTool).ToolAreaRight.Tools.Count > 0); }
		}
	}

	/// <summary>
	/// The window of the 2007 style application menu.
	/// </summary>
	internal partial class ApplicationMenuControl : PopupMenuControl
	{
		private ApplicationMenuControlUIElement mainElement;

		internal ApplicationMenuControl(ApplicationMenuAgent agent) : base(agent)
		{
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// The element is built once per control and then reused.
			return this.mainElement ?? (this.mainElement = new ApplicationMenuControlUIElement(this));
		}
	}

	/// <summary>
	/// Root element of the 2007 style application menu: the left area's tools, the right area's beside them and the
	/// footer toolbar's buttons along the bottom.
	/// </summary>
	public partial class ApplicationMenuControlUIElement : PopupMenuControlUIElement
	{
		internal ApplicationMenuControlUIElement(ApplicationMenuControl control) : base(control)
		{
		}

		protected override void PositionChildElements()
		{
			ApplicationMenuAgent agent = (ApplicationMenuAgent)this.MenuAgent;
			ApplicationMenu menu = (ApplicationMenu)agent.PopupMenuTool;
			// The old children are kept so that the footer element can be reused; the areas cache
			// their own elements.
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			Rectangle rect = this.RectInsideBorders;
			// The areas get the inside height less the footer. For example, an inside height of
			// 300 and a FooterHeight of 28 give areas 272 high, with the footer at Y + 272.
			int height = rect.Height - agent.FooterHeight;

			UIElement left = menu.ToolAreaLeft.GetUIElement(this);
			left.Rect = new Rectangle(rect.X, rect.Y, agent.LeftAreaWidth, height);
			UIElement right = menu.ToolAreaRight.GetUIElement(this);
			// The right area starts where the left area ends and takes all the width up to the
			// right border.
			right.Rect = new Rectangle(left.Rect.Right, rect.Y, rect.Right - left.Rect.Right, height);
			// An old footer element is reused if there is one; otherwise a new one is made.
			UIElement footer = UIElement.ExtractExistingElement(oldList, typeof(ApplicationMenuFooterUIElement), true) ?? new ApplicationMenuFooterUIElement(this, agent);
			footer.Rect = new Rectangle(rect.X, rect.Y + height, rect.Width, agent.FooterHeight);
			this.ChildElements.Add(left);
			this.ChildElements.Add(right);
			this.ChildElements.Add(footer);
		}
	}

	/// <summary>
	/// A tool area of the 2007 style application menu: the menu items of its own tools.
	/// </summary>
	public partial class ApplicationMenuAreaUIElement : MenuItemAreaUIElement
	{
		private readonly ApplicationMenuArea area;

		internal ApplicationMenuAreaUIElement(UIElement parent, ApplicationMenuArea area) : base(parent, area.FileMenu.MenuAgent)
		{
			this.area = area;
		}

		protected override void PositionChildElements()
		{
			// The area lays out its own items, starting at index 0.
			this.PositionMenuItems(this.area.MenuItems, 0);
		}
	}

	/// <summary>
	/// The footer toolbar's buttons in a row at the bottom right of the 2007 style application menu.
	/// </summary>
	public partial class ApplicationMenuFooterUIElement : MenuItemAreaUIElement
	{
		internal ApplicationMenuFooterUIElement(UIElement parent, ApplicationMenuAgent agent) : base(parent, agent)
		{
		}

		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			// Asking with the footer toolbar as context returns the footer's own item list.
			MenuItemsCollection items = this.MenuAgent.GetMenuItems(((ApplicationMenu)this.MenuAgent.PopupTool).FooterToolbar);
			// Buttons are laid from the right edge leftwards, last item first, each in a slot 4
			// wider than itself with a 2 pixel inset. For example, with Right at 400 and widths 60
			// and 40, the second button sits at x 358 and the first at x 294.
			int x = this.Rect.Right;
			for (int i = items.Count - 1; i >= 0; i--)
			{
				MenuItemBase item = items[i];
				UIElement element = item.GetUIElement(this, UIElement.ExtractExistingElement(oldList, item.GetMenuUIElementType(), true));
				x -= item.CachedSize.Width + 4;
				element.Rect = new Rectangle(x + 2, this.Rect.Y + 2, item.CachedSize.Width, this.Rect.Height - 4);
				this.ChildElements.Add(element);
			}
		}
	}

	/// <summary>
	/// The menu agent of the backstage: it drops down a BackStageViewControl.
	/// </summary>
	internal partial class BackStageMenuAgent : PopupMenuAgent
	{
		/// <summary>
		/// Holds the sizes the hosted controls had before the content area resized them; they are
		/// put back when the popup closes.
		/// </summary>
		private readonly Dictionary<Control, Size> initialControlsSize = new Dictionary<Control, Size>();

		internal BackStageMenuAgent(ApplicationMenu2010 menu) : base(menu)
		{
		}

		internal ApplicationMenu2010 ApplicationMenu2010
		{
			get { return (ApplicationMenu2010)this.PopupMenuTool; }
		}

		/// <summary>Sizes of the hosted controls before the content area resized them.</summary>
		internal IDictionary<Control, Size> InitialControlsSize
		{
			get { return this.initialControlsSize; }
		}

		/// <summary>The backstage covers the form's client area below the application menu button, where it opens.</summary>
		private Size BackStageSize
		{
			get
			{
				Form form = this.ToolbarsManager != null ? this.ToolbarsManager.FindForm() : null;
				UIElement button = this.ApplicationMenu2010.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement));
				// This is the button's bottom left in the form's client coordinates, and the
				// backstage takes the client area from there down. For example, a client area of
				// 800x500 and a button bottom at (0, 60) give 800x440. Without a form the size is
				// 640x480, and with a form but no button element it is the whole client size.
				Point top = form != null && button != null && button.Control != null ? form.PointToClient(button.Control.PointToScreen(new Point(button.Rect.Left, button.Rect.Bottom))) : Point.Empty;
				return form != null ? form.ClientSize - new Size(top) : new Size(640, 480);
			}
		}

		internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
		{
			// All four sizes are equal, so the form sets the backstage size, not its items.
			minSize = preferredMinSize = preferredSize = maxSize = this.BackStageSize;
		}

		/// <summary>The menu items are the navigation menu's tools.</summary>
		protected override void PopulateMenuItems()
		{
			// Only visible navigation tools get items.
			this.PopulateToolMenuItems(this.ApplicationMenu2010.NavigationMenu.Tools, tool => tool.VisibleResolved);
		}

		/// <summary>A content tool of the navigation menu is not dropped down: a click shows it in the content area.</summary>
		protected override MenuItemBase CreateToolMenuItem(ToolBase tool)
		{
			// Popup tools become content items, which select their content instead of dropping
			// down; any other tool becomes an ordinary menu item.
			return tool is PopupToolBase ? new BackStageContentMenuItem(tool) : base.CreateToolMenuItem(tool);
		}

		/// <summary>The backstage opens even when its navigation menu is empty.</summary>
		protected internal override bool OkToDropDown
		{
			// Only the menu's enablement is tested.
			get { return this.ApplicationMenu2010.EnabledResolved; }
		}

		protected internal override PopupControlBase GetPopupControl()
		{
			BackStageViewControl control = new BackStageViewControl(this);
			// The window gets the same size that CalculateRequiredDropDownSize reports.
			control.Size = this.BackStageSize;
			return control;
		}

		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			// The recorded sizes are restored and the record is emptied, so the next opening
			// records afresh.
			foreach (KeyValuePair<Control, Size> pair in this.initialControlsSize)
				pair.Key.Size = pair.Value;
			this.initialControlsSize.Clear();
			// The content tools' controls are the caller's: they leave the window before it is disposed.
			BackStageViewControl view = this.PopupControl as BackStageViewControl;
			if (view != null)
				view.DockArea.Controls.Clear();
			base.OnPopupClosed(sender, e);
		}
	}

	/// <summary>
	/// A navigation menu item of a content tool: clicking it (or Enter) makes its tool the active content tool.
	/// </summary>
	internal partial class BackStageContentMenuItem : ToolMenuItem
	{
		internal BackStageContentMenuItem(ToolBase tool) : base(tool)
		{
		}

		protected internal override bool IsPopup
		{
			// No submenu opens from this item, and clicking it leaves the backstage open.
			get { return false; }
		}

		internal override bool CloseAllMenusWhenClicked
		{
			get { return false; }
		}

		/// <summary>
		/// The cast in the body holds because BackStageMenuAgent makes these items only for
		/// PopupToolBase tools.
		/// </summary>
		protected internal override void OnClick()
		{
			((BackStageMenuAgent)this.MenuAgent).ApplicationMenu2010.NavigationMenu.SetActiveContentToolInternal((PopupToolBase)this.Tool);
		}
	}

	/// <summary>
	/// The window of the backstage: a popup dock area whose main element shows the navigation menu and the content area.
	/// </summary>
	internal partial class BackStageViewControl : PopupControlBase
	{
		private readonly UltraToolbarsDockArea dockArea;

		internal BackStageViewControl(BackStageMenuAgent agent) : base(agent)
		{
			// The dock area, bound to the manager and to this agent, fills the window.
			this.dockArea = new UltraToolbarsDockArea(agent.ToolbarsManager, agent);
			this.dockArea.Dock = DockStyle.Fill;
			this.Controls.Add(this.dockArea);
		}

		internal ApplicationMenu2010 ApplicationMenu2010
		{
			get { return ((BackStageMenuAgent)this.MenuAgent).ApplicationMenu2010; }
		}

		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		// The dock area filling the window draws the backstage: the window's own element lays out no menu items.
		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// A new element is made on each call; nothing is cached here.
			return new ControlUIElementBase(this, this.ToolbarsManager);
		}
	}

	/// <summary>
	/// Settings and layout values of the backstage content area.
	/// </summary>
	[Serializable]
	public partial class ContentArea : SubObjectBase, ISerializable
	{
		private MenuSettings settings;
		/// <summary>
		/// A value of -1 means unset: the getters then give the defaults 10 and 20, and
		/// ShouldSerialize treats the value as unchanged.
		/// </summary>
		private int spaceBetweenColumns = -1;
		private int distanceFromTop = -1;
		[NonSerialized]
		private ApplicationMenu2010 menu;

		internal ContentArea(ApplicationMenu2010 menu)
		{
			this.menu = menu;
		}

		protected ContentArea(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Settings": this.settings = RibbonUtils.Read(entry, this.settings); break;
					case "SpaceBetweenColumns": this.spaceBetweenColumns = RibbonUtils.Read(entry, this.spaceBetweenColumns); break;
					case "DistanceFromTop": this.distanceFromTop = RibbonUtils.Read(entry, this.distanceFromTop); break;
				}
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Both values are written even when they are -1; the settings are written only once
			// they have been created.
			info.AddValue("SpaceBetweenColumns", this.spaceBetweenColumns);
			info.AddValue("DistanceFromTop", this.distanceFromTop);
			if (this.settings != null)
				info.AddValue("Settings", this.settings);
		}

		internal void InitMenu(ApplicationMenu2010 menu)
		{
			this.menu = menu;
		}

		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.menu != null ? this.menu.ToolbarsManager : null; }
		}

		public MenuSettings Settings
		{
			get { return this.settings ?? (this.settings = new MenuSettings(this)); }
		}

		internal bool HasSettings
		{
			get { return this.settings != null; }
		}

		public ContentAreaSettingsResolved SettingsResolved
		{
			get { return new ContentAreaSettingsResolved(this); }
		}

		/// <summary>Gap before each column, in pixels (-1: 10).</summary>
		public int SpaceBetweenColumns
		{
			// Only negative values fall back to the default: 0 gives no gap, and setting -1
			// returns to 10.
			get { return this.spaceBetweenColumns < 0 ? 10 : this.spaceBetweenColumns; }
			set { this.spaceBetweenColumns = value; this.NotifyPropChange(PropertyIds.SpaceBetweenColumns); }
		}

		/// <summary>Distance of the menus from the top of the area, in pixels (-1: 20).</summary>
		public int DistanceFromTop
		{
			get { return this.distanceFromTop < 0 ? 20 : this.distanceFromTop; }
			set { this.distanceFromTop = value; this.NotifyPropChange(PropertyIds.DistanceFromTop); }
		}

		internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.HasSettings && this.settings.HasAppearance)
				this.settings.Appearance.MergeData(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				// A BackColor that is still requested here is set to the window color, and its
				// flag is cleared.
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		public override bool ShouldSerialize()
		{
			// The content area is saved when either spacing value is set or the settings have
			// something to save.
			return this.spaceBetweenColumns >= 0 || this.distanceFromTop >= 0 || (this.settings != null && this.settings.ShouldSerialize());
		}
	}
}
