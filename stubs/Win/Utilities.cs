// Stand-in for the base library's general helpers: the members that the toolbars library calls,
// each handed on to Windows Forms and System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static partial class Utilities
	{
		public static bool IsHighContrast
		{
			get { return SystemInformation.HighContrast; }
		}

		public static bool CanAssert
		{
			get { return AppDomain.CurrentDomain.IsFullyTrusted; }
		}

		public static bool IsWin10OrLater
		{
			get
			{
				OperatingSystem os = Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT && os.Version.Major >= 10;
			}
		}

		public static Pen CreatePen(Color color)
		{
			return new Pen(color);
		}

		public static Pen CreatePen(Color color, int width)
		{
			return new Pen(color, width);
		}

		public static SolidBrush CreateSolidBrush(Color color)
		{
			return new SolidBrush(color);
		}

		public static Timer CreateTimer()
		{
			return new Timer();
		}

		public static Screen ScreenFromRectangle(Rectangle rect)
		{
			return Screen.FromRectangle(rect);
		}

		public static Control GetParent(Control control)
		{
			return control != null ? control.Parent : null;
		}

		public static Color GetNonSystemColor(Color color)
		{
			return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
		}

		public static char GetFirstMnemonicChar(string text)
		{
			if (text == null)
				return '\0';

			for (int i = 0; i < text.Length - 1; i++)
			{
				if (text[i] != '&')
					continue;

				if (text[i + 1] != '&')
					return text[i + 1];

				i++;
			}

			return '\0';
		}

		public static string StripMnemonics(string text)
		{
			if (string.IsNullOrEmpty(text) || text.IndexOf('&') < 0)
				return text;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '&')
				{
					if (i + 1 < text.Length && text[i + 1] == '&')
					{
						sb.Append('&');
						i++;
					}

					continue;
				}

				sb.Append(text[i]);
			}

			return sb.ToString();
		}
	}

	// Finds the WPF window that hosts Windows Forms content.
	public static partial class WPFInteropUtilities
	{
		// No WPF host can be reached here: the answer is "no window" (zero), which callers handle.
		public static IntPtr GetWpfWindowHandle(Control control)
		{
			return IntPtr.Zero;
		}
	}
}
