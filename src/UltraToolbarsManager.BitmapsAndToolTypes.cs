/*
 * Draws small glyph bitmaps in code on first request and keeps them in a string-keyed cache owned
 * by the manager. It also registers the built-in tool types by fixed ids, and implements the
 * manager's tool-collection, image-list, user-preference and settings-file hooks. Every glyph
 * except the editor preview goes through GetOrDrawBitmap, so each key is painted once until
 * ClearBitmapCache disposes all cached images. A user-preference change clears that cache, so
 * glyphs drawn in system colours are painted again with the new colours. The tool definition list
 * is built lazily and searched by id, while BuiltInToolProvider maps the same ids to new tool
 * instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Cached bitmaps (drawn in code)

		/// <summary>
		/// Maps a glyph key to the image drawn for it; the cache owns these images and
		/// ClearBitmapCache disposes them, so callers must not dispose what the getters return.
		/// </summary>
		private readonly Dictionary<string, Image> bitmapCache = new Dictionary<string, Image>( );

		/// <summary>
		/// Paints a glyph into a rectangle that starts at the origin and has the bitmap's full
		/// size.
		/// </summary>
		private delegate void GlyphPainter( Graphics g, Rectangle rect );

		/// <summary>
		/// Returns the image cached under key, or creates a bitmap of size, clears it, lets painter
		/// draw it and stores it under key. The key alone identifies the image: a later call with
		/// the same key but another size or painter gets the first image back. Keys must therefore
		/// encode everything that changes the drawing, as GetArrowBitmap2 does with orientation and
		/// size.
		/// </summary>
		private Image GetOrDrawBitmap( string key, Size size, GlyphPainter painter )
		{
			Image image;

			if ( this.bitmapCache.TryGetValue( key, out image ) )
				return image;

			Bitmap bitmap = new Bitmap( size.Width, size.Height );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				// A new Bitmap uses a 32-bit ARGB format, so clearing to transparent leaves every
				// pixel the painter skips see-through.
				g.Clear( Color.Transparent );
				painter( g, new Rectangle( Point.Empty, size ) );
			}

			this.bitmapCache[ key ] = bitmap;

			return bitmap;
		}

		/// <summary>
		/// Disposes every cached image and empties the cache, so the next request for any key draws
		/// it again with the current system colours.
		/// </summary>
		internal void ClearBitmapCache( bool disposing )
		{
			foreach ( Image image in this.bitmapCache.Values )
				image.Dispose( );

			this.bitmapCache.Clear( );
		}

		private static void DrawCheck( Graphics g, Rectangle rect, Color color )
		{
			// Anchors the check 3 pixels left of and 1 above the centre; in a 16×16 rect x = 5 and
			// y = 7, so the short stroke runs from (5,7) to (7,9) and the long one up to (11,5).
			int x = rect.X + rect.Width / 2 - 3;
			int y = rect.Y + rect.Height / 2 - 1;

			using ( Pen pen = new Pen( color, 1 ) )
			{
				// a check mark three pixels thick
				for ( int i = 0; i < 3; i++ )
				{
					// Each pass draws both strokes one pixel lower for i = 0..2, thickening the
					// mark downward; the last long stroke ends at (11,7) in a 16×16 rect.
					g.DrawLine( pen, x, y + i, x + 2, y + 2 + i );
					g.DrawLine( pen, x + 2, y + 2 + i, x + 6, y - 2 + i );
				}
			}
		}

		private static void DrawCross( Graphics g, Rectangle rect, Color color, int inset )
		{
			using ( Pen pen = new Pen( color, 2 ) )
			{
				// Ends stop at Right - inset - 1 and Bottom - inset - 1 because Right and Bottom
				// lie one past the last pixel; for the 16×14 close glyph with inset 4, the first
				// stroke runs from (4,4) to (11,9).
				g.DrawLine( pen, rect.Left + inset, rect.Top + inset, rect.Right - inset - 1, rect.Bottom - inset - 1 );
				g.DrawLine( pen, rect.Right - inset - 1, rect.Top + inset, rect.Left + inset, rect.Bottom - inset - 1 );
			}
		}

		/// <summary>
		/// Fills a triangle centred in rect whose base is 2 * half wide and whose depth is about
		/// half. Up, Left and Right have their own cases; any other orientation, Down included,
		/// draws a down-pointing arrow.
		/// </summary>
		private static void DrawArrow( Graphics g, Rectangle rect, ArrowUIElement.ArrowOrientation orientation, int half, Color color )
		{
			int cx = rect.X + rect.Width / 2;
			int cy = rect.Y + rect.Height / 2;
			Point[] points;

			switch ( orientation )
			{
				case ArrowUIElement.ArrowOrientation.Up:
					// For the small 7×7 arrow (half 2): cx = cy = 3 and half / 2 = 1, so the base
					// runs from (1,4) to (5,4) and the tip sits at (3,1).
					points = new Point[] { new Point( cx - half, cy + half / 2 ), new Point( cx + half, cy + half / 2 ), new Point( cx, cy - half / 2 - 1 ) };
					break;
				case ArrowUIElement.ArrowOrientation.Left:
					points = new Point[] { new Point( cx + half / 2, cy - half ), new Point( cx + half / 2, cy + half ), new Point( cx - half / 2 - 1, cy ) };
					break;
				case ArrowUIElement.ArrowOrientation.Right:
					points = new Point[] { new Point( cx - half / 2, cy - half ), new Point( cx - half / 2, cy + half ), new Point( cx + half / 2 + 1, cy ) };
					break;
				default:
					points = new Point[] { new Point( cx - half, cy - half / 2 ), new Point( cx + half, cy - half / 2 ), new Point( cx, cy + half / 2 + 1 ) };
					break;
			}

			using ( SolidBrush brush = new SolidBrush( color ) )
				g.FillPolygon( brush, points );
		}

		/// <summary>
		/// The two styled check marks use fixed colours and the close-window cross uses the system
		/// control-text colour. Any other index, not only the plain check mark value, falls through
		/// to the check in the menu-text colour.
		/// </summary>
		internal Image GetCachedBitmap( CachedBitmapIndex index )
		{
			switch ( index )
			{
				case CachedBitmapIndex.CheckMarkOffice2007:
					return this.GetOrDrawBitmap( "CheckMark2007", new Size( 16, 16 ), delegate( Graphics g, Rectangle r ) { DrawCheck( g, r, Color.FromArgb( 21, 66, 139 ) ); } );
				case CachedBitmapIndex.CheckMarkWindowsVista:
					return this.GetOrDrawBitmap( "CheckMarkVista", new Size( 16, 16 ), delegate( Graphics g, Rectangle r ) { DrawCheck( g, r, Color.FromArgb( 12, 18, 161 ) ); } );
				case CachedBitmapIndex.CloseWindow:
					return this.GetOrDrawBitmap( "CloseWindow", new Size( 16, 14 ), delegate( Graphics g, Rectangle r ) { DrawCross( g, r, SystemColors.ControlText, 4 ); } );
				default:
					return this.GetOrDrawBitmap( "CheckMark", new Size( 16, 16 ), delegate( Graphics g, Rectangle r ) { DrawCheck( g, r, SystemColors.MenuText ); } );
			}
		}

		internal Image FloatingToolbarCloseButtonBitmap
		{
			// A 9×9 cross with a 1-pixel inset, so its strokes run from (1,1) to (7,7) and from
			// (7,1) to (1,7).
			get { return this.GetOrDrawBitmap( "FloatingClose", new Size( 9, 9 ), delegate( Graphics g, Rectangle r ) { DrawCross( g, r, SystemColors.ControlText, 1 ); } ); }
		}

		internal Image GetArrowBitmap1( bool upArrow )
		{
			// Shorthand for the small arrow; false gives Down.
			return this.GetArrowBitmap2( upArrow ? ArrowUIElement.ArrowOrientation.Up : ArrowUIElement.ArrowOrientation.Down, ArrowUIElement.ArrowSize.Small );
		}

		internal Image GetArrowBitmap2( ArrowUIElement.ArrowOrientation orientation, ArrowUIElement.ArrowSize arrowSize )
		{
			// Small gives half 2, Medium 3 and any other size 4; side = 2 * half + 3 makes the
			// bitmaps 7, 9 and 11 pixels square, leaving room for the tip's extra pixel.
			int half = arrowSize == ArrowUIElement.ArrowSize.Small ? 2 : arrowSize == ArrowUIElement.ArrowSize.Medium ? 3 : 4;
			int side = half * 2 + 3;

			// The key includes orientation and size, so each combination gets its own cached
			// bitmap. The anonymous painter captures half and orientation and runs only when that
			// key is first drawn.
			return this.GetOrDrawBitmap( "Arrow" + orientation.ToString( ) + arrowSize.ToString( ), new Size( side, side ),
				delegate( Graphics g, Rectangle r ) { DrawArrow( g, r, orientation, half, SystemColors.ControlText ); } );
		}

		internal Image GetCustomize2007Bitmap( UltraToolbarBase toolbar )
		{
			// The key does not depend on toolbar, so every toolbar shares the one image drawn on
			// the first call.
			return this.GetOrDrawBitmap( "Customize2007", new Size( 7, 8 ), delegate( Graphics g, Rectangle r )
			{
				// white, which the element draws in the dark glyph colour (black takes the light one)
				using ( Pen pen = new Pen( Color.White ) )
					g.DrawLine( pen, r.Left, r.Top + 1, r.Right - 1, r.Top + 1 );

				// The arrow area starts 3 pixels down, below the line on row 1. With half 3 the
				// base spans x 0 to 6 on row 4 and the tip lands at (3,7), filling the lower part
				// of the 7×8 bitmap.
				DrawArrow( g, new Rectangle( r.X, r.Y + 3, r.Width, r.Height - 3 ), ArrowUIElement.ArrowOrientation.Down, 3, Color.White );
			} );
		}

		internal Image GetDialogBoxLauncherGlyph( )
		{
			return this.GetOrDrawBitmap( "DialogBoxLauncher", new Size( 8, 8 ), delegate( Graphics g, Rectangle r )
			{
				using ( Pen pen = new Pen( SystemColors.ControlText ) )
				{
					// r.Right and r.Bottom are 8 here, so r.Right - 1 is the last column. The top
					// edge runs from x 0 to 4, the left edge from y 0 to 4, and the last two lines
					// form the bottom-right corner.
					g.DrawLine( pen, r.Left, r.Top, r.Right - 4, r.Top );
					g.DrawLine( pen, r.Left, r.Top, r.Left, r.Bottom - 4 );
					g.DrawLine( pen, r.Left + 2, r.Top + 2, r.Right - 2, r.Bottom - 2 );
					g.DrawLine( pen, r.Right - 1, r.Bottom - 5, r.Right - 1, r.Bottom - 1 );
					g.DrawLine( pen, r.Right - 5, r.Bottom - 1, r.Right - 1, r.Bottom - 1 );
				}
			} );
		}

		internal Image GetDefaultButtonBitmap( )
		{
			return this.GetOrDrawBitmap( "DefaultButton", new Size( 16, 16 ), delegate( Graphics g, Rectangle r )
			{
				// DrawRectangle with 11×11 covers 12 pixels, so the outline sits exactly on the
				// edge of the 12×12 fill, from (2,2) to (13,13).
				g.FillRectangle( SystemBrushes.Window, 2, 2, 12, 12 );
				g.DrawRectangle( SystemPens.ControlDark, 2, 2, 11, 11 );
			} );
		}

		/// <summary>
		/// Builds a new, uncached preview of an editor tool at size. List editors (combo box, font
		/// list) get a drop-down button with a down arrow, while text box and masked-edit tools get
		/// only the framed box. Returns false with a null image for any other tool type or when
		/// either side is under 4 pixels. On true the caller receives a fresh bitmap that the cache
		/// does not hold.
		/// </summary>
		internal bool GetToolEditorImage( ToolBase tool, Size size, out Image editorImage )
		{
			editorImage = null;

			bool isList = tool is ComboBoxTool || tool is FontListTool;

			if ( !( isList || tool is TextBoxTool || tool is MaskedEditToolBase ) || size.Width < 4 || size.Height < 4 )
				return false;

			Bitmap bitmap = new Bitmap( size.Width, size.Height );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				g.FillRectangle( SystemBrushes.Window, 0, 0, size.Width, size.Height );
				g.DrawRectangle( SystemPens.ControlDark, 0, 0, size.Width - 1, size.Height - 1 );

				if ( isList )
				{
					// The button is 13 pixels wide but never wider than half the image; at 20×18
					// it is 10 wide, placed at x 9 inside the 1-pixel frame and 16 high.
					int buttonWidth = Math.Min( 13, size.Width / 2 );
					Rectangle button = new Rectangle( size.Width - buttonWidth - 1, 1, buttonWidth, size.Height - 2 );
					g.FillRectangle( SystemBrushes.Control, button );
					DrawArrow( g, button, ArrowUIElement.ArrowOrientation.Down, 2, SystemColors.ControlText );
				}
			}

			editorImage = bitmap;

			return true;
		}

		internal Size GetToolImageSize( ToolBase tool )
		{
			// A null tool, or one that does not use large images, resolves to the small size.
			return tool != null && tool.UseLargeImages ? this.ImageSizeLargeResolved : this.ImageSizeSmallResolved;
		}

		#endregion Cached bitmaps (drawn in code)

		#region Built-in tool types

		/// <summary>
		/// ToolDefinitions and BuiltInToolProvider both match on these values, so every built-in
		/// type must use the same id in both places.
		/// </summary>
		public static readonly Guid BUTTON_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000001" );
		public static readonly Guid COMBOBOX_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000002" );
		public static readonly Guid CONTROLCONTAINER_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000003" );
		public static readonly Guid FONTLIST_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000004" );
		public static readonly Guid LABEL_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000005" );
		public static readonly Guid LIST_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000006" );
		public static readonly Guid MDIWINDOWLIST_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000007" );
		public static readonly Guid POPUPCOLORLIST_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000008" );
		public static readonly Guid POPUPCONTROLCONTAINER_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000009" );
		public static readonly Guid POPUPMENU_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000a" );
		public static readonly Guid STATEBUTTON_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000b" );
		public static readonly Guid TEXTBOX_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000c" );
		public static readonly Guid TASKPANE_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000d" );
		public static readonly Guid PROGRESSBAR_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000e" );
		public static readonly Guid MASKEDEDIT_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-00000000000f" );
		public static readonly Guid POPUPGALLERY_TOOLID = new Guid( "6f7a3a4e-2c6c-4f1e-9b1a-000000000010" );

		/// <summary>
		/// Read once when the type is initialised, so a later culture change does not alter it.
		/// </summary>
		internal static readonly string AddRemoveButtonsLiteral = Infragistics.Shared.SR.GetString( "AddRemoveButtonsLiteral" );

		/// <summary>
		/// Null until ToolDefinitions first reads it; AddToolDefinition relies on the list already
		/// existing.
		/// </summary>
		private List<IToolDefinition> toolDefinitions;

		private List<IToolDefinition> ToolDefinitions
		{
			get
			{
				// Built on first access with one definition per built-in type, all sharing a
				// single provider; the order of the adds is the order callers see when they
				// enumerate the list.
				if ( this.toolDefinitions == null )
				{
					BuiltInToolProvider provider = new BuiltInToolProvider( );
					this.toolDefinitions = new List<IToolDefinition>( );

					this.AddToolDefinition( provider, BUTTON_TOOLID, "ButtonTool" );
					this.AddToolDefinition( provider, STATEBUTTON_TOOLID, "StateButtonTool" );
					this.AddToolDefinition( provider, LABEL_TOOLID, "LabelTool" );
					this.AddToolDefinition( provider, TEXTBOX_TOOLID, "TextBoxTool" );
					this.AddToolDefinition( provider, COMBOBOX_TOOLID, "ComboBoxTool" );
					this.AddToolDefinition( provider, LIST_TOOLID, "ListTool" );
					this.AddToolDefinition( provider, FONTLIST_TOOLID, "FontListTool" );
					this.AddToolDefinition( provider, MDIWINDOWLIST_TOOLID, "MdiWindowListTool" );
					this.AddToolDefinition( provider, POPUPMENU_TOOLID, "PopupMenuTool" );
					this.AddToolDefinition( provider, POPUPCOLORLIST_TOOLID, "PopupColorPickerTool" );
					this.AddToolDefinition( provider, POPUPCONTROLCONTAINER_TOOLID, "PopupControlContainerTool" );
					this.AddToolDefinition( provider, POPUPGALLERY_TOOLID, "PopupGalleryTool" );
					this.AddToolDefinition( provider, CONTROLCONTAINER_TOOLID, "ControlContainerTool" );
					this.AddToolDefinition( provider, PROGRESSBAR_TOOLID, "ProgressBarTool" );
					this.AddToolDefinition( provider, MASKEDEDIT_TOOLID, "MaskedEditTool" );
					this.AddToolDefinition( provider, TASKPANE_TOOLID, "TaskPaneTool" );
				}

				return this.toolDefinitions;
			}
		}

		private void AddToolDefinition( IToolProvider provider, Guid id, string name )
		{
			// The name is passed as both of the definition's names, and the last argument is false
			// for every built-in.
			this.toolDefinitions.Add( new ToolDefinition( provider, id, name, name, false ) );
		}

		/// <summary>
		/// Searches the lazily built list by id and returns the first match, or null for an unknown
		/// id.
		/// </summary>
		internal IToolDefinition GetToolDefinition( Guid toolId )
		{
			foreach ( IToolDefinition definition in this.ToolDefinitions )
			{
				if ( definition.ToolID == toolId )
					return definition;
			}

			return null;
		}

		/// <summary>
		/// Creates the built-in tools by tool id (the designers' "new tool" list).
		/// </summary>
		private class BuiltInToolProvider : IToolProvider
		{
			/// <summary>
			/// Returns a new tool of the type matching toolID, created with key, or null when the
			/// id is none of the built-in ones.
			/// </summary>
			public ToolBase CreateToolInstance( Guid toolID, string key )
			{
				if ( toolID == BUTTON_TOOLID ) return new ButtonTool( key );
				if ( toolID == STATEBUTTON_TOOLID ) return new StateButtonTool( key );
				if ( toolID == LABEL_TOOLID ) return new LabelTool( key );
				if ( toolID == TEXTBOX_TOOLID ) return new TextBoxTool( key );
				if ( toolID == COMBOBOX_TOOLID ) return new ComboBoxTool( key );
				if ( toolID == LIST_TOOLID ) return new ListTool( key );
				if ( toolID == FONTLIST_TOOLID ) return new FontListTool( key );
				if ( toolID == MDIWINDOWLIST_TOOLID ) return new MdiWindowListTool( key );
				if ( toolID == POPUPMENU_TOOLID ) return new PopupMenuTool( key );
				if ( toolID == POPUPCOLORLIST_TOOLID ) return new PopupColorPickerTool( key );
				if ( toolID == POPUPCONTROLCONTAINER_TOOLID ) return new PopupControlContainerTool( key );
				if ( toolID == POPUPGALLERY_TOOLID ) return new PopupGalleryTool( key );
				if ( toolID == CONTROLCONTAINER_TOOLID ) return new ControlContainerTool( key );
				if ( toolID == PROGRESSBAR_TOOLID ) return new ProgressBarTool( key );
				if ( toolID == MASKEDEDIT_TOOLID ) return new MaskedEditTool( key );
				if ( toolID == TASKPANE_TOOLID ) return new TaskPaneTool( key );

				return null;
			}
		}

		/// <summary>
		/// Lists the choices for a control container tool. The list starts with the null entry,
		/// then every control under the dock container in depth-first order except toolbar dock
		/// areas and their contents. The tool's own control is appended last if the walk did not
		/// already include it.
		/// </summary>
		internal ICollection GetControlContainerControls( ToolBase tool )
		{
			// null is the "none" entry; the tool's own control sits in a dock area, so it is added apart
			ArrayList controls = new ArrayList( );
			controls.Add( null );

			if ( this.dockWithinContainer != null )
				this.AddContainerControls( this.dockWithinContainer, controls );

			if ( tool != null && tool.Control != null && !controls.Contains( tool.Control ) )
				controls.Add( tool.Control );

			return controls;
		}

		private void AddContainerControls( Control parent, ArrayList controls )
		{
			// Recursing into each child puts a panel's contents right after the panel; skipping a
			// dock area also skips everything inside it.
			foreach ( Control control in parent.Controls )
			{
				if ( control is UltraToolbarsDockArea )
					continue;

				controls.Add( control );
				this.AddContainerControls( control, controls );
			}
		}

		#endregion Built-in tool types

		#region IToolsCollectionOwner

		/// <summary>
		/// The manager owns its root tools collection outright: it is never read-only, it refuses
		/// duplicate and empty keys, and tools are not cloned when added.
		/// </summary>
		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection ) { return false; }
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection ) { return AllowDuplicates.Never; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection ) { return false; }
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection ) { return false; }

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.DirtyAllElements( );
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// The active tool is cleared first when it has the key being removed; tools are
			// compared by key, not by instance.
			if ( this.activeTool != null && this.activeTool.Key == tool.Key )
				this.InternalSetActiveTool( null, false, false );

			// a merged tool leaves with its MDI child; the parent's own tools of that key stay
			if ( toolsCollection is MergedToolsCollection )
				return;

			// Removes every occurrence of the key from every toolbar; the loop repeats because
			// each Remove takes one instance and a toolbar can hold the key more than once.
			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				while ( toolbar.Tools.Exists( tool.Key ) )
					toolbar.Tools.Remove( toolbar.Tools[ tool.Key ] );
			}
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.DirtyAllElements( );
		}

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// A null tool, or one with a null or empty key, is refused.
			return tool != null && !string.IsNullOrEmpty( tool.Key );
		}

		#endregion IToolsCollectionOwner

		#region Other interfaces

		ImageList IImageListProvider.ImageList
		{
			get { return this.ImageListSmallResolved; }
		}

		/// <summary>
		/// System colours or metrics changed. This drops the cached colour table, disposes glyphs
		/// drawn in the old system colours, marks the resolved style stale, then lays out and
		/// repaints.
		/// </summary>
		void IHandleUserPreferenceChanged.OnUserPreferenceChanged( object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e )
		{
			this.msColors = null;
			this.ClearBitmapCache( false );
			this.ResetCachedResolvedStyle( );
			this.DirtyAllElements( );
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( false )]
		public bool SaveSettings
		{
			get { return this.saveSettings; }
			set { this.saveSettings = value; }
		}

		[LocalizedCategory( "LC_Behavior" )]
		public string SettingsKey
		{
			// An empty key falls back to the site's name when the manager is sited, else to a
			// fixed name, so two unsited managers without a key share one settings file.
			get { return string.IsNullOrEmpty( this.settingsKey ) ? ( this.Site != null ? this.Site.Name : "UltraToolbarsManager" ) : this.settingsKey; }
			set { this.settingsKey = value; }
		}

		private string SettingsFile
		{
			// The file lives in the application's local user app-data folder, and its name is
			// built from SettingsKey.
			get { return Path.Combine( Application.LocalUserAppDataPath, "ToolbarsLayout_" + this.SettingsKey + ".xml" ); }
		}

		public void LoadComponentSettings( )
		{
			// Loads only when a saved layout exists, so a first run keeps the designed layout;
			// unlike saving, loading does not check SaveSettings.
			if ( File.Exists( this.SettingsFile ) )
				this.LoadFromXml( this.SettingsFile );
		}

		public void SaveComponentSettings( )
		{
			// Writes only while SaveSettings is true.
			if ( this.saveSettings )
				this.SaveAsXml( this.SettingsFile, true );
		}

		public void ResetComponentSettings( )
		{
			// Deletes the saved layout, so the next LoadComponentSettings finds nothing and leaves
			// the current layout as it is.
			if ( File.Exists( this.SettingsFile ) )
				File.Delete( this.SettingsFile );
		}

		#endregion Other interfaces
	}
}
