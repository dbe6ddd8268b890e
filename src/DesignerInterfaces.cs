/*
 * Declares internal interfaces that give narrow views of application menu, ribbon, combo box,
 * list, gallery and tool-instance objects without depending on their concrete classes. Several of
 * them link upward: the application menu area leads to its menu, the menu to its ribbon, and the
 * gallery key collections to their gallery tool and toolbars manager. The gallery key collections
 * add and remove entries by string key but hand them back as designer-info objects.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal interface IApplicationMenuAreaDesignerInfo
    {
        IApplicationMenuDesignerInfo ApplicationMenu { get; }

        IApplicationMenuAreaSettingsResolvedDesignerInfo SettingsResolved { get; }
    }

    internal interface IApplicationMenuAreaSettingsResolvedDesignerInfo
    {
        bool ShowIconAreaResolved { get; }
    }

    internal interface IApplicationMenuDesignerInfo
    {
        IRibbonDesignerInfo Ribbon { get; }

        void RefreshDropDownContents();
    }

    internal interface IComboBoxToolDesignerInfo : IToolBaseDesignerInfo
    {
        void AddValueListItem(object dataValue);

        void ClearValueListItems();

        object Value { get; set; }
    }

    internal interface IContextualTabGroupDesignerInfo
    {
        void InvalidateCaption();
    }

    internal interface IControlContainerExtraSharedProps
    {
        Control Control { get; set; }

        bool SyncControlWithName(bool allowUpdateControlName);
    }

    /// <summary>
    /// Only GetEnumerator is exposed, without implementing IEnumerable&lt;T&gt;. foreach still
    /// works because C# binds foreach to a GetEnumerator method by pattern, but LINQ methods and
    /// APIs that require IEnumerable&lt;T&gt; do not accept it.
    /// </summary>
    internal interface IGalleryToolItemCollectionDesignInfo
    {
        IEnumerator<IGalleryToolItemDesignerInfo> GetEnumerator();
    }

    internal interface IGalleryToolItemDesignerInfo
    {
        string Key { get; }
    }

    internal interface IGalleryToolItemGroupCollectionDesignerInfo
    {
        IEnumerator<IGalleryToolItemGroupDesignerInfo> GetEnumerator();
    }

    internal interface IGalleryToolItemGroupDesignerInfo
    {
        IGalleryToolItemKeysCollectionDesignerInfo Items { get; }

        string Key { get; }
    }

    internal interface IGalleryToolItemGroupFilterCollectionDesignerInfo
    {
        IEnumerator<IGalleryToolItemGroupFilterDesignerInfo> GetEnumerator();
    }

    internal interface IGalleryToolItemGroupFilterDesignerInfo
    {
        IGalleryToolItemGroupKeysCollectionDesignerInfo Groups { get; }
    }

    /// <summary>
    /// Writes go by key and reads go by object: Add, Insert and Remove take a group key string,
    /// while the indexer, the enumerator and IndexOf deal in group objects. A loop over positions
    /// therefore runs from 0 to Count - 1 through the indexer.
    /// </summary>
    internal interface IGalleryToolItemGroupKeysCollectionDesignerInfo
    {
        void Add(string key);

        void AddRange(string[] keys);

        void Clear();

        int Count { get; }

        IPopupGalleryToolDesignerInfo GalleryTool { get; }

        IEnumerator<IGalleryToolItemGroupDesignerInfo> GetEnumerator();

        int IndexOf(IGalleryToolItemGroupDesignerInfo group);

        void Insert(int index, string key);

        void Remove(string key);

        void RemoveAt(int index);

        IGalleryToolItemGroupDesignerInfo this[int index] { get; }

        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }
    }

    internal interface IGalleryToolItemKeysCollectionDesignerInfo
    {
        void Add(string key);

        void AddRange(string[] keys);

        void Clear();

        int Count { get; }

        IPopupGalleryToolDesignerInfo GalleryTool { get; }

        IEnumerator<IGalleryToolItemDesignerInfo> GetEnumerator();

        int IndexOf(IGalleryToolItemDesignerInfo item);

        void Insert(int index, string key);

        void Remove(string key);

        void RemoveAt(int index);

        IGalleryToolItemDesignerInfo this[int index] { get; }

        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }
    }

    /// <summary>
    /// Adds per-instance settings such as ButtonGroup, ribbon sizes and RecentlyUsed to the base
    /// tool props. ShouldSerializeButtonGroup follows the ShouldSerialize naming pattern that
    /// Windows Forms design-time serialization checks before writing a property.
    /// </summary>
    internal interface IInstancePropsDesignerInfo : IToolPropsBaseDesignerInfo
    {
        string ButtonGroup { get; set; }

        bool IsFirstInGroup { get; set; }

        RibbonToolSize MinimumSizeOnRibbon { get; set; }

        RibbonToolSize PreferredSizeOnRibbon { get; set; }

        bool RecentlyUsed { get; set; }

        bool ShouldSerializeButtonGroup();
    }

    internal interface IListToolDesignerInfo : IToolBaseDesignerInfo
    {
        IListToolItemsCollectionDesignerInfo ListToolItems { get; }

        IListToolItemDesignerInfo SelectedItem { get; }

        /// <summary>
        /// SelectedItem is read-only here, so the selection is changed through the settable
        /// SelectedItemIndex.
        /// </summary>
        int SelectedItemIndex { get; set; }
    }

    internal interface IListToolItemDesignerInfo
    {
        int Index { get; }

        object Tag { get; set; }
    }
}
