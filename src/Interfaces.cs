#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{

// Interface that the combo box tool can implement to do the popup-related mnemonic processing.
//
internal interface IProcessMnemonic
{
	bool IsActive
	{
		get;
	}

	bool Activate( );
	
	bool ProcessMnemonic( );
}

/// <summary>
/// Interface that can be used to provide extra info about the ToolbarsManager in the designer. It is used with the <b>ProvideToolCustomizeInfo</b> event.
/// </summary>
public interface IProvideToolCustomizeInfo
{
	/// <summary>
	/// Gets a value indicating whether the tool instance's owner is a toolbar.
	/// </summary>
	bool OwnerIsToolbar { get; }

	/// <summary>
	/// Gets a value indicating whether the tool instance's owner is a main menu.
	/// </summary>
	bool OwnerIsMenu { get; }

	/// <summary>
	/// Returns the toolbar that owns the tool if the tool's owner is a toolbar.
	/// </summary>
	UltraToolbar OwningToolbar { get; }

	/// <summary>
	/// Returns the main menu that owns the tool if the tool's owner is a main menu.
	/// </summary>
	PopupMenuTool OwningMenu { get; }

	/// <summary>
	/// Gets the UIElement for the tool that is being provided information.
	/// </summary>
	UIElement UIElement { get; }

	/// <summary>
	/// Gets the owner of the tool - can be a PopupMenuTool, Toolbar or a Ribbon Group.
	/// </summary>
	object Owner { get; }

}

/// <summary>
/// Interface implemented by tool elements that provides information about whether they can be resized.
/// </summary>
public interface IProvideToolElementResizeInfo
{
	/// <summary>
	/// Gets a value indicating whether the height of the element can be resized.
	/// </summary>
	bool CanResizeHeight { get; }

	/// <summary>
	/// Gets a value indicating whether the width of the element can be resized.
	/// </summary>
	bool CanResizeWidth { get; }
}

internal interface IRibbonDesignerInfo
{
	/// <summary>
	/// Invalidates the application menu button.
	/// </summary>
	void InvalidateApplicationMenuButton( );

	/// <summary>
	/// Returns the application menu depending upon the <see cref="FileMenuStyleResolved"/>.
	/// For the builtin 2010 style, returns ApplicationMenu2010 while for 
	/// MicrosoftWord, MicrosoftExcel and MicrosoftPowerPoint it returns the
	/// ApplicationMenu.
	/// </summary>
	object ApplicationMenu
	{
		get;
	}

	/// <summary>
	/// Returns the application menu of the Office2010 style.
	/// </summary>
	object ApplicationMenu2010
	{
		get;
	}

	/// <summary>
	/// Returns the resolved file menu style.
	/// </summary>
	FileMenuStyle FileMenuStyleResolved
	{
		get;
	}

	/// <summary>
	/// Returns the selected tab.
	/// </summary>
	IRibbonTabDesignerInfo SelectedTab
	{
		get;
		set;
	}

	IQuickAccessToolbarDesignerInfo QuickAccessToolbar
	{
		get;
	}
}

internal interface IRibbonGroupCollectionDesignerInfo
{
	void Remove( IRibbonGroupDesignerInfo group );
}

internal interface IRibbonGroupDesignerInfo
{
	void InvalidateElements( );

	IRibbonGroupCollectionDesignerInfo ParentCollection
	{
		get;
	}

	IUltraToolbarsManagerDesignerInfo ToolbarsManager
	{
		get;
	}

	bool CanBeModified
	{
		get;
	}

	string DialogBoxLauncherKey
	{
		get;
	}
}

internal interface IRibbonTabCollectionDesignerInfo
{
	int Count
	{
		get;
	}

	IRibbonDesignerInfo Ribbon
	{
		get;
	}

	void RemoveAt( int index );

	IRibbonTabDesignerInfo this[ int index ]
	{
		get;
	}
}

internal interface IRibbonTabDesignerInfo
{
	bool CanBeModified
	{
		get;
	}

	IRibbonTabCollectionDesignerInfo ParentCollection
	{
		get;
	}

	int Index
	{
		get;
	}

	void InvalidateTabItem( );
}

internal interface IToolsCollectionOwner
{
	UltraToolbarsManager ToolbarsManager
	{
		get;
	}

	object Object
	{
		get;
	}

	bool CollectionIsReadOnly( ToolsCollectionBase toolsCollection );

	AllowDuplicates AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection );

	bool AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection );

	bool CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection );

	void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection );

	void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection );
	
	void OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection );

	bool CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection );
}

/// <summary>
/// Interface implemented by tools that can show a popup that needs to be closed before <see cref="UltraToolbarsManager"/> is closed or comes in a runtime customizing mode.
/// </summary>
public interface IPopupElement
{
    /// <summary>
    /// Invoked by <b>UltraToolbarsManager</b> just before it is closed or comes in a runtime customizing mode.
    /// </summary>
    /// <param name="delay">If <b>True</b> the method has been invoked with a delay (it can happen if the method is invoked by <b>UltraToolbarsManager</b> just before it is closed).</param>
	void ShowDropdown( bool delay );
}

internal interface IToolBaseDesignerInfo
{
	object ToolForPropertyGrid 
	{ 
		get;
	}

	IToolBaseDesignerInfo UnderlyingTool
	{
		get;
	}

	/// <summary>
	/// Resets the state of the tool.
	/// </summary>
	void ResetState( );

	/// <summary>
	/// Removes the tool from its parent tool collection it belongs to. This
	/// actually does not delete the tool.
	/// </summary>
	void Delete( );

	/// <summary>
	/// Determines whether the tool can be added to the quick access toolbar.
	/// </summary>
	bool CanAddToQuickAccessToolbar { get; }

	void DirtyChildElementsOfParentElement( bool invalidate );

	void InvalidateParentElement( bool update );

	bool IsControlContainer { get; }

	ISharedPropsDesignerInfo SharedProps { get; }

	bool IsArrangedVertically { get; }

	bool RequiresOffice2007Support { get; }

	string Key { get; set; }

	/// <summary>
	/// Gets the owner of the tool which will either be of type <b>MainMenu</b> or
	/// <b>ToolbarBase</b>.
	/// </summary>
	object OwnerInternal { get; }

	/// <summary>
	/// Gets the ToolbarBase that owns this tool.
	/// </summary>
	IUltraToolbarBaseDesignerInfo OwningToolbarInternal { get; }

	/// <summary>
	/// Gets the PopupMenuTool that owns this tool.
	/// </summary>
	IPopupMenuToolDesignerInfo OwningMenuInternal { get; }

