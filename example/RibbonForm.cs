using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The ribbon form ("--ribbon"): ribbon, key tips and quick access toolbar (this file); application menus, the
	/// backstage ("--backstage") and galleries (RibbonForm.Menus.cs).
	/// </summary>
	public partial class RibbonForm : Form
	{
		private readonly UltraToolbarsManager toolbarsManager;

		public RibbonForm(bool backstage)
		{
			this.Text = "Ribbon example";
			this.ClientSize = new Size(800, 500);

			this.toolbarsManager = new UltraToolbarsManager();
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.Ribbon.Visible = true;
			this.toolbarsManager.ToolClick += delegate(object sender, ToolClickEventArgs e)
			{
				Console.WriteLine("ToolClick: " + e.Tool.Key);
			};

			this.AddApplicationMenuAndGalleries(backstage);

			Console.WriteLine("Form opened");
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
	}
}
