// Stand-in for the Unity engine: a component of a game object.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
	}
}
