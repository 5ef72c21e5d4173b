// Stand-in for the Java-compat layer: java.lang.Long.
using System.Globalization;

namespace java.lang
{
	public class JLong
	{
		public static long ParseLong(string s)
		{
			return long.Parse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
