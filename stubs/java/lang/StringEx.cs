// Stand-in for the Java-compat layer: String.length() and charAt().
namespace java.lang
{
	public class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}

		public static char CharAt(string s, int i)
		{
			return s[i];
		}
	}
}
