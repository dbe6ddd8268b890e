using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// Jobs 15, 16 ("--design"): the designer host stand-in, a window that does a forms designer's part and no more.
	/// </summary>
	public class DesignHostForm : Form
	{
		public DesignHostForm()
		{
			this.Text = "Designer host";
			this.ClientSize = new Size(900, 600);
		}
	}
}
