/*
 * Holds string constants that name product versions and the features introduced under them. Each
 * Version_ constant is a major.minor string and is followed by the FeatureName_ and
 * SubFeatureName_ constants listed under it. That grouping exists only as position in the source:
 * nothing in the class links a feature to its version. Being const, every value is substituted
 * into each place that uses it when that code is compiled, and the class holds no state or
 * methods.
 */
namespace Infragistics
{
    internal static class FeatureInfo
    {
        /// <summary>
        /// Version strings compare as text, not as numbers: ordinally "10.1" sorts before "9.2"
        /// because the character '1' is lower than '9'. Ordering them by version needs parsing, for
        /// example with System.Version.
        /// </summary>
        internal const string Version_9_2 = "9.2";
        internal const string FeatureName_ColumnMovingIndicators = "ColumnMovingIndicators";
        internal const string FeatureName_ControlContainerEditor = "ControlContainerEditor";
        internal const string FeatureName_RowSelectorStateSpecificImages = "RowSelectorStateSpecificImages";
        internal const string FeatureName_UltraTilePanel = "UltraTilePanel";
        internal const string FeatureName_UltraTimeLineView = "UltraTimeLineView";
        internal const string FeatureName_CellActiveAppearance = "CellActiveAppearance";

        internal const string Version_10_1 = "10.1";
        internal const string FeatureName_AutoSuggestFilterMode = "AutoSuggestFilterMode";
        internal const string FeatureName_UltraGanttView = "UltraGanttView";
        internal const string FeatureName_UltraSplitter = "UltraSplitter";
        internal const string FeatureName_ActivityIndicator = "ActivityIndicator";
        internal const string FeatureName_UltraMessageBox = "UltraMessageBox";
        /// <summary>
        /// This sub-feature's value has no parent prefix, unlike
        /// SubFeatureName_GanttViewCustomColumns_Sorting, whose value repeats its parent feature's
        /// text. Only the constant name ties it to UltraGanttView.
        /// </summary>
        internal const string SubFeatureName_UltraGanttView_TaskSettings = "TaskSettings";

        internal const string Version_10_2 = "10.2";
        /// <summary>
        /// The value repeats the constant name without its FeatureName_ prefix, a pattern many
        /// entries here follow.
        /// </summary>
        internal const string FeatureName_UltraGanttView_TaskWorkingHourMode = "UltraGanttView_TaskWorkingHourMode";
        internal const string FeatureName_UltraFormManager = "UltraGridWordWriter";
        internal const string FeatureName_RuntimeDialogRestyling = "RuntimeDialogRestyling";
        internal const string FeatureName_TimeSpanEditor = "TimeSpanEditor";

        internal const string Version_10_3 = "10.3";
        internal const string FeatureName_Office2010BackStage = "Office2010BackStage";
        internal const string FeatureName_Editors_WindowsMessages = "Editors_WindowsMessages";
        internal const string FeatureName_Office2010Ribbon = "Office2010Ribbon";

        /// <summary>
        /// FeatureName_IGWord and FeatureName_IGWordDOM differ only by a suffix, so a prefix or
        /// contains test on "IGWord" would match both values.
        /// </summary>
        internal const string Version_11_1 = "11.1";
        internal const string FeatureName_IGWord = "IGWord";
        internal const string FeatureName_WinGridWordWriter = "WinGridWordWriter";
        internal const string FeatureName_RibbonCustomizaton = "RibbonCustomization";
        internal const string FeatureName_FormattedTextWordWriter = "FormattedTextWordWriter";
        internal const string FeatureName_IGWordDOM = "IGWordDOM";

