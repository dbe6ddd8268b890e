// Stand-in for the base library's accessible object base.
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Base of the accessible objects of elements that are not controls. The control returned by
	// GetMarshallingControl is the one whose thread the object belongs to. Navigation, hit testing and focus
	// answer from the object's own children and bounds, as no control stands behind it.
	public abstract partial class AccessibleObjectWrapper : AccessibleObject
	{
		public AccessibleObject AccessibleObject
		{
			get { return this; }
		}

		protected virtual Control GetMarshallingControl()
		{
			return null;
		}

		public override AccessibleObject Parent
		{
			get
			{
				Control control = this.GetMarshallingControl();
				return control != null ? control.AccessibilityObject : null;
			}
		}

		// Not tied to a control, the object navigates through its own children and its parent's.
		public override AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			int count = this.GetChildCount();
			if (navdir == AccessibleNavigation.FirstChild || navdir == AccessibleNavigation.LastChild)
				return count > 0 ? this.GetChild(navdir == AccessibleNavigation.FirstChild ? 0 : count - 1) : null;

			AccessibleObject parent = this.Parent;
			int step = navdir == AccessibleNavigation.Next || navdir == AccessibleNavigation.Down || navdir == AccessibleNavigation.Right ? 1 : -1;
			for (int i = 0; parent != null && i < parent.GetChildCount(); i++)
			{
				if (parent.GetChild(i) == this)
					return i + step >= 0 && i + step < parent.GetChildCount() ? parent.GetChild(i + step) : null;
			}
			return null;
		}

		// The child whose bounds hold the screen point, else this object when its own bounds do.
		public override AccessibleObject HitTest(int x, int y)
		{
			for (int i = 0; i < this.GetChildCount(); i++)
			{
				AccessibleObject child = this.GetChild(i);
				if (child != null && child.Bounds.Contains(x, y))
					return child;
			}
			return this.Bounds.Contains(x, y) ? this : null;
		}

		// The focused child, else this object when it is focused.
		public override AccessibleObject GetFocused()
		{
			for (int i = 0; i < this.GetChildCount(); i++)
			{
				AccessibleObject child = this.GetChild(i);
				if (child != null && (child.State & AccessibleStates.Focused) != 0)
					return child;
			}
			return (this.State & AccessibleStates.Focused) != 0 ? this : null;
		}
	}
}
