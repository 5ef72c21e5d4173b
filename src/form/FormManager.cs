/*
 * Keeps one lazily created form manager and can write the current frame's drawn texts to text
 * files, one file per table entry.
 */
using System.IO;
using bririlin.unity.form;
using surface;

namespace form
{
	/// <summary>
	/// フォームマネージャ
	/// </summary>
	public class FormManager : FormManagerBase
	{
		private static FormManager instance;

		public static FormManager GetInstance()
		{
			if (instance == null) instance = new FormManager();
			return instance;
		}

		/// <summary>
		/// 今の画面をキャプチャ用フォルダに書き出し、ファイル名を返す（描いた文字を書き出す）
		/// </summary>
		public void Capture(GameView view, string[] tables, OnCaptureCompleted cb, bool cutItOut, bool b2)
		{
			string dir = UnityEngine.Application.persistentDataPath;
			// Only the part of persistentDataPath before "/Android" is kept, with "/welmelia/"
			// appended. If the path has no "/Android", IndexOf returns -1 and Substring throws.
			dir = dir.Substring(0, dir.IndexOf("/Android")) + "/welmelia/";
			Directory.CreateDirectory(dir);
			string[] files = new string[tables.Length];
			for (int i = 0; i < tables.Length; i++)
			{
				// "幅:高さ,名前"
				files[i] = tables[i].Substring(tables[i].IndexOf(',') + 1) + ".txt";
				File.WriteAllLines(dir + files[i], bririlin.unity.ui.IApplication.GetCurrentApp().GetGraphics().GetTexts());
			}
			if (cb != null) cb(files);
		}
	}
}
