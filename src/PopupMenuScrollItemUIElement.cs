/*
 * Runs a popup-menu scroll item that scrolls its menu while the mouse rests over it and draws an
 * up or down arrow. Entering the item hands its direction to MenuAgent, either starting a scroll
 * or retargeting one already running, and leaving hands over ScrollNone. The mouse handlers keep
 * two flags, hot-tracked and pressed, which InitAppearance reads to pick normal, hot-tracked or
 * pressed colors from the color table of the resolved toolbar style; whatever it leaves unresolved
 * goes to the base class. GetImageElement reuses or creates an ArrowUIElement and centers it
 * horizontally and within a 12-pixel band at the top or bottom of the parent rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
using System.Runtime.CompilerServices;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Defines the scroll item in a popup menu.
	/// </summary>
    public class PopupMenuScrollItemUIElement : PopupMenuSpecialItemUIElement
    {
        /// <summary>
        /// Set by the constructor and by InitializeElement, and read for the arrow orientation, the
        /// UIRole and the direction passed to MenuAgent on mouse enter. Any value other than
        /// ScrollUp draws a down arrow, while UIRole returns null for values other than ScrollUp
        /// and ScrollDown.
        /// </summary>
        private ScrollDirection scrollDirection;
		private bool isHotTracked; // used for ribbon scroll items
		/// <summary>
		/// Set by OnMouseDown and cleared only by OnMouseUp; InitAppearance reads it only inside
		/// the hot-tracked branch of the ScenicRibbon, Office2010 and Office2013 styles, so pressed
		/// colors show only while the mouse is also over the item.
		/// </summary>
		private bool isMouseDown;  // used for ribbon scroll items

		#region Constructor

		/// <summary>
		/// The base constructor receives only the parent; the scroll direction is kept here and can
		/// be changed later through InitializeElement.
		/// </summary>
		internal PopupMenuScrollItemUIElement( UIElement parent, ScrollDirection scrollDirection )
			: base( parent ) 
		{
            this.scrollDirection = scrollDirection;
		}

		#endregion //Constructor

        #region BorderStyle

        /// <summary>
        /// Returns the style to be used for border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get 
            {
                // With no ToolbarsManager, or with Office2003 or any style not listed below, the
                // border style comes from the base class.
                if ( ToolbarsManager != null )
                {
                    switch ( this.ToolbarsManager.StyleResolved )
                    {
                        case ToolbarStyle.Office2007:
                        case ToolbarStyle.ScenicRibbon:
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            // The four listed styles share one rounded etched border so the scroll
                            // item matches their rounded look.
                            return UIElementBorderStyle.Rounded1Etched;
                    }
                }

                return base.BorderStyle;
            }
        }

        #endregion BorderStyle

		#region DrawIconArea

		internal override bool DrawIconArea
		{
			get 
			{
				// Returns false for every style, so this item never asks for the icon area; the
				// arrow from GetImageElement is its only image.
				return false;
			}
		}

		#endregion //DrawIconArea

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of the UIElement.
		/// <para><b>Note</b>:This method is for internal Infragistics use only. It is a callback method called automatically 
		/// and does not need to be called directly. Overriding this method in a derived class and then calling base will have 
		/// no effect on the UIElement's appearance.</para>
		/// </summary>
		/// <param name="appearance">The appearance data.</param>
		/// <param name="requestedProps">Flag identifiers, one for each appearance setting.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Each branch below fills a property only while its flag is still requested and then
            // clears that flag, so values already resolved elsewhere are kept and the base sees
            // only what remains. For example, with BackColor|ForeColor requested under Office2010
            // and no hot tracking, BackColor becomes PopupMenuScrollItemGradientDark and only
            // ForeColor is left for the base.
            if ( this.ToolbarsManager != null )
            {
                switch ( this.ToolbarsManager.StyleResolved )
                {
                    case ToolbarStyle.Office2003:
                        // Office2003 sets nothing here, so every requested flag falls through to
                        // the base class.
                        break;

                    case ToolbarStyle.Office2007:
                        {
							// Office2007 uses only the hot-tracked flag and ignores isMouseDown,
							// so a pressed item looks the same as a hot-tracked one. Note the
							// swapped gradient order: hot tracking puts the dark color in
							// BackColor, while the normal state puts the light color there.
							if (this.isHotTracked)
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
								}

                                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                                {
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    // Only the hot-tracked Office2007 state uses the glass
                                    // gradient; the normal state below uses a plain vertical
                                    // gradient.
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                }

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
								}
							}
							else
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2007ColorTable.Colors.PopupMenuScrollItemGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2007ColorTable.Colors.PopupMenuScrollItemGradientDark;
								}

                                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                                {
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                }

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2007ColorTable.Colors.PopupMenuScrollItemBorder;
								}
							}
                        }
                        break;

                    // ScenicRibbon has three states, pressed (hot-tracked and mouse down),
                    // hot-tracked, and normal, each with its own back colors and border, and all
                    // three share the gradient style set after the state branches.
                    case ToolbarStyle.ScenicRibbon:
                        {
                            if ( this.isHotTracked )
                            {
                                if ( this.isMouseDown )
                                {
                                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BorderColor;
                                        appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedBorder;
                                    }
                                }
                                else
                                {
                                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
                                    }

									if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
									{
										requestedProps &= ~AppearancePropFlags.BorderColor;
										appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
									}
                                }
                            }
                            else
                            {
                                if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                    appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemGradientDark;
                                }

                                if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                    appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemGradientLight;
                                }

                                if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BorderColor;
                                    appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemBorder;
                                }
                            }

							// Placed after the state branches so the glass gradient applies to
							// every ScenicRibbon state, pressed and normal included.
							if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
							}
                        }
                        break;

                    // Same three-state layout as ScenicRibbon, taking colors from the Office2010
                    // table and using a vertical gradient in every state.
                    case ToolbarStyle.Office2010:
                        {
                            if ( this.isHotTracked )
                            {
                                if ( this.isMouseDown )
                                {
                                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                        appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                        appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BorderColor;
                                        appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemPressedBorder;
                                    }
                                }
                                else
                                {
                                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                        appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                        appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
                                    }

                                    if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                                    {
                                        requestedProps &= ~AppearancePropFlags.BorderColor;
                                        appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
                                    }
                                }
                            }
                            else
                            {
                                if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                    appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemGradientDark;
                                }

                                if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                    appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemGradientLight;
                                }

                                if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                                {
                                    requestedProps &= ~AppearancePropFlags.BorderColor;
                                    appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemBorder;
                                }
                            }

							if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}
                        }
                        break;

					// Same three-state layout again, taking colors from the Office2013 table and
					// using a vertical gradient in every state.
					case ToolbarStyle.Office2013:
					{
						if (this.isHotTracked)
						{
							if (this.isMouseDown)
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemPressedBorder;
								}
							}
							else
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
								}
							}
						}
						else
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemBorder;
							}
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
						{
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							appearance.BackGradientStyle = GradientStyle.Vertical;
						}
					}
					break;
                }
            }

			// When the style branch resolved every requested flag, the base call is skipped.
			// Example: a request for only BackColor and BorderColor under ScenicRibbon is fully
			// met above, leaves zero, and returns here.
			if (requestedProps == 0)
				return;

            base.InitAppearance(ref appearance, ref requestedProps);
        }

		#endregion //InitAppearance

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse button is pressed.
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains event data.</param>
        /// <param name="adjustableArea">True if the mouse was pressed inside the UIElement's adjustable area.</param>
        /// <param name="captureMouseForElement">Set by the code in this method to the UIElement for which to capture the mouse.</param>
		/// <returns>False if the mouse down should be passed on to the Control. If False is returned elements can no longer be pressed.</returns>
		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Only the flag is recorded here; unlike OnMouseEnter and OnMouseLeave this handler
			// does not call Invalidate itself.
			this.isMouseDown = true;
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion //OnMouseDown

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the UIElement's client area
		/// </summary>
		protected override void OnMouseEnter()
		{
			// The flag is set and the element invalidated before anything else so the next paint
			// resolves the hot-tracked colors in InitAppearance.
			this.isHotTracked = true;
			this.Invalidate();
			base.OnMouseEnter();

			// When the agent reports no scroll for this element, a new scroll is started in this
			// element's direction; otherwise the running scroll only has its direction changed, so
			// a second scroll is not started.
			if (this.MenuAgent.GetScrollDirection(this) == ScrollDirection.ScrollNone)
				this.MenuAgent.StartScroll( this.scrollDirection, this );
			else
				this.MenuAgent.SetScrollDirection( this.scrollDirection, this );
		}

		#endregion //OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the UIElement's client area
		/// </summary>
		protected override void OnMouseLeave()
		{
			// Clears hot tracking and repaints so InitAppearance falls back to the normal colors.
			this.isHotTracked = false;
			this.Invalidate();
			base.OnMouseLeave();
			// ScrollNone is the state OnMouseEnter tests, so entering this or another scroll item
			// again will start a fresh scroll rather than retarget one.
			this.MenuAgent.SetScrollDirection( ScrollDirection.ScrollNone, this );
		}

		#endregion //OnMouseLeave

		#region OnMouseUp

		/// <summary>
		/// Called when the mouse button is released.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains event data.</param>
		/// <returns>False if the mouse up should be passed to the Control. If False is returned the element can no be hottracked or clicked. </returns>
		protected override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// Clearing the flag returns a still hot-tracked item from pressed to hot-tracked
			// colors in the ScenicRibbon, Office2010 and Office2013 styles.
			this.isMouseDown = false;
			return base.OnMouseUp( e );
		}

		#endregion //OnMouseUp

		#region UIRole

		/// <summary>
		/// Gets the associated <see cref="AppStyling.UIRole"/> object for this UI element.
		/// </summary>
		public override AppStyling.UIRole UIRole
		{
			get
			{
				// Maps the direction to the matching menu scroll button role; null is returned
				// when there is no ToolbarsManager or when the direction is neither ScrollUp nor
				// ScrollDown.
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager != null)
				{
					if (this.scrollDirection == ScrollDirection.ScrollUp)
						return StyleUtils.GetRole(manager, StyleUtils.Role.MenuScrollButtonUp);

					if (this.scrollDirection == ScrollDirection.ScrollDown)
						return StyleUtils.GetRole(manager, StyleUtils.Role.MenuScrollButtonDown);

				}

				return null;
			}
		}

        #endregion UIRole

		#region GetImageElement

		protected internal override ImageUIElementBase GetImageElement( UIElementsCollection oldElements, Rectangle rectParent )
		{
			AppearanceData appData = new AppearanceData();
			// Only back and fore colors are requested, so InitAppearance resolves these two
			// properties through the style branches and the base.
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			this.InitAppearance( ref appData, ref requestedProps );

            ArrowUIElement.ArrowOrientation orientation;
            // Only ScrollUp gives an upward arrow; every other direction, ScrollNone included,
            // falls to Down.
            if ( scrollDirection == ScrollDirection.ScrollUp )
                orientation = ArrowUIElement.ArrowOrientation.Up;
            else
                orientation = ArrowUIElement.ArrowOrientation.Down;

			// An ArrowUIElement left from the previous child list is recycled and re-initialized
			// with the current orientation and medium size; a new one is created only when none is
			// found.
			ArrowUIElement arrowUIElement = (ArrowUIElement)UIElement.ExtractExistingElement( oldElements, typeof( ArrowUIElement ), true );
			if ( arrowUIElement == null )
				arrowUIElement = new ArrowUIElement( this, ToolbarsManager, orientation, ArrowUIElement.ArrowSize.Medium );
			else
				arrowUIElement.Initialize(orientation, ArrowUIElement.ArrowSize.Medium );

			// The arrow's image size drives all placement below, so the arrow is sized by its
			// image and not by the parent rectangle.
			Image image = arrowUIElement.Image;

			Rectangle rect = rectParent;

			// Centers the arrow horizontally with integer division. Example: parent X 10, width 50
			// and a 7-pixel image give X = 10 + 43/2 = 31 and Width 7.
			rect.X += (rect.Width - image.Size.Width) / 2;
			rect.Width = image.Size.Width;

			if ( scrollDirection == ScrollDirection.ScrollUp )
			{
				// Centers the up arrow within the top 12 pixels of the parent. Example: parent Y
				// 20 and a 4-pixel image give Y = 20 + 8/2 = 24; an image taller than 12 pixels
				// gives a negative offset and starts above the parent's top.
				rect.Y += (12 - image.Size.Height) / 2;
				rect.Height = image.Size.Height;
			}
			else
			{
				// The down arrow is mirrored within the bottom 12 pixels; with Bottom 100 and a
				// 4-pixel image, Y = 100-4-4 = 92 and Height = 4, exactly the image's height.
				rect.Y = rectParent.Bottom - image.Size.Height - (12 - image.Size.Height) / 2;
				rect.Height = image.Size.Height;
			}

			// The computed rectangle replaces whatever Rect the recycled arrow element had from an
			// earlier layout.
			arrowUIElement.Rect = rect;

			return arrowUIElement;
		}

		#endregion //GetImageElement

        #region InitializeElement

        internal void InitializeElement( ScrollDirection scrollDirection )
        {
            // Only the direction changes; the hot-tracked and pressed flags keep their values, and
            // the new direction takes effect on the next UIRole, appearance or arrow layout.
            this.scrollDirection = scrollDirection;
        }

        #endregion //InitializeElement

		#region DrawAsActive

		protected internal override bool DrawAsActive
		{
			get
			{
				// Reports active drawing only for the Office2007 style; with no ToolbarsManager or
				// any other style it returns false.
				if (this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
					return true;

				return false;
			}
		}

		#endregion //DrawAsActive
	}
}
