/// <summary>
/// ゲームのビルド定数
/// </summary>
public static class GameDefines
{
	/// <summary>
	/// These are plain static fields, not constants, so any code can change them at run time.
	/// IsForeign is an int.
	/// </summary>
	public static int IsForeign = 1;
	public static bool ISForShenHe = false;
	public static bool ADMOB_ENABLE = true;
	public static bool B_NeedCallSDKQuit = false;
	public static string URL_SITE = "https://minatogames.example/kaiten/";
}
