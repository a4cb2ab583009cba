/*
 * Starts the form on the test fonts folder. Checks that it lists the one readable family with its
 * two styles, fills the family, style and size boxes, enables the make button and renders a
 * preview.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontBuilder.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartListsTheFamiliesAndStylesOfTheFontsFolder()
		{
			string fonts = App.FontsFolder();
			using (FormMain form = App.Start(fonts))
			{
				Assert.Equal(fonts, App.Get<TextBox>(form, "editFontsDirectory").Text);
				// broken.ttf is skipped.
				FontFamilyInfo family = Assert.Single(form.Families);
				Assert.Equal("DejaVu Sans", family.Name);
				// Styles are sorted, so the test doesn't depend on listing order.
				Assert.Equal(new[] { "Bold", "Book" }, family.Items.Select(i => i.Style).OrderBy(s => s));

				ComboBox cboFontFamily = App.Get<ComboBox>(form, "cboFontFamily");
				Assert.True(cboFontFamily.Enabled);
				Assert.Equal("DejaVu Sans", cboFontFamily.Text);
				Assert.Equal(2, App.Get<ComboBox>(form, "cboFontStyle").Items.Count);
				Assert.Equal("14", App.Get<ComboBox>(form, "cboFontSize").Text);
				Assert.True(App.Get<Button>(form, "btnMakeFont").Enabled);
				// The rendered preview must not keep the 256 by 256 size.
				Assert.NotEqual(new Size(256, 256), App.Get<PictureBox>(form, "picboxPreview").Image.Size);
			}
		}
	}
}
