/*
 * Startup creates the surfaces and app data, then pushes the boot form. Each frame advances the
 * GameView touch state before running the base frame.
 */
using bririlin.unity.ui;
using form;
using surface;

namespace main
{
	/// <summary>
	/// アプリケーション：Unity側から呼ばれる開始クラス
	/// </summary>
	public class MainApp : IApplication
	{
		public override void Start()
		{
			new SurfaceManager();
			AppData.GetInstance();
			FormManager.GetInstance().Push(new BootForm());
		}

		public override void Frame()
		{
			GameView.GetInstance().NextFrame();
			base.Frame();
		}
	}
}
