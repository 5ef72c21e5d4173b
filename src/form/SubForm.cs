/*
 * Holds the SubForm part that is not drawing: type and setting constants, per-window state,
 * constructors and factories, lifecycle overrides and menu input. A window is built by a
 * constructor or by MakeDialog, MakeTalkForm or MakeShareWindow, which set type_ and its payload.
 * Init then prepares per-type data such as lists, text layouts and save state. Draw hands each
 * frame to _draw, and FrameMenu turns keys into a chosen menu item. Two static tables are indexed
 * by type_. The soft-label table covers types 0–82, and the menu-item table covers 0–18 and is
 * read by DrawMenu and FrameMenu. Finish for the clear-point window writes the high-score and
 * money records to the system save.
 */
using java.lang;
using java.util;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using data_melrolix;
using game_melrolix;
using main;

namespace form
{
	//****************************************************************
	//   サブフォーム：定数・変数・生成・メニュー
	//****************************************************************
	public partial class SubForm : MyFormBase
	{
		//------- 種類 -------
		public const int TYPE_DEPART_POLICY_RANKUP = 24;
		public const int TYPE_DEPART_POLICY_EVENT_T = 25;
		public const int TYPE_SPFLOOR_DICTIONARY = 27;
		public const int TYPE_SPFLOOR_DICTIONARY_TBUY = 28;
		public const int TYPE_TENANT_INFO = 29;
		public const int TYPE_TENANT_INFO_2 = 30;
		public const int TYPE_TENANT_INFO_BUILD = 31;
		public const int TYPE_TENANT_ALL = 32;
		public const int TYPE_TENANT_INCOME = 33;
		public const int TYPE_TENANT_LVUP = 34;
		public const int TYPE_TENANT_BONUS = 35;
		public const int TYPE_SKILL_ALL = 36;
		public const int TYPE_SKILL_EQUIP = 37;
		public const int TYPE_SKILL_EQUIPCHANGE = 38;
		public const int TYPE_SKILL_BUY_TOP = 39;
		public const int TYPE_SKILL_SELL = 41;
		public const int TYPE_SKILL_BUY_SECRET = 42;
		public const int TYPE_SKILL_BUY_TENANT = TYPE_SKILL_BUY_TOP;   // メニューのショップはサービスショップ
		public const int TYPE_SERVICE_DEVELOP = 44;
		public const int TYPE_SERVICE_INTRODUCE = 45;
		public const int TYPE_SERVICE_INTRODUCE2 = 46;
		public const int TYPE_SERVICE_ONOFF = 47;
		public const int TYPE_SKILL_GET = 48;
		public const int TYPE_SALE_RESULT = 49;
		public const int TYPE_CUSTOMER_LIST = 50;
		public const int TYPE_CUSTOMER_APART_LIST = 51;
		public const int TYPE_CUSTOMER_REGULAR_INFO = 52;
		public const int TYPE_CUSTOMER_REGULAR_INFO_DEPART = 53;
		public const int TYPE_CUSTOMER_ITIGEN_INFO = 54;
		public const int TYPE_CUSTOMER_ITIGEN_INFO_DEPART = 55;
		public const int TYPE_AREA_TOP = 56;
		public const int TYPE_AREA_ATTRACT = 57;
		public const int TYPE_AREA_INVEST_INFO = 58;
		public const int TYPE_AREA_TOP2 = 59;
		public const int TYPE_AREA_INVEST_SALE = 61;
		public const int TYPE_AREA_LVUP = 62;
		public const int TYPE_AREA_CONST_SELECT = 63;
		public const int TYPE_AREA_BATTLE = 64;
		public const int TYPE_AREA_RIVAL_INFO = 65;
		public const int TYPE_CLERK_MANAGER = 66;
		public const int TYPE_CLERK_SELECT_INFO = 67;   // 店員配置：置く店員を選ぶ（会話67はその説明）
		public const int TYPE_CLERK_INFO = 68;
		public const int TYPE_ADVERTISE = 69;
		public const int TYPE_EVENT_DEPART_RANKUP = 71;
		public const int TYPE_EVENT_PROJECT_BUSINESS = 72;
		public const int TYPE_EVENT_NEWREGULAR_BONUS = 74;
		public const int TYPE_EVENT_PROJECT_WEATHER = 80;
		public const int TYPE_MONTH_RANKUP = 82;

