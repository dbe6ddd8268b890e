using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class RibbonForm
	{
		/// <summary>Jobs 9, 10: the application menu (2007, or the 2010 backstage) and a gallery.</summary>
		private void AddApplicationMenuAndGalleries(bool backstage)
		{
		}
	}
}
