// Stand-in for the Java-compat layer: java.io.ByteArrayInputStream.
namespace java.io
{
	public class ByteArrayInputStream : InputStream
	{
		private byte[] buf_;
		private int pos_;

		/// <summary>
		/// A null array is accepted here and fails only at the first Read, whereas Java's
		/// constructor already throws NullPointerException.
		/// </summary>
		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
		}

		public override int Read()
		{
			if (pos_ >= buf_.Length) return -1;
			return buf_[pos_++];
		}
	}
}
