/*
 * Carries a toolbars manager's layout settings through .NET custom serialization. Writing goes
 * through the manager: GetObjectData hands the SerializationInfo and context to the manager's
 * SerializationHelper and adds nothing of its own. Reading runs the private constructor, which
 * walks every entry by name and fills the matching internal field. The filled fields stay on this
 * object for code in the same assembly to read. A streamer built by deserialization has no manager
 * reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsStreamer

    /// <summary>
    /// Because the class is Serializable and implements ISerializable, a formatter calls
    /// GetObjectData when writing and the (SerializationInfo, StreamingContext) constructor when
    /// reading, instead of copying fields itself.
    /// </summary>
    [Serializable()]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	// Since we need to track a reference to the main control to support customization
	// we will have a custom serialization.
	//
	public sealed class UltraToolbarsStreamer : ISerializable
	{
		/// <summary>
		/// Only the internal constructor sets this. The deserializing constructor leaves it null,
		/// so serializing a deserialized streamer again writes no entries.
		/// </summary>
		private UltraToolbarsManager toolbarsManager;
		internal Win.AppearanceHolder		appearanceHolder;
		internal Win.AppearanceHolder		dockAreaAppearanceHolder;
		internal Win.AppearanceHolder		dockAreaVerticalAppearanceHolder;
		internal Win.AppearancesCollection	appearances;
		/// <summary>
		/// Field initializers also run before the deserializing constructor body. When the stream
		/// has no entry for a field, it keeps its initial value, such as Color.Empty here, true for
		/// mdiMergeable and All for runtimeCustomizationOptions.
		/// </summary>
		internal System.Drawing.Color		imageTransparentColor = System.Drawing.Color.Empty;
		internal Win.DefaultableBoolean		alwaysShowMenusExpanded;
		internal bool						mdiMergeable = true;
		internal int						floatingToolbarFadeDelay;
		internal bool						lockToolbars;
		internal MenuAnimationStyle			menuAnimationStyle;
		internal MenuSettings				menuSettings;
		internal MergedToolsCollection		mergedTools;
		internal OptionSetsCollection		optionSets;
		internal Win.DefaultableBoolean		rightAlignedMenus;
		// Default value of this property too should be affected by the Office version properties.
		//
		internal bool						showFontNamesInFont = true;
		internal int						showFullMenusDelay = 5000;
		internal bool						showQuickCustomizeButton = true;
		internal bool						showShortcutsInToolTips;
		internal bool						showToolTips = true;
		internal Win.DefaultableBoolean		showMenuShadows;
		internal Infragistics.Win.UltraWinToolbars.ToolbarStyle style;
		internal ToolbarsCollection			toolbars;
		internal RootToolsCollection		tools;
		internal bool						useLargeImagesOnMenu;
		internal bool						useLargeImagesOnToolbar;
		internal int						horizontalToolbarGrabHandleWidth;
		internal Win.AppearanceHolder		horizontalToolbarGrabHandleAppearanceHolder;
		internal int						verticalToolbarGrabHandleHeight;
		internal Win.AppearanceHolder		verticalToolbarGrabHandleAppearanceHolder;
		internal ToolbarSettings			toolbarSettings;
		internal ToolTipDisplayStyle		toolTipDisplayStyle;
		internal FormDisplayStyle			formDisplayStyle;
		internal RuntimeCustomizationOptions runtimeCustomizationOptions = RuntimeCustomizationOptions.All;
		internal bool autoGenerateKeyTips = true;

		private bool office2007UICompatibility = true;

		internal Win.UltraWinToolbars.ToolbarTransitionAreas transitionAreas;

		internal Ribbon ribbon;

		internal MiniToolbar miniToolbar;

		internal NavigationToolbar navigationToolbar;

		internal Win.DefaultableBoolean touchEnabled;

		internal ToolSortingPrecedence toolSortingPrecedence;

		internal ToolNotificationBadgeSettings notificationBadgeSettings;

		internal MultiMonitorDropDownBehavior multiMonitorDropDownBehavior;

		// The layout can be serialized on several instances of the manager so
		// we need to track the actual manager so it can be used during customization.
		//
		internal UltraToolbarsStreamer(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

		// Need a custom de-serializing ctor.
		//
		private UltraToolbarsStreamer(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			// Entries are handled in the order the enumerator yields them, so the order of the
			// switch cases has no effect. A name that appears twice ends with the later value.
			while(enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				switch(entry.Name)
				{
					// Names that no case matches are skipped, so a stream with extra entries still
					// loads its known ones.
					default:
						break;
					case "Appearance":
						// Object-valued entries pass null as the third argument to
						// DeserializeProperty. Value-typed entries pass the field's current value.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "Appearances":
						this.appearances = (AppearancesCollection)Utils.DeserializeProperty(entry, typeof(AppearancesCollection), null);
						break;
					case "AlwaysShowFullMenus":
						// An older boolean entry maps onto the three-state field: true gives True
						// and false gives False, never Default. If the stream also has
						// AlwaysShowMenusExpanded, whichever of the two comes later in the
						// enumeration decides the final value.
						this.alwaysShowMenusExpanded = (bool)Utils.DeserializeProperty(entry, typeof(bool), false) ? DefaultableBoolean.True : DefaultableBoolean.False;
						break;
					case "AlwaysShowMenusExpanded":
						// The current field value is passed here, and it may already come from an
						// AlwaysShowFullMenus entry read earlier.
						this.alwaysShowMenusExpanded = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.alwaysShowMenusExpanded);
						break;
					case "DockAreaAppearance":
						this.dockAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "DockAreaVerticalAppearance":
						this.dockAreaVerticalAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "FloatingToolbarFadeDelay":
						this.floatingToolbarFadeDelay = (int)Utils.DeserializeProperty(entry, typeof(int), this.floatingToolbarFadeDelay);
						break;
					case "FormDisplayStyle":
						this.formDisplayStyle = (FormDisplayStyle)Utils.DeserializeProperty(entry, typeof(FormDisplayStyle), this.formDisplayStyle);
						break;
					case "HorizontalToolbarGrabHandleAppearance":
						this.horizontalToolbarGrabHandleAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "HorizontalToolbarGrabHandleWidth":
						this.horizontalToolbarGrabHandleWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.horizontalToolbarGrabHandleWidth);
						break;
					case "ImageTransparentColor":
						this.imageTransparentColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor);
						break;
					case "LockToolbars":
						this.lockToolbars = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.lockToolbars);
						break;
					case "MdiMergeable":
						this.mdiMergeable = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.mdiMergeable);
						break;
					case "MenuAnimationStyle":
						this.menuAnimationStyle = (MenuAnimationStyle)Utils.DeserializeProperty(entry, typeof(MenuAnimationStyle), this.menuAnimationStyle);
						break;
					case "MenuSettings":
						this.menuSettings = (MenuSettings)Utils.DeserializeProperty(entry, typeof(MenuSettings), null);
						break;
					case "MergedTools":
						this.mergedTools = (MergedToolsCollection)Utils.DeserializeProperty(entry, typeof(MergedToolsCollection), null);
						break;
					case "OptionSets":
						this.optionSets = (OptionSetsCollection)Utils.DeserializeProperty(entry, typeof(OptionSetsCollection), null);
						break;
					case "Ribbon":
						this.ribbon = (Ribbon)Utils.DeserializeProperty(entry, typeof(Ribbon), null);
						break;
					case "RightAlignedMenus":
						this.rightAlignedMenus = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.rightAlignedMenus);
						break;
					case "RuntimeCustomizationOptions":
						// The current value passed here is All, from the field initializer, unless
						// an earlier entry of the same name changed it.
						this.runtimeCustomizationOptions = (RuntimeCustomizationOptions)Utils.DeserializeProperty(entry, typeof(RuntimeCustomizationOptions), this.runtimeCustomizationOptions);
						break;
					case "ShowFontNamesInFont":
						this.showFontNamesInFont = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showFontNamesInFont);
						break;
					case "ShowFullMenusDelay":
						this.showFullMenusDelay = (int)Utils.DeserializeProperty(entry, typeof(int), this.showFullMenusDelay);
						break;
					case "ShowMenuShadows":
						this.showMenuShadows = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showMenuShadows);
						break;
					case "ShowQuickCustomizeButton":
						this.showQuickCustomizeButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showQuickCustomizeButton);
						break;
					case "ShowShortcutsInToolTips":
						this.showShortcutsInToolTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showShortcutsInToolTips);
						break;
					case "ShowToolTips":
						this.showToolTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showToolTips);
						break;
					case "Style":
						this.style = (ToolbarStyle)Utils.DeserializeProperty(entry, typeof(ToolbarStyle), this.style);
						break;
					case "Toolbars":
						this.toolbars = (ToolbarsCollection)Utils.DeserializeProperty(entry, typeof(ToolbarsCollection), null);
						break;
					case "ToolbarSettings":
						this.toolbarSettings = (ToolbarSettings)Utils.DeserializeProperty(entry, typeof(ToolbarSettings), null);
						break;
					case "Tools":
						this.tools = (RootToolsCollection)Utils.DeserializeProperty(entry, typeof(RootToolsCollection), null);
						break;
					case "TouchEnabled":
						this.touchEnabled = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.touchEnabled);
						break;
					case "UseLargeImagesOnMenu":
						this.useLargeImagesOnMenu = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnMenu);
						break;
					case "UseLargeImagesOnToolbar":
						this.useLargeImagesOnToolbar = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnToolbar);
						break;
					case "VerticalToolbarGrabHandleAppearance":
						this.verticalToolbarGrabHandleAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "VerticalToolbarGrabHandleHeight":
						this.verticalToolbarGrabHandleHeight = (int)Utils.DeserializeProperty(entry, typeof(int), this.verticalToolbarGrabHandleHeight);
						break;
					case "ToolTipDisplayStyle":
						this.toolTipDisplayStyle = (ToolTipDisplayStyle)Utils.DeserializeProperty(entry, typeof(ToolTipDisplayStyle), this.toolTipDisplayStyle);
						break;
					case "TransitionAreas":
						// Unlike the other object-valued cases, this one passes the field itself.
						// Nothing assigns it earlier in the constructor, so it is null unless an
						// entry of the same name came before. The same holds for MiniToolbar,
						// NavigationToolbar and NotificationBadgeSettings below.
						this.transitionAreas = (ToolbarTransitionAreas)Utils.DeserializeProperty(entry, typeof(ToolbarTransitionAreas), this.transitionAreas);
						break;
					case "AutoGenerateKeyTips":
						this.autoGenerateKeyTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.autoGenerateKeyTips);
						break;
					case "Office2007UICompatibility":
						// This reads into the private field, which keeps true from its initializer
						// when the stream has no such entry.
						this.office2007UICompatibility = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.office2007UICompatibility);
						break;
					case "MiniToolbar":
						this.miniToolbar = (MiniToolbar)Utils.DeserializeProperty(entry, typeof(MiniToolbar), this.miniToolbar);
						break;
					case "NavigationToolbar":
						this.navigationToolbar = (NavigationToolbar)Utils.DeserializeProperty(entry, typeof(NavigationToolbar), this.navigationToolbar);
						break;
					case "ToolSortingPrecedence":
						this.toolSortingPrecedence = (ToolSortingPrecedence)Utils.DeserializeProperty(entry, typeof(ToolSortingPrecedence), this.toolSortingPrecedence);
						break;
					case "NotificationBadgeSettings":
						this.notificationBadgeSettings = (ToolNotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), this.notificationBadgeSettings);
						break;
					case "MultiMonitorDropDownBehavior":
						// As with the other value-typed cases, the field's current value, here its
						// default enum value, is what is passed as the third argument.
						this.multiMonitorDropDownBehavior = (MultiMonitorDropDownBehavior)Utils.DeserializeProperty(entry, typeof(MultiMonitorDropDownBehavior), this.multiMonitorDropDownBehavior);
						break;
				}
			}
		}

		/// <summary>
		/// LinkDemand checks only the immediate caller, and only when that call is first linked.
		/// The caller must hold permission to act as a serialization formatter.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Get the relevant serialization data from the manager since it will need to
			// track where the layout was serialized from so customization can be 
			// roundtripped properly.
			//
			if (this.toolbarsManager == null)
				return;

			// Only info and context are passed to the manager. What gets written depends on
			// SerializationHelper, not on the fields of this object.
			this.toolbarsManager.SerializationHelper(info, context);
		}
	}
	#endregion // UltraToolbarsStreamer

	
}
