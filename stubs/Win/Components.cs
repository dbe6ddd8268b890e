// Stand-in for the base library's component and control bases, and the small interfaces that
// the toolbars library's classes implement.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Base of a component that manages controls of its container (the toolbars manager). The manager
	// declares its own members.
	public abstract partial class UltraComponentControlManagerBase : Component, IUltraControl
	{
		bool IUltraControl.SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}
	}

	// Base of the library's controls.
	public abstract partial class UltraControlBase : Control, IUltraControl
	{
		public static bool UIAutomationForCodedUITestingEnabled { get; set; }

		public virtual bool SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}
	}

	// A form shown for a component, owned by the control the component names.
	public interface IOwnedForm
	{
		Control Owner { get; }
	}

	// Marks a component whose controls take part in validation.
	public interface IValidatorClient
	{
	}

	// Marks a component that provides items shown in popups.
	public interface IPopupItemProvider
	{
	}
}
