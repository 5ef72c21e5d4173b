/*
 * Drives the boot screen. Init loads the system save, creating a fresh record store and defaults
 * when none loads, then loads the loading-screen resources and starts a worker thread running Run.
 * Run steps a state machine from STATE_BOOT through STATE_REGIST (a CgiRegist request, repeated
 * when a countdown in sysSave_.ints[5] reaches 0) and STATE_LOAD (a resumable download into record
 * store 1, then loading resources and data tables into AppData) to STATE_FINISH or STATE_ERROR.
 * Update and Draw run on the main loop and read state_, loadCnt_ and loadMax_, which that thread
 * writes, to show progress, an error dialog, a version-up hand-off or the title form.
 */
using System;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using main;
using data_melrolix;
using game_melrolix;
using GameUtil = game_melrolix.GameUtil;
using form;
using bririlin.common;
using Assets.Scripts.data;
using ext.util;

namespace form
{
	/// <summary>
	/// 始動フォーム
	/// </summary>
	public class BootForm : MyFormBase, JRunnable
	{
		/* 内部定数 */
		private const int WAIT = 4;

		/// <summary>
		/// Index into resLoad_.seb for the animation drawn by LoadBox.
		/// </summary>
		private const int RESLOAD_SEB_LOAD = 0;
		
		/// <summary>
		/// State values double as indexes into softLabels_, so each must stay below its seven
		/// entries.
		/// </summary>
		private const int STATE_BOOT = 0;
		private const int STATE_DOWNLOAD = 1;
		private const int STATE_LOAD = 2;
		private const int STATE_REGIST = 3;
		private const int STATE_ERROR = 4;
		private const int STATE_FINISH = 5;
		private const int STATE_VERSIONUP = 6;
        /// <summary>
        /// Static and shown in the native error dialog; Run sets errcode to 3 for a boot failure, 1
        /// for a registration failure and 2 for a load failure.
        /// </summary>
        public static int errcode = 0;      
        public static string errMessage = null;		
        
        		/* ソフトキー */
		private static readonly int[][] softLabels_ = new int[][] {
				new int[2],
				new int[2],
				new int[2],
				new int[2],
				new int[2],
				new int[2],
				new int[2]
		};
		
		/* 内部変数 */
		internal AppData apdat_;
		internal Canvas canvas_;
		internal FormManager formMan_;
		
		/// <summary>
		/// frame_wait drives the trailing dots in Draw; frame_main drives the two-cut sprite in
		/// LoadBox.
		/// </summary>
		private int frame_wait;
		private int frame_main;
		
		/// <summary>
		/// Written by the worker thread in Download and Load and read by Draw to size the progress
		/// bar.
		/// </summary>
		private int loadMax_;
		private int loadCnt_;
		
		/// <summary>
		/// Registration response; it stays null when registration was skipped, which sends
		/// STATE_FINISH straight to the title.
		/// </summary>
		private byte[] regist_;
		/// <summary>
		/// Set once the SubForm error dialog has been pushed, so the next Update in STATE_ERROR
		/// clears all forms instead of pushing again.
		/// </summary>
		private SubForm dialog_;
		private String error_;
		
		/// <summary>
		/// Worker running Run; Run clears it in its finally block on every exit.
		/// </summary>
		private JThread th_;

        /// <summary>新込むり処理する時発生な例外</summary>
		private Exception e_;
		
		private ResourceManager resLoad_;
		private int state_;

        /// <summary>
        /// Guards the TalkingDataGA call in Update so it happens at most once per form instance.
        /// </summary>
        private bool isSend;
        public BootForm()
            : base(0)
        {          
        }

		/* メソッド */
		public override String ToString ()
		{
            // Appends the numeric state, e.g. "BootForm:2" while loading.
            return "BootForm" + ":" + state_;
		}
		
