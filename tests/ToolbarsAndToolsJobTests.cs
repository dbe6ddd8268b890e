/*
 * End-to-end tests of toolbars, menus, keyboard mode and editor tools, each run on a form from
 * ToolbarJobTests.CreateForm. Mouse input goes through protected Control handlers, key messages go
 * through the manager's IMessageFilter, and mnemonics go through its private ProcessMnemonic, all
 * by reflection. Results are read back from ToolClick, ToolbarModified and ToolEditError handlers
 * and from the manager's ActiveTool, popups and tool state. Several tests rely on an order of
 * steps: edit mode is entered by a click before typing, and Alt down then Alt up enters keyboard
 * mode before letter or arrow keys are sent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class ToolbarsAndToolsJobTests
	{
		/// <summary>
		/// Integer centre of an element's rect: (10, 4, 25, 22) gives (22, 15).
		/// </summary>
		private static Point Center(UIElement element)
		{
			Rectangle r = element.Rect;
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>
		/// Calls any protected one-argument mouse handler of Control by name, such as OnMouseMove
		/// or OnMouseDoubleClick, which the shared Click helper does not cover.
		/// </summary>
		private static void Invoke(Control control, string method, MouseEventArgs args)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
		}

		/// <summary>Sends a key message through the manager's own key filter.</summary>
		private static bool Key(UltraToolbarsManager manager, Control target, int msg, Keys key)
		{
			// Reading target.Handle creates the window if needed. The key code travels in WParam
			// and LParam is zero.
			Message m = Message.Create(target.Handle, msg, (IntPtr)(int)key, IntPtr.Zero);
			// A true result means the manager consumed the message, so the form would not see it.
			// Tests use false to show keyboard mode is over.
			return ((IMessageFilter)manager).PreFilterMessage(ref m);
		}

		/// <summary>Sends a mnemonic (Alt and the letter) to the manager, as a form's key handling hands it on.</summary>
		private static void Mnemonic(UltraToolbarsManager manager, Keys key)
		{
			// The overload is chosen by its single Keys parameter, and its return value is
			// ignored.
			typeof(UltraToolbarsManager).GetMethod("ProcessMnemonic", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Keys) }, null).Invoke(manager, new object[] { key });
		}

		/// <summary>Clicks the item of an open menu whose text (without mnemonic marks) is the one given.</summary>
		private static void ClickMenuItem(UltraToolbarsManager manager, string text)
		{
			// The loop works on a copy of the open popups, so the click below cannot disturb the
			// enumeration.
			foreach (Control popup in manager.PopupControls.ToArray())
			{
				foreach (UIElement element in Descendants(((PopupControlBase)popup).ControlElement))
				{
					PopupMenuItemUIElement item = element as PopupMenuItemUIElement;

					// Removing every "&" lets "&Open" match "Open". The first match in popup order
					// wins.
					if (item != null && item.MenuItem.Text.Replace("&", "") == text)
					{
						ToolbarJobTests.Click(popup, Center(item));
						Application.DoEvents();
						return;
					}
				}
			}

			// Failing loudly here makes a missing menu item show up as a test failure rather than
			// as a silent no-op.
			throw new InvalidOperationException("No open menu item " + text);
		}

		/// <summary>Captions New "&amp;New", docks a main menu bar below the toolbar with a menu "&amp;" + key holding the given tools, and returns the menu bar's instance.</summary>
		private static PopupMenuTool AddMenuBar(UltraToolbarsManager manager, string key, params string[] items)
		{
			manager.Tools["New"].SharedProps.Caption = "&New";
			// With the caption "&" + key, "File" becomes "&File", so Alt+F opens it.
			manager.Tools.Add(new PopupMenuTool(key) { SharedProps = { Caption = "&" + key } });
			((PopupMenuTool)manager.Tools[key]).Tools.AddToolRange(items);
			UltraToolbar menuBar = new UltraToolbar("MenuBar") { DockedPosition = DockedPosition.Top, IsMainMenuBar = true };
			manager.Toolbars.Add(menuBar);
			PopupMenuTool menu = (PopupMenuTool)menuBar.Tools.AddTool(key);
			// Pumping messages lays out the new bar so its tools get elements.
			Application.DoEvents();
			return menu;
		}

		private static IEnumerable<UIElement> Descendants(UIElement element)
		{
			// Children are verified first so the list read below is current, even for elements not
			// yet built.
			element.VerifyChildElements();

			// Pre-order, depth-first walk over a copy of each child list.
			foreach (UIElement child in element.ChildElements.ToElementArray())
			{
				yield return child;

				foreach (UIElement grandChild in Descendants(child))
					yield return grandChild;
			}
		}

		[Fact]
		public void TwoToolbarsDockedInOneRowBothGetElements()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				manager.Tools.Add(new ButtonTool("Find") { SharedProps = { Caption = "Find" } });
				// Both toolbars share row 0, and column 1 puts the second one after the first.
				toolbar.DockedRow = 0;
				UltraToolbar second = new UltraToolbar("Second") { DockedPosition = DockedPosition.Top, DockedRow = 0, DockedColumn = 1 };
				manager.Toolbars.Add(second);
				second.Tools.AddTool("Find");
				Application.DoEvents();

				UIElement open = toolbar.Tools["Open"].UIElement;
				UIElement find = second.Tools["Find"].UIElement;

				Assert.NotNull(open);
				Assert.NotNull(find);
				// Separate parents show that each toolbar built its own element, yet they share
				// one row height and the second one starts past the first.
				Assert.NotSame(open.Parent, find.Parent);
				Assert.Equal(open.Rect.Y, find.Rect.Y);
				Assert.True(find.Rect.X > open.Rect.Right);
			}
		}

		[Fact]
		public void StateButtonTogglesOnEachClick()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Tools.Add(new StateButtonTool("Bold") { SharedProps = { Caption = "Bold" } });
				toolbar.Tools.AddTool("Bold");
				Application.DoEvents();

				List<bool> checks = new List<bool>();
				// ToolClick sees Checked after the toggle, so the first click records true and the
				// second records false.
				manager.ToolClick += (sender, e) => checks.Add(((StateButtonTool)e.Tool).Checked);
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);

				ToolbarJobTests.Click(top, Center(toolbar.Tools["Bold"].UIElement));
				ToolbarJobTests.Click(top, Center(toolbar.Tools["Bold"].UIElement));

				Assert.Equal(new[] { true, false }, checks);
			}
		}

		[Fact]
		public void EachStyleDrawsTheDockAreaInItsOwnColour()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				List<Color> colours = new List<Color>();

				// Each style is applied in turn and the dock area is redrawn into a bitmap.
				foreach (ToolbarStyle style in new[] { ToolbarStyle.VisualStudio2005, ToolbarStyle.Office2007, ToolbarStyle.Office2010, ToolbarStyle.Office2013 })
				{
					manager.Style = style;
					Application.DoEvents();

					using (Bitmap bitmap = new Bitmap(top.Width, top.Height))
					{
						top.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
						// The sample point is near the right edge at half height, for example
						// (398, 13) for a 400 by 26 area, away from the single tool.
						colours.Add(bitmap.GetPixel(top.Width - 2, top.Height / 2));
					}
				}

				// Equal counts mean the set dropped nothing, so all four sampled colours differ.
				Assert.Equal(colours.Count, new HashSet<Color>(colours).Count);
			}
		}

		[Fact]
		public void ShortcutAndMnemonicClickTheToolAndEndKeyboardMode()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				manager.Tools["New"].SharedProps.Shortcut = Shortcut.CtrlN;
				manager.Tools["Open"].SharedProps.Caption = "&Open";
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);

				// The manager reports Ctrl+N as handled because it matches New's shortcut.
				Assert.True(manager.ProcessShortcutKey(Keys.Control | Keys.N));

				// Alt pressed and released alone, then the mnemonic letter
				Key(manager, top, 0x104, Keys.Menu);
				Key(manager, top, 0x105, Keys.Menu);
				// After a lone Alt, keyboard mode is on and a tool is marked active.
				Assert.NotNull(manager.ActiveTool);
				// O is the mnemonic of "&Open", so the key is consumed and Open is clicked.
				Assert.True(Key(manager, top, 0x100, Keys.O));

				Assert.Equal(new[] { "New", "Open" }, clicked);
				Assert.Null(manager.ActiveTool);
				// Clicking through keyboard mode clears both the active tool and the toolbar
				// holding capture.
				Assert.Null(manager.ToolbarWithCapture);
				// keyboard mode is off: the arrow keys go to the form again
				Assert.False(Key(manager, top, 0x100, Keys.Right));

				// Alt, Right, Enter clicks the second tool and ends the same way
				Key(manager, top, 0x104, Keys.Menu);
				Key(manager, top, 0x105, Keys.Menu);
				// Right moves the mark from New to Open, and Enter then clicks the marked tool.
				Key(manager, top, 0x100, Keys.Right);
				Assert.True(Key(manager, top, 0x100, Keys.Enter));
				Assert.Equal(new[] { "New", "Open", "Open" }, clicked);
				Assert.Null(manager.ActiveTool);
				Assert.False(Key(manager, top, 0x100, Keys.Right));
			}
		}

		[Fact]
		public void DraggedToolbarFloatsAndItsCaptionDoubleClickDocksIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				// The grab point is 3 pixels in from the toolbar's left edge at mid height.
				Point grab = new Point(toolbar.UIElement.Rect.X + 3, toolbar.UIElement.Rect.Y + toolbar.UIElement.Rect.Height / 2);

				Invoke(top, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, grab.X, grab.Y, 0));
				// The real cursor is moved as well as the event arguments, both to point (200,
				// 200), converted to screen coordinates for the cursor.
				Cursor.Position = form.PointToScreen(new Point(200, 200));
				Invoke(top, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 200, 200, 0));
				Invoke(top, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 200, 200, 0));
				Application.DoEvents();

				// Releasing the mouse away from the dock area leaves the toolbar floating in its
				// own visible window.
				Assert.Equal(DockedPosition.Floating, toolbar.DockedPosition);
				Form window = toolbar.FloatingWindow;
				Assert.True(window.Visible);

				Point caption = new Point(10, 10);
				// The caption point (10, 10) is in the floating window's client coordinates. A
				// click precedes the double click as real input would.
				ToolbarJobTests.Click(window, caption);
				Invoke(window, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, caption.X, caption.Y, 0));
				Application.DoEvents();

				Assert.Equal(DockedPosition.Top, toolbar.DockedPosition);
				// Docking back at the top rebuilds the tool elements.
				Assert.NotNull(toolbar.Tools["Open"].UIElement);
			}
		}

		[Fact]
		public void CloseButtonOfAFloatingToolbarHidesItAndRaisesToolbarModifiedWithVisible()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				List<ToolbarChangeType> changes = new List<ToolbarChangeType>();
				// The handler is attached before Float, and the single-change assertion below
				// shows that floating itself recorded no change.
				manager.ToolbarModified += (sender, e) => changes.Add(e.ToolbarChangeType);
				toolbar.Float(form.PointToScreen(new Point(200, 200)));
				Application.DoEvents();
				Form window = toolbar.FloatingWindow;
				// The window's private mainElement field is read by reflection to reach the close
				// button element.
				UIElement main = (UIElement)typeof(FloatingToolbarWindowBase).GetField("mainElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);

				ToolbarJobTests.Click(window, Center(main.GetDescendant(typeof(FloatingToolbarCloseButtonUIElement))));
				Application.DoEvents();

				Assert.False(toolbar.Visible);
				// Exactly one change is recorded, and it is Visible.
				Assert.Equal(ToolbarChangeType.Visible, Assert.Single(changes));
			}
		}

		[Fact]
		public void AddOrRemoveButtonsHidesAToolAndResetToolbarBringsItBack()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				UIElement quickCustomize = toolbar.UIElement.GetDescendant(typeof(QuickCustomizeToolUIElement));

				// Clicking the quick customize element opens its menu, and the items below are
				// then clicked by their texts.
				ToolbarJobTests.Click(top, Center(quickCustomize));
				Application.DoEvents();
				ClickMenuItem(manager, "Add or Remove Buttons");
				// Clicking Open in the Add or Remove Buttons submenu hides that tool on this
				// toolbar.
				ClickMenuItem(manager, "Open");

				Assert.False(toolbar.Tools["Open"].VisibleResolved);

				ClickMenuItem(manager, "Reset Toolbar");

				Assert.True(toolbar.Tools["Open"].VisibleResolved);
				// Reset Toolbar restores the hidden tool and leaves no popup open.
				Assert.False(manager.PopupManager.IsAnyPopupOpen);
			}
		}

		[Fact]
		public void MaskedToolTakesDigitsRefusesLettersAndAClickElsewhereEndsEditMode()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Tools.Add(new MaskedEditTool("Phone") { MaskInput = "###-####" });
				toolbar.Tools.AddTool("Phone");
				Application.DoEvents();

				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				MaskedEditTool phone = (MaskedEditTool)toolbar.Tools["Phone"];
				// The click puts the tool in edit mode, which gives it a MaskedTextBox editor.
				ToolbarJobTests.Click(top, Center(phone.UIElement));
				MaskedTextBox box = (MaskedTextBox)phone.Editor;

				MethodInfo process = typeof(Control).GetMethod("ProcessKeyEventArgs", BindingFlags.Instance | BindingFlags.NonPublic);
				// Each character is sent as a message through the box's own key processing. With
				// the mask "###-####", the letter is refused and the seven digits fill "555-1234".
				foreach (char c in "555a1234")
					process.Invoke(box, new object[] { Message.Create(box.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });

				// Clicking another tool ends edit mode and commits the masked text.
				ToolbarJobTests.Click(top, Center(toolbar.Tools["New"].UIElement));

				Assert.False(phone.IsInEditMode);
				Assert.Equal("555-1234", phone.Text);
			}
		}

		/// <summary>A masked tool on a toolbar in edit mode, the given characters typed into its editor.</summary>
		private static MaskedEditTool TypeIntoMaskedTool(UltraToolbarsManager manager, UltraToolbar toolbar, string mask, string typed)
		{
			// The key is fixed as "Phone", so each manager can take this helper only once.
			manager.Tools.Add(new MaskedEditTool("Phone") { MaskInput = mask });
			toolbar.Tools.AddTool("Phone");
			Application.DoEvents();

			MaskedEditTool phone = (MaskedEditTool)toolbar.Tools["Phone"];
			ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(phone.UIElement));
			MaskedTextBox box = (MaskedTextBox)phone.Editor;

			MethodInfo process = typeof(Control).GetMethod("ProcessKeyEventArgs", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (char c in typed)
				process.Invoke(box, new object[] { Message.Create(box.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });

			return phone;
		}

		[Fact]
		public void IncompleteMaskedInputKeepsTheOldValueWhenAClickEndsEditMode()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				int errors = 0;
				manager.ToolEditError += (sender, e) => errors++;
				// Typing "12" into the mask "000-0000" leaves it incomplete, so leaving edit mode
				// raises ToolEditError once.
				MaskedEditTool phone = TypeIntoMaskedTool(manager, toolbar, "000-0000", "12");

				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(toolbar.Tools["New"].UIElement));

				Assert.False(phone.IsInEditMode);
				Assert.Equal(1, errors);
				// The tool keeps the value it had before editing.
				Assert.Equal("", phone.Text);
			}
		}

		[Fact]
		public void CancelledExitFromEditModeKeepsTheToolEditingAndTheClickGoesNowhere()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				int clicks = 0;
				manager.ToolClick += (sender, e) => clicks++;
				// Cancelling the exit keeps the editor open. The click meant to leave it is then
				// not passed on to New, so no ToolClick is raised.
				manager.BeforeToolExitEditMode += (sender, e) => e.Cancel = true;
				MaskedEditTool phone = TypeIntoMaskedTool(manager, toolbar, "###-####", "555");

				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(toolbar.Tools["New"].UIElement));

				Assert.True(phone.IsInEditMode);
				Assert.Equal(0, clicks);
			}
		}

		[Fact]
		public void ComboBoxToolDropsDownOnlyFromItsArrow()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				ComboBoxTool styles = new ComboBoxTool("Styles");
				styles.ValueList.ValueListItems.Add(ToolbarStyle.Office2007, "Office2007");
				manager.Tools.Add(styles);
				toolbar.Tools.AddTool("Styles");
				Application.DoEvents();

				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				ToolBase instance = toolbar.Tools["Styles"];
				EditorToolUIElement element = (EditorToolUIElement)instance.UIElement;
				Rectangle edit = element.EditAreaRect;

				// The click lands 5 pixels into the edit area, away from the arrow.
				ToolbarJobTests.Click(top, new Point(edit.X + 5, edit.Y + edit.Height / 2));
				Assert.False(((ComboBox)instance.Editor).DroppedDown);

				// Edit mode is left first, so the arrow click starts from a tool that is not
				// editing.
				manager.ForceExitEditMode(false);
				Rectangle arrow = element.DropDownArrowRect;
				ToolbarJobTests.Click(top, new Point(arrow.X + arrow.Width / 2, arrow.Y + arrow.Height / 2));
				// The editor is read again after the second click rather than reused.
				ComboBox combo = (ComboBox)instance.Editor;

				Assert.True(combo.DroppedDown);
				// The list is closed so an open drop-down does not outlive the test's form.
				combo.DroppedDown = false;
			}
		}

		[Fact]
		public void AltOrAMnemonicLeavesTheToolBeingTypedInAsAClickDoes()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				manager.Tools["New"].SharedProps.Caption = "&New";
				int clicks = 0;
				manager.ToolClick += (sender, e) => clicks++;
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				MaskedEditTool phone = TypeIntoMaskedTool(manager, toolbar, "###-####", "5551234");

				// Alt alone: keyboard mode takes over from the editor, which keeps what was typed
				Key(manager, top, 0x104, Keys.Menu);
				Key(manager, top, 0x105, Keys.Menu);
				// The Alt key messages end edit mode without discarding the typed value.
				Assert.False(phone.IsInEditMode);
				Assert.Equal("555-1234", phone.Text);
				// Escape is consumed while keyboard mode is on, and it leaves that mode.
				Assert.True(Key(manager, top, 0x100, Keys.Escape));

				// Alt+N while typing again: New is clicked and the editor is left the same way
				ToolbarJobTests.Click(top, Center(phone.UIElement));
				Assert.True(phone.IsInEditMode);
				// Alt+N is sent while the editor has edit mode again, and it both clicks New and
				// ends editing.
				Mnemonic(manager, Keys.N);

				Assert.Equal(1, clicks);
				Assert.False(phone.IsInEditMode);
			}
		}

		[Fact]
		public void MnemonicsReachEveryToolbarAgainOnceAMenuOpenedByItsMnemonicIsClosed()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				PopupMenuTool file = AddMenuBar(manager, "File", "Open");
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);

				// Alt+F, Escape, Escape, then Alt+N
				Mnemonic(manager, Keys.F);
				Assert.True(file.IsOpen);
				Key(manager, top, 0x100, Keys.Escape);
				// The two Escapes close the menu and end keyboard mode. Alt+N must still reach New
				// on the other toolbar afterwards.
				Key(manager, top, 0x100, Keys.Escape);
				Assert.False(file.IsOpen);
				Mnemonic(manager, Keys.N);

				Assert.Equal(new[] { "New" }, clicked);
			}
		}

		[Fact]
		public void KeysAimedAtAFloatingToolbarsWindowReachTheManager()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				manager.Tools["New"].SharedProps.Shortcut = Shortcut.F2;
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				toolbar.DockedPosition = DockedPosition.Floating;
				Application.DoEvents();

				// The message carries the floating window's handle, yet the manager's filter still
				// matches F2 to New.
				Assert.True(Key(manager, toolbar.FloatingWindow, 0x100, Keys.F2));
				Assert.Equal(new[] { "New" }, clicked);
			}
		}

		[Fact]
		public void AMenuItemClickedInKeyboardModeEndsIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				manager.Tools["Open"].SharedProps.Caption = "&Open";
				PopupMenuTool file = AddMenuBar(manager, "File", "Open");
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);

				// Alt alone, F, O, then Alt+N
				Key(manager, top, 0x104, Keys.Menu);
				Key(manager, top, 0x105, Keys.Menu);
				// In keyboard mode F opens File, and O then clicks Open inside the menu.
				Key(manager, top, 0x100, Keys.F);
				Assert.True(file.IsOpen);
				Key(manager, top, 0x100, Keys.O);
				// Alt+N afterwards still works, so clicking the menu item ended keyboard mode.
				Mnemonic(manager, Keys.N);

				Assert.Equal(new[] { "Open", "New" }, clicked);
			}
		}

		[Fact]
		public void AMnemonicSharedByToolsOfTwoToolbarsGoesOnToTheNextAndEscapeEndsTheMark()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				// "Style &list" and "&Long" from AddMenuBar both use L as their mnemonic.
				manager.Tools.Add(new ButtonTool("List") { SharedProps = { Caption = "Style &list" } });
				UltraToolbar editors = new UltraToolbar("Editors") { DockedPosition = DockedPosition.Top };
				manager.Toolbars.Add(editors);
				editors.Tools.AddTool("List");
				PopupMenuTool longMenu = AddMenuBar(manager, "Long", "New");
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);
				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);

				// Alt+L marks Style list, a second Alt+L opens Long
				Mnemonic(manager, Keys.L);
				// The first Alt+L only marks List as the active tool and does not click it.
				Assert.Equal("List", manager.ActiveTool.Key);
				// A second Alt+L moves on to the next tool with that mnemonic, the Long menu, and
				// opens it.
				Mnemonic(manager, Keys.L);
				Assert.True(longMenu.IsOpen);
				Key(manager, top, 0x100, Keys.Escape);

				// Alt+L, Escape, Alt+N
				Mnemonic(manager, Keys.L);
				// Escape ends the mark on List, so the following Alt+N clicks only New.
				Assert.True(Key(manager, top, 0x100, Keys.Escape));
				Mnemonic(manager, Keys.N);

				Assert.Equal(new[] { "New" }, clicked);
			}
		}
	}
}
