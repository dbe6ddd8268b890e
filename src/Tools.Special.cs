/*
 * Provides the special tools behind a form's system menu (restore, minimize, maximize, close) and
 * a task pane toolbar menu. SystemMenuTool.PopuplateMenu builds its SystemActionTool items once,
 * when the menu is empty, and then on every call enables each item according to the current state
 * of the target form. When an action is clicked, it finds the form through the system menu that
 * owns its root tool, then closes the form or sets its window state. The menu tools mark their
 * toolbar references as non-serialized and copy them by hand in Clone.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region SystemActionTool

	[Serializable]
	internal partial class SystemActionTool : ButtonTool
	{
		/// <summary>
		/// PopuplateMenu overwrites this with the localized close caption on every call.
		/// </summary>
		internal static string CachedCloseWindowTooltip;

		/// <summary>
		/// Null for the close action. Only the three-argument constructor sets it.
		/// </summary>
		private FormWindowState? windowState;
		private bool closesForm;

		internal SystemActionTool( string key ) : base( key )
		{
			this.SharedProps.ShowInCustomizer = false;
		}

		/// <summary>
		/// Creates a window-state action. Clicking it sets the target form's WindowState to this
		/// value.
		/// </summary>
		internal SystemActionTool( string key, string caption, FormWindowState windowState ) : this( key )
		{
			this.SharedProps.Caption = caption;
			this.windowState = windowState;
		}

		/// <summary>
		/// Creates the close action. No window state is stored, so IsAvailable and OnToolClick take
		/// the closesForm branch.
		/// </summary>
		internal SystemActionTool( string key, string caption ) : this( key )
		{
			this.SharedProps.Caption = caption;
			this.closesForm = true;
		}

		protected SystemActionTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );

			// The source is assumed to be a SystemActionTool; any other type throws
			// InvalidCastException.
			SystemActionTool action = (SystemActionTool)source;
			this.windowState = action.windowState;
			this.closesForm = action.closesForm;
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal Form TargetForm
		{
			get
			{
				// an instance on the MDI parent's menu bar acts through its root tool's system menu
				SystemMenuTool menu = this.SharedProps.RootTool.OwningMenuInternal as SystemMenuTool;
				return null != menu ? menu.TargetForm : null;
			}
		}

		/// <summary>
		/// The close action depends only on ControlBox. The minimize and maximize actions need
		/// their box and a form not already in that state. The default branch covers Normal, and a
		/// null state too, since GetValueOrDefault yields Normal. Restore is therefore enabled only
		/// when the form is minimized or maximized: for a maximized form, Restore and Minimize are
		/// enabled and Maximize is not.
		/// </summary>
		internal bool IsAvailable( Form form )
		{
			if ( null == form )
				return false;

			if ( this.closesForm )
				return form.ControlBox;

			switch ( this.windowState.GetValueOrDefault() )
			{
				case FormWindowState.Minimized: return form.MinimizeBox && form.WindowState != FormWindowState.Minimized;
				case FormWindowState.Maximized: return form.MaximizeBox && form.WindowState != FormWindowState.Maximized;
				default: return form.WindowState != FormWindowState.Normal;
			}
		}

		/// <summary>
		/// The form is closed or resized before base.OnToolClick runs. If no target form is found,
		/// only the base click happens.
		/// </summary>
		internal override void OnToolClick( ListToolItem listToolItem )
		{
			Form form = this.TargetForm;

			if ( null != form )
			{
				if ( this.closesForm )
					form.Close();
				else if ( this.windowState.HasValue )
					form.WindowState = this.windowState.Value;
			}

			base.OnToolClick( listToolItem );
		}
	}

	#endregion SystemActionTool

	#region SystemMenuTool

	[Serializable]
	public partial class SystemMenuTool : PopupMenuTool
	{
		internal const string SystemMenuToolKey = "SystemMenu";

		/// <summary>
		/// The fields marked NonSerialized come back empty after deserialization and are restored
		/// only through Clone. Until then FallbackToolbarsManager returns null.
		/// </summary>
		[NonSerialized]
		private UltraToolbarBase toolbar;
		[NonSerialized]
		private IntPtr systemMenu;
		[NonSerialized]
		private SystemMenuSource source;

		public SystemMenuTool( string key ) : base( key )
		{
			this.SharedProps.ShowInCustomizer = false;
		}

		internal SystemMenuTool( UltraToolbarBase toolbar, IntPtr systemMenu, SystemMenuSource source ) : this( SystemMenuToolKey )
		{
			this.toolbar = toolbar;
			this.systemMenu = systemMenu;
			this.source = source;
		}

		protected SystemMenuTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			SystemMenuTool clone = (SystemMenuTool)this.CloneHelper( cloneNewInstance );
			clone.toolbar = this.toolbar;
			clone.systemMenu = this.systemMenu;
			clone.source = this.source;
			return clone;
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal override UltraToolbarsManager FallbackToolbarsManager
		{
			get { return null != this.toolbar ? this.toolbar.ToolbarsManager : null; }
		}

		/// <summary>
		/// For the ActiveMdiChild source, the result is the container form's active MDI child,
		/// which can be null when no child is active.
		/// </summary>
		internal Form TargetForm
		{
			get
			{
				Form form = this.DockWithinContainerResolved as Form;

				if ( null != form && this.source == SystemMenuSource.ActiveMdiChild )
					form = form.ActiveMdiChild;

				return form;
			}
		}

		/// <summary>
		/// Items are created only when Tools is empty, so includeCloseCommand matters only on the
		/// first call. After that, each call only refreshes the Enabled state of the existing
		/// actions.
		/// </summary>
		internal void PopuplateMenu( bool includeCloseCommand )
		{
			if ( this.Tools.Count == 0 )
			{
				this.AddAction( new SystemActionTool( "SystemMenu_Restore", SR.GetString( "SystemMenu_Restore" ), FormWindowState.Normal ), false );
				this.AddAction( new SystemActionTool( "SystemMenu_Minimize", SR.GetString( "SystemMenu_Minimize" ), FormWindowState.Minimized ), false );
				this.AddAction( new SystemActionTool( "SystemMenu_Maximize", SR.GetString( "SystemMenu_Maximize" ), FormWindowState.Maximized ), false );

				// Close is the only item marked IsFirstInGroup, which starts a new group after the
				// three window-state actions.
				if ( includeCloseCommand || this.source == SystemMenuSource.Form )
					this.AddAction( new SystemActionTool( "SystemMenu_Close", SR.GetString( "SystemMenu_Close" ) ), true );
			}

			SystemActionTool.CachedCloseWindowTooltip = SR.GetString( "SystemMenu_Close" );

			Form form = this.TargetForm;

			foreach ( ToolBase tool in this.Tools )
			{
				SystemActionTool action = tool as SystemActionTool;

				if ( null != action )
					action.SharedProps.Enabled = action.IsAvailable( form );
			}
		}

		/// <summary>
		/// IsFirstInGroup is set on the instance properties after the tool has been added.
		/// </summary>
		private void AddAction( SystemActionTool tool, bool isFirstInGroup )
		{
			this.Tools.Add( tool );

			if ( isFirstInGroup )
				tool.InstanceProps.IsFirstInGroup = true;
		}
	}

	#endregion SystemMenuTool

	#region TaskPaneToolbarMenuTool

	[Serializable]
	internal partial class TaskPaneToolbarMenuTool : PopupMenuTool
	{
		internal const string TaskPaneToolbarMenuToolKey = "TaskPaneToolbarMenu";

		[NonSerialized]
		private UltraToolbarBase toolbar;

		internal TaskPaneToolbarMenuTool( string key ) : base( key )
		{
			this.SharedProps.ShowInCustomizer = false;
		}

		/// <summary>
		/// The toolbar reference is not serialized. Clone copies it so a cloned menu still resolves
		/// its FallbackToolbarsManager.
		/// </summary>
		internal TaskPaneToolbarMenuTool( UltraToolbarBase toolbar ) : this( TaskPaneToolbarMenuToolKey )
		{
			this.toolbar = toolbar;
		}

		protected TaskPaneToolbarMenuTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			TaskPaneToolbarMenuTool clone = (TaskPaneToolbarMenuTool)this.CloneHelper( cloneNewInstance );
			clone.toolbar = this.toolbar;
			return clone;
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal override UltraToolbarsManager FallbackToolbarsManager
		{
			get { return null != this.toolbar ? this.toolbar.ToolbarsManager : null; }
		}

		internal UltraToolbarBase Toolbar
		{
			get { return this.toolbar; }
		}
	}

	#endregion TaskPaneToolbarMenuTool
}
