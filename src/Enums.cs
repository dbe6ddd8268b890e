using System;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Which part of a tool is being edited in place; None means no edit is active.
    /// </summary>
    internal enum ActiveEditType
    {
        None,
        Category,
        Caption,
        Key,
        Shortcut,
    }

    /// <summary>
    /// Ordered from most to least permissive; the middle value admits duplicates only for merge
    /// placeholders.
    /// </summary>
    internal enum AllowDuplicates
    {
        Always,
        AllowMergePlaceholderDuplicates,
        Never,
    }

    public enum ApplicationMenu2010DisplayStyle
    {
        Default,
        Office2010,
        Office2013,
    }

    /// <summary>
    /// Presumably the steps in which a caption button's appearance is resolved, running from
    /// Initial to Final.
    /// </summary>
    internal enum CaptionButtonAppearanceResolutionPhase
    {
        Initial,
        HotTrack,
        Pressed,
        Tool,
        ToolOwner,
        Final,
    }

    /// <summary>
    /// UserDefined is 0, so a default-initialized value means a user category.
    /// </summary>
    internal enum CategoryType
    {
        UserDefined,
        UnassignedCommands,
        AllCommands,
    }

    /// <summary>
    /// Floating is listed with the four dock edges, so code that handles only edges must allow for
    /// it.
    /// </summary>
    public enum DockedPosition
    {
        Top,
        Bottom,
        Left,
        Right,
        Floating,
    }

    internal enum DragItemType
    {
        TearawayToolbar,
        Tool,
        Toolbar,
    }

    /// <summary>
    /// Default is separate from None, which presumably lets a setting defer to a resolved value
    /// instead of hiding the arrow.
    /// </summary>
    public enum DropDownArrowStyle
    {
        Default,
        None,
        Standard,
        Segmented,
        SegmentedStateButton,
    }

    internal enum DropDownLocation
    {
        Above,
        Below,
        Left,
        Right,
    }

    internal enum EnterEditModeSource
    {
        Unspecified,
        Keyboard,
        ClickOnEditor,
        ClickOnLabel,
    }

    public enum EventGroups
    {
        AllEvents,
        BeforeEvents,
        AfterEvents,
    }

    internal enum FileMenuButtonStyle
    {
        None,
        Orb,
        TabShaped,
    }

    public enum FileMenuStyle
    {
        None,
        ApplicationMenu,
        ApplicationMenu2010,
    }

    /// <summary>
    /// Flag values are powers of two so buttons can be combined. There is no zero member, so "no
    /// buttons" has no name.
    /// </summary>
    [Flags]
    internal enum FormCaptionButtons
    {
        Close = 1,
        Minimize = 2,
        Maximize = 4,
        Restore = 8,
        ContextHelp = 16,
        /// <summary>
        /// A new button needs the next free bit, which would be 64.
        /// </summary>
        RibbonDisplayOptions = 32,
    }

    public enum GalleryArea
    {
        DropDown,
        Preview,
    }

    internal enum GalleryPreviewInfoPropertyIds
    {
        AvailableHeight,
        CurrentRow,
    }

    /// <summary>
    /// Default and None are both present, so "inherit" is kept distinct from "no grab handle".
    /// </summary>
    public enum GrabHandleStyle
    {
        Default,
        None,
        OfficeXP,
        Office2000,
        Office2003,
        NoGlyph,
        Office2013,
    }

    /// <summary>
    /// The steps in which a tool's appearance is resolved, from Initial to Final.
    /// </summary>
    internal enum AppearanceResolutionPhase
    {
        Initial,
        HotTrack,
        Pressed,
        Tool,
        ToolOwner,
        Final,
    }

    /// <summary>
    /// The cached images the manager draws once and hands out.
    /// </summary>
    internal enum CachedBitmapIndex
    {
        CheckMark,
        CheckMarkOffice2007,
        CheckMarkWindowsVista,
        CloseWindow,
    }

    /// <summary>
    /// How the form hosting the manager shows the ribbon and its caption.
    /// </summary>
    public enum FormDisplayStyle
    {
        Default,
        Standard,
        RibbonCompact,
        RibbonMinimized,
        QuickAccessToolbarAbove,
        BrowserTabs,
    }

    public enum QuickAccessToolbarChangeType
    {
        ToolAdded,
        ToolRemoved,
        LocationChanged,
    }

    public enum QuickAccessToolbarLocation
    {
        AboveRibbon,
        BelowRibbon,
    }

    public enum RibbonCustomizationType
    {
        Ribbon,
        QuickAccessToolbar,
    }

    /// <summary>
    /// Default lets the ribbon pick its display mode from the form and style.
    /// </summary>
    public enum RibbonDisplayMode
    {
        Default,
        Normal,
        AutoHide,
    }

    public enum RibbonGroupToolLayoutDirection
    {
        Vertical,
        Horizontal,
    }

    /// <summary>
    /// The kind of ribbon item that can hold the keyboard focus.
    /// </summary>
    internal enum RibbonItemType
    {
        ApplicationMenu,
        RibbonTab,
        RibbonGroup,
        Tool,
        RibbonGroupDialogBoxLauncher,
    }

    /// <summary>
    /// Which cached ribbon metrics are out of date. Values are bits so several can be dirtied at
    /// once.
    /// </summary>
    [Flags]
    internal enum RibbonMetricsFlags
    {
        None = 0,
        StyleChanged = 0x1,
        TabStyleChanged = 0x2,
        GroupToolAreaHeight = 0x4,
        CaptionAreaHeight = 0x8,
        TabPageHeight = 0x10,
        MaxAvailableTabAreaSize = 0x20,
        DefaultGroupCaptionSize = 0x40,
        DefaultGroupCaptionHeightWithBorders = 0x80,
        RibbonCaptionChanged = 0x100,
        QatSizeChanged = 0x200,
        QatBottomAreaHeight = 0x400,
        QatLocationChanged = 0x800,
        QatBottomAreaWidthAvailable = 0x1000,
        QatTopAreaWidthAvailable = 0x2000,
        MinimumTabItemExtent = 0x4000,
        RibbonContainerResized = 0x8000,
        TabItemToolbarAvailableWidth = 0x10000,
        TabFontChanged = 0x20000,
        All = 0x3FFFF,
    }

    public enum RibbonStyle
    {
        Office2007,
        Scenic,
        Office2010,
        Office2013,
        Fluent,
    }

    /// <summary>
    /// The size a tool takes in a ribbon group; Default lets the group decide.
    /// </summary>
    public enum RibbonToolSize
    {
        Default,
        ImageOnly,
        Normal,
        Large,
    }

    /// <summary>
    /// What the end user may change at run time. Values are bits; All holds every option.
    /// </summary>
    [Flags]
    public enum RuntimeCustomizationOptions
    {
        None = 0,
        AllowImageEditing = 0x1,
        All = AllowImageEditing,
    }

    public enum StateButtonMenuDisplayStyle
    {
        DisplayCheckmark,
        DisplayToolImage,
    }

    /// <summary>
    /// The caption buttons of a form, as drawn by the ribbon.
    /// </summary>
    internal enum SystemButtonId
    {
        Close,
        Minimize,
        Maximize,
        Restore,
        ContextHelp,
        RibbonDisplayOptions,
    }

    /// <summary>
    /// Where a system menu tool takes its menu from.
    /// </summary>
    internal enum SystemMenuSource
    {
        Form,
        ActiveMdiChild,
    }

    /// <summary>
    /// How the ribbon's tab item area is shown; Default resolves from the style.
    /// </summary>
    public enum TabItemAreaDisplayStyle
    {
        Default,
        Normal,
        WrapAsNeeded,
        Hidden,
    }

    /// <summary>
    /// Which tools a tools list takes, depending on whether they are task pane tools.
    /// </summary>
    internal enum TaskPaneFilterMode
    {
        IgnoreTaskPaneInfo,
        OnlyIncludeTaskPaneTools,
        OnlyIncludeNonTaskPaneTools,
    }

    /// <summary>
    /// How a toolbar changed, for the ToolbarModified event; Visible covers both hiding and
    /// showing.
    /// </summary>
    public enum ToolbarChangeType
    {
        Docked,
        Floated,
        Moved,
        Visible,
    }

    /// <summary>
    /// The kind of window or control whose borders the toolbars draw.
    /// </summary>
    internal enum ToolbarFormBorderStyle
    {
        None,
        Form,
        EmbeddableUltraControl,
        ExternalControl,
        ExternalControlToolbarControl,
        MdiChildFormInToolbarsManager2008,
        MdiParentFormInToolbarsManager2008,
        MdiParentUltraControlContainer,
    }

    /// <summary>
    /// The look of the toolbars, menus and ribbon. Default resolves to a style from the app
    /// style or the system. Every name is its own value.
    /// </summary>
    public enum ToolbarStyle
    {
        Default,
        Standard,
        Office2000,
        OfficeXP,
        Office2003,
        VisualStudio2005,
        Office2007,
        WindowsVista,
        VisualStudio2008,
        Windows7,
        ScenicRibbon,
        ScenicRibbonWindows7,
        Office2010,
        Office2013,
        Office2007SlimQAT,
        RibbonGlass,
        Windows7Taskbar,
        WindowsXP,
        OutlookXP,
        IE5,
        IE70,
        VS2005,
        VS2008,
        VS2010,
        VS2012,
    }

    /// <summary>
    /// Where animated transitions are shown. Values are bits; Default resolves from the style.
    /// </summary>
    [Flags]
    public enum ToolbarTransitionAreas
    {
        None = 0,
        Ribbon = 0x1,
        MainMenuTools = 0x2,
        MenuItems = 0x4,
        AutoHideDockArea = 0x8,
        Default = 0x10000,
    }

    public enum ToolbarType
    {
        Normal,
        Tearaway,
    }

    /// <summary>
    /// How a tool shows its image and text; Default defers to the owner, DefaultForToolType lets
    /// each tool type pick.
    /// </summary>
    public enum ToolDisplayStyle
    {
        Default,
        DefaultForToolType,
        ImageAndText,
        TextOnlyInMenus,
        TextOnlyAlways,
    }

    /// <summary>
    /// Order of the keys used to sort the tools of a personalized menu.
    /// </summary>
    public enum ToolSortingPrecedence
    {
        UsageDataBeforePriority,
        PriorityBeforeUsageData,
    }
}
