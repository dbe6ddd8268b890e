using System;
using System.Windows.Forms;



using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using System.Windows.Forms.Layout;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolBase class

	/// <summary>
	/// Base class for all classes participating in our command tree
	/// provides implementation of the interface from which we can derive things like usage and availability.
	/// </summary>
	public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, System.IComparable, IKeyTipProvider, IProcessMnemonic, INotificationBadgeProvider, INotificationBadgeSettingsOwner, IToolBaseDesignerInfo
	{
		#region Private Constants

		// Props held back while the edit area appearance is resolved
		private const AppearancePropFlags EditAreaDeferredProps = (AppearancePropFlags)8589934593L;

		// Props held back from the owner level tool appearances of a ribbon group tool
		private const AppearancePropFlags RibbonGroupDeferredProps = (AppearancePropFlags)33554432L;

		// Props held back while the owner appearance is resolved
		private const AppearancePropFlags OwnerAppearanceDeferredProps = (AppearancePropFlags)64895400961L;

		// Props held back from the grandparent settings of a tool on the backstage
		private const AppearancePropFlags BackStageDeferredProps = (AppearancePropFlags)64960412681L;

		// Role state used when the tool is drawn as active
		private const AppStyling.RoleState ActiveToolRoleState = (AppStyling.RoleState)16L;

		// Role state used when a hot tracked tool is drawn as pressed
		private const AppStyling.RoleState HotTrackPressedRoleState = (AppStyling.RoleState)70368744177664L;

		#endregion // Private Constants
		
		#region ResolveAppearancePhase

		/// <summary>
		/// Called to resolve appearance through all the phases in proper 
		/// order and phase specific settings.
		/// </summary>
		protected virtual void ResolveAppearancePhase( ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// A tool counts as a menu tool when it has menu settings or is in an application menu
			// area or the 2010 navigation menu. Ribbon group dropdown handling excludes menu
			// tools.
			bool isMenuTool = phaseInfo.MenuSettings != null
				|| this.OwnerIsApplicationMenuArea
				|| this.OwnerIsApplicationMenu2010NavigationMenu;

			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;
			UIRole role = phaseInfo.UIRole;
			UltraToolbarsManager manager = phaseInfo.Manager;

			SettingsBase ownerSettings = phaseInfo.OwnerSettings;
			SettingsBase managerSettings = phaseInfo.ManagerSettings;
			SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
			SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;

			bool isRibbonGroupDropDown = false == isMenuTool && this.OwnerIsRibbonGroup;

			Infragistics.Win.AppearancePropFlags orderInfoRequestedProps;

			switch ( phaseInfo.Phase )
			{

				#region Initial
				case AppearanceResolutionPhase.Initial:
				{

					// initialize the customized image
					if ( ( 0 != ( requestedProps & AppearancePropFlags.Image ) )
						&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.Image )
						&& this.ShouldSerializeCustomizedImage( true ) )
					{
						appearance.Image = this.CustomizedImage;
						// Clearing the flag marks the image as resolved. The ribbon customized
						// image check below is then skipped, and no later phase replaces the
						// customized image.
						requestedProps &= ~AppearancePropFlags.Image;
					}

					// This step only runs while the image is still requested and unset, so a
					// customized image set above takes priority over the ribbon customized images.
					ToolBase toolBeingDisplayedMaybe = this.ToolBeingDisplayed;
					if ( ( 0 != ( requestedProps & AppearancePropFlags.Image ) )
						&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					{
						// initialize the customized image
						if ( phaseInfo.UseLargeImages )
						{
							if ( toolBeingDisplayedMaybe.ShouldSerializeRibbonCustomizedLargeImage( ) )
							{
								appearance.Image = toolBeingDisplayedMaybe.RibbonCustomizedLargeImage;
								requestedProps &= ~ AppearancePropFlags.Image;
							}
							else if ( toolBeingDisplayedMaybe.ShouldSerializeRibbonCustomizedStockLargeImage( ) )
							{
								appearance.Image = toolBeingDisplayedMaybe.RibbonCustomizedStockLargeImage;
								requestedProps &= ~ AppearancePropFlags.Image;
							}
						}
						else
						{
							if ( toolBeingDisplayedMaybe.ShouldSerializeRibbonCustomizedSmallImage( ) )
							{
								appearance.Image = toolBeingDisplayedMaybe.RibbonCustomizedSmallImage;
								requestedProps &= ~ AppearancePropFlags.Image;
							}
							else if ( toolBeingDisplayedMaybe.ShouldSerializeRibbonCustomizedStockSmallImage( ) )
							{
								appearance.Image = toolBeingDisplayedMaybe.RibbonCustomizedStockSmallImage;
								requestedProps &= ~AppearancePropFlags.Image;
							}
						}
					}

					// Stays empty unless this is the edit area, so the OR below restores nothing
					// for other tools.
					orderInfoRequestedProps = 0;

					if ( phaseInfo.EditArea )
					{
						if ( resolutionOrder.UseStyleBefore )
							phaseInfo.UIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

						this.InitializeEditAreaAppearance( ref phaseInfo, ref appearance, ref requestedProps );

						if ( resolutionOrder.UseStyleAfter )
							phaseInfo.UIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

						// if any of these props were requested we need to hold on to them.
						orderInfoRequestedProps = requestedProps & EditAreaDeferredProps;
						requestedProps &= ~orderInfoRequestedProps;

						// Default the image of the edit area to the left
						if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 &&
							!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
						{
							// The edit area image goes on the left unless a source above has
							// already set ImageHAlign.
							appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
							requestedProps &= ~AppearancePropFlags.ImageHAlign;
						}

						if ( resolutionOrder.UseControlInfo )
						{
							// we don't want to use tool acentration appearance in this part
							this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenuTool, isRibbonGroupDropDown, false );						
						}
					}

					// We need to similarly resolve a blank appearance for the DefaultTextHAlignment
					// so we do it as part of the initial phase
					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					// Restore the props held back for the edit area so that later phases can still
					// resolve them.
					requestedProps |= orderInfoRequestedProps;

				}
					break;

				#endregion Initial

				#region HotTrack
				case AppearanceResolutionPhase.HotTrack:

					// When pressed inside hot tracking, the hot-track-pressed appearances go
					// first, ahead of the plain hot track appearances below. Props they set are
					// not requested again.
					if ( phaseInfo.DrawAsPressed )
					{
						if ( resolutionOrder.UseControlInfo )
						{
							// This tool level pass asks for accentuation (last argument true),
							// unlike the plain hot track pass below.
							ResolveToolLevelAppearanceHelper( phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenuTool, isRibbonGroupDropDown, true );
						}						

						if ( resolutionOrder.UseStyleBefore )
							role.ResolveAppearance( ref appearance, ref requestedProps, HotTrackPressedRoleState );

						if ( resolutionOrder.UseControlInfo )
						{
							if ( ownerSettings != null )
							{
								if ( ownerSettings.HasHotTrackPressedAppearance )
								{
									ownerSettings.HotTrackPressedAppearance.MergeData( ref appearance, ref requestedProps );
								}
							}	

							if ( ownerParentSettings != null )
							{
								if ( ownerParentSettings.HasHotTrackPressedAppearance )
								{
									ownerParentSettings.HotTrackPressedAppearance.MergeData( ref appearance, ref requestedProps );
								}
							}

							// Resolve the control level appearances in the specific precedence order.
							//  
							if ( null != ownerGrandparentSettings )
							{
								if ( ownerGrandparentSettings.HasHotTrackPressedAppearance )
								{
									ownerGrandparentSettings.HotTrackPressedAppearance.MergeData( ref appearance, ref requestedProps );
								}
							}

							if ( managerSettings != null )
							{
								if ( managerSettings.HasHotTrackPressedAppearance )
								{
									managerSettings.HotTrackPressedAppearance.MergeData( ref appearance, ref requestedProps );
								}
							}
						}

						if ( resolutionOrder.UseStyleAfter )
							role.ResolveAppearance( ref appearance, ref requestedProps, HotTrackPressedRoleState );
					}

					// Runs for both hot tracked and pressed-while-hot-tracked tools, and only
					// fills props still requested after the pressed branch.
					if ( resolutionOrder.UseControlInfo )
					{
						// we don't want to use tool acentration appearance in this part
						ResolveToolLevelAppearanceHelper( phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenuTool, isRibbonGroupDropDown, false );
					}

					// UseStyleBefore puts the role ahead of the owner chain, and UseStyleAfter
					// puts it after the manager. Both may run; the second only fills props still
					// left.
					if ( resolutionOrder.UseStyleBefore )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );

					if ( resolutionOrder.UseControlInfo )
					{
						if ( ownerSettings != null )
						{
							if ( ownerSettings.HasHotTrackAppearance )
							{
								ownerSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}	

						if ( ownerParentSettings != null )
						{
							if ( ownerParentSettings.HasHotTrackAppearance )
							{
								ownerParentSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						// Resolve the control level appearances in the specific precedence order.
						//  
						if ( null != ownerGrandparentSettings )
						{
							if ( ownerGrandparentSettings.HasHotTrackAppearance )
							{
								ownerGrandparentSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						if ( managerSettings != null )
						{
							if ( managerSettings.HasHotTrackAppearance )
							{
								managerSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}
					}	

					if ( resolutionOrder.UseStyleAfter )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );					

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
				
					break;

				#endregion HotTrack

				#region Pressed
				case AppearanceResolutionPhase.Pressed:

					if ( resolutionOrder.UseControlInfo )
					{
						// we don't want to use tool accentuation appearance in this part
						ResolveToolLevelAppearanceHelper( phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenuTool, isRibbonGroupDropDown, false );
					}						

					if ( resolutionOrder.UseStyleBefore )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Pressed );

					if ( resolutionOrder.UseControlInfo )
					{
						if ( ownerSettings != null )
						{
							if ( ownerSettings.HasPressedAppearance )
							{
								ownerSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}	

						if ( ownerParentSettings != null )
						{
							if ( ownerParentSettings.HasPressedAppearance )
							{
								ownerParentSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						// Resolve the control level appearances in the specific precedence order.
						//  
						if ( null != ownerGrandparentSettings )
						{
							if ( ownerGrandparentSettings.HasPressedAppearance )
							{
								ownerGrandparentSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						if ( managerSettings != null )
						{
							if ( managerSettings.HasPressedAppearance )
							{
								managerSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}
					}

					if ( resolutionOrder.UseStyleAfter )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Pressed );

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
				
					break;

				#endregion Pressed

				#region Tool
				case AppearanceResolutionPhase.Tool:
					// The active role state is applied whenever any style use is enabled, ahead of
					// both the defaults and the tool level settings.
					if ( phaseInfo.DrawAsActive )
						if ( resolutionOrder.UseStyleBefore  || resolutionOrder.UseStyleAfter  )
							role.ResolveAppearance( ref appearance, ref requestedProps, ActiveToolRoleState );				

					// In this phase defaults are resolved before the tool level settings, unlike
					// the other phases where they come last.
					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					if ( resolutionOrder.UseControlInfo )
					{					
						this.ResolveToolLevelAppearanceHelper( phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenuTool, isRibbonGroupDropDown, false );
					}

					// Use the UI role settings after the normal Settings
					if ( resolutionOrder.UseStyleBefore )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );					

					break;

				#endregion Tool

				#region ToolOwner
				case AppearanceResolutionPhase.ToolOwner:
				{
					// If this is a RibbonGroup tool, we need to store it and remove it for now
					// and re-apply it before the manager level appearance
					if ( resolutionOrder.UseControlInfo )
					{
						AppearancePropFlags dropdownProps = AppearancePropFlags.Empty;

						if ( this.OwnerIsRibbonGroup )
						{
							// Hold these props back from the owner, parent and grandparent tool
							// appearances of a ribbon group tool. They return before the manager
							// level, so only the manager's ToolAppearance and the style can supply
							// them.
							dropdownProps = requestedProps & RibbonGroupDeferredProps;
							requestedProps &= ~RibbonGroupDeferredProps;
						}

						if ( ownerSettings != null )
						{
							if ( ownerSettings.HasToolAppearance )
							{
								ownerSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						if ( ownerParentSettings != null )
						{
							if ( ownerParentSettings.HasToolAppearance )
							{
								ownerParentSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						// Resolve the control level appearances in the specific precedence order.
						//  
						if ( null != ownerGrandparentSettings )
						{
							if ( ownerGrandparentSettings.HasToolAppearance )
							{
								ownerGrandparentSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						// Restored here, before the manager merge, so the manager level and the
						// style can still resolve the deferred ribbon group props.
						requestedProps |= dropdownProps;

						if ( managerSettings != null )
						{
							if ( managerSettings.HasToolAppearance )
							{
								managerSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
							}
						}
					}

					// Only the after-style runs here; there is no before-style role lookup for the
					// tool appearance chain in this phase.
					if ( resolutionOrder.UseStyleAfter )
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

					// ApplicationMenu - Update AppearanceData defaults when Manager.ToolAppearance or ApplicationMenuSettings.ToolAppearance
					if ( null != phaseInfo.ToolbarSettingsBase || ( phaseInfo.OwnerSettings is RibbonGroupSettings ) )
						this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					// Hold back these props while resolving the owner appearance
					AppearancePropFlags boolPropsDefault = requestedProps & OwnerAppearanceDeferredProps;
					// Hide these props from the owner role and the owner Appearance, so neither
					// can supply them at this stage. They are added back once the owner appearance
					// is done.
					requestedProps &= ~boolPropsDefault;

					// The owner's own UI role is used here, not the tool's role, since this
					// resolves the owner's Appearance.
					if ( resolutionOrder.UseStyleBefore && phaseInfo.OwnerUIRole != null )
						phaseInfo.OwnerUIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

					if ( resolutionOrder.UseControlInfo && null != ownerSettings && ownerSettings.HasAppearance )
					{
						ownerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
					}

					if ( resolutionOrder.UseStyleAfter && phaseInfo.OwnerUIRole != null )
						phaseInfo.OwnerUIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

					// Reset the requestedProps to the value before the call
					requestedProps |= boolPropsDefault;

					// For menus and the application menu area, defaults are applied after the
					// owner appearance.
					if ( phaseInfo.MenuSettings != null || this.OwnerIsApplicationMenuArea )
						this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					break;
				}
					#endregion ToolOwner


				#region Final
				case AppearanceResolutionPhase.Final:

					// Deal with the inherited appearance props

					if ( resolutionOrder.UseControlInfo )
					{
						// The owner parent's Appearance is merged before the backstage hold-back,
						// so it can still supply the backstage props.
						if ( ownerParentSettings != null )
						{
							if ( ownerParentSettings.HasAppearance )
							{
								ownerParentSettings.Appearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						// Hold back these props from the settings below for a tool on the backstage
						AppearancePropFlags backstageProps = AppearancePropFlags.Empty;

						if ( this.IsOnBackStage )
						{
							// For a backstage tool, these props are kept from the grandparent,
							// manager settings and manager Appearance. They are put back
							// afterwards, so the defaults step can still resolve them.
							backstageProps = requestedProps & BackStageDeferredProps;
							requestedProps &= ~backstageProps;
						}

						// Resolve the control level appearances in the specific precedence order.
						//  
						if ( null != ownerGrandparentSettings )
						{
							if ( ownerGrandparentSettings.HasAppearance )
							{
								ownerGrandparentSettings.Appearance.MergeData( ref appearance, ref requestedProps );
							}
						}

						if ( managerSettings != null )
						{
							if ( managerSettings.HasAppearance )
							{
								managerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
							}						
						}

						// The manager is read without a null check, so this phase needs
						// phaseInfo.Manager set whenever UseControlInfo is true.
						if ( manager.HasAppearance )
						{
							manager.Appearance.MergeData( ref appearance, ref requestedProps );
						}						

						// Include the backstage props
						requestedProps |= backstageProps;
					}


					// Resolve default appearance props - has to be done after all the above code.
					// 
					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					break;
				#endregion Final
			}
		}

		#endregion ResolveAppearancePhase

        /// <summary>
        /// Initializes the edit area appearance.
        /// </summary>
        internal virtual void InitializeEditAreaAppearance(ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            // We can use the resolution order for this too since its got the user settings in it
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;

            // The edit appearances go from owner to parent, grandparent and manager settings. Each
            // level only fills props that are still requested.
            if (resolutionOrder.UseControlInfo)
            {
                SettingsBase ownerSettings = phaseInfo.OwnerSettings;
                SettingsBase managerSettings = phaseInfo.ManagerSettings;
                SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
                SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;

                if (ownerSettings != null)
                {
                    if (ownerSettings.HasEditAppearance)
                    {
                        ownerSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                }

                if (ownerParentSettings != null)
                {
                    if (ownerParentSettings.HasEditAppearance)
                    {
                        ownerParentSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                }
                // Resolve the control level appearances in the specific precedence order.
                //  
                if (null != ownerGrandparentSettings)
                {
                    if (ownerGrandparentSettings.HasEditAppearance)
                    {
                        ownerGrandparentSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                }

                if (managerSettings != null)
                {
                    if (managerSettings.HasEditAppearance)
                    {
                        managerSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                }
            }
        }
	}

	#endregion // ToolBase Class
}
