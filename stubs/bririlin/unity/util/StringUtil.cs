// Stand-in for the maker's framework (bririlin): string helpers.
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;

namespace bririlin.unity.util
{
	public class StringUtil
	{
		// 足りない分を左に空白で埋める
		public static string FormatString(string s, int len)
		{
			return FormatString(s, len, ' ');
		}

		// 足りない分を左に pad で埋める
		public static string FormatString(string s, int len, char pad)
		{
			return s.PadLeft(len, pad);
		}

		// arg をタブで分け、"<i>" を i 番目に置き換える
		public static string Replace(string text, string arg)
		{
			if (arg == null) return text;
			string[] parts = arg.Split('\t');
			for (int i = 0; i < parts.Length; i++)
			{
				text = text.Replace("<" + i + ">", parts[i]);
			}
			return text;
		}

		public static string Replace(string text, string oldStr, string newStr)
		{
			return text.Replace(oldStr, newStr);
		}

		// 空の欄も残す
		public static string[] Split(string s, string sep)
		{
			return s.Split(sep);
		}

		// エントリの UTF-8 テキストを行に分ける (空行は飛ばす)
		public static string[] LoadStringArray(JarInflater jar, string entry)
		{
			java.io.InputStream s = jar.GetInputStream(entry);
			string text = Encoding.UTF8.GetString(StreamUtil.Read(s));
			s.Close();
			List<string> lines = new List<string>();
			foreach (string line in text.Replace("\r", "").Split('\n'))
			{
				if (line.Length > 0) lines.Add(line);
			}
			return lines.ToArray();
		}
	}
}
