using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Design-time helpers for toolbars.
	/// </summary>
	internal static class ToolbarDesigner
	{
		/// <summary>
		/// Brings a toolbar whose tools are clones of another toolbar's tools (the toolbar it stands
		/// for) up to date with that toolbar: clones of removed tools go, tools added since get a clone
		/// at their index. With invalidate, the toolbar is then repainted (at once with update).
		/// </summary>
		internal static void UpdateClonedMergedTools(UltraToolbar clone, bool invalidate, bool update)
		{
			IToolsCollectionBaseDesignerInfo cloneTools = ((IUltraToolbarDesignerInfo)clone).Tools;
			UltraToolbar source = clone.UnderlyingToolbar;

			if (source == null || source == clone)
				return;

			IToolsCollectionBaseDesignerInfo sourceTools = ((IUltraToolbarDesignerInfo)source).Tools;
			List<IToolBaseDesignerInfo> cloned = new List<IToolBaseDesignerInfo>();

			for (int i = cloneTools.Count - 1; i >= 0; i--)
			{
				IToolBaseDesignerInfo tool = cloneTools[i];

				if (tool.ClonedFromTool != null && sourceTools.IndexOf(tool.ClonedFromTool) < 0)
					cloneTools.Remove(tool);
				else if (tool.ClonedFromTool != null)
					cloned.Add(tool.ClonedFromTool);
			}

			for (int i = 0; i < sourceTools.Count; i++)
			{
				if (!cloned.Contains(sourceTools[i]))
					cloneTools.InternalInsertAt(sourceTools[i], Math.Min(i, cloneTools.Count), false);
			}

			if (invalidate)
				clone.InvalidateUIElement(update);
		}
	}
}
