/*
 * Drives real MDI parent and child forms, each with its own toolbars manager, and checks what the
 * parent's manager shows after a child is activated, closed, clicked, picked from the window list
 * or saved with. CreateParent builds and shows the parent. CreateChild builds a child that the
 * test must Show itself, so merging starts only when the child is activated. After each Show,
 * Close or simulated input, the tests call Application.DoEvents so that activation messages reach
 * the managers before anything is asserted. The helpers register every tool key in manager.Tools
 * before any toolbar or menu refers to it by key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class MdiJobTests
	{
		/// <summary>An MDI parent whose manager has a File menu on its menu bar and a Standard toolbar with "New".</summary>
		private static Form CreateParent(out UltraToolbarsManager manager)
		{
			// The form must be an MDI container before a child can name it as MdiParent; Windows
			// Forms rejects a parent that is not.
			Form parent = new Form { IsMdiContainer = true, ClientSize = new Size(600, 400) };
			manager = new UltraToolbarsManager();
			// Binds the manager to the form, so its toolbars dock into that form's dock areas.
			manager.DockWithinContainer = parent;
			AddToolbar(manager, "Standard", "New");
			AddTools(manager, "Print", "PageSetup", "Properties");
			AddMenu(manager, "File", MenuMergeType.Default, "Print", "PageSetup", "Properties");
			// The parent's menu bar is an MdiParentMainMenuBar, and File goes onto it by key only
			// after the File menu tool has been registered.
			manager.Toolbars.Add(new MdiParentMainMenuBar("MenuBar") { DockedPosition = DockedPosition.Top });
			manager.Toolbars["MenuBar"].Tools.AddTool("File");
			// The parent is shown before returning, so children can be shown inside it straight
			// away.
			parent.Show();
			return parent;
		}

		/// <summary>A child (not shown yet) whose manager has a Standard toolbar with the tools and a menu bar with the File menu's tools.</summary>
		private static Form CreateChild(Form parent, string text, out UltraToolbarsManager manager, string[] toolKeys, params string[] menuKeys)
		{
			// The child is only attached to the parent here; the caller's Show activates it and
			// starts the merge.
			Form child = new Form { Text = text, MdiParent = parent };
			manager = new UltraToolbarsManager();
			manager.DockWithinContainer = child;
			AddToolbar(manager, "Standard", toolKeys);
			AddTools(manager, menuKeys);
			// The child's File uses MergeItems, so its items go into the parent's File menu; the
			// menu-type test checks that no second File appears on the menu bar.
			AddMenu(manager, "File", MenuMergeType.MergeItems, menuKeys);
			// The child's menu bar is a plain toolbar flagged IsMainMenuBar, whereas the parent
			// uses the MdiParentMainMenuBar type.
			AddToolbar(manager, "MenuBar", "File").IsMainMenuBar = true;
			return child;
		}

		private static void AddTools(UltraToolbarsManager manager, params string[] keys)
		{
			// Where is evaluated lazily, after each earlier Add, so a key that is already
			// registered is skipped; so is a key repeated within keys. For example, { "Save",
			// "Save" } adds one tool.
			foreach (string key in keys.Where(k => !manager.Tools.Exists(k)))
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key } });
		}

		private static void AddMenu(UltraToolbarsManager manager, string key, MenuMergeType mergeType, params string[] keys)
		{
			// The menu is registered first and then read back by key, so its items are added to
			// the registered instance; those item keys must already exist in manager.Tools.
			manager.Tools.Add(new PopupMenuTool(key) { SharedProps = { Caption = key, MergeType = mergeType } });
			((PopupMenuTool)manager.Tools[key]).Tools.AddToolRange(keys);
		}

		private static UltraToolbar AddToolbar(UltraToolbarsManager manager, string key, params string[] keys)
		{
			AddTools(manager, keys);
			// Every toolbar docks at the top, which is the dock area the click tests fetch with
			// GetValidDockArea(DockedPosition.Top).
			UltraToolbar toolbar = new UltraToolbar(key) { DockedPosition = DockedPosition.Top };
			manager.Toolbars.Add(toolbar);
			toolbar.Tools.AddToolRange(keys);
			return toolbar;
		}

		private static string[] VisibleKeys(ToolsCollectionBase tools)
		{
			// Keeps collection order and drops tools whose VisibleResolved is false, such as those
			// hidden by a merge. After Bold is merged, the parent's Standard toolbar yields {
			// "New", "Bold" }.
			return tools.Where(t => t.VisibleResolved).Select(t => t.Key).ToArray();
		}

		private static Point Center(Rectangle rect)
		{
			// Uses integer halves: a rectangle at (10, 20) sized 31 by 9 gives (25, 24).
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		[Fact]
		public void ActivatingAChildMergesItsToolbarIntoTheParentsAndClosingItTakesItAway()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				Form child = CreateChild(parent, "A", out childManager, new[] { "Bold" });
				child.Show();
				// Lets the activation that follows Show run, so the merge is complete before the
				// assertions.
				Application.DoEvents();

				Assert.Equal(new[] { "New", "Bold" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
				// While it is merged, the child's own Standard toolbar is hidden.
				Assert.False(childManager.Toolbars["Standard"].VisibleResolved);
				// All is true on an empty collection, so the key assertion above is what proves
				// that something was merged.
				Assert.True(parentManager.MergedTools.Cast<ToolBase>().All(t => t.IsMdiMergeTool && t.UnderlyingTool.ToolbarsManager == childManager));

				child.Close();
				Application.DoEvents();

				Assert.Equal(new[] { "New" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
				Assert.Empty(parentManager.MergedTools.Cast<ToolBase>());
			}
		}

		[Fact]
		public void ClosingTheActiveOfTwoChildrenMergesTheOtherOne()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				Form first = CreateChild(parent, "First", out childManager, new[] { "Bold" });
				// The out variable is overwritten, so it ends up holding the second child's
				// manager; this test does not read it.
				Form second = CreateChild(parent, "Second", out childManager, new[] { "Zoom" });
				first.Show();
				second.Show();
				Application.DoEvents();

				// Closing the active second child activates the first, so the parent must swap
				// Zoom for Bold rather than just removing Zoom.
				second.Close();
				Application.DoEvents();

				Assert.Same(first, parent.ActiveMdiChild);
				Assert.Equal(new[] { "New", "Bold" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
			}
		}

		[Fact]
		public void EachMenuMergeTypeGivesTheParentsMenuWhatItsCommentDescribes()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				// No toolbar keys are given, so only the File menu's items take part in the merge;
				// Save is new to the parent.
				Form child = CreateChild(parent, "A", out childManager, new string[0], "Save", "Print", "PageSetup", "Properties");
				childManager.Tools["Save"].SharedProps.MergeType = MenuMergeType.Add;
				childManager.Tools["Print"].SharedProps.MergeType = MenuMergeType.Replace;
				childManager.Tools["PageSetup"].SharedProps.MergeType = MenuMergeType.Remove;
				child.Show();
				Application.DoEvents();

				ToolsCollection file = ((PopupMenuTool)parentManager.Tools["File"]).Tools;
				ToolBase[] shown = file.Where(t => t.VisibleResolved).ToArray();

				// Replace and Default (a menu item with a counterpart) stand in the parent's item's place, Remove hides
				// it, Add comes last; MergeItems (File itself) merged the items into the parent's File menu.
				Assert.Equal(new[] { "Print", "Properties", "Save" }, shown.Select(t => t.Key));
				Assert.True(shown.All(t => t.IsMdiMergeTool && t.UnderlyingTool.ToolbarsManager == childManager));
				// Every item of the parent's own File menu is flagged as hidden by the merge,
				// including those that no child item replaced.
				Assert.True(file.Where(t => !t.IsMdiMergeTool).All(t => t.IsHiddenByMdiMerge));
				// MergeItems merged into the existing File menu, so the parent's menu bar still
				// holds a single tool.
				Assert.Single(parentManager.Toolbars["MenuBar"].Tools.Cast<ToolBase>());
			}
		}

		[Fact]
		public void ClickOnAMergedToolRaisesToolClickInTheChildsManager()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				Form child = CreateChild(parent, "A", out childManager, new[] { "Bold" });
				child.Show();
				Application.DoEvents();

				List<string> parentClicks = new List<string>(), childClicks = new List<string>();
				parentManager.ToolClick += (sender, e) => parentClicks.Add(e.Tool.Key);
				childManager.ToolClick += (sender, e) => childClicks.Add(e.Tool.Key);

				ToolBase bold = parentManager.Toolbars["Standard"].Tools.Cast<ToolBase>().Single(t => t.Key == "Bold");
				// Clicks the merged Bold through the parent's top dock area; the empty parent list
				// shows that only the child's manager raises the event.
				ToolbarJobTests.Click(parentManager.GetValidDockArea(DockedPosition.Top), Center(bold.UIElement.Rect));

				Assert.Equal(new[] { "Bold" }, childClicks);
				Assert.Empty(parentClicks);
			}
		}

		[Fact]
		public void WindowListListsBothChildrenAndActivatesTheOneClicked()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				// The window list tool exists only in the parent, inside a Window menu that is
				// added to the parent's menu bar.
				parentManager.Tools.Add(new MdiWindowListTool("WindowList") { CommandDisplayStyle = MdiWindowListCommandDisplayStyle.Hide });
				AddMenu(parentManager, "Window", MenuMergeType.Default, "WindowList");
				parentManager.Toolbars["MenuBar"].Tools.AddTool("Window");
				Form first = CreateChild(parent, "First", out childManager, new[] { "Bold" });
				Form second = CreateChild(parent, "Second", out childManager, new[] { "Zoom" });
				first.Show();
				second.Show();
				Application.DoEvents();

				UltraToolbarsDockArea top = parentManager.GetValidDockArea(DockedPosition.Top);
				// Read from the menu bar's tools, so it is the instance that has a UIElement and a
				// MenuAgent.
				PopupMenuTool window = (PopupMenuTool)parentManager.Toolbars["MenuBar"].Tools["Window"];
				ToolbarJobTests.Click(top, Center(window.UIElement.Rect));
				Application.DoEvents();

				MenuItemBase[] items = window.MenuAgent.MenuItems.ToArray();
				// Items are numbered in the order the children were shown. The second child was
				// shown last, so it is active and its item is checked.
				Assert.Equal(new[] { "&1 First", "&2 Second" }, items.Select(i => i.Text));
				Assert.True(items[1].IsCheckedAsVisible);

				ToolbarJobTests.Click(window.MenuAgent.PopupControl, Center(items[0].UIElement.Rect));
				Application.DoEvents();

				Assert.Same(first, parent.ActiveMdiChild);
				Assert.Equal(new[] { "New", "Bold" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
			}
		}

		[Fact]
		public void TheParentsMnemonicOpensItsMenuWhileAChildHoldsTheFocus()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				// The ampersand makes F the menu's mnemonic.
				parentManager.Tools["File"].SharedProps.Caption = "&File";
				Form child = CreateChild(parent, "A", out childManager, new[] { "Bold" });
				child.Show();
				Application.DoEvents();

				// Alt pressed and released alone, then F, each aimed at the child
				foreach (int msg in new[] { 0x104, 0x105, 0x100 })
				{
					// The last message carries Keys.F and the others Keys.Menu. Each is aimed at
					// the child's handle but fed directly to the parent manager's filter, so the
					// parent must react to keys addressed to a focused child.
					Message m = Message.Create(child.Handle, msg, (IntPtr)(int)(msg == 0x100 ? Keys.F : Keys.Menu), IntPtr.Zero);
					((IMessageFilter)parentManager).PreFilterMessage(ref m);
				}

				// Checks the menu bar's instance of File, which is the one that opens.
				Assert.True(((PopupMenuTool)parentManager.Toolbars["MenuBar"].Tools["File"]).IsOpen);
			}
		}

		[Fact]
		public void AChildActivatedByItsTitleBarIsMerged()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				Form first = CreateChild(parent, "First", out childManager, new[] { "Bold" });
				Form second = CreateChild(parent, "Second", out childManager, new[] { "Zoom" });
				first.Show();
				second.Show();
				Application.DoEvents();

				// a left button press on the first child's title bar (Mono raises its Activated, not MdiChildActivate)
				Point caption = first.PointToScreen(new Point(50, -8));
				// lParam packs the screen point with Y in the high 16 bits and X in the low 16;
				// the point (300, 150) gives 0x0096012C. The point is 8 pixels above the client
				// area, on the title bar.
				Message m = Message.Create(first.Handle, 0xA1, (IntPtr)2, (IntPtr)((caption.Y << 16) | caption.X));
				// Runs Form's own WndProc through reflection, so the message is handled at once
				// without going through the system queue.
				typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, new object[] { m });
				Application.DoEvents();

				Assert.Same(first, parent.ActiveMdiChild);
				Assert.Equal(new[] { "New", "Bold" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
			}
		}

		[Fact]
		public void ALayoutSavedWhileAChildIsMergedLeavesTheMergedToolsOut()
		{
			UltraToolbarsManager parentManager, childManager;

			using (Form parent = CreateParent(out parentManager))
			{
				Form child = CreateChild(parent, "A", out childManager, new[] { "Bold" }, "Save");
				AddToolbar(childManager, "Extra", "Zoom");
				child.Show();
				Application.DoEvents();

				System.IO.MemoryStream layout = new System.IO.MemoryStream();
				// The layout is saved while the child is merged, and the child is closed before
				// the layout is loaded. The load therefore must not bring back merged tools or the
				// child's Extra toolbar.
				parentManager.SaveAsXml(layout, true);
				child.Close();
				Application.DoEvents();
				// Rewinds the stream to the start; after saving, it is positioned at the end.
				layout.Position = 0;
				parentManager.LoadFromXml(layout);

				Assert.Equal(new[] { "Standard", "MenuBar" }, parentManager.Toolbars.Cast<UltraToolbar>().Select(t => t.Key));
				Assert.Equal(new[] { "New" }, VisibleKeys(parentManager.Toolbars["Standard"].Tools));
				Assert.Equal(new[] { "Print", "PageSetup", "Properties" }, VisibleKeys(((PopupMenuTool)parentManager.Tools["File"]).Tools));
			}
		}
	}
}
