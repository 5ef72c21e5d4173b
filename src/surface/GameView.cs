/*
 * Holds the fixed 240x240 game screen and the touch areas that forms register while drawing.
 * MainApp.Frame calls NextFrame before each frame, which drops the last frame's areas, so a Tap
 * between frames is tested against the areas drawn in the previous frame. CheckFirstTouch reports
 * that tap during the next frame only. Tap hands the hit area to the topmost form and, unless the
 * form declines, turns it into a touch value or a key press.
 */
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using form;

namespace surface
{
	/// <summary>
	/// ゲームのビュー：画面の大きさと、描いたフレームのタッチ範囲
	/// </summary>
	public class GameView
	{
		private const int GAME_W = 240;
		private const int GAME_H = 240;
		private static GameView instance;
		public int lastTouchX;
		public int lastTouchY;
		private bool firstTouch_;
		private bool touched_;
		private List<TouchComponent> touches_ = new List<TouchComponent>();

		public static GameView GetInstance()
		{
			if (instance == null) instance = new GameView();
			return instance;
		}

		public int GetGameWidth()
		{
			return GAME_W;
		}

		public int GetGameHeight()
		{
			return GAME_H;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}

		/// <summary>
		/// このフレームの前にタッチが始まったか
		/// </summary>
		public bool CheckFirstTouch(int key)
		{
			// This is true for exactly one frame after a tap, whichever key is asked.
			return firstTouch_;
		}

		/// <summary>
		/// 新しいフレーム：前のフレームのタッチ範囲を捨て、その間のタッチをこのフレームのものにする
		/// </summary>
		public void NextFrame()
		{
			touches_.Clear();
			firstTouch_ = touched_;
			touched_ = false;
		}

		// ------- タッチ範囲の登録（範囲なしは画面全体）-------
		public static void AddTouch(int id)
		{
			AddTouch(id, 0, null);
		}

		public static void AddTouch(int id, TouchOption opt)
		{
			AddTouch(id, 0, opt);
		}

		public static void AddTouch(int id, int value, TouchOption opt)
		{
			// Width and height of -1 mark a whole-screen area, which HitTest returns only when no
			// sized area contains the point.
			GetInstance().Regist(id, 0, 0, -1, -1, value, opt);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
		{
			AddTouch(g, id, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption opt)
		{
			GetInstance().Regist(id, x, y, w, h, value, opt);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, id, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value, TouchOption opt)
		{
			int[] spr = seb.GetSprite(frame, 0);
			// The area's width and height come from entries 4 and 5 of the sprite for that frame.
			TouchComponent c = GetInstance().Regist(id, x, y, spr[4], spr[5], value, opt);
			c.paintFrame = frame;
		}

		private TouchComponent Regist(int id, int x, int y, int w, int h, int value, TouchOption opt)
		{
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.x = x;
			c.y = y;
			c.w = w;
			c.h = h;
			c.value = value;
			c.option = opt;
			c.paintX = x;
			c.paintY = y;
			touches_.Add(c);
			return c;
		}

		public TouchEffect AddEffect(int type, int x, int y, int frame, TouchComponent c)
		{
			TouchEffect e = new TouchEffect();
			e.type_ = type;
			e.x_ = x;
			e.y_ = y;
			e.frame_ = frame;
			e.component_ = c;
			e.view_ = this;
			TouchEffectManager.GetInstance().effects_.Add(e);
			return e;
		}

		public TouchComponent GetComponent(int id, int value)
		{
			foreach (TouchComponent c in touches_)
			{
				// The first registered match wins.
				if (c.id == id && c.value == value) return c;
			}
			return null;
		}

		/// <summary>
		/// 手前（後に登録した）の範囲から探す。範囲のないものは最後に
		/// </summary>
		public TouchComponent HitTest(int x, int y)
		{
			TouchComponent whole = null;
			// The scan runs newest first, so an area drawn later, on top, wins. A button
			// registered after a whole-screen area is hit before it.
			for (int i = touches_.Count - 1; i >= 0; i--)
			{
				TouchComponent c = touches_[i];
				if (c.w < 0)
				{
					if (whole == null) whole = c;
					continue;
				}
				// Margins widen the box by left, top, right and bottom in that order; without
				// options there is no margin.
				int[] m = c.option != null ? c.option.margin_ : new int[4];
				if (x >= c.x - m[0] && x < c.x + c.w + m[2] && y >= c.y - m[1] && y < c.y + c.h + m[3]) return c;
			}
			return whole;
		}

		/// <summary>
		/// タップ：一番手前の範囲を最前面のフォームに渡し、フォームが処理しなければ範囲の意味を実行する
		/// </summary>
		public void Tap(int x, int y)
		{
			lastTouchX = x;
			lastTouchY = y;
			touched_ = true;
			TouchComponent c = HitTest(x, y);
			FormBase top = FormManager.GetInstance().GetTopForm();
			// A tap that hits no area, or comes with no form on top, still counts for
			// CheckFirstTouch.
			if (c == null || top == null) return;
			bool doDefault = true;
			if (top is MyFormBase)
			{
				// Events of types 0, 2 and 5 are all sent. If any handler returns false, the
				// default action is skipped, but the remaining types are still sent.
				foreach (int type in new int[] { 0, 2, 5 })
				{
					TouchEvent e = new TouchEvent();
					e.component = c;
					e.type = type;
					if (!((MyFormBase)top).OnTouchEvent(e)) doDefault = false;
				}
			}
			if (!doDefault) return;
			Canvas canvas = Canvas.GetInstance();
			// Ids 1, 18 and 4 press the key whose bit number is value, in the same bit layout as
			// the host's Keys table, so value 20 is enter.
			if (c.id == 1 || c.id == 18 || c.id == 4)
			{
				canvas.KeyClick(1 << c.value);
				return;
			}
			// 下位16ビットは符号付き（MyFormBase.Tv）
			int value = (short)(c.value & 0xFFFF);
			if (c.option != null && c.option.drag_ != null)
			{
				// タップは長さのないドラッグ：タップした所の目盛り {x, y, w, h, 目盛りの数}
				int[] d = c.option.drag_;
				// With d {20, 0, 200, 10, 5}, x 100 gives (80 * 5) / 200 = 2, and points outside
				// the bar are clamped to 0 or 4.
				value = System.Math.Clamp((x - d[0]) * d[4] / d[2], 0, d[4] - 1);
			}
			// Areas with value 0 set nothing. The key is the full c.value, and the value is its
			// signed low half or the drag step.
			if (c.value != 0) top.SetTouchValue(c.value, value);
			if (c.option != null && c.option.ext_ != 0) top.SetTouchValue(c.option.ext_, (short)(c.option.ext_ & 0xFFFF));
			// Id 2 also acts as Enter, which is how TitleForm's whole-screen area starts the game.
			if (c.id == 2) canvas.KeyClick(Canvas.KEY_ENTER);
		}
	}
}