	/// <summary>
	/// Gets a boolean value of whether the owner of the tool is a Toolbar.
	/// </summary>
	bool OwnerIsToolbarInternal { get; }

	/// <summary>
	/// Gets a boolean value of whether the owner of the tool is a menu.
	/// </summary>
	bool OwnerIsMenuInternal { get; }

	IApplicationMenuAreaDesignerInfo OwningApplicationMenuArea { get; }

	bool OwnerIsApplicationMenuArea { get; }

	bool OwnerIsApplicationMenu2010NavigationMenu { get; }

	/// <summary>
	/// Gets a boolean value indicating whether the tools's owner is null.
	/// </summary>
	bool OwnerIsNull { get; }

	/// <summary>
	/// Returns whether the tool's is a Ribbon group.
	/// </summary>
	bool OwnerIsRibbonGroup { get; }

	bool OwnerIsToolbarsManager { get; }

	/// <summary>
	/// Indicates whether an Instance Props object is needed. Derived from tool implementation. Will return True for
	/// certain tools.
	/// </summary>
	bool HasInstanceProps { get; }

    /// <summary>
    /// Indicates whether the underlying tool displays an image.
    /// </summary>
    bool InstanceDisplaysImage { get; }

    /// <summary>
    /// Indicates whether the DisplayStyleResolved or SharedProps shows images.
    /// </summary>
    bool HasImage { get; }


    bool OwningToolbarIsUltraTaskPaneToolbar { get; }

	object	Editor
	{
		get;
	}

	/// <summary>
	/// Gets the PopupToolBase interface of the underlying tool. Will be null if the tool is not derived from PopupToolbase.
	/// </summary>
	IPopupToolBaseDesignerInfo PopupTool { get; }

	/// <summary>
	/// Indicates whether this tool is a builtin minitoolbar tool.
	/// </summary>
	bool IsSpecialTool { get; }

	bool IsRootTool { get; }

	/// <summary>
	/// Gets the underlying toolbarsmanager for this tool. Will get it from collection or from
	/// control.
	/// </summary>
	IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }

	IUltraToolbarsManagerDesignerInfo ToolbarsManagerInControl { get; }

	/// <summary>
	/// Indicates whether this tool instance is considered to be hidden as a result of MDI merge.
	/// </summary>
	bool IsHiddenByMdiMerge { get; }

	/// <summary>
	/// Indicates whether this tool is a mdi merge tool.
	/// </summary>
	bool IsMdiMergeTool { get; }

    /// <summary>
    /// Returns true if the underlying tool returns true from IsVisibleOnToolbars.
    /// </summary>
	bool IsVisibleOnToolbars { get; }
    
    bool IsVisibleOnVerticalToolbars { get; }

	/// <summary>
	/// Returns true if the underlying tool returns true from IsVisibleOnMenu.
	/// </summary>
	bool IsVisibleOnMenus { get; }

	/// <summary>
	/// Returns true if the underlying tool returns true from IsVisibleOnRibbonGroup.
	/// </summary>
	bool IsVisibleOnRibbonGroup { get; }

    bool IsVisibleOnMenu( IPopupMenuToolDesignerInfo popupMenuTool );

	bool IsTaskPaneTool( );

	/// <summary>
	/// Returns true if the specified type is the exact type of this instance.
	/// E.g. button.IsExactType(typeof(ButtonTool)) will return true, whereas,
	/// button.IsExactType(typeof(StateButton)) will return false.
	/// This can be used to determine the exact type of a tool instance.
	/// </summary>
	bool IsExactType(System.Type type);

	/// <summary>
	/// Returns true if the exact type of this instance is one of the specified types.
	/// </summary>
	bool IsExactType(params System.Type[] types);

	/// <summary>
	/// Returns true if the exact type of the instance matches or derives from the
	/// specified type.
	/// E.g. button.IsDerivedFrom(typeof(ButtonTool)) as well as 
	/// button.IsDerivedFrom(typeof(StateButton)) will return true since StateButton (as well
	/// as any other instance) derives from ButtonTool.
	/// </summary>
	bool IsDerivedFrom(System.Type limitToType);

	bool IsButtonTool { get; }

    /// <summary>
    /// Gets the instance props associated with this instance of a button tool.
    /// </summary>
    IInstancePropsDesignerInfo InstanceProps
    {
        get;
    }

    /// <summary>
    /// Determines what type of button to draw based on this instance.
    /// </summary>
    ToolDisplayStyle DisplayStyleResolved { get; }

	bool CanSetDisplayStyle { get; }

    /// <summary>
    /// Determines what image to display based on this instance.
    /// </summary>
	System.Drawing.Image GetToolImage();

	System.Drawing.Image GetResolvedImage( bool small );

    /// <summary>
    /// Returns the IsFirstInGroup setting based on this instance's tool class.
    /// </summary>
    bool IsFirstInGroupResolved{ get; }

    /// <summary>
    /// RecentlyUsedResolved property indicates whether or not the tool should be enabled if it is being considered to be recently used.
    /// </summary>
    bool RecentlyUsedResolved { get; }

    /// <summary>
    /// Gets a string that will be displayed in the PropertyWindow rows in the designer.
    /// </summary>
    string GetTypeName();

	object ObjectForPropertyGrid { get; }

    /// <summary>
    /// Returns the type of the DNF class.
    /// </summary>
    System.Type GetDNFType();

    bool InheritedResolved
    {
        get;
    }

    bool Inherited
    {
        get;
    }

    Shortcut ShortcutResolved
    {
        get;
    }

	bool OwnerIsMenu { get; }

	object Control { get; set; }

	bool OwnerIsToolbar { get; }

	IToolsCollectionBaseDesignerInfo ParentCollection { get; }

	void CopyToolSettings( IToolBaseDesignerInfo sourceToolBase );

	string CaptionResolved { get; }

	IToolBaseDesignerInfo Clone( bool cloneNewInstance );

	bool IsSameLogicalTool( IToolBaseDesignerInfo tool );

	IToolBaseDesignerInfo ClonedFromTool { get; }

	bool IsOnQat { get; }

	void ResetClickCount( );

	DefaultableBoolean CustomizedRecentlyUsed { get; set; }

	ToolDisplayStyle CustomizedDisplayStyle { get; set; }

	DefaultableBoolean CustomizedIsFirstInGroup { get; set; }

	string CustomizerDescriptionResolved { get; }

	string CategoryResolved { get; }

	string CustomizedCaption { get; set; }

	System.Drawing.Image CustomizedImage { get; set; }

	int Index { get; }

	string CustomizerCaptionResolved { get; }

	bool CanBeModified { get; }

	void BeginObjectSubPropertyChangeNotification(System.Enum[] propertyIds, System.Action<System.Enum, object> action);

	void EndSubObjectPropertyChangeNotification();
}

