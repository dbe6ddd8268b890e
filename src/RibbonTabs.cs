/*
 * Models the ribbon's tabs and contextual tab groups, their collections, and the tab manager that
 * feeds visible tabs to the tab layout. A tab or group reaches its ribbon only through its parent
 * collection, so Ribbon, ToolbarsManager, Index and IsSelected give null, -1 or false until a
 * collection attaches it. A tab stores its contextual group as a key and resolves it on every
 * read, and VisibleResolved combines that lookup with the tab's own flag. Visibility changes on
 * tabs and groups, and changes to the tab collection, call Ribbon.OnTabsChanged when a ribbon is
 * attached. Deserialization reads entries by name, so a field whose entry is absent keeps its
 * initializer value.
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
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tab of the ribbon: it holds the ribbon groups shown when the tab is selected.
	/// </summary>
	[Serializable]
	public partial class RibbonTab : KeyedSubObjectBase, ISerializable, ITabItem, IRibbonTabDesignerInfo
	{
		/// <summary>
		/// May hold null; the Caption getter turns that into an empty string.
		/// </summary>
		private string caption;
		private bool visible = true;
		private RibbonGroupCollection groups;
		/// <summary>
		/// Only the key is kept, so a tab whose key names no group in the ribbon's
		/// ContextualTabGroups behaves as if it had no group.
		/// </summary>
		private string contextualTabGroupKey;
		/// <summary>
		/// Not serialized; after deserialization it is set again when a collection attaches the tab
		/// through SetParent.
		/// </summary>
		[NonSerialized]
		private RibbonTabCollection parentCollection;

		public RibbonTab(string key) : base(key)
		{
		}

		public RibbonTab(string key, string caption) : base(key)
		{
			this.caption = caption;
		}

		/// <summary>
		/// Unknown entry names are skipped, and field initializers still run here, so a stream
		/// without "Visible" leaves the tab visible.
		/// </summary>
		protected RibbonTab(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Caption": this.caption = RibbonUtils.Read(entry, this.caption); break;
					case "Visible": this.visible = RibbonUtils.Read(entry, this.visible); break;
					// A collection read here is not yet linked to this tab; the Groups getter
					// links it through InitTab on first access.
					case "Groups": this.groups = RibbonUtils.Read(entry, this.groups); break;
					case "ContextualTabGroupKey": this.contextualTabGroupKey = RibbonUtils.Read(entry, this.contextualTabGroupKey); break;
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Caption", this.caption);
			info.AddValue("Visible", this.visible);
			info.AddValue("ContextualTabGroupKey", this.contextualTabGroupKey);
			// An empty group collection is not written, so it comes back as null and Groups
			// recreates it on demand.
			if (this.groups != null && this.groups.Count > 0)
				info.AddValue("Groups", this.groups);
		}

		[LocalizedDescription("LD_RibbonTab_P_Caption")]
		public string Caption
		{
			get { return this.caption ?? string.Empty; }
			set
			{
				// Compares the raw field, so assigning an empty string while the field is null
				// still counts as a change and notifies.
				if (this.caption == value)
					return;

				this.caption = value;
				this.NotifyPropChange(PropertyIds.Caption);
				// Marks the tab item text dirty in the ribbon's tab manager so the new caption is
				// measured and drawn.
				this.InvalidateTabItem();
			}
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
				// Only an attached tab triggers a tab relayout; a detached tab just records the
				// flag.
				if (this.Ribbon != null)
					this.Ribbon.OnTabsChanged();
			}
		}

		/// <summary>Visible, in a visible contextual tab group if it belongs to one.</summary>
		[Browsable(false)]
		public bool VisibleResolved
		{
			// For example, a visible tab whose key names an existing group with Visible false
			// gives false, while a key naming no existing group gives true.
			get { return this.visible && (this.ContextualTabGroup == null || this.ContextualTabGroup.Visible); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonGroupCollection Groups
		{
			get
			{
				// Creates the collection lazily, or re-links one whose Tab is another object, such
				// as one just deserialized.
				if (this.groups == null)
					this.groups = new RibbonGroupCollection(this);
				else if (this.groups.Tab != this)
					this.groups.InitTab(this);

				return this.groups;
			}
		}

		internal bool HasGroups
		{
			// Unlike Groups, this never creates the collection, so checking it allocates nothing.
			get { return this.groups != null && this.groups.Count > 0; }
		}

		[Browsable(false)]
		public RibbonTabCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>
		/// Passing null detaches the tab; the groups are re-linked either way so they see this tab
		/// as their owner.
		/// </summary>
		internal void InitParentCollection(RibbonTabCollection collection)
		{
			this.parentCollection = collection;
			if (this.groups != null)
				this.groups.InitTab(this);
		}

		[Browsable(false)]
		public Ribbon Ribbon
		{
			get { return this.parentCollection != null ? this.parentCollection.Ribbon : null; }
		}

		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.Ribbon != null ? this.Ribbon.ToolbarsManager : null; }
		}

		[Browsable(false)]
		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		/// <summary>The contextual tab group this tab belongs to, if any.</summary>
		[Browsable(false)]
		public ContextualTabGroup ContextualTabGroup
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				// Checks Exists before the indexer, so a stale key or a detached tab yields null
				// instead of a failed lookup.
				if (ribbon == null || string.IsNullOrEmpty(this.contextualTabGroupKey) || !ribbon.ContextualTabGroups.Exists(this.contextualTabGroupKey))
					return null;

				return ribbon.ContextualTabGroups[this.contextualTabGroupKey];
			}
			set
			{
				// Stores only the key, so a group from another ribbon resolves to whatever group
				// this ribbon has under that key, or to none; null clears the membership.
				this.contextualTabGroupKey = value != null ? value.Key : null;
				this.NotifyPropChange(PropertyIds.ContextualTabGroup);
			}
		}

		[Browsable(false)]
		public bool IsSelected
		{
			get { return this.Ribbon != null && this.Ribbon.SelectedTab == this; }
		}

		internal bool CanBeModified
		{
			// True when the tab is detached or its manager is not merged into another.
			get { return this.ToolbarsManager == null || !this.ToolbarsManager.IsMergedInto; }
		}

		private string keyTip;

		public string KeyTip
		{
			get { return this.keyTip; }
			set { this.keyTip = value; this.NotifyPropChange(PropertyIds.KeyTip); }
		}

		[NonSerialized]
		private RibbonTabPageLayoutItem layout;

		/// <summary>The layout of the tab's groups in its tab page.</summary>
		internal RibbonTabPageLayoutItem Layout
		{
			// Created lazily and not serialized, so a deserialized tab builds a fresh layout on
			// first use.
			get { return this.layout ?? (this.layout = new RibbonTabPageLayoutItem(this)); }
		}

		[NonSerialized]
		private AccessibleObject accessibilityObject;

		[Browsable(false)]
		public AccessibleObject AccessibilityObject
		{
			get { return this.accessibilityObject ?? (this.accessibilityObject = new RibbonTabAccessibleObject(this)); }
		}

		// Accessible object of a tab: selecting it selects the tab; its groups are its children.
		private sealed class RibbonTabAccessibleObject : AccessibleObjectWrapper
		{
			private readonly RibbonTab tab;

			internal RibbonTabAccessibleObject(RibbonTab tab)
			{
				this.tab = tab;
			}

			/// <summary>
			/// All ampersands are removed, mnemonic markers included, so a caption such as
			/// "&amp;Home" reads as "Home".
			/// </summary>
			public override string Name { get { return this.tab.Caption.Replace("&", string.Empty); } }

			public override AccessibleRole Role { get { return AccessibleRole.PageTab; } }

			public override AccessibleStates State
			{
				// Always selectable; adds Selected only while the ribbon's SelectedTab is this
				// tab.
				get { return AccessibleStates.Selectable | (this.tab.Ribbon != null && this.tab.Ribbon.SelectedTab == this.tab ? AccessibleStates.Selected : AccessibleStates.None); }
			}

			public override string DefaultAction { get { return "Select"; } }

			public override Rectangle Bounds
			{
				get
				{
					UltraToolbarsDockArea container = this.tab.Ribbon != null ? this.tab.Ribbon.RibbonContainer : null;
					// Finds the drawn tab item by matching this tab as the element's context; with
					// no container, no main element or no such element the bounds are
					// Rectangle.Empty.
					UIElement element = container != null && container.MainUIElement != null ? container.MainUIElement.GetDescendant(typeof(RibbonTabItemUIElement), this.tab) : null;
					return element != null ? container.RectangleToScreen(element.Rect) : Rectangle.Empty;
				}
			}

			public override AccessibleObject Parent { get { return this.tab.Ribbon != null ? this.tab.Ribbon.AccessibilityObject : null; } }

			public override void DoDefaultAction()
			{
				if (this.tab.Ribbon != null)
					this.tab.Ribbon.SelectedTab = this.tab;
			}

			public override int GetChildCount() { return this.tab.Groups.Count; }

			public override AccessibleObject GetChild(int index)
			{
				// Out-of-range indexes return null rather than throwing.
				return index >= 0 && index < this.tab.Groups.Count ? this.tab.Groups[index].RibbonGroupAccessiblilityObject : null;
			}
		}

		/// <summary>Redraws the tab's item in the tab area.</summary>
		public void InvalidateTabItem()
		{
			if (this.Ribbon != null)
				this.Ribbon.DirtyTabManager(TabManagerChangeType.TabItemText);
		}

		public override bool ShouldSerialize()
		{
			return true;
		}

		public override string ToString()
		{
			// Falls back to the key when the caption is empty, and to an empty string when the key
			// is null too.
			return this.Caption.Length > 0 ? this.Caption : (this.Key ?? string.Empty);
		}

		string ITabItem.Text
		{
			get { return this.Caption.Replace("&", string.Empty); }
		}

		bool ITabItem.Visible
		{
			// Uses VisibleResolved so tabs of a hidden contextual group drop out of the tab area
			// too.
			get { return this.VisibleResolved; }
		}

		bool IRibbonTabDesignerInfo.CanBeModified
		{
			get { return this.CanBeModified; }
		}

		IRibbonTabCollectionDesignerInfo IRibbonTabDesignerInfo.ParentCollection
		{
			get { return this.parentCollection; }
		}
	}

	/// <summary>
	/// The tabs of a ribbon.
	/// </summary>
	[Serializable]
	public partial class RibbonTabCollection : RibbonEditableCollectionBase<RibbonTab>, IRibbonTabCollectionDesignerInfo
	{
		[NonSerialized]
		private Ribbon ribbon;

		internal RibbonTabCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		protected RibbonTabCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		internal void InitRibbon(Ribbon ribbon)
		{
			this.ribbon = ribbon;
			// The ribbon is set before InitItems so items attached during that call can already
			// resolve it.
			this.InitItems();
		}

		protected override RibbonTab CreateItem(string key, string caption)
		{
			return new RibbonTab(key, caption);
		}

		protected override void SetParent(RibbonTab tab, bool attach)
		{
			// Attaching links the tab to this collection; detaching clears the link so the tab no
			// longer reports a ribbon.
			tab.InitParentCollection(attach ? this : null);
		}

		internal RibbonTab[] ToArray()
		{
			RibbonTab[] tabs = new RibbonTab[this.Count];
			this.CopyTo(tabs, 0);
			return tabs;
		}

		/// <summary>The tabs that show, in order.</summary>
		internal List<RibbonTab> VisibleTabs
		{
			get
			{
				List<RibbonTab> list = new List<RibbonTab>();
				// A new list is built on each read, in collection order, so callers may keep or
				// change it freely.
				foreach (RibbonTab tab in this)
				{
					if (tab.VisibleResolved)
						list.Add(tab);
				}
				return list;
			}
		}

		protected override void OnChanged()
		{
			// Notifies listeners first, then asks an attached ribbon to update its tabs.
			this.NotifyPropChange(PropertyIds.Tabs);
			if (this.ribbon != null)
				this.ribbon.OnTabsChanged();
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Tabs, propChange);
		}

		IRibbonDesignerInfo IRibbonTabCollectionDesignerInfo.Ribbon
		{
			get { return this.ribbon; }
		}

		IRibbonTabDesignerInfo IRibbonTabCollectionDesignerInfo.this[int index]
		{
			get { return this[index]; }
		}
	}

	/// <summary>
	/// A caption above a set of contextual tabs, shown only while it is visible.
	/// </summary>
	[Serializable]
	public partial class ContextualTabGroup : KeyedSubObjectBase, ISerializable, IContextualTabGroupDesignerInfo
	{
		private string caption;
		private bool visible = true;
		private Color color = Color.Empty;
		[NonSerialized]
		private ContextualTabGroupsCollection parentCollection;

		public ContextualTabGroup(string key) : base(key)
		{
		}

		protected ContextualTabGroup(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Caption": this.caption = RibbonUtils.Read(entry, this.caption); break;
					case "Visible": this.visible = RibbonUtils.Read(entry, this.visible); break;
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Caption", this.caption);
			info.AddValue("Visible", this.visible);
		}

		public string Caption
		{
			get { return this.caption ?? string.Empty; }
			set
			{
				// Unlike RibbonTab.Caption, there is no equality check, so every assignment
				// notifies and invalidates the caption area.
				this.caption = value;
				this.NotifyPropChange(PropertyIds.Caption);
				this.InvalidateCaption();
			}
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
				// Hiding or showing a group changes which tabs resolve as visible, so an attached
				// ribbon updates its tabs.
				if (this.Ribbon != null)
					this.Ribbon.OnTabsChanged();
			}
		}

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; this.NotifyPropChange(PropertyIds.Color); }
		}

		[Browsable(false)]
		public Ribbon Ribbon
		{
			get { return this.parentCollection != null ? this.parentCollection.Ribbon : null; }
		}

		/// <summary>The ribbon's tabs that belong to this group.</summary>
		[Browsable(false)]
		public List<RibbonTab> Tabs
		{
			get
			{
				// Scans every tab on each read; a tab matches when its key resolves to this very
				// instance in the ribbon's collection.
				List<RibbonTab> tabs = new List<RibbonTab>();
				if (this.Ribbon != null)
				{
					foreach (RibbonTab tab in this.Ribbon.Tabs)
					{
						if (tab.ContextualTabGroup == this)
							tabs.Add(tab);
					}
				}
				return tabs;
			}
		}

		internal void InitParentCollection(ContextualTabGroupsCollection collection)
		{
			this.parentCollection = collection;
		}

		public void InvalidateCaption()
		{
			if (this.Ribbon != null)
				this.Ribbon.InvalidateCaptionArea();
		}
	}

	/// <summary>
	/// The contextual tab groups of a ribbon.
	/// </summary>
	[Serializable]
	public partial class ContextualTabGroupsCollection : RibbonKeyedCollectionBase<ContextualTabGroup>
	{
		[NonSerialized]
		private Ribbon ribbon;

		internal ContextualTabGroupsCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		protected ContextualTabGroupsCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		internal void InitRibbon(Ribbon ribbon)
		{
			this.ribbon = ribbon;
			this.InitItems();
		}

		protected override void SetParent(ContextualTabGroup group, bool attach)
		{
			group.InitParentCollection(attach ? this : null);
		}

		public ContextualTabGroup Add(string key)
		{
			ContextualTabGroup group = new ContextualTabGroup(key);
			this.InternalAdd(group);
			// Links the new group right after adding it so its Ribbon resolves at once.
			group.InitParentCollection(this);
			this.NotifyPropChange(PropertyIds.ContextualTabGroups);
			return group;
		}

		public void Remove(ContextualTabGroup group)
		{
			// Detaches and notifies only when InternalRemove reports that the group was in the
			// collection.
			if (this.InternalRemove(group))
			{
				group.InitParentCollection(null);
				this.NotifyPropChange(PropertyIds.ContextualTabGroups);
			}
		}

		public void Clear()
		{
			this.InternalClear();
		}

		internal int VisibleTabGroupsCount
		{
			get
			{
				int count = 0;
				foreach (ContextualTabGroup group in this)
				{
					// Counts groups that are visible and own at least one tab; a visible group
					// with no tabs, or a hidden group with two tabs, adds nothing.
					if (group.Visible && group.Tabs.Count > 0)
						count++;
				}
				return count;
			}
		}
	}

	/// <summary>
	/// Lays out the ribbon's tab items.
	/// </summary>
	internal partial class RibbonTabManager : TabManager
	{
		private readonly Ribbon ribbon;

		internal RibbonTabManager(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		protected override IList TabItems
		{
			// Hidden tabs, including those of hidden contextual groups, never reach the tab
			// layout; the list is rebuilt on each read.
			get { return this.ribbon.Tabs.VisibleTabs; }
		}

		internal UIElementBorderWidths TabItemBorderWidths
		{
			get { return new UIElementBorderWidths(1, 1, 1, 0); }
		}
	}
}
