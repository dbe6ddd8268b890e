// Stand-in for the base library's shared helpers: the licensed-component marker and the
// property grid of the property pages.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// Marks a component that carries a licence attribute. No licence is checked.
	/// </summary>
	public interface IUltraLicensedComponent
	{
	}

	/// <summary>
	/// A property grid for a property page: it edits objects that belong to a component and
	/// asks that component's site for the services its type editors need.
	/// </summary>
	public partial class UltraPropPagePropertyGrid : PropertyGrid
	{
		private IComponent component;

		/// <summary>
		/// Sets the component whose site provides the services of the grid.
		/// </summary>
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
