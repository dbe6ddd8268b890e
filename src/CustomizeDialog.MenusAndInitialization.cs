using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A component editor which is used to design <see cref="UltraToolbarsManager"/> instances.
	/// </summary>
	public partial class CustomizeDialog : System.Windows.Forms.Form, Infragistics.Win.IOwnedForm
	{

		/// <summary>
		/// Copies the selected tool under a new key with the localized "copy of" prefix added once,
		/// then appends a number until the key is unused. If GetUniqueToolName finds nothing free,
		/// it returns an empty string and no tool is added.
		/// </summary>
		private void mnuCopyTool_Click( object sender, System.EventArgs e )
		{
			if ( this.SelectedTool == null )
			{
				return;
			}

			IToolBaseDesignerInfo newTool;
			newTool = this.SelectedTool.Clone(false);

			if ( newTool == null )
				return;

			// We have to make sure we follow those guidelines for the key for tools. For example, it has to 
			// start with a letter and only contain letters, digits and underscores.
			//
			string copyOfText = SR.GetString("CustomizeDlgCopyOf");
			string newKey = string.Empty;

			// A key that already starts with the prefix only gets a number appended, so copying a
			// copy gives "Copy of X1" rather than "Copy of Copy of X".
			if (newTool.Key.StartsWith(copyOfText))
				newKey = GetUniqueToolName(newTool.Key);
			else
				newKey = GetUniqueToolName(copyOfText + newTool.Key);

			if (newKey != null && newKey.Length > 0)
			{
				newTool.Key = newKey;
				// also increment the caption
				if (false == ToolbarsManagerUtilities.IsNullOrEmpty(newTool.SharedProps.Caption) && 
					!newTool.SharedProps.Caption.StartsWith(copyOfText))
					newTool.SharedProps.Caption = copyOfText + newTool.SharedProps.Caption;

				// The tool has to be in the manager's collection before ReloadToolsList runs,
				// because the list is rebuilt from that collection and the new tool is selected in
				// it.
				this.toolbarsManager.Tools.Add( newTool );

				// add it to the list of tools
				this.ReloadToolsList(newTool, true);

				this.toolCustomizer.OnNewToolAdded( newTool );
			}
		}

		private void mnuNewTool_Click( object sender, System.EventArgs e )
		{
			this.cmdNewTool_Click( this.cmdNewTool, System.EventArgs.Empty );
		}

		private void mnuDeleteTool_Click( object sender, System.EventArgs e )
		{
			this.cmdDeleteTool_Click( this.cmdDeleteTool, System.EventArgs.Empty );
		}

		/// <summary>
		/// For an inherited tool, only the delete items are disabled and the method returns early,
		/// so mnuCopyTool keeps whatever state it had from the last popup.
		/// </summary>
		private void contextMenuTools_Popup( object sender, System.EventArgs e )
		{
			if ( this.SelectedTool == null )
			{
				this.mnuCopyTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
				return;
			}

			// We need to enable/disable the items according to if we can perform this function
			//
			if (SelectedTool.InheritedResolved)
			{
				cmdDeleteTool.Enabled = false;
				mnuDeleteTool.Enabled = false;
				return;
			}

			this.mnuCopyTool.Enabled = true;
			this.mnuDeleteTool.Enabled = true;
		}

		private void contextMenuToolbars_Popup( object sender, System.EventArgs e )
		{
			this.mnuDeleteToolbar.Enabled = this.cmdDeleteToolbar.Enabled;
			this.mnuRenameToolbar.Enabled = this.cmdRenameToolbar.Enabled;
			this.mnuResetToolbar.Enabled =  this.cmdResetToolbar.Enabled;
		}

		private void mnuNewToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdNewToolbar_Click( this.cmdNewToolbar, System.EventArgs.Empty );
		}

		private void mnuRenameToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdRenameToolbar_Click( this.cmdRenameToolbar, System.EventArgs.Empty );
		}

		private void mnuDeleteToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdDeleteToolbar_Click( this.cmdDeleteToolbar, System.EventArgs.Empty );
		}

		private void mnuResetToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdResetToolbar_Click( this.cmdResetToolbar, System.EventArgs.Empty );
		}

		private void contextMenuImport_Popup(object sender, System.EventArgs e)
		{
			// if we don't have a form main menu or we don't have
			// a main menu then we can't import anything
			this.mnuImportMenus.Enabled	= this.toolbarsManager.DockWithinContainer != null &&
										  this.toolbarsManager.FormMainMenu != null;

			// if we don't have toolbar controls we cannot import toolbars
			this.mnuImportToolbars.Enabled = this.toolbarsManager.DockWithinContainer != null &&
										     this.toolbarsManager.FormToolbarControls != null;
		}

		private void mnuImportMenus_Click(object sender, System.EventArgs e)
		{
			// import the main menu, and list its menu bar
			this.toolbarsManager.ImportMainMenu();
			this.InitToolbarList( null );
		}

		private void mnuImportToolbars_Click(object sender, System.EventArgs e)
		{
			// import the toolbar controls
			this.toolbarsManager.ImportToolbarControls();

			// The current toolbar selection is captured before InitToolbarList clears the list, so
			// the same toolbar is selected again afterwards; a null wrapper makes the first item
			// get selected instead.
			IUltraToolbarDesignerInfo toolbarToSelect = null;
			ToolbarListWrapper wrapper = this.lstToolbars.SelectedItem as ToolbarListWrapper;

			if ( wrapper != null )
				toolbarToSelect = wrapper.Toolbar;
			
			this.InitToolbarList( toolbarToSelect );
		}

		private void lstTools_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Delete )
			{
				this.DeleteTool();
			}
		}

		private void chEnabled_CheckedChanged( object sender, System.EventArgs e )
		{
			// This assumes a tool is selected; with no selection SelectedTool is null and this
			// line throws.
			this.SelectedTool.SharedProps.Enabled = this.chEnabled.Checked;
		}

		private void chVisible_CheckedChanged( object sender, System.EventArgs e )
		{
			this.SelectedTool.SharedProps.Visible = this.chVisible.Checked;
		}

		/// <summary>
		/// Text that is not a valid Int32 (empty, non-numeric or too large) sets the delay to 0 and
		/// rewrites the text to "0". The flag stops that rewrite from coming back into this
		/// handler.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_TextChanged( object sender, System.EventArgs e )
		{
			if ( this.ignoreSpinFadeDelayTextChanged )
				return;

			try
			{
				this.toolbarsManager.FloatingToolbarFadeDelay = Convert.ToInt32( this.spinFloatingToolbarFadeDelay.Text );
			}
			catch
			{
				this.toolbarsManager.FloatingToolbarFadeDelay = 0;

				// The flag is set before the text is assigned and cleared straight after, because
				// changing Text raises TextChanged again at once.
				this.ignoreSpinFadeDelayTextChanged = true;
				this.spinFloatingToolbarFadeDelay.Text = "0";
				this.ignoreSpinFadeDelayTextChanged = false;
			}
		}

		private void spinFloatingToolbarFadeDelay_ValueChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.FloatingToolbarFadeDelay = Convert.ToInt32( this.spinFloatingToolbarFadeDelay.Value );
		}

		private void opSmallImages_CheckedChanged( object sender, System.EventArgs e )
		{
			// Only the button being checked clears the other one. Unchecking one button leaves the
			// other as it is, so both can end up unchecked.
			if ( this.opSmallImages.Checked )
			{
				this.opLargeImages.CheckState = System.Windows.Forms.CheckState.Unchecked;
			}

			this.ProcessImageSizeChange( );
		}

		private void opLargeImages_CheckedChanged( object sender, System.EventArgs e )
		{
			if ( this.opLargeImages.Checked )
			{
				this.opSmallImages.CheckState = System.Windows.Forms.CheckState.Unchecked;
			}

			this.ProcessImageSizeChange( );
		}

		private void pnlBasicPropsInner_Resize( object sender, System.EventArgs e )
		{
			// center the radio buttons
			int width = this.opSmallImages.Width + this.opLargeImages.Width + 5;
			if ( width > this.lblImage.Width )
			{
				this.opSmallImages.Left = this.lblImage.Left;
			}
			else
			{
				this.opSmallImages.Left = this.lblImage.Left + ( this.lblImage.Width - width ) / 2;
			}
			this.opLargeImages.Left = this.opSmallImages.Right + 5;
		}

		/// <summary>
		/// Gets or sets the name of the style library to use for the ToolbarsManager that is being edited in this dialog.
		/// </summary>
		/// <seealso cref="UltraToolbarsManager.StyleLibraryName"/>
		/// <seealso cref="StyleSetName"/>
		[ LocalizedDescription("LD_P_StyleLibraryName")]
		[ LocalizedCategory("LC_Appearance")]
		[ DefaultValue("")]
		public string StyleLibraryName
		{
			get
			{
				return this.styleLibraryName;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null once a value
				// has been set.
				if ( null == value )
					value = string.Empty;

				// Only perform the look up if the new value does not match current
				if (value != this.styleLibraryName)
				{
					this.styleLibraryName = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the style set to use for the ToolbarsManager that is being edited in this dialog.
		/// </summary>
		/// <seealso cref="UltraToolbarsManager.StyleSetName"/>
		/// <seealso cref="StyleLibraryName"/>
		[ LocalizedDescription("LD_P_StyleSetName")]
		[ LocalizedCategory("LC_Appearance")]
		[ DefaultValue("")]
		public string StyleSetName
		{
			get
			{
				return this.styleSetName;
			}
			set
			{
				this.styleSetName = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the application styling is used for the ToolbarsManager that is being edited in this dialog.
		/// </summary>
		/// <seealso cref="UltraToolbarsManager.UseAppStyling"/>
		/// <seealso cref="UltraWinManager.UseAppStyling"/>
		[LocalizedDescription("LD_P_UseAppStyling")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get
			{
				return this.useAppStyling;
			}
			set
			{
				this.useAppStyling = value;
			}
		}

		private IToolBaseDesignerInfo SelectedTool
		{
			get
			{
				// The upper-bound check guards against a SelectedIndex that is stale after Items
				// changed. Null means no selection or an item that is not a ToolWrapper.
				if ( this.lstTools.SelectedIndex < 0 )
					return null;

				if ( this.lstTools.SelectedIndex >= this.lstTools.Items.Count )
					return null;

				ToolWrapper wrapper = this.lstTools.Items[this.lstTools.SelectedIndex] as ToolWrapper;

				if ( wrapper != null )
					return wrapper.Tool;

				return null;
			}
		}

		private bool SelectedToolHasUniqueProps
		{
			get
			{
				if ( this.SelectedTool == null )
					return false;

				// ButtonTool and LabelTool count only as exact types, so a type derived from
				// either one still reports unique props.
				if ( this.SelectedTool.IsExactType( typeof( ButtonTool ), typeof( LabelTool ) ) )
					return false;

				// every other tool has unique properties
				return true;
			}
		}

		internal List<System.Windows.Forms.Shortcut> ExcludedShortcuts { get; set; }

		internal void DisplayToolContextMenu( IToolBaseDesignerInfo tool, System.Drawing.Point point )
		{
			this.DisplayToolContextMenu( tool, point, Rectangle.Empty, DropDownPosition.AlignedOutside );
		}

		/// <summary>
		/// Displays context menu for the specified tool
		/// </summary>
		internal void DisplayToolContextMenu( IToolBaseDesignerInfo tool,
			System.Drawing.Point point, System.Drawing.Rectangle exclusionRect,
			DropDownPosition dropdownPosition )
		{
			// Only tools that are actually ToolBase instances get a menu; other designer-info
			// implementations are silently ignored.
			if ( null == tool )
			{
				return;
			}

			ToolBase toolBase = tool as ToolBase;

			if ( null != toolBase )
			{
				ToolCustomizer.DisplayToolContextMenu( toolBase, point, exclusionRect, dropdownPosition );
			}
		}

		/// <summary>
		/// Clearing AcceptButton and CancelButton while a tool is dragged stops Enter or Esc from
		/// closing the dialog in the middle of the drag. DragToolEnd puts both back to cmdClose.
		/// </summary>
		internal void DragToolStart()
		{
			this.AcceptButton = null;
			this.CancelButton = null;
		}

		internal void DragToolEnd()
		{
			this.AcceptButton = this.cmdClose;
			this.CancelButton = this.cmdClose;
		}

		internal bool IsPointInCurrentOpenSubForm( System.Drawing.Point point )
		{
			if ( this.currentOpenSubForm != null )
			{
				// The sub-form's Location and Size are used as given, so the point must be in the
				// same coordinate space as the sub-form's Location.
				System.Drawing.Rectangle rect = 
					new System.Drawing.Rectangle( this.currentOpenSubForm.Location, this.currentOpenSubForm.Size );
				return rect.Contains( point );
			}

			return false;
		}

		// When a tool is clicked in the design area, check to see if the tool that was hit 
		// is in the dialog's tools list. If it is then we select that item. Otherwise we 
		// select the AllTools category and select the tool if it's present there.
		// 
		internal void OnNewCustomizeToolSelected( ToolBase tool, System.Drawing.Point mousePoint )
		{
			// A pending in-place edit of caption, category, key or shortcut is committed before
			// the selection moves to the clicked tool, so the edit applies to the tool that was
			// being edited.
			if ( ActiveEditType.None != this.activeEditType )
			{
				switch ( this.activeEditType )
				{
					case ActiveEditType.Caption:
						this.UpdateSelectedToolCaption();
						break;
					case ActiveEditType.Category:
						this.UpdateSelectedToolCategory(true);
						break;
					case ActiveEditType.Key:
						this.UpdateSelectedToolKey();
						break;
					case ActiveEditType.Shortcut:
						this.UpdateSelectedToolShortcut(true);
						break;
				}	
			}

			if ( this.designMode )
			{
				if ( null != tool )
				{
					// The search uses the root tool, because the list holds root tools and
					// instances on toolbars share its key.
					int index = CustomizeDialog.FindToolInListBox( tool.SharedProps.RootTool, this.lstTools );

					if ( index > -1 )
					{
						// if the tool is in the resolved list, select it
						this.lstTools.SelectedIndex = index;
						return;
					}
					else
					{
						// if the tool isn't in the resolved list and the category isn't set to
						// all tools, try selecting the tool from the global list
						CategoryWrapper catWrapper = null;

						if ( null != this.coCategories.SelectedItem )
							catWrapper = this.coCategories.SelectedItem.DataValue as CategoryWrapper;

						if ( null == catWrapper ||
							CategoryType.AllCommands != catWrapper.Type )
						{
							int catIndex = DesignerUtilities.FindCategoryInListControl(
								CategoryType.AllCommands, string.Empty, this.coCategories );

							if ( catIndex > -1 )
							{
								// Changing the category repopulates lstTools, so the tool is
								// searched for a second time after the switch.
								this.coCategories.SelectedIndex = catIndex;

								index = CustomizeDialog.FindToolInListBox( tool.SharedProps.RootTool, this.lstTools );

								if ( index > -1 )
								{
									// if the tool is in the resolved list, select it
									this.lstTools.SelectedIndex = index;
									return;
								}
							}							
						}
					}
				}
			}
			else
			{
				this.selectedCustomizeTool = tool;
				this.selectedCustomizeToolPoint = mousePoint;

				if ( null != tool )
				{
					// At run time, clicking a tool on a toolbar clears the commands-list
					// selection, so the description button then applies to the clicked tool. A
					// null tool leaves the description button enabled only if a command is still
					// selected.
					this.lstCommands.SelectedIndex = -1;

					this.cmdModifySelection.Enabled = true;
					this.cmdCommandDescription.Enabled = true;
				}	
				else
				{
					this.cmdModifySelection.Enabled = false;
					this.cmdCommandDescription.Enabled = ( this.lstCommands.SelectedIndex > -1 );
				}
			}
		}

		// Select the toolbar in the toolbars list when the toolbar 
		// in the design area is clicked.
		// 
		internal void OnToolbarClicked( IUltraToolbarDesignerInfo clickedToolbar )
		{
			for ( int i = 0; i < this.lstToolbars.Items.Count; i++ )
			{
				ToolbarListWrapper wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;
				
				if ( wrapper != null && 
					wrapper.Toolbar == clickedToolbar )
				{
					this.lstToolbars.SelectedIndex = i;
					return;
				}
			}
		}

		// Populate the lists only when the toolbars manager is initialized.
		// 
		internal void OnToolbarsManagerInitialized( IUltraToolbarsManagerDesignerInfo manager )
		{
			this.ReloadToolsList( this.SelectedTool, true );
		}

		/// <summary>
		/// Selects the tool's category and then the tool. The return value is the tool's index in
		/// lstTools, or -1 if the category or the tool cannot be found.
		/// </summary>
		internal int ReSyncToolAndCategoryLists( IToolBaseDesignerInfo tool )
		{
			string toolCategory = tool.SharedProps.Category;
			
			// Get the list of tools from the 0'th category if there 
			// is no selected category.
			//
			if ( this.coCategories.SelectedIndex < 0 )
				this.coCategories.SelectedIndex = 0;

			int catIndex = -1;
			int toolIndex = -1;

			if ( toolCategory != null && toolCategory.Length > 0 )
			{
				catIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, toolCategory, this.coCategories );

				this.coCategories.SuspendLayout( );
				this.lstTools.SuspendLayout( );
				this.pgTools.SuspendLayout( );

				// An unknown category means the tool was given a new category name. The combo is
				// reloaded so that the new category appears. Deselecting first keeps the property
				// grid from pointing at a stale tool while the items are cleared.
				if ( catIndex < 0 )
				{
					this.coCategories.Items.Clear( );

					// Need to call OnToolDeselected to prevent various NullReferenceExceptions
					this.OnToolDeselected();

					DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.coCategories, true, true );

					catIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, toolCategory, this.coCategories );
				}

				if ( catIndex > -1 )
				{
					if ( this.coCategories.SelectedIndex != catIndex )
						this.coCategories.SelectedIndex = catIndex;
					else
					{
						// Setting SelectedIndex to its current value raises no change event, so
						// going through -1 forces the category handler to rebuild lstTools.
						this.coCategories.SelectedIndex = -1;
						// This will force updating of the tool list.
						this.coCategories.SelectedIndex = catIndex;
					}

					toolIndex = CustomizeDialog.FindToolInListBox( tool, this.lstTools );

					if ( toolIndex > -1 )
					{
						this.lstTools.SelectedIndex = toolIndex;
						// The property grid wouldn't show up because setting SelectedIndex
						// is a nop when the tool is already selected.
						//
						this.OnToolSelected( );
					}
				}

				this.pgTools.ResumeLayout( );
				this.lstTools.ResumeLayout( );
				this.coCategories.ResumeLayout( );

				// Layout is resumed in the reverse order it was suspended; both return paths
				// resume every control they suspended.
				return toolIndex;
			}
			else if ( toolCategory == null || toolCategory.Length == 0 )
			{
				catIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.UnassignedCommands, string.Empty, this.coCategories );

				// Uncategorized tools are found under the unassigned category; if the combo does
				// not list it, nothing is selected.
				if ( catIndex < 0 )
					return -1;
				
				this.coCategories.SuspendLayout( );
				this.lstTools.SuspendLayout( );

				// select the category
				if ( this.coCategories.SelectedIndex != catIndex )
					this.coCategories.SelectedIndex = catIndex;
				else
				{
					this.coCategories.SelectedIndex = -1;
					this.coCategories.SelectedIndex = catIndex;
				}

				toolIndex = CustomizeDialog.FindToolInListBox( tool, this.lstTools );

				if ( toolIndex > -1 )
					this.lstTools.SelectedIndex = toolIndex;
				
				this.lstTools.ResumeLayout( );
				this.coCategories.ResumeLayout( );

				return toolIndex;
			}

			return -1;
		}

		private void ApplySettingsFromRegistry()
		{
			try
			{
				// enclose in a try block in case we can't read the registry
				string str = Microsoft.Win32.Registry.CurrentUser.Name;
				// The assert is done only when Utilities.CanAssert reports it is allowed. Any
				// failure here, including a denied permission or an unreadable value, is swallowed
				// by the empty catch and leaves the defaults in place.
				RegistryPermission perm = new RegistryPermission(RegistryPermissionAccess.AllAccess, str);

				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();

				// get the subkey under HKEY_CURRENT_USER for this user
				Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( CustomizeDialog.REG_KEY );

				if ( regKey != null )
				{
					// set the location and size of the dialog to the settings from the registry
					this.Location = new System.Drawing.Point( Convert.ToInt32( regKey.GetValue( "DialogX", this.Location.X ) ), Convert.ToInt32( regKey.GetValue( "DialogY", this.Location.Y ) ) );

					// only set the size and split positions if we are in designer mode
					if ( this.designMode )
					{
						// load the width and height from the registry
						this.Size = new System.Drawing.Size( Convert.ToInt32( regKey.GetValue( "DialogWidth", 440 ) ), Convert.ToInt32( regKey.GetValue( "DialogHeight", 488 ) ) );

						this.spTools.SplitPosition = Convert.ToInt32( regKey.GetValue( "ToolsSplitterPosition", this.spTools.SplitPosition ) );
						this.spToolbars.SplitPosition = Convert.ToInt32( regKey.GetValue( "ToolbarsSplitterPosition", this.spToolbars.SplitPosition ) );

						// load which props tab was last selected
						bool basicSelected = Convert.ToBoolean( regKey.GetValue( "BasicProps", true ) );
						// Select the tab by using SelectedTab property rather than SelectedTabIndex property since it
						// doesn't activate the tab if the control doesn't have focus.
						// 
						if ( basicSelected )
							this.tabProps.SelectedTab = this.tabProps.Tabs[ 0 ];
						else
							this.tabProps.SelectedTab = this.tabProps.Tabs[ 1 ];

						// load the sort state
						this.mnuSortTools.Checked = Convert.ToBoolean( regKey.GetValue( "SortTools", false ) );
						this.lstTools.Sorted = this.mnuSortTools.Checked;
					}
					else
					{
						// load the sort state
						this.mnuSortCommands.Checked = Convert.ToBoolean( regKey.GetValue( "SortCommands", false ) );
						this.lstCommands.Sorted = this.mnuSortCommands.Checked;
					}


					// Ensure that the entire dialog is fully in view at all times,
					// we achieve this by manually calculating the working area, and than verifying
					// if the top left corner, bottom left corner, and bottom right corner of the
					// form are in view. If it isn't than we preform the appripriate modifications
					// to bring it back in view
					//
					Rectangle workingArea = SystemInformation.WorkingArea;
					// Only the right and bottom overflow are corrected first, then the left and
					// top. For a form larger than the working area, this order leaves the top-left
					// corner visible and lets the form overflow to the right and bottom.
					if (!workingArea.Contains(this.Bounds))
					{
						// Determine if the width and height of the form are bigger than
						// the working area
						if (workingArea.Right < this.Right)
						{
							this.Left = workingArea.Right - this.Width;
						}
						if (this.Left < workingArea.Left)
						{
							this.Left = workingArea.Left;
						}

						// Determine if the top and bottom of the form are in view
						if (workingArea.Bottom < this.Bottom)
						{
							this.Top = workingArea.Bottom - this.Height;
						}
						if (this.Top < workingArea.Top)
						{
							this.Top = workingArea.Top;
						}
					}

					regKey.Close();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Asks for confirmation, then removes the selected tool from the manager and from the
		/// list. The selection moves to the same index, or to the new last item when the deleted
		/// tool was last.
		/// </summary>
		private void DeleteTool()
		{
			if ( this.SelectedTool == null )
			{
				this.cmdDeleteTool.Enabled = false;
				return;
			}

			// prompt to be sure
			string text = SR.GetString("CustomizeConfirmToolDelete", this.SelectedTool.Key );
			System.Windows.Forms.DialogResult result = Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( 
				this, text, SR.GetString("CustomizeConfirmToolDeleteTitle"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question );

			if ( result == System.Windows.Forms.DialogResult.OK )
			{
				// Remove it from the tools collection
				if ( this.SelectedTool is IPopupToolBaseDesignerInfo )
					( (IPopupToolBaseDesignerInfo )this.SelectedTool ).ClosePopup();
				
				this.toolbarsManager.Tools.Remove( this.SelectedTool );
				if ( popupMenuDesigner != null )
					popupMenuDesigner.OnToolDeleted( SelectedTool );

				// remove it from the list
				int index = this.lstTools.SelectedIndex;
				this.lstTools.Items.RemoveAt( this.lstTools.SelectedIndex );

				// Example: with 5 items, deleting index 4 leaves 4 items, so index + 1 = 5 > 4 and
				// the selection falls back to index 3.
				if ( index + 1 <= this.lstTools.Items.Count )
				{
					this.lstTools.SelectedIndex = index;
				}
				else if ( this.lstTools.Items.Count > 0 )
				{
					this.lstTools.SelectedIndex = this.lstTools.Items.Count - 1;
				}
			}
		}

		private static int FindToolInListBox( IToolBaseDesignerInfo tool, System.Windows.Forms.ListBox listBox )
		{
			if ( tool == null )
				return -1;

			for ( int i = 0; i < listBox.Items.Count; i++ )
			{
				ToolWrapper wrapper = null;

				wrapper = listBox.Items[i] as ToolWrapper;

				// Tools are matched by key, not by reference, so a different instance with the
				// same key also counts as a match.
				if ( wrapper != null && wrapper.Tool.Key.Equals( tool.Key ) )
				{
					return i;
				}
			}

			return -1;
		}

		private int FindToolbarInToolbarList( IUltraToolbarDesignerInfo toolbar )
		{
			if ( toolbar == null )
				return -1;

			for ( int i = 0; i < this.lstToolbars.Items.Count; i++ )
			{
				ToolbarListWrapper wrapper = null;

				wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;

				if ( wrapper != null && wrapper.Toolbar.Equals( toolbar ) )
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns baseName if it is non-empty and unused; otherwise returns the first baseName + n
		/// for n from 1 to 4999 that is unused. For example, when "Tool" and "Tool1" exist, it
		/// returns "Tool2". An empty or null base still gets a number appended ("1", "2"...). If
		/// every candidate is taken, an empty string is returned and callers must check for it.
		/// </summary>
		private string GetUniqueToolName( string baseName )
		{
			if (null != baseName && baseName.Length > 0 && false == this.toolbarsManager.Tools.Exists(baseName))
				return baseName;

			string tmp = baseName;
			for ( int i = 1; i < 5000; i ++ )
			{
				if (false == this.toolbarsManager.Tools.Exists(tmp + i.ToString()))
				{
					tmp += i.ToString();
					return tmp;
				}
			}

			return string.Empty;
		}

		private void InitDialogFields()
		{
			// initialize the image pickers
			this.imageSelectionControl1.Initialize( this.toolbarsManager, null, true, null );
			this.imageSelectionControl2.Initialize( this.toolbarsManager, null, false, null );

			this.InitShortcutsList();
			this.InitToolbarList( null );
			this.InitCategoryAndToolsLists();
			this.InitCommandsTabFields();
			this.InitOptionsTabFields();

			// Initialize the menu items
			this.mnuSortCommands.Text = SR.GetString("CustomizeDialogContextMenuSortCommandsLiteral");
			this.mnuSortTools.Text = SR.GetString("CustomizeDialogContextMenuSortToolsLiteral");
		}

		/// <summary>
		/// Initializes the items and properties for the left (toolbar) list.
		/// </summary>
		/// <param name="toolbarToSelect">The toolbar to select after initialization. This should be <b>null</b> if the first item should be selected</param>
		private void InitToolbarList( IUltraToolbarDesignerInfo toolbarToSelect )
		{
			try
			{
				// loadingToolbarList marks list events raised during the rebuild; it is reset in
				// finally, so an exception cannot leave it set.
				this.loadingToolbarList = true;

				// invalidate the toolbar list
				this.lstToolbars.BeginUpdate();
				this.lstToolbars.SelectedIndex = -1;
				this.lstToolbars.Items.Clear();

				// add the toolbars to the list
				foreach (IUltraToolbarDesignerInfo toolbar in this.toolbarsManager.Toolbars)
				{
					// In design mode all toolbars are listed; otherwise only those
					// whose ShowInToolbarList is true.
					// 
					if ( this.designMode || toolbar.ShowInToolbarList )
					{
						// An MdiMerge toolbar is not shown in the list unless it has
						// non-Merge counterparts, in which case the counterparts will be shown
						//
						if ( this.designMode || ! toolbar.IsHiddenByMdiMerge && ( !toolbar.IsMdiMergeToolbar || toolbar.UnderlyingToolbar != null ) )
						{
							ToolbarListWrapper wrapper = new ToolbarListWrapper(toolbar);
							this.lstToolbars.Items.Add(wrapper, toolbar.Visible ? CheckState.Checked : CheckState.Unchecked);
						}
					}
				}

				if ( this.lstToolbars.Items.Count > 0 )
				{
					if ( toolbarToSelect != null )
					{
						// Due to a bug in the check box list control setting the
						// SelectedIndex was not correctly updating the CheckState
						//
						this.SelectToolbarInToolbarList(toolbarToSelect, true);
					}
					else
						this.lstToolbars.SelectedIndex = 0;
				}
			}
			finally
			{
				this.loadingToolbarList = false;

				// in some cases, we might fail here due to the lst box not being
				// updated. However, EndUpdate is called by AddRange, so in that case
				// the BeginUpdate is not critical - just don't want to stop the
				// normal processing of the control..the exception will be trapped through
				// the control's exception handler so it would otherwise interfere with the
				// forward progress of the customize dialog
				try
				{
					// EndUpdate is wrapped so that a failure there cannot escape the finally block
					// and mask an exception already in flight.
					this.lstToolbars.EndUpdate();
				}
				catch
				{
				}
			}
		}

		private void InitCategoryAndToolsLists()
		{
			// Categories and tools are listed only in design mode; the run-time dialog uses the
			// Commands tab lists instead.
			if ( ! this.designMode )
				return;

			// invalidate the category and tool lists
			this.coCategories.Items.Clear();
			this.lstTools.Items.Clear();

			// initialize the category list box
			DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.coCategories, true, true );

			// set the selected category
			this.coCategories.SelectedIndex = DesignerUtilities.FindCategoryInListControl(CategoryType.AllCommands, string.Empty, this.coCategories);
		}

		private void InitCommandsTabFields()
		{
			if ( this.designMode )
				return;

			// invalidate the lists
			this.lstCategories.Items.Clear();
			this.lstCommands.Items.Clear();

			// load the control
			DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.lstCategories, true, true );

			// This assumes LoadCategoriesIntoControl added at least one item; with an empty list,
			// index 0 throws.
			this.lstCategories.SelectedIndex = 0;
		}

		private void InitOptionsTabFields()
		{
			// Rather than just checking the settings object, we'll check the component role to see if it's set.
			// This takes into account whether or not a style is overriding the value
			bool showMenusExpanded = true;

			// When the style resolves before the settings, a style value other than Default forces
			// the menu behaviour, so both full-menu checkboxes are hidden rather than showing a
			// setting they cannot change.
			if (this.toolbarsManager.GetResolutionOrder().UseStyleBefore)
			{
				// Check the ToolbarsManager's Style. This may override what the
				// setting property says.
				//
				object rolePropValue = this.toolbarsManager.GetComponentRoleProperty( "AlwaysShowMenusExpanded" );

				if ( rolePropValue is Infragistics.Win.DefaultableBoolean )
					showMenusExpanded = ((Infragistics.Win.DefaultableBoolean)rolePropValue) == DefaultableBoolean.Default;
			}

			if ( !showMenusExpanded )
			{
				// Hide the controls as the setting was forcibly set (via. the role prop Style)
				this.chAlwaysShowFullMenus.Visible = false;
				this.chShowFullMenusAfterShortDelay.Visible = false;
			}
			else
			{
				// If not set explicitly, then determine if it is set based upon the ShowFullMenusDelay property
				this.chAlwaysShowFullMenus.Checked = this.toolbarsManager.AlwaysShowMenusExpandedResolved;
				if (this.toolbarsManager.ShowFullMenusDelay > 0)
					this.chShowFullMenusAfterShortDelay.Checked = true;
			}

			// UseLargeImagesOnMenus
			this.chLargeIconsOnMenus.Checked = this.toolbarsManager.UseLargeImagesOnMenu;

			// UseLargeImagesOnToolbars
			this.chLargeIconsOnToolbars.Checked = this.toolbarsManager.UseLargeImagesOnToolbar;

			// ShowFontNamesInFont
			this.chFontNamesInFont.Checked = this.toolbarsManager.ShowFontNamesInFont;

			// ShowToolTips
			this.chShowToolTips.Checked = this.toolbarsManager.ShowToolTips;

			// ShowShortcutKeys
			chShowShortcutKeys.Checked = this.toolbarsManager.ShowShortcutsInToolTips;

			// The wider mask lets delays above seven digits be displayed, so assigning Value does
			// not fail against the default mask.
			if ( this.toolbarsManager.FloatingToolbarFadeDelay > 9999999 )
				this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";
			this.spinFloatingToolbarFadeDelay.Value = this.toolbarsManager.FloatingToolbarFadeDelay;

			//Initialize the combobox with the menuAnimation types
			this.coMenuAnimations.Items.Add( SR.GetString("CustomizeMenuAnimationNone") );
            this.coMenuAnimations.Items.Add( SR.GetString("CustomizeMenuAnimationRandom") );
			this.coMenuAnimations.Items.Add( SR.GetString("CustomizeMenuAnimationUnfold") );
			this.coMenuAnimations.Items.Add( SR.GetString("CustomizeMenuAnimationSlide") );
			this.coMenuAnimations.Items.Add( SR.GetString("CustomizeMenuAnimationFade") );

			//Initialize the combobox to the correct menu animation
			this.coMenuAnimations.SelectedIndex = (int)this.toolbarsManager.MenuAnimationStyle;
		}

		private void InitShortcutsList()
		{
			// Every Shortcut value is listed, including the first one, which becomes the initial
			// selection.
			System.Array shortcuts = System.Enum.GetValues( typeof( System.Windows.Forms.Shortcut ) );
			int count = shortcuts.GetLength(0);

			// add each shows to the combo box
			for ( int i = 0; i < count; i++ )
				this.coShortcut.Items.Add( 
					new ShortcutWrapper( (System.Windows.Forms.Shortcut) shortcuts.GetValue( i ) ) );

			this.coShortcut.SelectedIndex = 0;
		}

		private void OnDrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e )
		{
			DesignerUtilities.ProcessDrawItem(this.toolbarsManager, this, sender, e);
		}

		private void OnMeasureItem( object sender, System.Windows.Forms.MeasureItemEventArgs e )
		{
			DesignerUtilities.ProcessMeasureItem(this.toolbarsManager, this, sender, e);
		}

		private void OnToolbarSubObjectPropChanged( System.Enum propertyId, object source )
		{
			if (propertyId is PropertyIds)
			{
				switch ((PropertyIds)propertyId)
				{
					case PropertyIds.Visible:
						// ignore calls while this dialog is still setting up
						// the toolbar initial state
						if (this.ignoreToolbarVisiblePropChange)
							break;

						// sync up the checked state with the visible property
						IUltraToolbarDesignerInfo toolbar = this.toolbarsManager.GetToolbarDesignerInfo( source );
						if ( null != toolbar )
						{
							// The check state is applied to the selected row, not to the row of
							// the toolbar that changed, so this relies on the changed toolbar
							// being the selected one.
							this.lstToolbars.SetItemChecked( this.lstToolbars.SelectedIndex, toolbar.Visible );
						}
						break;

					case PropertyIds.IsMainMenuBar:
						toolbar = this.toolbarsManager.GetToolbarDesignerInfo( source );
						if ( null != toolbar && toolbar.IsMainMenuBar )
						{
							this.lstToolbars.SetItemChecked( this.lstToolbars.SelectedIndex, toolbar.Visible );
						}
						break;

					case PropertyIds.Text:
						IUltraToolbarDesignerInfo toolbarProps = this.toolbarsManager.GetToolbarDesignerInfo(source);
						if ( null != toolbarProps )
							this.lstToolbars.Refresh();
						break;
					default:
						break;
				}
			}
		}

		private void OnToolSubObjectPropChanged( System.Enum propertyId, object source )
		{
			if ( propertyId is PropertyIds )
			{
				switch ((PropertyIds)propertyId)
				{
					case PropertyIds.Category:
						if ( this.ignoreCategoryPropChange )
							return;

						// find the tool and select it
						IToolBaseDesignerInfo tool = this.SelectedTool;
						if ( null != tool )
						{
							// Categories are compared case-insensitively with the current culture,
							// so a change of case alone does not move the tool to another list.
							if ( string.Compare( tool.SharedProps.Category, this.coCategories.Text, true, System.Globalization.CultureInfo.CurrentCulture ) != 0 )
							{
								int toolIndex = this.ReSyncToolAndCategoryLists( tool );

								// select the tool
								this.lstTools.SelectedIndex = toolIndex;

								// Focus is not moved while the category combo's own selection
								// handler is running, so that handler's focus is left as it is.
								if ( ! this.isInCategorySelectionChanged )
									ToolbarsManagerUtilities.FocusControl( this.lstTools );
							}
						}
						break;

					case PropertyIds.Text:
						
						this.lstTools.Refresh();
						break;

					case PropertyIds.CustomizerCaption:
						this.ReloadToolsList( this.SelectedTool, true );
						break;

					// Caption, key and customizer caption can change a tool's sort position and
					// its text, so the whole list is rebuilt rather than just repainted.
					case PropertyIds.Caption:
						this.ReloadToolsList( this.SelectedTool, true );
						break;

					case PropertyIds.Key:
						this.ReloadToolsList( this.SelectedTool, true );
						break;

					case PropertyIds.DropDownArrowStyle:
						this.lstTools.Refresh();
						break;
				}
			}
			else if ( propertyId is AppearancePropIds )
			{
				switch ((Infragistics.Win.AppearancePropIds)propertyId)
				{
					case Infragistics.Win.AppearancePropIds.Image:
						this.lstTools.Refresh();
						break;
				}
			}
		}

		private void OnToolContextMenuClick( object sender, ToolClickEventArgs e )
		{
			if ( this.popupMenuDesigner != null && this.tabMain.SelectedTab != null && this.tabMain.SelectedTab.Key == "PopupMenuDesigner" )
			{
				// call the popup menu designer 
				this.popupMenuDesigner.RefreshLists();
			}

			// notify whoever needs to know
			if ( this.OnToolContextMenuClicked != null )
				this.OnToolContextMenuClicked( this, System.EventArgs.Empty );
		}

		private void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
		{
			// reset the focus..only if it was set (due to being on the tools popup context menu)
			if ( e.Tool.OwnerIsToolbarsManager )
			{
				this.AcceptButton = this.cmdClose;
				this.CancelButton = this.cmdClose;

				if ( this.popupMenuDesigner != null && this.tabMain.SelectedTab != null && this.tabMain.SelectedTab.Key == "PopupMenuDesigner" )
				{
					// call the popup menu designer 
					this.popupMenuDesigner.RefreshLists();
				}
			}

			// notify whoever needs to know
			if ( this.OnToolContextMenuClosed != null )
				this.OnToolContextMenuClosed( this, System.EventArgs.Empty );
		}
	}
}
