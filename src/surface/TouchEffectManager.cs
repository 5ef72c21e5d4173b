/*
 * Holds one lazily created shared manager and its list of touch effects, which is pruned per view:
 * RemoveSurface deletes every effect whose view_ is the given view.
 */
using System.Collections.Generic;

namespace surface
{
	/// <summary>
	/// タッチエフェクトの管理
	/// </summary>
	public class TouchEffectManager
	{
		private static TouchEffectManager instance;
		internal List<TouchEffect> effects_ = new List<TouchEffect>();

		public static TouchEffectManager GetInstance()
		{
			if (instance == null) instance = new TouchEffectManager();
			return instance;
		}

		/// <summary>
		/// ビューのエフェクトを消す
		/// </summary>
		public void RemoveSurface(GameView v)
		{
			effects_.RemoveAll(e => e.view_ == v);
		}
	}
}
