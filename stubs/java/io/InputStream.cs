// Stand-in for the Java-compat layer: java.io.InputStream.
namespace java.io
{
	public abstract class InputStream
	{
		// 次のバイト (0..255), 終わりは -1
		public abstract int Read();

		public virtual void Close()
		{
		}
	}
}
