namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Delegates for the tool and toolbar events, the names from H to Z. Each one pairs a sender
    /// with the matching event args type.
    /// </summary>
    public delegate void QuickAccessToolbarModifiedEventHandler(object sender, QuickAccessToolbarModifiedEventArgs e);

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
