namespace Infragistics.Win.UltraWinToolbars
{
	#region VirtualTool Class

	// Added VirtualTool class to represent a virtualized tool. When minimized the toolbars
	// and menu tools don't have their CachedToolStateInfo collection populated. The logic
	// in designer that moves the tools when they are dragged around assumes that every
	// tool's tool state info is available. This class represents a virtualized tool. Instead
	// of using ToolBase instance directly accessors of this class should be used. Also 
	// added methods to the ToolStateInfo class that help represent things virtualy.
	// 
	// Added ability to be able to drop tools that are on a toolbar onto a dockable window
	// and have the positioning work in the same manner as normal tools.
	// 
	/// <summary>
	/// Virtualized tool. Either represents an actual tool or a placeholder tool that belongs
	/// to a dockable window.
	/// </summary>
	internal class VirtualTool
	{
		#region Private Vars

		private ToolBase tool;
		private IProvideToolCustomizeInfo placeholderTool;
		private bool isTool;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Accepts a ToolBase or an IProvideToolCustomizeInfo. If the object is both, isTool is
		/// true and the ToolBase members win.
		/// </summary>
		internal VirtualTool( object obj )
		{
			this.tool			= obj as ToolBase;
			this.placeholderTool= obj as IProvideToolCustomizeInfo;
			this.isTool			= null != this.tool;
				
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets a value indicating whether the insertion point is vertical or not.
		/// </summary>
		internal bool DrawInsertionPointVertically
		{
			get
			{
				// For a tool, a ribbon group decides first; otherwise the mark is vertical only on
				// a horizontal toolbar, and false for any other owner.
				if ( this.IsTool )
				{
					if ( this.OwnerIsRibbonGroup )
						return RibbonGroupToolLayoutDirection.Horizontal == this.OwningRibbonGroup.LayoutDirection;

					return this.OwnerIsToolbar && ! this.OwningToolbar.IsVertical;
				}
				
				// Always vertical for place holder tools.
				return true;
			}
		}

		/// <summary>
		/// Returns true if the virutal tool represents a tool object. False otherwise.
		/// </summary>
		internal bool IsTool
		{
			get
			{
				return this.isTool;
			}
		}

		/// <summary>
		/// Returns True if owner is an application menu area.
		/// </summary>
		internal bool OwnerIsApplicationMenuArea
		{
			get
			{
				if ( isTool )
					return this.tool.OwnerIsApplicationMenuArea;

				return this.placeholderTool.Owner is ApplicationMenuArea;
			}
		}

		/// <summary>
		/// Returns True if owner is a menu. False otherwise.
		/// </summary>
		internal bool OwnerIsMenu
		{
			get
			{
				if (isTool)
					return tool.OwnerIsMenuInternal;

				return this.placeholderTool.OwnerIsMenu;
			}
		}	

		/// <summary>
		/// Returns True if owner is a toolbar. False otherwise.
		/// </summary>
		internal bool OwnerIsToolbar
		{
			get
			{
				// For placeholders, an owner that is an UltraToolbarBase counts as a toolbar even
				// when the placeholder reports that it is not.
				if (isTool)
					return tool.OwnerIsToolbarInternal;
				else if ( this.placeholderTool.Owner is UltraToolbarBase )
					return true;

				return this.placeholderTool.OwnerIsToolbar;
			}
		}	

		/// <summary>
		/// Returns true if the owner is a RibbonGroup.
		/// </summary>
		internal bool OwnerIsRibbonGroup
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsRibbonGroup;

				return this.placeholderTool.Owner is RibbonGroup;
			}
		}

		/// <summary>
		/// Returns true if the owner is the Application Menu's Navigation Menu.
		/// </summary>		
		internal bool OwnerIsApplicationMenu2010NavigationMenu
		{
			get
			{
				if (isTool)
					return tool.OwnerIsApplicationMenu2010NavigationMenu;

				return this.placeholderTool.Owner is NavigationMenu;
			}
		}

