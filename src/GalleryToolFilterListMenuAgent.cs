/*
 * Drives the popup menu that lists a popup gallery tool's group filters. It builds a
 * GalleryToolFilterListMenuControl already sized by CalculateRequiredDropDownSize, refuses to drop
 * down when no menu item is visible, and clears the gallery's FilterListDropedDown flag each time
 * the popup closes. Appearance and UI role come from the toolbars manager under the popup gallery
 * filter list role. Images are hidden and a check column is shown, and Space clicks the active
 * item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class GalleryToolFilterListMenuAgent : MenuItemMenuAgentBase
    {
        /// <summary>
        /// The gallery whose filters are listed; it is exposed both as PopupTool and as
        /// GalleryTool, and the menu control and filter items cast back to this agent to reach it.
        /// </summary>
        private PopupGalleryTool _galleryTool;

        public GalleryToolFilterListMenuAgent(PopupGalleryTool galleryTool, UltraToolbarsManager toolbarsManager)
            : base(toolbarsManager)
        {
            this._galleryTool = galleryTool;
        }

        protected internal override bool CanResize
        {
            get { return false; }
        }

        protected internal override ImageList GetImageList(object context)
        {
            return this.ToolbarsManager.ImageListMenuResolved;
        }

        protected internal override PopupControlBase GetPopupControl()
        {
            GalleryToolFilterListMenuControl control = new GalleryToolFilterListMenuControl(this);
            // Size is set before the control is returned, so the popup opens at the size computed
            // from the current items.
            control.Size = this.CalculateRequiredDropDownSize();
            return control;
        }

        protected internal override bool HideNonRecentlyUsedItems
        {
            get { return false; }
        }

        protected internal override bool IsMenuAnimationActive
        {
            get
            {
                // Office2000 style animates whatever MenuAnimationStyle says; every other style
                // animates unless that setting is None.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return true;

                return this.ToolbarsManager.MenuAnimationStyle != MenuAnimationStyle.None;
            }
        }

        protected internal override bool OkToDropDown
        {
            // With zero visible items the list does not open, so a gallery without filters shows
            // no empty popup.
            get { return this.VisibleMenuItemCount != 0; }
        }

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            // Runs on every close, whatever caused it, so the gallery stops treating its filter
            // list as dropped down.
            this.GalleryTool.FilterListDropedDown = false;
            base.OnPopupClosed(sender, e);
        }

        protected internal override PopupToolBase PopupTool
        {
            get { return this._galleryTool; }
        }

        protected internal override bool ProcessNavigationKey(Keys keyCode)
        {
            // Space acts as a click only when an item is active, and returning true marks the key
            // as handled; other keys, and Space with no active item, fall through to the base
            // navigation.
            if (Keys.Space == keyCode && this.ActiveMenuItem != null)
            {
                this.ActiveMenuItem.OnClick();
                return true;
            }

            return base.ProcessNavigationKey(keyCode);
        }

        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
        {
            // The context argument is ignored; the whole menu takes the popup appearance of the
            // filter list role.
            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// The check column shows which filter is selected, through each item's IsCheckedAsVisible.
        /// </summary>
        protected internal override bool ShouldShowAddRemoveCheckColumn(object context)
        {
            return true;
        }

        protected internal override bool ShouldShowImages(object context)
        {
            return false;
        }

        protected override bool ShowSupplementalDropShadows
        {
            get { return false; }
        }

        internal override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                // Without a toolbars manager there is no role, and null is returned.
                if (toolbarsManager != null)
                    return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.PopupGalleryFilterListMenu);

                return null;
            }
        }

        internal PopupGalleryTool GalleryTool
        {
            get { return this._galleryTool; }
        }
    }
}
