/*
 * Popup tools for the toolbars manager: each tool opens a drop-down through a menu agent that it
 * creates lazily, and each subclass picks the agent kind. The agent kinds here are a menu of
 * tools, a hosted control, a color grid, a gallery, and the quick-customize menus. Opening and
 * closing raise events first on the tool and then on the manager, and after each the tool's
 * instances are repainted. Tool instances share state through SharedProps, so tools, settings,
 * color, control, gallery collections and the selected filter are read and written on the root
 * tool. Serialization writes optional entries only when they differ from their defaults or are
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupToolBase

	[Serializable]
	public abstract partial class PopupToolBase : ToolBase, IPopupToolBaseDesignerInfo
	{
		/// <summary>
		/// Default is resolved to Standard when drawing, and the value is serialized only when it
		/// is not Default.
		/// </summary>
		private DropDownArrowStyle dropDownArrowStyle = DropDownArrowStyle.Default;
		[NonSerialized]
		// Kept as object so the tool classes load even where the agent types cannot (UI automation).
		private object menuAgent;

		protected PopupToolBase( string key ) : base( key )
		{
		}

		protected PopupToolBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// This reads the entry that GetObjectData writes only for a non-Default style, so a
			// stream without it must still load.
			ToolBase.ReadSerializedEntry( info, "DropDownArrowStyle", ref this.dropDownArrowStyle );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Leaving out the Default value means a stream without the entry is the normal case
			// for most tools.
			if ( this.dropDownArrowStyle != DropDownArrowStyle.Default )
				info.AddValue( "DropDownArrowStyle", this.dropDownArrowStyle );
		}

		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );
			// The source must be a PopupToolBase; any other ToolBase makes this cast throw
			// InvalidCastException.
			this.dropDownArrowStyle = ( (PopupToolBase)source ).dropDownArrowStyle;
		}

		#region Events

		/// <summary>
		/// Handlers live in the SharedProps event list, so one added through any instance is raised
		/// for the tool. When SharedProps is null, add and remove do nothing.
		/// </summary>
		public event ToolDropdownEventHandler AfterToolCloseup
		{
			add { if ( null != this.SharedProps ) this.SharedProps.Events.AddHandler( TOOLEVENT_AFTERTOOLCLOSEUP, value ); }
			remove { if ( null != this.SharedProps ) this.SharedProps.Events.RemoveHandler( TOOLEVENT_AFTERTOOLCLOSEUP, value ); }
		}

		/// <summary>
		/// The tool handlers and then the manager handlers get the same args object, so a manager
		/// handler sees a Cancel set by a tool handler and can override it. The caller treats a
		/// true result as a veto on opening.
		/// </summary>
		internal bool OnBeforeToolDropdown()
		{
			BeforeToolDropdownEventArgs args = new BeforeToolDropdownEventArgs( this );
			this.RaiseToolEvent( TOOLEVENT_BEFORETOOLDROPDOWN, args );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.BeforeToolDropdown, args );

			return args.Cancel;
		}

		/// <summary>
		/// Instances are invalidated only after both events, so they repaint in their open state
		/// once handlers have run.
		/// </summary>
		internal void OnAfterToolDropdown()
		{
			ToolDropdownEventArgs args = new ToolDropdownEventArgs( this );
			this.RaiseToolEvent( TOOLEVENT_AFTERTOOLDROPDOWN, args );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.AfterToolDropdown, args );

			this.InvalidateToolInstances();
		}

		/// <summary>
		/// This keeps the same order as the drop-down case: tool event, then manager event, then
		/// repaint of every instance.
		/// </summary>
		internal void OnAfterToolCloseup()
		{
			ToolDropdownEventArgs args = new ToolDropdownEventArgs( this );
			this.RaiseToolEvent( TOOLEVENT_AFTERTOOLCLOSEUP, args );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.AfterToolCloseup, args );

			this.InvalidateToolInstances();
		}

		#endregion Events

		#region Agent

		/// <summary>
		/// Each subclass supplies the agent kind for its drop-down. The MenuAgent getter calls this
		/// once and caches the result.
		/// </summary>
		internal abstract MenuAgentBase CreateMenuAgent();

		/// <summary>
		/// The agent is built on first access and kept. Callers that only ask about state should
		/// test the field first, as IsOpening and IsOpen do, so no agent is built just to answer
		/// false.
		/// </summary>
		internal MenuAgentBase MenuAgent
		{
			get
			{
				if ( null == this.menuAgent )
					this.menuAgent = this.CreateMenuAgent();

				return (MenuAgentBase)this.menuAgent;
			}
		}

		internal bool IsMenuAgentCreated
		{
			get { return null != this.menuAgent; }
		}

		internal bool IsOpening
		{
			get { return null != this.menuAgent && this.MenuAgent.IsOpening; }
		}

		[Browsable( false )]
		public bool IsOpen
		{
			get { return null != this.menuAgent && this.MenuAgent.IsOpen; }
		}

		/// <summary>
		/// This opens at once, without the manager's drop-down delay.
		/// </summary>
		public void DropDown()
		{
			this.DropDown( false );
		}

		// With delay the drop-down waits for the manager's drop-down delay.
		public virtual void DropDown( bool delay )
		{
			// With no element, no hosting control, or a disabled tool, this returns quietly and
			// nothing opens.
			UIElement element = this.UIElement;

			if ( null == element || null == element.Control || !this.EnabledResolved )
				return;

			Control control = element.Control;
			// The exclusion area is the tool's own rectangle in screen coordinates, so the menu
			// does not cover the button.
			Rectangle exclusion = control.RectangleToScreen( element.Rect );
			// A tool on a vertical toolbar or inside a menu opens beside itself, and others open
			// below. For a screen rect of (100,50,80,22), beside gives point (180,50) and below
			// gives (100,72).
			bool beside = this.IsArrangedVertically || this.OwnerIsMenuInternal;
			Point point = beside ? new Point( exclusion.Right, exclusion.Top ) : new Point( exclusion.Left, exclusion.Bottom );

			// The flags after delay match those ShowPopup passes, so the two paths differ only in
			// anchor, position and delay.
			this.MenuAgent.DropDown( control, point, exclusion,
				beside ? DropDownPosition.RightOfExclusionArea : DropDownPosition.BelowExclusionAreaOrBelowParent,
				delay, true, false, true );
		}

		/// <summary>
		/// With no owning control given, the tool's container is used. If that is null too, nothing
		/// is shown.
		/// </summary>
		internal void ShowPopup( Point screenPoint, Rectangle exclusionRect, DropDownPosition position, Control owningControl )
		{
			if ( null == owningControl )
				owningControl = this.DockWithinContainerResolved;

			if ( null == owningControl )
				return;

			// An empty exclusion becomes a zero-size rectangle at the point, so the popup is
			// placed from the point alone.
			if ( exclusionRect.IsEmpty )
				exclusionRect = new Rectangle( screenPoint, Size.Empty );

			this.MenuAgent.DropDown( owningControl, screenPoint, exclusionRect, position, false, true, false, true );
		}

		/// <summary>
		/// This shows below the point with no exclusion area and opens at once.
		/// </summary>
		public void ShowPopup( Point screenPoint, Control owningControl )
		{
			this.ShowPopup( screenPoint, Rectangle.Empty, DropDownPosition.BelowExclusionAreaOrBelowParent, owningControl );
		}

		/// <summary>
		/// The IsOpen test keeps a closed tool from building an agent just to close it.
		/// </summary>
		public void ClosePopup()
		{
			if ( this.IsOpen )
				this.MenuAgent.CloseDropDown( false );
		}

		// An open menu shows its tools as they are now (added, removed, renamed, a group begun): its items are built,
		// measured and laid out again. The tools are the root tool's; the menu open may be an instance's.
		internal virtual void RefreshDropDownContents()
		{
			// This works on a snapshot of every instance plus the root, or this tool when there is
			// no root. Each entry is cast to PopupToolBase.
			foreach ( PopupToolBase popup in new List<ToolBase>( this.SharedProps.ToolInstancesInternal ) { this.SharedProps.RootTool ?? this } )
			{
				if ( !popup.IsOpen )
					continue;

				// Only menu-item agents rebuild their item list. Other agents just resize and
				// relayout.
				if ( popup.MenuAgent is MenuItemMenuAgentBase )
					( (MenuItemMenuAgentBase)popup.MenuAgent ).RefreshMenuItems();

				// The size is recalculated before the child elements are dirtied, so the next
				// layout uses the new bounds.
				popup.MenuAgent.RecalculateDropdownSize();
				popup.MenuAgent.PopupControl.ControlElement.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// These are the defaults for tools without a popup toolbar or overlapping borders, and
		/// subclasses override them.
		/// </summary>
		internal virtual bool HasPopupToolbar
		{
			get { return false; }
		}

		internal virtual UltraToolbarBase PopupToolbar
		{
			get { return null; }
		}

		internal virtual bool OverlapMenuBorders
		{
			get { return false; }
		}

		#endregion Agent

		#region Arrow

		public DropDownArrowStyle DropDownArrowStyle
		{
			get { return this.dropDownArrowStyle; }
			// OnPropsChanged is raised only when SetField reports that the stored value changed.
			set
			{
				if ( ToolBase.SetField( ref this.dropDownArrowStyle, value ) )
					this.OnPropsChanged( PropertyIds.DropDownArrowStyle );
			}
		}

		internal DropDownArrowStyle DropDownArrowStyleResolved
		{
			get { return this.dropDownArrowStyle == DropDownArrowStyle.Default ? DropDownArrowStyle.Standard : this.dropDownArrowStyle; }
		}

		internal bool IsSegmentedDropDownArrowStyle
		{
			get
			{
				DropDownArrowStyle style = this.DropDownArrowStyleResolved;
				// Both segmented styles split the button into a clickable part and an arrow part.
				return style == DropDownArrowStyle.Segmented || style == DropDownArrowStyle.SegmentedStateButton;
			}
		}

		internal bool DisplayDropDownArrowSegmented
		{
			// Inside a menu the tool never draws segmented, whatever its style.
			get { return this.IsSegmentedDropDownArrowStyle && !this.OwnerIsMenuInternal; }
		}

		#endregion Arrow

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			PopupToolUIElement element = existingElement as PopupToolUIElement;

			// The existing element is reused only when it is exactly a PopupToolUIElement for this
			// tool. A subclass element type forces a new one, which is why subclasses override
			// this.
			if ( null != element && element.Tool == this && element.GetType() == typeof( PopupToolUIElement ) )
				return element;

			return new PopupToolUIElement( parent, this );
		}

		protected override Size CalculateLogicalSizeOfToolInstanceCore()
		{
			Size size = base.CalculateLogicalSizeOfToolInstanceCore();

			// The arrow width is added on ordinary toolbars only. In menus and on the main menu
			// bar the base size is kept.
			if ( this.OwnerIsToolbarInternal && !this.OwningToolbarInternal.IsMainMenuBarInternal )
				size.Width += PopupToolUIElement.ArrowAreaWidth;

			return size;
		}

		internal override bool InstanceDisplaysText
		{
			get
			{
				// On the main menu bar the tool always shows text, whatever the base rule says.
				if ( this.OwnerIsToolbarInternal && this.OwningToolbarInternal.IsMainMenuBarInternal )
					return true;

				return base.InstanceDisplaysText;
			}
		}

		internal override void OnToolClick( ListToolItem listToolItem )
		{
			// With a segmented arrow, a click on the button part acts like a plain tool click and
			// does not open the menu.
			if ( this.IsSegmentedDropDownArrowStyle )
			{
				base.OnToolClick( listToolItem );
				return;
			}

			// A click on a tool that is already open does nothing here. Closing is left to the
			// agent.
			if ( !this.IsOpen )
				this.DropDown();
		}

		internal override bool OnMnemonicPressed()
		{
			// A disabled or hidden tool reports the key as unhandled.
			if ( !this.EnabledResolved || !this.VisibleResolved )
				return false;

			this.DropDown();

			// A menu opened from the keyboard starts on its first item, as a submenu opened with Right does.
			MenuItemBase first = this.IsOpen ? this.MenuAgent.MenuItems.GetFirstMenuItem( true, this.MenuAgent.HideNonRecentlyUsedItems ) : null;

			if ( null != first )
				first.Activate();

			// This returns true even when DropDown did not open anything, for example when the
			// tool has no element.
			return true;
		}

		internal override bool OnKeyTipActivate()
		{
			// A key tip behaves exactly like the mnemonic, including activating the first item.
			return this.OnMnemonicPressed();
		}

		internal override AccessibleRole AccessibleRoleResolved
		{
			// Inside a menu the tool reads as a menu item. Elsewhere it reads as a button with a
			// menu.
			get { return this.OwnerIsMenuInternal ? AccessibleRole.MenuItem : AccessibleRole.ButtonMenu; }
		}

		internal override string DefaultActionInternal
		{
			get { return this.IsOpen ? SR.GetString( "AccessibleDefaultAction_Close" ) : SR.GetString( "AccessibleDefaultAction_Open" ); }
		}

		/// <summary>
		/// The cases are checked in order. A tool without its own element that is shown as an item
		/// of an open menu is opened by clicking that item.
		/// </summary>
		internal override void DoDefaultActionInternal()
		{
			// a content item of the backstage shows its content
			if ( this.OwnerIsApplicationMenu2010NavigationMenu )
				this.OwningApplicationMenu2010NavigationMenu.SetActiveContentToolInternal( this );
			else if ( this.IsOpen )
				this.ClosePopup();
			else if ( null == this.UIElement && null != this.OpenMenuItem )
				this.OpenMenuItem.PerformClick();
			else
				this.DropDown();
		}

		/// <summary>
		/// The designer interface forwards each member to the matching member of this class.
		/// </summary>
		bool IPopupToolBaseDesignerInfo.IsOpen { get { return this.IsOpen; } }
		IMenuAgentBaseDesignerInfo IPopupToolBaseDesignerInfo.MenuAgent { get { return this.MenuAgent; } }
		void IPopupToolBaseDesignerInfo.ClosePopup() { this.ClosePopup(); }
		bool IPopupToolBaseDesignerInfo.IsSegmentedDropDownArrowStyle { get { return this.IsSegmentedDropDownArrowStyle; } }
		void IPopupToolBaseDesignerInfo.RefreshDropDownContents() { this.RefreshDropDownContents(); }
	}

	#endregion PopupToolBase

	#region TearawayToolBase

	[Serializable]
	public abstract partial class TearawayToolBase : PopupToolBase
	{
		/// <summary>
		/// This is a plain flag, and the setter stores it without a change notification.
		/// </summary>
		private bool allowTearaway;

		protected TearawayToolBase( string key ) : base( key )
		{
		}

		protected TearawayToolBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		public bool AllowTearaway
		{
			get { return this.allowTearaway; }
			set { this.allowTearaway = value; }
		}

		/// <summary>
		/// Repainting the instances lets them drop any state drawn while the toolbar was torn away.
		/// </summary>
		internal virtual void OnTearawayToolbarClosed()
		{
			this.InvalidateToolInstances();
		}
	}

	#endregion TearawayToolBase

	#region PopupMenuTool

	[Serializable]
	public partial class PopupMenuTool : PopupToolBase, IToolsCollectionOwner, IPopupMenuToolDesignerInfo, IKeyTipContainer
	{
		/// <summary>
		/// The public accessors go through MenuHolder, so the root's fields hold the shared tools
		/// and settings.
		/// </summary>
		private ToolsCollection tools;
		private MenuSettings settings;

		public PopupMenuTool( string key ) : base( key )
		{
		}

		protected PopupMenuTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// Entries are scanned by name, so a missing Tools or Settings entry just leaves the
			// field null. A value of the wrong type also becomes null.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Tools":
						this.tools = entry.Value as ToolsCollection;
						break;
					case "Settings":
						this.settings = entry.Value as MenuSettings;
						break;
				}
			}
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Only the root, or a tool not in a collection, writes its tools, and only when there
			// is at least one. Instances in toolbars do not repeat the root's list.
			if ( ( this.IsRootTool || null == this.ParentCollection ) && null != this.tools && this.tools.Count > 0 )
				info.AddValue( "Tools", this.tools );

			// Settings are written whenever this tool's own field was created, even when empty.
			if ( null != this.settings )
				info.AddValue( "Settings", this.settings );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );

			PopupMenuTool menu = (PopupMenuTool)source;

			// A plain copy clones each of the source holder's tools as a new instance into this
			// tool's Tools. A new-instance clone skips this because it shares the root's tools.
			// ToArray snapshots the source list before adding.
			if ( !cloneNewInstance && null != menu.MenuHolder.tools )
			{
				foreach ( ToolBase tool in menu.MenuHolder.tools.ToArray() )
					this.Tools.Add( tool.Clone( true ) );
			}
		}

		private PopupMenuTool MenuHolder
		{
			// This is the root when the root is a PopupMenuTool, and otherwise this tool.
			get { return this.SharedProps.RootTool as PopupMenuTool ?? this; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolsCollection Tools
		{
			get
			{
				PopupMenuTool holder = this.MenuHolder;

				// The collection is created on first use. A collection restored by deserialization
				// without an owner gets the holder attached here.
				if ( null == holder.tools )
					holder.tools = new ToolsCollection( holder );
				else if ( null == holder.tools.CollectionOwner )
					holder.tools.InitOwner( holder );

				return holder.tools;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MenuSettings Settings
		{
			get
			{
				PopupMenuTool holder = this.MenuHolder;
				// The settings are created lazily on the holder, so every instance returns the
				// same object.
				return holder.settings ?? ( holder.settings = new MenuSettings( holder ) );
			}
		}

		internal MenuSettingsResolved SettingsResolved
		{
			// A new resolver is built on each call and not cached.
			get { return new MenuSettingsResolved( this ); }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			return new PopupMenuAgent( this );
		}

		internal void RefreshDropDownIfToolsWereChanged()
		{
			// This reaches every open instance, because RefreshDropDownContents walks all
			// instances and the root.
			this.RefreshDropDownContents();
		}

		// While open, the children are the items the menu shows (an MdiWindowListTool or ListTool stands as the items it adds).
		internal override int AccessibleChildCount
		{
			// For example, a closed menu with 3 tools reports 3, while the open menu reports its
			// built items, which can be more.
			get { return this.IsOpen ? this.MenuAgent.MenuItems.Count : this.Tools.Count; }
		}

		internal override AccessibleObject GetAccessibleChild( int index )
		{
			if ( this.IsOpen )
			{
				// Out-of-range indexes give null. An item backed by a tool answers with the tool's
				// accessibility object.
				MenuItemBase item = index >= 0 && index < this.MenuAgent.MenuItems.Count ? this.MenuAgent.MenuItems[ index ] : null;
				return null == item ? null : null != item.Tool ? item.Tool.AccessibilityObject : item.AccessibilityObject;
			}

			// When closed, children map one to one onto Tools, and an index outside 0..Count-1
			// gives null.
			return index >= 0 && index < this.Tools.Count ? this.Tools[ index ].AccessibilityObject : null;
		}

		#region IToolsCollectionOwner

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this.ToolbarsManager; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection ) { return false; }
		/// <summary>
		/// Duplicate keys are always allowed and empty keys never. Added tools are cloned, so the
		/// menu holds its own instances.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection ) { return AllowDuplicates.Always; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection ) { return false; }
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection ) { return true; }

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// An open menu shows the added tool at once. Removal below does the same.
			this.RefreshDropDownContents();
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.RefreshDropDownContents();
		}

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// A menu may not hold itself.
			return !tool.IsSameLogicalTool( this );
		}

		#endregion IToolsCollectionOwner

		#region IKeyTipContainer

		// The key tips of the open menu: its items' tools (the 2007 application menu's right area's and footer's too).
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			// The plain menu yields one area. An ApplicationMenu adds its right tool area and
			// footer toolbar, giving three.
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
			ApplicationMenu applicationMenu = this as ApplicationMenu;
			object[] areas = null != applicationMenu ? new object[] { this, applicationMenu.ToolAreaRight, applicationMenu.FooterToolbar } : new object[] { this };

			foreach ( object area in areas )
			{
				foreach ( MenuItemBase item in this.MenuAgent.GetMenuItems( area ) )
				{
					// Items without a tool have no key tip and are skipped.
					if ( null != item.Tool )
						providers.Add( item.Tool );
				}
			}

			return providers.ToArray();
		}

		// The menu stays open: Escape closes it as it does without key tips, a click in it still clicks.
		void IKeyTipContainer.Deactivate()
		{
		}

		/// <summary>
		/// The menu shows its own key tips and never reuses those of the parent.
		/// </summary>
		bool IKeyTipContainer.ReuseParentKeyTips { get { return false; } }

		#endregion IKeyTipContainer

		IToolsCollectionDesignerInfo IPopupMenuToolDesignerInfo.Tools { get { return this.Tools; } }
	}

	#endregion PopupMenuTool

	#region PopupControlContainerToolBase

	[Serializable]
	public abstract partial class PopupControlContainerToolBase : TearawayToolBase
	{
		[NonSerialized]
		private Appearance popupAppearance;

		protected PopupControlContainerToolBase( string key ) : base( key )
		{
		}

		protected PopupControlContainerToolBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		public Appearance PopupAppearance
		{
			get { return this.popupAppearance ?? ( this.popupAppearance = new Appearance() ); }
		}

		internal bool HasPopupAppearance
		{
			get { return null != this.popupAppearance; }
		}

		/// <summary>
		/// Subclasses name the control that the container agent shows in the popup.
		/// </summary>
		internal abstract Control PopupControlResolved { get; }

		/// <summary>
		/// Every control-container tool uses the same agent kind, so subclasses only supply the
		/// control.
		/// </summary>
		internal override MenuAgentBase CreateMenuAgent()
		{
			return new PopupControlContainerAgent( this );
		}
	}

	#endregion PopupControlContainerToolBase

	#region PopupControlContainerTool

	[Serializable]
	public partial class PopupControlContainerTool : PopupControlContainerToolBase
	{
		public PopupControlContainerTool( string key ) : base( key )
		{
		}

		protected PopupControlContainerTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		/// <summary>
		/// A non-root instance reads and writes the root's control, so every instance shows one
		/// shared control.
		/// </summary>
		public override Control Control
		{
			get
			{
				ToolBase root = this.SharedProps.RootTool;
				// When this tool is the root or has none, the base property's own storage is used.
				return null != root && root != this ? root.Control : base.Control;
			}
			set
			{
				ToolBase root = this.SharedProps.RootTool;

				if ( null != root && root != this )
					root.Control = value;
				else
					base.Control = value;
			}
		}

		internal override Control PopupControlResolved
		{
			get { return this.Control; }
		}

		internal Size GetControlSize()
		{
			Control control = this.Control;
			// A tool without a control reports Size.Empty, that is 0 by 0.
			return null != control ? control.Size : Size.Empty;
		}

		// Returns false when there is no control or the control keeps a fixed size (AutoSize).
		internal bool ResizeControlToFillArea( Rectangle area )
		{
			Control control = this.Control;

			if ( null == control || control.AutoSize )
				return false;

			// Setting Bounds moves the control as well as sizing it, so the area's location
			// matters.
			control.Bounds = area;
			return true;
		}
	}

	#endregion PopupControlContainerTool

	#region PopupColorPickerTool

	[Serializable]
	public partial class PopupColorPickerTool : PopupControlContainerToolBase
	{
		/// <summary>
		/// Color.Empty means no color is chosen, and it is not serialized.
		/// </summary>
		private Color color = Color.Empty;
		[NonSerialized]
		private ColorPickerPanel panel;

		public PopupColorPickerTool( string key ) : base( key )
		{
		}

		protected PopupColorPickerTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			ToolBase.ReadSerializedEntry( info, "Color", ref this.color );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// This reads through Color and so through the holder, which means an instance writes
			// the root's color.
			if ( !this.Color.IsEmpty )
				info.AddValue( "Color", this.Color );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		private PopupColorPickerTool Holder
		{
			// This is the root when the root is a PopupColorPickerTool, and otherwise this tool.
			get { return this.SharedProps.RootTool as PopupColorPickerTool ?? this; }
		}

		public Color Color
		{
			get { return this.Holder.color; }
			set
			{
				PopupColorPickerTool holder = this.Holder;

				// Setting the same color does nothing, so no repaint and no value-changed
				// notification happen.
				if ( holder.color == value )
					return;

				holder.color = value;
				this.InvalidateToolInstances();
				// The value change is raised after the repaint request, on the tool whose setter
				// was called.
				this.OnToolValueChanged();
			}
		}

		internal override Control PopupControlResolved
		{
			// Each tool object builds its own panel on first use, bound to that tool. The panel
			// still sets the color on the holder.
			get { return this.panel ?? ( this.panel = new ColorPickerPanel( this ) ); }
		}

		private sealed class ColorPickerPanel : Control
		{
			/// <summary>
			/// These are sixteen colors in two rows of eight, read row by row, so index 8 starts
			/// the second row.
			/// </summary>
			private static readonly Color[] Colors = new Color[]
			{
				System.Drawing.Color.Black, System.Drawing.Color.Gray, System.Drawing.Color.Maroon, System.Drawing.Color.Olive,
				System.Drawing.Color.Green, System.Drawing.Color.Teal, System.Drawing.Color.Navy, System.Drawing.Color.Purple,
				System.Drawing.Color.White, System.Drawing.Color.Silver, System.Drawing.Color.Red, System.Drawing.Color.Yellow,
				System.Drawing.Color.Lime, System.Drawing.Color.Aqua, System.Drawing.Color.Blue, System.Drawing.Color.Fuchsia,
			};

			/// <summary>
			/// Each cell is 18 pixels square, and the swatch inside is inset 2 pixels on each side.
			/// </summary>
			private const int Cell = 18;
			private readonly PopupColorPickerTool tool;

			internal ColorPickerPanel( PopupColorPickerTool tool )
			{
				this.tool = tool;
				// Eight by two cells plus a 1-pixel margin on each edge gives 146 by 38 pixels.
				this.Size = new Size( 8 * Cell + 2, 2 * Cell + 2 );
				this.DoubleBuffered = true;
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				for ( int i = 0; i < Colors.Length; i++ )
				{
					// For i = 10 (Red), the column is 2 and the row is 1. That gives x = 1+36+2 =
					// 39, y = 1+18+2 = 21, and a 14 by 14 swatch.
					Rectangle r = new Rectangle( 1 + ( i % 8 ) * Cell + 2, 1 + ( i / 8 ) * Cell + 2, Cell - 4, Cell - 4 );

					using ( SolidBrush brush = new SolidBrush( Colors[ i ] ) )
						e.Graphics.FillRectangle( brush, r );

					e.Graphics.DrawRectangle( SystemPens.ControlDark, r );
				}
			}

			protected override void OnMouseUp( MouseEventArgs e )
			{
				// A release at (40,25) gives row (24/18)=1 and column (39/18)=2, so index 1*8+2 =
				// 10, which is Red.
				int index = ( ( e.Y - 1 ) / Cell ) * 8 + ( e.X - 1 ) / Cell;

				if ( index >= 0 && index < Colors.Length )
				{
					// The color is set first, so ToolClick handlers that run after the popup
					// closes already see the new value.
					this.tool.Color = Colors[ index ];
					this.tool.ClosePopup();
					this.tool.IncrementClickCount();
					this.tool.RaiseToolClick( null );
				}
			}
		}
	}

	#endregion PopupColorPickerTool

	#region PopupGalleryTool

	[Serializable]
	public partial class PopupGalleryTool : PopupMenuTool, IPopupGalleryToolDesignerInfo
	{
		/// <summary>
		/// These are kept on the holder, and only a root or free-standing tool writes them, each
		/// only when non-empty.
		/// </summary>
		private GalleryToolItemCollection items;
		private GalleryToolItemGroupCollection groups;
		private GalleryToolItemGroupFilterCollection groupFilters;
		[NonSerialized]
		private GalleryToolPreviewInfo previewInfo;
		[NonSerialized]
		private bool forceDrawAsActive;
		[NonSerialized]
		private bool filterListDroppedDown;
		[NonSerialized]
		private GalleryToolItemGroupFilter selectedGroupFilter;

		public PopupGalleryTool( string key ) : base( key )
		{
		}

		protected PopupGalleryTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Items":
						this.items = entry.Value as GalleryToolItemCollection;
						break;
					case "Groups":
						this.groups = entry.Value as GalleryToolItemGroupCollection;
						break;
					case "GroupFilters":
						this.groupFilters = entry.Value as GalleryToolItemGroupFilterCollection;
						break;
				}
			}
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// An instance inside a collection adds nothing beyond the base entries, since its
			// collections live on the root.
			if ( !this.IsRootTool && null != this.ParentCollection )
				return;

			if ( null != this.items && this.items.Count > 0 )
				info.AddValue( "Items", this.items );

			if ( null != this.groups && this.groups.Count > 0 )
				info.AddValue( "Groups", this.groups );

			if ( null != this.groupFilters && this.groupFilters.Count > 0 )
				info.AddValue( "GroupFilters", this.groupFilters );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		private PopupGalleryTool Holder
		{
			get { return this.SharedProps.RootTool as PopupGalleryTool ?? this; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public GalleryToolItemCollection Items
		{
			get
			{
				PopupGalleryTool holder = this.Holder;

				// A collection restored without its gallery tool is attached to the holder before
				// it is returned.
				if ( null != holder.items && null == holder.items.GalleryTool )
					holder.items.InitGalleryTool( holder );

				return holder.items ?? ( holder.items = new GalleryToolItemCollection( holder ) );
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public GalleryToolItemGroupCollection Groups
		{
			get
			{
				PopupGalleryTool holder = this.Holder;

				if ( null != holder.groups && null == holder.groups.GalleryTool )
					holder.groups.InitGalleryTool( holder );

				return holder.groups ?? ( holder.groups = new GalleryToolItemGroupCollection( holder ) );
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public GalleryToolItemGroupFilterCollection GroupFilters
		{
			get
			{
				PopupGalleryTool holder = this.Holder;

				if ( null != holder.groupFilters && null == holder.groupFilters.GalleryTool )
					holder.groupFilters.InitGalleryTool( holder );

				return holder.groupFilters ?? ( holder.groupFilters = new GalleryToolItemGroupFilterCollection( holder ) );
			}
		}

		internal GalleryToolPreviewInfo PreviewInfo
		{
			// The preview info is per tool object, not shared through the holder, and is built
			// lazily.
			get { return this.previewInfo ?? ( this.previewInfo = new GalleryToolPreviewInfo( this ) ); }
		}

		[Browsable( false )]
		public GalleryToolItemGroupFilter SelectedGroupFilter
		{
			// The filter is shared through the holder but is not among the serialized entries.
			get { return this.Holder.selectedGroupFilter; }
			set
			{
				PopupGalleryTool holder = this.Holder;

				if ( holder.selectedGroupFilter == value )
					return;

				holder.selectedGroupFilter = value;
				// The open drop-down is refreshed before the event fires, so handlers see the
				// filtered layout.
				this.RefreshDropDownContents();

				UltraToolbarsManager manager = this.ToolbarsManager;

				// Without a manager, the filter still changes but no event is raised.
				if ( null != manager )
					manager.FireEvent( ToolbarEventIds.GalleryToolFilterChange, new GalleryToolFilterChangeEventArgs( this, value ) );
			}
		}

		internal bool ForceDrawAsActive
		{
			get { return this.forceDrawAsActive; }
			set
			{
				// Instances repaint only when the flag actually changes.
				if ( ToolBase.SetField( ref this.forceDrawAsActive, value ) )
					this.InvalidateToolInstances();
			}
		}

		internal override bool DrawAsActive
		{
			// The forced flag makes the tool draw as active even when the base rule would not.
			get { return this.forceDrawAsActive || base.DrawAsActive; }
		}

		internal bool FilterListDropedDown
		{
			get { return this.filterListDroppedDown; }
			set { this.filterListDroppedDown = value; }
		}

		internal int ButtonAreaWidth
		{
			// The button area is a fixed 15 pixels wide.
			get { return 15; }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			return new GalleryMenuAgent( this );
		}

		// A change of the filter lays the open drop-down out again.
		internal override void RefreshDropDownContents()
		{
			// The base pass dirties every open instance. This dirties this tool's own open popup
			// again after that pass.
			base.RefreshDropDownContents();

			if ( this.IsOpen )
				this.MenuAgent.PopupControl.ControlElement.DirtyChildElements( true );
		}

		internal List<GalleryToolItemGroup> GetAllGroups()
		{
			// A new list is returned on each call, so callers may change it without touching
			// Groups.
			List<GalleryToolItemGroup> list = new List<GalleryToolItemGroup>();

			foreach ( GalleryToolItemGroup group in this.Groups )
				list.Add( group );

			return list;
		}

		IGalleryToolItemGroupCollectionDesignerInfo IPopupGalleryToolDesignerInfo.Groups { get { return this.Groups; } }
		IGalleryToolItemCollectionDesignInfo IPopupGalleryToolDesignerInfo.Items { get { return this.Items; } }
		IGalleryToolItemGroupFilterCollectionDesignerInfo IPopupGalleryToolDesignerInfo.GroupFilters { get { return this.GroupFilters; } }

		List<IGalleryToolItemGroupDesignerInfo> IPopupGalleryToolDesignerInfo.GetAllGroups()
		{
			// This matches GetAllGroups but is typed for the designer interface.
			List<IGalleryToolItemGroupDesignerInfo> list = new List<IGalleryToolItemGroupDesignerInfo>();

			foreach ( GalleryToolItemGroup group in this.Groups )
				list.Add( group );

			return list;
		}
	}

	#endregion PopupGalleryTool

	#region QuickCustomizeTool

	[Serializable]
	public partial class QuickCustomizeTool : PopupToolBase
	{
		/// <summary>
		/// This is the key given to tools that the toolbar constructor creates.
		/// </summary>
		internal const string QuickCustomizeToolKey = "QuickCustomizeTool";

		[NonSerialized]
		private UltraToolbarBase toolbar;
		[NonSerialized]
		private object toolbarPickerAgent;
		[NonSerialized]
		private DropDownLocation dropDownLocation;

		public QuickCustomizeTool( string key ) : base( key )
		{
			// Tools built by either constructor stay out of the customizer's list.
			this.SharedProps.ShowInCustomizer = false;
		}

		internal QuickCustomizeTool( UltraToolbarBase toolbar ) : this( QuickCustomizeToolKey )
		{
			this.toolbar = toolbar;
		}

		protected QuickCustomizeTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			// The clone keeps this tool's toolbar.
			QuickCustomizeTool clone = (QuickCustomizeTool)this.CloneHelper( cloneNewInstance );
			clone.toolbar = this.toolbar;
			return clone;
		}

		internal UltraToolbarBase Toolbar
		{
			// This, ToolbarInternal and MenuToolbar all return the same field.
			get { return this.toolbar; }
		}

		internal UltraToolbarBase ToolbarInternal
		{
			get { return this.toolbar; }
		}

		internal UltraToolbarBase MenuToolbar
		{
			get { return this.toolbar; }
		}

		internal QuickCustomizeTool PopupOwnerToolInternal
		{
			get { return this; }
		}

		internal override UltraToolbarsManager FallbackToolbarsManager
		{
			// The manager comes from the toolbar, and is null when no toolbar is set.
			get { return null != this.toolbar ? this.toolbar.ToolbarsManager : null; }
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal override bool CanAddToQuickAccessToolbar
		{
			get { return false; }
		}

		internal DropDownLocation DropDownLocation
		{
			get { return this.dropDownLocation; }
			set { this.dropDownLocation = value; }
		}

		internal override string ToolTipTextResolved
		{
			get { return SR.GetString( "QuickCustomizeToolTip" ); }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			return new QuickCustomizeAgent( this );
		}

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			QuickCustomizeToolUIElement element = existingElement as QuickCustomizeToolUIElement;

			if ( null != element && element.Tool == this )
				return element;

			return new QuickCustomizeToolUIElement( parent, this );
		}

		protected override Size CalculateLogicalSizeOfToolInstanceCore()
		{
			// The long side is the larger of 16 and the font height, plus padding on both ends.
			// For font height 20, that is 20 + 2*ToolPadding.
			int length = Math.Max( 16, this.FontResolved.Height ) + 2 * ButtonTool.ToolPadding;
			// The short side is always 11. A vertical toolbar swaps the sides, so the tool is wide
			// and short.
			return this.IsArrangedVertically ? new Size( length, 11 ) : new Size( 11, length );
		}

		#region Menus

		private MenuAgentBase AddRemoveButtonsMenuAgent
		{
			// The second agent is built lazily, like menuAgent, and stored as object for the same
			// reason.
			get { return (MenuAgentBase)( this.toolbarPickerAgent ?? ( this.toolbarPickerAgent = new AddRemoveButtonsAgent( this ) ) ); }
		}

		internal bool IsAddRemoveButtonsMenuOpen
		{
			get { return null != this.toolbarPickerAgent && this.AddRemoveButtonsMenuAgent.IsOpen; }
		}

		internal bool IsToolbarPickerMenuOpen
		{
			get { return this.IsAddRemoveButtonsMenuOpen; }
		}

		internal void DropDownAddRemoveButtonsMenu( UltraToolbarBase toolbar, Control owningControl, Point point, Rectangle exclusionRect,
			DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
			// A non-null toolbar replaces the stored one, so later reads of Toolbar return it.
			if ( null != toolbar )
				this.toolbar = toolbar;

			this.AddRemoveButtonsMenuAgent.DropDown( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown );
		}

		internal void DropDownToolbarPickerMenu( Control owningControl, Point point, Rectangle exclusionRect,
			DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
			// The toolbar picker uses the same agent as the add/remove menu. That is why the two
			// open checks always agree.
			this.AddRemoveButtonsMenuAgent.DropDown( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown );
		}

		internal void CloseToolbarPickerMenu()
		{
			// The open test keeps a never-opened picker from building its agent just to close it.
			if ( this.IsToolbarPickerMenuOpen )
				this.AddRemoveButtonsMenuAgent.CloseDropDown( false );
		}

		#endregion Menus
	}

	#endregion QuickCustomizeTool

	#region QatQuickCustomizeTool

	[Serializable]
	internal partial class QatQuickCustomizeTool : QuickCustomizeTool
	{
		/// <summary>
		/// This type adds no members, so it differs from QuickCustomizeTool only in its type.
		/// </summary>
		internal QatQuickCustomizeTool( string key ) : base( key )
		{
		}

		internal QatQuickCustomizeTool( UltraToolbarBase toolbar ) : base( toolbar )
		{
		}

		protected QatQuickCustomizeTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}

	#endregion QatQuickCustomizeTool

	#region QatCustomizeMenuTool

	[Serializable]
	public partial class QatCustomizeMenuTool : PopupMenuTool
	{
		internal const string QatCustomizeMenuToolKey = "QatCustomizeMenuTool";

		/// <summary>
		/// The toolbar is not serialized. Clone copies the reference, and it is null for tools
		/// built from a key alone.
		/// </summary>
		[NonSerialized]
		private QuickAccessToolbar toolbar;

		public QatCustomizeMenuTool( string key ) : base( key )
		{
			// These tools stay out of the customizer's list.
			this.SharedProps.ShowInCustomizer = false;
		}

		internal QatCustomizeMenuTool( QuickAccessToolbar toolbar ) : this( QatCustomizeMenuToolKey )
		{
			this.toolbar = toolbar;
		}

		protected QatCustomizeMenuTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			QatCustomizeMenuTool clone = (QatCustomizeMenuTool)this.CloneHelper( cloneNewInstance );
			clone.toolbar = this.toolbar;
			return clone;
		}

		internal override UltraToolbarsManager FallbackToolbarsManager
		{
			// The manager comes from the quick access toolbar, and is null without one.
			get { return null != this.toolbar ? this.toolbar.ToolbarsManager : null; }
		}

		internal QuickAccessToolbar Toolbar
		{
			get { return this.toolbar; }
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal override bool CanAddToQuickAccessToolbar
		{
			get { return false; }
		}

		internal override string ToolTipTextResolved
		{
			get { return SR.GetString( "QatCustomizeMenuToolTip" ); }
		}

		internal override MenuAgentBase CreateMenuAgent()
		{
			// The agent builds the customize menu for this tool rather than a plain list of Tools.
			return new QatCustomizeMenuAgent( this );
		}

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			QatCustomizeMenuToolUIElement element = existingElement as QatCustomizeMenuToolUIElement;

			// An existing element is reused when it is the same kind for this tool, and otherwise
			// a new one is built.
			if ( null != element && element.Tool == this )
				return element;

			return new QatCustomizeMenuToolUIElement( parent, this );
		}

		protected override Size CalculateLogicalSizeOfToolInstanceCore()
		{
			// The width is fixed at QuickCustomizeLength, and the height is the larger of 16 and
			// the font height, plus padding on both ends.
			return new Size( ToolbarUIElement.QuickCustomizeLength, Math.Max( 16, this.FontResolved.Height ) + 2 * ButtonTool.ToolPadding );
		}
	}

	#endregion QatCustomizeMenuTool
}
