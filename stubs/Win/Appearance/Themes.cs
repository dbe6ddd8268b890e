// Stand-in for the base library: Windows XP themes (reported inactive), the Office XP item colours,
// touch support and the small interfaces of image lists and user preference changes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Infragistics.Win
{
	// Visual styles of the operating system: never available to the stand-in, so nothing is drawn themed.
	public static partial class XPThemes
	{
		// False: themed drawing is not available.
		public static bool ThemesSupported
		{
			get { return false; }
		}

		// False: the application's controls are not themed.
		public static bool AppControlsThemeThemed
		{
			get { return false; }
		}

		// The size of a sizable window's frame border.
		public static Size FrameBorderSize
		{
			get { return SystemInformation.FrameBorderSize; }
		}
	}

	// Gives the image list that image indexes and keys of appearances refer to.
	public interface IImageListProvider
	{
		ImageList ImageList { get; }
	}

	// Implemented by objects that react when the user changes a system setting (colours, fonts, metrics).
	public interface IHandleUserPreferenceChanged
	{
		void OnUserPreferenceChanged( object sender, UserPreferenceChangedEventArgs e );
	}
}

namespace Infragistics.Shared
{
	// Colours of the Office XP look, blended from the system colours.
	public static partial class XPItemColor
	{
		private static Color Blend( Color color, Color background, int percent )
		{
			return Color.FromArgb(
				( color.R * percent + background.R * ( 100 - percent ) ) / 100,
				( color.G * percent + background.G * ( 100 - percent ) ) / 100,
				( color.B * percent + background.B * ( 100 - percent ) ) / 100 );
		}

		public static Color HighlightBorder { get { return SystemColors.Highlight; } }
		public static Color HighlightMouseOver { get { return Blend( SystemColors.Highlight, SystemColors.Window, 30 ); } }
		public static Color HighlightMouseDown { get { return Blend( SystemColors.Highlight, SystemColors.Window, 50 ); } }
		public static Color HighlightStateToolPressed { get { return Blend( SystemColors.Highlight, SystemColors.Window, 20 ); } }
		public static Color MenuDroppedBackColor { get { return Blend( SystemColors.Control, SystemColors.Window, 40 ); } }
		public static Color MenuDroppedBorder { get { return SystemColors.ControlDark; } }
		public static Color MenuIconArea { get { return Blend( SystemColors.Control, SystemColors.Window, 80 ); } }
		public static Color MenuIconAreaExpanded { get { return SystemColors.Control; } }
		public static Color ToolSeparator { get { return SystemColors.ControlDark; } }
	}
}

namespace Infragistics.Win.Touch
{
	// The element sizes that touch mode enlarges.
	public enum TouchElementSizes
	{
		Default,
	}

	// Switches the controls of a container to touch mode; the stand-in keeps the setting only.
	public partial class UltraTouchProvider : Component, ISupportInitialize
	{
		public UltraTouchProvider()
		{
		}

		public UltraTouchProvider( IContainer container )
		{
			container?.Add( this );
		}

		public ContainerControl ContainingControl { get; set; }

		public bool Enabled { get; set; } = true;

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}
}
