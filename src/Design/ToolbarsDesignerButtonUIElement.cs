using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Provides custom appearance for the buttons found on panels but overridden in the designer.
	/// </summary>
    public abstract class ToolbarsDesignerButtonUIElement : ImageAndTextButtonExUIElement
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ToolbarsDesignerButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element</param>
		protected ToolbarsDesignerButtonUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Initializes the appearance based on a set of required properties.
		/// </summary>
		/// <param name="appearance">The appearance data to be initialized based on conditions</param>
		/// <param name="requestedProps">The requested properties which determine which appearance properties need to be initialized.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// Only apply the custom colors and cursor if an
			// UltraWinToolbarsManager has been hooked up
			UltraToolbarsDockArea area = this.Control as UltraToolbarsDockArea;
            // The designer colors are applied only inside a dock area that has a toolbars manager,
            // and before the base so the base resolves the rest.
            if (area != null && area.ToolbarsManager != null )
            {
                UltraToolbarsManager.ResolveDesignerButtonAppearance(ref appearance, ref requestedProps);
            }

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements()
		{
            // Never drawn as disabled, so these buttons always respond to clicks.
            this.ButtonState = this.ButtonState & ~UIElementButtonState.Disabled;

            base.PositionChildElements();
		}

	}
}
