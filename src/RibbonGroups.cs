/*
 * Holds one ribbon group's saved state (caption, visibility, tools, settings, tool size, layout
 * direction, key tip) and the collection that attaches groups to a tab. A group finds its tab,
 * ribbon and toolbars manager only through its parent collection. Most layout-affecting setters
 * end in DirtyLayout, which asks the ribbon to redo group layout. The collection sets each group's
 * parent when it is inserted and clears it when it is removed. Because the tab and the parent
 * links are not serialized, a deserialized collection must get InitTab before its groups can reach
 * a ribbon.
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

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A group of tools on a ribbon tab, with a caption and an optional dialog box launcher.
	/// </summary>
	[Serializable]
	public partial class RibbonGroup : KeyedSubObjectBase, ISerializable, IToolsCollectionOwner, IRibbonGroupDesignerInfo
	{
		/// <summary>
		/// May stay null; the Caption getter turns null into an empty string.
		/// </summary>
		private string caption;
		private bool visible = true;
		private ToolsCollection tools;
		private RibbonGroupSettings settings;
		private RibbonToolSize preferredToolSize = RibbonToolSize.Default;
		private RibbonGroupToolLayoutDirection layoutDirection = RibbonGroupToolLayoutDirection.Vertical;
		private string keyTip;
		/// <summary>
		/// Not serialized; InitParentCollection restores it when a collection attaches the group.
		/// </summary>
		[NonSerialized]
		private RibbonGroupCollection parentCollection;
		/// <summary>
		/// Layout state set only through SetCollapsed; it is not saved.
		/// </summary>
		[NonSerialized]
		private bool collapsed;

		public RibbonGroup(string key) : base(key)
		{
		}

		public RibbonGroup(string key, string caption) : base(key)
		{
			this.caption = caption;
		}

		/// <summary>
		/// Field initializers still run for this constructor, so a missing entry keeps its default:
		/// visible true, Default size, Vertical layout. Entries with unknown names are ignored.
		/// </summary>
		protected RibbonGroup(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Caption": this.caption = RibbonUtils.Read(entry, this.caption); break;
					case "Visible": this.visible = RibbonUtils.Read(entry, this.visible); break;
					// The tools collection is read without an owner; the Tools getter or
					// InitParentCollection supplies one later.
					case "Tools": this.tools = RibbonUtils.Read(entry, this.tools); break;
					case "Settings": this.settings = RibbonUtils.Read(entry, this.settings); break;
					case "PreferredToolSize": this.preferredToolSize = RibbonUtils.Read(entry, this.preferredToolSize); break;
					case "LayoutDirection": this.layoutDirection = RibbonUtils.Read(entry, this.layoutDirection); break;
					case "KeyTip": this.keyTip = RibbonUtils.Read(entry, this.keyTip); break;
				}
			}
		}

		/// <summary>
		/// Tools are written only when non-empty and Settings only once created, so on reading back
		/// both may be null and their getters create them lazily.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Caption", this.caption);
			info.AddValue("Visible", this.visible);
			info.AddValue("PreferredToolSize", this.preferredToolSize);
			info.AddValue("LayoutDirection", this.layoutDirection);
			info.AddValue("KeyTip", this.keyTip);
			if (this.tools != null && this.tools.Count > 0)
				info.AddValue("Tools", this.tools);
			if (this.settings != null)
				info.AddValue("Settings", this.settings);
		}

		public string Caption
		{
			get { return this.caption ?? string.Empty; }
			set
			{
				this.caption = value;
				// Notifies and invalidates on every set, even when the value is the same.
				this.NotifyPropChange(PropertyIds.Caption);
				this.InvalidateElements();
			}
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				// An unchanged value returns early, skipping notification and relayout.
				if (this.visible == value)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
				this.DirtyLayout();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolsCollection Tools
		{
			// Creates the collection on first use, or gives an owner to one that came from
			// deserialization without one.
			get { return RibbonUtils.OwnedTools(ref this.tools, this); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonGroupSettings Settings
		{
			// Reading this property creates settings. Read-only paths such as DialogBoxLauncherKey
			// check HasSettings first so they do not create it.
			get { return this.settings ?? (this.settings = new RibbonGroupSettings(this)); }
		}

		internal bool HasSettings
		{
			get { return this.settings != null; }
		}

		/// <summary>The size the group's tools take when there is room (Default: large).</summary>
		public RibbonToolSize PreferredToolSize
		{
			get { return this.preferredToolSize; }
			set { this.preferredToolSize = value; this.NotifyPropChange(PropertyIds.PreferredToolSize); this.DirtyLayout(); }
		}

		public RibbonGroupToolLayoutDirection LayoutDirection
		{
			get { return this.layoutDirection; }
			set { this.layoutDirection = value; this.NotifyPropChange(PropertyIds.LayoutDirection); this.DirtyLayout(); }
		}

		public string KeyTip
		{
			get { return this.keyTip; }
			set { this.keyTip = value; this.NotifyPropChange(PropertyIds.KeyTip); }
		}

		/// <summary>Key of the tool whose click the dialog box launcher raises, if any.</summary>
		internal string DialogBoxLauncherKey
		{
			get { return this.HasSettings ? this.Settings.DialogBoxLauncherKey : null; }
		}

		/// <summary>The button tool of the manager that the dialog box launcher clicks.</summary>
		internal ButtonTool DialogBoxLauncherTool
		{
			get
			{
				string key = this.DialogBoxLauncherKey;
				UltraToolbarsManager manager = this.ToolbarsManager;
				// Null when the key is empty, the group has no manager, or the manager has no tool
				// with that key; the cast below also gives null for a tool that is not a
				// ButtonTool.
				if (string.IsNullOrEmpty(key) || manager == null || !manager.Tools.Exists(key))
					return null;

				return manager.Tools[key] as ButtonTool;
			}
		}

		/// <summary>True when the group shows the dialog box launcher in its caption (by default: when it has a launcher tool).</summary>
		internal bool ShowDialogBoxLauncher
		{
			get
			{
				if (this.DialogBoxLauncherTool == null)
					return false;

				// The group's own setting wins, and Default falls back to the ribbon's
				// GroupSettings. Only an explicit False hides the launcher: group Default with
				// ribbon False gives false, and group True gives true whatever the ribbon says.
				DefaultableBoolean show = this.HasSettings ? this.Settings.ShowDialogBoxLauncher : DefaultableBoolean.Default;
				if (show == DefaultableBoolean.Default && this.Ribbon != null)
					show = this.Ribbon.GroupSettings.ShowDialogBoxLauncher;

				return show != DefaultableBoolean.False;
			}
		}

		/// <summary>True when the group shows as one drop-down button because its tab has no room.</summary>
		[Browsable(false)]
		public bool IsCollapsed
		{
			get { return this.collapsed; }
		}

		/// <summary>
		/// Sets the flag only, with no notification or relayout.
		/// </summary>
		internal void SetCollapsed(bool value)
		{
			this.collapsed = value;
		}

		[Browsable(false)]
		public RibbonGroupCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>
		/// Removal passes null here. An existing tools owner is kept; only an ownerless collection
		/// gets this group.
		/// </summary>
		internal void InitParentCollection(RibbonGroupCollection collection)
		{
			this.parentCollection = collection;
			if (this.tools != null && this.tools.CollectionOwner == null)
				this.tools.InitOwner(this);
		}

		[Browsable(false)]
		public RibbonTab Tab
		{
			get { return this.parentCollection != null ? this.parentCollection.Tab : null; }
		}

		[Browsable(false)]
		public Ribbon Ribbon
		{
			get { return this.Tab != null ? this.Tab.Ribbon : null; }
		}

		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			// Each link in the group, tab, ribbon, manager chain yields null once the group is
			// detached.
			get { return this.Ribbon != null ? this.Ribbon.ToolbarsManager : null; }
		}

		[Browsable(false)]
		public int Index
		{
			// -1 for a detached group.
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		internal bool CanBeModified
		{
			// A detached group counts as modifiable; an attached one is modifiable only while its
			// manager is not merged into another.
			get { return this.ToolbarsManager == null || !this.ToolbarsManager.IsMergedInto; }
		}

		/// <summary>The tools shown in the group: visible ones only.</summary>
		internal List<ToolBase> VisibleTools
		{
			get
			{
				// Builds a new list on every call; the accessible object calls this separately for
				// the count and for each child.
				List<ToolBase> list = new List<ToolBase>();
				if (this.tools != null)
				{
					foreach (ToolBase tool in this.tools)
					{
						if (tool.VisibleResolved)
							list.Add(tool);
					}
				}
				return list;
			}
		}

		[Browsable(false)]
		public bool VisibleResolved
		{
			// Reflects only the group's own flag, not its tab's or ribbon's visibility.
			get { return this.visible; }
		}

		[NonSerialized]
		private RibbonGroupLayoutItem layout;

		/// <summary>The layout of the group's tools in its tab page.</summary>
		internal RibbonGroupLayoutItem Layout
		{
			// Created on first use and not serialized.
			get { return this.layout ?? (this.layout = new RibbonGroupLayoutItem(this)); }
		}

		/// <summary>The element that shows the group in the ribbon, if it shows.</summary>
		internal UIElement UIElement
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				UltraToolbarsDockArea container = ribbon != null ? ribbon.RibbonContainer : null;
				// a minimized ribbon shows its groups in the tab page it drops down
				MenuAgentBase page = ribbon != null && ribbon.IsMinimized ? ribbon.ToolbarsManager.PopupManager.CurrentMenuAgent : null;
				// While the ribbon is minimized and a tab drop-down is open, the group is drawn
				// inside that popup's dock area, so that area is searched instead of the ribbon
				// container.
				if (page is RibbonTabMenuAgent && page.PopupControl is RibbonPopupControl)
					container = ((RibbonPopupControl)page.PopupControl).DockArea;
				if (container == null || container.MainUIElement == null)
					return null;

				// Finds the RibbonGroupUIElement whose context is this group.
				return container.MainUIElement.GetDescendant(typeof(RibbonGroupUIElement), this);
			}
		}

		/// <summary>Screen Y of key tip row 1..3 of the group: the tool rows, then the caption.</summary>
		internal int GetKeyTipCenterLine(int row)
		{
			UIElement element = this.UIElement;
			if (element == null || element.Control == null)
				return 0;

			// A non-null element means Ribbon is non-null, because UIElement returns null when the
			// group has no ribbon.
			Rectangle rect = element.Control.RectangleToScreen(element.Rect);
			int captionHeight = this.Ribbon.Metrics.DefaultGroupCaptionHeight;
			// Row 3 or higher is centred on the caption band.
			if (row >= 3)
				return rect.Bottom - captionHeight / 2;

			int toolHeight = rect.Height - captionHeight;
			// Rows 1 and 2 sit at one quarter and three quarters of the tool area, and rows below
			// 1 count as 1. Example: Top 100, Height 94, caption 22 gives a tool height of 72. Row
			// 1 is 100+72*1/4=118, row 2 is 100+72*3/4=154, and row 3 is 194-11=183.
			return rect.Top + toolHeight * (2 * Math.Max(1, row) - 1) / 4;
		}

		internal bool IsDialogBoxLauncherVisible
		{
			get { return this.ShowDialogBoxLauncher; }
		}

		internal ImageList ImageList
		{
			get { return this.ToolbarsManager != null ? this.ToolbarsManager.ImageListSmall : null; }
		}

		internal Infragistics.Win.AppStyling.UIRole UIRoleCaption
		{
			get { return StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupItem); }
		}

		/// <summary>Caption look: the group's caption appearance, then the ribbon's, then plain centred text.</summary>
		internal void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The group's caption appearance is merged before the ribbon's group settings.
			if (this.HasSettings && this.Settings.HasCaptionAppearance)
				this.Settings.CaptionAppearance.MergeData(ref appearance, ref requestedProps);

			Ribbon ribbon = this.Ribbon;
			if (ribbon != null && ribbon.GroupSettings.HasCaptionAppearance)
				ribbon.GroupSettings.CaptionAppearance.MergeData(ref appearance, ref requestedProps);

			// Any foreground colour or alignment still requested after both merges gets a fixed
			// default. Its flag is then cleared, so the caller sees it as resolved.
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>
		/// These popup links are runtime state only and are not serialized.
		/// </summary>
		[NonSerialized]
		private PopupToolBase owningPopupTool;
		[NonSerialized]
		private RibbonGroup underlyingGroup;
		[NonSerialized]
		private PopupMenuTool rootPopupTool;

		/// <summary>The popup tool that shows this group in a drop-down, if any.</summary>
		internal PopupToolBase OwningPopupTool
		{
			get { return this.owningPopupTool; }
			set { this.owningPopupTool = value; }
		}

		/// <summary>The group this one is a copy of, when it shows on an overflow panel.</summary>
		internal RibbonGroup UnderlyingGroup
		{
			get { return this.underlyingGroup; }
			set { this.underlyingGroup = value; }
		}

		/// <summary>The popup tool that stands for the group when it collapses into a button.</summary>
		internal PopupMenuTool GetRootPopupTool()
		{
			// Built once and cached. Its caption is copied when it is created, and a null Key
			// falls back to "ribbonGroup".
			if (this.rootPopupTool == null)
			{
				this.rootPopupTool = new PopupMenuTool(this.Key ?? "ribbonGroup");
				this.rootPopupTool.SharedProps.Caption = this.Caption;
			}
			return this.rootPopupTool;
		}

		[NonSerialized]
		private AccessibleObject accessibilityObject;

		internal AccessibleObject RibbonGroupAccessiblilityObject
		{
			// Created once per group and reused.
			get { return this.accessibilityObject ?? (this.accessibilityObject = new RibbonGroupAccessibleObject(this)); }
		}

		// Accessible object of a group: its tools are its children.
		private sealed class RibbonGroupAccessibleObject : AccessibleObjectWrapper
		{
			private readonly RibbonGroup group;

			internal RibbonGroupAccessibleObject(RibbonGroup group)
			{
				this.group = group;
			}

			public override string Name { get { return this.group.Caption; } }

			public override AccessibleRole Role { get { return AccessibleRole.Grouping; } }

			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.group.UIElement;
					// Empty when the group has no element on screen.
					return element != null && element.Control != null ? element.Control.RectangleToScreen(element.Rect) : Rectangle.Empty;
				}
			}

			public override AccessibleObject Parent { get { return this.group.Tab != null ? this.group.Tab.AccessibilityObject : null; } }

			/// <summary>
			/// Children are the visible tools, so the count and indexes match GetChild only while
			/// visibility stays the same between calls.
			/// </summary>
			public override int GetChildCount() { return this.group.VisibleTools.Count; }

			public override AccessibleObject GetChild(int index)
			{
				List<ToolBase> tools = this.group.VisibleTools;
				// An out-of-range index yields null.
				return index >= 0 && index < tools.Count ? tools[index].AccessibilityObject : null;
			}
		}

		internal void DirtyLayout()
		{
			// Does nothing while the group is detached from a ribbon.
			if (this.Ribbon != null)
				this.Ribbon.DirtyGroupLayout();
		}

		/// <summary>Redraws the elements that show the group.</summary>
		public void InvalidateElements()
		{
			// Redraws by marking the ribbon's group layout dirty.
			this.DirtyLayout();
		}

		public override bool ShouldSerialize()
		{
			// Every group is written, even one holding only default values.
			return true;
		}

		public override string ToString()
		{
			// Prefers the caption, then the key, then an empty string.
			return this.Caption.Length > 0 ? this.Caption : (this.Key ?? string.Empty);
		}

		#region IToolsCollectionOwner

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this.ToolbarsManager; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection) { return false; }
		/// <summary>
		/// The same tool key may appear more than once in a group.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection) { return AllowDuplicates.Always; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection) { return false; }
		/// <summary>
		/// The group holds copies of added tools, which is why DialogBoxLauncherTool looks its tool
		/// up by key in the manager's tools.
		/// </summary>
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection) { return true; }
		/// <summary>
		/// Adding or removing a tool marks the layout dirty.
		/// </summary>
		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.DirtyLayout(); }
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.DirtyLayout(); }
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection) { return true; }

		#endregion IToolsCollectionOwner

		/// <summary>
		/// Designer views pass straight through to the members above.
		/// </summary>
		IRibbonGroupCollectionDesignerInfo IRibbonGroupDesignerInfo.ParentCollection { get { return this.parentCollection; } }
		IUltraToolbarsManagerDesignerInfo IRibbonGroupDesignerInfo.ToolbarsManager { get { return this.ToolbarsManager; } }
		bool IRibbonGroupDesignerInfo.CanBeModified { get { return this.CanBeModified; } }
		string IRibbonGroupDesignerInfo.DialogBoxLauncherKey { get { return this.DialogBoxLauncherKey; } }
	}

	/// <summary>
	/// The groups of a ribbon tab.
	/// </summary>
	[Serializable]
	public partial class RibbonGroupCollection : RibbonEditableCollectionBase<RibbonGroup>, IRibbonGroupCollectionDesignerInfo
	{
		[NonSerialized]
		private RibbonTab tab;

		/// <summary>
		/// A deserialized collection has no tab until InitTab is called.
		/// </summary>
		internal RibbonGroupCollection(RibbonTab tab)
		{
			this.tab = tab;
		}

		protected RibbonGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public RibbonTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>
		/// Re-attaches every group through InitItems and SetParent. This is needed after
		/// deserialization, because neither the tab nor the groups' parent links are saved.
		/// </summary>
		internal void InitTab(RibbonTab tab)
		{
			this.tab = tab;
			this.InitItems();
		}

		protected override RibbonGroup CreateItem(string key, string caption)
		{
			return new RibbonGroup(key, caption);
		}

		protected override void SetParent(RibbonGroup group, bool attach)
		{
			// Attaching passes this collection, detaching passes null, and each group then fixes
			// up its tools' owner.
			group.InitParentCollection(attach ? this : null);
		}

		protected override void OnChanged()
		{
			// Runs after each Insert and RemoveAt. Layout is marked dirty only when the tab is
			// attached to a ribbon.
			this.NotifyPropChange(PropertyIds.Groups);
			if (this.tab != null && this.tab.Ribbon != null)
				this.tab.Ribbon.DirtyGroupLayout();
		}

		/// <summary>
		/// Reports a change inside any group as a change to Groups, carrying the inner change
		/// along.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Groups, propChange);
		}

		void IRibbonGroupCollectionDesignerInfo.Remove(IRibbonGroupDesignerInfo group)
		{
			// The cast throws InvalidCastException for any designer info that is not a
			// RibbonGroup.
			this.Remove((RibbonGroup)group);
		}
	}
}
