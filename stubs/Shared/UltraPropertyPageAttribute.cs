// Stand-in for the base library's property page attribute: the members that the toolbars library calls.
using System;

namespace Infragistics.Shared
{
	/// <summary>Names a tab of a component's property pages and the control that shows it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UltraPropertyPageAttribute : Attribute
	{
		private readonly string tabCaption;

		public UltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
			: this(tabCaption, ultraPropControlType?.AssemblyQualifiedName)
		{
		}

		public UltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
		{
			this.tabCaption = tabCaption;
			this.UltraPropControlTypeName = ultraPropControlType;
		}

		public virtual string TabCaption => this.tabCaption;

		public string UltraPropControlTypeName { get; }
	}
}
