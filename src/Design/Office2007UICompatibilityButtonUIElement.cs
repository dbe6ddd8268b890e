using System;
using System.Text;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// UIElement which draws an Office2007UICompatibilityButton on the screen.
	/// </summary>
	public class Office2007UICompatibilityButtonUIElement : ToolbarsDesignerButtonUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes new instance of <see cref="Office2007UICompatibilityButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public Office2007UICompatibilityButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		#endregion Constructor

		#region Base Class Overrides

		/// <summary>
		/// Called when the user has clicked the primary element. Provides an
		/// opportunity to respond to user mouse activity.
		/// </summary>
		protected override bool ButtonClick()
		{
			// Nothing happens when the element is not hosted by an UltraToolbarsManager.
			UltraToolbarsManager manager = this.ControlElement.UltraControl as UltraToolbarsManager;

			if (manager != null)
			{
				try
				{
					// The setter may throw; its message is shown to the user and the value stays
					// as it was.
					manager.Office2007UICompatibility = !manager.Office2007UICompatibility;
				}
				catch (Exception e)
				{
					// Use UltraMessageBoxManager which will take care of using the 
					// right container to display the message box.
					// 
					UltraMessageBox.UltraMessageBoxManager.Show( e.Message, Infragistics.Shared.SR.GetString("ErrorMessageCaption") );
				}
			}

			// Returns true even if the toggle failed, so the click counts as handled.
			return true;
		}

		#endregion Base Class Overrides
	}
}
