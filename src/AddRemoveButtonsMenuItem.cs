/*
 * Supplies the "add or remove buttons" entry for a quick-customize tool, along with the popup
 * control and UI elements that host it. AddRemoveButtonsMenuItem wraps one QuickCustomizeTool and
 * sends dropdown, open-state and close requests to it. It uses the add/remove buttons menu when
 * the manager's resolved style is Standard and the toolbar picker menu for any other style. Its
 * own activated flag, set in Activate and cleared in Deactivate, is combined with the manager's
 * active and edited tools to decide DrawAsActive. AddRemoveButtonsUIElement reads that state, plus
 * its own hover flag, to pick borders. AddRemoveButtonsPopupControl creates one
 * AddRemoveButtonsPopupControlUIElement on first request, and a nested accessible object reports
 * the item as a selectable, childless menu item.
 */
using System;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinToolbars
{
	#region AddRemoveButtonsMenuItem Class

	/// <summary>
	/// Menu item bound to one QuickCustomizeTool. Most members are fixed overrides: always enabled,
	/// always a popup, always recently used, first in its group, with no image, image list or
	/// shortcut text. Opening, closing and open-state go through the tool.
	/// </summary>
	internal class AddRemoveButtonsMenuItem : MenuItemBase
	{
		#region Constants

		/// <summary>
		/// Appearance flag mask requested by the parameterless GetTextSize; only these properties
		/// are resolved before the text is measured.
		/// </summary>
		private const AppearancePropFlags TextSizingAppearanceFlags = (AppearancePropFlags)0x03E00008;

		#endregion	//Constants

		#region Member Variables

		/// <summary>
		/// Tool this item stands for. DropDown, CloseDropDown, IsOpen and Toolbar dereference it
		/// without a null check.
		/// </summary>
		private QuickCustomizeTool	tool = null;
		/// <summary>
		/// Set by Activate only after it has made this item's tool active, and cleared by
		/// Deactivate; DrawAsActive reads it.
		/// </summary>
		private bool			activated = false;

		#endregion	//Member Variables

		#region Constructor

		internal AddRemoveButtonsMenuItem( QuickCustomizeTool tool )
		{
			this.tool = tool;
		}

		#endregion	//Constructor

		#region Base Class Overrides

		#region Activate

		/// <summary>
		/// Nothing happens while a tool is being edited. Otherwise, since Enabled is always true
		/// here, the tool becomes the manager's active tool and the activation is recorded for
		/// DrawAsActive.
		/// </summary>
		protected internal override void Activate( )
		{
			if ( this.CanActivate )
			{
				base.Activate();

				if ( this.Enabled )
				{
					this.ToolbarsManager.InternalSetActiveTool( this.Tool, true, true );
					this.activated = true;
				}
			}
		}

		#endregion	//Activate

		#region CanActivate

		/// <summary>
		/// Blocks activation while the manager reports a tool being edited; with no manager at all,
		/// activation is allowed.
		/// </summary>
		protected internal override bool CanActivate
		{
			get
			{
				if ( this.ToolbarsManager != null && this.ToolbarsManager.ToolBeingEdited != null )
					return false;
			
				return true;
			}
		}

		#endregion	//CanActivate

		#region CanSetToolWidth

		internal override bool CanSetToolWidth
		{
			get { return false; }
		}

		#endregion //CanSetToolWidth

		#region CloseDropDown

		/// <summary>
		/// Only the toolbar picker menu is closed, and only when the owning agent is a
		/// QuickCustomizeAgent; the delay flag is ignored and the add/remove buttons menu is not
		/// closed here.
		/// </summary>
		protected internal override void CloseDropDown( bool delay )
		{
			QuickCustomizeAgent agent = this.MenuAgent as QuickCustomizeAgent;

			if ( null != agent )
				this.tool.CloseToolbarPickerMenu();
		}

		#endregion	//CloseDropDown

		#region CreateAccessibilityInstance

		/// <summary>
		/// Each call builds a new wrapper around the same tool and returns the AccessibleObject it
		/// exposes.
		/// </summary>
		protected internal override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance( )
		{
			return new AddRemoveButtonAccessibleObject( this.tool ).AccessibleObject;
		}
		#endregion	//CreateAccessibilityInstance

		#region Deactivate

		/// <summary>
		/// Clears the flag after the base call, so DrawAsActive falls back to IsOpen from then on.
		/// </summary>
		protected internal override void Deactivate( )
		{
			base.Deactivate( );

			this.activated = false;
		}

		#endregion	//Deactivate

		#region DisplayImage

		protected internal override bool DisplayImage
		{
			get
			{
				return false;
			}
		}

		#endregion	//DisplayImage

		#region DrawAsActive

		/// <summary>
		/// True while activated with no tool being edited, as long as no tool is active or this
		/// item's tool is the active one. Otherwise the item is highlighted only while its menu is
		/// open. Example: activated, nothing edited, but a different tool active → the result is
		/// IsOpen.
		/// </summary>
		protected internal override bool DrawAsActive
		{
			get
			{
				// active/pressed
				if ( this.activated &&
					this.ToolbarsManager.ToolBeingEdited == null )
				{
					if ( this.ToolbarsManager.ActiveTool == null )
						return true;

					if ( this.ToolbarsManager.ActiveTool == this.Tool )
						return true;
				}

				return this.IsOpen;
			}
		}

		#endregion	//DrawAsActive

		#region DropDown

		/// <summary>
		/// Clears the manager's active tool first, then opens the add/remove buttons menu for this
		/// toolbar in Standard style, or the toolbar picker menu in any other style. The alignRight
		/// argument is not forwarded; false is passed in its place.
		/// </summary>
		protected internal override void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
			this.ToolbarsManager.InternalSetActiveTool( null, false, true );

			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Standard )
				tool.DropDownAddRemoveButtonsMenu( this.Toolbar, owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, false, autocloseDropdown );
			else
				this.tool.DropDownToolbarPickerMenu( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, false, autocloseDropdown  );
		}

		#endregion	//DropDown

		#region Enabled

		protected internal override bool Enabled
		{ 
			get { return true; }
		}

		#endregion	//Enabled

		#region OnClick

		/// <summary>
		/// A click does not open anything here; it only clears the manager's active tool.
		/// </summary>
		protected internal override void OnClick( )
		{
			this.ToolbarsManager.InternalSetActiveTool( null, false, true );
		}

		#endregion	//OnClick

		#region GetMenuUIElement

		/// <summary>
		/// The previous element is reused only when its exact runtime type is
		/// AddRemoveButtonsUIElement; a derived type is not reused. Either way, InitializeElement
		/// rebinds the element to this item and the given parent.
		/// </summary>
		protected override UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
		{
			// see if we can reuse the previous element
			AddRemoveButtonsUIElement retValue = null;

			if ( previousElement != null &&
				 previousElement.GetType() == typeof( AddRemoveButtonsUIElement ) )
				retValue = previousElement as AddRemoveButtonsUIElement;

			if ( retValue == null )
				retValue = new AddRemoveButtonsUIElement( parentElement, this );

			retValue.InitializeElement( this, parentElement );

			return retValue;
		}

		#endregion	//GetMenuUIElement

		#region GetMenuUIElementType

		protected internal override Type GetMenuUIElementType( )
		{
			return typeof( AddRemoveButtonsUIElement );
		}

		#endregion	//GetMenuUIElementType

		#region GetTextSize

		/// <summary>
		/// Resolves the masked properties for the current DrawAsActive state, then measures through
		/// the overload below.
		/// </summary>
		protected internal override Size GetTextSize( )
		{
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags requestedProps = TextSizingAppearanceFlags;
			
			this.ResolveAppearance( ref appearance, ref requestedProps, this.DrawAsActive );

			return this.GetTextSize( ref appearance );			
		}

		#endregion	//GetTextSize

		#region GetTextSize( ref AppearanceData appearance )

		protected internal override Size GetTextSize( ref AppearanceData appearance )
		{
			// make sure the buttons text has been resolved or we'll exception.
			string tempString = this.Text;

			// No padding or image space is added; only the literal's measured size is returned.
			return this.MeasureString( ref appearance, null, tempString );
		}

		#endregion //GetTextSize( ref AppearanceData appearance )

		#region ImageList

		protected internal override ImageList ImageList
		{
			get
			{
				return null;
			}
		}

		#endregion	//ImageList

		#region IsFirstInGroup

		protected internal override bool IsFirstInGroup
		{
			get { return true; }
		}

		#endregion	//IsFirstInGroup

		#region IsOpen

		/// <summary>
		/// Reads the open-state of whichever menu DropDown opens for the current style, so the two
		/// always agree.
		/// </summary>
		protected internal override bool IsOpen
		{
			get
			{
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Standard )
					return this.tool.IsAddRemoveButtonsMenuOpen;
				else
					return this.tool.IsToolbarPickerMenuOpen;
			}
		}

		#endregion	//IsOpen

		#region IsPopup

		protected internal override bool IsPopup
		{
			get { return true; }
		}

		#endregion	//IsPopup

		#region IsSameMenuItem

		/// <summary>
		/// Two items match when both are AddRemoveButtonsMenuItem instances wrapping the same tool.
		/// The local named tool hides the field inside this method.
		/// </summary>
		internal override bool IsSameMenuItem( MenuItemBase menuItem )
		{
			AddRemoveButtonsMenuItem tool = menuItem as AddRemoveButtonsMenuItem;

			return tool != null && tool.Tool == this.Tool;
		}

		#endregion //IsSameMenuItem

		#region Padding

		protected internal override System.Drawing.Size Padding
		{
			get
			{
				// Standard style uses a fixed padding of 2 horizontally and 1 vertically; other
				// styles keep the base padding.
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Standard )
					return new System.Drawing.Size( 2, 1 );
				else
					return base.Padding;
			}
		}

		#endregion	//Padding

		#region RecentlyUsed

		/// <summary>
		/// Indicates if the AddRemoveButtons item is shown in the dropdown.
		/// </summary>
		protected internal override bool RecentlyUsed
		{
			get { return true; }
		}

		#endregion	//RecentlyUsed

		#region RepositionDropDown

		/// <summary>
		/// Left empty, so the tool's menus are not moved when a reposition is requested.
		/// </summary>
		protected internal override void RepositionDropDown( Point newLocation, Rectangle newExclusionRect )
		{
		} 

		#endregion	//RepositionDropDown

		#region ResolveAppearance

		/// <summary>
		/// Resolution is layered, and each step removes the flags it satisfied from requestedProps,
		/// so later steps and the final manager call skip them. Office2007 and Office2010 hand
		/// everything to the manager and return at once.
		/// </summary>
		protected internal override void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 ||
				this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2010 )
			{
				this.ToolbarsManager.ResolvePopupItemAppearance( this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this );
				return;
			}
			
			if ( drawAsActive &&
				this.ToolbarsManager.StyleResolved == ToolbarStyle.Standard &&
				( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
    		{
				// In Standard style an active item keeps its normal back and fore colors: they are
				// resolved here with drawAsActive false, before the active pass at the end can
				// supply them.
				AppearancePropFlags tempProps1 = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;					

				this.ToolbarsManager.ResolvePopupItemAppearance( this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref tempProps1, false, this );

				// if both colors have been resolved they no longer need to be requested
				if ( tempProps1 == 0 )
					requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor );
			}

			// if needed the text will be left aligned within the width of the buttons
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			// text is always centered vertcially since the row height is always fixed
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// Office2003 paints an open item in the menu icon area color and removes BackColor, so
			// the MSColors step below leaves it alone.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && 
				this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003 &&
				this.IsOpen )
			{
				appearance.BackColor = XPItemColor.MenuIconArea;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// With MSColors present, open takes priority over active when choosing the highlight.
			// The back color is skipped when it was already set, and the flag is cleared once
			// handled.
			if ( this.ToolbarsManager.MSColors != null && (this.IsOpen || drawAsActive) )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackColor ) == false )
				{
					if ( this.IsOpen )
						appearance.BackColor = this.ToolbarsManager.MSColors.AddRemoveOpenHighlight;
					else if ( drawAsActive )
						appearance.BackColor = this.ToolbarsManager.MSColors.AddRemoveHighlight;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				// Only an active, closed item whose button style is VisualStudioMenuBarItem gets a
				// vertical gradient to the second add/remove highlight color, each part skipped if
				// already set.
				if ( this.ButtonStyle == UIElementButtonStyle.VisualStudioMenuBarItem && !this.IsOpen && drawAsActive )
				{
					if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 && appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackColor2 ) == false )
					{
						appearance.BackColor2 = Infragistics.Win.WindowsVistaColorTable.Colors.AddRemoveHighlight2;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 && appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackGradientStyle ) == false )
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}
			}
				
			// For non-Office2000 styles an open item is resolved as inactive, except in
			// WindowsVista, which keeps drawAsActive.
			bool drawActive;
			
			if ( this.ToolbarsManager.IsNonOffice2000Style && this.IsOpen && this.ToolbarsManager.StyleResolved != ToolbarStyle.WindowsVista ) 
				drawActive = false;
			else
				drawActive = drawAsActive;
			
			// Final pass fills whatever flags remain, using the popup tool of this item's tool, or
			// null when Tool is null.
			ToolbarsManager.ResolvePopupItemAppearance( this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref requestedProps, drawActive, this );
		}

		#endregion //ResolveAppearance

		#region ShortcutText

		protected internal override string ShortcutText
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion	//ShortcutText

		#region Text

		protected internal override string Text
		{
			get
			{
				// Shared manager literal; the accessible object extracts its mnemonic character
				// and strips mnemonics from it.
				return UltraToolbarsManager.AddRemoveButtonsLiteral;
			}
		}

		#endregion	//Text

		#region Tool

		protected internal override ToolBase Tool
		{
			get { return tool; }
		}

		#endregion	//Tool

		#region Toolbar

		internal UltraToolbarBase Toolbar
		{
			// Toolbar owning the quick-customize tool; DropDown passes it to the add/remove
			// buttons menu and the UI element reads it.
			get { return (UltraToolbarBase)this.tool.Toolbar; }
		}

		#endregion	//Toolbar

		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// Null when there is no manager; otherwise the add/remove tool popup role is
				// looked up from the manager.
				UltraToolbarsManager manager = this.ToolbarsManager;

				return manager == null ? null : StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemAddRemoveToolPopup);
			}
		}

		#endregion //UIRole

		#region AccessibilityObject

		/// <summary>
		/// Accessibility wrapper for the item. It is a leaf: no children, no focus, no selection
		/// and no navigation. Bounds, parent and marshalling control all come from the tool.
		/// </summary>
		private class AddRemoveButtonAccessibleObject : AccessibleObjectWrapper
		{
			QuickCustomizeTool tool;

			public AddRemoveButtonAccessibleObject( QuickCustomizeTool tool )
			{
				this.tool = tool;
			}

			#region Bounds

			public override Rectangle Bounds
			{
				get
				{
					// Screen bounds of the tool's UI element; empty when there is no element or
					// when the screen conversion throws.
					UIElement element = this.tool.UIElement;

					if ( element == null )
						return Rectangle.Empty;

					try
					{
						return element.Control.RectangleToScreen( element.Rect );
					}
					catch
					{
						return Rectangle.Empty;
					}
				}
			}

			#endregion //Bounds

			#region Description

			public override string Description
			{
				get
				{
					return null;
				}
			}

			#endregion //Description

			#region GetChild
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				return null;
			}
			#endregion GetChild

			#region GetChildCount
			/// <summary>
			/// Returns the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>Returns 0.</returns>
			public override int GetChildCount()
			{
				return 0;
			}
			#endregion GetChildCount

			#region GetFocused
			/// <summary>
			/// Retrieves the object that has the keyboard focus. 
			/// </summary>
			/// <returns>Returns null.</returns>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				return null;
			}
			#endregion  GetFocused

			#region GetMarshallingControl
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				// Marshals through the manager's DockWithinContainer, or returns null when the
				// tool has no manager in a control.
				UltraToolbarsManager tbManager = this.tool.ToolbarsManagerInControl;

				return tbManager == null ? null : tbManager.DockWithinContainer;
			}
			#endregion GetMarshallingControl

			#region GetSelected
			/// <summary>
			/// Retrieves the selected child, if any.
			/// </summary>
			/// <returns>Returns null.</returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				return null;
				
			}
			#endregion GetSelected

			#region HitTest
			/// <summary>
			/// Retrieves the child the mouse is on.
			/// </summary>
			/// <param name="x">x-coordinate</param>
			/// <param name="y">y-coordinate</param>
			public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
			{
				return base.HitTest (x, y);
			}
			#endregion HitTest

			#region KeyboardShortcut

			public override System.String KeyboardShortcut
			{
				get
				{
					// The character at the 0 index would not be the accelerator so 
					// we need to get it from the item text.
					char c = Utilities.GetFirstMnemonicChar(UltraToolbarsManager.AddRemoveButtonsLiteral);
					// Null when the literal has no mnemonic character; otherwise that character as
					// a one-character string.
					return c == '\0' ? null : new string(c, 1);
				}
			}

			#endregion //KeyboardShortcut

			#region Name

			public override string Name
			{
				get
				{
					// A non-empty name set on the base wins; otherwise the literal is returned
					// with mnemonics stripped.
					string name = base.Name;
					return null != name && name.Length > 0 ? name : Utilities.StripMnemonics(UltraToolbarsManager.AddRemoveButtonsLiteral);
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion Name

			#region Navigate
			/// <summary>
			/// Navigates to another accessible object. Returns null. 
			/// </summary>
			[SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations")]
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				return null;
			}
			#endregion Navigate

			#region Parent

			public override System.Windows.Forms.AccessibleObject Parent
			{
				get
				{
					// Parent is the tool's own accessible object.
					return this.tool.AccessibilityObject;
				}
			}

			#endregion Parent

			#region Role
			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{
					return System.Windows.Forms.AccessibleRole.MenuItem;
				}
			}
			#endregion Role

			#region Select

			public override void Select(System.Windows.Forms.AccessibleSelection flags)
			{
			}

			#endregion Select

			#region State
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{
					// Always reports Selectable only, whatever the focus or open state.
					AccessibleStates value = AccessibleStates.Selectable;

					return value;
				}
			}
			#endregion State
		}
		#endregion //AccessibilityObject

		#endregion	//Base Class Overrides
	}

	#endregion	// -- AddRemoveButtonsMenuItem Class --

	#region AddRemoveButtonsPopupControl Class

