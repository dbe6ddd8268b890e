using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupManager

	// Keeps the open menus of a manager in the order they opened (a submenu after its parent): closing a
	// menu closes the menus opened from it, and keys go to the last one.
	internal partial class PopupManager : IPopupManagerDesignerInfo
	{
		private UltraToolbarsManager manager;
		private List<MenuAgentBase> openAgents = new List<MenuAgentBase>( );

		internal PopupManager( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		#region Properties

		internal bool IsAnyPopupOpen
		{
			get
			{
				this.RemoveClosedAgents( );
				return this.openAgents.Count > 0;
			}
		}

		// The menu opened last, or null.
		internal MenuAgentBase CurrentMenuAgent
		{
			get
			{
				this.RemoveClosedAgents( );
				return this.openAgents.Count > 0 ? this.openAgents[ this.openAgents.Count - 1 ] : null;
			}
		}

		#endregion //Properties

		#region PopupOpened / PopupClosed

		// Called when an agent is about to drop its popup down.
		internal void PopupOpened( MenuAgentBase agent, PopupToolBase popupTool )
		{
			if ( null == agent )
				return;

			// a tool tip shown before the menu dropped down would stay drawn over it
			this.manager.HideToolTip( );

			if ( !this.openAgents.Contains( agent ) )
				this.openAgents.Add( agent );

			PopupControlBase popup = agent.PopupControl;

			if ( null != popup && !this.manager.PopupControls.Contains( popup ) )
				this.manager.PopupControls.Add( popup );
		}

		// Called when an agent's popup closed (or failed to open): the menus opened from it close too.
		internal void PopupClosed( MenuAgentBase agent, PopupToolBase popupTool )
		{
			if ( null == agent )
				return;

			// the tool tip of an item of the closed menu would stay drawn where the menu was
			this.manager.HideToolTip( );

			int index = this.openAgents.IndexOf( agent );

			// the item of a closed submenu in its parent menu no longer draws as open
			MenuItemBase parentItem = index > 0 && null != popupTool ? this.openAgents[ index - 1 ].GetMenuItemFromTool( popupTool ) : null;

			if ( null != parentItem )
				parentItem.InvalidateItem( );

			if ( index >= 0 )
			{
				for ( int i = this.openAgents.Count - 1; i > index; i-- )
				{
					if ( i >= this.openAgents.Count )
						continue;

					MenuAgentBase child = this.openAgents[ i ];

					// A menu being dropped down replaces its sibling: it stays.
					if ( child.IsOpening )
						continue;

					this.openAgents.RemoveAt( i );
					child.CloseDropDown( false );
				}

				this.openAgents.Remove( agent );
			}

			this.manager.PopupControls.RemoveAll( delegate( PopupControlBase popup )
			{
				return popup.IsDisposed || popup.MenuAgent == agent;
			} );

			if ( this.openAgents.Count == 0 )
				this.OnAllPopupsClosed( );
		}

		// Once no menu is open, a tool of a menu (or a toolbar's menu tool a key opened, whose items need
		// not be tools, as the Window list's) is no longer the active tool, and the next menu
		// shows only its recently used items again (personalized menus).
		private void OnAllPopupsClosed( )
		{
			this.manager.HideNonRecentlyUsedItems = true;

			ToolBase activeTool = this.manager.ActiveTool;

			if ( null != activeTool && ( activeTool.OwnerIsMenuInternal || activeTool is PopupToolBase && activeTool.OwnerIsToolbarInternal ) )
				this.manager.InternalSetActiveTool( null, false, true );

			// with no key mode on, the toolbar whose menu a mnemonic opened holds the keys no more: the mnemonics reach every toolbar
			if ( !this.manager.KeyboardMode )
				this.manager.ToolOwnerWithCapture = null;
		}

		private void RemoveClosedAgents( )
		{
			for ( int i = this.openAgents.Count - 1; i >= 0; i-- )
			{
				MenuAgentBase agent = this.openAgents[ i ];

				if ( null == agent.ToolbarsManager || ( !agent.IsOpen && !agent.IsOpening ) )
					this.openAgents.RemoveAt( i );
			}
		}

		#endregion //PopupOpened / PopupClosed

		#region Close

		internal void CloseAllPopups( )
		{
			this.CloseAllPopups( false );
		}

		// Closes every open menu, last opened first; with delay, after the close-up delay.
		internal void CloseAllPopups( bool delay )
		{
			if ( !delay )
				this.manager.DropdownCloseupManager.CancelPendingDropdownRequest( );

			MenuAgentBase[] agents = this.openAgents.ToArray( );

			for ( int i = agents.Length - 1; i >= 0; i-- )
				agents[ i ].CloseDropDown( delay );

			if ( !delay )
			{
				this.openAgents.Clear( );
				this.manager.PopupControls.Clear( );
				this.OnAllPopupsClosed( );
			}
		}

		// Closes the menu opened last (Escape); its parent menu stays open.
		internal void CloseLastPopup( )
		{
			MenuAgentBase agent = this.CurrentMenuAgent;

			if ( null == agent )
				return;

			agent.CloseDropDown( false );
			this.PopupClosed( agent, agent.PopupTool );

			// Back on the parent menu, the item of the closed submenu stays active.
			MenuAgentBase parent = this.CurrentMenuAgent;

			if ( null != parent && null != agent.PopupTool )
			{
				MenuItemBase item = parent.GetMenuItemFromTool( agent.PopupTool );

				if ( null != item )
					parent.ActivateMenuItem( item );
			}
		}

		void IPopupManagerDesignerInfo.CloseAllPopups( )
		{
			this.CloseAllPopups( );
		}

		#endregion //Close

		#region ProcessKeyDown

		// Hands a key pressed while a menu is open to the menu opened last; returns true when the key was
		// used (keys are not passed on to the form while a menu is open).
		internal bool ProcessKeyDown( Keys keyData )
		{
			MenuAgentBase agent = this.CurrentMenuAgent;

			if ( null == agent )
				return false;

			Keys keyCode = keyData & Keys.KeyCode;
			KeyTipManager keyTips = this.manager.AreKeyTipsShown ? this.manager.Ribbon.KeyTipManager : null;

			// key tips shown on a menu (a key tip opened it) take the letters, digits and Back
			if ( null != keyTips && ( KeyToChar( keyCode ) != '\0' || keyCode == Keys.Back ) )
				return keyTips.ProcessKeyDown( keyData );

			switch ( keyCode )
			{
				case Keys.Escape:
					// the key tips step back to those before the menu's
					if ( null != keyTips )
						keyTips.ProcessKeyDown( keyData );

					this.CloseLastPopup( );
					return true;

				case Keys.Menu:
				case Keys.F10:
					this.CloseAllPopups( );
					return true;

				case Keys.ShiftKey:
				case Keys.ControlKey:
					return false;

				case Keys.Left:
					// Left closes a submenu and goes back to its parent menu.
					if ( this.openAgents.Count > 1 && null != agent.PopupTool && agent.PopupTool.OwnerIsMenuInternal )
					{
						this.CloseLastPopup( );
						return true;
					}

					if ( agent.ShouldHandleNavigationKey( keyCode ) )
						agent.ProcessNavigationKey( keyCode );

					return true;

				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Return:
				case Keys.Space:
				case Keys.Tab:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					if ( agent.ShouldHandleNavigationKey( keyCode ) )
						agent.ProcessNavigationKey( keyCode );

					return true;
			}

			char charCode = KeyToChar( keyCode );

			if ( charCode != '\0' )
				agent.ProcessMnemonic( charCode );

			return true;
		}

		private static char KeyToChar( Keys keyCode )
		{
			if ( keyCode >= Keys.A && keyCode <= Keys.Z )
				return (char)( 'a' + ( keyCode - Keys.A ) );

			if ( keyCode >= Keys.D0 && keyCode <= Keys.D9 )
				return (char)( '0' + ( keyCode - Keys.D0 ) );

			if ( keyCode >= Keys.NumPad0 && keyCode <= Keys.NumPad9 )
				return (char)( '0' + ( keyCode - Keys.NumPad0 ) );

			return '\0';
		}

		#endregion //ProcessKeyDown
	}

	#endregion //PopupManager

	#region DropDownRequest

	// A drop down waiting for the hover delay: every argument of MenuAgentBase.DropDown.
	internal partial class DropDownRequest
	{
		internal MenuAgentBase menuAgent;
		internal Control owningControl;
		internal Point point;
		internal Rectangle exclusionRect;
		internal DropDownPosition dropDownPosition;
		internal bool closeIfAlreadyOpen;
		internal bool alignRight;
		internal bool autocloseDropdown;
		internal SplitMonitorAction splitMonitorAction;
		internal bool showMiniToolbar;

		internal DropDownRequest( MenuAgentBase menuAgent, Control owningControl, Point point, Rectangle exclusionRect,
			DropDownPosition dropDownPosition, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown,
			SplitMonitorAction splitMonitorAction, bool showMiniToolbar )
		{
			this.menuAgent = menuAgent;
			this.owningControl = owningControl;
			this.point = point;
			this.exclusionRect = exclusionRect;
			this.dropDownPosition = dropDownPosition;
			this.closeIfAlreadyOpen = closeIfAlreadyOpen;
			this.alignRight = alignRight;
			this.autocloseDropdown = autocloseDropdown;
			this.splitMonitorAction = splitMonitorAction;
			this.showMiniToolbar = showMiniToolbar;
		}
	}

	#endregion //DropDownRequest

	#region PopupMenuMetrics

	// The spacing of the parts of a popup menu, in pixels.
	internal partial class PopupMenuMetrics : IPopupMenuMetricsDesignerInfo
	{
		private UltraToolbarsManager manager;

		internal PopupMenuMetrics( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		private bool IsOffice2000
		{
			get { return null != this.manager && !this.manager.IsNonOffice2000Style; }
		}

		private int Touch( int height )
		{
			return null != this.manager ? this.manager.AdjustHeightForTouchMode( height, false ) : height;
		}

		/// <summary>Size of the Office 2003 menu expand button.</summary>
		public Size MenuExpandButton2003Size
		{
			get { return new Size( 26, this.Touch( 16 ) ); }
		}

		public int MenuBorderThickness
		{
			get { return 1; }
		}

		public int MenuItemBorderThickness
		{
			get { return 1; }
		}

		/// <summary>Width of the column on the right that holds the submenu arrow.</summary>
		public int MenuitemArrowAreaWidth
		{
			get { return 17; }
		}

		public int MenuitemImagePaddingLeft
		{
			get { return this.IsOffice2000 ? 2 : 3; }
		}

		public int MenuitemImagePaddingRight
		{
			get { return this.IsOffice2000 ? 2 : 3; }
		}

		public int MenuitemPaddingTopBottom
		{
			get { return this.Touch( 2 ); }
		}

		public int MenuitemTextPaddingLeft
		{
			get { return 6; }
		}

		public int PaddingAroundMenuitem
		{
			get { return this.IsOffice2000 ? 1 : 2; }
		}

		internal int PaddingBetweenMenuItems
		{
			get { return 0; }
		}

		internal int MenuitemSeparatorHeight
		{
			get { return 5; }
		}

		internal int MoreItemsChevronHeight
		{
			get { return this.Touch( 12 ); }
		}

		internal int TearawayStripHeight
		{
			get { return 8; }
		}
	}

	#endregion //PopupMenuMetrics

	#region MenuAnimator

	// Plays the manager's menu animation on a popup that has just dropped down: fade raises the window's
	// opacity, slide and unfold reveal the window from the top (and left).
	internal sealed partial class MenuAnimator
	{
		private const int Steps = 8;
		private const int Interval = 15;

		private Form window;
		private MenuAnimationStyle style;
		private Timer timer;
		private int step;

		private MenuAnimator( Form window, MenuAnimationStyle style )
		{
			this.window = window;
			this.style = style;
		}

		internal static void Animate( MenuAgentBase agent )
		{
			UltraToolbarsManager manager = agent.ToolbarsManager;

			if ( null == manager || !agent.IsMenuAnimationActive || null == agent.PopupControl )
				return;

			MenuAnimationStyle style = manager.MenuAnimationStyle;

			if ( style == MenuAnimationStyle.None )
				return;

			if ( style == MenuAnimationStyle.Random )
				style = (MenuAnimationStyle)new Random( ).Next( (int)MenuAnimationStyle.Unfold, (int)MenuAnimationStyle.Fade + 1 );

			Form window = agent.PopupControl.FindForm( );

			if ( null == window || window.IsDisposed )
				return;

			// A window system that cannot fade or clip windows shows the menu at once.
			try
			{
				new MenuAnimator( window, style ).Start( );
			}
			catch ( Exception )
			{
				window.Region = null;
			}
		}

		private void Start( )
		{
			this.Apply( );

			this.timer = new Timer( );
			this.timer.Interval = Interval;
			this.timer.Tick += new EventHandler( this.OnTick );
			this.timer.Start( );
		}

		private void OnTick( object sender, EventArgs e )
		{
			this.step++;

			if ( this.window.IsDisposed || this.step >= Steps )
			{
				this.Finish( );
				return;
			}

			this.Apply( );
		}

		// Shows the part of the window of the current step.
		private void Apply( )
		{
			float fraction = (float)( this.step + 1 ) / Steps;
			Size size = this.window.Size;

			switch ( this.style )
			{
				case MenuAnimationStyle.Fade:
					this.window.Opacity = fraction;
					break;

				case MenuAnimationStyle.Slide:
					this.window.Region = new Region( new Rectangle( 0, 0, size.Width, Math.Max( 1, (int)( size.Height * fraction ) ) ) );
					break;

				case MenuAnimationStyle.Unfold:
					this.window.Region = new Region( new Rectangle( 0, 0, Math.Max( 1, (int)( size.Width * fraction ) ), Math.Max( 1, (int)( size.Height * fraction ) ) ) );
					break;
			}
		}

		private void Finish( )
		{
			this.timer.Stop( );
			this.timer.Dispose( );

			if ( this.window.IsDisposed )
				return;

			if ( this.style == MenuAnimationStyle.Fade )
				this.window.Opacity = 1.0;
			else
				this.window.Region = null;
		}
	}

	#endregion //MenuAnimator
}
