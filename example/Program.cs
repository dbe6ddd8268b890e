using System;
using System.Windows.Forms;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The library's start. No argument: the form with docked toolbars, menus and editor tools; "--ribbon": the ribbon
	/// form ("--backstage": the same with the 2010 application menu); "--mdi": an MDI parent with two children;
	/// "--design": the designer host stand-in.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string start = args.Length > 0 && !args[0].StartsWith("--close-after") ? args[0] : "";

			using (Form form = CreateForm(start, args))
			{
				// "--close-after MS" (last two arguments) closes the form by itself, for a run without a person.
				int at = Array.IndexOf(args, "--close-after");
				if (at >= 0 && at + 1 < args.Length)
				{
					Timer timer = new Timer { Interval = int.Parse(args[at + 1]) };
					timer.Tick += delegate { timer.Stop(); form.Close(); };
					timer.Start();
				}

				Application.Run(form);
			}
		}

		private static Form CreateForm(string start, string[] args)
		{
			switch (start)
			{
				case "--ribbon": return new RibbonForm(false);
				case "--backstage": return new RibbonForm(true);
				case "--mdi": return new MdiParentForm();
				case "--design": return new DesignHostForm();
				default: return new ExampleForm(args);
			}
		}
	}
}
