using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class CharMapTests
	{
		/// <summary>Sends a mouse event to the cell of the view's current set at index.</summary>
		static void Mouse(CharMapView view, string handler, int index)
		{
			int columns = App.Get<int>(view, "numVisibleColumns");
			Mouse(view, handler, index % columns * 32 + 16, index / columns * 40 + 20);
		}

		static void Mouse(CharMapView view, string handler, int x, int y)
		{
			App.Call(view, handler, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		/// <summary>Opens the char map on DejaVu Sans with the named set on screen and runs act on it.</summary>
		static void WithSet(string name, Action<FormCharMap, CharMapView> act)
		{
			using (FormMain form = App.Start())
				App.Modal(() => App.Click(form, "btnSelectFromCharMap_Click"), d =>
				{
					FormCharMap map = (FormCharMap)d;
					CheckedListBox sets = App.Get<CheckedListBox>(map, "lbScripts");
					sets.SelectedIndex = sets.Items.Cast<object>().ToList().FindIndex(s => s.ToString() == name);
					act(map, map.charMapView);
					App.Get<Button>(map, "button2").PerformClick();
				});
		}

		static string Range(Face face, char from, char to)
		{
			string chars = "";
			for (char c = face.GetFirstChar(from); c != 0 && c <= to; c = face.GetNextChar(c))
				chars += c;
			return chars;
		}

		[Fact]
		public void ChosenCharactersGoIntoTheBoxInSetOrder()
		{
			using (FormMain form = App.Start())
			{
				App.Modal(() => App.Click(form, "btnSelectFromCharMap_Click"), d =>
				{
					FormCharMap map = (FormCharMap)d;
					CheckedListBox sets = App.Get<CheckedListBox>(map, "lbScripts");
					Assert.Equal("Basic Latin", sets.Items[0].ToString());
					Assert.Equal(CheckState.Checked, sets.GetItemCheckState(0));
					Assert.DoesNotContain(sets.Items.Cast<object>(), s => s.ToString() == "Hangul Syllables");

					// A click on 'A' clears it, and the drag clears 'B' and 'C' with it.
					Mouse(map.charMapView, "OnMouseDown", 'A' - ' ');
					Mouse(map.charMapView, "OnMouseMove", 'B' - ' ');
					Mouse(map.charMapView, "OnMouseMove", 'C' - ' ');
					Mouse(map.charMapView, "OnMouseUp", 'C' - ' ');
					Mouse(map.charMapView, "OnMouseMove", 'D' - ' ');
					Assert.Equal("U+0044", App.Get<Label>(map, "lblMouseOverCharCode").Text);
					Assert.Equal(CheckState.Indeterminate, sets.GetItemCheckState(0));

					// Checking a set selects all of it.
					int greek = sets.Items.Cast<object>().ToList().FindIndex(s => s.ToString() == "Greek");
					sets.SelectedIndex = greek;
					sets.SetItemChecked(greek, true);
					App.Get<Button>(map, "btnOk").PerformClick();
				});
				string expected;
				using (Face face = new Face(App.Sans))
					expected = Range(face, ' ', '\x7f').Replace("ABC", "") + Range(face, '\x370', '\x3ff');
				Assert.Equal(expected, App.Get<RichTextBox>(form, "tbChars").Text);
			}
		}

		[Fact]
		public void CancelLeavesTheBoxAsItWas()
		{
			using (FormMain form = App.Start())
			{
				App.Get<RichTextBox>(form, "tbChars").Text = "xyz";
				App.Modal(() => App.Click(form, "btnSelectFromCharMap_Click"), d =>
				{
					FormCharMap map = (FormCharMap)d;
					Mouse(map.charMapView, "OnMouseDown", 'A' - ' ');
					App.Get<Button>(map, "button2").PerformClick();
				});
				Assert.Equal("xyz", App.Get<RichTextBox>(form, "tbChars").Text);
			}
		}

		[Fact]
		public void OnlyWholeVisibleCellsAnswerTheMouse()
		{
			WithSet("Latin Extended-B", (map, view) =>
			{
				// A wider view leaves a strip right of the last whole column; a partial row lies
				// below the last whole row.
				view.Width += 20;
				int right = App.Get<int>(view, "numVisibleColumns") * 32 + 2;
				int below = App.Get<int>(view, "numVisibleRows") * 40;
				Mouse(view, "OnMouseDown", right, 20);
				Mouse(view, "OnMouseDown", 16, below);
				Assert.Empty(view.SelectedCharacters);

				// A drag from the first cell through the strip, the partial row and past the
				// edges selects that cell alone.
				Mouse(view, "OnMouseDown", 16, 20);
				Mouse(view, "OnMouseMove", right, 20);
				Mouse(view, "OnMouseMove", 16, below + 50);
				Mouse(view, "OnMouseMove", -40, 60);
				Assert.Equal(new[] { '\u0180' }, view.SelectedCharacters);
				Assert.Equal(0, view.MouseOverCharCode);
			});
		}

		[Fact]
		public void RowsFollowANewFontInTheSameSet()
		{
			// DejaVu Sans has 16 rows of Mathematical Operators, DejaVu Serif 7.
			WithSet("Mathematical Operators", (map, view) =>
			{
				VScrollBar bar = App.Get<VScrollBar>(view, "vscrollBar");
				Assert.True(bar.Enabled);
				view.FontPath = App.DejaVu + "DejaVuSerif.ttf";
				Assert.False(bar.Enabled);
			});
		}
	}
}