		/// <summary>
		/// 初期化しま
		/// </summary>
		public override bool Init ()
		{
			base.Init ();

			apdat_ = AppData.GetInstance ();
			canvas_ = Canvas.GetInstance ();
			formMan_ = FormManager.GetInstance ();
	
			// When the system save does not load, InitApp builds a new record store and default
			// save before anything reads sysSave_.
			if (!apdat_.LoadSystem ()) {
				InitApp ();
			}
			canvas_.DecideKeyState ();
			canvas_.SetKeyRepeatInterval (10);
			canvas_.SetKeyDoubleInterval (4);
			
			// Loaded before the thread starts, since LoadBox draws from its images and animation.
			resLoad_ = new ResourceManager (null, null, null, null, null, null, null);
			resLoad_.Load (Storage.Read (3, false, "load.dat"), 3);
			
			Graphics.SetAutoTextLayout (true);
			
			// State and result fields are set before th_.Start so Run begins in STATE_BOOT with no
			// leftover error or registration data.
			ChangeState (STATE_BOOT);
			error_ = null;
			regist_ = null;

			th_ = new JThread (this);
			th_.Start ();	
			
			formMan_.SetTargetFps(120);
			SurfaceManagerBase.SetAutoGLRender (false, false);

			return true;
		}
		
		/// <summary>
		/// 更新しま
		/// </summary>
		public override bool Update ()
		{
			base.Update ();
			
			// A pulse on key code 2 toggles Config.SHOW_DEBUG.
			if (canvas_.CheckKeyPulse (2)) {
				Config.SHOW_DEBUG = !Config.SHOW_DEBUG;
			}
			
			// With WAIT at 4, frame_wait runs 0 to 15 and restarts; frame_main wraps to 0 at
			// int.MaxValue rather than overflowing.
			frame_wait = (frame_wait + 1) % (WAIT * 4);
			frame_main = (frame_main + 1) % int.MaxValue;
			
			if (state_ == STATE_ERROR) {
				// The pass after the SubForm dialog was pushed: with keypad bit 2048 set it sends
				// save data tagged with the exception, then clears every form.
				if (dialog_ != null) {
					if ((canvas_.GetKeypadState () & 2048) != 0) {
						apdat_.SendSaveData ("ERR[" + e_ + "]", true);
					}
					return formMan_.RemoveAllForms ();
				} 
                else if (apdat_.resCom_ != null) {
					// Once resCom_ is loaded, a SubForm dialog carries error_; before that, the
					// native Dialog below shows errcode and errMessage with error_ as its text.
					dialog_ = SubForm.MakeDialog (error_);
					return formMan_.Push (dialog_);
				} else {
					Dialog dialog = new Dialog (0, LT ("ｴﾗｰ") + " errcode : " + errcode + "  " + errMessage);
					dialog.SetText (error_);
					dialog.Show ();
				
					formMan_.RemoveAllForms ();
				
					// With keypad bit 2048 set, an SpForm holding the exception is pushed after
					// the forms are cleared.
					if ((canvas_.GetKeypadState () & 2048) != 0) {
						formMan_.Push (new SpForm (e_));
					}
					return true;
				}  
			} else if (state_ == STATE_VERSIONUP) {
				// Opens the version-up URL and removes every form.
				Canvas.VersionUp (AppData.VERSIONUP_URL);
				return formMan_.RemoveAllForms ();
			} else if (state_ == STATE_FINISH) {
				// regist_ stays null when Run skipped registration, so no version check is made.
				if (regist_ == null) {
					formMan_.ChangeCurrentForm (apdat_.frmTitle_, false);
				} else {
					String[] lines = StringUtil.Split (JString.New (regist_), "\n");
					// The second line of the registration response is read as a version number;
					// e.g. "12" against an APPLI_VERSION of 10 takes the version-up path.
					if (JInteger.ParseInt (lines [1]) > AppData.APPLI_VERSION) {
						// Setting ints[5] to 1 leaves the countdown one load away from 0, so
						// registration runs again at the boot after the next one.
						apdat_.sysSave_.ints [5] = 1;
						apdat_.SaveSystem ();
						formMan_.Push (SubForm.MakeDialog ("ｱﾌﾟﾘのﾊﾞｰｼﾞｮﾝｱｯﾌﾟを行います"));
						ChangeState (STATE_VERSIONUP);
					} else {
						formMan_.SetTargetFps(20);
						formMan_.ChangeCurrentForm (apdat_.frmTitle_, false);
					}
				}
			}
			// Update sleeps 50 ms on every call, whatever the state.
			JThread.Sleep (50);
            if (GameDefines.IsForeign == 1 && !isSend)
            {
                TalkingDataGA.DoCallAD(string.Empty);
                isSend = true;
            }
			return true;
		}
		
