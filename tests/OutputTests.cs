/*
 * Drives the main form through the App helpers and checks its output settings. Image and scheme
 * titles follow the chosen font until the user types their own. Choosing a scheme or image format
 * resets the encoding and colour lists. Building writes a png and xml pair into the working
 * directory or a folder picked in the folder dialog. Cancelling the error dialog for an unwritable
 * descriptor writes nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class OutputTests
	{
		[Fact]
		public void NamesFollowTheFontUntilEdited()
		{
			using (FormMain form = App.Start())
			{
				TextBox image = App.Get<TextBox>(form, "editImageTitle");
				TextBox scheme = App.Get<TextBox>(form, "editSchemeTitle");
				ComboBox size = App.Get<ComboBox>(form, "cboFontSize");
				// The default title joins the family without spaces, the current style text and
				// the size 14, with no separators.
				Assert.Equal("DejaVuSans" + App.Get<ComboBox>(form, "cboFontStyle").Text + "14", image.Text);
				size.Text = "16";
				Assert.EndsWith("16", image.Text);
				// While neither title has been typed, the scheme title mirrors the image title.
				Assert.Equal(image.Text, scheme.Text);

				// A typed image title still feeds the scheme title, but size changes stop
				// rewriting it.
				image.Text = "atlas";
				Assert.Equal("atlas", scheme.Text);
				size.Text = "18";
				Assert.Equal("atlas", image.Text);

				// Typing the scheme title detaches it, so later image title edits leave it
				// unchanged.
				scheme.Text = "desc";
				image.Text = "atlas2";
				Assert.Equal("desc", scheme.Text);
			}
		}

		[Fact]
		public void FormatsSetTheirEncodingAndColourFormats()
		{
			using (FormMain form = App.Start())
			{
				ComboBox schemeFormat = App.Get<ComboBox>(form, "cboSchemeFileFormat");
				ComboBox encoding = App.Get<ComboBox>(form, "cboSchemeEncoding");
				Assert.Equal("UTF-8", encoding.Text);
				schemeFormat.SelectedIndex = 1;
				Assert.Equal("ANSI", encoding.Text);
				schemeFormat.SelectedIndex = 0;
				Assert.Equal("UTF-8", encoding.Text);

				ComboBox imageFormat = App.Get<ComboBox>(form, "cboImageFileFormat");
				ComboBox colours = App.Get<ComboBox>(form, "cboImageColorFormat");
				string[] offered = { "RGB with Alpha (32-bit)", "RGB (32-bit)", "RGB (24-bit)" };
				Assert.Equal(offered, colours.Items.Cast<object>().Select(c => c.ToString()));
				// Image format 1 adds an 8-bit black and white option. Format 3 narrows the list
				// to 24-bit only and selects it.
				imageFormat.SelectedIndex = 1;
				Assert.Equal(offered.Concat(new[] { "Black and White (8-bit)" }), colours.Items.Cast<object>().Select(c => c.ToString()));
				imageFormat.SelectedIndex = 3;
				Assert.Equal(new[] { "RGB (24-bit)" }, colours.Items.Cast<object>().Select(c => c.ToString()));
				Assert.Equal(0, colours.SelectedIndex);
			}
		}

		[Fact]
		public void BuildWritesIntoTheCurrentOrTheChosenFolder()
		{
			// Saved so the finally block restores the process working directory even when the
			// build throws.
			string current = Environment.CurrentDirectory;
			using (FormMain form = App.Start())
			{
				App.Get<TextBox>(form, "editImageTitle").Text = "atlas";
				string here = App.NewFolder();
				Environment.CurrentDirectory = here;
				try { App.Click(form, "btnBuildFont_Click"); }
				finally { Environment.CurrentDirectory = current; }
				// Names are sorted because the order returned by GetFiles is not fixed.
				Assert.Equal(new[] { "atlas.png", "atlas.xml" }, Directory.GetFiles(here).Select(Path.GetFileName).OrderBy(f => f));

				string chosen = App.NewFolder();
				App.Modal(() => App.Click(form, "btnChangeOutputDir_Click"), d => App.AnswerCommonDialog(d, c => ((FolderBrowserDialog)c).SelectedPath = chosen));
				Assert.Equal(chosen, App.Get<TextBox>(form, "editOutputDirectory").Text);
				App.Click(form, "btnBuildFont_Click");
				Assert.Equal(new[] { "atlas.png", "atlas.xml" }, Directory.GetFiles(chosen).Select(Path.GetFileName).OrderBy(f => f));
			}
		}

		[Fact]
		public void AnUnwritableDescriptorAsksToRetryAndCancelWritesNothing()
		{
			using (FormMain form = App.Start())
			{
				// A subfolder that doesn't exist; with image output off, only the descriptor write
				// is tried.
				string missing = Path.Combine(App.NewFolder(), "missing");
				App.Get<TextBox>(form, "editOutputDirectory").Text = missing;
				App.Get<CheckBox>(form, "chkImage").Checked = false;
				string title = null;
				App.Modal(() => App.Click(form, "btnBuildFont_Click"), d =>
				{
					title = d.Text;
					d.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
				});
				Assert.Equal("Can't write file", title);
				// Cancel leaves the target folder uncreated.
				Assert.False(Directory.Exists(missing));
			}
		}
	}
}
