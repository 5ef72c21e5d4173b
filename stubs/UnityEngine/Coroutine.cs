// Stand-in for the Unity engine: a running coroutine.
using System.Collections;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner_;
		internal IEnumerator routine_;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			owner_ = owner;
			routine_ = routine;
		}
	}
}
