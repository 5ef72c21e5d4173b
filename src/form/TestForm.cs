/*
 * Runs the main game screen. Each frame it advances the in-game calendar and area projects through
 * the shared save data and PlayerData, and ticks down the notices at the top of the screen. Only
 * while it is the top form, it turns soft-key and Enter presses into build, demolish, move or
 * clerk actions on the Map singleton at the camera cursor address. The mode lives in the static
 * state_ and is set through ChangeState; BuildMode, DestructMode and TenantMoveMode are the entry
 * points that switch it. Draw repaints the whole view every frame: status lines, notices, cursor
 * info, the mid-month outlook window and the placement outline.
 */
using System.Collections.Generic;
using bririlin.unity.ui;
using data_melrolix;
using game_melrolix;
using main;

namespace form
{
	/// <summary>
	/// ゲーム画面：カレンダー、カメラ、建設・撤去・配置替え
	/// </summary>
	public class TestForm : MyFormBase
	{
		/// <summary>
		/// Mode values kept in the static state_. Set them through ChangeState, which also resets
		/// the move selection and the soft labels.
		/// </summary>
		public const int STATE_NORMAL = 0;
		public const int STATE_BUILD = 1;
		public const int STATE_DESTRUCT = 2;
		public const int STATE_MOVE = 3;
		public const int STATE_CLERK = 5;
		public const int STATE_SETTOP_CUSTOMER = 6;
		public static int state_;
		public static bool isBuildTrack_;
		public static bool touchBuildDrag_;
		public static int VIEW_W = 240;
		public static int VIEW_H = 240;
		public static int scale_ = 100;
		public static int tenantAllNow;
		public static int mode_sale_hanabi;
		public static bool mode_sale_now;
		public int buildEffectWait_;

		// 1フレームに進む時間（速度設定 0:通常 1:高速）、1週は10800
		private static readonly int[] TIME_STEP = { 20, 60 };
		/// <summary>
		/// Calendar units per week. At the normal step of 20 a week lasts 540 frames; at the fast
		/// step of 60 it lasts 180.
		/// </summary>
		public const int WEEK_TIME = 10800;
		private static readonly string[] WEATHER_NAME = { "晴れ", "くもり", "雨", "雪" };

		private PlayerData p_data;
		private ChipModel buildModel_;
		/// <summary>
		/// Tenant picked by the first Enter in move mode. While it is null, the next Enter selects
		/// instead of placing.
		/// </summary>
		private Tenant moveTenant_;
		/// <summary>
		/// Model id whose width Draw outlines at the cursor. The value -1 means no outline, and
		/// returning to the normal state resets it to -1.
		/// </summary>
		private int putModelId_ = -1;
		/// <summary>
		/// Parallel lists: helpTimes_[i] is the remaining frame count for helpTexts_[i]. Every add
		/// and remove must touch both lists at the same index.
		/// </summary>
		private List<string> helpTexts_ = new List<string>();
		private List<int> helpTimes_ = new List<int>();

		public TestForm() : base(2)
		{
		}

		public static int GetGameWidth()
		{
			return VIEW_W;
		}

		public static int GetGameHeight()
		{
			return VIEW_H;
		}

		/// <summary>
		/// Resets the mode and clears the notices. It then recomputes the cursor's map address from
		/// its screen position, so the first Update and Draw see a valid address.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			p_data = PlayerData.GetInstance();
			helpTexts_.Clear();
			helpTimes_.Clear();
			ChangeState(STATE_NORMAL);
			camera_.cursor_address = Map.GetInstance().GetAddressFromScreen(camera_.cursor_pos.x, camera_.cursor_pos.y, camera_.cursor_address);
			apdat_.PlayBgm(3);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			UpdateCalendar();
			HumanManager.GetInstance().Update();
			// Walks backwards so that RemoveAt on an expired notice does not shift the entries
			// still to be visited.
			for (int i = helpTimes_.Count - 1; i >= 0; i--)
			{
				helpTimes_[i]--;
				if (helpTimes_[i] > 0) continue;
				helpTimes_.RemoveAt(i);
				helpTexts_.RemoveAt(i);
			}
			if (buildEffectWait_ > 0) buildEffectWait_--;

			camera_.Update_move();
			camera_.PushSelectKey();
			// The calendar, the people and the camera keep running while a sub form is on top;
			// only key handling is limited to the top form.
			if (formMan_.GetTopForm() != this) return true;

