// エリアのプロジェクトを始め、カレンダーが進めて完成し、セーブに残る
using data_melrolix;
using form;
using main;
using Xunit;

namespace tests
{
	public class AreaTests
	{
		[Fact]
		public void AreaProjectRunsTwoWeeksThenTheNextIsListedAndKeptBySave()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				AppData apdat = AppData.GetInstance();
				ApartArea area = apdat.apart_area[0];
				Win.Menu(g, 1);
				Assert.Contains("駅前ロータリー整備 約2週", g.Screen());
				g.Press(Game.ENTER);
				// 21600 is two weeks of the 10800-per-week counter that CalendarTests.EndOfWeek
				// uses, which matches the 約2週 shown in the menu.
				Assert.Equal(21600, area.task_restCnt);
				// 開発中は他のエリアを始めない
				g.Press(Game.DOWN).Press(Game.ENTER);
				Assert.Contains("駅前ロータリー整備を開発中です", g.Screen());
				Assert.Equal(0, apdat.apart_area[1].task_state);
				g.Press(Game.ENTER).Press(Game.SOFT2);
				g.Press(Game.SOFT1).Frames(3);
				Assert.Contains("駅前ロータリー整備を開発中", g.Screen());
				Assert.Contains("0%", g.Screen());
				g.Press(Game.SOFT2);

				// At most 2000 frames, so a project that never completes ends the loop and fails
				// the asserts below instead of hanging the test.
				for (int i = 0; i < 2000 && area.task_state == 1; i++)
				{
					g.CloseWindows();
					g.Frames(1);
				}
				// ints[3] holds the week, as in CalendarTests.EndOfWeek, and two weeks have passed
				// by the time the project completes.
				Assert.Equal(2, apdat.save_.ints[3]);
				Assert.Contains("駅前ロータリー整備が完成しました", g.Screen());
				Assert.Equal(new[] { 1, 1 }, new[] { area.task_lv, area.task_index });
				Win.Menu(g, 1);
				Assert.Contains("駅ビル建設 約4週", g.Screen());

				// The test saves, restarts to the title and presses Enter twice back to the map,
				// so the last asserts read the area from a fresh AppData instance.
				apdat.SaveGame();
				g.Start().WaitFor<TitleForm>();
				g.Press(Game.ENTER).Press(Game.ENTER).WaitFor<TestForm>(1);
				area = AppData.GetInstance().apart_area[0];
				Assert.Equal(new[] { 1, 1, 0 }, new[] { area.task_lv, area.task_index, area.task_state });
			}
		}
	}
}