		//------- 定数 -------
		public const int CLEARPOINT_ELEMENT_MAX = 5;
		/// <summary>
		/// Row indices of the settings screen. They index every CONFIG_ array below, which all have
		/// six entries.
		/// </summary>
		public const int CONFIG_QUALITY = 0;
		public const int CONFIG_SPEED = 1;
		public const int CONFIG_BGM = 2;
		public const int CONFIG_SE = 3;
		public const int CONFIG_CURRENCY = 4;
		public const int CONFIG_ORIENTATION = 5;
		public const int MANUAL_DIS = 25700;
		public const int MANUAL_TIME = 1200;
		public const int NEW_ZURE_Y = 4;
		public const int ARROW_WIDTH = 80;
		/// <summary>
		/// MakeDialog splits button strings on the bar, so this gives two buttons.
		/// </summary>
		public const string BUTTONSTR_HAI_IIE = "はい|いいえ";

		// 種類ごとのソフトキー {左, 右}（AppData.softLabels_ の番号）
		private static readonly int[][] softLabels_ = MakeSoftLabelTable();
		internal static readonly int[] equipChange_animeTime = { 0, 20, 20, 20, 30 };
		internal static readonly int[] CLEARPOINT_ANIMETIME = { 40, 30, 20, 30, 40, 20, 40, 1 };
		internal static readonly string[] CONFIG_NAMES = { "画質", "速度", "BGM", "効果音", "通貨", "画面の向き" };
		/// <summary>
		/// One key per settings row. The settings screen reads it with GetTouchValue and combines
		/// it with a choice through Tv.
		/// </summary>
		internal static readonly int[] CONFIG_VALUES = { 0x60000, 0x70000, 0x80000, 0x90000, 0xA0000, 0xB0000 };
		internal static readonly int[] CONFIG_VALUE_MAX = { 2, 2, 6, 6, 2, 2 };
		/// <summary>
		/// The volume rows have no names, since they are drawn as a number with a slider.
		/// </summary>
		internal static readonly string[][] CONFIG_VALUE_NAMES = {
			new string[] { "速度優先", "画質優先" },
			new string[] { "高速", "通常" },
			new string[0],
			new string[0],
			new string[] { "円", "ドル" },
			new string[] { "回転する", "固定" }
		};
		/// <summary>
		/// Only speed is reversed. Its stored value is flipped before display and before being
		/// sent, so stored 0 maps to the second name.
		/// </summary>
		internal static readonly bool[] CONFIG_VALUE_REVERSE = { false, true, false, false, false, false };
		internal static readonly string[] DIFFICULT_MESSAGE = { "必ず導入できます", "たぶん導入できます", "五分五分です", "難しそうです", "かなり難しいです", "まず無理です" };
		/// <summary>
		/// Vertical offsets, one entry per two frames of the event scene. The last entry holds once
		/// the frames run past the table.
		/// </summary>
		internal static readonly int[] EVENT_HAPPY_ANIME_OY = { 0, -4, -8, -10, -8, -4, 0, -3, 0 };
		internal static readonly int[] EVENT_SAD_ANIME_OY = { 0, 2, 4, 5, 4 };
		// {世界X, 歩く距離, 画像, スプライト}
		internal static readonly int[][] MANUAL_PERSON_POS = {
			new int[] { 200, 400, 1, 0 },
			new int[] { 900, 300, 2, 1 },
			new int[] { 1600, 500, 3, 2 }
		};
		internal static readonly int[] TBONUS_ELEMENT_ID = { 0, 1, 4 };
		internal static readonly int SC_WINDOW_BLACK = Graphics.GetColorOfRGB(30, 30, 30);
		internal static readonly int SC_WINDOW_BLUE = Graphics.GetColorOfRGB(40, 80, 200);
		internal static readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(248, 193, 108);
		internal static readonly int SC_BUILD_NAME = Graphics.GetColorOfRGB(20, 60, 120);
		internal static readonly int SC_BUILD_PRICE_RED = Graphics.GetColorOfRGB(220, 0, 0);
		internal static readonly int SC_BUILD_PRICE_BLACK = Graphics.GetColorOfRGB(30, 30, 30);
		internal static readonly int SC_BUILD_TAB_SELECT = Graphics.GetColorOfRGB(255, 255, 255);
		internal static readonly int SC_BUILD_TAB_NOTSELECT = Graphics.GetColorOfRGB(60, 100, 160);

