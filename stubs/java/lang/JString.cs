// Stand-in for the Java-compat layer: java.lang.String's static helpers.
using System.Text;

namespace java.lang
{
	public class JString
	{
		public static string ValueOf(long v)
		{
			return v.ToString();
		}

		public static string ValueOf(object v)
		{
			return v == null ? "null" : v.ToString();
		}

		// new String(bytes): UTF-8
		public static string New(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}
	}
}
