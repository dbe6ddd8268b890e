// Stand-in for the base library's layout types: layout items and the grid bag layout, in which
// each control takes a cell range of a grid whose spare room goes to the weighted columns and rows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Layout
{
	// An item laid out by a layout container.
	public interface ILayoutItem
	{
		Size MinimumSize { get; }

		Size PreferredSize { get; }
	}

	// Where an item that does not fill its cell sits in it.
	public enum AnchorType
	{
		Center,
		North,
		NorthEast,
		East,
		SouthEast,
		South,
		SouthWest,
		West,
		NorthWest,
	}

	// In which directions an item fills its cell.
	public enum FillType
	{
		None,
		Horizontal,
		Vertical,
		Both,
	}

	// Space kept at each side.
	public partial class Insets
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	// The place of an item in a grid bag layout.
	public partial class GridBagConstraint
	{
		private readonly Insets insets = new Insets();

		public int OriginX { get; set; }
		public int OriginY { get; set; }
		public int SpanX { get; set; } = 1;
		public int SpanY { get; set; } = 1;
		public float WeightX { get; set; }
		public float WeightY { get; set; }
		public FillType Fill { get; set; }
		public AnchorType Anchor { get; set; }

		public Insets Insets
		{
			get { return this.insets; }
		}
	}
}

namespace Infragistics.Win.Misc
{
	// Lays out the controls of a container in a grid bag: every control with a constraint takes its
	// cells; columns and rows are as wide as their controls' preferred sizes, and the room left over
	// goes to the columns and rows by their weights.
	public partial class UltraGridBagLayoutManager : Component, ISupportInitialize
	{
		private readonly Dictionary<Control, GridBagConstraint> constraints = new Dictionary<Control, GridBagConstraint>();
		private readonly Dictionary<Control, Size> preferredSizes = new Dictionary<Control, Size>();
		private readonly Insets margins = new Insets();
		private Control containerControl;
		private bool initializing;

		public UltraGridBagLayoutManager()
		{
		}

		public UltraGridBagLayoutManager(IContainer container)
		{
			container.Add(this);
		}

		public bool ExpandToFitWidth { get; set; }

		public bool ExpandToFitHeight { get; set; }

		public Insets Margins
		{
			get { return this.margins; }
		}

		public Control ContainerControl
		{
			get { return this.containerControl; }
			set
			{
				if (this.containerControl != null)
					this.containerControl.Layout -= this.OnContainerLayout;

				this.containerControl = value;

				if (value != null)
					value.Layout += this.OnContainerLayout;
			}
		}

		public void SetGridBagConstraint(Control control, GridBagConstraint constraint)
		{
			this.constraints[control] = constraint;
		}

		public void SetPreferredSize(Control control, Size size)
		{
			this.preferredSizes[control] = size;
		}

		void ISupportInitialize.BeginInit()
		{
			this.initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			this.initializing = false;
			this.LayoutContainer();
		}

		private void OnContainerLayout(object sender, LayoutEventArgs e)
		{
			if (!this.initializing)
				this.LayoutContainer();
		}

		private Size GetPreferredSize(Control control)
		{
			Size size;
			if (!this.preferredSizes.TryGetValue(control, out size))
			{
				size = control.Size;
				this.preferredSizes[control] = size;
			}

			return size;
		}

