// Stand-in for the Java-compat layer: java.lang.Runnable.
namespace java.lang
{
	public interface JRunnable
	{
		void Run();
	}
}
