// Stand-in for the maker's framework (bririlin): files bundled with the app (data/ beside the program).
using System;
using System.IO;

namespace bririlin.unity.io
{
	public class Storage
	{
		public static byte[] Read(int kind, bool b, string file)
		{
			return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", file));
		}
	}
}