		// メニューの項目ID（Update が結果として受け取る）と名前
		private static readonly int[][] MENU_ITEMS = MakeMenuItems();
		/// <summary>
		/// Indexed by the item ids in MENU_ITEMS, so ids run 0 to 23.
		/// </summary>
		private static readonly string[] MENU_NAMES = {
			"建設", "エリア", "経営", "情報", "システム", "共有", "ショップ", "店員", "宣伝", "店員配置",
			"スコア", "売上", "極フロア図鑑", "テナント一覧", "お客様一覧", "ランクアップ", "セーブ", "設定", "遊び方", "ハイスコア",
			"ゲーム終了", "つづきから", "バックアップから", "はじめから"
		};

		//------- 変数 -------
		public static Clerk clerk;
		public static Vector customer_v = new Vector();
		private static int touchHowaLightFrame_;

		/// <summary>
		/// Selects both the layout in _draw and the preparation in Init.
		/// </summary>
		public int type_;
		public int human_id;
		public int dialogId_;
		internal string err_method;
		internal int err_line;
		internal bool untilActiveHide_;
		internal int wait_;
		internal int x_;
		internal int y_;
		internal int select_;
		internal int page_;
		/// <summary>
		/// Stays 1 unless Init counts the pages of a news text.
		/// </summary>
		internal int pagesNum_ = 1;
		internal int frame_;
		internal int frame2_;
		internal int value1_;
		internal int scrollValue_;
		internal int scrollMaximum_;
		internal int buildCategory_;
		internal int[][][] buildList_;
		internal int clearPoint_cnt;
		internal int clearPoint_index;
		internal int clearPoint_mode;
		internal long clearPoint_score;
		internal long clearPoint_highScore;
		internal int[] eventIds_;
		internal string[] eventTexts_;
		/// <summary>
		/// -1 is a fixed speaker. The ranges used by the talk window are -2, customers below 1000,
		/// and clerks from 1000 up.
		/// </summary>
		internal int humanCharaIndex_ = -1;
		internal int huwatype_;
		internal int jingle_ = -1;
		internal int loopCounter_;
		internal int manual_bus_px;
		internal string name_;
		internal int newTouchBuildTab;
		internal int oldTouchBuildTab;
		internal int touchBuildTab;
		internal Vector nextCustomer_v = new Vector();
		internal Vector clerk_v = new Vector();
		internal Vector service_v = new Vector();
		internal Vector spFloor_v = new Vector();
		internal Vector tBonusInfo_v = new Vector();
		internal Vector tenant_v = new Vector();
		internal int nextIndex_ = -1;
		internal int saveState_;
		/// <summary>
		/// A lone OK button unless MakeDialog replaces it.
		/// </summary>
		internal string[] selectButtons_ = { "OK" };
		internal Service serviceSelect_equip;
		internal Service service_change;
		internal string talkArg_;
		internal int tempAnime_cnt;
		internal JampObj tempAnime_jampObj = new JampObj(0, 100000, 5, 0);
		internal ChipModel temp_model;
		internal int[] temp_paramArray = new int[6];
		internal Tenant tenant;
		internal string[] textAry_;
		internal int textIdx_;
		/// <summary>
		/// Default size for the talk window. Manual and news windows replace it in Init with their
		/// own sizes.
		/// </summary>
		internal TextLayout textLay_ = new TextLayout(176, 64);
		internal string text_ = string.Empty;
		internal Vector3D update_tmp1 = new Vector3D();
		internal PlayerData p_data;
		/// <summary>
		/// One bounce state per event mini character, filled in by the constructor.
		/// </summary>
		private JampObj[] miniC_jamp_ = new JampObj[4];

		//------- 生成 -------
		public SubForm(int type) : this(type, 0)
		{
		}

		/// <summary>
		/// Every overload ends here. The base id 4 is what _draw checks to tell that the top form
		/// is a SubForm. The jump objects differ per index: index 0 gets 60000, 6, 10 and index 3
		/// gets 90000, 9, 7.
		/// </summary>
		public SubForm(int type, int value) : base(4)
		{
			type_ = type;
			value1_ = value;
			p_data = PlayerData.GetInstance();
			for (int i = 0; i < miniC_jamp_.Length; i++)
			{
				miniC_jamp_[i] = new JampObj(0, 60000 + i * 10000, 6 + i, 10 - i);
			}
		}

