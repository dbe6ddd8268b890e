/*
 * Design-time customizer base that lets toolbars be edited in place inside the designer. Designer
 * services are looked up through the site of the designed component, and each item drag is wrapped
 * in a designer transaction. DragItemStart closes the context menus and calls a hook for derived
 * classes, then opens the transaction and raises change notifications; DragItemEnd commits it. A
 * hidden form is created on first use to serve as both the dock-within container and the mouse
 * capture target, and its mouse events are forwarded to the manager. Entering or leaving customize
 * mode also asks the selection UI service to redraw through reflection.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
    #region InPlaceCustomizerBase

    internal abstract class InPlaceCustomizerBase : DesignTimeToolbarCustomizerBase
	{
		#region Private Data Members

		/// <summary>
		/// Source of the designed component; every service lookup and ManagerBeingDesigned read
		/// through it.
		/// </summary>
		private IUltraToolbarsManagerDesigner designer;
		/// <summary>
		/// Created on first read of Container and disposed in Dispose; stays null until then.
		/// </summary>
		private System.Windows.Forms.Control dockWithinContainer = null;

		/// <summary>
		/// Open only between DragItemStart and DragItemEnd, and null at all other times.
		/// </summary>
		private System.ComponentModel.Design.DesignerTransaction dragTransaction;
		#endregion Private Data Members

		#region Constructor
		protected InPlaceCustomizerBase( IUltraToolbarsManagerDesigner designer, Func<DesignTimeToolbarCustomizerBase, IToolbarCustomizerUIProvider> uiProviderFactory )
            : base(uiProviderFactory)
		{
			this.designer = designer;
		}
		#endregion Constructor

		#region Base Class Overrides

		#region DragItemStart

		public override void DragItemStart( DragItemType itemType )
		{
			( (IToolbarCustomizer)this ).CloseToolContextMenus( );

			// Give derived classes a chance to react after the tool context
			// menus have been closed.
			//
			this.OnAfterCloseToolContextMenusForItemDrag( );

			// Notify the component change service before we modify the 
			// instance serializtion default values. Also start a 
			// transaction as well.
			// 
			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			// With no designer host there is no transaction, and DragItemEnd then skips the
			// commit.
			this.dragTransaction = host == null ? null : host.CreateTransaction( "UltraToolbarsManager Drag" );

			IComponentChangeService svc = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;
			if ( null != svc )
			{
				// Changing and Changed are raised back to back with a null member, which reports
				// the whole manager as modified before the drag alters it.
				try
				{
					// Notify component change that we're starting a modification.
					svc.OnComponentChanging( this.ManagerBeingDesigned, null );
					svc.OnComponentChanged( this.ManagerBeingDesigned, null, null, null );
				}
				catch
				{
					// If a notification throws, the open transaction is cancelled and the
					// exception rethrown, so the base drag never starts.
					this.dragTransaction.Cancel( );
					this.dragTransaction = null;
					throw;
				}
			}

			// The base drag begins only after the transaction and notifications are in place.
			base.DragItemStart( itemType );
		}

		#endregion DragItemStart

		#region DragItemEnd

		public override void DragItemEnd( DragItemType itemType )
		{
			if ( null != this.dragTransaction )
			{
				// The commit happens before base.DragItemEnd, so the transaction covers the whole
				// drag.
				this.dragTransaction.Commit( );
				this.dragTransaction = null;
			}

			base.DragItemEnd( itemType );
		}

		#endregion DragItemEnd



		#region IsCustomizeDialogHandle

		public override bool IsCustomizeDialogHandle( IntPtr handle )
		{
			// IsHandleCreated is tested first because reading Control.Handle would otherwise
			// create the handle of the hidden container.
			if ( this.dockWithinContainer != null && this.dockWithinContainer.IsHandleCreated && handle == this.dockWithinContainer.Handle )
				return true;

			return base.IsCustomizeDialogHandle( handle );
		}

		#endregion IsCustomizeDialogHandle

		#region IsEnabled
		public override bool IsEnabled
		{
			get
			{
				// When the mini toolbar designer is the active form, the customizer stays enabled;
				// any other active form disables it, and only with no active form does the base
				// decide.
				System.Windows.Forms.Form activeForm = ToolbarsManagerUtilities.ActiveForm;
				if ( activeForm is MiniToolbarDesigner )
					return true;

				if ( null != activeForm )
					return false;

				return base.IsEnabled;
			}
		}
		#endregion IsEnabled

		#region Dispose
		public override void Dispose()
		{
			if ( this.dockWithinContainer != null )
			{
				this.dockWithinContainer.Dispose( );
				this.dockWithinContainer = null;
			}

			base.Dispose();
		}
		#endregion Dispose

		#region Container
		private System.Windows.Forms.Control Container
		{
			get
			{
				// After disposal no new form is created, so this returns null.
				if ( this.dockWithinContainer == null && !this.IsDisposed )
				{
					// A plain Form used only as a capture and container target; its down, up and
					// move events are passed to the manager's customize dialog handlers.
					this.dockWithinContainer = new System.Windows.Forms.Form();
					this.dockWithinContainer.MouseDown += new MouseEventHandler( this.OnDockWithinContainerMouseDown );
					this.dockWithinContainer.MouseUp += new MouseEventHandler( this.OnDockWithinContainerMouseUp );
					this.dockWithinContainer.MouseMove += new MouseEventHandler( this.OnDockWithinContainerMouseMove );
				}

				return this.dockWithinContainer;
			}
		}
		#endregion Container
		#endregion Base Class Overrides


		#region Internal Properties



		#region Designer

		internal protected IUltraToolbarsManagerDesigner Designer
		{
			get
			{
				return this.designer;
			}
		}
		#endregion Designer


		#endregion Internal Properties

		#region Private interfaces

		#region GetService
		/// <summary>
		/// Returns null when the component is missing or has no site, so every caller must handle a
		/// null service.
		/// </summary>
		protected object GetService( Type serviceType )
		{
			if ( this.designer.Component == null )
				return null;

			System.ComponentModel.ISite site = this.designer.Component.Site;
			if ( site != null )
				return site.GetService(serviceType);

			return null;
		}
		#endregion GetService

		#region EnterCustomizeMode
		internal void EnterCustomizeMode( )
		{
			UltraToolbarsManager manager = this.ManagerBeingDesigned;
			manager.EnterCustomizeMode( this );
			this.InvalidateOverlayControl( );
		}
		#endregion EnterCustomizeMode

		#region ExitCustomizeMode
		internal void ExitCustomizeMode( )
		{
			UltraToolbarsManager manager = this.ManagerBeingDesigned;

			// Customize mode is left only when this customizer is the manager's current customize
			// dialog, so another customizer's session is not ended.
			if ( manager.Customizing && manager.CustomizeDialog == this )
				manager.ExitCustomizeMode( this );

			this.InvalidateOverlayControl( );
		}
		#endregion ExitCustomizeMode

		// Event handlers for mouse down, mouse up and mouse move respectively.
		//
		#region OnDockWithinContainerMouseDown
		private void OnDockWithinContainerMouseDown( object sender, MouseEventArgs e )
		{
			this.ManagerBeingDesigned.OnCustomizeDialogMouseDown( e );
		}
		#endregion OnDockWithinContainerMouseDown

		#region OnDockWithinContainerMouseUp
		private void OnDockWithinContainerMouseUp( object sender, MouseEventArgs e )
		{
			this.ManagerBeingDesigned.OnCustomizeDialogMouseUp( e );
		}
		#endregion OnDockWithinContainerMouseUp

		#region OnDockWithinContainerMouseMove
		private void OnDockWithinContainerMouseMove( object sender, MouseEventArgs e )
		{
			this.ManagerBeingDesigned.OnCustomizeDialogMouseMove( e );
		}
		#endregion OnDockWithinContainerMouseMove

		#region InvalidateOverlayControl

		/// <summary>
		/// Asks the selection UI service to resync so the designer's selection overlay is redrawn;
		/// if the type, service or method is missing, or the call throws, nothing happens.
		/// </summary>
		private void InvalidateOverlayControl( )
		{
			// To avoid compile time dependency on the UI designer package, use reflection
			// to get the ISelectionUIService svc and invoke SyncSelection to re-draw.
			//
			Type type = Type.GetType("System.Windows.Forms.Design.ISelectionUIService, System.Design");
			if ( type == null )
				return;

			object selectionUISvc = this.GetService( type );
			if ( null == selectionUISvc )
				return;

			try
			{
				System.Reflection.MethodInfo syncSelectionMi = type.GetMethod("SyncSelection");
				if ( null != syncSelectionMi )
					syncSelectionMi.Invoke( selectionUISvc, new object[]{} );
			}
			catch
			{
			}
		}
		#endregion InvalidateOverlayControl

		#endregion Private interfaces

		#region Protected/Overridable interfaces

		#region OnAfterCloseToolContextMenusForItemDrag

		/// <summary>
		/// Called after the CloseToolContextMenus method is called during drag
		/// of an item.
		/// </summary>
		protected virtual void OnAfterCloseToolContextMenusForItemDrag( )
		{
		}

		#endregion OnAfterCloseToolContextMenusForItemDrag


		#region IsDesignMode
		protected internal override bool IsDesignMode
		{
			get
			{
				return true;
			}
		}
		#endregion IsDesignMode

		#region ControlToReceiveCapture
		protected override System.Windows.Forms.Control ControlToReceiveCapture
		{
			get
			{
				// Mouse capture goes to the hidden container, whose handlers route the events to
				// the manager.
				return this.DockWithinContainer;
			}
		}
		#endregion ControlToReceiveCapture

		#region DockWithinContainer
		protected internal override System.Windows.Forms.Control DockWithinContainer
		{
			get
			{
				return this.Container;
			}
		}
		#endregion DockWithinContainer

		#region ManagerBeingDesigned
		protected internal override UltraToolbarsManager ManagerBeingDesigned
		{
			get
			{
				// Null when the designed component is not an UltraToolbarsManager.
				return this.designer.Component as UltraToolbarsManager;
			}
		}
		#endregion ManagerBeingDesigned

		#region ShowDialog
		public override System.Windows.Forms.DialogResult ShowDialog( System.Windows.Forms.Form form )
		{
			// Passes false through to DesignerUtilities.ShowDialog together with the manager being
			// designed.
			return DesignerUtilities.ShowDialog( this.ManagerBeingDesigned, form, false );
		}
		#endregion ShowDialog
		#endregion Protected/Overridable interfaces
	}

    #endregion InPlaceCustomizerBase
}
