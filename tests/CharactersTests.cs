/*
 * Checks how the main window's character box feeds the charset. Typed text becomes a sorted set of
 * distinct characters, while the box keeps what was typed. Import and export go through file
 * dialogs answered by App.Modal. Each test starts its own window on the test fonts folder.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class CharactersTests
	{
		[Fact]
		public void TypedTextBecomesTheSortedCharsetAndThePreviewFollows()
		{
			using (FormMain form = App.Start())
			{
				// cabbac holds three distinct letters: the charset sorts and deduplicates them to
				// abc, with one descriptor entry each, and the box keeps the text as typed.
				App.Get<RichTextBox>(form, "tbChars").Text = "cabbac";
				Assert.Equal("abc", form.CharSet);
				Assert.Equal(3, AtlasTests.Rects(form).Length);
				Assert.Equal("cabbac", App.Get<RichTextBox>(form, "tbChars").Text);
			}
		}

		[Fact]
		public void ImportFillsTheBoxWithOrWithoutAByteOrderMark()
		{
			using (FormMain form = App.Start())
			{
				string dir = App.NewFolder();
				string plain = Path.Combine(dir, "plain.txt");
				// This file is written with no preamble, so the import must read UTF-8 without a
				// byte order mark.
				File.WriteAllBytes(plain, Encoding.UTF8.GetBytes("héllo"));
				string marked = Path.Combine(dir, "marked.txt");
				// File.WriteAllText with BigEndianUnicode writes the byte order mark, so this
				// import must follow the mark.
				File.WriteAllText(marked, "Ωμέγα", Encoding.BigEndianUnicode);

				App.Modal(() => App.Click(form, "btnImportChars_Click"), d => App.AnswerFileDialog(d, plain));
				Assert.Equal("héllo", App.Get<RichTextBox>(form, "tbChars").Text);
				App.Modal(() => App.Click(form, "btnImportChars_Click"), d => App.AnswerFileDialog(d, marked));
				Assert.Equal("Ωμέγα", App.Get<RichTextBox>(form, "tbChars").Text);
				// The charset is the box text sorted by char code.
				Assert.Equal(new string("Ωμέγα".OrderBy(c => c).ToArray()), form.CharSet);
			}
		}

		[Fact]
		public void ExportWritesTheBoxInTheChosenEncoding()
		{
			using (FormMain form = App.Start())
			{
				App.Get<RichTextBox>(form, "tbChars").Text = "Aé";
				string dir = App.NewFolder();
				Encoding[] encodings = { Encoding.Unicode, Encoding.UTF8, Encoding.BigEndianUnicode };
				// Filter indexes 1, 2 and 3 must give UTF-16 little-endian, UTF-8 and UTF-16
				// big-endian in that order, each with its preamble before the text.
				for (int filter = 1; filter <= 3; filter++)
				{
					string file = Path.Combine(dir, "chars" + filter + ".txt");
					App.Modal(() => App.Click(form, "btnExportChars_Click"), d => App.AnswerFileDialog(d, file, filter));
					Encoding encoding = encodings[filter - 1];
					Assert.Equal(encoding.GetPreamble().Concat(encoding.GetBytes("Aé")), File.ReadAllBytes(file));
				}
			}
		}
	}
}
