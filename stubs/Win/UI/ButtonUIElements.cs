// Stand-in for the base library: button elements (pressed while the left button is down on them, clicked on release over them).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Base class of the button elements.
	public abstract partial class ButtonUIElementBase : UIElement
	{
		private UIElementButtonStyle style = UIElementButtonStyle.Default;
		private UIElementButtonState explicitState = UIElementButtonState.Default;
		private bool mouseDown;

		// Plain colours of the styled button states.
		internal static readonly Color HotBackColor = Color.FromArgb(255, 231, 162);
		internal static readonly Color HotBackColor2 = Color.FromArgb(255, 244, 204);
		internal static readonly Color PressedBackColor = Color.FromArgb(251, 188, 104);
		internal static readonly Color PressedBackColor2 = Color.FromArgb(253, 214, 158);
		internal static readonly Color CheckedBackColor = Color.FromArgb(255, 213, 140);
		internal static readonly Color CheckedBackColor2 = Color.FromArgb(255, 230, 180);
		internal static readonly Color ButtonBorderColor = Color.FromArgb(194, 138, 48);

		protected ButtonUIElementBase(UIElement parent)
			: base(parent)
		{
		}

		public event UIElementEventHandler ElementClick;

		protected virtual bool ButtonClick()
		{
			UIElementEventHandler handler = this.ElementClick;

			if (handler != null)
				handler(this, new UIElementEventArgs(this));

			return true;
		}

		public UIElementButtonStyle Style
		{
			get { return this.style; }
			set
			{
				if (this.style == value)
					return;

				this.style = value;
				this.Invalidate();
			}
		}

		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return this.style != UIElementButtonStyle.Default ? this.style : UIElementButtonStyle.Button; }
		}

		public UIElementButtonState ButtonState
		{
			get { return this.explicitState | this.MouseState; }
			set { this.explicitState = value & ~this.MouseState; }
		}

		private UIElementButtonState MouseState
		{
			get
			{
				UIElementButtonState state = UIElementButtonState.Default;

				if (this.IsMouseOver)
					state |= UIElementButtonState.Selected;

				if (this.mouseDown)
					state |= UIElementButtonState.Pressed;

				if (!this.Enabled)
					state |= UIElementButtonState.Disabled;

				return state;
			}
		}

		public bool IsMouseDown
		{
			get { return this.mouseDown; }
		}

		public bool IsMouseDownAndOver
		{
			get { return this.mouseDown && this.IsMouseOver; }
		}

		public bool IsPressed
		{
			get { return this.IsMouseDownAndOver || (this.explicitState & UIElementButtonState.Pressed) != 0; }
		}

		public bool IsHotTracked
		{
			get { return this.Enabled && (this.IsMouseOver || (this.explicitState & UIElementButtonState.Hot) != 0); }
		}

		internal static UIElementBorderStyle GetBorderStyle(UIElementButtonStyle buttonStyle, UIElementButtonState state)
		{
			bool pressed = (state & UIElementButtonState.Pressed) != 0 || (state & UIElementButtonState.StateButtonDown) != 0;
			bool hot = pressed || (state & (UIElementButtonState.Selected | UIElementButtonState.Hot | UIElementButtonState.MouseOver)) != 0;

			switch (buttonStyle)
			{
				case UIElementButtonStyle.Default:
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.Button3D:
					return pressed ? UIElementBorderStyle.Inset : UIElementBorderStyle.Raised;
				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.WindowsXPCommandButton:
					return UIElementBorderStyle.Solid;
				case UIElementButtonStyle.FlatBorderless:
				case UIElementButtonStyle.Borderless:
				case UIElementButtonStyle.PopupBorderless:
				case UIElementButtonStyle.PopupSoftBorderless:
					return UIElementBorderStyle.None;
				case UIElementButtonStyle.Popup:
				case UIElementButtonStyle.PopupSoft:
					return pressed ? UIElementBorderStyle.InsetSoft : hot ? UIElementBorderStyle.RaisedSoft : UIElementBorderStyle.None;
				default:
					return hot ? UIElementBorderStyle.Solid : UIElementBorderStyle.None;
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return GetBorderStyle(this.ButtonStyle, this.ButtonState); }
		}

		public Rectangle RectInsideButtonBorders
		{
			get { return this.RectInsideBorders; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			base.InitAppearance(ref appearance, ref requestedProps);

			UIElementButtonStyle buttonStyle = this.ButtonStyle;
			UIElementButtonState state = this.ButtonState;
			bool pressed = (state & UIElementButtonState.Pressed) != 0 && (state & UIElementButtonState.Selected) != 0;
			bool hot = (state & (UIElementButtonState.Selected | UIElementButtonState.Hot)) != 0;

			if (buttonStyle == UIElementButtonStyle.Button || buttonStyle == UIElementButtonStyle.Button3D)
			{
				if ((requestedProps & AppearancePropFlags.BackColor) != 0 && appearance.BackColor.IsEmpty)
				{
					appearance.BackColor = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
			else if (this.Enabled && (hot || pressed))
			{
				ResolveStateColors(ref appearance, ref requestedProps, pressed, false, false);
			}

			if (!this.Enabled && (requestedProps & AppearancePropFlags.ForeColor) != 0 && appearance.ForeColor.IsEmpty)
			{
				appearance.ForeColor = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		private static void ResolveStateColors(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool pressed, bool checkedState, bool gradient)
		{
			Color back = pressed ? PressedBackColor : checkedState ? CheckedBackColor : HotBackColor;
			Color back2 = pressed ? PressedBackColor2 : checkedState ? CheckedBackColor2 : HotBackColor2;

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = back;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if (gradient && (requestedProps & AppearancePropFlags.BackColor2) != 0)
			{
				appearance.BackColor2 = back2;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = ButtonBorderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		private static void ResolveStyledButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle backGradientStyle)
		{
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = enabled ? SystemColors.ControlText : SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if (!enabled)
				return;

			bool stateDown = isStateButton && isStateButtonDown;

			if (!isMouseOver && !isMouseDown && !stateDown)
				return;

			bool gradient = backGradientStyle != GradientStyle.Default && backGradientStyle != GradientStyle.None;
			ResolveStateColors(ref appearance, ref requestedProps, isMouseDown && isMouseOver, stateDown, gradient);

			if (gradient && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
			{
				appearance.BackGradientStyle = backGradientStyle;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}
		}

		/// <summary>
		/// All four theme resolvers here call one shared helper and differ only in the default
		/// gradient style, so Office 2007, Scenic, Office 2010 and Office 2013 buttons all get the
		/// same plain hot, pressed and checked colours; Infragistics instead resolves each style
		/// from that theme's own colour scheme.
		/// </summary>
		public static void ResolveOffice2007RibbonButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle backGradientStyle = GradientStyle.Vertical)
		{
			ResolveStyledButtonAppearance(ref appearance, ref requestedProps, enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, backGradientStyle);
		}

		public static void ResolveScenicRibbonButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle backGradientStyle = GradientStyle.Vertical)
		{
			ResolveStyledButtonAppearance(ref appearance, ref requestedProps, enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, backGradientStyle);
		}

		public static void ResolveOffice2010ButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle backGradientStyle = GradientStyle.Vertical)
		{
			ResolveStyledButtonAppearance(ref appearance, ref requestedProps, enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, backGradientStyle);
		}

		public static void ResolveOffice2013ButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle backGradientStyle = GradientStyle.None)
		{
			ResolveStyledButtonAppearance(ref appearance, ref requestedProps, enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, backGradientStyle);
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.Enabled)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			this.mouseDown = true;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if (!this.mouseDown)
				return base.OnMouseUp(e);

			this.mouseDown = false;
			this.Invalidate();

			if (this.Rect.Contains(e.Location) && this.Enabled)
				this.ButtonClick();

			return true;
		}

		protected override void OnMouseEnter()
		{
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			this.Invalidate();
		}

		protected override void OnCaptureAborted()
		{
			this.mouseDown = false;
			this.Invalidate();
			base.OnCaptureAborted();
		}
	}

	// A button that draws an optional image centred in it.
	public partial class ButtonUIElement : ButtonUIElementBase
	{
		public ButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		public Image Image { get; set; }

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image img = this.Image;

			if (img == null)
				return;

			Rectangle r = DrawUtility.AlignRect(this.RectInsideButtonBorders, img.Size, HAlign.Center, VAlign.Middle);

			if (this.IsPressed)
				r.Offset(1, 1);

			drawParams.DrawImage(img, r);
		}
	}

	// A button holding an image-and-text element (ImageAndTextElement) inside its borders.
	public partial class ImageAndTextButtonExUIElement : ButtonUIElementBase
	{
		private ImageAndTextUIElementEx imageAndTextElement;

		public ImageAndTextButtonExUIElement(UIElement parent)
			: base(parent)
		{
		}

		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if (this.imageAndTextElement == null)
					this.imageAndTextElement = new ImageAndTextUIElementEx(this);

				return this.imageAndTextElement;
			}
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			ImageAndTextUIElementEx element = this.ImageAndTextElement;
			Rectangle r = this.RectInsideBorders;

			// Pressed content moves one pixel down and right.
			if (this.IsPressed)
				r.Offset(1, 1);

			element.Rect = r;
			this.ChildElements.Add(element);
		}

		protected override void OnMouseEnter()
		{
			this.DirtyChildElements();
		}

		protected override void OnMouseLeave()
		{
			this.DirtyChildElements();
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool handled = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			this.DirtyChildElements();
			return handled;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			bool handled = base.OnMouseUp(e);
			this.DirtyChildElements();
			return handled;
		}
	}
}
