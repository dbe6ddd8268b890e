/*
 * Builds and lays out the element tree of a ribbon shown in a toolbars dock area, and handles its
 * clicks. The root area element stacks, top to bottom, a caption area, a tab item area with the
 * selected tab's page, and a quick access toolbar row below the ribbon when that placement is
 * chosen. Each PositionChildElements copies its current children to a list, clears them, takes
 * back matching elements by type (and by tab, group or tool context), and disposes the rest in
 * most of the elements. Descendants find the Ribbon through GetContext, which the root area
 * answers from its dock area's toolbars manager. Tab items, the application menu button, collapsed
 * group buttons and dialog box launchers select tabs, drop down pages, groups or the file menu, or
 * click a tool; page and group drop-downs first fire a cancellable Before event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon inside the top dock area: caption area, tab item area and the selected tab's page.
	/// </summary>
	public partial class RibbonAreaUIElement : UIElement
	{
		internal RibbonAreaUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Null when the element's control is not an UltraToolbarsDockArea or has no toolbars
		/// manager; the child elements' own Ribbon properties reach this value through GetContext.
		/// </summary>
		internal Ribbon Ribbon
		{
			get
			{
				UltraToolbarsDockArea area = this.Control as UltraToolbarsDockArea;
				return area != null && area.ToolbarsManager != null ? area.ToolbarsManager.Ribbon : null;
			}
		}

		/// <summary>
		/// Answering typeof(Ribbon) here is what lets descendants that call
		/// GetContext(typeof(Ribbon), true) get the ribbon; every other type goes to the base
		/// lookup.
		/// </summary>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(Ribbon))
				return this.Ribbon;
			return base.GetContext(type, checkParentElementContexts);
		}

		/// <summary>
		/// Only the back color is supplied; its flag is cleared from requestedProps so the property
		/// counts as resolved here.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Stacks the parts top-down with a running y. Example: Rect.Y 0, caption height 30 gives y
		/// 30; tab item height 24 and overlap 1 put the page at 53; TabAreaHeight 120 makes the
		/// page 30 + 120 - 53 = 97 high and moves y to 150, where the bottom quick access toolbar
		/// goes.
		/// </summary>
		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.Ribbon;
			UIElementsCollection old = this.ChildElements;
			// The old children are copied before the clear so they can still be reused and the
			// leftovers disposed at the end.
			ArrayList oldList = new ArrayList(old);
			old.Clear();
			// With no ribbon the area ends up with no children.
			if (ribbon == null)
				return;

			Ribbon.RibbonMetrics metrics = ribbon.Metrics;
			Rectangle rect = this.Rect;
			int y = rect.Y;

			int captionHeight = metrics.CaptionAreaHeight;
			// The caption area is skipped when the metrics give it no height or the ribbon hides
			// it; y then stays at Rect.Y.
			if (captionHeight > 0 && ribbon.IsCaptionAreaVisible)
			{
				// Reuses a caption area from the old children when there is one, so its state
				// survives a relayout; otherwise a new one is made.
				RibbonCaptionAreaUIElement caption = (RibbonCaptionAreaUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonCaptionAreaUIElement), true)
					?? new RibbonCaptionAreaUIElement(this);
				caption.Rect = new Rectangle(rect.X, y, rect.Width, captionHeight);
				this.ChildElements.Add(caption);
				y += captionHeight;
			}

			if (ribbon.IsTabAreaVisible)
			{
				int tabItemHeight = metrics.TabItemAreaElementHeight;
				RibbonTabAreaUIElement tabArea = (RibbonTabAreaUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonTabAreaUIElement), true)
					?? new RibbonTabAreaUIElement(this);
				tabArea.Rect = new Rectangle(rect.X, y, rect.Width, tabItemHeight);
				this.ChildElements.Add(tabArea);

				RibbonTab tab = ribbon.SelectedTab;
				// The page is only laid out for a selected tab while IsMinimized_Legacy is false;
				// otherwise only the tab items show.
				if (tab != null && !ribbon.IsMinimized_Legacy)
				{
					// The page starts TabPageVerticalOverlap pixels above the bottom of the tab
					// items, so the two overlap by that amount.
					int pageTop = y + tabItemHeight - metrics.TabPageVerticalOverlap;
					RibbonTabPageUIElement page = (RibbonTabPageUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonTabPageUIElement), true)
						?? new RibbonTabPageUIElement(this);
					page.Initialize(tab);
					// Math.Max keeps the height at zero rather than negative when the tab area is
					// shorter than the tab items less the overlap.
					page.Rect = new Rectangle(rect.X, pageTop, rect.Width, Math.Max(0, y + metrics.TabAreaHeight - pageTop));
					this.ChildElements.Add(page);
				}
				// y advances by the whole tab area whether or not a page was added, so the bottom
				// toolbar keeps one position.
				y += metrics.TabAreaHeight;
			}

			if (ribbon.IsQatBelowRibbon)
			{
				QatBottomAreaUIElement qat = (QatBottomAreaUIElement)UIElement.ExtractExistingElement(oldList, typeof(QatBottomAreaUIElement), true)
					?? new QatBottomAreaUIElement(this);
				qat.Rect = new Rectangle(rect.X, y, rect.Width, metrics.QatBottomAreaHeight);
				this.ChildElements.Add(qat);
			}

			// elements not reused are disposed: the quick access toolbar's tools have no elements where it stood
			foreach (UIElement element in oldList)
				element.Dispose();
		}
	}

	/// <summary>
	/// The caption area above the tabs: the quick access toolbar (when above) and the caption text.
	/// </summary>
	public partial class RibbonCaptionAreaUIElement : UIElement
	{
		internal RibbonCaptionAreaUIElement(UIElement parent) : base(parent)
		{
		}

		internal Ribbon Ribbon
		{
			get { return this.GetContext(typeof(Ribbon), true) as Ribbon; }
		}

		/// <summary>
		/// The caption is resolved as active when the containing form has focus, and also when no
		/// form is found.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Ribbon ribbon = this.Ribbon;
			if (ribbon != null)
			{
				Form form = this.Control != null ? this.Control.FindForm() : null;
				ribbon.ResolveCaptionAreaAppearance(form == null || form.ContainsFocus, ref appearance, ref requestedProps);
			}
		}

		/// <summary>
		/// Places elements left to right with an x cursor: the quick access toolbar, then
		/// contextual group captions, then the caption text in whatever width remains.
		/// </summary>
		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.Ribbon;
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			if (ribbon == null)
				return;

			Rectangle rect = this.Rect;
			int x = rect.X;
			if (ribbon.IsQatAboveRibbon)
			{
				QatTopAreaUIElement qat = (QatTopAreaUIElement)UIElement.ExtractExistingElement(oldList, typeof(QatTopAreaUIElement), true)
					?? new QatTopAreaUIElement(this);
				// The toolbar's horizontal place comes from the metrics; only its Y is set here,
				// centring it: a 30 high area and a 22 high toolbar give an offset of 4, and a
				// taller toolbar gets offset 0.
				Rectangle qatRect = ribbon.Metrics.CalculateQatRect();
				qatRect.Y = rect.Y + Math.Max(0, (rect.Height - qatRect.Height) / 2);
				qat.Rect = qatRect;
				this.ChildElements.Add(qat);
				// The caption text starts 4 pixels right of the toolbar.
				x = qatRect.Right + 4;
			}

			// each visible contextual tab group's caption, over its tabs
			for (int i = 0; ribbon.Metrics.ShowContextualTabGroupCaptions && i < ribbon.ContextualTabGroups.Count; i++)
			{
				// The loop condition re-reads ShowContextualTabGroupCaptions, so when it is false
				// no group captions are added at all.
				ContextualTabGroup group = ribbon.ContextualTabGroups[i];
				// Only the group's visible tabs count; a group with none gets no caption.
				List<RibbonTab> tabs = group.Tabs.FindAll(tab => tab.VisibleResolved);
				if (tabs.Count == 0)
					continue;

				// The caption spans from the first visible tab's left edge to the last one's right
				// edge, using the same metrics as the tab items: first X 200 and last Right 350
				// give a width of 150, at the caption area's own Y and height.
				Rectangle first = ribbon.Metrics.CalculateTabItemRect(tabs[0]);
				// The group is passed as context so each group gets its own element back, not
				// another group's.
				ContextualTabGroupCaptionUIElement element = (ContextualTabGroupCaptionUIElement)UIElement.ExtractExistingElement(oldList, typeof(ContextualTabGroupCaptionUIElement), true, group)
					?? new ContextualTabGroupCaptionUIElement(this, group);
				element.Rect = new Rectangle(first.X, rect.Y, ribbon.Metrics.CalculateTabItemRect(tabs[tabs.Count - 1]).Right - first.X, rect.Height);
				this.ChildElements.Add(element);
				// Text must begin after whichever ends further right, the toolbar or a caption,
				// plus a 4 pixel gap.
				x = Math.Max(x, element.Rect.Right + 4);
			}

			if (ribbon.DrawsFormCaption)
			{
				TextUIElement text = (TextUIElement)UIElement.ExtractExistingElement(oldList, typeof(TextUIElement), true)
					?? new TextUIElement(this, string.Empty);
				text.Text = ribbon.CaptionActiveResolved;
				// The width is clamped to zero when the cursor is already past the right edge.
				text.Rect = new Rectangle(x, rect.Y, Math.Max(0, rect.Right - x), rect.Height);
				this.ChildElements.Add(text);
			}

			// elements not reused are disposed: the quick access toolbar's tools have no elements where it stood
			foreach (UIElement element in oldList)
				element.Dispose();
		}
	}

	/// <summary>
	/// The caption of a contextual tab group, drawn in the caption area over the group's tabs.
	/// </summary>
	public partial class ContextualTabGroupCaptionUIElement : UIElement
	{
		/// <summary>
		/// The group is kept as PrimaryContext, which Group casts back.
		/// </summary>
		internal ContextualTabGroupCaptionUIElement(UIElement parent, ContextualTabGroup group) : base(parent)
		{
			this.PrimaryContext = group;
		}

		internal ContextualTabGroup Group
		{
			get { return (ContextualTabGroup)this.PrimaryContext; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				// With no group color the caption uses the Info system color; otherwise the group
				// color at alpha 160 out of 255.
				appearance.BackColor = this.Group.Color.IsEmpty ? SystemColors.Info : Color.FromArgb(160, this.Group.Color);
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		protected override void PositionChildElements()
		{
			// Reuses the first child when it is a text element; the text covers the whole caption
			// rectangle.
			TextUIElement text = this.ChildElements.Count > 0 ? this.ChildElements[0] as TextUIElement : null;
			this.ChildElements.Clear();
			text = text ?? new TextUIElement(this, string.Empty);
			text.Text = this.Group.Caption;
			text.Rect = this.Rect;
			this.ChildElements.Add(text);
		}
	}

	/// <summary>
	/// Holds the quick access toolbar's tools in the caption area.
	/// </summary>
	public partial class QatTopAreaUIElement : UIElement
	{
		internal QatTopAreaUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.GetContext(typeof(Ribbon), true) as Ribbon;
			// A missing ribbon passes null tools, which leaves this element with no children.
			RibbonToolLayout.PositionTools(this, ribbon != null ? ribbon.QuickAccessToolbar.Tools : null, this.Rect);
		}
	}

	/// <summary>
	/// Holds the quick access toolbar's tools below the ribbon.
	/// </summary>
	public partial class QatBottomAreaUIElement : UIElement
	{
		internal QatBottomAreaUIElement(UIElement parent) : base(parent)
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.GetContext(typeof(Ribbon), true) as Ribbon;
			// Uses RectInsideBorders so tools stay inside the solid border this element draws.
			RibbonToolLayout.PositionTools(this, ribbon != null ? ribbon.QuickAccessToolbar.Tools : null, this.RectInsideBorders);
		}
	}

	/// <summary>
	/// Lays tools out in a row (quick access toolbar areas).
	/// </summary>
	internal static class RibbonToolLayout
	{
		/// <summary>
		/// Lays tools out left to right, each vertically centred. Regular tools must end by room
		/// (the right edge less the customize tool's width), the customize tool by the right edge.
		/// Example: X 0, Right 200, customize width 16 give room 184; widths 80, 80, 40 place two
		/// tools up to 160, the third would end at 200 so it is dropped and room becomes 160, and
		/// the customize tool is placed at 160 to 176.
		/// </summary>
		internal static void PositionTools(UIElement parent, ToolsCollectionBase tools, Rectangle rect)
		{
			ArrayList oldList = new ArrayList(parent.ChildElements);
			parent.ChildElements.Clear();
			if (tools == null)
				return;

			// the quick access toolbar's customize drop-down comes after its tools
			List<ToolBase> list = new List<ToolBase>(tools);
			// For tools not owned by a quick access toolbar no customize tool is added and room is
			// the full right edge.
			QuickAccessToolbar qat = tools.Owner as QuickAccessToolbar;
			if (qat != null)
				list.Add(qat.CustomizeMenuTool);

			// the customize drop-down keeps its room; the tools that do not fit are left out of the row (its menu lists them)
			int room = rect.Right - (qat != null ? qat.CustomizeMenuTool.CalculateLogicalSizeOfToolInstance().Width : 0);
			int x = rect.X;
			foreach (ToolBase tool in list)
			{
				// Hidden tools take no space and do not change room.
				if (!tool.VisibleResolved)
					continue;

				Size size = tool.CalculateLogicalSizeOfToolInstance();
				if (x + size.Width > (qat != null && tool == qat.CustomizeMenuTool ? rect.Right : room))
				{
					// Setting room to x makes each later regular tool with a positive width fail
					// the test too, so the row never has gaps; the customize tool is still checked
					// against the right edge.
					room = x; // the tools after one that does not fit are left out too
					continue;
				}

				// Matches any element type by the tool as context, and hands it to
				// GetToolbarUIElement for reuse.
				UIElement existing = UIElement.ExtractExistingElement(oldList, typeof(UIElement), false, tool);
				UIElement element = tool.GetToolbarUIElement(parent, existing, false, false);
				// The height is capped at the row's height, and a taller tool is aligned to the
				// top instead of centred.
				element.Rect = new Rectangle(x, rect.Y + Math.Max(0, (rect.Height - size.Height) / 2), size.Width, Math.Min(size.Height, rect.Height));
				parent.ChildElements.Add(element);
				x += size.Width;
			}

			// elements not reused are disposed: a tool left out of the row has no element
			foreach (UIElement element in oldList)
				element.Dispose();
		}
	}

	/// <summary>
	/// The tab item area: the file menu button and one item per visible tab.
	/// </summary>
	public partial class RibbonTabAreaUIElement : UIElement
	{
		internal RibbonTabAreaUIElement(UIElement parent) : base(parent)
		{
		}

		internal Ribbon Ribbon
		{
			get { return this.GetContext(typeof(Ribbon), true) as Ribbon; }
		}

		/// <summary>Measures the tab-shaped file menu button and stores its width in the metrics.</summary>
		internal void CalculateWidthOfTabShappedFileMenuButton()
		{
			// Expects the Ribbon to resolve; no null check is made.
			Ribbon ribbon = this.Ribbon;
			PopupMenuTool menu = ribbon.FileMenu;
			// Falls back to "File" when there is no file menu or its caption is empty, the same
			// text the button element shows, so the measured width fits the drawn text.
			string text = menu != null && !string.IsNullOrEmpty(menu.SharedProps.Caption) ? menu.SharedProps.Caption : "File";
			// The width is the text width in the tab metrics font plus 24; the font is disposed
			// once measured. The value is read back when laying out a tab-shaped button.
			using (Font font = ribbon.CreateTabMetricsFont())
				ribbon.Metrics.ScenicApplicationMenuButtonWidth = TextRenderer.MeasureText(text, font).Width + 24;
		}

		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.Ribbon;
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			if (ribbon == null)
				return;

			Rectangle rect = this.Rect;
			UltraToolbarsDockArea container = ribbon.RibbonContainer;
			int dy = container != null ? rect.Y - ribbon.Metrics.CalculateTabItemRect(ribbon.SelectedTab ?? new RibbonTab("x")).Y : 0;

			FileMenuButtonStyle buttonStyle = ribbon.FileMenuButtonStyleResolved;
			// No button for style None; an Orb gets the fixed metrics size, any other style the
			// measured ScenicApplicationMenuButtonWidth.
			if (buttonStyle != FileMenuButtonStyle.None)
			{
				ApplicationMenuButtonUIElement button = (ApplicationMenuButtonUIElement)UIElement.ExtractExistingElement(oldList, typeof(ApplicationMenuButtonUIElement), true)
					?? new ApplicationMenuButtonUIElement(this);
				int width = buttonStyle == FileMenuButtonStyle.Orb ? Ribbon.RibbonMetrics.ApplicationMenuButtonSize.Width : ribbon.Metrics.ScenicApplicationMenuButtonWidth;
				button.Rect = new Rectangle(rect.X, rect.Y, width, rect.Height);
				this.ChildElements.Add(button);
			}

			// Each visible tab's horizontal place comes from the metrics; Y and Height are
			// overridden so every item fills the tab area.
			foreach (RibbonTab tab in ribbon.Tabs.VisibleTabs)
			{
				// The tab is the extraction key, so each tab keeps its own item element.
				RibbonTabItemUIElement item = (RibbonTabItemUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonTabItemUIElement), true, tab)
					?? new RibbonTabItemUIElement(this, tab);
				Rectangle itemRect = ribbon.Metrics.CalculateTabItemRect(tab);
				itemRect.Y = rect.Y;
				itemRect.Height = rect.Height;
				item.Rect = itemRect;
				this.ChildElements.Add(item);
			}
		}
	}

	/// <summary>
	/// The item of a ribbon tab: a click selects the tab.
	/// </summary>
	public partial class RibbonTabItemUIElement : UIElement
	{
		internal RibbonTabItemUIElement(UIElement parent, RibbonTab tab) : base(parent)
		{
			this.PrimaryContext = tab;
		}

		internal RibbonTab Tab
		{
			get { return (RibbonTab)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			// Only the selected tab draws a border, on the left, top and right sides, leaving its
			// bottom edge open.
			get { return this.Tab.IsSelected ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				ContextualTabGroup contextual = this.Tab.ContextualTabGroup;
				Color unselected = contextual != null && !contextual.Color.IsEmpty ? Color.FromArgb(96, contextual.Color) : Color.Transparent;
				// Selected tabs use the Window color, a hovered one ControlLight, and others the
				// contextual group color at alpha 96 or transparent when there is no group or
				// color.
				appearance.BackColor = this.Tab.IsSelected ? SystemColors.Window : (this.IsMouseOver ? SystemColors.ControlLight : unselected);
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		protected override void PositionChildElements()
		{
			TextUIElement text = this.ChildElements.Count > 0 ? this.ChildElements[0] as TextUIElement : null;
			this.ChildElements.Clear();
			if (text == null)
				text = new TextUIElement(this, string.Empty);
			text.Text = this.Tab.Caption;
			// Mnemonic prefixes in the caption are not drawn.
			text.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}

		/// <summary>
		/// A left click selects the tab and returns true; other buttons, or a tab with no ribbon,
		/// go to the base handling.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			Ribbon ribbon = this.Tab.Ribbon;
			if (e.Button != MouseButtons.Left || ribbon == null)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			ribbon.SelectedTab = this.Tab;
			// Comparing SelectedTab after the assignment makes the page drop down only when the
			// selection actually took effect, and only while the ribbon is minimized.
			if (ribbon.IsMinimized && ribbon.SelectedTab == this.Tab && this.Control != null)
				this.DropDownTabPage(ribbon);
			return true;
		}

		/// <summary>Drops the tab's page down below the tab area while the ribbon is minimized.</summary>
		internal void DropDownTabPage(Ribbon ribbon)
		{
			// A BeforeRibbonTabDropDown handler can cancel, in which case nothing drops down.
			BeforeRibbonTabDropDownEventArgs args = new BeforeRibbonTabDropDownEventArgs(this.Tab);
			ribbon.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeRibbonTabDropDown, args);
			if (args.Cancel)
				return;

			// The drop-down is anchored to the whole tab area, the parent element, not to this
			// item: it opens at the area's bottom-left in screen coordinates with the area as
			// exclusion rectangle.
			UIElement tabArea = this.Parent;
			Rectangle screen = this.Control.RectangleToScreen(tabArea.Rect);
			new RibbonTabMenuAgent(ribbon).DropDown(this.Control, new Point(screen.Left, screen.Bottom), screen, DropDownPosition.BelowExclusionAreaOrBelowParent, false, true, false, true);
		}

		/// <summary>A double click minimizes the ribbon, or restores it (and closes the page its presses dropped down).</summary>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			Ribbon ribbon = this.Tab.Ribbon;
			if (ribbon != null)
				ribbon.IsMinimized = !ribbon.IsMinimized;
			if (ribbon != null && !ribbon.IsMinimized)
				ribbon.ToolbarsManager.PopupManager.CloseAllPopups();
		}

		protected override void OnMouseEnter()
		{
			// Repaints so the hover back color chosen in InitAppearance follows the mouse.
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			this.Invalidate();
		}
	}

	/// <summary>
	/// The button that opens the application menu (orb or tab-shaped "File" button).
	/// </summary>
	public partial class ApplicationMenuButtonUIElement : ButtonUIElementBase
	{
		internal ApplicationMenuButtonUIElement(UIElement parent) : base(parent)
		{
		}

		internal Ribbon Ribbon
		{
			get { return this.GetContext(typeof(Ribbon), true) as Ribbon; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				// Hot tracking switches the back color from Highlight to HotTrack.
				appearance.BackColor = this.IsHotTracked ? SystemColors.HotTrack : SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Keeps the single text child, showing the file menu caption or "File" when there is none.
		/// </summary>
		protected override void PositionChildElements()
		{
			Ribbon ribbon = this.Ribbon;
			PopupMenuTool menu = ribbon != null ? ribbon.FileMenu : null;
			TextUIElement text = this.ChildElements.Count > 0 ? this.ChildElements[0] as TextUIElement : null;
			this.ChildElements.Clear();
			if (text == null)
				text = new TextUIElement(this, string.Empty);
			text.Text = menu != null && !string.IsNullOrEmpty(menu.SharedProps.Caption) ? menu.SharedProps.Caption : "File";
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}

		/// <summary>Drops the file menu down below the button.</summary>
		protected override bool ButtonClick()
		{
			Ribbon ribbon = this.Ribbon;
			PopupMenuTool menu = ribbon != null ? ribbon.FileMenu : null;
			if (menu == null || this.Control == null)
				return false;

			Point screenPoint = this.Control.PointToScreen(new Point(this.Rect.Left, this.Rect.Bottom));
			menu.ShowPopup(screenPoint, this.Control);
			return true;
		}
	}

	/// <summary>
	/// The page of the selected tab: its groups side by side, collapsed ones as buttons.
	/// </summary>
	public partial class RibbonTabPageUIElement : UIElement
	{
		/// <summary>
		/// When set, the page shows only the collapsed group this agent drops down, instead of the
		/// whole tab.
		/// </summary>
		private RibbonGroupMenuAgent groupMenuAgent;

		internal RibbonTabPageUIElement(UIElement parent) : base(parent)
		{
		}

		internal void Initialize(RibbonTab tab)
		{
			this.Initialize(tab, null);
		}

		/// <summary>
		/// Children are marked dirty only when the tab or agent changes, so repeated calls with the
		/// same values keep the current layout.
		/// </summary>
		internal void Initialize(RibbonTab tab, RibbonGroupMenuAgent agent)
		{
			if (this.PrimaryContext != tab || this.groupMenuAgent != agent)
				this.DirtyChildElements();
			this.PrimaryContext = tab;
			this.groupMenuAgent = agent;
		}

		internal RibbonTab Tab
		{
			get { return this.PrimaryContext as RibbonTab; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// Two modes: with a group menu agent only that group is shown; otherwise the tab layout
		/// decides which groups collapse and the groups are placed in a row. Example: X 0, spacing
		/// 3, a 100 wide group then a collapsed one 50 wide sit at 3 and 106, leaving x at 159 for
		/// the design-time button.
		/// </summary>
		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			RibbonTab tab = this.Tab;
			if (tab == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			RibbonTabPageLayoutItem layout = tab.Layout;
			// The layout gets the agent before either branch runs.
			layout.GroupMenuAgent = this.groupMenuAgent;

			if (this.groupMenuAgent != null)
			{
				// A collapsed group's drop-down shows that group alone, at its preferred size.
				RibbonGroup group = this.groupMenuAgent.Group;
				// Drop-down mode shows the group at its preferred width and full height and never
				// as a collapsed button.
				this.AddGroupElement(oldList, group, new Rectangle(rect.X, rect.Y, group.Layout.PreferredWidth, rect.Height), false);
				return;
			}

			// at design time a button after the last group adds a group, where the active customizer says so
			IToolbarCustomizer customizer = tab.Ribbon != null && tab.Ribbon.IsDesignMode ? tab.Ribbon.ToolbarsManager.Customizer : null;
			// The caption is only loaded in design mode when the customizer asks for add buttons;
			// otherwise it is null and the button takes no width.
			string newGroupCaption = customizer != null && customizer.ShouldDisplayRibbonAddButtons ? Infragistics.Shared.SR.GetString("NewRibbonGroupButtonCaption") : null;
			int newGroupWidth = newGroupCaption != null ? TextRenderer.MeasureText(newGroupCaption, Control.DefaultFont).Width + 16 : 0;
			// The button's width is held back from the extent before the item positions are
			// calculated, so collapsing leaves room for it.
			layout.SetCurrentExtent(rect.Width - newGroupWidth);
			layout.CalculateItemPositions();

			int x = rect.X + RibbonTabPageLayoutItem.GroupSpacing;
			foreach (RibbonGroup group in layout.VisibleGroups)
			{
				// A collapsed group uses its collapsed width; each group is inset 1 pixel top and
				// bottom, with the height kept at zero or more.
				int width = group.IsCollapsed ? group.Layout.CollapsedWidth : group.Layout.PreferredWidth;
				Rectangle groupRect = new Rectangle(x, rect.Y + 1, width, Math.Max(0, rect.Height - 2));
				// The group's layout records the rectangle it was given.
				group.Layout.LastPosition = groupRect;
				this.AddGroupElement(oldList, group, groupRect, group.IsCollapsed);
				x += width + RibbonTabPageLayoutItem.GroupSpacing;
			}

			if (newGroupCaption != null)
			{
				Design.NewRibbonGroupButtonUIElement button = (Design.NewRibbonGroupButtonUIElement)UIElement.ExtractExistingElement(oldList, typeof(Design.NewRibbonGroupButtonUIElement), true)
					?? new Design.NewRibbonGroupButtonUIElement(this, tab);
				button.Initialize(tab);
				button.ImageAndTextElement.Text = newGroupCaption;
				button.Rect = new Rectangle(x, rect.Y + 1, newGroupWidth, Math.Max(0, rect.Height - 2));
				this.ChildElements.Add(button);
			}

			// elements not reused are disposed: a collapsed group's tools have no elements
			foreach (UIElement element in oldList)
				element.Dispose();
		}

		/// <summary>
		/// Collapsed groups get a button element and others a full group element, each looked up by
		/// exact type and group, so a group that changes state gets a new element and its old one
		/// stays in oldList to be disposed.
		/// </summary>
		private void AddGroupElement(ArrayList oldList, RibbonGroup group, Rectangle rect, bool collapsed)
		{
			UIElement element;
			if (collapsed)
				element = (RibbonGroupButtonUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonGroupButtonUIElement), true, group)
					?? new RibbonGroupButtonUIElement(this, group);
			else
				element = (RibbonGroupUIElement)UIElement.ExtractExistingElement(oldList, typeof(RibbonGroupUIElement), true, group)
					?? new RibbonGroupUIElement(this, group);
			element.Rect = rect;
			this.ChildElements.Add(element);
		}
	}

	/// <summary>
	/// A ribbon group: its tools laid out above the caption area.
	/// </summary>
	public partial class RibbonGroupUIElement : UIElement
	{
		/// <summary>
		/// The caption area element is made once and kept across layouts, unlike the tool elements.
		/// </summary>
		private RibbonGroupCaptionAreaUIElement captionAreaElement;

		internal RibbonGroupUIElement(UIElement parent, RibbonGroup group) : base(parent)
		{
			this.PrimaryContext = group;
		}

		internal RibbonGroup Group
		{
			get { return this.PrimaryContext as RibbonGroup; }
		}

		internal RibbonGroupCaptionAreaUIElement CaptionAreaElement
		{
			get { return this.captionAreaElement; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Right; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// The tools get the inside rectangle less the caption height from the metrics, and the
		/// caption area takes the strip below: an inside height of 90 with a caption of 20 gives
		/// tools 70 high and the caption from 70 to 90.
		/// </summary>
		protected override void PositionChildElements()
		{
			RibbonGroup group = this.Group;
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			if (group == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			// Expects the group to have a Ribbon; no null check is made.
			int captionHeight = group.Ribbon.Metrics.DefaultGroupCaptionHeight;
			Rectangle toolArea = new Rectangle(rect.X, rect.Y, rect.Width, Math.Max(0, rect.Height - captionHeight));

			// The group's layout adds the tool elements itself, given the old children to reuse
			// from.
			group.Layout.PositionElements(this, toolArea, oldList);

			if (this.captionAreaElement == null)
				this.captionAreaElement = new RibbonGroupCaptionAreaUIElement(this);
			this.captionAreaElement.Rect = new Rectangle(rect.X, toolArea.Bottom, rect.Width, rect.Bottom - toolArea.Bottom);
			this.ChildElements.Add(this.captionAreaElement);
		}
	}

	/// <summary>
	/// A group that has no room on its tab: a large button that drops the group down.
	/// </summary>
	public partial class RibbonGroupButtonUIElement : ButtonUIElementBase
	{
		internal RibbonGroupButtonUIElement(UIElement parent, RibbonGroup group) : base(parent)
		{
			this.PrimaryContext = group;
		}

		internal RibbonGroup Group
		{
			get { return this.PrimaryContext as RibbonGroup; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			// The border is drawn only while the button is hot tracked.
			get { return this.IsHotTracked ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void PositionChildElements()
		{
			TextUIElement text = this.ChildElements.Count > 0 ? this.ChildElements[0] as TextUIElement : null;
			this.ChildElements.Clear();
			if (text == null)
				text = new TextUIElement(this, string.Empty);
			text.Text = this.Group.Caption;
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}

		/// <summary>Drops the group down below the button, unless a BeforeRibbonGroupDropDown handler cancels.</summary>
		protected override bool ButtonClick()
		{
			RibbonGroup group = this.Group;
			UltraToolbarsManager manager = group.ToolbarsManager;
			if (manager == null || this.Control == null)
				return false;

			BeforeRibbonGroupDropDownEventArgs e = new BeforeRibbonGroupDropDownEventArgs(group);
			manager.FireEvent(ToolbarEventIds.BeforeRibbonGroupDropDown, e);
			if (e.Cancel)
				return false;

			RibbonGroupMenuAgent agent = new RibbonGroupMenuAgent(group);
			Rectangle screen = this.Control.RectangleToScreen(this.Rect);
			agent.DropDown(this.Control, new Point(screen.Left, screen.Bottom), screen, DropDownPosition.BelowExclusionAreaOrBelowParent, false, true, false, true);
			return true;
		}
	}

	/// <summary>
	/// A separator line between ribbon groups.
	/// </summary>
	public partial class RibbonGroupSeparatorUIElement : UIElement
	{
		public RibbonGroupSeparatorUIElement(UIElement parent) : base(parent)
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			// Only the left side is drawn, giving a single vertical line.
			get { return Border3DSide.Left; }
		}
	}

	/// <summary>
	/// The small button at the right of a group's caption: clicks the group's dialog box launcher tool.
	/// </summary>
	public partial class RibbonGroupDialogBoxLauncherUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// The tool this button clicks, also stored as PrimaryContext by Initialize.
		/// </summary>
		private ButtonTool tool;

		internal RibbonGroupDialogBoxLauncherUIElement(RibbonGroupCaptionAreaUIElement parent) : base(parent)
		{
		}

		internal void Initialize(ButtonTool tool)
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		internal ButtonTool Tool
		{
			get { return this.tool; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.IsHotTracked ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		/// <summary>
		/// Children are rebuilt on each layout with a new image element; without a tool, manager or
		/// glyph the button is left empty.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			UltraToolbarsManager manager = this.tool != null ? this.tool.ToolbarsManager : null;
			Image glyph = manager != null ? manager.GetDialogBoxLauncherGlyph() : null;
			if (glyph == null)
				return;

			ImageUIElement image = new ImageUIElement(this, glyph);
			Rectangle rect = this.RectInsideBorders;
			// Centres the glyph: a 16 by 16 inside rectangle and a 10 by 10 glyph give offsets of
			// 3.
			image.Rect = new Rectangle(rect.X + (rect.Width - glyph.Width) / 2, rect.Y + (rect.Height - glyph.Height) / 2, glyph.Width, glyph.Height);
			this.ChildElements.Add(image);
		}

		protected override bool ButtonClick()
		{
			// A click reaches the tool only when it is enabled; otherwise it returns false and
			// nothing happens.
			if (this.tool == null || !this.tool.EnabledResolved)
				return false;

			this.tool.OnClick();
			return true;
		}
	}
}
