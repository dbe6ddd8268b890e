/*
 * Declares the pager's resize handler type, its display styles and its property ids.
 */
namespace Infragistics.Win.Pager
{
    public delegate void PagerControlResizeEventHandler(object sender, PagerControlResizeEventArgs e);

    public enum PagerDisplayStyle
    {
        Standard,
        OfficeXP,
        Office2003,
        VisualStudio2005,
        Office2007,
        WindowsVista,
        ScenicRibbon,
        Office2010,
        Office2013,
    }

    /// <summary>
    /// Values are implicit and follow declaration order, from ScrollButtonAppearance at 0 to
    /// DisplayStyle at 12. Inserting or reordering members changes the numbers of every member
    /// after it.
    /// </summary>
    public enum PagerInfoPropertyIds
    {
        ScrollButtonAppearance,
        HotTrackScrollButtonAppearance,
        ContentAreaAppearance,
        AutoScroll,
        Orientation,
        ButtonExtent,
        BorderStyle,
        ContentAreaBorderStyle,
        ButtonStyle,
        ScrollIncrement,
        Position,
        PagerInfo,
        DisplayStyle,
    }
}
