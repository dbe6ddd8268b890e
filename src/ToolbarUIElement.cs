/*
 * Lays out and draws a toolbar docked in a dock area, plus the small elements around it.
 * CalculateToolbarSize measures a toolbar along one line, and PositionChildElements places the
 * parts along that same line in the same order: grab handle, then tools with separators, then the
 * quick customize button at the far end. Both use the shared constants, so the measured size and
 * the layout agree. Child elements from the previous layout are reused where possible, and the
 * ones not reused are disposed. The remaining classes handle dragging or floating from the grab
 * handle, draw separators, resize the form from its edges, and run the design-time buttons.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarUIElement

	// The element of a toolbar in a dock area
	public partial class ToolbarUIElement : UIElement
	{
		#region Constants

		/// <summary>
		/// These lengths are shared by CalculateToolbarSize and PositionChildElements, so the size
		/// a toolbar asks for matches where its parts end up. Changing one value changes both.
		/// </summary>
		internal const int BorderThickness = 1;
		internal const int ToolPadding = 1;
		internal const int GrabHandleLength = 7;
		internal const int SeparatorLength = 6;
		internal const int QuickCustomizeLength = 11;
		internal const int MinimumThickness = 22;

		#endregion Constants

		#region Private Vars

		private UltraToolbarBase toolbar;
		private UltraToolbarsDockArea dockArea;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// The dock area is stored before InitializeElement runs, so IsVertical and IsFloating
		/// already work when the element is first used.
		/// </summary>
		internal ToolbarUIElement( UIElement parent, UltraToolbarBase toolbar, UltraToolbarsDockArea dockArea ) : base( parent )
		{
			this.dockArea = dockArea;
			this.InitializeElement( toolbar );
		}

		#endregion Constructor

		#region Properties

		// The toolbar the element shows
		public UltraToolbarBase Toolbar
		{
			get { return this.toolbar; }
		}

		// The dock area the element is in
		public UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		// Returns the associated manager
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbar != null ? this.toolbar.ToolbarsManager : null; }
		}

		// True while the toolbar is laid out top to bottom
		internal bool IsVertical
		{
			get { return this.dockArea != null && this.dockArea.IsVertical; }
		}

		internal bool IsFloating
		{
			// With no dock area the element counts as floating, so it gets no border and no grab
			// handle.
			get { return this.dockArea == null || this.dockArea.DockedPosition == DockedPosition.Floating; }
		}

		// A flat border around docked toolbars
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.IsFloating || this.toolbar.IsMainMenuBarInternal ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
		}

		// The role of the toolbar for app styling
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				// Picks the app-styling role by state: a floating toolbar is styled as
				// "ToolbarFloating" and a docked one as "ToolbarDocked". With no manager or no
				// component role, no role is used.
				return tm != null && tm.ComponentRole != null ? tm.ComponentRole.GetRole( this.IsFloating ? "ToolbarFloating" : "ToolbarDocked" ) : null;
			}
		}

		#endregion Properties

		#region Methods

		// Points the element at the toolbar (when it is reused for a layout)
		internal void InitializeElement( UltraToolbarBase toolbar )
		{
			// Switching to a different toolbar marks the children dirty so they are laid out
			// again. Reusing the element for the same toolbar keeps the current layout.
			if ( this.toolbar != toolbar )
				this.DirtyChildElements();

			this.toolbar = toolbar;
			this.PrimaryContext = toolbar;

			// Gives the toolbar a back reference to the element that shows it.
			if ( toolbar != null )
				toolbar.UIElement = this;
		}

		// Whether the toolbar shows a grab handle
		internal static bool ShowsGrabHandle( UltraToolbarBase toolbar, bool floating )
		{
			// Floating toolbars never show a handle, and neither does anything that is not an
			// UltraToolbar. Locking the toolbars on the manager hides the handle on all of them.
			if ( floating || !( toolbar is UltraToolbar ) )
				return false;

			UltraToolbarsManager tm = toolbar.ToolbarsManager;

			if ( tm != null && tm.LockToolbars )
				return false;

			return toolbar.SettingsResolved.GrabHandleStyleResolved != GrabHandleStyle.None;
		}

		// The size a toolbar needs for its visible tools, laid out along one line
		internal static Size CalculateToolbarSize( UltraToolbarBase toolbar, bool vertical, bool floating )
		{
			// Length runs along the toolbar and thickness runs across it, whatever the
			// orientation. Example, horizontal and docked with a grab handle: two 23x22 tools
			// where the second starts a group give length 2+7+(23+1)+6+(23+1)=63. Thickness is
			// max(22, 22+2*(1+1))=26, so the result is 63x26.
			int length = 2 * BorderThickness;
			int thickness = 0;
			bool first = true;

			if ( ShowsGrabHandle( toolbar, floating ) )
				length += GrabHandleLength;

			if ( toolbar.HasTools )
			{
				foreach ( ToolBase tool in toolbar.Tools )
				{
					if ( !tool.VisibleResolved )
						continue;

					Size size = tool.CalculateLogicalSizeOfToolInstance();

					// A separator is counted only before a group start that is not the first
					// visible tool, so the toolbar never begins with a separator.
					if ( !first && tool.IsFirstInGroupResolved )
						length += SeparatorLength;

					length += ( vertical ? size.Height : size.Width ) + ToolPadding;
					thickness = Math.Max( thickness, vertical ? size.Width : size.Height );
					first = false;
				}
			}

			// the New Tool place holder after the tools (design time)
			if ( null != toolbar.Tools.NewToolPlaceHolder )
			{
				Size size = toolbar.Tools.NewToolPlaceHolder.CalculateLogicalSizeOfToolInstance();
				length += ( vertical ? size.Height : size.Width ) + ToolPadding;
				thickness = Math.Max( thickness, vertical ? size.Width : size.Height );
			}

			// The quick customize button adds a fixed length and does not change the thickness.
			if ( toolbar.ShowQuickCustomizeTool )
				length += QuickCustomizeLength;

			// The border and padding are added on both sides, and the result never drops below
			// MinimumThickness.
			thickness = Math.Max( MinimumThickness, thickness + 2 * ( BorderThickness + ToolPadding ) );

			return vertical ? new Size( thickness, length ) : new Size( length, thickness );
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The toolbar's own appearance is merged before the manager-wide toolbar settings. Any
			// back or border colour still requested after both merges comes from the style colour
			// table, or from system colours if there is no manager.
			if ( this.toolbar != null && this.toolbar.Settings.HasAppearance )
				this.toolbar.Settings.Appearance.MergeData( ref appearance, ref requestedProps );

			UltraToolbarsManager tm = this.ToolbarsManager;

			if ( tm != null && tm.ToolbarSettings.HasAppearance )
				tm.ToolbarSettings.Appearance.MergeData( ref appearance, ref requestedProps );

			FixedColorTableBase colors = tm != null ? tm.StyleColorTable : null;

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = colors != null ? colors.Light : SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = colors != null ? colors.Border : SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		// Lays out the grab handle, the tools with their separators and the quick customize button along the toolbar
		protected override void PositionChildElements( )
		{
			// The previous children are kept in oldElements so they can be reused. The collection
			// field is cleared so the children are rebuilt in layout order.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			if ( this.toolbar == null )
				return;

			bool vertical = this.IsVertical;
			bool floating = this.IsFloating;
			Rectangle rect = this.RectInsideBorders;
			// start and end bound the free span along the toolbar, and across and acrossLength
			// describe the other axis. Each part placed moves start forward, and the quick
			// customize button pulls end back.
			int start = vertical ? rect.Top : rect.Left;
			int end = vertical ? rect.Bottom : rect.Right;
			int across = vertical ? rect.Left : rect.Top;
			int acrossLength = vertical ? rect.Width : rect.Height;

			if ( ShowsGrabHandle( this.toolbar, floating ) )
			{
				GrabHandleUIElement grab = UIElement.ExtractExistingElement( oldElements, typeof( GrabHandleUIElement ), true ) as GrabHandleUIElement;

				if ( grab == null )
					grab = new GrabHandleUIElement( this );

				grab.Rect = vertical
					? new Rectangle( across, start, acrossLength, GrabHandleLength )
					: new Rectangle( start, across, GrabHandleLength, acrossLength );
				this.ChildElements.Add( grab );
				start += GrabHandleLength;
			}

			UIElement quickCustomizeElement = null;

			if ( this.toolbar.ShowQuickCustomizeTool )
			{
				QuickCustomizeTool qct = this.toolbar.QuickCustomizeTool;
				UIElement existing = UIElement.ExtractExistingElement( oldElements, typeof( QuickCustomizeToolUIElement ), true, qct );

				quickCustomizeElement = qct.GetToolbarUIElement( this, existing, qct.DrawAsActive, false );
				// end is pulled back before the tools are placed, so the tools stop short of the
				// quick customize button.
				end -= QuickCustomizeLength;
			}

			bool bumped = false;
			bool first = true;

			// at design time the New Tool place holder stands after the tools
			NewToolPlaceHolderTool placeHolder = this.toolbar.Tools.NewToolPlaceHolder;

			if ( this.toolbar.HasTools || null != placeHolder )
			{
				// At design time the New Tool place holder is laid out as one more tool after the
				// real ones.
				foreach ( ToolBase tool in null == placeHolder ? this.toolbar.Tools : this.toolbar.Tools.Concat( new ToolBase[] { placeHolder } ) )
				{
					if ( !tool.VisibleResolved )
						continue;

					Size size = tool.CalculateLogicalSizeOfToolInstance();
					int length = vertical ? size.Height : size.Width;
					int thickness = vertical ? size.Width : size.Height;
					bool separator = !first && tool.IsFirstInGroupResolved;
					// The space a tool needs includes the separator in front of it, so a separator
					// is never placed without its tool.
					int needed = length + ( separator ? SeparatorLength : 0 );

					// On an MDI parent main menu bar, system action tools are pushed toward the
					// end. This leaves them just before a span as long as the caption buttons.
					if ( tool is SystemActionTool && this.toolbar is MdiParentMainMenuBar )
						start = Math.Max( start, end - ( (MdiParentMainMenuBar)this.toolbar ).CaptionButtonsLength );

					// Once one tool fails to fit, every later tool is skipped too, even a smaller
					// one. This keeps the visible tools in order, and the bumped flag is stored on
					// the toolbar afterwards.
					if ( bumped || start + needed > end )
					{
						bumped = true;
						continue;
					}

					if ( separator )
					{
						ToolbarSeparatorUIElement sep = UIElement.ExtractExistingElement( oldElements, typeof( ToolbarSeparatorUIElement ), true ) as ToolbarSeparatorUIElement;

						if ( sep == null )
							sep = new ToolbarSeparatorUIElement( this );

						sep.Rect = vertical
							? new Rectangle( across, start, acrossLength, SeparatorLength )
							: new Rectangle( start, across, SeparatorLength, acrossLength );
						this.ChildElements.Add( sep );
						start += SeparatorLength;
					}

					UIElement existing = FindToolElement( oldElements, tool );
					// Passing the old element lets the tool reuse it rather than build a new one.
					UIElement toolElement = tool.GetToolbarUIElement( this, existing, tool.DrawAsActive, false );

					if ( toolElement != null )
					{
						// tools are centred across the toolbar
						int offset = across + Math.Max( 0, ( acrossLength - thickness ) / 2 );

						toolElement.Rect = vertical
							? new Rectangle( offset, start, thickness, length )
							: new Rectangle( start, offset, length, thickness );
						this.ChildElements.Add( toolElement );
					}

					// Padding follows every placed tool. This matches CalculateToolbarSize.
					start += length + ToolPadding;
					first = false;
				}
			}

			this.toolbar.ToolsHaveBeenBumped = bumped;

			if ( quickCustomizeElement != null )
			{
				quickCustomizeElement.Rect = vertical
					? new Rectangle( across, end, acrossLength, QuickCustomizeLength )
					: new Rectangle( end, across, QuickCustomizeLength, acrossLength );
				this.ChildElements.Add( quickCustomizeElement );
			}

			// elements not reused are disposed
			if ( oldElements != null )
			{
				foreach ( UIElement element in oldElements )
				{
					// Only elements that were not reused and still belong to this element are
					// disposed. An element that now has another parent is left alone.
					if ( element != null && !this.ChildElements.Contains( element ) && element.Parent == this )
						element.Dispose();
				}
			}
		}

		/// <summary>
		/// The match is removed from the old collection so it cannot be handed to a second tool,
		/// and so the cleanup loop does not dispose it.
		/// </summary>
		private static UIElement FindToolElement( UIElementsCollection elements, ToolBase tool )
		{
			if ( elements == null )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[ i ];

				if ( element != null && element.PrimaryContext == tool )
				{
					elements.RemoveAt( i );
					return element;
				}
			}

			return null;
		}

		#endregion Methods
	}

	#endregion ToolbarUIElement

	#region TaskPaneToolbarUIElement

	// The element of a task pane toolbar
	public partial class TaskPaneToolbarUIElement : ToolbarUIElement
	{
		internal TaskPaneToolbarUIElement( UIElement parent, UltraTaskPaneToolbar toolbar, UltraToolbarsDockArea dockArea )
			: base( parent, toolbar, dockArea )
		{
		}

		/// <summary>
		/// Narrows the parameter to a task pane toolbar and forwards it to the base initialization.
		/// </summary>
		internal void InitializeElement( UltraTaskPaneToolbar toolbar )
		{
			base.InitializeElement( toolbar );
		}

		// The task pane toolbar
		public UltraTaskPaneToolbar TaskPaneToolbar
		{
			get { return this.Toolbar as UltraTaskPaneToolbar; }
		}
	}

	#endregion TaskPaneToolbarUIElement

	#region NavigationToolbarUIElement

	// The element of the manager's navigation (back and forward) toolbar at the top of the top dock area
	public partial class NavigationToolbarUIElement : ToolbarUIElement
	{
		internal NavigationToolbarUIElement( UIElement parent, NavigationToolbar toolbar, UltraToolbarsDockArea dockArea )
			: base( parent, toolbar, dockArea )
		{
		}

		internal void InitializeElement( NavigationToolbar toolbar )
		{
			base.InitializeElement( toolbar );
		}

		// No border
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}
	}

	#endregion NavigationToolbarUIElement

	#region GrabHandleUIElement

	// The handle at the start of a docked toolbar
	public partial class GrabHandleUIElement : UIElement
	{
		internal GrabHandleUIElement( ToolbarUIElement parent ) : base( parent )
		{
		}

		private ToolbarUIElement ToolbarElement
		{
			// Grab handles are only created by ToolbarUIElement, so the parent cast holds.
			get { return (ToolbarUIElement)this.Parent; }
		}

		// The move cursor
		public override Cursor Cursor
		{
			get { return Cursors.SizeAll; }
		}

		// Starts dragging the toolbar
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraToolbar toolbar = this.ToolbarElement.Toolbar as UltraToolbar;
			UltraToolbarsManager tm = this.ToolbarElement.ToolbarsManager;
			UltraToolbarsDockAreaUIElement root = this.ControlElement as UltraToolbarsDockAreaUIElement;

			// Only a left press on a runtime manager with an UltraToolbar and a dock area root
			// starts a drag. Anything else gets the base handling.
			if ( e.Button != MouseButtons.Left || toolbar == null || tm == null || root == null || tm.IsDesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// a press on the handle leaves the tool in edit mode as a press on another tool does
			if ( !tm.ExitEditMode( ) )
				return true;

			// The manager records the drag first, then the dock area root begins it. The root
			// takes mouse capture so later moves reach it.
			tm.OnDragToolbarBegin( toolbar, new Point( e.X, e.Y ) );
			root.OnDragToolbarBegin( toolbar );
			captureMouseForElement = root;
			return true;
		}

		// Floats the toolbar where it is
		protected override void OnDoubleClick( bool adjustableArea )
		{
			UltraToolbar toolbar = this.ToolbarElement.Toolbar as UltraToolbar;
			UltraToolbarsManager tm = this.ToolbarElement.ToolbarsManager;

			// Floating is refused at design time, when the toolbars are locked, when the toolbar
			// disallows floating, and when the element has no control.
			if ( toolbar == null || tm == null || tm.IsDesignMode || tm.LockToolbars || !toolbar.SettingsResolved.AllowFloatingResolved || this.Control == null )
				return;

			// The toolbar floats where it currently sits on screen. Afterwards ToolbarModified is
			// fired with the Floated change type.
			Point location = this.Control.PointToScreen( this.ToolbarElement.Rect.Location );
			toolbar.Float( location );
			tm.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Floated ) );
		}

		// Draws a column (or row) of dots
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle r = this.Rect;
			bool vertical = this.ToolbarElement.IsVertical;

			using ( SolidBrush dark = new SolidBrush( SystemColors.ControlDark ) )
			using ( SolidBrush light = new SolidBrush( SystemColors.ControlLightLight ) )
			{
				if ( vertical )
				{
					// Dots are 2x2 and every 4 pixels, starting 3 pixels from the edge, each with
					// a light dot offset by one pixel behind it. Example: a handle 22 high at Y=0
					// gets dots at y=3, 7, 11 and 15, since 19+2 is more than 19.
					int y = r.Y + r.Height / 2 - 1;

					for ( int x = r.X + 3; x + 2 <= r.Right - 3; x += 4 )
					{
						drawParams.Graphics.FillRectangle( light, x + 1, y + 1, 2, 2 );
						drawParams.Graphics.FillRectangle( dark, x, y, 2, 2 );
					}
				}
				else
				{
					// On a horizontal toolbar the dots form a column centred across the handle's
					// width.
					int x = r.X + r.Width / 2 - 1;

					for ( int y = r.Y + 3; y + 2 <= r.Bottom - 3; y += 4 )
					{
						drawParams.Graphics.FillRectangle( light, x + 1, y + 1, 2, 2 );
						drawParams.Graphics.FillRectangle( dark, x, y, 2, 2 );
					}
				}
			}
		}
	}

	#endregion GrabHandleUIElement

	#region ToolbarSeparatorUIElement

	// The line between two groups of tools on a toolbar
	public partial class ToolbarSeparatorUIElement : UIElement
	{
		internal ToolbarSeparatorUIElement( ToolbarUIElement parent ) : base( parent )
		{
		}

		// Draws an etched line across the toolbar
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle r = this.Rect;
			bool vertical = ( (ToolbarUIElement)this.Parent ).IsVertical;

			using ( Pen dark = new Pen( SystemColors.ControlDark ) )
			using ( Pen light = new Pen( SystemColors.ControlLightLight ) )
			{
				if ( vertical )
				{
					// On a vertical toolbar the separator is a horizontal dark line with a light
					// line just below it. It is inset 2 pixels at the start and 3 at the end.
					int y = r.Y + r.Height / 2 - 1;
					drawParams.Graphics.DrawLine( dark, r.X + 2, y, r.Right - 3, y );
					drawParams.Graphics.DrawLine( light, r.X + 2, y + 1, r.Right - 3, y + 1 );
				}
				else
				{
					int x = r.X + r.Width / 2 - 1;
					drawParams.Graphics.DrawLine( dark, x, r.Y + 2, x, r.Bottom - 3 );
					drawParams.Graphics.DrawLine( light, x + 1, r.Y + 2, x + 1, r.Bottom - 3 );
				}
			}
		}
	}

	#endregion ToolbarSeparatorUIElement

	#region UltraToolbarsDockAreaResizeUIElement

	// A grip on the edge of a dock area that resizes the form whose border the manager draws
	public partial class UltraToolbarsDockAreaResizeUIElement : UIElement
	{
		private UltraToolbarsDockArea dockArea;
		private int hitTestCode;
		/// <summary>
		/// The form bounds at the start of a resize. Every adjustment is applied to these, not to
		/// the current bounds.
		/// </summary>
		private Rectangle startBounds;

		internal UltraToolbarsDockAreaResizeUIElement( UIElement parent, UltraToolbarsDockArea dockArea, int hitTestCode ) : base( parent )
		{
			this.dockArea = dockArea;
			this.hitTestCode = hitTestCode;
		}

		// The hit-test code of the edge
		internal int HitTestCode
		{
			get { return this.hitTestCode; }
		}

		// True for the grip on the top edge
		internal bool IsTop
		{
			get { return this.hitTestCode == 12; }
		}

		private Form Form
		{
			get { return this.dockArea.FindForm(); }
		}

		// The sizing cursor of the edge
		public override Cursor GetAdjustableCursor( Point point )
		{
			// The edge codes map to cursors: 10 and 11 resize sideways, 12 and 15 up and down, 13
			// and 17 along one diagonal, and 14 and 16 along the other.
			switch ( this.hitTestCode )
			{
				case 10:
				case 11: return Cursors.SizeWE;
				case 12:
				case 15: return Cursors.SizeNS;
				case 13:
				case 17: return Cursors.SizeNWSE;
				case 14:
				case 16: return Cursors.SizeNESW;
				default: return null;
			}
		}

		// Only a normal, sizable form is resized
		protected override bool CanStartAdjustment( MouseEventArgs e )
		{
			Form form = this.Form;

			// Maximized and minimized forms are not resized. The starting bounds are recorded only
			// for a form in the normal state.
			if ( form == null || form.WindowState != FormWindowState.Normal )
				return false;

			this.startBounds = form.Bounds;
			return e.Button == MouseButtons.Left;
		}

		// Moves the form's edge by the distance the mouse moved
		protected override void OnElementAdjusting( Point delta )
		{
			Form form = this.Form;

			if ( form == null )
				return;

			Rectangle b = this.startBounds;
			int left = b.Left, top = b.Top, right = b.Right, bottom = b.Bottom;

			// Each code moves the edges it names. 10, 13 and 16 move the left edge, 11, 14 and 17
			// the right, 12, 13 and 14 the top, and 15, 16 and 17 the bottom. Example: code 13
			// with delta (-10, 5) moves the left edge 10 left and the top edge 5 down.
			if ( this.hitTestCode == 10 || this.hitTestCode == 13 || this.hitTestCode == 16 )
				left += delta.X;

			if ( this.hitTestCode == 11 || this.hitTestCode == 14 || this.hitTestCode == 17 )
				right += delta.X;

			if ( this.hitTestCode == 12 || this.hitTestCode == 13 || this.hitTestCode == 14 )
				top += delta.Y;

			if ( this.hitTestCode == 15 || this.hitTestCode == 16 || this.hitTestCode == 17 )
				bottom += delta.Y;

			Size min = form.MinimumSize;

			// A step that would make the form smaller than its MinimumSize, or smaller than 100 by
			// 50, is ignored. The form keeps its last valid bounds.
			if ( right - left < Math.Max( min.Width, 100 ) || bottom - top < Math.Max( min.Height, 50 ) )
				return;

			form.Bounds = Rectangle.FromLTRB( left, top, right, bottom );
		}
	}

	#endregion UltraToolbarsDockAreaResizeUIElement

	#region Designer buttons

	// The designer button in the top dock area that adds a toolbar at design time
	public partial class NewToolbarButtonUIElement : Infragistics.Win.UltraWinToolbars.Design.ToolbarsDesignerButtonUIElement
	{
		internal NewToolbarButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		// Adds a toolbar with the next free key, docked at the top
		protected override bool ButtonClick( )
		{
			UltraToolbarsManager tm = this.ControlElement.UltraControl as UltraToolbarsManager;

			if ( tm != null )
			{
				// Starts at the count plus one and steps up until a key is free. Example: with two
				// toolbars and "UltraToolbar3" taken, the new key is "UltraToolbar4". The new
				// toolbar's caption is its key.
				int i = tm.Toolbars.Count + 1;

				while ( tm.Toolbars.Exists( "UltraToolbar" + i ) )
					i++;

				UltraToolbar toolbar = new UltraToolbar( "UltraToolbar" + i );
				toolbar.Text = toolbar.Key;
				tm.Toolbars.Add( toolbar );
			}

			return true;
		}
	}

	// The designer button in the top dock area that shows or hides the ribbon
	public partial class ShowRibbonButtonUIElement : Infragistics.Win.UltraWinToolbars.Design.ToolbarsDesignerButtonUIElement
	{
		internal ShowRibbonButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		// Toggles the ribbon's visibility
		protected override bool ButtonClick( )
		{
			UltraToolbarsManager tm = this.ControlElement.UltraControl as UltraToolbarsManager;

			// Does nothing when the control element does not belong to a toolbars manager.
			if ( tm != null )
				tm.Ribbon.Visible = !tm.Ribbon.Visible;

			return true;
		}
	}

	#endregion Designer buttons
}
