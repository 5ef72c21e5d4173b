/*
 * Xunit tests of the calendar in a new game. Each test uses EndOfWeek to set the save's year,
 * month, week and week counter to one frame before a turn, runs one frame, and checks what the
 * week, month and year turns, the fever, the rank-up watch and the year-sixteen ending do. The
 * last test instead calls TenantData.Update directly to count customers and income.
 */
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class CalendarTests
	{
		// 週の終わりの1フレーム前にする（1フレーム20）
		private static SaveData EndOfWeek(int year, int month, int week)
		{
			SaveData save = AppData.GetInstance().save_;
			// Months run 0 to 11 and weeks 0 to 3: from (0, 3, 3) the next frame gives month 4,
			// week 0.
			save.ints[1] = year;
			save.ints[2] = month;
			save.ints[3] = week;
			// 10800 - 20 = 10780, so one frame of 20 reaches 10800 and turns the week. For
			// example, (0, 11, 3) then rolls over to year 1, month 0, week 0.
			save.ints[4] = 10800 - 20;
			return save;
		}

		[Fact]
		public void WeekTurnRunsTheWeeklyBusinessUpdate()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				PlayerData p = PlayerData.GetInstance();
				int weeks = p.business_week;
				p.flg_adverUse[PlayerData.ADVER_TIRASHI] = true;
				SaveData save = EndOfWeek(0, 3, 0);
				game.Frames(1);
				// One frame moves week 0 to week 1 and resets the counter to 0, while
				// business_week drops by one.
				Assert.Equal(new[] { 3, 1, 0 }, new[] { save.ints[2], save.ints[3], save.ints[4] });
				Assert.Equal(weeks - 1, p.business_week);
				// 2週目の頭に宣伝費を払う
				Assert.Equal(3000 - PlayerData.ADVER_VALUE[PlayerData.ADVER_TIRASHI][5], save.lngs[0]);
			}
		}

		[Fact]
		public void MonthTurnPaysTheTenantsUpkeep()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				Tenant t = game.BuildShop();
				PlayerData p = PlayerData.GetInstance();
				p.business_value = 0; // このフレームは客を迎えない
				p.clerk_id[0] = 3;
				p.next_weather = PlayerData.WEATHER_RAIN;
				SaveData save = EndOfWeek(0, 3, 3);
				long money = save.lngs[0];
				game.Frames(1);
				Assert.Equal(new[] { 4, 0 }, new[] { save.ints[2], save.ints[3] });
				// The month turn takes the shop's upkeep_[0] plus the salary of clerk 3, who is
				// put in clerk_id[0] above.
				Assert.Equal(money - t.chip_tenant.upkeep_[0] - AppData.GetInstance().clerk[3].salary_, save.lngs[0]);
				Assert.Contains("維持費を支払い在庫を補充しました", game.Screen());
				// The next_weather set above becomes now_weather at the month turn.
				Assert.Equal(PlayerData.WEATHER_RAIN, p.now_weather);
				Assert.Contains("今月は", game.Screen());
			}
		}

		[Fact]
		public void YearTurnMovesThisYearsIncomeToLastYear()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				game.BuildShop();
				int[][][][] income = PlayerData.GetInstance().player_income;
				// Building logs 30 at [3][1] of this year's REPORT_BUILD row. The year turn moves
				// it to income[1] and zeroes income[0].
				Assert.Equal(30, income[0][PlayerData.REPORT_BUILD][3][1]);
				SaveData save = EndOfWeek(0, 11, 3);
				game.Frames(1);
				Assert.Equal(new[] { 1, 0, 0 }, new[] { save.ints[1], save.ints[2], save.ints[3] });
				Assert.Equal(30, income[1][PlayerData.REPORT_BUILD][3][1]);
				Assert.Equal(0, income[0][PlayerData.REPORT_BUILD][3][1]);
			}
		}

		[Fact]
		public void FeverStartsAtTheFeverPointAndEndsAfterItsTime()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				PlayerData p = PlayerData.GetInstance();
				// Popularity is set one below GetFeverPoint, so building the shop pushes it over
				// and starts the fever.
				PlayerData.depart_popularPoint = p.GetFeverPoint() - 1;
				game.BuildShop();
				Assert.Equal(1, p.flg_fever);
				Assert.Contains("フィーバー", game.Screen());
				game.CloseWindows();
				// fever_cnt is set one short of FEVER_TIME, so a single frame ends the fever.
				PlayerData.fever_cnt = PlayerData.FEVER_TIME - 1;
				game.Frames(1);
				Assert.Equal(0, p.flg_fever);
				Assert.Contains("フィーバーが終了しました。", game.Screen());
			}
		}

		[Fact]
		public void RankUpWatchOpensTheRankUpWindowWhenItsTimeRunsOut()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				PlayerData p = PlayerData.GetInstance();
				Assert.InRange(p.nextRank_cnt, 1, PlayerData.NEXTRANKING_TIME); // 新しいゲームで見張りが始まっている
				// 20 is one frame's worth, so the next frame runs the watch out.
				p.nextRank_cnt = 20;
				game.Frames(1);
				Assert.True(p.flg_nextRankWatch);
				Assert.StartsWith("ランクアップのチャンスです!", game.Talk());
				game.CloseTalks();
				Assert.Equal(SubForm.TYPE_MONTH_RANKUP, Assert.IsType<SubForm>(game.Top()).type_);
			}
		}

		// 16年目の4月になる直前から進め、クリアポイントの発表を決定で最後まで送る
		private static void RunTheEnding(Game game)
		{
			EndOfWeek(15, 2, 3);
			game.Frames(1);
			Assert.StartsWith("開店から15年", game.Talk());
			game.CloseTalks();
			SubForm tally = Assert.IsType<SubForm>(game.Top());
			Assert.Equal(15, tally.type_);
			// Enter is pressed until the tally window is replaced, with at most 1000 presses, so
			// an ending that never advances fails the NotSame check.
			for (int i = 0; i < 1000 && game.Top() == tally; i++) game.Press(Game.ENTER);
			Assert.NotSame(tally, game.Top());
		}

		[Fact]
		public void YearSixteenEndsWithTheTallyAndKeepsTheRecords()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				AppData apdat = AppData.GetInstance();
				// The 5000 money is expected to become lngs[2], while lngs[0] takes the sum of
				// clear_point's second column.
				apdat.save_.lngs[0] = 5000;
				RunTheEnding(game);
				Assert.Contains("ハイスコア更新です!", game.Talk());
				// The high-score talk may take several Enter presses; the loop allows at most 20.
				for (int i = 0; i < 20 && game.Talk().Contains("ハイスコア更新"); i++) game.Press(Game.ENTER);
				Assert.StartsWith("私はこれで失礼しますね。", game.Talk());
				long score = 0;
				foreach (long[] p in PlayerData.GetInstance().clear_point) score += p[1];
				Assert.True(score > 0);
				Assert.Equal(score, apdat.sysSave_.lngs[0]);
				Assert.Equal(5000, apdat.sysSave_.lngs[2]);
				Assert.Equal("姫山百貨店", apdat.sysSave_.strs[1]);

				// The restart checks that both records are read back, not only held in memory.
				game.Start().WaitFor<TitleForm>();
				Assert.Equal(score, AppData.GetInstance().sysSave_.lngs[0]);
				Assert.Equal(5000, AppData.GetInstance().sysSave_.lngs[2]);
			}
		}

		[Fact]
		public void TallyBelowTheRecordsKeepsThem()
		{
			// Held scores of 1L << 40 (1,099,511,627,776) are far above this tally, so both
			// records must stay.
			using (Game game = new Game(held: new long[] { 1L << 40, 1L << 40 }))
			{
				game.NewGame();
				RunTheEnding(game);
				Assert.Equal(1L << 40, AppData.GetInstance().sysSave_.lngs[0]);
				Assert.Equal(1L << 40, AppData.GetInstance().sysSave_.lngs[2]);
			}
		}

		[Fact]
		public void TenantServesACustomerEachFiftyThousandPointsOfQualityTimesBusiness()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				TenantData t = game.BuildShop().tenantData;
				PlayerData p = PlayerData.GetInstance();
				p.business_value = 50;
				long money = AppData.GetInstance().save_.lngs[0];
				int month = AppData.GetInstance().save_.ints[2];
				int customers = t.tenant_numCustomer;
				int sales = t.report_month_plus[0][month];
				// At business 50, each Update adds quality times 50 points. With quality 10, for
				// example, 150000 / 500 = 300 Updates reach three customers of 50000 points each.
				for (int i = 0; i < 3 * 50000 / (t.GetQuality() * 50); i++) t.Update();
				Assert.Equal(customers + 3, t.tenant_numCustomer);
				// Each customer adds GetIncome() to the money and to this month's sales in
				// report_month_plus[0].
				Assert.Equal(money + 3 * t.GetIncome(), AppData.GetInstance().save_.lngs[0]);
				Assert.Equal(sales + 3 * t.GetIncome(), t.report_month_plus[0][month]);
			}
		}
	}
}
