// Stand-in for the Java-compat layer: java.lang.System.
using System;

namespace java.lang
{
	public class JSystem
	{
		public static void Arraycopy(Array src, int srcPos, Array dst, int dstPos, int len)
		{
			Array.Copy(src, srcPos, dst, dstPos, len);
		}

		public static void Gc()
		{
			GC.Collect();
		}
	}
}