/// <summary>
/// Popup that hosts the add/remove buttons menu. The agent it is built with must be an
/// AddRemoveButtonsAgent for Toolbar to resolve.
/// </summary>
internal sealed class AddRemoveButtonsPopupControl : PopupControlBase
{
	#region Member Variables

	private AddRemoveButtonsPopupControlUIElement mainElement;

	#endregion	// Member Variables

	#region Private/Internal Properties

	#region AddRemoveButtonsAgent
	internal AddRemoveButtonsAgent AddRemoveButtonsAgent
	{
		get
		{
			// Null when the base MenuAgent is another agent type; Toolbar dereferences this result
			// directly.
			return this.MenuAgent as AddRemoveButtonsAgent;
		}
	}
	#endregion AddRemoveButtonsAgent

	#region Toolbar

	internal UltraToolbarBase Toolbar
	{
		get
		{
			return this.AddRemoveButtonsAgent.QuickCustomizeTool.Toolbar;
		}
	}

	#endregion	// Toolbar

	#endregion	// Private/Internal Properties

	#region Constructor

	internal AddRemoveButtonsPopupControl( AddRemoveButtonsAgent agent )
		: base( agent )
	{
	}

	#endregion	// Constructor

	#region Base Class Overrides

	#region GetControlUIElement

