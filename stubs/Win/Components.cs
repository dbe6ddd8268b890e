// Stand-in for the base library's component and control bases, and the small interfaces that
// the toolbars library's classes implement.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Base of a component that manages controls of its container (the toolbars manager). The
	/// manager declares its own members.
	/// </summary>
	public abstract partial class UltraComponentControlManagerBase : Component, IUltraControl
	{
		bool IUltraControl.SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}
	}

	/// <summary>
	/// Base of the library's controls.
	/// </summary>
	public abstract partial class UltraControlBase : Control, IUltraControl
	{
		/// <summary>
		/// When false (the default), no UI Automation providers are handed out; accessibility
		/// through AccessibleObject is not affected.
		/// </summary>
		public static bool UIAutomationForCodedUITestingEnabled { get; set; }

		/// <summary>True when the control draws with the system's themes; they are never active here.</summary>
		public virtual bool SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}
	}

	/// <summary>
	/// A form shown for a component, owned by the control the component names.
	/// </summary>
	public interface IOwnedForm
	{
		/// <summary>The control that owns the form, or null.</summary>
		Control Owner { get; }
	}

	/// <summary>
	/// Marks a component whose controls take part in validation.
	/// </summary>
	public interface IValidatorClient
	{
	}

	/// <summary>
	/// Marks a component that provides items shown in popups.
	/// </summary>
	public interface IPopupItemProvider
	{
	}
}
