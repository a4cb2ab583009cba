/*
 * Checks the main window's font options by their effect on the preview: the fonts folder, size,
 * colour, smoothing, faux bold and italic, vertical scale and missing-glyph boxes. IsPlaceholder
 * recognises the 256 by 256 image shown, with the make button disabled, when no atlas can be made.
 * Coverage and LeftmostCovered measure the glyph drawn in the first descriptor rectangle, so tests
 * compare shapes before and after a change rather than fixed pixels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class FontOptionsTests
	{
		static bool IsPlaceholder(FormMain form)
		{
			// Both conditions are required, because a real atlas can also be 256 by 256.
			return AtlasTests.Preview(form).Size == new Size(256, 256) && !App.Get<Button>(form, "btnMakeFont").Enabled;
		}

		/// <summary>The glyph pixels of the first cell of the preview.</summary>
		static Rectangle Coverage(FormMain form)
		{
			Bitmap bmp = AtlasTests.Preview(form);
			Rectangle rect = AtlasTests.Rects(form)[0];
			// left and top start at int.MaxValue and right and bottom at -1, so the first covered
			// pixel sets all four.
			int left = int.MaxValue, right = -1, top = int.MaxValue, bottom = -1;
			for (int y = rect.Top; y < rect.Bottom; y++)
				for (int x = rect.Left; x < rect.Right; x++)
					if (bmp.GetPixel(x, y).A > 0)
					{
						left = Math.Min(left, x); right = Math.Max(right, x);
						top = Math.Min(top, y); bottom = Math.Max(bottom, y);
					}
			// FromLTRB takes an exclusive right and bottom, hence the +1; a single covered pixel
			// at 5,7 gives a 1 by 1 rectangle at 5,7.
			return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		/// <summary>
		/// Only pixels above half alpha count, so faint antialiasing at an edge does not move the
		/// result; the method returns -1 when the row has none.
		/// </summary>
		static int LeftmostCovered(Bitmap bmp, Rectangle rect, int y)
		{
			for (int x = rect.Left; x < rect.Right; x++)
				if (bmp.GetPixel(x, y).A > 128)
					return x;
			return -1;
		}

		[Fact]
		public void ChangeReloadsTheFamiliesFromTheChosenFolder()
		{
			using (FormMain form = App.Start())
			{
				string serif = App.NewFolder();
				File.Copy(App.DejaVu + "DejaVuSerif.ttf", Path.Combine(serif, "DejaVuSerif.ttf"));
				// The folder dialog is answered with the new path, and the folder text box and
				// family list must follow it.
				App.Modal(() => App.Click(form, "btnChangeFontsDir_Click"), d => App.AnswerCommonDialog(d, c => ((FolderBrowserDialog)c).SelectedPath = serif));
				Assert.Equal(serif, App.Get<TextBox>(form, "editFontsDirectory").Text);
				Assert.Equal("DejaVu Serif", Assert.Single(form.Families).Name);
				Assert.Equal("DejaVu Serif", App.Get<ComboBox>(form, "cboFontFamily").Text);

				// A folder with no fonts leaves the family box disabled, with a message as its
				// text.
				string empty = App.NewFolder();
				App.Modal(() => App.Click(form, "btnChangeFontsDir_Click"), d => App.AnswerCommonDialog(d, c => ((FolderBrowserDialog)c).SelectedPath = empty));
				ComboBox family = App.Get<ComboBox>(form, "cboFontFamily");
				Assert.Equal("No TrueType fonts", family.Text);
				Assert.False(family.Enabled);
			}
		}

		[Fact]
		public void BadSizeOrFontColourEqualToTheGridGiveThePlaceholder()
		{
			using (FormMain form = App.Start())
			{
				ComboBox size = App.Get<ComboBox>(form, "cboFontSize");
				// Non-numeric text, zero and a negative size must each give the placeholder; the
				// bad value is the failure message.
				foreach (string bad in new[] { "abc", "0", "-3" })
				{
					size.Text = bad;
					Assert.True(IsPlaceholder(form), bad);
				}
				size.Text = "20";
				Assert.False(IsPlaceholder(form));
				// The preview group's title carries the size of the current image.
				Assert.Equal(string.Format("Preview ({0} x {1})", AtlasTests.Preview(form).Width, AtlasTests.Preview(form).Height), App.Get<GroupBox>(form, "groupBoxPreview").Text);

				// The grid is magenta; a font colour differing only in alpha counts as equal.
				Color grid = App.Get<Label>(form, "lblGridColor").BackColor;
				// The colour dialog is answered with the grid colour at alpha 255.
				App.Modal(() => App.Click(form, "lblFontColor_Click"), d => App.AnswerCommonDialog(d, c => ((ColorDialog)c).Color = Color.FromArgb(255, grid)));
				Assert.True(IsPlaceholder(form));
			}
		}

		[Fact]
		public void SmoothingOffGivesOneBitGlyphs()
		{
			using (FormMain form = App.Start())
			{
				App.Get<RichTextBox>(form, "tbChars").Text = "S@";
				App.Get<CheckBox>(form, "chkSmoothing").Checked = false;
				// With smoothing off, every preview pixel must be either empty or fully covered.
				Assert.All(App.Alphas(AtlasTests.Preview(form)), v => Assert.True(v == 0 || v == 255));
			}
		}

		[Fact]
		public void FauxBoldWidensFauxItalicSlantsAndScaleResizes()
		{
			using (FormMain form = App.Start())
			{
				// A large size and a single tall, narrow 'l' make changes in width, slant and
				// height easy to measure.
				App.Get<ComboBox>(form, "cboFontSize").Text = "36";
				App.Get<RichTextBox>(form, "tbChars").Text = "l";
				Rectangle plain = Coverage(form);

				App.Get<CheckBox>(form, "chkFauxBold").Checked = true;
				Assert.True(Coverage(form).Width > plain.Width);
				App.Get<CheckBox>(form, "chkFauxBold").Checked = false;

				App.Get<CheckBox>(form, "chkFauxItalic").Checked = true;
				Rectangle slanted = Coverage(form);
				Bitmap bmp = AtlasTests.Preview(form);
				// Under italic the stem leans right: the leftmost solid pixel in the second row
				// lies more than two pixels right of the one in the second-to-last row.
				Assert.True(LeftmostCovered(bmp, slanted, slanted.Top + 1) > LeftmostCovered(bmp, slanted, slanted.Bottom - 2) + 2);
				App.Get<CheckBox>(form, "chkFauxItalic").Checked = false;

				// At 50 percent vertical scale, the height must halve to within a pixel for
				// rounding while the width stays the same.
				App.Get<NumericUpDown>(form, "spnScaleY").Value = 50;
				Assert.InRange(Coverage(form).Height, plain.Height / 2 - 1, plain.Height / 2 + 1);
				Assert.Equal(plain.Width, Coverage(form).Width);
			}
		}

		[Fact]
		public void ShowMissingGlyphsDrawsABoxForACharacterTheFontLacks()
		{
			using (FormMain form = App.Start())
			{
				App.Get<RichTextBox>(form, "tbChars").Text = "\uE000";
				// U+E000 is not in the font, so its cell has zero width until missing glyphs are
				// shown.
				Assert.Equal(0, AtlasTests.Rects(form)[0].Width);

				App.Get<CheckBox>(form, "chkShowMissingGlyphs").Checked = true;
				Rectangle box = Coverage(form);
				Bitmap bmp = AtlasTests.Preview(form);
				// Only the outline is drawn: its corners are covered, its middle is not.
				Assert.True(box.Width > 2 && box.Height > 2);
				Assert.Equal(255, bmp.GetPixel(box.Left, box.Top).A);
				Assert.Equal(255, bmp.GetPixel(box.Right - 1, box.Bottom - 1).A);
				Assert.Equal(0, bmp.GetPixel(box.Left + box.Width / 2, box.Top + box.Height / 2).A);
			}
		}
	}
}
