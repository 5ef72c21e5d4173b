// タッチ（ウィンドウが登録した範囲をタップするとキーや値と同じに働く）と当たり判定
using bririlin.unity.surface;
using form;
using main;
using surface;
using Xunit;

namespace tests
{
	public class TouchTests
	{
		// タップして、押されたキーを離すまでの2フレーム
		static void Tap(Game g, int x, int y)
		{
			// Coordinates are in the 240 x 240 screen space that TapArea clamps to, and the two
			// frames let the form act on the tap before the caller asserts.
			GameView.GetInstance().Tap(x, y);
			g.Frames(2);
		}

		// 前のフレームに登録された範囲の、240 x 240 の画面に見えている部分の真ん中をタップする
		static void TapArea(Game g, int id, int value)
		{
			// GetComponent looks the area up by its id and value pair, and if no such area was
			// registered, Assert.NotNull fails the test here instead of a null dereference below.
			TouchComponent c = GameView.GetInstance().GetComponent(id, value);
			Assert.NotNull(c);
			// Clamping keeps the tap on screen: an area at x 220 with width 40 gives x0 220 and x1
			// 240, so the tap lands at x 230 and not at the area's true centre of 240, which is
			// past the last pixel.
			int x0 = System.Math.Max(c.x, 0), x1 = System.Math.Min(c.x + c.w, 240);
			int y0 = System.Math.Max(c.y, 0), y1 = System.Math.Min(c.y + c.h, 240);
			// An area wholly outside the screen leaves x0 >= x1 or y0 >= y1, and the message then
			// prints its unclamped rectangle.
			Assert.True(x0 < x1 && y0 < y1, "the area is off the screen: " + c.x + "," + c.y + " " + c.w + "x" + c.h);
			Tap(g, (x0 + x1) / 2, (y0 + y1) / 2);
		}

		[Fact]
		public void TappingADialogButtonReturnsThatChoice()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm dialog = Win.Push(g, SubForm.MakeDialog("どうしますか", SubForm.BUTTONSTR_HAI_IIE));
				// The tapped button gives result 1, and the dialog closes, leaving the test form
				// on top.
				TapArea(g, 2, 0x20000 | 1);
				Assert.Equal(1, Game.Get<int>(dialog, "result_"));
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void TabsAndArrowsSwitchTheBuildCategory()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 0);
				// CloseTalks clears the talk windows so Top returns the build list, and the three
				// frames let the list register its touch areas before TapArea looks them up.
				SubForm list = (SubForm)g.CloseTalks().Top();
				g.Frames(3);
				TapArea(g, 3, 0x50000 | 1);
				Assert.Equal(1, Game.Get<int>(list, "buildCategory_"));
				// Id 18 acts as a pair of arrows: value 16 steps the category back from 1 to 0,
				// and value 18 steps it forward again, while the list stays on top.
				TapArea(g, 18, 16);
				Assert.Equal(0, Game.Get<int>(list, "buildCategory_"));
				TapArea(g, 18, 18);
				Assert.Equal(1, Game.Get<int>(list, "buildCategory_"));
				Assert.Same(list, g.Top());
			}
		}

		[Fact]
		public void TappingAnOptionValueSetsIt()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm options = Win.Menu(g, 4, 1);
				TapArea(g, 6, 0xA0000 | 1);   // 通貨：ドル
				Assert.Equal(1, AppData.GetInstance().sysSave_.ints[14]);
				// Tapping a value also moves the option cursor onto that row, which select_
				// records.
				Assert.Equal(SubForm.CONFIG_CURRENCY, Game.Get<int>(options, "select_"));
				TapArea(g, 6, 0xA0000 | 0);   // 円
				Assert.Equal(0, AppData.GetInstance().sysSave_.ints[14]);
			}
		}

		[Fact]
		public void TappingTheRotateOptionSetsMinusOne()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g, 4, 1);
				TapArea(g, 6, 0xB0000 | 0xFFFF);   // 画面の向き：回転する（値 -1 を16ビットに詰めたもの）
				Assert.Equal(-1, AppData.GetInstance().sysSave_.ints[13]);
			}
		}

		[Fact]
		public void TappingTheVolumeSliderSetsTheStepUnderTheTap()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm options = Win.Menu(g, 4, 1);
				// The slider's area is read directly and not through TapArea, because the x
				// position inside it decides the step.
				TouchComponent c = GameView.GetInstance().GetComponent(19, 0x80000);
				Tap(g, c.x + c.w - 1, c.y + c.h / 2);   // 右端：一番大きい目盛り
				Assert.Equal(5, AppData.GetInstance().sysSave_.ints[3]);
				Assert.Equal(SubForm.CONFIG_BGM, Game.Get<int>(options, "select_"));
				// The midpoint picks step 3, and a new volume line is written to the output, which
				// LastVolume reads back.
				Tap(g, c.x + c.w / 2, c.y + c.h / 2);
				Assert.Equal(3, AppData.GetInstance().sysSave_.ints[3]);
				Assert.Equal("[sound] volume bgm=153 se=153", WindowTests.LastVolume(g));
			}
		}

		[Fact]
		public void TapOutsideAMenuGoesBackAndTheTitleUnderADialogTakesNoTap()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Menu(g);
				// (200, 200) lies outside the open menu, and tapping there closes the menu back to
				// the test form.
				Tap(g, 200, 200);
				Assert.IsType<TestForm>(g.Top());

				// タイトルのセーブ&ロード → バックアップから：ダイアログの空いた所のタップでは決まらない
				AppData.GetInstance().SaveGame(true);
				g.Start().WaitFor<TitleForm>();
				g.Press(Game.ENTER).Press(Game.DOWN).Press(Game.ENTER);
				SubForm dialog = Assert.IsType<SubForm>(g.Top());
				// (120, 60) hits neither a dialog button nor the title form underneath, so the
				// dialog stays on top.
				Tap(g, 120, 60);
				Assert.Same(dialog, g.Top());
			}
		}

		[Fact]
		public void TappingATalkWindowAnywhereAdvancesIt()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Push(g, SubForm.MakeTalkForm(1, "15"));
				Tap(g, 5, 5);
				Assert.Contains("開店から15年が経ちました。", g.Screen());
				Tap(g, 5, 5);
				Assert.DoesNotContain("開店から15年が経ちました。", g.Screen());
			}
		}

		[Fact]
		public void RankFormArrowsTurnThePage()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Push(g, new RankForm());
				// On the rank form, id 1 carries the arrows: value 18 turns to page 2 of 2, and
				// value 16 turns back to page 1.
				TapArea(g, 1, 18);
				Assert.Contains("ハイスコア 2/2", g.Screen());
				TapArea(g, 1, 16);
				Assert.Contains("ハイスコア 1/2", g.Screen());
			}
		}

		[Fact]
		public void TopMostAreaWinsAndAreasWithoutRectOnlyAsFallback()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Assert.Equal(7, Win.Menu(g, 3).type_);
				// (80, 99) はメインメニューの「情報」の行とサブメニューの「スコア」の行が重なる所。
				// サブメニューは後に描かれ、その後に範囲のない領域（id 4）も登録している
				Tap(g, 80, 99);
				// Type 22 comes from the submenu's row, not from the main menu row under it or
				// from the id 4 area that has no rectangle.
				Assert.Equal(22, ((SubForm)g.Top()).type_);
			}
		}
	}
}
