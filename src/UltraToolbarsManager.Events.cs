/*
 * Declares the manager's public events and raises them through one entry point. FireEvent does
 * nothing once the manager is disposed or when its event manager has the id disabled. Otherwise it
 * brackets the raise with BeginEvent and EndEvent, so InProgress can report raises still running,
 * including nested ones. It then casts the arguments to the event's own type and calls the
 * matching protected virtual On method, which invokes the subscribers.
 * UltraToolbarsManagerEventManager keeps the state these steps read: a global disable flag, a set
 * of disabled ids and a depth count for each id.
 */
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
		/// Each event carries resource keys for its localized description and category, which the
		/// designer shows. The strings themselves are looked up elsewhere.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterComponentReset" )]
		[LocalizedCategory( "LC_Action" )]
		public event EventHandler AfterComponentReset;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterMiniToolbarHidden" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterMiniToolbarHiddenEventHandler AfterMiniToolbarHidden;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterMiniToolbarShown" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterMiniToolbarShownEventHandler AfterMiniToolbarShown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterNavigation" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterNavigationEventHandler AfterNavigation;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterRibbonCustomizationDialogClosed" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterRibbonCustomizationDialogClosedEventHandler AfterRibbonCustomizationDialogClosed;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolActivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler AfterToolActivate;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolCloseup" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolDropdownEventHandler AfterToolCloseup;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDeactivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler AfterToolDeactivate;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDrag" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolDragEventHandler AfterToolDrag;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolDropdownEventHandler AfterToolDropdown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolEnterEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolExitEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BackstageActiveContentToolChanged" )]
		[LocalizedCategory( "LC_Action" )]
		public event EventHandler BackstageActiveContentToolChanged;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeApplicationMenu2010Closed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeApplicationMenu2010ClosedEventHandler BeforeApplicationMenu2010Closed;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeApplicationMenu2010Displayed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeApplicationMenu2010DisplayedEventHandler BeforeApplicationMenu2010Displayed;

		/// <summary>
		/// Uses the standard CancelEventArgs, so a handler can set Cancel. Reading that flag after
		/// the raise is left to the code that calls FireEvent.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeComponentReset" )]
		[LocalizedCategory( "LC_Action" )]
		public event CancelEventHandler BeforeComponentReset;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeDisplayCustomizeDialog" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeMiniToolbarShown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeMiniToolbarShownEventHandler BeforeMiniToolbarShown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeNavigation" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeNavigationEventHandler BeforeNavigation;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonCustomizationDialogDisplayed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonCustomizationDialogDisplayedEventHandler BeforeRibbonCustomizationDialogDisplayed;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonGroupDropDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonGroupDropDownEventHandler BeforeRibbonGroupDropDown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonTabDropDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonTabDropDownEventHandler BeforeRibbonTabDropDown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeRibbonTabSelected" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeRibbonTabSelectedEventHandler BeforeRibbonTabSelected;

		/// <summary>
		/// In ProcessShortcutKey, setting Cancel keeps the tool from being clicked, but the key
		/// still counts as handled and is swallowed.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeShortcutKeyProcessed" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeTaskPaneToolSelected" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeTaskPaneToolSelectedEventHandler BeforeTaskPaneToolSelected;

		/// <summary>
		/// InternalSetActiveTool raises this only when a non-null tool is about to become active.
		/// Setting Cancel leaves the previous active tool in place, and neither After event is
		/// raised.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolActivate" )]
		[LocalizedCategory( "LC_Action" )]
		public event CancelableToolEventHandler BeforeToolActivate;

		/// <summary>
		/// ShowToolbarListPopup raises this before it builds any menu. Setting Cancel shows no menu
		/// at all.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolbarListDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolDropdown" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		/// <summary>
		/// SetToolInEditMode raises this after any earlier tool has already left edit mode.
		/// Cancelling therefore leaves no tool in edit mode.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolEnterEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode;

		/// <summary>
		/// ExitEditModeHelper raises this even on a forced exit. In that case Cancel is ignored.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolExitEditMode" )]
		[LocalizedCategory( "LC_Action" )]
		public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolActiveItemChange" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolItemEventHandler GalleryToolActiveItemChange;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolFilterChange" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_GalleryToolItemClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event GalleryToolItemEventHandler GalleryToolItemClick;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_QuickAccessToolbarModified" )]
		[LocalizedCategory( "LC_Action" )]
		public event QuickAccessToolbarModifiedEventHandler QuickAccessToolbarModified;

		/// <summary>
		/// The toolbar list menu raises this with ToolbarChangeType.Visible after flipping a
		/// toolbar's Visible property.
		/// </summary>
		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolbarModified" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolbarModifiedEventHandler ToolbarModified;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolClickEventHandler ToolClick;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolDoubleClick" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler ToolDoubleClick;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolEditError" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEditErrorEventHandler ToolEditError;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyDown" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyEventHandler ToolKeyDown;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyPress" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyPressEventHandler ToolKeyPress;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolKeyUp" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolKeyEventHandler ToolKeyUp;

		[LocalizedDescription( "LD_UltraToolbarsManager_E_ToolValueChanged" )]
		[LocalizedCategory( "LC_Action" )]
		public event ToolEventHandler ToolValueChanged;

		#endregion Events

		#region FireEvent

		/// <summary>
		/// Single raise path for every event id. Callers build the argument object and keep it, so
		/// they can read fields such as Cancel once this returns.
		/// </summary>
		internal void FireEvent( ToolbarEventIds id, EventArgs e )
		{
			// A disabled or disposed raise also skips BeginEvent, so InProgress stays false for
			// that id.
			if ( this.isDisposed || !this.EventManager.IsEnabled( id ) )
				return;

			// The count rises before any handler runs. A handler that calls InProgress for this id
			// sees true, and a nested raise of the same id takes the count from 1 to 2.
			this.EventManager.BeginEvent( id );

			// The finally block runs EndEvent even when a handler or a cast throws. The exception
			// still reaches the caller.
			try
			{
				// An id with no case below still increments and decrements its count, but no
				// handler runs.
				switch ( id )
				{
					// Each cast must match the event's argument type. A wrong type throws
					// InvalidCastException before any subscriber is called.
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
					// Plain EventArgs, so no cast is needed.
					case ToolbarEventIds.BackstageActiveContentToolChanged: this.OnBackstageActiveContentToolChanged( e ); break;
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
				// Pairs with the BeginEvent above, bringing this id's depth back to what it was
				// before the raise.
				this.EventManager.EndEvent( id );
			}
		}

		#endregion FireEvent

		#region On... methods

		/// <summary>
		/// Each On method invokes its event's subscribers in order; with none attached it does
		/// nothing. A subclass that overrides one without calling the base keeps every subscriber
		/// from running for that event.
		/// </summary>
		protected virtual void OnAfterComponentReset( EventArgs e ) { this.AfterComponentReset?.Invoke( this, e ); }

		protected virtual void OnAfterMiniToolbarHidden( AfterMiniToolbarHiddenEventArgs e ) { this.AfterMiniToolbarHidden?.Invoke( this, e ); }

		protected virtual void OnAfterMiniToolbarShown( AfterMiniToolbarShownEventArgs e ) { this.AfterMiniToolbarShown?.Invoke( this, e ); }

		protected virtual void OnAfterNavigation( AfterNavigationEventArgs e ) { this.AfterNavigation?.Invoke( this, e ); }

		protected virtual void OnAfterRibbonCustomizationDialogClosed( AfterRibbonCustomizationDialogClosedEventArgs e ) { this.AfterRibbonCustomizationDialogClosed?.Invoke( this, e ); }

		protected virtual void OnAfterToolActivate( ToolEventArgs e ) { this.AfterToolActivate?.Invoke( this, e ); }

		protected virtual void OnAfterToolCloseup( ToolDropdownEventArgs e ) { this.AfterToolCloseup?.Invoke( this, e ); }

		protected virtual void OnAfterToolDeactivate( ToolEventArgs e ) { this.AfterToolDeactivate?.Invoke( this, e ); }

		protected virtual void OnAfterToolDrag( AfterToolDragEventArgs e ) { this.AfterToolDrag?.Invoke( this, e ); }

		protected virtual void OnAfterToolDropdown( ToolDropdownEventArgs e ) { this.AfterToolDropdown?.Invoke( this, e ); }

		protected virtual void OnAfterToolEnterEditMode( AfterToolEnterEditModeEventArgs e ) { this.AfterToolEnterEditMode?.Invoke( this, e ); }

		protected virtual void OnAfterToolExitEditMode( AfterToolExitEditModeEventArgs e ) { this.AfterToolExitEditMode?.Invoke( this, e ); }

		protected virtual void OnBackstageActiveContentToolChanged( EventArgs e ) { this.BackstageActiveContentToolChanged?.Invoke( this, e ); }

		protected virtual void OnBeforeApplicationMenu2010Closed( BeforeApplicationMenu2010ClosedEventArgs e ) { this.BeforeApplicationMenu2010Closed?.Invoke( this, e ); }

		protected virtual void OnBeforeApplicationMenu2010Displayed( BeforeApplicationMenu2010DisplayedEventArgs e ) { this.BeforeApplicationMenu2010Displayed?.Invoke( this, e ); }

		/// <summary>
		/// The handlers share the same CancelEventArgs object, so the last handler to set Cancel
		/// decides the value the caller reads.
		/// </summary>
		protected virtual void OnBeforeComponentReset( CancelEventArgs e ) { this.BeforeComponentReset?.Invoke( this, e ); }

		protected virtual void OnBeforeDisplayCustomizeDialog( BeforeDisplayCustomizeDialogEventArgs e ) { this.BeforeDisplayCustomizeDialog?.Invoke( this, e ); }

		protected virtual void OnBeforeMiniToolbarShown( BeforeMiniToolbarShownEventArgs e ) { this.BeforeMiniToolbarShown?.Invoke( this, e ); }

		protected virtual void OnBeforeNavigation( BeforeNavigationEventArgs e ) { this.BeforeNavigation?.Invoke( this, e ); }

		protected virtual void OnBeforeRibbonCustomizationDialogDisplayed( BeforeRibbonCustomizationDialogDisplayedEventArgs e ) { this.BeforeRibbonCustomizationDialogDisplayed?.Invoke( this, e ); }

		protected virtual void OnBeforeRibbonGroupDropDown( BeforeRibbonGroupDropDownEventArgs e ) { this.BeforeRibbonGroupDropDown?.Invoke( this, e ); }

		protected virtual void OnBeforeRibbonTabDropDown( BeforeRibbonTabDropDownEventArgs e ) { this.BeforeRibbonTabDropDown?.Invoke( this, e ); }

		protected virtual void OnBeforeRibbonTabSelected( BeforeRibbonTabSelectedEventArgs e ) { this.BeforeRibbonTabSelected?.Invoke( this, e ); }

		protected virtual void OnBeforeShortcutKeyProcessed( BeforeShortcutKeyProcessedEventArgs e ) { this.BeforeShortcutKeyProcessed?.Invoke( this, e ); }

		protected virtual void OnBeforeTaskPaneToolSelected( BeforeTaskPaneToolSelectedEventArgs e ) { this.BeforeTaskPaneToolSelected?.Invoke( this, e ); }

		/// <summary>
		/// Only Cancel on this object is read back, in InternalSetActiveTool.
		/// </summary>
		protected virtual void OnBeforeToolActivate( CancelableToolEventArgs e ) { this.BeforeToolActivate?.Invoke( this, e ); }

		protected virtual void OnBeforeToolbarListDropdown( BeforeToolbarListDropdownEventArgs e ) { this.BeforeToolbarListDropdown?.Invoke( this, e ); }

		protected virtual void OnBeforeToolDropdown( BeforeToolDropdownEventArgs e ) { this.BeforeToolDropdown?.Invoke( this, e ); }

		protected virtual void OnBeforeToolEnterEditMode( BeforeToolEnterEditModeEventArgs e ) { this.BeforeToolEnterEditMode?.Invoke( this, e ); }

		protected virtual void OnBeforeToolExitEditMode( BeforeToolExitEditModeEventArgs e ) { this.BeforeToolExitEditMode?.Invoke( this, e ); }

		protected virtual void OnGalleryToolActiveItemChange( GalleryToolItemEventArgs e ) { this.GalleryToolActiveItemChange?.Invoke( this, e ); }

		protected virtual void OnGalleryToolFilterChange( GalleryToolFilterChangeEventArgs e ) { this.GalleryToolFilterChange?.Invoke( this, e ); }

		protected virtual void OnGalleryToolItemClick( GalleryToolItemEventArgs e ) { this.GalleryToolItemClick?.Invoke( this, e ); }

		protected virtual void OnQuickAccessToolbarModified( QuickAccessToolbarModifiedEventArgs e ) { this.QuickAccessToolbarModified?.Invoke( this, e ); }

		protected virtual void OnToolbarModified( ToolbarModifiedEventArgs e ) { this.ToolbarModified?.Invoke( this, e ); }

		protected virtual void OnToolClick( ToolClickEventArgs e ) { this.ToolClick?.Invoke( this, e ); }

		protected virtual void OnToolDoubleClick( ToolEventArgs e ) { this.ToolDoubleClick?.Invoke( this, e ); }

		protected virtual void OnToolEditError( ToolEditErrorEventArgs e ) { this.ToolEditError?.Invoke( this, e ); }

		protected virtual void OnToolKeyDown( ToolKeyEventArgs e ) { this.ToolKeyDown?.Invoke( this, e ); }

		protected virtual void OnToolKeyPress( ToolKeyPressEventArgs e ) { this.ToolKeyPress?.Invoke( this, e ); }

		protected virtual void OnToolKeyUp( ToolKeyEventArgs e ) { this.ToolKeyUp?.Invoke( this, e ); }

		protected virtual void OnToolValueChanged( ToolEventArgs e ) { this.ToolValueChanged?.Invoke( this, e ); }

		#endregion On... methods
	}

	#region UltraToolbarsManagerEventManager

	/// <summary>
	/// Enables and disables the events of an <see cref="UltraToolbarsManager"/> and tells which are being raised.
	/// </summary>
	public partial class UltraToolbarsManagerEventManager : IToolbarsEventManagerDesignerInfo
	{
		/// <summary>
		/// The manager this instance was created for. It is only handed back through
		/// ToolbarsManager.
		/// </summary>
		private readonly UltraToolbarsManager manager;
		/// <summary>
		/// Ids switched off one at a time. While allEventsDisabled is true this set is not
		/// consulted.
		/// </summary>
		private readonly System.Collections.Generic.HashSet<ToolbarEventIds> disabled = new System.Collections.Generic.HashSet<ToolbarEventIds>( );
		/// <summary>
		/// Depth of each raise that is still running, keyed by id. Entries fall back to zero
		/// instead of being removed.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<ToolbarEventIds, int> inProgress = new System.Collections.Generic.Dictionary<ToolbarEventIds, int>( );
		/// <summary>
		/// Stored negated, so a new instance starts with every event enabled.
		/// </summary>
		private bool allEventsDisabled;

		internal UltraToolbarsManagerEventManager( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// Either assignment also empties the set of disabled ids. For example, after
		/// SetEnabled(ToolClick, false) and then AllEventsEnabled = true, ToolClick fires again.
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
		/// Both gates must be open. While everything is disabled, an id that SetEnabled turned back
		/// on still reports false.
		/// </summary>
		public bool IsEnabled( ToolbarEventIds eventId )
		{
			return !this.allEventsDisabled && !this.disabled.Contains( eventId );
		}

		/// <summary>
		/// HashSet Add and Remove ignore duplicates and missing ids, so repeated calls with the
		/// same value change nothing.
		/// </summary>
		public void SetEnabled( ToolbarEventIds eventId, bool enabled )
		{
			if ( enabled )
				this.disabled.Remove( eventId );
			else
				this.disabled.Add( eventId );
		}

		/// <summary>
		/// An id never raised has no entry and reports false, as does one whose count has dropped
		/// back to zero.
		/// </summary>
		public bool InProgress( ToolbarEventIds eventId )
		{
			int count;

			return this.inProgress.TryGetValue( eventId, out count ) && count > 0;
		}

		/// <summary>
		/// When the id has no entry, TryGetValue leaves count at 0, so the first raise stores 1.
		/// </summary>
		internal void BeginEvent( ToolbarEventIds eventId )
		{
			int count;

			this.inProgress.TryGetValue( eventId, out count );
			this.inProgress[ eventId ] = count + 1;
		}

		/// <summary>
		/// The count never goes below zero. An EndEvent with no matching BeginEvent is ignored.
		/// </summary>
		internal void EndEvent( ToolbarEventIds eventId )
		{
			int count;

			if ( this.inProgress.TryGetValue( eventId, out count ) && count > 0 )
				this.inProgress[ eventId ] = count - 1;
		}
	}

	#endregion UltraToolbarsManagerEventManager
}
