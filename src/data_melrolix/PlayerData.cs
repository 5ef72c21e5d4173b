/*
 * Holds the player's store-wide game state as a lazily created singleton and moves it forward from
 * periodic hooks: Update on each tick, Update_week, Update_month, Update_year, and
 * Update_chEventNext, which looks ahead by add. The calendar is read from apdat_.save_.ints. Index
 * 2 is a month index 0–11 and index 3 a week 0–3. Index 4 is the time within a week out of 10800,
 * and index 1 steps after twelve months. Cal_departSalePoint raises or lowers popularity, starts
 * fever at GetFeverPoint and queues the floating change effect, while Update_business drifts the
 * business value toward random goals that feed the popularity tables and advertising. Arrays sized
 * by AppData tables are allocated only in NewGame or Deserialize, so one of them must run first,
 * and Serialize and Deserialize must keep the same field order.
 */
using System;
using java.util;
using java.lang;
using java.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.form;
using form;
using game_melrolix;
using GameUtil = game_melrolix.GameUtil;
using main;
using data_melrolix;

namespace data_melrolix
{
    /// <summary>
    /// Reached through GetInstance. The constructor fills only the firework slots. The chip,
    /// service, special-floor, customer and clerk arrays, and the depart_efPup objects, stay null
    /// until NewGame or Deserialize runs.
    /// </summary>
    public class PlayerData
    {

        public const int FLOORNUM_MAX = 12;
        public const int BFLOORNUM_MAX = 4;
        /// <summary>
        /// Column count for every map scan in this class: loops walk 20 rows by HOUSENUM_MAX
        /// columns of Map.GetInstance().tenant.
        /// </summary>
        public const int HOUSENUM_MAX = 30;
        /// <summary>
        /// REPORT_* values are the second index of player_income. REPORT_BENEFIT is also a running
        /// total: AddReportMonthPlus and AddReportMonthMinus add into it as well whenever
        /// flg_benefit is true.
        /// </summary>
        public const int REPORT_BUILD = 0;
        public const int REPORT_TENANT = 1;
        public const int REPORT_CLERK = 2;
        public const int REPORT_APARTAREA = 3;
        public const int REPORT_ELSE = 4;
        public const int REPORT_BENEFIT = 5;
        /// <summary>
        /// These three static counts are mutable and are the first values written by Serialize and
        /// read by Deserialize.
        /// </summary>
        public static int now_HNNum = 12;//ギガス棟の場合に調整
        public static int now_BFNum = 0;//ギガス棟の場合に調整
        public static int now_FNum = 4;//ギガス棟の場合に調整
        public AppData apdat_;
        private static PlayerData instance = null;
        /// <summary>
        /// Encodes week index times 100 plus a 0–100 share of the week: 325 means week index 3 with
        /// at least 25 on the 0–100 scale of the 10800-unit week. ChReturnHour splits it with / 100
        /// and % 100.
        /// </summary>
        public static int RETURNHOUR = 325;
        /// <summary>
        /// Same encoding for ChReturnHour_entrance: 260 is week index 2 with at least 60 on the
        /// 0–100 scale.
        /// </summary>
        public static int RETURNHOUR_ENTRANCE = 260;

        /// <summary>
        /// Rows are indexed by SALEPID_* ids 0–6. Columns come from (100 - business_value) / 20,
        /// capped at 4. Column 0 covers business_value 81–100 and column 4 covers 0–20, so most
        /// rows give more popularity in a good climate. The SALEPID_MONTH case reads PARAM_SALE
        /// rather than this row.
        /// </summary>
        public static readonly int[][] SALE_ADDVALUE = new int[][] {
		    new int[] {1000,800,600,400,200},
		    new int[] {-300,-300,-300,-300,-300},
		    new int[] {500,500,500,500,500},
		    new int[] {3000,2500,2000,1500,1000},
		    new int[] {100,100,100,100,100},
		    new int[] {300,250,200,150,100},
		    new int[] {1000,500,100,-300,-500}
	    };
        private const int SALE_ADD_SEASON = 500;
        private const int SALE_ADD_SPFLOOR_NEW = 700;
        private const int SALE_ADD_SPFLOOR_ANY = 0;
        /// <summary>
        /// Monthly sale popularity for Cal_departSalePoint's SALEPID_MONTH case, with the same
        /// climate columns as SALE_ADDVALUE. Row 1 applies when the month index is 7, row 2 when it
        /// is 11, and row 0 otherwise.
        /// </summary>
        private static readonly int[][] PARAM_SALE = new int[][] {
            new int[] { 2000, 1500, 1000, 800, 600 },
            new int[] { 2500, 1850, 1200, 1000, 800 },
            new int[] { 3000, 2250, 1500, 1250, 1000 }
        };
        /// <summary>
        /// Case ids for Cal_departSalePoint. Ids 0–6 also index SALE_ADDVALUE rows; ids 7–10
        /// convert param1 or pass it through instead.
        /// </summary>
        public const int SALEPID_BUILDTENANT = 0;
        public const int SALEPID_DESTRUCT = 1;
        public const int SALEPID_REGULAR = 2;
        public const int SALEPID_SALE = 3;
        public const int SALEPID_SPFLOOR = 4;
        public const int SALEPID_AREACONST = 5;
        public const int SALEPID_MONTH = 6;
        public const int SALEPID_REGULARBONUS = 7;
        public const int SALEPID_USETENANT = 8;
        public const int SALEPID_ADVERTISE = 9;
        public const int SALEPID_EVENT = 10;
        /// <summary>
        /// GetFeverPoint = DEPART_FEVERP_INIT + DEPART_FEVERP_ADD * depart_feverNum, capped at
        /// DEPART_FEVERP_MAX. With these values the threshold is 20000 whatever depart_feverNum
        /// holds.
        /// </summary>
        public static int DEPART_FEVERP_INIT = 20000;
        public static int DEPART_FEVERP_ADD = 0;
        public static int DEPART_FEVERP_MAX = 20000;
        public static readonly string[][] BUSINESS_COMMENT = new string[][] {
            new string[] {"大不況です…","じっと耐えましょう。"},
            new string[] {"世間は不況の様です。","影響がでそうです。"},
            new string[] {"景気はそこそこです。","普通にいきましょう。"},
            new string[] {"景気は好景気です。","強気にいきましょう。"},
            new string[] {"景気は絶好調。","街はバブル気分です。"}
        };
        /// <summary>
        /// Update_month picks one entry at random when the newly committed weather is rain or snow.
        /// </summary>
        private string[] WEATHER_COMMENT_RAIN = { "今月は雨模様です。", "今月はぽつぽつ雨です。", "今月は大雨です。" };
        private string[] WEATHER_COMMENT_SNOW = { "今月は雪ですね。", "今月は吹雪そうです。" };
        /// <summary>
        /// Rise duration handed to both halves of a SetEf_fireWork2 pair. The burst half waits wait
        /// + UP_TIME, so it appears as the rocket finishes rising.
        /// </summary>
        internal int UP_TIME = 22;
        //天気ポイントのデフォルト値
        public int[] nowWeather_point = new int[] { 2500, 100, 50 };
        //天気確率
        public static readonly int[] NOWWEATHER_RATE = new int[] { 70, 20, 10 };
        public static int NUM_AREABLOCK = 16;

        //天気の待ち時間(スピード)　を調整
        public static int WEATHER_SPEED_CLOUD = 20;
        public static int WEATHER_SPEED_RAIN = 6;
        public static int WEATHER_SPEED_SNOW = 20;
        /// <summary>
        /// Weather ids stored in now_weather and next_weather. ChangeWeather draws only ids 0–2 and
        /// turns rain into snow in winter; nothing in this class sets WEATHER_FEVER.
        /// </summary>
        public const int WEATHER_SUN = 0;
        public const int WEATHER_CLOUD = 1;
        public const int WEATHER_RAIN = 2;
        public const int WEATHER_SNOW = 3;
        public const int WEATHER_FEVER = 4;

        /// <summary>
        /// Return values of GetSeason. Cal_departSalePoint compares param1 against the season of
        /// the current month for its seasonal bonus.
        /// </summary>
        public const int SEASON_SPRING = 0;
        public const int SEASON_SUMMER = 1;
        public const int SEASON_AUTUMN = 2;
        public const int SEASON_WINTER = 3;

        public int[] middleWindow_animeTime = new int[] { 20, 50, 90, 100, 155, 10, 95 };
        public const int MIDDLEWINDOW_MODE_REPORT = 0;
        public const int MIDDLEWINDOW_MODE_SALE = 1;
        public const int ADVER_TIRASHI = 0;
        public const int ADVER_NET = 1;
        public const int ADVER_CAR = 2;
        public const int ADVER_BALOON = 3;
        public const int ADVER_TV = 4;
        public const int ADVER_NUM = 5;
        /// <summary>
        /// One row per advertisement in ADVER_* order. Columns 0–4 are the popularity gain, picked
        /// by 4 - min(business_value / 20, 4), so column 0 applies at business_value 80 and above.
        /// Column 5 is the weekly cost and column 6 repeats the row index.
        /// </summary>
        public static readonly int[][] ADVER_VALUE = new int[][] {new int[] { 500,450,400,200,70 ,10,0},//チラシ
			    new int[] { 600,500,450,200,70 ,45,1} ,//ネット
			    new int[] { 700,650,500,200,200,320,2},//宣伝CAR
			    new int[] { 900,700,500,500,200,500,3},//アドバルーン
			    new int[] { 1000,1000,1000,1000,1000,1200,4}//テレビ
	    };
        public static readonly string[] ADVER_NAME = new string[] { "ﾁﾗｼ配布", "ﾈｯﾄ広告", "宣伝CAR", "ｱﾄﾞﾊﾞﾙｰﾝ", "TVCM" };
        public static readonly string[] ADVER_EXPLAIN = new string[] { "ﾁﾗｼによる宣伝", "ﾈｯﾄによる宣伝", "宣伝CARを利用して宣伝", "ｱﾄﾞﾊﾞﾙｰﾝを利用して宣伝", "TVCMを利用して宣伝" };
        /// <summary>
        /// Distance handed to each JampObj started by Regist_departEfPUp. Draw_departEfPUp divides
        /// the object's py by 10000 to get pixels.
        /// </summary>
        public static int DEPART_EFPUP_DIS = 80000;
        /// <summary>
        /// Frame thresholds of the popularity-change effect: hidden until 5, rising between 5 and
        /// 9, held no lower than the base line until 15, drawn at the base line until 31, then
        /// freed by Update_departEfPUp.
        /// </summary>
        public static int[] DEPART_EFPUP_TIME = new int[] { 5, 9, 15, 31 };

        /// <summary>
        /// Bits of flg_eventAct. Code checks a bit with BitUtil.Check and sets it with BitUtil.On
        /// just before showing a one-time message, so the message does not repeat while the bit
        /// stays set in the save.
        /// </summary>
        public const int EVENT_ACT_ENDING = 0x1;
        public const int EVENT_ACT_RIVALAPPEAR = 0x2;
        public const int EVENT_ACT_INIT_BUILD = 0x4;
        public const int EVENT_ACT_INIT_BUILDSTEP = 0x8;
        public const int EVENT_ACT_INIT_BUILDEQUIP = 0x10;
        public const int EVENT_ACT_INIT_BUILDSPECIAL = 0x20;
        public const int EVENT_ACT_INIT_BUSINESS = 0x40;
        public const int EVENT_ACT_INIT_BUYTENANT = 0x80;
        public const int EVENT_ACT_INIT_BUYTENANT2 = 0x100;
        public const int EVENT_ACT_INIT_NONROUTE_GROUND = 0x200;
        public const int EVENT_ACT_INIT_NONROUTE_AIR = 0x400;
        public const int EVENT_ACT_INIT_BADTIME = 0x800;
        public const int EVENT_ACT_INIT_RAIN = 0x1000;
        public const int EVENT_ACT_INIT_FEVER = 0x2000;
        public const int EVENT_ACT_INIT_REGULARBONUS = 0x4000;
        public const int EVENT_ACT_INIT_CLERK = 0x8000;
        public const int EVENT_ACT_OPENMENU_SPECIAL = 0x10000;
        public const int EVENT_ACT_INIT_CUSTOMER = 0x20000;
        public const int EVENT_ACT_INIT_SALE = 0x40000;
        public const int EVENT_ACT_SELECT_NONCLERK = 0x80000;
        public const int EVENT_ACT_INIT_REQUEST = 0x100000;
        public const int EVENT_ACT_NOTINVEST_RATE = 0x200000;
        public const int EVENT_ACT_NOCLERK = 0x400000;
        public const int EVENT_ACT_INIT_NOROUTETENANT = 0x800000;
        public const int EVENT_ACT_INIT_SCCESSSERVICE = 0x1000000;
        public const int EVENT_ACT_INIT_UNDERG = 0x1000000;
        public const int EVENT_ACT_INIT_CLERK_SELECT = 0x2000000;
        public const int EVENT_ACT_RANKUP_PUMPKIN = 0x4000000;
        public const int EVENT_ACT_RANK_UNDERPRIRANK = 0x8000000;

        /// <summary>
        /// Bits of flg_eventAct2, written as decimal powers of two; used the same check-then-set
        /// way as flg_eventAct.
        /// </summary>
        public const int EVENT_ACT2_INIT_SDEVELOP = 1;
        public const int EVENT_ACT2_INIT_FALSE_SERVICE = 2;
        public const int EVENT_ACT2_INIT_SELECT_OUT = 4;
        public const int EVENT_ACT2_INIT_LVUP = 8;
        public const int EVENT_ACT2_INIT_ADVER = 16;
        public const int EVENT_ACT2_INIT_FALSE_GOAL = 32;
        public const int EVENT_ACT2_INIT_SPFLOOR_D = 64;
        public const int EVENT_ACT2_INIT_RANKUP = 128;
        public const int EVENT_ACT2_INIT_BONUS = 256;

        public const int EVENT_ACT2_ADVER0 = 512;
        public const int EVENT_ACT2_REQUEST_BUS = 1024;
        public const int EVENT_ACT2_REQUEST_ESCALATOR = 2048;
        public const int EVENT_ACT2_REQUEST_ELEVATOR = 4096;
        public const int EVENT_ACT2_CANNOT_RANKUP = 8192;
        public const int EVENT_ACT2_GO_1STAR = 16384;
        public const int EVENT_ACT2_GO_1STAR2 = 32768;
        public const int EVENT_ACT2_INIT_RANKING = 65536;
        public const int EVENT_ACT2_INIT_REGULAR = 131072;
        public const int EVENT_ACT2_RBONUS_FREND = 262144;
        public const int EVENT_ACT2_RBONUS_MONEY = 524288;
        public const int EVENT_ACT2_RBONUS_HEART = 1048576;
        public const int EVENT_ACT2_RBONUS_TENANT = 2097152;
        public const int EVENT_ACT2_TORANKUP_MIN = 4194304;
        public const int EVENT_ACT2_CAN_CHANGECLERK = 8388608;
        public const int EVENT_ACT2_CHANGE_T = 16777216;

