// Stand-in for the base library: the enumerations of the UIElement framework.
using System;

namespace Infragistics.Win
{
	// Style of the border drawn around an element.
	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid,
		Dotted,
		Dashed,
		Inset,
		Raised,
		InsetSoft,
		RaisedSoft,
		Etched,
		Rounded1,
		Rounded1Etched,
		Rounded3,
		Rounded4,
		Rounded4Thick,
		Rounded4Fill,
		TwoColor,
		WindowsVista,
	}

	// Look of a button element.
	public enum UIElementButtonStyle
	{
		Default,
		Button,
		Button3D,
		Flat,
		FlatBorderless,
		Popup,
		PopupBorderless,
		PopupSoft,
		PopupSoftBorderless,
		Borderless,
		OfficeXPToolbarButton,
		Office2003ToolbarButton,
		Office2007RibbonButton,
		Office2010Button,
		Office2013Button,
		ScenicRibbonButton,
		VisualStudio2005Button,
		VisualStudio2008Button,
		VisualStudioMenuBarItem,
		WindowsVistaButton,
		Windows7Button,
		WindowsXPCommandButton,
		WindowsCommandLink,
		Office2000RibbonGalleryPreviewArrowButton,
		IE5RibbonGalleryPreviewArrowButton,
		OutlookXPRibbonGalleryPreviewArrowButton,
		VS2005RibbonGalleryPreviewArrowButton,
		Office2007RibbonGalleryPreviewArrowButton,
		Office2010RibbonGalleryPreviewArrowButton,
		Office2013RibbonGalleryPreviewArrowButton,
		ScenicRibbonGalleryPreviewArrowButton,
	}

	[Flags]
	public enum UIElementButtonState
	{
		Default = 0,
		Selected = 0x1,
		Pressed = 0x2,
		SelectedAndPressed = Selected | Pressed,
		MouseOver = 0x4,
		Hot = 0x8,
		Disabled = 0x10,
		StateButtonDown = 0x20,
		Focused = 0x40,
	}

	[Flags]
	public enum Corners
	{
		None = 0,
		TopLeft = 0x1,
		TopRight = 0x2,
		BottomLeft = 0x4,
		BottomRight = 0x8,
		Top = TopLeft | TopRight,
		Bottom = BottomLeft | BottomRight,
		Left = TopLeft | BottomLeft,
		Right = TopRight | BottomRight,
		All = Top | Bottom,
	}

	// Horizontal alignment.
	public enum HAlign
	{
		Default,
		Left,
		Center,
		Right,
	}

	// Vertical alignment.
	public enum VAlign
	{
		Default,
		Top,
		Middle,
		Bottom,
	}

	// Kinds of glyph a control element can supply.
	public enum GlyphType
	{
		CheckBoxGlyphInfo,
		RadioButtonGlyphInfo,
	}

	[Flags]
	public enum GdiDrawStringFlags
	{
		None = 0,
		Gdi = 0x1,
		RightToLeft = 0x2,
	}

	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 0x1,
		BeforeDrawBackColor = 0x2,
		AfterDrawBackColor = 0x4,
		BeforeDrawImageBackground = 0x8,
		BeforeDrawImage = 0x10,
		BeforeDrawBorders = 0x20,
		BeforeDrawForeground = 0x40,
		BeforeDrawChildElements = 0x80,
		AfterDrawElement = 0x100,
		BeforeDrawFocus = 0x200,
	}

	// Direction of a scroll.
	public enum ScrollDirection
	{
		ScrollNone,
		ScrollUp,
		ScrollDown,
		ScrollLeft,
		ScrollRight,
	}

	// Where a drop-down is placed relative to its exclusion area.
	public enum DropDownPosition
	{
		Default,
		BelowExclusionAreaOrBelowParent,
		AboveExclusionArea,
		LeftOfExclusionArea,
		RightOfExclusionArea,
		AlignedOutside,
		AtBottomNoStretch,
	}

	// Which side of a drop-down carries its resize grab handle.
	public enum GrabHandleLocation
	{
		None,
		Bottom,
		Top,
	}

	// What happens to a drop-down that would straddle two monitors.
	public enum SplitMonitorAction
	{
		Resize,
		Move,
		None,
	}

	// How a point handed to hit testing is to be read.
	public enum UIElementInputType
	{
		Default,
		MouseInput,
		AdjustedMousePosition,
		AdjustedMousePositionNoCapture,
	}

	// How a tool tip is displayed.
	public enum ToolTipDisplayStyle
	{
		Default,
		Standard,
		BalloonTip,
		Formatted,
		Office2007,
		WindowsExplorerBalloon,
	}

	// Side a glow gradient starts from.
	public enum GlowOrientation
	{
		Top,
		Bottom,
		Left,
		Right,
	}

	// When an image is scaled to the size set for it.
	public enum ScaleImage
	{
		Default,
		Never,
		OnlyWhenNeeded,
		Always,
	}

	// Where text is placed relative to an image.
	public enum TextPlacement
	{
		Default,
		RightOfImage,
		LeftOfImage,
		BelowImage,
		AboveImage,
	}
}
