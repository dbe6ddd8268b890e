/*
 * Builds the toolbar customization dialog for a toolbars manager: the fields hold the dialog's
 * controls, the current selections and some state flags, and the constructor sets them up. The
 * constructor asserts the FullTrust permission set, creates the controls and loads their strings,
 * then records the manager and mode and matches the fade-delay spinner's look to the manager's
 * resolved style. It then points both tool property grids at the manager's property-grid
 * component, picks the border by mode, stores the list boxes' selection modes, gives both group
 * boxes one shared draw filter, and right-aligns the Close and Keyboard buttons by their preferred
 * widths.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
    #region CustomizeDialog class

    /// <summary>
    /// Customize dialog class. Dialog that can be displayed to an end user to customize the toolbars.
    /// </summary>
    public partial class CustomizeDialog : System.Windows.Forms.Form, Infragistics.Win.IOwnedForm
    {
        #region Member Variables

        /// <summary>
        /// Relative registry subkey path, kept as an internal constant; the verbatim string makes
        /// each backslash literal, so the path needs no escaping.
        /// </summary>
        internal const string REG_KEY = @"Software\Infragistics\UltraWinToolbars\CustomizeDialog";
        /// <summary>
        /// Set only from the constructor argument; every manager-specific value the constructor
        /// reads, such as StyleResolved and ComponentForPropertyGrid, comes through this reference.
        /// </summary>
        private IUltraToolbarsManagerDesignerInfo toolbarsManager = null;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.Misc.UltraLabel label3;
        private Infragistics.Win.Misc.UltraLabel label7;
        private Infragistics.Win.Misc.UltraButton cmdClose;
        /// <summary>
        /// The constructor always overwrites this with its designMode argument, so the true default
        /// only holds while the field initializers run.
        /// </summary>
        private bool designMode = true; // defaulting for backwards compatability
        private System.Windows.Forms.ListBox lstCategories;
        private Infragistics.Win.Misc.UltraLabel label8;
        private System.Windows.Forms.Panel pnlTools;
        private bool ignoreCategoryPropChange = false;
        private Infragistics.Win.Misc.UltraButton cmdKeyboard;
        private Infragistics.Win.Misc.UltraButton cmdCommandDescription;
        private Infragistics.Win.Misc.UltraButton cmdModifySelection;
        private Infragistics.Win.Misc.UltraButton cmdResetUsageData;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor coMenuAnimations;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chLargeIconsOnMenus;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chAlwaysShowFullMenus;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowFullMenusAfterShortDelay;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chFontNamesInFont;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowToolTips;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowShortcutKeys;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chLargeIconsOnToolbars;
        private bool ignoreToolbarVisiblePropChange = false;
        private Infragistics.Win.Misc.UltraButton cmdDeleteTool;
        private Infragistics.Win.Misc.UltraButton cmdNewTool;
        private System.Windows.Forms.ListBox lstCommands;
        private System.Windows.Forms.Panel pnlCategoriesAndTools;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor coCategories;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lstTools;
        /// <summary>
        /// No tool is selected when the dialog opens, so code reading this field must allow for
        /// null.
        /// </summary>
        private IToolBaseDesignerInfo selectedCustomizeTool = null;
        private System.Windows.Forms.Splitter spTools;
        private System.Windows.Forms.ListBox listBoxThatStartedToolDrag;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlBasicProps;
        private System.Windows.Forms.Panel pnlBasicPropsInner;
        private System.Windows.Forms.TextBox txtCaption;

        private Infragistics.Shared.UltraPropPagePropertyGrid pgUniqueToolProps;
        private Infragistics.Win.Misc.UltraLabel lblUniqueToolProps;
        /// <summary>
        /// Point.Empty is (0, 0) and stands for no recorded point for the selected tool.
        /// </summary>
        private Point selectedCustomizeToolPoint = Point.Empty;

        /// <summary>
        /// Typed as System.Enum[] rather than a single enum array so ids from different enum types
        /// can sit together; this list holds three toolbar property ids.
        /// </summary>
        private System.Enum[] relevantToolbarSubObjectPropChangedIds = new System.Enum[]{
																				  PropertyIds.Text,
																				  PropertyIds.Visible,
																				  PropertyIds.IsMainMenuBar,
																				  };

        /// <summary>
        /// Holds seven ids, six from PropertyIds and one from AppearancePropIds, which is why the
        /// array element type is the base System.Enum.
        /// </summary>
        private System.Enum[] relevantToolSubObjectPropChangedIds = new System.Enum[]{
																			       PropertyIds.Category, 
																			       PropertyIds.Text, 																				  
																			       PropertyIds.CustomizerCaption, 
																			       PropertyIds.Caption, 
																			       PropertyIds.Key,
                                                                                   PropertyIds.DropDownArrowStyle,
                                                                                   AppearancePropIds.Image																				  																			       
																			   };

        private Infragistics.Win.Misc.UltraLabel label10;
        private Infragistics.Win.Misc.UltraLabel label13;
        private TextBox txtKey;
        private Infragistics.Win.Misc.UltraLabel label14;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor coShortcut;
        private Infragistics.Win.Misc.UltraLabel lblCaption;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor coCategory;
        private Infragistics.Win.Misc.UltraLabel label11;
        /// <summary>
        /// Starts null, meaning no secondary form is tracked as open over the dialog.
        /// </summary>
        private Form currentOpenSubForm = null;
        private bool ignoreCategoryComboIndexChanged = false;
        private ContextMenuStrip contextMenuCommands;
        private ToolStripMenuItem mnuSortCommands;
        private ToolStripMenuItem mnuSortTools;
        private ContextMenuStrip contextMenuTools;
        private Infragistics.Win.Misc.UltraLabel lblEnabledVisible;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chEnabled;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chVisible;
        private Infragistics.Win.Misc.UltraLabel lblFloatingToolbarFadeDelay;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor spinFloatingToolbarFadeDelay;
        private ImageSelectionControl imageSelectionControl2;
        private ImageSelectionControl imageSelectionControl1;
        private Infragistics.Win.Misc.UltraLabel lblMilliseconds;
        private Infragistics.Win.Misc.UltraLabel lblSelectedToolType;
        private bool ignoreSpinFadeDelayTextChanged = false;
        private ToolStripMenuItem mnuCopyTool;
        private ToolStripMenuItem menuItem4;
        private ToolStripMenuItem mnuDeleteTool;
        private ContextMenuStrip contextMenuToolbars;
        private ToolStripMenuItem mnuNewTool;
        private ToolStripMenuItem mnuNewToolbar;
        private ToolStripMenuItem mnuRenameToolbar;
        private ToolStripMenuItem mnuDeleteToolbar;
        private ToolStripMenuItem mnuResetToolbar;
        private Panel panel3;
        private Infragistics.Win.Misc.UltraButton cmdLoadSave;
        private Panel pnlToolbars;
        private Infragistics.Shared.UltraPropPagePropertyGrid pgToolbars;
        private Splitter spToolbars;
        private CheckedListBox lstToolbars;
        private Panel pnlToolbars2;
        private Infragistics.Win.Misc.UltraButton cmdNewToolbar;
        private Infragistics.Win.Misc.UltraButton cmdResetToolbar;
        private Infragistics.Win.Misc.UltraButton cmdRenameToolbar;
        private Infragistics.Win.Misc.UltraButton cmdDeleteToolbar;
        private Infragistics.Win.Misc.UltraLabel label1;
        private ContextMenuStrip contextMenuImport;
        private ToolStripMenuItem mnuImportMenus;
        private ToolStripMenuItem mnuImportToolbars;
        private Infragistics.Win.Misc.UltraButton cmdImport;
        internal Infragistics.Win.Misc.UltraLabel lblForSizingMinWidthWhenUsingLargeFonts;
        internal Infragistics.Win.Misc.UltraLabel lblForSizingMinHeightWhenUsingLargeFonts;

        /// <summary>
        /// Represents the panel containing the small image options.
        /// </summary>
        private System.Windows.Forms.Panel pnlSmallImages;

        /// <summary>
        /// Represents the panel containing the large image options.
        /// </summary>
        private System.Windows.Forms.Panel pnlLargeImages;

        /// <summary>
        /// Represents the Use Small Images radio button.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor opSmallImages;

        /// <summary>
        /// Represents the Use Large Images radio button.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor opLargeImages;

        /// <summary>
        /// Represents the image label.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblImage;
        private Infragistics.Win.Misc.UltraLabel lblInheritedToolWarning;
        private Infragistics.Win.Misc.UltraLabel lblInheritedToolbarWarning;

        /// <summary>
        /// Starts as ActiveEditType.None, so no edit mode is active when the dialog is built.
        /// </summary>
        private ActiveEditType activeEditType = ActiveEditType.None;
        private Infragistics.Win.Misc.UltraButton cmdRearrangeCommands;
        private Infragistics.Win.Misc.UltraLabel lblSelectedCommand;

        private bool loadingToolbarList = false;
        private Infragistics.Win.UltraWinToolbars.Design.PopupMenuDesignerControl popupMenuDesigner;

        /// <summary>
        /// Starts null until a customizer instance is assigned.
        /// </summary>
        private CustomizerDialogCustomizer toolCustomizer = null;
        /// <summary>
        /// These four fields hold selection modes per list box; the constructor fills them through
        /// StoreListboxSelectionModes once InitializeComponent has created the list boxes.
        /// </summary>
        private System.Windows.Forms.SelectionMode lastSelectModeCategories;
        private System.Windows.Forms.SelectionMode lastSelectModeCommands;
        private System.Windows.Forms.SelectionMode lastSelectModeTools;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabMain;
        private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabProps;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Shared.UltraPropPagePropertyGrid pgTools;
        private Infragistics.Win.Misc.UltraGroupBox grpPersonalized;
        private Infragistics.Win.Misc.UltraGroupBox grpOther;
        private System.Windows.Forms.SelectionMode lastSelectModeToolbars;
        private Infragistics.Win.Misc.UltraGroupBox backgroundPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Infragistics.Win.Touch.UltraTouchProvider ultraTouchProvider1;
        private bool isInCategorySelectionChanged = false;
        /// <summary>
        /// Both selections start null, so the dialog opens with no toolbar and no tool selected.
        /// </summary>
        private IUltraToolbarDesignerInfo selectedToolbar = null;
        private IToolBaseDesignerInfo selectedTool = null;
        /// <summary>
        /// App styling is off by default, and the library and style set names start as empty
        /// strings rather than null, so string operations on them need no null check.
        /// </summary>
        private bool useAppStyling = false;
        private string styleLibraryName = string.Empty;
        private string styleSetName = string.Empty;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Internal, so only code in this assembly can create the dialog; toolbarsManager must not
        /// be null because the constructor reads its StyleResolved property right away.
        /// </summary>
        internal CustomizeDialog( IUltraToolbarsManagerDesignerInfo toolbarsManager, bool designMode )
        {
            // Asserting the FullTrust set stops code access security stack walks at this frame for
            // the rest of the constructor, so permission demands made while the controls are built
            // do not depend on the callers' permissions.
            System.Security.NamedPermissionSet as1 = System.Security.Policy.PolicyLevel.CreateAppDomainLevel().GetNamedPermissionSet("FullTrust");
            as1.Assert();
            // Must run before anything below, since every later step reads or changes controls
            // that InitializeComponent creates.
            InitializeComponent();

            // Call the InitializeDialogStrings method.
            //
            InitializeDialogStrings( );

            // spinFloatingToolbarFadeDelay.MaxValue has predefined max limit.
            //
            this.spinFloatingToolbarFadeDelay.MaxValue = int.MaxValue;

            this.toolbarsManager = toolbarsManager;

            this.designMode = designMode;

            // Only six styles are matched; for any other resolved style the spinner keeps the
            // display style it was given in InitializeComponent.
            switch (toolbarsManager.StyleResolved)
            {
                case ToolbarStyle.VS2008:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = Win.EmbeddableElementDisplayStyle.VisualStudio2008;
                    break;
                case ToolbarStyle.VS2010:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2010;
                    break;
                case ToolbarStyle.Office2010:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                    break;
                case ToolbarStyle.Office2007:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
                    break;
                case ToolbarStyle.VS2012:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2012;
                    break;
                case ToolbarStyle.Office2013:
                    this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2013;
                    break;
            }

            // Both property grids are initialized with the same component taken from the manager,
            // so they share one source for property editing.
            this.pgTools.Initialize( this.toolbarsManager.ComponentForPropertyGrid );
            this.pgUniqueToolProps.Initialize( this.toolbarsManager.ComponentForPropertyGrid );

            // These box settings are overwritten with false further down, so the dialog ends with
            // no maximize or minimize box while ControlBox stays true.
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.ControlBox = true;

            // In design mode the dialog gets a sizable tool-window border; at run time it gets a
            // fixed dialog border that the user cannot resize.
            if (this.designMode)
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            }
            else
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            }

            // MinimizeBox appears when FormBorderStyle is FixedDialog or Fixed3d even if the
            // MinimizeBox proeprty is set to false.
            //
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // Hard code the minimum size when not running in full trust.
            //
            if ( !this.IsFullTrust )
                this.MinimumSize = new Size( 384, 374 );

            #region Cannot be done in DesignMode

            // Called here, after the list boxes exist, so the stored modes are the ones
            // InitializeComponent assigned.
            this.StoreListboxSelectionModes();

            // Keeps the dialog from getting its own taskbar button.
            this.ShowInTaskbar = false;

            // UltraGroupBox cannot draw the header separator line border itself.
            // This is because it does not have the knowledge of running in dialog mode.
            // Instead, use the InternalDialogGroupboxHeaderUIElementDrawfilter.
            UltraGroupBox otherGroupBox = this.grpOther;
            UltraGroupBox personalizedGroupBox = this.grpPersonalized;

            // Use a dialog-specific UIElementDrawFilter to properly draw the group box lines.
            Infragistics.Win.Misc.GroupBox.InternalDialogGroupboxHeaderUIElementDrawfilter headerFilter = 
                new Infragistics.Win.Misc.GroupBox.InternalDialogGroupboxHeaderUIElementDrawfilter();

            // The same filter object is assigned to both group boxes, once through its concrete
            // type and once through the IUIElementDrawFilter interface, so both boxes share one
            // filter instance.
            Infragistics.Win.IUIElementDrawFilter iDrawFilter = headerFilter;
            personalizedGroupBox.DrawFilter = headerFilter;
            otherGroupBox.DrawFilter = iDrawFilter;

            // Local values in pixels: an 8-pixel gap between the right edge and the buttons, and 4
            // pixels of extra width added to each button.
            int SPINNER_MARGIN = 8;
            int BUTTON_HORZ_SPACING = 4;

            // Example: a preferred width of 60 gives okWidth = max(60, 75) + 4 = 79; with
            // ClientRectangle.Right at 400, Close is placed at x = 400 - (79 + 8) = 313, keeping
            // its Y and height.
            Size okPreferredSize = cmdClose.GetPreferredSize( new Size(Int32.MaxValue, 0) );
            int okWidth = Math.Max( okPreferredSize.Width, 75 ) + BUTTON_HORZ_SPACING;
            this.cmdClose.SetBounds( this.ClientRectangle.Right - ( okWidth + SPINNER_MARGIN ), this.cmdClose.Bounds.Y, okWidth, this.cmdClose.Bounds.Height );

            // Layout goes from right to left, so Close must be placed first: a preferred width of
            // 90 gives keyboardWidth = max(90, 102) + 4 = 106, and with Close at x = 313 the
            // Keyboard button goes to 313 - (8 + 106) = 199.
            Size keyboardPreferredSize = cmdKeyboard.GetPreferredSize( new Size( Int32.MaxValue, 0 ) );
            int keyboardWidth = Math.Max( keyboardPreferredSize.Width, 102 ) + BUTTON_HORZ_SPACING;
            this.cmdKeyboard.SetBounds( this.cmdClose.Left - ( SPINNER_MARGIN + keyboardWidth ), this.cmdKeyboard.Bounds.Y, keyboardWidth, this.cmdKeyboard.Bounds.Height );

            #endregion //Cannot be done in DesignMode
        }

        #endregion Constructor
    }
    #endregion CustomizeDialog class
}
