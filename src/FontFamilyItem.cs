/*
 * Pairs a font file path with a style name, and shows the style name as its text.
 */
namespace FontBuilder
{
	public class FontFamilyItem
	{
		public string Style;
		public string Path;

		public override string ToString()
		{
			return Style;
		}
	}
}
