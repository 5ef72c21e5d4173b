// Stand-in for the maker's framework (bririlin): the sound device; it keeps volumes and mutes and prints what it plays.
using System;

namespace bririlin.unity.ui
{
	public class SoundPlayer
	{
		private static SoundPlayer instance_;

		private int[] volumes_ = new int[] { 255, 255 }; // 0 BGM, 1 SE
		private bool[] mutes_ = new bool[2];

		public static SoundPlayer GetInstance()
		{
			if (instance_ == null) instance_ = new SoundPlayer();
			return instance_;
		}

		public void SetVolume(int ch, int vol)
		{
			volumes_[ch] = vol;
		}

		public void SetMute(int ch, bool mute)
		{
			mutes_[ch] = mute;
		}

		public void ReflectVolumeAndMute()
		{
			Console.WriteLine("[sound] volume bgm=" + volumes_[0] + (mutes_[0] ? "(mute)" : "") + " se=" + volumes_[1]);
		}

		public void Play(Sound s)
		{
			if (s.type_ >= 0 && s.type_ < mutes_.Length && mutes_[s.type_]) return;
			Console.WriteLine("[sound] play " + s);
		}
	}
}