		public void LayoutContainer()
		{
			Control container = this.containerControl;
			if (container == null)
				return;

			List<Control> items = new List<Control>();
			int columns = 0, rows = 0;
			foreach (Control control in container.Controls)
			{
				GridBagConstraint c;
				if (!control.Visible && container.Visible || !this.constraints.TryGetValue(control, out c))
					continue;

				items.Add(control);
				columns = Math.Max(columns, c.OriginX + Math.Max(1, c.SpanX));
				rows = Math.Max(rows, c.OriginY + Math.Max(1, c.SpanY));
			}

			int[] widths = new int[columns];
			int[] heights = new int[rows];
			float[] weightsX = new float[columns];
			float[] weightsY = new float[rows];

			// Single cells first, then spans take what they still lack in their last cell.
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Control control in items)
				{
					GridBagConstraint c = this.constraints[control];
					int spanX = Math.Max(1, c.SpanX), spanY = Math.Max(1, c.SpanY);
					Size pref = this.GetPreferredSize(control);
					Insets i = c.Insets;

					if ((spanX == 1) == (pass == 0))
						Grow(widths, c.OriginX, spanX, pref.Width + i.Left + i.Right);
					if ((spanY == 1) == (pass == 0))
						Grow(heights, c.OriginY, spanY, pref.Height + i.Top + i.Bottom);

					weightsX[c.OriginX + spanX - 1] = Math.Max(weightsX[c.OriginX + spanX - 1], c.WeightX);
					weightsY[c.OriginY + spanY - 1] = Math.Max(weightsY[c.OriginY + spanY - 1], c.WeightY);
				}
			}

			Rectangle area = container.DisplayRectangle;
			area = new Rectangle(area.X + this.margins.Left, area.Y + this.margins.Top,
				Math.Max(0, area.Width - this.margins.Left - this.margins.Right),
				Math.Max(0, area.Height - this.margins.Top - this.margins.Bottom));

			if (this.ExpandToFitWidth)
				Distribute(widths, weightsX, area.Width);
			if (this.ExpandToFitHeight)
				Distribute(heights, weightsY, area.Height);

			foreach (Control control in items)
			{
				GridBagConstraint c = this.constraints[control];
				Rectangle cell = new Rectangle(
					area.X + Sum(widths, 0, c.OriginX), area.Y + Sum(heights, 0, c.OriginY),
					Sum(widths, c.OriginX, Math.Max(1, c.SpanX)), Sum(heights, c.OriginY, Math.Max(1, c.SpanY)));

				Insets i = c.Insets;
				cell = new Rectangle(cell.X + i.Left, cell.Y + i.Top,
					Math.Max(0, cell.Width - i.Left - i.Right), Math.Max(0, cell.Height - i.Top - i.Bottom));

				control.Bounds = Place(cell, this.GetPreferredSize(control), c);
			}
		}

		private static void Grow(int[] sizes, int origin, int span, int needed)
		{
			int lack = needed - Sum(sizes, origin, span);
			if (lack > 0)
				sizes[origin + span - 1] += lack;
		}

		private static int Sum(int[] sizes, int origin, int count)
		{
			int sum = 0;
			for (int i = origin; i < origin + count && i < sizes.Length; i++)
				sum += sizes[i];

			return sum;
		}

		private static void Distribute(int[] sizes, float[] weights, int available)
		{
			int extra = available - Sum(sizes, 0, sizes.Length);
			float total = 0;
			foreach (float w in weights)
				total += w;

			if (extra <= 0 || total <= 0)
				return;

			int given = 0, last = -1;
			for (int i = 0; i < sizes.Length; i++)
			{
				if (weights[i] <= 0)
					continue;

				int share = (int)(extra * weights[i] / total);
				sizes[i] += share;
				given += share;
				last = i;
			}

			sizes[last] += extra - given;
		}

		private static Rectangle Place(Rectangle cell, Size pref, GridBagConstraint c)
		{
			bool fillX = c.Fill == FillType.Horizontal || c.Fill == FillType.Both;
			bool fillY = c.Fill == FillType.Vertical || c.Fill == FillType.Both;
			int width = fillX ? cell.Width : Math.Min(pref.Width, cell.Width);
			int height = fillY ? cell.Height : Math.Min(pref.Height, cell.Height);

			string anchor = c.Anchor.ToString();
			int x = anchor.EndsWith("West") ? cell.X
				: anchor.EndsWith("East") ? cell.Right - width
				: cell.X + (cell.Width - width) / 2;
			int y = anchor.StartsWith("North") ? cell.Y
				: anchor.StartsWith("South") ? cell.Bottom - height
				: cell.Y + (cell.Height - height) / 2;

			return new Rectangle(x, y, width, height);
		}
	}
}
