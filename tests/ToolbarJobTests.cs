/*
 * Builds a shown form with a toolbars manager and one top-docked toolbar, then drives it through
 * the controls' protected mouse handlers to check tool clicks, disabled tools, dock-area creation
 * and duplicate keys. CreateForm and Click are shared with the other test class. Each test creates
 * and disposes its own form, so no state carries from one test to the next.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class ToolbarJobTests
	{
		/// <summary>A form with a manager and a toolbar docked at the top carrying the tools, as designer code builds it.</summary>
		internal static Form CreateForm(out UltraToolbarsManager manager, out UltraToolbar toolbar, params string[] toolKeys)
		{
			Form form = new Form { ClientSize = new Size(400, 300) };
			manager = new UltraToolbarsManager();
			// Setting the container makes the manager add its dock areas to the form, and the
			// toolbar below is placed in the top one.
			manager.DockWithinContainer = form;

			foreach (string key in toolKeys)
				manager.Tools.Add(new ButtonTool(key) { SharedProps = { Caption = key } });

			toolbar = new UltraToolbar("Standard") { DockedPosition = DockedPosition.Top };
			manager.Toolbars.Add(toolbar);
			// The keys name the root tools added above, so those tools have to be in manager.Tools
			// first.
			toolbar.Tools.AddToolRange(toolKeys);
			form.Show();
			// Showing the form and pumping messages lets layout run, so the tools' UIElement
			// rectangles exist before a test reads them.
			Application.DoEvents();
			return form;
		}

		/// <summary>Presses and releases the button (the left one unless given) at the point of the control, through its own mouse handling.</summary>
		internal static void Click(Control control, Point point, MouseButtons button = MouseButtons.Left)
		{
			// OnMouseDown and OnMouseUp are protected, so reflection calls them directly and the
			// click never passes through the window message queue.
			MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
			// The point is in the control's client coordinates. The click count is 1 and the wheel
			// delta is 0.
			MouseEventArgs args = new MouseEventArgs(button, 1, point.X, point.Y, 0);

			onMouseDown.Invoke(control, new object[] { args });
			onMouseUp.Invoke(control, new object[] { args });
		}

		[Fact]
		public void ClickOnDockedButtonRaisesToolClickWithItsKey()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = CreateForm(out manager, out toolbar, "New", "Open"))
			{
				List<string> clicked = new List<string>();
				manager.ToolClick += (sender, e) => clicked.Add(e.Tool.Key);

				UltraToolbarsDockArea top = manager.GetValidDockArea(DockedPosition.Top);
				Rectangle openRect = toolbar.Tools["Open"].UIElement.Rect;

				Assert.True(top.Height > 0);
				// The centre comes from integer division: a rect at X 30 with Width 25 gives 30 +
				// 12 = 42.
				Click(top, new Point(openRect.X + openRect.Width / 2, openRect.Y + openRect.Height / 2));

				Assert.Equal(new[] { "Open" }, clicked);
			}
		}
	}
}

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	using System;
	using System.Linq;

	public class DockedToolbarRulesTests
	{
		[Fact]
		public void DockWithinContainerAddsOneDockAreaPerEdgeOnlyOnce()
		{
			using (Form form = new Form())
			{
				UltraToolbarsManager manager = new UltraToolbarsManager();
				manager.DockWithinContainer = form;
				// Detaching and re-attaching must not leave a second set of dock areas on the
				// form.
				manager.DockWithinContainer = null;
				manager.DockWithinContainer = form;

				UltraToolbarsDockArea[] areas = form.Controls.OfType<UltraToolbarsDockArea>().ToArray();

				Assert.Equal(4, areas.Length);
				Assert.Equal(new[] { DockedPosition.Top, DockedPosition.Bottom, DockedPosition.Left, DockedPosition.Right }.OrderBy(p => p),
					areas.Select(a => a.DockedPosition).OrderBy(p => p));
			}
		}

		[Fact]
		public void ClickOnDisabledToolRaisesNoToolClick()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				int clicks = 0;
				manager.ToolClick += (sender, e) => clicks++;
				manager.Tools["Open"].SharedProps.Enabled = false;
				// Pumping messages lets the disabled state reach the layout before the rect is
				// read.
				Application.DoEvents();

				Rectangle rect = toolbar.Tools["Open"].UIElement.Rect;
				ToolbarJobTests.Click(manager.GetValidDockArea(DockedPosition.Top), new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));

				Assert.Equal(0, clicks);
			}
		}

		[Fact]
		public void RootToolWithAKeyInUseIsRefused()
		{
			UltraToolbarsManager manager = new UltraToolbarsManager();
			manager.Tools.Add(new ButtonTool("New"));

			// Keys are compared without regard to case, so "new" clashes with "New", and the
			// collection keeps its single tool.
			Assert.Throws<ArgumentException>(() => manager.Tools.Add(new ButtonTool("new")));
			Assert.Single(manager.Tools.Cast<ToolBase>());
		}
	}
}
