/*
 * Holds save values in four arrays and writes or reads them as one binary record: a magic number,
 * then each array's length followed by its items, for ints, longs, strings and byte arrays in that
 * order. Read must follow the same order; on a wrong magic it returns false and leaves the arrays
 * untouched.
 */
using System.IO;

namespace main
{
	/// <summary>
	/// セーブデータの数値・文字列・バイナリの入れ物
	/// </summary>
	public class SaveData
	{
		private const int MAGIC = 0x4B544E31;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		public SaveData(int intNum, int lngNum, int strNum, int binNum)
		{
			ints = new int[intNum];
			lngs = new long[lngNum];
			strs = new string[strNum];
			bins = new byte[binNum][];
			for (int i = 0; i < strNum; i++) strs[i] = string.Empty;
			// Binary entries start as zero-length arrays because Write reads each entry's Length.
			for (int i = 0; i < binNum; i++) bins[i] = new byte[0];
		}

		public void Write(BinaryWriter w)
		{
			w.Write(MAGIC);
			w.Write(ints.Length);
			foreach (int v in ints) w.Write(v);
			w.Write(lngs.Length);
			foreach (long v in lngs) w.Write(v);
			w.Write(strs.Length);
			foreach (string v in strs) w.Write(v ?? string.Empty);
			w.Write(bins.Length);
			foreach (byte[] v in bins)
			{
				w.Write(v.Length);
				w.Write(v);
			}
		}

		/// <summary>
		/// 読み込む。データがなければfalse
		/// </summary>
		public bool Read(BinaryReader r)
		{
			if (r.ReadInt32() != MAGIC) return false;
			ints = new int[r.ReadInt32()];
			for (int i = 0; i < ints.Length; i++) ints[i] = r.ReadInt32();
			lngs = new long[r.ReadInt32()];
			for (int i = 0; i < lngs.Length; i++) lngs[i] = r.ReadInt64();
			strs = new string[r.ReadInt32()];
			for (int i = 0; i < strs.Length; i++) strs[i] = r.ReadString();
			bins = new byte[r.ReadInt32()][];
			// Each blob is stored as its length followed by its bytes. ReadBytes returns fewer
			// bytes if the stream ends early.
			for (int i = 0; i < bins.Length; i++) bins[i] = r.ReadBytes(r.ReadInt32());
			return true;
		}
	}
}
