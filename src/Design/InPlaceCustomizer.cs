using System;
using System.Reflection;
using System.ComponentModel.Design;
using System.Diagnostics;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// The defintion of the class that is used to customize the toolbars
	/// at design-time. This handles dragging tool items, listening for
	/// keyboard events and displays context menus.
	/// </summary>
	/// 
	internal class InPlaceCustomizer : InPlaceCustomizerBase
	{
		/// <summary>
		/// True if all the native hooks are disabled because another 
		/// control is asking for mouse capture (like the PropertyGrid).
		/// </summary>
		private bool areHooksDisabled;

		#region Private members for per-instance data

		private MenuCommand	oldDeleteCommand;
		private MenuCommand oldMoveLeftCommand;
		private MenuCommand oldMoveRightCommand;
		private MenuCommand oldMoveUpCommand;
		private MenuCommand oldMoveDownCommand;
		private MenuCommand oldCancelCommand;
		private MenuCommand	oldDefaultActionCommand;

		// The designer class that exposes the keyboard command ids.
		//
		private const string MenuCommandsClassName = "System.Windows.Forms.Design.MenuCommands, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
	
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="InPlaceCustomizer"/>
		/// </summary>
		/// <param name="designer">The designer the customizer is attached to</param>
		/// <param name="uiProviderFactory">The factory delegate used to create the ui provider.</param>
		internal InPlaceCustomizer( IUltraToolbarsManagerDesigner designer, Func<ToolbarCustomizerBase, IToolbarCustomizerUIProvider> uiProviderFactory ) : base( designer, uiProviderFactory )
		{
		}
		#endregion Constructors

		#region Base Class Overrides

        #region DragItemEnd

        /// <summary>
        /// Called at the end of a drag.
        /// </summary>
        /// <param name="itemType">Type of the drag object.</param>
        public override void DragItemEnd(DragItemType itemType)
        {
            // Restore the old menu commands that were Removed in the
            // CloseToolContextMenus because they block the VB and
            // VBScript hosted designers from processing their shortcuts
            this.RestoreMenuCommand(ref this.oldDeleteCommand);
            // Only delete and cancel are restored here, since those are the only two removed when
            // a drag starts.
            this.RestoreMenuCommand(ref this.oldCancelCommand);

            base.DragItemEnd(itemType);
        }

        #endregion // DragItemEnd

		#region IsEnabled
		public override bool IsEnabled
		{
			get
			{
				// Check to see if the hooks are being turned off by the 
				// grid possibly. The grid obtains capture to be able to 
				// implement various extended user interactivity. We
				// don't want keyboard hook to process any messages while
				// the capture is present and the mouse is over the grid.
				// So place this test in here
				//
				// --------------------------------------------------------
				if ( this.areHooksDisabled )
					return false;
				// --------------------------------------------------------

				return base.IsEnabled;
			}
		}
		#endregion IsEnabled

		#region IsPointInCurrentOpenSubForm
		public override bool IsPointInCurrentOpenSubForm(System.Drawing.Point screenPt)
		{
			// Clicks inside the add-command or existing-tool dialogs are treated as inside the
			// open sub form so customizing stays open.
			IntPtr handle = NativeWindowMethods.WindowFromPointApi( screenPt );
			System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromChildHandle(handle);

			System.Windows.Forms.Form parentForm = ctrl == null ? null : ctrl.FindForm();
			if (parentForm is CustomizeDialogAddCommand || parentForm is CustomizeDialogExistingTool)
				return true;

			return base.IsPointInCurrentOpenSubForm(screenPt);
		}
		#endregion IsPointInCurrentOpenSubForm


		public override void OnApplicationMenuButtonClicked()
		{
			// Select the application menu that matches the resolved file menu style.
			//
			Ribbon ribbon = this.ManagerBeingDesigned.Ribbon;
			
			// Any style not listed leaves LastSelectedObject as it was.
			switch ( ribbon.FileMenuStyleResolved )
			{
				case FileMenuStyle.ApplicationMenu:

					this.LastSelectedObject = ribbon.ApplicationMenu;
					break;
				case FileMenuStyle.ApplicationMenu2010:
				    this.LastSelectedObject = ribbon.ApplicationMenu2010;
				    break;
				case FileMenuStyle.None:

					this.LastSelectedObject = null;
					break;
			}
			
			this.SelectInDesigner();
			base.OnApplicationMenuButtonClicked();
		}

		public override void OnContextualTabGroupClicked(ContextualTabGroup group)
		{
			// These overrides record the clicked object before calling the base class so selection
			// tracking sees the new object.
			this.LastSelectedObject = group;
			this.SelectInDesigner();
			base.OnContextualTabGroupClicked(group);
		}

		public override void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter)
		{
			this.LastSelectedObject = filter;
			this.SelectInDesigner();
			base.OnGalleryFilterClicked(filter);
		}

		public override void OnGalleryGroupClicked(GalleryToolItemGroup group)
		{
			this.LastSelectedObject = group;
			this.SelectInDesigner();
			base.OnGalleryGroupClicked(group);
		}

		public override void OnGalleryItemClicked(GalleryToolItem item)
		{
			this.LastSelectedObject = item;
			this.SelectInDesigner();
			base.OnGalleryItemClicked(item);
		}

		public override void OnNewCustomizeToolSelected( ToolBase tool, Point mousePoint )
		{
			this.LastSelectedObject = tool;
			this.SelectInDesigner( );
			base.OnNewCustomizeToolSelected( tool, mousePoint );
		}

		public override void OnRibbonGroupClicked(RibbonGroup group)
		{
			this.LastSelectedObject = group;
			this.SelectInDesigner();
			base.OnRibbonGroupClicked(group);
		}

		public override void OnTabClicked(RibbonTab tab)
		{
			this.LastSelectedObject = tab;
			this.SelectInDesigner();
			base.OnTabClicked(tab);
		}
		
		public override void OnToolbarClicked( UltraToolbarBase toolbar )
		{
			this.LastSelectedObject = toolbar;
			this.SelectInDesigner( );
			base.OnToolbarClicked( toolbar );
		}
		#endregion Base Class Overrides

		#region Methods

		/// <summary>
		/// The designer's selection follows what the customizer selected, so that the property grid shows it.
		/// </summary>
		private void SelectInDesigner( )
		{
			ISelectionService selection = this.GetService( typeof( ISelectionService ) ) as ISelectionService;

			if ( selection != null && this.LastSelectedObject != null )
				selection.SetSelectedComponents( new object[] { this.LastSelectedObject }, SelectionTypes.Primary );
		}

		#region RemoveAndStoreMenuCommand

		/// <summary>
		/// Gets the MenuCommand object given the specifed information
		/// and removes it from the menu command service
		/// </summary>
		/// <param name="className">Name of the class containing the field</param>
		/// <param name="fieldName">Name of the field containing the command id object</param>
		/// <param name="command">Out parameter of the removed command</param>
		private void RemoveAndStoreMenuCommand(string className, string fieldName, ref MenuCommand command)
		{
			try
			{
				Type commandType = Type.GetType(className);
				if (commandType == null)
					return;

				// Get the field info for the field specified and stop if we can't find guids.
				FieldInfo fieldInfo = commandType.GetField(fieldName, BindingFlags.Public|BindingFlags.Static);
				if (fieldInfo == null)
					return;
									
				// Retrieve the command id from the field info.
				CommandID commandID = (CommandID)fieldInfo.GetValue(null);

				// And remove the command from the menu command service
				this.RemoveAndStoreMenuCommand( commandID, ref command );
			}
			catch(System.Exception)
			{
			}
		}

		/// <summary>
		/// Removes the specified command from the menu command service and returns
		/// it to the caller
		/// </summary>
		/// <param name="commandId">ID of the command to remove</param>
		/// <param name="command">Out parameter of the removed command</param>
		private void RemoveAndStoreMenuCommand(CommandID commandId, ref MenuCommand command)
		{
			// Breaks into an attached debugger if a stored command would be overwritten before it
			// has been restored, since the earlier command would then never be re-added.
			if (command != null)
				System.Diagnostics.Debugger.Break();

			// Retrieve the menu command service.
			IMenuCommandService commandService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;

			if (null != commandService)
			{
				// Retrieve the command.
				command = commandService.FindCommand(commandId);
				if (null != command)
				{
					// Remove the command and stop.
					commandService.RemoveCommand( command );
				}
			}		
		}

		#endregion // RemoveAndStoreMenuCommand

		#region RestoreMenuCommand

		/// <summary>
		/// Sets the specified menu command back into the menu command service
		/// </summary>
		/// <param name="command">The command to restore</param>
		private void RestoreMenuCommand(ref MenuCommand command)
		{
			// If it is null, leave
			if (command == null)
				return;

			// Otherwise, set the current service using the output parameter.
			IMenuCommandService commandService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;

			if (null != commandService)
				commandService.AddCommand(command);
				
			// Cleared so that a second restore cannot add the same command twice.
			command = null;
		}
		#endregion RestoreMenuCommand
		#endregion Methods

		#region Internal Methods
		#region AreNativeHooksDisabled
		/// <summary>
		/// Gets/sets whether the native design-time keyboard hooks are disabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">The native hooks may be disabled by outside parties
		/// when they want mouse capture. For example, the property browser (or property grid)
		/// often captures the mouse in order to execute various resizing and non-rectangular portions
		/// of the grid. If that is the case, the native event hook should be disabled to prevent the keyboard
		/// events from processing. </p>
		/// </remarks>
		/// 
		internal bool AreNativeHooksDisabled
		{
			get
			{
				return this.areHooksDisabled;
			}
			set
			{
				// Set by outside code; while true IsEnabled is false and keyboard hook messages
				// are not processed.
				this.areHooksDisabled = value;
			}
		}
		#endregion AreNativeHooksDisabled
		#endregion Internal Methods

		#region Overridden Methods

		#region CloseToolContextMenus
		/// <summary>
		/// Called after the CloseToolContextMenus method is called during drag
		/// of an item.
		/// </summary>
		protected override void OnAfterCloseToolContextMenusForItemDrag()
		{
			// Remove the commands handled by the host during the drag so that
			// its command filter does not process the keyboard shortcuts and
			// passes the messages on to the designer's message filter.

			//  remove delete
			this.RemoveAndStoreMenuCommand( StandardCommands.Delete, ref this.oldDeleteCommand );

			//  remove cancelkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyCancel", ref this.oldCancelCommand );

			// The commands are removed before the base call, and DragItemEnd restores them.
			base.OnAfterCloseToolContextMenusForItemDrag();
		}
		#endregion CloseToolContextMenus

		#region RestoreRootToolMenuCommands
		/// <summary>
		/// Restores the root tool menu commands that where removed in the RemoveRootToolMenuCommands method
		/// </summary>
		internal void RestoreRootToolMenuCommands()
		{
			// Restore the menu commands
			// 			
			this.RestoreMenuCommand(ref this.oldDeleteCommand);
			// Every field is restored here, including delete and cancel, which may instead have
			// been removed by a drag; fields that are already null are skipped.
			this.RestoreMenuCommand(ref this.oldMoveDownCommand);
			this.RestoreMenuCommand(ref this.oldMoveLeftCommand);
			this.RestoreMenuCommand(ref this.oldMoveRightCommand);
			this.RestoreMenuCommand(ref this.oldMoveUpCommand);
			this.RestoreMenuCommand(ref this.oldCancelCommand);
			this.RestoreMenuCommand(ref this.oldDefaultActionCommand);
		}
		#endregion RestoreRootToolMenuCommands

		#region RemoveRootToolMenuCommands
		/// <summary>
		/// Removes the supported commands for VS.NET and VBScript during the context pop up
		/// </summary>
		internal void RemoveRootToolMenuCommands()
		{
			// remove delete
			this.RemoveAndStoreMenuCommand( StandardCommands.Delete, ref this.oldDeleteCommand );

			//  remove movedownkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyMoveDown", ref this.oldMoveDownCommand );

			//  remove moveleftkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyMoveLeft", ref this.oldMoveLeftCommand );

			//  remove moverightkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyMoveRight", ref this.oldMoveRightCommand );

			//  remove moveupkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyMoveUp", ref this.oldMoveUpCommand );

			//  remove cancelkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyCancel", ref this.oldCancelCommand );

			//  remove returnkey
			this.RemoveAndStoreMenuCommand( MenuCommandsClassName, "KeyDefaultAction", ref this.oldDefaultActionCommand );
		}
		#endregion RemoveRootMenuCommands
		#endregion Overridden Methods

		#region OnKeyboardHookCallback
		/// <summary>
		/// Overriden Keyboard event handler.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b>The native hooks may be disabled by outside
		/// parties when they want mouse capture. For example, the property browser (or property grid)
		/// often captures the mouse in order to execute various resizing and non-rectangular portions
		/// of the grid. If that is the case, the native event hook should be disabled to prevent the keyboard
		/// events from processing. </p> 
		/// <seealso cref="AreNativeHooksDisabled"/>
		/// </remarks> 
		/// 
		protected override void OnKeyboardHookCallback( object sender, KeyHookEventArgs e )
		{
			// Call the base member
			base.OnKeyboardHookCallback( sender, e );

			// Exit if the message should not be processed
			if (!this.ShouldProcessKeyHookMessage(e))
			{
				// Hook messages are handled only when ShouldProcessKeyHookMessage accepts them;
				// keys that reach the checks below but match nothing are left unhandled.
				return;
			}

			// Handle the delete key
			if ( e.EventType == KeyEventType.KeyDown )
			{				
				// Retrieve the key data
				Keys key = e.KeyData;

				// Delete Key
				if ( key == Keys.Delete )
				{
					// Handle only for tools
					if ( this.SelectedObject is ToolBase )
					{
						// Objects that cannot be modified are not deleted and the key is left
						// unhandled.
						ToolBase selectedTool = this.SelectedObject as ToolBase;

						if ( selectedTool.CanBeModified )
						{
							// We want the hierarchy tool tip to tell us that something is selected
							// if it was hidden before.
							// Therefore we set the last selected object to null.
							//
							this.LastSelectedObject = null;

							// It is alright, we are allowed to delete the tool. Delete the tool.
							selectedTool.Delete( );

                            // When we deleted a tool that is currently in the tool being customized, we don't want
                            // to continually update the scroll position based on the tool being customized.
                            //
                            this.ManagerBeingDesigned.ToolBeingCustomized = null;
							// Marks the key as handled so the host does not also run its own
							// delete.
							e.Handled = true;

							return;
						}
					}
					// The same delete keystroke should work for toolbars.
					//
					else if ( this.SelectedObject is UltraToolbar )
					{
						UltraToolbar toolbar = this.SelectedObject as UltraToolbar;
						if ( toolbar.CanBeModified )
						{
							// We want the hierarchy tool tip to tell us that something is selected
							// if it was hidden before.
							// Therefore we set the last selected object to null.
							//
							this.LastSelectedObject = null;

							// A toolbar with no parent collection is not removed, but the key
							// still counts as handled.
							if ( null != toolbar.ParentCollection )
								toolbar.ParentCollection.Remove( toolbar );

							// the grid shows the manager then, as after a tool's removal
							this.ManagerBeingDesigned.EnsureComponentIsSelectedInDesigner( );

							e.Handled = true;
							return;
						}
					}
						// The del key also deletes ribbon tabs and groups.
						//
						// ------------------------------------------------------------------------
					else if ( this.SelectedObject is RibbonTab )
					{
						RibbonTab tab = this.SelectedObject as RibbonTab;
						if ( tab.CanBeModified )
						{
							// We want the hierarchy tool tip to tell us that something is selected
							// if it was hidden before.
							// Therefore we set the last selected object to null.
							//
							this.LastSelectedObject = null;

							RibbonTabCollection tabs = tab.ParentCollection;
							if ( null != tabs )
							{
								// The index is read before removal so the tab that moved into that
								// slot can be selected; deleting the last tab selects the one
								// before it.
								int index = tab.Index;
								tabs.RemoveAt( index ); 

								// For example, removing index 2 of 3 leaves 2 tabs, so Min(2, 1)
								// selects index 1; removing the only tab gives -1 and nothing is
								// selected.
								index = Math.Min( index, tabs.Count - 1 );
								if ( index >= 0 )
									tabs.Ribbon.SelectedTab = tabs[index];
							}

							this.ManagerBeingDesigned.EnsureComponentIsSelectedInDesigner( );

							e.Handled = true;
							return;
						}
					}
					else if ( this.SelectedObject is RibbonGroup )
					{
						RibbonGroup group = this.SelectedObject as RibbonGroup;
						if ( group.CanBeModified )
						{
							// We want the hierarchy tool tip to tell us that something is selected
							// if it was hidden before.
							// Therefore we set the last selected object to null.
							//
							this.LastSelectedObject = null;

							if ( null != group.ParentCollection )
								group.ParentCollection.Remove( group );

							this.ManagerBeingDesigned.EnsureComponentIsSelectedInDesigner( );

							e.Handled = true;
						}
					}
					// ------------------------------------------------------------------------
				}
			}
		}
		#endregion onKeyboardHookCallback

		#region Properties

		#region ShouldDisplayDesignerButton
		/// <summary>
		/// Returns true if designer buttons should be displayed.
		/// </summary>
		public override bool ShouldDisplayDesignerButtons
		{
			get
			{
				// Designer buttons, new-tool placeholders and the toolbar list are hidden when the
				// designer reports an inherited read-only component.
				return false == this.Designer.IsInheritedReadOnly;
			}
		}
		#endregion ShouldDisplayDesignerButton

		#region ShouldDisplayNewToolPlaceHolder
		/// <summary>
		/// Returns whether to display the place holder used to add a new tool 
		/// to a tool owner in the hierarchy designer
		/// </summary>
		/// <param name="toolsOwner">The tool owner for which to decide whether to show the place holder.</param>
		/// <returns>True if new tool place holder should be displayed for the specified tool owner.</returns>
		public override bool ShouldDisplayNewToolPlaceHolder( object toolsOwner )
		{
			return false == this.Designer.IsInheritedReadOnly;
		}
		#endregion ShouldDisplayNewToolPlaceHolder

		#region ShouldDisplayToolbarList
		/// <summary>
		/// Returns true if toolbar list should be displayed in the hierarchy.
		/// </summary>
		public override bool ShouldDisplayToolbarList
		{
			get
			{
				return false == this.Designer.IsInheritedReadOnly;
			}
		}
		#endregion ShouldDisplayToolbarList

		#endregion Properties
	}
	
	/// <summary>
	/// Ui provider that will remove designer commands from the host when processing
	/// the command.
	/// </summary>
	internal class InPlaceCustomizerUIProvider : DesignTimeToolbarCustomizerUIProvider
	{
		/// <summary>
		/// Initializes a new <see cref="InPlaceCustomizerUIProvider"/>
		/// </summary>
		/// <param name="customizer"><see cref="InPlaceCustomizer"/></param>
		internal InPlaceCustomizerUIProvider( InPlaceCustomizer customizer )
			: base( customizer )
		{
		}

		/// <summary>
		/// Invoked after a context menu for a tool is closed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event arguments.</param>
		protected override void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
		{
			base.OnToolContextMenuCloseup( sender, e );

			// Only root-level tools had their commands removed when the menu dropped down, so only
			// they restore them on close.
			if ( e.Tool.OwnerIsToolbarsManager )
				((InPlaceCustomizer)this.Customizer).RestoreRootToolMenuCommands( );
		}

		/// <summary>
		/// Invoked when a context menu for a tool is being opening.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event arguments.</param>
		protected override void OnToolContextMenuDropDown( object sender, ToolDropdownEventArgs e )
		{
			// Commands are removed before the base opens the menu, so the host does not take the
			// arrow, Enter, Escape or Delete keys while it is open.
			if ( e.Tool.OwnerIsToolbarsManager )
				((InPlaceCustomizer)this.Customizer).RemoveRootToolMenuCommands( );

			base.OnToolContextMenuDropDown( sender, e );
		}
	}
}
