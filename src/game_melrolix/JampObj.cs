/*
 * Produces a repeating hop in py. It rises from base_ to base_ + height_ over time_ frames, falls
 * back over another time_ frames, then rests for wait_ frames. Serialize and Deserialize write and
 * read the parameters, the counter and py in the same order.
 */
using java.io;
using bririlin.unity.util;

namespace game_melrolix
{
	/// <summary>
	/// ジャンプの動き（py は 1/10000 ピクセル単位の高さ）
	/// </summary>
	public class JampObj
	{
		public int py;
		private int base_;
		private int height_;
		private int time_;
		private int wait_;
		private int cnt_;

		public JampObj()
		{
		}

		public JampObj(int a, int b, int c, int d)
		{
			SetInitData(a, b, c, d);
		}

		/// <summary>
		/// 高さ a から b まで c フレームで跳び、c フレームで戻り、d フレーム待つ
		/// </summary>
		public void SetInitData(int a, int b, int c, int d)
		{
			base_ = a;
			height_ = b;
			time_ = c;
			wait_ = d;
			cnt_ = 0;
			py = a;
		}

		/// <summary>
		/// 1フレーム進める。着地したらtrue
		/// </summary>
		public bool Update()
		{
			int cycle = time_ * 2 + wait_;
			// A cycle length of zero or less leaves py and cnt_ untouched.
			if (cycle <= 0) return false;
			cnt_ = (cnt_ + 1) % cycle;
			if (cnt_ < time_ * 2)
			{
				// A parabola that is 0 at cnt_ 0 and at 2*time_, peaking at time_, with the
				// products in long. Example: base 0, height 100, time 10 gives 75 at cnt_ 5 and
				// 100 at cnt_ 10.
				py = base_ + (int)((long)height_ * cnt_ * (time_ * 2 - cnt_) / ((long)time_ * time_));
			}
			else
			{
				py = base_;
			}
			// With time 10 and wait 5 the cycle is 25, and true is returned when cnt_ reaches 20.
			return cnt_ == time_ * 2 % cycle;   // 待ちが0なら一周して0のとき着地
		}

		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteInt(os, base_);
			StreamUtil.WriteInt(os, height_);
			StreamUtil.WriteInt(os, time_);
			StreamUtil.WriteInt(os, wait_);
			StreamUtil.WriteInt(os, cnt_);
			StreamUtil.WriteInt(os, py);
		}

		public void Deserialize(InputStream s)
		{
			base_ = StreamUtil.ReadInt(s);
			height_ = StreamUtil.ReadInt(s);
			time_ = StreamUtil.ReadInt(s);
			wait_ = StreamUtil.ReadInt(s);
			cnt_ = StreamUtil.ReadInt(s);
			py = StreamUtil.ReadInt(s);
		}
	}
}
