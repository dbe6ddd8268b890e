using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Design;
using System.Runtime.CompilerServices;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A UIElement-derived class that defines the resize handle of a popup menu.
	/// </summary>
    public class PopupMenuResizeHandleUIElement : DropDownResizeHandleUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PopupMenuResizeHandleUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/>.</param>
		/// <param name="popupControl">The <see cref="PopupControlBase"/> with which the UIElement is associated.</param>
		internal PopupMenuResizeHandleUIElement(UIElement parent, PopupControlBase popupControl)
			: base(parent)
		{
			// PrimaryContext is the only place the popup control is kept; PopupControl and
			// ToolbarsManager both read it back from here.
			this.PrimaryContext = popupControl;
		}

		#endregion //Constructor

		#region BorderSides

		/// <summary>
		/// Returns the Border3DSides.
		/// </summary>
        /// <value>The value to be used for border sides.</value>
		public override Border3DSide BorderSides
		{
            get
            {
                // Only the top edge is drawn, separating the grip from the menu items above it.
                return Border3DSide.Top;
            }
		}

		#endregion BorderSides

		#region BorderStyle

		/// <summary>
		/// Returns the style to be used for border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                return UIElementBorderStyle.Solid;
			}
		}

		#endregion BorderStyle

		#region CanStartAdjustment

		/// <summary>
		/// Determines whether an adjustment can be started.
		/// </summary>
		/// <param name="e">The <see cref="MouseEventArgs"/> associated with the mouse down event.</param>
		/// <returns>Returns true if an adjustment can be started.</returns>
        protected override bool CanStartAdjustment(System.Windows.Forms.MouseEventArgs e)
		{
			ControlUIElementBase controlUIElementBase = this.ControlElement;

            if (controlUIElementBase != null)
            {
                // The menu is only ever created under a toolbars manager, so the cast is not
                // null-checked; a control element hosted by anything else would throw here rather
                // than fall through to base.
                UltraToolbarsManager tbm = (controlUIElementBase.UltraControl as UltraToolbarsManager);

                // before showing the menu, try to exit toolbar editing if we are in edit mode.
                if (tbm.IsInEditMode)
                {
                    // ExitEditMode returning false means the user cancelled leaving edit mode, so
                    // the resize drag is refused and edit mode stays active.
                    if (tbm.ExitEditMode() == false)
                    {
                        // the user pressed cancel, so do not display the menu
                        return false;
                    }
                }
            }

            // Base still decides on the mouse button and hit area; the edit-mode check above only
            // adds a way to refuse.
            return base.CanStartAdjustment(e);
        }

		#endregion CanStartAdjustment

		#region GetAdjustableCursor

		/// <summary>
		/// Returns the cursor that should be used when 
        /// the mouse is over the adjustable portion of an element
		/// </summary>
        /// <param name="point">Client coordinate of the point for which the cursor should be determined</param>
	    public override Cursor GetAdjustableCursor( Point point )
		{
			// don't let the cursor change if we are customizing, the user
			// may attempt to drag it either onto or off the Manager.
			//
			if ( ToolbarsManager.Customizing )
				return null;

		    // Outside customize mode the base resize cursor is used; while customizing, null keeps
		    // the current cursor so a drag onto or off the manager is not shown as a resize.
		    return base.GetAdjustableCursor( point );
		}

		#endregion GetAdjustableCursor

		#region GrabHandleDarkColor

		/// <summary>
		/// Gets the dark color of the grab handle.
		/// </summary>
		/// <value>The color of the grab handle.</value>
        protected override Color GrabHandleDarkColor
		{
			get 
			{
				// A null manager, or any style other than the ones listed, falls back to the
				// Office 2007 colour table, so a newly added style gets Office 2007 grip colours
				// until it has its own case.
				UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null)
                {
                    switch (manager.StyleResolved)
                    {
                        // Scenic pairs this grey dark square with a white light square; Office
                        // 2010 and 2013 pair near-black 27,27,27 with 89,89,89, so both pairs
                        // change together.
                        case ToolbarStyle.ScenicRibbon: return Color.FromArgb(128, 135, 145);
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            return Color.FromArgb(27, 27, 27);
                    }
                }
                return Office2007ColorTable.Colors.DropdownResizeGrabHandleDarkSquare;
			}
		}

		#endregion //GrabHandleDarkColor

		#region GrabHandleLightColor

		/// <summary>
		/// Gets the light color of the grab handle.
		/// </summary>
		/// <value>The color of the grab handle.</value>
        protected override Color GrabHandleLightColor
		{
			get 
			{
				// Must select the same styles as GrabHandleDarkColor, otherwise a light and a dark
				// square from different styles are drawn side by side.
				UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null)
                {
                    switch (manager.StyleResolved)
                    {
                        case ToolbarStyle.ScenicRibbon: return Color.White;
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            return Color.FromArgb(89, 89, 89);
                    }
                }
                return Office2007ColorTable.Colors.DropdownResizeGrabHandleLightSquare;
			}
		}

		#endregion //GrabHandleLightColor

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of the UIElement.
		/// <para><b>Note</b>:This method is for internal Infragistics use only. It is a callback method called automatically 
		/// and does not need to be called directly. Overriding this method in a derived class and then calling base will have 
		/// no effect on the UIElement's appearance.</para>
		/// </summary>
		/// <param name="appearance">The appearance data.</param>
		/// <param name="requestedProps">Flag identifiers, one for each appearance setting.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

            // Without a manager there is no style or role to resolve, so every requested property
            // is left for the caller's defaults and base is not called either.
            if (tbm == null)
                return;

            // The style library's role appearance is applied either before or after the built-in
            // colours, according to the resolution order chosen for this manager.
            AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(tbm);

            // The role runs first, so any property it fills is cleared from requestedProps and the
            // style colours below no longer overwrite it.
            if (order.UseStyleBefore)
                this.UIRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // Nothing follows this call except the per-style switch, so this branch resolves at
            // the same point as the one above.
            if (order.UseStyleAfter)
                this.UIRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			// Each case below fills a property only if it is still requested and then clears its
			// flag, so a value already supplied by the role or by the caller is never replaced.
			switch ( tbm.StyleResolved )
			{
				// Office 2003 sets nothing here and leaves all properties to base.
				case ToolbarStyle.Office2003:
				{
					break;
				}
				case ToolbarStyle.Office2007:
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
			
					break;
				}
                case ToolbarStyle.ScenicRibbon:
                {
                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                    {
                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                    {
                        appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;
                }

                case ToolbarStyle.Office2010:
                {
                    if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                    {
                        appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                    {
                        appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;
                }
                case ToolbarStyle.Office2013:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                        {
                            appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        break;
                    }
			}
            
            // Base receives whatever flags are still set after the style cases and fills those.
            base.InitAppearance(ref appearance, ref requestedProps);
        }

		#endregion InitAppearance

        #region UIRole

        /// <summary>
        /// Gets the associated <see cref="AppStyling.UIRole"/> object for this UI element.
        /// </summary>
        public override AppStyling.UIRole UIRole
        {
            // ToolbarsManager may be null here; this line does not check it before passing it on.
            get { return StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.PopupMenuResizeHandle); }
        }

        #endregion UIRole

		#region Public Properties

		#region PopupControl

		internal PopupControlBase PopupControl
		{
			get
			{
				return this.PrimaryContext as PopupControlBase;
			}
		}

		#endregion //PopupControl

		#region ToolbarsManager

		internal UltraToolbarsManager ToolbarsManager
		{
			get 
			{
				// Throws if PrimaryContext is not a PopupControlBase, so the constructor argument
				// must never be null.
				return this.PopupControl.ToolbarsManager; 
			}
		}

		#endregion //ToolbarsManager

		#endregion //Public Properties
    }
}
