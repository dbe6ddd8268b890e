using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Security;
using System.Security.Principal;
using Infragistics.Win.AppStyling;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents the navigation menu portion of the backstage which contains the tool items.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]    
    public class NavigationMenu : ApplicationMenuAreaBase
    {
        #region Members

        #region Private Members

        private NavigationMenuAreaUIElement uiElement;
        private bool reserveImageSpace;
        private NavigationMenu.BackStageBackButtonAccessibleObject backStageBackButtonAccessibilityObject;
        #endregion//Private Members

        #region Internal Members

        internal const int MINITEMWIDTH = 108;
        internal const int GradientCurvedEdgeWidth = 6;
        #endregion//Internal Members
		
        #region Constants

        private const bool DefaultReserveImageSpace = false;
        #endregion  //Constants

        #endregion//Members

        #region Constructor
        internal NavigationMenu(ApplicationMenu2010 fileMenu)
            : base(fileMenu)
        {
        }
        #endregion

        #region Serialization

        #region Constructor (for deserialization)

#pragma warning disable 1591

        /// <summary>
        /// Constructor that takes serialization info and context
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        protected NavigationMenu(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Loop thru the data elements
            foreach (SerializationEntry entry in info)
            {
                // Names this class does not handle are skipped here. The base constructor deals
                // with its own entries.
                switch (entry.Name)
                {
                    case "ReserveImageSpace":
	                    this.reserveImageSpace = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.reserveImageSpace);
	                    break;
                } // switch (entry.Name)
            } // foreach SerializationEntry
        }
#pragma warning restore 1591

        #endregion //Constructor (for deserialization)

        #region GetObjectData
#pragma warning disable 1591

        /// <summary>
        /// Returns serialization info for the object
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The value is written only when it differs from the default. The deserialization
            // constructor then keeps the field's default when the entry is absent.
            if (this.ShouldSerializeReserveImageSpace())
				Utils.SerializeProperty(info, "ReserveImageSpace", this.reserveImageSpace);

            base.GetObjectData(info, context);
        }
#pragma warning restore 1591

        #endregion //GetObjectData

