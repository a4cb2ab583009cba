/*
 * Checks the three atlas layouts (row, column and box) and the cell margins, on 52 letters with
 * the separator as the window starts. Start sets the power-of-two options and picks the layout
 * before setting the characters. The tests then compare descriptor rectangles and offsets with the
 * preview size.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class LayoutTests
	{
		static FormMain Start(string layout, bool pow2)
		{
			FormMain form = App.Start();
			App.Get<CheckBox>(form, "chkPow2Width").Checked = pow2;
			App.Get<CheckBox>(form, "chkPow2Height").Checked = pow2;
			// The layout is named by its radio button's field name, such as radLayoutX.
			App.Get<RadioButton>(form, layout).Checked = true;
			App.Get<RichTextBox>(form, "tbChars").Text = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			return form;
		}

		static Point[] Offsets(FormMain form)
		{
			// Reads each descriptor entry's offset field, the same way Rects reads rect.
			return App.Get<System.Array>(form, "fontDescChars").Cast<object>().Select(d => (Point)d.GetType().GetField("offset").GetValue(d)).ToArray();
		}

		[Fact]
		public void RowLayoutPutsTheCellsSideBySide()
		{
			using (FormMain form = Start("radLayoutX", false))
			{
				// The separator adds one pixel column and row to each cell.
				Rectangle[] rects = AtlasTests.Rects(form);
				Assert.All(rects, r => Assert.Equal(1, r.Y));
				Assert.Equal(new Size(rects.Sum(r => r.Width + 1), rects[0].Height + 1), AtlasTests.Preview(form).Size);
			}
		}

		[Fact]
		public void ColumnLayoutStacksTheCells()
		{
			using (FormMain form = Start("radLayoutY", false))
			{
				Rectangle[] rects = AtlasTests.Rects(form);
				int cellHeight = rects[0].Height + 1;
				// Cell i starts at row i times the cell height plus one; with cells 24 pixels
				// tall, cell 2 starts at row 49.
				Assert.Equal(Enumerable.Range(0, rects.Length).Select(i => i * cellHeight + 1), rects.Select(r => r.Y));
				Assert.All(rects, r => Assert.Equal(0, r.X));
				Assert.Equal(new Size(rects.Max(r => r.Width + 1), rects.Length * cellHeight), AtlasTests.Preview(form).Size);
			}
		}

		[Fact]
		public void BoxLayoutFitsTheCellsIntoAPowerOfTwoAtlas()
		{
			using (FormMain form = Start("radLayoutBox", true))
			{
				Size size = AtlasTests.Preview(form).Size;
				// x & (x - 1) is zero only for a power of two or zero, so both dimensions must be
				// powers of two.
				Assert.Equal(0, size.Width & (size.Width - 1));
				Assert.Equal(0, size.Height & (size.Height - 1));
				Rectangle[] rects = AtlasTests.Rects(form);
				// More than one distinct Y means the cells wrap onto several rows.
				Assert.True(rects.Select(r => r.Y).Distinct().Count() > 1);
				Assert.All(rects, r => Assert.True(new Rectangle(Point.Empty, size).Contains(r)));
				// Each rectangle must intersect only itself, so no two cells overlap.
				Assert.All(rects, r => Assert.Single(rects, o => o.IntersectsWith(r)));

				App.Get<CheckBox>(form, "chkPow2Width").Checked = false;
				App.Get<CheckBox>(form, "chkPow2Height").Checked = false;
				size = AtlasTests.Preview(form).Size;
				rects = AtlasTests.Rects(form);
				// Without power-of-two rounding, the width is the right edge of the furthest cell
				// plus its separator column, and the height is a whole number of rows.
				Assert.Equal(rects.Max(r => r.Right + 1), size.Width);
				Assert.Equal(0, size.Height % (rects[0].Height + 1));
			}
		}

		[Fact]
		public void MarginsPadEveryCell()
		{
			using (FormMain form = Start("radLayoutX", false))
			{
				Rectangle[] plain = AtlasTests.Rects(form);
				Point[] plainOffsets = Offsets(form);
				App.Get<NumericUpDown>(form, "spnMarginLeft").Value = 2;
				App.Get<NumericUpDown>(form, "spnMarginRight").Value = 3;
				App.Get<NumericUpDown>(form, "spnMarginTop").Value = 4;
				App.Get<NumericUpDown>(form, "spnMarginBottom").Value = 5;
				Rectangle[] padded = AtlasTests.Rects(form);
				// Left and right margins add 5 to each width, and top and bottom margins add 9 to
				// each height.
				Assert.Equal(plain.Select(r => new Size(r.Width + 5, r.Height + 9)), padded.Select(r => r.Size));
				// Each offset's X shrinks by the left margin of 2, and its Y becomes -4, the
				// negated top margin.
				Assert.Equal(plainOffsets.Select(o => new Point(o.X - 2, -4)), Offsets(form));
				// The row width is still the sum of each padded cell plus its separator column.
				Assert.Equal(padded.Sum(r => r.Width + 1), AtlasTests.Preview(form).Width);
			}
		}
	}
}
