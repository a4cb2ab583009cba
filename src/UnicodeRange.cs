/*
 * Names a span of character codes and can expand it into a string of every code from Minimum to
 * Maximum inclusive, built once and cached.
 */
using System;

namespace FontBuilder
{
	public class UnicodeRange
	{
		string range;
		char from, to;
		string name = "";

		public UnicodeRange(string name)
		{
			this.name = name;
		}

		public UnicodeRange(string name, char from, char to)
		{
			this.name = name;
			this.from = from;
			this.to = to;
		}

		public string Name
		{
			get { return name; }
		}

		public char Minimum
		{
			get { return from; }
		}

		public char Maximum
		{
			get { return to; }
		}

		public string Range
		{
			get
			{
				if (range == null)
				{
					range = "";
					// The counter is an int, so a range ending at char.MaxValue still stops; when
					// from is greater than to, the string stays empty.
					for (int i = from; i <= to; i++)
					{
						range += (char)i;
					}
				}
				return range;
			}
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
