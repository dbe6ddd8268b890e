using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Rows of an in-ribbon gallery preview: the first shown row, how many fully show and how many there are.
	/// </summary>
	public partial class GalleryPreviewInfo : SubObjectBase
	{
		private int currentRow;
		private int fullyVisibleRows;
		private int totalRows;

		/// <summary>Zero-based index of the first row shown.</summary>
		public int CurrentRow
		{
			get { return this.currentRow; }
			set
			{
				int row = Math.Max(0, Math.Min(value, Math.Max(0, this.totalRows - Math.Max(1, this.fullyVisibleRows))));
				if (row == this.currentRow)
					return;

				this.currentRow = row;
				this.NotifyPropChange(GalleryPreviewInfoPropertyIds.CurrentRow);
			}
		}

		public int FullyVisibleRows
		{
			get { return this.fullyVisibleRows; }
		}

		public int TotalRows
		{
			get { return this.totalRows; }
		}

		/// <summary>Stores the row counts found by the preview's layout.</summary>
		internal void SetRows(int fullyVisible, int total)
		{
			this.fullyVisibleRows = fullyVisible;
			this.totalRows = total;
			if (this.currentRow > Math.Max(0, total - Math.Max(1, fullyVisible)))
				this.currentRow = Math.Max(0, total - Math.Max(1, fullyVisible));
		}

		internal bool CanScrollUp
		{
			get { return this.currentRow > 0; }
		}

		internal bool CanScrollDown
		{
			get { return this.currentRow + Math.Max(1, this.fullyVisibleRows) < this.totalRows; }
		}
	}

	/// <summary>
	/// The preview rows of a popup gallery tool shown in a ribbon group.
	/// </summary>
	public partial class GalleryToolPreviewInfo : GalleryPreviewInfo
	{
		private readonly PopupGalleryTool tool;

		internal GalleryToolPreviewInfo(PopupGalleryTool tool)
		{
			this.tool = tool;
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.tool; }
		}

		/// <summary>Size of one item in the preview.</summary>
		internal Size ItemSize
		{
			get
			{
				UltraToolbarsManager manager = this.tool.ToolbarsManager;
				Size image = manager != null ? manager.ImageSizeLarge : new Size(32, 32);
				return new Size(image.Width + 8, image.Height + 8);
			}
		}
	}

	/// <summary>
	/// The column of scroll and drop-down buttons at the right of a gallery preview.
	/// </summary>
	public partial class GalleryPreviewButtonAreaUIElement : UIElement
	{
		internal GalleryPreviewButtonAreaUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();

			Rectangle rect = this.Rect;
			int height = rect.Height / 3;
			Type[] types = { typeof(GalleryPreviewScrollUpButtonUIElement), typeof(GalleryPreviewScrollDownButtonUIElement), typeof(GalleryPreviewDropDownButtonUIElement) };
			for (int i = 0; i < types.Length; i++)
			{
				UIElement button = UIElement.ExtractExistingElement(oldList, types[i], true);
				if (button == null)
				{
					if (i == 0)
						button = new GalleryPreviewScrollUpButtonUIElement(this);
					else if (i == 1)
						button = new GalleryPreviewScrollDownButtonUIElement(this);
					else
						button = new GalleryPreviewDropDownButtonUIElement(this);
				}
				button.Rect = new Rectangle(rect.X, rect.Y + i * height, rect.Width, i == 2 ? rect.Bottom - (rect.Y + 2 * height) : height);
				this.ChildElements.Add(button);
			}
		}
	}

	/// <summary>
	/// Scrolls the preview one row up.
	/// </summary>
	public partial class GalleryPreviewScrollUpButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewScrollUpButtonUIElement(UIElement parent) : base(parent)
		{
		}

		protected internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Up; }
		}

		public override bool Enabled
		{
			get { return this.GalleryTool != null && this.GalleryTool.PreviewInfo.CanScrollUp; }
		}

		protected override bool ButtonClick()
		{
			this.GalleryTool.PreviewInfo.CurrentRow--;
			return true;
		}
	}

	/// <summary>
	/// Scrolls the preview one row down.
	/// </summary>
	public partial class GalleryPreviewScrollDownButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewScrollDownButtonUIElement(UIElement parent) : base(parent)
		{
		}

		protected internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Down; }
		}

		public override bool Enabled
		{
			get { return this.GalleryTool != null && this.GalleryTool.PreviewInfo.CanScrollDown; }
		}

		protected override bool ButtonClick()
		{
			this.GalleryTool.PreviewInfo.CurrentRow++;
			return true;
		}
	}

	/// <summary>
	/// Drops the whole gallery down.
	/// </summary>
	public partial class GalleryPreviewDropDownButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewDropDownButtonUIElement(UIElement parent) : base(parent)
		{
		}

		protected internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Down; }
		}

		protected override bool ButtonClick()
		{
			this.GalleryTool.DropDown(false);
			return true;
		}
	}

	/// <summary>
	/// The face of a gallery preview button: its arrow.
	/// </summary>
	public partial class GalleryPreviewButtonInnerUIElement : UIElement
	{
		internal GalleryPreviewButtonInnerUIElement(GalleryPreviewButtonUIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			GalleryPreviewButtonUIElement button = (GalleryPreviewButtonUIElement)this.Parent;
			ArrowUIElement arrow = this.ChildElements.Count > 0 ? this.ChildElements[0] as ArrowUIElement : null;
			this.ChildElements.Clear();
			if (arrow == null)
				arrow = new ArrowUIElement(this, button, button.ArrowOrientation, ArrowUIElement.ArrowSize.Small);
			else
				arrow.Initialize(button.ArrowOrientation, ArrowUIElement.ArrowSize.Small);
			arrow.Rect = this.Rect;
			this.ChildElements.Add(arrow);
		}
	}

	/// <summary>
	/// The items of a gallery preview, in rows from the preview info's current row.
	/// </summary>
	public partial class GalleryPreviewItemAreaUIElement : UIElement
	{
		internal GalleryPreviewItemAreaUIElement(UIElement parent, PopupGalleryTool tool) : base(parent)
		{
			this.PrimaryContext = tool;
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.PrimaryContext as PopupGalleryTool; }
		}

		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			PopupGalleryTool tool = this.GalleryTool;
			if (tool == null)
				return;

			GalleryToolPreviewInfo info = tool.PreviewInfo;
			Size itemSize = info.ItemSize;
			Rectangle rect = this.Rect;
			int columns = Math.Max(1, rect.Width / itemSize.Width);
			int rows = Math.Max(1, rect.Height / itemSize.Height);
			int count = tool.Items.Count;
			bool couldScrollUp = info.CanScrollUp, couldScrollDown = info.CanScrollDown;
			info.SetRows(rows, (count + columns - 1) / columns);
			// The scroll buttons, drawn before the items, are enabled from these rows: redraw them when that changes.
			if (info.CanScrollUp != couldScrollUp || info.CanScrollDown != couldScrollDown)
				this.Parent.Invalidate();

			for (int i = info.CurrentRow * columns, shown = 0; i < count && shown < rows * columns; i++, shown++)
			{
				GalleryToolItem item = tool.Items[i];
				GalleryPreviewItemUIElement element = (GalleryPreviewItemUIElement)UIElement.ExtractExistingElement(oldList, typeof(GalleryPreviewItemUIElement), true, item)
					?? new GalleryPreviewItemUIElement(this, item);
				element.Rect = new Rectangle(rect.X + (shown % columns) * itemSize.Width, rect.Y + (shown / columns) * itemSize.Height, itemSize.Width, itemSize.Height);
				this.ChildElements.Add(element);
			}
		}
	}

	/// <summary>
	/// One gallery item in the preview: its image (or title); a click raises GalleryToolItemClick.
	/// </summary>
	public partial class GalleryPreviewItemUIElement : ButtonUIElementBase
	{
		internal GalleryPreviewItemUIElement(UIElement parent, GalleryToolItem item) : base(parent)
		{
			this.PrimaryContext = item;
		}

		internal GalleryToolItem Item
		{
			get { return (GalleryToolItem)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.IsHotTracked ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			GalleryToolItem item = this.Item;
			PopupGalleryTool tool = item.GalleryTool;
			UltraToolbarsManager manager = tool != null ? tool.ToolbarsManager : null;
			Image image = null;
			if (item.HasAppearance)
			{
				object value = item.Appearance.Image;
				image = value as Image;
				if (image == null && value is int && manager != null && manager.ImageListLarge != null && (int)value < manager.ImageListLarge.Images.Count)
					image = manager.ImageListLarge.Images[(int)value];
			}
			Rectangle rect = this.RectInsideBorders;
			if (image != null)
			{
				ImageUIElement imageElement = new ImageUIElement(this, image);
				imageElement.Rect = rect;
				this.ChildElements.Add(imageElement);
			}
			else
			{
				TextUIElement text = new TextUIElement(this, item.Title.Length > 0 ? item.Title : item.Key);
				text.Rect = rect;
				this.ChildElements.Add(text);
			}
		}

		/// <summary>The item under the mouse is the gallery's active item.</summary>
		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();
			PopupGalleryTool tool = this.Item.GalleryTool;
			if (tool != null && tool.ToolbarsManager != null)
				tool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolActiveItemChange, new GalleryToolItemEventArgs(tool, this.Item));
		}

		/// <summary>While customizing, a press goes on to the preview, which selects the gallery tool.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return !this.Item.GalleryTool.ToolbarsManager.Customizing && base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		protected override bool ButtonClick()
		{
			GalleryToolItem item = this.Item;
			PopupGalleryTool tool = item.GalleryTool;
			if (tool == null || tool.ToolbarsManager == null)
				return false;

			tool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolItemClick, new GalleryToolItemEventArgs(tool, item));
			// A click in the drop-down, in the preview of the tool whose drop-down is open, or in a collapsed group's drop-down (a minimized ribbon's
			// dropped tab page), closes it once the mouse message is done with the window.
			if (this.Control is PopupGalleryControl || this.GetContext(typeof(PopupGalleryTool), true) is PopupGalleryTool preview && preview.IsOpen || tool.ToolbarsManager.PopupManager.CurrentMenuAgent is RibbonMenuAgentBase)
				this.Control.BeginInvoke(new MethodInvoker(tool.ToolbarsManager.PopupManager.CloseAllPopups));
			return true;
		}
	}

	/// <summary>
	/// The drop-down window of a gallery tool.
	/// </summary>
	internal partial class PopupGalleryControl : PopupControlBase
	{
		private PopupGalleryControlUIElement mainElement;

		internal PopupGalleryControl(MenuAgentBase agent) : base(agent)
		{
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			return this.mainElement ?? (this.mainElement = new PopupGalleryControlUIElement(this));
		}
	}

	/// <summary>
	/// The menu agent of a gallery tool: it drops the whole gallery down and, from its filter bar, the filter list.
	/// </summary>
	internal partial class GalleryMenuAgent : PopupMenuAgent
	{
		private GalleryToolFilterListMenuAgent filterListAgent;

		internal GalleryMenuAgent(PopupGalleryTool tool) : base(tool)
		{
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return (PopupGalleryTool)this.PopupMenuTool; }
		}

		protected internal override bool OkToDropDown
		{
			get { return this.GalleryTool.EnabledResolved && this.GalleryTool.Items.Count > 0; }
		}

		protected internal override PopupControlBase GetPopupControl()
		{
			PopupGalleryControl control = new PopupGalleryControl(this);
			control.Size = this.CalculateRequiredDropDownSize();
			return control;
		}

		internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
		{
			UIElementBorderWidths borders = this.ToolbarsManager.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides);
			int width = PopupGalleryControlUIElement.Columns * this.GalleryTool.PreviewInfo.ItemSize.Width;
			int height = PopupGalleryControlUIElement.PositionGallery(this.GalleryTool, new Rectangle(0, 0, width, 0), null, null);
			minSize = preferredMinSize = preferredSize = maxSize = new Size(width + borders.Left + borders.Right, height + borders.Top + borders.Bottom);
		}

		/// <summary>Drops the list of the gallery's group filters down below the filter bar.</summary>
		internal void DropDownFilterList(UIElement filterBar)
		{
			if (this.filterListAgent == null)
				this.filterListAgent = new GalleryToolFilterListMenuAgent(this.GalleryTool, this.ToolbarsManager);
			this.filterListAgent.MenuItems.Clear();
			foreach (GalleryToolItemGroupFilter filter in this.GalleryTool.GroupFilters)
				this.filterListAgent.MenuItems.Add(new GalleryToolFilterMenuItem(filter));

			Rectangle rect = filterBar.Control.RectangleToScreen(filterBar.Rect);
			this.GalleryTool.FilterListDropedDown = true;
			this.filterListAgent.DropDown(filterBar.Control, new Point(rect.Left, rect.Bottom), rect, DropDownPosition.BelowExclusionAreaOrBelowParent, false, true, false, true);
		}
	}

	/// <summary>
	/// Root element of a gallery's drop-down: the filter bar, then each shown group's caption over its items.
	/// </summary>
	public partial class PopupGalleryControlUIElement : PopupMenuControlUIElement
	{
		internal const int Columns = 5;

		internal PopupGalleryControlUIElement(PopupGalleryControl control) : base(control)
		{
		}

		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();
			PositionGallery(((GalleryMenuAgent)this.MenuAgent).GalleryTool, this.RectInsideBorders, this, oldList);
		}

		/// <summary>While customizing, a press on an item or a group's caption selects it and clicks nothing.</summary>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			return manager != null && manager.Customizing && manager.OnCustomizeElementMouseDown(this.ElementFromPoint(new Point(msgInfo.X, msgInfo.Y))) || base.OnPreMouseDown(ref msgInfo);
		}

		/// <summary>Lays the gallery out in the rectangle (with no parent, only measures); returns the height it takes.</summary>
		internal static int PositionGallery(PopupGalleryTool tool, Rectangle rect, UIElement parent, ArrayList oldList)
		{
			Size itemSize = tool.PreviewInfo.ItemSize;
			int lineHeight = tool.FontResolved.Height + 6;
			int y = rect.Y;
			if (tool.GroupFilters.Count > 0)
			{
				GalleryFilterBarUIElement bar = parent == null ? null : (GalleryFilterBarUIElement)UIElement.ExtractExistingElement(oldList, typeof(GalleryFilterBarUIElement), true) ?? new GalleryFilterBarUIElement(parent);
				y = AddElement(parent, bar, new Rectangle(rect.X, y, rect.Width, lineHeight));
			}

			// The shown groups (all, or the selected filter's), each caption over its items; a gallery without groups
			// shows its items under no caption.
			GalleryToolItemGroupFilter filter = tool.SelectedGroupFilter;
			List<GalleryToolItem> items = new List<GalleryToolItem>(tool.Items);
			foreach (GalleryToolItemGroup group in tool.Groups.Count > 0 ? tool.Groups : (IEnumerable<GalleryToolItemGroup>)new GalleryToolItemGroup[1])
			{
				if (group != null && (!group.Visible || (filter != null && !filter.Groups.Contains(group.Key))))
					continue;

				if (group != null)
				{
					items = new List<GalleryToolItem>(group.Items);
					GalleryGroupCaptionUIElement caption = parent == null ? null : (GalleryGroupCaptionUIElement)UIElement.ExtractExistingElement(oldList, typeof(GalleryGroupCaptionUIElement), true, group) ?? new GalleryGroupCaptionUIElement(parent, group);
					y = AddElement(parent, caption, new Rectangle(rect.X, y, rect.Width, lineHeight));
				}

				for (int i = 0; i < items.Count; i++)
				{
					GalleryPreviewItemUIElement element = parent == null ? null : (GalleryPreviewItemUIElement)UIElement.ExtractExistingElement(oldList, typeof(GalleryPreviewItemUIElement), true, items[i]) ?? new GalleryPreviewItemUIElement(parent, items[i]);
					AddElement(parent, element, new Rectangle(rect.X + (i % Columns) * itemSize.Width, y + (i / Columns) * itemSize.Height, itemSize.Width, itemSize.Height));
				}
				y += (items.Count + Columns - 1) / Columns * itemSize.Height;
			}
			return y - rect.Y;
		}

		private static int AddElement(UIElement parent, UIElement element, Rectangle rect)
		{
			if (parent != null)
			{
				element.Rect = rect;
				parent.ChildElements.Add(element);
			}
			return rect.Bottom;
		}
	}

	/// <summary>
	/// The bar at the top of a gallery's drop-down: the selected filter (else the gallery's caption); a click drops the
	/// filter list down.
	/// </summary>
	public partial class GalleryFilterBarUIElement : ButtonUIElementBase
	{
		internal GalleryFilterBarUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			PopupGalleryTool tool = ((GalleryMenuAgent)this.GetContext(typeof(GalleryMenuAgent))).GalleryTool;
			this.ChildElements.Clear();
			TextUIElement text = new TextUIElement(this, (tool.SelectedGroupFilter != null ? tool.SelectedGroupFilter.ToString() : tool.CaptionResolved) + " \u25BE");
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}

		protected override bool ButtonClick()
		{
			((GalleryMenuAgent)this.GetContext(typeof(GalleryMenuAgent))).DropDownFilterList(this);
			return true;
		}
	}

	/// <summary>
	/// The caption over a group's items in a gallery's drop-down.
	/// </summary>
	public partial class GalleryGroupCaptionUIElement : UIElement
	{
		internal GalleryGroupCaptionUIElement(UIElement parent, GalleryToolItemGroup group) : base(parent)
		{
			this.PrimaryContext = group;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		protected override void PositionChildElements()
		{
			GalleryToolItemGroup group = (GalleryToolItemGroup)this.PrimaryContext;
			this.ChildElements.Clear();
			TextUIElement text = new TextUIElement(this, group.Text.Length > 0 ? group.Text : group.Key);
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}
	}
}
