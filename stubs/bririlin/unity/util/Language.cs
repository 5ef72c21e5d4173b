// Stand-in for the maker's framework (bririlin): the language setting (KAITEN_LANG, default ja-JP; no translation table).
using System;

namespace bririlin.unity.util
{
	public class Language
	{
		public static string GetLanguageCode()
		{
			string code = Environment.GetEnvironmentVariable("KAITEN_LANG");
			return string.IsNullOrEmpty(code) ? "ja-JP" : code;
		}

		public static bool Japanese()
		{
			return GetLanguageCode().StartsWith("ja");
		}

		public static bool English()
		{
			return GetLanguageCode().StartsWith("en");
		}

		// 翻訳表は無いのでそのまま返す
		public static string TranslateText(string text, bool b)
		{
			return text;
		}
	}
}
