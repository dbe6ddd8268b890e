using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class ExampleForm
	{
		/// <summary>Jobs 12-14: runtime customizing, the tool context menu, saving and loading the layout.</summary>
		private void AddCustomizing(string[] args)
		{
		}
	}
}
