// Stand-in for the maker's framework (bririlin): the debug log (System.Diagnostics.Debug only).
using System;
using System.Diagnostics;

namespace bririlin.unity.util
{
	public class Log
	{
		public static void Info(Exception e)
		{
			Debug.WriteLine(e == null ? "null" : e.ToString());
		}

		public static void Info(string msg, Exception e)
		{
			Debug.WriteLine(e == null ? msg : msg + " " + e);
		}

		public static void Println(string msg)
		{
			Debug.WriteLine(msg);
		}
	}
}