internal interface IToolbarSettingsResolvedDesignerInfo 
{
	bool AllowHidingResolved { get; }

}

/// <summary>
/// ToolDefinition interface is used by the designer only to describe the tool type and
/// is used during Factory creation of a new tool instance when a user hits the New button 
/// for a tool via the customize dialog.
/// </summary>
internal interface IToolDefinition
{
	/// <summary>
	/// Should create a new tool instance of the described type. This gets called
	/// from the new button event handler for. Returns null if it cannot create the tool.
	/// </summary>
	IToolBaseDesignerInfo CreateToolInstance();

	/// <summary>
	/// Should create a new tool instance of the described type with a given key. This gets called
	/// from the new button event handler for. Returns null if it cannot create the tool.
	/// </summary>
	IToolBaseDesignerInfo CreateToolInstance( string key );

	string InstanceNameBase { get;	}

	/// <summary>
	/// Determines whether this tool is a custom one or not.
	/// </summary>
	bool IsCustom { get; }

	/// <summary>
	/// Returns the ToolID associated with this tool definition
	/// </summary>
	Guid ToolID {get;}
}

/// <summary>
/// The interface is used for querying the CreateTool event of the SharedPropsData class.
/// The only implementation is the wrapper that we pass to the event.
/// </summary>
public interface IToolProvider
{
	/// <summary>
	/// Returns an instance of a tool with the specified tool id and key.
	/// </summary>
	/// <param name="toolID"></param>
	/// <param name="key"></param>
	/// <returns></returns>
	ToolBase CreateToolInstance( Guid toolID, string key );
}

/// <summary>
/// This interface is similar to the interface IToolBaseDesignerInfo in that it exposes elements
/// of the underlying tool of the same name. This interface is to expose IsSeparator from builtin
/// object wrapper tool.
/// </summary>
internal interface IToolWrapper
{
    IToolBaseDesignerInfo Tool
    {
        get;
    }

	bool IsSeparator
	{
		get;
	}
}

internal interface IListToolItemsCollectionDesignerInfo
{
	IListToolItemDesignerInfo Add( string key, string text, bool isChecked );

	void Clear( );

	IListToolItemDesignerInfo this[ string key ]
	{
		get;
	}
}

internal interface IOptionSetsCollectionDesignerInfo
{
	int Add( bool allowAllUp, string key );
}

internal interface IOptionSetsCollectionTypeEditorFormInfo
{
	object[] OptionSets
	{
		get;
	}

	int Add( bool allowAllUp, string key );

	System.ComponentModel.IComponent ComponentForPropertyGrid
	{
		get;
	}

	bool Exists( string key );

	bool GetInherited( object optionSet );

	string GetKey( object optionSet );

	void RemoveOptionSet( object optionSet );
}

internal interface IPopupMenuMetricsDesignerInfo
{
	System.Drawing.Size MenuExpandButton2003Size
	{
		get;
	}

	int MenuBorderThickness
	{
		get;
	}

	int MenuitemArrowAreaWidth
	{
		get;
	}

	int MenuItemBorderThickness
	{
		get;
	}

	int MenuitemImagePaddingLeft
	{
		get;
	}

	int MenuitemImagePaddingRight
	{
		get;
	}

	int MenuitemPaddingTopBottom
	{
		get;
	}

	int MenuitemTextPaddingLeft
	{
		get;
	}

	int PaddingAroundMenuitem
	{
		get;
	}
}

/// <summary>
/// Exposes some of the underlying PopupMenuToolDNF implementation details.
/// </summary>
internal interface IPopupMenuToolDesignerInfo : IPopupToolBaseDesignerInfo
{
    /// <summary>
    /// The underlying PopupMenuTool's ButtonTools collection.
    /// </summary>
	IToolsCollectionDesignerInfo Tools { get; }
}


/// <summary>
/// Exposes some of the underlying PopupToolBasedDNF implementation details.
/// </summary>
internal interface IPopupToolBaseDesignerInfo : IToolBaseDesignerInfo
{
	bool IsOpen { get; }

	IMenuAgentBaseDesignerInfo MenuAgent { get; }

    /// <summary>
    /// Closes the popup if any. This will invoke the popup's AgentBase.ClosePopup().
    /// </summary>
	void  ClosePopup( );

	bool IsSegmentedDropDownArrowStyle { get; }

	void RefreshDropDownContents( );
}

/// <summary>
/// Exposes some of the underlying PopupGalleryToolDNF implementation details.
/// </summary>
internal interface IPopupGalleryToolDesignerInfo : IPopupMenuToolDesignerInfo
{

	/// <summary>
	/// Gets the gallery tool's groups.
	/// </summary>
    IGalleryToolItemGroupCollectionDesignerInfo Groups 
    {
        get;
    }

	/// <summary>
	/// Gets the gallery tool's items.
	/// </summary>
    IGalleryToolItemCollectionDesignInfo Items 
    {
        get;
    }

	IGalleryToolItemGroupFilterCollectionDesignerInfo GroupFilters
	{
		get;
	}

	System.Collections.Generic.List<IGalleryToolItemGroupDesignerInfo> GetAllGroups( );
}

internal interface IToolbarsCollectionDesignerInfo
{
	/// <summary>
	/// Adds a toolbar to the collection
	/// </summary>
	int Add( IUltraToolbarDesignerInfo toolbar );

	/// <summary>
	/// Returns true if any of the toolbars in the collection have been created with the specified key parameter.
	/// </summary>
	bool Exists( string key );

	/// <summary>
	/// Removes the toolbar from the collection
	/// </summary>
	void Remove( IUltraToolbarDesignerInfo toolbar );

	/// <summary>
	/// Retrieves an enumerator for the collection
	/// </summary>
	IEnumerator<IUltraToolbarDesignerInfo> GetEnumerator( );
}

internal interface IToolsCollectionDesignerInfo : IToolsCollectionBaseDesignerInfo
{
	/// <summary>
	/// Adds a new tool specifying a key
	/// </summary>
	IToolBaseDesignerInfo AddTool( string key );

	/// <summary>
	/// Inserts the tool at the given index
	/// </summary>
	/// <param name="index">Position to insert the tool at</param>
	IToolBaseDesignerInfo InsertTool( int index, string key );

	/// <summary>
	/// Insert a range of tools given an array of keys. We don't insert separators.
	/// </summary>
	/// <param name="index">Position to insert the tools at. If -1 then tools are inserted at the
	/// end of the collection</param>
	/// <param name="keys">Array of keys of the tools to be inserted</param>
	void InsertToolRange( int index, string[] keys );
}

