// Stand-in for the base library: the grip of a resizable drop-down; dragging it resizes the drop-down window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// The resize grip of a drop-down.
	public partial class DropDownResizeHandleUIElement : UIElement
	{
		private Size sizeAtAdjustmentStart;

		private static readonly Size MinimumDropDownSize = new Size(24, 24);

		public DropDownResizeHandleUIElement(UIElement parent)
			: base(parent)
		{
		}

		protected virtual Color GrabHandleDarkColor
		{
			get { return SystemColors.ControlDark; }
		}

		protected virtual Color GrabHandleLightColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		private Form DropDownWindow
		{
			get
			{
				Control control = this.Control;
				return control != null ? control.FindForm() : null;
			}
		}

		public override Cursor GetAdjustableCursor(Point point)
		{
			Rectangle corner = this.GripRect;
			return corner.Contains(point) ? Cursors.SizeNWSE : Cursors.SizeNS;
		}

		private Rectangle GripRect
		{
			get
			{
				Rectangle r = this.Rect;
				int side = Math.Min(r.Height, 12);
				return new Rectangle(r.Right - side, r.Bottom - side, side, side);
			}
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			Form window = this.DropDownWindow;
			this.sizeAtAdjustmentStart = window != null ? window.Size : Size.Empty;

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		protected override void OnElementAdjusting(Point delta)
		{
			this.ResizeDropDown(delta);
		}

		protected override void OnElementAdjusted(Point delta)
		{
			this.ResizeDropDown(delta);
		}

		private void ResizeDropDown(Point delta)
		{
			Form window = this.DropDownWindow;

			if (window == null || this.sizeAtAdjustmentStart.IsEmpty)
				return;

			// between the minimum and maximum (0: none) the drop-down control filling the window keeps
			Size minimum = this.Control.MinimumSize, maximum = this.Control.MaximumSize;
			Size size = new Size(
				Math.Max(Math.Max(MinimumDropDownSize.Width, minimum.Width), this.sizeAtAdjustmentStart.Width + delta.X),
				Math.Max(Math.Max(MinimumDropDownSize.Height, minimum.Height), this.sizeAtAdjustmentStart.Height + delta.Y));

			if (maximum.Width > 0)
				size.Width = Math.Min(size.Width, maximum.Width);

			if (maximum.Height > 0)
				size.Height = Math.Min(size.Height, maximum.Height);

			if (window.Size != size)
				window.Size = size;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle grip = this.GripRect;
			Brush dark = drawParams.DrawCache.GetSolidBrush(this.GrabHandleDarkColor);
			Brush light = drawParams.DrawCache.GetSolidBrush(this.GrabHandleLightColor);

			for (int row = 0; row < 3; row++)
			{
				for (int column = 2 - row; column < 3; column++)
				{
					int x = grip.Right - 4 * (3 - column);
					int y = grip.Bottom - 4 * (3 - row);

					drawParams.Graphics.FillRectangle(light, x + 1, y + 1, 2, 2);
					drawParams.Graphics.FillRectangle(dark, x, y, 2, 2);
				}
			}
		}
	}
}
