// Stand-in for the base library: the tool tip, a borderless top-level window shown without activation.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public partial class ToolTip : IDisposable
	{
		private class ToolTipWindow : Form
		{
			private ToolTip owner;

			public ToolTipWindow(ToolTip owner)
			{
				this.owner = owner;
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				this.owner.Paint(e.Graphics, this.ClientRectangle);
			}
		}

		private const int Padding = 4;

		private Control owner;
		private ToolTipWindow window;
		private Timer autoPopTimer;
		private int autoPopDelay = 5000;

		// The owner control's font is used.
		public ToolTip(Control owner)
		{
			this.owner = owner;
		}

		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }

		// Milliseconds the tip stays up; 0 keeps it until Hide.
		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = Math.Max(0, value); }
		}

		public bool IsDisplayed
		{
			get { return this.window != null && this.window.Visible; }
		}

		private Font Font
		{
			get { return this.owner != null && !this.owner.IsDisposed ? this.owner.Font : Control.DefaultFont; }
		}

		public void Show(string text, Point screenLocation)
		{
			this.ToolTipText = text;
			this.Show(screenLocation);
		}

		// Shows the tip with its top left corner at the point, moved to stay on the screen.
		public void Show(Point screenLocation)
		{
			if (string.IsNullOrEmpty(this.ToolTipText) && string.IsNullOrEmpty(this.ToolTipTitle))
			{
				this.Hide();
				return;
			}

			if (this.window == null || this.window.IsDisposed)
				this.window = new ToolTipWindow(this);

			Rectangle titleRect, textRect;
			Size size;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
				size = this.Layout(g, out titleRect, out textRect);

			Rectangle area = Screen.FromPoint(screenLocation).WorkingArea;
			Rectangle bounds = new Rectangle(screenLocation, size);

			if (bounds.Right > area.Right)
				bounds.X = Math.Max(area.Left, area.Right - bounds.Width);
			if (bounds.Bottom > area.Bottom)
				bounds.Y = Math.Max(area.Top, screenLocation.Y - bounds.Height - 20);

			this.window.Bounds = bounds;
			if (!this.window.Visible)
			{
				this.window.Show();

				// Mono activates the shown tip all the same: the keys go back to the owner's form
				Form form = this.owner != null ? this.owner.FindForm() : null;
				if (form != null && this.window.ContainsFocus)
					form.Focus();
			}
			this.window.Bounds = bounds;
			this.window.Invalidate();

			if (this.autoPopDelay > 0)
			{
				if (this.autoPopTimer == null)
				{
					this.autoPopTimer = new Timer();
					this.autoPopTimer.Tick += delegate { this.Hide(); };
				}

				this.autoPopTimer.Stop();
				this.autoPopTimer.Interval = this.autoPopDelay;
				this.autoPopTimer.Start();
			}
		}

		public void Hide()
		{
			if (this.autoPopTimer != null)
				this.autoPopTimer.Stop();

			if (this.window != null && !this.window.IsDisposed && this.window.Visible)
				this.window.Hide();
		}

		public void Dispose()
		{
			this.Hide();

			if (this.autoPopTimer != null)
				this.autoPopTimer.Dispose();

			if (this.window != null)
				this.window.Dispose();

			this.autoPopTimer = null;
			this.window = null;
		}

		private Size Layout(Graphics g, out Rectangle titleRect, out Rectangle textRect)
		{
			int y = Padding;
			int width = 0;

			titleRect = Rectangle.Empty;
			if (!string.IsNullOrEmpty(this.ToolTipTitle))
			{
				using (Font bold = new Font(this.Font, FontStyle.Bold))
					titleRect = new Rectangle(new Point(Padding, y), Size.Ceiling(g.MeasureString(this.ToolTipTitle, bold, 400)));

				y = titleRect.Bottom + 2;
				width = titleRect.Width;
			}

			textRect = Rectangle.Empty;
			if (!string.IsNullOrEmpty(this.ToolTipText))
			{
				textRect = new Rectangle(new Point(Padding, y), Size.Ceiling(g.MeasureString(this.ToolTipText, this.Font, 400)));
				y = textRect.Bottom;
				width = Math.Max(width, textRect.Width);
			}

			return new Size(width + 2 * Padding, y + Padding);
		}

		private void Paint(Graphics g, Rectangle client)
		{
			Rectangle titleRect, textRect;
			this.Layout(g, out titleRect, out textRect);

			g.Clear(SystemColors.Info);

			using (Pen border = new Pen(SystemColors.InfoText))
				g.DrawRectangle(border, 0, 0, client.Width - 1, client.Height - 1);

			using (SolidBrush brush = new SolidBrush(SystemColors.InfoText))
			{
				if (!titleRect.IsEmpty)
				{
					using (Font bold = new Font(this.Font, FontStyle.Bold))
						g.DrawString(this.ToolTipTitle, bold, brush, titleRect);
				}

				if (!textRect.IsEmpty)
					g.DrawString(this.ToolTipText, this.Font, brush, textRect);
			}
		}
	}
}

namespace Infragistics.Win.UltraWinToolTip
{
	// The tool tip settings of one control or tool.
	public partial class UltraToolTipInfo
	{
		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }
	}
}
