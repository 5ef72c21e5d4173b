namespace form
{
	/// <summary>
	/// フォームの番号と、端末のダイアログ（スタンドイン：出力する）
	/// </summary>
	public class Dialog
	{
		public const int BOX_TEST = 2;
		public const int BOX_ADDRESULT = SubForm.TYPE_TENANT_INFO;
		public const int BOX_DAY20_SCOPE1 = SubForm.TYPE_CUSTOMER_REGULAR_INFO;
		public const int BOX_DAY20_SCOPE1_CLERK = 68;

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