		/// <summary>
		/// x_ and y_ place sub menus, which DrawMenu kind 1 offsets by.
		/// </summary>
		public SubForm(int type, int x, int y) : this(type, 0)
		{
			x_ = x;
			y_ = y;
		}

		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, "OK", 0);
		}

		public static SubForm MakeDialog(string text, string cmds)
		{
			return MakeDialog(text, cmds, 0);
		}

		/// <summary>
		/// ダイアログ（cmds は | 区切りのボタン）
		/// </summary>
		public static SubForm MakeDialog(string text, string cmds, int defaultSelect)
		{
			// Dialogs are type 1. With "はい|いいえ" and defaultSelect 1, the second button starts
			// highlighted.
			SubForm sf = new SubForm(1);
			sf.text_ = text;
			sf.selectButtons_ = StringUtil.Split(cmds, "|");
			sf.select_ = defaultSelect;
			return sf;
		}

		/// <summary>
		/// 会話ウィンドウ（talks_[talkIndex] = 話す人 \t 次の番号 \t ページ \t ページ...）
		/// </summary>
		public static SubForm MakeTalkForm(int talkIndex, string arg)
		{
			// The argument is substituted before splitting. Field 0 is the speaker, field 1 the
			// next talk number, and the rest are pages. For example, "s\tn\tA\tB" yields pages {A,
			// B}. A line with fewer than three fields leaves no first page for Init to load.
			string str = AppData.talks_[talkIndex];
			if (arg != null) str = StringUtil.Replace(str, arg);
			string[] args = StringUtil.Split(str, "\t");
			SubForm sf = new SubForm(0);
			sf.humanCharaIndex_ = JInteger.ParseInt(args[0]);
			sf.nextIndex_ = JInteger.ParseInt(args[1]);
			sf.textAry_ = new string[args.Length - 2];
			JSystem.Arraycopy(args, 2, sf.textAry_, 0, args.Length - 2);
			sf.talkArg_ = arg;
			return sf;
		}

		/// <summary>
		/// 文を直接話す会話ウィンドウ（talkIndex は -1）
		/// </summary>
		public static SubForm MakeTalkForm(int talkIndex, string text, string arg)
		{
			// Leaves humanCharaIndex_ at -1 and nextIndex_ at -1, so the default speaker is shown.
			SubForm sf = new SubForm(0);
			sf.textAry_ = new string[] { arg != null ? StringUtil.Replace(text, arg) : text };
			sf.talkArg_ = arg;
			return sf;
		}

		/// <summary>
		/// 画面を共有するウィンドウ
		/// </summary>
		public SubForm MakeShareWindow(int kind)
		{
			// Type 16 keeps kind in value1_. _draw draws nothing for it.
			return new SubForm(16, kind);
		}

		private static int[][] MakeSoftLabelTable()
		{
			// 83 rows, one per type up to TYPE_MONTH_RANKUP. Each row is {left, right} label
			// indices, defaulting to {0, back}.
			int[][] table = new int[TYPE_MONTH_RANKUP + 1][];
			for (int i = 0; i < table.Length; i++) table[i] = new int[] { 0, AppData.SLABEL_BACK };
			table[0] = new int[] { 0, 0 };
			table[3] = new int[] { 7, AppData.SLABEL_BACK };
			table[8] = new int[] { 19, AppData.SLABEL_BACK };
			// 戻るのないウィンドウ
			foreach (int type in new int[] { 14, 15, 16, 20, 23, 24, 25, 34, 35, 38, 39 }) table[type] = new int[] { 0, 0 };
			table[19] = new int[] { 52, AppData.SLABEL_BACK };
			table[TYPE_SKILL_ALL] = new int[] { 51, AppData.SLABEL_BACK };
			table[TYPE_SKILL_EQUIP] = new int[] { 50, AppData.SLABEL_BACK };
			return table;
		}

		private static int[][] MakeMenuItems()
		{
			// Only types 3, 5, 6, 7, 8 and 18 get items. Any other type gets an empty list, for
			// which DrawMenu draws only the background and FrameMenu ignores the arrow and enter
			// keys.
			int[][] items = new int[19][];
			for (int i = 0; i < items.Length; i++) items[i] = new int[0];
			items[3] = new int[] { 0, 1, 2, 3, 4, 5 };
			items[5] = new int[] { 1, 6, 15, 7, 8, 9 };
			items[6] = new int[] { 13, 14 };
			items[7] = new int[] { 10, 11, 12, 13, 14 };
			items[8] = new int[] { 16, 17, 18, 19, 20 };
			items[18] = new int[] { 21, 22, 23 };
			return items;
		}

		//------- フォーム -------
		public override bool Init()
		{
			// The base initialisation runs first, then the labels. A window opened without a
			// tenant borrows the one from the form beneath it.
			base.Init();
			SetSoftLabel(AppData.softLabels_[softLabels_[type_][0]], GetRightSoftLabel(), null, null);
			if (tenant == null) TakeTenantFromBelow();
			if (type_ == 3)
			{
				SetApartAreaProject_pp();
			}
			else if (type_ == 0)
			{
				textIdx_ = 0;
				// The talk starts at its first page.
				textLay_.SetText(textAry_[0]);
			}
			else if (type_ == 11)
			{
				textLay_ = new TextLayout(144, 112);
				textLay_.SetText(apdat_.manualTexts_[0]);
				textLay_.Flush();
			}
			else if (type_ == 12)
			{
				saveState_ = 0;
				// _draw shows the dialog buttons only once saveState_ reaches 2.
				text_ = "セーブしています";
			}
			else if (type_ == 13)
			{
				name_ = apdat_.newsTitles_[value1_];
				textLay_ = new TextLayout(168, 108);
				textLay_.SetText(apdat_.newsTexts_[value1_]);
				textLay_.Flush();
				// Six lines per page, rounded up. For example, 13 lines give (12)/6 + 1 = 3 pages,
				// and 0 lines give 1.
				pagesNum_ = (CountLines(apdat_.newsTexts_[value1_], 168) - 1) / 6 + 1;
			}
			else if (type_ == 15)
			{
				// The high score is read after SetClearPoint so Finish can compare the new score
				// against it.
				p_data.SetClearPoint();
				clearPoint_highScore = apdat_.GetHighScore();
			}
			else if (type_ == 19)
			{
				MakeBuildList();
			}
			else if (type_ == TYPE_SPFLOOR_DICTIONARY || type_ == TYPE_SPFLOOR_DICTIONARY_TBUY)
			{
				for (int i = 0; i < apdat_.spFloor.Length; i++) spFloor_v.AddElement(apdat_.spFloor[i]);
			}
			else if (type_ == TYPE_TENANT_INFO_BUILD || type_ == TYPE_TENANT_LVUP || type_ == TYPE_TENANT_BONUS)
			{
				temp_model = apdat_.chipModels_K_[value1_];
				if (type_ == TYPE_TENANT_BONUS)
				{
					temp_paramArray = new int[6];
					// The bonus window needs tenant to be set already, either through SetTenant or
					// borrowed from the form below.
					temp_paramArray[5] = tenant.tenantData.tenant_bonusParam[5];
				}
			}
			else if (type_ == TYPE_TENANT_ALL)
			{
				for (int i = 0; i < p_data.tenantData_v.Size(); i++) tenant_v.AddElement(p_data.tenantData_v.ElementAt(i));
			}
			else if (type_ == TYPE_SKILL_ALL || type_ == 40 || type_ == TYPE_SKILL_SELL)
			{
				MakeServiceList();
			}
			else if (type_ == TYPE_CUSTOMER_LIST || type_ == TYPE_CUSTOMER_APART_LIST)
			{
				// page_ is still 0 here, so the first page of customers is built.
				CreateCustomerList(page_);
			}
			else if (type_ == TYPE_CLERK_MANAGER || type_ == TYPE_CLERK_SELECT_INFO)
			{
				// 見つけた店員
				for (int i = 0; i < apdat_.clerk.Length; i++)
				{
					// Keeps only clerks whose clerk_find flag is set, in apdat_.clerk order.
					if (p_data.clerk_find[i]) clerk_v.AddElement(apdat_.clerk[i]);
				}
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			// The base is drawn before this window's own layout.
			base.Draw(g);
			_draw(g);
		}

		public override bool Resume()
		{
			// Labels are set again on return, in case a window opened on top changed them.
			SetSoftLabel(AppData.softLabels_[softLabels_[type_][0]], GetRightSoftLabel(), null, null);
			return base.Resume();
		}

		public override bool Finish()
		{
			// Records are written only when the clear-point window closes in mode 6. The score
			// record is updated only if it beats the stored high score.
			if (type_ == 15 && clearPoint_mode == 6)
			{
				// クリアポイントの発表が終わったらハイスコアと資金の記録を残す
				if (clearPoint_score > clearPoint_highScore)
				{
					apdat_.sysSave_.lngs[0] = clearPoint_score;
					apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
				}
				// The money record in sysSave_.lngs[2] keeps the larger of itself and
				// save_.lngs[0], along with save_.strs[0].
				if (apdat_.save_.lngs[0] > apdat_.sysSave_.lngs[2])
				{
					apdat_.sysSave_.lngs[2] = apdat_.save_.lngs[0];
					apdat_.sysSave_.strs[1] = apdat_.save_.strs[0];
				}
				// A save failure is only logged, and closing continues.
				try
				{
					apdat_.SaveSystem();
				}
				catch (System.Exception e)
				{
					Log.Info(e);
				}
			}
			return base.Finish();
		}

		public bool IsMenu()
		{
			// Types 3 to 8 count as menus. Type 18 uses DrawMenu but is not among them.
			return type_ >= 3 && type_ <= 8;
		}

		// 手前に別のウィンドウがあっても描くウィンドウ
		public bool IsSpecialWindow()
		{
			return type_ == 15 || type_ == 19;
		}

		public string GetRightSoftLabel()
		{
			return AppData.softLabels_[softLabels_[type_][1]];
		}

		public void SetTenant(Tenant t)
		{
			tenant = t;
			// Old rows are cleared. Then each level from 1 to tenant_lv adds one line with its
			// quality and topic gains over the level below. A level-2 tenant gets the rows
			// labelled Lv2 and Lv3.
			if (tBonusInfo_v.Size() > 0) tBonusInfo_v.RemoveAllElements();
			// レベルごとのパラメータの伸び
			for (int lv = 1; lv <= t.tenantData.tenant_lv; lv++)
			{
				int[] p = t.tenantData.GetParamLv(lv);
				int[] p0 = t.tenantData.GetParamLv(lv - 1);
				tBonusInfo_v.AddElement("Lv" + (lv + 1) + " 品質+" + (p[0] - p0[0]) + " 話題+" + (p[1] - p0[1]));
			}
		}

		public int[] GetTenantParamLv(TenantData t, int lv)
		{
			return t.GetParamLv(lv);
		}

		/// <summary>
		/// イベントの page ページ目からを表示する（前のページは捨てる）
		/// </summary>
		public void SetEvent(int page)
		{
			// Drops the first page entries from both arrays. page must not exceed their lengths.
			// frame_ restarts at 0 so the new event's text is revealed again.
			int[] ids = new int[eventIds_.Length - page];
			string[] texts = new string[eventTexts_.Length - page];
			JSystem.Arraycopy(eventIds_, page, ids, 0, ids.Length);
			JSystem.Arraycopy(eventTexts_, page, texts, 0, texts.Length);
			eventIds_ = ids;
			eventTexts_ = texts;
			frame_ = 0;
		}

		// イベントのミニキャラが跳ねる
		public void Update_miniC(int index)
		{
			miniC_jamp_[index].Update();
		}

		public void Draw_miniC(Graphics g, int index, int x)
		{
			// py is divided by 10000 to get pixels, and the result is subtracted from a baseline
			// of 184.
			apdat_.DrawSeb(g, x, 184 - miniC_jamp_[index].py / 10000, apdat_.resEvent_.seb[3], apdat_.resEvent_.img[6 + index], 0);
		}

		public void Draw_miniC_sad(Graphics g, int index, int x)
		{
			apdat_.DrawSeb(g, x, 184, apdat_.resEvent_.seb[3], apdat_.resEvent_.img[6 + index], 1);
		}

		// 下のウィンドウと同じテナントを扱う
		private void TakeTenantFromBelow()
		{
			// Takes the form second from the top. When this form is on top, that is the one
			// directly below it.
			int n = formMan_.GetFormCount();
			SubForm below = n >= 2 ? formMan_.GetForm(n - 2) as SubForm : null;
			if (below != null && below != this) tenant = below.tenant;
		}

		// 建設一覧：[カテゴリ][行] = {-1 撤去 / -2 配置替え / 0 建設, モデル番号}
		private void MakeBuildList()
		{
			// Three categories. Category 0 starts with the removal and relocation rows, followed
			// by every found model whose category_ matches. scrollMaximum_ is taken from category
			// 0, the first category shown.
			buildList_ = new int[3][][];
			for (int c = 0; c < 3; c++)
			{
				Vector rows = new Vector();
				if (c == 0)
				{
					rows.AddElement(new int[] { -1, 0 });
					rows.AddElement(new int[] { -2, 0 });
				}
				for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
				{
					if (p_data.chipModel_find[i] && apdat_.chipModels_K_[i].category_ == c) rows.AddElement(new int[] { 0, i });
				}
				buildList_[c] = new int[rows.Size()][];
				for (int i = 0; i < rows.Size(); i++) buildList_[c][i] = (int[])rows.ElementAt(i);
			}
			scrollMaximum_ = buildList_[0].Length - 1;
		}

		// サービスの一覧（購入:すべて 売却:持っているもの 一覧:見つけたもの）
		private void MakeServiceList()
		{
			service_v.RemoveAllElements();
			for (int i = 0; i < apdat_.service.Length; i++)
			{
				// Type 40 lists every service. The sell type lists services with item_numHave
				// above 0. The others list those flagged in item_numFind.
				if (type_ == 40 || (type_ == TYPE_SKILL_SELL ? p_data.item_numHave[i] > 0 : p_data.item_numFind[i])) service_v.AddElement(apdat_.service[i]);
			}
		}

		// 幅 width に並べたときの行数
		private int CountLines(string text, int width)
		{
			// After <br> is turned into a newline, each line adds width-divided rows plus one.
			// With a width of 168, a 300-pixel line counts 2, a 168-pixel line also counts 2, and
			// an empty line counts 1.
			Font font = app_.GetGraphics().GetFont();
			int lines = 0;
			foreach (string line in StringUtil.Split(StringUtil.Replace(text, "<br>", "\n"), "\n"))
			{
				lines += font.StringWidth(line) / width + 1;
			}
			return lines;
		}

		//------- メニュー -------
		/// <summary>
		/// メニューを描く（kind 0:メインメニュー 1:サブメニュー）
		/// </summary>
		public void DrawMenu(Graphics g, int kind)
		{
			// Kind 0 sits at a fixed 4, 20. Kind 1 is offset by x_ and y_.
			int[] items = MENU_ITEMS[type_];
			int x = kind == 0 ? 4 : x_ + 4;
			int y = kind == 0 ? 20 : y_ + 20;
			int w = 100;
			g.SetColor(Graphics.GetColorOfRGB(40, 80, 160));
			// The background holds 22 pixels per item plus 4.
			g.FillRect(x, y, w, 22 * items.Length + 4);
			// Touches are collected in a fresh list and attached together by AttachTouchList after
			// the loop.
			ResetTouchList();
			for (int i = 0; i < items.Length; i++)
			{
				int py = y + 2 + 22 * i;
				if (i == select_)
				{
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(x + 2, py, w - 4, 20);
				}
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString((i == select_ ? "▶" : "　") + MENU_NAMES[items[i]], x + 6, py + 4);
				// タッチで選んで決定
				AddTouchList(11, x, py, w, 22, 131072 | i, TouchOption.Create().ExtendValues(0x10000 | 20));
			}
			AttachTouchList(g);
		}

		/// <summary>
		/// メニューの入力。決定で {項目ID, 選択番号}、それ以外は null（戻るで閉じる）
		/// </summary>
		public int[] FrameMenu()
		{
			// メインメニューの開発中の帯・びっくりマークが出るまでの時間
			frame_ = (frame_ + 1) % int.MaxValue;
			int[] items = MENU_ITEMS[type_];
			if (items.Length > 0)
			{
				// Selection wraps. With six items, down from 5 goes to 0 and up from 0 goes to 5.
				// Enter returns {item id, position}.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) select_ = (select_ + 1) % items.Length;
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) select_ = (select_ - 1 + items.Length) % items.Length;
				else if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) && select_ < items.Length) return new int[] { items[select_], select_ };
			}
			// Back pops the window with -1 and returns null, the same as for a frame without a
			// choice.
			if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK)) Pop(-1);
			return null;
		}
	}
}
