// Stand-in for the maker's framework (bririlin): the phone's screen and keypad.
using System;
using bririlin.unity.surface;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		// DoJa のキーコードをビットにしたもの
		public const int KEY_3 = 1 << 3;
		public const int KEY_LEFT = 1 << 16;
		public const int KEY_UP = 1 << 17;
		public const int KEY_RIGHT = 1 << 18;
		public const int KEY_DOWN = 1 << 19;
		public const int KEY_ENTER = 1 << 20;
		public const int KEY_OK = KEY_ENTER;
		public const int KEY_SOFT1 = 1 << 21;
		public const int KEY_SOFT2 = 1 << 22;

		private static Canvas instance_;

		private int queued_;          // KeyClick で押されて次の DecideKeyState を待つキー
		private int state_;           // このフレームに押されているキー
		private int pulse_;           // このフレームに押され始めたキー
		private int[] held_ = new int[32]; // キーごとの押され続けたフレーム数
		private int repeatInterval_ = 10;
		private int doubleInterval_;
		private bool linearFilter_;

		public static Canvas GetInstance()
		{
			if (instance_ == null) instance_ = new Canvas();
			return instance_;
		}

		public static void OpenBrowser(string url)
		{
			Console.WriteLine("[browser] " + url);
		}

		public static void VersionUp(string url)
		{
			Console.WriteLine("[browser] " + url);
		}

		// キーを押す (次の DecideKeyState から 1 フレームだけ)
		public void KeyClick(int keys)
		{
			queued_ |= keys;
		}

		// このフレームのキーを確定する
		public void DecideKeyState()
		{
			int last = state_;
			state_ = queued_;
			queued_ = 0;
			pulse_ = state_ & ~last;
			for (int i = 0; i < 32; i++)
			{
				if ((state_ & (1 << i)) != 0) held_[i]++;
				else held_[i] = 0;
			}
		}

		public bool CheckKeyState(int key)
		{
			return (state_ & key) != 0;
		}

		public bool CheckKeyPulse(int key)
		{
			return (pulse_ & key) != 0;
		}

		// 押した瞬間、または押し続けて間隔ごと
		public bool CheckKeyRepeat(int key)
		{
			for (int i = 0; i < 32; i++)
			{
				if ((key & (1 << i)) == 0 || held_[i] == 0) continue;
				if (held_[i] == 1) return true;
				if (repeatInterval_ > 0 && held_[i] > repeatInterval_ && (held_[i] - 1) % repeatInterval_ == 0) return true;
			}
			return false;
		}

		// このフレームのキーを消す
		public void ClearKeyBuffer()
		{
			state_ = 0;
			pulse_ = 0;
			for (int i = 0; i < 32; i++) held_[i] = 0;
		}

		public int GetKeypadState()
		{
			return state_;
		}

		public void SetKeyRepeatInterval(int n)
		{
			repeatInterval_ = n;
		}

		public void SetKeyDoubleInterval(int n)
		{
			doubleInterval_ = n;
		}

		public void SetLinearFilterEnable(bool on)
		{
			linearFilter_ = on;
		}

		public int GetWidth()
		{
			return 240;
		}

		public int GetHeight()
		{
			return 240;
		}

		public SurfaceManagerBase GetSurfaceManager()
		{
			return SurfaceManagerBase.current_;
		}
	}
}