			if (state_ == STATE_NORMAL)
			{
				// In the normal mode the only key handled is soft label 1, which pushes sub form
				// 3.
				if (apdat_.IsPushSoftLabel(1)) return Push(new SubForm(3));
				return true;
			}
			// In any other mode, the back soft label returns to normal, which also drops a
			// half-finished move.
			if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
			{
				ChangeState(STATE_NORMAL);
				return true;
			}
			// The mode actions run only on an Enter key pulse.
			if (!canvas_.CheckKeyPulse(Canvas.KEY_ENTER)) return true;
			if (state_ == STATE_BUILD) Build();
			else if (state_ == STATE_DESTRUCT) Destruct();
			else if (state_ == STATE_MOVE) Move();
			else if (state_ == STATE_CLERK) Push(new SubForm(SubForm.TYPE_CLERK_SELECT_INFO, camera_.cursor_address[1]));
			return true;
		}

		/// <summary>
		/// 時間を進め、週・月・年の変わり目の処理を呼ぶ
		/// </summary>
		private void UpdateCalendar()
		{
			SaveData save = apdat_.save_;
			// Only a stored speed setting of exactly 1 selects the fast step; any other value runs
			// at normal speed.
			int add = TIME_STEP[save.ints[11] == 1 ? 1 : 0];
			p_data.Update(add);
			Update_areaProject(add);
			p_data.Update_ef();
			p_data.Update_departEfPUp();
			p_data.Update_chEvent(add);
			p_data.Update_chEventNext(add);
			if (p_data.flg_middleWindow)
			{
				p_data.cnt_middleWindow++;
				if (p_data.cnt_middleWindow >= p_data.middleWindow_animeTime[4]) p_data.flg_middleWindow = false;
			}
			// Whole weeks are carried out of the time counter, and the while loop copes with a
			// step larger than a week. Example: 10790 plus 20 gives 10810, so one week passes and
			// 10 remains.
			save.ints[4] += add;
			while (save.ints[4] >= WEEK_TIME)
			{
				save.ints[4] -= WEEK_TIME;
				save.ints[3]++;
				// Four weeks make a month and twelve months a year. On a year change, Update_year
				// runs before Update_month, which runs before Update_week.
				if (save.ints[3] >= 4)
				{
					save.ints[3] = 0;
					save.ints[2]++;
					if (save.ints[2] >= 12)
					{
						save.ints[2] = 0;
						save.ints[1]++;
						p_data.Update_year();
					}
					p_data.Update_month();
				}
				p_data.Update_week();
				// Checked after the week has advanced, so the outlook window opens as week index
				// 2, the third week of each month, begins.
				if (save.ints[3] == 2)
				{
					// 月の半ば：来月の天候と景気の見通し
					p_data.Update_priMiddleWindow();
					p_data.flg_middleWindow = true;
					p_data.cnt_middleWindow = 0;
					p_data.mode_middleWindow = PlayerData.MIDDLEWINDOW_MODE_REPORT;
				}
			}
		}

		/// <summary>
		/// 開発中のエリアのプロジェクトを進め、残りが0で完成
		/// </summary>
		private void Update_areaProject(int add)
		{
			foreach (ApartArea area in apdat_.apart_area)
			{
				// Only areas in task state 1 count down. Completion sets the state back to 0, so
				// the area stops until a new task is started.
				if (area.task_state != 1) continue;
				area.task_restCnt -= add;
				if (area.task_restCnt > 0) continue;
				// The finished project is read at the current task_index before the index moves on
				// to the next project.
				ApartProject2 project = (ApartProject2)area.task_data.ElementAt(area.task_index);
				area.task_restCnt = 0;
				area.task_lv++;
				area.task_index++;
				area.task_state = 0;
				// The completion notice stays on screen for 600 frames.
				Regist_topHelp(LT("<0>が完成しました", project.name_), 60);
			}
		}

		public bool Ch_DrawMiddleWindow()
		{
			return p_data != null && p_data.flg_middleWindow;
		}

