using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Lays a tab's groups side by side; groups that find no room collapse into buttons, the last first.
	/// </summary>
	internal partial class RibbonTabPageLayoutItem : ILayoutItem
	{
		internal const int GroupSpacing = 2;

		private readonly RibbonTab tab;
		private int currentExtent = -1;
		private Rectangle lastPosition;
		private RibbonGroupMenuAgent groupMenuAgent;

		internal RibbonTabPageLayoutItem(RibbonTab tab)
		{
			this.tab = tab;
		}

		internal RibbonTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>The agent of a collapsed group's drop-down when the page shows inside it.</summary>
		internal RibbonGroupMenuAgent GroupMenuAgent
		{
			get { return this.groupMenuAgent; }
			set { this.groupMenuAgent = value; }
		}

		internal Rectangle LastPosition
		{
			get { return this.lastPosition; }
			set { this.lastPosition = value; }
		}

		/// <summary>The width available to the groups.</summary>
		internal void SetCurrentExtent(int extent)
		{
			this.currentExtent = extent;
		}

		internal List<RibbonGroup> VisibleGroups
		{
			get
			{
				List<RibbonGroup> list = new List<RibbonGroup>();
				foreach (RibbonGroup group in this.tab.Groups)
				{
					if (group.VisibleResolved)
						list.Add(group);
				}
				return list;
			}
		}

		/// <summary>Steps the groups' tools down toward their minimum sizes, then collapses groups, from the right until the
		/// rest fit; then places them from the page's left edge.</summary>
		internal void CalculateItemPositions()
		{
			List<RibbonGroup> groups = this.VisibleGroups;
			foreach (RibbonGroup group in groups)
			{
				group.SetCollapsed(false);
				group.Layout.ShrinkTools(true);
			}

			int total = this.SumWidths(false);
			for (int i = groups.Count - 1; i >= 0 && this.currentExtent >= 0; i--)
			{
				while (total > this.currentExtent && groups[i].Layout.ShrinkTools(false))
					total = this.SumWidths(false);
			}

			for (int i = groups.Count - 1; i >= 0 && this.currentExtent >= 0 && total > this.currentExtent; i--)
			{
				total -= groups[i].Layout.PreferredWidth - groups[i].Layout.CollapsedWidth;
				groups[i].SetCollapsed(true);

				// its drop-down shows the tools at their preferred sizes
				groups[i].Layout.ShrinkTools(true);
			}

			int x = this.lastPosition.X + GroupSpacing;
			foreach (RibbonGroup group in groups)
			{
				int width = group.IsCollapsed ? group.Layout.CollapsedWidth : group.Layout.PreferredWidth;
				group.Layout.LastPosition = new Rectangle(x, this.lastPosition.Y, width, this.lastPosition.Height);
				x += width + GroupSpacing;
			}
		}

		private int SumWidths(bool collapsed)
		{
			int total = GroupSpacing;
			foreach (RibbonGroup group in this.VisibleGroups)
				total += (collapsed ? group.Layout.CollapsedWidth : group.Layout.PreferredWidth) + GroupSpacing;
			return total;
		}

		private int Height
		{
			get { return this.tab.Ribbon != null ? this.tab.Ribbon.Metrics.TabPageHeight : 0; }
		}

		Size ILayoutItem.MinimumSize
		{
			get { return new Size(this.SumWidths(true), this.Height); }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return new Size(this.SumWidths(false), this.Height); }
		}
	}

	/// <summary>
	/// Lays a group's tools out in columns: a large tool takes a whole column, other tools and button groups stack three to a column.
	/// </summary>
	internal partial class RibbonGroupLayoutItem
	{
		private const int Padding = 3;
		private const int RowsPerColumn = 3;

		private readonly RibbonGroup group;
		private Rectangle lastPosition;

		internal RibbonGroupLayoutItem(RibbonGroup group)
		{
			this.group = group;
		}

		internal Rectangle LastPosition
		{
			get { return this.lastPosition; }
			set { this.lastPosition = value; }
		}

		/// <summary>A column of the layout: its items and width.</summary>
		private sealed class Column
		{
			internal readonly List<object> Items = new List<object>();
			internal int Width;
			internal bool Large;
		}

		// Items a gallery shows side by side in its in-ribbon preview.
		private const int GalleryPreviewColumns = 4;

		private static bool IsLarge(ToolBase tool)
		{
			return tool.IsLargeRibbonTool || tool is PopupGalleryTool;
		}

		private static Size GetSize(object item)
		{
			PopupGalleryTool gallery = item as PopupGalleryTool;
			if (gallery != null)
			{
				Size itemSize = gallery.PreviewInfo.ItemSize;
				return new Size(GalleryPreviewColumns * itemSize.Width + gallery.ButtonAreaWidth + 4, itemSize.Height + 4);
			}

			ToolBase tool = item as ToolBase;
			if (tool != null)
				return tool.CalculateLogicalSizeOfToolInstance();

			return ((ButtonGroupLayoutItem)item).PreferredSize;
		}

		/// <summary>Tools in order, with runs of tools sharing a button group name joined into one item.</summary>
		private List<object> GetItems()
		{
			List<object> items = new List<object>();
			ButtonGroupLayoutItem current = null;
			foreach (ToolBase tool in this.group.VisibleTools)
			{
				string buttonGroup = !IsLarge(tool) && tool.InstanceProps != null ? tool.InstanceProps.ButtonGroup : null;
				if (string.IsNullOrEmpty(buttonGroup))
				{
					current = null;
					items.Add(tool);
					continue;
				}

				if (current == null || current.ButtonGroup != buttonGroup)
				{
					current = new ButtonGroupLayoutItem(buttonGroup);
					items.Add(current);
				}
				current.Tools.Add(tool);
			}
			return items;
		}

		private List<Column> GetColumns()
		{
			List<Column> columns = new List<Column>();
			Column column = null;
			List<object> items = this.GetItems();
			if (this.group.LayoutDirection == RibbonGroupToolLayoutDirection.Horizontal)
				return this.GetRowColumns(items);

			foreach (object item in items)
			{
				Size size = GetSize(item);
				ToolBase tool = item as ToolBase;
				if (tool != null && IsLarge(tool))
				{
					column = new Column();
					column.Large = true;
					column.Items.Add(item);
					column.Width = size.Width;
					columns.Add(column);
					column = null;
					continue;
				}

				if (column == null || column.Items.Count >= RowsPerColumn)
				{
					column = new Column();
					columns.Add(column);
				}
				column.Items.Add(item);
				column.Width = Math.Max(column.Width, size.Width);
			}
			return columns;
		}

		/// <summary>Horizontal direction: small items fill three rows left to right, each row one "column" item list; large items keep a column each.</summary>
		private List<Column> GetRowColumns(List<object> items)
		{
			List<Column> columns = new List<Column>();
			List<object> small = new List<object>();
			foreach (object item in items)
			{
				ToolBase tool = item as ToolBase;
				if (tool != null && IsLarge(tool))
				{
					Column large = new Column();
					large.Large = true;
					large.Items.Add(item);
					large.Width = GetSize(item).Width;
					columns.Add(large);
				}
				else
					small.Add(item);
			}

			if (small.Count == 0)
				return columns;

			// Rows as even as the item count allows, then turned into columns position by position.
			int perRow = (small.Count + RowsPerColumn - 1) / RowsPerColumn;
			for (int c = 0; c < perRow; c++)
			{
				Column column = new Column();
				for (int r = 0; r < RowsPerColumn; r++)
				{
					int index = r * perRow + c;
					if (index < small.Count)
					{
						column.Items.Add(small[index]);
						column.Width = Math.Max(column.Width, GetSize(small[index]).Width);
					}
				}
				columns.Add(column);
			}
			return columns;
		}

		/// <summary>Steps the group's largest tools that are above their minimum size down one size (false when none is), or,
		/// with reset, gives every tool its preferred size again.</summary>
		internal bool ShrinkTools(bool reset)
		{
			RibbonToolSize largest = RibbonToolSize.Default;
			foreach (ToolBase tool in this.group.VisibleTools)
			{
				if (reset)
					tool.SizeOnRibbon = RibbonToolSize.Default;
				else if (tool.SizeOnRibbonResolved > tool.MinimumSizeOnRibbonResolved && tool.SizeOnRibbonResolved > largest)
					largest = tool.SizeOnRibbonResolved;
			}

			foreach (ToolBase tool in this.group.VisibleTools)
			{
				if (largest != RibbonToolSize.Default && tool.SizeOnRibbonResolved == largest && largest > tool.MinimumSizeOnRibbonResolved)
					tool.SizeOnRibbon = largest - 1;
			}
			return largest != RibbonToolSize.Default;
		}

		/// <summary>Width of the group with its tools at their sizes, at least as wide as its caption.</summary>
		internal int PreferredWidth
		{
			get
			{
				int width = Padding;
				foreach (Column column in this.GetColumns())
					width += column.Width + Padding;

				Ribbon ribbon = this.group.Ribbon;
				int captionWidth = ribbon != null ? ribbon.CalculateGroupCaptionSize(this.group).Width + 2 * Padding : 0;
				return Math.Max(width, captionWidth);
			}
		}

		/// <summary>Width of the button the group shows as when collapsed.</summary>
		internal int CollapsedWidth
		{
			get
			{
				Font font = Control.DefaultFont;
				Ribbon ribbon = this.group.Ribbon;
				if (ribbon != null && ribbon.RibbonContainer != null)
					font = ribbon.RibbonContainer.Font;
				return Math.Max(48, TextRenderer.MeasureText(this.group.Caption, font).Width + 12);
			}
		}

		/// <summary>Creates or reuses the tools' elements under the parent and places them in the tool area.</summary>
		internal void PositionElements(UIElement parent, Rectangle toolArea, ArrayList oldElements)
		{
			int x = toolArea.X + Padding;
			int rowHeight = Math.Max(1, (toolArea.Height - 2) / RowsPerColumn);
			foreach (Column column in this.GetColumns())
			{
				int y = toolArea.Y + 1;
				foreach (object item in column.Items)
				{
					Size size = GetSize(item);
					int height = column.Large ? toolArea.Height - 2 : Math.Min(size.Height, rowHeight);
					Rectangle rect = new Rectangle(x, y, column.Large ? column.Width : size.Width, height);

					ToolBase tool = item as ToolBase;
					UIElement element;
					if (tool is PopupGalleryTool)
					{
						// A gallery shows its items in an in-ribbon preview with scroll and drop-down buttons.
						GalleryPreviewUIElement preview = (GalleryPreviewUIElement)UIElement.ExtractExistingElement(oldElements, typeof(GalleryPreviewUIElement), true, tool)
							?? new GalleryPreviewUIElement(parent, (PopupGalleryTool)tool);
						element = tool.UIElement = preview;
					}
					else if (tool != null)
					{
						UIElement existing = UIElement.ExtractExistingElement(oldElements, typeof(UIElement), false, tool);
						element = tool.GetToolbarUIElement(parent, existing, false, false);
					}
					else
					{
						ButtonGroupLayoutItem buttonGroup = (ButtonGroupLayoutItem)item;
						RibbonButtonGroupUIElement groupElement = (RibbonButtonGroupUIElement)UIElement.ExtractExistingElement(oldElements, typeof(RibbonButtonGroupUIElement), true);
						if (groupElement == null)
							groupElement = new RibbonButtonGroupUIElement(parent, buttonGroup);
						else
							groupElement.Initialize(buttonGroup);
						element = groupElement;
					}

					element.Rect = rect;
					parent.ChildElements.Add(element);
					y += column.Large ? height : rowHeight;
				}
				x += column.Width + Padding;
			}
		}
	}

	/// <summary>
	/// Tools of a ribbon group that share a button group name: they show side by side in one framed row.
	/// </summary>
	internal partial class ButtonGroupLayoutItem : ILayoutItem
	{
		private readonly string buttonGroup;
		private readonly List<ToolBase> tools = new List<ToolBase>();

		internal ButtonGroupLayoutItem(string buttonGroup)
		{
			this.buttonGroup = buttonGroup;
		}

		internal string ButtonGroup
		{
			get { return this.buttonGroup; }
		}

		internal List<ToolBase> Tools
		{
			get { return this.tools; }
		}

		/// <summary>True when every tool is a plain or state button (they share one framed look).</summary>
		internal bool HasOnlyButtons
		{
			get
			{
				foreach (ToolBase tool in this.tools)
				{
					if (!(tool is ButtonTool) && !(tool is StateButtonTool))
						return false;
				}
				return true;
			}
		}

		internal Size PreferredSize
		{
			get
			{
				int width = 2, height = 0;
				foreach (ToolBase tool in this.tools)
				{
					Size size = tool.CalculateLogicalSizeOfToolInstance();
					width += size.Width;
					height = Math.Max(height, size.Height);
				}
				return new Size(width, height + 2);
			}
		}

		Size ILayoutItem.MinimumSize
		{
			get { return this.PreferredSize; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return this.PreferredSize; }
		}

		/// <summary>Places the tools' elements left to right in the rectangle inside the group's borders, reusing the old ones.</summary>
		internal void LayoutContainer(Rectangle rect, UIElement parent, ArrayList oldElements)
		{
			int x = rect.X;
			foreach (ToolBase tool in this.tools)
			{
				Size size = tool.CalculateLogicalSizeOfToolInstance();
				UIElement existing = oldElements != null ? UIElement.ExtractExistingElement(oldElements, typeof(UIElement), false, tool) : null;
				UIElement element = tool.GetToolbarUIElement(parent, existing, false, false);
				element.Rect = new Rectangle(x, rect.Y, size.Width, rect.Height);
				parent.ChildElements.Add(element);
				x += size.Width;
			}
		}
	}

	/// <summary>
	/// Base of the agents that drop ribbon content down in a popup dock area (a minimized ribbon's tab, a collapsed group).
	/// </summary>
	internal abstract partial class RibbonMenuAgentBase : MenuAgentBase
	{
		private readonly Ribbon ribbon;

		protected RibbonMenuAgentBase(Ribbon ribbon) : base(ribbon.ToolbarsManager)
		{
			this.ribbon = ribbon;
		}

		internal Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.Menu); }
		}

		/// <summary>Size of the dropped-down page.</summary>
		internal abstract Size PopupSize { get; }

		internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
		{
			minSize = preferredMinSize = preferredSize = maxSize = this.PopupSize;
		}

		/// <summary>The page drops down whenever the ribbon shows (it has no menu items).</summary>
		protected internal override bool OkToDropDown
		{
			get { return this.ribbon.VisibleResolved; }
		}

		protected internal override PopupControlBase GetPopupControl()
		{
			RibbonPopupControl control = new RibbonPopupControl(this);
			control.Size = this.PopupSize;
			return control;
		}

		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
		{
			this.ToolbarsManager.ResolveDockAreaAppearance(this.ribbon.RibbonContainer, ref appearance, ref requestedProps);
		}
	}

	/// <summary>
	/// Drops the selected tab's page down while the ribbon is minimized.
	/// </summary>
	internal partial class RibbonTabMenuAgent : RibbonMenuAgentBase
	{
		internal RibbonTabMenuAgent(Ribbon ribbon) : base(ribbon)
		{
		}

		internal override Size PopupSize
		{
			get { return new Size(this.Ribbon.RibbonContainerExtent, this.Ribbon.Metrics.TabPageHeight); }
		}
	}

	/// <summary>
	/// Drops a collapsed group down below its button.
	/// </summary>
	internal partial class RibbonGroupMenuAgent : RibbonMenuAgentBase
	{
		private readonly RibbonGroup group;

		internal RibbonGroupMenuAgent(RibbonGroup group) : base(group.Ribbon)
		{
			this.group = group;
		}

		internal RibbonGroup Group
		{
			get { return this.group; }
		}

		internal override Size PopupSize
		{
			get { return new Size(this.group.Layout.PreferredWidth + 4, this.Ribbon.Metrics.TabPageHeight); }
		}
	}

	/// <summary>
	/// The popup window of a ribbon agent: it hosts a popup dock area that shows the ribbon content.
	/// </summary>
	internal partial class RibbonPopupControl : PopupControlBase
	{
		private readonly UltraToolbarsDockArea dockArea;

		internal RibbonPopupControl(RibbonMenuAgentBase agent) : base(agent)
		{
			this.dockArea = new UltraToolbarsDockArea(agent.ToolbarsManager, agent);
			this.dockArea.Dock = DockStyle.Fill;

			// the tools are measured in the font of the control they dock within (the popup's own is the menu font)
			if (agent.ToolbarsManager.DockWithinContainer != null)
				this.dockArea.Font = agent.ToolbarsManager.DockWithinContainer.Font;
			this.Controls.Add(this.dockArea);
		}

		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			return new PopupMenuControlUIElement(this);
		}
	}
}
