using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// Design-time customizer that routes context menus, the New Tool menu and the toolbar list
    /// through a lazily created UI provider, and tracks what is selected on the design surface.
    /// </summary>
    internal abstract class DesignTimeToolbarCustomizerBase : ToolbarCustomizerBase
    {
        /// <summary>
        /// Tool currently being edited.
        /// </summary>
        private IToolBaseDesignerInfo toolBeingEdited;

        /// <summary>
        /// Placeholder dropdown tool.
        /// </summary>
        private NewToolPlaceHolderTool placeHolderTool;

        /// <summary>
        /// Value indicating whether the tool responded to a click on a tool in the New Tool dropdown
        /// </summary>
        internal bool isProcessingNewToolMenuClick;

        /// <summary>
        /// Backing field for LastSelectedObject; assign through the property so the old and new
        /// selections are repainted and edit rules are applied.
        /// </summary>
        private object lastSelectedObject;

        /// <summary>
        /// UI provider that is used to display the context menus and the toolbar list.
        /// </summary>
        private IToolbarCustomizerUIProvider internalToolbarsManager;

        /// <summary>
        /// Called at most once per lifetime of the provider, the first time InternalManager is
        /// read; it receives this customizer so the provider can read its state back.
        /// </summary>
        private Func<DesignTimeToolbarCustomizerBase, IToolbarCustomizerUIProvider> uiProviderFactory;

        #region Virtual methods

        /// <summary>
        /// Determines whether we're actually in design mode.
        /// </summary>
        protected internal abstract bool IsDesignMode { get; }

        /// <summary>
        /// Container used to dock manager if it is visible on a designer.
        /// </summary>
        protected internal abstract Control DockWithinContainer { get; }

        #endregion //Virtual methods

        protected DesignTimeToolbarCustomizerBase(Func<DesignTimeToolbarCustomizerBase, IToolbarCustomizerUIProvider> uiProviderFactory)
        {
            this.uiProviderFactory = uiProviderFactory;
        }
        #region Base class overrides

        #region DisplayNewToolContextMenu


		/// <summary>
		/// Displays the New Tool dropdown whose location is determined by the placeholder tool's element.
		/// </summary>
        public override void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt)
		{			
			// InternalManager can return null if the factory returned null, so every display
			// method bails out quietly in that case.
			if (this.InternalManager == null)
				return;

			// Close any open tool menu first so two context menus are never shown at once.
			this.CloseToolContextMenus();

			// Make sure the ToolBeingCustomized property is null because we are not editing
			// an existing tool.
			this.ManagerBeingDesigned.ToolBeingCustomized = null;
			// Setting PlaceHolderTool also clears ToolBeingEdited, so ToolBeingCustomized resolves
			// to the placeholder while this menu is open.
			this.PlaceHolderTool = placeHolder;
			
			this.InternalManager.DisplayNewToolContextMenu(placeHolder, screenPt);
			return;
		}
		#endregion //DisplayNewToolContextMenu

		#region DisplayToolContextMenu
		/// <summary>
		/// Displays the context menu for the specified tool.
		/// </summary>
		/// <param name="tool">The tool to be edited</param>
		/// <param name="pt">Location where the menu will be displayed</param>
		/// <param name="exclusionRect">A rectangle which, when applicable, prevents the dropdown from overlapping it when displaying itself</param>
		/// <param name="dropdownPosition">Position where dropdown is displayed if there is not enough room to display it in the preferred position</param>
        public override void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition)
		{
			// end any context menu that may currently be displayed.
			((IToolbarCustomizer)this).CloseToolContextMenus();

			// Check for null tool
			if ( tool == null )
				return;

			// Checked after closing menus so a rejected request still dismisses whatever was open.
			if ( null == this.InternalManager )
				return;

			// Tools that cannot be modified get no menu, and ToolBeingEdited is left unchanged.
			if ( false == tool.CanBeModified )
				return;

			// make the tool being customized the current tool.
			this.ToolBeingEdited = tool;

			// display the popup menu.
			this.InternalManager.DisplayToolContextMenu(tool, pt, exclusionRect, dropdownPosition);
		}
		#endregion //DisplayToolContextMenu

		#region DisplayToolbarList

		/// <summary>
		/// Displays a list of all toolbars the user can show or hide.
		/// </summary>
		/// <param name="screenPt">Location where the list will appear.</param>
        public override void DisplayToolbarList(Point screenPt)
		{
			((IToolbarCustomizer)this).CloseToolContextMenus();

            // Menus are closed even when the list is not shown.
            if ( false == this.ShouldDisplayToolbarList )
                return;

			if ( null != this.InternalManager )
                this.InternalManager.DisplayToolbarList(screenPt);
		}
		#endregion //DisplayToolbarList

        #region ExpandToolbarsToDisplayAllTools

        /// <summary>
        /// Determines whether this customizer needs other toolbars to be expanded in order to display all
        /// tools available.
        /// </summary>
        public override bool ExpandToolbarsToDisplayAllTools
        {
            // The designer always wants every tool visible so any of them can be selected and
            // edited.
            get { return true; }
        }

        #endregion //ExpandToolbarsToDisplayAllTools

        #region OnEnterCustomizeMode

        /// <summary>
        /// Performs any processing that needs to occur when the toolbars manager is placed into customize mode.
        /// </summary>
        /// <param name="managerBeingDesigned">The toolbars manager being designed</param>
        public override void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned)
        {
            base.OnEnterCustomizeMode(managerBeingDesigned);

            // Cleared after the base call so each customize session starts with nothing selected.
            this.LastSelectedObject = null;
        }

        #endregion //OnEnterCustomizeMode

        #region OnExitCustomizeMode

        public override void OnExitCustomizeMode()
        {
            base.OnExitCustomizeMode();

            // Clearing through the property repaints the previously selected item so its selection
            // marking goes away.
            this.LastSelectedObject = null;
        }

        #endregion //OnExitCustomizeMode

        #region OnExistingToolsInserted

        /// <summary>
        /// Performs any necessary processing once a tool is inserted into a collection.
        /// </summary>
        /// <param name="destination">Collection the tools were inserted into</param>
        public override void OnExistingToolsInserted(IToolsCollectionBaseDesignerInfo destination)
        {
            // A null destination does nothing; otherwise the dropdown that shows the destination
            // is rebuilt so the inserted tools appear while it is open.
            if (destination != null)
            {
                // refresh items in the container
                if (destination.OwnerIsPopupMenu)
                {
                    ((PopupMenuTool)destination.Owner).RefreshDropDownContents();
                }
                else if (destination.Owner is UltraTaskPaneToolbar)
                {
                    ((UltraTaskPaneToolbar)destination.Owner).NavigationMenuTool.RefreshDropDownContents();
                }
                else if (destination.Owner is ApplicationMenuAreaBase)
                {
                    ((ApplicationMenuAreaBase)destination.Owner).FileMenu.RefreshDropDownContents();
                }
                else if (destination.Owner is UltraToolbarBase)
                {
                    // Only a toolbar whose quick customize dropdown is open needs the refresh
                    // below; closed toolbars pick up changes when next shown.
                    UltraToolbarBase tb = destination.Owner as UltraToolbarBase;

                    if (tb.IsAnyToolOpen &&
                        tb.ToolbarsManager != null &&
                        tb.QuickCustomizeTool != null &&
                        tb.QuickCustomizeTool.IsOpen)
                    {
                        // We need to ensure the QAT is positioned before the auto-generated
                        // merged tools are updated.
                        //
                        if (tb is QuickAccessToolbar)
                        {
                            // The Quick Access Toolbar must be laid out before the merged tool
                            // clones are regenerated, otherwise the clones reflect the old layout.
                            UltraToolbarsDockArea ribbonDockArea = ((QuickAccessToolbar)tb).Ribbon.RibbonContainer;

                            if (ribbonDockArea != null)
                                ribbonDockArea.MainUIElement.VerifyChildElements();
                        }

                        // Rebuild the dropdown first, then sync the cloned merged tools on its
                        // menu toolbar.
                        tb.QuickCustomizeTool.RefreshDropDownContents();

                        UltraToolbar quickCustomizeClone = tb.QuickCustomizeTool.MenuToolbar as UltraToolbar;

                        if (quickCustomizeClone != null)
                            ToolbarDesigner.UpdateClonedMergedTools(quickCustomizeClone, false, false);


                        // If we are editting a bumped tool and we dropped into the quick
                        // customize we need to use the cloned tool then update the tool
                        // being customized since the tool that may have been added to the 
                        // tool being customized's parent may not be the one being edited
                        // (it may have been discarded).
                        // 
                        if (this.SelectedObject is ToolBase)
                        {
                            ToolBase selTool = (ToolBase)this.SelectedObject;

                            // Only applies when the selected tool is a clone in a bumped tools
                            // toolbar that belongs to this same root toolbar's quick customize
                            // menu.
                            if (selTool.OwnerIsToolbarInternal && 
                                selTool.OwningToolbarInternal.IsBumpedToolsToolbar &&
                                tb.MainRootToolbar == tb.QuickCustomizeTool.PopupOwnerToolInternal.ToolbarInternal)
                            {
                                QuickCustomizeAgentBase quickAgent = tb.QuickCustomizeTool.MenuAgent as QuickCustomizeAgentBase;

                                if (quickAgent != null && quickAgent.BumpedToolsToolbar != null)
                                {
                                    // The refresh may have discarded the old clone, so find the
                                    // new clone made from the same source tool and edit that one
                                    // instead.
                                    foreach (ToolBase quickTool in quickAgent.BumpedToolsToolbar.Tools)
                                    {
                                        if (quickTool.ClonedFromTool == selTool.ClonedFromTool)
                                        {
                                            this.ToolBeingEdited = quickTool;
                                            quickTool.ToolbarsManager.ToolBeingCustomized = quickTool;
                                            // Stop at the first match; both the customizer and the
                                            // manager now point at the fresh clone.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion //OnExistingToolsInserted

        /// <summary>
        /// Allows the customizer to perform any processing necessary after a tool has been inserted into a collection.
        /// </summary>
        /// <param name="tool">The tool added to a tools collection.</param>
        public override void OnNewToolAdded(IToolBaseDesignerInfo tool)
        {
            // If the tool being edited is a clone within the bumped tools toolbar
            // then use the tool it was cloned from.
            //
            IToolBaseDesignerInfo toolBeingEdited = this.ToolBeingCustomized;

            // Bumped tools toolbar entries are clones, so the insert has to go into the source
            // tool's own collection.
            if (toolBeingEdited != null && 
                toolBeingEdited.OwnerIsToolbarInternal && 
                toolBeingEdited.OwningToolbarInternal.IsBumpedToolsToolbar)
            {
                toolBeingEdited = toolBeingEdited.ClonedFromTool;
            }

            if (toolBeingEdited != null)
            {
                // The new tool goes in at the edited tool's index, i.e. just before it; for
                // example, editing the tool at index 2 puts the new tool at 2 and moves the edited
                // one to 3.
                int newIndex = toolBeingEdited.ParentCollection.IndexOf(toolBeingEdited);

                // just in case
                if (newIndex < 0)
				{
                    // If the tool is no longer found, append at the end instead of inserting at
                    // -1.
                    newIndex = toolBeingEdited.ParentCollection.Count;
				}

                // make sure we add it within the tools collection using the internal method
				toolBeingEdited.ParentCollection.InternalInsertAt(tool, newIndex, false);

				// Check the IsFirstInGroup property and move it to
				// the next tool if set
				if ( toolBeingEdited.InstanceProps.IsFirstInGroup )
				{
					// The new tool now sits where the group started, so the group start flag moves
					// onto it; newIndex now refers to the inserted tool.
					toolBeingEdited.InstanceProps.IsFirstInGroup = false;
					toolBeingEdited.ParentCollection[newIndex].InstanceProps.IsFirstInGroup = true;
				}

				// Let the default toolbars manager know about it as well.
				this.OnExistingToolsInserted(toolBeingEdited.ParentCollection);
            }
        }

		/// <summary>
		/// A newly initialized manager may not contain the old selection, so it is cleared before
		/// the base runs.
		/// </summary>
		public override void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
		{
			this.LastSelectedObject = null;

			base.OnToolbarsManagerInitialized (manager);
		}

		/// <summary>
		/// Returns the element that represents the selected object on the designer.
		/// </summary>
        public override object SelectedObject
		{
			// The selection is whatever LastSelectedObject holds, which is null for inherited or
			// unmodifiable items.
			get 
			{
				return this.LastSelectedObject;
			}
		}



        #region ShouldDisplayInsertionPoint

		/// <summary>
		/// Determines whether the insertion point becomes visible for a toolbar item.
		/// </summary>
        public override bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement)
		{
			// Shown only while a New Tool menu click is being handled, and only on the tool being
			// customized.
			return 
                // doesn't apply unless a button click was made
				this.isProcessingNewToolMenuClick 
                // make sure the tool is being edited
                && tool != null && (object)tool == this.ToolBeingCustomized 
                // if we're editing one of many tools, only display an insertion bar through the clone
				&& tool.ParentCollection.GetOccurrenceNumber( tool ) == this.ToolBeingCustomized.ParentCollection.GetOccurrenceNumber( this.ToolBeingCustomized);
		}
        #endregion //ShouldDisplayInsertionPoint

        #region Dispose
        /// <summary>
        /// Releases resources used by the customizer.
        /// </summary>
        public override void Dispose()
        {
            // The provider owns the popup toolbars manager, so it is disposed and dropped before
            // the base cleanup runs.
            if (this.internalToolbarsManager != null)
            {
                this.internalToolbarsManager.Dispose();
                this.internalToolbarsManager = null;
            }

            base.Dispose();
        }
        #endregion //Dispose

        #endregion //Base class overrides

        #region Properties

        /// <summary>
        /// Returns the internal manager which is used to display the various context menus.
        /// </summary>
        protected override IToolbarCustomizerUIProvider InternalManager 
		{
			get
			{
				// Created on first use so no provider exists until a menu is actually needed.
				if (this.internalToolbarsManager == null)
				{
					this.internalToolbarsManager = this.uiProviderFactory(this);
				}

				return this.internalToolbarsManager;
			}
		}

        /// <summary>
        /// The New Tool PlaceHolderTool being edited.
        /// </summary>
        protected internal NewToolPlaceHolderTool PlaceHolderTool
        {
            get
            {
                return this.placeHolderTool;
            }
            set
            {
                this.placeHolderTool = value;
                // The placeholder and the edited tool exclude each other; setting one always
                // clears the other.
                this.toolBeingEdited = null;
            }
        }

        /// <summary>
        /// The Tool being edited.
        /// </summary>
        protected internal IToolBaseDesignerInfo ToolBeingEdited
        {
            get
            {
                return this.toolBeingEdited;
            }
            protected set
            {
                this.toolBeingEdited = value;
                this.placeHolderTool = null;
            }
        }

        /// <summary>
        /// Gets or sets the object that is the last object to be selected on the design surface.
        /// </summary>
        protected internal object LastSelectedObject
        {
            get
            {
                return this.lastSelectedObject;
            }
            set
            {
                // Setting the same object again skips the repaints and the TypeDescriptor refresh.
                if (value == this.lastSelectedObject)
                    return;

                // Repaint the old selection before replacing it so its selection marking is
                // removed; a disposed toolbar is skipped.
                UltraToolbarBase prevToolbar = this.lastSelectedObject as UltraToolbarBase;

                if (prevToolbar != null &&
                    prevToolbar.Disposed == false &&
                    prevToolbar.UIElement != null)
                {
                    prevToolbar.UIElement.Invalidate(false);
                }
                else if (this.lastSelectedObject is RibbonTab)
                {
                    ((RibbonTab)this.lastSelectedObject).InvalidateTabItem();
                }
                else if (this.lastSelectedObject is RibbonGroup)
                {
                    ((RibbonGroup)this.lastSelectedObject).InvalidateElements();
                }
                else if (this.lastSelectedObject is ApplicationMenu)
                {
                    ((ApplicationMenu)this.lastSelectedObject).Ribbon.InvalidateApplicationMenuButton();
                }
                else if (this.lastSelectedObject is ContextualTabGroup)
                {
                    ((ContextualTabGroup)this.lastSelectedObject).InvalidateCaption();
                }

                // Ensure that the toolbar selected in the minitoolbar is unmarked etc.
                if (value != null && !( value is ToolBase ))
                    this.ManagerBeingDesigned.ToolBeingCustomized = null;

                // Stored before the new object is repainted, because painting reads
                // SelectedObject.
                this.lastSelectedObject = value;

                // The new object is repainted even if the checks below then clear the selection.
                if (value is UltraToolbarBase &&
                    ((UltraToolbarBase)value).UIElement != null)
                {
                    ((UltraToolbarBase)value).UIElement.Invalidate(false);
                }
                else if (this.lastSelectedObject is RibbonTab)
                {
                    ((RibbonTab)this.lastSelectedObject).InvalidateTabItem();
                }
                else if (this.lastSelectedObject is RibbonGroup)
                {
                    ((RibbonGroup)this.lastSelectedObject).InvalidateElements();
                }
                else if (this.lastSelectedObject is ApplicationMenu)
                {
                    ((ApplicationMenu)this.lastSelectedObject).Ribbon.InvalidateApplicationMenuButton();
                }
                else if (this.lastSelectedObject is ContextualTabGroup)
                {
                    ((ContextualTabGroup)this.lastSelectedObject).InvalidateCaption();
                }

                // Don't allow inherited toolbars or tools to be edited
                if (value is UltraToolbarBase && ((UltraToolbarBase)value).Inherited)
                    this.lastSelectedObject = null;
                else
                    if (value is ToolBase && ((ToolBase)value).Inherited)
                    this.lastSelectedObject = null;

                else if (value is RibbonGroup && !((RibbonGroup)value).CanBeModified)
                    this.lastSelectedObject = null;

                else if (value is RibbonTab && !((RibbonTab)value).CanBeModified)
                    this.lastSelectedObject = null;

                // When a tool is selected, focus moves to the mini toolbar window if a mini
                // toolbar designer exists.
                if (value is ToolBase)
                {
                    MiniToolbarDesigner miniToolbarDesigner = this.ManagerBeingDesigned.MiniToolbarDesigner;

                    if (miniToolbarDesigner != null)
                        miniToolbarDesigner.ActiveControl = (Control)miniToolbarDesigner.MiniToolbarWindow;
                }

                // refresh so that the member visibility is updated
                TypeDescriptor.Refresh(this.ManagerBeingDesigned);
            }
        }

        /// <summary>
        /// Gets the object being customized; that is, either the ToolBeingEdited or the PlaceHolderTool.
        /// </summary>
        protected IToolBaseDesignerInfo ToolBeingCustomized
        {
            get
            {
                if (this.toolBeingEdited != null)
                    return this.toolBeingEdited;

                IToolBaseDesignerInfo placeHolder = this.placeHolderTool;

                return placeHolder;
            }
        }
        #endregion //Properties
    }
}
