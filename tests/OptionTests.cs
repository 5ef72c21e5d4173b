// 設定（音量、通貨、速度の鍵、戻るでシステムセーブ）
using System;
using System.IO;
using form;
using main;
using Xunit;

namespace tests
{
	public class OptionTests
	{
		// ゲーム画面から システム→設定 を開き、row 行目へ右で動く
		static SubForm Options(Game g, int row)
		{
			// Type 10 is the settings window. RIGHT steps between rows, so row, a CONFIG_
			// constant, is used as a count of presses.
			SubForm sf = Win.Menu(g, 4, 1);
			Assert.Equal(10, sf.type_);
			for (int i = 0; i < row; i++) g.Press(Game.RIGHT);
			return sf;
		}

		[Fact]
		public void VolumesGoToTheSoundDeviceAndBackSavesTheSystemSave()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// Record 0 of store 0 is compared before and after. Changing values alone must not
				// write it, while leaving with back must.
				string record = Path.Combine(g.save_, "rs0", "0.rec");
				byte[] before = File.ReadAllBytes(record);
				Options(g, SubForm.CONFIG_BGM);
				// The volumes are checked from the sound device's log line in the captured
				// console.
				g.Press(Game.DOWN);
				Assert.Equal("[sound] volume bgm=204 se=153", WindowTests.LastVolume(g));
				g.Press(Game.RIGHT).Press(Game.UP).Press(Game.UP);
				Assert.Equal("[sound] volume bgm=204 se=51", WindowTests.LastVolume(g));
				// Searches only the text after the last se=51, so the play line must come after
				// that volume change.
				Assert.Contains("[sound] play", g.out_.ToString().Substring(g.out_.ToString().LastIndexOf("se=51")));   // 効果音で試す
				Assert.Equal(before, File.ReadAllBytes(record));

				g.Press(Game.SOFT2);
				Assert.IsType<TestForm>(g.Top());
				Assert.NotEqual(before, File.ReadAllBytes(record));
				// Start clears the singletons, so the values read next come from the system save
				// written by back.
				g.Start().WaitFor<TitleForm>();
				Assert.Equal(4, AppData.GetInstance().sysSave_.ints[3]);
				Assert.Equal(1, AppData.GetInstance().sysSave_.ints[4]);
			}
		}

		[Fact]
		public void ValuesWrapAtBothEnds()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Options(g, SubForm.CONFIG_SE);
				// Starting from 0, UP wraps to the top value 5, DOWN wraps back to 0, and the
				// device is then given se=0.
				AppData.GetInstance().sysSave_.ints[4] = 0;
				g.Press(Game.UP);
				Assert.Equal(5, AppData.GetInstance().sysSave_.ints[4]);
				g.Press(Game.DOWN);
				Assert.Equal(0, AppData.GetInstance().sysSave_.ints[4]);
				Assert.Equal("[sound] volume bgm=153 se=0", WindowTests.LastVolume(g));
			}
		}

		[Fact]
		public void DollarOptionShowsMoneyInDollarsOnTheGameScreen()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Assert.Contains("3,000万円", g.Screen());
				Options(g, SubForm.CONFIG_CURRENCY);
				g.Press(Game.DOWN);
				Assert.Equal(1, AppData.GetInstance().sysSave_.ints[14]);
				g.Press(Game.SOFT2);
				Assert.Contains("$300,000", g.Screen());
				Assert.DoesNotContain("3,000万円", g.Screen());
				// -13 shows as $-1,300, the same factor of 100 that turns 3,000 into $300,000.
				AppData.GetInstance().save_.lngs[0] = -13;
				g.Frames(1);
				Assert.Contains("$-1,300", g.Screen());
			}
		}

		[Fact]
		public void SpeedIsLockedUntilTheGameIsCleared()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				AppData apdat = AppData.GetInstance();
				Options(g, SubForm.CONFIG_SPEED);
				// Until sysSave ints[11] is set, neither direction changes save ints[11]; once it
				// is set, UP toggles between 0 and 1.
				g.Press(Game.DOWN).Press(Game.UP);
				Assert.Equal(0, apdat.save_.ints[11]);
				Assert.Contains("ｹﾞｰﾑをｸﾘｱすると変更できます", g.Screen());

				apdat.sysSave_.ints[11] = 1;
				g.Press(Game.UP);
				Assert.Equal(1, apdat.save_.ints[11]);   // 高速
				g.Press(Game.UP);
				Assert.Equal(0, apdat.save_.ints[11]);
			}
		}

		[Fact]
		public void CurrencyRowIsSkippedInOtherLanguages()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm sf = Options(g, SubForm.CONFIG_SE);
				try
				{
					// The variable is process-wide, so finally clears it even when an assertion
					// fails.
					Environment.SetEnvironmentVariable("KAITEN_LANG", "zh-CN");
					g.Press(Game.RIGHT);
					Assert.Equal(SubForm.CONFIG_ORIENTATION, Game.Get<int>(sf, "select_"));
					g.Press(Game.LEFT);
					Assert.Equal(SubForm.CONFIG_SE, Game.Get<int>(sf, "select_"));
					Assert.DoesNotContain("通貨", g.Screen());
				}
				finally
				{
					Environment.SetEnvironmentVariable("KAITEN_LANG", null);
				}
				// With the variable cleared, RIGHT from the SE row reaches the currency row again.
				g.Press(Game.RIGHT);
				Assert.Equal(SubForm.CONFIG_CURRENCY, Game.Get<int>(sf, "select_"));
			}
		}
	}
}
