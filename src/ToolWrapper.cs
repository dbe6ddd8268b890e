/*
 * Adapts tools for the customizer and UI Automation. ToolWrapper pairs a tool with a separator
 * flag and supplies list text through ToString. ToolBaseUiaProviderStub exposes a tool's name,
 * bounds, enabled state and default action by forwarding to the tool.
 */
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolWrapper

	internal partial class ToolWrapper : IToolWrapper
	{
		private ToolBase tool;
		private bool isSeparator;

		internal ToolWrapper( IToolBaseDesignerInfo tool ) : this( tool, false )
		{
		}

		internal ToolWrapper( IToolBaseDesignerInfo tool, bool isSeparator )
		{
			// The designer info must be a ToolBase or this cast throws.
			this.tool = (ToolBase)tool;
			this.isSeparator = isSeparator;
		}

		internal ToolBase Tool
		{
			get { return this.tool; }
		}

		internal bool IsSeparator
		{
			get { return this.isSeparator; }
		}

		public override string ToString()
		{
			// A separator shows as a row of dashes, and a wrapper with no tool shows an empty
			// string.
			if ( this.isSeparator )
				return "----------";

			return null != this.tool ? this.tool.CustomizerCaptionResolved : string.Empty;
		}

		IToolBaseDesignerInfo IToolWrapper.Tool
		{
			get { return this.tool; }
		}

		bool IToolWrapper.IsSeparator
		{
			get { return this.isSeparator; }
		}
	}

	#endregion ToolWrapper

	#region ToolBaseUiaProviderStub

	public partial class ToolBaseUiaProviderStub
	{
		private readonly ToolBase tool;

		internal ToolBaseUiaProviderStub( ToolBase tool )
		{
			this.tool = tool;
		}

		internal ToolBase Tool
		{
			get { return this.tool; }
		}

		internal string Name
		{
			get { return this.tool.AccessibilityObject.Name; }
		}

		internal System.Drawing.Rectangle BoundingRectangle
		{
			get { return this.tool.Bounds; }
		}

		internal bool IsEnabled
		{
			get { return this.tool.EnabledResolved; }
		}

		internal void Invoke()
		{
			this.tool.DoDefaultActionInternal();
		}
	}

	#endregion ToolBaseUiaProviderStub
}
