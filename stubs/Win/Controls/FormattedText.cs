// Stand-in for the base library's formatted text: a caption in tags is read as its plain text.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.FormattedLinkLabel
{
	// A parsed formatted text. Only its plain text is kept: the tags are read and dropped.
	public partial class ParsedFormattedTextValue
	{
		public enum ValueType
		{
			WinProprietary,

			Markup,
		}

		private readonly string plainText;

		private ParsedFormattedTextValue(string plainText)
		{
			this.plainText = plainText;
		}

		public string PlainText
		{
			get { return this.plainText; }
		}

		public static ParsedFormattedTextValue Parse(string text, ValueType valueType, out Exception exception)
		{
			exception = null;
			text = text ?? string.Empty;

			if (valueType == ValueType.Markup)
				return new ParsedFormattedTextValue(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)));

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml("<root>" + text.Replace("&nbsp;", "&#160;") + "</root>");
				return new ParsedFormattedTextValue(doc.DocumentElement.InnerText);
			}
			catch (XmlException e)
			{
				exception = e;
				return new ParsedFormattedTextValue(text);
			}
		}

		public Size CalcSize(Graphics graphics, Font font, ref AppearanceData appearance, int width, DefaultableBoolean wrapText, GdiDrawStringFlags flags)
		{
			// Only the plain text is measured, in the given font; the appearance and the draw
			// flags are ignored. The library's formatted text is measured with its formatting, so
			// bold or larger runs can give a different size there.
			TextFormatFlags format = TextFormatFlags.NoPrefix;
			if (width > 0 && wrapText != DefaultableBoolean.False)
				format |= TextFormatFlags.WordBreak;

			Size proposed = new Size(width > 0 ? width : int.MaxValue, int.MaxValue);
			string text = this.plainText.Length > 0 ? this.plainText : " ";

			return TextRenderer.MeasureText(graphics, text, font, proposed, format);
		}

		public override string ToString()
		{
			return this.plainText;
		}
	}
}