        /// <summary>
        /// Bits of flg_eventAct3 for milestone events such as the first fever, the 1000th customer
        /// and the tenth lost item.
        /// </summary>
        public const int EVENT_ACT3_INIT_SPFLOOR = 0x1;
        public const int EVENT_ACT3_INIT_TICOME_500OVER = 0x2;
        public const int EVENT_ACT3_INIT_TICOME_5000OVER = 0x4;
        public const int EVENT_ACT3_CUSTOMER1000 = 0x8;
        public const int EVENT_ACT3_BUILD_BUS = 0x10;
        public const int EVENT_ACT3_BUILD_STATION = 0x20;
        public const int EVENT_ACT3_BUILD_HELI = 0x40;
        public const int EVENT_ACT3_INIT_BADBUSINESS = 0x80;
        public const int EVENT_ACT3_INIT_LOSTITEM = 0x100;
        public const int EVENT_ACT3_INIT_FEVER = 0x200;
        public const int EVENT_ACT3_INIT_QUALITY100 = 0x400;
        public const int EVENT_ACT3_INIT_TOPIC200 = 0x800;
        public const int EVENT_ACT3_INIT_REGI100 = 0x1000;
        public const int EVENT_ACT3_INIT_LV10TENANT = 0x2000;
        public const int EVENT_ACT3_BUILD_MOVIE = 0x4000;
        public const int EVENT_ACT3_BUILD_HOSPITAL = 0x8000;
        public const int EVENT_ACT3_BUILD_AQUARIUM = 0x10000;
        public const int EVENT_ACT3_BUILD_CAJINO = 0x20000;
        public const int EVENT_ACT3_BUILD_PURANETA = 0x40000;
        public const int EVENT_ACT3_BUILD_COVINI = 0x80000;
        public const int EVENT_ACT3_BUILD_SERVICECOUNTER = 0x100000;
        public const int EVENT_ACT3_REGULARNUM88 = 0x200000;
        public const int EVENT_ACT3_RANKING1 = 0x400000;


        /// <summary>
        /// Bits of flg_game for unlocked menus. DepartRankUp sets GAME_OPEN_SALE when the level
        /// reaches 2.
        /// </summary>
        public const int GAME_OPEN_AREAAPART = 0x1;
        public const int GAME_OPEN_BUYTENANT = 0x2;
        public const int GAME_OPEN_SALE = 0x4;
        public const int GAME_OPEN_CLERK = 0x8;
        public const int GAME_RANK_TOP = 0x10;

        /// <summary>
        /// Bits of flg_newMark. NewGame clears the advertise and clerk-change marks; DepartRankUp
        /// sets the advertise mark and, at level 2, the sale mark.
        /// </summary>
        public const int NEWMARK_APARTAREA = 0x1;
        public const int NEWMARK_BUYTENANT = 0x2;
        public const int NEWMARK_CHANGECLERK = 0x4;
        public const int NEWMARK_ADVERTISE = 0x8;
        public const int NEWMARK_SALE = 0x10;
        public const int NEWMARK_SPFLOOR = 0x20;
        /// <summary>
        /// Starting value of nextRank_cnt after a rank-up below level 5. Update subtracts its add
        /// argument from it until it reaches zero and opens the next rank-up check.
        /// </summary>
        public const int NEXTRANKING_TIME = 18360;
        /// <summary>
        /// Indices into apdat_.chipModels_K_ for special models. ChSpecialModel unlocks five of
        /// them from apart_area[1].task_lv, and ChExistModel also scans the map for the bus,
        /// station and heli ids.
        /// </summary>
        private const int SP_TENANT_BUS = 6;
        private const int SP_TENANT_STATION = 7;
        private const int SP_TENANT_TENBOUDAI = 66;
        private const int SP_TENANT_PURANETA = 84;
        private const int SP_TENANT_HELI = 8;
        private const int SP_TENANT_LIVE = 82;
        private const int SP_TENANT_MUSIAM = 83;
        private const int SP_TENANT_BAKEN = 81;
        private const int SP_TENANT_FUDOU = 79;
        private const int SP_TENANT_BUSSAN = 76;
        private const int SP_TENANT_OKUGAI = 72;
        private const int SP_TENANT_CAJINO = 85;
        private const int SP_TENANT_MOVIE = 17;
        private const int SP_TENANT_HOSPITAL = 33;
        private const int SP_TENANT_AQUA = 38;
        private const int SP_TENANT_BORING = 46;
        private const int SP_TENANT_SENTOU = 47;
        public const int MAX_EF_FIREWORK = 14;

        public const int DEPART_EFPUP_NUM = 3;


        /// <summary>
        /// Compared against fever_cnt, which Update raises by one per call whatever its add is, so
        /// fever lasts 1200 Update calls.
        /// </summary>
        public const int FEVER_TIME = 20 * 60;//秒　
        public const int FEVER_ENDANIME = 350;//秒　

        /// <summary>
        /// Stored in clerk_id slots that have no clerk. Update_month skips such slots when paying
        /// salaries.
        /// </summary>
        public const int CLERK_ID_NONE = -1;
        public const int APARTBLOCK_ID_RIVAL = -4;
        public const int APARTBLOCK_ID_NONE2 = -3;
        public const int APARTBLOCK_ID_NONE = -2;
        public const int APARTBLOCK_ID_SALE = -1;
        public const int APARTBLOCK_ID_DEPART = 0;
        public const int DEPART_BLOCK_ID = 1;


        public int num_heart;
        public int getNum_heart;
        public int now_departRank;
        public int pri_departRank;
        /// <summary>
        /// The chipModel_* arrays are parallel to apdat_.chipModels_K_ and are sized in NewGame and
        /// Deserialize.
        /// </summary>
        public int[] chipModel_haveNum;
        public bool[] chipModel_find;
        public bool[] chipModel_store;
        public bool[] chipModel_discoverRareItem;//レア情報を発見した場合
        /**********************年と月**************************/
        public int numCustomer_year;
        public int numCustomer_allTime;
        /// <summary>
        /// Customer count per month index. Update_month zeroes the entry for the current month
        /// index before the month's counting starts.
        /// </summary>
        public int[] depart_month_numCustomer = new int[12];
        public int depart_charm;
        public int depart_topic;
        public int depart_serving;
        public int depart_romance;
        public int depart_upkeep;
        public int depart_averageIncome;
        public int depart_numRegular;
        /*********************使ってないパラメータ****************/
        public int depart_userNum;
        /// <summary>
        /// One flag per rank-up condition, filled by Ch_monthRankUp. Code in this class only sets
        /// entries to true; they are saved with the rank data.
        /// </summary>
        public bool[] flg_rup = new bool[4];
        public int depart_lv;
        public int ranking_step;
        public int depart_topMonthIncome;
        /*
         * [0:今年 1:去年][REPORT_*][月][0:売上 1:支出]
         */
        /*
         * 部門の人気関連
         */
        public int[][][][] player_income = JTool.MakeArray<int[][][][]>(new int[] { 2, 6, 12, 2 });
        /*
         * 人気の度合いを決める値:0〜20,000
         * 0%〜50%	:ぜんめつ(青)
         * 50%〜%100:超絶不人気	
         * 100%		：不人気	(オレンジ)	
         * 150%		：普通		(ふつうで青)	
         * 200%		：人気		(水色)
         * 250%	 	：超絶人気	(緑色)
         * 300%		：次ランクレベルアップ
         */
        public static int depart_popularPoint;
        /// <summary>
        /// Per-kind weighted points and their percent share, rebuilt by SetTenantKindPoint; index 6
        /// is skipped in both.
        /// </summary>
        public int[] depart_kindPoint = new int[7];//部門ふんいき算出用
        public int[] depart_kindPercent = new int[7];
        /// <summary>
        /// Player share per district (0–100) from SetDepartSharePoint. SetCustomerInRivalDepart
        /// uses 100 minus this to decide how many customers the rival takes.
        /// </summary>
        public int[] depart_share = new int[3];
        //人気変化したきのエフェクト用
        public int depart_efPup_index = 0;
        public JampObj[] depart_efPup = new JampObj[3];
        public bool[] depart_efPup_flgExist = new bool[3];
        public int[] depart_efPup_cnt = new int[3];
        public int[] depart_efPup_value = new int[3];
		//花火
        public EffectObj[] ef_firework = new EffectObj[MAX_EF_FIREWORK];
        public int ef_firework_index = 0;
		//ﾌｨｰﾊﾞｰ
        public int depart_feverNum;
        /// <summary>
        /// 1 while fever runs. Cal_departSalePoint sets it when popularity reaches GetFeverPoint(),
        /// and Update clears it after FEVER_TIME calls.
        /// </summary>
        public int flg_fever = 0;
        public static int fever_cnt = 0;

        public int businessValue_middleWindow;
        /// <summary>
        /// Clerk index per slot into apdat_.clerk, or CLERK_ID_NONE. GetClerkIdFromFloor maps floor
        /// ranges to slots 2, 1, 0 and 3.
        /// </summary>
        public int[] clerk_id = new int[4];//-1の場合いない
        public int[] temp_oldClerkId = new int[4];// 売上で変化した際の、変化前の状況を作っておく
        //取り扱い商品
        public int[] item_numHave;
        public bool[] item_numFind;
        public bool[] item_store;//マップ図鑑用
        //極チップ
        public bool[] spFloor_numFind;
        public bool[] spFloor_numExist;// マップ内にある事を確認
        public bool[] spFloor_numBuild;// マップ内に存在、運用開始済みの極チップを確認
        public bool[] spFloor_store;//マップ図鑑用
        //客
        public bool[] customer_find;
        //店員
        public bool[] clerk_find;
        //天候
        public int now_weather;
        public int next_weather;
        //中間窓の部門別売上を表現する
        public bool flg_middleWindow;
        public int cnt_middleWindow;
        public int mode_middleWindow;
        //マップ図鑑
        public Vector getModelOrder_v = new Vector();
        //ジャンプ関連
        public JampObj tBonus_jamp = new JampObj(0, 30000, 5, 8);
        public int tBonus_jampCnt = 0;
        //ライバル関連				
        public int rival_cnt;
        public int rival_cntWeek;
        public int rival_mode;
        public int rival_id;

        public int flg_eventAct;
        public int flg_eventAct2;
        public int flg_eventAct3;
        public int flg_game;
        public int flg_newMark;
        //宣伝
        public bool[] flg_adverUse = new bool[ADVER_NUM];
        //ランキング
        public int nextRank_cnt = 0;
        public bool flg_nextRankWatch = false;

        /// <summary>
        /// Counts rebuilt by CalNumDepartObj from the map. Stairs and escalators are counted per
        /// object, elevators per pair of cells in a column.
        /// </summary>
        public int num_stair = 0;
        public int num_escalator = 0;
        public int num_elevator = 0;

        public bool flg_serviceDevelopSccess;
        //テナントの開発時にどの店がどれくらいの確率で選ばれるかをきめる
        public float[] tenantKind_rate;

        /******景気関連*******/
        private int[] BUSINESS_NEXTRANK_RATE = new int[] { 7, 19, 59, 84, 100 };

        /// <summary>
        /// Carried between goal draws in Update_business: it grows while the climate sits in the
        /// low bands, which enlarges the draw range and the upper thresholds. It is reset to 0 in
        /// the middle band.
        /// </summary>
        private int business_revise;
        public int eva_income;
        public int eva_numTenant;
        public int eva_numFindSpFloor;
        public int eva_order;
        public long ranking_point;
        /* ********新ゲーム ************/
        public int[][] business_valueData = JTool.MakeArray<int[][]>(new int[] { 48, 2 });
        public int[] business_changeTarget = new int[ADVER_NUM];
        private int num_lostItem;
        public int[] depart_benefit_month = new int[12];
        /*装置棟*/
        public Vector equipBuild_v = new Vector();
        /// <summary>
        /// Every TenantData currently in the store. SetTenantData and RemoveTenantData change it,
        /// and the update, report, ranking and rank-up methods walk it.
        /// </summary>
        public Vector tenantData_v = new Vector();
        /// <summary>
        /// business_value ranges 0–100 and its band is value / 20. business_goalValue is the
        /// current target, business_week counts weeks until the next target is drawn, and
        /// business_v is the weekly step toward it.
        /// </summary>
        public int business_value;
        public int business_goalValue;
        public int business_week;
        public int business_v;

