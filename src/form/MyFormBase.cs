namespace form {

	using Graphics = bririlin.unity.ui.Graphics;

	using FormBase = bririlin.unity.form.FormBase;
	using IApplication = bririlin.unity.ui.IApplication;
	using Canvas = bririlin.unity.ui.Canvas;
	using SoundPlayer = bririlin.unity.ui.SoundPlayer;
	using GamePad = surface.GamePad;
	using SurfaceManager = surface.SurfaceManager;
	using Camera = game_melrolix.Camera;
	using TouchEffectManager = surface.TouchEffectManager;
	using Font = bririlin.unity.ui.Font;
	using JString = java.lang.JString;
	using JMath = java.lang.JMath;
    using StringEx = java.lang.StringEx;
    using Config = bririlin.common.cfg.Config;

	using Language = bririlin.unity.util.Language;
	using StringUtil = bririlin.unity.util.StringUtil;
	using BitUtil = bririlin.unity.util.BitUtil;
	using GameView = surface.GameView;
	using TouchEvent = bririlin.unity.surface.TouchEvent;
	using TextFormat = bririlin.unity.ui.TextFormat;
	using TouchOption = bririlin.unity.surface.TouchOption;
	using ArgumentException = System.ArgumentException;


	/// <summary>
	/// フォーム共通クラス
	/// </summary>
	public class MyFormBase : FormBase
	{
		//------- メンバ変数 -------
		internal IApplication app_; // アプリケーションクラス
		internal main.AppData apdat_;
		internal Canvas canvas_; // アクティビティ
		internal FormManager formMan_; // フォームマネージャ
		public static GameView view_; // ビュー
		internal GamePad pad_; // マルチタッチパネル
		internal Camera camera_; // ゲーム描画関連のクラス
		internal int update_; // アップデートした回数（フレーム数）
		internal int draw_; // 描画した回数（フレーム数）
		internal SubForm dialog_; // ダイアログ画面
		internal int result_;
		internal int arwFrame_;

		internal static readonly int WNDRET_TOP = 0;

		public struct sTouchPoint
		{
			public int id;
			public int x;
			public int y;
			public int w;
			public int h;
			public int val;
			public TouchOption opt;
		}
		private java.util.Vector<sTouchPoint> touchList_ = new java.util.Vector<sTouchPoint>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"> フォームID </param>
		internal MyFormBase(int id) : base(id)
		{
		}

		//------- 定数 -------
		internal static readonly int TITLE_HEIGHT = 16; // タイトルの高さ

		//------- ウィンドウフラグ -------
		internal static readonly int WNDFLAG_LEFT_ARW = 0x01;
		internal static readonly int WNDFLAG_RIGHT_ARW = 0x02;
		internal static readonly int WNDFLAG_BOX = 0x04;

		//------- drawWindowの戻り値-------
		internal static readonly int WNDRET_RIGHT = 1;
		internal static readonly int WNDRET_BOTTOM = 2;
		internal static readonly int WNDRET_LEFT = 3;
		internal static readonly int WNDRET_WIDTH = 8;
		internal static readonly int WNDRET_HEIGHT = 9;
		internal static readonly int WNDRET_BOX_TOP = 4;
		internal static readonly int WNDRET_BOX_RIGHT = 5;
		internal static readonly int WNDRET_BOX_BOTTOM = 6;
		internal static readonly int WNDRET_BOX_LEFT = 7;
		internal static readonly int WNDRET_BOX_WIDTH = 10;
		internal static readonly int WNDRET_BOX_HEIGHT = 11;
		internal static readonly int WNDRET_BOX_END = 12;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns> 初期化に成功すればTrue </returns>
		public override bool Init()
		{
			// The shared singletons are fetched again on every Init, so a form always uses the
			// current instances rather than ones captured when it was constructed.
			app_ = IApplication.GetCurrentApp();
			apdat_ = main.AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();

			view_ = SurfaceManager.view_; // ビュー
			pad_ = SurfaceManager.gpad_; // マルチタッチパネル
			camera_ = Camera.GetInstance(); // ゲーム描画関連のクラス

			// -1 is the result value until Pop(int) stores one.
			result_ = -1;

			canvas_.DecideKeyState();
			// The touch surface is removed both here and in Finish, so a form starts and ends
			// without touch areas left on the view.
			TouchEffectManager.GetInstance().RemoveSurface(view_);
			return true;
		}

		/// <summary>
		/// アップデート処理
		/// </summary>
		/// <returns> 成功すればTrue </returns>
		public override bool Update()
		{
			++update_;
			// The counter goes back to 0 when it reaches int.MaxValue, so it never overflows to a
			// negative number. Code that takes it modulo a small number therefore always gets a
			// non-negative phase.
			if (update_ == int.MaxValue)
			{
				update_ = 0;
			}
			return true;
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="g"> 描画オブジェクト </param>
		public override void Draw(Graphics g)
		{
			++draw_;
			// Same wrap as the update counter. DrawWindow uses draw_ % 20 / 5 as an arrow phase of
			// 0 to 3.
			if (draw_ == int.MaxValue)
			{
				draw_ = 0;
			}
		}

		/// <summary>
		/// 復帰処理（フォームがスタックされているときだけ呼ぶ）
		/// </summary>
		/// <returns> 成功すればTrue </returns>
		public override bool Resume()
		{
			return true;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		/// <returns> 成功すればTrue </returns>
		public override bool Finish()
		{
			TouchEffectManager.GetInstance().RemoveSurface(view_);
			return true;
		}

		/// <summary>
		/// 数字をカンマで区切った文字列に変更する
		/// </summary>
		/// <param name="value"> 数値 </param>
		/// <param name="cs"> カンマで区切るならばTrue </param>
		/// <returns> 文字列 </returns>
		public static string Unit(long value, bool cs)
		{
			// The sign is kept apart and only the digits of the absolute value are grouped.
			// Otherwise a comma could end up next to the minus sign.
			bool neg = value < 0;
			string val = JString.ValueOf(JMath.Abs(value));

			if (cs)
			{
                string str = val;
                val = "";
                int cnt = 0;
                for (int i = StringEx.Length(str) - 1; i >= 0; --i)
                {
                    // Digits are read from the right. A comma goes in before every third digit but
                    // never at the very end. Example: 1234567 gives "1,234,567", and -1234 gives
                    // "-1,234".
                    if (cnt > 0 && (cnt % 3) == 0) val = ',' + val;
                    val = StringEx.CharAt(str, i) + val;
                    ++cnt;
                }
            }
			if (neg) val = "-" + val;
			return val;
		}

		/// <summary>
		/// 数字をカンマで区切った文字列に変更する
		/// </summary>
		/// <param name="value"> 数値 </param>
		/// <returns> 文字列 </returns>
		internal static string Comma(long value)
		{
			return Unit(value, true);
		}

		/// <summary>
		/// 文字列の長さを足りない分だけスペースで埋めて返す
		/// </summary>
		/// <param name="str"> 文字列 </param>
		/// <param name="len"> 最大長 </param>
		/// <returns> 文字列 </returns>
		internal string Format(string str, int len)
		{
            return StringUtil.FormatString(str, len);
        }

		/// <summary>
		/// 文字列の長さを足りない分だけ指定の文字で埋めて返す
		/// </summary>
		/// <param name="str"> 文字列 </param>
		/// <param name="len"> 最大長 </param>
		/// <param name="padding"> 埋め合わせに使う文字 </param>
		/// <returns> 文字列 </returns>
		internal string Format(string str, int len, char padding)
		{
            return StringUtil.FormatString(str, len, padding);
        }

		/// <summary>
		/// 数値の長さを足りない分だけスペースで埋めて返す
		/// </summary>
		/// <param name="v"> 数値 </param>
		/// <param name="len"> 最大長 </param>
		/// <returns> 文字列 </returns>
		internal string Format(int v, int len)
		{
            return StringUtil.FormatString((JString.ValueOf(v)), len);
        }

		/// <summary>
		/// 数値の長さを足りない分だけ指定の文字で埋めて返す
		/// </summary>
		/// <param name="v"> 数値 </param>
		/// <param name="len"> 最大長 </param>
		/// <param name="padding"> 埋め合わせに使う文字 </param>
		/// <returns> 文字列 </returns>
		internal string Format(int v, int len, char padding)
		{
            return StringUtil.FormatString((JString.ValueOf(v)), len, padding);
        }

		/// <summary>
		/// 数値の長さを足りない分だけスペースで埋めて返す
		/// </summary>
		/// <param name="v"> 数値 </param>
		/// <param name="len"> 最大長 </param>
		/// <returns> 文字列 </returns>
		internal string Format(long v, int len)
		{
            return StringUtil.FormatString((JString.ValueOf(v)), len);
        }

		/// <summary>
		/// 数値の長さを足りない分だけ指定の文字で埋めて返す
		/// </summary>
		/// <param name="v"> 数値 </param>
		/// <param name="len"> 最大長 </param>
		/// <param name="padding"> 埋め合わせに使う文字 </param>
		/// <returns> 文字列 </returns>
		internal string Format(long v, int len, char padding)
		{
            return StringUtil.FormatString((JString.ValueOf(v)), len, padding);
        }



		/// <summary>
		/// 文字列中に・を含んでいるならば置き換えて返す
		/// </summary>
		/// <param name="text"> 文字列 </param>
		/// <param name="arg"> ・と差し替える文字列 </param>
		/// <returns> 文字列 </returns>
		public static string Replace(string text, string arg)
		{
            return StringUtil.Replace(text, arg);
        }

		/// <summary>
		/// 文字列が指定の文字列を含んでいるならば置き換えて返す
		/// </summary>
		/// <param name="text"> 文字列 </param>
		/// <param name="oldStr"> 置き換える前の文字列 </param>
		/// <param name="newStr"> 置き換え後の文字列 </param>
		/// <returns> 文字列 </returns>
		public string Replace(string text, string oldStr, string newStr)
		{
            return StringUtil.Replace(text, oldStr, newStr);
        }

		/// <summary>
		/// フォームが最前面にあるかを調べる
		/// </summary>
		/// <returns> 最前面ならばTrue </returns>
		internal bool Active()
		{
			FormManager fm = FormManager.GetInstance();
			// The form counts as active only when it is on top of the form stack and the
			// application also has focus.
			return this == fm.GetTopForm() && app_.Focus();
		}

		/// <summary>
		/// ダイアログ画面を追加で開く
		/// </summary>
		/// <param name="text"> ダイアログの文字列 </param>
		/// <returns> ダイアログ画面を追加で開けたらTrue </returns>
		internal bool Push(string text)
		{
			// Only the overloads that take choices keep the dialog in dialog_.
			return Push(SubForm.MakeDialog(text));
		}

		/// <summary>
		/// ダイアログ画面を追加で開く
		/// </summary>
		/// <param name="text"> ダイアログの文字列 </param>
		/// <param name="cmds"> 選択肢の文字列 </param>
		/// <returns> ダイアログ画面を追加で開けたらTrue </returns>
		internal bool Push(string text, string cmds)
		{
			dialog_ = SubForm.MakeDialog(text, cmds);
			return Push(dialog_);
		}

		/// <summary>
		/// ダイアログ画面を追加で開く
		/// </summary>
		/// <param name="text"> ダイアログの文字列 </param>
		/// <param name="cmds"> 選択肢の文字列 </param>
		/// <param name="defaultSelect"> デフォルト選択項目 </param>
		/// <returns> ダイアログ画面を追加で開けたらTrue </returns>
		internal bool Push(string text, string cmds, int defaultSelect)
		{
			dialog_ = SubForm.MakeDialog(text, cmds, defaultSelect);
			return Push(dialog_);
		}

		/// <summary>
		/// フォームをスタックから削除する
		/// </summary>
		/// <param name="result"> 呼び出し元に戻す値 </param>
		/// <returns> 戻すならばTrue </returns>
		internal bool Pop(int result)
		{
			// result_ is set before the pop, so it already holds the value when control returns to
			// the form underneath.
			result_ = result;
			return Pop();
		}

		/// <summary>
		/// フラグをチェックする
		/// </summary>
		/// <param name="flag"> チェックするフラグ </param>
		/// <param name="bit"> 立っているか確認するビット </param>
		internal bool Check(int flag, int bit)
		{
			return (flag & bit) != 0;
		}

		/// <summary>
		/// 日本語かどうかを判断する
		/// </summary>
		/// <returns> 日本語であればTrue </returns>
		internal static bool Jp()
		{
            return bririlin.unity.util.Language.Japanese();
		}

		/// <summary>
		/// 英語かどうかを判断する
		/// </summary>
		/// <returns> 英語であればTrue </returns>
		internal static bool En()
		{
            return bririlin.unity.util.Language.English();
		}

		/// <summary>
		/// タッチ情報を取得する
		/// </summary>
		/// <param name="type"> 取得したいタッチ情報の種類 </param>
		/// <param name="index"> 0固定 </param>
		/// <returns> タッチ情報 </returns>
		public override int GetTouchValue(int type, int index) // タッチ情報を取得する
		{
			// Only the upper 16 bits pick the setting. The lower 16 bits carry a value packed by
			// Tv, and index is not used.
			type = (int)(type & 0xFFFF0000);
			switch (type)
			{
				case 0x00010000:
					// ソフトキー
					return 0;
				case 0x00060000:
					// リニアフィルタ設定
					return apdat_.save_.ints[10];
				case 0x00070000:
					// カーソル位置（設定）
					return apdat_.save_.ints[11];
				case 0x00080000:
					// BGM音量 [3] .
					return apdat_.sysSave_.ints[3];
				case 0x00090000:
					// 効果音の音量 [3] .
					return apdat_.sysSave_.ints[4];
				case 0x000A0000:
					// 英語か日本語かを取得する.
					return apdat_.sysSave_.ints[14];
				case 0x000B0000:
					// オフスクリーンモードを取得する
					return apdat_.sysSave_.ints[13];
				// An unknown type throws only when Config.PRINT is set. Otherwise it quietly
				// returns 0.
				default:
					if (Config.PRINT)
					{
						throw new ArgumentException("getTouchValue() : not found value type (" + type + ")");
					}
					break;
			}
			return 0;
		}

		/// <summary>
		/// タッチ情報を設定する
		/// </summary>
		/// <param name="type"> 取得したいタッチ情報の種類 </param>
		/// <param name="value"> タッチ値 </param>
		public override void SetTouchValue(int type, int value) // タッチ情報を設定する
		{
			SoundPlayer sound = SoundPlayer.GetInstance();
			// The lower 16 bits are cleared the same way as in GetTouchValue, so a value packed by
			// Tv selects the same case.
			type = (int)(type & 0xFFFF0000);
			switch (type)
			{
				case 0x00010000: // ソフトキー
					// value is a bit position, so 2 sends key mask 4.
					canvas_.KeyClick((1 << value));
					break;
				case 0x00060000: // リニアフィルタ設定
					apdat_.save_.ints[10] = value;
					// Only the value 1 turns filtering on. The offscreen is reset and every form
					// is redrawn so the change shows right away.
					canvas_.SetLinearFilterEnable(value == 1);
					camera_.ResetOffscreen();
					formMan_.DrawAllForms();
					break;
				case 0x00070000: // カーソル位置（設定）
					apdat_.save_.ints[11] = value;
					break;
				case 0x00080000: // BGM音量
					// The sound state is changed only when the level really changes. The level is
					// scaled by 51, so level 5 gives 255, and level 0 also mutes the channel.
					if (apdat_.sysSave_.ints[3] != value)
					{
						apdat_.sysSave_.ints[3] = value;
                        sound.SetVolume(0, apdat_.sysSave_.ints[3] * 51);
						sound.SetMute(0, apdat_.sysSave_.ints[3] == 0);
						sound.ReflectVolumeAndMute();
					}
					break;
				case 0x00090000: // 効果音の音量
					if (apdat_.sysSave_.ints[4] != value)
					{
						apdat_.sysSave_.ints[4] = value;
                        sound.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
						sound.SetMute(1, apdat_.sysSave_.ints[4] == 0);
						// The test sound plays only when the effect volume changes, so setting the
						// same level again stays silent.
						sound.ReflectVolumeAndMute();

                        sound.Play(apdat_.resSound_.sound[9]);
					}
					break;
				case 0x000A0000: // 英語か日本語か [2]
					apdat_.sysSave_.ints[14] = value;
					// These cached values are set to -1 and every form is redrawn after the
					// language value changes.
					apdat_.offYear_ = -1;
					apdat_.offMonth_ = -1;
					apdat_.offWeek_ = -1;
					apdat_.offMoney_ = -1;
					apdat_.offSeason_ = -1;
					formMan_.DrawAllForms();
					break;
				case 0x000B0000: // オフスクリーンモードを設定する
					apdat_.sysSave_.ints[13] = value;
					// -1 is passed on to SetOrientation as it is. Any other mode applies the
					// current orientation again.
					if (value == -1) app_.SetOrientation(-1);
					else app_.SetOrientation(app_.GetOrientation());
					camera_.ResetOffscreen();
					formMan_.DrawAllForms();
					// The surface manager can be null, so the rotation check is skipped when there
					// is none.
					if (canvas_.GetSurfaceManager() != null)
						canvas_.GetSurfaceManager().CheckScreenRotation(true);
					break;
				default:
					if (Config.PRINT)
					{
						throw new ArgumentException("setTouchValue() : not found value type (" + type + ")");
					}
					break;
			}
		}

		/// <summary>
		/// タッチイベント
		/// </summary>
		/// <param name="e"> タッチイベント </param>
		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		/// <summary>
		/// タッチ値とタッチ情報を合体して数値にして返す
		/// </summary>
		/// <param name="type"> 取得したいタッチ情報の種類 </param>
		/// <param name="value"> タッチ値 </param>
		/// <returns> タッチ値とタッチ情報を合体した数値 </returns>
		public int Tv(int type, int value)
		{
			// & binds tighter than |, so only the low 16 bits of value are merged into type.
			// Example: Tv(0x00080000, 3) is 0x00080003, and a value of -1 fills the low half with
			// 0xFFFF.
			return type | (short)value & 0xFFFF;
		}

		/// <summary>
		/// ウィンドウを表示する
		/// </summary>
		/// <param name="g"> 描画オブジェクト </param>
		/// <param name="width"> ウィンドウの幅 </param>
		/// <param name="height"> ウィンドウの高さ </param>
		/// <param name="title"> タイトル </param>
		/// <param name="sideSpace"> 上下左右の余白 </param>
		/// <param name="topSpace"> 上の余白 </param>
		/// <param name="bottomSpace"> 下の余白 </param>
		/// <param name="flag"> フラグ </param>
		/// <returns> ウィンドウの位置情報 </returns>
		internal int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int flag)
		{
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, -1, flag, 0, -1);
		}

		/// <summary>
		/// ウィンドウを表示する
		/// </summary>
		/// <param name="g"> 描画オブジェクト </param>
		/// <param name="width"> ウィンドウの幅 </param>
		/// <param name="height"> ウィンドウの高さ </param>
		/// <param name="title"> タイトル </param>
		/// <param name="sideSpace"> 上下左右の余白 </param>
		/// <param name="topSpace"> 上の余白 </param>
		/// <param name="bottomSpace"> 下の余白 </param>
		/// <param name="flag"> フラグ </param>
		/// <param name="page"> 現在のページ番号 </param>
		/// <param name="pageMax"> 最大ページ数 </param>
		/// <returns> ウィンドウの位置情報 </returns>
		internal int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int flag, int page, int pageMax)
		{
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, -1, flag, 0, -1);
		}

		/// <summary>
		/// ウィンドウを表示する
		/// </summary>
		/// <param name="g"> 描画オブジェクト </param>
		/// <param name="width"> ウィンドウの幅 </param>
		/// <param name="height"> ウィンドウの高さ </param>
		/// <param name="title"> タイトル </param>
		/// <param name="sideSpace"> 上下左右の余白 </param>
		/// <param name="topSpace"> 上の余白 </param>
		/// <param name="bottomSpace"> 下の余白 </param>
		/// <param name="barArwSpace"> バーの矢印の位置 </param>
		/// <param name="flag"> フラグ </param>
		/// <returns> ウィンドウの位置情報 </returns>
		internal virtual int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag)
		{
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, barArwSpace, flag, 0, -1);
		}

		/// <summary>
		/// One array is reused by every DrawWindow call. A caller that needs the result after the
		/// next call must copy it.
		/// </summary>
		private int[] drawWindow_tmp;

		/// <summary>
		/// ウィンドウを表示する
		/// </summary>
		/// <param name="g"> 描画オブジェクト </param>
		/// <param name="width"> ウィンドウの幅 </param>
		/// <param name="height"> ウィンドウの高さ </param>
		/// <param name="title"> タイトル </param>
		/// <param name="sideSpace"> 上下左右の余白 </param>
		/// <param name="topSpace"> 上の余白 </param>
		/// <param name="bottomSpace"> 下の余白 </param>
		/// <param name="barArwSpace"> バーの矢印の位置 </param>
		/// <param name="flag"> フラグ </param>
		/// <param name="page"> 現在のページ番号 </param>
		/// <param name="pageMax"> 最大ページ数 </param>
		/// <returns> ウィンドウの位置情報 </returns>
		internal int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag, int page, int pageMax)
		{
			// The array size is WNDRET_BOX_END (12), which covers every WNDRET_ index from 0 to
			// 11.
			if (drawWindow_tmp == null) drawWindow_tmp = new int[WNDRET_BOX_END];
			apdat_.DrawWindow(g, width, height, 0, title);
			if (apdat_.IsTopForm(this))
			{
				// The arrow phase follows arwFrame_ when barArwSpace is given, and follows draw_
				// when it is -1.
				arwFrame_ = (arwFrame_ + 1) % int.MaxValue;
				int left = (120 - barArwSpace - 6) - (arwFrame_ % 20 / 5);
				int right = 120 + barArwSpace + 3 + arwFrame_ % 20 / 5;
				if (barArwSpace == -1)
				{
					left = 120 - width / 2 + 15 - (draw_ % 20 / 5);
					right = 120 + width / 2 - 15 + (draw_ % 20 / 5) - 5;
				}
			}
			// The window is centred on 120, the middle of a 240-wide layout, and the title strip
			// sits above TOP. Example: for 200x170 the values are top 51, left 20, right 220,
			// bottom 205, width 201 and height 155. Widths and heights include both edges.
			drawWindow_tmp[WNDRET_TOP] = 120 - height / 2 + TITLE_HEIGHT;
			drawWindow_tmp[WNDRET_LEFT] = 120 - width / 2;
			drawWindow_tmp[WNDRET_RIGHT] = drawWindow_tmp[WNDRET_LEFT] + width;
			drawWindow_tmp[WNDRET_BOTTOM] = drawWindow_tmp[WNDRET_TOP] + height - TITLE_HEIGHT;
			drawWindow_tmp[WNDRET_WIDTH] = drawWindow_tmp[WNDRET_RIGHT] - drawWindow_tmp[WNDRET_LEFT] + 1;
			drawWindow_tmp[WNDRET_HEIGHT] = drawWindow_tmp[WNDRET_BOTTOM] - drawWindow_tmp[WNDRET_TOP] + 1;
			// The inner box is the window area shrunk by sideSpace on both sides, by topSpace at
			// the top and by bottomSpace at the bottom.
			drawWindow_tmp[WNDRET_BOX_LEFT] = drawWindow_tmp[WNDRET_LEFT] + sideSpace;
			drawWindow_tmp[WNDRET_BOX_RIGHT] = drawWindow_tmp[WNDRET_RIGHT] - sideSpace;
			drawWindow_tmp[WNDRET_BOX_TOP] = drawWindow_tmp[WNDRET_TOP] + topSpace;
			drawWindow_tmp[WNDRET_BOX_BOTTOM] = drawWindow_tmp[WNDRET_BOTTOM] - bottomSpace;
			drawWindow_tmp[WNDRET_BOX_WIDTH] = drawWindow_tmp[WNDRET_BOX_RIGHT] - drawWindow_tmp[WNDRET_BOX_LEFT] + 1;
			drawWindow_tmp[WNDRET_BOX_HEIGHT] = drawWindow_tmp[WNDRET_BOX_BOTTOM] - drawWindow_tmp[WNDRET_BOX_TOP] + 1;
			if (BitUtil.Check(flag, WNDFLAG_BOX))
			{
				apdat_.DrawBox(g, drawWindow_tmp[WNDRET_BOX_LEFT], drawWindow_tmp[WNDRET_BOX_TOP], drawWindow_tmp[WNDRET_BOX_RIGHT], drawWindow_tmp[WNDRET_BOX_BOTTOM]);
			}
			return drawWindow_tmp;
		}

		/// <summary>
		/// ボックスのヘッダーのY座標を取得する
		/// </summary>
		/// <param name="boxTop"> ボックスの上部分 </param>
		/// <returns> ボックスのヘッダーのY座標 </returns>
		public static int GetBoxHeaderY(int boxTop)
		{
			// The header sits one title height above the top of the box.
			return boxTop - TITLE_HEIGHT;
		}

		/// <summary>
		/// ボックスのフッターのY座標を取得する
		/// </summary>
		/// <param name="boxBottom"> ボックスの下部分 </param>
		/// <returns> ボックスのフッターのY座標 </returns>
		public static int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 4;
		}

		/// <summary>
		/// 言語に合わせて文字列を変換する
		/// </summary>
		/// <param name="text"> 文字列 </param>
		/// <returns> 文字列 </returns>
		public static string LT(string text)
		{
            return Language.TranslateText(text, true);
        }

		/// <summary>
		/// 言語に合わせて文字列を変換する
		/// </summary>
		/// <param name="text"> 文字列 </param>
		/// <param name="arg"> ・と差し替える文字列 </param>
		/// <returns> 文字列 </returns>
		public static string LT(string text, string arg)
		{
            // The text is translated first and then ・ is replaced. The inserted argument is
            // therefore never translated.
            return Replace(Language.TranslateText(text, true), arg);
        }

		/// <summary>
		/// 言語に合わせて文字列を変換する
		/// </summary>
		/// <param name="text"> 文字列 </param>
		/// <param name="arg"> ・と差し替える数値 </param>
		/// <returns> 文字列 </returns>
		public static string LT(string text, long arg)
		{
            return Replace(Language.TranslateText(text, true), JString.ValueOf(arg));
		}

		/// <summary>
		/// 言語に合わせて文字列フォーマットを作成する（ただのラッパー）
		/// </summary>
		/// <param name="format"> 文字列 </param>
		/// <returns> 文字列フォーマット </returns>
		public TextFormat LF(string format)
		{
            return TextFormat.Create(format);
		}

		/// <summary>
		/// 単位つき数値を言語毎指定単位に合わせて数値と指定単位の文字列にして返す
		/// </summary>
		/// <param name="value"> 資金の単位 </param>
		/// <param name="text"> 単位 </param>
		/// <returns> 文字列 </returns>
		public static string YEN(string text, long value)
		{
            return YEN(text, value, true);
        }

        /// <summary>
        /// 単位つき数値を言語毎指定単位に合わせて数値と指定単位の文字列にして返す
        /// </summary>
        /// <param name="value"> 資金の単位 </param>
        /// <param name="text"> 単位 </param>
        /// <param name="comma"> カンマフラグ </param>
        /// <returns> 文字列 </returns>
        public static string YEN(string text, long value, bool comma)
		{
            // For languages other than Japanese and US English, yen amounts are multiplied by 100
            // and given the 币 suffix. Example: 5 円 becomes "500币".
            if (bririlin.unity.util.Language.GetLanguageCode() != "ja-JP" && bririlin.unity.util.Language.GetLanguageCode() != "en-US")
            {
                if (text.Equals("円") || text.Equals("\\"))
                {
                    value *= 100;
                }
                return (comma ? Comma(value) : "" + value) + "币";
            }

            // ints[14] == 1 picks dollar output at 100 yen to the dollar.
            bool dl = main.AppData.GetInstance().sysSave_.ints[14] == 1;
			if (text.Equals("万円") || text.Equals("万"))
			{
				if (dl)
				{
					if (value <= -10)
					{
                        // Here value is in units of 10,000 yen, so value / 10 is thousands of
                        // dollars. The last digit becomes hundreds of dollars. Example: 123 gives
                        // "$12,300", and -123 gives "$-12,300".
                        return "$" + (comma ? Comma(value / 10L) : ("" + value / 10L)) + "," + JMath.Abs(value % 10L) + "00";
                    }
                    else if (value < 0)
					{
                        // When -10 < value < 0, the remainder keeps its sign. Example: -5 gives
                        // "$-500".
                        return "$" + value % 10L + "00";
                    }
                    else if (value == 0)
					{
                        return "$0";
                    }
					else if (value >= 10)
					{
						return "$" + (comma ? Comma(value / 10L) : ("" + value / 10L)) + "," + value % 10L + "00";
					}

					return "$" + value % 10L + "00";
				}
				else
				{
					// Outside Japanese, 10,000-yen units are shown in thousands of yen. Example:
					// 123 gives "¥1,230k". Japanese falls through and ends as "123万円".
					if (!Jp()) return "¥" + (comma ? Comma(value * 10L) : ("" + value * 10L)) + "k";
				}
			}
			else if (text.Equals("円"))
			{
				if (dl) return "$" + (comma ? Comma(value / 100L) : ("" + value / 100L));
				else if (!Jp()) return "¥" + (comma ? Comma(value) : ("" + value));
			}
			else if (text.Equals("\\"))
			{
				if (dl) return "$" + (comma ? Comma(value / 100L) : ("" + value / 100L));
				else if (!Jp()) return "¥" + (comma ? Comma(value) : ("" + value));
				else return "\\" + (comma ? Comma(value) : ("" + value));
			}
			// Any other unit is divided by 100 in dollar mode and has the unit text added at the
			// end.
			if (dl) return (comma ? Comma(value / 100L) : ("" + value / 100L)) + text;
			else return (comma ? Comma(value) : ("" + value)) + text;
		}
		/// <summary>
		/// 単位つき数値を言語毎指定単位に合わせて数値と指定単位の文字列にして返す
		/// </summary>
		/// <param name="value"> 資金の単位 </param>
		/// <param name="text"> 単位 </param>
		/// <returns> 文字列 </returns>
		public static string UNI(string text, long value)
		{
			return UNI(text, value, true);
		}

		/// <summary>
		/// 単位つき数値を言語毎指定単位に合わせて数値と指定単位の文字列にして返す
		/// </summary>
		/// <param name="value"> 資金の単位 </param>
		/// <param name="text"> 単位 </param>
		/// <param name="comma"> カンマフラグ </param>
		/// <returns> 文字列 </returns>
		public static string UNI(string text, long value, bool comma)
		{
			// In Japanese the unit text is kept. In other languages 万 units become thousands with
			// a "k", and any other unit is dropped.
			if (Jp()) return JString.ValueOf((comma ? Comma(value) : "" + value)) + text;
			if (text.Contains("万"))
			{
				return (comma ? Comma(value * 10L) : ("" + value * 10L)) + "k";
			}
			return JString.ValueOf((comma ? Comma(value) : ("" + value)));
		}
		/// <summary>
		/// タッチ情報リスト
		/// </summary>
		public void ResetTouchList()
		{
			touchList_.Clear();
		}
		/// <summary>
		/// タッチ情報リストを作成
		/// </summary>
		/// <param name="id"> GameView.LEFT,GameView.UP他（swingにあるGameviewもろもろ）</param>
		/// <param name="x"> </param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		/// <param name="h"></param>
		/// <param name="val"></param>
		/// <param name="opt"></param>
		public void AddTouchList(int id, int x = 0, int y = 0, int w = 0, int h = 0, int val = 0,
													TouchOption opt = null)
		{
			sTouchPoint pt = new sTouchPoint();
			pt.id = id;
			pt.x = x;
			pt.y = y;
			pt.w = w;
			pt.h = h;
			pt.val = val;
			pt.opt = opt;
			touchList_.Add(pt);
		}
		/// <summary>
		/// タッチ情報リストをGameView情報として登録
		/// </summary>
		/// <param name="g"></param>
		public void AttachTouchList(Graphics g)
		{
			for (int i = 0 ; i < touchList_.Size() ; i++)
			{
				sTouchPoint pt = touchList_.ElementAt(i);

				// Id 2 is registered by id only, and its position, size and value are ignored.
				if (pt.id == 2)
				{
					//通常
					GameView.AddTouch(pt.id);
				}
				else
				{
					// A null option selects the AddTouch overload that takes no option.
					if (pt.opt != null)
					{
						//オプション
						GameView.AddTouch(g, pt.id, pt.x, pt.y, pt.w, pt.h, pt.val, pt.opt);
					}
					else
					{
						//通常

						GameView.AddTouch(g, pt.id, pt.x, pt.y, pt.w, pt.h, pt.val);
					}
				}
			}
		}




	}

}
