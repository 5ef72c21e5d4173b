// Stand-in for the Java-compat layer: java.lang.Math.
namespace java.lang
{
	public class JMath
	{
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}

		public static long Abs(long v)
		{
			return v < 0 ? -v : v;
		}

		public static float Abs(float v)
		{
			return v < 0 ? -v : v;
		}
	}
}
