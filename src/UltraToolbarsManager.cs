using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase,
        Infragistics.Shared.IUltraLicensedComponent,
        System.ComponentModel.ISupportInitialize,
        IToolsCollectionOwner,
        System.ComponentModel.IExtenderProvider,
        System.Windows.Forms.IMessageFilter,
        Infragistics.Win.IImageListProvider,
        Infragistics.Win.IPopupItemProvider,
        IToolbarsManager,
        Infragistics.Shared.Serialization.ICodeDomSerializableEX,
        Infragistics.Shared.Serialization.ICodeDomSerializable,
        Infragistics.Win.IValidatorClient,
        System.Configuration.IPersistComponentSettings,
        Infragistics.Win.IHandleUserPreferenceChanged,
        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner,
        IUltraToolbarsManagerDesignerInfo
    {
        /// <summary>
        /// Resets the ShowShortcutsInToolTips property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowShortcutsInToolTips()
        {
            this.ShowShortcutsInToolTips = false;
        }

        #region ShowToolTips

        /// <summary>
        /// Returns/Sets whether or not the UltraToolTipManager displays a ToolTip for a Tool when the mouse is positioned over it.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ShowToolTips")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowToolTips
        {
            get { return this.showToolTips; }
            set
            {
                if (value != this.showToolTips)
                {
                    this.showToolTips = value;
                    this.NotifyPropChange(PropertyIds.ShowToolTips);
                }
            }
        }
        #endregion 	//ShowToolTips

        #region ShouldSerializeShowToolTips

        /// <summary>
        /// Indicates if ShowToolTips should be persisted in code
        /// </summary>
        /// <returns>True if value has changed from default</returns>
        protected bool ShouldSerializeShowToolTips()
        {
            return this.showToolTips != true;
        }

        #region ResetShowToolTips
        /// <summary>
        /// Resets the ShowToolTips property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowToolTips()
        {
            this.ShowToolTips = true;
        }
        #endregion ResetShowToolTips
        #endregion  ShouldSerializeShowToolTips

        /// <summary>
        /// Sets the animation transition areas
        /// </summary>
        [DefaultValue(ToolbarTransitionAreas.Default)]
        [LocalizedDescription("LD_UltraToolbarsManager_P_TransitionAreas")]
        [LocalizedCategory("LC_Behavior")]
        [Editor(typeof(DefaultableFlagsEnumerationUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ToolbarTransitionAreas TransitionAreas
        {
            get
            {
                return this.transitionAreas;
            }

            set
            {
                // return if the value being set is the same as the
                // existing value
                //
                if (value == this.transitionAreas)
                    return;

                this.transitionAreas = value;

                this.NotifyPropChange(PropertyIds.TransitionAreas);
            }
        }

        /// <summary>
        /// Returns those areas where visual animation should occur when changes are made to the UI.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When <b>TransitionAreas</b> is left at its default, the areas are resolved from the resolved style as displayed below:
        /// <list type="table">
        /// <listheader> 
        /// <term><b>ToolbarStyle</b></term>
        /// <description><b>Default TransitionAreas</b></description>
        /// </listheader>		
        /// <item> 
        /// <term>Office2000, OfficeXP, Office2003, VisualStudio2005</term> 
        /// <description><b>Ribbon</b></description>
        /// </item>		
        /// <item> 
        /// <term>Office2007, RibbonGlass, Windows7Taskbar, Windows7</term> 
        /// <description><b>Ribbon</b></description>
        /// </item>		
        /// <item> 
        /// <term>Office2007SlimQAT</term> 
        /// <description><b>MainMenuTools</b></description>
        /// </item>
        /// <item> 
        /// <term>Any other</term> 
        /// <description><b>None</b></description>
        /// </item>
        /// </list>
        /// In design mode, in high contrast mode and while a gesture is in progress, <b>None</b> is returned.
        /// </p>
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolbarTransitionAreas TransitionAreasResolved
        {
            get
            {
                // Design mode and high contrast always disable animation, whatever TransitionAreas
                // holds.
                if (this.IsDesignMode || Infragistics.Win.Utilities.IsHighContrast)
                {
                    return ToolbarTransitionAreas.None;
                }

                if (this.GestureInProgress)
                {
                    // If a gesture is in progress then animations are skipped to make the UI more responsive
                    return ToolbarTransitionAreas.None;
                }

                // An explicit TransitionAreas value is used as is; only Default is derived from
                // StyleResolved.
                ToolbarTransitionAreas transitionAreasValue = this.transitionAreas;
                if (transitionAreasValue == ToolbarTransitionAreas.Default)
                {
                    switch (this.StyleResolved)
                    {
                        case ToolbarStyle.Office2000:
                        case ToolbarStyle.OfficeXP:
                        case ToolbarStyle.Office2003:
                        case ToolbarStyle.VisualStudio2005:
                        case ToolbarStyle.Office2007:
                        case ToolbarStyle.RibbonGlass:
                        case ToolbarStyle.Windows7Taskbar:
                        case ToolbarStyle.Windows7:
                            transitionAreasValue = ToolbarTransitionAreas.Ribbon;
                            break;
                        case ToolbarStyle.Office2007SlimQAT:
                            transitionAreasValue = ToolbarTransitionAreas.MainMenuTools;
                            break;
                        default:
                            transitionAreasValue = ToolbarTransitionAreas.None;
                            break;
                    }
                }

                // This runs after Default is resolved, so AutoHideDockArea is removed from both
                // explicit and derived values whenever a Windows 7 style ribbon is on the glass
                // area.
                switch (this.StyleResolved)
                {
                    case ToolbarStyle.Windows7Taskbar:
                    case ToolbarStyle.Windows7:
                        if (this.ribbon is not null && this.ribbon.IsOnGlassArea)
                        {
                            // Example: Ribbon | AutoHideDockArea becomes Ribbon; a value without
                            // that flag passes through unchanged.
                            transitionAreasValue &= ~ToolbarTransitionAreas.AutoHideDockArea;
                        }
                        break;
                }

                return transitionAreasValue;
            }
        }

        /// <summary>
        /// Returns true and overwrites currentStyle only when a mergeable MDI parent manager is
        /// found; on false the caller's value is left untouched.
        /// </summary>
        private bool GetParentFormToolbarStyle(ref ToolbarStyle currentStyle)
        {
            if (!this.MdiMergeable)
                return false;

            Form form = this.FindForm();
            if (form != null && form.MdiParent != null)
            {
                UltraToolbarsManager mdiParentManager = UltraToolbarsManager.FromForm(form.MdiParent);
                if (mdiParentManager != null && mdiParentManager.MdiMergeable == true)
                {
                    // use parent form's settings
                    currentStyle = mdiParentManager.StyleResolved;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the resolved value of the <em>Style</em> property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolbarStyle StyleResolved
        {
            get
            {
                // Resolution runs only when the cache is marked dirty; otherwise the last resolved
                // style is returned unchanged. Anything that can change the outcome (ribbon
                // visibility, form display style, MDI parent, Style) has to mark the cache dirty,
                // or a stale style keeps being returned.
                if (this.cachedResolvedStyleDirty)
                {
                    object relatedVal;

                    if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.Style, out relatedVal) == false)
                    {
                        // VisualStudio2005 is the fallback when no MDI parent manager, ribbon,
                        // compact or minimized ribbon display style, or visible navigation toolbar
                        // suggests another style.
                        ToolbarStyle currentStyle = ToolbarStyle.VisualStudio2005;

                        // An explicit MDI parent manager wins over every other source, so a merged
                        // child always resolves to its parent's style.
                        if (this.mdiParentManager != null)
                        {
                            currentStyle = this.mdiParentManager.StyleResolved;
                        }
                        else if (!this.GetParentFormToolbarStyle(ref currentStyle))
                        {
                            // A visible ribbon, or a compact or minimized ribbon display style,
                            // counts as the ribbon look even when Style is Default.
                            if (this.ribbon != null && this.ribbon.VisibleResolved ||
                                this.FormDisplayStyleResolved == FormDisplayStyle.RibbonCompact || this.FormDisplayStyleResolved == FormDisplayStyle.RibbonMinimized)
                            {
                                currentStyle = ToolbarStyle.Office2007;
                            }
                            else if (this.HasNavigationToolbar && this.NavigationToolbar.VisibleResolved)
                            {
                                currentStyle = ToolbarStyle.Office2007SlimQAT;
                            }
                        }

                        // When the ribbon look was inferred and Style is Office2007SlimQAT,
                        // Office2007 is cached instead of SlimQAT, so the SlimQAT value does not
                        // survive while a ribbon is present.
                        if (currentStyle == ToolbarStyle.Office2007 && this.style == ToolbarStyle.Office2007SlimQAT)
                        {
                            relatedVal = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.Style, ToolbarStyle.Office2007, ToolbarStyle.Default, currentStyle);
                        }
                        else if (!this.EnforceOffice2007Resolution ||
                            this.style == ToolbarStyle.RibbonGlass ||
                            this.style == ToolbarStyle.Windows7Taskbar ||
                            this.style == ToolbarStyle.Windows7
                            )
                        {
                            relatedVal = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.Style, this.style, ToolbarStyle.Default, currentStyle);
                        }
                        else
                        {
                            // Office 2007 resolution is enforced
                            relatedVal = this.ComponentRole.CachePropertyValue(null, null, new object[] { ToolbarStyle.Default }, ToolbarStyle.Office2007, 2);
                        }
                    }

                    ToolbarStyle style = (ToolbarStyle)relatedVal;
                    // The dirty flag is cleared only after relatedVal is final, so a failed cache
                    // lookup or an exception above leaves the cache marked dirty and the next read
                    // retries.
                    this.cachedResolvedStyleDirty = false;

                    // remember whether the resolved style changed
                    bool refreshForGlowManagerUsage = this.cachedResolvedStyle != style;
                    this.cachedResolvedStyle = style;
                    // "Office2007SlimQAT" resolves to "Office2007" when the ribbon is visible
                    // or the form display style is not QuickAccessToolbarAbove
                    if (this.cachedResolvedStyle == ToolbarStyle.Office2007SlimQAT)
                    {
                        // Example: Style is Office2007SlimQAT, the ribbon is hidden and
                        // FormDisplayStyle is QuickAccessToolbarAbove, so SlimQAT is kept; if the
                        // ribbon becomes visible or the display style changes, Office2007 is
                        // cached instead.
                        if (this.ribbon != null && this.ribbon.VisibleResolved
                            || this.FormDisplayStyleResolved != FormDisplayStyle.QuickAccessToolbarAbove)
                        {
                            this.cachedResolvedStyle = ToolbarStyle.Office2007;
                        }
                    }

                    // if the resolved style changed, refresh the glow manager usage for this component
                    //
                    if (refreshForGlowManagerUsage)
                        this.HookGlowManager();
                }


                return this.cachedResolvedStyle;
            }
        }

        /// <summary>
        /// Returns or sets the look of the UltraToolbarsManager control
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Determines the displayed look of a <b>UltraToolbarsManager</b>. 
        /// Use the <b>ToolbarsManager</b>'s <b><see cref="ToolbarSettings"/>.Appearance</b> and its UIElement's
        /// <b>AppearanceResolved</b> properties to determine the properties that will effect the appearance of the UIElements.
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Style")]
        [LocalizedCategory("LC_Appearance")]
        public ToolbarStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (value != this.style)
                {
                    if (!Enum.IsDefined(typeof(ToolbarStyle), value))
                    {
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_101"));
                    }
                    // Under enforced Office 2007 resolution, only Default and the ribbon-family
                    // styles may be assigned; any other value throws before any state changes.
                    if (this.EnforceOffice2007Resolution &&
                        value != ToolbarStyle.Default &&
                        value != ToolbarStyle.Office2007 &&
                        value != ToolbarStyle.Office2007SlimQAT &&
                        value != ToolbarStyle.RibbonGlass &&
                        value != ToolbarStyle.Windows7Taskbar &&
                        value != ToolbarStyle.Windows7
                        )
                    {
                        throw new InvalidOperationException(Infragistics.Shared.SR.GetString("ChangeChangeStyleWhenCompatibilityIsEnabled"));
                    }

                    // The resolved-style cache is reset before the field changes so the next
                    // StyleResolved read recomputes from the new value.
                    this.ResetCachedResolvedStyle();

                    this.style = value;

                    // The 2003 menu expand button is disposed and cleared on every style change so
                    // a style-specific instance is not reused after the change.
                    if (null != this.menuExpandButton2003)
                    {
                        this.menuExpandButton2003.Dispose();
                        this.menuExpandButton2003 = null;
                    }

                    this.NotifyPropChange(PropertyIds.Style);

                    // Border styles are synchronized after the change notification, so handlers
                    // already see the new Style.
                    this.SynchronizeToolbarFormBorderStyle();

                    this.SynchronizeFormBorderStyle(false);

                    // We need to close all popups when the style changes.
                    this.PopupManager.CloseAllPopups();
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should be persisted into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should be persisted into code.</returns>
        protected internal bool ShouldSerializeStyle()
        {
            return this.style != ToolbarStyle.Default;
        }

        /// <summary>
        /// Resets the Style property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            this.Style = ToolbarStyle.Default;
        }

        #region Toolbars

        /// <summary>
        /// Returns the collection of toolbars owned by the UltraToolbarsManager.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Toolbars")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolbarsCollection Toolbars
        {
            get
            {
                if (this.toolbars == null)
                {
                    this.toolbars = new ToolbarsCollection(this);
                    this.toolbars.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.toolbars;
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeToolbars()
        {
            if (this.toolbars != null && this.toolbars.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the Toolbars property by causing it to clear its contents.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetToolbars()
        {
            if (this.toolbars != null)
            {
                // In design mode with inherited toolbars, only the toolbars this form added are
                // removed; inherited ones belong to the base form and stay.
                if (this.DesignMode && this.hasInheritedToolbars)
                {
                    for (int i = 0; i < this.toolbars.Count; i++)
                    {
                        if (this.toolbars[i].Inherited == false)
                        {
                            this.toolbars.RemoveAt(i);
                            // The index is stepped back after RemoveAt because the next item
                            // shifts down into slot i and would otherwise be skipped.
                            i--;
                        }
                    }
                }
                else
                    this.toolbars.Clear();
            }
        }
        #endregion Toolbars

        #region ToolbarSettings

        /// <summary>
        /// Returns a reference to a ToolbarSettings instance that contain settings for toolbars owned by this instance.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ToolbarSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Data")]
        public ToolbarSettings ToolbarSettings
        {
            get
            {
                if (this.toolbarSettings == null)
                {
                    this.toolbarSettings = new ToolbarSettings(this);
                    this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.toolbarSettings;
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        protected bool ShouldSerializeToolbarSettings()
        {
            // The getter is called first so the settings object exists before the second operand
            // reads the field directly.
            if (this.ToolbarSettings.ShouldSerialize() || this.toolbarSettings.ForceSerialization)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the ToolbarSettings property by resetting each of its properties to their default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolbarSettings()
        {
            if (this.toolbarSettings != null)
            {
                this.toolbarSettings.Reset();
            }
        }
        #endregion ToolbarSettings

        #region ToolSortingPrecedence

        /// <summary>
        /// Returns or sets a value that determines how tools are sorted when adapted.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ToolSortingPrecedence")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(ToolSortingPrecedence.UsageDataBeforePriority)]
        public ToolSortingPrecedence ToolSortingPrecedence
        {
            get
            {
                return this.toolSortingPrecedence;
            }
            set
            {
                if (value != this.toolSortingPrecedence)
                {
                    if (!Enum.IsDefined(typeof(ToolSortingPrecedence), value))
                    {
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_94"));
                    }

                    this.toolSortingPrecedence = value;

                    this.NotifyPropChange(PropertyIds.ToolSortingPrecedence);
                }
            }
        }
        #endregion ToolSortingPrecedence

        #region ToolTipDisplayStyle
        /// <summary>
        /// Returns or sets how a ToolTip is displayed when it is associated with a Tool.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ToolTipDisplayStyle")]
        [LocalizedCategory("LC_Appearance")]
        public ToolTipDisplayStyle ToolTipDisplayStyle
        {
            get
            {
                return this.toolTipDisplayStyle;
            }
            set
            {
                if (value != this.toolTipDisplayStyle)
                {
                    if (!Enum.IsDefined(typeof(ToolTipDisplayStyle), value))
                    {
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_127"));
                    }

                    this.toolTipDisplayStyle = value;

                    this.NotifyPropChange(PropertyIds.ToolTipDisplayStyle);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should be persisted into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should be persisted into code.</returns>
        protected internal bool ShouldSerializeToolTipDisplayStyle()
        {
            return this.toolTipDisplayStyle != ToolTipDisplayStyle.Formatted;
        }

        /// <summary>
        /// Resets the ToolTipDisplayStyle property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipDisplayStyle()
        {
            this.ToolTipDisplayStyle = ToolTipDisplayStyle.Formatted;
        }
        #endregion ToolTipDisplayStyle

        #region Tools
        /// <summary>
        /// Tools owned by the UltraToolbarsManager.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <b>Tools</b> collection is the collection of all tools managed by the <b>UltraToolbarsManager</b>.
        /// It is useful when you want to perform one action on, or otherwise enumerate, all of the tools in an 
        /// <b>UltraToolbarsManager</b>.  Otherwise, you can also access an individual <b>ToolBase</b> object through 
        /// the <b>Toolbars.Tools</b> collection of a <b>UltraToolbar</b>. The idea behind this is you can determine 
        /// where the toolbars are that are managing the tools. General properties for the tools such as <b><see cref="ToolBase.SharedProps"/></b>
        /// are all managed from the <b>UltraToolbarsManager.Tools</b> collection. Conversely, ToolType specific properties must be managed from 
        /// the <b>Toolbars.Tools</b> collections. 
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Tools")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RootToolsCollection Tools
        {
            get
            {
                if (this.tools == null)
                {
                    this.tools = new RootToolsCollection(this);
                    this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.tools;
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeTools()
        {
            if (this.tools != null && this.tools.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the Tools property by causing it to clear its contents.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetTools()
        {
            if (this.tools != null)
            {
                // Same rule as ResetToolbars: inherited tools are kept in design mode and only
                // locally added tools are removed.
                if (this.DesignMode && this.hasInheritedTools)
                {
                    for (int i = 0; i < this.tools.Count; i++)
                    {
                        if (this.tools[i].Inherited == false)
                        {
                            this.tools.RemoveAt(i);
                            // Compensates for the shift after RemoveAt so adjacent non-inherited
                            // tools are all removed.
                            i--;
                        }
                    }
                }
                else
                    this.tools.Clear();
            }
        }
        #endregion Tools

        #region TouchEnabled

        /// <summary>
        /// Returns/Sets whether to enable or disable tool touches.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_TouchEnabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean TouchEnabled
        {
            get => this.touchEnabled;
            set
            {
                if (value != this.touchEnabled)
                {
                    if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                    {
                        throw new System.ComponentModel.InvalidEnumArgumentException("TouchEnabled", (int)value, typeof(DefaultableBoolean));
                    }

                    this.touchEnabled = value;

                    this.NotifyPropChange(PropertyIds.TouchEnabled);
                }
            }
        }


        #endregion //TouchEnabled

        #region UseLargeImagesOnMenu

        /// <summary>
        /// Returns or sets whether Tool images are displayed in the large or small version of the ImageList when displayed on a PopupMenuBase control.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnMenu")]
        [LocalizedCategory("LC_Behavior")]
        public bool UseLargeImagesOnMenu
        {
            get
            {
                return this.useLargeImagesOnMenu;
            }
            set
            {
                if (value != this.useLargeImagesOnMenu)
                {
                    this.useLargeImagesOnMenu = value;

                    // Cached bitmaps are sized for the old image size, so they are cleared before
                    // the change is announced.
                    this.ClearBitmapCache(false);

                    this.NotifyPropChange(PropertyIds.UseLargeImagesOnMenu);
                }
            }
        }


        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        protected bool ShouldSerializeUseLargeImagesOnMenu()
        {
            return this.useLargeImagesOnMenu;
        }

        /// <summary>
        /// Resets the UseLargeImagesOnMenu property by settings its value to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeImagesOnMenu()
        {
            this.UseLargeImagesOnMenu = false;
        }
        #endregion UseLargeImagesOnMenu

        #region UseLargeImagesOnToolbar

        /// <summary>
        /// Returns or sets whether Tool images are displayed in the large or small version of the ImageList when displayed on a toolbar.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnToolbar")]
        [LocalizedCategory("LC_Behavior")]
        public bool UseLargeImagesOnToolbar
        {
            get
            {
                return this.useLargeImagesOnToolbar;
            }
            set
            {
                if (value != this.useLargeImagesOnToolbar)
                {
                    this.useLargeImagesOnToolbar = value;

                    this.ClearBitmapCache(false);
                    this.NotifyPropChange(PropertyIds.UseLargeImagesOnToolbar);
                }
            }
        }


        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        protected bool ShouldSerializeUseLargeImagesOnToolbar()
        {
            return this.useLargeImagesOnToolbar;
        }

        /// <summary>
        /// Resets the UseLargeImagesOnToolbar property by settings its value to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeImagesOnToolbar()
        {
            this.UseLargeImagesOnToolbar = false;
        }


        #endregion UseLargeImagesOnToolbar

        #region VerticalToolbarGrabHandleAppearance

        /// <summary>
        /// Returns a reference to the appearance object for the vertical toolbar grab handle.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase VerticalToolbarGrabHandleAppearance
        {
            get
            {
                if (null == this.verticalToolbarGrabHandleAppearanceHolder)
                {
                    this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
                    this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The holder's collection link is set again on every get, not only when the holder
                // is created, so it always points at this manager's appearances.
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.verticalToolbarGrabHandleAppearanceHolder, this);

                return this.verticalToolbarGrabHandleAppearanceHolder.Appearance;
            }
            set
            {
                // Assigning an appearance is skipped only when a holder already holds this same
                // appearance; a missing holder or appearance always takes the assignment.
                if (null == this.verticalToolbarGrabHandleAppearanceHolder ||
                    false == this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance ||
                    value != this.verticalToolbarGrabHandleAppearanceHolder.Appearance)
                {
                    if (null == this.verticalToolbarGrabHandleAppearanceHolder)
                    {
                        this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
                        this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.verticalToolbarGrabHandleAppearanceHolder, this);

                    this.verticalToolbarGrabHandleAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates if the appearance object needs to be serialized
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasVerticalToolbarGrabHandleAppearance
        {
            get { return (null != this.verticalToolbarGrabHandleAppearanceHolder && this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance); }
        }

        /// <summary>
        /// Determines if the appearance object's properties are persisted
        /// </summary>
        /// <returns>True if the appearance holder should serialize</returns>
        protected bool ShouldSerializeVerticalToolbarGrabHandleAppearance()
        {
            return this.HasVerticalToolbarGrabHandleAppearance && this.verticalToolbarGrabHandleAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Reset method for the Appearance object
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVerticalToolbarGrabHandleAppearance()
        {
            if (this.HasVerticalToolbarGrabHandleAppearance)
            {
                this.verticalToolbarGrabHandleAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleAppearance);
            }
        }
        #endregion //VerticalToolbarGrabHandleAppearance

        #region VerticalToolbarGrabHandleHeight

        /// <summary>
        /// Returns or sets a value that determines the height of vertical <b>ToolbarGrabHandle</b>s
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleHeight")]
        [LocalizedCategory("LC_Appearance")]
        public int VerticalToolbarGrabHandleHeight
        {
            get
            {
                return this.verticalToolbarGrabHandleHeight;
            }
            set
            {
                if (value != this.verticalToolbarGrabHandleHeight)
                {
                    // Zero is valid and is the default; ShouldSerialize treats it as unset and the
                    // resolved height is computed instead.
                    if (value < 0)
                    {
                        throw new System.ArgumentOutOfRangeException("VerticalToolbarGrabHandleHeight can not be negative");
                    }

                    this.verticalToolbarGrabHandleHeight = value;
                    this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleHeight);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should be persisted into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should be persisted into code.</returns>
        protected bool ShouldSerializeVerticalToolbarGrabHandleHeight()
        {
            return this.verticalToolbarGrabHandleHeight != 0;
        }

        /// <summary>
        /// Resets the VerticalToolbarGrabHandleHeight property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVerticalToolbarGrabHandleHeight()
        {
            this.VerticalToolbarGrabHandleHeight = 0;
        }

        /// <summary>
        /// Returns the <b>UltraToolbarsManager</b>'s vertical <em>ToolbarGrabHandle</em> height which is either explicitly set using <b>VerticalToolbarHandleHeight</b> 
        /// or one based on the Toolbar's <b>BorderStyle</b>, height of the font of the <b>Toolbar</b> and <b>Style</b>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VerticalToolbarGrabHandleHeightResolved
        {
            get
            {
                // Passing null asks for the manager-level value rather than one for a specific
                // toolbar.
                return this.GetResolvedVerticalToolbarGrabHandleHeight(null);
            }
        }
        #endregion VerticalToolbarGrabHandleHeight

        #region NotificationBadgeSettings

        /// <summary>
        /// Provides access to properties which control the appearance and positioning of notification badges.
        /// </summary>
        /// <seealso cref="ToolNotificationBadgeSettings.NotificationCount"/>
        [LocalizedDescription("LD_UltraToolbarsManager_P_NotificationBadgeSettings")]
        [LocalizedCategory("LC_Appearance ")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ToolNotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                if (this.notificationBadgeSettings is null)
                {
                    this.notificationBadgeSettings = new ToolNotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }
            set
            {
                // The handler is moved from the old settings to the new ones so changes to a
                // replaced instance stop raising notifications for this manager.
                if (this.notificationBadgeSettings != value)
                {
                    if (this.notificationBadgeSettings is not null)
                        this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.notificationBadgeSettings = value;

                    if (this.notificationBadgeSettings is not null)
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should serialize its contents into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should serialize its contents into code.</returns>
        protected bool ShouldSerializeNotificationBadgeSettings()
        {
            return this.notificationBadgeSettings is not null && this.notificationBadgeSettings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the NotificationBadgeSettings property to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNotificationBadgeSettings()
        {
            // Assigning null makes the getter lazily create fresh default settings on the next
            // read.
            this.NotificationBadgeSettings = null;
        }


        #endregion //NotificationBadgeSettings

        #region MultiMonitorDropDownBehavior

        /// <summary>
        /// Determines how popups are displayed on multi-monitor systems.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_MultiMonitorDropDownBehavior")]
        [LocalizedCategory("LC_Behavior")]
        public MultiMonitorDropDownBehavior MultiMonitorDropDownBehavior
        {
            get
            {
                return this.multiMonitorDropDownBehavior;
            }
            set
            {
                if (value != this.multiMonitorDropDownBehavior)
                {
                    if (!Enum.IsDefined(typeof(MultiMonitorDropDownBehavior), value))
                    {
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_129"));
                    }

                    this.multiMonitorDropDownBehavior = value;

                    this.NotifyPropChange(PropertyIds.MultiMonitorDropDownBehavior);
                }
            }
        }
        #endregion MultiMonitorDropDownBehavior

        #region ShouldSerializeMultiMonitorDropDownBehavior

        /// <summary>
        /// Returns a boolean value indicating whether or not the property should be persisted into code.
        /// </summary>
        /// <returns>A boolean value indicating whether or not the property should be persisted into code.</returns>
        protected bool ShouldSerializeMultiMonitorDropDownBehavior()
        {
            return this.multiMonitorDropDownBehavior != Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior.Default;
        }
        #endregion ShouldSerializeMultiMonitorDropDownBehavior

        #region ResetMultiMonitorDropDownBehavior

        /// <summary>
        /// Resets the MultiMonitorDropDownBehavior property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMultiMonitorDropDownBehavior()
        {
            this.MultiMonitorDropDownBehavior = Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior.Default;
        }
        #endregion

        #region Internal/Protected Properties

        #region ActiveControlOfActiveForm

        /// <summary>
        /// Returns the currently active control of the currently active form.
        /// </summary>
        protected virtual System.Windows.Forms.Control ActiveControlOfActiveForm
        {
            get
            {
                return this.GetActiveControl(ToolbarsManagerUtilities.ActiveForm);
            }
        }
        #endregion ActiveControlOfActiveForm

        #region ShouldCreateDockingAreas

        /// <summary>
        /// Returns a boolean value indicating whether or not should automatically create four dock areas around the control. This property is applicable for ultratoolbarsmanager only.
        /// </summary>
        protected virtual bool ShouldCreateDockingAreas
        {
            get { return true; }
        }
        #endregion ShouldCreateDockingAreas

        #region ShowBuiltInToolTypesInCustomizer

        /// <summary>
        /// Returns a boolean value indicating if built-in tools should be shown in the Customizer dialog.
        /// </summary>
        internal protected virtual bool ShowBuiltInToolTypesInCustomizer
        {
            get { return true; }
        }
        #endregion ShowBuiltInToolTypesInCustomizer

        #region ActiveMdiChildForm

        internal Form ActiveMdiChildForm
        {
            get
            {
                Form container = this.DockWithinContainer as Form;
                if (container == null)
                    return null;
                return container.ActiveMdiChild;
            }
        }
        #endregion //ActiveMdiChildForm

        #region AllowToolbarCaptureRelease

        internal bool AllowToolbarCaptureRelease
        {
            get { return this.allowToolbarCaptureRelease; }
            set { this.allowToolbarCaptureRelease = value; }
        }
        #endregion //AllowToolbarCaptureRelease

        #region AreKeyTipsShown

        internal bool AreKeyTipsShown
        {
            get
            {
                // Key tips count as shown only when the ribbon exists, is visible, has a key tip
                // manager, and that manager is active.
                return this.HasRibbon && this.Ribbon.VisibleResolved && this.Ribbon.HasKeyTipManager && this.Ribbon.KeyTipManager.IsActive;
            }
        }
        #endregion //AreKeyTipsShown

        #region CanCustomizerAffectRibbon

        internal bool CanCustomizerAffectRibbon
        {
            get { return this.DesignMode; }
        }
        #endregion //CanCustomizerAffectRibbon

        #region CanHotTrackWhileInEditMode

        internal bool CanHotTrackWhileInEditMode
        {
            get { return this.HasRibbon && this.Ribbon.VisibleResolved; }
        }

        #endregion // CanHotTrackWhileInEditMode

        #region CaptionSystemMenu

        internal SystemMenuTool CaptionSystemMenu
        {
            get
            {
                // Check reset flag here so we reset the cached values when the form's
                // windows state changes.
                //
                System.Windows.Forms.FormWindowState currWindowState = this.FormWindowState;
                // The system menu is rebuilt when none is cached yet on a form container, when the
                // window state changed since it was cached, or when it was marked dirty.
                if ((null == this.captionSystemMenu &&
                    (null != this.dockWithinContainer as System.Windows.Forms.Form))
                    || (this.captionSystemMenuCachedWindowState != currWindowState || this.isCaptionSystemMenuDirty))
                {
                    this.isCaptionSystemMenuDirty = false;

                    // The cached menu is dropped only on a window state change; a dirty flag alone
                    // just repopulates it through CheckFormSystemMenu.
                    if (this.captionSystemMenuCachedWindowState != currWindowState)
                    {
                        this.captionSystemMenu = null;
                        this.captionSystemMenuCachedWindowState = currWindowState;
                    }

                    this.CheckFormSystemMenu();
                }

                return this.captionSystemMenu;
            }
        }
        #endregion //CaptionSystemMenu

        #region CheckMarkBitmap

        internal System.Drawing.Image CheckMarkBitmap
        {
            get
            {
                switch (this.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                        return this.GetCachedBitmap(CachedBitmapIndex.CheckMarkOffice2007);
                    case ToolbarStyle.RibbonGlass:
                    case ToolbarStyle.Windows7Taskbar:
                    case ToolbarStyle.Windows7:
                    case ToolbarStyle.Office2007SlimQAT:
                        return this.GetCachedBitmap(CachedBitmapIndex.CheckMarkWindowsVista);
                    default:
                        return this.GetCachedBitmap(CachedBitmapIndex.CheckMark);
                }
            }
        }

        #endregion //CheckMarkBitmap

        #region CheckMarkElementSize

        internal System.Drawing.Size CheckMarkElementSize
        {
            get
            {
                // Fixed 21 by 20 size that does not depend on the style or the image.
                return new System.Drawing.Size(21, 20);
            }
        }
        #endregion //CheckMarkElementSize

        #region CloseWindowBitmap

        internal System.Drawing.Image CloseWindowBitmap
        {
            get { return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow); }
        }
        #endregion //CloseWindowBitmap

        #region CloseWindowTooltip

        internal string CloseWindowTooltip
        {
            get
            {
                // The tooltip is cached statically on SystemActionTool, so once it is set every
                // manager reuses it without reading the system menu again.
                string tooltip = SystemActionTool.CachedCloseWindowTooltip;
                if (null != tooltip)
                    return tooltip;

                try
                {
                    IntPtr systemMenu = IntPtr.Zero;

                    System.Windows.Forms.Form bound = this.FindForm();
                    // Without a hosting Form, the handle is taken from a WPF window around the
                    // container; a zero handle skips the lookup and the result stays null.
                    IntPtr hwnd = (null != bound)
                        ? bound.Handle
                        : WPFInteropUtilities.GetWpfWindowHandle(this.dockWithinContainer);

                    if (IntPtr.Zero != hwnd)
                    {
                        systemMenu = NativeWindowMethods.GetSystemMenuApi(hwnd, false);
                    }

                    if (IntPtr.Zero != systemMenu)
                    {
                        // The menu tool is built only so populating it fills
                        // CachedCloseWindowTooltip as a side effect; the tool itself is discarded.
                        // Toolbars[0] throws when there are no toolbars, and that is swallowed
                        // below.
                        SystemMenuTool systemMenuTool =
                            new SystemMenuTool(this.Toolbars[0], systemMenu, SystemMenuSource.ActiveMdiChild);
                        systemMenuTool.PopuplateMenu(false);
                    }
                }
                catch { }

                return SystemActionTool.CachedCloseWindowTooltip;
            }
        }
        #endregion CloseWindowTooltip

        #region ComboEditor

        internal EditorWithCombo ComboEditor
        {
            get
            {
                if (this.editorWithCombo == null)
                {
                    this.editorWithCombo = new EditorWithCombo();
                    this.HookEditorEvents(this.editorWithCombo);
                }

                return this.editorWithCombo;
            }
        }
        #endregion //ComboEditor

        #region ContainersMdiParentFormManager

        internal UltraToolbarsManager ContainersMdiParentFormManager
        {
            get
            {
                Form form;
                // Resolves only when the container is a Form whose handle exists and which has an
                // MDI parent; otherwise null.
                return ((null != (form = (this.dockWithinContainer as Form))) && form.IsHandleCreated &&
                        (null != (form = ToolbarsManagerUtilities.GetMdiParent(form))))
                    ? UltraToolbarsManager.FromForm(form)
                    : null;
            }
        }
        #endregion //ContainersMdiParentFormManager

        #region CurrentFormDisplayStyle
        /// <summary>
        /// Returns the current form display style of the form or custom control this UltraToolbarsManager is attached to. Please note that RibbonGroup.FormDisplayStyle
        /// property overrides this value.
        /// </summary>
        internal FormDisplayStyle CurrentFormDisplayStyle
        {
            get
            {
                return this.currentFormDisplayStyle;
            }
        }
        #endregion //CurrentFormDisplayStyle

        #region CurrentPopupControl

        internal PopupControlBase CurrentPopupControl
        {
            get
            {
                // The most recently opened popup is the last entry; null is returned when none is
                // open.
                if (null == this.popupControls || this.popupControls.Count < 1)
                    return null;
                else
                    return this.popupControls[this.popupControls.Count - 1];
            }
        }
        #endregion CurrentPopupControl

        #endregion Internal/Protected Properties
    }
}
