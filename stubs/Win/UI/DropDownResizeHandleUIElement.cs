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

			Size size = new Size(
				Math.Max(MinimumDropDownSize.Width, this.sizeAtAdjustmentStart.Width + delta.X),
				Math.Max(MinimumDropDownSize.Height, this.sizeAtAdjustmentStart.Height + delta.Y));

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
