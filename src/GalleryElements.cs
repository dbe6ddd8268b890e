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
			info.SetRows(rows, (count + columns - 1) / columns);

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

		protected override bool ButtonClick()
		{
			GalleryToolItem item = this.Item;
			PopupGalleryTool tool = item.GalleryTool;
			if (tool == null || tool.ToolbarsManager == null)
				return false;

			tool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolItemClick, new GalleryToolItemEventArgs(tool, item));
			return true;
		}
	}

	/// <summary>
	/// The drop-down window of a gallery tool.
	/// </summary>
	internal partial class PopupGalleryControl : PopupControlBase
	{
		internal PopupGalleryControl(MenuAgentBase agent) : base(agent)
		{
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			return new PopupMenuControlUIElement(this);
		}
	}
}
