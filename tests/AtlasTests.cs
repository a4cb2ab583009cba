/*
 * Checks the atlas the main window builds: the preview picture, the descriptor rectangles from the
 * last generation, and the bitmap GenerateFontBitmap returns for export. Private fields and
 * methods of FormMain are reached by reflection through App. Each test changes checkboxes or
 * characters and then reads the preview, so the assertions expect the atlas to be rebuilt when
 * those controls change. The build, character, option and layout tests also use Rects and Preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class AtlasTests
	{
		/// <summary>The rectangles of the last generation's descriptor entries.</summary>
		public static Rectangle[] Rects(FormMain form)
		{
			// fontDescChars is read as a plain Array, and each entry's public rect field is read
			// by reflection, so the entry type need not be reachable here; the order is the
			// descriptor order.
			Array descs = App.Get<Array>(form, "fontDescChars");
			return descs.Cast<object>().Select(d => (Rectangle)d.GetType().GetField("rect").GetValue(d)).ToArray();
		}

		public static Bitmap Preview(FormMain form)
		{
			return (Bitmap)App.Get<PictureBox>(form, "picboxPreview").Image;
		}

		public static Bitmap Export(FormMain form)
		{
			string path = ((FontFamilyItem)App.Get<ComboBox>(form, "cboFontStyle").SelectedItem).Path;
			// Passes the path of the selected style item and the current charset; the caller owns
			// the returned bitmap and disposes of it.
			return (Bitmap)App.Call(form, "GenerateFontBitmap", path, form.CharSet, false);
		}

		/// <summary>
		/// Returns true at the first pixel inside rect with nonzero alpha, and false for an empty
		/// rectangle or one with no coverage.
		/// </summary>
		static bool HasCoverage(Bitmap bmp, Rectangle rect)
		{
			for (int y = rect.Top; y < rect.Bottom; y++)
				for (int x = rect.Left; x < rect.Right; x++)
					if (bmp.GetPixel(x, y).A > 0)
						return true;
			return false;
		}

		[Fact]
		public void PreviewHoldsEveryGlyph()
		{
			using (FormMain form = App.Start())
			{
				App.Get<RichTextBox>(form, "tbChars").Text = "ABCDEFGHIJabcdefg~";
				Bitmap preview = Preview(form);
				Rectangle[] rects = Rects(form);
				// Eighteen distinct characters must give eighteen descriptor entries.
				Assert.Equal(18, rects.Length);
				// The rectangle's text is the failure message, so a failing assertion names the
				// empty cell.
				Assert.All(rects, r => Assert.True(HasCoverage(preview, r), r.ToString()));
			}
		}

		[Fact]
		public void ExportWithoutSeparatorOrGridEqualsPreview()
		{
			using (FormMain form = App.Start())
			{
				App.Get<CheckBox>(form, "chkOnePixelSeparator").Checked = false;
				App.Get<CheckBox>(form, "chkGrid").Checked = false;
				// With neither a separator nor a grid, the exported alphas must match the preview
				// pixel for pixel; the sizes are compared first so that a mismatch reports sizes
				// rather than long arrays.
				App.Get<RichTextBox>(form, "tbChars").Text = "TTHH";
				Bitmap preview = Preview(form);
				using (Bitmap export = Export(form))
				{
					Assert.Equal(preview.Size, export.Size);
					Assert.Equal(App.Alphas(preview), App.Alphas(export));
				}
			}
		}

		[Fact]
		public void GridInAlphaChannelIsOpaqueAndLeavesTheGlyphs()
		{
			using (FormMain form = App.Start())
			{
				App.Get<CheckBox>(form, "chkOnePixelSeparator").Checked = true;
				App.Get<CheckBox>(form, "chkGrid").Checked = false;
				App.Get<RichTextBox>(form, "tbChars").Text = "ABCDEFGHIJabcdefg";
				// The preview is cloned before the grid is turned on, because it is rebuilt when
				// the checkboxes change; the clone keeps the glyph alphas drawn with the separator
				// alone.
				Bitmap drawn = (Bitmap)Preview(form).Clone();
				App.Get<CheckBox>(form, "chkGrid").Checked = true;
				App.Get<CheckBox>(form, "chkGridInAlphaChannel").Checked = true;
				Color gridColor = App.Get<Label>(form, "lblGridColor").BackColor;
				using (Bitmap export = Export(form))
				{
					// Each cell's top row and the column after its box belong to the grid.
					HashSet<Point> grid = new HashSet<Point>();
					foreach (Rectangle r in Rects(form))
					{
						// The row above each cell, r.Y - 1, spans the whole export width; for a
						// cell at Y 1, that is row 0.
						for (int x = 0; x < export.Width; x++)
							grid.Add(new Point(x, r.Y - 1));
						for (int y = r.Y; y < r.Bottom; y++)
							grid.Add(new Point(r.Right, y));
					}
					// Grid pixels must carry the grid colour exactly, alpha included; every other
					// pixel must keep the alpha it had before the grid was drawn.
					for (int y = 0; y < export.Height; y++)
						for (int x = 0; x < export.Width; x++)
							if (grid.Contains(new Point(x, y)))
								Assert.Equal(gridColor.ToArgb(), export.GetPixel(x, y).ToArgb());
							else
								Assert.Equal(drawn.GetPixel(x, y).A, export.GetPixel(x, y).A);
				}
			}
		}
	}
}
