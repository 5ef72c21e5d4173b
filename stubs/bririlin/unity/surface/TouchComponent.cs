// Stand-in for the maker's framework (bririlin): a touch area registered for a frame.
namespace bririlin.unity.surface
{
	public class TouchComponent
	{
		public int id;
		public int value;
		public int paintX;
		public int paintY;
		public int paintFrame;
		public int x;
		public int y;
		public int w;
		public int h;
		public TouchOption option;
	}
}
