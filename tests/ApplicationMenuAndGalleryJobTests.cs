/*
 * Tests for the ribbon's application menu (both the classic menu and the 2010 backstage) and the
 * popup gallery, driven by simulated mouse clicks on UI elements. ShowRibbon and AddGallery build
 * the ribbon, and Click presses the centre of an element and then pumps messages. MenuItemElement
 * finds the element of a menu item by tool key within one area of a menu agent. The tests read
 * element rectangles, open state and event order after each click, so elements must be laid out
 * before they are looked up. That is why each setup ends in ShowRibbon, which pumps messages after
 * showing the ribbon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class ApplicationMenuAndGalleryJobTests
	{
		/// <summary>Shows the ribbon once its tabs and menus are set up.</summary>
		internal static void ShowRibbon(UltraToolbarsManager manager)
		{
			// Callers add tabs, groups and menu tools first; the ribbon is shown last, and
			// DoEvents then lets it lay out so GetRibbonElement and GetDescendant can find its
			// elements.
			manager.Ribbon.Visible = true;
			Application.DoEvents();
		}

		/// <summary>A gallery of twenty items in three groups (8, 6, 6) with two filters, in a ribbon group.</summary>
		internal static PopupGalleryTool AddGallery(UltraToolbarsManager manager)
		{
			PopupGalleryTool gallery = new PopupGalleryTool("Gallery");
			manager.Tools.Add(gallery);
			string[] groups = { "Light", "Medium", "Dark" };
			foreach (string group in groups)
				gallery.Groups.Add(group);
			for (int i = 1; i <= 20; i++)
			{
				gallery.Items.Add("S" + i);
				// The group index comes from the item number: 1 to 8 go to Light, 9 to 14 to
				// Medium and 15 to 20 to Dark. For example, i = 15 fails i <= 14 and picks Dark,
				// so Dark holds S15 to S20.
				gallery.Groups[groups[i <= 8 ? 0 : i <= 14 ? 1 : 2]].Items.Add("S" + i);
			}
			// The All filter takes all three groups, while DarkOnly takes just Dark; the filter
			// test depends on this.
			gallery.GroupFilters.Add("All").Groups.AddRange(groups);
			gallery.GroupFilters.Add("DarkOnly").Groups.Add("Dark");
			manager.Ribbon.Tabs.Add("Gallery").Groups.Add("Styles").Tools.AddTool("Gallery");
			ShowRibbon(manager);
			// The instance read back from the ribbon group is returned, not the root tool added to
			// manager.Tools, and tests use its UIElement and MenuAgent.
			return (PopupGalleryTool)manager.Ribbon.Tabs["Gallery"].Groups["Styles"].Tools["Gallery"];
		}

		internal static void Click(UIElement element)
		{
			Rectangle rect = element.Rect;
			// The centre uses integer division; for example, Rect (10, 20, 40, 16) gives the point
			// (30, 28) in the element's control client coordinates.
			ToolbarJobTests.Click(element.Control, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
			Application.DoEvents();
		}

		private static UIElement MenuItemElement(MenuAgentBase agent, object context, string key)
		{
			// The context picks the area whose items are listed: the agent itself for the
			// backstage navigation list, or ToolAreaLeft, ToolAreaRight or FooterToolbar for the
			// classic menu. First throws if no item has the key.
			return agent.GetMenuItems(context).ToArray().First(item => item.Tool.Key == key).UIElement;
		}

		[Fact]
		public void ClickOnBackstageContentItemMakesItTheActiveContentTool()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
				NavigationMenu navigation = manager.Ribbon.ApplicationMenu2010.NavigationMenu;
				foreach (string key in new[] { "Print", "Share" })
				{
					manager.Tools.Add(new PopupControlContainerTool(key) { Control = new Panel() });
					navigation.Tools.AddTool(key);
				}
				List<string> changes = new List<string>();
				// Every change of the active content tool is recorded, so the expected Print,
				// Share shows that opening the backstage first makes Print active and the click
				// then makes Share active.
				manager.BackstageActiveContentToolChanged += (sender, e) => changes.Add(navigation.ActiveContentTool.Key);
				ShowRibbon(manager);

				Click(manager.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)));
				MenuAgentBase agent = manager.Ribbon.ApplicationMenu2010.MenuAgent;
				Click(MenuItemElement(agent, agent, "Share"));

				Assert.Equal("Share", navigation.ActiveContentTool.Key);
				Assert.Equal(new[] { "Print", "Share" }, changes);
				Assert.True(manager.Tools["Share"].Control.Visible);
				// The content tool's control is placed inside the backstage's dock area and made
				// visible.
				Assert.Same(((BackStageViewControl)agent.PopupControl).DockArea, manager.Tools["Share"].Control.Parent);
			}
		}

		[Fact]
		public void BackstageClosedByItsBackButtonGivesTheContentItsOwnSizeBackAndOpensWithItAgain()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
				ApplicationMenu2010 backstage = manager.Ribbon.ApplicationMenu2010;
				Panel panel = new Panel { Size = new Size(30, 20) };
				manager.Tools.Add(new PopupControlContainerTool("Print") { Control = panel });
				backstage.NavigationMenu.Tools.AddTool("Print");
				ShowRibbon(manager);

				// DropDown opens the backstage without a click; the back button is then found
				// inside the open popup's dock area.
				backstage.DropDown();
				Application.DoEvents();
				Click(((BackStageViewControl)backstage.MenuAgent.PopupControl).DockArea.MainUIElement.GetDescendant(typeof(ApplicationMenuBackButtonUIElement)));
				Assert.False(backstage.IsOpen);
				// Closing the backstage must neither dispose the content panel nor change its 30
				// by 20 size.
				Assert.False(panel.IsDisposed);
				Assert.Equal(new Size(30, 20), panel.Size);

				backstage.DropDown();
				Application.DoEvents();
				Assert.True(backstage.IsOpen);
				// On reopening, the same panel is placed in the backstage's dock area again.
				Assert.Same(((BackStageViewControl)backstage.MenuAgent.PopupControl).DockArea, panel.Parent);
			}
		}

		[Fact]
		public void BackstageFillsTheFormBelowTheApplicationMenuButton()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
				ShowRibbon(manager);
				UIElement button = manager.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement));

				Click(button);
				Control popup = manager.Ribbon.ApplicationMenu2010.MenuAgent.PopupControl;
				Rectangle backstage = popup.RectangleToScreen(popup.ClientRectangle);

				// Compared in screen coordinates, the backstage starts at the bottom edge of the
				// application menu button and ends at the bottom of the form's client area.
				Assert.Equal(button.Control.RectangleToScreen(button.Rect).Bottom, backstage.Top);
				Assert.Equal(form.RectangleToScreen(form.ClientRectangle).Bottom, backstage.Bottom);
			}
		}

		[Fact]
		public void BackstageNavigationColumnWidensToItsWidestItem()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "Information about this document"))
			{
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
				manager.Ribbon.ApplicationMenu2010.NavigationMenu.Tools.AddTool("Information about this document");
				ShowRibbon(manager);

				Click(manager.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)));
				MenuAgentBase agent = manager.Ribbon.ApplicationMenu2010.MenuAgent;
				UIElement item = MenuItemElement(agent, agent, "Information about this document");

				// The long key makes the navigation column grow past its minimum width, and the
				// item is at least as wide as its measured cached size.
				Assert.True(item.Parent.Rect.Width > NavigationMenu.MINITEMWIDTH);
				Assert.True(item.Rect.Width >= agent.MenuItems[0].CachedSize.Width);
			}
		}

		[Fact]
		public void ClickOnGalleryPreviewItemRaisesGalleryToolItemClick()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				PopupGalleryTool gallery = AddGallery(manager);
				List<string> clicked = new List<string>();
				manager.GalleryToolItemClick += (sender, e) => clicked.Add(e.Item.Key);

				Click(gallery.UIElement.GetDescendant(typeof(GalleryPreviewItemUIElement), gallery.Items["S2"]));

				Assert.Equal(new[] { "S2" }, clicked);
			}
		}

		[Fact]
		public void OverTheOpenDropDownThePreviewShowsNoTipAndAnItemClickClosesIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				PopupGalleryTool gallery = AddGallery(manager);
				Click(gallery.UIElement.GetDescendant(typeof(GalleryPreviewDropDownButtonUIElement)));
				// OnMouseHover is not public, so it is invoked through reflection to simulate
				// hovering over the drop-down button while the gallery is open.
				typeof(UIElement).GetMethod("OnMouseHover", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gallery.UIElement.GetDescendant(typeof(GalleryPreviewDropDownButtonUIElement)), null);
				// The manager's tooltip is read from a private field; null means no tip was ever
				// created, which also counts as no tip shown.
				Infragistics.Win.ToolTip tip = (Infragistics.Win.ToolTip)typeof(UltraToolbarsManager).GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);

				Assert.True(gallery.IsOpen);
				Assert.False(tip != null && tip.IsDisplayed);
				// A click on an in-ribbon preview item closes the open drop-down.
				Click(gallery.UIElement.GetDescendant(typeof(GalleryPreviewItemUIElement), gallery.Items["S2"]));
				Assert.False(gallery.IsOpen);
			}
		}

		[Fact]
		public void ClickOnItemOfTheOpenDropDownRaisesGalleryToolItemClickAndClosesIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				PopupGalleryTool gallery = AddGallery(manager);
				List<string> clicked = new List<string>();
				manager.GalleryToolItemClick += (sender, e) => clicked.Add(e.Item.Key);
				Click(gallery.UIElement.GetDescendant(typeof(GalleryPreviewDropDownButtonUIElement)));

				// This time the item clicked is the one inside the drop-down popup's own element
				// tree.
				Click(gallery.MenuAgent.PopupControl.ControlElement.GetDescendant(typeof(GalleryPreviewItemUIElement), gallery.Items["S2"]));

				Assert.Equal(new[] { "S2" }, clicked);
				Assert.False(gallery.IsOpen);
			}
		}

		[Fact]
		public void ScrollDownButtonScrollsOneRowAndItsTipReadsTheRow()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				PopupGalleryTool gallery = AddGallery(manager);
				GalleryPreviewButtonUIElement down = (GalleryPreviewButtonUIElement)gallery.UIElement.GetDescendant(typeof(GalleryPreviewScrollDownButtonUIElement));

				// The preview starts at row 0, so scrolling up is disabled.
				Assert.False(gallery.UIElement.GetDescendant(typeof(GalleryPreviewScrollUpButtonUIElement)).Enabled);
				Click(down);

				// CurrentRow counts from zero, while the tip text counts from one: after one
				// click, row 1 reads Row 2 of N.
				Assert.Equal(1, gallery.PreviewInfo.CurrentRow);
				Assert.True(gallery.PreviewInfo.TotalRows > 2);
				Assert.Equal(string.Format("Row 2 of {0}", gallery.PreviewInfo.TotalRows), down.GetDisplayedRowsString());
				Assert.True(gallery.UIElement.GetDescendant(typeof(GalleryPreviewScrollUpButtonUIElement)).Enabled);
			}
		}

		[Fact]
		public void DropDownFilterShowsOnlyTheGroupsOfTheChosenFilter()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar))
			{
				PopupGalleryTool gallery = AddGallery(manager);
				Click(gallery.UIElement.GetDescendant(typeof(GalleryPreviewDropDownButtonUIElement)));
				UIElement main = gallery.MenuAgent.PopupControl.ControlElement;
				main.GetDescendant(typeof(GalleryPreviewItemUIElement));

				// Before any filter is chosen, all three group captions are shown.
				Assert.Equal(3, main.ChildElements.OfType<GalleryGroupCaptionUIElement>().Count());
				Click(main.GetDescendant(typeof(GalleryFilterBarUIElement)));
				// Clicking the filter bar opens a list of filters, which becomes the popup
				// manager's current menu agent.
				MenuAgentBase filterList = manager.PopupManager.CurrentMenuAgent;
				Click(filterList.MenuItems.ToArray().First(item => ((GalleryToolFilterMenuItem)item).Filter.Key == "DarkOnly").UIElement);
				main.GetDescendant(typeof(GalleryPreviewItemUIElement));

				// Choosing a filter leaves the gallery open and reduces its content to the Dark
				// caption and its items S15 to S20.
				Assert.True(gallery.IsOpen);
				Assert.Equal(new object[] { gallery.Groups["Dark"] }, main.ChildElements.OfType<GalleryGroupCaptionUIElement>().Select(e => e.GetContext()));
				Assert.Equal(new[] { "S15", "S16", "S17", "S18", "S19", "S20" }, main.ChildElements.OfType<GalleryPreviewItemUIElement>().Select(e => e.Item.Key));
			}
		}

		[Fact]
		public void ApplicationMenuShowsTheRightAreaRightOfTheLeftAndTheFooterBelow()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Recent1", "Options"))
			{
				ApplicationMenu menu = manager.Ribbon.ApplicationMenu;
				menu.ToolAreaLeft.Tools.AddTool("New");
				menu.ToolAreaRight.Tools.AddTool("Recent1");
				menu.FooterToolbar.Tools.AddTool("Options");
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				ShowRibbon(manager);

				Click(manager.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)));
				MenuAgentBase agent = menu.MenuAgent;
				agent.PopupControl.ControlElement.GetDescendant(typeof(ApplicationMenuFooterUIElement)).GetDescendant(typeof(PopupMenuItemUIElement));
				// Each item is looked up within its own area of the menu agent: left, right and
				// footer.
				Rectangle left = MenuItemElement(agent, menu.ToolAreaLeft, "New").Rect;
				Rectangle right = MenuItemElement(agent, menu.ToolAreaRight, "Recent1").Rect;
				UIElement footer = MenuItemElement(agent, menu.FooterToolbar, "Options");

				// The right area starts at or past the left item's right edge and overlaps it
				// vertically, so the two sit side by side rather than stacked.
				Assert.True(right.Left >= left.Right && right.Top < left.Bottom);
				// The footer item starts at or below the bottom of the left area's item.
				Assert.True(footer.Rect.Top >= left.Bottom);
				Click(footer);
				Assert.Equal(new[] { "Options" }, clicked);
			}
		}
	}
}
