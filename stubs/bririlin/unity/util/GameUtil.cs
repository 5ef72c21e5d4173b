// Stand-in for the maker's framework (bririlin): the rectangle hit test.
namespace bririlin.unity.util
{
	public class GameUtil
	{
		// 各矩形は x..x+w, y-h..y (y は下端)
		public static bool ChRectHitRect(float x1, float y1, int w1, int h1, float x2, float y2, int w2, int h2)
		{
			return x1 < x2 + w2 && x2 < x1 + w1 && y1 - h1 < y2 && y2 - h2 < y1;
		}
	}
}
