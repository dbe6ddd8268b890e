using System;
using System.Windows.Forms;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The library's start: one form that carries the toolbars manager and the tools each job needs.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			using (ExampleForm form = new ExampleForm())
			{
				// "--close-after MS" closes the form by itself, for a run without a person.
				if (args.Length == 2 && args[0] == "--close-after")
				{
					Timer timer = new Timer { Interval = int.Parse(args[1]) };
					timer.Tick += delegate { timer.Stop(); form.Close(); };
					timer.Start();
				}

				Application.Run(form);
			}
		}
	}
}
