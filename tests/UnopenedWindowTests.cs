// 何からも開かれないが、Update に動きのあるウィンドウ
using data_melrolix;
using form;
using game_melrolix;
using main;
using Xunit;

namespace tests
{
	public class UnopenedWindowTests
	{
		private static SubForm Top(Game g)
		{
			// Fails the test unless the top form is a SubForm, and returns it typed so that type_
			// and its private fields can be read.
			return Assert.IsType<SubForm>(g.Top());
		}

		[Fact]
		public void TenantInfo2PagesAroundAndOpensServiceOnOffForItsTenant()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Tenant t = g.BuildShop();
				SubForm info = new SubForm(SubForm.TYPE_TENANT_INFO_2);
				// The window is not opened by any other form, so the test pushes it itself and
				// attaches the tenant after the push.
				FormManager.GetInstance().Push(info);
				info.SetTenant(t);
				g.Press(Game.LEFT);
				Assert.Equal(2, Game.Get<int>(info, "page_"));        // 3ページ目（ボーナスなし + 2）へ回る
				// RIGHT from the last page wraps back to page 0.
				g.Press(Game.RIGHT);
				Assert.Equal(0, Game.Get<int>(info, "page_"));
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_SERVICE_ONOFF, Top(g).type_);
				// The service window gets the same tenant instance, which is checked by reference.
				Assert.Same(t, Game.Get<Tenant>(Top(g), "tenant"));
				// SOFT2 closes the service window and returns to the same info window.
				g.Press(Game.SOFT2);
				Assert.Same(info, g.Top());
			}
		}

		[Fact]
		public void TwoChoiceReturnsItsChoiceAndTheLinkDialogOpensTheSite()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				SubForm two = Win.Push(g, new SubForm(21));
				// DOWN moves to the second choice, which comes back as result 1.
				g.Press(Game.DOWN).Press(Game.ENTER);
				Assert.Equal(1, Game.Get<int>(two, "result_"));
				Assert.IsType<TestForm>(g.Top());

				Win.Push(g, new SubForm(17));
				g.Press(Game.ENTER);
				// Opening the site shows up as a "[browser]" line in the captured output.
				Assert.Contains("[browser] " + AppData.SITE_URL, g.out_.ToString());
			}
		}

		[Fact]
		public void SpFloorDictionaryForBuyingShowsTheFloorOfItsValue()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// Floor 2 is marked found first, and after one frame the dictionary is on page 2,
				// the value it was made with.
				PlayerData.GetInstance().spFloor_numFind[2] = true;
				SubForm dic = Win.Push(g, new SubForm(SubForm.TYPE_SPFLOOR_DICTIONARY_TBUY, 2));
				g.Frames(1);
				Assert.Equal(2, Game.Get<int>(dic, "page_"));
				Assert.Contains("物産展会場", g.Screen());
			}
		}

		[Fact]
		public void TenantAndCustomerMenuOpensItsLists()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Win.Push(g, new SubForm(6, 0, 0));
				g.Press(Game.ENTER);
				Assert.Equal(SubForm.TYPE_TENANT_ALL, Top(g).type_);
			}
		}
	}
}
