// Stand-in for the maker's framework (bririlin): reading the entries of a zip (jar) held in memory.
using System.IO;
using System.IO.Compression;
using java.io;

namespace bririlin.unity.io
{
	public class JarInflater
	{
		private ZipArchive zip_;

		public JarInflater(byte[] jar)
		{
			zip_ = new ZipArchive(new MemoryStream(jar), ZipArchiveMode.Read);
		}

		public InputStream GetInputStream(string entry)
		{
			ZipArchiveEntry e = zip_.GetEntry(entry);
			if (e == null) throw new FileNotFoundException("no entry in jar: " + entry);
			using (Stream s = e.Open())
			{
				MemoryStream ms = new MemoryStream();
				s.CopyTo(ms);
				return new ByteArrayInputStream(ms.ToArray());
			}
		}

		public void Close()
		{
			zip_.Dispose();
		}
	}
}
