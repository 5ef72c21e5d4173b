// Stand-in for the maker's framework (bririlin): the build flags.
namespace bririlin.common.cfg
{
	public class Config
	{
		public static bool PRINT = false;         // ログ出力
		public static bool DEBUG_CMD = false;     // デバッグ用キー操作
		public static bool TRIAL_VERSION = true;  // お試し版
		public static bool SHOW_DEBUG = false;    // デバッグ表示 (実行中に切り替わる)
	}
}