        /// <summary>
        /// Fills every firework slot with an EffectObj so Update_ef and Draw_firework can call into
        /// each one without null checks. The popularity effects are created later by NewGame or
        /// Deserialize.
        /// </summary>
        public PlayerData()
        {
            apdat_ = AppData.GetInstance();
            ef_firework = new EffectObj[MAX_EF_FIREWORK];
            for (int i = 0; i < ef_firework.Length; i++)
            {
                ef_firework[i] = new EffectObj();
            }
        }
        /// <summary>
        /// Creates the single instance on the first call and returns the same object afterwards.
        /// </summary>
        public static PlayerData GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayerData();
            }
            return instance;
        }
        /// <summary>
        /// Resets the player state for a fresh game and sizes every table-parallel array from the
        /// AppData tables. It must run before methods that index chipModel_*, item_*, spFloor_*,
        /// customer_find or clerk_find unless Deserialize ran instead.
        /// </summary>
        public void NewGame()
        {
            num_heart = 10;
            now_departRank = 1000;
            pri_departRank = 1000;
            // Starts popularity at half the fever threshold, 10000 with the shown constants.
            depart_popularPoint = GetFeverPoint() / 2;
            chipModel_haveNum = new int[apdat_.chipModels_K_.Length];
            chipModel_find = new bool[apdat_.chipModels_K_.Length];
            chipModel_store = new bool[apdat_.chipModels_K_.Length];
            chipModel_discoverRareItem = new bool[apdat_.chipModels_K_.Length];
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                if (apdat_.chipModels_K_[i] == null)
                {
                    continue;
                }
                // A chip model counts as found if flag bit 1 is set or the player starts with at
                // least one. Found models join getModelOrder_v in table order.
                if (apdat_.chipModels_K_[i].Check(1) || apdat_.chipModels_K_[i].haveNum_ > 0)
                {
                    chipModel_find[i] = true;
                    getModelOrder_v.AddElement(new JInteger(i));
                }
                if (apdat_.chipModels_K_[i].haveNum_ > 0)
                {
                    chipModel_haveNum[i] = apdat_.chipModels_K_[i].haveNum_;
                }
                // A store level of 0 registers the model for the map picture book at once; special
                // floors below use the same rule.
                if (apdat_.chipModels_K_[i].store_lv_ == 0)
                {
                    SetFlgStore(i);
                }
                chipModel_discoverRareItem[i] = false;
            }
            item_numHave = new int[apdat_.service.Length];
            item_numFind = new bool[apdat_.service.Length];
            item_store = new bool[apdat_.service.Length];
            for (int i = 0; i < apdat_.service.Length; i++)
            {
                if (apdat_.service[i] == null)
                {
                    continue;
                }
                if (apdat_.service[i].Check(1))
                {
                    item_numFind[i] = true;
                }
            }
            spFloor_numFind = new bool[apdat_.spFloor.Length];
            spFloor_numExist = new bool[apdat_.spFloor.Length];
            spFloor_numBuild = new bool[apdat_.spFloor.Length];
            spFloor_store = new bool[apdat_.spFloor.Length];
            for (int i = 0; i < apdat_.spFloor.Length; i++)
            {
                if (apdat_.spFloor[i] == null)
                {
                    continue;
                }
                if (apdat_.spFloor[i].Check(1))
                {
                    spFloor_numFind[i] = true;
                }
                if (apdat_.spFloor[i].store_lv_ == 0)
                {
                    SetFlgSpFloor(i);
                }
            }
            // Customers and clerks with flag bit 1 are marked found through DiscoverCustomer and
            // DiscoverClerk, which set the matching flag by the entry's id_.
            customer_find = new bool[apdat_.customer.Length];
            for (int i = 0; i < apdat_.customer.Length; i++)
            {
                customer_find[i] = false;
                if (bririlin.unity.util.BitUtil.Check(apdat_.customer[i].flag_, 1))
                {
                    DiscoverCustomer(apdat_.customer[i]);
                }
            }
            clerk_find = new bool[apdat_.clerk.Length];
            for (int i = 0; i < apdat_.clerk.Length; i++)
            {
                clerk_find[i] = false;
                if (apdat_.clerk[i] == null)
                {
                    continue;
                }
                if (bririlin.unity.util.BitUtil.Check(apdat_.clerk[i].flag_, 1))
                {
                    DiscoverClerk(apdat_.clerk[i]);
                }
            }
            // All four clerk slots start empty, so salaries in Update_month are zero until a clerk
            // is assigned.
            for (int i = 0; i < clerk_id.Length; i++)
            {
                clerk_id[i] = CLERK_ID_NONE;
            }
            now_weather = WEATHER_SUN;
            next_weather = now_weather;
            depart_lv = 0;
            // The business value starts at 50, the middle band, with no drift. business_week 4
            // means four Update_business calls pass before the first goal is drawn.
            business_week = 4;
            business_value = 50;
            business_goalValue = 50;
            business_v = 0;
            // Recreates the three popularity-effect objects; Draw_departEfPUp and
            // Update_departEfPUp read them by slot.
            depart_efPup = new JampObj[DEPART_EFPUP_NUM];
            depart_efPup_flgExist = new bool[DEPART_EFPUP_NUM];
            depart_efPup_cnt = new int[DEPART_EFPUP_NUM];
            for (int i = 0; i < DEPART_EFPUP_NUM; i++)
            {
                depart_efPup[i] = new JampObj();
            }
            flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_RANKUP_PUMPKIN);
            flg_newMark = BitUtil.Off(flg_newMark, NEWMARK_ADVERTISE);
            flg_newMark = BitUtil.Off(flg_newMark, NEWMARK_CHANGECLERK);
            nextRank_cnt = 0;
            flg_nextRankWatch = false;
        }
        public void SetTenantData(TenantData tenantData)
        {
            tenantData_v.AddElement(tenantData);
        }
        public void RemoveTenantData(TenantData tenantData)
        {
            tenantData_v.RemoveElement(tenantData);
        }
        /// <summary>
        /// Per-tick update: runs every tenant's Update, steps the bonus jump, counts down fever and
        /// counts down the next rank check. add is used only for the rank countdown.
        /// </summary>
        public void Update(int add)
        {
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                t_data.Update();
            }
            //人気撃ジャンプ処理
            if (tBonus_jamp.Update())
            {
                // Cycles 0, 1, 2, 3, 4, 0 each time the jump completes.
                tBonus_jampCnt = (tBonus_jampCnt + 1) % 5;
            }
            //フィーバー処理
            if (flg_fever == 1)
            {
                fever_cnt++;
                if (fever_cnt >= FEVER_TIME)
                {
                    flg_fever = 0;
                    fever_cnt = 0;
                    // When fever ends, popularity is not kept at the threshold. It restarts from
                    // GetInitDepartPopularPoint, which depends on topic per tenant area, and the
                    // BGM switches back to track 3.
                    depart_popularPoint = GetInitDepartPopularPoint();
                    apdat_.frmTest_.Regist_topHelp("フィーバーが終了しました。", 15);
                    apdat_.PlayBgm(3);
                }
            }
            // The countdown skips level 5, the top level. When the count crosses zero it is pinned
            // at 0, flg_nextRankWatch stops further counting, and a talk followed by the monthly
            // rank-up form is queued.
            if (!flg_nextRankWatch && nextRank_cnt > 0 && depart_lv != 5)
            {
                nextRank_cnt -= add;
                if (nextRank_cnt <= 0)
                {
                    flg_nextRankWatch = true;
                    nextRank_cnt = 0;
                    apdat_.frmTest_.Push(SubForm.MakeTalkForm(106, null));
                    apdat_.frmTest_.Push(new SubForm(SubForm.TYPE_MONTH_RANKUP, 1));
                }
            }
        }
        public void Update_ef()
        {
            for (int i = 0; i < ef_firework.Length; i++)
            {
                ef_firework[i].Update();
            }
        }
        /// <summary>
        /// Makes the rival appear once the level reaches 3; the EVENT_ACT_RIVALAPPEAR bit prevents
        /// repeats. The time values it reads are not used.
        /// </summary>
        public void Update_chEvent(int add)
        {
            int time = apdat_.save_.ints[4];
            int time_f = apdat_.save_.ints[1];
            int time_area = apdat_.save_.ints[2];
            int time_week = apdat_.save_.ints[3];
            if (depart_lv >= 3 && !BitUtil.Check(flg_eventAct, EVENT_ACT_RIVALAPPEAR))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_RIVALAPPEAR);
                Rival.GetInstance().AppearFirst();
            }
        }

        /*
         * 毎週1月1日0時0分に呼ばれる
         */
        public void Update_chEventNext(int add)
        {
            int time = apdat_.save_.ints[4] + add;
            int time_f = apdat_.save_.ints[1];
            int time_area = apdat_.save_.ints[2];
            int time_week = apdat_.save_.ints[3];
            // Each 10800 units is one week. Four weeks roll the month index, calling
            // Update_monthPri, and twelve months roll the index-1 counter. Example: time 10000
            // with add 1000 gives 11000, so the week goes up by one and the time is 200.
            while (time >= 10800)
            {
                time_week++;
                time -= 10800;
                if (time_week >= 4)
                {
                    time_week = 0;
                    Update_monthPri();
                    time_area++;
                    if (time_area >= 12)
                    {
                        time_area = 0;
                        time_f++;
                    }
                }
            }
            // The ending fires when the advanced time is index-1 counter 15, month index 3 and
            // week 0. It queues the talk and form 15, carries discoveries into the system save
            // through CreateSecondGameParam and marks both save slots. EVENT_ACT_ENDING stops a
            // repeat.
            if (time_f + 1 == 16 && time_area + 1 == 4 && time_week + 1 == 1 && !BitUtil.Check(flg_eventAct, EVENT_ACT_ENDING))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_ENDING);

                apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(1, "" + 15));
                apdat_.frmTest_.Push(new form.SubForm(15));

                CreateSecondGameParam();
                apdat_.save_.ints[12] = 1;
                apdat_.sysSave_.ints[11] = 1;
            }
            // The closing message shows only on the call that crosses RETURNHOUR. It appears when
            // the saved time is still before closing and the advanced week and time are at or
            // after it.
            bool result = ChReturnHour(); //return_dataの時間かを調べる
            if (result == false)
            {
                result = ChReturnHour(time_week, time); //return_dataの時間かを調べる
                if (result)
                {
                    apdat_.frmTest_.Regist_topHelp("閉店時間になりました。", 1);
                }
            }
        }
        /// <summary>
        /// Year rollover: this year's report becomes last year's and this year starts at zero, then
        /// each tenant rolls its own yearly data. Calling it twice in a row leaves last year all
        /// zero.
        /// </summary>
        public void Update_year()
        {
            for (int i = 0; i < player_income[0].Length; i++)
            {
                for (int j = 0; j < player_income[0][i].Length; j++)
                {
                    player_income[1][i][j][0] = player_income[0][i][j][0];
                    player_income[1][i][j][1] = player_income[0][i][j][1];
                    player_income[0][i][j][0] = 0;
                    player_income[0][i][j][1] = 0;
                }
            }
            TenantData t_data = null;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                t_data.Update_year();
            }
            numCustomer_year = 0;

        }
        public void Update_monthPri()
        {
            int time_area = apdat_.save_.ints[2];
            int time_f = apdat_.save_.ints[1];
        }
        /// <summary>
        /// Monthly step. It commits next_weather and announces rain or snow, clears the month's
        /// customer count, and runs tenant monthly updates. It then pays map upkeep and clerk
        /// salaries, starts vehicles, reassigns rival customers and updates the best monthly
        /// income.
        /// </summary>
        public void Update_month()
        {
            TenantData t_data = null;
            //天候を変化 new で天候を通達
            SetNowWeather();
            if (now_weather == WEATHER_RAIN)
            {
                apdat_.frmTest_.Regist_topHelp(WEATHER_COMMENT_RAIN[GameUtil.Random(WEATHER_COMMENT_RAIN.Length)], 120);
            }
            else if (now_weather == WEATHER_SNOW)
            {
                apdat_.frmTest_.Regist_topHelp(WEATHER_COMMENT_SNOW[GameUtil.Random(WEATHER_COMMENT_SNOW.Length)], 120);
            }
            // Uses the saved month index, so it clears the entry of the month that the save data
            // currently points to.
            depart_month_numCustomer[apdat_.save_.ints[2]] = 0;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                t_data.Update_month();
            }
            Tenant[][] tenant = Map.GetInstance().tenant;
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < HOUSENUM_MAX; j++)
                {
                    if (!tenant[i][j].flg_exist)
                    {
                        continue;
                    }
                    // For each map cell with flg_exist, chip_tenant type 4 and chip_step types 2
                    // and 3 are charged their upkeep_[0]. The charge is recorded as an expense
                    // under REPORT_TENANT and counted in the benefit total.
                    if (tenant[i][j].chip_tenant != null && tenant[i][j].chip_tenant.type_ == 4)
                    {
                        AddReportMonthMinus(tenant[i][j].chip_tenant.upkeep_[0], REPORT_TENANT, true);
                        apdat_.SubMoney(tenant[i][j].chip_tenant.upkeep_[0]);
                    }
                    if (tenant[i][j].chip_step != null)
                    {
                        if (tenant[i][j].chip_step.type_ == 2 || tenant[i][j].chip_step.type_ == 3)
                        {
                            AddReportMonthMinus(tenant[i][j].chip_step.upkeep_[0], REPORT_TENANT, true);
                            apdat_.SubMoney(tenant[i][j].chip_step.upkeep_[0]);
                        }
                    }
                }
            }

            apdat_.frmTest_.Regist_topHelp("維持費を支払い在庫を補充しました", 60);
            // Each assigned clerk's salary_ is paid and booked under REPORT_CLERK; empty slots
            // cost nothing.
            for (int i = 0; i < clerk_id.Length; i++)
            {
                if (clerk_id[i] == CLERK_ID_NONE)
                {
                    continue;
                }
                apdat_.SubMoney(apdat_.clerk[clerk_id[i]].salary_);
                AddReportMonthMinus(apdat_.clerk[clerk_id[i]].salary_, REPORT_CLERK, true);
            }
            VehicleManager.GetInstance().Start_vehicle();
            SetCustomerInRivalDepart();
            int month_income;
            // Reads REPORT_TENANT income of the month before the saved month index. At month index
            // 0 it takes month 11 of last year, because Update_year has already moved the data.
            if (apdat_.save_.ints[2] == 0)
            {
                month_income = player_income[1][1][11][0];
            }
            else
            {
                month_income = player_income[0][1][apdat_.save_.ints[2] - 1][0];
            }
            if (depart_topMonthIncome < month_income)
            {
                depart_topMonthIncome = month_income;
            }
        }
        /// <summary>
        /// Picks next_weather and computes the projected business value shown in the middle window.
        /// SetNowWeather in Update_month later commits the weather.
        /// </summary>
        public void Update_priMiddleWindow()
        {
            ChangeWeather();
            SetBusinessValue_middleWindow();
        }
        /// <summary>
        /// Weekly step. It moves the business value, runs tenant weekly updates, counts rival weeks
        /// down and recomputes district shares. In week index 1 it also charges and applies
        /// advertising.
        /// </summary>
        public void Update_week()
        {
            Update_business();
            TenantData t_data = null;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                t_data.Update_week();
            }
            if (rival_cntWeek > 0)
            {
                rival_cntWeek--;
            }
            SetDepartSharePoint();
            int time_week = apdat_.save_.ints[3];
            if (time_week + 1 == 2)
            {
                int value = 0;
                int value2 = 0;
                // Band index reversed so a better climate picks column 0. Example: business_value
                // 50 gives 50 / 20 = 2, then 4 - 2 = 2. With flyer and net ads active, value2 is
                // 400 + 450 = 850 and the cost is 10 + 45 = 55.
                int index = business_value / 20;
                if (index > 4)
                {
                    index = 4;
                }
                index = 4 - index;
                for (int i = 0; i < ADVER_VALUE.Length; i++)
                {
                    if (flg_adverUse[i])
                    {
                        value += ADVER_VALUE[i][5];
                        value2 += ADVER_VALUE[i][index];
                    }
                }
                if (value != 0)
                {
                    apdat_.SubMoney(value);
                    AddReportMonthMinus(value, REPORT_ELSE, false);
                    // Turns the gain into a 0–100 share of the fever threshold for the message.
                    // 850 of 20000 rounds to a small single-digit percent, and a share of 0 shows
                    // the weak-advertising message, with a one-time talk guarded by
                    // EVENT_ACT2_ADVER0.
                    int parse = GameUtil.RateConvert(value2, 0, GetFeverPoint(), 0, 100, true);
                    if (parse == 0)
                    {
                        apdat_.frmTest_.Regist_topHelp("宣伝の効果が今一つです", 15);
                        if (!BitUtil.Check(flg_eventAct2, EVENT_ACT2_ADVER0))
                        {
                            flg_eventAct2 = BitUtil.On(flg_eventAct2, EVENT_ACT2_ADVER0);
                            apdat_.frmTest_.Push(SubForm.MakeTalkForm(90, null));
                        }
                    }
                    else
                    {
                        string str = StringUtil.Replace(Language.TranslateText("宣伝を実施しました。人気<0>ｱｯﾌﾟ", true), JString.ValueOf(parse));
                        apdat_.frmTest_.Regist_topHelp(str, 15);
                    }
                }
                if (value2 != 0)
                {
                    // The raw gain, not the percent, is added to popularity through the
                    // SALEPID_ADVERTISE case, which passes param1 through unchanged.
                    Cal_departSalePoint(SALEPID_ADVERTISE, value2);
                }
            }
        }

        /*
         * カスタマーエリアからランダムに客を取る様にする！
         */
        public void SetCustomerInRivalDepart()
        {
            //全員をfalse
            for (int i = 0; i < apdat_.customer.Length; i++)
            {
                apdat_.customer[i].flg_inRivalDepart = false;
            }
            //ライバルがいなければfalse
            if (!Rival.GetInstance().ChExistNow())
            {
                return;
            }

            Vector notSelectedCustomer = new Vector();
            ApartArea area = null;
            for (int i = 0; i < apdat_.apart_area.Length; i++)
            {
                // Apart area 1 is left out. District index follows area 0 to share 0, area 2 to
                // share 1 and area 3 to share 2, the same mapping the district_id decrement
                // produces.
                if (i == 1)
                {
                    continue;
                }
                area = apdat_.apart_area[i];
                if (notSelectedCustomer.Size() > 0)
                {
                    notSelectedCustomer.RemoveAllElements();
                }
                for (int j = 0; j < apdat_.customer.Length; j++)
                {
                    if (apdat_.customer[j].apartArea_id_ != area.id_)
                    {
                        continue;
                    }
                    if (!customer_find[j])
                    {
                        //見付けた客でなければ確保しない
                        continue;
                    }
                    notSelectedCustomer.AddElement(apdat_.customer[j]);
                }
                if (notSelectedCustomer.Size() == 0)
                {
                    continue;
                }
                // Each candidate stands for 100 / count percent. Example: 5 found customers give
                // rate 20, and with a player share of 60 the rival gets (100 - 60) / 20 = 2 of
                // them. With more than 100 candidates rate is 0 and the rival gets none.
                int rate = 100 / notSelectedCustomer.Size();
                int district_id = i;
                if (i > 1)
                {
                    district_id--;
                }
                int shareNum_rival = 0;
                if (rate != 0)
                {
                    shareNum_rival = (100 - depart_share[district_id]) / rate;
                }
                int targetId = 0;
                int checkId = 0;
                for (int j = 0; j < shareNum_rival; j++)
                {
                    // The target is drawn among the candidates not yet taken, skipping flagged
                    // ones while counting. The range size - shareNum_rival + 1 never exceeds the
                    // number still unflagged, so each pass flags exactly one customer.
                    targetId = GameUtil.Random(notSelectedCustomer.Size() - shareNum_rival + 1);
                    checkId = 0;
                    for (int k = 0; k < notSelectedCustomer.Size(); k++)
                    {
                        Customer c_data = (Customer)notSelectedCustomer.ElementAt(k);
                        if (c_data.flg_inRivalDepart)
                        {
                            continue;
                        }
                        if (targetId == checkId)
                        {
                            c_data.flg_inRivalDepart = true;
                            break;
                        }
                        checkId++;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the smallest non-negative shop number not yet used by tenants of the given model
        /// id. Example: existing numbers 0, 1 and 3 give 2; with no tenants of that model it
        /// returns 0.
        /// </summary>
        public int GetNumberShop(int purpose_tenantId)
        {
            Vector tenant_v = new Vector();
            TenantData t_data = null;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                if (t_data.parent.chip_tenant.id_ == purpose_tenantId)
                {
                    tenant_v.AddElement(new JInteger(t_data.number_shop));
                }
            }
            if (tenant_v.Size() == 0)
            {
                return 0;
            }
            int return_number = 0;
            bool noMatch = false;
            // Tries 0, 1, 2 and so on until a number matches no entry, so the loop ends after at
            // most one more step than the number of tenants collected.
            while (true)
            {
                noMatch = true;
                JInteger i_data = null;
                for (int i = 0; i < tenant_v.Size(); i++)
                {
                    i_data = (JInteger)tenant_v.ElementAt(i);
                    if (return_number == i_data.IntValue())
                    {
                        noMatch = false;
                        break;
                    }
                }
                if (noMatch)
                {
                    break;
                }
                return_number++;
            }
            return return_number;
        }
	    /// <summary>
	    /// Draws next_weather by weight, then shifts the weights so a repeated result gets less
	    /// likely. Example: weights 2500, 100, 50 total 2650 and a draw below 2500 picks sun, which
	    /// leaves 2360, 120, 60.
	    /// </summary>
	    private void ChangeWeather()
	    {
		    //100Pをそれぞれの確立ポイントを足した数字になる
		    int index = GameUtil.Random(nowWeather_point[0] + nowWeather_point[1] + nowWeather_point[2]);
		    int index_point = 0;
		    for (int i= 0; i < nowWeather_point.Length; i++) {
			    index_point += nowWeather_point[i];
			    if(index < index_point) {
				    next_weather = i;
				    break;
			    }
		    }
		    nowWeather_point[ next_weather ] += -NOWWEATHER_RATE[ next_weather ] * 2;
	        nowWeather_point[ (next_weather + 1) % 3] += NOWWEATHER_RATE[ (next_weather + 1) % 3];
		    nowWeather_point[ (next_weather + 2) % 3] += NOWWEATHER_RATE[ (next_weather + 2) % 3];
		    // A weight that falls to 0 or below is reset to 1, so every weather can still be drawn
		    // and the draw range stays positive.
		    if(nowWeather_point[ next_weather ] <= 0) {
			    nowWeather_point[ next_weather ] = 1;
		    }
		    int next_dataMonth = (apdat_.save_.ints[2] + 1) % 12;
		    //次の月が3(冬)の場合は50パーセントの確率で大雨を雪にする
		    if(next_weather == WEATHER_RAIN && GetSeason(next_dataMonth) == SEASON_WINTER && GameUtil.Random(100) < 50) {
			    next_weather = WEATHER_SNOW;
		    }
		    //ゲーム開始から2回目のリセットまでは雰囲気を晴れか曇りにさせる。
		    if(apdat_.save_.ints[1] + 1 <= 2) {
			    if(next_weather == WEATHER_RAIN || next_weather == WEATHER_SNOW) {
				    next_weather = WEATHER_CLOUD;
			    }
		    }
		    apdat_.frmTest_.SetAllDraw();
	    }
        /// <summary>
        /// Commits the drawn weather. The first rain also queues talk 59 once, guarded by
        /// EVENT_ACT_INIT_RAIN.
        /// </summary>
        public void SetNowWeather()
        {
            now_weather = next_weather;
            if (now_weather == WEATHER_RAIN && !BitUtil.Check(flg_eventAct, EVENT_ACT_INIT_RAIN))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_INIT_RAIN);
                apdat_.frmTest_.Push(SubForm.MakeTalkForm(59, null));//店員の助言
            }
        }

        /// <summary>
        /// num_heart is capped at 9999, but getNum_heart adds the full value, so the lifetime total
        /// used by SetClearPoint still grows when the balance is capped.
        /// </summary>
        public void AddHeart(int value)
        {
            num_heart = AppData.ClampMax(num_heart + value, 9999);
            getNum_heart += value;
        }
        /// <summary>
        /// Floors the heart balance at 0; getNum_heart is not reduced.
        /// </summary>
        public void SubHeart(int value)
        {
            num_heart = AppData.ClampMin(num_heart - value, 0);
        }
        /*
         * 部門全体の数値を取る場合に使う
         * */
        public void SetDepartData()
        {
            depart_charm = 0;
            depart_topic = 0;
            depart_serving = 0;
            depart_romance = 0;
            depart_upkeep = 0;
            depart_averageIncome = 0;
            if (tenantData_v.Size() > 0)
            {
                TenantData t_data = null;
                for (int i = 0; i < tenantData_v.Size(); i++)
                {
                    t_data = (TenantData)tenantData_v.ElementAt(i);
                    depart_charm += t_data.GetQuality();
                    depart_topic += t_data.GetTopic();
                    depart_serving += t_data.GetServing();
                    depart_romance += t_data.GetRomance();
                    depart_upkeep += t_data.GetUpkeep();
                    depart_averageIncome += t_data.GetIncome();
                }
                depart_averageIncome = depart_averageIncome / tenantData_v.Size();
            }
            depart_numRegular = 0;
            for (int i = 0; i < apdat_.apart_area.Length; i++)
            {
                if (i == 1)
                {
                    continue;
                }
                ApartArea area = apdat_.apart_area[i];
                for (int j = 0; j < apdat_.customer.Length; j++)
                {
                    if (apdat_.customer[j].apartArea_id_ != area.id_)
                    {
                        continue;
                    }
                    if (!customer_find[j])
                    {
                        continue;
                    }
                    // A customer counts as regular only in areas other than index 1, when found,
                    // when its appearApart_taskId_ is below the area's task_lv, and when
                    // regular_info is 1.
                    if (apdat_.customer[j].appearApart_taskId_ >= area.task_lv)
                    {
                        continue;
                    }
                    if (apdat_.customer[j].regular_info == 1)
                    {
                        depart_numRegular++;
                    }
                }
            }

        }
        /// <summary>
        /// Counts stairs, escalators and elevators from the map grid into num_stair, num_escalator
        /// and num_elevator.
        /// </summary>
        public void CalNumDepartObj()
        {
            num_stair = 0;
            num_escalator = 0;
            num_elevator = 0;
            Tenant[][] tenant = Map.GetInstance().tenant;
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < HOUSENUM_MAX; j++)
                {
                    if (tenant[i][j].chip_step == null)
                    {
                        continue;
                    }
                    // A step object covers several cells, and it is counted only at the cell whose
                    // coordinates match body_x[1] and body_y[1]. Type 2 counts as a stair and any
                    // other step type as an escalator.
                    if (tenant[i][j].body_x[1] == j && tenant[i][j].body_y[1] == i)
                    {
                        if (tenant[i][j].chip_step.type_ == 2)
                        {
                            num_stair++;
                        }
                        else
                        {
                            num_escalator++;
                        }
                    }
                }
            }
            // Elevators are scanned column by column. After counting an elevator cell the extra
            // i++ skips the row below, so an elevator filling rows 0–3 of a column is counted at
            // rows 0 and 2, giving 2.
            for (int j = 0; j < HOUSENUM_MAX; j++)
            {
                for (int i = 0; i < 20; i++)
                {
                    if (!tenant[i][j].flg_exist)
                    {
                        continue;
                    }
                    if (tenant[i][j].chip_tenant == null)
                    {
                        continue;
                    }
                    if (tenant[i][j].chip_tenant.type_ == 4)
                    {

                        num_elevator++;
                        i++;
                    }
                }
            }
        }
        /// <summary>
        /// Marks a chip model found and records it in getModelOrder_v. Category 0 is appended,
        /// category 1 is put at the front unless already listed, and any other category is put at
        /// the front without a check.
        /// </summary>
        public void DiscoverTenant(ChipModel new_model)
        {
            if (!chipModel_find[new_model.id_])
            {
                chipModel_find[new_model.id_] = true;
            }
            //search時、新型が追加された際に、見つけた順番に通知をしたい。
            if (new_model.category_ == 0)
            {
                getModelOrder_v.AddElement(new JInteger(new_model.id_));
            }
            else if (new_model.category_ == 1)
            {
                int test_id = getModelOrder_v.IndexOf(new JInteger(new_model.id_));
                if (test_id == -1)
                {//なければ
                    getModelOrder_v.InsertElementAt(new JInteger(new_model.id_), 0);
                }
            }
            else
            {
                getModelOrder_v.InsertElementAt(new JInteger(new_model.id_), 0);
            }
        }
        /// <summary>
        /// Only category 2 models are removed from the discovery order when lost; other categories
        /// stay listed.
        /// </summary>
        public void LostTenant(ChipModel lost_model)
        {
            if (lost_model.category_ != 2)
            {
                return;
            }
            getModelOrder_v.RemoveElement(new JInteger(lost_model.id_));
        }
        public void DiscoverCustomer(Customer new_customer)
        {
            customer_find[new_customer.id_] = true;
        }
        public void DiscoverClerk(Clerk new_clerk)
        {
            clerk_find[new_clerk.id_] = true;
        }
        /// <summary>
        /// Maps a 0-based month index to a season: 11, 0 and 1 are winter, 2–4 spring, 5–7 summer,
        /// 8–10 autumn, and anything else spring.
        /// </summary>
        public int GetSeason(int month)
        {
            if (month == 11 || month == 0 || month == 1)
            {
                return SEASON_WINTER;
            }
            else if (month == 2 || month == 3 || month == 4)
            {
                return SEASON_SPRING;
            }
            else if (month == 5 || month == 6 || month == 7)
            {
                return SEASON_SUMMER;
            }
            else if (month == 8 || month == 9 || month == 10)
            {
                return SEASON_AUTUMN;
            }
            return SEASON_SPRING;
        }
        /// <summary>
        /// Weekly drift of the business value toward business_goalValue, clamped to a range that
        /// widens as the game goes on. When business_week runs out a new goal and step are drawn,
        /// then first-time low-band events and week-0 BGM changes follow.
        /// </summary>
        public void Update_business()
        {
            business_value += business_v;
            int min = 0;
            int max = 100;
            // Example: counter 0 and month index 0 give (1) * 12 + 1 = 13, below 52, so the value
            // stays within 41–79. Counter 3 and month index 3 give 52, so 21–79 applies. From 100
            // upward the full 0–100 range applies.
            int nowArea = (apdat_.save_.ints[1] + 1) * 12 + (apdat_.save_.ints[2] + 1); /* ﾏｯﾌﾟ番号算出 */
            if (nowArea < 52)
            {
                min = 41;
                max = 79;
            }
            else if (nowArea < 100)
            {
                min = 21;
                max = 79;
            }
            // Reaching a clamp also zeroes business_v, so the value rests at the edge until the
            // next goal is drawn.
            if (business_value < min)
            {
                business_value = min;
                business_v = 0;
            }
            if (business_value > max)
            {
                business_value = max;
                business_v = 0;
            }
            //目標値を選ぶ
            business_week--;

            if (business_week <= 0)
            {
                // business_revise is adjusted by the current band before the draw: band 0 adds 15,
                // band 1 adds 10, band 2 resets it to 0, band 3 subtracts 1 and band 4 subtracts
                // 7. The next goal then comes after 2 or 3 weeks.
                int index = business_value / 20;
                if (index > 4)
                {
                    index = 4;
                }
                if (index == 0)
                {
                    business_revise += 15;
                }
                else if (index == 1)
                {
                    business_revise += 10;
                }
                else if (index == 3)
                {
                    business_revise -= 1;
                }
                else if (index == 4)
                {
                    business_revise -= 7;
                }
                else
                {
                    business_revise = 0;
                }
                business_week = GameUtil.Random(2) + 2;

                // The draw range is 100 + business_revise. A positive revise also raises the
                // thresholds for a one- or two-band rise by the same amount, and the last
                // threshold moves up with the range, so every draw lands in some band.
                int index2 = GameUtil.Random(100 + business_revise);
                int judgeRank_point = 0;
                for (int i = 0; i < BUSINESS_NEXTRANK_RATE.Length; i++)
                {
                    int parse = BUSINESS_NEXTRANK_RATE[i];
                    if (i >= 3 && business_revise > 0)
                    {//4〜5の時、負の力が働く様にしていたものを補正しよう
                        parse += business_revise;
                    }
                    if (index2 < parse)
                    {
                        judgeRank_point = i;
                        break;
                    }
                }

                // The target range is the current band shifted by judgeRank_point - 2 bands and
                // clamped to 0–100. Example: value 50 and a draw of 40 give judgeRank_point 2, so
                // the range is 40–60 and the goal is drawn in 40–59.
                min = business_value / 20 * 20;
                max = min + 20;
                judgeRank_point -= 2;
                min += 20 * judgeRank_point;
                max += 20 * judgeRank_point;
                if (min < 0)
                {
                    min = 0;
                }
                if (min > 100)
                {
                    min = 100;
                }
                if (max < 0)
                {
                    max = 0;
                }
                if (max > 100)
                {
                    max = 100;
                }
                if (min == max)
                {
                    business_goalValue = min;
                }
                else
                {
                    business_goalValue = GameUtil.Random(max - min) + min;
                }
                // Integer step per remaining week. Example: goal 56 from 50 over 3 weeks gives a
                // step of 2, so the value reaches 56 only if no clamp intervenes.
                business_v = (business_goalValue - business_value) / business_week;
            }
            if (business_value / 20 == 1 && !BitUtil.Check(flg_eventAct, EVENT_ACT_INIT_BADTIME))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_INIT_BADTIME);
                apdat_.frmTest_.Push(SubForm.MakeTalkForm(58, null));//店員の助言
            }
            if (business_value / 20 == 0 && !BitUtil.Check(flg_eventAct3, EVENT_ACT3_INIT_BADBUSINESS))
            {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, EVENT_ACT3_INIT_BADBUSINESS);
                main.AppData.GetInstance().ExecEvent(16, main.AppData.GetInstance().save_.strs[0]);
            }
            // On week index 0 outside fever, band 0 plays BGM 2 and any other band plays BGM 3.
            if (apdat_.save_.ints[3] == 0 && flg_fever == 0)
            {
                if (business_value / 20 == 0)
                {
                    //bad
                    apdat_.PlayBgm(2);
                }
                else
                {
                    //normal
                    apdat_.PlayBgm(3);
                }
            }

        }
        /// <summary>
        /// Projects next week's business value for the middle window, business_value + business_v,
        /// clamped by the range for the coming month. It does not change business_value.
        /// </summary>
        public void SetBusinessValue_middleWindow()
        {
            businessValue_middleWindow = business_value;
            businessValue_middleWindow += business_v;
            int min = 0;
            int max = 100;
            int time_f = apdat_.save_.ints[1];
            // Looks one month ahead; wrapping from month index 11 to 0 also advances the counter.
            // Counter 0 with target month index 9 or lower uses 41–79, counter 1 with target month
            // index 3 or lower uses 21–79, otherwise 0–100.
            int time_area = (apdat_.save_.ints[2] + 1) % 12;
            if (time_area == 0)
            {
                time_f++;
            }
            if (time_f + 1 == 1 && time_area + 1 <= 10)
            {
                min = 41;
                max = 79;
            }
            else if (time_f + 1 == 2 && time_area + 1 <= 4)
            {
                min = 21;
                max = 79;

            }
            if (businessValue_middleWindow < min)
            {
                businessValue_middleWindow = min;
            }
            if (businessValue_middleWindow > max)
            {
                businessValue_middleWindow = max;
            }
        }
        public void SetFlgStore(int chipModel_id)
        {
            chipModel_store[chipModel_id] = true;
        }
        public void SetFlgSpFloor(int spFloor_id)
        {
            spFloor_store[spFloor_id] = true;
        }
        public void SetFlgItem(int item_id)
        {
            item_store[item_id] = true;
        }
        /// <summary>
        /// Popularity needed to start fever, capped by DEPART_FEVERP_MAX; with the shown constants
        /// it is 20000.
        /// </summary>
        public int GetFeverPoint()
        {
            int cal = DEPART_FEVERP_INIT + DEPART_FEVERP_ADD * depart_feverNum;
            if (cal > DEPART_FEVERP_MAX)
            {
                cal = DEPART_FEVERP_MAX;
            }
            return cal;
        }
        /// <summary>
        /// Adds a popularity change chosen by id, with param1 as season, flag or percent depending
        /// on the case. It clamps the result, starts fever at the threshold, queues the change
        /// effect and returns the amount. During fever it returns 0 and changes nothing.
        /// </summary>
        public int Cal_departSalePoint(int id, int param1)
        {
            if (flg_fever == 1)
            {
                return 0;
            }
            int result = 0;
            // Climate column as in SALE_ADDVALUE. Example: business_value 70 gives 30 / 20 = 1, so
            // building a tenant adds 800, or 1300 when param1 equals the current season.
            int businessValue = (100 - business_value) / 20;
            int season = GetSeason(apdat_.save_.ints[2]);
            int depart_point2 = 0;
            if (businessValue > 4)
            {
                businessValue = 4;
            }
            switch (id)
            {
                case SALEPID_BUILDTENANT:
                    result = SALE_ADDVALUE[id][businessValue];
                    if (param1 == season)
                    {
                        result = result + SALE_ADD_SEASON;
                    }
                    break;
                case SALEPID_DESTRUCT:
                    result = SALE_ADDVALUE[id][businessValue];
                    break;
                case SALEPID_REGULAR:
                    result = SALE_ADDVALUE[id][businessValue];
                    break;
                case SALEPID_SALE:
                    result = SALE_ADDVALUE[id][businessValue];
                    if (param1 == season)
                    {
                        result = result + SALE_ADD_SEASON;
                    }
                    // A regular sale earns nothing outside the sale months (month index 7 and 11),
                    // even with the seasonal bonus.
                    if (!Ch_saleMonth(apdat_.save_.ints[2]))
                    {
                        result = 0;
                    }
                    break;
                case SALEPID_SPFLOOR:
                    result = SALE_ADDVALUE[id][businessValue];
                    // param1 of 1 adds the new-floor bonus of 700; otherwise SALE_ADD_SPFLOOR_ANY
                    // is subtracted.
                    if (param1 == 1)
                    {
                        result = result + SALE_ADD_SPFLOOR_NEW;
                    }
                    else
                    {
                        result = result - SALE_ADD_SPFLOOR_ANY;
                    }
                    break;
                case SALEPID_AREACONST:
                    result = SALE_ADDVALUE[id][businessValue];
                    break;
                case SALEPID_MONTH:
                    int month = apdat_.save_.ints[2];
                    if (Ch_saleMonth(month))
                    {
                        int index2 = 0;
                        if (month + 1 == 8)
                        {
                            index2 = 1;
                        }
                        else if (month + 1 == 12)
                        {
                            index2 = 2;
                        }
                        result = PARAM_SALE[index2][businessValue];
                    }
                    else
                    {
                        result = 0;
                    }
                    break;
                case SALEPID_REGULARBONUS:
                    // These cases treat param1 as a percent of the fever threshold: 5 becomes 1000
                    // points with a threshold of 20000.
                    depart_point2 = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    result = depart_point2;
                    break;
                case SALEPID_USETENANT:
                    depart_point2 = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    result = depart_point2;
                    break;
                case SALEPID_ADVERTISE:
                    result = param1;
                    break;
                case SALEPID_EVENT:
                    depart_point2 = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    result = depart_point2;
                    break;
            }
            depart_popularPoint += result;
            // Reaching the threshold pins popularity at it and starts fever with a fresh counter,
            // redraws, plays BGM 4 and queues talk 60 the first time and talk 64 after that. The
            // first fever also fires event 15 once.
            if (depart_popularPoint >= GetFeverPoint())
            {
                depart_popularPoint = GetFeverPoint();
                flg_fever = 1;
                fever_cnt = 0;
                apdat_.frmTest_.SetAllDraw();
                apdat_.frmTest_.SetBottomBarDraw();
                apdat_.PlayBgm(4);
                if (!BitUtil.Check(flg_eventAct, EVENT_ACT_INIT_FEVER))
                {
                    flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_INIT_FEVER);
                    apdat_.frmTest_.Push(SubForm.MakeTalkForm(60, apdat_.save_.strs[0]));
                }
                else
                {
                    apdat_.frmTest_.Push(SubForm.MakeTalkForm(64, null));
                }
                if (!BitUtil.Check(flg_eventAct3, EVENT_ACT3_INIT_FEVER))
                {
                    flg_eventAct3 = BitUtil.On(flg_eventAct3, EVENT_ACT3_INIT_FEVER);
                    AppData.GetInstance().ExecEvent(15, AppData.GetInstance().save_.strs[0]);
                }
            }
            else if (depart_popularPoint < 0)
            {
                depart_popularPoint = 0;
            }
            // The effect shows the requested change even when clamping or fever kept some of it
            // from being applied.
            Regist_departEfPUp(result);
            return result;
        }
        /// <summary>
        /// Popularity to restart from after fever: topic per unit of tenant area, with the area
        /// floored at 1 to avoid dividing by zero, scaled to 0–35. The constant second term is
        /// added and the sum is multiplied by 100, so a topic term of 35 gives 3500.
        /// </summary>
        public int GetInitDepartPopularPoint()
        {
            int result;
            int tIndex = Map.GetInstance().GetSetSpaceTenantArea();
            if (tIndex == 0)
            {
                tIndex = 1;
            }
            int result_property = GameUtil.RateConvert(depart_topic * 100 / tIndex, 0, 99999999, 0, 35, true);
            int result_numFindSPFloor = GameUtil.RateConvert(0, 0, 5, 0, 15, true);
            result = result_property + result_numFindSPFloor;
            return result * 100;
        }
        /// <summary>
        /// Queues a floating popularity change as a signed percent of the fever threshold. Changes
        /// that round to 0 percent are not shown; the effect overwrites the oldest of the three
        /// slots.
        /// </summary>
        public void Regist_departEfPUp(int param)
        {
            int index = GameUtil.RateConvert(JMath.Abs(param), 0, GetFeverPoint(), 0, 100, true);
            if (index == 0)
            {
                return;
            }
            if (param < 0)
            {
                index *= -1;
            }

            depart_efPup_flgExist[depart_efPup_index] = true;
            depart_efPup_cnt[depart_efPup_index] = 0;
            depart_efPup_value[depart_efPup_index] = index;
            // Starts the rise with a duration of DEPART_EFPUP_TIME[1] - DEPART_EFPUP_TIME[0], 4
            // frames, after a delay of DEPART_EFPUP_TIME[0], 5 frames, matching the phases drawn
            // by Draw_departEfPUp.
            depart_efPup[depart_efPup_index].SetInitData(0, DEPART_EFPUP_DIS, DEPART_EFPUP_TIME[1] - DEPART_EFPUP_TIME[0], DEPART_EFPUP_TIME[0]);
            depart_efPup_index = (depart_efPup_index + 1) % DEPART_EFPUP_NUM;
        }
        /// <summary>
        /// Advances each active popularity effect one frame and frees it at DEPART_EFPUP_TIME[3],
        /// frame 31.
        /// </summary>
        public void Update_departEfPUp()
        {
            for (int i = 0; i < depart_efPup_flgExist.Length; i++)
            {
                if (!depart_efPup_flgExist[i])
                {
                    continue;
                }
                depart_efPup[i].Update();
                depart_efPup_cnt[i]++;
                if (depart_efPup_cnt[i] >= DEPART_EFPUP_TIME[3])
                {
                    depart_efPup_flgExist[i] = false;
                }
            }
        }
        /// <summary>
        /// Draws a sign sprite and the absolute number, with separate sprite and number sets for
        /// gains and losses. The sign moves 8 more pixels left for two-digit values so it stays
        /// clear of the digits.
        /// </summary>
        private void Draw_departEfUpParam(Graphics g, int draw_value, int dx, int dy)
        {
            int value = JMath.Abs(draw_value);
            if (draw_value >= 0)
            {
                int dx2 = dx - 8 - 10;
                if (draw_value >= 10)
                {
                    dx2 -= 8;
                }
                apdat_.DrawSeb(g, dx2, dy, apdat_.resCom2_.seb[21], apdat_.resCom2_.img[43], 10);
                apdat_.DrawNumImage(g, 21, "", value, "", dx, dy, 0, 4);
            }
            else
            {
                int dx2 = dx - 8 - 10;
                if (draw_value <= -10)
                {
                    dx2 -= 8;
                }
                apdat_.DrawSeb(g, dx2, dy, apdat_.resCom2_.seb[25], apdat_.resCom2_.img[48], 11);
                apdat_.DrawNumImage(g, 25, "", value, "", dx, dy, 0, 4);
            }
        }
        /// <summary>
        /// Draws active popularity effects near the bottom right of the game view, leaving room for
        /// the side soft area.
        /// </summary>
        public void Draw_departEfPUp(Graphics g)
        {
            int defX = MyFormBase.view_.GetGameWidth() - 7 - MyFormBase.view_.GetSideSoftWidth();
            int defY = MyFormBase.view_.GetGameHeight() - 29;
            int dis_data = 2;
            for (int i = 0; i < depart_efPup_flgExist.Length; i++)
            {
                if (!depart_efPup_flgExist[i])
                {
                    continue;
                }
                // Frames below 5 draw nothing. Frames 5–8 follow the jump, with py / 10000 giving
                // pixels above the base line. Frames 9–14 keep the jump height but never draw
                // below the base line, and later frames sit on the base line.
                if (depart_efPup_cnt[i] < DEPART_EFPUP_TIME[0])
                {
                    continue;
                }
                if (depart_efPup_cnt[i] < DEPART_EFPUP_TIME[1])
                {
                    Draw_departEfUpParam(g, depart_efPup_value[i], defX, defY + dis_data - depart_efPup[i].py / 10000);
                }
                else if (depart_efPup_cnt[i] < DEPART_EFPUP_TIME[2])
                {
                    int draw_y = defY + dis_data - depart_efPup[i].py / 10000;
                    if (draw_y > defY)
                    {
                        draw_y = defY;
                    }
                    Draw_departEfUpParam(g, depart_efPup_value[i], defX, draw_y);
                }
                else
                {
                    Draw_departEfUpParam(g, depart_efPup_value[i], defX, defY);
                }
            }
        }
        /// <summary>
        /// Counts down TestForm.mode_sale_hanabi once per draw and sets TestForm.mode_sale_now
        /// while it is positive. It then draws each active firework whose wait has run out, as
        /// either a burst frame or a rising rocket.
        /// </summary>
        public void Draw_firework(Graphics g)
        {
            if (TestForm.mode_sale_hanabi > 0)
            {
                TestForm.mode_sale_now = true;
                TestForm.mode_sale_hanabi--;
            }
            else
            {
                TestForm.mode_sale_now = false;
            }

            int dis_change = 0;
            if (TestForm.mode_sale_now)
            {
                // In sale mode every firework shifts right by (width - 240) / 2, centering a
                // 240-pixel-wide layout in the game view.
                dis_change = (MyFormBase.view_.GetGameWidth() - 240) / 2;
            }
            int index = 0;
            int dis = 0;
            for (int i = 0; i < ef_firework.Length; i++)
            {
                if (!ef_firework[i].flg_exist)
                {
                    continue;
                }
                if (ef_firework[i].wait > 0)
                {
                    continue;
                }
                if (ef_firework[i].ef_id == 0 || ef_firework[i].ef_id == 2)
                {
                    // Effects 0 and 2 are bursts. Their time is mapped over the effect's life to
                    // sprite frames 1–6; effect 0 uses screen coordinates and effect 2 is
                    // converted through Camera.ConvertScreenToCamera.
                    index = GameUtil.RateConvert(ef_firework[i].time, 0, ef_firework[i].END_TIME - 1, 1, 6, true);
                    if (ef_firework[i].ef_id == 0)
                    {
                        apdat_.DrawSeb(g, ef_firework[i].START_POS[0] + dis_change, ef_firework[i].START_POS[1], apdat_.resCom2_.seb[39/*EFto*/], apdat_.resCom2_.img[75], index);
                    }
                    else if (ef_firework[i].ef_id == 2)
                    {
                        int[] pos = Camera.ConvertScreenToCamera(ef_firework[i].START_POS);
                        apdat_.DrawSeb(g, pos[0] + dis_change, pos[1], apdat_.resCom2_.seb[39/*EFto*/], apdat_.resCom2_.img[75], index);
                    }
                }
                else if (ef_firework[i].ef_id == 1 || ef_firework[i].ef_id == 3)
                {
                    index = 0;
                    // Effects 1 and 3 are rockets drawn with frame 0. There is a 50 percent chance
                    // of a one-pixel left or right jitter, even draws giving +1 and odd ones -1,
                    // and the height is pos[1] / 10000 pixels.
                    dis = GameUtil.Random(100);
                    if (dis < 50)
                    {
                        if (dis % 2 == 0)
                        {
                            dis = 1;
                        }
                        else
                        {
                            dis = -1;
                        }
                    }
                    else
                    {
                        dis = 0;
                    }
                    if (ef_firework[i].ef_id == 1)
                    {
                        apdat_.DrawSeb(g, ef_firework[i].START_POS[0] + dis + dis_change, ef_firework[i].START_POS[1] + ef_firework[i].pos[1] / 10000, apdat_.resCom2_.seb[39/*EFto*/], apdat_.resCom2_.img[75], index);
                    }
                    else if (ef_firework[i].ef_id == 3)
                    {
                        int[] pos = Camera.ConvertScreenToCamera(ef_firework[i].START_POS);
                        apdat_.DrawSeb(g, pos[0] + dis + dis_change, pos[1] + ef_firework[i].pos[1] / 10000, apdat_.resCom2_.seb[39/*EFto*/], apdat_.resCom2_.img[75], index);
                    }
                }
            }
        }
        /// <summary>
        /// Queues a camera-space firework as a pair in the next two ring slots: a burst of type 2
        /// placed dis_y from the start, and a rocket of type 3 starting at the start with dis_y in
        /// 1/10000 units, the scale Draw_firework divides out. The burst is given wait + 3.
        /// </summary>
        public void SetEf_fireWork(int screen_start_x, int screen_start_y, int dis_y, int wait)
        {
            ef_firework[ef_firework_index].SetInitData(75, 2, 0, 0, 0, 14, wait + 3, 0, screen_start_x, screen_start_y + dis_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;

            ef_firework[ef_firework_index].SetInitData(75, 3, 0, 0, -dis_y * 10000, wait, 0, 0, screen_start_x, screen_start_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
        }
        /// <summary>
        /// Screen-space version of the pair with types 0 and 1. The rocket rises over UP_TIME and
        /// the burst is delayed wait + UP_TIME, so the burst follows the rise.
        /// </summary>
        public void SetEf_fireWork2(int screen_start_x, int screen_start_y, int dis_y, int wait)
        {
            ef_firework[ef_firework_index].SetInitData(75, 0, 0, 0, 0, 14, wait + UP_TIME, 0, screen_start_x, screen_start_y + dis_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;

            ef_firework[ef_firework_index].SetInitData(75, 1, 0, 0, dis_y * 10000, UP_TIME, wait, 0, screen_start_x, screen_start_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
        }
        /* 新ゲームランキングを決める処理 *************************************************/
        public void Update_rival()
        {
        }

        /// <summary>
        /// Scores a tenant against the RankingEva row for ranking_step, clamped to the last row. It
        /// blends 60 percent yearly income with 20 percent each of quality and topic, each first
        /// mapped to 0–100, then maps the blend into the row's eva_older range.
        /// </summary>
        public int GetDepartRanking(TenantData t_data)
        {
            int resultEva = 0;
            int evaIncome, evaQuality, evaTopic;
            int range = ranking_step;
            if (range > apdat_.ranking_eva.Length - 1)
            {
                range = apdat_.ranking_eva.Length - 1;
            }
            RankingEva eva = apdat_.ranking_eva[range];

            int income = 0;
            for (int i = 0; i < 12; i++)
            {
                income += t_data.report_month_plus[0][i];
            }
            evaIncome = GameUtil.RateConvert(income, eva.eva_income_[0], eva.eva_income_[1], 0, 100, true);
            evaQuality = GameUtil.RateConvert(GameUtil.ConvertGameEva(t_data.GetQuality()), eva.eva_quality[0], eva.eva_quality[1], 0, 100, true);
            evaTopic = GameUtil.RateConvert(GameUtil.ConvertGameEva(t_data.GetTopic()), eva.eva_topic[0], eva.eva_topic[1], 0, 100, true);
            float value1 = 0.6f;
            float value2 = 0.2f;
            float value3 = 0.2f;

            // Example: income 80, quality 50 and topic 40 give (48 + 10 + 8) / 1.0 = 66 before the
            // final mapping.
            resultEva = (int)((value1 * evaIncome + value2 * evaQuality + value3 * evaTopic) / (value1 + value2 + value3));
            int maxPoint = 100;
            // At ranking_step 4 the blend is mapped from 0–93, so a blend of 93 or more already
            // reaches the top of eva_older.
            if (ranking_step == 4)
            {
                maxPoint = 93;
            }
            resultEva = GameUtil.RateConvert(resultEva, 0, maxPoint, eva.eva_older[0], eva.eva_older[1], true);
            //ｻﾌﾟﾗｲｽﾞ時に部門ｽｺｱを変動する
            if (RankingEva.FLG_RANKING_WIN == 1)
            {
                resultEva = eva.eva_older[1];
            }
            return resultEva;
        }
        /// <summary>
        /// True once the saved week and time reach RETURNHOUR: any week after index 3, or week
        /// index 3 with the time scaled to at least 25. The overload runs the same test on given
        /// values.
        /// </summary>
        public bool ChReturnHour()
        {
            int parse = GameUtil.RateConvert(apdat_.save_.ints[4], 0, 10800, 0, 100, true);
            if (apdat_.save_.ints[3] < RETURNHOUR / 100 || (apdat_.save_.ints[3] == RETURNHOUR / 100 && parse < RETURNHOUR % 100))
            {
                return false;
            }
            return true;
        }
        public bool ChReturnHour(int week, int time)
        {
            int parse = GameUtil.RateConvert(time, 0, 10800, 0, 100, true);
            if (week < RETURNHOUR / 100 || (week == RETURNHOUR / 100 && parse < RETURNHOUR % 100))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same test against RETURNHOUR_ENTRANCE: week index 2 with a scaled time of 60 or more, or
        /// any later week.
        /// </summary>
        public bool ChReturnHour_entrance()
        {
            int parse = GameUtil.RateConvert(apdat_.save_.ints[4], 0, 10800, 0, 100, true);
	    if(apdat_.save_.ints[3] < RETURNHOUR_ENTRANCE / 100 || (apdat_.save_.ints[3] == RETURNHOUR_ENTRANCE / 100 && parse < RETURNHOUR_ENTRANCE % 100)) {
            return false;
        }
        return true;
        }
        /* ********年収算出********/
        public void AddReportMonthPlus(int value, int mode, bool flg_benefit)
        {
            player_income[0][mode][apdat_.save_.ints[2]][0] += value;
            if (flg_benefit)
            {
                player_income[0][REPORT_BENEFIT][apdat_.save_.ints[2]][0] += value;
            }
        }
        /// <summary>
        /// Expense counterpart writing column 1; Update_month books upkeep and salaries with
        /// flg_benefit true.
        /// </summary>
        public void AddReportMonthMinus(int value, int mode, bool flg_benefit)
        {
            player_income[0][mode][apdat_.save_.ints[2]][1] += value;
            if (flg_benefit)
            {
                player_income[0][REPORT_BENEFIT][apdat_.save_.ints[2]][1] += value;
            }
        }
        /// <summary>
        /// Sums every tenant's month income for year 0; the overload takes the year index, 0 this
        /// year or 1 last year.
        /// </summary>
        public int GetAllTenantIncome(int month)
        {
            int result = 0;
            TenantData t_data = null;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                result += t_data.report_month_plus[0][month];
            }
            return result;
        }
        public int GetAllTenantIncome(int year_state, int month)
        {
            int result = 0;
            TenantData t_data = null;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                t_data = (TenantData)tenantData_v.ElementAt(i);
                result += t_data.report_month_plus[year_state][month];
            }
            return result;
        }
        /// <summary>
        /// Sale months are month indexes 7 and 11, the 8th and 12th months.
        /// </summary>
        public bool Ch_saleMonth(int month)
        {
            if (month + 1 == 8 || month + 1 == 12)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds equipBuild_v with every chip model of kind 5 in table order. GetEquipBuildModel
        /// and GetEquipBuildIndex translate between positions in that list and models.
        /// </summary>
        public void CreateEquipBuildV()
        {
            if (equipBuild_v.Size() > 0)
            {
                equipBuild_v.RemoveAllElements();
            }
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                if (apdat_.chipModels_K_[i].kind_ == 5)
                {
                    equipBuild_v.AddElement(apdat_.chipModels_K_[i]);
                }
            }
        }
        public ChipModel GetEquipBuildModel(int equipBuild_id)
        {
            return (ChipModel)equipBuild_v.ElementAt(equipBuild_id);
        }
        public int GetEquipBuildIndex(ChipModel model)
        {
            return equipBuild_v.IndexOf(model);
        }

        /// <summary>
        /// Floors 5–8 use clerk slot 2, 9–12 slot 1, 13–16 slot 0, and every other floor slot 3.
        /// The result may be CLERK_ID_NONE.
        /// </summary>
        public int GetClerkIdFromFloor(int floor)
        {
            if (floor >= 5 && floor <= 8)
            {
                return clerk_id[2];
            }
            else if (floor >= 9 && floor <= 12)
            {
                return clerk_id[1];
            }
            else if (floor >= 13 && floor <= 16)
            {
                return clerk_id[0];
            }
            else
            {
                return clerk_id[3];
            }
        }
        /// <summary>
        /// Weights each of the 7 kinds by 100 divided by its number of chip models, so kinds with
        /// fewer models count more per tenant. Example: 4 models of a kind give 25; a kind with no
        /// models gets 0. Every kind_ must lie in 0–6.
        /// </summary>
        public void SetTenantKindRate()
        {
            tenantKind_rate = new float[7];
            float[] kindNum = new float[7];
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                kindNum[apdat_.chipModels_K_[i].kind_]++;
            }
            for (int i = 0; i < tenantKind_rate.Length; i++)
            {
                if (kindNum[i] != 0f)
                {
                    tenantKind_rate[i] = 100f / kindNum[i];
                }
                else
                {
                    tenantKind_rate[i] = 0f;
                }
            }
        }
        /// <summary>
        /// Rebuilds per-kind points from the tenants, skipping kind 6, and their integer percent of
        /// the total. Example: level 2 gives 8 + 2 = 10, times a rate of 25, for 250 points. The
        /// percents may not add up to exactly 100.
        /// </summary>
        public void SetTenantKindPoint()//部門pointからたす
        {
            for (int i = 0; i < 7; i++)
            {
                depart_kindPoint[i] = 0;
                depart_kindPercent[i] = 0;
            }
            int depart_kindPoint_all = 0;
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                int model_kind = t_data.parent.chip_tenant.kind_;
                if (model_kind == 6)
                {
                    continue;
                }
                int value = 8 + t_data.tenant_lv * (1);
                value = (int)(tenantKind_rate[model_kind] * (value));
                depart_kindPoint[model_kind] += value;
                depart_kindPoint_all += value;
            }
            for (int i = 0; i < depart_kindPercent.Length; i++)
            {

                if (i == 6)
                {
                    continue;
                }
                if (depart_kindPoint_all == 0)
                {
                    depart_kindPercent[i] = 0;
                }
                else
                {
                    depart_kindPercent[i] = depart_kindPoint[i] * 100 / depart_kindPoint_all;
                }
            }
        }
        /// <summary>
        /// Returns three area ratings and a band width on 0–1000 scales. The total kind points out
        /// of 20000 become a store effect, and each area rating blends 60 percent of it with 40
        /// percent of that area's task progress.
        /// </summary>
        public int[] GetAreaEva()
        {
            int[] ret = new int[4];
            SetTenantKindPoint();
            int sum = 0;
            for (int i = 0; i < depart_kindPoint.Length; i++)
            {
                sum += depart_kindPoint[i];
            }
            // Example: kind points 10000 give an effect of 500. An area with task_lv 3 of 6 tasks
            // also gives 500, so its rating is (60 * 500 + 40 * 500) / 100 = 500.
            int eva_departEff = GameUtil.RateConvert(sum, 0, 20000, 0, 1000, true);
            int eva_area0 = GameUtil.RateConvert(apdat_.apart_area[0].task_lv, 0, (apdat_.apart_area[0].task_data.Size()), 0, 1000, true);
            int eva_area2 = GameUtil.RateConvert(apdat_.apart_area[2].task_lv, 0, (apdat_.apart_area[2].task_data.Size()), 0, 1000, true);
            int eva_area3 = GameUtil.RateConvert(apdat_.apart_area[3].task_lv, 0, (apdat_.apart_area[3].task_data.Size()), 0, 1000, true);
            ret[0] = (60 * eva_departEff + 40 * eva_area0) / 100;
            ret[1] = (60 * eva_departEff + 40 * eva_area2) / 100;
            ret[2] = (60 * eva_departEff + 40 * eva_area3) / 100;
            // The band width used by SetDepartSharePoint grows from 22 to 67 as the store effect
            // goes from 0 to 1000.
            ret[3] = GameUtil.RateConvert(eva_departEff, 0, 1000, 22, 67, true);
            return ret;
        }

        /// <summary>
        /// Sets the player's share in three districts by mapping each area rating across the
        /// rival's strength plus or minus the band width onto 20–100, and writes 100 minus each
        /// share into the rival's current share row.
        /// </summary>
        public void SetDepartSharePoint()
        {
            int[] areaEva = GetAreaEva();
            int parameter = areaEva[3];
            Rival rival = Rival.GetInstance();
            int den0 = rival.eva_[0] + rival.strong_[0] + rival.decline_;
            int den1 = rival.eva_[1] + rival.strong_[1] + rival.decline_;
            int den2 = rival.eva_[2] + rival.strong_[2] + rival.decline_;
            // A rating equal to the rival's eva_, strong_ and decline_ sum lands mid-range at 60.
            // A rating one band width below gives 20 and one band width above gives 100, so the
            // player always keeps at least 20.
            depart_share[0] = GameUtil.RateConvert(areaEva[0], den0 - parameter, den0 + parameter, 20, 100, true);
            depart_share[1] = GameUtil.RateConvert(areaEva[1], den1 - parameter, den1 + parameter, 20, 100, true);
            depart_share[2] = GameUtil.RateConvert(areaEva[2], den2 - parameter, den2 + parameter, 20, 100, true);
            rival.rival_share[0][0] = 100 - depart_share[0];
            rival.rival_share[0][1] = 100 - depart_share[1];
            rival.rival_share[0][2] = 100 - depart_share[2];
        }
        /// <summary>
        /// Checks the four monthly rank-up conditions for the given year and month and sets the
        /// matching flg_rup entries. It returns the field itself, so callers share and can change
        /// it. At level 5 it returns the flags untouched.
        /// </summary>
        public bool[] Ch_monthRankUp(int ch_year, int ch_month)
        {
            if (depart_lv == 5)
            {
                return flg_rup;
            }
            RankingEva eva = apdat_.ranking_eva[depart_lv];
            // Condition 0 uses the REPORT_TENANT income of that month.
            int income = player_income[ch_year][1][ch_month][0];
            if (income >= eva.monthRankUp_term_income)
            {
                flg_rup[0] = true;
            }
            if (tenantData_v.Size() >= eva.monthRankUp_term_tenantRootNum)
            {
                flg_rup[1] = true;
            }
            // Condition 2 counts the list that SubForm.CreateCustomerList(2) leaves in the static
            // SubForm.customer_v, so it replaces whatever list was there.
            form.SubForm.CreateCustomerList(2);
            int can = form.SubForm.customer_v.Size();
            if (can >= eva.monthRankUp_term_regularNum)
            {
                flg_rup[2] = true;
            }
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                if (eva.monthRankUp_term_tenantId == t_data.parent.chip_tenant.id_)
                {
                    flg_rup[3] = true;
                    break;
                }
            }
            // When RankingEva.FLG_MONTH_RANK_WIN is 1 all four conditions pass.
            if (RankingEva.FLG_MONTH_RANK_WIN == 1)
            {
                for (int i = 0; i < flg_rup.Length; i++)
                {
                    flg_rup[i] = true;
                }
            }

            return flg_rup;
        }
        /// <summary>
        /// Raises depart_level by one up to 5, fires that level's event from eventData_[level + 1],
        /// opens the sale menu at level 2, queues the rank-up form and a talk, and restarts or
        /// stops the next-rank countdown. Calling it at level 5 repeats the level-5 event.
        /// </summary>
        public void DepartRankUp(form.SubForm form)
        {
            depart_lv++;
            // Levels 1–4 set NEWMARK_ADVERTISE. Reaching or staying at 5 does not.
            if (depart_lv > 5)
            {
                depart_lv = 5;
            }
            else if (depart_lv <= 4)
            {//5は上位を付けない
                flg_newMark = BitUtil.On(flg_newMark, NEWMARK_ADVERTISE);
            }
            if (depart_lv == 1)
            {
                apdat_.ExecEvent(apdat_.eventData_[1 + 1].id_, apdat_.save_.strs[0] + "\t" + depart_lv, form);
            }
            if (depart_lv == 2)
            {
                apdat_.ExecEvent(apdat_.eventData_[2 + 1].id_, apdat_.save_.strs[0] + "\t" + depart_lv, form);
                if (!BitUtil.Check(flg_game, GAME_OPEN_SALE))
                {
                    flg_game = BitUtil.On(flg_game, GAME_OPEN_SALE);
                    apdat_.frmTest_.Regist_topHelp("ﾒﾆｭｰ｢SALE開催｣が追加されました", 60);
                    flg_newMark = BitUtil.On(flg_newMark, NEWMARK_SALE);
                }
            }
            if (depart_lv == 3)
            {
                apdat_.ExecEvent(apdat_.eventData_[3 + 1].id_, apdat_.save_.strs[0] + "\t" + depart_lv, form);
            }
            if (depart_lv == 4)
            {
                apdat_.ExecEvent(apdat_.eventData_[4 + 1].id_, apdat_.save_.strs[0] + "\t" + depart_lv, form);
            }
            if (depart_lv == 5)
            {
                apdat_.ExecEvent(apdat_.eventData_[5 + 1].id_, apdat_.save_.strs[0] + "\t" + depart_lv, form);
            }
            form.Push(new SubForm(SubForm.TYPE_EVENT_DEPART_RANKUP));

            // Below level 5 the countdown restarts at NEXTRANKING_TIME with watching cleared. At
            // level 5 it is set to 0, which Update ignores.
            if (depart_lv < 5)
            {
                form.Push(SubForm.MakeTalkForm(25, apdat_.save_.strs[0] + "\t" + depart_lv));
                flg_nextRankWatch = false;
                nextRank_cnt = NEXTRANKING_TIME;
            }
            else
            {
                form.Push(SubForm.MakeTalkForm(97, apdat_.save_.strs[0]));
                flg_nextRankWatch = false;
                nextRank_cnt = 0;
            }
        }
        /// <summary>
        /// Reward for a ranking: each 100 places above 1000 adds 500. Example: rank 1000 gives 500,
        /// rank 150 gives (850 / 100 + 1) * 500 = 4500, and rank 1 gives 5000.
        /// </summary>
        public int GetDepartRankingPrice(int rank)
        {
            int result = (1000 - rank) / 100 + 1;
            result = result * 100 * 5;
            return result;
        }
        /// <summary>
        /// Returns the tenant with the highest income summed over this year's 12 months, or null
        /// with no tenants. Ties keep the earlier tenant, and if nobody earned more than 0 the
        /// first tenant is returned.
        /// </summary>
        public TenantData GetTopTenantOfYear()
        {
            int topIncome = 0;
            int get_id = 0;
            int income = 0;
            if (tenantData_v.Size() == 0)
            {
                return null;
            }
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                income = 0;
                for (int j = 0; j < 12; j++)
                {
                    income += t_data.report_month_plus[0][j];
                }
                if (income > topIncome)
                {
                    topIncome = income;
                    get_id = i;
                }
            }
            return (TenantData)tenantData_v.ElementAt(get_id);
        }
        public void DrawNumImage_comma(Graphics g, long value, int dx, int dy)
        {
            apdat_.DrawNumImageComma(g, 6, value, dx, dy, 0, 4);
        }
        public void DrawMoneyNumImage_comma(Graphics g, long value, int dx, int dy)
        {
            apdat_.DrawMoneyNumImageComma(g, 6, value, dx, dy, 0, 4);
        }
        public bool ChTenantExistDepart(int model_id)
        {
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                if (t_data.parent.chip_tenant.id_ == model_id)
                {
                    return true;
                }
            }
            return false;
        }
        public static readonly string[] TOPIC_STR = new string[] { "微妙", "低い", "ふつう", "高い", "最高", "極上" };
        /// <summary>
        /// Maps a topic value to one of six labels at 30, 70, 100, 200 and 300. Values of 300 or
        /// more, and negative values, fall through to the last label.
        /// </summary>
        public string GetTopicStr(int topic_param)
        {
            if (topic_param >= 0 && topic_param < 30)
            {
                return TOPIC_STR[0];
            }
            else if (topic_param >= 30 && topic_param < 70)
            {
                return TOPIC_STR[1];
            }
            else if (topic_param >= 70 && topic_param < 100)
            {
                return TOPIC_STR[2];
            }
            else if (topic_param >= 100 && topic_param < 200)
            {
                return TOPIC_STR[3];
            }
            else if (topic_param >= 200 && topic_param < 300)
            {
                return TOPIC_STR[4];
            }
            return TOPIC_STR[5];
        }
        /// <summary>
        /// Row indexes into clear_point, with CPOINT_END as the row count. Each MULTI_* factor
        /// converts a row's raw count into points.
        /// </summary>
        public const int CPOINT_ENDMONEY = 0;
        public const int CPOINT_NUMREGULAR = 1;
        public const int CPOINT_COMENUM = 2;
        public const int CPOINT_GETHEARTNUM = 3;
        public const int CPOINT_DISCOVER_TENANT = 4;
        public const int CPOINT_END = 5;
        /// <summary>
        /// clear_point[row][0] holds the raw amount and [row][1] the weighted points, truncated to
        /// long. Example: money 1000000 times 0.1 gives 100000.
        /// </summary>
        public long[][] clear_point = JTool.MakeArray<long[][]>(new int[] { CPOINT_END, 2 });
        public const float MULTI_ENDMONEY = 0.1f;
        public const float MULTI_NUMREGULAR = 1000f;
        public const float MULTI_COMENUM = 10f;
        public const float MULTI_GETHEARTNUM = 10f;
        public const float MULTI_DISCOVER_TENANT = 1000f;
        /// <summary>
        /// Fills the end-of-game tally: saved money, regular customers from
        /// SubForm.CreateCustomerList(2), total customers, total hearts earned and found tenant
        /// models, each with its points.
        /// </summary>
        public void SetClearPoint()
        {
            clear_point[CPOINT_ENDMONEY][0] = apdat_.save_.lngs[0];
            clear_point[CPOINT_ENDMONEY][1] = (long)(clear_point[CPOINT_ENDMONEY][0] * MULTI_ENDMONEY);
            form.SubForm.CreateCustomerList(2);
            clear_point[CPOINT_NUMREGULAR][0] = form.SubForm.customer_v.Size();
            clear_point[CPOINT_NUMREGULAR][1] = (long)(clear_point[CPOINT_NUMREGULAR][0] * MULTI_NUMREGULAR);
            clear_point[CPOINT_COMENUM][0] = numCustomer_allTime;
            clear_point[CPOINT_COMENUM][1] = (long)(clear_point[CPOINT_COMENUM][0] * MULTI_COMENUM);
            clear_point[CPOINT_GETHEARTNUM][0] = getNum_heart;
            clear_point[CPOINT_GETHEARTNUM][1] = (long)(clear_point[CPOINT_GETHEARTNUM][0] * MULTI_GETHEARTNUM);
            int num = 0;
            for (int i = 0; i < chipModel_find.Length; i++)
            {
                // Only chip models of type 0, 6, 7 or 8 count as discovered tenants.
                if (apdat_.chipModels_K_[i].type_ == 0 || apdat_.chipModels_K_[i].type_ == 6 || apdat_.chipModels_K_[i].type_ == 8 || apdat_.chipModels_K_[i].type_ == 7)
                {
                    if (chipModel_find[i])
                    {
                        num++;
                    }
                }
            }
            clear_point[CPOINT_DISCOVER_TENANT][0] = num;
            clear_point[CPOINT_DISCOVER_TENANT][1] = (long)(clear_point[CPOINT_DISCOVER_TENANT][0] * MULTI_DISCOVER_TENANT);


        }
        /// <summary>
        /// Merges this run's discoveries into the system save so they carry into a second game.
        /// Model flags stored in sysSave_.bins[0] gain improved models (type 0, category 1) that
        /// were found, and special-floor flags in bins[1] gain every found floor. It then calls
        /// SaveSystem.
        /// </summary>
        public void CreateSecondGameParam()
        {
            try
            {
                #region
                bool[] chipModel_validFind2 = new bool[apdat_.chipModels_K_.Length];//過去のモデル
                // The stored bytes are read as one boolean per table entry, so the array must hold
                // at least that many. Any exception is logged and skips the rest, including
                // SaveSystem.
                ByteArrayInputStream memoryStream = new ByteArrayInputStream(apdat_.sysSave_.bins[0]);
                for (int i = 0; i < chipModel_validFind2.Length; i++)
                {
                    chipModel_validFind2[i] = StreamUtil.ReadBoolean(memoryStream);
                }
                memoryStream.Close();
                for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
                {
                    if (!chipModel_find[i])
                    {
                        continue;
                    }
                    if (apdat_.chipModels_K_[i].type_ == 0 && apdat_.chipModels_K_[i].category_ == 1)
                    {//前のデータで改良した場合はtrue
                        chipModel_validFind2[i] = true;
                    }
                }
                ByteArrayOutputStream memoryStream2 = null;//ModelDataが変化するとき
                memoryStream2 = new ByteArrayOutputStream();
                for (int i = 0; i < chipModel_validFind2.Length; i++)
                {
                    StreamUtil.WriteBoolean(memoryStream2, chipModel_validFind2[i]);
                }
                // Flags are only ever added, never cleared, so a model found in any run stays
                // marked.
                apdat_.sysSave_.bins[0] = memoryStream2.ToByteArray();
                memoryStream2.Close();
                #endregion
                #region
                bool[] spFloor_validFind2 = new bool[apdat_.spFloor.Length];//過去のモデル
                ByteArrayInputStream memoryStream3 = new ByteArrayInputStream(apdat_.sysSave_.bins[1]);
                for (int i = 0; i < spFloor_validFind2.Length; i++)
                {
                    spFloor_validFind2[i] = StreamUtil.ReadBoolean(memoryStream3);
                }
                memoryStream3.Close();
                for (int i = 0; i < apdat_.spFloor.Length; i++)
                {
                    if (!spFloor_numFind[i])
                    {
                        continue;
                    }
                    spFloor_validFind2[i] = true;
                }
                ByteArrayOutputStream memoryStream4 = null;//ModelDataが変化するとき
                memoryStream4 = new ByteArrayOutputStream();
                for (int i = 0; i < spFloor_validFind2.Length; i++)
                {
                    StreamUtil.WriteBoolean(memoryStream4, spFloor_validFind2[i]);
                }
                apdat_.sysSave_.bins[1] = memoryStream4.ToByteArray();
                memoryStream4.Close();
                #endregion
                // Writes both updated blobs to storage only after both merges succeed.
                apdat_.SaveSystem();
            }
            catch (Exception e)
            {
                Log.Info(e);
            }
        }
        /// <summary>
        /// Counts one more customer over the whole game, giving a one-time talk on the first and
        /// event 10 on the 1000th. Both fire only on exactly those counts.
        /// </summary>
        public void CntCustomerAllTime()
        {
            numCustomer_allTime++;
            if (numCustomer_allTime == 1 && !BitUtil.Check(flg_eventAct, EVENT_ACT_INIT_CUSTOMER))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, EVENT_ACT_INIT_CUSTOMER);
                apdat_.frmTest_.Push(SubForm.MakeTalkForm(66, null));
            }
            if (numCustomer_allTime == 1000 && !BitUtil.Check(flg_eventAct3, EVENT_ACT3_CUSTOMER1000))
            {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, EVENT_ACT3_CUSTOMER1000);
                main.AppData.GetInstance().ExecEvent(10, main.AppData.GetInstance().save_.strs[0]);
            }
        }
        /// <summary>
        /// Counts lost items; the tenth fires event 14 once with the tenant's name.
        /// </summary>
        public void CntLostItem(TenantData t_data)
        {
            num_lostItem++;
            if (num_lostItem == 10 && !BitUtil.Check(flg_eventAct3, EVENT_ACT3_INIT_LOSTITEM))
            {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, EVENT_ACT3_INIT_LOSTITEM);
                main.AppData.GetInstance().ExecEvent(14, t_data.parent.chip_tenant.name_);
            }
        }
        /*
         * セーブ・ロード
         */
        public void Serialize(OutputStream os)
        {
            #region 部門データ
            StreamUtil.WriteInt(os, now_HNNum);
            StreamUtil.WriteInt(os, now_BFNum);
            StreamUtil.WriteInt(os, now_FNum);
            StreamUtil.WriteInt(os, num_heart);
            StreamUtil.WriteInt(os, getNum_heart);
            #region モデルデータ
            StreamUtil.WriteInt(os, now_departRank);
            StreamUtil.WriteInt(os, pri_departRank);
            // Four passes over the chip table: counts, found flags, store flags, rare-discovery
            // flags.
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                StreamUtil.WriteInt(os, chipModel_haveNum[i]);
            }
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                StreamUtil.WriteBoolean(os, chipModel_find[i]);
            }
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                StreamUtil.WriteBoolean(os, chipModel_store[i]);
            }
            for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
            {
                StreamUtil.WriteBoolean(os, chipModel_discoverRareItem[i]);
            }
            #endregion

            #region 客の通過者
            StreamUtil.WriteInt(os, numCustomer_year);
            StreamUtil.WriteInt(os, numCustomer_allTime);
            #endregion
            #region ﾗﾝｸ
            for (int i = 0; i < flg_rup.Length; i++)
            {
                StreamUtil.WriteBoolean(os, flg_rup[i]);
            }
            StreamUtil.WriteInt(os, depart_lv);
            StreamUtil.WriteInt(os, ranking_step);
            #endregion
            #region 各月の人数
            StreamUtil.WriteInt(os, depart_topMonthIncome);
            for (int i = 0; i < depart_month_numCustomer.Length; i++)
            {
                StreamUtil.WriteInt(os, depart_month_numCustomer[i]);
            }
            #endregion
            #region 通過した年収
            // All 2 x 6 x 12 report cells are written as income then expense.
            for (int i = 0; i < player_income.Length; i++)
            {
                for (int j = 0; j < player_income[i].Length; j++)
                {
                    for (int k = 0; k < player_income[i][j].Length; k++)
                    {
                        StreamUtil.WriteInt(os, player_income[i][j][k][0]);
                        StreamUtil.WriteInt(os, player_income[i][j][k][1]);
                    }
                }
            }
            #endregion
            #region 部門情報
            StreamUtil.WriteInt(os, depart_popularPoint);
            StreamUtil.WriteInt(os, depart_feverNum);
            for (int i = 0; i < depart_kindPoint.Length; i++)
            {
                StreamUtil.WriteInt(os, depart_kindPoint[i]);
            }
            for (int i = 0; i < depart_kindPercent.Length; i++)
            {
                StreamUtil.WriteInt(os, depart_kindPercent[i]);
            }
            for (int i = 0; i < depart_share.Length; i++)
            {
                StreamUtil.WriteInt(os, depart_share[i]);
            }
            #endregion
            #region ふぃーばー
            StreamUtil.WriteInt(os, flg_fever);
            StreamUtil.WriteInt(os, fever_cnt);
            #endregion
            #region 景気関連
            StreamUtil.WriteInt(os, business_value);
            StreamUtil.WriteInt(os, business_goalValue);
            StreamUtil.WriteInt(os, business_week);
            StreamUtil.WriteInt(os, business_v);
            StreamUtil.WriteInt(os, businessValue_middleWindow);
            #endregion
            #region 取り扱い商品
            for (int i = 0; i < apdat_.service.Length; i++)
            {
                StreamUtil.WriteInt(os, item_numHave[i]);
            }
            for (int i = 0; i < apdat_.service.Length; i++)
            {
                StreamUtil.WriteBoolean(os, item_numFind[i]);
            }
            for (int i = 0; i < apdat_.service.Length; i++)
            {
                StreamUtil.WriteBoolean(os, item_store[i]);
            }
            #endregion
            #region 極チップ
            for (int i = 0; i < apdat_.spFloor.Length; i++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numFind[i]);
            }
            for (int i = 0; i < apdat_.spFloor.Length; i++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numExist[i]);
            }
            for (int i = 0; i < apdat_.spFloor.Length; i++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numBuild[i]);
            }
            for (int i = 0; i < apdat_.spFloor.Length; i++)
            {
                StreamUtil.WriteBoolean(os, spFloor_store[i]);
            }
            #endregion
            #region 客
            for (int i = 0; i < apdat_.customer.Length; i++)
            {
                StreamUtil.WriteBoolean(os, customer_find[i]);
            }
            #endregion
            #region 店員
            for (int i = 0; i < apdat_.clerk.Length; i++)
            {
                StreamUtil.WriteBoolean(os, clerk_find[i]);
            }
            for (int i = 0; i < clerk_id.Length; i++)
            {
                StreamUtil.WriteInt(os, clerk_id[i]);
            }
            #endregion
            #region 天候
            StreamUtil.WriteInt(os, now_weather);
            StreamUtil.WriteInt(os, next_weather);
            for (int i = 0; i < nowWeather_point.Length; i++)
            {
                StreamUtil.WriteInt(os, nowWeather_point[i]);
            }
            #endregion
            #region 中間窓
            StreamUtil.WriteBoolean(os, flg_middleWindow);
            StreamUtil.WriteInt(os, cnt_middleWindow);
            StreamUtil.WriteInt(os, mode_middleWindow);
            #endregion
            #region マップ図鑑
            // The discovery order is the only list written with its length first, since its size
            // varies.
            StreamUtil.WriteInt(os, getModelOrder_v.Size());
            for (int i = 0; i < getModelOrder_v.Size(); i++)
            {
                JInteger j = (JInteger)getModelOrder_v.ElementAt(i);
                StreamUtil.WriteInt(os, j.IntValue());
            }
            #endregion
            #region 
            tBonus_jamp.Serialize(os);
            StreamUtil.WriteInt(os, tBonus_jampCnt);
            #endregion
            #region　ライバル
            StreamUtil.WriteInt(os, rival_cnt);
            StreamUtil.WriteInt(os, rival_cntWeek);
            StreamUtil.WriteInt(os, rival_mode);
            StreamUtil.WriteInt(os, rival_id);
            #endregion
            #region イベント
            StreamUtil.WriteInt(os, flg_eventAct);
            StreamUtil.WriteInt(os, flg_eventAct2);
            StreamUtil.WriteInt(os, flg_eventAct3);
            StreamUtil.WriteInt(os, flg_game);
            StreamUtil.WriteInt(os, flg_newMark);
            #endregion
            #region　宣伝
            for (int i = 0; i < flg_adverUse.Length; i++)
            {
                StreamUtil.WriteBoolean(os, flg_adverUse[i]);
            }
            #endregion
            #region　ランキング
            StreamUtil.WriteBoolean(os, flg_nextRankWatch);
            StreamUtil.WriteInt(os, nextRank_cnt);
            #endregion
            #endregion
        }
        /// <summary>
        /// Reads state in the exact order Serialize wrote it, reallocating table-sized arrays from
        /// the current AppData tables first. Any exception is logged and leaves the fields read so
        /// far in place.
        /// </summary>
        public void Deserialize(InputStream stream)
        {
            try
            {
                #region 部門データ
                now_HNNum = StreamUtil.ReadInt(stream);
                now_BFNum = StreamUtil.ReadInt(stream);
                now_FNum = StreamUtil.ReadInt(stream);
                num_heart = StreamUtil.ReadInt(stream);
                getNum_heart = StreamUtil.ReadInt(stream);
                #region モデルデータ
                now_departRank = StreamUtil.ReadInt(stream);
                pri_departRank = StreamUtil.ReadInt(stream);
                chipModel_haveNum = new int[apdat_.chipModels_K_.Length];
                chipModel_find = new bool[apdat_.chipModels_K_.Length];
                chipModel_store = new bool[apdat_.chipModels_K_.Length];
                chipModel_discoverRareItem = new bool[apdat_.chipModels_K_.Length];
                for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
                {
                    chipModel_haveNum[i] = StreamUtil.ReadInt(stream);
                }
                for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
                {
                    chipModel_find[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
                {
                    chipModel_store[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.chipModels_K_.Length; i++)
                {
                    chipModel_discoverRareItem[i] = StreamUtil.ReadBoolean(stream);
                }
                #endregion

                #region 客の通過者
                numCustomer_year = StreamUtil.ReadInt(stream);
                numCustomer_allTime = StreamUtil.ReadInt(stream);
                #endregion

                #region ﾗﾝｸ
                for (int i = 0; i < flg_rup.Length; i++)
                {
                    flg_rup[i] = StreamUtil.ReadBoolean(stream);
                }
                depart_lv = StreamUtil.ReadInt(stream);
                ranking_step = StreamUtil.ReadInt(stream);
                #endregion
                #region 各月の人数
                depart_topMonthIncome = StreamUtil.ReadInt(stream);
                for (int i = 0; i < 12; i++)
                {
                    depart_month_numCustomer[i] = StreamUtil.ReadInt(stream);
                }
                #endregion
                #region 通過した年収
                for (int i = 0; i < player_income.Length; i++)
                {
                    for (int j = 0; j < player_income[i].Length; j++)
                    {
                        for (int k = 0; k < player_income[i][j].Length; k++)
                        {

                            player_income[i][j][k][0] = StreamUtil.ReadInt(stream);
                            player_income[i][j][k][1] = StreamUtil.ReadInt(stream);
                        }
                    }
                }
                #endregion
                #region 部門情報
                depart_popularPoint = StreamUtil.ReadInt(stream);
                depart_feverNum = StreamUtil.ReadInt(stream);
                for (int i = 0; i < depart_kindPoint.Length; i++)
                {
                    depart_kindPoint[i] = StreamUtil.ReadInt(stream);
                }
                for (int i = 0; i < depart_kindPercent.Length; i++)
                {
                    depart_kindPercent[i] = StreamUtil.ReadInt(stream);
                }
                for (int i = 0; i < depart_share.Length; i++)
                {
                    depart_share[i] = StreamUtil.ReadInt(stream);
                }
                #endregion
                #region ふぃーばー
                flg_fever = StreamUtil.ReadInt(stream);
                fever_cnt = StreamUtil.ReadInt(stream);
                #endregion
                #region 景気関連
                business_value = StreamUtil.ReadInt(stream);
                business_goalValue = StreamUtil.ReadInt(stream);
                business_week = StreamUtil.ReadInt(stream);
                business_v = StreamUtil.ReadInt(stream);
                businessValue_middleWindow = StreamUtil.ReadInt(stream);
                #endregion
                #region 取り扱い商品
                item_numHave = new int[apdat_.service.Length];
                item_numFind = new bool[apdat_.service.Length];
                item_store = new bool[apdat_.service.Length];
                for (int i = 0; i < apdat_.service.Length; i++)
                {
                    item_numHave[i] = StreamUtil.ReadInt(stream);
                }
                for (int i = 0; i < apdat_.service.Length; i++)
                {
                    item_numFind[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.service.Length; i++)
                {
                    item_store[i] = StreamUtil.ReadBoolean(stream);
                }
                #endregion
                #region 極チップ
                spFloor_numFind = new bool[apdat_.spFloor.Length];
                spFloor_numExist = new bool[apdat_.spFloor.Length];
                spFloor_numBuild = new bool[apdat_.spFloor.Length];
                spFloor_store = new bool[apdat_.spFloor.Length];
                for (int i = 0; i < apdat_.spFloor.Length; i++)
                {
                    spFloor_numFind[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.spFloor.Length; i++)
                {
                    spFloor_numExist[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.spFloor.Length; i++)
                {
                    spFloor_numBuild[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < apdat_.spFloor.Length; i++)
                {
                    spFloor_store[i] = StreamUtil.ReadBoolean(stream);
                }
                #endregion
                #region 客
                customer_find = new bool[apdat_.customer.Length];
                for (int i = 0; i < apdat_.customer.Length; i++)
                {
                    customer_find[i] = StreamUtil.ReadBoolean(stream);
                }
                #endregion
                #region 店員
                clerk_find = new bool[apdat_.clerk.Length];
                for (int i = 0; i < apdat_.clerk.Length; i++)
                {
                    clerk_find[i] = StreamUtil.ReadBoolean(stream);
                }
                for (int i = 0; i < clerk_id.Length; i++)
                {
                    clerk_id[i] = StreamUtil.ReadInt(stream);
                }
                #endregion
                #region 天候
                now_weather = StreamUtil.ReadInt(stream);
                next_weather = StreamUtil.ReadInt(stream);
                // Weather weights are replaced with a fresh array of three.
                nowWeather_point = new int[3];
                for (int i = 0; i < nowWeather_point.Length; i++)
                {
                    nowWeather_point[i] = StreamUtil.ReadInt(stream);
                }
                #endregion
                #region 中間窓
flg_middleWindow = StreamUtil.ReadBoolean(stream);
cnt_middleWindow = StreamUtil.ReadInt(stream);
mode_middleWindow = StreamUtil.ReadInt(stream);
Log.Info("flg_middleWindow = " + flg_middleWindow + ", cnt_middleWindow = " + cnt_middleWindow + ", mode_middleWindow = " + mode_middleWindow, null);
#endregion
#region マップ図鑑
int size = StreamUtil.ReadInt(stream);
for (int i = 0; i < size; i++)
{
    getModelOrder_v.AddElement(new JInteger(StreamUtil.ReadInt(stream)));
}
#endregion
#region ジャンプ関連
tBonus_jamp.Deserialize(stream);
tBonus_jampCnt = StreamUtil.ReadInt(stream);
#endregion
#region ライバル
rival_cnt = StreamUtil.ReadInt(stream);
rival_cntWeek = StreamUtil.ReadInt(stream);
rival_mode = StreamUtil.ReadInt(stream);
rival_id = StreamUtil.ReadInt(stream);
#endregion
#region イベント
flg_eventAct = StreamUtil.ReadInt(stream);
flg_eventAct2 = StreamUtil.ReadInt(stream);
flg_eventAct3 = StreamUtil.ReadInt(stream);
flg_game = StreamUtil.ReadInt(stream);
flg_newMark = StreamUtil.ReadInt(stream);
#endregion
#region 宣伝
for (int i = 0; i < flg_adverUse.Length; i++)
{
    flg_adverUse[i] = StreamUtil.ReadBoolean(stream);
}
#endregion
#region ランキング
flg_nextRankWatch = StreamUtil.ReadBoolean(stream);
nextRank_cnt = StreamUtil.ReadInt(stream);
#endregion
#endregion

// After loading, camera limits and the store totals from SetDepartData are recomputed, and the
// popularity effects are recreated idle, since they are not saved.
Camera.GetInstance().SetCameraLimitData();
GetInstance().SetDepartData();
for (int i = 0; i < DEPART_EFPUP_NUM; i++)
{
    depart_efPup[i] = new JampObj();
}
            }
            catch (Exception e)
            {
Log.Info(e);
            }
        }
        /// <summary>
        /// Unlocks special models as apart area 1 progresses: bus at task level 2, station at 7,
        /// and the models at indices 66, 84 and 8 at 9, 10 and 11. Each is skipped when
        /// ChExistModel finds it already known or placed. Exceptions are ignored.
        /// </summary>
        public void ChSpecialModel()
        {
            try
            {
                ApartArea apartArea = apdat_.apart_area[1];
                if (apartArea.task_lv >= 2 && !ChExistModel(SP_TENANT_BUS))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_BUS]);
                }
                if (apartArea.task_lv >= 7 && !ChExistModel(SP_TENANT_STATION))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_STATION]);
                }
                if (apartArea.task_lv >= 9 && !ChExistModel(SP_TENANT_TENBOUDAI))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_TENBOUDAI]);
                }
                if (apartArea.task_lv >= 10 && !ChExistModel(SP_TENANT_PURANETA))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_PURANETA]);
                }
                if (apartArea.task_lv >= 11 && !ChExistModel(SP_TENANT_HELI))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_HELI]);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Reports whether a model is already in the discovery order or used by a tenant. For the
        /// bus, station and heli ids it also scans every map cell with flg_exist for a matching
        /// chip_tenant.
        /// </summary>
        public bool ChExistModel(int model_id)
        {
            if (getModelOrder_v.Size() > 0)
            {
                for (int i = 0; i < getModelOrder_v.Size(); i++)
                {
                    JInteger test = (JInteger)getModelOrder_v.ElementAt(i);
                    if (model_id == test.IntValue())
                    {
                        return true;
                    }
                }
            }
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(i);
                if (t_data.parent.chip_tenant.id_ == model_id)
                {
                    return true;
                }
            }
            if (model_id == SP_TENANT_BUS || model_id == SP_TENANT_STATION || model_id == SP_TENANT_HELI)
            {
                Tenant[][] tenant = Map.GetInstance().tenant;
                for (int i = 0; i < 20; i++)
                {
                    for (int j = 0; j < HOUSENUM_MAX; j++)
                    {
                        if (!tenant[i][j].flg_exist)
                        {
                            continue;
                        }
                        if (tenant[i][j].chip_tenant == null)
                        {
                            continue;
                        }
                        if (tenant[i][j].chip_tenant.id_ == model_id)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
