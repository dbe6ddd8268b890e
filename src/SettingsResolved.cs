/*
 * Computes effective settings on every read from a chain of sources: the object's own settings,
 * then the manager's shared settings, then a fallback from the manager or a built-in constant.
 * Each resolved class keeps only a reference to its toolbar, popup menu tool or menu area and
 * caches no results. An unset level is recognised by its Default enum member. The manager is
 * looked up each time and may be null, in which case its level is skipped and the fallbacks use
 * the values shown for that case.
 */
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarSettingsResolved

	/// <summary>
	/// The resolved settings of a toolbar: the toolbar's own setting, then the manager's
	/// ToolbarSettings, then the built-in default. Every read goes through to the settings, so
	/// results follow later changes.
	/// </summary>
	public partial class ToolbarSettingsResolved : IToolbarSettingsResolvedDesignerInfo
	{
		private UltraToolbarBase toolbar;

		internal ToolbarSettingsResolved( UltraToolbarBase toolbar )
		{
			this.toolbar = toolbar;
		}

		/// <summary>
		/// Null when the toolbar has no manager. Every resolver checks this before trying the
		/// manager level.
		/// </summary>
		private ToolbarSettingsBase ManagerSettings
		{
			get
			{
				UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
				return null != manager ? manager.ToolbarSettings : null;
			}
		}

		/// <summary>
		/// Reads the toolbar's value, then the manager's only if the toolbar left it Default. If
		/// both are Default, defaultValue is returned. Toolbar Default with manager False gives
		/// false; toolbar True with manager False gives true.
		/// </summary>
		private bool ResolveBoolean( Func<ToolbarSettingsBase, DefaultableBoolean> getValue, bool defaultValue )
		{
			DefaultableBoolean value = getValue( this.toolbar.Settings );

			if ( value == DefaultableBoolean.Default && null != this.ManagerSettings )
				value = getValue( this.ManagerSettings );

			return value == DefaultableBoolean.Default ? defaultValue : value == DefaultableBoolean.True;
		}

		public bool AllowCustomizeResolved
		{
			get { return this.ResolveBoolean( s => s.AllowCustomize, true ); }
		}

		public bool AllowDockBottomResolved
		{
			get { return this.ResolveBoolean( s => s.AllowDockBottom, true ); }
		}

		public bool AllowDockLeftResolved
		{
			get { return this.ResolveBoolean( s => s.AllowDockLeft, true ); }
		}

		public bool AllowDockRightResolved
		{
			get { return this.ResolveBoolean( s => s.AllowDockRight, true ); }
		}

		public bool AllowDockTopResolved
		{
			get { return this.ResolveBoolean( s => s.AllowDockTop, true ); }
		}

		public bool AllowFloatingResolved
		{
			get { return this.ResolveBoolean( s => s.AllowFloating, true ); }
		}

		public bool AllowHidingResolved
		{
			get { return this.ResolveBoolean( s => s.AllowHiding, true ); }
		}

		public bool ShowQuickCustomizeButtonResolved
		{
			get { return this.ResolveBoolean( s => s.ShowQuickCustomizeButton, true ); }
		}

		/// <summary>
		/// Unlike the other booleans here, which fall back to true, a toolbar fills its row only
		/// when some level sets FillEntireRow to True.
		/// </summary>
		public bool FillEntireRowResolved
		{
			get { return this.ResolveBoolean( s => s.FillEntireRow, false ); }
		}

		/// <summary>
		/// After the toolbar and manager levels, the manager's resolved style chooses the grab
		/// handle. With no manager, or any style other than the three listed, Office2003 is
		/// returned.
		/// </summary>
		public GrabHandleStyle GrabHandleStyleResolved
		{
			get
			{
				GrabHandleStyle value = this.toolbar.Settings.GrabHandleStyle;

				if ( value == GrabHandleStyle.Default && null != this.ManagerSettings )
					value = this.ManagerSettings.GrabHandleStyle;

				if ( value != GrabHandleStyle.Default )
					return value;

				UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
				switch ( null != manager ? manager.StyleResolved : ToolbarStyle.Default )
				{
					case ToolbarStyle.Office2000:
						return GrabHandleStyle.Office2000;
					case ToolbarStyle.OfficeXP:
						return GrabHandleStyle.OfficeXP;
					case ToolbarStyle.Office2013:
						return GrabHandleStyle.Office2013;
					default:
						return GrabHandleStyle.Office2003;
				}
			}
		}

		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				ToolDisplayStyle value = this.toolbar.Settings.ToolDisplayStyle;

				if ( value == ToolDisplayStyle.Default && null != this.ManagerSettings )
					value = this.ManagerSettings.ToolDisplayStyle;

				// When both levels are Default, the result is DefaultForToolType, never Default.
				return value == ToolDisplayStyle.Default ? ToolDisplayStyle.DefaultForToolType : value;
			}
		}

		/// <summary>
		/// The built-in fallback is the manager's UseLargeImagesOnToolbar, or false when there is
		/// no manager.
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get
			{
				UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
				return this.ResolveBoolean( s => s.UseLargeImages, null != manager && manager.UseLargeImagesOnToolbar );
			}
		}
	}

	#endregion // ToolbarSettingsResolved

	#region MenuSettingsResolved

	/// <summary>
	/// The resolved settings of a popup menu tool: the tool's own Settings, then the manager's
	/// MenuSettings (and manager properties), then the built-in default.
	/// </summary>
	public partial class MenuSettingsResolved
	{
		private PopupMenuTool tool;

		internal MenuSettingsResolved( PopupMenuTool tool )
		{
			this.tool = tool;
		}

		private MenuSettings ManagerSettings
		{
			get
			{
				UltraToolbarsManager manager = this.tool.ToolbarsManager;
				return null != manager ? manager.MenuSettings : null;
			}
		}

		/// <summary>
		/// Returns DefaultableBoolean rather than bool, so each caller applies its own fallback
		/// when both the tool and the manager left the value Default.
		/// </summary>
		private DefaultableBoolean ResolveBoolean( Func<MenuSettings, DefaultableBoolean> getValue )
		{
			DefaultableBoolean value = getValue( this.tool.Settings );

			if ( value == DefaultableBoolean.Default && null != this.ManagerSettings )
				value = getValue( this.ManagerSettings );

			return value;
		}

		/// <summary>
		/// Header is used when neither the tool nor the manager sets a style.
		/// </summary>
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			get
			{
				LabelMenuDisplayStyle value = this.tool.Settings.LabelDisplayStyle;

				if ( value == LabelMenuDisplayStyle.Default && null != this.ManagerSettings )
					value = this.ManagerSettings.LabelDisplayStyle;

				return value == LabelMenuDisplayStyle.Default ? LabelMenuDisplayStyle.Header : value;
			}
		}

		/// <summary>
		/// Three levels: the tool's settings, the manager's MenuSettings, then the manager's own
		/// property. The result is still Default if that property is Default or there is no
		/// manager.
		/// </summary>
		public MultiMonitorDropDownBehavior MultiMonitorDropDownBehaviorResolved
		{
			get
			{
				MultiMonitorDropDownBehavior value = this.tool.Settings.MultiMonitorDropDownBehavior;

				if ( value == MultiMonitorDropDownBehavior.Default && null != this.ManagerSettings )
					value = this.ManagerSettings.MultiMonitorDropDownBehavior;

				if ( value == MultiMonitorDropDownBehavior.Default && null != this.tool.ToolbarsManager )
					value = this.tool.ToolbarsManager.MultiMonitorDropDownBehavior;

				return value;
			}
		}

		/// <summary>
		/// Falls back to the manager's ShowToolTips, or false when there is no manager.
		/// </summary>
		public bool ShowToolTipsResolved
		{
			get
			{
				DefaultableBoolean value = this.ResolveBoolean( s => s.ShowToolTips );

				if ( value == DefaultableBoolean.Default )
					return null != this.tool.ToolbarsManager && this.tool.ToolbarsManager.ShowToolTips;

				return value == DefaultableBoolean.True;
			}
		}

		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				ToolDisplayStyle value = this.tool.Settings.ToolDisplayStyle;

				if ( value == ToolDisplayStyle.Default && null != this.ManagerSettings )
					value = this.ManagerSettings.ToolDisplayStyle;

				return value == ToolDisplayStyle.Default ? ToolDisplayStyle.DefaultForToolType : value;
			}
		}

		/// <summary>
		/// Falls back to the manager's UseLargeImagesOnMenu, or false when there is no manager.
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get
			{
				DefaultableBoolean value = this.ResolveBoolean( s => s.UseLargeImages );

				if ( value == DefaultableBoolean.Default )
					return null != this.tool.ToolbarsManager && this.tool.ToolbarsManager.UseLargeImagesOnMenu;

				return value == DefaultableBoolean.True;
			}
		}
	}

	#endregion // MenuSettingsResolved

	#region ApplicationMenuAreaSettingsResolved

	/// <summary>
	/// The resolved settings of an application menu area.
	/// </summary>
	public partial class ApplicationMenuAreaSettingsResolved : IApplicationMenuAreaSettingsResolvedDesignerInfo
	{
		private ApplicationMenuAreaBase area;

		internal ApplicationMenuAreaSettingsResolved( ApplicationMenuAreaBase area )
		{
			this.area = area;
		}

		/// <summary>
		/// Depends only on the area's type: true for ApplicationMenuArea and any subclass of it.
		/// </summary>
		public bool ShowIconAreaResolved
		{
			get { return this.area is ApplicationMenuArea; }
		}

		// Menu settings hold no width, so the area's own minimum applies.
		public int MinWidthResolved
		{
			get { return this.area.DefaultMinWidth; }
		}
	}

	#endregion // ApplicationMenuAreaSettingsResolved
}
