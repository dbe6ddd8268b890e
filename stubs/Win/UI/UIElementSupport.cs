// Stand-in for the base library: the small types around the UIElement framework.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// The child elements of an element, in drawing order (the last is on top).
	public partial class UIElementsCollection : ArrayList
	{
		public UIElementsCollection()
		{
		}

		public UIElementsCollection(int capacity)
			: base(Math.Max(0, capacity))
		{
		}

		public new UIElement this[int index]
		{
			get { return (UIElement)base[index]; }
			set { base[index] = value; }
		}

		// Elements added while the owner positions its children (see UIElement.VerifyChildElements).
		private ArrayList added;

		public override int Add(object value)
		{
			if (this.added != null)
				this.added.Add(value);

			return base.Add(value);
		}

		public override void Insert(int index, object value)
		{
			if (this.added != null)
				this.added.Add(value);

			base.Insert(index, value);
		}

		internal ArrayList StartNotingAdds()
		{
			ArrayList previous = this.added;
			this.added = new ArrayList();
			return previous;
		}

		internal bool AddedDuringPass(object element)
		{
			return this.added != null && this.added.Contains(element);
		}

		internal ArrayList EndNotingAdds(ArrayList previous)
		{
			ArrayList result = this.added;
			this.added = previous;

			if (previous != null && result != null)
				previous.AddRange(result);

			return result ?? new ArrayList();
		}

		public UIElement[] ToElementArray()
		{
			UIElement[] elements = new UIElement[this.Count];
			this.CopyTo(elements);
			return elements;
		}
	}

	// Widths of the four borders of an element.
	public struct UIElementBorderWidths
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public UIElementBorderWidths(int left, int top, int right, int bottom)
		{
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}
	}

	// A mouse message as the root element sees it before routing it.
	public struct MouseMessageInfo
	{
		public MouseButtons Buttons;
		public int X;
		public int Y;
		public int Clicks;
		public int Delta;

		public MouseMessageInfo(MouseEventArgs e)
		{
			this.Buttons = e.Button;
			this.X = e.X;
			this.Y = e.Y;
			this.Clicks = e.Clicks;
			this.Delta = e.Delta;
		}

	}

	// Pens and brushes made during one paint, disposed when it ends.
	public partial class DrawCache : IDisposable
	{
		// Line style of a cached pen.
		public enum PenType
		{
			Solid,
			Dotted,
			Dashed,
		}

		private Dictionary<KeyValuePair<PenType, Color>, Pen> pens = new Dictionary<KeyValuePair<PenType, Color>, Pen>();
		private Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

		public Pen GetPen(PenType penType, Color color)
		{
			KeyValuePair<PenType, Color> key = new KeyValuePair<PenType, Color>(penType, color);
			Pen pen;

			if (!this.pens.TryGetValue(key, out pen))
			{
				pen = new Pen(color);

				if (penType == PenType.Dotted)
					pen.DashStyle = DashStyle.Dot;
				else if (penType == PenType.Dashed)
					pen.DashStyle = DashStyle.Dash;

				this.pens[key] = pen;
			}

			return pen;
		}

		public SolidBrush GetSolidBrush(Color color)
		{
			SolidBrush brush;

			if (!this.brushes.TryGetValue(color, out brush))
			{
				brush = new SolidBrush(color);
				this.brushes[color] = brush;
			}

			return brush;
		}

		public void Dispose()
		{
			foreach (Pen pen in this.pens.Values)
				pen.Dispose();

			foreach (SolidBrush brush in this.brushes.Values)
				brush.Dispose();

			this.pens.Clear();
			this.brushes.Clear();
		}
	}

	// Describes how a check box or radio button glyph is drawn.
	public partial class GlyphInfoBase
	{
		public GlyphInfoBase(Size glyphSize, Color borderColor, Color backColor, Color checkColor)
		{
			this.GlyphSize = glyphSize;
			this.BorderColor = borderColor;
			this.BackColor = backColor;
			this.CheckColor = checkColor;
		}

		public Size GlyphSize { get; private set; }
		public Color BorderColor { get; private set; }
		public Color BackColor { get; private set; }
		public Color CheckColor { get; private set; }

		public virtual void DrawGlyph(Graphics graphics, Rectangle rect, bool isChecked, bool radio)
		{
			Rectangle r = new Rectangle(rect.X + (rect.Width - this.GlyphSize.Width) / 2,
				rect.Y + (rect.Height - this.GlyphSize.Height) / 2, this.GlyphSize.Width - 1, this.GlyphSize.Height - 1);

			using (SolidBrush back = new SolidBrush(this.BackColor))
			using (Pen border = new Pen(this.BorderColor))
			using (SolidBrush check = new SolidBrush(this.CheckColor))
			{
				if (radio)
				{
					graphics.FillEllipse(back, r);
					graphics.DrawEllipse(border, r);

					if (isChecked)
						graphics.FillEllipse(check, Rectangle.Inflate(r, -3, -3));
				}
				else
				{
					graphics.FillRectangle(back, r);
					graphics.DrawRectangle(border, r);

					if (isChecked)
					{
						using (Pen checkPen = new Pen(this.CheckColor, 2))
						{
							graphics.DrawLines(checkPen, new Point[] {
								new Point(r.X + 3, r.Y + r.Height / 2),
								new Point(r.X + r.Width / 2 - 1, r.Bottom - 3),
								new Point(r.Right - 3, r.Y + 3) });
						}
					}
				}
			}
		}
	}

	// Lets code outside an element draw parts of it instead.
	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	// The component or control that owns a tree of elements.
	public interface IUltraControl
	{
		bool SupportThemes { get; }
	}
}
