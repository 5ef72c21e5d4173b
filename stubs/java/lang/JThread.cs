// Stand-in for the Java-compat layer: java.lang.Thread (a real thread).
using System.Threading;

namespace java.lang
{
	public class JThread
	{
		private JRunnable runnable_;

		public JThread(JRunnable r)
		{
			runnable_ = r;
		}

		public void Start()
		{
			Thread t = new Thread(runnable_.Run);
			t.IsBackground = true;
			t.Start();
		}

		public static void Sleep(int ms)
		{
			Thread.Sleep(ms);
		}
	}
}
