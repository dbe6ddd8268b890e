/*
 * Makes a masked-edit toolbar tool that adds no editing behavior of its own to the base class. It
 * reports no default mask and picks a style role for each place it appears: the edit area,
 * toolbars, menus and ribbon groups. Each role is resolved by StyleUtils.GetRole against
 * ToolbarsManagerInControl. Only the edit-area and toolbar roles depend on IsVertical. The
 * deserialization constructor lets the base rebuild this serializable tool from a
 * SerializationInfo.
 */
#pragma warning disable 162

#region Using directives
using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.AppStyling.Definitions;
#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region MaskedEditTool Class


	/// <summary>
	/// A tool that hosts a masked editor on toolbars, menus and ribbon groups.
	/// </summary>
	/// <seealso cref="UltraToolbarsManager"/>
	/// <seealso cref="UltraToolbar"/>
	/// <seealso cref="MaskedEditTool"/>
	[System.Serializable()]
	public class MaskedEditTool : MaskedEditToolBase
	{
		#region Constructor


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">The key of the new tool.</param>
		public MaskedEditTool( string key ) :
			base( key )
			{
			}



		#endregion Constructor

		#region Constructor (Deserialization)

		/// <summary>
		/// Called during deserialization to initialize an instance of this object.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected MaskedEditTool(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		#endregion Constructor (Deserialization)

		#region DefaultMask


		/// <summary>
		/// Gets the default mask for the value. Could be null if the editor 
		/// is providing a different built-in mask support.
		/// </summary>
		protected internal override string DefaultMask
		{
			// The getter reads no state, so every instance reports a null default mask.
			get { return null; }
		}

		#endregion //DefaultMask

		#region UIRoles

		#region UIRoleForEditArea

		/// <summary>
		/// Role for the editing area. Subclasses should override. Controls the style the <see cref="EmbeddableEditorBase.EditorControl"/> is drawn with.
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.UIRole"/>
		public override UIRole UIRoleForEditArea
		{
			get
			{
				// When vertical, the edit area uses the same ToolEditAreaVertical role as
				// UIRoleOnToolbars. Horizontally the two differ, and this getter uses
				// ToolEditAreaHorizontal.
				StyleUtils.Role role = this.IsVertical ? StyleUtils.Role.ToolEditAreaVertical : StyleUtils.Role.ToolEditAreaHorizontal;

				return StyleUtils.GetRole(this.ToolbarsManagerInControl, role);
			}
		}
		#endregion //UIRoleForEditArea

		#region UIRoleOnMenus

		/// <summary>
		/// Gets the role in which this tool should appear in when on a Popup (whether a MenuTool or ComboBoxTool dropdown) ribbon group. 
		/// Can be null/Nothing.
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.UIRole"/>
		public override UIRole UIRoleOnMenus
		{
			get
			{
				// IsVertical is not checked here, so menu items get one role whatever the
				// orientation.
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemMaskedEdit);
			}
		}
		#endregion //UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Gets the role in which this tool should appear in when on a ribbon group. 
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.UIRole"/>
		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				var toolsManager = this.ToolbarsManagerInControl;
				// Casting to object makes this a plain reference comparison, so any overloaded
				// equality operator is bypassed. Without a manager the getter returns null and
				// GetRole is never called.
				return (object)toolsManager == null ? null : StyleUtils.GetRole(toolsManager, StyleUtils.Role.RibbonGroupItemMaskedEdit);
			}
		}
		#endregion //UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Gets the role in which this tool should appear when on a toolbar. 
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.UIRole"/>
		public override UIRole UIRoleOnToolbars
		{
			get
			{
				// Horizontally a toolbar item takes ToolbarItemMaskedEdit instead of the edit
				// area's ToolEditAreaHorizontal. A vertical toolbar falls back to the shared
				// ToolEditAreaVertical role.
				StyleUtils.Role role = this.IsVertical ? StyleUtils.Role.ToolEditAreaVertical : StyleUtils.Role.ToolbarItemMaskedEdit;

				return StyleUtils.GetRole(this.ToolbarsManagerInControl, role);
			}
		}
		#endregion //UIRoleOnToolbars

		#endregion //UIRoles
    }
		#endregion MaskedEditTool Class
} // namespace Infragistics.Win.UltraWinToolbars