	/// <summary>
	/// Creates the main element on the first request and returns that same instance afterwards.
	/// </summary>
	protected internal override ControlUIElementBase GetControlUIElement( )
	{
		if ( this.mainElement == null )
			this.mainElement = new AddRemoveButtonsPopupControlUIElement( this );

		return this.mainElement;
	}

	#endregion	// GetControlUIElement

	#endregion //Base Class Overrides
}

#endregion	// AddRemoveButtonsPopupControl Class

#region AddRemoveButtonsPopupControlUIElement Class

/// <summary>
/// Control element of the popup; it reaches the toolbar through its owning
/// AddRemoveButtonsPopupControl.
/// </summary>
public class AddRemoveButtonsPopupControlUIElement : PopupMenuControlUIElement
{
	#region Constructor

	internal AddRemoveButtonsPopupControlUIElement( AddRemoveButtonsPopupControl popupControl )
		: base( popupControl )
	{
	}

	#endregion	// Constructor

	#region Base Class Overrides

	#region ChildElementArrayCapacity

	protected override int ChildElementArrayCapacity
	{
		get
		{
			// One slot per toolbar tool plus 5 spare; for example, 12 tools gives an initial
			// capacity of 17.
			return this.Toolbar.Tools.Count + 5; // 5 for additional pickers and seperators and extra room just to make sure
		}
	}

