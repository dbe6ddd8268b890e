/*
 * Lays out the menu agent's items from its first item index, gives the area a transparent back
 * color unless one was already resolved, and answers requests for a menu agent with its own.
 */
using System;
using Infragistics.Win;
namespace Infragistics.Win.UltraWinToolbars
{

	/// <summary>
	/// Specialized <see cref="MenuItemAreaUIElement"/> used for the content area menu.
	/// </summary>
	public class BackStageContentAreaMenuUIElement : MenuItemAreaUIElement
	{
		#region Constructor

		internal BackStageContentAreaMenuUIElement(Infragistics.Win.UIElement parent, MenuAgentBase menuAgent)
			: base(parent, menuAgent)
		{
		}
		#endregion Constructor

		/// <summary>
		/// Initializes an <see cref="AppearanceData"/> structure using the properties of this UIElement.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			base.InitAppearance(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = System.Drawing.Color.Transparent;
				// XOR clears the flag here because the check above proved it set, marking back
				// color as resolved.
				requestedProps ^= AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Positions the ChildElements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The start index comes from the agent's default context, so items before it are not
			// positioned.
			this.PositionMenuItems(this.MenuAgent.MenuItems, this.MenuAgent.GetFirstItemIndex(this.MenuAgent.DefaultContext));
		}

		/// <summary>
		/// Returns the closest context of the specified type starting with this element 
		/// and then checking the parent elements.
		/// </summary>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			if (type != null)
			{
				// Any type deriving from MenuAgentBase gets this element's agent directly, without
				// checking parents; null and other types fall through to base.
				if ( type == typeof(MenuAgentBase) || type.IsSubclassOf(typeof(MenuAgentBase)))
				{
					return this.MenuAgent;
				}
			}

			return base.GetContext(type, checkParentElementContexts);
		}

		internal void SetParentInternal(UIElement parent)
		{
			// Exposes protected SetParent to same-assembly callers for reparenting.
			this.SetParent(parent);
		}
	}
}
