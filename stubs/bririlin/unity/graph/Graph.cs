// Stand-in for the maker's framework (bririlin): easing curves.
namespace bririlin.unity.graph
{
	public class Graph
	{
		// from から to へ duration で直線に動く (範囲外は端の値)
		public static int Easing(int from, int to, int duration, int t, int type)
		{
			if (t <= 0) return from;
			if (t >= duration) return to;
			return from + (to - from) * t / duration;
		}
	}
}