	#endregion	// ChildElementArrayCapacity

	#endregion	// Base Class Overrides

	#region Private/Internal Properties

	#region Toolbar

	public UltraToolbarBase Toolbar
	{
		get
		{
			// The cast assumes the popup control is always an AddRemoveButtonsPopupControl, which
			// the internal constructor enforces.
			return ((AddRemoveButtonsPopupControl)this.PopupControl).Toolbar;
		}
	}

	#endregion	// Toolbar

	#endregion	// Private/Internal Properties
}

#endregion	// AddRemoveButtonsPopupControlUIElement Class

#region AddRemoveButtonsUIElement Class

/// <summary>
/// Element that draws the add/remove item. It tracks mouse hover itself and combines hover with the
/// menu item's DrawAsActive and the tool's open menus to choose borders.
/// </summary>
public class AddRemoveButtonsUIElement : PopupMenuItemUIElement
{
	#region Member Variables

	/// <summary>
	/// Set on mouse enter and cleared on mouse leave; BorderStyle uses it to draw hover borders.
	/// </summary>
	private bool mouseOverElement = false;

	#endregion	// Member Variables

	#region Constructor

	internal AddRemoveButtonsUIElement( UIElement parent, AddRemoveButtonsMenuItem menuItem )
		: base( parent, menuItem )
	{
	}

