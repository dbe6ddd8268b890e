using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The example's form, set up in code as a form's designer code would set it up.
	/// </summary>
	public class ExampleForm : Form
	{
		public ExampleForm()
		{
			this.Text = "Toolbars example";
			this.ClientSize = new Size(640, 400);
			Console.WriteLine("Form opened");
		}
	}
}
