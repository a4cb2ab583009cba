/*
 * Checks Face and Glyph against DejaVu Sans: the names and metrics the face reports at size 14, a
 * glyph's size, advance, kerning and image, mono rendering, character iteration near the end of
 * the BMP, and the exception for a file FreeType cannot open.
 */
using System;
using System.Drawing;
using Xunit;

namespace FontBuilder.Tests
{
	public class FaceTests
	{
		[Fact]
		public void FaceAndGlyphReadFreeTypesRecords()
		{
			using (Face face = new Face(App.Sans))
			{
				// The expected pixel metrics below hold only for size 14.
				face.Size = 14;
				Assert.Equal("DejaVu Sans", face.Family);
				Assert.Equal("Book", face.Style);
				Assert.Equal(CharmapEncoding.Unicode, face.Encoding);
				Assert.True(face.IsScalable && face.HasKerningInformation);
				Assert.Equal(22, face.Height);
				Assert.Equal(18, face.Ascender);
				Assert.Equal(-5, face.Descender);

				Glyph a = face.GetGlyph('A');
				Assert.Equal(13, a.Width);
				Assert.Equal(14, a.Height);
				Assert.Equal(13, a.Advance);
				Assert.Equal(14, a.BearingY);
				// GetKerning takes the right-hand character; an A followed by a V moves one pixel
				// closer.
				Assert.Equal(-1, a.GetKerning('V'));
				Bitmap image = (Bitmap)a.GetImage(Color.Red);
				int[] alphas = App.Alphas(image);
				// Normal rendering must give some partial coverage, with an alpha strictly between
				// 0 and 255.
				Assert.Contains(alphas, v => v > 0 && v < 255);
				// The first fully covered pixel, found row by row, is turned back into x and y so
				// its colour can be checked as the requested one at full alpha.
				int opaque = Array.IndexOf(alphas, 255);
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(opaque % image.Width, opaque / image.Width).ToArgb());

				// A space has no pixels, and a character the face lacks has no glyph.
				Assert.Null(face.GetGlyph(' ').GetImage(Color.Red));
				Assert.Null(face.GetGlyph('\uE000'));
			}
		}

		[Fact]
		public void MonoRenderModeGivesOneBitCoverage()
		{
			using (Face face = new Face(App.Sans))
			{
				face.Size = 14;
				face.RenderMode = GlyphRenderMode.Mono;
				int[] alphas = App.Alphas(face.GetGlyph('S').GetImage(Color.White));
				// Mono loading and rendering must leave only 0 or 255 in the alpha, and at least
				// one pixel must be covered.
				Assert.All(alphas, v => Assert.True(v == 0 || v == 255));
				Assert.Contains(255, alphas);
			}
		}

		[Fact]
		public void IterationEndsBeforeCodesPastTheBmp()
		{
			// DejaVu Sans maps U+FFFD and codes past 0xFFFF after it.
			using (Face face = new Face(App.Sans))
			{
				Assert.Equal('\uFFFD', face.GetNextChar('\uFFFC'));
				// '\0' marks the end, so codes above 0xFFFF, which cannot fit in a char, are never
				// returned.
				Assert.Equal('\0', face.GetNextChar('\uFFFD'));
			}
		}

		[Fact]
		public void AFileFreeTypeRefusesThrows()
		{
			// The test assembly's own file is not a font, so constructing a Face from it must
			// throw.
			Assert.ThrowsAny<Exception>(() => new Face(typeof(FaceTests).Assembly.Location));
		}
	}
}
