using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region DeadKeyInfo
	// The GetKeyboardState will reset dead keys so we need a way
	// to clear it to restore it back to normal.
	//
	internal class DeadKeyInfo
	{
		int wParam;
		int scanCode;
		byte[] keyState;

		/// <summary>
		/// The keyState array is kept by reference, so later changes made by the caller are seen
		/// when RestoreState runs.
		/// </summary>
		public DeadKeyInfo(int wParam, int scanCode, byte[] keyState)
		{
			this.wParam = wParam;
			this.scanCode = scanCode;
			this.keyState = keyState;
		}

		/// <summary>
		/// Calls ToUnicode again with the saved key to put the dead key back into the keyboard
		/// state. The output buffer holds up to 2 chars, and the result is ignored.
		/// </summary>
		public void RestoreState()
		{
			byte[] buffer = new byte[2];
			NativeWindowMethods.ToUnicodeApi(this.wParam, 
				this.scanCode, 
				this.keyState, 
				buffer, 
				2, 
				0);
		}
	}
	#endregion // DeadKeyInfo 
}
