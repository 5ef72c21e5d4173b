/*
 * Holds the single rival store's state. AppearFirst marks it present, sets all three evaluations
 * to 400 and strengths to 100, and posts a top-help message; ChExistNow reports whether
 * AppearFirst has run.
 */
namespace game_melrolix
{
	/// <summary>
	/// ライバル店
	/// </summary>
	public class Rival
	{
		private static Rival instance;
		public int[] eva_ = new int[3];
		public int[] strong_ = new int[3];
		public int decline_;
		public int[][] rival_share = { new int[3], new int[3] };
		private bool exist_;

		public static Rival GetInstance()
		{
			if (instance == null) instance = new Rival();
			return instance;
		}

		/// <summary>
		/// ライバル店が初めて出店する
		/// </summary>
		public void AppearFirst()
		{
			exist_ = true;
			for (int i = 0; i < eva_.Length; i++)
			{
				eva_[i] = 400;
				strong_[i] = 100;
			}
			main.AppData.GetInstance().frmTest_.Regist_topHelp("ライバル店が出店しました", 60);
		}

		public bool ChExistNow()
		{
			return exist_;
		}
	}
}
