using System.Collections.Generic;

namespace FontBuilder
{
	public class FontFamilyInfo
	{
		public string Name;
		public List<FontFamilyItem> Items = new List<FontFamilyItem>();

		/// <summary>
		/// The family name is the text shown when the info sits in a list control.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
