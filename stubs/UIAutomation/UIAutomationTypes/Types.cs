// Stand-in for the UI Automation identifiers of the .NET Framework (Mono has none): the types the
// library's signatures name, each identifier with its own id. UI Automation does not run under Mono.
namespace System.Windows.Automation
{
	public enum OrientationType
	{
		None,
		Horizontal,
		Vertical,
	}

	public class AutomationIdentifier
	{
		internal AutomationIdentifier(int id, string programmaticName)
		{
			this.Id = id;
			this.ProgrammaticName = programmaticName;
		}

		public int Id { get; }

		public string ProgrammaticName { get; }
	}

	public class AutomationProperty : AutomationIdentifier
	{
		internal AutomationProperty(int id, string programmaticName)
			: base(id, programmaticName)
		{
		}
	}

	public class ControlType : AutomationIdentifier
	{
		private ControlType(int id, string programmaticName)
			: base(id, programmaticName)
		{
		}

		/// <summary>
		/// Only four control types are here; the .NET Framework's ControlType has one field for
		/// each UI Automation control type, Button among them.
		/// </summary>
		public static readonly ControlType Custom = new ControlType(50025, "ControlType.Custom");
		public static readonly ControlType Group = new ControlType(50026, "ControlType.Group");
		public static readonly ControlType Menu = new ControlType(50009, "ControlType.Menu");
		public static readonly ControlType MenuItem = new ControlType(50011, "ControlType.MenuItem");
	}

	public static class AutomationElementIdentifiers
	{
		/// <summary>
		/// Six properties are here; the framework's class has many more, such as
		/// BoundingRectangleProperty.
		/// </summary>
		public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty(30011, "AutomationElementIdentifiers.AutomationIdProperty");
		public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty(30003, "AutomationElementIdentifiers.ControlTypeProperty");
		public static readonly AutomationProperty IsEnabledProperty = new AutomationProperty(30010, "AutomationElementIdentifiers.IsEnabledProperty");
		public static readonly AutomationProperty IsKeyboardFocusableProperty = new AutomationProperty(30009, "AutomationElementIdentifiers.IsKeyboardFocusableProperty");
		public static readonly AutomationProperty NameProperty = new AutomationProperty(30005, "AutomationElementIdentifiers.NameProperty");
		public static readonly AutomationProperty OrientationProperty = new AutomationProperty(30023, "AutomationElementIdentifiers.OrientationProperty");
	}
}
