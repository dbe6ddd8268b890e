using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Tool event args

	/// <summary>
	/// Event arguments for the events of a tool.
	/// </summary>
	public class ToolEventArgs : EventArgs
	{
		private ToolBase tool;

		public ToolEventArgs( ToolBase tool )
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	/// <summary>
	/// Event arguments for a tool event that can be cancelled.
	/// </summary>
	public class CancelableToolEventArgs : CancelEventArgs
	{
		private ToolBase tool;

		public CancelableToolEventArgs( ToolBase tool )
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	/// <summary>
	/// Event arguments for the ToolClick event. ListToolItem is the clicked item when the tool is
	/// a list tool, null otherwise.
	/// </summary>
	public class ToolClickEventArgs : ToolEventArgs
	{
		private ListToolItem listToolItem;

		public ToolClickEventArgs( ToolBase tool, ListToolItem listToolItem ) : base( tool )
		{
			this.listToolItem = listToolItem;
		}

		public ListToolItem ListToolItem
		{
			get { return this.listToolItem; }
		}
	}

	/// <summary>
	/// Event arguments for the events raised after a tool dropped down or closed up.
	/// </summary>
	public class ToolDropdownEventArgs : ToolEventArgs
	{
		public ToolDropdownEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised before a tool drops down.
	/// </summary>
	public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		public BeforeToolDropdownEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised after a tool was dragged to a new place.
	/// </summary>
	public class AfterToolDragEventArgs : ToolEventArgs
	{
		public AfterToolDragEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	public class AfterToolEnterEditModeEventArgs : ToolEventArgs
	{
		public AfterToolEnterEditModeEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	public class AfterToolExitEditModeEventArgs : ToolEventArgs
	{
		public AfterToolExitEditModeEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	public class BeforeToolEnterEditModeEventArgs : CancelableToolEventArgs
	{
		public BeforeToolEnterEditModeEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised before a tool leaves edit mode. When ForceExit is
	/// true the tool leaves edit mode even if the event is cancelled.
	/// </summary>
	public class BeforeToolExitEditModeEventArgs : CancelableToolEventArgs
	{
		private bool forceExit;

		public BeforeToolExitEditModeEventArgs( ToolBase tool ) : this( tool, false )
		{
		}

		public BeforeToolExitEditModeEventArgs( ToolBase tool, bool forceExit ) : base( tool )
		{
			this.forceExit = forceExit;
		}

		public bool ForceExit
		{
			get { return this.forceExit; }
		}
	}

	/// <summary>
	/// Event arguments for the ToolEditError event. DisplayErrorMessage decides whether the tool
	/// shows Message to the user after the event.
	/// </summary>
	public class ToolEditErrorEventArgs : ToolEventArgs
	{
		private string message;
		private bool displayErrorMessage = true;

		public ToolEditErrorEventArgs( ToolBase tool, string message ) : base( tool )
		{
			this.message = message;
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		public bool DisplayErrorMessage
		{
			get { return this.displayErrorMessage; }
			set { this.displayErrorMessage = value; }
		}
	}

	/// <summary>
	/// Event arguments for the ToolKeyDown and ToolKeyUp events.
	/// </summary>
	public class ToolKeyEventArgs : KeyEventArgs
	{
		private ToolBase tool;

		public ToolKeyEventArgs( ToolBase tool, Keys keyData ) : base( keyData )
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	/// <summary>
	/// Event arguments for the ToolKeyPress event.
	/// </summary>
	public class ToolKeyPressEventArgs : KeyPressEventArgs
	{
		private ToolBase tool;

		public ToolKeyPressEventArgs( ToolBase tool, char keyChar ) : base( keyChar )
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	/// <summary>
	/// Event arguments for the event raised before a shortcut key activates its tool; cancelling
	/// leaves the key unprocessed.
	/// </summary>
	public class BeforeShortcutKeyProcessedEventArgs : CancelableToolEventArgs
	{
		public BeforeShortcutKeyProcessedEventArgs( ToolBase tool ) : base( tool )
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised before a task pane toolbar shows another tool.
	/// </summary>
	public class BeforeTaskPaneToolSelectedEventArgs : CancelableToolEventArgs
	{
		private UltraTaskPaneToolbar toolbar;

		public BeforeTaskPaneToolSelectedEventArgs( UltraTaskPaneToolbar toolbar, ToolBase tool ) : base( tool )
		{
			this.toolbar = toolbar;
		}

		public UltraTaskPaneToolbar Toolbar
		{
			get { return this.toolbar; }
		}
	}

	#endregion // Tool event args

	#region Toolbar event args

	/// <summary>
	/// Event arguments for the events of a toolbar.
	/// </summary>
	public class ToolbarEventArgs : EventArgs
	{
		private UltraToolbar toolbar;

		public ToolbarEventArgs( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		public UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}
	}

	/// <summary>
	/// Event arguments for a toolbar event that can be cancelled.
	/// </summary>
	public class CancelableToolbarEventArgs : CancelEventArgs
	{
		private UltraToolbar toolbar;

		public CancelableToolbarEventArgs( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		public UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}
	}

	/// <summary>
	/// Event arguments for the ToolbarModified event: which toolbar changed and how.
	/// </summary>
	public class ToolbarModifiedEventArgs : ToolbarEventArgs
	{
		private ToolbarChangeType toolbarChangeType;

		public ToolbarModifiedEventArgs( UltraToolbar toolbar, ToolbarChangeType toolbarChangeType ) : base( toolbar )
		{
			this.toolbarChangeType = toolbarChangeType;
		}

		public ToolbarChangeType ToolbarChangeType
		{
			get { return this.toolbarChangeType; }
		}
	}

	/// <summary>
	/// Event arguments for the event raised before the list of toolbars drops down; cancelling
	/// keeps it closed.
	/// </summary>
	public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
		public BeforeToolbarListDropdownEventArgs()
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised before the runtime customize dialog shows.
	/// </summary>
	public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs
	{
		private CustomizeDialog dialog;

		public BeforeDisplayCustomizeDialogEventArgs( CustomizeDialog dialog )
		{
			this.dialog = dialog;
		}

		public CustomizeDialog Dialog
		{
			get { return this.dialog; }
		}
	}

	#endregion // Toolbar event args

	#region Mini toolbar event args

	public class AfterMiniToolbarHiddenEventArgs : EventArgs
	{
		private MiniToolbar miniToolbar;

		public AfterMiniToolbarHiddenEventArgs( MiniToolbar miniToolbar )
		{
			this.miniToolbar = miniToolbar;
		}

		public MiniToolbar MiniToolbar
		{
			get { return this.miniToolbar; }
		}
	}

	public class AfterMiniToolbarShownEventArgs : EventArgs
	{
		private MiniToolbar miniToolbar;

		public AfterMiniToolbarShownEventArgs( MiniToolbar miniToolbar )
		{
			this.miniToolbar = miniToolbar;
		}

		public MiniToolbar MiniToolbar
		{
			get { return this.miniToolbar; }
		}
	}

	/// <summary>
	/// Event arguments for the event raised before the mini toolbar shows; Location is the screen
	/// point where it will show and may be changed.
	/// </summary>
	public class BeforeMiniToolbarShownEventArgs : CancelEventArgs
	{
		private MiniToolbar miniToolbar;
		private System.Drawing.Point location;

		public BeforeMiniToolbarShownEventArgs( MiniToolbar miniToolbar, System.Drawing.Point location )
		{
			this.miniToolbar = miniToolbar;
			this.location = location;
		}

		public MiniToolbar MiniToolbar
		{
			get { return this.miniToolbar; }
		}

		public System.Drawing.Point Location
		{
			get { return this.location; }
			set { this.location = value; }
		}
	}

	#endregion // Mini toolbar event args

	#region Navigation event args

	/// <summary>
	/// Event arguments for the event raised before the navigation toolbar moves through its
	/// history: from CurrentItem to TargetItem.
	/// </summary>
	public class BeforeNavigationEventArgs : CancelEventArgs
	{
		private NavigationSource navigationSource;
		private object currentItem;
		private object targetItem;

		public BeforeNavigationEventArgs( NavigationSource navigationSource, object currentItem, object targetItem )
		{
			this.navigationSource = navigationSource;
			this.currentItem = currentItem;
			this.targetItem = targetItem;
		}

		public NavigationSource NavigationSource
		{
			get { return this.navigationSource; }
		}

		public object CurrentItem
		{
			get { return this.currentItem; }
		}

		public object TargetItem
		{
			get { return this.targetItem; }
		}
	}

	/// <summary>
	/// Event arguments for the event raised after the navigation toolbar moved through its
	/// history: from PreviousItem to CurrentItem.
	/// </summary>
	public class AfterNavigationEventArgs : EventArgs
	{
		private NavigationSource navigationSource;
		private object previousItem;
		private object currentItem;

		public AfterNavigationEventArgs( NavigationSource navigationSource, object previousItem, object currentItem )
		{
			this.navigationSource = navigationSource;
			this.previousItem = previousItem;
			this.currentItem = currentItem;
		}

		public NavigationSource NavigationSource
		{
			get { return this.navigationSource; }
		}

		public object PreviousItem
		{
			get { return this.previousItem; }
		}

		public object CurrentItem
		{
			get { return this.currentItem; }
		}
	}

	#endregion // Navigation event args

	#region Ribbon event args

	/// <summary>
	/// Event arguments for a ribbon group event that can be cancelled.
	/// </summary>
	public class CancelableRibbonGroupEventArgs : CancelEventArgs
	{
		private RibbonGroup group;

		public CancelableRibbonGroupEventArgs( RibbonGroup group )
		{
			this.group = group;
		}

		public RibbonGroup Group
		{
			get { return this.group; }
		}
	}

	/// <summary>
	/// Event arguments for a ribbon tab event that can be cancelled.
	/// </summary>
	public class CancelableRibbonTabEventArgs : CancelEventArgs
	{
		private RibbonTab tab;

		public CancelableRibbonTabEventArgs( RibbonTab tab )
		{
			this.tab = tab;
		}

		public RibbonTab Tab
		{
			get { return this.tab; }
		}
	}

	public class BeforeRibbonGroupDropDownEventArgs : CancelableRibbonGroupEventArgs
	{
		public BeforeRibbonGroupDropDownEventArgs( RibbonGroup group ) : base( group )
		{
		}
	}

	public class BeforeRibbonTabDropDownEventArgs : CancelableRibbonTabEventArgs
	{
		public BeforeRibbonTabDropDownEventArgs( RibbonTab tab ) : base( tab )
		{
		}
	}

	/// <summary>
	/// Event arguments for the event raised before another ribbon tab is selected: Tab is the
	/// tab about to be selected, PreviousSelectedTab the one selected now.
	/// </summary>
	public class BeforeRibbonTabSelectedEventArgs : CancelableRibbonTabEventArgs
	{
		private RibbonTab previousSelectedTab;

		public BeforeRibbonTabSelectedEventArgs( RibbonTab tab, RibbonTab previousSelectedTab ) : base( tab )
		{
			this.previousSelectedTab = previousSelectedTab;
		}

		public RibbonTab PreviousSelectedTab
		{
			get { return this.previousSelectedTab; }
		}
	}

	public class BeforeRibbonCustomizationDialogDisplayedEventArgs : CancelEventArgs
	{
		private RibbonCustomizationType customizationType;

		public BeforeRibbonCustomizationDialogDisplayedEventArgs( RibbonCustomizationType customizationType )
		{
			this.customizationType = customizationType;
		}

		public RibbonCustomizationType CustomizationType
		{
			get { return this.customizationType; }
		}
	}

	public class AfterRibbonCustomizationDialogClosedEventArgs : EventArgs
	{
		private RibbonCustomizationType customizationType;
		private DialogResult dialogResult;

		public AfterRibbonCustomizationDialogClosedEventArgs( RibbonCustomizationType customizationType, DialogResult dialogResult )
		{
			this.customizationType = customizationType;
			this.dialogResult = dialogResult;
		}

		public RibbonCustomizationType CustomizationType
		{
			get { return this.customizationType; }
		}

		public DialogResult DialogResult
		{
			get { return this.dialogResult; }
		}
	}

	public class BeforeApplicationMenu2010DisplayedEventArgs : CancelEventArgs
	{
		private ApplicationMenu2010 applicationMenu;

		public BeforeApplicationMenu2010DisplayedEventArgs( ApplicationMenu2010 applicationMenu )
		{
			this.applicationMenu = applicationMenu;
		}

		public ApplicationMenu2010 ApplicationMenu
		{
			get { return this.applicationMenu; }
		}
	}

	public class BeforeApplicationMenu2010ClosedEventArgs : CancelEventArgs
	{
		private ApplicationMenu2010 applicationMenu;

		public BeforeApplicationMenu2010ClosedEventArgs( ApplicationMenu2010 applicationMenu )
		{
			this.applicationMenu = applicationMenu;
		}

		public ApplicationMenu2010 ApplicationMenu
		{
			get { return this.applicationMenu; }
		}
	}

	#endregion // Ribbon event args

	#region Gallery event args

	/// <summary>
	/// Event arguments for the events of a gallery item.
	/// </summary>
	public class GalleryToolItemEventArgs : EventArgs
	{
		private PopupGalleryTool tool;
		private GalleryToolItem item;

		public GalleryToolItemEventArgs( PopupGalleryTool tool, GalleryToolItem item )
		{
			this.tool = tool;
			this.item = item;
		}

		public PopupGalleryTool Tool
		{
			get { return this.tool; }
		}

		public GalleryToolItem Item
		{
			get { return this.item; }
		}
	}

	/// <summary>
	/// Event arguments for the event raised when the filter of a gallery changes; NewFilter is
	/// null when the filter is removed.
	/// </summary>
	public class GalleryToolFilterChangeEventArgs : EventArgs
	{
		private PopupGalleryTool tool;
		private GalleryToolItemGroupFilter newFilter;

		public GalleryToolFilterChangeEventArgs( PopupGalleryTool tool, GalleryToolItemGroupFilter newFilter )
		{
			this.tool = tool;
			this.newFilter = newFilter;
		}

		public PopupGalleryTool Tool
		{
			get { return this.tool; }
		}

		public GalleryToolItemGroupFilter NewFilter
		{
			get { return this.newFilter; }
		}
	}

	#endregion // Gallery event args
}
