namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Drawing;

	using Infragistics.Win;
	using Infragistics.Shared;
	using Infragistics.Win.AppStyling;

#region UltraToolbarsManager

	public partial class UltraToolbarsManager
	{
        /// <summary>
        /// Resolves the appearance of the check mark area of a menu item.
        /// </summary>
        /// <param name="menuSettings">The settings object of the menu item or null.</param>
        /// <param name="appearance">The appearance object to resolve against.</param>
        /// <param name="requestedProps">The passed in flags indicating the properties to resolve.</param>
        /// <param name="drawAsActive">Boolean used to determine if the menu item is active or not.</param>
		internal void ResolveMenuItemCheckMarkAppearance( SettingsBase menuSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			// The resolution order decides whether app-style roles are applied before the
			// control's own appearances, after them, or both. Each MergeData and ResolveAppearance
			// call fills only properties that are still requested, so whatever runs first wins.
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( this );			
			
			UIRole role = StyleUtils.GetRole( this, StyleUtils.Role.MenuCheckMark );

			// Hot-tracked layers must come before the Checked and Normal layers. Because the first
			// source to supply a property keeps it, the active look takes priority over the plain
			// checked look. Office2000 skips this branch entirely.
			if ( drawAsActive && this.StyleResolved != ToolbarStyle.Office2000 )
			{
				if( order.UseStyleBefore )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

				if( order.UseControlInfo )
				{
					if ( null != menuSettings &&
						menuSettings.HasHotTrackAppearance )
						menuSettings.HotTrackAppearance.MergeData( ref appearance,
							ref requestedProps );

					if ( this.MenuSettings.HasHotTrackAppearance )
						this.MenuSettings.HotTrackAppearance.MergeData( ref appearance,
							ref requestedProps );
				}

				if( order.UseStyleAfter )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );
			}

			// The Checked role state sits between the hot-track layers above and the Normal state
			// below, so a checked-only setting overrides plain defaults but not hot-tracked
			// values.
			if( order.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Checked );
			
			// This uses the item's PressedAppearance, not the manager-wide MenuSettings, so only
			// per-item settings feed the checked layer.
			if( order.UseControlInfo &&
				null != menuSettings &&
				menuSettings.HasPressedAppearance )
				menuSettings.PressedAppearance.MergeData( ref appearance,
					ref requestedProps );

			if( order.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Checked );

			// The Normal state is the last style layer. It runs when the style is used either
			// before or after control info, so the style always gets a final chance at any
			// property still unresolved.
			if( order.UseStyleBefore || order.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			ToolbarStyle style = this.StyleResolved;

			// Theme defaults are only written for properties still requested. Each flag is cleared
			// once it is set, so no later step overwrites it.
			if ( this.IsNonOffice2000Style )
			{
				// requestedProps is compared as an int here. The mask applies only to values that
				// fit in 32 bits, unlike the long constant used later.
				if ( ((int)requestedProps & (int)Infragistics.Win.AppearancePropFlags.BackColor) != 0)
				{
					switch ( style )
					{
				
						case ToolbarStyle.Office2007:
							appearance.BackColor = global::Infragistics.Win.Office2007ColorTable.Colors.ContextMenuImageBackColor;
							break;
						case ToolbarStyle.VisualStudio2005:
							// VisualStudio2005 varies the check area back color with the active
							// state. The Office2007, 2010, 2013 and ScenicRibbon cases use one
							// color whether active or not.
							if (drawAsActive)
							{
								appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
							}
							else
                            {
                                appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightStateToolPressed;
							}
							break;
						case ToolbarStyle.ScenicRibbon:
							appearance.BackColor = Infragistics.Win.ScenicRibbonColorTable.Colors.ContextMenuImageBackColor;
							break;
                        case ToolbarStyle.Office2010:
							appearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ContextMenuImageBackColor;
							break;
						case ToolbarStyle.Office2013:
							appearance.BackColor = Infragistics.Win.Office2013ColorTable.Colors.ContextMenuImageBackColor;
							break;
						default:
							// Styles without an explicit case, WindowsVista among them, fall back
							// to MSColors for the back color. WindowsVista is handled explicitly
							// only for the border color.
							if(drawAsActive)
								appearance.BackColor = this.MSColors.MenuItemCheckmarkHighlight;
							else
								appearance.BackColor = this.MSColors.MenuItemCheckmark;

                            break;
                    }

					// Don't need to ask the style for a color.
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
				{
                    appearance.BackGradientStyle = GradientStyle.None;

					// Don't need to ask the style for a gradient
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
				}

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
				{
					switch ( style )
					{
						case ToolbarStyle.WindowsVista:
							appearance.BorderColor = Infragistics.Win.WindowsVistaColorTable.Colors.MenuItemCheckmarkBorder;
							break;
						case ToolbarStyle.Office2007:
							appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.ContextMenuImageBorderColor;
							break;
						case ToolbarStyle.VisualStudio2005:
							appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
							break;
						case ToolbarStyle.ScenicRibbon:
							appearance.BorderColor = Infragistics.Win.ScenicRibbonColorTable.Colors.ContextMenuImageBorderColor;
							break;
						case ToolbarStyle.Office2010:
							appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ContextMenuImageBorderColor;
							break;
						case ToolbarStyle.Office2013:
							appearance.BorderColor = Infragistics.Win.Office2013ColorTable.Colors.ContextMenuImageBorderColor;
							break;
						default:
							if(drawAsActive)
								appearance.BorderColor = this.MSColors.ToolBorderMouseDown;
							else
								appearance.BorderColor = this.MSColors.ToolBorder;
							
							break;
					}

					// Don't need to ask the style for a color.
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                }
			}
			else
			{
				if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				{
					appearance.BackColor = System.Drawing.SystemColors.Control;
					
					// We don't need to ask the style for a color.
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
				{
					appearance.BorderColor3DBase = System.Drawing.SystemColors.Control;
					
					// We don't need to ask the style for a color.
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
				{
                    appearance.BackGradientStyle = GradientStyle.None;

					// Don't need to ask the style for a gradient
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
				}

				// Only the inactive Office2000 check area gets a BackColor2 and a 50% hatch. The
				// active state keeps a solid Control back color.
				if (!drawAsActive)
				{
                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Color.White;
						
						// We don't need to ask the style for a color.
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

                    if ((requestedProps & AppearancePropFlags.BackHatchStyle) != 0)
					{
						appearance.BackHatchStyle = BackHatchStyle.Percent50;
						
						// We don't need to ask the style for a hatch style
						requestedProps = requestedProps & ~AppearancePropFlags.BackHatchStyle;
					}
				}
			}
        }

        /// <summary>
        /// Resolves the specified properties on the specified appearance for a menu or popup.
        /// </summary>
        /// <param name="popupTool">The tool for which to resolve the appearance or null if resolving the menu.</param>
        /// <param name="appearance">The destination appearance being resolved.</param>
        /// <param name="requestedProps">The properties to resolve.</param>
        public void ResolvePopupAppearance(ToolBase popupTool, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolvePopupAppearance(popupTool, null, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the specified properties on the specified appearance for a menu or popup.
        /// </summary>
        /// <param name="popupTool">The tool for which to resolve the appearance or null if resolving the menu.</param>
        /// <param name="role">The role that should be used to resolve the appearance.</param>
        /// <param name="appearance">The destination appearance being resolved.</param>
        /// <param name="requestedProps">The properties to resolve.</param>
        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolvePopupAppearance(popupTool, role, ref appearance, ref requestedProps, false);
        }

        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isNavigationToolbarMenu)
        {
            ResolvePopupAppearance(popupTool, role, ref appearance, ref requestedProps, isNavigationToolbarMenu, false);
        }

        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isNavigationToolbarMenu, bool isBumpedToolbar)
        {
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);

			// An explicit role takes precedence. The tool's current role is used only when no role
			// is passed, and a null role with a null tool skips both style passes.
			if ( null == role && null != popupTool )
                role = popupTool.CurrentUIRole;

            if( order.UseStyleBefore && null != role )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
        
            if( order.UseControlInfo )
            {
                if (null != popupTool)
                {
                    // Container tools contribute their PopupAppearance. Only non-container tools
                    // fall through to the PopupMenuTool settings check, so a tool never
                    // contributes both.
                    PopupControlContainerToolBase container = popupTool.UnderlyingTool as PopupControlContainerToolBase;

                    if (null != container)
                    {
                        if (container.HasPopupAppearance)
						{
							container.PopupAppearance.MergeData( ref appearance, ref requestedProps );
						}
                    }
                    else
                    {
                        PopupMenuTool popupMenuTool = popupTool as PopupMenuTool;

                        if (null != popupMenuTool && popupMenuTool.Settings.HasAppearance)
						{
							popupMenuTool.Settings.Appearance.MergeData( ref appearance, ref requestedProps );
						}
                    }
                }

                // Navigation-toolbar menu settings merge before the manager's MenuSettings, so
                // they take precedence over the manager-wide menu appearance.
                if (isNavigationToolbarMenu && this.HasNavigationToolbar && this.NavigationToolbar.MenuSettings.HasAppearance)
                    this.NavigationToolbar.MenuSettings.Appearance.MergeData(ref appearance, ref requestedProps);

				// A bumped toolbar's popup uses ToolbarSettings in place of MenuSettings. Only one
				// of the two is ever merged.
				if(!isBumpedToolbar)
				{
					if (this.MenuSettings.HasAppearance)
						this.MenuSettings.Appearance.MergeData( ref appearance, ref requestedProps );
				}
				else
				{
					if (this.ToolbarSettings.HasAppearance)
						this.ToolbarSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				}

                // The manager's own Appearance is the last control-level source, so it fills only
                // what the more specific settings left unset.
                if (this.HasAppearance)
					this.Appearance.MergeData( ref appearance, ref requestedProps );
            }
        
            if ( order.UseStyleAfter && null != role )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Hard-coded defaults apply only when the property is still requested and still unset
            // after every style and control source. Explicit settings are never overwritten.
            if (0 != ((uint)(requestedProps & AppearancePropFlags.BackColor)) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                if ( ToolbarStyle.VisualStudio2005 == this.StyleResolved )
                {
                    appearance.BackColor = XPItemColor.MenuDroppedBackColor;
                }
                else if( null != this.MSColors )
                    appearance.BackColor = this.MSColors.MenuDroppedBackColor;
                else
                    appearance.BackColor = System.Drawing.SystemColors.Control;

                // Don't need to ask the style for a color.
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }
        
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                if ( ToolbarStyle.ScenicRibbon == this.StyleResolved )
                {
					appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
                }
				else if (ToolbarStyle.Office2010 == this.StyleResolved)
				{
					appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
				}
                else if ( ToolbarStyle.Office2013 == this.StyleResolved )
                {
                    appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
                }
                else
				{
					appearance.ForeColor = SystemColors.MenuText;
				}

                // Don't need to ask the style for a color.
                requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
            }
        
			// Border color
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
			    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
				// MSColors can be null, so its use is guarded. The last fallback for the border
				// color is DefaultForeColor.
				if(ToolbarStyle.VisualStudio2005 == this.StyleResolved)
					appearance.BorderColor = XPItemColor.MenuDroppedBorder;
				else if(null != this.MSColors)
					appearance.BorderColor = this.MSColors.PopupMenuBorder;
				else
					appearance.BorderColor = this.DefaultForeColor; 

                // Don't need to ask the style for a color.
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }

            if ( 0 != ((uint)(requestedProps & AppearancePropFlags.ImageHAlign)) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = HAlign.Center;

                // We don't need to ask the style for an alignment.
                requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
            }

            if ( 0 != ((uint)(requestedProps & AppearancePropFlags.ImageVAlign)) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
						
                // We don't need to ask the style for an alignment.
                requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
            }

            if ( 0 != ((uint)(requestedProps & AppearancePropFlags.TextHAlign)) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Left;

                // We don't need to ask the style for an alignment.
                requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
            }

            if ( 0 != ((uint)(requestedProps & AppearancePropFlags.TextVAlign)) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
						
                // We don't need to ask the style for an alignment.
                requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
            }
        }

		/// <summary>
		/// Resolves the specified properties on the specified appearance for an item on a popup.
		/// </summary>
		/// <param name="popupTool">The popup tool on which the items are parented.</param>
		/// <param name="appearance">The appearance object to resolve against.</param>
		/// <param name="requestedProps">The passed in flags indicating the properties to resolve.</param>
		/// <param name="drawAsActive">Boolean used to determine if the menu item is active or not.</param>
		public void ResolvePopupItemAppearance( PopupToolBase popupTool, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			this.ResolvePopupItemAppearance(
				popupTool, 
				popupTool != null ? popupTool.UIRoleOnMenus : null, // If a popupTool is passed, resolve its role.
				ref appearance, 
				ref requestedProps, 
				drawAsActive, 
				null );		// Not a MenuItem.
		}
		
		/// <summary>
		/// Resolves the specified properties on the specified appearance for an item on a popup.
		/// </summary>
		/// <param name="popupTool">The popup tool on which the items are parented.</param>
		/// <param name="role">The <see cref="Infragistics.Win.AppStyling.UIRole">UI Role</see> that should resolve the specified appearance.</param>
		/// <param name="appearance">The appearance object to resolve against.</param>
		/// <param name="requestedProps">The passed in flags indicating the properties to resolve.</param>
		/// <param name="drawAsActive">Boolean used to determine if the menu item is active or not.</param>
		/// <param name="menuItem">The menu item being resolved or null.</param>
		internal void ResolvePopupItemAppearance(PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, MenuItemBase menuItem)
		{
			// This method only turns a menu item into a label-header flag and a popup role, then
			// forwards the call.
			bool isLabelHeader = menuItem != null && menuItem.IsLabelHeader;

			UIRole popupRole;
			// The popup role comes from the item's menu agent, then from the popup tool, then from
			// the generic Menu role, in that order.
			if ( menuItem != null && menuItem.MenuAgent != null )
				popupRole = menuItem.MenuAgent.UIRole;
			else if ( popupTool != null )
				popupRole = popupTool.CurrentUIRole;
			else
				popupRole = StyleUtils.GetRole( this, StyleUtils.Role.Menu );

			this.ResolvePopupItemAppearance( popupTool, role, ref appearance, ref requestedProps, drawAsActive, isLabelHeader, popupRole );
		}

		internal void ResolvePopupItemAppearance( PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool isLabelHeader, UIRole popupRole )
		{
			// Folds the booleans into PopupItemInfo flags, so the final overload can also carry
			// the Selected and NavigationMenuItem bits that these callers never set.
			PopupItemInfo popupInfo = PopupItemInfo.Normal;
			if ( drawAsActive )
				popupInfo |= PopupItemInfo.Active;

			if ( isLabelHeader )
				popupInfo |= PopupItemInfo.LabelHeader;

			this.ResolvePopupItemAppearance( popupTool, role, ref appearance, ref requestedProps, popupRole, popupInfo );
		}

		internal void ResolvePopupItemAppearance( PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole popupRole, PopupItemInfo popupInfo )
		{
			bool drawAsActive = 0 != ( popupInfo & PopupItemInfo.Active );
			bool isLabelHeader = 0 != ( popupInfo & PopupItemInfo.LabelHeader );
			bool isMenuItemSelected = 0 != ( popupInfo & PopupItemInfo.Selected );
			bool isNavigationToolbarMenuItem = 0 != ( popupInfo & PopupItemInfo.NavigationMenuItem );

			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( this );

			// If popupTool is not a PopupMenuTool, this stays null, and every later tool-settings
			// merge is skipped.
			PopupMenuTool popupMenuTool = null;
			if ( null != popupTool )
				popupMenuTool = popupTool as PopupMenuTool;

			if ( drawAsActive )
			{
				if( null != role && order.UseStyleBefore )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

				if( order.UseControlInfo )
				{
					if ( null != popupMenuTool && popupMenuTool.Settings.HasHotTrackAppearance )
						popupMenuTool.Settings.HotTrackAppearance.MergeData( ref appearance,
							ref requestedProps );

					// Called without a HasNavigationToolbar check, unlike the later calls, so it
					// relies on NavigationToolbar being available whenever the NavigationMenuItem
					// flag is set.
					if ( isNavigationToolbarMenuItem )
						this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);

					if ( this.MenuSettings.HasHotTrackAppearance )
						this.MenuSettings.HotTrackAppearance.MergeData( ref appearance,
							ref requestedProps );
				}

				if( null != role && order.UseStyleAfter )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

				// Called again after the style-after pass so the navigation toolbar can fill
				// whatever the hot-track layers above left unresolved.
				if ( isNavigationToolbarMenuItem )
					this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);

				// Theme button defaults for the active item come after every user and style
				// source, so they fill only gaps.
				switch (this.StyleResolved)
                {
				case ToolbarStyle.Office2007:
					ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
					break;

				case ToolbarStyle.ScenicRibbon:
					ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
					break;

				case ToolbarStyle.WindowsVista:
					ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appearance, ref requestedProps, popupInfo);
					break;
                case ToolbarStyle.Office2010:
				    ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
					break;
                case ToolbarStyle.Office2013:
                    ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                    break;
                }

					
				if ( this.IsNonOffice2000Style )
				{
					if ( ((int)requestedProps & (int)Infragistics.Win.AppearancePropFlags.BackColor) != 0)
					{
						if ( this.StyleResolved == ToolbarStyle.VisualStudio2005 )
						{
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
						}
						else
							appearance.BackColor = this.MSColors.HighlightPopupMenuItem;
						
						// Only get it once
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						// Don't need to ask the style for a gradient
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}
					
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						if ( null != this.MSColors )
							appearance.BorderColor = this.MSColors.ToolBorderHighlight;
						else
							appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;

						// Only get it once
						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}	
				}
				else
				{
					// Office2000 active items use the system highlight colors, and ForeColor is
					// set only here.
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = System.Drawing.SystemColors.Highlight;
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
						// Don't need to ask the style for a color.
						requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						
						// Don't need to ask the style for a gradient
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}
				}
			}

			// Resolve the navigation toolbar recently used menu item style
			// information the same way that we resolve an appearance for a 
			// a menu item.
			if ( isMenuItemSelected && isNavigationToolbarMenuItem )
			{
				if( null != role )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );

				if( order.UseControlInfo )
				{
					if ( this.HasNavigationToolbar )
						this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);

					// Resolve these again so they override the appearance
					// set by the NavigationToolbar, which is not allowed
					// to override selected menu item appearance. 
					if ( this.StyleResolved == ToolbarStyle.WindowsVista )
					{
						ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appearance, ref requestedProps, popupInfo);
					}
				}
			}

			if( null != role && order.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
		
			if( order.UseControlInfo )
			{
				// Resolves the drop down tool with the PropertyEntry value.
				if ( null != popupMenuTool && popupMenuTool.Settings.HasToolAppearance )
					popupMenuTool.Settings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
			}
			
			if( order.UseControlInfo )
			{
				// Resolves the drop down tool with the Toolbar manager value.
				if ( this.MenuSettings.HasToolAppearance )
					this.MenuSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// Returns early once every requested property is resolved, which skips the remaining
			// style, theme and popup-level passes.
			if (0 == requestedProps)
				return;

			if( null != role && order.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if(isLabelHeader)
			{
				if((requestedProps & AppearancePropFlags.FontBold) != 0)
				{
					// XOR clears the bit only because the enclosing check has just confirmed it is
					// set. Without that check, XOR would set the bit.
					requestedProps ^= AppearancePropFlags.FontBold;

					appearance.FontData.Bold = DefaultableBoolean.True;
				}
				
				// Label headers in every non-Office2000 style use the Office2007 color table for
				// border and back color.
				if(this.IsNonOffice2000Style)
				{
					if((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						requestedProps ^= AppearancePropFlags.BorderColor;
						appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
					}

					if((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						requestedProps ^= AppearancePropFlags.BorderColor2;
						appearance.BorderColor2 = Color.White;
					}

					if((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						requestedProps ^= AppearancePropFlags.BackColor;
						appearance.BackColor = Office2007ColorTable.Colors.MenuHeaderBackColor;
					}
				}
			}

			if ( isNavigationToolbarMenuItem && this.HasNavigationToolbar )
				this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);

			switch (this.StyleResolved)
            {
			case ToolbarStyle.Office2007:
				// In high contrast, the theme's menu ForeColor is taken before the button defaults
				// so they do not supply a different one.
				if(Utilities.IsHighContrast)
				{
					if((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = Office2007ColorTable.Colors.MenuItemForeColor;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}
				}

				ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
				break;
			case ToolbarStyle.ScenicRibbon:
				if(Utilities.IsHighContrast)
				{
					if((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}
				}

				ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
				break;
            case ToolbarStyle.Office2010:
				if(Utilities.IsHighContrast)
				{
					if((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}
				}

				ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
				break;
			case ToolbarStyle.Office2013:
                if ( Utilities.IsHighContrast )
                {
                    if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
                    {
                        appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
                        requestedProps ^= AppearancePropFlags.ForeColor;
                    }
				}

                ButtonUIElementBase.ResolveOffice2013ButtonAppearance( ref appearance, ref requestedProps, true, false, false, false, drawAsActive );
                break;
            }

			// We want to remove the ApplyActiveAppearanceToInactiveTool flags
			// from the requested properties before passing it to the 
			// ResolvePopupAppearance method. Otherwise, if set, it will 
			// overwrite any ActiveAppearance set on the popup tool that we had
			// already resolved. Note that we are using a new variable to
			// represent only these removed flags so as not to remove properties
			// that we need resolved off the Menu Tool.
			const long applyActiveAppearanceToInactiveToolProps = 64895400961L;
			// Strips only the flag bits in this mask so the popup-level pass below cannot
			// overwrite values, such as an active appearance, that were already resolved for the
			// item. The stripped bits are kept in a separate variable so nothing else is lost.
			AppearancePropFlags propFlagsToRemove = requestedProps & (AppearancePropFlags)applyActiveAppearanceToInactiveToolProps;
			// Only bits that were both requested and in the mask are removed, so OR-ing
			// propFlagsToRemove back in afterwards restores exactly the caller's original request
			// for those bits.
			requestedProps = requestedProps & ~propFlagsToRemove;

			// Resolve this after the NavigationToolbar appearance, so 
			// that the menu items' appearance is not overwritten.
			this.ResolvePopupAppearance( popupTool, popupRole, ref appearance, ref requestedProps );

			// Add back the flags we removed above
			requestedProps = requestedProps | propFlagsToRemove;

			// Returns early if the popup-level pass resolved everything, so none of the defaults
			// below are needed.
			if ( 0 == requestedProps)
				return;

			// These final defaults are the same as in ResolvePopupAppearance, except that
			// ForeColor here is always MenuText with no per-theme choice.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				if ( this.StyleResolved == ToolbarStyle.VisualStudio2005 )
				{
					appearance.BackColor = XPItemColor.MenuDroppedBackColor;
                }
				else if ( null != this.MSColors )
					appearance.BackColor = this.MSColors.MenuDroppedBackColor;
				else	
					appearance.BackColor = System.Drawing.SystemColors.Control;
				
				// Don't need to ask the style for a color.
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = System.Drawing.SystemColors.MenuText;
				
				// Don't need to ask the style for a color.
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}
	        
			// Border color
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				if(this.StyleResolved == ToolbarStyle.VisualStudio2005)
					appearance.BorderColor = XPItemColor.MenuDroppedBorder;
				else if(null != this.MSColors)
					appearance.BorderColor = this.MSColors.PopupMenuBorder;
				else
					appearance.BorderColor = this.DefaultForeColor; 
				
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}

			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}
		}
	}

	#endregion //UltraToolbarsManager
}
