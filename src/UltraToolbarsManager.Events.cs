using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Events

		/// <summary>
		/// Occurs on after component reset.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterComponentReset" )]
		[LocalizedCategory( "LC_Action" )]
		public event EventHandler AfterComponentReset;

		/// <summary>
		/// Occurs on after mini toolbar hidden.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterMiniToolbarHidden" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterMiniToolbarHiddenEventHandler AfterMiniToolbarHidden;

		/// <summary>
		/// Occurs on after mini toolbar shown.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterMiniToolbarShown" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterMiniToolbarShownEventHandler AfterMiniToolbarShown;

		/// <summary>
		/// Occurs on after navigation.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterNavigation" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterNavigationEventHandler AfterNavigation;

		/// <summary>
		/// Occurs on after ribbon customization dialog closed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterRibbonCustomizationDialogClosed" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterRibbonCustomizationDialogClosedEventHandler AfterRibbonCustomizationDialogClosed;

		/// <summary>
		/// Occurs on after tool activate.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolActivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler AfterToolActivate;

		/// <summary>
		/// Occurs on after tool closeup.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolCloseup" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolDropdownEventHandler AfterToolCloseup;

		/// <summary>
		/// Occurs on after tool deactivate.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDeactivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler AfterToolDeactivate;

		/// <summary>
		/// Occurs on after tool drag.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDrag" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolDragEventHandler AfterToolDrag;

		/// <summary>
		/// Occurs on after tool dropdown.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolDropdownEventHandler AfterToolDropdown;

		/// <summary>
		/// Occurs on after tool enter edit mode.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolEnterEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode;

		/// <summary>
		/// Occurs on after tool exit edit mode.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolExitEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode;

		/// <summary>
		/// Occurs on before application menu2010 closed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeApplicationMenu2010Closed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeApplicationMenu2010ClosedEventHandler BeforeApplicationMenu2010Closed;

		/// <summary>
		/// Occurs on before application menu2010 displayed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeApplicationMenu2010Displayed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeApplicationMenu2010DisplayedEventHandler BeforeApplicationMenu2010Displayed;

		/// <summary>
		/// Occurs on before component reset.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeComponentReset" )]
		[LocalizedCategory( "LC_Action" )]
		public event CancelEventHandler BeforeComponentReset;

		/// <summary>
		/// Occurs on before display customize dialog.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeDisplayCustomizeDialog" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;

		/// <summary>
		/// Occurs on before mini toolbar shown.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeMiniToolbarShown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeMiniToolbarShownEventHandler BeforeMiniToolbarShown;

		/// <summary>
		/// Occurs on before navigation.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeNavigation" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeNavigationEventHandler BeforeNavigation;

		/// <summary>
		/// Occurs on before ribbon customization dialog displayed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonCustomizationDialogDisplayed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonCustomizationDialogDisplayedEventHandler BeforeRibbonCustomizationDialogDisplayed;

		/// <summary>
		/// Occurs on before ribbon group drop down.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonGroupDropDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonGroupDropDownEventHandler BeforeRibbonGroupDropDown;

		/// <summary>
		/// Occurs on before ribbon tab drop down.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonTabDropDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonTabDropDownEventHandler BeforeRibbonTabDropDown;

		/// <summary>
		/// Occurs on before ribbon tab selected.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonTabSelected" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonTabSelectedEventHandler BeforeRibbonTabSelected;

		/// <summary>
		/// Occurs on before shortcut key processed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeShortcutKeyProcessed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed;

		/// <summary>
		/// Occurs on before task pane tool selected.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeTaskPaneToolSelected" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeTaskPaneToolSelectedEventHandler BeforeTaskPaneToolSelected;

		/// <summary>
		/// Occurs on before tool activate.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolActivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event CancelableToolEventHandler BeforeToolActivate;

		/// <summary>
		/// Occurs on before toolbar list dropdown.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolbarListDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

		/// <summary>
		/// Occurs on before tool dropdown.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		/// <summary>
		/// Occurs on before tool enter edit mode.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolEnterEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode;

		/// <summary>
		/// Occurs on before tool exit edit mode.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolExitEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode;

		/// <summary>
		/// Occurs on gallery tool active item change.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolActiveItemChange" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolItemEventHandler GalleryToolActiveItemChange;

		/// <summary>
		/// Occurs on gallery tool filter change.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolFilterChange" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange;

		/// <summary>
		/// Occurs on gallery tool item click.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolItemClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolItemEventHandler GalleryToolItemClick;

		/// <summary>
		/// Occurs on quick access toolbar modified.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_QuickAccessToolbarModified" )]
		[LocalizedCategory( "LC_Action" )]
		public event QuickAccessToolbarModifiedEventHandler QuickAccessToolbarModified;

		/// <summary>
		/// Occurs on toolbar modified.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolbarModified" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolbarModifiedEventHandler ToolbarModified;

		/// <summary>
		/// Occurs on tool click.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolClickEventHandler ToolClick;

		/// <summary>
		/// Occurs on tool double click.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolDoubleClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler ToolDoubleClick;

		/// <summary>
		/// Occurs on tool edit error.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolEditError" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEditErrorEventHandler ToolEditError;

		/// <summary>
		/// Occurs on tool key down.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyEventHandler ToolKeyDown;

		/// <summary>
		/// Occurs on tool key press.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyPress" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyPressEventHandler ToolKeyPress;

		/// <summary>
		/// Occurs on tool key up.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyUp" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyEventHandler ToolKeyUp;

		/// <summary>
		/// Occurs on tool value changed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolValueChanged" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler ToolValueChanged;

		#endregion Events

		#region FireEvent

		/// <summary>
		/// Raises the event of the id through its On... method when the event manager has it enabled.
		/// </summary>
		internal void FireEvent( ToolbarEventIds id, EventArgs e )
		{
			if ( this.isDisposed || !this.EventManager.IsEnabled( id ) )
				return;

			this.EventManager.BeginEvent( id );

			try
			{
				switch ( id )
				{
					case ToolbarEventIds.AfterComponentReset: this.OnAfterComponentReset( ( EventArgs )e ); break;
					case ToolbarEventIds.AfterMiniToolbarHidden: this.OnAfterMiniToolbarHidden( ( AfterMiniToolbarHiddenEventArgs )e ); break;
					case ToolbarEventIds.AfterMiniToolbarShown: this.OnAfterMiniToolbarShown( ( AfterMiniToolbarShownEventArgs )e ); break;
					case ToolbarEventIds.AfterNavigation: this.OnAfterNavigation( ( AfterNavigationEventArgs )e ); break;
					case ToolbarEventIds.AfterRibbonCustomizationDialogClosed: this.OnAfterRibbonCustomizationDialogClosed( ( AfterRibbonCustomizationDialogClosedEventArgs )e ); break;
					case ToolbarEventIds.AfterToolActivate: this.OnAfterToolActivate( ( ToolEventArgs )e ); break;
					case ToolbarEventIds.AfterToolCloseup: this.OnAfterToolCloseup( ( ToolDropdownEventArgs )e ); break;
					case ToolbarEventIds.AfterToolDeactivate: this.OnAfterToolDeactivate( ( ToolEventArgs )e ); break;
					case ToolbarEventIds.AfterToolDrag: this.OnAfterToolDrag( ( AfterToolDragEventArgs )e ); break;
					case ToolbarEventIds.AfterToolDropdown: this.OnAfterToolDropdown( ( ToolDropdownEventArgs )e ); break;
					case ToolbarEventIds.AfterToolEnterEditMode: this.OnAfterToolEnterEditMode( ( AfterToolEnterEditModeEventArgs )e ); break;
					case ToolbarEventIds.AfterToolExitEditMode: this.OnAfterToolExitEditMode( ( AfterToolExitEditModeEventArgs )e ); break;
					case ToolbarEventIds.BeforeApplicationMenu2010Closed: this.OnBeforeApplicationMenu2010Closed( ( BeforeApplicationMenu2010ClosedEventArgs )e ); break;
					case ToolbarEventIds.BeforeApplicationMenu2010Displayed: this.OnBeforeApplicationMenu2010Displayed( ( BeforeApplicationMenu2010DisplayedEventArgs )e ); break;
					case ToolbarEventIds.BeforeComponentReset: this.OnBeforeComponentReset( ( CancelEventArgs )e ); break;
					case ToolbarEventIds.BeforeDisplayCustomizeDialog: this.OnBeforeDisplayCustomizeDialog( ( BeforeDisplayCustomizeDialogEventArgs )e ); break;
					case ToolbarEventIds.BeforeMiniToolbarShown: this.OnBeforeMiniToolbarShown( ( BeforeMiniToolbarShownEventArgs )e ); break;
					case ToolbarEventIds.BeforeNavigation: this.OnBeforeNavigation( ( BeforeNavigationEventArgs )e ); break;
					case ToolbarEventIds.BeforeRibbonCustomizationDialogDisplayed: this.OnBeforeRibbonCustomizationDialogDisplayed( ( BeforeRibbonCustomizationDialogDisplayedEventArgs )e ); break;
					case ToolbarEventIds.BeforeRibbonGroupDropDown: this.OnBeforeRibbonGroupDropDown( ( BeforeRibbonGroupDropDownEventArgs )e ); break;
					case ToolbarEventIds.BeforeRibbonTabDropDown: this.OnBeforeRibbonTabDropDown( ( BeforeRibbonTabDropDownEventArgs )e ); break;
					case ToolbarEventIds.BeforeRibbonTabSelected: this.OnBeforeRibbonTabSelected( ( BeforeRibbonTabSelectedEventArgs )e ); break;
					case ToolbarEventIds.BeforeShortcutKeyProcessed: this.OnBeforeShortcutKeyProcessed( ( BeforeShortcutKeyProcessedEventArgs )e ); break;
					case ToolbarEventIds.BeforeTaskPaneToolSelected: this.OnBeforeTaskPaneToolSelected( ( BeforeTaskPaneToolSelectedEventArgs )e ); break;
					case ToolbarEventIds.BeforeToolActivate: this.OnBeforeToolActivate( ( CancelableToolEventArgs )e ); break;
					case ToolbarEventIds.BeforeToolbarListDropdown: this.OnBeforeToolbarListDropdown( ( BeforeToolbarListDropdownEventArgs )e ); break;
					case ToolbarEventIds.BeforeToolDropdown: this.OnBeforeToolDropdown( ( BeforeToolDropdownEventArgs )e ); break;
					case ToolbarEventIds.BeforeToolEnterEditMode: this.OnBeforeToolEnterEditMode( ( BeforeToolEnterEditModeEventArgs )e ); break;
					case ToolbarEventIds.BeforeToolExitEditMode: this.OnBeforeToolExitEditMode( ( BeforeToolExitEditModeEventArgs )e ); break;
					case ToolbarEventIds.GalleryToolActiveItemChange: this.OnGalleryToolActiveItemChange( ( GalleryToolItemEventArgs )e ); break;
					case ToolbarEventIds.GalleryToolFilterChange: this.OnGalleryToolFilterChange( ( GalleryToolFilterChangeEventArgs )e ); break;
					case ToolbarEventIds.GalleryToolItemClick: this.OnGalleryToolItemClick( ( GalleryToolItemEventArgs )e ); break;
					case ToolbarEventIds.QuickAccessToolbarModified: this.OnQuickAccessToolbarModified( ( QuickAccessToolbarModifiedEventArgs )e ); break;
					case ToolbarEventIds.ToolbarModified: this.OnToolbarModified( ( ToolbarModifiedEventArgs )e ); break;
					case ToolbarEventIds.ToolClick: this.OnToolClick( ( ToolClickEventArgs )e ); break;
					case ToolbarEventIds.ToolDoubleClick: this.OnToolDoubleClick( ( ToolEventArgs )e ); break;
					case ToolbarEventIds.ToolEditError: this.OnToolEditError( ( ToolEditErrorEventArgs )e ); break;
					case ToolbarEventIds.ToolKeyDown: this.OnToolKeyDown( ( ToolKeyEventArgs )e ); break;
					case ToolbarEventIds.ToolKeyPress: this.OnToolKeyPress( ( ToolKeyPressEventArgs )e ); break;
					case ToolbarEventIds.ToolKeyUp: this.OnToolKeyUp( ( ToolKeyEventArgs )e ); break;
					case ToolbarEventIds.ToolValueChanged: this.OnToolValueChanged( ( ToolEventArgs )e ); break;
				}
			}
			finally
			{
				this.EventManager.EndEvent( id );
			}
		}

		#endregion FireEvent

		#region On... methods

		/// <summary>Raises the AfterComponentReset event.</summary>
		protected virtual void OnAfterComponentReset( EventArgs e ) { this.AfterComponentReset?.Invoke( this, e ); }

		/// <summary>Raises the AfterMiniToolbarHidden event.</summary>
		protected virtual void OnAfterMiniToolbarHidden( AfterMiniToolbarHiddenEventArgs e ) { this.AfterMiniToolbarHidden?.Invoke( this, e ); }

		/// <summary>Raises the AfterMiniToolbarShown event.</summary>
		protected virtual void OnAfterMiniToolbarShown( AfterMiniToolbarShownEventArgs e ) { this.AfterMiniToolbarShown?.Invoke( this, e ); }

		/// <summary>Raises the AfterNavigation event.</summary>
		protected virtual void OnAfterNavigation( AfterNavigationEventArgs e ) { this.AfterNavigation?.Invoke( this, e ); }

		/// <summary>Raises the AfterRibbonCustomizationDialogClosed event.</summary>
		protected virtual void OnAfterRibbonCustomizationDialogClosed( AfterRibbonCustomizationDialogClosedEventArgs e ) { this.AfterRibbonCustomizationDialogClosed?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolActivate event.</summary>
		protected virtual void OnAfterToolActivate( ToolEventArgs e ) { this.AfterToolActivate?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolCloseup event.</summary>
		protected virtual void OnAfterToolCloseup( ToolDropdownEventArgs e ) { this.AfterToolCloseup?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolDeactivate event.</summary>
		protected virtual void OnAfterToolDeactivate( ToolEventArgs e ) { this.AfterToolDeactivate?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolDrag event.</summary>
		protected virtual void OnAfterToolDrag( AfterToolDragEventArgs e ) { this.AfterToolDrag?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolDropdown event.</summary>
		protected virtual void OnAfterToolDropdown( ToolDropdownEventArgs e ) { this.AfterToolDropdown?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolEnterEditMode event.</summary>
		protected virtual void OnAfterToolEnterEditMode( AfterToolEnterEditModeEventArgs e ) { this.AfterToolEnterEditMode?.Invoke( this, e ); }

		/// <summary>Raises the AfterToolExitEditMode event.</summary>
		protected virtual void OnAfterToolExitEditMode( AfterToolExitEditModeEventArgs e ) { this.AfterToolExitEditMode?.Invoke( this, e ); }

		/// <summary>Raises the BeforeApplicationMenu2010Closed event.</summary>
		protected virtual void OnBeforeApplicationMenu2010Closed( BeforeApplicationMenu2010ClosedEventArgs e ) { this.BeforeApplicationMenu2010Closed?.Invoke( this, e ); }

		/// <summary>Raises the BeforeApplicationMenu2010Displayed event.</summary>
		protected virtual void OnBeforeApplicationMenu2010Displayed( BeforeApplicationMenu2010DisplayedEventArgs e ) { this.BeforeApplicationMenu2010Displayed?.Invoke( this, e ); }

		/// <summary>Raises the BeforeComponentReset event.</summary>
		protected virtual void OnBeforeComponentReset( CancelEventArgs e ) { this.BeforeComponentReset?.Invoke( this, e ); }

		/// <summary>Raises the BeforeDisplayCustomizeDialog event.</summary>
		protected virtual void OnBeforeDisplayCustomizeDialog( BeforeDisplayCustomizeDialogEventArgs e ) { this.BeforeDisplayCustomizeDialog?.Invoke( this, e ); }

		/// <summary>Raises the BeforeMiniToolbarShown event.</summary>
		protected virtual void OnBeforeMiniToolbarShown( BeforeMiniToolbarShownEventArgs e ) { this.BeforeMiniToolbarShown?.Invoke( this, e ); }

		/// <summary>Raises the BeforeNavigation event.</summary>
		protected virtual void OnBeforeNavigation( BeforeNavigationEventArgs e ) { this.BeforeNavigation?.Invoke( this, e ); }

		/// <summary>Raises the BeforeRibbonCustomizationDialogDisplayed event.</summary>
		protected virtual void OnBeforeRibbonCustomizationDialogDisplayed( BeforeRibbonCustomizationDialogDisplayedEventArgs e ) { this.BeforeRibbonCustomizationDialogDisplayed?.Invoke( this, e ); }

		/// <summary>Raises the BeforeRibbonGroupDropDown event.</summary>
		protected virtual void OnBeforeRibbonGroupDropDown( BeforeRibbonGroupDropDownEventArgs e ) { this.BeforeRibbonGroupDropDown?.Invoke( this, e ); }

		/// <summary>Raises the BeforeRibbonTabDropDown event.</summary>
		protected virtual void OnBeforeRibbonTabDropDown( BeforeRibbonTabDropDownEventArgs e ) { this.BeforeRibbonTabDropDown?.Invoke( this, e ); }

		/// <summary>Raises the BeforeRibbonTabSelected event.</summary>
		protected virtual void OnBeforeRibbonTabSelected( BeforeRibbonTabSelectedEventArgs e ) { this.BeforeRibbonTabSelected?.Invoke( this, e ); }

		/// <summary>Raises the BeforeShortcutKeyProcessed event.</summary>
		protected virtual void OnBeforeShortcutKeyProcessed( BeforeShortcutKeyProcessedEventArgs e ) { this.BeforeShortcutKeyProcessed?.Invoke( this, e ); }

		/// <summary>Raises the BeforeTaskPaneToolSelected event.</summary>
		protected virtual void OnBeforeTaskPaneToolSelected( BeforeTaskPaneToolSelectedEventArgs e ) { this.BeforeTaskPaneToolSelected?.Invoke( this, e ); }

		/// <summary>Raises the BeforeToolActivate event.</summary>
		protected virtual void OnBeforeToolActivate( CancelableToolEventArgs e ) { this.BeforeToolActivate?.Invoke( this, e ); }

		/// <summary>Raises the BeforeToolbarListDropdown event.</summary>
		protected virtual void OnBeforeToolbarListDropdown( BeforeToolbarListDropdownEventArgs e ) { this.BeforeToolbarListDropdown?.Invoke( this, e ); }

		/// <summary>Raises the BeforeToolDropdown event.</summary>
		protected virtual void OnBeforeToolDropdown( BeforeToolDropdownEventArgs e ) { this.BeforeToolDropdown?.Invoke( this, e ); }

		/// <summary>Raises the BeforeToolEnterEditMode event.</summary>
		protected virtual void OnBeforeToolEnterEditMode( BeforeToolEnterEditModeEventArgs e ) { this.BeforeToolEnterEditMode?.Invoke( this, e ); }

		/// <summary>Raises the BeforeToolExitEditMode event.</summary>
		protected virtual void OnBeforeToolExitEditMode( BeforeToolExitEditModeEventArgs e ) { this.BeforeToolExitEditMode?.Invoke( this, e ); }

		/// <summary>Raises the GalleryToolActiveItemChange event.</summary>
		protected virtual void OnGalleryToolActiveItemChange( GalleryToolItemEventArgs e ) { this.GalleryToolActiveItemChange?.Invoke( this, e ); }

		/// <summary>Raises the GalleryToolFilterChange event.</summary>
		protected virtual void OnGalleryToolFilterChange( GalleryToolFilterChangeEventArgs e ) { this.GalleryToolFilterChange?.Invoke( this, e ); }

		/// <summary>Raises the GalleryToolItemClick event.</summary>
		protected virtual void OnGalleryToolItemClick( GalleryToolItemEventArgs e ) { this.GalleryToolItemClick?.Invoke( this, e ); }

		/// <summary>Raises the QuickAccessToolbarModified event.</summary>
		protected virtual void OnQuickAccessToolbarModified( QuickAccessToolbarModifiedEventArgs e ) { this.QuickAccessToolbarModified?.Invoke( this, e ); }

		/// <summary>Raises the ToolbarModified event.</summary>
		protected virtual void OnToolbarModified( ToolbarModifiedEventArgs e ) { this.ToolbarModified?.Invoke( this, e ); }

		/// <summary>Raises the ToolClick event.</summary>
		protected virtual void OnToolClick( ToolClickEventArgs e ) { this.ToolClick?.Invoke( this, e ); }

		/// <summary>Raises the ToolDoubleClick event.</summary>
		protected virtual void OnToolDoubleClick( ToolEventArgs e ) { this.ToolDoubleClick?.Invoke( this, e ); }

		/// <summary>Raises the ToolEditError event.</summary>
		protected virtual void OnToolEditError( ToolEditErrorEventArgs e ) { this.ToolEditError?.Invoke( this, e ); }

		/// <summary>Raises the ToolKeyDown event.</summary>
		protected virtual void OnToolKeyDown( ToolKeyEventArgs e ) { this.ToolKeyDown?.Invoke( this, e ); }

		/// <summary>Raises the ToolKeyPress event.</summary>
		protected virtual void OnToolKeyPress( ToolKeyPressEventArgs e ) { this.ToolKeyPress?.Invoke( this, e ); }

		/// <summary>Raises the ToolKeyUp event.</summary>
		protected virtual void OnToolKeyUp( ToolKeyEventArgs e ) { this.ToolKeyUp?.Invoke( this, e ); }

		/// <summary>Raises the ToolValueChanged event.</summary>
		protected virtual void OnToolValueChanged( ToolEventArgs e ) { this.ToolValueChanged?.Invoke( this, e ); }

		#endregion On... methods
	}

	#region UltraToolbarsManagerEventManager

	/// <summary>
	/// Enables and disables the events of an <see cref="UltraToolbarsManager"/> and tells which are being raised.
	/// </summary>
	public partial class UltraToolbarsManagerEventManager : IToolbarsEventManagerDesignerInfo
	{
		private readonly UltraToolbarsManager manager;
		private readonly System.Collections.Generic.HashSet<ToolbarEventIds> disabled = new System.Collections.Generic.HashSet<ToolbarEventIds>( );
		private readonly System.Collections.Generic.Dictionary<ToolbarEventIds, int> inProgress = new System.Collections.Generic.Dictionary<ToolbarEventIds, int>( );
		private bool allEventsDisabled;

		internal UltraToolbarsManagerEventManager( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		/// <summary>
		/// The manager whose events this object controls.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// Returns or sets whether every event is enabled.
		/// </summary>
		public bool AllEventsEnabled
		{
			get { return !this.allEventsDisabled; }
			set
			{
				this.allEventsDisabled = !value;
				this.disabled.Clear( );
			}
		}

		/// <summary>
		/// Returns true when the event is enabled.
		/// </summary>
		public bool IsEnabled( ToolbarEventIds eventId )
		{
			return !this.allEventsDisabled && !this.disabled.Contains( eventId );
		}

		/// <summary>
		/// Enables or disables the event.
		/// </summary>
		public void SetEnabled( ToolbarEventIds eventId, bool enabled )
		{
			if ( enabled )
				this.disabled.Remove( eventId );
			else
				this.disabled.Add( eventId );
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		public bool InProgress( ToolbarEventIds eventId )
		{
			int count;

			return this.inProgress.TryGetValue( eventId, out count ) && count > 0;
		}

		internal void BeginEvent( ToolbarEventIds eventId )
		{
			int count;

			this.inProgress.TryGetValue( eventId, out count );
			this.inProgress[ eventId ] = count + 1;
		}

		internal void EndEvent( ToolbarEventIds eventId )
		{
			int count;

			if ( this.inProgress.TryGetValue( eventId, out count ) && count > 0 )
				this.inProgress[ eventId ] = count - 1;
		}
	}

	#endregion UltraToolbarsManagerEventManager
}
