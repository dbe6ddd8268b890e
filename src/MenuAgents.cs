using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region MenuItemMenuAgentBase

	// Base class of the agents whose popup lists menu items: it builds the items before each drop down
	// (PopulateMenuItems), shows them in a PopupMenuControl and stops scrolling at the last item.
	internal abstract partial class MenuItemMenuAgentBase : MenuAgentBase
	{
		protected MenuItemMenuAgentBase( UltraToolbarsManager toolbarsManager )
			: base( toolbarsManager )
		{
		}

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null == manager ? null : StyleUtils.GetRole( manager, StyleUtils.Role.Menu );
			}
		}

		protected internal override PopupControlBase GetPopupControl( )
		{
			PopupMenuControl control = new PopupMenuControl( this );
			control.Size = this.CalculateRequiredDropDownSize( );
			return control;
		}

		protected internal override void ResolveMenuAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context )
		{
			this.ToolbarsManager.ResolvePopupAppearance( this.PopupTool, this.UIRole, ref appearance, ref requestedProps );
		}

		protected internal override ImageList GetImageList( object context )
		{
			return this.ToolbarsManager.ImageListMenuResolved;
		}

		// A menu can be resized when one of its shown items can.
		protected internal override bool AllowResize
		{
			get
			{
				foreach ( MenuItemBase item in this.MenuItems )
				{
					if ( item.AllowResize && ( !this.HideNonRecentlyUsedItems || item.RecentlyUsed ) )
						return true;
				}

				return false;
			}
		}

		protected internal override bool IsMenuAnimationActive
		{
			get { return this.ToolbarsManager.MenuAnimationStyle != MenuAnimationStyle.None; }
		}

		// Builds the items shown by the menu; called before each drop down.
		protected virtual void PopulateMenuItems( )
		{
		}

		// The items are built first, so a menu with nothing to show does not drop down.
		protected internal override bool OkToDropDown
		{
			get
			{
				this.PopulateMenuItems( );
				return base.OkToDropDown;
			}
		}

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			base.BeforeDropDown( ref cancel );

			if ( cancel )
				return;

			// Each opening starts with no item active.
			if ( null != this.ActiveMenuItem )
				this.ActiveMenuItem.Deactivate( );

			this.ActiveMenuItem = null;
			this.RefreshMenuItems( );
		}

		// Builds the items again and measures them anew.
		internal void RefreshMenuItems( )
		{
			this.PopulateMenuItems( );
			this.MenuItems.DirtyCachedSizes( );
		}

		protected internal override void AfterDropDown( )
		{
			base.AfterDropDown( );
			MenuAnimator.Animate( this );
		}

		// Does not scroll down once the last item is shown.
		internal override void DoScroll( bool scrollDown, bool selectableItemsOnly, object context )
		{
			if ( scrollDown )
			{
				MenuItemsCollection items = this.GetMenuItems( context );
				MenuItemBase last = items.GetLastMenuItem( false, this.HideNonRecentlyUsedItems );

				if ( null == last || this.GetLastItemIndex( context ) >= last.Index )
				{
					if ( !( context is MenuItemBase ) )
						this.StopScroll( context );

					return;
				}
			}

			base.DoScroll( scrollDown, selectableItemsOnly, context );
		}

		// Reuses the items of the tools that were shown before, and makes items for the others.
		protected void PopulateToolMenuItems( IEnumerable<ToolBase> tools, Predicate<ToolBase> isShown, MenuItemsCollection menuItems = null )
		{
			menuItems = menuItems ?? this.MenuItems;
			MenuItemBase[] oldItems = menuItems.ToArray( );
			menuItems.Clear( );

			foreach ( ToolBase tool in tools )
			{
				if ( !isShown( tool ) )
					continue;

				if ( tool is MdiWindowListTool )
				{
					( (MdiWindowListTool)tool ).AddMenuItems( menuItems );
					continue;
				}

				// a list tool stands on a menu as its items, the selected one checked
				if ( tool is ListTool )
				{
					ListTool list = (ListTool)tool;

					foreach ( ListToolItem listItem in list.ListToolItems )
						menuItems.Add( new MdiWindowListMenuItem( listItem.Text, listItem.Index == 0 && list.IsFirstInGroupResolved, listItem.Index == list.SelectedItemIndex, () => list.OnItemClick( listItem ) ) );

					continue;
				}

				MenuItemBase item = ExtractExistingMenuItem( tool, oldItems ) ?? this.CreateToolMenuItem( tool );
				menuItems.Add( item );
			}
		}

		// The item that stands for a tool in this agent's menu.
		protected virtual MenuItemBase CreateToolMenuItem( ToolBase tool )
		{
			return new ToolMenuItem( tool );
		}
	}

	#endregion //MenuItemMenuAgentBase

	#region PopupMenuAgent

	// The agent of a PopupMenuTool: its menu shows the tool's visible tools.
	internal partial class PopupMenuAgent : MenuItemMenuAgentBase
	{
		private PopupMenuTool popupMenuTool;

		internal PopupMenuAgent( PopupMenuTool popupMenuTool )
			: base( popupMenuTool.ToolbarsManager )
		{
			this.popupMenuTool = popupMenuTool;
		}

		internal PopupMenuTool PopupMenuTool
		{
			get { return this.popupMenuTool; }
		}

		protected internal override PopupToolBase PopupTool
		{
			get { return this.popupMenuTool; }
		}

		protected internal override bool OkToDropDown
		{
			get { return this.popupMenuTool.EnabledResolved && base.OkToDropDown; }
		}

		private bool IsToolShown( ToolBase tool )
		{
			if ( !tool.VisibleResolved )
				return false;

			return !this.EnforceIsVisibleOnMenus || tool.IsVisibleOnMenu( this.popupMenuTool );
		}

		protected override void PopulateMenuItems( )
		{
			this.PopulateToolMenuItems( this.popupMenuTool.Tools, this.IsToolShown );

			// at design time the New Tool place holder stands after the tools
			if ( null != this.popupMenuTool.Tools.NewToolPlaceHolder )
				this.MenuItems.Add( new ToolMenuItem( this.popupMenuTool.Tools.NewToolPlaceHolder ) );
		}

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			cancel = this.popupMenuTool.OnBeforeToolDropdown( );

			if ( !cancel )
				base.BeforeDropDown( ref cancel );
		}

		protected internal override void AfterDropDown( )
		{
			base.AfterDropDown( );
			this.popupMenuTool.OnAfterToolDropdown( );
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			bool wasOpen = null != this.PopupControl;

			base.OnPopupClosed( sender, e );

			if ( wasOpen )
				this.popupMenuTool.OnAfterToolCloseup( );
		}
	}

	#endregion //PopupMenuAgent

	#region PopupToolAgentBase

	// Base class of the agents of popup tools that show something other than menu items (for example a
	// control). They report their closing to the popup manager themselves.
	internal abstract partial class PopupToolAgentBase : MenuAgentBase
	{
		protected PopupToolAgentBase( UltraToolbarsManager toolbarsManager )
			: base( toolbarsManager )
		{
		}

		// The control the popup was dropped down from.
		internal Control SourceControl
		{
			get { return this.OwningControlForDropDown; }
		}

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null == manager ? null : StyleUtils.GetRole( manager, StyleUtils.Role.Menu );
			}
		}

		protected internal override void ResolveMenuAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context )
		{
			this.ToolbarsManager.ResolvePopupAppearance( this.PopupTool, this.UIRole, ref appearance, ref requestedProps );
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.PopupManager.PopupClosed( this, this.PopupTool );

			base.OnPopupClosed( sender, e );
		}
	}

	#endregion //PopupToolAgentBase

	#region PopupControlContainerAgent

	// The agent of a popup control container tool: it drops the tool's control down, sized to the control,
	// and gives the control back when the popup closes.
	internal partial class PopupControlContainerAgent : PopupToolAgentBase
	{
		private PopupControlContainerToolBase tool;

		internal PopupControlContainerAgent( PopupControlContainerToolBase tool )
			: base( tool.ToolbarsManager )
		{
			this.tool = tool;
		}

		protected internal override PopupToolBase PopupTool
		{
			get { return this.tool; }
		}

		protected internal override TearawayToolBase TearawayTool
		{
			get { return this.tool; }
		}

		protected internal override Control ContainedControl
		{
			get { return this.tool.PopupControlResolved; }
		}

		protected internal override bool IsControlContainer
		{
			get { return true; }
		}

		protected internal override bool OkToDropDown
		{
			get { return null != this.ContainedControl && !this.ContainedControl.IsDisposed && this.tool.EnabledResolved; }
		}

		protected internal override bool CanResize
		{
			get { return false; }
		}

		// The user can resize the popup of a control container tool; the control fills it.
		protected internal override bool AllowResize
		{
			get { return this.tool is PopupControlContainerTool; }
		}

		// Height of the resize grip under the control of a resizable popup.
		internal int ResizeHandleHeight
		{
			get { return this.AllowResizeResolved ? this.ToolbarsManager.AdjustHeightForTouchMode( 11, false ) : 0; }
		}

		protected internal override PopupControlBase GetPopupControl( )
		{
			PopupControlContainerControl popup = new PopupControlContainerControl( this );
			popup.Size = this.CalculateRequiredDropDownSize( );
			popup.HostContainedControl( );
			return popup;
		}

		// The contained control's size plus the popup's borders.
		internal override void CalculateRequiredDropDownSize( out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
			Control control = this.ContainedControl;
			Size size = null != control ? control.Size : new Size( 20, 20 );
			UIElementBorderWidths borders = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

			size.Width += borders.Left + borders.Right;
			size.Height += borders.Top + borders.Bottom + this.ResizeHandleHeight;

			minSize = preferredMinSize = preferredSize = maxSize = size;

			if ( this.AllowResizeResolved )
			{
				minSize = preferredMinSize = new Size( 24, 24 + this.ResizeHandleHeight );
				maxSize = new Size( short.MaxValue, short.MaxValue );
			}
		}

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			cancel = this.tool.OnBeforeToolDropdown( );

			if ( !cancel )
				base.BeforeDropDown( ref cancel );
		}

		protected internal override void AfterDropDown( )
		{
			base.AfterDropDown( );

			Control control = this.ContainedControl;

			if ( null != control && control.CanFocus )
				control.Focus( );

			this.tool.OnAfterToolDropdown( );
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			bool wasOpen = null != this.PopupControl;

			// The contained control belongs to the tool: it must not be disposed with the popup.
			PopupControlContainerControl popup = this.PopupControl as PopupControlContainerControl;

			if ( null != popup )
				popup.ReleaseContainedControl( );

			base.OnPopupClosed( sender, e );

			if ( wasOpen )
				this.tool.OnAfterToolCloseup( );
		}

		// Repaints the menu item of the tool when the tool sits on a menu.
		internal void InvalidateParentMenuItem( bool update )
		{
			if ( !this.tool.OwnerIsMenuInternal || !this.tool.OwningMenuInternal.IsMenuAgentCreated )
				return;

			MenuItemBase item = this.tool.OwningMenuInternal.MenuAgent.GetMenuItemFromTool( this.tool );

			if ( null != item && null != item.UIElement )
				item.UIElement.Invalidate( update );
		}
	}

	// The popup of a popup control container: the contained control fills it inside its border.
	internal partial class PopupControlContainerControl : PopupControlBase
	{
		private PopupMenuControlUIElement mainElement;
		private Control hostedControl;
		private Control hostedControlParent;

		internal PopupControlContainerControl( PopupControlContainerAgent agent )
			: base( agent )
		{
		}

		protected internal override ControlUIElementBase GetControlUIElement( )
		{
			if ( null == this.mainElement )
				this.mainElement = new PopupMenuControlUIElement( this );

			return this.mainElement;
		}

		internal void HostContainedControl( )
		{
			Control control = this.MenuAgent.ContainedControl;

			if ( null == control )
				return;

			this.hostedControl = control;
			this.hostedControlParent = control.Parent;
			this.Controls.Add( control );
			control.Visible = true;
			this.LayoutHostedControl( );
		}

		internal void ReleaseContainedControl( )
		{
			if ( null == this.hostedControl )
				return;

			Control control = this.hostedControl;
			this.hostedControl = null;
			this.Controls.Remove( control );
			control.Visible = false;

			if ( null != this.hostedControlParent && !this.hostedControlParent.IsDisposed )
				this.hostedControlParent.Controls.Add( control );
		}

		private void LayoutHostedControl( )
		{
			if ( null == this.hostedControl )
				return;

			UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( this.MenuAgent.DropDownBorderStyle, this.MenuAgent.DropDownBorderSides );
			Rectangle rect = this.ClientRectangle;
			rect.Height -= ( (PopupControlContainerAgent)this.MenuAgent ).ResizeHandleHeight;

			this.hostedControl.Bounds = new Rectangle( rect.X + borders.Left, rect.Y + borders.Top,
				Math.Max( 0, rect.Width - borders.Left - borders.Right ), Math.Max( 0, rect.Height - borders.Top - borders.Bottom ) );
		}

		protected override void OnLayout( LayoutEventArgs levent )
		{
			base.OnLayout( levent );
			this.LayoutHostedControl( );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				this.ReleaseContainedControl( );

			base.Dispose( disposing );
		}
	}

	#endregion //PopupControlContainerAgent

	#region QuickCustomizeAgentBase

	// Base class of the agents of a toolbar's quick customize tool.
	internal abstract partial class QuickCustomizeAgentBase : MenuItemMenuAgentBase
	{
		private QuickCustomizeTool quickCustomizeTool;

		protected QuickCustomizeAgentBase( QuickCustomizeTool quickCustomizeTool )
			: base( quickCustomizeTool.ToolbarsManager )
		{
			this.quickCustomizeTool = quickCustomizeTool;
		}

		internal QuickCustomizeTool QuickCustomizeTool
		{
			get { return this.quickCustomizeTool; }
		}

		protected internal override PopupToolBase PopupTool
		{
			get { return this.quickCustomizeTool; }
		}

		protected internal override bool HideNonRecentlyUsedItems
		{
			get { return false; }
		}
	}

	#endregion //QuickCustomizeAgentBase

	#region QuickCustomizeAgent

	// The menu of the quick customize tool: the toolbar's tools that did not fit on it, then the "Add or
	// Remove Buttons" item.
	internal partial class QuickCustomizeAgent : QuickCustomizeAgentBase
	{
		private AddRemoveButtonsMenuItem addRemoveButtonsItem;

		internal QuickCustomizeAgent( QuickCustomizeTool quickCustomizeTool )
			: base( quickCustomizeTool )
		{
		}

		// A visible tool of the toolbar with no element on it was left off for lack of room.
		private bool IsBumpedTool( ToolBase tool )
		{
			return tool != this.QuickCustomizeTool && tool.VisibleResolved && null == tool.UIElement;
		}

		protected override void PopulateMenuItems( )
		{
			UltraToolbarBase toolbar = this.QuickCustomizeTool.Toolbar;

			if ( null != toolbar )
				this.PopulateToolMenuItems( toolbar.Tools, this.IsBumpedTool );
			else
				this.MenuItems.Clear( );

			if ( null == this.addRemoveButtonsItem )
				this.addRemoveButtonsItem = new AddRemoveButtonsMenuItem( this.QuickCustomizeTool );

			this.MenuItems.Add( this.addRemoveButtonsItem );
		}

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			cancel = this.QuickCustomizeTool.OnBeforeToolDropdown( );

			if ( !cancel )
				base.BeforeDropDown( ref cancel );
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			this.QuickCustomizeTool.CloseToolbarPickerMenu( );
			base.OnPopupClosed( sender, e );

			// the end arrow is no instance of a manager's tool: the closing leaves it the active tool no more
			// (its Add or Remove Buttons item made it so), and its own element is repainted
			if ( this.ToolbarsManager.ActiveTool == this.QuickCustomizeTool )
				this.ToolbarsManager.InternalSetActiveTool( null, false, true );

			if ( null != this.QuickCustomizeTool.UIElement )
				this.QuickCustomizeTool.UIElement.Invalidate( );
		}
	}

	#endregion //QuickCustomizeAgent

	#region AddRemoveButtonsAgent

	// The "Add or Remove Buttons" list: every tool of the toolbar with a check mark while it is shown
	// (clicking toggles it), then "Reset Toolbar".
	internal partial class AddRemoveButtonsAgent : QuickCustomizeAgentBase
	{
		private ResetToolbarMenuItem resetItem;

		internal AddRemoveButtonsAgent( QuickCustomizeTool quickCustomizeTool )
			: base( quickCustomizeTool )
		{
		}

		protected internal override PopupControlBase GetPopupControl( )
		{
			AddRemoveButtonsPopupControl control = new AddRemoveButtonsPopupControl( this );
			control.Size = this.CalculateRequiredDropDownSize( );
			return control;
		}

		protected internal override bool ShouldShowAddRemoveCheckColumn( object context )
		{
			return true;
		}

		protected internal override bool EnforceIsVisibleOnMenus
		{
			get { return false; }
		}

		private bool IsListedTool( ToolBase tool )
		{
			return !( tool is QuickCustomizeTool ) && tool.IsVisibleOnToolbars;
		}

		protected override void PopulateMenuItems( )
		{
			MenuItemBase[] oldItems = this.MenuItems.ToArray( );
			this.MenuItems.Clear( );

			UltraToolbarBase toolbar = this.QuickCustomizeTool.Toolbar;

			if ( null == toolbar )
				return;

			foreach ( ToolBase tool in toolbar.Tools )
			{
				if ( !this.IsListedTool( tool ) )
					continue;

				MenuItemBase item = null;

				foreach ( MenuItemBase old in oldItems )
				{
					if ( old is AddRemoveToolMenuItem && old.Tool == tool )
					{
						item = old;
						break;
					}
				}

				this.MenuItems.Add( item ?? new AddRemoveToolMenuItem( tool ) );
			}

			if ( null == this.resetItem )
				this.resetItem = new ResetToolbarMenuItem( this );

			this.MenuItems.Add( this.resetItem );
		}

	}

	// "Reset Toolbar" at the end of the "Add or Remove Buttons" list: restores the toolbar's tools as they
	// were designed.
	internal partial class ResetToolbarMenuItem : MenuItemBase
	{
		private AddRemoveButtonsAgent agent;

		internal ResetToolbarMenuItem( AddRemoveButtonsAgent agent )
		{
			this.agent = agent;
		}

		protected internal override string Text
		{
			get { return SR.GetString( "QuickCustomizeResetToolbar" ); }
		}

		protected internal override bool IsFirstInGroup
		{
			get { return true; }
		}

		protected internal override bool DisplayImage
		{
			get { return false; }
		}

		internal override bool CloseAllMenusWhenClicked
		{
			get { return true; }
		}

		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null == manager ? null : StyleUtils.GetRole( manager, StyleUtils.Role.MenuItemResetToolbar );
			}
		}

		protected override UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
		{
			ResetToolbarUIElement element = previousElement as ResetToolbarUIElement;

			if ( null == element )
				element = new ResetToolbarUIElement( parentElement, this );

			element.InitializeElement( this, parentElement );
			return element;
		}

		protected internal override Type GetMenuUIElementType( )
		{
			return typeof( ResetToolbarUIElement );
		}

		protected internal override void OnClick( )
		{
			UltraToolbar toolbar = this.agent.QuickCustomizeTool.Toolbar as UltraToolbar;

			if ( null != toolbar )
				toolbar.ResetState( );
		}
	}

	#endregion //AddRemoveButtonsAgent

	#region ToolbarListMenuAgent

	// The design time list of the toolbars: each item shows a toolbar's check mark and clicking it shows or
	// hides the toolbar.
	internal partial class ToolbarListMenuAgent : MenuItemMenuAgentBase
	{
		private Action onCloseUp;

		internal ToolbarListMenuAgent( UltraToolbarsManager toolbarsManager )
			: base( toolbarsManager )
		{
		}

		// Called once the list closes.
		internal Action OnCloseUp
		{
			get { return this.onCloseUp; }
			set { this.onCloseUp = value; }
		}

		protected internal override bool HideNonRecentlyUsedItems
		{
			get { return false; }
		}

		protected internal override bool ShouldShowAddRemoveCheckColumn( object context )
		{
			return true;
		}

		protected internal override bool ShouldShowImages( object context )
		{
			return false;
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			base.OnPopupClosed( sender, e );

			if ( null != this.onCloseUp )
				this.onCloseUp( );
		}
	}

	// One toolbar of the design time toolbar list.
	internal partial class ToolbarListMenuItem : MenuItemBase
	{
		private IUltraToolbarDesignerInfo toolbar;

		internal ToolbarListMenuItem( IUltraToolbarDesignerInfo toolbar )
		{
			this.toolbar = toolbar;
		}

		protected internal override string Text
		{
			get { return this.toolbar.Text; }
		}

		protected internal override bool IsCheckedAsVisible
		{
			get { return this.toolbar.Visible; }
		}

		protected internal override bool DisplayImage
		{
			get { return false; }
		}

		protected internal override void OnClick( )
		{
			this.toolbar.InternalSetVisible( !this.toolbar.Visible, false );
		}
	}

	#endregion //ToolbarListMenuAgent

	#region QatCustomizeMenuAgent

	// The quick access toolbar's customize menu: its tools and its context menu tools, each checked while
	// on the toolbar (a click adds or removes it), then "Show Below/Above the Ribbon".
	internal partial class QatCustomizeMenuAgent : ToolbarListMenuAgent
	{
		private readonly QatCustomizeMenuTool tool;
		private readonly List<string> listedKeys = new List<string>( );

		internal QatCustomizeMenuAgent( QatCustomizeMenuTool tool )
			: base( tool.ToolbarsManager )
		{
			this.tool = tool;
		}

		protected internal override PopupToolBase PopupTool
		{
			get { return this.tool; }
		}

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			base.OnPopupClosed( sender, e );

			// the arrow is drawn open while its menu is: its own element is repainted, as the end arrow's
			if ( null != this.tool.UIElement )
				this.tool.UIElement.Invalidate( );
		}

		protected override void PopulateMenuItems( )
		{
			QuickAccessToolbar qat = this.tool.Toolbar;
			List<ToolBase> tools = new List<ToolBase>( qat.ContextMenuTools );

			// a tool listed once stays listed, unchecked when removed, so that a click adds it back
			foreach ( string listedKey in this.listedKeys )
				if ( this.ToolbarsManager.Tools.Exists( listedKey ) )
					tools.Add( this.ToolbarsManager.Tools[ listedKey ] );
			tools.AddRange( qat.Tools );

			this.MenuItems.Clear( );
			foreach ( ToolBase listed in tools )
			{
				string key = listed.Key;
				if ( tools.IndexOf( listed ) > tools.FindIndex( t => t.Key == key ) )
					continue;
				if ( !this.listedKeys.Contains( key ) )
					this.listedKeys.Add( key );

				this.MenuItems.Add( new QatCustomizeMenuItem( listed.CaptionResolved, () => qat.Tools.Exists( key ), () => qat.AddOrRemoveToolByUser( key ), false ) );
			}

			bool above = qat.Location == QuickAccessToolbarLocation.AboveRibbon;
			this.MenuItems.Add( new QatCustomizeMenuItem( SR.GetString( above ? "QatCustomizeMenu_ShowBelow" : "QatCustomizeMenu_ShowAbove" ), () => false,
				() => qat.Location = above ? QuickAccessToolbarLocation.BelowRibbon : QuickAccessToolbarLocation.AboveRibbon, true ) );
		}
	}

	// An item of the quick access toolbar's customize menu.
	internal partial class QatCustomizeMenuItem : MenuItemBase
	{
		private readonly string text;
		private readonly Func<bool> isChecked;
		private readonly Action click;
		private readonly bool isFirstInGroup;

		internal QatCustomizeMenuItem( string text, Func<bool> isChecked, Action click, bool isFirstInGroup )
		{
			this.text = text;
			this.isChecked = isChecked;
			this.click = click;
			this.isFirstInGroup = isFirstInGroup;
		}

		protected internal override string Text
		{
			get { return this.text; }
		}

		protected internal override bool IsCheckedAsVisible
		{
			get { return this.isChecked( ); }
		}

		protected internal override bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
		}

		protected internal override bool DisplayImage
		{
			get { return false; }
		}

		internal override bool CloseAllMenusWhenClicked
		{
			get { return true; }
		}

		protected internal override void OnClick( )
		{
			this.click( );
		}
	}

	#endregion //QatCustomizeMenuAgent
}
