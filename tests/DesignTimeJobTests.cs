/*
 * Drives the toolbar manager's design-time behaviour on the example's designer host form, and the
 * layout Load/Save dialog, through the same reflection and mouse helpers. CreateHost shows the
 * host and takes the IDesignerHost and the single manager from its container; tests then click on
 * the surface or ribbon, press Delete through the customizer's keyboard hook, and read the
 * selection service. Modal dialogs are driven by Answer, whose timer ticks run inside the dialog's
 * message loop and hand the top open form to a delegate that clicks or closes it. A few facts use
 * the plain runtime form from ToolbarJobTests instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensarix.Win.UltraWinToolbars.Example;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	/// <summary>The Load/Save dialog and the design-time jobs, on the designer host the example starts with "--design".</summary>
	public class DesignTimeJobTests
	{
		/// <summary>The example's designer host, shown, with the manager its host created.</summary>
		private static DesignHostForm CreateHost(out UltraToolbarsManager manager, out IDesignerHost host)
		{
			DesignHostForm form = new DesignHostForm();
			// Show and DoEvents create the handles and run layout before the host and manager are
			// read.
			form.Show();
			Application.DoEvents();
			host = (IDesignerHost)form.Surface.GetService(typeof(IDesignerHost));
			// Single throws unless the host's container holds exactly one manager.
			manager = host.Container.Components.OfType<UltraToolbarsManager>().Single();
			return form;
		}

		/// <summary>Runs the call that shows modal dialogs; while it runs, the form opened last is handed to the answer.</summary>
		internal static void Answer(Action showModal, Action<Form> answer)
		{
			// A Windows Forms timer ticks on the UI thread, including while a modal dialog's loop
			// runs, so the delegate reaches forms that showModal opens. Ticks repeat every 300 ms,
			// so the same form can be handed over more than once and the answer must tolerate
			// repeats; disposing the timer after showModal returns stops further ticks.
			using (Timer timer = new Timer { Interval = 300 })
			{
				timer.Tick += delegate
				{
					// The last entry of OpenForms is the form opened most recently; when no dialog
					// is up this can be the host or test form, which the answers skip or ignore.
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault();

					if (top != null)
						top.BeginInvoke(answer, top);
				};
				timer.Start();
				showModal();
			}
		}

		/// <summary>Clicks the dialog's button (on whichever tab page it sits) through the dialog's own handler.</summary>
		internal static void Click(Form dialog, string button)
		{
			// Calls the private handler named button plus "_Click" with a null sender and empty
			// args, so the button need not be visible on the selected tab page.
			dialog.GetType().GetMethod(button + "_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
		}

		private static T Field<T>(object owner, string name)
		{
			// Looks only at the runtime type itself, unlike the base-walking helper in
			// CustomizeJobTests; fields declared on base classes are therefore read elsewhere
			// through typeof of the declaring class.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		private static Point Center(Rectangle rect)
		{
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		/// <summary>Turns the ribbon on and lays out the top dock area that shows it.</summary>
		private static UltraToolbarsDockArea ShowRibbon(UltraToolbarsManager manager)
		{
			manager.Ribbon.Visible = true;
			Application.DoEvents();
			UltraToolbarsDockArea area = manager.GetValidDockArea(DockedPosition.Top);
			// Forces the dock area's element tree to be built, so GetDescendant and element rects
			// are valid before the tests read them.
			area.MainUIElement.VerifyChildElements(true);
			return area;
		}

		/// <summary>Presses Delete as the customizer's keyboard hook sees it.</summary>
		private static void PressDelete(UltraToolbarsManager manager)
		{
			// A message with no window handle, carrying Delete as its key; it is handed straight
			// to the hook's PreFilterMessage by ref, as the message loop would pass it.
			Message delete = Message.Create(IntPtr.Zero, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
			((IMessageFilter)typeof(ToolbarCustomizerBase).GetField("keyboardHook", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager.Customizer)).PreFilterMessage(ref delete);
		}

		[Fact]
		public void ClickOnToolOnTheSurfaceSelectsIt()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				ToolBase open = manager.Toolbars["Standard"].Tools["Open"];
				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(open.UIElement.Rect));

				// The primary selection is the toolbar instance of Open that was clicked.
				Assert.Same(open, ((ISelectionService)host.GetService(typeof(ISelectionService))).PrimarySelection);
			}
		}

		[Fact]
		public void DeleteKeyOnTheSelectedToolSelectsTheManagerInstead()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				ToolBase open = manager.Toolbars["Standard"].Tools["Open"];
				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(open.UIElement.Rect));
				PressDelete(manager);

				// Delete removes Open from the toolbar, and the selection falls back to the
				// manager.
				Assert.False(manager.Toolbars["Standard"].Tools.Exists("Open"));
				Assert.Same(manager, ((ISelectionService)host.GetService(typeof(ISelectionService))).PrimarySelection);
			}
		}

		[Fact]
		public void PressOnARibbonTabSelectsItAndDeleteRemovesItAndSelectsTheNextTab()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				UltraToolbarsDockArea area = ShowRibbon(manager);
				RibbonTab home = manager.Ribbon.Tabs["Home"];
				// The tab's item element is found by its context, the Home tab, so the click lands
				// on that tab's header.
				ToolbarJobTests.Click(area, Center(area.MainUIElement.GetDescendant(typeof(RibbonTabItemUIElement), home).Rect));
				Assert.Same(home, ((ISelectionService)host.GetService(typeof(ISelectionService))).PrimarySelection);

				PressDelete(manager);

				Assert.False(manager.Ribbon.Tabs.Exists("Home"));
				// With Home deleted, Table becomes the selected tab.
				Assert.Same(manager.Ribbon.Tabs["Table"], manager.Ribbon.SelectedTab);
			}
		}

		[Fact]
		public void PreferredSizeMenuOfARibbonToolListsTheSizesAndSetsTheOneClicked()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				UltraToolbarsDockArea area = ShowRibbon(manager);
				ToolBase open = manager.Ribbon.Tabs["Home"].Groups["Document"].Tools["Open"];
				ToolbarJobTests.Click(area, Center(open.UIElement.Rect), MouseButtons.Right);
				UltraToolbarsManager menus = CustomizerMenus(manager);

				// First the preferred-size submenu of the context menu, then its Large item in the
				// menu that opens.
				ClickMenuItem(menus, item => item.Tool != null && item.Tool.Key == DesignerUtilities.PrefRibbonSizePopupMenuKey);
				ClickMenuItem(menus, item => item.Text == "Large");

				Assert.Equal(RibbonToolSize.Large, open.InstanceProps.PreferredSizeOnRibbon);
			}
		}

		[Fact]
		public void ToolDroppedOnARibbonGroupStandsInTheGroupsTools()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				UltraToolbarsDockArea area = ShowRibbon(manager);
				RibbonGroup document = manager.Ribbon.Tabs["Home"].Groups["Document"];
				Rectangle open = document.Tools["Open"].UIElement.Rect;
				// The press is built at Save's centre on the Standard toolbar but sent to the top
				// dock area, which holds that toolbar as well as the ribbon.
				MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, Center(manager.Toolbars["Standard"].Tools["Save"].UIElement.Rect).X, Center(manager.Toolbars["Standard"].Tools["Save"].UIElement.Rect).Y, 0);
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(area, new object[] { press });

				// released on the lower half of Open, as the insertion mark below it shows
				Cursor.Position = area.PointToScreen(new Point(open.X + 2, open.Bottom - 2));
				// The release goes to the control the customizer names to receive capture, reusing
				// the press's args; the drop location is the cursor position set just above.
				Control capture = (Control)typeof(ToolbarCustomizerBase).GetProperty("ControlToReceiveCapture", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager.Customizer);
				typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(capture, new object[] { press });

				// Save is moved, not copied: it stands after Open in the group and is gone from
				// Standard.
				Assert.Equal(new[] { "Open", "Save", "Edit", "Gallery" }, document.Tools.Cast<ToolBase>().Select(t => t.Key));
				Assert.False(manager.Toolbars["Standard"].Tools.Exists("Save"));
			}
		}

		/// <summary>The manager that shows the design-time customizer's context menus.</summary>
		private static UltraToolbarsManager CustomizerMenus(UltraToolbarsManager manager)
		{
			// Each private field is read through its declaring class, since a lookup on the
			// runtime type does not see private fields of base classes.
			object provider = typeof(DesignTimeToolbarCustomizerBase).GetField("internalToolbarsManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager.Customizer);
			return (UltraToolbarsManager)typeof(DesignTimeToolbarCustomizerUIProviderBase).GetField("internalToolbarsManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(provider);
		}

		/// <summary>The element of the New Tool place holder on the toolbar.</summary>
		private static UIElement PlaceHolderElement(UltraToolbar toolbar)
		{
			// Builds the child elements first so the placeholder element exists; Single throws
			// unless exactly one placeholder is found.
			toolbar.UIElement.VerifyChildElements(true);
			return toolbar.UIElement.ChildElements.OfType<ToolUIElement>().Single(e => e.Tool is NewToolPlaceHolderTool);
		}

		[Fact]
		public void NewToolPlaceHolderStandsAfterTheToolsAndAToolInsertedThroughItStandsThere()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				UltraToolbar standard = manager.Toolbars["Standard"];
				Rectangle placeHolder = PlaceHolderElement(standard).Rect;
				Assert.True(placeHolder.Left >= standard.Tools["Save"].UIElement.Rect.Right);

				// the press opens the New Tool menu; Insert Existing Tool... picks Save (the third command)
				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), Center(placeHolder));
				Answer(() => ClickMenuItem(CustomizerMenus(manager), item => item.Tool.Key == "insert_existing_tool"), delegate(Form form)
				{
					// Ticks also hand over the host and the open menu's forms; only the
					// existing-tool picker is answered.
					if (!(form is CustomizeDialogExistingTool))
						return;

					((ListBox)typeof(CustomizeToolPickerDialogBase).GetField("lstCommands", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).SelectedIndex = 2;
					form.AcceptButton.PerformClick();
				});

				// Save now appears twice: the original and the new instance at index 3.
				Assert.Equal(new[] { "New", "Open", "Save", "Save" }, standard.Tools.Cast<ToolBase>().Select(t => t.Key));
				// The new tool takes the placeholder's former left edge, and the placeholder moves
				// after it.
				Assert.Equal(placeHolder.Left, standard.Tools[3].UIElement.Rect.Left);
				Assert.True(PlaceHolderElement(standard).Rect.Left >= standard.Tools[3].UIElement.Rect.Right);
			}
		}

		/// <summary>Clicks the item of the menu open last, through the menu's own mouse handling.</summary>
		private static void ClickMenuItem(UltraToolbarsManager menus, Func<MenuItemBase, bool> match)
		{
			PopupControlBase popup = menus.CurrentPopupControl;
			// Items are searched two levels below the popup's control element; First throws if no
			// item matches.
			PopupMenuItemUIElement element = popup.ControlElement.ChildElements.Cast<UIElement>()
				.SelectMany(e => e.ChildElements.Cast<UIElement>()).OfType<PopupMenuItemUIElement>().First(e => match(e.MenuItem));
			ToolbarJobTests.Click(popup, Center(element.Rect));
			Application.DoEvents();
		}

		[Fact]
		public void CustomizeVerbDialogAddsANewTool()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				int tools = manager.Tools.Count;
				bool newPressed = false;
				// The verb is found by its displayed text.
				DesignerVerb customize = host.GetDesigner(manager).Verbs.Cast<DesignerVerb>().First(v => v.Text == "Customize...");

				Answer(customize.Invoke, delegate(Form form)
				{
					// The first sighting of the customize dialog presses New Tool; the flag keeps
					// later ticks from pressing it again, so the next sighting closes the dialog
					// once the new-tool dialog has been accepted.
					if (form is CustomizeDialogNewTool)
						form.AcceptButton.PerformClick();
					else if (form is CustomizeDialog && !newPressed)
					{
						newPressed = true;
						Click(form, "cmdNewTool");
					}
					else if (form is CustomizeDialog)
						form.Close();
				});

				// Exactly one tool is added to the manager.
				Assert.Equal(tools + 1, manager.Tools.Count);
			}
		}

		[Fact]
		public void InsertNewToolOnAToolbarToolOffersTheOrdinaryToolTypes()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;
			string[] types = null;

			using (CreateHost(out manager, out host))
			{
				UltraToolbarsDockArea area = manager.GetValidDockArea(DockedPosition.Top);
				Point open = Center(manager.Toolbars["Standard"].Tools["Open"].UIElement.Rect);
				ToolbarJobTests.Click(area, open, MouseButtons.Right);
				UltraToolbarsManager menus = CustomizerMenus(manager);

				ClickMenuItem(menus, item => item.Tool != null && item.Tool.Key == DesignerUtilities.NewToolPopupMenuKey);
				Answer(() => ClickMenuItem(menus, item => item.Tool != null && item.Tool.Key == "insert_new_tool"), delegate(Form form)
				{
					if (form is CustomizeDialogNewTool)
					{
						// The offered type names are recorded before the default type is accepted.
						types = Field<ListBox>(form, "lstTypes").Items.Cast<object>().Select(t => t.ToString()).ToArray();
						form.AcceptButton.PerformClick();
					}
				});

				// The recorded names are the superset: all four listed types must be offered.
				Assert.Subset(new HashSet<string>(types), new HashSet<string> { "ButtonTool", "StateButtonTool", "ComboBoxTool", "PopupMenuTool" });
				Assert.DoesNotContain("TaskPaneTool", types);
				// The accepted default type is inserted as ButtonTool1, ahead of the right-clicked
				// Open.
				Assert.Equal(new[] { "New", "ButtonTool1", "Open", "Save" }, manager.Toolbars["Standard"].Tools.Cast<ToolBase>().Select(t => t.Key));
			}
		}

		[Fact]
		public void NewRibbonGroupButtonAddsAGroup()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				UltraToolbarsDockArea area = ShowRibbon(manager);
				UIElement button = area.MainUIElement.GetDescendant(typeof(NewRibbonGroupButtonUIElement));

				int groups = manager.Ribbon.Tabs["Home"].Groups.Count;

				ToolbarJobTests.Click(area, Center(button.Rect));

				// One click on the new-group button adds exactly one group to Home.
				Assert.Equal(groups + 1, manager.Ribbon.Tabs["Home"].Groups.Count);
			}
		}

		[Fact]
		public void MiniToolbarDesignerShowsTheEmptyMiniToolbar()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (DesignHostForm form = CreateHost(out manager, out host))
			{
				// Before the designer is shown the mini toolbar is empty and no window is created
				// for it.
				Assert.Null(manager.MiniToolbar.CreateMiniToolbarWindow(Point.Empty, false, false, null, form));

				MiniToolbarDesigner designer = manager.MiniToolbarDesigner;
				designer.Show();
				Application.DoEvents();

				Assert.NotNull(designer.MiniToolbarWindow);
				designer.Close();
			}
		}

		[Fact]
		public void DockWithinContainerOffersTheFormAndAPanelAndNoDockArea()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;

			using (CreateHost(out manager, out host))
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties(manager)["DockWithinContainer"];
				// The converter is given a context that forwards services to the host, so it can
				// list the components on the surface.
				object[] values = property.Converter.GetStandardValues(new Context(host, manager, property)).Cast<object>().ToArray();

				Assert.Contains(host.RootComponent, values);
				Assert.Contains(host.Container.Components["panel1"], values);
				// The choices include the root form and panel1 but no dock area.
				Assert.DoesNotContain(values, v => v is UltraToolbarsDockArea);
			}
		}

		[Fact]
		public void LoadSaveDialogSavesAndLoadsTheLayout()
		{
			UltraToolbarsManager manager;
			IDesignerHost host;
			string file = Path.GetTempFileName();

			using (CreateHost(out manager, out host))
			{
				// Saves, removes the first tool (New), then loads the saved layout, which brings
				// New back at the front.
				RunLoadSave(manager, file, true);
				manager.Toolbars["Standard"].Tools.RemoveAt(0);
				RunLoadSave(manager, file, false);

				Assert.Equal(new[] { "New", "Open", "Save" }, manager.Toolbars["Standard"].Tools.Cast<ToolBase>().Select(t => t.Key));
			}

			File.Delete(file);
		}

		/// <summary>Saves or loads through the dialog's own buttons, answering its message box.</summary>
		private static void RunLoadSave(UltraToolbarsManager manager, string file, bool save)
		{
			using (CustomizeDialogLoadSave dialog = new CustomizeDialogLoadSave(manager))
			{
				Field<RadioButton>(dialog, save ? "opSave" : "opLoad").Checked = true;
				Field<TextBox>(dialog, "txtFilename").Text = file;
				Answer(() => dialog.ShowDialog(), delegate(Form form)
				{
					// The dialog itself gets its Load/Save button clicked; any other form except
					// the host, such as the message box, is closed. Answer returns when ShowDialog
					// does.
					if (form == dialog)
						Click(dialog, "cmdLoadSave");
					else if (!(form is DesignHostForm))
						form.Close();
				});
			}
		}

		[Fact]
		public void ToolKeyTakenByAnotherToolOrEmptyIsRefused()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				// A key already used by another tool and an empty key both throw, and the key
				// stays New.
				Assert.Throws<ArgumentException>(() => manager.Tools["New"].Key = "Open");
				Assert.Throws<ArgumentException>(() => manager.Tools["New"].Key = "");
				Assert.Equal("New", manager.Tools[0].Key);
			}
		}

		[Fact]
		public void DockWithinContainerSetToAPanelMovesTheDockAreasIntoIt()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New"))
			{
				Panel panel = new Panel { Size = new Size(300, 200) };
				// The panel must be on the form before it becomes the manager's container.
				form.Controls.Add(panel);
				manager.DockWithinContainer = panel;
				Application.DoEvents();

				Assert.Empty(form.Controls.OfType<UltraToolbarsDockArea>());
				// All four dock areas the test expects move from the form into the panel.
				Assert.Equal(4, panel.Controls.OfType<UltraToolbarsDockArea>().Count());
				Assert.Same(panel, manager.GetValidDockArea(DockedPosition.Top).Parent);
				// Tools are still laid out inside the panel, with a positive width.
				Assert.True(toolbar.Tools["New"].UIElement.Rect.Width > 0);
			}
		}

		/// <summary>The property grid's context of a property of the component on the surface.</summary>
		private class Context : ITypeDescriptorContext
		{
			private readonly IDesignerHost host;

			internal Context(IDesignerHost host, object instance, PropertyDescriptor property)
			{
				this.host = host;
				this.Instance = instance;
				this.PropertyDescriptor = property;
			}

			public IContainer Container { get { return this.host.Container; } }
			public object Instance { get; private set; }
			public PropertyDescriptor PropertyDescriptor { get; private set; }
			public object GetService(Type serviceType) { return this.host.GetService(serviceType); }
			/// <summary>
			/// Returning true lets any change go ahead.
			/// </summary>
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}
	}
}