internal interface IToolsCollectionBaseDesignerInfo
{
	/// <summary>
	/// Appends an existing tool instance to the end of the collection
	/// </summary>
	void Add( IToolBaseDesignerInfo tool );

	/// <summary>
	/// Moves the specified tool to the new index.
	/// </summary>
	void ChangeIndexOf( IToolBaseDesignerInfo tool, int newIndex );

	int Count
	{
		get;
	}

	/// <summary>
	/// Returns true if a tool with the specified key exists in the collection.
	/// </summary>
	bool Exists( string key );

	/// <summary>
	/// Retrieves an enumerator for the collection
	/// </summary>
	System.Collections.Generic.IEnumerator<IToolBaseDesignerInfo> GetEnumerator();

    /// <summary>
    /// Returns the number of times the specified tool exists in this collection.
    /// </summary>
    /// <param name="tool">Instance of the tool being examined</param>
    int GetOccurrenceNumber( IToolBaseDesignerInfo tool );

	/// <summary>
	/// Returns the index of the tool with the specifed key
	/// </summary>
	/// <param name="key">Key of tool whose index should be returned</param>
	int IndexOf( string key );

	/// <summary>
	/// Returns the index of the tool with the specifed tool instance
	/// </summary>
	/// <param name="tool">Tool Instance</param>
	int IndexOf( IToolBaseDesignerInfo tool );

	/// <summary>
	/// Internal version of Insert that will set ensureUniqueKey to the specified value.
	/// </summary>
	int InternalInsertAt( IToolBaseDesignerInfo tool, int index, bool value );

	/// <summary>
	/// Indexer for the collection. Parameter identifies the tool instance by its key.
	/// </summary>
	/// <param name="key">Key of the tool instance. Tool instances with null keys can't be identified through this indexer - use the standard Item indexer instead</param>
	IToolBaseDesignerInfo this[ string key ] { get; }

	/// <summary>
	/// Gets the tool at the specified index.
	/// </summary>
	[ SuppressMessage( "Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes" ) ]
	IToolBaseDesignerInfo this[ int index ] { get; }

    /// <summary>
	/// Removes the given tool instance from this collection
    /// </summary>
    /// <param name="tool">The tool to remove from this collection.</param>
	void Remove( IToolBaseDesignerInfo tool );

	/// <summary>
	/// Returns the owner of the toolscollection which will be a ToolbarsManager or 
	/// MenuBar. If this tools collection is of type ToolbarsManager, this property
	/// will return the ToolbarsManager itself.
	/// </summary>
	object Owner { get; }

	IUltraToolbarsManagerDesignerInfo ToolbarsManager
	{
		get;
	}

	bool OwnerIsToolbar
	{
		get;
	}

	bool OwnerIsPopupMenu
	{
		get;
	}

	/// <summary>
	/// Calls OnSubObjectChanged in Tools collection's owner tool if the owner is
	/// a menu. Otherwise does nothing. This is used by the designer to refresh
	/// popupmenu's dropdown if its open when tools collection has changed somehow
	/// that can affect the popup menu dropdown area such as newly added tool.
	/// </summary>
	void RefreshOwnerDropDownContents( );

	/// <summary>
	/// Resets the customizations of the tools in the collection.
	/// </summary>
	void ResetCustomizations( );

	/// <summary>
	/// Returns whether the owner of the collection is the quick access toolbar.
	/// </summary>
	bool OwnerIsQuickAccessToolbar { get; }
}

internal interface ISharedPropsDesignerInfo : IToolPropsBaseDesignerInfo
{
	Shortcut CustomizedShortcut { get; set; }

	string CustomizerCaption { get; set; }

	string Category { get; set; }

	bool Enabled { get; set; }

	bool HasAppearancePropertyBeenSet( bool large, AppearancePropFlags requestedProp );

	bool IsShortcutCustomized { get; }

	void ResetCustomizedShortcut( );

	IToolBaseDesignerInfo RootTool { get; }

	Shortcut Shortcut { get; set; }

	bool ShowInCustomizer { get; set; }

	IEnumerable<IToolBaseDesignerInfo> ToolInstances{ get; }

	bool Visible { get; set; }
}

/// <summary>
/// Exposes some of the underlying ToolPropsBaseDNF implementation details.
/// </summary>
internal interface IToolPropsBaseDesignerInfo
{
	IToolAppearancesDesignerInfo AppearancesSmall { get; }

	IToolAppearancesDesignerInfo AppearancesLarge { get; }

	string Caption { get; set; }

	bool ShouldSerializeCaption( );

    /// <summary>
    /// Gets or sets the display style.
    /// </summary>
    ToolDisplayStyle DisplayStyle { get; set;} 
}

internal interface IToolAppearancesDesignerInfo
{
	object Appearance { get; }

	object GetAppearanceImage( );

	void SetAppearanceImage( object image );
}

[Flags]
internal enum MdiMergeState
{
	None = 0,

	// Tool instance has been "hidden" because a descendant of the root lineage property of this
	// tool instance has had its root lineage property changed to something else and that
	// descendant represents the tool instance that we need to use instead.
	// This is typically the case for child form menus or toolbars where this tool instance 
	// is a "hosting" tool of the child tool or a non-hosting tool instance for a non-child.
	//
	// Tool instance has been replaced by another instance in an mdi merge operation.
	// This can be for any one of the following reasons:
	// 1) the tool instance has an mdi child root lineage and the corresponding child form
	//    has a child menubuilder or a merging toolbar, but this instance is not
	//    itself a hosting child.
	// 2) the tool instance is a popup menu that has been replaced in an mdi
	//    merge by an instance of the same type that belongs to an active child form.
	// 3) the tool instance is a shared tool with an mdi root lineage and we are currently
	//    in mdi mode but either no child form is active or child form doesn't supply
	//    a tool of the same key
	// 4) the tool (EditorWithCombo, MdiWindowList or QuickAccessToolbarCustomizeButton)
	//    instance has been created to host child forms.
	// 
	HiddenByMdiMerge = 1,

	ReplacedByMdiMerge = 1 << 1 | HiddenByMdiMerge,

	// 1) the instance is EditorWithCombo tool that doesn't have a combo assigned to
	//    it AND it has a builtin mdiParentTool where only parent tool lineage was
	//    allowed and there is no form at the root lineage. This is so we can overcome
	//    a problem where when a designer adds an editor with combo for the
	//    mdi child specific settings, there will be both child and parent tools.
	//    Such parent tool instances should be hidden.
	// 2) the instance is of type QuickAccessToolbarCustomizeButton that has an mdi
	//    parent customize button root lineage on it. It will be invisible when there
	//    are no forms.
	//
	CreatedInstanceToHostChildTool = 1 << 2,

