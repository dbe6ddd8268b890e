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
}
