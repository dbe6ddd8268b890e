using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbars' application styling helpers: the roles the toolbars' elements take their style
	/// from, and the cached resolution of the manager's styled properties.
	/// </summary>
	internal static class StyleUtils
	{
		/// <summary>The roles of the toolbars' elements; each resolves through the manager's component role by name.</summary>
		internal enum Role
		{
			ApplicationMenu,
			ApplicationMenu2010ContentArea,
			ApplicationMenu2010NavigationMenu,
			Menu,
			MenuCheckMark,
			MenuIconArea,
			MenuIconAreaExpanded,
			MenuItem,
			MenuItemAddRemoveTool,
			MenuItemAddRemoveToolPopup,
			MenuItemMaskedEdit,
			MenuItemPopupGalleryFilterList,
			MenuItemResetToolbar,
			MenuScrollButtonDown,
			MenuScrollButtonUp,
			PopupGalleryFilterListMenu,
			PopupMenuResizeHandle,
			RibbonGroupItem,
			RibbonGroupItemButtonGroup,
			RibbonGroupItemMaskedEdit,
			ToolEditAreaHorizontal,
			ToolEditAreaVertical,
			ToolbarCloseButton,
			ToolbarFloatingCaption,
			ToolbarItem,
			ToolbarItemMaskedEdit,
		}

		/// <summary>
		/// The manager's properties whose resolved value is cached in its component role; the value is
		/// the cache slot (the manager also writes the Style slot directly, as slot 2).
		/// </summary>
		internal enum CustomProperty
		{
			Style = 2,
		}

		/// <summary>The role of the given kind for the manager's elements, or null without a manager.</summary>
		internal static UIRole GetRole(UltraToolbarsManager manager, Role role)
		{
			ComponentRole componentRole = manager == null ? null : manager.ComponentRole;

			return componentRole == null ? null : componentRole.GetRole(role.ToString());
		}

		/// <summary>In which order the style and the control's own settings are read.</summary>
		internal static ResolutionOrderInfo GetResolutionOrder(UltraToolbarsManager manager)
		{
			ComponentRole componentRole = manager == null ? null : manager.ComponentRole;

			return componentRole == null
				? new ResolutionOrderInfo(ResolutionOrder.ControlOnly)
				: componentRole.GetResolutionOrderInfo();
		}

		/// <summary>
		/// Resolves the property from the control's value, taking <paramref name="resolvedDefault"/> where the
		/// control's value is <paramref name="defaultValue"/>, and caches the result.
		/// </summary>
		internal static object CachePropertyValue(UltraToolbarsManager manager, CustomProperty property, object controlValue, object defaultValue, object resolvedDefault)
		{
			return manager.ComponentRole.CachePropertyValue(null, property.ToString(), new object[] { defaultValue }, controlValue, (int)property, resolvedDefault);
		}

		/// <summary>The cached resolved value of the property; false when none is cached.</summary>
		internal static bool GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty property, out object value)
		{
			return manager.ComponentRole.GetCachedPropertyValue((int)property, out value);
		}
	}
}
