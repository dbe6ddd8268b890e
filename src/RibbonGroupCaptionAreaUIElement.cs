using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Contains the <see cref="UIElement"/> objects that display the text for a <see cref="RibbonGroup"/> and a
    /// button for displaying associated dialog boxes (if any).
    /// </summary>
    /// <seealso cref="RibbonGroupUIElement"/>
    public class RibbonGroupCaptionAreaUIElement : UIElement
    {
        #region Data

		/// <summary>
		/// Both child elements are created lazily and then reused on every layout pass.
		/// </summary>
		private ImageAndTextUIElementEx textImageElement;
		private RibbonGroupDialogBoxLauncherUIElement advancedElement;

		#endregion Data

		#region Constructor

        internal RibbonGroupCaptionAreaUIElement(RibbonGroupUIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Properties

        #region Public

        #region AdvancedElement

        /// <summary>
		/// Returns the container for the 'dialog box launcher' button.
		/// </summary>
		internal RibbonGroupDialogBoxLauncherUIElement DialogBoxLauncherElement
		{
			get
			{
				// Created on first use and kept, so key tips and layout always reach the same
				// instance.
				if ( null == this.advancedElement )
					this.advancedElement = new RibbonGroupDialogBoxLauncherUIElement( this );

				return this.advancedElement;
			}
		}

		#endregion AdvancedElement

		#region Group

		/// <summary>
		/// Returns the RibbonGroup from the GroupUIElement's context.
		/// </summary>
		internal RibbonGroup Group
		{
			get
			{
				// Found through the element chain, so it is null until the element sits under a
				// group.
				return this.GetContext( typeof( RibbonGroup ) ) as RibbonGroup;
			}
		}

		#endregion Group

        #region TextImageElement

        private ImageAndTextUIElementEx TextImageElement
		{
			get
			{
				if ( null == this.textImageElement )
					this.textImageElement = new ImageAndTextUIElementEx( this );

				return this.textImageElement;
			}
		}

		#endregion TextImageElement

        #endregion Public
	
        #endregion Properties

        #region Methods

        #region ClipSelf

        /// <summary>
        /// Indicates whether this element's drawing should be clipped to its bounds plus any extra space indicated by
        /// it's <see cref="UIElement.ExtentToBounds"/> property. The default implementation returns false.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                return true;
            }
        }

        #endregion ClipSelf

        #region ContinueDescendantSearch

        /// <summary>
        /// Overridden. Determines whether to continue up the hierarchy when searching for a context of a specific type, after
        /// checking all of a given element's owned contexts.
        /// </summary>
        /// <param name="type">The type of context object being requested</param>
        /// <param name="contexts">The array of objects that is 'owned' by the current element</param>
        /// <returns>True to continue even if the owned objects do not include an instance that satisfes the type criteria.</returns>
        /// <remarks>
        /// <p class="body">When <see cref="UIElement.GetContext(Type, bool)"/> is called with checkParentElementContexts set to true, the request for 
        /// context is propagated up the chain of parent elements as long as 1) the requested context type is not found
        /// and 2) this method returns <b>true</b>. The latter condition determines what happens when the requested
        /// context type is not found in the set of context objects 'owned' by a given element. If <b>false</b> is returned,
        /// the request is terminated and the original requestor receives a null reference. If <b>true</b> is returned,
        /// the request moves up the element chain and remains alive until a context of the specified type is found or the
        /// chain is exhausted.
        /// </p>
        /// <p class="body">
        /// This function alows an element to prevent the GetContext function from checking parent elements for context types
        /// that the current element should be insulated from. It is used to limit the scope of queries so that users have
        /// more control over the context being retrieved. Note that it is only called when the context type being
        /// searched for 'could' be satisfied by one of the objects the current element does 'own', such that if no such objects
        /// were owned, even temporarily by an element in the chain, the context would be satsified by a given element.
        /// </p>
        /// </remarks>
		protected override bool ContinueDescendantSearch( Type type, Object[] contexts )
        {
			if ( null != contexts )
			{
				for ( int i = 0; i < contexts.Length;  i++ )
				{
					if ( contexts[i] is ToolBase )
					{
						ToolBase tool = (ToolBase)contexts[i];
						// Decides on the first tool found: the search goes on only when that tool
						// is this group's dialog box launcher. Group is not null-checked here.
						return tool == this.Group.DialogBoxLauncherTool;
					}
				}
			}

			return true;
        }

        #endregion ContinueDescendantSearch

		#region DrawBorders

		/// <summary>
		/// Draws a border for the element.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// When in high contrast mode just draw a line which won't be too visible when white fonts are used
			// for text.
			//
			if ( Utilities.IsHighContrast )
			{
				Rectangle rect = drawParams.Element.Rect;
				Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, drawParams.AppearanceData.BorderColor );
				// The line is inset 4 pixels at each end.
				drawParams.Graphics.DrawLine( pen, new Point( rect.Left + 4, rect.Top ), new Point( rect.Right - 4, rect.Top ) );
			}
			else
				base.DrawBorders( ref drawParams );
		}

        #endregion DrawBorders

		#region InitAppearance

        /// <summary>
        /// Overridden. Called to initialize (resolve) the 
        /// appearance object for this UIElement.
        /// </summary>
        /// <param name="appearance">The appearance structure that needs to be filled out.</param>
        /// <param name="requestedProps">
        /// The combination of all of the flags indicating the properties being requested.
        /// All properties defined by the specified requestedProps must be resolved.
        /// </param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        	
            RibbonGroup group = this.Group;
    
            if ( null != group )
                group.ResolveCaptionAppearance( ref appearance, ref requestedProps );
            
    
            base.InitAppearance(ref appearance, ref requestedProps);
        }

		#endregion InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Overridden. Positions the contained elements representing the <see cref="RibbonGroup"/> text and the <b>dialog box launcher</b> button for its
        /// caption.
        /// </summary>
        protected override void PositionChildElements()
        {
			Rectangle rect = this.RectInsideBorders;
			// Rebuilt from scratch on each pass; the lazily created children are added back only
			// when needed.
			this.ChildElements.Clear();

			// Don't bother if we don't have enough room.
			// 
			if ( rect.Height <= 0 || rect.Width <= 0 )
				return;

            RibbonGroup group = this.Group;

            if ( null == group )
                return;

			Ribbon ribbon = group.Ribbon;

			if ( null == ribbon )
				return;

			if ( group.IsDialogBoxLauncherVisible )
			{
				ButtonTool tool = group.DialogBoxLauncherTool;

				Size advancedButtonSize = ribbon.Metrics.DialogBoxLauncherSize;

				Rectangle selfRect = this.Rect;
				// Right-aligned inside the borders and centred vertically from the element's own
				// top, not the inner top; with a 20-pixel inner height and a 16-pixel launcher the
				// offset is 2.
				Rectangle advancedRect = new Rectangle( rect.Right - advancedButtonSize.Width, 
					selfRect.Y  + ( rect.Height - advancedButtonSize.Height ) / 2, 
					advancedButtonSize.Width, advancedButtonSize.Height );

				this.DialogBoxLauncherElement.Rect = advancedRect;

				this.DialogBoxLauncherElement.Initialize( tool );

				this.ChildElements.Add( this.DialogBoxLauncherElement );

				// The caption loses the launcher width plus a 2-pixel gap, so its text never runs
				// under the button.
				rect.Width -= advancedRect.Width + 2;
			}

			AppearanceData appearance = new AppearanceData();
			// The appearance is resolved here only to get the image and alignment for the caption.
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderingRelated;
            this.InitAppearance(ref appearance, ref requestedProps);

			ImageAndTextUIElementEx textImageElement = this.TextImageElement;
			textImageElement.Text = group.Caption;
            
            // Groups show a key tip, so the hotkey prefix is hidden rather than shown literally.
            textImageElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
            
            textImageElement.Image = appearance.GetImage( group.ImageList );
			textImageElement.TextHAlign = appearance.TextHAlign;
			textImageElement.TextVAlign = appearance.TextVAlign;
			textImageElement.ImageHAlign = appearance.ImageHAlign;
			textImageElement.ImageVAlign = appearance.ImageVAlign;
			// Reads the ribbon again although it was checked above; both come from the same group.
			textImageElement.ScaledImageSize = group.Ribbon.ImageSize;
            textImageElement.ScaleImage = ScaleImage.OnlyWhenNeeded;

			textImageElement.Rect = rect;

			this.ChildElements.Add( textImageElement );
        }

        #endregion PositionChildElements

        #region RectInsideBorders

        /// <summary>
        /// Returns the element's rectangle clipped to the area inside the parent element's borders.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                UIElement parent = this.parentElement;

                if ( parent != null )
                {
                    Rectangle parentRect = parent.RectInsideBorders;
                    Rectangle rect = this.Rect;

                    // Clipped to the parent's inner area, so a caption that extends past it is cut
                    // to the visible part.
                    return Rectangle.Intersect( parentRect, rect );
                }

                return base.RectInsideBorders;
            }
        }

        #endregion RectInsideBorders

        #region Region

        /// <summary>
        /// The region for the control.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Returns the element's region based on it's keyboard borders.
        /// </p>
        /// </remarks>
        public override Region Region
        {
            get
            {
                RibbonGroup group = this.Group;
                // Group is not checked for null here, unlike in UIRole and InitAppearance.
                Ribbon ribbon = group.Ribbon;

                if ( ribbon != null )
                {
                    UIElementBorderStyle borderStyle = ribbon.GroupBorderStyleResolved;

                    if ( DrawUtility.IsRoundedBorderStyle( borderStyle ) == false )
                    {
                        return new Region( this.RectInsideBorders );
                    }
                    else
                    {
                        UIElementBorderStyle resultantBorderStyle;

                        int extraWidth;

                        Rectangle rect = this.Rect;

                        // Only the bottom corners are rounded, because the caption strip sits at
                        // the bottom of the group.
                        Corners corners = Corners.Bottom;

                        switch ( borderStyle )
                        {
                            case UIElementBorderStyle.Rounded1:
                                resultantBorderStyle = UIElementBorderStyle.Rounded1;
                                extraWidth = 1;
                                break;
                            case UIElementBorderStyle.Rounded1Etched:
                                extraWidth = 1;
                                // The etched style is drawn as Rounded1, with one more pixel taken
                                // off the width to match.
                                rect.Width -= 1;
                                resultantBorderStyle = UIElementBorderStyle.Rounded1;
                                break;
                            case UIElementBorderStyle.Rounded3:
                                extraWidth = 0;
                                resultantBorderStyle = UIElementBorderStyle.Rounded3;
                                break;
                            case UIElementBorderStyle.Rounded4:
                                extraWidth = 1;
                                resultantBorderStyle = UIElementBorderStyle.Rounded4;
                                break;
                            default:
                                resultantBorderStyle = UIElementBorderStyle.None;
                                extraWidth = 0;
                                corners = Corners.None;
                                break;
                        }

                        rect.X += extraWidth;
                        // Takes the extra width off both sides; with extraWidth 1 a 100x20 rect
                        // becomes 98x19 at X+1.
                        rect.Width -= extraWidth << 1;
                        rect.Height -= extraWidth;

                        return DrawUtility.CreateBorderRegion( rect, resultantBorderStyle, corners );
                    }
                }

                return base.Region;
            }
        }

		#endregion Region

        #endregion // Methods

        #region UIRole

        /// <summary>
        /// The <see cref="UIRole"/> associated with the element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                RibbonGroup group = this.Group;
                if (group == null)
                    return null;

                return group.UIRoleCaption;
            }
        }

        #endregion // UIRole
    }
}
