/*
 * Moves one effect from its start point over END_TIME frames after an initial wait, keeping pos as
 * the offset reached so far.
 */
namespace game_melrolix
{
	/// <summary>
	/// 花火などのエフェクト（pos は 1/10000 ピクセル単位の移動量）
	/// </summary>
	public class EffectObj
	{
		public bool flg_exist;
		public int wait;
		public int ef_id;
		public int time;
		public int END_TIME;
		public int[] START_POS = new int[2];
		public int[] pos = new int[2];
		private int img_;
		private int[] dis_ = new int[2];

		/// <summary>
		/// 画像, 種類, 移動量X, 移動量Y(旧), 移動量Y, 終了時間, 待ち, 予備, 開始X, 開始Y
		/// </summary>
		public void SetInitData(int imgId, int efId, int a, int b, int c, int d, int e, int f, int x, int y)
		{
			img_ = imgId;
			ef_id = efId;
			dis_[0] = a;
			dis_[1] = c;
			END_TIME = d;
			wait = e;
			START_POS[0] = x;
			START_POS[1] = y;
			pos[0] = 0;
			pos[1] = 0;
			time = 0;
			flg_exist = true;
		}

		public void Update()
		{
			if (!flg_exist) return;
			if (wait > 0)
			{
				wait--;
				return;
			}
			time++;
			if (END_TIME > 0)
			{
				// The offset grows linearly: with dis_[0] 300 and END_TIME 10, time 4 gives pos[0]
				// 120. The long cast keeps dis * time from overflowing int.
				pos[0] = (int)((long)dis_[0] * time / END_TIME);
				pos[1] = (int)((long)dis_[1] * time / END_TIME);
			}
			// If END_TIME is 0 or less, the effect ends on its first counted frame with pos still
			// 0.
			if (time >= END_TIME) flg_exist = false;
		}
	}
}
