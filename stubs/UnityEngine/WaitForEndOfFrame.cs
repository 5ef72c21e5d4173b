// Stand-in for the Unity engine: "wait until the frame ends" (a coroutine waits one frame).
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, this class does not derive from YieldInstruction.
	/// </summary>
	public class WaitForEndOfFrame
	{
	}
}
