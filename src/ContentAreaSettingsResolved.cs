/*
 * Resolves a content area's menu display settings. Each getter checks the area's own Settings
 * first, then the toolbars manager's MenuSettings, then a fixed fallback. Nothing is cached, so
 * every read reflects the current values.
 */
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Contains the resolved settings of a ContentAreaSettings
	/// </summary>
	public class ContentAreaSettingsResolved
	{
		#region Private Members

		/// <summary>
		/// Area whose Settings and ToolbarsManager every getter reads; assigned only by the
		/// constructor.
		/// </summary>
		ContentArea contentArea = null;
		#endregion

		#region Constructor

		internal ContentAreaSettingsResolved(ContentArea contentArea)
		{
			
			this.contentArea = contentArea;
		}
		#endregion
		#region Properties

			#region LabelDisplayStyleResolved

		/// <summary>
		/// Returns the resolved value
		/// </summary>
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			get
			{
				// A non-Default value on the area wins over the manager-wide menu settings.
				if (contentArea.Settings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
					return contentArea.Settings.LabelDisplayStyle;

				if (contentArea.ToolbarsManager.MenuSettings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
					return contentArea.ToolbarsManager.MenuSettings.LabelDisplayStyle;

				// Reached only when both levels are Default.
				return LabelMenuDisplayStyle.Header;
			}
		}
			#endregion //LabelDisplayStyleResolved

			#region ShowToolTipsResolved

		/// <summary>
		/// Determines if the tooltips for tools should be displayed
		/// </summary>
		public bool ShowToolTipsResolved
		{
			get
			{
				// Without area settings, or with an area value of Default, the manager value
				// decides, and only an explicit True gives true. For example, area Default and
				// manager Default yield false.
				return this.contentArea.HasSettings && this.contentArea.Settings.ShowToolTips != DefaultableBoolean.Default ? this.contentArea.Settings.ShowToolTips == DefaultableBoolean.True : this.contentArea.ToolbarsManager.MenuSettings.ShowToolTips != DefaultableBoolean.Default && this.contentArea.ToolbarsManager.MenuSettings.ShowToolTips == DefaultableBoolean.True;
			}
		}
			#endregion //ShowToolTipsResolved

			#region ToolDisplayStyleResolved

		/// <summary>
		/// Returns the resolved value
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				if (contentArea.Settings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return contentArea.Settings.ToolDisplayStyle;

				if (contentArea.ToolbarsManager.MenuSettings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return contentArea.ToolbarsManager.MenuSettings.ToolDisplayStyle;

				// Reached only when both levels are Default; the display style is then left to
				// each tool type.
				return ToolDisplayStyle.DefaultForToolType;
			}
		}
			#endregion //ToolDisplayStyleResolved

			#region UseLargeImagesResolved

		/// <summary>
		/// Determines if larger images for the tools are displayed
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get
			{
				// Unlike tooltips, a Default at the manager level counts as true here. For
				// example, area Default and manager Default yield true, and only an explicit False
				// gives false.
				if (this.contentArea.Settings.UseLargeImages != DefaultableBoolean.Default)
					return this.contentArea.Settings.UseLargeImages == DefaultableBoolean.True;
				else
					return this.contentArea.ToolbarsManager.MenuSettings.UseLargeImages == DefaultableBoolean.Default || this.contentArea.ToolbarsManager.MenuSettings.UseLargeImages == DefaultableBoolean.True;
			}
		}
			#endregion //UseLargeImagesResolved
		
		#endregion
	}
}
