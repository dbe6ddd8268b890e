// Stand-in for the base library's wrappers of native Windows calls. There is no user32 under Mono:
// each call answers with the managed equivalent, or with the "not available" answer its callers handle.
namespace Infragistics.Win
{
	public static partial class NativeWindowMethods
	{
		/// <summary>
		/// Translates a virtual key to characters with the keyboard state given. No keyboard layout
		/// is reachable here, so it writes nothing and answers 0: "no character".
		/// </summary>
		public static int ToUnicodeApi(int virtualKey, int scanCode, byte[] keyState, byte[] buffer, int bufferSize, int flags)
		{
			return 0;
		}
	}
}
