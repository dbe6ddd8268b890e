/*
 * Builds the ribbon example: a manager docked in the form with its ribbon shown, tabs whose groups
 * get button tools created on demand by key, a contextual tab group, the quick access toolbar, and
 * then the application menu or backstage and a gallery. AddRibbonTabsAndQat must run before
 * AddApplicationMenuAndGalleries, which inserts its Gallery tab before the last tab; that last tab
 * is the contextual Design tab. Tool clicks and quick access toolbar changes are written to the
 * console.
 */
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

			this.AddRibbonTabsAndQat();
			this.AddApplicationMenuAndGalleries(backstage);

			Console.WriteLine("Form opened");
		}

		/// <summary>Two tabs with groups of tools of every size, a button group, a launcher, a contextual tab group, the QAT.</summary>
		private void AddRibbonTabsAndQat()
		{
			Ribbon ribbon = this.toolbarsManager.Ribbon;
			RibbonTab home = ribbon.Tabs.Add("Home", "Home");
			// Paste is large, Cut, Copy and Format Painter are normal, and all four may shrink to
			// image only.
			this.AddGroup(home, "Clipboard", new[] { "Paste", "Cut", "Copy", "Format Painter" }, RibbonToolSize.Large, RibbonToolSize.Normal, RibbonToolSize.ImageOnly);
			RibbonGroup font = this.AddGroup(home, "Font", new[] { "Bold", "Italic", "Underline", "Grow Font" }, RibbonToolSize.Normal, RibbonToolSize.Normal, RibbonToolSize.ImageOnly);
			// Bold, Italic and Underline share the "Style" button group, and Grow Font, with a
			// null group, stays out of it.
			foreach (ToolBase tool in font.Tools)
				tool.InstanceProps.ButtonGroup = tool.Key == "Grow Font" ? null : "Style";
			font.Settings.DialogBoxLauncherKey = "Font Dialog";
			// The launcher refers to its tool by key only; the tool is registered among the root
			// tools but is placed in no group.
			this.toolbarsManager.Tools.Add(new ButtonTool("Font Dialog"));
			this.AddGroup(home, "Paragraph", new[] { "Align Left", "Center", "Align Right", "Bullets" }, RibbonToolSize.Large, RibbonToolSize.Normal, RibbonToolSize.Normal);
			this.AddGroup(ribbon.Tabs.Add("Insert", "Insert"), "Tables", new[] { "Table", "Picture", "Chart" }, RibbonToolSize.Large, RibbonToolSize.Normal, RibbonToolSize.Large);

			ContextualTabGroup tableTools = ribbon.ContextualTabGroups.Add("Table Tools");
			tableTools.Caption = "Table Tools";
			RibbonTab design = ribbon.Tabs.Add("Table Design", "Design");
			design.ContextualTabGroup = tableTools;
			this.AddGroup(design, "Table Styles", new[] { "Borders", "Shading" }, RibbonToolSize.Normal, RibbonToolSize.Normal, RibbonToolSize.ImageOnly);
			// The group is shown once its Design tab exists and holds a group.
			tableTools.Visible = true;

			ribbon.QuickAccessToolbar.Tools.AddToolRange(new[] { "Cut", "Copy", "Paste" });
			// Bold and Table already exist in the root tools, because the AddGroup calls above
			// created them.
			ribbon.QuickAccessToolbar.ContextMenuTools.AddToolRange(new[] { "Bold", "Table" });
			this.toolbarsManager.QuickAccessToolbarModified += delegate(object sender, QuickAccessToolbarModifiedEventArgs e)
			{
				Console.WriteLine("QuickAccessToolbarModified: " + e.QuickAccessToolbarChangeType + " " + (e.Tool != null ? e.Tool.Key : ""));
			};
		}

		/// <summary>A group whose tools (the first at its own preferred size) step down to the minimum size (never above the preferred one) as the form narrows.</summary>
		private RibbonGroup AddGroup(RibbonTab tab, string key, string[] toolKeys, RibbonToolSize first, RibbonToolSize preferred, RibbonToolSize minimum)
		{
			RibbonGroup group = tab.Groups.Add(key, key);
			foreach (string toolKey in toolKeys)
			{
				// A key that is already registered keeps its tool. Only a new key gets a button,
				// with the information icon as its small image.
				if (!this.toolbarsManager.Tools.Exists(toolKey))
					this.toolbarsManager.Tools.Add(new ButtonTool(toolKey) { SharedProps = { Caption = toolKey, AppearancesSmall = { Appearance = { Image = SystemIcons.Information.ToBitmap() } } } });
				ToolBase tool = group.Tools.AddTool(toolKey);
				// The test compares strings with the first key. In Clipboard, Paste gets Large and
				// the other three get Normal.
				tool.InstanceProps.PreferredSizeOnRibbon = toolKey == toolKeys[0] ? first : preferred;
				tool.InstanceProps.MinimumSizeOnRibbon = minimum;
			}
			return group;
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
	}
}
