using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class ExampleForm
	{
		/// <summary>Job 4: popup menus.</summary>
		private void AddMenus()
		{
		}
	}
}
