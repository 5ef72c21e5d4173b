// Stand-in for the Unity engine: a game object that holds components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string name;
		private List<Component> components_ = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		// Unity と同じく MonoBehaviour そのものは付かない (null)
		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, T here must have a public parameterless constructor.
			if (typeof(T) == typeof(MonoBehaviour)) return null;
			T c = new T();
			c.gameObject = this;
			components_.Add(c);
			return c;
		}
	}
}
