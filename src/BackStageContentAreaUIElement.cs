/*
 * Builds the backstage content area's child elements afresh on every layout pass, reading the back
 * stage manager's MenuInfoList and placing columns left to right while a working rectangle shrinks
 * from the left. A PopupControlContainerTool may take the whole area or the rest of the row if its
 * control can be resized to it, and it gets no separator. The nested provider stub gives this
 * element a name and automation id taken from the active content tool, and rewraps menu-agent
 * child stubs before navigating. Both reach the ApplicationMenu2010 through the NavigationMenu
 * given at construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Shared;

using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Contains the other child elements that compose the <see cref="ApplicationMenu2010"/>.
    /// </summary>
	public class BackStageContentAreaUIElement : UIElement
	{
		/// <summary>
		/// Set once by the constructor; every BackStage lookup, including the nested stub's, goes
		/// through it.
		/// </summary>
		private NavigationMenu menu;

		/// <summary>
		/// Creates the <see cref="BackStageContentAreaUIElement.BackStageContentAreaUIElementUiaProviderStub"/> for the element.
		/// </summary>
		/// <returns>A new instance of <see cref="BackStageContentAreaUIElement.BackStageContentAreaUIElementUiaProviderStub"/>.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// A new stub is built on each call and only its Provider is returned.
			return new BackStageContentAreaUIElement.BackStageContentAreaUIElementUiaProviderStub(this).Provider;
		}

		/// <summary>
		/// Return true if the element is used to represent the control in the UIA tree.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}

		internal BackStageContentAreaUIElement(UIElement parent, NavigationMenu navigationMenu)
			: base(parent)
		{
			this.menu = navigationMenu;
		}

		/// <summary>
		/// Gets the <see cref="System.Windows.Forms.Border3DSide"/> that should be drawn for the element.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// Zero selects no sides, which matches the None border style below.
				return (System.Windows.Forms.Border3DSide)0;
			}
		}

		/// <summary>
		/// Gets the <see cref="UIElementBorderStyle"/> that should be drawn for the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Initializes the object used to provide appearance settings for this element.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Appearance comes from the back stage's ContentArea settings, so changes there show
			// up here.
			this.BackStage.ContentArea.ResolveAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Positions the menus of the back stage in columns, separated by separator elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Clearing first lets each layout pass rebuild everything, and separators are created
			// anew each time.
			this.ChildElements.Clear();

			// remainingSpace always stays the full inner rectangle, while availableSpace is used
			// up as columns are placed.
			Rectangle remainingSpace = RectInsideBorders;
			Rectangle availableSpace = remainingSpace;
			// With no manager or no menu list, the area is left without children.
			if (this.menu.ApplicationMenu2010.HasBackStageManager
				&& this.BackStage.BackStageManager.HasMenuInfoList)
			{
				int spaceBetweenColumns = this.BackStage.ContentArea.SpaceBetweenColumns;
				List<BackStageManager.MenuInfo> menusInfoList = this.BackStage.BackStageManager.MenuInfoList;
				for (int infoCounter = 0, infoNum = menusInfoList.Count; infoCounter < infoNum; infoCounter++)
				{
					// Every column, the first included, is preceded by the gap: with X=0, width
					// 800 and a gap of 10, the first column starts at X=10 with 790 left.
					availableSpace.X += spaceBetweenColumns;
					availableSpace.Width -= spaceBetweenColumns;

					BackStageManager.MenuInfo menuInfo = menusInfoList[infoCounter];
					UIElement element = menuInfo.GetUIElement(this);
					//Check PopupControlContainerTools that should fill up whole ContentArea
					PopupControlContainerTool popuControlContainer = menuInfo.Tool as PopupControlContainerTool;
					if (popuControlContainer != null)
					{
						// Only a container that is the single entry gets the full area; otherwise
						// it takes whatever width is still available.
						bool isFitToContentArea = infoCounter == 0 && infoNum == 1;
						Rectangle controlArea = Rectangle.Empty;
						if (isFitToContentArea)
						{
							controlArea = remainingSpace;
						}
						else
						{
							controlArea = availableSpace;
						}

						// If the control cannot be resized, the tool falls through to ordinary
						// column layout with its preferred size.
						Size sizeBeforeResize = popuControlContainer.GetControlSize();
						if (popuControlContainer.ResizeControlToFillArea(controlArea))
						{
							element.Rect = controlArea;
							Control control = popuControlContainer.Control;
							IDictionary<Control, Size> sizesDict = this.BackStage.BackStageMenuAgent.InitialControlsSize;
							// Stores the control size from before the resize under its control,
							// keeping any value from an earlier pass.
							if (!sizesDict.ContainsKey(control))
								sizesDict[control] = sizeBeforeResize;

							this.ChildElements.Add(element);

							if (isFitToContentArea)
							{
								// A lone container fills the area, so layout ends here.
								break;
							}
							else
							{
								// Skips separator placement and leaves availableSpace where it is,
								// so a following column starts at the same X.
								continue;
							}
						}
					}

					//Calculate menu height and distance from top
					Size preferredSize = menuInfo.PreferredSize;
					int menuHeight = preferredSize.Height;
					int distanceFromTop = this.BackStage.ContentArea.DistanceFromTop;
					if (element is BackStageContentAreaMenuUIElement)
					{
						((BackStageContentAreaMenuUIElement)element).SetParentInternal(this);
						// Menus stretch to the height left below distanceFromTop but never shrink
						// below their preferred height: height 500, offset 20 and preferred 300
						// give 480.
						menuHeight = Math.Max(availableSpace.Height - distanceFromTop, preferredSize.Height);
					}

					Rectangle elementRect = new Rectangle(availableSpace.Location.X,
						availableSpace.Location.Y + distanceFromTop, preferredSize.Width, menuHeight);

					// Moves the working rectangle past the column just placed.
					availableSpace.X += elementRect.Width;
					availableSpace.Width -= elementRect.Width;
					element.Rect = elementRect;

					// Separators go only between columns, never after the last.
					if (infoCounter + 1 < infoNum)
					{
						ContentAreaSeparatorUIElement separator = new ContentAreaSeparatorUIElement(this);
						//The parent must be set before the UIElement.Rect property is set, otherwise we fail to 
						// invalidate the correct region when the Invalidate() method is called due to the parent reference
						// not being set and only the Separator Rect being invalidated without its siblings.
						// This is because UIElement.Invalidate() only invalidates its sibling region if UIElement.HasMeasurementsFromDrawn == false.
						separator.SetParentInternal(this);
						// One pixel wide, on the last pixel column of the menu just placed: a menu
						// ending at X=210 gets a separator at 209, spanning the full height
						// without the top offset.
						Rectangle separatorRect = new Rectangle(
							new Point(availableSpace.X - 1, availableSpace.Y),
							new Size(1, availableSpace.Height));
						separator.Rect = separatorRect;
						this.ChildElements.Add(separator);
					}
					
					// The separator is added before its menu, so each column's separator comes
					// first in ChildElements.
					this.ChildElements.Add(element);
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="UIRole"/> that determines the look of the element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.BackStage.Ribbon.ToolbarsManager;
				// Without a manager no role is resolved.
				if (manager == null)
					return null;

				return StyleUtils.GetRole(manager, StyleUtils.Role.ApplicationMenu2010ContentArea);
			}
		}

		private ApplicationMenu2010 BackStage { get { return this.menu.ApplicationMenu2010; } }

		/// <summary>
		/// Lets code in the same assembly reach the protected SetParent, as the menu layout above
		/// does.
		/// </summary>
		internal void SetParentInternal(UIElement parent)
		{
			this.SetParent(parent);
		}

		#region Nested Types
		/// <summary>
		/// Represents the UIElement that represents the <see cref="BackStageContentAreaUIElement"/> in the UIElement tree.
		/// </summary>
		public class BackStageContentAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			internal BackStageContentAreaUIElementUiaProviderStub(UIElement element)
				: base(element)
			{
			}

			/// <summary>
			/// Creates the Automation Id of the provider.
			/// </summary>
			protected override string CreateAutomationId()
			{
				// The id equals the default name, so it changes whenever the active content tool
				// changes.
				return this.GetDefaultName();
			}

			/// <summary>
			/// Returns <see cref="System.Windows.Automation.ControlType.Group"/>.
			/// </summary>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Group;
			}

			/// <summary>
			/// Gets the <see cref="System.Windows.Automation.AutomationProperty.DefaultName"/> of the element.
			/// </summary>
			protected override string GetDefaultName()
			{
				// When no tool is active, the manager is asked to assign a default and is read
				// again; the result can still be null.
				PopupToolBase activeTool = this.BackStage.BackStageManager.ActiveContentTool;
				if (activeTool == null)
				{
					this.BackStage.BackStageManager.AssignDefaultContentTool();
					activeTool = this.BackStage.BackStageManager.ActiveContentTool;
				}

				if (activeTool != null)
				{
					// Use the active tool caption, or its tooltip text when the caption is empty
					string realName = activeTool.CaptionResolved;
					// An empty caption falls back to the tooltip text, which may itself be empty.
					if (String.IsNullOrEmpty(realName))
					{
						realName = activeTool.ToolTipTextResolved;
					}
					return realName;
				}

				// Without any active tool the base name is used.
				return base.GetDefaultName();
			}

			/// <summary>
			/// Returns false.
			/// </summary>
			protected override bool GetIsKeyboardFocusable()
			{
				// The group itself never takes keyboard focus.
				return false;
			}

            /// <summary>
            /// Overridden. See <see cref="FragmentUIAProviderStub.NavigateChildren(FragmentUIAProviderStub, bool)"/>
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                // Menu-agent stubs are swapped for a wrapper around their UIElement before base
                // navigation; any other stub goes straight to the base.
                MenuAgentBase.MenuAgentBaseUiaProviderStub providerStub = childStub as MenuAgentBase.MenuAgentBaseUiaProviderStub;
                if (providerStub != null)
                {

                    UIElement element = providerStub.UIElement;
                    if (element != null)
                    {
                        UIElementUIAProviderStub wrapperStub = new UIElementUIAProviderStubNavigateChildrenWrapper(element);

                        return base.NavigateChildren(wrapperStub, forward);
                    }
                }

                return base.NavigateChildren(childStub, forward);
            }

			/// <summary>
			/// The cast relies on this stub having been built over a BackStageContentAreaUIElement,
			/// as CreateUIAutomationProvider does.
			/// </summary>
			private ApplicationMenu2010 BackStage { get { return ((BackStageContentAreaUIElement)this.UIElement).BackStage; } } 
		}
		#endregion //Nested Types
	}
}
