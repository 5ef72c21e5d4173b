// Stand-in for the Java-compat layer: java.lang.Integer (equal when the values are equal).
using System.Globalization;

namespace java.lang
{
	public class JInteger
	{
		private int value_;

		public JInteger(int v)
		{
			value_ = v;
		}

		public static int ParseInt(string s)
		{
			// Trims surrounding whitespace, unlike Java's parseInt, which rejects it.
			return int.Parse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		public int IntValue()
		{
			return value_;
		}

		public override bool Equals(object o)
		{
			return o is JInteger && ((JInteger)o).value_ == value_;
		}

		public override int GetHashCode()
		{
			return value_;
		}

		public override string ToString()
		{
			return value_.ToString();
		}
	}
}
