/*
 * Holds helpers for the sub-form: score-screen logic, customer lists, touch handling and small
 * drawing effects. Update_clearPoint advances a per-frame state machine over clearPoint_mode,
 * clearPoint_cnt and clearPoint_index, and Draw_clearPoint reads the same fields to pick which
 * text to draw. CreateCustomerList fills the shared static customer_v, and OnTouchEvent calls it
 * again whenever the customer-list page changes. GetTouchValue and SetTouchValue expose select_,
 * page_, value1_, scrollValue_ and buildCategory_ to touch components, keyed by the upper 16 bits
 * of a type code.
 */
namespace form
{
    using game_melrolix;
    using GameUtil = game_melrolix.GameUtil;
    using bririlin.common.cfg;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using bririlin.unity.surface;
    using main;
    using surface;
    using data_melrolix;
    using bririlin.unity.graph;

    //*********************************************************
    // サブフォーム
    //*********************************************************
	public partial class SubForm : MyFormBase
	{
		//////////////////////////////////////////////////////////////
		private void Draw_tenantBonusInfoParam1(Graphics g, int oy, int add_mode, string str1, int p1)
		{
			// Mode 0 draws "+p1" at x 173 and mode 1 draws "+p1%" at x 170, so the wider percent
			// text starts further left; any other add_mode draws nothing.
			if (add_mode == 0)
			{
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 145, oy);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1, 173, oy);
			}
			else if (add_mode == 1)
			{
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 145, oy);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1 + "%", 170, oy);
			}
		}

		//////////////////////////////////////////////////////////////
		public void SetApartAreaProject_pp()
		{
			// -1 is left in value1_ when no area has task_state 1; value1_ is also read by touch
			// components through code 917504.
			value1_ = -1;
			int activeIndex = -1;
			// Only the first area whose task_state is 1 is used; later matches are ignored because
			// of the break.
			for (int i = 0; i < apdat_.apart_area.Length; i++)
			{
				if (apdat_.apart_area[i].task_state == 1)
				{
					activeIndex = i;
					break;
				}
			}
			if (activeIndex != -1)
			{
				ApartArea apartArea = apdat_.apart_area[activeIndex];
				ApartProject2 apartProject2 = (ApartProject2)apartArea.task_data.ElementAt(apartArea.task_index);
				// The project's develop_term_ is converted with the 0..100 and 0..43200 ranges
				// into a count, and the area's remaining count is then converted against that
				// count to a 0..100 value, with the 0 and termCount ends passed in reverse order.
				int termCount = GameUtil.RateConvert(apartProject2.develop_term_, 0, 100, 0, 43200, false);
				value1_ = GameUtil.RateConvert(apartArea.task_restCnt, termCount, 0, 0, 100, true);
				text_ = apartProject2.name_;
			}
		}

		//////////////////////////////////////////////////////////////
		public int GetRateServiceIntroduce(Service service, TenantData t_data)
		{
			int p = GameUtil.RateConvert(t_data.service_knowhow, 0, 15, 0, 100, true);
			int p2 = GameUtil.RateConvert(t_data.tenant_lv, 0, TenantData.LV_MAX - 1, 0, 100, true);
			// The level is the even average of the know-how and tenant-level scores minus the
			// service's difficulty; e.g. scores 60 and 40 give 50, and a difficulty of 55 gives
			// -5, which falls in the -6 band and returns 60.
			int diff = (p * 50 + p2 * 50) / 100 - service.challenge_difficult_;
			if (diff >= 0)
			{
				return 100;
			}
			if (diff >= -3)
			{
				return 80;
			}
			if (diff >= -6)
			{
				return 60;
			}
			if (diff >= -9)
			{
				return 40;
			}
			if (diff >= -12)
			{
				return 20;
			}
			return 0;
		}

		//////////////////////////////////////////////////////////////
		public string GetStrServiceIntroduce(Service service, TenantData t_data)
		{
			int p = GameUtil.RateConvert(t_data.service_knowhow, 0, 15, 0, 100, true);
			int p2 = GameUtil.RateConvert(t_data.tenant_lv, 0, TenantData.LV_MAX - 1, 0, 100, true);
			// Uses the same formula and bands as GetRateServiceIntroduce, so message index n
			// matches a rate of 100 - 20n; both methods must be changed together.
			int level = (p * 50 + p2 * 50) / 100 - service.challenge_difficult_;
			if (level >= 0)
			{
				level = 0;
			}
			else if (level >= -3)
			{
				level = 1;
			}
			else if (level >= -6)
			{
				level = 2;
			}
			else if (level >= -9)
			{
				level = 3;
			}
			else if (level >= -12)
			{
				level = 4;
			}
			else
			{
				level = 5;
			}
			// DIFFICULT_MESSAGE must hold at least six entries, for indices 0 to 5.
			return DIFFICULT_MESSAGE[level];
		}

		//////////////////////////////////////////////////////////////
		public void SetSoftLabel_serviceOnOff(TenantData t_data, int select_)
		{
			// Bit select_ of slot_release must be set before the on/off state counts; an
			// unreleased slot gets soft label 0, an active service label 57, and an inactive one
			// label 56.
			if (!BitUtil.Check(t_data.slot_release, 1 << select_))
			{
				SetSoftLabel(AppData.softLabels_[0], GetRightSoftLabel(), null, null);
			}
			else if (t_data.service_onOff[select_])
			{
				SetSoftLabel(AppData.softLabels_[57], GetRightSoftLabel(), null, null);
			}
			else
			{
				SetSoftLabel(AppData.softLabels_[56], GetRightSoftLabel(), null, null);
			}
		}

		//////////////////////////////////////////////////////////////
		public void Update_clearPoint()
		{
			// The modulo keeps frame_ from overflowing; frame_ drives the blinking prompt and the
			// celebration animation.
			frame_ = (frame_ + 1) % int.MaxValue;
			// The counter rises until it reaches CLEARPOINT_ANIMETIME for the current mode and
			// then stays there, so the score addition below runs once per item.
			if (clearPoint_cnt < CLEARPOINT_ANIMETIME[clearPoint_mode])
			{
				clearPoint_cnt++;
				if (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// The debug skip jumps straight to the end of the animation; the equality
					// check after it still runs, so points are still added.
					clearPoint_cnt = CLEARPOINT_ANIMETIME[clearPoint_mode];
				}
				if (clearPoint_cnt == CLEARPOINT_ANIMETIME[clearPoint_mode] && clearPoint_mode == 3)
				{
					// In mode 3, when the animation finishes, the points value of the current item
					// (element [1] of its clear_point entry) is added; the displayed count in
					// Draw_clearPoint is element [0].
					if (clearPoint_index == 0)
					{
						clearPoint_score += p_data.clear_point[0][1];
					}
					else if (clearPoint_index == 1)
					{
						clearPoint_score += p_data.clear_point[1][1];
					}
					else if (clearPoint_index == 2)
					{
						clearPoint_score += p_data.clear_point[2][1];
					}
					else if (clearPoint_index == 3)
					{
						clearPoint_score += p_data.clear_point[3][1];
					}
					else if (clearPoint_index == 4)
					{
						clearPoint_score += p_data.clear_point[4][1];
					}
				}
			}
			if (clearPoint_cnt >= CLEARPOINT_ANIMETIME[clearPoint_mode])
			{
				// Modes 0 and 3 wait for ENTER after their animation; modes 1, 2, 4 and 5 advance
				// on their own. The item loop runs 1, 2, 3, then 5 and back to 1 for the next
				// index.
				if (clearPoint_mode == 0)
				{
					if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER))
					{
						clearPoint_cnt = 0;
						clearPoint_mode = 1;
					}
				}
				else if (clearPoint_mode == 1)
				{
					clearPoint_cnt = 0;
					clearPoint_mode = 2;
				}
				else if (clearPoint_mode == 2)
				{
					clearPoint_cnt = 0;
					clearPoint_mode = 3;
				}
				else if (clearPoint_mode == 3)
				{
					if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER))
					{
						clearPoint_cnt = 0;
						// clearPoint_index is raised before the check, so after the last item it
						// equals CLEARPOINT_ELEMENT_MAX and the flow moves to mode 4 if the score
						// beats the high score, or to mode 6 otherwise.
						clearPoint_index++;
						clearPoint_mode = 5;
						if (clearPoint_index < CLEARPOINT_ELEMENT_MAX)
						{
							clearPoint_mode = 5;
						}
						else if (clearPoint_score > clearPoint_highScore)
						{
							clearPoint_mode = 4;
						}
						else
						{
							clearPoint_mode = 6;
						}
					}
				}
				else if (clearPoint_mode == 4)
				{
					clearPoint_cnt = 0;
					clearPoint_mode = 6;
				}
				else if (clearPoint_mode == 5)
				{
					clearPoint_cnt = 0;
					clearPoint_mode = 1;
				}
				else if (clearPoint_mode == 6)
				{
					// This form is popped before the talk forms are pushed. A new high score is
					// stored in sysSave_ together with strs[0] from the current save, and mode 7
					// is indexed in CLEARPOINT_ANIMETIME on later frames, so that array needs an
					// entry for it.
					base.Pop();
					if (clearPoint_score > clearPoint_highScore)
					{
						base.Push(MakeTalkForm(2, AppData.CommaSeparate(clearPoint_score)));
						apdat_.sysSave_.lngs[0] = clearPoint_score;
						apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
					}
					else
					{
						base.Push(MakeTalkForm(3, AppData.CommaSeparate(clearPoint_score)));
					}
					base.Push(MakeTalkForm(4, null));
					clearPoint_cnt = 0;
					clearPoint_mode = 7;
				}
			}
		}

		//////////////////////////////////////////////////////////////
		public void Draw_clearPoint(Graphics g)
		{
			Font font = g.GetFont();
			apdat_.DrawWindow(g, 222, 155, 0, "ｸﾘｱﾎﾟｲﾝﾄ発表");
			apdat_.DrawBox(g, 17, 81, 224, 177);
			int posX;
			int posY = 93;
			g.DrawImage(apdat_.resCom2_.img[31], 30, posY);
			apdat_.DrawBox2(g, 21, 85, 218, 137, 0);
			apdat_.resCom2_.seb[16].DrawFrame(g, 176, 134, apdat_.resCom2_.img, 4, -1);
			posY = 169;
			if (clearPoint_mode == 4)
			{
				// Alternates sprite frames 3 and 4 every three frames while the high-score
				// celebration (mode 4) runs.
				int animFrame = frame_ % 6 / 3 + 3;
				apdat_.DrawSeb(g, 190, posY, apdat_.resCom2_.seb[45], apdat_.resCom2_.img[101], animFrame);
				apdat_.DrawSeb(g, 51, posY, apdat_.resCom2_.seb[44], apdat_.resCom2_.img[100], animFrame);
				g.DrawImage(apdat_.resEvent_.img[11], 56, posY - 37);
			}
			else
			{
				apdat_.DrawSeb(g, 190, posY, apdat_.resCom2_.seb[45], apdat_.resCom2_.img[101], 0);
				apdat_.DrawSeb(g, 51, posY, apdat_.resCom2_.seb[44], apdat_.resCom2_.img[100], 1);
			}
			if (clearPoint_mode == 0)
			{
				// Text appears 15 frames into each mode; a second line appears at the midpoint
				// (ANIMETIME + 15) / 2, so an animation time of 45 shows it from frame 30.
				if (clearPoint_cnt >= 15)
				{
					posY = 93;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("それではさっそく", 120, posY, 2);
					if (clearPoint_cnt >= (CLEARPOINT_ANIMETIME[clearPoint_mode] + 15) / 2)
					{
						posY += 22;
						g.DrawString("ｸﾘｱﾎﾟｲﾝﾄの計算に入ります。", 120, posY, 2);
					}
				}
				// The advance prompt appears only once the animation is complete and blinks: it is
				// drawn when frame_ % 40 is 21..39, i.e. 19 of every 40 frames.
				if (clearPoint_cnt == CLEARPOINT_ANIMETIME[clearPoint_mode])
				{
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 213, 167, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
			}
			else if (clearPoint_mode == 1)
			{
				if (clearPoint_cnt >= 15)
				{
					posY = 93;
					g.SetColor(SC_WINDOW_BLACK);
					if (clearPoint_index == 0)
					{
						g.DrawString("最終資金額は…", 120, posY, 2);
					}
					else if (clearPoint_index == 1)
					{
						g.DrawString("常連人数は…", 120, posY, 2);
					}
					else if (clearPoint_index == 2)
					{
						g.DrawString("総来客数は…", 120, posY, 2);
					}
					else if (clearPoint_index == 3)
					{
						g.DrawString("総ﾊｰﾄ取得数は…", 120, posY, 2);
					}
					else if (clearPoint_index == 4)
					{
						g.DrawString("店舗の発見数は…", 120, posY, 2);
					}
                    // Outside en-US the count is formatted with a unit through LT; in en-US the
                    // number is shown bare. The money item uses YEN in both branches.
                    if (Language.GetLanguageCode() != "en-US")
                    {
                        if (clearPoint_cnt >= (CLEARPOINT_ANIMETIME[clearPoint_mode] + 15) / 2)
                        {
                            posY += 22;
                            if (clearPoint_index == 0)
                            {
                                g.DrawString(YEN("万円", p_data.clear_point[0][0]), 120, posY, 2);
                            }
                            else if (clearPoint_index == 1)
                            {
                                g.DrawString(LT("<0>人", AppData.CommaSeparate(p_data.clear_point[1][0])), 120, posY, 2);
                            }
                            else if (clearPoint_index == 2)
                            {
                                g.DrawString(LT("<0>人", AppData.CommaSeparate(p_data.clear_point[2][0])), 120, posY, 2);
                            }
                            else if (clearPoint_index == 3)
                            {
                                g.DrawString(LT("<0>個", AppData.CommaSeparate(p_data.clear_point[3][0])), 120, posY, 2);
                            }
                            else if (clearPoint_index == 4)
                            {
                                g.DrawString(LT("<0>種", AppData.CommaSeparate(p_data.clear_point[4][0])), 120, posY, 2);
                            }
                        }
                    }
                    else
                    {
                        if (clearPoint_cnt >= (CLEARPOINT_ANIMETIME[clearPoint_mode] + 15) / 2)
                        {
                            posY += 22;
                            if (clearPoint_index == 0)
                            {
                                g.DrawString(YEN("万円", p_data.clear_point[0][0]), 120, posY, 2);
                            }
                            else if (clearPoint_index == 1)
                            {
                                g.DrawString(AppData.CommaSeparate(p_data.clear_point[1][0]) + "",
                                    120, posY, 2);
                            }
                            else if (clearPoint_index == 2)
                            {
                                g.DrawString(AppData.CommaSeparate(p_data.clear_point[2][0]) + "",
                                    120, posY, 2);
                            }
                            else if (clearPoint_index == 3)
                            {
                                g.DrawString(AppData.CommaSeparate(p_data.clear_point[3][0]) + "",
                                    120, posY, 2);
                            }
                            else if (clearPoint_index == 4)
                            {
                                g.DrawString(AppData.CommaSeparate(p_data.clear_point[4][0]) + "",
                                    120, posY, 2);
                            }
                        }
                    }
				}
			}
			else if (clearPoint_mode == 2)
			{
				if (clearPoint_cnt >= 15)
				{
					posY = 105;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("ｸﾘｱﾎﾟｲﾝﾄに…", 120, posY, 2);
				}
			}
			else if (clearPoint_mode == 3)
			{
				if (clearPoint_cnt >= 15)
				{
					string pointText = string.Empty;
					if (clearPoint_index == 0)
					{
						pointText = AppData.CommaSeparate(p_data.clear_point[0][1]);
					}
					else if (clearPoint_index == 1)
					{
						pointText = AppData.CommaSeparate(p_data.clear_point[1][1]);
					}
					else if (clearPoint_index == 2)
					{
						pointText = AppData.CommaSeparate(p_data.clear_point[2][1]);
					}
					else if (clearPoint_index == 3)
					{
						pointText = AppData.CommaSeparate(p_data.clear_point[3][1]);
					}
					else if (clearPoint_index == 4)
					{
						pointText = AppData.CommaSeparate(p_data.clear_point[4][1]);
					}
					// Centres the number plus a fixed 48-pixel allowance on x 120, then draws the
					// suffix right after the measured number width.
					posX = 120 - (font.StringWidth(pointText) + 48) / 2;
					posY = 105;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(pointText, posX, posY);
					posX += font.StringWidth(pointText);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("点追加!!", posX, posY);
				}
				if (clearPoint_cnt == CLEARPOINT_ANIMETIME[clearPoint_mode])
				{
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 213, 167, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
			}
			else if (clearPoint_mode == 5)
			{
				if (clearPoint_cnt >= 15)
				{
					posY = 105;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("つづきまして…", 120, posY, 2);
				}
			}
			else if (clearPoint_mode == 6)
			{
				if (clearPoint_cnt >= 15)
				{
					posY = 93;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("ｸﾘｱﾎﾟｲﾝﾄの計算は", 120, posY, 2);
					if (clearPoint_cnt >= (CLEARPOINT_ANIMETIME[clearPoint_mode] + 15) / 2)
					{
						posY += 22;
						g.DrawString("以上となります。", 120, posY, 2);
					}
				}
				if (clearPoint_cnt == CLEARPOINT_ANIMETIME[clearPoint_mode])
				{
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 213, 167, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
			}
			// The current score and the high score are drawn every frame, whatever the mode.
			posY = 66;
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString("現在ﾎﾟｲﾝﾄ:", 93, posY, 4);
            if (Language.GetLanguageCode() != "en-US")
            {
                g.DrawString(LT("<0>点", AppData.CommaSeparate(clearPoint_score)), 213, posY, 4);
            }
            else
            {
                g.DrawString(AppData.CommaSeparate(clearPoint_score) + " pts", 213, 
                    posY, 4);
            }
			posY = 180;
			g.SetColor(SC_WINDOW_BLUE);
			g.DrawString("ﾊｲｽｺｱ  :", 93, posY, 4);
            if (Language.GetLanguageCode() != "en-US")
            {
                g.DrawString(LT("<0>点", AppData.CommaSeparate(clearPoint_highScore)), 213, posY, 4);
            }
            else
            {
                g.DrawString(AppData.CommaSeparate(clearPoint_highScore) + " pts", 213,
                    posY, 4);
            }
		}

		//////////////////////////////////////////////////////////////
		public static void CreateCustomerList(int set_mode)
		{
			// customer_v is static, so every form shares the list; it is cleared first and stays
			// empty for any set_mode other than 0, 1 or 2.
			if (customer_v.Size() > 0)
			{
				customer_v.RemoveAllElements();
			}
			AppData appData = AppData.GetInstance();
			PlayerData playerData = PlayerData.GetInstance();
			// Mode 0 lists customers in the department, mode 1 found customers, and mode 2 found
			// customers whose regular_info is 1; OnTouchEvent passes page_ 0..2 here.
			if (set_mode == 0)
			{
				for (int i = 0; i < appData.customer.Length; i++)
				{
					if (appData.customer[i].flg_inDepart)
					{
						customer_v.AddElement(appData.customer[i]);
					}
				}
				return;
			}
			if (set_mode == 1)
			{
				for (int j = 0; j < appData.customer.Length; j++)
				{
					if (playerData.customer_find[j])
					{
						customer_v.AddElement(appData.customer[j]);
					}
				}
				return;
			}
			if (set_mode == 2)
			{
				for (int k = 0; k < appData.customer.Length; k++)
				{
					if (playerData.customer_find[k] && appData.customer[k].regular_info == 1)
					{
						customer_v.AddElement(appData.customer[k]);
					}
				}
			}
		}

        //////////////////////////////////////////////////////////////
		public int GetHumanId(int c_id)
		{
			// Returns the index in human_k of the entry whose c_data is in the department and has
			// id_ c_id, or -1 if none matches; the loop is bounded by the customer array length.
			Human_K[] human_k = HumanManager.GetInstance().human_k;
			for (int i = 0; i < apdat_.customer.Length; i++)
			{
				if (human_k[i].c_data != null)
				{
					if (human_k[i].c_data.flg_inDepart)
					{
                        if (human_k[i].c_data.id_ == c_id)
                        {
                            return i;
						}
					}
				}
			}
			return -1;
		}

		//////////////////////////////////////////////////////////////
		public void SetNextComeCustomer(int area_number)
		{
			// Rebuilds nextCustomer_v with customers not yet found who belong to this area and
			// appear at the area's current task_lv.
			ApartArea apartArea = apdat_.apart_area[area_number];
			if (nextCustomer_v.Size() > 0)
			{
				nextCustomer_v.RemoveAllElements();
			}
			for (int i = 0; i < apdat_.customer.Length; i++)
			{
				if (apartArea.id_ == apdat_.customer[i].apartArea_id_)
				{
					if (apartArea.task_lv == apdat_.customer[i].appearApart_taskId_)
					{
						if (!p_data.customer_find[i])
						{
							nextCustomer_v.AddElement(apdat_.customer[i]);
						}
					}
				}
			}
		}

		public void Draw_manual(Graphics g)
		{
			// manual_bus_px is converted from 0..MANUAL_DIS to a 0..2080 scroll position, and the
			// road and walkers are placed relative to it.
			int busX = GameUtil.RateConvert(manual_bus_px, 0, MANUAL_DIS, 0, 2080, true);
			int roadY = 99;
			// Drawing is clipped to a 160x47 strip at x 40; the PopClip at the end must stay
			// paired with this call.
			g.ClipRect(40, roadY, 160, 47, true);
			int personY = roadY + 34;
			for (int i = 0; i < 28; i++)
			{
				int worldX = 80 * i;
				// Each 80-pixel road tile is shifted so that scroll position busX maps to screen x
				// 40; 28 tiles span 2240 pixels of road.
				int screenX = worldX - busX + 120 - 80;
				if (screenX + 80 >= 40 || screenX <= 200)
				{
					g.DrawImage(apdat_.resArea_.img[0], screenX, roadY, 0, 22, 80, 47);
				}
			}
			int animFrame = 0;
			for (int j = 0; j < MANUAL_PERSON_POS.Length; j++)
			{
				// Each walker moves from MANUAL_PERSON_POS[j][0] to [0] + [1] as frame2_ goes from
				// 0 to 1199; [2] and [3] pick its image and sprite set, and its walk frame cycles
				// 0..3 every six frames.
				int worldX = GameUtil.RateConvert(frame2_, 0, 1199, MANUAL_PERSON_POS[j][0], MANUAL_PERSON_POS[j][0]
					+ MANUAL_PERSON_POS[j][1], true);
				int screenX = worldX - busX + 120;
				if (screenX >= 40 || screenX <= 200)
				{
					animFrame = frame2_ % 24 / 6;
					apdat_.DrawSeb(g, screenX, personY, apdat_.resHuman_.seb[MANUAL_PERSON_POS[j][3]], apdat_.resHuman_.img[MANUAL_PERSON_POS[j][2]], animFrame);
				}
			}
			// The two figures and the vehicle image bob one pixel, switching every six frames.
			animFrame = frame2_ % 12 / 6;
			apdat_.DrawSeb(g, 128, roadY + 29 + animFrame, apdat_.resHuman_.seb[1], apdat_.resHuman_.img[86], 0);
			apdat_.DrawSeb(g, 112, roadY + 29 + animFrame, apdat_.resHuman_.seb[1], apdat_.resHuman_.img[85], 0);
			g.DrawImage(apdat_.resCom2_.img[107], 100, roadY + 22 + animFrame, 0, 0, 41, 10);
			g.DrawImage(apdat_.resCom2_.img[107], 100, roadY + 32, 0, 10, 41, 10);
			g.PopClip();
		}

		public void DrawStar(Graphics g, int x, int y, int subform_frame)
		{
			// The shine repeats every 66 frames. Sprite fields [1], [2], [3], [4], [6] and [7] are
			// used as image index, source x, source y, width and destination offsets, and the band
			// height comes from field [5] of sprite 2.
			int frame = subform_frame % 66;
			apdat_.resCom2_.DrawSeb(g, x, y, 47, 0);
			int[] sprite = apdat_.resCom2_.seb[47].GetSprite(0, 2);
			int lightHeight = sprite[5];
			sprite = apdat_.resCom2_.seb[47].GetSprite(0, 0);
			// Each light row holds a start width, a peak width, a draw count and an alpha.
			int[][] lights = new[]{ 
				new[]{ 1, 4, 1, 128 }, 
				new[]{ 1, 2, 5, 255 } 
			};
			int speed = 1;
			// The band starts two pixels left of the sprite, so the first frames are cut by the
			// left clip below; once offset passes the sprite width, srcW is not positive and
			// nothing is drawn.
			int step = frame - 2;
			for (int i = 0; i < lights.Length; i++)
			{
				int[] light = lights[i];
				int offset = step * speed;
				int width = 0;
				// The band's width eases from light[0] up to light[1] over the first half of the
				// sprite width, then back down over the second half.
				if (offset <= sprite[4] / 2)
				{
					width = Graph.Easing(light[0], light[1], sprite[4] / 2, offset, 0);
				}
				if (offset >= sprite[4] / 2)
				{
					width = Graph.Easing(light[1], light[0], sprite[4] / 2, offset - sprite[4] / 2, 0);
				}
				int dstX = x + sprite[6] + offset - width / 2;
				int dstY = y + sprite[7];
				int srcX = sprite[2] + offset - width / 2;
				int srcY = sprite[3];
				int srcW = width;
				int srcH = lightHeight;
				// Trims the band to the sprite's source rectangle, moving the destination by the
				// same amount so the visible part stays in place.
				if (srcX < sprite[2])
				{
					int overflow = sprite[2] - srcX;
					srcX += overflow;
					srcW -= overflow;
					dstX += overflow;
				}
				if (srcX + srcW > sprite[2] + sprite[4])
				{
					srcW = sprite[2] + sprite[4] - srcX;
				}
				if (srcW > 0)
				{
					// Draws the band light[2] times under render mode 1 at alpha light[3], then
					// resets the render mode.
					g.SetRenderMode(1, light[3], 255);
					for (int j = 0; j < light[2]; j++)
					{
						g.DrawImage(apdat_.resCom2_.img[sprite[1]], dstX, dstY, srcX, srcY, srcW, srcH);
					}
					g.SetRenderMode(0, 255, 255);
				}
			}
		}

		public override int GetTouchValue(int type, int index)
		{
			// Only the upper 16 bits select the field; codes 131072 and 851968 both map to
			// select_, and unmatched codes go to the base with the masked type.
			type = (int)(type & 4294901760L);
			switch (type)
			{
				case 131072:
					return select_;
				case 851968:
					return select_;
				case 786432:
					return page_;
				case 917504:
					return value1_;
				case 262144:
					return scrollValue_;
				case 327680:
					return buildCategory_;
				default:
					return base.GetTouchValue(type, index);
			}
		}

		public override void SetTouchValue(int type, int value)
		{
			// Mirrors GetTouchValue; the two switch statements must list the same codes.
			type = (int)(type & 4294901760L);
			switch (type)
			{
				case 131072:
					select_ = value;
					break;
				case 851968:
					select_ = value;
					break;
				case 786432:
					page_ = value;
					break;
				case 917504:
					value1_ = value;
					break;
				case 262144:
					scrollValue_ = value;
					break;
				case 327680:
					buildCategory_ = value;
					break;
				default:
					base.SetTouchValue(type, value);
					break;
			}
		}

		public override bool OnTouchEvent(TouchEvent e)
		{
			TouchComponent component = e.component;
			// For the build menu (type_ 19), a tab (component 3 with high half 327680) carries its
			// target category in the low 16 bits, and move becomes the difference from the current
			// category; component 18 arrows step by one on event type 5.
			if (type_ == 19)
			{
				bool result = true;
				int move = 0;
				switch (component.id)
				{
					case 3:
					{
						if ((component.value & 4294901760L) != 327680L)
						{
							break;
						}
						if (e.type == 1 || e.type == 2)
						{
							move = (component.value & 65535) - buildCategory_;
						}
						result = false;
						break;
					}
					case 18:
						if (e.type == 5)
						{
							surface.TouchEffect touchEffect = view_.AddEffect(0, component.paintX, component.paintY, (component
								.value == 16) ? 2 : 3, component);
							if (component.value == 16)
							{
								touchEffect.vx_ = -10f;
								move = -1;
							}
							else
							{
								touchEffect.vx_ = 10f;
								move = 1;
							}
							result = false;
						}
						break;
				}
				if (move != 0)
				{
					// Adding 3 keeps the modulo non-negative for a move of -1 or -2.
					// scrollMaximum_ counts two-item rows minus one, e.g. 5 items give (5 + 1) / 2
					// - 1 = 2.
					buildCategory_ = (buildCategory_ + move + 3) % 3;
					scrollMaximum_ = (buildList_[buildCategory_].Length + 1) / 2 - 1;
					scrollValue_ = 0;
					select_ = 0;
					// The first switch to category 2 sets the event flag and pushes talk form 65;
					// later switches skip it because the flag is set.
					if (move != 0 && buildCategory_ == 2 && !BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL))
					{
						p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL);
						Push(MakeTalkForm(65, null));
					}
					TouchComponent component2 = view_.GetComponent(3, 327680 | buildCategory_);
					if (component2 != null)
					{
						view_.AddEffect(1, component2.paintX, component2.paintY, -1, component2);
					}
				}
				return result;
			}
			if (type_ == TYPE_CUSTOMER_LIST || type_ == TYPE_CUSTOMER_APART_LIST)
			{
				bool result2 = true;
				if (component.id == 1)
				{
					if (e.type == 0)
					{
						// On event type 0, value 16 goes to the previous of three pages and 18 to
						// the next, wrapping around. Any component 1 event then rebuilds
						// customer_v from page_ and returns false.
						int pageCount = 3;
						if (component.value == 16)
						{
							page_ = (page_ + pageCount - 1) % pageCount;
							result2 = false;
						}
						else if (component.value == 18)
						{
							page_ = (page_ + pageCount + 1) % pageCount;
							result2 = false;
						}
						if (!result2)
						{
							surface.TouchEffect touchEffect2 = view_.AddEffect(0, component.paintX, component.paintY, (component
								.paintFrame == 3) ? 2 : 3, component);
							touchEffect2.vx_ = 10f;
							if (component.value == 16)
							{
								touchEffect2.vx_ *= -1f;
							}
						}
					}
					CreateCustomerList(page_);
					return false;
				}
			}
			else if (type_ == 22 || type_ == TYPE_TENANT_INFO_2)
			{
				bool result3 = true;
				if (component.id == 1)
				{
					if (e.type == 0)
					{
						// The tenant info views toggle select_ between 0 and 1 in the same way as
						// the customer pages, and any component 1 event returns false.
						int selectCount = 2;
						if (component.value == 16)
						{
							select_ = (select_ + selectCount - 1) % selectCount;
							result3 = false;
						}
						else if (component.value == 18)
						{
							select_ = (select_ + selectCount + 1) % selectCount;
							result3 = false;
						}
						if (!result3)
						{
							surface.TouchEffect touchEffect3 = view_.AddEffect(0, component.paintX, component.paintY, (component
								.paintFrame == 3) ? 2 : 3, component);
							touchEffect3.vx_ = 10f;
							if (component.value == 16)
							{
								touchEffect3.vx_ *= -1f;
							}
						}
					}
					return false;
				}
			}
			return true;
		}

		public static void DrawHowaLight(Graphics g, int x, int y, int width, int height)
		{
			// touchHowaLightFrame_ is static, so every caller advances one shared counter per
			// call. Alpha eases from 160 toward 0 over 16 frames; when it reaches 0 the counter
			// restarts and the glow loops.
			touchHowaLightFrame_++;
			int alpha = 160;
			if (touchHowaLightFrame_ > 0)
			{
				alpha = Graph.Easing(160, 0, 16, touchHowaLightFrame_, 0);
				if (alpha <= 0)
				{
					alpha = 160;
					touchHowaLightFrame_ = 0;
				}
			}
			int spread = 0;
			// The spread grows by one pixel every two frames, e.g. frame 6 gives 3; from frame 16
			// on no range matches and it stays 0.
			if (touchHowaLightFrame_ >= 0 && touchHowaLightFrame_ <= 1)
			{
				spread = 0;
			}
			if (touchHowaLightFrame_ >= 2 && touchHowaLightFrame_ <= 3)
			{
				spread = 1;
			}
			if (touchHowaLightFrame_ >= 4 && touchHowaLightFrame_ <= 5)
			{
				spread = 2;
			}
			if (touchHowaLightFrame_ >= 6 && touchHowaLightFrame_ <= 7)
			{
				spread = 3;
			}
			if (touchHowaLightFrame_ >= 8 && touchHowaLightFrame_ <= 9)
			{
				spread = 4;
			}
			if (touchHowaLightFrame_ >= 10 && touchHowaLightFrame_ <= 11)
			{
				spread = 5;
			}
			if (touchHowaLightFrame_ >= 12 && touchHowaLightFrame_ <= 13)
			{
				spread = 6;
			}
			if (touchHowaLightFrame_ >= 14 && touchHowaLightFrame_ <= 15)
			{
				spread = 7;
			}
			int spread2 = spread * 2;
			if (alpha > 0)
			{
				g.SetRenderMode(1, alpha);
				g.SetColor(Graphics.GetColorOfRGB(248, 193, 108));
				// Five rectangles, each one pixel further out than the last, are drawn at the same
				// alpha, with the spread added on every side.
				AppData.DrawRect3(g, x - 1 - spread, y - 1 - spread, width + 3 + spread2, height + spread2);
				AppData.DrawRect3(g, x - 2 - spread, y - 2 - spread, width + 5 + spread2, height + 2 + spread2);
				AppData.DrawRect3(g, x - 3 - spread, y - 3 - spread, width + 7 + spread2, height + 4 + spread2);
				AppData.DrawRect3(g, x - 4 - spread, y - 4 - spread, width + 9 + spread2, height + 6 + spread2);
				AppData.DrawRect3(g, x - 5 - spread, y - 5 - spread, width + 11 + spread2, height + 8 + spread2);
				g.SetRenderMode();
			}
		}

		//////////////////////////////////////////////////////////////
		public int GetStringLength(Graphics g, string name)
		{
			return g.GetFont().StringWidth(name);
		}

		//////////////////////////////////////////////////////////////
		public void SetSelect(int no)
		{
			select_ = no;
		}

		public override int GetHashCode()
		{
			// Delegates to the base class.
			return base.GetHashCode();
		}
	}
}
