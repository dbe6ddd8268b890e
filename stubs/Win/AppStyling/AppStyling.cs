// Stand-in for the base library: application styling. No style library is ever loaded, so roles resolve
// nothing and the resolution order is "control settings only".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
	// State flags a role's appearance may be resolved for.
	[Flags]
	public enum RoleState : long
	{
		Normal = 0,
		HotTracked = 1L << 0,
		Pressed = 1L << 1,
		Checked = 1L << 2,
		Selected = 1L << 3,
		Active = 1L << 4,
		Disabled = 1L << 5,
		Focused = 1L << 6,
		// A hot tracked element drawn as pressed.
		HotTrackedPressed = 1L << 46,
	}

	// Where the style's settings come relative to the control's own settings.
	public enum ResolutionOrder
	{
		Default = 0,
		ControlOnly,
		StyleOnly,
		ControlThenStyle,
		StyleThenControl,
	}

	// Which sources an appearance resolution reads, and in which order.
	public struct ResolutionOrderInfo
	{
		private readonly ResolutionOrder order;

		public ResolutionOrderInfo( ResolutionOrder order )
		{
			this.order = order;
		}

		// The order; Default counts as control settings only.
		public ResolutionOrder ResolutionOrder
		{
			get { return this.order == ResolutionOrder.Default ? ResolutionOrder.ControlOnly : this.order; }
		}

		// The style is read before the control's own settings.
		public bool UseStyleBefore
		{
			get { return this.ResolutionOrder == ResolutionOrder.StyleOnly || this.ResolutionOrder == ResolutionOrder.StyleThenControl; }
		}

		// The style is read after the control's own settings.
		public bool UseStyleAfter
		{
			get { return this.ResolutionOrder == ResolutionOrder.ControlThenStyle; }
		}

		// The control's own settings are read.
		public bool UseControlInfo
		{
			get { return this.ResolutionOrder != ResolutionOrder.StyleOnly; }
		}
	}

	// A named part of a component that a style may describe.
	public partial class UIRole
	{
		public UIRole( UIRoleDefinition definition )
		{
			this.Definition = definition;
		}

		public UIRoleDefinition Definition { get; }

		public string Name
		{
			get { return this.Definition.Name; }
		}

		// Fills the requested props the style sets for the role in the given state: none, as no style is loaded.
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
		{
		}

		// The button style the style gives the role: Default, as no style is loaded.
		public UIElementButtonStyle GetButtonStyle( object context )
		{
			return UIElementButtonStyle.Default;
		}
	}

	// The styling settings of one component: its roles, resolution order and cached style values.
	public partial class ComponentRole
	{
		private readonly Dictionary<string, UIRole> roles = new Dictionary<string, UIRole>();
		private readonly Dictionary<int, object> cachedValues = new Dictionary<int, object>();

		public ComponentRole( object component )
		{
			this.Component = component;
		}

		public object Component { get; }

		public string StyleLibraryName { get; set; }

		public string StyleSetName { get; set; }

		// The order the component's settings and the style are read in: control settings only.
		public ResolutionOrderInfo GetResolutionOrderInfo()
		{
			return new ResolutionOrderInfo( ResolutionOrder.ControlOnly );
		}

		// Returns the role of the given name, made on first use.
		public UIRole GetRole( string roleName )
		{
			UIRole role;

			if ( !this.roles.TryGetValue( roleName, out role ) )
			{
				role = new UIRole( new UIRoleDefinition( roleName ) );
				this.roles.Add( roleName, role );
			}

			return role;
		}

		// The check box glyphs of the style: none, as no style is loaded.
		public GlyphInfoBase CheckBoxGlyphInfo
		{
			get { return null; }
		}

		// The radio button glyphs of the style: none, as no style is loaded.
		public GlyphInfoBase RadioButtonGlyphInfo
		{
			get { return null; }
		}

		// Returns the style's value of a property: none, as no style is loaded.
		public object GetStyleProperty( string propertyName )
		{
			return null;
		}

		// Resolves a property from the control's value (the style has none) and caches the result in cacheSlot: a control value among defaultValues resolves to resolvedDefault when one is given.
		public object CachePropertyValue( string roleName, string propertyName, object[] defaultValues, object controlValue, int cacheSlot, object resolvedDefault = null )
		{
			object value = controlValue;

			if ( resolvedDefault != null && defaultValues != null && Array.IndexOf( defaultValues, controlValue ) >= 0 )
				value = resolvedDefault;

			this.cachedValues[ cacheSlot ] = value;
			return value;
		}

		// Returns the value cached in cacheSlot.
		public bool GetCachedPropertyValue( int cacheSlot, out object value )
		{
			return this.cachedValues.TryGetValue( cacheSlot, out value );
		}

		// Drops the cached values, so they are resolved again.
		public void ClearCachedPropertyValues()
		{
			this.cachedValues.Clear();
		}
	}

	// Helpers that hand styling settings on to controls.
	public static partial class StyleUtilities
	{
		// Sets UseAppStyling, StyleSetName and StyleLibraryName on the child controls that have them (with recursive, on their children too).
		public static void SynchronizeComponentRoleSettingsOnChildren( Control parent, bool useAppStyling, string styleSetName, bool recursive, string styleLibraryName )
		{
			foreach ( Control child in parent.Controls )
			{
				SetProperty( child, "UseAppStyling", useAppStyling );
				SetProperty( child, "StyleSetName", styleSetName );
				SetProperty( child, "StyleLibraryName", styleLibraryName );

				if ( recursive )
					SynchronizeComponentRoleSettingsOnChildren( child, useAppStyling, styleSetName, true, styleLibraryName );
			}
		}

		private static void SetProperty( Control control, string name, object value )
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties( control )[ name ];

			if ( prop != null && !prop.IsReadOnly && ( value == null || prop.PropertyType.IsInstanceOfType( value ) ) )
				prop.SetValue( control, value );
		}
	}

	// A dialog that takes its styling settings from the form that shows it.
	public partial class AppStyledDialogBase : Form
	{
		public string StyleLibraryName { get; set; }

		public string StyleSetName { get; set; }

		public bool UseAppStyling { get; set; } = true;

		// Takes the styling settings of the showing form.
		public void SetApplicationStylingProperties( string styleLibraryName, string styleSetName, bool useAppStyling )
		{
			this.StyleLibraryName = styleLibraryName;
			this.StyleSetName = styleSetName;
			this.UseAppStyling = useAppStyling;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.UseAppStyling, this.StyleSetName, true, this.StyleLibraryName );
		}
	}
}

