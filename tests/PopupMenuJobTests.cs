/*
 * Opens a File popup menu on a toolbar form, then checks what clicks, accessibility actions, focus
 * changes, deactivation, resizing, usage tracking, hovering, the wheel, check state, font and tool
 * tips do to it. CreateMenuForm builds on ToolbarJobTests.CreateForm, registers the tools and
 * returns the toolbar's instance of File. OpenByClick opens that instance, and the tests then read
 * its MenuAgent. Mouse calls the control's protected handlers directly, and Pump runs the message
 * loop for a time, so each assertion follows events that have already been processed.
 */
using System;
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
	public class PopupMenuJobTests
	{
		/// <summary>A form whose docked toolbar carries a popup menu tool "File" (the toolbar's instance) holding the given tools.</summary>
		private static Form CreateMenuForm(out UltraToolbarsManager manager, out PopupMenuTool file, params ToolBase[] menuTools)
		{
			UltraToolbar toolbar;
			// The toolbar returned here is the one the menu-bar test later fetches as "Standard".
			Form form = ToolbarJobTests.CreateForm(out manager, out toolbar);

			PopupMenuTool root = new PopupMenuTool("File") { SharedProps = { Caption = "File" } };
			manager.Tools.Add(root);
			// The menu tools are registered in the root collection before root's own collection
			// refers to their keys.
			manager.Tools.AddRange(menuTools);
			root.Tools.AddToolRange(menuTools.Select(t => t.Key).ToArray());
			// The instance returned by AddTool is the one on the toolbar, with the UIElement and
			// MenuAgent that the tests use; root itself is on no toolbar.
			file = (PopupMenuTool)toolbar.Tools.AddTool("File");
			// Lets the toolbar lay out, so file.UIElement has a rectangle before the first click.
			Application.DoEvents();
			return form;
		}

		private static Point Center(Rectangle rect)
		{
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		/// <summary>Sends a left button event (OnMouseDown, OnMouseMove, OnMouseUp) to the control's own handling, with the pointer there.</summary>
		private static void Mouse(Control control, string method, Point point)
		{
			// The pointer is placed at the same screen point as the event, so any code that reads
			// the cursor position agrees with the event arguments.
			Cursor.Position = control.PointToScreen(point);
			// Invokes the protected handler by name through reflection, with a one-click
			// left-button event and zero wheel delta.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
		}

		/// <summary>Opens File with a click on the dock area, and returns its popup control, laid out.</summary>
		private static Control OpenByClick(UltraToolbarsManager manager, PopupMenuTool file)
		{
			ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(file.UIElement.Rect));
			Application.DoEvents();

			Control popup = file.MenuAgent.PopupControl;
			// Forces pending painting, so the menu items' UIElements have rectangles before
			// callers read them.
			popup.Update();
			return popup;
		}

		[Fact]
		public void ClickOnMenuToolDropsItDownAndClickOnItemRaisesToolClick()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew"), new ButtonTool("FileOpen")))
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				Control popup = OpenByClick(manager, file);
				Assert.True(file.IsOpen);

				// Item 1 is FileOpen because the items follow the order the tools were passed in.
				ToolbarJobTests.Click(popup, Center(file.MenuAgent.MenuItems[1].UIElement.Rect));
				Application.DoEvents();

				Assert.Equal(new[] { "FileOpen" }, clicked);
				Assert.False(file.IsOpen);
			}
		}

		[Fact]
		public void DefaultActionOfAnOpenMenusItemRaisesToolClickAndClosesTheMenu()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileOpen")))
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				OpenByClick(manager, file);
				// Accessibility child 0 stands for the menu's first item, FileOpen.
				file.AccessibilityObject.GetChild(0).DoDefaultAction();
				Application.DoEvents();

				Assert.Equal(new[] { "FileOpen" }, clicked);
				Assert.False(file.IsOpen);
			}
		}

		[Fact]
		public void FocusGoesBackToTheFormWhenTheDropDownCloses()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew")))
			{
				TextBox textBox = new TextBox { Dock = DockStyle.Bottom };
				form.Controls.Add(textBox);
				form.Activate();
				textBox.Focus();
				Application.DoEvents();

				Control popup = OpenByClick(manager, file);
				// Moves the focus to the drop-down's form, so closing the menu must restore it to
				// the text box that held it before.
				popup.FindForm().Focus();
				file.ClosePopup();
				Application.DoEvents();

				Assert.True(textBox.Focused);
			}
		}

		[Fact]
		public void DeactivatingTheFormClosesTheDropDown()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew")))
			{
				OpenByClick(manager, file);

				// What Windows Forms does when another window takes the activation.
				typeof(Form).GetMethod("OnDeactivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
				Application.DoEvents();

				Assert.False(file.IsOpen);
			}
		}

		[Fact]
		public void GalleryOnAMenuGivesItAResizeHandleThatGrowsMenuAndItem()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew"), new PopupGalleryTool("Gallery")))
			{
				Control popup = OpenByClick(manager, file);
				// Single also asserts that there is exactly one resize handle.
				UIElement handle = file.MenuAgent.PopupControl.ControlElement.ChildElements.OfType<PopupMenuResizeHandleUIElement>().Single();
				MenuItemBase galleryItem = file.MenuAgent.MenuItems[1];
				Size menuSize = popup.Size;
				int itemHeight = galleryItem.UIElement.Rect.Height;

				// The grip is taken 2 pixels inside the handle's bottom-right corner, so the press
				// lands on the handle.
				Point grip = new Point(handle.Rect.Right - 2, handle.Rect.Bottom - 2);
				Mouse(popup, "OnMouseDown", grip);
				// Drags by (40, 60). The menu must grow by the same amount, and the gallery item
				// must take all the extra height: an item 100 pixels high becomes 160.
				grip.Offset(40, 60);
				Mouse(popup, "OnMouseMove", grip);
				Mouse(popup, "OnMouseUp", grip);
				popup.Update();

				Assert.Equal(new Size(menuSize.Width + 40, menuSize.Height + 60), popup.Size);
				Assert.Equal(itemHeight + 60, galleryItem.UIElement.Rect.Height);
			}
		}

		[Fact]
		public void MenuWithoutResizableItemHasNoResizeHandle()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			// The menu holds a nested menu but no gallery, so the nested menu alone must not
			// produce a handle.
			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew"), new PopupMenuTool("Recent")))
			{
				OpenByClick(manager, file);

				Assert.Empty(file.MenuAgent.PopupControl.ControlElement.ChildElements.OfType<PopupMenuResizeHandleUIElement>());
			}
		}

		[Fact]
		public void ClickedHiddenItemShowsOnNextOpenUntilUsageDataIsReset()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("Cut"), new ButtonTool("Paste")))
			{
				// With menus not always expanded, items that are not recently used are left out.
				// Paste is marked that way on File's own instance, so it has no UIElement on the
				// first open.
				manager.AlwaysShowMenusExpanded = DefaultableBoolean.False;
				file.Tools["Paste"].InstanceProps.RecentlyUsed = false;

				Control popup = OpenByClick(manager, file);
				MenuItemBase paste = file.MenuAgent.MenuItems[1];
				Assert.Null(paste.UIElement);

				// The chevron shows the full menu; clicking the hidden item makes it recently used.
				UIElement chevron = file.MenuAgent.PopupControl.ControlElement.GetDescendant(typeof(PopupMenuChevronItemUIElement));
				ToolbarJobTests.Click(popup, Center(chevron.Rect));
				popup.Update();
				ToolbarJobTests.Click(popup, Center(paste.UIElement.Rect));
				Application.DoEvents();

				// After the click, Paste counts as recently used, so it is drawn on the next open.
				OpenByClick(manager, file);
				Assert.NotNull(file.MenuAgent.MenuItems[1].UIElement);
				// The menu is closed before the dialog runs.
				file.ClosePopup();

				// The Options tab's "Reset my usage data", answered Yes, clears the click counts.
				using (CustomizeDialog dialog = new CustomizeDialog(manager, false))
				{
					// The timer ticks on the UI thread while the modal message box runs and
					// answers Yes to each modal form it finds. It stops only once a modal form is
					// present; until then it keeps ticking every 200 ms.
					Timer answer = new Timer { Interval = 200 };
					answer.Tick += delegate
					{
						foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
						{
							answer.Stop();
							open.DialogResult = DialogResult.Yes;
						}
					};
					answer.Start();
					// Calls the button's handler through reflection instead of clicking it; the
					// call returns only after the timer has answered the message box.
					typeof(CustomizeDialog).GetMethod("cmdResetUsageData_Click", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(dialog, new object[] { dialog, EventArgs.Empty });
					answer.Dispose();
				}

				OpenByClick(manager, file);
				// Once the usage data is reset, Paste is again not recently used and is left out.
				Assert.Null(file.MenuAgent.MenuItems[1].UIElement);
			}
		}

		[Fact]
		public void HoveringAnotherMenuOfTheMenuBarWhileOneIsOpenSwitchesToIt()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew")))
			{
				UltraToolbar toolbar = manager.Toolbars["Standard"];
				// Making Standard the main menu bar is what lets hovering switch from one open
				// menu to another.
				toolbar.IsMainMenuBar = true;
				PopupMenuTool edit = new PopupMenuTool("Edit") { SharedProps = { Caption = "Edit" } };
				manager.Tools.Add(edit);
				edit.Tools.AddTool("FileNew");
				// The variable is reassigned to the toolbar's instance of Edit, which has the
				// UIElement to hover over.
				edit = (PopupMenuTool)toolbar.Tools.AddTool("Edit");
				Application.DoEvents();

				OpenByClick(manager, file);
				// Only a mouse move over Edit is sent, with no click.
				Mouse(manager.GetValidDockArea(DockedPosition.Top), "OnMouseMove", Center(edit.UIElement.Rect));
				Application.DoEvents();

				Assert.False(file.IsOpen);
				Assert.True(edit.IsOpen);
			}
		}

		[Fact]
		public void WheelScrollsTheOpenMenuWhereverTheFocusIs()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			// Sixty items give the menu rows to scroll.
			using (Form form = CreateMenuForm(out manager, out file, Enumerable.Range(1, 60).Select(i => new ButtonTool("Item " + i)).ToArray()))
			{
				OpenByClick(manager, file);
				// The message targets the form, not the popup, and the wheel value sits in the
				// high word of wParam.
				Message wheel = Message.Create(form.Handle, 0x20A, new IntPtr(-120 << 16), IntPtr.Zero);

				// The filter must report the message as handled, and the index of the first shown
				// item must become 1.
				Assert.True(((IMessageFilter)manager).PreFilterMessage(ref wheel));
				Assert.Equal(1, file.MenuAgent.GetFirstItemIndex(null));
			}
		}

		[Fact]
		public void StateButtonClickedOnAMenuShowsItsCheckMarkOnTheNextOpen()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new StateButtonTool("Bold"), new ButtonTool("FileNew")))
			{
				Control popup = OpenByClick(manager, file);
				// Masks out everything but the checked bit.
				Assert.Equal((AccessibleStates)0, file.MenuAgent.MenuItems[0].AccessibilityObject.State & AccessibleStates.Checked);

				// Clicking toggles the state button, and the check mark must appear on the next
				// open.
				ToolbarJobTests.Click(popup, Center(file.MenuAgent.MenuItems[0].UIElement.Rect));
				Application.DoEvents();
				OpenByClick(manager, file);

				Assert.Equal(AccessibleStates.Checked, file.MenuAgent.MenuItems[0].AccessibilityObject.State & AccessibleStates.Checked);
			}
		}

		[Fact]
		public void MenusAreDrawnInTheToolbarsFont()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew")))
			{
				// The font is changed after the form is built, and the popup opened afterwards
				// must use it.
				form.Font = new Font(FontFamily.GenericSansSerif, 14f);

				Assert.Equal(form.Font, OpenByClick(manager, file).Font);
			}
		}

		[Fact]
		public void ToolTipOfAMenuItemGoesWithTheMenuAndNoneShowsOverAnOpenSubmenu()
		{
			UltraToolbarsManager manager;
			PopupMenuTool file;
			// Declared before the form is built so its Tools can be filled in once CreateMenuForm
			// has registered it.
			PopupMenuTool recent = new PopupMenuTool("Recent") { SharedProps = { ToolTipText = "Files opened lately" } };

			using (Form form = CreateMenuForm(out manager, out file, new ButtonTool("FileNew") { SharedProps = { ToolTipText = "Make a new file" } }, recent))
			{
				recent.Tools.AddTool("FileNew");
				Infragistics.Win.ToolTip tip = null;
				// Reads the manager's private toolTip field through reflection and caches it in
				// tip. The field is re-read on each call while it is still null, and the condition
				// stays false until a tool tip object exists and is displayed.
				Func<bool> tipShown = () => (tip = tip ?? (Infragistics.Win.ToolTip)typeof(UltraToolbarsManager)
					.GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager)) != null && tip.IsDisplayed;

				// Resting the mouse on an item shows its tool tip; closing the menu hides it.
				Control popup = OpenByClick(manager, file);
				Mouse(popup, "OnMouseMove", Center(file.MenuAgent.MenuItems[0].UIElement.Rect));
				// Tool tips appear after a delay, so the loop is pumped until the tip shows or a
				// second passes.
				Assert.True(Pump(tipShown));
				file.ClosePopup();
				Assert.False(tipShown());

				// Resting it on an item whose submenu is open shows none.
				popup = OpenByClick(manager, file);
				Point onRecent = Center(file.MenuAgent.MenuItems[1].UIElement.Rect);
				// The click opens Recent's submenu, and the mouse then rests on that same item.
				ToolbarJobTests.Click(popup, onRecent);
				Mouse(popup, "OnMouseMove", onRecent);
				// No tip should show, so Pump runs the whole second before returning false.
				Assert.False(Pump(tipShown));
			}
		}

		/// <summary>Runs the message loop until the condition holds or a second passes; returns the condition.</summary>
		private static bool Pump(Func<bool> condition)
		{
			// Deadline of one second. The loop sleeps 20 ms between passes, and the condition is
			// checked once more after the loop, so a change at the last moment still counts.
			DateTime end = DateTime.Now.AddSeconds(1);

			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}

			return condition();
		}
	}
}
