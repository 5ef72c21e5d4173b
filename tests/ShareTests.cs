// 共有（画面写真と文を共有シートの代役へ）
using System.IO;
using System.Linq;
using ext.util;
using form;
using main;
using Xunit;

namespace tests
{
	public class ShareTests
	{
		static string ShareLine(Game g)
		{
			// Last console line starting with the share prefix, or null if there is none; TrimEnd
			// drops trailing whitespace such as a carriage return.
			return g.out_.ToString().Split('\n').LastOrDefault(l => l.StartsWith("[share] "))?.TrimEnd();
		}

		[Fact]
		public void MenuShareSendsTheStoreNameSiteAndAScreenshotThatExists()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				Assert.Equal(GameDefines.URL_SITE, AppData.SITE_URL);
				Win.Menu(g, 5);
				// Three frames pass before the console log is read.
				g.Frames(3);
				string line = ShareLine(g);
				Assert.NotNull(line);
				string head = "[share] text=「姫山百貨店」を経営中！ #開店デパート日記 url=" + GameDefines.URL_SITE + " image=";
				Assert.StartsWith(head, line);
				string image = line.Substring(head.Length);
				Assert.True(File.Exists(image), image);
				// The screenshot must lie inside this test's save folder, which Dispose deletes.
				Assert.StartsWith(Path.GetFullPath(g.save_), Path.GetFullPath(image));
				Assert.Contains("姫山百貨店", File.ReadAllText(image));   // 画面の写し
				Assert.Equal(3, ((SubForm)g.Top()).type_);             // 共有の窓は閉じてメニューに戻る
			}
		}

		[Fact]
		public void ShareTextSendsEmptyFieldsAsEmptyStrings()
		{
			using (Game g = new Game())
			{
				g.NewGame();
				// A null text and a missing image must both come out as empty fields.
				SNSShareUtil.ShareText(null, "u");
				g.Frames(1);
				Assert.Equal("[share] text= url=u image=", ShareLine(g));
			}
		}
	}
}
