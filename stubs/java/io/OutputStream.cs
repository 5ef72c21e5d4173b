// Stand-in for the Java-compat layer: java.io.OutputStream.
namespace java.io
{
	public abstract class OutputStream
	{
		// 下位 8 ビットを書く
		public abstract void Write(int b);

		public virtual void Close()
		{
		}
	}
}
