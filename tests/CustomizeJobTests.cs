/*
 * Exercises the toolbar manager's runtime customize mode and its layout saving and loading, with
 * xUnit facts that drive real controls rather than calling the customizer directly. Helpers open
 * the customize dialog, read private fields by reflection and invoke the protected mouse handlers,
 * so the manager's own press, drag and release code runs. Application.DoEvents after each step
 * lets queued window messages run before the asserts. Layout tests write to a MemoryStream and
 * load it into a fresh manager, then compare the restored tools, toolbars and settings with what
 * was changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class CustomizeJobTests
	{
		/// <summary>
		/// Walks from the runtime type up through every base type, because GetField with NonPublic
		/// on one type does not return private fields declared in its base classes; returns the
		/// value of the first match, or null when no type in the chain declares the name.
		/// </summary>
		private static object Field(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

				if (field != null)
					return field.GetValue(target);
			}

			return null;
		}

		/// <summary>Sends a mouse message of the button to the control at the point, through its own mouse handling.</summary>
		private static void Mouse(Control control, string message, MouseButtons button, Point point)
		{
			// The lookup on typeof(Control) finds the virtual base method, and Invoke dispatches
			// to the override of the control's runtime type, so the control's own handling runs
			// without a real window message; the click count is 1 and the wheel delta 0. DoEvents
			// then runs whatever the handler posted.
			typeof(Control).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, point.X, point.Y, 0) });
			Application.DoEvents();
		}

		private static Point Centre(Rectangle rect)
		{
			// Integer division rounds down, e.g. a rect at (10,20) sized 25 by 9 gives (10+12,
			// 20+4) = (22,24).
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		private static string[] Keys(UltraToolbar toolbar)
		{
			// Keys come back in toolbar order, which the order assertions depend on.
			return toolbar.Tools.Cast<ToolBase>().Select(t => t.Key).ToArray();
		}

		/// <summary>Opens the customize dialog and right clicks the tool on the top dock area.</summary>
		private static Form CustomizeAndRightClick(UltraToolbarsManager manager, ToolBase tool)
		{
			// The dialog must be open before the right click, so that the click reaches the
			// customizer's context menu and not the tool's own action.
			manager.ShowCustomizeDialog();
			Application.DoEvents();

			UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
			// The tool's element rect is used as a point on the top dock area, so the tool must
			// sit on a toolbar docked at the top.
			ToolbarJobTests.Click(top, Centre(tool.UIElement.Rect), MouseButtons.Right);
			// The owner form is returned so the caller's using block disposes the dialog.
			return (Form)manager.Customizer.DialogOwner;
		}

		/// <summary>The open tool context menu of the customizer: its manager, and a click on its entry.</summary>
		private static UltraToolbarsManager ClickContextMenuEntry(UltraToolbarsManager manager, string key)
		{
			// Two hops: the customizer's private internalToolbarsManager field holds an object
			// whose own field of that name holds the manager that shows the context menus; Field
			// searches base types, so the declaring class of either field does not matter.
			UltraToolbarsManager menus = (UltraToolbarsManager)Field(Field(manager.Customizer, "internalToolbarsManager"), "internalToolbarsManager");
			// The right click must already have opened the menu, or the NotNull assert fails here.
			PopupControlBase popup = menus.CurrentPopupControl;
			Assert.NotNull(popup);

			// Menu item elements sit two levels below the popup's control element; First throws if
			// no item's tool has the key, which fails the test.
			PopupMenuItemUIElement item = popup.ControlElement.ChildElements.Cast<UIElement>()
				.SelectMany(e => e.ChildElements.Cast<UIElement>()).OfType<PopupMenuItemUIElement>().First(e => e.MenuItem.Tool.Key == key);
			ToolbarJobTests.Click(popup, Centre(item.Rect));
			Application.DoEvents();
			return menus;
		}

		[Fact]
		public void WhileCustomizingARightClickOnAToolOpensItsContextMenuAndDeleteRemovesIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			using (Form dialog = CustomizeAndRightClick(manager, toolbar.Tools["Open"]))
			{
				// The right click alone makes Open the tool being customized, before any menu
				// entry is chosen.
				Assert.Same(toolbar.Tools["Open"], manager.ToolBeingCustomized);
				ClickContextMenuEntry(manager, "delete");

				// Delete removes only the right-clicked instance, leaving New.
				Assert.Equal(new[] { "New" }, Keys(toolbar));
			}
		}

		[Fact]
		public void NameTypedInTheContextMenuRenamesTheTool()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			using (Form dialog = CustomizeAndRightClick(manager, toolbar.Tools["Open"]))
			{
				UltraToolbarsManager menus = ClickContextMenuEntry(manager, "name");
				// Choosing the name entry puts that entry's tool into edit mode; its editor is a
				// Control whose Text is set directly.
				Control editor = (Control)menus.ToolInEditMode.Editor;
				editor.Text = "Browse";
				// Enter is sent through the protected OnKeyDown, so the editor's own key handling
				// commits the text.
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { new KeyEventArgs(System.Windows.Forms.Keys.Enter) });
				Application.DoEvents();

				Assert.Equal("Browse", toolbar.Tools["Open"].CaptionResolved);
				// Committing the name also closes the context menu.
				Assert.Null(menus.CurrentPopupControl);
			}
		}

		[Fact]
		public void BeginAGroupInTheContextMenuStartsAGroupAtTheTool()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			using (Form dialog = CustomizeAndRightClick(manager, toolbar.Tools["Open"]))
			{
				ClickContextMenuEntry(manager, "begin_a_group");

				Assert.True(toolbar.Tools["Open"].IsFirstInGroupResolved);
			}
		}

		[Fact]
		public void WhileCustomizingAPressOnAToolbarsGrabHandleSelectsItInTheToolbarsList()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				// The second toolbar is also docked at the top, so its grab handle lies on the
				// same dock area used for the press.
				UltraToolbar second = new UltraToolbar("Second") { DockedPosition = DockedPosition.Top };
				manager.Toolbars.Add(second);
				second.Tools.AddTool("New");
				manager.ShowCustomizeDialog();
				Application.DoEvents();

				using (Form dialog = (Form)manager.Customizer.DialogOwner)
				{
					UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
					Point handle = Centre(second.UIElement.GetDescendant(typeof(GrabHandleUIElement)).Rect);
					Cursor.Position = top.PointToScreen(handle);
					ToolbarJobTests.Click(top, handle);

					// The toolbars list holds ToolbarListWrapper items; the selected one must wrap
					// the toolbar whose handle was pressed.
					Assert.Same(second, ((ToolbarListWrapper)((ListBox)Field(dialog, "lstToolbars")).SelectedItem).Toolbar);
				}
			}
		}

		/// <summary>Puts an Edit menu (Cut, Copy) on the toolbar and opens the customize dialog, which it returns.</summary>
		private static Form CustomizeWithEditMenu(UltraToolbarsManager manager, UltraToolbar toolbar, out PopupMenuTool root, out PopupMenuTool edit)
		{
			// Cut and Copy are added to the manager before the menu lists them by key; root is the
			// manager's Edit tool, while edit is the instance placed on the toolbar.
			root = new PopupMenuTool("Edit");
			manager.Tools.AddRange(new ToolBase[] { root, new ButtonTool("Cut"), new ButtonTool("Copy") });
			root.Tools.AddToolRange(new[] { "Cut", "Copy" });
			edit = (PopupMenuTool)toolbar.Tools.AddTool("Edit");
			manager.ShowCustomizeDialog();
			Application.DoEvents();
			return (Form)manager.Customizer.DialogOwner;
		}

		/// <summary>Drags the tool from its place on the top dock area and releases it at the screen point.</summary>
		private static void DragTool(UltraToolbarsManager manager, ToolBase tool, Point screenPoint)
		{
			UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
			// The press must start a drag of this tool, as asserted next.
			Mouse(top, "OnMouseDown", MouseButtons.Left, Centre(tool.UIElement.Rect));
			Assert.Same(tool, manager.ToolBeingDragged);

			Cursor.Position = screenPoint;
			// The release carries Point.Empty and goes to the dialog, so the only drop location
			// given is the cursor position set just before.
			Mouse((Form)manager.Customizer.DialogOwner, "OnMouseUp", MouseButtons.Left, Point.Empty);
		}

		[Fact]
		public void CommandDraggedFromTheDialogOntoAToolbarIsAddedThereAndTheDialogCloses()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				manager.Tools.Add(new ButtonTool("Cut"));
				manager.ShowCustomizeDialog();
				Application.DoEvents();
				Form dialog = (Form)manager.Customizer.DialogOwner;
				ListBox commands = (ListBox)Field(dialog, "lstCommands");
				// Each command list item is a ToolWrapper; the index of Cut in that list is the
				// row pressed below.
				int cut = commands.Items.Cast<object>().Select(i => ((ToolWrapper)i).Tool.Key).ToList().IndexOf("Cut");
				commands.SelectedIndex = cut;

				// Pressing a command row makes the dialog take mouse capture, which is why the
				// release below goes to the dialog.
				Mouse(commands, "OnMouseDown", MouseButtons.Left, Centre(commands.GetItemRectangle(cut)));
				Assert.True(dialog.Capture);
				Rectangle open = toolbar.Tools["Open"].UIElement.Rect;
				// Two pixels inside Open's top-left corner puts the drop before Open, giving New,
				// Cut, Open.
				Cursor.Position = manager.GetValidDockArea(DockedPosition.Top).PointToScreen(new Point(open.Left + 2, open.Top + 2));
				Mouse(dialog, "OnMouseUp", MouseButtons.Left, Point.Empty);

				Assert.Equal(new[] { "New", "Cut", "Open" }, Keys(toolbar));
				// After the drop no tool is left being dragged.
				Assert.Null(manager.ToolBeingDragged);
				((Button)Field(dialog, "cmdClose")).PerformClick();
				Application.DoEvents();
				Assert.False(manager.Customizing);
			}
		}

		[Fact]
		public void ToolClickedStaysDraggedWithinItsToolbarMovesAndOffEveryToolbarIsRemoved()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open", "Save"))
			{
				manager.ShowCustomizeDialog();
				Application.DoEvents();

				using ((Form)manager.Customizer.DialogOwner)
				{
					UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
					// Dropping Open on its own centre leaves the order unchanged.
					DragTool(manager, toolbar.Tools["Open"], top.PointToScreen(Centre(toolbar.Tools["Open"].UIElement.Rect)));
					Assert.Equal(new[] { "New", "Open", "Save" }, Keys(toolbar));

					Rectangle newRect = toolbar.Tools["New"].UIElement.Rect;
					// Save dropped one pixel inside New's top-left corner moves ahead of New:
					// Save, New, Open.
					DragTool(manager, toolbar.Tools["Save"], top.PointToScreen(new Point(newRect.Left + 1, newRect.Top + 1)));
					Assert.Equal(new[] { "Save", "New", "Open" }, Keys(toolbar));

					// A form point the test takes to be off every toolbar; New dropped there is
					// removed.
					DragTool(manager, toolbar.Tools["New"], form.PointToScreen(new Point(200, 250)));
					Assert.Equal(new[] { "Save", "Open" }, Keys(toolbar));
				}
			}
		}

		[Fact]
		public void PressOnAMenuToolOpensItsMenuAndPressOnAnItemCustomizesItsToolThere()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				PopupMenuTool root, edit;

				using (Form dialog = CustomizeWithEditMenu(manager, toolbar, out root, out edit))
				{
					UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
					// The cursor is placed on Edit as well as pressed there, then released in
					// place; a press and release without movement opens the menu.
					Cursor.Position = top.PointToScreen(Centre(edit.UIElement.Rect));
					Mouse(top, "OnMouseDown", MouseButtons.Left, Centre(edit.UIElement.Rect));
					Mouse(dialog, "OnMouseUp", MouseButtons.Left, Point.Empty);
					Assert.True(edit.IsOpen);

					Control popup = edit.MenuAgent.PopupControl;
					// Update paints the popup now, so the menu items' elements and rects are
					// current before they are read.
					popup.Update();
					// Index 1 is Copy, the second of the Cut, Copy order set in
					// CustomizeWithEditMenu.
					MenuItemBase copy = edit.MenuAgent.MenuItems[1];
					Cursor.Position = popup.PointToScreen(Centre(copy.UIElement.Rect));
					Mouse(popup, "OnMouseDown", MouseButtons.Left, Centre(copy.UIElement.Rect));
					Mouse(dialog, "OnMouseUp", MouseButtons.Left, Point.Empty);

					Assert.True(copy.IsBeingCustomized);
					// The customized tool is Copy inside the manager's Edit menu definition, and
					// the menu stays open while it is customized.
					Assert.Same(root.Tools["Copy"], manager.ToolBeingCustomized);
					Assert.True(edit.IsOpen);
				}
			}
		}

		[Fact]
		public void MenuToolDroppedOnItsOwnOpenMenuStaysWhereItWas()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				PopupMenuTool root, edit;

				using (Form dialog = CustomizeWithEditMenu(manager, toolbar, out root, out edit))
				{
					UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
					// Here the press alone opens the menu, and the release is given over Copy in
					// that same menu.
					Mouse(top, "OnMouseDown", MouseButtons.Left, Centre(edit.UIElement.Rect));
					Assert.True(edit.IsOpen);

					Control popup = edit.MenuAgent.PopupControl;
					popup.Update();
					Cursor.Position = popup.PointToScreen(Centre(edit.MenuAgent.MenuItems[1].UIElement.Rect));
					Mouse(dialog, "OnMouseUp", MouseButtons.Left, Point.Empty);

					// Edit is not moved into its own menu; the toolbar still holds New, Edit.
					Assert.Equal(new[] { "New", "Edit" }, Keys(toolbar));
				}
			}
		}

		[Fact]
		public void ResetStateBringsBackTheToolsAsSetUpInOrder()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open", "Save"))
			{
				// Cut exists only in the manager, so InsertTool can add it to the toolbar by key.
				manager.Tools.Add(new ButtonTool("Cut"));
				manager.ShowCustomizeDialog();
				Application.DoEvents();

				using ((Form)manager.Customizer.DialogOwner)
				{
					DragTool(manager, toolbar.Tools["Open"], form.PointToScreen(new Point(200, 250)));
					toolbar.Tools.InsertTool(0, "Cut");
					// ResetState undoes both the removal of Open and the insertion of Cut,
					// restoring the toolbar's set-up order.
					toolbar.ResetState();

					Assert.Equal(new[] { "New", "Open", "Save" }, Keys(toolbar));
				}
			}
		}

		[Fact]
		public void ResetStateClearsAToolsTextOnlyAndBeginAGroup()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			using (Form dialog = CustomizeAndRightClick(manager, toolbar.Tools["Open"]))
			{
				ClickContextMenuEntry(manager, "text_only_always");
				// Opens the context menu on Open again for the second entry.
				CustomizeAndRightClick(manager, toolbar.Tools["Open"]);
				ClickContextMenuEntry(manager, "begin_a_group");
				Assert.Equal(ToolDisplayStyle.TextOnlyAlways, toolbar.Tools["Open"].DisplayStyleResolved);

				toolbar.ResetState();

				// After ResetState the text-only style and the group start are both cleared.
				Assert.NotEqual(ToolDisplayStyle.TextOnlyAlways, toolbar.Tools["Open"].DisplayStyleResolved);
				Assert.False(toolbar.Tools["Open"].IsFirstInGroupResolved);
			}
		}

		[Fact]
		public void LayoutSavedToAMissingFolderOrLoadedFromAMissingFileShowsTheErrorMessage()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			using (CustomizeDialogLoadSave dialog = new CustomizeDialogLoadSave(manager))
			{
				// A GUID-named folder under the temp path that does not exist, so saving fails on
				// the folder and loading fails on the missing file.
				string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "layout.dat");
				foreach (bool save in new[] { true, false })
				{
					((RadioButton)Field(dialog, save ? "opSave" : "opLoad")).Checked = true;
					((TextBox)Field(dialog, "txtFilename")).Text = missing;
					int messages = 0;
					// Answer runs the button's click while its timer hands each top form to the
					// delegate, which counts it and dismisses it with OK; a count of exactly one
					// means one message box per attempt.
					DesignTimeJobTests.Answer(() => DesignTimeJobTests.Click(dialog, "cmdLoadSave"), delegate(Form message)
					{
						messages++;
						message.DialogResult = DialogResult.OK;
					});

					Assert.Equal(1, messages);
				}
			}
		}

		/// <summary>Saves the manager's layout and loads it into a new manager on a new form.</summary>
		private static UltraToolbarsManager RoundTrip(UltraToolbarsManager manager, bool xml, bool saveCustomizations)
		{
			// Rewinding to 0 is needed because saving leaves the stream at its end, where loading
			// would read nothing.
			MemoryStream stream = new MemoryStream();

			if (xml)
				manager.SaveAsXml(stream, saveCustomizations);
			else
				manager.SaveAsBinary(stream, saveCustomizations);

			stream.Position = 0;
			// The loaded manager is not sited on any form; the layout alone fills its tools and
			// toolbars.
			UltraToolbarsManager loaded = new UltraToolbarsManager();

			if (xml)
				loaded.LoadFromXml(stream);
			else
				loaded.LoadFromBinary(stream);

			return loaded;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ChangedLayoutSavedAndLoadedIntoANewManagerComesBack(bool xml)
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open", "Cut"))
			{
				// Each change below (hidden tool, group start, text, floating, hiding setting,
				// shared caption) is checked one by one after the round trip.
				toolbar.Tools["Open"].CustomizedVisible = DefaultableBoolean.False;
				toolbar.Tools["Cut"].InstanceProps.IsFirstInGroup = true;
				toolbar.Text = "Mine";
				// Floating the toolbar at that point makes the loaded toolbar report Floating.
				toolbar.Float(new Point(300, 300));
				manager.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
				manager.Tools["New"].SharedProps.Caption = "Create";

				UltraToolbarsManager loaded = RoundTrip(manager, xml, true);

				Assert.Equal(new[] { "New", "Open", "Cut" }, new[] { loaded.Tools[0].Key, loaded.Tools[1].Key, loaded.Tools[2].Key });
				Assert.Equal("Mine", loaded.Toolbars["Standard"].Text);
				Assert.Equal(DockedPosition.Floating, loaded.Toolbars["Standard"].DockedPosition);
				Assert.Equal(DefaultableBoolean.False, loaded.ToolbarSettings.AllowHiding);
				Assert.Equal(DefaultableBoolean.False, loaded.Toolbars["Standard"].Tools["Open"].CustomizedVisible);
				Assert.True(loaded.Toolbars["Standard"].Tools["Cut"].InstanceProps.IsFirstInGroup);
				Assert.Equal("Create", loaded.Toolbars["Standard"].Tools["New"].CaptionResolved);
			}
		}

		[Fact]
		public void LayoutSavedWithoutCustomizationsLeavesThemOut()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				toolbar.Tools["Open"].CustomizedVisible = DefaultableBoolean.False;
				toolbar.Tools["New"].CustomizedCaption = "Renamed";

				// With saveCustomizations false, the hidden flag comes back Default and the
				// caption New, not Renamed.
				UltraToolbarsManager loaded = RoundTrip(manager, true, false);

				Assert.Equal(DefaultableBoolean.Default, loaded.Toolbars["Standard"].Tools["Open"].CustomizedVisible);
				Assert.Equal("New", loaded.Toolbars["Standard"].Tools["New"].CaptionResolved);
				// The original manager reports SavingCustomizations true after this save.
				Assert.True(manager.SavingCustomizations);
			}
		}

		[Fact]
		public void RootToolKeyChangedIsItsToolbarInstancesKeyAndALayoutKeepsTheTool()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				// Renaming the root tool's key also renames the toolbar's instance, and a round
				// trip finds the tool under NewDoc with its caption New.
				manager.Tools["New"].Key = "NewDoc";

				Assert.Equal(new[] { "NewDoc", "Open" }, Keys(toolbar));
				Assert.Equal("New", RoundTrip(manager, true, true).Toolbars["Standard"].Tools["NewDoc"].CaptionResolved);
			}
		}

		[Fact]
		public void LoadFromXmlOfXmlThatHoldsNoLayoutThrows()
		{
			MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<notalayout/>"));

			// Well-formed XML whose root is not a layout is refused with a SerializationException.
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new UltraToolbarsManager().LoadFromXml(stream));
		}

		[Fact]
		public void ListToolItemsAndComboBoxValuesSurviveARoundTrip()
		{
			UltraToolbarsManager manager = new UltraToolbarsManager();
			ListTool list = new ListTool("Windows");
			// Item "a" (First) is checked, item "b" (Second) is not; index 1 selects Second.
			list.ListToolItems.Add("a", "First", true);
			list.ListToolItems.Add("b", "Second");
			list.SelectedItemIndex = 1;
			ComboBoxTool combo = new ComboBoxTool("Zoom") { DropDownStyle = DropDownStyle.DropDownList };
			combo.ValueList.ValueListItems.Add(100, "100%");
			manager.Tools.AddRange(new ToolBase[] { list, combo, new PopupColorPickerTool("Colour") { Color = Color.Red } });

			UltraToolbarsManager loaded = RoundTrip(manager, true, true);
			ListTool loadedList = (ListTool)loaded.Tools["Windows"];
			ComboBoxTool loadedCombo = (ComboBoxTool)loaded.Tools["Zoom"];

			Assert.Equal(new[] { "First", "Second" }, new[] { loadedList.ListToolItems[0].Text, loadedList.ListToolItems[1].Text });
			Assert.True(loadedList.ListToolItems["a"].Checked);
			Assert.Equal(1, loadedList.SelectedItemIndex);
			Assert.Equal(DropDownStyle.DropDownList, loadedCombo.DropDownStyle);
			Assert.Equal("100%", loadedCombo.ValueList.ValueListItems[0].DisplayText);
			// Colours are compared by ToArgb, because Color equality also compares the name and
			// known-colour state, which a loaded colour need not keep.
			Assert.Equal(Color.Red.ToArgb(), ((PopupColorPickerTool)loaded.Tools["Colour"]).Color.ToArgb());
		}
	}
}
