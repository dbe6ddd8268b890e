using Microsoft.Win32;
using System.Windows.Forms;
using Infragistics.Win;

using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.UltraWinToolbars.Design
{
		#region DesignMiniToolbarButtonUIElement

		/// <summary>
		/// UIElement which draws a mini-toolbar designer button on the screen.
		/// </summary>
		public class DesignMiniToolbarButtonUIElement : ToolbarsDesignerButtonUIElement
		{
			#region Constructor

			/// <summary>
			/// Initializes new instance of <see cref="DesignMiniToolbarButtonUIElement"/> class.
			/// </summary>
			/// <param name="parent">Parent element.</param>
			public DesignMiniToolbarButtonUIElement(UIElement parent)
				: base(parent)
			{
			}

			#endregion Constructor

			#region Public Overrides

			/// <summary>
			/// Called when the user has clicked the primary element. Provides an
			/// opportunity to respond to user mouse activity.
			/// </summary> 
			protected override bool ButtonClick()
			{
				// The element can sit on a control that is not an UltraToolbarsManager, in which
				// case the click does nothing.
				UltraToolbarsManager manager = this.ControlElement.UltraControl as UltraToolbarsManager;

				if (manager != null)
					manager.MiniToolbar.ShowDesigner();

				// Returns true even when no manager was found, so the click always counts as
				// handled.
				return true;
			}

			#endregion Public Overrides
		}

		#endregion DesignMiniToolbarButtonUIElement
}