namespace Infragistics.Win.AppStyling.Definitions
{
	// Describes a role: its name.
	public partial class UIRoleDefinition
	{
		public UIRoleDefinition( string name )
		{
			this.Name = name;
		}

		public string Name { get; }
	}
}

namespace Infragistics.Win.AppStyling.Runtime
{
	// When a styler applies the application style.
	public enum ApplyAppStyling
	{
		Yes,
		No,
		DesignTimeOnly,
		InheritControlSettings,
	}

	// The styling settings of one standard control.
	public partial class InboxControlStyleSettings
	{
		public InboxControlStyleSettings( DefaultableBoolean useAppStyling )
		{
			this.UseAppStyling = useAppStyling;
		}

		public DefaultableBoolean UseAppStyling { get; set; }
	}

	// Holds the styling settings of the standard controls of a form.
	[ProvideProperty( "StyleSettings", typeof( Control ) )]
	public partial class InboxControlStyler : Component, ISupportInitialize, IExtenderProvider
	{
		private readonly Dictionary<Control, InboxControlStyleSettings> settings = new Dictionary<Control, InboxControlStyleSettings>();

		public InboxControlStyler()
		{
		}

		public InboxControlStyler( IContainer container )
		{
			container?.Add( this );
		}

		public ApplyAppStyling ApplyAppStyling { get; set; } = ApplyAppStyling.InheritControlSettings;

		public string DefaultStyleSetName { get; set; }

		public string DefaultStyleLibraryName { get; set; }

		public InboxControlStyleSettings GetStyleSettings( Control control )
		{
			InboxControlStyleSettings value;

			if ( !this.settings.TryGetValue( control, out value ) )
			{
				value = new InboxControlStyleSettings( DefaultableBoolean.Default );
				this.settings[ control ] = value;
			}

			return value;
		}

		public void SetStyleSettings( Control control, InboxControlStyleSettings value )
		{
			this.settings[ control ] = value;
		}

		bool IExtenderProvider.CanExtend( object extendee )
		{
			return extendee is Control;
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}
}
