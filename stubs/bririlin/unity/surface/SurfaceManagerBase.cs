// Stand-in for the maker's framework (bririlin): the surface manager (the screen's views).
namespace bririlin.unity.surface
{
	public class SurfaceManagerBase
	{
		internal static SurfaceManagerBase current_;
		private static bool autoGLRenderA_;
		private static bool autoGLRenderB_;

		protected SurfaceManagerBase()
		{
			current_ = this;
		}

		public static void SetAutoGLRender(bool a, bool b)
		{
			autoGLRenderA_ = a;
			autoGLRenderB_ = b;
		}

		// 画面の回転を確かめる (この代役では見た目は変わらない)
		public virtual void CheckScreenRotation(bool force)
		{
		}
	}
}
