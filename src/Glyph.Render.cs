using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace FontBuilder
{
	/// <summary>
	/// Loading and rendering half of the glyph: the native glyph is made from the face's
	/// current settings and turned into a bitmap once, in the constructor.
	/// </summary>
	public partial class Glyph
	{
		// FreeType's FT_LOAD_FORCE_AUTOHINT and FT_LOAD_TARGET_MONO load flags.
		private const int LoadForceAutohint = 1 << 5;
		private const int LoadTargetMono = (int)FreeTypeAPI.FT_Render_Mode.FT_RENDER_MODE_MONO << 16;

		#region Constructors

		/// <param name="face">The owning face; its size and transform are already set.</param>
		/// <param name="ch">The character code as the face's charmap knows it.</param>
		public unsafe Glyph(Face face, char ch)
		{
			this.face = face;
			this.ch = ch;

			bool mono = face.RenderMode == GlyphRenderMode.Mono;
			int loadFlags = (face.IsUsingFreeTypeAutohinting ? LoadForceAutohint : 0) | (mono ? LoadTargetMono : 0);
			int error = FreeTypeAPI.FT_Load_Char(face.face, ch, loadFlags);
			if (error != 0)
				throw new InvalidOperationException(string.Format("FreeType cannot load U+{0:X04} (error {1}).", (int)ch, error));

			FreeTypeAPI.FT_GlyphSlotRec* slot = face.face->glyph;
			// Thickening is in pixels; the outline takes 26.6 units.
			if (face.Thickening != 0 && slot->format == FreeTypeAPI.FT_Glyph_Format.FT_GLYPH_FORMAT_OUTLINE)
				FreeTypeAPI.FT_Outline_Embolden(&slot->outline, (long)(face.Thickening * 64));

			FreeTypeAPI.FT_GlyphRec* nativeGlyph;
			error = FreeTypeAPI.FT_Get_Glyph(slot, out nativeGlyph);
			if (error == 0)
				error = FreeTypeAPI.FT_Glyph_To_Bitmap(ref nativeGlyph, mono ? FreeTypeAPI.FT_Render_Mode.FT_RENDER_MODE_MONO : FreeTypeAPI.FT_Render_Mode.FT_RENDER_MODE_NORMAL, null, 1);
			if (error != 0)
				throw new InvalidOperationException(string.Format("FreeType cannot render U+{0:X04} (error {1}).", (int)ch, error));

			this.glyph = nativeGlyph;
			this.bitmapGlyph = (FreeTypeAPI.FT_BitmapGlyphRec*)nativeGlyph;
			this.width = bitmapGlyph->bitmap.width;
			this.height = bitmapGlyph->bitmap.rows;
			this.bearingX = bitmapGlyph->left;
			this.bearingY = bitmapGlyph->top;
			this.advance = (int)(slot->advance.x >> 6);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets an image of the glyph in the given color on a transparent background. The
		/// coverage of each pixel becomes its alpha.
		/// </summary>
		/// <returns>A 32-bit ARGB image, or null when the glyph has no pixels (a space).</returns>
		public unsafe Image GetImage(Color color)
		{
			if (this.bitmapGlyph == null || width == 0 || height == 0)
				return null;

			FreeTypeAPI.FT_Bitmap* bitmap = &this.bitmapGlyph->bitmap;
			bool mono = bitmap->pixel_mode == FreeTypeAPI.FT_Pixel_Mode.FT_PIXEL_MODE_MONO;
			int rgb = color.ToArgb() & 0x00FFFFFF;

			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData bits = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; y++)
			{
				byte* src = bitmap->buffer + y * bitmap->pitch;
				int* dst = (int*)((byte*)bits.Scan0 + y * bits.Stride);
				for (int x = 0; x < width; x++)
				{
					// A 1-bit bitmap packs eight pixels a byte, the leftmost in the high bit.
					int alpha = mono ? ((src[x >> 3] >> (7 - (x & 7))) & 1) * 255 : src[x];
					dst[x] = (alpha << 24) | rgb;
				}
			}
			image.UnlockBits(bits);
			return image;
		}

		#endregion
	}
}
