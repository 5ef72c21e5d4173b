// 宣伝・店員・店員配置のウィンドウが、カレンダーの払う宣伝と給料を決めること
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class ClerkAdvertiseTests
	{
		/// <summary>
		/// Bit 3 is the info key, which opens the window of whatever stands at the cursor.
		/// </summary>
		private const int KEY_3 = 1 << 3;

		// 週の終わりの1フレーム前にして、週の変わり目まで進める
		private static SaveData TurnWeek(Game g, int week)
		{
			SaveData save = AppData.GetInstance().save_;
			// Writes into the live save so that the next single frame crosses into the following
			// week; week is the week being left.
			save.ints[3] = week;
			save.ints[4] = 10800 - 20;
			g.Frames(1);
			return save;
		}

		[Fact]
		public void AdvertiseOnIsChargedAtTheTurnIntoWeek2AndOffIsNot()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 2, 4);                                   // 経営→宣伝
				g.Press(Game.ENTER).Press(Game.SOFT2);                // ﾁﾗｼ配布 ON
				Assert.True(PlayerData.GetInstance().flg_adverUse[PlayerData.ADVER_TIRASHI]);
				SaveData save = TurnWeek(g, 0);
				// Money starts at 3000, so after the crossing it must be 3000 minus entry 5 of the
				// flyer cost row.
				Assert.Equal(3000 - PlayerData.ADVER_VALUE[PlayerData.ADVER_TIRASHI][5], save.lngs[0]);
				Assert.Contains("宣伝を実施しました", g.Screen());

				Win.Menu(g, 2, 4);
				g.Press(Game.ENTER).Press(Game.SOFT2);                // OFF
				// With the ad switched off, crossing another week boundary must leave this amount
				// unchanged.
				long money = save.lngs[0];
				TurnWeek(g, 0);
				Assert.Equal(money, save.lngs[0]);
			}
		}

		[Fact]
		public void ClerkPlacedOnTheCursorsFloorIsShownPlacedAndPaidMonthly()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				PlayerData p = PlayerData.GetInstance();
				Win.Menu(g, 2, 5);                                   // 経営→店員配置
				g.CloseTalks().Press(Game.ENTER).Press(Game.ENTER);  // さくら
				// Clerk id 0 is now assigned to the floor the cursor is on.
				Assert.Equal(0, p.GetClerkIdFromFloor(Camera.GetInstance().cursor_address[1]));
				g.Press(Game.SOFT2);
				Assert.Equal(TestForm.STATE_NORMAL, TestForm.state_);

				Win.Menu(g, 2, 3);                                   // 経営→店員
				Assert.Contains("フロア5-8", g.Screen());
				Assert.Contains("未配置", g.Screen());                // ゆうた
				g.Press(Game.SOFT2);
				// Crossing out of week index 3 is where this test expects the salary to be
				// deducted from 3000 and recorded in the clerk report entry [4][1] of
				// player_income[0].
				SaveData save = TurnWeek(g, 3);
				Assert.Equal(3000 - AppData.GetInstance().clerk[0].salary_, save.lngs[0]);
				Assert.Equal(AppData.GetInstance().clerk[0].salary_, p.player_income[0][PlayerData.REPORT_CLERK][4][1]);
			}
		}

		[Fact]
		public void PlacedClerkIsAPersonWithHerWindowAlsoAfterContinueAndNoneSendsHerHome()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 2, 5);
				g.CloseTalks().Press(Game.ENTER).Press(Game.ENTER);
				// With the clerk placed, the info key opens her clerk window instead of a tenant's
				// window.
				g.Press(KEY_3);
				SubForm sf = Assert.IsType<SubForm>(g.Top());
				Assert.Equal(SubForm.TYPE_CLERK_INFO, sf.type_);
				Assert.Contains("さくら", g.Screen());

				// セーブして、つづきから：さくらはまたフロアに立っている
				g.Press(Game.SOFT2).Press(Game.SOFT2);
				// Saving and then reloading from the title clears every singleton, so the clerk
				// seen afterwards has been loaded from the save.
				SaveTests.SaveFromMenu(g);
				SaveTests.TitleMenu(g);
				g.Press(Game.ENTER).WaitFor<TestForm>(1);
				g.Press(KEY_3);
				sf = Assert.IsType<SubForm>(g.Top());
				Assert.Equal(SubForm.TYPE_CLERK_INFO, sf.type_);
				Assert.Contains("さくら", g.Screen());

				g.Press(Game.SOFT2);
				Win.Menu(g, 2, 5);
				// UP from the first clerk row reaches the none row above it.
				g.CloseTalks().Press(Game.ENTER).Press(Game.UP).Press(Game.ENTER);   // なし
				Assert.Equal(PlayerData.CLERK_ID_NONE, PlayerData.GetInstance().GetClerkIdFromFloor(Camera.GetInstance().cursor_address[1]));
				// Removing her from the floor leaves no active person at all.
				Assert.Equal(0, HumanManager.GetInstance().GetActiveHumanNum());
				g.Press(KEY_3);                                      // 帰ったさくらはもう見られない
				Assert.IsType<TestForm>(g.Top());
				Assert.Contains("年目", g.Screen());
			}
		}
	}
}
