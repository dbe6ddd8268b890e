using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class RibbonForm
	{
		/// <summary>The application menu (2007, or the 2010 backstage) and a gallery.</summary>
		private void AddApplicationMenuAndGalleries(bool backstage)
		{
			UltraToolbarsManager manager = this.toolbarsManager;
			foreach (string key in new[] { "AppNew", "AppOpen", "AppExit", "Recent1", "Recent2", "AppOptions", "BackInfo" })
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key } });

			if (backstage)
			{
				// The backstage: a button tool and two content tools, each holding a small panel.
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
				NavigationMenu navigation = manager.Ribbon.ApplicationMenu2010.NavigationMenu;
				navigation.Tools.AddTool("BackInfo");
				foreach (string key in new[] { "Print", "Share" })
				{
					Panel panel = new Panel { Size = new Size(300, 200), BackColor = key == "Print" ? Color.LightSteelBlue : Color.Khaki };
					panel.Controls.Add(new Label { Text = key + " panel", AutoSize = true, Location = new Point(10, 10) });
					manager.Tools.Add(new PopupControlContainerTool(key) { SharedProps = { Caption = key }, Control = panel });
					navigation.Tools.AddTool(key);
				}
				manager.BackstageActiveContentToolChanged += delegate
				{
					Console.WriteLine("BackstageActiveContentToolChanged: " + navigation.ActiveContentTool?.Key);
				};
			}
			else
			{
				// The 2007 application menu: commands on the left, recent items on the right, a footer button.
				ApplicationMenu menu = manager.Ribbon.ApplicationMenu;
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu;
				menu.ToolAreaLeft.Tools.AddToolRange(new[] { "AppNew", "AppOpen", "AppExit" });
				menu.ToolAreaRight.Tools.AddToolRange(new[] { "Recent1", "Recent2" });
				menu.FooterToolbar.Tools.AddTool("AppOptions");
			}

			// A gallery of twenty items in three groups, with two filters, in a ribbon group of its own.
			PopupGalleryTool gallery = new PopupGalleryTool("Gallery") { SharedProps = { Caption = "Styles" } };
			manager.Tools.Add(gallery);
			string[] groups = { "Light", "Medium", "Dark" };
			foreach (string group in groups)
				gallery.Groups.Add(group).Text = group;
			for (int i = 1; i <= 20; i++)
			{
				gallery.Items.Add("Style" + i, "S" + i);
				gallery.Groups[groups[i <= 8 ? 0 : i <= 14 ? 1 : 2]].Items.Add("Style" + i);
			}
			GalleryToolItemGroupFilter all = gallery.GroupFilters.Add("All");
			all.Text = "All styles";
			all.Groups.AddRange(groups);
			GalleryToolItemGroupFilter dark = gallery.GroupFilters.Add("DarkOnly");
			dark.Text = "Dark only";
			dark.Groups.Add("Dark");
			// Before the contextual tab group's tab: contextual tabs stand last.
			RibbonTab galleryTab = new RibbonTab("Gallery", "Gallery");
			manager.Ribbon.Tabs.Insert(manager.Ribbon.Tabs.Count - 1, galleryTab);
			RibbonGroup styles = galleryTab.Groups.Add("Styles", "Styles");
			styles.Tools.AddTool("Gallery");
			manager.GalleryToolItemClick += delegate(object sender, GalleryToolItemEventArgs e)
			{
				Console.WriteLine("GalleryToolItemClick: " + e.Item.Key);
			};
			manager.GalleryToolActiveItemChange += delegate(object sender, GalleryToolItemEventArgs e)
			{
				Console.WriteLine("GalleryToolActiveItemChange: " + e.Item.Key);
			};
		}
	}
}
