/*
 * Presses the build button on the main window and checks the files written into a fresh output
 * folder: an image in each file and colour format, an XML descriptor, and a text descriptor that
 * lists characters and rectangles. Start sets the characters and the output folder before any
 * build. Each test then sets the title, which names the written files, and calls the click handler
 * directly. Expected sizes and rectangles come from the preview and descriptor, read through
 * AtlasTests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace FontBuilder.Tests
{
	public class BuildTests
	{
		/// <summary>The program on DejaVu Sans 14 with the given characters, writing into a new folder.</summary>
		public static FormMain Start(string chars, out string outDir)
		{
			FormMain form = App.Start();
			App.Get<RichTextBox>(form, "tbChars").Text = chars;
			outDir = App.NewFolder();
			App.Get<TextBox>(form, "editOutputDirectory").Text = outDir;
			return form;
		}

		[Fact]
		public void EachImageFormatLandsInTheOutputFolder()
		{
			string outDir;
			using (FormMain form = Start("AVTo.", out outDir))
			{
				ComboBox fileFormat = App.Get<ComboBox>(form, "cboImageFileFormat");
				ComboBox colorFormat = App.Get<ComboBox>(form, "cboImageColorFormat");
				TextBox title = App.Get<TextBox>(form, "editImageTitle");
				Size size = AtlasTests.Preview(form).Size;
				string[] exts = { ".png", ".tga", ".bmp", ".jpg" };
				// Four file formats are indexed 0 to 3 to match exts, and each is paired with
				// every colour format in the combo; the title holds both indexes, so no build
				// overwrites another.
				for (int f = 0; f < 4; f++)
				{
					fileFormat.SelectedIndex = f;
					for (int c = 0; c < colorFormat.Items.Count; c++)
					{
						colorFormat.SelectedIndex = c;
						title.Text = "img" + f + "_" + c;
						App.Click(form, "btnBuildFont_Click");
						string file = Path.Combine(outDir, title.Text + exts[f]);
						Assert.True(File.Exists(file), file);
						// The combo item's Format property is read by reflection and gives the
						// pixel format the written file must have.
						PixelFormat expected = (PixelFormat)colorFormat.SelectedItem.GetType().GetProperty("Format").GetValue(colorFormat.SelectedItem);
						// Index 1 is TGA, which Image.FromFile cannot read, so its header is
						// checked by hand: width and height are little-endian 16-bit values at
						// bytes 12 and 14, bits per pixel is at byte 16, and the image type is at
						// byte 2, 3 for greyscale and 2 for true colour.
						if (f == 1)
						{
							byte[] tga = File.ReadAllBytes(file);
							Assert.Equal(size.Width, BitConverter.ToUInt16(tga, 12));
							Assert.Equal(size.Height, BitConverter.ToUInt16(tga, 14));
							Assert.Equal(Image.GetPixelFormatSize(expected), tga[16]);
							Assert.Equal(expected == PixelFormat.Format8bppIndexed ? 3 : 2, tga[2]);
						}
						else
						{
							// Other formats are loaded back, and only bit depths are compared, so
							// a decoder reporting a different format of the same depth still
							// passes.
							using (Image image = Image.FromFile(file))
							{
								Assert.Equal(size, image.Size);
								Assert.Equal(Image.GetPixelFormatSize(expected), Image.GetPixelFormatSize(image.PixelFormat));
							}
						}
					}
				}
			}
		}

		[Fact]
		public void XmlDescriptorHoldsTheCharsAndTheKerning()
		{
			string outDir;
			using (FormMain form = Start("AVTo.", out outDir))
			{
				App.Get<TextBox>(form, "editImageTitle").Text = "font";
				App.Click(form, "btnBuildFont_Click");
				XElement font = XElement.Load(Path.Combine(outDir, "font.xml"));
				Assert.Equal("DejaVu Sans", (string)font.Attribute("family"));
				// Char elements come in code order, so the typed AVTo. gives .ATVo: '.' (0x2E)
				// comes before the capitals and lowercase 'o' comes last.
				Assert.Equal(".ATVo", string.Concat(font.Elements("Char").Select(c => (string)c.Attribute("code"))));
				XElement av = font.Elements("Kerning").Single(k => (string)k.Attribute("pair") == "AV");
				// A negative offset for the AV pair shows that the face's kerning reached the
				// file.
				Assert.True((int)av.Attribute("offset") < 0);
			}
		}

		[Fact]
		public void BothSpacingsAreWrittenUnderTheirOwnNames()
		{
			string outDir;
			using (FormMain form = Start("AB", out outDir))
			{
				// The two values are distinct and one is negative, so each spinner is shown to
				// land in its own attribute.
				App.Get<NumericUpDown>(form, "spnCharSpacing").Value = 2;
				App.Get<NumericUpDown>(form, "spnLineSpacing").Value = -3;
				App.Get<TextBox>(form, "editImageTitle").Text = "font";
				App.Click(form, "btnBuildFont_Click");
				XElement font = XElement.Load(Path.Combine(outDir, "font.xml"));
				Assert.Equal("2", (string)font.Attribute("spacing"));
				Assert.Equal("-3", (string)font.Attribute("linespacing"));
			}
		}

		[Fact]
		public void PopCapDescriptorListsTheCharsAndRectangles()
		{
			string outDir;
			// The characters are A, an apostrophe and a backslash; the expected list is sorted by
			// code and quotes the apostrophe in double quotes and the escaped backslash in single
			// quotes.
			using (FormMain form = Start("A'\\", out outDir))
			{
				// Index 1 selects the text descriptor, which is written as font.txt.
				App.Get<ComboBox>(form, "cboSchemeFileFormat").SelectedIndex = 1;
				App.Get<TextBox>(form, "editImageTitle").Text = "font";
				App.Click(form, "btnBuildFont_Click");
				string text = File.ReadAllText(Path.Combine(outDir, "font.txt"));
				Assert.Contains("Define CharList\n ( \"'\", 'A', '\\\\');", text);
				// Each rectangle is written as X, Y, width and height, each padded to three
				// characters; an X of 1 becomes "  1".
				string rects = string.Join(", ", AtlasTests.Rects(form).Select(r => string.Format("( {0,3},{1,3},{2,3},{3,3})", r.X, r.Y, r.Width, r.Height)));
				// Carriage returns are removed first, so this check holds with either line ending.
				Assert.Contains("Define RectList\n ( " + rects + ");", text.Replace("\r", ""));
				Assert.Contains("LayerSetImage             Main 'font';", text);
			}
		}
	}
}
