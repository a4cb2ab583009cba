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
			App.Call(view, handler, new MouseEventArgs(MouseButtons.Left, 1, index % columns * 32 + 16, index / columns * 40 + 20, 0));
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
	}
}
