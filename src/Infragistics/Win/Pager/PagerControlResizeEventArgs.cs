using System;

namespace Infragistics.Win.Pager
{
	/// <summary>The event data of a pager control's resize, raised through PagerControlResizeEventHandler.</summary>
	public class PagerControlResizeEventArgs : EventArgs
	{
	}
}