		/// <summary>
		/// Stores the mode and sets the two soft labels. Returning to normal also forgets any
		/// selected move target and the placement outline.
		/// </summary>
		public void ChangeState(int state)
		{
			state_ = state;
			if (state == STATE_NORMAL)
			{
				moveTenant_ = null;
				putModelId_ = -1;
				SetSoftLabel(AppData.softLabels_[1], AppData.softLabels_[0], null, null);
			}
			else
			{
				SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[AppData.SLABEL_BACK], null, null);
			}
		}

		public void SetPutTenantRect(int modelId)
		{
			putModelId_ = modelId;
		}

		public bool BuildMode(int modelIndex)
		{
			// modelIndex is used directly as an index into chipModels_K_, the same table that save
			// loading looks up by model id.
			buildModel_ = apdat_.chipModels_K_[modelIndex];
			ChangeState(STATE_BUILD);
			return true;
		}

		public bool DestructMode()
		{
			ChangeState(STATE_DESTRUCT);
			return true;
		}

		public bool TenantMoveMode()
		{
			ChangeState(STATE_MOVE);
			return true;
		}

		/// <summary>
		/// カーソルの位置に建てる
		/// </summary>
		private void Build()
		{
			int[] adr = camera_.cursor_address;
			ChipModel model = buildModel_;
			// Money is checked before placement, so a failed check leaves the map unchanged. Both
			// failures only show a message.
			if (model.build_cost_ > apdat_.save_.lngs[0])
			{
				Push("資金が足りません");
				return;
			}
			Map map = Map.GetInstance();
			if (!map.CanPut(model, adr[0], adr[1], null))
			{
				Push("ここには建てられません");
				return;
			}
			// Put returns the origin cell of the new object. The cost is deducted and recorded as
			// a build expense only after placement.
			Tenant t = map.Put(model, adr[0], adr[1]);
			apdat_.SubMoney(model.build_cost_);
			p_data.AddReportMonthMinus(model.build_cost_, PlayerData.REPORT_BUILD, true);
			// Types 2 and 3 are stairs for Map.IsStep. Types 0 and 5 and above get TenantData
			// registered with PlayerData; types 1 to 4 do not.
			if (model.type_ == 0 || model.type_ >= 5)
			{
				t.tenantData = new TenantData(t, model);
				t.tenantData.number_shop = p_data.GetNumberShop(model.id_);
				p_data.SetTenantData(t.tenantData);
			}
			// After a change to the map, the sale points, object counts and department data are
			// recomputed, in that order.
			p_data.Cal_departSalePoint(PlayerData.SALEPID_BUILDTENANT, -1);
			p_data.CalNumDepartObj();
			p_data.SetDepartData();
			// Counted down once per frame in Update.
			buildEffectWait_ = 10;
			// A time of 3 keeps the notice on screen for 30 frames.
			Regist_topHelp(model.name_ + "を建てました", 3);
		}

		/// <summary>
		/// カーソルの位置のものを撤去する
		/// </summary>
		private void Destruct()
		{
			int[] adr = camera_.cursor_address;
			// Any cell of a multi-cell object resolves to its origin cell, which is the cell
			// Remove needs.
			Tenant t = Map.GetInstance().GetOrigin(adr[0], adr[1]);
			if (t == null) return;
			ChipModel model = t.chip_tenant != null ? t.chip_tenant : t.chip_step;
			// The TenantData is unregistered from PlayerData before the cells are cleared, while t
			// still refers to it.
			if (t.tenantData != null) p_data.RemoveTenantData(t.tenantData);
			Map.GetInstance().Remove(t);
			p_data.LostTenant(model);
			p_data.Cal_departSalePoint(PlayerData.SALEPID_DESTRUCT, 0);
			p_data.CalNumDepartObj();
			p_data.SetDepartData();
			Regist_topHelp(model.name_ + "を撤去しました", 3);
		}

		/// <summary>
		/// 1回目で移すものを選び、2回目でカーソルの位置へ移す
		/// </summary>
		private void Move()
		{
			int[] adr = camera_.cursor_address;
			Map map = Map.GetInstance();
			// The first Enter only selects. An empty cell leaves moveTenant_ null, so the next
			// Enter tries to select again.
			if (moveTenant_ == null)
			{
				moveTenant_ = map.GetOrigin(adr[0], adr[1]);
				if (moveTenant_ != null) Regist_topHelp("移動先を選んでください", 3);
				return;
			}
			ChipModel model = moveTenant_.chip_tenant != null ? moveTenant_.chip_tenant : moveTenant_.chip_step;
			// A fixed charge for every move, whatever the object's size.
			int NEED_MONEY = 50; // 建設一覧の配置替えの値段
			if (NEED_MONEY > apdat_.save_.lngs[0])
			{
				Push("資金が足りません");
				return;
			}
			// Passing moveTenant_ as the ignored origin lets the new position overlap the object's
			// current cells.
			if (!map.CanPut(model, adr[0], adr[1], moveTenant_))
			{
				Push("ここには置けません");
				return;
			}
			// The TenantData is carried over to the new origin cell and its parent link is
			// updated, so the shop's data stays with the moved object.
			TenantData tenantData = moveTenant_.tenantData;
			map.Remove(moveTenant_);
			Tenant t = map.Put(model, adr[0], adr[1]);
			t.tenantData = tenantData;
			if (tenantData != null) tenantData.parent = t;
			apdat_.SubMoney(NEED_MONEY);
			p_data.AddReportMonthMinus(NEED_MONEY, PlayerData.REPORT_BUILD, true);
			p_data.CalNumDepartObj();
			// Clearing the selection lets the next Enter pick another object without leaving move
			// mode.
			moveTenant_ = null;
			Regist_topHelp(model.name_ + "を移動しました", 3);
		}

		/// <summary>
		/// 上のお知らせに出す（time x 10 フレーム）
		/// </summary>
		public void Regist_topHelp(string text, int time)
		{
			// time is given in tens of frames. A fifth notice pushes out the oldest, so at most
			// four are kept.
			helpTexts_.Add(text);
			helpTimes_.Add(time * 10);
			if (helpTexts_.Count > 4)
			{
				helpTexts_.RemoveAt(0);
				helpTimes_.RemoveAt(0);
			}
		}

		// 描画は毎フレーム全体を描く
		public void SetAllDraw()
		{
		}

		public void SetBottomBarDraw()
		{
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			SaveData save = apdat_.save_;
			g.SetColor(Graphics.GetColorOfRGB(231, 245, 255));
			g.FillRect(0, 0, VIEW_W, VIEW_H);
			g.SetColor(Graphics.GetColorOfRGB(20, 60, 120));
			// Calendar fields are stored from 0 and shown from 1, so year 0, month 3, week 0 reads
			// as year 1, month 4, week 1.
			g.DrawString((save.ints[1] + 1) + "年目 " + (save.ints[2] + 1) + "月 " + (save.ints[3] + 1) + "週", 2, 2);
			g.DrawString(YEN("万円", save.lngs[0]), 238, 2, 4);
			// Fever replaces the weather name; otherwise now_weather indexes the four weather
			// names.
			string weather = p_data.flg_fever == 1 ? "フィーバー" : WEATHER_NAME[p_data.now_weather];
			g.DrawString(save.strs[0] + "  " + weather + "  景気" + p_data.business_value + "  客" + p_data.numCustomer_year + "人", 2, 18);
			for (int i = 0; i < helpTexts_.Count; i++)
			{
				g.DrawString(helpTexts_[i], 2, 34 + 16 * i);
			}

			// カーソルの場所
			int[] adr = camera_.cursor_address;
			string where = "(" + adr[0] + "," + adr[1] + ")";
			Tenant t = Map.GetInstance().GetOrigin(adr[0], adr[1]);
			if (t != null)
			{
				where += " " + (t.chip_tenant != null ? t.chip_tenant.name_ : t.chip_step.name_);
				if (t.tenantData != null) where += " Lv" + (t.tenantData.tenant_lv + 1) + " 客" + t.tenantData.tenant_numCustomer;
			}
			g.DrawString(where, 2, 200);
			if (state_ == STATE_BUILD) g.DrawString("建設: " + buildModel_.name_ + " " + YEN("万円", buildModel_.build_cost_), 2, 216);
			else if (state_ == STATE_DESTRUCT) g.DrawString("撤去するものを選んでください", 2, 216);
			else if (state_ == STATE_MOVE) g.DrawString(moveTenant_ == null ? "配置替えするものを選んでください" : "移動先を選んでください", 2, 216);
			else if (state_ == STATE_CLERK) g.DrawString("店員を配置する場所を選んでください", 2, 216);

			if (Ch_DrawMiddleWindow())
			{
				// Each 20 points of the outlook value moves down one comment row, capped at row 4.
				// For example, 73 gives row 3 and 120 gives row 4.
				int index = AppData.ClampMax(p_data.businessValue_middleWindow / 20, 4);
				apdat_.DrawWindow(g, 200, 70, 0, "来月の見通し");
				g.SetColor(Graphics.GetColorOfRGB(20, 60, 120));
				g.DrawString(PlayerData.BUSINESS_COMMENT[index][0], 120, 108, 2);
				g.DrawString(PlayerData.BUSINESS_COMMENT[index][1], 120, 124, 2);
			}
			p_data.Draw_departEfPUp(g);
			p_data.Draw_firework(g);
			camera_.Draw(g);
			if (putModelId_ >= 0)
			{
				// 置く範囲
				int[] pos = Camera.ConvertScreenToCamera(Map.GetInstance().GetScreenPosFromAddress(adr[0], adr[1], null));
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
				g.DrawRect(pos[0], pos[1] - Map.CHIP_SIZE, apdat_.chipModels_K_[putModelId_].size_yoko_ * Map.CHIP_SIZE, Map.CHIP_SIZE);
			}
		}
	}
}
