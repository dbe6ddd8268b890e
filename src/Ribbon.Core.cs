/*
 * Holds the ribbon state of a toolbars manager and turns it into the values that layout and
 * drawing read: tabs, contextual tab groups, group settings, two kinds of file menu, the quick
 * access toolbar (QAT) and the caption area. Property setters raise a property change, then drop
 * cached measures through DirtyAll or DirtyGroupLayout, which reach the manager's top dock area
 * when there is one. Serialization writes a subset of the fields by name. The deserializing
 * constructor reads them back, OnDeserialization re-points the collections, and InitializeFrom
 * moves a loaded ribbon's settings, tabs and saved QAT tools into the live ribbon. Selection is
 * kept both as a tab and as its key, so a key read from a saved layout resolves to a tab on first
 * use. Nested helper classes supply key tips, accessibility children and size caches; the metrics
 * cache is dropped whenever system user preferences change.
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
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UIAutomation;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon of a toolbars manager: tabs of tool groups, the application menu, the quick access toolbar and the caption area.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class Ribbon
	{
		/// <summary>
		/// The owning manager. It is not serialized, so a deserialized ribbon has no manager until
		/// InitializeManager sets one; while it is null, the resolved properties fall back to
		/// defaults (Style gives Office2007, ImageSize gives 16x16, RibbonContainer gives null).
		/// </summary>
		[NonSerialized]
		private UltraToolbarsManager toolbarsManager;
		private bool visible;
		private string caption;
		private RibbonTabCollection tabs;
		private ContextualTabGroupsCollection contextualTabGroups;
		private RibbonGroupSettings groupSettings;
		private ApplicationMenu applicationMenu;
		private ApplicationMenu2010 applicationMenu2010;
		[NonSerialized]
		private QuickAccessToolbar quickAccessToolbar;
		/// <summary>
		/// Filled only by the deserializing constructor. The live QAT is not serialized as an
		/// object, so InitializeFrom copies these saved tools and this location into it.
		/// </summary>
		private ToolsCollection loadedQatTools;
		/// <summary>
		/// Stays AboveRibbon when the saved data has no QatLocation entry; GetObjectData writes
		/// that entry only if the saved ribbon had created its QAT.
		/// </summary>
		private QuickAccessToolbarLocation loadedQatLocation = QuickAccessToolbarLocation.AboveRibbon;
		private FileMenuStyle fileMenuStyle = FileMenuStyle.ApplicationMenu;
		/// <summary>
		/// The selection as a key. This is what gets serialized, and it can name a tab before that
		/// tab object has been resolved from Tabs.
		/// </summary>
		private string selectedTabKey;
		[NonSerialized]
		private RibbonTab selectedTab;
		[NonSerialized]
		private RibbonMetrics metrics;
		[NonSerialized]
		private RibbonTabManager tabManager;
		[NonSerialized]
		private KeyTipManager keyTipManager;
		[NonSerialized]
		private bool isInOnRibbonContainerResized;
		[NonSerialized]
		private int tabItemAreaScrollPos;
		[NonSerialized]
		private RibbonTabItemToolbar tabItemToolbar;

		/// <summary>
		/// Only stores the manager; each collection, menu and helper is created on first access by
		/// its property.
		/// </summary>
		public Ribbon(UltraToolbarsManager manager)
		{
			this.toolbarsManager = manager;
		}

		/// <summary>
		/// Walks the entries rather than asking for each name, so a name missing from the stream
		/// leaves its field at its default and an unknown name is ignored. Each known name goes to
		/// its field through RibbonUtils.Read, which is passed the field's current value. The
		/// manager is not restored here.
		/// </summary>
		protected Ribbon(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Visible": this.visible = RibbonUtils.Read(entry, this.visible); break;
					case "Caption": this.caption = RibbonUtils.Read(entry, this.caption); break;
					case "Tabs": this.tabs = RibbonUtils.Read(entry, this.tabs); break;
					case "ContextualTabGroups": this.contextualTabGroups = RibbonUtils.Read(entry, this.contextualTabGroups); break;
					case "GroupSettings": this.groupSettings = RibbonUtils.Read(entry, this.groupSettings); break;
					case "ApplicationMenu": this.applicationMenu = RibbonUtils.Read(entry, this.applicationMenu); break;
					case "ApplicationMenu2010": this.applicationMenu2010 = RibbonUtils.Read(entry, this.applicationMenu2010); break;
					// QAT data goes into the loaded* fields, not into a live toolbar, because the
					// QAT object itself is created lazily and is not serialized.
					case "QatTools": this.loadedQatTools = RibbonUtils.Read(entry, this.loadedQatTools); break;
					case "QatLocation": this.loadedQatLocation = RibbonUtils.Read(entry, this.loadedQatLocation); break;
					case "FileMenuStyle": this.fileMenuStyle = RibbonUtils.Read(entry, this.fileMenuStyle); break;
					case "SelectedTab": this.selectedTabKey = RibbonUtils.Read(entry, this.selectedTabKey); break;
				}
			}
		}

		/// <summary>
		/// Empty collections and null sub-objects are skipped, so after a round trip they come back
		/// null and their getters create them again. QAT location and tools are written only if the
		/// QAT was created, and the tools only when there is at least one. The selection is stored
		/// as the key of the resolved SelectedTab, so the first visible tab is saved even when no
		/// tab was set explicitly.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Visible", this.visible);
			info.AddValue("Caption", this.caption);
			info.AddValue("FileMenuStyle", this.fileMenuStyle);
			if (this.tabs != null && this.tabs.Count > 0)
				info.AddValue("Tabs", this.tabs);
			if (this.contextualTabGroups != null && this.contextualTabGroups.Count > 0)
				info.AddValue("ContextualTabGroups", this.contextualTabGroups);
			if (this.groupSettings != null)
				info.AddValue("GroupSettings", this.groupSettings);
			if (this.applicationMenu != null)
				info.AddValue("ApplicationMenu", this.applicationMenu);
			if (this.applicationMenu2010 != null)
				info.AddValue("ApplicationMenu2010", this.applicationMenu2010);
			if (this.quickAccessToolbar != null)
			{
				info.AddValue("QatLocation", this.quickAccessToolbar.Location);
				if (this.quickAccessToolbar.Tools.Count > 0)
					info.AddValue("QatTools", this.quickAccessToolbar.Tools);
			}
			if (this.SelectedTab != null)
				info.AddValue("SelectedTab", this.SelectedTab.Key);
		}

		/// <summary>
		/// Runs once the whole object graph is built and points the deserialized collections back
		/// at this ribbon. The two menus are not touched here; their getters re-point them when
		/// they are first read.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.tabs != null)
				this.tabs.InitRibbon(this);
			if (this.contextualTabGroups != null)
				this.contextualTabGroups.InitRibbon(this);
		}

		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}

		/// <summary>
		/// Attaches the ribbon to a manager, for instance after deserialization left the field
		/// null.
		/// </summary>
		internal void InitializeManager(UltraToolbarsManager manager)
		{
			this.toolbarsManager = manager;
		}

		#region Properties

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				// Returns early on an unchanged value, so setting the same value raises no
				// notification and triggers no relayout.
				if (this.visible == value)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
				this.DirtyAll();
			}
		}

		/// <summary>Visible and sited on a manager that docks within a container.</summary>
		[Browsable(false)]
		public bool VisibleResolved
		{
			// All three conditions are needed. For example, a visible ribbon whose manager has no
			// DockWithinContainer still resolves to false, so nothing that depends on
			// VisibleResolved is laid out.
			get { return this.visible && this.toolbarsManager != null && this.toolbarsManager.DockWithinContainer != null; }
		}

		public string Caption
		{
			get { return this.caption; }
			// There is no equality check: every set notifies, drops the cached caption area height
			// and redraws the caption area, even when the value is unchanged.
			set
			{
				this.caption = value;
				this.NotifyPropChange(PropertyIds.Caption);
				this.Metrics.Dirty(RibbonMetricsFlags.CaptionAreaHeight);
				this.InvalidateCaptionArea();
			}
		}

		/// <summary>The caption shown: the ribbon's own, else the form's text.</summary>
		internal string CaptionActiveResolved
		{
			get
			{
				// Both null and empty captions fall back to the form text, and the result is an
				// empty string when no form is found, so callers never get null from this path.
				if (!string.IsNullOrEmpty(this.caption))
					return this.caption;

				Form form = this.toolbarsManager != null ? this.toolbarsManager.FindForm() : null;
				return form != null ? form.Text : string.Empty;
			}
		}

		internal string CaptionInactiveResolved
		{
			// Returns exactly the active caption, so the inactive state shows the same text.
			get { return this.CaptionActiveResolved; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonTabCollection Tabs
		{
			get
			{
				// Created on first read. A collection whose Ribbon is some other object, such as
				// one that came from deserialization, is re-pointed at this ribbon before it is
				// returned.
				if (this.tabs == null)
					this.tabs = new RibbonTabCollection(this);
				else if (this.tabs.Ribbon != this)
					this.tabs.InitRibbon(this);

				return this.tabs;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ContextualTabGroupsCollection ContextualTabGroups
		{
			get
			{
				if (this.contextualTabGroups == null)
					this.contextualTabGroups = new ContextualTabGroupsCollection(this);
				else if (this.contextualTabGroups.Ribbon != this)
					this.contextualTabGroups.InitRibbon(this);

				return this.contextualTabGroups;
			}
		}

		/// <summary>Settings that every group of the ribbon uses unless it sets its own.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonGroupSettings GroupSettings
		{
			// Created on first read and kept, so each group falls back to the same settings
			// object.
			get { return this.groupSettings ?? (this.groupSettings = new RibbonGroupSettings(this)); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenu ApplicationMenu
		{
			get
			{
				// The ownership check also runs after creation, so a deserialized menu that still
				// points elsewhere is re-pointed on every read until it matches this ribbon.
				if (this.applicationMenu == null)
					this.applicationMenu = new ApplicationMenu(this);
				if (this.applicationMenu.Ribbon != this)
					this.applicationMenu.InitRibbon(this);
				return this.applicationMenu;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenu2010 ApplicationMenu2010
		{
			get
			{
				if (this.applicationMenu2010 == null)
					this.applicationMenu2010 = new ApplicationMenu2010(this);
				if (this.applicationMenu2010.Ribbon != this)
					this.applicationMenu2010.InitRibbon(this);
				return this.applicationMenu2010;
			}
		}

		public FileMenuStyle FileMenuStyle
		{
			get { return this.fileMenuStyle; }
			set
			{
				// This setter raises PropertyIds.DisplayStyle rather than a property id of its
				// own, and it runs DirtyAll even when the value is unchanged.
				this.fileMenuStyle = value;
				this.NotifyPropChange(PropertyIds.DisplayStyle);
				this.DirtyAll();
			}
		}

		internal FileMenuStyle FileMenuStyleResolved
		{
			// Returns the stored value as is; no default is resolved here.
			get { return this.fileMenuStyle; }
		}

		/// <summary>Orb for the 2007 menu and style, a tab-shaped button for the backstage and the later styles.</summary>
		internal FileMenuButtonStyle FileMenuButtonStyleResolved
		{
			get
			{
				// Example: with ApplicationMenu and Style Office2010, the style test gives
				// TabShaped; with ApplicationMenu and Office2007, the result is Orb; with
				// ApplicationMenu2010, the result is TabShaped whatever the style.
				if (this.fileMenuStyle == FileMenuStyle.None)
					return FileMenuButtonStyle.None;

				if (this.fileMenuStyle == FileMenuStyle.ApplicationMenu2010 || this.Style != RibbonStyle.Office2007)
					return FileMenuButtonStyle.TabShaped;

				return FileMenuButtonStyle.Orb;
			}
		}

		/// <summary>The popup menu tool the file menu button opens.</summary>
		internal PopupMenuTool FileMenu
		{
			get
			{
				// None (or any other value) gives null. The key tip list and the accessible
				// children use that null to leave the file menu out. Reading this property creates
				// the chosen menu if it does not exist yet.
				switch (this.fileMenuStyle)
				{
					case FileMenuStyle.ApplicationMenu: return this.ApplicationMenu;
					case FileMenuStyle.ApplicationMenu2010: return this.ApplicationMenu2010;
					default: return null;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public QuickAccessToolbar QuickAccessToolbar
		{
			get
			{
				// Created on first read. Its state survives serialization only through the
				// QatLocation and QatTools entries that GetObjectData writes.
				if (this.quickAccessToolbar == null)
					this.quickAccessToolbar = new QuickAccessToolbar(this);
				return this.quickAccessToolbar;
			}
		}

		internal bool IsQatAboveRibbon
		{
			// Both this property and IsQatBelowRibbon are false while the QAT is not
			// VisibleResolved, so a hidden QAT is neither above nor below the ribbon.
			get { return this.QuickAccessToolbar.VisibleResolved && this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon; }
		}

		internal bool IsQatBelowRibbon
		{
			get { return this.QuickAccessToolbar.VisibleResolved && this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.BelowRibbon; }
		}

		/// <summary>The selected tab: the one set if it still shows, else the first visible tab.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonTab SelectedTab
		{
			get
			{
				// A saved key is resolved against Tabs only while no tab is cached and only if
				// that key exists in Tabs.
				if (this.selectedTab == null && this.selectedTabKey != null && this.Tabs.Exists(this.selectedTabKey))
					this.selectedTab = this.Tabs[this.selectedTabKey];

				// The cached tab is returned only while it still belongs to this ribbon and is
				// visible. Otherwise the first visible tab is returned, or null when no tab is
				// visible. The cache is not cleared, so a tab that becomes visible again is
				// selected again.
				if (this.selectedTab != null && this.selectedTab.Ribbon == this && this.selectedTab.VisibleResolved)
					return this.selectedTab;

				List<RibbonTab> visible = this.Tabs.VisibleTabs;
				return visible.Count > 0 ? visible[0] : null;
			}
			set
			{
				// Only a tab of this ribbon, or null, is accepted.
				if (value != null && value.Ribbon != this)
					throw new ArgumentException("The tab does not belong to this ribbon.", "value");

				// The comparison uses the resolved tab, so assigning the tab that is already shown
				// as the fallback returns early and fires no event.
				RibbonTab old = this.SelectedTab;
				if (old == value)
					return;

				// The cancelable Before event fires only when there is a manager and a tab is
				// being selected; clearing the selection with null cannot be cancelled.
				if (this.toolbarsManager != null && value != null)
				{
					BeforeRibbonTabSelectedEventArgs e = new BeforeRibbonTabSelectedEventArgs(value, old);
					this.toolbarsManager.FireEvent(ToolbarEventIds.BeforeRibbonTabSelected, e);
					if (e.Cancel)
						return;
				}

				this.selectedTab = value;
				// A null value clears the key as well, so the getter then falls back to the first
				// visible tab.
				this.selectedTabKey = value != null ? value.Key : null;
				this.NotifyPropChange(PropertyIds.Tabs);
				this.DirtyGroupLayout();
			}
		}

		/// <summary>The look of the ribbon, from the manager's style.</summary>
		internal RibbonStyle Style
		{
			get
			{
				// A ribbon without a manager draws as Office2007. Otherwise the three scenic and
				// Windows 7 manager styles share the Scenic ribbon look, and every unlisted style
				// maps to Office2007.
				if (this.toolbarsManager == null)
					return RibbonStyle.Office2007;

				switch (this.toolbarsManager.StyleResolved)
				{
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.ScenicRibbonWindows7:
					case ToolbarStyle.Windows7:
						return RibbonStyle.Scenic;
					case ToolbarStyle.Office2010:
						return RibbonStyle.Office2010;
					case ToolbarStyle.Office2013:
						return RibbonStyle.Office2013;
					default:
						return RibbonStyle.Office2007;
				}
			}
		}

		internal RibbonMetrics Metrics
		{
			// Created on first read. Creating it subscribes the metrics to system user preference
			// changes.
			get { return this.metrics ?? (this.metrics = new RibbonMetrics(this)); }
		}

		internal TabManager TabManager
		{
			get { return this.tabManager ?? (this.tabManager = new RibbonTabManager(this)); }
		}

		internal RibbonTabProvider TabProvider
		{
			// A new provider is built on each read; it holds only this ribbon, so it always
			// reflects the current tabs.
			get { return new RibbonTabProvider(this); }
		}

		/// <summary>The top dock area of the manager, where the ribbon shows.</summary>
		internal UltraToolbarsDockArea RibbonContainer
		{
			// Null unless there is a manager that docks within a container. In that case, the top
			// dock area from GetValidDockArea is used.
			get { return this.toolbarsManager != null && this.toolbarsManager.DockWithinContainer != null ? this.toolbarsManager.GetValidDockArea(DockedPosition.Top) : null; }
		}

		internal int RibbonContainerExtent
		{
			get
			{
				UltraToolbarsDockArea container = this.RibbonContainer;
				// The width of the dock area's client rectangle, or 0 when there is no container.
				return container != null ? container.ClientAreaRect.Width : 0;
			}
		}

		internal Size ContainingFormSize
		{
			get
			{
				Form form = this.toolbarsManager != null ? this.toolbarsManager.FindForm() : null;
				return form != null ? form.Size : Size.Empty;
			}
		}

		/// <summary>On the glass part of the form frame: only while the manager draws on glass.</summary>
		internal bool IsOnGlassArea
		{
			// VisibleResolved is tested first, so the manager is known to be non-null before its
			// glass support is read.
			get { return this.VisibleResolved && this.toolbarsManager.IsGlassSupportedResolved && this.DrawsFormCaption; }
		}

		/// <summary>The ribbon draws the form's caption (the form has no border of its own).</summary>
		internal bool DrawsFormCaption
		{
			get
			{
				// All three conditions must hold. For example, a form with a Sizable border, or a
				// manager whose FormDisplayStyleResolved is Standard, makes this false, and the
				// system draws the caption.
				Form form = this.VisibleResolved ? this.toolbarsManager.FindForm() : null;
				return form != null && this.toolbarsManager.FormDisplayStyleResolved != FormDisplayStyle.Standard && form.FormBorderStyle == FormBorderStyle.None;
			}
		}

		/// <summary>The caption area shows when the ribbon draws the form caption, the QAT sits above the ribbon or a contextual tab group shows.</summary>
		internal bool IsCaptionAreaVisible
		{
			// Any one of the three reasons is enough, but only while the ribbon is
			// VisibleResolved.
			get { return this.VisibleResolved && (this.DrawsFormCaption || this.IsQatAboveRibbon || this.ContextualTabGroups.VisibleTabGroupsCount > 0); }
		}

		internal bool IsSystemMenuVisibleInCaption(bool honorMdiChildActivation)
		{
			Form form = this.toolbarsManager != null ? this.toolbarsManager.FindForm() : null;
			// True only when the ribbon draws the form caption, the form has a control box, and
			// the file menu button is not the orb.
			return this.DrawsFormCaption && form.ControlBox && this.FileMenuButtonStyleResolved != FileMenuButtonStyle.Orb;
		}

		internal FormCaptionButtons GetCaptionAreaButtons(bool honorMdiChildActivation, bool isAutoHide)
		{
			Form form = this.toolbarsManager != null ? this.toolbarsManager.FindForm() : null;
			// No buttons unless a form with a control box is found and the ribbon draws its
			// caption. Then Close is always added. Example: a maximized form with both boxes gets
			// Close, Minimize and Restore; the same form in the Normal window state gets Maximize
			// instead of Restore.
			FormCaptionButtons buttons = 0;
			if (form == null || !form.ControlBox || !this.DrawsFormCaption)
				return buttons;

			buttons |= FormCaptionButtons.Close;
			if (form.MinimizeBox)
				buttons |= FormCaptionButtons.Minimize;
			if (form.MaximizeBox)
				buttons |= form.WindowState == FormWindowState.Maximized ? FormCaptionButtons.Restore : FormCaptionButtons.Maximize;
			return buttons;
		}

		private TabItemAreaDisplayStyle tabItemAreaDisplayStyle = TabItemAreaDisplayStyle.Default;

		public TabItemAreaDisplayStyle TabItemAreaDisplayStyle
		{
			get { return this.tabItemAreaDisplayStyle; }
			set { this.tabItemAreaDisplayStyle = value; this.NotifyPropChange(PropertyIds.DisplayStyle); this.DirtyAll(); }
		}

		internal TabItemAreaDisplayStyle TabItemAreaDisplayStyleResolved
		{
			// Default resolves to Normal; any other value is used as set.
			get { return this.tabItemAreaDisplayStyle == TabItemAreaDisplayStyle.Default ? TabItemAreaDisplayStyle.Normal : this.tabItemAreaDisplayStyle; }
		}

		internal bool IsTabAreaVisible
		{
			// Only Hidden hides the tab area; every other resolved style shows it.
			get { return this.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.Hidden; }
		}

		/// <summary>The selected tab's page shows below the tab items (not while the ribbon is minimized).</summary>
		internal bool IsTabPageVisibleInTabArea
		{
			// A minimized ribbon shows no page below the tab items, and neither does a ribbon with
			// no visible tab.
			get { return !this.isMinimized && this.SelectedTab != null; }
		}

		private RibbonDisplayMode displayMode = RibbonDisplayMode.Default;

		public RibbonDisplayMode DisplayMode
		{
			get { return this.displayMode; }
			set { this.displayMode = value; this.NotifyPropChange(PropertyIds.DisplayStyle); this.DirtyAll(); }
		}

		internal RibbonDisplayMode DisplayModeResolved
		{
			// Default resolves to Normal; any other mode is used as set.
			get { return this.displayMode == RibbonDisplayMode.Default ? RibbonDisplayMode.Normal : this.displayMode; }
		}

		[NonSerialized]
		private AutoHideMenuAgent autoHideMenuAgent;

		internal AutoHideMenuAgent AutoHideMenuAgent
		{
			// Created on first read; IsAutoHidePopupOpen reads the field directly so that asking
			// does not create the agent.
			get { return this.autoHideMenuAgent ?? (this.autoHideMenuAgent = new AutoHideMenuAgent(this)); }
		}

		internal bool IsAutoHidePopupOpen
		{
			get { return this.autoHideMenuAgent != null && this.autoHideMenuAgent.IsOpen; }
		}

		/// <summary>
		/// -1 marks an unset threshold; the Resolved properties map it to a default.
		/// </summary>
		private int autoCollapseThresholdHorizontal = -1;
		private int autoCollapseThresholdVertical = -1;

		/// <summary>Form width below which the ribbon hides its tab area (-1: 300).</summary>
		public int AutoCollapseThresholdHorizontal
		{
			get { return this.autoCollapseThresholdHorizontal; }
			// Unlike the other setters, these raise no property change; they only drop the layout.
			set { this.autoCollapseThresholdHorizontal = value; this.DirtyAll(); }
		}

		/// <summary>Form height below which the ribbon hides its tab area (-1: 250).</summary>
		public int AutoCollapseThresholdVertical
		{
			get { return this.autoCollapseThresholdVertical; }
			set { this.autoCollapseThresholdVertical = value; this.DirtyAll(); }
		}

		internal int AutoCollapseThresholdHorizontalResolved
		{
			// Any negative value gives the default. Example: -1 or -5 resolve to 300, while 0
			// stays 0.
			get { return this.autoCollapseThresholdHorizontal >= 0 ? this.autoCollapseThresholdHorizontal : 300; }
		}

		internal int AutoCollapseThresholdVerticalResolved
		{
			get { return this.autoCollapseThresholdVertical >= 0 ? this.autoCollapseThresholdVertical : 250; }
		}

		private bool isMinimized;

		/// <summary>Only the tab items show; a click on a tab drops its page down.</summary>
		public bool IsMinimized
		{
			get { return this.isMinimized; }
			// Raises the Visible property id, then lays everything out again, even for an
			// unchanged value.
			set { this.isMinimized = value; this.NotifyPropChange(PropertyIds.Visible); this.DirtyAll(); }
		}

		/// <summary>
		/// Reads the same field as IsMinimized.
		/// </summary>
		internal bool IsMinimized_Legacy
		{
			get { return this.isMinimized; }
		}

		/// <summary>The tools to the right of the tab items (none unless created).</summary>
		internal RibbonTabItemToolbar TabItemToolbar
		{
			get { return this.tabItemToolbar; }
		}

		internal bool IsTabItemToolbarVisible
		{
			// A toolbar whose width is 0 counts as hidden. DirtyLayout zeroes the width, so after
			// it the toolbar stays hidden until the layout sets Width again.
			get { return this.tabItemToolbar != null && this.tabItemToolbar.Width > 0; }
		}

		/// <summary>Horizontal scroll offset of the tab items when they do not fit.</summary>
		internal int TabItemAreaScrollPosition
		{
			get { return this.tabItemAreaScrollPos; }
			// Clamped at zero: setting -20 stores 0. Every set lays the groups out again.
			set { this.tabItemAreaScrollPos = Math.Max(0, value); this.DirtyGroupLayout(); }
		}

		/// <summary>Called by the ribbon container when it is resized: drops the size-dependent metrics.</summary>
		internal void OnRibbonContainerResized()
		{
			// The flag brackets the Dirty call, so code reached from it can tell that a resize
			// caused the change; the finally block clears the flag even if Dirty throws.
			this.isInOnRibbonContainerResized = true;
			try
			{
				this.Metrics.Dirty(RibbonMetricsFlags.RibbonContainerResized | RibbonMetricsFlags.MaxAvailableTabAreaSize);
			}
			finally
			{
				this.isInOnRibbonContainerResized = false;
			}
		}

		internal int TabItemElementHorizontalInsetLeft
		{
			// The left and right insets both use the same expanded inset from the metrics.
			get { return this.Metrics.TabItemAreaHorizontalInsetExpanded; }
		}

		internal int TabItemElementHorizontalInsetRight
		{
			get { return this.Metrics.TabItemAreaHorizontalInsetExpanded; }
		}

		/// <summary>The designer's "add tab" placeholder; none at run time.</summary>
		internal RibbonTab DesignerAddTab
		{
			// Always null.
			get { return null; }
		}

		internal bool IsDesignMode
		{
			get { return this.toolbarsManager != null && this.toolbarsManager.IsDesignMode; }
		}

		internal Size ImageSize
		{
			// 16x16 is used when there is no manager.
			get { return this.toolbarsManager != null ? this.toolbarsManager.ImageSizeSmallResolved : new Size(16, 16); }
		}

		internal UIElementBorderStyle GroupBorderStyleResolved
		{
			// Office2013 groups have no border; every other style uses rounded borders.
			get { return this.Style == RibbonStyle.Office2013 ? UIElementBorderStyle.None : UIElementBorderStyle.Rounded4; }
		}

		internal KeyTipManager KeyTipManager
		{
			// Created on first read; HasKeyTipManager asks without creating it.
			get { return this.keyTipManager ?? (this.keyTipManager = new KeyTipManager(this)); }
		}

		internal bool HasKeyTipManager
		{
			get { return this.keyTipManager != null; }
		}

		[NonSerialized]
		private RibbonItem itemWithFocus;

		/// <summary>The ribbon item that has the keyboard focus (keyboard navigation of the ribbon).</summary>
		internal RibbonItem ItemWithFocus
		{
			get { return this.itemWithFocus; }
		}

		internal void SetNestedItemWithFocus(RibbonItem item, bool invalidate)
		{
			// Passing null clears the focus. Passing invalidate redraws the whole ribbon rather
			// than just the old and new items.
			this.itemWithFocus = item;
			if (invalidate)
				this.InvalidateRibbon();
		}

		[NonSerialized]
		private AccessibleObject accessibilityObject;

		[Browsable(false)]
		public AccessibleObject AccessibilityObject
		{
			// Created on first read and then reused.
			get { return this.accessibilityObject ?? (this.accessibilityObject = new RibbonAccessibleObject(this)); }
		}

		#endregion Properties

		#region Methods

		internal bool CanHotTrack(RibbonGroup group)
		{
			// Hot tracking stops while the manager is customizing. A null group is allowed, as is
			// a group of this ribbon.
			return this.toolbarsManager != null && !this.toolbarsManager.Customizing && (group == null || group.Ribbon == this);
		}

		internal static string GetUniqueKey(KeyedSubObjectsCollectionBase collection, string prefix)
		{
			// Counts up from 1 and takes the first free key. Example: with "Tab1" and "Tab2"
			// present the result is "Tab3"; with only "Tab2" present it is "Tab1", because gaps
			// are filled first.
			int i = 1;
			while (collection.Exists(prefix + i))
				i++;
			return prefix + i;
		}

		internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle borderStyle)
		{
			return this.CalculateBorderWidths(borderStyle, Border3DSide.All);
		}

		internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			// With no manager, a default widths value is returned.
			return this.toolbarsManager != null ? this.toolbarsManager.CalculateBorderWidths(borderStyle, sides) : new UIElementBorderWidths();
		}

		internal UIElementBorderWidths GetGroupBorderWidths()
		{
			return this.CalculateBorderWidths(this.GroupBorderStyleResolved);
		}

		/// <summary>Size of a group's caption: its text in the caption font, at least a line of text high.</summary>
		internal Size CalculateGroupCaptionSize(RibbonGroup group)
		{
			Font font = this.RibbonContainer != null ? this.RibbonContainer.Font : Control.DefaultFont;
			// A null group or an empty caption is measured as "Wg", so the caption still gets the
			// height of a line of text.
			string text = group != null && group.Caption.Length > 0 ? group.Caption : "Wg";
			Size size = TextRenderer.MeasureText(text, font);
			// Adds 4 pixels of height. A dialog box launcher adds its width plus 2. Example: a
			// caption that measures 50x15 with a 12-pixel-wide launcher gives 64x19.
			size.Height += 4;
			if (group != null && group.ShowDialogBoxLauncher)
				size.Width += this.Metrics.DialogBoxLauncherSize.Width + 2;
			return size;
		}

		internal Font CreateTabMetricsFont()
		{
			Font font = this.RibbonContainer != null ? this.RibbonContainer.Font : Control.DefaultFont;
			// Returns a new Font on each call, built from the container's font or the default
			// control font.
			return new Font(font, font.Style);
		}

		internal GdiDrawStringFlags GetGdiDrawStringFlagsForCaption(GdiDrawStringFlags flags)
		{
			// Returns the flags unchanged.
			return flags;
		}

		internal void ResolveCaptionAreaAppearance(bool active, ref AppearanceData appearance, ref AppearancePropFlags flags)
		{
			// Only properties still requested in flags are filled, and each bit is cleared once
			// set so that resolvers run later leave it alone. Active captions use the system
			// active caption colours; inactive captions use the inactive ones.
			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
				flags &= ~AppearancePropFlags.ForeColor;
			}
			if ((flags & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = active ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption;
				flags &= ~AppearancePropFlags.BackColor;
			}
		}

		internal void ResolveDefaultToolAppearance(ref AppearanceData appearance, ref AppearancePropFlags flags)
		{
			// The dock area appearance is resolved first, so its colours take precedence;
			// ControlText is used only if the fore colour is still unresolved after it.
			if (this.toolbarsManager != null)
				this.toolbarsManager.ResolveDockAreaAppearance(this.RibbonContainer, ref appearance, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = SystemColors.ControlText;
				flags &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>The first element of the type under the ribbon container's element.</summary>
		internal UIElement GetRibbonElement(Type type)
		{
			UltraToolbarsDockArea container = this.RibbonContainer;
			if (container == null || container.MainUIElement == null)
				return null;

			// Null when there is no container or it has no main element yet.
			return container.MainUIElement.GetDescendant(type);
		}

		internal void InvalidateRibbon()
		{
			UltraToolbarsDockArea container = this.RibbonContainer;
			if (container != null)
				container.Invalidate();
		}

		public void InvalidateApplicationMenuButton()
		{
			UIElement element = this.GetRibbonElement(typeof(ApplicationMenuButtonUIElement));
			if (element != null)
				element.Invalidate();
		}

		internal void InvalidateCaptionArea()
		{
			// When no caption area element exists yet, the whole ribbon is redrawn instead.
			UIElement element = this.GetRibbonElement(typeof(RibbonCaptionAreaUIElement));
			if (element != null)
				element.Invalidate();
			else
				this.InvalidateRibbon();
		}

		internal void DirtyTabManager(TabManagerChangeType changeType)
		{
			// Drops only the cached minimum tab item extent, then lays the groups out again; the
			// change type is not read.
			this.Metrics.Dirty(RibbonMetricsFlags.MinimumTabItemExtent);
			this.DirtyGroupLayout();
		}

		internal void OnTabsChanged()
		{
			this.DirtyTabManager(TabManagerChangeType.AllMetrics);
		}

		/// <summary>Lays the ribbon out again and redraws it.</summary>
		internal void DirtyGroupLayout()
		{
			UltraToolbarsDockArea container = this.RibbonContainer;
			if (container != null && container.MainUIElement != null)
			{
				// Marks the child elements for rebuilding, then repaints. Nothing happens while
				// there is no container or no main element.
				container.MainUIElement.DirtyChildElements();
				container.Invalidate();
			}
		}

		/// <summary>Drops every cached measure, sizes the top dock area again and redraws.</summary>
		internal void DirtyAll()
		{
			// The metrics are dropped first, so the dock area's PerformLayout and the group layout
			// that follows measure with fresh values.
			this.Metrics.Dirty(RibbonMetricsFlags.All);
			UltraToolbarsDockArea container = this.RibbonContainer;
			if (container != null)
				container.PerformLayout();
			this.DirtyGroupLayout();
		}

		public override bool ShouldSerialize()
		{
			// True if the ribbon is visible, has tabs, or has a caption; a caption set to an empty
			// string still counts, because only null is tested.
			return this.visible || (this.tabs != null && this.tabs.Count > 0) || this.caption != null;
		}

		public override void Reset()
		{
			// Clears visibility, caption, tabs, contextual groups, file menu style and selection.
			// Menus, group settings, the QAT, display modes, thresholds and minimized state keep
			// their values.
			this.visible = false;
			this.caption = null;
			this.Tabs.Clear();
			this.ContextualTabGroups.Clear();
			this.fileMenuStyle = FileMenuStyle.ApplicationMenu;
			this.selectedTab = null;
			this.selectedTabKey = null;
			this.DirtyAll();
		}

		/// <summary>Takes over the settings and tabs of a ribbon loaded from a saved layout.</summary>
		internal void InitializeFrom(Ribbon source)
		{
			// Scalar settings are copied. The group settings object is taken over by reference, so
			// both ribbons share it.
			this.visible = source.visible;
			this.caption = source.caption;
			this.fileMenuStyle = source.fileMenuStyle;
			this.tabItemAreaDisplayStyle = source.tabItemAreaDisplayStyle;
			this.displayMode = source.displayMode;
			this.groupSettings = source.groupSettings;
			this.Tabs.Clear();
			// The tabs are moved, not copied. The snapshot from ToArray keeps the loop valid while
			// Remove changes the source collection, and each tab leaves the source before it joins
			// this collection.
			foreach (RibbonTab tab in source.Tabs.ToArray())
			{
				source.Tabs.Remove(tab);
				this.Tabs.Add(tab);
			}
			this.ContextualTabGroups.Clear();
			// Contextual groups are recreated from key and caption only.
			foreach (ContextualTabGroup group in source.ContextualTabGroups)
				this.ContextualTabGroups.Add(group.Key).Caption = group.Caption;
			// A menu is taken over only when the source has one; otherwise the current menu stays.
			if (source.applicationMenu != null)
				this.applicationMenu = source.applicationMenu;
			if (source.applicationMenu2010 != null)
				this.applicationMenu2010 = source.applicationMenu2010;
			// The location is always applied (AboveRibbon when nothing was saved). The tools are
			// replaced only when a saved list exists, and a saved key that the manager's Tools no
			// longer contains is skipped.
			this.QuickAccessToolbar.Location = source.loadedQatLocation;
			if (source.loadedQatTools != null)
			{
				this.QuickAccessToolbar.Tools.Clear();
				foreach (ToolBase tool in source.loadedQatTools)
				{
					if (this.toolbarsManager.Tools.Exists(tool.Key))
						this.QuickAccessToolbar.Tools.AddTool(tool.Key);
				}
			}
			// The key comes from the source's key, or else from its cached tab. Clearing
			// selectedTab makes the getter resolve that key against the new Tabs.
			this.selectedTabKey = source.selectedTabKey ?? (source.selectedTab != null ? source.selectedTab.Key : null);
			this.selectedTab = null;
			this.DirtyAll();
		}

		#endregion Methods

		#region Interfaces

		void IKeyTipContainer.Deactivate()
		{
			// Redraws the ribbon when its key tip level ends.
			this.InvalidateRibbon();
		}

		/// <summary>Key tips of the ribbon: the file menu button, the QAT tools that are drawn and the tabs.</summary>
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			// Providers are listed in a fixed order: the file menu button (only when a file menu
			// style is chosen), the QAT tools whose key tips are visible while the QAT itself is
			// visible, and then one provider for each visible tab.
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
			if (this.FileMenu != null)
				providers.Add(new FileMenuKeyTipProvider(this));
			if (this.QuickAccessToolbar.VisibleResolved)
			{
				foreach (ToolBase tool in this.QuickAccessToolbar.Tools)
				{
					if (((IKeyTipProvider)tool).IsVisible)
						providers.Add(tool);
				}
			}
			foreach (RibbonTab tab in this.Tabs.VisibleTabs)
				providers.Add(new RibbonTabKeyTipProvider(tab));
			return providers.ToArray();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			// Always false.
			get { return false; }
		}

		object IRibbonDesignerInfo.ApplicationMenu
		{
			get { return this.FileMenu; }
		}

		FileMenuStyle IRibbonDesignerInfo.FileMenuStyleResolved
		{
			get { return this.FileMenuStyleResolved; }
		}

		object IRibbonDesignerInfo.ApplicationMenu2010
		{
			get { return this.ApplicationMenu2010; }
		}

		IRibbonTabDesignerInfo IRibbonDesignerInfo.SelectedTab
		{
			// The setter goes through SelectedTab, so the ownership check and the cancelable
			// Before event apply to designer changes too.
			get { return this.SelectedTab; }
			set { this.SelectedTab = (RibbonTab)value; }
		}

		IQuickAccessToolbarDesignerInfo IRibbonDesignerInfo.QuickAccessToolbar
		{
			get { return this.QuickAccessToolbar; }
		}

		// UI Automation is not run under Mono: the ribbon has no provider of its own.
		System.Windows.Automation.Provider.IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
		{
			get { return null; }
		}

		#endregion Interfaces

		internal partial class RibbonMetrics
		{
			/// <summary>
			/// Int fields start at -1 and sizes at Size.Empty;
			/// ResetCachedScenicApplicationMenuButtonWidth puts its field back to that start value.
			/// </summary>
			private Ribbon ribbon;
			private Size advancedButtonSize = Size.Empty;
			private UIElementButtonStyle advancedButtonStyle = UIElementButtonStyle.Default;
			private int cachedScenicApplicationMenuButtonWidth = -1;
			private int captionAreaHeight = -1;
			private Font captionFont;
			private UIElementButtonStyle collapsedRibbonGroupButtonStyle = UIElementButtonStyle.Default;
			private int defaultGroupCaptionHeight = -1;
			private int defaultGroupCaptionHeightWithBorders = -1;
			private UIElementButtonStyle formCaptionButtonStyle = UIElementButtonStyle.Default;
			private int groupToolAreaHeight = -1;
			private DefaultableBoolean hideRibbonArea = DefaultableBoolean.Default;
			private bool isCalculatingCaptionHeight;
			private int largeGroupToolHeight = -1;
			private Size maxAvailableTabAreaSize = Size.Empty;
			private int minAvailableTabAreaWidth = -1;
			private int minTabWidth = -1;
			private int minimumCaptionAreaWidth = -1;
			private int minimumTabItemExtent = -1;
			private int pagerButtonExtent = -1;
			private Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue parsedCaption;
			private Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue parsedCaptionInactive;
			private UIElementBorderStyle qatBottomAreaBorder = UIElementBorderStyle.Default;
			private int qatBottomAreaHeight = -1;
			private int qatBottomToolWidthAvailable = -1;
			private int qatCustomizeButtonWidth = -1;
			private int qatHeightForAllTools = -1;
			private int qatTopAreaToolWidthAvailable = -1;
			private int qatWidthActual = -1;
			private int qatWidthPreferred = -1;
			private bool shouldAdjustQatToolbarWidth;
			private DefaultableBoolean showContextualTabGroupCaptions = DefaultableBoolean.Default;
			private int smallGroupToolHeight = -1;
			private int tabItemAreaHorizontalInsetExpanded = -1;
			private UIElementBorderStyle tabPageBorderStyle = UIElementBorderStyle.Default;
			private int tabPageHeight = -1;
			private int tabPageVerticalOverlap = -1;
			private TabStyle tabStyle = TabStyle.Default;
			private int toolsLayoutVersion = -1;

			// Narrowest a tab item and the caption text may get.
			internal const int MinVisibleTabWidth = 30;
			internal const int MinimumCaptionWidth = 40;

			internal RibbonMetrics(Ribbon ribbon)
			{
				this.ribbon = ribbon;
				// Subscribes to a static system event; UnhookUserPreferenceChanged removes the
				// same handler.
				Microsoft.Win32.SystemEvents.UserPreferenceChanged += this.OnUserPreferenceChanged;
			}

			private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
			{
				// Any user preference change drops every cached metric, so fonts and sizes are
				// measured again on the next layout.
				if (this.ribbon != null)
					this.Dirty(RibbonMetricsFlags.All);
			}

			private void UnhookUserPreferenceChanged()
			{
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= this.OnUserPreferenceChanged;
			}

			internal void ResetCachedScenicApplicationMenuButtonWidth()
			{
				this.cachedScenicApplicationMenuButtonWidth = -1;
			}

			/// <summary>Size of the round application menu button (the orb).</summary>
			internal static Size ApplicationMenuButtonSize
			{
				// A new 42x42 size is returned on each read, whatever the style.
				get { return new Size(42, 42); }
			}
		}
	}

	/// <summary>
	/// Tools shown to the right of the ribbon's tab items: its size is set by the layout.
	/// </summary>
	internal partial class RibbonTabItemToolbar
	{
		internal int Width { get; set; }

		internal int Height { get; set; }

		internal void DirtyLayout()
		{
			// Zeroing the size makes IsTabItemToolbarVisible false until the layout sets a width
			// again.
			this.Width = 0;
			this.Height = 0;
		}
	}

	/// <summary>
	/// Counts and minimum width of the ribbon's visible tabs, for the tab area metrics.
	/// </summary>
	internal partial class RibbonTabProvider
	{
		private readonly Ribbon ribbon;

		internal RibbonTabProvider(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		internal int VisibleTabsCount
		{
			// Reads VisibleTabs on each access, so the count follows visibility changes.
			get { return this.ribbon.Tabs.VisibleTabs.Count; }
		}

		/// <summary>The narrowest a tab item gets: its padding and a few characters.</summary>
		internal int MinTabWidth
		{
			// Taken from the ribbon's metrics.
			get { return this.ribbon.Metrics.MinTabWidth; }
		}
	}

	/// <summary>
	/// A ribbon item that can hold the keyboard focus: its kind and the object it stands for.
	/// </summary>
	internal partial class RibbonItem
	{
		private readonly RibbonItemType itemType;
		private readonly object item;

		/// <summary>
		/// An immutable pair: the kind and the object are fixed at construction.
		/// </summary>
		internal RibbonItem(RibbonItemType itemType, object item)
		{
			this.itemType = itemType;
			this.item = item;
		}

		internal RibbonItemType ItemType
		{
			get { return this.itemType; }
		}

		internal object Item
		{
			get { return this.item; }
		}
	}

	/// <summary>
	/// Drops down the ribbon's tab page over the form while the ribbon hides itself (auto hide display mode).
	/// </summary>
	internal partial class AutoHideMenuAgent
	{
		private readonly Ribbon ribbon;
		private bool isOpen;

		internal AutoHideMenuAgent(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		internal bool IsOpen
		{
			get { return this.isOpen; }
			// Every set, even to the same value, lays the whole ribbon out again.
			set { this.isOpen = value; this.ribbon.DirtyAll(); }
		}

		/// <summary>The dock area that shows the ribbon while it is dropped down.</summary>
		internal UltraToolbarsDockArea DockArea
		{
			// The same dock area as the ribbon's RibbonContainer, or null without one.
			get { return this.ribbon.RibbonContainer; }
		}
	}

	/// <summary>
	/// Key tip of a ribbon tab: it selects the tab and shows the key tips of its groups' tools.
	/// </summary>
	internal partial class RibbonTabKeyTipProvider : IKeyTipProvider, IKeyTipContainer
	{
		private readonly RibbonTab tab;

		internal RibbonTabKeyTipProvider(RibbonTab tab)
		{
			this.tab = tab;
		}

		public bool Activate()
		{
			// Selecting goes through the SelectedTab setter, so a handler of the Before event can
			// cancel it; Activate still returns true.
			this.tab.Ribbon.SelectedTab = this.tab;

			// the tools' key tips show only where their elements are: lay the ribbon out first (a minimized one drops the tab's page down)
			UltraToolbarsDockArea container = this.tab.Ribbon.RibbonContainer;
			if (container != null && container.MainUIElement != null)
				container.MainUIElement.VerifyChildElements(true);
			// Only a minimized ribbon searches for this tab's item element and drops its page
			// down, since otherwise the page is already shown in the ribbon.
			RibbonTabItemUIElement item = this.tab.Ribbon.IsMinimized && container != null && container.MainUIElement != null ? container.MainUIElement.GetDescendant(typeof(RibbonTabItemUIElement), this.tab) as RibbonTabItemUIElement : null;
			if (item != null)
				item.DropDownTabPage(this.tab.Ribbon);
			// When the page dropped down, the popup's dock area is laid out too, so the group
			// tools inside it have elements to place their key tips on.
			MenuAgentBase page = item != null ? this.tab.Ribbon.ToolbarsManager.PopupManager.CurrentMenuAgent : null;
			if (page != null && page.PopupControl is RibbonPopupControl)
				((RibbonPopupControl)page.PopupControl).DockArea.MainUIElement.VerifyChildElements(true);
			// Always true.
			return true;
		}

		public bool Equals(IKeyTipProvider provider)
		{
			RibbonTabKeyTipProvider other = provider as RibbonTabKeyTipProvider;
			// Providers are equal when they wrap the same tab, so a new provider built for that
			// tab matches an earlier one.
			return other != null && other.tab == this.tab;
		}

		public IKeyTipContainer GetContainer()
		{
			// The provider is its own container, so activating a tab's key tip moves on to the key
			// tips of its groups.
			return this;
		}

		public ContentAlignment Alignment { get { return ContentAlignment.MiddleCenter; } }

		public string AutoGeneratePrefix { get { return null; } }

		public string Caption { get { return this.tab.Caption; } }

		public bool DeactivateParentContainersOnActivate { get { return true; } }

		public bool IsEnabled { get { return true; } }

		public bool IsVisible { get { return this.tab.VisibleResolved; } }

		public string KeyTipValue { get { return this.tab.KeyTip; } }

		public Point Location
		{
			get
			{
				// Centre of the tab item in screen coordinates. Example: a rect (100, 5, 60, 20)
				// in a container whose client origin is at screen (200, 300) becomes (300, 305,
				// 60, 20), giving (330, 315). Without a container, the rect stays in client
				// coordinates.
				Rectangle rect = this.tab.Ribbon.Metrics.CalculateTabItemRect(this.tab);
				Control control = this.tab.Ribbon.RibbonContainer;
				if (control != null)
					rect = control.RectangleToScreen(rect);
				return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			}
		}

		public char Mnemonic
		{
			// Taken from the first mnemonic character of the tab caption.
			get { return Utilities.GetFirstMnemonicChar(this.tab.Caption); }
		}

		public Control OwningControl { get { return this.tab.Ribbon.RibbonContainer; } }

		/// <summary>
		/// Nothing to undo when this level closes.
		/// </summary>
		void IKeyTipContainer.Deactivate()
		{
		}

		/// <summary>Key tips of the tools drawn in the tab's groups and of their dialog box launchers.</summary>
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
			foreach (RibbonGroup group in this.tab.Groups)
			{
				// Hidden groups add nothing, not even their dialog box launcher.
				if (!group.Visible)
					continue;

				foreach (ToolBase tool in group.VisibleTools)
				{
					// Tools that are not key tip providers, or whose key tip is not visible, are
					// skipped.
					IKeyTipProvider provider = tool as IKeyTipProvider;
					if (provider != null && provider.IsVisible)
						providers.Add(provider);
				}

				// The launcher's provider comes after the group's tools.
				if (group.ShowDialogBoxLauncher)
					providers.Add(new DialogBoxLauncherKeyTipProvider(group.DialogBoxLauncherTool, group));
			}
			return providers.ToArray();
		}

		bool IKeyTipContainer.ReuseParentKeyTips { get { return false; } }
	}

	/// <summary>
	/// Key tip of the file menu button ("F"): it opens the application menu and shows its items' key tips.
	/// </summary>
	internal partial class FileMenuKeyTipProvider : IKeyTipProvider
	{
		private readonly Ribbon ribbon;

		internal FileMenuKeyTipProvider(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		private UIElement Button
		{
			get { return this.ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)); }
		}

		public bool Activate()
		{
			// Returns false without opening anything when there is no file menu or the button
			// element, or its control, cannot be found.
			PopupMenuTool menu = this.ribbon.FileMenu;
			UIElement button = this.Button;
			if (menu == null || button == null || button.Control == null)
				return false;

			// The menu opens at the button's bottom-left corner, converted to screen coordinates.
			menu.ShowPopup(button.Control.PointToScreen(new Point(button.Rect.Left, button.Rect.Bottom)), button.Control);

			// the items' key tips show only where their elements are: lay the backstage's dock area out first
			BackStageViewControl backStage = menu.MenuAgent.PopupControl as BackStageViewControl;
			if (backStage != null)
				backStage.DockArea.MainUIElement.VerifyChildElements(true);
			// True once the menu has been shown.
			return true;
		}

		public bool Equals(IKeyTipProvider provider)
		{
			// Equal when both providers wrap the same ribbon.
			return provider is FileMenuKeyTipProvider && ((FileMenuKeyTipProvider)provider).ribbon == this.ribbon;
		}

		/// <summary>
		/// The file menu itself holds the key tips of its items.
		/// </summary>
		public IKeyTipContainer GetContainer() { return this.ribbon.FileMenu; }

		public ContentAlignment Alignment { get { return ContentAlignment.MiddleCenter; } }

		public string AutoGeneratePrefix { get { return null; } }

		/// <summary>
		/// "File" is used when the menu's caption is null.
		/// </summary>
		public string Caption { get { return this.ribbon.FileMenu.SharedProps.Caption ?? "File"; } }

		public bool DeactivateParentContainersOnActivate { get { return true; } }

		public bool IsEnabled { get { return this.ribbon.FileMenu.EnabledResolved; } }

		/// <summary>
		/// Visible only while the button element exists.
		/// </summary>
		public bool IsVisible { get { return this.Button != null; } }

		public string KeyTipValue { get { return "F"; } }

		public Point Location
		{
			get
			{
				UIElement button = this.Button;
				// Point.Empty when the button or its control is missing; otherwise the button's
				// centre in screen coordinates.
				if (button == null || button.Control == null)
					return Point.Empty;
				Rectangle rect = button.Control.RectangleToScreen(button.Rect);
				return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			}
		}

		public char Mnemonic { get { return 'F'; } }

		public Control OwningControl { get { return this.ribbon.RibbonContainer; } }
	}

	/// <summary>
	/// Accessible object of the ribbon: its tabs are its children.
	/// </summary>
	internal partial class RibbonAccessibleObject : AccessibleObjectWrapper
	{
		private readonly Ribbon ribbon;

		internal RibbonAccessibleObject(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		/// <summary>
		/// A fixed name.
		/// </summary>
		public override string Name { get { return "Ribbon"; } }

		public override AccessibleRole Role { get { return AccessibleRole.Grouping; } }

		public override Rectangle Bounds
		{
			get
			{
				UltraToolbarsDockArea container = this.ribbon.RibbonContainer;
				// The container's client rectangle in screen coordinates, or empty without a
				// container.
				return container != null ? container.RectangleToScreen(container.ClientRectangle) : Rectangle.Empty;
			}
		}

		public override AccessibleObject Parent
		{
			get { return this.ribbon.RibbonContainer != null ? this.ribbon.RibbonContainer.AccessibilityObject : null; }
		}

		// The application menu (when the ribbon shows one), then the tabs.
		public override int GetChildCount()
		{
			// Example: three visible tabs and a file menu give 4 children; with no file menu, they
			// give 3.
			return this.ribbon.Tabs.VisibleTabs.Count + (this.ribbon.FileMenu != null ? 1 : 0);
		}

		public override AccessibleObject GetChild(int index)
		{
			PopupMenuTool fileMenu = this.ribbon.FileMenu;
			// When the ribbon shows a file menu it is child 0, and the tabs follow it.
			if (fileMenu != null && index == 0)
				return fileMenu.AccessibilityObject;

			List<RibbonTab> tabs = this.ribbon.Tabs.VisibleTabs;
			// Shifts the index past the file menu. Example: with a menu, index 2 gives tabs[1];
			// without one, index 0 gives tabs[0]. An index out of range gives null.
			index -= fileMenu != null ? 1 : 0;
			return index >= 0 && index < tabs.Count ? tabs[index].AccessibilityObject : null;
		}
	}
}
