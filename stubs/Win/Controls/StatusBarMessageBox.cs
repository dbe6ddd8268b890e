// Stand-in for the base library's status bar and message box manager.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	// A status bar.
	public partial class UltraStatusBar : StatusStrip
	{
	}
}

namespace Infragistics.Win.UltraMessageBox
{
	// Shows message boxes: handed on to the Windows Forms message box.
	public static partial class UltraMessageBoxManager
	{
		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
	}
}
