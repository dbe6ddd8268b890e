using System.Drawing;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// The designer of the <see cref="UltraToolbarsDockArea"/>: lets every mouse message through to the dock area's own
	/// handling, where the manager's in-place customizer and designer buttons take it.
	/// </summary>
	internal class UltraToolbarsDockAreaDesigner : ControlDesigner
	{
		protected override bool GetHitTest( Point point )
		{
			return true;
		}
	}
}
