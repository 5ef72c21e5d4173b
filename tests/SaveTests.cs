using System.IO;
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class SaveTests
	{
		// メニュー → システム（5番目）→ セーブ（1番目）
		internal static void SaveFromMenu(Game game)
		{
			// Four downs reach the fifth main-menu row, and the two extra frames pass before
			// callers check the screen for the result.
			game.Press(Game.SOFT1).Press(Game.DOWN).Press(Game.DOWN).Press(Game.DOWN).Press(Game.DOWN).Press(Game.ENTER).Press(Game.ENTER).Frames(2);
		}

		// タイトル → セーブ&ロード メニュー
		internal static SubForm TitleMenu(Game game)
		{
			// Start clears every singleton, so the load that follows uses only what was written to
			// disk.
			game.Start().WaitFor<TitleForm>();
			game.Press(Game.ENTER);
			SubForm menu = game.WaitFor<SubForm>(1);
			Assert.Equal(18, menu.type_);
			return menu;
		}

		[Fact]
		public void NewGameStartsWithTheStartValues()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				SaveData save = AppData.GetInstance().save_;
				Assert.Equal(3000, save.lngs[0]);
				Assert.Equal("姫山百貨店", save.strs[0]);
				Assert.Equal(3, save.ints[2]);
				Assert.Equal(0, PlayerData.GetInstance().tenantData_v.Size());
				Assert.Contains("1年目 4月 1週", game.Screen());
				Assert.Contains("3,000万円", game.Screen());
			}
		}

		[Fact]
		public void SaveFromTheMenuThenContinueAfterARestart()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				game.BuildShop();
				// Week is set to 2 so the reloaded ints can be told apart from a fresh game's
				// values.
				AppData.GetInstance().save_.ints[3] = 2;
				SaveFromMenu(game);
				Assert.Contains("ゲームセーブ完了", game.Screen());
				long money = AppData.GetInstance().save_.lngs[0];

				TitleMenu(game);
				game.Press(Game.ENTER).WaitFor<TestForm>(1);
				SaveData save = AppData.GetInstance().save_;
				Assert.Equal(money, save.lngs[0]);
				Assert.Equal(new[] { 0, 3, 2 }, new[] { save.ints[1], save.ints[2], save.ints[3] });
				// The shop was built at the cursor's starting cell. After the reload it must hold
				// the same object that is first in the player's tenant list.
				Tenant t = Map.GetInstance().GetOrigin(15, 5);
				Assert.Equal("八百屋", t.chip_tenant.name_);
				Assert.Same(t.tenantData, PlayerData.GetInstance().tenantData_v.ElementAt(0));
			}
		}

		[Fact]
		public void LoadTheBackupGivesTheBackupSlot()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				AppData apdat = AppData.GetInstance();
				apdat.save_.lngs[0] = 1000;
				// The backup slot holds 1000 and the main slot holds 2000, so the loaded money
				// shows which slot was read.
				apdat.SaveGame(true);
				apdat.save_.lngs[0] = 2000;
				apdat.SaveGame();

				TitleMenu(game);
				game.Press(Game.DOWN).Press(Game.ENTER);
				Assert.Contains("上書きされます", game.Screen());
				game.Press(Game.UP).Press(Game.ENTER).WaitFor<TestForm>(1);
				Assert.Equal(1000, AppData.GetInstance().save_.lngs[0]);

				// 本体のセーブが壊れていてもバックアップを選べる
				byte[] record = bririlin.unity.io.RecordStore.ReadRecord(0, 1);
				// Zeroing the first byte of record 1 in store 0 damages the main save, and the
				// backup must still load.
				record[0] = 0;
				bririlin.unity.io.RecordStore.WriteRecord(0, 1, record);
				TitleMenu(game);
				game.Press(Game.DOWN).Press(Game.ENTER).Press(Game.UP).Press(Game.ENTER).WaitFor<TestForm>(1);
				Assert.Equal(1000, AppData.GetInstance().save_.lngs[0]);
			}
		}

		[Fact]
		public void NewGameOverASaveAsksAndBackKeepsTheSave()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				AppData.GetInstance().save_.lngs[0] = 1234;
				AppData.GetInstance().SaveGame();

				SubForm menu = TitleMenu(game);
				game.Press(Game.DOWN).Press(Game.DOWN).Press(Game.ENTER);
				Assert.Contains("消えてしまいます", game.Screen());
				Assert.Contains("はい", game.Screen());
				Assert.Contains("いいえ", game.Screen());
				game.Press(Game.SOFT2);
				Assert.Same(menu, game.Top());

				// 残ったセーブから続ける
				game.Press(Game.DOWN).Press(Game.ENTER).WaitFor<TestForm>(1);
				Assert.Equal(1234, AppData.GetInstance().save_.lngs[0]);
			}
		}

		[Fact]
		public void SaveThatCannotBeWrittenSaysSo()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				string rec = Path.Combine(game.save_, "rs0", "1.rec");
				File.Delete(rec);
				// A directory at the record file's path makes the save write fail.
				Directory.CreateDirectory(rec);
				SaveFromMenu(game);
				Assert.Contains("セーブに失敗しました", game.Screen());
			}
		}
	}
}
