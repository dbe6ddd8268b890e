// Sub-namespaces that the library's files import; their types are declared where they are used.
namespace Infragistics.Win.UltraWinToolbars.Shared
{
	// The library's strings, reached as Shared.SR from inside Infragistics.Win.UltraWinToolbars.
	internal static class SR
	{
		public static string GetString(string name, params object[] args)
		{
			return Infragistics.Shared.SR.GetString(name, args);
		}
	}
}
namespace Infragistics.Win.UltraWinToolbars.Internal { }
namespace Infragistics.Win.UltraWinToolbars.SerializationContexts { }
