// Stand-in for the base library: what an element is drawn with, and the plain drawing steps elements share.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// The state of one element's drawing, handed by reference to its drawing steps.
	public partial struct UIElementDrawParams
	{
		private UIElement element;
		private Graphics graphics;
		private Rectangle invalidRect;
		private DrawCache drawCache;

		public AppearanceData AppearanceData;

		public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect, AppearanceData appearance, DrawCache drawCache)
		{
			this.element = element;
			this.graphics = graphics;
			this.invalidRect = invalidRect;
			this.drawCache = drawCache;
			this.AppearanceData = appearance;
		}

		public UIElement Element
		{
			get { return this.element; }
		}

		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		public Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		public Control Control
		{
			get { return this.element != null ? this.element.Control : null; }
		}

		public DrawCache DrawCache
		{
			get
			{
				if (this.drawCache == null)
					this.drawCache = new DrawCache();

				return this.drawCache;
			}
		}

		public Color TextColor
		{
			get
			{
				if (this.element != null && !this.element.Enabled)
				{
					if (!this.AppearanceData.ForeColorDisabled.IsEmpty)
						return this.AppearanceData.ForeColorDisabled;

					return SystemColors.GrayText;
				}

				if (!this.AppearanceData.ForeColor.IsEmpty)
					return this.AppearanceData.ForeColor;

				Control control = this.Control;
				return control != null ? control.ForeColor : SystemColors.ControlText;
			}
		}

		public Font CreateFont()
		{
			Control control = this.Control;
			Font baseFont = control != null ? control.Font : Control.DefaultFont;

			return DrawUtility.CreateFont(ref this.AppearanceData, baseFont);
		}

		public Pen GetPen(DrawCache.PenType penType, Color color)
		{
			return this.DrawCache.GetPen(penType, color);
		}

		public void DrawImage(Image image, Rectangle dest, Rectangle src, ImageAttributes imageAttributes)
		{
			if (image == null)
				return;

			if (imageAttributes != null)
				this.graphics.DrawImage(image, dest, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, imageAttributes);
			else
				this.graphics.DrawImage(image, dest, src, GraphicsUnit.Pixel);
		}

		public void DrawImage(Image image, Rectangle dest, bool scaleImage, ImageAttributes imageAttributes)
		{
			if (image == null)
				return;

			Rectangle src = new Rectangle(Point.Empty, image.Size);

			if (!scaleImage)
			{
				dest = new Rectangle(dest.Location, new Size(Math.Min(dest.Width, src.Width), Math.Min(dest.Height, src.Height)));
				src.Size = dest.Size;
			}

			this.DrawImage(image, dest, src, imageAttributes);
		}

		public void DrawImage(Image image, Rectangle dest)
		{
			if (image == null)
				return;

			if (this.element != null && !this.element.Enabled)
				ControlPaint.DrawImageDisabled(this.graphics, image, dest.X, dest.Y, Color.Transparent);
			else
				this.graphics.DrawImage(image, dest);
		}

		public void DrawBackColor(Rectangle rect)
		{
			DrawUtility.DrawBackColor(this.element, this.graphics, ref this.AppearanceData, rect, this.invalidRect, true);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			this.DrawBorders(borderStyle, sides, this.element != null ? this.element.Rect : Rectangle.Empty);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0 || sides == 0)
				return;

			Color color = this.AppearanceData.BorderColor;
			if (color.IsEmpty)
				color = SystemColors.ControlDark;

			switch (borderStyle)
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.None:
					return;

				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RaisedSoft:
				case UIElementBorderStyle.Etched:
				case UIElementBorderStyle.Rounded1Etched:
					ControlPaint.DrawBorder3D(this.graphics, rect, DrawUtility.GetBorder3DStyle(borderStyle), sides);
					return;
			}

			DrawCache.PenType penType = DrawCache.PenType.Solid;
			if (borderStyle == UIElementBorderStyle.Dotted)
				penType = DrawCache.PenType.Dotted;
			else if (borderStyle == UIElementBorderStyle.Dashed)
				penType = DrawCache.PenType.Dashed;

			DrawUtility.DrawRectangleSides(this.graphics, this.GetPen(penType, color), rect, sides);
		}

		private static GlyphInfoBase checkBoxGlyph;
		private static GlyphInfoBase radioButtonGlyph;

		private static GlyphInfoBase CheckBoxGlyph
		{
			get
			{
				if (checkBoxGlyph == null)
					checkBoxGlyph = new GlyphInfoBase(new Size(13, 13), SystemColors.ControlDarkDark, SystemColors.Window, SystemColors.ControlText);

				return checkBoxGlyph;
			}
		}

		private static GlyphInfoBase RadioButtonGlyph
		{
			get
			{
				if (radioButtonGlyph == null)
					radioButtonGlyph = new GlyphInfoBase(new Size(13, 13), SystemColors.ControlDarkDark, SystemColors.Window, SystemColors.ControlText);

				return radioButtonGlyph;
			}
		}

		// The styled glyphs all draw the one plain glyph.
		public static GlyphInfoBase Office2007CheckBoxGlyphInfo { get { return CheckBoxGlyph; } }
		public static GlyphInfoBase Office2007RadioButtonGlyphInfo { get { return RadioButtonGlyph; } }
		public static GlyphInfoBase Office2010CheckBoxGlyphInfo { get { return CheckBoxGlyph; } }
		public static GlyphInfoBase Office2010RadioButtonGlyphInfo { get { return RadioButtonGlyph; } }
		public static GlyphInfoBase Office2013CheckBoxGlyphInfo { get { return CheckBoxGlyph; } }
		public static GlyphInfoBase Office2013RadioButtonGlyphInfo { get { return RadioButtonGlyph; } }
		public static GlyphInfoBase ScenicRibbonCheckBoxGlyphInfo { get { return CheckBoxGlyph; } }
		public static GlyphInfoBase ScenicRibbonRadioButtonGlyphInfo { get { return RadioButtonGlyph; } }
	}
}
