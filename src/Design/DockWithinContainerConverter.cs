namespace Infragistics.Win.UltraWinToolbars.Design
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Converter for the UltraToolbarsManager control's 'DockWithinContainer'
	/// property.
	/// </summary>
	public class DockWithinContainerConverter : ReferenceConverter
	{
		#region ctor
		
		/// <summary>
		/// Initializes a new instance of the DockWithinContainerConverter.
		/// </summary>
		/// <param name="type">type of the value being converted</param>
		public DockWithinContainerConverter( Type type ) : base( type )
		{
		}
		#endregion
		
		#region IsValueAllowed
		
		/// <summary>
		/// Called internally to validate a value.
		/// Returns true if the value is valid, 
		/// false otherwise.
		/// </summary>
		/// <param name="context">context object</param>
		/// <param name="value">value of the property to be validated</param>
		/// <returns>A boolean indicating whether the value is valid.</returns>
		protected override bool IsValueAllowed( System.ComponentModel.ITypeDescriptorContext context, object value )
		{
			// The second argument is passed as true for every candidate value the designer offers
			// in the reference list.
			return UltraToolbarsManager.CanControlBeDockWithinContainer( value, true );
		}
		#endregion
	}
}
