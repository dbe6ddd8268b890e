/*
 * Computes and caches the pixel measurements and resolved visual styles that ribbon layout relies
 * on: caption, tab item area, tab page, group tool area and Quick Access Toolbar sizes, plus
 * border and button styles picked from the ribbon and toolbar styles. Most properties are lazy:
 * each checks a backing field for a sentinel (a negative int, an enum Default, null, Size.Empty or
 * DefaultableBoolean.Default), computes the value from the ribbon, its tab manager, its toolbars
 * manager and system metrics, and stores it until the field is set back to the sentinel. A few
 * values, such as the paddings, insets and TabAreaHeight, are recomputed on every read. Properties
 * build on each other: TabAreaHeight combines TabItemAreaElementHeight, TabPageHeight and
 * TabPageVerticalOverlap, and QatTopAreaToolWidthAvailable combines caption buttons, contextual
 * tab widths and QatCustomizeButtonWidth.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using System.Drawing;    
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabs;
    #region module: Ribbon

    partial class Ribbon
    {
        #region nested class: RibbonMetrics

        internal partial class RibbonMetrics                
        {
            #region Internal Properties

            #region Unsorted Properties

            #region TabItemAreaHorizontalInsetExpanded
            /// <summary>
            /// Horizontal inset of the tab item area, cached once computed. For the two rounded tab
            /// page border styles it is the sum of that style's left and right border widths; for
            /// any other style it starts at 0. TabAreaInsetHorizontal is then added on top. For
            /// example, Rounded4 with 2-pixel left and right borders and an inset of 1 caches 2 + 2
            /// + 1 = 5.
            /// </summary>
            internal int TabItemAreaHorizontalInsetExpanded
            {
                get
                {
                    if ( this.tabItemAreaHorizontalInsetExpanded < 0 )
                    {
                        UIElementBorderStyle tabPageBorderStyle = this.TabPageBorderStyle;
                        if ( tabPageBorderStyle == UIElementBorderStyle.Rounded1Etched ||
                            tabPageBorderStyle == UIElementBorderStyle.Rounded4 )
                        {
                            // use the first and last border widths, 
                            // since we want our tabs to be "inset" slightly 
                            // from these left and right edges.
                            UIElementBorderWidths widths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                            this.tabItemAreaHorizontalInsetExpanded = widths.Left + widths.Right;
                        }
                        else
                        {
                            this.tabItemAreaHorizontalInsetExpanded = 0;
                        }

                        // The style inset is added inside the cache guard, so a later change in
                        // TabAreaInsetHorizontal is not reflected until the cached field is
                        // negative again.
                        this.tabItemAreaHorizontalInsetExpanded += this.TabAreaInsetHorizontal;
                    }

                    return this.tabItemAreaHorizontalInsetExpanded;
                }
            }
            #endregion //TabItemAreaHorizontalInsetExpanded

            #endregion Unsorted Properties

            #region Ribbon Area

            #region Sizes           

            #region MinimumTabItemExtent
            /// <summary>
            /// Returns the smallest width needed to display all of 
            /// the tabs and spacing in the tab area
            /// </summary>
            internal int MinimumTabItemExtent
            {
                get
                {
                    // A negative field means not yet computed; 0 is a valid cached result.
                    if ( this.minimumTabItemExtent < 0 )
                    {
                        int numVisibleTabs = this.ribbon.TabProvider.VisibleTabsCount;

                        // Every visible tab is counted at the tab provider's minimum width,
                        // whatever its real caption width.
                        int minWidth = numVisibleTabs * this.ribbon.TabProvider.MinTabWidth;

                        TabManager tabManager = this.ribbon.TabManager;

                        // With n tabs there are n - 1 gaps between them. The guard keeps zero tabs
                        // from adding a negative spacing term. Example: 4 tabs of min width 30,
                        // spacing 2, space before 5 and after 3 gives 120 + 6 + 8 = 134; with no
                        // tabs only 5 + 3 = 8 remains.
                        if ( numVisibleTabs > 0 )
                        {
                            // there's spacing between the tabs as well
                            minWidth += tabManager.InterTabSpacingResolved * (numVisibleTabs - 1);
                        }

                        minWidth += tabManager.SpaceAfterTabsResolved + tabManager.SpaceBeforeTabsResolved;

                        this.minimumTabItemExtent = minWidth;
                    }

                    return this.minimumTabItemExtent;
                }
            } 
            #endregion //MinimumTabExtent

            #region MinimumCaptionAreaWidth
            /// <summary>
            /// Returns the minimum width of the caption area.
            /// </summary>
            internal int MinimumCaptionAreaWidth
            {
                get
                {
                    // The width is built as a sum of parts and cached: at most one of the
                    // application menu button or the system menu icon, then the QAT minimum when
                    // it sits above the ribbon, then the caption buttons, then the fixed
                    // MinimumCaptionWidth.
                    if (0 > this.minimumCaptionAreaWidth)
                    {
                        int width = 0;

                        // The Orb application menu button and the system menu icon are mutually
                        // exclusive here; when the Orb style is resolved the system menu check is
                        // not made at all.
                        if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                        {
                            width += RibbonMetrics.ApplicationMenuButtonSize.Width;
                        }
                        // We need to include the space for the system menu icon that is normally
                        // displayed in the caption area left of the tabs.
                        //
                        else if (this.ribbon.IsSystemMenuVisibleInCaption(false))
                            width += RibbonMetrics.SystemMenuIconSize.Width;

                        // Only the Scenic and Office2010 ribbon styles reserve QAT room in the
                        // minimum caption width, and only when the toolbar is located above the
                        // ribbon and resolves as visible.
                        if (this.ribbon.Style == RibbonStyle.Scenic || this.ribbon.Style == RibbonStyle.Office2010)
                        {
                            QuickAccessToolbarLocation location = this.ribbon.QuickAccessToolbar.Location;
                            if (location == QuickAccessToolbarLocation.AboveRibbon)
                            {
                                if (this.ribbon.QuickAccessToolbar.VisibleResolved)
                                {
                                    // the qat min width is the same as the tab min width
                                    width += RibbonMetrics.MinVisibleTabWidth;
                                }
                            }
                        }

                        // Caption button size is requested with false here, while
                        // QatTopAreaToolWidthAvailable requests it with true.
                        width += this.GetCaptionButtonsSize(false).Width;

                        width += MinimumCaptionWidth;

                        this.minimumCaptionAreaWidth = width;
                    }

                    return this.minimumCaptionAreaWidth;
                }
            }
            #endregion //MinimumCaptionAreaWidth

            #endregion //Sizes

            #region Colors

            #region ParsedRibbonCaption
            internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue ParsedRibbonCaption
            {
                get
                {
                    // Parsing is done once and kept until the field is null again; a changed
                    // active caption is not reparsed before then.
                    if (null == this.parsedCaption)
                    {
                        string captionText = this.ribbon.CaptionActiveResolved;
                        Exception exception;
                        // The caption is first parsed with the WinProprietary value type; only
                        // when that parse reports an exception is it parsed again as Markup.
                        this.parsedCaption = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(captionText,
                            Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.WinProprietary,
                            out exception);

                        // The exception from the Markup retry is not examined, so whatever that
                        // second Parse call yields is cached and returned.
                        if (null != exception)
                        {
                            // If we failed to parse as WinProprietaryTags default to markup.
                            this.parsedCaption = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(captionText,
                                Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.Markup,
                                out exception);
                        }
                    }

                    return this.parsedCaption;
                }
            }
            #endregion //ParsedRibbonCaption

            #region ParsedRibbonCaptionInactive
            internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue ParsedRibbonCaptionInactive
            {
                get
                {
                    // Same two-step parse as ParsedRibbonCaption, but applied to the inactive
                    // caption text and cached in a separate field, so the active and inactive
                    // captions are parsed and stored independently.
                    if (null == this.parsedCaptionInactive)
                    {
                        string captionText = this.ribbon.CaptionInactiveResolved;
                        Exception exception;
                        this.parsedCaptionInactive = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(captionText,
                            Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.WinProprietary,
                            out exception);

                        if (null != exception)
                        {
                            // If we failed to parse as WinProprietaryTags default to markup.
                            this.parsedCaptionInactive = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(captionText,
                                Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.Markup,
                                out exception);
                        }
                    }

                    return this.parsedCaptionInactive;
                }
            }
            #endregion //ParsedRibbonCaptionInactive
            #endregion //Colors

            #region Styles

            #region CaptionAreaHeight
            /// <summary>
            /// Returns the height of the caption area.
            /// </summary>
            internal int CaptionAreaHeight
            {
                get
                {
                    // Cached once a non-negative height has been calculated.
                    if (this.captionAreaHeight < 0)
                    {
                        // The current flag is saved and then set, so that any code reached from
                        // CalculateCaptionAreaHeight can see the height is being calculated. The
                        // old value is restored afterwards instead of false, which keeps the flag
                        // set when this getter runs inside an outer calculation that had already
                        // raised it.
                        bool wasCalculatingCaptionHeight = this.isCalculatingCaptionHeight;
                        this.isCalculatingCaptionHeight = true;

                        this.captionAreaHeight = this.CalculateCaptionAreaHeight();

                        this.isCalculatingCaptionHeight = wasCalculatingCaptionHeight;
                    }

                    return this.captionAreaHeight;
                }
            }
            #endregion //CaptionAreaHeight

            #region CaptionAreaPaddingTopResolved
            // Returns the frame border width, except for the Office2013 style
            // when the form is not maximized.
            internal int CaptionAreaPaddingTopResolved
            {
                get
                {
                    // Recomputed on each read, so it follows the current window state. Office2013
                    // gets no top padding unless the form is maximized; every other case,
                    // including a maximized Office2013 form, uses the system frame border width.
                    if (this.ribbon.Style == RibbonStyle.Office2013 && 
                        this.ribbon.ToolbarsManager.FormWindowState != FormWindowState.Maximized)
                    {
                        return 0;                 
                    }

                    return Infragistics.Win.XPThemes.FrameBorderSize.Width;                    
                }
            }
            #endregion //CaptionAreaPaddingTopResolved

            #region CaptionAreaPaddingBottomResolved
            // Returns 0 for the Scenic, Office2010 and Office2013 styles.
            internal int CaptionAreaPaddingBottomResolved
            {
                get
                {
                    // Not cached. Every ribbon style other than the three listed gets a fixed
                    // 2-pixel bottom padding.
                    switch (this.ribbon.Style)
                    {
                        case RibbonStyle.Office2013:
                        case RibbonStyle.Office2010:
                        case RibbonStyle.Scenic:
                            return 0;
                        default:
                            return 2;
                    }
                }
            }
            #endregion //CaptionAreaPaddingBottomResolved

            #region CaptionFont
            internal Font CaptionFont
            {
                get
                {
                    // The system caption font is captured on first read and reused; later changes
                    // to the system caption font are not picked up while this field is set.
                    if (null == this.captionFont)
                        this.captionFont = SystemFonts.CaptionFont;

                    return this.captionFont;
                }
            }
            #endregion //CaptionFont

            #region CollapsedRibbonGroupButtonStyle
            internal UIElementButtonStyle CollapsedRibbonGroupButtonStyle
            {
                get
                {
                    // Follows DialogBoxLauncherStyle. If that also resolves to Default, this field
                    // stays Default and the copy is retried on the next read.
                    if (this.collapsedRibbonGroupButtonStyle == UIElementButtonStyle.Default)
                        this.collapsedRibbonGroupButtonStyle = this.DialogBoxLauncherStyle;

                    return this.collapsedRibbonGroupButtonStyle;
                }
            }
            #endregion //CollapsedRibbonGroupButtonStyle

            #region DefaultGroupCaptionHeight

            internal int DefaultGroupCaptionHeight
            {
                get
                {
                    // Cached group caption height, taken from CalculateGroupCaptionSize called
                    // with null rather than a specific group.
                    if (this.defaultGroupCaptionHeight < 0)
                    {
                        this.defaultGroupCaptionHeight = this.ribbon.CalculateGroupCaptionSize(null).Height;
                    }
                    return this.defaultGroupCaptionHeight;
                }
            }
            #endregion //DefaultGroupCaptionHeight

            #region DefaultGroupCaptionHeightWithBorders
            internal int DefaultGroupCaptionHeightWithBorders
            {
                get
                {
                    // Only the bottom group border is added, not the top one. For example, a
                    // caption height of 16 with a 1-pixel bottom border caches 17.
                    if (this.defaultGroupCaptionHeightWithBorders < 0)
                    {
                        this.defaultGroupCaptionHeightWithBorders =
                            this.DefaultGroupCaptionHeight + this.ribbon.GetGroupBorderWidths().Bottom;
                    }
                    return this.defaultGroupCaptionHeightWithBorders;
                }
            }
            #endregion //DefaultGroupCaptionHeightWithBorders

            #region QatBottomAreaBorderStyle
            internal UIElementBorderStyle QatBottomAreaBorderStyle
            {
                get
                {
                    // Mapped from the toolbars manager style on the first read. Every branch
                    // assigns a value other than Default, so the switch runs only once per reset.
                    if (this.qatBottomAreaBorder == UIElementBorderStyle.Default)
                    {
                        switch (ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Office2000:
                                this.qatBottomAreaBorder = UIElementBorderStyle.RaisedSoft;
                                break;
                            case ToolbarStyle.OfficeXP:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Rounded1Etched;
                                break;
                            case ToolbarStyle.Office2007:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Rounded3;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Rounded1;
                                break;
                            case ToolbarStyle.Office2003:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Rounded1Etched;
                                break;
                            case ToolbarStyle.VisualStudio2008:
                            case ToolbarStyle.Office2010:
                            case ToolbarStyle.Office2013:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Solid;
                                break;
                            // Any toolbar style not listed falls back to the same Rounded1Etched
                            // border as OfficeXP and Office2003.
                            default:
                                this.qatBottomAreaBorder = UIElementBorderStyle.Rounded1Etched;
                                break;
                        }
                    }

                    return this.qatBottomAreaBorder;
                }
            }
            #endregion //QatBottomAreaBorderStyle

            #region GroupToolAreaHeight
            internal int GroupToolAreaHeight
            {
                get
                {
                    // The tool area must fit either one large tool or three stacked small tools,
                    // whichever is taller. For example, large 66 and small 22 gives max(66, 66) =
                    // 66, while small 24 gives max(66, 72) = 72.
                    if (this.groupToolAreaHeight < 0)
                    {
                        this.groupToolAreaHeight = System.Math.Max(this.LargeGroupToolHeight, this.SmallGroupToolHeight * 3);
                    }
                    return this.groupToolAreaHeight;
                }
            }
            #endregion //GroupToolAreaHeight

            #region LargeGroupToolHeight
            internal int LargeGroupToolHeight
            {
                get
                {
                    // Calculated through CalculateGroupToolHeight with true and cached separately
                    // from the small tool height.
                    if (this.largeGroupToolHeight < 0)
                    {
                        this.largeGroupToolHeight = this.CalculateGroupToolHeight(true);
                    }
                    return this.largeGroupToolHeight;
                }
            }
            #endregion //LargeGroupToolHeight

            #region SmallGroupToolHeight
            internal int SmallGroupToolHeight
            {
                get
                {
                    // Same calculation as LargeGroupToolHeight but with false, cached in its own
                    // field.
                    if (this.smallGroupToolHeight < 0)
                    {
                        this.smallGroupToolHeight = this.CalculateGroupToolHeight(false);
                    }
                    return this.smallGroupToolHeight;
                }
            }
            #endregion //SmallGroupToolHeight

            #region FormCaptionButtonStyle
            internal UIElementButtonStyle FormCaptionButtonStyle
            {
                get
                {
                    // Resolved once and cached, so a high-contrast or style change after the first
                    // read is not seen until the field is Default again.
                    if (this.formCaptionButtonStyle == UIElementButtonStyle.Default)
                    {
                        UltraToolbarsManager manager = this.ribbon.toolbarsManager;

                        // With no toolbars manager the Office2007 ribbon button style is used,
                        // without checking high contrast.
                        if (manager == null)
                        {
                            this.formCaptionButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                        }
                        else if (manager.FormDisplayStyleResolved == FormDisplayStyle.BrowserTabs)
                        {                            
                            this.formCaptionButtonStyle = UIElementButtonStyle.Button;                                     
                        }
                        else
                        {
                            // For Office2007, Office2010 and Office2013, high contrast mode
                            // replaces the themed button with FlatBorderless. WindowsVista has no
                            // high-contrast check. All remaining styles, listed or not, get a
                            // plain Button.
                            switch (manager.StyleResolved)
                            {
                                case ToolbarStyle.Office2010:
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.FlatBorderless : UIElementButtonStyle.Office2010Button;
                                    break;

                                case ToolbarStyle.Office2013:
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.FlatBorderless : UIElementButtonStyle.Office2013Button;
                                    break;

                                case ToolbarStyle.WindowsVista:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.WindowsVistaButton;
                                    break;

                                case ToolbarStyle.Office2007:
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.FlatBorderless : UIElementButtonStyle.Office2007RibbonButton;
                                    break;

                                case ToolbarStyle.Office2000:
                                case ToolbarStyle.OfficeXP:
                                case ToolbarStyle.Office2003:
                                case ToolbarStyle.VisualStudio2005:
                                case ToolbarStyle.VisualStudio2008:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.Button;
                                    break;

                                default:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.Button;
                                    break;
                            }
                        }
                    }

                    return this.formCaptionButtonStyle;
                }
            }
            #endregion //FormCaptionButtonStyle

            #region PagerButtonStyle
            internal UIElementButtonStyle PagerButtonStyle
            {
                // Not cached on its own; it reads DialogBoxLauncherStyle on each access, so pager
                // buttons always share the dialog box launcher's style.
                get { return this.DialogBoxLauncherStyle; }
            }
            #endregion //PagerButtonStyle

            #region SystemMenuIconSize
            internal static Size SystemMenuIconSize
            {
                get
                {
                    // Static and recomputed on each read from the system small icon size, adding 4
                    // pixels to each dimension. For example, a 16x16 small icon gives 20x20.
                    Size value = SystemInformation.SmallIconSize;
                    value.Width += 4;
                    value.Height += 4;

                    return value;
                }
            } 
            #endregion //SystemMenuIconSize

            #endregion //Styles

            #endregion //Ribbon Area

            #region Ribbon Minimized Properties

            #region HideRibbonArea
            internal bool HideRibbonArea
            {
                get
                {
                    // Tri-state cache: Default means not yet decided. The decision comes from
                    // ShouldHideRibbonArea applied to the containing form size at the time of the
                    // first read, and stays until the field is Default again.
                    if (DefaultableBoolean.Default == this.hideRibbonArea)
                    {
                        if (this.ShouldHideRibbonArea(this.ribbon.ContainingFormSize))
                            this.hideRibbonArea = DefaultableBoolean.True;
                        else
                            this.hideRibbonArea = DefaultableBoolean.False;
                    }

                    return DefaultableBoolean.True == this.hideRibbonArea;
                }
            }
            #endregion //HideRibbonArea

            #endregion //Ribbon Minimized Properties

            #region Tab Page

            #region TabPageBorderStyle
            internal UIElementBorderStyle TabPageBorderStyle
            {
                get
                {
                    // Resolved from the ribbon's TabStyle on the first read and cached.
                    if (this.tabPageBorderStyle == UIElementBorderStyle.Default)
                    {
                        switch (this.TabStyle)
                        {
                            case TabStyle.Office2013Ribbon:
                                this.tabPageBorderStyle = UIElementBorderStyle.Solid;
                                break;
                            // For Office2010Ribbon, a VisualStudio2008 toolbar style or high
                            // contrast mode forces a solid border; otherwise the page uses
                            // Rounded4.
                            case TabStyle.Office2010Ribbon:
                                if (this.ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.VisualStudio2008)
                                    this.tabPageBorderStyle = UIElementBorderStyle.Solid;
                                else if (Infragistics.Win.Utilities.IsHighContrast)
                                    this.tabPageBorderStyle = UIElementBorderStyle.Solid;
                                else
                                    this.tabPageBorderStyle = UIElementBorderStyle.Rounded4;
                                break;
                            // For Office2007Ribbon, only the OfficeXP toolbar style overrides the
                            // tab manager's own page border style.
                            case TabStyle.Office2007Ribbon:
                                if (this.ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
                                    this.tabPageBorderStyle = UIElementBorderStyle.Rounded1Etched;
                                else
                                    this.tabPageBorderStyle = this.ribbon.TabManager.TabPageBorderStyle;
                                break;
                            case TabStyle.ScenicRibbon:
                                this.tabPageBorderStyle = UIElementBorderStyle.Rounded1Etched;
                                break;

                            // Unlisted tab styles defer to the tab manager, so a Default returned
                            // there leaves this field Default and the switch runs again on the
                            // next read.
                            default:
                                this.tabPageBorderStyle = this.ribbon.TabManager.TabPageBorderStyle;
                                break;
                        }
                    }

                    return this.tabPageBorderStyle;
                }
            }
            #endregion //TabPageBorderStyle

            #region TabPageHeight
            internal int TabPageHeight
            {
                get
                {
                    // Computed once as a sum. Example: tool area 66 + group caption 16 + group
                    // borders 1 + 1 + 2 for the focus rectangle + page borders 1 + 1 = 88.
                    if (this.tabPageHeight < 0)
                    {
                        int height = this.GroupToolAreaHeight;
                        height += this.DefaultGroupCaptionHeight;

                        UIElementBorderWidths borderWidths = this.ribbon.GetGroupBorderWidths();
                        height += borderWidths.Top + borderWidths.Bottom;

                        // Add space for the focus rectangle
                        height += 2;

                        // The group border widths are computed first and then the variable is
                        // reused for the tab page border widths, so both sets of top and bottom
                        // widths are added.
                        borderWidths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);

                        height += borderWidths.Top + borderWidths.Bottom;

                        this.tabPageHeight = height;
                    }

                    return this.tabPageHeight;
                }
            }
            #endregion //TabPageHeight

            #region TabPageVerticalOverlap
            internal int TabPageVerticalOverlap
            {
                get
                {
                    // The overlap is how many pixels the tab page is pulled up under the tab row;
                    // TabAreaHeight subtracts it.
                    if (this.tabPageVerticalOverlap < 0)
                    {
                        // When the tab item area is hidden, 0 is returned without being cached, so
                        // the check repeats on every read while the area stays hidden.
                        if (this.ribbon.TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Hidden)
                            return 0;

                        int overlap;

                        switch (this.TabPageBorderStyle)
                        {
                            case UIElementBorderStyle.Solid:
                            case UIElementBorderStyle.RaisedSoft:
                            case UIElementBorderStyle.Rounded1Etched:
                            case UIElementBorderStyle.Rounded4:
                                overlap = 1;
                                break;

                            case UIElementBorderStyle.Raised:
                                overlap = 2;
                                break;

                            // Other border styles use the style's top border width, calculated for
                            // the top side only.
                            default:
                                overlap = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle, Border3DSide.Top).Top;
                                break;
                        }

                        this.tabPageVerticalOverlap = overlap;
                    }

                    return this.tabPageVerticalOverlap;
                }
            }
            #endregion //TabPageVerticalOverlap

            #endregion //Tab Page

            #region Tab Item Area

            #region TabAreaHeight
            /// <summary>
            /// Not cached; it is recomputed on each read from TabItemAreaElementHeight and, when
            /// the page is shown in the tab area, from the cached TabPageHeight and
            /// TabPageVerticalOverlap.
            /// </summary>
            internal int TabAreaHeight
            {
                get
                {
                    int height = this.TabItemAreaElementHeight;

                    // Example: item area 24, page 88, overlap 1 gives 24 + 88 - 1 + 1 = 112. When
                    // the page is not shown in the tab area, only the item area height is
                    // returned.
                    if (this.ribbon.IsTabPageVisibleInTabArea)
                    {
                        height += this.TabPageHeight;
                        height -= this.TabPageVerticalOverlap;

                        // Add 1 to compensate for some nuances in the drawing code.
                        // Specifically, for the hand-rounded tab pages, the title
                        // row paints 1 pixel under the tab row, and the group
                        // area paints a 1-pixel border with the tab page color
                        // on top of the title strip connector element. However,
                        // the connector element is only the vertical overlap + 1
                        // pixels, so the remaining 1 pixel ended up being picked
                        // up by the tab item area element, and clipped off. 
                        height++;
                    }

                    return height;
                }
            }
            #endregion //TabAreaHeight

            #region TabAreaInsetHorizontal
            internal int TabAreaInsetHorizontal
            {
                get
                {
                    // Recomputed per read. Fluent, Scenic and every unlisted style get a 1-pixel
                    // inset; only Office2010 and Office2013 get 0.
                    switch (this.ribbon.Style)
                    {
                        case RibbonStyle.Fluent:
                        case RibbonStyle.Scenic:
                            return 1;
                        case RibbonStyle.Office2010:
                        case RibbonStyle.Office2013:
                            return 0;
                        default:
                            return 1;
                    }
                }
            }
            #endregion //TabAreaInsetHorizontal

            #region TabItemAreaElementHeight
            internal int TabItemAreaElementHeight
            {
                get
                {
                    // Not cached. A hidden tab item area has no height at all, and none of the
                    // minimums below are applied.
                    if (this.ribbon.TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Hidden)
                        return 0;

                    int height = this.ribbon.TabManager.TabAreaSize.Height;

                    if (this.ribbon.IsTabItemToolbarVisible)
                    {
                        // When the tab item toolbar is shown, the row must be at least as tall as
                        // that toolbar.
                        height = System.Math.Max(height, this.TabItemToolbarHeight);
                    }

                    int captionPadding = this.CaptionAreaPaddingTopResolved;

                    FileMenuButtonStyle appMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;
                    // The Orb button spans the caption and the tab row. If their combined height
                    // is below button height + top padding + 4, the tab row grows to make up the
                    // difference.
                    if (appMenuButtonStyle == FileMenuButtonStyle.Orb)
                    {
                        // Ensure there's enough room for the application menu button.
                        if (height + this.CaptionAreaHeight <
                            RibbonMetrics.ApplicationMenuButtonSize.Height + captionPadding + 4)
                        {
                            // Example: button 40, caption 22, padding 4. The threshold is 40 + 4 +
                            // 4 = 48. A row of 20 gives 42 < 48, so height becomes 40 - (22 - 8) =
                            // 26, and 26 + 22 = 48 exactly meets the threshold.
                            height = RibbonMetrics.ApplicationMenuButtonSize.Height - (this.CaptionAreaHeight - (captionPadding + 4));
                        }
                    }

                    // The TabShaped file menu button instead sets a fixed floor of 18 + 5 = 23
                    // pixels on the row.
                    if (appMenuButtonStyle == FileMenuButtonStyle.TabShaped)
                    {
                        // Ensure there's enough room for the tab-shaped file menu button.
                        height = System.Math.Max(height, 18 + 5);
                    }

                    return height;
                }
            }
            #endregion //TabItemAreaElementHeight

            #region TabItemToolbarWidth
            internal int TabItemToolbarWidth
            {
                // Read straight from the tab item toolbar on each access and never cached.
                get { return this.ribbon.TabItemToolbar.Width; }
            }
            #endregion //TabItemToolbarWidth

            #region TabItemToolbarHeight
            internal int TabItemToolbarHeight
            {
                // Read straight from the tab item toolbar on each access; TabItemAreaElementHeight
                // uses it as a minimum row height.
                get { return this.ribbon.TabItemToolbar.Height; }
            }
            #endregion //TabItemToolbarHeight

            #region ScenicApplicationMenuButtonWidth
            /// <summary>
            /// Gets/sets the cached width of the application menu button when the RibbonStyle is set to <see cref="RibbonStyle.Scenic"/>.
            /// </summary>
            internal int ScenicApplicationMenuButtonWidth
            {
                get
                {
                    // A negative cache means the width is unknown.
                    if (this.cachedScenicApplicationMenuButtonWidth < 0)
                    {
                        // A tab area element is looked up only to decide how the width is
                        // obtained.
                        RibbonTabAreaUIElement taElem = this.ribbon.GetRibbonElement(typeof(RibbonTabAreaUIElement)) as RibbonTabAreaUIElement;

                        // When no tab area element belongs to this ribbon, the width is estimated
                        // by measuring the text "WWWW" in the tab metrics font with default
                        // appearance data; the font is disposed after measuring.
                        if (taElem == null || taElem.Ribbon != this.ribbon)
                        {
                            using (Font tabItemFont = this.ribbon.CreateTabMetricsFont())
                            {
                                AppearanceData appData = new AppearanceData();

                                this.cachedScenicApplicationMenuButtonWidth = this.ribbon.ToolbarsManager.MeasureString(ref appData, tabItemFont, "WWWW").Width;
                            }
                        }
                        else if (this.cachedScenicApplicationMenuButtonWidth < 0)
                        {
                            // When an element exists, the calculation is handed to that element
                            // and no value is assigned here, so the returned value is whatever the
                            // field holds after that call.
                            taElem.CalculateWidthOfTabShappedFileMenuButton();
                        }

                        // Clearing the cached tab area size makes MaxAvailableTabAreaSize
                        // recompute on its next read, because that getter rebuilds whenever its
                        // field is empty.
                        this.maxAvailableTabAreaSize = Size.Empty;
                    }

                    return this.cachedScenicApplicationMenuButtonWidth;
                }
                set
                {
                    // Setting a width also clears the cached tab area size, for the same reason as
                    // in the getter.
                    this.cachedScenicApplicationMenuButtonWidth = value;

                    this.maxAvailableTabAreaSize = Size.Empty;
                }
            }
            #endregion //ScenicApplicationMenuButtonWidth

            #endregion //Tab Item Area

            #region Qat Properties

            #region QatBottomAreaBorderSides
            internal Border3DSide QatBottomAreaBorderSides
            {
                get
                {
                    // Recomputed per read. The result is a flags value: Scenic borders only the
                    // top and bottom, Office2010 only the bottom, Office2013 none (0), and any
                    // other style all sides.
                    switch (this.ribbon.Style)
                    {
                        case RibbonStyle.Scenic:
                            return Border3DSide.Bottom | Border3DSide.Top;

                        case RibbonStyle.Office2010:
                            return Border3DSide.Bottom;

                        case RibbonStyle.Office2013:
                            // no borders
                            return 0;

                        default:
                            return Border3DSide.All;
                    }
                }
            } 
            #endregion //QatBottomAreaBorderSides

            #region QatBottomAreaHeight
            internal int QatBottomAreaHeight
            {
                get
                {
                    if (this.qatBottomAreaHeight < 0)
                    {
                        // Cached as the QAT height plus the top and bottom border widths for the
                        // current style and sides, plus PreQatBottomAreaSpacing. For example, 22 +
                        // 1 + 1 + 3 = 27.
                        int height = this.QatHeight;
                        UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle, this.QatBottomAreaBorderSides);
                        height += borderWidths.Top + borderWidths.Bottom;
                        height += this.PreQatBottomAreaSpacing;

                        this.qatBottomAreaHeight = height;
                    }
                    return this.qatBottomAreaHeight;
                }
            }
            #endregion //QatBottomAreaHeight

            #region QatBottomToolWidthAvailable
            internal int QatBottomToolWidthAvailable
            {
                get
                {
                    if (this.qatBottomToolWidthAvailable < 0)
                    {
                        // Cached as the ribbon container extent minus the left and right border
                        // widths of the bottom QAT area, using the same style and sides as
                        // QatBottomAreaHeight.
                        int width = this.ribbon.RibbonContainerExtent;
                        UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle, this.QatBottomAreaBorderSides);
                        width -= borderWidths.Left + borderWidths.Right;

                        this.qatBottomToolWidthAvailable = width;
                    }
                    return this.qatBottomToolWidthAvailable;
                }
            }
            #endregion //QatBottomToolWidthAvailable

            #region QatCaptionAreaOverlapResolved
            internal int QatCaptionAreaOverlapResolved
            {
                get
                {
                    // Recomputed per read. The 2-pixel overlap applies only to the Scenic style
                    // when themes are not active; every other case returns 0.
                    if (this.ribbon.Style == RibbonStyle.Scenic && !this.ribbon.ToolbarsManager.ThemesActive)
                        return 2;

                    return 0;
                }
            }
            #endregion //QatCaptionAreaOverlapResolved
                    
            #region QatCustomizeButtonWidth
            internal int QatCustomizeButtonWidth
            {
                get
                {
                    if (this.qatCustomizeButtonWidth < 0)
                    {
                        // The width is the logical size of the quick customize tool instance,
                        // cached after the first read.
                        ToolBase qatCustomizeTool = this.ribbon.QuickAccessToolbar.QuickCustomizeTool;
                        int width = qatCustomizeTool.CalculateLogicalSizeOfToolInstance().Width;

                        this.qatCustomizeButtonWidth = width;
                    }

                    return this.qatCustomizeButtonWidth;
                }
            }
            #endregion //QatCustomizeButtonWidth

            #region QatExtentOnTop
            /// <summary>
            /// Gets the extent to use for the QAT if docked on top.
            /// </summary>
            internal int QatExtentOnTop
            {
                get
                {
                    // Not cached, and despite the variable name the value is a horizontal width.
                    // With no visible QAT tools the result is 0.
                    int top = 0;
                    if (ribbon.QuickAccessToolbar.Tools.ContainsVisibleTools(false))
                    {
                        top = QatWidthActual;

                        // Example: an actual QAT width of 100 in the Office2007 style with the Orb
                        // button gives 100 + 9 + 2 + 12 = 123.
                        if (ribbon.Style == RibbonStyle.Office2007)
                        {
                            top = top + 9;
                            top += 2;
                        }

                        // If present, we add the width reserved for the application menu button.
                        if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                        {
                            top += 12;
                        }
                    }

                    return top;
                }
            }
            #endregion //QatExtentOnTop

            #region QatHeight
            internal int QatHeight
            {
                get
                {
                    // The height comes from the toolbar's CalcHeight with false and is cached in
                    // the field named for all tools.
                    if (this.qatHeightForAllTools < 0)
                    {
                        this.qatHeightForAllTools = this.ribbon.QuickAccessToolbar.CalcHeight(false);
                    }

                    return this.qatHeightForAllTools;
                }
            }
            #endregion //QatHeight

            #region QatTopAreaToolWidthAvailable
            internal int QatTopAreaToolWidthAvailable
            {
                get
                {
                    // Width left for QAT tools when the QAT sits in the caption. The container
                    // width is reduced by the fixed items, then by a reserved center part, and
                    // then capped so the tools stop before the first contextual tab.
                    if (this.qatTopAreaToolWidthAvailable < 0)
                    {
                        // Start with the full area, then subtract some, until we get the total available width.
                        int containerWidth = this.ribbon.RibbonContainerExtent;

                        // elementWidth starts at the full container width and has each reserved
                        // piece subtracted from it.
                        int elementWidth = containerWidth;
                        FileMenuButtonStyle appMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;

                        if (appMenuButtonStyle == FileMenuButtonStyle.Orb)
                        {
                            elementWidth -= RibbonMetrics.ApplicationMenuButtonSize.Width;
                        }

                        // Unlike MinimumCaptionAreaWidth, this is a separate check rather than an
                        // else branch, so the Orb width and the system menu icon can both be
                        // subtracted.
                        if (this.ribbon.IsSystemMenuVisibleInCaption(true))
                        {
                            elementWidth -= RibbonMetrics.SystemMenuIconSize.Width;
                        }

                        // See if there are any tools in the caption area.
                        int contextualTabCaptionWidth = 0;
                        // int.MaxValue acts as no limit. It stays that way when no contextual tabs
                        // are found, so the final Min leaves elementWidth unchanged.
                        int nextTabMinWidth = int.MaxValue;

                        Size captionButtonsSize = this.GetCaptionButtonsSize(true);
                        int captionButtonAreaWidth = captionButtonsSize.Width;
                        if (this.ShowContextualTabGroupCaptions)
                        {
                            TabManager tabManager = this.ribbon.TabManager;

                            IList visibleTabs = this.ribbon.Tabs.VisibleTabs;
                            int interTabSpacing = tabManager.InterTabSpacingResolved;

                            int contextualTabGroupCount = 0;

                            // Walks backwards from the last visible tab, summing the run of
                            // trailing contextual tabs (and the designer add tab). Inter-tab
                            // spacing is added only between counted tabs, not before the first
                            // one.
                            for (int i = visibleTabs.Count - 1; i >= 0; i--)
                            {
                                ITabItem tab = (ITabItem)visibleTabs[i];

                                if (!tab.Visible)
                                    continue;

                                // If this isn't the AddTab, and isn't contextual, then we know
                                // that we're done looping.
                                if (tab != this.ribbon.DesignerAddTab)
                                    if (!(tab is RibbonTab) || ((RibbonTab)tab).ContextualTabGroup == null)
                                        break;

                                Size tabSize = tabManager.GetTabItemSize(tab);

                                contextualTabCaptionWidth += tabSize.Width;

                                if (contextualTabGroupCount > 0)
                                    contextualTabCaptionWidth += interTabSpacing;

                                contextualTabGroupCount++;
                            }

                            // If we found at least 1 contextual tab, then we need to give all
                            // the space up to the closest non-contextual tab from our rightmost
                            // contextual tab.
                            //
                            if (contextualTabGroupCount > 0)
                            {
                                // Despite its name, this variable counts the leading
                                // non-contextual tabs that have been summed.
                                int contextualTabWidthInCaptionArea = 0;

                                // nextTabMinWidth becomes the x position where the first
                                // contextual tab starts: the space before the tabs, plus the Orb
                                // width, plus the widths of the leading ordinary tabs.
                                nextTabMinWidth = this.ribbon.TabManager.SpaceBeforeTabsResolved;

                                if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                                    nextTabMinWidth += ApplicationMenuButtonSize.Width;

                                // The loop stops one short of the last visible tab, so the last
                                // tab is never added to the leading run.
                                for (int i = 0, count = visibleTabs.Count; i < count - 1; i++)
                                {
                                    ITabItem tab = (ITabItem)visibleTabs[i];

                                    if (!tab.Visible)
                                        continue;

                                    // If we found an AddTab, or a RibbonTab that is a contextual
                                    // tab, then we know that's the spot we need to stop at.
                                    //
                                    if (tab == this.ribbon.DesignerAddTab ||
                                        (tab is RibbonTab && ((RibbonTab)tab).ContextualTabGroup != null))
                                        break;

                                    Size tabSize = tabManager.GetTabItemSize(tab);

                                    nextTabMinWidth += tabSize.Width;

                                    // If we have an inter-tab spacing, or we have at least 1
                                    // non-contextual tab before this one, then add the width.
                                    if (interTabSpacing > 0 || contextualTabWidthInCaptionArea > 0)
                                        nextTabMinWidth += interTabSpacing;

                                    contextualTabWidthInCaptionArea++;
                                }
                            }

                            // Reserve room for the caption buttons as well.
                            contextualTabCaptionWidth += captionButtonAreaWidth;
                        }

                        // The minimum center reserve is the caption buttons plus
                        // MinimumCaptionWidth. It is compared against the contextual width, which
                        // already includes the caption buttons when captions are shown.
                        int maxMinimumWidth = captionButtonAreaWidth + MinimumCaptionWidth;

                        if (this.ribbon.Style == RibbonStyle.Office2007)
                        {
                            elementWidth -= 9; // left and right borders of the caption element

                            if (appMenuButtonStyle == FileMenuButtonStyle.Orb)
                                elementWidth -= 5; // QAT has a 5px left border inside its area

                            elementWidth -= 2;
                        }
                        
                        int qatCustomizeButtonWidth = this.QatCustomizeButtonWidth + 
                                                      1 + // missing 1 px from the custom to create a border
                                                      2;  // remaining panel background (missed from the custom to the extreme right)

                        // The customize button plus 3 more pixels is always reserved to the right
                        // of the QAT tools.
                        elementWidth -= qatCustomizeButtonWidth;

                        // totalElementWidth is the sum of everything subtracted so far: button,
                        // icon, borders and customize area. It is measured before the center
                        // reserve is taken off.
                        int totalElementWidth = containerWidth - elementWidth;

                        // Example: container 800, Orb 40, no icon, customize 13 + 3, so
                        // elementWidth = 744 and total = 56. Contextual tabs 60 and 70 with
                        // spacing 2, plus 100 for buttons, gives 232 against a minimum of 150,
                        // leaving 744 - 232 = 512.
                        int reservedCenter = System.Math.Max(contextualTabCaptionWidth, maxMinimumWidth);

                        elementWidth -= reservedCenter;

                        // Limit the tool area to the amount of space remaining before the contextual tab.
                        elementWidth = System.Math.Min(elementWidth, nextTabMinWidth - totalElementWidth);

                        this.qatTopAreaToolWidthAvailable = elementWidth;
                    }

                    return this.qatTopAreaToolWidthAvailable;
                }
            }
            #endregion //QatTopAreaToolWidthAvailable

            #region QatWidthActual
            internal int QatWidthActual
            {
                get
                {
                    // The QAT width is read only after AdjustQatWidthIfNecessary has run, so the
                    // width reflects that adjustment; the two steps must stay in this order.
                    if (this.qatWidthActual < 0)
                    {
                        // This forces all tools in the QAT to be the same width, so that we can get our total width
                        // correct for the calculations we're about to do.
                        this.AdjustQatWidthIfNecessary();

                        this.qatWidthActual = this.ribbon.QuickAccessToolbar.Width;

                        UltraToolbarsManager manager = this.ribbon.ToolbarsManager;
                        // The manager's tool layout version is recorded alongside the cached
                        // width. It is not recorded when there is no manager.
                        if (manager != null)
                            this.toolsLayoutVersion = manager.ToolLayoutVersion;
                    }

                    return this.qatWidthActual;
                }
            }
            #endregion //QatWidthActual

            #endregion //Qat Properties

            #endregion //Internal Properties

            #region Ribbon Area

            #region Sizes

            #region MaxAvailableTabAreaSize
            internal Size MaxAvailableTabAreaSize
            {
                get
                {
                    // Size.Empty (0 x 0) marks the cache as unset. When no ribbon container exists
                    // the computed result is also empty, so the computation repeats on every read.
                    if (this.maxAvailableTabAreaSize.IsEmpty)
                    {
                        Size res = Size.Empty;

                        Control control = this.ribbon.RibbonContainer;

                        if (control != null )
                        {
                            // We need to exclude the tab item toolbar when calculating the
                            // maximum tab area since ideally these are capped to the left/right
                            // of the form caption (aka tab item area).
                            //
                            res.Width = this.ribbon.RibbonContainerExtent;
                            res.Width -= this.ribbon.TabItemElementHorizontalInsetLeft;
                            res.Width -= this.ribbon.TabItemElementHorizontalInsetRight;

                            UltraToolbarsManager manager = this.ribbon.ToolbarsManager;
                            if (manager != null)
                            {
                                // Use the docked container area
                                Control ctrl = manager.DockWithinContainer;

                                // The height is the client height of the manager's dock container.
                                // It stays 0 when there is no manager or no dock container.
                                if (ctrl != null)
                                    res.Height = ctrl.ClientSize.Height;
                            }
                        }

                        this.maxAvailableTabAreaSize = res;
                    }

                    // Only a copy is adjusted: the returned width is raised to
                    // MinimumTabItemExtent if smaller, while the cached field keeps the raw width.
                    // For example, a raw 120 with a minimum of 134 returns 134.
                    Size result = this.maxAvailableTabAreaSize;

                    if (result.Width < this.MinimumTabItemExtent)
                    {
                        result.Width = this.MinimumTabItemExtent;
                    }


                    return result;
                } 
            }
            #endregion //MaxAvailableTabAreaSize

            #region MinAvailableTabAreaWidth
            internal int MinAvailableTabAreaWidth
            {
                get
                {
                    // Room for two pager buttons plus one minimally visible tab, cached after the
                    // first read. For example, a pager extent of 10 gives 20 plus
                    // MinVisibleTabWidth.
                    if (this.minAvailableTabAreaWidth < 0)
                        this.minAvailableTabAreaWidth = (2 * this.PagerButtonExtentResolved) + MinVisibleTabWidth;

                    return this.minAvailableTabAreaWidth;
                }
            } 
            #endregion //MinAvailableTabAreaWidth

            #region MinTabWidth
            internal int MinTabWidth
            {
                get
                {
                    if (this.minTabWidth < 0)
                    {
                        // The minimum is a fixed 19 pixels plus the tab item's left and right
                        // borders, passed through the touch mode width adjustment and then cached.
                        int width = 19;

                        // The cast requires the ribbon's TabManager to be a RibbonTabManager; any
                        // other type throws InvalidCastException.
                        UIElementBorderWidths tabItemBorders = ((RibbonTabManager)this.ribbon.TabManager).TabItemBorderWidths;
                        width += tabItemBorders.Left + tabItemBorders.Right;

                        this.minTabWidth = this.ribbon.ToolbarsManager.AdjustWidthForTouchMode(width, false);
                    }

                    return this.minTabWidth;
                }
            }
            #endregion //MinTabWidth

            #region PagerButtonExtentResolved
            internal int PagerButtonExtentResolved
            {
                // Not cached. The extent never drops below 10, so an unset negative field or 6
                // both give 10, while 14 stays 14.
                get { return System.Math.Max(this.pagerButtonExtent, 10); }
            }
            #endregion //PagerButtonExtentResolved

            #endregion //Sizes

            #region Visible Properties

            #region ShowContextualTabGroupCaptions
            internal bool ShowContextualTabGroupCaptions
            {
                get
                {
                    // With no visible contextual tab groups the answer is false, and the cached
                    // tri-state is neither read nor changed.
                    if (this.ribbon.ContextualTabGroups.VisibleTabGroupsCount == 0)
                        return false;

                    if (this.showContextualTabGroupCaptions == DefaultableBoolean.Default)
                    {
                        // Decided once: captions are shown when the minimum tab extent fits in the
                        // available tab area width and the ribbon area is not hidden. The decision
                        // is kept until the field returns to Default.
                        if (MinimumTabItemExtent <= this.MaxAvailableTabAreaSize.Width &&
                            !this.HideRibbonArea)
                        {
                            this.showContextualTabGroupCaptions = DefaultableBoolean.True;
                        }
                        else
                        {
                            this.showContextualTabGroupCaptions = DefaultableBoolean.False;
                        }
                    }

                    return DefaultableBoolean.True == this.showContextualTabGroupCaptions;
                }
            }
            #endregion //ShowContextualTabGroupCaptions

            #endregion //Visible Properties

            #region Paged Star/Backstage View Properties

            #region AdvancedButtonSize
            internal Size DialogBoxLauncherSize
            {
                get
                {
                    // An empty size means not yet computed.
                    if (this.advancedButtonSize.IsEmpty)
                    {
                        // The size is derived from the dialog box launcher glyph image, so
                        // GetDialogBoxLauncherGlyph must return an image here.
                        Image image = this.ribbon.ToolbarsManager.GetDialogBoxLauncherGlyph();

                        // The glyph size is first adjusted for touch mode with the default touch
                        // element sizes, then 4 pixels of padding are added to each dimension,
                        // then the button borders. For example, a 5x5 glyph becomes 9x9, and with
                        // 1-pixel borders 11x11.
                        this.advancedButtonSize = this.ribbon.ToolbarsManager.AdjustSizeForTouchMode(image.Size,
                            Infragistics.Win.Touch.TouchElementSizes.Default);

                        // add padding
                        this.advancedButtonSize.Width += 4;
                        this.advancedButtonSize.Height += 4;

                        // add space for borders
                        UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(
                                this.DialogBoxLauncherStyle, 
                                UIElementButtonState.Default, 
                                Border3DSide.All, 
                                null,
                                true);

                        this.advancedButtonSize.Width += borderWidths.Left + borderWidths.Right;
                        this.advancedButtonSize.Height += borderWidths.Bottom + borderWidths.Top;
                    }

                    return this.advancedButtonSize;
                } 
            }
            #endregion //AdvancedButtonSize

            #region AdvancedButtonStyle
            /// <summary>
            /// Returns the <see cref="UIElementButtonStyle"/> to use for 
            /// the dialog box launcher buttons
            /// </summary>
            internal UIElementButtonStyle DialogBoxLauncherStyle
            {
                get
                {
                    // Mapped from the toolbars manager style. Toolbar styles without a case leave
                    // the field Default, so the switch runs again on every read and Default is
                    // returned. CollapsedRibbonGroupButtonStyle, PagerButtonStyle and
                    // DialogBoxLauncherSize all pass this value on.
                    if (this.advancedButtonStyle == UIElementButtonStyle.Default)
                    {
                        switch (this.ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Office2000:
                                this.advancedButtonStyle = UIElementButtonStyle.PopupSoft;
                                break;
                            case ToolbarStyle.OfficeXP:
                            // OfficeXP and WindowsVista share the Windows XP command button style.
                            case ToolbarStyle.WindowsVista:
                                this.advancedButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                this.advancedButtonStyle = UIElementButtonStyle.VisualStudio2005Button;
                                break;
                            case ToolbarStyle.Office2003:
                                this.advancedButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
                                break;
                            case ToolbarStyle.Office2007:
                                this.advancedButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                                break;
                            case ToolbarStyle.VisualStudio2008:
                                this.advancedButtonStyle = UIElementButtonStyle.VisualStudio2008Button;
                                break;
                            case ToolbarStyle.Office2010:
                                this.advancedButtonStyle = UIElementButtonStyle.Office2010Button;
                                break;
                            case ToolbarStyle.Office2013:
                                this.advancedButtonStyle = UIElementButtonStyle.Office2013Button;
                                break;
                        }
                    }

                    return this.advancedButtonStyle;
                }
            } 
            #endregion //AdvancedButtonStyle

            #endregion //Paged Star/Backstage View Properties

            #endregion //Ribbon Area
        }
        #endregion //nested class: RibbonMetrics
    }
    #endregion //module: Ribbon
}
