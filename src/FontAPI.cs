/*
 * Wraps one FreeType font face for glyph lookup and rendering setup, using a single library handle
 * that the static constructor opens once for all faces. Size, scale and deflection setters push
 * their values into FreeType, so later glyph loads see the new size and matrix. When symbol
 * translation is on, character lookup, iteration and glyph creation shift codes 0x00–0xFF into the
 * 0xF000–0xF0FF range used by symbol charmaps, and shift results back. ImageColorFormat pairs a
 * GDI+ pixel format with a display label.
 */
using System;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.Drawing;

namespace FontBuilder
{
	public class Face : IDisposable
	{
		private static IntPtr library;
		/// <summary>
		/// Native face record owned by this instance; null after Dispose, which makes the guarded
		/// getters return 0 or empty strings.
		/// </summary>
		internal unsafe FreeTypeAPI.FT_FaceRec* face;

		private float size;
		private float deflection;
		private float thickening;
		private float scaleX;
		private float scaleY;

		private bool useFreeTypeAutohinting;
		private bool autoTranslateSymbols;
        /// <summary>
        /// Set only by the AutoTranslateSymbols setter, from the charmap encoding at that moment.
        /// </summary>
        private bool doTranslateSymbols;

		private GlyphRenderMode renderMode;

		//# Static

		static Face()
		{
			FreeTypeAPI.FT_Init_FreeType(out library);
			int maj, min, pat;
			// A wrong major version only shows a message box; construction goes on with the loaded
			// library.
			FreeTypeAPI.FT_Library_Version(library, out maj, out min, out pat);

			// The declarations follow FreeType 2's ABI, so any 2.x release works.
			if (maj != 2)
				System.Windows.Forms.MessageBox.Show("Invalid FreeType library version.", "Error");
		}

		//# Constructors

		/// <summary>
		/// Opens the first face of the font file. Throws when FreeType cannot open it.
		/// </summary>
		public unsafe Face(string path)
		{
			scaleX = 1;
			scaleY = 1;
			renderMode = GlyphRenderMode.Normal;

			// FreeType takes a narrow C string, so the path is copied to unmanaged ANSI memory and
			// freed in the finally block whether or not the open succeeds.
			IntPtr pathPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(path);
			try
			{
				// Face index 0 opens the first face in the file.
				int error = FreeTypeAPI.FT_New_Face(library, pathPtr, 0, out face);
				if (error != 0)
					throw new ArgumentException(string.Format("FreeType cannot open '{0}' (error {1}).", path, error));
			}
			finally { System.Runtime.InteropServices.Marshal.FreeHGlobal(pathPtr); }
		}

		//# Public properties

		/// <summary>Whether symbol glyphs are automatically translated to the PUA.</summary>
		public bool AutoTranslateSymbols
		{
			get {return autoTranslateSymbols;}
			set
			{
				autoTranslateSymbols = value;
				if (autoTranslateSymbols)
				{
					// Translation is switched on only for symbol-encoded charmaps; for other
					// charmaps, enabling the flag just records the preference.
					if (Encoding == CharmapEncoding.MsSymbol)
						doTranslateSymbols = true;
				}
				else
					doTranslateSymbols = false;
			}
		}

		public unsafe CharmapEncoding Encoding
		{
			get
			{
				if (face != null && face->charmap != null)
				{
					// Only the MS symbol and Unicode encodings are mapped; any other encoding or a
					// missing charmap gives None.
					switch (face->charmap->encoding)
					{
						case FreeTypeAPI.FT_Encoding.FT_ENCODING_MS_SYMBOL:
							return CharmapEncoding.MsSymbol;
						case FreeTypeAPI.FT_Encoding.FT_ENCODING_UNICODE:
							return CharmapEncoding.Unicode;
					}
				}
				return CharmapEncoding.None;
			}
		}

		public unsafe int NumGlyphs
		{
			get {return face == null ? 0 : (int)face->num_glyphs;}
		}

		/// <summary>Font is represented as vectors and can be scaled</summary>
		public bool IsScalable
		{
			get {return GetFaceFlag(FreeTypeAPI.FT_Face_Flag.FT_FACE_FLAG_SCALABLE);}
		}

		public bool HasFixedSizes
		{
			get {return GetFaceFlag(FreeTypeAPI.FT_Face_Flag.FT_FACE_FLAG_FIXED_SIZES);}
		}

		public bool HasKerningInformation
		{
			get {return GetFaceFlag(FreeTypeAPI.FT_Face_Flag.FT_FACE_FLAG_KERNING);}
		}

		public bool IsFixedWidth
		{
			get {return GetFaceFlag(FreeTypeAPI.FT_Face_Flag.FT_FACE_FLAG_FIXED_WIDTH);}
		}

