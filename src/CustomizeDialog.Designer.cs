/*
 * Builds the dialog's control tree: creates every control, applies localized resources, nests
 * panels into tab pages and wires event handlers while layout is suspended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Layout resumes only after every property is set, so the resource sizes and positions
		/// take effect together.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlBasicProps = new System.Windows.Forms.Panel();
            this.pnlBasicPropsInner = new System.Windows.Forms.Panel();
            this.opSmallImages = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.coCategory = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.coShortcut = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label10 = new Infragistics.Win.Misc.UltraLabel();
            this.lblImage = new Infragistics.Win.Misc.UltraLabel();
            this.pgUniqueToolProps = new Infragistics.Shared.UltraPropPagePropertyGrid();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.lblCaption = new Infragistics.Win.Misc.UltraLabel();
            this.lblUniqueToolProps = new Infragistics.Win.Misc.UltraLabel();
            this.label13 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.label14 = new Infragistics.Win.Misc.UltraLabel();
            this.label11 = new Infragistics.Win.Misc.UltraLabel();
            this.lblEnabledVisible = new Infragistics.Win.Misc.UltraLabel();
            this.chVisible = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.pnlSmallImages = new System.Windows.Forms.Panel();
            this.imageSelectionControl1 = new Infragistics.Win.UltraWinToolbars.ImageSelectionControl();
            this.pnlLargeImages = new System.Windows.Forms.Panel();
            this.imageSelectionControl2 = new Infragistics.Win.UltraWinToolbars.ImageSelectionControl();
            this.opLargeImages = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pgTools = new Infragistics.Shared.UltraPropPagePropertyGrid();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlToolbars2 = new System.Windows.Forms.Panel();
            this.cmdNewToolbar = new Infragistics.Win.Misc.UltraButton();
            this.cmdResetToolbar = new Infragistics.Win.Misc.UltraButton();
            this.cmdRenameToolbar = new Infragistics.Win.Misc.UltraButton();
            this.cmdImport = new Infragistics.Win.Misc.UltraButton();
            this.cmdDeleteToolbar = new Infragistics.Win.Misc.UltraButton();
            this.cmdLoadSave = new Infragistics.Win.Misc.UltraButton();
            this.pnlToolbars = new System.Windows.Forms.Panel();
            this.pgToolbars = new Infragistics.Shared.UltraPropPagePropertyGrid();
            this.spToolbars = new System.Windows.Forms.Splitter();
            this.lstToolbars = new System.Windows.Forms.CheckedListBox();
            this.contextMenuToolbars = new System.Windows.Forms.ContextMenuStrip();
            this.mnuNewToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRenameToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResetToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lstCommands = new System.Windows.Forms.ListBox();
            this.contextMenuCommands = new System.Windows.Forms.ContextMenuStrip();
            this.mnuSortCommands = new System.Windows.Forms.ToolStripMenuItem();
            this.lblSelectedCommand = new Infragistics.Win.Misc.UltraLabel();
            this.cmdModifySelection = new Infragistics.Win.Misc.UltraButton();
            this.cmdCommandDescription = new Infragistics.Win.Misc.UltraButton();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.lstCategories = new System.Windows.Forms.ListBox();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdRearrangeCommands = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblInheritedToolWarning = new Infragistics.Win.Misc.UltraLabel();
            this.pnlTools = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabProps = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSelectedToolType = new Infragistics.Win.Misc.UltraLabel();
            this.spTools = new System.Windows.Forms.Splitter();
            this.pnlCategoriesAndTools = new System.Windows.Forms.Panel();
            this.lstTools = new System.Windows.Forms.ListBox();
            this.contextMenuTools = new System.Windows.Forms.ContextMenuStrip();
            this.mnuNewTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopyTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteTool = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSortTools = new System.Windows.Forms.ToolStripMenuItem();
            this.coCategories = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label8 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdDeleteTool = new Infragistics.Win.Misc.UltraButton();
            this.cmdNewTool = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label7 = new Infragistics.Win.Misc.UltraLabel();
            this.coMenuAnimations = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chShowShortcutKeys = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chAlwaysShowFullMenus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chFontNamesInFont = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpOther = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMilliseconds = new Infragistics.Win.Misc.UltraLabel();
            this.grpPersonalized = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmdResetUsageData = new Infragistics.Win.Misc.UltraButton();
            this.spinFloatingToolbarFadeDelay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chShowFullMenusAfterShortDelay = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chLargeIconsOnToolbars = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chLargeIconsOnMenus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblFloatingToolbarFadeDelay = new Infragistics.Win.Misc.UltraLabel();
            this.chShowToolTips = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdClose = new Infragistics.Win.Misc.UltraButton();
            this.cmdKeyboard = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblForSizingMinWidthWhenUsingLargeFonts = new Infragistics.Win.Misc.UltraLabel();
            this.lblForSizingMinHeightWhenUsingLargeFonts = new Infragistics.Win.Misc.UltraLabel();
            this.lblInheritedToolbarWarning = new Infragistics.Win.Misc.UltraLabel();
            this.tabMain = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraTouchProvider1 = new Infragistics.Win.Touch.UltraTouchProvider(this.components);
            this.contextMenuImport = new System.Windows.Forms.ContextMenuStrip();
            this.mnuImportMenus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportToolbars = new System.Windows.Forms.ToolStripMenuItem();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            this.ultraTabPageControl5.SuspendLayout();
            this.pnlBasicProps.SuspendLayout();
            this.pnlBasicPropsInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opSmallImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coShortcut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chVisible)).BeginInit();
            this.pnlSmallImages.SuspendLayout();
            this.pnlLargeImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opLargeImages)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlToolbars2.SuspendLayout();
            this.pnlToolbars.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.pnlTools.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabProps)).BeginInit();
            this.tabProps.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlCategoriesAndTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coCategories)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coMenuAnimations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowShortcutKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAlwaysShowFullMenus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chFontNamesInFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOther)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPersonalized)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFloatingToolbarFadeDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowFullMenusAfterShortDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLargeIconsOnToolbars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLargeIconsOnMenus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowToolTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.backgroundPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.pnlBasicProps);
            resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            // 
            // pnlBasicProps
            // 
            resources.ApplyResources(this.pnlBasicProps, "pnlBasicProps");
            this.pnlBasicProps.BackColor = System.Drawing.SystemColors.Window;
            this.pnlBasicProps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBasicProps.Controls.Add(this.pnlBasicPropsInner);
            this.pnlBasicProps.Name = "pnlBasicProps";
            this.inboxControlStyler1.SetStyleSettings(this.pnlBasicProps, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // pnlBasicPropsInner
            // 
            this.pnlBasicPropsInner.BackColor = System.Drawing.SystemColors.Window;
            this.pnlBasicPropsInner.Controls.Add(this.opSmallImages);
            this.pnlBasicPropsInner.Controls.Add(this.chEnabled);
            this.pnlBasicPropsInner.Controls.Add(this.coCategory);
            this.pnlBasicPropsInner.Controls.Add(this.coShortcut);
            this.pnlBasicPropsInner.Controls.Add(this.label10);
            this.pnlBasicPropsInner.Controls.Add(this.lblImage);
            this.pnlBasicPropsInner.Controls.Add(this.pgUniqueToolProps);
            this.pnlBasicPropsInner.Controls.Add(this.txtCaption);
            this.pnlBasicPropsInner.Controls.Add(this.lblCaption);
            this.pnlBasicPropsInner.Controls.Add(this.lblUniqueToolProps);
            this.pnlBasicPropsInner.Controls.Add(this.label13);
            this.pnlBasicPropsInner.Controls.Add(this.txtKey);
            this.pnlBasicPropsInner.Controls.Add(this.label14);
            this.pnlBasicPropsInner.Controls.Add(this.label11);
            this.pnlBasicPropsInner.Controls.Add(this.lblEnabledVisible);
            this.pnlBasicPropsInner.Controls.Add(this.chVisible);
            this.pnlBasicPropsInner.Controls.Add(this.pnlSmallImages);
            this.pnlBasicPropsInner.Controls.Add(this.pnlLargeImages);
            this.pnlBasicPropsInner.Controls.Add(this.opLargeImages);
            this.pnlBasicPropsInner.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pnlBasicPropsInner, "pnlBasicPropsInner");
            this.pnlBasicPropsInner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBasicPropsInner.Name = "pnlBasicPropsInner";
            this.inboxControlStyler1.SetStyleSettings(this.pnlBasicPropsInner, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            this.pnlBasicPropsInner.Resize += new System.EventHandler(this.pnlBasicPropsInner_Resize);
            // 
            // opSmallImages
            // 
            resources.ApplyResources(appearance1, "appearance1");
            this.opSmallImages.Appearance = appearance1;
            this.opSmallImages.Checked = true;
            this.opSmallImages.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.opSmallImages, "opSmallImages");
            this.opSmallImages.Name = "opSmallImages";
            this.opSmallImages.Style = Infragistics.Win.EditCheckStyle.Option;
            this.opSmallImages.UseMnemonics = true;
            this.opSmallImages.CheckedChanged += new System.EventHandler(this.opSmallImages_CheckedChanged);
            // 
            // chEnabled
            // 
            this.chEnabled.BackColor = System.Drawing.Color.Transparent;
            this.chEnabled.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chEnabled, "chEnabled");
            this.chEnabled.Name = "chEnabled";
            this.chEnabled.UseMnemonics = true;
            this.chEnabled.CheckedChanged += new System.EventHandler(this.chEnabled_CheckedChanged);
            // 
            // coCategory
            // 
            this.coCategory.AlwaysInEditMode = true;
            resources.ApplyResources(this.coCategory, "coCategory");
            this.coCategory.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coCategory.Name = "coCategory";
            this.coCategory.SelectionChanged += new System.EventHandler(this.coCategory_SelectionChanged);
            this.coCategory.Enter += new System.EventHandler(this.coCategory_Enter);
            this.coCategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.coCategory_KeyPress);
            this.coCategory.Leave += new System.EventHandler(this.coCategory_Leave);
            // 
            // coShortcut
            // 
            this.coShortcut.AlwaysInEditMode = true;
            this.coShortcut.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coShortcut.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.coShortcut, "coShortcut");
            this.coShortcut.Name = "coShortcut";
            this.coShortcut.SelectionChanged += new System.EventHandler(this.coShortcut_SelectionChanged);
            this.coShortcut.Enter += new System.EventHandler(this.coShortcut_Enter);
            this.coShortcut.Leave += new System.EventHandler(this.coShortcut_Leave);
            // 
            // label10
            // 
            resources.ApplyResources(appearance2, "appearance2");
            this.label10.Appearance = appearance2;
            this.label10.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lblImage
            // 
            resources.ApplyResources(this.lblImage, "lblImage");
            resources.ApplyResources(appearance3, "appearance3");
            this.lblImage.Appearance = appearance3;
            this.lblImage.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblImage.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lblImage.Name = "lblImage";
            // 
            // pgUniqueToolProps
            // 
            resources.ApplyResources(this.pgUniqueToolProps, "pgUniqueToolProps");
            this.pgUniqueToolProps.BackColor = System.Drawing.SystemColors.Window;
            this.pgUniqueToolProps.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgUniqueToolProps.CommandsBackColor = System.Drawing.SystemColors.Window;
            this.pgUniqueToolProps.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.pgUniqueToolProps.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgUniqueToolProps.Cursor = System.Windows.Forms.Cursors.Default;
            this.pgUniqueToolProps.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgUniqueToolProps.Name = "pgUniqueToolProps";
            this.pgUniqueToolProps.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.inboxControlStyler1.SetStyleSettings(this.pgUniqueToolProps, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.pgUniqueToolProps.ToolbarVisible = false;
            // 
            // txtCaption
            // 
            resources.ApplyResources(this.txtCaption, "txtCaption");
            this.txtCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCaption.Name = "txtCaption";
            this.inboxControlStyler1.SetStyleSettings(this.txtCaption, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.txtCaption.Enter += new System.EventHandler(this.txtCaption_Enter);
            this.txtCaption.Leave += new System.EventHandler(this.txtCaption_Leave);
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            resources.ApplyResources(appearance4, "appearance4");
            this.lblCaption.Appearance = appearance4;
            this.lblCaption.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblCaption.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCaption.Name = "lblCaption";
            // 
            // lblUniqueToolProps
            // 
            resources.ApplyResources(this.lblUniqueToolProps, "lblUniqueToolProps");
            resources.ApplyResources(appearance5, "appearance5");
            this.lblUniqueToolProps.Appearance = appearance5;
            this.lblUniqueToolProps.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblUniqueToolProps.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lblUniqueToolProps.Name = "lblUniqueToolProps";
            // 
            // label13
            // 
            resources.ApplyResources(appearance6, "appearance6");
            this.label13.Appearance = appearance6;
            this.label13.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // txtKey
            // 
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtKey.Name = "txtKey";
            this.inboxControlStyler1.SetStyleSettings(this.txtKey, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.txtKey.Enter += new System.EventHandler(this.txtKey_Enter);
            this.txtKey.Leave += new System.EventHandler(this.txtKey_Leave);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            resources.ApplyResources(appearance7, "appearance7");
            this.label14.Appearance = appearance7;
            this.label14.BackColorInternal = System.Drawing.Color.Transparent;
            this.label14.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.label14.Name = "label14";
            // 
            // label11
            // 
            resources.ApplyResources(appearance8, "appearance8");
            this.label11.Appearance = appearance8;
            this.label11.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // lblEnabledVisible
            // 
            resources.ApplyResources(this.lblEnabledVisible, "lblEnabledVisible");
            resources.ApplyResources(appearance9, "appearance9");
            this.lblEnabledVisible.Appearance = appearance9;
            this.lblEnabledVisible.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblEnabledVisible.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lblEnabledVisible.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEnabledVisible.Name = "lblEnabledVisible";
            // 
            // chVisible
            // 
            this.chVisible.BackColor = System.Drawing.Color.Transparent;
            this.chVisible.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chVisible, "chVisible");
            this.chVisible.Name = "chVisible";
            this.chVisible.UseMnemonics = true;
            this.chVisible.CheckedChanged += new System.EventHandler(this.chVisible_CheckedChanged);
            // 
            // pnlSmallImages
            // 
            resources.ApplyResources(this.pnlSmallImages, "pnlSmallImages");
            this.pnlSmallImages.Controls.Add(this.imageSelectionControl1);
            this.pnlSmallImages.Name = "pnlSmallImages";
            this.inboxControlStyler1.SetStyleSettings(this.pnlSmallImages, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // imageSelectionControl1
            // 
            resources.ApplyResources(this.imageSelectionControl1, "imageSelectionControl1");
            this.imageSelectionControl1.Name = "imageSelectionControl1";
            this.imageSelectionControl1.ShowPreview = true;
            this.imageSelectionControl1.OnImageSelected += new Infragistics.Win.UltraWinToolbars.ImageSelectionControl.OnImageSelectedEventHandler(this.imageSelectionControl1_OnImageSelected);
            // 
            // pnlLargeImages
            // 
            resources.ApplyResources(this.pnlLargeImages, "pnlLargeImages");
            this.pnlLargeImages.Controls.Add(this.imageSelectionControl2);
            this.pnlLargeImages.Name = "pnlLargeImages";
            this.inboxControlStyler1.SetStyleSettings(this.pnlLargeImages, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // imageSelectionControl2
            // 
            resources.ApplyResources(this.imageSelectionControl2, "imageSelectionControl2");
            this.imageSelectionControl2.Name = "imageSelectionControl2";
            this.imageSelectionControl2.ShowPreview = true;
            this.imageSelectionControl2.OnImageSelected += new Infragistics.Win.UltraWinToolbars.ImageSelectionControl.OnImageSelectedEventHandler(this.imageSelectionControl2_OnImageSelected);
            // 
            // opLargeImages
            // 
            this.opLargeImages.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.opLargeImages, "opLargeImages");
            this.opLargeImages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.opLargeImages.Name = "opLargeImages";
            this.opLargeImages.Style = Infragistics.Win.EditCheckStyle.Option;
            this.opLargeImages.UseMnemonics = true;
            this.opLargeImages.CheckedChanged += new System.EventHandler(this.opLargeImages_CheckedChanged);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.pgTools);
            this.ultraTabPageControl6.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ultraTabPageControl6, "ultraTabPageControl6");
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            // 
            // pgTools
            // 
            this.pgTools.BackColor = System.Drawing.SystemColors.Control;
            this.pgTools.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgTools.CommandsBackColor = System.Drawing.SystemColors.Window;
            this.pgTools.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.pgTools.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgTools.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pgTools, "pgTools");
            this.pgTools.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgTools.Name = "pgTools";
            this.pgTools.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.inboxControlStyler1.SetStyleSettings(this.pgTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.pgTools.ToolbarVisible = false;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel3);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.pnlToolbars2);
            this.panel3.Controls.Add(this.pnlToolbars);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.inboxControlStyler1.SetStyleSettings(this.panel3, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // pnlToolbars2
            // 
            resources.ApplyResources(this.pnlToolbars2, "pnlToolbars2");
            this.pnlToolbars2.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolbars2.Controls.Add(this.cmdNewToolbar);
            this.pnlToolbars2.Controls.Add(this.cmdResetToolbar);
            this.pnlToolbars2.Controls.Add(this.cmdRenameToolbar);
            this.pnlToolbars2.Controls.Add(this.cmdImport);
            this.pnlToolbars2.Controls.Add(this.cmdDeleteToolbar);
            this.pnlToolbars2.Controls.Add(this.cmdLoadSave);
            this.pnlToolbars2.Name = "pnlToolbars2";
            this.inboxControlStyler1.SetStyleSettings(this.pnlToolbars2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // cmdNewToolbar
            // 
            resources.ApplyResources(this.cmdNewToolbar, "cmdNewToolbar");
            this.cmdNewToolbar.Name = "cmdNewToolbar";
            this.cmdNewToolbar.Click += new System.EventHandler(this.cmdNewToolbar_Click);
            // 
            // cmdResetToolbar
            // 
            resources.ApplyResources(this.cmdResetToolbar, "cmdResetToolbar");
            this.cmdResetToolbar.Name = "cmdResetToolbar";
            this.cmdResetToolbar.Click += new System.EventHandler(this.cmdResetToolbar_Click);
            // 
            // cmdRenameToolbar
            // 
            resources.ApplyResources(this.cmdRenameToolbar, "cmdRenameToolbar");
            this.cmdRenameToolbar.Name = "cmdRenameToolbar";
            this.cmdRenameToolbar.Click += new System.EventHandler(this.cmdRenameToolbar_Click);
            // 
            // cmdImport
            // 
            resources.ApplyResources(this.cmdImport, "cmdImport");
            this.cmdImport.Name = "cmdImport";
            this.toolTip1.SetToolTip(this.cmdImport, resources.GetString("cmdImport.ToolTip"));
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // cmdDeleteToolbar
            // 
            resources.ApplyResources(this.cmdDeleteToolbar, "cmdDeleteToolbar");
            this.cmdDeleteToolbar.Name = "cmdDeleteToolbar";
            this.cmdDeleteToolbar.Click += new System.EventHandler(this.cmdDeleteToolbar_Click);
            // 
            // cmdLoadSave
            // 
            resources.ApplyResources(this.cmdLoadSave, "cmdLoadSave");
            this.cmdLoadSave.Name = "cmdLoadSave";
            this.toolTip1.SetToolTip(this.cmdLoadSave, resources.GetString("cmdLoadSave.ToolTip"));
            this.cmdLoadSave.Click += new System.EventHandler(this.cmdLoadSave_Click);
            // 
            // pnlToolbars
            // 
            resources.ApplyResources(this.pnlToolbars, "pnlToolbars");
            this.pnlToolbars.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolbars.Controls.Add(this.pgToolbars);
            this.pnlToolbars.Controls.Add(this.spToolbars);
            this.pnlToolbars.Controls.Add(this.lstToolbars);
            this.pnlToolbars.Name = "pnlToolbars";
            this.inboxControlStyler1.SetStyleSettings(this.pnlToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // pgToolbars
            // 
            this.pgToolbars.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgToolbars.CommandsBackColor = System.Drawing.SystemColors.Window;
            this.pgToolbars.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.pgToolbars.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.pgToolbars, "pgToolbars");
            this.pgToolbars.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgToolbars.Name = "pgToolbars";
            this.pgToolbars.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.inboxControlStyler1.SetStyleSettings(this.pgToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.pgToolbars.ToolbarVisible = false;
            // 
            // spToolbars
            // 
            this.spToolbars.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.spToolbars, "spToolbars");
            this.spToolbars.Name = "spToolbars";
            this.inboxControlStyler1.SetStyleSettings(this.spToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.spToolbars.TabStop = false;
            // 
            // lstToolbars
            // 
            this.lstToolbars.CheckOnClick = true;
            this.lstToolbars.ContextMenuStrip = this.contextMenuToolbars;
            resources.ApplyResources(this.lstToolbars, "lstToolbars");
            this.lstToolbars.Name = "lstToolbars";
            this.inboxControlStyler1.SetStyleSettings(this.lstToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.lstToolbars.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstToolbars_ItemCheck);
            this.lstToolbars.SelectedIndexChanged += new System.EventHandler(this.lstToolbars_SelectedIndexChanged);
            this.lstToolbars.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstToolbars_MouseDown);
            // 
            // contextMenuToolbars
            // 
            this.contextMenuToolbars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewToolbar,
            this.mnuRenameToolbar,
            this.mnuDeleteToolbar,
            this.mnuResetToolbar});
            this.contextMenuToolbars.Opened += new System.EventHandler(this.contextMenuToolbars_Popup);
            // 
            // mnuNewToolbar
            // 
            resources.ApplyResources(this.mnuNewToolbar, "mnuNewToolbar");
            this.mnuNewToolbar.Click += new System.EventHandler(this.mnuNewToolbar_Click);
            // 
            // mnuRenameToolbar
            // 
            resources.ApplyResources(this.mnuRenameToolbar, "mnuRenameToolbar");
            this.mnuRenameToolbar.Click += new System.EventHandler(this.mnuRenameToolbar_Click);
            // 
            // mnuDeleteToolbar
            // 
            resources.ApplyResources(this.mnuDeleteToolbar, "mnuDeleteToolbar");
            this.mnuDeleteToolbar.Click += new System.EventHandler(this.mnuDeleteToolbar_Click);
            // 
            // mnuResetToolbar
            // 
            resources.ApplyResources(this.mnuResetToolbar, "mnuResetToolbar");
            this.mnuResetToolbar.Click += new System.EventHandler(this.mnuResetToolbar_Click);
            // 
            // label1
            // 
            this.label1.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.lstCommands);
            this.ultraTabPageControl2.Controls.Add(this.lblSelectedCommand);
            this.ultraTabPageControl2.Controls.Add(this.cmdModifySelection);
            this.ultraTabPageControl2.Controls.Add(this.cmdCommandDescription);
            this.ultraTabPageControl2.Controls.Add(this.label3);
            this.ultraTabPageControl2.Controls.Add(this.lstCategories);
            this.ultraTabPageControl2.Controls.Add(this.label2);
            this.ultraTabPageControl2.Controls.Add(this.cmdRearrangeCommands);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // lstCommands
            // 
            resources.ApplyResources(this.lstCommands, "lstCommands");
            this.lstCommands.ContextMenuStrip = this.contextMenuCommands;
            this.lstCommands.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstCommands.Name = "lstCommands";
            this.inboxControlStyler1.SetStyleSettings(this.lstCommands, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.lstCommands.DrawItem += new System.Windows.Forms.DrawItemEventHandler(OnDrawItem);
            this.lstCommands.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(OnMeasureItem);
            this.lstCommands.SelectedIndexChanged += new System.EventHandler(this.lstCommands_SelectedIndexChanged);
            this.lstCommands.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstCommands_MouseDown);
            // 
            // contextMenuCommands
            // 
            this.contextMenuCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSortCommands});
            // 
            // mnuSortCommands
            // 
            resources.ApplyResources(this.mnuSortCommands, "mnuSortCommands");
            this.mnuSortCommands.Click += new System.EventHandler(this.mnuSortCommands_Click);
            // 
            // lblSelectedCommand
            // 
            resources.ApplyResources(this.lblSelectedCommand, "lblSelectedCommand");
            this.lblSelectedCommand.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblSelectedCommand.Name = "lblSelectedCommand";
            // 
            // cmdModifySelection
            // 
            resources.ApplyResources(this.cmdModifySelection, "cmdModifySelection");
            appearance10.Image = resources.GetObject("appearance10.Image");
            appearance10.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance10.ImageVAlign = Infragistics.Win.VAlign.Middle;
            resources.ApplyResources(appearance10, "appearance10");
            this.cmdModifySelection.Appearance = appearance10;
            this.cmdModifySelection.Name = "cmdModifySelection";
            this.cmdModifySelection.Click += new System.EventHandler(this.cmdModifySelection_Click);
            // 
            // cmdCommandDescription
            // 
            resources.ApplyResources(this.cmdCommandDescription, "cmdCommandDescription");
            resources.ApplyResources(appearance11, "appearance11");
            this.cmdCommandDescription.Appearance = appearance11;
            this.cmdCommandDescription.Name = "cmdCommandDescription";
            this.cmdCommandDescription.Click += new System.EventHandler(this.cmdCommandDescription_Click);
            // 
            // label3
            // 
            this.label3.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lstCategories
            // 
            resources.ApplyResources(this.lstCategories, "lstCategories");
            this.lstCategories.Name = "lstCategories";
            this.lstCategories.Sorted = true;
            this.inboxControlStyler1.SetStyleSettings(this.lstCategories, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.lstCategories.SelectedIndexChanged += new System.EventHandler(this.lstCategories_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmdRearrangeCommands
            // 
            resources.ApplyResources(this.cmdRearrangeCommands, "cmdRearrangeCommands");
            this.cmdRearrangeCommands.Name = "cmdRearrangeCommands";
            this.cmdRearrangeCommands.Click += new System.EventHandler(this.cmdRearrangeCommands_Click);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.lblInheritedToolWarning);
            this.ultraTabPageControl3.Controls.Add(this.pnlTools);
            this.ultraTabPageControl3.Controls.Add(this.label8);
            this.ultraTabPageControl3.Controls.Add(this.cmdDeleteTool);
            this.ultraTabPageControl3.Controls.Add(this.cmdNewTool);
            this.ultraTabPageControl3.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            // 
            // lblInheritedToolWarning
            // 
            resources.ApplyResources(this.lblInheritedToolWarning, "lblInheritedToolWarning");
            resources.ApplyResources(appearance12, "appearance12");
            this.lblInheritedToolWarning.Appearance = appearance12;
            this.lblInheritedToolWarning.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblInheritedToolWarning.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblInheritedToolWarning.Name = "lblInheritedToolWarning";
            // 
            // pnlTools
            // 
            resources.ApplyResources(this.pnlTools, "pnlTools");
            this.pnlTools.BackColor = System.Drawing.Color.Transparent;
            this.pnlTools.Controls.Add(this.panel2);
            this.pnlTools.Controls.Add(this.panel1);
            this.pnlTools.Controls.Add(this.spTools);
            this.pnlTools.Controls.Add(this.pnlCategoriesAndTools);
            this.pnlTools.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlTools.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlTools.Name = "pnlTools";
            this.inboxControlStyler1.SetStyleSettings(this.pnlTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabProps);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.inboxControlStyler1.SetStyleSettings(this.panel2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // tabProps
            // 
            this.tabProps.Controls.Add(this.ultraTabSharedControlsPage2);
            this.tabProps.Controls.Add(this.ultraTabPageControl5);
            this.tabProps.Controls.Add(this.ultraTabPageControl6);
            resources.ApplyResources(this.tabProps, "tabProps");
            this.tabProps.Name = "tabProps";
            this.tabProps.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.tabProps.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.tabProps.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.tabProps.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
            ultraTab1.Key = "Basic Props";
            ultraTab1.TabPage = this.ultraTabPageControl5;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.Key = "All Props";
            ultraTab2.TabPage = this.ultraTabPageControl6;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            this.tabProps.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.tabProps.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabProps_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage2
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage2, "ultraTabSharedControlsPage2");
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblSelectedToolType);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.inboxControlStyler1.SetStyleSettings(this.panel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // lblSelectedToolType
            // 
            resources.ApplyResources(appearance13, "appearance13");
            this.lblSelectedToolType.Appearance = appearance13;
            this.lblSelectedToolType.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblSelectedToolType, "lblSelectedToolType");
            this.lblSelectedToolType.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblSelectedToolType.Name = "lblSelectedToolType";
            // 
            // spTools
            // 
            this.spTools.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.spTools, "spTools");
            this.spTools.Name = "spTools";
            this.inboxControlStyler1.SetStyleSettings(this.spTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.spTools.TabStop = false;
            // 
            // pnlCategoriesAndTools
            // 
            this.pnlCategoriesAndTools.Controls.Add(this.lstTools);
            this.pnlCategoriesAndTools.Controls.Add(this.coCategories);
            resources.ApplyResources(this.pnlCategoriesAndTools, "pnlCategoriesAndTools");
            this.pnlCategoriesAndTools.Name = "pnlCategoriesAndTools";
            this.inboxControlStyler1.SetStyleSettings(this.pnlCategoriesAndTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // lstTools
            // 
            this.lstTools.ContextMenuStrip = this.contextMenuTools;
            resources.ApplyResources(this.lstTools, "lstTools");
            this.lstTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstTools.Name = "lstTools";
            this.inboxControlStyler1.SetStyleSettings(this.lstTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.lstTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(OnDrawItem);
            this.lstTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(OnMeasureItem);
            this.lstTools.SelectedIndexChanged += new System.EventHandler(this.lstTools_SelectedIndexChanged);
            this.lstTools.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstTools_KeyUp);
            this.lstTools.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstTools_MouseDown);
            // 
            // contextMenuTools
            // 
            this.contextMenuTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewTool,
            this.mnuCopyTool,
            this.mnuDeleteTool,
            this.menuItem4,
            this.mnuSortTools});
            this.contextMenuTools.Opened += new System.EventHandler(this.contextMenuTools_Popup);
            // 
            // mnuNewTool
            // 
            resources.ApplyResources(this.mnuNewTool, "mnuNewTool");
            this.mnuNewTool.Click += new System.EventHandler(this.mnuNewTool_Click);
            // 
            // mnuCopyTool
            // 
            resources.ApplyResources(this.mnuCopyTool, "mnuCopyTool");
            this.mnuCopyTool.Click += new System.EventHandler(this.mnuCopyTool_Click);
            // 
            // mnuDeleteTool
            // 
            resources.ApplyResources(this.mnuDeleteTool, "mnuDeleteTool");
            this.mnuDeleteTool.Click += new System.EventHandler(this.mnuDeleteTool_Click);
            // 
            // menuItem4
            // 
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // mnuSortTools
            // 
            resources.ApplyResources(this.mnuSortTools, "mnuSortTools");
            this.mnuSortTools.Click += new System.EventHandler(this.mnuSortTools_Click);
            // 
            // coCategories
            // 
            this.coCategories.AlwaysInEditMode = true;
            resources.ApplyResources(this.coCategories, "coCategories");
            this.coCategories.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coCategories.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.coCategories.Name = "coCategories";
            this.coCategories.SelectionChanged += new System.EventHandler(this.coCategories_SelectionChanged);
            // 
            // label8
            // 
            this.label8.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cmdDeleteTool
            // 
            resources.ApplyResources(this.cmdDeleteTool, "cmdDeleteTool");
            this.cmdDeleteTool.Name = "cmdDeleteTool";
            this.toolTip1.SetToolTip(this.cmdDeleteTool, resources.GetString("cmdDeleteTool.ToolTip"));
            this.cmdDeleteTool.Click += new System.EventHandler(this.cmdDeleteTool_Click);
            // 
            // cmdNewTool
            // 
            resources.ApplyResources(this.cmdNewTool, "cmdNewTool");
            this.cmdNewTool.Name = "cmdNewTool";
            this.toolTip1.SetToolTip(this.cmdNewTool, resources.GetString("cmdNewTool.ToolTip"));
            this.cmdNewTool.Click += new System.EventHandler(this.cmdNewTool_Click);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.flowLayoutPanel1);
            this.ultraTabPageControl4.Controls.Add(this.chShowShortcutKeys);
            this.ultraTabPageControl4.Controls.Add(this.chAlwaysShowFullMenus);
            this.ultraTabPageControl4.Controls.Add(this.chFontNamesInFont);
            this.ultraTabPageControl4.Controls.Add(this.grpOther);
            this.ultraTabPageControl4.Controls.Add(this.lblMilliseconds);
            this.ultraTabPageControl4.Controls.Add(this.grpPersonalized);
            this.ultraTabPageControl4.Controls.Add(this.cmdResetUsageData);
            this.ultraTabPageControl4.Controls.Add(this.spinFloatingToolbarFadeDelay);
            this.ultraTabPageControl4.Controls.Add(this.chShowFullMenusAfterShortDelay);
            this.ultraTabPageControl4.Controls.Add(this.chLargeIconsOnToolbars);
            this.ultraTabPageControl4.Controls.Add(this.chLargeIconsOnMenus);
            this.ultraTabPageControl4.Controls.Add(this.lblFloatingToolbarFadeDelay);
            this.ultraTabPageControl4.Controls.Add(this.chShowToolTips);
            resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.label7);
            this.flowLayoutPanel1.Controls.Add(this.coMenuAnimations);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.inboxControlStyler1.SetStyleSettings(this.flowLayoutPanel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColorInternal = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            this.label7.Padding = new System.Drawing.Size(0, 3);
            // 
            // coMenuAnimations
            // 
            this.coMenuAnimations.AlwaysInEditMode = true;
            this.coMenuAnimations.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coMenuAnimations.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.coMenuAnimations, "coMenuAnimations");
            this.coMenuAnimations.Name = "coMenuAnimations";
            this.coMenuAnimations.SelectionChanged += new System.EventHandler(this.coMenuAnimations_SelectionChanged);
            // 
            // chShowShortcutKeys
            // 
            this.chShowShortcutKeys.BackColor = System.Drawing.Color.Transparent;
            this.chShowShortcutKeys.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chShowShortcutKeys, "chShowShortcutKeys");
            this.chShowShortcutKeys.Name = "chShowShortcutKeys";
            this.chShowShortcutKeys.UseMnemonics = true;
            this.chShowShortcutKeys.CheckedChanged += new System.EventHandler(this.chShowShortcutKeys_CheckedChanged);
            // 
            // chAlwaysShowFullMenus
            // 
            this.chAlwaysShowFullMenus.BackColor = System.Drawing.Color.Transparent;
            this.chAlwaysShowFullMenus.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chAlwaysShowFullMenus, "chAlwaysShowFullMenus");
            this.chAlwaysShowFullMenus.Name = "chAlwaysShowFullMenus";
            this.chAlwaysShowFullMenus.UseMnemonics = true;
            this.chAlwaysShowFullMenus.CheckedChanged += new System.EventHandler(this.chAlwaysShowFullMenus_CheckedChanged);
            // 
            // chFontNamesInFont
            // 
            this.chFontNamesInFont.BackColor = System.Drawing.Color.Transparent;
            this.chFontNamesInFont.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chFontNamesInFont, "chFontNamesInFont");
            this.chFontNamesInFont.Name = "chFontNamesInFont";
            this.chFontNamesInFont.UseMnemonics = true;
            this.chFontNamesInFont.CheckedChanged += new System.EventHandler(this.chFontNamesInFont_CheckedChanged);
            // 
            // grpOther
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.grpOther.Appearance = appearance14;
            this.grpOther.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularInset;
            resources.ApplyResources(this.grpOther, "grpOther");
            this.grpOther.Name = "grpOther";
            this.grpOther.UseAppStyling = false;
            // 
            // lblMilliseconds
            // 
            this.lblMilliseconds.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMilliseconds, "lblMilliseconds");
            this.lblMilliseconds.Name = "lblMilliseconds";
            // 
            // grpPersonalized
            // 
            appearance15.BackColor = System.Drawing.Color.Transparent;
            this.grpPersonalized.Appearance = appearance15;
            this.grpPersonalized.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularInset;
            resources.ApplyResources(this.grpPersonalized, "grpPersonalized");
            this.grpPersonalized.Name = "grpPersonalized";
            this.grpPersonalized.UseAppStyling = false;
            // 
            // cmdResetUsageData
            // 
            resources.ApplyResources(this.cmdResetUsageData, "cmdResetUsageData");
            this.cmdResetUsageData.Name = "cmdResetUsageData";
            this.cmdResetUsageData.Click += new System.EventHandler(this.cmdResetUsageData_Click);
            // 
            // spinFloatingToolbarFadeDelay
            // 
            this.spinFloatingToolbarFadeDelay.AlwaysInEditMode = true;
            spinEditorButton1.Interval = 100;
            this.spinFloatingToolbarFadeDelay.ButtonsRight.Add(spinEditorButton1);
            resources.ApplyResources(this.spinFloatingToolbarFadeDelay, "spinFloatingToolbarFadeDelay");
            this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnn";
            this.spinFloatingToolbarFadeDelay.MaxValue = 100000;
            this.spinFloatingToolbarFadeDelay.MinValue = 0;
            this.spinFloatingToolbarFadeDelay.Name = "spinFloatingToolbarFadeDelay";
            this.spinFloatingToolbarFadeDelay.PromptChar = ' ';
            this.spinFloatingToolbarFadeDelay.Value = 1000;
            this.spinFloatingToolbarFadeDelay.ValueChanged += new System.EventHandler(this.spinFloatingToolbarFadeDelay_ValueChanged);
            this.spinFloatingToolbarFadeDelay.TextChanged += new System.EventHandler(this.spinFloatingToolbarFadeDelay_TextChanged);
            this.spinFloatingToolbarFadeDelay.EditorSpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(this.spinFloatingToolbarFadeDelay_EditorSpinButtonClick);
            // 
            // chShowFullMenusAfterShortDelay
            // 
            this.chShowFullMenusAfterShortDelay.BackColor = System.Drawing.Color.Transparent;
            this.chShowFullMenusAfterShortDelay.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chShowFullMenusAfterShortDelay, "chShowFullMenusAfterShortDelay");
            this.chShowFullMenusAfterShortDelay.Name = "chShowFullMenusAfterShortDelay";
            this.chShowFullMenusAfterShortDelay.UseMnemonics = true;
            this.chShowFullMenusAfterShortDelay.CheckedChanged += new System.EventHandler(this.chShowFullMenusAfterShortDelay_CheckedChanged);
            // 
            // chLargeIconsOnToolbars
            // 
            this.chLargeIconsOnToolbars.BackColor = System.Drawing.Color.Transparent;
            this.chLargeIconsOnToolbars.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chLargeIconsOnToolbars, "chLargeIconsOnToolbars");
            this.chLargeIconsOnToolbars.Name = "chLargeIconsOnToolbars";
            this.chLargeIconsOnToolbars.UseMnemonics = true;
            this.chLargeIconsOnToolbars.CheckedChanged += new System.EventHandler(this.chLargeIconsOnToolbars_CheckedChanged);
            // 
            // chLargeIconsOnMenus
            // 
            this.chLargeIconsOnMenus.BackColor = System.Drawing.Color.Transparent;
            this.chLargeIconsOnMenus.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chLargeIconsOnMenus, "chLargeIconsOnMenus");
            this.chLargeIconsOnMenus.Name = "chLargeIconsOnMenus";
            this.chLargeIconsOnMenus.UseMnemonics = true;
            this.chLargeIconsOnMenus.CheckedChanged += new System.EventHandler(this.chLargeIconsOnMenus_CheckedChanged);
            // 
            // lblFloatingToolbarFadeDelay
            // 
            resources.ApplyResources(appearance16, "appearance16");
            this.lblFloatingToolbarFadeDelay.Appearance = appearance16;
            this.lblFloatingToolbarFadeDelay.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblFloatingToolbarFadeDelay, "lblFloatingToolbarFadeDelay");
            this.lblFloatingToolbarFadeDelay.Name = "lblFloatingToolbarFadeDelay";
            // 
            // chShowToolTips
            // 
            this.chShowToolTips.BackColor = System.Drawing.Color.Transparent;
            this.chShowToolTips.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chShowToolTips, "chShowToolTips");
            this.chShowToolTips.Name = "chShowToolTips";
            this.chShowToolTips.UseMnemonics = true;
            this.chShowToolTips.CheckedChanged += new System.EventHandler(this.chShowToolTips_CheckedChanged);
            // 
            // cmdClose
            // 
            resources.ApplyResources(this.cmdClose, "cmdClose");
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // cmdKeyboard
            // 
            resources.ApplyResources(this.cmdKeyboard, "cmdKeyboard");
            this.cmdKeyboard.Name = "cmdKeyboard";
            this.cmdKeyboard.Click += new System.EventHandler(this.cmdKeyboard_Click);
            // 
            // lblForSizingMinWidthWhenUsingLargeFonts
            // 
            this.lblForSizingMinWidthWhenUsingLargeFonts.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblForSizingMinWidthWhenUsingLargeFonts, "lblForSizingMinWidthWhenUsingLargeFonts");
            this.lblForSizingMinWidthWhenUsingLargeFonts.Name = "lblForSizingMinWidthWhenUsingLargeFonts";
            // 
            // lblForSizingMinHeightWhenUsingLargeFonts
            // 
            this.lblForSizingMinHeightWhenUsingLargeFonts.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblForSizingMinHeightWhenUsingLargeFonts, "lblForSizingMinHeightWhenUsingLargeFonts");
            this.lblForSizingMinHeightWhenUsingLargeFonts.Name = "lblForSizingMinHeightWhenUsingLargeFonts";
            // 
            // lblInheritedToolbarWarning
            // 
            resources.ApplyResources(this.lblInheritedToolbarWarning, "lblInheritedToolbarWarning");
            resources.ApplyResources(appearance17, "appearance17");
            this.lblInheritedToolbarWarning.Appearance = appearance17;
            this.lblInheritedToolbarWarning.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblInheritedToolbarWarning.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblInheritedToolbarWarning.Name = "lblInheritedToolbarWarning";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabMain.Controls.Add(this.ultraTabPageControl1);
            this.tabMain.Controls.Add(this.ultraTabPageControl2);
            this.tabMain.Controls.Add(this.ultraTabPageControl3);
            this.tabMain.Controls.Add(this.ultraTabPageControl4);
            this.tabMain.Name = "tabMain";
            this.tabMain.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabMain.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
            this.tabMain.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
            ultraTab3.Key = "Toolbars";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            ultraTab4.Key = "Commands";
            ultraTab4.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab4.ForceApplyResources = "";
            ultraTab5.Key = "Tools";
            ultraTab5.TabPage = this.ultraTabPageControl3;
            resources.ApplyResources(ultraTab5, "ultraTab5");
            ultraTab5.ForceApplyResources = "";
            ultraTab6.Key = "Options";
            ultraTab6.TabPage = this.ultraTabPageControl4;
            resources.ApplyResources(ultraTab6, "ultraTab6");
            ultraTab6.ForceApplyResources = "";
            this.tabMain.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6});
            this.tabMain.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabMain_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.backgroundPanel.Controls.Add(this.tabMain);
            this.backgroundPanel.Controls.Add(this.cmdClose);
            this.backgroundPanel.Controls.Add(this.cmdKeyboard);
            this.backgroundPanel.Controls.Add(this.lblInheritedToolbarWarning);
            resources.ApplyResources(this.backgroundPanel, "backgroundPanel");
            this.backgroundPanel.Name = "backgroundPanel";
            // 
            // ultraTouchProvider1
            // 
            this.ultraTouchProvider1.ContainingControl = this;
            this.ultraTouchProvider1.Enabled = false;
            // 
            // contextMenuImport
            // 
            this.contextMenuImport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImportMenus,
            this.mnuImportToolbars});
            this.contextMenuImport.Opened += new System.EventHandler(this.contextMenuImport_Popup);
            // 
            // mnuImportMenus
            // 
            resources.ApplyResources(this.mnuImportMenus, "mnuImportMenus");
            this.mnuImportMenus.Click += new System.EventHandler(this.mnuImportMenus_Click);
            // 
            // mnuImportToolbars
            // 
            resources.ApplyResources(this.mnuImportToolbars, "mnuImportToolbars");
            this.mnuImportToolbars.Click += new System.EventHandler(this.mnuImportToolbars_Click);
            // 
            // inboxControlStyler1
            // 
            this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.InheritControlSettings;
            // 
            // CustomizeDialog
            // 
            this.AcceptButton = this.cmdClose;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cmdClose;
            this.Controls.Add(this.lblForSizingMinHeightWhenUsingLargeFonts);
            this.Controls.Add(this.lblForSizingMinWidthWhenUsingLargeFonts);
            this.Controls.Add(this.backgroundPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.Closed += new System.EventHandler(this.CustomizeDialog_Closed);
            this.Load += new System.EventHandler(this.CustomizeDialog_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CustomizeDialog_KeyPress);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomizeDialog_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomizeDialog_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomizeDialog_MouseUp);
            this.ultraTabPageControl5.ResumeLayout(false);
            this.pnlBasicProps.ResumeLayout(false);
            this.pnlBasicPropsInner.ResumeLayout(false);
            this.pnlBasicPropsInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opSmallImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coShortcut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chVisible)).EndInit();
            this.pnlSmallImages.ResumeLayout(false);
            this.pnlLargeImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opLargeImages)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlToolbars2.ResumeLayout(false);
            this.pnlToolbars.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.pnlTools.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabProps)).EndInit();
            this.tabProps.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlCategoriesAndTools.ResumeLayout(false);
            this.pnlCategoriesAndTools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coCategories)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coMenuAnimations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowShortcutKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAlwaysShowFullMenus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chFontNamesInFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOther)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPersonalized)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFloatingToolbarFadeDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowFullMenusAfterShortDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLargeIconsOnToolbars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLargeIconsOnMenus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chShowToolTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.backgroundPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
