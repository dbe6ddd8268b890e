/*
 * Builds a shown form with a ribbon, then checks clicks on ribbon tools and on a minimized
 * ribbon's dropped page, the quick access toolbar's customize menu, shrinking and collapsing
 * groups, key tips, the application menu, and where the contextual caption and the top QAT row are
 * placed. CreateRibbonForm builds the same fixture for every test. Key sends each key to the
 * manager's message filter. In the key tip tests the first Alt or F10 is aimed at the ribbon form
 * and the later keys at a separate empty form, which stands for the window holding the focus while
 * key tips show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class RibbonJobTests
	{
		/// <summary>A form with a visible ribbon: a Home tab whose Clipboard group holds a large Paste and normal Cut and Copy,
		/// an Insert tab with a Table tool, a visible contextual tab group with one tab, and Cut on the QAT.</summary>
		internal static Form CreateRibbonForm(out UltraToolbarsManager manager)
		{
			Form form = new Form { ClientSize = new Size(600, 300) };
			manager = new UltraToolbarsManager();
			manager.DockWithinContainer = form;
			// The ribbon is made visible before any tab is added.
			manager.Ribbon.Visible = true;

			foreach (string key in new[] { "Paste", "Cut", "Copy", "Table" })
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key, AppearancesSmall = { Appearance = { Image = new Bitmap(16, 16) } } } });

			RibbonGroup clipboard = manager.Ribbon.Tabs.Add("Home", "Home").Groups.Add("Clipboard", "Clipboard");
			clipboard.Tools.AddToolRange(new[] { "Paste", "Cut", "Copy" });
			// Paste is made large through its instance in the Clipboard group, not on the root
			// tool.
			clipboard.Tools["Paste"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
			manager.Ribbon.Tabs.Add("Insert", "Insert").Groups.Add("Tables", "Tables").Tools.AddTool("Table");

			ContextualTabGroup contextual = manager.Ribbon.ContextualTabGroups.Add("Table Tools");
			contextual.Caption = "Table Tools";
			// The Design tab joins the contextual group before the group is made visible.
			manager.Ribbon.Tabs.Add("Design", "Design").ContextualTabGroup = contextual;
			contextual.Visible = true;

			// Cut on the QAT becomes the first item of the customize menu, which the check and
			// uncheck test relies on.
			manager.Ribbon.QuickAccessToolbar.Tools.AddTool("Cut");
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static Point Center(Rectangle rect)
		{
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		/// <summary>Presses and releases the key through the manager's own key filter, aimed at the window.</summary>
		private static void Key(UltraToolbarsManager manager, Control window, Keys key)
		{
			// Each key goes through the filter as a press and then a release, aimed at the given
			// window's handle; the filter's return value is ignored.
			IMessageFilter filter = manager;
			foreach (int msg in new[] { 0x100, 0x101 })
			{
				Message m = Message.Create(window.Handle, msg, (IntPtr)(int)key, IntPtr.Zero);
				filter.PreFilterMessage(ref m);
			}
		}

		[Fact]
		public void ClickOnRibbonToolRaisesToolClick()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				RibbonGroup clipboard = manager.Ribbon.Tabs["Home"].Groups["Clipboard"];
				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(clipboard.Tools["Copy"].UIElement.Rect));

				Assert.Equal(new[] { "Copy" }, clicked);
			}
		}

		[Fact]
		public void ClickOnToolOfMinimizedRibbonsDroppedTabPageClosesIt()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				// Minimizing shows only the tab row, so the Home page can only be reached through
				// a drop-down.
				manager.Ribbon.IsMinimized = true;
				Application.DoEvents();

				// a click on the selected tab drops its page down
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				// Finds the tab item whose context is the Home tab and clicks its centre.
				ToolbarJobTests.Click(top, Center(top.MainUIElement.GetDescendant(typeof(RibbonTabItemUIElement), manager.Ribbon.Tabs["Home"]).Rect));
				Assert.True(manager.PopupManager.IsAnyPopupOpen);
				Application.DoEvents();

				UIElement cut = manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools["Cut"].UIElement;
				// After the drop, Cut's element belongs to the dropped page's control, so the
				// click goes to that control and not to the dock area.
				ToolbarJobTests.Click(cut.Control, Center(cut.Rect));
				Assert.Equal(new[] { "Cut" }, clicked);
				Assert.False(manager.PopupManager.IsAnyPopupOpen);
			}
		}

		[Fact]
		public void QatCustomizeMenuAddsToolAndFiresQuickAccessToolbarModified()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				QuickAccessToolbar qat = manager.Ribbon.QuickAccessToolbar;
				// Adding Copy to the context menu tools offers it in the customize menu,
				// unchecked, because it is not on the QAT.
				qat.ContextMenuTools.AddTool("Copy");
				List<QuickAccessToolbarModifiedEventArgs> fired = new List<QuickAccessToolbarModifiedEventArgs>();
				manager.QuickAccessToolbarModified += (sender, e) => fired.Add(e);

				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(qat.CustomizeMenuTool.UIElement.Rect));
				MenuAgentBase menu = qat.CustomizeMenuTool.MenuAgent;
				Assert.True(menu.IsOpen);

				MenuItemBase copy = menu.MenuItems[0];
				Assert.Equal("Copy", copy.Text);
				Assert.False(copy.IsCheckedAsVisible);
				ToolbarJobTests.Click(menu.PopupControl, Center(copy.UIElement.Rect));
				Application.DoEvents();

				Assert.True(qat.Tools.Exists("Copy"));
				QuickAccessToolbarModifiedEventArgs args = Assert.Single(fired);

				// the toolbar is measured again: the added tool shows, the customize drop-down still at its end
				UIElement area = manager.GetValidDockArea(DockedPosition.Top).MainUIElement;
				UIElement added = area.GetDescendant(typeof(UIElement), qat.Tools["Copy"]);
				UIElement arrow = area.GetDescendant(typeof(QatCustomizeMenuToolUIElement));
				Assert.NotNull(added);
				Assert.NotNull(arrow);
				// The customize arrow must start at or after the right edge of the added tool.
				Assert.True(arrow.Rect.Left >= added.Rect.Right);
				Assert.Equal(QuickAccessToolbarChangeType.ToolAdded, args.QuickAccessToolbarChangeType);
				Assert.Equal("Copy", args.Tool.Key);
			}
		}

		[Fact]
		public void QatCustomizeMenuKeepsAnUncheckedToolListedAndChecksItBack()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				QuickAccessToolbar qat = manager.Ribbon.QuickAccessToolbar;
				List<QuickAccessToolbarChangeType> fired = new List<QuickAccessToolbarChangeType>();
				manager.QuickAccessToolbarModified += (sender, e) => fired.Add(e.QuickAccessToolbarChangeType);

				// First pass: Cut is checked, and clicking it removes it. Second pass: it is still
				// listed but unchecked, and clicking it adds it back, so ToolRemoved is raised
				// before ToolAdded.
				foreach (bool isChecked in new[] { true, false })
				{
					ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(qat.CustomizeMenuTool.UIElement.Rect));
					MenuAgentBase menu = qat.CustomizeMenuTool.MenuAgent;
					MenuItemBase cut = menu.MenuItems[0];
					Assert.Equal("Cut", cut.Text);
					Assert.Equal(isChecked, cut.IsCheckedAsVisible);
					ToolbarJobTests.Click(menu.PopupControl, Center(cut.UIElement.Rect));
					Application.DoEvents();
				}

				Assert.True(qat.Tools.Exists("Cut"));
				Assert.Equal(new[] { QuickAccessToolbarChangeType.ToolRemoved, QuickAccessToolbarChangeType.ToolAdded }, fired.ToArray());
			}
		}

		[Fact]
		public void NarrowRibbonShrinksToolsBeforeCollapsingTheGroup()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				RibbonGroup clipboard = manager.Ribbon.Tabs["Home"].Groups["Clipboard"];
				ToolBase paste = clipboard.Tools["Paste"];
				// A minimum of Normal means no shrinking step may take Cut below Normal.
				clipboard.Tools["Cut"].InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Normal;
				RibbonTabPageLayoutItem page = manager.Ribbon.Tabs["Home"].Layout;
				// At exactly the group's preferred width plus two group spacings, Paste stays
				// Large; one pixel less shrinks it. If the preferred width were 120 and the
				// spacing 3, 126 keeps it Large and 125 makes it Normal.
				int spacing = 2 * RibbonTabPageLayoutItem.GroupSpacing, preferred = clipboard.Layout.PreferredWidth;

				page.SetCurrentExtent(preferred + spacing);
				page.CalculateItemPositions();
				Assert.Equal(RibbonToolSize.Large, paste.SizeOnRibbonResolved);

				page.SetCurrentExtent(preferred + spacing - 1);
				page.CalculateItemPositions();
				Assert.False(clipboard.IsCollapsed);
				Assert.Equal(RibbonToolSize.Normal, paste.SizeOnRibbonResolved);
				Assert.True(clipboard.Layout.PreferredWidth < preferred);

				// step by step down to image only, never below a tool's own minimum
				while (clipboard.Layout.ShrinkTools(false))
				{
				}
				Assert.Equal(RibbonToolSize.ImageOnly, paste.SizeOnRibbonResolved);
				Assert.Equal(RibbonToolSize.Normal, clipboard.Tools["Cut"].SizeOnRibbonResolved);
				Assert.False(paste.InstanceDisplaysText);

				// collapsed at last, its tools back at their preferred sizes for its drop-down
				page.SetCurrentExtent(10);
				page.CalculateItemPositions();
				Assert.True(clipboard.IsCollapsed);
				Assert.Equal(RibbonToolSize.Large, paste.SizeOnRibbonResolved);
			}
		}

		[Fact]
		public void AltThenTabKeyTipThenToolKeyTipClicksTheTool()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			using (Form keyTipWindow = new Form())
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				// Mono gives the focus to a shown key tip window: the keys aimed at it still reach the key tips.
				// The Insert tab is not selected: its tools get their key tips once the ribbon is laid out again
				Key(manager, form, Keys.Menu);
				Assert.True(manager.AreKeyTipsShown);

				// a tab's key tip is centred on its tab, not below it over the tools
				IKeyTipProvider insertTip = Array.Find(((IKeyTipContainer)manager.Ribbon).GetKeyTipProviders(), tip => tip.Caption == "Insert");
				// Finds the Insert tab's item in the dock area, to compare its screen rectangle
				// with the key tip's location.
				UIElement insertItem = manager.GetValidDockArea(DockedPosition.Top).MainUIElement.GetDescendant(typeof(RibbonTabItemUIElement), manager.Ribbon.Tabs["Insert"]);
				Assert.Equal(ContentAlignment.MiddleCenter, insertTip.Alignment);
				Assert.True(insertItem.Control.RectangleToScreen(insertItem.Rect).Contains(insertTip.Location));
				Key(manager, keyTipWindow, Keys.I);
				Assert.Equal("Insert", manager.Ribbon.SelectedTab.Key);
				Assert.NotNull(manager.Ribbon.Tabs["Insert"].Groups["Tables"].Tools["Table"].UIElement);
				Key(manager, keyTipWindow, Keys.T);

				Assert.Equal(new[] { "Table" }, clicked);
				Assert.False(manager.AreKeyTipsShown);

				// F10 shows them as Alt does, Escape leaves
				Key(manager, form, Keys.F10);
				Assert.True(manager.AreKeyTipsShown);
				Key(manager, form, Keys.Escape);
				Assert.False(manager.AreKeyTipsShown);
			}
		}

		[Fact]
		public void EveryKeyTipOfHomeTypedInFullClicksItsTool()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			using (Form keyTipWindow = new Form())
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				// Cut and Copy share their first letter: both are numbered, so that C alone is no one's key tip
				foreach (Keys[] tip in new[] { new[] { Keys.P }, new[] { Keys.C, Keys.D1 }, new[] { Keys.C, Keys.D2 } })
				{
					Key(manager, form, Keys.Menu);
					Key(manager, keyTipWindow, Keys.H);
					foreach (Keys key in tip)
						Key(manager, keyTipWindow, key);
					Assert.False(manager.AreKeyTipsShown);
				}

				Assert.Equal(new[] { "Paste", "Cut", "Copy" }, clicked);
			}
		}

		[Fact]
		public void CollapsedGroupsToolsGetNoKeyTipsAndTakeNoNumbers()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			using (Form keyTipWindow = new Form())
			{
				List<ToolBase> clicked = new List<ToolBase>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool);

				// a second group, drawn at first, collapses when the form is narrowed
				RibbonGroup more = manager.Ribbon.Tabs["Home"].Groups.Add("More", "More");
				more.Tools.AddToolRange(new[] { "Paste", "Cut", "Copy", "Table" });
				// Large as both the preferred and the minimum size leaves More no room to shrink,
				// so narrowing the form to 200 collapses it.
				foreach (ToolBase tool in more.Tools)
					tool.InstanceProps.PreferredSizeOnRibbon = tool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
				Application.DoEvents();
				form.ClientSize = new Size(200, 300);
				Application.DoEvents();
				Assert.True(more.IsCollapsed);

				Key(manager, form, Keys.Menu);
				Key(manager, keyTipWindow, Keys.H);
				// After H, the current container is the Home tab's, and the collapsed group's
				// tools must be absent from it.
				IKeyTipProvider[] tips = manager.Ribbon.KeyTipManager.CurrentKeyTipContainer.GetKeyTipProviders();
				Assert.DoesNotContain(tips, tip => tip is ToolBase && ((ToolBase)tip).OwningRibbonGroup == more);

				// P alone is the drawn Paste's key tip: the collapsed group's Paste takes no number
				Key(manager, keyTipWindow, Keys.P);
				Assert.Equal(new[] { manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools["Paste"] }, clicked);
			}
		}

		[Fact]
		public void AltThenFileThenAnApplicationMenuItemsKeyTipClicksIt()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			using (Form keyTipWindow = new Form())
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				foreach (string key in new[] { "AppNew", "Recent1", "AppOptions" })
					manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key } });
				ApplicationMenu menu = manager.Ribbon.ApplicationMenu;
				// The application menu style is set before F is typed, so F opens the application
				// menu.
				manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu;
				menu.ToolAreaLeft.Tools.AddTool("AppNew");
				menu.ToolAreaRight.Tools.AddTool("Recent1");
				menu.FooterToolbar.Tools.AddTool("AppOptions");
				Application.DoEvents();

				// F opens the menu with its items' key tips, those of the right area and the footer too
				Key(manager, form, Keys.Menu);
				Key(manager, keyTipWindow, Keys.F);
				Assert.True(menu.IsOpen);
				IKeyTipProvider[] tips = manager.Ribbon.KeyTipManager.CurrentKeyTipContainer.GetKeyTipProviders();
				// Key tips run from the left area to the right area and then to the footer.
				Assert.Equal(new[] { "AppNew", "Recent1", "AppOptions" }, Array.ConvertAll(tips, tip => ((ToolBase)tip).Key));
				Assert.All(tips, tip => Assert.True(tip.IsVisible));

				// a letter that is no key tip does nothing; R clicks Recent1 and closes the menu
				Key(manager, keyTipWindow, Keys.Z);
				Assert.True(menu.IsOpen);
				Key(manager, keyTipWindow, Keys.R);
				Assert.Equal(new[] { "Recent1" }, clicked);
				Assert.False(menu.IsOpen);
				Assert.False(manager.AreKeyTipsShown);
			}
		}

		[Fact]
		public void ContextualTabGroupCaptionIsPlacedOverItsTabs()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				UIElement area = manager.GetValidDockArea(DockedPosition.Top).MainUIElement;
				ContextualTabGroup group = manager.Ribbon.ContextualTabGroups["Table Tools"];
				// Finds the caption element whose context is the Table Tools group.
				UIElement caption = area.GetDescendant(typeof(ContextualTabGroupCaptionUIElement), group);
				UIElement tab = area.GetDescendant(typeof(RibbonTabItemUIElement), manager.Ribbon.Tabs["Design"]);

				Assert.NotNull(caption);
				Assert.Equal(tab.Rect.Left, caption.Rect.Left);
				Assert.Equal(tab.Rect.Right, caption.Rect.Right);
				// The caption spans exactly the Design tab's width and sits entirely above it.
				Assert.True(caption.Rect.Bottom <= tab.Rect.Top);
			}
		}

		[Fact]
		public void QatAboveTheRibbonKeepsItsCustomizeArrowWhenItsToolsDoNotFit()
		{
			UltraToolbarsManager manager;

			using (Form form = CreateRibbonForm(out manager))
			{
				QuickAccessToolbar qat = manager.Ribbon.QuickAccessToolbar;
				foreach (string key in new[] { "Paste", "Copy", "Table", "Bold" })
				{
					manager.Tools.Add(new ButtonTool("Q" + key) { SharedProps = { Caption = key, AppearancesSmall = { Appearance = { Image = new Bitmap(16, 16) } } } });
					// AddOrRemoveToolByUser puts four more tools after Cut on the QAT; QBold, the
					// last one, is the tool that must be dropped for lack of room.
					qat.AddOrRemoveToolByUser("Q" + key);
				}
				Application.DoEvents();

				// the row keeps within its room, before the contextual group's caption, and ends with the customize arrow
				UIElement area = manager.GetValidDockArea(DockedPosition.Top).MainUIElement;
				UIElement row = area.GetDescendant(typeof(QatTopAreaUIElement));
				UIElement arrow = row.GetDescendant(typeof(QatCustomizeMenuToolUIElement));
				Assert.NotNull(arrow);
				Assert.True(arrow.Rect.Right <= row.Rect.Right);
				Assert.True(row.Rect.Right <= area.GetDescendant(typeof(ContextualTabGroupCaptionUIElement)).Rect.Left);
				// QBold has no element in the row, while the customize arrow is kept.
				Assert.Null(row.GetDescendant(typeof(UIElement), qat.Tools["QBold"]));
			}
		}
	}
}
