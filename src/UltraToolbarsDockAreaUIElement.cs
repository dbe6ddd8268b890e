using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Security.Permissions;

using Size = System.Drawing.Size;
using Infragistics.Win.UltraWinStatusBar;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Summary description for UltraToolbarsDockAreaUIElement.
	/// </summary>
	public class UltraToolbarsDockAreaUIElement : ControlUIElementBase
	{
		#region Private Vars

		
		// To handle cases where the drag fails, keep track of 
		// which toolbar the drag was initiated on
		//
		private UltraToolbar toolbarBeingDragged;

        private UltraToolbarsDockArea ultraToolbarsDockArea;

        private bool isPopupArea;

		// We now have 5 resize areas (L,B,R,LB,RB)
		//
        UltraToolbarsDockAreaResizeUIElement[] resizeAreas;

		#endregion Private Vars
		
		#region Constructor

		internal UltraToolbarsDockAreaUIElement( UltraToolbarsDockArea ultraToolbarsDockArea, bool isPopupArea )
			: base( ultraToolbarsDockArea, ultraToolbarsDockArea.ToolbarsManager )
		{
			this.ultraToolbarsDockArea = ultraToolbarsDockArea;
            this.isPopupArea = isPopupArea;
		}

		#endregion Constructor

		#region Overrides
		/// <summary>
		/// Clicks in the top strip of a maximized form with the quick access toolbar above the
		/// ribbon are moved down to the cut-off so they do not count as over the QAT top area; e.g.
		/// a padding of 3 gives a cut-off of 5.
		/// </summary>
		protected override Point AdjustMousePosition(Point clientPt)
		{
			// When the form is maximized, and we have a QAT on top
			// we need to block out the reserved title bar space which 
			// belongs to the system, and return that it's not over the QAT

			if ( this.ultraToolbarsDockArea.IsRibbonVisibleInDockArea &&
				this.ToolbarsManager != null &&
				this.ToolbarsManager.CurrentFormWindowState == FormWindowState.Maximized &&
				this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon )
			{
				// The claim is that this area of the screen is the extra space at the top of the 
				// MDI container windows when maximized - so we'll make it impervious to the QAT
				int topAreaCutOff = 2 + this.ToolbarsManager.Ribbon.Metrics.CaptionAreaPaddingTopResolved;

				if ( clientPt.Y < topAreaCutOff )
				{
					var elem = this.ElementFromPoint( clientPt, false, UIElementInputType.AdjustedMousePosition );

					if ( elem is QatTopAreaUIElement )
					{
						clientPt.Y = topAreaCutOff;
					}
				}
			}

			return clientPt;
		}

		/// <summary>
		/// AreTouchMetricsEnabled
		/// </summary>
		public override bool AreTouchMetricsEnabled
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( tm != null )
				{
					return tm.TouchMetricsEnabledResolved;
				}
				else
					return base.AreTouchMetricsEnabled;
			}
		}

		/// <summary>
		/// Handles the base class implementation - used by derived classes for optimized drawing.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// We were drawing the full background before drawing the region - this
			// led to the region not erasing the background in the form Region.
			//
			if ( !ToolbarsManagerUtilities.DrawRegionedAreaForGlass( this.ultraToolbarsDockArea, this, ref drawParams ) )
				base.DrawBackColor( ref drawParams );
		}

		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			if ( !ToolbarsManagerUtilities.DrawRegionedBackgroundImageForGlass( this.ultraToolbarsDockArea, this, ref drawParams ) )
				base.DrawImageBackground( ref drawParams );
		}

		/// <summary>
		/// Returns the border style for the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		protected override int ChildElementArrayCapacity
		{
			get
			{
				return 5;
			}
		}

		protected override ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get
			{
				if ( this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 )
					return ToolTipDisplayStyle.WindowsExplorerBalloon;

				return base.DefaultToolTipDisplayStyle;
			}
		}

		/// <summary>
		/// Returns a glyph info with specific information about chosen glyphs. This overridable method is called 
		/// when an element is initialized. The base implementation of this method calls the OnGetGlyphInfo event.
		/// </summary>
		/// <param name="glyphType"></param> The type of glyph that is being retrieved.
		/// <param name="glyphInfo"></param> The GlyphInfoBase object that has been retrieved.
		/// <returns></returns>
		protected override bool GetGlyphInfo( GlyphType glyphType, out GlyphInfoBase glyphInfo )
		{
			// For now the style here is governed by the ToolbarsManager.Style property
			// but add ComponentRole support by first checking to see if the role is not null and it's style
			// isn't set to None (automatic). If it's not, then resolve the glyphs using the ComponentRole.
			// 
			ComponentRole role = this.ComponentRole;
			if ( null != role )
			{
				ResolutionOrderInfo roInfo = role.GetResolutionOrderInfo( );
				if ( roInfo.UseStyleBefore || roInfo.UseStyleAfter )
				{
					switch (glyphType)
					{
						case GlyphType.CheckBoxGlyphInfo:
							glyphInfo = role.CheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButtonGlyphInfo:
							glyphInfo = role.RadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}
					if ( null != glyphInfo )
						return true;
				}
			}

			// This reads ToolbarsManager without a null check, unlike other members here.
			ToolbarStyle tmStyle = this.ToolbarsManager.StyleResolved;
			switch (tmStyle)
			{
				case ToolbarStyle.Office2007:
				{
					switch (glyphType)
					{
						case GlyphType.CheckBoxGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButtonGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}
					break;
				}
				case ToolbarStyle.ScenicRibbon:
				{
					switch (glyphType)
					{
						case GlyphType.CheckBoxGlyphInfo:
							glyphInfo = UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButtonGlyphInfo:
							glyphInfo = UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}
					break;
				}
				case ToolbarStyle.Office2010:
				{
					switch (glyphType)
					{
						case GlyphType.CheckBoxGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2010CheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButtonGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2010RadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}
					break;
				}
				case ToolbarStyle.Office2013:
				{
					switch (glyphType)
					{
						case GlyphType.CheckBoxGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2013CheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButtonGlyphInfo:
							glyphInfo = UIElementDrawParams.Office2013RadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}
					break;
				}
				default:
				{
					glyphInfo = null;					
					break;
				}
			}

			// True only when a glyph was found for the type and style.
			return null != glyphInfo;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.ToolbarsManager == null )
				return;

			this.ToolbarsManager.ResolveDockAreaAppearance( this.ultraToolbarsDockArea, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Called after the element is drawn
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			if ( this.ToolbarsManager != null && this.ToolbarsManager.Customizing )
				if ( null != this.ToolbarsManager.ToolBeingResized )
				{
					this.ToolbarsManager.OnDrawToolResizeRect( this.Control, ref drawParams );
				}

		}

		/// <summary>
		/// Aborts an operation in response to a mouse capture loss
		/// </summary>
		protected override void OnCaptureAborted()
		{
			// The drag is ended only when the manager still thinks this toolbar is being dragged,
			// so a drag already moved to another dock area is left alone.
			if ( this.toolbarBeingDragged != null && this.ToolbarsManager != null && this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
				this.ToolbarsManager.OnDragToolbarEnd();

			this.toolbarBeingDragged = null;



			// While customizing, any tool drag or tool resize in progress is also ended when
			// capture is lost.
			if ( this.ToolbarsManager != null && this.ToolbarsManager.Customizing )
			{
				if ( null != this.ToolbarsManager.ToolBeingDragged )
					this.ToolbarsManager.OnDragToolEnd();

				if ( null != this.ToolbarsManager.ToolBeingResized )
					this.ToolbarsManager.OnResizeToolEnd();
			}




			base.OnCaptureAborted();
		}

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected override void OnMouseEnter()
		{
			if ( this.ToolbarsManager == null )
				return;

			if ( this.ToolbarsManager.Customizing )
				return;

			// A floating area holding exactly one toolbar keeps an open quick customize menu of
			// its root toolbars from closing when the mouse comes back in; only the first open one
			// is handled.
			if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating &&
				this.ultraToolbarsDockArea.DockRows.Count == 1 &&
				this.ultraToolbarsDockArea.DockRows[0].Toolbars.Count == 1 )
			{
				UltraToolbarBase tb = this.ultraToolbarsDockArea.DockRows[ 0 ].Toolbars[ 0 ];

				if ( tb != null &&
					 tb.RootToolbars != null )
				{
					foreach ( UltraToolbarBase tb1 in tb.RootToolbars )
					{
						if ( tb1 != null &&
							tb1.QuickCustomizeTool != null &&
							tb1.QuickCustomizeTool.IsOpen )
						{
							this.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( tb1.QuickCustomizeTool.MenuAgent );
							break;
						}
					}
				}
			}

			base.OnMouseEnter();

		}

		/// <summary>
		/// Called when the mouse moves over the element.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			if ( this.toolbarBeingDragged != null &&
				this.ToolbarsManager != null &&
				this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
			{
				// Dragging goes on only while this element holds the capture; if it lost capture,
				// the drag ends.
				if ( this.ControlElement.ElementWithMouseCapture == (UIElement)this )
					this.ToolbarsManager.OnDragToolbarMove();
				else
					this.ToolbarsManager.OnDragToolbarEnd();
			}
			else
				this.toolbarBeingDragged = null;
		}
		/// <summary>
		/// Called when the specified mouse button is released.
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( this.toolbarBeingDragged != null && this.ToolbarsManager != null && this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
				this.ToolbarsManager.OnDragToolbarEnd();

			this.toolbarBeingDragged = null;

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Called before a standard MouseDown processing.
		/// override this method and return true if you don't want
		/// the default OnMouseDown to be called.
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns></returns>
		protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			// This uses ToolbarsManager without a null check, so a manager must be present before
			// mouse down.
			if ( this.ToolbarsManager.IsDesignMode )
				this.ToolbarsManager.EnsureComponentIsSelectedInDesigner();

			// While customizing, a press on what is no tool (a toolbar, a ribbon tab or group) selects it; the press
			// goes on (a drag by the grab handle moves the toolbar).
			if ( this.ToolbarsManager.Customizing )
				this.ToolbarsManager.OnCustomizeElementMouseDown( this.ElementFromPoint( new Point( msgInfo.X, msgInfo.Y ) ) );

			if ( ( msgInfo.Buttons & MouseButtons.Right ) == MouseButtons.Right )
			{
				// While customizing, a right click on a tool goes on to the tool (its context menu).
				if ( this.ToolbarsManager.Customizing && null != ( this.ElementFromPoint( new Point( msgInfo.X, msgInfo.Y ) ) ?? this ).GetContext( typeof( ToolBase ) ) )
					return false;

				if ( this.ToolbarsManager.Customizing &&
					this.ToolbarsManager.CustomizeDialog.ShouldDisplayToolbarList )
				{
					Point p = new Point( msgInfo.X, msgInfo.Y );

					Point dest = this.Control.PointToScreen( p );

					this.ToolbarsManager.CustomizeDialog.DisplayToolbarList( dest );

					return true;
				}
				else if ( !this.ToolbarsManager.Customizing &&
						  !this.ToolbarsManager.IsDesignMode &&
						  this.ToolbarsManager.Enabled )
				{
					// Only show the toolbars list if the right click was over a tool
					// or the dock area allows the list elsewhere.
					//
					Point p = new Point( msgInfo.X, msgInfo.Y );
					Infragistics.Win.UIElement elem = this.ElementFromPoint( p, false, UIElementInputType.AdjustedMousePositionNoCapture );
					ToolBase tool = null != elem ? elem.GetContext( typeof( ToolBase ) ) as ToolBase : null;

					// Right-clicking the QAT customize button shows no toolbar list unless its
					// toolbar's tools were bumped.
					if ( tool is QatQuickCustomizeTool && ( (QatQuickCustomizeTool)( tool ) ).Toolbar != null && !( (QatQuickCustomizeTool)( tool ) ).Toolbar.ToolsHaveBeenBumped )
						return false;
					
					// Without a tool under the mouse, the list is shown only when the dock area
					// allows it; inside a ribbon menu agent it is always shown.
					bool showToolbarsList = null != tool || !this.ultraToolbarsDockArea.OnlyShowToolbarListForTools;

					if ( this.ultraToolbarsDockArea.OwningMenuAgent != null && this.ultraToolbarsDockArea.OwningMenuAgent is RibbonMenuAgentBase )
					{
						showToolbarsList = true;
					}

					// Right-clicking text being edited in a tool keeps the editor's own context
					// menu.
					bool isInEditOperation = null != tool && tool.IsToolInEditMode && elem is EditorWithTextDisplayTextUIElement;

					if ( isInEditOperation )
						showToolbarsList = false;

					if ( null != elem && null != elem.GetAncestor( typeof( RibbonCaptionButtonUIElement ) ) )
						showToolbarsList = false;

					if ( elem != null )
					{
						if ( elem.GetAncestor( typeof( RibbonAutoHideBarUIElement ) ) != null )
							showToolbarsList = false;

						UltraToolbarBase toolbar = elem.GetContext( typeof( UltraToolbarBase ) ) as UltraToolbarBase;
						if ( toolbar is MdiParentMainMenuBar )
							showToolbarsList = false;
					}

					if ( showToolbarsList )
					{
						// With no tool, a right-click on a ribbon group caption or group button
						// uses the group's root popup tool; a group on an overflow panel uses its
						// underlying group so the popup instance matches its OwningPopupTool.
						if ( tool == null && elem != null )
						{
							// If we don't have a tool, and it's a RibbonGroupCaptionAreaUIElement,
							// let's try and resolve the tool for the RibbonGroup.
							RibbonGroupCaptionAreaUIElement groupCaptionElem = elem.GetAncestor( typeof( RibbonGroupCaptionAreaUIElement ) ) as RibbonGroupCaptionAreaUIElement;
							RibbonGroup group = groupCaptionElem != null ? groupCaptionElem.Group : null;
							if ( group == null )
							{
								// On OverflowPopupPanel of RibbonGroupButton use RibbonGroupButtonUIElement 
								// to resolve group instead of RibbonGroupUIElement since RibbonGroupUIElement on OverflowPopup returns null
								RibbonGroupButtonUIElement groupButtonElem = elem.GetAncestor( typeof( RibbonGroupButtonUIElement ) ) as RibbonGroupButtonUIElement;
								group = groupButtonElem != null ? groupButtonElem.Group : null;
							}

							// The popup instance has to be the same as the OwningPopupTool, so
							// if the group is shown on an overflow panel use the underlying group.
							// 
							if ( null != group && null == group.OwningPopupTool )
								tool = group.GetRootPopupTool( );
							else if ( null != group && null != group.UnderlyingGroup )
								tool = group.UnderlyingGroup.GetRootPopupTool();
						}

						this.ToolbarsManager.ShowToolbarListPopup( this.Control.PointToScreen( p ), tool, this.Control );
						return true;
					}
				}
			}

			return base.OnPreMouseDown( ref msgInfo );
		}

		
        /// <summary>
        /// Underlying CommonUIRole for the element.
        /// </summary>
        public override AppStyling.UIRole UIRole
        {
            get { return this.ultraToolbarsDockArea != null ? this.ultraToolbarsDockArea.UIRole : null; }
        }

        /// <summary>
		/// Called to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			bool isDockedToTheTopInAutoHideMode = this.ultraToolbarsDockArea.IsAutoHideRibbon;
			if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating && !isDockedToTheTopInAutoHideMode )
			{
				PositionChildElementsFloating();
				return;
			}

			// make sure we blank out our area if we don't receive any rows
			//
			Rectangle toolbarRect = new Rectangle( 0, 0, 0, 0 );

			UIElementsCollection childElements = this.ChildElements;
			// Clearing the cached collection after taking ChildElements lets elements be reused
			// through ExtractExistingElement while the list is rebuilt; any element not re-added
			// is dropped.
			this.childElementsCollection = null;

			Rectangle contentRect = this.RectInsideBorders;

			UltraToolbarsManager tm = this.ToolbarsManager;
			UltraToolbarsManager mdiParentManager = tm != null ? tm.MdiParentManagerInternal : null;

			// this.BorderStyle will never return rounded so the only way we can actually
			// draw the resize areas is if IsFormRounded is true for the Toolbars Manager
			// or for the MdiParentManager.
			//
			bool forceEmbeddedToolbarsManagerBorderState = false;
			// The shared MDI parent manager is used for rounded borders only when it is rounded
			// itself; otherwise this manager stands in for it whenever it is rounded or there is
			// no parent manager.
			if ( mdiParentManager == null || ( !mdiParentManager.IsFormRounded && tm.IsFormRounded ) )
			{
				// If our MdiParentManager is null or if both NOT sharing mdi parent manager and not using
				// rounded corners, than we should just use our TM as the MdiParentManager
				mdiParentManager = tm;
			}

			if ( mdiParentManager != null && mdiParentManager.IsFormRounded )
			{
				// Resize grips are built only for the dock area that holds the resizing area or
				// for the top area; other dock areas drop all their grips in the else branch.
				if ( this.ultraToolbarsDockArea.ContainsResizingArea || this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top )
				{
					forceEmbeddedToolbarsManagerBorderState = true;

					// Corner grips are 8 by 8 squares.
					int hitSquareSize = 8;

					// GetDockAreas()[1] is used as this form's left dock area; its height compared
					// with the border width decides whether corner grips reach below the content
					// rect.
					UltraToolbarsDockArea leftDockAreaOfMainForm		= tm.GetDockAreas()[ 1 ];

					DockedPosition actualDockPosition = this.ultraToolbarsDockArea.DockedPosition;

					// Left
					//
					switch ( actualDockPosition )
					{
						case DockedPosition.Left:
							int borderWidth = tm.RoundedFormBorderWidth;

							// The numbers passed here (10 to 17) are hit-test codes given to the
							// resize element; slots 0 to 4 are fixed array positions, so each slot
							// must be reused for the same edge.
							InitBorderElement( 0, 10, new Rectangle( contentRect.X,
																	 contentRect.Y,
																	 borderWidth,
																	 contentRect.Height ) );

							if ( leftDockAreaOfMainForm != null && leftDockAreaOfMainForm.IsOutermostDockArea && leftDockAreaOfMainForm.Size.Height == borderWidth )
							{
								// whenever our BorderWidth is greater than our dock areas then we need to lay out
								// parts of our resize areas outside of the content rect...
								//
								InitBorderElement( 1, 16, new Rectangle( contentRect.X,
																		 (contentRect.Bottom + borderWidth) - hitSquareSize,
																		 hitSquareSize,
																		 hitSquareSize ) );
							}
							else // make sure it's not created
								this.UnInitBorderElement( 1 );

							// The side border is removed from the content so toolbars are not laid
							// out under the grip.
							contentRect.X += borderWidth;
							contentRect.Width -= borderWidth;
							break;
						case DockedPosition.Right:
							borderWidth = tm.RoundedFormBorderWidth;

							InitBorderElement( 0, 11, new Rectangle( contentRect.Right - borderWidth,
																	 contentRect.Y,
																	 borderWidth,
																	 contentRect.Height ) );

							if ( leftDockAreaOfMainForm != null && leftDockAreaOfMainForm.IsOutermostDockArea && leftDockAreaOfMainForm.Size.Height == borderWidth )
							{
								// whenever our BorderWidth is greater than our dock areas then we need to lay out
								// parts of our resize areas outside of the content rect...
								//
								InitBorderElement( 1, 17, new Rectangle( contentRect.Right - hitSquareSize,
																		 (contentRect.Bottom + borderWidth) - hitSquareSize,
																		 hitSquareSize,
																		 hitSquareSize ) );
							}
							else // make sure it's not created
								this.UnInitBorderElement( 1 );

							contentRect.Width -= borderWidth;
							break;
						case DockedPosition.Top: // this section encompasses both "Top" and "Bottom" 
						case DockedPosition.Bottom:
							UltraToolbarsDockArea leftDockAreaOfCurrentForm = mdiParentManager.GetValidDockArea( DockedPosition.Left );
							UltraToolbarsDockArea rightDockAreaOfCurrentForm = mdiParentManager.GetValidDockArea( DockedPosition.Right );
							bool leftDockAreaOfCurrentFormContainsResizingArea = leftDockAreaOfCurrentForm != null ? leftDockAreaOfCurrentForm.ContainsResizingArea : false;
							bool rightDockAreaOfCurrentFormContainsResizingArea = rightDockAreaOfCurrentForm != null ? rightDockAreaOfCurrentForm.ContainsResizingArea : false; 


							borderWidth = tm.RoundedFormBorderWidth;

							if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top )
							{
								// With a glass area the top grip is 4 pixels tall instead of the
								// border width.
								int currentTopHeightAdjustForGlass = this.ToolbarsManager.HasGlassArea ? 4 : borderWidth;

								InitBorderElement( 0, 12, new Rectangle( contentRect.X,
																		 contentRect.Top,
																		 contentRect.Width,
																		 currentTopHeightAdjustForGlass ) );

								int cornerResizeAreaHeight = hitSquareSize;
								if ( leftDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 3, 13, new Rectangle( contentRect.X,
																			 contentRect.Y,
																			 cornerResizeAreaHeight,
																			 cornerResizeAreaHeight ) );
								else
									this.UnInitBorderElement( 3 );

								if ( rightDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 4, 14, new Rectangle( contentRect.Right - hitSquareSize,
																			 contentRect.Y,
																			 hitSquareSize,
																			 hitSquareSize ) );
								else
									this.UnInitBorderElement( 4 );
							}
							else // Bottom
							{
								if ( this.ToolbarsManager.ShouldIncludeResizeArea( DockedPosition.Bottom ) )
									InitBorderElement( 0, 15, new Rectangle( contentRect.X,
																			 contentRect.Bottom - borderWidth,
																			 contentRect.Width,
																			 borderWidth ) );
								else
									this.UnInitBorderElement( 0 );

								int cornerResizeAreaHeight = hitSquareSize;
								if ( leftDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 3, 16, new Rectangle( contentRect.X,
																			 contentRect.Bottom - hitSquareSize,
																			 cornerResizeAreaHeight,
																			 cornerResizeAreaHeight ) );
								else
									this.UnInitBorderElement( 3 );

								if ( rightDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 4, 17, new Rectangle( contentRect.Right - hitSquareSize,
																			 contentRect.Bottom - hitSquareSize,
																			 hitSquareSize,
																			 hitSquareSize ) );
								else
									this.UnInitBorderElement( 4 );
							}

							// For Bottom, side grips are made only when the left dock area is
							// taller than the border, so they would have room.
							if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top ||
								 leftDockAreaOfMainForm.Size.Height > borderWidth )
							{
								if ( leftDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 1, 10, new Rectangle( contentRect.X,
																			 contentRect.Y,
																			 borderWidth,
																			 contentRect.Height ) );
								else
									this.UnInitBorderElement( 1 );

								if ( rightDockAreaOfCurrentFormContainsResizingArea )
									InitBorderElement( 2, 11, new Rectangle( contentRect.Right - borderWidth,
																			 contentRect.Y,
																			 borderWidth,
																			 contentRect.Height ) );
								else
									this.UnInitBorderElement( 2 );
							}
							else
							{
								this.UnInitBorderElement( 1 );
								this.UnInitBorderElement( 2 );
							}

							if ( leftDockAreaOfCurrentFormContainsResizingArea )
							{
								contentRect.Width -= borderWidth;
								contentRect.X += borderWidth;
							}

							if ( rightDockAreaOfCurrentFormContainsResizingArea )
							{
								contentRect.Width -= borderWidth;
							}

							// The bottom border strip is removed from the content only when a
							// bottom resize area was created, matching the grip added above.
							if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Bottom && this.ToolbarsManager.ShouldIncludeResizeArea( DockedPosition.Bottom ) )
							{
								contentRect.Height -= borderWidth;
							}

							break;
						default:
							break;
					}
				}
				else
				{
					if ( this.resizeAreas != null )
					{
						for ( int i = 0, length = this.resizeAreas.Length; i < length; i++ )
						{
							this.UnInitBorderElement( i );
						}
					}

					// if bottom docked and greater than 
					//
					DockedPosition actualDockPosition = this.ultraToolbarsDockArea.DockedPosition;
					// This branch first disposes every grip, then re-creates side grips for Top,
					// or for Bottom when the area is taller than the border.
					int borderWidth = tm.RoundedFormBorderWidth;
					// We don't want to use the left or right resize areas of the embedded dock area
					// if the toolbars manager is sharing mdiparent manager, because the dock area
					// does not actually exist.  We need to look at the events dock area instead.
					if ( 
						actualDockPosition == DockedPosition.Top ||
						( 
						  actualDockPosition == DockedPosition.Bottom &&
						  this.ultraToolbarsDockArea.Size.Height > borderWidth
						)
					   )
					{
						UltraToolbarsDockArea leftDockAreaOfCurrentForm = this.ToolbarsManager.GetValidDockArea( DockedPosition.Left );
						if ( leftDockAreaOfCurrentForm != null && leftDockAreaOfCurrentForm.ContainsResizingArea )
						{
							InitBorderElement( 1, 10, new Rectangle( contentRect.X,
																	 contentRect.Y,
																	 borderWidth,
																	 contentRect.Height ) );

							contentRect.Width -= borderWidth;
							contentRect.X += borderWidth;
						}
						else
							this.UnInitBorderElement( 1 );

						UltraToolbarsDockArea rightDockAreaOfCurrentForm = this.ToolbarsManager.GetValidDockArea( DockedPosition.Right );
						if ( rightDockAreaOfCurrentForm != null && rightDockAreaOfCurrentForm.ContainsResizingArea )
						{
							InitBorderElement( 2, 11, new Rectangle( contentRect.Right - borderWidth,
																	 contentRect.Y,
																	 borderWidth,
																	 contentRect.Height ) );

							contentRect.Width -= borderWidth;
						}
						else
							this.UnInitBorderElement( 2 );
					}
				}
			}

			if ( forceEmbeddedToolbarsManagerBorderState || ( tm != null && tm.HasRibbon && tm.Ribbon.VisibleResolved ) )
			{
				// The ribbon is placed only in the top area, or in the auto-hide ribbon area, and
				// always before the navigation bar and menu bar, since each later item starts
				// below the previous.
				if ( DockedPosition.Top == this.ultraToolbarsDockArea.DockedPosition || isDockedToTheTopInAutoHideMode )
				{
					RibbonAreaUIElement ribbonArea = UIElement.ExtractExistingElement( childElements, typeof( RibbonAreaUIElement ), true ) as RibbonAreaUIElement;

					if ( ribbonArea == null )
					{
						ribbonArea = new RibbonAreaUIElement( this );
					}

					Rectangle rect = contentRect;

					// In auto-hide mode only an external toolbar control spans the full inner
					// width; the other border styles keep the content rect with the side grips cut
					// out.
					if (isDockedToTheTopInAutoHideMode)
					{
						switch ( tm.CurrentToolbarFormBorderStyle )
						{
							case ToolbarFormBorderStyle.EmbeddableUltraControl:
							case ToolbarFormBorderStyle.ExternalControl:
							case ToolbarFormBorderStyle.Form:
							case ToolbarFormBorderStyle.MdiChildFormInToolbarsManager2008:
							case ToolbarFormBorderStyle.MdiParentFormInToolbarsManager2008:
							case ToolbarFormBorderStyle.MdiParentUltraControlContainer:
								break;
							case ToolbarFormBorderStyle.ExternalControlToolbarControl:
								rect.X = this.RectInsideBorders.X;
								rect.Width = this.RectInsideBorders.Width; 
								break;
						}
					}
					else
					{
						rect.X = this.RectInsideBorders.X;
						rect.Width = this.RectInsideBorders.Width; 
					}

					// The ribbon is capped at the space left, so a short dock area never gets a
					// negative remainder.
					rect.Height = Math.Min( rect.Height, tm.Ribbon.Metrics.GetRibbonHeight(isDockedToTheTopInAutoHideMode ));

					ribbonArea.Rect = rect;
					this.ChildElements.Add( ribbonArea );

					contentRect.Y += rect.Height;
					contentRect.Height -= rect.Height;
				}
			}

			if ( tm != null && tm.HasNavigationToolbar && tm.NavigationToolbar.VisibleResolved )
			{
				if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top )
				{
					NavigationToolbarUIElement navBarUIElem = UIElement.ExtractExistingElement( childElements, typeof( NavigationToolbarUIElement ), true ) as NavigationToolbarUIElement;

					if ( navBarUIElem == null )
					{
						navBarUIElem = new NavigationToolbarUIElement( this, this.ToolbarsManager.NavigationToolbar, this.ultraToolbarsDockArea );
					}
					else
					{
						navBarUIElem.InitializeElement( this.ToolbarsManager.NavigationToolbar );
					}

					Rectangle rect = contentRect;

					rect.X = contentRect.X;
					rect.Width = contentRect.Width;
					rect.Height = Math.Min( rect.Height, this.ToolbarsManager.NavigationToolbar.Height );

					navBarUIElem.Rect = rect;
					this.ChildElements.Add( navBarUIElem );

					contentRect.Y += rect.Height;
					contentRect.Height -= rect.Height;
				}
			}

			// Get the MDI Parent window's menu bar if applicable.
			// This must be done before getting the other toolbars.
			//
			if ( this.ultraToolbarsDockArea.IsMdiParentMenuBarInDockArea )
			{
                // Use cached MDIParentMainMenuBar object
				MdiParentMainMenuBar mainMenuBar = this.ultraToolbarsDockArea.ToolbarsManager.MdiParentMainMenuBar;
                
                // The menu bar element is matched to the cached MdiParentMainMenuBar so its
                // existing element is reused.
                ToolbarUIElement toolbarElement = UIElement.ExtractExistingElement( childElements, typeof( ToolbarUIElement ), true, mainMenuBar ) as ToolbarUIElement;

				if ( toolbarElement == null )
				{
					toolbarElement = new ToolbarUIElement( this, mainMenuBar, this.ultraToolbarsDockArea );
				}

				Rectangle rect = contentRect;

				rect.Height = Math.Min( rect.Height, mainMenuBar.Height );

				toolbarElement.Rect = rect;
				this.ChildElements.Add( toolbarElement );

				contentRect.Y += rect.Height;
				contentRect.Height -= rect.Height;
			}

				// Offset starts at the edge the dock area grows from: Right and Bottom work inward
				// from their far edge and subtract, Left and Top work from their near edge and
				// add.
				int offset;
				switch ( ultraToolbarsDockArea.DockedPosition )
				{
					case DockedPosition.Right:
						offset = contentRect.Right;
						break;
					case DockedPosition.Left:
						offset = contentRect.Left;
						break;
					case DockedPosition.Bottom:
						offset = contentRect.Bottom;
						break;
					default:
						offset = contentRect.Top;
						break;
				}

			//iterate the toolbars collection so we can create all the toolbars
			foreach ( DockRow row in ultraToolbarsDockArea.DockRows )
				{
					int paddingHalf = row.Padding;
					// With MSColors set, only half the row padding (rounded up) is added between
					// rows; e.g. padding 5 gives (5 + 1) / 2 = 3, otherwise the full 5 is used.
					int paddingComplete = this.ToolbarsManager.MSColors != null ? ( paddingHalf + 1 ) / 2 : paddingHalf;
				int logicalHeight = row.CachedLogicalHeight;

					if ( logicalHeight != 0 )
					{
						Rectangle[] positions = row.CachedToolbarPositions;
						bool anyToolsAreBumped = false;

						for ( int i = 0; i < row.Toolbars.Count; i++ )
						{
							// Each visible toolbar takes its thickness from its own cached
							// position, and the last value read is what the row advance after the
							// loop uses.
							logicalHeight = positions[ i ].Height;
							UltraToolbarBase toolbar = row.Toolbars[ i ];

							if ( toolbar.VisibleResolved )
							{
								// This is overwritten for each toolbar rather than accumulated, so
								// it reflects only the current toolbar.
								anyToolsAreBumped = toolbar.ToolsHaveBeenBumped;
								// if this isn't the last toolbar in this rows and this.Toolbars[i + 1] is in a new row then we are in the last toolbar in a row so we need to check if it's filling the entire row or not...
								//
								bool isLastToolbarInRow = anyToolsAreBumped;
								// ensure that we're actually in the last toolbar in a row; a toolbar that
								// fills the entire row is not treated as the last toolbar in the row.
								//
								isLastToolbarInRow = isLastToolbarInRow &&
									( 
									  ( i == row.Toolbars.Count - 1 ) ||
									  positions[ i ].Y != positions[ i + 1 ].Y 
									) && !toolbar.FillEntireRowResolved; 

								ToolbarUIElement toolbarUIElement;
								if ( toolbar is UltraTaskPaneToolbar )
								{
									toolbarUIElement = (TaskPaneToolbarUIElement)UIElement.ExtractExistingElement( childElements, typeof( TaskPaneToolbarUIElement ), true );
									if ( toolbarUIElement == null )
									{
										toolbarUIElement = new TaskPaneToolbarUIElement( this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea );
									}
									else
									{
										((TaskPaneToolbarUIElement)toolbarUIElement).InitializeElement( toolbar as UltraTaskPaneToolbar );
									}
								}
								else
								{
									toolbarUIElement = (ToolbarUIElement)UIElement.ExtractExistingElement( childElements, typeof( ToolbarUIElement ), true );
									if ( toolbarUIElement == null )
									{
										toolbarUIElement = new ToolbarUIElement( this, toolbar, this.ultraToolbarsDockArea );
									}
									else
									{
										((ToolbarUIElement)toolbarUIElement).InitializeElement( toolbar );
									}
								}
								
								int baseOffset;
								if ( this.IsVertical )
									baseOffset = contentRect.Y;
								else
									baseOffset = contentRect.X;

								int groupLength;

								if ( toolbar.FillEntireRowResolved )
								{
									if ( this.IsVertical )
										groupLength = contentRect.Height;
									else
										groupLength = contentRect.Width;
								}
								else
								{
									// Cached positions are relative to the content rect, so X is
									// added to the content start along the dock direction.
									baseOffset += positions[ i ].X;
									groupLength = positions[ i ].Width;
								}
								
								// set the width and height and make adjustments as needed
								if ( this.IsVertical )
								{
									toolbarRect.Width = logicalHeight;
									toolbarRect.Height = groupLength;

									// if this is the last toolbar then make sure we fill to the rect's bottom
									if ( isLastToolbarInRow || toolbarRect.Height > contentRect.Height )
										toolbarRect.Height = contentRect.Bottom - baseOffset;
								}
								else
								{
									toolbarRect.Width = groupLength;
									toolbarRect.Height = logicalHeight;

									// if this is the last toolbar then make sure we fill to the rect's right
									if ( isLastToolbarInRow || toolbarRect.Width > contentRect.Width )
										toolbarRect.Width = contentRect.Right - baseOffset;
								}


								// The last toolbar in the row has no next neighbour, so its gap
								// is 0. A nonzero difference in Y between neighbours is carried into
								// offset as the gap between toolbars.
								int paddingInBetweenToolbars = i < row.Toolbars.Count - 1 && positions[ i + 1 ].Y - positions[ i ].Y != 0 ? positions[ i + 1 ].Y - positions[ i ].Y :
									0;

								switch ( this.ultraToolbarsDockArea.DockedPosition )
								{
									case DockedPosition.Right:
										// Right docking subtracts half the padding (rounded down)
										// plus the thickness from the far edge; e.g. offset 100,
										// thickness 24, padding 5 gives X = 100 - (24 + 2) = 74.
										toolbarRect.X = offset - ( logicalHeight + ( row.Padding / 2 ) );
										toolbarRect.Y = baseOffset;
										offset -= paddingInBetweenToolbars;
										break;
									case DockedPosition.Left:
										// Near-edge docking rounds half the padding up; e.g.
										// offset 0, padding 5 gives X = (5 + 1) / 2 = 3.
										toolbarRect.X = offset + ( row.Padding + 1 ) / 2;
										toolbarRect.Y = baseOffset;
										offset += paddingInBetweenToolbars;
										break;
									case DockedPosition.Bottom:
										toolbarRect.X = baseOffset;
										toolbarRect.Y = offset - ( row.Padding / 2 + toolbarRect.Height );
										offset -= paddingInBetweenToolbars;
										break;
									default:
										toolbarRect.X = baseOffset;
										toolbarRect.Y = offset + ( row.Padding + 1 ) / 2;
										offset += paddingInBetweenToolbars;
										break;
								}

								toolbarUIElement.Rect = toolbarRect;
								childElements.Add( toolbarUIElement );
							}
						}

						// After each row, offset moves by the last toolbar's thickness plus the
						// padding share computed for this row.
						switch ( ultraToolbarsDockArea.DockedPosition )
						{
							case DockedPosition.Right:
								offset -= logicalHeight + paddingComplete;
								break;
							case DockedPosition.Left:
								offset += logicalHeight + paddingComplete;
								break;
							case DockedPosition.Bottom:
								offset -= logicalHeight + paddingComplete;
								break;
							default:
								offset += logicalHeight + paddingComplete;
								break;
						}
					}
				} // end of foreach (DockRow row in ultraToolbarsDockArea.DockRows)

				// Draw the Design mode Buttons
				//
				if ( this.ultraToolbarsDockArea.DisplayDesignerButtons )
				{
					Rectangle buttonRect = contentRect;

					// Up to four designer buttons are laid left to right, each 4 pixels after the
					// last and aligned to the bottom of the content; slots whose condition fails
					// leave a null button and take no space.
					for ( int i = 0; i < 4; i++ )
					{
						string caption = null;
						System.Drawing.Size buttonSize = System.Drawing.Size.Empty;
						ImageAndTextButtonExUIElement btnElement = null;

						// New Toolbar Button
						// 
						if ( i == 0 )
						{
							btnElement = UIElement.ExtractExistingElement( childElements, typeof( NewToolbarButtonUIElement ), true ) as NewToolbarButtonUIElement;

							if ( btnElement == null ) btnElement = new NewToolbarButtonUIElement( this );

							caption = SR.GetString( "NewToolbarButtonCaption" );
							buttonSize = this.ToolbarsManager.NewToolbarButtonSize;
						}
						// Show Ribbon Button
						// 
						else if ( i == 1 )
						{

							// The Ribbon is only offered where the platform supports
							// the Office 2007 view style.
							//
							if ( this.ToolbarsManager.SupportsOffice2007ViewStyle )
							{
								btnElement = UIElement.ExtractExistingElement( childElements, typeof( ShowRibbonButtonUIElement ), true ) as ShowRibbonButtonUIElement;

								if ( btnElement == null ) btnElement = new ShowRibbonButtonUIElement( this );

								if ( !this.ToolbarsManager.Ribbon.Visible )
									caption = SR.GetString( "ShowRibbonButtonCaption" );
								else
									caption = SR.GetString( "HideRibbonButtonCaption" );

								buttonSize = this.ToolbarsManager.ShowRibbonButtonSize;
							}
						}

						// Should show O2007UICompatibility button
						// 
						else if ( i == 2 && this.ToolbarsManager.Ribbon.Visible && this.ToolbarsManager.SupportsOffice2007ViewStyle )
						{
							btnElement = UIElement.ExtractExistingElement( childElements, typeof( Office2007UICompatibilityButtonUIElement ), true ) as Office2007UICompatibilityButtonUIElement;

							if ( btnElement == null ) btnElement = new Office2007UICompatibilityButtonUIElement( this );

							if ( !this.ToolbarsManager.Office2007UICompatibility )
								caption = SR.GetString( "EnableOffice2007UICompatibility" );
							else
								caption = SR.GetString( "DisableOffice2007UICompatibility" );

							buttonSize = this.ToolbarsManager.ToggleOffice2007CompatibilityButtonSize;
						}

						// Design Mini Toolbar Button
						else if ( i == 3 )
						{
							btnElement = UIElement.ExtractExistingElement( childElements, typeof( DesignMiniToolbarButtonUIElement ), true ) as DesignMiniToolbarButtonUIElement;

							if ( btnElement == null ) btnElement = new DesignMiniToolbarButtonUIElement( this );

							caption = SR.GetString( "DesignMiniToolbar" );
							buttonSize = this.ToolbarsManager.DesignMiniToolbarButtonSize;
						}

						if ( null != btnElement )
						{
							btnElement.ImageAndTextElement.Text = caption;
							btnElement.Style = UIElementButtonStyle.WindowsCommandLink;
							btnElement.ImageAndTextElement.UseTextPlacement = false;
							btnElement.ImageAndTextElement.TextHAlign = HAlign.Center;
							btnElement.ImageAndTextElement.TextVAlign = VAlign.Middle;
							btnElement.ImageAndTextElement.ImageHAlign = HAlign.Left;
							btnElement.ImageAndTextElement.ImageVAlign = VAlign.Middle;

							Rectangle rect = new Rectangle( buttonRect.X + 4,
								buttonRect.Bottom - buttonSize.Height,
								buttonSize.Width,
								buttonSize.Height );

							buttonRect.X += buttonSize.Width + 4;
							buttonRect.Width -= buttonSize.Width + 4;

							// We need to position them to the bottom of the rect
							// since the main toolbar is at the bottom
							btnElement.ButtonState |= UIElementButtonState.Hot;
							btnElement.Rect = rect;

							childElements.Add( btnElement );
						}
					}
				}

			// Resize grips are added last so they sit on top of toolbars; with a glass area only
			// the top grip is added.
			if ( forceEmbeddedToolbarsManagerBorderState || ( mdiParentManager != null && mdiParentManager.IsFormRounded ) )
			{
				if ( resizeAreas != null )
				{
					bool hasGlassArea = this.ToolbarsManager.HasGlassArea;

					for ( int i = 0; i < resizeAreas.Length; i++ )
					{
						// only add the resize areas if they are the ones we need
						if ( resizeAreas[ i ] != null )
						{
							// The second test repeats hasGlassArea, so this is the same as taking
							// every grip without glass and only the top one with glass.
							if ( !hasGlassArea || ( hasGlassArea && resizeAreas[ i ].IsTop ) )
							{
								childElements.Add( resizeAreas[ i ] );
							}
						}
					} // end of foreach ( UltraToolbarsDockAreaResizeUIElement resizeArea in resizeAreas )
				}
			}
		}

		/// <summary>
		/// Called to position the child elements of a floating dock area.
		/// </summary>
		protected void PositionChildElementsFloating()
		{
			UIElementsCollection childElements = this.ChildElements;

            this.childElementsCollection = null;

			// Ribbon tab, ribbon group and backstage popups each hold one child element filling
			// the inner rect, and no toolbar row is placed.
			if ( this.ultraToolbarsDockArea.OwningMenuAgent is RibbonTabMenuAgent )
			{
				RibbonTabMenuAgent ra = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonTabMenuAgent;

				// Optimized by reusing a tabpage element
				RibbonTabPageUIElement tabElem = (RibbonTabPageUIElement) UIElement.ExtractExistingElement(childElements, typeof( RibbonTabPageUIElement ), true);
				
				if (tabElem == null)
					tabElem = new RibbonTabPageUIElement( this );

				// initialize the tab
				tabElem.Initialize( ra.Ribbon.SelectedTab );

				tabElem.Rect = this.RectInsideBorders;
				childElements.Add( tabElem );

				return;
			}
			
			if ( this.ultraToolbarsDockArea.OwningMenuAgent is RibbonGroupMenuAgent )
			{
                RibbonGroupMenuAgent ra = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonGroupMenuAgent;

				RibbonTabPageUIElement tabElem = (RibbonTabPageUIElement) UIElement.ExtractExistingElement(childElements, typeof( RibbonTabPageUIElement ), true, ra.Group);
				
				if (tabElem == null)
					tabElem = new RibbonTabPageUIElement( this );

				tabElem.Initialize( ra.Group.Tab, ra );

				tabElem.Rect = this.RectInsideBorders;
				childElements.Add( tabElem );

				return;
			}

            if ( this.ultraToolbarsDockArea.OwningMenuAgent is BackStageMenuAgent )
            {
                BackStageMenuAgent ra = this.ultraToolbarsDockArea.OwningMenuAgent as BackStageMenuAgent;

                BackStageMainUIElement mainElement = (BackStageMainUIElement)UIElement.ExtractExistingElement( childElements, typeof( BackStageMainUIElement ), true );

                if ( mainElement == null )
                    mainElement = new BackStageMainUIElement( this, ra.ApplicationMenu2010 );

                mainElement.Rect = this.RectInsideBorders;
                childElements.Add( mainElement );

                return;
            }

			// We should not have more than ONE row in a floating dock area!
			// 
			DockRow row = ultraToolbarsDockArea.DockRows[0];
            UltraToolbarBase toolbar = row.Toolbars[ 0 ];

            ToolbarUIElement toolbarElement;

            if ( toolbar is UltraTaskPaneToolbar )
            {
                toolbarElement = (TaskPaneToolbarUIElement)UIElement.ExtractExistingElement( childElements, typeof( TaskPaneToolbarUIElement ), true );
                if ( toolbarElement == null )
                {
                    toolbarElement = new TaskPaneToolbarUIElement( this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea );
                }
                else
                {
                    ((TaskPaneToolbarUIElement)toolbarElement).InitializeElement( toolbar as UltraTaskPaneToolbar );
                }
            }
            else
            {
                toolbarElement = (ToolbarUIElement)UIElement.ExtractExistingElement( childElements, typeof( ToolbarUIElement ), true );
                if ( toolbarElement == null )
                {
                    toolbarElement = new ToolbarUIElement( this, toolbar, this.ultraToolbarsDockArea );
                }
                else
                {
                    ((ToolbarUIElement)toolbarElement).InitializeElement( toolbar );
                }
            }
            
            Rectangle toolbarRect = this.RectInsideBorders;

            // A control-container tearaway toolbar is shifted by one pixel; otherwise a floating
            // caption shrinks it by one pixel at top and bottom.
            if ( toolbar.TearawayToolOwnerInternal != null &&
                 toolbar.TearawayToolOwnerInternal.IsControlContainer )
            {
                toolbarRect.Offset( 1, 1 );
            }
            else
            {
                if ( toolbar.ShowFloatingWindowCaption )
                    toolbarRect.Inflate( 0, -1 );
                else
                    toolbarRect.Inflate( 0, 0 );
            }

            toolbarElement.Rect = toolbarRect;
            childElements.Add( toolbarElement );
        }

		/// <summary>
		/// The grip array has five slots and is made on first use; an existing element is kept and
		/// only its rect changes.
		/// </summary>
		private void InitBorderElement( int index, int hitTestCode, Rectangle rect )
		{
			// We now have 5 resize areas (L,B,R,LB,RB)
			//
			if ( resizeAreas == null )
				this.resizeAreas = new UltraToolbarsDockAreaResizeUIElement[5];

			if ( resizeAreas[ index ] == null )
				resizeAreas[ index ] = new UltraToolbarsDockAreaResizeUIElement( this, this.ultraToolbarsDockArea, hitTestCode );

			resizeAreas[ index ].Rect = rect;
		}

		internal void InvalidateResizeAreas()
		{
			if ( this.resizeAreas != null )
			{
				for ( int i = 0; i < this.resizeAreas.Length; i++ )
				{
					if ( this.resizeAreas[ i ] != null )
						this.resizeAreas[ i ].Invalidate();
				}
			}
		}

		internal void OnDragToolbarBegin( UltraToolbar toolbar )
		{
			this.toolbarBeingDragged = toolbar;
		}

		/// <summary>
		/// Passes capture from one dock area to another
		/// </summary>
		/// <param name="dockAreaToReceiveCapture"></param>
		internal void TransferToolbarDragCapture( UltraToolbarsDockAreaUIElement dockAreaToReceiveCapture )
		{
			// Capture moves only when this element owns the mouse capture and is dragging; the
			// toolbar is cleared here before capture ends so this element does not also end the
			// drag.
			if ( this.toolbarBeingDragged == null || this != Infragistics.Win.ControlUIElementBase.ControlElementWithMouseCapture )
				return;

			if ( dockAreaToReceiveCapture == null )
				return;

			UltraToolbar tbarBeingDragged = this.toolbarBeingDragged;

			this.toolbarBeingDragged = null;

			this.TerminateCapture();
			// The receiving area must know the toolbar before it takes capture, so its mouse moves
			// carry on the drag.
			dockAreaToReceiveCapture.OnDragToolbarBegin( tbarBeingDragged );
			dockAreaToReceiveCapture.CaptureMouseForElement( dockAreaToReceiveCapture );

		}

		/// <summary>
		/// Disposes the grip in a slot and empties it; a missing array or empty slot is ignored.
		/// </summary>
		private void UnInitBorderElement( int index )
		{
			if ( resizeAreas == null )
				return;

			if ( resizeAreas[ index ] == null )
				return;

			resizeAreas[ index ].Dispose();
			resizeAreas[ index ] = null;
		}

		#region UltraToolbarsDockArea

		/// <summary>
		/// Left and Right dock areas lay toolbars out top to bottom; the others lay them left to
		/// right.
		/// </summary>
		public bool IsVertical
		{
			get
			{
				return this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Left || this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Right;
			}
		}
		#endregion //UltraToolbarsDockArea

        // Made this public because it's being used externally.
        //
		/// <summary>
		/// Returns the associated <see cref="UltraToolbarsManager"/>.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.ultraToolbarsDockArea.ToolbarsManager;
			}
		}

        internal bool IsPopupArea
        {
            get { return this.isPopupArea; }
        }

		#endregion //Overrides
	}


}
