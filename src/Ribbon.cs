/*
 * Computes and caches the pixel layout of a ribbon: caption area height, caption button sizes,
 * Quick Access Toolbar placement, tab item and tab page rectangles, and hit testing of tabs and
 * groups by x offset. Cached values use sentinels (-1, Size.Empty, Default or null) to mean "not
 * yet resolved", as TabStyle shows. Dirty takes a set of RibbonMetricsFlags bits and resets only
 * the caches tied to those bits, so several changes can be invalidated in one call. Dirty can also
 * set shouldAdjustQatToolbarWidth, and AdjustQatWidthIfNecessary later uses and clears that flag.
 * Positions start from the ribbon container's client area and add offsets for the application menu
 * button, the tab manager's spacing and the tab item area scroll position.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Versioning;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinToolbars.SerializationContexts;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars.Internal;
using System.Runtime.CompilerServices;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Notifications;
using System.Collections.Generic;
using System.Security;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IRibbonDesignerInfo, IProvideUIAutomation
	{
		internal partial class RibbonMetrics
		{
			// DWMWA_CAPTION_BUTTON_BOUNDS
			private const uint DwmCaptionButtonBoundsAttribute = 5;

			/// <summary>
			/// Maps the resolved toolbar style to a tab style on first read and caches it; Default
			/// is the unresolved marker, which Dirty restores on StyleChanged. For example,
			/// Office2010 resolves to Office2007Ribbon, and any style not listed also falls back to
			/// Office2007Ribbon.
			/// </summary>
			internal TabStyle TabStyle
			{
				get
				{
					if (this.tabStyle == TabStyle.Default)
					{
						switch (this.ribbon.ToolbarsManager.StyleResolved)
						{
							case ToolbarStyle.Office2000:
								this.tabStyle = TabStyle.Flat;
								break;

							case ToolbarStyle.OfficeXP:
								this.tabStyle = TabStyle.VisualStudio2005;
								break;

							case ToolbarStyle.VisualStudio2005:
								this.tabStyle = TabStyle.VisualStudio;
								break;

							case ToolbarStyle.Office2003:
								this.tabStyle = TabStyle.Office2003;
								break;

							case ToolbarStyle.Office2007:
							case ToolbarStyle.WindowsVista:
							case ToolbarStyle.Office2010:
								this.tabStyle = TabStyle.Office2007Ribbon;
								break;

							case ToolbarStyle.Windows7:
								this.tabStyle = TabStyle.Windows7;
								break;
							case ToolbarStyle.Office2013:
								this.tabStyle = TabStyle.PropertyPageFlat;
								break;
							default:
								this.tabStyle = TabStyle.Office2007Ribbon;
								break;
						}
					}
					return this.tabStyle;
				}
			}

			/// <summary>
			/// Static and independent of ribbon state: always a width of 4, with padding 2 and a
			/// solid border, returned through the out parameters.
			/// </summary>
			internal static int GetGroupSeparatorWidthOffice2010(out int padding, out UIElementBorderStyle borderStyle)
			{
				borderStyle = UIElementBorderStyle.Solid;
				padding = 2;
				return 4;
			}

			/// <summary>
			/// Gap placed between the tab area and a QAT shown below the ribbon, added to its Y in
			/// CalculateQatRect: 0 for Office2010, Windows7 and Office2013, otherwise 1.
			/// </summary>
			internal int PreQatBottomAreaSpacing
			{
				get
				{
					switch (this.ribbon.ToolbarsManager.StyleResolved)
					{
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Windows7:
						case ToolbarStyle.Office2013:
							return 0;
					}

					return 1;
				}
			}

			/// <summary>
			/// Does nothing unless a Dirty call has requested an adjustment. The width comes from
			/// the caption area when the QAT is above the ribbon, otherwise from the bottom area.
			/// It is never allowed below the QAT's minimum width plus style extras: Office2007 with
			/// an orb adds 9 + 5 + 2, so a MinimumWidth of 40 becomes 56, and an available width of
			/// 30 is raised to 56.
			/// </summary>
			internal void AdjustQatWidthIfNecessary()
			{
				if (this.shouldAdjustQatToolbarWidth)
				{
					QuickAccessToolbar qat = this.ribbon.QuickAccessToolbar;
					// The flag is cleared before the adjustment runs, so a Dirty call made during
					// AdjustToolWidths can set it again for a later pass instead of being
					// overwritten.
					this.shouldAdjustQatToolbarWidth = false;

					int avail = this.ribbon.IsQatAboveRibbon ? this.QatTopAreaToolWidthAvailable : this.QatBottomToolWidthAvailable;
					int minimumNonScalable = qat.MinimumWidth;

					if (this.ribbon.Style == RibbonStyle.Office2007)
						minimumNonScalable += 9;

					if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
					{
						// add 5 in this case because we start 5 pixels after the size
						minimumNonScalable += 5;
					}

					RibbonStyle style = this.ribbon.Style;

					if (style == RibbonStyle.Office2007)
						minimumNonScalable += 2;

					// Scenic and Office2010 give the QAT 10 pixels less room before the minimum is
					// applied.
					if (style == RibbonStyle.Scenic || style == RibbonStyle.Office2010)
						avail -= 10;

					// We need to make sure we are big enough for our 
					// non-scalable width which is the minimum width 
					// of the QAT when the height is set to 0
					//
					avail = Math.Max(avail, minimumNonScalable);

					qat.AdjustToolWidths(avail);
				}
			}

			/// <summary>
			/// Each flag bit resets only its own caches, and StyleChanged touches many of them.
			/// Order matters near the end: the glass refresh is decided after captionAreaHeight may
			/// have been cleared, and QAT adjustment requests depend on the QAT's current position.
			/// </summary>
			internal void Dirty(RibbonMetricsFlags flags)
			{
				if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
					this.tabItemAreaHorizontalInsetExpanded = -1;

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.advancedButtonSize = Size.Empty;

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.advancedButtonStyle = UIElementButtonStyle.Default;

				if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
					this.tabPageVerticalOverlap = -1;

				if ((flags & RibbonMetricsFlags.GroupToolAreaHeight) != 0)
				{
					this.groupToolAreaHeight = -1;
					this.smallGroupToolHeight = -1;
					this.largeGroupToolHeight = -1;
				}

				if ((flags & RibbonMetricsFlags.CaptionAreaHeight) != 0)
				{
					this.captionAreaHeight = -1;
				}

				if ((flags & RibbonMetricsFlags.TabPageHeight) != 0)
				{
					this.tabPageHeight = -1;
				}

				if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
				{
					this.maxAvailableTabAreaSize = Size.Empty;
				}

				if ((flags & RibbonMetricsFlags.DefaultGroupCaptionSize) != 0)
				{
					this.defaultGroupCaptionHeight = -1;
				}

				if ((flags & RibbonMetricsFlags.DefaultGroupCaptionHeightWithBorders) != 0)
				{
					this.defaultGroupCaptionHeightWithBorders = -1;
				}

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.tabStyle = TabStyle.Default;

				if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
					this.tabPageBorderStyle = UIElementBorderStyle.Default;

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.minTabWidth = -1;

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.formCaptionButtonStyle = UIElementButtonStyle.Default;

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.collapsedRibbonGroupButtonStyle = UIElementButtonStyle.Default;

				if ((flags & RibbonMetricsFlags.RibbonCaptionChanged) != 0)
				{
					this.parsedCaption = null;
					this.parsedCaptionInactive = null;
				}

				if ((flags & RibbonMetricsFlags.QatSizeChanged) != 0)
				{
					this.qatHeightForAllTools = -1;
					this.qatWidthActual = -1;
					this.qatWidthPreferred = -1;
				}

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.qatBottomAreaBorder = UIElementBorderStyle.Default;

				if ((flags & RibbonMetricsFlags.QatBottomAreaHeight) != 0)
				{
					this.qatBottomAreaHeight = -1;
				}

				// Only marks the widths for a later AdjustQatWidthIfNecessary call rather than
				// adjusting here.
				if ((flags & RibbonMetricsFlags.QatLocationChanged) != 0)
				{
					// don't adjust the qat tool widths since we reset all 
					// of the tool sizes. we'll update on demand
					//
					this.shouldAdjustQatToolbarWidth = true;
				}

				if ((flags & RibbonMetricsFlags.QatBottomAreaWidthAvailable) != 0)
				{
					this.qatBottomToolWidthAvailable = -1;

					// don't adjust the qat tool widths unless it is visible and 
					// below the ribbon
					//
					if (this.ribbon.IsQatBelowRibbon)
					{
						// Don't adjust the qat info if the ribbon container simply resized
						// and the width available hasn't changed. This helps us avoid collpasing
						// items that don't need to be collapsed.
						//
						if (flags != RibbonMetricsFlags.RibbonContainerResized ||
								this.qatWidthActual < 0 || 
								this.qatWidthPreferred < 0 || 
								this.qatWidthActual < this.qatWidthPreferred ||
								this.qatWidthPreferred < this.QatBottomToolWidthAvailable)
						{
							this.shouldAdjustQatToolbarWidth = true;
						}
					}
				}

				// The caption area also holds the QAT, so a change in its available width also
				// clears the minimum caption area width.
				if ((flags & RibbonMetricsFlags.QatTopAreaWidthAvailable) != 0)
				{
					this.minimumCaptionAreaWidth = -1;
					this.qatTopAreaToolWidthAvailable = -1;

					if (this.ribbon.IsQatAboveRibbon)
					{
						this.shouldAdjustQatToolbarWidth = true;

						// only reset the size if the qat is in the caption 
						// since we may be in the middle of size caluclation
						//
						this.qatWidthActual = -1;
					}
				}

				if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
				{
					this.showContextualTabGroupCaptions = DefaultableBoolean.Default;
				}

				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
				{
					this.qatCustomizeButtonWidth = -1;
				}

				if ((flags & RibbonMetricsFlags.MinimumTabItemExtent) != 0)
				{
					this.minimumTabItemExtent = -1;
				}

				if ((flags & RibbonMetricsFlags.RibbonContainerResized) != 0)
				{
					// Only clear this if we were resized - not zoomed.
					//
					this.hideRibbonArea = DefaultableBoolean.Default;
				}

				// The tab item toolbar is optional, so its layout is dirtied only when it exists.
				if ((flags & RibbonMetricsFlags.TabItemToolbarAvailableWidth) != 0)
				{
					if (this.ribbon.tabItemToolbar != null)
						this.ribbon.tabItemToolbar.DirtyLayout();
				}

				// The tab manager measures tabs against the maximum tab area size, so all of its
				// metrics are dirtied when that size changes.
				if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
				{
					this.ribbon.DirtyTabManager(TabManagerChangeType.AllMetrics);
				}

				// Refreshes glass only when the caption height was invalidated above. The check is
				// skipped while the caption height is being calculated or while the
				// container-resized handler runs, because RefreshGlass can come back into these
				// metrics.
				if (this.captionAreaHeight < 0 && this.ribbon != null && this.ribbon.toolbarsManager != null && 
					// To avoid recursion issue.
					!this.isCalculatingCaptionHeight &&
					!this.ribbon.isInOnRibbonContainerResized)
				{
					this.ribbon.toolbarsManager.RefreshGlass();
				}

				// Clear the cached size when certain things change.
				//
				if (0 != (flags & RibbonMetricsFlags.TabFontChanged))
					this.ResetCachedScenicApplicationMenuButtonWidth();

				// Now that we are scaling the application menu based on the Ribbon style, we have to reinitialize this value when the style changes,
				// otherwise it will be further scaled the next time it is accessed, and the scaling is additive.
				if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
					this.ResetCachedScenicApplicationMenuButtonWidth();
			}

			/// <summary>
			/// Drops the ribbon reference and unhooks the user preference handler. Members that
			/// read this.ribbon depend on it, so they are not meant to run after this call.
			/// </summary>
			internal void Dispose()
			{
				this.ribbon = null;
				this.UnhookUserPreferenceChanged();
			}

			/// <summary>
			/// Returns 0 when the caption area is hidden. Otherwise it takes the largest of the
			/// caption button height, the adjusted QAT height and the active and inactive caption
			/// text heights, then adds top and bottom padding. The result is never less than the
			/// system caption height plus the frame border.
			/// </summary>
			private int CalculateCaptionAreaHeight()
			{
				if (!this.ribbon.IsCaptionAreaVisible)
					return 0;

				int height = this.GetCaptionButtonsSize(false).Height;

				// On glass, the button height already spans the padding, so the padding is taken
				// off here and added back below, which keeps it from being counted twice.
				if (this.ribbon.IsOnGlassArea)
					height -= this.CaptionAreaPaddingTopResolved + this.CaptionAreaPaddingBottomResolved;

				if (this.ribbon.QuickAccessToolbar.VisibleResolved)
				{
					int qatHeight = this.QatHeight;

					// Office2007 adds 3 less the overlap. Other styles subtract the overlap, and
					// one more pixel when themes are off.
					if (this.ribbon.Style == RibbonStyle.Office2007)
					{
						qatHeight += 3 - this.QatCaptionAreaOverlapResolved;
					}
					else
					{
						qatHeight -= this.QatCaptionAreaOverlapResolved;

						if (false == this.ribbon.ToolbarsManager.ThemesActive)
							qatHeight -= 1;
					}

					height = Math.Max(height, qatHeight);
				}

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.AllRenderAndCursor;

				this.ribbon.ResolveCaptionAreaAppearance(true, ref appearance, ref flags);

				Control ctl = this.ribbon.RibbonContainer;

				// The cached Graphics is released in the finally block even if measuring the
				// caption throws.
				Graphics tempGraphics = DrawUtility.GetCachedGraphics(ctl);

				try
				{
					GdiDrawStringFlags gdiFlags = DrawUtility.GetGdiDrawStringFlags((UltraControlBase)ctl);

					GdiDrawStringFlags captionFlags = this.ribbon.GetGdiDrawStringFlagsForCaption(gdiFlags);
	
					// With no container there is no font to measure with, so each text height
					// counts as 0 and the buttons and QAT decide the height.
					int activeTextHeight = ctl == null ? 0 : this.ParsedRibbonCaption.CalcSize(tempGraphics, ctl.Font, ref appearance, 0, DefaultableBoolean.False, captionFlags).Height;

					// The appearance and flags are passed by ref and filled in by the resolve
					// call, so both are reset before resolving the inactive caption appearance.
					// Otherwise values from the active appearance would carry over.
					appearance = new AppearanceData();
					flags = AppearancePropFlags.AllRenderAndCursor;

					this.ribbon.ResolveCaptionAreaAppearance(false, ref appearance, ref flags);

					int inactiveTextHeight = ctl == null ? 0 : this.ParsedRibbonCaptionInactive.CalcSize(tempGraphics, ctl.Font, ref appearance, 0, DefaultableBoolean.False, captionFlags).Height;

					height = Math.Max(height, Math.Max(activeTextHeight, inactiveTextHeight));
				}
				finally
				{
					DrawUtility.ReleaseCachedGraphics(tempGraphics);
				}

				// We should still adjust for the caption padding.
				//
				height += this.CaptionAreaPaddingTopResolved + this.CaptionAreaPaddingBottomResolved;

				// The caption bar looks much better if it is at least 
				// as big as the actual title bar is supposed to be.
				height = Math.Max(height, SystemInformation.CaptionHeight + XPThemes.FrameBorderSize.Height);

				return height;
			}

			/// <summary>
			/// Measures a sample string with the default tool appearance, then sizes a ribbon
			/// button around it with a fixed 16x16 non-client area. Large tools use a two-line
			/// sample placed below the large image, and small tools use a one-line sample to the
			/// right of the small image. Only the height is returned.
			/// </summary>
			private int CalculateGroupToolHeight(bool largeTools)
			{
				UltraToolbarsManager manager = this.ribbon.ToolbarsManager;

				Size nonClient = new Size(16, 16);

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.FontData | AppearancePropFlags.ForeColor;

				this.ribbon.ResolveDefaultToolAppearance(ref appearance, ref flags);

				Size textSize;
				int height;

				if (largeTools)
				{
					textSize = manager.MeasureString(ref appearance, (Font)null, "Wj\r\nWj", false, HotkeyPrefix.None);

					height = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(
						manager.ImageSizeLargeResolved, textSize,
						Infragistics.Win.TextPlacement.BelowImage, nonClient,
						UIElementButtonStyle.Office2007RibbonButton,
						manager.ShouldToolImagesReserveShadowSpace).Height;
				}
				else
				{
					textSize = manager.MeasureString(ref appearance, (Font)null, "Wj", false, HotkeyPrefix.None);

					height = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(
						manager.ImageSizeSmallResolved, textSize,
						Infragistics.Win.TextPlacement.RightOfImage, nonClient,
						UIElementButtonStyle.Office2007RibbonButton,
						manager.ShouldToolImagesReserveShadowSpace).Height;
				}

				return height;
			}

			internal Rectangle CalculateQatRect()
			{
				return this.CalculateQatRect(this.ribbon.RibbonContainer);
			}

			/// <summary>
			/// Starts from the container's client area, or an empty rectangle at 0,0 when there is
			/// no container. When the QAT is above the ribbon, it is shifted right past the orb or
			/// system menu icon, then by a style offset, and moved up by the caption overlap. When
			/// it is below, it goes under the caption and tab areas. If it is in neither place, the
			/// client area is returned unchanged.
			/// </summary>
			internal Rectangle CalculateQatRect(UltraToolbarsDockArea ribbonContainer)
			{
				Rectangle qatRect = new Rectangle();

				if (ribbonContainer != null)
					qatRect = ribbonContainer.ClientAreaRect;

				if (this.ribbon.IsQatAboveRibbon)
				{
					if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
					{
						qatRect.X += RibbonMetrics.ApplicationMenuButtonSize.Width;

						// we won't overlap the orb if the Qat is in the caption area
						qatRect.X += 5;
					}
					else if (this.ribbon.IsSystemMenuVisibleInCaption(true))
					{
						qatRect.X += RibbonMetrics.SystemMenuIconSize.Width;

						if (this.ribbon.ToolbarsManager.IsGlassSupportedResolved && 
							Infragistics.Win.Utilities.IsWin10OrLater && 
							FormWindowState.Normal == this.ribbon.ToolbarsManager.FormWindowState)
						{
							qatRect.X += 5;
						}
					}

					qatRect.Y += this.CaptionAreaPaddingTopResolved;

					if (this.ribbon.Style == RibbonStyle.Office2007)
					{
						qatRect.X += 2;
						qatRect.Y += 2;
						qatRect.Y -= this.QatCaptionAreaOverlapResolved;
					}
					else
					{
						if (this.ribbon.Style == RibbonStyle.Scenic)
						{
							qatRect.X += 10;
						}
						else if (this.ribbon.Style == RibbonStyle.Office2010)
						{
							qatRect.X += 4;
						}

						qatRect.Y -= this.QatCaptionAreaOverlapResolved;

						// Applies only on glass in a normal window state; a maximized or minimized
						// window keeps the unshifted Y.
						if (this.ribbon.IsOnGlassArea && FormWindowState.Normal == this.ribbon.ToolbarsManager.FormWindowState)
							qatRect.Y -= 3;
					}

					qatRect.Width = this.QatWidthActual;

					// The height fills the caption area less its padding, but never drops below
					// the QAT's own height. With caption 30, top padding 4, overlap 0 and bottom
					// padding 2, Scenic gets 30 - 6 = 24, while Fluent and the default case take 3
					// more, giving 21. With QatHeight 22, that yields 24 and 22.
					switch (this.ribbon.Style)
					{
						case RibbonStyle.Scenic:
						case RibbonStyle.Office2010:
						case RibbonStyle.Office2013:
							qatRect.Height = Math.Max(this.QatHeight, this.CaptionAreaHeight - (this.CaptionAreaPaddingTopResolved - this.QatCaptionAreaOverlapResolved + this.CaptionAreaPaddingBottomResolved));
							break;
						case RibbonStyle.Fluent:
						default:
							int height = Math.Max(this.QatHeight, this.CaptionAreaHeight - (this.CaptionAreaPaddingTopResolved - this.QatCaptionAreaOverlapResolved + 1 + 2 + this.CaptionAreaPaddingBottomResolved));

							qatRect.Height = height;
							break;
					}
				}
				else if (this.ribbon.IsQatBelowRibbon)
				{
					// Take into account the border widths.
					//
					UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle, this.QatBottomAreaBorderSides);

					qatRect.X += borderWidths.Left;
					// Stacks caption height, tab area height, the pre-QAT spacing and the border's
					// top width to place the QAT just under the tab area.
					qatRect.Y += this.CaptionAreaHeight + this.TabAreaHeight + this.PreQatBottomAreaSpacing + borderWidths.Top;
					qatRect.Width = this.QatBottomToolWidthAvailable;
					qatRect.Height = this.QatHeight;
				}


				return qatRect;
			}

			/// <summary>
			/// The X, Y and starting height use zero borders while a group menu agent is showing
			/// the page, and the tab page border otherwise. In the group menu case, the width grows
			/// to the preferred width and the height loses the real border widths plus 2. In the
			/// normal, non-minimized case, the width is capped by the container extent less the
			/// side borders (extent 800, borders 1 and 1, preferred 1000 gives 798), and the page
			/// drops below the caption and tab item areas.
			/// </summary>
			internal Rectangle CalculateTabPageLayoutRect(RibbonTabPageLayoutItem tabLayout)
			{
				// When the group menu is displayed, the tab is not minimized or displayed.
				//
				UIElementBorderWidths borderWidths = tabLayout.GroupMenuAgent != null 
					? new UIElementBorderWidths()
					: this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);

				UltraToolbarsDockArea container = this.ribbon.RibbonContainer;

				Rectangle clientArea = Rectangle.Empty;

				if (container != null)
					clientArea = container.ClientAreaRect;

				Rectangle result = new Rectangle(borderWidths.Left + clientArea.X, borderWidths.Top + clientArea.Y,
					((ILayoutItem)tabLayout).MinimumSize.Width, this.TabPageHeight - (borderWidths.Top + borderWidths.Bottom));

				// when the group menu is popped up, we'd like to show 
				// all of the tools
				if (tabLayout.GroupMenuAgent != null)
				{
					result.Width = ((ILayoutItem)tabLayout).PreferredSize.Width;
					borderWidths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
					result.Height -= borderWidths.Top + borderWidths.Bottom;
					result.Height -= 2;
				}

				if (tabLayout.GroupMenuAgent == null)
				{
					if (false == this.ribbon.IsMinimized_Legacy)
					{
						int clientAreaExtent = ribbon.RibbonContainerExtent;

						clientAreaExtent -= borderWidths.Left + borderWidths.Right;

						result.Width = Math.Min(clientAreaExtent, ((ILayoutItem)tabLayout).PreferredSize.Width);
						// The vertical overlap pulls the page up over the bottom of the tab items
						// by that many pixels.
						result.Y += this.CaptionAreaHeight + this.TabItemAreaElementHeight - this.TabPageVerticalOverlap;
					}
				}

				return result;
			}

			/// <summary>
			/// The X is the client X plus the application menu button width, the space before tabs,
			/// and the width plus spacing of each earlier visible tab, minus the scroll position.
			/// For example, a menu of 40, space of 2, earlier tabs of 60 and 70 and spacing of 3
			/// give 40 + 2 + 63 + 73 = 178, and a scroll of 20 gives 158. If the tab is not among
			/// the visible tabs, every visible tab is summed.
			/// </summary>
			internal Rectangle CalculateTabItemRect(RibbonTab tab)
			{
				UltraToolbarsDockArea ultraToolbarsDockArea = this.ribbon.RibbonContainer;

				int offsetX = 0;

				if (ultraToolbarsDockArea != null)
					offsetX = ultraToolbarsDockArea.ClientAreaRect.X;

				FileMenuButtonStyle fileMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;

				if (fileMenuButtonStyle == FileMenuButtonStyle.Orb)
				{
					offsetX += RibbonMetrics.ApplicationMenuButtonSize.Width;
				}
				else if (fileMenuButtonStyle == FileMenuButtonStyle.TabShaped)
				{
					offsetX += this.ScenicApplicationMenuButtonWidth;
				}

				IList visibleTabs = this.ribbon.Tabs.VisibleTabs;
				TabManager tabManager = this.ribbon.TabManager;
				int interTabSpacing = tabManager.InterTabSpacingResolved;

				offsetX += tabManager.SpaceBeforeTabsResolved;

				#region Adjust offsetX to reflect tabs before the passed in tab

				for (int i = 0, count = visibleTabs.Count; i < count; i++)
				{
					RibbonTab visibleTab = (RibbonTab)visibleTabs[i];

					if (visibleTab == tab)
						break;

					if (visibleTab.VisibleResolved)
					{
						offsetX += tabManager.GetTabItemSize(visibleTab).Width;
						offsetX += interTabSpacing;
					}
				}

				#endregion Adjust offsetX to reflect tabs before the passed in tab

				// The tab row starts one pixel below the caption area.
				int offsetY = this.CaptionAreaHeight;
				offsetY++;

				Size tabItemSize = tabManager.GetTabItemSize(tab);

				// Since we are adjusting the position of the tab
				// based on the tab item area scroll position, we will
				// need to adjust the rect as well.
				//
				offsetX -= this.ribbon.tabItemAreaScrollPos;

				return new Rectangle(offsetX, offsetY, tabItemSize.Width, tabItemSize.Height);
			}

			/// <summary>
			/// A tab-shaped button sits in the tab row, so the result is always true for it. An orb
			/// counts as intersecting when it is taller than the caption area less its top padding,
			/// which means it reaches down into the tab row.
			/// </summary>
			internal bool DoesApplicationMenuIntersectTabItemArea()
			{
				if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.TabShaped)
					return true;

				return (this.CaptionAreaHeight < RibbonMetrics.ApplicationMenuButtonSize.Height + this.CaptionAreaPaddingTopResolved);
			}

			/// <summary>
			/// Vista, Windows 7 and Scenic buttons map to rounded borders, Office2013 to none, and
			/// every other style to solid.
			/// </summary>
			internal static UIElementBorderStyle GetBorderStyleRegion(UIElementButtonStyle buttonStyle)
			{
				switch (buttonStyle)
				{
					case UIElementButtonStyle.WindowsVistaButton:
					case UIElementButtonStyle.Windows7Button:
						return UIElementBorderStyle.Rounded1;

					case UIElementButtonStyle.ScenicRibbonButton:
						return UIElementBorderStyle.Rounded1;

					case UIElementButtonStyle.Office2013Button:
						return UIElementBorderStyle.None;

					default:
						return UIElementBorderStyle.Solid;
				}
			}

			/// <summary>
			/// Counts which of the six known caption button flags are set; other bits do not change
			/// the count.
			/// </summary>
			internal static int GetButtonCount(FormCaptionButtons buttons)
			{
				int buttonsToDisplay = 0;

				if ((buttons & FormCaptionButtons.Close) != 0)
					buttonsToDisplay++;

				if ((buttons & FormCaptionButtons.Maximize) != 0)
					buttonsToDisplay++;

				if ((buttons & FormCaptionButtons.Minimize) != 0)
					buttonsToDisplay++;

				if ((buttons & FormCaptionButtons.Restore) != 0)
					buttonsToDisplay++;

				if ((buttons & FormCaptionButtons.ContextHelp) != 0)
					buttonsToDisplay++;

				if ((buttons & FormCaptionButtons.RibbonDisplayOptions) != 0)
					buttonsToDisplay++;

				return buttonsToDisplay;
			}

			// To support touch mode, we need to adjust the size.
			//
			internal Size GetCaptionButtonSize(SystemButtonId id)
			{
				// The touch adjustment needs the manager, so without one the helper's unadjusted
				// size is returned.
				Size result = this.GetCaptionButtonSizeHelper(id);

				UltraToolbarsManager manager = this.ribbon.toolbarsManager;

				if (manager != null)
					result = manager.AdjustSizeForTouchMode(result, false);

				return result;
			}
			/// <summary>
			/// The checks run in order and the first match wins. Office2007 or Office2013 with a
			/// non-standard form display use a square of the system caption button height or a
			/// fixed 30x22. Themed buttons trim 4 from each side; for example, 36x22 becomes 32x18,
			/// or a square of height - 4 when the OS major version is 5 or lower. Unthemed buttons
			/// use height - 2 by height - 4.
			/// </summary>
			private Size GetCaptionButtonSizeHelper(SystemButtonId id)
			{
				UltraToolbarsManager manager = this.ribbon.toolbarsManager;

				if (manager == null)
					return Size.Empty;

				if (manager.StyleResolved == ToolbarStyle.Office2007 &&
					manager.FormDisplayStyleResolved != FormDisplayStyle.Standard)
					return new Size(SystemInformation.CaptionButtonSize.Height, SystemInformation.CaptionButtonSize.Height);

				if (manager.StyleResolved == ToolbarStyle.Office2013 &&
					manager.FormDisplayStyleResolved != FormDisplayStyle.Standard)
					return new Size(30, 22);

				if (manager.ThemesActive)
				{
					// Note: In Vista, the width of the button is much larger than the height, so we need to take 
					// off the desired extra padding of 4 to make the button look right.
					if (Environment.OSVersion.Version.Major <= 5)
					{
						return new Size(SystemInformation.CaptionButtonSize.Height - 4, SystemInformation.CaptionButtonSize.Height - 4);
					}

					return new Size(SystemInformation.CaptionButtonSize.Width - 4, SystemInformation.CaptionButtonSize.Height - 4);
				}

				// Unthemed SystemInformation.CaptionButtonSize returns a size that is too wide on Vista, so subtract this width by 2 to make it the right size.				
				return new Size(SystemInformation.CaptionButtonSize.Height - 2, SystemInformation.CaptionButtonSize.Height - 4);
			}

			/// <summary>
			/// Returns the combined size of the available caption buttons.
			/// </summary>
			internal Size GetCaptionButtonsSize(bool honorMdiChildActivation)
			{
				return this.GetCaptionButtonsSize(honorMdiChildActivation, false);
			}

			/// <summary>
			/// Adds up the widths of each shown button and keeps the tallest height, then adds
			/// spacing outside Office2007. For example, three themed buttons of 28x20 give 84 + (3
			/// - 1) * 2 = 88 by 20.
			/// </summary>
			internal Size GetCaptionButtonsSize(bool honorMdiChildActivation, bool isAutoHide)
			{
				int totalWidth = 0;
				int maxHeight = 0;
				FormCaptionButtons buttons = this.ribbon.GetCaptionAreaButtons(honorMdiChildActivation, isAutoHide);

				int buttonsToDisplay = GetButtonCount(buttons);

				// If the Ribbon display options button is displayed, the control box is not visible.  So, when
				// this button is supposed to be visible, we need to make the caption bar taller.  We do this by
				// default, so just query the the size for the button here without regard to the other caption buttons
				// that are visible.
				if (buttons == FormCaptionButtons.RibbonDisplayOptions || buttonsToDisplay == 0)
				{
					if (this.ribbon.IsOnGlassArea && this.ribbon.toolbarsManager != null)
					{
						Form form = this.ribbon.toolbarsManager.DockWithinContainer as Form;

						if (form != null && form.IsHandleCreated)
						{
							NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
							int result = NativeWindowMethods.DwmGetWindowAttributeApi(form.Handle, DwmCaptionButtonBoundsAttribute, ref rect, (uint)Marshal.SizeOf(rect));

							if (result == 0)
							{
								Size buttonSize = Size.Empty;

								if (buttons == FormCaptionButtons.RibbonDisplayOptions)
									buttonSize = this.GetCaptionButtonSize(SystemButtonId.RibbonDisplayOptions);

								return new Size(rect.right - rect.left + buttonSize.Width, rect.bottom - rect.top + buttonSize.Height);
							}
						}
					}
				}

				if ((buttons & FormCaptionButtons.Close) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.Close);

					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}

				if ((buttons & FormCaptionButtons.Maximize) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.Maximize);

					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}

				if ((buttons & FormCaptionButtons.Minimize) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.Minimize);
					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}

				if ((buttons & FormCaptionButtons.Restore) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.Restore);

					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}

				if ((buttons & FormCaptionButtons.ContextHelp) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.ContextHelp);

					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}

				if ((buttons & FormCaptionButtons.RibbonDisplayOptions) != 0)
				{
					Size size = this.GetCaptionButtonSize(SystemButtonId.RibbonDisplayOptions);

					maxHeight = Math.Max(maxHeight, size.Height);
					totalWidth += size.Width;
				}


				UltraToolbarsManager manager = this.ribbon.toolbarsManager;

				if (manager.StyleResolved != ToolbarStyle.Office2007)
				{
					if (manager.ThemesActive)
						// Make the buttons a bit closer together.
						totalWidth += (buttonsToDisplay - 1) * 2;
					else
						totalWidth += 2;
				}

				return new Size(totalWidth, maxHeight);
			}

			/// <summary>
			/// The caption area always counts. The tab area and a QAT below the ribbon are added
			/// only when the display mode is not AutoHide, or when the height is for the auto-hide
			/// popup.
			/// </summary>
			internal int GetRibbonHeight(bool isAutoHideRibbonPopup)
			{
				int height = 0;

				height += this.CaptionAreaHeight;

				if (this.ribbon.DisplayModeResolved != RibbonDisplayMode.AutoHide || isAutoHideRibbonPopup)
				{
					if (ribbon.IsTabAreaVisible)
						height += this.TabAreaHeight;

					if (this.ribbon.IsQatBelowRibbon)
						height += this.QatBottomAreaHeight;
				}

				return height;
			}

			/// <summary>
			/// Gives the left edge of the first tab, using the same offsets as CalculateTabItemRect
			/// before any tab widths are added.
			/// </summary>
			internal int GetStartingTabOffset()
			{
				UltraToolbarsDockArea ultraToolbarsDockArea = this.ribbon.RibbonContainer;
				int offsetX = 0;

				if (ultraToolbarsDockArea != null)
					offsetX = ultraToolbarsDockArea.ClientAreaRect.X;

				FileMenuButtonStyle fileMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;

				if (fileMenuButtonStyle == FileMenuButtonStyle.Orb)
				{
					offsetX += RibbonMetrics.ApplicationMenuButtonSize.Width;
				}
				else if (fileMenuButtonStyle == FileMenuButtonStyle.TabShaped)
				{
					offsetX += this.ScenicApplicationMenuButtonWidth;
				}

				// Adjust the offset to reflect the tab item area scroll position.
				offsetX -= this.ribbon.tabItemAreaScrollPos;

				offsetX += this.ribbon.TabManager.SpaceBeforeTabsResolved;
				return offsetX;
			}

			/// <summary>
			/// Returns the tab at the specified offset 
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// Pass in the x coordinate since the tabs are horizontal
			/// </para>
			/// </remarks>
			/// <returns>returns the tab closest to the passed in offset</returns>
			internal RibbonTab GetTabItemFromOffset(int offsetX)
			{
				if (this.ribbon.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.WrapAsNeeded)
					return null;

				IList visibleTabs = this.ribbon.Tabs.VisibleTabs;
				TabManager tabManager = this.ribbon.TabManager;
				int interTabSpacing = tabManager.InterTabSpacingResolved;

				// Holds the previous tab's right edge; it is only read once previousTab has been
				// set.
				int nextOffset = int.MinValue;
				RibbonTab previousTab = null;

				int currentOffset = this.GetStartingTabOffset();

				for (int i = 0, count = visibleTabs.Count; i < count; i++)
				{
					RibbonTab visibleTab = (RibbonTab)visibleTabs[i];

					if (visibleTab.VisibleResolved)
					{
						int tabWidth = tabManager.GetTabItemSize(visibleTab).Width;

						currentOffset += tabWidth;

						if (currentOffset >= offsetX)
						{
							if (previousTab != null && offsetX < currentOffset - tabWidth)
							{
								int forwardDiff = currentOffset - tabWidth - offsetX;
								int backwardDiff = offsetX - nextOffset;

								if (forwardDiff <= backwardDiff)
									return visibleTab;

								return previousTab;
							}

							return visibleTab;
						}

						nextOffset = currentOffset;
						previousTab = visibleTab;
						currentOffset += interTabSpacing;
					}
				}

				return null;
			}
			/// <summary>
			/// Right-aligns the toolbar in the tab item area just below the caption. For example,
			/// client X 0, extent 800 and width 120 give an X of 680. The rectangle stays empty
			/// when the toolbar is not visible.
			/// </summary>
			internal Rectangle GetTabItemToolbarRect()
			{
				Rectangle rect = Rectangle.Empty;

				if (this.ribbon.IsTabItemToolbarVisible)
				{
					rect.Width = this.TabItemToolbarWidth;

					// Make this height the tab item area height so
					// all tools will show since they are only drawn if fit vertically
					rect.Height = this.TabItemAreaElementHeight;

					rect.Y = this.CaptionAreaHeight;

					UltraToolbarsDockArea container = this.ribbon.RibbonContainer;

					if (container != null)
						rect.X += container.ClientAreaRect.X;

					rect.X += this.ribbon.RibbonContainerExtent;
					rect.X -= rect.Width;
				}

				return rect;
			}

			/// <summary>
			/// First refreshes the tab's layout so group positions match the current width. Each
			/// group is tested at its own top, so only X decides, and the first visible group
			/// containing it is returned.
			/// </summary>
			internal RibbonGroup GetGroupFromOffset(RibbonTab tab, int offsetX)
			{
				this.VerifyTabLayout(tab, false);

				RibbonGroupCollection groups = tab.Groups;

				for (int i = 0, count = groups.Count; i < count; i++)
				{
					RibbonGroup group = groups[i];

					if (!group.VisibleResolved)
						continue;

					Rectangle groupRect = group.Layout.LastPosition;

					if (groupRect.Contains(offsetX, group.Layout.LastPosition.Top))
						return group;
				}

				return null;
			}


			/// <summary>
			/// Verifies that the layout is based on the actual area
			/// that is available since all item lays are based on it.
			/// </summary>
			/// <param name="tab">The tab whose layout is to be verified</param>
			/// <param name="force">If true then the item extent is recalculated even if the tab is the selected tab.</param>
			internal void VerifyTabLayout(RibbonTab tab, bool force)
			{
				if (force || tab != this.ribbon.SelectedTab)
				{
					int size = this.ribbon.RibbonContainerExtent;

					UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
					size -= (borderWidths.Left + borderWidths.Right);

					tab.Layout.SetCurrentExtent(size);
					tab.Layout.LastPosition = this.CalculateTabPageLayoutRect(tab.Layout);
					tab.Layout.CalculateItemPositions();
				}
			}

			/// <summary>
			/// The area is never hidden in design mode or while the 2010 application menu is open
			/// or opening. Otherwise it is hidden when either form dimension is below its
			/// threshold; for example, a 500x900 form with a width threshold of 600 hides it.
			/// </summary>
			internal bool ShouldHideRibbonArea(Size formSize)
			{
				if (this.ribbon.IsDesignMode)
					return false;

				// Do not hide the ribbon area if the application menu
				// is open or opening.
				//
				ApplicationMenu2010 applicationMenu = this.ribbon.ApplicationMenu2010;

				if (applicationMenu != null)
				{
					if (applicationMenu.IsOpen || applicationMenu.IsOpening)
						return false;
				}

				return formSize.Width < this.ribbon.AutoCollapseThresholdHorizontalResolved ||
					formSize.Height < this.ribbon.AutoCollapseThresholdVerticalResolved;
			}
		}
	}
}
