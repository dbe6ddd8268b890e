// Stand-in for the UI Automation provider interfaces of the .NET Framework (Mono has none): the
// declarations the library's signatures name. UI Automation itself does not run under Mono.
namespace System.Windows.Automation.Provider
{
	[Flags]
	public enum ProviderOptions
	{
		ClientSideProvider = 1,
		ServerSideProvider = 2,
		NonClientAreaProvider = 4,
		OverrideProvider = 8,
		ProviderOwnsSetFocus = 16,
		UseComThreading = 32,
	}

	public enum NavigateDirection
	{
		Parent,
		NextSibling,
		PreviousSibling,
		FirstChild,
		LastChild,
	}

	public interface IRawElementProviderSimple
	{
		ProviderOptions ProviderOptions { get; }
		IRawElementProviderSimple HostRawElementProvider { get; }
		object GetPatternProvider(int patternId);
		object GetPropertyValue(int propertyId);
	}

	public interface IRawElementProviderFragment : IRawElementProviderSimple
	{
		System.Windows.Rect BoundingRectangle { get; }
		IRawElementProviderFragmentRoot FragmentRoot { get; }
		IRawElementProviderSimple[] GetEmbeddedFragmentRoots();
		int[] GetRuntimeId();
		IRawElementProviderFragment Navigate(NavigateDirection direction);
		void SetFocus();
	}

	public interface IRawElementProviderFragmentRoot : IRawElementProviderFragment
	{
		IRawElementProviderFragment ElementProviderFromPoint(double x, double y);
		IRawElementProviderFragment GetFocus();
	}

	public static class AutomationInteropProvider
	{
		/// <summary>The first part of a runtime id that the host's id is put in front of.</summary>
		public const int AppendRuntimeId = 3;
	}
}
