using data_melrolix;

namespace game_melrolix
{
	/// <summary>
	/// 店内を歩く人の管理
	/// </summary>
	public class HumanManager
	{
		public static int HUMAN_NUM = 16;
		private static HumanManager instance;
		public Human_K[] human_k;

		private HumanManager()
		{
			human_k = new Human_K[HUMAN_NUM];
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				human_k[i] = new Human_K();
				human_k[i].id = i;
			}
		}

		public static HumanManager GetInstance()
		{
			if (instance == null) instance = new HumanManager();
			return instance;
		}

		public int GetActiveHumanNum()
		{
			int num = 0;
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				if (human_k[i].flg_exist != 0) num++;
			}
			return num;
		}

		/// <summary>
		/// 客をテナントの前に出す（空きがなければ出さない）
		/// </summary>
		public void Appear(Customer c_data, Vector3D screen_pos)
		{
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				Human_K h = human_k[i];
				if (h.flg_exist != 0) continue;
				h.flg_exist = 1;
				h.c_data = c_data;
				h.clerk_id = c_data.regular_info == 2 ? c_data.id_ % main.AppData.GetInstance().clerk.Length : 0;
				// テナントの前のあたりに出る
				h.screen_pos.Set(screen_pos.x + GameUtil.Random(129) - 64, screen_pos.y, 0);
				h.pos.Set(h.screen_pos);
				h.life_ = Human_K.LIFE;
				c_data.flg_inDepart = true;
				return;
			}
		}

		public void Update()
		{
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				human_k[i].Update();
			}
		}

		/// <summary>
		/// 全員を帰す
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				human_k[i].life_ = 1;
				human_k[i].Update();
			}
		}
	}
}
