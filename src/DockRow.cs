using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	// One row of toolbars in a dock area
	internal partial class DockRow
	{
		#region Private Vars

		private UltraToolbarsDockArea dockArea;
		private List<UltraToolbarBase> toolbars = new List<UltraToolbarBase>();
		private Rectangle[] cachedToolbarPositions;
		private int cachedLogicalHeight;

		#endregion Private Vars

		internal DockRow( UltraToolbarsDockArea dockArea )
		{
			this.dockArea = dockArea;
		}

		#region Properties

		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		// The toolbars of the row, in the order they are shown
		internal List<UltraToolbarBase> Toolbars
		{
			get { return this.toolbars; }
		}

		// The space between rows (and around the toolbars across the row)
		internal int Padding
		{
			get { return 2; }
		}

		// The space a row takes besides its thickness
		internal int PaddingComplete
		{
			get
			{
				UltraToolbarsManager tm = this.dockArea.ToolbarsManager;
				return tm != null && tm.MSColors != null ? ( this.Padding + 1 ) / 2 : this.Padding;
			}
		}

		// The thickness of the row
		internal int CachedLogicalHeight
		{
			get
			{
				if ( this.cachedToolbarPositions == null )
					this.CalculatePositions();

				return this.cachedLogicalHeight;
			}
		}

		internal Rectangle[] CachedToolbarPositions
		{
			get
			{
				if ( this.cachedToolbarPositions == null )
					this.CalculatePositions();

				return this.cachedToolbarPositions;
			}
		}

		#endregion Properties

		#region Methods

		// Places the toolbars one after the other along the row
		internal void CalculatePositions( )
		{
			int count = this.toolbars.Count;
			Rectangle[] positions = new Rectangle[ count + 1 ];
			bool vertical = this.dockArea.IsVertical;
			int available = this.dockArea.AvailableRowLength;
			int x = 0;
			int y = 0;
			int lineThickness = 0;

			for ( int i = 0; i < count; i++ )
			{
				UltraToolbarBase toolbar = this.toolbars[ i ];

				if ( !toolbar.VisibleResolved )
				{
					positions[ i ] = new Rectangle( x, y, 0, 0 );
					continue;
				}

				Size size = toolbar.CalculateSize( vertical );
				int length = vertical ? size.Height : size.Width;
				int thickness = vertical ? size.Width : size.Height;

				if ( x > 0 && available > 0 && x + length > available )
				{
					y += lineThickness + this.Padding;
					x = 0;
					lineThickness = 0;
				}

				positions[ i ] = new Rectangle( x, y, length, thickness );
				x += length;
				lineThickness = Math.Max( lineThickness, thickness );
			}

			// the toolbars of one line share the line's thickness
			for ( int i = 0; i < count; i++ )
			{
				int lineMax = 0;

				for ( int j = 0; j < count; j++ )
				{
					if ( positions[ j ].Y == positions[ i ].Y )
						lineMax = Math.Max( lineMax, positions[ j ].Height );
				}

				if ( positions[ i ].Height > 0 )
					positions[ i ].Height = lineMax;
			}

			positions[ count ] = new Rectangle( 0, count > 0 ? positions[ count - 1 ].Y : 0, 0, 0 );

			this.cachedToolbarPositions = positions;
			this.cachedLogicalHeight = lineThickness > 0 ? y + lineThickness : 0;
		}

		// Drops the cached positions so they are measured again
		internal void DirtyPositions( )
		{
			this.cachedToolbarPositions = null;
		}

		#endregion Methods
	}

	// The rows of a dock area
	internal partial class DockRowsCollection : IEnumerable<DockRow>
	{
		private UltraToolbarsDockArea dockArea;
		private List<DockRow> rows = new List<DockRow>();

		internal DockRowsCollection( UltraToolbarsDockArea dockArea )
		{
			this.dockArea = dockArea;
		}

		internal int Count
		{
			get { return this.rows.Count; }
		}

		internal DockRow this[ int index ]
		{
			get { return this.rows[ index ]; }
		}

		internal void Add( DockRow row )
		{
			this.rows.Add( row );
		}

		internal void Clear( )
		{
			this.rows.Clear();
		}

		internal int IndexOf( DockRow row )
		{
			return this.rows.IndexOf( row );
		}

		// The row that shows the toolbar, or null
		internal DockRow RowOf( UltraToolbarBase toolbar )
		{
			foreach ( DockRow row in this.rows )
			{
				if ( row.Toolbars.Contains( toolbar ) )
					return row;
			}

			return null;
		}

		public IEnumerator<DockRow> GetEnumerator( )
		{
			return this.rows.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator( )
		{
			return this.rows.GetEnumerator();
		}
	}
}
