// Stand-in for the maker's framework (bririlin): big-endian reads and writes, as Java's DataInputStream/DataOutputStream.
using System;
using System.IO;
using java.io;

namespace bririlin.unity.util
{
	public class StreamUtil
	{
		private static int ReadByte(InputStream s)
		{
			int b = s.Read();
			if (b < 0) throw new EndOfStreamException();
			return b;
		}

		public static void WriteInt(OutputStream os, int v)
		{
			os.Write((v >> 24) & 0xFF);
			os.Write((v >> 16) & 0xFF);
			os.Write((v >> 8) & 0xFF);
			os.Write(v & 0xFF);
		}

		public static int ReadInt(InputStream s)
		{
			int b0 = ReadByte(s);
			int b1 = ReadByte(s);
			int b2 = ReadByte(s);
			int b3 = ReadByte(s);
			return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
		}

		public static void WriteFloat(OutputStream os, float v)
		{
			WriteInt(os, BitConverter.SingleToInt32Bits(v));
		}

		public static float ReadFloat(InputStream s)
		{
			return BitConverter.Int32BitsToSingle(ReadInt(s));
		}

		public static void WriteBoolean(OutputStream os, bool v)
		{
			os.Write(v ? 1 : 0);
		}

		public static bool ReadBoolean(InputStream s)
		{
			return ReadByte(s) != 0;
		}

		// 終わりまで読む
		public static byte[] Read(InputStream s)
		{
			MemoryStream ms = new MemoryStream();
			int b;
			while ((b = s.Read()) >= 0) ms.WriteByte((byte)b);
			return ms.ToArray();
		}
	}
}
