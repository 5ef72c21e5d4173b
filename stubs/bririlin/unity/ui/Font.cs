// Stand-in for the maker's framework (bririlin): the font (6 px a half-width character, 12 px a full-width one).
namespace bririlin.unity.ui
{
	public class Font
	{
		public int StringWidth(string s)
		{
			if (s == null) return 0;
			int w = 0;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F)) w += 6; // ASCII と半角カナ
				else w += 12;
			}
			return w;
		}

		public float StringWidthF(string s)
		{
			return StringWidth(s);
		}
	}
}
