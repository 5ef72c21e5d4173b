/*
 * Xunit tests of booting against the test server. They check that a first start registers,
 * downloads and loads, and that a later start does neither; that a newer server version leads to
 * the browser; that a failed connection or an unreadable table stops the boot with an error code;
 * and that held scores return on a new install. Each test wraps a Game in using, drives it with
 * Start, WaitFor, Press and Frames, and then checks the save folders, AppData and the screen text.
 */
using System;
using System.IO;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
using Xunit;

namespace tests
{
	public class BootTests
	{
		[Fact]
		public void FirstStartRegistersDownloadsLoadsAndShowsTheTitle()
		{
			using (Game game = new Game())
			{
				game.Start().WaitFor<TitleForm>();
				AppData apdat = AppData.GetInstance();
				// Eight files in rs1 plus rs0/1.rec show that the download and the load reached
				// disk. strs[2] is expected to be "1" because the server's regist counter starts
				// at 0 and hands out 1 first.
				Assert.Equal(8, Directory.GetFiles(Path.Combine(game.save_, "rs1")).Length);
				Assert.True(File.Exists(Path.Combine(game.save_, "rs0", "1.rec")));
				Assert.Equal(21, apdat.chipModels_K_.Length);
				Assert.Equal("1", apdat.sysSave_.strs[2]);
				Assert.Contains("開店デパート日記", game.Screen());
			}
		}

		[Fact]
		public void LaterStartNeitherRegistersNorDownloads()
		{
			using (Game game = new Game())
			{
				game.Start().WaitFor<TitleForm>();
				string rs1 = Path.Combine(game.save_, "rs1");
				// The write time of each rs1 file is recorded before the server is stopped, so a
				// second start that tried to register or download could not succeed. Unchanged
				// times then show that the files were not rewritten.
				var before = Directory.GetFiles(rs1).ToDictionary(f => f, File.GetLastWriteTimeUtc);
				game.server_.Stop();

				game.Start().WaitFor<TitleForm>();
				Assert.Equal(before, Directory.GetFiles(rs1).ToDictionary(f => f, File.GetLastWriteTimeUtc));
				Assert.Equal("1", AppData.GetInstance().sysSave_.strs[2]);
				Assert.Equal(21, AppData.GetInstance().chipModels_K_.Length);
			}
		}

		[Fact]
		public void NewerVersionOnTheServerAsksThenOpensTheBrowser()
		{
			// The server's newest version is set 80 above APPLI_VERSION, so the boot sees an
			// update.
			using (Game game = new Game(newest: AppData.APPLI_VERSION + 80))
			{
				game.Start().WaitFor<SubForm>();
				Assert.Contains("ｱﾌﾟﾘのﾊﾞｰｼﾞｮﾝｱｯﾌﾟを行います", game.Screen());
				game.Press(Game.ENTER);
				// Enter on the notice is expected to print the browser line with VERSIONUP_URL and
				// to leave no form open.
				Assert.Contains("[browser] " + AppData.VERSIONUP_URL, game.out_.ToString());
				Assert.Null(game.Top());
			}
		}

		[Fact]
		public void UnreachableServerShowsTheHttpErrorAndHashShowsTheException()
		{
			using (Game game = new Game(server: "http://127.0.0.1:1/"))
			{
				BootForm.errcode = 0;
				game.Start();
				// Frames are run until the boot form closes, with at most 200 frames.
				for (int i = 0; i < 200 && game.Top() != null; i++) game.Frames(1);
				Assert.Null(game.Top());
				Assert.Equal(1, BootForm.errcode);
				string http = AppData.GetInstance().GetHttpErrorText();
				Assert.StartsWith("通信に失敗しました", http);
				// Some [dialog] line in the captured output must carry both errcode : 1 and the
				// HTTP error text at its end.
				Assert.Contains(game.out_.ToString().Split('\n'), l => l.StartsWith("[dialog] ") && l.Contains("errcode : 1") && l.TrimEnd().EndsWith(http));

				// 失敗する間 # を押し続けると例外の画面
				game.Start();
				for (int i = 0; i < 200 && !(game.Top() is SpForm); i++)
				{
					// The comment above calls 1 << 11 the # key. It is clicked every frame while
					// the boot keeps failing.
					Canvas.GetInstance().KeyClick(1 << 11);
					game.Frames(1);
				}
				Assert.IsType<SpForm>(game.Top());
			}
		}

		[Fact]
		public void UnreadableTableRowFailsTheLoadWithErrcode2()
		{
			// The shipped data folder is copied to a new temp folder so that the edit below never
			// touches the shared copy. The finally block deletes the copy.
			string data = Path.Combine(Path.GetTempPath(), "kaiten-data-" + Guid.NewGuid().ToString("N"));
			string src = Path.Combine(AppContext.BaseDirectory, "data");
			foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(data, Path.GetRelativePath(src, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			string tenant = Path.Combine(data, "g00", "tenant.txt");
			// The last field of the 八百屋 row becomes x, so that row no longer reads as the test
			// expects and the load fails with errcode 2.
			File.WriteAllText(tenant, File.ReadAllText(tenant).Replace("12,八百屋,0,1,0,1,30,30", "12,八百屋,0,1,0,1,30,x"));
			// Null held scores make this server answer score with 0,0.
			server.GameServer srv = new server.GameServer(data, AppData.APPLI_VERSION, null);
			srv.Start();
			try
			{
				using (Game game = new Game(server: srv.address_))
				{
					BootForm.errcode = 0;
					game.Start().WaitFor<SubForm>();
					Assert.Equal(2, BootForm.errcode);
					Assert.Contains("読み込みに失敗しました", game.Screen());
				}
			}
			finally
			{
				srv.Stop();
				Directory.Delete(data, true);
			}
		}

		[Fact]
		public void NewInstallTakesBackTheScoresTheServerHolds()
		{
			using (Game game = new Game(held: new long[] { 1200, 3400 }))
			{
				game.Start().WaitFor<TitleForm>();
				SaveData sys = AppData.GetInstance().sysSave_;
				// The held 1200 and 3400 come back as lngs[0] and lngs[2], and both record names
				// become [以前のスコア].
				Assert.Equal(1200, sys.lngs[0]);
				Assert.Equal(3400, sys.lngs[2]);
				Assert.Equal("[以前のスコア]", sys.strs[0]);
				Assert.Equal("[以前のスコア]", sys.strs[1]);

				// 30回ごとの登録し直しでは手元の記録のまま
				sys.lngs[0] = 5000;
				// The local score is raised to 5000 and ints[5] is cleared before saving. The
				// restart must keep 5000 and not take the server's 1200 back.
				sys.ints[5] = 0;
				AppData.GetInstance().SaveSystem();
				game.Start().WaitFor<TitleForm>();
				Assert.Equal(5000, AppData.GetInstance().sysSave_.lngs[0]);
			}
		}
	}
}
