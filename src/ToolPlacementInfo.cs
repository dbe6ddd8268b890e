/*
 * Records, for one tool definition, what type of tool it makes and where such a tool may be
 * placed. A throwaway instance is created from the definition, its type and placement flags are
 * copied into a record with only read-only properties, and the instance is then disposed. A
 * missing definition, or one that yields no ToolBase, gives a record that allows every location.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	internal partial class ToolPlacementInfo
	{
		/// <summary>
		/// Set only inside CreatePlacementInfo; nothing changes them afterwards.
		/// </summary>
		private Type toolType;
		private bool isVisibleOnMenus;
		private bool isVisibleOnToolbars;
		private bool isVisibleOnVerticalToolbars;
		private bool isVisibleOnRibbonGroup;
		private bool isVisibleOnQat;
		private bool requiresOffice2007Support;

		/// <summary>
		/// Private, so every record comes from CreatePlacementInfo.
		/// </summary>
		private ToolPlacementInfo( )
		{
		}

		// Creates a sample tool of the definition and records where it may be placed
		internal static ToolPlacementInfo CreatePlacementInfo( IToolDefinition toolDefinition )
		{
			ToolPlacementInfo info = new ToolPlacementInfo();
			// A null definition, or a CreateToolInstance result that is not a ToolBase, both leave
			// tool null and take the fallback below.
			ToolBase tool = toolDefinition != null ? toolDefinition.CreateToolInstance() as ToolBase : null;

			if ( tool == null )
			{
				// The fallback uses ToolBase as the type and allows every location;
				// requiresOffice2007Support keeps its default of false.
				info.toolType = typeof( ToolBase );
				info.isVisibleOnMenus = info.isVisibleOnToolbars = info.isVisibleOnVerticalToolbars =
					info.isVisibleOnRibbonGroup = info.isVisibleOnQat = true;
				return info;
			}

			info.toolType = tool.GetType();
			info.isVisibleOnMenus = tool.IsVisibleOnMenus;
			info.isVisibleOnToolbars = tool.IsVisibleOnToolbars;
			info.isVisibleOnVerticalToolbars = tool.IsVisibleOnVerticalToolbars;
			info.isVisibleOnRibbonGroup = tool.IsVisibleOnRibbonGroup;
			// Quick Access Toolbar placement is read from CanAddToQuickAccessToolbar.
			info.isVisibleOnQat = tool.CanAddToQuickAccessToolbar;
			info.requiresOffice2007Support = tool.RequiresOffice2007Support;

			// The sample exists only to be asked; the record keeps copies of its values, so
			// disposing it here leaves no reference behind.
			tool.Dispose();

			return info;
		}

		internal Type ToolType { get { return this.toolType; } }
		internal bool IsVisibleOnMenus { get { return this.isVisibleOnMenus; } }
		internal bool IsVisibleOnToolbars { get { return this.isVisibleOnToolbars; } }
		internal bool IsVisibleOnVerticalToolbars { get { return this.isVisibleOnVerticalToolbars; } }
		internal bool IsVisibleOnRibbonGroup { get { return this.isVisibleOnRibbonGroup; } }
		internal bool IsVisibleOnQat { get { return this.isVisibleOnQat; } }
		internal bool RequiresOffice2007Support { get { return this.requiresOffice2007Support; } }
	}
}
