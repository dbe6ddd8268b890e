// Stand-in for the base library: the small enums of the appearance types.
using System;

namespace Infragistics.Win
{
	// A boolean that may be left to a default.
	public enum DefaultableBoolean
	{
		Default = 0,
		True = 1,
		False = 2,
	}

	// How a background gradient runs from BackColor to BackColor2.
	public enum GradientStyle
	{
		Default = 0,
		None,
		Solid,
		Vertical,
		Horizontal,
		ForwardDiagonal,
		BackwardDiagonal,
		HorizontalBump,
		VerticalBump,
		GlassTop37,
		GlassTop37Bright,
		GlassTop50,
		GlassTop50Bright,
		GlassBottom20,
		GlassBottom37,
		HorizontalOverallGlassAndBottomGlowOffice2007,
	}

	// Which rectangle a background gradient spans.
	public enum GradientAlignment
	{
		Default = 0,
		Element,
		Client,
		Form,
	}

	// Hatch pattern drawn over the background.
	public enum BackHatchStyle
	{
		Default = 0,
		None,
		Percent50,
	}

	// How a colour or image is blended.
	public enum Alpha
	{
		Default = 0,
		Opaque,
		Transparent,
		UseAlphaLevel,
	}

	// How a background image fills its area.
	public enum ImageBackgroundStyle
	{
		Default = 0,
		Centered,
		Tiled,
		Stretched,
	}
}