		public void SmartBeginPaint (Graphics g)
		{
			g.SetColor (Graphics.GetColorOfRGB (11, 180, 255));
			g.FillRect (0, 0, view_.GetGameWidth (), view_.GetGameHeight ());		
			// Centres a 240 by 240 drawing area; e.g. a 480 wide view gives an x origin of 120.
			// Draw resets the origin afterwards.
			g.SetOrigin ((view_.GetGameWidth () - 240) / 2, (view_.GetGameHeight () - 240) / 2);
		}
		
		/// <summary>
		/// 描きま
		/// </summary>
		public override void Draw (Graphics g)
		{
			base.Draw (g);
			SmartBeginPaint (g);
			if (state_ == STATE_BOOT) {
			} else if (state_ == STATE_LOAD) {
 				String text = LT ("ｱﾌﾟﾘ起動中");
				// Adds one dot per WAIT frames: frame_wait 0 to 4 gives none, 5 to 8 one, 9 to 12
				// two and 13 to 15 three.
				for (int i = WAIT; i < frame_wait; i += WAIT) {
					text += "."; 
				}
				LoadBox(g, text, loadCnt_, loadMax_);
			} else if (state_ == STATE_REGIST) {
				String text = LT ("認証中");
				for (int i = WAIT; i < frame_wait; i += WAIT) {
					text += "."; 
				}
				// Registration has no measurable progress, so cnt and num are 0 and LoadBox draws
				// no bar.
				LoadBox(g, text, 0, 0);
			}
			g.SetOrigin (0, 0);

		}
		
		public override bool Resume ()
		{
			return base.Resume ();
		}
		
		public override bool Finish ()
		{
			base.Finish ();
            
            // Disposes the loading-screen resources and clears the field, so a second Finish does
            // nothing more.
            if (resLoad_ != null) {
			    resLoad_.Dispose ();
            }
			resLoad_ = null;
			
			return true;
		}
		/// <summary>
		/// 読み込みグラフを描くメソッド
		/// </summary>
		/// <param name="g">グラフィック</param>
		/// <param name="str">文字列</param>
		/// <param name="cnt">サイズ</param>
		/// <param name="num">エントリ</param>
		public void LoadBox (Graphics g, String str, int cnt, int num)
		{
			g.SetColor (Graphics.GetColorOfRGB (11, 180, 255));
			g.FillRect (0, 0, 240, 240);
			g.DrawImage (resLoad_.img [0], 45, 98);
			resLoad_.seb [RESLOAD_SEB_LOAD].DrawFrame (g, 95, 225, resLoad_.img, 5, -1);
			int frame = GameUtil.RateConvert (cnt, 0, num, 0, 2, true);
			resLoad_.seb [RESLOAD_SEB_LOAD].DrawFrame (g, 145, 106, resLoad_.img, frame, -1);
			
			int wait = 4;
			// Alternates two sprite cuts every 4 frames: frame_main modulo 8 in 0 to 3 picks the
			// first, 4 to 7 the second.
			int cutOrigX = frame_main % (wait * 2) / wait;
			int currX = 192;
			int currY = 146;
			if (cutOrigX == 0) {
				g.DrawImage (resLoad_.img [1], currX - 25, currY - 24, 90, 0, 25, 24);
			} else {
				g.DrawImage (resLoad_.img [1], currX - 16 + 1, currY - 23, 116, 0, 16, 23);
			}
			
			// The num > 0 check avoids dividing by zero; the bar reaches 72 pixels at full count,
			// e.g. cnt 15 of num 31 gives 15*72/31 = 34 pixels.
			if (num > 0) {
				g.SetColor (Graphics.GetColorOfRGB (64, 40, 50));
				g.FillRect (58, 130, cnt * 72 / num, 4);
				g.SetColor (Graphics.GetColorOfRGB (234, 63, 60));
				g.FillRect (58, 129, cnt * 72 / num, 1);
				g.SetColor (Graphics.GetColorOfRGB (235, 82, 80));
				g.FillRect (58, 130, cnt * 72 / num, 1);
				g.SetColor (Graphics.GetColorOfRGB (235, 110, 107));
				g.FillRect (58, 131, cnt * 72 / num, 1);
				g.SetColor (Graphics.GetColorOfRGB (237, 139, 138));
				g.FillRect (58, 132, cnt * 72 / num, 1);
			}
			// Draws the text twice, a dark copy one pixel lower and a light copy above, to form a
			// shadow.
			g.SetColor (Graphics.GetColorOfRGB (20, 60, 120));
			g.DrawString (str, 58, 110);
			g.SetColor (Graphics.GetColorOfRGB (240, 240, 240));
			g.DrawString (str, 58, 109);
		}
		
