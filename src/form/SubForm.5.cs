using bririlin.unity.ui;
using main;

namespace form
{
	//****************************************************************
	//   サブフォーム：最初のコミットに描画のないウィンドウ
	//****************************************************************
	public partial class SubForm : MyFormBase
	{
		private void _draw4(Graphics g)
		{
			apdat_.DrawWindow(g, 200, 100, 0, "");
		}

		private bool Update2()
		{
			if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK)) return Pop();
			return true;
		}
	}
}
