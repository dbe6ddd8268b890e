using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// A property's category, named by a key of the strings resource and looked up when first asked for.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string resourceName)
			: base(resourceName)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString((CultureInfo)null, value);
		}
	}

	/// <summary>
	/// A property's description, named by a key of the strings resource and looked up when first asked for.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded;

		public LocalizedDescriptionAttribute(string resourceName)
			: base(resourceName)
		{
		}

		public override string Description
		{
			get
			{
				if (!this.loaded)
				{
					this.loaded = true;
					this.DescriptionValue = SR.GetString((CultureInfo)null, base.Description);
				}

				return base.Description;
			}
		}
	}
}
