/*
 * One walker: each Update sways it left and right and counts life_ down. At 0 it frees its slot,
 * marks its customer as out of the store, and clears the camera's hold on it.
 */
using data_melrolix;

namespace game_melrolix
{
	/// <summary>
	/// 店内を歩く人
	/// </summary>
	public class Human_K
	{
		public const int LIFE = 200;
		public int flg_exist;
		public Vector3D screen_pos = new Vector3D();
		public Vector3D pos = new Vector3D();
		public Customer c_data;
		public int id;
		public int clerk_id;
		public bool flg_hitCursor;
		internal int life_;

		/// <summary>
		/// 少しずつ歩き、時間がたつと帰る
		/// </summary>
		public void Update()
		{
			if (flg_exist == 0) return;
			// The direction flips whenever life_/40 changes parity. With life_ 200 the first step
			// is -1 (200/40 = 5, which is odd), then +1 from 199 down to 160.
			screen_pos.x += (life_ / 40 % 2 == 0) ? 1 : -1;
			life_--;
			if (life_ <= 0)
			{
				flg_exist = 0;
				c_data.flg_inDepart = false;
				c_data = null;
				// 帰った人はもう見られない
				if (Camera.GetInstance().scope_obj == this) Camera.GetInstance().scope_obj = null;
			}
		}
	}
}
