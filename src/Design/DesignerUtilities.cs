/*
 * Builds and runs the right-click menus that the toolbar designer and the runtime customizer show
 * for a tool, using a separate internal toolbars manager that owns every menu tool. The Create*
 * methods add each menu tool once, under the fixed string keys declared below. The Initialize*
 * methods run each time a menu is about to open and sync its checked, enabled and visible state to
 * the tool being edited. The Process* methods map a clicked key back onto that tool. At design
 * time they write SharedProps or InstanceProps; at runtime they write the Customized* properties.
 * The rest fills list boxes and combos with category and tool wrappers, owner-draws those items
 * like menu items, shows dialogs, runs UITypeEditors through a small context class, and caches
 * placement info per tool definition in a static table.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTabs;

using System.Drawing.Imaging;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;
using Font = System.Drawing.Font;
#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Helper methods used by the toolbar designers and the runtime customizer.
	/// </summary>
	internal class DesignerUtilities
	{
		#region Constructor

		/// <summary>
		/// Every member is static, so the private constructor keeps the class from being
		/// instantiated.
		/// </summary>
		private DesignerUtilities( ) { }

		#endregion // Constructor

		#region Static Variables

        /// <summary>
        /// Placement info cache keyed by IToolDefinition.ToolID. It starts as null and
        /// GetPlacementInfo creates it on first use. It is shared by all callers in the process,
        /// and the code shown never clears it.
        /// </summary>
        private static System.Collections.Hashtable toolPlacementTable = null;

		// PopupMenuTool keys
		internal const string EditToolPopupMenuKey = "context_menu";
		/// <summary>
		/// Submenus are found by these keys in the internal manager's Tools collection, and IndexOf
		/// or Exists checks on them decide whether a submenu is created or shown. Each key
		/// therefore has to be unique within that collection.
		/// </summary>
		internal const string NewToolPopupMenuKey = "new_tool_menu";
		internal const string ControlsListPopupMenuKey = "control_list_menu";
		internal const string MinRibbonSizePopupMenuKey = "min_ribbon_size_menu";
		internal const string PrefRibbonSizePopupMenuKey = "pref_ribbon_size_menu";
		
		// Tools in the popup menus.
		internal const string PrefRibbonSizeListToolKey = "list_pref_ribbon_size";
		/// <summary>
		/// The ribbon size list tools are keyed separately from their popup menus.
		/// InitializeEditToolPopupMenu reads them straight from the manager to set their selection.
		/// </summary>
		internal const string MinRibbonSizeListToolKey = "list_min_ribbon_size";
		internal const string ButtonGroupToolKey = "button_group_tool";

        // Image tools
        private const string ImagesMenuKey = "images_menu";
        /// <summary>
        /// These image tools are only created at design time, by CreateToolImagesPopupMenu.
        /// InitializeEditToolPopupMenu enables the two clear tools according to whether an image
        /// has been set.
        /// </summary>
        private const string SmallImageToolKey = "small_image_tool";
        private const string LargeImageToolKey = "large_image_tool";
        private const string ClearSmallImageToolKey = "clear_small_image_tool";
        private const string ClearLargeImageToolKey = "clear_large_image_tool";
        // Description on menu tool
        private const string DescriptionOnMenuToolKey = "desc_on_menu_tool";

		#endregion // Static Variables

		#region EditToolPopupMenu Infrastructure

		#region CreateEditToolPopupMenu

		/// <summary>
		/// Builds the edit popup for a tool. Each tool created here is first added to
		/// internalToolbarsManager.Tools as a root tool and then added by key to the popup's Tools
		/// as an instance. AddTool looks up the key, so the root has to exist first. Sections
		/// depend on isDesignMode (control list, images, description, new tool, convert) and on
		/// CanCustomizerAffectRibbon (ribbon sizes, button group). Runtime image editing is added
		/// only when not in design mode and the AllowImageEditing option is on. Shared submenus are
		/// created only when their key is missing.
		/// </summary>
		internal static PopupMenuTool CreateEditToolPopupMenu( UltraToolbarsManager internalToolbarsManager, bool isDesignMode, IUltraToolbarsManagerDesignerInfo managerBeingDesigned )
		{
			PopupMenuTool editToolPopupMenu = new PopupMenuTool( EditToolPopupMenuKey );
			// The popup itself is registered as a root tool, so InitializeEditToolPopupMenu can
			// later find it with IndexOf(EditToolPopupMenuKey).
			internalToolbarsManager.Tools.Add( editToolPopupMenu );

			ButtonTool resetTool = null;
			StateButtonTool displayStateTool = null;
			ButtonTool deleteTool = null;
			TextBoxTool nameTool = null;
		
			resetTool = new ButtonTool( "reset" );
			internalToolbarsManager.Tools.Add( resetTool );

			// AddTool by key creates an instance of the root tool added just above. Calling it
			// before Tools.Add would find no tool with that key.
			editToolPopupMenu.Tools.AddTool("reset");
			// Captions are set through the instance's SharedProps, which are shared with the root
			// tool, so the text is the same wherever this key appears.
			editToolPopupMenu.Tools["reset"].SharedProps.Caption = SR.GetString("CustomizeDlgReset");

			deleteTool = new ButtonTool( "delete" );
			internalToolbarsManager.Tools.Add( deleteTool );			

			editToolPopupMenu.Tools.AddTool("delete");
			editToolPopupMenu.Tools["delete"].SharedProps.Caption = SR.GetString("CustomizeDlgDelete");

			nameTool = new TextBoxTool( "name" );
			internalToolbarsManager.Tools.Add( nameTool );

			editToolPopupMenu.Tools.AddTool("name");
			editToolPopupMenu.Tools["name"].SharedProps.Caption = SR.GetString("CustomizeDlgName");
			// IsFirstInGroup is an instance property, so the group break applies only to the name
			// box inside this popup.
			editToolPopupMenu.Tools["name"].InstanceProps.IsFirstInGroup = true;

			#region List controls tool popup menu

			// The control selection submenu is only offered at design time, where control
			// container tools can be bound to a control on the form.
			if ( isDesignMode )
			{
				// The submenu root is shared. It is created only when its key is missing, so later
				// calls for a new popup reuse it and do not add it a second time.
				int listControlsPopupMenuIndex = internalToolbarsManager.Tools.IndexOf( DesignerUtilities.ControlsListPopupMenuKey );
				if ( listControlsPopupMenuIndex < 0 )
					DesignerUtilities.CreateControlListPopupMenu( internalToolbarsManager );
				
				ToolBase controlListTool = editToolPopupMenu.Tools.AddTool( DesignerUtilities.ControlsListPopupMenuKey );
				
				controlListTool.InstanceProps.IsFirstInGroup = true;
			}

			#endregion // List controls tool popup menu

			#region Ribbon tools

			// Ribbon related items appear only when the designed manager reports that the
			// customizer can affect the ribbon.
			if ( managerBeingDesigned.CanCustomizerAffectRibbon )
			{
				// Only the minimum size key is checked because CreateRibbonSizePopupMenus always
				// creates the minimum and preferred menus together, with both list tools.
				int ribbonSizePopupMenusIndex = internalToolbarsManager.Tools.IndexOf( DesignerUtilities.MinRibbonSizePopupMenuKey );
				if ( ribbonSizePopupMenusIndex < 0 )
					DesignerUtilities.CreateRibbonSizePopupMenus( internalToolbarsManager );

				ToolBase prefRibbonSizePopupMenuTool = editToolPopupMenu.Tools.AddTool( DesignerUtilities.PrefRibbonSizePopupMenuKey );
				prefRibbonSizePopupMenuTool.InstanceProps.IsFirstInGroup = true;

				editToolPopupMenu.Tools.AddTool( DesignerUtilities.MinRibbonSizePopupMenuKey );

				// The button group combo is created once. Its list items are rebuilt in
				// InitializeEditToolPopupMenu from the sibling tools of whichever tool is being
				// edited.
				int buttonGroupToolIndex = internalToolbarsManager.Tools.IndexOf( DesignerUtilities.ButtonGroupToolKey );
				if ( buttonGroupToolIndex < 0 )
				{
					ComboBoxTool buttonGroupTool = new ComboBoxTool( DesignerUtilities.ButtonGroupToolKey );
					// The default drop-down style is kept here. InitializeEditToolPopupMenu
					// assigns Value directly, and ProcessEditToolPopupMenuCloseUp reads EditValue,
					// so the edit value can hold a name that is not in the list.
					buttonGroupTool.DropDownStyle = Infragistics.Win.DropDownStyle.Default;

                    buttonGroupTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
					buttonGroupTool.SharedProps.Caption = SR.GetString("CustomizeDlgButtonGroup");

					internalToolbarsManager.Tools.Add( buttonGroupTool );
				}

				editToolPopupMenu.Tools.AddTool( DesignerUtilities.ButtonGroupToolKey );
			}

			#endregion // Ribbon tools

            #region Runtime image editing tools

            // Copy, paste, reset and edit image items exist only at runtime and only when
            // AllowImageEditing is enabled. All four are created together, which lets
            // InitializeEditToolPopupMenu test for "edit_image" alone.
            if (false == isDesignMode && managerBeingDesigned.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowImageEditing))
            {
                resetTool = new ButtonTool("copy_image");
                internalToolbarsManager.Tools.Add(resetTool);
                editToolPopupMenu.Tools.AddTool("copy_image");
                // Copy image starts a new group, so the four image items sit together behind one
                // separator.
                editToolPopupMenu.Tools["copy_image"].InstanceProps.IsFirstInGroup = true;
                resetTool.SharedProps.Caption = SR.GetString("CustomizeDlgCopyButtonImage");

                resetTool = new ButtonTool("paste_image");
                internalToolbarsManager.Tools.Add(resetTool);
                editToolPopupMenu.Tools.AddTool("paste_image");
                resetTool.SharedProps.Caption = SR.GetString("CustomizeDlgPasteButtonImage");

                resetTool = new ButtonTool("reset_image");
                internalToolbarsManager.Tools.Add(resetTool);
                editToolPopupMenu.Tools.AddTool("reset_image");
                resetTool.SharedProps.Caption = SR.GetString("CustomizeDlgResetButtonImage");

                resetTool = new ButtonTool("edit_image");
                internalToolbarsManager.Tools.Add(resetTool);
                editToolPopupMenu.Tools.AddTool("edit_image");
                resetTool.SharedProps.Caption = SR.GetString("CustomizeDlgEditButtonImage");
            }
            #endregion // Runtime image editing tools

            #region Display style tools

            // Creates the option set that the four display style state buttons join through
            // OptionSetKey, so they belong to one group.
            internalToolbarsManager.OptionSets.Add( true, "display_style" );

			// Display style items: default, text only always, text only in menus, image and text.
			// InitializeEditToolPopupMenu checks the one matching the tool's resolved style, and
			// ProcessEditToolPopupMenuClick turns a click back into a ToolDisplayStyle.
			displayStateTool = new StateButtonTool( "default_style" );
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("default_style");
			editToolPopupMenu.Tools["default_style"].SharedProps.Caption = SR.GetString("CustomizeDlgDefStyle");
			editToolPopupMenu.Tools["default_style"].InstanceProps.IsFirstInGroup = true;

			// OptionSetKey and MenuDisplayStyle are set on the root tool after the instance has
			// been added. The instance refers to the same root tool.
			displayStateTool.OptionSetKey			     = "display_style";
			displayStateTool.MenuDisplayStyle		     = StateButtonMenuDisplayStyle.DisplayCheckmark;

			// Text Only (Always)

			displayStateTool = new StateButtonTool( "text_only_always" );
			// Same pattern as the default style item: root added, instance added by key, caption
			// set, then joined to the "display_style" option set.
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("text_only_always");
			editToolPopupMenu.Tools["text_only_always"].SharedProps.Caption = SR.GetString("CustomizeDlgTextOnAlways");

			displayStateTool.OptionSetKey			= "display_style";
			displayStateTool.MenuDisplayStyle		= StateButtonMenuDisplayStyle.DisplayCheckmark;


			// Text Only (In Menus)

			displayStateTool = new StateButtonTool( "text_only_in_menus" );
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("text_only_in_menus");
			editToolPopupMenu.Tools["text_only_in_menus"].SharedProps.Caption = SR.GetString("CustomizeDlgTextOnlyInMenus");

			displayStateTool.OptionSetKey			= "display_style";
			displayStateTool.MenuDisplayStyle		= StateButtonMenuDisplayStyle.DisplayCheckmark;

			// Image and Text

			displayStateTool = new StateButtonTool( "image_and_text" );
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("image_and_text");
			editToolPopupMenu.Tools["image_and_text"].SharedProps.Caption = SR.GetString("CustomizeDlgImageAndText");

			displayStateTool.OptionSetKey			= "display_style";
			displayStateTool.MenuDisplayStyle		= StateButtonMenuDisplayStyle.DisplayCheckmark;

			#endregion // Display style tools

			#region Other state tools

			// Begin a group is not in the option set, so it toggles on its own. Its Checked state
			// mirrors the edited tool's IsFirstInGroupResolved.
			displayStateTool = new StateButtonTool( "begin_a_group" );
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("begin_a_group");
			editToolPopupMenu.Tools["begin_a_group"].SharedProps.Caption = SR.GetString("CustomizeDlgBeginGrp");
			editToolPopupMenu.Tools["begin_a_group"].InstanceProps.IsFirstInGroup = true;

			displayStateTool.MenuDisplayStyle		= StateButtonMenuDisplayStyle.DisplayCheckmark;

			#endregion // Other state tools

			#region  Image tools

			// Image and description items exist only at design time. ProcessToolImagesMenuClick
			// handles the image submenu, and ShowUITypeEditor handles the description item.
			if ( isDesignMode )
			{
				int imageMenu = internalToolbarsManager.Tools.IndexOf( ImagesMenuKey );
				if ( imageMenu < 0 )
				{
					DesignerUtilities.CreateToolImagesPopupMenu( internalToolbarsManager );
				}

				editToolPopupMenu.Tools.AddTool( ImagesMenuKey );

                // The description item is a plain root tool rather than a submenu. It is created
                // only when its key is missing and added as an instance every time.
                int test = internalToolbarsManager.Tools.IndexOf(DescriptionOnMenuToolKey);
                if (test < 0)
                {
                    ButtonTool descOnMenuTool = new ButtonTool(DescriptionOnMenuToolKey);
                    descOnMenuTool.SharedProps.Caption = SR.GetString("CustomizeDlgDescOnMenu");

                    internalToolbarsManager.Tools.Add(descOnMenuTool);
                }
                editToolPopupMenu.Tools.AddTool(DescriptionOnMenuToolKey);
            }

			#endregion  Image tools

			#region Recently Used state tool

			// Recently used starts its own group. InitializeEditToolPopupMenu hides it for tools
			// in ribbon groups or on the QAT.
			displayStateTool = new StateButtonTool( "recently_used" );
			internalToolbarsManager.Tools.Add( displayStateTool );

			editToolPopupMenu.Tools.AddTool("recently_used");
			editToolPopupMenu.Tools["recently_used"].SharedProps.Caption = SR.GetString("CustomizeDlgRecentlyUsed");
			editToolPopupMenu.Tools["recently_used"].InstanceProps.IsFirstInGroup = true;

			displayStateTool.MenuDisplayStyle		= StateButtonMenuDisplayStyle.DisplayCheckmark;

			#endregion // Recently Used state tool

			#region New tool menu

			// Insert new and insert existing items, and the convert tool type item, are design
			// time only. The insert submenu is shared and reused if it already exists.
			if ( isDesignMode )
			{
				int newToolPopupMenuIndex = internalToolbarsManager.Tools.IndexOf( DesignerUtilities.NewToolPopupMenuKey );
				if ( newToolPopupMenuIndex < 0 )
					DesignerUtilities.CreateNewToolPopupMenu( internalToolbarsManager );

				ToolBase newToolSeparatorTool = editToolPopupMenu.Tools.AddTool( DesignerUtilities.NewToolPopupMenuKey );
				newToolSeparatorTool.InstanceProps.IsFirstInGroup = true;

				// resetTool is reused here as a scratch variable for the convert tool type button.
				// It holds no link to the reset item.
				resetTool = new ButtonTool( "convert_tool_type" );
				internalToolbarsManager.Tools.Add( resetTool );

				editToolPopupMenu.Tools.AddTool("convert_tool_type");
				editToolPopupMenu.Tools["convert_tool_type"].SharedProps.Caption = SR.GetString( "CustomizeDlgConvertToolType" );
				editToolPopupMenu.Tools["convert_tool_type"].InstanceProps.IsFirstInGroup = true;
			}

			#endregion // New tool menu

			// The caller gets the popup, but it is already registered in the manager, so the
			// Initialize and Process methods find it by key.
			return editToolPopupMenu;
		}

		#endregion // CreateEditToolPopupMenu

		#region InitializeEditToolPopupMenu

		/// <summary>
		/// Syncs the edit popup to toolBeingEdited just before it is shown. When createIfMenuIsNull
		/// is true the popup is found by key or built. Otherwise it must already exist. Steps in
		/// order: display style enable and check state, ribbon size selections, button group list,
		/// image and description visibility, display style visibility, name, group and recently
		/// used, convert tool, control list, runtime image items. Last, a block that disables
		/// editing items when CanBeModified is false, which must run after the earlier enables so
		/// it overrides them.
		/// </summary>
		internal static void InitializeEditToolPopupMenu( UltraToolbarsManager internalToolbarsManager, IToolBaseDesignerInfo toolBeingEdited,  
			bool createIfMenuIsNull, bool isDesignMode )
		{
			// The current ToolClick enable state is saved so the finally block restores it exactly
			// rather than forcing it on.
			bool isToolClickEventEnabled = internalToolbarsManager.EventManager.IsEnabled( ToolbarEventIds.ToolClick );
			try
			{
				// ToolClick is turned off while Checked, SelectedItemIndex and Value are assigned
				// below, so these programmatic changes do not surface as ToolClick events.
				internalToolbarsManager.EventManager.SetEnabled( ToolbarEventIds.ToolClick, false );

				PopupMenuTool editToolPopupMenu = null;
				// With createIfMenuIsNull the popup is looked up first and built only when
				// missing. The passed manager is the edited tool's ToolbarsManagerInControl.
				if ( createIfMenuIsNull )
				{
					int editPopupMenuIndex = internalToolbarsManager.Tools.IndexOf( DesignerUtilities.EditToolPopupMenuKey );
					if ( editPopupMenuIndex >= 0 )
						editToolPopupMenu = internalToolbarsManager.Tools[editPopupMenuIndex] as PopupMenuTool;
					else
						editToolPopupMenu = DesignerUtilities.CreateEditToolPopupMenu( internalToolbarsManager, isDesignMode, toolBeingEdited.ToolbarsManagerInControl );
				}
				else
					editToolPopupMenu = internalToolbarsManager.Tools[ EditToolPopupMenuKey ] as PopupMenuTool;

				// Display style items are enabled only when the tool allows a display style to be
				// set. The CanBeModified block below may disable them again.
				editToolPopupMenu.Tools["default_style"].SharedProps.Enabled                = toolBeingEdited.CanSetDisplayStyle;
				editToolPopupMenu.Tools["text_only_always"].SharedProps.Enabled             = toolBeingEdited.CanSetDisplayStyle;
				editToolPopupMenu.Tools["text_only_in_menus"].SharedProps.Enabled           = toolBeingEdited.CanSetDisplayStyle;
				editToolPopupMenu.Tools["image_and_text"].SharedProps.Enabled               = toolBeingEdited.CanSetDisplayStyle;
			
				((StateButtonTool)editToolPopupMenu.Tools["default_style"]).Checked         = false;
				((StateButtonTool)editToolPopupMenu.Tools["text_only_always"]).Checked      = false;
				((StateButtonTool)editToolPopupMenu.Tools["text_only_in_menus"]).Checked    = false;
				((StateButtonTool)editToolPopupMenu.Tools["image_and_text"]).Checked        = false;

				// At most one of the four items is checked, the one equal to DisplayStyleResolved.
				// A resolved style outside these four cases leaves all of them unchecked.
				if ( toolBeingEdited.CanSetDisplayStyle )
				{
					switch ( toolBeingEdited.DisplayStyleResolved )
					{
						case ToolDisplayStyle.DefaultForToolType:
							((StateButtonTool)editToolPopupMenu.Tools["default_style"]).Checked = true;
							break;
						case ToolDisplayStyle.ImageAndText:
							((StateButtonTool)editToolPopupMenu.Tools["image_and_text"]).Checked = true;
							break;
						case ToolDisplayStyle.TextOnlyAlways:
							((StateButtonTool)editToolPopupMenu.Tools["text_only_always"]).Checked = true;
							break;
						case ToolDisplayStyle.TextOnlyInMenus:
							((StateButtonTool)editToolPopupMenu.Tools["text_only_in_menus"]).Checked = true;
							break;
					}
				}

                // Both flags are read once. A ribbon group owner shows the ribbon items and hides
                // the display style items. The QAT hides the display style and recently used
                // items.
                bool isButtonInRibbonGroup = toolBeingEdited.OwnerIsRibbonGroup;
                bool isOnQat = toolBeingEdited.IsOnQat;
				// The ribbon submenus exist only if CanCustomizerAffectRibbon was true when the
				// popup was built, hence the Exists checks.
				if ( editToolPopupMenu.Tools.Exists( DesignerUtilities.MinRibbonSizePopupMenuKey ) )
				{
					editToolPopupMenu.Tools[ DesignerUtilities.MinRibbonSizePopupMenuKey ].SharedProps.Visible = isButtonInRibbonGroup;

					ListTool minSizeListTool = internalToolbarsManager.Tools[ MinRibbonSizeListToolKey ] as ListTool;
					// The selection is cleared before the matching item is chosen. Items are keyed
					// by the RibbonToolSize name (see CreateRibbonSizePopupMenus), so
					// MinimumSizeOnRibbon.ToString() is the key. For example, a value whose name
					// is X selects the item keyed "X".
					minSizeListTool.SelectedItemIndex = -1;
					minSizeListTool.SelectedItemIndex = minSizeListTool.ListToolItems[ toolBeingEdited.InstanceProps.MinimumSizeOnRibbon.ToString( ) ].Index;
				}

				if ( editToolPopupMenu.Tools.Exists( DesignerUtilities.PrefRibbonSizePopupMenuKey ) )
				{
					editToolPopupMenu.Tools[ DesignerUtilities.PrefRibbonSizePopupMenuKey ].SharedProps.Visible = isButtonInRibbonGroup;

					// Same as the minimum size list, using PreferredSizeOnRibbon and the preferred
					// size list tool.
					ListTool prefSizeListTool = internalToolbarsManager.Tools[ PrefRibbonSizeListToolKey ] as ListTool;
					prefSizeListTool.SelectedItemIndex = -1;
					prefSizeListTool.SelectedItemIndex = prefSizeListTool.ListToolItems[ toolBeingEdited.InstanceProps.PreferredSizeOnRibbon.ToString( ) ].Index;
				}

				// SetUp the button group combo box popup
				if ( editToolPopupMenu.Tools.Exists( ButtonGroupToolKey ) )
				{
					// Hidden unless the tool is in a ribbon group. The list is cleared each time
					// so it reflects the current parent collection.
					ComboBoxTool buttonGroupTool = editToolPopupMenu.Tools[ButtonGroupToolKey] as ComboBoxTool;
					buttonGroupTool.SharedProps.Visible = isButtonInRibbonGroup;

					buttonGroupTool.ValueList.ValueListItems.Clear( );
					if ( isButtonInRibbonGroup )
					{
						// Only tools in the same parent collection as the edited tool supply
						// button group names, and only those with a ButtonGroup worth serializing.
						IToolsCollectionBaseDesignerInfo toolCollection = toolBeingEdited.ParentCollection;
						List<string> buttonGroupCollection = new List<string>( );

						// First, we need to collect all the button group names.
						for ( int i = 0; i < toolCollection.Count; i++ )
						{
							IToolBaseDesignerInfo tool = toolCollection[i];

							// No need to add if the tool currently doesn't have a button group set.
							if ( tool == null || !tool.HasInstanceProps ||
                                false == tool.InstanceProps.ShouldSerializeButtonGroup( )
								|| buttonGroupCollection.Contains( tool.InstanceProps.ButtonGroup ) )
								continue;

							// The Contains check above is case sensitive, so names that differ
							// only in case are both collected here and then collapsed in the next
							// loop.
							buttonGroupCollection.Add( tool.InstanceProps.ButtonGroup );
						}

						// Now sort the collection.
						buttonGroupCollection.Sort( StringComparer.CurrentCultureIgnoreCase );

						// After the case-insensitive sort, an entry is skipped when it equals the
						// previous one ignoring case. For example, "Edit", "edit" and "Font" sort
						// so the two Edit forms are adjacent. Only the first of them is added,
						// giving two items.
						for ( int i = 0; i < buttonGroupCollection.Count; i++ )
						{
							if ( i == 0 || System.Collections.CaseInsensitiveComparer.Default.Compare( buttonGroupCollection[ i ], buttonGroupCollection[ i - 1 ] ) != 0 )
								buttonGroupTool.ValueList.ValueListItems.Add( buttonGroupCollection[ i ] );
						}

						// Manually sync the EditValue since it isn't automatically done for the designer.
						if ( toolBeingEdited.HasInstanceProps )
							buttonGroupTool.Value = toolBeingEdited.InstanceProps.ButtonGroup;
					}
				}

				// SetUp our image tools - These tools can only exist at design time. Never in generic customizer.
				if ( editToolPopupMenu.Tools.Exists( ImagesMenuKey ) )
				{
					// The images submenu is visible only at design time. Its clear items are
					// enabled below according to whether a small or large image is set.
					editToolPopupMenu.Tools[ImagesMenuKey].SharedProps.Visible = isDesignMode;

					// The first argument pairs with the small clear item when false and the large
					// clear item when true. A clear item is enabled only when that appearance's
					// Image has been set.
					internalToolbarsManager.Tools[ ClearSmallImageToolKey ].SharedProps.Enabled = toolBeingEdited.SharedProps.HasAppearancePropertyBeenSet( false, AppearancePropFlags.Image );
					internalToolbarsManager.Tools[ ClearLargeImageToolKey ].SharedProps.Enabled = toolBeingEdited.SharedProps.HasAppearancePropertyBeenSet( true, AppearancePropFlags.Image );
				}

                // The description on menu tool is only shown at design time for tools on menus.
                if (editToolPopupMenu.Tools.Exists(DescriptionOnMenuToolKey))
                {
                    // Shown only at design time, and only for tools whose owner is a menu or the
                    // application menu area.
                    editToolPopupMenu.Tools[DescriptionOnMenuToolKey].SharedProps.Visible = isDesignMode && (toolBeingEdited.OwnerIsMenuInternal || toolBeingEdited.OwnerIsApplicationMenuArea);
                }


                // True for a tool on an application menu area whose settings resolve ShowIconArea
                // to false. That flag joins the ribbon group and QAT flags to hide the display
                // style items.
                bool isToolOnApplicationMenu2010 = toolBeingEdited.OwnerIsApplicationMenuArea && toolBeingEdited.OwningApplicationMenuArea.SettingsResolved
					.ShowIconAreaResolved == false;

				// The display style items are visible only when the tool is in none of the three
				// places: the area described above, a ribbon group, or the QAT.
				bool visible = isToolOnApplicationMenu2010 == false && isButtonInRibbonGroup == false && isOnQat == false;

				editToolPopupMenu.Tools["default_style"].SharedProps.Visible		= visible;
				editToolPopupMenu.Tools["text_only_always"].SharedProps.Visible		= visible;
				editToolPopupMenu.Tools["text_only_in_menus"].SharedProps.Visible	= visible;
				editToolPopupMenu.Tools["image_and_text"].SharedProps.Visible		= visible;
			
				((TextBoxTool)editToolPopupMenu.Tools["name"]).EditValue			= toolBeingEdited.CaptionResolved;			
				((StateButtonTool)editToolPopupMenu.Tools["begin_a_group"]).Checked			= toolBeingEdited.IsFirstInGroupResolved;
				((StateButtonTool)editToolPopupMenu.Tools["recently_used"]).Checked			= toolBeingEdited.RecentlyUsedResolved;
                // Recently used is hidden for ribbon group and QAT tools, but not for the
                // application menu case above.
                editToolPopupMenu.Tools["recently_used"].SharedProps.Visible = !isButtonInRibbonGroup && !isOnQat;

				if ( editToolPopupMenu.Tools.Exists( "convert_tool_type" ) )
				{
                    // Task pane tools never show convert tool type. Other tools show it only when
                    // they belong to a toolbars manager.
                    if (toolBeingEdited.IsTaskPaneTool())
                    {
                        editToolPopupMenu.Tools["convert_tool_type"].SharedProps.Visible = false;
                    }
                    else
                    {
                        editToolPopupMenu.Tools["convert_tool_type"].SharedProps.Visible = toolBeingEdited.ToolbarsManager != null;
                    }
				}

				if ( editToolPopupMenu.Tools.Exists( ControlsListPopupMenuKey ) )
				{
					// A PopupColorPickerTool is treated as not being a control container here, so
					// its control list submenu stays hidden.
					bool isControlContainer = toolBeingEdited.IsControlContainer;

					if ( isControlContainer && toolBeingEdited is PopupColorPickerTool )
						isControlContainer = false;

					editToolPopupMenu.Tools[ ControlsListPopupMenuKey ].SharedProps.Visible = isControlContainer;

					// The list tool is read from the manager, where CreateControlListPopupMenu
					// registered it. It is cleared and refilled every time the menu opens.
					ListTool listControlsTool = internalToolbarsManager.Tools[ "list_controls_tool" ] as ListTool;
					listControlsTool.ListToolItems.Clear( );
					if ( isControlContainer )
					{
						ITypeDescriptorContext typeDescriptorContext = new ToolbarsManagerTypeDescriptorContext( toolBeingEdited.ToolbarsManager, toolBeingEdited );
						// The manager supplies the candidate controls. A null entry becomes the
						// "NoneLiteral" caption, and any other entry shows the value of its Name
						// property read through TypeDescriptor.
						ICollection controlsCollection = toolBeingEdited.ToolbarsManager.GetControlContainerControls( toolBeingEdited );
						
						foreach ( object control in controlsCollection )
						{
							string text = control == null ? SR.GetString("NoneLiteral") : TypeDescriptor.GetProperties( control )["Name"].GetValue( control ) as string;
							// The item's Tag holds the control itself, so
							// ProcessControlListPopupMenuClick can assign it to the tool directly.
							ListToolItem item = listControlsTool.ListToolItems.Add( null, text, control == toolBeingEdited.Control );
							
							// Use the actual component itself as the tag so it can be compared
							// to the component instance.
							item.Tag = control;
							// The item for the tool's current control is selected. The comparison
							// is by reference, and the SelectedItem check avoids reassigning an
							// index that is already selected.
							if ( control == toolBeingEdited.Control && listControlsTool.SelectedItem != item )
								listControlsTool.SelectedItemIndex = item.Index;						
						}
					}
				}

				// The four runtime image items are always created together, so the check for
				// "edit_image" covers copy, paste and reset too.
				if ( editToolPopupMenu.Tools.Exists( "edit_image" ) )
				{
                    // The image items are usable only when this instance displays an image and the
                    // manager has AllowImageEditing on. Otherwise every image item is disabled.
                    bool isEnabled = toolBeingEdited.InstanceDisplaysImage && toolBeingEdited.ToolbarsManagerInControl.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowImageEditing);

					bool isCopyButtonEnabled = isEnabled;
					bool isPasteButtonEnabled = false;
					if ( isEnabled )
					{
						// Copy needs an image to copy. Paste is enabled only when the clipboard
						// currently offers a Bitmap format.
						isCopyButtonEnabled = toolBeingEdited.HasImage;
						if ( isEnabled )
						{
							// Any exception from clipboard access is swallowed, leaving paste
							// disabled.
							try
							{
                                System.Windows.Forms.IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
                                if (dataObject != null && dataObject.GetDataPresent(System.Windows.Forms.DataFormats.Bitmap))
									isPasteButtonEnabled = true;
							}
							catch ( Exception ) { }
						}
					}

					editToolPopupMenu.Tools[ "copy_image"   ].SharedProps.Enabled = isCopyButtonEnabled;
					editToolPopupMenu.Tools[ "paste_image"  ].SharedProps.Enabled = isPasteButtonEnabled;
					// Reset is enabled only when a customized image exists to remove.
					editToolPopupMenu.Tools[ "reset_image"  ].SharedProps.Enabled = isEnabled && toolBeingEdited.CustomizedImage != null;
					editToolPopupMenu.Tools[ "edit_image"   ].SharedProps.Enabled = isEnabled;
				}

				// A tool that cannot be modified has its editing items disabled. This comes after
				// the earlier enable assignments and overrides them.
				bool canBeModified = toolBeingEdited.CanBeModified;
				if ( !canBeModified )
				{
					editToolPopupMenu.Tools["default_style"].SharedProps.Enabled = false;
					editToolPopupMenu.Tools["text_only_always"].SharedProps.Enabled = false;
					editToolPopupMenu.Tools["text_only_in_menus"].SharedProps.Enabled = false;
					editToolPopupMenu.Tools["image_and_text"].SharedProps.Enabled = false;
					
					if ( editToolPopupMenu.Tools.Exists( "edit_image" ) )
					{
						editToolPopupMenu.Tools[ "reset_image"  ].SharedProps.Enabled = false;
						editToolPopupMenu.Tools[ "edit_image"   ].SharedProps.Enabled = false;
					}
				}

				if ( editToolPopupMenu.Tools.Exists( "convert_tool_type" ) )
					editToolPopupMenu.Tools["convert_tool_type"].SharedProps.Enabled = canBeModified;

				// These five items are always present, so they are set without Exists checks.
				editToolPopupMenu.Tools["reset"].SharedProps.Enabled = canBeModified;
				editToolPopupMenu.Tools["delete"].SharedProps.Enabled = canBeModified;
				editToolPopupMenu.Tools["name"].SharedProps.Enabled = canBeModified;
				editToolPopupMenu.Tools["begin_a_group"].SharedProps.Enabled = canBeModified;				
				editToolPopupMenu.Tools["recently_used"].SharedProps.Enabled = canBeModified;
                
				if ( editToolPopupMenu.Tools.Exists( "list_controls_tool" ) )
					internalToolbarsManager.Tools["list_controls_tool"].SharedProps.Enabled = canBeModified;

				// Enabled is set on the root tools in the manager, so it applies to every instance
				// of these submenus and combos.
				if ( editToolPopupMenu.Tools.Exists( ButtonGroupToolKey ) )
					internalToolbarsManager.Tools[ButtonGroupToolKey].SharedProps.Enabled = canBeModified;
				
				if ( editToolPopupMenu.Tools.Exists( MinRibbonSizePopupMenuKey ) )
					internalToolbarsManager.Tools[MinRibbonSizePopupMenuKey].SharedProps.Enabled = canBeModified;
				
				if ( editToolPopupMenu.Tools.Exists( PrefRibbonSizePopupMenuKey ) )
					internalToolbarsManager.Tools[PrefRibbonSizePopupMenuKey].SharedProps.Enabled = canBeModified;
			}
			finally
			{
				// Restored in finally, so an exception while syncing does not leave ToolClick
				// disabled on the internal manager.
				internalToolbarsManager.EventManager.SetEnabled( ToolbarEventIds.ToolClick, isToolClickEventEnabled );
			}
		}

		#endregion // InitializeEditToolPopupMenu

		#region ProcessEditToolPopupMenuClick

		/// <summary>
		/// Applies one edit popup click to toolBeingEdited. Returns false for keys it does not own,
		/// so the caller can try another handler. Each handled key returns true after
		/// DirtyChildElementsOfParentElement(true) runs at the end. At design time the change goes
		/// to the serialized SharedProps or InstanceProps. At runtime it goes to the Customized*
		/// properties.
		/// </summary>
		internal static bool ProcessEditToolPopupMenuClick( IToolBaseDesignerInfo toolBeingEdited, bool designMode, ToolClickEventArgs e )
		{
			if( e.Tool.Key == "reset" )
				toolBeingEdited.ResetState();
			else if ( e.Tool.Key == "delete" )
			{
				// When a tool gets deleted, clear the tool being customized.
				IUltraToolbarsManagerDesignerInfo toolManager = toolBeingEdited.ToolbarsManager;

				// The manager was read before Delete and is used afterwards to clear
				// ToolBeingCustomized, so nothing stays pointed at the deleted tool.
				toolBeingEdited.Delete( );

				toolManager.ToolBeingCustomized = null;
			}
			// Display Style
			else if ( e.Tool.Key == "default_style"
				|| e.Tool.Key == "text_only_always"
				|| e.Tool.Key == "text_only_in_menus"
				|| e.Tool.Key == "image_and_text" )
			{
				// The style starts as Default. If the clicked button is now unchecked, Default is
				// written. For example, clicking an already checked text only always item resets
				// the tool's display style.
				ToolDisplayStyle displayStyle = ToolDisplayStyle.Default;

				if ( e.Tool.Key == "default_style" )
					displayStyle = ( (StateButtonTool)e.Tool ).Checked ? ToolDisplayStyle.DefaultForToolType : displayStyle;
				else if ( e.Tool.Key == "text_only_always" )
					displayStyle = ( (StateButtonTool)e.Tool ).Checked ? ToolDisplayStyle.TextOnlyAlways : displayStyle;
				else if ( e.Tool.Key == "text_only_in_menus" )
					displayStyle = ( (StateButtonTool)e.Tool ).Checked ? ToolDisplayStyle.TextOnlyInMenus : displayStyle;
				else if ( e.Tool.Key == "image_and_text" )
					displayStyle = ( (StateButtonTool)e.Tool ).Checked ? ToolDisplayStyle.ImageAndText : displayStyle;

				// At design time the value goes to whichever level already holds a non-default
				// style. That is shared props if set, else instance props if set, else shared
				// props. For example, shared Default with instance TextOnlyAlways updates the
				// instance.
				if ( designMode )
				{
					if ( toolBeingEdited.SharedProps.DisplayStyle == ToolDisplayStyle.Default )
					{
						if ( toolBeingEdited.InstanceProps.DisplayStyle == ToolDisplayStyle.Default )
						{
							toolBeingEdited.SharedProps.DisplayStyle = displayStyle;
						}
						else
							toolBeingEdited.InstanceProps.DisplayStyle = displayStyle;
					}
					else
						toolBeingEdited.SharedProps.DisplayStyle = displayStyle;
				}
				else
					toolBeingEdited.CustomizedDisplayStyle = displayStyle;

                // Refresh the entire dock area
                if (toolBeingEdited.OwnerIsToolbarInternal && toolBeingEdited.OwningToolbarInternal != null)
                    toolBeingEdited.OwningToolbarInternal.RefreshDockAreaContents();
            }

            #region Begin a group tool, Recently Used tool

            // Begin a group tool
            else if (e.Tool.Key == "begin_a_group")
            {
                // At design time the instance IsFirstInGroup bool is set. At runtime a
                // DefaultableBoolean is stored in CustomizedIsFirstInGroup.
                if (designMode)
                    toolBeingEdited.InstanceProps.IsFirstInGroup = ((StateButtonTool)e.Tool).Checked;
                else
                    toolBeingEdited.CustomizedIsFirstInGroup = ((StateButtonTool)e.Tool).Checked ? DefaultableBoolean.True : DefaultableBoolean.False;

                // Only the owner's contents are refreshed. A menu owner has priority, then the
                // application menu area, then a toolbar.
                if (toolBeingEdited.OwnerIsMenuInternal && toolBeingEdited.OwningMenuInternal != null)
                {
                    toolBeingEdited.OwningMenuInternal.RefreshDropDownContents();
                }
                else if (toolBeingEdited.OwnerIsApplicationMenuArea)
                {
                    toolBeingEdited.OwningApplicationMenuArea.ApplicationMenu.RefreshDropDownContents();
                }
                else if (toolBeingEdited.OwnerIsToolbarInternal && toolBeingEdited.OwningToolbarInternal != null)
                {
                    toolBeingEdited.OwningToolbarInternal.RefreshDockAreaContents();
                }
            }
            // Recently Used Tool
            else if (e.Tool.Key == "recently_used")
            {
                // Same design time and runtime split as begin a group, without a refresh.
                if (designMode)
                    toolBeingEdited.InstanceProps.RecentlyUsed = ((StateButtonTool)e.Tool).Checked;
                else
                    toolBeingEdited.CustomizedRecentlyUsed = ((StateButtonTool)e.Tool).Checked ? DefaultableBoolean.True : DefaultableBoolean.False;
            }
            #endregion //Begin a group tool, Recently Used tool
            
            #region Convert Tool Type
            else if (e.Tool.Key == "convert_tool_type")
            {
                // Designer change notifications are turned off while the convert dialog runs and
                // restored in finally to their earlier value.
                if (toolBeingEdited.ToolbarsManager != null)
                {
                    CustomizeDialogConvertTool convertTool = new CustomizeDialogConvertTool(toolBeingEdited);
                    IUltraToolbarsManagerDesignerInfo manager = toolBeingEdited.ToolbarsManager;
                    bool origValue = ((IUltraComponent)manager).DesignerChangeNotificationsEnabled;
                    ((IUltraComponent)manager).DesignerChangeNotificationsEnabled = false;
                    try
                    {
                        DesignerUtilities.ShowDialog(toolBeingEdited.ToolbarsManager, convertTool, true);
                    }
                    finally
                    {
                        ((IUltraComponent)manager).DesignerChangeNotificationsEnabled = origValue;
                    }
                    convertTool.Dispose();
                }
            }
            #endregion //Convert Tool Type

            #region Runtime image editing tools

            // Edit Image Tool
            else if (e.Tool.Key == "edit_image")
            {
                // The image returned by GetToolImage is disposed by the using block. A using on a
                // null image is allowed.
                Image i = toolBeingEdited.GetToolImage();
                using (i)
                {
                    CustomizeDialogImageEditor dlg;
                    // With no current image, the editor starts empty at the size the manager
                    // reports for this tool's image.
                    if (i != null)
                        dlg = new CustomizeDialogImageEditor(i, true);
                    else
                    {
                        dlg = new CustomizeDialogImageEditor(toolBeingEdited.ToolbarsManager.GetToolImageSize(toolBeingEdited), true);
                    }
                    
                    // The editor may not grow an image beyond the manager's resolved large image
                    // size.
                    dlg.MaximumImageSize = toolBeingEdited.ToolbarsManagerInControl.ImageSizeLargeResolved;
                    
                    dlg.ToolbarStyle = toolBeingEdited.ToolbarsManagerInControl.StyleResolved;

                    // UseAppStyling is copied only when the customize dialog is the
                    // CustomizerDialogCustomizer type that exposes its dialog.
                    CustomizeDialog cd = (toolBeingEdited.ToolbarsManagerInControl.CustomizeDialog as CustomizeDialog.CustomizerDialogCustomizer)?.dialog;
                    if (cd != null)
                    {
                        dlg.UseAppStyling = cd.UseAppStyling;
                    }

                    // The save prompt is owned by the customize dialog's DialogOwner when a
                    // customize dialog exists, and otherwise by DockWithinContainer.
                    IWin32Window owner = toolBeingEdited.ToolbarsManagerInControl.CustomizeDialog == null ? toolBeingEdited.ToolbarsManagerInControl.DockWithinContainer : toolBeingEdited.ToolbarsManagerInControl.CustomizeDialog.DialogOwner;
                    // SuspendAutoCloseUp is paired with ResumeAutoCloseUp in finally, so the
                    // resume runs even if ShowDialog throws.
                    DropDownManager.SuspendAutoCloseUp();
                    try
                    {
                        DesignerUtilities.ShowDialog(toolBeingEdited.ToolbarsManagerInControl, dlg, true);
                    }
                    finally
                    {
                        DropDownManager.ResumeAutoCloseUp();
                    }

                    // The user is asked to save only when the editor reports a change. Only a Yes
                    // answer stores dlg.Image as CustomizedImage.
                    if (dlg.IsModified && System.Windows.Forms.DialogResult.Yes == Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(owner, SR.GetString("CustomizeImg_SaveChanges"), SR.GetString("CustomizeImg_Title"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                        toolBeingEdited.CustomizedImage = dlg.Image;

                    dlg.Dispose();
                }
            }
            // Copy Image Tool
            else if (e.Tool.Key == "copy_image")
            {
                // Any exception during copy is swallowed and the clipboard is left as it was.
                try
                {
                    Image i = toolBeingEdited.GetToolImage();
                    Image clone = null;
                    ImageAttributes attr = null;
                    if (i != null)
                    {
                        try
                        {
                            // Fully transparent black pixels (ARGB 0,0,0,0) are remapped to white
                            // in the copy.
                            attr = new ImageAttributes();
                            ColorMap map = new ColorMap();
                            map.OldColor = Color.FromArgb(0, 0, 0, 0);
                            map.NewColor = Color.White;
                            attr.SetRemapTable(new ColorMap[] { map });

                            clone = DrawUtility.CopyImage(i, attr);
                            if (clone != null)
                                System.Windows.Forms.Clipboard.SetDataObject(clone, true);
                        }
                        finally
                        {
                            if (attr != null)
                                attr.Dispose();
                            if (clone != null)
                                clone.Dispose();
                            i.Dispose();
                        }
                    }
                }
                catch { }
            }
            // Paste Image Tool
            else if (e.Tool.Key == "paste_image")
            {
                try
                {
                    // If the clipboard holds no bitmap, GetData(...) as Image yields null and the
                    // customized image is cleared. A null data object throws, the exception is
                    // swallowed, and the image is unchanged.
                    System.Windows.Forms.IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
                    Image s = dataObject.GetData(System.Windows.Forms.DataFormats.Bitmap) as Image;
                    toolBeingEdited.CustomizedImage = s;
                }
                catch { }
            }
            // Reset Image Tool
            else if (e.Tool.Key == "reset_image")
            {
                // Setting null drops the runtime image, so the tool falls back to its designed
                // image.
                toolBeingEdited.CustomizedImage = null;
            }

            #endregion // Runtime image editing tools

            // Description on Menus
            else if (e.Tool.Key == DescriptionOnMenuToolKey)
            {
                // Opens the UITypeEditor for the DescriptionOnMenu property of the tool's
                // SharedProps. Change notifications go to the manager in control.
                DesignerUtilities.ShowUITypeEditor(toolBeingEdited.SharedProps, "DescriptionOnMenu", toolBeingEdited.ToolbarsManagerInControl);
            }

			else
				return false;

			// Reached only by handled keys. It marks the parent's child elements dirty so the
			// owner repaints with the new state.
			toolBeingEdited.DirtyChildElementsOfParentElement( true );

			return true;
		}

		#endregion // ProcessEditToolPopupMenuClick

		#region ProcessEditToolPopupMenuCloseUp

		/// <summary>
		/// Commits the name box and button group combo when the edit popup closes. Returns false
		/// for any other popup. It also returns true when the popup cannot be found, treating the
		/// close-up as handled.
		/// </summary>
		internal static bool ProcessEditToolPopupMenuCloseUp( IToolBaseDesignerInfo toolBeingEdited, bool designMode, ToolDropdownEventArgs e )
		{
			if ( e.Tool.Key != EditToolPopupMenuKey )
				return false;

			// e.Tool belongs to the internal manager, so the popup is looked up there rather than
			// on the designed manager.
			UltraToolbarsManager manager = e.Tool.ToolbarsManager;

			PopupMenuTool editToolPopupMenu = manager.Tools[ EditToolPopupMenuKey ] as PopupMenuTool;
			// A missing popup still counts as handled, so the caller does not pass the event on.
			if ( editToolPopupMenu == null )
				return true;

			// Caption
			if ( designMode )
			{
				// Same level rule as display style. Shared caption if it is serialized, else
				// instance caption if serialized, else shared caption.
				if ( toolBeingEdited.SharedProps.ShouldSerializeCaption() )
					toolBeingEdited.SharedProps.Caption = ((TextBoxTool)editToolPopupMenu.Tools["name"]).EditValue.ToString();
				else if ( toolBeingEdited.InstanceProps.ShouldSerializeCaption( ) )
					toolBeingEdited.InstanceProps.Caption = ((TextBoxTool)editToolPopupMenu.Tools["name"]).EditValue.ToString();
				else
					toolBeingEdited.SharedProps.Caption = ((TextBoxTool)editToolPopupMenu.Tools["name"]).EditValue.ToString();
			}
			else
			{
				// At runtime the text goes to CustomizedCaption, and the whole manager is dirtied
				// so every instance repaints with the new caption.
				toolBeingEdited.CustomizedCaption = ((TextBoxTool)editToolPopupMenu.Tools["name"]).EditValue.ToString();

				IUltraToolbarsManagerDesignerInfo toolManager = toolBeingEdited.ToolbarsManager;

				if ( toolManager != null )
                    toolManager.DirtyAllElements();
			}

			// Instance Props

			int buttonGroupIndex = editToolPopupMenu.Tools.IndexOf( ButtonGroupToolKey );
			// A null combo edit value stores a null ButtonGroup, which clears the grouping. Any
			// other value is stored as its string form.
			if ( buttonGroupIndex >= 0 )
			{
				ComboBoxTool buttonGroupTool = (ComboBoxTool)editToolPopupMenu.Tools[ buttonGroupIndex ];
                object value = buttonGroupTool.EditValue;
				toolBeingEdited.InstanceProps.ButtonGroup = value == null ? null : value.ToString( );

				toolBeingEdited.DirtyChildElementsOfParentElement( true );
			}

			return true;
		}

		#endregion // ProcessEditToolPopupMenuCloseUp

		#endregion // EditToolPopupMenu Infrastructure

		#region NewToolPopupMenuInfrastructure

		#region CreateNewToolPopupMenu

		/// <summary>
		/// Creates the insert submenu with two buttons, insert new and insert existing.
		/// ProcessNewToolPopupMenuClick handles their clicks, and InitializeNewToolPopupMenu
		/// enables the second one.
		/// </summary>
		internal static PopupMenuTool CreateNewToolPopupMenu( UltraToolbarsManager internalToolbarsManager )
		{
			PopupMenuTool newToolPopupMenu = new PopupMenuTool( NewToolPopupMenuKey );
			newToolPopupMenu.SharedProps.Caption = SR.GetString("CustomizeDlgInsertNewToolsMenu");
			// The submenu is registered in the manager so CreateEditToolPopupMenu can add it as an
			// instance by key.
			internalToolbarsManager.Tools.Add( newToolPopupMenu );

			ButtonTool newToolTool = new ButtonTool("insert_new_tool");
			internalToolbarsManager.Tools.Add( newToolTool );

			newToolPopupMenu.Tools.AddTool("insert_new_tool");
			newToolTool.SharedProps.Caption = SR.GetString("CustomizeDlgInsertNewItem");

			newToolTool = new ButtonTool("insert_existing_tool");
			internalToolbarsManager.Tools.Add( newToolTool );

			newToolPopupMenu.Tools.AddTool("insert_existing_tool");
			newToolTool.SharedProps.Caption = SR.GetString("CustomizeDlgInsertExistingItem");

			return newToolPopupMenu;
		}

		#endregion // CreateNewToolPopupMenu

		#region InitializeNewToolPopupMenu

		/// <summary>
		/// Finds or creates the insert submenu. Insert existing is enabled only when the designed
		/// manager has at least one tool.
		/// </summary>
		internal static void InitializeNewToolPopupMenu( UltraToolbarsManager internalToolbarsManager, IUltraToolbarsManagerDesignerInfo managerBeingDesigned, bool createIfMenuIsNull )
		{
			PopupMenuTool newToolPopupMenu = null;
			if ( createIfMenuIsNull )
			{
				int newToolPopupMenuIndex = internalToolbarsManager.Tools.IndexOf( NewToolPopupMenuKey );
				if ( newToolPopupMenuIndex >= 0 )
					newToolPopupMenu = internalToolbarsManager.Tools[newToolPopupMenuIndex] as PopupMenuTool;
				else
					newToolPopupMenu = DesignerUtilities.CreateNewToolPopupMenu( internalToolbarsManager );
			}
			else
				newToolPopupMenu = internalToolbarsManager.Tools[ NewToolPopupMenuKey ] as PopupMenuTool;

			// Returns without changes when the submenu is absent and createIfMenuIsNull was false.
			if ( newToolPopupMenu == null )
				return;

			// The Enabled state is set on the root tool in the manager, so it holds wherever the
			// submenu appears.
			internalToolbarsManager.Tools["insert_existing_tool"].SharedProps.Enabled = ( managerBeingDesigned.Tools.Count > 0 );
		}

		#endregion // InitializeNewToolPopupMenu

		#region ProcessNewToolPopupMenuClick

		/// <summary>
		/// Opens the new tool or existing tool dialog for the tool the popup was opened on. Returns
		/// false for any other key. Both branches suspend auto close-up and designer change
		/// notifications around the dialog and restore both in finally.
		/// </summary>
		internal static bool ProcessNewToolPopupMenuClick( IUltraToolbarsManagerDesignerInfo managerBeingDesigned, IToolAddedNotification	customizer,
			IToolBaseDesignerInfo sourceTool, ToolClickEventArgs e )
		{
			if ( e.Tool.Key == "insert_new_tool" )
			{
				// The flags describe where sourceTool sits, so the dialog can offer only the tool
				// types allowed there. The last argument sets the task pane filter: tools on a
				// task pane toolbar menu get task pane tools, and all other tools get non-task-pane
				// tools.
				CustomizeDialogNewTool newToolDialog = new CustomizeDialogNewTool( managerBeingDesigned, customizer, string.Empty, 
					sourceTool.OwnerIsMenuInternal || sourceTool.OwnerIsApplicationMenuArea || sourceTool.OwnerIsApplicationMenu2010NavigationMenu,
					sourceTool.OwnerIsToolbarInternal, sourceTool.IsArrangedVertically, sourceTool.OwnerIsRibbonGroup,
					sourceTool.OwnerIsApplicationMenuArea || sourceTool.OwnerIsApplicationMenu2010NavigationMenu, sourceTool.IsOnQat,
					sourceTool.OwnerInternal is TaskPaneToolbarMenuTool ? TaskPaneFilterMode.OnlyIncludeTaskPaneTools : TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools );
				
				// SuspendAutoCloseUp is called before the try, and its ResumeAutoCloseUp is in the
				// same finally as the notification restore.
				DropDownManager.SuspendAutoCloseUp();
				
				// The previous DesignerChangeNotificationsEnabled value is saved so finally
				// restores it rather than forcing it on.
				bool origValue = ((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled;
				((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled = false;
				try
				{
					DesignerUtilities.ShowDialog( managerBeingDesigned, newToolDialog, true );
				}
				finally
				{
					DropDownManager.ResumeAutoCloseUp();
					((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled = origValue;
				}

				// The dialog is disposed after it closes and after the restores in finally.
				newToolDialog.Dispose( );
			}
			else if ( e.Tool.Key == "insert_existing_tool" )
			{
				// A tool on a bumped tools toolbar that has a ClonedFromTool is swapped for that
				// original, so the dialog works against the original rather than its clone.
				if ( sourceTool.OwnerIsToolbarInternal && sourceTool.OwningToolbarInternal.IsBumpedToolsToolbar &&
					sourceTool.ClonedFromTool != null )
				{
					sourceTool = sourceTool.ClonedFromTool;
				}

				CustomizeDialogExistingTool existingToolDialog = new CustomizeDialogExistingTool( customizer, sourceTool );

				DropDownManager.SuspendAutoCloseUp();
				
				bool origValue = ((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled;
				((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled = false;
				try
				{
					DesignerUtilities.ShowDialog( managerBeingDesigned, existingToolDialog, true );
				}
				finally
				{
					DropDownManager.ResumeAutoCloseUp();
					((IUltraComponent)managerBeingDesigned).DesignerChangeNotificationsEnabled = origValue;
				}

				existingToolDialog.Dispose( );
			}
			else
				return false;

			return true;
		}

		#endregion // ProcessNewToolPopupMenuClick

		#endregion // NewToolPopupMenuInfrastructure

		#region ControlListPopupMenuInfrastructure

		#region CreateControlListPopupMenu

		/// <summary>
		/// Creates the control selection submenu holding one list tool, "list_controls_tool".
		/// InitializeEditToolPopupMenu fills that list each time the edit popup opens.
		/// </summary>
		internal static PopupMenuTool CreateControlListPopupMenu( UltraToolbarsManager internalToolbarsManager )
		{
			PopupMenuTool listControlsPopupMenu = new PopupMenuTool( ControlsListPopupMenuKey );
			listControlsPopupMenu.SharedProps.Caption = SR.GetString("CustomizeDlgSelectControlMenu");
			internalToolbarsManager.Tools.Add( listControlsPopupMenu );

			ListTool listControlsEmbeddedTool = new ListTool( "list_controls_tool" );
			internalToolbarsManager.Tools.Add( listControlsEmbeddedTool );

			listControlsPopupMenu.Tools.AddTool("list_controls_tool");

			return listControlsPopupMenu;
		}

		#endregion // CreateControlListPopupMenu

		#endregion // ControlListPopupMenuInfrastructure

		#region RibbonSizeInfrastructure

		#region CreateRibbonSizePopupMenus

		/// <summary>
		/// Creates the minimum and preferred ribbon size submenus together, each holding a list
		/// tool with one item per RibbonToolSize value.
		/// </summary>
		internal static void CreateRibbonSizePopupMenus( UltraToolbarsManager internalToolbarsManager )
		{
			PopupMenuTool minSizePopupMenu = new PopupMenuTool( MinRibbonSizePopupMenuKey );
			minSizePopupMenu.SharedProps.Caption = SR.GetString( "CustomizeDlgMinRibbonSizeMenu" );
			internalToolbarsManager.Tools.Add( minSizePopupMenu );

			PopupMenuTool prefSizePopupMenu = new PopupMenuTool( PrefRibbonSizePopupMenuKey );
			prefSizePopupMenu.SharedProps.Caption = SR.GetString( "CustomizeDlgPreferredRibbonSizeMenu" );
			internalToolbarsManager.Tools.Add( prefSizePopupMenu );

			ListTool prefSizeListTool = new ListTool( PrefRibbonSizeListToolKey );
			ListTool minSizeListTool = new ListTool( MinRibbonSizeListToolKey );

			// Each enum value becomes an item keyed by its name. The caption is looked up with
			// "CustomizeDlgRibbonSize_" plus that name. For example, a value named X gets key "X"
			// and resource name "CustomizeDlgRibbonSize_X".
			Array ribbonSizes = Enum.GetValues( typeof( RibbonToolSize ) );
			for ( int i = 0; i < ribbonSizes.GetLength(0); i++ )
			{
				string size = ribbonSizes.GetValue( i ).ToString( );
				string caption = SR.GetString("CustomizeDlgRibbonSize_" + size);

				ListToolItem prefSizeItem = prefSizeListTool.ListToolItems.Add( size, caption );
				ListToolItem minSizeItem = minSizeListTool.ListToolItems.Add( size, caption );

				// Tag holds the boxed enum value, so ProcessRibbonSizeMenuClick can cast it back
				// without parsing the key.
				prefSizeItem.Tag = minSizeItem.Tag = ribbonSizes.GetValue( i );
			}

			// The filled list tools are registered before AddTool places them into the submenus,
			// because AddTool looks them up by key.
			internalToolbarsManager.Tools.Add( prefSizeListTool );
			internalToolbarsManager.Tools.Add( minSizeListTool );

			minSizePopupMenu.Tools.AddTool( MinRibbonSizeListToolKey );
			prefSizePopupMenu.Tools.AddTool( PrefRibbonSizeListToolKey );
		}
		#endregion // CreateRibbonSizePopupMenus

		#endregion // RibbonSizeInfrastructure

        #region Design time image tools

        #region CreateToolImagesPopupMenu

        /// <summary>
        /// Creates the design time images submenu. Menu order is set small, clear small, set large,
        /// clear large. ProcessToolImagesMenuClick handles the four buttons.
        /// </summary>
        internal static void CreateToolImagesPopupMenu(UltraToolbarsManager internalToolbarsManager)
        {
            PopupMenuTool imageToolsPopupMenu = new PopupMenuTool(ImagesMenuKey);
            imageToolsPopupMenu.SharedProps.Caption = SR.GetString("CustomizeDlgImagesMenu");
            internalToolbarsManager.Tools.Add(imageToolsPopupMenu);

            ButtonTool smallImageTool = new ButtonTool(SmallImageToolKey);
            smallImageTool.SharedProps.Caption = SR.GetString("CustomizeDlgSetSmallImage");
            internalToolbarsManager.Tools.Add(smallImageTool);

            ButtonTool largeImageTool = new ButtonTool(LargeImageToolKey);
            largeImageTool.SharedProps.Caption = SR.GetString("CustomizeDlgSetLargeImage");
            internalToolbarsManager.Tools.Add(largeImageTool);

            ButtonTool clearSmallImageTool = new ButtonTool(ClearSmallImageToolKey);
            clearSmallImageTool.SharedProps.Caption = SR.GetString("CustomizeDlgClearSmallImage");
            internalToolbarsManager.Tools.Add(clearSmallImageTool);

            ButtonTool clearLargeImageTool = new ButtonTool(ClearLargeImageToolKey);
            clearLargeImageTool.SharedProps.Caption = SR.GetString("CustomizeDlgClearLargeImage");
            internalToolbarsManager.Tools.Add(clearLargeImageTool);

            // AddTool runs only after all four root tools are registered, because it resolves each
            // key against the manager.
            imageToolsPopupMenu.Tools.AddTool(SmallImageToolKey);
            imageToolsPopupMenu.Tools.AddTool(ClearSmallImageToolKey);
            imageToolsPopupMenu.Tools.AddTool(LargeImageToolKey);
            imageToolsPopupMenu.Tools.AddTool(ClearLargeImageToolKey);
        }

        #endregion // CreateToolImagesPopupMenu

        #region ProcessToolImagesMenuClick

        /// <summary>
        /// Handles the images submenu. Set image opens the Image property editor of the small or
        /// large appearance. Clear sets that appearance's image to null. Returns false for other
        /// keys.
        /// </summary>
        internal static bool ProcessToolImagesMenuClick(IToolBaseDesignerInfo toolBeingEdited, bool designMode, ToolClickEventArgs e)
        {
            // SetImage Tools
            if (e.Tool.Key == SmallImageToolKey || e.Tool.Key == LargeImageToolKey)
            {
                object o;
                if (e.Tool.Key == SmallImageToolKey)
                    o = toolBeingEdited.SharedProps.AppearancesSmall.Appearance;
                else
                    o = toolBeingEdited.SharedProps.AppearancesLarge.Appearance;

                // The appearance object is the instance being edited. The manager in control is
                // the component for change notifications and services.
                DesignerUtilities.ShowUITypeEditor(o, "Image", toolBeingEdited.ToolbarsManagerInControl);
                return true;
            }
            // Clear Image Tools
            else if (e.Tool.Key == ClearSmallImageToolKey || e.Tool.Key == ClearLargeImageToolKey)
            {
                if (e.Tool.Key == ClearSmallImageToolKey)
                    toolBeingEdited.SharedProps.AppearancesSmall.SetAppearanceImage(null);
                else
                    toolBeingEdited.SharedProps.AppearancesLarge.SetAppearanceImage(null);
                return true;
            }
            return false;
        }

        #endregion //ProcessToolImagesMenuClick

        #endregion // Design time image tools

        #region Ribbon

        /// <summary>
        /// Applies a ribbon size choice to the tool's instance props. The clicked list tool decides
        /// whether the preferred or the minimum size changes. A click on either list with no item
        /// returns false.
        /// </summary>
        internal static bool ProcessRibbonSizeMenuClick( IToolBaseDesignerInfo toolBeingEdited, 
			bool designMode, ToolClickEventArgs e )
		{
			if ( e.Tool.Key == DesignerUtilities.PrefRibbonSizeListToolKey
				|| e.Tool.Key == DesignerUtilities.MinRibbonSizeListToolKey )
			{
				if ( e.ListToolItem != null )
				{
					// The Tag is always a RibbonToolSize, set in CreateRibbonSizePopupMenus.
					RibbonToolSize newSize = (RibbonToolSize)e.ListToolItem.Tag;

					if ( e.Tool.Key == DesignerUtilities.PrefRibbonSizeListToolKey )
						toolBeingEdited.InstanceProps.PreferredSizeOnRibbon = newSize;
					else
						toolBeingEdited.InstanceProps.MinimumSizeOnRibbon = newSize;

					return true;
				}
			}

			return false;
		}

		#endregion // Ribbon

		#region ControlListPopupMenuInfrastructure

		#region ProcessControlListPopupMenuClick

		/// <summary>
		/// Binds the tool to the control stored in the clicked item's Tag. Returns false in every
		/// case, including after assigning the control.
		/// </summary>
		internal static bool ProcessControlListPopupMenuClick( IToolBaseDesignerInfo toolBeingEdited, 
			bool designMode, ToolClickEventArgs e )
		{
			if ( e.Tool.Key == "list_controls_tool" )
			{
				// The "NoneLiteral" entry carries a null Tag, so choosing it sets Control to null.
				toolBeingEdited.Control = e.ListToolItem.Tag;
			}

			return false;
		}

		#endregion // ProcessControlListPopupMenuClick

		#endregion // ControlListPopupMenuInfrastructure

		#region Tool List Support

		#region AddCollectionToolsToList

		/// <summary>
		/// ListBox overload without separator entries.
		/// </summary>
		internal static void AddCollectionToolsToList( IToolsCollectionBaseDesignerInfo toolsCollection, 
			ListBox listBox, CategoryWrapper selectedCategory, bool isDesignMode )
		{
			// Forwards with addSeparatorEntries set to false.
			DesignerUtilities.AddCollectionToolsToList( toolsCollection, listBox, selectedCategory, isDesignMode, false );
		}

		/// <summary>
		/// ListBox overload. In design mode every tool is listed. At runtime ShowInCustomizer is
		/// honored and MDI merge duplicates are skipped. No type, placement or task pane filtering
		/// is applied.
		/// </summary>
		internal static void AddCollectionToolsToList( IToolsCollectionBaseDesignerInfo toolsCollection, 
			ListBox listBox, CategoryWrapper selectedCategory, bool isDesignMode, bool addSeparatorEntries )
		{
			AddCollectionToolsToList( toolsCollection, listBox.Items, selectedCategory, addSeparatorEntries, 
				!isDesignMode /* honorShowInCustomizer */, !isDesignMode /* skipMdiMergeTools */,
				null /* limitToType */, false, false, false, false, false, false, false, TaskPaneFilterMode.IgnoreTaskPaneInfo );		
		}    

		/// <summary>
		/// IList overload that fixes allowDerivedTypes and ensureNotInherited to false.
		/// </summary>
		internal static void AddCollectionToolsToList( IToolsCollectionBaseDesignerInfo toolsCollection, 
			IList list, CategoryWrapper selectedCategory, bool addSeparatorEntries, bool honorShowInCustomizer, 
			bool skipMdiMergeTools, Type limitToType, bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars,
			bool ensureVisibleOnVerticalToolbars, bool ensureVisibleOnRibbonGroup, bool ensureVisibleOnQat, TaskPaneFilterMode taskPaneFilterMode )
		{
			AddCollectionToolsToList( toolsCollection, list, selectedCategory, addSeparatorEntries, honorShowInCustomizer,
				skipMdiMergeTools, limitToType, false, ensureVisibleOnMenus, ensureVisibleOnToolbars,
				ensureVisibleOnVerticalToolbars, ensureVisibleOnRibbonGroup, ensureVisibleOnQat, false, taskPaneFilterMode );
		}

		/// <summary>
		/// Core loop. Filters run in this order: type, placement visibility, task pane, MDI merge,
		/// ShowInCustomizer, inherited, Office2007 support, then category. A separator wrapper goes
		/// in front of each accepted tool that starts a group, except the first accepted tool. For
		/// example, accepted tools A, B (first in group) and C give A, separator, B, C.
		/// </summary>
		internal static void AddCollectionToolsToList( IToolsCollectionBaseDesignerInfo toolsCollection, 
			IList list, CategoryWrapper selectedCategory, bool addSeparatorEntries, 
			bool honorShowInCustomizer, bool skipMdiMergeTools, Type limitToType,
			bool allowDerivedTypes, bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars, 
			bool ensureVisibleOnRibbonGroup, bool ensureVisibleOnQat, bool ensureNotInherited, TaskPaneFilterMode taskPaneFilterMode )
		{
			ToolWrapper wrapper = null;
			int count = 0;

			// ValueListItemsCollection is handled apart from other IList targets, so the
			// ToolWrapper becomes the data value as well as the display text.
			ValueListItemsCollection vlic = list as ValueListItemsCollection;

			foreach ( IToolBaseDesignerInfo tool in toolsCollection )
			{
				if ( limitToType != null )
				{
						// An MDI merge tool is type-checked through its underlying tool. A merge
						// tool without one is skipped whenever limitToType is set.
						IToolBaseDesignerInfo toolTmp = tool.IsMdiMergeTool ? tool.UnderlyingTool : tool;
						if ( toolTmp == null || ( allowDerivedTypes ? !toolTmp.IsDerivedFrom( limitToType ) : !toolTmp.IsExactType( limitToType ) ) )
							continue;
				}

				// Filter out tools that are not visible where they are required to be.
				if ( ensureVisibleOnMenus && ! tool.IsVisibleOnMenus
					|| ensureVisibleOnToolbars && ! tool.IsVisibleOnToolbars
					|| ensureVisibleOnVerticalToolbars && ! tool.IsVisibleOnVerticalToolbars
					|| ensureVisibleOnRibbonGroup && ! tool.IsVisibleOnRibbonGroup
					|| ensureVisibleOnQat && ! tool.CanAddToQuickAccessToolbar )
					continue;

				// IgnoreTaskPaneInfo, or any other mode, applies no task pane filter.
				switch ( taskPaneFilterMode )
				{
					case TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools:
						if ( tool.IsTaskPaneTool( ) )
							continue;
						break;

					case TaskPaneFilterMode.OnlyIncludeTaskPaneTools:
						if ( ! tool.IsTaskPaneTool( ) )
							continue;
						break;
				}

				// Filter out mdi-merge tools that are causing duplicate end-user tools in the tools list.
				if ( skipMdiMergeTools && ( tool.IsHiddenByMdiMerge || tool.IsMdiMergeTool && tool.UnderlyingTool == null ) )
					continue;

				// ShowInCustomizer and Visible are read from the underlying tool of an MDI merge
				// tool. A merge tool with no underlying tool is skipped.
				if ( honorShowInCustomizer )
				{
					IToolBaseDesignerInfo tToolTmp = null;

					if ( tool.IsMdiMergeTool )
						tToolTmp = tool.UnderlyingTool;
					else
						tToolTmp = tool;

					if ( null == tToolTmp || !tToolTmp.SharedProps.ShowInCustomizer || !tToolTmp.SharedProps.Visible )
						continue;
				}

				// Only include the tools with Inherited resolved to false.
				if ( ensureNotInherited )
					if ( tool.InheritedResolved )
						continue;

				// If the tool requires Office2007 support, and we don't currently
				// support Office2007, then we don't want the tool in the list
				if (tool.RequiresOffice2007Support &&
					(tool.ToolbarsManager != null && tool.ToolbarsManager.SupportsOffice2007ViewStyle == false))
					continue;

				// A null category or AllCommands accepts every tool. UnassignedCommands accepts
				// tools with a null or empty category. UserDefined accepts tools whose category
				// matches the wrapper text, ignoring case in the current culture.
				if ( selectedCategory == null ||
					selectedCategory.Type == CategoryType.AllCommands ||
					selectedCategory.Type == CategoryType.UnassignedCommands && ( tool.CategoryResolved == null || tool.CategoryResolved.Length == 0 ) ||
					selectedCategory.Type == CategoryType.UserDefined && string.Compare( tool.CategoryResolved, selectedCategory.ToString(), true, CultureInfo.CurrentCulture ) == 0 )
				{
					// Insert separator entries for the first tool in groups.
					if ( count > 0 && addSeparatorEntries && tool.IsFirstInGroupResolved )
					{
						wrapper = new ToolWrapper( tool, true );
						list.Add( wrapper );
					}

					wrapper = new ToolWrapper( tool );

					// Use ValueListItemsCollection add method so we can pass in the tool wrapper as the
					// data value as well as the display text.
					if ( null != vlic )
						vlic.Add( wrapper );
					else
						list.Add( wrapper );

					// count only grows for accepted tools, so a separator never leads the list.
					count++;
				}
			}
		}

		#endregion // AddCollectionToolsToList

		#region FindCategoryInCategoryList

		/// <summary>
		/// Returns the index of the first matching CategoryWrapper, or -1. Only UltraComboEditor,
		/// ComboBox and ListBox are supported, and any other control gives -1. AllCommands and
		/// UnassignedCommands match by wrapper type. A wrapper whose text equals category
		/// (case-insensitive) also matches, whatever its type.
		/// </summary>
		internal static int FindCategoryInListControl( CategoryType categoryType, string category, 
			Control control )
		{
			int itemsCount;
			if ( control is UltraComboEditor )
				itemsCount = ((UltraComboEditor)control).Items.Count;
			else if ( control is ComboBox )
				itemsCount = ((ComboBox)control).Items.Count;
			else if ( control is ListBox )
				itemsCount = ((ListBox)control).Items.Count;
			else
				return -1;

			for ( int i = 0; i < itemsCount; i++ )
			{
				CategoryWrapper item;

				// For UltraComboEditor the wrapper sits in DataValue. The other controls hold the
				// wrapper as the item itself.
				if ( control is UltraComboEditor )
					item = ((UltraComboEditor)control).Items[i].DataValue as CategoryWrapper;
				else if ( control is ComboBox )
					item = ((ComboBox)control).Items[i] as CategoryWrapper;
				else
					item = ((ListBox)control).Items[i] as CategoryWrapper;

				if ( item != null )
				{
					if ( categoryType == CategoryType.AllCommands && item.Type == CategoryType.AllCommands )
						return i;
					if ( categoryType == CategoryType.UnassignedCommands && item.Type == CategoryType.UnassignedCommands )
						return i;
					if ( string.Compare( item.Text, category, true, CultureInfo.CurrentCulture ) == 0 )
						return i;
				}
			}
			return -1;
		}

		#endregion // FindCategoryInCategoryList

		#region LoadCategoriesIntoControl

		/// <summary>
		/// Fills a category list from the designed manager's Tools and then its MergedTools. Each
		/// distinct category (case-insensitive) is appended in first-seen order. Unassigned is then
		/// inserted at index 0, followed by All Commands at index 0, so All Commands ends up first
		/// and Unassigned second.
		/// </summary>
		internal static void LoadCategoriesIntoControl( IUltraToolbarsManagerDesignerInfo toolbarsManager, 
			Control control, bool addUnassignedEntry, bool addAllCommandsEntry )
		{
			CategoryWrapper wrapper = null;
			int loc = -1;

		
			// add tools to the list by category
			IToolsCollectionBaseDesignerInfo	tools		 = toolbarsManager.Tools;
			// Set when a tool that passes the filter has no category. Outside design mode this
			// decides whether the Unassigned entry is added.
			bool				 addUnassignedCategory = false;
			// The loop runs at most twice: once for Tools, then once for MergedTools if that is a
			// different reference. A null MergedTools ends it after the first pass.
			while ( tools != null )
			{
				foreach ( IToolBaseDesignerInfo tool in tools )
				{
					IToolBaseDesignerInfo t = null;

					if ( tool.IsMdiMergeTool )
						t = tool.UnderlyingTool;					
					else
						t = tool;
					
					// Filter out mdi-merge tools that are causing duplicate end-user tools category dropdown.
					if ( toolbarsManager.IsDesignMode || null != t && t.SharedProps.ShowInCustomizer && t.SharedProps.Visible
						&& ! tool.IsHiddenByMdiMerge && ( ! tool.IsMdiMergeTool || tool.UnderlyingTool != null ) )
					{
						// FindCategoryInListControl is used as a duplicate check, so two tools
						// with the same category in different case give one entry.
						if ( ! ToolbarsManagerUtilities.IsNullOrEmpty( tool.CategoryResolved ) )
						{
							loc = FindCategoryInListControl( CategoryType.UserDefined, tool.CategoryResolved, control );
							if ( loc < 0 ) 
							{
								wrapper = new CategoryWrapper( tool.CategoryResolved, CategoryType.UserDefined );
								// Set the data value of the items to the category wrappers as well.
								if ( control is UltraComboEditor )
									((UltraComboEditor)control).Items.Add( wrapper );
								else if ( control is ComboBox )
									((ComboBox)control).Items.Add( wrapper );
								else
									((ListBox)control).Items.Add( wrapper );
							}
						} 
						else 
							addUnassignedCategory = true;
					}
				}

				// After MergedTools has been processed, tools becomes null and the loop stops.
				if ( tools != toolbarsManager.MergedTools )
					tools = toolbarsManager.MergedTools;
				else
					tools = null;
			}
            
			// Design mode always adds Unassigned when requested. At runtime it is added only if
			// some visible tool lacks a category. The non-short-circuit | just combines two bools
			// here.
			if ( addUnassignedEntry && ( toolbarsManager.IsDesignMode | addUnassignedCategory ) )
			{
				wrapper = new CategoryWrapper( SR.GetString("CustomizeCategoryUnassigned"), CategoryType.UnassignedCommands );

				// UltraComboEditor needs the display text passed explicitly. The other controls
				// show the wrapper's ToString.
				if ( control is UltraComboEditor )
					((UltraComboEditor)control).Items.Insert( 0, wrapper, wrapper.ToString( ) );
				else if ( control is ComboBox )
					((ComboBox)control).Items.Insert( 0, wrapper );
				else
					((ListBox)control).Items.Insert( 0, wrapper );                
			}

			// Inserted at 0 after Unassigned, so it pushes Unassigned down to index 1.
			if ( addAllCommandsEntry )
			{
				wrapper = new CategoryWrapper( SR.GetString("CustomizeCategoryAllCommands"), CategoryType.AllCommands );

				if ( control is UltraComboEditor )
					((UltraComboEditor)control).Items.Insert( 0, wrapper, wrapper.ToString( ) );
				else if ( control is ComboBox )
					((ComboBox)control).Items.Insert( 0, wrapper );
				else
					((ListBox)control).Items.Insert( 0, wrapper );  
			}
		}

		#endregion // LoadCategoriesIntoControl
		
		#region LoadToolsList

		/// <summary>
		/// Lists the designed manager's own tools, then appends its merged tools. Each call counts
		/// separators from zero, so the merged block does not start with a separator.
		/// </summary>
		internal static void LoadToolsList( IUltraToolbarsManagerDesignerInfo toolbarsManager, 
			ListBox listBox, CategoryWrapper selectedCategory, bool isDesignMode )
		{			
			AddCollectionToolsToList(
				toolbarsManager.Tools, listBox, selectedCategory, isDesignMode );
			
			AddCollectionToolsToList(
				toolbarsManager.MergedTools, listBox, selectedCategory, isDesignMode );
		}

		#endregion // LoadToolsList

		#endregion // Tool List Support

		#region Refactored Handle*** Methods

		#region ProcessDrawItem

		/// <summary>
		/// Convenience overload that uses the form's font as the measuring font.
		/// </summary>
		internal static void ProcessDrawItem( IUltraToolbarsManagerDesignerInfo toolbarsManager, Form form, object sender, DrawItemEventArgs e )
		{
			DesignerUtilities.ProcessDrawItem( toolbarsManager, form.Font, sender, e );
		}

		/// <summary>
		/// Owner-draws one list item to look like a toolbar menu item. It computes the icon column
		/// width for the resolved style, fills the background and the selection highlight, then
		/// draws either a separator line or the item's text, editor image, small image and submenu
		/// arrow. Items without an IToolWrapper, or whose tool has no manager or owner, are left to
		/// default drawing.
		/// </summary>
		internal static void ProcessDrawItem( IUltraToolbarsManagerDesignerInfo toolbarsManager, Font baseFont, object sender, DrawItemEventArgs e )
		{
			// Allow the base listbox class do draw the background color
			// if index maps to an actual element
			if ( e.Index == -1 )
				return;
		
			IToolWrapper toolWapper;

			// The wrapper is read the same way FindCategoryInListControl reads wrappers. Any other
			// sender type returns without drawing.
			if ( sender is UltraComboEditor )
				toolWapper = ((UltraComboEditor)sender).Items[e.Index].DataValue as IToolWrapper;
			else if ( sender is ComboBox )
				toolWapper = ((ComboBox)sender).Items[e.Index] as IToolWrapper;
			else if ( sender is ListBox )
				toolWapper = ((ListBox)sender).Items[e.Index] as IToolWrapper;
			else
				return;
			
			if ( toolWapper == null )
				return;

			IToolBaseDesignerInfo tool = toolWapper.Tool;

			// Can happen when category gets displayed
			if ( tool == null || null == tool.ToolbarsManager || tool.OwnerIsNull )
				return;

			// Icon column width. Office2000 uses the small image width plus 4, so a 16 pixel image
			// gives 20. Other styles add menu padding, border thickness and left and right image
			// padding from Metrics.
			Rectangle rect = e.Bounds;
			if (toolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
				rect.Width = 4 + toolbarsManager.ImageSizeSmallResolved.Width;
			else
				rect.Width = toolbarsManager.Metrics.PaddingAroundMenuitem + toolbarsManager.Metrics.MenuBorderThickness
					+ toolbarsManager.ImageSizeSmallResolved.Width
					+ toolbarsManager.Metrics.MenuitemImagePaddingLeft + toolbarsManager.Metrics.MenuitemImagePaddingRight;

			// appData is filled only by the style specific resolvers below. It supplies border
			// colors for the rounded highlight and the Office2007 text color.
			AppearanceData appData = new AppearanceData();			

			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle
				| AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2;

			bool office2007 = false;
            bool scenicRibbon = false;
			bool windowsVista = false;
            bool office2010 = false;
            bool office2013 = false;

			// Styles not listed here leave appData empty and the flag bools false, which selects
			// the plain highlight path further down.
			switch ( toolbarsManager.StyleResolved )
			{
                case ToolbarStyle.Office2013:
                    office2013 = true;
                    Infragistics.Win.ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appData, ref flags, true, false, false, false, true);
                    break;
                case ToolbarStyle.Office2010:
                    office2010 = true;
                    Infragistics.Win.ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appData, ref flags, true, false, false, false, true);
                    break;
                case ToolbarStyle.ScenicRibbon:
					scenicRibbon = true;
                    Infragistics.Win.ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appData, ref flags, true, false, false, false, true);
                    break;
                case ToolbarStyle.Office2007:
					office2007 = true;
					Infragistics.Win.ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appData, ref flags, true, false, false, false, true);
					break;
				case ToolbarStyle.WindowsVista:
					windowsVista = true;
					ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appData, ref flags, PopupItemInfo.Active);
					break;				
			}

			SolidBrush	brush = null;
			Pen			outlinePen = null;
			Rectangle entireBounds = e.Bounds;
			Rectangle areaBounds = entireBounds;
			Rectangle optionBounds = entireBounds;
			Rectangle imageBounds = entireBounds;
			// One pixel is trimmed from the bottom of the drawing rectangles. optionBounds is the
			// part to the right of the icon column.
			areaBounds.Height--;
			imageBounds.Height--;
			optionBounds.X += rect.Width;
			optionBounds.Width -= rect.Width;
			optionBounds.Height--;

			// Office2000 fills with the system control color and marks the selected item with a
			// highlight fill and a focus rectangle over optionBounds only.
			if ( toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
			{
				e.Graphics.FillRectangle( SystemBrushes.Control, entireBounds );

				if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
				{
					brush = Infragistics.Win.Utilities.CreateSolidBrush( SystemColors.Highlight );
					e.Graphics.FillRectangle( brush, optionBounds );
					brush.Dispose();
					Rectangle r = optionBounds;
					r.Inflate( -2, -2 );
					Rectangle r2 = r;
					r2.Inflate( -1, -1 );
					ControlPaint.DrawFocusRectangle( e.Graphics, r, SystemColors.HighlightText, SystemColors.Highlight );
				}
			}
			else if ( toolbarsManager.StyleResolved == ToolbarStyle.Office2003)
			{
				brush = Infragistics.Win.Utilities.CreateSolidBrush( XPItemColor.MenuDroppedBackColor );
				e.Graphics.FillRectangle( brush, entireBounds);			
				brush.Dispose();

				brush = Infragistics.Win.Utilities.CreateSolidBrush( XPItemColor.MenuIconArea );
				e.Graphics.FillRectangle( brush, rect);			
				brush.Dispose();

				if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
				{
					areaBounds.X += toolbarsManager.Metrics.PaddingAroundMenuitem;
					areaBounds.Width -= 2*toolbarsManager.Metrics.PaddingAroundMenuitem;
					areaBounds.Inflate( 0, -1 );
					brush = Infragistics.Win.Utilities.CreateSolidBrush( XPItemColor.HighlightMouseOver );
					e.Graphics.FillRectangle( brush, areaBounds );			
					brush.Dispose();
					
					outlinePen = Infragistics.Win.Utilities.CreatePen( XPItemColor.HighlightBorder );
					e.Graphics.DrawRectangle( outlinePen, areaBounds );
					outlinePen.Dispose();

				}
			}
			else
			{
				// All other styles fill with the manager's menu back color and draw a horizontal
				// gradient over the icon column.
				brush = Infragistics.Win.Utilities.CreateSolidBrush( toolbarsManager.MSColors.MenuDroppedBackColor );
				e.Graphics.FillRectangle( brush, entireBounds );
				brush.Dispose();

				LinearGradientBrush linGrBrush = new LinearGradientBrush(rect,toolbarsManager.MSColors.MenuIconAreaGradientLight, 
					toolbarsManager.MSColors.MenuIconAreaGradientDark, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
				e.Graphics.FillRectangle(linGrBrush,rect);			
				linGrBrush.Dispose();

				if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
				{
					imageBounds.X += toolbarsManager.Metrics.PaddingAroundMenuitem;
					imageBounds.Width -= 2*toolbarsManager.Metrics.PaddingAroundMenuitem;
					imageBounds.Inflate( 0, -1 );
					// Styles without a themed button appearance get a flat highlight fill and
					// border. Themed styles get a rounded, clipped button background and borders
					// taken from appData.
					if ( !office2007 && !scenicRibbon && !windowsVista && !office2010 && !office2013 )
					{
						brush = Infragistics.Win.Utilities.CreateSolidBrush( toolbarsManager.MSColors.HighlightPopupMenuItem);
						e.Graphics.FillRectangle( brush, imageBounds );			
						brush.Dispose();
					
						outlinePen = Infragistics.Win.Utilities.CreatePen( toolbarsManager.MSColors.ToolBorderHighlight);
						e.Graphics.DrawRectangle( outlinePen, imageBounds );
						outlinePen.Dispose();
					}
					else
					{
						Graphics g		 = e.Graphics;
						Region	 oldClip = null;
						Region	 borderRegion = null;
						try
						{
							// The clip is saved, narrowed to the rounded border region, and
							// restored in finally. The Graphics.Clip getter returns a new Region,
							// so the saved copy is disposed after it is restored.
							oldClip = g.Clip;

							borderRegion = DrawUtility.CreateBorderRegion( imageBounds, UIElementBorderStyle.Rounded1 );
							g.IntersectClip( borderRegion );

							DrawUtility.DrawBackColor( null, e.Graphics, ref appData, imageBounds, imageBounds, true );
							
							if ( office2007 )
								DrawUtility.DrawOffice2007RibbonButtonBorders( g, imageBounds, imageBounds, Corners.All, appData.BorderColor, appData.BorderColor2, Office2007ColorTable.Colors.ButtonHighlightBorderInner );
							else if ( scenicRibbon )
								DrawUtility.DrawScenicRibbonButtonBorders( g, imageBounds, imageBounds, Corners.All, appData.BorderColor );
							else if ( office2010 )
								DrawUtility.DrawOffice2010ButtonBorders( g, imageBounds, imageBounds, Corners.All, appData.BorderColor, Office2010ColorTable.Colors.ButtonHighlightBorderInner );
							else if ( office2013 )
								DrawUtility.DrawOffice2013ButtonBorders( g, imageBounds, imageBounds, Corners.All, appData.BorderColor, Office2010ColorTable.Colors.ButtonHighlightBorderInner );								
							else
								DrawUtility.DrawWindowsVistaToolbarButtonBorders( g, imageBounds, imageBounds, Corners.All, appData.BorderColor, appData.BorderColor2);
						}
						finally
						{
							if ( oldClip != null )
							{
								g.Clip = oldClip;
								oldClip.Dispose( );
							}

							if ( borderRegion != null )
								borderRegion = null;
						}
					}
				}
			}

			// Separator wrappers draw only a horizontal line. Nothing else is drawn for them.
			if ( toolWapper.IsSeparator )
			{
				if ( toolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
				{
					// Office2000 draws a two-tone etched line inset 16 pixels from each side. With
					// a height of 20 the lines fall at Y+9 and Y+10.
					Point pt = new Point( e.Bounds.X + 16, e.Bounds.Y +( e.Bounds.Height - 2) / 2 );
					Point pt2 = new Point( e.Bounds.Right - 16, e.Bounds.Y  + ( e.Bounds.Height - 2 ) / 2 );
					e.Graphics.DrawLine( SystemPens.ControlDark, pt, pt2 );
					pt.Offset( 0, 1 );
					pt2.Offset( 0, 1 );
					e.Graphics.DrawLine( SystemPens.ControlLight, pt, pt2  );
				}
				else
				{
					// Other styles draw one line from the text indent to the right edge, using the
					// XP separator color for Office2003 and the manager's separator color
					// otherwise.
					Point pt = new Point( rect.Right + toolbarsManager.Metrics.MenuitemTextPaddingLeft, e.Bounds.Y +(e.Bounds.Height - 2) / 2 );
					Point pt2 = new Point( e.Bounds.Right, e.Bounds.Y + (e.Bounds.Height - 2 ) / 2 );

					if ( toolbarsManager.StyleResolved == ToolbarStyle.Office2003 )
						outlinePen = Infragistics.Win.Utilities.CreatePen( XPItemColor.ToolSeparator );
					else
						outlinePen = Infragistics.Win.Utilities.CreatePen( toolbarsManager.MSColors.SeparatorDark );

					e.Graphics.DrawLine( outlinePen, pt, pt2 );
					outlinePen.Dispose();
				}
			}
			else
			{
				// Offset the text so it is not placed inside the checkmark/image part of the menu.
				AppearanceData textMetricsData = new AppearanceData( );
				// "Wg" is measured to get a line height that covers ascenders and descenders, and
				// the text is centered vertically on that height.
				Size textMetricsSize = toolbarsManager.MeasureString( ref textMetricsData, baseFont, "Wg" );

				// Half the arrow area width is kept on the right for popup tools, both for text
				// layout and for the arrow drawn further down.
				int optionsWidth = toolbarsManager.Metrics.MenuitemArrowAreaWidth/2; 

				float xTextLoc = rect.Right + toolbarsManager.Metrics.MenuitemTextPaddingLeft;
				string displayText = toolWapper.ToString();
				float yTextLoc = e.Bounds.Y  + ( e.Bounds.Height - textMetricsSize.Height ) / 2;
				// For popup or submenu type tools, always account for arrow area width so that
				// the text does not get drawn over the arrow.
				float textWidth = (tool.UnderlyingTool is IPopupToolBaseDesignerInfo ?
					e.Bounds.Width - optionsWidth : e.Bounds.Width);

				float textHeight = e.Bounds.Height;
				// 35 pixels are reserved on the right, and the width is clamped to at least 1. For
				// example, bounds 30 wide for a plain tool give -5, clamped to 1.
				textWidth -= 35;
				textWidth = Math.Max( textWidth, 1 );
				RectangleF textOut = new RectangleF( xTextLoc, yTextLoc,
					textWidth, textHeight );
								
				// Text stays on one line and is trimmed with an ellipsis at a word boundary. A
				// hotkey prefix ampersand is hidden rather than drawn.
				StringFormat format = new StringFormat( StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap );
				format.Trimming		  = StringTrimming.EllipsisWord;
				format.HotkeyPrefix   = System.Drawing.Text.HotkeyPrefix.Hide;
					
				// Only a selected item in Office2000 uses highlight text. Office2007 uses the
				// resolved ForeColor, and every other style uses the system control text color.
				if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected && toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
				{
					using(SolidBrush textBrush = new SolidBrush( SystemColors.HighlightText ) )
						DrawUtility.DrawString( e.Graphics, displayText, e.Font, textBrush, textOut, format, toolbarsManager.GdiDrawStringFlags );
				}
				else
				{    
					Color textColor = office2007 ? appData.ForeColor : SystemColors.ControlText;
							
					using( SolidBrush textBrush = new SolidBrush( textColor ) )
						DrawUtility.DrawString( e.Graphics, displayText, e.Font, textBrush, textOut, format, toolbarsManager.GdiDrawStringFlags );
				}
						
				// measure the actual length of the text so we don't
				// draw the image over the text

				textMetricsSize = DrawUtility.MeasureString( e.Graphics, displayText, e.Font, 10000, format, toolbarsManager.GdiDrawStringFlags ).ToSize();

				// Only draw the editor if the tool has one and there is space for it.
				bool drawEditor = tool.Editor != null && ( e.Bounds.Right - ( Convert.ToInt32( xTextLoc ) + textMetricsSize.Width ) ) > 15;

				// The editor image is drawn only when the tool has an Editor and more than 15
				// pixels remain to the right of the measured text.
				if ( drawEditor )
				{
					Image img;
					Rectangle editorBounds = e.Bounds;

					// The editor starts 4 pixels after the text end and runs to the right edge of
					// the item, one pixel shorter than the item.
					editorBounds.X = Convert.ToInt32( textOut.X ) + textMetricsSize.Width + 4;
					editorBounds.Width = e.Bounds.Right - editorBounds.X;
					editorBounds.Height--;

					// The image is drawn only when the manager reports success, and even then only
					// if it returned an image.
					bool returnVal = toolbarsManager.GetToolEditorImage( tool, editorBounds.Size, out img );
					if ( returnVal )
					{
						if ( null != img )
							e.Graphics.DrawImage( img , editorBounds.X, editorBounds.Y );

						// For a selected item the highlight border is drawn again over the editor
						// image. Office2003 uses areaBounds, styles with MSColors use imageBounds,
						// and otherwise a focus rectangle is drawn.
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected )
							if ( toolbarsManager.StyleResolved == ToolbarStyle.Office2003 )
							{
								outlinePen = Infragistics.Win.Utilities.CreatePen( XPItemColor.HighlightBorder );
								e.Graphics.DrawRectangle( outlinePen, areaBounds );
								outlinePen.Dispose();
							}
							else if ( toolbarsManager.MSColors != null )
							{
								outlinePen = Infragistics.Win.Utilities.CreatePen( toolbarsManager.MSColors.ToolBorderHighlight );
								e.Graphics.DrawRectangle( outlinePen, imageBounds );
								outlinePen.Dispose();
							}
							else
							{
								Rectangle r = optionBounds;
								r.Inflate( -2, -2 );
								Rectangle r2 = r;
								r2.Inflate( -1, -1 );
								ControlPaint.DrawFocusRectangle( e.Graphics, r, SystemColors.HighlightText, SystemColors.Highlight );
							}
					}
				}

				// Use the underlying tool for resolving the small image.
				IToolBaseDesignerInfo underlyingTool = tool.UnderlyingTool;

				// Small image
				Image smallImage = tool.GetResolvedImage( true );
				// The transparency map comes from the underlying tool's manager when there is one,
				// otherwise from the tool's own manager.
				if ( smallImage != null )
				{
					IUltraToolbarsManagerDesignerInfo tmanager = null != underlyingTool ? underlyingTool.ToolbarsManager : tool.ToolbarsManager;

					// Set up the attributes for transparency.
					ImageAttributes attr = new ImageAttributes();
					attr.ClearColorKey();
					Color transparentColor;
					Color actualTransparentColor;
					// When a transparent color is reported, it is remapped to the actual
					// transparent color through the ImageAttributes used to draw.
					bool useTransparentColor = tmanager.GetTransparentColorMap( smallImage, false, DefaultableBoolean.True, out transparentColor, out actualTransparentColor );
					ColorMap[] remapTable = null;
					if ( useTransparentColor )
					{
						ColorMap map = new ColorMap();
						map.OldColor = transparentColor;
						map.NewColor = actualTransparentColor;
						remapTable = new ColorMap[]{map};
					}
					if ( remapTable != null && remapTable.Length > 0 )
						attr.SetRemapTable( remapTable );

					Size smallExtent = toolbarsManager.ImageSizeSmallResolved ;

					// The small image is centered in the icon column. For example, a column 24
					// wide and a 16 pixel image give an x offset of 4.
					Rectangle imageRect = new Rectangle( rect.X + ( rect.Width - smallExtent.Width ) / 2,  rect.Y +  ( rect.Height - smallExtent.Height ) / 2,
						smallExtent.Width, smallExtent.Height );					

					// A selected item in Office2000 gets a raised 3D border one pixel outside the
					// image rectangle. The rectangle is then shrunk back before drawing.
					if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected && toolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					{
						imageRect.Inflate( 1, 1 );
						ControlPaint.DrawBorder3D( e.Graphics, imageRect, Border3DStyle.RaisedOuter, Border3DSide.All );
						imageRect.Inflate( -1, -1 );
					}

					// If drawing with the image's own size as the source fails, the color key is
					// cleared and the draw is retried using the destination size as the source
					// rectangle.
					try
					{
						e.Graphics.DrawImage( smallImage, imageRect, 0, 0, smallImage.Width, smallImage.Height, GraphicsUnit.Pixel, attr );

					}
					catch ( Exception )
					{
						attr.ClearColorKey( );
						e.Graphics.DrawImage( smallImage, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel, attr );
					}
				}									

				// Popup tools get a right-pointing arrow in the reserved area. Magenta in the
				// arrow bitmap is remapped to the text color.
				if ( underlyingTool is IPopupToolBaseDesignerInfo )
				{
					Image arrow = toolbarsManager.GetArrowBitmap2( ArrowUIElement.ArrowOrientation.Right, ArrowUIElement.ArrowSize.Medium);
					ImageAttributes arrowAttributes = new ImageAttributes();

					Color arrowColor = Color.Empty;

					if ((e.State & DrawItemState.Selected) == DrawItemState.Selected &&
						toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
						arrowColor = SystemColors.HighlightText;
					else 
						// Dropdown arrows use the system text color.
						arrowColor = SystemColors.ControlText;

					// arrowColor is always a system text color here, never Magenta, so the remap
					// table is always set.
					if (arrowColor != Color.Magenta)
					{
						ColorMap[]  remapTable = new ColorMap[1];
						remapTable[0] = new ColorMap();
						remapTable[0].NewColor = arrowColor;
						remapTable[0].OldColor = Color.Magenta;
						arrowAttributes.SetRemapTable(remapTable);
					}

					// get arrowRect which is its destination
					Rectangle arrowRect = entireBounds;
					// The arrow occupies the rightmost optionsWidth pixels and is centered
					// vertically on the bitmap's own height.
					arrowRect.X = entireBounds.Right - optionsWidth;
					arrowRect.Width = optionsWidth;
					arrowRect.Y = arrowRect.Y +(arrowRect.Height - arrow.Size.Height)/2;
					arrowRect.Height = arrow.Size.Height;

					e.Graphics.DrawImage(arrow, arrowRect, 0, 0, arrowRect.Width, arrowRect.Height,
						GraphicsUnit.Pixel, arrowAttributes);

					IPopupToolBaseDesignerInfo popupTool = tool.PopupTool;
					if ( null != popupTool && popupTool.IsSegmentedDropDownArrowStyle )
					{
						if ( toolbarsManager.IsNonOffice2000Style )
						{
							Color dividerColor = Color.Empty;

							if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
							{
								dividerColor = toolbarsManager.StyleResolved == ToolbarStyle.Office2003
									? XPItemColor.HighlightBorder : toolbarsManager.MSColors.ToolBorderHighlight;
							}
							else
							{
								dividerColor = SystemColors.ControlDark;
							}

							outlinePen = Infragistics.Win.Utilities.CreatePen( dividerColor );

							e.Graphics.DrawLine( outlinePen, new Point( arrowRect.Left - 8, entireBounds.Top + 1 ), new Point( arrowRect.Left - 8, entireBounds.Bottom - 2 ));
							
							outlinePen.Dispose();
						}
						else
						{
							Color dividerColorDark   = Color.Empty;
							Color dividerColorBright = Color.Empty;
												
							dividerColorBright = SystemColors.ControlLightLight;
                                
							dividerColorDark = SystemColors.ControlDark;

							outlinePen = Infragistics.Win.Utilities.CreatePen( dividerColorDark );

							e.Graphics.DrawLine( outlinePen, new Point( arrowRect.Left - 9, entireBounds.Top ), new Point( arrowRect.Left - 9, entireBounds.Bottom - 2 ));

							outlinePen.Color = Infragistics.Win.Utilities.GetNonSystemColor( dividerColorBright );

							e.Graphics.DrawLine( outlinePen, new Point( arrowRect.Left - 8, entireBounds.Top ), new Point( arrowRect.Left - 8, entireBounds.Bottom - 2 ));

							outlinePen.Dispose();
						}
					}
					
				}


				// The StringFormat is created only on the text branch, so it is disposed here
				// rather than after the separator branch.
				if ( format != null )
					format.Dispose( );
	
			}//end else - separator
		}

		#endregion // ProcessDrawItem

		#region ProcessMeasureItem

		/// <summary>
		/// Convenience overload that uses the form's font as the measuring font.
		/// </summary>
		internal static void ProcessMeasureItem(IUltraToolbarsManagerDesignerInfo toolbarsManager, Form form, object sender, MeasureItemEventArgs e)
		{
			ProcessMeasureItem( toolbarsManager, form.Font, sender, e );
		}
		/// <summary>
		/// Item height is the larger of the small image height and the "Wg" text height, plus twice
		/// the top and bottom padding, plus twice the border thickness, plus 1. For example, image
		/// 16, text 15, padding 2 and border 1 give 16+4+2+1 = 23.
		/// </summary>
		internal static void ProcessMeasureItem( IUltraToolbarsManagerDesignerInfo toolbarsManager, Font baseFont, object sender, MeasureItemEventArgs e )
		{
			AppearanceData textMetricsData = new AppearanceData( );
			Size textMetricsSize = toolbarsManager.MeasureString( ref textMetricsData, baseFont, "Wg" );
			e.ItemHeight = Math.Max( toolbarsManager.ImageSizeSmallResolved.Height, textMetricsSize.Height ) 						
				+ 2*toolbarsManager.Metrics.MenuitemPaddingTopBottom
				+ 2*toolbarsManager.Metrics.MenuItemBorderThickness;


			// One pixel is added on top. ProcessDrawItem trims one pixel from the height of its
			// drawing rectangles.
			e.ItemHeight += 1;
		}

		#endregion // ProcessMeasureItem

		#region ShowDialog

		/// <summary>
		/// Chooses how to show a modal dialog. First the customize dialog, when useCustomizer is
		/// set and one exists. Then ownership by DockWithinContainer when the manager has no site.
		/// Then the site's IUIService. Otherwise an unowned ShowDialog, which also covers a
		/// siteless manager without a container.
		/// </summary>
		internal static DialogResult ShowDialog( IUltraToolbarsManagerDesignerInfo manager, Form dialog, bool useCustomizer )
		{
			if ( useCustomizer && manager.CustomizeDialog != null )
				return manager.CustomizeDialog.ShowDialog( dialog );

			// Without a site, use the IWin32Window interface to display the dialogs.
			if ( null == manager.Site && manager.DockWithinContainer != null )
				return dialog.ShowDialog( manager.DockWithinContainer );

			// Use the UIService to show the dialog if it is available.
			System.Windows.Forms.Design.IUIService uiService = manager.Site == null ? null : manager.Site.GetService( typeof( System.Windows.Forms.Design.IUIService ) ) as System.Windows.Forms.Design.IUIService;
			if ( uiService != null )
				return uiService.ShowDialog( dialog );

			return dialog.ShowDialog();
		}

		#endregion // ShowDialog

		#region IsPointOverControl

		/// <summary>
		/// Returns whether the specified point (in screen coordinates) is over the specified contol. This is irrespective
		/// of Z order of the control.
		/// </summary>
		internal static bool IsPointOverControl( Control control, Point screenPt )
		{
			// The handle check comes first, so controls without a handle return false before
			// PointToClient runs. The test uses DisplayRectangle in client coordinates.
			return null != control && control.IsHandleCreated && control.DisplayRectangle.Contains( control.PointToClient( screenPt ) );
		}

		#endregion // IsPointOverControl
		
		#endregion // Refactored Handle*** Methods

		#region ToolbarsManagerTypeDescriptorContext class

		/// <summary>
		/// Minimal type descriptor context whose Instance is the tool. It has no container and no
		/// property descriptor. OnComponentChanged does nothing, OnComponentChanging returns false,
		/// and services are resolved through the manager's Site.
		/// </summary>
		internal class ToolbarsManagerTypeDescriptorContext : ITypeDescriptorContext
		{

			#region Private Vars

			/// <summary>
			/// The manager supplies services through its Site. The tool is returned as the context
			/// Instance.
			/// </summary>
			private IUltraToolbarsManagerDesignerInfo manager = null;
			private IToolBaseDesignerInfo				tool = null;

			#endregion //Private Vars

			#region Constructor

			public ToolbarsManagerTypeDescriptorContext( IUltraToolbarsManagerDesignerInfo manager, IToolBaseDesignerInfo tool )
			{
				this.manager = manager;
				this.tool	 = tool;
			}

			#endregion //Constructor

			#region ITypeDescriptorContext Members

			IContainer ITypeDescriptorContext.Container
			{
				get 
				{ 
					return null;
				}
			}

			object ITypeDescriptorContext.Instance
			{
				get 
				{
					return tool;
				}
			}

			void ITypeDescriptorContext.OnComponentChanged()
			{
				
			}

			/// <summary>
			/// Returns false instead of raising a change notification.
			/// </summary>
			bool ITypeDescriptorContext.OnComponentChanging()
			{
				return false;
			}

			PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
			{
				get
				{ 
					return null;
				}
			}

			#endregion // ITypeDescriptorContext Members

			#region System.IServiceProvider Interface Implementation

			object System.IServiceProvider.GetService( Type serviceType )
			{
				return manager.Site.GetService( serviceType );
			}

			#endregion // System.IServiceProvider Interface Implementation
		}

		#endregion //ToolbarsManagerTypeDescriptorContext class

        #region TypeEditorContext class

        /// <summary>
        /// Acts as context, service provider and IWindowsFormsEditorService for ShowUITypeEditor.
        /// Requests for interfaces it implements are answered by itself. Everything else goes to
        /// the component's Site. Change notifications go to IComponentChangeService for the
        /// component. The drop-down methods do nothing, and ShowUITypeEditor only runs modal
        /// editors.
        /// </summary>
        private class TypeEditorContext : ITypeDescriptorContext,
            System.IServiceProvider,
            System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            #region Private Vars

            /// <summary>
            /// The component gives the Site for services and is the object named in change
            /// notifications. instance is the object whose property is edited, which can be
            /// different, such as an appearance.
            /// </summary>
            private IComponent component = null;

            private object instance = null;
            private PropertyDescriptor pd = null;
            
            private IComponentChangeService componentChangeService = null;

            #endregion //Private Vars

            #region Constructor

            internal TypeEditorContext(object instance, PropertyDescriptor pd, IComponent component)
            {
                this.instance = instance;
                this.pd = pd;
                this.component = component;
            }

            #endregion //Constructor

            #region Properties


            /// <summary>
            /// Resolved lazily and cached. A null result is not cached, so the service is queried
            /// again on the next access.
            /// </summary>
            private IComponentChangeService ComponentChangeService
            {
                get
                {
                    if (this.componentChangeService == null)
                    {
                        componentChangeService = ((System.IServiceProvider)this).GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    }
                    return this.componentChangeService;
                }
            }

            #endregion //Properties

            #region ITypeDescriptorContext Members

            IContainer ITypeDescriptorContext.Container
            {
                get
                {
                    // Without a component or a site there is no container, and null is returned.
                    if (this.component == null || this.component.Site == null)
                        return null;

                    return this.component.Site.Container;
                }
            }

            object ITypeDescriptorContext.Instance
            {
                get
                {
                    return this.instance;
                }
            }

            void ITypeDescriptorContext.OnComponentChanged()
            {
                if (this.ComponentChangeService != null)
                {
                    // Change notifications name only the component. Member, old and new values are
                    // passed as null.
                    this.ComponentChangeService.OnComponentChanged(this.component, null, null, null);
                }
            }

            bool ITypeDescriptorContext.OnComponentChanging()
            {
                if (this.ComponentChangeService != null)
                {
                    this.ComponentChangeService.OnComponentChanging(this.component, null);
                }
                // Always allows the change, whether or not a change service was found.
                return true;
            }

            PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
            {
                get
                {
                    return this.pd;
                }
            }

            #endregion // ITypeDescriptorContext Members

            #region System.IServiceProvider Interface Implementation

            object System.IServiceProvider.GetService(Type serviceType)
            {
                object service = null;

                // Interface requests this class satisfies are answered with itself. For example,
                // IWindowsFormsEditorService returns this context. A class type, even this class's
                // own, is not an interface and goes to the site.
                if (serviceType.IsAssignableFrom(this.GetType()) && serviceType.IsInterface)
                    service = this;

                if (service == null && this.component.Site != null)
                    service = this.component.Site.GetService(serviceType);

                return service;
            }

            #endregion // System.IServiceProvider Interface Implementation

            #region Members of System.Windows.Forms.Design.IWindowsFormsEditorService

            void System.Windows.Forms.Design.IWindowsFormsEditorService.CloseDropDown() 
            {
                // Do nothing
            }

            void System.Windows.Forms.Design.IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control) 
            {
                // Do nothing
            }

            /// <summary>
            /// A modal editor's dialog is shown through IUIService when the site provides one, and
            /// otherwise unowned.
            /// </summary>
            System.Windows.Forms.DialogResult System.Windows.Forms.Design.IWindowsFormsEditorService.ShowDialog(System.Windows.Forms.Form dialog) 
            {
                System.Windows.Forms.Design.IUIService uiService = ((System.IServiceProvider)this).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;

                if(uiService != null)
                    return uiService.ShowDialog(dialog);

                return dialog.ShowDialog(null);
            }

            #endregion // Members of System.Windows.Forms.Design.IWindowsFormsEditorService
        }	

        #endregion // TypeEditorContext class

        /// <summary>
        /// Runs the UITypeEditor for one property of obj. Nothing happens when the property or
        /// editor is missing, or when the editor is not modal. After editing, the value is written
        /// back with SetValue only when it no longer equals the original by object.Equals.
        /// </summary>
        private static void ShowUITypeEditor(object obj, string propertyName, System.ComponentModel.IComponent component)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            PropertyDescriptor property = props[propertyName];

            if (property != null)
            {
                UITypeEditor editor = property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
                if (editor != null)
                {
                    // The same context object is passed as both context and service provider, so
                    // the editor finds IWindowsFormsEditorService through it.
                    ITypeDescriptorContext context = new TypeEditorContext(obj, property, component);

                    if (editor.GetEditStyle(context) == UITypeEditorEditStyle.Modal)
                    {
                        object propValue = property.GetValue(obj);
                        object value = editor.EditValue(context, context, propValue);
                        if (!object.Equals(value, propValue))
                            property.SetValue(obj, value);
                    }
                }
            }
        }		

        #region Infrastructure (from the old codebase)

        #region GetPlacementInfo

        /// <summary>
        /// Returns cached placement info for a tool definition, computing it with
        /// ToolPlacementInfo.CreatePlacementInfo the first time a ToolID is requested. A null
        /// definition gives null.
        /// </summary>
        internal static ToolPlacementInfo GetPlacementInfo(IToolDefinition toolDefinition)
        {
            if (null == toolDefinition)
                return null;

            if (null == toolPlacementTable)
                toolPlacementTable = new System.Collections.Hashtable();

            // The lookup uses the ToolID alone, so two definitions sharing an ID share one entry.
            ToolPlacementInfo info = toolPlacementTable[toolDefinition.ToolID] as ToolPlacementInfo;
            if ( null == info )
            {
                info = ToolPlacementInfo.CreatePlacementInfo(toolDefinition);
                toolPlacementTable.Add(toolDefinition.ToolID, info);
            }

            return info;
        }

        #endregion // GetPlacementInfo

        #region IsSameToolType

        /// <summary>
        /// Determines if a tool is the same type as a tool definition.
        /// </summary>
        /// <param name="tool">The tool to be compared to the tool definition</param>
        /// <param name="toolDefinition">The tool defintion to compare the tool with.</param>
        internal static bool IsSameToolType(IToolBaseDesignerInfo tool, IToolDefinition toolDefinition)
        {
            // Check for null tools and tool definitions.

            if (null == tool || null == toolDefinition)
                return false;

            // Built-in tool IDs map to exact tool types, so subclasses do not match. Any other ID
            // falls back to the ToolType recorded in that definition's placement info.
            if ( toolDefinition.ToolID == UltraToolbarsManager.BUTTON_TOOLID)
            {
                return tool.IsExactType(typeof(ButtonTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.COMBOBOX_TOOLID)
            {
                return tool.IsExactType(typeof(ComboBoxTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.CONTROLCONTAINER_TOOLID)
            {
                return tool.IsExactType(typeof(ControlContainerTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.FONTLIST_TOOLID)
            {
                return tool.IsExactType(typeof(FontListTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.LABEL_TOOLID)
            {
                return tool.IsExactType(typeof(LabelTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.LIST_TOOLID)
            {
                return tool.IsExactType(typeof(ListTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.MDIWINDOWLIST_TOOLID)
            {
                return tool.IsExactType(typeof(MdiWindowListTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.POPUPCOLORLIST_TOOLID)
            {
                return tool.IsExactType(typeof(PopupColorPickerTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.POPUPCONTROLCONTAINER_TOOLID)
            {
                return tool.IsExactType(typeof(PopupControlContainerTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.POPUPMENU_TOOLID)
            {
                return tool.IsExactType(typeof(PopupMenuTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.STATEBUTTON_TOOLID)
            {
                return tool.IsExactType(typeof(StateButtonTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.TEXTBOX_TOOLID)
            {
                return tool.IsExactType(typeof(TextBoxTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.TASKPANE_TOOLID)
            {
                return tool.IsExactType(typeof(TaskPaneTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.PROGRESSBAR_TOOLID)
            {
                return tool.IsExactType(typeof(ProgressBarTool));
            }
            else if ( toolDefinition.ToolID == UltraToolbarsManager.MASKEDEDIT_TOOLID)
            {
                return tool.IsExactType(typeof(MaskedEditTool));
            }
            else if (toolDefinition.ToolID == UltraToolbarsManager.POPUPGALLERY_TOOLID)
            {
                return tool.IsExactType(typeof(PopupGalleryTool));
            }
            else
            {
                // Unknown IDs go through the placement cache. Without placement info the result is
                // false.
                ToolPlacementInfo info = GetPlacementInfo( toolDefinition );

                if ( null == info )
                    return false;

                return tool.IsExactType( info.ToolType );
            }
        }

        #endregion // IsSameToolType

        #region IsToolDefinitionValid
        /// <summary>
        /// Determines if the definition is valid for the restrictions.
        /// </summary>
        internal static bool IsToolDefinitionValid( IToolDefinition toolDefinition, bool ensureVisibleOnMenus, 
			bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars, bool ensureVisibleOnRibbonGroup,
			bool ensureVisibleOnApplicationMenuArea, bool ensureVisibleOnQat, bool ensureDoesNotRequireOffice2007Support, TaskPaneFilterMode taskPaneFilterMode )
		{
            // When none of the five placement flags (menus, toolbars, vertical toolbars, ribbon
            // group, application menu area) is set, the method returns true without applying the
            // QAT, Office2007 or task pane checks. For example, with only ensureVisibleOnQat true
            // it returns true.
            if (!ensureVisibleOnMenus && !ensureVisibleOnToolbars && !ensureVisibleOnVerticalToolbars && !ensureVisibleOnRibbonGroup && !ensureVisibleOnApplicationMenuArea)
				return true;

			if ( null == toolDefinition )
				return false;

			// The flags are checked against cached placement info. A definition without placement
			// info is rejected.
			ToolPlacementInfo info = GetPlacementInfo( toolDefinition );

			if ( null == info )
				return false;

			// ensureVisibleOnApplicationMenuArea counts toward the early return above, but none of
			// the checks below tests it.
			if ( ensureVisibleOnMenus && !info.IsVisibleOnMenus )
				return false;

			if ( ensureVisibleOnToolbars && !info.IsVisibleOnToolbars )
				return false;

			if ( ensureVisibleOnVerticalToolbars && !info.IsVisibleOnVerticalToolbars )
				return false;

			if ( ensureVisibleOnRibbonGroup && !info.IsVisibleOnRibbonGroup )
				return false;

			if (ensureDoesNotRequireOffice2007Support && info.RequiresOffice2007Support)
				return false;

			if ( ensureVisibleOnQat && !info.IsVisibleOnQat )
				return false;

			// IsAssignableFrom counts TaskPaneTool subclasses as task pane tools for both filter
			// modes.
			switch ( taskPaneFilterMode )
			{
				case TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools:
					return ! typeof( TaskPaneTool ).IsAssignableFrom( info.ToolType );

				case TaskPaneFilterMode.OnlyIncludeTaskPaneTools:
					return typeof( TaskPaneTool ).IsAssignableFrom( info.ToolType );
			}

			// IgnoreTaskPaneInfo, and any other mode, skips the task pane test and accepts the
			// definition.
			return true;
		}
		#endregion // IsToolDefinitionValid

        #endregion //Infrastructure (from the old codebase)
    }
}