		/// <summary>
		/// 状態変換するメソッド
		/// </summary>
		/// <param name="state">STATE_</param>
		private void ChangeState (int state)
		{
			// Every softLabels_ entry is {0, 0}, so each state sets both soft labels to
			// AppData.softLabels_[0].
			int[] labels = softLabels_ [state];
			SetSoftLabel (AppData.softLabels_ [labels [0]], AppData.softLabels_ [labels [1]], null, null);
			
			state_ = state;
			// Restarts the dot animation on each state change.
			frame_wait = 0;
		}
		
		/// <summary>
		/// ゲーム初期化するメソッド
		/// </summary>
		private void InitApp ()
		{
			// Creates the record store and opens store 0 to add two records, closing it even if
			// adding fails, before writing default system save data.
			RecordStore.CreateRecordStore ();
			MonkeyForBanhao.IsCreateRecordStoreOK = true;
			
			RecordStore s = null;
			try {
				s = RecordStore.OpenRecordStore (0);
				s.AddRecord (2048);
				s.AddRecord (148480);
			} finally {
				if (s != null) {
					s.CloseRecordStore ();
				}
				s = null;
			}
			
			apdat_.InitSystemSaveData ();
            apdat_.SaveSystem();
		}
		
		/// <summary>
		/// スレッドで状態関係
		/// </summary>
		public void Run ()
		{
			// Progress resets so Draw shows no stale bar while the new phase runs.
			loadMax_ = 0;
			loadCnt_ = 0;
			try {
				// Each state block moves state_ forward and falls through to the next if, so one
				// call can run boot, registration and loading in order; any failure records e_,
				// error_ and errcode, switches to STATE_ERROR and returns.
				if (state_ == STATE_BOOT) {
					JSystem.Gc ();
					try {
						// Raises the stored app version to APPLI_VERSION and never lowers it.
						if (apdat_.sysSave_.ints [0] < AppData.APPLI_VERSION) {
							apdat_.sysSave_.ints [0] = AppData.APPLI_VERSION;
							apdat_.SaveSystem ();
						}
						// ints[5] counts loads until the next registration: 0 or below registers
						// first, otherwise loading starts directly.
						if (apdat_.sysSave_.ints [5] <= 0) {
							ChangeState (STATE_REGIST);
						} else {
							ChangeState (STATE_LOAD);
						}
					} catch (Exception e) {
						if (Config.PRINT) {
							Log.Info (e);
						}
						e_ = e;
						error_ = "読み込みに失敗しました。";                        
                        errMessage = e.Message;
                        errcode = 3;
						ChangeState (STATE_ERROR);
						return;
					}
				}
				if (state_ == STATE_REGIST) {
					try {						
						// Scores are fetched from the server only when strs[2] was empty before
						// CgiRegist ran.
						bool firstRegist = StringEx.Length (apdat_.sysSave_.strs [2]) == 0;
						regist_ = apdat_.CgiRegist("-1", "0");
						if (firstRegist) UpdateScoreFromNetwork ();

						// Sets the countdown to 30; the decrement in STATE_LOAD brings it to 29 on
						// this boot, and registration runs again once it reaches 0.
						apdat_.sysSave_.ints [5] = 30;						
						apdat_.SaveSystem ();
					
						ChangeState (STATE_LOAD);
					} catch (Exception e) {
						if (Config.PRINT) {
							Log.Info (e);
						}
						e_ = e;
						error_ = apdat_.GetHttpErrorText ();
                        errcode = 1;                        
						ChangeState (STATE_ERROR);
						return;						
					}
				}

				if (state_ == STATE_LOAD) {
					try {
						// Bit 1 of ints[1] is set after a complete download, so later boots skip
						// Download.
						if (!BitUtil.Check (apdat_.sysSave_.ints [1], 1)) Download ();
						Load ();
						apdat_.sysSave_.ints [5]--;
						apdat_.SaveSystem ();

					} catch (Exception e) {
						if (Config.PRINT) {
							Log.Info (e);
						}
						e_ = e;
						error_ = "読み込みに失敗しました。";
                        errcode = 2;
                        errMessage = e.Message;
						ChangeState (STATE_ERROR);
						return;
					}
				}
				ChangeState (STATE_FINISH);
			} finally {
				// Clears the thread reference on every exit path, including early returns from a
				// failed state.
				th_ = null;
			}
		}
        
