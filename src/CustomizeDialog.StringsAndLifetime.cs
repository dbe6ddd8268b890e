/*
 * Fills in the customize dialog's captions, menu texts, tooltips and accessibility texts from
 * localized resources, applies app styling on load, and tears down selection state and helper
 * objects on dispose. InitializeDialogStrings reads every visible string through SR.GetString. Its
 * accessibility section copies captions that were assigned earlier in the same method, so the
 * caption assignments must run first. Dispose releases the tool selection, the toolbar property
 * grid and the selected toolbar before disposing the tool customizer. OnLoad configures the styler
 * before calling base.OnLoad, pushes the style settings down to child controls, then shrinks two
 * group boxes to the height of their headers.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;


#region Infragistics Source Cleanup (Region)

using Microsoft.Win32;
using Infragistics.Shared;


#endregion // Infragistics Source Cleanup (Region)


namespace Infragistics.Win.UltraWinToolbars
{
    #region CustomizeDialog 
    /// <summary>
    /// User interface for customizing the toolbars
    /// </summary>
    public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
	{
		#region InitializeDialogStrings

		/// <summary>
		/// Tabs are looked up by string key, such as "Toolbars", "Basic Props" and "All Props", so
		/// each key here must match the key given to the tab when it was created. Lookups that
		/// include spaces must match exactly too.
		/// </summary>
		private void InitializeDialogStrings()
		{
            this.tabMain.Tabs["Toolbars"].Text = SR.GetString("CustomizeDialog_Toolbars");
            this.label1.Text = SR.GetString("CustomizeDialog_ToolbarsList");
            this.cmdNewToolbar.Text = SR.GetString("CustomizeDialog_New");
            this.cmdResetToolbar.Text = SR.GetString("CustomizeDialog_ResetAmp");
            this.cmdRenameToolbar.Text = SR.GetString("CustomizeDialog_RenameAmp");
            this.cmdImport.Text = SR.GetString("CustomizeDialog_Import");
            this.cmdDeleteToolbar.Text = SR.GetString("CustomizeDialog_Delete");

            // The one resource "CustomizeDialog_Delete" labels the toolbar delete button, this
            // context menu entry and the tool delete button, so editing that resource text changes
            // all three at once.
            this.mnuDeleteToolbar.Text = SR.GetString("CustomizeDialog_Delete");
            this.cmdDeleteTool.Text = SR.GetString("CustomizeDialog_Delete");
            this.cmdLoadSave.Text = SR.GetString("CustomizeDialog_LoadSave");
            // The tooltip is registered on toolTip1 for the button rather than set on the button
            // itself, so it appears alongside the caption rather than replacing it.
            this.toolTip1.SetToolTip(this.cmdLoadSave, SR.GetString("CustomizeDialog_LoadSave_ToolTip"));
            this.mnuNewToolbar.Text = SR.GetString("CustomizeDialog_NewToolbar");
            this.mnuRenameToolbar.Text = SR.GetString("CustomizeDialog_Rename");
            this.mnuResetToolbar.Text = SR.GetString("CustomizeDialog_ResetMidAmp");

            // The Commands tab strings follow; only the caption and the two action buttons later
            // get accessibility texts.
            this.tabMain.Tabs["Commands"].Text     = SR.GetString( "CustomizeDialog_Commands" );
            this.mnuSortCommands.Text			= SR.GetString( "CustomizeDialog_SortCommands" );
			this.lblSelectedCommand.Text		= SR.GetString( "CustomizeDialog_SelectedCommand" );
			this.cmdModifySelection.Text		= SR.GetString( "CustomizeDialog_ModifySelection" );
			this.cmdCommandDescription.Text	    = SR.GetString( "CustomizeDialog_Description" );
			
			
			this.cmdRearrangeCommands.Text	    = SR.GetString( "CustomizeDialog_RearrangeCommands" );
            this.label3.Text					= SR.GetString( "CustomizeDialog_CommandsEndAmp" );
			this.label2.Text					= SR.GetString( "CustomizeDialog_CategoriesMidAmp" );
			
			// Tools tab strings, including the nested tabProps tabs that split the tool properties
			// into a basic page and an all-properties page.
			this.tabMain.Tabs["Tools"].Text						= SR.GetString( "CustomizeDialog_Tools" );
            this.tabProps.Tabs["Basic Props"].Text		        = SR.GetString("CustomizeDialog_BasicProps");
			this.opSmallImages.Text					            = SR.GetString( "CustomizeDialog_SmallImage" );
			this.opLargeImages.Text					    = SR.GetString( "CustomizeDialog_LargeImage" );
			this.chEnabled.Text					        = SR.GetString( "CustomizeDialog_Enabled" );
			this.label10.Text						    = SR.GetString( "CustomizeDialog_Caption" );
			this.lblImage.Text						    = SR.GetString( "CustomizeDialog_Image" );
			// lblCaption takes the combined caption/category/key resource, while label10 takes the
			// plain caption resource; go by the resource keys rather than the control names.
			this.lblCaption.Text					    = SR.GetString( "CustomizeDialog_CaptionCategoryKey" );
			this.lblUniqueToolProps.Text			    = SR.GetString( "CustomizeDialog_QuestionProperties" );

			this.label13.Text							= SR.GetString( "CustomizeDialog_Key" );
			this.label11.Text					        = SR.GetString( "CustomizeDialog_Category" );
			this.lblEnabledVisible.Text					= SR.GetString( "CustomizeDialog_EnabledVisible" );
			this.label14.Text							= SR.GetString( "CustomizeDialog_Shortcut" );
			this.chVisible.Text     					= SR.GetString( "CustomizeDialog_Visible" );
			this.tabProps.Tabs["All Props"].Text		= SR.GetString( "CustomizeDialog_AllProps" );
			this.pgTools.Text							= SR.GetString( "CustomizeDialog_PgTools" );
			this.mnuNewTool.Text						= SR.GetString( "CustomizeDialog_NewTool" );
			this.mnuCopyTool.Text						= SR.GetString( "CustomizeDialog_CreateCopyOfTool" );
			this.mnuDeleteTool.Text						= SR.GetString( "CustomizeDialog_DeleteTool" );
			this.mnuSortTools.Text						= SR.GetString( "CustomizeDialog_SortToolsAlphabetically" );
			this.label8.Text							= SR.GetString( "CustomizeDialog_ToolsByCategory" );
			this.cmdNewTool.Text						= SR.GetString( "CustomizeDialog_NewBeginAmp" );

			// Options tab strings; several of these captions are reused below as accessible names.
			this.tabMain.Tabs["Options"].Text							= SR.GetString( "CustomizeDialog_Options" );
			this.lblFloatingToolbarFadeDelay.Text	= SR.GetString( "CustomizeDialog_FloatingToolbarFadeDelay" );
			this.label7.Text									= SR.GetString( "CustomizeDialog_MenuAnimations" );
			this.chLargeIconsOnMenus.Text				= SR.GetString( "CustomizeDialog_LargeIconsOnMenus" );            
            this.grpOther.Text = SR.GetString("CustomizeDialog_Other");
            this.grpPersonalized.Text = SR.GetString("CustomizeDialog_PersonalizedMenusAndToolbars");
            this.cmdResetUsageData.Text								= SR.GetString( "CustomizeDialog_ResetMyUsageData" );
			this.chAlwaysShowFullMenus.Text					= SR.GetString( "CustomizeDialog_AlwaysShowFullMenus" );            
			this.chShowFullMenusAfterShortDelay.Text	= SR.GetString( "CustomizeDialog_ShowFullMenusAfterAShortDelay" );
			this.chFontNamesInFont.Text				= SR.GetString( "CustomizeDialog_ListFontNamesInTheirFont" );
			this.chShowToolTips.Text							        = SR.GetString( "CustomizeDialog_ShowScreenTipsOnToolbars" );
			this.chShowShortcutKeys.Text						= SR.GetString( "CustomizeDialog_ShowShortcutKeysInScreenTips" );
			this.chLargeIconsOnToolbars.Text				    = SR.GetString( "CustomizeDialog_LargeIconsOnToolbars" );
			this.lblMilliseconds.Text								= SR.GetString( "CustomizeDialog_Milliseconds" );
			this.cmdClose.Text										= SR.GetString( "CustomizeDialog_CloseNoAmp" );
			this.cmdKeyboard.Text								= SR.GetString( "CustomizeDialog_KeyboardBeginAmp" );            
            this.mnuImportMenus.Text = SR.GetString("CustomizeDialog_ImportMenusFromForm");
			this.mnuImportToolbars.Text = SR.GetString( "CustomizeDialog_ImportToolbarsFromForm" );
			// The dialog title is set here, and the accessibility section later copies it into the
			// form's AccessibleName, so this line must stay ahead of that section.
			this.Text											= SR.GetString( "CustomizeDialog_CustomizeMain" );

			// Two separate warning texts cover inherited tools and inherited toolbars, whose
			// properties cannot be modified.
			this.lblInheritedToolWarning.Text						    = SR.GetString("CustomizeDialog_CantModifyInheritedToolProperties");
			this.lblInheritedToolbarWarning.Text						= SR.GetString("CustomizeDialog_CantModifyInheritedToolbarProperties");

			// Tooltips for the tool delete and new-tool buttons, set through the same toolTip1
			// component as the load/save tooltip.
			this.toolTip1.SetToolTip(this.cmdDeleteTool,		SR.GetString( "CustomizeDlgTooltipDeleteTool" ));
			this.toolTip1.SetToolTip(this.cmdNewTool, 	    	SR.GetString( "CustomizeDlgTooltipCreateNewTool" ) );

			    
             #region Accessibility

            // toolbar settings
            this.tabMain.Tabs["Toolbars"].AccessibilityObject.Name = this.tabMain.Tabs["Toolbars"].Text;
            
            // AccessibleName is copied from the Text assigned above, so moving this section above
            // the caption assignments would leave screen readers with the designer text instead of
            // the localized caption.
            this.cmdNewToolbar.AccessibleName = this.cmdNewToolbar.Text;
            this.cmdNewToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_New_Toolbar_AccessibleDescription");

            this.cmdResetToolbar.AccessibleName = this.cmdResetToolbar.Text;
            this.cmdResetToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Reset_Toolbar_AccessibleDescription");

            this.cmdRenameToolbar.AccessibleName = this.cmdRenameToolbar.Text;
            this.cmdRenameToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Rename_Toolbar_AccessibleDescription");

            this.cmdDeleteToolbar.AccessibleName = this.cmdDeleteToolbar.Text;
            this.cmdDeleteToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Delete_Toolbar_AccessibleDescription");

            // cmdDeleteTool already received its caption in the toolbar block, so its accessible
            // name ends up as the shared "Delete" text, and its description is what tells it apart
            // from the toolbar delete button.
            this.cmdDeleteTool.AccessibleName = this.cmdDeleteTool.Text;
            this.cmdDeleteTool.AccessibleDescription = SR.GetString("CustomizeDialog_Delete_Tool_AccessibleDescription");

            // command tab settings
            this.tabMain.Tabs["Commands"].AccessibilityObject.Name = this.tabMain.Tabs["Commands"].Text;

            this.cmdModifySelection.AccessibleName = this.cmdModifySelection.Text;
            this.cmdModifySelection.AccessibleDescription = SR.GetString("CustomizeDialog_ModifySelection_AccessibleDescription");

            this.cmdRearrangeCommands.AccessibleName = this.cmdRearrangeCommands.Text;
            this.cmdRearrangeCommands.AccessibleDescription = SR.GetString("CustomizeDialog_RearrangeCommands_AccessibleDescription");

            // options tab settings
            this.tabMain.Tabs["Options"].AccessibilityObject.Name = this.tabMain.Tabs["Options"].Text;

            // The spinner has no caption of its own, so its accessible name is taken from
            // lblFloatingToolbarFadeDelay's text instead.
            this.spinFloatingToolbarFadeDelay.AccessibleName = this.lblFloatingToolbarFadeDelay.Text;
            this.spinFloatingToolbarFadeDelay.AccessibleDescription = SR.GetString("CustomizeDialog_FloatingToolbarFadeDelay_AccessibleDescription");

            this.chLargeIconsOnMenus.AccessibleName = this.chLargeIconsOnMenus.Text;
            this.chLargeIconsOnMenus.AccessibleDescription = SR.GetString("CustomizeDialog_LargeIconsOnMenus_AccessibleDescription");

            this.cmdResetUsageData.AccessibleName = this.cmdResetUsageData.Text;
            this.cmdResetUsageData.AccessibleDescription = SR.GetString("CustomizeDialog_ResetMyUsageData_AccessibleDescription");

            this.chAlwaysShowFullMenus.AccessibleName = this.chAlwaysShowFullMenus.Text;
            this.chAlwaysShowFullMenus.AccessibleDescription = SR.GetString("CustomizeDialog_AlwaysShowFullMenus_AccessibleDescription");

            this.chShowFullMenusAfterShortDelay.AccessibleName = this.chShowFullMenusAfterShortDelay.Text;
            this.chShowFullMenusAfterShortDelay.AccessibleDescription = SR.GetString("CustomizeDialog_ShowFullMenusAfterAShortDelay_AccessibleDescription");

            this.chFontNamesInFont.AccessibleName = this.chFontNamesInFont.Text;
            this.chFontNamesInFont.AccessibleDescription = SR.GetString("CustomizeDialog_ListFontNamesInTheirFont_AccessibleDescription");

            this.chShowToolTips.AccessibleName = this.chShowToolTips.Text;
            this.chShowToolTips.AccessibleDescription = SR.GetString("CustomizeDialog_ShowScreenTipsOnToolbars_AccessibleDescription");

            this.chShowShortcutKeys.AccessibleName = this.chShowShortcutKeys.Text;
            this.chShowShortcutKeys.AccessibleDescription = SR.GetString("CustomizeDialog_ShowShortcutKeysInScreenTips_AccessibleDescription");

            this.chLargeIconsOnToolbars.AccessibleName = this.chLargeIconsOnToolbars.Text;
            this.chLargeIconsOnToolbars.AccessibleDescription = SR.GetString("CustomizeDialog_LargeIconsOnToolbars_AccessibleDescription");

            // Like the fade-delay spinner, the menu animations combo box borrows its accessible
            // name from a label: here label7.
            this.coMenuAnimations.AccessibleName = this.label7.Text;
            this.coMenuAnimations.AccessibleDescription = SR.GetString("CustomizeDialog_MenuAnimations_AccessibleDescription");

            // cmdClose is the only button here that gets an accessible name but no accessible
            // description.
            this.cmdClose.AccessibleName = this.cmdClose.Text;

            this.cmdKeyboard.AccessibleName = this.cmdKeyboard.Text;
            this.cmdKeyboard.AccessibleDescription = SR.GetString("CustomizeDialog_KeyboardBeginAmp_AccessibleDescription");

            // customize dialog
			this.AccessibleName = this.Text;
			// This description is for the whole dialog, while AccessibleName mirrors the localized
			// title set earlier.
			this.AccessibleDescription = SR.GetString("CustomizeDialog_CustomizeMain_AccessibleDescription");

			#endregion Accessibility
		}
		#endregion // InitializeDialogStrings

        #region Dispose

        /// <summary>
        /// オブジェクトが使用しているすべてのリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方を解放する場合は true、アンマネージ リソースだけを解放する場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
            // Managed cleanup runs only when disposing is true. On the finalizer path, control
            // goes straight to base.Dispose.
            if (disposing)
            {
                // The tool selection is released first, before the property grid and the selected
                // toolbar are cleared below.
                this.OnToolDeselected();

                // The grid's selected object is only reassigned when one is set, so an empty grid
                // is left untouched.
                if (null != this.pgToolbars.SelectedObject)
                    this.pgToolbars.SelectedObject = null;

                if (null != this.selectedToolbar)
                {
                    // Notification is ended while the toolbar reference is still held, and only
                    // then is the field cleared. Clearing the field first would lose the only
                    // handle to end it.
                    this.selectedToolbar.EndSubObjectPropertyChangeNotification();
                    this.selectedToolbar = null;
                }

                if (null != this.toolCustomizer)
                    this.toolCustomizer.Dispose();
                // The field is nulled even when it was already null, so a second Dispose call
                // finds nothing to dispose again.
                this.toolCustomizer = null;

                // The Resize handler on lstTools is detached only when designMode is set.
                if (designMode)
                    this.lstTools.Resize -= new EventHandler(this.OnToolListResized);
            }
            // The base call always runs, whether or not disposing is true.
            base.Dispose(disposing);
		}

		#endregion //Dispose
        
        #region OnLoad
        /// <summary>
        /// Called when the dialog is loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad (EventArgs e)
        {
            // The styler gets Yes when useAppStyling is true and DesignTimeOnly otherwise. The set
            // name and library name are assigned here, before base.OnLoad raises the Load event.
            this.inboxControlStyler1.ApplyAppStyling = this.useAppStyling ? Win.AppStyling.Runtime.ApplyAppStyling.Yes : Win.AppStyling.Runtime.ApplyAppStyling.DesignTimeOnly;
            this.inboxControlStyler1.DefaultStyleSetName = this.styleSetName;
            this.inboxControlStyler1.DefaultStyleLibraryName = this.styleLibraryName;

            // Load event handlers run here, after the styler is configured but before the settings
            // are synchronized onto child controls.
            base.OnLoad (e);

            // apply the settings
            Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, 
                this.useAppStyling, 
                this.StyleSetName,
                true,
                // Pass the library name as well so any elements not found locally can be found
                // based on the default library.
                //
                this.styleLibraryName);

            // Adjust the height of the header area of the group boxes so that
            // any header text does not get cut off. This is because the 
            // font on the group box caption area may be so large that it 
            // may be cutting off the text.
            //
            Win.Misc.GroupBoxHeaderUIElement groupBoxHeaderElem
                = this.grpOther.UIElement.GetDescendant(typeof(Win.Misc.GroupBoxHeaderUIElement))
                as Win.Misc.GroupBoxHeaderUIElement;

            // The header element is searched among the group box's UI element descendants. If none
            // is found, the designed height is kept. For example, a header rect 24 pixels high
            // makes grpOther exactly 24 pixels tall.
            if (null != groupBoxHeaderElem)
                this.grpOther.Height = groupBoxHeaderElem.Rect.Height;

            // The same variable is reused for the second group box, with the same search and the
            // same fallback.
            groupBoxHeaderElem
                = this.grpPersonalized.UIElement.GetDescendant(typeof(Win.Misc.GroupBoxHeaderUIElement))
                as Win.Misc.GroupBoxHeaderUIElement;

            // As with grpOther, grpPersonalized takes the header element's rect height, or keeps
            // its designed height when no header element exists.
            if (null != groupBoxHeaderElem)
                this.grpPersonalized.Height = groupBoxHeaderElem.Rect.Height;
        }
        #endregion //OnLoad
    }
    #endregion //CustomizeDialog 
}
