using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>"--mdi": an MDI parent whose children's toolbars and menus merge into its own.</summary>
	public class MdiParentForm : Form
	{
		private readonly UltraToolbarsManager toolbarsManager;

		public MdiParentForm()
		{
			this.Text = "MDI example";
			this.IsMdiContainer = true;
			this.ClientSize = new Size(800, 500);

			// The parent's menu bar (an MdiParentMainMenuBar: a maximized child's system menu and caption buttons
			// join it) with File and Window (the list of children), and a Standard toolbar.
			this.toolbarsManager = new UltraToolbarsManager();
			this.toolbarsManager.DockWithinContainer = this;
			MdiForms.AddTools(this.toolbarsManager, "Parent", "New", "Open", "Print", "PageSetup", "Properties", "Exit", "Recent1");
			MdiForms.AddMenu(this.toolbarsManager, "Recent", "&Recent", MenuMergeType.Default, "Recent1");
			MdiForms.AddMenu(this.toolbarsManager, "File", "&File", MenuMergeType.Default, "Print", "PageSetup", "Properties", "Recent", "Exit");
			this.toolbarsManager.Tools.Add(new MdiWindowListTool("WindowList"));
			MdiForms.AddMenu(this.toolbarsManager, "Window", "&Window", MenuMergeType.Default, "WindowList");

			MdiParentMainMenuBar menuBar = new MdiParentMainMenuBar("MenuBar") { DockedPosition = DockedPosition.Top, Text = "Menu Bar" };
			this.toolbarsManager.Toolbars.Add(menuBar);
			menuBar.Tools.AddToolRange(new string[] { "File", "Window" });
			MdiForms.AddToolbar(this.toolbarsManager, "Standard", "New", "Open");
			this.toolbarsManager.ToolClick += MdiForms.PrintToolClick;

			this.Load += delegate
			{
				new MdiChildForm("Child A", "Bold", "Italic") { MdiParent = this }.Show();
				new MdiChildForm("Child B", "Zoom") { MdiParent = this }.Show();
			};
		}
	}

	/// <summary>An MDI child whose MdiMergeable manager has a Standard toolbar and a menu bar with a File menu.</summary>
	public class MdiChildForm : Form
	{
		public MdiChildForm(string text, params string[] toolKeys)
		{
			this.Text = text;
			this.ClientSize = new Size(360, 200);

			UltraToolbarsManager manager = new UltraToolbarsManager { MdiMergeable = true };
			manager.DockWithinContainer = this;
			MdiForms.AddTools(manager, text, toolKeys);
			MdiForms.AddToolbar(manager, "Standard", toolKeys);

			// File merges its items into the parent's File menu, one item of each MenuMergeType.
			MdiForms.AddTools(manager, text, "Save", "Recent2");
			MdiForms.AddTools(manager, text, "Print", "PageSetup", "Properties");
			manager.Tools["Save"].SharedProps.MergeType = MenuMergeType.Add;
			manager.Tools["PageSetup"].SharedProps.MergeType = MenuMergeType.Remove;
			manager.Tools["Print"].SharedProps.MergeType = MenuMergeType.Replace;
			MdiForms.AddMenu(manager, "Recent", "&Recent", MenuMergeType.MergeItems, "Recent2");
			MdiForms.AddMenu(manager, "File", "&File", MenuMergeType.MergeItems, "Save", "Print", "PageSetup", "Properties", "Recent");

			UltraToolbar menuBar = MdiForms.AddToolbar(manager, "MenuBar", "File");
			menuBar.IsMainMenuBar = true;
			manager.ToolClick += MdiForms.PrintToolClick;
		}
	}

	internal static class MdiForms
	{
		/// <summary>Adds a button tool a key, captioned with the key and the form's name.</summary>
		internal static void AddTools(UltraToolbarsManager manager, string formName, params string[] keys)
		{
			foreach (string key in keys)
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key + " (" + formName + ")" } });
		}

		internal static void AddMenu(UltraToolbarsManager manager, string key, string caption, MenuMergeType mergeType, params string[] keys)
		{
			PopupMenuTool menu = new PopupMenuTool(key) { SharedProps = { Caption = caption, MergeType = mergeType } };
			manager.Tools.Add(menu);
			menu.Tools.AddToolRange(keys);
		}

		internal static UltraToolbar AddToolbar(UltraToolbarsManager manager, string key, params string[] keys)
		{
			UltraToolbar toolbar = new UltraToolbar(key) { DockedPosition = DockedPosition.Top, Text = key };
			manager.Toolbars.Add(toolbar);
			toolbar.Tools.AddToolRange(keys);
			return toolbar;
		}

		/// <summary>Prints ToolClick with the form whose manager raised it.</summary>
		internal static void PrintToolClick(object sender, ToolClickEventArgs e)
		{
			Control container = ((UltraToolbarsManager)sender).DockWithinContainer;
			Console.WriteLine("ToolClick: " + e.Tool.Key + " in the manager of " + (container != null ? container.Text : "?"));
		}
	}
}
