// Stand-in for the base library's serialization helpers: named entries read and written with
// SerializationInfo, and the markers of objects that write their own designer code.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	// Marks an object that writes its own designer code.
	public interface ICodeDomSerializable
	{
	}

	// Marks an object that writes its own designer code, with the extended protocol.
	public interface ICodeDomSerializableEX
	{
	}

	// Reads and writes single named values of a serialized object.
	public static partial class Utils
	{
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			info.AddValue(name, value);
		}

		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			object value = entry.Value;

			if (value == null)
				return defaultValue;

			if (type.IsInstanceOfType(value))
				return value;

			if (type.IsEnum)
			{
				if (value is string)
					return Enum.Parse(type, (string)value);

				return Enum.ToObject(type, value);
			}

			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(value.GetType()))
				return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);

			return defaultValue;
		}
	}
}
