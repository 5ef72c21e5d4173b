/*
 * Constructing this stores the shared GameView and a new GamePad in static fields, replacing any
 * earlier pad.
 */
using bririlin.unity.surface;

namespace surface
{
	/// <summary>
	/// ゲームのビューとパッドを持つサーフェス管理
	/// </summary>
	public class SurfaceManager : SurfaceManagerBase
	{
		public static GameView view_;
		public static GamePad gpad_;

		public SurfaceManager()
		{
			view_ = GameView.GetInstance();
			gpad_ = new GamePad();
		}
	}
}
