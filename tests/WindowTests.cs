// ダイアログと会話、遊び方、バザール通信、スコア、イベント、テナント発見
using data_melrolix;
using form;
using main;
using Xunit;

namespace tests
{
	public class WindowTests
	{
		internal static string LastVolume(Game g)
		{
			// Splits the captured output on '\n', keeps the last line that starts with "[sound]
			// volume" and trims trailing whitespace such as '\r'; Enumerable.Last throws if no
			// such line was written.
			return System.Linq.Enumerable.Last(g.out_.ToString().Split('\n'), l => l.StartsWith("[sound] volume")).TrimEnd();
		}

		//------- ダイアログと会話 -------
		[Fact]
		public void DialogChoiceComesBackAsItsResultAndBackGivesMinusOne()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm dialog = Win.Push(g, SubForm.MakeDialog("どうしますか", SubForm.BUTTONSTR_HAI_IIE));
				Assert.Contains("どうしますか", g.Screen());
				g.Press(Game.DOWN).Press(Game.ENTER);
				Assert.Equal(1, Game.Get<int>(dialog, "result_"));
				Assert.IsType<TestForm>(g.Top());

				dialog = Win.Push(g, SubForm.MakeDialog("どうしますか", SubForm.BUTTONSTR_HAI_IIE));
				// Back gives -1 even while the cursor is on the second button.
				g.Press(Game.DOWN).Press(Game.SOFT2);
				Assert.Equal(-1, Game.Get<int>(dialog, "result_"));
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void TalkPagesChainsToItsNextEntryAndFillsTheArgument()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm talk = Win.Push(g, SubForm.MakeTalkForm(1, "15"));
				Assert.DoesNotContain("開店から15年が経ちました。", g.Screen());   // 少しずつ見せる
				g.Press(Game.ENTER);                                               // 残りを一度に
				Assert.Contains("開店から15年が経ちました。", g.Screen());
				// From here on, each page is advanced with two ENTER presses.
				g.Press(Game.ENTER).Press(Game.ENTER);                             // 次のページ
				Assert.Contains("おつかれさまでした!", g.Screen());
				g.Press(Game.ENTER).Press(Game.ENTER);                             // talk 5 へ続く
				Assert.Contains("クリアポイントとして集計", g.Screen());
				// The chained entry is shown in the same talk window, which closes only after that
				// entry's last page.
				Assert.Same(talk, g.Top());
				g.Press(Game.ENTER).Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		//------- 遊び方、バザール通信、スコア、イベント、テナント発見 -------
		[Fact]
		public void ManualPagesDownToTheCreditsAndEnterCloses()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 4, 2);
				// The page count comes from manualTexts_, so the test follows the data: the loop
				// presses DOWN Length - 2 times, for example 3 presses with 5 pages, which takes
				// page 1 to the second-to-last page.
				string[] pages = AppData.GetInstance().manualTexts_;
				Assert.Contains("遊び方 1/" + pages.Length, g.Screen());
				Assert.Contains("デパートを建てて、お客さ", g.Screen());
				for (int i = 1; i < pages.Length - 1; i++) g.Press(Game.DOWN);
				Assert.Contains("条件を満たすとランクアッ", g.Screen());
				g.Press(Game.DOWN);
				Assert.Contains("遊び方 " + pages.Length + "/" + pages.Length, g.Screen());
				Assert.Contains("開店デパート日記 Lite", g.Screen());
				// DOWN on the last page wraps to page 1, and UP wraps back to the credits.
				g.Press(Game.DOWN);
				Assert.Contains("遊び方 1/", g.Screen());
				g.Press(Game.UP);
				Assert.Contains("開店デパート日記 Lite", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void NewsPagesWithEnterAndClosesAfterTheLastPage()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// 7行の記事：6行ずつ2ページ
				AppData.GetInstance().newsTexts_[0] = "一行目<br>二行目<br>三行目<br>四行目<br>五行目<br>六行目<br>七行目";
				Win.Push(g, new SubForm(13, 0));
				Assert.Contains("バザール通信 1/2", g.Screen());
				Assert.Contains(AppData.GetInstance().newsTitles_[0], g.Screen());
				Assert.Contains("六行目", g.Screen());
				Assert.DoesNotContain("七行目", g.Screen());
				// ENTER turns to the second page, which holds only the seventh line; ENTER on the
				// last page closes the window.
				g.Press(Game.ENTER);
				Assert.Contains("バザール通信 2/2", g.Screen());
				Assert.Contains("七行目", g.Screen());
				Assert.DoesNotContain("六行目", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());

				// ちょうど6行なら1ページ
				AppData.GetInstance().newsTexts_[0] = "一行目<br>二行目<br>三行目<br>四行目<br>五行目<br>六行目";
				Win.Push(g, new SubForm(13, 0));
				Assert.Contains("バザール通信 1/1", g.Screen());
			}
		}

		[Fact]
		public void ScoreTurnsThreePagesAndItsLastPageSwitchesYearAndMonth()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 3, 0);
				Assert.Contains("スコア 1/3", g.Screen());
				Assert.Contains("今年の月別売上", g.Screen());
				g.Press(Game.RIGHT);
				Assert.Contains("去年の月別売上", g.Screen());
				g.Press(Game.RIGHT);
				Assert.Contains("スコア 3/3", g.Screen());
				Assert.Contains("今年 1月の収支", g.Screen());
				// UP steps the month back across the year boundary, and SOFT1 switches between
				// this year and last year while keeping the month.
				g.Press(Game.UP);                       // 1月の前は去年の12月
				Assert.Contains("去年 12月の収支", g.Screen());
				g.Press(Game.SOFT1);                    // 切替
				Assert.Contains("今年 12月の収支", g.Screen());
				// RIGHT from the last page wraps to page 1.
				g.Press(Game.RIGHT);
				Assert.Contains("スコア 1/3", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void EventAnimatesThenPagesThroughItsTwoPagesAndCloses()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// The argument is tab-separated, and its two parts, shop name and rank, fill the
				// message asserted below.
				AppData.GetInstance().ExecEvent(2, "店名\t1");
				g.Frames(1);
				SubForm ev = (SubForm)g.Top();
				Assert.Equal(9, ev.type_);
				Assert.DoesNotContain("店名がランク1に昇格しました!", g.Screen());   // 文はまだ開いていない
				// ENTER skips the animation by moving frame_ to at least 60, which also shows the
				// text.
				g.Press(Game.ENTER);                                                 // 演出を飛ばす
				Assert.True(Game.Get<int>(ev, "frame_") >= 60);
				Assert.Contains("店名がランク1に昇格しました!", g.Screen());
				g.Press(Game.ENTER);
				Assert.Same(ev, g.Top());
				// The second page holds only eventMsgs_[3], and its text appears after 60 more
				// frames.
				Assert.Equal(new[] { AppData.GetInstance().eventMsgs_[3] }, Game.Get<string[]>(ev, "eventTexts_"));
				g.Frames(60);
				Assert.Contains("テナントの皆さんも大喜び。", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void BackClosesTheEventAndRestoresTheBgmVolume()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				AppData.GetInstance().ExecEvent(2, "店名\t1");
				g.Frames(2);
				// 76 is half of 153 rounded down (76.5 becomes 76).
				Assert.Equal("[sound] volume bgm=76 se=153", LastVolume(g));   // 効果音の間は半分
				// Back closes the event at once, and the BGM volume returns to 153.
				g.Press(Game.SOFT2);
				Assert.IsType<TestForm>(g.Top());
				Assert.Equal("[sound] volume bgm=153 se=153", LastVolume(g));
			}
		}

		[Fact]
		public void TenantDiscoveryEventMarksTheModelFound()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				PlayerData p = PlayerData.GetInstance();
				// CAKE serves both as the index into chipModel_find and as the event window's
				// value.
				const int CAKE = 17;
				Assert.False(p.chipModel_find[CAKE]);
				Win.Push(g, new SubForm(SubForm.TYPE_DEPART_POLICY_EVENT_T, CAKE));
				Assert.Contains("「ケーキ屋」を発見!!", g.Screen());
				g.Press(Game.ENTER);                 // 演出を飛ばすだけ
				Assert.False(p.chipModel_find[CAKE]);
				// The model is marked found only on the closing ENTER, not when the animation is
				// skipped.
				g.Press(Game.ENTER);
				Assert.True(p.chipModel_find[CAKE]);
				Assert.IsType<TestForm>(g.Top());
			}
		}
	}
}