	// This flag is applied by the menu building process which ensures that
	// the MergeType.Default is identical with MergeType.Add when processing
	// the child menu with the top-level instance and with MergeType.Default
	// when processing a child menu with a non-top-level instance.
	// In all other cases, MergeType.Default is identical to MergeType.Replace.
	//
	ExistingParentReplacedByMdiChildMenu = 1 << 3,

	CreatedInstanceAndRootToHostChildMenu = 1 << 4,
}

#region IQuickAccessToolbarDesignerInfo

internal interface IQuickAccessToolbarDesignerInfo
{
	/// <summary>
	/// Returns a ToolsCollection containing those tools that should be displaced in the QAT dropdown
	/// menu.
	/// </summary>
	IToolsCollectionDesignerInfo ContextMenuTools { get; } 

    /// <summary>
    /// Returns an array of strings containing the keys of those tools that should be displayed in the 
	/// QAT dropdown menu.
    /// </summary>
	string[] ContextMenuToolKeys { get; set; }

	void VerifyChildElementsOfUltraToolbarsDockArea( );
}

#endregion // IQuickAccessToolbarDesignerInfo

#region IUltraToolbarBaseDesignerInfo

internal interface IUltraToolbarBaseDesignerInfo
{
	IToolsCollectionDesignerInfo Tools { get; }

	/// <summary>
	/// Gets the ToolbarsManager that contains the toolbar.
	/// </summary>
	IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }

	bool Inherited { get; }

	/// <summary>
	/// Invalidates the toolbar's UIElement.
	/// </summary>
	/// <param name="update">Indicates whether the underlying UI element should be refreshed.</param>
	void InvalidateUIElement( bool update );

	IUltraToolbarBaseDesignerInfo MainRootToolbar { get; }

	bool IsBumpedToolsToolbar
	{
		get;
	}

	bool IsAnyToolOpen
	{
		get;
	}

	string Key { get; }

	object OwningTaskPaneToolbar { get; }

	IPopupToolBaseDesignerInfo QuickCustomizeTool { get; }

	void RefreshDockAreaContents( );

	IUltraToolbarDesignerInfo UnderlyingToolbar { get; }

	void VerifyCanBeModified( );

	bool VisibleResolved { get; }

	void BeginSubObjectPropertyChangeNotification(System.Enum[] propertyIds, System.Action<System.Enum, object> action);

	void EndSubObjectPropertyChangeNotification();
}

#endregion // IUltraToolbarBaseDesignerInfo

#region IUltraToolbarDesignerInfo

internal interface IUltraToolbarDesignerInfo : IUltraToolbarBaseDesignerInfo
{
	/// <summary>
	/// Indicates whether the toolbar can be modified.
	/// </summary>
	bool CanBeModified
	{
		get;
	}

	object ToolbarForPropertyGrid
	{
		get;
	}

	IToolbarsCollectionDesignerInfo ParentCollection
	{
		get;
	}

	IToolbarSettingsResolvedDesignerInfo SettingsResolved { get; }

    /// <summary>
    /// Determines whether or not a toolbar is hidden as a result of being an MDI child tool.
    /// </summary>
	bool IsHiddenByMdiMerge { get;  }

	/// <summary>
	/// Determines whether this toolbar is acting as an mdi merge toolbar.
	/// </summary>
	bool IsMdiMergeToolbar { get; }

	bool IsStockToolbar { get; }

	bool IsMainMenuBar { get; set; }

	DockedPosition DockedPosition { get; set; }

	/// <summary>
	/// Indicates whether this toolbar is shown in the toolbar list.
	/// </summary>
	bool ShowInToolbarList
	{
		get;
	}

	string Text
	{
		get;
		set;
	}

	bool Visible
	{
		get;
	}

	void ResetState( );

	/// <summary>
	/// Directly sets the Visible property. If bypassDockUpdateForMergedToolbars is specified
	/// then doesn't perform extra processing of not updating the dock position.
	/// </summary>
	void InternalSetVisible( bool newVisibleValue, bool bypassDockUpdateForMergedToolbars );
}

#endregion // IUltraToolbarDesignerInfo

#region IRibbonCustomizationProvider

/// <summary>
/// Provides the customization UI for the ribbon and the quick access toolbar.
/// </summary>
public interface IRibbonCustomizationProvider
{
    /// <summary>
    /// Whether the ribbon customization UI should be shown to the end-user.
    /// </summary>
	bool AllowRibbonCustomizationResolved { get; }

    /// <summary>
    /// Whether the QAT customization UI should be shown to the end-user.
    /// </summary>
	bool AllowQATCustomizationResolved { get; }

    /// <summary>
    /// Called when the UI for either ribbon customization or QAT customization 
    /// should be displayed. Return DialogResult.OK to allow customization. Return
    /// DialogResult.Cancel to cancel customization.
    /// </summary>
    /// <param name="manager">The UltraToolbarsManager that will be customized.</param>
    /// <param name="customizationType">The ribbon customization UI to be displayed.</param>
    /// <returns></returns>
    DialogResult ShowCustomizationDialog( UltraToolbarsManager manager, RibbonCustomizationType customizationType );
}

#endregion // IRibbonCustomizationProvider

#region StatusFlags

[System.Flags]
internal enum PopupItemInfo
{
	/// <summary>
	/// Normal state (not selected, not active, etc).
	/// </summary>
	Normal = 0x0000,

	/// <summary>
	/// Indicates the item is active (mouse is inside the item and the window is activated).
	/// </summary>
	Active = 0x0001,

	/// <summary>
	/// Indicates the item is selected.
	/// </summary>
	Selected = 0x0002,

	/// <summary>
	/// The item is a header item from a label menu.
	/// </summary>
	LabelHeader = 0x0004,

	/// <summary>
	/// Indicates that the popup menu is a custom history menu.
	/// </summary>
	/// <remarks>
	/// <p class="body">The PopupItemUIElement for the popup may check this flag to determine if it 
	/// should use a type of UIElement other than TextUIElement as its child element.</p>
	/// </remarks>
	/// <seealso cref="LabelHeader"/>
	NavigationMenuItem = 0x0008,

	/// <summary>
	/// Used internally to note that the item represents the "Back" option in the custom history 
	/// menu.
	/// </summary>
	NavigationMenuItemBack = 0x0010,

	/// <summary>
	/// Used internally to note that the item represents the "Forward" option in the custom history 
	/// menu.
	/// </summary>
	NavigationMenuItemForward = 0x0020,
}

