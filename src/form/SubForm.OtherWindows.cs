/*
 * Draws and handles input for the SubForm window types not covered elsewhere: messages, scores,
 * tenant and service screens, the service shop, areas, month rank-up, customer lists, advertising
 * and clerks. _draw4 chooses the layout by type_, and Update2 handles keys for the subset that
 * needs more than closing. Both share the form's cursor state: select_ for the highlighted row,
 * page_ for the current page, value1_ for a chosen month, floor or record index, and scrollValue_
 * for the first visible list row. The month rank-up window reads monthRankUp_flg, which Update2
 * fills on its first pass, so drawing shows nothing for that window until then.
 */
using bririlin.common.cfg;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using data_melrolix;
using game_melrolix;
using main;
using surface;

namespace form
{
	//****************************************************************
	//   サブフォーム：ほかの種類のウィンドウの描画と入力
	//****************************************************************
	public partial class SubForm : MyFormBase
	{
		// 収支の種類（PlayerData.REPORT_*）
		private static readonly string[] REPORT_NAMES = { "建設", "テナント", "店員", "エリア", "その他", "合計" };
		// テナントのパラメータ（ChipModel.param_ の順）
		private static readonly string[] PARAM_NAMES = { "品質", "話題", "接客", "ロマン", "客単価" };
		// テナント一覧で見せる列
		private static readonly string[] TENANT_ALL_COLUMNS = { "レベル", "来客数", "品質", "話題", "接客", "ロマン", "客単価" };
		/// <summary>
		/// Shop menu rows in drawing order; row i is drawn with touch value index i.
		/// </summary>
		private static readonly string[] SKILL_BUY_TOP_ITEMS = { "サービス購入", "サービス売却", "秘密の商品", "取引終了" };
		// お客様一覧のページ（CreateCustomerList の set_mode）
		private static readonly string[] CUSTOMER_PAGE_NAMES = { "来店中", "発見済み", "常連" };
		// 店員の枠（PlayerData.clerk_id の番号）が受け持つフロア
		private static readonly string[] CLERK_PLACE_NAMES = { "フロア13-16", "フロア9-12", "フロア5-8", "ほかのフロア" };

		// 月のランクアップ条件（開いて最初の更新で調べる）
		private bool[] monthRankUp_flg;

