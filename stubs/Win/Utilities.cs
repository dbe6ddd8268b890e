// Stand-in for the base library's general helpers: the members that the toolbars library calls,
// each handed on to Windows Forms and System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static partial class Utilities
	{
		/// <summary>True when the system runs with a high contrast colour scheme.</summary>
		public static bool IsHighContrast
		{
			get { return SystemInformation.HighContrast; }
		}

		/// <summary>True when the code runs with full trust, so a permission may be asserted.</summary>
		public static bool CanAssert
		{
			get { return AppDomain.CurrentDomain.IsFullyTrusted; }
		}

		/// <summary>True on Windows 10 or later.</summary>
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

		/// <summary>A new, stopped Windows Forms timer.</summary>
		public static Timer CreateTimer()
		{
			return new Timer();
		}

		/// <summary>The screen that holds the largest part of the rectangle.</summary>
		public static Screen ScreenFromRectangle(Rectangle rect)
		{
			return Screen.FromRectangle(rect);
		}

		/// <summary>The parent of the control, or null.</summary>
		public static Control GetParent(Control control)
		{
			return control != null ? control.Parent : null;
		}

		/// <summary>
		/// The same colour as a plain ARGB value, so it no longer follows the system colours.
		/// </summary>
		public static Color GetNonSystemColor(Color color)
		{
			return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
		}

		/// <summary>
		/// The character that follows the first single '&amp;' of the text ("&amp;&amp;" is a literal
		/// ampersand), or '\0' when the text has no mnemonic.
		/// </summary>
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

		/// <summary>
		/// The text without its mnemonic markers: a single '&amp;' is dropped, "&amp;&amp;" becomes '&amp;'.
		/// </summary>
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
}