        public void Download()
        {
            String[] targets = AppData.strDatFileName_;
            RecordStore g = RecordStore.OpenRecordStore(1);
            try
            {
                // ints[2] counts files already stored, so an interrupted download resumes there;
                // records beyond that count are removed first, e.g. 7 records with ints[2] at 5
                // drops the last 2.
                int start = apdat_.sysSave_.ints[2];
                int rm = g.GetNumRecords() - start;
                for (int i = 0; i < rm; i++)
                {
                    g.RemoveLastRecord();
                }
                // Progress counts two units per target file, starting from the files already done.
                loadMax_ = targets.Length * 2;
                loadCnt_ = apdat_.sysSave_.ints[2] * 2;
                for (int i = apdat_.sysSave_.ints[2]; i < targets.Length; i++)
                {
                    byte[][] fileBins = apdat_.PhpDlFile(null, targets[i]);
                    loadCnt_++;
                    for (int j = 0; j < fileBins.Length; j++)
                    {
                        g.AddRecord(fileBins[j]);
                        loadCnt_++;
                    }
                    // Saving after each file persists the resume point before the next download.
                    apdat_.sysSave_.ints[2]++;
                    apdat_.SaveSystem();
                }
            }
            finally
            {
                // The store is closed even when a download throws; the done bit is set only after
                // the loop completes.
                g.CloseRecordStore();
            }
            apdat_.sysSave_.ints[1] = BitUtil.On(apdat_.sysSave_.ints[1], 1);
            apdat_.SaveSystem();
            JThread.Sleep(100);
        }

