using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraTaskPaneToolbar

	// A toolbar that works as a task pane
	public partial class UltraTaskPaneToolbar : UltraToolbar
	{
		private TaskPaneTool selectedTaskPaneTool;
		private PopupMenuTool navigationMenuTool;

		// Creates a task pane toolbar with the key
		public UltraTaskPaneToolbar( string key ) : base( key )
		{
		}

		// The task pane tool whose page is shown
		[Browsable( false )]
		public TaskPaneTool SelectedTaskPaneTool
		{
			get { return this.selectedTaskPaneTool; }
			set
			{
				if ( this.selectedTaskPaneTool == value )
					return;

				if ( value != null && value.OwningToolbarInternal != this )
					throw new ArgumentException( "The tool is not on this toolbar.", "value" );

				this.selectedTaskPaneTool = value;
				this.RefreshDockAreaContents();
			}
		}

		// The menu that lists the task pane tools in the navigation area
		internal PopupMenuTool NavigationMenuTool
		{
			get
			{
				if ( this.navigationMenuTool == null )
					this.navigationMenuTool = new PopupMenuTool( "TaskPaneNavigationMenu" );

				return this.navigationMenuTool;
			}
		}

		internal bool IsToolDisplayedInNavigationArea( ToolBase tool )
		{
			return tool != null && ( tool is TaskPaneTool || tool == this.navigationMenuTool );
		}
	}

	#endregion UltraTaskPaneToolbar

	#region MdiParentMainMenuBar

	// The main menu bar an MDI parent form shows for a maximized child form
	public partial class MdiParentMainMenuBar : UltraToolbar
	{
		// Creates the menu bar with the key
		public MdiParentMainMenuBar( string key ) : base( key )
		{
			this.IsMainMenuBar = true;
			this.ShowInToolbarList = false;
		}

		// Reads the menu bar from a saved layout
		protected MdiParentMainMenuBar( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}

		internal override bool ShowQuickCustomizeTool
		{
			get { return false; }
		}

		// The thickness of the menu bar
		internal int Height
		{
			get { return this.CalculateSize( false ).Height; }
		}

		// The length of a maximized MDI child's caption buttons, which end the menu bar
		internal int CaptionButtonsLength
		{
			get
			{
				int length = 0;

				foreach ( ToolBase tool in this.Tools )
				{
					if ( tool is SystemActionTool && tool.VisibleResolved )
						length += tool.CalculateLogicalSizeOfToolInstance( ).Width + ToolbarUIElement.ToolPadding + ( tool.IsFirstInGroupResolved ? ToolbarUIElement.SeparatorLength : 0 );
				}

				return length;
			}
		}
	}

	#endregion MdiParentMainMenuBar

	#region NavigationToolbar

	public partial class NavigationToolbar : UltraToolbarBase
	{
		private MenuSettings menuSettings;

		// Creates the navigation toolbar of the manager
		public NavigationToolbar( UltraToolbarsManager manager ) : base( "NavigationToolbar" )
		{
			this.visible = false;
			this.InitializeManager( manager );
		}

		// Shown when visible and owned by a manager
		public override bool VisibleResolved
		{
			get { return this.visible && this.ToolbarsManager != null; }
		}

		// The settings of the navigation toolbar's menus (the recent history menu)
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MenuSettings MenuSettings
		{
			get
			{
				if ( this.menuSettings == null )
				{
					this.menuSettings = new MenuSettings( this );
					this.menuSettings.SubObjectPropChanged += this.OnMenuSettingsChanged;
				}

				return this.menuSettings;
			}
		}

		// The height of the toolbar
		internal int Height
		{
			get { return this.CalculateSize( false ).Height; }
		}

		// Resolves an item of the recent history menu
		internal void ResolveRecentHistoryMenuItemAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, PopupItemInfo popupInfo )
		{
			if ( ( popupInfo & PopupItemInfo.Selected ) != 0 && ( requestedProps & AppearancePropFlags.FontDataBold ) != 0 )
			{
				appearance.FontData.Bold = DefaultableBoolean.True;
				requestedProps &= ~AppearancePropFlags.FontDataBold;
			}

			if ( this.menuSettings != null && this.menuSettings.HasAppearance )
				this.menuSettings.Appearance.MergeData( ref appearance, ref requestedProps );
		}

		private void OnMenuSettingsChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.MenuSettings, propChange );
		}

		// True when the toolbar holds values to persist
		public override bool ShouldSerialize( )
		{
			return this.visible || this.HasTools || ( this.menuSettings != null && this.menuSettings.ShouldSerialize() );
		}

		// Hides the toolbar and clears its tools and settings
		public override void Reset( )
		{
			this.Visible = false;

			if ( this.HasTools )
				this.Tools.Clear();

			if ( this.menuSettings != null )
				this.menuSettings.Reset();
		}
	}

	#endregion NavigationToolbar

	#region QuickAccessToolbar

	// The ribbon's quick access toolbar, above or below the ribbon
	public partial class QuickAccessToolbar : UltraToolbarBase, IQuickAccessToolbarDesignerInfo
	{
		private Ribbon ribbon;
		private QuickAccessToolbarLocation location = QuickAccessToolbarLocation.AboveRibbon;
		private ToolsCollection contextMenuTools;
		private int availableWidth = -1;
		private QatCustomizeMenuTool customizeMenuTool;

		// Creates the quick access toolbar of the ribbon
		public QuickAccessToolbar( Ribbon ribbon ) : base( "QuickAccessToolbar" )
		{
			this.ribbon = ribbon;
			this.InitializeManager( ribbon != null ? ribbon.ToolbarsManager : null );
		}

		// The ribbon the toolbar belongs to
		[Browsable( false )]
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		// The manager of the ribbon
		public override UltraToolbarsManager ToolbarsManager
		{
			get { return this.ribbon != null ? this.ribbon.ToolbarsManager : base.ToolbarsManager; }
		}

		// Shown while visible and the ribbon is shown
		public override bool VisibleResolved
		{
			get { return this.visible && this.ribbon != null && this.ribbon.VisibleResolved; }
		}

		// Above or below the ribbon
		[DefaultValue( QuickAccessToolbarLocation.AboveRibbon )]
		public QuickAccessToolbarLocation Location
		{
			get { return this.location; }
			set
			{
				if ( this.location == value )
					return;

				this.location = value;
				this.NotifyPropChange( PropertyIds.Location );
				this.RefreshDockAreaContents();

				if ( this.ToolbarsManager != null )
					this.ToolbarsManager.FireEvent( ToolbarEventIds.QuickAccessToolbarModified, new QuickAccessToolbarModifiedEventArgs( QuickAccessToolbarChangeType.LocationChanged ) );
			}
		}

		// The customize drop-down shown at the toolbar's end
		internal QatCustomizeMenuTool CustomizeMenuTool
		{
			get { return this.customizeMenuTool ?? ( this.customizeMenuTool = new QatCustomizeMenuTool( this ) ); }
		}

		// Adds the tool to the toolbar, or removes it when there, as the user asks, and tells the manager
		internal void AddOrRemoveToolByUser( string key )
		{
			bool remove = this.Tools.Exists( key );
			ToolBase tool = remove ? this.Tools[ key ] : this.Tools.AddTool( key );

			if ( remove )
				this.Tools.Remove( tool );

			// the toolbar's width is kept by the ribbon: measure it again
			this.ribbon.Metrics.Dirty( RibbonMetricsFlags.QatSizeChanged );
			this.RefreshDockAreaContents();
			this.ToolbarsManager.FireEvent( ToolbarEventIds.QuickAccessToolbarModified,
				new QuickAccessToolbarModifiedEventArgs( remove ? QuickAccessToolbarChangeType.ToolRemoved : QuickAccessToolbarChangeType.ToolAdded, tool ) );
		}

		// The tools offered in the toolbar's customize menu
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor( typeof( Design.QatContextMenuToolsEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public ToolsCollection ContextMenuTools
		{
			get
			{
				if ( this.contextMenuTools == null )
					this.contextMenuTools = new ToolsCollection( this );

				return this.contextMenuTools;
			}
		}

		// The keys of the context menu tools
		internal string[] ContextMenuToolKeys
		{
			get
			{
				List<string> keys = new List<string>();

				if ( this.contextMenuTools != null )
				{
					foreach ( ToolBase tool in this.contextMenuTools )
						keys.Add( tool.Key );
				}

				return keys.ToArray();
			}
			set
			{
				this.ContextMenuTools.Clear();

				if ( value == null )
					return;

				foreach ( string key in value )
					this.ContextMenuTools.AddTool( key );
			}
		}

		internal override bool ShowQuickCustomizeTool
		{
			get { return true; }
		}

		// The width the toolbar takes: its tools keep within the width available to them (AdjustToolWidths)
		internal int Width
		{
			get
			{
				int width = this.CalculateSize( false ).Width;
				return this.availableWidth >= 0 ? Math.Min( width, this.availableWidth + this.MinimumWidth ) : width;
			}
		}

		// The width without tools
		internal int MinimumWidth
		{
			get { return 2 * ToolbarUIElement.BorderThickness + ToolbarUIElement.QuickCustomizeLength; }
		}

		// The height of the toolbar (with or without its tools)
		internal int CalcHeight( bool includeTools )
		{
			if ( !includeTools )
				return ToolbarUIElement.MinimumThickness;

			return this.CalculateSize( false ).Height;
		}

		// Limits the toolbar to the width
		internal void AdjustToolWidths( int available )
		{
			if ( this.availableWidth == available )
				return;

			this.availableWidth = available;
			this.InvalidateUIElement( false );
		}

		// Makes the ribbon's dock area position its elements now
		internal void VerifyChildElementsOfUltraToolbarsDockArea( )
		{
			UltraToolbarsDockArea area = this.ribbon != null ? this.ribbon.RibbonContainer : null;

			if ( area != null && area.MainUIElement != null )
				area.MainUIElement.VerifyChildElements( true );
		}

		IToolsCollectionDesignerInfo IQuickAccessToolbarDesignerInfo.ContextMenuTools
		{
			get { return this.ContextMenuTools; }
		}

		string[] IQuickAccessToolbarDesignerInfo.ContextMenuToolKeys
		{
			get { return this.ContextMenuToolKeys; }
			set { this.ContextMenuToolKeys = value; }
		}

		void IQuickAccessToolbarDesignerInfo.VerifyChildElementsOfUltraToolbarsDockArea( )
		{
			this.VerifyChildElementsOfUltraToolbarsDockArea();
		}
	}

	#endregion QuickAccessToolbar

	#region MiniToolbar

	// The manager's mini toolbar
	public partial class MiniToolbar : UltraToolbarBase
	{
		private int offsetFromContextMenu = 6;
		private MiniToolbarAutoShow autoShow = MiniToolbarAutoShow.Never;
		private MiniToolbarWindow window;

		// Creates the mini toolbar of the manager
		public MiniToolbar( UltraToolbarsManager manager ) : base( "MiniToolbar" )
		{
			this.InitializeManager( manager );
		}

		// When the mini toolbar shows by itself
		[DefaultValue( MiniToolbarAutoShow.Never )]
		public MiniToolbarAutoShow AutoShow
		{
			get { return this.autoShow; }
			set { this.autoShow = value; }
		}

		// The gap between the mini toolbar and the context menu it goes with
		[DefaultValue( 6 )]
		public int OffsetFromContextMenu
		{
			get { return this.offsetFromContextMenu; }
			set { this.offsetFromContextMenu = value; }
		}

		// The window shown now
		internal MiniToolbarWindow Window
		{
			get { return this.window != null && !this.window.IsDisposed ? this.window : null; }
		}

		// Creates (without showing) the window of the mini toolbar at the location
		internal MiniToolbarWindow CreateMiniToolbarWindow( Point location, bool show, bool forContextMenu, PopupToolBase popupTool, Control sourceControl )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			// the mini toolbar's designer shows it even empty, ready to receive tools
			if ( manager == null || ( !( sourceControl is Design.MiniToolbarDesigner ) && ( !this.visible || !this.HasTools || !this.Tools.ContainsVisibleTools( false ) ) ) )
				return null;

			BeforeMiniToolbarShownEventArgs args = new BeforeMiniToolbarShownEventArgs( this, location );
			manager.FireEvent( ToolbarEventIds.BeforeMiniToolbarShown, args );

			if ( args.Cancel )
				return null;

			if ( this.Window != null )
				this.window.Dispose();

			this.window = new MiniToolbarWindow( this, sourceControl );
			this.window.Location = location;

			if ( show )
				this.ShowMiniToolbarWindow( this.window, false );

			return this.window;
		}

		// Shows the window without taking the focus and raises AfterMiniToolbarShown
		internal void ShowMiniToolbarWindow( MiniToolbarWindow window, bool activate )
		{
			if ( window == null || window.IsDisposed )
				return;

			window.Show();

			if ( activate )
				window.Activate();

			if ( this.ToolbarsManager != null )
				this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterMiniToolbarShown, new AfterMiniToolbarShownEventArgs( this ) );
		}

		// Called by the window when it closes
		internal void OnWindowClosed( MiniToolbarWindow window )
		{
			if ( this.window == window )
				this.window = null;

			if ( this.ToolbarsManager != null )
				this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterMiniToolbarHidden, new AfterMiniToolbarHiddenEventArgs( this ) );
		}

		// Opens the design-time editor of the mini toolbar
		internal void ShowDesigner( )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null )
				manager.MiniToolbarDesigner.Show();
		}

		// True when the mini toolbar holds values to persist
		public override bool ShouldSerialize( )
		{
			return this.HasTools || !this.visible || this.autoShow != MiniToolbarAutoShow.Never || this.offsetFromContextMenu != 6;
		}

		// Clears the tools and restores the defaults
		public override void Reset( )
		{
			if ( this.HasTools )
				this.Tools.Clear();

			this.visible = true;
			this.autoShow = MiniToolbarAutoShow.Never;
			this.offsetFromContextMenu = 6;
		}
	}

	#endregion MiniToolbar

	#region MiniToolbarWindow

	// The borderless window that shows the mini toolbar
	public partial class MiniToolbarWindow : Form
	{
		private MiniToolbar miniToolbar;
		private UltraToolbarsDockArea dockArea;
		private Control associatedPopup;
		private Control sourceControl;
		private double zeroDistance;

		internal MiniToolbarWindow( MiniToolbar miniToolbar, Control sourceControl )
		{
			this.miniToolbar = miniToolbar;
			this.sourceControl = sourceControl;

			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;

			this.dockArea = new UltraToolbarsDockArea( miniToolbar.ToolbarsManager, DockedPosition.Floating );
			this.dockArea.FloatingToolbar = miniToolbar;
			this.dockArea.Dock = DockStyle.Fill;
			this.Controls.Add( this.dockArea );

			this.ClientSize = ToolbarUIElement.CalculateToolbarSize( miniToolbar, false, true );
		}

		// The mini toolbar shown
		internal MiniToolbar MiniToolbar
		{
			get { return this.miniToolbar; }
		}

		// The dock area that shows the toolbar
		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		// The popup the window goes with
		internal Control AssociatedPopup
		{
			get { return this.associatedPopup; }
			set
			{
				if ( this.associatedPopup == value )
					return;

				if ( this.associatedPopup != null )
					this.associatedPopup.VisibleChanged -= this.OnAssociatedPopupVisibleChanged;

				this.associatedPopup = value;

				if ( value != null )
					value.VisibleChanged += this.OnAssociatedPopupVisibleChanged;
			}
		}

		// The distance of the mouse from the window when its popup closed
		internal double ZeroDistance
		{
			get { return this.zeroDistance; }
			set { this.zeroDistance = value; }
		}

		// The window is shown without taking the focus
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		private void OnAssociatedPopupVisibleChanged( object sender, EventArgs e )
		{
			if ( this.associatedPopup != null && !this.associatedPopup.Visible && !this.Bounds.Contains( Control.MousePosition ) )
				this.Close();
		}

		// Tells the mini toolbar it is hidden
		protected override void OnClosed( EventArgs e )
		{
			this.AssociatedPopup = null;
			this.miniToolbar.OnWindowClosed( this );
			base.OnClosed( e );
		}
	}

	#endregion MiniToolbarWindow
}
