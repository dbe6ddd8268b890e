/*
 * Exposes the toolbars manager to design-time code through explicit interface members, and reports
 * its changes to the designer's change service. Nearly every member simply forwards to the
 * manager's own property or method of the same name. Designer-info interfaces coming in are turned
 * back into concrete types with `as`, so arguments of another type arrive as null rather than
 * throwing. The `designerChangeNotificationsEnabled` flag, together with the site and the
 * initializing state, decides whether `NotifyDesignerOfChange` reaches the
 * `IComponentChangeService`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	// The designer's view of the manager (IUltraToolbarsManagerDesignerInfo): the members whose
	// manager-side counterpart is internal or of a more specific type.
	public partial class UltraToolbarsManager : Infragistics.Shared.IUltraComponent
	{
		/// <summary>
		/// Starts as true, so changes are reported until a caller turns them off through the
		/// interface property below.
		/// </summary>
		private bool designerChangeNotificationsEnabled = true;

		// while false, property changes are not reported to the designer's change service
		bool Infragistics.Shared.IUltraComponent.DesignerChangeNotificationsEnabled
		{
			// Read and written only through the explicit `IUltraComponent` member, so callers must
			// cast the manager to that interface to suspend or resume notifications.
			get { return this.designerChangeNotificationsEnabled; }
			set { this.designerChangeNotificationsEnabled = value; }
		}

		/// <summary>
		/// Reports the whole component as changed: member, old value and new value are all passed
		/// as null. It does nothing while notifications are off, while the manager is initializing,
		/// or when it is not sited in design mode.
		/// </summary>
		private void NotifyDesignerOfChange( )
		{
			// `Site == null` is tested before `Site.DesignMode`, so the short-circuit `||` avoids
			// a null dereference on an unsited manager.
			if ( !this.designerChangeNotificationsEnabled || this.Site == null || !this.Site.DesignMode || this.initializing )
				return;

			// `as` yields null when the site offers no change service, and that case is skipped
			// below rather than throwing.
			System.ComponentModel.Design.IComponentChangeService changeService = this.Site.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;

			if ( changeService != null )
				changeService.OnComponentChanged( this, null, null, null );
		}

		/// <summary>
		/// Each forwarder returns the manager's own value. Where the interface type differs from
		/// the member's type, the value is implicitly converted to the designer-info interface.
		/// </summary>
		bool IUltraToolbarsManagerDesignerInfo.CanCustomizerAffectRibbon { get { return this.CanCustomizerAffectRibbon; } }
		/// <summary>
		/// The property grid is given the manager itself rather than a separate proxy object.
		/// </summary>
		IComponent IUltraToolbarsManagerDesignerInfo.ComponentForPropertyGrid { get { return this; } }
		bool IUltraToolbarsManagerDesignerInfo.ComponentRoleEnabled { get { return this.ComponentRoleEnabled; } }
		string IUltraToolbarsManagerDesignerInfo.ComponentRoleStyleSetNameResolved { get { return this.ComponentRoleStyleSetNameResolved; } }
		IToolbarCustomizer IUltraToolbarsManagerDesignerInfo.CustomizeDialog { get { return this.CustomizeDialog; } }
		bool IUltraToolbarsManagerDesignerInfo.CustomizeDialogHasCapture { get { return this.CustomizeDialogHasCapture; } }
		IWin32Window IUltraToolbarsManagerDesignerInfo.DockWithinContainer { get { return this.DockWithinContainer; } }
		bool IUltraToolbarsManagerDesignerInfo.EnforceOffice2007Resolution { get { return this.EnforceOffice2007Resolution; } }
		IToolbarsEventManagerDesignerInfo IUltraToolbarsManagerDesignerInfo.EventManager { get { return this.EventManager; } }
		MainMenu IUltraToolbarsManagerDesignerInfo.FormMainMenu { get { return this.FormMainMenu; } }
		ToolBar[] IUltraToolbarsManagerDesignerInfo.FormToolbarControls { get { return this.FormToolbarControls; } }
		GdiDrawStringFlags IUltraToolbarsManagerDesignerInfo.GdiDrawStringFlags { get { return this.GdiDrawStringFlags; } }
		ImageList IUltraToolbarsManagerDesignerInfo.ImageListLargeResolved { get { return this.ImageListLargeResolved; } }
		ImageList IUltraToolbarsManagerDesignerInfo.ImageListSmallResolved { get { return this.ImageListSmallResolved; } }
		Size IUltraToolbarsManagerDesignerInfo.ImageSizeLargeResolved { get { return this.ImageSizeLargeResolved; } }
		Size IUltraToolbarsManagerDesignerInfo.ImageSizeSmallResolved { get { return this.ImageSizeSmallResolved; } }
		Color IUltraToolbarsManagerDesignerInfo.ImageTransparentColorResolved { get { return this.ImageTransparentColorResolved; } }
		bool IUltraToolbarsManagerDesignerInfo.IsDesignMode { get { return this.IsDesignMode; } }
		bool IUltraToolbarsManagerDesignerInfo.IsInherited { get { return this.IsInherited; } }
		bool IUltraToolbarsManagerDesignerInfo.IsNetCoreDesigner { get { return this.IsNetCoreDesigner; } }
		bool IUltraToolbarsManagerDesignerInfo.IsNonOffice2000Style { get { return this.IsNonOffice2000Style; } }
		int IUltraToolbarsManagerDesignerInfo.LoadVersion { get { return this.LoadVersion; } }
		IToolsCollectionBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.MergedTools { get { return this.MergedTools; } }
		MicrosoftColorTable IUltraToolbarsManagerDesignerInfo.MSColors { get { return this.MSColors; } }
		IPopupMenuMetricsDesignerInfo IUltraToolbarsManagerDesignerInfo.Metrics { get { return this.Metrics; } }
		MiniToolbarDesigner IUltraToolbarsManagerDesignerInfo.MiniToolbarDesigner { get { return this.MiniToolbarDesigner; } }
		IOptionSetsCollectionDesignerInfo IUltraToolbarsManagerDesignerInfo.OptionSets { get { return this.OptionSets; } }
		IPopupManagerDesignerInfo IUltraToolbarsManagerDesignerInfo.PopupManager { get { return this.PopupManager; } }
		IRibbonDesignerInfo IUltraToolbarsManagerDesignerInfo.Ribbon { get { return this.Ribbon; } }
		bool IUltraToolbarsManagerDesignerInfo.ShowBuiltInToolTypesInCustomizer { get { return this.ShowBuiltInToolTypesInCustomizer; } }
		bool IUltraToolbarsManagerDesignerInfo.SupportsOffice2007ViewStyle { get { return this.SupportsOffice2007ViewStyle; } }
		bool IUltraToolbarsManagerDesignerInfo.SupportsSoap { get { return this.SupportsSoap; } }
		IUltraToolbarBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.ToolbarBeingDragged { get { return this.ToolbarBeingDragged; } }
		IToolBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.ToolBeingDragged { get { return this.ToolBeingDragged; } }
		IToolBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.ToolBeingResized { get { return this.ToolBeingResized; } }
		IToolbarsCollectionDesignerInfo IUltraToolbarsManagerDesignerInfo.Toolbars { get { return this.Toolbars; } }
		IToolsCollectionBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.Tools { get { return this.Tools; } }

		/// <summary>
		/// The getter narrows the tool to its designer-info view. The setter converts back with
		/// `as`, so any value that is not a `ToolBase` clears the customized tool instead of
		/// raising a cast error.
		/// </summary>
		IToolBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.ToolBeingCustomized
		{
			get { return this.ToolBeingCustomized; }
			set { this.ToolBeingCustomized = value as ToolBase; }
		}

		/// <summary>
		/// Each CreateNew tool method builds a tool of the requested kind with the given key, adds
		/// it to the root `Tools` collection, and returns that same instance as its designer-info
		/// interface.
		/// </summary>
		IButtonToolDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewButtonTool( string key ) { return this.AddRootTool( new ButtonTool( key ) ); }

		IComboBoxToolDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewComboBoxTool( string key ) { return this.AddRootTool( new ComboBoxTool( key ) ); }

		IListToolDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewListTool( string key ) { return this.AddRootTool( new ListTool( key ) ); }

		IPopupMenuToolDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewPopupMenuTool( string key ) { return this.AddRootTool( new PopupMenuTool( key ) ); }

		/// <summary>
		/// Generic so the caller keeps the concrete tool type (for example `ButtonTool`), which
		/// then converts to the matching designer-info interface without a cast.
		/// </summary>
		private T AddRootTool<T>( T tool ) where T : ToolBase
		{
			this.Tools.Add( tool );
			return tool;
		}

		/// <summary>
		/// `Toolbars.Add(key)` creates the toolbar itself and returns it, which is handed back as
		/// designer info.
		/// </summary>
		IUltraToolbarDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewToolbar( string key )
		{
			return this.Toolbars.Add( key );
		}

		/// <summary>
		/// A task pane toolbar is built first and added through the overload that takes an
		/// instance, because `Add(key)` produces a plain toolbar.
		/// </summary>
		IUltraToolbarDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateNewUltraTaskPaneToolbar( string key )
		{
			UltraTaskPaneToolbar toolbar = new UltraTaskPaneToolbar( key );
			this.Toolbars.Add( toolbar );
			return toolbar;
		}

		/// <summary>
		/// The definition creates the tool; the manager does not add it to any collection here. A
		/// null definition throws `NullReferenceException`.
		/// </summary>
		IToolBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.CreateToolInstance( IToolDefinition toolDefinition, string key )
		{
			return toolDefinition.CreateToolInstance( key );
		}

		/// <summary>
		/// Plain forwarders to the manager's methods of the same name, with no extra checks or
		/// conversion.
		/// </summary>
		void IUltraToolbarsManagerDesignerInfo.DirtyAllElements( ) { this.DirtyAllElements( ); }

		void IUltraToolbarsManagerDesignerInfo.DragToolCancelled( ) { this.DragToolCancelled( ); }

		void IUltraToolbarsManagerDesignerInfo.EnterCustomizeMode( InPlaceCustomizerBase inPlaceCustomizerBase ) { this.EnterCustomizeMode( inPlaceCustomizerBase ); }

		void IUltraToolbarsManagerDesignerInfo.ExitCustomizeMode( IToolbarCustomizer dlg ) { this.ExitCustomizeMode( dlg ); }

		void IUltraToolbarsManagerDesignerInfo.FireEvent( ToolbarEventIds id, EventArgs e ) { this.FireEvent( id, e ); }

		Image IUltraToolbarsManagerDesignerInfo.GetArrowBitmap1( bool upArrow ) { return this.GetArrowBitmap1( upArrow ); }

		Image IUltraToolbarsManagerDesignerInfo.GetArrowBitmap2( ArrowUIElement.ArrowOrientation arrowOrientation, ArrowUIElement.ArrowSize arrowSize ) { return this.GetArrowBitmap2( arrowOrientation, arrowSize ); }

		/// <summary>
		/// The property name is passed through unchanged, and whatever the manager returns is given
		/// back as `object`.
		/// </summary>
		object IUltraToolbarsManagerDesignerInfo.GetComponentRoleProperty( string propertyName ) { return this.GetComponentRoleProperty( propertyName ); }

		Image IUltraToolbarsManagerDesignerInfo.GetDefaultButtonBitmap( ) { return this.GetDefaultButtonBitmap( ); }

		Control IUltraToolbarsManagerDesignerInfo.GetDialogOwner( ) { return this.GetDialogOwner( ); }

		Control[] IUltraToolbarsManagerDesignerInfo.GetDockAreas( ) { return this.GetDockAreas( ); }

		ResolutionOrderInfo IUltraToolbarsManagerDesignerInfo.GetResolutionOrder( ) { return this.GetResolutionOrder( ); }

		/// <summary>
		/// The three proxy lookups convert with `as`, so null or an object of another type returns
		/// null rather than throwing.
		/// </summary>
		IUltraToolbarBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.GetToolbarBaseDesignerInfo( object toolbarBaseProxy ) { return toolbarBaseProxy as UltraToolbarBase; }

		IUltraToolbarDesignerInfo IUltraToolbarsManagerDesignerInfo.GetToolbarDesignerInfo( object toolbarProxy ) { return toolbarProxy as UltraToolbar; }

		IToolBaseDesignerInfo IUltraToolbarsManagerDesignerInfo.GetToolBaseDesignerInfo( object toolbaseProxy ) { return toolbaseProxy as ToolBase; }

		IToolDefinition IUltraToolbarsManagerDesignerInfo.GetToolDefinition( Guid toolId ) { return this.GetToolDefinition( toolId ); }

		/// <summary>
		/// Returns the manager's `ToolDefinitions` object itself, typed as an enumerable of
		/// definitions.
		/// </summary>
		IEnumerable<IToolDefinition> IUltraToolbarsManagerDesignerInfo.GetToolDefinitions( ) { return this.ToolDefinitions; }

		/// <summary>
		/// The tool is narrowed with `as ToolBase`, so a designer-info object of another class
		/// reaches the manager as null. The out image and the result come straight from the
		/// manager.
		/// </summary>
		bool IUltraToolbarsManagerDesignerInfo.GetToolEditorImage( IToolBaseDesignerInfo tool, Size editorElementSize, out Image editorImage ) { return this.GetToolEditorImage( tool as ToolBase, editorElementSize, out editorImage ); }

		/// <summary>
		/// Same narrowing as above: a non-`ToolBase` argument becomes null before the manager
		/// measures the image.
		/// </summary>
		Size IUltraToolbarsManagerDesignerInfo.GetToolImageSize( IToolBaseDesignerInfo tool ) { return this.GetToolImageSize( tool as ToolBase ); }

		/// <summary>
		/// Same narrowing; the collection returned is whatever the manager's method produces for
		/// that tool.
		/// </summary>
		ICollection IUltraToolbarsManagerDesignerInfo.GetControlContainerControls( IToolBaseDesignerInfo tool ) { return this.GetControlContainerControls( tool as ToolBase ); }

		/// <summary>
		/// Both out colors are filled by the manager's method and flow straight back to the
		/// designer caller.
		/// </summary>
		bool IUltraToolbarsManagerDesignerInfo.GetTransparentColorMap( object image, bool toolbar, DefaultableBoolean smallImageList, out Color oldColor, out Color newColor ) { return this.GetTransparentColorMap( image, toolbar, smallImageList, out oldColor, out newColor ); }

		bool IUltraToolbarsManagerDesignerInfo.IsCustomizeOptionEnabled( RuntimeCustomizationOptions option ) { return this.IsCustomizeOptionEnabled( option ); }

		/// <summary>
		/// `appearance` is passed by `ref`, so any change the manager makes to it is seen by the
		/// caller.
		/// </summary>
		Size IUltraToolbarsManagerDesignerInfo.MeasureString( ref AppearanceData appearance, Font baseFont, string stringToMeasure ) { return this.MeasureString( ref appearance, baseFont, stringToMeasure ); }

		/// <summary>
		/// The three mouse handlers relay customize-dialog mouse events to the manager unchanged.
		/// </summary>
		void IUltraToolbarsManagerDesignerInfo.OnCustomizeDialogMouseDown( MouseEventArgs e ) { this.OnCustomizeDialogMouseDown( e ); }

		void IUltraToolbarsManagerDesignerInfo.OnCustomizeDialogMouseUp( MouseEventArgs e ) { this.OnCustomizeDialogMouseUp( e ); }

		void IUltraToolbarsManagerDesignerInfo.OnCustomizeDialogMouseMove( MouseEventArgs e ) { this.OnCustomizeDialogMouseMove( e ); }

		/// <summary>
		/// The dragged tool is narrowed with `as ToolBase` before the manager begins the drag, so
		/// an object of another type is passed on as null.
		/// </summary>
		void IUltraToolbarsManagerDesignerInfo.OnDragToolBegin( IToolBaseDesignerInfo tool ) { this.OnDragToolBegin( tool as ToolBase ); }
	}
}
