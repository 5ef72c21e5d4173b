// Stand-in for the maker's framework (bririlin): a sprite sheet (a blank placeholder of a given size).
namespace bririlin.unity.ui
{
	public class Seb
	{
		private int width_;
		private int height_;
		private int frame_;

		public Seb(int w, int h)
		{
			width_ = w;
			height_ = h;
		}

		// アニメーションを 1 コマ進める
		public void Frame()
		{
			frame_++;
		}

		// {?, 画像番号, 元x, 元y, 幅, 高さ, ずらしx, ずらしy}
		public int[] GetSprite(int a, int b)
		{
			return new int[] { 0, 0, 0, 0, width_, height_, 0, 0 };
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int opt)
		{
		}

		public void Draw(Graphics g, float x, float y, Image[] img, int opt)
		{
		}
	}
}
