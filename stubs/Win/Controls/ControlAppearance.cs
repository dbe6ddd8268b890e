// Stand-in for the base library: how the stand-in controls apply an Appearance to the Windows
// Forms control they derive from.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	// Keeps a control's colours and image in step with an appearance.
	internal sealed class ControlAppearance
	{
		private readonly Control control;
		private AppearanceBase appearance;

		internal ControlAppearance(Control control)
		{
			this.control = control;
		}

		internal AppearanceBase Appearance
		{
			get { return this.appearance; }
			set
			{
				if (this.appearance == value)
					return;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;

				this.appearance = value;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged += this.OnAppearanceChanged;

				this.Apply();
			}
		}

		private void OnAppearanceChanged(PropChangeInfo propChange)
		{
			this.Apply();
		}

		internal void Apply()
		{
			AppearanceBase app = this.appearance;
			if (app == null)
				return;

			if (app.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				this.control.BackColor = app.BackColor;

			if (app.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				this.control.ForeColor = app.ForeColor;

			Image image = app.Image as Image;
			if (image == null)
				return;

			ContentAlignment align = Align(app.ImageHAlign, app.ImageVAlign);
			ButtonBase button = this.control as ButtonBase;
			Label label = this.control as Label;

			if (button != null)
			{
				button.Image = image;
				button.ImageAlign = align;
			}
			else if (label != null)
			{
				label.Image = image;
				label.ImageAlign = align;
			}
		}

		internal static ContentAlignment Align(HAlign h, VAlign v)
		{
			int column = h == HAlign.Left ? 0 : h == HAlign.Right ? 2 : 1;
			int row = v == VAlign.Top ? 0 : v == VAlign.Bottom ? 2 : 1;

			// ContentAlignment: one bit per cell, rows of four bits.
			return (ContentAlignment)(1 << (row * 4 + column));
		}
	}
}
