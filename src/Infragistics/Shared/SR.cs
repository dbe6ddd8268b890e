using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// The assembly's localized strings, read from its strings resource (Infragistics/Shared/strings.resx).
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager resources =
			new ResourceManager("Infragistics.Shared.strings", typeof(SR).Assembly);

		/// <summary>The string of the key in the current UI culture, with the arguments formatted in.</summary>
		public static string GetString(string name, params object[] args)
		{
			return GetString((CultureInfo)null, name, args);
		}

		/// <summary>The string of the key in the culture given (the current UI culture when null).</summary>
		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return GetUncustomizedString(culture, name, args);
		}

		/// <summary>The string of the key as the resource holds it.</summary>
		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			string value = resources.GetString(name, culture);

			if (value == null || args == null || args.Length == 0)
				return value;

			return string.Format(culture ?? CultureInfo.CurrentCulture, value, args);
		}
	}
}
