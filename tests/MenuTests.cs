// メインメニューとサブメニューが項目の名のウィンドウを開くこと、終了の確認
using bririlin.unity.form;
using form;
using Xunit;

namespace tests
{
	/// <summary>
	/// ウィンドウのテストで使う手順（ゲーム画面からメニューをたどる、ウィンドウを積む）
	/// </summary>
	static class Win
	{
		/// <summary>
		/// ゲーム画面でメニューを開き、各段で rows[i] 回下へ動かして決定する
		/// </summary>
		public static SubForm Menu(Game g, params int[] rows)
		{
			// Menu(g, 2, 4) opens the main menu, presses down twice and Enter, then down four
			// times and Enter. Each level is counted from its first row.
			g.Press(Game.SOFT1);
			foreach (int row in rows)
			{
				for (int i = 0; i < row; i++) g.Press(Game.DOWN);
				g.Press(Game.ENTER);
			}
			// Null when the form on top after the last Enter is not a SubForm.
			return g.Top() as SubForm;
		}

		/// <summary>
		/// 最前面にウィンドウを積んで1フレーム描く
		/// </summary>
		public static T Push<T>(Game g, T form) where T : FormBase
		{
			// Pushing the form directly bypasses the menus; the frame draws it before the screen
			// is read.
			FormManager.GetInstance().Push(form);
			g.Frames(1);
			return form;
		}
	}

	public class MenuTests
	{
		/// <summary>
		/// The plain numbers are expected types that have no named constant.
		/// </summary>
		[Theory]
		[InlineData(new[] { 0 }, 19)]                                   // 建設
		[InlineData(new[] { 1 }, SubForm.TYPE_AREA_TOP2)]              // エリア
		[InlineData(new[] { 2, 0 }, SubForm.TYPE_AREA_TOP)]            // 経営→エリア
		[InlineData(new[] { 2, 1 }, SubForm.TYPE_SKILL_BUY_TOP)]       // 経営→ショップ
		[InlineData(new[] { 2, 3 }, SubForm.TYPE_CLERK_MANAGER)]       // 経営→店員
		[InlineData(new[] { 2, 4 }, SubForm.TYPE_ADVERTISE)]           // 経営→宣伝
		[InlineData(new[] { 3, 0 }, 22)]                               // 情報→スコア
		[InlineData(new[] { 3, 1 }, SubForm.TYPE_TENANT_INCOME)]       // 情報→売上
		[InlineData(new[] { 3, 2 }, SubForm.TYPE_SPFLOOR_DICTIONARY)]  // 情報→極フロア図鑑
		[InlineData(new[] { 3, 3 }, SubForm.TYPE_TENANT_ALL)]          // 情報→テナント一覧
		[InlineData(new[] { 3, 4 }, SubForm.TYPE_CUSTOMER_LIST)]       // 情報→お客様一覧
		[InlineData(new[] { 4, 0 }, 12)]                               // システム→セーブ
		[InlineData(new[] { 4, 1 }, 10)]                               // システム→設定
		[InlineData(new[] { 4, 2 }, 11)]                               // システム→遊び方
		public void MenuItemOpensItsWindowAndTheMenusClose(int[] rows, int type)
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, rows);
				// Some items show a talk first, and CloseTalks dismisses it before the window type
				// is checked.
				SubForm sf = g.CloseTalks().Top() as SubForm;
				Assert.NotNull(sf);
				Assert.Equal(type, sf.type_);
				FormManager fm = FormManager.GetInstance();
				// No form left in the stack may still be a menu, so opening an item must close
				// both menu levels.
				for (int i = 0; i < fm.GetFormCount(); i++)
				{
					Assert.False(fm.GetForm(i) is SubForm s && s.IsMenu());
				}
			}
		}

		[Fact]
		public void RankUpItemShowsTheConditionsWhileWatchedElseATalk()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// With the watch flag off, the item opens a talk (type 0) that leads to type 5;
				// setting the flag before Enter then gives the rank-up conditions window.
				data_melrolix.PlayerData.GetInstance().flg_nextRankWatch = false;
				Assert.Equal(0, Win.Menu(g, 2, 2).type_);
				while (((SubForm)g.Top()).type_ == 0) g.Press(Game.ENTER);
				Assert.Equal(5, ((SubForm)g.Top()).type_);
				data_melrolix.PlayerData.GetInstance().flg_nextRankWatch = true;
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_MONTH_RANKUP, ((SubForm)g.Top()).type_);
			}
		}

		[Fact]
		public void BackClosesOnlyTheSubMenuThenTheMainMenu()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// Row 3 opens submenu type 7. The first back returns to main menu type 3, and the
				// second returns to the game screen.
				Assert.Equal(7, Win.Menu(g, 3).type_);
				g.Press(Game.SOFT2);
				Assert.Equal(3, ((SubForm)g.Top()).type_);
				g.Press(Game.SOFT2);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void QuitAsksThenNoKeepsTheFormsAndYesEndsThemAll()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm dialog = Win.Menu(g, 4, 4);
				Assert.Equal(1, dialog.type_);
				Assert.Contains("ゲームを終了します", g.Screen());
				// Declining leaves three forms stacked, with the system menu (type 8) on top.
				g.Press(Game.ENTER);   // いいえ が初期選択
				Assert.Equal(8, ((SubForm)g.Top()).type_);
				Assert.Equal(3, FormManager.GetInstance().GetFormCount());

				// Enter on the quit row reopens the dialog, and UP then Enter chooses yes, which
				// removes every form.
				g.Press(Game.ENTER).Press(Game.UP).Press(Game.ENTER);
				Assert.Equal(0, FormManager.GetInstance().GetFormCount());
			}
		}
	}
}