#endregion StatusFlags

internal enum KeyTipActivationResult
{
	Succeeded,
	Failed,
	Delay
}

#region NavigationAction

internal enum NavigationAction
{
	Up,
	Down,
	Left,
	Right,
	PageDown,
	PageUp,
	Home,
	End
}

#endregion NavigationAction

#region NavigationSource

/// <summary>
/// Data type specifying where the navigation item is from.
/// </summary>
/// <seealso cref="NavigationToolbarMenuItemType"/>
/// <seealso cref="NavigationToolbarButtonType"/>
/// <seealso cref="NavigationButtonStyle"/>
public enum NavigationSource
{
	/// <summary>
	/// Specifies that the navigation through the history stack was explicitly invoked through code.
	/// </summary>
	Manual = 0,

	/// <summary>
	/// Specifies that the user has invoked the Back button to navigate through the history stack.
	/// </summary>
	BackButton = 1,

	/// <summary>
	/// Specifies that the user has invoked the Forward button to navigate through the history stack.
	/// </summary>
	ForwardButton = 2,

	/// <summary>
	/// Specifies that the user invoked the drop down list to navigate through the history stack.
	/// </summary>
	DropDownList = 3
}

#endregion NavigationSource

#region NavigationButtonStyle

/// <summary>
/// Enumeration used to determine which buttons are displayed.
/// </summary>
public enum NavigationButtonStyle
{
	/// <summary>
    /// Default value. This setting causes the navigation menu defaults to the Linear navigation mode where the 
	/// resolved navigation backward and forward buttons will be visible while the navigation dropdown 
	/// button (Recent History) will be hidden.
	/// </summary>
	Default = 0,
	
	/// <summary>
	/// Hides all of the internal buttons (Backward, Forward, and Recent History) that are a part of the navigation 
	/// toolbar command button.
	/// </summary>
	None = 1,

	/// <summary>
	/// Displays the Back and Forward buttons of the navigation toolbar command button. 
	/// </summary>
	/// <remarks>The Recent History button, which displays the navigation dropdown list, remains hidden.</remarks>
    Linear = 2,

	/// <summary>
	/// Displays all of the buttons of the navigation tool: Back, Forward, and Recent History. 
	/// </summary>
	/// <remarks>The Recent History button, which displays the navigation dropdown list, is visible.</remarks>
	History = 3
}

#endregion NavigationButtonStyle

#region NavigationToolbarButtonType

/// <summary>
/// Identifies the button of the navigation toolbar that invoked the navigation.
/// </summary>
public enum NavigationToolbarButtonType
{
	/// <summary>
    /// Specifies that the Back tool will be invoked to perform backward navigation.
	/// </summary>
	Back = 0,
	
	/// <summary>
	/// Specifies that the Forward tool will be invoked to perform forward navigation.
	/// </summary>
	Forward = 1,

	/// <summary>
    /// Specifies that the context menu of the navigation dropdown list will be invoked to perform history caption command processing.
	/// </summary>
	RecentHistory = 2
}

#endregion NavigationToolbarButtonType

#region NavigationToolbarMenuItemType

internal enum NavigationToolbarMenuItemType
{
	Back = 0,
	Current = 1,
	Forward = 2
}

#endregion NavigationToolbarMenuItemType

#region MdiWindowListCommandDisplayStyle

/// <summary>
/// Specifies how the ToolbarsManager can display the commands to arrange and select mdi child forms.
/// </summary>
public enum MdiWindowListCommandDisplayStyle
{
	/// <summary>
	/// Doesn't provide commands to manage child forms.
	/// </summary>
	Hide = 0,

	/// <summary>
	/// Adds Arrange and list of child forms commands to the end of the Window group
	/// of an mdi parent form.
	/// </summary>
	DisplayOnMenu = 1,

	/// <summary>
	/// Provides a MdiWindowDialogButton tool that can be used to display a modeless dialog box
	/// that contains controls for managing child forms.
	/// </summary>
	DisplayOnDialog = 2,

	/// <summary>
    /// Causes the ToolbarsManager to add a built-in tool to the end of the Window group
	/// of an mdi parent form as well as a MdiWindowDialogButton tool.
	/// </summary>
	DisplayOnMenuAndDialog = 3
}

#endregion MdiWindowListCommandDisplayStyle

#region MenuAnimationStyle

/// <summary>
/// Used to specify the animation to play when showing popup menus.
/// </summary>
public enum MenuAnimationStyle
{
	/// <summary>
	/// Don't animate the popup menu. The popup menu will be drawn
	/// without any animation.
	/// </summary>
    [ LocalizedDescription( "EN_MenuAnimationStyle_None" ) ]
	None = 0,

	/// <summary>
	/// Play a random animation. The animation to play will be selected when
	/// drawing the popup menu.
	/// </summary>
	[ LocalizedDescription( "EN_MenuAnimationStyle_Random" ) ]
	Random = 1,

	/// <summary>
	/// The popup menu will be animated so that it looks like its sliding open.
	/// To open the menu, the top and bottom edge of the popup lower themselves.
	/// </summary>
	[ LocalizedDescription( "EN_MenuAnimationStyle_Unfold" ) ]
	Unfold = 2,

	/// <summary>
	/// The popup menu will be animated so that it looks like its sliding into
	/// view. This animation makes the popup menu look like its sliding down
	/// from its top while the bottom pushes into view.
	/// </summary>
	[ LocalizedDescription( "EN_MenuAnimationStyle_Slide" ) ]
	Slide = 3,

	/// <summary>
	/// The popup menu will be animated so that it appears to fade in.
	/// </summary>
	[ LocalizedDescription( "EN_MenuAnimationStyle_Fade" ) ]
	Fade = 4
}

#endregion MenuAnimationStyle

#region MenuMergeType

/// <summary>
/// Used to indicate how tools of type <see cref="MdiMergeableMenuTool"/> merge with their counterparts on the parent menu.
/// </summary>
public enum MenuMergeType
{
	/// <summary>
	/// The tool has the same behavior as Add.
	/// </summary>
	Default = 0,

	/// <summary>
	/// Adds the tool after the <see cref="UltraToolbarsManager.MdiMergeOptions"/> <see cref="MdiMergeOptions.IndexOfMergePoint"/>.
	/// </summary>
	Add = 1,

	/// <summary>
	/// Merges merge-able popup menu tools on the child form over top of similar menu and toolbarbase tools on the parent form.
	/// </summary>
	MergeItems = 2,

	/// <summary>
	/// Removes the tool from the parent form.
	/// </summary>
	Remove = 3,