	#endregion	// Constructor

	#region Base Class Overrides

	#region OnDoubleClick

	/// <summary>
	/// Left empty, so double-clicking this element does nothing.
	/// </summary>
	protected override void OnDoubleClick( bool adjustableArea )
	{
	}

	#endregion	// OnDoubleClick

	#region BorderSides
	/// <summary>
	/// Returns the 3D borders to be drawwn based on the UIElement's BorderStyle
	/// </summary>
	public override System.Windows.Forms.Border3DSide BorderSides
	{
		get
		{
			// With MSColors present, no sides are drawn. Otherwise, only while the add/remove menu
			// is open in Office2003 style, the side facing the dropdown is left out; for example,
			// Below omits Bottom. In every other case all sides are drawn.
			if ( null != ToolbarsManager.MSColors )
				return (System.Windows.Forms.Border3DSide)0;

			QuickCustomizeTool qCustomTool = this.Toolbar.QuickCustomizeTool as QuickCustomizeTool;
			if ( null != qCustomTool && qCustomTool.IsAddRemoveButtonsMenuOpen && qCustomTool.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003 )
			{
				switch ( qCustomTool.DropDownLocation )
				{
					case DropDownLocation.Below: 
						return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top | System.Windows.Forms.Border3DSide.Right;
					case DropDownLocation.Above:
						return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Right | System.Windows.Forms.Border3DSide.Bottom;
					case DropDownLocation.Left:
						return System.Windows.Forms.Border3DSide.Top | System.Windows.Forms.Border3DSide.Right | System.Windows.Forms.Border3DSide.Bottom;
					case DropDownLocation.Right: 
						return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top | System.Windows.Forms.Border3DSide.Bottom;
					default:
						return base.BorderSides;
				}
			}

			return System.Windows.Forms.Border3DSide.All;
		}
	}

