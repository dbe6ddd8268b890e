using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Class used for storing info about the drag point during tool dragging.
	/// </summary>
    internal class ToolDragPointInfo
	{
		#region Private Variables
		
		private VirtualTool vtoolUnderDragPoint;
		private VirtualTool vtoolContainingInsertionPoint;
		private bool drawInsertionPointAtFarEnd;
		
		
		private Point dragPoint = Point.Empty;
		private bool isOverToolBeingDragged;
		private bool isOverNoDropZone;
		private bool dragCancelled;

		#endregion //Private Variables

		internal ToolDragPointInfo()
		{
		}

		#region Public Properties

		#region DragCancelled

		internal bool DragCancelled
		{
			get{ return this.dragCancelled;}
			set{ this.dragCancelled = value;}
		}

		#endregion //DragCancelled

		#region DragPoint

		internal Point DragPoint
		{
			get{ return this.dragPoint;}
			set{ this.dragPoint = value;}
		}

		#endregion //DragPoint

		#region DrawInsertionPointAtFarEnd

		internal bool DrawInsertionPointAtFarEnd
		{
			get{ return this.drawInsertionPointAtFarEnd;	}
			set{ this.drawInsertionPointAtFarEnd = value;	}
		}

		#endregion // DrawInsertionPointAtFarEnd

		#region IsOverNoDropZone

		internal bool IsOverNoDropZone
		{
			get{ return this.isOverNoDropZone;}
			set{ this.isOverNoDropZone = value;}
		}

		#endregion //IsOverNoDropZone

		#region IsOverToolBeingDragged

		internal bool IsOverToolBeingDragged
		{
			get{ return this.isOverToolBeingDragged;}
			set{ this.isOverToolBeingDragged = value;}
		}

		#endregion //IsOverToolBeingDragged

		#region VToolUnderDragPoint
		/// <summary>
		/// The virtualized tool (or a placeholder tool that belongs to a dockable window) that either contains
		/// the point currently being dragged over or is closest to it.
		/// </summary>
		internal VirtualTool VToolUnderDragPoint
		{
			get{ return this.vtoolUnderDragPoint;	}
			set{ this.vtoolUnderDragPoint = value;	}
		}

		#endregion // VToolUnderDragPoint

		#region VToolContainingInsertionPoint

		/// <summary>
		/// Where the insertion mark is drawn. This may be a different tool from
		/// VToolUnderDragPoint.
		/// </summary>
		internal VirtualTool VToolContainingInsertionPoint
		{
			get { return this.vtoolContainingInsertionPoint; }
			set { this.vtoolContainingInsertionPoint = value; }
		}

		#endregion // VToolContainingInsertionPoint
		#endregion //Public Properties
	}
}
