// Stand-in for the maker's framework (bririlin): a sound of a resource package.
namespace bririlin.unity.ui
{
	public class Sound
	{
		private int index_;
		private int loop_;
		internal int type_ = -1; // 0 BGM, 1 SE

		public Sound(int index)
		{
			index_ = index;
		}

		public void SetLoop(int n)
		{
			loop_ = n;
		}

		public void SetSoundType(int t)
		{
			type_ = t;
		}

		public override string ToString()
		{
			return "sound#" + index_;
		}
	}
}