	#endregion //BorderSides

	#region BorderStyle


	/// <summary>
	/// Returns the border style of the UIElement
	/// </summary>
	public override UIElementBorderStyle BorderStyle
	{
		get 
		{
			// Returns Default without a manager. Open menus decide first: Standard with the
			// add/remove menu open gives InsetSoft; Office2003 with the picker open gives None;
			// MSColors with the picker open gives Solid. Otherwise, hover or active gives
			// InsetSoft in Standard and Solid elsewhere, and an idle element gets None.
			UltraToolbarsManager tm = this.ToolbarsManager;

			if ( tm == null )
				return UIElementBorderStyle.Default;

			QuickCustomizeTool qCustomTool = this.Toolbar != null ? this.Toolbar.QuickCustomizeTool as QuickCustomizeTool : null;

			if ( tm.StyleResolved == ToolbarStyle.Standard ) 
			{
				if ( qCustomTool.IsAddRemoveButtonsMenuOpen )
					return UIElementBorderStyle.InsetSoft;
			}
			else if ( tm.StyleResolved == ToolbarStyle.Office2003 && qCustomTool.IsToolbarPickerMenuOpen )
			{
				return UIElementBorderStyle.None;
			}
			else if ( this.ToolbarsManager.MSColors != null && qCustomTool.IsToolbarPickerMenuOpen )
			{
				return UIElementBorderStyle.Solid;				
			}

			if ( this.mouseOverElement || this.MenuItem.DrawAsActive )
			{
				if ( tm.StyleResolved == ToolbarStyle.Standard )
					return UIElementBorderStyle.InsetSoft;
				else
					return UIElementBorderStyle.Solid;
			}

			return UIElementBorderStyle.None;
			
		}
	}


	#endregion //BorderStyle


	#region OnMouseEnter

	protected override void OnMouseEnter( )
	{
		base.OnMouseEnter( );

		this.mouseOverElement = true;
	}

	#endregion	// OnMouseEnter

	#region OnMouseLeave

	protected override void OnMouseLeave( )
	{
		base.OnMouseLeave();

		this.mouseOverElement = false;
	}

	#endregion	// OnMouseLeave

	#endregion	// Base Class Overrides

	#region Private/Internal Properties

	#region Toolbar

	public UltraToolbarBase Toolbar
	{
		get
		{
			// Null when the element's primary context is not an AddRemoveButtonsMenuItem, in which
			// case BorderStyle finds no quick-customize tool.
			if ( this.PrimaryContext is AddRemoveButtonsMenuItem )
				return ((AddRemoveButtonsMenuItem)this.PrimaryContext).Toolbar;
			else
				return null;
		}
	}

	#endregion	// Toolbar

	#endregion	// Private/Internal Properties
}

#endregion	// AddRemoveButtonsUIElement Class

}
