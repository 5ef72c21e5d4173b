// Stand-in for the Unity engine: the application's folders (under the save folder).
using System.IO;

namespace UnityEngine
{
	public class Application
	{
		// <save folder>/Android/data/files (初めて使うときに作る)
		public static string persistentDataPath
		{
			get
			{
				string path = bririlin.unity.io.RecordStore.GetSaveDir() + "/Android/data/files";
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}
}
