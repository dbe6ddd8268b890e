/*
 * Runs a modal pixel editor over a private copy of an image. Each cell of a grid panel stands for
 * one bitmap pixel. Mouse presses and drags on the grid write pixels through PaintPixel, which
 * then repaints the touched cell and any preview. The swatches set the colour the left button
 * writes. After the dialog closes, callers read IsModified and Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Edits a tool's button image pixel by pixel: the left button paints the chosen colour, the right
	/// button erases to transparent. With a preview, the image also shows at its real size.
	/// </summary>
	internal class CustomizeDialogImageEditor : CustomizeSubDialogBase
	{
		private static readonly Color[] Palette =
		{
			Color.Black, Color.Gray, Color.Silver, Color.White, Color.Maroon, Color.Red, Color.Olive, Color.Yellow,
			Color.Green, Color.Lime, Color.Teal, Color.Aqua, Color.Navy, Color.Blue, Color.Purple, Color.Fuchsia,
		};

		/// <summary>
		/// Owned by the editor and disposed with it; the grid, the preview and Image all read from
		/// it.
		/// </summary>
		private readonly Bitmap bitmap;
		private readonly Panel grid = new Panel();
		private readonly PictureBox preview;
		private Color currentColor = Color.Black;

		internal CustomizeDialogImageEditor(Image image, bool showPreview)
			: this(image.Size, showPreview)
		{
			// The new bitmap starts transparent, so any transparent parts of the source stay
			// transparent.
			using (Graphics g = Graphics.FromImage(this.bitmap))
				g.DrawImage(image, new Rectangle(Point.Empty, image.Size));
		}

		internal CustomizeDialogImageEditor(Size size, bool showPreview)
			: base(SR.GetString("CustomizeImg_Title"), 300)
		{
			// A zero width or height becomes 1, so the bitmap and the grid always have at least
			// one cell.
			this.bitmap = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));

			// The cell size fits the longer side into about 256 pixels, but is never below 4: a
			// 16x16 image gets 16-pixel cells, while 100x40 gives 256/100 = 2 and is raised to 4.
			int cell = Math.Max(4, 256 / Math.Max(this.bitmap.Width, this.bitmap.Height));
			// The extra pixel leaves room for the right and bottom grid lines.
			this.grid.Size = new Size(this.bitmap.Width * cell + 1, this.bitmap.Height * cell + 1);
			// AddRow stretches the grid to the dialog width; setting Width afterwards restores the
			// exact grid width so mouse positions map to cells.
			this.AddRow(this.grid, this.grid.Height).Width = this.grid.Width;
			this.grid.Paint += delegate(object sender, PaintEventArgs e) { this.PaintGrid(e.Graphics, cell); };
			this.grid.MouseDown += delegate(object sender, MouseEventArgs e) { this.PaintPixel(e, cell); };
			// Drags paint too, because PaintPixel ignores moves made with no button held.
			this.grid.MouseMove += delegate(object sender, MouseEventArgs e) { this.PaintPixel(e, cell); };

			FlowLayoutPanel colours = this.AddRow(new FlowLayoutPanel(), 22);
			foreach (Color colour in Palette)
			{
				Panel swatch = new Panel { BackColor = colour, Size = new Size(14, 14), BorderStyle = BorderStyle.FixedSingle, Margin = new Padding(1) };
				// Each swatch's handler reads its own swatch, so a click selects that swatch's
				// colour.
				swatch.Click += delegate { this.currentColor = swatch.BackColor; };
				colours.Controls.Add(swatch);
			}

			if (showPreview)
				this.preview = this.AddRow(new PictureBox { Image = this.bitmap, SizeMode = PictureBoxSizeMode.CenterImage }, Math.Max(this.bitmap.Height, 16));

			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.OK, null), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));
		}

		/// <summary>The largest image the editor may make.</summary>
		internal Size MaximumImageSize { get; set; }

		/// <summary>The look of the toolbars the image is for.</summary>
		internal ToolbarStyle ToolbarStyle { get; set; }

		internal bool UseAppStyling { get; set; }

		/// <summary>True once a pixel has been changed and the dialog was closed with OK.</summary>
		internal bool IsModified
		{
			// isModified stays set after Cancel; checking DialogResult keeps a cancelled edit from
			// counting.
			get { return this.isModified && this.DialogResult == DialogResult.OK; }
		}

		private bool isModified;

		/// <summary>A copy of the edited image, no larger than MaximumImageSize where one is set.</summary>
		internal Image Image
		{
			get
			{
				Size size = this.bitmap.Size;

				if (!this.MaximumImageSize.IsEmpty)
					size = new Size(Math.Min(size.Width, this.MaximumImageSize.Width), Math.Min(size.Height, this.MaximumImageSize.Height));

				// Cuts from the top-left corner: a 32x32 bitmap with a 16x16 maximum gives its
				// top-left 16x16 pixels. Each read makes a new bitmap that the caller owns.
				return this.bitmap.Clone(new Rectangle(Point.Empty, size), this.bitmap.PixelFormat);
			}
		}

		private void PaintGrid(Graphics g, int cell)
		{
			for (int y = 0; y < this.bitmap.Height; y++)
			{
				for (int x = 0; x < this.bitmap.Width; x++)
				{
					Color colour = this.bitmap.GetPixel(x, y);
					Rectangle rect = new Rectangle(x * cell, y * cell, cell, cell);

					// Transparent pixels are drawn as white cells.
					using (Brush brush = new SolidBrush(colour.A == 0 ? Color.White : colour))
						g.FillRectangle(brush, rect);

					g.DrawRectangle(Pens.LightGray, rect);
				}
			}
		}

		private void PaintPixel(MouseEventArgs e, int cell)
		{
			int x = e.X / cell;
			int y = e.Y / cell;

			if (e.Button == MouseButtons.None || x < 0 || y < 0 || x >= this.bitmap.Width || y >= this.bitmap.Height)
				return;

			Color colour = e.Button == MouseButtons.Right ? Color.Transparent : this.currentColor;

			// Writing the same colour again is skipped, so a drag over one cell does no extra
			// repaint and does not set isModified.
			if (this.bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb())
				return;

			this.bitmap.SetPixel(x, y, colour);
			this.isModified = true;
			// One pixel wider and taller, so the cell's right and bottom border lines are redrawn
			// as well.
			this.grid.Invalidate(new Rectangle(x * cell, y * cell, cell + 1, cell + 1));

			if (this.preview != null)
				this.preview.Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.bitmap.Dispose();

			base.Dispose(disposing);
		}
	}
}
