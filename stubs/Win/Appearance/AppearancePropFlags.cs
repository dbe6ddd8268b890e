// Stand-in for the base library: the appearance property flags and ids.
using System;

namespace Infragistics.Win
{
	// One bit per appearance property. The bits are laid out so that the raw masks of the toolbars library select what their comments name: background and border props (held back from an owner's appearance) sit at bits 0, 10-13, 16, 20, 26-28 and 32-35, the six font props at bits 3 and 21-25.
	[Flags]
	public enum AppearancePropFlags : long
	{
		Empty = 0,
		BackColor = 1L << 0,
		ForeColor = 1L << 1,
		ForeColorDisabled = 1L << 2,
		FontBold = 1L << 3,
		Image = 1L << 4,
		ImageHAlign = 1L << 5,
		ImageVAlign = 1L << 6,
		TextHAlign = 1L << 7,
		TextVAlign = 1L << 8,
		Cursor = 1L << 9,
		BackColor2 = 1L << 10,
		BackColorDisabled = 1L << 11,
		BackColorDisabled2 = 1L << 12,
		BackColorAlpha = 1L << 13,
		ImageAlpha = 1L << 14,
		AlphaLevel = 1L << 15,
		BackHatchStyle = 1L << 16,
		TextTrimming = 1L << 17,
		ImageBackgroundStyle = 1L << 18,
		ThemedElementAlpha = 1L << 19,
		BorderColor = 1L << 20,
		FontItalic = 1L << 21,
		FontName = 1L << 22,
		FontStrikeout = 1L << 23,
		FontUnderline = 1L << 24,
		FontSize = 1L << 25,
		BorderColor2 = 1L << 26,
		BorderColor3DBase = 1L << 27,
		BorderAlpha = 1L << 28,
		ImageBackground = 1L << 32,
		BackGradientStyle = 1L << 33,
		ImageBackgroundDisabled = 1L << 34,
		BackGradientAlignment = 1L << 35,

		FontDataBold = FontBold,
		FontDataSizeInPoints = FontSize,
		FontData = FontBold | FontItalic | FontName | FontStrikeout | FontUnderline | FontSize,
		AllRenderingRelated = BackColor | ForeColor | ForeColorDisabled | Image | ImageHAlign | ImageVAlign
			| TextHAlign | TextVAlign | BackColor2 | BackColorDisabled | BackColorDisabled2 | BackColorAlpha
			| ImageAlpha | AlphaLevel | BackHatchStyle | TextTrimming | ImageBackgroundStyle | ThemedElementAlpha
			| BorderColor | BorderColor2 | BorderColor3DBase | BorderAlpha | ImageBackground | BackGradientStyle
			| ImageBackgroundDisabled | BackGradientAlignment | FontData,
		AllRenderAndCursor = AllRenderingRelated | Cursor,
	}

	// Ids of the appearance properties, sent with the change notifications of an appearance.
	public enum AppearancePropIds
	{
		BackColor,
		ForeColor,
		ForeColorDisabled,
		Image,
		ImageHAlign,
		ImageVAlign,
		TextHAlign,
		TextVAlign,
		Cursor,
		BackColor2,
		BackColorDisabled,
		BackColorDisabled2,
		BackColorAlpha,
		ImageAlpha,
		AlphaLevel,
		BackHatchStyle,
		TextTrimming,
		ImageBackgroundStyle,
		ThemedElementAlpha,
		BorderColor,
		BorderColor2,
		BorderColor3DBase,
		BorderAlpha,
		ImageBackground,
		BackGradientStyle,
		ImageBackgroundDisabled,
		BackGradientAlignment,
		FontData,
		// The appearance as a whole: replaced, reset, added or removed.
		Appearance,
	}
}
