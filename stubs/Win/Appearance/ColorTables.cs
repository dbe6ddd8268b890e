// Stand-in for the base library: the colour tables of the Office and Windows looks. Each holds fixed
// plain colours drawn from a small palette of its own.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Shared members of the fixed colour tables: every named colour is one of five palette colours.
	public abstract partial class FixedColorTableBase
	{
		/// <summary>
		/// Every named colour below returns one of these five values, with disabled text always
		/// SystemColors.GrayText, so a Dark and Light pair can come back equal and a gradient built
		/// from it draws as one plain colour; the colour tables of the real library give most of
		/// these members their own shades.
		/// </summary>
		protected FixedColorTableBase( Color light, Color dark, Color border, Color text )
		{
			this.Light = light;
			this.Dark = dark;
			this.Border = border;
			this.Text = text;
			this.Disabled = SystemColors.GrayText;
		}

		// Background colour, and the light end of gradients.
		public Color Light { get; }
		// Dark end of gradients and the highlight colour.
		public Color Dark { get; }
		// Border and separator colour.
		public Color Border { get; }
		// Text and glyph colour.
		public Color Text { get; }
		// Colour of disabled text.
		public Color Disabled { get; }

		public Color AddRemoveHighlight2 { get { return this.Dark; } }
		public Color ApplicationMenu2010NavigationAreaBackGroundGradientDark { get { return this.Dark; } }
		public Color ApplicationMenu2010NavigationAreaBackGroundGradientLight { get { return this.Light; } }
		public Color ApplicationMenu2010NavigationAreaItemForeColor { get { return this.Text; } }
		public Color ApplicationMenu2010NavigationAreaItemForeColorDisabled { get { return this.Disabled; } }
		public Color ApplicationMenu2010NavigationMenuBorderColor { get { return this.Border; } }
		public Color ApplicationMenuFooterToolGradientDark { get { return this.Dark; } }
		public Color ApplicationMenuFooterToolGradientLight { get { return this.Light; } }
		public Color ButtonGroupBorderColor { get { return this.Border; } }
		public Color ButtonGroupBorderColor2 { get { return this.Border; } }
		public Color ButtonGroupBorderInner { get { return this.Border; } }
		public Color ButtonGroupGradientDark { get { return this.Light; } }
		public Color ButtonGroupGradientLight { get { return this.Light; } }
		public Color ButtonGroupSeparatorLight { get { return this.Light; } }
		public Color ButtonHighlightBorderInner { get { return this.Border; } }
		public Color ButtonHighlightGlow { get { return this.Dark; } }
		public Color ColorBoxBorder { get { return this.Border; } }
		public Color ContextMenuImageBackColor { get { return this.Light; } }
		public Color ContextMenuImageBorderColor { get { return this.Border; } }
		public Color DropdownResizeGrabHandleDarkSquare { get { return this.Border; } }
		public Color DropdownResizeGrabHandleLightSquare { get { return this.Light; } }
		public Color GalleryPreview { get { return this.Light; } }
		public Color GalleryPreviewBorderColor { get { return this.Border; } }
		public Color GalleryPreviewButtonBorderColor { get { return this.Border; } }
		public Color GalleryPreviewButtonBorderColor2 { get { return this.Border; } }
		public Color GalleryPreviewButtonDisabled { get { return this.Light; } }
		public Color GalleryPreviewButtonDisabledBorderColor { get { return this.Border; } }
		public Color GalleryPreviewButtonDisabledBorderColor2 { get { return this.Border; } }
		public Color GalleryPreviewButtonDisabledForeColor { get { return this.Disabled; } }
		public Color GalleryPreviewButtonDisabledForeColor2 { get { return this.Disabled; } }
		public Color GalleryPreviewButtonDisabledGradientDark { get { return this.Light; } }
		public Color GalleryPreviewButtonDisabledGradientLight { get { return this.Light; } }
		public Color GalleryPreviewButtonForeColor { get { return this.Text; } }
		public Color GalleryPreviewButtonForeColor2 { get { return this.Text; } }
		public Color GalleryPreviewButtonGradientDark { get { return this.Light; } }
		public Color GalleryPreviewButtonGradientLight { get { return this.Light; } }
		public Color GalleryPreviewButtonHotTrackedBorderColor { get { return this.Border; } }
		public Color GalleryPreviewButtonHotTrackedBorderColor2 { get { return this.Border; } }
		public Color GalleryPreviewButtonHotTrackedForeColor { get { return this.Text; } }
		public Color GalleryPreviewButtonHotTrackedForeColor2 { get { return this.Text; } }
		public Color GalleryPreviewButtonHotTrackedGradientDark { get { return this.Dark; } }
		public Color GalleryPreviewButtonHotTrackedGradientLight { get { return this.Dark; } }
		public Color GalleryPreviewButtonPressedBorderColor { get { return this.Border; } }
		public Color GalleryPreviewButtonPressedBorderColor2 { get { return this.Border; } }
		public Color GalleryPreviewButtonPressedForeColor { get { return this.Text; } }
		public Color GalleryPreviewButtonPressedForeColor2 { get { return this.Text; } }
		public Color GalleryPreviewButtonPressedGradientDark { get { return this.Dark; } }
		public Color GalleryPreviewButtonPressedGradientLight { get { return this.Dark; } }
		public Color GalleryPreviewButtonToolInactive { get { return this.Light; } }
		public Color MenuHeaderBackColor { get { return this.Light; } }
		public Color MenuHeaderBorderColor { get { return this.Border; } }
		public Color MenuIconAreaBorderColor { get { return this.Border; } }
		public Color MenuIconAreaBorderDark { get { return this.Border; } }
		public Color MenuIconAreaBorderLight { get { return this.Border; } }
		public Color MenuIconAreaExpandedGradientLight { get { return this.Light; } }
		public Color MenuItemBorderHighlight { get { return this.Border; } }
		public Color MenuItemBorderHighlight2 { get { return this.Border; } }
		public Color MenuItemCheckmarkBorder { get { return this.Border; } }
		public Color MenuItemForeColor { get { return this.Text; } }
		public Color MenuItemForeColorDisabled { get { return this.Disabled; } }
		public Color PopupGalleryPreviewBorderColor { get { return this.Border; } }
		public Color PopupGalleryResizeHandleBorderColor { get { return this.Border; } }
		public Color PopupGalleryResizeHandleGradientDark { get { return this.Dark; } }
		public Color PopupGalleryResizeHandleGradientLight { get { return this.Light; } }
		public Color PopupMenuScrollItemBorder { get { return this.Border; } }
		public Color PopupMenuScrollItemGradientDark { get { return this.Dark; } }
		public Color PopupMenuScrollItemGradientLight { get { return this.Light; } }
		public Color PopupMenuScrollItemHotTrackedBorder { get { return this.Border; } }
		public Color PopupMenuScrollItemHotTrackedGradientDark { get { return this.Dark; } }
		public Color PopupMenuScrollItemHotTrackedGradientLight { get { return this.Dark; } }
		public Color PopupMenuScrollItemPressedBorder { get { return this.Border; } }
		public Color PopupMenuScrollItemPressedGradientDark { get { return this.Dark; } }
		public Color PopupMenuScrollItemPressedGradientLight { get { return this.Dark; } }
		public Color RibbonGroupSeparatorBorderColor { get { return this.Border; } }
		public Color RibbonGroupSeparatorDark { get { return this.Border; } }
		public Color RibbonGroupSeparatorLight { get { return this.Light; } }
		public Color RibbonQATGlyphDark { get { return this.Text; } }
		public Color RibbonQATGlyphLight { get { return this.Light; } }
		public Color ToolBorderHighlight2 { get { return this.Border; } }
		public Color ToolBorderMouseDown { get { return this.Border; } }
		public Color ToolBorderMouseDown2 { get { return this.Border; } }
	}

	// Colours of the Office 2007 look (blue).
	public partial class Office2007ColorTable : FixedColorTableBase
	{
		public static readonly Office2007ColorTable Colors = new Office2007ColorTable();

		public Office2007ColorTable() : base( Color.FromArgb( 227, 239, 255 ), Color.FromArgb( 255, 213, 120 ), Color.FromArgb( 101, 147, 207 ), Color.FromArgb( 21, 66, 139 ) ) { }
	}

	// Colours of the Office 2010 look (silver).
	public partial class Office2010ColorTable : FixedColorTableBase
	{
		public static readonly Office2010ColorTable Colors = new Office2010ColorTable();

		public Office2010ColorTable() : base( Color.FromArgb( 245, 246, 247 ), Color.FromArgb( 253, 226, 150 ), Color.FromArgb( 182, 186, 191 ), Color.FromArgb( 59, 59, 59 ) ) { }
	}

	// Colours of the Office 2013 look (white and flat).
	public partial class Office2013ColorTable : FixedColorTableBase
	{
		public static readonly Office2013ColorTable Colors = new Office2013ColorTable();

		public Office2013ColorTable() : base( Color.White, Color.FromArgb( 205, 230, 247 ), Color.FromArgb( 171, 171, 171 ), Color.FromArgb( 68, 68, 68 ) ) { }
	}

	// Colours of the scenic ribbon look.
	public partial class ScenicRibbonColorTable : FixedColorTableBase
	{
		public static readonly ScenicRibbonColorTable Colors = new ScenicRibbonColorTable();

		public ScenicRibbonColorTable() : base( Color.FromArgb( 245, 249, 254 ), Color.FromArgb( 194, 220, 243 ), Color.FromArgb( 142, 168, 200 ), Color.FromArgb( 30, 57, 91 ) ) { }
	}

	// Colours of the Windows Vista look.
	public partial class WindowsVistaColorTable : FixedColorTableBase
	{
		public static readonly WindowsVistaColorTable Colors = new WindowsVistaColorTable();

		public WindowsVistaColorTable() : base( Color.FromArgb( 240, 240, 240 ), Color.FromArgb( 216, 234, 249 ), Color.FromArgb( 38, 160, 218 ), SystemColors.ControlText ) { }
	}

	// Colours of the classic Microsoft toolbar looks, taken from the professional colour table of Windows Forms.
	public partial class MicrosoftColorTable
	{
		private readonly ProfessionalColorTable table;

		public MicrosoftColorTable() : this( new ProfessionalColorTable() ) { }

		public MicrosoftColorTable( ProfessionalColorTable table )
		{
			this.table = table;
		}

		public Color AddRemoveHighlight { get { return this.table.ButtonSelectedHighlight; } }
		public Color AddRemoveOpenHighlight { get { return this.table.ButtonPressedHighlight; } }
		public Color FloatingToolbarCaption { get { return this.table.OverflowButtonGradientEnd; } }
		public Color FloatingToolbarCaptionText { get { return SystemColors.HighlightText; } }
		public Color HighlightNotPressedGradientDark { get { return this.table.ButtonSelectedGradientEnd; } }
		public Color HighlightNotPressedGradientLight { get { return this.table.ButtonSelectedGradientBegin; } }
		public Color HighlightNotPressedTaskPaneNavigationAreaButton { get { return this.table.ButtonSelectedHighlight; } }
		public Color HighlightPopupMenuItem { get { return this.table.MenuItemSelected; } }
		public Color HighlightPressedGradientDark { get { return this.table.ButtonPressedGradientEnd; } }
		public Color HighlightPressedGradientLight { get { return this.table.ButtonPressedGradientBegin; } }
		public Color HighlightPressedTaskPaneNavigationAreaButton { get { return this.table.ButtonPressedHighlight; } }
		public Color HighlightQuickCustomizeFloating { get { return this.table.ButtonSelectedHighlight; } }
		public Color MainMenuToolDisabledForecolor { get { return SystemColors.GrayText; } }
		public Color MainMenuToolForecolor { get { return SystemColors.MenuText; } }
		public Color MainMenuToolHighlightForecolor { get { return SystemColors.MenuText; } }
		public Color MainMenuToolHighlightPressedForecolor { get { return SystemColors.MenuText; } }
		public Color MenuDroppedBackColor { get { return this.table.ToolStripDropDownBackground; } }
		public Color MenuIconAreaExpandedGradientDark { get { return this.table.ImageMarginRevealedGradientEnd; } }
		public Color MenuIconAreaExpandedGradientLight { get { return this.table.ImageMarginRevealedGradientBegin; } }
		public Color MenuIconAreaGradientDark { get { return this.table.ImageMarginGradientEnd; } }
		public Color MenuIconAreaGradientLight { get { return this.table.ImageMarginGradientBegin; } }
		public Color MenuItemCheckmark { get { return this.table.CheckBackground; } }
		public Color MenuItemCheckmarkHighlight { get { return this.table.CheckSelectedBackground; } }
		public Color PopupMenuBorder { get { return this.table.MenuBorder; } }
		public Color PopupMenuToolOpenGradientDark { get { return this.table.MenuItemPressedGradientEnd; } }
		public Color PopupMenuToolOpenGradientLight { get { return this.table.MenuItemPressedGradientBegin; } }
		public Color PressedGradientDark { get { return this.table.ButtonPressedGradientEnd; } }
		public Color PressedGradientLight { get { return this.table.ButtonPressedGradientBegin; } }
		public Color QuickCustomizeForecolor { get { return SystemColors.ControlText; } }
		public Color SeparatorDark { get { return this.table.SeparatorDark; } }
		public Color ToolBorder { get { return this.table.ButtonSelectedBorder; } }
		public Color ToolBorderHighlight { get { return this.table.ButtonSelectedBorder; } }
		public Color ToolBorderMouseDown { get { return this.table.ButtonPressedBorder; } }
		public Color ToolDisabledForecolor { get { return SystemColors.GrayText; } }
		public Color ToolForecolor { get { return SystemColors.ControlText; } }
		public Color ToolHighlightForecolor { get { return SystemColors.ControlText; } }
		public Color ToolHighlightPressedForecolor { get { return SystemColors.ControlText; } }
	}
}
