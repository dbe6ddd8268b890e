using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>Job 18 ("--mdi"): an MDI parent whose children's toolbars and menus merge into its own.</summary>
	public class MdiParentForm : Form
	{
		public MdiParentForm()
		{
			this.Text = "MDI example";
			this.IsMdiContainer = true;
			this.ClientSize = new Size(800, 500);
		}
	}
}
