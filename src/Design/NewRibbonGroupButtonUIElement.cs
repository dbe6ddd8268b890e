using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// UIElement which draws a new ribbon group button on the screen.
	/// </summary>
	public class NewRibbonGroupButtonUIElement : ImageAndTextButtonExUIElement
	{
		#region Constructors
		/// <summary>
		/// Initializes new instance of <see cref="NewRibbonGroupButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent element (i.e. <b>RibbonGroupUIElement</b>)</param>
		/// <param name="tab"><see cref="RibbonTab"/></param>
		public NewRibbonGroupButtonUIElement( UIElement parent, RibbonTab tab )
			: base( parent )
		{
			// Initialize is internal, so the element can later be pointed at a different tab.
			this.Initialize( tab );
		}

		internal void Initialize( RibbonTab tab )
		{
			this.tab = tab;

			// The tab is the primary context, so appearance resolution can find it.
			this.PrimaryContext = tab;
		}
		#endregion Constructors

		#region ButtonClick
		/// <summary>
		/// Starts adding new ribbon group to the tab.
		/// </summary>
        protected override bool ButtonClick()
        {
            // do not execute the method if the left mouse button was never pressed
            // this will eliminate the is issue where the cut/copy/paste commands
            // be invoked if the context menus were invoked using keyboard commands
            if ( this.lastMouseDown != System.Windows.Forms.MouseButtons.Left )
                return false;

            // restore the mouse button state
            this.lastMouseDown = System.Windows.Forms.MouseButtons.None;

            UltraToolbarsManager manager = this.ControlElement.UltraControl as UltraToolbarsManager;

			// Nothing is added when there is no manager or no tab.
			if ( null != manager && null != this.tab )
			{
				// Each new group gets a unique key based on "ribbonGroup" within the tab's Groups.
				RibbonGroup group = this.tab.Groups.Add(	Ribbon.GetUniqueKey( this.tab.Groups, "ribbonGroup" )	);
				if ( manager.Customizing )
				{
					// Clearing the tool being customized before selecting the new group stops
					// selection from staying on a tool.
					manager.ToolBeingCustomized = null;
					manager.CustomizeDialog.OnRibbonGroupClicked( group );
				}
			}

			return true;
		}
		#endregion ButtonClick

        #region Base class overrides

        #region IntAppearance

        // We want to use the same appearance lookup as designer buttons on the docked area.
        //
        /// <summary>
        /// Called to retrieve the resolved appearance.
        /// </summary>
        /// <param name="appearance">Appearance object whose properties need to be resolved.</param>
        /// <param name="requestedProps">Bitwise flag indicating which properties on the appearance need to be resolved.</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            UltraToolbarsDockArea area = this.Control as UltraToolbarsDockArea;

            // The shared designer-button appearance applies only on a dock area that has a
            // manager; elsewhere only the base appearance is used.
            if (null != area && null != area.ToolbarsManager)
            {
                UltraToolbarsManager.ResolveDesignerButtonAppearance( ref appearance, ref requestedProps );
            }
            
            base.InitAppearance (ref appearance, ref requestedProps);
        }
        #endregion IntAppearance

        #region OnMouseDown

        /// <summary>
        /// This is called when the mouse is down. Called regardless of wether the element has capture 
        /// or not. You can capture the mouse so that you may receive all future mouse events.
        /// </summary>
        /// <param name="e">Event Args for this event</param>
        /// <param name="adjustableArea">Set this to true to indicate that the mouse is  over an element that allows for resizing by click-dragging</param>
        /// <param name="captureMouseForElement">To capture the mouse for this element you need to need to set this UIElement reference to an instance of the element wishing to obtain mouse capture and set the 'adjustableArea' argument to true</param>
        /// <returns>True to indicate the this event has been handled, false otherwise</returns>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Records the button so ButtonClick can ignore clicks that were not started with the
            // left mouse button.
            this.lastMouseDown = e.Button;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown
        #endregion //Base class overrides

        #region Overriden DesignModeButtonElement Methods

        protected override void PositionChildElements()
        {
            // Always drawn in the mouse-over state so the button stays visible without hovering.
            this.ButtonState |= UIElementButtonState.MouseOver;
			base.PositionChildElements();
        }

        #endregion

        #region private data members
        // Added tab so we can set it as the context, so that it can be used to resolve the
        // appearance.
        //
        private RibbonTab tab;

        // keep track of whether the mouse was actually down over this element, since
        // the SelectableItemUIElement may not generate an assoicated OnMouseDown
        // if a context menu was displayed using the keyboard
        private System.Windows.Forms.MouseButtons lastMouseDown;
        #endregion private data members
	}
}
