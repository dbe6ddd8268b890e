using System.ComponentModel.Design;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	#region DesignTimeToolbarDragCustomizer
	/// <summary>
	/// The customizer class used for design-time toolbar dragging.
	/// </summary>
	internal class DesignTimeToolbarDragCustomizer : InPlaceCustomizerBase
	{
		#region Constructor

		/// <summary>
		/// Used only for dragging a toolbar, so tool customization and the ribbon add buttons are
		/// turned off.
		/// </summary>
		internal DesignTimeToolbarDragCustomizer( IUltraToolbarsManagerDesigner designer )
            : base(designer, x => { return new DesignTimeToolbarCustomizerUIProvider(x); })
		{
		}
		#endregion Constructor

		#region Overrides

		#region AllowToolCustomization
		/// <summary>
		/// Returns false since this customizer is only used for dragging
		/// a toolbar within the designer.
		/// </summary>
		public override bool AllowToolCustomization
		{
			get 
			{ 
				return false;
			}
		}
		#endregion AllowToolCustomization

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
		#endregion Overrides
	}
	#endregion DesignTimeToolbarDragCustomizer
}