#pragma warning disable 1591
        #endregion //Serialization

        #region Properties

        #region Internal

        #region DefaultMinWidth
        internal override int DefaultMinWidth
        {
            get { return MINITEMWIDTH; }
        }
        #endregion

        #region DefaultShowTooltips
        internal override bool DefaultShowTooltips
        {
            get { return false; }
        }
        #endregion

        #region DefaultUseLargeImages
        internal override bool DefaultUseLargeImages
        {
            get { return false; }
        }
        #endregion

        #region FirstItemIndex
        internal override int FirstItemIndex
        {
            get
            {
                return this.ApplicationMenu2010.MenuAgent.GetFirstItemIndex(this.ApplicationMenu2010.MenuAgent.DefaultContext);
            }
        }
        #endregion//FirstItemIndex

        #region GetUIElement
        /// <summary>
        /// Returns the content area element associated with this object and its manager.
        /// </summary>
        /// <param name="parent">Element into which this ContentAreaUIElement is to be parented.</param>
        /// <returns></returns>
        protected internal override UIElement GetUIElement(UIElement parent)
        {
            // One element is created lazily and then reused. It is only reparented when the caller
            // passes a different parent.
            if (this.uiElement == null || this.uiElement.Disposed)
                this.uiElement = new NavigationMenuAreaUIElement(parent, this);

            if (this.uiElement.Parent != parent)
                this.uiElement.SetParentInternal(parent);

            return this.uiElement;
        }
        #endregion //GetUIElement

        #region MenuItems
        internal override MenuItemsCollection MenuItems
        {
            get
            {
                return this.ApplicationMenu2010.MenuAgent.MenuItems;
            }
        } 
        #endregion//MenuItems

        #region UIElement

        /// <summary>
        /// Returns the ui element associated with this instance.
        /// </summary>
        protected override UIElement UIElement
        {
            get
            {
                return this.uiElement;
            }
        } 
        #endregion//UIElement

        #endregion//Internal

        #region Public

        #region Public - Non-Browsable

        #region ActiveContentTool
        /// <summary>
        /// Gets/sets the active <see cref="PopupToolBase"/> added to the CommonMenu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PopupToolBase ActiveContentTool
        {
            get
            {
                BackStageManager backStageMgr = this.ApplicationMenu2010.BackStageManager;
                // The active tool is whatever sits first in the backstage menu list. If the list
                // is missing or empty, there is no active tool.
                if (backStageMgr.HasMenuInfoList && backStageMgr.MenuInfoList.Count > 0)
                    return backStageMgr.MenuInfoList[0].Tool as PopupToolBase;

                return null;
            }
            set
            {
                if (value != null)
                {

                    // A non-null tool must be on this menu or on a nested popup menu, and it must
                    // be both enabled and visible. Null is allowed and passes straight through to
                    // clear the active tool.
                    if (!VerifyToolOnNavigationMenu(value, true))
                        throw new ArgumentException(SR.GetString("NavigationMenu_ToolDoesNotExist_Exception"));

                    if (!value.EnabledResolved ||
                        !value.VisibleResolved)
                        throw new ArgumentException(SR.GetString("NavigationMenu_ToolNotVisibleEnabled_Exception"));
                }

                // The current value is read back from the BackStageManager's menu list, not from a
                // field, so the change notification fires only when that list actually differs.
                PopupToolBase oldValue = this.ActiveContentTool;

                if (value != oldValue)
                {
                    // The manager is updated first, so handlers of the property change see the new
                    // value.
                    this.OnActiveContentToolChanged(value);

                    this.NotifyPropChange(PropertyIds.ActiveContentTool);
                }
            }
        } 
        #endregion //ActiveContentTool

        #region ApplicationMenu2010

        /// <summary>
        /// Returns the ApplicationMenu2010 associated with the instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ApplicationMenu2010 ApplicationMenu2010
        {
            get { return FileMenu as ApplicationMenu2010; }
        } 
        #endregion //ApplicationMenu2010

        #region BackStageBackButtonAccessibilityObject

        /// <summary>
        /// Returns the accessible object representing the back button of the backstage.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject BackStageBackButtonAccessibilityObject
        {
            get
            {
                // Created on first access and cached, so screen readers always get the same
                // object.
                if (this.backStageBackButtonAccessibilityObject == null)
                    this.backStageBackButtonAccessibilityObject = new NavigationMenu.BackStageBackButtonAccessibleObject(this.ApplicationMenu2010);

                return this.backStageBackButtonAccessibilityObject.AccessibleObject;
            }
        }
        #endregion //BackStageBackButtonAccessibilityObject

        #endregion//Public - Non-Browsable

        #region ReserveImageSpace

        /// <summary>
        /// Indicates if the ToolbarsManager should always reserve space for the images associated with the 
        /// tools on the navigation menu even if none of the tools have an image defined.
        /// </summary>
        /// <seealso cref="NavigationMenu"/>
        [LocalizedDescription("LD_NavigationMenu_P_ReserveImageSpace")]
        [LocalizedCategory("LC_Appearance")]
        public bool ReserveImageSpace
        {
            get { return this.reserveImageSpace; }
            set
            {
                // Notification fires only on a real change.
                if (value != this.reserveImageSpace)
                {
                    this.reserveImageSpace = value;
                    this.NotifyPropChange(PropertyIds.ReserveImageSpace);
                }
            }

        }
        #endregion //ReserveImageSpace

        #endregion//Public

        #endregion//Properties

        #region Methods

        #region Protected

        #region OnToolAddedToCollection
        /// <summary>
        /// Invoked when a tool has been added to a collection associated with the object.
        /// </summary>
        /// <param name="tool">The tool.</param>
        /// <param name="toolsCollection">The tools collection to which the tool was added.</param>
        protected override void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            // An open menu is refreshed right away so the dropdown shows the changed tool list.
            if (null != this.FileMenu && this.FileMenu.IsOpen)
                this.FileMenu.RefreshDropDownIfToolsWereChanged();

            base.OnToolAddedToCollection(tool, toolsCollection);
        }
        #endregion //OnToolAddedToCollection

        #region OnToolRemovedFromCollection
        /// <summary>
        /// Invoked when a tool has been removed from a collection associated with the object.
        /// </summary>
        /// <param name="tool">The tool.</param>
        /// <param name="toolsCollection">The tools collection from which the tool was removed.</param>
        protected override void OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            if (null != this.FileMenu && this.FileMenu.IsOpen)
                this.FileMenu.RefreshDropDownIfToolsWereChanged();

            base.OnToolRemovedFromCollection(tool, toolsCollection);
        }
        #endregion //OnToolRemovedFromCollection

        #region Reset

        /// <summary>
        /// Resets the specified property to its default value
        /// </summary>
        public override void Reset()
        {
            // The setter is used here, so resetting raises a change notification if the value was
            // true.
            this.ResetReserveImageSpace();
            base.Reset();
        }
        #endregion //Reset

        #region ResolveAppearance

        internal override void ResolveAppearance(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The style role can apply before the control's own appearance, after it, or both, as
            // the resolution order says. Properties already supplied are removed from
            // requestedProps, so whichever step runs first wins.
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if ((resolutionOrder.UseStyleBefore) && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if ((resolutionOrder.UseControlInfo) && this.Settings.HasAppearance)
                this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

            if ((resolutionOrder.UseStyleAfter) && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Built-in colours go last and only fill properties still requested.
            ResolveAppearanceDefaults(ref appearance, ref requestedProps);
        } 
        #endregion //ResolveAppearance

        #region ShouldSerialize

        /// <summary>
        /// Indicates if any property on the object is value is not the default value.
        /// </summary>
        /// <returns>True if any property on the object is not the default value</returns>
        public override bool ShouldSerialize()
        {
            return this.ShouldSerializeReserveImageSpace() ||
                base.ShouldSerialize();
        }
        #endregion //ShouldSerialize

        #endregion//Protected

        #region Internal

        #region UIRole

        /// <summary>
        /// Returns the role associated with the content area
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;

                if (tm == null)
                    return null;

                return StyleUtils.GetRole(tm, StyleUtils.Role.ApplicationMenu2010NavigationMenu);
            }
        }
        #endregion//UIRole


        #region ReserveImageSpace

        /// <summary>
        /// Resets the <see cref="ReserveImageSpace"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetReserveImageSpace()
        {
            this.ReserveImageSpace = NavigationMenu.DefaultReserveImageSpace;
        }
        #endregion //ReserveImageSpace

		#region ShouldSerializeReserveImageSpace

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeReserveImageSpace()
		{
            // The default is false, so only true needs to be written out.
            return this.reserveImageSpace;
		} 
		#endregion //ShouldSerializeReserveImageSpace


        #region UIElementInternal

        internal UIElement UIElementInternal
        {
            get { return this.uiElement; }
        }
        #endregion//UIElementInternal

        #endregion//Internal
	
        #region Private

        #region ContainsTool

        private bool ContainsTool(ToolsCollection tools, PopupToolBase tool, bool recursive)
        {
            if (tools == null || tool == null)
                return false;

            // Matching is done on ToolBeingDisplayed, not on the tool itself, so an instance tool
            // is found through the tool it displays.
            if (tools.IndexOf(tool.ToolBeingDisplayed) >= 0)
                return true;

            // Only PopupMenuTool children are searched further, recursing through their Tools
            // collections.
            if (recursive)
            {
                for (int i = 0, count = tools.Count; i < count; i++)
                {
                    PopupMenuTool popupMenu = tools[i] as PopupMenuTool;

                    if (popupMenu != null && this.ContainsTool(popupMenu.Tools, tool, recursive))
                        return true;
                }
            }

            return false;
        }
        #endregion //ContainsTool

        #region ResolveAppearanceDefaults

        private void ResolveAppearanceDefaults(ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps)
        {
            // Display styles other than these two get no built-in defaults here.
            switch (this.ApplicationMenu2010.DisplayStyleResolved)
            {
                case ApplicationMenu2010DisplayStyle.Office2010:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaBackGroundGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                        
                    if (( requestedProps & AppearancePropFlags.BackColor2) != 0)
                    {
                        appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaBackGroundGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationMenuBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;

                // Office2013 sets a flat back colour only. It gives no second colour or border,
                // and turns the gradient off.
                case ApplicationMenu2010DisplayStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaBackGroundGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    break;
            }
        } 
        #endregion //ResolveAppearanceDefaults

        #region VerifyToolOnNavigationMenu

        private bool VerifyToolOnNavigationMenu(PopupToolBase tool, bool checkSubMenus)
        {
            return this.ContainsTool(this.Tools, tool, checkSubMenus);
        } 
        #endregion //VerifyToolOnNavigationMenu
        
        #endregion //Private

		#endregion//Methods

        #region InternalMethods (currently only used for helper methods for common tools handling)


        #region DrawCurvedEdge
        internal static void DrawCurvedEdge(ref UIElementDrawParams drawParams, Rectangle rect, Color borderColor)
        {
            // This width matches GradientCurvedEdgeWidth. The brush runs from transparent on the
            // left to the border colour on the right.
            int width = 6;
            Rectangle gradRect = new Rectangle(rect.Right - width, rect.Y, width, rect.Height);

            using (LinearGradientBrush lgb = new LinearGradientBrush(gradRect, Color.Transparent, borderColor, LinearGradientMode.Horizontal))
            {
                // Rectangle that has the trailing edge column trimmed since it will be filled with the border color
                Rectangle gradRectTrim = new Rectangle(gradRect.X + 1, gradRect.Y, gradRect.Width - 1, gradRect.Height);

                Blend blend = new Blend();
                // The blend stays mostly transparent through the first 40% of the width and then
                // rises sharply. It reaches the full border colour only at the right edge.
                blend.Factors = new float[] {0f,0.1f, 0.4f, 1.0f};
                blend.Positions = new float[] {0f,0.4f, 0.8f, 1.0f};

                lgb.Blend = blend;

                drawParams.Graphics.FillRectangle(lgb, gradRectTrim);
            }
        } 
        #endregion //DrawCurvedEdge

        #region OnActiveContentToolChanged
        internal void OnActiveContentToolChanged(PopupToolBase activeTool)
        {
            this.ApplicationMenu2010.BackStageManager.ActiveContentTool = activeTool;
        }
        #endregion //OnActiveContentToolChanged

        #region SetActiveContentToolInternal
        /// <summary>
        /// Tools owned by the navigation menu go through the checked setter, which validates them
        /// and raises the notification. Other tools go straight to the BackStageManager with no
        /// checks and no notification.
        /// </summary>
        internal void SetActiveContentToolInternal(PopupToolBase tool)
        {
            if (tool.OwnerIsApplicationMenu2010NavigationMenu)
            {
                this.ActiveContentTool = tool;
                return;
            }

            this.OnActiveContentToolChanged(tool);
        }
        #endregion //SetActiveContentToolInternal

        #endregion //InternalMethods

        /// <summary>
        /// Accessibility object for the <see cref="NavigationMenu"/> object
        /// </summary>
        public class NavigationMenuAccessibleObject : AccessibleObjectWrapper
        {
            NavigationMenu navigationMenu;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="navigationMenu"></param>
            public NavigationMenuAccessibleObject(NavigationMenu navigationMenu)
            {
                this.navigationMenu = navigationMenu;
            }

            /// <summary>
            /// Gets the location of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                get 
                {
                    // With the backstage closed there is no view and no bounds.
                    BackStageViewControl backStageView = this.BackStageViewControl;
                    if (backStageView == null)
                        return Rectangle.Empty;
                    Rectangle bounds = backStageView.Bounds;
                    // The view's bounds are in its parent's coordinates. Without a parent they are
                    // returned unconverted.
                    if (backStageView.Parent != null)
                        bounds = backStageView.Parent.RectangleToScreen(bounds);

                    return bounds; 
                }
            }

            /// <summary>
            /// Retrieves the specified child object of the accessible object.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild(int index)
            {
                AccessibleObject child = null;
                // A negative index is not rejected here and would go straight to the Tools
                // indexer.
                if (index < this.NavigationMenu.Tools.Count)
                {
                    child = this.NavigationMenu.Tools[index].AccessibilityObject;
                }
                return child;
            }

            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                int childCount = 0;
                childCount = this.NavigationMenu.Tools.Count;
                return childCount;
            }

            /// <summary>
            /// Returns the control that the AccessibleObject provider will use to marshal calls.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager = this.navigationMenu.ToolbarsManager;

                if (null == toolbarsManager)
                    return null;

                return toolbarsManager.DockWithinContainer;
            }

            /// <summary>
            /// Returns the child object at the specified screen coordinates.
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                // Get the list of menu items.
                int count = this.GetChildCount();
                for (int i = 0; i < count; ++i)
                {
                    // Query the item at the specified index.
                    AccessibleObject child = this.GetChild(i);
                    if ((child != null) && child.Bounds.Contains(x, y))
                        return child;
                }

                // Also check the backstage buttons
                //
                BackStageManager backStageMgr = this.NavigationMenu.ApplicationMenu2010.BackStageManager;
                // The backstage list is built on demand, so a hit test done before it exists still
                // finds the buttons.
                if (!backStageMgr.HasMenuInfoList)
                    backStageMgr.RefreshMenuList();

                List<BackStageManager.MenuInfo> menuInfoList = backStageMgr.MenuInfoList;
                
                // Popup menus in the backstage get a chance at the point before the area itself is
                // treated as the hit. Without a content tool there is no list and nothing to ask.
                foreach (BackStageManager.MenuInfo menuInfo in menuInfoList ?? new List<BackStageManager.MenuInfo>())
                {
                    PopupMenuTool popupMenu = menuInfo.Tool as PopupMenuTool;

                    if (popupMenu != null)
                    {
                        AccessibleObject menuAccessibleObject = popupMenu.AccessibilityObject;
                        AccessibleObject hittest = menuAccessibleObject.HitTest(x, y);
                        if (hittest != null)
                            return hittest;
                    }
                }

                // Check if the menu area has been hit.
                if (this.Bounds.Contains(x, y)) return this.AccessibleObject;

                // Not found - Return null to signify this object is not included in the group
                return null;
            }

            /// <summary>
            /// Gets the name of the accessible object as it should be reported to accessibility aids such as MSAA.
            /// </summary>
            public override string Name
            {
                get
                {
                    var name = base.Name;
                    // When no name has been set or the name is empty, a localized default is
                    // returned.
                    return name != null && name.Length > 0 ? name : SR.GetString("AccessibleName_NavigationMenu");
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Returns the accessible object navigated to.
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        // If there are no tools, index 0 is not below Count, so this returns null.
                        return this.GetChild(0);

                    case AccessibleNavigation.LastChild:
                        int i = this.GetChildCount() - 1;
                        // An empty menu gives -1, so this returns null.
                        if (i < 0) return null;
                        return this.GetChild(i);

                    default:
                        return null;
                }
            }

            /// <summary>
            /// Gets an accessible object containing the parent accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get 
                {
                    if (this.BackStageViewControl != null)
                        return this.BackStageViewControl.AccessibilityObject;

                    return null;
                }
            }

            /// <summary>
            /// Returns the <see cref="NavigationMenu"/> associated with this object.
            /// </summary>
            public NavigationMenu NavigationMenu
            {
                get
                {
                    return this.navigationMenu;
                }
            }

            /// <summary>
            /// Gets the role of the accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.Grouping; }
            }

            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get 
                {
                    AccessibleStates states = AccessibleStates.None;

                    // There is no check for the element being shown. The menu is only reported
                    // Invisible when no MenuItemAreaUIElement exists.
                    if (null == this.MenuItemAreaUIElement)
                        states |= AccessibleStates.Invisible;

                    return states; 
                }
            }

            /// <summary>
            /// Returns the element of the Navigation Menu
            /// </summary>
            private MenuItemAreaUIElement MenuItemAreaUIElement
            {
                get { return this.navigationMenu.UIElement as MenuItemAreaUIElement; }
            }			
			
            /// <summary>
            /// Returns the control that the drop down is located in.
            /// </summary>
            private BackStageViewControl BackStageViewControl
            {
                get
                {
                    if (this.NavigationMenu.ApplicationMenu2010 == null || this.NavigationMenu.ApplicationMenu2010.MenuAgent == null)
                        return null;

                    return this.NavigationMenu.ApplicationMenu2010.MenuAgent.PopupControl as BackStageViewControl;
                }
            }
            
        }

        /// <summary>
        /// Accessibility object for the back button of the backstage
        /// </summary>
        public class BackStageBackButtonAccessibleObject : AccessibleObjectWrapper
        {
            private ApplicationMenu2010 applicationMenu;

            internal BackStageBackButtonAccessibleObject(ApplicationMenu2010 applicationMenu)
            {
                this.applicationMenu = applicationMenu;
            }

            /// <summary>
            /// Gets the location of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    Rectangle rect = Rectangle.Empty;
                    
                    ApplicationMenuBackButtonUIElement backElem = this.ApplicationMenuBackButtonUIElement;                    
                    if (backElem != null )
                        rect = backElem.Rect;

                    // The back button rect is relative to the control that shows it (the ribbon
                    // container when there is no element) and is converted to screen coordinates.
                    // If there is no control, the result is Empty.
                    Control control = backElem != null ? backElem.Control : this.Ribbon.RibbonContainer;
                    if (control == null)
                        return Rectangle.Empty;

                    rect = control.RectangleToScreen(rect);
                    return rect;

                }
            }

            /// <summary>
            /// Returns the default action: closing the backstage.
            /// </summary>
            public override string DefaultAction
            {
                get { return SR.GetString("AccessibleDefaultAction_Close"); }
            }

            /// <summary>
            /// Closes the backstage, as a click on the back button does.
            /// </summary>
            public override void DoDefaultAction()
            {
                this.applicationMenu.ClosePopup();
            }

            /// <summary>
            /// Retrieves the specified child object of the accessible object.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild(int index)
            {
                return null;
            }

            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                return 0;
            }

            /// <summary>
            /// Returns the control that the AccessibleObject provider will use to marshal calls.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager = this.Ribbon.ToolbarsManager;

                if (null == toolbarsManager)
                    return null;

                return toolbarsManager.DockWithinContainer;
            }

            /// <summary>
            /// Gets the name of the accessible object as it should be reported to accessibility aids such as MSAA.
            /// </summary>
            public override string Name
            {
                get
                {
                    var name = base.Name;
                    return name != null && name.Length > 0 ? name : SR.GetString("AccessibleName_ApplicationMenuBackButton");
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Gets an accessible object containing the parent accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get { return this.Ribbon.AccessibilityObject; }
            }

            /// <summary>
            /// Gets the role of the accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.PushButton; }
            }

            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = AccessibleStates.None;

                    // With no element, the button is reported Invisible. Otherwise it is
                    // Focusable.
                    if ( this.ApplicationMenuBackButtonUIElement == null)
                        states |= AccessibleStates.Invisible;
                    else
                        states |= AccessibleStates.Focusable;

                    // Focused is reported whenever the ribbon's focused item is the application
                    // menu, not only the back button itself.
                    if (this.Ribbon != null && 
                        this.Ribbon.ItemWithFocus != null &&
                       ( this.Ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu ) )
                        states |= AccessibleStates.Focused;

                    return states;
                }
            }

            private ApplicationMenuBackButtonUIElement ApplicationMenuBackButtonUIElement
            {
                get
                {                    
                    BackStageViewControl view = this.BackStageViewControl;
                    if (view != null && view.DockArea.MainUIElement != null)
                        return view.DockArea.MainUIElement.GetDescendant(typeof(ApplicationMenuBackButtonUIElement)) as ApplicationMenuBackButtonUIElement;

                    return this.Ribbon.GetRibbonElement(typeof(ApplicationMenuBackButtonUIElement)) as ApplicationMenuBackButtonUIElement;
                }
            }

            private Ribbon Ribbon
            {
                get {return this.applicationMenu.Ribbon; }
            }


            /// <summary>
            /// Returns the Ribbon.ApplicationMenu associated with this object 
            /// </summary>
            public ApplicationMenu2010 ApplicationMenu
            {
                get { return this.applicationMenu; }                
            }

            internal BackStageViewControl BackStageViewControl
            {
                get
                {
                    if (this.ApplicationMenu == null || this.ApplicationMenu.MenuAgent == null)
                        return null;

                    return this.ApplicationMenu.MenuAgent.PopupControl as BackStageViewControl;
                }
            }

        }
    }

    #region Office2010GroupSeparatorUIElement Class

    internal class Office2010GroupSeparatorUIElement : RibbonGroupSeparatorUIElement
    {
        #region Constructor
        public Office2010GroupSeparatorUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion //Constructor

        #region Base Overrides

        #region BorderStyle
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UIElementBorderStyle uieBorderStyle = UIElementBorderStyle.None;
                int splitterWidth = 0;

                // Only the border style is used. The width output is discarded.
                Ribbon.RibbonMetrics.GetGroupSeparatorWidthOffice2010(out splitterWidth, out uieBorderStyle);

                return uieBorderStyle;
            }
        }
        #endregion //BorderStyle

        #region BorderSides

        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Right;
            }
        }

        #endregion // BorderSides

        #region DrawBorders
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = this.Rect;

            // Left
            Point p1 = rect.Location;
            Point p2 = new Point(rect.Left, rect.Bottom);

            // Each vertical line fades from transparent at the top to the border colour at the
            // bottom.
            using (LinearGradientBrush brush = new LinearGradientBrush(p1, p2, Color.Transparent, drawParams.AppearanceData.BorderColor))
            using (Pen topLinePen = new Pen(brush))
                drawParams.Graphics.DrawLine(topLinePen, p1, p2);

            // Right
            p1 = new Point(rect.Right - 1, rect.Top);
            p2 = new Point(rect.Right - 1, rect.Bottom);

            using (LinearGradientBrush brush = new LinearGradientBrush(p1, p2, Color.Transparent, drawParams.AppearanceData.BorderColor))
            using (Pen rightLinePen = new Pen(brush))
                drawParams.Graphics.DrawLine(rightLinePen, p1, p2);
        }

        #endregion // DrawBorders

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Ribbon r = this.GetContext(typeof(Ribbon)) as Ribbon;

            if (r != null)
            {
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(r.ToolbarsManager);

                // A single role pass covers both the before and after style orders. The values
                // below fill in only properties the role left unset.
                if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
                    this.UIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if ((requestedProps & AppearancePropFlags.BackColor) > 0)
            {
                // A value set earlier is kept, and the flag stays requested for the base class to
                // handle.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Office2010ColorTable.Colors.RibbonGroupSeparatorLight;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }
            if ((requestedProps & AppearancePropFlags.BackColor2) > 0)
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Office2010ColorTable.Colors.RibbonGroupSeparatorDark;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }
            }
            if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0)
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
            if ((requestedProps & AppearancePropFlags.BorderColor) > 0)
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Office2010ColorTable.Colors.RibbonGroupSeparatorBorderColor;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
            }

            // The base class resolves any properties still requested.
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion // InitAppearance

        #endregion //Base Overrides

    }
    #endregion //Office2010GroupSeparatorUIElement Class
}
