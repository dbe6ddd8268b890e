using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
	// Base class for one entry of a drop down menu. The item is laid out by the menu item area of its menu
	// agent's popup control, which creates its element through GetMenuUIElement.
	internal abstract partial class MenuItemBase : IProcessMnemonic
	{
		#region Constants

		// The fore colour properties of a popup item that are resolved through the popup item role before
		// anything else.
		internal const AppearancePropFlags SUPER_POPUP_ITEM_FORECOLORS_FLAGS = AppearancePropFlags.ForeColor;

		// The space between the caption and the shortcut text.
		private const int ShortcutGap = 16;

		#endregion //Constants

		#region Member Variables

		private MenuItemsCollection parentCollection;
		private UIElement uiElement;
		private Size cachedSize = Size.Empty;
		private int shortcutTextWidth = -1;
		private AccessibleObject accessibilityObject;
		private MenuItemBaseUiaProviderStub automationProviderStub;

		#endregion //Member Variables

		#region Abstract Members

		// The text displayed by the item.
		protected internal abstract string Text { get; }

		// Performs the item's action.
		protected internal abstract void OnClick( );

		#endregion //Abstract Members

		#region Properties

		#region ParentCollection

		internal MenuItemsCollection ParentCollection
		{
			get { return this.parentCollection; }
			set
			{
				this.parentCollection = value;
				this.DirtyCachedSize( );
			}
		}

		#endregion //ParentCollection

		#region MenuAgent

		internal MenuAgentBase MenuAgent
		{
			get { return null != this.parentCollection ? this.parentCollection.MenuAgent : null; }
		}

		#endregion //MenuAgent

		#region ToolbarsManager

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				MenuAgentBase agent = this.MenuAgent;

				if ( null != agent )
					return agent.ToolbarsManager;

				return null != this.Tool ? this.Tool.ToolbarsManager : null;
			}
		}

		#endregion //ToolbarsManager

		#region Index

		internal int Index
		{
			get { return null != this.parentCollection ? this.parentCollection.IndexOf( this ) : -1; }
		}

		#endregion //Index

		#region UIElement

		// The element that displays the item in the open menu, or null.
		internal UIElement UIElement
		{
			get
			{
				if ( null != this.uiElement && this.uiElement.Disposed )
					this.uiElement = null;

				return this.uiElement;
			}
			set { this.uiElement = value; }
		}

		#endregion //UIElement

		#region Tool

		// The tool the item stands for, or null.
		protected internal virtual ToolBase Tool
		{
			get { return null; }
		}

		#endregion //Tool

		#region PopupTool

		internal PopupToolBase PopupToolOfItem
		{
			get { return this.Tool as PopupToolBase; }
		}

		#endregion //PopupTool

		#region ShortcutText

		protected internal virtual string ShortcutText
		{
			get { return string.Empty; }
		}

		#endregion //ShortcutText

		#region ShortcutTextWidth

		internal int ShortcutTextWidth
		{
			get
			{
				if ( this.shortcutTextWidth < 0 )
				{
					string text = this.ShortcutText;

					if ( string.IsNullOrEmpty( text ) )
						this.shortcutTextWidth = 0;
					else
					{
						AppearanceData appearance = new AppearanceData( );
						AppearancePropFlags flags = AppearancePropFlags.FontData;
						this.ResolveAppearance( ref appearance, ref flags, false );
						this.shortcutTextWidth = this.MeasureString( ref appearance, null, text ).Width;
					}
				}

				return this.shortcutTextWidth;
			}
		}

		#endregion //ShortcutTextWidth

		#region Enabled

		protected internal virtual bool Enabled
		{
			get { return true; }
		}

		#endregion //Enabled

		#region IsPopup

		// True when the item opens a submenu.
		protected internal virtual bool IsPopup
		{
			get { return null != this.PopupToolOfItem; }
		}

		#endregion //IsPopup

		#region IsOpen

		protected internal virtual bool IsOpen
		{
			get
			{
				PopupToolBase popupTool = this.PopupToolOfItem;

				return null != popupTool && popupTool.IsMenuAgentCreated && popupTool.MenuAgent.IsOpen;
			}
		}

		#endregion //IsOpen

		#region IsActive

		internal bool IsActive
		{
			get { return null != this.MenuAgent && this.MenuAgent.ActiveMenuItem == this; }
		}

		#endregion //IsActive

		#region RecentlyUsed

		// False when the item is hidden while the menu shows only the recently used items.
		protected internal virtual bool RecentlyUsed
		{
			get { return true; }
		}

		#endregion //RecentlyUsed

		#region IsFirstInGroup

		protected internal virtual bool IsFirstInGroup
		{
			get { return false; }
		}

		#endregion //IsFirstInGroup

		#region IsFirstInGroupResolved

		// True when a separator is drawn above the item: it begins a group and a shown item precedes it.
		internal bool IsFirstInGroupResolved
		{
			get
			{
				if ( !this.IsFirstInGroup || null == this.parentCollection )
					return false;

				MenuAgentBase agent = this.MenuAgent;
				bool hide = null != agent && agent.HideNonRecentlyUsedItems;

				return null != this.parentCollection.GetPreviousMenuItem( this, false, hide, false );
			}
		}

		#endregion //IsFirstInGroupResolved

		#region Padding

		// Space kept around the item on each side (width left and right, height above and below).
		protected internal virtual Size Padding
		{
			get { return new Size( 0, 0 ); }
		}

		#endregion //Padding

		#region DisplayImage

		protected internal virtual bool DisplayImage
		{
			get { return true; }
		}

		#endregion //DisplayImage

		#region ImageList

		protected internal virtual ImageList ImageList
		{
			get
			{
				MenuAgentBase agent = this.MenuAgent;
				return null != agent ? agent.GetImageList( this ) : null;
			}
		}

		#endregion //ImageList

		#region DrawAsActive

		protected internal virtual bool DrawAsActive
		{
			get { return ( this.IsActive && this.CanActivate ) || this.IsOpen || this.IsBeingCustomized; }
		}

		#endregion //DrawAsActive

		#region DrawAsPressed

		protected internal virtual bool DrawAsPressed
		{
			get { return false; }
		}

		#endregion //DrawAsPressed

		#region DrawStateUsingCheckmark

		// True when the item's checked state is shown by a check mark rather than by its image.
		protected internal virtual bool DrawStateUsingCheckmark
		{
			get { return this.IsCheckedAsVisible; }
		}

		#endregion //DrawStateUsingCheckmark

		#region IsCheckedAsVisible

		protected internal virtual bool IsCheckedAsVisible
		{
			get { return false; }
		}

		#endregion //IsCheckedAsVisible

		#region CanActivate

		protected internal virtual bool CanActivate
		{
			get { return true; }
		}

		#endregion //CanActivate

		#region CanDisplayToolTip

		protected internal virtual bool CanDisplayToolTip
		{
			get { return false; }
		}

		#endregion //CanDisplayToolTip

		#region CanSetToolWidth

		internal virtual bool CanSetToolWidth
		{
			get { return false; }
		}

		#endregion //CanSetToolWidth

		#region CloseAllMenusWhenClicked

		// True when clicking the item closes the menus. The items of a menu with a check column (e.g. "Add
		// or Remove Buttons") toggle in place and leave it open.
		internal virtual bool CloseAllMenusWhenClicked
		{
			get
			{
				MenuAgentBase agent = this.MenuAgent;
				return null == agent || !agent.ShouldShowAddRemoveCheckColumn( this );
			}
		}

		#endregion //CloseAllMenusWhenClicked

		#region IsLabelHeader

		// True when the item is a caption row over a group of items rather than a command.
		internal virtual bool IsLabelHeader
		{
			get { return false; }
		}

		#endregion //IsLabelHeader

		#region IsBeingCustomized

		protected internal virtual bool IsBeingCustomized
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				return null != manager && manager.Customizing && null != this.Tool &&
					manager.ToolBeingCustomized == this.Tool;
			}
			set
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager || !manager.Customizing || null == this.Tool )
					return;

				manager.ToolBeingCustomized = value ? this.Tool : null;

				if ( null != this.UIElement )
					this.UIElement.Invalidate( );
			}
		}

		#endregion //IsBeingCustomized

		#region IsInEditMode

		// True while the item's tool is being edited in place; setting false ends the edit.
		internal virtual bool IsInEditMode
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				return null != manager && null != this.Tool && manager.IsInEditMode && manager.ActiveTool == this.Tool;
			}
			set
			{
				if ( !value && this.IsInEditMode )
					this.ToolbarsManager.ExitEditMode( );
			}
		}

		#endregion //IsInEditMode

		#region Editor

		protected internal virtual EmbeddableEditorBase Editor
		{
			get { return null; }
		}

		#endregion //Editor

		#region DefaultAction

		internal virtual string DefaultAction
		{
			get
			{
				if ( !this.Enabled )
					return null;

				return SR.GetString( "DefaultAction_Item_On_Menu" );
			}
		}

		#endregion //DefaultAction

		#region FormattedDescriptionOnMenu

		// A description shown under the caption, or null.
		internal virtual FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get { return null; }
		}

		#endregion //FormattedDescriptionOnMenu

		#region DropDownKeyTipProvider

		// The key tip provider that shows the key tips of the submenu.
		internal IKeyTipProvider DropDownKeyTipProvider
		{
			get { return this.Tool as IKeyTipProvider; }
		}

		#endregion //DropDownKeyTipProvider

		#region ButtonStyle

		internal UIElementButtonStyle ButtonStyle
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null != manager && manager.StyleResolved == ToolbarStyle.WindowsVista )
					return UIElementButtonStyle.VisualStudioMenuBarItem;

				return UIElementButtonStyle.Default;
			}
		}

		#endregion //ButtonStyle

		#region UIRole

		public virtual Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				return null == manager ? null : StyleUtils.GetRole( manager, StyleUtils.Role.MenuItem );
			}
		}

		#endregion //UIRole

		#region Sizes

		// The size the item needs, measured once until the item is made dirty.
		internal Size CachedSize
		{
			get
			{
				if ( this.cachedSize.IsEmpty )
					this.cachedSize = this.CalculateSize( );

				return this.cachedSize;
			}
		}

		internal void DirtyCachedSize( )
		{
			this.cachedSize = Size.Empty;
			this.shortcutTextWidth = -1;
		}

		// True when the item can be resized with the menu (e.g. a gallery).
		internal virtual bool AllowResize
		{
			get { return false; }
		}

		internal virtual Size MinimumSize
		{
			get { return this.CachedSize; }
		}

		internal virtual Size MaximumSize
		{
			get { return this.CachedSize; }
		}

		internal virtual Size PreferredMinimumSize
		{
			get { return this.MinimumSize; }
		}

		internal virtual Size PreferredSize
		{
			get { return this.CachedSize; }
		}

		internal virtual int GetRequiredHeight( int width )
		{
			return this.CachedSize.Height;
		}

		#endregion //Sizes

		#region AccessibilityObject

		internal AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
					this.accessibilityObject = this.CreateAccessibilityInstance( );

				return this.accessibilityObject;
			}
		}

		#endregion //AccessibilityObject

		#region AutomationProviderStub

		internal MenuItemBaseUiaProviderStub AutomationProviderStub
		{
			get
			{
				if ( null == this.automationProviderStub )
					this.automationProviderStub = new MenuItemBaseUiaProviderStub( this );

				return this.automationProviderStub;
			}
		}

		#endregion //AutomationProviderStub

		#endregion //Properties

		#region Methods

		#region Activate / Deactivate

		// Makes the item the active item of its menu.
		protected internal virtual void Activate( )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null == agent || !this.CanActivate )
				return;

			agent.OnMenuItemActivated( this );
			this.InvalidateItem( );
		}

		protected internal virtual void Deactivate( )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null != agent )
				agent.OnMenuItemDeactivated( this );

			this.InvalidateItem( );
		}

		internal void InvalidateItem( )
		{
			if ( null != this.UIElement )
				this.UIElement.Invalidate( );
		}

		#endregion //Activate / Deactivate

		#region PerformClick

		// Clicks the item as the mouse does: a popup item opens its submenu; any other item closes the menus
		// (when it should) and performs its action.
		internal void PerformClick( )
		{
			if ( !this.Enabled )
				return;

			if ( this.IsPopup )
			{
				this.DropDown( false, false, true );
				return;
			}

			UltraToolbarsManager manager = this.ToolbarsManager;
			bool close = this.CloseAllMenusWhenClicked && ( null == this.Tool || this.Tool.ClosesApplicationMenuOnToolClick );

			if ( close && null != manager )
			{
				manager.PopupManager.CloseAllPopups( );

				// the click ends the key mode the menu was opened in (Alt, then the menu's letter), as a click on a toolbar's tool does
				if ( manager.KeyboardMode )
					manager.ClearCapture( );
			}

			MenuAgentBase agent = this.MenuAgent;

			this.OnClick( );

			// A menu that stays open shows the item's new state.
			if ( !close && null != agent && null != agent.PopupControl )
			{
				agent.GetMenuItems( this ).DirtyCachedSizes( );
				agent.PopupControl.ControlElement.DirtyChildElements( true );
			}
		}

		#endregion //PerformClick

		#region ProcessEnterKey

		protected internal virtual bool ProcessEnterKey( )
		{
			if ( !this.Enabled )
				return false;

			this.PerformClick( );
			return true;
		}

		#endregion //ProcessEnterKey

		#region DoDefaultAction

		internal virtual void DoDefaultAction( )
		{
			this.PerformClick( );
		}

		#endregion //DoDefaultAction

		#region IncrementClickCount

		// Counts a click for the personalized menus; returns the new count.
		protected internal virtual int IncrementClickCount( )
		{
			return 0;
		}

		#endregion //IncrementClickCount

		#region IsSameMenuItem

		internal virtual bool IsSameMenuItem( MenuItemBase menuItem )
		{
			if ( null == menuItem )
				return false;

			if ( menuItem == this )
				return true;

			return null != this.Tool && menuItem.GetType( ) == this.GetType( ) && menuItem.Tool == this.Tool;
		}

		#endregion //IsSameMenuItem

		#region IsMnemonic

		// True when the character is the item's mnemonic.
		internal bool IsMnemonic( char charCode )
		{
			string text = this.Text;

			if ( string.IsNullOrEmpty( text ) || !this.Enabled )
				return false;

			char mnemonic = Utilities.GetFirstMnemonicChar( text );

			return mnemonic != '\0' && char.ToUpper( mnemonic ) == char.ToUpper( charCode );
		}

		#endregion //IsMnemonic

		#region DropDown

		// Opens the submenu of a popup item to the right of the item's element.
		internal void DropDown( bool delay, bool closeIfAlreadyOpen, bool autocloseDropdown )
		{
			UIElement element = this.UIElement;

			if ( !this.IsPopup || null == element || null == element.Control )
				return;

			Control owningControl = element.Control;
			Rectangle exclusionRect = owningControl.RectangleToScreen( element.Rect );

			this.DropDown( owningControl, new Point( exclusionRect.Right, exclusionRect.Top ), exclusionRect,
				DropDownPosition.RightOfExclusionArea, delay, closeIfAlreadyOpen, false, autocloseDropdown );
		}

		protected internal virtual void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
			PopupToolBase popupTool = this.PopupToolOfItem;

			if ( null == popupTool || !this.Enabled )
				return;

			popupTool.MenuAgent.DropDown( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown );
		}

		#endregion //DropDown

		#region CloseDropDown

		protected internal virtual void CloseDropDown( bool delay )
		{
			PopupToolBase popupTool = this.PopupToolOfItem;

			if ( null != popupTool && popupTool.IsMenuAgentCreated )
				popupTool.MenuAgent.CloseDropDown( delay );
		}

		#endregion //CloseDropDown

		#region RepositionDropDown

		protected internal virtual void RepositionDropDown( Point newLocation, Rectangle newExclusionRect )
		{
			PopupToolBase popupTool = this.PopupToolOfItem;

			if ( null != popupTool && popupTool.IsMenuAgentCreated )
				popupTool.MenuAgent.RepositionDropDown( newLocation, newExclusionRect );
		}

		#endregion //RepositionDropDown

		#region GetImage

		// The image shown in the item's image column, or null.
		internal virtual Image GetImage( )
		{
			return null;
		}

		#endregion //GetImage

		#region ResolveAppearance

		protected internal virtual void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null == manager )
				return;

			MenuAgentBase agent = this.MenuAgent;
			manager.ResolvePopupItemAppearance( null != agent ? agent.PopupTool : null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this );
		}

		#endregion //ResolveAppearance

		#region Text measuring

		protected internal virtual Size GetTextSize( )
		{
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

			this.ResolveAppearance( ref appearance, ref requestedProps, false );

			return this.GetTextSize( ref appearance );
		}

		protected internal virtual Size GetTextSize( ref AppearanceData appearance )
		{
			return this.MeasureString( ref appearance, null, this.Text );
		}

		// Measures the text (mnemonic markers excluded) in the font of the appearance, or in the given font
		// when one is passed.
		internal Size MeasureString( ref AppearanceData appearance, Font font, string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				text = " ";

			TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;

			if ( null != font )
				return TextRenderer.MeasureText( text, font, Size.Empty, flags );

			using ( Font created = DrawUtility.CreateFont( ref appearance, PopupMenuItemUIElement.GetMenuBaseFont( this.ToolbarsManager ) ) )
			{
				return TextRenderer.MeasureText( text, created, Size.Empty, flags );
			}
		}

		#endregion //Text measuring

		#region CalculateSize

		// Measures the item: image column, caption, shortcut and submenu arrow side by side.
		protected virtual Size CalculateSize( )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null == agent )
				return new Size( 1, 1 );

			PopupMenuMetrics metrics = agent.Metrics;
			Size textSize = this.GetTextSize( );
			Size imageSize = agent.GetImageSize( this );

			int width = metrics.MenuitemImagePaddingLeft + imageSize.Width + metrics.MenuitemImagePaddingRight
				+ metrics.MenuitemTextPaddingLeft + textSize.Width + metrics.MenuitemArrowAreaWidth + 2 * metrics.MenuItemBorderThickness;

			int shortcutWidth = this.ShortcutTextWidth;

			if ( shortcutWidth > 0 )
				width += ShortcutGap + shortcutWidth;

			// an editor tool shows its edit box after the caption
			if ( this.Tool is TextEditorToolBase )
				width += ShortcutGap + ( (TextEditorToolBase)this.Tool ).Width;

			if ( agent.ShouldShowAddRemoveCheckColumn( this ) )
				width += this.ToolbarsManager.CheckMarkElementSize.Width + 2;

			int height = Math.Max( imageSize.Height, textSize.Height )
				+ 2 * ( metrics.MenuitemPaddingTopBottom + metrics.MenuItemBorderThickness );

			return new Size( width, height );
		}

		#endregion //CalculateSize

		#region GetMenuUIElement

		// Returns the element for the item, reusing the previous element when it fits.
		internal UIElement GetUIElement( UIElement parentElement, UIElement previousElement )
		{
			UIElement element = this.GetMenuUIElement( parentElement, previousElement );
			this.uiElement = element;
			return element;
		}

		protected virtual UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
		{
			PopupMenuItemUIElement element = previousElement as PopupMenuItemUIElement;

			if ( null == element || element.GetType( ) != typeof( PopupMenuItemUIElement ) )
				element = new PopupMenuItemUIElement( parentElement, this );

			element.InitializeElement( this, parentElement );
			return element;
		}

		protected internal virtual Type GetMenuUIElementType( )
		{
			return typeof( PopupMenuItemUIElement );
		}

		#endregion //GetMenuUIElement

		#region CreateAccessibilityInstance

		protected internal virtual AccessibleObject CreateAccessibilityInstance( )
		{
			return new MenuItemAccessibleObject( this );
		}

		#endregion //CreateAccessibilityInstance

		#endregion //Methods

		#region IProcessMnemonic Members

		bool IProcessMnemonic.IsActive
		{
			get { return this.IsActive; }
		}

		bool IProcessMnemonic.Activate( )
		{
			if ( null == this.MenuAgent || !this.CanActivate )
				return false;

			this.MenuAgent.ActivateMenuItem( this );
			return this.IsActive;
		}

		bool IProcessMnemonic.ProcessMnemonic( )
		{
			if ( !this.Enabled )
				return false;

			this.PerformClick( );
			return true;
		}

		#endregion //IProcessMnemonic Members

		#region MenuItemAccessibleObject

		// Accessible object of a menu item: its name, role, bounds and state, and its default action clicks
		// it.
		internal class MenuItemAccessibleObject : AccessibleObjectWrapper
		{
			private MenuItemBase menuItem;

			internal MenuItemAccessibleObject( MenuItemBase menuItem )
			{
				this.menuItem = menuItem;
			}

			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.menuItem.UIElement;

					if ( null == element || null == element.Control )
						return Rectangle.Empty;

					return element.Control.RectangleToScreen( element.Rect );
				}
			}

			public override string Name
			{
				get { return Utilities.StripMnemonics( this.menuItem.Text ); }
				set { }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.MenuItem; }
			}

			public override string DefaultAction
			{
				get { return this.menuItem.DefaultAction; }
			}

			public override string KeyboardShortcut
			{
				get { return this.menuItem.ShortcutText; }
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.Focusable | AccessibleStates.Selectable;

					if ( !this.menuItem.Enabled )
						state |= AccessibleStates.Unavailable;

					if ( this.menuItem.IsActive )
						state |= AccessibleStates.Focused | AccessibleStates.Selected | AccessibleStates.HotTracked;

					if ( this.menuItem.IsCheckedAsVisible )
						state |= AccessibleStates.Checked;

					if ( this.menuItem.IsPopup )
						state |= AccessibleStates.HasPopup | ( this.menuItem.IsOpen ? AccessibleStates.Expanded : AccessibleStates.Collapsed );

					if ( null == this.menuItem.UIElement )
						state |= AccessibleStates.Invisible;

					return state;
				}
			}

			public override AccessibleObject Parent
			{
				get
				{
					MenuAgentBase agent = this.menuItem.MenuAgent;

					if ( null != agent && null != agent.PopupControl )
						return agent.PopupControl.AccessibilityObject;

					return null;
				}
			}

			public override void DoDefaultAction( )
			{
				this.menuItem.DoDefaultAction( );
			}

			public override void Select( AccessibleSelection flags )
			{
				if ( ( flags & ( AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection ) ) != 0 && null != this.menuItem.MenuAgent )
					this.menuItem.MenuAgent.ActivateMenuItem( this.menuItem );
			}
		}

		#endregion //MenuItemAccessibleObject

		#region MenuItemBaseUiaProviderStub

		// Automation stub of a menu item; its parent is the stub of the item collection.
		internal class MenuItemBaseUiaProviderStub : FragmentUIAProviderStub
		{
			internal MenuItemBaseUiaProviderStub( MenuItemBase menuItem )
				: base( menuItem )
			{
			}

			internal MenuItemBase MenuItem
			{
				get { return this.Context as MenuItemBase; }
			}

			protected override string CreateAutomationId( )
			{
				string name = this.GetDefaultName( );
				return string.IsNullOrEmpty( name ) ? "MenuItem" : name;
			}

			protected override string GetDefaultName( )
			{
				return Utilities.StripMnemonics( this.MenuItem.Text );
			}

			public override Rectangle GetBoundingRectangle( )
			{
				UIElement element = this.MenuItem.UIElement;

				return null != element && null != element.Control
					? element.Control.RectangleToScreen( element.Rect )
					: Rectangle.Empty;
			}

			public override ControlType GetControlType( )
			{
				return ControlType.MenuItem;
			}

			protected override bool GetIsEnabled( )
			{
				return this.MenuItem.Enabled;
			}

			protected override Control GetMarshallingControl( )
			{
				MenuAgentBase agent = this.MenuItem.MenuAgent;
				return null != agent ? agent.PopupControl : null;
			}

			public override IRawElementProviderFragment GetParent( )
			{
				MenuItemsCollection collection = this.MenuItem.ParentCollection;
				return null != collection ? collection.AutomationProviderStub.Provider : null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot( )
			{
				IRawElementProviderFragment parent = this.GetParent( );
				return null != parent ? parent.FragmentRoot : null;
			}

			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList( )
			{
				return new List<FragmentUIAProviderStub>( );
			}
		}

		#endregion //MenuItemBaseUiaProviderStub
	}
}
