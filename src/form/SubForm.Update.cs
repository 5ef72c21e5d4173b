/*
 * Runs one frame of a SubForm: it handles input and advances state for whichever screen the form
 * is showing, chosen by type_, and hands any type not matched here to Update2. Before the type
 * dispatch, every frame filters conflicting direction keys, honours a pending wait_ countdown,
 * plays a queued jingle and advances two shared effect objects. Screens share the fields select_,
 * page_, frame_, scrollValue_, value1_ and result_, and many follow one pattern: push a dialog or
 * child form into dialog_, then on a later frame read its result_ and set dialog_ back to null.
 * The return value is usually true, or the result of a Push or Pop call when a branch ends there.
 */
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
namespace form
{
	//****************************************************************
	//
	//   サブフォーム
	//
	//****************************************************************
	public partial class SubForm : MyFormBase
	{
		public override bool Update()
		{
			base.Update();
			err_method = "update()";
			//
			// 入力チェック
			//
			int dirKeyCount = 0;
			// Counts how many direction keys are held at once. If LEFT and UP are both down,
			// dirKeyCount is 2 and the whole key buffer is cleared, so no screen below sees
			// direction input that frame.
			if (canvas_.CheckKeyState(Canvas.KEY_LEFT))
			{
				dirKeyCount++;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_RIGHT))
			{
				dirKeyCount++;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_UP))
			{
				dirKeyCount++;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_DOWN))
			{
				dirKeyCount++;
			}
			if (dirKeyCount > 1)
			{
				canvas_.ClearKeyBuffer();
			}
			// The singleton is kept as formMan. Many branches pop through it, while others use the
			// form's own Push/Pop or the formMan_ field.
			FormManager formMan = FormManager.GetInstance();
			// Reset every frame, before any early return below.
			untilActiveHide_ = false;
			//
			// ウエイト処理
			//
			if (wait_ > 0)
			{
				// While a wait is pending, the form only redraws every form and counts down. With
				// wait_ = 3, the first two frames return here, and the third drops wait_ to 0 and
				// falls through to normal handling in that same frame.
				formMan_.DrawAllForms();
				wait_--;
				if (wait_ > 0)
				{
					return true;
				}
			}
			// Wraps the counter back to 0 instead of letting it pass int.MaxValue: MaxValue-1 plus
			// 1 gives MaxValue % MaxValue = 0.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			// A queued jingle (anything other than -1) is played once, and the reset to -1 below
			// stops it from repeating next frame.
			if (jingle_ != -1)
			{
				apdat_.PlayJingle(jingle_);
			}
			jingle_ = -1;
			// Both effect objects advance one frame each update, whatever the screen type.
			apdat_.resCom2_.seb[0].Frame();
			apdat_.resCom2_.seb[1].Frame();
			//
			// 選択メニュー
			//
			if (type_ == 1 || type_ == 17 || type_ == 2)
			{
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					// Down and up wrap around the list. With 3 buttons, UP from 0 gives (0 - 1 +
					// 3) % 3 = 2.
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// result_ is set to the chosen index before the pop. The back label pops
					// without touching result_, so it keeps whatever value it had before.
					result_ = select_;
					formMan.Pop();
					// Only type 17 opens the site, and only when its first entry is chosen.
					if (type_ == 17 && result_ == 0)
					{
						// ホームページを開く
						Canvas.OpenBrowser(AppData.SITE_URL);
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == 3)
			{
				//*******************************************************************
				//
				//   メニュー
				//
				//*******************************************************************
				frame2_ = (frame2_ + 1) % int.MaxValue;
				// The answer of a dialog pushed earlier is read once and the reference is cleared.
				// An answer of -1 closes every menu form.
				if (dialog_ != null)
				{
					int val_ = dialog_.result_;
					dialog_ = null;
					if (val_ == -1)
					{
						return apdat_.RemoveAllMenuForms();
					}
				}
				// Child menus open beside this one: 58 pixels to the right, and 22 pixels further
				// down per row. With select_ = 2 the child is placed at y_ + 44.
				int classX = 58;
				// FrameMenu returns null until an item is chosen; after that, element 0 is the
				// chosen item's id.
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 0)
					{
						// On the first visit, bit 2 of flg_eventAct is set and talk 50 is pushed
						// before SubForm(19), so the talk appears only once per save.
						p_data.ChSpecialModel();
						if (!BitUtil.Check(p_data.flg_eventAct, 1 << 2))
						{
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1 << 2);
							Push(MakeTalkForm(50, null));
						}
						Push(new SubForm(19));
					}
					else if (res == 1)
					{
						Push(new SubForm(TYPE_AREA_TOP2));
					}
					else
					{
						// Ids 2 to 5 return the Push result and leave the menu open. Ids 0 and 1,
						// and any id not matched, end at RemoveAllMenuForms below.
						if (res == 2)
						{
							return Push(new SubForm(5, x_ + classX, y_ + 22 * select_));
						}
						if (res == 3)
						{
							return Push(new SubForm(7, x_ + classX, y_ + 22 * select_));
						}
						if (res == 4)
						{
							return Push(new SubForm(8, x_ + classX, y_ + 22 * select_));
						}
						if (res == 5)
						{
							return Push(MakeShareWindow(0));
						}
					}
					return apdat_.RemoveAllMenuForms();
				}
				// Soft label 7 opens SubForm(12), the save screen handled in the type 12 branch
				// below.
				if (apdat_.IsPushSoftLabel(7))
				{
					return Push(new SubForm(12));
				}
			}
			else if (type_ == 4)
			{
				// When a dialog has answered, result 0 pops this form. Any other result keeps it.
				// Either way the dialog is cleared and the frame ends with false.
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] result = FrameMenu();
				if (result != null)
				{
					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 5)
			{
				// メニュー
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 1)
					{
						Push(new SubForm(TYPE_AREA_TOP));
					}
					else if (res == 6)
					{
						Push(new SubForm(TYPE_SKILL_BUY_TENANT));
					}
					else
					{
						if (res == 15)
						{
							// Item 15 chooses one of three screens: talk 95 when depart_lv is 5,
							// the rank-up form when flg_nextRankWatch is set, and talk 107
							// otherwise.
							if (p_data.depart_lv == 5)
							{
								return Push(MakeTalkForm(95, null));
							}
							if (p_data.flg_nextRankWatch)
							{
								return Push(new SubForm(TYPE_MONTH_RANKUP, 0));
							}
							return Push(MakeTalkForm(107, null));
						}
						if (res == 7)
						{
							Push(new SubForm(TYPE_CLERK_MANAGER));
						}
						else if (res == 8)
						{
							Push(new SubForm(TYPE_ADVERTISE));
						}
						else if (res == 9)
						{
							// Item 9 hands control to frmTest_ in state 5 with no tenant rectangle
							// (-1). It returns true without RemoveAllMenuForms, so the menu forms
							// are left as they are.
							apdat_.frmTest_.ChangeState(5);
							apdat_.frmTest_.SetPutTenantRect(-1);
							formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
							// The first time, bit 18 is set and the talk is pushed onto frmTest_
							// itself rather than onto this form.
							if (!BitUtil.Check(p_data.flg_eventAct, 1 << 18))
							{
								p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1 << 18);
								apdat_.frmTest_.Push(MakeTalkForm(TYPE_CLERK_SELECT_INFO, null));
							}
							// Clears bit 4 of flg_newMark once this item has been opened.
							p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark, 1 << 4);
							return true;
						}
					}
					// Ids 1, 6, 7 and 8 push their screen and then fall through to here, as does
					// any id not matched.
					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 6)
			{
				// メニュー
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 13)
					{
						Push(new SubForm(TYPE_TENANT_ALL));
					}
					else if (res == 14)
					{
						Push(new SubForm(TYPE_CUSTOMER_LIST));
					}
					// Only ids 13 and 14 open a screen; every result closes the menu forms.
					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 7)
			{
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 10)
					{
						Push(new SubForm(22));
					}
					else if (res == 11)
					{
						Push(new SubForm(TYPE_TENANT_INCOME));
					}
					else if (res == 12)
					{
						Push(new SubForm(TYPE_SPFLOOR_DICTIONARY));
					}
					else if (res == 13)
					{
						Push(new SubForm(TYPE_TENANT_ALL));
					}
					else if (res == 14)
					{
						Push(new SubForm(TYPE_CUSTOMER_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 8)
			{
				//*******************************************************************
				//
				//   メニュー
				//
				//*******************************************************************
				if (dialog_ != null)
				{
					// A dialog answered 0 with dialogId_ 99 opens the site and the menu carries
					// on. Any other dialog answered 0 removes every form through formMan_. Other
					// answers only clear dialog_.
					if (dialog_.result_ == 0)
					{
						if (dialog_.dialogId_ == 99)
						{
							dialog_ = null;
							Canvas.OpenBrowser(AppData.SITE_URL);
						}
						else
						{
							return formMan_.RemoveAllForms();
						}
					}
					dialog_ = null;
				}
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 16)
					{
						Push(new SubForm(12));
					}
					else if (res == 17)
					{
						Push(new SubForm(10));
					}
					else if (res == 18)
					{
						Push(new SubForm(11));
					}
					else if (res == 19)
					{
						// With Config.TRIAL_VERSION set, a talk form with fixed text is shown in
						// place of the RankForm.
						if (Config.TRIAL_VERSION)
						{
							// トライアル版としてダミーのダイアログを表示する
							return Push(MakeTalkForm(-1, "ハイスコアは<br>正式版でご利用頂けます!!", null));
						}
						// ハイスコア
						Push(new RankForm());
					}
					else if (res == 20)
					{
						// When GameDefines.B_NeedCallSDKQuit is set, quitting goes straight to
						// TalkingDataGA.DoSDKCallQuit and no confirmation dialog is shown.
						if (GameDefines.B_NeedCallSDKQuit)
						{
							TalkingDataGA.DoSDKCallQuit();
							return true;
						}
						// The confirmation is kept in dialog_, so its answer is handled at the top
						// of this branch on a later frame.
						dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
					return apdat_.RemoveAllMenuForms();
				}
				// This soft label opens GameDefines.URL_SITE, not the AppData.SITE_URL used
				// elsewhere in this method.
				if (apdat_.IsPushSoftLabel(19))
				{
					// ホームページを開く
					Canvas.OpenBrowser(GameDefines.URL_SITE);
					return true;
				}
			}
			else if (type_ == 18)
			{
				//*******************************************************************
				//
				//   セーブ&ロード メニュー
				//
				//*******************************************************************
				if (dialog_ != null)
				{
					// Only the overwrite or erase confirmations below set dialog_ here. Answering
					// 0 pops with result_ still 1 or 2, and any other answer keeps the menu open.
					if (dialog_.result_ == 0)
					{
						return Pop();
					}
					dialog_ = null;
				}
				int[] result = FrameMenu();
				if (result != null)
				{
					int res = result[0];
					if (res == 21)
					{
						// Item 21 pops at once with result_ 0. Items 22 and 23 store 1 or 2 in
						// result_ first and only pop after the dialog is confirmed.
						result_ = 0;
						return Pop();
					}
					if (res == 22)
					{
						// 「今のセーブデータは上書きされます．」
						result_ = 1;
						dialog_ = MakeDialog(LT("今のセーブデータに<br>上書きされます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
					if (res == 23)
					{
						// 「今のセーブデータは消えてしまいます」
						result_ = 2;
						dialog_ = MakeDialog(LT("今のセーブデータは<br>消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
				}
			}
			else if (type_ == 0)
			{
				//
				// 更新
				//
				textLay_.Frame();
				//
				// 入力
				//
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// The first press while text is still revealing calls Flush to show it all;
					// the next press turns the page.
					if (textLay_.IsEnd())
					{
						// 次をめくる
						textIdx_++;
						if (textIdx_ < textAry_.Length)
						{
							textLay_.SetText(textAry_[textIdx_]);
						}
						else
						{
							// When the pages run out, nextIndex_ -1 closes the form. Any other
							// value loads AppData.talks_[nextIndex_] as the next block.
							if (nextIndex_ == -1)
							{
								return Pop();
							}
							string str = AppData.talks_[nextIndex_];
							//
							// talkArg_ check
							//
							if (talkArg_ != null)
							{
								// Placeholders in the entry are filled from talkArg_ before the
								// entry is split.
								str = StringUtil.Replace(str, talkArg_);
							}
							//
							// parse
							//
							string[] args = StringUtil.Split(str, "\t");
							nextIndex_ = JInteger.ParseInt(args[1]);
							textAry_ = new string[args.Length - 2];
							JSystem.Arraycopy(args, 2, textAry_, 0, args.Length - 2);
							//
							textIdx_ = 0;
							textLay_.SetText(textAry_[textIdx_]);
						}
					}
					else
					{
						textLay_.Flush();
					}
				}
				GameView.AddTouch(2);
			}
			else if (type_ == 9)
			{
				//*************************************************************************
				//
				//   イベント
				//
				//*************************************************************************
				page_ = 0;
				// page_ is set to 0 every frame before this read, so event_ always comes from
				// eventIds_[0]. The later page_++ is used only to choose what SetEvent gets.
				int event_ = eventIds_[page_];
				// Fixed timeline: on frame 0 the BGM is lowered for sound 7, on frame 3 sound 7 or
				// 0 plays depending on event_, and on frame 60 the volume is restored.
				if (frame_ == 0)
				{
					apdat_.PriPlaySe_downBgmVolume(7);
				}
				if (frame_ == 3)
				{
					if (event_ == 0)
					{
						apdat_.PlaySe(7);
					}
					else
					{
						apdat_.PlaySe(0);
					}
				}
				if (frame_ == 60)
				{
					apdat_.SetBgmVolume();
				}
				frame_++;
				if (event_ == 0)
				{
					// Only event 0 runs the four Update_miniC animations.
					for (int i = 0; i < 4; i++)
					{
						Update_miniC(i);
					}
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// Pressing before frame 60 skips ahead. For example, a press at frame_ 10 sets
					// it to 60, the next frame hits the volume restore at 60, and after that
					// presses advance the page.
					if (frame_ < 60)
					{
						frame_ = 60;
					}
					else if (frame_ >= 60)
					{
						// 次へ
						page_++;
						if (page_ < eventIds_.Length)
						{
							try
							{
								// If SetEvent throws, the error is logged when Config.PRINT is set
								// and the form closes.
								SetEvent(page_);
							}
							catch (System.Exception e)
							{
								if (Config.PRINT)
								{
									Log.Info(e);
								}
								return Pop();
							}
						}
						else
						{
							return Pop();
						}
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// Leaving early also restores the BGM volume, which the frame 60 step would
					// otherwise do.
					apdat_.SetBgmVolume();
					formMan.Pop();
				}
				GameView.AddTouch(2);
			}
			else if (type_ == 10)
			{
				//
				// オプション
				//
				frame_ = (frame_ + 1) % 20;
				// input
				// 前絵ボタン
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Options wrap left and right. For languages other than ja-JP and en-US the
					// currency entry is skipped by stepping one more in the same direction.
					select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
					if (Language.GetLanguageCode() != "ja-JP" && Language.GetLanguageCode() != "en-US" && select_ == CONFIG_CURRENCY)
					{
						select_--;
					}
				}
				// 次へボタン
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
					if (Language.GetLanguageCode() != "ja-JP" && Language.GetLanguageCode() != "en-US" && select_ == CONFIG_CURRENCY)
					{
						select_++;
					}
				}
				// The stored value is turned into a display value before editing. Reversed options
				// swap 0 and 1, and orientation maps -1 to 0 and any other value to 1.
				int val_ = GetTouchValue(CONFIG_VALUES[select_], 0);
				if (CONFIG_VALUE_REVERSE[select_])
				{
					val_ = (val_ + 1) % 2;
				}
				if (select_ == CONFIG_ORIENTATION)
				{
					if (val_ == -1)
					{
						val_ = 0;
					}
					else
					{
						val_ = 1;
					}
				}
				//
				int oldval_ = val_;
				//
				if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints[11] != 0)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						// Values wrap within CONFIG_VALUE_MAX. With a maximum of 3, UP from 0
						// gives 2.
						val_ = (val_ - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						val_ = (val_ + 1) % CONFIG_VALUE_MAX[select_];
					}
				}
				// Only a changed value is written back, after it is turned back into stored form.
				// Reversed options flip again, and orientation 0 becomes -1 while 1 becomes the
				// app's current orientation.
				if (oldval_ != val_)
				{
					if (CONFIG_VALUE_REVERSE[select_])
					{
						val_ = (val_ + 1) % 2;
					}
					if (select_ == CONFIG_ORIENTATION)
					{
						if (val_ == 0)
						{
							val_ = -1;
						}
						else
						{
							val_ = app_.GetOrientation();
						}
					}
					SetTouchValue(CONFIG_VALUES[select_], val_);
				}
				//
				// 出る
				//
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// A failed system save is only logged; the form still closes.
					try
					{
						apdat_.SaveSystem();
					}
					catch (System.Exception e)
					{
						if (Config.PRINT)
						{
							Log.Info(e);
						}
					}
					return Pop();
				}
			}
			else if (type_ == 11)
			{
				//
				// マニュアル
				//
				frame_ = (frame_ + 1) % int.MaxValue;
				frame2_ = (frame2_ + 1) % MANUAL_TIME;
				// The bus sprite moves 21 pixels a frame. Once it passes MANUAL_DIS it is pulled
				// back by that distance and frame2_ restarts, so a position of MANUAL_DIS + 5
				// becomes 5.
				manual_bus_px += 21;
				if (manual_bus_px > MANUAL_DIS)
				{
					frame2_ = 0;
					manual_bus_px -= MANUAL_DIS;
				}
				int oldPage_ = page_;
				// Enter and DOWN both turn to the next page, wrapping from the last page to the
				// first.
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					page_ = (page_ + 1) % apdat_.manualTexts_.Length;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
				}
				// マニュアルテキスト更新
				if (oldPage_ != page_)
				{
					// On a page change the text is set and then flushed, so it appears in full at
					// once.
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}
				// This check also takes Enter, so the same Enter press that turns the page can
				// also close the manual.
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK, Canvas.KEY_ENTER))
				{
					return Pop();
				}
			}
			else if (type_ == 12)
			{
				//*******************************************************************
				//
				//   save & load
				//
				//*******************************************************************
				if (saveState_ == 0)
				{
					// State 0 only moves to state 1, so the save runs on the second frame, not the
					// first.
					saveState_ = 1;
				}
				else if (saveState_ == 1)
				{
					try
					{
						// Both saves, SaveGame() and SaveGame(true), run inside one try. If either
						// throws, the failure text is shown, and state 2 is reached in both cases.
						apdat_.SaveGame();
						apdat_.SaveGame(true);
						text_ = "ゲームセーブ完了";
					}
					catch (System.Exception e)
					{
						if (Config.PRINT)
						{
							Log.Info(e);
						}
						text_ = "セーブに失敗しました";
					}
					saveState_ = 2;
				}
				else if (saveState_ == 2 && apdat_.IsPushSoftLabel(AppData.SLABEL_BACK, Canvas.KEY_ENTER))
				{
					return Pop();
				}
			}
			else if (type_ == 13)
			{
				//
				// ヘルプ
				//
				frame_ = (frame_ + 1) % 20;
				// input
				// 前絵ボタン
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}
				// 次へボタン
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					// Adding pagesNum_ before the modulo has no effect here. With 4 pages, page 3
					// gives (3 + 1 + 4) % 4 = 0.
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}
				// ページ送り
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// Enter moves forward one page at a time and closes the form after the last
					// page, without wrapping.
					page_++;
					// １枚ずつしかめくらない。
					if (page_ >= pagesNum_)
					{
						return Pop();
					}
				}
				// 出る
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
			}
			else if (type_ == 14)
			{
				//*************************************************************************
				//
				//   ウエイト
				//
				//*************************************************************************
				value1_--;
				// A countdown form: with value1_ = 3 it closes on the third update.
				if (value1_ <= 0)
				{
					return Pop();
				}
			}
			else if (type_ == 15)
			{
				Update_clearPoint();
			}
			else if (type_ == 19)
			{
				//*******************************************************************
				//
				//   建設一覧
				//
				//*******************************************************************
				formMan_.DrawAllForms();
				const int NUM = 3;
				// Input is ignored for the first NUM frames.
				if (frame_ >= NUM)
				{
					// len is the highest selectable index: at least 4, or the item count minus 1
					// if that is larger. Indices past the end of a short list can be selected,
					// which is why Enter checks select_ against the list length.
					int len = 4;
					if (buildList_[buildCategory_].Length - 1 > len)
					{
						len = buildList_[buildCategory_].Length - 1;
					}
					// カテゴリ変更には上下キー、項目の切り替えには左右キーを使います
					int cat_d = 0;
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						select_--;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						select_++;
					}
					if (select_ == -1)
					{
						// Wrapping left from 0 goes to len. The scroll is reset to 0 first (len %
						// len), and the visibility check below then moves it to len - 4.
						select_ = len;
						scrollValue_ = select_ % len;
					}
					else if (select_ == len + 1)
					{
						select_ = 0;
						scrollValue_ = 0;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						cat_d = -1;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						cat_d = +1;
					}
					if (cat_d != 0)
					{
						// カテゴリ切り替え
						buildCategory_ = (buildCategory_ + cat_d + 3) % 3;
						// スケールバー更新・選択肢の更新
						scrollMaximum_ = buildList_[buildCategory_].Length - 1;
						scrollValue_ = 0;
						select_ = 0;
						if (buildCategory_ == 2 && !BitUtil.Check(p_data.flg_eventAct, 1 << 16))
						{
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1 << 16);
							Push(MakeTalkForm(65, null));
						}
					}
					// 表示数
					int d = 5;
					// Keeps the cursor within the five visible rows. With select_ 6 and
					// scrollValue_ 0, the scroll becomes 2, showing rows 2 to 6.
					int i = select_;
					if (i >= scrollValue_ + d)
					{
						scrollValue_ = i - (d - 1);
					}
					if (i < scrollValue_)
					{
						scrollValue_ = i;
					}
					// 決定
					if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) && select_ < buildList_[buildCategory_].Length)
					{
						int[] array = buildList_[buildCategory_][select_];
						// Entry kinds: -1 starts destruct mode, -2 starts tenant move mode, and
						// anything else builds the chip model at index array[1].
						if (array[0] == -1)
						{
							// 撤去モード
							if (apdat_.frmTest_.DestructMode())
							{
								return formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
							}
						}
						else if (array[0] == -2)
						{
							// Moving a tenant needs at least 50 in lngs[0]. This branch only
							// checks the amount and does not subtract it.
							int NEED_MONEY = 50;
							if (NEED_MONEY > apdat_.save_.lngs[0])
							{
								return Push(MakeDialog("資金が足りません"));
							}
							if (apdat_.frmTest_.TenantMoveMode())
							{
								formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
								if (!BitUtil.Check(p_data.flg_eventAct2, 1 << 24))
								{
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, 1 << 24);
									// テナント移動の説明
									apdat_.frmTest_.Push(MakeTalkForm(126, null));
								}
							}
						}
						else
						{
							data_melrolix.ChipModel model = apdat_.chipModels_K_[array[1]];
							int cost = model.build_cost_;
							// A model whose cost is 0 or less skips the money check.
							if (cost > 0 && cost > apdat_.save_.lngs[0])
							{
								return Push(MakeDialog("資金が足りません"));
							}
							// BuildMode can refuse, and in that case the list stays open. On
							// success the view moves to frmTest_, camera mode 5 is set, and the
							// tutorial for the model's kind is pushed onto frmTest_ the first
							// time.
							if (apdat_.frmTest_.BuildMode(array[1]))
							{
								apdat_.frmTest_.SetPutTenantRect(model.id_);
								apdat_.frmTest_.buildEffectWait_ = 0;
								formMan_.ChangeCurrentForm(apdat_.frmTest_, false);
								game_melrolix.Camera camera_ = game_melrolix.Camera.GetInstance();
								camera_.camera_mode = 5;
								camera_.scope_obj = null;
								if (model.category_ == 0 && model.kind_ == 5)
								{
									if (!BitUtil.Check(p_data.flg_eventAct, 1 << 4))
									{
										p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1 << 4);
										apdat_.frmTest_.Push(MakeTalkForm(52, null));
									}
								}
								else if (model.category_ == 0 && (model.type_ == 2 || model.type_ == 3))
								{
									if (!BitUtil.Check(p_data.flg_eventAct, 1 << 3))
									{
										p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1 << 3);
										apdat_.frmTest_.Push(MakeTalkForm(51, null));
									}
								}
								else if (model.category_ == 2 && !BitUtil.Check(p_data.flg_eventAct, data_melrolix.PlayerData.EVENT_ACT_INIT_BUILDSPECIAL))
								{
									p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, data_melrolix.PlayerData.EVENT_ACT_INIT_BUILDSPECIAL);
									apdat_.frmTest_.Push(MakeTalkForm(53, null));
								}
								return true;
							}
						}
					}
				}
				if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(52) && select_ < buildList_[buildCategory_].Length)
				{
					// 確認画面
					int[] array = buildList_[buildCategory_][select_];
					// Soft label 52 shows info only for regular build entries whose model.type_ is
					// 0.
					if (array[0] != -1 && array[0] != -2)
					{
						data_melrolix.ChipModel model = apdat_.chipModels_K_[array[1]];
						if (model.type_ == 0)
						{
							return Push(new SubForm(TYPE_TENANT_INFO_BUILD, model.id_));
						}
					}
				}
			}
			else if (type_ == 20)
			{
				return true;
			}
			else if (type_ == 21)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					// A two-choice toggle: UP and DOWN both flip select_ between 0 and 1.
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					result_ = select_;
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == 22)
			{
				//*******************************************************************
				//
				//   スコア
				//
				//*******************************************************************
				const int SIZE = 3;
				int oldPage_ = page_;
				frame_++;
				// 左
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Three pages, wrapping left and right. Switching page resets select_.
					page_ = (page_ - 1 + SIZE) % SIZE;
				}
				// 右
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					page_ = (page_ + 1) % SIZE;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) || canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = 0;
				}
				// Only page 2 uses UP and DOWN, which step value1_ through 0 to 11. Wrapping past
				// either end flips select_, so UP at 0 gives 11 and toggles select_.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP) && page_ == 2)
				{
					value1_--;
					if (value1_ < 0)
					{
						value1_ = 12 - 1;
						select_ = (select_ + 1) % 2;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && page_ == 2)
				{
					value1_++;
					if (value1_ > 12 - 1)
					{
						value1_ = 0;
						select_ = (select_ - 1 + 2) % 2;
					}
				}
				if (apdat_.IsPushSoftLabel(44))
				{
					// 切り替え
					select_ = (select_ + 1) % 2;
				}
				// The soft labels are rebuilt only when the page changes. Page 2 gets the toggle
				// label 44, and the other pages get the labels set for this type.
				if (oldPage_ != page_)
				{
					if (page_ == 2)
					{
						SetSoftLabel(AppData.softLabels_[44], GetRightSoftLabel(), null, null);
					}
					else
					{
						int key_ = softLabels_[type_][0];
						int val_ = softLabels_[type_][1];
						SetSoftLabel(AppData.softLabels_[key_], AppData.softLabels_[val_], null, null);
					}
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == 23 || type_ == TYPE_DEPART_POLICY_RANKUP)
			{
				return true;
			}
			else if (type_ == TYPE_DEPART_POLICY_EVENT_T)
			{
				// Same timeline as the event screen, but 40 frames long, with sound 1.
				if (frame_ == 0)
				{
					apdat_.PriPlaySe_downBgmVolume(1);
				}
				if (frame_ == 3)
				{
					apdat_.PlaySe(1);
				}
				if (frame_ == 40)
				{
					apdat_.SetBgmVolume();
				}
				frame_++;
				for (int i = 0; i < 4; i++)
				{
					Update_miniC(i);
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					if (frame_ < 40)
					{
						frame_ = 40;
					}
					else if (frame_ >= 40)
					{
						// After the timeline ends, Enter records the tenant model value1_ as
						// discovered before closing.
						p_data.DiscoverTenant(apdat_.chipModels_K_[value1_]);
						formMan.Pop();
					}
				}
			}
			else if (type_ == 26)
			{
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_SPFLOOR_DICTIONARY || type_ == TYPE_SPFLOOR_DICTIONARY_TBUY)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				if (type_ == TYPE_SPFLOOR_DICTIONARY)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						// The plain dictionary pages with UP and DOWN. The TBUY variant below
						// instead pins page_ to the floor whose id_ is value1_, falling back to
						// page 0 if no floor matches.
						page_ = (page_ + 1) % spFloor_v.Size();
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						page_ = (page_ - 1 + spFloor_v.Size()) % spFloor_v.Size();
					}
				}
				else
				{
					int floorIndex = 0;
					for (int i = 0; i < spFloor_v.Size(); i++)
					{
						data_melrolix.SpFloor floor = (data_melrolix.SpFloor)spFloor_v.ElementAt(i);
						if (floor.id_ == value1_)
						{
							floorIndex = i;
							break;
						}
					}
					page_ = floorIndex;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_INFO)
			{
				//*******************************************************************
				//
				//   テナント情報
				//
				//*******************************************************************
				int oldPage_ = page_;
				frame_++;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					page_ = (page_ - 1 + 3) % 3;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					page_ = (page_ + 1) % 3;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) || canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = 0;
				}
				// Unlike the score screen, UP and DOWN work on every page here, and select_ wraps
				// over three values.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					value1_--;
					if (value1_ < 0)
					{
						value1_ = 12 - 1;
						select_ = (select_ + 1) % 3;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					value1_++;
					if (value1_ > 12 - 1)
					{
						value1_ = 0;
						select_ = (select_ - 1 + 3) % 3;
					}
				}
				if (apdat_.IsPushSoftLabel(44))
				{
					// 切り替え
					select_ = (select_ + 1) % 3;
				}
				if (oldPage_ != page_)
				{
					if (page_ == 2)
					{
						SetSoftLabel(AppData.softLabels_[44], GetRightSoftLabel(), null, null);
					}
					else
					{
						int key_ = softLabels_[type_][0];
						int val_ = softLabels_[type_][1];
						SetSoftLabel(AppData.softLabels_[key_], AppData.softLabels_[val_], null, null);
					}
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// On pages 0 and 1, Enter opens service equipping, or a dialog when the tenant
					// has no equip slots.
					if (page_ != 2)
					{
						if (tenant.tenantData.num_serviceEquip == 0)
						{
							return Push(MakeDialog("装備できません"));
						}
						return Push(new SubForm(TYPE_SKILL_EQUIP));
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_INFO_2)
			{
				//*******************************************************************
				//
				//   テナント情報
				//
				//*******************************************************************
				int numPages = (tBonusInfo_v.Size() - 1) / 6 + 1 + 2;
				int oldPage_ = page_;
				frame_++;
				// 左
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					page_ = (page_ - 1 + numPages) % numPages;
				}
				// 右
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					page_ = (page_ + 1) % numPages;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) || canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = 0;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP) && page_ == numPages - 1)
				{
					value1_--;
					if (value1_ < 0)
					{
						value1_ = 12 - 1;
						select_ = (select_ + 1) % 2;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && page_ == numPages - 1)
				{
					value1_++;
					if (value1_ > 12 - 1)
					{
						value1_ = 0;
						select_ = (select_ - 1 + 2) % 2;
					}
				}
				if (apdat_.IsPushSoftLabel(44))
				{
					// 切り替え
					select_ = (select_ + 1) % 2;
				}
				if (oldPage_ != page_)
				{
					if (page_ == numPages - 1)
					{
						SetSoftLabel(AppData.softLabels_[44], GetRightSoftLabel(), null, null);
					}
					else
					{
						int key_ = softLabels_[type_][0];
						int val_ = softLabels_[type_][1];
						SetSoftLabel(AppData.softLabels_[key_], AppData.softLabels_[val_], null, null);
					}
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					if (page_ == 0)
					{
						if (tenant.tenantData.num_serviceEquip == 0)
						{
							return Push(MakeDialog("サービスを導入できません"));
						}
						return Push(new SubForm(TYPE_SERVICE_ONOFF));
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_INFO_BUILD)
			{
				frame_++;
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_ALL)
			{
				//*******************************************************************
				//
				//   テナント一覧
				//
				//*******************************************************************
				frame_ = (frame_ + 1) % int.MaxValue;
				// 表示数
				int d_ = 8;
				// Eight rows are visible. len_ is at least 7, or the tenant count minus 1 if that
				// is larger.
				int len_ = d_ - 1;
				if (tenant_v.Size() - 1 > len_)
				{
					len_ = tenant_v.Size() - 1;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_--;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_++;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					// page_ cycles through 7 values with UP and DOWN, independent of the cursor.
					page_ = (page_ - 1 + 7) % 7;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					page_ = (page_ + 1) % 7;
				}
				if (select_ == -1)
				{
					// Here the scroll is computed before select_ is reset, so -1 % len_ gives -1.
					// With len_ 7, the visibility check then moves it to 0.
					scrollValue_ = select_ % len_;
					select_ = len_;
				}
				else if (select_ == len_ + 1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				int i = select_;
				if (i >= scrollValue_ + d_)
				{
					scrollValue_ = i - (d_ - 1);
				}
				if (i < scrollValue_)
				{
					scrollValue_ = i;
				}
				// 決定
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					if (select_ < tenant_v.Size())
					{
						// 選んだテナントにカメラを合わせる
						data_melrolix.TenantData tenantData = (data_melrolix.TenantData)tenant_v.ElementAt(select_);
						// The camera target is the tenant's screen position, moved right by 16
						// pixels per unit of size_yoko[0] and down by 32.
						game_melrolix.Vector3D pos = game_melrolix.Map.GetInstance().GetScreenPosFromAddress(tenantData.parent.house_number, tenantData.parent.floor, update_tmp1);
						pos.x = pos.x + 16 * tenantData.parent.size_yoko[0];
						pos.y = pos.y + 32f;
						game_melrolix.Camera.GetInstance().SetAutoFocusMode(pos);
						formMan.Pop();
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_INCOME)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					page_ = (page_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					page_ = (page_ + 1) % 2;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					formMan.Pop();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_TENANT_LVUP)
			{
				//*************************************************************************
				//
				//   テナントレベルアップ
				//
				//*************************************************************************
				data_melrolix.TenantData tenarEx = tenant.tenantData;
				if (frame_ == 0)
				{
					apdat_.PriPlaySe_downBgmVolume(1);
				}
				if (frame_ == 3)
				{
					apdat_.PlaySe(1);
				}
				// The animation follows equipChange_animeTime: index 0 to 1 is the jump phase, and
				// index 4 is where the BGM is restored and input may close the form.
				if (tempAnime_cnt == equipChange_animeTime[4])
				{
					apdat_.SetBgmVolume();
				}
				frame_++;
				tempAnime_cnt = (tempAnime_cnt + 1) % int.MaxValue;
				if (tempAnime_cnt >= equipChange_animeTime[0] && tempAnime_cnt < equipChange_animeTime[1])
				{
					tempAnime_jampObj.Update();
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// The first Enter jumps to the end of the animation. A later one closes the
					// form and, if the tenant has unspent bonus points (tenant_bonusParam[5] > 0),
					// opens the bonus screen for the same tenant.
					if (tempAnime_cnt < equipChange_animeTime[4])
					{
						tempAnime_cnt = equipChange_animeTime[4];
					}
					else
					{
						formMan.Pop();
						if (tenarEx.tenant_bonusParam[5] > 0)
						{
							SubForm sf = new SubForm(TYPE_TENANT_BONUS, temp_model.id_);
							sf.tenant = tenant;
							return Push(sf);
						}
					}
				}
			}
			else if (type_ == TYPE_TENANT_BONUS)
			{
				//
				// ボーナスポイント振り分け
				//
				frame_ = (frame_ + 1) % int.MaxValue;
				data_melrolix.TenantData tenarEx = tenant.tenantData;
				if (dialog_ != null)
				{
					// Answering 0 to the leftover-points dialog applies the allocation just as the
					// direct path below does. Any other answer returns to editing.
					if (dialog_.result_ == 0)
					{
						tenarEx.tenant_bonusParam[0] += temp_paramArray[0];
						tenarEx.tenant_bonusParam[1] += temp_paramArray[1];
						tenarEx.tenant_bonusParam[4] += temp_paramArray[4];
						tenarEx.tenant_bonusParam[5] = temp_paramArray[5];
						for (int i = 0; i < p_data.tenantData_v.Size(); i++)
						{
							data_melrolix.TenantData tenar = (data_melrolix.TenantData)p_data.tenantData_v.ElementAt(i);
							if (tenar.parent.chip_tenant.id_ != temp_model.id_)
							{
								continue;
							}
							tenar.SetParamData();
						}
						dialog_ = null;
						return Pop();
					}
					dialog_ = null;
				}
				int[] cnt = GetTenantParamLv(tenarEx, tenarEx.tenant_lv);
				// One extra cursor slot past the elements serves as the confirm position.
				int TBONUS_ELEMENT_ID_LEN = TBONUS_ELEMENT_ID.Length + 1;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_ = (select_ - 1 + TBONUS_ELEMENT_ID_LEN) % TBONUS_ELEMENT_ID_LEN;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = (select_ + 1) % TBONUS_ELEMENT_ID_LEN;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP) && select_ != TBONUS_ELEMENT_ID_LEN - 1)
				{
					// temp_paramArray[5] is the pool of unspent points. UP moves a point from the
					// selected element back into the pool, and DOWN spends one from the pool. With
					// cnt 997, one point already added and a pool of 3, DOWN gives 998; the next
					// DOWN is refused because 999 is not below 999.
					int index = TBONUS_ELEMENT_ID[select_];
					if (temp_paramArray[index] > 0)
					{
						temp_paramArray[index]--;
						temp_paramArray[5]++;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && select_ != TBONUS_ELEMENT_ID_LEN - 1)
				{
					int index = TBONUS_ELEMENT_ID[select_];
					if (temp_paramArray[5] > 0 && cnt[index] + temp_paramArray[index] < 999)
					{
						temp_paramArray[index]++;
						temp_paramArray[5]--;
					}
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// Enter on an element moves the cursor to the confirm slot. Enter on the
					// confirm slot asks first if points are still unspent, otherwise it applies
					// them.
					if (select_ != TBONUS_ELEMENT_ID_LEN - 1)
					{
						select_ = TBONUS_ELEMENT_ID_LEN - 1;
					}
					else
					{
						if (temp_paramArray[5] > 0)
						{
							dialog_ = MakeDialog("ﾎﾞｰﾅｽﾎﾟｲﾝﾄがまだありますが\nよろしいですか", BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
						// Only elements 0, 1 and 4 are added. Slot 5 is overwritten with the
						// remaining pool, and every tenant built from the same chip model then
						// recomputes its parameters.
						tenarEx.tenant_bonusParam[0] += temp_paramArray[0];
						tenarEx.tenant_bonusParam[1] += temp_paramArray[1];
						tenarEx.tenant_bonusParam[4] += temp_paramArray[4];
						tenarEx.tenant_bonusParam[5] = temp_paramArray[5];
						for (int i = 0; i < p_data.tenantData_v.Size(); i++)
						{
							data_melrolix.TenantData tenar = (data_melrolix.TenantData)p_data.tenantData_v.ElementAt(i);
							if (tenar.parent.chip_tenant.id_ != temp_model.id_)
							{
								continue;
							}
							tenar.SetParamData();
						}
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_SKILL_ALL)
			{
				//
				// 設備一覧
				//
				// 表示数
				int dispNum = 6;
				int maxIndex = dispNum - 1;
				if (service_v.Size() - 1 > maxIndex)
				{
					maxIndex = service_v.Size() - 1;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_--;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_++;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					// DOWN jumps one screen and is pulled back until the scroll stops at
					// endScroll. With 10 services (maxIndex 9, endScroll 3), select 1 and scroll 0
					// first become 7 and 6, then 4 and 3.
					int endScroll = maxIndex - (dispNum - 1);
					select_ += dispNum;
					scrollValue_ += dispNum;
					while (scrollValue_ > endScroll)
					{
						select_--;
						scrollValue_--;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ -= dispNum;
					scrollValue_ -= dispNum;
					while (scrollValue_ < 0)
					{
						select_++;
						scrollValue_++;
					}
				}
				if (select_ == -1)
				{
					select_ = maxIndex;
					scrollValue_ = select_ % maxIndex;
				}
				else if (select_ == maxIndex + 1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				int i = select_;
				if (i >= scrollValue_ + dispNum)
				{
					scrollValue_ = i - (dispNum - 1);
				}
				if (i < scrollValue_)
				{
					scrollValue_ = i;
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					if (select_ < service_v.Size())
					{
						data_melrolix.Service tempService = (data_melrolix.Service)service_v.ElementAt(select_);
						// Only services the player owns can be chosen. result_ carries the service
						// id back to the equip screen that pushed this form.
						if (p_data.item_numHave[tempService.id_] > 0)
						{
							result_ = tempService.id_;
							formMan.Pop();
							service_change = tempService;
							Push(new SubForm(TYPE_SKILL_EQUIPCHANGE));
						}
					}
				}
				else if (apdat_.IsPushSoftLabel(51))
				{
					if (select_ < service_v.Size())
					{
						data_melrolix.Service ser = (data_melrolix.Service)service_v.ElementAt(select_);
						return formMan.Push(MakeDialog(ser.explain_));
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_SKILL_EQUIP)
			{
				//*******************************************************************
				//
				//   サービス装備
				//
				//*******************************************************************
				data_melrolix.TenantData tenarEx = tenant.tenantData;
				if (dialog_ != null)
				{
					// dialog_ here is the service list pushed below. Its result_ is a service id,
					// or -1 when nothing was chosen.
					int ans = dialog_.result_;
					dialog_ = null;
					if (ans != -1)
					{
						// The old service goes back into the inventory before the new one is taken
						// out, and the tenant and department stats are then recomputed.
						int oldEquip = tenarEx.service_id[select_];
						if (oldEquip != -1)
						{
							p_data.item_numHave[oldEquip]++;
						}
						tenarEx.service_id[select_] = -1;
						p_data.item_numHave[ans]--;
						tenarEx.service_id[select_] = ans;
						// パラメータ算出
						tenant.tenantData.SetParamData();
						p_data.SetDepartData();
					}
				}
				// Slots are laid out as two rows of five (0 to 4 and 5 to 9), and left and right
				// wrap within a row. With 7 slots, LEFT from 5 wraps to 6, and RIGHT from 6 wraps
				// to 5.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_ = select_ - 1;
					if (select_ == -1)
					{
						select_ = tenarEx.num_serviceEquip - 1;
						if (select_ >= 5)
						{
							select_ = 4;
						}
					}
					else if (select_ == 4)
					{
						select_ = tenarEx.num_serviceEquip - 1;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = select_ + 1;
					if (select_ == tenarEx.num_serviceEquip)
					{
						if (select_ - 1 <= 4)
						{
							select_ = 0;
						}
						else
						{
							select_ = 5;
						}
					}
					else if (select_ == 5)
					{
						select_ = 0;
					}
				}
				if (tenant.tenantData.num_serviceEquip > 5)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						// 5つ隣の列に移る
						select_ = (select_ - 5 + 10) % 10;
						if (select_ > tenant.tenantData.num_serviceEquip - 1)
						{
							select_ = tenant.tenantData.num_serviceEquip - 1;
						}
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						// 5つ隣の列に移る
						select_ = (select_ + 5) % 10;
						if (select_ > tenant.tenantData.num_serviceEquip - 1)
						{
							select_ = tenant.tenantData.num_serviceEquip - 1;
						}
					}
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					int addEquip = tenarEx.service_id[select_];
					if (addEquip == -1)
					{
						serviceSelect_equip = null;
					}
					else
					{
						serviceSelect_equip = apdat_.service[addEquip];
					}
					// The list form is kept in dialog_, so its result is applied at the top of
					// this branch once it closes.
					dialog_ = new SubForm(TYPE_SKILL_ALL);
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(50))
				{
					// 外す
					int oldEquip = tenarEx.service_id[select_];
					if (oldEquip != -1)
					{
						// 元に戻す
						p_data.item_numHave[oldEquip]++;
					}
					tenarEx.service_id[select_] = -1;
					// パラメータ算出
					tenant.tenantData.SetParamData();
					p_data.SetDepartData();
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else if (type_ == TYPE_SKILL_EQUIPCHANGE)
			{
				//
				// サービス切り替え
				//
				frame_++;
				tempAnime_cnt = (tempAnime_cnt + 1) % int.MaxValue;
				if (tempAnime_cnt >= equipChange_animeTime[0] && tempAnime_cnt < equipChange_animeTime[1])
				{
					tempAnime_jampObj.Update();
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// The first Enter skips the animation; the second closes the form.
					if (tempAnime_cnt < equipChange_animeTime[4])
					{
						tempAnime_cnt = equipChange_animeTime[4];
					}
					else
					{
						Pop();
					}
				}
			}
			else if (type_ == TYPE_SKILL_BUY_TOP)
			{
				//*****************************************************************
				//
				//   サービスショップ　メイン
				//
				//*****************************************************************
				// 項目数
				int NUM = 4;
				if (dialog_ != null)
				{
					int ans = dialog_.result_;
					// This dialog is the quit confirmation. Answering 0 pops through formMan and
					// leaves the shop.
					if (ans == 0)
					{
						return formMan.Pop();
					}
					dialog_ = null;
				}
				// 上カーソル
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_ = (select_ - 1 + NUM) % NUM;
				}
				// 下カーソル
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_ = (select_ + 1) % NUM;
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// サービス購入
					if (select_ == 0)
					{
						return Push(new SubForm(40));
					}
					// サービス売却
					if (select_ == 1)
					{
						return Push(new SubForm(TYPE_SKILL_SELL));
					}
					if (select_ == 2)
					{
						return Push(new SubForm(TYPE_SKILL_BUY_SECRET));
					}
					if (select_ == 3)
					{
						dialog_ = MakeDialog("取引を終了しますか", BUTTONSTR_HAI_IIE);
						return Push(dialog_);
					}
				}
			}
			else if (type_ == 40 || type_ == TYPE_SKILL_SELL)
			{
				//*******************************************************************
				//
				//   サービス購入
				//
				//*******************************************************************
				// 表示数
				int MAX_NUM = 6;
				int maxIndex = MAX_NUM - 1;
				if (service_v.Size() - 1 > maxIndex)
				{
					maxIndex = service_v.Size() - 1;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					select_--;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					select_++;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					int endScroll = maxIndex - (MAX_NUM - 1);
					select_ += MAX_NUM;
					scrollValue_ += MAX_NUM;
					while (scrollValue_ > endScroll)
					{
						select_--;
						scrollValue_--;
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ -= MAX_NUM;
					scrollValue_ -= MAX_NUM;
					while (scrollValue_ < 0)
					{
						select_++;
						scrollValue_++;
					}
				}
				if (select_ == -1)
				{
					select_ = maxIndex;
					scrollValue_ = select_ % maxIndex;
				}
				else if (select_ == maxIndex + 1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				int i = select_;
				if (i >= scrollValue_ + MAX_NUM)
				{
					scrollValue_ = i - (MAX_NUM - 1);
				}
				if (i < scrollValue_)
				{
					scrollValue_ = i;
				}
				// 入力
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || Config.DEBUG_CMD && canvas_.CheckKeyState(64))
				{
					// The sell screen shares the list navigation and hands Enter to SellService.
					if (type_ == TYPE_SKILL_SELL) return SellService();
					if (select_ < service_v.Size())
					{
						data_melrolix.Service tempService1 = (data_melrolix.Service)service_v.ElementAt(select_);
						// お金が足りるか否か
						if (apdat_.save_.lngs[0] >= tempService1.buy_price_)
						{
							// Owning 99 or more blocks buying. Otherwise the message dialog is
							// pushed, then the count goes up (clamped to 99), the price is
							// subtracted and the service is marked as found.
							if (p_data.item_numHave[tempService1.id_] >= 99)
							{
								return Push(MakeDialog("それ以上は購入できません"));
							}
							string message = StringUtil.Replace(LT("<0>を購入しました!"), JString.ValueOf(tempService1.name_));
							Push(MakeDialog(message));
							p_data.item_numHave[tempService1.id_] = AppData.ClampMax(p_data.item_numHave[tempService1.id_] + 1, 99);
							apdat_.SubMoney(tempService1.buy_price_);
							p_data.item_numFind[tempService1.id_] = true;
						}
						else
						{
							return Push(MakeDialog("お金が足りません"));
						}
					}
				}
				else if (apdat_.IsPushSoftLabel(AppData.SLABEL_BACK))
				{
					// 戻る
					formMan.Pop();
				}
			}
			else
			{
				// Any type not matched above is handled by Update2.
				return Update2();
			}
			return true;
		}
	}
}
