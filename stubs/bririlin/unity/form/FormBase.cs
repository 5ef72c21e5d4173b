// Stand-in for the maker's framework (bririlin): a form, one screen or window on the form stack.
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormBase
	{
		private int id_;
		private string[] softLabels_ = new string[4];

		public FormBase(int id)
		{
			id_ = id;
		}

		public int GetId()
		{
			return id_;
		}

		public virtual bool Init()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual void Draw(Graphics g)
		{
		}

		public virtual bool Resume()
		{
			return true;
		}

		public virtual bool Finish()
		{
			return true;
		}

		public virtual int GetTouchValue(int type, int index)
		{
			return 0;
		}

		public virtual void SetTouchValue(int type, int value)
		{
		}

		// フォームを最前面に積む
		public bool Push(FormBase form)
		{
			return FormManagerBase.instance_.Push(form);
		}

		// このフォームをスタックから外す
		public bool Pop()
		{
			return FormManagerBase.instance_.Remove(this);
		}

		// ソフトキーのラベル (左, 右, 左2, 右2)
		public void SetSoftLabel(string left, string right, string left2, string right2)
		{
			softLabels_[0] = left;
			softLabels_[1] = right;
			softLabels_[2] = left2;
			softLabels_[3] = right2;
		}

		// 0 左, 1 右
		public string GetSoftLabel(int i)
		{
			return softLabels_[i];
		}
	}
}
