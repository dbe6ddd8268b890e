/*
 * Routes the application's keyboard and mouse messages to the toolbars and keeps the interaction
 * state they share: the active tool, the toolbar holding capture, keyboard mode and the tool in
 * edit mode. PreFilterMessage is the entry point. It decides whether an open menu, the ribbon's
 * key tips, keyboard mode, a shortcut or a mnemonic takes each key, and returns true to consume
 * the message. Most paths end in InternalSetActiveTool, ClearCapture or a tool's click. Each of
 * these raises its events through FireEvent and then redraws through InvalidateDockAreas. Before
 * keyboard mode or a mnemonic can move to another tool, the tool in edit mode has to leave edit
 * mode. The file also shows tool tips, popups and the toolbar list menu, reports the focused item
 * for accessibility, and provides the context-menu extender property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Active tool and capture

		/// <summary>
		/// In this file it is assigned only inside InternalSetActiveTool, so every change passes
		/// through the Before and After activation events.
		/// </summary>
		private ToolBase activeTool;
		/// <summary>
		/// Holds a toolbar while keyboard mode or Ctrl+Tab has captured it, and null otherwise.
		/// Only the property's setter triggers a redraw.
		/// </summary>
		private object toolOwnerWithCapture;
		/// <summary>
		/// True while keyboard navigation drives a captured toolbar. ProcessKeyboardModeKey then
		/// receives the keys before shortcuts or mnemonics do.
		/// </summary>
		private bool keyboardMode;

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ToolBase ActiveTool
		{
			get { return this.activeTool; }
		}

		internal object ToolOwnerWithCapture
		{
			get { return this.toolOwnerWithCapture; }
			// Redraws only on a real change. ClearCapture writes the field directly and redraws
			// once on its own.
			set
			{
				if ( value != this.toolOwnerWithCapture )
				{
					this.toolOwnerWithCapture = value;
					this.InvalidateDockAreas( );
				}
			}
		}

		/// <summary>
		/// Null whenever the capture owner is not a toolbar.
		/// </summary>
		internal UltraToolbarBase ToolbarWithCapture
		{
			get { return this.toolOwnerWithCapture as UltraToolbarBase; }
		}

		internal bool KeyboardMode
		{
			get { return this.keyboardMode; }
		}

		/// <summary>
		/// The order is: Before event (new tool only, and cancellable), field update,
		/// AfterToolDeactivate for the old tool, AfterToolActivate for the new one, optional
		/// redraw, accessibility notice. Passing null with events raises only AfterToolDeactivate.
		/// </summary>
		internal void InternalSetActiveTool( ToolBase tool, bool fireEvents, bool invalidate )
		{
			if ( tool == this.activeTool )
				return;

			if ( fireEvents && tool != null )
			{
				CancelableToolEventArgs args = new CancelableToolEventArgs( tool );
				this.FireEvent( ToolbarEventIds.BeforeToolActivate, args );

				if ( args.Cancel )
					return;
			}

			// The field changes before the After events, so their handlers already see the new
			// ActiveTool.
			ToolBase oldTool = this.activeTool;
			this.activeTool = tool;

			if ( fireEvents && oldTool != null )
				this.FireEvent( ToolbarEventIds.AfterToolDeactivate, new ToolEventArgs( oldTool ) );

			if ( fireEvents && tool != null )
				this.FireEvent( ToolbarEventIds.AfterToolActivate, new ToolEventArgs( tool ) );

			if ( invalidate )
				this.InvalidateDockAreas( );

			// Runs even when invalidate is false, so screen readers follow every change of active
			// tool.
			this.NotifyAccessibilityFocusChange( );
		}

		/// <summary>
		/// Leaves keyboard mode and drops the active tool (with events) before releasing capture.
		/// All of it is redrawn with the single invalidation at the end.
		/// </summary>
		internal void ClearCapture( )
		{
			this.keyboardMode = false;
			this.HotkeyModeExitPendingForLeftClick = false;

			if ( this.activeTool != null )
				this.InternalSetActiveTool( null, true, false );

			this.toolOwnerWithCapture = null;
			this.InvalidateDockAreas( );
		}

		/// <summary>
		/// Redraws the docked toolbars, every open popup and every floating toolbar window, each
		/// including its child controls. Nothing is drawn once the manager is disposed.
		/// </summary>
		private void InvalidateDockAreas( )
		{
			if ( this.isDisposed )
				return;

			foreach ( UltraToolbarsDockArea dockArea in this.GetDockAreas( ) )
			{
				if ( dockArea != null )
					dockArea.Invalidate( true );
			}

			// the open menus (a tool in one may be customized or show the insertion mark)
			foreach ( PopupControlBase popup in this.PopupControls )
				popup.Invalidate( true );

			// With no toolbars collection there are no floating windows to redraw.
			if ( this.toolbars == null )
				return;

			// and the floating toolbars
			foreach ( UltraToolbar toolbar in this.toolbars )
			{
				if ( toolbar.FloatingWindow != null )
					toolbar.FloatingWindow.Invalidate( true );
			}
		}

		/// <summary>
		/// Walks from the control up through its parents and, at each level, scans every tool for a
		/// ControlContainerTool hosting that exact control. The closest hosting ancestor wins. For
		/// example, a TextBox inside a Panel hosted by a tool returns that tool when the Panel is
		/// reached. Returns null when no ancestor is hosted.
		/// </summary>
		internal ToolBase GetToolThatContainsControl( Control control )
		{
			for ( ; control != null; control = control.Parent )
			{
				foreach ( ToolBase tool in this.Tools )
				{
					ControlContainerTool container = tool as ControlContainerTool;

					if ( container != null && container.Control == control )
						return tool;
				}
			}

			return null;
		}

		#endregion Active tool and capture

		#region Edit mode

		/// <summary>
		/// Null when no tool is in edit mode. At most one tool is in edit mode at a time.
		/// </summary>
		private ToolBase toolInEditMode;

		internal bool IsInEditMode
		{
			get { return this.toolInEditMode != null; }
		}

		internal ToolBase ToolInEditMode
		{
			get { return this.toolInEditMode; }
		}

		/// <summary>
		/// Returns true when the tool is already in edit mode, or when null is passed and the
		/// current tool exits. It returns false if the current tool refuses to exit or a handler
		/// cancels entry.
		/// </summary>
		internal bool SetToolInEditMode( ToolBase tool )
		{
			if ( tool == this.toolInEditMode )
				return true;

			if ( this.toolInEditMode != null && !this.ExitEditMode( ) )
				return false;

			// Passing null only ends edit mode.
			if ( tool == null )
				return true;

			BeforeToolEnterEditModeEventArgs before = new BeforeToolEnterEditModeEventArgs( tool );
			this.FireEvent( ToolbarEventIds.BeforeToolEnterEditMode, before );

			if ( before.Cancel )
				return false;

			this.toolInEditMode = tool;
			this.FireEvent( ToolbarEventIds.AfterToolEnterEditMode, new AfterToolEnterEditModeEventArgs( tool ) );

			return true;
		}

		internal bool ExitEditMode( )
		{
			return this.ExitEditModeHelper( false, true );
		}

		internal void ForceExitEditMode( bool applyChanges )
		{
			this.ExitEditModeHelper( true, applyChanges );
		}

		/// <summary>
		/// force ignores a cancelled Before event, yet the event is still raised. The tool applies
		/// or discards its changes before the field is cleared, so the After event's handlers find
		/// no tool in edit mode.
		/// </summary>
		private bool ExitEditModeHelper( bool force, bool applyChanges )
		{
			ToolBase tool = this.toolInEditMode;

			if ( tool == null )
				return true;

			BeforeToolExitEditModeEventArgs before = new BeforeToolExitEditModeEventArgs( tool );
			this.FireEvent( ToolbarEventIds.BeforeToolExitEditMode, before );

			if ( before.Cancel && !force )
				return false;

			tool.OnExitEditMode( applyChanges );
			this.toolInEditMode = null;
			this.FireEvent( ToolbarEventIds.AfterToolExitEditMode, new AfterToolExitEditModeEventArgs( tool ) );
			this.InvalidateDockAreas( );

			return true;
		}

		#endregion Edit mode

		#region Keyboard

		/// <summary>
		/// Standard Win32 message ids. Each button's release id is its press id plus one, which the
		/// key-tip click replay relies on.
		/// </summary>
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;
		private const int WM_MOUSEWHEEL = 0x20A;
		private const int WM_RBUTTONUP = 0x205;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_MBUTTONDOWN = 0x207;
		/// <summary>
		/// Set on every key press that reaches the Alt/F10 check. It is true only when that press
		/// was Alt or a bare F10. For example, Alt down then F down clears it, so releasing Alt
		/// does not toggle keyboard mode.
		/// </summary>
		private bool altPressedAlone;

		/// <summary>
		/// Returning true consumes the message, and the target control never receives it. Any
		/// message not handled here passes through with false.
		/// </summary>
		bool IMessageFilter.PreFilterMessage( ref Message m )
		{
			// the wheel scrolls the open menu (not a popup's own control), wherever the focus is, as its scroll arrows do
			if ( m.Msg == WM_MOUSEWHEEL && this.popupManager != null && this.popupManager.CurrentMenuAgent is MenuItemMenuAgentBase )
			{
				MenuAgentBase agent = this.popupManager.CurrentMenuAgent;
				// The high word of WParam is the signed wheel delta. For example, a delta of -120
				// passes true to DoScroll. The element is then redrawn to show the new scroll
				// position.
				agent.DoScroll( (short)( m.WParam.ToInt64( ) >> 16 ) < 0, false, agent.DefaultContext );
				agent.PopupControl.ControlElement.DirtyChildElements( true );
				return true;
			}

			// a mouse press ends key tip mode, and goes on to what it presses (a key tip's own window, which takes no release once closed: a click on the control beneath it)
			if ( ( m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN ) && this.AreKeyTipsShown )
			{
				bool onKeyTip = Control.FromHandle( m.HWnd ) is KeyTipManager.KeyTipWindow;
				this.Ribbon.KeyTipManager.HideKeyTips( );
				// The key tips are hidden first, so the window found under the cursor is the
				// control the key tip covered.
				Control beneath = onKeyTip ? Control.FromHandle( NativeWindowMethods.WindowFromPointApi( Control.MousePosition ) ) : null;

				if ( null != beneath )
				{
					Point point = beneath.PointToClient( Control.MousePosition );
					// Packs client coordinates as y in the high word and x in the low word. For
					// example, (10, 20) becomes 0x0014000A. Masking x keeps a negative x from
					// spilling into y's bits.
					Message press = Message.Create( beneath.Handle, m.Msg, m.WParam, (IntPtr)( point.Y << 16 | point.X & 0xFFFF ) );
					Message release = Message.Create( beneath.Handle, m.Msg + 1, IntPtr.Zero, press.LParam );
					beneath.WindowTarget.OnMessage( ref press );
					beneath.WindowTarget.OnMessage( ref release );
					// The synthesized press and release reach the control directly, so the
					// original press is swallowed.
					return true;
				}
			}

			// a mouse press with no menu open ends key mode, and the mark a shared mnemonic left on a tool
			if ( ( m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN ) && this.toolOwnerWithCapture != null && this.popupManager != null && !this.popupManager.IsAnyPopupOpen )
				this.ClearCapture( );

			// a right click on a child of a control with a context menu shows that menu, as a Windows Forms context menu does
			if ( m.Msg == WM_RBUTTONUP )
			{
				// Walks up from the clicked control to the nearest control with a registered menu.
				// When the registered control itself is clicked, its own MouseUp handler shows the
				// menu instead, so it is not shown twice.
				Control child = Control.FromChildHandle( m.HWnd );
				Control owner = child;

				while ( owner != null && !this.contextMenus.ContainsKey( owner ) )
					owner = owner.Parent;

				if ( owner != null && owner != child )
				{
					Point point = owner.PointToClient( Control.MousePosition );
					this.OnContextMenuControlMouseUp( owner, new MouseEventArgs( MouseButtons.Right, 1, point.X, point.Y, 0 ) );
				}

				// The release always continues to its control.
				return false;
			}

			// Every other mouse and window message passes through untouched.
			if ( m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN && m.Msg != WM_KEYUP && m.Msg != WM_SYSKEYUP )
				return false;

			if ( this.isDisposed || !this.enabled || this.IsDesignMode || this.dockWithinContainer == null )
				return false;

			// The low word of WParam is the virtual key. The current modifier state is added to
			// it, so keyData can be compared with shortcuts such as Ctrl+S.
			Keys keyCode = (Keys)( (int)m.WParam.ToInt64( ) & 0xFFFF );
			Keys keyData = keyCode | Control.ModifierKeys;

			// open menus take the keys (arrows, Enter, Escape, mnemonics), wherever the focus is, but for a tool being typed in and
			// while customizing (the customizer's keyboard hook takes Escape; the other keys go to the dialog and the tool's context menu)
			if ( ( m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN ) && this.popupManager != null && this.popupManager.IsAnyPopupOpen && this.ToolInEditMode == null && !this.Customizing )
				return this.popupManager.ProcessKeyDown( keyData );

			// When no control owns the handle, an MDI container form stands in as the target.
			Form form = this.FindForm( );
			// an MDI parent's bars take the keys aimed at its children, and (with no child to hold the focus) those aimed at no control
			Control target = Control.FromChildHandle( m.HWnd ) ?? ( form != null && form.IsMdiContainer ? form : null );
			// the floating toolbars are the manager's own: keys aimed at their windows (Mono gives a shown one the focus) are the form's keys
			Form targetForm = this.FormOfOwnFloatingWindow( target != null ? target.FindForm( ) : null, form );
			Form activeForm = this.FormOfOwnFloatingWindow( Form.ActiveForm, form );

			// a shown key tip window may hold the focus (Mono activates it): the keys still go to the key tips
			if ( this.Customizing || form == null || target == null || !this.AreKeyTipsShown && ( targetForm != form && ( targetForm == null || targetForm.MdiParent != form ) || activeForm != null && activeForm != form && activeForm != form.MdiParent ) )
				return false;

			// A release matters only as the end of a lone Alt or F10 press, which toggles key tips
			// or keyboard mode.
			if ( m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP )
			{
				if ( ( keyCode == Keys.Menu || keyCode == Keys.F10 ) && this.altPressedAlone )
				{
					this.altPressedAlone = false;
					return this.ToggleKeyboardMode( );
				}

				return false;
			}

			// F10 alone shows the key tips (or the keyboard mode) as Alt does
			this.altPressedAlone = keyCode == Keys.Menu || keyData == Keys.F10;

			// while the ribbon's key tips show, they take the keys
			if ( this.AreKeyTipsShown && !this.altPressedAlone )
				return this.Ribbon.KeyTipManager.ProcessKeyDown( keyData );

			// Escape ends key mode, and the mark a shared mnemonic left on a tool
			if ( ( this.keyboardMode || keyCode == Keys.Escape && this.toolOwnerWithCapture != null ) && this.ProcessKeyboardModeKey( keyCode ) )
				return true;

			if ( this.ProcessShortcutKey( keyData ) )
				return true;

			// The Alt key itself is excluded, so only Alt plus another key can reach a mnemonic.
			if ( ( keyData & Keys.Alt ) == Keys.Alt && keyCode != Keys.Menu && this.ProcessMnemonic( keyCode ) )
				return true;

			return false;
		}

		/// <summary>
		/// The first tool in Tools whose resolved shortcut equals keyData is used. If it has no
		/// enabled instance, the search goes on to later tools with the same shortcut. A cancelled
		/// BeforeShortcutKeyProcessed still returns true, so the key is consumed.
		/// </summary>
		internal bool ProcessShortcutKey( Keys keyData )
		{
			if ( keyData == Keys.None )
				return false;

			foreach ( ToolBase tool in this.Tools )
			{
				// Shortcut values are Keys combinations, so the cast compares them directly with
				// keyData.
				if ( tool.ShortcutResolved == Shortcut.None || (Keys)tool.ShortcutResolved != keyData )
					continue;

				ToolBase instance = this.GetFirstEnabledInstance( tool );

				if ( instance == null )
					continue;

				BeforeShortcutKeyProcessedEventArgs args = new BeforeShortcutKeyProcessedEventArgs( instance );
				this.FireEvent( ToolbarEventIds.BeforeShortcutKeyProcessed, args );

				if ( args.Cancel )
					return true;

				instance.OnClick( );

				return true;
			}

			return false;
		}

		/// <summary>
		/// Prefers the first enabled instance with the same key on a visible toolbar. Failing that,
		/// it falls back to the root tool if that is enabled, and otherwise returns null.
		/// </summary>
		private ToolBase GetFirstEnabledInstance( ToolBase rootTool )
		{
			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				if ( !toolbar.Visible )
					continue;

				foreach ( ToolBase tool in toolbar.Tools )
				{
					if ( tool.Key == rootTool.Key && tool.EnabledResolved )
						return tool;
				}
			}

			return rootTool.EnabledResolved ? rootTool : null;
		}

		/// <summary>
		/// A lazy iterator. In keyboard mode only the capturing toolbar's visible tools are
		/// yielded, otherwise those of every visible toolbar.
		/// </summary>
		private IEnumerable<ToolBase> GetVisibleToolbarTools( )
		{
			// the key mode's toolbar takes the letters; a tool a shared mnemonic marked holds none: the next press goes on to the other tools
			UltraToolbarBase owner = this.keyboardMode ? this.ToolbarWithCapture : null;

			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				if ( !toolbar.Visible || ( owner != null && owner != toolbar ) )
					continue;

				foreach ( ToolBase tool in toolbar.Tools )
				{
					if ( tool.VisibleResolved )
						yield return tool;
				}
			}
		}

		// The form for a floating toolbar window of this manager's, else the window itself.
		private Form FormOfOwnFloatingWindow( Form window, Form form )
		{
			FloatingToolbarWindowBase floating = window as FloatingToolbarWindowBase;
			return floating != null && floating.Toolbar.ToolbarsManager == this ? form : window;
		}

		/// <summary>
		/// For letter and digit keys, the Keys value equals the uppercase character code. Edit mode
		/// is left only when at least one tool matches, and a refusal to leave it stops the
		/// mnemonic.
		/// </summary>
		private bool ProcessMnemonic( Keys keyCode )
		{
			char c = char.ToUpperInvariant( (char)keyCode );
			List<IProcessMnemonic> matches = new List<IProcessMnemonic>( );

			foreach ( ToolBase tool in this.GetVisibleToolbarTools( ) )
			{
				if ( tool.MnemonicChar != '\0' && char.ToUpperInvariant( tool.MnemonicChar ) == c )
					matches.Add( tool );
			}

			// a tool reached by its mnemonic leaves the tool being typed in, as a click on it does
			return matches.Count > 0 && this.ExitEditMode( ) && this.ProcessMnemonicForTools( matches, matches.Count );
		}

		/// <summary>
		/// A single match is activated and then runs its own mnemonic, and that result is returned.
		/// With several matches, the search moves to the one after the last active match, wrapping
		/// around. For example, with three matches and the second active, the third is chosen; with
		/// none active, the first is chosen.
		/// </summary>
		internal bool ProcessMnemonicForTools( IList<IProcessMnemonic> tools, int count )
		{
			if ( tools == null || count == 0 )
				return false;

			if ( count == 1 )
			{
				tools[ 0 ].Activate( );
				return tools[ 0 ].ProcessMnemonic( );
			}

			int current = -1;

			for ( int i = 0; i < count; i++ )
			{
				if ( tools[ i ].IsActive )
					current = i;
			}

			IProcessMnemonic next = tools[ ( current + 1 ) % count ];

			// a menu reached in turn opens, as its own mnemonic opens it
			return next.Activate( ) && ( !( next is PopupToolBase ) || next.ProcessMnemonic( ) );
		}

		/// <summary>
		/// Hides the key tips if shown, otherwise leaves keyboard mode if on. Failing both, it
		/// shows the ribbon's key tips when a ribbon is visible, or else enters keyboard mode on a
		/// toolbar.
		/// </summary>
		private bool ToggleKeyboardMode( )
		{
			if ( this.AreKeyTipsShown )
			{
				this.Ribbon.KeyTipManager.HideKeyTips( );
				return true;
			}

			if ( this.keyboardMode )
			{
				this.ClearCapture( );
				return true;
			}

			// with a ribbon, Alt shows the ribbon's key tips
			if ( this.HasRibbon && this.Ribbon.VisibleResolved )
			{
				this.Ribbon.KeyTipManager.ShowKeyTips( this.Ribbon );
				return true;
			}

			// Picks the first visible toolbar that has tools, unless a main menu bar is found. If
			// several main menu bars qualify, the last one wins.
			UltraToolbar toolbar = null;

			foreach ( UltraToolbar candidate in this.Toolbars )
			{
				if ( !candidate.Visible || candidate.Tools.Count == 0 )
					continue;

				if ( toolbar == null || candidate.IsMainMenuBar )
					toolbar = candidate;
			}

			// Keyboard mode is not entered while the tool in edit mode refuses to exit.
			if ( toolbar == null || !this.ExitEditMode( ) )
				return false;

			// Capture is set before activation, so the activation event handlers already see the
			// captured toolbar.
			this.keyboardMode = true;
			this.ToolOwnerWithCapture = toolbar;

			foreach ( ToolBase tool in toolbar.Tools )
			{
				if ( tool.VisibleResolved && tool.EnabledResolved )
				{
					this.InternalSetActiveTool( tool, true, true );
					break;
				}
			}

			return true;
		}

		private bool ProcessKeyboardModeKey( Keys keyCode )
		{
			switch ( keyCode )
			{
				case Keys.Escape:
					return this.ProcessEscapeKey( false, false );
				// This guarded case has to come before the plain Tab case below, or Ctrl+Tab would
				// be handled as ordinary navigation.
				case Keys.Tab when ( Control.ModifierKeys & Keys.Control ) == Keys.Control:
					// Ctrl+Tab moves on to the next toolbar, as it does from an open menu
					return this.ProcessCtrlTabNavigation( );
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Enter:
				case Keys.Space:
				case Keys.Tab:
					return this.ProcessNavigationKey( keyCode, false, false );
				default:
					return this.ProcessMnemonic( keyCode );
			}
		}

		/// <summary>
		/// Each call closes one popup level. With no popup open, it ends keyboard mode or drops the
		/// active tool. Returns false when there is nothing to close, or when ensureFormIsActive is
		/// set and the form is not active.
		/// </summary>
		internal bool ProcessEscapeKey( bool passToPopupContainer, bool ensureFormIsActive )
		{
			if ( ensureFormIsActive )
			{
				Form form = this.FindForm( );

				if ( form != null && Form.ActiveForm != form )
					return false;
			}

			PopupControlBase popup = this.CurrentPopupControl;

			if ( popup != null )
			{
				this.PopupManager.CloseLastPopup( );
				return true;
			}

			if ( this.keyboardMode || this.activeTool != null )
			{
				this.ClearCapture( );
				return true;
			}

			return false;
		}

		/// <summary>
		/// The captured toolbar gets the first chance at the key. If it declines, Enter, Space, Up
		/// and Down press the active tool, and every other key returns false.
		/// </summary>
		internal bool ProcessNavigationKey( Keys keyCode, bool passToPopupContainer, bool ensureFormIsActive )
		{
			UltraToolbarBase toolbar = this.ToolbarWithCapture;

			if ( toolbar == null )
				return false;

			List<ToolBase> tools = new List<ToolBase>( );

			foreach ( ToolBase tool in toolbar.Tools )
			{
				if ( tool.VisibleResolved && tool.EnabledResolved )
					tools.Add( tool );
			}

			// A toolbar with no visible, enabled tool does not take the key.
			if ( tools.Count == 0 )
				return false;

			// the toolbar moves along its own orientation (Up/Down on a vertical toolbar)
			if ( toolbar.ProcessNavigationKey( this.activeTool, keyCode ) )
				return true;

			switch ( keyCode )
			{
				case Keys.Enter:
				case Keys.Space:
				case Keys.Down:
				case Keys.Up:
					if ( this.activeTool == null )
						return false;

					ToolBase activeTool = this.activeTool;
					// Keyboard mode ends before the tool is pressed, so the menu or action it
					// opens is not driven by keyboard mode.
					this.keyboardMode = false;

					if ( !( (IProcessMnemonic)activeTool ).ProcessMnemonic( ) )
						activeTool.OnClick( );

					return true;
			}

			return false;
		}

		/// <summary>
		/// The next toolbar after the captured one, among visible toolbars that have tools, takes
		/// capture. When none is captured, IndexOf returns -1 and the first one is chosen. For
		/// example, with three toolbars and the third captured, the first is chosen.
		/// </summary>
		internal bool ProcessCtrlTabNavigation( )
		{
			List<UltraToolbar> toolbars = new List<UltraToolbar>( );

			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				if ( toolbar.Visible && toolbar.Tools.Count > 0 )
					toolbars.Add( toolbar );
			}

			if ( toolbars.Count == 0 )
				return false;

			int index = toolbars.IndexOf( this.ToolbarWithCapture as UltraToolbar );
			UltraToolbar next = toolbars[ ( index + 1 ) % toolbars.Count ];

			// Open popups close before capture moves, so keys then go to the new toolbar.
			this.PopupManager.CloseAllPopups( );
			this.keyboardMode = true;
			this.ToolOwnerWithCapture = next;

			foreach ( ToolBase tool in next.Tools )
			{
				if ( tool.VisibleResolved && tool.EnabledResolved )
				{
					this.InternalSetActiveTool( tool, true, true );
					break;
				}
			}

			return true;
		}

		#endregion Keyboard

		#region Tool tips

		/// <summary>
		/// Created on first use, bound to the container the manager docks within.
		/// </summary>
		private Infragistics.Win.ToolTip toolTip;

		internal void DisplayToolTip( string toolTipText )
		{
			this.DisplayToolTipHelper( toolTipText, null, null, null, false, Rectangle.Empty, Point.Empty );
		}

		internal void DisplayToolTipHelper( string toolTipText, string toolTipTitle, string toolTipTextFormatted, Image image, bool ignoreImmediateMode, Rectangle exclusionRect, Point location )
		{
			if ( !this.showToolTips || this.isDisposed )
				return;

			// Plain text takes precedence, and the formatted text is used only when plain text is
			// empty. With no text and no title, nothing is shown.
			string text = !string.IsNullOrEmpty( toolTipText ) ? toolTipText : toolTipTextFormatted;

			if ( string.IsNullOrEmpty( text ) && string.IsNullOrEmpty( toolTipTitle ) )
				return;

			if ( this.toolTip == null )
				this.toolTip = new Infragistics.Win.ToolTip( this.dockWithinContainer );

			// Point.Empty means no location was given, so an explicit (0, 0) is also replaced. For
			// example, a cursor 32 pixels high at y=100 puts the tip at y=118.
			if ( location == Point.Empty )
			{
				Point cursor = Cursor.Position;
				location = new Point( cursor.X, cursor.Y + Cursor.Current.Size.Height / 2 + 2 );
			}

			this.toolTip.ToolTipTitle = toolTipTitle;
			this.toolTip.ToolTipText = text;
			this.toolTip.Show( location );
		}

		internal void HideToolTip( )
		{
			if ( this.toolTip != null )
				this.toolTip.Hide( );
		}

		#endregion Tool tips

		#region Popups

		/// <summary>
		/// Both public overloads use the default drop-down position, no exclusion area and the
		/// docking container as owner. This one opens at the cursor.
		/// </summary>
		public void ShowPopup( string popupToolKey )
		{
			this.ShowPopup( popupToolKey, Cursor.Position, null, Rectangle.Empty, DropDownPosition.BelowExclusionAreaOrBelowParent, null );
		}

		public void ShowPopup( string popupToolKey, Point screenPoint )
		{
			this.ShowPopup( popupToolKey, screenPoint, null, Rectangle.Empty, DropDownPosition.BelowExclusionAreaOrBelowParent, null );
		}

		internal void ShowPopup( string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition position, Control popupParent )
		{
			// A key that does not name a popup tool throws ArgumentException.
			PopupToolBase popupTool = this.Tools[ popupToolKey ] as PopupToolBase;

			if ( popupTool == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_52" ), "popupToolKey" );

			// The owner is chosen in order: popupParent, then sourceControl, then the docking
			// container.
			Control owner = popupParent ?? sourceControl ?? this.dockWithinContainer;

			popupTool.ShowPopup( screenPoint, exclusionRect, position, owner );
		}

		/// <summary>
		/// Builds a new menu on each call, in this order: the quick access toolbar's context tools,
		/// the toolbar visibility toggles, the quick access add or remove item, the location
		/// switch, and Customize. The menu disposes itself when it closes.
		/// </summary>
		internal void ShowToolbarListPopup( Point screenPoint, ToolBase tool, Control sourceControl )
		{
			BeforeToolbarListDropdownEventArgs args = new BeforeToolbarListDropdownEventArgs( );
			this.FireEvent( ToolbarEventIds.BeforeToolbarListDropdown, args );

			if ( args.Cancel )
				return;

			ContextMenuStrip menu = new ContextMenuStrip( );

			// a right click on the quick access toolbar offers its context menu tools first
			QuickAccessToolbar clickedQat = tool != null ? tool.OwningToolbarInternal as QuickAccessToolbar : null;

			if ( clickedQat != null && clickedQat.ContextMenuTools.Count > 0 )
			{
				foreach ( ToolBase contextTool in clickedQat.ContextMenuTools )
				{
					// Each click handler captures its own tool through this local copy.
					ToolBase current = contextTool;
					menu.Items.Add( contextTool.CaptionResolved, null, delegate { current.OnClick( ); } );
				}

				if ( this.Toolbars.Count > 0 )
					menu.Items.Add( new ToolStripSeparator( ) );
			}

			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				if ( !toolbar.ShowInToolbarList )
					continue;

				UltraToolbar current = toolbar;
				ToolStripMenuItem item = new ToolStripMenuItem( toolbar.Text );
				item.Checked = toolbar.Visible;
				// The click flips the toolbar's visibility as it stands at click time, not the
				// Checked state shown when the menu was built.
				item.Click += delegate { current.Visible = !current.Visible; this.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( current, ToolbarChangeType.Visible ) ); };
				menu.Items.Add( item );
			}

			// a ribbon tool can be added to (or removed from) the quick access toolbar, which can move
			QuickAccessToolbar qat = this.HasRibbon && this.Ribbon.VisibleResolved ? this.Ribbon.QuickAccessToolbar : null;

			// Offered only for a tool that may join the quick access toolbar and that sits in a
			// ribbon group or on that toolbar already. Whether it reads Add or Remove is fixed
			// when the menu is built.
			if ( qat != null && tool != null && tool.CanAddToQuickAccessToolbar && ( tool.OwnerIsRibbonGroup || tool.OwningToolbarInternal == qat ) )
			{
				string key = tool.Key;
				menu.Items.Add( Infragistics.Shared.SR.GetString( qat.Tools.Exists( key ) ? "QatContextMenu_Remove" : "QatContextMenu_Add" ), null, delegate { qat.AddOrRemoveToolByUser( key ); } );
			}

			if ( qat != null )
			{
				// Read once when the menu is built. The item moves the toolbar to the other side.
				bool above = qat.Location == QuickAccessToolbarLocation.AboveRibbon;
				menu.Items.Add( Infragistics.Shared.SR.GetString( above ? "QatContextMenu_ShowBelow" : "QatContextMenu_ShowAbove" ), null,
					delegate { qat.Location = above ? QuickAccessToolbarLocation.BelowRibbon : QuickAccessToolbarLocation.AboveRibbon; } );
			}

			// the option set only covers image editing; the toolbars' AllowCustomize decides here
			if ( this.ToolbarSettings.AllowCustomize != DefaultableBoolean.False )
			{
				menu.Items.Add( new ToolStripSeparator( ) );
				menu.Items.Add( Infragistics.Shared.SR.GetString( "ToolbarListCustomize" ), null, delegate { this.ShowCustomizeDialog( ); } );
			}

			// The menu exists only for this showing, so it is disposed when it closes.
			menu.Closed += delegate { menu.Dispose( ); };
			// a tool tip shown before the menu dropped down would stay drawn over it
			this.HideToolTip( );
			menu.Show( screenPoint );
		}

		internal string GetIdentifierForDropDownForm( MenuAgentBase agent )
		{
			// Built from the hash codes of the manager and the agent, so the same pair always
			// yields the same identifier.
			return "UltraToolbarsManager_" + this.GetHashCode( ).ToString( ) + "_" + agent.GetHashCode( ).ToString( );
		}

		/// <summary>
		/// Searches the docked areas before the open popups, and returns the first descendant
		/// element of that type for that context, or null.
		/// </summary>
		internal UIElement GetUIElement( Type elementType, object context )
		{
			foreach ( UltraToolbarsDockArea dockArea in this.GetDockAreas( ) )
			{
				UIElement element = dockArea != null && dockArea.MainUIElement != null ? dockArea.MainUIElement.GetDescendant( elementType, context ) : null;

				if ( element != null )
					return element;
			}

			foreach ( PopupControlBase popup in this.popupControls )
			{
				UIElement element = popup.ControlElement != null ? popup.ControlElement.GetDescendant( elementType, context ) : null;

				if ( element != null )
					return element;
			}

			return null;
		}

		#endregion Popups

		#region Accessibility

		/// <summary>
		/// Lets a focus notice go out only when the focused object actually changes.
		/// </summary>
		private AccessibleObject lastFocusedAccessibleObject;

		internal void NotifyAccessibilityFocusChange( )
		{
			AccessibleObject focused = this.GetFocusedAccessibleObject( );

			if ( focused == this.lastFocusedAccessibleObject )
				return;

			this.lastFocusedAccessibleObject = focused;

			// The notice is sent only through the top dock area. If its handle does not exist yet,
			// the change is recorded but never announced.
			UltraToolbarsDockArea dockArea = this.GetValidDockArea( DockedPosition.Top );

			if ( dockArea != null && dockArea.IsHandleCreated )
				dockArea.NotifyAccessibilityFocus( );
		}

		/// <summary>
		/// An open popup's active menu item takes precedence over the active tool. Returns null
		/// when neither exists.
		/// </summary>
		internal AccessibleObject GetFocusedAccessibleObject( )
		{
			PopupControlBase popup = this.CurrentPopupControl;

			if ( popup != null && popup.MenuAgent != null && popup.MenuAgent.ActiveMenuItem != null )
				return popup.MenuAgent.ActiveMenuItem.AccessibilityObject;

			return this.activeTool != null ? this.activeTool.AccessibilityObject : null;
		}

		internal AccessibleObject GetSelectedAccessibleObject( )
		{
			return this.GetFocusedAccessibleObject( );
		}

		#endregion Accessibility

		#region Extender (ContextMenuUltra)

		/// <summary>
		/// Maps each extended control to its popup menu tool key. The right-click path in
		/// PreFilterMessage also walks this map.
		/// </summary>
		private readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>( );

		/// <summary>
		/// The property is offered for any control except dock areas and forms.
		/// </summary>
		public bool CanExtend( object extendee )
		{
			return extendee is Control && !( extendee is UltraToolbarsDockArea ) && !( extendee is Form );
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_ContextMenuUltra" )]
		[DefaultValue( null )]
		public string GetContextMenuUltra( Control control )
		{
			string key;

			return control != null && this.contextMenus.TryGetValue( control, out key ) ? key : null;
		}

		/// <summary>
		/// A null or empty key removes the control's entry and unhooks MouseUp. Any other key
		/// stores the entry and hooks MouseUp once, so reassigning a key does not attach a second
		/// handler.
		/// </summary>
		public void SetContextMenuUltra( Control control, string popupMenuToolKey )
		{
			if ( control == null )
				return;

			bool hooked = this.contextMenus.ContainsKey( control );

			if ( string.IsNullOrEmpty( popupMenuToolKey ) )
			{
				this.contextMenus.Remove( control );

				if ( hooked )
					control.MouseUp -= this.OnContextMenuControlMouseUp;
			}
			else
			{
				this.contextMenus[ control ] = popupMenuToolKey;

				if ( !hooked )
					control.MouseUp += this.OnContextMenuControlMouseUp;
			}
		}

		/// <summary>
		/// Acts only on a right-button release, outside design mode, when the control's key still
		/// names an existing tool. The menu opens at the click point in screen coordinates, with
		/// the control as its owner.
		/// </summary>
		private void OnContextMenuControlMouseUp( object sender, MouseEventArgs e )
		{
			Control control = sender as Control;
			string key = this.GetContextMenuUltra( control );

			if ( e.Button != MouseButtons.Right || key == null || this.IsDesignMode || !this.Tools.Exists( key ) )
				return;

			this.ShowPopup( key, control.PointToScreen( e.Location ), control, Rectangle.Empty, DropDownPosition.BelowExclusionAreaOrBelowParent, control );
		}

		#endregion Extender (ContextMenuUltra)
	}
}
