// Stand-in for the Java-compat layer: java.io.ByteArrayOutputStream.
using System.IO;

namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		private MemoryStream buf_ = new MemoryStream();

		public override void Write(int b)
		{
			buf_.WriteByte((byte)b);
		}

		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}
	}
}
