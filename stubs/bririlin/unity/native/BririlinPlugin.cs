// Stand-in for the maker's framework (bririlin): the native plugin (the screenshot capture folder).
using System.IO;

namespace bririlin.unity.native
{
	public class BririlinPlugin
	{
		// <persistentDataPath の "/Android" より前>/welmelia/ を空にする
		public static void DeleteTmpCaptureDirectory()
		{
			string path = UnityEngine.Application.persistentDataPath;
			string dir = path.Substring(0, path.IndexOf("/Android")) + "/welmelia/";
			if (!Directory.Exists(dir)) return;
			foreach (string f in Directory.GetFiles(dir)) File.Delete(f);
			foreach (string d in Directory.GetDirectories(dir)) Directory.Delete(d, true);
		}
	}
}
