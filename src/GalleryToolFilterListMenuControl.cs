/*
 * Hosts the filter list popup and its main element. The control creates that element on the first
 * request and hands back the same instance afterwards. The element reaches the gallery tool
 * through the control, which casts its menu agent to GalleryToolFilterListMenuAgent, and uses the
 * gallery's group filter count as its child array capacity.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryToolFilterListMenuControl

    /// <summary>
    /// The popup control that displays the filter list of a gallery tool.
    /// </summary>
    internal sealed class GalleryToolFilterListMenuControl : PopupControlBase
    {
        private GalleryToolFilterListMenuControlUIElement mainElement;

        internal GalleryToolFilterListMenuControl(GalleryToolFilterListMenuAgent agent)
            : base(agent)
        {
        }

        protected internal override ControlUIElementBase GetControlUIElement()
        {
            // Created only once; later layouts reuse this element.
            if (this.mainElement == null)
                this.mainElement = new GalleryToolFilterListMenuControlUIElement(this);

            return mainElement;
        }

        internal PopupGalleryTool GalleryTool
        {
            // The constructor takes a GalleryToolFilterListMenuAgent, which is the type this cast
            // expects.
            get { return ((GalleryToolFilterListMenuAgent)this.MenuAgent).GalleryTool; }
        }
    }

    #endregion // GalleryToolFilterListMenuControl

    #region GalleryToolFilterListMenuControlUIElement

    /// <summary>
    /// The main element of the gallery tool filter list popup control.
    /// </summary>
    public class GalleryToolFilterListMenuControlUIElement : PopupMenuControlUIElement
    {
        internal GalleryToolFilterListMenuControlUIElement(GalleryToolFilterListMenuControl popupControl)
            : base(popupControl)
        {
        }

        protected override int ChildElementArrayCapacity
        {
            get
            {
                // One child slot per group filter; for example, a gallery with 4 group filters
                // gets capacity 4.
                return this.GalleryTool.GroupFilters.Count;
            }
        }

        private PopupGalleryTool GalleryTool
        {
            get { return ((GalleryToolFilterListMenuControl)this.PopupControl).GalleryTool; }
        }
    }

    #endregion // GalleryToolFilterListMenuControlUIElement
}
