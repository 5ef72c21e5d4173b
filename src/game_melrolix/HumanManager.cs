/*
 * Keeps a fixed pool of HUMAN_NUM walkers created once by GetInstance and reuses free slots.
 * Appear fills the first slot with flg_exist 0, and Update steps every slot. Leave and Clear set
 * life to 1 and update once, so Human_K.Update frees the slot immediately.
 */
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
		/// 客をテナントの前に、店員を置いた所に出す（空きがなければ出さない）
		/// </summary>
		public void Appear(Customer c_data, Vector3D screen_pos)
		{
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				Human_K h = human_k[i];
				if (h.flg_exist != 0) continue;
				// regular_info 2 marks a clerk. The clerk image index is the customer id modulo
				// the clerk count, so id 7 with 3 clerks gives 2.
				bool clerk = c_data.regular_info == 2;
				h.flg_exist = 1;
				h.c_data = c_data;
				h.clerk_id = clerk ? c_data.id_ % main.AppData.GetInstance().clerk.Length : 0;
				// 客はテナントの前のあたりに出て、時間がたつと帰る。店員はその場にいて帰らない
				h.screen_pos.Set(screen_pos.x + (clerk ? 0 : GameUtil.Random(129) - 64), screen_pos.y, 0);
				h.pos.Set(h.screen_pos);
				h.life_ = clerk ? int.MaxValue : Human_K.LIFE;
				c_data.flg_inDepart = true;
				// Only the first free slot is used; with all slots busy, nothing is placed and
				// flg_inDepart is left unchanged.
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
		/// その人を帰す
		/// </summary>
		public void Leave(Customer c_data)
		{
			for (int i = 0; i < HUMAN_NUM; i++)
			{
				// Every slot holding this customer is freed, not just the first.
				if (human_k[i].flg_exist == 0 || human_k[i].c_data != c_data) continue;
				human_k[i].life_ = 1;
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
