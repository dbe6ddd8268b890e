/*
 * Fills in built-in default values for a toolbar tool's appearance during one stage of a staged
 * appearance resolution. It works on an AppearanceData and a flags mask of still-requested
 * properties, both passed by reference. Each step checks that a property's flag is still
 * requested, and usually that no earlier source has set it. It then assigns a default and clears
 * that flag, so later stages leave the value alone. Ribbon-style buttons that carry button-state
 * context are handed to per-style resolvers in ButtonUIElementBase, and the method then returns
 * early. All other cases fall through to a switch on the phase, which draws colors from the
 * manager's color table, system colors and fixed per-style color tables.
 */
using System;
using System.Linq;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Drawing.Design;
using Infragistics.Shared;

#pragma warning disable 1591
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, System.IComparable, Infragistics.Win.UltraWinToolbars.IKeyTipProvider,
        IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner, IToolBaseDesignerInfo
	{
		#region ResolveAppearancePhaseDefaults

		/// <summary>
		/// Resolves the specified phase info after resolving the defaults.
		/// </summary>
		/// <param name="phaseInfo"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		internal virtual void ResolveAppearancePhaseDefaults( ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Menu mode covers tools resolved with menu settings and tools owned by the
			// application menu area; it steers many branches below, including most ForeColor,
			// BackColor and alignment choices in the Final phase.
			bool menuMode = null != phaseInfo.MenuSettings || this.OwnerIsApplicationMenuAreaBase;

			// The manager is dereferenced below without a null check (manager.MSColors,
			// manager.StyleResolved), so phaseInfo must always carry one.
			UltraToolbarsManager manager = phaseInfo.Manager;
			// Read once here and passed to every per-style ButtonUIElementBase resolver, as well
			// as used for the disabled fore color in the ToolOwner phase.
			bool enabled = this.EnabledResolved;

			// These four button styles get ribbon-style rendering; any other style, such as
			// VistaStyle, skips the ribbon block and goes straight to the phase switch.
			bool isRibbonGroupSettings = ToolBase.AreaStyles.Office2007Ribbon == this.ButtonStyle
				|| ToolBase.AreaStyles.ScenicRibbon == this.ButtonStyle
				|| ToolBase.AreaStyles.Office2010 == this.ButtonStyle
				|| ToolBase.AreaStyles.Office2013 == this.ButtonStyle;

			// Decides whether this phase uses the ribbon-style resolvers; the Initial, Tool and
			// Final phases never do.
			bool isRibbonStyleAppearance = false;
			switch ( phaseInfo.Phase )
			{
				case AppearanceResolutionPhase.ToolOwner: isRibbonStyleAppearance = true; break;
				// List tools get no ribbon pressed look, unless they sit on the 2010 application
				// menu navigation menu.
				case AppearanceResolutionPhase.Pressed: isRibbonStyleAppearance = ! ( this is ListTool ) || this.OwnerIsApplicationMenu2010NavigationMenu; break;
				case AppearanceResolutionPhase.HotTrack:
					PopupToolBase popupTool = this.PopupTool;
					// Hot tracking only counts as ribbon-style when the tool is drawn active or
					// its popup is open; tools without a popup have a null PopupTool, which is
					// checked first.
					bool renderAsPressed = this.DrawAsActive || ( null != popupTool && popupTool.IsOpen );
					isRibbonStyleAppearance = renderAsPressed; break;
			}
			
			// Both conditions must hold; otherwise control drops to the manager color-table
			// defaults in the phase switch.
			if ( isRibbonGroupSettings && isRibbonStyleAppearance )
			{
				// The context only carries mouse and state-button information when its type is
				// ResolveAppearanceRibbonButtonInfo; any other or null context leads to the
				// menu-mode branch or the switch instead.
				ToolBase.ResolveAppearanceRibbonButtonInfo ribbonButtonInfo = phaseInfo.Context as ToolBase.ResolveAppearanceRibbonButtonInfo;

				if ( null != ribbonButtonInfo )
				{
					// By default the brighter glass gradient is used. Only ScenicRibbon switches
					// to the plain gradient, and only when the mouse is down over the button or a
					// state button is checked.
					bool renderAsPressed = true;
					if ( ToolBase.AreaStyles.ScenicRibbon == this.ButtonStyle )
					{
						if ( ribbonButtonInfo.IsMouseDown && ribbonButtonInfo.IsMouseOver ) { renderAsPressed = false; }
						else if ( ribbonButtonInfo.IsStateButton && ribbonButtonInfo.IsStateButtonDown ) { renderAsPressed = false; }
					}

					// Example: a large ScenicRibbon tool with IsMouseDown and IsMouseOver both
					// true gets renderAsPressed false and so GlassTop37. A small one in the same
					// state gets GlassTop50.
					GradientStyle backGradientStyle;
					if ( renderAsPressed )
						backGradientStyle = this.IsLargeRibbonTool ? GradientStyle.GlassTop37Bright : GradientStyle.GlassTop50Bright;
					else 
						backGradientStyle = this.IsLargeRibbonTool ? GradientStyle.GlassTop37 : GradientStyle.GlassTop50;

					// Also handle the Office 2010 style for large tools.
					// 
					if ( ToolBase.AreaStyles.Office2010 == this.ButtonStyle )
					{
						// Office2010 replaces the chosen gradient whatever renderAsPressed was: a
						// large tool gets GlassBottom20 and a small tool GlassBottom37.
						if ( this.IsLargeRibbonTool )
							backGradientStyle = GradientStyle.GlassBottom20;
						else
							backGradientStyle = GradientStyle.GlassBottom37;
					}

					// Only an idle button (no mouse, not a state button) receives the high
					// contrast and footer defaults below; the style resolver that follows still
					// runs for every state.
					if ( !ribbonButtonInfo.IsMouseDown && !ribbonButtonInfo.IsStateButton
						&& !ribbonButtonInfo.IsStateButtonDown && !ribbonButtonInfo.IsMouseOver )
					{
						// Unlike most steps, this one assigns ForeColor without asking whether it
						// was already set, so in high contrast the system control text color
						// replaces any earlier ForeColor.
						if ( Utilities.IsHighContrast )
						{
							if ( ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) ) )
							{
								appearance.ForeColor = SystemColors.ControlText;
								requestedProps &= ~AppearancePropFlags.ForeColor;
							}
						}

						// Tools on the application menu footer toolbar get their own background:
						// transparent for the newer styles and a footer gradient for the Office
						// 2007 look.
						if ( this.OwnerIsToolbarInternal && this.OwningToolbarInternal is ApplicationMenuFooterToolbar )
						{
							// For these three styles the background is made fully transparent, and
							// the gradient is switched off so that no second color shows.
							if ( ToolBase.AreaStyles.ScenicRibbon == this.ButtonStyle
								|| ToolBase.AreaStyles.Office2013 == this.ButtonStyle
								|| ToolBase.AreaStyles.Office2010 == this.ButtonStyle )
							{
								if ( ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) ) )
								{
									appearance.BackColor = Color.Transparent;
									requestedProps &= ~AppearancePropFlags.BackColor;
								}

								if ( ( 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) ) )
								{
									appearance.BackColor2 = Color.Transparent;
									requestedProps &= ~AppearancePropFlags.BackColor2;
								}

								if ( ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) ) )
								{
									appearance.BackGradientStyle = GradientStyle.None;
									requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								}
							}
							else
							{
								// Because isRibbonGroupSettings admits only four styles, this else
								// branch is reached only by Office2007Ribbon.
								if ( ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) ) )
								{
									appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuFooterToolGradientDark;
									requestedProps &= ~AppearancePropFlags.BackColor;
								}

								if ( ( 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) ) )
								{
									appearance.BackColor2 = Office2007ColorTable.Colors.ApplicationMenuFooterToolGradientLight;
									requestedProps &= ~AppearancePropFlags.BackColor2;
								}

								if ( ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) ) )
								{
									appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
									requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								}
							}
						}
					}

					// Dispatches on the button style. The Office2013 resolver receives
					// phaseInfo.DrawAsActive in the slot where the others receive IsMouseOver.
					if ( ToolBase.AreaStyles.ScenicRibbon == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveScenicRibbonButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							ribbonButtonInfo.IsMouseDown,
							ribbonButtonInfo.IsStateButton,
							ribbonButtonInfo.IsStateButtonDown,
							ribbonButtonInfo.IsMouseOver,
							backGradientStyle );
					}
					else if ( ToolBase.AreaStyles.Office2010 == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveOffice2010ButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							ribbonButtonInfo.IsMouseDown,
							ribbonButtonInfo.IsStateButton,
							ribbonButtonInfo.IsStateButtonDown,
							ribbonButtonInfo.IsMouseOver,
							backGradientStyle );
					}
					else if ( ToolBase.AreaStyles.Office2013 == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveOffice2013ButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							ribbonButtonInfo.IsMouseDown,
							ribbonButtonInfo.IsStateButton,
							ribbonButtonInfo.IsStateButtonDown,
							phaseInfo.DrawAsActive,
							backGradientStyle );
					}
					else 
					{
						ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							ribbonButtonInfo.IsMouseDown,
							ribbonButtonInfo.IsStateButton,
							ribbonButtonInfo.IsStateButtonDown,
							ribbonButtonInfo.IsMouseOver,
							backGradientStyle );
					}

					// Returning here skips the whole phase switch, so manager color-table defaults
					// never apply to a ribbon button that has state context; any flags the
					// resolver left requested stay for the caller.
					return;
				}
				else if ( menuMode )
				{
					// Back stage tools are resolved first, so their colors win over the menu fore
					// color defaults below, which are guarded by HasPropertyBeenSet.
					if ( this.OwnerIsApplicationMenu2010NavigationMenu )
						this.ResolveBackStageNavigationMenuItemsAppearance( phaseInfo, ref appearance, ref requestedProps );
					else if ( this.IsOnBackStage)
						this.ResolveBackStageItemsAppearance( phaseInfo.Phase, ref appearance, ref requestedProps, enabled );

					// Runs only when ForeColor is still requested and no earlier step, including
					// the back stage resolvers, has set it.
					if ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					{
						// Check only the high contrast setting. It is set based on the User Preferences.
						if ( Utilities.IsHighContrast && AppearanceResolutionPhase.HotTrack == phaseInfo.Phase )
						{
							// The system highlight text color is used only while hot tracking in
							// high contrast; other phases fall to the per-style menu item color.
							appearance.ForeColor = SystemColors.HighlightText;
						}
						else if ( this.ButtonStyle == AreaStyles.ScenicRibbon )
						{
							appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
						}
						else if ( this.ButtonStyle == AreaStyles.Office2010 )
						{
							appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
						}
						else if ( this.ButtonStyle == AreaStyles.Office2013 )
						{
							appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
						}
						else 
						{
							appearance.ForeColor = Office2007ColorTable.Colors.MenuItemForeColor;
						}

						// Clear the forecolor flag so defaults later on don't override it.
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					// Only the three newer styles supply a disabled menu fore color; for
					// Office2007Ribbon the flag stays requested, and a later stage or the caller
					// fills it.
					if ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedProps ) 
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
					{
						if ( this.ButtonStyle == AreaStyles.ScenicRibbon )
						{
							appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.MenuItemForeColorDisabled;
							requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
						}
						else if ( this.ButtonStyle == AreaStyles.Office2010 )
						{
							appearance.ForeColorDisabled = Office2010ColorTable.Colors.MenuItemForeColorDisabled;
							requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
						}
						else if ( this.ButtonStyle == AreaStyles.Office2013 )
						{
							appearance.ForeColorDisabled = Office2013ColorTable.Colors.MenuItemForeColorDisabled;
							requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
						}
					}

					// This overload takes no gradient style. False is passed for mouse-down and
					// both state-button flags, and the hot-track phase goes in the slot that
					// otherwise holds mouse-over. Control then continues into the phase switch
					// rather than returning.
					bool isHotTrackAppearanceResolution = AppearanceResolutionPhase.HotTrack == phaseInfo.Phase;

					if ( ToolBase.AreaStyles.ScenicRibbon == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveScenicRibbonButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							false, false, false, isHotTrackAppearanceResolution );
					}
					else if ( ToolBase.AreaStyles.Office2010 == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveOffice2010ButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							false, false, false, isHotTrackAppearanceResolution );
					}
					else if ( ToolBase.AreaStyles.Office2013 == this.ButtonStyle )
					{
						ButtonUIElementBase.ResolveOffice2013ButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							false, false, false, isHotTrackAppearanceResolution );
					}
					else 
					{
						ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance( ref appearance, ref requestedProps,
							enabled,
							false, false, false, isHotTrackAppearanceResolution );
					}
				}
			}

			// Retrieve the manager colors
			//
			MicrosoftColorTable cTable = manager.MSColors;

			// Each case resolves only the defaults for its phase; flags it does not clear remain
			// for later phases, and the Final case supplies the last fallbacks.
			switch ( phaseInfo.Phase )
			{
				case AppearanceResolutionPhase.Initial:

					// The edit portion of a tool (such as a combo or text editor) defaults to
					// window text drawn left-aligned, unless those values were already set.
					if ( phaseInfo.EditArea )
					{
						if ( ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
						{
							appearance.ForeColor = SystemColors.WindowText;
							requestedProps &= ~AppearancePropFlags.ForeColor;
						}

						// Default the Text horz align to left
						//
						if ( AppearancePropFlags.TextHAlign == ( AppearancePropFlags.TextHAlign & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
						{
							appearance.TextHAlign = HAlign.Left;
							requestedProps &= ~AppearancePropFlags.TextHAlign;
						}
					}
					else if ( menuMode 
						&& !phaseInfo.DrawAsActive
						&& ! manager.AlwaysShowMenusExpandedResolved 
						// If this tool is in a recently used list, then we don't want to default the back colors
						// since applicationmenu resolves the appearance passing RibbonAppearanceStyle which
						// takes care of resolving the appearance correctly. Note this only applies to the back
						// colors however.
						&& null != this.InstanceProps && ! this.RecentlyUsedResolved )
					{
						// Resolve the Back color/BackColor2 from this tool's owning tools/manager's  SharedPropsInternal
						//
						if ( ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) ) )
						{
							// Here BackColor is assigned without checking HasPropertyBeenSet.
							// Office2000 gets ControlLight and VistaStyle gets a light gradient
							// color. Any other style leaves BackColor requested.
							if ( manager.StyleResolved == ToolbarStyle.Office2000 )
							{
								appearance.BackColor = SystemColors.ControlLight;
								requestedProps &= ~AppearancePropFlags.BackColor;
							}
							// Vista Style Menus
							// 
							else if ( ToolBase.AreaStyles.VistaStyle == this.ButtonStyle )
							{
								// Use themed business logic elements for menu area and menu icon area.
								//
								appearance.BackColor = WindowsVistaColorTable.Colors.MenuIconAreaExpandedGradientLight;
								requestedProps &= ~AppearancePropFlags.BackColor;
							}
						}

					}
					break;
				case AppearanceResolutionPhase.HotTrack:
					if ( menuMode )
					{
						// Added special logic for when the vista menus are rendered.
						// 
						if ( ToolBase.AreaStyles.VistaStyle == this.ButtonStyle )
						{
							// Vista menus get all their hot-track defaults from the shared helper;
							// other menu styles only get the highlight back color, and only when a
							// color table exists.
							ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults( ref appearance, ref requestedProps, PopupItemInfo.Active );
						}
						else if ( null != cTable && ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
							&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						{
							appearance.BackColor = cTable.HighlightPopupMenuItem;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}
					}
					else if ( null != phaseInfo.ToolbarSettingsBase
						|| phaseInfo.OwnerSettings is RibbonGroupSettings )
					{
						// Toolbar and ribbon group hot-track colors come entirely from the
						// manager's color table; without a table nothing is resolved here.
						if ( null != cTable )
						{
							if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
							{
								// The order of the type tests matters. A segmented state popup
								// forced to pressed gets the pressed color even while open; an
								// open popup gets the open-menu color; everything else gets the
								// hot not-pressed color.
								if ( this is PopupToolBase )
								{
									PopupToolBase popupTool = this as PopupToolBase;
									bool isOpen = popupTool.IsOpen;

									// For segmented state menu buttons, we want to render pressed
									// color any time pressed is forced, even if the popup is open.
									// 
									if ( phaseInfo.DrawAsPressed && DropDownArrowStyle.SegmentedStateButton == popupTool.DropDownArrowStyleResolved )
									{
										appearance.BackColor = cTable.HighlightPressedGradientDark;
									}
									else if ( isOpen )
									{
										appearance.BackColor = cTable.PopupMenuToolOpenGradientLight;
									}
									// If this is a menu bar menu, draw it using the lighter color (PopupMenuToolOpenGradientDark)
									// below.
									// 
									else if ( phaseInfo.DrawAsActive && this.ButtonStyle == AreaStyles.VistaStyle && this.IsOnMainMenuBar )
									{
										appearance.BackColor = cTable.PopupMenuToolOpenGradientLight;
									}
									else
									{
										appearance.BackColor = cTable.HighlightNotPressedGradientLight;
									}
								}
								else if ( this is StateButtonTool )
								{
									StateButtonTool stateButtonTool = this as StateButtonTool;
									if ( stateButtonTool.Checked )
									{
										appearance.BackColor = cTable.HighlightPressedGradientLight;
									}
									else
									{
										appearance.BackColor = cTable.HighlightNotPressedGradientLight;
									}
								}
								else if ( this is TextEditorToolBase )
								{
									// We don't want to default the backcolor since that will override 
									// the editors background colors.
									// 
									appearance.BackColor = Color.Transparent;
								}
								// Added navigation area to task pane toolbars.
								// 
								else if ( this is TaskPaneNavigationTool 
									&& this.OwnerIsToolbarInternal && null != this.OwningToolbarInternal.OwningTaskPaneToolbar
									&& this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea( this ) )
								{
									// Task pane navigation area buttons use their own hot colors,
									// picked by whether the button is drawn pressed.
									if ( phaseInfo.DrawAsPressed )
										appearance.BackColor = cTable.HighlightPressedTaskPaneNavigationAreaButton;
									else
										appearance.BackColor = cTable.HighlightNotPressedTaskPaneNavigationAreaButton;
								}
								else
								{
									// Tools that match none of the type checks get the plain
									// hot-track light color.
									appearance.BackColor = cTable.HighlightNotPressedGradientLight;
								}

								// Cleared after whichever branch ran, so every branch above must
								// assign BackColor.
								requestedProps &= ~AppearancePropFlags.BackColor;
							}

							// BackColor2 follows the same type checks as BackColor, with light and
							// dark swapped to form the gradient's other end. TextEditorToolBase
							// has no case here and gets the dark highlight, but its gradient style
							// is set to None below, so only BackColor shows.
							if ( 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
							{
								if ( this is PopupToolBase )
								{
									PopupToolBase popupTool = this as PopupToolBase;
									bool isOpen = popupTool.IsOpen;

									// For segmented state menu buttons, we want to render pressed
									// color any time pressed is forced, even if the popup is open.
									// 
									if ( phaseInfo.DrawAsPressed && DropDownArrowStyle.SegmentedStateButton == popupTool.DropDownArrowStyleResolved )
									{
										appearance.BackColor2 = cTable.HighlightPressedGradientLight;
									}
									else if ( isOpen )
									{
										appearance.BackColor2 = cTable.PopupMenuToolOpenGradientDark;
									}
									// If this is a menu bar menu, draw it using the darker color (PopupMenuToolOpenGradientLight)
									// above.
									// 
									else if ( phaseInfo.DrawAsActive && this.ButtonStyle == AreaStyles.VistaStyle && this.IsOnMainMenuBar )
									{
										appearance.BackColor2 = cTable.PopupMenuToolOpenGradientDark;
									}
									else
									{
										appearance.BackColor2 = cTable.HighlightNotPressedGradientDark;
									}
								}
								else if ( this is StateButtonTool )
								{
									StateButtonTool stateButtonTool = this as StateButtonTool;
									if ( stateButtonTool.Checked )
									{
										appearance.BackColor2 = cTable.HighlightPressedGradientDark;
									}
									else
									{
										appearance.BackColor2 = cTable.HighlightNotPressedGradientDark;
									}
								}
								// Added navigation area to task pane toolbars.
								// 
								else if ( this is TaskPaneNavigationTool 
									&& this.OwnerIsToolbarInternal && null != this.OwningToolbarInternal.OwningTaskPaneToolbar
									&& this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea( this ) )
								{
									if ( phaseInfo.DrawAsPressed )
										appearance.BackColor2 = cTable.HighlightPressedTaskPaneNavigationAreaButton;
									else
										appearance.BackColor2 = cTable.HighlightNotPressedTaskPaneNavigationAreaButton;
								}
								else
								{
									appearance.BackColor2 = cTable.HighlightNotPressedGradientDark;
								}

								requestedProps &= ~AppearancePropFlags.BackColor2;
							}

							if ( ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
							{
								if ( this is TextEditorToolBase )
								{
									appearance.BackGradientStyle = GradientStyle.None;
								}
								else if ( this is PopupToolBase )
								{
									PopupToolBase popupTool = this as PopupToolBase;
									// Example: a vertically arranged toolbar's popup gets a
									// Vertical gradient while open and Horizontal while closed; on
									// a horizontal toolbar a popup always gets Vertical.
									if ( this.IsArrangedVertically )
									{
										if ( popupTool.IsOpen )
										{
											appearance.BackGradientStyle = GradientStyle.Vertical;
										}
										else
										{
											appearance.BackGradientStyle = GradientStyle.Horizontal;
										}
									}
									else
									{
										appearance.BackGradientStyle = GradientStyle.Vertical;
									}
								}
								else
								{
									// Other tools use a gradient perpendicular to the arrangement:
									// Horizontal on a vertical toolbar and Vertical otherwise.
									if ( this.IsArrangedVertically )
									{
										appearance.BackGradientStyle = GradientStyle.Horizontal;
									}
									else
									{
										appearance.BackGradientStyle = GradientStyle.Vertical;
									}
								}

								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							}

							// Set the alpha to transparent for open popup menu buttons since popup menus performs transparency
							// blending if the resolved alpha value is not transparent.
							// 
							if ( ( 0 != ( AppearancePropFlags.BackColorAlpha & requestedProps ) ) 
								&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) 
								&& this is PopupToolBase )
							{
								// This cast cannot fail, because the condition above required this
								// to be a PopupToolBase.
								PopupToolBase popupTool = (PopupToolBase)this;
								bool isOpen = popupTool.IsOpen;
								if ( isOpen && phaseInfo.Manager.StyleResolved == ToolbarStyle.Office2003
									// Don't apply transparency in the case of menu bar menus and popup menu bar tools
									// (toolbar tool with tools property treated as a menu). What this description says
									// as a menu bar is a toolbar with all popup menu tools. What Office applications
									// do is when you plop a toolbar with toolbar with all popup menu tools, it shows
									// up as a menu bar tool in the Customize dialog. 
									// Alternate thing that we can do here is check show if the menu is open in the 
									// same rectangle as the owning toolbar and don't apply the transparency in that
									// case. I don't like this approach because that doesn't work correctly if the menu
									// is opened up in the status bar or something like that.
									// 
									&& null != this.OwningToolbar && ! this.OwningToolbar.IsMainMenuBar )
								{
									// Transparent alpha here is limited to open Office 2003 popups
									// on a toolbar that is not the main menu bar; in all other
									// cases the alpha flag stays requested.
									appearance.BackColorAlpha = Alpha.Transparent;
									requestedProps &= ~AppearancePropFlags.BackColorAlpha;
								}
							}
						}
					}
					break;
				case AppearanceResolutionPhase.Pressed:
					// The pressed defaults below apply only outside menu mode; in menu mode the
					// Pressed case adds nothing.
					if ( ! menuMode )
					{
						if ( null != phaseInfo.ToolbarSettingsBase
							|| phaseInfo.OwnerSettings is RibbonGroupSettings )
						{
							if ( null != cTable )
							{
								if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
								{
									// State buttons and forced-pressed popups pick the highlight
									// pressed color when active and the plain pressed color
									// otherwise. A popup not drawn pressed falls to the final
									// else, which makes the same choice.
									if ( this is StateButtonTool )
									{
										StateButtonTool stateButtonTool = this as StateButtonTool;
										
										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor = cTable.HighlightPressedGradientLight;
										}
										else
										{
											appearance.BackColor = cTable.PressedGradientLight;
										}
									}
									else if ( this is PopupToolBase && phaseInfo.DrawAsPressed )
									{
										// If the popup tool is active or has keyboard focus, draw it as hot-tracked, else
										// draw it using the pressed colors.
										// 
										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor = cTable.HighlightPressedGradientLight;
										}
										else
										{
											appearance.BackColor = cTable.PressedGradientLight;
										}
									}
									// Added navigation area to task pane toolbars.
									// 
									else if ( this is TaskPaneNavigationTool 
										&& this.OwnerIsToolbarInternal && null != this.OwningToolbarInternal.OwningTaskPaneToolbar
										&& this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea( this ) )
									{
										appearance.BackColor = cTable.HighlightPressedTaskPaneNavigationAreaButton;
									}
									else
									{
										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor = cTable.HighlightPressedGradientLight;
										}
										else
										{
											appearance.BackColor = cTable.PressedGradientLight;
										}
									}

									// Cleared after any branch, since each branch assigns
									// BackColor.
									requestedProps &= ~AppearancePropFlags.BackColor;
								}

								// Mirrors the BackColor choice with the dark gradient colors, so
								// that a pressed tool draws a light-to-dark pressed gradient.
								if ( 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
								{
									if ( this is StateButtonTool )
									{
										StateButtonTool stateButtonTool = this as StateButtonTool;

										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor2 = cTable.HighlightPressedGradientDark;
										}
										else
										{
											appearance.BackColor2 = cTable.PressedGradientDark;
										}
									}
									else if ( this is PopupToolBase && phaseInfo.DrawAsPressed )
									{
										// If the popup tool is active or has keyboard focus, draw it as hot-tracked, else
										// draw it using the pressed colors.
										// 
										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor2 = cTable.HighlightPressedGradientDark;
										}
										else
										{
											appearance.BackColor2 = cTable.PressedGradientDark;
										}
									}
									// Added navigation area to task pane toolbars.
									// 
									else if ( this is TaskPaneNavigationTool 
										&& this.OwnerIsToolbarInternal && null != this.OwningToolbarInternal.OwningTaskPaneToolbar
										&& this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea( this ) )
									{
										appearance.BackColor2 = cTable.HighlightPressedTaskPaneNavigationAreaButton;
									}
									else
									{
										if ( phaseInfo.DrawAsActive )
										{
											appearance.BackColor2 = cTable.HighlightPressedGradientDark;
										}
										else
										{
											appearance.BackColor2 = cTable.PressedGradientDark;
										}
									}

									requestedProps &= ~AppearancePropFlags.BackColor2;
								}

								// As in hot tracking, the gradient runs perpendicular to the
								// toolbar's arrangement.
								if ( ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
								{
									if ( this.IsArrangedVertically )
									{
										appearance.BackGradientStyle = GradientStyle.Horizontal;
									}
									else
									{
										appearance.BackGradientStyle = GradientStyle.Vertical;
									}
									requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								}

								// Vista-style pressed tools also get the mouse-down border pair,
								// each color only when still requested and not set.
								if ( this.ButtonStyle == AreaStyles.VistaStyle )
								{
									if ( 0 != ( AppearancePropFlags.BorderColor & requestedProps ) 
										&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
									{
										appearance.BorderColor = WindowsVistaColorTable.Colors.ToolBorderMouseDown;
										requestedProps &= ~AppearancePropFlags.BorderColor;
									}

									if ( 0 != ( AppearancePropFlags.BorderColor2 & requestedProps ) 
										&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
									{
										appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
										requestedProps &= ~AppearancePropFlags.BorderColor2;
									}
								}
							}
						}

						// Use the XP item highlight and pressed colors.
						// 
						if ( manager.StyleResolved == ToolbarStyle.OfficeXP && 0 != ( AppearancePropFlags.BackColor & requestedProps ) 
							&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						{
							// This XP fallback runs only when BackColor is still requested. If a
							// color table and toolbar or ribbon settings exist, BackColor was
							// cleared above, so XP colors apply only when that block did not run.
							if ( phaseInfo.DrawAsActive )
							{
								appearance.BackColor = XPItemColor.HighlightMouseOver;
							}
							else
							{
								appearance.BackColor = XPItemColor.HighlightStateToolPressed;
							}

							requestedProps &= ~AppearancePropFlags.BackColor;
						}
					}
					break;
				case AppearanceResolutionPhase.Tool:
					// The Tool phase supplies defaults only for a tool drawn active; inactive
					// tools pass through unchanged.
					if ( phaseInfo.DrawAsActive )
					{
						#region Office 2000 etc.

						// Non-Office2000 styles get a flat XP highlight with no gradient. These
						// assignments skip the HasPropertyBeenSet check, so they replace any
						// earlier values for still-requested flags.
						if ( manager.IsNonOffice2000Style )
						{
							if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
							{
								appearance.BackColor = XPItemColor.HighlightMouseOver;
								requestedProps &= ~AppearancePropFlags.BackColor;
							}

							if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
							{
								appearance.BackGradientStyle = GradientStyle.None;
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							}

							if ( 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
							{
								if ( null != cTable )
								{
									// Border priority: Vista menu item highlight, then mouse-down
									// when also pressed, then the plain highlight border; without
									// a color table the fixed XP highlight border is used.
									if ( menuMode && this.ButtonStyle == AreaStyles.VistaStyle && phaseInfo.DrawAsActive
										&& cTable is WindowsVistaColorTable )
									{
										appearance.BorderColor = WindowsVistaColorTable.Colors.MenuItemBorderHighlight;
									}
									else if ( phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed )
									{
										appearance.BorderColor = cTable.ToolBorderMouseDown;
									}
									else if ( phaseInfo.DrawAsActive )
									{
										appearance.BorderColor = cTable.ToolBorderHighlight;
									}
									else
									{
										appearance.BorderColor = cTable.ToolBorder;
									}
								}
								else
								{
									appearance.BorderColor = XPItemColor.HighlightBorder;
								}

								requestedProps &= ~AppearancePropFlags.BorderColor;
							}

							if ( 0 != ( AppearancePropFlags.BorderColor2 & requestedProps ) )
							{
								// BorderColor2 is assigned only for the Vista color table. The
								// flag is cleared even when nothing was assigned, so other tables
								// never get a BorderColor2 default from any later phase.
								if ( cTable is WindowsVistaColorTable )
								{
									if ( menuMode && this.ButtonStyle == AreaStyles.VistaStyle && phaseInfo.DrawAsActive )
									{
										appearance.BorderColor2 = WindowsVistaColorTable.Colors.MenuItemBorderHighlight2;
									}
									else if ( phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed )
									{
										appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
									}
									else if ( phaseInfo.DrawAsActive  )
									{
										appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderHighlight2;
									}
								}
								requestedProps &= ~AppearancePropFlags.BorderColor2;
							}
						}

						#endregion // Office 2000 etc.
						else if ( menuMode )
						{
							// Office2000 menus paint the active item in system highlight colors
							// with no gradient.
							if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
							{
								appearance.BackColor = SystemColors.Highlight;
								requestedProps &= ~AppearancePropFlags.BackColor;
							}

							if ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) )
							{
								appearance.ForeColor = SystemColors.HighlightText;

								requestedProps &= ~AppearancePropFlags.ForeColor;
							}

							if ( ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) ) )
							{
								appearance.BackGradientStyle = GradientStyle.None;
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							}
						}
					}
					break;
				case AppearanceResolutionPhase.ToolOwner:
					#region ToolOwner

					// Picks the tool's text color by state. Example: a disabled tool on the main
					// menu bar gets MainMenuToolDisabledForecolor, and the same tool elsewhere
					// gets ToolDisabledForecolor.
					if ( null != cTable && 0 != ( AppearancePropFlags.ForeColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					{
						bool isMainMenuBar = this.OwnerIsToolbarInternal && this.OwningToolbarInternal.IsMainMenuBarInternal;
						if ( !enabled )
						{
							appearance.ForeColor = isMainMenuBar ? cTable.MainMenuToolDisabledForecolor : cTable.ToolDisabledForecolor;
						}
						else if ( phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed && ToolbarStyle.Office2003 != manager.StyleResolved )
						{
							appearance.ForeColor = isMainMenuBar ? cTable.MainMenuToolHighlightPressedForecolor : cTable.ToolHighlightPressedForecolor;
						}
						else if ( phaseInfo.DrawAsActive && ToolbarStyle.Office2003 != manager.StyleResolved )
						{
							appearance.ForeColor = isMainMenuBar ? cTable.MainMenuToolHighlightForecolor : cTable.ToolHighlightForecolor;
						}
						else if ( isMainMenuBar )
						{
							appearance.ForeColor = cTable.MainMenuToolForecolor;
						}
						else if ( null != this.UnderlyingTool as QuickCustomizeTool )
						{
							appearance.ForeColor = cTable.QuickCustomizeForecolor;
						}
						else
						{
							// Under Office2003 the active and pressed branches above are skipped,
							// so active tools reach this point. Menus and bumped-tools toolbars
							// then use the main menu fore color.
							if ( ToolbarStyle.Office2003 == manager.StyleResolved
								// Menu Enhancements, Cascading Menu
								// 
								&& ( menuMode || null != this.OwningToolbar && this.OwningToolbar.IsBumpedToolsToolbar ) )
							{
								appearance.ForeColor = cTable.MainMenuToolForecolor;
							}
							else
							{
								appearance.ForeColor = cTable.ToolForecolor;
							}
						}

						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					// On toolbars and ribbon groups, the tool-owner background is cleared
					// (transparent color, no gradient, hatch or images), so the toolbar's own
					// background shows through.
					if ( ! menuMode
						&& ( null != phaseInfo.ToolbarSettingsBase
						|| phaseInfo.OwnerSettings is RibbonGroupSettings ) )
					{
						if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
						{
							appearance.BackColor = Color.Transparent;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( 0 != ( AppearancePropFlags.BackHatchStyle & requestedProps ) )
						{
							appearance.BackHatchStyle = BackHatchStyle.None;
							requestedProps &= ~AppearancePropFlags.BackHatchStyle;
						}

						if ( 0 != ( AppearancePropFlags.ImageBackground & requestedProps ) )
						{
							appearance.ImageBackground = null;
							requestedProps &= ~AppearancePropFlags.ImageBackground;
						}

						if ( 0 != ( AppearancePropFlags.ImageBackgroundDisabled & requestedProps ) )
						{
							appearance.ImageBackgroundDisabled = null;
							requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled;
						}
					}

					break;

					#endregion // ToolOwner

				// The Final phase supplies fallbacks for whatever earlier phases and appearance
				// sources left unresolved.
				case AppearanceResolutionPhase.Final:
					#region FinalDefaults

					if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						if ( menuMode )
						{
							// Items on a navigation menu stay transparent so that the menu's
							// background shows.
							if( null != this.Owner as NavigationMenu || null != this.UltimateOwner as NavigationMenu )
							{
								appearance.BackColor = Color.Transparent;
							}			
							else if ( ToolbarStyle.OfficeXP == manager.StyleResolved )
							{
								appearance.BackColor = XPItemColor.MenuDroppedBackColor;
							}
							else if ( null != cTable )
							{
								appearance.BackColor = cTable.MenuDroppedBackColor;
							}
							else if ( phaseInfo.DrawAsActive )
							{
								appearance.BackColor = SystemColors.Highlight;
							}
							else
							{
								appearance.BackColor = SystemColors.Control;
							}
						}
						else
						{
							// Outside menus, the tool's DefaultBackColor is the last fallback.
							appearance.BackColor = DefaultBackColor;
						}

						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					{
						if ( menuMode && manager.StyleResolved == ToolbarStyle.Office2000 && phaseInfo.DrawAsActive )
						{
							appearance.ForeColor = SystemColors.HighlightText;
						}
						else
						{
							// For the 2010 navigation menu the fore color follows the menu's
							// display style. Display styles other than Office2010 and Office2013
							// assign nothing, yet the flag is still cleared below.
							if( this.OwnerIsApplicationMenu2010NavigationMenu )
							{
								switch ((Owner as NavigationMenu).ApplicationMenu2010.DisplayStyleResolved)
								{
									case ApplicationMenu2010DisplayStyle.Office2010 :
										appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;
										break;
									case ApplicationMenu2010DisplayStyle.Office2013 :
										appearance.ForeColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;
										break;
								}		
							}
							else
								appearance.ForeColor = DefaultForeColor;
						}

						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled )
						&& this.OwnerIsApplicationMenu2010NavigationMenu )
					{
						// Only the Office2013 display style gets a disabled navigation fore color;
						// for the other styles the flag stays requested.
						ApplicationMenu2010DisplayStyle displayStyle = ( this.Owner as NavigationMenu ).ApplicationMenu2010.DisplayStyleResolved;
						switch ( displayStyle )
						{
							case ApplicationMenu2010DisplayStyle.Office2013:
								{
									appearance.ForeColorDisabled = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColorDisabled;
									requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
									break;
								}
						}
					}

					if ( ( 0 != ( AppearancePropFlags.BorderColor & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						if ( null != cTable )
						{
							appearance.BorderColor = cTable.ToolBorder;
						}
						else
						{
							// Without a color table, the border falls back to the manager's
							// default fore color.
							appearance.BorderColor = manager.DefaultForeColor;
						}

						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( ( 0 != ( AppearancePropFlags.ImageHAlign & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
					{
						// Images default to centered both ways.
						appearance.ImageHAlign = HAlign.Center;
						requestedProps &= ~AppearancePropFlags.ImageHAlign;
					}

					if ( ( 0 != ( AppearancePropFlags.ImageVAlign & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
					{
						appearance.ImageVAlign = VAlign.Middle;
						requestedProps &= ~AppearancePropFlags.ImageVAlign;
					}

					if ( ( 0 != ( AppearancePropFlags.TextHAlign & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
					{
						// Menu items align text left; other tools use their own DefaultTextHAlign.
						if ( menuMode )
						{
							appearance.TextHAlign = HAlign.Left;
						}
						else
						{
							appearance.TextHAlign = this.DefaultTextHAlign;
						}

						requestedProps &= ~AppearancePropFlags.TextHAlign;
					}

					if ( ( 0 != ( AppearancePropFlags.TextVAlign & requestedProps ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
					{
						appearance.TextVAlign = VAlign.Middle;
						requestedProps &= ~AppearancePropFlags.TextVAlign;
					}
					// Don't use themed alpha for the combobox editor since the editor will draw the border and the 
					// button.
					//
					if ( phaseInfo.EditArea && this.UnderlyingTool is ComboBoxTool 
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
						&& 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
					{
						// A transparent themed alpha keeps the tool's own themed drawing out of a
						// combo box edit area, where the editor draws its own border and button.
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}

					if ( menuMode && null != this.FormattedDescriptionOnMenuResolved
						&& 0 != ( AppearancePropFlags.FontBold & requestedProps ) )
					{
						// Tools showing a formatted description on a menu get bold text; this is
						// assigned without a HasPropertyBeenSet check.
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					// Clears a fixed set of flags unconditionally, whether or not any value was
					// assigned, so nothing after this stage supplies defaults for those
					// properties.
					requestedProps &= ~( (AppearancePropFlags)0x3E00008L );
					break;

					#endregion // Final
			}
		}

		#endregion // ResolveAppearancePhaseDefaults
	}

} // namespace Infragistics.Win.UltraWinToolbars
