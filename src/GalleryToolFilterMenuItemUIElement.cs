using System;

namespace Infragistics.Win.UltraWinToolbars
{
    public class GalleryToolFilterMenuItemUIElement : PopupMenuItemUIElement
    {
        internal GalleryToolFilterMenuItemUIElement(UIElement parent, GalleryToolFilterMenuItem menuItem)
            : base(parent, menuItem)
        {
            // PrimaryContext is what the Filter property below reads, so it must always be the
            // menu item.
            this.PrimaryContext = menuItem;
        }

        /// <summary>
        /// Returns a context object of the desired type if the element is logically associated with one.
        /// </summary>
        /// <param name="type">The requested context type. Pass null to get the first context.</param>
        /// <param name="checkParentElementContexts">When true and this element is not associated with a
        /// context of the desired type, check the parent element's context.</param>
        /// <returns>A context object of the desired type.</returns>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            if (type != null)
            {
                // Filter requests, including subclasses, are answered from the wrapped menu item
                // before the base context lookup.
                if (type == typeof(GalleryToolItemGroupFilter) || type.IsSubclassOf(typeof(GalleryToolItemGroupFilter)))
                    return this.Filter;
            }

            return base.GetContext(type, checkParentElementContexts);
        }

        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

            // Draws the customize focus box when this filter is the dialog's selected object.
            if (toolbarsManager != null && toolbarsManager.Customizing == true && 
                toolbarsManager.CustomizeDialog != null && toolbarsManager.CustomizeDialog.SelectedObject == this.Filter)
            {
                using (System.Drawing.Pen focusPen = Utilities.CreatePen(System.Drawing.SystemColors.ControlText, 2))
                {
                    drawParams.Graphics.DrawRectangle(focusPen, System.Drawing.Rectangle.Inflate(this.Rect, -1, -1));
                }
            }

            base.OnAfterDraw(ref drawParams);
        }

        /// <summary>
        /// While customizing, a press selects the filter (the item's IsBeingCustomized) and its release applies none.
        /// </summary>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            if (this.ToolbarsManager == null || !this.ToolbarsManager.Customizing)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            ((GalleryToolFilterMenuItem)this.PrimaryContext).IsBeingCustomized = true;
            return true;
        }

        protected override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            return this.ToolbarsManager != null && this.ToolbarsManager.Customizing || base.OnMouseUp(e);
        }

        public GalleryToolItemGroupFilter Filter
        {
            get
            {
                // Null when the element has not been given a GalleryToolFilterMenuItem as its
                // context.
                if (this.PrimaryContext is GalleryToolFilterMenuItem)
                    return ((GalleryToolFilterMenuItem)this.PrimaryContext).Filter;

                return null;
            }
        }
    }
}
