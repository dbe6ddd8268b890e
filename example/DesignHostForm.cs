using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// "--design": the designer host stand-in, a window that does a forms designer's part and no more.
	/// </summary>
	public class DesignHostForm : Form
	{
		private readonly HostSurface surface = new HostSurface();

		public DesignHostForm()
		{
			this.Text = "Designer host";
			this.ClientSize = new Size(900, 600);

			// the designed form, the root of the surface
			this.surface.BeginLoad(typeof(Form));
			IDesignerHost host = (IDesignerHost)this.surface.GetService(typeof(IDesignerHost));
			host.RootComponent.Site.Name = "Form1";
			((Form)host.RootComponent).Text = "Designed form";
			((Form)host.RootComponent).Size = new Size(560, 420);

			// the manager through the host, so that its designer attaches and docks it within the form
			UltraToolbarsManager manager = (UltraToolbarsManager)host.CreateComponent(typeof(UltraToolbarsManager));
			((IComponentInitializer)host.GetDesigner(manager)).InitializeNewComponent(null);
			foreach (string key in new[] { "New", "Open", "Save", "Cut", "Copy" })
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key } });
			PopupMenuTool edit = new PopupMenuTool("Edit") { SharedProps = { Caption = "Edit" } };
			manager.Tools.Add(edit);
			edit.Tools.AddToolRange(new[] { "Cut", "Copy" });
			UltraToolbar toolbar = new UltraToolbar("Standard");
			manager.Toolbars.Add(toolbar);
			toolbar.Tools.AddToolRange(new[] { "New", "Open", "Save" });
			manager.Ribbon.Tabs.Add("Home").Groups.Add("Document").Tools.AddToolRange(new[] { "Open", "Edit" });
			// a gallery (its drop-down shows two groups and a filter list) and a contextual tab group, to select in place
			PopupGalleryTool gallery = new PopupGalleryTool("Gallery") { SharedProps = { Caption = "Styles" } };
			manager.Tools.Add(gallery);
			foreach (string key in new[] { "Light", "Dark" })
				gallery.Groups.Add(key).Items.Add(gallery.Items.Add(key + "1", key + " 1").Key);
			GalleryToolItemGroupFilter darkOnly = gallery.GroupFilters.Add("DarkOnly");
			darkOnly.Text = "Dark only";
			darkOnly.Groups.Add("Dark");
			manager.Ribbon.Tabs["Home"].Groups["Document"].Tools.AddTool("Gallery");
			ContextualTabGroup tableTools = manager.Ribbon.ContextualTabGroups.Add("Table Tools");
			tableTools.Caption = "Table Tools";
			tableTools.Visible = true;
			manager.Ribbon.Tabs.Add("Table").ContextualTabGroup = tableTools;
			Panel panel = (Panel)host.CreateComponent(typeof(Panel), "panel1");
			panel.SetBounds(20, 80, 200, 120);
			((Form)host.RootComponent).Controls.Add(panel);
			// a main menu and a ToolBar control, for the dialog's Import... and the Import verbs
			MainMenu mainMenu = (MainMenu)host.CreateComponent(typeof(MainMenu), "mainMenu1");
			mainMenu.MenuItems.Add("&File", new[] { new MenuItem("&Print"), new MenuItem("Print Pre&view"), new MenuItem("-"), new MenuItem("E&xit") });
			mainMenu.MenuItems.Add("&Edit", new[] { new MenuItem("&Undo"), new MenuItem("&Redo") });
			((Form)host.RootComponent).Menu = mainMenu;
			ToolBar toolBar = (ToolBar)host.CreateComponent(typeof(ToolBar), "toolBar1");
			toolBar.Buttons.AddRange(new[] { new ToolBarButton("Cut"), new ToolBarButton("Copy"), new ToolBarButton { Style = ToolBarButtonStyle.Separator }, new ToolBarButton("Bold") { Style = ToolBarButtonStyle.ToggleButton } });
			((Form)host.RootComponent).Controls.Add(toolBar);

			Control view = (Control)this.surface.View;
			view.Dock = DockStyle.Fill;
			PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 280, SelectedObject = manager };
			ISelectionService selection = (ISelectionService)host.GetService(typeof(ISelectionService));
			selection.SelectionChanged += delegate { grid.SelectedObject = selection.PrimarySelection; };

			// the verbs menu: the designer's verbs and the ribbon on or off
			MenuItem verbs = new MenuItem("&Verbs");
			foreach (DesignerVerb verb in host.GetDesigner(manager).Verbs)
				verbs.MenuItems.Add(verb.Text, delegate { verb.Invoke(); });
			verbs.MenuItems.Add("&Ribbon on/off", delegate { manager.Ribbon.Visible = !manager.Ribbon.Visible; grid.Refresh(); });
			this.Menu = new MainMenu(new[] { verbs });

			this.Controls.Add(view);
			this.Controls.Add(grid);
		}

		public DesignSurface Surface
		{
			get { return this.surface; }
		}

		/// <summary>The surface with the services the designer asks for beside those it has.</summary>
		private class HostSurface : DesignSurface
		{
			public HostSurface()
			{
				this.ServiceContainer.AddService(typeof(IMenuCommandService), new MenuCommandService(this));
				this.ServiceContainer.RemoveService(typeof(ISelectionService));
				this.ServiceContainer.AddService(typeof(ISelectionService), new HostSelectionService());
			}
		}

		/// <summary>
		/// The selection as a forms designer keeps it: any object (the manager, a tool), where Mono's holds components only.
		/// Mono's surface draws a frame round each of GetSelectedComponents and takes each for a control: it gets the controls.
		/// </summary>
		private class HostSelectionService : ISelectionService
		{
			private object[] selection = new object[0];

			public event EventHandler SelectionChanging;
			public event EventHandler SelectionChanged;

			public object PrimarySelection
			{
				get { return this.selection.Length > 0 ? this.selection[0] : null; }
			}

			public int SelectionCount
			{
				get { return this.selection.Length; }
			}

			public bool GetComponentSelected(object component)
			{
				return Array.IndexOf(this.selection, component) >= 0;
			}

			public ICollection GetSelectedComponents()
			{
				return this.selection.OfType<Control>().ToArray();
			}

			public void SetSelectedComponents(ICollection components)
			{
				this.SetSelectedComponents(components, SelectionTypes.Replace);
			}

			public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
			{
				this.SelectionChanging?.Invoke(this, EventArgs.Empty);
				this.selection = components == null ? new object[0] : components.Cast<object>().ToArray();
				this.SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
