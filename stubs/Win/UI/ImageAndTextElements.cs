// Stand-in for the base library: the elements that draw text, an image, both, or an arrow.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// An element that draws a string.
	public partial class TextUIElement : UIElement
	{

		public TextUIElement(UIElement parent, string text)
			: base(parent)
		{
			this.Text = text;
		}

		public virtual string Text { get; set; }
		public HotkeyPrefix HotkeyPrefix { get; set; } = HotkeyPrefix.Show;

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			ImageAndTextUIElementEx.DrawText(ref drawParams, this.Text, this.RectInsideBorders,
				drawParams.AppearanceData.TextHAlign, drawParams.AppearanceData.TextVAlign, this.HotkeyPrefix);
		}
	}

	// Base of the elements that draw one image aligned in their rectangle.
	public abstract partial class ImageUIElementBase : UIElement
	{
		protected ImageUIElementBase(UIElement parent)
			: base(parent)
		{
		}

		public abstract Image Image { get; }

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.Image;

			if (image == null)
				return;

			Rectangle area = this.RectInsideBorders;
			Size size = image.Size;

			// an image larger than the element is shrunk to fit in it, keeping its proportions
			if (size.Width > area.Width || size.Height > area.Height)
			{
				float scale = Math.Min((float)area.Width / size.Width, (float)area.Height / size.Height);
				size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
			}

			Rectangle r = DrawUtility.AlignRect(area, size, HAlign.Center, VAlign.Middle);

			drawParams.DrawImage(image, r);
		}
	}

	// An element that draws an image centred in it.
	public partial class ImageUIElement : ImageUIElementBase
	{
		private Image image;

		public ImageUIElement(UIElement parent, Image image)
			: base(parent)
		{
			this.image = image;
		}

		public override Image Image
		{
			get { return this.image; }
		}

		public void SetImage(Image image)
		{
			this.image = image;
			this.Invalidate();
		}
	}

	// An element that draws an arrow glyph pointing one way.
	public partial class ArrowUIElement : ImageUIElementBase
	{
		// The way the arrow points.
		public enum ArrowOrientation
		{
			Up,
			Down,
			Left,
			Right,
		}

		// Size of the arrow glyph.
		public enum ArrowSize
		{
			Small,
			Medium,
			Large,
		}

		private static Dictionary<int, Image> arrowImages = new Dictionary<int, Image>();

		private ArrowOrientation orientation;
		private ArrowSize size;

		public ArrowUIElement(UIElement parent, object owner, ArrowOrientation orientation, ArrowSize size)
			: base(parent)
		{
			this.Initialize(orientation, size);
		}

		public void Initialize(ArrowOrientation orientation, ArrowSize size)
		{
			if (this.orientation == orientation && this.size == size && this.Rect.Width > 0)
				return;

			this.orientation = orientation;
			this.size = size;
			this.Invalidate();
		}

		public override Image Image
		{
			get { return GetArrowImage(this.orientation, this.size); }
		}

		public static Image GetArrowImage(ArrowOrientation orientation, ArrowSize size)
		{
			int key = (int)orientation * 8 + (int)size;
			Image image;

			lock (arrowImages)
			{
				if (arrowImages.TryGetValue(key, out image))
					return image;

				// The triangle's base is 2 * half - 1 pixels, its height half.
				int half = size == ArrowSize.Small ? 3 : size == ArrowSize.Medium ? 4 : 5;
				bool vertical = orientation == ArrowOrientation.Up || orientation == ArrowOrientation.Down;
				Bitmap bitmap = vertical ? new Bitmap(2 * half - 1, half) : new Bitmap(half, 2 * half - 1);

				for (int row = 0; row < half; row++)
				{
					// Row 0 is the widest one.
					for (int i = row; i < 2 * half - 1 - row; i++)
					{
						switch (orientation)
						{
							case ArrowOrientation.Down:
								bitmap.SetPixel(i, row, Color.Black);
								break;
							case ArrowOrientation.Up:
								bitmap.SetPixel(i, half - 1 - row, Color.Black);
								break;
							case ArrowOrientation.Right:
								bitmap.SetPixel(row, i, Color.Black);
								break;
							default:
								bitmap.SetPixel(half - 1 - row, i, Color.Black);
								break;
						}
					}
				}

				arrowImages[key] = bitmap;
				return bitmap;
			}
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.Image;
			Rectangle r = DrawUtility.AlignRect(this.RectInsideBorders, image.Size, HAlign.Center, VAlign.Middle);
			Color color = drawParams.TextColor;

			using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
			{
				attributes.SetRemapTable(new System.Drawing.Imaging.ColorMap[] {
					new System.Drawing.Imaging.ColorMap { OldColor = Color.Black, NewColor = color } });

				drawParams.DrawImage(image, r, new Rectangle(Point.Empty, image.Size), attributes);
			}
		}
	}

	// An element that draws an image and a text beside (or below) it.
	public partial class ImageAndTextUIElementEx : UIElement
	{

		private const int ImageTextSpacing = 3;

		public ImageAndTextUIElementEx(UIElement parent)
			: base(parent)
		{
		}

		public string Text { get; set; }
		public Image Image { get; set; }
		public HotkeyPrefix HotkeyPrefix { get; set; } = HotkeyPrefix.Show;
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public Size ScaledImageSize { get; set; }
		public ScaleImage ScaleImage { get; set; }
		public bool UseTextPlacement { get; set; }
		public TextPlacement TextPlacement { get; set; } = TextPlacement.RightOfImage;

		public Size ImageSize
		{
			get
			{
				if (this.Image == null)
					return Size.Empty;

				Size size = this.Image.Size;

				if (this.ScaledImageSize.IsEmpty)
					return size;

				if (this.ScaleImage == ScaleImage.Always ||
					(this.ScaleImage == ScaleImage.OnlyWhenNeeded && (size.Width > this.ScaledImageSize.Width || size.Height > this.ScaledImageSize.Height)))
					return this.ScaledImageSize;

				return size;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle area = this.RectInsideBorders;

			HAlign textH = this.TextHAlign != HAlign.Default ? this.TextHAlign : drawParams.AppearanceData.TextHAlign;
			VAlign textV = this.TextVAlign != VAlign.Default ? this.TextVAlign : drawParams.AppearanceData.TextVAlign;
			HAlign imageH = this.ImageHAlign != HAlign.Default ? this.ImageHAlign : drawParams.AppearanceData.ImageHAlign;
			VAlign imageV = this.ImageVAlign != VAlign.Default ? this.ImageVAlign : drawParams.AppearanceData.ImageVAlign;

			Rectangle textRect = area;

			if (this.Image != null)
			{
				Size imageSize = this.ImageSize;
				bool hasText = !string.IsNullOrEmpty(this.Text);
				Rectangle imageRect;

				TextPlacement placement = this.UseTextPlacement ? this.TextPlacement : (imageH == HAlign.Right ? TextPlacement.LeftOfImage : TextPlacement.RightOfImage);

				switch (placement)
				{
					case TextPlacement.BelowImage:
						imageRect = DrawUtility.AlignRect(area, imageSize, HAlign.Center, VAlign.Top);
						textRect = Rectangle.FromLTRB(area.Left, imageRect.Bottom + ImageTextSpacing, area.Right, area.Bottom);
						break;
					case TextPlacement.AboveImage:
						imageRect = DrawUtility.AlignRect(area, imageSize, HAlign.Center, VAlign.Bottom);
						textRect = Rectangle.FromLTRB(area.Left, area.Top, area.Right, imageRect.Top - ImageTextSpacing);
						break;
					case TextPlacement.LeftOfImage:
						imageRect = DrawUtility.AlignRect(area, imageSize, HAlign.Right, imageV);
						textRect = Rectangle.FromLTRB(area.Left, area.Top, imageRect.Left - ImageTextSpacing, area.Bottom);
						break;
					default:
						imageRect = DrawUtility.AlignRect(area, imageSize, hasText ? HAlign.Left : imageH, imageV);
						textRect = Rectangle.FromLTRB(imageRect.Right + ImageTextSpacing, area.Top, area.Right, area.Bottom);
						break;
				}

				drawParams.DrawImage(this.Image, imageRect);
			}

			DrawText(ref drawParams, this.Text, textRect, textH, textV, this.HotkeyPrefix);
		}

		internal static void DrawText(ref UIElementDrawParams drawParams, string text, Rectangle rect, HAlign hAlign, VAlign vAlign, HotkeyPrefix hotkeyPrefix)
		{
			if (string.IsNullOrEmpty(text) || rect.Width <= 0 || rect.Height <= 0)
				return;

			using (Font font = drawParams.CreateFont())
			using (StringFormat format = DrawUtility.CreateStringFormat(hAlign, vAlign, hotkeyPrefix))
			using (SolidBrush brush = new SolidBrush(drawParams.TextColor))
			{
				DrawUtility.DrawString(drawParams.Graphics, text, font, brush, rect, format, GdiDrawStringFlags.None);
			}
		}
	}
}
