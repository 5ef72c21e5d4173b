/*
 * Draws one frame of the sub window. The layout is chosen by type_: message dialogs with a row of
 * buttons, the main menu with its status bar, the sub menus, the talk window, event scenes, the
 * settings screen, manual and news pages, the clear-point screen and the build list. Any other
 * type goes to _draw4. Nothing is drawn while the form is hidden or waiting. When another form is
 * in front, this one is drawn only if that form is a SubForm menu or a SubForm of the same type.
 * The same pass registers this frame's touch areas with surface.GameView. Most state it reads
 * comes from the constructors and Init. It also moves a few counters itself (frame_ for type 19,
 * touchBuildTab).
 */
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;

// ゲーム画面でウィンドウ表示されるフォーム
namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Called from Draw right after base.Draw. Touch areas are added here in drawing order, so
		/// every early return leaves the frame without this form's touches.
		/// </summary>
		private void _draw(Graphics g)
		{
			// err_method and err_line take the method name and a running step number. Later
			// assignments move err_line from 200 up through 207 as each section is entered.
			err_method = "_draw()";
			err_line = 200;
			// While untilActiveHide_ is set or wait_ is positive, nothing is painted and no touch
			// area is added.
			if( untilActiveHide_ || wait_ > 0 ) return;

			err_line = 201;
			// 自身がトップフォームでない場合は手前のフォームを調べる
			if( !IsSpecialWindow() && !IsMenu() && !apdat_.IsTopForm( this ) ) {
				err_line = 202;
				// With no top form, or a top form whose id is not 4, this window stays hidden.
				// SubForm passes 4 to its base constructor, so this test lets through only a
				// SubForm on top.
				FormBase topForm = formMan_.GetTopForm();
				if( topForm == null ) return;
				if( topForm.GetId() != 4 ) return;

				// ▼ 自身より手前にあるのがSubFormの場合また位置を調べる
				err_line = 203;
				// The cast depends on the id check just above.
				SubForm sf = (SubForm)topForm;

				// Menu以外のタイプで表示タイプが違う場合は表示しない（あきらめる）
				if( !sf.IsMenu() && sf.type_ != type_ ) return;

				err_line = 204;
			}

			// Fetched once and used only to measure the button labels of the dialog types.
			Font font = g.GetFont( null );

			// Types 1, 12 and 17 share one message layout. MakeDialog builds type 1. For type 12,
			// Init sets a saving message and saveState_ 0, so its buttons appear only once
			// saveState_ reaches 2.
			if( type_ == 1 || type_ == 12 || type_ == 17 ) {
				err_line = 205;

				// ▼ ウィンドウ
				apdat_.DrawWindow( g, 210, 110, 0, "メッセージ" );

				// ▼ 箱
				apdat_.DrawBox( g, 26, 90, 213, 148 );

				// ▼ テキスト描画
				TextLayout.Draw( g, text_, 26, 105, 187, 32, SC_WINDOW_BLACK, 6, 34 );

				// From here on the text is already drawn. Only the optional button row is left.
				err_line = 206;

				// ▼ ボタン
				if( type_ != 12 || saveState_ == 2 ) {

					// 幅
					int width = 0;
					// All buttons share one width: the widest label plus 2 pixels.
					for( int i = 0 ; i < selectButtons_.Length ; i++ ) {
						int length = font.StringWidth( selectButtons_[i] );
						if( width < length ) width = length;
					}
					width += 2;

					// Buttons sit 64 pixels apart, centred on x = 120. With two buttons cent = 120
					// - 1*64/2 = 88, giving x 88 and 152. With three buttons x is 56, 120 and 184.
					int yosoku = 64;
					int cent = 120 - (selectButtons_.Length - 1) * yosoku / 2;
					// A single button registers one touch of kind 2. With several buttons, each
					// gets its own rectangle whose value is 131072 | i, so the touch carries the
					// button index.
					for( int i = 0 ; i < selectButtons_.Length ; i++ ) {
						int x = cent + i * yosoku;
						// select_ picks the highlighted button. The highlight is 10 pixels wider
						// than the shared width and centred on the same x the label is drawn at.
						if( i == select_ ) {
							g.SetColor( SC_WINDOW_SELECT );
							g.FillRect( x - width / 2 - 5, 152, width + 10, 17 );
						}
						g.SetColor( SC_WINDOW_BLACK );
						g.DrawString( selectButtons_[i], x, 155, 2 );

						// タッチ
						if( selectButtons_.Length == 1 ) surface.GameView.AddTouch( 2 );
						else surface.GameView.AddTouch( g, 2, x - width / 2 - 5, 154, width + 10, 14, 131072 | i );
					}
				}

				err_line = 207;
			}

			// ############################################################

			else if( type_ == 2 ) {
				// Type 2 uses a taller window and text box. Its buttons sit 48 pixels apart and no
				// touch areas are added for them.
				apdat_.DrawWindow( g, 210, 128, 0, "メッセージ" );
				apdat_.DrawBox( g, 26, 72, 213, 157 );
				TextLayout.Draw( g, text_, 26, 81, 187, 76, SC_WINDOW_BLACK, 6, 34 );

				// ▼ ボタン
				if( type_ != 12 || saveState_ == 2 ) {

					// 幅
					int width = 0;
					for( int i = 0 ; i < selectButtons_.Length ; i++ ) {
						int length = font.StringWidth( selectButtons_[i] );
						if( width < length ) width = length;
					}
					width += 2;

					// Example with two buttons: cent = 120 - 48/2 = 96, so the labels sit at 96
					// and 144.
					int cent = 120 - (selectButtons_.Length - 1) * 48 / 2;
					for( int i = 0 ; i < selectButtons_.Length ; i++ ) {
						int x = cent + i * 48;
						if( i == select_ ) {
							g.SetColor( SC_WINDOW_SELECT );
							g.FillRect( x - width / 2 - 5, 161, width + 10, 17 );
						}
						g.SetColor( SC_WINDOW_BLACK );
						g.DrawString( selectButtons_[i], x, 164, 2 );
					}
				}
			}

			else if( type_ == 3 ) {
				// Main menu (type 3). When value1_ is not -1, a banner is drawn whose size comes
				// from frame_. frame_ is advanced by FrameMenu.
				if( value1_ != -1 ) {
					int LIMIT_CHIP_DESIGN_FRAMES = 3;
					int adjustX = 2;
					int adjustY = 5;
					int FRAME_ZURE = 14;

					int extraX = 0;

					// In landscape, where the game width exceeds the height, the banner and its
					// text shift 21 pixels right.
					if( view_.GetGameWidth() > view_.GetGameHeight() ) {
						extraX += 21;
					}

					// xx and yy come from RateConvert over frames 0..3, with target ranges 0..175
					// and 0..20.
					int xx = game_melrolix.GameUtil.RateConvert( frame_, 0, LIMIT_CHIP_DESIGN_FRAMES, 0, 175, true );
					int yy = game_melrolix.GameUtil.RateConvert( frame_, 0, LIMIT_CHIP_DESIGN_FRAMES, 0, 20, true );
					g.SetColor( Graphics.GetColorOfRGB( 44, 69, 166 ) );
					// Three outlines and a fill, each inset one more pixel, form the banner frame.
					// FRAME_ZURE adds 14 to every height.
					g.DrawRect( 62 + adjustX + extraX, 24 + adjustY - 2, xx-adjustX, yy + FRAME_ZURE );
					g.SetColor( Graphics.GetColorOfRGB( 252, 252, 254 ) );
					g.DrawRect( 63 + adjustX + extraX, 25 + adjustY - 2, xx - 2-adjustX, yy - 2 + FRAME_ZURE );
					g.SetColor( Graphics.GetColorOfRGB( 138, 200, 232 ) );
					g.DrawRect( 64 + adjustX + extraX, 26 + adjustY - 2, xx - 4-adjustX, yy - 4 + FRAME_ZURE );
					g.SetColor( Graphics.GetColorOfRGB( 63, 116, 240 ) );
					g.FillRect( 65 + adjustX + extraX, 27 + adjustY - 2, xx - 5-adjustX, yy - 5 + FRAME_ZURE );

					// The text, the percentage (value1_) and the icon appear only once frame_
					// reaches LIMIT_CHIP_DESIGN_FRAMES.
					if( frame_ >= LIMIT_CHIP_DESIGN_FRAMES ) {
						g.SetColor( Graphics.GetColorOfRGB( 255, 236, 245 ) );
						// text_ is substituted into the localised template.
						g.DrawString( bririlin.unity.util.StringUtil.Replace( MyFormBase.LT("<0>を開発中"), java.lang.JString.ValueOf( text_ ) ), 156+extraX, 32, 2 );
						g.DrawString( value1_ + "%", 230+extraX, 44, 4 );
						g.DrawImage( apdat_.resCom2_.img[101], 86+extraX, 42, 16, 0, 16, 17 );
					}
				}

				// ▼ メニュー 通常
				DrawMenu( g, 0 );
				
				// 未出店のテナントがあればびっくりマークを表示
				bool exclamationMark = false; 
				// Scans the models in p_data.getModelOrder_v and skips chip types 2–5. The mark is
				// set at the first model with a non-zero id for which ChTenantExistDepart returns
				// false. The loop then stops.
				for( int i = 0 ; i < p_data.getModelOrder_v.Size() ; i++ ) {
					java.lang.JInteger j = (java.lang.JInteger)p_data.getModelOrder_v.ElementAt( i );
					data_melrolix.ChipModel cm = apdat_.chipModels_K_[j.IntValue()];
					if( cm.type_ == 2 || cm.type_ == 3 ||
						cm.type_ == 4 || cm.type_ == 5 ) continue;

					if( !p_data.ChTenantExistDepart( cm.id_ ) && cm.id_ != 0 ) {
						exclamationMark = true;
						break;
					}
				}

				int LIMIT_EXTENSION_FRAMES = 3;
				// The mark waits until frame_ reaches 3, like the banner text above.
				if( exclamationMark && frame_ >= LIMIT_EXTENSION_FRAMES ) {
					g.DrawImage( apdat_.resCom2_.img[34], 3, NEW_ZURE_Y );
				}

				// ▼ サブメニューバー
				int yy2 = TestForm.VIEW_H - 40;
				// The bar is built from three images: a left cap at sideWidth, a middle piece cut
				// to width w, and a right cap. With a game width of 320 and side width 0, w = 80
				// and the right cap starts at 176.
				int sideWidth = view_.GetSideSoftWidth();
				int w = view_.GetGameWidth() - 240 - 2 * sideWidth;
				g.DrawImage( apdat_.resCom2_.img[112], sideWidth, yy2 );
				g.DrawImage( apdat_.resCom2_.img[113], sideWidth + 96, yy2, 0, 0, w, 37 );
				g.DrawImage( apdat_.resCom2_.img[114], sideWidth + 96 + w, yy2 );

				// Income is read from a nested table whose third index is apdat_.save_.ints[2].
				int income = p_data.player_income[0][1][apdat_.save_.ints[2]][0];
				
				// Outside Japanese, the value is multiplied by 10 when sysSave_.ints[14] is 0.
				// Every other case draws it as stored.
				if( !Jp() ) {
					if( apdat_.sysSave_.ints[14] == 0 ) {
						apdat_.DrawMoneyNumImage( g, 6, income * 10, 175 +sideWidth + w, yy2 + 7, 0, 20 );
					}
					else apdat_.DrawMoneyNumImage( g, 6, income, 175 +sideWidth + w, yy2 + 7, 0, 20 );
				} else {
					apdat_.DrawMoneyNumImage( g, 6, income, 175 +sideWidth + w, yy2 + 7, 0, 20 );
				}

				int ziroCount = 0;
				// en-US pushes the first counter 16 pixels right.
				if( bririlin.unity.util.Language.GetLanguageCode() == "en-US" ) ziroCount = 16;

				// Two counters follow: the active human count and numCustomer_year.
				apdat_.DrawNumImage( g, 6, game_melrolix.HumanManager.GetInstance().GetActiveHumanNum(), 145 +sideWidth + w + ziroCount, yy2 + 23, 0, 4 );
				apdat_.DrawNumImage( g, 6, p_data.numCustomer_year, 222 +sideWidth + w, yy2 + 23, 0, 4 );

				// business_value divided by 20, capped at 4. For example, 65 gives 3 and 100 gives
				// 5, capped to 4.
				int distValue = p_data.business_value / 20;
				if( distValue > 4 ) distValue = 4;
				apdat_.DrawSeb( g, 48+sideWidth, yy2 + 22, apdat_.resSale_.seb[3], apdat_.resSale_.img[8], distValue );

				int dotskip = 0;
				// Levels 1 and 2 move the second sprite 4 pixels left. Non-Japanese text moves it
				// 6 pixels right. Its frame index is 2 + distValue.
				if( distValue == 1 || distValue == 2 ) dotskip = -4;
				if( Jp() ) apdat_.DrawSeb( g, 74 +dotskip+sideWidth, yy2 + 22, apdat_.resSale_.seb[2], apdat_.resSale_.img[4], 2 + distValue );
				else apdat_.DrawSeb( g, 74 +dotskip+sideWidth + 6, yy2 + 22, apdat_.resSale_.seb[2], apdat_.resSale_.img[4], 2 + distValue );

				// After the main menu, one touch of kind 4 is registered with value 22 and option
				// 2.
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}
			// ############################################################
			else if( type_ == 4 ) {

				// ▼ サブメニューバー
				DrawMenu( g, 1 );
				// Sub menus are drawn at x_, y_ (set by the three-argument constructor). Types 4,
				// 5, 7, 8 and 18 add this same touch; type 6 does not.
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}
			// ############################################################
			else if( type_ == 5 ) {

				// ▼ サブメニューバー
				DrawMenu( g, 1 );
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 6 ) {

				// ▼ サブメニューバー
				DrawMenu( g, 1 );
			}

			// ############################################################
			else if( type_ == 7 ) {

				// ▼ サブメニューバー
				DrawMenu( g, 1 );
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 8 ) 
			{
				// ▼ サブメニューバー
				DrawMenu( g, 1 );
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 18 ) 
			{
				// ▼ サブメニューバー
				DrawMenu( g, 1 );
				surface.GameView.AddTouch( 4, 22, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 0 ) {

				// ▼ ウィンドウ
				apdat_.DrawWindow( g, 202, 122, 0, "会話ウィンドウ" );

				// ▼ 箱
				apdat_.DrawBox( g, 27, 82, 214, 159 );

				// Talk window (type 0). The page text comes from textLay_, which Init loads with
				// textAry_[0].
				g.DrawImage( apdat_.resCom2_.img[12], 174, 157 );

				// ▼ テキスト
				textLay_.Draw( g, 37, 90 );

				// Speaker by humanCharaIndex_. -1 (the default) and -2 are two fixed speakers.
				// Values below 1000 index apdat_.customer. Values of 1000 and up index
				// apdat_.clerk after subtracting 1000, so 1003 shows clerk[3].
				g.SetColor( Graphics.GetColorOfRGB( 28, 61, 25 ) );
				if( humanCharaIndex_ == -1 ) {
					g.DrawImage( apdat_.resCom2_.img[101], 181, 159, 0, 0, 16, 20 );
					g.SetColor( SC_WINDOW_BLACK );
					g.DrawString( "姫山ﾃﾞﾊﾟｰｺ", 84, 164 );
				} else if( humanCharaIndex_ == -2 ) {
					g.DrawImage( apdat_.resCom2_.img[102], 181, 159, 0, 0, 16, 20 );
					g.SetColor( SC_WINDOW_BLACK );
					int xx = 0;
					// For the -2 speaker in non-Japanese text, the name moves 30 pixels left. The
					// clerk branch below does the same.
					if( humanCharaIndex_ == -2 && !Jp() ) xx += -30;

					g.DrawString( "ﾊﾟﾝﾌﾟｷﾝ商会", 84+xx, 164 );
				} else if( humanCharaIndex_ < 1000 ) {

					// お客さん
					data_melrolix.Customer customer = apdat_.customer[humanCharaIndex_];
					g.DrawImage( apdat_.resHuman_.img[customer.imgId_], 181, 159, 0, 0, 14, 20 );
					g.SetColor( SC_WINDOW_BLACK );
					g.DrawString( string.Empty + customer.name_, 84, 164 );
				} else {

					// テナント店員
					int clerkIndex = humanCharaIndex_ - 1000;
					data_melrolix.Clerk clerk = apdat_.clerk[clerkIndex];
					g.DrawImage( apdat_.resCom2_.img[clerk.imgId_], 181, 161, 0, 0, 14, 18 );
					g.SetColor( SC_WINDOW_BLACK );
					int xx = 0;
					if( !Jp() ) xx += -30;

					g.DrawString( string.Empty + clerk.name_, 84+xx, 164 );
				}

				// A single touch of kind 2 covers the talk window.
				surface.GameView.AddTouch( 2 );
			}

			// ############################################################
			else if( type_ == 9 ) {

				// page_ is forced to 0 because SetEvent drops the pages already shown, so index 0
				// is always the current event.
				page_ = 0;
				int eventId = eventIds_[page_];

				// ▼ ウィンドウ
				apdat_.DrawWindow( g, 204, 176, 0, "イベント" );

				// ▼ 箱
				apdat_.DrawBox( g, 26, 52, 215, 202 );

				int y = 61;
				// Event 0 shows the happy picture with the mini characters bouncing (Draw_miniC).
				// Event 1 shows the sad picture with still ones (Draw_miniC_sad).
				if( eventId == 0 ) {
					g.DrawImage( apdat_.resCom2_.img[31], 30, y );
					Draw_miniC( g, 0, 45 );
					Draw_miniC( g, 1, 65 );
					Draw_miniC( g, 2, 175 );
					Draw_miniC( g, 3, 195 );
				} else if( eventId == 1 ) {
					g.DrawImage( apdat_.resEvent_.img[5], 30, y );
					Draw_miniC_sad( g, 0, 45 );
					Draw_miniC_sad( g, 1, 65 );
					Draw_miniC_sad( g, 2, 175 );
					Draw_miniC_sad( g, 3, 195 );
				}

				// ▼ テキスト
				y = 147;
				// The text is revealed through a clip whose height comes from RateConvert(frame_,
				// 5, 60, 0, 48).
				int height = game_melrolix.GameUtil.RateConvert( frame_, 5, 60, 0, 48, true );
				g.ClipRect( 0, y, 240, height, true );
				TextLayout.Draw( g, eventTexts_[page_], 28, y, 182, 49,
					Graphics.GetColorOfRGB( 37, 35, 54 ), 4, 2 );
				g.PopClip();

				// After frame 60 the prompt blinks. It shows while frame_ % 40 is 21..39, half of
				// each 40-frame cycle.
				if( frame_ >= 60 && frame_ % 40 > 20 ) {
					apdat_.DrawSeb( g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0 );
				}

				y = 61;
				g.ClipRect( 0, y, 240, 79, true );
				// One offset per two frames, held at the last entry. The happy table has 9
				// entries, so from frame 16 it stays at 0. The sad table has 5, so from frame 8 it
				// stays at 4.
				int anime = (frame_) / 2;
				if( eventId == 0 ) {
					if( anime > EVENT_HAPPY_ANIME_OY.Length - 1 ) anime = EVENT_HAPPY_ANIME_OY.Length - 1;
					y = EVENT_HAPPY_ANIME_OY[anime];

					// The sprite sheet is 1 + eventId and the image is 2 + eventId. Two characters
					// are drawn, at x 98 and 142.
					apdat_.DrawSeb( g, 98, 140 + y, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 0 );
					apdat_.DrawSeb( g, 142, 140 + y, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 1 );
				} else if( eventId == 1 ) {
					if( anime > EVENT_SAD_ANIME_OY.Length - 1 ) anime = EVENT_SAD_ANIME_OY.Length - 1;
					y = EVENT_SAD_ANIME_OY[anime];

					apdat_.DrawSeb( g, 98, 140 + y, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 0 );
					apdat_.DrawSeb( g, 142, 140 + y, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 1 );
				}
				g.PopClip();

				surface.GameView.AddTouch( 2 );
			}

			// ############################################################
			else if( type_ == 10 ) {

				// ▼ 設定確認
				int optionHeight = 24;
				// For languages other than ja-JP and en-US, the currency row is dropped and the
				// window is one row (24 pixels) shorter.
				int bottomHeight = 0;
				if( bririlin.unity.util.Language.GetLanguageCode() != "ja-JP" && bririlin.unity.util.Language.GetLanguageCode() != "en-US" ) {
					bottomHeight = optionHeight;
				}
				// Only entries 4, 5, 6 and 7 of the returned area are used. Note that y here holds
				// the left x of the labels, x1 and x2 bound the value column, and py is the row's
				// vertical position.
				int[] area = DrawWindow( g, 210, 210 - bottomHeight, "設定", 4, 4, 39, 80, 4 );

				int y = area[7] + 10;
				int py = area[4] + 10;
				int x1 = y + 65;
				int x2 = area[5] - 15;

				// Six rows, 24 pixels apart. In a skipped currency row py drops by 24 and gains 24
				// at the loop end, so the orientation row takes the currency row's place.
				for( int i = 0 ; i < 6 ; i++ ) {
					if( bririlin.unity.util.Language.GetLanguageCode() != "ja-JP" && bririlin.unity.util.Language.GetLanguageCode() != "en-US" && i == CONFIG_CURRENCY ) {
						py -= optionHeight;
					} else {
						int width = 36;
						// The highlight is 54 wide for BGM and SE, 48 for currency and
						// orientation, and 36 otherwise. Non-Japanese text always uses 56.
						if( i == CONFIG_BGM || i == CONFIG_SE ) width = 54;
						else if( i == CONFIG_CURRENCY || i == CONFIG_ORIENTATION ) width = 48;

						if( select_ == i ) {
							g.SetColor( 159, 189, 255 );
							if( Jp() ) g.FillRect( y - 1, py - 1, width + 2, 14 );
							else g.FillRect( y - 1, py - 1, 56, 14 );
						}

						int x = y + 30;
						// Touching anywhere left of the value column selects the row. The touch
						// value is 131072 | i.
						surface.GameView.AddTouch( g, 6, -120, py - 6, 120 + x, optionHeight, 131072 | i );

						g.SetColor( 30, 30, 30 );
						g.DrawString( CONFIG_NAMES[i], y, py );

						// Reads the stored setting through its CONFIG_VALUES key. For speed,
						// CONFIG_VALUE_REVERSE flips 0 and 1, so a stored 0 highlights the second
						// choice.
						int v = GetTouchValue( CONFIG_VALUES[i], 0 );
						if( CONFIG_VALUE_REVERSE[i] ) v = (v + 1) % 2;

						// Volume rows show a number and add three touches: kind 21 left of the
						// number, kind 20 at the right edge, and a kind-19 drag area between x1+25
						// and x2-25.
						if( i == CONFIG_BGM || i == CONFIG_SE ) {
							g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
							g.DrawString( v, x1 - 12, py, 4 );
							surface.GameView.AddTouch( g, 21, x, py - 6, x1 + 20 - x, optionHeight, 131072 | i, TouchOption.Create().ExtendValues(65552));
							surface.GameView.AddTouch( g, 20, x2 - 20, py - 6, 240, optionHeight, 131072 | i, TouchOption.Create().ExtendValues(65554));

							int dragLeft = x1 + 25;
							int dragWidth = x2 - x1 - 50;
							surface.GameView.AddTouch( g, 19, dragLeft, py - 6, dragWidth, optionHeight, CONFIG_VALUES[i],
								TouchOption.Drag( dragLeft, 0, dragWidth, 0, 6 ,0).Flag(4).ExtendValues(131072 | i));

						} else {
							for( int j = 0 ; j < CONFIG_VALUE_NAMES[i].Length ; j++ ) {
								// Splits x1..x2 into two areas. Each choice is centred between
								// b[0] and b[1].
								int[] b = apdat_.GetEvenlyDivisionArea( x1, x2, 2, j, 2 );

								bool option = false;
								// Orientation highlights the first choice when the stored value is
								// -1 and the second for any other value.
								if( i == CONFIG_ORIENTATION ) {
									if( j == 0 && v == -1 ) option = true;
									if( j == 1 && v != -1 ) option = true;
								} else if( v == j ) {
									option = true;
								}

								if( option ) {
									g.SetColor( 159, 189, 255 );
									g.FillRect( b[0] + (b[1] - b[0]) / 2 - 26 - 1, py - 1, 54, 14 );
								}
								g.SetColor( 30, 30, 30 );

								if( i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[11] == 0 )
									g.SetColor( 128, 128, 128 );

								// The first orientation choice is also greyed when
								// GameDefines.ADMOB_ENABLE and Config.TRIAL_VERSION are both set,
								// though its touch is still added.
								if( i == CONFIG_ORIENTATION && j == 0 && GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION )
									g.SetColor( 128, 128, 128 ); // お試し版

								g.DrawString( CONFIG_VALUE_NAMES[i][j], b[0] + (b[1] - b[0]) / 2, py, 2 );

								if( i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[11] == 0 ) continue;

								// Value sent with the touch. Orientation sends -1 or the current
								// app_.GetOrientation(). Other rows send j, flipped for speed as
								// in the display.
								int value = 0;
								if( i == CONFIG_ORIENTATION ) {
									if( j == 0 ) {
										value = -1;
									} else {
										value = app_.GetOrientation();
									}
								} else {
									value = j;
									if( CONFIG_VALUE_REVERSE[i] ) value = (value + 1) % 2;
								}

								// The left choice's touch runs from the label column to just past
								// its area. The right choice's touch runs from its area's start
								// for 240 pixels.
								if( j == 0 ){ // 左端
									surface.GameView.AddTouch( g, 6, x, py - 6, b[1] +2 - x, optionHeight, Tv(CONFIG_VALUES[i], value), 
										TouchOption.Create().ExtendValues(131072 | i));
								} else {
									surface.GameView.AddTouch( g, 6, b[0]-2, py - 6, 240, optionHeight, Tv(CONFIG_VALUES[i], value),
										TouchOption.Create().ExtendValues(131072 | i));
								}
							}
						
							// The arrows on both sides move outward by (loopCounter_ % 20)/5, that
							// is 0 to 3 pixels, over a 20-count cycle.
							apdat_.resCom2_.DrawSeb( g, x1 - 7 - (loopCounter_ % 20) / 5 +3, py + 5, 11, 0 );
							apdat_.resCom2_.DrawSeb( g, x2 + (loopCounter_ % 20) / 5 +3, py + 5, 11, 1 );
						}
					}

					py += optionHeight;
				}

				// ▼ 補足
				py = GetBoxFooterY(area[6]);
				// The two help lines under the box depend on which row select_ is on. Quality,
				// speed, volume, currency and orientation each have their own text.
				if( select_ == CONFIG_QUALITY ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "速度優先にすると一部の演出や", area[7] + 15, py, 17 );
					g.DrawString( "表示が削除されます", area[7] + 15, py + 18, 17 );

				} else if( select_ == CONFIG_SPEED ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "ゲームの動作速度を変更します", area[7] + 15, py, 17 );

					g.SetColor( Graphics.GetColorOfRGB(200,0,0) );
					g.DrawString( "ｹﾞｰﾑをｸﾘｱすると変更できます", area[7] + 15, py + 18 );

				} else if( select_ == CONFIG_BGM || select_ == CONFIG_SE ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "ゲーム中のボリュームを", area[7] + 15, py, 17 );
					g.DrawString( "設定します", area[7] + 15, py + 18, 17 );

				} else if( select_ == CONFIG_CURRENCY ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "お金の表記を変更できます", area[7] + 15, py, 17 );
					g.DrawString( "\\100 = $1というレートです", area[7] + 15, py + 18, 17 );

				} else if( select_ == CONFIG_ORIENTATION ) {
					if( GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION ) {
						g.SetColor( Graphics.GetColorOfRGB(200,0,0) );
						g.DrawString( "横画面モードは", area[7] + 15, py, 17 );
						g.DrawString( "正式版でご利用頂けます!!", area[7] + 15, py + 18, 17 );
					} else {
						g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
						g.DrawString( "本体の向きに合わせて", area[7] + 15, py, 17 );
						g.DrawString( "画面を回転するか設定します", area[7] + 15, py + 18, 17 );

					}
				}
			}

			// ############################################################
			else if( type_ == 11 ) {
				// Non-Japanese text widens the window by 40. The box, arrows and text shift left
				// by half of that.
				int shift = 0;
				if( !Jp() ) {
					shift =  40;
				}

				// The title shows page_ + 1 over the number of manual texts.
				apdat_.DrawWindow( g, 180 + shift, 180, 0, MyFormBase.LT("遊び方" ) + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length );
				surface.GameView.AddTouch( g, 1, 135 - ARROW_WIDTH - 6 - (frame_ % 20) / 5 - shift/2, 37, apdat_.resCom2_.seb[11], 3, 16 );
				surface.GameView.AddTouch( g, 1, 105 + ARROW_WIDTH + 3 + (frame_ % 20) / 5 + shift/2, 37, apdat_.resCom2_.seb[11], 2, 18 );
				apdat_.DrawBox( g, 37 - shift/2, 55, 203+shift/2,202 );
				// The last manual page shows the fixed credit lines and Draw_manual in place of
				// textLay_.
				if( page_ == apdat_.manualTexts_.Length - 1 ) { 
					// クレジットページ
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "このゲームについて", 120, 70, 2 );
					g.DrawString( MyFormBase.LT("開店デパート日記") + (bririlin.common.cfg.Config.TRIAL_VERSION ? " Lite" : string.Empty), 120, 162, 2 );
					g.DrawString( "(C)ミナトゲームス", 120, 178, 2 );
					Draw_manual( g );
				} else {
					// マニュアルページ
					textLay_.Draw( g, 48 - shift/2, 70 );
				}
				surface.GameView.AddTouch( 2, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 13 ) {
				// en-US gets a fixed English title. Every other language goes through LT.
				if( bririlin.unity.util.Language.GetLanguageCode() != "en-US" ) 
					apdat_.DrawWindow( g, 194, 186, 0, MyFormBase.LT( "バザール通信" ) + " " + (page_ + 1) + "/" + pagesNum_ );
				else apdat_.DrawWindow( g, 194, 186, 0, "Mall News " + (page_ + 1) + "/" + pagesNum_ );
				g.DrawImage( apdat_.resCom2_.img[104], 35, 46 );
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( name_, 120, 69, 2 );

				// ページ切り替え矢印
				if( pagesNum_ > 1 ) {
					// Page arrows are added only when pagesNum_ is above 1.
					surface.GameView.AddTouch( g, 1, 120 - ARROW_WIDTH - 6 - frame_ % 20 / 5, 37, apdat_.resCom2_.seb[11], 3, 16 );
					surface.GameView.AddTouch( g, 1, 120 + ARROW_WIDTH + 3 + frame_ % 20 / 5, 37, apdat_.resCom2_.seb[11], 2, 18 );
				}

				apdat_.DrawBox( g, 31, 82, 210, 209 );
				// Six lines of 18 pixels make one page, so page_ scrolls by 108 pixels. This
				// matches the /6 in Init's pagesNum_. Page index 2 starts at offset 216.
				textLay_.Draw( g, 41, 96, page_*18*6);
				surface.GameView.AddTouch( 2, TouchOption.Create( 2 ) );
			}

			// ############################################################
			else if( type_ == 14 ) 
			{
				// 描画なし
			}

			// ############################################################
			else if( type_ == 15 ) 
			{
				// Type 15 draws through Draw_clearPoint and takes a single touch of kind 2.
				Draw_clearPoint(g);
				surface.GameView.AddTouch( 2 );
			}

			// ############################################################
			else if( type_ == 16 ) 
			{
				// 描画なし
			}

			// ############################################################
			else if( type_ == 19 ) {

				// The build list advances frame_ itself, capped at 3, so it opens over three
				// draws.
				huwatype_ = type_;
				int maxFrames = 3;
				int tabMarginY = 2;

				// ▼ 開く状態になる
				frame_++;
				// Row touch heights are 37*frame_/3, so they grow 12, 24, then 37.
				if( frame_ > maxFrames ) frame_ = maxFrames;

				// ▼ 枠
				int windowX = 32; int windowY = 25;

				g.SetColor( Graphics.GetColorOfRGB( 138, 200, 232 ) );
				g.DrawRect( windowX, windowY, 175, 210 );
				g.SetColor( Graphics.GetColorOfRGB( 44, 69, 166 ) );
				g.DrawRect( windowX + 1, windowY + 1, 173, 208 ); 

				g.SetColor( Graphics.GetColorOfRGB( 80, 168, 251 ) );
				g.DrawLine( windowX + 2, windowY + 2, windowX + 2, windowY + 208, 1 );

				// Three tabs, 56 by 16. The list below them shows five 37-pixel rows.
				int BUILD_LIST_TABWIDTH = 56;
				int BUILD_LIST_TABHEIGHT = 16;
				string[] buildCategoryNames = { "設備", "店舗", "特殊" };

				int posX1 = windowX + 2; 
				int posY1 = windowY + BUILD_LIST_TABHEIGHT + 4;
				g.SetColor( Graphics.GetColorOfRGB( 144, 201, 255 ) );
				g.DrawLine( posX1, posY1 - 1, posX1 + 171, posY1 - 1, 1 );
				g.DrawLine( posX1, posY1 + 1, posX1 + 171, posY1 + 1, 1 );
				g.SetColor( Graphics.GetColorOfRGB( 71, 116, 150 ) );
				g.DrawLine( posX1, posY1, posX1 + 171, posY1, 1 );

				int posX = windowX + 2;
				int posY = windowY + BUILD_LIST_TABHEIGHT + 6;
				g.SetColor( Graphics.GetColorOfRGB( 80, 168, 251 ) );
				g.DrawRect( posX, posY, 165, 186 );
				g.SetColor( Graphics.GetColorOfRGB( 130, 184, 217 ) );
				g.DrawRect( posX + 1, posY, 163, 185 );
				g.SetColor( Graphics.GetColorOfRGB( 231, 245, 255 ) );
				g.FillRect( posX + 2, posY + 1, 162, 184 );

				// ▽ 区切り線 4段
				g.SetColor( Graphics.GetColorOfRGB( 130, 184, 217 ) );
				// Four separators divide the five rows.
				for( int i = 0 ; i < 4 ; i++ )
					g.DrawLine( posX + 2, posY + 37 + 37 * i, posX + 2 + 162, posY + 37 + 37 * i, 1 );

				data_melrolix.ChipModel cmodel = null;
				// centSelect is the selected row's position within the visible rows.
				int centSelect = select_ - scrollValue_;

				// ▽ 一覧アイテム 5行
				for( int i = 0 ; i < 5 ; i++ ) {
					// ▽ タッチ範囲
					surface.GameView.AddTouch( g, 11, windowX + 1, 11 + 37 * (i + 1), 168, 37 * frame_ / maxFrames, 131072 | scrollValue_ + i, TouchOption.Create( 16 ).Margin( 0, 0, 0, 0 ) );

					// ▽ リスト
					int index = scrollValue_ + i;
					// Rows stop early when the category has fewer than five entries past
					// scrollValue_.
					if( index >= buildList_[buildCategory_].Length ) break;

					int imgX = posX + 8;
					int imgY = posY + 3 + 37 * i;

					g.SetColor( Graphics.GetColorOfRGB( 187, 229, 242 ) );
					g.FillRect( imgX, imgY, 64, 32 ); // 枠
					// Each thumbnail is clipped to its 64x32 frame until ClearClip.
					g.SetClip( imgX, imgY, 64, 32 );

					int[] buildInfo = buildList_[buildCategory_][index];
					// MakeBuildList puts -1 (remove) and -2 (relocate) only at the start of
					// category 0. Every other row is {0, model index}.
					if( buildInfo[0] == -1 ) {
						g.DrawImage( apdat_.resCom_.img[19], imgX + 10, imgY + 3 );
					} else if( buildInfo[0] == -2 ) {
						g.DrawImage( apdat_.resCom_.img[126], imgX + 12, imgY + 1 );
					} else {
						cmodel = apdat_.chipModels_K_[buildInfo[1]];
						ResourceManager res = apdat_.resCom_;
						int size = cmodel.size_yoko_; // サイズでスタート位置に差異
						// The start x depends on the model's horizontal size. Size 1 gives 16,
						// size 2 gives 0, and size 3 would give -16, which is clamped to 0.
						int dx = 32 - 32 * size / 2;

						if( dx < 0 ) dx = 0;
						int dy = 0;
						if( cmodel.id_ == 0 ) { // 通路
							g.DrawImage( res.img[8], (imgX+ dx), (imgY + 8) );
						} else if( cmodel.type_ == 2 ) {
							int[] spr = null;
							if( cmodel.id_ == 1 ) {
								spr = res.seb[2].GetSprite( 0, 0 );
								// Sprites of types 2 and 3 are centred in the 64x32 frame using
								// width spr[4] and height spr[5].
								dx = 32 - spr[4] / 2;
								dy = 16 - spr[5] / 2;
								res.seb[2].DrawFrame( g, imgX + dx, imgY + dy, res.img, 0, -1 );
							}
							if( cmodel.id_ == 2 ) {
								spr = res.seb[3].GetSprite( 0, 0 );
								dx = 32 - spr[4] / 2;
								dy = 16 - spr[5] / 2;
								res.seb[3].DrawFrame( g, imgX + dx, imgY + dy, res.img, 0, -1 );
							}
						} else if( cmodel.type_ == 3 ) {
							int[] spr = res.seb[1].GetSprite( 0, 0 );
							dx = 32 - spr[4] / 2;
							dy = 16 - spr[5] / 2;
							res.seb[1].DrawFrame( g, imgX + dx, imgY + dy, res.img, 0, -1 );
						} else if( cmodel.type_ == 4 ) {
							res.seb[4].DrawFrame( g, imgX + dx, imgY, res.img, 1, -1 );
						} else {
							g.DrawImage( res.img[cmodel.img_], (imgX+ dx), imgY );
						}
					}
					// The clip must be cleared before the mark and text, which lie outside the
					// thumbnail.
					g.ClearClip();

					// 感嘆符
					if( buildInfo[0] != -1 && buildInfo[0] != -2 ) {
						// cmodel was set in this same iteration, since -1 and -2 rows never reach
						// this test.
						if( cmodel.type_ != 2 && cmodel.type_ != 3 && cmodel.type_ != 4 ) {
							if( !p_data.ChTenantExistDepart( cmodel.id_ ) && cmodel.id_ != 0 ) {
								g.DrawImage( apdat_.resCom2_.img[34], imgX + 49, imgY + 20 );
							}
						}
					}

					// テキスト
					string str = string.Empty;
					int price = -1;
					// Removal costs 0, relocation 50, and a model costs its build_cost_.
					if( buildInfo[0] == -1        ) { str = "撤去"; price = 0; }
					else if( buildInfo[0] == -2  ) { str = "配置替え"; price = 50; }
					else                          { str = apdat_.chipModels_K_[buildInfo[1]].name_; price = apdat_.chipModels_K_[buildInfo[1]].build_cost_; }

					// The highlight width follows the name's measured length plus 16.
					if( centSelect == i ) {
						g.SetColor( Graphics.GetColorOfRGB( 248, 193, 108 ) );
						g.FillRect( imgX + 64 + 13 - 8, imgY + 2 - 2, GetStringLength(g, str)+16, 15 );

						// 設備はサイズも表示
						if( buildInfo[0] != -1 && buildInfo[0] != -2 ) {
							cmodel = apdat_.chipModels_K_[buildInfo[1]];
							if( cmodel.type_ == 0 || cmodel.type_ == 6 || cmodel.type_ == 8 ) {
								// The size badge is cut from one image, 11 pixels per size step,
								// and shown for chip types 0, 6 and 8.
								g.DrawImage( apdat_.resCom2_.img[25], imgX - 4, imgY + 22, 0, 11 * (cmodel.size_yoko_ - 1), 24, 11 );
							}
						}
						
					}
					g.SetColor( SC_BUILD_NAME );
					g.DrawString( str, imgX + 64 + 13, imgY + 2 );
					// Every row except removal gets a trailing tilde (Japanese) or hyphen after
					// the price, which moves 12 pixels left to make room.
					bool scroll = buildInfo[0] != -1;

					if( price != 0 ) {
						// The price turns red when it exceeds apdat_.save_.lngs[0].
						if( price > apdat_.save_.lngs[0] ) {
							g.SetColor( SC_BUILD_PRICE_RED );
						} else {
							g.SetColor( SC_BUILD_PRICE_BLACK );
						}
						g.DrawString( MyFormBase.YEN("万円", price), windowX + 164 + (scroll ? -12 : 0), imgY + 18, 4 );
						if( scroll ) { 
							if( bririlin.unity.util.Language.Japanese() ) g.DrawString( "～", windowX + 164, imgY + 18, 4 );
							else      g.DrawString( "-", windowX + 164 - 3, imgY + 18, 4 );
						}
					} else {
						g.SetColor( SC_BUILD_PRICE_BLACK );
						// A zero price is always drawn in black, with no trailing mark.
						g.DrawString( MyFormBase.YEN("万円", price), windowX + 164, imgY + 18, 4 );
					}

				}

				// ▼ タブのタッチ範囲
				int tabX = windowX - 62;
				// Each tab touch carries 327680 | tab index and has a 30-pixel bottom margin.
				int tabY = 4;
				int arrowDistance = 164;
				for( int i = 0 ; i < 3 ; i++ ) {
					int x = tabX + 66 + BUILD_LIST_TABWIDTH * i;
					surface.GameView.AddTouch( g, 3, x, tabY + 20 + 6, 54, 20, 327680 | i, TouchOption.Create().Margin( 0, 0, 30, 0 ) );
				}

				// ▼ スクロールバー
				int scrollBarX = windowX + 170;
				int scrollBarY = 46;

				g.SetColor( Graphics.GetColorOfRGB( 71, 116, 150 ) );
				g.DrawLine( scrollBarX-1, 47, scrollBarX-1, 233, 1 );
				g.SetColor( Graphics.GetColorOfRGB( 144, 201, 255 ) );
				g.DrawLine( scrollBarX-2, 47, scrollBarX-2, 233, 1 );

				// The scroll bar gets the last index of the current category and 5 visible rows.
				apdat_.DrawVerticalScroll2( g, scrollBarX, scrollBarY, 4, 189, scrollValue_, buildList_[buildCategory_].Length - 1, 5 );

				// The selected tab gets the highlighted colours. The labels are drawn in the next
				// loop, over the flash.
				for( int i = 0 ; i < 3 ; i++ ) {
					int x = windowX + 3 + (BUILD_LIST_TABWIDTH + 1) * i;
					int y = windowY + 2;
					if( i == buildCategory_ ) {
						g.SetColor( Graphics.GetColorOfRGB( 142, 191, 206 ) );
						g.DrawRect( x, y, BUILD_LIST_TABWIDTH, BUILD_LIST_TABHEIGHT );
						g.SetColor( Graphics.GetColorOfRGB( 228, 116, 250 ) );
						g.FillRect( x + 1, y + 1, BUILD_LIST_TABWIDTH - 1, BUILD_LIST_TABHEIGHT - 1 );
					} else {
						g.SetColor( Graphics.GetColorOfRGB( 71, 193, 227 ) );
						g.DrawRect( x, y, BUILD_LIST_TABWIDTH, BUILD_LIST_TABHEIGHT );
						g.SetColor( Graphics.GetColorOfRGB( 166, 214, 240 ) );
						g.FillRect( x + 1, y + 1, BUILD_LIST_TABWIDTH - 1, BUILD_LIST_TABHEIGHT - 1 );
					}
				}

				for( int i = 0 ; i < 3 ; i++ ) {
					int x = windowX + 3 + (BUILD_LIST_TABWIDTH + 1) * i;
					int y = windowY + 2;

					// タブの点滅フェードアウト
					if( i == buildCategory_ && touchBuildTab > 0 ){
						// touchBuildTab counts down by one each draw while it is positive. It
						// draws a translucent rectangle that grows as the count falls. At 10, for
						// example, the blend value is 140 and the rectangle reaches 6 pixels past
						// the tab. When the count reaches 0, oldTouchBuildTab is set to -1.
						int add = 14 * touchBuildTab;
						if( add <= 0 ) add = 0;
						g.SetRenderMode( 1, add, 255-add );
						g.SetColor( 228, 116, 250 );
						g.FillRect( x + 1 - (16 - touchBuildTab), y - (16 - touchBuildTab),
							55 + (16 - touchBuildTab) * 2,
							15 + (16 - touchBuildTab) * 2 );

						// Restores normal rendering before the tab text.
						g.SetRenderMode( 0, 255, 0 ); 
						touchBuildTab--;
						if( touchBuildTab == 0 ) oldTouchBuildTab = -1;
					}
					// Records the category shown in this pass.
					newTouchBuildTab = buildCategory_;

					if( i == buildCategory_ ) g.SetColor( SC_BUILD_TAB_SELECT );
					else                      g.SetColor( SC_BUILD_TAB_NOTSELECT );
					g.DrawString( buildCategoryNames[i], x + BUILD_LIST_TABWIDTH / 2, y + 3, 2 );

					bool exclamationMark = false;
					// Same check as the main menu's mark, limited to models of this tab's
					// category.
					for( int k = 0 ; k < p_data.getModelOrder_v.Size() ; k++ ) {
						java.lang.JInteger j = (java.lang.JInteger)p_data.getModelOrder_v.ElementAt( k );
						data_melrolix.ChipModel cm = apdat_.chipModels_K_[j.IntValue()];
						if( cm.category_ != i ) continue;
						if( cm.type_ == 2 || cm.type_ == 3 ||
							cm.type_ == 4 || cm.type_ == 5 ) continue;

						if( !p_data.ChTenantExistDepart( cm.id_ ) && cm.id_ != 0 ) {
							exclamationMark = true;
							break;
						}
					}

					if( exclamationMark ) {
						g.DrawImage( apdat_.resCom2_.img[34], x + i + BUILD_LIST_TABWIDTH / 2 - 29, y - tabMarginY );
					}
				}

				// ▼ 矢印
				surface.GameView.AddTouch( g, 18, tabX + ARROW_WIDTH + 10 - (loopCounter_%20)/5-5 -20, tabY + 31 + 4 - tabMarginY, apdat_.resCom2_.seb[11], 3, 16, TouchOption.Create().Margin(20,5,20,5));
				// Both scroll arrows are touches of kind 18, with wider margins on their outer
				// sides. Their positions move with loopCounter_.
				surface.GameView.AddTouch( g, 18, tabX + ARROW_WIDTH + arrowDistance + (loopCounter_%20)/5 - 20, tabY + 31 + 4 - tabMarginY, apdat_.resCom2_.seb[11], 1, 18, TouchOption.Create().Margin(5,20,20,5));
				
				// ▼ 選んでいるもののカーソル
				int centY = select_ - scrollValue_;
				// The cursor follows the selected row, 37 pixels per row from y = 57.
				apdat_.resCom2_.seb[1].Draw( g, windowX + 2 + 8 + 64 - 3, 57 + 37 * centY, apdat_.resCom2_.img, -1 );
			}

			else {
				// Every type not handled above goes to _draw4.
				_draw4( g );
			}
		}
	}
}
