using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinStatusBar;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class for the objects that manage a drop down menu.
	/// </summary>
	internal abstract class MenuAgentBase : SubObjectBase, IProvideUIAutomation, IMenuAgentBaseDesignerInfo
	{
		#region Private Members

        #region UIAutomation

        private Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub uiaProviderStub;

        #endregion //UIAutomation

        private UltraToolbarsManager toolbarsManager;
		private Control owningControlForDropDown;
		private PopupControlBase popupControl;
		private MenuItemsCollection menuItems;
		private MenuItemBase activeMenuItem;
		private EventHandler closeUpEventHandler;
		private ShadowManager shadowManager;
        private ShadowManager shadowManagerSupplemental;

		private Timer scrollTimer;
        private Timer showFullMenusTimer;
        private ScrollDirection scrollDirection;
		private int firstItemIndex;
        private bool displayMoreItemsChevron;
        private bool showFullMenuTimerExpired;
        private bool menuItemsActivated;
		private bool dropDownHidden;
        internal const int ShowFullMenusImmediately = -1;

		private bool isOpening;
		private GrabHandleLocation grabHandleLocation;
		private int widthConstraint;
		private DropDownManager.AutoCloseUpDelegate autoCloseUpHandler;
        private MiniToolbarWindow associatedMiniToolbarWindow;

        private int maxShortcutTextWidth;

		internal const int AUTODROPDOWN_DELAY = 500;
        internal const int AUTODROPDOWN_APPLICATION_MENU_DELAY = 300;
        internal const int AUTODROPDOWN_APPLICATION_SPLIT_MENU_DELAY = 300;
        
        // Frequently used scroll delay values.
        // 
        internal const int SCROLL_DELAY_INITIAL = 100;
        internal const int SCROLL_DELAY_SUBSEQUENT = 50;

        #endregion // Private Members

        #region Abstract Methods

        /// <summary>
        /// Implemented by descendant to supply the UI role. 
        /// </summary>
        internal abstract Infragistics.Win.AppStyling.UIRole UIRole { get; }


        /// <summary>
        /// Abstract method that must be implemented to supply the popup control.
        /// </summary>
        /// <returns></returns>
        protected internal abstract PopupControlBase GetPopupControl();

        /// <summary>
        /// Abstract method that must be implemented to resolve the appearance of the menu.
        /// </summary>
        protected internal abstract void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context);
        #endregion // Abstract Methods
        
        #region UIAutomation

        #region CreateUIAutomationStub

        /// <summary>
        /// Chooses the backstage variant when the popup tool sits on the backstage, so that its
        /// automation id comes from nesting depth instead of the caption.
        /// </summary>
        protected virtual MenuAgentBaseUiaProviderStub CreateUIAutomationStub()
        {
            PopupToolBase popupTool = this.PopupTool;
            if (popupTool != null && popupTool.IsOnBackStage)
                return new BackStageOwnedMenuAgentUiaProviderStub(this);
            else
                return new MenuAgentBaseUiaProviderStub(this);
        } 

        #endregion //CreateUIAutomationStub

        #region BackStageOwnedMenuAgentUiaProviderStub

        /// <summary>
        /// Automation stub for menus owned by a backstage tool. It identifies itself by how deeply
        /// the tool is nested in menus rather than by name.
        /// </summary>
        internal class BackStageOwnedMenuAgentUiaProviderStub : MenuAgentBaseUiaProviderStub
        {
            #region Constructor

            internal BackStageOwnedMenuAgentUiaProviderStub(MenuAgentBase menuAgent)
                : base(menuAgent)
            {
            } 

            #endregion //Constructor

            #region Overrides

            #region CreateAutomationId

            protected override string CreateAutomationId()
            {
                // The depth counts the starting tool plus each owning menu above it. A tool owned
                // by one menu that has no owner of its own yields depth 2, giving "Content Area
                // Group 2".
                int depth = 0;

                PopupToolBase popupTool = this.MenuAgent.PopupTool;
                Debug.Assert(popupTool != null && popupTool.OwningMenuInternal != null && popupTool.OwningMenuInternal.ToolbarsManager.Ribbon != null);
                while (popupTool != null)
                {
                    popupTool = popupTool.OwningMenuInternal;
                    depth++;
                }

                return string.Format("Content Area Group {0}", depth);
            } 

            #endregion //CreateAutomationId

            #endregion //Overrides
        }

        #endregion //BackStageOwnedMenuAgentUiaProviderStub

        #region MenuAgentBaseUiaProviderStub

        /// <summary>
        /// Base automation stub for a menu agent. It exposes the menu as a vertical, non-focusable
        /// group whose only child is the stub of its menu items collection.
        /// </summary>
        internal class MenuAgentBaseUiaProviderStub : FragmentUIAProviderStub, IAutomationProviderFromPoint
        {
            #region Constructor

            internal MenuAgentBaseUiaProviderStub(MenuAgentBase menuAgent)
                : base(menuAgent)
            {
            }

            #endregion //Constructor

            #region Properties

            #region MenuAgent

            internal MenuAgentBase MenuAgent
            {
                get { return this.Context as MenuAgentBase; }
            } 

            #endregion //MenuAgent

            #region MenuItemsStub

            internal MenuItemsCollection.MenuItemsCollectionUiaProviderStub MenuItemsStub
            {
                get { return this.GetMenuItems().AutomationProviderStub; }
            }

            #endregion //MenuItemsStub

            #region UIElement

            internal virtual UIElement UIElement
            {
                get
                {
                    // The popup control is preferred. The manager's element search is used only
                    // when no popup control exists, for example when the menu is shown inline.
                    var obj = this.MenuAgent;
                    var popupControl = obj.PopupControl;

                    // If there is a popup control then use its control element without actually
                    // searching for our ui element within the it.
                    //
                    if (null != popupControl)
                    {
                        // When the popup control is the backstage, the menu is represented by
                        // its navigation menu area.
                        //
                        if (popupControl is BackStageViewControl)
                            return popupControl.ControlElement.GetDescendant(typeof(NavigationMenuAreaUIElement));
                        else
                            return popupControl.ControlElement;
                    }
                    else
                    {
                        // This may return null when no matching element is found, and callers such
                        // as GetBoundingRectangle check for that.
                        return obj.ToolbarsManager.GetUIElement(typeof(MenuItemAreaUIElement), obj);
                    }
                }
            }

            #endregion //UIElement

            #endregion //Properties

            #region Methods

            #region GetMenuItems

            protected virtual MenuItemsCollection GetMenuItems()
            {
                return this.MenuAgent.MenuItems;
            } 

            #endregion //GetMenuItems

            #region GetProviderFromPoint

            internal virtual IRawElementProviderFragment GetProviderFromPoint(Point clientPoint)
            {
                // A menu with no element has nothing to hit-test, so no provider is returned.
                if (this.UIElement == null)
                    return null;

                var elementUnderPoint = this.UIElement.ElementFromPoint(clientPoint);
                if (elementUnderPoint != null)
                    return this.GetProviderFromUIElement(elementUnderPoint);

                return null;
            } 

            #endregion //GetProviderFromPoint

            #region GetProviderFromUIElement

            internal virtual IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint)
            {
                // Any element inside a menu item, such as an image or text part, resolves to the
                // owning item through its context. That means clicks on sub-elements still map to
                // the item's provider.
                var menuItem = elementUnderPoint.GetContext(typeof(MenuItemBase)) as MenuItemBase;

                if (menuItem != null)
                    return menuItem.AutomationProviderStub.Provider;

                return null;
            }

            #endregion //GetProviderFromUIElement

            #endregion //Methods

            #region Overrides

            #region CreateAutomationId

            protected override string CreateAutomationId()
            {
                // Falls back to a fixed id when neither caption, tooltip nor the base name yields
                // text, so the id is never empty.
                string result = this.GetDefaultName();
                if (!string.IsNullOrEmpty(result))
                    return result;

                return "MenuAgent";
            } 

            #endregion //CreateAutomationId
 
            #region GetBoundingRectangle

            public override Rectangle GetBoundingRectangle()
            {
                UIElement uiElement = this.UIElement;

                // The element rect is in client coordinates of its control, so it is converted to
                // screen coordinates as UI Automation expects.
                return uiElement != null
                    ? uiElement.Control.RectangleToScreen(uiElement.Rect)
                    : Rectangle.Empty;
            } 

            #endregion //GetBoundingRectangle	

            #region GetControlType

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Group;
            } 

            #endregion //GetControlType

            #region GetDefaultName

            protected override string GetDefaultName()
            {
                var popupTool = this.MenuAgent.PopupTool;
                if (popupTool == null)
                    return base.GetDefaultName();

                // Caption takes precedence, then tooltip text, then the base name.
                string result = popupTool.CaptionResolved;

                // If there is no caption resolved then use the ToolTipTextResolved
                if (String.IsNullOrEmpty(result))
                    result = popupTool.ToolTipTextResolved;

                if (!String.IsNullOrEmpty(result))
                    return result;

                return base.GetDefaultName();
            } 

            #endregion //GetDefaultName

            #region GetFragmentRoot

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                var parent = this.GetParent();

                return parent != null
                    ? parent.FragmentRoot
                    : null;
            } 

            #endregion //GetFragmentRoot

            #region GetIsEnabled

            protected override bool GetIsEnabled()
            {
                var parent = this.GetParent();

                // The menu's enabled state mirrors its parent's. With no parent it reports
                // disabled.
                return parent != null
                    ? (bool)parent.GetPropertyValue(AutomationElementIdentifiers.IsEnabledProperty.Id)
                    : false;
            } 

            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable

            protected override bool GetIsKeyboardFocusable()
            {
                // This node should not be at focus
                //
                return false;
            } 

            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl

            protected override Control GetMarshallingControl()
            {
                // If there is a popup then use its control element 
                //
                var popupControl = this.MenuAgent.PopupControl;

                // The popup control is the marshalling target whenever one exists. Otherwise the
                // control hosting the element is used.
                if (popupControl != null)
                    return popupControl;

                var uiElement = this.UIElement;

                if (uiElement != null)
                    return uiElement.Control;

                return null;
            } 

            #endregion //GetMarshallingControl

            #region GetOrderedChildStubList

            protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
            {
                // The menu items collection stub is the single child; individual items are reached
                // through it.
                return new List<FragmentUIAProviderStub>
                {
                    this.MenuItemsStub
                };
            } 

            #endregion //GetOrderedChildStubList

            #region GetOrientation

            protected override System.Windows.Automation.OrientationType GetOrientation()
            {
                // This node always orients itself vertically
                //
                return System.Windows.Automation.OrientationType.Vertical;
            } 

            #endregion //GetOrientation

            #region GetParent

            public override IRawElementProviderFragment GetParent()
            {
                // We want to get the UIElement's parent's UI Automation provider
                //
                var uiElement = this.UIElement;
                if (uiElement == null)
                    return null;

                for (var current = uiElement.Parent; current != null; current = current.Parent)
                {
                    // Walks up until the first ancestor that participates in UI Automation,
                    // skipping purely visual elements.
                    if (current.IsUiaElement)
                        return current.UIAutomationProvider;
                }

                // If no explicit parent was found then get the popup's provider
                //
                var provider = uiElement.Control as IProvideUIAutomation;

                if (provider != null)
                {
                    var retVal = provider.UIAutomationProvider;
                    if (retVal != null)
                        return retVal;
                }

                return null;
            } 

            #endregion //GetParent

            #endregion //Overrides

            #region IAutomationProviderFromPoint Members

            IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
            {
                return this.GetProviderFromPoint(clientPoint);
            }

            #endregion //IAutomationProviderFromPoint Members
        } 

        #endregion //MenuAgentBaseUiaProviderStub

        #region UIAutomationProvider

        /// <summary>
        /// Returns the automationProvider associated with this Agent
        /// </summary>
        IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
        {
            get
            {
                // UI Automation logic can be turned off globally.
                // 
                if ( !Infragistics.Win.UltraControlBase.UIAutomationForCodedUITestingEnabled )
                    return null;


                // The stub is created lazily and then cached for the lifetime of the agent.
                if ( null == this.uiaProviderStub )
                    this.uiaProviderStub = this.GetAutomationProvider( );

                // GetAutomationProvider may be overridden to return null, in which case no
                // provider is exposed.
                return null == this.uiaProviderStub ? null : this.uiaProviderStub.Provider;
            }
        }
        
		/// <summary>
		/// Creates the automation provider stub for this agent.
		/// </summary>
		/// <returns>The automation provider stub.</returns>
		protected virtual FragmentUIAProviderStub GetAutomationProvider( )
		{
			return CreateUIAutomationStub();
		}


        #endregion // UIAutomationProvider

        #endregion // UIAutomation

        #region Constructor/Destructor

		internal MenuAgentBase(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

        #endregion // Constructor/Destructor

        #region Base Overrides

        /// <summary>
        /// Called when this object is disposed of.
        /// </summary>
        protected override void OnDispose()
        {
            // Shadows are destroyed before the timers and popup control so no shadow outlives the
            // popup it follows.
            base.OnDispose();
            this.DestroyDropShadows();

            if ( null != this.scrollTimer )
            {
                this.scrollTimer.Enabled = false;

                // Unhook the event handler so that a pending tick does not reach
                // a disposed object.
                this.scrollTimer.Tick -= new EventHandler(this.ScrollTimerExpired);

                this.scrollTimer.Dispose( );
                this.scrollTimer = null;
            }

            if ( null != this.showFullMenusTimer )
            {
                this.showFullMenusTimer.Enabled = false;

                // Unhook the event handler so that a pending tick does not reach
                // a disposed object.
                this.showFullMenusTimer.Tick -= new EventHandler( this.ShowFullMenusTimerExpired );

                this.showFullMenusTimer.Dispose( );
                this.showFullMenusTimer = null;
            }

            if ( null != this.menuItems )
            {
                // Unhooked before disposal so property-change notifications from the disposing
                // collection do not reach this object.
                this.menuItems.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
                this.menuItems.Dispose( );
                this.menuItems = null;
            }

            if ( null != this.popupControl )
            {
                this.popupControl.Dispose( );
                this.popupControl = null;
            }

            if ( null != this.shadowManager )
            {
                DestroyShadowManager( ref this.shadowManager );
            }

            if ( null != this.shadowManagerSupplemental )
            {
                DestroyShadowManager( ref this.shadowManagerSupplemental );
            }

            if ( null != this.associatedMiniToolbarWindow )
            {
                // Breaks the mini toolbar's link back to the popup that is being disposed.
                this.associatedMiniToolbarWindow.AssociatedPopup = null;
                this.associatedMiniToolbarWindow                 = null;
            }

            // Cleared last because the earlier steps may still read these references.
            this.owningControlForDropDown	= null;
            this.activeMenuItem				= null;
            this.toolbarsManager			= null;
        }

        #endregion // Base Overrides

        #region Public/Internal Properties

        #region ActiveMenuItem

        /// <summary>
		/// The MenuItem that is currently active.
		/// </summary>
		internal MenuItemBase ActiveMenuItem
		{
			get
			{
				return this.activeMenuItem;
			}
			set
			{
				this.activeMenuItem = value;
			}
		}

		#endregion // ActiveMenuItem
	
		#region AllowCreatePopupToolbar

		/// <summary>
		/// Indicates if a PopupToolbar is allowed to be created on this menu.
		/// </summary>
		internal virtual bool AllowCreatePopupToolbar
		{
			get
			{
				return true;
			}
		}

		#endregion // AllowCreatePopupToolbar

		#region AllowResize

		/// <summary>
		/// Indicates if the PopupMenu can be resized.
		/// </summary>
		protected internal virtual bool AllowResize
		{
			get
			{
				return false;
			}
		}

		#endregion // AllowResize

		#region AllowResizeResolved

		internal bool AllowResizeResolved
		{
			get
			{
                // Menus of the application menu can not be resized.
                //
                return this.AllowResize &&
                    !this.IsParentLeftApplicationMenu;
			}
		}

		#endregion // AllowResizeResolved

		#region AllowTearaway

		/// <summary>
		/// Indicates if the PopupMenu can be torn away from the toolbar.
		/// </summary>
		protected internal virtual bool AllowTearaway
		{
			get
			{
				return false;
			}
		}

		#endregion // AllowTearaway

		#region AreTransitionsEnabled

		internal virtual bool AreTransitionsEnabled
		{
			get
			{
				// True only when a manager exists and its resolved transition areas include the
				// menu items flag.
				return null != this.toolbarsManager && ( this.toolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.MenuItems ) != 0;
			}
		}

		#endregion // AreTransitionsEnabled

		#region AutoDropDownDelay

		/// <summary>
		/// The amount of delay between when the mouse hovers over a menu item and when 
		/// its submenu is dropped down.
		/// </summary>
		internal int AutoDropDownDelay
		{
			get
			{
                // Menus within the application menu use a shorter delay.
                // 
                if ( this.ToolbarsManager.EnforceOffice2007Resolution && null != this.PopupTool && this.IsParentLeftApplicationMenu )
                {
                    bool split = this.PopupTool.DisplayDropDownArrowSegmented;
                    return split ? AUTODROPDOWN_APPLICATION_SPLIT_MENU_DELAY : AUTODROPDOWN_APPLICATION_MENU_DELAY;
                }
                return AUTODROPDOWN_DELAY;
			}
		}

		#endregion // AutoDropDownDelay

		#region BumpedToolsToolbar

		/// <summary>
		/// Allows a MenuAgent derived class to autogenerate a Toolbar filled with tools that do contain a corresponding MenuItem.
		/// </summary>
		protected internal virtual UltraToolbar BumpedToolsToolbar
		{
			get
			{
				return null;
			}
		}
	
		#endregion // BumpedToolsToolbar

		#region CanResize

		protected internal virtual bool CanResize
		{
			get
			{
				return true;
			}
		}

		#endregion // CanResize

		#region ContainedControl

		/// <summary>
		/// Returns the contained control. Meant for descendants to override.
		/// </summary>
		protected internal virtual Control ContainedControl
		{
			get
			{
				return null;
			}
		}

		#endregion // ContainedControl

		#region DefaultContext

		internal object DefaultContext
		{
			get
			{
				return this;
			}
		}

		#endregion // DefaultContext

		#region DrawInterruptedBorders

		/// <summary>
		/// Determines whether the popup should point to the button that caused.
		/// </summary>
		protected internal virtual bool DrawInterruptedBorders
		{
			get
			{
				return false;
			}
		}

		#endregion // DrawInterruptedBorders

		#region DropDownBorderSides

		/// <summary>
		/// The sides of the drop down that need to be drawn. Some descendants may want to override and 
		/// remove the toolbar side as the menu may be docked up against the toolbar.
		/// </summary>
		internal virtual Border3DSide DropDownBorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}

		#endregion // DropDownBorderSides

		#region DropDownBorderStyle

		/// <summary>
		/// The border style of the drop down.
		/// </summary>
		internal virtual UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManager;

				switch ( tbMgr.StyleResolved )
				{
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
						return UIElementBorderStyle.Rounded1;
					case ToolbarStyle.Office2000:
						return UIElementBorderStyle.Raised;
					case ToolbarStyle.Office2013:
						return UIElementBorderStyle.Solid;
					default:
						return UIElementBorderStyle.Solid;
				}
			}
		}

		#endregion // DropDownBorderStyle

        #region DropDownRect

        internal Rectangle DropDownRect
        {
            get
            {
                // The screen rect is kept by the DropDownManager keyed on the owning control. It
                // is only meaningful while that control is set.
                return DropDownManager.GetDropDownScreenRect(this.OwningControlForDropDown);
            }
        }

        #endregion //DropDownRect

        #region DropDownRoundedCorners

         internal virtual Corners DropDownRoundedCorners
        {
            get
            {
                // Only the Office 2007 style rounds the drop-down corners. Every other style,
                // including Office 2010 and ScenicRibbon, returns square corners.
                bool isOffice2007Style = this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007;
                if (!isOffice2007Style)
                    return Corners.None;

                return Corners.All; 
            }
        }

        #endregion // DropDownRoundedCorners

        #region EnforceIsVisibleOnMenus

        /// <summary>
        /// Indicates whether to enforce IsVisibleOnMenus property of the tool.
        /// </summary>
        protected internal virtual bool EnforceIsVisibleOnMenus
        {
            get
            {
                return true;
            }
        }

        #endregion // EnforceIsVisibleOnMenus

        #region ExclusionRect

        protected internal virtual Rectangle ExclusionRect
        {
            get
            {
                // Stored by the DropDownManager per owning control, so the getter and setter only
                // affect the drop-down currently attached to that control.
                return DropDownManager.GetExclusionScreenRect(this.OwningControlForDropDown);
            }

            set
            {
                DropDownManager.SetExclusionScreenRect(this.OwningControlForDropDown, value);
            }
        }

        #endregion //ExclusionRect
	
		#region GrabHandleLocation

		internal GrabHandleLocation GrabHandleLocation
		{
			get
			{
				return this.grabHandleLocation;
			}
		}

		#endregion // GrabHandleLocation
	
		#region HideNonRecentlyUsedItems

		/// <summary>
		/// When true MenuItems that are not recently used are not shown
		/// </summary>
		protected internal virtual bool HideNonRecentlyUsedItems
		{
			get
			{
                return this.ToolbarsManager.HideNonRecentlyUsedItems;
			}
		}

		#endregion // HideNonRecentlyUsedItems

		#region IncludePaddingAroundMenuItems

		internal virtual bool IncludePaddingAroundMenuItems
		{
			get
			{
				return true;
			}
		}

		#endregion // IncludePaddingAroundMenuItems

		#region IsCloseUpPending

        /// <summary>
        /// Returns true if a close up is pending.
        /// </summary>
        internal bool IsCloseUpPending
        {
            get
            {
                // A closed or disposed agent has no manager and so reports no pending close-up.
                return null != this.ToolbarsManager &&
                    this.ToolbarsManager.DropdownCloseupManager.IsCloseUpPending( this );
            }
        }

        #endregion // IsCloseUpPending

        #region IsControlContainer

        protected internal virtual bool IsControlContainer
        {
            get
            {
                return false;
            }
        }

        #endregion // IsControlContainer

        #region IsDropdownPending

        /// <summary>
        /// Returns true if a dropdown is pending.
        /// </summary>
        internal bool IsDropdownPending
        {
            get 
            { 
                return null != this.ToolbarsManager && 
                    this.ToolbarsManager.DropdownCloseupManager.IsDropdownPending( this );
            }
        }
        #endregion // IsDropdownPending
        
        #region IsDropDownHidden

        internal bool IsDropDownHidden
		{
			get
			{
				return this.dropDownHidden;
			}
		}

		#endregion // IsDropDownHidden 

        #region IsMenuAnimationActive

        protected internal virtual bool IsMenuAnimationActive
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        #endregion // IsMenuAnimationActive

        #region IsParentLeftApplicationMenu

        internal bool IsParentLeftApplicationMenu
        {
            get
            {
                return null != this.PopupTool && this.PopupTool.OwningApplicationMenuArea is ApplicationMenuLeftArea;
            }
        }

        #endregion // IsParentLeftApplicationMenu

        #region IsOpen

        /// <summary>
		/// Determines whether the popup is open.
		/// </summary>
		internal virtual bool IsOpen
		{
			get
			{
				// Both a popup control and the DropDownManager's dropped-down state are required.
				// A popup that was created but never dropped down reports closed.
				if ( null == this.popupControl)
					return false;

				return DropDownManager.IsDroppedDown(this.OwningControlForDropDown);
			}
		}
		#endregion // IsOpen

		#region IsOpening

		/// <summary>
		/// Indicates if the next popup is opening.
		/// </summary>
		internal bool IsOpening
		{
			get
			{
				return this.isOpening;
			}
		}
		#endregion // IsOpening

		#region IsShowFullMenuTimerExpired

		/// <summary>
		/// Determines if the wait time to show the full menu has
		/// expired.
		/// </summary>
		internal bool IsShowFullMenuTimerExpired
		{
			get
			{
				return this.showFullMenuTimerExpired;
			}
		}

		#endregion // IsShowFullMenuTimerExpired

		#region IsSideStripVisible

		/// <summary>
		/// Determines whether the side strip that displays a logo image and a logo text is visible in the popup menu control.
		/// </summary>
		protected internal virtual bool IsSideStripVisible
		{
			get
			{
				return false;
			}
		}

		#endregion // IsSideStripVisible

        #region MenuItems

        /// <summary>
		/// The collection of menu items displayed in this menu.
		/// </summary>
		internal MenuItemsCollection MenuItems
		{
			get
			{
				// The collection is created on first access and subscribed to so item property
				// changes are relayed through this object. OnDispose unsubscribes it.
				if ( null == this.menuItems )
				{
					this.menuItems = new MenuItemsCollection( this );
					this.menuItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.menuItems;
			}
		}
 
        #endregion // MenuItems
		
		#region MenuItemsActivated

		/// <summary>
		/// Indicates whether a menu item has been activated since the menu was dropped down.
		/// </summary>
		internal bool MenuItemsActivated
		{
			get
			{
				return this.menuItemsActivated;
			}
			set
			{
				this.menuItemsActivated = value;
			}
		}

		#endregion // MenuItemsActivated
	
		#region Metrics

		/// <summary>
		/// Metrics.
		/// </summary>
		internal Infragistics.Win.UltraWinToolbars.PopupMenuMetrics Metrics
		{
			get
			{
                // When running on the BackStage, use the backstage metrics object.
                if (this is BackStageMenuAgent)
                    return this.ToolbarsManager.BackStageNavigationMenuMetrics;

                // If the tool is on the backstage, then use the backstage metrics object.
                //
                if (this.PopupTool != null && this.PopupTool.IsOnBackStage)
                    return this.ToolbarsManager.BackStageMetrics;

				return this.ToolbarsManager.Metrics;
			}
		}

		#endregion // Metrics

		#region OkToDropDown

		/// <summary>
		/// Indicates whether the menu can be dropped down.
		/// </summary>
		protected internal virtual bool OkToDropDown
		{
			get
			{
				// An empty menu is never dropped down. Derived agents may add other conditions.
				return this.MenuItems.Count > 0;
			}
		}

		#endregion // OkToDropDown
	
		#region OwningControlForDropDown

		/// <summary>
		/// The control to position the drop down relative to
		/// </summary>
		internal Control OwningControlForDropDown
		{
			get
			{
				return this.owningControlForDropDown;
			}
		}
		#endregion // OwningControlForDropDown

        #region PopupStyle

        /// <summary>
        /// Indicates the whether the popup is rendered as a menu or a toolbar on the popup control.
        /// </summary>
        protected internal virtual PopupStyle PopupStyle
        {
            get
            {
                return PopupStyle.Menu;
            }
        }

        #endregion // PopupStyle
	
		#region PopupControl
		protected internal PopupControlBase PopupControl
		{
			get
			{
				return this.popupControl;
			}
			set
			{
				this.popupControl = value;

				// Every popup control assigned here is given the same name. Assigning null leaves
				// the old control undisposed; callers dispose it first.
				if ( null != this.popupControl )
					this.popupControl.Name = "PopupControl";
			}
		}

		#endregion // PopupControl
	
		#region PopupTool

		/// <summary>
		/// Returns the popup associated with this menu agent.
		/// </summary>
		protected internal virtual PopupToolBase PopupTool
		{
			get
			{
				return null;
			}
		}

		#endregion // PopupTool

		#region MaxShortcutTextWidth

		internal int MaxShortcutTextWidth
		{
			get
			{
				return this.maxShortcutTextWidth;
			}
		}

		#endregion // MaxShortcutTextWidth

        #region ShouldFadeOnClose

        protected virtual bool ShouldFadeOnClose
        {
            get
            {
                return false;
            }
        }

        #endregion // ShouldFadeOnClose

        #region ShowDropShadows

        protected virtual bool ShowDropShadows
        {
            get
            {
                return this.ToolbarsManager.ShowMenuShadowsResolved;
            }
        }

        #endregion // ShowDropShadows

        #region ShowFullMenuDelayLong

        internal int ShowFullMenuDelayLong
        {
            // The long delay is always ten times the short one. For example, a 400 ms short delay
            // gives 4000 ms.
            get { return this.ShowFullMenuDelayShort * 10; }
        }

        #endregion //ShowFullMenuDelayLong

        #region ShowFullMenuDelayShort

        /// <summary>
        /// Determines the time to wait before displaying additional menu items
        /// when the current visible menu items are likely to be the only ones used.
        /// </summary>
        internal int ShowFullMenuDelayShort
        {
            get { return this.toolbarsManager.ShowFullMenusDelay; }
        }

        #endregion //ShowFullMenuDelayShort

        #region ShowSupplementalDropShadows

        protected virtual bool ShowSupplementalDropShadows
        {
            get
            {
                return this.ShowDropShadows;
            }
        }

        #endregion // ShowSupplementalDropShadows

        #region SideStripImagePadding

        protected internal virtual int SideStripImagePadding
        {
            get
            {
                return 0;
            }
        }

        #endregion // SideStripImagePadding

        #region SideStripText

        protected internal virtual string SideStripText
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion // SideStripText

        #region SideStripWidth

        protected internal virtual int SideStripWidth
        {
            get
            {
                return 0;
            }
        }

        #endregion // SideStripWidth

        #region TearawayTool

        protected internal virtual TearawayToolBase TearawayTool
        {
            get
            {
                return null;
            }
        }

        #endregion // TearawayTool

        #region ToolbarsManager

        /// <summary>
		/// The root UI Object
		/// </summary>
		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.toolbarsManager;
			}
		}
		#endregion // ToolbarsManager	

		#region VisibleMenuItemCount

		// Gets the count of the menu items that are displayed.
		//
		internal int VisibleMenuItemCount
		{
			get
			{
				int retVal = 0;

				foreach ( MenuItemBase item in this.MenuItems )
				{
					// Counts only items that will be drawn. When non-recently-used items are
					// hidden, those items are excluded even though they remain in the collection.
					if ( this.HideNonRecentlyUsedItems && ! item.RecentlyUsed )
						continue;

					retVal++;
				}

				return retVal;
			}
		}

		#endregion // VisibleMenuItemCount
		
		#region ShowFullMenusTimer

		/// <summary>
		/// Timer used to determine if full menu should be displayed
		/// </summary>
		private Timer ShowFullMenusTimer
		{
			get
			{
				if (null == this.showFullMenusTimer)
				{
					this.showFullMenusTimer = Infragistics.Win.Utilities.CreateTimer();
					this.showFullMenusTimer.Enabled = false;
					// The timer is created disabled. It starts only when ShowFullMenu sets a
					// delay.
					this.showFullMenusTimer.Tick += new EventHandler(this.ShowFullMenusTimerExpired);
				}
				return this.showFullMenusTimer;
			}
		}
		#endregion // ShowFullMenusTimer
	
		#region ScrollTimer

		/// <summary>
		/// Timer used for scrolling.
		/// </summary>
		private Timer ScrollTimer
		{
			get
			{
				if (null == this.scrollTimer)
				{
					this.scrollTimer = Infragistics.Win.Utilities.CreateTimer();
					this.scrollTimer.Enabled = false;
					// Created disabled; StartScrollHelper enables it with the initial interval.
					this.scrollTimer.Tick += new EventHandler(this.ScrollTimerExpired);
				}
				return this.scrollTimer;
			}
		}
		#endregion // ScrollTimer

		#endregion // Public/Internal Properties

		#region Private/Internal Methods

		#region ActivateMenuItem

		internal void ActivateMenuItem( MenuItemBase itemToActivate )
		{
			// The previous item is deactivated only while it still belongs to a collection. An
			// item already removed from the menu is left alone.
			if ( null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection && this.activeMenuItem != itemToActivate )
			{
				this.activeMenuItem.Deactivate( );
			}

			// Items not in a collection are neither activated nor scrolled to.
			if ( null != itemToActivate.ParentCollection )
			{
				itemToActivate.Activate( );

				// Check the itemToActivate.Index against the first visible item index.
				// If smaller, scroll up until it is visible. If it lies beyond the last
				// visible item, scroll down.
				//
				if ( itemToActivate.Index < this.GetFirstItemIndex( itemToActivate ) )
				{
					// Each DoScroll moves the first visible index up by at least one step toward
					// zero, so this loop ends once the item comes into view or the index reaches
					// 0.
					while ( itemToActivate.Index < this.GetFirstItemIndex( itemToActivate ) )
					{
						this.DoScroll( false, true, itemToActivate );
					}

					// Elements are rebuilt once after all scroll steps rather than after each
					// step.
					this.PopupControl.ControlElement.DirtyChildElements(true);

                    if ( null != this.ToolbarsManager && this.ToolbarsManager.AreKeyTipsShown )
                    {
                        this.PopupControl.ControlElement.VerifyChildElements( );

                        // Update the key tips of just the visible tools.
                        //
                        this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
                    }
				}
				else
				{
					// The last visible index is measured from the current child elements, so it
					// depends on the layout being verified.
					int lastVisibleItemIndex = this.GetLastItemIndex( itemToActivate );

					if ( itemToActivate.Index > lastVisibleItemIndex )
					{
                        while ( itemToActivate.Index > lastVisibleItemIndex )
						{
                            // Captured so a scroll that makes no progress can be detected and the
                            // loop stopped.
                            int prevFirstItemIndex = this.GetFirstItemIndex( itemToActivate );

							this.DoScroll( true, true, itemToActivate );

                            // If scrolling is not progressing, then stop. Because the call to
                            // DoScroll may get into an infinite loop, if the last visible item
                            // is disabled. That's the purpose of this code.
                            // 
                            if ( prevFirstItemIndex == this.GetFirstItemIndex( itemToActivate ) )
                                break;
                            
                            // Verify the child elements since the code below depends on
                            // the visible elements.
                            //
                            this.PopupControl.ControlElement.DirtyChildElements( true );
                            // The forced verify rebuilds the layout so that GetLastItemIndex sees
                            // the new scroll position.
                            this.PopupControl.ControlElement.VerifyChildElements( true );

							lastVisibleItemIndex = this.GetLastItemIndex( itemToActivate );
						}

                        if ( null != this.ToolbarsManager &&
                            this.ToolbarsManager.AreKeyTipsShown )
                        {
                            this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
                        }
					}
				}
			}
		}
		#endregion // ActivateMenuItem

        #region CalculateRequiredDropDownSize

        internal Size CalculateRequiredDropDownSize()
		{
            Size minSize, preferredMinSize, preferredSize, maxSize;
			this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize,
				out preferredSize, out maxSize );

			return preferredSize;
		}
        #endregion // CalculateRequiredDropDownSize

        #region CalculateRequiredDropDownSize - Virtual

        internal virtual void CalculateRequiredDropDownSize( out Size minSize,
			out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
		
			// Menus within the application menu get the size of the application menu's area.
			//
			if ( this.IsParentLeftApplicationMenu )
			{
				// Left-area application menus take their size from the application menu's
				// drop-down rect. Height grows only if the tallest visible item, plus the non-item
				// chrome, needs more.
				Size cachedSize;
                int maxItemHeight = 0;

                Rectangle ddRect = this.ToolbarsManager.Ribbon.ApplicationMenu.LeftAreaOwnedMenuDropDownRect;
                cachedSize = ddRect.Size;
                maxItemHeight = 0;
                
                foreach ( MenuItemBase i in this.MenuItems )
                {
                    if ( this.HideNonRecentlyUsedItems && !i.RecentlyUsed )
                        continue;

                    // Resizable items contribute their minimum height and fixed items their cached
                    // height.
                    int height = i.AllowResize 
                        ? i.MinimumSize.Height
                        : i.CachedSize.Height;

                    maxItemHeight = Math.Max( maxItemHeight, height );                    

                    this.maxShortcutTextWidth = Math.Max( this.maxShortcutTextWidth, i.ShortcutTextWidth );
                }

                maxItemHeight += this.GetNonMenuItemHeight();                    
                cachedSize.Height = Math.Max( cachedSize.Height, maxItemHeight );

				// All four sizes are equal here, so this menu can be neither shrunk nor grown by
				// the user.
				preferredMinSize = maxSize = preferredSize = minSize = cachedSize;
				return;
			}
			
			try
			{
				// Graphics caching spans the whole measurement. The finally block guarantees it is
				// ended even when measuring throws.
				DrawUtility.BeginGraphicsCaching( );

				// Calculate the size required to fit all the menu items.
				//
				this.CalculateSizeRequiredForMenuItems( this.MenuItems, this.firstItemIndex,
					out this.displayMoreItemsChevron, out minSize, out preferredMinSize,
					out preferredSize, out maxSize );

                // Size used for adding additional space requried around the menu items.
                // 
                Size extraMenuSize = new Size( 0, 0 );

				// Padding around menuitems
				if ( this.IncludePaddingAroundMenuItems )
					extraMenuSize.Height += 2 * this.Metrics.PaddingAroundMenuitem;

                // Also calculate the border widths to make sure we can fit the whole dropdown on
                // the screen. Descendants can provide different dropdown border style and 
                // drawn sides.
                // 
                UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

				if ( this.IsSideStripVisible )
					extraMenuSize.Width += this.SideStripWidth;

                // Border widths go into the width always. Padding goes in only when
                // IncludePaddingAroundMenuItems is true.
                extraMenuSize.Width += borderWidths.Left + borderWidths.Right;
				if ( this.IncludePaddingAroundMenuItems )
					extraMenuSize.Width += 2 * this.Metrics.PaddingAroundMenuitem;

                // Add the height of the scroll indicators, more items chevron,
                // tear away indicator etc...
                // 
                extraMenuSize.Height += this.GetNonMenuItemHeight( );                    

                // Sizes may already sit near int.MaxValue, for example a resizable item with an
                // unbounded maximum. The overflow-safe add keeps them from wrapping to negative.
                minSize            = ToolbarsManagerUtilities.AddSizesWithoutOverflow( minSize, extraMenuSize );
                preferredMinSize   = ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredMinSize, extraMenuSize );
                preferredSize      = ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredSize, extraMenuSize );
                maxSize            = ToolbarsManagerUtilities.AddSizesWithoutOverflow( maxSize, extraMenuSize );
            }
			finally
			{
				DrawUtility.EndGraphicsCaching( );
			}
		}
        #endregion // CalculateRequiredDropDownSize - Virtual

        #region CalculateSizeRequiredForMenuItems

        /// <summary>
		/// This function calculates the size required to fit all the menu items.
		/// </summary>
		internal void CalculateSizeRequiredForMenuItems(
			MenuItemsCollection menuItems, int firstItemIndex, out bool displayMoreItemsChevron,
			out Size minSize, out Size preferredMinSize, 
			out Size preferredSize, out Size maxSize)
		{
			// Despite its name, this tracks the widest item width, which becomes the menu width.
			int tallestNonResizeable = 0;
			int visibleItemCount	 = 0;

			MenuItemBase resizeableItem = null;
			Size resizeableItemCachedSize = Size.Empty;

			// The width pass scans all items from index 0, so scrolling never changes the menu
			// width. Only the height pass below starts at firstItemIndex.
			for (int i = 0; i < menuItems.Count ; i++)
			{
				MenuItemBase conceptualMenuItem = menuItems[i];

                if ( this.HideNonRecentlyUsedItems && ! conceptualMenuItem.RecentlyUsed )
                    continue;

                visibleItemCount++;

                int marginX = 2 * conceptualMenuItem.Padding.Width;

				// Only the first resizable item is treated as the resizable one, and its cached
				// size is kept for the adjustments at the end. Any later resizable items count at
				// their minimum width.
				if ( resizeableItem == null && conceptualMenuItem.AllowResize && this.AllowResizeResolved )
				{
					resizeableItem	= conceptualMenuItem;
					resizeableItemCachedSize = conceptualMenuItem.CachedSize;
                    resizeableItemCachedSize.Width += marginX;
					// The resizable item's width is excluded from the widest-item width. Its own
					// width requirements are applied later through the Math.Max calls.
					continue;
				}

				if ( conceptualMenuItem.AllowResize && this.AllowResizeResolved )
				{
					tallestNonResizeable = Math.Max(tallestNonResizeable,
						conceptualMenuItem.MinimumSize.Width + marginX);
				}
				else
				{
					tallestNonResizeable = Math.Max(tallestNonResizeable,
						conceptualMenuItem.CachedSize.Width + marginX);
				}
			}

			// If all the menu items are hidden, then the above code would get 0 for every menu item
			// and we would end up calculating the size of the menu to be 0. So we always need to
			// get the size of at least one menu item even if it turns out to be hidden.
			//
            if ( 0 == visibleItemCount )
			{
				// With every item hidden, the widest cached width of all items is still used so
				// the menu never measures 0 wide.
				for ( int i = 0; i < menuItems.Count; i++ )
				{
					MenuItemBase conceptualMenuItem = menuItems[i];
					Size itemSize = conceptualMenuItem.CachedSize;
                    int marginX = 2 * conceptualMenuItem.Padding.Width;
                    itemSize.Width += marginX;

					tallestNonResizeable = Math.Max(
						tallestNonResizeable, itemSize.Width);
				}
			}

			displayMoreItemsChevron = false;
			Size totalSize = new Size(0, 0);

			int paddingBetweenMenuItems = this.Metrics.PaddingBetweenMenuItems;

            // Height is summed only from the first visible index, so a scrolled menu needs less
            // height than an unscrolled one.
            for ( int i = firstItemIndex; i < menuItems.Count; i++ )
			{
                MenuItemBase item = menuItems[i];

                // Hidden items are reached through the more items chevron.
                //
                if ( this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
                {
                    displayMoreItemsChevron = true;
                    continue;
                }

                // Resizable items other than the chosen one contribute their minimum size. The
                // chosen item contributes its cached size, which is corrected afterwards.
                Size itemCachedSize = null != resizeableItem && resizeableItem != item && item.AllowResize
                    ? item.MinimumSize : item.CachedSize;

                int marginY = 2 * item.Padding.Height;
                itemCachedSize.Height += marginY;

				// Each visible item adds its height plus vertical padding on both sides, a
				// separator height when it starts a group, and the padding between items. For
				// example, with a 22-pixel item, padding 1, separator 3 and spacing 2, the item
				// adds 22+2+3+2 = 29.
				totalSize.Height += itemCachedSize.Height;			

				if ( item.IsFirstInGroupResolved )
				{
					totalSize.Height += this.Metrics.MenuitemSeparatorHeight;
				}

				totalSize.Height += paddingBetweenMenuItems;

				this.maxShortcutTextWidth = Math.Max( this.maxShortcutTextWidth, item.ShortcutTextWidth );
			}

			totalSize.Width = tallestNonResizeable;

			if ( this.AllowResizeResolved && resizeableItem != null )
			{
				// The totals include the resizable item at its cached height. Each size below
				// replaces that height with the item's own height for that size.
				preferredMinSize = maxSize = preferredSize = minSize = totalSize;

                // Check the resizeable item's sizes against the calculated size and increase
                // the sizes as needed.
                //
                Size resizeableItemMaxSize = resizeableItem.MaximumSize;
                Size resizeableItemMinSize = resizeableItem.MinimumSize;
                Size resizeableItemPreferredMin = resizeableItem.PreferredMinimumSize;
                Size resizeableItemPrefferedSize = resizeableItem.PreferredSize;

				preferredSize.Width = Math.Max( preferredSize.Width, resizeableItemPrefferedSize.Width);
				// The preferred height is derived from the preferred width, so a wider resizable
				// item can need less height.
				preferredSize.Height += resizeableItem.GetRequiredHeight(preferredSize.Width) - resizeableItemCachedSize.Height;

                maxSize.Width = Math.Max( preferredSize.Width, resizeableItemMaxSize.Width);
				maxSize.Height += resizeableItemMaxSize.Height - resizeableItemCachedSize.Height;

                minSize.Width = Math.Max(totalSize.Width, resizeableItemMinSize.Width);
				minSize.Height += resizeableItemMinSize.Height - resizeableItemCachedSize.Height;

                preferredMinSize.Width = Math.Max(totalSize.Width, resizeableItemPreferredMin.Width);
                preferredMinSize.Height += resizeableItemPreferredMin.Height - resizeableItemCachedSize.Height;
				return;
			}

			// Without a resizable item the content cannot change size, so all four sizes are
			// equal.
			maxSize = preferredSize = preferredMinSize = minSize = totalSize;
		}
        #endregion // CalculateSizeRequiredForMenuItems

        #region CancelPendingDropDown

        internal void CancelPendingDropDown( )
        {
            this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );
        } 
 
        #endregion // CancelPendingDropDown

        #region CancelPendingDropDowns

        internal static void CancelPendingDropDowns( MenuItemsCollection menuItems ) 
        {
            // Only popup tools whose agent already exists are touched, so cancelling never creates
            // an agent just to cancel it.
            foreach ( MenuItemBase mi in menuItems )
            {
                PopupToolBase popupTool = null;

                if ( null != mi.Tool )
                    popupTool = mi.Tool as PopupToolBase;

                if ( null != popupTool && popupTool.IsMenuAgentCreated )
                    popupTool.MenuAgent.CancelPendingDropDown( );
            }
        }
        #endregion // CancelPendingDropDowns

        #region CancelPendingFullMenuDisplay

        internal void CancelPendingFullMenuDisplay()
		{
			if (null != this.showFullMenusTimer)
				this.showFullMenusTimer.Enabled = false;
		}

		#endregion // CancelPendingFullMenuDisplay	

		#region CancelPendingSubmenuDropDowns

        internal virtual void CancelPendingSubmenuDropDowns()
		{
            CancelPendingDropDowns( this.MenuItems );
		}

		#endregion // CancelPendingSubmenuDropDowns	

        #region CloseOpenSubmenuTools

        internal virtual void CloseOpenSubmenuTools( MenuItemBase excludeMenuItem, bool delay )
        {
            foreach ( MenuItemBase item in this.MenuItems )
            {
                // The excluded item keeps its drop-down open, for example the submenu the user is
                // moving into.
                if ( null == excludeMenuItem || ! item.Equals( excludeMenuItem ) )
                    item.CloseDropDown( delay );
            }
        }
 
        #endregion // CloseOpenSubmenuTools
		
		#region CloseDropDown

        internal void CloseDropDown(bool delay)
		{
			this.CloseDropDown( delay, true );
		}

        internal void CloseDropDown(bool delay, bool shouldHideAssociatedKeyTips)
        {
            this.CloseDropDown(delay, shouldHideAssociatedKeyTips, false);
        }

        internal void CloseDropDown(bool delay, bool shouldHideAssociatedKeyTips, bool onlyCloseDropDowns)
		{
			// Closing a menu that is not open does nothing, so repeated calls are harmless.
			if (!this.IsOpen)
			{
				return;
			}


            // The closing hook is skipped when only the drop-downs are being closed, so derived
            // classes can veto only full closes.
            bool cancel = !onlyCloseDropDowns && this.OnPopupClosing();
            if (cancel)
                return;
            
            
            if ( null != this.toolbarsManager && this.ToolbarsManager.IsInEditMode )
            {
                // Exiting edit mode forces a delayed close. The close then runs after edit-mode
                // processing has finished instead of in the middle of it.
                this.ToolbarsManager.ForceExitEditMode( false );
                delay = true;
            }
            
            
            if (delay)
			{
					// A delayed close is queued with the close-up manager, and this call returns
					// without touching key tips or the popup.
					this.ToolbarsManager.DropdownCloseupManager.AddCloseupRequest(this);
					return;
			}
            
            // Hide the key tips.
            //
            if (shouldHideAssociatedKeyTips && this.ToolbarsManager.AreKeyTipsShown)
            {
                KeyTipManager keyTipManager = this.ToolbarsManager.Ribbon.KeyTipManager;

                // Key tips are hidden only when this menu's popup tool currently owns them. Key
                // tips of another container stay visible.
                if (this.PopupTool == keyTipManager.CurrentKeyTipContainer)
                    keyTipManager.HideKeyTipsOfCurrentKeyTipContainer(false);
            }
            



			// Close the drop down using the DropDownManager.
			//
			if (null != this.OwningControlForDropDown)
			{
				DropDownManager.CloseDropDown(this.OwningControlForDropDown);
			}

            
            // In this mode the popup control stays parented, and the closed notifications below
            // are not sent.
            if (onlyCloseDropDowns)
                return;
            
            
            // Remove the popup control from the parent control.
			UltraToolbarsManager manager = this.ToolbarsManager;
			Control parentControl = null;
			if ( null != manager )
				parentControl = manager.DockWithinContainer;

			if ( null != parentControl )
			{
				PopupControlBase popupControl = this.PopupControl;

				// The closed notifications are sent only when the popup is still parented to the
				// dock container. A popup that was removed earlier is not reported twice.
				if ( null != popupControl && Infragistics.Win.Utilities.GetParent( popupControl ) == parentControl )
				{
					parentControl.Controls.Remove( popupControl );
										
					// The following code sets the focus back to the non - toolbar control.
                    this.ToolbarsManager.PopupManager.PopupClosed( this, null );

					this.OnPopupClosed( this, EventArgs.Empty );
				}

				this.PerformUpdatesAfterDropDownClose( );
			}
		}

		internal virtual void PerformUpdatesAfterDropDownClose( ) { }
		#endregion // CloseDropDown

		#region DoScroll

        internal virtual void DoScroll(bool scrollDown, bool selectableItemsOnly, object context )
		{
            // The index is read and written back through the context-aware accessors so derived
            // agents that keep per-context scroll positions work with this helper.
            int firstItemIndex = this.GetFirstItemIndex( context );
            DoScrollHelper( scrollDown, selectableItemsOnly, this.GetMenuItems( context ), 
                this.ScrollTimer, this.HideNonRecentlyUsedItems, ref firstItemIndex );
            this.SetFirstItemIndex( context, firstItemIndex );
		}

        internal static void DoScrollHelper( bool scrollDown, bool selectableItemsOnly, MenuItemsCollection menuItems, Timer scrollTimer, bool hideNonRecentlyUsedItems, ref int firstItemIndex )
		{
            // The current first item is looked up by index. A null result ends the scroll with no
            // change.
            MenuItemBase firstItem = menuItems[firstItemIndex];

            if ( null == firstItem )
                return;

            if ( scrollDown )
            {
                MenuItemBase nextItem = menuItems.GetNextMenuItem(firstItem, selectableItemsOnly, hideNonRecentlyUsedItems, false);
                // When there is no next item the index is left unchanged. Callers that loop on
                // scrolling down must detect that lack of progress themselves.
                if (nextItem != null)
                    firstItemIndex = nextItem.Index;
            }
            else
            {
                MenuItemBase nextItem = menuItems.GetPreviousMenuItem(firstItem, selectableItemsOnly, hideNonRecentlyUsedItems, false);                    
                // Scrolling up resets to 0 unless there is an item before the previous one. If
                // only one item lies above the new first, the scroll lands directly on index 0 and
                // the scroll indicator goes away.
                firstItemIndex = 0;

                if ( null != nextItem && null != menuItems.GetPreviousMenuItem(nextItem, selectableItemsOnly, hideNonRecentlyUsedItems, false) )
                    firstItemIndex = nextItem.Index;

                // Reaching the top stops the automatic scroll timer.
                if (firstItemIndex < 1)
                    scrollTimer.Enabled = false;
            }
		}
		#endregion // DoScroll

		#region DropDown

		internal void DropDown(Control owningControl, Point point, Rectangle exclusionRect, 
			DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, 
			bool alignRight, bool autocloseDropdown)
		{
            PopupMenuTool popupMenuTool = this.PopupTool as PopupMenuTool;
            // Only popup menu tools have a multi-monitor setting. Every other agent resizes to fit
            // the monitor.
            SplitMonitorAction splitMonitorAction = null != popupMenuTool 
                ? ToolbarsManagerUtilities.ResolveSplitMonitorAction( popupMenuTool.SettingsResolved.MultiMonitorDropDownBehaviorResolved, SplitMonitorAction.Resize )
                : SplitMonitorAction.Resize;
            this.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen,
                alignRight, autocloseDropdown, splitMonitorAction);
		}

        internal void DropDown(Control owningControl, Point point, Rectangle exclusionRect,
            DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen,
            bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction)
        {
            this.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen,
                alignRight, autocloseDropdown, splitMonitorAction, false);
        }

        internal void DropDown(Control owningControl, Point point, Rectangle exclusionRect, 
            DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, 
            bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction, bool showMiniToolbar)
		{
            // Bail if the toolbars manager is not enabled.
            //
            if ( false == this.ToolbarsManager.Enabled )
                return;

            // Don't show a backstage popup as this requires recreation of the backstage.
            //
            bool isOnBackStage = this.PopupTool != null && this.PopupTool.IsOnBackStage;
            bool popupToolAgent = this is PopupToolAgentBase;
            if (isOnBackStage && popupToolAgent)
                return;

            // An invalid owning control is a caller error, so it is thrown as an exception instead
            // of silently ignored.
            if ( null == owningControl )
                throw new NullReferenceException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_28" ) ); // owningControl is null.

            if ( owningControl.Disposing || owningControl.IsDisposed )
                return;

			// An already open menu is never re-opened. It is either closed or left as it is.
			if (this.IsOpen)
			{
				// Close or leave it open.
				//
				if (closeIfAlreadyOpen)
					DropDownManager.CloseDropDown(owningControl);

				return;
			}

            if ( !this.OkToDropDown )
                return;

			if (delay)
			{
				// A delayed drop-down keeps every argument so the pending request can replay it
				// exactly. It returns before any state changes.
				DropDownRequest dropDownRequest = new DropDownRequest(this, owningControl, point, exclusionRect, dropDownPosition, closeIfAlreadyOpen,
					alignRight, autocloseDropdown, splitMonitorAction, showMiniToolbar);

				this.ToolbarsManager.DropdownCloseupManager.AddDropdownRequest( dropDownRequest );
				return;
			}

            // An immediate drop-down takes over any queued request for this agent, which stops a
            // pending request from opening it a second time.
            this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );

            bool cancel = false;
            // BeforeDropDown resets the first item index and the activated flag, so every opening
            // starts scrolled to the top with no activated items.
            this.BeforeDropDown( ref cancel );
            if ( cancel )
                return;

            if ( null != this.toolbarsManager && this.ToolbarsManager.HotkeyModeExitPendingForLeftClick &&
                null != this.PopupTool && this.PopupTool.OwnerIsToolbar && 
                this.PopupTool.OwningToolbar == this.toolbarsManager.ToolOwnerWithCapture )
            {
                this.ToolbarsManager.HotkeyModeExitPendingForLeftClick = false;
            }
            
            int miniToolbarWidth = 0;
            this.associatedMiniToolbarWindow = null;

            if (showMiniToolbar)
            {
                Control sourceControl = null;

                PopupToolAgentBase agent = this as PopupToolAgentBase;
                if (agent != null)
                    sourceControl = agent.SourceControl;
                else
                    sourceControl = owningControl;

                // The mini toolbar is created before sizing because its width is a lower bound on
                // every popup size below.
                this.associatedMiniToolbarWindow = this.ToolbarsManager.MiniToolbar.CreateMiniToolbarWindow(Point.Empty, false, true, this.PopupTool, sourceControl);
                if (this.associatedMiniToolbarWindow != null)
                    miniToolbarWidth = this.associatedMiniToolbarWindow.Width;
            }

			// The previous value is restored in the finally block. A nested drop-down started from
			// these notifications therefore cannot leave the flag cleared too early.
			bool isOpeningOld = this.isOpening;            
			this.isOpening = true;

			try
			{
				// The backstage is not dropped down.
				//
				if (owningControl is BackStageViewControl)
					return;

                this.owningControlForDropDown = owningControl;

				DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo(splitMonitorAction);

				// Leave room for the shadows only when they are displayed.
				repositionInfo.LeaveRoomForShadows = this.ShowDropShadows;

                // A nearly unbounded size is requested so the result is the largest width the
                // screen allows at this position. That width then constrains how items are
                // measured.
                Rectangle dropRect = DropDownManager.CalculateDropRect(exclusionRect,
					new Rectangle(point.X, point.Y, short.MaxValue, short.MaxValue),
					owningControl, alignRight, dropDownPosition, repositionInfo);


				// Create the PopupControl
				//
                this.OnPopupWidthChanged(dropRect.Width);
					
                PopupControlBase popupControlNew = this.GetPopupControl();
                this.PopupControl = popupControlNew;


                // Recalculate the width constraint on the basis of the newly created popup control
                // since its width may differ from the calculated drop rect.
                //
                this.OnPopupWidthChanged( popupControlNew.Width );

                // Calculate the size that the popup should be maximized to.
				//
				Size minSizeRequired;
				Size preferredMinSizeRequired;
				Size preferredSizeRequired;
				Size maxSizeRequired;
				this.CalculateRequiredDropDownSize(out minSizeRequired,
					out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);

                // Make sure the dropdown is wide enough to show the mini toolbar.
                // 
                minSizeRequired.Width = Math.Max(miniToolbarWidth, minSizeRequired.Width);
                preferredMinSizeRequired.Width = Math.Max(miniToolbarWidth, preferredMinSizeRequired.Width);
                preferredSizeRequired.Width = Math.Max(miniToolbarWidth, preferredSizeRequired.Width);
                maxSizeRequired.Width = Math.Max(miniToolbarWidth, maxSizeRequired.Width);
                
                // The popup starts at its preferred size. The second placement may shrink it to
                // fit the screen while honouring the minimum size.
                popupControlNew.Size = preferredSizeRequired;
				repositionInfo.MinimumSize = minSizeRequired;

                DropDownPosition actualDropPosition;
				Rectangle resultDropRect = DropDownManager.CalculateDropRect(
					exclusionRect,
					new Rectangle(point, preferredSizeRequired),
					owningControl, alignRight, dropDownPosition, repositionInfo,
					out actualDropPosition);

				// Calculate the mininimum size
				// 
				repositionInfo.MinimumSize = GetActualMinimumSize( preferredMinSizeRequired, resultDropRect.Size );

				// The minimum size of the popup control can not exceed the size that the popup
				// is going to be actually displayed at.
				//
				popupControlNew.MinimumDropDownSize = repositionInfo.MinimumSize;
				popupControlNew.MaximumDropDownSize = maxSizeRequired;

                // Notify that we are about to dropdown.
				//
				this.DropDownBegin( );

				try
				{
					// The grab handle side depends on the actual drop position, which may have
					// flipped from the requested one.
					this.grabHandleLocation = DropDownManager.GetRequiredGrabHandleLocation(exclusionRect,
						new Rectangle(point, popupControlNew.InitialSize),
						owningControl, alignRight, actualDropPosition, repositionInfo);

					repositionInfo.GrabHandleLocation = this.grabHandleLocation;

                    // Read through the property so the same cached delegate instance is always
                    // passed.
                    DropDownManager.AutoCloseUpDelegate autoCloseUpHandler = this.AutoCloseUpHandler;

					DropDownManager.DropDown(
						new DropDownManagerParameters(owningControl, popupControlNew, null,
						this.CloseUpEventHandler, exclusionRect, popupControlNew.InitialSize, 
						point, alignRight)
						{
							ClearExisting = false,
							AutoCloseUp = autocloseDropdown,
							
							IgnoreClicksInExclusionArea = true,

							// We can determine whether to fade or not by 
							// setting the value of this flag
							ShouldFadeOnClose = this.ShouldFadeOnClose,
							
                            // Retain the actual position used so that if the popup must
                            // be repositioned it takes it into account.
                            //
                            DropDownPosition = actualDropPosition,
							
							// Don't eat the mouse message so that a click outside the popup
							// still reaches the control under the mouse.
							//
							EatMouseMessageOnAutoCloseup = false,

							RoundedCorners = this.DropDownRoundedCorners,

                            AutoCloseUpHandler = autoCloseUpHandler,

							RepositionInfo = repositionInfo,

							DropDownFormIdentifier = this.GetDropDownIdentifier()
						} );

                    // The mini toolbar is placed after the drop-down so it can be positioned from
                    // the final popup rectangle.
                    if (this.associatedMiniToolbarWindow != null)
                    {
                        this.associatedMiniToolbarWindow.AssociatedPopup = popupControlNew;

                        // Position the mini toolbar window relative to the popup.
						this.associatedMiniToolbarWindow.Left = resultDropRect.X;

                        DropDownPosition actuaDropDownPosition = DropDownManager.GetActualDropDownPosition( owningControl );
                        Rectangle restrictedToRect = DropDownManager.CalculateRestrictToRect( exclusionRect,
                            new Rectangle( point, popupControlNew.InitialSize ),
                            owningControl, alignRight, dropDownPosition, repositionInfo );

                        int offset = this.associatedMiniToolbarWindow.MiniToolbar.OffsetFromContextMenu;

                        // The two candidates are the positions just below and just above the
                        // popup, each spaced by the mini toolbar offset.
                        int testTopPos = resultDropRect.Bottom + offset;
                        int testBottomPos = resultDropRect.Y - this.associatedMiniToolbarWindow.Height - offset;

                        // When the popup opened below, the toolbar goes below it unless that
                        // overflows the restrict rect. Otherwise it goes above unless that
                        // overflows the top.
                        if ( actuaDropDownPosition == DropDownPosition.BelowExclusionAreaOrBelowParent )
                        {
                            if ( testTopPos + this.associatedMiniToolbarWindow.Height > restrictedToRect.Bottom )
                                this.associatedMiniToolbarWindow.Top  = testBottomPos;
                            else
                                this.associatedMiniToolbarWindow.Top  = testTopPos;
                        }
                        else
                        {
                            if ( testBottomPos < restrictedToRect.Top  )
                                this.associatedMiniToolbarWindow.Top  = testTopPos;
                            else
                                this.associatedMiniToolbarWindow.Top  = testBottomPos;
                        }

                        this.ToolbarsManager.MiniToolbar.ShowMiniToolbarWindow(this.associatedMiniToolbarWindow, false);
                    }

					this.dropDownHidden = false;

					// Update the child elements to match the sizeable menu items in the popup control.
					this.PopupControl.Update();


					this.AfterDropDown( );
				}
				catch
				{
					this.DropDownFailed( );

                    popupControlNew.Dispose( );
                    this.PopupControl = null;
                    this.owningControlForDropDown = null;
                }
			}
			finally
			{
				this.isOpening = isOpeningOld;
			}
		} 

		#endregion // DropDown

		#region ExtractExistingMenuItem

		/// <summary>
		/// this function helps in extracting a menu item from the array of old items
		/// </summary>
		/// <param name="tool">the tool whose menu item is to be reused</param>
		/// <param name="oldItems"> This is an array of menu items </param>
		/// <returns> returns the menu item that was reused </returns>
		internal static MenuItemBase ExtractExistingMenuItem( ToolBase tool, MenuItemBase[] oldItems ) 
		{
			// A matched slot is nulled out, so the same old item is never reused twice. A null
			// array yields null.
			if ( oldItems != null )
			{
				for ( int i = 0; i < oldItems.Length; i++ )
				{
					ToolMenuItem item = oldItems[i] as ToolMenuItem;
					if ( null != item && tool == item.Tool )
					{
						oldItems[i] = null;
						return item;
					}
				}
			}

			return null;
		}
        #endregion // ExtractExistingMenuItem

        #region HideDropDown

		/// <summary>
		/// Hides the drop down until it gets unhidden.
		/// </summary>
		internal void HideDropDown()
		{
			if (!this.IsOpen)
			{
				return;
			}

			// Hide the drop down using the DropDownManager.
			//
			if (null != this.OwningControlForDropDown)
			{
				DropDownManager.HideDropDown(this.OwningControlForDropDown);
				// Shadows and timers stop while the menu is hidden. UnHideDropDown recreates the
				// shadows, but the timers are not restarted there.
				this.dropDownHidden = true;
				
				this.DestroyDropShadows();

				this.DeactivateTimers();
			}
		}
		#endregion // HideDropDown

		#region GetImageRect

		/// <summary>
		/// Returns the rect of the image of the specified element.
		/// </summary>
		internal Rectangle GetImageRect(UIElement element, bool drawAsActive, VAlign imageVerticalAlignment)
		{
			// Returns an empty rect only when neither images nor the check column are shown. The
			// check column alone still needs a rect to position against.
			if (!this.ShouldShowImages(element) && !this.ShouldShowAddRemoveCheckColumn(element))
				return Rectangle.Empty;

			bool isOnBackStage = false;

            PopupToolBase agent = this.PopupTool;
            if (agent != null)
                isOnBackStage = agent.IsOnBackStage;

            // Use the element's rect when drawing as active so its borders are painted.
            //
            Rectangle parentRect = drawAsActive && !isOnBackStage ? element.Rect : element.RectInsideBorders;

            Rectangle retVal = parentRect;


            // Search for the size based on the image size
            //
            Size size = this.GetImageSize(element);


            // Use ImageVerticalAlignment to control the location 
            // of the Image within the column
            //
            switch (imageVerticalAlignment)
            {
                case VAlign.Top:
                    retVal.Y += this.Metrics.MenuitemPaddingTopBottom +
                                this.Metrics.MenuItemBorderThickness;
                    break;
                case VAlign.Default:
                default:
                    // Centres vertically. For example, a 24-pixel row with a 16-pixel image is
                    // offset by (24-16)/2 = 4.
                    retVal.Y += (parentRect.Height - size.Height) / 2;
                    break;
                case VAlign.Bottom:
                    retVal.Y = parentRect.Bottom - (size.Height +
                               this.Metrics.MenuitemPaddingTopBottom +
                               this.Metrics.MenuItemBorderThickness);
                    break;

            }

            retVal.X += this.Metrics.MenuitemImagePaddingLeft;

            // Use the image list size instead of using the bounding rect (size)
            // of the image list image.
            //
            retVal.Size = this.GetImageBaseSize( element );

            if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
            {
                if ( drawAsActive && ! this.ShouldShowAddRemoveCheckColumn(element) )
                    retVal.Inflate( 1, 1 );
            }


            if ( ! this.ShouldShowImages( element ) )
            {
                // If ShouldShowImages is false, then we'll set the width to 0 because in some
                // cases we still need to return a rect to use for positioning the check, et al
                //
                retVal.Width = 0;
            }
			else if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista )
            {
				// Move the image from the edit area to the Icon area
				retVal = parentRect;
				// On Windows Vista style the image area is a square the height of the row, taken
				// from the parent rect.
				retVal.Width = retVal.Height;
            }
			// Adjust the bounds of the image so that the shadow of the
            // pressed bounds is the same size as the menuitem image's shadow
            //
            else if ( this.ToolbarsManager.IsNonOffice2000Style )
            {
                // Non-Office 2000 styles add 2 pixels, and the listed ribbon-era styles add 2
                // more. This matches the padding GetImageSize adds.
                retVal.Height += 2;
                retVal.Width += 2;

				switch (this.ToolbarsManager.StyleResolved )
				{
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
						retVal.Height += 2;
						retVal.Width  += 2;
						break;
				}
            }
            

            if ( this.ShouldShowAddRemoveCheckColumn( element ) )
            {
                Size csize = this.ToolbarsManager.CheckMarkElementSize;
                // Widens the rect by the check mark width plus 1 pixel, and by another pixel in
                // non-Office 2000 styles.
                retVal.Width += csize.Width + 1;

                // Bump the width by another pixel if this is a non Office2000 Style
                //
                if ( this.ToolbarsManager.IsNonOffice2000Style )
                    retVal.Width += 1;
                
                retVal.Height = Math.Max( retVal.Height, csize.Height );
            }
            
            return retVal;
		}
        #endregion // GetImageRect

        #region GetMenuItemFromTool

        internal MenuItemBase GetMenuItemFromTool( ToolBase item )
        {
            // Items are compared by their tool, so a tool shown in this menu maps back to its menu
            // item. Returns null when the tool is not present.
            foreach ( MenuItemBase menuItem in this.GetMenuItems( item ) )
            {
                ToolBase tool = menuItem.Tool;

                if ( null != tool && tool.Equals( item ) )
                    return menuItem;
            }
            
            return null;
        }
        #endregion // GetMenuItemFromTool.

        #region GetMenuItemWidthDelta

        // Gets the difference between the width of the given menu item and the
        // menu item with the largest width.
        //
        internal int GetMenuItemWidthDelta( MenuItemBase menuItem )
        {
            MenuItemsCollection mis = this.GetMenuItems( menuItem );
            int maxWidth = 0;
            for ( int i = 0; i < mis.Count; i++ )
                maxWidth = Math.Max( maxWidth, mis[i].CachedSize.Width );

            // Returns 0 for the widest item and a positive number for narrower ones. For example,
            // widths of 120 and 90 give 30 for the narrower item.
            return maxWidth - menuItem.CachedSize.Width;
        } 
        #endregion // GetMenuItemWidthDelta

        #region OnMenuItemActivated

        /// <summary>
		/// Called when an item is made active.
		/// </summary>
		protected internal virtual void OnMenuItemActivated( MenuItemBase item )
		{
			// Re-activating the current item does nothing, so accessibility focus events are not
			// repeated.
			if ( this.activeMenuItem == item )
				return;

			if ( null != this.activeMenuItem )
				this.activeMenuItem.Deactivate( );

			this.activeMenuItem = item;

            this.menuItemsActivated = true;

            this.toolbarsManager.NotifyAccessibilityFocusChange();
		}

		#endregion // OnMenuItemActivated

        #region OnMenuItemDeactivated

        /// <summary>
		/// Called when an item is deactivated.
		/// </summary>
		protected internal virtual void OnMenuItemDeactivated( MenuItemBase item )
		{
			if ( item == this.activeMenuItem )
				this.activeMenuItem = null;
		}

		#endregion // OnMenuItemDeactivated

        #region OnPendingDropDownCancelled

        /// <summary>
        /// Called when a pending drop down has been cancelled.
        /// </summary>
        protected internal virtual void OnPendingDropDownCancelled( )
        {
        }

        #endregion // OnPendingDropDownCancelled

        #region OnPopupWidthChanged
        
        internal virtual void OnPopupWidthChanged( int newWidth )
        {
			// The width available to items is the popup width minus side strip and borders. For
			// example, a 200-pixel popup with a 24-pixel strip and 1-pixel borders leaves 200-24-2
			// = 174.
			int reductionWidth = this.IsSideStripVisible ? this.SideStripWidth : 0;
			UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );
			reductionWidth += borderWidths.Left + borderWidths.Right;
			
			this.widthConstraint = newWidth - reductionWidth;
        }

        #endregion // OnPopupWidthChanged

        #region PositionSupplementalShadows

        internal void PositionSupplementalShadows()
        {
            // Don't let the supplemental shadows be shown when the popup tool is not displayed
            // on a toolbar.
            //
            if (this.PopupTool != null && !this.PopupTool.OwnerIsToolbarInternal)
                return;

			// Don't display supplemental shadows when the popup represents
			// the quick access toolbar
			if ( this.PopupTool != null
				&& this.PopupTool.OwningToolbarInternal is QuickAccessToolbar )
			{
				return;
			}

            if ( this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista )
                return;

			if ( this.PopupTool != null
				&& this.PopupTool.OwningToolbarInternal is QuickAccessToolbar )
			{
				return;
			}

            if ( !this.ShowSupplementalDropShadows )
				return;

			// The supplemental shadow is shown only alongside the main shadow.
			if ( this.shadowManager == null )
				return;

			if ( null == this.popupControl )
				return;

			Rectangle exclusionRect = this.ExclusionRect;
			
			// Hide the supplemental shadow when there is no exclusion rect.
			//
			if ( Rectangle.Empty == exclusionRect )
			{
				if ( null != this.shadowManagerSupplemental )
					this.shadowManagerSupplemental.Hide( );

				return;
			}
		
			// Errors while showing the shadow are swallowed, so a shadow failure never affects the
			// menu itself.
			try
			{
				Form formOwner = UltraToolbarsManager.FindFormHelper( this.popupControl );

                if ( formOwner == null )
                    return;

                Rectangle dropDownRect = this.DropDownRect;

                if ( this.PopupTool != null && this.PopupTool.OverlapMenuBorders )
                {
                    // When menu borders overlap, the exclusion rect is extended by one pixel on
                    // the shared edge. The supplemental shadow then meets the drop-down instead of
                    // leaving a one-pixel gap.
                    Rectangle intersection = Rectangle.Intersect( exclusionRect, dropDownRect );
                    // At this point, the exclusion rect and the dropdown rect overlap. Since the dropdown should 
                    // overlap the exclusion rect, one or the other of the intersecting segments will be 1 on one 
                    // dimension and the dropdown intersect its opposite dimension on the other.
                    if (intersection.Width < intersection.Height)
                    {
                        if ( intersection.Right == exclusionRect.Right )
                        {
                            exclusionRect.Width++;
                        }
                    }
                    else
                    {
                        if ( intersection.Bottom == exclusionRect.Bottom )
                        {
                            exclusionRect.Height++;
                        }
                    }
                }

				if ( null == this.shadowManagerSupplemental )                    
					this.shadowManagerSupplemental = new ShadowManager( formOwner, exclusionRect, dropDownRect, true, true );

				this.shadowManagerSupplemental.Show( dropDownRect, exclusionRect );
			}
			catch
			{
			}
		}
		#endregion // PositionSupplementalShadows
	
		#region ProcessMnemonicHelper
		
		internal bool ProcessMnemonicHelper( char charCode, MenuItemsCollection menuItems )
        {
			// Show hidden items if appropriate 
			//
			if ( this.HideNonRecentlyUsedItems && !this.IsShowFullMenuTimerExpired )
			{
				// Typing a mnemonic expands hidden items using the long delay. The timer is
				// restarted rather than left running at a shorter interval.
				this.CancelPendingFullMenuDisplay();
				this.ShowFullMenu( this.ShowFullMenuDelayLong );
			}

			// Get all tools that match the charCode
			//
			if (null != menuItems &&
				0 < menuItems.Count)
			{
				List<IProcessMnemonic> toolsList = new List<IProcessMnemonic>();
					
				foreach (MenuItemBase item in menuItems)
				{
					if (item.IsMnemonic(charCode))
						toolsList.Add(item);
				}

				// All items matching the character are passed, so the manager can cycle through
				// duplicates or invoke a single match.
				return this.ToolbarsManager.ProcessMnemonicForTools(
					toolsList, toolsList.Count);
			}

            // An empty or null collection handles no mnemonic, though the full-menu timer above
            // may still have been restarted.
            return false;
        }
        #endregion // ProcessMnemonicHelper

		#region RecalculateDropdownSize

        internal void RecalculateDropdownSize()
        {
            RecalculateDropdownSize( false );
        }

        internal void RecalculateDropdownSize( bool preventLocationChangeIfDroppedDown )
        {
            if ( !this.IsOpen || null == this.OwningControlForDropDown || !this.CanResize )
                return;

            // The split-monitor action stored when the menu opened is reused.
            this.RecalculateDropdownSize( DropDownManager.GetRepositionInfo( this.OwningControlForDropDown ).SplitMonitorAction, preventLocationChangeIfDroppedDown );
        }

		internal void RecalculateDropdownSize(SplitMonitorAction splitMonitorAction, bool preventLocationChangeIfDroppedDown)
		{
			if (!this.IsOpen || this.OwningControlForDropDown == null || !this.CanResize)
				return;

			Rectangle originalScreenRect = DropDownManager.GetOriginalRequestedScreenRect(this.OwningControlForDropDown);
			Rectangle exclusionScreenRect = DropDownManager.GetExclusionScreenRect(this.OwningControlForDropDown);
			Rectangle dropDownScreenRect = DropDownManager.GetDropDownScreenRect(this.OwningControlForDropDown);
			bool alignRight = DropDownManager.GetAlignRight(this.OwningControlForDropDown);
			DropDownPosition dropDownPosition = DropDownManager.GetDropDownPosition(this.OwningControlForDropDown);

            DropDownRepositionInfo repositionInfo = DropDownManager.GetRepositionInfo( this.OwningControlForDropDown );
            repositionInfo.SplitMonitorAction = splitMonitorAction;

			// Measures the widest drop-down the screen allows at the current location. Items are
			// then measured against that width.
			int width = DropDownManager.CalculateDropRect(exclusionScreenRect,
				new Rectangle(dropDownScreenRect.Location, new Size(short.MaxValue, short.MaxValue)),
				this.OwningControlForDropDown, alignRight, dropDownPosition, repositionInfo).Width;

			// Notify about the width change.
			//
			this.OnPopupWidthChanged(width);

			// Calculate the size that the popup should be maximized to.
			//
			Size minSizeRequired;
			Size preferredMinSizeRequired;
			Size preferredSizeRequired;
			Size maxSizeRequired;
			this.CalculateRequiredDropDownSize(out minSizeRequired,
				out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);


			// If the content needs less than the available width, it is measured again at its own
			// width. Items that wrap then get their real height for the narrower popup.
			if (preferredSizeRequired.Width < width)
			{
				// Notify about the width change.
				//
				this.OnPopupWidthChanged(preferredSizeRequired.Width);

				this.CalculateRequiredDropDownSize(out minSizeRequired,
					out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);
			}

			if (null != this.PopupControl)
			{
				// Make sure the dropdown stays wide enough to show the mini toolbar.
				//
				if (null != this.associatedMiniToolbarWindow)
					preferredSizeRequired.Width = Math.Max(preferredSizeRequired.Width, this.associatedMiniToolbarWindow.Width);

				repositionInfo.MinimumSize = minSizeRequired;

				Size dropRectSize = DropDownManager.CalculateDropRect(exclusionScreenRect, new Rectangle(originalScreenRect.Location, preferredSizeRequired),
					this.OwningControlForDropDown, alignRight, dropDownPosition, repositionInfo).Size;

				repositionInfo.MinimumSize = GetActualMinimumSize( preferredMinSizeRequired, dropRectSize );
				this.popupControl.MaximumDropDownSize = maxSizeRequired;
				this.popupControl.MinimumDropDownSize = repositionInfo.MinimumSize;
			}

			// The drop-down is repositioned only when the size changed. The original location is
			// kept unless it has left the screen that now holds the drop-down.
			if (originalScreenRect.Size != preferredSizeRequired)
			{
				Point locationNew = originalScreenRect.Location;
				if (!Infragistics.Win.Utilities.ScreenFromRectangle(dropDownScreenRect).Bounds.Contains(locationNew))
					locationNew = dropDownScreenRect.Location;

				Rectangle newOriginalRequestedScreenRect = new Rectangle(locationNew, preferredSizeRequired);
				DropDownManager.ResetDropDownPositionAndSize(this.OwningControlForDropDown,
					newOriginalRequestedScreenRect, Rectangle.Empty, true, preventLocationChangeIfDroppedDown, repositionInfo);

				this.PositionSupplementalShadows();
			}
		}

		#endregion // RecalculateDropdownSize

		#region RefreshDropShadows

		internal void RefreshDropShadows()
		{
		}

		#endregion // RefreshDropShadows

		#region RepositionDropDown

		internal void RepositionDropDown(Point newLocation, Rectangle newExclusionRect)
		{
			// Keeps the requested size and changes only the location and exclusion area.
			this.ResizeAndRepositionDropDown( newLocation, DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Size, newExclusionRect );
		}

		#endregion // RepositionDropDown

		#region ResizeAndRepositionDropDown

		internal void ResizeAndRepositionDropDown(Point newLocation, Size newSize, Rectangle newExclusionRect)
		{
			if (!this.IsOpen || null == this.OwningControlForDropDown)
				return;

			Rectangle originalScreenRect = DropDownManager.GetOriginalRequestedScreenRect(this.OwningControlForDropDown);

			// An empty original rect means the DropDownManager has no requested placement, so
			// nothing is moved.
			if (originalScreenRect != Rectangle.Empty)
			{
				Rectangle newScreenRect = new Rectangle(newLocation, newSize);
				DropDownManager.ResetDropDownPositionAndSize(this.OwningControlForDropDown, newScreenRect, newExclusionRect, true);

				Size minSizeRequired;
				Size preferredMinSizeRequired;
				Size preferredSizeRequired;
				Size maxSizeRequired;
				this.CalculateRequiredDropDownSize(out minSizeRequired,
					out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);

				// The minimum is capped to the popup's current size so resizing can never demand
				// more than is shown.
				this.PopupControl.MinimumDropDownSize = GetActualMinimumSize( preferredMinSizeRequired, this.PopupControl.Size );

				this.PositionSupplementalShadows();
			}
		}

		#endregion // ResizeAndRepositionDropDown

		#region ResizeDropDown

        internal void ResizeDropDown(Size newSize)
        {
			// Resize and reposition together so the location of the menu stays in sync.
			//
            this.ResizeAndRepositionDropDown( DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Location, newSize, Rectangle.Empty );
        }
		#endregion // ResizeDropDown

		#region ResolveIconAreaAppearance

		protected internal virtual void ResolveIconAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded)
		{
			if ( !this.ToolbarsManager.IsNonOffice2000Style )
				return;

			// Menus of the application menu have a transparent icon area.
			//
			if ( this.IsParentLeftApplicationMenu )
			{
				// The icon area of application menu items is transparent, and no other appearance
				// sources are consulted.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
				{
					appearance.BackColor = Color.Transparent;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				return;
			}

			Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole( this.ToolbarsManager,
				isExpanded ? StyleUtils.Role.MenuIconAreaExpanded : StyleUtils.Role.MenuIconArea );

			// Style settings can be applied before or after the control's own appearances.
			// Whichever comes first wins, because MergeData only fills properties still requested.
			if ( order.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if ( order.UseControlInfo )
			{
				// Expanded icon areas first take the expanded appearance, then fall back to the
				// normal icon area appearance for anything still unset.
				if ( isExpanded )
				{
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaExpandedAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaExpandedAppearance.MergeData( ref appearance, ref requestedProps );

					if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData( ref appearance, ref requestedProps );
				}
				else if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance )
				{
					this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( order.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Defaults fill only what no style or appearance supplied.
			this.ResolveIconAreaAppearanceDefaults( ref appearance, ref requestedProps, isExpanded );
		}

		#endregion // ResolveIconAreaAppearance

		#region ResolveIconAreaAppearanceDefaults

		internal void ResolveIconAreaAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded)
		{
			if ( null != this.ToolbarsManager.MSColors )
			{
				ToolbarStyle style = this.ToolbarsManager.StyleResolved;

				if ( style == ToolbarStyle.Office2007 )
				{
					// Each default is applied only when the property is requested and not yet set,
					// and the request flag is then cleared so later sources skip it.
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}
				else if ( style == ToolbarStyle.WindowsVista )
				{
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = WindowsVistaColorTable.Colors.MenuIconAreaBorderDark;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
					{
						appearance.BorderColor2 = WindowsVistaColorTable.Colors.MenuIconAreaBorderLight;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}
				}
				else if ( style == ToolbarStyle.ScenicRibbon )
				{
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = ScenicRibbonColorTable.Colors.MenuIconAreaBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}
				else if ( style == ToolbarStyle.Office2010 )
				{
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2010ColorTable.Colors.MenuHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}
				else if ( style == ToolbarStyle.Office2013 )
				{
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2013ColorTable.Colors.MenuHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if ( isExpanded )
						appearance.BackColor = this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientLight;
					else
						appearance.BackColor = this.toolbarsManager.MSColors.MenuIconAreaGradientLight;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					if ( isExpanded )
						appearance.BackColor2 = this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientDark;
					else
						appearance.BackColor2 = this.toolbarsManager.MSColors.MenuIconAreaGradientDark;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.Horizontal;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
			else if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// Without MS colors only the back color gets a default.
				if ( isExpanded )
					appearance.BackColor = XPItemColor.MenuIconAreaExpanded;
				else
					appearance.BackColor = XPItemColor.MenuIconArea;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		#endregion // ResolveIconAreaAppearanceDefaults

		#region SetClippingRegion

		internal void SetClippingRegion()
		{
			// This requires the main shadow to exist, since it dereferences shadowManager.
			DropDownRectangleInfo.SetClippingRegion(this.shadowManager.PopupForm, this.DropDownRect);
		}

		#endregion // SetClippingRegion

		#region ShowFullMenu

        internal void ShowFullMenu( int delay )
		{
			// If the dropdown is Hidden this is because it is waiting
			// for one of its sub menus to dropdown, so don't expand
			// it now. Instead wait until the menu items are activated.
			// This way the dropdown will be moved to the correct position
			// first
			//
			if (this.dropDownHidden)
				return;

			// A delay of 0 only marks the timer as expired. A delay of -1 also expands the menu
			// now.
			if ( 0 == delay || -1 == delay )
			{
				this.showFullMenuTimerExpired = true;

				if (-1 == delay)
				{
                    // A delay of -1 means that the full menu is to be displayed
                    // immediately.
                    //
                    if (!this.MenuItemsActivated)
					{
						this.ResizeDropdownAndShowFullMenu();
					}	
                    else if (null != this.PopupControl)
						this.PopupControl.ControlElement.DirtyChildElements(true);
                }

				return;
			}

			// A running timer is not restarted, so repeated calls never push the expansion further
			// back. Only its interval is updated.
			if ( ! this.ShowFullMenusTimer.Enabled )
			{
				this.showFullMenuTimerExpired = false;
                this.ShowFullMenusTimer.Enabled = true;
				this.ShowFullMenusTimer.Interval = delay;
			}
            else if ( this.ShowFullMenusTimer.Interval != delay )
            {
                this.ShowFullMenusTimer.Interval = delay;
            }
		}

		#endregion // ShowFullMenu 

		#region StartScroll

		internal virtual void StartScroll( ScrollDirection scrollDirection, object context )
		{
			StartScrollHelper( scrollDirection, this.ToolbarsManager, this.ScrollTimer, ref this.scrollDirection );
		}

        internal static void StartScrollHelper( ScrollDirection newScrollDirection, UltraToolbarsManager toolbarsManager, Timer scrollTimer, ref ScrollDirection scrollDirection )
		{
            // Scrolling is refused while an editor cannot be closed, so an editor never scrolls
            // out of view while still active.
            if ( toolbarsManager.IsInEditMode && ! toolbarsManager.ExitEditMode( ) )
                return;

			scrollDirection = newScrollDirection;
			
			// The initial delay is set only when the timer starts. ScrollTimerExpired then
			// switches it to the shorter delay for auto-repeat.
			if (!scrollTimer.Enabled)
			{
				scrollTimer.Enabled = true;

                scrollTimer.Interval = SCROLL_DELAY_INITIAL;
			}
		}
		#endregion // StartScroll

		#region StopScroll

		internal virtual void StopScroll( object context )
		{
            this.ScrollTimer.Enabled = false;
			this.scrollDirection = ScrollDirection.ScrollNone;
		}
		#endregion // StopScroll

		#region UnHideDropDown

		/// <summary>
		/// UnHides the dropdown that is hidden before.
		/// </summary>
		internal void UnHideDropDown()
		{
			if (!this.IsOpen)
			{
				return;
			}

			// Unhide the dropdown if it was hidden.
			//
			if (null != this.OwningControlForDropDown)
			{
				DropDownManager.UnHideDropDown(this.OwningControlForDropDown);
				this.dropDownHidden = false;
				this.CreateDropShadows();
			}
		}

		#endregion // UnHideDropDown

        #endregion // Private/Internal Methods

        #region Private Methods

        private static Size GetActualMinimumSize( Size preferredMinimumSize, Size actualPopupSize )
        {
            Size result = preferredMinimumSize;
            // Each dimension is capped independently. For example, a preferred minimum of 300×100
            // and a popup of 250×400 give 250×100.
            result.Width  = Math.Min( result.Width, actualPopupSize.Width );
            result.Height = Math.Min( result.Height, actualPopupSize.Height );
            return result;
        }

        // Calculates the height of the drop down that is not occupied by the menu items. This
        // is used when calculating the drop down size to make sure it fits within the monitor.
        // 
        private int GetNonMenuItemHeight()
        {
            // Calculate the border widths since the popup has number of elements displayed around the
            // menu item area.
            // 
            UIElementBorderWidths borderWidths = ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );
            int result = borderWidths.Top + borderWidths.Bottom;
			
			if ( this.firstItemIndex != 0 )
				// The height of the scroll indicator.
				// 
				result += 12;

            if ( this.AllowTearaway )
                result += this.Metrics.TearawayStripHeight + this.Metrics.PaddingAroundMenuitem;

            // Height of the more items chevron
            // 
            if ( this.displayMoreItemsChevron )
                result += this.Metrics.MoreItemsChevronHeight + 2 * this.Metrics.MenuItemBorderThickness;

            // If the menu is a resizable type then add the space for the resize header.
            // 
            if ( this.AllowResizeResolved )
            {
				MenuItemsCollection menuItems = this.MenuItems;

                foreach ( MenuItemBase item in menuItems )
                {
					if ( this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
						continue;

                    // Adds the resize header only once, for the first visible resizable item. The
                    // 11-pixel header height is adjusted for touch mode.
                    if ( item.AllowResize )
                    {
                        result += this.ToolbarsManager.AdjustHeightForTouchMode( 11, false );
                        break;
                    }
                }
            }

            return result;
        }

        private void DeactivateTimers()
		{
			if (null != this.scrollTimer)
			{
				this.scrollTimer.Enabled = false;
			}
			if (null != this.showFullMenusTimer)
				this.showFullMenusTimer.Enabled = false;
		}

		#region DestroyShadowManager

        private static void DestroyShadowManager(ref ShadowManager dropShadows)
        {
            if (dropShadows != null)
            {
                // The caller's reference is cleared before Hide and Dispose, so a re-entrant call
                // sees null and does not dispose the shadow twice.
                ShadowManager shadows = dropShadows;
                dropShadows = null;

                shadows.Hide();
                shadows.Dispose();
            }
        }

		#endregion // DestroyShadowManager

		#region ForwardNavigateToToolbarTool

		private bool ForwardNavigateToToolbarTool(Keys keyCode)
		{
            // We need to consider two seperate cases. Popup menus and quickcustomize lists

		    ToolBase ownerTool = null;

			// The owning tool depends on the agent type: popup menu tool, quick customize tool, or
			// tearaway tool.
			if (this is PopupMenuAgent)
			    ownerTool = ((PopupMenuAgent) this).PopupMenuTool;
            else if (this is QuickCustomizeAgentBase)
			    ownerTool = ((QuickCustomizeAgentBase) this).QuickCustomizeTool;
			else
			    ownerTool = this.TearawayTool;

            if (null != ownerTool)
			{
				// Now get the actual toolbar tool
				//
                while (ownerTool.OwnerIsMenuInternal)
                     ownerTool = ownerTool.OwningMenuInternal;

				// Call ProcessNavigation key on the toolbar.
				//
                if (null != ownerTool)
                {
                    if (ownerTool.OwnerIsToolbarInternal)
                        return ownerTool.OwningToolbarInternal.ProcessNavigationKey(ownerTool, keyCode);
                }
			}

			return false;
		}

		#endregion // ForwardNavigateToToolbarTool

        #region ResizeDropdownAndShowFullMenu

        private void ResizeDropdownAndShowFullMenu()
        {
			if ( false == this.CanResize )
				return;

            // We need to clear the flag and fix up 
            //
            this.ToolbarsManager.HideNonRecentlyUsedItems = false;

            this.ToolbarsManager.InternalSetActiveTool( this.toolbarsManager.ActiveTool, false, false );

            // Get the new DropDownRectangle
            //
            Rectangle exclusionRect = DropDownManager.GetExclusionScreenRect(this.OwningControlForDropDown);

            Rectangle originalDropDownScreenRect = DropDownManager.GetDropDownScreenRect(this.OwningControlForDropDown);
            // Measures the largest width available at the current location, the same as
            // RecalculateDropdownSize does.
            originalDropDownScreenRect = DropDownManager.CalculateDropRect(exclusionRect,
                new Rectangle(originalDropDownScreenRect.Location, new Size(short.MaxValue, short.MaxValue)), 
                this.OwningControlForDropDown, DropDownManager.GetAlignRight(this.OwningControlForDropDown), 
                DropDownManager.GetDropDownPosition(this.OwningControlForDropDown),
                DropDownManager.GetRepositionInfo(this.OwningControlForDropDown));

            int width = originalDropDownScreenRect.Width;

            // Notify about the width change.
			//
			this.OnPopupWidthChanged(width);

			// Calculate the size that the popup should be maximized to.
			//
			Size minSizeRequired;
			Size preferredMinSizeRequired;
			Size preferredSizeRequired;
			Size maxSizeRequired;
			this.CalculateRequiredDropDownSize(out minSizeRequired,
				out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);

			if (preferredSizeRequired.Width < width)
			{
				// Notify about the width change.
				//
				this.OnPopupWidthChanged(preferredSizeRequired.Width);

				this.CalculateRequiredDropDownSize(out minSizeRequired,
					out preferredMinSizeRequired, out preferredSizeRequired, out maxSizeRequired);
			}

			// Set the size of the popup control
			//
			if (null != this.PopupControl)
			{
				this.PopupControl.MaximumDropDownSize	= maxSizeRequired;
				this.PopupControl.MinimumDropDownSize	= minSizeRequired;
			}

			this.ResizeDropDown(preferredSizeRequired);


			// This dereferences PopupControl without a check. It relies on the popup still
			// existing after the resize.
			this.PopupControl.ControlElement.DirtyChildElements(true);
		}

        #endregion // ResizeDropdownAndShowFullMenu

        #region ShowFullMenusTimerExpired

        private void ShowFullMenusTimerExpired(object source, EventArgs e)
		{
			// A tick that arrives after the timer was disabled is ignored, so a cancelled
			// expansion never happens late.
			if (this.ShowFullMenusTimer.Enabled)
			{
				this.ShowFullMenusTimer.Enabled = false;
				// The expired flag is set even when expansion is deferred because the drop-down is
				// hidden.
				this.showFullMenuTimerExpired = true;

				// If the dropdown is Hidden this is because it is waiting
				// for one of its sub menus to dropdown, so don't expand
				// it now. Instead wait until the menu items are activated.
				// This way the dropdown will be moved to the correct position
				// first
				//
				if (this.dropDownHidden)
					return;

				else if (!this.MenuItemsActivated)
				{
					this.ResizeDropdownAndShowFullMenu();
				}	
				else if (null != this.PopupControl)
					this.PopupControl.ControlElement.DirtyChildElements(true);
			}
		}

		#endregion // ShowFullMenusTimerExpired

		#region ScrollMenu

		private void ScrollTimerExpired(object source, EventArgs e)
		{
			// Ignores ticks arriving after StopScroll.
			if (!this.ScrollTimer.Enabled)
				return;

			if ( ScrollDirection.ScrollNone == this.scrollDirection )
			{
				this.ScrollTimer.Enabled = false;
				return;
			}

			// After the first tick the interval drops to the subsequent delay. For example, the
			// first scroll step comes after 100 ms and each later one after 50 ms.
			this.ScrollTimer.Interval = SCROLL_DELAY_SUBSEQUENT;
            
			// The scroll steps through all items, not just selectable ones.
			this.DoScroll( this.scrollDirection == ScrollDirection.ScrollDown, false, this.ScrollTimer );

            this.PopupControl.ControlElement.DirtyChildElements( true );

            if ( null != this.ToolbarsManager )
            {
                if ( this.ToolbarsManager.AreKeyTipsShown )
                {
                    // Verify the child elements and update the key tips of just the
                    // visible tools.
                    //
                    this.PopupControl.ControlElement.VerifyChildElements( );

                    this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
                }
            }


        }
		#endregion // ScrollMenu

        #region OnPopupSizeChanged

        private void OnPopupSizeChanged(object sender, EventArgs e)
		{
			this.OnPopupWidthChanged( this.PopupControl.Width );
		}

        #endregion // OnPopupSizeChanged

        #endregion // Private Methods

        #region Protected Methods

        #region AfterDropDown

        protected internal virtual void AfterDropDown()
		{
			// OnPopupClosed unsubscribes this handler. The pair keeps popup resizes updating the
			// width constraint only while the menu is open.
			if ( null != this.PopupControl )
				this.PopupControl.SizeChanged += new EventHandler( this.OnPopupSizeChanged );

			if (this.displayMoreItemsChevron)
			{
                // Menus that hide items start the long expansion timer as soon as they open.
                this.ShowFullMenu( this.ShowFullMenuDelayLong );
			}

            PopupControlBase popupControl = this.PopupControl;
            if ( null != popupControl && this.PopupTool is PopupMenuTool )
            {
                // Only do this for menu tools (not for popup buttons that have popup controls).
                //
                popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuPopupStart, -1 );

                // Send the accessibility event that the popup has become visible.
                // 
                if ( null == this.toolbarsManager.ToolOwnerWithCapture 
                    && ( null == this.toolbarsManager.CurrentPopupControl || this.toolbarsManager.CurrentPopupControl == popupControl ) )
                {
                    popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuStart, -1 );
                }

            }

            this.toolbarsManager.NotifyAccessibilityFocusChange();
        }

		#endregion // AfterDropDown

		#region BeforeDropDown
		/// <summary>
		/// Resets the first item index before the menu is shown.
		/// </summary>
		protected internal virtual void BeforeDropDown( ref bool cancel )
		{
			// Every opening starts scrolled to the top with no item activated. Overrides that skip
			// the base call keep the old scroll position.
			this.firstItemIndex = 0;
			this.MenuItemsActivated = false;
		}
		#endregion // BeforeDropDown	

		#region ContainsTool

		// Determines if the tool is a child or descendant of the current menu.
		//
        internal virtual bool ContainsTool(ToolBase tool)
		{
			if (null != tool &&
				null != this.PopupTool &&
				this.PopupTool.HasPopupToolbar)
			{
                // With a popup toolbar, containment is answered by the toolbar's ownership, which
                // also covers nested tools. Otherwise only direct menu items count.
                return tool.IsWithinOwner(this.PopupTool.PopupToolbar);
			}

			return null != this.GetMenuItemFromTool( tool );
		}
        #endregion // ContainsTool

        #region CreateDropShadows

        protected internal virtual void CreateDropShadows()
		{
			// The main shadow is created once. A second call while it exists does nothing.
			if (!this.ShowDropShadows || null != this.shadowManager)
				return;

			if (null == this.popupControl)
				return;

			try
			{
				Form formOwner = UltraToolbarsManager.FindFormHelper(this.popupControl);

				if (formOwner == null)
					return;

				Rectangle exclusionRect = this.ExclusionRect;

				this.shadowManager = new ShadowManager(formOwner, exclusionRect);
				this.shadowManager.Show();

				this.PositionSupplementalShadows();
			}
			catch {}
		}
		#endregion // CreateDropShadows

		#region DestroyDropShadows

        /// <summary>
        /// Destroys both the main and the supplemental dropshadows.
        /// </summary>
        protected virtual void DestroyDropShadows()
        {
            // The supplemental shadow is destroyed first, as it is positioned relative to the main
            // shadow.
            DestroyShadowManager(ref this.shadowManagerSupplemental);
            DestroyShadowManager(ref this.shadowManager);
        }

		#endregion // DestroyDropShadows

		#region DropDownBegin

		/// <summary>
		/// Called before the popup is dropped down.
		/// </summary>
		protected virtual void DropDownBegin()
		{
			this.ToolbarsManager.PopupManager.PopupOpened( this, null );
		}

		#endregion // DropDownBegin

		#region DropDownFailed

		/// <summary>
		/// Called when dropping down the popup failed.
		/// </summary>
		protected virtual void DropDownFailed()
		{
			this.ToolbarsManager.PopupManager.PopupClosed( this, null );
		}

		#endregion // DropDownFailed

		#region GetDropDownIdentifier

		protected virtual string GetDropDownIdentifier()
		{
			if ( null == this.toolbarsManager )
				return string.Empty;

			// The identifier comes from the manager, and with no manager it is empty.
			return this.toolbarsManager.GetIdentifierForDropDownForm( this );
		}

		#endregion // GetDropDownIdentifier

		#region GetFirstItemIndex

		protected internal virtual int GetFirstItemIndex( object context )
		{
			return this.firstItemIndex;
		}
		#endregion // GetFirstItemIndex

		#region GetImageBaseSize

		protected internal virtual Size GetImageBaseSize( object context )
		{
			if ( this.ShouldShowImages( context ) )
				return this.ToolbarsManager.ImageSizeMenuResolved;
			
			return this.ToolbarsManager.ImageSizeSmallResolved;
		}
		#endregion // GetImageBaseSize

		#region GetImageList
		protected internal virtual ImageList GetImageList( object context )
		{
			return null;
		}
		#endregion // ImageList

		#region GetImageSize

		internal virtual Size GetImageSize( object context )
		{
            Size imageSize = this.GetImageBaseSize( context );

            // Include the space around the image that is displayed.
            //
            if ( this.ToolbarsManager.IsNonOffice2000Style )
            {
                // Same padding as GetImageRect: 2 pixels for non-Office 2000 styles and 2 more for
                // the listed styles. For example, a 16×16 image becomes 20×20 in Office 2010
                // style.
                imageSize.Width  += 2;
                imageSize.Height += 2;

                switch ( this.ToolbarsManager.StyleResolved  )
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        // Adjust for the shadow
                        imageSize.Height += 2;
                        imageSize.Width += 2;
                        break;
                }
            }
			return imageSize;
		}
		#endregion // GetImageSize

		#region GetLastItemIndex
		
		internal virtual int GetLastItemIndex( object context )
		{
			MenuItemsCollection menuItems = this.GetMenuItems( context );
			int firstItemIndex = this.GetFirstItemIndex( context );
			MenuItemBase firstItem = menuItems[firstItemIndex];
            

            // Before the elements exist, every visible item is assumed to fit, counting from zero
            // regardless of scroll.
            if ( null == firstItem || null == firstItem.UIElement )
                return this.GetVisibleMenuItemCount( context ) - 1;

            UIElementsCollection children = firstItem.UIElement.Parent.ChildElements;

            if ( null != children )
            {
                PopupMenuScrollItemUIElement scrollItem = null;

                // Children are scanned from the bottom up. A scroll indicator is noted first, so
                // items lying under it are not treated as visible.
                for ( int i = children.Count - 1; i >= 0; i-- )
                {
                    // we are matching the last item in the list based on bottom the scoll indicator
                    // if we find the scroll indicator then the secondary size of the last item
                    // should be above it that is, should be smaller than scroll item
                    if ( children[i] is PopupMenuScrollItemUIElement )
                    {
                        scrollItem = children[i] as PopupMenuScrollItemUIElement;
                        continue;
                    }

                    if (children[i] is PopupMenuChevronItemUIElement || children[i] is PopupMenuSeparatorItemUIElement)
                        continue;

                    for(int j = menuItems.Count-1 ; j >= firstItemIndex ; j-- )
                    {
                        if ( children[i] == menuItems[j].UIElement )
                        {
                            // The first visible item always counts as visible even when it is
                            // clipped, so the result is never below firstItemIndex.
                            if ( j == firstItemIndex )
                                return j;

                            if ( null != scrollItem )
                            {
                                // An item reaching below the top of the scroll indicator is partly
                                // hidden and is skipped.
                                if (children[i].Rect.Bottom > scrollItem.Rect.Top)
                                    break;
                            }

                            return j;
                        }
                    }
                }
            }

            // All the items after fist item are visible
            return menuItems.Count - 1;
		}
		#endregion // GetLastItemIndex

		#region GetMenuItems

		internal virtual MenuItemsCollection GetMenuItems( object context )
		{
			return this.MenuItems;
		}

		#endregion // GetMenuItems
	
		#region GetScrollDirection

		internal virtual ScrollDirection GetScrollDirection( object context )
		{
			return this.scrollDirection;
		}

		#endregion // GetScrollDirection
	
		#region GetUIRole

		internal virtual Infragistics.Win.AppStyling.UIRole GetUIRole( object context )
		{
			return this.UIRole;
		}

		#endregion // GetUIRole
	
		#region GetVisibleMenuItemCount

		internal virtual int GetVisibleMenuItemCount( object context )
		{
			return this.VisibleMenuItemCount;
		}
		#endregion // GetVisibleMenuItemCount
	
		#region GetWidthConstraint

		internal virtual int GetWidthConstraint( object context )
		{	
			// Zero means no constraint has been computed yet, so item width is unbounded.
			if ( 0 == this.widthConstraint )
				return int.MaxValue;

			return this.widthConstraint;
		}

		#endregion // GetWidthConstraint
	
        #region HasMenuItems

        /// <summary>
        /// returns true if the collection has valid item on it
        /// otherwise return false if null or empty
        /// </summary>
        /// <returns></returns>
        internal virtual bool HasMenuItems( object context )
        {
            // Reads the field so the check never creates an empty collection.
            return null != this.menuItems && 0 < this.menuItems.Count;
        }

        #endregion // HasMenuItems
        #region Reinitialize

        /// <summary>
        /// All the menu items are cleared and the activemenuitem items
        /// are set to null.
        /// </summary>
        protected internal virtual void ReInitialize()
        {
            // The field is checked so that reinitialising never creates an empty collection just
            // to clear it.
            if ( null != this.menuItems )
                this.MenuItems.Clear();

            if ( null != this.scrollTimer )
            {
                this.scrollTimer.Enabled = false;
            }
            if ( null != this.showFullMenusTimer )
                this.showFullMenusTimer.Enabled = false;

            this.activeMenuItem = null;

            // reset properties
            //
            this.menuItemsActivated = false;
            this.firstItemIndex		= 0;
        }
		#endregion // ReInitialize

		#region ProcessLeftArrowKey

		protected internal virtual bool ProcessLeftArrowKey()
		{
			// On a vertical toolbar, Left goes back to the owning toolbar tool. Otherwise the key
			// is forwarded so a horizontal menu bar can move to the previous top-level menu.
			if ( null != this.PopupTool && this.PopupTool.OwnerIsToolbarInternal && this.PopupTool.IsVertical )
			{
				this.CloseDropDown( false );

				this.ToolbarsManager.ToolOwnerWithCapture = this.PopupTool.OwningToolbarInternal;

				this.ToolbarsManager.InternalSetActiveTool( this.PopupTool, true, true );

				this.PopupTool.DirtyOwnerElements( );

				return true;
			}

			return this.ForwardNavigateToToolbarTool(Keys.Left);
		}

		#endregion // ProcessLeftArrowKey

		#region ProcessMnemonic

		protected internal virtual bool ProcessMnemonic(char charCode)
		{
			return this.ProcessMnemonicHelper(charCode, this.MenuItems);
		}
		#endregion // ProcessMnemonic

		#region ProcessNavigationKey

		protected internal virtual bool ProcessNavigationKey(Keys keyCode)
		{
			bool controlKey = ( Control.ModifierKeys & Keys.Control ) == Keys.Control;
			bool shiftKey = ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift;
			return this.ProcessNavigationKeyHelper(keyCode, controlKey, shiftKey);
		}

		internal bool ProcessNavigationKeyHelper(Keys keyCode, bool controlKey, bool shiftKey)
        {
			// Any navigation key restarts the long expansion timer while items are still hidden.
			if (this.HideNonRecentlyUsedItems && !this.IsShowFullMenuTimerExpired)
			{
				this.CancelPendingFullMenuDisplay();
				this.ShowFullMenu( this.ShowFullMenuDelayLong );
			}
            
			// Ctrl+Down expands a menu that hides items immediately. In any other menu it is not
			// handled.
			if (keyCode == Keys.Down & controlKey)
	            {
					// If the menu hides items, expand it right away.
					//
					if( this.HideNonRecentlyUsedItems )
					{
						this.ShowFullMenu(-1);
						return true;
					}

					return false;
	            }

            if ( null != this.PopupControl && null != this.PopupControl.ControlElement )
                this.PopupControl.ControlElement.VerifyChildElements( true );

			try
			{
                // The active tool may consume the key first. PostProcessNavigationKey in the
                // finally block runs however the key is handled.
                if ( null != this.activeMenuItem && null != this.activeMenuItem.Tool &&
                    this.activeMenuItem.Tool.PreProcessNavigationKey( keyCode ) )
                {
                    return true;
                }

                if (keyCode == Keys.Tab)
                {
                    // Ctrl+Tab while the dropdown is open is processed by the toolbars manager.
                    if (controlKey && this.ToolbarsManager != null)
                        return this.ToolbarsManager.ProcessCtrlTabNavigation();

                    // Tab behaves like Down and Shift+Tab like Up.
                    if (shiftKey)
                        keyCode = Keys.Up;
                    else
                        keyCode = Keys.Down;            
                    
                    // Take the active menu item out of edit mode before navigating.
                    //
                    if (null != this.activeMenuItem && this.activeMenuItem.IsInEditMode)
                    {
                        MenuItemBase oldActiveMenuItem = this.activeMenuItem;
                        UltraToolbarsManager tbMgr = this.ToolbarsManager;
                        // Capture release is blocked while edit mode ends so the toolbar keeps
                        // capture. The old setting is restored afterwards.
                        bool oldAllowToolbarReleaseCapture = null != tbMgr && tbMgr.AllowToolbarCaptureRelease;
                        if ( null != tbMgr )
                            tbMgr.AllowToolbarCaptureRelease = false;
                        try  
                        {
                            this.activeMenuItem.IsInEditMode = false;

                            // If ending edit mode changed the active item or was refused, the key
                            // is treated as handled and no navigation happens.
                            if ( oldActiveMenuItem != this.activeMenuItem || this.activeMenuItem.IsInEditMode )
                                return true;
                        }
                        finally
                        {
                            if ( null != tbMgr )
                                tbMgr.AllowToolbarCaptureRelease = oldAllowToolbarReleaseCapture;
                        }
                    }
                }
			
                object context = null != this.activeMenuItem ? (object)this.activeMenuItem : this.DefaultContext;
				MenuItemBase menuItem = null;
                switch (keyCode)
                {
					case Keys.Return:
                        if ( null != this.activeMenuItem && this.activeMenuItem.Enabled )
                            return this.activeMenuItem.ProcessEnterKey( );

						break;
					case Keys.Right:
					{
                        // Only enabled popup menu items have submenus.
                        //
						if (this.activeMenuItem != null && this.activeMenuItem.IsPopup && this.activeMenuItem.Enabled )
						{
							this.activeMenuItem.DropDown(false, false, true);

							// Activate the first menu item in the sub popup.
							//
							PopupControlBase subPopup = this.ToolbarsManager.CurrentPopupControl;

							// The first item is activated only when the drop-down actually opened
							// a different popup.
							if ( null != subPopup && subPopup.MenuAgent != this )
							{
								MenuItemsCollection subMenuItems = subPopup.MenuAgent.MenuItems;

								if ( null != subMenuItems && 0 < subMenuItems.Count )
								{
									MenuItemBase firstMenuItem = subMenuItems.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
									if ( null != firstMenuItem )
										firstMenuItem.Activate( );
								}

                                if ( this.ToolbarsManager.AreKeyTipsShown )
                                {
                                    IKeyTipProvider toolKeyTipProvider = this.activeMenuItem.DropDownKeyTipProvider;

                                    if ( null != toolKeyTipProvider )
                                        this.ToolbarsManager.Ribbon.KeyTipManager.ActivateKeyTipProvider( toolKeyTipProvider );
                                    else
                                        this.ToolbarsManager.Ribbon.KeyTipManager.HideKeyTips( );
                                }
							}

							return true;
						}

						return this.ForwardNavigateToToolbarTool(keyCode);
					}
             
					case Keys.Left:
						return this.ProcessLeftArrowKey();

					case Keys.Up:
					{
						if ( this.HasMenuItems( context ) )
						{
							MenuItemsCollection menuItems = this.GetMenuItems( context );
							// The previous item from the active one, wrapping to the last item
							// when the top is reached and no bumped-tools toolbar exists.
							menuItem = menuItems.GetPreviousMenuItem( this.activeMenuItem, true, this.HideNonRecentlyUsedItems, false );
						
							
							// This tests for the case of the active item being the first item of the bump
							// so we need to activate the bumped tools
							//
							if (null == menuItem)
							{
								// At the top of the menu with bumped tools, focus and capture move
								// to the toolbar instead of wrapping.
								if (null != this.BumpedToolsToolbar &&
									0 < this.BumpedToolsToolbar.Tools.Count )
								{
									if (null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection)
										this.activeMenuItem.Deactivate();

									// Transfer capture to the bumped tools.
									//
									this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;

									this.ToolbarsManager.InternalSetActiveTool(this.BumpedToolsToolbar.Tools.GetPreviousTool(null, true, true, false, false), true, false);
									return true;
								}
								else
									menuItem = menuItems.GetPreviousMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
							}
						}
						break;
					}
					case Keys.Down:
					{
						if ( this.HasMenuItems( context ) )
						{
							MenuItemsCollection menuItems = this.GetMenuItems( context );
							menuItem = menuItems.GetNextMenuItem( this.activeMenuItem, true, this.HideNonRecentlyUsedItems, false );
							
							// This tests for the case of the active item being the last item of the bump
							// so we need to activate the bumped tools
							//
							if (null == menuItem)
							{
								if (null != this.BumpedToolsToolbar &&
									0 < this.BumpedToolsToolbar.Tools.Count )
								{
									if (null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection)
										this.activeMenuItem.Deactivate();

									// Transfer capture to the bumped tools.
									//
									this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;

									this.ToolbarsManager.InternalSetActiveTool(this.BumpedToolsToolbar.Tools.GetNextTool(null, true, true, false, false), true, false);
									return true;
								}
								else if ( this.HideNonRecentlyUsedItems )
								{
									// Show hidden items and then focus on them
									//
									this.ShowFullMenu(-1);
									// Passing true includes hidden items in the search, so Down
									// from the last recent item moves into the newly shown items.
									menuItem = menuItems.GetNextMenuItem( this.activeMenuItem, true, this.HideNonRecentlyUsedItems, true );
								}
								else
								{
									// Without hidden items, Down wraps to the first item.
									menuItem = menuItems.GetNextMenuItem(null, true, this.HideNonRecentlyUsedItems, false );
								}
							}
						}
						break;
					}
					case Keys.Space:
					{
                        if ( null != this.activeMenuItem && this.activeMenuItem.Enabled )
                        {
							ToolBase tool = this.activeMenuItem.Tool;
							// Popups are closed after the click unless the tool asks to keep the
							// application menu open. An item without a tool always closes them.
							bool closePopups = null == tool || tool.ClosesApplicationMenuOnToolClick;

                            this.activeMenuItem.OnClick( );

                            // Close the popups with a delay so that the tool click is
                            // processed first.
                            // 
                            if ( closePopups )
						        this.ToolbarsManager.PopupManager.CloseAllPopups( true );
                        }

						break;
					}
					case Keys.Home:
					{
                        if (this.HasMenuItems(context))
                            menuItem = this.GetMenuItems(context).GetFirstMenuItem( true, this.HideNonRecentlyUsedItems );

						break;
					}
					case Keys.End:
					{
                        if (this.HasMenuItems(context))
                            menuItem = this.GetMenuItems(context).GetLastMenuItem( true, this.HideNonRecentlyUsedItems );
						break;
					}

                    // Page keys are not handled.
                    // 
                    case Keys.PageUp:
                    case Keys.PageDown:
                        return false;
                }
                
				// Selecting the item that is already active is not counted as handling the key.
				if ( null != menuItem && menuItem != this.activeMenuItem )
				{
					ActivateMenuItem( menuItem );
					return true;
				}
			}
			finally
			{
                if ( null != this.activeMenuItem && null != this.activeMenuItem.Tool )
                    this.activeMenuItem.Tool.PostProcessNavigationKey( keyCode );
			}

            return false;
		}

		#endregion // ProcessNavigationKey 

		#region ResolveSideStripAppearance

		protected internal virtual void ResolveSideStripAppearance(ref 
			Infragistics.Win.AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
		}
		#endregion // ResolveSideStripAppearance

		#region SetFirstItemIndex

		protected internal virtual void SetFirstItemIndex( object context, int value )
		{
			this.firstItemIndex = value;
		}
		#endregion // SetFirstItemIndex

		#region SetScrollDirection

		internal virtual void SetScrollDirection( ScrollDirection value, object context )
		{
			this.scrollDirection = value;
		}

		#endregion // SetScrollDirection
	
		#region ShouldShowAddRemoveCheckColumn

        protected internal virtual bool ShouldShowAddRemoveCheckColumn( object context )
		{	
			return false;
		}
		#endregion

		#region ShouldShowImages

        /// <summary>
        /// Determines whether images are shown in the menu.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool ShouldShowImages(object context)
        {
            return true;
        }
		#endregion // ShouldShowImages

		#region ShowToolbarList

		/// <summary>
		/// Determines if the Toolbar List can be displayed when this type of toolbar is displayed
		/// </summary>
		internal virtual bool ShowToolbarList( Point screenPt, ToolBase tool )
		{
			return false;
		}
		#endregion // ShowToolbarList
	
        #region ShouldHandleNavigationKey

        internal virtual bool ShouldHandleNavigationKey( Keys keyCode )
        {
            return true;
        }

        #endregion // ShouldHandleNavigationKey

        #endregion // Protected Methods

        #region Properties/Events

        #region AutoCloseUpHandler

        internal DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler
        {
            get 
            {
                // Created once and reused, so the same delegate instance is passed on every
                // drop-down.
                if (this.autoCloseUpHandler == null)
                    this.autoCloseUpHandler = new DropDownManager.AutoCloseUpDelegate(this.OnAutoCloseUpCallback);

                return this.autoCloseUpHandler; 
            }
        }

        #endregion //AutoCloseUpHandler

		#region CloseUpEventHandler

		internal EventHandler CloseUpEventHandler
		{
			get
			{
				if (null == this.closeUpEventHandler)
					this.closeUpEventHandler = new EventHandler(this.OnPopupClosed);
				return this.closeUpEventHandler;
			}
		}
		#endregion // CloseUpEventHandler

        #region OnAutoCloseUpCallback

        private void OnAutoCloseUpCallback(DropDownManager.AutoCloseUpInfo closeUpInfo)
        {
            // Don't eat the mouse message when there is no control, for non-client
            // messages, for clicks on toolbars, popups and status bars, and for
            // buttons other than the left one.
            //
            if ( null == closeUpInfo.Control
                || closeUpInfo.IsNonClientAreaMessage
                || closeUpInfo.Control is UltraToolbarsDockArea
                || closeUpInfo.Control is PopupControlBase
                || closeUpInfo.Control is Infragistics.Win.UltraWinStatusBar.UltraStatusBar
                || MouseButtons.Left != closeUpInfo.Button )
            {
                closeUpInfo.EatMouseMessage = false;
                return;
            }

            if ( null != this.ToolbarsManager )
            {
                // If clicking within a tool then we don't want to simply close the 
                // dropdown without processing the message so we will not eat it.
                //
                if ( null != this.ToolbarsManager.GetToolThatContainsControl( closeUpInfo.Control ) )
                {
                    closeUpInfo.EatMouseMessage = false;
                    return;
                }

                // Eat all mouse messages in office 2007 style since clicking anywhere outside
                // the popup only closes it up.
                // 
                if ( this.ToolbarsManager.EnforceOffice2007Resolution )
                    closeUpInfo.EatMouseMessage = true;
            }
            
        }
        #endregion // OnAutoCloseUpCallback

        #endregion // Properties/Events

        #region Events

        #region OnPopupClosed

        protected internal virtual void OnPopupClosed(object sender, EventArgs e)
		{
			// Remember the distance from the mouse position to the mini toolbar window.
			//
			MiniToolbar miniToolbarPopupTool = null != this.PopupTool && this.PopupTool.OwnerIsToolbarBase 
				? this.PopupTool.OwningToolbarBase as MiniToolbar : null;
			if ( null != miniToolbarPopupTool )
			{
				MiniToolbarWindow miniToolbarWindow = miniToolbarPopupTool.Window;
				if ( null != miniToolbarWindow )
				{
					// Records the cursor distance from the mini toolbar at close, for the mini
					// toolbar's later distance checks.
					miniToolbarWindow.ZeroDistance = ToolbarsManagerUtilities.CalculateDistanceFromRect( 
						miniToolbarWindow.Bounds, Cursor.Position );
				}
			}

            if (this.associatedMiniToolbarWindow != null)
            {
                this.associatedMiniToolbarWindow.AssociatedPopup = null;
                this.associatedMiniToolbarWindow = null;
            }

			if ( null != this.PopupControl )
			{
				// This matches the subscription made in AfterDropDown.
				this.PopupControl.SizeChanged -= new EventHandler( this.OnPopupSizeChanged );
			}

            // Reset so the next opening waits for the timer again before expanding.
            this.showFullMenuTimerExpired = false;

            PopupControlBase popupControl = this.PopupControl;
            if ( null != popupControl && this.PopupTool is PopupMenuTool )
            {
                // Send the accessibility events that the popup has been closed.
                // 
                if ( null == this.toolbarsManager.ToolOwnerWithCapture 
                    && this.toolbarsManager.CurrentPopupControl == popupControl )
                {
                    popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuEnd, -1 );
                }

                popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuPopupEnd, -1 );

            }

            // Notify the PopupManager of the popup closing. The popup tool agents
            // don't do this.
            //
            if ( ! ( this is PopupToolAgentBase ) )
			    this.ToolbarsManager.PopupManager.PopupClosed( this, this.PopupTool );

            // Pending submenu drop-downs are cancelled so a queued request cannot open a submenu
            // of a closed menu.
            this.CancelPendingSubmenuDropDowns();

            this.DestroyDropShadows();
			if ( null != this.popupControl )
			{
				// The popup control is disposed here, so each opening creates a new one through
				// GetPopupControl.
				this.popupControl.Dispose( );

				this.PopupControl = null;
			}
			this.DeactivateTimers();

			// Set the firstItemIndex to 0 for the next iteration.
			//
			this.firstItemIndex = 0;

            // Restore the activation after the dropdown is closed.
            //
            if ( PopupStyle.Toolbar == this.PopupStyle )
            {
                ToolBase activeTool = this.ToolbarsManager.ActiveTool;
                if ( null != activeTool && activeTool.OwnerIsToolbarInternal && null != this.PopupTool &&
                    activeTool.OwningToolbarInternal.TearawayToolOwnerInternal == this.PopupTool ) 
                {
                    if ( this.ToolbarsManager.ToolbarWithCapture == activeTool.OwningToolbarInternal )
                    {
                        if ( this.PopupTool.OwnerIsToolbarInternal )
                            this.ToolbarsManager.ToolOwnerWithCapture = this.PopupTool.OwningToolbarInternal;
                        else
                            this.ToolbarsManager.ToolOwnerWithCapture = null;
                    }

                    this.ToolbarsManager.InternalSetActiveTool( this.PopupTool, true, false );
                }
            }
			
			// Cleared last because the steps above still read the drop-down state through it.
			this.owningControlForDropDown = null;

            this.toolbarsManager.NotifyAccessibilityFocusChange();
        }

		#endregion // OnPopupClosed

		#region OnPopupClosing

		/// <summary>
		/// Allows the derived classes to cancel the popup closing.
		/// </summary>
		/// <returns>Returns true if the popup closing is to be cancelled. Otherwise returns false.</returns>
		protected internal virtual bool OnPopupClosing()
		{
			return false;
		}

		#endregion // OnPopupClosing
		
		#endregion // Events
	}
}
