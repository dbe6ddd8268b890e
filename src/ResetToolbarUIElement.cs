/*
 * Marks a reset-personalized-settings menu entry so styling looks up the reset-toolbar role
 * through its manager, falling back to null without one.
 */
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ResetToolbarUIElement Class

	/// <summary>
    /// Represents the 'Reset Personalized Settings' button UIElement within the menu.
	/// </summary>
	public class ResetToolbarUIElement : SpecialCommandMenuItemUIElement
	{
		#region Constructor

		/// <summary>
		/// Internal, so only code in this assembly creates it; nothing is added beyond the base
		/// constructor.
		/// </summary>
		internal ResetToolbarUIElement( Infragistics.Win.UIElement parent, MenuItemBase menuItem )
            : base(parent, menuItem)
		{
		}

		#endregion Constructor

		#region UIRole

		/// <summary>
		/// Returns the role that is used for style resolution (Read-Only)
		/// </summary>
		/// <remarks>
		/// <para class="body">This method returns the role that should be used when resolving settings via the <see cref="UltraWinToolbars.StyleUtils"/> class.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// Read once into a local, so the null check and GetRole use the same manager.
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager != null)
					return StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemResetToolbar);

				// With no manager, callers get null instead of any role.
				return null;
			}
		}

		#endregion //UIRole
	}

	#endregion ResetToolbarUIElement Class
}
