// Stand-in for the base library: the resolved appearance values passed around while drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Font settings of an appearance; a member left at its default is not set.
	[Serializable]
	public struct FontData
	{
		/// <summary>
		/// This stub makes FontData a struct, so it is copied whenever it is assigned or read
		/// through a property. Each AppearanceData therefore holds its own independent font
		/// settings. In Infragistics, FontData is a class held by reference, and its members are
		/// set in place on the appearance that owns it.
		/// </summary>
		public DefaultableBoolean Bold;
		public DefaultableBoolean Italic;
		public DefaultableBoolean Underline;
		public DefaultableBoolean Strikeout;
		public string Name;
		public float SizeInPoints;

		// The font flags of the members that are set.
		internal AppearancePropFlags SetFlags
		{
			get
			{
				AppearancePropFlags flags = AppearancePropFlags.Empty;
				if ( this.Bold != DefaultableBoolean.Default ) flags |= AppearancePropFlags.FontBold;
				if ( this.Italic != DefaultableBoolean.Default ) flags |= AppearancePropFlags.FontItalic;
				if ( this.Underline != DefaultableBoolean.Default ) flags |= AppearancePropFlags.FontUnderline;
				if ( this.Strikeout != DefaultableBoolean.Default ) flags |= AppearancePropFlags.FontStrikeout;
				if ( !string.IsNullOrEmpty( this.Name ) ) flags |= AppearancePropFlags.FontName;
				if ( this.SizeInPoints > 0 ) flags |= AppearancePropFlags.FontSize;
				return flags;
			}
		}
	}

	// Appearance values being resolved. Each property remembers that it was set; resolution fills only the properties still requested and clears their flags.
	[Serializable]
	public struct AppearanceData
	{
		private AppearancePropFlags setProps;

		private Color backColor, backColor2, backColorDisabled, backColorDisabled2;
		private Color foreColor, foreColorDisabled, borderColor, borderColor2, borderColor3DBase;
		private Alpha backColorAlpha, imageAlpha, borderAlpha, themedElementAlpha;
		private short alphaLevel;
		private GradientStyle backGradientStyle;
		private GradientAlignment backGradientAlignment;
		private BackHatchStyle backHatchStyle;
		private object image;
		private Image imageBackground, imageBackgroundDisabled;
		private ImageBackgroundStyle imageBackgroundStyle;
		private HAlign imageHAlign, textHAlign;
		private VAlign imageVAlign, textVAlign;
		private StringTrimming textTrimming;
		[NonSerialized]
		private Cursor cursor;

		// The font settings; their members count as set when they differ from the default.
		public FontData FontData;

		public Color BackColor { get { return this.backColor; } set { this.backColor = value; this.Mark( AppearancePropFlags.BackColor, !value.IsEmpty ); } }
		public Color BackColor2 { get { return this.backColor2; } set { this.backColor2 = value; this.Mark( AppearancePropFlags.BackColor2, !value.IsEmpty ); } }
		public Color BackColorDisabled { get { return this.backColorDisabled; } set { this.backColorDisabled = value; this.Mark( AppearancePropFlags.BackColorDisabled, !value.IsEmpty ); } }
		public Color BackColorDisabled2 { get { return this.backColorDisabled2; } set { this.backColorDisabled2 = value; this.Mark( AppearancePropFlags.BackColorDisabled2, !value.IsEmpty ); } }
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; this.Mark( AppearancePropFlags.ForeColor, !value.IsEmpty ); } }
		public Color ForeColorDisabled { get { return this.foreColorDisabled; } set { this.foreColorDisabled = value; this.Mark( AppearancePropFlags.ForeColorDisabled, !value.IsEmpty ); } }
		public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.Mark( AppearancePropFlags.BorderColor, !value.IsEmpty ); } }
		public Color BorderColor2 { get { return this.borderColor2; } set { this.borderColor2 = value; this.Mark( AppearancePropFlags.BorderColor2, !value.IsEmpty ); } }
		public Color BorderColor3DBase { get { return this.borderColor3DBase; } set { this.borderColor3DBase = value; this.Mark( AppearancePropFlags.BorderColor3DBase, !value.IsEmpty ); } }
		public Alpha BackColorAlpha { get { return this.backColorAlpha; } set { this.backColorAlpha = value; this.Mark( AppearancePropFlags.BackColorAlpha, value != Alpha.Default ); } }
		public Alpha ImageAlpha { get { return this.imageAlpha; } set { this.imageAlpha = value; this.Mark( AppearancePropFlags.ImageAlpha, value != Alpha.Default ); } }
		public Alpha BorderAlpha { get { return this.borderAlpha; } set { this.borderAlpha = value; this.Mark( AppearancePropFlags.BorderAlpha, value != Alpha.Default ); } }
		public Alpha ThemedElementAlpha { get { return this.themedElementAlpha; } set { this.themedElementAlpha = value; this.Mark( AppearancePropFlags.ThemedElementAlpha, value != Alpha.Default ); } }
		public short AlphaLevel { get { return this.alphaLevel; } set { this.alphaLevel = value; this.Mark( AppearancePropFlags.AlphaLevel, value != 0 ); } }
		public GradientStyle BackGradientStyle { get { return this.backGradientStyle; } set { this.backGradientStyle = value; this.Mark( AppearancePropFlags.BackGradientStyle, value != GradientStyle.Default ); } }
		public GradientAlignment BackGradientAlignment { get { return this.backGradientAlignment; } set { this.backGradientAlignment = value; this.Mark( AppearancePropFlags.BackGradientAlignment, value != GradientAlignment.Default ); } }
		public BackHatchStyle BackHatchStyle { get { return this.backHatchStyle; } set { this.backHatchStyle = value; this.Mark( AppearancePropFlags.BackHatchStyle, value != BackHatchStyle.Default ); } }
		// An Image, or the index or key of an image in the image list.
		public object Image { get { return this.image; } set { this.image = value; this.Mark( AppearancePropFlags.Image, value != null ); } }
		public Image ImageBackground { get { return this.imageBackground; } set { this.imageBackground = value; this.Mark( AppearancePropFlags.ImageBackground, value != null ); } }
		public Image ImageBackgroundDisabled { get { return this.imageBackgroundDisabled; } set { this.imageBackgroundDisabled = value; this.Mark( AppearancePropFlags.ImageBackgroundDisabled, value != null ); } }
		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.imageBackgroundStyle; } set { this.imageBackgroundStyle = value; this.Mark( AppearancePropFlags.ImageBackgroundStyle, value != ImageBackgroundStyle.Default ); } }
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; this.Mark( AppearancePropFlags.ImageHAlign, value != HAlign.Default ); } }
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; this.Mark( AppearancePropFlags.ImageVAlign, value != VAlign.Default ); } }
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; this.Mark( AppearancePropFlags.TextHAlign, value != HAlign.Default ); } }
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; this.Mark( AppearancePropFlags.TextVAlign, value != VAlign.Default ); } }
		public StringTrimming TextTrimming { get { return this.textTrimming; } set { this.textTrimming = value; this.Mark( AppearancePropFlags.TextTrimming, true ); } }
		public Cursor Cursor { get { return this.cursor; } set { this.cursor = value; this.Mark( AppearancePropFlags.Cursor, value != null ); } }

		private void Mark( AppearancePropFlags flag, bool isSet )
		{
			if ( isSet )
				this.setProps |= flag;
			else
				this.setProps &= ~flag;
		}

		// The flags of every property that is set, fonts included.
		public AppearancePropFlags SetProps
		{
			get { return this.setProps | this.FontData.SetFlags; }
		}

		// Returns true if any of the given properties has been set.
		public bool HasPropertyBeenSet( AppearancePropFlags props )
		{
			return 0 != ( this.SetProps & props );
		}

		// Returns the image: the Image itself, or the one its index or key names in imageList.
		public Image GetImage( ImageList imageList )
		{
			return GetImage( this.image, imageList );
		}

		// Returns image if it is an Image, else the one its index or key names in the list.
		public static Image GetImage( object image, ImageList imageList )
		{
			if ( image is Image )
				return (Image)image;

			if ( imageList == null )
				return null;

			if ( image is int )
			{
				int index = (int)image;
				return index >= 0 && index < imageList.Images.Count ? imageList.Images[ index ] : null;
			}

			string key = image as string;
			return key != null && imageList.Images.ContainsKey( key ) ? imageList.Images[ key ] : null;
		}

		// Copies into target each property that requestedProps still includes and source has set, and clears its flag.
		public static void MergeAppearance( ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps )
		{
			AppearancePropFlags props = requestedProps & source.SetProps;

			if ( props == 0 )
				return;

			for ( int bit = 0; bit < 64; bit++ )
			{
				AppearancePropFlags flag = (AppearancePropFlags)( 1L << bit );

				if ( 0 != ( props & flag ) )
					target.SetValue( flag, source.GetValue( flag ) );
			}

			requestedProps &= ~props;
		}

		// Returns the value of the property of a single flag.
		public object GetValue( AppearancePropFlags flag )
		{
			switch ( flag )
			{
				case AppearancePropFlags.BackColor: return this.backColor;
				case AppearancePropFlags.ForeColor: return this.foreColor;
				case AppearancePropFlags.ForeColorDisabled: return this.foreColorDisabled;
				case AppearancePropFlags.FontBold: return this.FontData.Bold;
				case AppearancePropFlags.Image: return this.image;
				case AppearancePropFlags.ImageHAlign: return this.imageHAlign;
				case AppearancePropFlags.ImageVAlign: return this.imageVAlign;
				case AppearancePropFlags.TextHAlign: return this.textHAlign;
				case AppearancePropFlags.TextVAlign: return this.textVAlign;
				case AppearancePropFlags.Cursor: return this.cursor;
				case AppearancePropFlags.BackColor2: return this.backColor2;
				case AppearancePropFlags.BackColorDisabled: return this.backColorDisabled;
				case AppearancePropFlags.BackColorDisabled2: return this.backColorDisabled2;
				case AppearancePropFlags.BackColorAlpha: return this.backColorAlpha;
				case AppearancePropFlags.ImageAlpha: return this.imageAlpha;
				case AppearancePropFlags.AlphaLevel: return this.alphaLevel;
				case AppearancePropFlags.BackHatchStyle: return this.backHatchStyle;
				case AppearancePropFlags.TextTrimming: return this.textTrimming;
				case AppearancePropFlags.ImageBackgroundStyle: return this.imageBackgroundStyle;
				case AppearancePropFlags.ThemedElementAlpha: return this.themedElementAlpha;
				case AppearancePropFlags.BorderColor: return this.borderColor;
				case AppearancePropFlags.FontItalic: return this.FontData.Italic;
				case AppearancePropFlags.FontName: return this.FontData.Name;
				case AppearancePropFlags.FontStrikeout: return this.FontData.Strikeout;
				case AppearancePropFlags.FontUnderline: return this.FontData.Underline;
				case AppearancePropFlags.FontSize: return this.FontData.SizeInPoints;
				case AppearancePropFlags.BorderColor2: return this.borderColor2;
				case AppearancePropFlags.BorderColor3DBase: return this.borderColor3DBase;
				case AppearancePropFlags.BorderAlpha: return this.borderAlpha;
				case AppearancePropFlags.ImageBackground: return this.imageBackground;
				case AppearancePropFlags.BackGradientStyle: return this.backGradientStyle;
				case AppearancePropFlags.ImageBackgroundDisabled: return this.imageBackgroundDisabled;
				case AppearancePropFlags.BackGradientAlignment: return this.backGradientAlignment;
				default: return null;
			}
		}

		// Sets the property of a single flag (which then counts as set).
		public void SetValue( AppearancePropFlags flag, object value )
		{
			switch ( flag )
			{
				case AppearancePropFlags.BackColor: this.BackColor = (Color)value; break;
				case AppearancePropFlags.ForeColor: this.ForeColor = (Color)value; break;
				case AppearancePropFlags.ForeColorDisabled: this.ForeColorDisabled = (Color)value; break;
				case AppearancePropFlags.FontBold: this.FontData.Bold = (DefaultableBoolean)value; break;
				case AppearancePropFlags.Image: this.Image = value; break;
				case AppearancePropFlags.ImageHAlign: this.ImageHAlign = (HAlign)value; break;
				case AppearancePropFlags.ImageVAlign: this.ImageVAlign = (VAlign)value; break;
				case AppearancePropFlags.TextHAlign: this.TextHAlign = (HAlign)value; break;
				case AppearancePropFlags.TextVAlign: this.TextVAlign = (VAlign)value; break;
				case AppearancePropFlags.Cursor: this.Cursor = (Cursor)value; break;
				case AppearancePropFlags.BackColor2: this.BackColor2 = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled: this.BackColorDisabled = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled2: this.BackColorDisabled2 = (Color)value; break;
				case AppearancePropFlags.BackColorAlpha: this.BackColorAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageAlpha: this.ImageAlpha = (Alpha)value; break;
				case AppearancePropFlags.AlphaLevel: this.AlphaLevel = (short)value; break;
				case AppearancePropFlags.BackHatchStyle: this.BackHatchStyle = (BackHatchStyle)value; break;
				case AppearancePropFlags.TextTrimming: this.TextTrimming = (StringTrimming)value; break;
				case AppearancePropFlags.ImageBackgroundStyle: this.ImageBackgroundStyle = (ImageBackgroundStyle)value; break;
				case AppearancePropFlags.ThemedElementAlpha: this.ThemedElementAlpha = (Alpha)value; break;
				case AppearancePropFlags.BorderColor: this.BorderColor = (Color)value; break;
				case AppearancePropFlags.FontItalic: this.FontData.Italic = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontName: this.FontData.Name = (string)value; break;
				case AppearancePropFlags.FontStrikeout: this.FontData.Strikeout = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontUnderline: this.FontData.Underline = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontSize: this.FontData.SizeInPoints = (float)value; break;
				case AppearancePropFlags.BorderColor2: this.BorderColor2 = (Color)value; break;
				case AppearancePropFlags.BorderColor3DBase: this.BorderColor3DBase = (Color)value; break;
				case AppearancePropFlags.BorderAlpha: this.BorderAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageBackground: this.ImageBackground = (Image)value; break;
				case AppearancePropFlags.BackGradientStyle: this.BackGradientStyle = (GradientStyle)value; break;
				case AppearancePropFlags.ImageBackgroundDisabled: this.ImageBackgroundDisabled = (Image)value; break;
				case AppearancePropFlags.BackGradientAlignment: this.BackGradientAlignment = (GradientAlignment)value; break;
			}
		}
	}
}
