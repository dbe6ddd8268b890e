using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	// Base class of every toolbar
	public abstract partial class UltraToolbarBase : KeyedSubObjectBase, IToolsCollectionOwner, IUltraToolbarBaseDesignerInfo
	{
		#region Private Vars

		private UltraToolbarsManager toolbarsManager;
		private ToolsCollection tools;
		private ToolbarSettings settings;
		private ToolbarSettingsResolved settingsResolved;
		private QuickCustomizeTool quickCustomizeTool;
		private ToolbarUIElement uiElement;
		private AccessibleObject accessibilityObject;
		private string text = string.Empty;
		private bool inherited;
		private bool isBumpedToolsToolbar;
		private bool toolsHaveBeenBumped;
		private ToolBase tearawayToolOwner;
		private ToolsCollection deserializedTools;
		internal bool visible = true;
		private HashSet<Enum> watchedPropertyIds;
		private Action<Enum, object> watchedPropertyAction;

		#endregion Private Vars

		#region Constructor

		// Creates a toolbar with the key
		protected UltraToolbarBase( string key ) : base( key )
		{
		}

		#endregion Constructor

		#region Properties

		// Returns the manager the toolbar belongs to
		[Browsable( false )]
		public virtual UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}

		// The tool instances shown on the toolbar
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolsCollection Tools
		{
			get
			{
				if ( this.tools == null )
				{
					this.tools = new ToolsCollection( this );
					this.tools.SubObjectPropChanged += this.OnSubObjectPropChanged;
				}

				return this.tools;
			}
		}

		internal bool HasTools
		{
			get { return this.tools != null && this.tools.Count > 0; }
		}

		// The settings of this toolbar
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolbarSettings Settings
		{
			get
			{
				if ( this.settings == null )
				{
					this.settings = new ToolbarSettings( this );
					this.settings.SubObjectPropChanged += this.OnSubObjectPropChanged;
				}

				return this.settings;
			}
		}

		// The settings of the toolbar resolved against the manager's
		[Browsable( false )]
		public ToolbarSettingsResolved SettingsResolved
		{
			get
			{
				if ( this.settingsResolved == null )
					this.settingsResolved = new ToolbarSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		// The caption of the toolbar (shown when it floats and in the toolbar list)
		[Localizable( true )]
		[DefaultValue( "" )]
		public virtual string Text
		{
			get { return this.text; }
			set
			{
				if ( value == null )
					value = string.Empty;

				if ( this.text == value )
					return;

				this.text = value;
				this.NotifyPropChange( PropertyIds.Text );
				this.InvalidateUIElement( false );
			}
		}

		// Whether the toolbar is shown
		[DefaultValue( true )]
		public virtual bool Visible
		{
			get { return this.visible; }
			set { this.SetVisible( value ); }
		}

		internal void SetVisible( bool value )
		{
			if ( this.visible == value )
				return;

			this.visible = value;
			this.NotifyPropChange( PropertyIds.Visible );
			this.RefreshDockAreaContents();
		}

		// Whether the toolbar is shown, after its owner's state is taken into account
		[Browsable( false )]
		public virtual bool VisibleResolved
		{
			get { return this.Visible; }
		}

		// True when the toolbar lays its tools top to bottom
		internal virtual bool IsVertical
		{
			get { return false; }
		}

		internal virtual bool IsMainMenuBarInternal
		{
			get { return false; }
		}

		internal bool IsBumpedToolsToolbar
		{
			get { return this.isBumpedToolsToolbar; }
			set { this.isBumpedToolsToolbar = value; }
		}

		// True when the last layout could not show every tool
		internal bool ToolsHaveBeenBumped
		{
			get { return this.toolsHaveBeenBumped; }
			set { this.toolsHaveBeenBumped = value; }
		}

		internal virtual UltraTaskPaneToolbar OwningTaskPaneToolbar
		{
			get { return this as UltraTaskPaneToolbar; }
		}

		// The toolbars this one stands for
		internal virtual UltraToolbarBase[] RootToolbars
		{
			get { return new UltraToolbarBase[] { this.MainRootToolbar }; }
		}

		internal virtual UltraToolbarBase MainRootToolbar
		{
			get { return this; }
		}

		internal virtual UltraToolbar UnderlyingToolbar
		{
			get { return this as UltraToolbar; }
		}

		// The tool that tore this toolbar off a menu
		internal ToolBase TearawayToolOwnerInternal
		{
			get { return this.tearawayToolOwner; }
			set { this.tearawayToolOwner = value; }
		}

		// The "Add or Remove Buttons" tool at the end of the toolbar
		internal QuickCustomizeTool QuickCustomizeTool
		{
			get
			{
				if ( this.quickCustomizeTool == null )
					this.quickCustomizeTool = this is QuickAccessToolbar ? new QatQuickCustomizeTool( this ) : new QuickCustomizeTool( this );

				return this.quickCustomizeTool;
			}
		}

		// Whether the quick customize tool is shown at the end of the toolbar
		internal virtual bool ShowQuickCustomizeTool
		{
			get { return false; }
		}

		// Whether the floating window shows a caption (a toolbar torn off a control container does not)
		internal bool ShowFloatingWindowCaption
		{
			get { return this.tearawayToolOwner == null || !this.tearawayToolOwner.IsControlContainer; }
		}

		internal virtual bool FillEntireRowResolved
		{
			get { return this.SettingsResolved.FillEntireRowResolved; }
		}

		// The element that shows the toolbar
		internal ToolbarUIElement UIElement
		{
			get { return this.uiElement != null && !this.uiElement.Disposed && this.uiElement.Toolbar == this ? this.uiElement : null; }
			set { this.uiElement = value; }
		}

		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		internal bool IsAnyToolOpen
		{
			get
			{
				if ( this.quickCustomizeTool != null && this.quickCustomizeTool.IsOpen )
					return true;

				if ( this.tools == null )
					return false;

				foreach ( ToolBase tool in this.tools )
				{
					PopupToolBase popup = tool as PopupToolBase;

					if ( popup != null && popup.IsOpen )
						return true;
				}

				return false;
			}
		}

		// The accessible object of the toolbar
		[Browsable( false )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( this.accessibilityObject == null )
					this.accessibilityObject = new ToolbarAccessibleObject( this );

				return this.accessibilityObject;
			}
		}

		#endregion Properties

		#region Methods

		internal virtual void InitializeManager( UltraToolbarsManager manager )
		{
			this.toolbarsManager = manager;

			// tools read from a stream get their owner once the toolbar has its manager
			if ( manager != null && this.deserializedTools != null )
			{
				ToolsCollection tools = this.deserializedTools;
				this.deserializedTools = null;
				tools.InitOwner( this );
			}
		}

		// Takes the tools and settings read from a stream
		internal void InitializeFromStream( ToolsCollection tools, ToolbarSettings settings )
		{
			if ( tools != null )
			{
				this.tools = tools;
				this.tools.SubObjectPropChanged += this.OnSubObjectPropChanged;
				this.deserializedTools = tools;
			}

			if ( settings != null )
			{
				this.settings = settings;
				this.settings.SubObjectPropChanged += this.OnSubObjectPropChanged;
			}
		}

		internal bool HasSettings
		{
			get { return this.settings != null; }
		}

		// Marks the dock area that shows the toolbar for a new layout
		internal virtual void RefreshDockAreaContents( )
		{
			if ( this.ToolbarsManager != null )
			{
				this.ToolbarsManager.DirtyAllElements();
				return;
			}

			ToolbarUIElement element = this.UIElement;

			if ( element != null )
			{
				element.DirtyChildElements( true );

				if ( element.Parent != null )
					element.Parent.DirtyChildElements( true );
			}
		}

		// Invalidates the toolbar's element
		internal void InvalidateUIElement( bool update )
		{
			ToolbarUIElement element = this.UIElement;

			if ( element != null )
				element.Invalidate( update );
		}

		// Throws when the toolbar is one the user may not change
		internal virtual void VerifyCanBeModified( )
		{
			if ( this.isBumpedToolsToolbar )
				throw new NotSupportedException( "The toolbar of bumped tools cannot be modified." );
		}

		// Moves the active tool to the next or previous tool of the toolbar on an arrow key
		internal virtual bool ProcessNavigationKey( ToolBase tool, Keys keyCode )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null || this.tools == null )
				return false;

			int step;
			bool vertical = this.IsVertical;

			if ( keyCode == ( vertical ? Keys.Down : Keys.Right ) || keyCode == Keys.Tab )
				step = 1;
			else if ( keyCode == ( vertical ? Keys.Up : Keys.Left ) )
				step = -1;
			else
				return false;

			int count = this.tools.Count;
			int index = tool != null ? this.tools.IndexOf( tool ) : -1;

			for ( int i = 1; i <= count; i++ )
			{
				int next = ( ( index + step * i ) % count + count ) % count;
				ToolBase candidate = this.tools[ next ];

				if ( candidate.VisibleResolved && candidate.EnabledResolved )
				{
					// from an open menu, Left/Right close it and open the next one
					bool menuWasOpen = tool is PopupToolBase && ( (PopupToolBase)tool ).IsOpen;

					if ( menuWasOpen )
						manager.PopupManager.CloseAllPopups();

					manager.InternalSetActiveTool( candidate, true, true );

					// the next menu opens on its first item, as one opened by its mnemonic
					if ( menuWasOpen && candidate is PopupToolBase )
						( (PopupToolBase)candidate ).OnMnemonicPressed();

					return true;
				}
			}

			return false;
		}

		// The size the toolbar needs to show all its visible tools, laid out horizontally or vertically
		internal virtual Size CalculateSize( bool vertical )
		{
			return ToolbarUIElement.CalculateToolbarSize( this, vertical, false );
		}

		private void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Tools, propChange );

			Enum id = null;

			for ( PropChangeInfo info = propChange; info != null; info = info.Trigger )
			{
				if ( this.watchedPropertyIds != null && info.PropId is Enum && this.watchedPropertyIds.Contains( (Enum)info.PropId ) )
				{
					id = (Enum)info.PropId;
					break;
				}
			}

			if ( id != null && this.watchedPropertyAction != null )
				this.watchedPropertyAction( id, this );

			this.RefreshDockAreaContents();
		}

		// Disposes the tools and drops the element
		protected override void OnDispose( )
		{
			if ( this.tools != null )
				this.tools.SubObjectPropChanged -= this.OnSubObjectPropChanged;

			if ( this.settings != null )
				this.settings.SubObjectPropChanged -= this.OnSubObjectPropChanged;

			this.uiElement = null;
			base.OnDispose();
		}

		#endregion Methods

		#region IToolsCollectionOwner

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get { return this.ToolbarsManager; }
		}

		object IToolsCollectionOwner.Object
		{
			get { return this; }
		}

		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return AllowDuplicates.AllowMergePlaceholderDuplicates;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			return true;
		}

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.RefreshDockAreaContents();
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			PopupToolBase popup = tool as PopupToolBase;

			if ( popup != null && popup.IsOpen )
				popup.ClosePopup();
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.RefreshDockAreaContents();
		}

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			return tool != null && tool.IsVisibleOnToolbars;
		}

		#endregion IToolsCollectionOwner

		#region IUltraToolbarBaseDesignerInfo

		IToolsCollectionDesignerInfo IUltraToolbarBaseDesignerInfo.Tools
		{
			get { return this.Tools; }
		}

		IUltraToolbarsManagerDesignerInfo IUltraToolbarBaseDesignerInfo.ToolbarsManager
		{
			get { return this.ToolbarsManager; }
		}

		bool IUltraToolbarBaseDesignerInfo.Inherited
		{
			get { return this.Inherited; }
		}

		void IUltraToolbarBaseDesignerInfo.InvalidateUIElement( bool update )
		{
			this.InvalidateUIElement( update );
		}

		IUltraToolbarBaseDesignerInfo IUltraToolbarBaseDesignerInfo.MainRootToolbar
		{
			get { return this.MainRootToolbar; }
		}

		bool IUltraToolbarBaseDesignerInfo.IsBumpedToolsToolbar
		{
			get { return this.IsBumpedToolsToolbar; }
		}

		bool IUltraToolbarBaseDesignerInfo.IsAnyToolOpen
		{
			get { return this.IsAnyToolOpen; }
		}

		string IUltraToolbarBaseDesignerInfo.Key
		{
			get { return this.Key; }
		}

		object IUltraToolbarBaseDesignerInfo.OwningTaskPaneToolbar
		{
			get { return this.OwningTaskPaneToolbar; }
		}

		IPopupToolBaseDesignerInfo IUltraToolbarBaseDesignerInfo.QuickCustomizeTool
		{
			get { return this.QuickCustomizeTool; }
		}

		void IUltraToolbarBaseDesignerInfo.RefreshDockAreaContents( )
		{
			this.RefreshDockAreaContents();
		}

		IUltraToolbarDesignerInfo IUltraToolbarBaseDesignerInfo.UnderlyingToolbar
		{
			get { return this.UnderlyingToolbar; }
		}

		void IUltraToolbarBaseDesignerInfo.VerifyCanBeModified( )
		{
			this.VerifyCanBeModified();
		}

		bool IUltraToolbarBaseDesignerInfo.VisibleResolved
		{
			get { return this.VisibleResolved; }
		}

		void IUltraToolbarBaseDesignerInfo.BeginSubObjectPropertyChangeNotification( Enum[] propertyIds, Action<Enum, object> action )
		{
			this.watchedPropertyIds = new HashSet<Enum>( propertyIds );
			this.watchedPropertyAction = action;
		}

		void IUltraToolbarBaseDesignerInfo.EndSubObjectPropertyChangeNotification( )
		{
			this.watchedPropertyIds = null;
			this.watchedPropertyAction = null;
		}

		#endregion IUltraToolbarBaseDesignerInfo

		#region ToolbarAccessibleObject

		// The accessible object of a toolbar
		public partial class ToolbarAccessibleObject : AccessibleObjectWrapper
		{
			private UltraToolbarBase toolbar;

			// Creates the accessible object of the toolbar
			public ToolbarAccessibleObject( UltraToolbarBase toolbar )
			{
				this.toolbar = toolbar;
			}

			public override string Name
			{
				get { return string.IsNullOrEmpty( this.toolbar.Text ) ? this.toolbar.Key : this.toolbar.Text; }
			}

			public override AccessibleRole Role
			{
				get { return this.toolbar.IsMainMenuBarInternal ? AccessibleRole.MenuBar : AccessibleRole.ToolBar; }
			}

			public override AccessibleStates State
			{
				get { return this.toolbar.VisibleResolved ? AccessibleStates.None : AccessibleStates.Invisible; }
			}

			// The element that shows the toolbar; the ribbon's area above or below it shows the quick access toolbar, the
			// open application menu's footer its footer toolbar
			private UIElement Element
			{
				get
				{
					QuickAccessToolbar qat = this.toolbar as QuickAccessToolbar;
					ApplicationMenuFooterToolbar footer = this.toolbar as ApplicationMenuFooterToolbar;

					if ( footer != null )
						return footer.ApplicationMenu.IsOpen ? footer.ApplicationMenu.MenuAgent.PopupControl.ControlElement.GetDescendant( typeof( ApplicationMenuFooterUIElement ) ) : null;

					if ( this.toolbar.UIElement != null || qat == null || qat.Ribbon == null )
						return this.toolbar.UIElement;

					return qat.Ribbon.GetRibbonElement( typeof( QatTopAreaUIElement ) ) ?? qat.Ribbon.GetRibbonElement( typeof( QatBottomAreaUIElement ) );
				}
			}

			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.Element;

					if ( element == null || element.Control == null )
						return Rectangle.Empty;

					return element.Control.RectangleToScreen( element.Rect );
				}
			}

			public override AccessibleObject Parent
			{
				get
				{
					if ( this.toolbar is ApplicationMenuFooterToolbar )
						return ( (ApplicationMenuFooterToolbar)this.toolbar ).ApplicationMenu.AccessibilityObject;

					UIElement element = this.Element;
					return element != null && element.Control != null ? element.Control.AccessibilityObject : null;
				}
			}

			public override int GetChildCount( )
			{
				return this.toolbar.HasTools ? this.toolbar.Tools.Count : 0;
			}

			public override AccessibleObject GetChild( int index )
			{
				if ( index < 0 || index >= this.GetChildCount() )
					return null;

				return this.toolbar.Tools[ index ].AccessibilityObject;
			}
		}

		#endregion ToolbarAccessibleObject
	}
}
