// Stand-in for the base library: accessible objects of elements.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// The accessible object of an element: its name, role and screen bounds.
	public partial class UIElementAccessibleObject : AccessibleObjectWrapper
	{
		private UIElement element;
		private string name;
		private AccessibleRole role;

		public UIElementAccessibleObject(UIElement element, string name, AccessibleRole role)
		{
			this.element = element;
			this.name = name;
			this.role = role;
		}

		public UIElement UIElement
		{
			get { return this.element; }
		}

		public override string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public override AccessibleRole Role
		{
			get { return this.role; }
		}

		public override Rectangle Bounds
		{
			get
			{
				Control control = this.element.Control;

				if (control == null || control.IsDisposed || !control.IsHandleCreated)
					return Rectangle.Empty;

				return control.RectangleToScreen(this.element.Rect);
			}
		}

		public override AccessibleObject Parent
		{
			get
			{
				Control control = this.element.Control;
				return control != null ? control.AccessibilityObject : null;
			}
		}

		public override AccessibleStates State
		{
			get
			{
				AccessibleStates state = AccessibleStates.None;

				if (!this.element.Enabled)
					state |= AccessibleStates.Unavailable;

				if (this.element.IsMouseOver)
					state |= AccessibleStates.HotTracked;

				Control control = this.element.Control;
				if (control == null || !control.Visible)
					state |= AccessibleStates.Invisible;

				return state;
			}
		}
	}

	// The accessible object of a button element; its default action clicks the button.
	public partial class ButtonElementAccessibleObject : UIElementAccessibleObject
	{
		public ButtonElementAccessibleObject(ButtonUIElementBase button, string name)
			: base(button, name, AccessibleRole.PushButton)
		{
		}

		public override string DefaultAction
		{
			get { return "Press"; }
		}

		public override void DoDefaultAction()
		{
			((ButtonUIElementBase)this.UIElement).PerformClick();
		}
	}

	public abstract partial class ButtonUIElementBase
	{
		public void PerformClick()
		{
			if (this.Enabled)
				this.ButtonClick();
		}
	}
}
