using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region GalleryPreviewUIElement Class

    /// <summary>
    /// UI Element that hosts the gallery items but uses the preview constraint settings.
    /// </summary>
    public class GalleryPreviewUIElement : UIElement, IPopupElement
    {
        /// <summary>
        /// Set by InitializeElement; OnDispose unhooks the PreviewInfo handler through this field,
        /// so it must hold the tool that was subscribed.
        /// </summary>
        private PopupGalleryTool _tool;
        /// <summary>
        /// True only while Update pumps a synchronous repaint, so mouse processing can skip that
        /// pass.
        /// </summary>
        private bool _ignoreMouseEvents = false;

        /// <summary>
        /// Fallback width of the button area in pixels, used by PositionChildElements only when
        /// GalleryTool is null.
        /// </summary>
        internal const int BUTTONAREAWIDTH = 16;

        private Point _lastMousePosition = Point.Empty;

        #region Constructor

        /// <summary>
        /// Creates a new instance of the GalleryPreviewUIElement class.
        /// </summary>
        /// <param name="parent">Containing element.</param>
        /// <param name="gallery">The <see cref="PopupGalleryTool"/> instance.</param>
        public GalleryPreviewUIElement(UIElement parent, PopupGalleryTool gallery)
            : base(parent)
        {
            // Sets PrimaryContext and subscribes to PreviewInfo changes, so GalleryTool and
            // ToolbarsManager work from here on.
            this.InitializeElement(gallery);
        }

        #endregion Constructor

        #region Properties

        #region BorderStyle

        /// <summary>
        /// The border style of the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The getter ignores any assigned value: the Office 2007, Windows 7 scenic and
                // Office 2010 styles always report Rounded1 and every other style reports Solid.
                // Office 2013 falls to Solid here even though DrawBorders still draws it rounded.
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbonWindows7:
                    case ToolbarStyle.Office2010:
                        return UIElementBorderStyle.Rounded1;
                    default:
                        return UIElementBorderStyle.Solid;
                }
            }

            set
            {
                // Stored on the base but never read back by the getter above.
                base.BorderStyle = value;
            }
        }

        #endregion BorderStyle

		#region ClipSelf

		/// <summary>
		/// Calculates if the element's drawing area, usually Rect, should be clipped out of the Graphics object
		/// during drawing. Forces invalidation and reduces picture quality when set to true. Default value is false.
		/// </summary>
		/// <remarks>
		/// <para class="body">Need to clip in case the items have batched painting enabled.</para> 
		/// </remarks>
		protected override bool ClipSelf 
		{ 
			get 
			{ 
				// These styles force clipping so item painting cannot spill past the rounded edge;
				// the list must match the styles that DrawBorders draws rounded.
				switch ( this.ToolbarsManager.StyleResolved )
				{
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.ScenicRibbonWindows7:
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
					return true;

					default:
					return base.ClipSelf; 
				}
			} 
		} 

		#endregion ClipSelf

        #endregion Properties

		#region Methods

        #region ContinueDescendantSearch

        /// <summary>
        /// Called by GetDescendant to determine whether a search should continue to descend from this element. Default behavior
        /// returns the Visible property value. 
        /// </summary>
        /// <param name="type">The type of Element to search for.</param>
        /// <param name="contexts">The contexts used to filter which elementsl by their Context properties.</param>
        /// <returns>True if the search should look at children of this element, false to prevent any descenadents from being returned.</returns>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
            // The first ToolBase or GalleryToolItem context found decides the result; later
            // contexts are not examined. With no such context the search always continues.
            if (contexts != null)
            {
                for (int i = 0; i < contexts.Length; i++)
                {
                    if ( contexts[i] is ToolBase )
                    {
                        ToolBase tool = contexts[i] as ToolBase;

                        // Compares references, so only this exact tool instance matches, not
                        // another instance of the same logical tool.
                        return (object)tool == (object)this.GalleryTool;
                    }
                    else if (contexts[i] is GalleryToolItem)
                    {
                        GalleryToolItem item = contexts[i] as GalleryToolItem;

                        // Items match by logical tool, so an item belonging to another instance of
                        // the same gallery still lets the search descend.
                        return this.GalleryTool != null && this.GalleryTool.IsSameLogicalTool(item.GalleryTool);
                    }
                }
            }
            return true;
        }

        #endregion ContinueDescendantSearch

        #region DrawBorders

        /// <summary>
        /// The DrawBorders method should be overridden by element classes that need to draw borders.
        /// It is called only if the border style is not none.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams object used to draw borders.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            ToolbarStyle style = this.ToolbarsManager.StyleResolved;

            switch (style)
            {
                case ToolbarStyle.Office2007:
                case ToolbarStyle.ScenicRibbonWindows7:
                case ToolbarStyle.Office2010:
                case ToolbarStyle.Office2013:
                    {
                        // Only BorderColor is requested, so InitAppearance fills in just that
                        // value for the pen.
                        AppearanceData appData = new AppearanceData();

                        AppearancePropFlags requestedProps = AppearancePropFlags.BorderColor;
                        this.InitAppearance(ref appData, ref requestedProps);

                        using (Pen pen = new Pen(appData.BorderColor))
                        {
                            // Windows 7 scenic rounds only the top-right corner; the other rounded
                            // styles round both right corners. This must match the corners used by
                            // Region.
                            DrawUtility.DrawRounded1Border(
                                drawParams.Graphics,
                                System.Windows.Forms.Border3DSide.All,
                                pen, 
                                this.Rect, 
                                drawParams.InvalidRect, 
                                style == ToolbarStyle.ScenicRibbonWindows7 ? Corners.TopRight : Corners.Right, 
                                true);
                        }
                    }
                    break;
                default:
                    // Non-rounded styles keep the base Solid border drawing.
                    base.DrawBorders(ref drawParams);
                    return;
            }
        }

        #endregion DrawBorders

        #region InitAppearance

        /// <summary>
        /// Initializes an <see cref="AppearanceData"/> for the element.
        /// </summary>
        /// <param name="appearance">An <see cref="AppearanceData"/> instance to be initialized.</param>
        /// <param name="requestedProps">The property flags for the appearance properties being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each handled flag is cleared from requestedProps once set, so later resolution steps
            // do not overwrite it. Unhandled flags, and any style not listed, are left for other
            // resolution steps.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.ScenicRibbonWindows7:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            // Gradient is switched off so the flat preview colour from the table
                            // shows on its own.
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }

                    break;

                case ToolbarStyle.Office2010:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;

                case ToolbarStyle.Office2013:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;

                // Office 2007 supplies only the border colour; the back colour is left for other
                // resolution steps.
                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryPreviewBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.IE70:
                case ToolbarStyle.Default:
                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = this.ToolbarsManager.MSColors.ToolBorder;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                case ToolbarStyle.Office2000:
                case ToolbarStyle.WindowsXP:
                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = SystemColors.ControlDark;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
            }
        }

        #endregion InitAppearance

		#region OnDispose

		/// <summary>
		/// Called when the element is being disposed. Does not do anything if this
		/// element's <see cref="UIElement.HasBeenDisposed"/> property is true. Passes control to the 
		/// <see cref="UIElement.Disposed"/> event.
		/// </summary>
		protected override void OnDispose()
		{
			// Base disposal runs first; the handler is removed afterwards so the tool's
			// PreviewInfo no longer holds a reference to this element.
			base.OnDispose();

			this._tool.PreviewInfo.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.PreviewInfo_SubObjectPropChanged);

		}

		#endregion //OnDispose

        #region OnAfterDraw

        /// <summary>
        /// The OnAfterDraw method is called after a parent element has finished drawing, is called for all child elements.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams object to be used for drawing this
        ///  element.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

            // Only while customizing with this gallery selected in the customize dialog.
            if (toolbarsManager != null && toolbarsManager.Customizing == true && 
                toolbarsManager.CustomizeDialog != null && toolbarsManager.CustomizeDialog.SelectedObject == this.GalleryTool)
            {
                using (Pen focusPen = Utilities.CreatePen(SystemColors.ControlText, 2))
                {
                    // Inflate by -1 keeps the 2-pixel pen inside Rect, so the focus box is not
                    // clipped at the edges.
                    drawParams.Graphics.DrawRectangle(focusPen, Rectangle.Inflate(this.Rect, -1, -1));
                }
            }

            base.OnAfterDraw(ref drawParams);
        }

        #endregion OnAfterDraw

		#region OnMouseDown

		/// <summary>
		/// Called when left mouse button is pressed down.
		/// </summary>
		/// <param name="e">Event data.</param>
		/// <param name="adjustableArea">If based on layout manager and has an adjustable area.</param>
		/// <param name="captureMouseForElement">Element to send <see cref="UIElement.OnMouseCaptureLost"/> notification to. Default is null.</param>
		/// <returns>Returns true if source element should not recieve notification.</returns>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// While customizing, a press on the preview (an item's too) selects the gallery tool, as one on a tool does.
			if ( this.ToolbarsManager.Customizing )
				return this.ToolbarsManager.OnCustomizeToolMouseDown( this.GalleryTool, this.Control.PointToScreen( e.Location ), e.Button );

			((UltraToolbarsDockArea)this.Control).IgnoreNextMouseClick = true;

			// The direct cast assumes this element is always hosted on an UltraToolbarsDockArea;
			// any other control throws InvalidCastException.
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion //OnMouseDown

        #region OnMouseEnter

        /// <summary>
        /// Called when mouse enters element.
        /// </summary>
        protected override void OnMouseEnter()
        {
            UltraToolbarsManager tbMgr = this.ToolbarsManager;

            if (tbMgr != null)
            {
                // get the RibbonGroup and make sure it can be activated
                RibbonGroup ribbonGroup = (RibbonGroup)this.GetContext(typeof(RibbonGroup));

                // Activates the gallery only when it sits in a ribbon group that currently allows
                // hot tracking; outside a ribbon group only the invalidate runs.
                if (ribbonGroup != null && tbMgr.Ribbon.CanHotTrack(ribbonGroup))
                    tbMgr.InternalSetActiveTool(this.GalleryTool, true, false);
            }

            this.Invalidate();

            base.OnMouseEnter();
        }

        #endregion OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Called when mouse leaves element when it has capture or when it enters the child element.
        /// </summary>
        protected override void OnMouseLeave()
        {
            // Active state is dropped on leave unless the gallery drop-down is open, so the open
            // popup keeps its owner highlighted.
            this.GalleryTool.ForceDrawAsActive = false;

            if (this.GalleryTool.IsActiveTool && this.GalleryTool.IsOpen == false)
                this.GalleryTool.IsActiveTool = false;

            this.Invalidate();

            base.OnMouseLeave();
        }

        #endregion OnMouseLeave

        #region RectInsideBorders

        /// <summary>
        /// The region of the element inside of its borders.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbonWindows7:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        {
                            // The Office 2007 default control border is 1 pixels wide.
                            Rectangle rect = this.Rect;
                            // One pixel is taken from the left and top. Width loses 3 and height
                            // loses 2, leaving one extra pixel on the right; e.g. a 100x40 rect
                            // yields (X+1, Y+1, 97, 38).
                            return new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 2);
                        }
                    default:
                        return base.RectInsideBorders;
                }
            }
        }

        #endregion RectInsideBorders

        #region Region

        /// <summary>
        /// Returns a Region object that represents the entire area of the UIElement.
        /// </summary>
        public override System.Drawing.Region Region
        {
            get
            {
                switch ( this.ToolbarsManager.StyleResolved )
                {
					case ToolbarStyle.ScenicRibbonWindows7:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        // The hit-test region must use the same corners DrawBorders draws, so
                        // Office 2013 is rounded here as well.
                        return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded1, Corners.TopRight);

                    case ToolbarStyle.Office2007:
                        return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded1, Corners.Right);

                    default:
                        return base.Region;
                }
            }
        }

        #endregion Region

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements of this element. 
        /// </summary>
        protected override void PositionChildElements()
        {
            // See if we have a button area element already
            UIElementsCollection originalChildren = this.ChildElements;
            // Clearing the collection lets ExtractExistingElement reuse existing children while
            // the collection is rebuilt in order: button area first, then item area.
            this.childElementsCollection = null;

            GalleryPreviewButtonAreaUIElement buttonAreaUIElement =
                    (GalleryPreviewButtonAreaUIElement)UIElement.ExtractExistingElement(originalChildren, typeof(GalleryPreviewButtonAreaUIElement), true);

            if (buttonAreaUIElement == null)
                buttonAreaUIElement = new GalleryPreviewButtonAreaUIElement(this);

            // Position the button area element
            Rectangle rectOrg = this.Rect;
            PopupGalleryTool gallery = this.GalleryTool;
            // Example: with a width of 16 and Rect spanning 0 to 200, the button area covers x 184
            // to 200 at full height.
            int buttonAreaWidth = gallery != null ? gallery.ButtonAreaWidth : BUTTONAREAWIDTH;

            Rectangle newRect = new Rectangle(
                rectOrg.Right - buttonAreaWidth,
                rectOrg.Top,
                buttonAreaWidth,
                rectOrg.Height);

            buttonAreaUIElement.Rect = newRect;

            this.ChildElements.Add(buttonAreaUIElement);

            // See if we have a item area element already
            GalleryPreviewItemAreaUIElement itemAreaUIElement =
                (GalleryPreviewItemAreaUIElement)UIElement.ExtractExistingElement(originalChildren, typeof(GalleryPreviewItemAreaUIElement), true);

            if (itemAreaUIElement == null)
                itemAreaUIElement = new GalleryPreviewItemAreaUIElement(this, this.GalleryTool);

            // Position the item area element
            Rectangle rectInsideBorders = this.RectInsideBorders;
            // The item area runs from the left inner border up to the button area's left edge, so
            // the button area sits on top of the right border with no gap.
            Rectangle newRect2 = new Rectangle(rectInsideBorders.X, rectInsideBorders.Y, newRect.Left - rectInsideBorders.Left, rectInsideBorders.Height);
            itemAreaUIElement.Rect = newRect2;

            this.ChildElements.Add(itemAreaUIElement);
        }

        #endregion PositionChildElements

        #region InitializeElement

        /// <summary>
        /// Initializes the gallery element
        /// </summary>
        /// <param name="tool"></param>
        internal void InitializeElement(PopupGalleryTool tool)
        {
            // On re-initialization the handler is removed from the previous tool first, so a
            // single element never stays subscribed to two tools.
            if (this._tool != null)
                this._tool.PreviewInfo.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.PreviewInfo_SubObjectPropChanged);

            this.PrimaryContext = tool;
            this._tool = tool;

            this._tool.PreviewInfo.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.PreviewInfo_SubObjectPropChanged);
        }

        #endregion InitializeElement

        #region Update

        /// <summary>
        /// Called when we resize or we fake a scroll, we don't want to change state, or do any mouse over processing when the update comes
        /// in so we put _ignoreMouseEvents to true, we fake it out with a call to control.Update and put it back to false when it returns.
        /// </summary>
        internal void Update()
        {
            // The flag is only reset after a normal return; an exception thrown by Control.Update
            // leaves it set.
            this._ignoreMouseEvents = true;
            this.Control.Update();
            this._ignoreMouseEvents = false;
        }

        #endregion Update

        #region GetTotalBorderWidth

        /// <summary>
        /// Border thickness in pixels for a style: 1 for the rounded Office and Windows 7 scenic
        /// styles, 2 for all others.
        /// </summary>
        internal static int GetTotalBorderWidth(ToolbarStyle style)
        {
            switch (style)
            {
                case ToolbarStyle.ScenicRibbonWindows7:
                    return 1;
                case ToolbarStyle.Office2007:
                    return 1;
                case ToolbarStyle.Office2010:
                    return 1;
                case ToolbarStyle.Office2013:
                    return 1;

                default:
                    return 2;
            }
        }

        #endregion GetTotalBorderWidth
        
        #endregion Methods

		#region Implementation

		#region Properties

        #region GalleryTool

	    internal PopupGalleryTool GalleryTool
        {
            get
            {
                // Null when PrimaryContext is not a PopupGalleryTool.
                return this.PrimaryContext as PopupGalleryTool;
            }
        }

        #endregion GalleryTool

        #region IgnoreMouseEvents

        internal bool IgnoreMouseEvents
        {
            get
            {
                return this._ignoreMouseEvents;
            }
        }

        #endregion IgnoreMouseEvents

        #region LastMousePosition

        internal Point LastMousePosition
        {
            get
            {
                return this._lastMousePosition;
            }
            set
            {
                this._lastMousePosition = value;
            }
        }
        #endregion LastMousePosition

        #region ToolbarsManager

        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Throws when PrimaryContext is not a PopupGalleryTool, and every style-dependent
                // member here goes through this property.
                return this.GalleryTool.ToolbarsManager;
            }
        }

        #endregion ToolbarsManager

        #endregion Properties

        #region Event Handlers

        private void PreviewInfo_SubObjectPropChanged(PropChangeInfo propChange)
        {
            // Any PreviewInfo change rebuilds the child layout, since preview settings drive the
            // item and button areas.
            this.DirtyChildElements();
        }

        #endregion Event Handlers

        #region IPopupElement Members

        void IPopupElement.ShowDropdown(bool delay)
        {
            this.GalleryTool.DropDown(delay);
        }

        #endregion IPopupElement Members

        #endregion Implementation
    }

	#endregion // GalleryPreviewUIElement Class
}