		public bool IsUsingFreeTypeAutohinting
		{
			get {return useFreeTypeAutohinting;}
			set {useFreeTypeAutohinting = value;}
		}

		public float ScaleX
		{
			get {return scaleX;}
			set
			{
				// On bitmap-only faces the new value is dropped silently and the old scale stays.
				if (IsScalable)
				{
					scaleX = value;
					ApplyTransform();
				}
			}
		}

		public float ScaleY
		{
			get {return scaleY;}
			set
			{
				if (IsScalable)
				{
					scaleY = value;
					ApplyTransform();
				}
			}
		}

		public float Deflection
		{
			get {return deflection;}
			set
			{
				if (IsScalable)
				{
					deflection = value;
					ApplyTransform();
				}
			}
		}

		public float Thickening
		{
			get {return thickening;}
			set {thickening = value;}
		}

		public float Size
		{
			get {return size;}
			set
			{
				size = value;
				// The transform is reapplied after the size change so the current scale and
				// deflection still hold.
				SetCharSize(size);
				ApplyTransform();
			}
		}

		public unsafe int Height
		{
			// Size metrics are 26.6 fixed point, so shifting right by 6 floors to whole pixels,
			// for example 1000 becomes 15.
			get {return face == null || face->size == null ? 0 : (int)(face->size->metrics.height >> 6);}
		}

		public unsafe int Ascender
		{
			get {return face == null || face->size == null ? 0 : (int)(face->size->metrics.ascender >> 6);}
		}

		public unsafe int Descender
		{
			// The shift floors negative values too: a descender of -200 gives -4, not -3.
			get {return face == null || face->size == null ? 0 : (int)(face->size->metrics.descender >> 6);}
		}

		/// <summary>Permanent render mode for all the glyphs in this face.</summary>
		public GlyphRenderMode RenderMode
		{
			get {return renderMode;}
			set {renderMode = value;}
		}

		public unsafe string Family
		{
			get {return face != null && face->family_name != null ? new string(face->family_name) : "";}
		}

		public unsafe string Style
		{
			get {return face != null && face->style_name != null ? new string(face->style_name) : "";}
		}

		//# Public methods

		public unsafe void Dispose()
		{
			if (face != null)
			{
				FreeTypeAPI.FT_Done_Face(face);
				// Clearing the pointer makes a second Dispose call do nothing.
				face = null;
			}
		}

		public void SetCharSize(float charHeight)
		{
			// A width of 0 tells FreeType to use the height for the width as well.
			SetCharSize(0, charHeight);
		}


		public void SetCharSize(float charWidth, float charHeight)
		{
			SetCharSize(charWidth, charHeight, 96, 96);
		}

		/// <param name="charWidth">Width value in points.</param>
		/// <param name="charHeight">Height value in points.</param>
		/// <param name="horzResolution">Horizontal resolution value in DPI.</param>
		/// <param name="vertResolution">Vertical resolution value in DPI.</param>
		public unsafe void SetCharSize(float charWidth, float charHeight, uint horzResolution, uint vertResolution)
		{
			// Points are turned into 26.6 fixed point: 12.5 points becomes 800. Negative sizes are
			// not guarded against before the cast to uint.
			FreeTypeAPI.FT_Set_Char_Size(face, (uint)(charWidth * 64), (uint)(charHeight * 64), horzResolution, vertResolution);
		}

		public unsafe uint GetCharIndex(char ch)
		{
			if (doTranslateSymbols)
			{
				if (ch > 0x00ff)
					return 0;
				// Example: 'A' (0x41) is looked up as 0xF041; codes above 0xFF have no place in
				// the symbol range, so they map to glyph 0.
				ch += (char)0xf000;
			}

			return face == null ? 0 : FreeTypeAPI.FT_Get_Char_Index(face, ch);
		}


		public char GetFirstChar()
		{
			uint gindex = 0;
			return GetFirstChar(out gindex);
		}


		public unsafe char GetFirstChar(out uint gindex)
		{
			uint glyphIndex;
			uint charcode = (uint)FreeTypeAPI.FT_Get_First_Char(face, out glyphIndex);
			gindex = glyphIndex;

			if (doTranslateSymbols)
			{
				// A first code outside 0xF000–0xF0FF cannot be shifted back, so it is reported as
				// char 0.
				if (charcode < 0xf000 || charcode > 0xf0ff)
					return (char)0;
				charcode -= 0xf000;
			}

			return (char)charcode;
		}


		public char GetFirstChar(char start)
		{
			if (start == 0)
				return GetNextChar(start);

			// Starting one below start makes start itself eligible: start 'B' searches after 'A'.
			// Start 0 cannot go lower, so code 0 is never returned.
			return GetNextChar((char)(start - 1));
		}


