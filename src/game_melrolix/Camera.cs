/*
 * Keeps one shared camera position (static pos) and an on-map cursor in map screen units, moves
 * them each frame according to camera_mode, and clamps them to limits built from the map's house
 * and floor counts. Update_move routes each frame to the mode's update method. PushSelectKey
 * hit-tests humans and then tenants under the cursor to open info forms or level up tenants. The
 * static converters map global coordinates to screen coordinates and then to camera coordinates,
 * reading pos and MAP_SCREEN_*, so the singleton must exist before they are called.
 * SetCameraLimitData fills limit_*, which SetCameraRect, AdjustCameraPad and SetModosuSpeed2 clamp
 * against.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity;
using java.lang;
using data_melrolix;
using main;
using form;
using bririlin.unity.util;

namespace game_melrolix
{
	/// <summary>
	/// カメラワーク管理クラス
	/// </summary>
	public class Camera {
		/// <summary>
		/// 判定位置を表示するかどうか
		/// </summary>
        public static int FLG_DISP_HITR = 0;
        /// <summary>
		/// 逐次判定チェックを行うかどうかのフラグ
		/// </summary>
        public const bool FLG_BOTHCHECKMODE = true;
        /// <summary>
        /// touchNow makes SetCameraRect use looser camera bounds; SetCameraRect clears both
        /// touchNow and resizeNow once pos is back inside the strict bounds during a resize.
        /// resizeNow2 is set true whenever a strict clamp is applied.
        /// </summary>
        public static bool touchNow = false;
        public static bool resizeNow = false;
        public static bool resizeNow2 = false;

        /// <summary>
        /// Drag inertia that SetCameraRect applies while dragSlideNow is set and neither touchNow
        /// nor resizeNow is. It is scaled by 100/scale_, decays by 0.86 per call, and is zeroed
        /// once its magnitude drops below 3, because (int)speed/3 is 0 for -2..2.
        /// </summary>
        public static float dragSpeedX = 10;
        public static float dragSpeedY = 10;
        public static bool dragSlideNow = false;
        /// <summary>
        /// Per-call easing step used while resizeNow is set. It shrinks by 0.82 per call with a
        /// floor of 3, e.g. 16, 13.12, 10.76, 8.82 ... 3.27, then 3.
        /// </summary>
        public static float modosuXSpeed = 10f;
        public static float modosuYSpeed = 10f;
        public static float modosuSpeedDefault = 16;
        public static float modosu_def_x = 0f;
        public static float modosu_def_y = 0f;

        //テスト用のカメラモード
        public const int CAMERA_MODE_NORMAL = 0;
		/// <summary>
		/// Update_move does work only for SCOPE_FOLLOW, AUTO_FOCUS, AUTO_FOCUS2 and TENANTCUSTOMER;
		/// NORMAL and SCOPE_NORMAL leave pos and the cursor unchanged.
		/// </summary>
		public const int CAMERA_MODE_SCOPE_NORMAL = 1;
		public const int CAMERA_MODE_SCOPE_FOLLOW = 2;
		public const int CAMERA_MODE_AUTO_FOCUS = 3;
		public const int CAMERA_MODE_AUTO_FOCUS2 = 4;
		public const int CAMERA_MODE_TENANTCUSTOMER = 5;
        /// <summary>
        /// When true, Draw skips the marker over the scoped human.
        /// </summary>
        public bool pursuitHuman = false;

        /// <summary>
        /// マップ描画関係のCONST
        /// </summary>
        // カメラの移動域 X
        public const int CURSOR_MOVE_X = 160;
        /// <summary>
        /// Margins around limit_* that form the camera bounds. For example cal_limit_top =
        /// limit_top + 320 - 120 = limit_top + 200, and cal_limit_bottom = limit_bottom - 280 + 120
        /// = limit_bottom - 160. CURSOR_MOVE_Y_DOWN is mutable and also feeds SetCameraLimitData.
        /// </summary>
        public const int CURSOR_MOVE_Y_UP = 320;
        public static int CURSOR_MOVE_Y_DOWN = 280;

        /// <summary>
		/// マップの大きさ・位置（実画面基準）
		/// </summary>
		// 実画面マップの画面サイズ
		public static int MAP_SCREEN_W = 1280;
		/// <summary>
		/// UpdateScreenPosData overwrites these with the game view size every Update_normal. The
		/// edge fields below change only when SetMapPosData runs. With the defaults the edges are
		/// left -640, right 640, top 600 and bottom -600.
		/// </summary>
		public static int MAP_SCREEN_H = 1200;
		// 実画面マップの画面位置（左上）
		public static int MAP_SCREEN_LEFT = -MAP_SCREEN_W/2;
		public static int MAP_SCREEN_RIGHT = MAP_SCREEN_LEFT + MAP_SCREEN_W;
		public static int MAP_SCREEN_TOP = MAP_SCREEN_H/2;
		public static int MAP_SCREEN_BOTTOM = MAP_SCREEN_TOP - MAP_SCREEN_H;
		// 実画面マップのforegroundの見かけ位置
		public static int MAP_SCREEN_ADD_Z_ADD_X = 0;
		public static int MAP_SCREEN_ADD_Z_ADD_Y = 20;
		// 実画面マップのチップ画像サイズ
		public static int MAP_SCREEN_PASSAGE_LEN = 16;
		public static int MAP_SCREEN_TENANT_W = 32;
		public static int MAP_SCREEN_TENANT_H = 32;
		public static int MAP_SCREEN_TENANT_MA_TOP = 0;
		public static int MAP_SCREEN_TENANT_MA_SIDE = 0;

		/// <summary>
		/// 店内部分のスクリーンサイズ
		/// </summary>
        public static readonly int DEPART_SCREEN_W			= Camera.MAP_SCREEN_W-320;
		/// <summary>
		/// Read-only values computed once from the initial 1280x1200 size: a 960x960 area with
		/// edges at -480 and 480 on both axes.
		/// </summary>
		public static readonly int DEPART_SCREEN_H			= Camera.MAP_SCREEN_H-240;
		public static readonly int DEPART_SCREEN_LEFT		= -Camera.DEPART_SCREEN_W/2;
		public static readonly int DEPART_SCREEN_RIGHT		= Camera.DEPART_SCREEN_LEFT+Camera.DEPART_SCREEN_W;
		public static readonly int DEPART_SCREEN_TOP		= Camera.DEPART_SCREEN_H/2;
		public static readonly int DEPART_SCREEN_BOTTOM		= Camera.DEPART_SCREEN_TOP-Camera.DEPART_SCREEN_H;

		/// <summary>
		/// マップの大きさ・位置（グローバル基準）
		/// </summary>
		// グローバル座標
		public const float MAP_GLOBAL_W = 10000f;
		/// <summary>
		/// A 10000-unit square centred on the origin. Global top (+5000) maps to screen top, so y
		/// grows upward in both systems.
		/// </summary>
		public const float MAP_GLOBAL_H = 10000f;
		// グローバル座標の画面位置（左上）
		public const float MAP_GLOBAL_LEFT = -5000;
		public const float MAP_GLOBAL_RIGHT = 5000;
		public const float MAP_GLOBAL_TOP = 5000;
		public const float MAP_GLOBAL_BOTTOM = -5000;
		// z座標による見かけ位置
		public const float MAP_GLOBAL_Z_DIS = 96;
		/// <summary>
		/// In ConvertGlobalToScreen, a z of 96 lifts the screen y by 16.
		/// </summary>
		public const float MAP_GLOBAL_Z_ELEVATOR = 115.2f;

		/// <summary>
		/// その他CONST
		/// </summary>
		public static int HUMAN_GLOBAL_BLOCK_W = 50;
		public static int HUMAN_GLOBAL_BLOCK_H = 30;
		/// <summary>
		/// Side length of the square cursor hit box in PushSelectKey and of the debug box in Draw;
		/// with 6, the integer HIT_R/2 gives a 3-unit offset.
		/// </summary>
		public static int HIT_R = 6;
		/// <summary>
		/// notDisp_cnt is reset to this whenever the cursor moves and counts down once per update.
		/// Draw shows the cursor only while it is above 0, and PushSelectKey allows picking only
		/// then.
		/// </summary>
		public const int NOTDISP_MAX = 60;

		// TOUCH
        private int[] CURSOR_LIMIT_OFF = new int[4] { -22, 122, 0, 22 };

		/// <summary>
		/// Counts consecutive Update_normal frames with non-zero cursor movement and picks the
		/// speed tier. Up to 3 frames moves 3 (3 diagonally), 4 to 20 moves 6 (5 diagonally), and
		/// beyond that 12 (9 diagonally). A still frame resets it to 0.
		/// </summary>
		private int cursorPressCnt_ = 0;

		//--------------------------------------------------
		//---                   メンバ                   ---
		//--------------------------------------------------
		// カメラ自体の位置
		public static Vector3D pos;
		/// <summary>
		/// pos is static so the static converters and clamp helpers can read it. old_pos and
		/// old_cursorPos hold the previous frame's values and are saved at the start of each update
		/// method.
		/// </summary>
		public static Vector3D old_pos;
		public static Vector3D effect_pos;
		/// <summary>
		/// Per-frame cursor velocity and acceleration. Update_normal rebuilds v from key input.
		/// SetAutoFocusMode fills both for Update_autoFocus, and Update_autoFocus2 recomputes v
		/// every frame.
		/// </summary>
		public Vector3D v = new Vector3D();
		public Vector3D a = new Vector3D();
		//　画面上の位置
		public Vector3D screen_pos = new Vector3D();
		// カメラの移動範囲(移動範囲：店内外ともに、中心位置が移動範囲1マス分動ける(32px*15、16px*30))
		public static int limit_left = 0;
		/// <summary>
		/// Map screen positions of the playable address corners, set by SetCameraLimitData. Every
		/// cal_limit_* bound is derived from these.
		/// </summary>
		public static int limit_right = 0;
		public static int limit_top = 0;
		public static int limit_bottom = 0;
		// カメラの移動範囲(スクリーン用)
		public static int limit_left_camera = 0;
		public static int limit_right_camera = 0;
		/// <summary>
		/// Copies of the limit values written only by SetCameraLimitData.
		/// </summary>
		public int limit_top_camera = 0;
		public int limit_bottom_camera = 0;
		// カーソル
		public Vector3D cursor_pos = new Vector3D();
		/// <summary>
		/// Compared with cursor_pos to reset notDisp_cnt after a move. Update_autoFocus2 also uses
		/// it to detect overshooting the target.
		/// </summary>
		public Vector3D old_cursorPos = new Vector3D();
		/// <summary>
		/// Cursor map address as {house column, floor} from Map.GetAddressFromScreen. PushSelectKey
		/// range-checks it against HOUSE_NUM and FLOOR_NUM and then indexes tenant[floor][column].
		/// </summary>
		public int[] cursor_address = new int[2]{0, 0};
		// 店内部分のサイズ
        public static float DEPART_GLOBAL_W;
        /// <summary>
        /// Set in the constructor by scaling the shop area into global units. With the initial
        /// sizes: width 10000*960/1280 = 7500, height 10000*960/1200 = 8000, block width 7500/30 =
        /// 250, block height 8000/20 = 400.
        /// </summary>
        public static float DEPART_GLOBAL_H;
        public static float DEPART_GLOBAL_LEFT;
        public static float DEPART_GLOBAL_RIGHT;
        public static float DEPART_GLOBAL_TOP;
        public static float DEPART_GLOBAL_BOTTOM;
        public static float DEPART_GLOBAL_BLOCK_W;
        public static float DEPART_GLOBAL_BLOCK_H;
		/// <summary>
		/// Shared buffer returned by ConvertScreenToCamera(int[]); each call overwrites the
		/// previous result.
		/// </summary>
		private static int[] convertScreenToCamera_tmp1 = new int[2];
		// カメラワークで要る
		public int camera_mode;
		/// <summary>
		/// The human followed in SCOPE_FOLLOW, the target of AUTO_FOCUS2, and the remembered pick
		/// in PushSelectKey.
		/// </summary>
		public Human_K scope_obj;
		public Vector3D HITDIS_OFFSET = new Vector3D();		// キクの絵はみ出して当たらんから、オフセットでごまかす
		/// <summary>
		/// The tenant picked by a first touch press when select_touch is set; a second press on the
		/// same tenant opens its info form.
		/// </summary>
		public Tenant select_obj;
		public bool select_touch;
		public int notDisp_cnt;
		public int cnt_autoFocus;
		/// <summary>
		/// Number of Update_move calls AUTO_FOCUS lasts before it returns to TENANTCUSTOMER.
		/// </summary>
		public int TIME_AUTOFOCUS = 12;
		public bool flg_drawCursorNo;
		/// <summary>
		/// Reassigned from the return values of Map.GetScreenPosFromAddress in SetCameraLimitData.
		/// </summary>
		public Vector3D limit_pos_lt = new Vector3D();
		public Vector3D limit_pos_rb = new Vector3D();
		public Vector3D limit_pos_base = new Vector3D();
		/// <summary>
		/// Output buffer for the scope marker position in Draw.
		/// </summary>
		private int[] draw_tmp = new int[2];
		private Vector3D setAutoFocusMode_tmp = new Vector3D();
		// 流用可能なテンポラリ
		public static Vector3D temp = new Vector3D();

		// インスタンス
		private static Camera instance;
		public AppData apdat_;
		public Canvas canvas_;
		public PlayerData p_data;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static Camera GetInstance(){
			// Lazily creates the single instance. Its constructor also runs Init, which reads the
			// current PlayerData counts to build the limits.
			if( instance == null ){
				instance = new Camera();
			}
			return instance;
		}

		private Camera() {
			// pos and old_pos are static but are created here, so the static converters reading
			// pos need an instance first.
			pos = new Vector3D();
			old_pos = new Vector3D();
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			p_data = PlayerData.GetInstance();
			//各種画面サイズの設定
			DEPART_GLOBAL_W			= Camera.MAP_GLOBAL_W * Camera.DEPART_SCREEN_W/ Camera.MAP_SCREEN_W;
			DEPART_GLOBAL_H			= Camera.MAP_GLOBAL_H * Camera.DEPART_SCREEN_H/ Camera.MAP_SCREEN_H;
			DEPART_GLOBAL_LEFT		= -Camera.DEPART_GLOBAL_W/2;
			DEPART_GLOBAL_RIGHT		= Camera.DEPART_GLOBAL_LEFT+ Camera.DEPART_GLOBAL_W;
			DEPART_GLOBAL_TOP		= Camera.DEPART_GLOBAL_H/2;
			DEPART_GLOBAL_BOTTOM	= Camera.DEPART_GLOBAL_TOP- Camera.DEPART_GLOBAL_H;
			DEPART_GLOBAL_BLOCK_W   = (Camera.DEPART_GLOBAL_RIGHT-Camera.DEPART_GLOBAL_LEFT)/30f;
			DEPART_GLOBAL_BLOCK_H   = (Camera.DEPART_GLOBAL_TOP-Camera.DEPART_GLOBAL_BOTTOM)/20f;

			Init();
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init(){
			// Cursor and camera start at x 0 and y MAP_SCREEN_BOTTOM + 580, which is y -20 with
			// the default bottom of -600.
			pos.Set(0, Camera.MAP_SCREEN_BOTTOM+580, 0);
			cursor_pos.Set(0, Camera.MAP_SCREEN_BOTTOM+580, 0);
			notDisp_cnt = Camera.NOTDISP_MAX;

			// Limits must be filled before any update clamps against them.
			SetCameraLimitData();
			camera_mode = Camera.CAMERA_MODE_TENANTCUSTOMER;
		}

		/// <summary>
		/// Updates_all this instance.
		/// </summary>
		public void UpdateViewRange(){
		}

		// 移動と演出の処理を行う
		public void Update_move(){
			// Routes to the update method for the current mode.
			if( camera_mode == Camera.CAMERA_MODE_NORMAL ){
			}else
			if( camera_mode == Camera.CAMERA_MODE_SCOPE_NORMAL ){
			}else
			if( camera_mode == Camera.CAMERA_MODE_SCOPE_FOLLOW ){
				Update_scope();
			}else
			if( camera_mode == Camera.CAMERA_MODE_AUTO_FOCUS ){
				// AUTO_FOCUS runs for TIME_AUTOFOCUS calls (12), then hands control back to
				// TENANTCUSTOMER; SetAutoFocusMode resets the counter.
				Update_autoFocus();
				cnt_autoFocus++;
				if( cnt_autoFocus >= TIME_AUTOFOCUS ){
					cnt_autoFocus = 0;
					camera_mode = Camera.CAMERA_MODE_TENANTCUSTOMER;
				}
			}else
			if( camera_mode == Camera.CAMERA_MODE_AUTO_FOCUS2 ){
				// AUTO_FOCUS2 ends when the cursor lands exactly on scope_obj. The mode then
				// becomes SCOPE_FOLLOW if a scope object remains, otherwise NORMAL.
				bool ret = Update_autoFocus2();
				if( ret == true ){
					camera_mode = Camera.CAMERA_MODE_NORMAL;
					if( scope_obj != null )	camera_mode = Camera.CAMERA_MODE_SCOPE_FOLLOW;
				}
			}else
			if( camera_mode == Camera.CAMERA_MODE_TENANTCUSTOMER ){
				Update_normal();
			}
		}

		// 決定キーが押された処理
		public void PushSelectKey(){
			// No selection while the middle window is shown.
			if( apdat_.frmTest_.Ch_DrawMiddleWindow() )	return;
			if( camera_mode == Camera.CAMERA_MODE_NORMAL ){
				
			}else
			if( camera_mode == Camera.CAMERA_MODE_SCOPE_NORMAL ){
				
			}else
			
			if( camera_mode == Camera.CAMERA_MODE_SCOPE_FOLLOW ){
				// Any held arrow key leaves follow mode and drops the scope, so the KEY_3 check
				// below no longer fires.
				if( canvas_.CheckKeyState( Canvas.KEY_UP ) ||
					canvas_.CheckKeyState( Canvas.KEY_DOWN ) ||
					canvas_.CheckKeyState( Canvas.KEY_LEFT ) ||
					canvas_.CheckKeyState( Canvas.KEY_RIGHT ) ){
					camera_mode = Camera.CAMERA_MODE_TENANTCUSTOMER;
					scope_obj = null;
				}
				// KEY_3 opens an info form chosen by regular_info: 1 opens the regular-customer
				// form, 0 the ordinary-customer form, and 2 the clerk form. For the clerk form,
				// SubForm.clerk is set from apdat_.clerk[clerk_id] before the form is built.
				if( canvas_.CheckKeyPulse( Canvas.KEY_3 ) && scope_obj!=null ){
					if( scope_obj.c_data.regular_info == 1/*CustomerData.REGULAR_PRE*/ ){
						form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_REGULAR_INFO,scope_obj.c_data.id_);
			            apdat_.frmTest_.Push(sf);
			            sf.human_id = scope_obj.id;
					}
					else if( scope_obj.c_data.regular_info == 0/*CustomerData.REGULAR_NORMAL*/ ){
						form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_ITIGEN_INFO,scope_obj.c_data.id_);
			            apdat_.frmTest_.Push(sf);
			            sf.human_id = scope_obj.id;
					}
					else if( scope_obj.c_data.regular_info == 2/*CustomerData.REGULAR_CLERK*/ ){
						SubForm.clerk = apdat_.clerk[scope_obj.clerk_id];
						form.SubForm sf = new form.SubForm(SubForm.TYPE_CLERK_INFO);
			            sf.human_id = scope_obj.id;
			            apdat_.frmTest_.Push(sf);
					}
					return;
				}
				// Drops the scope when the human no longer exists.
				if( scope_obj != null &&
					scope_obj.flg_exist == 0){
					scope_obj = null;
				}
			}else
			
			if( camera_mode == Camera.CAMERA_MODE_TENANTCUSTOMER ){
				// flg_info marks a KEY_3 press this frame; picking is allowed only while the
				// cursor is visible.
				bool flg_info = false;
				if( canvas_.CheckKeyPulse( Canvas.KEY_3 ) )	flg_info = true;
				// オブジェクト選択のフラグ
				bool flg_clr_select = false;
				if( notDisp_cnt > 0 )				flg_clr_select = true;
				// The remembered scope survives only while the cursor is visible and no arrow key
				// is repeating; in every other case it is cleared.
				if( flg_clr_select == true &&
					scope_obj != null &&
					!canvas_.CheckKeyRepeat( Canvas.KEY_UP ) && !canvas_.CheckKeyRepeat( Canvas.KEY_DOWN ) && !canvas_.CheckKeyRepeat( Canvas.KEY_LEFT ) && !canvas_.CheckKeyRepeat( Canvas.KEY_RIGHT ))
				{
				}else{
					scope_obj = null;
				}

				HumanManager hman = HumanManager.GetInstance();
				bool isHit_human = false;
				int hit_no = -1;
				// Scans humans in array order and takes the first existing one whose box meets the
				// cursor box. For a cursor at (100,50), the cursor box starts at (97,53) with size
				// 6. A human at (95,40) has a 14x23 box starting at (88,63).
				for( int i=0; i<HumanManager.HUMAN_NUM; i++ ){
					if( hman.human_k[i].flg_exist == 0 )	continue;
					isHit_human = bririlin.unity.util.GameUtil.
                          ChRectHitRect( this.cursor_pos.x - Camera.HIT_R/2, this.cursor_pos.y + Camera.HIT_R/2, Camera.HIT_R, Camera.HIT_R,
                                          hman.human_k[i].screen_pos.x-7, hman.human_k[i].screen_pos.y+23, 14, 23 );
					if( isHit_human == true ){
						hit_no = i;
						break;
					}
				}
				// A human hit always returns after clearing select_obj, so tenant handling is
				// skipped for that press.
				if( isHit_human == true ){
					if( flg_clr_select == true ){
						Human_K human_k = hman.human_k[hit_no];
						human_k.flg_hitCursor = true;
						scope_obj = human_k;
					}
					if( flg_info == true ){
						Human_K human_k = hman.human_k[hit_no];
						if( human_k.c_data.regular_info == 1 /*CustomerData.REGULAR_PRE*/ ){
							form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_REGULAR_INFO,human_k.c_data.id_);
				            sf.human_id = human_k.id;
				            apdat_.frmTest_.Push(sf);
				        }else
				        if( human_k.c_data.regular_info == 0/*CustomerData.REGULAR_NORMAL*/ ){
				        	form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_ITIGEN_INFO_DEPART,human_k.c_data.id_);
				            sf.human_id = human_k.id;
				            apdat_.frmTest_.Push(sf);
				        }else
						if( human_k.c_data.regular_info == 2/*CustomerData.REGULAR_CLERK*/ ){
							SubForm.clerk = apdat_.clerk[human_k.clerk_id];
							form.SubForm sf = new form.SubForm(SubForm.TYPE_CLERK_INFO);
				            sf.human_id = human_k.id;
				            apdat_.frmTest_.Push(sf);
						}
					}
					select_obj = null;
					return;
				}else
				if( !isHit_human && scope_obj != null && flg_info ){
					Human_K human_k = scope_obj;
					if( human_k.c_data.regular_info == 1 /*CustomerData.REGULAR_PRE*/ ){
						form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_REGULAR_INFO,human_k.c_data.id_);
			            sf.human_id = human_k.id;
			            apdat_.frmTest_.Push(sf);
			        }else
			        if( human_k.c_data.regular_info == 0/*CustomerData.REGULAR_NORMAL*/ ){
			        	form.SubForm sf = new form.SubForm(SubForm.TYPE_CUSTOMER_ITIGEN_INFO_DEPART,human_k.c_data.id_);
			            sf.human_id = human_k.id;
			            apdat_.frmTest_.Push(sf);
			        }else
					if( human_k.c_data.regular_info == 2/*CustomerData.REGULAR_CLERK*/ ){
						SubForm.clerk = apdat_.clerk[human_k.clerk_id];
						form.SubForm sf = new form.SubForm(SubForm.TYPE_CLERK_INFO);
			            sf.human_id = human_k.id;
			            apdat_.frmTest_.Push(sf);
					}
		            
					select_obj = null;
					return;
				}
				// Any remaining scope blocks tenant selection.
				if( scope_obj != null ){
					select_obj = null;
					return;
				}

				// 選択位置を取得
				int adr_x = cursor_address[0];
				int adr_y = cursor_address[1];

				bool isHit_base= false;
				// An address outside the map skips all tenant handling.
				if( adr_x < 0 || adr_x >= Map.HOUSE_NUM || adr_y < 0 ||  adr_y >= Map.FLOOR_NUM ){
				}else{
					Tenant _tenant = Map.GetInstance().tenant[adr_y][adr_x];
					if( _tenant.flg_exist && _tenant.chip_tenant != null ){
						// Resolves to the tenant cell at body_y[0], body_x[0], so a tenant
						// covering several cells is handled through that first body cell.
						Tenant _select_tenant = Map.GetInstance().tenant[_tenant.body_y[0]][_tenant.body_x[0]];
						
						ChipModel _chip = _select_tenant.chip_tenant;

						if( _select_tenant.tenantData!= null ){
							
							if( flg_clr_select == true ){
								_select_tenant.flg_hitCursor = true;
							}
							// お客様レベルアップ
							if( flg_info == true ){
								
								// システム説明
								int num_next = _chip.GetNumNextLvUp(_select_tenant.tenantData.tenant_lv);
								// KEY_3 priority is level-up, then slot release, then the info
								// form. A level-up consumes the required customers; for example,
								// 12 customers with a requirement of 10 leaves 2 and raises the
								// level.
								if( _select_tenant.tenantData.tenant_numCustomer >= num_next ){
									_select_tenant.tenantData.tenant_numCustomer -= num_next;
									_select_tenant.tenantData.Tenant_lvUp(_chip);
								}else
								if( _select_tenant.tenantData.ChSlotRelease() == true ){
									_select_tenant.tenantData.Click_slotRelease();
								}else{

									// && binds tighter than ||. Without touch selection the form
									// opens at once. With touch, the first press only stores
									// select_obj, and a later press on the same tenant, marked as
									// hit, opens the form.
									if( select_touch == false ||
										select_obj == _select_tenant &&
										_select_tenant.flg_hitCursor == true ){
										select_obj = null;
										// 説明フォームを開く

	                                        //チュートリアル用、テナント情報を開いた時に右スクロールバーについて教える
	                                    if( BitUtil.Check( apdat_.save_.ints[7], 1<<12 ) == false ){
	                                    	apdat_.frmTest_.Push( SubForm.MakeTalkForm( -1, "テナント情報では、右側のスクロールバーを下に移動すると、詳しい情報が確認できますよ。", string.Empty) );
	                                        apdat_.save_.ints[7]|=(1<<12);
	                                    }

	                                    SubForm sf = new SubForm(SubForm.TYPE_TENANT_INFO);
	                                    apdat_.frmTest_.Push( sf );
	                                    sf.SetTenant(_select_tenant);
									}
									else{
										select_obj = _select_tenant;
									}
									// Returning here skips the final clearing of select_obj.
									return;
								}
							}
						}
					}
				}

				//画面情報
				if( flg_info == true &&
					isHit_base == false ){
					// Otherwise an info press that selected nothing clears select_obj.
					select_obj = null;
				}
			}
		}

		public void Update(){
		}

        // 通常のカメラワークをする
		public void Update_normal(){
			// Refreshes MAP_SCREEN_W/H from the game view each frame; the edge fields stay as they
			// were until SetMapPosData runs.
			UpdateScreenPosData();
			Canvas canvas_ = Canvas.GetInstance();

			// 回すと元のデータを書き換えるので退避
			old_pos.Set(pos);
			old_cursorPos.Set(cursor_pos);
			// init
			a.Set(0, 0, 0);
			v.Set(0, 0, 0);
			int vx = 0;
			int vy = 0;
			// カーソル移動量
			int move_speed;
			int push_speed;
			// Speed tier from how long movement has lasted; see cursorPressCnt_.
			if( cursorPressCnt_ <= 3 ){
				move_speed = 3;
				push_speed = 3;
			}else if( cursorPressCnt_ <= 20 ){
				move_speed = 6;
				push_speed = 5;
			}else{
				move_speed = 12;
				push_speed = 9;
			}

            //-----カーソル移動
			bool flg_push_left = canvas_.CheckKeyState(Canvas.KEY_LEFT);
			bool flg_push_right = canvas_.CheckKeyState(Canvas.KEY_RIGHT);
			bool flg_push_up = canvas_.CheckKeyState(Canvas.KEY_UP);
			bool flg_push_down = canvas_.CheckKeyState(Canvas.KEY_DOWN);
			bool flg_auto_move = false;
			if( flg_push_left == false &&
				flg_push_right == false &&
				flg_push_up == false &&
				flg_push_down == false ){
				
				// With no arrow key held, a touch in states 1 to 5 near a view edge acts like an
				// arrow key: above y 46, within 24 of either side, or below VIEW_H - 24, since
				// SCREEN_H_START cancels out of the bottom test.
				if( (TestForm.state_ == 1 ||
					TestForm.state_ == 2 ||
					TestForm.state_ == 3 ||
					TestForm.state_ == 4 ||
					TestForm.state_ == 5 ) &&
				   MyFormBase.view_.CheckFirstTouch(Canvas.KEY_OK) &&
					TestForm.isBuildTrack_ == false &&
					TestForm.touchBuildDrag_ == true){
					int x = MyFormBase.view_.lastTouchX;
					int y = MyFormBase.view_.lastTouchY;
					int screen_x = TestForm.VIEW_W;
					int screen_y = TestForm.VIEW_H-Map.SCREEN_H_START;
					
					if( y < 46 ){
						flg_push_up = true;
					}
					if( x > 0 + screen_x - 24 ){
						flg_push_right = true;
					}
					if( y > Map.SCREEN_H_START + screen_y - 24 ){
						flg_push_down = true;
					}
					if( x < 24 ){
						flg_push_left = true;
					}
					
					flg_auto_move = flg_push_up ||
									flg_push_right ||
									flg_push_down ||
									flg_push_left;
				}
			}
            // 斜め
            if( flg_push_right && flg_push_up ){
                vx = push_speed/1;
                vy = push_speed/1;
            }else
            if( flg_push_right && flg_push_down ){
                vx = push_speed/1;
                vy = -push_speed/1;
            }else
            if( flg_push_left && flg_push_up ){
                vx = -push_speed/1;
                vy = push_speed/1;
            }else
            if( flg_push_left && flg_push_down ){
                vx = -push_speed/1;
                vy = -push_speed/1;
            }else
            // 縦横
            if( flg_push_up ){
                vy = move_speed;
            }else
            if( flg_push_down ){
                vy = -move_speed;
            }else
            if( flg_push_right ){
                vx = move_speed;
            }else
            if( flg_push_left ){
                vx = -move_speed;
            }
			v.Set( vx, vy, 0 );
			cursor_pos.Add(v);
			
			// 画面をカーソルに追従させる(整合性が取れるように、押されていないボタンは取る)
            //-----カメラの補正移動
			if( flg_push_left == true ||
				flg_push_right == true ||
				flg_push_up == true ||
				flg_push_down == true ){
				// For touch edge scrolling the camera moves by the same vector as the cursor,
				// keeping the cursor's spot on screen. Key movement instead re-centres the camera
				// on the cursor and clamps it.
				if( flg_auto_move ){
					pos.x += vx;
					pos.y += vy;
				}else{
					Log.Info( "★★", null );
					// カメラ移動域をセット
	                SetCameraRect();
					// カメラ移動域の左端を設定
					int cal_limit_left = Camera.limit_left-Camera.CURSOR_MOVE_X + 120;
					// カメラ移動域の右端を設定
					int cal_limit_right = Camera.limit_right+Camera.CURSOR_MOVE_X;
					// カメラ移動域の上端を設定
					int cal_limit_top = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP- 120;
					// カメラ移動域の下端を設定
					int cal_limit_bottom = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN+ 120;

					// 初期位置指定
					pos.x = cursor_pos.x + form.MyFormBase.view_.GetGameWidth()/2 - ( form.TestForm.GetGameWidth()/2 );
					pos.y = cursor_pos.y - 120 +  form.TestForm.GetGameHeight()/2 +14;
					pos.x = AppData.ClampMin((int)pos.x, cal_limit_left);
					pos.y = AppData.ClampMax((int)pos.y, cal_limit_top);

					pos.x = AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right+152);
					pos.x -= form.TestForm.GetGameWidth();
					pos.y = AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom-150);
					pos.y +=  form.TestForm.GetGameHeight();
				}
			}
			
            // A still frame resets the speed tier.
            if( vx == 0 && vy == 0 )	cursorPressCnt_ = 0;
            else						cursorPressCnt_++;

            //-----setting
			// カメラ移動域をセット
            SetCameraRect();
			// カーソルがいるのアドレスを算出
			cursor_address = Map.GetInstance().GetAddressFromScreen(cursor_pos.x,cursor_pos.y,cursor_address);
			
			// カーソル移動したら非表示のカウントをリセット
			if( cursor_pos.x != old_cursorPos.x || cursor_pos.y != old_cursorPos.y ){
				// Any cursor move keeps the cursor shown for NOTDISP_MAX more frames.
				notDisp_cnt = Camera.NOTDISP_MAX;
			}
			if( notDisp_cnt > 0 ){
				notDisp_cnt--;
			}
            }

		// スコープ
		public void Update_scope(){
			// 回すと元のデータを書き換えるので退避
			old_pos.Set(pos);
			old_cursorPos.Set(cursor_pos);
			//---------
			if( scope_obj == null )	return;
			
			Log.Info("=====================================================", null);
			Log.Info("scope_obj.screen_pos.x : " + (int)scope_obj.screen_pos.x, null);
			Log.Info("scope_obj.screen_pos.y : " + (int)scope_obj.screen_pos.y, null);
			pos.Set(scope_obj.screen_pos);
			// Places the camera relative to the human. For a 240x320 game view, x is shifted by
			// 120 - 120 = 0 and y by -90 + 160 = 70; SetCameraRect then clamps the result.
			pos.x += 120-form.TestForm.GetGameWidth() / 2;
			pos.y += -90+form.TestForm.GetGameHeight() / 2;
			// カメラ移動域をセット
			SetCameraRect();
            
			// カーソルがいるのアドレスを算出
			cursor_address = Map.GetInstance().GetAddressFromScreen(cursor_pos.x,cursor_pos.y,cursor_address);
			
			Canvas canvas_ = Canvas.GetInstance();
			
			// スコープ中にキー操作をするとすぐ消え、通知OFF
			if( canvas_.CheckKeyState( Canvas.KEY_LEFT ) ||
				canvas_.CheckKeyState( Canvas.KEY_RIGHT ) ||
				canvas_.CheckKeyState( Canvas.KEY_UP ) ||
				canvas_.CheckKeyState( Canvas.KEY_DOWN ) ){
				// Arrow keys keep the cursor visible while in scope mode.
				notDisp_cnt = Camera.NOTDISP_MAX;
			}
			// 非表示カウントが0になるは非表示に
			if( notDisp_cnt > 0 ){
				notDisp_cnt--;
			}
		}

		/// <summary>
		/// Update the auto focus.
		/// </summary>
		public void Update_autoFocus(){
			
			//この2行をやらないと、目的地に止まらず画面がビビる？
			// 回すと元のデータを書き換えるので退避
			old_pos.Set(pos);
			old_cursorPos.Set(cursor_pos);
			
			// Integrates acceleration into velocity and velocity into the cursor, using v and a
			// prepared by SetAutoFocusMode for the target distance.
			v.Add( a );
			cursor_pos.Add( v );

			// カメラ移動域の左端を設定
			int cal_limit_left = Camera.limit_left-Camera.CURSOR_MOVE_X + 120;
			// カメラ移動域の右端を設定
			int cal_limit_right = Camera.limit_right+Camera.CURSOR_MOVE_X;
			// カメラ移動域の上端を設定
			int cal_limit_top = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP-120;
			// カメラ移動域の下端を設定
			int cal_limit_bottom = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN+120;

			// 初期位置指定
            pos.x = cursor_pos.x + form.MyFormBase.view_.GetGameWidth()/2 - ( form.TestForm.GetGameWidth()/2 );
            pos.y = cursor_pos.y - 120 +  form.TestForm.GetGameHeight()/2 +14;
			// y follows the cursor as in Update_normal and is clamped vertically; x is then
			// replaced by a scale-dependent offset.
			pos.y = main.AppData.ClampMax((int)pos.y, cal_limit_top);

			pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom-150);
			pos.y +=  form.TestForm.GetGameHeight();

			float fixedX;
			// Scale above 100 uses 0.6*scale: at 150 this gives -10 in landscape and 30 in
			// portrait. Otherwise 1.6*scale is used: at 100 this gives -90 in landscape and 0 in
			// portrait.
			if( form.TestForm.scale_ > 100 ){
				if( form.MyFormBase.view_.GetGameWidth() > form.MyFormBase.view_.GetGameHeight() ) fixedX = (float)(0.6*form.TestForm.scale_-100);
				else fixedX = (float)(0.6*form.TestForm.scale_-60);
			}else{
				if( form.MyFormBase.view_.GetGameWidth() > form.MyFormBase.view_.GetGameHeight() ) fixedX = (float)(1.6*form.TestForm.scale_-250);
				else fixedX = (float)(1.6*form.TestForm.scale_-160);
			}
			pos.x = cursor_pos.x + fixedX;

			Log.Info("TestForm.view_.getGameWidth()/2  - TestForm.getGameWidth()/2 : " + ( form.MyFormBase.view_.GetGameWidth()/2 -(form.TestForm.GetGameWidth()/2) ), null);
			// Reapplies the full strict clamp on both axes to the chosen position.
			AdjustCameraPad();

			// カーソルがいるのアドレスを算出
			cursor_address = Map.GetInstance().GetAddressFromScreen(cursor_pos.x,cursor_pos.y,cursor_address);
			// カーソル移動したら非表示のカウントをリセット
			if(cursor_pos.x != old_cursorPos.x || cursor_pos.y!=old_cursorPos.y){
				notDisp_cnt = Camera.NOTDISP_MAX;
			}
			// 非表示カウントが0になるは非表示に
			if( notDisp_cnt > 0 ){
				notDisp_cnt--;
		    }
		}

		public bool Update_autoFocus2(){

            //この2行をやらないと、目的地に止まらず画面がビビる？
			// 回すと元のデータを書き換えるので退避
			old_pos.Set(pos);
			old_cursorPos.Set(cursor_pos);
			
			// Derives per-axis step sizes from the absolute x and y distances to the target and
			// 12f; the sign is set toward the target below.
			v.x = GameUtil.RateChA(JMath.Abs(scope_obj.screen_pos.x - cursor_pos.x), JMath.Abs(scope_obj.screen_pos.y - cursor_pos.y), 12f);
			v.y = GameUtil.RateChB(JMath.Abs(scope_obj.screen_pos.x - cursor_pos.x), JMath.Abs(scope_obj.screen_pos.y - cursor_pos.y), 12f);
			
            if( scope_obj.screen_pos.x < cursor_pos.x ) v.x = -v.x;
            if( scope_obj.screen_pos.y < cursor_pos.y ) v.y = -v.y;

			cursor_pos.Add( v );
			
			// A product of zero or less means the cursor reached or crossed the target on that
			// axis, so it snaps there. Example: old x 100, target 110, new x 115 gives (-10)*(5) =
			// -50, so x becomes 110.
			if( (old_cursorPos.x - scope_obj.screen_pos.x) * (cursor_pos.x - scope_obj.screen_pos.x) <= 0 )		cursor_pos.x = scope_obj.screen_pos.x;
			if( (old_cursorPos.y - scope_obj.screen_pos.y) * (cursor_pos.y - scope_obj.screen_pos.y) <= 0 )		cursor_pos.y = scope_obj.screen_pos.y;

			// The camera sits on the cursor and SetCameraRect then clamps it.
			pos.Set(cursor_pos);

			// カメラ移動域をセット
            SetCameraRect();

			// カーソルがいるのアドレスを算出
			cursor_address = Map.GetInstance().GetAddressFromScreen(cursor_pos.x,cursor_pos.y,cursor_address);
            // カーソル移動したら非表示のカウントをリセット
			if(cursor_pos.x != old_cursorPos.x || cursor_pos.y!=old_cursorPos.y){
				notDisp_cnt = Camera.NOTDISP_MAX;
			}
			// 非表示カウントが0になるは非表示に
			if( notDisp_cnt > 0 ){
				notDisp_cnt--;
			}

			// Exact equality works because of the snapping above.
			if( cursor_pos.x == scope_obj.screen_pos.x && cursor_pos.y == scope_obj.screen_pos.y ){
				return true;
			}else{
				return false;
			}
		}
        public void SetCameraRect() {
			// カメラ移動域をセット(MAPより小さい時)
			if( Map.flg_cameraFlg==0 ){
				// カメラ(画面)の左位置を設定
				//カメラ位置左制限
				int threshold_x = 120;
				int threshold_y = 120;
				
				Log.Info("■■■■■■■■■■■■■■■■■■■■", null);
				Log.Info("MAP_SCREEN_LEFT  : " + MAP_SCREEN_LEFT, null);
				Log.Info("MAP_SCREEN_RIGHT : " + MAP_SCREEN_RIGHT, null);
				
				if( pos.x < Camera.MAP_SCREEN_LEFT+threshold_x ){
					pos.x = Camera.MAP_SCREEN_LEFT + threshold_x;
				}
				if( pos.x > Camera.MAP_SCREEN_RIGHT-threshold_x ){
					pos.x = Camera.MAP_SCREEN_RIGHT - threshold_x;
				}
				if( pos.y < Camera.MAP_SCREEN_BOTTOM+threshold_y ){
					pos.y = Camera.MAP_SCREEN_BOTTOM + threshold_y;
				}
				if( pos.y > Camera.MAP_SCREEN_TOP-threshold_y ){
					pos.y = Camera.MAP_SCREEN_TOP - threshold_y;
				}
				//カーソル位置左制限
				if( cursor_pos.x < (Camera.MAP_SCREEN_LEFT+CURSOR_LIMIT_OFF[2]) ){
					cursor_pos.x =  Camera.MAP_SCREEN_LEFT+CURSOR_LIMIT_OFF[2];
				}
				//カーソル位置右制限
				if( cursor_pos.x > (Camera.MAP_SCREEN_RIGHT+CURSOR_LIMIT_OFF[3]) ){
					cursor_pos.x =  Camera.MAP_SCREEN_RIGHT+CURSOR_LIMIT_OFF[3];
				}
				//カーソル位置下制限
				if( cursor_pos.y < (Camera.MAP_SCREEN_BOTTOM+CURSOR_LIMIT_OFF[1]) ){
					cursor_pos.y = Camera.MAP_SCREEN_BOTTOM+CURSOR_LIMIT_OFF[1];
				}
				//カーソル位置上制限
				if( cursor_pos.y > (Camera.MAP_SCREEN_TOP+CURSOR_LIMIT_OFF[0]) ){
					cursor_pos.y = Camera.MAP_SCREEN_TOP+CURSOR_LIMIT_OFF[0];
				}
			}else{
			// Mapと同じくらいならカメラを動かす
			// カメラ移動域の左端を設定
			int cal_limit_left = Camera.limit_left-Camera.CURSOR_MOVE_X + 120;
			// カメラ移動域の右端を設定
			int cal_limit_right = Camera.limit_right+Camera.CURSOR_MOVE_X;
			// カメラ移動域の上端を設定
			int cal_limit_top = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP - 120;
			// カメラ移動域の下端を設定
			int cal_limit_bottom = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN + 120;
            // カメラのサイズ変更に伴う固定位置変更用
            int hensaLimit_left = Camera.limit_left - Camera.CURSOR_MOVE_X + 120 - 120;
            int hensaLimit_up = Camera.limit_top + Camera.CURSOR_MOVE_Y_UP - 120 - 120;
                
            int padX = 0;
            int padY = 0;

				// During a resize, each edge that is outside the strict bounds moves one modosu
				// step back per call. Once all four edges are inside, resizeNow and touchNow are
				// cleared, so the strict clamp below applies in that same call.
				if( resizeNow ){
                if (pos.x < cal_limit_left - padX) {
                    pos.x += modosuXSpeed;
                }
                // カメラ移動域の上端を設定
				if( pos.y > cal_limit_top + padY){
                    pos.y -= modosuYSpeed;
				}

                if (pos.x + form.TestForm.GetGameWidth() > cal_limit_right + 152 + padX) {
                        pos.x -= modosuXSpeed;
                }
                // カメラ移動域の下端を設定
				if( pos.y - form.TestForm.GetGameHeight()  < cal_limit_bottom - 150 - padY ){
                    pos.y += modosuYSpeed;
				}

                //ちょこちょこと位置修正
                modosuXSpeed *= 0.82f;
                modosuYSpeed *= 0.82f;
                //一定値以下で停止
                if (modosuXSpeed < 3) {
                    modosuXSpeed = 3;
                }
                if (modosuYSpeed < 3) {
                    modosuYSpeed = 3;
                }
                
                if (pos.x >= cal_limit_left - padX
                && pos.y <= cal_limit_top + padY
                && pos.x + form.TestForm.GetGameWidth() <= cal_limit_right + 152 + padX
                && pos.y - form.TestForm.GetGameHeight() >= cal_limit_bottom - 150 - padY) {
                    resizeNow = false;
                    touchNow = false;
				}
				}

                //重たいので描画限界な気がする
				if( touchNow ){
					pos.x = main.AppData.ClampMin((int)pos.x, hensaLimit_left - padX - 50);
					pos.y = main.AppData.ClampMax((int)pos.y, hensaLimit_up + 220 + padY + 50);

					pos.x = main.AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right + 152 + 150 + padX + 50);
					pos.x -= form.TestForm.GetGameWidth();
					pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom - 150 - 150 - padY );
					pos.y += form.TestForm.GetGameHeight();
				} else {
					pos.x = main.AppData.ClampMin((int)pos.x, cal_limit_left - padX);
					pos.y = main.AppData.ClampMax((int)pos.y, cal_limit_top + padY);

					pos.x = main.AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right + 152 + padX);
					pos.x -= form.TestForm.GetGameWidth();
					pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom-150 - padY );
					pos.y += form.TestForm.GetGameHeight();
                    resizeNow2 = true;
				}
                //リザルトの時は通常どおり
				if( form.TestForm.state_ == 1
                    || form.TestForm.state_ == 2
                    || form.TestForm.state_ == 4 ){
					// States 1, 2 and 4 always get the strict bounds, even during a touch.
					pos.x = main.AppData.ClampMin((int)pos.x, cal_limit_left - padX);
					pos.y = main.AppData.ClampMax((int)pos.y, cal_limit_top + padY);

					pos.x = main.AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right + 152 + padX);
					pos.x -= form.TestForm.GetGameWidth();
					pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom - 150 - padY);
					pos.y += form.TestForm.GetGameHeight();
                    resizeNow2 = true;
				}
                //おすすめタブ選択した時にちょっとだけ解除する
                if (form.TestForm.state_ == form.TestForm.STATE_SETTOP_CUSTOMER
                && TestForm.tenantAllNow > 0) {
                    // In STATE_SETTOP_CUSTOMER the strict clamp applies for as many calls as
                    // tenantAllNow counts down.
                    pos.x = main.AppData.ClampMin((int)pos.x, cal_limit_left - padX);
                    pos.y = main.AppData.ClampMax((int)pos.y, cal_limit_top + padY);

                    pos.x = main.AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right + 152 + padX);
                    pos.x -= form.TestForm.GetGameWidth();
                    pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom - 150 - padY);
                    pos.y += form.TestForm.GetGameHeight();
                    resizeNow2 = true;

                    if (TestForm.tenantAllNow > 0) {
                        TestForm.tenantAllNow--;
                    }
                    if (TestForm.tenantAllNow <= 0) {
                        TestForm.tenantAllNow = 0;
                    }
                }
                
                // A touch cancels inertia. Otherwise the camera slides against the drag in x and
                // with it in y; e.g. dragSpeedX 10 at scale_ 200 moves pos.x by -5 and leaves a
                // speed of 8.6. This step runs after the clamps, so its result is not clamped
                // until the next call.
                if( touchNow ){
                    dragSlideNow = false;
                } else if (dragSlideNow && !resizeNow) {
                    //一定値以下で停止
                    if (dragSpeedX >= 0 && (int)dragSpeedX / 3 == 0) {
                        dragSpeedX = 0;
                    }
                    if (dragSpeedX <= 0 && (int)dragSpeedX / 3 == 0) {
                        dragSpeedX = 0;
                    }
                    if (dragSpeedY <= 0 && (int)dragSpeedY / 3 == 0) {
                        dragSpeedY = 0;
                    }
                    if (dragSpeedY >= 0 && (int)dragSpeedY / 3 == 0) {
                        dragSpeedY = 0;
                    }
                    pos.x -= dragSpeedX*100/form.TestForm.scale_;
                    pos.y += dragSpeedY*100/form.TestForm.scale_;
                    //ちょこちょこと位置修正
                    dragSpeedX *= 0.86f;
                    dragSpeedY *= 0.86f;  
                }
                
            // カメラ移動域の左端を設定
			int cal_limit_left2 = Camera.limit_left-Camera.CURSOR_MOVE_X;
				// カメラ移動域の右端を設定
				int cal_limit_right2 = Camera.limit_right+Camera.CURSOR_MOVE_X;
				// カメラ移動域の上端を設定
				int cal_limit_top2 = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP;
				// カメラ移動域の下端を設定
				int cal_limit_bottom2 = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN;
			//カーソルサイズ変更に当たり判定とカメラサイズは影響しない
				//カーソル位置左制限
				if( cursor_pos.x < ( cal_limit_left2 + CURSOR_LIMIT_OFF[2] ) ){
					// The cursor bounds ignore touch and resize state. They are x in limit_left -
					// 160 .. limit_right + 182 and y in limit_bottom - 158 .. limit_top + 298.
					cursor_pos.x =  cal_limit_left2 + CURSOR_LIMIT_OFF[2];
				}
				//カーソル位置右制限
				if( cursor_pos.x > ( cal_limit_right2 + CURSOR_LIMIT_OFF[3] ) ){
					cursor_pos.x =  cal_limit_right2 + CURSOR_LIMIT_OFF[3];
				}
				//カーソル位置下制限
				if( cursor_pos.y < ( cal_limit_bottom2 + CURSOR_LIMIT_OFF[1] ) ){
					cursor_pos.y = cal_limit_bottom2 + CURSOR_LIMIT_OFF[1];
				}
				//カーソル位置上制限
				if( cursor_pos.y > ( cal_limit_top2 + CURSOR_LIMIT_OFF[0] ) ){
					cursor_pos.y = cal_limit_top2 + CURSOR_LIMIT_OFF[0];
				}
			}
		}

		/// <summary>
		/// Draw the specified g.
		/// </summary>
		/// <param name='g'>
		/// G.
		/// </param>
		public void Draw(Graphics g){
			// Draws only when the top form's id is 2.
			if( form.FormManager.GetInstance().GetTopForm().GetId() != 2 )	return;
			//
			if( apdat_.frmTest_.Ch_DrawMiddleWindow() && TestForm.state_ == TestForm.STATE_SETTOP_CUSTOMER )		return;
			//
			int[] out_arr = ConvertScreenToCamera(cursor_pos);
			// カーソル描画
			if( camera_mode == Camera.CAMERA_MODE_AUTO_FOCUS && scope_obj != null ){
				// In AUTO_FOCUS with a scope, neither the cursor nor the marker is drawn.
				return;
			}else{
				// The cursor image depends on the mode; SCOPE_FOLLOW draws no cursor.
				// FLG_DISP_HITR 1 adds a yellow HIT_R box.
				if( notDisp_cnt > 0 ){
					if( camera_mode == Camera.CAMERA_MODE_NORMAL ||
						camera_mode == Camera.CAMERA_MODE_AUTO_FOCUS ||
						camera_mode == Camera.CAMERA_MODE_TENANTCUSTOMER ){
						g.DrawImage( apdat_.resCom_.img[2],	out_arr[0],	out_arr[1] );
						if( FLG_DISP_HITR == 1 ){
							g.SetColor( Graphics.GetColorOfRGB(255, 255, 0) );
							g.DrawRect( out_arr[0]-HIT_R/2, out_arr[1]-HIT_R/2, HIT_R, HIT_R );
						}
					}else
						if( camera_mode == Camera.CAMERA_MODE_SCOPE_NORMAL ||
						   camera_mode == Camera.CAMERA_MODE_AUTO_FOCUS2 ){
						g.DrawImage( apdat_.resCom2_.img[38],	out_arr[0],	out_arr[1] );
					}
						
				}
			}
			// スコープの時の目印
			if( scope_obj != null ){
				out_arr = ConvertGlobalToCamera(scope_obj.pos, draw_tmp);
				if( !GetInstance().pursuitHuman && camera_mode != Camera.CAMERA_MODE_TENANTCUSTOMER ){
					// Marker drawn 4 left of and 40 above the human's camera position.
					g.DrawImage( apdat_.resCom2_.img[26],	out_arr[0]-4,	out_arr[1]-40 );
				}
			}
		}

		///<summary>
		/// カーソル画像のドラッグを描画しない
		/// </summary>
		public void SetDrawCursorNo(){
			flg_drawCursorNo = true;
		}
		public bool GetDrawCursorNo(){
			return false;
		}
		
		/// <summary>
		/// グローバル座標から画面座標へ変換
		/// </summary>
		public static void ConvertGlobalToScreen(Vector3D global_pos, Vector3D screen_pos){
			// Maps each axis from the global range onto the current MAP_SCREEN range with
			// GameUtil.RateConvert; z over 0..96 maps to a 0..16 lift added to y.
			float x = GameUtil.RateConvert( global_pos.x, MAP_GLOBAL_LEFT, MAP_GLOBAL_RIGHT, MAP_SCREEN_LEFT, MAP_SCREEN_RIGHT, false );
			float y = GameUtil.RateConvert( global_pos.y, MAP_GLOBAL_TOP, MAP_GLOBAL_BOTTOM, MAP_SCREEN_TOP, MAP_SCREEN_BOTTOM, false );
			// 高さによる見かけ上の差も算出
			y += GameUtil.RateConvert( global_pos.z, 0, MAP_GLOBAL_Z_DIS, 0, 16, false );
			screen_pos.x = x;
			screen_pos.y = y;
		}
		/// <summary>
		/// スクリーン座標から画面座標へ変換
		/// </summary>
		public static void ConvertScreenToCamera(Vector3D screen_pos, Vector3D camera_pos){
			// Puts pos at camera (120,120) and flips y. Example: pos (0,-20) and screen (10,30)
			// give x 130 and y 240 - 170 = 70. The same vector may be passed as both arguments,
			// since the results are stored only at the end; inputs are truncated to int.
			int x = (int)screen_pos.x + 120 - (int)pos.x;
			int y = (int)screen_pos.y + 120 - (int)pos.y;
			// 上下反転
			y = 240-y;
			camera_pos.x = x;
			camera_pos.y = y;
		}
		
		public static int[] ConvertScreenToCamera(int[] screen_pos){
			// Returns the shared buffer, which is overwritten by the next call.
			int[] camera_pos = convertScreenToCamera_tmp1;
			camera_pos[0] = screen_pos[0] + 120 - (int)pos.x;
			camera_pos[1] = screen_pos[1] + 120 - (int)pos.y;
			// 上下反転
			camera_pos[1] = 240-camera_pos[1];
			return camera_pos;
		}
		
		/// <summary>
		/// グローバル座標から画面座標へ変換
		/// </summary>
		public static void ConvertGlobalToCamera(Vector3D global_pos, Vector3D camera_pos){
			// Converts in place through screen coordinates.
			ConvertGlobalToScreen(global_pos, camera_pos);
			ConvertScreenToCamera(camera_pos, camera_pos);
		}
		public static int[] ConvertGlobalToCamera(Vector3D global_pos, int[] var_out){
			// Goes through the shared temp vector and writes the result into var_out.
			ConvertGlobalToScreen(global_pos, temp);
			ConvertScreenToCamera(temp, temp);
			var_out[0] = (int)temp.x;
			var_out[1] = (int)temp.y;
			return var_out;
		}

		/// <summary>
		/// グローバル座標から画面座標へ変換
		/// </summary>
		private static int[] convertGlobalToScreen_tmp = new int[2];
		public static int[] ConvertGlobalToScreen(Vector3D global_pos){
			ConvertGlobalToScreen(global_pos, temp);
			// Returns a shared buffer; each call also overwrites temp.
			int[] ret_pos = convertGlobalToScreen_tmp;
			ret_pos[0] = (int)temp.x;
			ret_pos[1] = (int)temp.y;
			return ret_pos;
		}

		/// <summary>
		/// スクリーン座標から画面座標へ変換
		/// </summary>
		private static int[] convertScreenToCamera2_tmp = new int[2];
		public static int[] ConvertScreenToCamera(Vector3D screen_pos){
			// Returns a shared buffer; each call also overwrites temp.
			ConvertScreenToCamera(screen_pos, temp);
			int[] ret_pos = convertScreenToCamera2_tmp;
			ret_pos[0] = (int)temp.x;
			ret_pos[1] = (int)temp.y;
			return ret_pos;
		}

		/// <summary>
		/// 画面座標が表示範囲にかかるかどうか
		/// </summary>
		public static bool ChDisplayable(int c_x, int c_y, int w, int h){
			// Rejects a span only when it lies fully left of 0, or when its left edge is past the
			// game width. For width 240: c_x 250 with w 20 is kept (230), but c_x 270 is rejected
			// (250). Vertically, 30 extra units are allowed below.
			if( c_x - w < 0 ){
				if( c_x + w < 0 )	return false;
			}else
			if( c_x - w > form.TestForm.GetGameWidth() ){
				return false;
			}
			if( c_y - h < 0 ){
				if( c_y + h < 0 )	return false;
			}else
			if( c_y - h > form.TestForm.GetGameHeight() + 30 ){
				return false;
			}
			return true;
		}

		/// <summary>
		/// SetCamerePosDataから。ビルド画面でズームしたとか縦長になった等の、テキストビューのサイズからデータを再計算する。
		/// </summary>
		public static void SetMapPosData(){
			// Recomputes the edges from the current size; e.g. 240x320 gives left -120, right 120,
			// top 160, bottom -160. It should run after UpdateScreenPosData so the edges match the
			// new size.
			MAP_SCREEN_LEFT			= -Camera.MAP_SCREEN_W/ 2;
			MAP_SCREEN_RIGHT		= Camera.MAP_SCREEN_LEFT+ Camera.MAP_SCREEN_W;
			MAP_SCREEN_TOP			= Camera.MAP_SCREEN_H/ 2;
			MAP_SCREEN_BOTTOM		= Camera.MAP_SCREEN_TOP- Camera.MAP_SCREEN_H;
		}
		public static void UpdateScreenPosData() {
			MAP_SCREEN_W	= TestForm.GetGameWidth();
			MAP_SCREEN_H 	= TestForm.GetGameHeight();
		}

	    /// <summary>
	    /// CAMERA_MODE_TENANTCUSTOMER用のマップ描画カメラデータ計算
	    /// </summary>
		public void SetCameraLimitData(){
			// カメラ移動域のアドレス
			int adr_left = 15 - PlayerData.now_HNNum / 2;
			int adr_right = 15 - PlayerData.now_HNNum / 2 + PlayerData.now_HNNum;
			int adr_top = 5 + PlayerData.now_FNum;
			int adr_bottom = 5 - PlayerData.now_BFNum;

			limit_pos_lt 	= Map.GetInstance().GetScreenPosFromAddress(adr_left, adr_top, limit_pos_lt);
			limit_left 		= (int)limit_pos_lt.x;
			// カメラ移動域
			limit_top 		= (int)limit_pos_lt.y;

			limit_left_camera = (int)limit_pos_lt.x;
			limit_top_camera = (int)limit_pos_lt.y;

			limit_pos_rb 	= Map.GetInstance().GetScreenPosFromAddress(adr_right, adr_bottom, limit_pos_rb);
			limit_right 	= (int)limit_pos_rb.x;
			limit_bottom 	= (int)limit_pos_rb.y;
			
			limit_right_camera = (int)limit_pos_rb.x;
			limit_bottom_camera = (int)limit_pos_rb.y;

			// C# % and / truncate toward zero. With CURSOR_MOVE_Y_DOWN 280, -160 gives block -5
			// and remainder 0, so the base address is (15,0). With 290, -170 gives -5 and -10, so
			// the base is (15,0) moved 10 lower.
			int push_y = (120 - CURSOR_MOVE_Y_DOWN) % 32;
			int push_blockY = (120 - CURSOR_MOVE_Y_DOWN) / 32;

			limit_pos_base = Map.GetInstance().GetScreenPosFromAddress(15, 5+push_blockY, limit_pos_base );
			limit_pos_base.y += push_y;
		}

		/// <summary>
		/// カメラ移動域(オートフォーカス用)指定
		/// </summary>
		public void SetAutoFocusMode(Vector3D goal_screenPos){
			// Restarts the AUTO_FOCUS timer and sets per-axis v and a from the distance to the
			// goal and TIME_AUTOFOCUS; z stays zero.
			camera_mode = Camera.CAMERA_MODE_AUTO_FOCUS;
			cnt_autoFocus = 0;

			Vector3D dis = setAutoFocusMode_tmp;
			dis.Set( goal_screenPos.x-cursor_pos.x, goal_screenPos.y-cursor_pos.y, 0 );
			v.Set( 0, 0, 0 );
			a.Set( 0, 0, 0 );
			v.x = GameUtil.SetVStop( dis.x, TIME_AUTOFOCUS );
			a.x = GameUtil.SetAStop( dis.x, TIME_AUTOFOCUS );
			v.y = GameUtil.SetVStop( dis.y, TIME_AUTOFOCUS );
			a.y = GameUtil.SetAStop( dis.y, TIME_AUTOFOCUS );
		}

		/// <summary>
		/// カメラ移動域(オートフォーカス2用)指定
		/// </summary>
		public void SetAutoFocusMode2(){
			// Only switches the mode. scope_obj must already be set, because Update_autoFocus2
			// reads it without a check.
			camera_mode = Camera.CAMERA_MODE_AUTO_FOCUS2;
		}
		
		/// <summary>
		/// カメラ移動域(スコープ用)指定
		/// </summary>
		public void SetScopeMode(int h_id){
			// h_id must be a valid index into human_k.
			Human_K[] human_k = HumanManager.GetInstance().human_k;
			camera_mode = Camera.CAMERA_MODE_SCOPE_FOLLOW;
			scope_obj = human_k[h_id];
		}

		public void Serialize(java.io.OutputStream os) {
			// Writes six floats, camera xyz then cursor xyz. Deserialize must read them in the
			// same order; mode and limits are not saved.
			bririlin.unity.util.StreamUtil.WriteFloat(os, pos.x);
			bririlin.unity.util.StreamUtil.WriteFloat(os, pos.y);
			bririlin.unity.util.StreamUtil.WriteFloat(os, pos.z);
			bririlin.unity.util.StreamUtil.WriteFloat(os, cursor_pos.x);
			bririlin.unity.util.StreamUtil.WriteFloat(os, cursor_pos.y);
			bririlin.unity.util.StreamUtil.WriteFloat(os, cursor_pos.z);
		}

		public void Deserialize(java.io.InputStream stream) {
			pos.x = StreamUtil.ReadFloat(stream);
			pos.y = StreamUtil.ReadFloat(stream);
			pos.z = StreamUtil.ReadFloat(stream);
			cursor_pos.x = StreamUtil.ReadFloat(stream);
			cursor_pos.y = StreamUtil.ReadFloat(stream);
			cursor_pos.z = StreamUtil.ReadFloat(stream);
		}

		/// <summary>
		/// 指定した座標を写らないようにする
		/// </summary>
		public void ResetOffscreen(){
			// Sets the previous camera position to Int32.MaxValue, stored as a float.
			old_pos.x = Int32.MaxValue;
			old_pos.y = Int32.MaxValue;
		}

        /// <summary>
        /// カメラが目的地に行くスピードのリセット
        /// </summary>
        public static void SetModosuSpeed() {
          // Resets both easing speeds to modosuSpeedDefault (16).
          SetModosuSpeed(modosuSpeedDefault, modosuSpeedDefault);
        }
        public static void SetModosuSpeed(float xs, float ys){
            modosuXSpeed = xs;
            modosuYSpeed = ys;
        }
        /// <summary>
        /// The int overload converts to float and sets both axes.
        /// </summary>
        public static void SetModosuSpeed(int xys) {
            SetModosuSpeed(xys,xys);
        }

        /// <summary>
        /// カメラのスピードのリセット2
        /// </summary>
        public static void SetModosuSpeed2(){
			// カメラ移動域の左端を設定
			int cal_limit_left = Camera.limit_left-Camera.CURSOR_MOVE_X + 120;
			// カメラ移動域の右端を設定
			int cal_limit_right = Camera.limit_right+Camera.CURSOR_MOVE_X;
			// カメラ移動域の上端を設定
			int cal_limit_top = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP - 120;
			// カメラ移動域の下端を設定
			int cal_limit_bottom = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN + 120;

            // Sets each axis speed to a sixth of how far pos is past a strict bound, e.g. 60 past
            // the left bound gives 10. The right check runs after the left and overrides X; the
            // bottom check overrides Y. Axes already inside keep their earlier speeds.
            if (pos.x < cal_limit_left) {
                modosuXSpeed = cal_limit_left - pos.x;
                modosuXSpeed /= 6;
            }
            if( pos.y > cal_limit_top ){
                modosuYSpeed = pos.y - cal_limit_top;
                modosuYSpeed /= 6;
            }

            if (pos.x + form.TestForm.GetGameWidth() > cal_limit_right+152) {
                modosuXSpeed = (pos.x + form.TestForm.GetGameWidth()) - (cal_limit_right+152);
                modosuXSpeed /= 6;
            }
			if( pos.y - form.TestForm.GetGameHeight()  < cal_limit_bottom-150 ){
                modosuYSpeed = (cal_limit_bottom - 150) - (pos.y - form.TestForm.GetGameHeight());
                modosuYSpeed /= 6;
			}
        }
        public static void AdjustCameraPad() {
            // カメラ移動域の左端を設定
			int cal_limit_left = Camera.limit_left-Camera.CURSOR_MOVE_X + 120;
			// カメラ移動域の右端を設定
			int cal_limit_right = Camera.limit_right+Camera.CURSOR_MOVE_X;
			// カメラ移動域の上端を設定
			int cal_limit_top = Camera.limit_top+Camera.CURSOR_MOVE_Y_UP - 120;
			// カメラ移動域の下端を設定
			int cal_limit_bottom = Camera.limit_bottom-Camera.CURSOR_MOVE_Y_DOWN + 120;

			// Same strict clamp as the non-touch branch of SetCameraRect, as a static method
			// usable without the per-mode logic.
			pos.x = main.AppData.ClampMin((int)pos.x, cal_limit_left);
			pos.y = main.AppData.ClampMax((int)pos.y, cal_limit_top);

			pos.x = main.AppData.ClampMax((int)pos.x + form.TestForm.GetGameWidth(), cal_limit_right+152);
			pos.x -= form.TestForm.GetGameWidth();
			pos.y = main.AppData.ClampMin((int)pos.y - form.TestForm.GetGameHeight(), cal_limit_bottom-150);
			pos.y +=  form.TestForm.GetGameHeight();

			resizeNow2 = true;
        }
	}
}
