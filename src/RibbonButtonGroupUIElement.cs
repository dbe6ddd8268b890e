using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A UIElement in a <see cref="RibbonGroupToolAreaUIElement"/> which hosts a buttongroup tool and its subordinated
	/// items.
	/// </summary>
	public class RibbonButtonGroupUIElement : UIElement
	{
		/// <summary>
		/// Set by the constructor and by Initialize; most members read it without a null check, so
		/// PositionChildElements fails if it was never set.
		/// </summary>
		private ButtonGroupLayoutItem layoutItem;

		#region Constructor

		internal RibbonButtonGroupUIElement(UIElement parent, ButtonGroupLayoutItem layoutItem) : base( parent ) 
		{
			this.Initialize(layoutItem);
		}

		#endregion Constructor

		#region Properties

		#region Public

		/// <summary>
		/// Gets the name of the button group represented by this element.
		/// </summary>
		public string ButtonGroup
		{
			get
			{
				return this.layoutItem.ButtonGroup;
			}
		}

		#endregion Public

		#region Private

        private Infragistics.Win.MicrosoftColorTable ColorTable
		{
			get
			{
				// Resolved on every call rather than cached, so the element follows the current
				// control; null while it is not attached to a toolbars manager.
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager == null)
					return null;

				return manager.MSColors;
			}
		}

		internal bool HasOnlyButtons
		{
			get
			{
				// With no layout item the group is treated as holding only buttons.
				if (this.layoutItem == null)
					return true;

				return this.layoutItem.HasOnlyButtons;
			}
		}

        internal bool IsOffice2007
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager == null)
                    return false;

                return manager.StyleResolved == ToolbarStyle.Office2007;
            }
        }

		private bool ShouldDrawRoundedBorders
		{
			get
			{
				// High contrast always gets plain square borders, whatever the style.
				if ( Utilities.IsHighContrast )
					return false;
				
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( manager == null )
					return false;

				// Only these three styles use the rounded border, the extra clipping and the
				// rounded region; Office2013 and all others fall to the raised border.
				switch ( manager.StyleResolved )
				{
					case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
						return true;
					default:
						return false;
				}
			}
		}

		private UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Without a control element there is no manager, and every style-dependent member
				// falls back to its default.
				if ( this.ControlElement == null )
					return null;

				return this.ControlElement.UltraControl as UltraToolbarsManager;
			}
		}

		#endregion Private

		#endregion Properties

		#region Methods

		#region Private

		internal void Initialize(ButtonGroupLayoutItem layoutItem)
		{
			this.layoutItem = layoutItem;
		}

		#endregion Private

		#region Protected

		#region BorderStyle

		/// <summary>
		/// Returns the <b>BorderStyle</b> (<see cref="UIElementBorderStyle"/>) for the element. The <b>BorderStyle</b>
		/// determines whether and how this element is rendered via a border. If the style is <b>None</b>, no border
		/// is drawn. The border color for the element is resolved via the  element's <b>Appearance</b>.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( this.ShouldDrawRoundedBorders )
					return UIElementBorderStyle.Rounded1;

				return UIElementBorderStyle.Raised;
			}
		}

		#endregion BorderStyle

		#region ClipSelf

		/// <summary>
		/// Indicates whether this element's drawing should be clipped to its bounds plus any extra space indicated by
		/// it's <see cref="UIElement.ExtentToBounds"/> property. The default implementation returns false.
		/// </summary>
		protected override bool ClipSelf

		{
			get
			{
				// Rounded corners would let the square background show through, so drawing is
				// clipped whenever the rounded border is in use.
				if ( this.ShouldDrawRoundedBorders )
					return true;

				return base.ClipSelf;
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
			// Stops the search at the first tool that has no instance properties or that belongs
			// to another button group, so a lookup started inside one group never picks up a tool
			// from a neighbouring group.
			if ( null != contexts )
			{
				for ( int i = 0; i < contexts.Length;  i++ )
				{
					if ( contexts[i] is ToolBase )
					{
						ToolBase tool = (ToolBase)contexts[i];

						if ( tool.HasInstanceProps == false ||
							 tool.InstanceProps.ButtonGroup != this.ButtonGroup )
						{
							return false;
						}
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
            // Only Office2007 uses the two-colour border with an inner line; the other rounded
            // styles draw the border from BorderStyle.
            if (this.IsOffice2007 && this.ShouldDrawRoundedBorders)
            {
                Color borderColor = drawParams.AppearanceData.BorderColor;
                Color borderColor2 = drawParams.AppearanceData.BorderColor2;
                Color innerBorderColor = Infragistics.Win.Office2007ColorTable.Colors.ButtonGroupBorderInner;

                DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, Corners.All, borderColor, borderColor2, innerBorderColor);
            }
            else
            {
                drawParams.DrawBorders(this.BorderStyle, System.Windows.Forms.Border3DSide.All);
            }

			// The light separator below is drawn after the border, so it sits on top of it.
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null )
				return;

            if (manager.StyleResolved == ToolbarStyle.ScenicRibbon)
            {
                // Inset by one pixel on the top and left and shrunk by three, because
                // DrawRectangle paints one pixel past the width and height; a 40x20 element gets a
                // 37x17 outline at (1,1).
                Rectangle outerRect = new Rectangle(this.Rect.X + 1, this.Rect.Y + 1, this.Rect.Width - 3, this.Rect.Height - 3);
                Pen penLight = drawParams.GetPen(DrawCache.PenType.Solid, Infragistics.Win.ScenicRibbonColorTable.Colors.ButtonGroupSeparatorLight);
                drawParams.Graphics.DrawRectangle(penLight, outerRect);
            }
            else if (manager.StyleResolved == ToolbarStyle.Office2010)
            {
                // Unlike ScenicRibbon, this keeps the full height and the top-left corner and
                // trims only 3 pixels of width.
                Rectangle outerRect = new Rectangle(this.Rect.X, this.Rect.Y, this.Rect.Width - 3, this.Rect.Height);
                Pen penLight = drawParams.GetPen(DrawCache.PenType.Solid, Infragistics.Win.Office2010ColorTable.Colors.ButtonGroupSeparatorLight);
                drawParams.Graphics.DrawRectangle(penLight, outerRect);
            }
		}

		#endregion DrawBorders

		#region GetContext

        /// <summary>
        /// Returns a context object of the specified type based on the item wrappered by this element.
        /// </summary>
        /// <param name="type">The type of context object to return</param>
        /// <param name="checkParentElementContexts">True to search parent elements for the context if the context is not
        /// found on this element.</param>
        /// <returns>An object of the specified type, if any. </returns>
        /// <seealso cref="UIElement.GetContext"/>
        /// <seealso cref="UIElement.ContinueDescendantSearch"/>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // At this time, only string context type is supported
            if (type != null && this.layoutItem != null)
            {
                // Any type a string is assignable to, object included, returns the group name, so
                // a request for object never reaches the base lookup.
                if (type.IsAssignableFrom(typeof(string)))
                {
                    return this.layoutItem.ButtonGroup;
                }
            }
            return base.GetContext(type, checkParentElementContexts);
        }

		#endregion GetContext

		#region InitAppearance
		/// <summary>
		/// Updates the appearance with the resolved object and draw properties.
		/// </summary>
		/// <param name="appearance">The appearance whose properties need to be updated.</param>
		/// <param name="requestedProps">The properties that need to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null )
			{
				base.InitAppearance(ref appearance, ref requestedProps);
				return;
			}

			// The role's appearance is applied only when the resolution order includes the
			// application style; otherwise the style defaults below go straight onto the
			// appearance.
			ResolutionOrderInfo roInfo = StyleUtils.GetResolutionOrder( manager );

			UIRole role = this.UIRole;
				
			if ( null != role )
			{
				if ( roInfo.UseStyleBefore ||
					 roInfo.UseStyleAfter )
				{
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
				}
			}
			
			if ( manager.StyleResolved == ToolbarStyle.Office2007 )
			{
				// Every default below applies only when the property was requested and has not
				// been set yet, and then its flag is cleared so the base call does not resolve it
				// again. Whatever a role or user appearance set earlier wins.
				if ( 0 != (int)( requestedProps & AppearancePropFlags.BackColor ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Infragistics.Win.Office2007ColorTable.Colors.ButtonGroupGradientDark;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				if ( 0 != (int)( requestedProps & AppearancePropFlags.BackColor2 ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Infragistics.Win.Office2007ColorTable.Colors.ButtonGroupGradientLight;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
				}

				if ( 0 != (int)( requestedProps & AppearancePropFlags.BackGradientStyle ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.HorizontalOverallGlassAndBottomGlowOffice2007;
					requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != (int)( requestedProps & AppearancePropFlags.BorderColor ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.ButtonGroupBorderColor;
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
				}

				// The same test, done with a long cast; only Office2007 supplies a second border
				// colour.
				if ( 0 != (long)( requestedProps & AppearancePropFlags.BorderColor2 ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				{
					appearance.BorderColor2 = Infragistics.Win.Office2007ColorTable.Colors.ButtonGroupBorderColor2;
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
				}
			}
            else if (manager.StyleResolved == ToolbarStyle.ScenicRibbon)
            {
                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Infragistics.Win.ScenicRibbonColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor2) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackGradientStyle) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.HorizontalOverallGlassAndBottomGlowOffice2007;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BorderColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Infragistics.Win.ScenicRibbonColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                }
            }
            else if (manager.StyleResolved == ToolbarStyle.Office2010)
            {
                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor2) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackGradientStyle) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    // Office2010 and Office2013 use a plain vertical gradient where Office2007 and
                    // ScenicRibbon use the glass gradient.
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BorderColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                }
            }
            else if (manager.StyleResolved == ToolbarStyle.Office2013)
            {
                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Infragistics.Win.Office2013ColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackColor2) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Infragistics.Win.Office2013ColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BackGradientStyle) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }

                if (0 != (int)(requestedProps & AppearancePropFlags.BorderColor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Infragistics.Win.Office2013ColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                }
            }
			else
			{
				// Other styles get only a border colour, and black when no manager colour table is
				// available.
				MicrosoftColorTable colorTable = this.ColorTable;

				if ( 0 != (int)( requestedProps & AppearancePropFlags.BorderColor ) && false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					// Black is used when the colour table is null.
					appearance.BorderColor = colorTable != null ? colorTable.ToolBorder : Color.Black;
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
				}
				
			}
					
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions each child element. Derived classes should override to provide custom positioning behavior. The
		/// base implementation positions the elements within the <see cref="UIElement.RectInsideBorders"/>. Included
		/// element objects must have their <see cref="UIElement.Rect"/> property set as desired before returning. Note
		/// that the childElementsCollection is reset to zero count before this method is called.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The current children are handed to the layout item so it can reuse them; the
			// collection is nulled first so the layout builds a new one instead of adding to the
			// old list.
			ArrayList savedChildElements = this.childElementsCollection;
			this.childElementsCollection = null;

			// Lays out in the area inside the borders.
			Rectangle rectInsideBorders = this.RectInsideBorders;

			this.layoutItem.LayoutContainer(
				rectInsideBorders,
				this, 
				savedChildElements );
		}

		#endregion PositionChildElements

		#region Region

		/// <summary>
		/// Region of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Region of the element. By default, the <see cref="UIElement.ControlElement"/> and its immediate children return a null reference. All other elements return a region based on the <see cref="UIElement.Rect"/> property and the <see cref="UIElement.BorderStyle"/> of the element with the exception of windowless controls information.</p>
		/// </remarks>
		public override Region Region
		{
			get
			{
				// Only the rounded styles need a shaped region; all others use the base rectangle
				// region.
				if ( this.ShouldDrawRoundedBorders )
					return DrawUtility.CreateBorderRegion( this.Rect, this.BorderStyle );

				return base.Region;
			}
		}

		#endregion Region

		#region UIRole

		/// <summary>
		/// The <see cref="UIRole"/> associated with the element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( manager == null )
					return null;
			
				return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonGroupItemButtonGroup );
			}
		}

		#endregion // UIRole

		#endregion Protected
	
		#endregion Methods
	}
}
