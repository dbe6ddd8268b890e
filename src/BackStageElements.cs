using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Main element of the backstage: the back button and navigation menu on the left, the content area on the right.
	/// </summary>
	public partial class BackStageMainUIElement : UIElement
	{
		private readonly ApplicationMenu2010 menu;

		internal BackStageMainUIElement(UIElement parent, ApplicationMenu2010 menu) : base(parent)
		{
			this.menu = menu;
			this.PrimaryContext = menu;
		}

		internal ApplicationMenu2010 ApplicationMenu2010
		{
			get { return this.menu; }
		}

		protected override void PositionChildElements()
		{
			ArrayList oldList = new ArrayList(this.ChildElements);
			this.ChildElements.Clear();

			NavigationMenu nav = this.menu.NavigationMenu;
			Rectangle rect = this.RectInsideBorders;
			MenuAgentBase agent = this.menu.MenuAgent;
			bool chevron;
			Size min, preferredMin, preferred, max;
			agent.CalculateSizeRequiredForMenuItems(nav.MenuItems, nav.FirstItemIndex, out chevron, out min, out preferredMin, out preferred, out max);
			// The navigation column is at least its minimum wide, and as wide as its widest item with the padding around it.
			int navWidth = Math.Max(Math.Max(nav.SettingsResolved.MinWidthResolved, NavigationMenu.MINITEMWIDTH), preferred.Width + (agent.IncludePaddingAroundMenuItems ? 2 * agent.Metrics.PaddingAroundMenuitem : 0));
			int backHeight = 32;

			ApplicationMenuBackButtonUIElement back = (ApplicationMenuBackButtonUIElement)UIElement.ExtractExistingElement(oldList, typeof(ApplicationMenuBackButtonUIElement), true)
				?? new ApplicationMenuBackButtonUIElement(this);
			back.Rect = new Rectangle(rect.X, rect.Y, navWidth, backHeight);
			this.ChildElements.Add(back);

			UIElement navElement = nav.GetUIElement(this);
			navElement.Rect = new Rectangle(rect.X, rect.Y + backHeight, navWidth, Math.Max(0, rect.Height - backHeight));
			this.ChildElements.Add(navElement);

			if (!this.menu.BackStageManager.HasMenuInfoList)
				this.menu.BackStageManager.RefreshMenuList();

			BackStageContentAreaUIElement content = (BackStageContentAreaUIElement)UIElement.ExtractExistingElement(oldList, typeof(BackStageContentAreaUIElement), true)
				?? new BackStageContentAreaUIElement(this, nav);
			content.Rect = new Rectangle(rect.X + navWidth, rect.Y, Math.Max(0, rect.Width - navWidth), rect.Height);
			this.ChildElements.Add(content);
		}
	}

	/// <summary>
	/// The backstage's navigation menu: the menu items of the application menu from the navigation menu's first item.
	/// </summary>
	public partial class NavigationMenuAreaUIElement : MenuItemAreaUIElement
	{
		private readonly NavigationMenu navigationMenu;

		internal NavigationMenuAreaUIElement(UIElement parent, NavigationMenu menu) : base(parent, menu.ApplicationMenu2010.MenuAgent)
		{
			this.navigationMenu = menu;
		}

		internal NavigationMenu NavigationMenu
		{
			get { return this.navigationMenu; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.navigationMenu.ResolveAppearance(this.navigationMenu.UIRole, ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			this.PositionMenuItems(this.navigationMenu.MenuItems, this.navigationMenu.FirstItemIndex);
		}

		internal void SetParentInternal(UIElement parent)
		{
			this.SetParent(parent);
		}
	}

	/// <summary>
	/// The back button at the top of the backstage: it closes the backstage.
	/// </summary>
	public partial class ApplicationMenuBackButtonUIElement : ButtonUIElementBase
	{
		internal ApplicationMenuBackButtonUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			TextUIElement text = this.ChildElements.Count > 0 ? this.ChildElements[0] as TextUIElement : null;
			this.ChildElements.Clear();
			if (text == null)
				text = new TextUIElement(this, "<");
			text.Rect = this.RectInsideBorders;
			this.ChildElements.Add(text);
		}

		protected override bool ButtonClick()
		{
			ApplicationMenu2010 menu = this.GetContext(typeof(ApplicationMenu2010), true) as ApplicationMenu2010;
			if (menu == null)
				return false;

			menu.ClosePopup();
			return true;
		}
	}

	/// <summary>
	/// A one pixel line between two columns of the backstage content area.
	/// </summary>
	public partial class ContentAreaSeparatorUIElement : UIElement
	{
		internal ContentAreaSeparatorUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		internal void SetParentInternal(UIElement parent)
		{
			this.SetParent(parent);
		}
	}

	/// <summary>
	/// A column of the content area that shows a popup control container tool's control.
	/// </summary>
	public partial class ContentAreaControlUIElement : UIElement
	{
		private readonly PopupControlContainerTool tool;

		internal ContentAreaControlUIElement(UIElement parent, PopupControlContainerTool tool) : base(parent)
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		protected override void PositionChildElements()
		{
			Control control = this.tool.Control;
			if (control == null || this.Control == null)
				return;

			if (control.Parent != this.Control)
				this.Control.Controls.Add(control);
			control.Bounds = this.Rect;
			control.Visible = true;
		}
	}

	/// <summary>
	/// A caption button (minimize, maximize, close) drawn by the ribbon in its caption area.
	/// </summary>
	public partial class RibbonCaptionButtonUIElement : ButtonUIElementBase
	{
		private readonly FormCaptionButtons button;

		internal RibbonCaptionButtonUIElement(UIElement parent, FormCaptionButtons button) : base(parent)
		{
			this.button = button;
		}

		protected override bool ButtonClick()
		{
			Form form = this.Control != null ? this.Control.FindForm() : null;
			if (form == null)
				return false;

			switch (this.button)
			{
				case FormCaptionButtons.Close: form.Close(); break;
				case FormCaptionButtons.Minimize: form.WindowState = FormWindowState.Minimized; break;
				case FormCaptionButtons.Maximize: form.WindowState = FormWindowState.Maximized; break;
				case FormCaptionButtons.Restore: form.WindowState = FormWindowState.Normal; break;
			}
			return true;
		}
	}

	/// <summary>
	/// The bar an auto-hidden ribbon shows in its place: a click drops the ribbon down.
	/// </summary>
	public partial class RibbonAutoHideBarUIElement : UIElement
	{
		internal RibbonAutoHideBarUIElement(UIElement parent) : base(parent)
		{
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			Ribbon ribbon = this.GetContext(typeof(Ribbon), true) as Ribbon;
			if (ribbon == null || e.Button != MouseButtons.Left)
				return false;

			ribbon.AutoHideMenuAgent.IsOpen = !ribbon.AutoHideMenuAgent.IsOpen;
			return true;
		}
	}
}
