// Stand-in for the maker's framework (bririlin): the renderer; it records the texts drawn in the frame.
using System.Collections.Generic;
using System.Linq;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		private class Text
		{
			public string text;
			public float x;
			public float y;
		}

		private static bool autoTextLayout_;
		private static Font font_ = new Font();

		private int width_;
		private int height_;
		private int originX_;
		private int originY_;
		private int color_;
		private float[] clip_;  // {x, y, w, h} 画面座標; null はクリップ無し
		private Stack<float[]> clipStack_ = new Stack<float[]>();
		private List<Text> texts_ = new List<Text>();
		private int renderMode_;

		public Graphics(int w, int h)
		{
			width_ = w;
			height_ = h;
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r << 16) | (g << 8) | b;
		}

		public static void SetAutoTextLayout(bool on)
		{
			autoTextLayout_ = on;
		}

		// 記録・原点・クリップを消す (フレームの始め)
		public void Clear()
		{
			texts_.Clear();
			originX_ = 0;
			originY_ = 0;
			clip_ = null;
			clipStack_.Clear();
		}

		// 記録した文字列 (上から下、左から右)
		public string[] GetTexts()
		{
			return texts_.OrderBy(t => t.y).ThenBy(t => t.x).Select(t => t.text).ToArray();
		}

		public Font GetFont()
		{
			return font_;
		}

		public Font GetFont(string name)
		{
			return font_;
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetColor(int r, int g, int b)
		{
			color_ = GetColorOfRGB(r, g, b);
		}

		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public void FillRect(int x, int y, int w, int h)
		{
		}

		public void DrawRect(int x, int y, int w, int h)
		{
		}

		public void DrawLine(int x1, int y1, int x2, int y2, int width)
		{
		}

		public void DrawString(string s, float x, float y)
		{
			DrawString(s, x, y, 0);
		}

		// anchor: 2 は x が中央, 4 は x が右端, それ以外は左端
		public void DrawString(string s, float x, float y, int anchor)
		{
			if (s == null) return;
			if ((anchor & 2) != 0) x -= font_.StringWidth(s) / 2;
			else if ((anchor & 4) != 0) x -= font_.StringWidth(s);
			float px = x + originX_;
			float py = y + originY_;
			if (clip_ != null && (px < clip_[0] || py < clip_[1] || px >= clip_[0] + clip_[2] || py >= clip_[1] + clip_[3])) return;
			Text t = new Text();
			t.text = s;
			t.x = px;
			t.y = py;
			texts_.Add(t);
		}

		public void DrawString(long value, float x, float y, int anchor)
		{
			DrawString(value.ToString(), x, y, anchor);
		}

		public void DrawImage(Image img, float x, float y)
		{
		}

		public void DrawImage(Image img, float x, float y, int sx, int sy, int sw, int sh)
		{
		}

		// 今のクリップと重なる部分に絞る (push ならば前のクリップを積む)
		public void ClipRect(float x, float y, float w, float h, bool push)
		{
			if (push) clipStack_.Push(clip_);
			float[] r = new float[] { x + originX_, y + originY_, w, h };
			if (clip_ != null)
			{
				float x1 = System.Math.Max(r[0], clip_[0]);
				float y1 = System.Math.Max(r[1], clip_[1]);
				float x2 = System.Math.Min(r[0] + r[2], clip_[0] + clip_[2]);
				float y2 = System.Math.Min(r[1] + r[3], clip_[1] + clip_[3]);
				r = new float[] { x1, y1, System.Math.Max(0, x2 - x1), System.Math.Max(0, y2 - y1) };
			}
			clip_ = r;
		}

		public void PopClip()
		{
			clip_ = clipStack_.Count > 0 ? clipStack_.Pop() : null;
		}

		public void SetClip(int x, int y, int w, int h)
		{
			clip_ = new float[] { x + originX_, y + originY_, w, h };
		}

		public void ClearClip()
		{
			clip_ = null;
		}

		public void SetRenderMode()
		{
			renderMode_ = 0;
		}

		public void SetRenderMode(int mode, int a)
		{
			renderMode_ = mode;
		}

		public void SetRenderMode(int mode, int a, int b)
		{
			renderMode_ = mode;
		}
	}
}
