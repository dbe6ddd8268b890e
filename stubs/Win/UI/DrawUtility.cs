// Stand-in for the base library: drawing helpers, plain System.Drawing (back colour or gradient, rectangular borders, images, text).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Static drawing helpers.
	public static partial class DrawUtility
	{
		public static bool IsRoundedBorderStyle(UIElementBorderStyle borderStyle)
		{
			switch (borderStyle)
			{
				case UIElementBorderStyle.Rounded1:
				case UIElementBorderStyle.Rounded1Etched:
				case UIElementBorderStyle.Rounded3:
				case UIElementBorderStyle.Rounded4:
				case UIElementBorderStyle.Rounded4Thick:
				case UIElementBorderStyle.Rounded4Fill:
				case UIElementBorderStyle.WindowsVista:
					return true;
			}

			return false;
		}

		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			int width;

			switch (borderStyle)
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.None:
					width = 0;
					break;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:
				case UIElementBorderStyle.Rounded1Etched:
				case UIElementBorderStyle.Rounded4Thick:
				case UIElementBorderStyle.TwoColor:
					width = 2;
					break;
				default:
					width = 1;
					break;
			}

			return new UIElementBorderWidths(
				(sides & Border3DSide.Left) != 0 ? width : 0,
				(sides & Border3DSide.Top) != 0 ? width : 0,
				(sides & Border3DSide.Right) != 0 ? width : 0,
				(sides & Border3DSide.Bottom) != 0 ? width : 0);
		}

		public static UIElementBorderWidths CalculateButtonBorderWidths(UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides, UIElement element, bool includeFocus)
		{
			return CalculateBorderWidths(ButtonUIElementBase.GetBorderStyle(buttonStyle, buttonState), sides);
		}

		public static Border3DStyle GetBorder3DStyle(UIElementBorderStyle borderStyle)
		{
			switch (borderStyle)
			{
				case UIElementBorderStyle.Inset:
					return Border3DStyle.Sunken;
				case UIElementBorderStyle.InsetSoft:
					return Border3DStyle.SunkenOuter;
				case UIElementBorderStyle.RaisedSoft:
					return Border3DStyle.RaisedInner;
				case UIElementBorderStyle.Etched:
				case UIElementBorderStyle.Rounded1Etched:
					return Border3DStyle.Etched;
				default:
					return Border3DStyle.Raised;
			}
		}

		public static void DrawRectangleSides(Graphics graphics, Pen pen, Rectangle rect, Border3DSide sides)
		{
			int right = rect.Right - 1;
			int bottom = rect.Bottom - 1;

			if ((sides & Border3DSide.Top) != 0)
				graphics.DrawLine(pen, rect.Left, rect.Top, right, rect.Top);
			if ((sides & Border3DSide.Bottom) != 0)
				graphics.DrawLine(pen, rect.Left, bottom, right, bottom);
			if ((sides & Border3DSide.Left) != 0)
				graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, bottom);
			if ((sides & Border3DSide.Right) != 0)
				graphics.DrawLine(pen, right, rect.Top, right, bottom);
		}

		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle borderStyle)
		{
			return CreateBorderRegion(rect, borderStyle, Corners.All);
		}

		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle borderStyle, Corners corners)
		{
			int cut;

			switch (borderStyle)
			{
				case UIElementBorderStyle.Rounded1:
				case UIElementBorderStyle.Rounded1Etched:
				case UIElementBorderStyle.WindowsVista:
					cut = 1;
					break;
				case UIElementBorderStyle.Rounded3:
					cut = 2;
					break;
				case UIElementBorderStyle.Rounded4:
				case UIElementBorderStyle.Rounded4Thick:
				case UIElementBorderStyle.Rounded4Fill:
					cut = 3;
					break;
				default:
					cut = 0;
					break;
			}

			if (cut == 0 || corners == Corners.None)
				return new Region(rect);

			using (GraphicsPath path = CreateCutCornersPath(rect, cut, corners))
				return new Region(path);
		}

		private static GraphicsPath CreateCutCornersPath(Rectangle r, int cut, Corners corners)
		{
			int tl = (corners & Corners.TopLeft) != 0 ? cut : 0;
			int tr = (corners & Corners.TopRight) != 0 ? cut : 0;
			int bl = (corners & Corners.BottomLeft) != 0 ? cut : 0;
			int br = (corners & Corners.BottomRight) != 0 ? cut : 0;

			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(new Point[] {
				new Point(r.Left + tl, r.Top), new Point(r.Right - tr, r.Top),
				new Point(r.Right, r.Top + tr), new Point(r.Right, r.Bottom - br),
				new Point(r.Right - br, r.Bottom), new Point(r.Left + bl, r.Bottom),
				new Point(r.Left, r.Bottom - bl), new Point(r.Left, r.Top + tl) });
			return path;
		}

		/// <summary>
		/// In this stub roundedCorners, drawCorners and invalidRect are ignored and the border is
		/// drawn with square corners, while the library rounds the corners it is given for this
		/// style.
		/// </summary>
		public static void DrawRounded1Border(Graphics graphics, Border3DSide sides, Pen pen, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, bool drawCorners)
		{
			DrawRectangleSides(graphics, pen, rect, sides);
		}

		/// <summary>
		/// The public Vista, Office 2010, Office 2013 and scenic ribbon border methods all end
		/// here. They ignore roundedCorners and invalidRect and draw plain rectangles: an outer
		/// one, and an inner one 1 pixel in when the rectangle is more than 2 pixels each way. The
		/// library draws these button borders with rounded corners.
		/// </summary>
		private static void DrawButtonBorder(Graphics graphics, Rectangle rect, Color outer, Color inner)
		{
			if (!outer.IsEmpty)
			{
				using (Pen pen = new Pen(outer))
					DrawRectangleSides(graphics, pen, rect, Border3DSide.All);
			}

			if (!inner.IsEmpty && rect.Width > 2 && rect.Height > 2)
			{
				using (Pen pen = new Pen(inner))
					DrawRectangleSides(graphics, pen, Rectangle.Inflate(rect, -1, -1), Border3DSide.All);
			}
		}

		public static void DrawWindowsVistaToolbarButtonBorders(ref UIElementDrawParams drawParams, Corners roundedCorners)
		{
			DrawWindowsVistaToolbarButtonBorders(drawParams.Graphics, drawParams.Element.Rect, drawParams.InvalidRect, roundedCorners,
				drawParams.AppearanceData.BorderColor, drawParams.AppearanceData.BorderColor2);
		}

		public static void DrawWindowsVistaToolbarButtonBorders(Graphics graphics, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Color borderColor, Color innerBorderColor)
		{
			DrawButtonBorder(graphics, rect, borderColor, innerBorderColor);
		}

		public static void DrawOffice2010ButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool drawInnerBorder, Corners roundedCorners)
		{
			DrawButtonBorder(drawParams.Graphics, drawParams.Element.Rect, drawParams.AppearanceData.BorderColor,
				drawInnerBorder ? drawParams.AppearanceData.BorderColor2 : Color.Empty);
		}

		public static void DrawOffice2010ButtonBorders(Graphics graphics, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Color borderColor, Color innerBorderColor)
		{
			DrawButtonBorder(graphics, rect, borderColor, innerBorderColor);
		}

		public static void DrawOffice2013ButtonBorders(Graphics graphics, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Color borderColor, Color innerBorderColor)
		{
			DrawButtonBorder(graphics, rect, borderColor, innerBorderColor);
		}

		public static void DrawScenicRibbonButtonBorders(Graphics graphics, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Color borderColor)
		{
			DrawButtonBorder(graphics, rect, borderColor, Color.Empty);
		}

		public static void DrawOffice2007RibbonButtonBorders(ref UIElementDrawParams drawParams, Corners roundedCorners, Color borderColor, Color borderColor2, Color innerBorderColor)
		{
			DrawOffice2007RibbonButtonBorders(drawParams.Graphics, drawParams.Element.Rect, drawParams.InvalidRect, roundedCorners, borderColor, borderColor2, innerBorderColor);
		}

		public static void DrawOffice2007RibbonButtonBorders(Graphics graphics, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Color borderColor, Color borderColor2, Color innerBorderColor)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			if (!borderColor.IsEmpty)
			{
				if (!borderColor2.IsEmpty && borderColor2 != borderColor)
				{
					using (LinearGradientBrush brush = new LinearGradientBrush(Rectangle.Inflate(rect, 0, 1), borderColor, borderColor2, LinearGradientMode.Vertical))
					using (Pen pen = new Pen(brush))
						DrawRectangleSides(graphics, pen, rect, Border3DSide.All);
				}
				else
				{
					using (Pen pen = new Pen(borderColor))
						DrawRectangleSides(graphics, pen, rect, Border3DSide.All);
				}
			}

			DrawButtonBorder(graphics, Rectangle.Inflate(rect, -1, -1), innerBorderColor, Color.Empty);
		}

		public static void DrawBackColor(UIElement element, Graphics graphics, ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool fillRect)
		{
			Color back = appearance.BackColor;

			if (back.IsEmpty || back.A == 0 || rect.Width <= 0 || rect.Height <= 0)
				return;

			Color back2 = appearance.BackColor2;
			GradientStyle gradientStyle = appearance.BackGradientStyle;

			if (back2.IsEmpty || gradientStyle == GradientStyle.None || gradientStyle == GradientStyle.Default)
			{
				using (SolidBrush brush = new SolidBrush(back))
					graphics.FillRectangle(brush, rect);
				return;
			}

			LinearGradientMode mode;
			switch (gradientStyle)
			{
				case GradientStyle.Horizontal:
					mode = LinearGradientMode.Horizontal;
					break;
				case GradientStyle.ForwardDiagonal:
					mode = LinearGradientMode.ForwardDiagonal;
					break;
				case GradientStyle.BackwardDiagonal:
					mode = LinearGradientMode.BackwardDiagonal;
					break;
				default:
					mode = LinearGradientMode.Vertical;
					break;
			}

			// The brush rectangle is one pixel larger so the last row gets the end colour.
			using (LinearGradientBrush brush = new LinearGradientBrush(Rectangle.Inflate(rect, 1, 1), back, back2, mode))
				graphics.FillRectangle(brush, rect);
		}

		public static void DrawGlowGradient(Rectangle rect, GlowOrientation orientation, Graphics graphics, Color glowColor, Color endColor, int startAlpha, int endAlpha, int percent)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			percent = Math.Max(1, Math.Min(100, percent));
			Rectangle glowRect = rect;
			LinearGradientMode mode = LinearGradientMode.Vertical;
			Color start = Color.FromArgb(Math.Max(0, Math.Min(255, startAlpha)), glowColor);
			Color end = Color.FromArgb(Math.Max(0, Math.Min(255, endAlpha)), endColor.IsEmpty ? glowColor : endColor);

			switch (orientation)
			{
				case GlowOrientation.Top:
					glowRect.Height = Math.Max(1, rect.Height * percent / 100);
					break;
				case GlowOrientation.Bottom:
					glowRect.Height = Math.Max(1, rect.Height * percent / 100);
					glowRect.Y = rect.Bottom - glowRect.Height;
					Color swap = start; start = end; end = swap;
					break;
				case GlowOrientation.Left:
					glowRect.Width = Math.Max(1, rect.Width * percent / 100);
					mode = LinearGradientMode.Horizontal;
					break;
				case GlowOrientation.Right:
					glowRect.Width = Math.Max(1, rect.Width * percent / 100);
					glowRect.X = rect.Right - glowRect.Width;
					mode = LinearGradientMode.Horizontal;
					Color swap2 = start; start = end; end = swap2;
					break;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(Rectangle.Inflate(glowRect, 1, 1), start, end, mode))
				graphics.FillRectangle(brush, glowRect);
		}

		public static Image CopyImage(Image image, ImageAttributes imageAttributes)
		{
			if (image == null)
				return null;

			Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);

			using (Graphics g = Graphics.FromImage(copy))
			{
				Rectangle r = new Rectangle(0, 0, image.Width, image.Height);

				if (imageAttributes != null)
					g.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
				else
					g.DrawImage(image, r);
			}

			return copy;
		}

		public static Rectangle AlignRect(Rectangle area, Size size, HAlign hAlign, VAlign vAlign)
		{
			Rectangle r = new Rectangle(area.Location, size);

			if (hAlign == HAlign.Center)
				r.X += (area.Width - size.Width) / 2;
			else if (hAlign == HAlign.Right)
				r.X = area.Right - size.Width;

			if (vAlign == VAlign.Middle || vAlign == VAlign.Default)
				r.Y += (area.Height - size.Height) / 2;
			else if (vAlign == VAlign.Bottom)
				r.Y = area.Bottom - size.Height;

			return r;
		}

		public static Font CreateFont(ref AppearanceData appearance, Font baseFont)
		{
			if (baseFont == null)
				baseFont = Control.DefaultFont;

			FontData fontData = appearance.FontData;
			string name = baseFont.Name;
			float size = baseFont.SizeInPoints;
			FontStyle style = baseFont.Style;

			if (!string.IsNullOrEmpty(fontData.Name))
				name = fontData.Name;

			if (fontData.SizeInPoints > 0)
				size = fontData.SizeInPoints;

			style = ApplyStyle(style, FontStyle.Bold, fontData.Bold);
			style = ApplyStyle(style, FontStyle.Italic, fontData.Italic);
			style = ApplyStyle(style, FontStyle.Underline, fontData.Underline);
			style = ApplyStyle(style, FontStyle.Strikeout, fontData.Strikeout);

			return new Font(name, size, style, GraphicsUnit.Point);
		}

		private static FontStyle ApplyStyle(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
				return style | flag;

			if (value == DefaultableBoolean.False)
				return style & ~flag;

			return style;
		}

		public static GdiDrawStringFlags GetGdiDrawStringFlags(Control control)
		{
			if (control != null && control.RightToLeft == RightToLeft.Yes)
				return GdiDrawStringFlags.RightToLeft;

			return GdiDrawStringFlags.None;
		}

		/// <summary>
		/// In this stub the flags, including right-to-left, are ignored, and the text is always
		/// drawn with GDI+ Graphics.DrawString. The library takes the flags into account.
		/// </summary>
		public static void DrawString(Graphics graphics, string text, Font font, Brush brush, RectangleF layoutRect, StringFormat format, GdiDrawStringFlags flags)
		{
			if (string.IsNullOrEmpty(text))
				return;

			graphics.DrawString(text, font, brush, layoutRect, format);
		}

		public static void DrawString(Graphics graphics, string text, Font font, Brush brush, Rectangle layoutRect, StringFormat format, GdiDrawStringFlags flags)
		{
			DrawString(graphics, text, font, brush, (RectangleF)layoutRect, format, flags);
		}

		/// <summary>
		/// As with DrawString, the flags are ignored here. Empty or null text measures as
		/// SizeF.Empty without touching the Graphics.
		/// </summary>
		public static SizeF MeasureString(Graphics graphics, string text, Font font, int width, StringFormat format, GdiDrawStringFlags flags)
		{
			if (string.IsNullOrEmpty(text))
				return SizeF.Empty;

			return graphics.MeasureString(text, font, width, format);
		}

		internal static StringFormat CreateStringFormat(HAlign hAlign, VAlign vAlign, System.Drawing.Text.HotkeyPrefix hotkeyPrefix)
		{
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);

			format.Alignment = hAlign == HAlign.Center ? StringAlignment.Center : hAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
			format.LineAlignment = vAlign == VAlign.Top ? StringAlignment.Near : vAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
			format.HotkeyPrefix = hotkeyPrefix;
			format.Trimming = StringTrimming.EllipsisCharacter;
			return format;
		}

		[ThreadStatic]
		private static int graphicsCachingCount;

		[ThreadStatic]
		private static Bitmap measureBitmap;

		/// <summary>
		/// In this stub the count only goes up and down and is never read, so caching changes
		/// nothing. In the library, a Graphics taken between BeginGraphicsCaching and
		/// EndGraphicsCaching is kept and reused.
		/// </summary>
		public static void BeginGraphicsCaching()
		{
			graphicsCachingCount++;
		}

		public static void EndGraphicsCaching()
		{
			if (graphicsCachingCount > 0)
				graphicsCachingCount--;
		}

		/// <summary>
		/// Each call in this stub creates a new Graphics, from the control when its handle exists
		/// or else from a per-thread 1×1 bitmap. ReleaseCachedGraphics disposes it, so no Graphics
		/// outlives one get/release pair, unlike the library's cached one.
		/// </summary>
		public static Graphics GetCachedGraphics(Control control)
		{
			if (control != null && control.IsHandleCreated && !control.IsDisposed)
				return control.CreateGraphics();

			if (measureBitmap == null)
				measureBitmap = new Bitmap(1, 1);

			return Graphics.FromImage(measureBitmap);
		}

		public static void ReleaseCachedGraphics(Graphics graphics)
		{
			if (graphics != null)
				graphics.Dispose();
		}
	}
}
