using System;

namespace FontBuilder
{
	/// <summary>
	/// A glyph represents the image for a single character.
	/// </summary>
    public partial class Glyph : IDisposable
	{
		#region Variables

		/// <summary>
		/// The owning face, used for index and kerning lookups. It must stay alive while this glyph
		/// is in use.
		/// </summary>
		private Face face;

		/// <summary>
		/// Native FreeType glyph owned by this object and released in Dispose. bitmapGlyph is
		/// cleared with it, so the same memory is not used after release.
		/// </summary>
		private unsafe FreeTypeAPI.FT_GlyphRec* glyph;
		private unsafe FreeTypeAPI.FT_BitmapGlyphRec* bitmapGlyph;

        private int width;
		private int height;
		private int advance;
		private int bearingX;
		private int bearingY;

		private char ch;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the character code of the glyph.
		/// </summary>
		public char Char
		{
			get { return ch; }
		}

		/// <summary>
		/// Gets the character map index of the glyph.
		/// </summary>
		public uint Index
		{
			get { return this.face.GetCharIndex(this.ch); }
		}

		/// <summary>
		/// Gets the width of the bitmap image in pixels.
		/// </summary>
		public int Width
		{
			get { return width; }
		}

		/// <summary>
		/// Gets the height of the bitmap image in pixels.
		/// </summary>
		public int Height
		{
			get { return height; }
		}

		/// <summary>
		/// Gets the amount of logical pixels to move forward
		/// when drawing the glyph.
		/// </summary>
		public int Advance
		{
			get { return advance; }
		}

		/// <summary>
		/// Gets the horizontal distance between the origin and the
		/// left-most edge of the bitmap image.
		/// </summary>
		public int BearingX
		{
			get { return bearingX; }
		}

		/// <summary>
		/// Gets the vertical distance between the origin and the
		/// top-most edge of the bitmap image.
		/// </summary>
		public int BearingY
		{
			get { return bearingY; }
		}

		#endregion

		#region Methods

		public unsafe void Dispose()
		{
			// Dispose is idempotent: the pointer is nulled after the first release.
			if ((IntPtr)this.glyph != IntPtr.Zero)
			{
				FreeTypeAPI.FT_Done_Glyph(this.glyph);

				this.glyph = null;
				this.bitmapGlyph = null;
			}
		}

		/// <summary>
		/// Gets an image of the glyph in white color on a transparent backround
		/// </summary>
		/// <returns>The <see cref="System.Drawing.Image"/> representing the glyph.</returns>
		public System.Drawing.Image GetImage()
		{
			return GetImage(System.Drawing.Color.White);
		}

		/// <summary>
		/// Gets the kerning distance between this glyph and another.
		/// </summary>
		/// <param name="next">The second glpyh.</param>
		/// <returns>The kerning distance between those two glyphs.</returns>
		public int GetKerning(Glyph next)
		{
			return GetKerning(next.Char);
		}

		/// <summary>
		/// Gets the kerning distance between this glyph and another character.
		/// </summary>
		/// <param name="next">The second glpyh.</param>
		/// <returns>The kerning distance between those two glyphs.</returns>
		public int GetKerning(char next)
		{
			uint nextIndex = this.face.GetCharIndex(next);
			// Index 0 means the face has no glyph for the character, and the lookup is skipped.
			if (nextIndex == 0)
			{
				return 0;
			}

			return this.face.GetKerning(this.Index, nextIndex);
		}

		#endregion
	}
}
