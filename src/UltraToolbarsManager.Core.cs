/*
 * Holds the manager's state and core wiring: binding to a dock container, creating and finding the
 * four dock areas, lazily created sub objects, property-change relaying and merging an MDI child's
 * tools into the parent. Setting DockWithinContainer unhooks the old container's events and
 * message filter, then hooks the new one; outside initialisation it also creates the dock areas,
 * and EndInit does that step for instances that were initialising. Most changes end in
 * DirtyAllElements. That call bumps the layout version and, unless inside BeginUpdate/EndUpdate or
 * disposed, lays out and repaints the dock areas, open popups and the mini toolbar window. MDI
 * merging records what it added and hid, so UnmergeMdiChild can undo it on the next activation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Component that manages toolbars, menus and a ribbon docked within a container (usually a form).
	/// </summary>
	[Designer( typeof( Infragistics.Win.UltraWinToolbars.Design.UltraToolbarsManagerDesigner ) )]
	[DefaultEvent( "ToolClick" )]
	[ProvideProperty( "ContextMenuUltra", typeof( Control ) )]
	public partial class UltraToolbarsManager
	{
		#region Fields

		// fields the other parts of the manager use
		private bool allowToolbarCaptureRelease = true;
		/// <summary>
		/// The resolved style cache starts dirty, so the first read computes it;
		/// ResetCachedResolvedStyle sets it dirty again whenever something the style depends on
		/// changes.
		/// </summary>
		private ToolbarStyle cachedResolvedStyle = ToolbarStyle.VisualStudio2005;
		private bool cachedResolvedStyleDirty = true;
		private SystemMenuTool captionSystemMenu;
		/// <summary>
		/// Compared with the form's current window state in OnFormResize; a difference marks the
		/// caption system menu dirty.
		/// </summary>
		private FormWindowState captionSystemMenuCachedWindowState = FormWindowState.Normal;
		private FormDisplayStyle currentFormDisplayStyle = FormDisplayStyle.Standard;
		/// <summary>
		/// The control the dock areas are added to; while it is null the hook, dock area and form
		/// lookups return early.
		/// </summary>
		private Control dockWithinContainer;
		private EditorWithCombo editorWithCombo;
		private bool hasInheritedToolbars;
		private bool hasInheritedTools;
		private bool isCaptionSystemMenuDirty;
		/// <summary>
		/// Set on a child's manager by the parent's OnMdiChildActivate when the two merge;
		/// MdiParentManagerInternal falls back to the container's MDI parent form manager when it
		/// is null.
		/// </summary>
		private UltraToolbarsManager mdiParentManager;
		private IDisposable menuExpandButton2003;
		private MultiMonitorDropDownBehavior multiMonitorDropDownBehavior = MultiMonitorDropDownBehavior.Default;
		private ToolNotificationBadgeSettings notificationBadgeSettings;
		/// <summary>
		/// Open popup windows; DirtyAllElements walks a snapshot of this list so it can change
		/// during the walk.
		/// </summary>
		private List<PopupControlBase> popupControls = new List<PopupControlBase>();
		private Ribbon ribbon;
		private bool showToolTips = true;
		private ToolbarStyle style = ToolbarStyle.Default;
		private ToolSortingPrecedence toolSortingPrecedence = ToolSortingPrecedence.UsageDataBeforePriority;
		private ToolTipDisplayStyle toolTipDisplayStyle = ToolTipDisplayStyle.Formatted;
		private ToolbarSettings toolbarSettings;
		private ToolbarsCollection toolbars;
		private RootToolsCollection tools;
		private DefaultableBoolean touchEnabled = DefaultableBoolean.Default;
		private ToolbarTransitionAreas transitionAreas = ToolbarTransitionAreas.Default;
		private bool useLargeImagesOnMenu;
		private bool useLargeImagesOnToolbar;
		private AppearanceHolder verticalToolbarGrabHandleAppearanceHolder;
		private int verticalToolbarGrabHandleHeight;

		// fields of the rest of the manager
		private AppearanceHolder appearanceHolder;
		private AppearancesCollection appearances;
		private MenuSettings menuSettings;
		private NavigationToolbar navigationToolbar;
		private MiniToolbar miniToolbar;
		private OptionSetsCollection optionSets;
		private MergedToolsCollection mergedTools;
		private PopupManager popupManager;
		private PopupMenuMetrics metrics;
		private PopupMenuMetrics backStageMetrics;
		private PopupMenuMetrics backStageNavigationMenuMetrics;
		private DropdownCloseupManager dropdownCloseupManager;
		private UltraToolbarsManagerEventManager eventManager;
		private ComponentRole componentRole;
		private MicrosoftColorTable msColors;
		private ImageList imageListSmall;
		private ImageList imageListLarge;
		private Size imageSizeSmall = new Size( 16, 16 );
		private Size imageSizeLarge = new Size( 32, 32 );
		private Color imageTransparentColor = Color.Empty;
		private DefaultableBoolean alwaysShowMenusExpanded = DefaultableBoolean.Default;
		private DefaultableBoolean showMenuShadows = DefaultableBoolean.Default;
		private DefaultableBoolean rightAlignedMenus = DefaultableBoolean.Default;
		private MenuAnimationStyle menuAnimationStyle = MenuAnimationStyle.None;
		private FormDisplayStyle formDisplayStyle = FormDisplayStyle.Default;
		private RuntimeCustomizationOptions runtimeCustomizationOptions = RuntimeCustomizationOptions.All;
		private int floatingToolbarFadeDelay;
		private int showFullMenusDelay = 5000;
		private int horizontalToolbarGrabHandleWidth;
		private bool showFontNamesInFont = true;
		private bool showShortcutsInToolTips;
		private bool showQuickCustomizeButton = true;
		private bool lockToolbars;
		private bool mdiMergeable = true;
		private bool office2007UICompatibility = true;
		private bool autoGenerateKeyTips = true;
		private bool enabled = true;
		private bool initializing;
		private bool isDisposed;
		private bool hideNonRecentlyUsedItems = true;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; while it is above zero, DirtyAllElements only bumps
		/// the layout version.
		/// </summary>
		private int updateCount;
		private int loadVersion;
		/// <summary>
		/// Bumped on every DirtyAllElements call, even when repainting is suppressed, so anything
		/// comparing a stored version can tell that the layout changed.
		/// </summary>
		private int toolLayoutVersion;
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;
		private string settingsKey;
		private bool saveSettings;

		#endregion Fields

		#region Constructors

		public UltraToolbarsManager( )
		{
		}

		/// <summary>
		/// Adds the manager to the container so it is disposed along with the container's other
		/// components; a null container leaves it unsited.
		/// </summary>
		public UltraToolbarsManager( IContainer container ) : this( )
		{
			if ( container != null )
				container.Add( this );
		}

		#endregion Constructors

		#region FromForm / FindFormHelper

		/// <summary>
		/// Scans only the form's direct child controls for a dock area whose manager docks within
		/// this same form; a manager docked in a panel on the form is not found, and the first
		/// match wins.
		/// </summary>
		public static UltraToolbarsManager FromForm( Form form )
		{
			if ( form == null )
				return null;

			foreach ( Control control in form.Controls )
			{
				UltraToolbarsDockArea dockArea = control as UltraToolbarsDockArea;

				if ( dockArea != null && dockArea.ToolbarsManager != null && dockArea.ToolbarsManager.DockWithinContainer == form )
					return dockArea.ToolbarsManager;
			}

			return null;
		}

		internal static Form FindFormHelper( Control control )
		{
			// Returns null for null, the control itself when it is a form, and otherwise the form
			// that contains it.
			if ( control == null )
				return null;

			// a popup's form is the drop down window that hosts it
			return control as Form ?? control.FindForm( );
		}

		internal Form FindForm( )
		{
			// Returns null when not attached, the container when it is a form, and otherwise the
			// form that contains it.
			if ( this.dockWithinContainer == null )
				return null;

			Form form = this.dockWithinContainer as Form;

			return form ?? this.dockWithinContainer.FindForm( );
		}

		#endregion FromForm / FindFormHelper

		#region DockWithinContainer

		[LocalizedDescription( "LD_UltraToolbarsManager_P_DockWithinContainer" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( null )]
		[TypeConverter( typeof( Infragistics.Win.UltraWinToolbars.Design.DockWithinContainerConverter ) )]
		public Control DockWithinContainer
		{
			get { return this.dockWithinContainer; }
			set
			{
				// Setting the same value again does nothing, so no events are rehooked and no
				// change is raised.
				if ( value == this.dockWithinContainer )
					return;

				// Refuses non-controls and dock areas; the design-time check is off here, so any
				// other control is accepted.
				if ( value != null && !UltraToolbarsManager.CanControlBeDockWithinContainer( value, false ) )
					throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_2" ) );

				// the manager's dock areas, with their toolbars, move along to another container
				List<Control> dockAreas = new List<Control>( );

				// Dock areas are collected only when moving from one container to another;
				// attaching from null or detaching to null moves nothing.
				if ( value != null && this.dockWithinContainer != null )
				{
					foreach ( Control control in this.dockWithinContainer.Controls )
					{
						if ( control is UltraToolbarsDockArea && ( (UltraToolbarsDockArea)control ).ToolbarsManager == this )
							dockAreas.Add( control );
					}
				}

				// Unhooking must run before the field changes, since it detaches handlers from the
				// control held in the field; HookContainer then reads the new one.
				this.UnhookContainer( );
				this.dockWithinContainer = value;
				this.isCaptionSystemMenuDirty = true;
				this.ResetCachedResolvedStyle( );
				this.HookContainer( );

				// Adding the collected areas to the new container takes them out of the old one's
				// Controls, since a control has only one parent.
				if ( dockAreas.Count > 0 )
					value.Controls.AddRange( dockAreas.ToArray( ) );

				// While initialising, creation waits for EndInit. Otherwise CreateDockAreas
				// returns early when the moved areas are already present, so they are not created
				// twice.
				if ( !this.initializing )
					this.CreateDockAreas( );

				this.NotifyPropChange( PropertyIds.DockWithinContainer );
			}
		}

		internal static bool CanControlBeDockWithinContainer( object value, bool checkDesignMode )
		{
			// When checkDesignMode is true there is one more rule: a sited control in design mode
			// whose parent is also sited must be a panel, group box or user control.
			Control container = value as Control;

			if ( container == null || container is UltraToolbarsDockArea )
				return false;

			// at design time the root form and the container controls on it (panels, group boxes, user controls) can host the toolbars
			if ( checkDesignMode && container.Site != null && container.Site.DesignMode && container.Parent != null && container.Parent.Site != null &&
				!( container is Panel || container is GroupBox || container is UserControl ) )
				return false;

			return true;
		}

		private void HookContainer( )
		{
			// Subscribes to the container's handle and child-control events and, for a form, to
			// its activation, resize and MDI-child events. Outside design mode it also registers
			// the manager as an application message filter, which requires the manager to
			// implement IMessageFilter.
			if ( this.dockWithinContainer == null )
				return;

			this.dockWithinContainer.HandleCreated += this.OnContainerHandleCreated;
			this.dockWithinContainer.ControlAdded += this.OnContainerControlsChanged;
			this.dockWithinContainer.ControlRemoved += this.OnContainerControlsChanged;

			Form form = this.dockWithinContainer as Form;

			if ( form != null )
			{
				form.Activated += this.OnFormActivated;
				form.Deactivate += this.OnFormDeactivate;
				form.Resize += this.OnFormResize;
				form.MdiChildActivate += this.OnMdiChildActivate;
			}

			if ( !this.IsDesignMode )
				Application.AddMessageFilter( this );
		}

		private void UnhookContainer( )
		{
			// Mirrors HookContainer, removing each handler it added and the message filter.
			if ( this.dockWithinContainer == null )
				return;

			this.dockWithinContainer.HandleCreated -= this.OnContainerHandleCreated;
			this.dockWithinContainer.ControlAdded -= this.OnContainerControlsChanged;
			this.dockWithinContainer.ControlRemoved -= this.OnContainerControlsChanged;

			Form form = this.dockWithinContainer as Form;

			if ( form != null )
			{
				form.Activated -= this.OnFormActivated;
				form.Deactivate -= this.OnFormDeactivate;
				form.Resize -= this.OnFormResize;
				form.MdiChildActivate -= this.OnMdiChildActivate;
			}

			Application.RemoveMessageFilter( this );
		}

		private void OnContainerHandleCreated( object sender, EventArgs e )
		{
			// A new handle means a new window, so the caption system menu is rebuilt and
			// everything is laid out and repainted.
			this.isCaptionSystemMenuDirty = true;
			this.DirtyAllElements( );
		}

		private void OnContainerControlsChanged( object sender, ControlEventArgs e )
		{
			// Adding or removing a dock area drops the cached array so GetDockAreas scans again;
			// other controls leave the cache alone.
			if ( e.Control is UltraToolbarsDockArea )
				this.cachedDockAreas = null;
		}

		private void OnFormActivated( object sender, EventArgs e )
		{
			// a child made active by its title bar raises its own Activated and not its parent's MdiChildActivate (Mono)
			UltraToolbarsManager parentManager = this.MdiParentManagerInternal;

			// Forwarded only when the activated form is not already the one merged into the
			// parent, so reactivating the merged child does not merge it again.
			if ( parentManager != null && parentManager.mdiMergeChildForm != sender )
				parentManager.OnMdiChildActivate( sender, e );

			this.DirtyAllElements( );
		}

		private void OnFormDeactivate( object sender, EventArgs e )
		{
			// leaving the form ends the keyboard mode (a drop down taking the activation does not)
			if ( !this.PopupManager.IsAnyPopupOpen )
				this.ClearCapture( );

			this.HideToolTip( );
		}

		private void OnFormResize( object sender, EventArgs e )
		{
			// Any resize closes all open popups; a window state that differs from the cached one
			// also marks the caption system menu dirty.
			if ( this.FormWindowState != this.captionSystemMenuCachedWindowState )
				this.isCaptionSystemMenuDirty = true;

			this.PopupManager.CloseAllPopups( );
		}

		private void OnMdiChildActivate( object sender, EventArgs e )
		{
			// Keeps the newly active child's manager only if both managers are mergeable, and
			// links it back to this parent. The previous merge is then undone before the new one
			// is merged, so at most one child is merged at a time. With no active child or no
			// mergeable manager, only the unmerge runs.
			Form child = this.ActiveMdiChildForm;
			UltraToolbarsManager childManager = child != null ? UltraToolbarsManager.FromForm( child ) : null;

			if ( childManager != null && childManager.MdiMergeable && this.MdiMergeable )
				childManager.mdiParentManager = this;
			else
				childManager = null;

			this.UnmergeMdiChild( );
			this.mergedChildManager = childManager;

			if ( childManager != null )
				this.MergeMdiChild( childManager, child );

			this.isCaptionSystemMenuDirty = true;
			this.ResetCachedResolvedStyle( );
			this.DirtyAllElements( );
		}

		#endregion DockWithinContainer

		#region Dock areas

		/// <summary>
		/// Indexed Top, Left, Right, Bottom as GetDockAreaIndex maps them; null means the next
		/// GetDockAreas call scans the container again.
		/// </summary>
		private UltraToolbarsDockArea[] cachedDockAreas;

		internal void CreateDockAreas( )
		{
			// Adds nothing when not attached, when the areas are not wanted or for a customizer
			// manager. It also adds nothing when the container already holds any dock area of this
			// manager, even if some positions are missing.
			this.cachedDockAreas = null;

			if ( this.dockWithinContainer == null || !this.ShouldCreateDockingAreas || this.IsCustomizerToolbarManager )
				return;

			foreach ( Control control in this.dockWithinContainer.Controls )
			{
				UltraToolbarsDockArea existing = control as UltraToolbarsDockArea;

				if ( existing != null && existing.ToolbarsManager == this )
					return;
			}

			// a control with only a site name (Mono does not fall back to it as Windows Forms does) is named by its site
			string containerName = string.IsNullOrEmpty( this.dockWithinContainer.Name ) && this.dockWithinContainer.Site != null ? this.dockWithinContainer.Site.Name : this.dockWithinContainer.Name;
			string prefix = "_" + ( containerName ?? string.Empty ) + "_Toolbars_Dock_Area_";
			// Parallel arrays: entry i of positions is paired with entry i of docks.
			DockedPosition[] positions = { DockedPosition.Left, DockedPosition.Right, DockedPosition.Bottom, DockedPosition.Top };
			DockStyle[] docks = { DockStyle.Left, DockStyle.Right, DockStyle.Bottom, DockStyle.Top };

			// A designer host is used only when the manager is sited in design mode; otherwise the
			// areas are plain new controls.
			System.ComponentModel.Design.IDesignerHost host = this.Site != null && this.Site.DesignMode ? this.Site.GetService( typeof( System.ComponentModel.Design.IDesignerHost ) ) as System.ComponentModel.Design.IDesignerHost : null;

			// Layout is suspended while the four areas are added and resumed with a forced layout
			// in finally, even if creating one throws.
			this.dockWithinContainer.SuspendLayout( );

			try
			{
				for ( int i = 0; i < positions.Length; i++ )
				{
					// at design time the areas are components of the host, so the form's code keeps them
					string name = prefix + positions[ i ].ToString( );
					UltraToolbarsDockArea dockArea = host != null ? (UltraToolbarsDockArea)host.CreateComponent( typeof( UltraToolbarsDockArea ), name ) : new UltraToolbarsDockArea( );
					dockArea.Name = name;
					dockArea.DockedPosition = positions[ i ];
					dockArea.Dock = docks[ i ];
					dockArea.ToolbarsManager = this;

					// the top area is added last so it is docked first and spans the width
					this.dockWithinContainer.Controls.Add( dockArea );
				}
			}
			finally
			{
				this.dockWithinContainer.ResumeLayout( true );
			}

			this.cachedDockAreas = null;
		}

		internal UltraToolbarsDockArea[] GetDockAreas( )
		{
			// Returns a four-slot array indexed by GetDockAreaIndex holding this manager's areas
			// in the container. A slot stays null when no area has that position, and for a
			// repeated position the first one found wins. The array is cached only if a slot is
			// filled, so a container without areas is scanned on every call.
			if ( this.cachedDockAreas != null )
				return this.cachedDockAreas;

			UltraToolbarsDockArea[] areas = new UltraToolbarsDockArea[ 4 ];

			if ( this.dockWithinContainer != null )
			{
				foreach ( Control control in this.dockWithinContainer.Controls )
				{
					UltraToolbarsDockArea dockArea = control as UltraToolbarsDockArea;

					if ( dockArea == null || dockArea.ToolbarsManager != this )
						continue;

					int index = UltraToolbarsManager.GetDockAreaIndex( dockArea.DockedPosition );

					if ( index >= 0 && areas[ index ] == null )
						areas[ index ] = dockArea;
				}
			}

			if ( areas[ 0 ] != null || areas[ 1 ] != null || areas[ 2 ] != null || areas[ 3 ] != null )
				this.cachedDockAreas = areas;

			return areas;
		}

		private static int GetDockAreaIndex( DockedPosition position )
		{
			switch ( position )
			{
				case DockedPosition.Top: return 0;
				case DockedPosition.Left: return 1;
				case DockedPosition.Right: return 2;
				case DockedPosition.Bottom: return 3;
				default: return -1;
			}
		}

		internal UltraToolbarsDockArea GetValidDockArea( DockedPosition position )
		{
			// Returns null for a position with no slot or no area.
			int index = UltraToolbarsManager.GetDockAreaIndex( position );

			return index < 0 ? null : this.GetDockAreas( )[ index ];
		}

		internal bool ShouldIncludeResizeArea( DockedPosition position )
		{
			// True only for the bottom area of a rounded form that is in the normal window state
			// and has a sizable border style.
			Form form = this.dockWithinContainer as Form;

			return position == DockedPosition.Bottom && form != null && this.IsFormRounded &&
				form.WindowState == FormWindowState.Normal &&
				( form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow );
		}

		internal void DirtyAllElements( )
		{
			// The version increments before the early return, so a change is recorded even while
			// updates are suspended or after disposal; EndUpdate later calls this again to
			// repaint.
			this.toolLayoutVersion++;

			if ( this.updateCount > 0 || this.isDisposed )
				return;

			foreach ( UltraToolbarsDockArea dockArea in this.GetDockAreas( ) )
			{
				if ( dockArea == null )
					continue;

				// Laying out first and then invalidating with children repaints each area and its
				// contents with the new layout.
				dockArea.PerformLayout( );
				dockArea.Invalidate( true );
			}

			// an open menu measures its items again (a tool in it renamed while customizing)
			foreach ( PopupControlBase popup in this.popupControls.ToArray( ) )
			{
				// Only popups whose agent's tool is a popup menu refresh their contents; every
				// open popup is invalidated.
				if ( null != popup.MenuAgent && popup.MenuAgent.PopupTool is PopupMenuTool )
					popup.MenuAgent.PopupTool.RefreshDropDownContents( );

				popup.Invalidate( true );
			}

			// the mini toolbar's window (open in its designer) lays out its tools again too
			if ( this.miniToolbar != null && this.miniToolbar.Window != null )
			{
				this.miniToolbar.Window.DockArea.PerformLayout( );
				this.miniToolbar.Window.DockArea.Invalidate( true );
			}

			this.VerifyFloatingToolbars( );
		}

		public void BeginUpdate( )
		{
			// Calls nest, and each must be matched by an EndUpdate before repainting resumes.
			this.updateCount++;
		}

		public void EndUpdate( )
		{
			// An extra EndUpdate cannot push the count below zero; at zero it always repaints,
			// even if BeginUpdate was never called.
			if ( this.updateCount > 0 )
				this.updateCount--;

			if ( this.updateCount == 0 )
				this.DirtyAllElements( );
		}

		#endregion Dock areas

		#region ISupportInitialize

		public void BeginInit( )
		{
			// While this flag is set, setting DockWithinContainer does not create dock areas.
			this.initializing = true;
		}

		public void EndInit( )
		{
			// The style is reset and the dock areas created before the repaint, so the first
			// layout sees them.
			this.initializing = false;
			this.ResetCachedResolvedStyle( );
			this.CreateDockAreas( );
			this.DirtyAllElements( );
		}

		#endregion ISupportInitialize

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			// The flag makes a second Dispose skip this block. It is set first so that
			// DirtyAllElements returns early during teardown.
			if ( disposing && !this.isDisposed )
			{
				this.isDisposed = true;

				// Popups and the tooltip close before the container is unhooked and the cached
				// glyphs are disposed.
				if ( this.popupManager != null )
					this.popupManager.CloseAllPopups( );

				this.HideToolTip( );

				if ( this.toolTip != null )
				{
					this.toolTip.Dispose( );
					this.toolTip = null;
				}

				this.UnhookContainer( );
				this.ClearBitmapCache( true );

				if ( this.menuExpandButton2003 != null )
				{
					this.menuExpandButton2003.Dispose( );
					this.menuExpandButton2003 = null;
				}
			}

			base.Dispose( disposing );
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		#endregion Dispose

		#region Change notifications

		public event SubObjectPropChangeEventHandler PropertyChanged;

		internal void NotifyPropChange( PropertyIds propId )
		{
			this.NotifyPropChange( propId, null );
		}

		internal void NotifyPropChange( PropertyIds propId, PropChangeInfo trigger )
		{
			// Wraps the change with this manager as its source and, when there is one, the sub
			// object's change as its trigger.
			this.OnPropertyChanged( new PropChangeInfo( this, propId, trigger ) );
		}

		protected virtual void OnPropertyChanged( PropChangeInfo propChange )
		{
			// Every property change resets the resolved style, repaints and tells the designer
			// before PropertyChanged is raised.
			this.ResetCachedResolvedStyle( );
			this.DirtyAllElements( );
			this.NotifyDesignerOfChange( );

			if ( this.PropertyChanged != null )
				this.PropertyChanged( propChange );
		}

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		internal SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created once and reused for every sub object that Hook subscribes.
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		private void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Re-raises a sub object's change as the manager's own, keeping its property id and
			// nesting the original change as the trigger.
			this.OnPropertyChanged( new PropChangeInfo( this, propChange.PropId, propChange ) );
		}

		internal void ResetCachedResolvedStyle( )
		{
			// Marks the resolved style for recomputation and, when app styling has already created
			// its role, clears the role's cached values; it does not repaint.
			this.cachedResolvedStyleDirty = true;

			if ( this.componentRole != null )
				this.componentRole.ClearCachedPropertyValues( );
		}

		#endregion Change notifications

		#region Sub objects

		// creates a sub object on first use and listens to its changes
		private T Hook<T>( ref T field, Func<T> create ) where T : SubObjectBase
		{
			// The handler is attached once, when the object is created; a field that is already
			// set is returned as it is.
			if ( field == null )
			{
				field = create( );
				field.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			return field;
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_Appearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase Appearance
		{
			get { return this.GetHolder( ref this.appearanceHolder ).Appearance; }
			set
			{
				this.GetHolder( ref this.appearanceHolder ).Appearance = value;
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		[Browsable( false )]
		public bool HasAppearance
		{
			// False when no holder exists yet, so reading this does not create one.
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_Appearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearancesCollection Appearances
		{
			get
			{
				return this.Hook( ref this.appearances, ( ) => new AppearancesCollection( this ) );
			}
		}

		[Browsable( false )]
		public bool HasAppearances
		{
			// Checks the field rather than the property, so asking does not create the collection.
			get { return this.appearances != null && this.appearances.Count > 0; }
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_MenuSettings" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MenuSettings MenuSettings
		{
			get
			{
				return this.Hook( ref this.menuSettings, ( ) => new MenuSettings( this ) );
			}
		}

		protected bool ShouldSerializeMenuSettings( )
		{
			// Serialized only when the settings object has been created and reports something to
			// save.
			return this.menuSettings != null && this.menuSettings.ShouldSerialize( );
		}

		public void ResetMenuSettings( )
		{
			if ( this.menuSettings != null )
				this.menuSettings.Reset( );
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_Ribbon" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Ribbon Ribbon
		{
			get
			{
				return this.Hook( ref this.ribbon, ( ) => new Ribbon( this ) );
			}
		}

		internal bool HasRibbon
		{
			get { return this.ribbon != null; }
		}

		protected bool ShouldSerializeRibbon( )
		{
			return this.ribbon != null && this.ribbon.ShouldSerialize( );
		}

		public void ResetRibbon( )
		{
			// Resetting leaves an uncreated ribbon uncreated.
			if ( this.ribbon != null )
				this.ribbon.Reset( );
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_NavigationToolbar" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NavigationToolbar NavigationToolbar
		{
			get
			{
				return this.Hook( ref this.navigationToolbar, ( ) => new NavigationToolbar( this ) );
			}
		}

		internal bool HasNavigationToolbar
		{
			get { return this.navigationToolbar != null; }
		}

		protected bool ShouldSerializeNavigationToolbar( )
		{
			return this.navigationToolbar != null && this.navigationToolbar.ShouldSerialize( );
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_MiniToolbar" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MiniToolbar MiniToolbar
		{
			get
			{
				return this.Hook( ref this.miniToolbar, ( ) => new MiniToolbar( this ) );
			}
		}

		protected bool ShouldSerializeMiniToolbar( )
		{
			return this.miniToolbar != null && this.miniToolbar.ShouldSerialize( );
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_OptionSets" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public OptionSetsCollection OptionSets
		{
			get
			{
				return this.Hook( ref this.optionSets, ( ) => new OptionSetsCollection( this ) );
			}
		}

		protected bool ShouldSerializeOptionSets( )
		{
			return this.optionSets != null && this.optionSets.Count > 0;
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public MergedToolsCollection MergedTools
		{
			get
			{
				// Created on demand without Hook, so changes to merged tools are not relayed as
				// property changes.
				if ( this.mergedTools == null )
					this.mergedTools = new MergedToolsCollection( this );

				return this.mergedTools;
			}
		}

		internal PopupManager PopupManager
		{
			get
			{
				if ( this.popupManager == null )
					this.popupManager = new PopupManager( this );

				return this.popupManager;
			}
		}

		internal DropdownCloseupManager DropdownCloseupManager
		{
			get
			{
				if ( this.dropdownCloseupManager == null )
					this.dropdownCloseupManager = new DropdownCloseupManager( this );

				return this.dropdownCloseupManager;
			}
		}

		internal PopupMenuMetrics Metrics
		{
			get
			{
				if ( this.metrics == null )
					this.metrics = new PopupMenuMetrics( this );

				return this.metrics;
			}
		}

		internal PopupMenuMetrics BackStageMetrics
		{
			get
			{
				// The menu metrics and both back stage metrics are separate instances of the same
				// type, each created on first use.
				if ( this.backStageMetrics == null )
					this.backStageMetrics = new PopupMenuMetrics( this );

				return this.backStageMetrics;
			}
		}

		internal PopupMenuMetrics BackStageNavigationMenuMetrics
		{
			get
			{
				if ( this.backStageNavigationMenuMetrics == null )
					this.backStageNavigationMenuMetrics = new PopupMenuMetrics( this );

				return this.backStageNavigationMenuMetrics;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraToolbarsManagerEventManager EventManager
		{
			get
			{
				if ( this.eventManager == null )
					this.eventManager = new UltraToolbarsManagerEventManager( this );

				return this.eventManager;
			}
		}

		internal List<PopupControlBase> PopupControls
		{
			get { return this.popupControls; }
		}

		private UltraToolbarsManager mergedChildManager;

		// true while the active MDI child's manager is merged into this one
		internal bool IsMergedInto
		{
			// A disposed child manager counts as not merged even while the field still holds it.
			get { return this.mergedChildManager != null && !this.mergedChildManager.IsDisposed; }
		}

		// what a merge added to or hid in this manager, so that the next activation undoes it
		internal List<ToolBase> mdiMergeAddedTools = new List<ToolBase>( );
		private List<ToolBase> mdiMergeHiddenTools = new List<ToolBase>( );
		private List<UltraToolbar> mdiMergeToolbars = new List<UltraToolbar>( );
		private Form mdiMergeChildForm;
		private FormWindowState mdiMergeChildWindowState;

		// Merges the active MDI child's tools and toolbars into this (the parent's) manager: a child toolbar gives
		// its tools to the parent's toolbar of its key, or shows as an MDI-merge toolbar; a maximized child puts its
		// system menu and caption buttons on the MdiParentMainMenuBar.
		private void MergeMdiChild( UltraToolbarsManager childManager, Form child )
		{
			foreach ( ToolBase root in childManager.Tools )
			{
				// Each of the child's root tools is cloned into MergedTools with a link back to
				// the original.
				ToolBase merged = root.Clone( true );
				merged.mdiUnderlyingTool = root;
				this.MergedTools.Add( merged );
			}

			foreach ( UltraToolbar childToolbar in childManager.Toolbars )
			{
				// A child toolbar merges into the parent toolbar with the same key. Without one, a
				// new toolbar copying the key, position, text and main-menu flag is added and
				// remembered for removal.
				int index = this.Toolbars.IndexOf( childToolbar.Key );
				UltraToolbar toolbar = index >= 0 ? this.Toolbars[ index ] : null;

				if ( toolbar == null )
				{
					toolbar = new UltraToolbar( childToolbar.Key ) { DockedPosition = childToolbar.DockedPosition, Text = childToolbar.Text, IsMainMenuBar = childToolbar.IsMainMenuBar };
					toolbar.mdiUnderlyingToolbar = childToolbar;
					this.Toolbars.Add( toolbar );
					this.mdiMergeToolbars.Add( toolbar );
				}

				this.MergeMdiTools( childToolbar.Tools, toolbar.Tools, true );
			}

			this.mdiMergeChildForm = child;
			// The window state at merge time is kept so OnMergedMdiChildResize can tell a maximize
			// or restore from a plain resize.
			this.mdiMergeChildWindowState = child.WindowState;
			child.Resize += this.OnMergedMdiChildResize;
			child.FormClosed += this.OnMergedMdiChildClosed;

			MdiParentMainMenuBar menuBar = this.MdiParentMainMenuBar;

			// Only a maximized child puts its system menu at the front of the menu bar and its
			// minimize, restore and close tools at the end, in that order.
			if ( menuBar != null && child.WindowState == FormWindowState.Maximized )
			{
				SystemMenuTool systemMenu = new SystemMenuTool( menuBar, IntPtr.Zero, SystemMenuSource.ActiveMdiChild );
				systemMenu.PopuplateMenu( true );

				if ( child.Icon != null )
					systemMenu.SharedProps.AppearancesSmall.Appearance.Image = child.Icon.ToBitmap( );

				this.AddMdiMergeTool( menuBar.Tools, systemMenu, 0, null );

				foreach ( string key in new string[] { "SystemMenu_Minimize", "SystemMenu_Restore", "SystemMenu_Close" } )
				{
					systemMenu.Tools[ key ].SharedProps.AppearancesSmall.Appearance.Image = CreateCaptionButtonImage( key );
					// Each insert uses the current count, so the three buttons are appended after
					// the existing tools in list order.
					this.AddMdiMergeTool( menuBar.Tools, systemMenu.Tools[ key ], menuBar.Tools.Count, null );
				}
			}
		}

		// A plain glyph of a caption button: a bar (minimize), two windows (restore) or a cross (close)
		private static Image CreateCaptionButtonImage( string key )
		{
			// Draws with a 2-pixel pen on a new transparent 16×16 bitmap. For restore, the back
			// window is outlined first, then the area under the front window is blanked and the
			// front window outlined.
			Bitmap image = new Bitmap( 16, 16 );

			using ( Graphics g = Graphics.FromImage( image ) )
			using ( Pen pen = new Pen( SystemColors.ControlText, 2 ) )
			{
				if ( key == "SystemMenu_Minimize" )
					g.DrawLine( pen, 3, 12, 12, 12 );
				else if ( key == "SystemMenu_Restore" )
				{
					g.DrawRectangle( pen, 5, 2, 8, 7 );
					g.FillRectangle( SystemBrushes.Control, 2, 6, 9, 8 );
					g.DrawRectangle( pen, 2, 6, 8, 7 );
				}
				else
				{
					g.DrawLine( pen, 3, 3, 12, 12 );
					g.DrawLine( pen, 12, 3, 3, 12 );
				}
			}

			return image;
		}

		// Merges the child's tools into the parent's collection by each tool's MergeType (see MenuMergeType and
		// MdiMergeState.ExistingParentReplacedByMdiChildMenu): Default is Add on a toolbar, and Replace in a menu
		// where the parent has a tool of the key.
		private void MergeMdiTools( ToolsCollectionBase childTools, ToolsCollectionBase tools, bool topLevel )
		{
			// Walks a snapshot of the child's tools, so the collections can change while tools are
			// merged.
			foreach ( ToolBase childTool in childTools.ToArray( ) )
			{
				int index = tools.IndexOf( childTool.Key );
				ToolBase existing = index >= 0 ? tools[ index ] : null;
				MenuMergeType mergeType = childTool.SharedProps.MergeType;
				// Replaced parent tools get ReplacedByMdiMerge; a Default type also adds
				// ExistingParentReplacedByMdiChildMenu, which marks the replace as implied rather
				// than asked for.
				MdiMergeState replacedState = MdiMergeState.ReplacedByMdiMerge;

				if ( mergeType == MenuMergeType.Default )
				{
					// Example: a Default-type child tool inside a popup menu (topLevel false)
					// whose key the parent menu has is treated as Replace, so the parent's tool is
					// hidden and the child's is inserted just after it.
					mergeType = topLevel ? MenuMergeType.Add : MenuMergeType.Replace;
					replacedState |= MdiMergeState.ExistingParentReplacedByMdiChildMenu;
				}

				if ( existing == null )
				{
					// No parent tool has the key, so the child's tool is appended unless it asks
					// to be removed; then there is nothing to hide.
					if ( mergeType != MenuMergeType.Remove )
						this.AddMdiMergeTool( tools, childTool, tools.Count, childTool );

					continue;
				}

				// Remove hides the parent's tool without adding the child's; every hidden tool is
				// recorded so UnmergeMdiChild can reset its state.
				switch ( mergeType )
				{
					case MenuMergeType.Remove:
						existing.mdiMergeState = MdiMergeState.HiddenByMdiMerge;
						this.mdiMergeHiddenTools.Add( existing );
						break;

					case MenuMergeType.Replace:
						existing.mdiMergeState = replacedState;
						this.mdiMergeHiddenTools.Add( existing );
						this.AddMdiMergeTool( tools, childTool, index + 1, childTool );
						break;

					case MenuMergeType.MergeItems:
						// Only two popup menus merge item by item, recursing with topLevel false;
						// any other pair falls back to appending.
						if ( existing is PopupMenuTool && childTool is PopupMenuTool )
							this.MergeMdiTools( ( (PopupMenuTool)childTool ).Tools, ( (PopupMenuTool)existing ).Tools, false );
						else
							this.AddMdiMergeTool( tools, childTool, tools.Count, childTool );
						break;

					// Add, and any other type, appends the child's tool after the parent's tools.
					default:
						this.AddMdiMergeTool( tools, childTool, tools.Count, childTool );
						break;
				}
			}
		}

		private void AddMdiMergeTool( ToolsCollectionBase tools, ToolBase tool, int index, ToolBase underlyingTool )
		{
			// Reads the entry back from the collection instead of keeping tool, marks it with
			// underlyingTool (null for the system menu tools) and records it for UnmergeMdiChild.
			tools.Insert( index, tool );
			ToolBase added = tools[ Math.Min( index, tools.Count - 1 ) ];
			added.mdiUnderlyingTool = underlyingTool;
			this.mdiMergeAddedTools.Add( added );
		}

		// Takes back what MergeMdiChild added and shows what it hid.
		private void UnmergeMdiChild( )
		{
			foreach ( ToolBase tool in this.mdiMergeAddedTools )
			{
				// Tools that are no longer in a collection are skipped.
				if ( tool.ParentCollection != null )
					tool.ParentCollection.Remove( tool );
			}

			foreach ( ToolBase tool in this.mdiMergeHiddenTools )
				tool.mdiMergeState = MdiMergeState.None;

			foreach ( UltraToolbar toolbar in this.mdiMergeToolbars )
				this.Toolbars.Remove( toolbar );

			// All bookkeeping lists are emptied, so calling this again only detaches the handlers
			// and resets the form field.
			this.MergedTools.Clear( );
			this.mdiMergeAddedTools.Clear( );
			this.mdiMergeHiddenTools.Clear( );
			this.mdiMergeToolbars.Clear( );

			if ( this.mdiMergeChildForm != null )
			{
				this.mdiMergeChildForm.Resize -= this.OnMergedMdiChildResize;
				this.mdiMergeChildForm.FormClosed -= this.OnMergedMdiChildClosed;
			}

			this.mdiMergeChildForm = null;
		}

		// Maximizing or restoring the merged child puts its caption buttons on the menu bar or takes them off.
		private void OnMergedMdiChildResize( object sender, EventArgs e )
		{
			// Only a change of window state runs the activation logic again; moves or size changes
			// in the same state do nothing.
			if ( this.mdiMergeChildForm != null && this.mdiMergeChildForm.WindowState != this.mdiMergeChildWindowState )
				this.OnMdiChildActivate( sender, e );
		}

		// Closing the merged child takes its tools away and merges the child that is active after it (no
		// MdiChildActivate is raised for it when the active child closes).
		private void OnMergedMdiChildClosed( object sender, FormClosedEventArgs e )
		{
			this.OnMdiChildActivate( sender, e );
		}

		internal UltraToolbarsManager MdiParentManagerInternal
		{
			// The link set by a merge takes precedence over the manager of the container's MDI
			// parent form.
			get { return this.mdiParentManager ?? this.ContainersMdiParentFormManager; }
			set
			{
				this.mdiParentManager = value;
				this.ResetCachedResolvedStyle( );
			}
		}

		internal MdiParentMainMenuBar MdiParentMainMenuBar
		{
			// Returns the first toolbar of that type, or null; with null, a maximized child's
			// system menu and caption buttons are not merged.
			get
			{
				foreach ( UltraToolbar toolbar in this.Toolbars )
				{
					MdiParentMainMenuBar menuBar = toolbar as MdiParentMainMenuBar;

					if ( menuBar != null )
						return menuBar;
				}

				return null;
			}
		}

		#endregion Sub objects

		#region App styling

		internal ComponentRole ComponentRole
		{
			get
			{
				// Created on first use with the current library and style set names; the setters
				// below keep it in step afterwards.
				if ( this.componentRole == null )
				{
					this.componentRole = new ComponentRole( this );
					this.componentRole.StyleLibraryName = this.styleLibraryName;
					this.componentRole.StyleSetName = this.styleSetName;
				}

				return this.componentRole;
			}
		}

		[LocalizedCategory( "LC_AppStyling" )]
		[DefaultValue( null )]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				// This setter creates the role if it is missing and, unlike UseAppStyling,
				// repaints even when the value is unchanged.
				this.styleLibraryName = value;
				this.ComponentRole.StyleLibraryName = value;
				this.ResetCachedResolvedStyle( );
				this.DirtyAllElements( );
			}
		}

		[LocalizedCategory( "LC_AppStyling" )]
		[DefaultValue( null )]
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set
			{
				this.styleSetName = value;
				this.ComponentRole.StyleSetName = value;
				this.ResetCachedResolvedStyle( );
				this.DirtyAllElements( );
			}
		}

		[LocalizedCategory( "LC_AppStyling" )]
		[DefaultValue( true )]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set
			{
				if ( value != this.useAppStyling )
				{
					this.useAppStyling = value;
					this.ResetCachedResolvedStyle( );
					this.DirtyAllElements( );
				}
			}
		}

		internal bool ComponentRoleEnabled
		{
			get { return this.useAppStyling; }
		}

		internal string ComponentRoleStyleSetNameResolved
		{
			get { return this.styleSetName; }
		}

		internal object GetComponentRoleProperty( string propertyName )
		{
			// With app styling off, every style property reads as null.
			return this.useAppStyling ? this.ComponentRole.GetStyleProperty( propertyName ) : null;
		}

		internal ResolutionOrderInfo GetResolutionOrder( )
		{
			return StyleUtils.GetResolutionOrder( this );
		}

		#endregion App styling
	}
}
