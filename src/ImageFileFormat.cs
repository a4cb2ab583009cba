/*
 * Lists the charmap encodings and glyph render modes that can be chosen, and a fixed set of image
 * file formats, each naming the color formats it accepts. ToString returns the display text.
 */
namespace FontBuilder
{
	public enum CharmapEncoding
	{
		None = 0,
        Unicode,
		MsSymbol,
	}

	public enum GlyphRenderMode
	{
		None = 0,
		Normal,
		Light,
		Lcd,
		LcdV,
		Mono,
	}

	class ImageFileFormat
	{
		private ImageColorFormat[] colorFormats;
		private string text;

		/// <summary>
		/// These static fields and the arrays behind ColorFormats are shared instances, so changing
		/// an element changes it for every user. TGA is the only format listing A8, and JPEG lists
		/// only RGB24.
		/// </summary>
		public static ImageFileFormat PNG = 
            new ImageFileFormat(new ImageColorFormat[]{ ImageColorFormat.ARGB32, ImageColorFormat.RGB32, ImageColorFormat.RGB24 }, "PNG");
		public static ImageFileFormat TGA = 
			new ImageFileFormat(new ImageColorFormat[] { ImageColorFormat.ARGB32, ImageColorFormat.RGB32, ImageColorFormat.RGB24, ImageColorFormat.A8 }, "TGA");
		public static ImageFileFormat BMP =
            new ImageFileFormat(new ImageColorFormat[] { ImageColorFormat.ARGB32, ImageColorFormat.RGB32, ImageColorFormat.RGB24 }, "BMP");
		public static ImageFileFormat JPEG =
			new ImageFileFormat(new ImageColorFormat[] { ImageColorFormat.RGB24 }, "JPEG");

		public ImageColorFormat[] ColorFormats
		{
			get { return colorFormats; }
		}

		public ImageFileFormat(ImageColorFormat[] colorFormats, string text)
		{
			this.colorFormats = colorFormats;
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}
}
