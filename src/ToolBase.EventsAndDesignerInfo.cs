#region Using directives

using System;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Notifications;
using System.Collections.Generic;
#endregion

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase :
                KeyedSubObjectBase,
                System.IComparable,
                IKeyTipProvider,
                IProcessMnemonic,
                INotificationBadgeProvider, INotificationBadgeSettingsOwner, IToolBaseDesignerInfo
    {
        #region Constants

       
        /// <summary>
        /// Defines the color used for the default glow around a tool.
        /// </summary>
        internal static readonly Color OuterGlowColor = Color.Transparent;

        #endregion Constants/Internal variables/static members

        #region Internal Vars / Static Members

        /// <summary>
        /// Each key is a distinct object, so it is compared by reference in the SharedProps event
        /// list. Two events can never share a handler slot even if they have the same signature.
        /// </summary>
        internal static readonly object TOOLEVENT_AFTERTOOLACTIVATE = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLCLOSEUP = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDROPDOWN = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDEACTIVATE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLACTIVATE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLDROPDOWN = new object();
        internal static readonly object TOOLEVENT_TOOLCLICK = new object();
        internal static readonly object TOOLEVENT_TOOLDOUBLECLICK = new object();
        internal static readonly object TOOLEVENT_TOOLKEYDOWN = new object();
        internal static readonly object TOOLEVENT_TOOLKEYPRESS = new object();
        internal static readonly object TOOLEVENT_TOOLKEYUP = new object();
        internal static readonly object TOOLEVENT_TOOLVALUECHANGED = new object();
        internal static readonly object TOOLEVENT_TOOLEDITERROR = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLENTEREDITMODE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLEXITEDITMODE = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLENTEREDITMODE = new object();
        /// <summary>
        /// This is the last of the event keys. Every event accessor below stores its handlers under
        /// one of these keys in SharedProps.Events.
        /// </summary>
        internal static readonly object TOOLEVENT_AFTERTOOLEXITEDITMODE = new object();

        #endregion // Internal Vars / Static Members

        #region Events

        /// <summary>
        /// Event raised after a tool's dropdown list is displayed
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The AfterToolDropdown event is called each time a tool's dropdown is displayed.
        /// When examining multiple paths through the code, it is often 
        /// necessary to know exactly which code path led to a situation. 
        /// For example, if a AfterToolDropdown event occurs, 
        /// you need to know how the dropdown was activated to determine 
        /// the precise code path that led to the event.
        /// </para>
        /// <para class="note"><b>Note:</b> This event will be fired when a tool's dropdown is dropped down via code by setting either the
        /// ButtonToolBase.DroppedDown or ComboBoxTool.DroppedDown properties from false to <b>true</b>.
        /// </para>
        /// </remarks>
        /// <seealso cref="AfterToolDropdownEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDropdown")]
        public event ToolDropdownEventHandler AfterToolDropdown
        {
            add
            {
				// Handlers live on SharedProps, not on this instance, so every instance of the
				// same logical tool shares one handler list. A tool with no SharedProps silently
				// drops the subscription.
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_AFTERTOOLDROPDOWN, value);
            }
            remove
            {
				// Removal goes to the same SharedProps list that the add used. If SharedProps
				// changes between add and remove, the handler stays on the old list.
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_AFTERTOOLDROPDOWN, value);
            }
        }

        /// <summary>
        /// Event raised after a tool enters edit mode
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The AfterToolEnterEditMode event is called each time a tool enters edit mode.
        /// </para>
        /// </remarks>
        /// <seealso cref="AfterToolEnterEditModeEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolEnterEditMode")]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode
		{
			// This follows the same SharedProps routing as AfterToolDropdown. With a null
			// SharedProps the handler is ignored rather than throwing.
			add
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.AddHandler(TOOLEVENT_AFTERTOOLENTEREDITMODE, value);
			}
			remove
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.RemoveHandler(TOOLEVENT_AFTERTOOLENTEREDITMODE, value);
			}
		}

        /// <summary>
        /// Event raised after a tool exits edit mode
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The AfterToolExitEditMode event is called each time a tool exits edit mode.
        /// </para>
        /// </remarks>
        /// <seealso cref="AfterToolExitEditModeEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolExitEditMode")]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode
		{
			add
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.AddHandler(TOOLEVENT_AFTERTOOLEXITEDITMODE, value);
			}
			remove
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.RemoveHandler(TOOLEVENT_AFTERTOOLEXITEDITMODE, value);
			}
		}

		/// <summary>
		/// Event raised before a tool is activated, allows event to be cancelled.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The BeforeToolActivate event can be cancelled, which leaves the tool deactivated. Cancellation of this event is the 
		/// proper method of determining whether to allow activation of a tool, rather than attempting to determine activation 
		/// constraints and limitations within the ClickedTool event.
		/// </para>
		/// </remarks>
		/// <seealso cref="CancelableToolEventArgs"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolActivate")]
		public event CancelableToolEventHandler BeforeToolActivate
		{
			// BeforeToolActivate handlers are shared across tool instances through
			// SharedProps.Events. Cancellation therefore applies to every instance of the logical
			// tool.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_BEFORETOOLACTIVATE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_BEFORETOOLACTIVATE, value);
			}
		}

		/// <summary>
		/// Event triggered prior to a tool dropdown opening, allows event to be cancelled.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>BeforeToolDropdown</b> is called before a tool's dropdown list is displayed.  When examining multiple paths through the code, it is often
		/// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a BeforeToolDropdown event, it is 
		/// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
		/// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
		/// events, including activation events. 
		/// </para>
		/// <para class="note"><b>Note:</b> The BeforeToolDropdown will fire if a tool's dropdown list is activated through
		///	either the user's physical interaction via the mouse or keyboard, or if the ButtonToolBase.SharedProps.Enabled or ComboBoxTool.SharedProps.Enabled
		/// properties are set to true via code.
		/// </para>
		/// </remarks>
		/// <seealso cref="BeforeToolDropdownEventArgs"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDropdown")]
		public event BeforeToolDropdownEventHandler BeforeToolDropdown
		{
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_BEFORETOOLDROPDOWN, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_BEFORETOOLDROPDOWN, value);
			}
		}
        
        /// <summary>
        /// Event raised before a tool enters edit mode, allows event to be cancelled.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The BeforeToolEnterEditMode event can be cancelled.
        /// </para>
        /// </remarks>
        /// <seealso cref="BeforeToolEnterEditModeEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolEnterEditMode")]
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode
		{
			add
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.AddHandler(TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
			}
			remove
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.RemoveHandler(TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
			}
		}

        /// <summary>
        /// Event raised before a tool exits edit mode, allows event to be cancelled.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The BeforeToolExitEditMode event can be cancelled.
        /// </para>
        /// </remarks>
        /// <seealso cref="BeforeToolExitEditModeEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolExitEditMode")]
		public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode
		{
			add
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.AddHandler(TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
			}
			remove
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.RemoveHandler(TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
			}
		}
        
        /// <summary>
		/// Event raised after a tool has been clicked (clicked event for State buttons)
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The ToolClick event is called immediately after a tool is clicked by the user. When examining multiple paths through the code, it is often 
		/// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolClick event, it is 
		/// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
		/// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
		/// events, including activation events. 
		/// </para>
		/// </remarks>
		/// <seealso cref="ToolClickEventArgs"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="ToolsCollection"/>
		/// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolClick")]
		public event ToolClickEventHandler ToolClick
		{
			// ToolClick handlers are stored per SharedProps. Subscribing through any instance of a
			// tool reaches the clicks of all its instances.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLCLICK, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLCLICK, value);
			}
		}
		
        /// <summary>
		/// Event raised after a tool is double clicked.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The ToolDoubleClick event is called each time a button is double clicked.  When examining multiple paths through the code, it is often 
		/// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolDoubleClick event, it is 
		/// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
		/// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
		/// events, including activation events. 
		/// </para>
		/// </remarks>
		/// <seealso cref="ToolEventArgs"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolDoubleClick")]
        public event ToolEventHandler ToolDoubleClick
		{
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLDOUBLECLICK, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLDOUBLECLICK, value);
			}
        }

        /// <summary>
        /// Event raised after edit error occurs when attempting to exit edit mode
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ToolEditError event is called each time a tool receives an edit error.
        /// </para>
        /// </remarks>
        /// <seealso cref="ToolEditErrorEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolEditError")]
		public event ToolEditErrorEventHandler ToolEditError
		{
			add
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.AddHandler(TOOLEVENT_TOOLEDITERROR, value);
			}
			remove
			{
				if (null != this.SharedProps)
					this.SharedProps.Events.RemoveHandler(TOOLEVENT_TOOLEDITERROR, value);
			}
		}
        
        /// <summary>
        /// Event raised when a key is pressed down while the tool has focus.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ToolKeyDown event is called each time a tool receives a key press event.  When examining multiple paths through the code, it is often 
        /// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolKeyDown event, it is 
        /// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
        /// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
        /// events, including activation events.
        /// </para>		
        /// </remarks>
        /// <seealso cref="ToolKeyEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyDown")]
		public event ToolKeyEventHandler ToolKeyDown
		{
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLKEYDOWN, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLKEYDOWN, value);
			}
		}

        /// <summary>
        /// Event raised when a key is pressed and released while the tool has focus.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ToolKeyPress event is called each time a tool receives a key press event.  When examining multiple paths through the code, it is often 
        /// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolKeyPress event, it is 
        /// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
        /// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
        /// events, including activation events.
        /// </para>
        /// </remarks>
        /// <seealso cref="ToolKeyPressEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyPress")]
		public event ToolKeyPressEventHandler ToolKeyPress
		{
			// This does the same null-guarded SharedProps routing as the multi-line accessors,
			// written on one line.
			add { if ( null != this.SharedProps ) this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLKEYPRESS, value); }
			remove { if ( null != this.SharedProps ) this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLKEYPRESS, value); }
        }

		/// <summary>
        /// Event raised when a key is released while the tool has focus.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ToolKeyUp event is called each time a tool receives a key press event.  When examining multiple paths through the code, it is often 
        /// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolKeyUp event, it is 
        /// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
        /// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
        /// events, including activation events.
        /// </para>
        /// </remarks>
        /// <seealso cref="ToolKeyEventArgs"/>
        /// <seealso cref="ToolBase"/>
        /// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyUp")]
		public event ToolKeyEventHandler ToolKeyUp
		{
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLKEYUP, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLKEYUP, value);
			}
		}

		/// <summary>
		/// Event raised after a tool value has changed, applicable only to tools with explicit value property.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The ToolValueChanged event is called each time an explicit tool value has changed.  When examining multiple paths through the code, it is often 
		/// necessary to know exactly which code path led to a situation. For example, when writing an event procedure for a ToolValueChanged event, it is 
		/// necessary to know how the event arose in order to plan for the minimum number of iterations through the event loop. Please rememeber that programs step 
		/// from one event to another by executing the code contained in each event procedure as the event occurs. This code path might take you through multiple 
		/// events, including activation events.
		/// </para>
		/// </remarks>
		/// <seealso cref="ToolEventArgs"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="UltraToolbarsManager"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolValueChanged")]
        public event ToolEventHandler ToolValueChanged
		{
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( TOOLEVENT_TOOLVALUECHANGED, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( TOOLEVENT_TOOLVALUECHANGED, value);
			}
		}
		#endregion Events

        #region Properties (public or internal)

        // This property tells us if the tool is owned by a toolbar that's the main menu
        // bar of the form.
        //
        internal bool IsOnMainMenuBar
        {
            get
            {
                // The type test runs first so that OwningToolbar is read only when the owner is an
                // UltraToolbar. Menus, ribbon groups and other owners yield false.
                return this.Owner is UltraToolbar && this.OwningToolbar.IsMainMenuBar;
            }
        }

        #endregion Properties (public or internal)

        #region Clone

        /// <summary>
        /// Creates a copy of the tool.
        /// </summary>
        /// <param name="cloneNewInstance">True to create a new instance of the tool.</param>
        /// <returns>The cloned tool.</returns>
        protected internal abstract ToolBase Clone(bool cloneNewInstance);

        #endregion Clone

		#region IProcessMnemonic interface members

		bool IProcessMnemonic.IsActive
		{
			get
			{
				// Mnemonics are resolved against the manager in the control. Without one, the tool
				// can never count as active.
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;

				return null != manager && this == manager.ActiveTool;
			}
		}

		bool IProcessMnemonic.Activate()
		{
			UltraToolbarsManager manager = this.ToolbarsManagerInControl;

			// With no manager there is nothing to activate the tool on, so the mnemonic is
			// reported as not handled.
			if (manager == null)
				return false;

			//set the owner so we drill down to the toolbar that actually has the mnemonic
			//we dont need to go through the "about to uncapture" methods since we are already in capture mode
			if ( this.OwnerIsRibbonGroup )
				manager.ToolOwnerWithCapture = this.OwningRibbonGroup;
			else if ( this.OwnerIsApplicationMenuArea )
				manager.ToolOwnerWithCapture = this.OwningApplicationMenuArea;
			else
				manager.ToolOwnerWithCapture = this.OwningToolbarInternal;

			// ToolOwnerWithCapture is assigned before this call so that activation happens inside
			// the owner that holds the mnemonic. The capture owner follows this priority: ribbon
			// group first, then application menu area, then toolbar.
			manager.InternalSetActiveTool(this, true, true);
			
			// Activation can be refused, for example by a cancelled BeforeToolActivate, so success
			// is read back from ActiveTool rather than assumed.
			return this == manager.ActiveTool;
		}

		bool IProcessMnemonic.ProcessMnemonic()
		{
			// The result tells the mnemonic processor whether the key press was consumed by this
			// tool.
			return this.OnMnemonicPressed();
		}
		#endregion //IProcessMnemonic interface memebers

        #region ToolBaseDesignerInfo implementation

        bool IToolBaseDesignerInfo.CanAddToQuickAccessToolbar
        {
            get
            {
                return this.CanAddToQuickAccessToolbar;
            }
        }

        bool IToolBaseDesignerInfo.CanBeModified
        {
            get
            {
                return this.CanBeModified;
            }
        }

        bool IToolBaseDesignerInfo.CanSetDisplayStyle
        {
            get
            {
                return this.CanSetDisplayStyle;
            }
        }

        string IToolBaseDesignerInfo.CaptionResolved
        {
            get
            {
                return this.CaptionResolved;
            }
        }

        string IToolBaseDesignerInfo.CategoryResolved
        {
            get 
            {
                return this.CategoryResolved;
            }
        }

        IToolBaseDesignerInfo IToolBaseDesignerInfo.Clone(bool cloneNewInstance)
        {
            // Clone returns a ToolBase, and ToolBase implements this interface, so the cast always
            // holds.
            return (IToolBaseDesignerInfo)this.Clone(cloneNewInstance);
        }

        IToolBaseDesignerInfo IToolBaseDesignerInfo.ClonedFromTool
        {
            get 
            {
                return this.ClonedFromTool;
            }
        }

        object IToolBaseDesignerInfo.Control
        {
            get
            {
                return this.Control;
            }
            set
            {
                // The designer passes an object. A value that is not a Control throws
                // InvalidCastException here.
                this.Control = (Control)value;
            }
        }

        void IToolBaseDesignerInfo.CopyToolSettings(IToolBaseDesignerInfo sourceToolBase)
        {
            // Only ToolBase instances may be passed. Any other implementation of the interface
            // throws on the cast.
            this.CopyToolSettings((ToolBase)sourceToolBase);
        }

        string IToolBaseDesignerInfo.CustomizerCaptionResolved
        {
            get
            {
                return this.CustomizerCaptionResolved;
            }
        }

        string IToolBaseDesignerInfo.CustomizerDescriptionResolved 
        {
            get
            {
                return this.CustomizerDescriptionResolved;
            }
        }

        ToolDisplayStyle IToolBaseDesignerInfo.CustomizedDisplayStyle
        {
            get
            {
                return this.CustomizedDisplayStyle;
            }
            set
            {
                this.CustomizedDisplayStyle = value;
            }
        }

        Image IToolBaseDesignerInfo.CustomizedImage
        {
            get
            {
                return this.CustomizedImage;
            }
            set
            {
                this.CustomizedImage = value;
            }
        }

        string IToolBaseDesignerInfo.CustomizedCaption
        {
            get
            {
                return this.CustomizedCaption;
            }
            set
            {
                this.CustomizedCaption = value;
            }
        }

        DefaultableBoolean IToolBaseDesignerInfo.CustomizedIsFirstInGroup
        {
            get
            {
                return this.CustomizedIsFirstInGroup;
            }
            set
            {
                this.CustomizedIsFirstInGroup = value;
            }
        }

        DefaultableBoolean IToolBaseDesignerInfo.CustomizedRecentlyUsed
        {
            get
            {
                return this.CustomizedRecentlyUsed;
            }
            set
            {
                this.CustomizedRecentlyUsed = value;
            }
        }

        void IToolBaseDesignerInfo.Delete()
        {
            this.Delete();
        }

        void IToolBaseDesignerInfo.DirtyChildElementsOfParentElement(bool invalidate)
        {
            // Only the UIElement is null-checked. Its Parent is used without a check.
            if (null != this.UIElement)
                this.UIElement.Parent.DirtyChildElements(invalidate);
        }

        ToolDisplayStyle IToolBaseDesignerInfo.DisplayStyleResolved
        {
            get
            {
                return this.DisplayStyleResolved;
            }
        }

        object IToolBaseDesignerInfo.Editor
        {
            get
            {
                return this.Editor;
            }
        }

        /// <summary>
        /// This returns the runtime type, which may be a subclass rather than ToolBase itself.
        /// </summary>
        Type IToolBaseDesignerInfo.GetDNFType()
        {
            return this.GetType();
        }

        Image IToolBaseDesignerInfo.GetResolvedImage(bool small)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestFlags = AppearancePropFlags.Image;
            // Menus and application menu areas both count as menu contexts for appearance
            // resolution.
            bool forMenu = this.OwnerIsMenu || this.OwnerIsApplicationMenuArea;
            // A tool owned directly by the manager is resolved as if it sat on a toolbar.
            bool onToolbar = this.OwnerIsToolbarInternal || this.OwnerIsToolbarsManager;

            this.ResolveAppearanceHelper(forMenu, onToolbar, false, ref appData, ref requestFlags, false, false, false, false);

            object image = appData.Image;
            // If no image resolves, null is returned before any image list is touched, so
            // ToolbarsManager is not read.
            if (image == null)
                return null;

            // The small or large image list is chosen here. AppData.Image may be an index or key
            // into that list, so it must match the requested size.
            ImageList imageList = small
                ? this.ToolbarsManager.ImageListSmallResolved
                : this.ToolbarsManager.ImageListLargeResolved;

            Image resolvedImage = appData.GetImage(imageList);

            return resolvedImage;
        }

        Image IToolBaseDesignerInfo.GetToolImage()
        {
            Image image = null;
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestFlags = AppearancePropFlags.Image;
            this.ResolveAppearance(false, ref appearance, ref requestFlags, false, false);
            // Only an explicitly resolved image is copied. If no image is set the method returns
            // null.
            if (appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                image = appearance.GetImage(this.ImageList);
                if (image!=null)
                {
                    using (System.Drawing.Imaging.ImageAttributes attrs = new System.Drawing.Imaging.ImageAttributes())
                    {
                        // The color remap is applied to a copy. The tool's own image is left
                        // unchanged, and the designer receives an image it can keep.
                        System.Drawing.Imaging.ColorMap[] colorTable = this.GetColorRemapTable(appearance.Image, this.OwnerIsToolbarInternal, false);
                        if (null != colorTable && colorTable.Length > 0)
                            attrs.SetRemapTable(colorTable);
                        // CopyImage runs inside the using block because attrs is disposed when the
                        // block ends.
                        image = DrawUtility.CopyImage(image, attrs);
                    }
                }
            }
            return image;
        }

        string IToolBaseDesignerInfo.GetTypeName()
        {
            return this.GetType().Name;
        }

        bool IToolBaseDesignerInfo.HasImage
        {
            get
            {
                // This resolves the appearance the same way GetToolImage does. It tells whether an
                // image is set without loading or copying one.
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requestFlags = AppearancePropFlags.Image;
                this.ResolveAppearance(false, ref appearance, ref requestFlags, false, false);
                return appearance.HasPropertyBeenSet(AppearancePropFlags.Image);
            }
        }

        bool IToolBaseDesignerInfo.HasInstanceProps
        {
            get
            {
                return this.HasInstanceProps;
            }
        }

        int IToolBaseDesignerInfo.Index
        {
            get
            {
                return this.Index;
            }
        }

        bool IToolBaseDesignerInfo.Inherited
        {
            get
            {
                return this.Inherited;
            }
        }

        bool IToolBaseDesignerInfo.IsExactType(Type type)
        {
            // This is an exact match, so subclasses of the type return false. IsDerivedFrom is the
            // form that includes subclasses.
            return this.GetType() == type;
        }

        bool IToolBaseDesignerInfo.IsExactType(Type[] types)
        {
            Type thisType = this.GetType();
            // An empty array returns false. Passing a null array throws.
            foreach (Type type in types)
            {
                if (thisType == type)
                    return true;
            }
            return false;
        }
        bool IToolBaseDesignerInfo.IsTaskPaneTool()
        {
            return this is TaskPaneTool;
        }

        bool IToolBaseDesignerInfo.InstanceDisplaysImage
        {
            get
            {
                return this.InstanceDisplaysImage;
            }
        }

        bool IToolBaseDesignerInfo.InheritedResolved
        {
            get
            {
                return this.InheritedResolved;
            }
        }

        bool IToolBaseDesignerInfo.IsArrangedVertically
        {
            get
            {
                return this.IsArrangedVertically;
            }
        }

        bool IToolBaseDesignerInfo.IsButtonTool
        {
            get 
            {
                return this is ButtonTool;
            }
        }

        bool IToolBaseDesignerInfo.IsControlContainer
        {
            get
            {
                return this.IsControlContainer;
            }
        }

        bool IToolBaseDesignerInfo.IsDerivedFrom(Type limitToType)
        {
            // This is true for the type itself and every base type or interface the tool derives
            // from. A null limitToType throws.
            return limitToType.IsAssignableFrom(this.GetType());
        }

        bool IToolBaseDesignerInfo.IsFirstInGroupResolved
        {
            get
            {
                return this.IsFirstInGroupResolved;
            }
        }

        bool IToolBaseDesignerInfo.IsHiddenByMdiMerge
        {
            get 
            {
                return this.IsHiddenByMdiMerge;
            }
        }

        bool IToolBaseDesignerInfo.IsMdiMergeTool
        {
            get
            {
                return this.IsMdiMergeTool;
            }
        }

        IInstancePropsDesignerInfo IToolBaseDesignerInfo.InstanceProps
        {
            get
            {
                return this.InstanceProps;
            }
        }

        void IToolBaseDesignerInfo.InvalidateParentElement(bool update)
        {
            UIElement element = this.UIElement;
            // Both the element and its parent may be absent, for example when the tool is not
            // currently displayed, and then nothing is invalidated.
            if (element != null && element.Parent != null)
            {
                element.Parent.Invalidate(update);
            }
        }

        bool IToolBaseDesignerInfo.IsOnQat
        {
            get
            {
                return this.IsOnQat;
            }
        }

        bool IToolBaseDesignerInfo.IsRootTool
        {
            get
            {
                return this.IsRootTool;
            }
        }

        bool IToolBaseDesignerInfo.IsSameLogicalTool(IToolBaseDesignerInfo tool)
        {
            // The cast requires a ToolBase. Any other IToolBaseDesignerInfo implementation throws.
            return this.IsSameLogicalTool((ToolBase)tool);
        }

        bool IToolBaseDesignerInfo.IsSpecialTool
        {
            get
            {
                return this.IsSpecialTool;
            }
        }

        bool IToolBaseDesignerInfo.IsVisibleOnMenus
        {
            get
            {
                return this.IsVisibleOnMenus;
            }
        }

        bool IToolBaseDesignerInfo.IsVisibleOnRibbonGroup
        {
            get
            {
                return this.IsVisibleOnRibbonGroup;
            }
        }

        bool IToolBaseDesignerInfo.IsVisibleOnToolbars
        {
            get
            {
                return this.IsVisibleOnToolbars;
            }
        }

        bool IToolBaseDesignerInfo.IsVisibleOnVerticalToolbars
        {
            get
            {
                return this.IsVisibleOnVerticalToolbars;
            }
        }

        bool IToolBaseDesignerInfo.IsVisibleOnMenu(IPopupMenuToolDesignerInfo popupMenuTool)
        {
            // Only a PopupMenuTool may be passed. Any other implementation throws
            // InvalidCastException.
            return this.IsVisibleOnMenu((PopupMenuTool)popupMenuTool);
        }

        string IToolBaseDesignerInfo.Key
        {
            get
            {
                return this.Key;
            }
            set
            {
                this.Key = value;
            }
        }

        object IToolBaseDesignerInfo.ObjectForPropertyGrid
        {
            get
            {
                // The tool itself is what the property grid edits here.
                return this;
            }
        }

        IApplicationMenuAreaDesignerInfo IToolBaseDesignerInfo.OwningApplicationMenuArea
        {
            get
            {
                return this.OwningApplicationMenuArea;
            }
        }

        IPopupMenuToolDesignerInfo IToolBaseDesignerInfo.OwningMenuInternal
        {
            get
            {
                return this.OwningMenuInternal;
            }
        }

        IUltraToolbarBaseDesignerInfo IToolBaseDesignerInfo.OwningToolbarInternal
        {
            get 
            {
                return this.OwningToolbarInternal;
            }
        }

        object IToolBaseDesignerInfo.OwnerInternal
        {
            get 
            {
                return this.OwnerInternal;
            }
        }

        bool IToolBaseDesignerInfo.OwnerIsMenuInternal
        {
            get
            {
                return this.OwnerIsMenuInternal;
            }
        }

        bool IToolBaseDesignerInfo.OwnerIsRibbonGroup
        {
            get
            {
                return this.OwnerIsRibbonGroup;
            }
        }

        bool IToolBaseDesignerInfo.OwnerIsToolbarInternal
        {
            get
            {
                return this.OwnerIsToolbarInternal;
            }
        }

        bool IToolBaseDesignerInfo.OwningToolbarIsUltraTaskPaneToolbar
        {
            get 
            {
                // A null OwningToolbar yields false.
                return this.OwningToolbar is UltraTaskPaneToolbar;
            }
        }

        bool IToolBaseDesignerInfo.OwnerIsToolbar
        {
            get
            {
                return this.OwnerIsToolbar;
            }
        }

        IToolsCollectionBaseDesignerInfo IToolBaseDesignerInfo.ParentCollection
        {
            get 
            {
                return this.ParentCollection;
            }
        }

        IPopupToolBaseDesignerInfo IToolBaseDesignerInfo.PopupTool
        {
            get
            {
                return this.PopupTool;
            }
        }

        bool IToolBaseDesignerInfo.RequiresOffice2007Support
        {		
            get
            {
                return this.RequiresOffice2007Support;
            }
        }
        
        bool IToolBaseDesignerInfo.RecentlyUsedResolved
        {
            get
            {
                return this.RecentlyUsedResolved;
            }
        }

        void IToolBaseDesignerInfo.ResetClickCount()
        {
            this.ResetClickCount();
        }

        void IToolBaseDesignerInfo.ResetState()
        {
            this.ResetState();
        }

        ISharedPropsDesignerInfo IToolBaseDesignerInfo.SharedProps
        {
            get
            {
                return this.SharedProps;
            }
        }

        IUltraToolbarsManagerDesignerInfo IToolBaseDesignerInfo.ToolbarsManager
        {
            get 
            {
                return this.ToolbarsManager;
            }
        }

        IUltraToolbarsManagerDesignerInfo IToolBaseDesignerInfo.ToolbarsManagerInControl
        {
            get
            {
                return this.ToolbarsManagerInControl;
            }
        }

        object IToolBaseDesignerInfo.ToolForPropertyGrid 
        {
            get
            {
                return this;
            }
        }

        IToolBaseDesignerInfo IToolBaseDesignerInfo.UnderlyingTool
        {
            get
            {
                return this.UnderlyingTool;
            }
        }

        void IToolBaseDesignerInfo.BeginObjectSubPropertyChangeNotification(Enum[] propertyIds, Action<Enum, object> action)
        {
            // Property ids are copied into a set, so lookups stay constant time and duplicate ids
            // collapse. A null array throws ArgumentNullException.
            relevantSubObjectPropChangedPropertyIds = new HashSet<Enum>(propertyIds);
            this.subObjectPropChangedAction = action;
            // Calling Begin twice without End adds the handler twice. The action would then run
            // twice per change, and a single End would remove only one of the two.
            this.SubObjectPropChanged += UltraToolbarBase_SubObjectPropChanged;
        }

        void IToolBaseDesignerInfo.EndSubObjectPropertyChangeNotification()
        {
            // The fields are cleared before the handler is detached. A change raised in between
            // finds no ids and is ignored rather than reaching a null action.
            this.relevantSubObjectPropChangedPropertyIds = null;
            this.subObjectPropChangedAction = null;
            this.SubObjectPropChanged -= UltraToolbarBase_SubObjectPropChanged;
        }

        /// <summary>
        /// This walks the chain of PropChangeInfo triggers from the outer change inward. It stops
        /// at the first id in the watched set, so a nested sub-object change can match even when
        /// the top-level id does not.
        /// </summary>
        private void UltraToolbarBase_SubObjectPropChanged(PropChangeInfo propChange)
        {
            var isRelevant = false;
            Enum propId;
            do
            {
                // A PropId that is not an Enum becomes null. HashSet.Contains accepts null and
                // returns false unless null was one of the registered ids.
                propId = propChange.PropId as Enum;
                if (this.IsRelevantSubObjectPropChangedPropertyIds(propId))
                {
                    isRelevant = true;
                    break;
                }
                // Trigger is the inner change that caused this one. Null marks the end of the
                // chain.
                propChange = propChange.Trigger;
            } while (propChange != null);

            if (isRelevant)
            {
                // The action receives the id that matched, not the top-level id. For example, if
                // the chain has Appearance on the outside and Image on the inside, and only Image
                // is watched, the action is passed Image.
                this.subObjectPropChangedAction(propId, this);
            }

        }

        /// <summary>
        /// With no active notification session, every id counts as irrelevant.
        /// </summary>
        private bool IsRelevantSubObjectPropChangedPropertyIds(Enum _enum)
        {
            if (this.relevantSubObjectPropChangedPropertyIds == null)
            {
                return false;
            }

            return this.relevantSubObjectPropChangedPropertyIds.Contains(_enum);
        }

        #endregion //ToolBaseDesignerInfo implementation

        #region UIAutomation

        internal ToolBaseUiaProviderStub AutomationProviderStub
        {
            get
            {
                // The stub is created lazily once and cached, so every later read returns the same
                // instance. Subclasses choose its type through CreateUIAutomationStub.
                if (this.uiaProviderStub == null)
                {
                    this.uiaProviderStub = this.CreateUIAutomationStub();
                }

                return this.uiaProviderStub;
            }
        }

        /// <summary>
        /// Creates the UI automation provider stub for the tool.
        /// </summary>
        /// <returns>A new provider stub for this tool.</returns>
        protected virtual ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            // Subclasses override this method to supply a stub with tool-specific automation
            // behavior. It is called at most once per tool through AutomationProviderStub.
            return new ToolBaseUiaProviderStub(this);
        }
        #endregion //UIAutomation

        #region ToolAccessibleObject
        /// <summary>
        /// <see cref="AccessibleObject"/> implementation for the instance of a <see cref="ToolBase"/>
        /// </summary>
        public partial class ToolAccessibleObject : AccessibleObjectWrapper
        {
            private ToolBase tool;

            /// <summary>
            /// Initializes a new <see cref="ToolAccessibleObject"/>
            /// </summary>
            /// <param name="tool"></param>
            public ToolAccessibleObject(ToolBase tool)
            {
                this.tool = tool;
            }

            /// <summary>
            /// Returns the bounds
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    return this.tool.Bounds;
                }
            }


            /// <summary>
            /// Returns the default action
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return this.tool.DefaultActionInternal;
                }
            }

            /// <summary>
            /// Returns a description
            /// </summary>
            public override string Description
            {
                [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
                get
                {
					string description = null;

					// For a tool with an UnderlyingTool, the description is taken in this order:
					// the accessible description from the underlying tool's shared settings, then
					// the resolved tooltip text, then the caption used as a tooltip.
					if (null != this.tool.UnderlyingTool)
					{
						description = this.tool.UnderlyingTool.SharedProps.AccessibleDescription;

						// An empty string is treated like null, so the lookup falls through to the
						// next source.
						if (description != null && description.Length > 0)
							return description;
					}

					description = this.tool.ToolTipTextResolved;

					if (description != null && description.Length > 0)
						return description;

					// This is the final fallback and is returned even when it is null or empty.
					return this.tool.CaptionAsToolTip;
                }
            }


            /// <summary>
            /// Executes the action
            /// </summary>
            public override void DoDefaultAction()
            {
                this.tool.DoDefaultActionInternal();
            }

            /// <summary>
            /// Returns the child at the specified index
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild(int index)
            {
                return this.tool.GetAccessibleChild(index);
            }

            /// <summary>
            /// Returns the child count
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                return this.tool.AccessibleChildCount;
            }

            /// <summary>
            /// Returns the focused child
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject GetFocused()
            {
                // ToolbarsManagerInControl is not null-checked here, unlike GetMarshallingControl.
                AccessibleObject ao = this.tool.ToolbarsManagerInControl.GetFocusedAccessibleObject();

                // Walking up from the focused object returns it only when this tool is one of its
                // ancestors, or is the object itself. Focus elsewhere yields null.
                for (AccessibleObject x = ao; x != null; x = x.Parent)
                {
                    if (x == this.AccessibleObject)
                        return ao;
                }

                return null;
            }

            /// <summary>
            /// Returns the control
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.tool.ToolbarsManagerInControl;
                // With no manager there is no control to marshal accessibility calls to, and null
                // is returned.
                return null != manager ? manager.DockWithinContainer : null;
            }

            /// <summary>
            /// Returns the selected child
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject GetSelected()
            {
                // This uses the same ancestor walk as GetFocused. The selected object is returned
                // only when it lies within this tool's subtree.
                AccessibleObject ao = this.tool.ToolbarsManagerInControl.GetSelectedAccessibleObject();

                for (AccessibleObject x = ao; x != null; x = x.Parent)
                {
                    if (x == this.AccessibleObject)
                        return ao;
                }

                return null;
            }

            /// <summary>
            /// Hit tests
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }

            /// <summary>
            /// Returns the shortcut
            /// </summary>
            public override string KeyboardShortcut
            {
                get
                {
                    return this.tool.KeyboardShortcut;
                }
            }

            /// <summary>
            /// Returns the name
            /// </summary>
            public override string Name
            {
                get
                {
                    // A name set explicitly through the setter takes priority over every derived
                    // name.
                    string name = base.Name;
                    if (null != name && name.Length > 0)
                        return name;

					if (null != this.tool.UnderlyingTool)
					{
						name = this.tool.UnderlyingTool.SharedProps.AccessibleName;
						if (name != null && name.Length > 0)
							return name;

						// A QuickCustomizeTool has no useful caption, so its tooltip text serves
						// as the name.
						if (this.tool.UnderlyingTool is QuickCustomizeTool)
							return this.tool.ToolTipTextResolved;
					}

                    // This is the final fallback and may be null or empty.
                    return this.tool.CaptionAsToolTip;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Returns the object to navigate to from the specified direction.
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                // A tool in no collection (the ribbon's application menu) steps through its parent's children.
                return null != this.tool.ParentCollection ? this.tool.Navigate(navdir) : base.Navigate(navdir);
            }

            /// <summary>
            /// Returns the parent
            /// </summary>
            public override AccessibleObject Parent
            {
                [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
                get
                {
                    // The internal owner is checked first, for menus and toolbars. Ribbon groups
                    // and application menu areas are found only through the public Owner.
                    object owner = this.tool.OwnerInternal;

                    if (owner is PopupMenuTool)
                        return ((PopupMenuTool)owner).AccessibilityObject;

                    if (owner is UltraToolbarBase)
                        return ((UltraToolbarBase)owner).AccessibilityObject;

                    owner = this.tool.Owner;

                    if (owner is RibbonGroup)
                        return ((RibbonGroup)owner).RibbonGroupAccessiblilityObject;

                    if (owner is ApplicationMenuAreaBase)
                        return ((ApplicationMenuAreaBase)owner).AccessibilityObject;

                    // An owner of any other kind leaves the accessible object without a parent.
                    return null;
                }
            }

            /// <summary>
            /// Returns the controltype
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return this.tool.AccessibleRoleResolved;
                }
            }

            /// <summary>
            /// Returns the state
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.Focusable;

                    if (!this.tool.EnabledResolved)
                        state |= AccessibleStates.Unavailable;

                    if (!this.tool.VisibleResolved)
                        state |= AccessibleStates.Invisible;

                    if (this.tool.IsActiveTool)
                        state |= AccessibleStates.HotTracked;

                    StateButtonTool stateButton = this.tool as StateButtonTool;
                    if (null != stateButton && stateButton.Checked)
                        state |= AccessibleStates.Checked | AccessibleStates.Pressed;

                    return state;
                }
            }
		}//ToolAccessibleObject

		#endregion //ToolAccessibleObject      
    }
}
