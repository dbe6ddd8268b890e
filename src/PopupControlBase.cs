using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	// The control a menu agent drops down: the DropDownManager shows it in a borderless top-level window.
	// Its root element (GetControlUIElement) paints it and takes its mouse.
	internal abstract partial class PopupControlBase : Control
	{
		#region Member Variables

		private MenuAgentBase menuAgent;
		private ControlUIElementBase controlElement;
		private Size minimumDropDownSize = Size.Empty;
		private Size maximumDropDownSize = Size.Empty;

		#endregion //Member Variables

		#region Constructor

		protected PopupControlBase( MenuAgentBase menuAgent )
		{
			this.menuAgent = menuAgent;

			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.Selectable, false );
			this.TabStop = false;
			this.Font = PopupMenuItemUIElement.GetMenuBaseFont( menuAgent.ToolbarsManager );
		}

		#endregion //Constructor

		#region Abstract Methods

		// Supplies the root element of the popup.
		protected internal abstract ControlUIElementBase GetControlUIElement( );

		#endregion //Abstract Methods

		#region Properties

		internal MenuAgentBase MenuAgent
		{
			get { return this.menuAgent; }
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return null != this.menuAgent ? this.menuAgent.ToolbarsManager : null; }
		}

		// The root element, created on first use.
		internal ControlUIElementBase ControlElement
		{
			get
			{
				if ( null == this.controlElement )
				{
					this.controlElement = this.GetControlUIElement( );
					this.controlElement.Rect = this.ClientRectangle;
				}

				return this.controlElement;
			}
		}

		// The size the popup is first dropped down at.
		internal Size InitialSize
		{
			get { return this.Size; }
		}

		// The smallest size the user can resize the popup to.
		internal Size MinimumDropDownSize
		{
			get { return this.minimumDropDownSize; }
			set
			{
				this.minimumDropDownSize = value;
				this.MinimumSize = value;
			}
		}

		// The largest size the user can resize the popup to.
		internal Size MaximumDropDownSize
		{
			get { return this.maximumDropDownSize; }
			set
			{
				this.maximumDropDownSize = value;

				// Sizes near int.MaxValue mean "unbounded".
				if ( value.Width >= short.MaxValue || value.Height >= short.MaxValue )
					this.MaximumSize = Size.Empty;
				else
					this.MaximumSize = value;
			}
		}

		#endregion //Properties

		#region Methods

		internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
		{
			this.AccessibilityNotifyClients( accEvent, childID );
		}

		#endregion //Methods

		#region Overrides

		protected override AccessibleObject CreateAccessibilityInstance( )
		{
			return new PopupControlAccessibleObject( this );
		}

		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );

			// The root element hooks the control's paint and mouse events when it is created, so
			// it must exist before the popup is shown.
			this.ControlElement.DirtyChildElements( false );
		}

		protected override void OnPaintBackground( PaintEventArgs e )
		{
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && null != this.controlElement )
			{
				this.controlElement.Dispose( );
				this.controlElement = null;
			}

			base.Dispose( disposing );
		}

		#endregion //Overrides

		#region PopupControlAccessibleObject

		// Accessible object of the popup: a menu whose children are its shown items.
		private class PopupControlAccessibleObject : ControlAccessibleObject
		{
			private PopupControlBase popup;

			internal PopupControlAccessibleObject( PopupControlBase popup )
				: base( popup )
			{
				this.popup = popup;
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.MenuPopup; }
			}

			private MenuItemsCollection Items
			{
				get { return null != this.popup.MenuAgent ? this.popup.MenuAgent.MenuItems : null; }
			}

			// The 2007 application menu's window lists its areas and footer toolbar, as the menu's own object does
			private AccessibleObject ApplicationMenu
			{
				get { return this.popup is ApplicationMenuControl ? ( (PopupMenuAgent)this.popup.MenuAgent ).PopupMenuTool.AccessibilityObject : null; }
			}

			public override int GetChildCount( )
			{
				if ( null != this.ApplicationMenu )
					return this.ApplicationMenu.GetChildCount( );
				return null != this.Items ? this.Items.Count : 0;
			}

			public override AccessibleObject GetChild( int index )
			{
				if ( null != this.ApplicationMenu )
					return this.ApplicationMenu.GetChild( index );
				MenuItemBase item = null != this.Items ? this.Items[ index ] : null;
				return null != item ? item.AccessibilityObject : null;
			}

			public override AccessibleObject GetFocused( )
			{
				MenuItemBase item = null != this.popup.MenuAgent ? this.popup.MenuAgent.ActiveMenuItem : null;
				return null != item ? item.AccessibilityObject : null;
			}
		}

		#endregion //PopupControlAccessibleObject
	}

	// The popup control of an ordinary menu: its root element lays out the menu's items.
	internal partial class PopupMenuControl : PopupControlBase
	{
		private PopupMenuControlUIElement mainElement;

		internal PopupMenuControl( MenuAgentBase menuAgent )
			: base( menuAgent )
		{
		}

		protected internal override ControlUIElementBase GetControlUIElement( )
		{
			if ( null == this.mainElement )
				this.mainElement = new PopupMenuControlUIElement( this );

			return this.mainElement;
		}
	}
}
