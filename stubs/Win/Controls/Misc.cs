// Stand-in for the base library's label, button and group box controls: each derives from the
// Windows Forms control and adds the members the toolbars library uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	// How a group box draws its border.
	public enum GroupBoxBorderStyle
	{
		Default,
		None,
		Rectangular,
		RectangularInset,
		RectangularSolid,
		Rounded,
		Header,
		HeaderSolid,
	}

	// A label with an appearance and an outer border style.
	public partial class UltraLabel : Label
	{
		private readonly ControlAppearance appearance;
		private UIElementBorderStyle borderStyleOuter = UIElementBorderStyle.Default;

		public UltraLabel()
		{
			this.appearance = new ControlAppearance(this);
		}

		public AppearanceBase Appearance
		{
			get { return this.appearance.Appearance; }
			set { this.appearance.Appearance = value; }
		}

		public UIElementBorderStyle BorderStyleOuter
		{
			get { return this.borderStyleOuter; }
			set
			{
				this.borderStyleOuter = value;
				this.Invalidate();
			}
		}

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

		public new Size Padding
		{
			get { return new Size(base.Padding.Left, base.Padding.Top); }
			set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Only five outer styles draw a border here, always in the system dark control colour;
			// the rest, Default among them, draw none. The library's label draws each border style
			// it defines.
			ButtonBorderStyle style;
			switch (this.borderStyleOuter)
			{
				case UIElementBorderStyle.Solid:
					style = ButtonBorderStyle.Solid;
					break;
				case UIElementBorderStyle.Dotted:
					style = ButtonBorderStyle.Dotted;
					break;
				case UIElementBorderStyle.Dashed:
					style = ButtonBorderStyle.Dashed;
					break;
				case UIElementBorderStyle.Inset:
					style = ButtonBorderStyle.Inset;
					break;
				case UIElementBorderStyle.Raised:
					style = ButtonBorderStyle.Outset;
					break;
				default:
					return;
			}

			ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark, style);
		}
	}

	// A button with an appearance.
	public partial class UltraButton : Button
	{
		private readonly ControlAppearance appearance;

		public UltraButton()
		{
			this.appearance = new ControlAppearance(this);
		}

		public AppearanceBase Appearance
		{
			get { return this.appearance.Appearance; }
			set { this.appearance.Appearance = value; }
		}

		public bool UseMnemonics
		{
			get { return this.UseMnemonic; }
			set { this.UseMnemonic = value; }
		}
	}

	// A group box with an appearance, a border style and a draw filter. Its element tree holds a
	// GroupBoxHeaderUIElement when the border style is a header style.
	public partial class UltraGroupBox : System.Windows.Forms.GroupBox, ISupportInitialize, IUltraControl
	{
		private readonly ControlAppearance appearance;
		private GroupBoxBorderStyle borderStyle = GroupBoxBorderStyle.Default;
		private GroupBoxUIElement element;

		public UltraGroupBox()
		{
			this.appearance = new ControlAppearance(this);
			this.UseAppStyling = true;
		}

		public AppearanceBase Appearance
		{
			get { return this.appearance.Appearance; }
			set { this.appearance.Appearance = value; }
		}

		public new GroupBoxBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				// The stored style only decides whether the element tree gets a header element.
				// Painting stays that of the Windows Forms group box, unlike the library's group
				// box, which draws the chosen border.
				this.borderStyle = value;
				if (this.element != null)
					this.element.DirtyChildElements();
			}
		}

		public bool UseAppStyling { get; set; }

		/// <summary>
		/// The filter is only stored: nothing here calls it when the box paints. The library's
		/// controls call their draw filter as their elements draw.
		/// </summary>
		public IUIElementDrawFilter DrawFilter { get; set; }

		public UIElement UIElement
		{
			get
			{
				if (this.element == null)
					this.element = new GroupBoxUIElement(this);

				this.element.Rect = this.ClientRectangle;
				return this.element;
			}
		}

		bool IUltraControl.SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.element != null)
			{
				this.element.Dispose();
				this.element = null;
			}

			base.Dispose(disposing);
		}

		internal bool HasHeader
		{
			get { return this.borderStyle == GroupBoxBorderStyle.Header || this.borderStyle == GroupBoxBorderStyle.HeaderSolid; }
		}
	}

	// The root element of a group box.
	public partial class GroupBoxUIElement : ControlUIElementBase
	{
		private readonly UltraGroupBox groupBox;

		public GroupBoxUIElement(UltraGroupBox groupBox)
			: base(groupBox, groupBox)
		{
			this.groupBox = groupBox;
		}

		protected override void PositionChildElements()
		{
			GroupBoxHeaderUIElement header = null;

			if (this.childElementsCollection != null)
			{
				foreach (UIElement child in this.childElementsCollection)
				{
					if (child is GroupBoxHeaderUIElement)
						header = (GroupBoxHeaderUIElement)child;
				}

				this.childElementsCollection.Clear();
			}

			if (!this.groupBox.HasHeader)
				return;

			if (header == null)
				header = new GroupBoxHeaderUIElement(this);

			Rectangle rect = this.Rect;
			header.Rect = new Rectangle(rect.X, rect.Y, rect.Width, this.groupBox.Font.Height + 6);
			this.ChildElements.Add(header);
		}
	}

	// The caption area of a group box with a header border style.
	public partial class GroupBoxHeaderUIElement : UIElement
	{
		public GroupBoxHeaderUIElement(UIElement parent)
			: base(parent)
		{
		}
	}
}

namespace Infragistics.Win.Misc.GroupBox
{
	// Draws the border of a group box header, in a dialog, as one separator line along its bottom.
	public partial class InternalDialogGroupboxHeaderUIElementDrawfilter : IUIElementDrawFilter
	{
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			return drawParams.Element is GroupBoxHeaderUIElement ? DrawPhase.BeforeDrawBorders : DrawPhase.None;
		}

		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			if (drawPhase != DrawPhase.BeforeDrawBorders)
				return false;

			Rectangle rect = drawParams.Element.Rect;
			using (Pen pen = new Pen(SystemColors.ControlDark))
				drawParams.Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);

			return true;
		}
	}
}
