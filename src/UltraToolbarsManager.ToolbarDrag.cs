/*
 * Moves a toolbar with the mouse: it docks the toolbar into a dock area, reorders it within that
 * area, or floats it. OnDragToolbarBegin records which toolbar is dragged, the screen point where
 * the drag started and the mouse's offset from the toolbar's origin. OnDragToolbarMove is called
 * repeatedly. It does nothing until the mouse leaves the system drag rectangle. After that it
 * docks or reorders the toolbar when the mouse is in a dock area's band, and otherwise floats the
 * toolbar or moves its floating window. When a floating toolbar docks or a docked toolbar floats,
 * the mouse capture is handed to the new holder. The transferringToolbarDrag flag keeps
 * OnDragToolbarEnd from clearing the drag state during that handover.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Toolbar drag

		private UltraToolbar toolbarBeingDragged;
		/// <summary>
		/// Holds the mouse position relative to the toolbar's origin, so the toolbar keeps its grab
		/// point as it moves. For example, a grab at screen (110, 205) on a toolbar whose origin is
		/// (100, 200) gives (10, 5).
		/// </summary>
		private Point toolbarDragOffset;
		private Point toolbarDragStart;
		private bool toolbarDragStarted;
		/// <summary>
		/// While this is true, OnDragToolbarEnd returns without clearing anything. An end of drag
		/// raised while the capture is being handed over therefore does not stop the drag.
		/// </summary>
		private bool transferringToolbarDrag;

		// True once the dragged toolbar has moved
		internal bool IsToolbarDragMoving
		{
			get { return this.toolbarBeingDragged != null && this.toolbarDragStarted; }
		}

		internal UltraToolbarBase ToolbarBeingDragged
		{
			get { return this.toolbarBeingDragged; }
		}

		// True while the toolbar is being dragged by its grab handle or floating caption
		internal bool IsToolbarBeingDragged( UltraToolbar toolbar )
		{
			return toolbar != null && this.toolbarBeingDragged == toolbar;
		}

		// Starts dragging the toolbar
		internal void OnDragToolbarBegin( UltraToolbar toolbar, Point point )
		{
			// LockToolbars blocks dragging only at run time; in design mode the drag still begins.
			if ( toolbar == null || ( this.LockToolbars && !this.IsDesignMode ) )
				return;

			UltraToolbarsDockArea area = toolbar.DockArea;
			// The point is in the dock area's client coordinates. Without a dock area, the current
			// mouse position is used instead.
			Point screen = area != null ? area.PointToScreen( point ) : Control.MousePosition;
			Point origin = screen;

			if ( toolbar.DockedPosition == DockedPosition.Floating && toolbar.FloatingWindow != null )
				origin = toolbar.FloatingWindow.Location;
			else if ( area != null && toolbar.UIElement != null )
				origin = area.PointToScreen( toolbar.UIElement.Rect.Location );

			this.toolbarBeingDragged = toolbar;
			this.toolbarDragStart = screen;
			this.toolbarDragOffset = new Point( screen.X - origin.X, screen.Y - origin.Y );
			// Cleared so that the next moves apply the drag threshold again.
			this.toolbarDragStarted = false;
		}

		// Moves the dragged toolbar to where the mouse is
		internal void OnDragToolbarMove( )
		{
			UltraToolbar toolbar = this.toolbarBeingDragged;

			if ( toolbar == null )
				return;

			Point mouse = Control.MousePosition;

			if ( !this.toolbarDragStarted )
			{
				Size drag = SystemInformation.DragSize;

				// The threshold must be exceeded on at least one axis. With DragSize 4x4 and a
				// start at (100, 100), the mouse at (104, 103) is still ignored, while (105, 100)
				// starts the move.
				if ( Math.Abs( mouse.X - this.toolbarDragStart.X ) <= drag.Width && Math.Abs( mouse.Y - this.toolbarDragStart.Y ) <= drag.Height )
					return;

				this.toolbarDragStarted = true;
			}

			// Docking is tried before floating, so a floating toolbar docks again as soon as the
			// mouse enters a dock band.
			UltraToolbarsDockArea target = this.GetDockAreaForToolbarDrag( toolbar, mouse );

			if ( target != null )
			{
				bool wasFloating = toolbar.DockedPosition == DockedPosition.Floating;
				bool moved = this.MoveDraggedToolbar( toolbar, target, mouse );

				if ( moved && wasFloating )
				{
					// The target dock area's root element takes the mouse capture from the
					// floating window, so later moves reach the manager through it.
					this.TransferToolbarDragCapture( target, toolbar );
					this.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Docked ) );
				}
				else if ( moved )
					this.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Moved ) );

				return;
			}

			// The mouse is outside every dock band and floating is not allowed, so the toolbar
			// stays where it is.
			if ( !toolbar.SettingsResolved.AllowFloatingResolved )
				return;

			if ( toolbar.DockedPosition != DockedPosition.Floating )
			{
				// the mouse takes the caption of the new window
				this.toolbarDragOffset = new Point( Math.Min( this.toolbarDragOffset.X, 20 ), FloatingToolbarWindowBase.CaptionHeight / 2 );
				// The offset's X is capped at 20 and its Y is half the caption height. An original
				// offset of (150, 12) becomes (20, CaptionHeight/2), which places the window so
				// that the cursor lands on its caption.
				toolbar.Float( new Point( mouse.X - this.toolbarDragOffset.X, mouse.Y - this.toolbarDragOffset.Y ) );

				// the new window's caption carries the drag on (the dock area may lose the capture)
				if ( toolbar.FloatingWindow != null )
				{
					ControlUIElementBase holder = ControlUIElementBase.ControlElementWithMouseCapture;
					// Set before TerminateCapture, so an end of drag caused by the lost capture
					// leaves the drag state intact.
					this.transferringToolbarDrag = true;

					try
					{
						if ( holder != null )
							holder.TerminateCapture();

						toolbar.FloatingWindow.CaptureForDrag();
					}
					finally
					{
						this.transferringToolbarDrag = false;
					}
				}
				this.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Floated ) );
			}
			else
				toolbar.FloatingLocation = new Point( mouse.X - this.toolbarDragOffset.X, mouse.Y - this.toolbarDragOffset.Y );
		}

		// Ends the toolbar drag
		internal void OnDragToolbarEnd( )
		{
			if ( this.transferringToolbarDrag )
				return;

			this.toolbarBeingDragged = null;
			this.toolbarDragStarted = false;
		}

		private UltraToolbarsDockArea GetDockAreaForToolbarDrag( UltraToolbar toolbar, Point mouse )
		{
			// The toolbar's own area is checked first, so it stays there while the mouse is within
			// that area's band, even where another band overlaps.
			UltraToolbarsDockArea current = toolbar.DockedPosition != DockedPosition.Floating ? toolbar.DockArea : null;

			if ( current != null && this.IsInDockAreaBand( current, mouse ) )
				return current;

			foreach ( UltraToolbarsDockArea area in this.GetDockAreas() )
			{
				// Hidden areas and areas the toolbar may not dock at are skipped.
				if ( area == null || area == current || !area.Visible || !toolbar.CanDockAt( area.DockedPosition ) )
					continue;

				if ( this.IsInDockAreaBand( area, mouse ) )
					return area;
			}

			return null;
		}

		private bool IsInDockAreaBand( UltraToolbarsDockArea area, Point mouse )
		{
			// An area that is not on a parent control never matches.
			if ( area.Parent == null )
				return false;

			Rectangle rect = area.RectangleToScreen( area.ClientRectangle );
			// The band extends the area 8 pixels inward. For example, a top area covering screen Y
			// 0 to 29 (height 30) becomes 38 high, so it accepts Y 37 but not Y 38.
			const int band = 8;

			switch ( area.DockedPosition )
			{
				case DockedPosition.Top: rect.Height += band; break;
				case DockedPosition.Bottom: rect.Y -= band; rect.Height += band; break;
				case DockedPosition.Left: rect.Width += band; break;
				case DockedPosition.Right: rect.X -= band; rect.Width += band; break;
			}

			return rect.Contains( mouse );
		}

		private bool MoveDraggedToolbar( UltraToolbar toolbar, UltraToolbarsDockArea area, Point mouse )
		{
			Point p = area.PointToClient( mouse );
			bool vertical = area.IsVertical;
			// Across runs perpendicular to the rows, and along runs in the direction of a row, in
			// the area's client coordinates.
			int across = vertical ? p.X : p.Y;
			int along = vertical ? p.Y : p.X;
			DockRowsCollection rows = area.DockRows;
			bool farEdge = area.DockedPosition == DockedPosition.Bottom || area.DockedPosition == DockedPosition.Right;

			int targetRow = -1;
			bool insertBefore = false;
			// These hold the span covered by all rows that have laid-out toolbars; if no row has
			// any, minAcross stays above maxAcross.
			int minAcross = int.MaxValue, maxAcross = int.MinValue;

			for ( int r = 0; r < rows.Count; r++ )
			{
				int rowMin = int.MaxValue, rowMax = int.MinValue;

				foreach ( UltraToolbarBase tb in rows[ r ].Toolbars )
				{
					ToolbarUIElement element = tb.UIElement;

					if ( element == null )
						continue;

					Rectangle rect = element.Rect;
					rowMin = Math.Min( rowMin, vertical ? rect.Left : rect.Top );
					rowMax = Math.Max( rowMax, vertical ? rect.Right : rect.Bottom );
				}

				// A row with no toolbar UI elements is ignored.
				if ( rowMin > rowMax )
					continue;

				minAcross = Math.Min( minAcross, rowMin );
				maxAcross = Math.Max( maxAcross, rowMax );

				// The test is half-open. If rows overlap, the later row wins.
				if ( across >= rowMin && across < rowMax )
					targetRow = r;
			}

			if ( targetRow < 0 )
			{
				// beyond the rows: toward the container's edge is a new first row, inward a new last row
				bool towardEdge = minAcross > maxAcross ? false : ( farEdge ? across >= maxAcross : across < minAcross );

				if ( towardEdge )
				{
					targetRow = 0;
					insertBefore = true;
				}
				else
				{
					targetRow = rows.Count;

					// a toolbar alone in the last row stays there
					DockRow own = rows.RowOf( toolbar );

					// Without this, a toolbar alone in the last row would move to a new row and
					// leave its own row empty.
					if ( own != null && own.Toolbars.Count == 1 && rows.IndexOf( own ) == rows.Count - 1 && toolbar.DockArea == area )
						targetRow = rows.Count - 1;
				}
			}

			// the column: the number of other toolbars of the row that lie before the mouse
			int column = 0;

			// A toolbar going into a new row is always in column 0.
			if ( !insertBefore && targetRow < rows.Count )
			{
				foreach ( UltraToolbarBase tb in rows[ targetRow ].Toolbars )
				{
					if ( tb == toolbar || tb.UIElement == null )
						continue;

					Rectangle rect = tb.UIElement.Rect;
					// For example, other toolbars centered at 40 and 120 with the mouse at along
					// 80 give column 1.
					int center = vertical ? rect.Top + rect.Height / 2 : rect.Left + rect.Width / 2;

					if ( center < along )
						column++;
				}
			}

			// Nothing changed, so the caller fires no ToolbarModified event.
			if ( toolbar.DockArea == area && toolbar.DockedPosition == area.DockedPosition && !insertBefore &&
				toolbar.DockedRow == targetRow && toolbar.DockedColumn == column )
				return false;

			// number the rows and columns again around the toolbar's new place
			for ( int r = 0; r < rows.Count; r++ )
			{
				int c = 0;
				// Inserting before moves every existing row down by one, which frees row 0.
				int rowIndex = insertBefore ? r + 1 : r;

				foreach ( UltraToolbarBase tb in rows[ r ].Toolbars )
				{
					UltraToolbar other = tb as UltraToolbar;

					// Toolbars that are not UltraToolbar, and the dragged toolbar itself, keep
					// their numbers.
					if ( other == null || other == toolbar )
						continue;

					// Skips the slot the dragged toolbar will take. With column 1, the other
					// toolbars get 0, 2, 3 and so on.
					if ( r == targetRow && !insertBefore && c == column )
						c++;

					other.SetDockedRowAndColumn( rowIndex, c );
					c++;
				}
			}

			toolbar.DockAt( area.DockedPosition, targetRow, column );
			return true;
		}

		private void TransferToolbarDragCapture( UltraToolbarsDockArea target, UltraToolbar toolbar )
		{
			UltraToolbarsDockAreaUIElement root = target.MainUIElement;
			ControlUIElementBase holder = ControlUIElementBase.ControlElementWithMouseCapture;

			// The target's root already holds the capture, so there is nothing to hand over.
			if ( root == null || holder == root )
				return;

			UltraToolbarsDockAreaUIElement holderArea = holder as UltraToolbarsDockAreaUIElement;

			this.transferringToolbarDrag = true;

			try
			{
				// Another dock area's element hands the drag over itself. Otherwise the current
				// capture is ended, and the root begins the drag and captures the mouse.
				if ( holderArea != null )
					holderArea.TransferToolbarDragCapture( root );
				else
				{
					if ( holder != null )
						holder.TerminateCapture();

					root.OnDragToolbarBegin( toolbar );
					root.CaptureMouseForElement( root );
				}
			}
			finally
			{
				this.transferringToolbarDrag = false;
			}
		}

		// Shows, moves or hides the windows of the floating toolbars to match their state
		internal void VerifyFloatingToolbars( )
		{
			if ( this.toolbars == null )
				return;

			foreach ( UltraToolbar toolbar in this.toolbars )
				toolbar.VerifyFloatingWindow();
		}

		#endregion Toolbar drag
	}
}