		public char GetNextChar(char previous)
		{
			uint gindex = 0;
			return GetNextChar(previous, out gindex);
		}


		public unsafe char GetNextChar(char previous, out uint gindex)
		{
			gindex = 0;

			if (doTranslateSymbols)
			{
				if (previous > 0xff)
					return '\0';
				// The previous code is moved into the symbol range before the search and the
				// result is moved back, so callers see only 0x00–0xFF.
				previous += (char)0xf000;
			}

			uint glyphIndex;
			uint charcode = (uint)FreeTypeAPI.FT_Get_Next_Char(face, previous, out glyphIndex);
			gindex = glyphIndex;

			if (doTranslateSymbols)
			{
				if (charcode < 0xf000 || charcode > 0xf0ff)
					return '\0';
				charcode -= 0xf000;
			}

			// A code past 0xFFFF does not fit in a char; cut to 16 bits it would restart the
			// iteration lower down, so it ends the iteration like 0.
			if (charcode > 0xffff)
				return '\0';

			return (char)charcode;
		}


		public unsafe Glyph GetGlyph(char ch)
		{
			if (face == null)
				return null;

			// non-existent character
			if (GetCharIndex(ch) == 0)
				return null;

			// GetCharIndex translates its own copy of ch, so ch is shifted again here before it is
			// passed to Glyph.
			if (doTranslateSymbols)
			{
				if (ch > 0xff)
					return null;
				ch += (char)0xf000;
			}

			return new Glyph(this, ch);
		}


		public unsafe int GetKerning(uint leftGlyphIndex, uint rightGlyphIndex)
		{
			FreeTypeAPI.FT_Vector kern;
			// Kerning mode 0 is FreeType's default mode; only the horizontal component is used,
			// shifted from 26.6 to whole pixels.
			FreeTypeAPI.FT_Get_Kerning(face, leftGlyphIndex, rightGlyphIndex, 0, out kern);
			return (int)(kern.x >> 6);
		}

		//# Private methods

		private unsafe bool GetFaceFlag(FreeTypeAPI.FT_Face_Flag flag)
		{
			// A disposed face reports every flag as false.
			return face != null && (face->face_flags & flag) != 0;
		}

		private unsafe void ApplyTransform()
		{
			if (face != null)
			{
				FreeTypeAPI.FT_Matrix matrix;
				float sinAngle = 0f;
				float cosAngle = 1f;

				// With no deflection the angle is skipped and the matrix is a plain scale.
				if (deflection != 0)
				{
					float angle = (float)(deflection * Math.PI / 180.0);
					sinAngle = (float)Math.Sin(angle);
					cosAngle = (float)Math.Cos(angle);
				}

                // Entries are 16.16 fixed point. Because yx is always 0 and xy is scaleX times
                // sin, deflection slants glyphs rather than rotating them. For example, 30 degrees
                // at scale 1 gives xy 32768 and yy about 56756.
                matrix.xx = (int)(scaleX * 1 * 65536);
				matrix.yx = (int)(scaleY * 0 * 65536);
                matrix.xy = (int)(scaleX * sinAngle * 65536);
				matrix.yy = (int)(scaleY * cosAngle * 65536);
				// A null delta sets no translation, so only the matrix is applied.
				FreeTypeAPI.FT_Set_Transform(face, &matrix, null);
			}
		}
	}

	internal class ImageColorFormat
	{
		public static ImageColorFormat ARGB32 = new ImageColorFormat(System.Drawing.Imaging.PixelFormat.Format32bppArgb,   "RGB with Alpha (32-bit)");
		public static ImageColorFormat RGB32 = new ImageColorFormat(System.Drawing.Imaging.PixelFormat.Format32bppRgb,     "RGB (32-bit)");
		public static ImageColorFormat RGB24 = new ImageColorFormat(System.Drawing.Imaging.PixelFormat.Format24bppRgb,     "RGB (24-bit)");
		/// <summary>
		/// This format is indexed, so any code that uses it has to supply a palette.
		/// </summary>
		public static ImageColorFormat A8 = new ImageColorFormat(System.Drawing.Imaging.PixelFormat.Format8bppIndexed, "Black and White (8-bit)");

		private System.Drawing.Imaging.PixelFormat format;
		private string text;

		//# Public properties

		public System.Drawing.Imaging.PixelFormat Format {get {return format;}}

		//# Constructors

		public ImageColorFormat(System.Drawing.Imaging.PixelFormat format, string text)
		{
			this.format = format;
			this.text = text;
		}

		//# Public methods

		public override string ToString()
		{
			// The label is returned as the string form, which list controls use for display.
			return text;
		}
	}
}
