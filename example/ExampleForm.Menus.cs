/*
 * Builds the example form's popup menus: a main menu bar with File, Edit and Long, a Recent
 * submenu, a gallery entry in File, and a context menu bound to a panel that fills the form. Each
 * tool is registered once by key in the manager's root collection and then placed by key, so Cut,
 * Copy and Paste appear in both Edit and the context menu. Bold is placed by key as well, and it
 * comes from the form's constructor, which runs before this method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class ExampleForm
	{
		/// <summary>Popup menus.</summary>
		private void AddMenus()
		{
			RootToolsCollection tools = this.toolbarsManager.Tools;

			// A menu bar with File (New, Open, Bold with its check mark, Recent with three items, a resizable gallery item), Edit and Long (60 items).
			PopupMenuTool file = new PopupMenuTool("File") { SharedProps = { Caption = "&File" } };
			PopupMenuTool recent = new PopupMenuTool("Recent") { SharedProps = { Caption = "&Recent", ToolTipText = "Files opened lately" } };
			PopupGalleryTool gallery = new PopupGalleryTool("Gallery") { SharedProps = { Caption = "&Gallery (resizable)" } };
			PopupMenuTool edit = new PopupMenuTool("Edit") { SharedProps = { Caption = "&Edit" } };
			PopupMenuTool longMenu = new PopupMenuTool("Long") { SharedProps = { Caption = "&Long" } };
			PopupMenuTool context = new PopupMenuTool("Context");
			// All six popups go into the root collection first, because "Recent" and "Gallery"
			// must exist there before File takes them by key.
			tools.AddRange(new ToolBase[] { file, recent, gallery, edit, longMenu, context });

			// "FileNew" and "FileOpen" lose their "File" prefix and gain a mnemonic, so "FileNew"
			// becomes "&New"; every other key is its own caption.
			foreach (string key in new string[] { "FileNew", "FileOpen", "Recent 1", "Recent 2", "Recent 3", "Cut", "Copy", "Paste", "Select All", "Properties" })
				tools.Add(new ButtonTool(key) { SharedProps = { Caption = key.StartsWith("File") ? "&" + key.Substring(4) : key } });

			file.Tools.AddToolRange(new string[] { "FileNew", "FileOpen", "Bold", "Recent", "Gallery" });
			// Recent starts a new group, which puts a separator between it and Bold.
			file.Tools["Recent"].InstanceProps.IsFirstInGroup = true;
			recent.Tools.AddToolRange(new string[] { "Recent 1", "Recent 2", "Recent 3" });
			edit.Tools.AddToolRange(new string[] { "Cut", "Copy", "Paste", "Select All" });
			context.Tools.AddToolRange(new string[] { "Cut", "Copy", "Paste", "Properties" });

			// Keys and captions run from "Item 1" to "Item 60".
			for (int i = 1; i <= 60; i++)
			{
				tools.Add(new ButtonTool("Item " + i) { SharedProps = { Caption = "Item " + i } });
				longMenu.Tools.AddTool("Item " + i);
			}

			// Personalized menus: Paste and Select All are hidden until the chevron or the delay shows the full menu.
			this.toolbarsManager.AlwaysShowMenusExpanded = DefaultableBoolean.False;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			edit.Tools["Paste"].InstanceProps.RecentlyUsed = false;
			edit.Tools["Select All"].InstanceProps.RecentlyUsed = false;

			UltraToolbar menuBar = new UltraToolbar("MenuBar") { DockedPosition = DockedPosition.Top, IsMainMenuBar = true, Text = "Menu Bar" };
			this.toolbarsManager.Toolbars.Add(menuBar);
			menuBar.Tools.AddToolRange(new string[] { "File", "Edit", "Long" });

			// A right click on the panel shows the context menu.
			Panel panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
			panel.Controls.Add(new Label { Text = "Right click here for the context menu", AutoSize = true, Location = new Point(10, 10) });
			this.Controls.Add(panel);
			// Bringing the panel to the front makes WinForms dock it after the other docked
			// controls, so Fill takes only the space they leave.
			panel.BringToFront();
			// The key names the popup "Context" that was added to the root tools above.
			this.toolbarsManager.SetContextMenuUltra(panel, "Context");
		}
	}
}
