/*
 * Plain data for one touch effect, filled by GameView.AddEffect and queued in TouchEffectManager.
 */
using bririlin.unity.surface;

namespace surface
{
	/// <summary>
	/// タッチした所のエフェクト
	/// </summary>
	public class TouchEffect
	{
		public float vx_;
		public int type_;
		public int x_;
		public int y_;
		public int frame_;
		public TouchComponent component_;
		public GameView view_;
	}
}
