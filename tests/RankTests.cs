// ハイスコア（体験版の案内、2ページ、スコアの段階ごとの建物）
using bririlin.common.cfg;
using form;
using main;
using Xunit;

namespace tests
{
	public class RankTests
	{
		[Fact]
		public void HighScoreItemShowsTheTrialMessage()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// The test needs a trial build. There, system row 3 shows a talk (type 0), and two
				// Enters return to the system menu.
				Assert.True(Config.TRIAL_VERSION);
				SubForm talk = Win.Menu(g, 4, 3);
				Assert.Equal(0, talk.type_);
				g.Press(Game.ENTER);
				Assert.Contains("正式版でご利用頂けます!!", g.Screen());
				g.Press(Game.ENTER);
				Assert.Equal(8, ((SubForm)g.Top()).type_);   // システムメニューに戻る
			}
		}

		[Fact]
		public void RankFormTurnsItsTwoPagesAndBackCloses()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				AppData apdat = AppData.GetInstance();
				// lngs[0] and strs[0] feed page 1, and lngs[2] and strs[1] feed page 2. Numbers
				// get thousands separators, so 12345 shows as 12,345P and 67890 as 67,890万円.
				apdat.sysSave_.lngs[0] = 12345;
				apdat.sysSave_.strs[0] = "一番の店";
				apdat.sysSave_.lngs[2] = 67890;
				apdat.sysSave_.strs[1] = "お金持ちの店";
				Win.Push(g, new RankForm());
				Assert.Contains("ハイスコア 1/2", g.Screen());
				Assert.Contains("最高クリアポイント", g.Screen());
				Assert.Contains("一番の店", g.Screen());
				Assert.Contains("12,345P", g.Screen());
				g.Press(Game.RIGHT);
				Assert.Contains("ハイスコア 2/2", g.Screen());
				Assert.Contains("15年までの最高資金", g.Screen());
				Assert.Contains("お金持ちの店", g.Screen());
				Assert.Contains("67,890万円", g.Screen());
				// Paging wraps in both directions across the two pages.
				g.Press(Game.RIGHT);
				Assert.Contains("ハイスコア 1/2", g.Screen());
				g.Press(Game.LEFT);
				Assert.Contains("ハイスコア 2/2", g.Screen());
				g.Press(Game.SOFT2);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void BuildingsFollowTheScoreTier()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				AppData apdat = AppData.GetInstance();
				RankForm rank = Win.Push(g, new RankForm());
				// Each array is the expected content of the form's private building field for one
				// score tier.
				int[] none = { -1, 4, -1 }, low = { 17, 20, 1 }, middle = { 16, 21, 31 }, high = { 18, 22, 32 };
				// 1ページ目：クリアポイント（真ん中の段はない）
				foreach (var (score, buildings) in new[] { (0L, none), (20000L, low), (20001L, high), (99999999L, high) })
				{
					apdat.sysSave_.lngs[0] = score;
					// One frame passes after each score change before the field is read.
					g.Frames(1);
					Assert.Equal(buildings, Game.Get<int[]>(rank, "building"));
				}
				// 2ページ目：資金
				g.Press(Game.RIGHT);
				foreach (var (score, buildings) in new[] { (0L, none), (20000L, low), (20001L, middle), (100000L, middle), (100001L, high) })
				{
					apdat.sysSave_.lngs[2] = score;
					g.Frames(1);
					Assert.Equal(buildings, Game.Get<int[]>(rank, "building"));
				}
			}
		}
	}
}
