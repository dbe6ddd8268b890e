/*
 * Draws and runs the caption strip of a floating toolbar window. PositionChildElements fills it
 * with an optional close button and an optional quick-customize button cut from the edges, plus a
 * text element showing the toolbar's text. InitAppearance supplies default caption colors,
 * alignment and font. A left press leaves edit mode, captures the mouse and starts a toolbar drag
 * through the toolbars manager. Mouse moves carry the drag on while this element holds capture,
 * and mouse up or lost capture ends it. The last button pressed or released is saved so that only
 * a left double click redocks the toolbar, and the close button's click hides, closes and disposes
 * the window.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A UIElement class that represents the caption area of a floating toolbar.
	/// </summary>
	public class FloatingToolbarCaptionAreaUIElement : Infragistics.Win.UIElement
	{
		/// <summary>
		/// Source of the toolbar, and through it the manager, text and settings; nearly every
		/// member dereferences it.
		/// </summary>
		private FloatingToolbarWindowBase						floatingToolbarWindow;
		private FloatingToolbarCloseButtonUIElement				closeBtn;
		private QuickCustomizeToolUIElement						quickCustomizeElement;
		/// <summary>
		/// Holds only the Left and Right bits of the latest mouse down or up, set by
		/// SaveMouseButton and read by OnDoubleClick.
		/// </summary>
		private MouseButtons										lastMouseUpOrDownButton;

		internal FloatingToolbarCaptionAreaUIElement( UIElement parent, FloatingToolbarWindowBase floatingToolbarWindow ) : base( parent )
		{
			this.floatingToolbarWindow = floatingToolbarWindow;
		}

		/// <summary>
		/// Room for the three children PositionChildElements can add: close button, quick-customize
		/// button and text element.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// The move cursor shows only while this element holds capture, which OnMouseDown takes
		/// when a drag begins.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				if ( this.ControlElement.ElementWithMouseCapture == this )
					return Cursors.SizeAll;
				else
					return base.Cursor;
			}
		}

		#region InitAppearance

		/// <summary>
		/// Role styling is resolved first. Then each default below is applied only if its flag is
		/// still requested and the property is unset, and the flag is cleared afterwards so later
		/// resolution leaves it alone.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraToolbarsManager tm = this.ToolbarsManager;

			if ( tm == null )
				return;

			Infragistics.Win.AppStyling.ResolutionOrderInfo ro = StyleUtils.GetResolutionOrder( tm);
			bool resolveFont = true;
			bool resolveFontSize = true;
			bool resolveFontBold = true;

			if ( ro.UseStyleAfter || ro.UseStyleBefore )
			{
				Infragistics.Win.AppStyling.UIRole role = this.UIRole;

				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
				// A font part counts as supplied by the role when the role cleared its flag and
				// the appearance now has it set; the matching default at the end is then skipped.
				if ( 0 == (requestedProps & AppearancePropFlags.FontData ) && appearance.HasPropertyBeenSet( AppearancePropFlags.FontData ) )
					resolveFont = false;

				if ( 0 == (requestedProps & AppearancePropFlags.FontDataSizeInPoints ) && appearance.HasPropertyBeenSet( AppearancePropFlags.FontDataSizeInPoints ) )
					resolveFontSize = false;

				if ( 0 == (requestedProps & AppearancePropFlags.FontDataBold ) && appearance.HasPropertyBeenSet( AppearancePropFlags.FontDataBold ) )
					resolveFontBold = false;
			}

			bool themed = 
				!this.ControlElement.IsPrint &&
				this.ControlElement.UltraControl.SupportThemes &&
				XPThemes.ThemesSupported && 
				XPThemes.AppControlsThemeThemed;

			if ( 0 != (requestedProps & AppearancePropFlags.BackColor) && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				// Office2000 takes the system active caption color, other styles take the
				// manager's MSColors table when one exists, and anything left falls back to
				// ControlDark.
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					appearance.BackColor = System.Drawing.SystemColors.ActiveCaption;
				else if ( this.ToolbarsManager.MSColors != null )
					appearance.BackColor = this.ToolbarsManager.MSColors.FloatingToolbarCaption;
				else if ( themed )
					appearance.BackColor =  SystemColors.ControlDark;
				else
					appearance.BackColor = SystemColors.ControlDark;

				// remove the flag from the requestedProps
				requestedProps &= ( ~AppearancePropFlags.BackColor );
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ForeColor) && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				// Same order as BackColor, with an extra case: Office2007 without MSColors gets
				// ControlLightLight.
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					appearance.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				else if ( this.ToolbarsManager.MSColors != null )
					appearance.ForeColor = this.ToolbarsManager.MSColors.FloatingToolbarCaptionText;
				else if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 )
					appearance.ForeColor = System.Drawing.SystemColors.ControlLightLight;
				else if ( themed )
					appearance.ForeColor = ControlPaint.Light( SystemColors.ControlText );
				else
					appearance.ForeColor = ControlPaint.Light( SystemColors.ControlText );

				// remove the flag from the requestedProps
				requestedProps &= ( ~AppearancePropFlags.ForeColor );
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextVAlign) && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ( ~AppearancePropFlags.TextVAlign );
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextHAlign) && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ( ~AppearancePropFlags.TextHAlign );
			}

			// The font defaults do not test requestedProps, so they overwrite the appearance
			// unless the role supplied that part above.
			if ( resolveFontBold )
				appearance.FontData.Bold = DefaultableBoolean.True;

			if ( resolveFont )
				appearance.FontData.Name = "Tahoma";

			if ( resolveFontSize )
				appearance.FontData.SizeInPoints = 8.25f;
		}

		#endregion //InitAppearance
		
		#region OnCaptureAborted

		/// <summary>
		/// Overridden. Called when the element loses capture before a mouse-up occurs.
		/// <seealso cref="UIElement.OnCaptureAborted"/>
		/// </summary>
		protected override void OnCaptureAborted()
		{
			// Ends a drag that is still running when capture is lost without a mouse up, so the
			// manager does not stay in drag state.
			if ( this.ToolbarsManager.IsToolbarBeingDragged( this.floatingToolbarWindow.Toolbar ) )
				this.ToolbarsManager.OnDragToolbarEnd();
			
			base.OnCaptureAborted();
		}

		#endregion //OnCaptureAborted

		protected override void OnDispose()
		{
			// Removes the handler the CloseBtn getter attached, so the button no longer calls
			// OnClose on a disposed caption.
			if ( this.closeBtn != null )
				this.closeBtn.ElementClick -= new UIElementEventHandler(this.OnClose);

			base.OnDispose();
		}

		#region OnDoubleClick

		protected override void OnDoubleClick(bool adjustableArea)
		{
			// A double click with the right button, or any button other than left, does nothing.
			if ((lastMouseUpOrDownButton & MouseButtons.Left) == MouseButtons.Left)
				ProcessDoubleClick();
		}
		#endregion //OnDoubleClick

		#region OnMouseDown

		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Saved before branching so that a following OnDoubleClick sees the button of this
			// press.
			this.SaveMouseButton(e.Button);

			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				// A press on the caption leaves the tool in edit mode as a press on a grab handle does.
				if (!this.ToolbarsManager.ExitEditMode())
					return true;

				// Capture is taken only after edit mode was left; it routes later moves and the
				// mouse up here and switches the cursor to SizeAll.
				captureMouseForElement = this;

				// While customizing, the press selects the toolbar too.
				if (this.ToolbarsManager.Customizing)
					this.ToolbarsManager.CustomizeDialog.OnToolbarClicked(floatingToolbarWindow.Toolbar);

				// The screen position is converted into the dock area's client coordinates before
				// the drag begins.
				Point p = Control.MousePosition;
				p = floatingToolbarWindow.DockArea.PointToClient(p);
				this.ToolbarsManager.OnDragToolbarBegin(floatingToolbarWindow.Toolbar, p);
				// return true if the mouse down shouldn't be processed by others in the chain
				return true;
			}
			else
			{
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}
		}
		#endregion //OnMouseDown
		
		#region OnMouseMove
		
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (ToolbarsManager.IsToolbarBeingDragged(floatingToolbarWindow.Toolbar))
			{
				// If another element took capture while the drag is still active, the drag is
				// ended instead of moved.
				if (this.ControlElement.ElementWithMouseCapture == this )
					this.ToolbarsManager.OnDragToolbarMove();
				else
					this.ToolbarsManager.OnDragToolbarEnd();
			}	
		}
		#endregion //OnMouseMove

		#region OnMouseUp

		protected override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			this.SaveMouseButton(e.Button);

			if (ToolbarsManager.IsToolbarBeingDragged(floatingToolbarWindow.Toolbar))
				this.ToolbarsManager.OnDragToolbarEnd();

			return base.OnMouseUp (e);
		}
		#endregion // OnMouseUp

		/// <summary>
		/// Null when the toolbar has no manager; InitAppearance returns before reading the role in
		/// that case.
		/// </summary>
		public override AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( tm != null )
					return StyleUtils.GetRole( tm, StyleUtils.Role.ToolbarFloatingCaption );

				return null;
			}
		}

		#region PositionChildElements

		/// <summary>
		/// Buttons are cut from the right end of r, which shrinks each time, so the text gets
		/// whatever width is left. The old children are kept aside so the text element can be
		/// reused.
		/// </summary>
		protected override void PositionChildElements()
		{
			System.Drawing.Rectangle r = this.Rect;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			// position the close button
			if ( !this.floatingToolbarWindow.Toolbar.IsMainMenuBar
				&& this.floatingToolbarWindow.Toolbar.SettingsResolved.AllowHidingResolved )
			{
				Rectangle btnRect = r;
				// Example: a caption 16 high gives a 15x15 button (14x14 for Office2000) flush
				// right. The centring offset is (16-15)/2 = 0 in integer math, or 1 for the
				// 14-high button.
				btnRect.Height = r.Height - 1;
				if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					btnRect.Height--;

				// make sure that width is always equal to the height
				btnRect.Width = btnRect.Height;

				// position the button against the right side of the element
				btnRect.X = r.Right - btnRect.Width;
				if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
					btnRect.X--;
				// if there is extra height, position the element in the middle
				if ( btnRect.Height < r.Height )
					btnRect.Y += ( r.Height - btnRect.Height ) / 2;

				this.CloseBtn.Rect = btnRect;
				this.CloseBtn.Initialize( this.ToolbarsManager );
				this.ChildElements.Add(this.CloseBtn);
				// The text area now stops where the close button starts.
				r.Width = btnRect.Left - r.Left;
			}

			// With a close button present, r already ends at that button, so outside Office2000
			// this button lands just to its left.
			if ( this.floatingToolbarWindow.Toolbar.ShowQuickCustomizeTool )
			{
				Rectangle btnRect = r;
				btnRect.Height = r.Height - 1;
				if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					btnRect.Height--;

				// make sure that width is always equal to the height
				btnRect.Width = btnRect.Height;

				// if there is extra height, position the element in the middle
				if ( btnRect.Height < r.Height )
					btnRect.Y += ( r.Height - btnRect.Height ) / 2;

				if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
				{
					// position the button to the left side of the element
					btnRect.X = r.Left + 1;
					// Example: height 16 under Office2000 gives a button 14 wide at r.Left+1, and
					// the text area moves right and narrows by 16.
					r.X += btnRect.Width + 2;
					r.Width -= btnRect.Width + 2;
				}
				else
				{
					// position the button against the right side of the element
					btnRect.X = r.Right - btnRect.Width;
					if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
						btnRect.X--;
					r.Width = btnRect.Left - r.Left;
				}

				this.QuickCustomizeElement.Rect = btnRect;
				this.ChildElements.Add(this.QuickCustomizeElement);
			}

			// config the text element
			TextUIElement textElem = UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ) , true) as TextUIElement;

			if ( textElem == null )
				textElem = new TextUIElement( this, this.floatingToolbarWindow.Toolbar.Text );
			else
				textElem.Text = this.floatingToolbarWindow.Toolbar.Text;

			textElem.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;

			// The text rect moves one pixel down for Office2000 and one pixel up for every other
			// style.
			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
				r.Offset(0,1);
			else
				r.Offset(0, -1);
			textElem.Rect = r;
			this.ChildElements.Add( textElem );
		}

		#endregion PositionChildElements

		public UltraToolbarsManager ToolbarsManager
		{
			// Read through the window's toolbar on each access rather than stored.
			get { return this.floatingToolbarWindow.Toolbar.ToolbarsManager; }
		}

		private FloatingToolbarCloseButtonUIElement CloseBtn
		{
			get
			{
				// Created and subscribed only once, which matches the single unsubscribe in
				// OnDispose.
				if ( this.closeBtn == null )
				{
					this.closeBtn = new FloatingToolbarCloseButtonUIElement( this );
					this.closeBtn.ElementClick += new UIElementEventHandler(this.OnClose);
				}

				return this.closeBtn;
			}
		}

		private QuickCustomizeToolUIElement QuickCustomizeElement
		{
			get
			{
				if(this.quickCustomizeElement == null)
				{
					ToolBase toolBase = this.floatingToolbarWindow.Toolbar.QuickCustomizeTool;
					// Built once from the toolbar's quick-customize tool and cached for later
					// layouts.
					this.quickCustomizeElement = toolBase.GetToolbarUIElement( this, null, toolBase.DrawAsActive, false ) as QuickCustomizeToolUIElement;
				}
				return this.quickCustomizeElement;
			}
		}	

		/// <summary>
		/// Leaving edit mode can refuse the close. Otherwise the toolbar is hidden and
		/// ToolbarModified(Visible) fires before the window is closed and disposed, and a tearaway
		/// toolbar then tells its owning tool.
		/// </summary>
		private void OnClose(object sender, UIElementEventArgs e)
		{
			// the tool in edit mode is left first, as a press on another tool leaves it
			if (!this.ToolbarsManager.ExitEditMode())
				return;

			// hide (we don't destroy)
			this.floatingToolbarWindow.Toolbar.Visible = false;
			this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( this.floatingToolbarWindow.Toolbar, ToolbarChangeType.Visible ) );

			// dispose (we destroy)
			this.floatingToolbarWindow.Close();
			this.floatingToolbarWindow.Dispose();

			if (this.floatingToolbarWindow.Toolbar.ToolbarType == ToolbarType.Tearaway)
			{
				TearawayToolBase tearaway = this.floatingToolbarWindow.Toolbar.TearawayToolOwner.UnderlyingTool as TearawayToolBase;
				if (tearaway != null)
					tearaway.OnTearawayToolbarClosed();
			}
		}

		private void SaveMouseButton(MouseButtons mouseButtons)
		{
			// Cleared first so buttons from the previous event do not linger. Middle and extra
			// buttons are recorded as None.
			this.lastMouseUpOrDownButton = MouseButtons.None;

			if ((mouseButtons & MouseButtons.Left) == MouseButtons.Left)
				this.lastMouseUpOrDownButton |= MouseButtons.Left;

			if ((mouseButtons & MouseButtons.Right) == MouseButtons.Right)
				this.lastMouseUpOrDownButton |= MouseButtons.Right;
		}

		#region ProcessDoubleClick

		/// <summary>
		/// Outside design mode, a disabled manager, locked toolbars or a docked toolbar that may
		/// not float stop this. Restoring the last docked position is tried before
		/// SetNewDockedPosition, and ToolbarModified(Docked) fires only when one of them succeeds.
		/// </summary>
		internal void ProcessDoubleClick()
		{
			UltraToolbar toolbar = this.floatingToolbarWindow.Toolbar;

			if ( toolbar != null )
			{
				if ( !this.ToolbarsManager.IsDesignMode )
				{
					if (!this.ToolbarsManager.Enabled
						|| this.ToolbarsManager.LockToolbars 
						|| (toolbar.DockedPosition != DockedPosition.Floating && !toolbar.SettingsResolved.AllowFloatingResolved))
						return;
				}
				
				if ( toolbar.RestoreLastDockedPosition() ||
					 toolbar.SetNewDockedPosition() )
				{
					ToolbarModifiedEventArgs args = new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Docked );
					this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, args );
				}
			}
		}

		#endregion // ProcessDoubleClick
	}
}