        internal const string Version_11_2 = "11.2";
        /// <summary>
        /// From here on several values contain spaces. The exact text, spaces and capitals
        /// included, is what is stored, so code comparing against these strings needs the constant
        /// rather than a retyped literal.
        /// </summary>
        internal const string FeatureName_WinGridAsynchronousExporting = "WinGrid Asynchronous Exporting";
        internal const string FeatureName_ExcelAdditions = "ExcelAdditions";
        internal const string FeatureName_GanttViewCustomColumns = "GanttView Custom Columns";
        internal const string FeatureName_ExcelShapesSupport = "ExcelShapesSupport";
        internal const string FeatureName_IGGrammar = "IGGrammar";
        /// <summary>
        /// The value is the full text of FeatureName_GanttViewCustomColumns followed by " Sorting".
        /// </summary>
        internal const string SubFeatureName_GanttViewCustomColumns_Sorting = "GanttView Custom Columns Sorting";

        internal const string Version_12_1 = "12.1";
        /// <summary>
        /// A value cannot be worked out from its constant name: this one holds "UltraGanttView
        /// Printing" rather than anything built from GanttViewPrinting.
        /// </summary>
        internal const string FeatureName_GanttViewPrinting = "UltraGanttView Printing";
        internal const string FeatureName_WinGridExternalSummaryCalculations = "WinGrid External Summary Calculations";
        internal const string FeatureName_ExcelTables = "ExcelTables";
        internal const string FeatureName_ExcelCellFormats = "ExcelCellFormats";
        internal const string FeatureName_ExcelGetCellByName = "ExcelGetCellByName";
        internal const string FeatureName_WinGridEmptyMessage = "WinGrid Empty Message";
        internal const string FeatureName_WinGridExternalFiltering = "WinGrid External Filtering";

        internal const string Version_12_2 = "12.2";
        /// <summary>
        /// The value is a whole phrase with spaces and capitals, stored exactly as written.
        /// </summary>
        internal const string FeatureName_SetScrollBarHeightAndWidthImplementation = "Set ScrollBar Height and Width Implementation";

        internal const string Version_13_1 = "13.1";
        internal const string FeatureName_TouchSupport = "Touch Support";
        /// <summary>
        /// Two sub-features sit under FeatureName_TouchSupport. Like
        /// SubFeatureName_UltraGanttView_TaskSettings, their values do not repeat the parent's
        /// text.
        /// </summary>
        internal const string SubFeatureName_TouchSupport_WindowsTouchFriendlyMetrics = "Touch Friendly Metrics";
        internal const string SubFeatureName_TouchSupport_Panning = "Panning";
        internal const string FeatureName_WinGridGroupByRowHotTracking = "WinGrid GroupByRow HotTracking";
        internal const string FeatureName_WinGridEmptyRowAlternateAppearance = "WinGrid EmptyRow Alternate Appearance";
        internal const string FeatureName_GanttView_TimelineTaskPositioning = "GanttView_TimelineTaskPositioning";
        internal const string FeatureName_DayView_ScrollableAllDayEventArea = "DayView_ScrollableAllDayEventArea";
        internal const string FeatureName_DesktopAlertOpenWindows = "DesktopAlert Open Windows";
        internal const string FeatureName_WinGrid_DataErrorInfo = "WinGrid_DataErrorInfo";
        internal const string FeatureName_ValueList_AutoSuggestHighlightAppearance = "ValueList_AutoSuggestHighlightAppearance";
        internal const string FeatureName_Label_AutoEllipsis = "Label AutoEllipsis";

        internal const string Version_13_2 = "13.2";
        internal const string FeatureName_UltraRadialMenu = "UltraRadialMenu";
        internal const string FeatureName_UltraLiveTileView = "UltraLiveTileView";
        /// <summary>
        /// The value "Office 2013" has no text matching the Ribbon part of the constant name, so
        /// searching the values for "Ribbon" finds FeatureName_TouchRibbon but not this entry.
        /// </summary>
        internal const string FeatureName_Office2013Ribbon = "Office 2013";
        internal const string FeatureName_WinScrollBar_ScrollTips = "WinScrollBar_ScrollTips";
        internal const string FeatureName_UltraTreePrinting = "Tree Printing";
        internal const string FeatureName_TouchRibbon = "Touch Ribbon";
        internal const string FeatureName_WinGrid_PageBreaksWhenPrinting = "Page Breaks When Printing";
        internal const string FeatureName_ExcelHyperlinks = "ExcelHyperlinks";