		/// <summary>
		/// Returns the owner if it is the Application Menu's Navigation Menu.
		/// </summary>		
		internal NavigationMenu OwningApplicationMenu2010NavigationMenu
		{
			get
			{
				if (isTool)
					return tool.OwningApplicationMenu2010NavigationMenu;

				return this.placeholderTool.Owner as NavigationMenu;
			}
		}

		/// <summary>
		/// Returns a reference to the owner of the tool if it is a ApplicationMenuArea.
		/// </summary>
		internal ApplicationMenuArea OwningApplicationMenuArea
		{
			get
			{
				// The placeholder branch goes through Owner, which gives the same result as
				// placeholderTool.Owner.
				if( this.isTool )
					return this.tool.OwningApplicationMenuArea;
				else
					return this.Owner as ApplicationMenuArea;
			}
		}

		/// <summary>
		/// Returns a reference to the owning menu.
		/// </summary>
		internal PopupMenuTool OwningMenu
		{
			get
			{
				if( this.isTool )
					return this.tool.OwningMenuInternal;
				else
					return this.placeholderTool.OwningMenu;
			}
		}

		/// <summary>
		/// Returns a reference to the owning toolbar.
		/// </summary>
		internal UltraToolbarBase OwningToolbar
		{
			get
			{
				if (isTool)
					return tool.OwningToolbarInternal;
				else if ( this.placeholderTool.Owner is UltraToolbarBase )
					return this.placeholderTool.Owner as UltraToolbarBase;

				return this.placeholderTool.OwningToolbar;
			}
		}

		/// <summary>
		/// Returns the owning <see cref="RibbonGroup"/>.
		/// </summary>
		internal RibbonGroup OwningRibbonGroup
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningRibbonGroup;

				return this.placeholderTool.Owner as RibbonGroup;
			}
		}

		/// <summary>
		/// Returns a reference to the owner.
		/// </summary>
		internal object Owner
		{
			get
			{
				if (isTool)
					return tool.OwnerInternal;

				return this.placeholderTool.Owner;
			}
		}

		/// <summary>
		/// Returns a parent collection of the tool.
		/// </summary>
		internal ToolsCollectionBase ParentCollection 
		{
			get
			{
				if ( this.isTool ) 
					return this.tool.ParentCollection;
				else
				{
					// The order matters: the menu check comes first, and OwningToolbar.Tools is
					// the last resort, so it assumes the placeholder has an owning toolbar.
					if ( this.placeholderTool.OwnerIsMenu )
						return this.placeholderTool.OwningMenu.Tools;
					else if ( this.OwnerIsRibbonGroup )
						return this.OwningRibbonGroup.Tools;
					else if ( this.Owner is UltraToolbarBase )
						return ((UltraToolbarBase)this.Owner).Tools;
					else if ( this.OwnerIsApplicationMenuArea )
						return this.OwningApplicationMenuArea.Tools;
					else if (this.OwnerIsApplicationMenu2010NavigationMenu)
						return this.OwningApplicationMenu2010NavigationMenu.Tools;
					else
						return this.placeholderTool.OwningToolbar.Tools;
				}
			}
		}

		/// <summary>
		/// Returns the reference to the tool that this virtual tool represents. Returns
		/// null if this virtual tool does not represent a tool.
		/// </summary>
		internal ToolBase Tool
		{
			get
			{
				return this.tool;
			}
		}

		/// <summary>
		/// Returns the associated UIElement.
		/// </summary>		
		internal UIElement UIElement
		{
			get
			{
				if ( this.isTool )
					return this.tool.UIElement;
				else
					return this.placeholderTool.UIElement;
			}
		}

		#endregion // Properties

		#region ToString

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		/// <returns>A string representation of this object.</returns>
		public override string ToString()
		{
			// Checks the fields directly, so an object of neither type still gets a string.
			if ( null != this.tool )
				return string.Format( "VirtualTool - Tool='{0}'", this.tool );
			else if ( null != this.placeholderTool )
				return string.Format( "VirtualTool - PlaceHolder='{0}'", this.placeholderTool );
			else
				return "VirtualTool";
		}

		#endregion // ToString
	}
	#endregion // VirtualTool Class
}
