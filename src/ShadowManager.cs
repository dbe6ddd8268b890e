using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Drops a shadow to the right and below a popup's window: a dark, half transparent window placed
	/// just behind it. A supplemental shadow does the same for the exclusion rect (the tool that opened
	/// the popup).
	/// </summary>
	internal partial class ShadowManager : IDisposable
	{
		private const int ShadowDepth = 4;

		private readonly Form popupForm;
		private readonly bool supplemental;
		private Rectangle exclusionRect;
		private Rectangle dropDownRect;
		private ShadowWindow window;

		internal ShadowManager( Form popupForm, Rectangle exclusionRect )
		{
			this.popupForm = popupForm;
			this.exclusionRect = exclusionRect;
		}

		internal ShadowManager( Form popupForm, Rectangle exclusionRect, Rectangle dropDownRect, bool supplemental, bool showImmediately )
		{
			this.popupForm = popupForm;
			this.exclusionRect = exclusionRect;
			this.dropDownRect = dropDownRect;
			this.supplemental = supplemental;
		}

		internal Form PopupForm
		{
			get { return this.popupForm; }
		}

		internal void Show( )
		{
			if ( this.popupForm == null || this.popupForm.IsDisposed )
				return;

			this.ShowShadow( this.supplemental ? this.exclusionRect : this.popupForm.Bounds );
		}

		internal void Show( Rectangle dropDownRect, Rectangle exclusionRect )
		{
			this.dropDownRect = dropDownRect;
			this.exclusionRect = exclusionRect;
			this.ShowShadow( this.supplemental ? exclusionRect : dropDownRect );
		}

		private void ShowShadow( Rectangle casterBounds )
		{
			if ( casterBounds.IsEmpty )
			{
				this.Hide( );
				return;
			}

			if ( this.window == null || this.window.IsDisposed )
				this.window = new ShadowWindow( );

			this.window.Bounds = new Rectangle( casterBounds.X + ShadowDepth, casterBounds.Y + ShadowDepth, casterBounds.Width, casterBounds.Height );

			// only the strips right of and below the caster are shadow, so the (top-most) window never covers it
			Region region = new Region( new Rectangle( Point.Empty, casterBounds.Size ) );
			region.Exclude( new Rectangle( -ShadowDepth, -ShadowDepth, casterBounds.Width, casterBounds.Height ) );
			Region oldRegion = this.window.Region;
			this.window.Region = region;

			if ( oldRegion != null )
				oldRegion.Dispose( );

			if ( !this.window.Visible )
				this.window.Show( );

			// the popup stays above its shadow
			if ( this.popupForm != null && !this.popupForm.IsDisposed && this.popupForm.Visible )
				this.popupForm.BringToFront( );
		}

		internal void Hide( )
		{
			if ( this.window != null && !this.window.IsDisposed )
				this.window.Hide( );
		}

		public void Dispose( )
		{
			if ( this.window != null )
			{
				this.window.Dispose( );
				this.window = null;
			}
		}

		private class ShadowWindow : Form
		{
			internal ShadowWindow( )
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.BackColor = Color.Black;
				this.Opacity = 0.25;
				this.TopMost = true;
				this.Enabled = false;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}
	}
}
