/*
 * Represents one group filter as an entry in the gallery's filter list menu. Clicking the entry,
 * or pressing Enter on it, closes the dropdown and makes its filter the gallery's
 * SelectedGroupFilter, while the check mark follows the filter's IsSelected. The item keeps its
 * own activated flag for drawing as active and never opens a submenu. While customizing, assigning
 * IsBeingCustomized hands the filter to the customize dialog and repaints the list and the owning
 * popup gallery.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class GalleryToolFilterMenuItem : MenuItemBase
    {
        /// <summary>
        /// Set by Activate only when Enabled and CanActivate hold, which they always do here;
        /// cleared by Deactivate and reported through DrawAsActive.
        /// </summary>
        private bool activated;
        private GalleryToolItemGroupFilter filter;

        internal GalleryToolFilterMenuItem(GalleryToolItemGroupFilter filter)
        {
            this.filter = filter;
        }

        protected internal override void Activate()
        {
            base.Activate();
            if (this.Enabled && this.CanActivate)
                this.activated = true;
        }

        protected internal override bool CanActivate
        {
            get { return true; }
        }

        /// <summary>
        /// The item closes its own dropdown in OnClick instead of relying on all menus closing.
        /// </summary>
        internal override bool CloseAllMenusWhenClicked
        {
            get { return false; }
        }

        protected internal override void Deactivate()
        {
            base.Deactivate();
            this.activated = false;
        }

        protected internal override bool DisplayImage
        {
            get { return false; }
        }

        protected internal override bool DrawAsActive
        {
            get { return this.activated; }
        }

        /// <summary>
        /// Intentionally empty, since a filter entry has no submenu; IsPopup and IsOpen are both
        /// false.
        /// </summary>
        protected internal override void DropDown(System.Windows.Forms.Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
        {
        }

        protected internal override EmbeddableEditorBase Editor
        {
            get { return null; }
        }

        protected internal override bool Enabled
        {
            get { return true; }
        }

        protected internal override void OnClick()
        {
            // The dropdown is closed first and the filter applied after it; the cast requires the
            // item to live in a filter list menu agent.
            this.MenuAgent.CloseDropDown(false);
            ((GalleryToolFilterListMenuAgent)this.MenuAgent).GalleryTool.SelectedGroupFilter = this.Filter;
        }

        protected override UIElement GetMenuUIElement(Infragistics.Win.UIElement parentElement, Infragistics.Win.UIElement previousElement)
        {
            // A previous element is reinitialized with this item and parent rather than replaced,
            // so existing elements are reused across layouts.
            if (previousElement == null)
                return new GalleryToolFilterMenuItemUIElement(parentElement, this);

            ((GalleryToolFilterMenuItemUIElement)previousElement).InitializeElement(this, parentElement);
            return previousElement;
        }

        protected internal override Type GetMenuUIElementType()
        {
            return typeof(GalleryToolFilterMenuItemUIElement);
        }

        protected internal override Size GetTextSize()
        {
            AppearanceData data = new AppearanceData();
            // A fixed set of appearance flags is resolved from the popup appearance, and the
            // result drives the text measurement below.
            AppearancePropFlags propFlags = (AppearancePropFlags)0x3E00008;

            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole, ref data, ref propFlags);

            return this.GetTextSize(ref data);
        }

        protected internal override Size GetTextSize(ref AppearanceData appearance)
        {
            return this.MeasureString(ref appearance, null, this.Text);
        }

        /// <summary>
        /// Returns 0 every time; no click count is kept for filter entries.
        /// </summary>
        protected internal override int IncrementClickCount()
        {
            return 0;
        }

        protected internal override bool IsBeingCustomized
        {
            get
            {
                // Reports false unless customizing is on and the customize dialog exists;
                // otherwise it is true only when the dialog's selected object is this item.
                if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing == false || this.ToolbarsManager.CustomizeDialog == null)
                    return false;

                return this.ToolbarsManager.CustomizeDialog.SelectedObject == this;
            }

            set
            {
                // The assigned value is ignored: while customizing, any assignment selects this
                // item's filter in the dialog, and outside customizing it does nothing.
                if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing == false || this.ToolbarsManager.CustomizeDialog == null)
                    return;

                this.ToolbarsManager.CustomizeDialog.OnGalleryFilterClicked(this.Filter);
                this.UIElement.ControlElement.Invalidate();

                // The owning control is repainted only when it is a PopupGalleryControl.
                PopupGalleryControl popupGalleryControl = this.MenuAgent.OwningControlForDropDown as PopupGalleryControl;
                if (popupGalleryControl != null)
                    popupGalleryControl.ControlElement.Invalidate();
            }
        }

        protected internal override bool IsCheckedAsVisible
        {
            // The check mark mirrors the filter's IsSelected, so the selected filter appears
            // checked.
            get { return this.Filter.IsSelected; }
        }

        protected internal override bool IsFirstInGroup
        {
            get { return false; }
        }

        protected internal override bool IsOpen
        {
            get { return false; }
        }

        protected internal override bool IsPopup
        {
            get { return false; }
        }

        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            GalleryToolFilterMenuItem item = menuItem as GalleryToolFilterMenuItem;
            // Items count as the same when they wrap the same filter instance, even if they are
            // different objects.
            return item != null && item.filter == this.filter;
        }

        protected internal override bool ProcessEnterKey()
        {
            // Deactivating first clears the activated flag before the click closes the dropdown;
            // the key is always reported as handled.
            this.Deactivate();
            this.OnClick();
            return true;
        }

        protected internal override bool RecentlyUsed
        {
            get { return true; }
        }

        protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            // Left and middle alignment are applied only when they are requested, and their flags
            // are then cleared so the popup item resolution that follows cannot override them.
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            this.ToolbarsManager.ResolvePopupItemAppearance(null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this);
        }

        protected internal override string ShortcutText
        {
            get { return string.Empty; }
        }

        protected internal override string Text
        {
            // The filter's text is both shown and measured by GetTextSize.
            get { return this.Filter.Text; }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get 
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                // Without a toolbars manager there is no role, and null is returned.
                if (toolbarsManager != null)
                    return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.MenuItemPopupGalleryFilterList);

                return null;
            }
        }

        internal GalleryToolItemGroupFilter Filter
        {
            get { return this.filter; }
        }
    }
}
