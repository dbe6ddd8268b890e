using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	// The control docked on one edge of the manager's container that shows the toolbars docked there, in rows
	[ToolboxItem( false )]
	[DesignTimeVisible( false )]
	[Designer( typeof( Infragistics.Win.UltraWinToolbars.Design.UltraToolbarsDockAreaDesigner ) )]
	public partial class UltraToolbarsDockArea : UltraControlBase
	{
		#region Private Vars

		private UltraToolbarsManager toolbarsManager;
		private DockedPosition dockedPosition = DockedPosition.Top;
		private UltraToolbarsDockAreaUIElement mainUIElement;
		private DockRowsCollection dockRows;
		private MenuAgentBase owningMenuAgent;
		private UltraToolbarBase floatingToolbar;
		private bool isPopupArea;
		private bool isAutoHideRibbon;
		private bool ignoreNextMouseClick;
		private bool inLayout;
		private bool rowsDirty = true;

		#endregion Private Vars

		#region Constructors

		// Creates a dock area
		public UltraToolbarsDockArea( )
		{
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.Selectable, false );
			this.TabStop = false;
			this.dockRows = new DockRowsCollection( this );
		}

		// Creates a dock area of the manager at the position
		internal UltraToolbarsDockArea( UltraToolbarsManager manager, DockedPosition position ) : this()
		{
			this.dockedPosition = position;
			this.ToolbarsManager = manager;
		}

		// Creates the floating area shown in a popup of the menu agent (ribbon tab or group popups, the backstage)
		internal UltraToolbarsDockArea( UltraToolbarsManager manager, MenuAgentBase owningMenuAgent ) : this()
		{
			this.dockedPosition = DockedPosition.Floating;
			this.owningMenuAgent = owningMenuAgent;
			this.isPopupArea = true;
			this.ToolbarsManager = manager;
		}

		#endregion Constructors

		#region Properties

		// The manager whose toolbars the dock area shows
		[DefaultValue( null )]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
			set
			{
				if ( this.toolbarsManager == value )
					return;

				this.toolbarsManager = value;

				if ( this.mainUIElement != null )
				{
					this.mainUIElement.Dispose();
					this.mainUIElement = null;
				}

				if ( value != null )
					this.mainUIElement = new UltraToolbarsDockAreaUIElement( this, this.isPopupArea );

				this.PerformLayout();
				this.Invalidate();
			}
		}

		// The edge the area is docked to
		[DefaultValue( DockedPosition.Top )]
		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				if ( this.dockedPosition == value )
					return;

				this.dockedPosition = value;

				switch ( value )
				{
					case DockedPosition.Top: this.Dock = DockStyle.Top; break;
					case DockedPosition.Bottom: this.Dock = DockStyle.Bottom; break;
					case DockedPosition.Left: this.Dock = DockStyle.Left; break;
					case DockedPosition.Right: this.Dock = DockStyle.Right; break;
				}

				this.PerformLayout();
			}
		}

		// The root element of the area
		[Browsable( false )]
		public UltraToolbarsDockAreaUIElement MainUIElement
		{
			get { return this.mainUIElement; }
		}

		// The rows of toolbars of the area, from the container's edge inward
		internal DockRowsCollection DockRows
		{
			get
			{
				if ( this.rowsDirty && !this.inLayout )
					this.VerifyDockRows();

				return this.dockRows;
			}
		}

		// The menu agent whose popup shows this area
		internal MenuAgentBase OwningMenuAgent
		{
			get { return this.owningMenuAgent; }
		}

		// The toolbar shown by a floating area
		internal UltraToolbarBase FloatingToolbar
		{
			get { return this.floatingToolbar; }
			set
			{
				this.floatingToolbar = value;
				this.dockedPosition = DockedPosition.Floating;
				this.VerifyDockRows();

				if ( this.mainUIElement != null )
					this.mainUIElement.DirtyChildElements( true );
			}
		}

		// The part of the client area the toolbars and the ribbon are laid out in
		internal Rectangle ClientAreaRect
		{
			get { return this.mainUIElement != null ? this.mainUIElement.RectInsideBorders : this.ClientRectangle; }
		}

		// True when no other control docked to the same edge lies between this area and the container's edge
		internal bool IsOutermostDockArea
		{
			get
			{
				Control parent = this.Parent;

				if ( parent == null || this.Dock == DockStyle.None || this.Dock == DockStyle.Fill )
					return false;

				// Windows Forms docks the last control of the collection first.
				int index = parent.Controls.GetChildIndex( this );

				for ( int i = index + 1; i < parent.Controls.Count; i++ )
				{
					Control control = parent.Controls[ i ];

					if ( control.Visible && control.Dock == this.Dock )
						return false;
				}

				return true;
			}
		}

		// True when the area holds a grip that resizes a form the manager draws the border of
		internal bool ContainsResizingArea
		{
			get
			{
				UltraToolbarsManager tm = this.toolbarsManager;

				return tm != null && tm.IsFormRounded && this.dockedPosition != DockedPosition.Floating &&
					this.dockedPosition != DockedPosition.Top && this.IsOutermostDockArea;
			}
		}

		// The role of the area for app styling
		internal UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.toolbarsManager;
				return tm != null && tm.ComponentRole != null ? tm.ComponentRole.GetRole( "DockArea" ) : null;
			}
		}

		// True when a right-click shows the toolbar list only over a tool
		internal bool OnlyShowToolbarListForTools
		{
			get { return this.isPopupArea || this.IsRibbonVisibleInDockArea; }
		}

		// True for the top area of a manager whose ribbon is shown
		internal bool IsRibbonVisibleInDockArea
		{
			get
			{
				UltraToolbarsManager tm = this.toolbarsManager;

				return tm != null && ( this.dockedPosition == DockedPosition.Top || this.isAutoHideRibbon ) &&
					tm.HasRibbon && tm.Ribbon.VisibleResolved;
			}
		}

		// True for the top area when the MDI parent's menu bar (for a maximized child) is shown
		internal bool IsMdiParentMenuBarInDockArea
		{
			get
			{
				UltraToolbarsManager tm = this.toolbarsManager;

				if ( tm == null || this.dockedPosition != DockedPosition.Top )
					return false;

				MdiParentMainMenuBar menuBar = tm.MdiParentMainMenuBar;
				return menuBar != null && menuBar.VisibleResolved;
			}
		}

		// True for the area that shows an auto-hidden ribbon
		internal bool IsAutoHideRibbon
		{
			get { return this.isAutoHideRibbon; }
			set { this.isAutoHideRibbon = value; }
		}

		// True when the designer buttons (new toolbar, show ribbon...) are shown
		internal bool DisplayDesignerButtons
		{
			get
			{
				UltraToolbarsManager tm = this.toolbarsManager;
				return tm != null && tm.IsDesignMode && this.dockedPosition == DockedPosition.Top && !this.isPopupArea;
			}
		}

		// Set to have the next click on the area ignored (a gallery closing on mouse down)
		internal bool IgnoreNextMouseClick
		{
			get { return this.ignoreNextMouseClick; }
			set { this.ignoreNextMouseClick = value; }
		}

		// Whether the area is laid out vertically
		internal bool IsVertical
		{
			get { return this.dockedPosition == DockedPosition.Left || this.dockedPosition == DockedPosition.Right; }
		}

		#endregion Properties

		#region Layout

		internal void VerifyDockRows( )
		{
			this.rowsDirty = false;
			this.dockRows.Clear();

			UltraToolbarsManager tm = this.toolbarsManager;

			if ( tm == null )
				return;

			if ( this.dockedPosition == DockedPosition.Floating )
			{
				if ( this.floatingToolbar != null )
				{
					DockRow row = new DockRow( this );
					row.Toolbars.Add( this.floatingToolbar );
					this.dockRows.Add( row );
				}

				return;
			}

			List<UltraToolbar> toolbars = new List<UltraToolbar>();

			foreach ( UltraToolbar toolbar in tm.Toolbars )
			{
				if ( toolbar.DockedPosition == this.dockedPosition && toolbar.VisibleResolved && !( toolbar is MdiParentMainMenuBar ) )
					toolbars.Add( toolbar );
			}

			// stable sort: rows, then columns; -1 (not placed yet) goes last
			List<UltraToolbar> order = new List<UltraToolbar>( toolbars );
			toolbars.Sort( delegate( UltraToolbar a, UltraToolbar b )
			{
				int result = SortValue( a.DockedRow ).CompareTo( SortValue( b.DockedRow ) );

				if ( result == 0 )
					result = SortValue( a.DockedColumn ).CompareTo( SortValue( b.DockedColumn ) );

				if ( result == 0 )
					result = order.IndexOf( a ).CompareTo( order.IndexOf( b ) );

				return result;
			} );

			DockRow current = null;
			int currentRowValue = int.MinValue;

			foreach ( UltraToolbar toolbar in toolbars )
			{
				bool newRow = current == null || toolbar.DockedRow < 0 || toolbar.DockedRow != currentRowValue ||
					toolbar.FillEntireRowResolved || ( current.Toolbars.Count > 0 && current.Toolbars[ 0 ].FillEntireRowResolved );

				if ( newRow )
				{
					current = new DockRow( this );
					this.dockRows.Add( current );
					currentRowValue = toolbar.DockedRow;
				}

				current.Toolbars.Add( toolbar );
			}

			// the toolbars take the row and column they are shown at
			for ( int r = 0; r < this.dockRows.Count; r++ )
			{
				DockRow row = this.dockRows[ r ];

				for ( int c = 0; c < row.Toolbars.Count; c++ )
					( (UltraToolbar)row.Toolbars[ c ] ).SetDockedRowAndColumn( r, c );
			}
		}

		private static int SortValue( int value )
		{
			return value < 0 ? int.MaxValue : value;
		}

		// The length of the area along its edge that toolbars may use
		internal int AvailableRowLength
		{
			get
			{
				Rectangle rect = this.ClientAreaRect;
				int length = this.IsVertical ? rect.Height : rect.Width;

				// a docked area that is not laid out yet takes the container's length
				if ( length <= 0 && this.Parent != null )
					length = this.IsVertical ? this.Parent.ClientSize.Height : this.Parent.ClientSize.Width;

				return length;
			}
		}

		// The thickness the area needs
		internal int CalculateExtent( )
		{
			UltraToolbarsManager tm = this.toolbarsManager;

			if ( tm == null )
				return 0;

			int extent = 0;

			if ( this.dockedPosition == DockedPosition.Top )
			{
				if ( this.IsRibbonVisibleInDockArea )
					extent += tm.Ribbon.Metrics.GetRibbonHeight( false );

				if ( tm.HasNavigationToolbar && tm.NavigationToolbar.VisibleResolved )
					extent += tm.NavigationToolbar.Height;

				if ( this.IsMdiParentMenuBarInDockArea )
					extent += tm.MdiParentMainMenuBar.Height;
			}

			foreach ( DockRow row in this.dockRows )
			{
				if ( row.CachedLogicalHeight > 0 )
					extent += row.CachedLogicalHeight + row.PaddingComplete;
			}

			if ( this.DisplayDesignerButtons )
			{
				int buttonHeight = Math.Max( tm.NewToolbarButtonSize.Height, tm.DesignMiniToolbarButtonSize.Height );
				extent += buttonHeight + 4;
			}

			return extent;
		}

		// Lays out the rows, sizes the area to its contents and positions the elements again
		protected override void OnLayout( LayoutEventArgs levent )
		{
			if ( !this.inLayout && this.dockedPosition != DockedPosition.Floating )
			{
				this.inLayout = true;

				try
				{
					this.VerifyDockRows();

					foreach ( DockRow row in this.dockRows )
						row.CalculatePositions();

					int extent = this.CalculateExtent();

					if ( this.IsVertical )
					{
						if ( this.Width != extent )
							this.Width = extent;
					}
					else if ( this.Height != extent )
						this.Height = extent;
				}
				finally
				{
					this.inLayout = false;
				}
			}

			if ( this.mainUIElement != null )
				this.mainUIElement.DirtyChildElements( true );

			base.OnLayout( levent );
		}

		// Lays the rows out again when the area's length changes
		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );

			if ( !this.inLayout )
				this.PerformLayout();
		}

		// Marks the area for a new layout and repaint
		internal void RefreshContents( )
		{
			this.rowsDirty = true;
			this.PerformLayout();
			this.Invalidate( true );
		}

		#endregion Layout

		#region Mouse

		// Swallows the click after one the area was told to ignore
		protected override void OnClick( EventArgs e )
		{
			if ( this.ignoreNextMouseClick )
				return;

			base.OnClick( e );
		}

		// Clears the flag that ignores a click once the mouse goes up (the click comes first)
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			this.ignoreNextMouseClick = false;
		}

		#endregion Mouse

		// Tells accessibility clients that the focus moved within the area
		internal void NotifyAccessibilityFocus( )
		{
			this.AccessibilityNotifyClients( AccessibleEvents.Focus, -1 );
		}

		// The area's accessible object lists the ribbon and its quick access toolbar (top area), the MDI parent's menu bar
		// (top area) and the toolbars shown in the area; it navigates and hit tests through them
		protected override AccessibleObject CreateAccessibilityInstance( )
		{
			return new DockAreaAccessibleObject( this );
		}

		private class DockAreaAccessibleObject : ControlAccessibleObject
		{
			private UltraToolbarsDockArea dockArea;

			internal DockAreaAccessibleObject( UltraToolbarsDockArea dockArea ) : base( dockArea )
			{
				this.dockArea = dockArea;
			}

			public override string Name
			{
				get
				{
					string name = base.Name;
					return string.IsNullOrEmpty( name ) ? this.dockArea.DockedPosition.ToString() : name;
				}
				set { base.Name = value; }
			}

			public override AccessibleRole Role
			{
				get { return this.dockArea.AccessibleRole != AccessibleRole.Default ? this.dockArea.AccessibleRole : AccessibleRole.Grouping; }
			}

			public override Rectangle Bounds
			{
				get { return this.dockArea.RectangleToScreen( this.dockArea.ClientRectangle ); }
			}

			private List<AccessibleObject> Children
			{
				get
				{
					List<AccessibleObject> children = new List<AccessibleObject>();

					if ( this.dockArea.IsRibbonVisibleInDockArea )
					{
						children.Add( this.dockArea.ToolbarsManager.Ribbon.AccessibilityObject );
						children.Add( this.dockArea.ToolbarsManager.Ribbon.QuickAccessToolbar.AccessibilityObject );
					}

					if ( this.dockArea.IsMdiParentMenuBarInDockArea )
						children.Add( this.dockArea.ToolbarsManager.MdiParentMainMenuBar.AccessibilityObject );

					foreach ( DockRow row in this.dockArea.DockRows )
					{
						foreach ( UltraToolbarBase toolbar in row.Toolbars )
							children.Add( toolbar.AccessibilityObject );
					}

					return children;
				}
			}

			public override int GetChildCount( )
			{
				return this.Children.Count;
			}

			public override AccessibleObject GetChild( int index )
			{
				List<AccessibleObject> children = this.Children;
				return index >= 0 && index < children.Count ? children[ index ] : null;
			}

			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				if ( navdir == AccessibleNavigation.FirstChild || navdir == AccessibleNavigation.LastChild )
					return this.GetChild( navdir == AccessibleNavigation.FirstChild ? 0 : this.GetChildCount( ) - 1 );

				AccessibleObject parent = this.Parent;
				int step = navdir == AccessibleNavigation.Next || navdir == AccessibleNavigation.Down || navdir == AccessibleNavigation.Right ? 1 : -1;

				for ( int i = 0; parent != null && i < parent.GetChildCount( ); i++ )
				{
					if ( parent.GetChild( i ) == this )
						return i + step >= 0 && i + step < parent.GetChildCount( ) ? parent.GetChild( i + step ) : null;
				}

				return null;
			}

			// The last listed child that holds the point (the quick access toolbar lies within the ribbon's bounds)
			public override AccessibleObject HitTest( int x, int y )
			{
				List<AccessibleObject> children = this.Children;

				for ( int i = children.Count - 1; i >= 0; i-- )
				{
					if ( children[ i ].Bounds.Contains( x, y ) )
						return children[ i ];
				}

				return base.HitTest( x, y );
			}
		}

		#region Dispose

		// Disposes the root element
		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.mainUIElement != null )
			{
				this.mainUIElement.Dispose();
				this.mainUIElement = null;
			}

			base.Dispose( disposing );
		}

		#endregion Dispose
	}
}
