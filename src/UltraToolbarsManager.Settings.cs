/*
 * Holds the toolbars manager's public settings and derives the resolved values that layout and
 * drawing read from them. Most setters ignore a value equal to the current one, store the new
 * value, then either raise a property-change notification or reset the cached resolved style and
 * dirty every element so the UI is rebuilt. Resolved getters fold DefaultableBoolean.Default and
 * missing image lists into concrete answers, and touch mode scales non-image sizes by one and a
 * half. Dock-area appearance is resolved in layers, from vertical to dock-area to general
 * appearance, with style colours as the final fallback. Text and designer-button sizes are
 * measured with TextRenderer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Public settings

		[LocalizedDescription( "LD_UltraToolbarsManager_P_AlwaysShowMenusExpanded" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AlwaysShowMenusExpanded
		{
			get { return this.alwaysShowMenusExpanded; }
			set
			{
				// Skipping an unchanged value avoids a redundant notification and the repaint it
				// triggers.
				if ( value != this.alwaysShowMenusExpanded )
				{
					this.alwaysShowMenusExpanded = value;
					this.NotifyPropChange( PropertyIds.AlwaysShowMenusExpanded );
				}
			}
		}

		[Browsable( false )]
		public bool AlwaysShowMenusExpandedResolved
		{
			// Default counts as expanded, so this is false only when the setting is explicitly
			// False.
			get { return this.alwaysShowMenusExpanded != DefaultableBoolean.False; }
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_FloatingToolbarFadeDelay" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( 0 )]
		public int FloatingToolbarFadeDelay
		{
			get { return this.floatingToolbarFadeDelay; }
			set
			{
				// Negative delays are rejected before storing, so the field is never below zero.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "FloatingToolbarFadeDelay" );

				// Unlike most setters here, the new value is stored without a change notification.
				this.floatingToolbarFadeDelay = value;
			}
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_ShowFontNamesInFont" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool ShowFontNamesInFont
		{
			get { return this.showFontNamesInFont; }
			set { this.showFontNamesInFont = value; }
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_ShowFullMenusDelay" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( 5000 )]
		public int ShowFullMenusDelay
		{
			get { return this.showFullMenusDelay; }
			set
			{
				// The range check comes before the equality check, so a negative value throws even
				// if nothing would change.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "ShowFullMenusDelay" );

				if ( value != this.showFullMenusDelay )
				{
					this.showFullMenusDelay = value;
					this.NotifyPropChange( PropertyIds.ShowFullMenusDelay );
				}
			}
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_ShowShortcutsInToolTips" )]
		[LocalizedCategory( "LC_Behavior" )]
		public bool ShowShortcutsInToolTips
		{
			get { return this.showShortcutsInToolTips; }
			set
			{
				if ( value != this.showShortcutsInToolTips )
				{
					this.showShortcutsInToolTips = value;
					this.NotifyPropChange( PropertyIds.ShowShortcutsInToolTips );
				}
			}
		}

		/// <summary>
		/// The property has no DefaultValue attribute, so the designer asks here and serializes the
		/// value only when it is true.
		/// </summary>
		protected bool ShouldSerializeShowShortcutsInToolTips( )
		{
			return this.showShortcutsInToolTips;
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_MenuAnimationStyle" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( MenuAnimationStyle.None )]
		public MenuAnimationStyle MenuAnimationStyle
		{
			get { return this.menuAnimationStyle; }
			set
			{
				if ( value != this.menuAnimationStyle )
				{
					this.menuAnimationStyle = value;
					this.NotifyPropChange( PropertyIds.MenuAnimationStyle );
				}
			}
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_ShowMenuShadows" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowMenuShadows
		{
			get { return this.showMenuShadows; }
			set
			{
				if ( value != this.showMenuShadows )
				{
					this.showMenuShadows = value;
					this.NotifyPropChange( PropertyIds.ShowMenuShadows );
				}
			}
		}

		internal bool ShowMenuShadowsResolved
		{
			// Default counts as on, but the Office2000 style never gets shadows, whatever this
			// setting says.
			get { return this.showMenuShadows != DefaultableBoolean.False && this.StyleResolved != ToolbarStyle.Office2000; }
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean RightAlignedMenus
		{
			get { return this.rightAlignedMenus; }
			set { this.rightAlignedMenus = value; }
		}

		[LocalizedDescription( "LD_UltraToolbarsManager_P_LockToolbars" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( false )]
		public bool LockToolbars
		{
			get { return this.lockToolbars; }
			set
			{
				if ( value != this.lockToolbars )
				{
					this.lockToolbars = value;
					this.NotifyPropChange( PropertyIds.LockToolbars );
				}
			}
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool MdiMergeable
		{
			get { return this.mdiMergeable; }
			set
			{
				if ( value != this.mdiMergeable )
				{
					this.mdiMergeable = value;
					// These changes affect the resolved style, so the cached style is dropped and
					// every element is dirtied instead of raising a property notification.
					this.ResetCachedResolvedStyle( );
					this.DirtyAllElements( );
				}
			}
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool Office2007UICompatibility
		{
			get { return this.office2007UICompatibility; }
			set
			{
				if ( value != this.office2007UICompatibility )
				{
					this.office2007UICompatibility = value;
					this.ResetCachedResolvedStyle( );
					this.DirtyAllElements( );
				}
			}
		}

		internal bool EnforceOffice2007Resolution
		{
			// True only while the compatibility flag is set and a ribbon exists and is visible; a
			// hidden ribbon turns enforcement off.
			get { return this.office2007UICompatibility && this.ribbon != null && this.ribbon.Visible; }
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool ShowQuickCustomizeButton
		{
			get { return this.showQuickCustomizeButton; }
			set
			{
				if ( value != this.showQuickCustomizeButton )
				{
					this.showQuickCustomizeButton = value;
					this.DirtyAllElements( );
				}
			}
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool AutoGenerateKeyTips
		{
			get { return this.autoGenerateKeyTips; }
			set { this.autoGenerateKeyTips = value; }
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( RuntimeCustomizationOptions.All )]
		public RuntimeCustomizationOptions RuntimeCustomizationOptions
		{
			get { return this.runtimeCustomizationOptions; }
			set { this.runtimeCustomizationOptions = value; }
		}

		internal bool IsCustomizeOptionEnabled( RuntimeCustomizationOptions option )
		{
			// In design mode every option is allowed. Otherwise all bits of the option must be
			// set, so an option that combines two flags fails when only one of them is enabled.
			return this.IsDesignMode || ( this.runtimeCustomizationOptions & option ) == option;
		}

		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( FormDisplayStyle.Default )]
		public FormDisplayStyle FormDisplayStyle
		{
			get { return this.formDisplayStyle; }
			set
			{
				if ( value != this.formDisplayStyle )
				{
					this.formDisplayStyle = value;
					// The current display style is refreshed before the cache reset, so elements
					// rebuilt afterwards see the new resolved value.
					this.currentFormDisplayStyle = this.FormDisplayStyleResolved;
					this.ResetCachedResolvedStyle( );
					this.DirtyAllElements( );
				}
			}
		}

		[Browsable( false )]
		public FormDisplayStyle FormDisplayStyleResolved
		{
			// Default resolves to Standard; any other value passes through unchanged.
			get { return this.formDisplayStyle == FormDisplayStyle.Default ? FormDisplayStyle.Standard : this.formDisplayStyle; }
		}

		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( 0 )]
		public int HorizontalToolbarGrabHandleWidth
		{
			get { return this.horizontalToolbarGrabHandleWidth; }
			set
			{
				// Negative widths throw; zero is accepted and stored like any other value.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "HorizontalToolbarGrabHandleWidth" );

				this.horizontalToolbarGrabHandleWidth = value;
				this.DirtyAllElements( );
			}
		}

		internal int GetResolvedVerticalToolbarGrabHandleHeight( UltraToolbarBase toolbar )
		{
			// A positive stored height wins; zero or less falls back to a value computed from the
			// style.
			if ( this.verticalToolbarGrabHandleHeight > 0 )
				return this.verticalToolbarGrabHandleHeight;

			// a grab handle as high as the toolbar font's line
			return this.IsNonOffice2000Style ? 7 : Math.Max( 3, Control.DefaultFont.Height / 4 );
		}

		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if ( value != this.enabled )
				{
					this.enabled = value;

					// Disabling first closes open popups and releases mouse capture, so no menu
					// stays open or keeps input after the manager is turned off.
					if ( !value )
					{
						this.PopupManager.CloseAllPopups( );
						this.ClearCapture( );
					}

					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

		#endregion Public settings

		#region Images

		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( null )]
		public ImageList ImageListSmall
		{
			get { return this.imageListSmall; }
			set
			{
				if ( value != this.imageListSmall )
				{
					this.imageListSmall = value;
					this.NotifyPropChange( PropertyIds.ImageListSmall );
				}
			}
		}

		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( null )]
		public ImageList ImageListLarge
		{
			get { return this.imageListLarge; }
			set
			{
				if ( value != this.imageListLarge )
				{
					this.imageListLarge = value;
					this.NotifyPropChange( PropertyIds.ImageListLarge );
				}
			}
		}

		[LocalizedCategory( "LC_Appearance" )]
		public Size ImageSizeSmall
		{
			get { return this.imageSizeSmall; }
			set
			{
				if ( value != this.imageSizeSmall )
				{
					this.imageSizeSmall = value;
					// The bitmap cache is cleared before the notification, so repaints triggered
					// by it do not reuse images of the old size.
					this.ClearBitmapCache( false );
					this.NotifyPropChange( PropertyIds.ImageSizeSmall );
				}
			}
		}

		protected bool ShouldSerializeImageSizeSmall( )
		{
			// 16 by 16 is treated as the default small size; only another size is serialized.
			return this.imageSizeSmall != new Size( 16, 16 );
		}

		[LocalizedCategory( "LC_Appearance" )]
		public Size ImageSizeLarge
		{
			get { return this.imageSizeLarge; }
			set
			{
				if ( value != this.imageSizeLarge )
				{
					this.imageSizeLarge = value;
					this.ClearBitmapCache( false );
					this.NotifyPropChange( PropertyIds.ImageSizeLarge );
				}
			}
		}

		protected bool ShouldSerializeImageSizeLarge( )
		{
			// 32 by 32 is treated as the default large size.
			return this.imageSizeLarge != new Size( 32, 32 );
		}

		[LocalizedCategory( "LC_Appearance" )]
		public Color ImageTransparentColor
		{
			get { return this.imageTransparentColor; }
			set
			{
				this.imageTransparentColor = value;
				this.DirtyAllElements( );
			}
		}

		protected bool ShouldSerializeImageTransparentColor( )
		{
			// An empty colour means no transparent colour is set, and it is left out of
			// serialization.
			return !this.imageTransparentColor.IsEmpty;
		}

		internal ImageList ImageListSmallResolved
		{
			// Each list falls back to the other, so one assigned list serves both sizes; both are
			// null only when neither is set.
			get { return this.imageListSmall ?? this.imageListLarge; }
		}

		internal ImageList ImageListLargeResolved
		{
			get { return this.imageListLarge ?? this.imageListSmall; }
		}

		internal ImageList ImageListMenuResolved
		{
			// Menus follow the large-image choice, using the matching resolved list and size
			// together.
			get { return this.useLargeImagesOnMenu ? this.ImageListLargeResolved : this.ImageListSmallResolved; }
		}

		internal Size ImageSizeSmallResolved
		{
			// Passing true marks this as an image size, which the width and height helpers leave
			// unscaled even in touch mode.
			get { return this.AdjustSizeForTouchMode( this.imageSizeSmall, true ); }
		}

		internal Size ImageSizeLargeResolved
		{
			get { return this.AdjustSizeForTouchMode( this.imageSizeLarge, true ); }
		}

		internal Size ImageSizeMenuResolved
		{
			get { return this.useLargeImagesOnMenu ? this.ImageSizeLargeResolved : this.ImageSizeSmallResolved; }
		}

		internal Color ImageTransparentColorResolved
		{
			get { return this.imageTransparentColor; }
		}

		/// <summary>
		/// The transparent colour is mapped to Color.Transparent. The result is true only when a
		/// colour is set and the image is an Image, so image-list indexes and other objects get no
		/// mapping.
		/// </summary>
		internal bool GetTransparentColorMap( object image, bool toolbar, DefaultableBoolean smallImageList, out Color oldColor, out Color newColor )
		{
			oldColor = this.imageTransparentColor;
			newColor = Color.Transparent;

			return !oldColor.IsEmpty && image is Image;
		}

		#endregion Images

		#region Resolved values

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		internal bool IsInherited
		{
			get
			{
				// Inheritance is looked up only while sited in design mode; at run time the answer
				// is always false.
				if ( this.Site == null || !this.Site.DesignMode )
					return false;

				// The InheritanceAttribute comes from TypeDescriptor, which sees attributes the
				// designer adds to the component.
				InheritanceAttribute attribute = TypeDescriptor.GetAttributes( this )[ typeof( InheritanceAttribute ) ] as InheritanceAttribute;

				return attribute != null && attribute.InheritanceLevel != InheritanceLevel.NotInherited;
			}
		}

		internal bool IsNetCoreDesigner
		{
			get { return false; }
		}

		internal bool SupportsSoap
		{
			get { return true; }
		}

		internal bool SupportsOffice2007ViewStyle
		{
			get { return true; }
		}

		internal bool IsNonOffice2000Style
		{
			get { return this.StyleResolved != ToolbarStyle.Office2000; }
		}

		internal MicrosoftColorTable MSColors
		{
			get
			{
				// Office2000 uses no table, so this returns null there and callers must allow for
				// it; for other styles one table is built on first use and reused.
				if ( !this.IsNonOffice2000Style )
					return null;

				if ( this.msColors == null )
					this.msColors = new MicrosoftColorTable( );

				return this.msColors;
			}
		}

		// The fixed colour table of the resolved style; null where the style keeps the system colours.
		internal FixedColorTableBase StyleColorTable
		{
			get
			{
				switch ( this.StyleResolved )
				{
					case ToolbarStyle.Office2007: return Office2007ColorTable.Colors;
					case ToolbarStyle.Office2010: return Office2010ColorTable.Colors;
					case ToolbarStyle.Office2013: return Office2013ColorTable.Colors;
					case ToolbarStyle.WindowsVista: return WindowsVistaColorTable.Colors;
					case ToolbarStyle.ScenicRibbon: return ScenicRibbonColorTable.Colors;
					default: return null;
				}
			}
		}

		internal Color DefaultForeColor
		{
			get { return SystemColors.ControlText; }
		}

		internal bool ThemesActive
		{
			get { return XPThemes.ThemesSupported; }
		}

		internal GdiDrawStringFlags GdiDrawStringFlags
		{
			get { return GdiDrawStringFlags.None; }
		}

		internal bool GestureInProgress
		{
			get { return false; }
		}

		internal bool TouchMetricsEnabledResolved
		{
			// Only an explicit True enables touch metrics; Default counts as off.
			get { return this.touchEnabled == DefaultableBoolean.True; }
		}

		// touch mode makes the tools half again as large
		internal Size AdjustSizeForTouchMode( Size size, bool isImageSize )
		{
			return this.TouchMetricsEnabledResolved ? new Size( this.AdjustWidthForTouchMode( size.Width, isImageSize ), this.AdjustHeightForTouchMode( size.Height, isImageSize ) ) : size;
		}

		internal Size AdjustSizeForTouchMode( Size size, Infragistics.Win.Touch.TouchElementSizes elementSizes )
		{
			// The element sizes are not consulted; the size is scaled as a non-image size.
			return this.AdjustSizeForTouchMode( size, false );
		}

		internal int AdjustWidthForTouchMode( int width, bool isImageSize )
		{
			// Integer arithmetic truncates, so 22 becomes 33 and 23 becomes 34.
			return this.TouchMetricsEnabledResolved && !isImageSize ? width * 3 / 2 : width;
		}

		internal int AdjustHeightForTouchMode( int height, bool isImageSize )
		{
			return this.TouchMetricsEnabledResolved && !isImageSize ? height * 3 / 2 : height;
		}

		internal int LoadVersion
		{
			get { return this.loadVersion; }
		}

		internal int ToolLayoutVersion
		{
			get { return this.toolLayoutVersion; }
		}

		internal bool ShouldToolImagesReserveShadowSpace
		{
			get { return false; }
		}

		internal bool HideNonRecentlyUsedItems
		{
			// AlwaysShowMenusExpandedResolved is true for Default and True, so the stored flag
			// takes effect only when AlwaysShowMenusExpanded is False.
			get { return this.hideNonRecentlyUsedItems && !this.AlwaysShowMenusExpandedResolved; }
			set { this.hideNonRecentlyUsedItems = value; }
		}

		internal bool HotkeyModeExitPendingForLeftClick { get; set; }

		internal bool ImmediateToolTipDisplayMode { get; set; }

		internal bool IsCustomizerToolbarManager { get; set; }

		internal bool ShowMnemonics
		{
			// Mnemonics show if the system always underlines access keys, keyboard mode is on, or
			// Alt is held right now.
			get { return SystemInformation.MenuAccessKeysUnderlined || this.keyboardMode || ( Control.ModifierKeys & Keys.Alt ) != 0; }
		}

		internal Size NewToolbarButtonSize
		{
			get { return DesignerButtonSize( "NewToolbarButtonCaption" ); }
		}

		internal Size ShowRibbonButtonSize
		{
			// The caption names the action the button performs, so a visible ribbon shows the hide
			// caption.
			get { return DesignerButtonSize( this.Ribbon.Visible ? "HideRibbonButtonCaption" : "ShowRibbonButtonCaption" ); }
		}

		internal Size ToggleOffice2007CompatibilityButtonSize
		{
			get { return DesignerButtonSize( this.Office2007UICompatibility ? "DisableOffice2007UICompatibility" : "EnableOffice2007UICompatibility" ); }
		}

		internal Size DesignMiniToolbarButtonSize
		{
			get { return DesignerButtonSize( "DesignMiniToolbar" ); }
		}

		// a designer button of the dock area fits its caption
		private static Size DesignerButtonSize( string captionKey )
		{
			// The caption is looked up by resource key and measured in the default control font.
			Size text = TextRenderer.MeasureText( Infragistics.Shared.SR.GetString( captionKey ), Control.DefaultFont );
			// Adds 12 pixels of width and 4 of height, with an 18-pixel minimum height; a caption
			// measuring 80 by 13 gives 92 by 18.
			return new Size( text.Width + 12, Math.Max( 18, text.Height + 4 ) );
		}

		internal Size MeasureString( ref AppearanceData appearance, Font baseFont, string stringToMeasure )
		{
			// Horizontal measurement that keeps the ampersand as a hotkey prefix.
			return this.MeasureString( ref appearance, baseFont, stringToMeasure, false, HotkeyPrefix.Show );
		}

		internal Size MeasureString( ref AppearanceData appearance, Font baseFont, string stringToMeasure, bool vertical, HotkeyPrefix hotkeyPrefix )
		{
			Font font = baseFont ?? Control.DefaultFont;
			Font created = null;

			// A separate font is built only when the appearance overrides boldness, size or name;
			// otherwise the base font, or the default control font, is measured as is.
			if ( appearance.FontData.Bold == DefaultableBoolean.True || appearance.FontData.SizeInPoints > 0 || !string.IsNullOrEmpty( appearance.FontData.Name ) )
			{
				// The created font is Bold only when the appearance asks for it and Regular
				// otherwise; a missing name or a size of zero falls back to the base font's family
				// and point size.
				FontStyle fontStyle = appearance.FontData.Bold == DefaultableBoolean.True ? FontStyle.Bold : FontStyle.Regular;
				created = new Font( string.IsNullOrEmpty( appearance.FontData.Name ) ? font.FontFamily.Name : appearance.FontData.Name,
					appearance.FontData.SizeInPoints > 0 ? appearance.FontData.SizeInPoints : font.SizeInPoints, fontStyle );
				font = created;
			}

			try
			{
				// With HotkeyPrefix.None an ampersand is measured as text; otherwise it is treated
				// as a prefix and takes no width.
				TextFormatFlags flags = TextFormatFlags.NoPadding | ( hotkeyPrefix == HotkeyPrefix.None ? TextFormatFlags.NoPrefix : TextFormatFlags.Default );
				// The unbounded proposed size keeps the text from wrapping, and a null string
				// measures as empty.
				Size size = TextRenderer.MeasureText( stringToMeasure ?? string.Empty, font, new Size( int.MaxValue, int.MaxValue ), flags );

				// Vertical text is measured flat and the sides swapped, so 60 by 15 becomes 15 by
				// 60.
				return vertical ? new Size( size.Height, size.Width ) : size;
			}
			finally
			{
				// Only the font created here is disposed; the caller's base font is left alone.
				if ( created != null )
					created.Dispose( );
			}
		}

		internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle borderStyle, Border3DSide sides )
		{
			return DrawUtility.CalculateBorderWidths( borderStyle, sides );
		}

		#endregion Resolved values

		#region Form state

		internal FormWindowState FormWindowState
		{
			get
			{
				Form form = this.FindForm( );

				// Without a containing form the state reads as Normal.
				return form != null ? form.WindowState : FormWindowState.Normal;
			}
		}

		internal FormWindowState CurrentFormWindowState
		{
			get { return this.FormWindowState; }
		}

		internal bool IsFormRounded
		{
			get { return false; }
		}

		internal int RoundedFormBorderWidth
		{
			get { return SystemInformation.FrameBorderSize.Width; }
		}

		internal bool HasGlassArea
		{
			get { return false; }
		}

		internal bool IsGlassSupportedResolved
		{
			get { return false; }
		}

		internal ToolbarFormBorderStyle CurrentToolbarFormBorderStyle
		{
			get
			{
				// An MDI parent, an MDI child and a plain form each get their own style; a
				// non-form container is ExternalControl and no container at all is None.
				if ( this.dockWithinContainer is Form )
				{
					Form form = (Form)this.dockWithinContainer;

					if ( form.IsMdiContainer )
						return ToolbarFormBorderStyle.MdiParentFormInToolbarsManager2008;

					return form.MdiParent != null ? ToolbarFormBorderStyle.MdiChildFormInToolbarsManager2008 : ToolbarFormBorderStyle.Form;
				}

				return this.dockWithinContainer != null ? ToolbarFormBorderStyle.ExternalControl : ToolbarFormBorderStyle.None;
			}
		}

		internal void RefreshGlass( )
		{
			this.DirtyAllElements( );
		}

		internal void SynchronizeToolbarFormBorderStyle( )
		{
			// Null entries in the dock-area list are skipped.
			foreach ( UltraToolbarsDockArea dockArea in this.GetDockAreas( ) )
			{
				if ( dockArea != null )
					dockArea.Invalidate( );
			}
		}

		internal void SynchronizeFormBorderStyle( bool forceUpdate )
		{
			this.currentFormDisplayStyle = this.FormDisplayStyleResolved;
			// The caption system menu is only flagged dirty here; it is rebuilt later. Elements
			// are dirtied only when an immediate update is forced.
			this.isCaptionSystemMenuDirty = true;

			if ( forceUpdate )
				this.DirtyAllElements( );
		}

		private void CheckFormSystemMenu( )
		{
			Form form = this.dockWithinContainer as Form;

			// The form needs a handle before its system menu can be read, and the Toolbars[0]
			// lookup below needs at least one toolbar.
			if ( form == null || !form.IsHandleCreated || this.Toolbars.Count == 0 )
				return;

			IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi( form.Handle, false );

			if ( systemMenu == IntPtr.Zero )
				return;

			// The menu tool is created once and bound to the first toolbar; later calls only
			// repopulate it.
			if ( this.captionSystemMenu == null )
				this.captionSystemMenu = new SystemMenuTool( this.Toolbars[ 0 ], systemMenu, SystemMenuSource.Form );

			this.captionSystemMenu.PopuplateMenu( false );
		}

		private void HookGlowManager( )
		{
			this.SynchronizeToolbarFormBorderStyle( );
		}

		private Control GetActiveControl( Form form )
		{
			if ( form == null )
				return null;

			Control control = form.ActiveControl;

			// Follows nested container controls down to the innermost control that holds focus.
			while ( control is ContainerControl && ( (ContainerControl)control ).ActiveControl != null )
				control = ( (ContainerControl)control ).ActiveControl;

			return control;
		}

		#endregion Form state

		#region Appearance helpers

		internal void ResolveDockAreaAppearance( UltraToolbarsDockArea dockArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			bool vertical = dockArea != null && ( dockArea.DockedPosition == DockedPosition.Left || dockArea.DockedPosition == DockedPosition.Right );

			// Layers merge from most to least specific: the vertical appearance only for left or
			// right dock areas, then the dock-area appearance, then the general one.
			if ( vertical && this.HasDockAreaVerticalAppearance )
				this.DockAreaVerticalAppearance.MergeData( ref appearance, ref requestedProps );

			if ( this.HasDockAreaAppearance )
				this.DockAreaAppearance.MergeData( ref appearance, ref requestedProps );

			if ( this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			FixedColorTableBase colors = this.StyleColorTable;

			// Whatever colour is still requested after the merges comes from the style's table, or
			// from system colours when the style has none, and its flag is cleared.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = colors != null ? colors.Light : SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = colors != null ? colors.Text : SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		private AppearanceHolder dockAreaAppearanceHolder;
		private AppearanceHolder dockAreaVerticalAppearanceHolder;

		private AppearanceHolder GetHolder( ref AppearanceHolder holder )
		{
			// The holder is created and hooked up to sub-object change events only once; the
			// collection link is refreshed on every access.
			if ( holder == null )
			{
				holder = new AppearanceHolder( );
				holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			ToolbarsManagerUtilities.SetAppearanceHolderCollection( holder, this );

			return holder;
		}

		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase DockAreaAppearance
		{
			// Reading the property creates a holder, so HasDockAreaAppearance checks the field
			// directly to avoid that.
			get { return this.GetHolder( ref this.dockAreaAppearanceHolder ).Appearance; }
			set
			{
				this.GetHolder( ref this.dockAreaAppearanceHolder ).Appearance = value;
				this.DirtyAllElements( );
			}
		}

		[Browsable( false )]
		public bool HasDockAreaAppearance
		{
			get { return this.dockAreaAppearanceHolder != null && this.dockAreaAppearanceHolder.HasAppearance; }
		}

		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase DockAreaVerticalAppearance
		{
			get { return this.GetHolder( ref this.dockAreaVerticalAppearanceHolder ).Appearance; }
			set
			{
				this.GetHolder( ref this.dockAreaVerticalAppearanceHolder ).Appearance = value;
				this.DirtyAllElements( );
			}
		}

		[Browsable( false )]
		public bool HasDockAreaVerticalAppearance
		{
			get { return this.dockAreaVerticalAppearanceHolder != null && this.dockAreaVerticalAppearanceHolder.HasAppearance; }
		}

		internal static void ResolveDesignerButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Supplies fixed system colours for any back, fore or border colour still requested,
			// clearing each flag it fills.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		#endregion Appearance helpers

		#region Editors

		private void HookEditorEvents( EmbeddableEditorBase editor )
		{
			editor.ValueChanged += this.OnEditorValueChanged;
		}

		private void OnEditorValueChanged( object sender, EventArgs e )
		{
			ToolBase tool = this.ActiveTool;

			// ToolValueChanged fires for the active tool only; a change with no active tool raises
			// nothing.
			if ( tool != null )
				this.FireEvent( ToolbarEventIds.ToolValueChanged, new ToolEventArgs( tool ) );
		}

		#endregion Editors
	}
}
