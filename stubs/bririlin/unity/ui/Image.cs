// Stand-in for the maker's framework (bririlin): an image (a blank placeholder of a given size).
namespace bririlin.unity.ui
{
	public class Image
	{
		public int width_;
		public int height_;

		public Image(int w, int h)
		{
			width_ = w;
			height_ = h;
		}
	}
}
