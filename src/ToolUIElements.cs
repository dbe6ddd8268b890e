/*
 * Draws toolbar tools and turns mouse input on them into tool actions. ToolUIElement derives
 * active, pressed and checked flags from the mouse, the tool and the manager's customize mode.
 * Those flags drive appearance resolution, the back color, the border and the layout of the image
 * and caption. A left press sets pressed and captures the mouse, and a release inside the element
 * calls OnToolClick. Subclasses override hooks such as IsCheckedState, OnToolMouseDown,
 * OnToolClick, ShowArrow and ToolImage for state buttons, labels, popups, hosted controls and
 * editors. While customizing, presses go to the manager instead of the tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolUIElement

	public partial class ToolUIElement : UIElement
	{
		private ToolBase tool;
		/// <summary>
		/// Set by a left press that is accepted, and cleared on mouse up or when capture is
		/// aborted; the element only draws as pressed while this is true and the mouse is over it.
		/// </summary>
		private bool pressed;

		public ToolUIElement( UIElement parent, ToolBase tool ) : base( parent )
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}

		/// <summary>
		/// Rebinds an existing element to another tool, keeping PrimaryContext in step with the
		/// tool field as the constructor does.
		/// </summary>
		internal void InitializeTool( ToolBase tool )
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return null != this.tool ? this.tool.ToolbarsManager : null; }
		}

		internal bool IsPressed
		{
			get { return this.pressed; }
		}

		/// <summary>
		/// False while customizing, which turns off hot-tracked and tool-driven active drawing in
		/// DrawAsActive.
		/// </summary>
		internal virtual bool ActiveBorders
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null == manager || !manager.Customizing;
			}
		}

		/// <summary>
		/// A disabled tool never draws active; otherwise hovering or the tool's own DrawAsActive is
		/// enough, unless customizing is on.
		/// </summary>
		protected internal virtual bool DrawAsActive
		{
			get { return this.Enabled && ( this.IsMouseOver || ( null != this.tool && this.tool.DrawAsActive ) ) && this.ActiveBorders; }
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, a held press counts only while the mouse is
		/// over the element, so dragging off shows it released.
		/// </summary>
		protected internal virtual bool DrawAsPressed
		{
			// the tool picked while customizing is drawn pressed
			get { return this.pressed && this.IsMouseOver || ( null != this.ToolbarsManager && this.ToolbarsManager.Customizing && this.ToolbarsManager.ToolBeingCustomized == this.tool ); }
		}

		/// <summary>
		/// With no tool bound the element reports disabled, so presses on it are swallowed and
		/// never click.
		/// </summary>
		public override bool Enabled
		{
			get { return null != this.tool && this.tool.EnabledResolved; }
		}

		public override UIRole UIRole
		{
			get { return null != this.tool ? this.tool.CurrentUIRole : null; }
		}

		/// <summary>
		/// A border appears only in the active or pressed look; otherwise the tool draws flat.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.DrawAsActive || this.DrawAsPressed ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null == this.tool )
			{
				base.InitAppearance( ref appearance, ref requestedProps );
				return;
			}

			// Menu tools and toolbar tools resolve through different appearance paths, and a
			// checked tool is resolved with the pressed appearance.
			bool forMenu = this.tool.OwnerIsMenuInternal;
			this.tool.ResolveAppearanceHelper( forMenu, !forMenu, false, ref appearance, ref requestedProps,
				this.DrawAsActive, this.DrawAsPressed || this.IsCheckedState, false, this.tool.UseLargeImages );
		}

		protected virtual bool IsCheckedState
		{
			get { return false; }
		}

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			Color back = drawParams.AppearanceData.BackColor;

			// The fallback applies only when the resolved appearance gives no visible back color:
			// an idle tool then paints no background, a checked or pressed tool gets ControlDark,
			// and an active one gets ControlLight.
			if ( back.IsEmpty || back.A == 0 )
			{
				if ( !this.DrawAsActive && !this.DrawAsPressed && !this.IsCheckedState )
					return;

				drawParams.AppearanceData.BackColor = this.IsCheckedState || this.DrawAsPressed ? SystemColors.ControlDark : SystemColors.ControlLight;
				// Clearing the second color keeps a leftover BackColor2 from turning the fallback
				// into a gradient.
				drawParams.AppearanceData.BackColor2 = Color.Empty;
			}

			base.DrawBackColor( ref drawParams );
		}

		protected Rectangle ImageRect
		{
			get
			{
				Image image = this.ToolImage;

				if ( null == image )
					return Rectangle.Empty;

				Size size = this.tool.ImageSize;
				Rectangle r = this.Rect;

				// A captioned large ribbon tool puts the image at the top, centered across, with a
				// padding offset; a captioned tool otherwise puts it at the left, centered
				// vertically; with no caption it is centered both ways, e.g. a 40x22 rect at the
				// origin with a 16x16 image gives (12,3,16,16).
				if ( this.tool.InstanceDisplaysText && !string.IsNullOrEmpty( this.tool.CaptionResolved ) )
				{
					if ( this.tool.IsLargeRibbonTool )
						return new Rectangle( r.X + ( r.Width - size.Width ) / 2, r.Y + ButtonTool.ToolPadding, size.Width, size.Height );

					return new Rectangle( r.X + ButtonTool.ToolPadding, r.Y + ( r.Height - size.Height ) / 2, size.Width, size.Height );
				}

				return new Rectangle( r.X + ( r.Width - size.Width ) / 2, r.Y + ( r.Height - size.Height ) / 2, size.Width, size.Height );
			}
		}

		protected virtual Image ToolImage
		{
			get
			{
				if ( null == this.tool || !this.tool.InstanceDisplaysImage )
					return null;

				return this.tool.GetImageResolved( this.tool.UseLargeImages );
			}
		}

		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image image = this.ToolImage;

			if ( null == image )
				return;

			Rectangle imageRect = this.ImageRect;

			// The disabled image is drawn unscaled at the top-left of imageRect, not stretched to
			// it.
			if ( this.Enabled )
				drawParams.DrawImage( image, imageRect, true, null );
			else
				ControlPaint.DrawImageDisabled( drawParams.Graphics, image, imageRect.X, imageRect.Y, Color.Transparent );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( null == this.tool || !this.tool.InstanceDisplaysText )
				return;

			string text = this.tool.CaptionResolved;

			if ( string.IsNullOrEmpty( text ) )
				return;

			Rectangle r = this.Rect;
			Rectangle imageRect = this.ImageRect;
			Rectangle textRect;
			TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;

			// Text goes under the image with word wrap for a large ribbon tool, to the right of
			// the image otherwise, and is centered within the padding when there is no image.
			if ( !imageRect.IsEmpty && this.tool.IsLargeRibbonTool )
			{
				textRect = Rectangle.FromLTRB( r.Left, imageRect.Bottom, r.Right, r.Bottom );
				flags = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.Top;
			}
			else if ( !imageRect.IsEmpty )
			{
				textRect = Rectangle.FromLTRB( imageRect.Right + ButtonTool.ToolPadding, r.Top, r.Right - ButtonTool.ToolPadding, r.Bottom );
			}
			else
			{
				textRect = Rectangle.Inflate( r, -ButtonTool.ToolPadding, 0 );
				flags |= TextFormatFlags.HorizontalCenter;
			}

			UltraToolbarsManager manager = this.ToolbarsManager;

			// HidePrefix still treats & as a mnemonic marker but draws no underline.
			if ( null != manager && !manager.ShowMnemonics )
				flags |= TextFormatFlags.HidePrefix;

			using ( Font font = drawParams.CreateFont() )
			{
				TextRenderer.DrawText( drawParams.Graphics, text, font, textRect, drawParams.TextColor, flags );
			}
		}

		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			// Focus drawing is used only to show the insertion mark while customizing; no focus
			// rectangle is drawn otherwise.
			if ( null != this.ToolbarsManager && this.ToolbarsManager.Customizing )
				this.ToolbarsManager.DrawToolInsertionMark( this, this.tool, ref drawParams );
		}

		#region Mouse

		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			// While customizing, the manager gets the press in screen coordinates and the tool's
			// own press logic never runs.
			if ( null != manager && manager.Customizing )
				return manager.OnCustomizeToolMouseDown( this.tool, this.Control.PointToScreen( e.Location ), e.Button );

			if ( e.Button != MouseButtons.Left || null == this.tool )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// A press on a disabled tool is consumed so nothing beneath reacts, but nothing is
			// pressed.
			if ( !this.Enabled )
				return true;

			if ( null != manager )
				manager.HideToolTip();

			// a click on another tool leaves the tool in edit mode as Return does
			if ( null != manager && null != manager.ToolInEditMode && manager.ToolInEditMode != this.tool && !manager.ExitEditMode() )
				return true;

			this.pressed = true;
			// Capturing the mouse makes the release come back here even outside the element, so
			// OnMouseUp can cancel the click.
			captureMouseForElement = this;
			this.OnToolMouseDown( e );
			this.Invalidate();
			return true;
		}

		protected virtual void OnToolMouseDown( MouseEventArgs e )
		{
		}

		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( !this.pressed )
				return base.OnMouseUp( e );

			this.pressed = false;
			// Releasing outside the element's rect clears the pressed look without clicking.
			bool over = this.Rect.Contains( e.Location );
			this.Invalidate();

			// Enabled is checked again at release because the tool may have been disabled while
			// the button was down.
			if ( over && null != this.tool && this.Enabled )
				this.OnToolClick();

			return true;
		}

		/// <summary>
		/// Subclasses replace this to change or drop what a completed click does.
		/// </summary>
		protected virtual void OnToolClick()
		{
			this.tool.OnClick();
		}

		protected override void OnDoubleClick( bool adjustableArea )
		{
			if ( null != this.tool && this.Enabled )
				this.tool.OnToolDoubleClick();

			base.OnDoubleClick( adjustableArea );
		}

		protected override void OnCaptureAborted()
		{
			// Without this reset a lost capture would leave the element drawn pressed and waiting
			// for a release.
			this.pressed = false;
			this.Invalidate();
			base.OnCaptureAborted();
		}

		protected override void OnMouseEnter()
		{
			// Repaints so the hot-tracked border and back color follow the mouse.
			this.Invalidate();
			base.OnMouseEnter();
		}

		protected override void OnMouseLeave()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.HideToolTip();

			this.Invalidate();
			base.OnMouseLeave();
		}

		protected override bool WantsMouseHoverNotification
		{
			// Opting in is what lets OnMouseHover run and show the tool tip.
			get { return true; }
		}

		protected override void OnMouseHover()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			Control control = this.Control;

			// no tip over the menu the tool has dropped down
			if ( null == manager || null == control || null == this.tool || this.pressed || manager.Customizing
				|| this.tool is PopupToolBase && ( (PopupToolBase)this.tool ).IsOpen )
				return;

			Rectangle screenRect = control.RectangleToScreen( this.Rect );
			// The tip is placed 2 pixels below the element's bottom-left corner, in screen
			// coordinates.
			manager.DisplayToolTipHelper( this.tool.ToolTipTextResolved, this.tool.SharedProps.ToolTipTitle, null, null, false,
				screenRect, new Point( screenRect.Left, screenRect.Bottom + 2 ) );
		}

		#endregion Mouse

		protected override void OnDispose()
		{
			// The tool's back-reference is cleared only if it still points here, so an element
			// that already replaced this one is not unhooked.
			if ( null != this.tool && this.tool.UIElement == this )
				this.tool.UIElement = null;

			base.OnDispose();
		}
	}

	#endregion ToolUIElement

	#region StateButtonToolUIElement

	public partial class StateButtonToolUIElement : ToolUIElement
	{
		public StateButtonToolUIElement( UIElement parent, StateButtonTool tool ) : base( parent, tool )
		{
		}

		protected override bool IsCheckedState
		{
			// A checked state button draws the dark back color and a solid border even when it is
			// not hovered.
			get { return ( (StateButtonTool)this.Tool ).Checked; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			// A checked button keeps its border when idle.
			get { return this.IsCheckedState ? UIElementBorderStyle.Solid : base.BorderStyle; }
		}
	}

	#endregion StateButtonToolUIElement

	#region LabelToolUIElement

	public partial class LabelToolUIElement : ToolUIElement
	{
		public LabelToolUIElement( UIElement parent, LabelTool tool ) : base( parent, tool )
		{
		}

		protected internal override bool DrawAsActive
		{
			// Labels never hot-track, and their clicks do nothing.
			get { return false; }
		}

		protected override void OnToolClick()
		{
		}
	}

	#endregion LabelToolUIElement

	#region PopupToolUIElement

	public partial class PopupToolUIElement : ToolUIElement
	{
		/// <summary>
		/// Width in pixels of the arrow strip at the right edge of a popup tool.
		/// </summary>
		internal const int ArrowAreaWidth = 11;

		public PopupToolUIElement( UIElement parent, PopupToolBase tool ) : base( parent, tool )
		{
		}

		internal PopupToolBase PopupTool
		{
			get { return (PopupToolBase)this.Tool; }
		}

		protected override bool IsCheckedState
		{
			get { return this.PopupTool.IsOpen; }
		}

		protected virtual bool ShowArrow
		{
			// No arrow is drawn on menu items or on tools of the main menu bar.
			get { return !this.PopupTool.OwnerIsMenuInternal && !( this.PopupTool.OwnerIsToolbarInternal && this.PopupTool.OwningToolbarInternal.IsMainMenuBarInternal ); }
		}

		protected override void OnToolMouseDown( MouseEventArgs e )
		{
			PopupToolBase popup = this.PopupTool;

			// For a segmented popup, a press left of the arrow strip does not drop down; that part
			// acts as a button on release. With Rect.Right at 100, a press at x 85 is left of 89
			// and returns, while x 92 toggles the popup.
			if ( popup.DropDownArrowStyleResolved == DropDownArrowStyle.Segmented
				&& this.ShowArrow && e.X < this.Rect.Right - ArrowAreaWidth )
				return;

			if ( popup.IsOpen )
				popup.ClosePopup();
			else
				popup.DropDown();
		}

		protected override void OnToolClick()
		{
			PopupToolBase popup = this.PopupTool;

			// A segmented tool clicks only if its list is closed at release; a press on the arrow
			// already opened it, so no click follows. Non-segmented popups do nothing on release,
			// since the press toggled them.
			if ( popup.DropDownArrowStyleResolved == DropDownArrowStyle.Segmented && !popup.IsOpen )
				popup.OnClick();
		}

		// In a menu bar, an open menu follows the mouse to the next popup tool; while customizing, a press opens it.
		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();

			PopupToolBase popup = this.PopupTool;

			if ( popup.IsOpen || !popup.OwnerIsToolbarInternal || !popup.OwningToolbarInternal.IsMainMenuBarInternal || this.ToolbarsManager.Customizing )
				return;

			// The menu moves only if another popup tool on the same toolbar is open: that one is
			// closed and this one dropped down; hovering alone opens nothing.
			foreach ( ToolBase tool in popup.OwningToolbarInternal.Tools )
			{
				PopupToolBase open = tool as PopupToolBase;

				if ( null != open && open.IsOpen )
				{
					open.ClosePopup();
					popup.DropDown();
					return;
				}
			}
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			base.DrawForeground( ref drawParams );

			if ( !this.ShowArrow )
				return;

			Rectangle r = this.Rect;
			// ArrowAreaWidth / 2 is 5 by integer division, so with Rect.Right at 100 the
			// triangle's center is x 93, and its points span 90 to 96 across and cy-1 to cy+2
			// down.
			int cx = r.Right - ArrowAreaWidth / 2 - 2;
			int cy = r.Top + r.Height / 2;
			Point[] arrow = new Point[] { new Point( cx - 3, cy - 1 ), new Point( cx + 3, cy - 1 ), new Point( cx, cy + 2 ) };

			using ( SolidBrush brush = new SolidBrush( drawParams.TextColor ) )
				drawParams.Graphics.FillPolygon( brush, arrow );
		}
	}

	#endregion PopupToolUIElement

	#region SpecialPopupToolUIElement

	public partial class SpecialPopupToolUIElement : PopupToolUIElement
	{
		internal SpecialPopupToolUIElement( UIElement parent, PopupToolBase tool ) : base( parent, tool )
		{
		}

		/// <summary>
		/// No arrow and no caption are drawn; only the background, the border and the image remain.
		/// </summary>
		protected override bool ShowArrow
		{
			get { return false; }
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}
	}

	#endregion SpecialPopupToolUIElement

	#region QuickCustomizeToolUIElement

	public partial class QuickCustomizeToolUIElement : SpecialPopupToolUIElement
	{
		internal QuickCustomizeToolUIElement( UIElement parent, QuickCustomizeTool tool ) : base( parent, tool )
		{
		}

		/// <summary>
		/// Instead of a tool image, draws a 6x1 bar above a small down triangle, centered in the
		/// element, in the text color.
		/// </summary>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Rectangle r = this.Rect;
			int cx = r.X + r.Width / 2;
			int cy = r.Y + r.Height / 2;

			using ( SolidBrush brush = new SolidBrush( drawParams.TextColor ) )
			{
				drawParams.Graphics.FillRectangle( brush, cx - 3, cy - 4, 6, 1 );
				drawParams.Graphics.FillPolygon( brush, new Point[] { new Point( cx - 3, cy - 1 ), new Point( cx + 3, cy - 1 ), new Point( cx, cy + 2 ) } );
			}
		}
	}

	#endregion QuickCustomizeToolUIElement

	#region ControlContainerToolUIElement

	public partial class ControlContainerToolUIElement : ToolUIElement
	{
		public ControlContainerToolUIElement( UIElement parent, ControlContainerTool tool ) : base( parent, tool )
		{
		}

		protected override void PositionChildElements()
		{
			Control owner = this.Control;

			// Layout is handed to the tool, which places its hosted control in this element's
			// rect; nothing happens while the element has no control.
			if ( null != owner )
				( (ControlContainerTool)this.Tool ).PositionControl( this.Rect, owner );
		}

		protected internal override bool DrawAsActive
		{
			get { return false; }
		}

		protected override void OnToolClick()
		{
		}
	}

	#endregion ControlContainerToolUIElement

	#region EditorToolUIElement

	public partial class EditorToolUIElement : ToolUIElement
	{
		public EditorToolUIElement( UIElement parent, TextEditorToolBase tool ) : base( parent, tool )
		{
		}

		internal TextEditorToolBase EditorTool
		{
			get { return (TextEditorToolBase)this.Tool; }
		}

		internal Rectangle EditAreaRect
		{
			get
			{
				Rectangle r = this.Rect;
				// The edit box is right-aligned, takes the editor width capped at the element
				// width, and is inset 1 pixel top and bottom: a 150x22 rect at the origin with
				// editor width 100 gives (50,1,100,20).
				int width = Math.Min( r.Width, this.EditorTool.Width );
				return new Rectangle( r.Right - width, r.Y + 1, width, r.Height - 2 );
			}
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle edit = this.EditAreaRect;
			// The caption fills the space left of the edit box after the padding, and is skipped
			// when that space has no width.
			Rectangle label = Rectangle.FromLTRB( this.Rect.Left + ButtonTool.ToolPadding, this.Rect.Top, edit.Left, this.Rect.Bottom );

			using ( Font font = drawParams.CreateFont() )
			{
				if ( label.Width > 0 && this.Tool.InstanceDisplaysText )
					TextRenderer.DrawText( drawParams.Graphics, this.Tool.CaptionResolved, font, label, drawParams.TextColor,
						TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix );

				drawParams.Graphics.FillRectangle( this.Enabled ? SystemBrushes.Window : SystemBrushes.Control, edit );
				// Width and height are reduced by 1 so the border stays inside the edit box.
				drawParams.Graphics.DrawRectangle( SystemPens.ControlDark, edit.X, edit.Y, edit.Width - 1, edit.Height - 1 );

				if ( this.Tool is ComboBoxTool )
				{
					ControlPaint.DrawComboButton( drawParams.Graphics, this.DropDownArrowRect, this.Enabled ? ButtonState.Normal : ButtonState.Inactive );
					// Narrowing the box keeps the text from running under the drop-down button.
					edit.Width -= this.DropDownArrowRect.Width;
				}

				Rectangle textRect = Rectangle.Inflate( edit, -3, 0 );
				// NoPrefix draws any & in the editor text literally.
				TextRenderer.DrawText( drawParams.Graphics, this.EditorTool.Text, font, textRect,
					this.Enabled ? SystemColors.WindowText : SystemColors.GrayText,
					TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis );
			}
		}

		protected override Image ToolImage
		{
			// No image is drawn, and ImageRect stays empty for this element.
			get { return null; }
		}

		// The drop-down arrow at the right of a combo box tool's edit area.
		internal Rectangle DropDownArrowRect
		{
			get
			{
				Rectangle edit = Rectangle.Inflate( this.EditAreaRect, -1, -1 );
				// The button is one vertical-scrollbar width wide, inside the edit box inset by 1
				// pixel so the border stays visible.
				return Rectangle.FromLTRB( edit.Right - SystemInformation.VerticalScrollBarWidth, edit.Top, edit.Right, edit.Bottom );
			}
		}

		/// <summary>
		/// Recorded on press and read on click, since OnToolClick receives no mouse position.
		/// </summary>
		private bool pressedOnArrow;

		protected override void OnToolMouseDown( MouseEventArgs e )
		{
			this.pressedOnArrow = this.Tool is ComboBoxTool && this.DropDownArrowRect.Contains( e.Location );
		}

		protected override void OnToolClick()
		{
			this.EditorTool.EnterEditMode( this );

			// The list is dropped only for a press on the arrow, and only after edit mode has been
			// entered and the editor is a ComboBox.
			ComboBox combo = this.EditorTool.Editor as ComboBox;

			if ( this.pressedOnArrow && null != combo )
				combo.DroppedDown = true;
		}

		// No tip while the editor covers the tool: Mono hands the pointer's move onto the editor to the dock area too, and
		// the tip would take the focus from the editor and close the list its first press drops.
		protected override void OnMouseHover()
		{
			if ( !this.EditorTool.IsInEditMode )
				base.OnMouseHover();
		}
	}

	#endregion EditorToolUIElement
}
