// Stand-in for the maker's framework (bririlin): the options of a touch area (a builder).
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int flag_;
		public int ext_;
		public int[] margin_ = { 0, 0, 0, 0 };
		public int[] drag_;

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flag)
		{
			TouchOption o = new TouchOption();
			o.flag_ = flag;
			return o;
		}

		public static TouchOption Drag(int x, int y, int w, int h, int a, int b)
		{
			TouchOption o = new TouchOption();
			o.drag_ = new int[] { x, y, w, h, a, b };
			return o;
		}

		public TouchOption Margin(int l, int t, int r, int b)
		{
			margin_ = new int[] { l, t, r, b };
			return this;
		}

		public TouchOption ExtendValues(int v)
		{
			ext_ = v;
			return this;
		}

		public TouchOption Flag(int f)
		{
			flag_ |= f;
			return this;
		}
	}
}
