// Stand-in for the Unity engine: a component that runs coroutines, one step a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		private static List<Coroutine> running_ = new List<Coroutine>();

		// 最初の yield まではすぐ走らせ、あとは IApplication.Frame() ごとに 1 歩
		public Coroutine StartCoroutine(IEnumerator e)
		{
			Coroutine c = new Coroutine(this, e);
			if (e.MoveNext()) running_.Add(c);
			return c;
		}

		// 走っているコルーチンを 1 歩進める (IApplication.Frame から)
		public static void StepCoroutines()
		{
			Coroutine[] list = running_.ToArray();
			for (int i = 0; i < list.Length; i++)
			{
				Coroutine c = list[i];
				bool dead = c.owner_.destroyed_ || (c.owner_.gameObject != null && c.owner_.gameObject.destroyed_);
				if (dead || !c.routine_.MoveNext()) running_.Remove(c);
			}
		}
	}
}
