using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Customize mode

		private IToolbarCustomizer customizer;
		private ToolBase toolBeingCustomized;
		private ToolBase toolBeingDragged;
		private ToolBase toolBeingResized;
		private ToolBase toolBeingEdited;
		private int toolResizeWidth;
		private Rectangle toolResizeRect;
		private bool customizeDialogHasCapture;
		private MiniToolbarDesigner miniToolbarDesigner;
		private ToolDragPointInfo toolDragPointInfo;
		private bool savingCustomizations = true;

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Customizing
		{
			get { return this.customizer != null; }
		}

		internal IToolbarCustomizer CustomizeDialog
		{
			get { return this.customizer; }
		}

		internal IToolbarCustomizer Customizer
		{
			get { return this.customizer; }
		}

		internal bool CustomizeDialogHasCapture
		{
			get { return this.customizeDialogHasCapture; }
		}

		internal ToolBase ToolBeingCustomized
		{
			get { return this.toolBeingCustomized; }
			set
			{
				if ( value != this.toolBeingCustomized )
				{
					this.toolBeingCustomized = value;
					this.InvalidateDockAreas( );
				}
			}
		}

		internal ToolBase ToolBeingDragged
		{
			get { return this.toolBeingDragged; }
		}

		internal ToolBase ToolBeingResized
		{
			get { return this.toolBeingResized; }
		}

		internal ToolBase ToolBeingEdited
		{
			get { return this.toolBeingEdited; }
			set { this.toolBeingEdited = value; }
		}

		internal MiniToolbarDesigner MiniToolbarDesigner
		{
			get
			{
				if ( this.miniToolbarDesigner == null || this.miniToolbarDesigner.IsDisposed )
					this.miniToolbarDesigner = new MiniToolbarDesigner( this );

				return this.miniToolbarDesigner;
			}
		}

		public void ShowCustomizeDialog( )
		{
			if ( this.Customizing || this.dockWithinContainer == null )
				return;

			CustomizeDialog dialog = new CustomizeDialog( this, this.IsDesignMode );
			BeforeDisplayCustomizeDialogEventArgs args = new BeforeDisplayCustomizeDialogEventArgs( dialog );
			this.FireEvent( ToolbarEventIds.BeforeDisplayCustomizeDialog, args );

			if ( args.Cancel )
			{
				dialog.Dispose( );
				return;
			}

			IToolbarCustomizer dialogCustomizer = dialog.ToolCustomizer;
			this.EnterCustomizeMode( dialogCustomizer );

			dialog.FormClosed += delegate
			{
				this.ExitCustomizeMode( dialogCustomizer );
				dialog.Dispose( );
			};

			dialog.Show( this.GetDialogOwner( ) as IWin32Window );

			// centred on a small form, or placed where it was last, the dialog still opens inside the working area
			Rectangle area = Screen.GetWorkingArea( dialog );
			dialog.Location = new Point( Math.Max( area.Left, Math.Min( dialog.Left, area.Right - dialog.Width ) ), Math.Max( area.Top, Math.Min( dialog.Top, area.Bottom - dialog.Height ) ) );
		}

		internal void EnterCustomizeMode( IToolbarCustomizer toolbarCustomizer )
		{
			if ( toolbarCustomizer == null || toolbarCustomizer == this.customizer )
				return;

			if ( this.customizer != null )
				this.ExitCustomizeMode( this.customizer );

			this.PopupManager.CloseAllPopups( );
			this.ForceExitEditMode( false );
			this.ClearCapture( );
			this.HideToolTip( );

			this.customizer = toolbarCustomizer;

			foreach ( UltraToolbar toolbar in this.Toolbars )
				toolbar.SaveInitialTools( );

			toolbarCustomizer.OnEnterCustomizeMode( this );
			this.DirtyAllElements( );
		}

		internal void ExitCustomizeMode( IToolbarCustomizer toolbarCustomizer )
		{
			if ( toolbarCustomizer == null || toolbarCustomizer != this.customizer )
				return;

			this.DragToolCancelled( );
			this.customizer = null;
			this.toolBeingCustomized = null;
			this.toolBeingEdited = null;
			this.toolBeingResized = null;
			toolbarCustomizer.OnExitCustomizeMode( );
			this.DirtyAllElements( );
		}

		internal Control GetDialogOwner( )
		{
			Form form = this.FindForm( );

			if ( form != null )
				return form;

			return this.dockWithinContainer;
		}

		internal void EnsureComponentIsSelectedInDesigner( )
		{
			if ( this.Site == null || !this.Site.DesignMode )
				return;

			ISelectionService selection = this.Site.GetService( typeof( ISelectionService ) ) as ISelectionService;

			if ( selection != null && selection.PrimarySelection != this )
				selection.SetSelectedComponents( new object[] { this }, SelectionTypes.Primary );

			// the customizer selects nothing then either (no tool shows selected), so that Delete removes nothing
			this.ToolBeingCustomized = null;

			if ( this.customizer is DesignTimeToolbarCustomizerBase )
				( (DesignTimeToolbarCustomizerBase)this.customizer ).LastSelectedObject = null;
		}

		/// <summary>A removed tool leaves the designer's selection as a removed component does: the manager is selected instead.</summary>
		internal void DropFromDesignerSelection( ToolBase tool )
		{
			ISelectionService selection = this.Site != null && this.Site.DesignMode ? this.Site.GetService( typeof( ISelectionService ) ) as ISelectionService : null;

			if ( selection != null && selection.GetComponentSelected( tool ) )
				this.EnsureComponentIsSelectedInDesigner( );
		}

		/// <summary>
		/// A press while customizing on what is no tool selects what it presses, through the customizer's handler: a
		/// toolbar (its grab handle or empty part), a ribbon tab, group or contextual tab group, the application menu
		/// button, or an item or a group's caption in a gallery's drop-down. Returns whether it selected something.
		/// </summary>
		internal bool OnCustomizeElementMouseDown( UIElement element )
		{
			if ( element == null || this.customizer == null || element.GetContext( typeof( ToolBase ) ) != null )
				return false;

			for ( ; element != null; element = element.Parent )
			{
				object context = element.PrimaryContext;

				if ( element is ApplicationMenuButtonUIElement )
					this.customizer.OnApplicationMenuButtonClicked( );
				else if ( element is RibbonTabItemUIElement )
					this.customizer.OnTabClicked( (RibbonTab)context );
				else if ( context is RibbonGroup )
					this.customizer.OnRibbonGroupClicked( (RibbonGroup)context );
				else if ( context is ContextualTabGroup )
					this.customizer.OnContextualTabGroupClicked( (ContextualTabGroup)context );
				else if ( context is UltraToolbarBase )
					this.customizer.OnToolbarClicked( (UltraToolbarBase)context );
				else if ( context is GalleryToolItem )
					this.customizer.OnGalleryItemClicked( (GalleryToolItem)context );
				else if ( context is GalleryToolItemGroup )
					this.customizer.OnGalleryGroupClicked( (GalleryToolItemGroup)context );
				else
					continue;

				return true;
			}

			return false;
		}

		#endregion Customize mode

		#region Tool drag and resize (customize mode)

		/// <summary>
		/// A press on a tool while customizing, at run time and design time alike: the tool is selected; the
		/// right button opens its context menu, the left one starts dragging it (and opens or closes a menu tool's
		/// menu, whose items are then customized as tools; a gallery drops down by its arrow only, a press on it closes
		/// its drop-down). The toolbar's end arrow is no tool of the toolbar: a press on it does nothing.
		/// </summary>
		internal bool OnCustomizeToolMouseDown( ToolBase tool, Point screenPoint, MouseButtons button )
		{
			if ( tool == null || tool is QuickCustomizeTool || !this.customizer.IsEnabled || !this.customizer.AllowToolCustomization )
				return true;

			// the New Tool place holder is no tool: a press on it opens the New Tool menu under it
			if ( tool is NewToolPlaceHolderTool )
			{
				UIElement element = tool.UIElement;
				Point below = element != null && element.Control != null ? element.Control.PointToScreen( new Point( element.Rect.Left, element.Rect.Bottom ) ) : screenPoint;
				this.customizer.DisplayNewToolContextMenu( (NewToolPlaceHolderTool)tool, below );
				return true;
			}

			this.customizer.CloseToolContextMenus( );
			this.customizer.OnNewCustomizeToolSelected( tool, screenPoint );

			if ( button == MouseButtons.Right )
				this.customizer.DisplayToolContextMenu( tool, screenPoint, Rectangle.Empty, DropDownPosition.Default );
			else if ( button == MouseButtons.Left )
			{
				PopupMenuTool menu = tool.OwnerIsMenu ? null : tool as PopupMenuTool;

				if ( null != menu && menu.IsOpen )
					menu.ClosePopup( );
				else if ( null != menu && !( menu is PopupGalleryTool ) )
					menu.DropDown( );

				this.OnDragToolBegin( tool );
			}

			return true;
		}

		internal void OnDragToolBegin( ToolBase tool )
		{
			if ( tool == null )
				return;

			this.toolBeingDragged = tool;
			this.customizeDialogHasCapture = true;

			// the customizer takes the mouse, so that the release ends the drag wherever it happens
			if ( this.customizer != null )
				this.customizer.DragItemStart( DragItemType.Tool );

			Cursor.Current = Cursors.Hand;
		}

		internal void DragToolCancelled( )
		{
			ToolBase tool = this.toolBeingDragged;

			this.toolBeingDragged = null;
			this.toolDragPointInfo = null;
			this.customizeDialogHasCapture = false;
			Cursor.Current = Cursors.Default;
			this.InvalidateDockAreas( );

			if ( tool != null && this.customizer != null )
				this.customizer.DragItemEnd( DragItemType.Tool );
		}

		/// <summary>
		/// Ends a tool drag where the mouse is: where a tool can stand (a toolbar, a ribbon group, an open menu or
		/// application menu area) the tool goes in at the insertion mark (a tool moves there, a command from the
		/// dialog is added); where tools stand that do not take it, it stays; where none stand a tool of a toolbar,
		/// group or menu is removed.
		/// </summary>
		internal void OnDragToolEnd( )
		{
			ToolBase tool = this.toolBeingDragged;
			int index;
			bool overTools;
			ToolsCollection target = this.GetDropToolsAtScreenPoint( Cursor.Position, out index, out _, out overTools );
			MenuItemBase item = tool != null ? tool.OpenMenuItem : null;
			UIElement element = item != null ? item.UIElement : tool != null ? tool.UIElement : null;

			// a release over the dragged tool itself (a click) leaves it where it is
			bool overItself = element != null && element.Control != null && element.Control.RectangleToScreen( element.Rect ).Contains( Cursor.Position );

			this.DragToolCancelled( );

			if ( tool == null || overItself || target == null && overTools )
				return;

			ToolsCollectionBase source = tool.OwnerIsToolbarsManager ? null : tool.ParentCollection;
			ToolBase newInstance = tool;

			if ( target != null && source == target )
			{
				target.ChangeIndexOf( tool, index > source.IndexOf( tool ) ? index - 1 : index );
			}
			else if ( target != null && target.Exists( tool.Key ) )
			{
				return;
			}
			else
			{
				if ( source != null )
					source.Remove( tool );

				if ( target == null )
				{
					this.DirtyAllElements( );
					return;
				}

				if ( source != null )
					target.Insert( index, tool );
				else
					newInstance = target.InsertTool( index, tool.Key );
			}

			// an open menu shows the tool dropped into it
			if ( this.customizer is IToolAddedNotification )
				( (IToolAddedNotification)this.customizer ).OnExistingToolsInserted( target );

			this.FireEvent( ToolbarEventIds.AfterToolDrag, new AfterToolDragEventArgs( newInstance ) );
			this.DirtyAllElements( );
		}

		/// <summary>
		/// The tools where a tool dropped at the screen point goes: a toolbar's, a ribbon group's, or those of the
		/// open menu or application menu area whose item is under the point; and the index in them: before the
		/// tool under the point, or after it when the point is in its far half (beside or below it, as its
		/// insertion mark is drawn). The element under the point is given too, and whether tools stand there (a
		/// toolbar, a ribbon group, an open menu), whether or not they take the dragged tool.
		/// </summary>
		private ToolsCollection GetDropToolsAtScreenPoint( Point screenPoint, out int index, out UIElement element, out bool overTools )
		{
			index = -1;
			element = null;
			overTools = false;

			// the open menus lie over the dock areas: they come first
			List<Control> controls = new List<Control>( this.PopupControls );
			controls.AddRange( this.GetDockAreas( ) );

			// the floating toolbars take drops too
			foreach ( UltraToolbar floating in this.Toolbars )
			{
				if ( floating.FloatingWindow != null && floating.FloatingWindow.Visible )
					controls.Add( floating.FloatingWindow.DockArea );
			}

			// and the window of the mini toolbar (open in its designer)
			if ( this.miniToolbar != null && this.miniToolbar.Window != null )
				controls.Add( this.miniToolbar.Window.DockArea );

			foreach ( Control control in controls )
			{
				UltraToolbarsDockArea dockArea = control as UltraToolbarsDockArea;
				UIElement mainElement = dockArea != null ? dockArea.MainUIElement : control is PopupControlBase ? ( (PopupControlBase)control ).ControlElement : null;

				if ( mainElement == null || control.IsDisposed || !control.Visible )
					continue;

				Point clientPoint = control.PointToClient( screenPoint );

				if ( !control.ClientRectangle.Contains( clientPoint ) || ( element = mainElement.ElementFromPoint( clientPoint ) ) == null )
					continue;

				// in a menu, the item's tool; elsewhere the toolbar or ribbon group and the tool under the point
				MenuItemBase item = element.GetContext( typeof( MenuItemBase ), true ) as MenuItemBase;
				ToolBase tool = item != null ? item.Tool : element.GetContext( typeof( ToolBase ), true ) as ToolBase;
				UltraToolbarBase toolbar = element.GetContext( typeof( UltraToolbar ), true ) as UltraToolbarBase ?? ( dockArea != null ? dockArea.FloatingToolbar as MiniToolbar : null );
				RibbonGroup group = element.GetContext( typeof( RibbonGroup ), true ) as RibbonGroup;
				ToolsCollection tools = item != null ? ( tool != null && ( tool.OwnerIsMenuInternal || tool.OwnerIsApplicationMenuArea ) ? tool.ParentCollection as ToolsCollection : null ) : toolbar != null ? toolbar.Tools : group != null ? group.Tools : null;

				// tools stand here, taking the dragged tool or not: on a toolbar or group, anywhere in an open menu
				overTools = tools != null || dockArea == null;

				// a place that cannot take the dragged tool (a menu dropped into itself) is none
				if ( tools != null && this.toolBeingDragged != null && !tools.CollectionOwner.CanAddTool( this.toolBeingDragged, tools ) )
					tools = null;

				// an open menu covers what lies below it
				if ( tools == null && dockArea == null )
					return null;

				if ( tools == null )
					continue;

				UIElement toolElement = item != null ? item.UIElement : tool != null ? tool.UIElement : null;
				index = tool != null ? tools.IndexOf( tool ) : -1;

				if ( index < 0 || toolElement == null )
					index = tools.Count;
				else if ( new VirtualTool( tool ).DrawInsertionPointVertically ? clientPoint.X > toolElement.Rect.Left + toolElement.Rect.Width / 2 : clientPoint.Y > toolElement.Rect.Top + toolElement.Rect.Height / 2 )
					index++;

				return tools;
			}

			return null;
		}

		internal void OnCustomizeDialogMouseDown( MouseEventArgs e )
		{
			this.customizeDialogHasCapture = this.toolBeingDragged != null;
		}

		internal void OnCustomizeDialogMouseMove( MouseEventArgs e )
		{
			if ( this.toolBeingDragged == null )
				return;

			int index;
			UIElement element;
			ToolsCollection tools = this.GetDropToolsAtScreenPoint( Cursor.Position, out index, out element, out _ );
			Cursor.Current = tools != null ? Cursors.Hand : Cursors.No;

			// a menu tool (on a toolbar, in a ribbon group or a menu; the 2007 application menu on its button) held under the drag opens
			MenuItemBase item = element != null ? element.GetContext( typeof( MenuItemBase ), true ) as MenuItemBase : null;
			bool overApplicationMenuButton = element is ApplicationMenuButtonUIElement || element != null && element.GetAncestor( typeof( ApplicationMenuButtonUIElement ) ) != null;
			PopupMenuTool menu = overApplicationMenuButton ? this.Ribbon.FileMenu as ApplicationMenu : element != null && item == null ? element.GetContext( typeof( ToolBase ), true ) as PopupMenuTool : null;

			if ( item != null && item.IsPopup && !item.IsOpen && item.Tool != this.toolBeingDragged )
				item.DropDown( true, false, true );
			else if ( menu != null && !menu.IsOpen && menu != this.toolBeingDragged )
				menu.DropDown( true );
			else
				this.DropdownCloseupManager.CancelPendingDropdownRequest( );

			// the insertion mark: before the tool at the index, or after the last tool
			this.toolDragPointInfo = new ToolDragPointInfo( );
			this.toolDragPointInfo.IsOverNoDropZone = tools == null || tools.Count == 0;

			if ( !this.toolDragPointInfo.IsOverNoDropZone )
			{
				this.toolDragPointInfo.DrawInsertionPointAtFarEnd = index >= tools.Count;
				this.toolDragPointInfo.VToolContainingInsertionPoint = new VirtualTool( tools[ Math.Min( index, tools.Count - 1 ) ] );
			}

			this.InvalidateDockAreas( );
		}

		/// <summary>
		/// Draws the insertion mark of a tool drag on the element of a tool (on a toolbar or ribbon group, or a menu
		/// item) where the mark is at that tool.
		/// </summary>
		internal void DrawToolInsertionMark( UIElement element, ToolBase tool, ref UIElementDrawParams drawParams )
		{
			ToolDragPointInfo info = this.toolDragPointInfo;

			// while a click of the New Tool menu is handled, the mark stands before the tool it was opened on, as the customizer says
			if ( this.customizer != null && this.customizer.ShouldDisplayInsertionPoint( tool, element ) )
			{
				info = new ToolDragPointInfo( );
				info.VToolContainingInsertionPoint = new VirtualTool( tool );
			}

			if ( info == null || info.IsOverNoDropZone || info.VToolContainingInsertionPoint.Tool != tool )
				return;

			Rectangle r = element.Rect;
			bool vertical = info.VToolContainingInsertionPoint.DrawInsertionPointVertically;
			int at = vertical ? ( info.DrawInsertionPointAtFarEnd ? r.Right - 2 : r.Left ) : ( info.DrawInsertionPointAtFarEnd ? r.Bottom - 2 : r.Top );

			drawParams.Graphics.FillRectangle( SystemBrushes.ControlText, vertical ? new Rectangle( at, r.Top, 2, r.Height ) : new Rectangle( r.Left, at, r.Width, 2 ) );
		}

		internal void OnCustomizeDialogMouseUp( MouseEventArgs e )
		{
			if ( this.toolBeingDragged != null )
				this.OnDragToolEnd( );
		}

		internal void OnResizeToolBegin( ToolBase tool, Rectangle toolRect )
		{
			this.toolBeingResized = tool;
			this.toolResizeRect = toolRect;
			this.toolResizeWidth = toolRect.Width;
		}

		internal void OnResizeToolMove( int newWidth )
		{
			if ( this.toolBeingResized == null )
				return;

			this.toolResizeWidth = Math.Max( 8, newWidth );
			this.toolResizeRect.Width = this.toolResizeWidth;
			this.InvalidateDockAreas( );
		}

		internal void OnDrawToolResizeRect( Control control, ref UIElementDrawParams drawParams )
		{
			if ( this.toolBeingResized == null || this.toolResizeRect.IsEmpty )
				return;

			Rectangle rect = this.toolResizeRect;
			rect.Width--;
			rect.Height--;

			using ( Pen pen = new Pen( SystemColors.ControlText ) )
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				drawParams.Graphics.DrawRectangle( pen, rect );
			}
		}

		internal void OnResizeToolEnd( )
		{
			ToolBase tool = this.toolBeingResized;

			this.toolBeingResized = null;
			this.toolResizeRect = Rectangle.Empty;

			if ( tool != null && this.toolResizeWidth > 0 )
				tool.InstanceProps.Width = this.toolResizeWidth;

			this.DirtyAllElements( );
		}

		#endregion Tool drag and resize (customize mode)

		#region Save and load

		public void SaveAsBinary( Stream stream, bool saveCustomizations )
		{
			this.Save( new BinaryFormatter( ), stream, saveCustomizations );
		}

		/// <summary>False while a layout is saved without the customizations made at run time.</summary>
		internal bool SavingCustomizations
		{
			get { return this.savingCustomizations; }
		}

		private void Save( System.Runtime.Serialization.IFormatter formatter, Stream stream, bool saveCustomizations )
		{
			this.savingCustomizations = saveCustomizations;

			try
			{
				formatter.Serialize( stream, new UltraToolbarsStreamer( this ) );
			}
			finally
			{
				this.savingCustomizations = true;
			}
		}

		public void SaveAsBinary( string fileName, bool saveCustomizations )
		{
			using ( FileStream stream = new FileStream( fileName, FileMode.Create ) )
				this.SaveAsBinary( stream, saveCustomizations );
		}

		public void SaveAsXml( Stream stream, bool saveCustomizations )
		{
			this.Save( new SoapFormatter( ), stream, saveCustomizations );
		}

		public void SaveAsXml( string fileName, bool saveCustomizations )
		{
			using ( FileStream stream = new FileStream( fileName, FileMode.Create ) )
				this.SaveAsXml( stream, saveCustomizations );
		}

		public void LoadFromBinary( Stream stream )
		{
			this.LoadFromStreamer( (UltraToolbarsStreamer)new BinaryFormatter( ).Deserialize( stream ) );
		}

		public void LoadFromBinary( string fileName )
		{
			using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read ) )
				this.LoadFromBinary( stream );
		}

		public void LoadFromXml( Stream stream )
		{
			// Mono's SOAP reader loops for ever on XML whose root holds no SOAP body: such XML is refused here, as the
			// .NET Framework's reader refuses it
			MemoryStream buffer = new MemoryStream( );
			stream.CopyTo( buffer );
			buffer.Position = 0;

			using ( XmlReader reader = XmlReader.Create( buffer ) )
			{
				reader.MoveToContent( );

				if ( !reader.ReadToDescendant( "Body", "http://schemas.xmlsoap.org/soap/envelope/" ) || reader.Depth != 1 )
					throw new SerializationException( "The XML holds no layout: its root holds no SOAP body." );
			}

			buffer.Position = 0;
			this.LoadFromStreamer( (UltraToolbarsStreamer)new SoapFormatter( ) { Binder = new EnumAsNameBinder( ) }.Deserialize( buffer ) );
		}

		public void LoadFromXml( string fileName )
		{
			using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read ) )
				this.LoadFromXml( stream );
		}

		/// <summary>
		/// Reads the enum values of an XML layout as their names, which the readers turn back through
		/// Utils.DeserializeProperty (Mono's SOAP reader loses an enum value held in serialization data).
		/// </summary>
		private sealed class EnumAsNameBinder : SerializationBinder
		{
			public override Type BindToType( string assemblyName, string typeName )
			{
				Type type = Type.GetType( typeName + ", " + assemblyName );

				return type != null && type.IsEnum ? typeof( string ) : type;
			}
		}

		internal void SerializationHelper( SerializationInfo info, StreamingContext context )
		{
			if ( this.HasAppearance )
				info.AddValue( "Appearance", this.appearanceHolder );

			if ( this.appearances != null && this.appearances.Count > 0 )
				info.AddValue( "Appearances", this.appearances );

			if ( this.HasDockAreaAppearance )
				info.AddValue( "DockAreaAppearance", this.dockAreaAppearanceHolder );

			if ( this.HasDockAreaVerticalAppearance )
				info.AddValue( "DockAreaVerticalAppearance", this.dockAreaVerticalAppearanceHolder );

			if ( this.HasVerticalToolbarGrabHandleAppearance )
				info.AddValue( "VerticalToolbarGrabHandleAppearance", this.verticalToolbarGrabHandleAppearanceHolder );

			info.AddValue( "AlwaysShowMenusExpanded", this.alwaysShowMenusExpanded );
			info.AddValue( "FloatingToolbarFadeDelay", this.floatingToolbarFadeDelay );
			info.AddValue( "FormDisplayStyle", this.formDisplayStyle );
			info.AddValue( "HorizontalToolbarGrabHandleWidth", this.horizontalToolbarGrabHandleWidth );
			info.AddValue( "ImageTransparentColor", this.imageTransparentColor );
			info.AddValue( "LockToolbars", this.lockToolbars );
			info.AddValue( "MdiMergeable", this.mdiMergeable );
			info.AddValue( "MenuAnimationStyle", this.menuAnimationStyle );
			info.AddValue( "RightAlignedMenus", this.rightAlignedMenus );
			info.AddValue( "RuntimeCustomizationOptions", this.runtimeCustomizationOptions );
			info.AddValue( "ShowFontNamesInFont", this.showFontNamesInFont );
			info.AddValue( "ShowFullMenusDelay", this.showFullMenusDelay );
			info.AddValue( "ShowMenuShadows", this.showMenuShadows );
			info.AddValue( "ShowQuickCustomizeButton", this.showQuickCustomizeButton );
			info.AddValue( "ShowShortcutsInToolTips", this.showShortcutsInToolTips );
			info.AddValue( "ShowToolTips", this.showToolTips );
			info.AddValue( "Style", this.style );
			info.AddValue( "TouchEnabled", this.touchEnabled );
			info.AddValue( "UseLargeImagesOnMenu", this.useLargeImagesOnMenu );
			info.AddValue( "UseLargeImagesOnToolbar", this.useLargeImagesOnToolbar );
			info.AddValue( "VerticalToolbarGrabHandleHeight", this.verticalToolbarGrabHandleHeight );
			info.AddValue( "ToolTipDisplayStyle", this.toolTipDisplayStyle );
			info.AddValue( "TransitionAreas", this.transitionAreas );
			info.AddValue( "AutoGenerateKeyTips", this.autoGenerateKeyTips );
			info.AddValue( "Office2007UICompatibility", this.office2007UICompatibility );
			info.AddValue( "ToolSortingPrecedence", this.toolSortingPrecedence );
			info.AddValue( "MultiMonitorDropDownBehavior", this.multiMonitorDropDownBehavior );

			if ( this.tools != null )
				info.AddValue( "Tools", this.tools );

			if ( this.toolbars != null )
				info.AddValue( "Toolbars", this.toolbars );

			if ( this.toolbarSettings != null )
				info.AddValue( "ToolbarSettings", this.toolbarSettings );

			if ( this.menuSettings != null )
				info.AddValue( "MenuSettings", this.menuSettings );

			if ( this.optionSets != null && this.optionSets.Count > 0 )
				info.AddValue( "OptionSets", this.optionSets );

			if ( this.ribbon != null )
				info.AddValue( "Ribbon", this.ribbon );

			// as in the designer's code, only with something to save (the property grid creates both on reading)
			if ( this.navigationToolbar != null && this.navigationToolbar.ShouldSerialize( ) )
				info.AddValue( "NavigationToolbar", this.navigationToolbar );

			if ( this.miniToolbar != null && this.miniToolbar.ShouldSerialize( ) )
				info.AddValue( "MiniToolbar", this.miniToolbar );

			if ( this.notificationBadgeSettings != null )
				info.AddValue( "NotificationBadgeSettings", this.notificationBadgeSettings );
		}

		private void LoadFromStreamer( UltraToolbarsStreamer streamer )
		{
			this.PopupManager.CloseAllPopups( );
			this.ClearCapture( );
			this.BeginUpdate( );

			try
			{
				this.alwaysShowMenusExpanded = streamer.alwaysShowMenusExpanded;
				this.floatingToolbarFadeDelay = streamer.floatingToolbarFadeDelay;
				this.formDisplayStyle = streamer.formDisplayStyle;
				this.horizontalToolbarGrabHandleWidth = streamer.horizontalToolbarGrabHandleWidth;
				this.imageTransparentColor = streamer.imageTransparentColor;
				this.lockToolbars = streamer.lockToolbars;
				this.mdiMergeable = streamer.mdiMergeable;
				this.menuAnimationStyle = streamer.menuAnimationStyle;
				this.rightAlignedMenus = streamer.rightAlignedMenus;
				this.runtimeCustomizationOptions = streamer.runtimeCustomizationOptions;
				this.showFontNamesInFont = streamer.showFontNamesInFont;
				this.showFullMenusDelay = streamer.showFullMenusDelay;
				this.showMenuShadows = streamer.showMenuShadows;
				this.showQuickCustomizeButton = streamer.showQuickCustomizeButton;
				this.showShortcutsInToolTips = streamer.showShortcutsInToolTips;
				this.showToolTips = streamer.showToolTips;
				this.style = streamer.style;
				this.touchEnabled = streamer.touchEnabled;
				this.useLargeImagesOnMenu = streamer.useLargeImagesOnMenu;
				this.useLargeImagesOnToolbar = streamer.useLargeImagesOnToolbar;
				this.verticalToolbarGrabHandleHeight = streamer.verticalToolbarGrabHandleHeight;
				this.toolTipDisplayStyle = streamer.toolTipDisplayStyle;
				this.transitionAreas = streamer.transitionAreas;
				this.autoGenerateKeyTips = streamer.autoGenerateKeyTips;
				this.toolSortingPrecedence = streamer.toolSortingPrecedence;
				this.multiMonitorDropDownBehavior = streamer.multiMonitorDropDownBehavior;

				if ( streamer.appearances != null )
				{
					this.Appearances.Clear( );

					for ( int i = 0; i < streamer.appearances.Count; i++ )
						this.Appearances.Add( streamer.appearances[ i ] );
				}

				if ( streamer.appearanceHolder != null && streamer.appearanceHolder.HasAppearance )
					this.Appearance = streamer.appearanceHolder.Appearance;

				if ( streamer.dockAreaAppearanceHolder != null && streamer.dockAreaAppearanceHolder.HasAppearance )
					this.DockAreaAppearance = streamer.dockAreaAppearanceHolder.Appearance;

				if ( streamer.dockAreaVerticalAppearanceHolder != null && streamer.dockAreaVerticalAppearanceHolder.HasAppearance )
					this.DockAreaVerticalAppearance = streamer.dockAreaVerticalAppearanceHolder.Appearance;

				if ( streamer.verticalToolbarGrabHandleAppearanceHolder != null && streamer.verticalToolbarGrabHandleAppearanceHolder.HasAppearance )
					this.VerticalToolbarGrabHandleAppearance = streamer.verticalToolbarGrabHandleAppearanceHolder.Appearance;

				if ( streamer.toolbarSettings != null )
					this.ToolbarSettings.InitializeFrom( streamer.toolbarSettings );

				if ( streamer.menuSettings != null )
					this.MenuSettings.InitializeFrom( streamer.menuSettings );

				// the tools first: the toolbars' tools are instances of the root tools
				if ( streamer.tools != null )
				{
					this.Toolbars.Clear( );
					this.Tools.Clear( );

					foreach ( ToolBase tool in new List<ToolBase>( streamer.tools ) )
						this.Tools.Add( tool );
				}

				if ( streamer.toolbars != null )
				{
					this.Toolbars.Clear( );

					foreach ( UltraToolbar toolbar in streamer.toolbars.ToArray( ) )
						this.Toolbars.Add( toolbar );
				}

				if ( streamer.optionSets != null )
				{
					foreach ( OptionSet optionSet in streamer.optionSets )
					{
						if ( !this.OptionSets.Exists( optionSet.Key ) )
							this.OptionSets.Add( optionSet.AllowAllUp, optionSet.Key );
					}
				}

				if ( streamer.ribbon != null )
					this.Ribbon.InitializeFrom( streamer.ribbon );

				if ( streamer.notificationBadgeSettings != null )
					this.NotificationBadgeSettings = streamer.notificationBadgeSettings;
			}
			finally
			{
				this.loadVersion++;
				this.ResetCachedResolvedStyle( );
				this.ClearBitmapCache( false );
				this.EndUpdate( );
			}
		}

		#endregion Save and load

		#region Import of main menu and toolbar controls

		internal MainMenu FormMainMenu
		{
			get
			{
				Form form = this.dockWithinContainer as Form;

				return form != null ? form.Menu : null;
			}
		}

		internal ToolBar[] FormToolbarControls
		{
			get
			{
				if ( this.dockWithinContainer == null )
					return null;

				List<ToolBar> list = new List<ToolBar>( );

				foreach ( Control control in this.dockWithinContainer.Controls )
				{
					if ( control is ToolBar )
						list.Add( (ToolBar)control );
				}

				return list.Count > 0 ? list.ToArray( ) : null;
			}
		}

		public void ImportMainMenu( )
		{
			MainMenu mainMenu = this.FormMainMenu;

			if ( mainMenu == null )
				return;

			UltraToolbar menuBar = this.Toolbars.Add( this.GetUniqueToolbarKey( "MainMenu" ) );
			menuBar.IsMainMenuBar = true;
			menuBar.Text = "Main Menu";

			foreach ( MenuItem item in mainMenu.MenuItems )
			{
				ToolBase tool = this.ImportMenuItem( item );

				if ( tool != null )
					menuBar.Tools.AddTool( tool.Key ).InstanceProps.IsFirstInGroup = false;
			}

			Form form = this.dockWithinContainer as Form;

			if ( form != null )
				form.Menu = null;

			this.DirtyAllElements( );
		}

		private ToolBase ImportMenuItem( MenuItem item )
		{
			if ( item.Text == "-" )
				return null;

			string key = this.GetUniqueToolKey( string.IsNullOrEmpty( item.Name ) ? ToolBase.StripMnemonic( item.Text ) : item.Name );
			ToolBase tool;

			if ( item.MenuItems.Count > 0 )
			{
				PopupMenuTool popup = new PopupMenuTool( key );
				this.Tools.Add( popup );

				bool beginGroup = false;

				foreach ( MenuItem child in item.MenuItems )
				{
					ToolBase childTool = this.ImportMenuItem( child );

					if ( childTool == null )
					{
						beginGroup = true;
						continue;
					}

					ToolBase instance = popup.Tools.AddTool( childTool.Key );
					instance.InstanceProps.IsFirstInGroup = beginGroup;
					beginGroup = false;
				}

				tool = popup;
			}
			else if ( item.Checked || item.RadioCheck )
			{
				StateButtonTool stateButton = new StateButtonTool( key );
				stateButton.Checked = item.Checked;
				this.Tools.Add( stateButton );
				tool = stateButton;
			}
			else
			{
				tool = new ButtonTool( key );
				this.Tools.Add( tool );
			}

			tool.SharedProps.Caption = item.Text;
			tool.SharedProps.Enabled = item.Enabled;
			tool.SharedProps.Visible = item.Visible;
			tool.SharedProps.Shortcut = item.Shortcut;

			return tool;
		}

		public void ImportToolbarControls( )
		{
			ToolBar[] toolBars = this.FormToolbarControls;

			if ( toolBars == null )
				return;

			foreach ( ToolBar toolBar in toolBars )
			{
				UltraToolbar toolbar = this.Toolbars.Add( this.GetUniqueToolbarKey( string.IsNullOrEmpty( toolBar.Name ) ? "Toolbar" : toolBar.Name ) );
				toolbar.Text = toolbar.Key;

				if ( this.imageListSmall == null && toolBar.ImageList != null )
					this.ImageListSmall = toolBar.ImageList;

				bool beginGroup = false;

				foreach ( ToolBarButton button in toolBar.Buttons )
				{
					if ( button.Style == ToolBarButtonStyle.Separator )
					{
						beginGroup = true;
						continue;
					}

					string key = this.GetUniqueToolKey( string.IsNullOrEmpty( button.Name ) ? ( string.IsNullOrEmpty( button.Text ) ? "Button" : button.Text ) : button.Name );
					ToolBase tool = button.Style == ToolBarButtonStyle.ToggleButton ? (ToolBase)new StateButtonTool( key ) : new ButtonTool( key );

					tool.SharedProps.Caption = button.Text;
					tool.SharedProps.ToolTipText = button.ToolTipText;
					tool.SharedProps.Enabled = button.Enabled;

					if ( button.ImageIndex >= 0 )
						tool.SharedProps.AppearancesSmall.Appearance.Image = button.ImageIndex;

					this.Tools.Add( tool );

					ToolBase instance = toolbar.Tools.AddTool( key );
					instance.InstanceProps.IsFirstInGroup = beginGroup;
					beginGroup = false;
				}

				toolBar.Parent.Controls.Remove( toolBar );
			}

			this.DirtyAllElements( );
		}

		private string GetUniqueToolKey( string baseKey )
		{
			baseKey = baseKey.Replace( "&", string.Empty );
			string key = baseKey;

			for ( int i = 1; this.Tools.Exists( key ); i++ )
				key = baseKey + i.ToString( );

			return key;
		}

		private string GetUniqueToolbarKey( string baseKey )
		{
			string key = baseKey;

			for ( int i = 1; this.Toolbars.Exists( key ); i++ )
				key = baseKey + i.ToString( );

			return key;
		}

		#endregion Import of main menu and toolbar controls
	}
}
