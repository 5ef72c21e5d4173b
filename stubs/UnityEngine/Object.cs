// Stand-in for the Unity engine: UnityEngine.Object.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed_;

		public static void Destroy(Object obj)
		{
			if (obj != null) obj.destroyed_ = true;
		}
	}
}
