// Stand-in for the base library's shared helpers: the licensed-component marker and the
// property grid of the property pages.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	// Marks a component that carries a licence attribute. No licence is checked.
	public interface IUltraLicensedComponent
	{
	}

	// A property grid for a property page: it edits objects that belong to a component and asks that
	// component's site for the services its type editors need.
	public partial class UltraPropPagePropertyGrid : PropertyGrid
	{
		private IComponent component;

		public void Initialize(IComponent component)
		{
			this.component = component;
		}

		protected override object GetService(Type service)
		{
			ISite site = this.component != null ? this.component.Site : null;
			object result = site != null ? site.GetService(service) : null;

			return result ?? base.GetService(service);
		}
	}
}

namespace Infragistics.Shared
{
	// A component whose designer change notifications can be switched off.
	public interface IUltraComponent
	{
		bool DesignerChangeNotificationsEnabled { get; set; }
	}
}
