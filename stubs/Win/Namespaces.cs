// Stand-in for namespaces of the base library that the toolbars library imports but takes no
// type from: each holds one internal marker so that the import compiles.
namespace Infragistics.Collections
{
	internal static class NamespaceMarker
	{
	}
}

namespace Infragistics.Win.CalcEngine
{
	internal static class NamespaceMarker
	{
	}
}
