using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupMenuControlUIElement

	// The root element of a popup menu: the menu's border and side strip around a menu item area, and the
	// resize handle at the bottom of a resizable menu.
	public partial class PopupMenuControlUIElement : ControlUIElementBase
	{
		private PopupControlBase popupControl;

		internal PopupMenuControlUIElement( PopupControlBase popupControl )
			: base( popupControl, popupControl.ToolbarsManager )
		{
			this.popupControl = popupControl;
		}

		internal PopupControlBase PopupControl
		{
			get { return this.popupControl; }
		}

		internal MenuAgentBase MenuAgent
		{
			get { return this.popupControl.MenuAgent; }
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.popupControl.ToolbarsManager; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return null != this.MenuAgent ? this.MenuAgent.DropDownBorderStyle : UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			get { return null != this.MenuAgent ? this.MenuAgent.DropDownBorderSides : Border3DSide.All; }
		}

		public override UIRole UIRole
		{
			get { return null != this.MenuAgent ? this.MenuAgent.UIRole : null; }
		}

		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			if ( null != type && ( type == typeof( MenuAgentBase ) || type.IsSubclassOf( typeof( MenuAgentBase ) ) ) && type.IsInstanceOfType( this.MenuAgent ) )
				return this.MenuAgent;

			return base.GetContext( type, checkParentElementContexts );
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null != agent && null != agent.ToolbarsManager )
				agent.ResolveMenuAppearance( ref appearance, ref requestedProps, agent.DefaultContext );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Menu;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.MenuText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements( )
		{
			MenuAgentBase agent = this.MenuAgent;
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			if ( null == agent )
				return;

			Rectangle rect = this.RectInsideBorders;

			// The side strip runs down the left side of the whole menu.
			if ( agent.IsSideStripVisible && agent.SideStripWidth > 0 )
			{
				PopupMenuSideStripUIElement sideStrip = (PopupMenuSideStripUIElement)ExtractExistingElement( oldElements, typeof( PopupMenuSideStripUIElement ), true );

				if ( null == sideStrip )
					sideStrip = new PopupMenuSideStripUIElement( this );

				sideStrip.Rect = new Rectangle( rect.X, rect.Y, agent.SideStripWidth, rect.Height );
				this.ChildElements.Add( sideStrip );

				rect.X += agent.SideStripWidth;
				rect.Width -= agent.SideStripWidth;
			}

			// A resizable menu has its grip under the items.
			if ( agent.AllowResizeResolved )
			{
				int handleHeight = null != this.ToolbarsManager ? this.ToolbarsManager.AdjustHeightForTouchMode( 11, false ) : 11;

				PopupMenuResizeHandleUIElement handle = (PopupMenuResizeHandleUIElement)ExtractExistingElement( oldElements, typeof( PopupMenuResizeHandleUIElement ), true );

				if ( null == handle )
					handle = new PopupMenuResizeHandleUIElement( this, this.popupControl );

				handle.Rect = new Rectangle( rect.X, rect.Bottom - handleHeight, rect.Width, handleHeight );
				this.ChildElements.Add( handle );

				rect.Height -= handleHeight;
			}

			MenuItemAreaUIElement area = (MenuItemAreaUIElement)ExtractExistingElement( oldElements, typeof( MenuItemAreaUIElement ), true );

			if ( null == area )
				area = new MenuItemAreaUIElement( this, agent );

			area.Rect = rect;
			area.DirtyChildElements( false );
			this.ChildElements.Add( area );

			DisposeElements( oldElements );
		}

		internal static void DisposeElements( UIElementsCollection elements )
		{
			if ( null == elements )
				return;

			foreach ( UIElement element in elements )
			{
				if ( null != element )
					element.Dispose( );
			}
		}
	}

	#endregion //PopupMenuControlUIElement

	#region MenuItemAreaUIElement

	// The area that shows a menu's items from its first visible item down: the items with the separators
	// between groups, the scroll indicators of a menu taller than its area and the chevron of a menu that
	// hides its not recently used items.
	public partial class MenuItemAreaUIElement : UIElement
	{
		private const int ScrollItemHeight = 12;

		private MenuAgentBase menuAgent;

		internal MenuItemAreaUIElement( UIElement parent, MenuAgentBase menuAgent )
			: base( parent )
		{
			this.menuAgent = menuAgent;
			this.PrimaryContext = menuAgent;
		}

		internal MenuAgentBase MenuAgent
		{
			get { return this.menuAgent; }
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.menuAgent.ToolbarsManager; }
		}

		protected override int ChildElementArrayCapacity
		{
			get { return this.menuAgent.MenuItems.Count + 4; }
		}

		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			if ( null != type && ( type == typeof( MenuAgentBase ) || type.IsSubclassOf( typeof( MenuAgentBase ) ) ) && type.IsInstanceOfType( this.menuAgent ) )
				return this.menuAgent;

			return base.GetContext( type, checkParentElementContexts );
		}

		protected override bool ClipSelf
		{
			get { return true; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The area shows the menu's back colour: the parent resolves it.
			requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements( )
		{
			this.PositionMenuItems( this.menuAgent.MenuItems, this.menuAgent.GetFirstItemIndex( this.menuAgent.DefaultContext ) );
		}

		// Lays out the items from the first item index down, reusing the current elements.
		internal void PositionMenuItems( MenuItemsCollection menuItems, int firstItemIndex )
		{
			MenuAgentBase agent = this.menuAgent;
			PopupMenuMetrics metrics = agent.Metrics;

			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			bool hideItems = agent.HideNonRecentlyUsedItems;
			int padding = agent.IncludePaddingAroundMenuItems ? metrics.PaddingAroundMenuitem : 0;

			Rectangle rect = this.Rect;
			rect.Inflate( -padding, -padding );

			int top = rect.Y;
			int bottom = rect.Bottom;

			if ( firstItemIndex < 0 || firstItemIndex >= menuItems.Count )
				firstItemIndex = 0;

			// Items scrolled out of view have no element.
			for ( int i = 0; i < firstItemIndex; i++ )
				menuItems[ i ].UIElement = null;

			// The up indicator shows while the menu is scrolled.
			if ( firstItemIndex > 0 )
			{
				PopupMenuScrollItemUIElement up = this.ExtractScrollItem( oldElements, ScrollDirection.ScrollUp );
				up.Rect = new Rectangle( rect.X, top, rect.Width, ScrollItemHeight );
				this.ChildElements.Add( up );
				top += ScrollItemHeight;
			}

			bool hasHiddenItems = false;

			if ( hideItems )
			{
				foreach ( MenuItemBase item in menuItems )
				{
					if ( !item.RecentlyUsed )
					{
						hasHiddenItems = true;
						break;
					}
				}
			}

			// The chevron takes the bottom row of a menu that hides items.
			int chevronHeight = hasHiddenItems ? metrics.MoreItemsChevronHeight + 2 * metrics.MenuItemBorderThickness : 0;
			int itemsBottom = bottom - chevronHeight;
			bool overflow = false;
			int y = top;

			for ( int i = firstItemIndex; i < menuItems.Count; i++ )
			{
				MenuItemBase item = menuItems[ i ];

				if ( hideItems && !item.RecentlyUsed )
				{
					item.UIElement = null;
					continue;
				}

				int separatorHeight = item.IsFirstInGroupResolved ? metrics.MenuitemSeparatorHeight : 0;
				Size itemSize = item.CachedSize;
				Size itemPadding = item.Padding;
				int itemHeight = itemSize.Height + 2 * itemPadding.Height;

				if ( item.AllowResize )
					itemHeight = Math.Max( item.MinimumSize.Height, this.GetResizableItemHeight( menuItems, i, itemsBottom - y - separatorHeight ) );

				// An item that does not fit ends the list; the down indicator takes its place.
				// The first shown item is always laid out so the menu can be scrolled.
				if ( y + separatorHeight + itemHeight > itemsBottom && y > top )
				{
					overflow = true;

					for ( int j = i; j < menuItems.Count; j++ )
						menuItems[ j ].UIElement = null;

					break;
				}

				if ( separatorHeight > 0 )
				{
					PopupMenuSeparatorItemUIElement separator = (PopupMenuSeparatorItemUIElement)ExtractExistingElement( oldElements, typeof( PopupMenuSeparatorItemUIElement ), true );

					if ( null == separator )
						separator = new PopupMenuSeparatorItemUIElement( this );

					separator.Rect = new Rectangle( rect.X, y, rect.Width, separatorHeight );
					this.ChildElements.Add( separator );
					y += separatorHeight;
				}

				UIElement previous = null != item.UIElement && null != oldElements && oldElements.Contains( item.UIElement ) ? item.UIElement : null;

				if ( null == previous )
					previous = ExtractExistingElement( oldElements, item.GetMenuUIElementType( ), true );
				else
					oldElements.Remove( previous );

				UIElement element = item.GetUIElement( this, previous );

				if ( null != oldElements && oldElements.Contains( element ) )
					oldElements.Remove( element );

				element.Rect = new Rectangle( rect.X + itemPadding.Width, y + itemPadding.Height,
					rect.Width - 2 * itemPadding.Width, itemHeight - 2 * itemPadding.Height );
				element.DirtyChildElements( false );
				this.ChildElements.Add( element );

				y += itemHeight + metrics.PaddingBetweenMenuItems;
			}

			if ( overflow )
			{
				PopupMenuScrollItemUIElement down = this.ExtractScrollItem( oldElements, ScrollDirection.ScrollDown );
				down.Rect = new Rectangle( rect.X, itemsBottom - ScrollItemHeight, rect.Width, ScrollItemHeight );

				// Items under the indicator are not shown.
				for ( int i = this.ChildElements.Count - 1; i >= 0; i-- )
				{
					UIElement child = this.ChildElements[ i ];

					if ( child.Rect.Bottom <= down.Rect.Top || i == 0 )
						break;

					this.ChildElements.RemoveAt( i );

					foreach ( MenuItemBase item in menuItems )
					{
						if ( item.UIElement == child )
							item.UIElement = null;
					}

					child.Dispose( );
				}

				this.ChildElements.Add( down );
			}

			if ( hasHiddenItems )
			{
				PopupMenuChevronItemUIElement chevron = (PopupMenuChevronItemUIElement)ExtractExistingElement( oldElements, typeof( PopupMenuChevronItemUIElement ), true );

				if ( null == chevron )
					chevron = new PopupMenuChevronItemUIElement( this );

				chevron.Rect = new Rectangle( rect.X, bottom - chevronHeight, rect.Width, chevronHeight );
				this.ChildElements.Add( chevron );
			}

			PopupMenuControlUIElement.DisposeElements( oldElements );
		}

		// The height left for a resizable item: what remains after the items below it.
		private int GetResizableItemHeight( MenuItemsCollection menuItems, int index, int available )
		{
			int below = 0;

			for ( int i = index + 1; i < menuItems.Count; i++ )
			{
				MenuItemBase item = menuItems[ i ];

				if ( this.menuAgent.HideNonRecentlyUsedItems && !item.RecentlyUsed )
					continue;

				below += item.CachedSize.Height + 2 * item.Padding.Height + this.menuAgent.Metrics.PaddingBetweenMenuItems;

				if ( item.IsFirstInGroupResolved )
					below += this.menuAgent.Metrics.MenuitemSeparatorHeight;
			}

			return Math.Min( menuItems[ index ].MaximumSize.Height, available - below );
		}

		// Reuses the indicator that was in the same (top or bottom) half, so the one under the
		// mouse stays the same element while the menu scrolls.
		private PopupMenuScrollItemUIElement ExtractScrollItem( UIElementsCollection oldElements, ScrollDirection direction )
		{
			int middle = this.Rect.Y + this.Rect.Height / 2;

			for ( int i = 0; null != oldElements && i < oldElements.Count; i++ )
			{
				PopupMenuScrollItemUIElement old = oldElements[ i ] as PopupMenuScrollItemUIElement;

				if ( null != old && ( old.Rect.Y < middle ) == ( direction == ScrollDirection.ScrollUp ) )
				{
					oldElements.RemoveAt( i );
					old.InitializeElement( direction );
					return old;
				}
			}

			return new PopupMenuScrollItemUIElement( this, direction );
		}
	}

	#endregion //MenuItemAreaUIElement

	#region PopupMenuItemUIElement

	// The element of one menu item: the icon column with the image or check mark, the caption, the shortcut
	// and the arrow of a submenu. The mouse activates, opens and clicks the item.
	public partial class PopupMenuItemUIElement : UIElement
	{
		private MenuItemBase menuItem;

		internal PopupMenuItemUIElement( UIElement parent, MenuItemBase menuItem )
			: base( parent )
		{
			this.menuItem = menuItem;
			this.PrimaryContext = menuItem;
		}

		// The font menus are drawn in when no appearance sets one: the toolbars' font (ToolBase.FontResolved).
		internal static Font GetMenuBaseFont( UltraToolbarsManager manager )
		{
			Control container = null != manager ? manager.DockWithinContainer : null;
			return null != container ? container.Font : Control.DefaultFont;
		}

		internal void InitializeElement( MenuItemBase menuItem, UIElement parentElement )
		{
			this.menuItem = menuItem;
			this.PrimaryContext = menuItem;

			if ( this.Parent != parentElement )
				this.SetParent( parentElement );
		}

		internal MenuItemBase MenuItem
		{
			get { return this.menuItem; }
		}

		internal MenuAgentBase MenuAgent
		{
			get
			{
				if ( null != this.menuItem && null != this.menuItem.MenuAgent )
					return this.menuItem.MenuAgent;

				return this.GetContext( typeof( MenuAgentBase ), true ) as MenuAgentBase;
			}
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				MenuAgentBase agent = this.MenuAgent;
				return null != agent ? agent.ToolbarsManager : null;
			}
		}

		// True when the item is drawn highlighted.
		protected internal virtual bool DrawAsActive
		{
			get { return null != this.menuItem && this.menuItem.DrawAsActive; }
		}

		// True when the icon column is drawn behind the image.
		internal virtual bool DrawIconArea
		{
			get { return null != this.MenuAgent && this.MenuAgent.ToolbarsManager.IsNonOffice2000Style; }
		}

		public override bool Enabled
		{
			get { return ( null == this.menuItem || this.menuItem.Enabled ) && base.Enabled; }
			set { base.Enabled = value; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.DrawAsActive ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		public override UIRole UIRole
		{
			get { return null != this.menuItem ? this.menuItem.UIRole : null; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			bool active = this.DrawAsActive;

			if ( null != this.menuItem && null != this.ToolbarsManager )
				this.menuItem.ResolveAppearance( ref appearance, ref requestedProps, active );

			if ( active )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Highlight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = this.ToolbarsManager != null && this.ToolbarsManager.IsNonOffice2000Style ? SystemColors.MenuText : SystemColors.HighlightText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor = SystemColors.Highlight;
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}
			else
			{
				// An inactive item shows the menu's back colour.
				requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle );
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		// The element that shows the item's image in the icon column, or null when it has none.
		protected internal virtual ImageUIElementBase GetImageElement( UIElementsCollection oldElements, Rectangle rectParent )
		{
			if ( null == this.menuItem || null == this.MenuAgent || !this.menuItem.DisplayImage )
				return null;

			Image image = this.menuItem.GetImage( );

			if ( null == image )
				return null;

			ImageUIElement imageElement = (ImageUIElement)ExtractExistingElement( oldElements, typeof( ImageUIElement ), true );

			if ( null == imageElement )
				imageElement = new ImageUIElement( this, image );
			else
				imageElement.SetImage( image );

			Rectangle imageRect = this.MenuAgent.GetImageRect( this, false, VAlign.Default );

			// The check column sits left of the image.
			if ( this.MenuAgent.ShouldShowAddRemoveCheckColumn( this.menuItem ) )
			{
				int checkWidth = this.ToolbarsManager.CheckMarkElementSize.Width + 2;
				imageRect.X += checkWidth;
				imageRect.Width = Math.Max( 0, imageRect.Width - checkWidth );
			}

			Size baseSize = this.MenuAgent.GetImageBaseSize( this.menuItem );
			imageRect = DrawUtility.AlignRect( imageRect, baseSize, HAlign.Center, VAlign.Middle );

			imageElement.Rect = imageRect;
			return imageElement;
		}

		protected override void PositionChildElements( )
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			ImageUIElementBase imageElement = this.GetImageElement( oldElements, this.RectInsideBorders );

			if ( null != imageElement )
			{
				if ( null != oldElements )
					oldElements.Remove( imageElement );

				this.ChildElements.Add( imageElement );
			}

			PopupMenuControlUIElement.DisposeElements( oldElements );
		}

		// The width of the icon column.
		private int IconAreaWidth
		{
			get
			{
				MenuAgentBase agent = this.MenuAgent;

				if ( null == agent )
					return 0;

				Size imageSize = agent.GetImageSize( this.menuItem );
				int width = agent.Metrics.MenuitemImagePaddingLeft + imageSize.Width + agent.Metrics.MenuitemImagePaddingRight;

				if ( agent.ShouldShowAddRemoveCheckColumn( this.menuItem ) )
					width += agent.ToolbarsManager.CheckMarkElementSize.Width + 2;

				return width;
			}
		}

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( !this.DrawAsActive && this.DrawIconArea && null != agent )
			{
				// The icon column has its own colour; a not recently used item shown in an
				// expanded menu uses the expanded colour.
				bool expanded = null != this.menuItem && !this.menuItem.RecentlyUsed;
				AppearanceData iconArea = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle;
				agent.ResolveIconAreaAppearance( ref iconArea, ref flags, expanded );

				if ( !iconArea.BackColor.IsEmpty )
				{
					Rectangle iconRect = this.Rect;
					iconRect.Width = Math.Min( iconRect.Width, this.IconAreaWidth );
					DrawUtility.DrawBackColor( this, drawParams.Graphics, ref iconArea, iconRect, drawParams.InvalidRect, true );
				}

				return;
			}

			base.DrawBackColor( ref drawParams );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null == this.menuItem || null == agent )
				return;

			PopupMenuMetrics metrics = agent.Metrics;
			Rectangle rect = this.RectInsideBorders;
			Graphics g = drawParams.Graphics;
			Color textColor = drawParams.TextColor;
			int iconWidth = this.IconAreaWidth;

			// The check mark of a checked item (or of an item of a check column).
			if ( this.menuItem.IsCheckedAsVisible && ( this.menuItem.DrawStateUsingCheckmark || agent.ShouldShowAddRemoveCheckColumn( this.menuItem ) || null == this.menuItem.GetImage( ) ) )
			{
				Size checkSize = agent.ToolbarsManager.CheckMarkElementSize;
				Rectangle checkRect = new Rectangle( rect.X + metrics.MenuitemImagePaddingLeft, rect.Y + ( rect.Height - checkSize.Height ) / 2, checkSize.Width, checkSize.Height );
				Image check = agent.ToolbarsManager.CheckMarkBitmap;
				g.DrawImage( check, DrawUtility.AlignRect( checkRect, check.Size, HAlign.Center, VAlign.Middle ) );
			}
			else if ( this.menuItem.IsCheckedAsVisible )
			{
				// A checked item with an image gets a frame around the image.
				Rectangle frame = agent.GetImageRect( this, false, VAlign.Default );
				frame.Width = Math.Max( 1, frame.Width - 1 );
				frame.Height = Math.Max( 1, frame.Height - 1 );

				using ( Pen pen = new Pen( SystemColors.Highlight ) )
					g.DrawRectangle( pen, frame );
			}

			using ( Font font = drawParams.CreateFont( ) )
			{
				int textLeft = rect.X + iconWidth + metrics.MenuitemTextPaddingLeft;
				int arrowWidth = metrics.MenuitemArrowAreaWidth;
				Rectangle textRect = new Rectangle( textLeft, rect.Y, Math.Max( 0, rect.Right - arrowWidth - textLeft ), rect.Height );
				TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;

				TextRenderer.DrawText( g, this.menuItem.Text, font, textRect, textColor, flags );

				// an editor tool's edit box with its text
				if ( this.menuItem.Tool is TextEditorToolBase )
				{
					Rectangle edit = this.EditorRect;
					g.FillRectangle( SystemBrushes.Window, edit );
					g.DrawRectangle( SystemPens.ControlDark, edit.X, edit.Y, edit.Width - 1, edit.Height - 1 );
					TextRenderer.DrawText( g, ( (TextEditorToolBase)this.menuItem.Tool ).Text, font, Rectangle.Inflate( edit, -3, 0 ), SystemColors.WindowText, flags | TextFormatFlags.NoPrefix );
				}

				string shortcut = this.menuItem.ShortcutText;

				if ( !string.IsNullOrEmpty( shortcut ) )
					TextRenderer.DrawText( g, shortcut, font, textRect, textColor, flags | TextFormatFlags.Right | TextFormatFlags.NoPrefix );
			}

			// The arrow of an item that opens a submenu.
			if ( this.menuItem.IsPopup )
			{
				int cx = rect.Right - metrics.MenuitemArrowAreaWidth / 2;
				int cy = rect.Y + rect.Height / 2;

				using ( SolidBrush brush = new SolidBrush( textColor ) )
				{
					g.FillPolygon( brush, new Point[] { new Point( cx - 2, cy - 4 ), new Point( cx + 2, cy ), new Point( cx - 2, cy + 4 ) } );
				}
			}
		}

		// Where an editor tool of the menu shows its edit box: before the arrow area, as wide as the tool's edit area.
		internal Rectangle EditorRect
		{
			get
			{
				Rectangle rect = this.RectInsideBorders;
				int right = rect.Right - ( null != this.MenuAgent ? this.MenuAgent.Metrics.MenuitemArrowAreaWidth : 0 );
				int width = this.menuItem.Tool is TextEditorToolBase ? ( (TextEditorToolBase)this.menuItem.Tool ).Width : 0;

				return Rectangle.FromLTRB( right - width, rect.Top + 1, right, rect.Bottom - 1 );
			}
		}

		// the insertion mark of a tool dragged into the menu, as on a toolbar
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager && manager.Customizing && null != this.menuItem )
				manager.DrawToolInsertionMark( this, this.menuItem.Tool, ref drawParams );
		}

		#region Mouse

		protected override void OnMouseEnter( )
		{
			base.OnMouseEnter( );

			MenuAgentBase agent = this.MenuAgent;

			if ( null == this.menuItem || null == agent || null == agent.ToolbarsManager )
				return;

			this.menuItem.Activate( );

			// Moving onto an item closes the other open submenus after the hover delay, and
			// keeps this item's own submenu open.
			agent.CloseOpenSubmenuTools( this.menuItem, true );

			PopupToolBase popupTool = this.menuItem.PopupToolOfItem;

			if ( null != popupTool && popupTool.IsMenuAgentCreated )
				agent.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( popupTool.MenuAgent );

			if ( this.menuItem.IsPopup && this.menuItem.Enabled && !this.menuItem.IsOpen )
				this.menuItem.DropDown( true, false, true );
		}

		protected override bool WantsMouseHoverNotification
		{
			get { return null != this.menuItem && this.menuItem.CanDisplayToolTip; }
		}

		// Hovering shows the tool tip of the item's tool when it says more than the caption.
		protected override void OnMouseHover( )
		{
			ToolBase tool = null != this.menuItem ? this.menuItem.Tool : null;
			UltraToolbarsManager manager = this.ToolbarsManager;

			// no tip over the submenu the item has dropped down
			if ( null == tool || null == manager || this.menuItem.IsOpen )
				return;

			string text = tool.ToolTipTextResolved;

			if ( !string.IsNullOrEmpty( text ) && text != Utilities.StripMnemonics( this.menuItem.Text ) )
				manager.DisplayToolTip( text );
		}

		protected override void OnMouseLeave( )
		{
			base.OnMouseLeave( );

			if ( null == this.menuItem || null == this.MenuAgent || null == this.MenuAgent.ToolbarsManager )
				return;

			if ( this.menuItem.CanDisplayToolTip )
				this.MenuAgent.ToolbarsManager.HideToolTip( );

			// Leaving a popup item before its hover delay ends cancels its drop down.
			if ( this.menuItem.IsPopup && !this.menuItem.IsOpen )
				this.MenuAgent.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( );

			if ( !this.menuItem.IsOpen && this.menuItem.IsActive )
				this.menuItem.Deactivate( );
		}

		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			// While customizing, a press customizes the item's tool as a press on a toolbar's tool does; the menu stays open.
			if ( null != manager && manager.Customizing && null != this.menuItem && null != this.menuItem.Tool )
			{
				manager.OnCustomizeToolMouseDown( this.menuItem.Tool, this.Control.PointToScreen( e.Location ), e.Button );
				this.menuItem.IsBeingCustomized = true;
				this.ControlElement.Invalidate( );
				return true;
			}

			if ( null == this.menuItem || e.Button != MouseButtons.Left )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// A click on a popup item opens its submenu at once.
			if ( this.menuItem.IsPopup && this.menuItem.Enabled && !this.menuItem.IsOpen )
				this.menuItem.DropDown( false, false, true );

			return true;
		}

		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( null == this.menuItem || e.Button != MouseButtons.Left )
				return base.OnMouseUp( e );

			// while customizing the release clicks nothing (the press opened the New Tool menu on the place holder)
			if ( !this.menuItem.IsPopup && this.Rect.Contains( e.X, e.Y ) && ( null == this.ToolbarsManager || !this.ToolbarsManager.Customizing ) )
			{
				// The click closes the menu, which disposes this popup: it runs once the mouse
				// message is done with the popup.
				Control control = this.Control;

				if ( null != control && control.IsHandleCreated )
					control.BeginInvoke( new MethodInvoker( this.menuItem.PerformClick ) );
				else
					this.menuItem.PerformClick( );
			}

			return true;
		}

		protected override void OnDoubleClick( bool adjustableArea )
		{
			// A double-click shows the hidden items of a personalized menu.
			MenuAgentBase agent = this.MenuAgent;

			if ( null != agent && agent.HideNonRecentlyUsedItems )
			{
				agent.MenuItemsActivated = false;
				agent.ShowFullMenu( MenuAgentBase.ShowFullMenusImmediately );
			}
		}

		#endregion //Mouse
	}

	#endregion //PopupMenuItemUIElement

	#region PopupMenuSpecialItemUIElement

	// Base class of the rows of a menu that are not items (scroll indicators, chevron).
	public partial class PopupMenuSpecialItemUIElement : PopupMenuItemUIElement
	{
		internal PopupMenuSpecialItemUIElement( UIElement parent )
			: base( parent, null )
		{
		}

		internal override bool DrawIconArea
		{
			get { return false; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.IsMouseOver ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.IsMouseOver && ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void OnMouseEnter( )
		{
			this.Invalidate( );
		}

		protected override void OnMouseLeave( )
		{
			this.Invalidate( );
		}

		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return true;
		}

		protected override bool OnMouseUp( MouseEventArgs e )
		{
			return true;
		}
	}

	#endregion //PopupMenuSpecialItemUIElement

	#region PopupMenuChevronItemUIElement

	// The chevron at the bottom of a personalized menu: hovering shows the hidden items after a short delay,
	// clicking shows them at once.
	public partial class PopupMenuChevronItemUIElement : PopupMenuSpecialItemUIElement
	{
		internal PopupMenuChevronItemUIElement( UIElement parent )
			: base( parent )
		{
		}

		protected override void OnMouseEnter( )
		{
			base.OnMouseEnter( );

			MenuAgentBase agent = this.MenuAgent;

			// The menu is resized to show the hidden items even after items were activated.
			if ( null != agent && null != agent.ToolbarsManager )
			{
				agent.MenuItemsActivated = false;
				agent.ShowFullMenu( agent.ShowFullMenuDelayShort );
			}
		}

		protected override bool OnMouseUp( MouseEventArgs e )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null != agent && e.Button == MouseButtons.Left )
			{
				agent.MenuItemsActivated = false;
				agent.ShowFullMenu( MenuAgentBase.ShowFullMenusImmediately );
			}

			return true;
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.RectInsideBorders;
			int cx = rect.X + rect.Width / 2;
			int cy = rect.Y + rect.Height / 2 - 3;

			using ( Pen pen = new Pen( drawParams.TextColor ) )
			{
				for ( int row = 0; row < 2; row++ )
				{
					int y = cy + row * 4;
					drawParams.Graphics.DrawLines( pen, new Point[] { new Point( cx - 3, y ), new Point( cx, y + 3 ), new Point( cx + 3, y ) } );
				}
			}
		}
	}

	#endregion //PopupMenuChevronItemUIElement

	#region PopupMenuSeparatorItemUIElement

	// The line drawn above an item that begins a group.
	public partial class PopupMenuSeparatorItemUIElement : UIElement
	{
		internal PopupMenuSeparatorItemUIElement( UIElement parent )
			: base( parent )
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle );
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			MenuAgentBase agent = this.GetContext( typeof( MenuAgentBase ), true ) as MenuAgentBase;
			Rectangle rect = this.Rect;
			int left = rect.X + 2;

			// The line starts after the icon column.
			if ( null != agent && null != agent.ToolbarsManager && agent.ToolbarsManager.IsNonOffice2000Style )
			{
				Size imageSize = agent.GetImageSize( agent.DefaultContext );
				left = rect.X + agent.Metrics.MenuitemImagePaddingLeft + imageSize.Width + agent.Metrics.MenuitemImagePaddingRight + agent.Metrics.MenuitemTextPaddingLeft;
			}

			int y = rect.Y + rect.Height / 2;

			using ( Pen dark = new Pen( SystemColors.ControlDark ) )
				drawParams.Graphics.DrawLine( dark, left, y, rect.Right - 2, y );

			using ( Pen light = new Pen( SystemColors.ControlLightLight ) )
				drawParams.Graphics.DrawLine( light, left, y + 1, rect.Right - 2, y + 1 );
		}
	}

	#endregion //PopupMenuSeparatorItemUIElement

	#region PopupMenuSideStripUIElement

	// The strip down the left side of a menu that shows the menu's side strip text, read bottom to top.
	public partial class PopupMenuSideStripUIElement : UIElement
	{
		internal PopupMenuSideStripUIElement( UIElement parent )
			: base( parent )
		{
		}

		private MenuAgentBase MenuAgent
		{
			get { return this.GetContext( typeof( MenuAgentBase ), true ) as MenuAgentBase; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			MenuAgentBase agent = this.MenuAgent;

			if ( null != agent )
				agent.ResolveSideStripAppearance( ref appearance, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			MenuAgentBase agent = this.MenuAgent;
			string text = null != agent ? agent.SideStripText : null;

			if ( string.IsNullOrEmpty( text ) )
				return;

			Rectangle rect = this.Rect;
			Graphics g = drawParams.Graphics;
			System.Drawing.Drawing2D.GraphicsState state = g.Save( );

			try
			{
				g.TranslateTransform( rect.X, rect.Bottom - agent.SideStripImagePadding );
				g.RotateTransform( -90f );

				using ( Font font = drawParams.CreateFont( ) )
				using ( SolidBrush brush = new SolidBrush( drawParams.TextColor ) )
				{
					g.DrawString( text, font, brush, new RectangleF( 0, 0, rect.Height, rect.Width ),
						new StringFormat { LineAlignment = StringAlignment.Center } );
				}
			}
			finally
			{
				g.Restore( state );
			}
		}
	}

	#endregion //PopupMenuSideStripUIElement

	#region SpecialCommandMenuItemUIElement

	// The element of a command row of a customize menu (e.g. "Reset Toolbar"): it has no image column of its
	// own.
	public partial class SpecialCommandMenuItemUIElement : PopupMenuItemUIElement
	{
		internal SpecialCommandMenuItemUIElement( UIElement parent, MenuItemBase menuItem )
			: base( parent, menuItem )
		{
		}

		protected internal override ImageUIElementBase GetImageElement( UIElementsCollection oldElements, Rectangle rectParent )
		{
			return null;
		}
	}

	#endregion //SpecialCommandMenuItemUIElement
}