        internal const string Version_14_1 = "14.1";
        internal const string FeatureName_Editors_SpinButtonAcceleration = "Editors_SpinButtonAcceleration";
        internal const string FeatureName_RightToLeft = "RightToLeft";
        internal const string FeatureName_UltraPivotGrid = "UltraPivotGrid";
        internal const string FeatureName_RibbonTabItemDisplayStyle = "Ribbon_Tab_Item_DisplayStyle";
        internal const string FeatureName_UltraToolbarsManager_ToolSortingPrecedence = "UltraToolbarsManager_Tool_Sorting_Precedence";

        internal const string Version_14_2 = "14.2";
        internal const string FeatureName_UltraCarousel = "UltraCarousel";
        internal const string FeatureName_FlatDataSource = "FlatDataSource";
        internal const string FeatureName_ExcelProtection = "ExcelProtection";

        internal const string Version_15_1 = "15.1";
        internal const string FeatureName_AnimatedGIFSupport = "FeatureName_AnimatedGIFSupport";
        internal const string FeatureName_WordBulletLists = "WordBulletLists";
        internal const string FeatureName_UltraDockManagerCloseButtonLocation = "Dock_CloseButtonLocation";

        internal const string Version_15_2 = "15.2";
        internal const string FeatureName_DataValidation = "DataValidation";
        internal const string FeatureName_Office2013Theming = "Office2013_Theming";
        internal const string FeatureName_UltraSpreadsheet = "UltraSpreadsheet";
        internal const string FeatureName_WinGrid_SummaryRowHeight = "WinGrid_SummaryRowHeight";
        /// <summary>
        /// These values drop their product part: "Windows_Location" and "Notifications" carry
        /// nothing of UltraMessageBox or UltraToolbarsManager. Two features from different products
        /// with the same short value would therefore have equal strings.
        /// </summary>
        internal const string FeatureName_UltraMessageBox_WindowsLocation = "Windows_Location";
        internal const string FeatureName_OLAP_DataAdapter = "OLAP_DataAdapter";
        internal const string FeatureName_UltraToolbarsManager_Notifications = "Notifications";

        internal const string Version_16_1 = "16.1";
        internal const string FeatureName_GridExpandCollapseChildBands = "GridExpandCollapseChildBands";
        internal const string FeatureName_GridCollapsibleColumnGroups = "GridCollapsibleColumnGroups";
        internal const string FeatureName_AutoEditMode = "AutoEditMode";

        internal const string Version_16_2 = "16.2";
        internal const string FeatureName_UltraOfficeNavBar = "UltraOfficeNavBar";
        internal const string FeatureName_NewUltraColorPicker = "NewUltraColorPicker";
        internal const string FeatureName_UltraZoomPanel = "UltraZoomPanel";

        internal const string Version_17_1 = "17.1";
        internal const string FeatureName_UltraRadioButton = "UltraRadioButton";
        internal const string FeatureName_SpinningAcrossMaskSections = "SpinningAcrossMaskSections";
        internal const string FeatureName_EraSupportForMasks = "EraSupportForMasks";
        internal const string FeatureName_UltraPeekPopup = "UltraPeekPopup";
        internal const string FeatureName_GridEditableHeaders = "GridEditableHeaders";

        internal const string Version_17_2 = "17.2";
        internal const string FeatureName_UltraGridHeaderEditors = "UltraGridHeaderEditors";

        /// <summary>
        /// The groups so far run in ascending version order, from "9.2" to "18.2".
        /// </summary>
        internal const string Version_18_2 = "18.2";
        internal const string FeatureName_UltraColorPalette_ImprovementsForExcelDialog = "UltraColorPalette_ImprovementsForExcelDialog";
    }
}
