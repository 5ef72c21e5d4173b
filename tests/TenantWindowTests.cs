// テナント一覧、売上、レベルアップとボーナスポイント、サービスの装備、サービスショップ
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class TenantWindowTests
	{
		const int KEY_3 = 1 << 3;

		static SubForm Top(Game g)
		{
			// Fails the test unless the top form is a SubForm, and returns it typed.
			return Assert.IsType<SubForm>(g.Top());
		}

		// 店を建て、そのテナントの情報キーでレベルアップ画面を開く
		static Tenant LevelUp(Game g)
		{
			g.NewGame();
			Tenant t = g.BuildShop();
			// Setting the customer count to the level 0 threshold makes the info key open the
			// level-up window instead of the info window.
			t.tenantData.tenant_numCustomer = t.chip_tenant.GetNumNextLvUp(0);
			g.Press(KEY_3);
			Assert.Equal(SubForm.TYPE_TENANT_LVUP, Top(g).type_);
			return t;
		}

		[Fact]
		public void TenantListEnterFocusesTheCameraOnTheTenant()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Tenant t = g.BuildShop();
				// Moves the cursor away for 31 frames so that the later focus check has something
				// to prove.
				g.Press(Game.UP, 30);
				Win.Menu(g, 3, 3);
				// The marker shows this tenant's row as selected, so Enter picks it.
				Assert.Contains("▶" + t.chip_tenant.name_, g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
				Assert.Equal(Camera.CAMERA_MODE_AUTO_FOCUS, Camera.GetInstance().camera_mode);
				// カーソルはそのテナントの上に来て、3 で情報が開く
				for (int i = 0; i < 60; i++) g.Frames(1).CloseWindows();
				Assert.Equal(new[] { t.house_number, t.floor }, Camera.GetInstance().cursor_address);
				HumanManager.GetInstance().Clear();
				g.Press(KEY_3).CloseTalks();
				Assert.Equal(SubForm.TYPE_TENANT_INFO, Top(g).type_);
			}
		}

		[Fact]
		public void IncomeShowsThisYearAndLastYearAndEnterCloses()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// Index 1 holds last year's data, so the amount must appear only on page 2.
				PlayerData.GetInstance().player_income[1][PlayerData.REPORT_TENANT][0][0] = 1234;
				Win.Menu(g, 3, 1);
				Assert.Contains("今年の売上 1/2", g.Screen());
				Assert.DoesNotContain("1,234万円", g.Screen());
				g.Press(Game.DOWN);
				Assert.Contains("去年の売上 2/2", g.Screen());
				Assert.Contains("1,234万円", g.Screen());
				g.Press(Game.DOWN);
				Assert.Contains("今年の売上 1/2", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void LevelUpLeadsToBonusPointsWithinBoundsAndConfirmApplies()
		{
			using (Game g = new Game())
			{
				TenantData t = LevelUp(g).tenantData;
				// Two Enters skip the effect and close the level-up window, which leads to the
				// bonus window with three points.
				Assert.Contains("Lv2になりました!", g.Screen());
				g.Press(Game.ENTER).Press(Game.ENTER);      // 演出を飛ばして閉じる
				Assert.Equal(SubForm.TYPE_TENANT_BONUS, Top(g).type_);
				Assert.Contains("残りﾎﾟｲﾝﾄ 3", g.Screen());

				g.Press(Game.UP);                            // 0 より下には振れない
				Assert.Contains("残りﾎﾟｲﾝﾄ 3", g.Screen());
				g.Press(Game.DOWN).Press(Game.DOWN).Press(Game.DOWN).Press(Game.DOWN);   // 残りより多くは振れない
				Assert.Contains("残りﾎﾟｲﾝﾄ 0", g.Screen());
				Assert.Contains("+3", g.Screen());
				Assert.Equal(new[] { 0, 0, 0, 0, 0, 3 }, t.tenant_bonusParam);   // 決定まではそのまま

				g.Press(Game.ENTER).Press(Game.ENTER);      // 決定へ、決定
				Assert.IsType<TestForm>(g.Top());
				// After confirming, the three points move to the first stat and the spare slot
				// drops to 0.
				Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 }, t.tenant_bonusParam);

				// 同じ店がもう1軒：ポイントはレベルの上がった方に
				t.tenant_bonusParam[5] = 3;
				// Thirteen frames of RIGHT move the cursor to another cell for the second shop.
				g.Press(Game.RIGHT, 12);
				Tenant t2 = g.BuildShop();
				Assert.NotSame(t, t2.tenantData);
				t2.tenantData.tenant_numCustomer = t2.chip_tenant.GetNumNextLvUp(0);
				g.Press(KEY_3).Press(Game.ENTER).Press(Game.ENTER);
				Assert.Same(t2, Game.Get<Tenant>(Top(g), "tenant"));
			}
		}

		[Fact]
		public void BonusWithPointsLeftAsksAndNoKeepsTheWindow()
		{
			using (Game g = new Game())
			{
				TenantData t = LevelUp(g).tenantData;
				g.Press(Game.ENTER).Press(Game.ENTER);
				g.Press(Game.RIGHT).Press(Game.DOWN);       // 話題に1
				g.Press(Game.ENTER).Press(Game.ENTER);
				Assert.Contains("ﾎﾞｰﾅｽﾎﾟｲﾝﾄがまだありますが", g.Screen());
				g.Press(Game.DOWN).Press(Game.ENTER);       // いいえ
				Assert.Equal(SubForm.TYPE_TENANT_BONUS, Top(g).type_);
				// Answering no leaves the data untouched, so all three points still sit in the
				// spare slot.
				Assert.Equal(3, t.tenant_bonusParam[5]);
				g.Press(Game.ENTER);
				g.Press(Game.ENTER);                         // はい
				Assert.IsType<TestForm>(g.Top());
				// Yes keeps one point in the second stat and leaves the other two in the spare
				// slot.
				Assert.Equal(new[] { 0, 1, 0, 0, 0, 2 }, t.tenant_bonusParam);
			}
		}

		[Fact]
		public void ServiceIsEquippedFromTheTenantInfoAndTakenOff()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Tenant t = g.BuildShop();
				PlayerData p = PlayerData.GetInstance();
				// One held unit of service 0 is needed before the equip list can offer it.
				p.item_numHave[0] = 1;
				g.Press(KEY_3).CloseTalks();
				Assert.Equal(SubForm.TYPE_TENANT_INFO, Top(g).type_);
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SKILL_EQUIP, Top(g).type_);
				Assert.Contains("枠1 なし", g.Screen());
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SKILL_ALL, Top(g).type_);
				Assert.Contains("試食コーナー", g.Screen());
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SKILL_EQUIPCHANGE, Top(g).type_);
				Assert.Contains("「試食コーナー」", g.Screen());
				g.Press(Game.ENTER).Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SKILL_EQUIP, Top(g).type_);
				Assert.Contains("枠1 試食コーナー", g.Screen());
				Assert.Equal(0, t.tenantData.service_id[0]);
				// Equipping moves the unit from the held count into slot 0 of the tenant; SOFT1
				// reverses both.
				Assert.Equal(0, p.item_numHave[0]);

				g.Press(Game.SOFT1);                         // 外す
				Assert.Equal(-1, t.tenantData.service_id[0]);
				Assert.Equal(1, p.item_numHave[0]);
			}
		}

		[Fact]
		public void TenantWithoutServiceSlotsCannotEquip()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Tenant t = g.BuildShop();
				t.tenantData.num_serviceEquip = 0;
				// The info window is built and pushed directly, so no cursor or people are
				// involved.
				SubForm info = new SubForm(SubForm.TYPE_TENANT_INFO);
				info.SetTenant(t);
				Win.Push(g, info);
				g.Press(Game.ENTER);
				// With zero slots, Enter gives a type 1 message window instead of the equip
				// window.
				Assert.Equal(1, Top(g).type_);
				Assert.Contains("装備できません", g.Screen());
			}
		}

		[Fact]
		public void ShopBuysAServiceAndFindsIt()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				PlayerData p = PlayerData.GetInstance();
				Win.Menu(g, 2, 1);
				Assert.Contains("サービスショップ", g.Screen());
				g.Press(Game.ENTER);
				// Type 40 is the buy list, and its first row is service 0.
				Assert.Equal(40, Top(g).type_);
				Assert.Contains("試食コーナー", g.Screen());
				g.Press(Game.ENTER);
				Assert.Contains("試食コーナーを購入しました!", g.Screen());
				Assert.Equal(1, p.item_numHave[0]);
				Assert.True(p.item_numFind[0]);
				// Money starts at 3000, so one purchase leaves 3000 minus the buy price.
				Assert.Equal(3000 - AppData.GetInstance().service[0].buy_price_, AppData.GetInstance().save_.lngs[0]);

				// 取引終了
				g.Press(Game.ENTER).Press(Game.SOFT2);
				Assert.Equal(SubForm.TYPE_SKILL_BUY_TOP, Top(g).type_);
				// LEFT then Enter picks the end-trading row on the shop top.
				g.Press(Game.LEFT).Press(Game.ENTER);
				Assert.Contains("取引を終了しますか", g.Screen());
				g.Press(Game.ENTER);
				Assert.IsType<TestForm>(g.Top());
			}
		}

		[Fact]
		public void ShopRefusesWhenMoneyIsShortOrNinetyNineAreHeld()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				PlayerData p = PlayerData.GetInstance();
				AppData apdat = AppData.GetInstance();
				Win.Menu(g, 2, 1);
				g.Press(Game.ENTER);
				// One below the price is the largest balance that must still be refused.
				apdat.save_.lngs[0] = apdat.service[0].buy_price_ - 1;
				g.Press(Game.ENTER);
				Assert.Contains("お金が足りません", g.Screen());
				Assert.Equal(0, p.item_numHave[0]);

				g.Press(Game.ENTER);
				apdat.save_.lngs[0] = apdat.service[0].buy_price_;
				// With 99 held, even exactly enough money is refused and the count stays at 99.
				p.item_numHave[0] = 99;
				g.Press(Game.ENTER);
				Assert.Contains("それ以上は購入できません", g.Screen());
				Assert.Equal(99, p.item_numHave[0]);
			}
		}

		[Fact]
		public void ShopSellsAnOwnedServiceForHalfItsPrice()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				PlayerData p = PlayerData.GetInstance();
				AppData apdat = AppData.GetInstance();
				Win.Menu(g, 2, 1);
				// Enter opens the list, then two rounds of buy and close leave two units held, and
				// SOFT2 returns to the shop top.
				g.Press(Game.ENTER).Press(Game.ENTER).Press(Game.ENTER).Press(Game.ENTER).Press(Game.ENTER).Press(Game.SOFT2);
				long money = apdat.save_.lngs[0];
				g.Press(Game.RIGHT).Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SKILL_SELL, Top(g).type_);
				// Only owned services are listed for sale.
				Assert.DoesNotContain("笑顔の接客", g.Screen());
				g.Press(Game.ENTER);
				Assert.Contains("試食コーナーを売却しました!", g.Screen());
				Assert.Equal(1, p.item_numHave[0]);
				// The sale adds 5 to the money, half of this service's price as the test name
				// states.
				Assert.Equal(money + 5, apdat.save_.lngs[0]);
				g.Press(Game.ENTER);
				// 1/99 is the remaining held count against the cap.
				Assert.Contains("1/99", g.Screen());

				// 最後の1つを売ると一覧から消える
				g.Press(Game.ENTER).Press(Game.ENTER);
				Assert.Contains("サービスがありません", g.Screen());
				g.Press(Game.SOFT2);
				Assert.Equal(SubForm.TYPE_SKILL_BUY_TOP, Top(g).type_);
			}
		}
	}
}
