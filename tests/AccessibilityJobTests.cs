/*
 * Tests that toolbars, menus and the ribbon expose themselves correctly to accessibility clients
 * such as screen readers. Each test builds a form, finds AccessibleObjects by name, child index,
 * navigation or hit test, acts through DoDefaultAction, and then checks the manager's events, open
 * state, roles, states or bounds. Application.DoEvents after an action lets the queued window
 * messages run, such as a popup opening or a layout pass, before the assertions read bounds or
 * IsOpen. Several tests check that a menu's items report empty bounds, or that a menu reports no
 * children, until the menu has been opened.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class AccessibilityJobTests
	{
		/// <summary>The child of the accessible object with the name.</summary>
		private static AccessibleObject Child(AccessibleObject parent, string name)
		{
			// A linear search by Name in which the first match wins, so a duplicate name gives the
			// earliest child. A missing name gives null, and the caller's next Child call then
			// fails inside GetChildCount rather than at an assertion.
			for (int i = 0; i < parent.GetChildCount(); i++)
			{
				if (parent.GetChild(i).Name == name)
					return parent.GetChild(i);
			}
			return null;
		}

		[Fact]
		public void ScreenReaderReachesToolThroughDockAreaAndClicksIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				List<string> clicked = new List<string>();
				// Keys are collected so that the final assertion proves exactly one ToolClick was
				// raised, for the right tool.
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				// Follows the path a screen reader walks: the form, the top dock area, the toolbar
				// that CreateForm makes, and then the tool.
				AccessibleObject top = Child(form.AccessibilityObject, "Top");
				AccessibleObject bar = Child(top, "Standard");
				AccessibleObject open = Child(bar, "Open");

				Assert.Equal(AccessibleRole.ToolBar, bar.Role);
				Assert.Equal(AccessibleRole.PushButton, open.Role);
				// Accessible Bounds are in screen coordinates, while a UI element's Rect is in its
				// control's client coordinates, so Rect is mapped through RectangleToScreen before
				// the comparison.
				Assert.Equal(toolbar.Tools["Open"].UIElement.Control.RectangleToScreen(toolbar.Tools["Open"].UIElement.Rect), open.Bounds);
				open.DoDefaultAction();

				Assert.Equal(new[] { "Open" }, clicked);
			}
		}

		[Fact]
		public void OpenApplicationMenuListsItsFooterToolWhichClicksThroughItsObject()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Options"))
			{
				manager.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("New");
				manager.Ribbon.ApplicationMenu.FooterToolbar.Tools.AddTool("Options");
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				ApplicationMenuAndGalleryJobTests.ShowRibbon(manager);
				AccessibleObject menu = Child(manager.Ribbon.AccessibilityObject, "File");
				// The menu's default action opens it, and DoEvents lets the popup show before its
				// children are read.
				menu.DoDefaultAction();
				Application.DoEvents();

				// Index 2 is the footer, the last of the three areas that an open application menu
				// lists.
				AccessibleObject footer = menu.GetChild(2);
				AccessibleObject options = Child(footer, "Options");
				// An offset of 2 pixels from the tool's top-left corner puts the point inside the
				// tool rather than on its edge.
				Point point = options.Bounds.Location + new Size(2, 2);

				Assert.Same(menu, footer.Parent);
				Assert.True(footer.Bounds.Contains(options.Bounds));
				// Hit testing goes one level at a time: the menu answers with its footer, and only
				// the footer answers with the tool itself.
				Assert.Same(footer, menu.HitTest(point.X, point.Y));
				Assert.Same(options, footer.HitTest(point.X, point.Y));
				options.DoDefaultAction();
				Application.DoEvents();

				Assert.Equal(new[] { "Options" }, clicked);
				// Clicking a footer tool through its accessible object also closes the application
				// menu.
				Assert.False(manager.Ribbon.ApplicationMenu.IsOpen);
			}
		}
	}
}

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class AccessibilityRulesTests
	{
		[Fact]
		public void CheckedStateButtonReportsCheckedAndDisabledToolUnavailable()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Tools.Add(new StateButtonTool("Bold"));
				toolbar.Tools.AddTool("Bold");
				((StateButtonTool)toolbar.Tools["Bold"]).Checked = true;
				manager.Tools["New"].SharedProps.Enabled = false;

				// State is a set of flags, so each assertion masks out one flag and ignores the
				// others, such as focusable.
				AccessibleStates bold = toolbar.Tools["Bold"].AccessibilityObject.State;
				AccessibleStates disabled = toolbar.Tools["New"].AccessibilityObject.State;

				Assert.Equal(AccessibleStates.Checked, bold & AccessibleStates.Checked);
				Assert.Equal(AccessibleStates.None, bold & AccessibleStates.Unavailable);
				Assert.Equal(AccessibleStates.Unavailable, disabled & AccessibleStates.Unavailable);
				Assert.Equal(AccessibleStates.None, disabled & AccessibleStates.Checked);
			}
		}

		[Fact]
		public void OpenMenuItemsReachedThroughTheMenuToolReportBounds()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				PopupMenuTool file = new PopupMenuTool("File");
				manager.Tools.Add(file);
				file.Tools.AddTool("New");
				toolbar.Tools.AddTool("File");
				Application.DoEvents();

				AccessibleObject menu = toolbar.Tools["File"].AccessibilityObject;
				// The item is taken while the menu is still closed, and its Bounds are empty then;
				// the same object must report real bounds once the menu opens.
				AccessibleObject item = menu.Navigate(AccessibleNavigation.FirstChild);
				Assert.Equal(Rectangle.Empty, item.Bounds);

				menu.DoDefaultAction();
				Application.DoEvents();

				Assert.True(((PopupMenuTool)toolbar.Tools["File"]).IsOpen);
				Assert.False(item.Bounds.IsEmpty);
				Assert.Equal("New", item.Name);
				menu.DoDefaultAction();
			}
		}

		[Fact]
		public void ToolbarNavigatesToAndHitTestsItsTools()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				AccessibleObject bar = toolbar.AccessibilityObject;
				AccessibleObject open = toolbar.Tools["Open"].AccessibilityObject;

				Assert.Same(toolbar.Tools["New"].AccessibilityObject, bar.Navigate(AccessibleNavigation.FirstChild));
				Assert.Same(open, bar.Navigate(AccessibleNavigation.LastChild));
				// A point 2 pixels inside the tool's bounds hits the tool, while a point 2 pixels
				// to its left is outside them, and the tool answers null there rather than naming
				// a sibling.
				Assert.Same(open, bar.HitTest(open.Bounds.X + 2, open.Bounds.Y + 2));
				Assert.Null(open.HitTest(open.Bounds.X - 2, open.Bounds.Y + 2));
			}
		}

		[Fact]
		public void SubmenuInOpenMenuOpensThroughItsObject()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Tools.Add(new PopupMenuTool("File"));
				manager.Tools.Add(new PopupMenuTool("Recent"));
				((PopupMenuTool)manager.Tools["File"]).Tools.AddTool("Recent");
				((PopupMenuTool)manager.Tools["Recent"]).Tools.AddTool("New");
				toolbar.Tools.AddTool("File");
				Application.DoEvents();

				AccessibleObject file = toolbar.Tools["File"].AccessibilityObject;
				file.DoDefaultAction();
				Application.DoEvents();
				// With File open, child 0 is the Recent submenu, whose own default action opens
				// it.
				AccessibleObject recent = file.GetChild(0);
				recent.DoDefaultAction();
				Application.DoEvents();

				Assert.False(recent.Navigate(AccessibleNavigation.FirstChild).Bounds.IsEmpty);
				file.DoDefaultAction();
			}
		}

		[Fact]
		public void ApplicationMenuIsNamedAsItsButtonAndListsItsAreasWhileOpen()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("New");
				ApplicationMenuAndGalleryJobTests.ShowRibbon(manager);
				// Child 0 of the ribbon is the application menu, named after its File button.
				AccessibleObject menu = manager.Ribbon.AccessibilityObject.GetChild(0);

				Assert.Equal("File", menu.Name);
				Assert.Same(manager.Ribbon.AccessibilityObject, menu.Parent);
				menu.DoDefaultAction();
				Application.DoEvents();

				// There are three children even though only the left area has a tool; the first
				// child of the first area is the New tool.
				Assert.Equal(3, menu.GetChildCount());
				Assert.Same(menu, menu.GetChild(0).Parent);
				Assert.False(menu.GetChild(0).GetChild(0).Bounds.IsEmpty);
				menu.DoDefaultAction();
			}
		}

		/// <summary>A ribbon form with a tab, a group with a tool, and a backstage with two content items.</summary>
		private static Form CreateRibbonForm(out UltraToolbarsManager manager)
		{
			Form form = new Form { ClientSize = new Size(600, 400) };
			manager = new UltraToolbarsManager();
			// Docking within the form creates the dock areas that the ribbon and its tabs are laid
			// out in.
			manager.DockWithinContainer = form;
			manager.Ribbon.Visible = true;
			manager.Tools.Add(new ButtonTool("Paste"));
			manager.Tools.Add(new PopupMenuTool("Info"));
			manager.Tools.Add(new PopupMenuTool("Recent"));
			RibbonGroup group = manager.Ribbon.Tabs.Add("Home").Groups.Add("Clipboard");
			group.Tools.AddTool("Paste");
			manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu2010;
			// Info and Recent are popup menu tools, so the 2010 backstage lists them as content
			// items.
			manager.Ribbon.ApplicationMenu2010.NavigationMenu.Tools.AddToolRange(new[] { "Info", "Recent" });
			// The form is shown and messages are pumped so that handles and layout exist before
			// the tests read bounds.
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void NavigationMenuOfButtonsAloneAnswersAHitBesideItsItemsWithNothing()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				NavigationMenu navigation = manager.Ribbon.ApplicationMenu2010.NavigationMenu;
				// Clearing the navigation menu removes Info and Recent, which leaves a plain
				// ButtonTool as the only item.
				navigation.Tools.Clear();
				navigation.Tools.AddTool("Paste");

				// The screen point (-5, -5) lies outside every item, and the answer is null.
				Assert.Null(navigation.AccessibilityObject.HitTest(-5, -5));
			}
		}

		[Fact]
		public void RibbonTabAnswersBoundsOfItsTabItem()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				AccessibleObject tab = manager.Ribbon.Tabs["Home"].AccessibilityObject;

				// The Home tab comes after the application menu, which is child 0.
				Assert.Same(tab, manager.Ribbon.AccessibilityObject.GetChild(1));
				Assert.False(tab.Bounds.IsEmpty);
				// The top dock area's origin with the form's client size, mapped to the screen,
				// serves as an outer bound that the tab's bounds must fall inside.
				Assert.True(manager.GetValidDockArea(DockedPosition.Top).RectangleToScreen(new Rectangle(Point.Empty, form.ClientSize)).Contains(tab.Bounds));
			}
		}

		[Fact]
		public void BackstageContentItemShowsItsContentAndBackButtonClosesIt()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				ApplicationMenu2010 backstage = manager.Ribbon.ApplicationMenu2010;
				AccessibleObject menu = manager.Ribbon.AccessibilityObject.GetChild(0);
				menu.DoDefaultAction();
				Application.DoEvents();

				Assert.True(backstage.IsOpen);
				// The open backstage lists two children, the back button and the navigation menu;
				// once closed, it lists none.
				Assert.Equal(2, menu.GetChildCount());

				AccessibleObject back = menu.GetChild(0);
				AccessibleObject navigation = menu.GetChild(1);
				Assert.Equal(AccessibleRole.PushButton, back.Role);
				Assert.False(back.Bounds.IsEmpty);
				Assert.Equal(AccessibleStates.None, back.State & AccessibleStates.Invisible);

				// On opening, the first navigation item, Info, is the active content tool.
				Assert.Same(backstage.NavigationMenu.Tools["Info"], backstage.NavigationMenu.ActiveContentTool);
				// Child 1 of the navigation menu is Recent, and its default action makes it active
				// with no DoEvents needed.
				navigation.GetChild(1).DoDefaultAction();
				Assert.Same(backstage.NavigationMenu.Tools["Recent"], backstage.NavigationMenu.ActiveContentTool);

				back.DoDefaultAction();
				Application.DoEvents();

				Assert.False(backstage.IsOpen);
				Assert.Equal(0, menu.GetChildCount());
			}
		}
	}
}