		/// <summary>
		/// Each branch draws one window kind, keyed by raw type numbers or named type constants;
		/// any type not matched falls to the plain title window at the end.
		/// </summary>
		private void _draw4(Graphics g)
		{
			err_method = "_draw4()";
			if (type_ == 20)
			{
				// メッセージ（閉じない）
				DrawPlainWindow(g, "メッセージ", text_);
			}
			else if (type_ == 21)
			{
				// 2択
				string[] items = selectButtons_.Length == 2 ? selectButtons_ : StringUtil.Split(BUTTONSTR_HAI_IIE, "|");
				apdat_.DrawWindow(g, 200, 120, 0, "メッセージ");
				TextLayout.Draw(g, text_, 30, 80, 180, 40, SC_WINDOW_BLACK, 4, 0);
				// Exactly two rows are drawn, so items must hold at least two entries.
				for (int i = 0; i < 2; i++)
				{
					DrawSelectRow(g, 60, 130 + 20 * i, 120, i, items[i], 2);
				}
			}
			else if (type_ == 22)
			{
				// スコア：今年・去年の月別売上と、月ごとの収支
				apdat_.DrawWindow(g, 200, 216, 0, "スコア " + (page_ + 1) + "/3");
				g.SetColor(SC_WINDOW_BLUE);
				// Pages 0 and 1 list tenant income for year index page_; page 2 shows the full
				// report for year select_ and month value1_.
				if (page_ < 2)
				{
					g.DrawString(page_ == 0 ? "今年の月別売上" : "去年の月別売上", 120, 32, 2);
					for (int m = 0; m < 12; m++)
					{
						// player_income is indexed by year, report kind, month, then 0 for income
						// and 1 for spending.
						DrawParamRow(g, 50 + 14 * m, (m + 1) + "月", YEN("万円", p_data.player_income[page_][PlayerData.REPORT_TENANT][m][0]));
					}
				}
				else
				{
					// 矢印は今年・去年の切り替え（OnTouchEvent）
					g.DrawString((select_ == 0 ? "今年" : "去年") + " " + (value1_ + 1) + "月の収支", 120, 32, 2);
					AddPageArrows(g, 30, 16);
					DrawReport(g, 60, select_, value1_);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == 23 || type_ == TYPE_DEPART_POLICY_RANKUP)
			{
				DrawPlainWindow(g, "ランクアップ", text_);
			}
			else if (type_ == TYPE_DEPART_POLICY_EVENT_T)
			{
				// テナント発見イベント
				ChipModel model = apdat_.chipModels_K_[value1_];
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				// Centres the model image by its width: size_yoko_ 2 gives x = 120 - 32 = 88.
				g.DrawImage(apdat_.resCom_.img[model.img_], 120 - 16 * model.size_yoko_, 66);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("新しいテナント", 120, 110, 2);
				g.DrawString(LT("「<0>」を発見!!", model.name_), 120, 126, 2);
				Draw_miniC(g, 0, 45);
				Draw_miniC(g, 1, 65);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				// After the first 40 frames the prompt blinks, shown on frames 21 to 39 of each
				// 40-frame cycle.
				if (frame_ >= 40 && frame_ % 40 > 20)
				{
					apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == 26)
			{
				DrawPlainWindow(g, "お知らせ", text_);
			}
			else if (type_ == TYPE_SPFLOOR_DICTIONARY || type_ == TYPE_SPFLOOR_DICTIONARY_TBUY)
			{
				// 極フロア図鑑（見つけていないものは？？？）
				SpFloor floor = (SpFloor)spFloor_v.ElementAt(page_);
				// page_ indexes both spFloor_v and spFloor_numFind, so both must be in the same
				// order.
				bool find = p_data.spFloor_numFind[page_];
				apdat_.DrawWindow(g, 194, 150, 0, "極フロア図鑑 " + (page_ + 1) + "/" + spFloor_v.Size());
				// Only the plain dictionary type gets page arrows.
				if (type_ == TYPE_SPFLOOR_DICTIONARY) AddPageArrows(g, 48, 17);
				apdat_.DrawBox(g, 31, 66, 210, 190);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(find ? floor.name_ : "？？？", 120, 72, 2);
				TextLayout.Draw(g, find ? floor.explain_ : "？？？", 38, 96, 164, 80, SC_WINDOW_BLACK, 4, 0);
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_INFO)
			{
				// テナント情報 3ページ
				TenantData t = tenant.tenantData;
				apdat_.DrawWindow(g, 200, 176, 0, "テナント情報 " + (page_ + 1) + "/3");
				AddPageArrows(g, 35, 16);
				DrawTenantName(g, t, 52);
				if (page_ == 0)
				{
					// Customers still needed for the next level: with a threshold of 120 and 95
					// customers this gives 25; at the top level it is 0.
					int next = t.tenant_lv >= TenantData.LV_MAX - 1 ? 0 : t.model_.GetNumNextLvUp(t.tenant_lv) - t.tenant_numCustomer;
					DrawParamRow(g, 74, "来客数", LT("<0>人", t.tenant_numCustomer));
					DrawParamRow(g, 92, "次のLvまで", LT("<0>人", AppData.ClampMin(next, 0)));
					DrawParamRow(g, 110, "維持費", YEN("万円", t.GetUpkeep()));
					DrawParamRow(g, 128, "サービス枠", "" + t.num_serviceEquip);
					DrawParamRow(g, 146, "ﾎﾞｰﾅｽﾎﾟｲﾝﾄ", "" + t.tenant_bonusParam[5]);
				}
				else if (page_ == 1)
				{
					// The order matches PARAM_NAMES.
					DrawParams(g, 74, new int[] { t.GetQuality(), t.GetTopic(), t.GetServing(), t.GetRomance(), t.GetIncome() });
				}
				else
				{
					// 月の売上（切替で行を選ぶ）
					string[] names = { "今年", "去年", "百貨店全体" };
					// Row 2 is the whole store's tenant income for the same month this year.
					long[] v = { t.report_month_plus[0][value1_], t.report_month_plus[1][value1_], p_data.player_income[0][PlayerData.REPORT_TENANT][value1_][0] };
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString((value1_ + 1) + "月の売上", 120, 74, 2);
					for (int i = 0; i < names.Length; i++)
					{
						DrawSelectRow(g, 28, 96 + 20 * i, 184, i, names[i], 0);
						g.DrawString(YEN("万円", v[i]), 208, 96 + 20 * i, 4);
					}
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_INFO_2)
			{
				// テナント情報2：サービス、レベルごとの伸び（6行ずつ）、月の売上
				TenantData t = tenant.tenantData;
				// One service page, one page per six bonus lines, and one sales page: 7 lines give
				// (7-1)/6+1 = 2 pages, 4 in total; with no lines C# truncation gives 0+1, so 3
				// pages with an empty middle page.
				int numPages = (tBonusInfo_v.Size() - 1) / 6 + 1 + 2;
				apdat_.DrawWindow(g, 200, 176, 0, "テナント情報 " + (page_ + 1) + "/" + numPages);
				DrawTenantName(g, t, 52);
				if (page_ == 0)
				{
					for (int i = 0; i < t.num_serviceEquip; i++)
					{
						DrawParamRow(g, 70 + 14 * i, "枠" + (i + 1), GetServiceName(t, i));
					}
				}
				else if (page_ < numPages - 1)
				{
					g.SetColor(SC_WINDOW_BLACK);
					// Page p shows lines (p-1)*6 through p*6-1; i % 6 picks the row.
					for (int i = (page_ - 1) * 6; i < page_ * 6 && i < tBonusInfo_v.Size(); i++)
					{
						g.DrawString((string)tBonusInfo_v.ElementAt(i), 34, 74 + 18 * (i % 6));
					}
				}
				else
				{
					// 矢印は今年・去年の切り替え（OnTouchEvent）
					AddPageArrows(g, 35, 16);
					// select_ chooses this year (0) or last year (1) here, and value1_ the month.
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString((select_ == 0 ? "今年 " : "去年 ") + (value1_ + 1) + "月の売上", 120, 74, 2);
					DrawParamRow(g, 100, "売上", YEN("万円", t.report_month_plus[select_][value1_]));
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_INFO_BUILD)
			{
				// 建てる前のテナント情報
				apdat_.DrawWindow(g, 200, 176, 0, "テナント情報");
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(temp_model.name_, 120, 52, 2);
				DrawParamRow(g, 72, "建設費", YEN("万円", temp_model.build_cost_));
				DrawParamRow(g, 90, "維持費", YEN("万円", temp_model.upkeep_[0]));
				// Shows the model's base parameters before any level, bonus or service.
				DrawParams(g, 112, temp_model.param_);
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_ALL)
			{
				// テナント一覧 8行（上下で見せる列を変える）
				apdat_.DrawWindow(g, 210, 200, 0, "テナント一覧");
				AddPageArrows(g, 38, 17);
				g.SetColor(SC_WINDOW_BLUE);
				// page_ runs 0 to 6 and picks which of the seven columns is shown.
				g.DrawString(TENANT_ALL_COLUMNS[page_] + " " + (page_ + 1) + "/7", 120, 40, 2);
				if (tenant_v.Size() == 0)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("テナントがありません", 120, 110, 2);
				}
				// Up to 8 rows from scrollValue_, stopping at the end of the list.
				for (int i = 0; i < 8 && scrollValue_ + i < tenant_v.Size(); i++)
				{
					int index = scrollValue_ + i;
					TenantData t = (TenantData)tenant_v.ElementAt(index);
					// Level is stored from 0, so 1 is added for display; the entries follow
					// TENANT_ALL_COLUMNS.
					int[] v = { t.tenant_lv + 1, t.tenant_numCustomer, t.GetQuality(), t.GetTopic(), t.GetServing(), t.GetRomance(), t.GetIncome() };
					DrawSelectRow(g, 22, 60 + 18 * i, 196, index, t.model_.name_, 1);
					// Column 6 is the customer price and is shown as money.
					g.DrawString(page_ == 6 ? YEN("万円", v[page_]) : "" + v[page_], 212, 60 + 18 * i, 4);
				}
			}
			else if (type_ == TYPE_TENANT_INCOME)
			{
				// 売上：今年・去年の収支
				apdat_.DrawWindow(g, 200, 176, 0, (page_ == 0 ? "今年の売上" : "去年の売上") + " " + (page_ + 1) + "/2");
				AddPageArrows(g, 35, 17);
				// month -1 makes DrawReport sum all twelve months of year page_.
				DrawReport(g, 56, page_, -1);
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_LVUP)
			{
				// テナントのレベルアップ
				TenantData t = tenant.tenantData;
				apdat_.DrawWindow(g, 200, 130, 0, "レベルアップ!!");
				apdat_.DrawBox(g, 30, 76, 210, 172);
				DrawTenantName(g, t, 84);
				g.SetColor(SC_WINDOW_BLACK);
				// The line is raised by the animation's py divided by 10000.
				g.DrawString(LT("Lv<0>になりました!", t.tenant_lv + 1), 120, 110 - tempAnime_jampObj.py / 10000, 2);
				g.DrawString(LT("ﾎﾞｰﾅｽﾎﾟｲﾝﾄ <0>", t.tenant_bonusParam[5]), 120, 136, 2);
				// The continue prompt appears only after the animation counter reaches
				// equipChange_animeTime[4], then blinks.
				if (tempAnime_cnt >= equipChange_animeTime[4] && frame_ % 40 > 20)
				{
					apdat_.DrawSeb(g, 198, 162, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_BONUS)
			{
				// ボーナスポイント振り分け（上下で増減、4つ目が決定）
				TenantData t = tenant.tenantData;
				// Level-scaled values without bonus; the bonus is added per row for display.
				int[] cnt = GetTenantParamLv(t, t.tenant_lv);
				apdat_.DrawWindow(g, 210, 150, 0, "ボーナスポイント");
				AddPageArrows(g, 47, 16);
				DrawTenantName(g, t, 64);
				for (int i = 0; i < TBONUS_ELEMENT_ID.Length; i++)
				{
					int index = TBONUS_ELEMENT_ID[i];
					// TBONUS_ELEMENT_ID maps row i to a parameter index; temp_paramArray holds the
					// points being assigned, not yet written to the tenant.
					DrawSelectRow(g, 24, 84 + 20 * i, 116, i, PARAM_NAMES[index] + " " + (cnt[index] + t.tenant_bonusParam[index]), 0);
					Draw_tenantBonusInfoParam1(g, 84 + 20 * i, 0, "振分", temp_paramArray[index]);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("残りﾎﾟｲﾝﾄ <0>", temp_paramArray[5]), 120, 146, 2);
				// The confirm row's index is one past the last parameter row, so the same select_
				// cursor reaches it.
				DrawSelectRow(g, 86, 168, 68, TBONUS_ELEMENT_ID.Length, "決定", 2);
			}
			else if (type_ == TYPE_SKILL_ALL)
			{
				// サービス一覧 6行（持っている数）
				apdat_.DrawWindow(g, 200, 176, 0, "サービス一覧");
				AddPageArrows(g, 35, 17);
				if (service_v.Size() == 0)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("サービスがありません", 120, 110, 2);
				}
				for (int i = 0; i < 6 && scrollValue_ + i < service_v.Size(); i++)
				{
					int index = scrollValue_ + i;
					Service s = (Service)service_v.ElementAt(index);
					DrawSelectRow(g, 24, 58 + 22 * i, 192, index, s.name_, 1);
					// item_numHave is indexed by service id, not by list position.
					g.DrawString("×" + p_data.item_numHave[s.id_], 212, 58 + 22 * i, 4);
				}
			}
			else if (type_ == TYPE_SKILL_EQUIP)
			{
				// サービスの装備枠
				TenantData t = tenant.tenantData;
				apdat_.DrawWindow(g, 200, 190, 0, "サービス装備");
				DrawTenantName(g, t, 44);
				// Only opened slots are listed.
				for (int i = 0; i < t.num_serviceEquip; i++)
				{
					DrawSelectRow(g, 24, 62 + 15 * i, 192, i, "枠" + (i + 1) + " " + GetServiceName(t, i), 1);
				}
			}
			else if (type_ == TYPE_SKILL_EQUIPCHANGE)
			{
				// サービス切り替えの演出
				Service s = GetChangeService();
				apdat_.DrawWindow(g, 200, 110, 0, "サービス装備");
				apdat_.DrawBox(g, 30, 86, 210, 160);
				g.SetColor(SC_WINDOW_BLUE);
				// With no chosen service only the fixed second line is drawn.
				if (s != null) g.DrawString("「" + s.name_ + "」", 120, 100 - tempAnime_jampObj.py / 10000, 2);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("を導入しました!", 120, 124, 2);
				if (tempAnime_cnt >= equipChange_animeTime[4] && frame_ % 40 > 20)
				{
					apdat_.DrawSeb(g, 198, 150, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_SKILL_BUY_TOP)
			{
				// サービスショップ
				apdat_.DrawWindow(g, 180, 140, 0, "サービスショップ");
				g.SetColor(SC_WINDOW_BLACK);
				// save_.lngs[0] is shown as funds here and in the buy/sell lists.
				g.DrawString(LT("資金 <0>", YEN("万円", apdat_.save_.lngs[0])), 120, 70, 2);
				for (int i = 0; i < SKILL_BUY_TOP_ITEMS.Length; i++)
				{
					DrawSelectRow(g, 50, 94 + 20 * i, 140, i, SKILL_BUY_TOP_ITEMS[i], 2);
				}
			}
			else if (type_ == 40 || type_ == TYPE_SKILL_SELL)
			{
				// サービス購入・売却 6行（所持数/99 と値段）
				bool sell = type_ == TYPE_SKILL_SELL;
				apdat_.DrawWindow(g, 210, 190, 0, sell ? "サービス売却" : "サービス購入");
				AddPageArrows(g, 28, 17);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("所持", 164, 44, 4);
				g.DrawString(sell ? "売値" : "価格", 212, 44, 4);
				if (service_v.Size() == 0)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("サービスがありません", 120, 110, 2);
				}
				for (int i = 0; i < 6 && scrollValue_ + i < service_v.Size(); i++)
				{
					int index = scrollValue_ + i;
					Service s = (Service)service_v.ElementAt(index);
					int y = 62 + 22 * i;
					DrawSelectRow(g, 18, y, 204, index, s.name_, 1);
					g.DrawString(p_data.item_numHave[s.id_] + "/99", 164, y, 4);
					// Prices above current funds are red in buy mode only; sell prices are always
					// black.
					g.SetColor(!sell && s.buy_price_ > apdat_.save_.lngs[0] ? SC_BUILD_PRICE_RED : SC_BUILD_PRICE_BLACK);
					g.DrawString(YEN("万円", sell ? GetSellPrice(s) : s.buy_price_), 212, y, 4);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("資金 <0>", YEN("万円", apdat_.save_.lngs[0])), 212, 196, 4);
			}
			else if (type_ == TYPE_AREA_TOP || type_ == TYPE_AREA_TOP2)
			{
				// エリア：各エリアの次のプロジェクト
				apdat_.DrawWindow(g, 210, 180, 0, "エリア");
				// One 36-pixel row per area with its project line below the name.
				for (int i = 0; i < apdat_.apart_area.Length; i++)
				{
					ApartArea area = apdat_.apart_area[i];
					int y = 50 + 36 * i;
					DrawSelectRow(g, 18, y, 204, i, area.name_, 1);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(GetAreaProjectText(area), 40, y + 16);
				}
			}
			else if (type_ == TYPE_MONTH_RANKUP)
			{
				// 先月の成績とランクアップ条件
				if (monthRankUp_flg == null) return;
				// Conditions come from the evaluation row for the current store level; the four
				// texts follow the order of monthRankUp_flg.
				RankingEva eva = apdat_.ranking_eva[p_data.depart_lv];
				string[] terms = {
					LT("先月の売上 <0>以上", YEN("万円", eva.monthRankUp_term_income)),
					LT("テナント <0>店以上", eva.monthRankUp_term_tenantRootNum),
					LT("常連客 <0>人以上", eva.monthRankUp_term_regularNum),
					LT("「<0>」がある", apdat_.chipModels_K_[eva.monthRankUp_term_tenantId].name_)
				};
				apdat_.DrawWindow(g, 210, 150, 0, "ランクアップ条件");
				apdat_.DrawBox(g, 22, 64, 218, 150);
				for (int i = 0; i < terms.Length; i++)
				{
					g.SetColor(monthRankUp_flg[i] ? SC_WINDOW_BLUE : SC_BUILD_PRICE_RED);
					g.DrawString(monthRankUp_flg[i] ? "○" : "×", 28, 70 + 20 * i);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(terms[i], 44, 70 + 20 * i);
				}
				g.DrawString(IsMonthRankUp() ? "ランクアップできます!" : "条件を満たしていません", 120, 160, 2);
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_CUSTOMER_LIST || type_ == TYPE_CUSTOMER_APART_LIST)
			{
				// お客様一覧（左右で来店中・発見済み・常連）
				apdat_.DrawWindow(g, 210, 160, 0, GetPlainTitle() + " " + CUSTOMER_PAGE_NAMES[page_]);
				AddPageArrows(g, 42, 16);
				apdat_.DrawBox(g, 22, 58, 218, 196);
				g.SetColor(SC_WINDOW_BLACK);
				if (customer_v.Size() == 0) g.DrawString("いません", 120, 118, 2);
				// Up to 14 names in two columns of seven: i = 9 goes to x = 126, y = 64 + 36 =
				// 100.
				for (int i = 0; i < customer_v.Size() && i < 14; i++)
				{
					g.DrawString(((Customer)customer_v.ElementAt(i)).name_, 30 + 96 * (i / 7), 64 + 18 * (i % 7));
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_ADVERTISE)
			{
				// 宣伝：5つの宣伝の実施・中止と費用
				apdat_.DrawWindow(g, 210, 200, 0, GetPlainTitle());
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("費用", 216, 38, 4);
				for (int i = 0; i < PlayerData.ADVER_NUM; i++)
				{
					int y = 56 + 32 * i;
					DrawSelectRow(g, 20, y, 200, i, PlayerData.ADVER_NAME[i], 1);
					// Index 5 of each ADVER_VALUE row is what is shown as the cost.
					g.DrawString(YEN("万円", PlayerData.ADVER_VALUE[i][5]), 216, y, 4);
					g.DrawString(PlayerData.ADVER_EXPLAIN[i], 36, y + 14);
					g.SetColor(p_data.flg_adverUse[i] ? SC_WINDOW_BLUE : SC_BUILD_PRICE_RED);
					g.DrawString(p_data.flg_adverUse[i] ? "ON" : "OFF", 150, y, 4);
				}
			}
			else if (type_ == TYPE_CLERK_MANAGER)
			{
				// 店員：見つけた店員の給料と配置
				apdat_.DrawWindow(g, 210, 160, 0, GetPlainTitle());
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("給料/月", 124, 50, 4);
				g.DrawString("配置", 212, 50, 4);
				apdat_.DrawBox(g, 22, 66, 218, 196);
				g.SetColor(SC_WINDOW_BLACK);
				if (clerk_v.Size() == 0) g.DrawString("いません", 120, 124, 2);
				for (int i = 0; i < clerk_v.Size(); i++)
				{
					Clerk c = (Clerk)clerk_v.ElementAt(i);
					int slot = GetClerkSlotOf(c.id_);
					g.DrawString(c.name_, 30, 72 + 18 * i);
					g.DrawString(YEN("万円", c.salary_), 124, 72 + 18 * i, 4);
					// A clerk in no slot shows as unplaced; otherwise the slot picks the floor
					// range name.
					g.DrawString(slot < 0 ? "未配置" : CLERK_PLACE_NAMES[slot], 212, 72 + 18 * i, 4);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_CLERK_SELECT_INFO)
			{
				// 店員配置：カーソルのフロアに置く店員（最後の行は なし）
				apdat_.DrawWindow(g, 180, 160, 0, GetPlainTitle());
				g.SetColor(SC_WINDOW_BLUE);
				// value1_ is the floor under the cursor, mapped to its slot.
				g.DrawString(CLERK_PLACE_NAMES[GetClerkSlot(value1_)], 120, 60, 2);
				// Runs one row past the list for the extra "none" row.
				for (int i = 0; i <= clerk_v.Size(); i++)
				{
					Clerk c = i < clerk_v.Size() ? (Clerk)clerk_v.ElementAt(i) : null;
					DrawSelectRow(g, 40, 82 + 20 * i, 160, i, c != null ? c.name_ : "なし", 1);
					if (c != null) g.DrawString(YEN("万円", c.salary_), 196, 82 + 20 * i, 4);
				}
			}
			else
			{
				// 振る舞いのないウィンドウ：題と、お客・店員の名前
				string text = null;
				// For the customer info types value1_ is a row index into AppData.customer.
				if (type_ >= TYPE_CUSTOMER_REGULAR_INFO && type_ <= TYPE_CUSTOMER_ITIGEN_INFO_DEPART) text = apdat_.customer[value1_].name_;
				else if (type_ == TYPE_CLERK_INFO && clerk != null) text = clerk.name_;
				DrawPlainWindow(g, GetPlainTitle(), text);
			}
		}

		/// <summary>
		/// Returns true to keep running, or the result of Pop when the window closes.
		/// </summary>
		private bool Update2()
		{
			err_method = "update2()";
			// Wrapping at int.MaxValue keeps the counter from overflowing and non-negative.
			frame_ = (frame_ + 1) % int.MaxValue;
			// Enter counts as a key press, or, when DEBUG_CMD is on, while key state 64 is held.
			bool enter = canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64);
			if (type_ == 16)
			{
				//
				// 共有：画面写真と店名を渡して閉じる
				//
				ext.util.SNSShareUtil.ShareScreenshot(LT("「<0>」を経営中！ #開店デパート日記", apdat_.save_.strs[0]), GameDefines.URL_SITE);
				return Pop();
			}
			else if (type_ == TYPE_AREA_TOP || type_ == TYPE_AREA_TOP2)
			{
				//
				// エリア：上下で選び、決定で次のプロジェクトを始める
				//
				SelectUpDown(apdat_.apart_area.Length);
				if (enter) return StartAreaProject();
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_MONTH_RANKUP)
			{
				//*******************************************************************
				//
				//   月のランクアップ
				//
				//*******************************************************************
				if (monthRankUp_flg == null)
				{
					// 先月（1月なら去年の12月）
					int year = 0;
					// save_.ints[2] is the current month from 0; in month 0 the check uses year
					// index 1, month 11.
					int month = apdat_.save_.ints[2] - 1;
					if (month < 0)
					{
						year = 1;
						month = 11;
					}
					// Taken once and cloned, so the window keeps the result it opened with.
					monthRankUp_flg = (bool[])p_data.Ch_monthRankUp(year, month).Clone();
				}
				if (enter)
				{
					if (IsMonthRankUp())
					{
						// 次のランクの条件は一から
						for (int i = 0; i < p_data.flg_rup.Length; i++)
						{
							p_data.flg_rup[i] = false;
						}
						// The window is popped before DepartRankUp runs, which receives this form.
						Pop();
						p_data.DepartRankUp(this);
						return true;
					}
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_ADVERTISE)
			{
				//
				// 宣伝：上下で選び、決定で実施・中止（費用は2週目の頭に払う）
				//
				SelectUpDown(PlayerData.ADVER_NUM);
				if (enter)
				{
					// Toggles the chosen advertisement on or off.
					p_data.flg_adverUse[select_] = !p_data.flg_adverUse[select_];
				}
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_CLERK_SELECT_INFO)
			{
				//
				// 店員配置：選んだ店員をカーソルのフロアの枠に置く
				//
				SelectUpDown(clerk_v.Size() + 1);
				// The extra last row places no clerk, which clears the slot.
				if (enter)
				{
					PlaceClerk(GetClerkSlot(value1_), select_ < clerk_v.Size() ? ((Clerk)clerk_v.ElementAt(select_)).id_ : PlayerData.CLERK_ID_NONE);
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			else
			{
				//
				// 題だけのウィンドウ（決定か戻るで閉じる）
				//
				if (type_ == TYPE_CUSTOMER_LIST || type_ == TYPE_CUSTOMER_APART_LIST)
				{
					// タッチの矢印と同じく左右でページ送り
					int old = page_;
					// Left steps back with wrap: (page + 2) % 3 turns 0 into 2.
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) page_ = (page_ + 2) % 3;
					if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) page_ = (page_ + 1) % 3;
					// The list is rebuilt only when the page changed.
					if (old != page_) CreateCustomerList(page_);
				}
				if (enter || apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			return true;
		}

		//////////////////////////////////////////////////////////////
		// 上下で n 行を回る
		private void SelectUpDown(int n)
		{
			// n must be positive; up from row 0 with n = 3 wraps to row 2.
			if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) select_ = (select_ + 1) % n;
			else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) select_ = (select_ - 1 + n) % n;
		}

		//////////////////////////////////////////////////////////////
		// フロアの店員の枠（PlayerData.GetClerkIdFromFloor と同じ分け方）
		private static int GetClerkSlot(int floor)
		{
			// Floors 5 to 16 split into three slots of four floors; every other floor maps to slot
			// 3.
			if (floor >= 5 && floor <= 8) return 2;
			if (floor >= 9 && floor <= 12) return 1;
			if (floor >= 13 && floor <= 16) return 0;
			return 3;
		}

		// 店員の置かれている枠（いなければ -1）
		private int GetClerkSlotOf(int id)
		{
			// Returns the first slot holding this id.
			for (int i = 0; i < p_data.clerk_id.Length; i++)
			{
				if (p_data.clerk_id[i] == id) return i;
			}
			return -1;
		}

		//////////////////////////////////////////////////////////////
		// 枠に店員を置く。前の店員とほかの枠の同じ店員は外れて帰り、置いた店員はカーソルの所に立つ
		private void PlaceClerk(int slot, int id)
		{
			HumanManager hman = HumanManager.GetInstance();
			for (int i = 0; i < p_data.clerk_id.Length; i++)
			{
				// Clears the target slot and any other slot holding the same clerk; each removed
				// clerk leaves the map, so one clerk never holds two slots.
				if (p_data.clerk_id[i] == PlayerData.CLERK_ID_NONE || i != slot && p_data.clerk_id[i] != id) continue;
				// Clerk ids are row indexes into AppData.customer.
				hman.Leave(apdat_.customer[p_data.clerk_id[i]]);
				p_data.clerk_id[i] = PlayerData.CLERK_ID_NONE;
			}
			p_data.clerk_id[slot] = id;
			if (id == PlayerData.CLERK_ID_NONE) return;
			// The clerk appears on the cursor floor at the camera cursor's x.
			Vector3D pos = Map.GetInstance().GetScreenPosFromAddress(0, value1_, update_tmp1);
			pos.x = camera_.cursor_pos.x;
			hman.Appear(apdat_.customer[id], pos);
		}

		//////////////////////////////////////////////////////////////
		// 4つの条件がそろったか
		private bool IsMonthRankUp()
		{
			// Needs monthRankUp_flg set; true only when every condition is met.
			for (int i = 0; i < monthRankUp_flg.Length; i++)
			{
				if (!monthRankUp_flg[i]) return false;
			}
			return true;
		}

		//////////////////////////////////////////////////////////////
		// 選んだエリアの次のプロジェクトを始める（開発中は1つだけ）
		private bool StartAreaProject()
		{
			ApartArea area = apdat_.apart_area[select_];
			SetApartAreaProject_pp();
			// SetApartAreaProject_pp sets value1_; anything other than -1 shows a dialog naming
			// text_ as under development and starts nothing.
			if (value1_ != -1)
			{
				return Push(MakeDialog(LT("<0>を開発中です", text_)));
			}
			// An area with every task done changes nothing.
			if (area.task_index < area.task_data.Size())
			{
				area.task_state = 1;
				area.task_restCnt = GetTermCount((ApartProject2)area.task_data.ElementAt(area.task_index));
			}
			return true;
		}

		// 次のプロジェクトと期間（開発中・すべて完了）
		private string GetAreaProjectText(ApartArea area)
		{
			if (area.task_index >= area.task_data.Size()) return "すべて完了";
			ApartProject2 project = (ApartProject2)area.task_data.ElementAt(area.task_index);
			if (area.task_state == 1) return LT("<0> 開発中", project.name_);
			// Rounds the duration to the nearest whole week, halves rounding up.
			return project.name_ + " " + LT("約<0>週", (GetTermCount(project) + TestForm.WEEK_TIME / 2) / TestForm.WEEK_TIME);
		}

		// 開発にかかる時間（SetApartAreaProject_pp と同じ換算）
		private static int GetTermCount(ApartProject2 project)
		{
			// RateConvert gets develop_term_ with the range bounds 0..100 and 0..43200.
			return game_melrolix.GameUtil.RateConvert(project.develop_term_, 0, 100, 0, 43200, false);
		}

		//////////////////////////////////////////////////////////////
		// サービスを1つ売る（売値は買値の半分）
		private bool SellService()
		{
			// A cursor past the list end sells nothing.
			if (select_ < service_v.Size())
			{
				Service s = (Service)service_v.ElementAt(select_);
				p_data.item_numHave[s.id_]--;
				apdat_.SubMoney(-GetSellPrice(s));
				// The list is rebuilt before the dialog so counts are current when it closes.
				MakeServiceList();
				Push(MakeDialog(LT("<0>を売却しました!", s.name_)));
			}
			return true;
		}

		private static int GetSellPrice(Service s)
		{
			// Integer halving: a price of 15 sells for 7.
			return s.buy_price_ / 2;
		}

		//////////////////////////////////////////////////////////////
		// 振る舞いのないウィンドウの題
		private string GetPlainTitle()
		{
			// Exact types are matched first; the range checks below only see types not listed
			// here.
			switch (type_)
			{
				case TYPE_SKILL_BUY_SECRET: return "秘密の商品";
				case TYPE_SERVICE_DEVELOP: return "サービス開発";
				case TYPE_SERVICE_INTRODUCE:
				case TYPE_SERVICE_INTRODUCE2: return "サービス導入";
				case TYPE_SERVICE_ONOFF: return "サービスの導入・停止";
				case TYPE_SKILL_GET: return "サービス入手";
				case TYPE_SALE_RESULT: return "SALEの結果";
				case TYPE_CUSTOMER_LIST:
				case TYPE_CUSTOMER_APART_LIST: return "お客様一覧";
				case TYPE_CUSTOMER_REGULAR_INFO:
				case TYPE_CUSTOMER_REGULAR_INFO_DEPART: return "常連客の情報";
				case TYPE_CUSTOMER_ITIGEN_INFO:
				case TYPE_CUSTOMER_ITIGEN_INFO_DEPART: return "お客様の情報";
				case TYPE_AREA_ATTRACT: return "エリアの誘致";
				case TYPE_AREA_INVEST_INFO:
				case TYPE_AREA_INVEST_SALE: return "エリアへの投資";
				case TYPE_AREA_LVUP: return "エリアのレベルアップ";
				case TYPE_AREA_CONST_SELECT: return "エリアの開発";
				case TYPE_AREA_BATTLE:
				case TYPE_AREA_RIVAL_INFO: return "ライバル店";
				case TYPE_CLERK_MANAGER:
				case TYPE_CLERK_SELECT_INFO: return "店員";
				case TYPE_CLERK_INFO: return "店員の情報";
				case TYPE_ADVERTISE: return "宣伝";
				case TYPE_EVENT_DEPART_RANKUP: return "ランクアップ!!";
				case TYPE_EVENT_NEWREGULAR_BONUS: return "新しい常連客";
			}
			if (type_ >= TYPE_AREA_TOP && type_ < TYPE_AREA_INVEST_SALE) return "エリア";
			// Any unlisted type at or above TYPE_EVENT_PROJECT_BUSINESS is titled as an event.
			if (type_ >= TYPE_EVENT_PROJECT_BUSINESS) return "イベント";
			return "お知らせ";
		}

		//////////////////////////////////////////////////////////////
		// 題と文だけの窓
		private void DrawPlainWindow(Graphics g, string title, string text)
		{
			apdat_.DrawWindow(g, 200, 100, 0, title);
			apdat_.DrawBox(g, 30, 90, 210, 162);
			// Null or empty text leaves the box blank.
			if (text != null && text.Length > 0) TextLayout.Draw(g, text, 36, 96, 168, 60, SC_WINDOW_BLACK, 4, 0);
			GameView.AddTouch(2);
		}

		//////////////////////////////////////////////////////////////
		// ページ切り替え矢印（key 16:左右キー 17:上下キー）
		private void AddPageArrows(Graphics g, int y, int key)
		{
			// d steps 0 to 3 every 5 loops over 20, moving both arrows outward and back.
			int d = loopCounter_ % 20 / 5;
			GameView.AddTouch(g, 1, 120 - ARROW_WIDTH - 6 - d, y, apdat_.resCom2_.seb[11], 3, key);
			// The right arrow uses key + 2: left/right gives 16 and 18, up/down 17 and 19.
			GameView.AddTouch(g, 1, 120 + ARROW_WIDTH + 3 + d, y, apdat_.resCom2_.seb[11], 2, key + 2);
		}

		//////////////////////////////////////////////////////////////
		// 選べる行（選んでいれば下地と▶）。touch 0:選ぶ 1:選んで決定 2:ボタン
		private void DrawSelectRow(Graphics g, int x, int y, int w, int index, string text, int touch)
		{
			if (index == select_)
			{
				g.SetColor(SC_WINDOW_SELECT);
				g.FillRect(x, y - 2, w, 16);
			}
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString((index == select_ ? "▶" : "　") + text, x + 2, y);
			// Touch values set bit 131072 (0x20000) and carry the row index in the low bits.
			if (touch == 2) GameView.AddTouch(g, 2, x, y - 2, w, 16, 131072 | index);
			else GameView.AddTouch(g, 11, x, y - 2, w, 16, 131072 | index, touch == 1 ? TouchOption.Create().ExtendValues(0x10000 | 20) : null);
		}

		//////////////////////////////////////////////////////////////
		// 項目名と値（右寄せ）の1行
		private void DrawParamRow(Graphics g, int y, string name, string value)
		{
			g.SetColor(SC_WINDOW_BLUE);
			g.DrawString(name, 34, y);
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(value, 206, y, 4);
		}

		// 品質・話題・接客・ロマン・客単価
		private void DrawParams(Graphics g, int y, int[] param)
		{
			for (int i = 0; i < PARAM_NAMES.Length; i++)
			{
				// Index 4, the customer price, is shown as money.
				DrawParamRow(g, y + 18 * i, PARAM_NAMES[i], i == 4 ? YEN("万円", param[i]) : "" + param[i]);
			}
		}

		private void DrawTenantName(Graphics g, TenantData t, int y)
		{
			g.SetColor(SC_WINDOW_BLUE);
			// Level is stored from 0, so it is shown plus one.
			g.DrawString(t.model_.name_ + " Lv" + (t.tenant_lv + 1), 120, y, 2);
		}

		//////////////////////////////////////////////////////////////
		// 種類ごとの売上と支出（month が -1 なら1年分）と収支
		private void DrawReport(Graphics g, int y, int year, int month)
		{
			long plus = 0;
			long minus = 0;
			g.SetColor(SC_WINDOW_BLUE);
			g.DrawString("売上", 150, y, 4);
			g.DrawString("支出", 210, y, 4);
			for (int i = 0; i < REPORT_NAMES.Length; i++)
			{
				// Reset per row, so after the loop plus and minus hold the last row, the total
				// row, which the balance line uses.
				plus = 0;
				minus = 0;
				for (int m = 0; m < 12; m++)
				{
					// With a month given only that month is summed; -1 sums all twelve.
					if (month != -1 && m != month) continue;
					plus += p_data.player_income[year][i][m][0];
					minus += p_data.player_income[year][i][m][1];
				}
				int py = y + 18 + 16 * i;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(REPORT_NAMES[i], 30, py);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(YEN("万円", plus), 150, py, 4);
				g.DrawString(YEN("万円", minus), 210, py, 4);
			}
			// 合計の差し引き
			g.SetColor(plus - minus < 0 ? SC_BUILD_PRICE_RED : SC_WINDOW_BLACK);
			g.DrawString(LT("収支 <0>", YEN("万円", plus - minus)), 210, y + 18 + 16 * REPORT_NAMES.Length + 4, 4);
		}

		//////////////////////////////////////////////////////////////
		private string GetServiceName(TenantData t, int slot)
		{
			// -1 marks an empty slot.
			return t.service_id[slot] == -1 ? "なし" : apdat_.service[t.service_id[slot]].name_;
		}

		// 下の装備画面がサービス一覧で選んだサービス（まだ装備していない）
		private Service GetChangeService()
		{
			int n = formMan_.GetFormCount();
			// The form two from the top of the stack is the one under this window; its dialog
			// result holds the chosen service index.
			SubForm below = n >= 2 ? formMan_.GetForm(n - 2) as SubForm : null;
			// No form below, no dialog, or a negative result gives null.
			if (below == null || below.dialog_ == null || below.dialog_.result_ < 0) return null;
			return apdat_.service[below.dialog_.result_];
		}
	}
}
