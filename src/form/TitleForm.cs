/*
 * Runs the title screen: it draws the title and a blinking prompt, and on Enter or soft key 2
 * either starts a new game or, when a normal or backup save exists, pushes a save/load submenu.
 * menu_ is read and cleared by the first Update that finds it set. Loading or a new game then
 * switches to apdat_.frmTest_.
 */
using bririlin.common.cfg;
using bririlin.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// タイトル画面
	/// </summary>
	public class TitleForm : MyFormBase
	{
		public ResourceManager resTitle_;
		private SubForm menu_;

		public TitleForm() : base(1)
		{
		}

		public override bool Init()
		{
			base.Init();
			menu_ = null;
			SetSoftLabel(AppData.softLabels_[2], AppData.softLabels_[0], null, null);
			apdat_.SetBgmVolume();
			apdat_.PlayBgm(0);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (menu_ != null)
			{
				// セーブ&ロードメニューの結果 0:続き 1:バックアップ 2:はじめから
				int res = menu_.result_;
				menu_ = null;
				// Results 0 and 1 both load, with 1 choosing the backup. A load exception is
				// logged and shown as a pushed message instead of changing form, and any other
				// result just stays on the title.
				if (res == 0 || res == 1)
				{
					try
					{
						apdat_.LoadGame(res == 1);
					}
					catch (System.Exception e)
					{
						bririlin.unity.util.Log.Info(e);
						return Push("ロードに失敗しました");
					}
					return formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
				}
				if (res == 2) return StartNewGame();
				return true;
			}
			if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || apdat_.IsPushSoftLabel(2))
			{
				if (apdat_.HasGame(false) || apdat_.HasGame(true))
				{
					menu_ = new SubForm(18);
					return Push(menu_);
				}
				return StartNewGame();
			}
			return true;
		}

		private bool StartNewGame()
		{
			apdat_.NewGame();
			return formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(11, 180, 255));
			g.FillRect(0, 0, 240, 240);
			if (resTitle_ != null) g.DrawImage(resTitle_.img[0], 0, 0);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(LT("開店デパート日記") + (Config.TRIAL_VERSION ? " Lite" : string.Empty), 120, 90, 2);
			// The prompt shows for 14 of every 20 draws.
			if (draw_ % 20 < 14) g.DrawString("PRESS ENTER", 120, 170, 2);
			// A whole-screen touch area of id 2 is registered only while this form is on top, and
			// GameView.Tap turns a tap on it into an Enter key press.
			if (apdat_.IsTopForm(this)) surface.GameView.AddTouch(2);
		}
	}
}
