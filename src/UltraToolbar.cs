using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	// A toolbar of the UltraToolbarsManager
	[Serializable]
	[TypeConverter( typeof( UltraToolbar.UltraToolbarTypeConverter ) )]
	public partial class UltraToolbar : UltraToolbarBase, IUltraToolbarDesignerInfo, ISerializable
	{
		#region Private Vars

		private DockedPosition dockedPosition = DockedPosition.Top;
		private DockedPosition lastDockedPosition = DockedPosition.Floating;
		private int dockedRow = -1;
		private int dockedColumn = -1;
		private Point floatingLocation = Point.Empty;
		private Size floatingSize = Size.Empty;
		private bool isMainMenuBar;
		private bool showInToolbarList = true;
		private bool isStockToolbar;
		private bool showQuickCustomizeButton = true;
		private ToolbarType toolbarType = ToolbarType.Normal;
		private ToolbarsCollection parentCollection;
		private FloatingToolbarWindow floatingWindow;
		private DockedPosition initialDockedPosition = DockedPosition.Top;
		private int initialDockedRow = -1;
		private int initialDockedColumn = -1;
		private bool initialVisible = true;
		private ToolBase[] initialTools;

		#endregion Private Vars

		#region Constructors

		// Creates a toolbar with the key, docked at the top
		public UltraToolbar( string key ) : base( key )
		{
		}

		// Creates a toolbar with the key docked at the top in the row and column
		public UltraToolbar( string key, int dockedColumn, int dockedRow ) : base( key )
		{
			this.dockedColumn = dockedColumn;
			this.dockedRow = dockedRow;
		}

		// Reads the toolbar from a stream
		protected UltraToolbar( SerializationInfo info, StreamingContext context ) : base( info.GetString( "Key" ) )
		{
			ToolsCollection tools = null;
			ToolbarSettings settings = null;

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Text": this.Text = (string)Utils.DeserializeProperty( entry, typeof( string ), string.Empty ); break;
					case "DockedPosition": this.dockedPosition = (DockedPosition)Utils.DeserializeProperty( entry, typeof( DockedPosition ), DockedPosition.Top ); break;
					case "LastDockedPosition": this.lastDockedPosition = (DockedPosition)Utils.DeserializeProperty( entry, typeof( DockedPosition ), DockedPosition.Floating ); break;
					case "DockedRow": this.dockedRow = (int)Utils.DeserializeProperty( entry, typeof( int ), -1 ); break;
					case "DockedColumn": this.dockedColumn = (int)Utils.DeserializeProperty( entry, typeof( int ), -1 ); break;
					case "FloatingLocation": this.floatingLocation = (Point)Utils.DeserializeProperty( entry, typeof( Point ), Point.Empty ); break;
					case "FloatingSize": this.floatingSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), Size.Empty ); break;
					case "Visible": this.visible = (bool)Utils.DeserializeProperty( entry, typeof( bool ), true ); break;
					case "IsMainMenuBar": this.isMainMenuBar = (bool)Utils.DeserializeProperty( entry, typeof( bool ), false ); break;
					case "ShowInToolbarList": this.showInToolbarList = (bool)Utils.DeserializeProperty( entry, typeof( bool ), true ); break;
					case "ShowQuickCustomizeButton": this.showQuickCustomizeButton = (bool)Utils.DeserializeProperty( entry, typeof( bool ), true ); break;
					case "Tools": tools = entry.Value as ToolsCollection; break;
					case "Settings": settings = entry.Value as ToolbarSettings; break;
				}
			}

			this.InitializeFromStream( tools, settings );
		}

		// Writes the toolbar to a stream
		[SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter = true )]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Key", this.Key );
			info.AddValue( "Text", this.Text );
			info.AddValue( "DockedPosition", this.dockedPosition );
			info.AddValue( "LastDockedPosition", this.lastDockedPosition );
			info.AddValue( "DockedRow", this.dockedRow );
			info.AddValue( "DockedColumn", this.dockedColumn );
			info.AddValue( "FloatingLocation", this.floatingLocation );
			info.AddValue( "FloatingSize", this.floatingSize );
			info.AddValue( "Visible", this.visible );
			info.AddValue( "IsMainMenuBar", this.isMainMenuBar );
			info.AddValue( "ShowInToolbarList", this.showInToolbarList );
			info.AddValue( "ShowQuickCustomizeButton", this.showQuickCustomizeButton );

			if ( this.HasTools )
				info.AddValue( "Tools", this.Tools );

			if ( this.HasSettings && this.Settings.ShouldSerialize() )
				info.AddValue( "Settings", this.Settings );
		}

		#endregion Constructors

		#region Properties

		// The edge of the container the toolbar is docked to, or Floating
		[DefaultValue( DockedPosition.Top )]
		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				if ( this.dockedPosition == value )
					return;

				if ( !Enum.IsDefined( typeof( DockedPosition ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( DockedPosition ) );

				if ( this.dockedPosition != DockedPosition.Floating )
					this.lastDockedPosition = this.dockedPosition;

				this.dockedPosition = value;

				// a toolbar moved to another edge goes in a new row at the end
				if ( value != DockedPosition.Floating )
					this.dockedRow = -1;

				this.NotifyPropChange( PropertyIds.DockedPosition );
				this.RefreshDockAreaContents();
			}
		}

		// The row of the dock area the toolbar is docked in
		[DefaultValue( -1 )]
		public int DockedRow
		{
			get { return this.dockedRow; }
			set { this.SetProperty( ref this.dockedRow, value, PropertyIds.DockedRow ); }
		}

		// The column (order within its row) of the toolbar
		[DefaultValue( -1 )]
		public int DockedColumn
		{
			get { return this.dockedColumn; }
			set { this.SetProperty( ref this.dockedColumn, value, PropertyIds.DockedColumn ); }
		}

		// The screen location of the toolbar's window while it floats
		[DefaultValue( typeof( Point ), "0, 0" )]
		public Point FloatingLocation
		{
			get { return this.floatingLocation; }
			set
			{
				if ( this.floatingLocation == value )
					return;

				this.floatingLocation = value;
				this.NotifyPropChange( PropertyIds.FloatingLocation );

				if ( this.floatingWindow != null && !this.floatingWindow.IsDisposed )
					this.floatingWindow.Location = value;
			}
		}

		// The size of the toolbar's window while it floats
		[DefaultValue( typeof( Size ), "0, 0" )]
		public Size FloatingSize
		{
			get { return this.floatingSize; }
			set { this.SetProperty( ref this.floatingSize, value, PropertyIds.FloatingSize ); }
		}

		// Whether the toolbar is shown
		[DefaultValue( true )]
		public override bool Visible
		{
			get { return this.visible; }
			set { this.InternalSetVisible( value, false ); }
		}

		// Whether the toolbar is shown
		public override bool VisibleResolved
		{
			get { return this.visible && this.ToolbarsManager != null && !this.IsHiddenByMdiMerge; }
		}

		// Whether this toolbar is the form's main menu bar
		[DefaultValue( false )]
		public bool IsMainMenuBar
		{
			get { return this.isMainMenuBar; }
			set { this.SetProperty( ref this.isMainMenuBar, value, PropertyIds.IsMainMenuBar ); }
		}

		internal override bool IsMainMenuBarInternal
		{
			get { return this.isMainMenuBar; }
		}

		// Whether the toolbar is listed in the toolbar list (right-click on a dock area)
		[DefaultValue( true )]
		public bool ShowInToolbarList
		{
			get { return this.showInToolbarList; }
			set { this.SetProperty( ref this.showInToolbarList, value, PropertyIds.ShowInToolbarList ); }
		}

		// Whether the quick customize ("Add or Remove Buttons") button ends the toolbar
		[DefaultValue( true )]
		public bool ShowQuickCustomizeButton
		{
			get { return this.showQuickCustomizeButton; }
			set
			{
				if ( this.showQuickCustomizeButton == value )
					return;

				this.showQuickCustomizeButton = value;
				this.RefreshDockAreaContents();
			}
		}

		internal override bool ShowQuickCustomizeTool
		{
			get
			{
				return this.showQuickCustomizeButton && !this.isMainMenuBar &&
					this.toolbarType == ToolbarType.Normal && this.SettingsResolved.AllowCustomizeResolved;
			}
		}

		// Normal, or Tearaway for a toolbar torn off a popup menu
		[Browsable( false )]
		public ToolbarType ToolbarType
		{
			get { return this.toolbarType; }
		}

		// The tool that tore this toolbar off its menu
		[Browsable( false )]
		public ToolBase TearawayToolOwner
		{
			get { return this.TearawayToolOwnerInternal; }
		}

		// The main menu bar fills its row
		internal override bool FillEntireRowResolved
		{
			get { return this.isMainMenuBar || base.FillEntireRowResolved; }
		}

		internal override bool IsVertical
		{
			get { return this.dockedPosition == DockedPosition.Left || this.dockedPosition == DockedPosition.Right; }
		}

		// True for the toolbars the manager makes for itself
		internal bool IsStockToolbar
		{
			get { return this.isStockToolbar; }
			set { this.isStockToolbar = value; }
		}

		// The MDI child's toolbar this toolbar of the parent's manager shows while the child is merged
		internal UltraToolbar mdiUnderlyingToolbar;

		internal bool IsMdiMergeToolbar
		{
			get { return null != this.mdiUnderlyingToolbar; }
		}

		internal override UltraToolbar UnderlyingToolbar
		{
			get { return this.mdiUnderlyingToolbar ?? this; }
		}

		internal bool IsHiddenByMdiMerge
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return manager != null && manager.MdiMergeable && manager.MdiParentManagerInternal != null && manager.MdiParentManagerInternal != manager
					&& manager.MdiParentManagerInternal.MdiMergeable;
			}
		}

		internal bool CanBeModified
		{
			get { return !this.IsBumpedToolsToolbar && this.toolbarType == ToolbarType.Normal; }
		}

		// The collection the toolbar belongs to
		internal ToolbarsCollection ParentCollection
		{
			get { return this.parentCollection; }
			set { this.parentCollection = value; }
		}

		// The dock area that shows the toolbar (the floating window's area while it floats)
		internal UltraToolbarsDockArea DockArea
		{
			get
			{
				if ( this.dockedPosition == DockedPosition.Floating )
					return this.floatingWindow != null && !this.floatingWindow.IsDisposed ? this.floatingWindow.DockArea : null;

				UltraToolbarsManager manager = this.ToolbarsManager;
				return manager != null ? manager.GetValidDockArea( this.dockedPosition ) : null;
			}
		}

		// The window the toolbar floats in
		internal FloatingToolbarWindow FloatingWindow
		{
			get { return this.floatingWindow != null && !this.floatingWindow.IsDisposed ? this.floatingWindow : null; }
		}

		#endregion Properties

		#region Methods

		private void SetProperty<T>( ref T field, T value, PropertyIds id )
		{
			if ( object.Equals( field, value ) )
				return;

			field = value;
			this.NotifyPropChange( id );
			this.RefreshDockAreaContents();
		}

		// Sets Visible
		internal void InternalSetVisible( bool newVisibleValue, bool bypassDockUpdateForMergedToolbars )
		{
			if ( this.visible == newVisibleValue )
				return;

			if ( !newVisibleValue && this.isMainMenuBar && !bypassDockUpdateForMergedToolbars && this.ToolbarsManager != null && !this.ToolbarsManager.IsDesignMode )
				return;

			this.SetVisible( newVisibleValue );
		}

		internal void VerifyFloatingWindow( )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			Control container = manager != null ? manager.DockWithinContainer : null;

			// the window waits until the container is shown (the manager lays out again then)
			bool shouldFloat = this.dockedPosition == DockedPosition.Floating && this.VisibleResolved &&
				container != null && container.IsHandleCreated && container.Visible && !manager.IsDesignMode;

			if ( !shouldFloat )
			{
				if ( this.FloatingWindow != null )
					this.floatingWindow.Hide();

				return;
			}

			if ( this.FloatingWindow == null )
			{
				this.floatingWindow = new FloatingToolbarWindow( this );

				if ( this.floatingLocation == Point.Empty )
					this.floatingLocation = container.PointToScreen( new Point( 40, 40 ) );
			}

			this.floatingWindow.UpdateBounds( this.floatingLocation );

			if ( !this.floatingWindow.Visible )
				this.floatingWindow.ShowWindow();
		}

		// Floats the toolbar with its window at the screen location
		internal void Float( Point screenLocation )
		{
			this.floatingLocation = screenLocation;
			this.DockedPosition = DockedPosition.Floating;
			this.VerifyFloatingWindow();
		}

		// Docks the toolbar at the position, row and column, without resetting the row
		internal void DockAt( DockedPosition position, int row, int column )
		{
			if ( this.dockedPosition != DockedPosition.Floating && this.dockedPosition != position )
				this.lastDockedPosition = this.dockedPosition;

			bool wasFloating = this.dockedPosition == DockedPosition.Floating;

			this.dockedPosition = position;
			this.dockedRow = row;
			this.dockedColumn = column;
			this.NotifyPropChange( PropertyIds.DockedPosition );

			if ( wasFloating && this.FloatingWindow != null )
				this.floatingWindow.Hide();

			this.RefreshDockAreaContents();
		}

		// Records the row and column the dock area shows the toolbar at, without a notification
		internal void SetDockedRowAndColumn( int row, int column )
		{
			this.dockedRow = row;
			this.dockedColumn = column;
		}

		// Docks a floating toolbar back where it was last docked
		internal bool RestoreLastDockedPosition( )
		{
			if ( this.dockedPosition != DockedPosition.Floating || this.lastDockedPosition == DockedPosition.Floating )
				return false;

			if ( !this.CanDockAt( this.lastDockedPosition ) )
				return false;

			this.DockAt( this.lastDockedPosition, this.dockedRow, this.dockedColumn );
			return true;
		}

		// Docks a floating toolbar in a new row of the first edge it may dock to
		internal bool SetNewDockedPosition( )
		{
			if ( this.dockedPosition != DockedPosition.Floating )
				return false;

			DockedPosition[] positions = { DockedPosition.Top, DockedPosition.Bottom, DockedPosition.Left, DockedPosition.Right };

			foreach ( DockedPosition position in positions )
			{
				if ( this.CanDockAt( position ) )
				{
					this.DockAt( position, -1, 0 );
					return true;
				}
			}

			return false;
		}

		// Whether the settings let the toolbar dock at the position and a dock area is there
		internal bool CanDockAt( DockedPosition position )
		{
			ToolbarSettingsResolved settings = this.SettingsResolved;
			bool allowed;

			switch ( position )
			{
				case DockedPosition.Top: allowed = settings.AllowDockTopResolved; break;
				case DockedPosition.Bottom: allowed = settings.AllowDockBottomResolved; break;
				case DockedPosition.Left: allowed = settings.AllowDockLeftResolved; break;
				case DockedPosition.Right: allowed = settings.AllowDockRightResolved; break;
				default: return settings.AllowFloatingResolved;
			}

			return allowed && this.ToolbarsManager != null && this.ToolbarsManager.GetValidDockArea( position ) != null;
		}

		// Records the state the toolbar is reset to
		internal void SaveInitialState( )
		{
			this.initialDockedPosition = this.dockedPosition;
			this.initialDockedRow = this.dockedRow;
			this.initialDockedColumn = this.dockedColumn;
			this.initialVisible = this.visible;
		}

		// Records the tools, as the program set them up, before the user first customizes them
		internal void SaveInitialTools( )
		{
			if ( this.initialTools == null )
				this.initialTools = this.Tools.ToArray();
		}

		// Sets the toolbar back to the state it joined the manager with
		internal void ResetState( )
		{
			bool wasFloating = this.dockedPosition == DockedPosition.Floating;

			this.visible = this.initialVisible;
			this.dockedPosition = this.initialDockedPosition;
			this.dockedRow = this.initialDockedRow;
			this.dockedColumn = this.initialDockedColumn;
			this.lastDockedPosition = DockedPosition.Floating;

			if ( this.initialTools != null )
			{
				this.Tools.Clear();
				this.Tools.AddRange( this.initialTools );
			}

			if ( this.HasTools )
				this.Tools.ResetCustomizations();

			if ( wasFloating && this.dockedPosition != DockedPosition.Floating && this.FloatingWindow != null )
				this.floatingWindow.Hide();

			this.NotifyPropChange( PropertyIds.Visible );
			this.RefreshDockAreaContents();
		}

		// Called by the floating window when it is disposed
		internal void OnFloatingWindowDisposed( FloatingToolbarWindow window )
		{
			if ( this.floatingWindow == window )
				this.floatingWindow = null;
		}

		// Closes the floating window
		protected override void OnDispose( )
		{
			if ( this.FloatingWindow != null )
				this.floatingWindow.Dispose();

			this.floatingWindow = null;
			base.OnDispose();
		}

		// Returns the toolbar's text
		public override string ToString( )
		{
			return this.Text.Length > 0 ? this.Text : this.Key;
		}

		#endregion Methods

		#region UltraToolbarTypeConverter

		// Lets the form designer write a toolbar as new UltraToolbar(key) followed by its properties
		public class UltraToolbarTypeConverter : ExpandableObjectConverter
		{
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				return destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) || base.CanConvertTo( context, destinationType );
			}

			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				UltraToolbar toolbar = value as UltraToolbar;

				if ( toolbar != null && destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
				{
					System.Reflection.ConstructorInfo ctor = toolbar.GetType().GetConstructor( new Type[] { typeof( string ) } );

					if ( ctor != null )
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ctor, new object[] { toolbar.Key }, false );
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion UltraToolbarTypeConverter

		#region IUltraToolbarDesignerInfo

		bool IUltraToolbarDesignerInfo.CanBeModified
		{
			get { return this.CanBeModified; }
		}

		object IUltraToolbarDesignerInfo.ToolbarForPropertyGrid
		{
			get { return this; }
		}

		IToolbarsCollectionDesignerInfo IUltraToolbarDesignerInfo.ParentCollection
		{
			get { return this.parentCollection; }
		}

		IToolbarSettingsResolvedDesignerInfo IUltraToolbarDesignerInfo.SettingsResolved
		{
			get { return this.SettingsResolved; }
		}

		bool IUltraToolbarDesignerInfo.IsHiddenByMdiMerge
		{
			get { return this.IsHiddenByMdiMerge; }
		}

		bool IUltraToolbarDesignerInfo.IsMdiMergeToolbar
		{
			get { return this.IsMdiMergeToolbar; }
		}

		bool IUltraToolbarDesignerInfo.IsStockToolbar
		{
			get { return this.IsStockToolbar; }
		}

		bool IUltraToolbarDesignerInfo.IsMainMenuBar
		{
			get { return this.IsMainMenuBar; }
			set { this.IsMainMenuBar = value; }
		}

		DockedPosition IUltraToolbarDesignerInfo.DockedPosition
		{
			get { return this.DockedPosition; }
			set { this.DockedPosition = value; }
		}

		bool IUltraToolbarDesignerInfo.ShowInToolbarList
		{
			get { return this.ShowInToolbarList; }
		}

		string IUltraToolbarDesignerInfo.Text
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		bool IUltraToolbarDesignerInfo.Visible
		{
			get { return this.Visible; }
		}

		void IUltraToolbarDesignerInfo.ResetState( )
		{
			this.ResetState();
		}

		void IUltraToolbarDesignerInfo.InternalSetVisible( bool newVisibleValue, bool bypassDockUpdateForMergedToolbars )
		{
			this.InternalSetVisible( newVisibleValue, bypassDockUpdateForMergedToolbars );
		}

		#endregion IUltraToolbarDesignerInfo
	}
}
