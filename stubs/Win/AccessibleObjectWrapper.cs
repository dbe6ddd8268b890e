// Stand-in for the base library's accessible object base.
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Base of the accessible objects of elements that are not controls. The control returned by
	// GetMarshallingControl is the one whose thread the object belongs to.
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
	}
}
