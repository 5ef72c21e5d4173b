/*
 * Xunit tests of build, destruct and move mode and of the tenant level-up, all driven through the
 * menus of a new game, plus direct checks of Map.CanPut on a cleared map. The menu tests read
 * money from save_.lngs[0] and the placed tenant from Map.GetOrigin at cell (15, 5), where the
 * build cursor puts the shop. Game.BuildShop sets up that shop for the later tests.
 */
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class BuildTests
	{
		private static long Money()
		{
			return AppData.GetInstance().save_.lngs[0];
		}

		[Fact]
		public void BuildListShopThenEnterBuildsAtTheCursor()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				game.Press(Game.SOFT1).Press(Game.ENTER);
				// 同じフレームに積んだ説明と一覧は、説明が先
				Assert.StartsWith("ここでは建物を", game.Talk());
				game.CloseTalks();
				// The talk must be closed before the build list, type_ 19, becomes the top form.
				Assert.Equal(19, Assert.IsType<SubForm>(game.Top()).type_);
				game.Press(Game.DOWN).Press(Game.ENTER);
				game.WaitFor<TestForm>(1);
				Assert.Contains("建設: 八百屋", game.Screen());
				game.Press(Game.ENTER);

				Tenant t = Map.GetInstance().GetOrigin(15, 5);
				Assert.Equal("八百屋", t.chip_tenant.name_);
				// A new game starts with 3000 money here, and building takes exactly the shop's
				// build_cost_.
				Assert.Equal(3000 - t.chip_tenant.build_cost_, Money());
				Assert.NotNull(t.tenantData);
				Assert.True(PlayerData.GetInstance().tenantData_v.IndexOf(t.tenantData) >= 0);
				Assert.Contains("八百屋を建てました", game.Screen());
			}
		}

		[Fact]
		public void ShortMoneyIsRefusedInTheBuildListAndInBuildMode()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				AppData.GetInstance().save_.lngs[0] = 10;
				game.Press(Game.SOFT1).Press(Game.ENTER).CloseTalks().Press(Game.DOWN).Press(Game.ENTER);
				// With only 10 money, picking the shop leaves a type 1 window with the shortfall
				// message instead of entering build mode.
				Assert.Equal(1, Assert.IsType<SubForm>(game.Top()).type_);
				Assert.Contains("資金が足りません", game.Screen());

				// 建設モードに入ってから足りなくなる
				AppData.GetInstance().save_.lngs[0] = 3000;
				// Money is restored so that build mode opens, then cut again before confirming,
				// which tests the check at placement time apart from the one in the list.
				game.Press(Game.ENTER).Press(Game.ENTER).WaitFor<TestForm>(1);
				AppData.GetInstance().save_.lngs[0] = 10;
				game.Press(Game.ENTER);
				Assert.Contains("資金が足りません", game.Screen());
				Assert.Null(Map.GetInstance().GetOrigin(15, 5));
				Assert.Equal(10, Money());
			}
		}

		[Fact]
		public void DestructModeRemovesTheTenant()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				game.BuildShop();
				game.Press(Game.SOFT1).Press(Game.ENTER).Press(Game.ENTER).WaitFor<TestForm>(1);
				Assert.Equal(TestForm.STATE_DESTRUCT, TestForm.state_);
				game.Press(Game.ENTER);
				Assert.Null(Map.GetInstance().GetOrigin(15, 5));
				Assert.False(Map.GetInstance().tenant[5][15].flg_exist);
				// The grid is indexed [floor][house], so cell (15, 5) is tenant[5][15]. Removing
				// the shop also drops its data from the player's list.
				Assert.Equal(0, PlayerData.GetInstance().tenantData_v.Size());
			}
		}

		[Fact]
		public void MoveModeCostsFiftyAndMovesTheTenant()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				TenantData data = game.BuildShop().tenantData;
				game.Press(Game.SOFT1).Press(Game.ENTER).Press(Game.RIGHT).Press(Game.ENTER);
				game.CloseWindows();
				Assert.Equal(TestForm.STATE_MOVE, TestForm.state_);
				long money = Money();
				// Eight RIGHT presses are expected to land the cursor on (16, 5), one cell right
				// of the shop. The money read just before is then compared against the 50 charge.
				game.Press(Game.ENTER).Press(Game.RIGHT, 8);
				Assert.Equal(new[] { 16, 5 }, Camera.GetInstance().cursor_address);
				game.Press(Game.ENTER);

				Assert.Null(Map.GetInstance().GetOrigin(15, 5));
				Tenant moved = Map.GetInstance().GetOrigin(16, 5);
				// The moved tenant keeps the same TenantData, and that data's parent now points to
				// the new Tenant.
				Assert.Same(data, moved.tenantData);
				Assert.Same(moved, data.parent);
				Assert.Equal(money - 50, Money());
			}
		}

		[Fact]
		public void InfoKeyLevelsUpATenantWithEnoughCustomers()
		{
			using (Game game = new Game())
			{
				game.NewGame();
				TenantData data = game.BuildShop().tenantData;
				// Customers are set to exactly the next level's threshold, and HumanManager is
				// cleared so that no customers are on the map when the key is pressed.
				data.tenant_numCustomer = data.model_.GetNumNextLvUp(data.tenant_lv);
				HumanManager.GetInstance().Clear();
				game.Press(1 << 3);
				Assert.Equal(1, data.tenant_lv);
				Assert.Equal(3, data.tenant_bonusParam[5]);
				Assert.Equal(SubForm.TYPE_TENANT_LVUP, Assert.IsType<SubForm>(game.Top()).type_);
			}
		}

		[Fact]
		public void CanPutRefusesTakenAndOutsideCellsButNotTheMovedTenant()
		{
			Map map = Map.GetInstance();
			// Map is a shared singleton, so this test clears it before and after to leave no
			// tenants for other tests.
			map.Clear();
			ChipModel shop2 = new ChipModel(13, "13,ブティック,0,1,1,2,31,120,3,3,30,40,20,30,40,0,0,1");
			ChipModel stairs = new ChipModel(1, "1,階段,2,0,6,1,9,10,1,0,0,0,0,0,50,0,0,1");
			Tenant t = map.Put(shop2, 10, 3);
			// The shop placed at (10, 3) also answers GetOrigin at (11, 3), so it spans two cells
			// across.
			Assert.Same(t, map.GetOrigin(11, 3));
			// Origins 9 and 11 overlap the shop. Passing the shop itself as the last argument lets
			// it overlap its own cells, as a move needs.
			Assert.False(map.CanPut(shop2, 9, 3, null));
			Assert.False(map.CanPut(shop2, 11, 3, null));
			Assert.True(map.CanPut(shop2, 11, 3, t));
			Assert.True(map.CanPut(shop2, 12, 3, null));
			// At the last house column, HOUSE_NUM - 1, a two-cell shop has no room.
			Assert.False(map.CanPut(shop2, Map.HOUSE_NUM - 1, 0, null));
			// The stairs are refused at (10, 2) just below the shop and on the top floor, but are
			// allowed at (10, 1).
			Assert.False(map.CanPut(stairs, 10, 2, null));
			Assert.False(map.CanPut(stairs, 0, Map.FLOOR_NUM - 1, null));
			Assert.True(map.CanPut(stairs, 10, 1, null));
			map.Remove(t);
			Assert.True(map.CanPut(shop2, 10, 3, null));
			map.Clear();
		}
	}
}
