// Stand-in for the maker's framework (bririlin): text laid out in lines and shown a few characters a frame.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		private const int LINE_HEIGHT = 18;
		private const int CHARS_PER_FRAME = 3;

		private static Font font_ = new Font();

		private int width_;
		private int height_;
		private List<string> units_ = new List<string>(); // 1 文字ずつ; "\n" は改行
		private int shown_;

		public TextLayout(int width, int height)
		{
			width_ = width;
			height_ = height;
		}

		// 文字列を置く (まだ何も見せない)
		public void SetText(string text)
		{
			units_ = Units(text);
			shown_ = 0;
		}

		public void Frame()
		{
			shown_ += CHARS_PER_FRAME;
			if (shown_ > units_.Count) shown_ = units_.Count;
		}

		public void Flush()
		{
			shown_ = units_.Count;
		}

		public bool IsEnd()
		{
			return shown_ >= units_.Count;
		}

		public void Draw(Graphics g, int x, int y)
		{
			Draw(g, x, y, 0);
		}

		// 見せた分を描く; 枠 (y..y+height) の外に出た行は描かない
		public void Draw(Graphics g, int x, int y, int scrollY)
		{
			List<string> lines = Lines(units_, shown_, width_);
			for (int i = 0; i < lines.Count; i++)
			{
				int ly = y + LINE_HEIGHT * i - scrollY;
				if (ly < y || ly >= y + height_) continue;
				g.DrawString(lines[i], x, ly);
			}
		}

		// 全行を (12 + lineSpace) px おきに color で描く
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int flags)
		{
			List<string> units = Units(text);
			List<string> lines = Lines(units, units.Count, w);
			g.SetColor(color);
			for (int i = 0; i < lines.Count; i++)
			{
				g.DrawString(lines[i], x, y + (12 + lineSpace) * i);
			}
		}

		// "<br>" と "\n" を改行に、他は 1 文字ずつに分ける
		private static List<string> Units(string text)
		{
			List<string> units = new List<string>();
			if (text == null) return units;
			for (int i = 0; i < text.Length; i++)
			{
				if (string.CompareOrdinal(text, i, "<br>", 0, 4) == 0)
				{
					units.Add("\n");
					i += 3;
				}
				else if (text[i] == '\r')
				{
				}
				else
				{
					units.Add(text[i].ToString());
				}
			}
			return units;
		}

		// 先頭から count 個を幅 width の行に並べる
		private static List<string> Lines(List<string> units, int count, int width)
		{
			List<string> lines = new List<string>();
			string line = "";
			int lineWidth = 0;
			for (int i = 0; i < count; i++)
			{
				string u = units[i];
				if (u == "\n")
				{
					lines.Add(line);
					line = "";
					lineWidth = 0;
					continue;
				}
				int w = font_.StringWidth(u);
				if (lineWidth + w > width && line.Length > 0)
				{
					lines.Add(line);
					line = "";
					lineWidth = 0;
				}
				line += u;
				lineWidth += w;
			}
			if (line.Length > 0) lines.Add(line);
			return lines;
		}
	}
}
