using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// Base implementation of <see cref="IToolbarCustomizerUIProvider"/>.
    /// </summary>
    internal abstract class DesignTimeToolbarCustomizerUIProviderBase : IToolbarCustomizerUIProvider, IDisposable
    {
        /// <summary>
        /// Separate toolbars manager used only to host the designer's popup menus; it is created
        /// lazily and owned by this provider.
        /// </summary>
        private UltraToolbarsManager internalToolbarsManager;
        private ToolbarListMenuAgent toolbarListAgent;

        #region Abstract
        protected abstract Control DockWithinContainer { get; }

        public abstract IUltraToolbarsManagerDesignerInfo ManagerBeingDesigned { get; }

        public abstract IToolBaseDesignerInfo ToolBeingEdited { get; }

        public abstract INewToolPlaceHolderToolDesignerInfo PlaceHolder { get; }

        public abstract bool IsDesignMode { get; }

        protected abstract bool IsProcessingNewToolMenuClick { get; set; }

        protected abstract IToolAddedNotification ToolAddedNotification { get; }
        #endregion //Abstract

        #region IToolbarCustomizerUIProvider Members

        /// <summary>
        /// Once set by Dispose, InternalManager stops creating a new manager and returns null.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public bool HasOpenPopup
        {
            get
            {
                // Reads the field directly so asking this never creates the manager.
                return null != this.internalToolbarsManager &&
                    null != this.internalToolbarsManager.CurrentPopupControl;
            }
        }

        private UltraToolbarsManager InternalManager
        {
            get
            {
                // After disposal no new manager is made, so callers may get null.
                if (this.internalToolbarsManager == null &&
                    !this.IsDisposed)
                {
                    this.internalToolbarsManager = new UltraToolbarsManager();
                    this.internalToolbarsManager.IsCustomizerToolbarManager = true;
                    this.internalToolbarsManager.DockWithinContainer = this.DockWithinContainer;

                    this.internalToolbarsManager.AfterToolCloseup += new ToolDropdownEventHandler(this.OnToolContextMenuCloseup);
                    this.internalToolbarsManager.ToolClick += new ToolClickEventHandler(this.OnToolContextMenuClick);
                    this.internalToolbarsManager.AfterToolDropdown += new ToolDropdownEventHandler(this.OnToolContextMenuDropDown);
                }

                // The style and app styling are copied from the manager being designed on every
                // access, so the menus keep up with changes to it.
                if(this.internalToolbarsManager != null && this.ManagerBeingDesigned != null)
                {
                    this.internalToolbarsManager.Style = this.ManagerBeingDesigned.StyleResolved;
                    this.internalToolbarsManager.UseAppStyling = this.ManagerBeingDesigned.ComponentRoleEnabled;
                    this.internalToolbarsManager.StyleSetName = this.ManagerBeingDesigned.ComponentRoleStyleSetNameResolved;
                }

                return this.internalToolbarsManager;
            }
        }

        /// <summary>
        /// Closes any context menus that are currently displayed.
        /// </summary>
        public void CloseToolContextMenus()
        {
            // Uses the field so closing menus never creates the manager.
            if (this.internalToolbarsManager != null)
                this.internalToolbarsManager.PopupManager.CloseAllPopups();
        }

        public void Dispose()
        {
            // Set first so later access through InternalManager cannot create a new manager while
            // disposing.
            this.IsDisposed = true;

            if (this.internalToolbarsManager != null)
            {
                this.internalToolbarsManager.Dispose();
                this.internalToolbarsManager = null;
            }
        }

        public void DisplayNewToolContextMenu(INewToolPlaceHolderToolDesignerInfo placeHolder, Point screenPt)
        {
            // Rebuilds the New Tool menu before each display so its items match the manager being
            // designed.
            DesignerUtilities.InitializeNewToolPopupMenu(this.InternalManager, this.ManagerBeingDesigned, true);

            Control popupParent = null;

            if (this.InternalManager.DockWithinContainer == null)
            {
                // we can't use the designer's control as the owner control of the popup 
                // menu so we need to create a new form and make sure it has the right
                // owner form
                PopupToolBase parentTool = this.InternalManager.Tools["new_tool_menu"] as PopupToolBase;
                // The form closes itself and gives focus back to its owner when this popup tool
                // closes up.
                PopupOwnerForm popupOwner = new PopupOwnerForm(parentTool);
                popupOwner.ShowAndActivate(this.GetPopupFormOwner());
                popupParent = popupOwner;
            }

            this.InternalManager.ShowPopup("new_tool_menu", screenPt, null, Rectangle.Empty, DropDownPosition.AtBottomNoStretch, popupParent);
        }

        public void DisplayToolContextMenu(IToolBaseDesignerInfo tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition)
        {
            // The menu is built from ToolBeingEdited, not the tool argument; callers set
            // ToolBeingEdited before calling.
            DesignerUtilities.InitializeEditToolPopupMenu(this.InternalManager, this.ToolBeingEdited, true, this.IsDesignMode);

            Control popupParent = null;

            if (this.InternalManager.DockWithinContainer == null)
            {
                // we can't use the designer's control as the owner control of the popup 
                // menu so we need to create a new form and make sure it has the right
                // owner form
                PopupToolBase parentTool = this.InternalManager.Tools["context_menu"] as PopupToolBase;
                PopupOwnerForm popupOwner = new PopupOwnerForm(parentTool);
                popupOwner.ShowAndActivate(this.GetPopupFormOwner());
                popupParent = popupOwner;
            }

            this.InternalManager.ShowPopup("context_menu", pt, null, exclusionRect, dropdownPosition, popupParent);
        }

        /// <summary>
        /// Returning null shows the owner form with no owner window.
        /// </summary>
        protected virtual IWin32Window GetPopupFormOwner()
        {
            return null;
        }

        public void DisplayToolbarList(Point screenPt)
        {
            if (null == this.toolbarListAgent)
            {
                this.toolbarListAgent = new ToolbarListMenuAgent(this.InternalManager);
            }

            // Rebuilt on each display; the main menu bar cannot be hidden, so it is left out.
            this.toolbarListAgent.MenuItems.Clear();

            foreach (IUltraToolbarDesignerInfo toolbar in this.ManagerBeingDesigned.Toolbars)
            {
                if (toolbar.IsMainMenuBar)
                    continue;

                this.toolbarListAgent.MenuItems.Add(new ToolbarListMenuItem(toolbar));
            }

            Control container = this.DockWithinContainer;

            if (container == null)
            {
                // we can't use the designer's control as the owner control of the popup 
                // menu so we need to create a new form and make sure it has the right
                // owner form
                PopupOwnerForm form = new PopupOwnerForm(null);

                // There is no popup tool to hook here, so the agent's closeup callback closes the
                // form and clears itself so it runs only once.
                this.toolbarListAgent.OnCloseUp = delegate
                {
                    this.toolbarListAgent.OnCloseUp = null;

                    form.ProcessToolCloseUp();
                };

                form.ShowAndActivate(this.GetPopupFormOwner());

                container = form;
            }

            this.toolbarListAgent.DropDown(container, screenPt, Rectangle.Empty, DropDownPosition.AtBottomNoStretch, false, true, false, true);
        }

        /// <summary>
        /// Determines whether the specified point is over a popup menu.
        /// </summary>
        /// <param name="screenPt">Point relative to the screen</param>
        /// <returns>True if the point is over a visible popup control.</returns>
        public bool IsPointOverPopupMenu(Point screenPt)
        {
            // Reading InternalManager here can create it, unlike the key handlers below.
            if (this.InternalManager != null)
            {
                foreach (PopupControlBase popup in this.InternalManager.PopupControls)
                {
                    if (DesignerUtilities.IsPointOverControl(popup, screenPt))
                        return true;
                }
            }

            return false;
        }

        public bool ProcessEscapeKey(bool passToPopupContainer, bool ensureFormIsActive)
        {
            // Without a manager there is no popup, so the key is reported as not handled.
            // A tool in edit mode (the Name box) takes its own keys.
            return null != this.internalToolbarsManager && null == this.internalToolbarsManager.ToolInEditMode && this.internalToolbarsManager.ProcessEscapeKey(passToPopupContainer, ensureFormIsActive);
        }

        public bool ProcessNavigationKey(Keys keyCode, bool passToPopupContainer, bool ensureFormIsActive)
        {
            return null != this.internalToolbarsManager && null == this.internalToolbarsManager.ToolInEditMode && this.internalToolbarsManager.ProcessNavigationKey(keyCode, passToPopupContainer, ensureFormIsActive);
        }
        #endregion //IToolbarCustomizerUIProvider Members

        #region Events
        protected virtual void OnToolContextMenuDropDown(object sender, ToolDropdownEventArgs e)
        {
            // Re-checks on every drop down which new tools can be inserted now.
            if (e.Tool.Key == "new_tool_menu")
            {
                // refresh the items in the new tool menu to indicate which ones can currently be inserted.
                DesignerUtilities.InitializeNewToolPopupMenu(this.InternalManager, this.ManagerBeingDesigned, false);
            }
        }

        protected virtual void OnToolContextMenuCloseup(object sender, ToolDropdownEventArgs e)
        {
            DesignerUtilities.ProcessEditToolPopupMenuCloseUp(this.ToolBeingEdited, this.IsDesignMode, e);
        }

        protected virtual void OnToolContextMenuClick(object sender, ToolClickEventArgs e)
        {
            // Each handler returns true if it took the click; anything left over is a New Tool
            // menu item.
            if (DesignerUtilities.ProcessControlListPopupMenuClick(this.ToolBeingEdited, this.IsDesignMode, e))
                return;

            if (DesignerUtilities.ProcessRibbonSizeMenuClick(this.ToolBeingEdited, this.IsDesignMode, e))
                return;

            if (DesignerUtilities.ProcessToolImagesMenuClick(this.ToolBeingEdited, this.IsDesignMode, e))
                return;

            if (DesignerUtilities.ProcessEditToolPopupMenuClick(this.ToolBeingEdited, this.IsDesignMode, e))
                return;

            // if we've gotten this far then it was one of the new tool menu items
            IToolBaseDesignerInfo tool = this.ToolBeingEdited;

            // When no tool is being edited, the New Tool menu was opened from the placeholder.
            if (tool == null)
                tool = this.PlaceHolder;

            bool origProcessingNewToolMenuClick = this.IsProcessingNewToolMenuClick;

            // Raised while the click is handled so ShouldDisplayInsertionPoint returns true; the
            // old value comes back in finally even if the insert throws.
            this.IsProcessingNewToolMenuClick = true;

            // Make sure the prev/next tool elements are updated. Note, we'll call 
            // this before processing the new tool click and then we'll call
            // it again after we've handled the tool click to reset the value since
            // we'll leave this in the override and not return to the base here.
            //
            try
            {
                // note this handles the action for adding any of the new tools, standard tools ...
                tool.DirtyChildElementsOfParentElement(true);

                DesignerUtilities.ProcessNewToolPopupMenuClick(this.ManagerBeingDesigned, this.ToolAddedNotification, tool, e);
            }
            finally
            {
                this.IsProcessingNewToolMenuClick = origProcessingNewToolMenuClick;
                // Dirtied again after the flag is restored so the insertion point is redrawn away.
                tool.DirtyChildElementsOfParentElement(true);
            }
        }
        #endregion //Events

        /// <summary>
        /// Special form that is used to mark the owner control of a popup control (to be shown for designers where the 
        /// designer control is not available) and to restore the focus when the popup is closed.
        /// </summary>
        class PopupOwnerForm : Form
        {
            /// <summary>
            /// Popup tool whose closeup closes this form; it may be null for the toolbar list.
            /// </summary>
            private PopupToolBase tool;

            internal PopupOwnerForm( PopupToolBase tool )
            {
                this.tool = tool;

                // hook up to the AfterToolCloseup of the tool so the form is closed when the popup closes up
                if (this.tool != null)
                {
                    this.tool.AfterToolCloseup += this.OnToolCloseUp;
                }
            }

            private void OnToolCloseUp(object sender, ToolDropdownEventArgs e)
            {
                // Unhooked first so one closeup closes the form only once.
                this.tool.AfterToolCloseup -= this.OnToolCloseUp;

                this.ProcessToolCloseUp();
            }

            internal void ProcessToolCloseUp()
            {
                try
                {
                    IntPtr hwndFocus = NativeWindowMethods.GetFocusApi();

                    // Focus goes back to the owner window only if this form still has focus, so
                    // focus the user moved elsewhere is left alone.
                    if (this.IsHandleCreated && this.Handle == hwndFocus)
                    {
                        // if we created it and it has the focus then return it to the owner
                        IntPtr hParent = NativeWindowMethods.GetWindowLong(hwndFocus, NativeWindowMethods.GWL_HWNDPARENT);

                        if (hParent != IntPtr.Zero)
                            NativeWindowMethods.SetFocusApi(hParent);
                    }
                }
                // some partially trusted applications may fail due to the unmanaged code permission
                catch (System.Security.SecurityException)
                {
                }

                this.Close();
            }

            internal void ShowAndActivate(IWin32Window owner)
            {
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.Manual;
                // Kept off screen and out of the taskbar; it exists only to own and activate the
                // popup.
                this.Location = new Point(-10000, -10000);
                this.TopMost = true;

				this.Show(owner);

				ToolbarsManagerUtilities.ActivateForm(this);
			}
        }
    }

    /// <summary>
    /// Implementation of <see cref="DesignTimeToolbarCustomizerUIProviderBase"/> that is driven
    /// by the <see cref="DesignTimeToolbarCustomizerBase"/>.
    /// </summary>
    internal class DesignTimeToolbarCustomizerUIProvider : DesignTimeToolbarCustomizerUIProviderBase
    {
        /// <summary>
        /// Every abstract member reads from or writes to this customizer, so the two share one
        /// state.
        /// </summary>
        protected readonly DesignTimeToolbarCustomizerBase Customizer;

        internal DesignTimeToolbarCustomizerUIProvider(DesignTimeToolbarCustomizerBase customizer)
        {
            this.Customizer = customizer;
        }
        protected override Control DockWithinContainer { get { return this.Customizer.DockWithinContainer; } }

        public override IUltraToolbarsManagerDesignerInfo ManagerBeingDesigned { get { return this.Customizer.ManagerBeingDesigned; } }

        public override IToolBaseDesignerInfo ToolBeingEdited { get { return this.Customizer.ToolBeingEdited; } }

        public override INewToolPlaceHolderToolDesignerInfo PlaceHolder { get { return this.Customizer.PlaceHolderTool; } }

        public override bool IsDesignMode { get { return this.Customizer.IsDesignMode; } }

        protected override bool IsProcessingNewToolMenuClick { get { return this.Customizer.isProcessingNewToolMenuClick; } set { this.Customizer.isProcessingNewToolMenuClick = value; } }

        protected override IToolAddedNotification ToolAddedNotification { get { return this.Customizer; } }
    }
}
