using System.IO;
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
				Assert.Equal(8, Directory.GetFiles(Path.Combine(game.save_, "rs1")).Length);
				Assert.True(File.Exists(Path.Combine(game.save_, "rs0", "1.rec")));
				Assert.Equal(21, apdat.chipModels_K_.Length);
				Assert.Equal("1", apdat.sysSave_.strs[2]);
				Assert.Contains("開店デパート日記", game.Screen());
			}
		}
	}
}
