/*
 * Implements the editing tools: a text-editor base with text box, combo, font list and masked
 * subclasses, plus ListTool with its items and item collection. Editor values, combo lists and
 * styles, and list items and selection are kept on the SharedProps root tool, so instances share
 * one copy. Editing happens in place. EnterEditMode lays a new WinForms control over the tool's
 * edit area and hooks its focus and key events. Losing focus, Enter, Escape, Up, Down or Tab lead
 * to ExitEditMode, which works with the manager and ends in OnExitEditMode, which commits or
 * discards, unhooks and disposes the control. Subclasses vary only the control created and how its
 * content is committed back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TextEditorToolBase

	[Serializable]
	public abstract partial class TextEditorToolBase : ToolBase
	{
		/// <summary>
		/// The edit area width, in pixels, used when neither instance nor shared width is positive.
		/// </summary>
		internal const int DefaultEditWidth = 100;

		/// <summary>
		/// editValue is meaningful on the holder (root tool). editControl is non-null exactly while
		/// editing and is what marks edit mode. editElement is the element being edited, which is
		/// repainted when editing ends.
		/// </summary>
		private object editValue;
		private Control editControl;
		private UIElement editElement;

		protected TextEditorToolBase( string key ) : base( key )
		{
		}

		protected TextEditorToolBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// The Value entry is optional. GetObjectData writes it only when the value is non-null
			// and its type is serializable, so any other value is not saved.
			ToolBase.ReadSerializedEntry( info, "Value", ref this.editValue );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( null != this.editValue && this.editValue.GetType().IsSerializable )
				info.AddValue( "Value", this.editValue );
		}

		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );
			// Takes the source's resolved (holder) value, not the source's own field.
			this.editValue = ( (TextEditorToolBase)source ).Holder.editValue;
		}

		private TextEditorToolBase Holder
		{
			get
			{
				TextEditorToolBase root = null != this.SharedProps ? this.SharedProps.RootTool as TextEditorToolBase : null;
				return null != root ? root : this;
			}
		}

		[Browsable( false )]
		public object EditValue
		{
			get { return this.Holder.editValue; }
			// Compares with object.Equals, so an equal value, including null over null, raises
			// nothing. Otherwise the value is stored on the holder and OnValueSet runs.
			set
			{
				TextEditorToolBase holder = this.Holder;

				if ( object.Equals( holder.editValue, value ) )
					return;

				holder.editValue = value;
				this.OnValueSet();
			}
		}

		[Browsable( false )]
		public virtual object Value
		{
			get { return this.EditValue; }
			set { this.EditValue = value; }
		}

		/// <summary>
		/// The getter renders the value with ToString, or an empty string for null. The setter
		/// stores the string itself as the value, so a tool holding a number holds a string once
		/// text is assigned.
		/// </summary>
		[Browsable( false )]
		public virtual string Text
		{
			get
			{
				object value = this.EditValue;
				return null != value ? value.ToString() : string.Empty;
			}
			set { this.EditValue = value; }
		}

		/// <summary>
		/// Subclasses override this to react to a new value; the base repaints the instances and
		/// raises the value-changed notification.
		/// </summary>
		protected virtual void OnValueSet()
		{
			this.InvalidateToolInstances();
			this.OnToolValueChanged();
		}

		/// <summary>
		/// An instance width beats a shared width, which beats DefaultEditWidth; zero or a negative
		/// number counts as unset. Example: instance 0 and shared 150 give 150; both 0 give 100.
		/// </summary>
		internal int Width
		{
			get
			{
				if ( this.HasInstanceProps && this.InstanceProps.Width > 0 )
					return this.InstanceProps.Width;

				return this.SharedProps.Width > 0 ? this.SharedProps.Width : DefaultEditWidth;
			}
		}

		/// <summary>
		/// The caption is shown when a display style other than the type's default is chosen, and
		/// always on menus.
		/// </summary>
		internal override bool InstanceDisplaysText
		{
			get { return this.DisplayStyleResolved != ToolDisplayStyle.DefaultForToolType || this.OwnerIsMenuInternal; }
		}

		internal override HAlign DefaultTextHAlign
		{
			get { return HAlign.Left; }
		}

		/// <summary>
		/// The width is the edit width plus, when a caption shows, its measured width with padding
		/// on both sides. The height is max(16, font height) + 6. Example: a caption measuring 28
		/// px, Width 100 and font height 13 give (28+6+100) x 22 = 134x22.
		/// </summary>
		protected override Size CalculateLogicalSizeOfToolInstanceCore()
		{
			Font font = this.FontResolved;
			int labelWidth = 0;

			if ( this.InstanceDisplaysText && !string.IsNullOrEmpty( this.CaptionResolved ) )
				labelWidth = TextRenderer.MeasureText( this.CaptionResolved, font ).Width + 2 * ButtonTool.ToolPadding;

			int height = Math.Max( 16, font.Height ) + 2 * ButtonTool.ToolPadding;
			return new Size( labelWidth + this.Width, height );
		}

		protected override UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			EditorToolUIElement element = existingElement as EditorToolUIElement;

			if ( null != element && element.Tool == this )
				return element;

			return new EditorToolUIElement( parent, this );
		}

		#region Edit mode

		internal override bool IsToolInEditMode
		{
			get { return null != this.editControl; }
		}

		internal bool IsInEditMode
		{
			get { return this.IsToolInEditMode; }
		}

		internal override object Editor
		{
			get { return this.editControl; }
		}

		/// <summary>
		/// Called once per edit session; the new control belongs to EnterEditMode, which adds it to
		/// the host and later disposes it in OnExitEditMode.
		/// </summary>
		protected virtual Control CreateEditControl()
		{
			TextBox textBox = new TextBox();
			textBox.BorderStyle = BorderStyle.FixedSingle;
			textBox.Text = this.Text;
			return textBox;
		}

		/// <summary>
		/// The text goes through the Text setter, so the stored value becomes a string.
		/// </summary>
		protected virtual void CommitEditControl( Control control )
		{
			this.Text = control.Text;
		}

		internal void EnterEditMode( EditorToolUIElement element )
		{
			this.EnterEditMode( element, element.EditAreaRect );
		}

		// Types into the tool in place: a text box over the edit area of its element on a toolbar or in a menu.
		internal void EnterEditMode( UIElement element, Rectangle editRect )
		{
			// Nothing happens when the tool is already editing, disabled, or the element has no
			// host control to put the editor in.
			if ( this.IsToolInEditMode || !this.EnabledResolved || null == element.Control )
				return;

			// Listeners can cancel before any control is created.
			BeforeToolEnterEditModeEventArgs before = new BeforeToolEnterEditModeEventArgs( this );
			this.RaiseToolEvent( TOOLEVENT_BEFORETOOLENTEREDITMODE, before );

			if ( before.Cancel )
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;

			// A manager that refuses leaves the tool out of edit mode; without a manager, the tool
			// edits on its own.
			if ( null != manager && !manager.SetToolInEditMode( this ) )
				return;

			// The editor takes the host's font and the edit rectangle. Its handlers are attached
			// before it is shown, so losing focus or the keys Enter and Escape end the session.
			Control control = this.CreateEditControl();
			control.Font = element.Control.Font;
			control.Bounds = editRect;
			control.Leave += this.OnEditControlLeave;
			control.KeyDown += this.OnEditControlKeyDown;
			control.KeyPress += this.OnEditControlKeyPress;
			control.KeyUp += this.OnEditControlKeyUp;
			// Added to the host and brought to the front so it covers the painted element, then
			// focused for typing.
			element.Control.Controls.Add( control );
			control.BringToFront();
			control.Focus();

			this.editControl = control;
			this.editElement = element;

			this.RaiseToolEvent( TOOLEVENT_AFTERTOOLENTEREDITMODE, new AfterToolEnterEditModeEventArgs( this ) );
		}

		/// <summary>
		/// Returns true when not editing or when the exit completed. It returns false when a
		/// listener or the manager cancels a normal exit; a forced exit ignores a listener's
		/// Cancel.
		/// </summary>
		internal bool ExitEditMode( bool forceExit, bool applyChanges )
		{
			if ( null == this.editControl )
				return true;

			BeforeToolExitEditModeEventArgs before = new BeforeToolExitEditModeEventArgs( this, forceExit );
			this.RaiseToolEvent( TOOLEVENT_BEFORETOOLEXITEDITMODE, before );

			if ( before.Cancel && !forceExit )
				return false;

			UltraToolbarsManager manager = this.ToolbarsManager;

			// When the manager tracks this tool, it drives the exit: forced exits go through
			// ForceExitEditMode with applyChanges, and normal ones through ExitEditMode, whose
			// false aborts the exit here.
			if ( null != manager && manager.ToolInEditMode == this )
			{
				if ( forceExit )
					manager.ForceExitEditMode( applyChanges );
				else if ( !manager.ExitEditMode() )
					return false;
			}

			// The manager calls OnExitEditMode; without one (or when it had lost track of the
			// tool) the control is removed here.
			if ( null != this.editControl )
				this.OnExitEditMode( applyChanges );

			return true;
		}

		/// <summary>
		/// Clears editControl first, so a nested ExitEditMode, such as one from the Leave handler
		/// while focus moves during teardown, sees no edit mode and returns at once.
		/// </summary>
		internal override void OnExitEditMode( bool applyChanges )
		{
			Control control = this.editControl;

			if ( null == control )
				return;

			this.editControl = null;

			// The content is committed while the control still holds it, before any handler is
			// removed or the control is hidden.
			if ( applyChanges )
				this.CommitEditControl( control );

			control.Leave -= this.OnEditControlLeave;
			control.KeyDown -= this.OnEditControlKeyDown;
			control.KeyPress -= this.OnEditControlKeyPress;
			control.KeyUp -= this.OnEditControlKeyUp;

			// The control may be leaving focus right now, so it is hidden at once and removed
			// once the current message is done; a focus it still holds goes back to its form,
			// whose keys the manager takes.
			Control parent = control.Parent;
			Form form = control.ContainsFocus ? control.FindForm() : null;
			control.Visible = false;

			if ( null != form )
				form.Focus();

			// Without a live handle on the parent there is no message loop to post to, so the
			// control is removed and disposed at once.
			if ( null != parent && parent.IsHandleCreated && !parent.IsDisposed )
				parent.BeginInvoke( new MethodInvoker( delegate { parent.Controls.Remove( control ); control.Dispose(); } ) );
			else
			{
				if ( null != parent )
					parent.Controls.Remove( control );

				control.Dispose();
			}

			// Repaints the element so it shows the committed value instead of the editor.
			if ( null != this.editElement )
				this.editElement.Invalidate();

			this.editElement = null;
			this.RaiseToolEvent( TOOLEVENT_AFTERTOOLEXITEDITMODE, new AfterToolExitEditModeEventArgs( this ) );
		}

		/// <summary>
		/// Leaving focus forces the exit and applies the changes, so clicking away commits and
		/// cannot be cancelled by listeners.
		/// </summary>
		private void OnEditControlLeave( object sender, EventArgs e )
		{
			this.ExitEditMode( true, true );
		}

		/// <summary>
		/// A listener that handles the character stops it from reaching the edit control.
		/// </summary>
		private void OnEditControlKeyPress( object sender, KeyPressEventArgs e )
		{
			ToolKeyPressEventArgs args = new ToolKeyPressEventArgs( this, e.KeyChar );
			this.RaiseToolEventAndFire( TOOLEVENT_TOOLKEYPRESS, ToolbarEventIds.ToolKeyPress, args );
			e.Handled = args.Handled;
		}

		private void OnEditControlKeyUp( object sender, KeyEventArgs e )
		{
			this.RaiseToolEventAndFire( TOOLEVENT_TOOLKEYUP, ToolbarEventIds.ToolKeyUp, new ToolKeyEventArgs( this, e.KeyData ) );
		}

		/// <summary>
		/// Listeners see the key first, and a handled key skips the built-in handling. Enter
		/// commits through a normal exit, which can be cancelled. Escape forces the exit and
		/// discards the typed content.
		/// </summary>
		private void OnEditControlKeyDown( object sender, KeyEventArgs e )
		{
			ToolKeyEventArgs args = new ToolKeyEventArgs( this, e.KeyData );
			this.RaiseToolEventAndFire( TOOLEVENT_TOOLKEYDOWN, ToolbarEventIds.ToolKeyDown, args );

			if ( args.Handled )
				return;

			if ( e.KeyCode == Keys.Enter )
			{
				this.ExitEditMode( false, true );
				e.Handled = true;

				// Enter in a menu's editor also closes the menu, which takes the value
				if ( this.OwnerIsMenuInternal && null != this.ToolbarsManager )
					this.ToolbarsManager.PopupManager.CloseAllPopups();
			}
			else if ( e.KeyCode == Keys.Escape )
			{
				this.ExitEditMode( true, false );
				e.Handled = true;
			}
		}

		/// <summary>
		/// While editing, only Left, Right, Home and End return true; these are the caret keys the
		/// edit control itself uses. Outside edit mode, every key returns false.
		/// </summary>
		internal override bool PreProcessNavigationKey( Keys keyCode )
		{
			if ( !this.IsToolInEditMode )
				return false;

			return keyCode == Keys.Left || keyCode == Keys.Right || keyCode == Keys.Home || keyCode == Keys.End;
		}

		/// <summary>
		/// Up, Down and Tab end editing with a forced exit that applies the changes.
		/// </summary>
		internal override void PostProcessNavigationKey( Keys keyCode )
		{
			if ( keyCode == Keys.Up || keyCode == Keys.Down || keyCode == Keys.Tab )
				this.ExitEditMode( true, true );
		}

		#endregion Edit mode

		internal override AccessibleRole AccessibleRoleResolved
		{
			get { return AccessibleRole.Text; }
		}

		/// <summary>
		/// A click enters edit mode only when the tool's element is an editor element; otherwise
		/// the click does nothing.
		/// </summary>
		internal override void OnToolClick( ListToolItem listToolItem )
		{
			EditorToolUIElement element = this.UIElement as EditorToolUIElement;

			if ( null != element )
				this.EnterEditMode( element );
		}
	}

	#endregion TextEditorToolBase

	#region TextBoxTool

	[Serializable]
	public partial class TextBoxTool : TextEditorToolBase
	{
		public TextBoxTool( string key ) : base( key )
		{
		}

		protected TextBoxTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}
	}

	#endregion TextBoxTool

	#region ComboBoxTool

	[Serializable]
	public partial class ComboBoxTool : TextEditorToolBase, IComboBoxToolDesignerInfo
	{
		/// <summary>
		/// The value list is created lazily on the holder, so instances share one list of items.
		/// </summary>
		private ValueList valueList;
		private DropDownStyle dropDownStyle = DropDownStyle.Default;

		public ComboBoxTool( string key ) : base( key )
		{
		}

		/// <summary>
		/// values and texts are parallel arrays written by GetObjectData; the items are rebuilt
		/// pair by pair into the holder's value list.
		/// </summary>
		protected ComboBoxTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			object[] values = null;
			string[] texts = null;
			ToolBase.ReadSerializedEntry( info, "DropDownStyle", ref this.dropDownStyle );
			ToolBase.ReadSerializedEntry( info, "ValueListValues", ref values );
			ToolBase.ReadSerializedEntry( info, "ValueListTexts", ref texts );

			for ( int i = 0; null != values && i < values.Length; i++ )
				this.ValueList.ValueListItems.Add( values[ i ], texts[ i ] );
		}

		/// <summary>
		/// The items are written only when there are any, as two parallel arrays of data values and
		/// display texts in list order.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.DropDownStyle != DropDownStyle.Default )
				info.AddValue( "DropDownStyle", this.DropDownStyle );

			if ( this.ValueList.ValueListItems.Count == 0 )
				return;

			List<object> values = new List<object>();
			List<string> texts = new List<string>();

			foreach ( ValueListItem item in this.ValueList.ValueListItems )
			{
				values.Add( item.DataValue );
				texts.Add( item.DisplayText );
			}

			info.AddValue( "ValueListValues", values.ToArray() );
			info.AddValue( "ValueListTexts", texts.ToArray() );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		private ComboBoxTool Holder
		{
			get { return this.SharedProps.RootTool as ComboBoxTool ?? this; }
		}

		/// <summary>
		/// The drop-down style is always copied. Items are copied only when cloneNewInstance is
		/// false, and they go into the value list reached through this tool's own holder.
		/// </summary>
		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );

			ComboBoxTool combo = (ComboBoxTool)source;
			this.dropDownStyle = combo.Holder.dropDownStyle;

			if ( !cloneNewInstance && null != combo.Holder.valueList )
			{
				foreach ( ValueListItem item in combo.Holder.valueList.ValueListItems )
					this.ValueList.ValueListItems.Add( item.DataValue, item.DisplayText );
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ValueList ValueList
		{
			get
			{
				ComboBoxTool holder = this.Holder;
				return holder.valueList ?? ( holder.valueList = new ValueList() );
			}
		}

		public DropDownStyle DropDownStyle
		{
			get { return this.Holder.dropDownStyle; }
			set { this.Holder.dropDownStyle = value; }
		}

		/// <summary>
		/// Derived, not stored: the index of the first item whose DataValue equals EditValue, else
		/// -1. Example: items (1,"One") and (2,"Two") with value 2 give 1; duplicate data values
		/// resolve to the first.
		/// </summary>
		[Browsable( false )]
		public int SelectedIndex
		{
			get
			{
				object value = this.EditValue;
				ValueListItemsCollection items = this.ValueList.ValueListItems;

				for ( int i = 0; i < items.Count; i++ )
				{
					if ( object.Equals( items[ i ].DataValue, value ) )
						return i;
				}

				return -1;
			}
			// An index outside the list, e.g. -1 or Count, sets the value to null.
			set
			{
				ValueListItemsCollection items = this.ValueList.ValueListItems;
				this.EditValue = value >= 0 && value < items.Count ? items[ value ].DataValue : null;
			}
		}

		/// <summary>
		/// Shows the matching item's display text. Without a match it shows the value's own text,
		/// so a typed value not in the list displays as typed.
		/// </summary>
		public override string Text
		{
			get
			{
				int index = this.SelectedIndex;

				if ( index >= 0 )
					return this.ValueList.ValueListItems[ index ].DisplayText;

				return base.Text;
			}
			set { base.Text = value; }
		}

		/// <summary>
		/// DropDownList maps to a list-only combo and every other style to an editable one. The
		/// items are added as display texts in list order, so combo indexes line up with ValueList
		/// indexes. In an editable combo, an unmatched value is shown as text.
		/// </summary>
		protected override Control CreateEditControl()
		{
			ComboBox combo = new ComboBox();
			combo.DropDownStyle = this.DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;

			foreach ( ValueListItem item in this.ValueList.ValueListItems )
				combo.Items.Add( item.DisplayText );

			combo.SelectedIndex = this.SelectedIndex;

			if ( combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown )
				combo.Text = this.Text;

			// Picking an item updates the tool's value at once, before edit mode ends.
			combo.SelectionChangeCommitted += delegate { this.SelectedIndex = combo.SelectedIndex; };
			return combo;
		}

		/// <summary>
		/// A selected index maps back to its item's data value. Otherwise an editable combo stores
		/// its typed text as a string, and a list-only combo with no selection leaves the value
		/// unchanged.
		/// </summary>
		protected override void CommitEditControl( Control control )
		{
			ComboBox combo = (ComboBox)control;

			if ( combo.SelectedIndex >= 0 )
				this.SelectedIndex = combo.SelectedIndex;
			else if ( combo.DropDownStyle == ComboBoxStyle.DropDown )
				this.EditValue = combo.Text;
		}

		internal override AccessibleRole AccessibleRoleResolved
		{
			get { return AccessibleRole.ComboBox; }
		}

		/// <summary>
		/// Adds an item with a data value only; the display text is left to the value list.
		/// </summary>
		internal void AddValueListItem( object dataValue )
		{
			this.ValueList.ValueListItems.Add( dataValue );
		}

		internal void ClearValueListItems()
		{
			this.ValueList.ValueListItems.Clear();
		}

		void IComboBoxToolDesignerInfo.AddValueListItem( object dataValue ) { this.AddValueListItem( dataValue ); }
		void IComboBoxToolDesignerInfo.ClearValueListItems() { this.ClearValueListItems(); }
		object IComboBoxToolDesignerInfo.Value { get { return this.Value; } set { this.Value = value; } }
	}

	#endregion ComboBoxTool

	#region FontListTool

	[Serializable]
	public partial class FontListTool : ComboBoxTool
	{
		public FontListTool( string key ) : base( key )
		{
			this.FillFontNames();
		}

		protected FontListTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			this.FillFontNames();
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		/// <summary>
		/// Fills only an empty list, so items restored by the base serialization constructor are
		/// not doubled. Each installed family's name serves as both value and display text.
		/// </summary>
		private void FillFontNames()
		{
			if ( this.ValueList.ValueListItems.Count > 0 )
				return;

			foreach ( FontFamily family in FontFamily.Families )
				this.ValueList.ValueListItems.Add( family.Name, family.Name );
		}

		// While the manager's ShowFontNamesInFont is on, the list draws each name in its own font (in a style it has).
		protected override Control CreateEditControl()
		{
			ComboBox combo = (ComboBox)base.CreateEditControl();

			if ( null == this.ToolbarsManager || !this.ToolbarsManager.ShowFontNamesInFont )
				return combo;

			combo.DrawMode = DrawMode.OwnerDrawFixed;
			combo.DrawItem += delegate( object sender, DrawItemEventArgs e )
			{
				// A negative index means there is no item to draw, e.g. the edit portion with
				// nothing selected.
				if ( e.Index < 0 )
					return;

				string name = (string)combo.Items[ e.Index ];
				FontStyle style = FontStyle.Regular;
				e.DrawBackground();

				using ( FontFamily family = new FontFamily( name ) )
				{
					// Steps up through the FontStyle values from Regular until the family supports
					// one, stopping at Bold|Italic. For example, a family with only Bold goes from
					// Regular to Bold; a family with none ends at Bold|Italic.
					while ( style < ( FontStyle.Bold | FontStyle.Italic ) && !family.IsStyleAvailable( style ) )
						style++;

					// The font and family are created and disposed for every item drawn.
					using ( Font font = new Font( family, combo.Font.Size, style ) )
						TextRenderer.DrawText( e.Graphics, name, font, e.Bounds, e.ForeColor, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix );
				}
			};
			return combo;
		}
	}

	#endregion FontListTool

	#region MaskedEditToolBase

	[Serializable]
	public abstract partial class MaskedEditToolBase : TextEditorToolBase
	{
		/// <summary>
		/// Unlike the edit value, the mask is kept on each tool itself, not on the holder.
		/// </summary>
		private string maskInput;

		protected MaskedEditToolBase( string key ) : base( key )
		{
		}

		protected MaskedEditToolBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			ToolBase.ReadSerializedEntry( info, "MaskInput", ref this.maskInput );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( null != this.maskInput )
				info.AddValue( "MaskInput", this.maskInput );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		protected override void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			base.InitializeFrom( source, cloneNewInstance );
			this.maskInput = ( (MaskedEditToolBase)source ).maskInput;
		}

		/// <summary>
		/// The mask used when MaskInput is null or empty; each subclass provides it.
		/// </summary>
		protected internal abstract string DefaultMask { get; }

		public string MaskInput
		{
			get { return this.maskInput; }
			set
			{
				if ( ToolBase.SetField( ref this.maskInput, value ) )
					this.OnPropsChanged( PropertyIds.Text );
			}
		}

		internal string MaskResolved
		{
			get { return !string.IsNullOrEmpty( this.maskInput ) ? this.maskInput : this.DefaultMask; }
		}

		protected override Control CreateEditControl()
		{
			MaskedTextBox box = new MaskedTextBox();
			box.BorderStyle = BorderStyle.FixedSingle;

			// The mask is set before the text, so the text is applied through the mask; an empty
			// resolved mask leaves a plain masked box.
			if ( !string.IsNullOrEmpty( this.MaskResolved ) )
				box.Mask = this.MaskResolved;

			box.Text = this.Text;
			return box;
		}

		/// <summary>
		/// A partly filled mask (some positions typed, but not complete) raises ToolEditError with
		/// a localized message and keeps the old value. A complete entry, an untouched one or a box
		/// without a mask commits through the base. Example: two of eight mask digits typed gives
		/// the error; none typed commits.
		/// </summary>
		protected override void CommitEditControl( Control control )
		{
			MaskedTextBox box = control as MaskedTextBox;

			if ( null != box && !string.IsNullOrEmpty( box.Mask ) && !box.MaskCompleted && box.MaskedTextProvider.AssignedEditPositionCount > 0 )
			{
				this.RaiseToolEventAndFire( TOOLEVENT_TOOLEDITERROR, ToolbarEventIds.ToolEditError,
					new ToolEditErrorEventArgs( this, SR.GetString( "LE_MaskIncomplete" ) ) );
				return;
			}

			base.CommitEditControl( control );
		}

		public override Infragistics.Win.AppStyling.UIRole UIRoleForEditArea
		{
			get { return base.UIRoleForEditArea; }
		}
	}

	#endregion MaskedEditToolBase

	#region ListTool

	[Serializable]
	public partial class ListTool : ToolBase, IListToolDesignerInfo
	{
		private ListToolItemsCollection listToolItems;
		/// <summary>
		/// -1 means no item is selected; the value on the holder is the one that counts.
		/// </summary>
		private int selectedItemIndex = -1;

		public ListTool( string key ) : base( key )
		{
		}

		/// <summary>
		/// Rebuilds the items through Add so each one gets its non-serialized back link to the
		/// collection; tags are copied too. The selected index is read straight into the field
		/// without range checks.
		/// </summary>
		protected ListTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			ListToolItem[] items = null;
			ToolBase.ReadSerializedEntry( info, "ListToolItems", ref items );
			ToolBase.ReadSerializedEntry( info, "SelectedItemIndex", ref this.selectedItemIndex );

			foreach ( ListToolItem item in items ?? new ListToolItem[ 0 ] )
				this.ListToolItems.Add( item.Key, item.Text, item.Checked ).Tag = item.Tag;
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Items are written only when there are any, and the index only when something is
			// selected.
			if ( this.ListToolItems.Count > 0 )
				info.AddValue( "ListToolItems", new List<ListToolItem>( this.ListToolItems ).ToArray() );

			if ( this.SelectedItemIndex >= 0 )
				info.AddValue( "SelectedItemIndex", this.SelectedItemIndex );
		}

		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			return this.CloneHelper( cloneNewInstance );
		}

		private ListTool Holder
		{
			get { return this.SharedProps.RootTool as ListTool ?? this; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ListToolItemsCollection ListToolItems
		{
			// The collection is created lazily on the holder and owned by it, so items link back
			// to the root tool.
			get
			{
				ListTool holder = this.Holder;
				return holder.listToolItems ?? ( holder.listToolItems = new ListToolItemsCollection( holder ) );
			}
		}

		[Browsable( false )]
		public int SelectedItemIndex
		{
			get { return this.Holder.selectedItemIndex; }
			// Anything outside -1..Count-1 becomes -1, e.g. 5 with three items clears the
			// selection. An unchanged index raises nothing.
			set
			{
				ListTool holder = this.Holder;

				if ( value < -1 || value >= this.ListToolItems.Count )
					value = -1;

				if ( holder.selectedItemIndex == value )
					return;

				holder.selectedItemIndex = value;
				this.OnPropsChanged( PropertyIds.Checked );
				this.OnToolValueChanged();
			}
		}

		[Browsable( false )]
		public ListToolItem SelectedItem
		{
			get
			{
				int index = this.SelectedItemIndex;
				return index >= 0 && index < this.ListToolItems.Count ? this.ListToolItems[ index ] : null;
			}
		}

		/// <summary>
		/// List tools are never shown on toolbars.
		/// </summary>
		internal override bool IsVisibleOnToolbarsCore
		{
			get { return false; }
		}

		/// <summary>
		/// Selects the clicked item, counts the click, then runs the tool's click with that item; a
		/// null item keeps the current selection.
		/// </summary>
		internal void OnItemClick( ListToolItem item )
		{
			if ( null != item )
				this.SelectedItemIndex = item.Index;

			this.IncrementClickCount();
			this.OnToolClick( item );
		}

		IListToolItemsCollectionDesignerInfo IListToolDesignerInfo.ListToolItems { get { return this.ListToolItems; } }
		IListToolItemDesignerInfo IListToolDesignerInfo.SelectedItem { get { return this.SelectedItem; } }
		int IListToolDesignerInfo.SelectedItemIndex { get { return this.SelectedItemIndex; } set { this.SelectedItemIndex = value; } }
	}

	#endregion ListTool

	#region ListToolItem

	[Serializable]
	public partial class ListToolItem : IListToolItemDesignerInfo
	{
		private string key;
		private string text;
		private bool isChecked;
		private object tag;
		/// <summary>
		/// The back link is set by the collection's Add and cleared by Remove and Clear; Index and
		/// ListTool derive from it and give -1 or null while the item is detached.
		/// </summary>
		[NonSerialized]
		internal ListToolItemsCollection collection;

		public ListToolItem( string key, string text, bool isChecked )
		{
			this.key = key;
			this.text = text;
			this.isChecked = isChecked;
		}

		public string Key
		{
			get { return this.key; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		public bool Checked
		{
			get { return this.isChecked; }
			set { this.isChecked = value; }
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// A linear search of the owning list, so the value follows the item as others are added or
		/// removed.
		/// </summary>
		public int Index
		{
			get { return null != this.collection ? this.collection.IndexOf( this ) : -1; }
		}

		public ListTool ListTool
		{
			get { return null != this.collection ? this.collection.ListTool : null; }
		}

		public override string ToString()
		{
			return this.text;
		}
	}

	#endregion ListToolItem

	#region ListToolItemsCollection

	[Serializable]
	public partial class ListToolItemsCollection : IEnumerable<ListToolItem>, IListToolItemsCollectionDesignerInfo
	{
		private List<ListToolItem> list = new List<ListToolItem>();
		[NonSerialized]
		private ListTool listTool;

		internal ListToolItemsCollection( ListTool listTool )
		{
			this.listTool = listTool;
		}

		internal ListTool ListTool
		{
			get { return this.listTool; }
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public ListToolItem this[ int index ]
		{
			get { return this.list[ index ]; }
		}

		/// <summary>
		/// Matches keys case-insensitively and returns the first match; throws ArgumentException
		/// with a localized message when none matches.
		/// </summary>
		public ListToolItem this[ string key ]
		{
			get
			{
				foreach ( ListToolItem item in this.list )
				{
					if ( string.Equals( item.Key, key, StringComparison.OrdinalIgnoreCase ) )
						return item;
				}

				throw new ArgumentException( SR.GetString( "LE_ListToolItemNotFound", key ), "key" );
			}
		}

		public ListToolItem Add( string key, string text )
		{
			return this.Add( key, text, false );
		}

		/// <summary>
		/// Keys are not checked for uniqueness; with duplicate keys, the string indexer finds the
		/// first.
		/// </summary>
		public ListToolItem Add( string key, string text, bool isChecked )
		{
			ListToolItem item = new ListToolItem( key, text, isChecked );
			item.collection = this;
			this.list.Add( item );
			return item;
		}

		public int IndexOf( ListToolItem item )
		{
			return this.list.IndexOf( item );
		}

		/// <summary>
		/// The back link is cleared only when the item was actually in this list.
		/// </summary>
		public void Remove( ListToolItem item )
		{
			if ( this.list.Remove( item ) )
				item.collection = null;
		}

		/// <summary>
		/// Detaches every item, empties the list, then resets the owning tool's selection to -1.
		/// </summary>
		public void Clear()
		{
			foreach ( ListToolItem item in this.list )
				item.collection = null;

			this.list.Clear();

			if ( null != this.listTool )
				this.listTool.SelectedItemIndex = -1;
		}

		public IEnumerator<ListToolItem> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IListToolItemDesignerInfo IListToolItemsCollectionDesignerInfo.Add( string key, string text, bool isChecked ) { return this.Add( key, text, isChecked ); }
		void IListToolItemsCollectionDesignerInfo.Clear() { this.Clear(); }
		IListToolItemDesignerInfo IListToolItemsCollectionDesignerInfo.this[ string key ] { get { return this[ key ]; } }
	}

	#endregion ListToolItemsCollection
}
