using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The example's form, set up in code as a form's designer code would set it up. Its parts: this file (docked
	/// toolbars, tools, keyboard, editor tools), ExampleForm.Menus.cs (popup menus) and ExampleForm.Customize.cs
	/// (customizing, save and load).
	/// </summary>
	public partial class ExampleForm : Form
	{
		private readonly UltraToolbarsManager toolbarsManager;

		public ExampleForm(string[] args)
		{
			this.Text = "Toolbars example";
			this.ClientSize = new Size(640, 400);

			// Job 1, 2: a docked toolbar with two button tools; a click prints the tool's key.
			this.toolbarsManager = new UltraToolbarsManager();
			this.toolbarsManager.DockWithinContainer = this;

			ButtonTool newTool = new ButtonTool("New");
			newTool.SharedProps.Caption = "&New";
			ButtonTool openTool = new ButtonTool("Open");
			openTool.SharedProps.Caption = "&Open";
			this.toolbarsManager.Tools.AddRange(new ToolBase[] { newTool, openTool });

			UltraToolbar standard = new UltraToolbar("Standard");
			standard.DockedPosition = DockedPosition.Top;
			standard.Text = "Standard";
			this.toolbarsManager.Toolbars.Add(standard);
			standard.Tools.AddToolRange(new string[] { "New", "Open" });

			this.toolbarsManager.ToolClick += delegate(object sender, ToolClickEventArgs e)
			{
				Console.WriteLine("ToolClick: " + e.Tool.Key);
			};

			this.AddMenus();
			this.AddCustomizing(args);

			Console.WriteLine("Form opened");
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
	}
}