	/// <summary>
	/// Replaces popup menu on the parent form with a like tool from
	/// the child form.
	/// </summary>
	Replace = 4
}

#endregion MenuMergeType

#region PopupStyle

/// <summary>
/// Specifies how a popup is displayed.
/// </summary>
public enum PopupStyle
{
	/// <summary>
	/// Default value.
	/// </summary>
	Default = 0,

	/// <summary>
	/// The popup is displayed as a menu.
	/// </summary>
	Menu = 1,

	/// <summary>
	/// The popup is displayed as a toolbar.
	/// </summary>
	Toolbar = 2
}

#endregion PopupStyle

#region ProgressBarToolStyle

/// <summary>
/// Specifies the style of a progress bar tool.
/// </summary>
public enum ProgressBarToolStyle
{
	/// <summary>
	/// Default value.
	/// </summary>
	Default = -1,

	/// <summary>
	/// The progress bar is drawn using the system style.
	/// </summary>
	System = 0,

	/// <summary>
	/// The progress bar is drawn as a continuous bar.
	/// </summary>
	Continuous = 1,

	/// <summary>
	/// The progress bar is drawn as segments.
	/// </summary>
	Segmented = 2,

	/// <summary>
	/// The progress bar is drawn as segments, the last of which may be partially filled.
	/// </summary>
	SegmentedPartial = 3
}

#endregion ProgressBarToolStyle

#region MiniToolbar interfaces / enums
/// <summary>
/// Determines when the mini toolbar should be shown.
/// </summary>
public enum MiniToolbarAutoShow
{
    /// <summary>
    /// No mini toolbar will be shown unless explicitly done.
    /// </summary>
    Never = 0,

    /// <summary>
    /// The mini toolbar will be shown on right-click.
    /// </summary>
    OnContextMenuClick = 1,
}
#endregion MiniToolbar interfaces / enums

#region ToolbarsManager EventManager

internal interface IToolbarsEventManagerDesignerInfo 
{
	/// <summary>
	/// Determines if an event is enabled (cause the event to fire).
	/// Returns true if enabled, false otherwise.
	/// </summary>
	bool IsEnabled( ToolbarEventIds eventid );

	/// <summary>
	/// Sets whether or not an event is enabled.
	/// </summary>
    /// <param name="eventid">The event to control.</param>
    /// <param name="enabled">True to enable, false otherwise.</param>
	void SetEnabled( ToolbarEventIds eventid, bool enabled );
}

#endregion ToolbarsManager EventManager

#region IUltraToolbarsManagerDesignerInfo interface

internal interface IUltraToolbarsManagerDesigner : IDesigner
{
	bool IsInheritedReadOnly { get; }

	DialogResult ShowDialogInternal( Form form, IWin32Window owner );

	void ShowNewToolbarDialog( );

	void VerifyDesignModeState( );
}

internal interface IUltraToolbarsManagerDesignerInfo : System.ComponentModel.IComponent
{
	DefaultableBoolean AlwaysShowMenusExpanded { get; set; }

	bool AlwaysShowMenusExpandedResolved { get; }

	void BeginUpdate( );

	bool CanCustomizerAffectRibbon { get; }

	System.ComponentModel.IComponent ComponentForPropertyGrid { get; }

	bool ComponentRoleEnabled { get; }

	string ComponentRoleStyleSetNameResolved { get; }

	IButtonToolDesignerInfo CreateNewButtonTool( string key );

	IComboBoxToolDesignerInfo CreateNewComboBoxTool( string key );

	IListToolDesignerInfo CreateNewListTool( string key );

	IPopupMenuToolDesignerInfo CreateNewPopupMenuTool( string key );

	IUltraToolbarDesignerInfo CreateNewToolbar( string key );

	IUltraToolbarDesignerInfo CreateNewUltraTaskPaneToolbar( string key );

	IToolBaseDesignerInfo CreateToolInstance( IToolDefinition toolDefinition, string key );

	IToolbarCustomizer CustomizeDialog { get; }

	bool CustomizeDialogHasCapture { get; }

	bool Customizing { get; }

	void DirtyAllElements( );

	IWin32Window DockWithinContainer { get; }

	void DragToolCancelled( );

	void EndUpdate( );

	bool EnforceOffice2007Resolution { get; }

	void EnterCustomizeMode( InPlaceCustomizerBase inPlaceCustomizerBase );

	IToolbarsEventManagerDesignerInfo EventManager { get; }

	void ExitCustomizeMode( IToolbarCustomizer dlg );

	void FireEvent( ToolbarEventIds id, EventArgs e );

	MainMenu FormMainMenu { get; }

	ToolBar[] FormToolbarControls { get; }

	int FloatingToolbarFadeDelay { get; set; }

	GdiDrawStringFlags GdiDrawStringFlags { get; }

	System.Drawing.Image GetArrowBitmap1( bool upArrow );

	System.Drawing.Image GetArrowBitmap2( ArrowUIElement.ArrowOrientation arrowOrientation, ArrowUIElement.ArrowSize arrowSize );

	object GetComponentRoleProperty( string propertyName );

	System.Drawing.Image GetDefaultButtonBitmap( );

	Control GetDialogOwner( );

	Control[] GetDockAreas( );

	Infragistics.Win.AppStyling.ResolutionOrderInfo GetResolutionOrder( );

	IUltraToolbarBaseDesignerInfo GetToolbarBaseDesignerInfo( object toolbarBaseProxy );

	IUltraToolbarDesignerInfo GetToolbarDesignerInfo( object toolbarProxy );

	IToolBaseDesignerInfo GetToolBaseDesignerInfo( object toolbaseProxy );

	IToolDefinition GetToolDefinition( Guid toolId );

	IEnumerable<IToolDefinition> GetToolDefinitions( );

	bool GetToolEditorImage( IToolBaseDesignerInfo tool, System.Drawing.Size editorElementSize, out System.Drawing.Image editorImage );

	System.Drawing.Size GetToolImageSize( IToolBaseDesignerInfo tool );

	System.Collections.ICollection GetControlContainerControls( IToolBaseDesignerInfo tool );

	bool GetTransparentColorMap( object image, bool toolbar, DefaultableBoolean smallImageList, out System.Drawing.Color oldColor, out System.Drawing.Color newColor );

	ImageList ImageListLargeResolved { get; }

	ImageList ImageListSmallResolved { get; }

	System.Drawing.Size ImageSizeLargeResolved { get; }

	System.Drawing.Size ImageSizeSmallResolved { get; }

	System.Drawing.Color ImageTransparentColorResolved { get; }

	void ImportMainMenu( );

	void ImportToolbarControls( );

