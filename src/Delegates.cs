/*
 * Declares the handler delegate types for the toolbar, ribbon, gallery, mini toolbar, navigation,
 * edit mode, shortcut key and customization dialog events. Every delegate here takes an object
 * sender and an event-args object of its own matching type, and returns void. A handler can
 * therefore pass something back to the code that raised the event only by setting members on that
 * args object.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Delegate types with the same parameter list are still distinct types, so an instance of one
    /// cannot be assigned to a variable of another. A method can be subscribed to each delegate
    /// whose parameter types it matches.
    /// </summary>
    public delegate void AfterMiniToolbarHiddenEventHandler(object sender, AfterMiniToolbarHiddenEventArgs e);

    public delegate void AfterMiniToolbarShownEventHandler(object sender, AfterMiniToolbarShownEventArgs e);

    public delegate void AfterNavigationEventHandler(object sender, AfterNavigationEventArgs e);

    public delegate void AfterRibbonCustomizationDialogClosedEventHandler(object sender, AfterRibbonCustomizationDialogClosedEventArgs e);

    public delegate void AfterToolDragEventHandler(object sender, AfterToolDragEventArgs e);

    public delegate void AfterToolEnterEditModeEventHandler(object sender, AfterToolEnterEditModeEventArgs e);

    public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);

    public delegate void BeforeApplicationMenu2010ClosedEventHandler(object sender, BeforeApplicationMenu2010ClosedEventArgs e);

    public delegate void BeforeApplicationMenu2010DisplayedEventHandler(object sender, BeforeApplicationMenu2010DisplayedEventArgs e);

    public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

    public delegate void BeforeMiniToolbarShownEventHandler(object sender, BeforeMiniToolbarShownEventArgs e);

    public delegate void BeforeNavigationEventHandler(object sender, BeforeNavigationEventArgs e);

    public delegate void BeforeRibbonCustomizationDialogDisplayedEventHandler(object sender, BeforeRibbonCustomizationDialogDisplayedEventArgs e);

    public delegate void BeforeRibbonGroupDropDownEventHandler(object sender, BeforeRibbonGroupDropDownEventArgs e);

    public delegate void BeforeRibbonTabDropDownEventHandler(object sender, BeforeRibbonTabDropDownEventArgs e);

    public delegate void BeforeRibbonTabSelectedEventHandler(object sender, BeforeRibbonTabSelectedEventArgs e);

    public delegate void BeforeShortcutKeyProcessedEventHandler(object sender, BeforeShortcutKeyProcessedEventArgs e);

    public delegate void BeforeTaskPaneToolSelectedEventHandler(object sender, BeforeTaskPaneToolSelectedEventArgs e);

    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public delegate void BeforeToolEnterEditModeEventHandler(object sender, BeforeToolEnterEditModeEventArgs e);

    public delegate void BeforeToolExitEditModeEventHandler(object sender, BeforeToolExitEditModeEventArgs e);

    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    /// <summary>
    /// The delegate type is not tied to any one event; it can back any number of events whose args
    /// are CancelableRibbonGroupEventArgs.
    /// </summary>
    public delegate void CancelableRibbonGroupEventHandler(object sender, CancelableRibbonGroupEventArgs e);

    public delegate void CancelableRibbonTabEventHandler(object sender, CancelableRibbonTabEventArgs e);

    public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);

    public delegate void CancelableToolbarEventHandler(object sender, CancelableToolbarEventArgs e);

    public delegate void GalleryToolFilterChangeEventHandler(object sender, GalleryToolFilterChangeEventArgs e);

    public delegate void GalleryToolItemEventHandler(object sender, GalleryToolItemEventArgs e);

    public delegate void QuickAccessToolbarModifiedEventHandler(object sender, QuickAccessToolbarModifiedEventArgs e);

    /// <summary>
    /// Being multicast, one instance may hold several subscribers; invoking it runs them in
    /// subscription order, and an exception thrown by one stops the rest from running.
    /// </summary>
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public delegate void ToolEditErrorEventHandler(object sender, ToolEditErrorEventArgs e);

    /// <summary>
    /// A single handler type for tool events that need only the tool.
    /// </summary>
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);

    public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);

    public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);

    public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);
}
