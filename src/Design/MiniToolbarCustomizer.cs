using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
	/// The customizer used to display the mini toolbar within the designer.
	/// </summary>
	internal class MiniToolbarCustomizer : InPlaceCustomizer
	{
		/// <summary>
		/// Gets the UI provider that removes host commands while root tool context menus are open.
		/// </summary>
		public MiniToolbarCustomizer( IUltraToolbarsManagerDesigner designer ) 
            : base(designer, x => { return new InPlaceCustomizerUIProvider((InPlaceCustomizer)x); })
		{
		}

		#region ShouldDisplayDesignerButtons
		/// <summary>
		/// Returns true if designer buttons should be displayed.
		/// </summary>
		public override bool ShouldDisplayDesignerButtons
		{
			get
			{
				// designer buttons don't make sense when using the mini toolbar in the designer
				return false;
			}
		}
		#endregion ShouldDisplayDesignerButtons

		#region ShouldDisplayNewToolPlaceHolder
		/// <summary>
		/// Returns whether to display the place holder used to add a new tool 
		/// to a tool owner in the hierarchy designer
		/// </summary>
		/// <param name="toolsOwner">The tool owner for which to decide whether to show the place holder.</param>
		/// <returns>True if new tool place holder should be displayed for the specified tool owner.</returns>
		public override bool ShouldDisplayNewToolPlaceHolder( object toolsOwner )
		{
			// have the mini toolbar hide the tool node
			if ( !( toolsOwner is MiniToolbar ) )
				return false;

			// Only the MiniToolbar shows a new-tool placeholder, and then only if the base check
			// also allows it.
			return base.ShouldDisplayNewToolPlaceHolder(toolsOwner);
		}
		#endregion ShouldDisplayNewToolPlaceHolder

		#region ShouldDisplayRibbonAddButtons
		/// <summary>
		/// Returns true if ribbon add group and tabs buttons should be displayed.
		/// </summary>
		public override bool ShouldDisplayRibbonAddButtons
		{
			get
			{
				return false;
			}
		}
		#endregion ShouldDisplayRibbonAddButtons
	}
}
