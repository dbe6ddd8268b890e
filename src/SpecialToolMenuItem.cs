/*
 * Defines menu items for special tools that differ from ordinary tool items: always enabled, never
 * popups, never pressed, and with no editor or menu description. SpecialToolMenuItem keeps an
 * activated flag that alone drives DrawAsActive. It builds appearance from fixed text alignment,
 * the manager's popup fore colors and the tool's own appearance, then, for older styles, overlays
 * active back and border colors. AddRemoveToolMenuItem is the concrete item that toggles its
 * tool's visibility on click. It writes instance properties in design mode and customized
 * visibility at run time.
 */
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;

using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Security.Permissions;

using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
	#region SpecialToolMenuItem Class

	/// <summary>
	/// Base for special items; ActivatesTool and the fixed overrides below replace the ordinary
	/// tool item behavior.
	/// </summary>
	internal abstract class SpecialToolMenuItem : ToolMenuItem
	{
		#region Member Variables

		/// <summary>
		/// Set by Activate and cleared by Deactivate; it is the only input to DrawAsActive.
		/// </summary>
		private bool	activated = false;

		#endregion	//Member Variables

		#region Constructor

		protected SpecialToolMenuItem( ToolBase tool ) : base( tool )
		{
		}

		#endregion	//Constructor

		#region Base Class Overrides

		#region Activate

		/// <summary>
		/// The base call runs first. The flag is then set only when enabled and activatable, and
		/// both of those are always true in this class.
		/// </summary>
		protected internal override void Activate( )
		{
			base.Activate();

			if ( this.Enabled && this.CanActivate )
			{
				this.activated = true;
			}
		}

		#endregion	//Activate

		#region ActivatesTool

		protected override bool ActivatesTool
		{
			get
			{
				return false;
			}
		}

		#endregion	//ActivatesTool

		#region CanActivate

		protected internal override bool CanActivate
		{
			get
			{
				// For x, we want to be able to remove the tool, but it should not change the active tool in the process
				return true;
			}
		}

		#endregion	//CanActivate

		#region Deactivate

		protected internal override void Deactivate( )
		{
			base.Deactivate( );

			this.activated = false;
		}

		#endregion	//Deactivate

		#region DefaultAction

		internal override string DefaultAction
		{
			get
			{
				if ( !this.Enabled )
					return null;

				// Returns null while disabled, otherwise the localized item action text;
				// DoDefaultAction performs the matching click.
				return SR.GetString("DefaultAction_Item_On_Menu");
			}
		}

		#endregion	//DefaultAction

		#region DoDefaultAction

		internal override void DoDefaultAction( )
		{
			if ( !this.Enabled )
				return;

			// Runs the same OnClick as a mouse click, so subclasses define the action in one
			// place.
			this.OnClick();
		}

		#endregion	//DoDefaultAction

		#region DrawAsActive

		protected internal override bool DrawAsActive
		{
			get
			{
				return this.activated;				
			}
		}

		#endregion	//DrawAsActive

		#region DrawAsPressed

		protected internal override bool DrawAsPressed
		{
			get
			{
				return false;
			}
		}

		#endregion	//DrawAsPressed

		#region DrawStateUsingCheckmark

		protected internal override bool DrawStateUsingCheckmark
		{
			get
			{
				return false;
			}
		}

		#endregion	//DrawStateUsingCheckmark

		#region Editor

		protected internal override EmbeddableEditorBase Editor
		{
			get
			{
				return null;
			}
		}

		#endregion	//Editor

		#region Enabled

		protected internal override bool Enabled
		{
			get
			{
				return true;
			}
		}

		#endregion	//Enabled

		#region FormattedDescriptionOnMenu

		internal override FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get	{ return null; }
		}

		#endregion //FormattedDescriptionOnMenu

		#region IncrementClickCount

		/// <summary>
		/// Increments nothing and always returns 0.
		/// </summary>
		protected internal override int IncrementClickCount()
		{
			return 0;
		}

		#endregion	//IncrementClickCount

		#region IsOpen

		protected internal override bool IsOpen
		{
			get
			{
				return false;
			}
		}

		#endregion	//IsOpen

		#region IsPopup

		protected internal override bool IsPopup
		{
			get
			{
				return false;
			}
		}

		#endregion	//IsPopup

		#region RecentlyUsed

		protected internal override bool RecentlyUsed
		{
			get
			{
				return true;
			}
		}

		#endregion //RecentlyUsed

		#region ResolveAppearance

		/// <summary>
		/// Order matters here. Alignment is set first, then only the manager's popup fore colors
		/// are resolved, then the tool's own appearance fills the rest. Each alignment step is
		/// skipped when the property is already set.
		/// </summary>
		protected internal override void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			// if needed the text will be left aligned within the width of the item
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) == false )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			// text is always centered vertcially since the row height is always fixed
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) == false )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// VisualStudio2008 adds ForeColorDisabled to the fore colors taken from the manager.
			AppearancePropFlags tempProps = SUPER_POPUP_ITEM_FORECOLORS_FLAGS;
			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.VisualStudio2008 )
				tempProps |= AppearancePropFlags.ForeColorDisabled; 
			AppearancePropFlags flagsLeftToCheck = tempProps;

			// only resolve certain properties
			if ( ( requestedProps & tempProps ) != 0 )
	{				
				this.ToolbarsManager.ResolvePopupItemAppearance( null, this.UIRole, ref appearance, ref tempProps, drawAsActive, this );

				// tempProps comes back holding the flags the manager left unresolved, so this line
				// keeps only the resolved ones. Those are then removed from requestedProps. For
				// example, if in VisualStudio2008 ForeColorDisabled stays unresolved, it remains
				// requested for the tool helper.
				flagsLeftToCheck &= ~tempProps;
				requestedProps &= ~flagsLeftToCheck;
			}

			this.Tool.ResolveAppearanceHelper( false,
				true,
				false,
				ref appearance,
				ref requestedProps,
				drawAsActive,
				this.DrawAsPressed,
				false,
				null,
				this.UIRole,
				this );

			// These styles stop after the tool's appearance. The overlay below applies only to
			// other styles, and only while active with MSColors present.
			switch ( this.ToolbarsManager.StyleResolved )
			{
				case ToolbarStyle.VisualStudio2005:
				case ToolbarStyle.WindowsVista:
				case ToolbarStyle.Office2007:
				case ToolbarStyle.Office2010:
					return;
			}
		
			if ( drawAsActive == false ||
				this.ToolbarsManager.MSColors == null )
				return;

			// Back and border colors are emptied and requested again, so the second helper pass,
			// called with different flags, fills them anew. Gradient, hatch and background images
			// are then removed, so only the flat color shows.
			appearance.BackColor = Color.Empty;
			appearance.BorderColor = Color.Empty;

			requestedProps = requestedProps | AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;

			this.Tool.ResolveAppearanceHelper( true,
				false,
				false,
				ref appearance,
				ref requestedProps,
				drawAsActive,
				this.DrawAsPressed,
				false,
				null,
				this.UIRole,
				this );

			appearance.BackGradientStyle = GradientStyle.None;
			appearance.BackHatchStyle = BackHatchStyle.None;
			
			appearance.ImageBackground = null;
			appearance.ImageBackgroundDisabled = null;
		}

		#endregion	//ResolveAppearance

		#endregion //Base Overrides
	}

	#endregion	// -- SpecialToolMenuItem Class --

	#region AddRemoveToolMenuItem Class

	/// <summary>
	/// Concrete special item that shows or hides its tool from the add/remove menu.
	/// </summary>
	internal class AddRemoveToolMenuItem : SpecialToolMenuItem
	{
		#region Constructor

		internal AddRemoveToolMenuItem( ToolBase tool ) : base( tool )
		{
		}

		#endregion	//Constructor

		#region Base Class Overrides

		#region CanSetToolWidth
		internal override bool CanSetToolWidth
		{
			get { return false; }
		}
		#endregion //CanSetToolWidth

		#region OnClick

		protected internal override void OnClick( )
		{
			// Design mode edits InstanceProps.Visible. A checked tool becomes False when its
			// shared props are visible, and Default otherwise. An unchecked tool becomes Default
			// when its shared props are visible, and True otherwise.
			if (this.ToolbarsManager.IsDesignMode)
			{
				if (this.Tool.VisibleWhenFloating)
				{
					if (this.Tool.SharedProps.Visible)
						this.Tool.InstanceProps.Visible = DefaultableBoolean.False;
					else
						this.Tool.InstanceProps.Visible = DefaultableBoolean.Default;
				}
				else
				{
					if (this.Tool.SharedProps.Visible)
						this.Tool.InstanceProps.Visible = DefaultableBoolean.Default;
					else
						this.Tool.InstanceProps.Visible = DefaultableBoolean.True;
				}
			}

			else
			{
				// At run time CustomizedVisible is set to the opposite of VisibleWhenFloating.
				if (this.Tool.VisibleWhenFloating)
					this.Tool.CustomizedVisible = DefaultableBoolean.False;
				else				
					this.Tool.CustomizedVisible = DefaultableBoolean.True;				
			}
		}

		#endregion	//OnClick

		#region CheckedAsVisible

		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				// The check mark follows VisibleWhenFloating, the same value OnClick inverts.
				return this.Tool.VisibleWhenFloating;
			}
		}

		#endregion	//CheckedAsVisible

		#region CanDisplayToolTip

		protected internal override bool CanDisplayToolTip
		{
			get
			{
				return false;
			}
		}

		#endregion	//CanDisplayToolTip

		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// Null when there is no manager; otherwise the add/remove tool menu item role is
				// looked up from the manager.
				UltraToolbarsManager manager = this.ToolbarsManager;

				return manager == null ? null : StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemAddRemoveTool);
			}
		} 
		#endregion //UIRole

		#endregion	//Base Class Overrides
	}

	#endregion	// -- AddRemoveToolMenuItem Class --
}
