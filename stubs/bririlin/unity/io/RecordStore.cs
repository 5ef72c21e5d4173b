// Stand-in for the maker's framework (bririlin): record stores, kept as files <save folder>/rs<store>/<index>.rec.
using System;
using System.IO;

namespace bririlin.unity.io
{
	public class RecordStore
	{
		private int id_;

		private RecordStore(int id)
		{
			id_ = id;
		}

		// セーブフォルダ (KAITEN_SAVE_DIR, 無ければ カレントの save)
		internal static string GetSaveDir()
		{
			string dir = Environment.GetEnvironmentVariable("KAITEN_SAVE_DIR");
			if (string.IsNullOrEmpty(dir)) dir = "save";
			return Path.GetFullPath(dir);
		}

		private static string GetStoreDir(int store)
		{
			return Path.Combine(GetSaveDir(), "rs" + store);
		}

		private static string GetRecordPath(int store, int index)
		{
			return Path.Combine(GetStoreDir(store), index + ".rec");
		}

		public static void CreateRecordStore()
		{
			Directory.CreateDirectory(GetSaveDir());
		}

		public static RecordStore OpenRecordStore(int id)
		{
			Directory.CreateDirectory(GetStoreDir(id));
			return new RecordStore(id);
		}

		// 無いレコードは例外
		public static byte[] ReadRecord(int store, int index)
		{
			return File.ReadAllBytes(GetRecordPath(store, index));
		}

		// 書けなければ IOException
		public static void WriteRecord(int store, int index, byte[] data)
		{
			try
			{
				Directory.CreateDirectory(GetStoreDir(store));
				File.WriteAllBytes(GetRecordPath(store, index), data);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new IOException(e.Message, e);
			}
		}

		public byte[] ReadRecord(int index)
		{
			return ReadRecord(id_, index);
		}

		public void AddRecord(int size)
		{
			AddRecord(new byte[size]);
		}

		public void AddRecord(byte[] data)
		{
			WriteRecord(id_, GetNumRecords(), data);
		}

		// 0 から続くレコードの数
		public int GetNumRecords()
		{
			int n = 0;
			while (File.Exists(GetRecordPath(id_, n))) n++;
			return n;
		}

		public void RemoveLastRecord()
		{
			int n = GetNumRecords();
			if (n > 0) File.Delete(GetRecordPath(id_, n - 1));
		}

		public void CloseRecordStore()
		{
		}
	}
}
