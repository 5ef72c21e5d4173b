/*
 * Prints the title and set text as one console line when Show is called.
 */
namespace form
{
	/// <summary>
	/// 端末のダイアログ（スタンドイン：出力する）
	/// </summary>
	public class Dialog
	{
		private string title_;
		private string text_;

		public Dialog(int type, string title)
		{
			title_ = title;
		}

		public void SetText(string text)
		{
			text_ = text;
		}

		public void Show()
		{
			System.Console.WriteLine("[dialog] " + title_ + ": " + text_);
		}
	}
}
