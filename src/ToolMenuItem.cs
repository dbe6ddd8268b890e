using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	// A menu item that stands for a tool of a popup menu: it shows the tool's caption, image and shortcut,
	// and clicking it clicks the tool (ToolClick).
	internal partial class ToolMenuItem : MenuItemBase
	{
		#region Member Variables

		private ToolBase tool;

		#endregion //Member Variables

		#region Constructor

		internal ToolMenuItem( ToolBase tool )
		{
			this.tool = tool;
		}

		#endregion //Constructor

		#region Base Class Overrides

		protected internal override ToolBase Tool
		{
			get { return this.tool; }
		}

		protected internal override string Text
		{
			get { return this.tool.CaptionResolved; }
		}

		protected internal override string ShortcutText
		{
			get
			{
				Shortcut shortcut = this.tool.ShortcutResolved;

				if ( shortcut == Shortcut.None )
					return string.Empty;

				return TypeDescriptorShortcut( shortcut );
			}
		}

		protected internal override bool Enabled
		{
			get { return this.tool.EnabledResolved; }
		}

		protected internal override bool RecentlyUsed
		{
			get { return this.tool.RecentlyUsedResolved; }
		}

		protected internal override bool IsFirstInGroup
		{
			get { return this.tool.IsFirstInGroupResolved; }
		}

		protected internal override bool CanDisplayToolTip
		{
			get { return true; }
		}

		internal override bool CanSetToolWidth
		{
			get { return true; }
		}

		// A gallery on a menu grows with the menu: the menu shows a resize handle and the item takes the room it gains.
		internal override bool AllowResize
		{
			get { return this.tool is PopupGalleryTool; }
		}

		internal override Size MaximumSize
		{
			get { return this.AllowResize ? new Size( short.MaxValue, short.MaxValue ) : base.MaximumSize; }
		}

		// A checked state button shows its check mark, or a frame around its image when its MenuDisplayStyle says so.
		protected internal override bool IsCheckedAsVisible
		{
			get { return this.tool is StateButtonTool && ( (StateButtonTool)this.tool ).Checked; }
		}

		protected internal override bool DrawStateUsingCheckmark
		{
			get { return this.IsCheckedAsVisible && !( this.tool is StateButtonTool && ( (StateButtonTool)this.tool ).MenuDisplayStyle == StateButtonMenuDisplayStyle.DisplayToolImage ); }
		}

		internal override bool IsLabelHeader
		{
			get { return this.tool is LabelTool; }
		}

		protected internal override bool CanActivate
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				return null == manager || null == manager.ToolBeingEdited || manager.ToolBeingEdited == this.tool;
			}
		}

		// True when activating the item also makes its tool the manager's active tool.
		protected virtual bool ActivatesTool
		{
			get { return true; }
		}

		protected internal override void Activate( )
		{
			base.Activate( );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( this.ActivatesTool && this.CanActivate && null != manager && manager.ActiveTool != this.tool )
				manager.InternalSetActiveTool( this.tool, false, false );
		}

		internal override Image GetImage( )
		{
			if ( !this.DisplayImage )
				return null;

			return this.tool.GetResolvedImage( true );
		}

		protected internal override int IncrementClickCount( )
		{
			return this.tool.IncrementClickCount( );
		}

		// An editor tool keeps the menu open: a click on it types into it in place.
		internal override bool CloseAllMenusWhenClicked
		{
			get { return !( this.tool is TextEditorToolBase ) && base.CloseAllMenusWhenClicked; }
		}

		// Clicks the tool: counts the click for the personalized menus and raises ToolClick.
		protected internal override void OnClick( )
		{
			PopupMenuItemUIElement element = this.UIElement as PopupMenuItemUIElement;

			if ( this.tool is TextEditorToolBase && null != element )
			{
				( (TextEditorToolBase)this.tool ).EnterEditMode( element, element.EditorRect );
				return;
			}

			this.IncrementClickCount( );
			this.tool.OnToolClick( );
		}

		#endregion //Base Class Overrides

		#region Private Methods

		// "CtrlShiftA" becomes "Ctrl+Shift+A".
		private static string TypeDescriptorShortcut( Shortcut shortcut )
		{
			return new KeysConverter( ).ConvertToString( (Keys)shortcut );
		}

		#endregion //Private Methods
	}
}
