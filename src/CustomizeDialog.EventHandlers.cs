/*
 * Event handlers for the toolbar customization dialog, which apply each user action directly to
 * the owning toolbars manager. Load sets the dialog up in one of two ways: the design-time version
 * keeps the Tools tab and toolbar property grid, and the run-time version keeps the Commands tab
 * and the usage-data reset. Closed saves the settings to the registry and restores the list boxes.
 * Tool drags begin in the list MouseDown handlers, which record the source list in
 * listBoxThatStartedToolDrag; form mouse events go to the manager while it holds capture, and
 * MouseUp re-runs the source list's selection handler and clears the field. Editors clear
 * AcceptButton on Enter and restore it on Leave, where they also commit the edit.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Microsoft.Win32;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinEditors;
using System.Text;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabs;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	#region CustomizeDialog class

	/// <summary>
	/// Provides the user interface for a toolbar customization form.
	/// </summary>
	public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
	{
		#region Color Scrollbar Event Handlers

		/// <summary>
		/// Moves the fade delay by 100 in either direction and clamps it to the range 0 to
		/// MaxValue. For example, with a value of 950 and a MaxValue of 1000, Next gives 1000
		/// rather than 1050; with a value of 60, Previous gives 0.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_EditorSpinButtonClick(object sender, SpinButtonClickEventArgs e)
		{
			object value = spinFloatingToolbarFadeDelay.Value;
			object maxValue = this.spinFloatingToolbarFadeDelay.MaxValue;

			// A value that is not IConvertible, including null, counts as 0, so a cleared editor
			// steps from 0.
			int val=    value is IConvertible ? ((IConvertible)value).ToInt32(null) : 0;
			int maxVal= maxValue is IConvertible ? ((IConvertible)maxValue).ToInt32(null) : 0;

			if (e.ButtonType == SpinButtonItem.Next)
			{
				if ((val + 100) > maxVal)
				{
					this.spinFloatingToolbarFadeDelay.Value = maxVal;
				}
				else
				{
					// Once the new value is above 9999999, the input mask is widened to nine
					// digits before Value is assigned; this handler never narrows it again.
					if ((val + 100) > 9999999)
					{
						this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";
					}
					this.spinFloatingToolbarFadeDelay.Value = val + 100;
				}
			}
			else if (e.ButtonType == SpinButtonItem.Previous)
			{
				// Values below 100 go to 0 instead of becoming negative.
				if (val < 100)
				{
					this.spinFloatingToolbarFadeDelay.Value = 0;
				}
				else
				{
					this.spinFloatingToolbarFadeDelay.Value = val - 100;
				}
			}
		}
		#endregion

		#region Event Handlers and Other Methods

		/// <summary>
		/// Layout stays suspended from here to ResumeLayout so that the tab removal, visibility
		/// changes and resizing below are laid out once.
		/// </summary>
		private void CustomizeDialog_Load(object sender, System.EventArgs e)
		{
			SuspendLayout();

			ResetListboxSelectionModes(false);

			CreatePopupMenuDesignerTab();
			InitDialogFields();

			// In design mode the Commands tab is removed and the Tools tab remains; at run time
			// the opposite tab is removed.
			if (this.designMode)
			{
				this.tabMain.Tabs.Remove(this.tabMain.Tabs["Commands"]);
				
				// show toolbars tab (in design-time version of dialog only)
				this.spToolbars.Visible = true;
				this.pgToolbars.Visible = true;
				// Widens the form by 30% to make room for the toolbar property grid; for example,
				// a width of 600 becomes 780.
				this.Width = (int)(1.3 * this.Width);

				this.lstTools.Resize += this.OnToolListResized;

                // Import is offered only outside the .NET Core designer, and only when the form
                // has a main menu or toolbar controls to import from.
                bool showImport = !this.toolbarsManager.IsNetCoreDesigner;
                if (showImport)
                    showImport = toolbarsManager.FormMainMenu != null || toolbarsManager.FormToolbarControls != null;

                this.cmdImport.Visible = showImport;

				// A manager that is inherited cannot load or save its layout from this dialog.
				if ( this.toolbarsManager.IsInherited )
					this.cmdLoadSave.Enabled = false;
				else
					this.cmdLoadSave.Enabled = true;	
			
                this.cmdKeyboard.Visible = false;
				this.cmdResetToolbar.Visible = false;
				this.mnuResetToolbar.Visible = false;					
			}
			else
			{
				this.tabMain.Tabs.Remove(this.tabMain.Tabs["Tools"]);

				// hide toolbars tab and import button (in run-time version of dialog only)
				this.spToolbars.Visible = false;
				this.pgToolbars.Visible = false;				
				this.lstToolbars.Dock = DockStyle.Fill; 
			
				this.cmdResetUsageData.Enabled = true;
			
				this.cmdImport.Visible = false;
				this.cmdLoadSave.Visible = false;
				
				// When MSColors is set, the selected-command label and the description button are
				// hidden. The modify-selection button takes the label's place, and the
				// rearrange-commands button goes 12 pixels to its right on the same row.
				if (this.toolbarsManager.MSColors != null)
				{
					this.lblSelectedCommand.Visible = false;
					this.cmdCommandDescription.Visible = false;
					
					this.cmdModifySelection.Location = this.lblSelectedCommand.Location;					
					this.cmdRearrangeCommands.Location = new System.Drawing.Point(cmdModifySelection.Location.X + this.cmdModifySelection.Width + 12, this.cmdModifySelection.Location.Y);
					
					this.cmdRearrangeCommands.Visible = true;
				}
			}

			// Selects whichever tab is first now that one of the two tabs has been removed.
			this.tabMain.SelectedTab = this.tabMain.Tabs[0];

			// Registry settings are applied after the tabs are built, so the option handlers below
			// can run during load.
			this.ApplySettingsFromRegistry();

			if (!this.IsFullTrust)
			{
				// If the label used to determing the minimum form width for sizing when
				// the user uses larger fonts is positioned to the right of the minimum
				// width of the form then we have to adjust the minimum size.
				//
				if (this.lblForSizingMinWidthWhenUsingLargeFonts.Left > this.MinimumSize.Width)
					this.MinimumSize = new Size(this.lblForSizingMinWidthWhenUsingLargeFonts.Left, this.MinimumSize.Height);
				
				if (this.lblForSizingMinHeightWhenUsingLargeFonts.Top > this.MinimumSize.Height)
					this.MinimumSize = new Size(this.MinimumSize.Width, this.lblForSizingMinHeightWhenUsingLargeFonts.Top);
			}
			ResumeLayout();

			// The menu animations combo is placed 4 pixels to the right of the auto-sized label.
			// This runs after ResumeLayout so that label7.Right reflects the label's final size.
			this.label7.AutoSize = true;
			this.coMenuAnimations.Location = new Point(this.label7.Right + 4, this.coMenuAnimations.Top);

			if (!this.designMode)
				cmdKeyboard.Refresh();

			this.cmdClose.Refresh();
		}

		/// <summary>
		/// The click is ignored while a tool is being dragged or resized, so the dialog cannot
		/// close in the middle of either operation.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			if ( this.toolbarsManager.ToolBeingDragged == null && 
				 this.toolbarsManager.ToolBeingResized == null )
				this.Close();
		}

		/// <summary>
		/// Opens the new-toolbar dialog as a child dialog. On OK, the toolbar list is rebuilt with
		/// the new toolbar selected. The child dialog is disposed whatever the result.
		/// </summary>
		private void cmdNewToolbar_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogNewToolbar dlg = new CustomizeDialogNewToolbar(this.toolbarsManager);
				
			this.ShowDialog(dlg);

			if (dlg.DialogResult == DialogResult.OK)
			{
				this.InitToolbarList(dlg.NewToolbar);
			}

			dlg.Dispose();
		}

		private void lstToolbars_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Skips changes raised while the list is being populated, so that loading checkboxes
			// does not change toolbar visibility.
			if (this.loadingToolbarList)
				return;

			ToolbarListWrapper wrapper = this.lstToolbars.Items[e.Index] as ToolbarListWrapper;

			if (wrapper != null)
			{
				if (e.NewValue == CheckState.Unchecked)
				{
					// A visible toolbar whose settings forbid hiding keeps its check mark, because
					// the handler forces the new value back to Checked.
					if (wrapper.Toolbar.VisibleResolved && !wrapper.Toolbar.SettingsResolved.AllowHidingResolved)
					{
						// don't allow hidden (for hidden case - leave as is)
						e.NewValue = CheckState.Checked;
						return;
					}
				}

				// setting this true avoids us to call instance.SetVisible for each 
				// item of the same toolbar
				//
				this.ignoreToolbarVisiblePropChange = true;

				try
				{
					bool wasVisible = wrapper.Toolbar.Visible;
					// If the toolbar cannot be modified, this throws. The catch then puts the
					// checkbox back to its current state, and ignoreToolbarVisiblePropChange is
					// still reset afterwards because the exception is swallowed.
					wrapper.Toolbar.VerifyCanBeModified();
					wrapper.Toolbar.InternalSetVisible(e.NewValue == CheckState.Checked ? true : false, false);						

					// ToolbarModified is raised only when Visible actually changed.
					if (wrapper.Toolbar.Visible != wasVisible)
						this.toolbarsManager.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs((UltraToolbar)wrapper.Toolbar, ToolbarChangeType.Visible));
				}
				catch (Exception)
				{
					e.NewValue = e.CurrentValue;
				}

				this.ignoreToolbarVisiblePropChange = false;
			}			
		}

		/// <summary>
		/// The new tool defaults to the category selected in coCategories only when that category
		/// is user-defined; otherwise the default is an empty string.
		/// </summary>
		private void cmdNewTool_Click(object sender, System.EventArgs e)
		{
			string categoryDefault = string.Empty;

			if (this.coCategories.SelectedIndex > -1)
			{
				CategoryWrapper cw = this.coCategories.Items[this.coCategories.SelectedIndex].DataValue as CategoryWrapper;

				if (cw != null && cw.Type == CategoryType.UserDefined)
				{
					categoryDefault = cw.Text;
				}				
			}

			CustomizeDialogNewTool dlg = new CustomizeDialogNewTool(this.toolbarsManager, this.ToolCustomizer, categoryDefault);
				
			this.ShowDialog(dlg);

			dlg.Dispose();
		}		

		private void lstTools_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Deselection runs first so the previous tool's state is torn down before the current
			// selection, if any, is set up.
			this.OnToolDeselected();

			if (this.SelectedTool != null)
			{
				this.OnToolSelected();		

				// Inherited tools cannot be deleted, so both the button and the menu item are
				// disabled for them.
				if (this.SelectedTool.InheritedResolved)
				{
					this.cmdDeleteTool.Enabled = false;
					this.mnuDeleteTool.Enabled = false;
				}
				else
				{
					this.cmdDeleteTool.Enabled = true;
					this.mnuDeleteTool.Enabled = true;
				}
			}
			else
			{
				this.cmdDeleteTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
			}			
		}	
	
		private void coCategories_SelectionChanged(object sender, System.EventArgs e)
		{
			this.ReloadToolsList(null, true);
		}	

		private void cmdDeleteToolbar_Click(object sender, System.EventArgs e)
		{
			// The selection is checked again at click time, and the button is disabled when
			// nothing valid is selected.
			if (this.lstToolbars.SelectedIndex < 0)
			{
				this.cmdDeleteToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;

			if (wrapper == null)
			{
				this.cmdDeleteToolbar.Enabled = false;
				return;
			}

			// confirm toolbar delete
			string message = SR.GetString("CustomizeConfirmToolbarDelete", new object[] {this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString()});
			DialogResult dr = UltraMessageBoxManager.Show(this, message, SR.GetString("CustomizeConfirmToolbarDeleteTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if (dr == DialogResult.OK)
			{
				// The toolbar is removed from the manager before its list entry, so the list never
				// shows a toolbar the manager still holds.
				this.toolbarsManager.Toolbars.Remove(wrapper.Toolbar);

				int selectedIndex = this.lstToolbars.SelectedIndex;

				this.lstToolbars.Items.RemoveAt(this.lstToolbars.SelectedIndex);
			
				// Selects the item that moved into the deleted slot, or the new last item if the
				// deleted one was last. For example, deleting index 0 of 3 selects index 0;
				// deleting index 2 of 3 leaves 2 items, 3 <= 2 fails, and index 1 is selected.
				if (selectedIndex + 1 <= this.lstToolbars.Items.Count)
				{
					this.lstToolbars.SelectedIndex = selectedIndex;
				}
				else if (this.lstToolbars.Items.Count > 0)
				{
					this.lstToolbars.SelectedIndex = this.lstToolbars.Items.Count - 1;
				}
			}
		}

		/// <summary>
		/// Keeps the rename, delete and reset buttons, and the matching menu items, in step with
		/// the selected toolbar. In design mode it also points the property grid at that toolbar.
		/// </summary>
		private void lstToolbars_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lblInheritedToolbarWarning.Visible = false;

			if (this.lstToolbars.SelectedIndex < 0)
			{
				this.cmdRenameToolbar.Enabled = this.cmdDeleteToolbar.Enabled = this.cmdResetToolbar.Enabled = false;
				this.mnuRenameToolbar.Enabled = this.mnuDeleteToolbar.Enabled = this.mnuResetToolbar.Enabled = false;				
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;

			if (wrapper == null)
			{
				this.cmdRenameToolbar.Enabled = this.cmdDeleteToolbar.Enabled = this.cmdResetToolbar.Enabled = false;
				this.mnuRenameToolbar.Enabled = this.mnuDeleteToolbar.Enabled = this.mnuResetToolbar.Enabled = false;
				return;
			}

			if (this.designMode)
			{
				// In design mode, inherited toolbars cannot be deleted or renamed, and the warning
				// label explains why. The reset button is not touched here because Load hides it
				// in design mode.
				if (wrapper.Toolbar.Inherited)
				{
					this.cmdDeleteToolbar.Enabled = false;
					this.cmdRenameToolbar.Enabled = false;
					this.lblInheritedToolbarWarning.Visible = true;
				}
				else
				{
					this.cmdDeleteToolbar.Enabled = true;
					this.cmdRenameToolbar.Enabled = true;
				}
			}
			else
			{
				// stock toolbars in the Tools and Colors collections cannot be deleted at run-time
				//
				this.cmdDeleteToolbar.Enabled  = !wrapper.Toolbar.IsStockToolbar;
				this.cmdRenameToolbar.Enabled  = !wrapper.Toolbar.IsStockToolbar;
				this.cmdResetToolbar.Enabled = true;
			}

			if (this.designMode)
			{
				// The previous toolbar stops sending sub-object change notifications before the
				// new one starts, so only the toolbar shown in the grid reports changes.
				// Reselecting the same toolbar ends its notifications and then begins them again.
				if (this.selectedToolbar != null)
				{
					this.selectedToolbar.EndSubObjectPropertyChangeNotification();
				}

				this.selectedToolbar = wrapper.Toolbar;
				this.pgToolbars.SelectedObject = wrapper.Toolbar.ToolbarForPropertyGrid;
				wrapper.Toolbar.BeginSubObjectPropertyChangeNotification(this.relevantToolbarSubObjectPropChangedIds, this.OnToolbarSubObjectPropChanged);
			}

			
			// The context menu items copy whatever the buttons ended up with on every path that
			// reaches this point.
			this.mnuDeleteToolbar.Enabled = this.cmdDeleteToolbar.Enabled;
			this.mnuRenameToolbar.Enabled = this.cmdRenameToolbar.Enabled;
			this.mnuResetToolbar.Enabled = this.cmdResetToolbar.Enabled;
		}

		private void cmdRenameToolbar_Click(object sender, System.EventArgs e)
		{
			if (this.lstToolbars.SelectedIndex < 0)
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;

			if (wrapper == null)
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}

			// After a confirmed rename, the list is rebuilt with the renamed toolbar still
			// selected.
			CustomizeDialogRenameToolbar dlg = new CustomizeDialogRenameToolbar(this.toolbarsManager, wrapper.Toolbar);
				
			this.ShowDialog(dlg);

			if (dlg.DialogResult == DialogResult.OK)
			{
				this.InitToolbarList(wrapper.Toolbar);
			}

			dlg.Dispose();
		}

		private void cmdDeleteTool_Click(object sender, System.EventArgs e)
		{
			this.DeleteTool();
		}

		

		private void cmdResetToolbar_Click(object sender, System.EventArgs e)
		{
			if (this.lstToolbars.SelectedIndex < 0)
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;

			if (wrapper == null)
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}

			// confirm toolbar reset
			string message = SR.GetString("CustomizeConfirmToolbarReset", new object[] {this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString()});
			DialogResult dr = UltraMessageBoxManager.Show(this, message, SR.GetString("CustomizeConfirmToolbarResetTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if (dr == DialogResult.OK)
			{
				// The toolbar's state is reset before the list is rebuilt, so the rebuilt entry
				// reflects the reset toolbar, which stays selected.
				wrapper.Toolbar.ResetState();
				this.InitToolbarList(wrapper.Toolbar);
			}
		}

		private void cmdKeyboard_Click(object sender, System.EventArgs e)
		{
			// The keyboard dialog receives the design-mode flag and the shortcuts that must not be
			// offered.
			CustomizeDialogKeyboard dlg = new CustomizeDialogKeyboard(this.toolbarsManager, this.designMode, this.ExcludedShortcuts);
				
			this.ShowDialog(dlg);

			dlg.Dispose();
		}

		private void cmdCommandDescription_Click(object sender, System.EventArgs e)
		{
			DescriptionToolTipDialog descriptionDlg = null;

			// A selected command takes precedence over selectedCustomizeTool. Its tooltip is
			// centred horizontally on the mouse and placed 10 pixels below it; for example, a
			// 200-pixel-wide tooltip with the mouse at (500, 300) goes to (400, 310).
			if (this.lstCommands.SelectedIndex > -1)
			{
				ToolWrapper toolWrapper = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;

				if (toolWrapper != null)
				{
					descriptionDlg = new DescriptionToolTipDialog(toolWrapper.Tool.CaptionResolved, toolWrapper.Tool.CustomizerDescriptionResolved);
					descriptionDlg.Location = new Point(Control.MousePosition.X - descriptionDlg.Size.Width / 2, Control.MousePosition.Y + 10);
				}
				else return;
			}
			else if (this.selectedCustomizeTool != null)
			{
				descriptionDlg = new DescriptionToolTipDialog(this.selectedCustomizeTool.CaptionResolved, this.selectedCustomizeTool.CustomizerDescriptionResolved);
				descriptionDlg.Location = this.selectedCustomizeToolPoint;
			}
			else return;

			// The tooltip is shown modeless and is not disposed here.
			descriptionDlg.Show();
		}

		private void cmdModifySelection_Click(object sender, System.EventArgs e)
		{
			// Converts the button's bottom-left corner and its bounds to screen coordinates, so
			// the tool context menu opens just below the button.
			Point newLocation = this.cmdModifySelection.PointToScreen(new Point(0, this.cmdModifySelection.Height));
			Rectangle buttonBounds = this.cmdModifySelection.RectangleToScreen(this.cmdModifySelection.ClientRectangle);
			
			this.DisplayToolContextMenu(this.selectedCustomizeTool, newLocation, buttonBounds, DropDownPosition.Default);
		}

		private void cmdResetUsageData_Click(object sender, System.EventArgs e)
        {
            // Usage data exists only at run time, so the handler does nothing in design mode.
            if (!this.designMode)
            {
                DialogResult result = UltraMessageBoxManager.Show(this, SR.GetString("CustomizeConfirmResetUsageData"), SR.GetString("CustomizeConfirmResetUsageDataTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    System.ComponentModel.CancelEventArgs cancelArgs = new System.ComponentModel.CancelEventArgs();
                    // A handler of BeforeComponentReset can cancel the reset. Otherwise the click
                    // count of every instance of every tool is cleared, and AfterComponentReset is
                    // raised.
                    this.toolbarsManager.FireEvent(ToolbarEventIds.BeforeComponentReset, cancelArgs);

                    if (cancelArgs.Cancel)
                        return;

                    foreach (IToolBaseDesignerInfo tool in this.toolbarsManager.Tools)
                    {
                        foreach (IToolBaseDesignerInfo instance in tool.SharedProps.ToolInstances)
                        {
                            instance.ResetClickCount();
                        }
                    }

                    this.toolbarsManager.FireEvent(ToolbarEventIds.AfterComponentReset, EventArgs.Empty);
                }
            }
        }

        private void chAlwaysShowFullMenus_CheckedChanged(object sender, System.EventArgs e)
		{
			// check for required because when dialog is initialized, settings applied, etc.,
			// toolbarsManager props are set, resulting in recursion
			// 
			if (this.toolbarsManager.AlwaysShowMenusExpandedResolved != this.chAlwaysShowFullMenus.Checked)
			{
				this.toolbarsManager.AlwaysShowMenusExpanded = (this.chAlwaysShowFullMenus.Checked) ? DefaultableBoolean.True : DefaultableBoolean.False;

				// Showing full menus always makes the short-delay option irrelevant, so that
				// checkbox is disabled while this one is checked.
				if (this.chAlwaysShowFullMenus.Checked)
				{
					this.chShowFullMenusAfterShortDelay.Enabled = false;
				}
				else
				{
					this.chShowFullMenusAfterShortDelay.Enabled = true;
				}
			}
		}

		private void chShowFullMenusAfterShortDelay_CheckedChanged(object sender, System.EventArgs e)
		{
			// A checked box gives a 500 delay and an unchecked box gives 0.
			this.toolbarsManager.ShowFullMenusDelay = (chShowFullMenusAfterShortDelay.Checked) ? 500 : 0;
		}

		private void chLargeIconsOnMenus_CheckedChanged(object sender, System.EventArgs e)
		{
			this.toolbarsManager.UseLargeImagesOnMenu = this.chLargeIconsOnMenus.Checked;
		}

		private void chLargeIconsOnToolbars_CheckedChanged(object sender, System.EventArgs e)
		{
			this.toolbarsManager.UseLargeImagesOnToolbar = this.chLargeIconsOnToolbars.Checked;
		}

		private void chShowToolTips_CheckedChanged(object sender, System.EventArgs e)
		{
			this.toolbarsManager.ShowToolTips = this.chShowToolTips.Checked;
			// Shortcut keys appear only inside tooltips, so their checkbox is enabled only while
			// tooltips are on.
			this.chShowShortcutKeys.Enabled = this.chShowToolTips.Checked;
		}

		private void chShowShortcutKeys_CheckedChanged(object sender, System.EventArgs e)
		{
			this.toolbarsManager.ShowShortcutsInToolTips = this.chShowShortcutKeys.Checked;
		}

		private void chFontNamesInFont_CheckedChanged(object sender, System.EventArgs e)
		{			
			this.toolbarsManager.ShowFontNamesInFont = this.chFontNamesInFont.Checked;
		}

		private void coMenuAnimations_SelectionChanged(object sender, System.EventArgs e)
		{
			if (this.coMenuAnimations.SelectedIndex > -1)
			{
				// The combo's item order is cast directly to MenuAnimationStyle, so it must match
				// the enum's values.
				this.toolbarsManager.MenuAnimationStyle = (MenuAnimationStyle)this.coMenuAnimations.SelectedIndex;
			}
		}

        private void lstCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			// With no category selected, the commands list is left as it is.
			if (lstCategories.SelectedIndex < 0)
				return;

			// Updates to the commands list are batched, and EndUpdate runs in the finally block
			// even on the early return for a non-category item. Any exception from EndUpdate is
			// swallowed.
			try
			{
				this.lstCommands.BeginUpdate();

				lstCommands.Items.Clear();
				CategoryWrapper cw = this.lstCategories.Items[this.lstCategories.SelectedIndex] as CategoryWrapper;

				if (cw == null)
					return;

                DesignerUtilities.LoadToolsList(this.toolbarsManager, this.lstCommands, cw, this.designMode);
			}
			finally
			{
				try
				{
					this.lstCommands.EndUpdate();
				}
				catch
				{
				}
			}
		}

		private void lstCommands_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left press on a valid selected command starts a drag. The source list is
			// recorded so that MouseUp can refresh it.
			if (e.Button == System.Windows.Forms.MouseButtons.Left && 
				this.lstCommands.SelectedIndex > -1 &&
				this.lstCommands.SelectedIndex < this.lstCommands.Items.Count)
			{
				ToolWrapper tw = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;

				if (tw != null)
				{
					this.toolbarsManager.OnDragToolBegin(tw.Tool);		
					this.listBoxThatStartedToolDrag = this.lstCommands;
				}
			}
		}

		private void lstTools_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left && this.SelectedTool != null)
			{
				this.toolbarsManager.OnDragToolBegin(this.SelectedTool);	
				this.listBoxThatStartedToolDrag = this.lstTools;			
			}

			// A right-click selects the item under the pointer. An index of -1, meaning no item
			// was hit, leaves the selection unchanged.
			if (e.Button == MouseButtons.Right)
			{
				int itemIndex = this.lstTools.IndexFromPoint(e.X, e.Y);

				if (itemIndex > -1 && itemIndex < this.lstTools.Items.Count)
					this.lstTools.SelectedIndex = itemIndex;
			}
		}

		private void lstToolbars_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				int itemIndex = this.lstToolbars.IndexFromPoint(e.X, e.Y);

				if (itemIndex > -1 && itemIndex < this.lstToolbars.Items.Count)
					this.lstToolbars.SelectedIndex = itemIndex;
			}
		}

		private void lstCommands_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The description button is enabled when a command is selected or a tool is being
            // customized.
            this.cmdCommandDescription.Enabled = this.lstCommands.SelectedIndex > -1 || this.selectedCustomizeTool != null;
            this.cmdModifySelection.Enabled = this.selectedCustomizeTool != null;

            // At run time, selecting a command clears the tool being customized and its stored
            // point, both here and on the manager.
            if (this.designMode == false && this.lstCommands.SelectedIndex > -1)
            {
                this.selectedCustomizeTool = null;
                this.selectedCustomizeToolPoint = Point.Empty;
                this.toolbarsManager.ToolBeingCustomized = null;
            }
        }

		private void cmdImport_Click(object sender, System.EventArgs e)
		{
			// The import menu opens directly below the button. After it is shown, the popup menu
			// designer, if there is one, is reset.
			this.contextMenuImport.Show(this.cmdImport, new Point(0, this.cmdImport.Height));

			if (this.popupMenuDesigner != null)
				this.popupMenuDesigner.Reset();
		}

		/// <summary>
		/// These three handlers pass form mouse events to the manager only while it holds capture
		/// for the dialog.
		/// </summary>
		private void CustomizeDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (toolbarsManager.CustomizeDialogHasCapture)
				toolbarsManager.OnCustomizeDialogMouseDown(e);
		}

		private void CustomizeDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (toolbarsManager.CustomizeDialogHasCapture)
				toolbarsManager.OnCustomizeDialogMouseMove(e);
		}

		private void CustomizeDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (toolbarsManager.CustomizeDialogHasCapture)
				toolbarsManager.OnCustomizeDialogMouseUp(e);

			// After a drag ends, the selection handler of the list the drag started from is re-run
			// so its buttons reflect the current state.
			if (this.listBoxThatStartedToolDrag != null)
			{
				// refresh selection for commands list
				if (this.listBoxThatStartedToolDrag == this.lstCommands)
					this.lstCommands_SelectedIndexChanged(this.lstCommands, EventArgs.Empty);
				// refresh selection for tools list
				else if (this.listBoxThatStartedToolDrag == this.lstTools)
					this.lstTools_SelectedIndexChanged(this.lstTools, EventArgs.Empty);

				this.listBoxThatStartedToolDrag = null;
			}
		}

		private void CustomizeDialog_Closed(object sender, System.EventArgs e)
		{
			// Settings are saved first. The current selection modes are then stored before the
			// list boxes are put back to their original modes.
			this.SaveSettingsToRegistry();
			this.StoreListboxSelectionModes();

			// restore the listbox to original state so they're in a consistenst state
			//
			this.ResetListboxSelectionModes(true);
		}

		private void txtCaption_Enter(object sender, System.EventArgs e)
		{
			// Clearing AcceptButton stops the Enter key from clicking Close while the caption is
			// being edited. Leave restores it and commits the caption.
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Caption;
		}

		private void txtCaption_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolCaption();
		}

		private void txtKey_Enter(object sender, System.EventArgs e)
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Key;
		}

		private void txtKey_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolKey();
		}

		private void coShortcut_Enter(object sender, System.EventArgs e)
		{
			// Unlike the other editors, the shortcut combo leaves AcceptButton as it is. Leave
			// commits the shortcut with true, while a selection change commits it with false.
			this.activeEditType = ActiveEditType.Shortcut;
		}

		private void coShortcut_Leave(object sender, System.EventArgs e)
		{
			this.UpdateSelectedToolShortcut(true);
		}

		private void coCategory_Enter(object sender, System.EventArgs e)
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Category;
		}

		private void coCategory_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolCategory(true);
		}

		private void coCategory_SelectionChanged(object sender, System.EventArgs e)
		{
			// Selection changes raised while the combo is being filled by code are ignored.
			if (this.ignoreCategoryComboIndexChanged)
				return;

			// Save off the current state.
			bool oldInSelectionChanged = this.isInCategorySelectionChanged;
			// The previous flag value is saved and restored rather than set to false, so a nested
			// call does not clear the flag for an outer call.
			this.isInCategorySelectionChanged = true;
			
			try
			{
				this.UpdateSelectedToolCategory(false);
			}
			finally
			{
				// Restore the old state.
				this.isInCategorySelectionChanged = oldInSelectionChanged;
			}
		}

        private void coCategory_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the category directly from the combo.
            if (e.KeyChar == '\r')
            {
                this.UpdateSelectedToolCategory(false);
            }
        }

        private void coShortcut_SelectionChanged(object sender, System.EventArgs e)
		{
			this.UpdateSelectedToolShortcut(false);
		}	

		private void tabProps_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			// Re-running the tool selection handler refreshes the controls of the newly shown
			// property tab for the selected tool.
			if (this.SelectedTool != null)
			{
				// simulate list select changed to select/highlight appropriate tool
				this.lstTools_SelectedIndexChanged(this.lstTools, EventArgs.Empty);
			}

			// Each tab change scrolls the basic properties panel back to the top-left.
			this.pnlBasicProps.AutoScrollPosition = new Point(0,0);
		}

		private void tabMain_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			this.pnlBasicProps.AutoScrollPosition = new Point(0,0);

			// Returning to the first tab re-runs the toolbar selection handler, which may show the
			// inherited-toolbar warning again. Any other tab hides the warning.
			if (e.Tab.Index == 0)
			{
				this.lstToolbars_SelectedIndexChanged(this.lstToolbars, EventArgs.Empty);
			}
			else
				this.lblInheritedToolbarWarning.Visible = false;


			// always call UltraToolbarsPopupMenuDesigner.RefreshLists when the tab is being
			// displayed since the add button is also used to add a separator, tooltip, etc. and
			// this may result to variations in the contents of the combo box for the popup/context menu 
			// originally added when the dropdown for the combo box is invoked.
			//
			if (e.Tab.Key == "PopupMenuDesigner")
				this.popupMenuDesigner.RefreshLists();
		}

		private void imageSelectionControl1_OnImageSelected(object sender, System.EventArgs e)
		{
			if (this.SelectedTool != null)
			{
				// These two handlers set the selected image as the small or large appearance image
				// in the tool's shared properties, and do nothing when no tool is selected.
				this.SelectedTool.SharedProps.AppearancesSmall.SetAppearanceImage(imageSelectionControl1.SelectedImage);
			}
		}

		private void imageSelectionControl2_OnImageSelected(object sender, System.EventArgs e)
		{
			if (this.SelectedTool != null)
			{
				this.SelectedTool.SharedProps.AppearancesLarge.SetAppearanceImage(imageSelectionControl2.SelectedImage);
			}
		}

		private void CustomizeDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter commits whichever of the caption, key or category editors has focus.
			if (e.KeyChar == '\r')
			{
				if (this.txtCaption.Focused)
				{
					this.UpdateSelectedToolCaption();
				}
				else if (this.txtKey.Focused)
				{
					this.UpdateSelectedToolKey();
				}
				// We need to update on enter when the category
				// is focused. This is because clicking on another
				// control (like the OK button) won't trigger the
				// leave event.
				//
				else if (this.coCategory.Focused)
				{
					this.UpdateSelectedToolCategory(false);
				}
			}

			// Escape (character 27) cancels a tool drag that is in progress.
			if (e.KeyChar == (char)27 && this.toolbarsManager.ToolBeingDragged != null)
			{
				this.toolbarsManager.DragToolCancelled();
			}
		}

		private void cmdLoadSave_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogLoadSave dlg = new CustomizeDialogLoadSave(this.toolbarsManager);
			
			// LoadVersion is recorded before the dialog is shown. A different value afterwards
			// means a layout was loaded, and the dialog is then reinitialized from it.
			int loadVersion = this.toolbarsManager.LoadVersion;

			this.ShowDialog(dlg);

			if (loadVersion != this.toolbarsManager.LoadVersion)
			{
				this.ReinitializeDialog();
			}

			dlg.Dispose();
		}

		private void mnuSortCommands_Click(object sender, System.EventArgs e)
		{
			// Turning sorting on sorts the existing items through ListBox.Sorted. Turning it off
			// does not restore the original order, so the commands are reloaded.
			this.mnuSortCommands.Checked = !this.mnuSortCommands.Checked;

			// set the lstcommands.sorted property and reload commands
			this.lstCommands.Sorted = this.mnuSortCommands.Checked;

			// reload the commands
			if (this.mnuSortCommands.Checked == false)
				lstCategories_SelectedIndexChanged(this.lstCategories, EventArgs.Empty);
		}

		private void mnuSortTools_Click(object sender, System.EventArgs e)
		{
			// The tools list works the same way. When sorting is turned off, it is reloaded with
			// the current tool still selected.
			this.mnuSortTools.Checked = !this.mnuSortTools.Checked;

			// set the lsttools.sorted property and reload the tools
			this.lstTools.Sorted = this.mnuSortTools.Checked;

			// reload the tools			
			if (this.mnuSortTools.Checked == false)
				this.ReloadToolsList(this.SelectedTool, true);
		}
		#endregion
	}

	#endregion		// CustomizeDialog
}
