// Stand-in for the base library's editors: value lists, the embeddable editors the tools use,
// and the check, combo and numeric editor controls, each derived from the Windows Forms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// How a check editor shows its state.
	public enum EditCheckStyle
	{
		Default,
		Check,
		Option,
		Custom,
	}

	// Whether the text of a combo may be typed or only picked from the list.
	public enum DropDownStyle
	{
		Default,
		DropDown,
		DropDownList,
	}

	// Where the resize handle of a drop-down list is shown.
	public enum DropDownResizeHandleStyle
	{
		Default,
		None,
		DiagonalResize,
		VerticalResize,
	}

	// The look of an editor's elements.
	public enum EmbeddableElementDisplayStyle
	{
		Default,
		Standard,
		Office2000,
		OfficeXP,
		Office2003,
		VisualStudio2005,
		Office2007,
		WindowsVista,
		VisualStudio2008,
		VisualStudio2010,
		Office2010,
		VisualStudio2012,
		Office2013,
	}

	// The spin button that was clicked.
	public enum SpinButtonItem
	{
		First,
		Previous,
		Next,
		Last,
	}

	// One entry of a value list: a value and the text shown for it.
	public partial class ValueListItem
	{
		private object dataValue;
		private string displayText;

		public ValueListItem(object dataValue)
			: this(dataValue, null)
		{
		}

		public ValueListItem(object dataValue, string displayText)
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		public object DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; }
		}

		public string DisplayText
		{
			get { return this.displayText ?? (this.dataValue != null ? this.dataValue.ToString() : string.Empty); }
			set { this.displayText = value; }
		}

		public override string ToString()
		{
			return this.DisplayText;
		}
	}

	// The items of a value list. The items live in the given list, which may be the item list of a
	// combo box, so the combo shows them.
	public partial class ValueListItemsCollection : IEnumerable
	{
		private readonly IList list;

		public ValueListItemsCollection()
			: this(new ArrayList())
		{
		}

		internal ValueListItemsCollection(IList list)
		{
			this.list = list;
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public ValueListItem this[int index]
		{
			get { return (ValueListItem)this.list[index]; }
		}

		public ValueListItem Add(object dataValue)
		{
			return this.Add(new ValueListItem(dataValue));
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			return this.Add(new ValueListItem(dataValue, displayText));
		}

		public ValueListItem Add(ValueListItem item)
		{
			this.list.Add(item);
			return item;
		}

		public ValueListItem Insert(int index, object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.list.Insert(index, item);
			return item;
		}

		public void Remove(ValueListItem item)
		{
			this.list.Remove(item);
		}

		public void RemoveAt(int index)
		{
			this.list.RemoveAt(index);
		}

		public void Clear()
		{
			this.list.Clear();
		}

		public int IndexOf(ValueListItem item)
		{
			return this.list.IndexOf(item);
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}

	// A list of values for an editor to choose from.
	public partial class ValueList
	{
		private readonly ValueListItemsCollection items = new ValueListItemsCollection();

		public ValueListItemsCollection ValueListItems
		{
			get { return this.items; }
		}

	}

	// Base of the editors that tools embed: it holds the edited value and reports its changes.
	public abstract partial class EmbeddableEditorBase
	{
		private object value;

		public event EventHandler ValueChanged;

		public object Value
		{
			get { return this.value; }
			set
			{
				if (object.Equals(this.value, value))
					return;

				this.value = value;
				this.OnValueChanged(EventArgs.Empty);
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = this.ValueChanged;
			if (handler != null)
				handler(this, e);
		}
	}

	// An editor that picks its value from a value list.
	public partial class EditorWithCombo : EmbeddableEditorBase
	{
		private ValueList valueList;

		public ValueList ValueList
		{
			get { return this.valueList ?? (this.valueList = new ValueList()); }
			set { this.valueList = value; }
		}

	}

	// The element that shows an editor's text.
	public partial class EditorWithTextDisplayTextUIElement : UIElement
	{
		public EditorWithTextDisplayTextUIElement(UIElement parent)
			: base(parent)
		{
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	// Data of a click on a spin button.
	public partial class SpinButtonClickEventArgs : EventArgs
	{
		public SpinButtonClickEventArgs(SpinButtonItem buttonType)
		{
			this.ButtonType = buttonType;
		}

		public SpinButtonItem ButtonType { get; }
	}

	public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

	// A pair of spin buttons next to an editor.
	public partial class SpinEditorButton
	{
		public int Interval { get; set; } = 100;
	}

	// The buttons shown at one side of an editor.
	public partial class EditorButtonsCollection : IEnumerable
	{
		private readonly List<object> buttons = new List<object>();

		public int Count
		{
			get { return this.buttons.Count; }
		}

		public object this[int index]
		{
			get { return this.buttons[index]; }
		}

		public void Add(object button)
		{
			this.buttons.Add(button);
		}

		public IEnumerator GetEnumerator()
		{
			return this.buttons.GetEnumerator();
		}
	}

	// A check box (or option button) with an appearance.
	public partial class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		private readonly ControlAppearance appearance;

		public UltraCheckEditor()
		{
			this.appearance = new ControlAppearance(this);
		}

		public new AppearanceBase Appearance
		{
			get { return this.appearance.Appearance; }
			set { this.appearance.Appearance = value; }
		}

		public EditCheckStyle Style { get; set; }

		public Color BackColorInternal
		{
			get { return this.BackColor; }
			set { this.BackColor = value; }
		}

		public bool UseMnemonics
		{
			get { return this.UseMnemonic; }
			set { this.UseMnemonic = value; }
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout();
		}

		protected override void OnClick(EventArgs e)
		{
			if (this.Style == EditCheckStyle.Option && this.AutoCheck && this.Checked)
			{
				this.AutoCheck = false;
				base.OnClick(e);
				this.AutoCheck = true;
				return;
			}

			base.OnClick(e);
		}
	}

	// A combo box whose items are value list items: each has a value and the text shown.
	public partial class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private ValueListItemsCollection items;

		public event EventHandler SelectionChanged;

		public new ValueListItemsCollection Items
		{
			get { return this.items ?? (this.items = new ValueListItemsCollection(base.Items)); }
		}

		public new ValueListItem SelectedItem
		{
			get { return base.SelectedItem as ValueListItem; }
			set { base.SelectedItem = value; }
		}

		public new Infragistics.Win.DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public bool AlwaysInEditMode { get; set; }

		public DropDownResizeHandleStyle DropDownResizeHandleStyle { get; set; }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);

			EventHandler handler = this.SelectionChanged;
			if (handler != null)
				handler(this, e);
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout();
		}
	}

	// An up-down editor of whole numbers. When EditorSpinButtonClick has a handler, the handler moves
	// the value instead of the control.
	public partial class UltraNumericEditor : NumericUpDown, ISupportInitialize
	{
		private readonly EditorButtonsCollection buttonsRight = new EditorButtonsCollection();
		private bool initializing;

		public UltraNumericEditor()
		{
			this.Maximum = int.MaxValue;
			this.Minimum = int.MinValue;
		}

		public event SpinButtonClickEventHandler EditorSpinButtonClick;

		public new object Value
		{
			get { return (int)base.Value; }
			set { base.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, Convert.ToDecimal(value))); }
		}

		public object MaxValue
		{
			get { return (int)this.Maximum; }
			set { this.Maximum = Convert.ToDecimal(value); }
		}

		public object MinValue
		{
			get { return (int)this.Minimum; }
			set { this.Minimum = Convert.ToDecimal(value); }
		}

		public string MaskInput { get; set; }

		public char PromptChar { get; set; }

		public bool AlwaysInEditMode { get; set; }

		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

		public EditorButtonsCollection ButtonsRight
		{
			get { return this.buttonsRight; }
		}

		// No value or text change is reported while the designer code initializes the editor.
		void ISupportInitialize.BeginInit()
		{
			this.initializing = true;
			this.BeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			this.EndInit();
			this.initializing = false;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			if (!this.initializing)
				base.OnValueChanged(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!this.initializing)
				base.OnTextChanged(e);
		}

		public override void UpButton()
		{
			if (!this.OnSpinButtonClick(SpinButtonItem.Next))
				base.UpButton();
		}

		public override void DownButton()
		{
			if (!this.OnSpinButtonClick(SpinButtonItem.Previous))
				base.DownButton();
		}

		private bool OnSpinButtonClick(SpinButtonItem item)
		{
			SpinButtonClickEventHandler handler = this.EditorSpinButtonClick;
			if (handler == null)
				return false;

			handler(this, new SpinButtonClickEventArgs(item));
			return true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (char.IsDigit(e.KeyChar) && !string.IsNullOrEmpty(this.MaskInput)
				&& this.Text.Length >= this.MaskInput.Length && this.Controls.Count > 1
				&& this.Controls[1] is TextBox && ((TextBox)this.Controls[1]).SelectionLength == 0)
			{
				e.Handled = true;
				return;
			}

			base.OnKeyPress(e);
		}
	}
}
