// Stand-in for the maker's framework (bririlin): the DoJa-style application that runs the frames.
using System;
using bririlin.unity.form;

namespace bririlin.unity.ui
{
	public abstract class IApplication
	{
		private static IApplication current_;

		private Graphics graphics_ = new Graphics(240, 240);
		private int orientation_ = 0;   // 端末の向き (縦)
		private int requested_ = 0;     // SetOrientation で頼まれた向き (-1 は固定しない)

		protected IApplication()
		{
			current_ = this;
		}

		public static IApplication GetCurrentApp()
		{
			return current_;
		}

		// ゲーム側の起動クラスが上書きする
		public virtual void Start()
		{
		}

		public bool Focus()
		{
			return true;
		}

		public int GetOrientation()
		{
			return orientation_;
		}

		public void SetOrientation(int o)
		{
			requested_ = o;
			Console.WriteLine("[orientation] " + o);
		}

		public Graphics GetGraphics()
		{
			return graphics_;
		}

		// 1 フレーム: キー確定, 最前面フォームの更新, 全フォームの描画, コルーチンを 1 歩
		public virtual void Frame()
		{
			Canvas.GetInstance().DecideKeyState();
			FormManagerBase fm = FormManagerBase.instance_;
			if (fm != null)
			{
				fm.framePushed_.Clear();
				FormBase top = fm.GetTopForm();
				if (top != null) top.Update();
				fm.DrawAllForms();
			}
			UnityEngine.MonoBehaviour.StepCoroutines();
		}
	}
}