	bool IsCustomizeOptionEnabled( RuntimeCustomizationOptions option );

	bool IsDesignMode { get; }

	bool IsInherited { get; }

	bool IsNetCoreDesigner { get; }

	bool IsNonOffice2000Style { get; }

	void LoadFromBinary( System.IO.Stream stream );

	void LoadFromXml( System.IO.Stream stream );

	int LoadVersion { get; }

	System.Drawing.Size MeasureString( ref AppearanceData appearance, System.Drawing.Font baseFont, string stringToMeasure );

	MenuAnimationStyle MenuAnimationStyle { get; set; }

	IToolsCollectionBaseDesignerInfo MergedTools { get; }

	MicrosoftColorTable MSColors { get; }

	IPopupMenuMetricsDesignerInfo Metrics { get; }

	MiniToolbarDesigner MiniToolbarDesigner { get; }

	void OnCustomizeDialogMouseDown( MouseEventArgs e );

	void OnCustomizeDialogMouseUp( MouseEventArgs e );

	void OnCustomizeDialogMouseMove( MouseEventArgs e );

	void OnDragToolBegin( IToolBaseDesignerInfo tool );

	IOptionSetsCollectionDesignerInfo OptionSets { get; }

	IPopupManagerDesignerInfo PopupManager { get; }

	IRibbonDesignerInfo Ribbon { get; }

	void SaveAsBinary( System.IO.Stream stream, bool saveCustomizations );

	void SaveAsXml( System.IO.Stream stream, bool saveCustomizations );

	bool ShowBuiltInToolTypesInCustomizer { get; }

	bool ShowFontNamesInFont { get; set; }

	int ShowFullMenusDelay { get; set; }

	bool ShowShortcutsInToolTips { get; set; }

	bool ShowToolTips { get; set; }

	ToolbarStyle StyleResolved { get; }

	bool SupportsOffice2007ViewStyle { get; }

	bool SupportsSoap { get; }

	IUltraToolbarBaseDesignerInfo ToolbarBeingDragged { get; }

	IToolBaseDesignerInfo ToolBeingDragged { get; }

	IToolBaseDesignerInfo ToolBeingResized { get; }

	IToolbarsCollectionDesignerInfo Toolbars { get; }

	IToolBaseDesignerInfo ToolBeingCustomized { get; set; }

	IToolsCollectionBaseDesignerInfo Tools { get; }

	bool UseLargeImagesOnMenu { get; set; }

	bool UseLargeImagesOnToolbar { get; set; }
}

#endregion

#region IPopupManagerDesignerInfo

internal interface IPopupManagerDesignerInfo
{
	void CloseAllPopups( );	
}

#endregion // IPopupManagerDesignerInfo

#region MultiMonitorDropDownBehavior

/// <summary>
/// Enumeration used to determine how popups will act if the location where they are
/// dropping down is not completely visible on the current screen.
/// </summary>
public enum MultiMonitorDropDownBehavior
{
    /// <summary>
    /// When using a primary/secondary display configuration, this behaves like the EON version.
    /// When multiple secondary monitors are used:
    /// If no monitor has enough size for the full popup and the monitor containing the dropdown
    /// is not the primary monitor, it will shift to be completely visible on the monitor that 
    /// displays the dropdown.
    /// If no monitor has enough size for the full popup and the monitor containing the dropdown
    /// is the primary monitor, it will choose the closest independant secondary monitor to 
    /// the parent menu and shift it to be completely visible on that monitor.
    /// </summary>
    ShiftToMonitorWithExclusionRect = 0,

    /// <summary>
    /// This behavior is consistent with that provided by VS2005.
    /// Tries to shift the popup into the visible area of the current monitor (the one with the cursor position) 
    /// if the popup doesn't fit. Otherwise it looks for a monitor with enough visible area to display the popup 
    /// and shifts it so that it completely falls within that monitor.
    /// If the popup is too big to display within the current monitor or between the edges of any monitors, it 
    /// is sized to fit within the current monitor.
    /// </summary>
    ShiftToMonitorWithCursor = 1,

    /// <summary>
    /// If the popup is too large to fit in the current monitor the popup will display move or 
    /// resize itself to be completely visible in the current monitor.
    /// </summary>
    UseMonitorWithCursor = 2,

	/// <summary>
	/// AutoPositioning behavior as seen in Visual Studio 2010.
	/// </summary>
	UseMonitorWithLargerDropRectPortion = 3,

	/// <summary>
    /// The popup will not attempt to shift itself to be completely visible. This is the
    /// same behavior as theEON version.
    /// </summary>
    None = 4,

    /// <summary>
	/// Follows the WindowsSystem setting where in VS2005 it will be ShiftToMonitorWithCursor
	/// and on all other platforms it will default to UseMonitorWithCursor.
    /// </summary>
    Default = 5
}

#endregion MultiMonitorDropDownBehavior

/// <summary>
/// Used to specify how the item of parent menu tools are cascadable and what happens when the item is invoked.
/// </summary>
public enum ItemStyle
{
    /// <summary>
    /// The item is a plain button (like an item in VS2005).
    /// </summary>
	Button = 0,

	/// <summary>
	/// The item is a button that also supports radio grouping functinality (like a menu item in Excel 2007).
	/// </summary>
	StateButton = 1,
}

/// <summary>
/// Enum to determine how the style of the label tool when shown in the pop-up menu.
/// </summary>
public enum LabelMenuDisplayStyle
{
	/// <summary>
	/// Default value of the label menu display style.
	/// </summary>
	Default = 0,

	/// <summary>
	/// The label menu style only accepts a string that is displayed with respect to the selected menu background.
	/// </summary>
	Standard = 1,

	/// <summary>
	/// The label menu style will display the label menu in the same style as that of Visual Studio IntelliSense header.
	/// </summary>
	Header = 2
}

	/// <summary>
	/// Marks a component as a toolbars manager.
	/// </summary>
	public interface IToolbarsManager
	{
	}

	/// <summary>
	/// The designer's view of a button tool (see IUltraToolbarsManagerDesignerInfo.CreateNewButtonTool).
	/// </summary>
	internal interface IButtonToolDesignerInfo : IToolBaseDesignerInfo
	{
	}

	/// <summary>
	/// The designer's view of the place holder tool that stands where a new tool is inserted.
	/// </summary>
	internal interface INewToolPlaceHolderToolDesignerInfo : IToolBaseDesignerInfo
	{
	}

	/// <summary>
	/// The designer's view of a menu agent; callers cast it back to the agent class they need.
	/// </summary>
	internal interface IMenuAgentBaseDesignerInfo
	{
	}
}
