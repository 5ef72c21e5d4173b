// Stand-in for the maker's framework (bririlin): a resource package (a text naming its images, sprite sheets and sounds).
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;

namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		public Sound[] sound = new Sound[0];

		public ResourceManager(string a, string b, string c, string d, string e, string f, string g)
		{
		}

		// 行 "img <数> <幅> <高さ>", "seb <数> <幅> <高さ>", "sound <数>" (同じ種類の行は後ろに足す)
		public void Load(byte[] data, int mode)
		{
			List<Image> imgs = new List<Image>(img);
			List<Seb> sebs = new List<Seb>(seb);
			List<Sound> sounds = new List<Sound>(sound);
			string[] lines = Encoding.UTF8.GetString(data).Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string[] f = lines[i].Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0) continue;
				int n = int.Parse(f[1]);
				for (int j = 0; j < n; j++)
				{
					if (f[0] == "img") imgs.Add(new Image(int.Parse(f[2]), int.Parse(f[3])));
					else if (f[0] == "seb") sebs.Add(new Seb(int.Parse(f[2]), int.Parse(f[3])));
					else if (f[0] == "sound") sounds.Add(new Sound(sounds.Count));
				}
			}
			img = imgs.ToArray();
			seb = sebs.ToArray();
			sound = sounds.ToArray();
		}

		public void Load(string file, int mode)
		{
			Load(Storage.Read(3, false, file), mode);
		}

		public void Dispose()
		{
			img = new Image[0];
			seb = new Seb[0];
			sound = new Sound[0];
		}

		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame)
		{
		}
	}
}
