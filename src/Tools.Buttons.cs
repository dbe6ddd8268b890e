/*
 * Defines the concrete tool kinds for toolbars and menus: plain, state (toggle) and label buttons,
 * a new-tool placeholder, control-container, progress-bar, task-pane and MDI window-list tools.
 * Each tool has a key constructor, a serialization constructor and a Clone that hands off to
 * CloneHelper. Tools with their own values keep them on the root tool of their SharedProps, so
 * instances that share SharedProps read and write one copy. Setters invalidate the tool instances
 * and raise change notifications. CreateToolbarUIElement reuses the existing element when it
 * already belongs to the same tool and builds a new one otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ButtonTool

	[Serializable]
	public partial class ButtonTool : ToolBase, IButtonToolDesignerInfo
	{
		/// <summary>
		/// Pixels of padding. It is the gap between image and text when both are present and,
		/// doubled, the margin around a tool's content on every side.
		/// </summary>
		internal const int ToolPadding = 3;

		public ButtonTool( string key ) : base( key )
		{
		}

		protected ButtonTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		/// <summary>
		/// Lays image and text out side by side, or stacked when the text is below the image. The
		/// gap is added only when both have size, then an optional shadow pixel, then padding, and
		/// the result is never less than nonClientSize. Example: a 16x16 image right of 40x13 text
		/// gives 16+40+3=59 by 16, plus 6 padding = 65x22; with a nonClientSize of 22x22 it stays
		/// 65x22.
		/// </summary>
		internal static Size CalculateLogicalSizeOfToolInstanceHelper( Size imageSize, Size textSize, TextPlacement textPlacement,
			Size nonClientSize, UIElementButtonStyle buttonStyle, bool reserveShadowSpace )
		{
			int width;
			int height;

			// Stacked layout: the width is the wider of the two parts and the heights add up.
			if ( textPlacement == TextPlacement.BelowImage )
			{
				width = Math.Max( imageSize.Width, textSize.Width );
				height = imageSize.Height + textSize.Height + ( imageSize.Height > 0 && textSize.Height > 0 ? ToolPadding : 0 );
			}
			else
			{
				width = imageSize.Width + textSize.Width + ( imageSize.Width > 0 && textSize.Width > 0 ? ToolPadding : 0 );
				height = Math.Max( imageSize.Height, textSize.Height );
			}

			// The shadow pixel is reserved only when there is an image to cast it, so text-only
			// tools don't grow.
			if ( reserveShadowSpace && imageSize.Width > 0 )
			{
				width++;
				height++;
			}

			width += 2 * ToolPadding;
			height += 2 * ToolPadding;

			return new Size( Math.Max( width, nonClientSize.Width ), Math.Max( height, nonClientSize.Height ) );
		}

		/// <summary>
		/// Measures the text on one line with no bounds. It then passes a square minimum of max(16,
		/// font height) plus padding as the non-client size, so even an empty tool is a square
		/// button. Example: font height 13 gives minHeight 16+6=22; no text and no image lays out
		/// as 0x0, padding makes it 6x6, and the minimum raises it to 22x22.
		/// </summary>
		internal static Size CalculateLogicalSizeOfToolInstanceHelper( Font font, string text, Size imageSize, bool vertical )
		{
			Size textSize = Size.Empty;

			// Tools keep their horizontal layout on vertical toolbars too; the toolbar stacks them.
			if ( !string.IsNullOrEmpty( text ) )
				textSize = TextRenderer.MeasureText( text, font, new Size( int.MaxValue, int.MaxValue ), TextFormatFlags.SingleLine );

			int minHeight = Math.Max( 16, font.Height ) + 2 * ToolPadding;

			return CalculateLogicalSizeOfToolInstanceHelper( imageSize, textSize, TextPlacement.RightOfImage,
				new Size( minHeight, minHeight ), UIElementButtonStyle.Default, false );
		}
	}

	#endregion ButtonTool

	#region StateButtonTool

	[Serializable]
	public partial class StateButtonTool : ToolBase
	{
		/// <summary>
		/// These three fields are only meaningful on the state holder (the root tool); the
		/// properties always go through StateHolder.
		/// </summary>
		private bool isChecked;
		private string optionSetKey;
		private StateButtonMenuDisplayStyle menuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;

		public StateButtonTool( string key ) : base( key )
		{
		}

		/// <summary>
		/// Reads only the entries present, so missing ones keep the field defaults. This matches
		/// GetObjectData, which writes a value only when it differs from that default.
		/// </summary>
		protected StateButtonTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Checked": this.isChecked = RibbonUtils.Read( entry, this.isChecked ); break;
					case "OptionSetKey": this.optionSetKey = RibbonUtils.Read( entry, this.optionSetKey ); break;
					case "MenuDisplayStyle": this.menuDisplayStyle = RibbonUtils.Read( entry, this.menuDisplayStyle ); break;
				}
			}
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.isChecked ) info.AddValue( "Checked", true );
			if ( null != this.optionSetKey ) info.AddValue( "OptionSetKey", this.optionSetKey );
			if ( this.menuDisplayStyle != StateButtonMenuDisplayStyle.DisplayCheckmark ) info.AddValue( "MenuDisplayStyle", this.menuDisplayStyle );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		/// <summary>
		/// Copies through the public getters, which resolve through the source's state holder, so
		/// the copy receives the shared values rather than the source's own fields.
		/// </summary>
		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );

			StateButtonTool sb = (StateButtonTool)source;
			this.isChecked = sb.Checked;
			this.optionSetKey = sb.OptionSetKey;
			this.menuDisplayStyle = sb.MenuDisplayStyle;
		}

		/// <summary>
		/// The tool that owns the toggle state: the SharedProps root tool when it is a
		/// StateButtonTool, otherwise this tool itself (also when there are no SharedProps).
		/// </summary>
		private StateButtonTool StateHolder
		{
			get
			{
				StateButtonTool root = null != this.SharedProps ? this.SharedProps.RootTool as StateButtonTool : null;
				return null != root ? root : this;
			}
		}

		public bool Checked
		{
			get { return this.StateHolder.isChecked; }
			// An unchanged value returns before any notification. Setting true first unchecks the
			// other members of the option set. Those nested calls set false, so they never start
			// another round of unchecking.
			set
			{
				StateButtonTool holder = this.StateHolder;

				if ( holder.isChecked == value )
					return;

				holder.isChecked = value;

				if ( value )
					this.UncheckOtherToolsInOptionSet();

				this.OnPropsChanged( PropertyIds.Checked );
				this.InvalidateToolInstances();
				this.OnToolValueChanged();
			}
		}

		public string OptionSetKey
		{
			get { return this.StateHolder.optionSetKey; }
			set
			{
				// Writes the holder's field by reference, so every instance sees the new key; the
				// change is announced only when SetField reports a difference.
				if ( ToolBase.SetField( ref this.StateHolder.optionSetKey, value ) )
					this.OnPropsChanged( PropertyIds.OptionSetKey );
			}
		}

		public StateButtonMenuDisplayStyle MenuDisplayStyle
		{
			get { return this.StateHolder.menuDisplayStyle; }
			set
			{
				if ( ToolBase.SetField( ref this.StateHolder.menuDisplayStyle, value ) )
					this.OnPropsChanged( PropertyIds.ItemStyle );
			}
		}

		/// <summary>
		/// Loops over an array copy of the manager's tools, so the loop does not read the live
		/// collection while the nested Checked setters run. It unchecks every other logical tool
		/// that has the same option-set key and is checked. With no key or no manager, nothing
		/// happens.
		/// </summary>
		private void UncheckOtherToolsInOptionSet()
		{
			string key = this.OptionSetKey;
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( string.IsNullOrEmpty( key ) || null == manager )
				return;

			foreach ( ToolBase tool in manager.Tools.ToArray() )
			{
				StateButtonTool other = tool as StateButtonTool;

				if ( null != other && !other.IsSameLogicalTool( this ) && other.OptionSetKey == key && other.Checked )
					other.Checked = false;
			}
		}

		/// <summary>
		/// True when the tool has no key, no manager, or a key the manager's OptionSets lacks, so
		/// such a button toggles freely; otherwise the option set's own AllowAllUp decides.
		/// </summary>
		private bool AllowAllUp
		{
			get
			{
				string key = this.OptionSetKey;
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( string.IsNullOrEmpty( key ) || null == manager || !manager.OptionSets.Exists( key ) )
					return true;

				return manager.OptionSets[ key ].AllowAllUp;
			}
		}

		/// <summary>
		/// A disabled tool ignores the click. An unchecked tool becomes checked. A checked tool
		/// unchecks only when all-up is allowed, so in a strict option set, clicking the checked
		/// button leaves it checked. The base click processing runs in every enabled case.
		/// </summary>
		internal override void OnToolClick( ListToolItem listToolItem )
		{
			if ( !this.EnabledResolved )
				return;

			if ( !this.Checked )
				this.Checked = true;
			else if ( this.AllowAllUp )
				this.Checked = false;

			base.OnToolClick( listToolItem );
		}

		/// <summary>
		/// Returns existingElement only when it is a StateButtonToolUIElement for this same tool;
		/// otherwise a new element is made for the parent.
		/// </summary>
		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			StateButtonToolUIElement element = existingElement as StateButtonToolUIElement;

			if ( null != element && element.Tool == this )
				return element;

			return new StateButtonToolUIElement( parent, this );
		}

		/// <summary>
		/// On a menu the tool presents as a menu item; on a toolbar it presents as a check button.
		/// </summary>
		internal override AccessibleRole AccessibleRoleResolved
		{
			get { return this.OwnerIsMenuInternal ? AccessibleRole.MenuItem : AccessibleRole.CheckButton; }
		}
	}

	#endregion StateButtonTool

	#region LabelTool

	[Serializable]
	public partial class LabelTool : ToolBase
	{
		public LabelTool( string key ) : base( key )
		{
		}

		protected LabelTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		internal override bool InstanceDisplaysText
		{
			get { return true; }
		}

		internal override HAlign DefaultTextHAlign
		{
			get { return HAlign.Left; }
		}

		/// <summary>
		/// A click on a label does nothing.
		/// </summary>
		internal override void OnToolClick( ListToolItem listToolItem )
		{
		}

		/// <summary>
		/// Returning false means a mnemonic never activates a label.
		/// </summary>
		internal override bool OnMnemonicPressed()
		{
			return false;
		}

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			LabelToolUIElement element = existingElement as LabelToolUIElement;

			if ( null != element && element.Tool == this )
				return element;

			return new LabelToolUIElement( parent, this );
		}

		internal override AccessibleRole AccessibleRoleResolved
		{
			get { return AccessibleRole.StaticText; }
		}
	}

	#endregion LabelTool

	#region TaskPaneNavigationTool

	[Serializable]
	internal partial class TaskPaneNavigationTool : ButtonTool
	{
		internal TaskPaneNavigationTool( string key ) : base( key )
		{
		}

		protected TaskPaneNavigationTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}
	}

	#endregion TaskPaneNavigationTool

	#region NewToolPlaceHolderTool

	[Serializable]
	public partial class NewToolPlaceHolderTool : ToolBase, INewToolPlaceHolderToolDesignerInfo
	{
		/// <summary>
		/// Sets a localized caption and hides the tool from the customizer. The serialization
		/// constructor skips this, so deserialized values stand.
		/// </summary>
		public NewToolPlaceHolderTool( string key ) : base( key )
		{
			this.SharedProps.Caption = SR.GetString( "NewToolPlaceHolderCaption" );
			this.SharedProps.ShowInCustomizer = false;
		}

		protected NewToolPlaceHolderTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		internal override bool IsSpecialTool
		{
			get { return true; }
		}

		internal override bool InstanceDisplaysText
		{
			get { return true; }
		}

		internal override void OnToolClick( ListToolItem listToolItem )
		{
		}
	}

	#endregion NewToolPlaceHolderTool

	#region ControlContainerTool

	[Serializable]
	public partial class ControlContainerTool : ToolBase
	{
		public ControlContainerTool( string key ) : base( key )
		{
		}

		protected ControlContainerTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		internal override bool IsControlContainer
		{
			get { return true; }
		}

		/// <summary>
		/// The width is the SharedProps width when positive, else the control's own width, plus the
		/// base width only when a caption is shown. The height is at least the control's height
		/// plus 2. Example: a 120x21 control, base size 40x22 and no caption give 120 by max(22,
		/// 23) = 120x23. Without a control the base size is used as is.
		/// </summary>
		protected override Size CalculateLogicalSizeOfToolInstanceCore()
		{
			Control control = this.Control;
			Size size = base.CalculateLogicalSizeOfToolInstanceCore();

			if ( null == control )
				return size;

			int width = this.SharedProps.Width > 0 ? this.SharedProps.Width : control.Width;
			return new Size( width + ( this.InstanceDisplaysText ? size.Width : 0 ), Math.Max( size.Height, control.Height + 2 ) );
		}

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			ControlContainerToolUIElement element = existingElement as ControlContainerToolUIElement;

			if ( null != element && element.Tool == this )
				return element;

			return new ControlContainerToolUIElement( parent, this );
		}

		/// <summary>
		/// Moves the control under parent when needed, then right-aligns it in rect and centres it
		/// vertically at its own size. Example: rect (10,0,200,30) and a 120x20 control give bounds
		/// (90,5,120,20). Visibility follows VisibleResolved.
		/// </summary>
		internal void PositionControl( Rectangle rect, Control parent )
		{
			Control control = this.Control;

			if ( null == control )
				return;

			if ( control.Parent != parent )
				control.Parent = parent;

			control.Bounds = new Rectangle( rect.Right - control.Width, rect.Y + ( rect.Height - control.Height ) / 2, control.Width, control.Height );
			control.Visible = this.VisibleResolved;
		}
	}

	#endregion ControlContainerTool

	#region ProgressBarTool

	[Serializable]
	public partial class ProgressBarTool : ToolBase
	{
		/// <summary>
		/// Range and value are kept on the holder (the root tool); the defaults give 0 to 100 with
		/// 0 as the value.
		/// </summary>
		private int minimum;
		private int maximum = 100;
		private int value;

		public ProgressBarTool( string key ) : base( key )
		{
		}

		protected ProgressBarTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		private ProgressBarTool Holder
		{
			get { return this.SharedProps.RootTool as ProgressBarTool ?? this; }
		}

		public int Minimum
		{
			get { return this.Holder.minimum; }
			// Changing Minimum or Maximum does not adjust a stored Value; only the Value setter
			// clamps.
			set { this.Holder.minimum = value; this.InvalidateToolInstances(); }
		}

		public int Maximum
		{
			get { return this.Holder.maximum; }
			set { this.Holder.maximum = value; this.InvalidateToolInstances(); }
		}

		public int Value
		{
			get { return this.Holder.value; }
			// Clamps into [Minimum, Maximum] before comparing. With the default range, 150 stores
			// 100, and setting 150 again changes nothing and raises nothing. When Minimum exceeds
			// Maximum, the result is Minimum.
			set
			{
				int v = Math.Max( this.Minimum, Math.Min( this.Maximum, value ) );

				if ( this.Holder.value == v )
					return;

				this.Holder.value = v;
				this.InvalidateToolInstances();
				this.OnToolValueChanged();
			}
		}

		internal override void OnToolClick( ListToolItem listToolItem )
		{
		}

		internal override AccessibleRole AccessibleRoleResolved
		{
			get { return AccessibleRole.ProgressBar; }
		}
	}

	#endregion ProgressBarTool

	#region TaskPaneTool

	[Serializable]
	public partial class TaskPaneTool : ToolBase
	{
		public TaskPaneTool( string key ) : base( key )
		{
		}

		protected TaskPaneTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		internal override bool IsControlContainer
		{
			get { return true; }
		}

		internal override bool IsVisibleOnMenus
		{
			get { return false; }
		}

		/// <summary>
		/// On a task pane toolbar, a click makes this tool the selected pane before base
		/// processing; on any other owner, only the base processing runs.
		/// </summary>
		internal override void OnToolClick( ListToolItem listToolItem )
		{
			UltraTaskPaneToolbar toolbar = this.OwningToolbarInternal as UltraTaskPaneToolbar;

			if ( null != toolbar )
				toolbar.SelectedTaskPaneTool = this;

			base.OnToolClick( listToolItem );
		}
	}

	#endregion TaskPaneTool

	#region MdiWindowListTool

	[Serializable]
	public partial class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool( string key ) : base( key )
		{
		}

		protected MdiWindowListTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		/// <summary>
		/// The window list is never shown on toolbars.
		/// </summary>
		internal override bool IsVisibleOnToolbarsCore
		{
			get { return false; }
		}

		/// <summary>
		/// An empty array unless the dock container is a form that is an MDI container, so callers
		/// can loop without null checks.
		/// </summary>
		internal Form[] MdiChildren
		{
			get
			{
				Form form = this.DockWithinContainerResolved as Form;
				return null != form && form.IsMdiContainer ? form.MdiChildren : new Form[ 0 ];
			}
		}

		/// <summary>
		/// Indexes outside the current child list are ignored; the list is read afresh on each
		/// call.
		/// </summary>
		internal void ActivateMdiChild( int index )
		{
			Form[] children = this.MdiChildren;

			if ( index >= 0 && index < children.Length )
				children[ index ].Activate();
		}

		/// <summary>
		/// Read and written only through CommandDisplayStyle, which goes to the root tool's copy.
		/// </summary>
		private MdiWindowListCommandDisplayStyle commandDisplayStyle = MdiWindowListCommandDisplayStyle.DisplayOnMenu;

		// Whether the menu shows the arrange commands (cascade, tile) before the list of child forms
		[DefaultValue( MdiWindowListCommandDisplayStyle.DisplayOnMenu )]
		public MdiWindowListCommandDisplayStyle CommandDisplayStyle
		{
			get { return ( this.SharedProps.RootTool as MdiWindowListTool ?? this ).commandDisplayStyle; }
			set { ( this.SharedProps.RootTool as MdiWindowListTool ?? this ).commandDisplayStyle = value; }
		}

		// The menu items the tool stands for on a menu: the arrange commands, then one item a child form
		internal void AddMenuItems( MenuItemsCollection items )
		{
			Form parent = this.DockWithinContainerResolved as Form;
			bool first = this.IsFirstInGroupResolved;

			// Arrange commands appear only for DisplayOnMenu and DisplayOnMenuAndDialog. The first
			// command inherits the tool's group-start flag. Setting first to true afterwards makes
			// the child list start its own group, so a separator sits between the commands and the
			// children.
			if ( null != parent && ( this.CommandDisplayStyle == MdiWindowListCommandDisplayStyle.DisplayOnMenu || this.CommandDisplayStyle == MdiWindowListCommandDisplayStyle.DisplayOnMenuAndDialog ) )
			{
				items.Add( new MdiWindowListMenuItem( SR.GetString( "MdiWindowList_Cascade" ), first, false, () => parent.LayoutMdi( MdiLayout.Cascade ) ) );
				items.Add( new MdiWindowListMenuItem( SR.GetString( "MdiWindowList_TileHorizontal" ), false, false, () => parent.LayoutMdi( MdiLayout.TileHorizontal ) ) );
				items.Add( new MdiWindowListMenuItem( SR.GetString( "MdiWindowList_TileVertical" ), false, false, () => parent.LayoutMdi( MdiLayout.TileVertical ) ) );
				first = true;
			}

			Form[] children = this.MdiChildren;

			// With no MDI parent the child array is empty, so the loop never runs.
			for ( int i = 0; i < children.Length; i++ )
			{
				// Copies the loop variable so each lambda activates its own child. Each entry gets
				// a numbered mnemonic, e.g. the third child, titled Report, becomes "&3 Report",
				// and the active child is shown checked.
				int index = i;
				items.Add( new MdiWindowListMenuItem( "&" + ( i + 1 ) + " " + children[ i ].Text, first && i == 0, children[ i ] == parent.ActiveMdiChild, () => this.ActivateMdiChild( index ) ) );
			}
		}
	}

	// One entry of an MdiWindowListTool on a menu (an arrange command or a child form, checked while active), or an item of a ListTool
	internal class MdiWindowListMenuItem : MenuItemBase
	{
		/// <summary>
		/// The item's fixed text, group flag and check state come from the constructor; click is
		/// the action run by OnClick.
		/// </summary>
		private string text;
		private bool isFirstInGroup;
		private bool isChecked;
		private Action click;

		internal MdiWindowListMenuItem( string text, bool isFirstInGroup, bool isChecked, Action click )
		{
			this.text = text;
			this.isFirstInGroup = isFirstInGroup;
			this.isChecked = isChecked;
			this.click = click;
		}

		protected internal override string Text { get { return this.text; } }
		protected internal override bool IsFirstInGroup { get { return this.isFirstInGroup; } }
		protected internal override bool IsCheckedAsVisible { get { return this.isChecked; } }

		/// <summary>
		/// Runs the action given at construction, e.g. LayoutMdi or ActivateMdiChild.
		/// </summary>
		protected internal override void OnClick( )
		{
			this.click( );
		}
	}

	#endregion MdiWindowListTool
}
