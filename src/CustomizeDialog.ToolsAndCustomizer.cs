/*
 * Drives the customize dialog's tool-properties pane, tools list, list-box selection modes and
 * saved settings, and links the dialog to the toolbars manager's design-time customization.
 * ReloadToolsList empties the tools list, clears the current selection and loads the tools of the
 * chosen category. OnToolSelected fills the property controls from SelectedTool, and the Update
 * methods write an edit back only when activeEditType names that edit. ToolCustomizer creates a
 * CustomizerDialogCustomizer on first use. That customizer forwards manager callbacks such as new
 * tools, toolbar clicks and drags to the dialog. Its UI provider, built through the base
 * constructor's factory lambda, forwards tool context-menu events.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives.

    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.CalcEngine;
    using Infragistics.Win.UltraWinTabs;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinToolbars.Design;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraMessageBox;
    using Infragistics.Win.AppStyling;
    using Microsoft.Win32;
    using System.Security.Permissions;
    using Infragistics.Win.UltraWinStatusBar;
    #endregion Using directives.

	/// <summary>
	/// The dialog formuse for the customization of an UltraToolbarsDockArea control.
	/// </summary>
    public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
    {
		#region Events.

		/// <summary>
		/// Fires after a tool's context menu is closed.
		/// </summary>
		public event System.EventHandler OnToolContextMenuClosed;

		/// <summary>
		/// Fires after an existing tool is clicked and no forced menu options
		/// were applied to it.
		/// </summary>
		public event System.EventHandler OnToolContextMenuClicked;

		#endregion Events.

		#region Methods.

		#region Private/Internal

		/// <summary>
		/// Runs only in design mode. The designer control is built on the dialog's own
		/// ToolCustomizer and toolbarsManager, and is added to a tab whose key is
		/// "PopupMenuDesigner".
		/// </summary>
		private void CreatePopupMenuDesignerTab()
		{
			if (!this.designMode)
				return;

			// we don't want to add two tabs if we call this method twice for some reason.
			if (tabMain.Tabs.IndexOf("PopupMenuDesigner") >= 0)
				return;

			// The control is kept in a field so that the customizer's OnNewToolAdded and
			// OnExistingToolsInserted overrides can notify it. Both overrides skip it while the
			// field is null.
			this.popupMenuDesigner = new Infragistics.Win.UltraWinToolbars.Design.PopupMenuDesignerControl(this.ToolCustomizer, this.toolbarsManager);
            popupMenuDesigner.Dock = DockStyle.Fill;
			tabMain.Tabs.Add("PopupMenuDesigner", SR.GetString("CustomizeDialog_PopupMenuDesigner"));
			tabMain.Tabs["PopupMenuDesigner"].TabPage.Controls.Add(this.popupMenuDesigner);
		}

		/// <summary>
		/// The sender must be a Control or the cast throws. Refresh repaints the whole list after a
		/// resize.
		/// </summary>
		private void OnToolListResized(object sender, EventArgs e)
		{
			((Control)sender).Refresh();
		}

		/// <summary>
		/// Each step is guarded, so calling this when nothing is selected only resets the type
		/// label and disables the properties tab.
		/// </summary>
		private void OnToolDeselected()
		{
			if (this.pgTools.SelectedObject != null)
			{
				this.pgTools.SelectedObject = null;
				this.pgUniqueToolProps.SelectedObject = null;
			}

			if (this.selectedTool != null)
			{
				// This pairs with the BeginObjectSubPropertyChangeNotification call in
				// OnToolSelected. The selectedTool field records which tool holds that
				// subscription, so it is ended on the same tool it was started on.
				this.selectedTool.EndSubObjectPropertyChangeNotification();
				this.selectedTool = null;
			}

			this.lblSelectedToolType.Text = SR.GetString("CustomizeDlgSelectedToolTypeLiteral", SR.GetString("CustomizeDlgSelectedToolTypeLiteralNone"));
			this.tabProps.Enabled = false;
		}

		/// <summary>
		/// Layout is suspended while the pane is rebuilt. OnToolDeselected runs first, so at most
		/// one tool has an active notification subscription. If SelectedTool is null, the pane
		/// stays cleared and disabled.
		/// </summary>
		private void OnToolSelected()
		{
			try
			{
				this.tabProps.SuspendLayout();

				this.OnToolDeselected();

				// The scroll position is captured before controls are repopulated or resized, so
				// it can be restored further down.
				Point originalAutoScollPos = this.pnlBasicProps.AutoScrollPosition;

				if (this.SelectedTool != null)
				{
					this.tabProps.Enabled = true;

					this.pgTools.Enabled = true;
					this.pgUniqueToolProps.Enabled = true;

					this.SelectedTool.BeginObjectSubPropertyChangeNotification(relevantToolSubObjectPropChangedIds, OnToolSubObjectPropChanged);
					// The field copies the property at the moment the subscription begins.
					// OnToolDeselected later uses the field, not the property.
					this.selectedTool = this.SelectedTool;

					this.pgTools.SelectedObject = this.SelectedTool.ObjectForPropertyGrid;

					// Initialize the basic properties
					//
					this.txtCaption.Text = this.SelectedTool.SharedProps.Caption;
					this.txtKey.Text     = this.SelectedTool.Key;
					this.chEnabled.Checked = this.SelectedTool.SharedProps.Enabled;
					this.chVisible.Checked = this.SelectedTool.SharedProps.Visible;
					this.lblSelectedToolType.Text = SR.GetString("CustomizeDlgSelectedToolTypeLiteral", this.SelectedTool.GetTypeName());

					// Initialize the Categories combo

					this.coCategory.Items.Clear();

					// The combo is cleared and reloaded on every selection, so categories added
					// since the last selection are listed.
					DesignerUtilities.LoadCategoriesIntoControl(this.toolbarsManager, this.coCategory, true, false);

					int index = -1;

					// set the category box
					if (this.SelectedTool.CategoryResolved == null ||
						this.SelectedTool.CategoryResolved.Length == 0)
					{
						index = DesignerUtilities.FindCategoryInListControl(CategoryType.UnassignedCommands, String.Empty, this.coCategory);
						// The flag is raised around the programmatic index change so the combo's
						// change handler can tell it apart from a user edit. The same pattern
						// appears in the else branch.
						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = index;
						this.ignoreCategoryComboIndexChanged = false;
					}
					else
					{
						index = DesignerUtilities.FindCategoryInListControl(CategoryType.UserDefined, this.SelectedTool.CategoryResolved, this.coCategory);	
						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = index;
						this.ignoreCategoryComboIndexChanged = false;
					}

					// Initialize the Shortcut combo
					this.SelectEntryInShortcutsList(this.SelectedTool.SharedProps.Shortcut);
            
					// Initialize the ImageSelectionControls
					this.imageSelectionControl1.Initialize(this.toolbarsManager, this.toolbarsManager.ImageListSmallResolved, true, this.SelectedTool.SharedProps.AppearancesSmall.GetAppearanceImage());
					// The small and large selectors each get their own resolved image list and
					// appearance image. The boolean argument is true for the small one and false
					// for the large one.
					this.imageSelectionControl2.Initialize(this.toolbarsManager, this.toolbarsManager.ImageListLargeResolved, false, this.SelectedTool.SharedProps.AppearancesLarge.GetAppearanceImage());

					if (this.SelectedToolHasUniqueProps)
					{
						// The unique-properties grid shows the tool's property object through this
						// adapter, while pgTools shows the same object directly.
						CustomizeToolCustomTypeDescriptorAdapter adapter = new CustomizeToolCustomTypeDescriptorAdapter(this.SelectedTool.ObjectForPropertyGrid);
						this.pgUniqueToolProps.SelectedObject = adapter;
						this.lblUniqueToolProps.Text = SR.GetString("CustomizeToolPropertiesLiteral");
						this.lblUniqueToolProps.Visible = true;
						this.pgUniqueToolProps.Visible = true;

						// AutoScrollMinSize only grows here, so the scroll area reaches at least
						// 160 pixels below the label. For example, with a label Bottom of 300 and
						// a current minimum height of 400, the height becomes 460.
						if (this.pnlBasicProps.AutoScrollMinSize.Height < this.lblUniqueToolProps.Bottom + 160)
									this.pnlBasicProps.AutoScrollMinSize = new System.Drawing.Size(this.pnlBasicProps.AutoScrollMinSize.Width, this.lblUniqueToolProps.Bottom + 160);

						
					}
					else
					{
						this.lblUniqueToolProps.Visible = false;
						this.pgUniqueToolProps.Visible = false;
					}


					// AutoScrollPosition reads back as negative offsets but is set with positive
					// ones, hence the negation. A captured value of (0, -120) is restored by
					// assigning (0, 120).
					if (this.pnlBasicProps.AutoScrollPosition.X != originalAutoScollPos.X ||
						this.pnlBasicProps.AutoScrollPosition.Y != originalAutoScollPos.Y)
					{
						this.pnlBasicProps.AutoScrollPosition =
							new Point(-originalAutoScollPos.X, -originalAutoScollPos.Y);
					}


					// For inherited tools the basic-properties panel is disabled and a warning is
					// shown. Only non-inherited tools get the unique-properties grid refreshed.
					if (this.SelectedTool.InheritedResolved)
					{
						this.pnlBasicPropsInner.Enabled      = false;
						this.lblInheritedToolWarning.Visible = true;
					}
					else
					{
						this.pnlBasicPropsInner.Enabled      = true;
						this.lblInheritedToolWarning.Visible = false;
						this.pgUniqueToolProps.Refresh();
					}
				}
			}
			finally
			{
				// ResumeLayout sits in finally so layout resumes even if filling the controls
				// throws.
				this.tabProps.ResumeLayout();
			}
		}

		#endregion	Private/Internal

		#region IOwnedForm Members

		/// <summary>
		/// Returns null when there is no manager; otherwise returns whatever the manager's
		/// GetDialogOwner reports.
		/// </summary>
		Control IOwnedForm.Owner
		{
			get
			{
				if (this.toolbarsManager == null)
					return null;

				return this.toolbarsManager.GetDialogOwner();
			}
		}

		#endregion

		#region DesignTimeToolbarCustomizerDialogHelper related

		/// <summary>
		/// Exactly one of the two image panels is visible after this runs, chosen by the
		/// small-images option.
		/// </summary>
		private void ProcessImageSizeChange()
		{
			if (this.opSmallImages.Checked)
			{
				this.pnlSmallImages.Visible = true;
				this.pnlLargeImages.Visible = false;
			}
			else
			{
				this.pnlSmallImages.Visible = false;
				this.pnlLargeImages.Visible = true;
			}

		}

		/// <summary>
		/// With no category selected, the list is left untouched. If the selected item has no
		/// CategoryWrapper, the method returns inside try: EndUpdate still runs, but the list stays
		/// empty and nothing is selected.
		/// </summary>
		private void ReloadToolsList(IToolBaseDesignerInfo toolToSelectAfterLoad, bool selectFirstToolIfNotFound)
		{    
			// dont load anything if activecategory is -1 since we cant clear out the list box
			if (this.coCategories.SelectedIndex < 0)
				return;

			try
			{
				this.lstTools.BeginUpdate();
				this.lstTools.Items.Clear();
            
				this.OnToolDeselected();

				CategoryWrapper categoryWrapper = this.coCategories.Items[this.coCategories.SelectedIndex].DataValue as CategoryWrapper;

				if (categoryWrapper == null)
					return;
				else
					DesignerUtilities.LoadToolsList(this.toolbarsManager, this.lstTools, categoryWrapper, this.designMode);
			}
			finally
			{
				try
				{
					// Exceptions from EndUpdate are swallowed, so a failure while ending the
					// update cannot replace an exception raised by the loading code.
					this.lstTools.EndUpdate();
				}
				catch
				{
				}
			}

			// Selection happens after EndUpdate. If toolToSelectAfterLoad is not in the reloaded
			// list, the first entry is selected only when selectFirstToolIfNotFound is true.
			this.SelectToolInToolsList(toolToSelectAfterLoad, selectFirstToolIfNotFound);
		}

		/// <summary>
		/// The index must be valid for lstTools. RemoveAt throws otherwise.
		/// </summary>
		private void RemoveToolFromList(int index)
		{
			this.lstTools.Items.RemoveAt(index);
		}

		/// <summary>
		/// Styles not listed in the switch leave the spin editor's display style unchanged. The
		/// dialog fields are reinitialized in every case.
		/// </summary>
		private void ReinitializeDialog()
		{
			switch (this.toolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Standard:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
					break;
				case ToolbarStyle.OfficeXP:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
					break;
				case ToolbarStyle.Office2000:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
					break;
				case ToolbarStyle.Office2003:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
					break;
				case ToolbarStyle.VisualStudio2005:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
					break;
				case ToolbarStyle.Office2007:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
					break;
			}

			this.InitDialogFields();
		}

		/// <summary>
		/// The dialog position is always written. Size, splitter positions, the props-tab choice
		/// and tool sorting are written only in design mode; otherwise only command sorting is
		/// written. The key is never created here, so nothing is saved if it does not already
		/// exist. Any exception is swallowed.
		/// </summary>
		private void SaveSettingsToRegistry()
		{
			try
			{
				string strUser  = Registry.CurrentUser.Name;
				// The permission covers the HKEY_CURRENT_USER root by name, and is asserted only
				// when Utilities.CanAssert allows it.
				RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.AllAccess, strUser);

				if (Utilities.CanAssert)
					regPerm.Assert();

				// OpenSubKey returns null if the registry key doesn't exist, so check
				// for that before saving the customizations.
				//
				RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_KEY, true);
				if (key != null)
				{
					key.SetValue("DialogX", this.Location.X);
					key.SetValue("DialogY", this.Location.Y);

					if (this.designMode)
                {
						key.SetValue("DialogWidth",  this.Size.Width);
						key.SetValue("DialogHeight",  this.Size.Height);
						key.SetValue("ToolsSplitterPosition", this.spTools.SplitPosition);
						key.SetValue("ToolbarsSplitterPosition", this.spToolbars.SplitPosition);
						// Stores true when the first properties tab (index 0) is the selected tab.
						key.SetValue("BasicProps",       0 == this.tabProps.SelectedTab.Index);
						key.SetValue("SortTools",       this.mnuSortTools.Checked);
               
                }
					else
						key.SetValue("SortCommands",    this.mnuSortCommands.Checked);

					key.Close();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns false in this class. It is virtual, so a derived dialog can report otherwise.
		/// </summary>
		protected virtual bool IsFullTrust
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Displays the specified dialog using this dialog as the owner.
		/// </summary>
		/// <param name="dialog">The form to display</param>
		/// <returns></returns>
		private System.Windows.Forms.DialogResult ShowDialog(Form dialog)
		{
			// App-styled sub-dialogs get this dialog's style library, style set and styling flag
			// before they are shown. Other forms are shown as they are.
			AppStyling.AppStyledDialogBase appStyledForm = dialog as AppStyling.AppStyledDialogBase;

			if (appStyledForm != null)
				appStyledForm.SetApplicationStylingProperties(this.StyleLibraryName, this.StyleSetName, this.UseAppStyling);

			// The previous sub-form is saved and restored in finally, so nested modal dialogs each
			// restore the one below them, even if ShowDialog throws.
			Form formPrevious = this.currentOpenSubForm;
			try
			{
				this.currentOpenSubForm = dialog;
				// The customizer's placeholder tool and tool being edited are cleared before the
				// modal form opens.
				this.ToolCustomizer.ClearToolBeingCustomized();
				return dialog.ShowDialog(this);
			}
			finally
			{
				this.currentOpenSubForm = formPrevious;
			}
		}
		#endregion DesignTimeToolbarCustomizerDialogHelper related

		#region UI Element navigation

		/// <summary>
		/// If the tool is not found and selectFirstEntryIfNotFound is false, the current selection
		/// is left as it was. The bounds check also rejects an index beyond the item count.
		/// </summary>
		private void SelectToolInToolsList(IToolBaseDesignerInfo tool, bool selectFirstEntryIfNotFound)
		{
			int index = FindToolInListBox(tool, this.lstTools);
		
			if (index > -1 && index < this.lstTools.Items.Count)
				this.lstTools.SelectedIndex = index;
			else if (selectFirstEntryIfNotFound &&
				this.lstTools.Items.Count > 0)
				this.lstTools.SelectedIndex = 0;

		}

		/// <summary>
		/// Same rule as SelectToolInToolsList, applied to the toolbars list.
		/// </summary>
		private void SelectToolbarInToolbarList(IUltraToolbarDesignerInfo toolbarToSelect, bool selectFirstEntryIfNotFound)
		{
			int index = this.FindToolbarInToolbarList(toolbarToSelect);

			if (index > -1 && index < this.lstToolbars.Items.Count)
				this.lstToolbars.SelectedIndex = index;
			else if (selectFirstEntryIfNotFound &&
				this.lstToolbars.Items.Count > 0)
				this.lstToolbars.SelectedIndex = 0;
		}

		/// <summary>
		/// The combo is scanned in order and the first wrapper whose Shortcut matches is selected.
		/// With no match, index 0 is selected.
		/// </summary>
		private void SelectEntryInShortcutsList(Shortcut shortcut)
		{
			for (int i = 0; i < this.coShortcut.Items.Count; i++)
			{
				ShortcutWrapper wrapper = this.coShortcut.Items[i].DataValue as ShortcutWrapper;

				if (wrapper != null &&
					wrapper.Shortcut == shortcut)
				{
					this.coShortcut.SelectedIndex = i;
					return;
				}
			}

			// Nothing found..
			this.coShortcut.SelectedIndex = 0;


		}

		#endregion UI Element navigation

        #region ListBox Row Selection Methods

        /// <summary>
        /// Passing true sets all four lists to SelectionMode.None. Passing false restores the modes
        /// saved by StoreListboxSelectionModes, so that method must run before forcing None, or the
        /// restore uses stale values.
        /// </summary>
        private void ResetListboxSelectionModes(bool forceNone)
        {
            if (forceNone)
            {
                this.lstCategories.SelectionMode = SelectionMode.None;
                this.lstCommands.SelectionMode = SelectionMode.None;
                this.lstTools.SelectionMode = SelectionMode.None;
                this.lstToolbars.SelectionMode = SelectionMode.None;
            }
            else
            {
                this.lstCategories.SelectionMode = this.lastSelectModeCategories;
                this.lstCommands.SelectionMode = this.lastSelectModeCommands;
                this.lstTools.SelectionMode = this.lastSelectModeTools;
                this.lstToolbars.SelectionMode = this.lastSelectModeToolbars;
            }

        }

        private void StoreListboxSelectionModes()
        {
            this.lastSelectModeCategories = this.lstCategories.SelectionMode;
            this.lastSelectModeCommands = this.lstCommands.SelectionMode;
            this.lastSelectModeTools = this.lstTools.SelectionMode;
            this.lastSelectModeToolbars = this.lstToolbars.SelectionMode;

        }

        #endregion ListBox Row Selection Methods

        #region Update methods
		/// <summary>
		/// The caption is committed only while a caption edit is pending. The pending state is
		/// cleared even when no tool is selected.
		/// </summary>
		private void UpdateSelectedToolCaption()
		{
			if (this.activeEditType == ActiveEditType.Caption)
			{
				if (this.SelectedTool != null)
					this.SelectedTool.SharedProps.Caption = this.txtCaption.Text;

				this.activeEditType = ActiveEditType.None;
			}
		}

		/// <summary>
		/// The localized unassigned text is stored as an empty category. Passing false keeps the
		/// category edit pending after the write.
		/// </summary>
		private void UpdateSelectedToolCategory(bool clearActiveEditType)
		{
			if (this.activeEditType == ActiveEditType.Category)
			{
				if (this.SelectedTool != null)
				{
					if (this.coCategory.Text != SR.GetString("CustomizeCategoryUnassigned"))
						this.SelectedTool.SharedProps.Category = this.coCategory.Text;
					else
						this.SelectedTool.SharedProps.Category = "";
				}

				if (clearActiveEditType)
					this.activeEditType = ActiveEditType.None;
			}

		}

		/// <summary>
		/// Any exception from setting Key is reported as a duplicate-key message. The pending state
		/// is cleared whether or not the key was accepted.
		/// </summary>
		private void UpdateSelectedToolKey()
		{
			if (this.activeEditType == ActiveEditType.Key)
			{
				if (this.SelectedTool != null)
				{
					try
					{
						this.SelectedTool.Key = this.txtKey.Text;
					}
					catch
					{
						string strError = SR.GetString("CustomizeToolKeyExistsError", this.txtKey.Text);
						UltraMessageBoxManager.Show(this, strError, SR.GetString("CustomizeToolKeyExistsErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				this.activeEditType = ActiveEditType.None;
			}
		}

		/// <summary>
		/// Writes only when an item is selected and it holds a ShortcutWrapper. Otherwise the
		/// tool's shortcut is left unchanged.
		/// </summary>
		private void UpdateSelectedToolShortcut(bool clearActiveEditType)
		{
			if (this.activeEditType == ActiveEditType.Shortcut)
			{
				if (this.SelectedTool != null)
				{
					if (this.coShortcut.SelectedIndex > -1)
					{
						ShortcutWrapper wrapper = this.coShortcut.Items[this.coShortcut.SelectedIndex].DataValue as ShortcutWrapper;

						if (wrapper != null)
							this.SelectedTool.SharedProps.Shortcut = wrapper.Shortcut;
					}
				}

				if (clearActiveEditType)
					this.activeEditType = ActiveEditType.None;
			}
		}

		#endregion Update methods

		#region Event handlers

		/// <summary>
		/// The rearrange dialog goes through the private ShowDialog, so it gets app styling and is
		/// tracked as the open sub-form. It is disposed after it closes.
		/// </summary>
		private void cmdRearrangeCommands_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogRearrangeCommands dlg = new CustomizeDialogRearrangeCommands(this.toolbarsManager, this);

			this.ShowDialog(dlg);
			dlg.Dispose();
		}
		#endregion Event handlers

		#endregion Methods.

		
		/// <summary>
		/// Once the dialog is disposed, a customizer is no longer created, so this returns null if
		/// none was built before disposal.
		/// </summary>
		internal CustomizerDialogCustomizer ToolCustomizer
		{
			get
			{
				// The Customizer makes calls off the manager which were ending up getting called
				// when the dialog had been disposed already.
				// 
				if (this.toolCustomizer == null && !this.IsDisposed)
					this.toolCustomizer = new CustomizerDialogCustomizer(this);

				return this.toolCustomizer;
			}
		}

        /// <summary>
        /// The base constructor receives a factory lambda that casts the customizer back to this
        /// type and builds the matching UI provider.
        /// </summary>
        internal class CustomizerDialogCustomizer : DesignTimeToolbarCustomizerBase
		{
			internal readonly CustomizeDialog dialog;

			internal CustomizerDialogCustomizer(CustomizeDialog dialog)
				: base(x => new CustomizerDialogUIProvider((CustomizerDialogCustomizer)x))
			{
				this.dialog = dialog;
			}

			#region Base class overrides

			/// <summary>
			/// True only in design mode and when at least one toolbar is not inherited.
			/// </summary>
			public override bool ShouldDisplayToolbarList
			{
				get	
				{
					if (this.ManagerBeingDesigned.IsDesignMode)
						foreach(IUltraToolbarDesignerInfo toolbar in this.ManagerBeingDesigned.Toolbars)
							if (!toolbar.Inherited)
								return true;

					return false;
				}
			}

			public override bool IsCustomizeDialogHandle(System.IntPtr handle)
			{
				// IsHandleCreated is checked first because reading Handle would otherwise create
				// the window handle.
				if (this.dialog != null && this.dialog.IsHandleCreated && this.dialog.Handle == handle)
					return true;


				return base.IsCustomizeDialogHandle(handle);
			}

			public override bool ShouldDisplayNewToolPlaceHolder(object toolsOwner)
			{
				// we only support "New Tool" placeholders in design mode
				return this.IsDesignMode;
			}

			/// <summary>
			/// The dialog's lists are resynced first, then the popup menu designer (if present),
			/// then the base class.
			/// </summary>
			public override void OnNewToolAdded(IToolBaseDesignerInfo tool)
			{
				// resync our combobox and list
				this.dialog.ReSyncToolAndCategoryLists(tool);

				if ( this.dialog.popupMenuDesigner != null )
					this.dialog.popupMenuDesigner.OnNewToolCreated(tool);

				base.OnNewToolAdded(tool);
			}

			/// <summary>
			/// Toolbars that are not UltraToolbar are ignored entirely, and the base class is not
			/// called for them.
			/// </summary>
			public override void OnToolbarClicked(UltraToolbarBase toolbar)
			{
				if (!(toolbar is UltraToolbar))
					return;

				this.dialog.OnToolbarClicked((UltraToolbar)toolbar);
				base.OnToolbarClicked(toolbar);
			}

			public override void OnExistingToolsInserted(IToolsCollectionBaseDesignerInfo destination)
			{
				// The popup menu designer's lists are refreshed only when tools were inserted into
				// a collection owned by a popup menu.
				if (destination != null && destination.OwnerIsPopupMenu && this.dialog.popupMenuDesigner != null)
					this.dialog.popupMenuDesigner.RefreshLists();

				base.OnExistingToolsInserted(destination);
			}

			public override void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint)
			{
				this.dialog.OnNewCustomizeToolSelected(tool, mousePoint);
				base.OnNewCustomizeToolSelected(tool, mousePoint);
			}


			public override void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
			{
				this.dialog.OnToolbarsManagerInitialized(manager);
				base.OnToolbarsManagerInitialized(manager);
			}

			public override void DragItemStart(DragItemType itemType)
			{
				this.dialog.DragToolStart();
				base.DragItemStart(itemType);
			}

			/// <summary>
			/// After the base handling, the dialog is reactivated only if it is not disposing, not
			/// disposed and still visible.
			/// </summary>
			public override void DragItemEnd(DragItemType itemType)
			{
				this.dialog.DragToolEnd();
				base.DragItemEnd(itemType);

				if (!this.dialog.Disposing && !this.dialog.IsDisposed && this.dialog.Visible)
				{
					ToolbarsManagerUtilities.ActivateForm(this.dialog);
				}
			}

			public override bool IsPointOverCustomizer(Point screenPt)
			{
				if (!this.dialog.IsHandleCreated)
					return false;

				// Checks the point against the dialog's display rectangle converted to screen
				// coordinates. Before the handle exists, no point counts as over the customizer.
				return this.dialog.RectangleToScreen(this.dialog.DisplayRectangle).Contains(screenPt);
			}

			public override bool IsPointInCurrentOpenSubForm(Point pt)
			{
				return this.dialog.IsPointInCurrentOpenSubForm(pt);
			}

			/// <summary>
			/// The customizer is off while any modal form other than this dialog is active. The
			/// rearrange-commands dialog is the only exception, so customizing keeps working while
			/// it is shown.
			/// </summary>
			public override bool IsEnabled
			{
				get
				{
					// Disable the customizer if another modal form is active.
					Form form = ToolbarsManagerUtilities.ActiveForm;

					if (form != null && form != this.dialog && 
						form.Modal && !(form is CustomizeDialogRearrangeCommands))
						return false;

					return base.IsEnabled;
				}
			}

			/// <summary>
			/// Unlike the dialog's private ShowDialog, this applies no app styling and does not
			/// record the current sub-form.
			/// </summary>
			public override DialogResult ShowDialog(Form form)
			{
				return form.ShowDialog(this.dialog);
			}

			public override System.Windows.Forms.IWin32Window DialogOwner
			{
				get
				{
					return this.dialog;
				}
			}

			protected internal override bool IsDesignMode
			{
				get
				{
					return this.dialog.designMode;
				}
			}

			protected override Control ControlToReceiveCapture
			{
				get	{ return this.dialog; }
			}

			protected internal override Control DockWithinContainer
			{
				get	{ return this.dialog; }
			}

			/// <summary>
			/// Returns the manager being designed.
			/// </summary>
			protected internal override UltraToolbarsManager ManagerBeingDesigned
			{
				// The as cast yields null when the dialog's manager is not an
				// UltraToolbarsManager.
				get { return this.dialog.toolbarsManager as UltraToolbarsManager; }
			}
			#endregion Base class overrides

			#region Private/Internal

			/// <summary>
			/// Called by the dialog's ShowDialog before a modal sub-form opens.
			/// </summary>
			internal void ClearToolBeingCustomized()
			{
				this.PlaceHolderTool = null;
				this.ToolBeingEdited = null;
			}				    

		    #endregion Private/Internal 			
		}

        internal class CustomizerDialogUIProvider : DesignTimeToolbarCustomizerUIProvider
        {
            internal CustomizerDialogUIProvider(CustomizerDialogCustomizer customizer)
                : base(customizer)
            {
            }

            /// <summary>
            /// For manager-owned tools, AcceptButton and CancelButton are cleared before the base
            /// drop-down runs, so Enter and Escape no longer trigger the dialog's default buttons.
            /// </summary>
            protected override void OnToolContextMenuDropDown(object sender, ToolDropdownEventArgs e)
            {
				// We need to remove the default buttons from the dialog.
				//
				if (e.Tool.OwnerIsToolbarsManager)
				{
					((CustomizerDialogCustomizer)this.Customizer).dialog.AcceptButton = null;
					((CustomizerDialogCustomizer)this.Customizer).dialog.CancelButton = null;
				}

                base.OnToolContextMenuDropDown(sender, e);
            }

            /// <summary>
            /// The base close-up runs first and the dialog's handler second; the click override
            /// below uses the same order.
            /// </summary>
            protected override void OnToolContextMenuCloseup(object sender, ToolDropdownEventArgs e)
            {
                base.OnToolContextMenuCloseup(sender, e);
                ((CustomizerDialogCustomizer)this.Customizer).dialog.OnToolContextMenuCloseup(sender, e);
            }

            protected override void OnToolContextMenuClick(object sender, ToolClickEventArgs e)
            {
                base.OnToolContextMenuClick(sender, e);
                ((CustomizerDialogCustomizer)this.Customizer).dialog.OnToolContextMenuClick(sender, e);
            }
        }

    }
}
