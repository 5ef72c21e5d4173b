// Stand-in for the maker's framework (bririlin): the form stack.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormManagerBase
	{
		public delegate void OnCaptureCompleted(string[] files);

		protected internal static FormManagerBase instance_;

		private List<FormBase> forms_ = new List<FormBase>(); // [0] が一番下
		internal List<FormBase> framePushed_ = new List<FormBase>(); // このフレームに積んだフォーム
		private int targetFps_;
		private Graphics graphics_; // アプリが無いときの画面

		public FormManagerBase()
		{
			instance_ = this;
		}

		public FormBase GetTopForm()
		{
			return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
		}

		public FormBase GetForm(int index)
		{
			if (index < 0 || index >= forms_.Count) return null;
			return forms_[index];
		}

		public int GetFormCount()
		{
			return forms_.Count;
		}

		// 積んで初期化する。同じフレームに積んだものは積んだ順に見せる (後のものはその下へ)
		public bool Push(FormBase form)
		{
			int index = forms_.Count;
			foreach (FormBase f in framePushed_)
			{
				int i = forms_.IndexOf(f);
				if (i >= 0 && i < index) index = i;
			}
			forms_.Insert(index, form);
			framePushed_.Add(form);
			form.Init();
			return true;
		}

		// 最前面を外して終了し、次の最前面を復帰させる
		public bool Pop()
		{
			if (forms_.Count == 0) return false;
			FormBase top = forms_[forms_.Count - 1];
			forms_.RemoveAt(forms_.Count - 1);
			top.Finish();
			FormBase next = GetTopForm();
			if (next != null) next.Resume();
			return true;
		}

		// 指定のフォームを外す (FormBase.Pop)
		internal bool Remove(FormBase form)
		{
			int index = forms_.IndexOf(form);
			if (index < 0) return false;
			bool wasTop = index == forms_.Count - 1;
			forms_.RemoveAt(index);
			form.Finish();
			if (wasTop)
			{
				FormBase next = GetTopForm();
				if (next != null) next.Resume();
			}
			return true;
		}

		// 一番下のフォームを差し替え、その上のフォームはすべて外す
		public bool ChangeCurrentForm(FormBase form, bool b)
		{
			while (forms_.Count > 1)
			{
				FormBase top = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				top.Finish();
			}
			if (forms_.Count == 1 && forms_[0] == form)
			{
				form.Resume();
				return true;
			}
			if (forms_.Count == 1)
			{
				FormBase bottom = forms_[0];
				forms_.RemoveAt(0);
				bottom.Finish();
			}
			forms_.Add(form);
			form.Init();
			return true;
		}

		public bool RemoveAllForms()
		{
			while (forms_.Count > 0)
			{
				FormBase top = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				top.Finish();
			}
			return true;
		}

		// 画面を消して下から順に全フォームを描き、最前面のソフトキーを描く
		public void DrawAllForms()
		{
			Graphics g = GetScreenGraphics();
			g.Clear();
			FormBase[] forms = forms_.ToArray();
			for (int i = 0; i < forms.Length; i++)
			{
				forms[i].Draw(g);
			}
			FormBase top = GetTopForm();
			if (top != null)
			{
				g.SetOrigin(0, 0);
				g.ClearClip();
				Font font = g.GetFont();
				string left = top.GetSoftLabel(0);
				string right = top.GetSoftLabel(1);
				if (!string.IsNullOrEmpty(left)) g.DrawString(left, 2, 244);
				if (!string.IsNullOrEmpty(right)) g.DrawString(right, 238 - font.StringWidth(right), 244);
			}
		}

		public void SetTargetFps(int fps)
		{
			targetFps_ = fps;
		}

		private Graphics GetScreenGraphics()
		{
			IApplication app = IApplication.GetCurrentApp();
			if (app != null) return app.GetGraphics();
			if (graphics_ == null) graphics_ = new Graphics(240, 240);
			return graphics_;
		}
	}
}
