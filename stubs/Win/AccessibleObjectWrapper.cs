// Stand-in for the base library's accessible object base.
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Base of the accessible objects of elements that are not controls. The control returned
	/// by <see cref="GetMarshallingControl"/> is the one whose thread the object belongs to.
	/// </summary>
	public abstract partial class AccessibleObjectWrapper : AccessibleObject
	{
		/// <summary>The control the object's calls belong to, or null.</summary>
		protected abstract Control GetMarshallingControl();

		/// <summary>The control's accessible object: the parent when none is given.</summary>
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
