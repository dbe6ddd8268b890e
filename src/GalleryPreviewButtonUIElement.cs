/*
 * Draws and drives the arrow button that scrolls or drops down a popup gallery tool's preview
 * inside a ribbon. The button gets its gallery tool from the element context and, through that
 * tool, the toolbars manager. The manager's resolved toolbar style picks a button style, and that
 * style selects the border sides, border shape, appearance colours and arrow colours used when
 * painting. Mouse down makes the gallery tool the active tool and hides any tooltip; hover turns
 * on immediate tooltip mode and shows a tooltip titled with the visible row range; leave hides it
 * again. One flag, shared by the show and hide paths, keeps the tooltip from being shown twice in
 * one hover.
 */
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryPreviewButtonUIElement

	/// <summary>
    /// Specialized button UI element for gallery tools
	/// </summary>
    public abstract class GalleryPreviewButtonUIElement : ButtonUIElementBase
	{
        #region Fields

        /// <summary>
        /// Set once DisplayToolTip has handed a tooltip to the manager, and cleared only by
        /// HideToolTip. While it is true, further hover notifications do not show the tooltip
        /// again, and HideToolTip asks the manager to hide only when it is true.
        /// </summary>
        private bool toolTipDisplayed = false;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        protected GalleryPreviewButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region ArrowOrientation

        /// <summary>
        /// Gets the arrow orientation for this gallery button
        /// </summary>
        protected internal abstract ArrowUIElement.ArrowOrientation ArrowOrientation { get; }

        #endregion ArrowOrientation

        #region BorderSides

		/// <summary>
		/// Indicates which Border3D are needed for the tool's border appearance
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
                // For ScenicRibbon and Office2010, a disabled button or a gallery tool that is not
                // the active tool draws no border. This test runs before the pressed test, so such
                // a button stays borderless even while pressed.
                if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonGalleryPreviewArrowButton ||
                    this.ButtonStyle == UIElementButtonStyle.Office2010RibbonGalleryPreviewArrowButton)
                {
                    if (!this.Enabled || !this.GalleryTool.IsActiveTool)
                        return (Border3DSide)0;
                }

                // An enabled, pressed button keeps only its left and right edges.
                // RectInsideBorders matches this by trimming only horizontally while pressed.
                if (this.Enabled && this.IsPressed)
                    return Border3DSide.Left | Border3DSide.Right;

				// All other states, including every button that is not pressed, use the sides
				// chosen by the base class.
				return base.BorderSides;
			}
		}

        #endregion BorderSides

        #region BorderStyle

        /// <summary>
        /// Indicates the border style for the tool
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get 
            {
                // Only Office2013 uses the unfilled Rounded4 border; every other style, Default
                // included, gets Rounded4Fill. Region always uses Rounded4Fill, whatever this
                // returns.
                switch ( this.ButtonStyle )
                {
                    case UIElementButtonStyle.Office2013RibbonGalleryPreviewArrowButton:
                        return UIElementBorderStyle.Rounded4;

                    default:
                        return UIElementBorderStyle.Rounded4Fill;
                }
            }
        }

        #endregion // BorderStyle

        #region ButtonStyle

        /// <summary>
        /// Indicates the default style for this button element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // The style comes from the toolbars manager whenever one can be reached through
                // the gallery tool. The base class style is used only when there is no gallery
                // tool or no manager.
                if (this.ToolbarsManager != null)
                {
                    ToolbarStyle toolbarStyle = this.ToolbarsManager.StyleResolved;

                    // Each toolbar style maps to its own gallery preview arrow style, which the
                    // other members switch on. A resolved style with no entry here, such as
                    // WindowsXP, gets Default, so InitAppearance and DrawBorders take their base
                    // paths for it.
                    switch (toolbarStyle)
                    {
                        case ToolbarStyle.OutlookXP:
                            return UIElementButtonStyle.OutlookXPRibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.IE5:
                            return UIElementButtonStyle.IE5RibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.Office2000:
                            return UIElementButtonStyle.Office2000RibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.Office2007:
                            return UIElementButtonStyle.Office2007RibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.VS2005:
                            return UIElementButtonStyle.VS2005RibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.Office2010:
                            return UIElementButtonStyle.Office2010RibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.ScenicRibbon:
                            return UIElementButtonStyle.ScenicRibbonGalleryPreviewArrowButton;
                        case ToolbarStyle.Office2013:
                            return UIElementButtonStyle.Office2013RibbonGalleryPreviewArrowButton;
                        default:
                            return UIElementButtonStyle.Default;
                    }
                }

                return base.ButtonStyle;
            }
        }

        #endregion // ButtonStyle

        #region ClipSelf

        /// <summary>
        /// Determines whether the element clips its own drawing area when drawing.
        /// </summary>
        protected override bool ClipSelf
        {
            // Drawing is clipped to the element's own area, so neither the border nor the fill
            // spills onto neighbouring elements.
            get { return true; }
        }

        #endregion ClipSelf

        #region DrawBorders
        /// <summary>
        /// Draws the borders for the element
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams object containing appearance properties</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Read once so that the switch and the border drawing below work from the same style
            // value.
            UIElementButtonStyle style = this.ButtonStyle;

            switch (style)
            {
                // Office2007 strokes the border with a vertical gradient from BorderColor at the
                // top to BorderColor2 at the bottom. The brush rectangle is the element rectangle
                // grown by one pixel on every side, so for a 20 pixel tall button the gradient
                // spans 22 pixels and the outermost border pixels lie inside its span.
                case UIElementButtonStyle.Office2007RibbonGalleryPreviewArrowButton:
                    using (LinearGradientBrush br = new LinearGradientBrush(Rectangle.Inflate(this.Rect, 1, 1),
                        drawParams.AppearanceData.BorderColor,
                        drawParams.AppearanceData.BorderColor2,
                        LinearGradientMode.Vertical))
                    {
                        // The using blocks dispose the pen and the brush after drawing. The
                        // current BorderSides are passed in, so a pressed button's border is drawn
                        // with only its left and right sides.
                        using (Pen pen = new Pen(br))
                        {
                            DrawUtility.DrawRounded1Border(drawParams.Graphics, 
                                this.BorderSides,
                                pen, 
                                this.Rect, 
                                drawParams.InvalidRect, 
                                this.RoundedCorners,
                                true);
                        }
                    }
                    // Returns without calling the base, so the base border is not drawn over the
                    // gradient border.
                    return;
                default:
                    // Every other style, ScenicRibbon, Office2010 and Office2013 included, uses
                    // the base border drawing with the colours that InitAppearance supplies.
                    base.DrawBorders(ref drawParams);
                    return;
            }
        }
        #endregion DrawBorders

        #region DrawTheme

        /// <summary>
        /// Draws the element using the visual style.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Always reports that nothing was drawn with the system visual style, so in every
            // toolbar style the element is painted from its resolved appearance.
            return false;
        }

        #endregion DrawTheme

        #region InitAppearance

        /// <summary>
        /// Called when appearance properties need to be initialized.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each themed style fills only the properties still flagged in requestedProps and
            // clears each flag as it fills it, so the caller sees those properties as resolved. A
            // property whose flag is already clear is left alone. For ScenicRibbon and Office2010
            // the states are tested in this order: inactive tool, disabled, pressed, hot-tracked,
            // then normal.
            switch (this.ButtonStyle)
            {
                case UIElementButtonStyle.ScenicRibbonGalleryPreviewArrowButton:
                {
                    // An inactive gallery tool gets one solid colour and no border colour. The
                    // method returns here, so the state checks and the diagonal gradient below do
                    // not apply, even when the button is also disabled or pressed.
                    if (this.GalleryTool.IsActiveTool == false)
                    {
                        // The cast to long and the AND test whether BackColor is still requested.
                        // Clearing the bit afterwards marks it as filled, and the same pattern
                        // repeats for every property below.
                        if (0 != ((long) AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonToolInactive;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                        {
                            appearance.BackGradientStyle = GradientStyle.Solid;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        return;
                    }

                    // A disabled button on an active tool is solid and has its own border colour.
                    // Returning here skips the gradient style assignment at the end of the case.
                    if (this.Enabled == false)
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonDisabled;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonDisabledBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                        {
                            appearance.BackGradientStyle = GradientStyle.Solid;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        return;
                    }

                    // Pressed is tested before hot-tracked, so a pressed button under the mouse
                    // takes the pressed colours.
                    if (this.IsPressed)
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonPressedGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = ScenicRibbonColorTable.Colors.GalleryPreviewButtonPressedGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonPressedBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                    {
                        // Hot-tracked colours are used only when the ribbon allows hot tracking
                        // for the group that owns the gallery tool. Otherwise a hovered button
                        // falls through to the normal colours.
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonHotTrackedGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = ScenicRibbonColorTable.Colors.GalleryPreviewButtonHotTrackedGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonHotTrackedBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else
                    {
                        // Normal state: a dark-to-light pair of back colours with the plain border
                        // colour.
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = ScenicRibbonColorTable.Colors.GalleryPreviewButtonGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }
                    // Only the pressed, hot-tracked and normal branches reach this point. Each of
                    // them gets a two-colour ForwardDiagonal gradient from BackColor to
                    // BackColor2, unless the gradient style was already resolved.
                    if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                    {
                        appearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                }
                break;

                // Office2010 follows the same order and early returns as ScenicRibbon, but uses
                // its own colour table and a Vertical gradient instead of ForwardDiagonal.
                case UIElementButtonStyle.Office2010RibbonGalleryPreviewArrowButton:
                {
                    if (this.GalleryTool.IsActiveTool == false)
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonToolInactive;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                        {
                            appearance.BackGradientStyle = GradientStyle.Solid;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        return;
                    }

                    if (this.Enabled == false)
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonDisabled;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewButtonDisabledBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                        {
                            appearance.BackGradientStyle = GradientStyle.Solid;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        return;
                    }

                    if (this.IsPressed)
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonPressedGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = Office2010ColorTable.Colors.GalleryPreviewButtonPressedGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewButtonPressedBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonHotTrackedGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = Office2010ColorTable.Colors.GalleryPreviewButtonHotTrackedGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewButtonHotTrackedBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else
                    {
                        if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonGradientDark;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                        }
                        if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                        {
                            appearance.BackColor2 = Office2010ColorTable.Colors.GalleryPreviewButtonGradientLight;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                        }
                        if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewButtonBorderColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                        }
                    }

                    // Only the pressed, hot-tracked and normal states get here, so disabled and
                    // inactive Office2010 buttons stay solid.
                    if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                }
                break;

                // Office2013 does not check whether the gallery tool is active, sets no BackColor2
                // and has no early return. Every state therefore ends with the Solid style below,
                // and the colour named GradientDark serves as a flat fill.
                case UIElementButtonStyle.Office2013RibbonGalleryPreviewArrowButton:
                    {
                        // Disabled is tested first and sets only a flat back colour and a border
                        // colour.
                        if (!this.Enabled)
                        {
                            if (0 != ((long) AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.GalleryPreviewButtonDisabled;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long) AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewButtonDisabledBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (this.IsPressed)
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.GalleryPreviewButtonPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.GalleryPreviewButtonHotTrackedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewButtonHotTrackedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.GalleryPreviewButtonGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewButtonBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                    }

                    // Runs for all four Office2013 states; with Solid, only BackColor is painted.
                    if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                    {
                        appearance.BackGradientStyle = GradientStyle.Solid;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                    break;

                // Office2007 is the only style here that sets BorderColor2, which DrawBorders uses
                // as the bottom colour of its gradient border. The states are tested in this
                // order: disabled, pressed, hot-tracked, then normal.
                case UIElementButtonStyle.Office2007RibbonGalleryPreviewArrowButton:
                    {
                        if (this.Enabled == false)
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                // Unlike the other themed styles, a disabled Office2007 button
                                // keeps a two-colour back gradient, and it receives the Vertical
                                // style at the end of the case.
                                appearance.BackColor = Office2007ColorTable.Colors.GalleryPreviewButtonDisabledGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonDisabledGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.GalleryPreviewButtonDisabledBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor2 & (long)requestedProps))
                            {
                                appearance.BorderColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonDisabledBorderColor2;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
                            }
                        }
                        else if (this.IsPressed)
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.GalleryPreviewButtonPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.GalleryPreviewButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor2 & (long)requestedProps))
                            {
                                appearance.BorderColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonPressedBorderColor2;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
                            }

                            // Pressed uses HorizontalBump and then returns, so the Vertical
                            // default after this block cannot replace it.
                            if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                            {
                                appearance.BackGradientStyle = GradientStyle.HorizontalBump;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }

                            return;
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor2 & (long)requestedProps))
                            {
                                appearance.BorderColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedBorderColor2;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
                            }
                        }
                        else
                        {
                            if (0 != ((long)AppearancePropFlags.BackColor & (long)requestedProps))
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.GalleryPreviewButtonGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BackColor2 & (long)requestedProps))
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor & (long)requestedProps))
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.GalleryPreviewButtonBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                            if (0 != ((long)AppearancePropFlags.BorderColor2 & (long)requestedProps))
                            {
                                appearance.BorderColor2 = Office2007ColorTable.Colors.GalleryPreviewButtonBorderColor2;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
                            }
                        }
                    }

                    // The disabled, hot-tracked and normal Office2007 states get a Vertical
                    // gradient; only the pressed branch returned before this point.
                    if (0 != ((long)AppearancePropFlags.BackGradientStyle & (long)requestedProps))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                    break;

                default:
                    {
                        // Any other button style, Default included, takes the base class
                        // appearance unchanged.
                        base.InitAppearance(ref appearance, ref requestedProps);

                        return;
                    }
            }
        }

        #endregion InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Called when [mouse down].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        /// <param name="adjustableArea">if set to <c>true</c> [adjustable area].</param>
        /// <param name="captureMouseForElement">The capture mouse for element.</param>
        /// <returns></returns>
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // When the toolbars manager is embeddable and hosted in a pop-up window
            // (not a native os pop-up but a Form) you can get weird click through
            // behavior on the first mouse click if the parent form isn't active.
            // The act of activating the toolbars manager and selecting this tool
            // will move the tool to a new location and cause a click through.
            // To get around this we set a flag on the area so that the next
            // mouse click will be ignored.
            ((UltraToolbarsDockArea)(this.Control)).IgnoreNextMouseClick = true;
            // The gallery tool is made active before the base handles the press. For ScenicRibbon
            // and Office2010, this switches the border and colours from the inactive look to the
            // state colours on this same click. Nothing is activated when no manager can be
            // reached.
            UltraToolbarsManager tbm = this.ToolbarsManager;
            if (tbm != null)
                tbm.InternalSetActiveTool(this.GalleryTool, true, true);
            // Pressing dismisses the row tooltip and turns off immediate tooltip mode, so the
            // tooltip does not linger over the pressed button.
            this.HideToolTip();
            // The base result, and any element the base asks to capture the mouse, are passed back
            // unchanged.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion OnMouseDown

        #region OnMouseHover

        /// <summary>
        /// Overridden. Called when the mouse hovers over a UIElement. WantsMouseHoverNotification must return true for OnMouseHover to be called.
        /// </summary>
        protected override void OnMouseHover()
        {
            // DisplayToolTip shows a tooltip only while immediate mode is on, so the mode must be
            // set first. HideToolTip turns it off again on leave or press.
            this.ToolbarsManager.ImmediateToolTipDisplayMode = true;
            this.DisplayToolTip();
            base.OnMouseHover();
        }

        #endregion OnMouseHover

        #region OnMouseLeave

        /// <summary>
        /// Called when the mouse leaves the control.
        /// </summary>
        protected override void OnMouseLeave()
        {
            // Clears toolTipDisplayed, so the next hover can show the tooltip again.
            this.HideToolTip();
            base.OnMouseLeave();
        }
        #endregion OnMouseLeave

        #region RectInsideBorders
        /// <summary>
        /// Overridden. Returns the bounds of the element inside its borders.
        /// </summary>
        public override System.Drawing.Rectangle RectInsideBorders
        {
            get
            {
                // When pressed, only one pixel comes off each side, to match the left and right
                // borders from BorderSides. A 20 by 30 rectangle at (0,0) gives (1,0,18,30).
                if (this.IsPressed)
                    return Rectangle.Inflate(this.Rect, -1, 0);

                // Otherwise one pixel comes off every side, so the same rectangle gives
                // (1,1,18,28).
                return Rectangle.Inflate(this.Rect, -1, -1);
            }
        }

        #endregion RectInsideBorders

        #region Region

        /// <summary>
        /// Returns the shape of this <see cref="GalleryPreviewButtonUIElement"/>.
        /// </summary>
        public override Region Region
        {
            get
            {
                // The shape always uses Rounded4Fill with this element's RoundedCorners, even for
                // Office2013, whose BorderStyle is Rounded4. With the default RoundedCorners of
                // zero, no corner is rounded.
                return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded4Fill, this.RoundedCorners);
            }
        }

        #endregion Region

        #region WantsMouseHoverNotification

        /// <summary>
        /// Determines whether an element wants to know about mouse hover messages.
        /// </summary>
        /// <remarks>If this method returns true, OnMouseHover will be called when the mouse hovers over this UI element.</remarks>
        protected override bool WantsMouseHoverNotification
        {
            // OnMouseHover is called only when this returns true, and OnMouseHover is what shows
            // the row tooltip.
            get { return true; }
        }

        #endregion //WantsMouseHoverNotification

        #region PositionChildElements

        /// <summary>
        /// Overridden. Called when the child elements need to be positioined.
        /// </summary>
        /// <remarks> 
        /// <p class="body">The base class method must be called before performing any additional cusomtization. For this 
        /// element the base method performs the following functions:
        /// <ol>
        /// <li>Removes all existing child elements</li>
        /// <li>Adds the border elements to the ChildElements collection</li>
        /// </ol>
        /// </p>
        /// <p class="body">
        /// For some elements the base class method will add all non-border elements as well if the style property for 
        /// ElementBorderStyle is set to either TopNonBorderElements or BottomNonBorderElements.
        /// </p>
        /// <p class="note">
        /// <b>Note: </b>In cases where LayoutEngine==Britepath this method may be called multiple times as the
        /// element's bounds are being determined, i.e. before PositionChildElements gets called on the parent 
        /// element(s). 
        /// </p>
        /// </remarks>
        /// <seealso cref="UIElement.LayoutEngine"/>
        protected override void PositionChildElements()
        {
            // The old collection is kept so that an existing inner element can be pulled out of it
            // and reused, rather than created anew on every layout pass.
            UIElementsCollection oldChildElementsCollection = this.ChildElements;
            this.childElementsCollection = null; // declare that all child elements should be removed.

            // Gets an existing GalleryPreviewButtonInnerUIElement from the old children. The
            // result is null when there is none, as on the first layout.
            GalleryPreviewButtonInnerUIElement previewInnerButton = (GalleryPreviewButtonInnerUIElement)UIElement.ExtractExistingElement(oldChildElementsCollection, typeof(GalleryPreviewButtonInnerUIElement), true);

            if (null == previewInnerButton)
            {
                // The new inner element takes this button as its parent.
                previewInnerButton = new GalleryPreviewButtonInnerUIElement(this);
            }

            // The inner element sits two pixels inside this button on every side. A button 16 wide
            // and 20 high at (100,10) gives an inner rectangle 12 by 16 at (102,12). It is the
            // only child added.
            previewInnerButton.Rect = Rectangle.Inflate(this.Rect, -2, -2);
            this.ChildElements.Add(previewInnerButton);
        }

        #endregion PositionChildElements

        #endregion Base Class Overrides


        #region Methods

        #region GetArrowColor

        /// <summary>
        /// Returns the second, lighter arrow colour. A colour from the application style role comes
        /// first when the style resolution order uses styles. Otherwise the colour comes from the
        /// resolved toolbar style's colour table, chosen by state.
        /// </summary>
        internal System.Drawing.Color GetArrowColorLight()
        {
            UIRole uiRole = this.UIRole;

            if (null != uiRole)
            {
                // The role is consulted only when the resolution order uses styles, either before
                // or after the control's own settings; otherwise it is ignored.
                ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

                if (order.UseStyleBefore || order.UseStyleAfter)
                {
                    AppearanceData appData = new AppearanceData();
                    // Only the two fore colours are requested, since nothing else is needed for
                    // the arrow.
                    AppearancePropFlags flags = AppearancePropFlags.ForeColor | AppearancePropFlags.ForeColorDisabled;
                    
                    // States are resolved from most specific to least: pressed, then hot-tracked
                    // (when the ribbon allows it for the owning group), then normal. The more
                    // specific states are therefore asked first.
                    if (this.IsPressed)
                        uiRole.ResolveAppearance(ref appData, ref flags, RoleState.Pressed);

                    if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        uiRole.ResolveAppearance(ref appData, ref flags, RoleState.HotTracked);

                    uiRole.ResolveAppearance(ref appData, ref flags, RoleState.Normal);

                    // An enabled button returns the resolved ForeColor and a disabled one returns
                    // ForeColorDisabled, each only if the style actually set it. Otherwise the
                    // built-in colour below is used.
                    if (this.Enabled)
                    {
                        if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                            return appData.ForeColor;
                    }
                    else if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
                    {
                        return appData.ForeColorDisabled;
                    }
                }
            }
            
            // Built-in colours by toolbar style. Each themed style checks disabled first, then
            // pressed, then hot-tracked (where the ribbon allows hot tracking for the owning
            // group), then normal.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.ScenicRibbon:
                    {
                        if (this.Enabled == false)
                            return ScenicRibbonColorTable.Colors.GalleryPreviewButtonDisabledForeColor2;

                        if (this.IsPressed == true)
                        {
                            return ScenicRibbonColorTable.Colors.GalleryPreviewButtonPressedForeColor2;
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            return ScenicRibbonColorTable.Colors.GalleryPreviewButtonHotTrackedForeColor2;
                        }

                        return ScenicRibbonColorTable.Colors.GalleryPreviewButtonForeColor2;
                    }
                case ToolbarStyle.Office2010:
                    {
                        if (this.Enabled == false)
                            return Office2010ColorTable.Colors.GalleryPreviewButtonDisabledForeColor2;

                        if (this.IsPressed == true)
                        {
                            return Office2010ColorTable.Colors.GalleryPreviewButtonPressedForeColor2;
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            return Office2010ColorTable.Colors.GalleryPreviewButtonHotTrackedForeColor;
                        }

                        return Office2010ColorTable.Colors.GalleryPreviewButtonForeColor2;
                    }
                case ToolbarStyle.Office2013:
                    {
                        if (!this.Enabled)
                            return Office2013ColorTable.Colors.GalleryPreviewButtonDisabledForeColor2;

                        if (this.IsPressed)
                        {
                            return Office2013ColorTable.Colors.GalleryPreviewButtonPressedForeColor2;
                        }

                        if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            return Office2013ColorTable.Colors.GalleryPreviewButtonHotTrackedForeColor;
                        }

                        return Office2013ColorTable.Colors.GalleryPreviewButtonForeColor2;
                    }
                case ToolbarStyle.Office2007:
                    {
                        if (this.Enabled == false)
                            return Office2007ColorTable.Colors.GalleryPreviewButtonDisabledForeColor2;

                        if (this.IsPressed == true)
                        {
                            return Office2007ColorTable.Colors.GalleryPreviewButtonPressedForeColor2;
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            return Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedForeColor2;
                        }

                        return Office2007ColorTable.Colors.GalleryPreviewButtonForeColor2;
                    }
                // The classic styles have no lighter arrow colour and return Transparent, as does
                // any style not listed.
                case ToolbarStyle.OutlookXP:
                case ToolbarStyle.Office2000:
                case ToolbarStyle.WindowsXP:
                case ToolbarStyle.IE5:
                case ToolbarStyle.VS2005:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Returns the main, darker arrow colour, resolved the same way as GetArrowColorLight: role
        /// colours first when the resolution order allows, then built-in colours by toolbar style.
        /// </summary>
        internal System.Drawing.Color GetArrowColorDark()
        {
            UIRole uiRole = this.UIRole;

            if (null != uiRole)
            {
                ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

                if (order.UseStyleBefore || order.UseStyleAfter)
                {
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.ForeColor | AppearancePropFlags.ForeColorDisabled;
                    
                    if (this.IsPressed)
                        uiRole.ResolveAppearance(ref appData, ref flags, RoleState.Pressed);

                    if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        uiRole.ResolveAppearance(ref appData, ref flags, RoleState.HotTracked);

                    uiRole.ResolveAppearance(ref appData, ref flags, RoleState.Normal);

                    if (this.Enabled)
                    {
                        if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                            return appData.ForeColor;
                    }
                    else if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
                    {
                        return appData.ForeColorDisabled;
                    }
                }
            }
            
            // Unlike the light colour, ScenicRibbon, Office2010 and Office2013 vary here only
            // between disabled and enabled. Office2007 also varies by pressed and hot-tracked.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.ScenicRibbon:
                    {
                        if (this.Enabled == false)
                            return ScenicRibbonColorTable.Colors.GalleryPreviewButtonDisabledForeColor;

                        return ScenicRibbonColorTable.Colors.GalleryPreviewButtonForeColor;
                    }
                case ToolbarStyle.Office2010:
                    {
                        if (this.Enabled == false)
                            return Office2010ColorTable.Colors.GalleryPreviewButtonDisabledForeColor;

                        return Office2010ColorTable.Colors.GalleryPreviewButtonForeColor;
                    }
                case ToolbarStyle.Office2013:
                    {
                        if (!this.Enabled)
                            return Office2013ColorTable.Colors.GalleryPreviewButtonDisabledForeColor;

                        return Office2013ColorTable.Colors.GalleryPreviewButtonForeColor;
                    }
                case ToolbarStyle.Office2007:
                    {
                        if (this.Enabled == false)
                            return Office2007ColorTable.Colors.GalleryPreviewButtonDisabledForeColor;

                        if (this.IsPressed == true)
                        {
                            return Office2007ColorTable.Colors.GalleryPreviewButtonPressedForeColor;
                        }
                        else if (this.IsHotTracked && this.ToolbarsManager.Ribbon.CanHotTrack(this.GalleryTool.OwningRibbonGroup))
                        {
                            return Office2007ColorTable.Colors.GalleryPreviewButtonHotTrackedForeColor;
                        }

                        return Office2007ColorTable.Colors.GalleryPreviewButtonForeColor;
                    }
                // The classic styles take their colours from the manager's MSColors. Hot tracking
                // here does not consult the ribbon's CanHotTrack, and the pressed state has no
                // colour of its own.
                case ToolbarStyle.IE5:
                case ToolbarStyle.Office2000:
                case ToolbarStyle.VS2005:
                    {
                        if (this.Enabled == false)
                            return this.ToolbarsManager.MSColors.ToolDisabledForecolor;
                        
                        if (this.IsHotTracked)
                            return this.ToolbarsManager.MSColors.ToolHighlightForecolor;

                        return this.ToolbarsManager.MSColors.ToolForecolor;
                    }
                // The XP styles use system colours: ControlDarkDark when enabled and ControlDark
                // when disabled.
                case ToolbarStyle.OutlookXP:
                case ToolbarStyle.WindowsXP:
                    {
                        if (this.Enabled == false)
                            return System.Drawing.SystemColors.ControlDark;

                        return System.Drawing.SystemColors.ControlDarkDark;
                    }
                // Any other style uses ControlDark, so the dark colour always falls back to a
                // system colour rather than to Transparent.
                default:
                    return System.Drawing.SystemColors.ControlDark;
            }
        }

        #endregion GetArrowColor

        #region DisplayedRowsString

        /// <summary>
        /// Builds the tooltip title from the gallery tool's preview info. CurrentRow is zero-based,
        /// so one is added before display. With more than one fully visible row, the range text
        /// gets the first row, last row and total; otherwise the single-row text gets the row and
        /// the total.
        /// </summary>
        internal string GetDisplayedRowsString()
        {
            GalleryPreviewInfo info = this.GalleryTool.PreviewInfo;

            // Example: CurrentRow 2, FullyVisibleRows 3 and TotalRows 10 give the arguments 3, 5
            // and 10. With FullyVisibleRows of 1 or 0, the single-row format gets 3 and 10.
            if (info.FullyVisibleRows > 1)
            {
                // Both texts are resource strings looked up by key, so their placeholders must
                // follow the argument order passed here: the shown row first, then the last row or
                // the total.
                return string.Format(Shared.SR.GetString("GalleryPreviewButton_RowRange"),
                    info.CurrentRow + 1,
                    info.CurrentRow + info.FullyVisibleRows,
                    info.TotalRows);
            }

            return string.Format(Shared.SR.GetString("GalleryPreviewButton_Row"),
                    info.CurrentRow + 1, 
                    info.TotalRows);
        }

        #endregion DisplayedRowsString

        #region DisplayToolTip

        /// <summary>
        /// Shows the row tooltip once per hover. It does nothing while the manager is missing or
        /// customizing, while the gallery is dropped down, while the tooltip is already up, or while immediate mode is off.
        /// </summary>
        private void DisplayToolTip()
        {
            if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing || this.GalleryTool.IsOpen)
                return;

            // toolTipDisplayed stops another hover notification from showing the tooltip again
            // until HideToolTip runs.
            if (false == this.toolTipDisplayed &&
                this.ToolbarsManager.ImmediateToolTipDisplayMode)
            {
                // The tool's resolved text and formatted text form the body, and ToolTipTitle,
                // which by default is the visible row range, is the title.
                string toolTipText = this.GalleryTool.ToolTipTextResolved;
                string toolTipTitle = this.ToolTipTitle;
                string toolTipTextFormatted = this.GalleryTool.ToolTipTextFormattedResolved;

                Rectangle rectParent = Rectangle.Empty;

                // Fallback position in screen coordinates, 20 pixels below the cursor. It is used
                // when no ribbon ancestor or control is found, and rectParent then stays empty.
                Point p = Cursor.Position;
                p.Offset(0, 20);

                // The widest ribbon container wins: the ribbon area, else the tab page, else the
                // group. Inside a ribbon, the tooltip therefore sits below the whole ribbon area.
                UIElement parentElement = this.GetAncestor(typeof(RibbonAreaUIElement));

                if (null == parentElement)
                {
                    parentElement = this.GetAncestor(typeof(RibbonTabPageUIElement));
                }

                if (null == parentElement)
                {
                    parentElement = this.GetAncestor(typeof(RibbonGroupUIElement));
                }

                Control owner = this.Control;

                // Both the control and an ancestor are needed to convert the client coordinates to
                // screen coordinates.
                if (owner != null &&
                    parentElement != null)
                {
                    // rectParent is the ancestor's bounds in screen coordinates, and it is passed
                    // to the manager together with the point.
                    rectParent = owner.RectangleToScreen(parentElement.Rect);
                    // The tooltip lines up with the button's left edge and sits five pixels below
                    // the ancestor's bottom. A button at left 300 inside an ancestor whose bottom
                    // is 120 gives the client point (300,125) before conversion to the screen.
                    p = owner.PointToScreen(new Point(this.Rect.Left, parentElement.Rect.Bottom + 5));
                }

                // The tooltip is shown only when at least one of the body, title or formatted text
                // is non-empty. When all three are empty, toolTipDisplayed stays false, so a later
                // hover tries again.
                if ((toolTipText != null && toolTipText.Length > 0) ||
                    (toolTipTitle != null && toolTipTitle.Length > 0) ||
                    (toolTipTextFormatted != null && toolTipTextFormatted.Length > 0))
                {
                    this.ToolbarsManager.DisplayToolTipHelper(toolTipText, toolTipTitle, toolTipTextFormatted, null, true, rectParent, p);

                    // Recorded so that HideToolTip knows this element has a tooltip to hide.
                    this.toolTipDisplayed = true;
                }
            }
        }

        #endregion DisplayToolTip

        #region HideToolTip

        /// <summary>
        /// Hides the tooltip this element showed and turns immediate mode off. When the manager is
        /// missing or customizing, it returns before either step and leaves the flag and the mode
        /// as they are.
        /// </summary>
        private void HideToolTip()
        {
            if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing)
                return;

            if (this.toolTipDisplayed)
            {
                // The manager is asked to hide only when this element showed the tooltip, so
                // leaving the button does not hide a tooltip this element never showed.
                this.ToolbarsManager.HideToolTip();
                this.toolTipDisplayed = false;
            }

            // Immediate mode is reset even when no tooltip was shown, so OnMouseHover must set it
            // again before the next tooltip.
            this.ToolbarsManager.ImmediateToolTipDisplayMode = false;            
        }

        #endregion HideToolTip

        #region RoundedCorners

        /// <summary>
        /// Specifies the corners of the shape to use a rounded corner.
        /// </summary>
        protected virtual Corners RoundedCorners
        {
            // Zero sets no corner flags, so by default no corner of the border or of Region is
            // rounded. A derived button can override this to choose its corners.
            get { return 0; }
        }

        #endregion RoundedCorners

        #region ToolTipTitle

        /// <summary>
        /// The tooltip title string for the gallery button.
        /// </summary>
        protected virtual string ToolTipTitle
        {
            // Virtual, so a derived button can supply a different title; the default is the
            // visible row range.
            get { return this.GetDisplayedRowsString(); }
        }       

        #endregion ToolTipTitle
        #endregion // Methods


        #region Properties

        #region Internal Properties

        #region GallerryTool

        /// <summary>
        /// The element's context cast to PopupGalleryTool, or null when the context is missing or
        /// of another type. Every style, colour and tooltip decision in this element goes through
        /// it.
        /// </summary>
        internal PopupGalleryTool GalleryTool
        {
            get { return this.GetContext() as PopupGalleryTool; }
        }

        #endregion GallerryTool

        #region ToolbarsManager

        /// <summary>
        /// Reached through the gallery tool, and null when there is no gallery tool. ButtonStyle,
        /// DisplayToolTip, HideToolTip and OnMouseDown check for that null.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                PopupGalleryTool tool = this.GalleryTool;

                if (null == tool)
                    return null;

                return tool.ToolbarsManager;
            }
        }

        #endregion ToolbarsManager

        #endregion Internal Properties

        #endregion // Properties
    }

    #endregion GalleryPreviewButtonUIElement
}