		/// <summary>
		/// 読み込むメソッド
		/// </summary>
		public void Load ()
		{
			// Each finished step adds one to loadCnt_ for the bar in Draw.
			loadMax_ = 31;
			loadCnt_ = 0;
			String[] rsfiles = new String[]{"g00.dat", "g01.dat", "g02.dat", "g03.dat", "g04.dat"};
			byte[][] assetBins = new byte[rsfiles.Length][];
			int i = 0;
				
			byte[] assetBin = null;
			RecordStore rs_g = null;
			JarInflater g00Jar = null;
            try {				
				rs_g = RecordStore.OpenRecordStore(1);
				// Each ResourceManager already in AppData is disposed before it is replaced, so a
				// repeated Load releases the previous one; records 1 to 7 of store 1 feed them in
				// order.
				if (apdat_.resCom_ != null) {
					apdat_.resCom_.Dispose ();
                }
                apdat_.resCom_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resCom_.Load (RecordStore.ReadRecord (1, 1), 3);
				loadCnt_++;
                if (apdat_.resCom2_ != null) {
					apdat_.resCom2_.Dispose ();
                }
                apdat_.resCom2_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resCom2_.Load(RecordStore.ReadRecord(1, 2), 3);
				loadCnt_++;				
				if (apdat_.resHuman_ != null) {
					apdat_.resHuman_.Dispose ();
                }
                apdat_.resHuman_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resHuman_.Load(RecordStore.ReadRecord(1, 3), 3);
				loadCnt_++;
                if (apdat_.resEvent_ != null) {
					apdat_.resEvent_.Dispose ();
                }
                apdat_.resEvent_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resEvent_.Load(RecordStore.ReadRecord(1, 4), 3);
				loadCnt_++;
				if (apdat_.resArea_ != null) {
					apdat_.resArea_.Dispose ();
                }
                apdat_.resArea_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resArea_.Load(RecordStore.ReadRecord(1, 5), 3);
				loadCnt_++;
                if (apdat_.resSale_ != null) {
					apdat_.resSale_.Dispose ();
                }
                apdat_.resSale_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resSale_.Load(RecordStore.ReadRecord(1, 6), 3);
				loadCnt_++;
                if (apdat_.frmTitle_.resTitle_ != null) {
					apdat_.frmTitle_.resTitle_.Dispose ();
                }
                apdat_.frmTitle_.resTitle_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.frmTitle_.resTitle_.Load(RecordStore.ReadRecord(1, 7), 3);
				loadCnt_++;
				if (apdat_.resSound_ != null) {
					apdat_.resSound_.Dispose ();
				}
				apdat_.resSound_ = null;
                apdat_.resSound_ = new ResourceManager(null, null, null, null, null, null, null);
                apdat_.resSound_.Load(AppData.RSFILENAMESS[1][8], 3);
				// BGM entries get SetLoop(-1) and sound type 0; SE entries get sound type 1.
				for (int j = 0; j < AppData.BGM.Length; j++) {
					 apdat_.resSound_.sound [AppData.BGM [j]].SetLoop (-1);
					 apdat_.resSound_.sound [AppData.BGM [j]].SetSoundType (0);
				}
				for (int j = 0; j < AppData.SE.Length; j++) {
					 apdat_.resSound_.sound [AppData.SE [j]].SetSoundType (1);
				}

                Log.Info("", null);
				// Record 0 of store 1 is a jar archive holding every text table read below.
				assetBin = rs_g.ReadRecord (0);
				g00Jar = new JarInflater (assetBin);
                loadCnt_++;

                // テナント/////////
				String[] csvArray = StringUtil.LoadStringArray(g00Jar, "tenant.txt");
				apdat_.chipModels_K_ = new ChipModel[csvArray.Length];
				for (int ix = 0; ix < apdat_.chipModels_K_.Length; ix++) {
					// Each table line becomes one object built from its index and raw line.
					apdat_.chipModels_K_ [ix] = new ChipModel (ix, csvArray [ix]);
				}
				apdat_.chipModels_K_ = (ChipModel[])apdat_.AdjustDataList(apdat_.chipModels_K_, 0);
                loadCnt_ ++;

                // densanチェック 　テナント数確定後
                PlayerData.GetInstance().SetTenantKindRate();

                // サービス //
				csvArray = StringUtil.LoadStringArray(g00Jar, "service.txt");
				apdat_.service = new Service[csvArray.Length];
				for (int ix = 0; ix < apdat_.service.Length; ix++) {
					 apdat_.service [ix] = new Service (ix, csvArray [ix]);
				}
                loadCnt_ ++;

                //スペアフロア //
				csvArray = StringUtil.LoadStringArray(g00Jar, "sp_floor.txt");
				apdat_.spFloor = new SpFloor[csvArray.Length];
				for (int ix = 0; ix < apdat_.spFloor.Length; ix++) {
					 apdat_.spFloor [ix] = new SpFloor (ix, csvArray [ix]);
				}
                loadCnt_++;

                // エリア //
				csvArray = StringUtil.LoadStringArray(g00Jar, "apart_area.txt");
				apdat_.apart_area = new ApartArea[csvArray.Length];
				for (int ix = 0; ix < apdat_.apart_area.Length; ix++) {
					 apdat_.apart_area [ix] = new ApartArea (ix, csvArray [ix]);
				}
                loadCnt_++;

                // プロジェクト //
                csvArray = StringUtil.LoadStringArray(g00Jar, "apart_project2.txt");
                // Loaded right after apart_area because ApartArea.SetTaskData, run next, reads
                // both arrays.
                apdat_.apart_project2 = new ApartProject2[csvArray.Length];
                for (int ix = 0; ix < apdat_.apart_project2.Length; ix++)
                {
                    apdat_.apart_project2[ix] = new ApartProject2(ix, csvArray[ix]);
                }
                loadCnt_++;

                //エリアとプロジェクトのデータを結びつけてタスク部分のデータを集める
                ApartArea.SetTaskData(apdat_.apart_area, apdat_.apart_project2);

				//カスタマー
                csvArray = StringUtil.LoadStringArray(g00Jar, "customer.txt");
				apdat_.customer = new Customer[csvArray.Length];
				for (int ix = 0; ix < apdat_.customer.Length; ix++) {
					 apdat_.customer [ix] = new Customer (ix, csvArray [ix]);
				}
                // Runs only after the customer array is filled.
                Customer.SetSpecialCharaId();
                loadCnt_++;
				//カスタマーコメント
                csvArray = StringUtil.LoadStringArray(g00Jar, "customer_comment.txt");
				apdat_.customer_comment = new CustomerComment[csvArray.Length];
				for (int ix = 0; ix < apdat_.customer_comment.Length; ix++) {
					 apdat_.customer_comment [ix] = new CustomerComment (ix, csvArray [ix]);
				}
                loadCnt_++;

                // クラーク //
				csvArray = StringUtil.LoadStringArray(g00Jar, "clerk.txt");
				apdat_.clerk = new Clerk[csvArray.Length];
				for (int ix = 0; ix < apdat_.clerk.Length; ix++) {
					 apdat_.clerk [ix] = new Clerk (ix, csvArray [ix]);
				}
                loadCnt_++;

                //ランキング //
				csvArray = StringUtil.LoadStringArray(g00Jar, "ranking_eva.txt");
				apdat_.ranking_eva = new RankingEva[csvArray.Length];
				for (int ix = 0; ix < apdat_.ranking_eva.Length; ix++) {
					 apdat_.ranking_eva [ix] = new RankingEva (ix, csvArray [ix]);
				}
                loadCnt_ ++;

                // マニュアル    
                {
                    java.io.InputStream myStream = null;
				try {
					myStream = g00Jar.GetInputStream ("manual.txt");
					byte[] buf = StreamUtil.Read (myStream);
					// Text resources are split on '|' into one string per entry.
					apdat_.manualTexts_ = StringUtil.Split (JString.New (buf), "|");
				} finally {
					if (myStream != null) {
						myStream.Close ();
					}
					myStream = null;
				}
                }
				loadCnt_ ++;

                // トーク // 
                {
                    java.io.InputStream myStream = null;
				try {
					myStream = g00Jar.GetInputStream ("talk.txt");
					byte[] buf = StreamUtil.Read (myStream);
					AppData.talks_ = StringUtil.Split (JString.New (buf), "|");
				} finally {
					if (myStream != null) {
						myStream.Close ();
					}
					myStream = null;
				}
                }
				loadCnt_++;

                // ニュース
                {
                    java.io.InputStream myStream = null;
				try {
					myStream = g00Jar.GetInputStream ("news.txt");
					byte[] buf = StreamUtil.Read (myStream);
					String[] lines = StringUtil.Split (JString.New (buf), "|");
					apdat_.newsTypes_ = new int[lines.Length];
					apdat_.newsTitles_ = new String[lines.Length];
					apdat_.newsTexts_ = new String[lines.Length];
					for (int j = 0; j < lines.Length; j++) {
						// Each news entry holds tab-separated type, title and text; an entry with
						// fewer than three fields or a non-numeric type throws, and Run reports
						// errcode 2.
						String[] entry = StringUtil.Split (lines [j], "\t");
						apdat_.newsTypes_ [j] = JInteger.ParseInt (entry [0]);
						apdat_.newsTitles_ [j] = entry [1];
						apdat_.newsTexts_ [j] = entry [2];
					}
				} finally {
					if (myStream != null) {
						myStream.Close ();
					}
					myStream = null;
				}
                }
				loadCnt_ ++;

                // イベント //
				csvArray = StringUtil.LoadStringArray(g00Jar, "events.txt");
				apdat_.eventData_ = new EventData[csvArray.Length];
				for (int ix = 0; ix < csvArray.Length; ix++) {
					 apdat_.eventData_ [ix] = new EventData (csvArray [ix]);
				}
				apdat_.eventData_ = (EventData[])apdat_.AdjustDataList(apdat_.eventData_, 1);
                loadCnt_ ++;

                // イベントメッセージ //
                {
                    java.io.InputStream myStream = null;
				try {
					myStream = g00Jar.GetInputStream ("evtmsgs.txt");
					byte[] buf = StreamUtil.Read (myStream);
					apdat_.eventMsgs_ = StringUtil.Split (JString.New (buf), "|");
				} finally {
					if (myStream != null) {
						myStream.Close ();
					}
					myStream = null;
				}
                }
				loadCnt_++;

                // jar inflaterを開放
				g00Jar.Close ();
				// Nulling after Close keeps the finally block from closing the jar a second time.
				g00Jar = null;
                loadCnt_ ++;

                // データ長チェック
                if (apdat_.sysSave_.bins[2].Length < apdat_.customer.Length)
                {
                    // お客さん
                    byte[] tmp1 = new byte[apdat_.customer.Length];
                    // Grows the per-customer save bytes to the customer count, zero-filling the
                    // tail: e.g. 40 saved bytes and 45 customers keep the first 40 and add 5
                    // zeros.
                    JSystem.Arraycopy(apdat_.sysSave_.bins[2], 0, tmp1, 0, apdat_.sysSave_.bins[2].Length);
                    apdat_.sysSave_.bins[2] = tmp1;                    
                }
                if (apdat_.sysSave_.bins[2].Length > apdat_.customer.Length)
                {
                    // A save longer than the customer list is truncated to its length.
                    byte[] tmp = new byte[apdat_.customer.Length];
                    JSystem.Arraycopy(apdat_.sysSave_.bins[2], 0, tmp, 0, apdat_.customer.Length);
                    apdat_.sysSave_.bins[2] = tmp;                    
                }

                // From CLERK_OFFSET on, flag bit 2 requires a value of at least 2 and bit 1 at
                // least 1; a stored value is only raised to that minimum, never lowered.
                for (int ix = Customer.CLERK_OFFSET; ix < apdat_.customer.Length; ix++)
                {
                    sbyte req = 0;
                    if (BitUtil.Check(apdat_.customer[ix].flag_, 2))
                    {
                        req = 2;
                    }
                    else if (BitUtil.Check(apdat_.customer[ix].flag_, 1))
                    {
                        req = 1;
                    }
                    if (ix < apdat_.sysSave_.bins[2].Length)
                    {
                        if (apdat_.sysSave_.bins[2][ix] < req)
                        {
                            apdat_.sysSave_.bins[2][ix] = (byte)req;
                        }
                    }
                }

			} catch (Exception e) {
				Log.Info (e);
				// Logged and rethrown so Run's catch reports the load failure.
				throw e;
			} finally {
				if (g00Jar != null) {
					g00Jar.Close ();
				}
				if (rs_g != null) {
					rs_g.CloseRecordStore ();
				}
			}
		}
        public void UpdateScoreFromNetwork()
        {
            byte[] userDataBin = apdat_.CgiGetScore("0,1");
            // Uses the second line of the score response as a comma-separated list.
            String userData = StringUtil.Split(JString.New(userDataBin), "\n")[1];
            // Empty fields become 0 before splitting: e.g. ",5,," becomes "0,5,," then "0,5,,0"
            // then "0,5,0,0".
            if (userData.StartsWith(",")) userData = "0" + userData;
            if (userData.EndsWith(","))  userData += '0';
            if (userData.IndexOf(",,") != -1)
            {
                userData = StringUtil.Replace(userData, ",,", ",0,");
            }

            String[] datas = StringUtil.Split(userData, ",");

            //データが無いのならローカルのデータを0にする
            for (int i = 0; i < datas.Length; i++) {
                // A missing or zero field clears both stored values for that slot and leaves its
                // label unchanged.
                if (StringEx.Length(datas[i]) == 0
                        || JLong.ParseLong(datas[i]) == 0) {
                    if (i == 0) {
                        apdat_.sysSave_.lngs[0] = 0;
                        apdat_.sysSave_.lngs[1] = 0;
                    }
                    else if (i == 1) {
                        apdat_.sysSave_.lngs[2] = 0;
                        apdat_.sysSave_.lngs[3] = 0;
                    }
                    continue;
                }

                long score = JLong.ParseLong(datas[i]);
                // Field 0 fills lngs[0] and lngs[1] and field 1 fills lngs[2] and lngs[3], each
                // with a label in strs; later fields are ignored.
                if (i == 0) {
                    apdat_.sysSave_.lngs[0] = score;
                    apdat_.sysSave_.lngs[1] = score;
                    apdat_.sysSave_.strs[0] = "[以前のスコア]";
                }
                else if (i == 1) {
                    apdat_.sysSave_.lngs[2] = score;
                    apdat_.sysSave_.lngs[3] = score;
                    apdat_.sysSave_.strs[1] = "[以前のスコア]";
                }
            }
            apdat_.SaveSystem();
            
		}

		/// <summary>
		/// Returns 0 for every type and index; SetTouchValue ignores its input.
		/// </summary>
		public override int GetTouchValue (int type, int index)
		{
			return 0;
		}

		public override void SetTouchValue (int type, int value) {
		}

		/// <summary>
		/// ハッシュコード返還するメソッド
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
	}
}
