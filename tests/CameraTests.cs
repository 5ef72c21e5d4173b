using form;
using game_melrolix;
using Xunit;

namespace tests
{
	public class CameraTests
	{
		[Fact]
		public void CursorAndCameraStopAtTheMapLimitsWhenAKeyIsHeld()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				Camera c = Camera.GetInstance();
				// カーソルの端 = 移動域 ± CURSOR_MOVE_* + CURSOR_LIMIT_OFF {-22, 122, 0, 22}、画面の幅・高さ 240
				int right = Camera.limit_right + Camera.CURSOR_MOVE_X, left = Camera.limit_left - Camera.CURSOR_MOVE_X;
				int top = Camera.limit_top + Camera.CURSOR_MOVE_Y_UP, bottom = Camera.limit_bottom - Camera.CURSOR_MOVE_Y_DOWN;
				// Press adds one release frame after the held frames, so each direction runs for
				// 151 frames before the positions are checked.
				game.Press(Game.RIGHT, 150).Press(Game.UP, 150);
				Assert.Equal(new float[] { right + 22, top - 22 }, new[] { c.cursor_pos.x, c.cursor_pos.y });
				Assert.Equal(new float[] { right + 152 - 240, top - 120 }, new[] { Camera.pos.x, Camera.pos.y });
				game.Press(Game.LEFT, 150).Press(Game.DOWN, 150);
				Assert.Equal(new float[] { left, bottom + 122 }, new[] { c.cursor_pos.x, c.cursor_pos.y });
				Assert.Equal(new float[] { left + 120, bottom + 120 - 150 + 240 }, new[] { Camera.pos.x, Camera.pos.y });
				// After both corners the cursor must still map to a valid house and floor index.
				Assert.InRange(c.cursor_address[0], 0, Map.HOUSE_NUM - 1);
				Assert.InRange(c.cursor_address[1], 0, Map.FLOOR_NUM - 1);
			}
		}

		[Fact]
		public void InfoKeyOnABuiltTenantOpensItsInfo()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				Tenant t = game.BuildShop();
				// People are cleared first so only the tenant is under the cursor when the info
				// key (bit 3) is pressed.
				HumanManager.GetInstance().Clear();
				game.Press(1 << 3).CloseTalks();
				SubForm info = Assert.IsType<SubForm>(game.Top());
				Assert.Equal(SubForm.TYPE_TENANT_INFO, info.type_);
				Assert.Same(t, Game.Get<Tenant>(info, "tenant"));
			}
		}

		[Fact]
		public void ScreenPositionOfAnAddressAndItsCellAgree()
		{
			Map map = Map.GetInstance();
			for (int floor = 0; floor < Map.FLOOR_NUM; floor++)
			{
				for (int house = 0; house < Map.HOUSE_NUM; house++)
				{
					Vector3D p = map.GetScreenPosFromAddress(house, floor, null);
					// Half a chip below the returned position lands in the same cell. The
					// unshifted point falls in floor - 1, so the position sits on the border
					// shared with that address; for floor 0 the expected floor is -1.
					Assert.Equal(new[] { house, floor }, map.GetAddressFromScreen(p.x, p.y + Map.CHIP_SIZE / 2, null));
					// テナント一覧は左下 + 32 にカーソルを合わせる（少しずれても同じマス）
					Assert.Equal(new[] { house, floor }, map.GetAddressFromScreen(p.x + Map.CHIP_SIZE - 0.5f, p.y + Map.CHIP_SIZE + 0.001f, null));
					Assert.Equal(new[] { house, floor - 1 }, map.GetAddressFromScreen(p.x, p.y, null));
				}
			}
		}

		[Fact]
		public void RateConvertMapsRangesAndClampsWhenAsked()
		{
			// Reading the arguments as value, source range and target range: 5 of 0..10 gives 50
			// of 0..100, and 15 gives 150 unclamped or 100 clamped. A reversed target range turns
			// 2 into 80, and an empty source range 0..0 with clamping gives 2.
			Assert.Equal(50, GameUtil.RateConvert(5, 0, 10, 0, 100, false));
			Assert.Equal(150, GameUtil.RateConvert(15, 0, 10, 0, 100, false));
			Assert.Equal(100, GameUtil.RateConvert(15, 0, 10, 0, 100, true));
			Assert.Equal(0, GameUtil.RateConvert(-5, 0, 10, 0, 100, true));
			Assert.Equal(80, GameUtil.RateConvert(2, 0, 10, 100, 0, true));
			Assert.Equal(2, GameUtil.RateConvert(7, 0, 0, 0, 2, true));
			Assert.Equal(16f, GameUtil.RateConvert(96f, 0f, 96f, 0f, 16f, false));
		}
	}
}
