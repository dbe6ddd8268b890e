/*
 * Draws and runs the close button on a floating toolbar's caption. The parent calls Initialize
 * with the toolbars manager during layout, and the button's style, appearance, image and tooltip
 * all read that manager. The button style comes from the app-style role when it names one,
 * otherwise from the toolbar style. Appearance is resolved in layers: the hot-tracked role state,
 * then style-specific pressed or hover back colors, then the normal role state, then defaults, so
 * the earliest layer to set a property wins. The caption bitmap is recolored from magenta to the
 * fore color and centred, and the close tooltip is shown on hover and move and hidden on press and
 * leave.
 */
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A UIElement class that represents the close button on a caption.
	/// </summary>
	public class FloatingToolbarCloseButtonUIElement : Infragistics.Win.ButtonUIElement
	{
		/// <summary>
		/// Set by Initialize rather than the constructor; ButtonStyle, InitAppearance, DrawImage
		/// and the tooltip methods dereference it, so Initialize must run first.
		/// </summary>
		private UltraToolbarsManager	manager;
		/// <summary>
		/// Records whether this button showed the manager's tooltip, so HideToolTip hides only a
		/// tooltip it displayed.
		/// </summary>
		private bool toolTipDisplayed;
		/// <summary>
		/// Built on the first AccessibilityInstance request and reused after that.
		/// </summary>
		private AccessibleObject					accessibilityObject;

		#region Constructor

		internal FloatingToolbarCloseButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion Constructor

		#region Initialize

		protected internal void Initialize( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		#endregion Initialize

		#region ButtonStyle

		/// <summary>
		/// Gets the button style of the element.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			// A role button style other than Default wins. Otherwise the manager's style maps to a
			// button style, and styles not listed get PopupBorderless.
			get
			{
				UIRole role;
				ResolutionOrderInfo ro = StyleUtils.GetResolutionOrder( this.manager );
				
				if ( ro.UseStyleAfter || ro.UseStyleBefore )
				{
					role = this.UIRole;
					UIElementButtonStyle resolvedStyle = role.GetButtonStyle( null );
					if ( resolvedStyle != UIElementButtonStyle.Default )
						return resolvedStyle;
				}

				switch ( this.manager.StyleResolved )
				{
					case ToolbarStyle.Office2010:
						return UIElementButtonStyle.Office2010Button;
					case ToolbarStyle.Office2013:
						return UIElementButtonStyle.Office2013Button;
					case ToolbarStyle.Office2000:
						return UIElementButtonStyle.Button3D;
					case ToolbarStyle.WindowsVista:
						return UIElementButtonStyle.WindowsVistaButton;
					default:
						return UIElementButtonStyle.PopupBorderless;
				}
			}
		}
		#endregion // ButtonStyle

		protected override void DrawBackColor( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			base.DrawBackColor( ref drawParams );

			// The Office2010 style adds a top glow over the base back color while the button is
			// selected.
			if ( this.ButtonStyle == Infragistics.Win.UIElementButtonStyle.Office2010Button
				&& this.ButtonState == UIElementButtonState.Selected )
			{
				DrawUtility.DrawGlowGradient(this.Rect, Infragistics.Win.GlowOrientation.Top, drawParams.Graphics, Office2010ColorTable.Colors.ButtonHighlightGlow, Color.Transparent, 75, 0, 100);
				return;
			}
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// ShouldDrawRoundedBorders is true only for the Vista and Office2010 button styles, so
			// exactly one branch draws. Office2010 borders are always drawn in the Selected state.
			if (this.ShouldDrawRoundedBorders)
			{
				if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaButton)
				{
					Corners roundedCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;

					DrawUtility.DrawWindowsVistaToolbarButtonBorders( ref drawParams, roundedCorners );
				}
				else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
				{
					Corners roundedCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;
					DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, UIElementButtonState.Selected, true,
						roundedCorners);
				}
			}
			else
			{
				base.DrawBorders( ref drawParams );
			}
		}

		#region DrawImage

		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			// No image is drawn when the manager has no close-button bitmap.
			Image image = this.manager.FloatingToolbarCloseButtonBitmap;

			if ( image != null )
			{
				// center the image horizontally with one pixel offset to the left
				// center the image vertically with one pixel offset to the top
				Rectangle r = this.RectInsideButtonBorders;
				// Non-Office2000 styles shift the image one pixel right and down. Office2000
				// shifts it one left, and while pressed and selected also one right and down,
				// which moves the glyph while the button is held.
				if ( this.manager.IsNonOffice2000Style )
					r.Offset( 1, 1 );
				else
				{
					r.Offset( -1, 0 );
					if ( ( this.ButtonState & UIElementButtonState.Pressed ) != 0  &&
						 ( this.ButtonState & UIElementButtonState.Selected ) != 0 )
						r.Offset( 1, 1 );
				}
				ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
				Color newColor = drawParams.AppearanceData.ForeColor;

				// Magenta pixels in the bitmap are drawn in the fore color. When the fore color is
				// magenta itself, no remap table is set.
				if ( newColor != Color.Magenta )
				{
					System.Drawing.Imaging.ColorMap[] imageColorMap = new System.Drawing.Imaging.ColorMap[1];
					imageColorMap[0] = new System.Drawing.Imaging.ColorMap();
					imageColorMap[0].NewColor = newColor;
					imageColorMap[0].OldColor = Color.Magenta;
					imageAttributes.SetRemapTable( imageColorMap );
				}

				Rectangle imageRect = new Rectangle( new Point( 0, 0 ), image.Size );
				Rectangle dRect = imageRect;
				// Centres the image, for example an inner rect 10 wide at Left 3 with a 7-wide
				// image gives X = 3 + (10-7)/2 = 4.
				dRect.Offset(  r.Left + ( r.Width - image.Width) / 2,
					r.Top + ( r.Height - image.Height) / 2 );
			
				// The source rect starts at the origin with the destination's size, which equals
				// the image size, so the bitmap is drawn unscaled.
				drawParams.DrawImage( image, dRect, new Rectangle( imageRect.Location, dRect.Size ), imageAttributes );
				imageAttributes.Dispose();
			}
		}
		#endregion //DrawImage

		#region DrawTheme

		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// we skip the theming
			return false;
		}

		#endregion //DrawTheme

		#region InitAppearance
		/// <summary>
		/// Each layer clears the flags it fills, so the hot-tracked role, then the state back
		/// colors, then the normal role, then the defaults decide in that order.
		/// </summary>
		protected override void InitAppearance( ref  AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo ro = StyleUtils.GetResolutionOrder( this.manager );
			UIRole role = this.UIRole;
			ToolbarStyle style = this.manager.StyleResolved;

			if ( this.IsMouseOver )
			{
				if ( ro.UseStyleAfter || ro.UseStyleBefore )
				{
					role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked );
				}
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
				this.manager.IsNonOffice2000Style )
			{
				// With both selected and pressed bits set the mouse-down highlight is used. With
				// only one of them set the hover highlight is used.
				if ( (this.ButtonState & UIElementButtonState.SelectedAndPressed) ==
					 UIElementButtonState.SelectedAndPressed )
				{
					// If it is non-O2K style, we'll draw a special back color.
					//
					if ( style == ToolbarStyle.Office2007 )
						appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
					else
						appearance.BackColor = this.ToolbarsManager.MSColors.AddRemoveHighlight;

					// remove the flag from the requestedProps
					requestedProps &= (~AppearancePropFlags.BackColor);
				}
				else if( ( this.ButtonState & UIElementButtonState.SelectedAndPressed ) != 0 )
				{
					// If it is non-O2K style, we'll draw a special back color.
					//
					if ( style == ToolbarStyle.Office2007 )
						appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
					else
						appearance.BackColor = this.ToolbarsManager.MSColors.HighlightQuickCustomizeFloating;

					// remove the flag from the requestedProps
					requestedProps &= (~AppearancePropFlags.BackColor);
				}
			}

			if ( ro.UseStyleAfter || ro.UseStyleBefore )
			{
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
			}


			// Office2000-style buttons default to the Control back color.
			if ( ! this.manager.IsNonOffice2000Style )
			{
				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && 
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					! this.manager.IsNonOffice2000Style  )
				{
					appearance.BackColor = SystemColors.Control;
					requestedProps &= ( ~AppearancePropFlags.BackColor );
				}
			}


			if( style == ToolbarStyle.Office2000 )
			{
				if ( 0 != (requestedProps & AppearancePropFlags.ForeColor) &&
					 !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps &= ( ~AppearancePropFlags.ForeColor );
				}
			}
			else if ( this.manager.IsNonOffice2000Style &&
				style != ToolbarStyle.VisualStudio2008 &&
				style != ToolbarStyle.WindowsVista )
			{
				if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) && 
					!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					// The XOR gives MenuText when the mouse is over but not down, or down but not
					// over. Office2010 and Office2013 also get it while down and over; other cases
					// leave ForeColor to later resolution.
					if ( ( this.IsMouseOver ^ this.IsMouseDown ) ||
						( ( ToolbarStyle.Office2010 == style || ToolbarStyle.Office2013 == style ) && this.IsMouseDownAndOver ) )
					{
						appearance.ForeColor  = SystemColors.MenuText;
						requestedProps &= ( ~AppearancePropFlags.ForeColor );
					}
				}
			}


			// Vista, VS2008, Office2010 and Office2013 use the highlight border while hot or
			// pressed, Office2007 uses its highlight border, and other non-Office2000 styles use
			// the popup menu border.
			if (0 != (requestedProps & AppearancePropFlags.BorderColor) && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
				this.manager.IsNonOffice2000Style )
			{
				if (  ToolbarStyle.WindowsVista == style ||
					ToolbarStyle.VisualStudio2008 == style ||
					ToolbarStyle.Office2010 == style ||
					ToolbarStyle.Office2013 == style )
				{
					if ( this.IsMouseOver || this.IsMouseDown )
						appearance.BorderColor  = this.ToolbarsManager.MSColors.ToolBorderHighlight;
					else
						appearance.BorderColor  = this.ToolbarsManager.MSColors.ToolBorder;
				}
				else if (  ToolbarStyle.Office2007 == style )
					appearance.BorderColor  = Infragistics.Shared.XPItemColor.HighlightBorder;
				else
					appearance.BorderColor  = this.ToolbarsManager.MSColors.PopupMenuBorder;

				requestedProps &= ( ~ AppearancePropFlags.BorderColor );
			}
			
			// For Vista the flag is cleared even when no color is set, so an idle button gets no
			// BorderColor2 from later resolution.
			if (0 != (requestedProps & AppearancePropFlags.BorderColor2) &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) &&
				ToolbarStyle.WindowsVista == style )
			{
				if ( this.IsMouseOver || this.IsMouseDown )
					appearance.BorderColor2  = WindowsVistaColorTable.Colors.ToolBorderHighlight2;

				requestedProps &= ( ~ AppearancePropFlags.BorderColor2 );
			}
		}
		#endregion InitAppearance

		#region OnMouseDown

		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement  )
		{
			// A press hides the tooltip and turns off immediate display mode.
			this.HideToolTip();
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}
		#endregion // OnMouseDown

		#region OnMouseHover

		protected override void OnMouseHover()
		{
			// Hovering turns on the manager's immediate mode, so the following moves over this
			// button show the tooltip at once.
			this.manager.ImmediateToolTipDisplayMode = true;
			this.DisplayToolTip();
		}
		#endregion // OnMouseHover

		#region OnMouseLeave
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.HideToolTip();
			this.DirtyChildElements();
			
		}
		#endregion // OnMouseLeave
	
		#region OnMouseMove

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			this.DisplayToolTip();
			base.OnMouseMove(e);
		}
		#endregion // OnMouseMove

		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if ( null != this.manager )
					return StyleUtils.GetRole( this.manager, StyleUtils.Role.ToolbarCloseButton );

				return null;
			}
		}
		#endregion UIRole

		#region WantsMouseHoverNotification
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				return true;
			}
		}
		#endregion // WantsMouseHoverNotification

		#region IsAccessibleElement
		public override bool IsAccessibleElement
		{ 
			get
			{
				return true;
			}
		}
		#endregion // IsAccessibleElement

		#region AccessibilityInstance
		public override AccessibleObject AccessibilityInstance
		{
			get 
			{ 
				// The tooltip text is read only when the object is first built.
				if( this.accessibilityObject == null )
					this.accessibilityObject = 
						new ButtonElementAccessibleObject( this, ToolbarsManager.CloseWindowTooltip ).AccessibleObject;

				return this.accessibilityObject; 
			}
		}
		#endregion // AccessibilityInstance

		#region ToolbarsManager
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}
		#endregion // ToolbarsManager
	
		#region Private Methods

		private void DisplayToolTip()
		{
			// Shows the tooltip once until HideToolTip resets the flag, and only in immediate mode
			// with non-empty text.
			if ( !this.toolTipDisplayed && this.ToolbarsManager.ImmediateToolTipDisplayMode )
			{
				string toolTipText = this.ToolbarsManager.CloseWindowTooltip;
				if ( toolTipText != null && toolTipText.Length > 0 )
				{
					this.ToolbarsManager.DisplayToolTip( toolTipText );
					this.toolTipDisplayed = true;
				}
			}
		}
		private void HideToolTip()
		{
			if ( this.toolTipDisplayed )
			{
				this.ToolbarsManager.HideToolTip();
				this.toolTipDisplayed = false;
			}

			// Immediate mode is cleared even when no tooltip was shown.
			this.ToolbarsManager.ImmediateToolTipDisplayMode = false;
		}
		#endregion Private Methods

		/// <summary>
		/// Rounded borders need the Vista or Office2010 button style, no high-contrast mode, and
		/// the mouse over or down.
		/// </summary>
		internal bool ShouldDrawRoundedBorders
		{
			get 
			{
				if ( this.ButtonStyle != UIElementButtonStyle.WindowsVistaButton && 
					this.ButtonStyle != UIElementButtonStyle.Office2010Button)
					return false;

				if ( Utilities.IsHighContrast )
					return false;

				if ( base.IsMouseOver ||  base.IsMouseDown )
					return true;

				// Do not round the borders when the mouse is not over the button.
				return false;
			}
		}	

	}
}
