using System;

namespace game_melrolix
{
	/// <summary>
	/// ゲーム用の計算
	/// </summary>
	public static class GameUtil
	{
		private static Random random_ = new Random();

		/// <summary>
		/// 値を入力の範囲から出力の範囲へ変換する（clampで出力の範囲に収める）
		/// </summary>
		public static int RateConvert(int v, int inMin, int inMax, int outMin, int outMax, bool clamp)
		{
			if (inMax == inMin) return v < inMax ? outMin : outMax;
			int result = (int)(outMin + (long)(v - inMin) * (outMax - outMin) / (inMax - inMin));
			if (clamp) result = Math.Clamp(result, Math.Min(outMin, outMax), Math.Max(outMin, outMax));
			return result;
		}

		public static float RateConvert(float v, float inMin, float inMax, float outMin, float outMax, bool clamp)
		{
			if (inMax == inMin) return v < inMax ? outMin : outMax;
			float result = outMin + (v - inMin) * (outMax - outMin) / (inMax - inMin);
			if (clamp) result = Math.Clamp(result, Math.Min(outMin, outMax), Math.Max(outMin, outMax));
			return result;
		}

		/// <summary>
		/// (a, b) 方向の長さlenのベクトルのX成分
		/// </summary>
		public static float RateChA(float a, float b, float len)
		{
			float d = MathF.Sqrt(a * a + b * b);
			return d == 0 ? 0 : len * a / d;
		}

		/// <summary>
		/// (a, b) 方向の長さlenのベクトルのY成分
		/// </summary>
		public static float RateChB(float a, float b, float len)
		{
			float d = MathF.Sqrt(a * a + b * b);
			return d == 0 ? 0 : len * b / d;
		}

		/// <summary>
		/// time フレームで距離 dis を進み止まる初速（毎フレーム v += a; pos += v）
		/// </summary>
		public static float SetVStop(float dis, int time)
		{
			return 2 * dis / (time - 1);
		}

		/// <summary>
		/// time フレームで距離 dis を進み止まる加速度
		/// </summary>
		public static float SetAStop(float dis, int time)
		{
			return -2 * dis / (time * (time - 1));
		}

		/// <summary>
		/// 0〜n-1 の乱数
		/// </summary>
		public static int Random(int n)
		{
			return n <= 0 ? 0 : random_.Next(n);
		}

		/// <summary>
		/// テナントのパラメータを評価値（0〜999）にする
		/// </summary>
		public static int ConvertGameEva(int v)
		{
			return Math.Clamp(v, 0, 999);
		}
	}
}
