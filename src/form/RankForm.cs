/*
 * Shows a two-page high score screen: page 0 for clear points, page 1 for money. Init loads a
 * resource set and enters the top state, which also sets the soft labels. Update advances a frame
 * counter, switches pages on left or right key repeat, and pops the form when the back soft label
 * is pressed. Draw shifts the origin so a 240x240 layout sits centred on larger screens, then
 * _draw renders the window, the record text, the formatted score and three building images picked
 * by score tier. Finish disposes the resource set.
 */
namespace form
{
	using Graphics = bririlin.unity.ui.Graphics;
	using Canvas = bririlin.unity.ui.Canvas;
	using Font = bririlin.unity.ui.Font;
	using ResourceManager = bririlin.unity.ui.ResourceManager;
	using RecordStore = bririlin.unity.io.RecordStore;
	using Language = bririlin.unity.util.Language;
	using StringUtil = bririlin.unity.util.StringUtil;
	using JString = java.lang.JString;
	using GameView = surface.GameView;

	public class RankForm : MyFormBase
	{
		internal static readonly int BUILDING_MAX = 3;
		internal static readonly int BUILDING_SPACE = 52;

		private const int STATE_TOP = 0;

		/// <summary>
		/// Indexed by state_; each row holds the left and right indexes into
		/// main.AppData.softLabels_.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]
		{
			new int[] {0, 3},
		};

		internal int aa_imgId;
		private int frame_;
		private int frame2_;
		private int page_;
		private int chara_;
		private int state_;
		private ResourceManager resEvent_;
		/// <summary>
		/// Image index for each building slot; -1 leaves that slot empty.
		/// </summary>
		internal int[] building = new int[BUILDING_MAX];
		private const int RESEVENT_SEB_BG = 0;
		private const int RESEVENT_SEB_CHARA = 1;
		private const int RESEVENT_SEB_BOX = 1;
		private const int RESEVENT_SEB_MINIHAPPY = 2;

		public RankForm() : base(3)
		{
		}

		public override string ToString()
		{
			return "RankForm:" + state_;
		}

		public override bool Init()
		{
			base.Init();

			// リソース
			resEvent_ = new ResourceManager("img2.inf", "seb2.inf", null, null, null, null, null);
			resEvent_.Load(RecordStore.ReadRecord(1, 4), 3);

			ChangeState(STATE_TOP);
			return true;
		}

		public override bool Update()
		{
			base.Update();

            int PAGE_MAX = 2;
			// Drives the arrow bobbing in _draw.
			frame_ = (frame_ + 1) % int.MaxValue;

			if (state_ == STATE_TOP)
			{
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Adding PAGE_MAX before the modulo keeps the page non-negative: from page 0,
					// (0 - 1 + 2) % 2 = 1.
					page_ = (page_ - 1 + PAGE_MAX) % PAGE_MAX;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					page_ = (page_ + 1) % PAGE_MAX;
				}
				else if (apdat_.IsPushSoftLabel(main.AppData.SLABEL_BACK))
				{
					// The result of popping this form is returned as the update result.
					return formMan_.Pop();
				}
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);

			int sideSpace = 0;
			int titleHeight = 0;
			// Each axis is offset by half its size beyond 240, so a 320x240 view gives an origin
			// of (40, 0).
			if (MyFormBase.view_.GetGameWidth() > 240 || MyFormBase.view_.GetGameHeight() > 240)
			{
				sideSpace += (MyFormBase.view_.GetGameWidth() - 240) / 2;
				titleHeight += (MyFormBase.view_.GetGameHeight() - 240) / 2;
			}

			g.SetOrigin(sideSpace, titleHeight);

			// The finally block restores the origin even if drawing throws, so later drawing is
			// not shifted.
			try
			{
				_draw(g);
			}
			finally
			{
				g.SetOrigin(0, 0);
			}
		}

		private void _draw(Graphics g)
		{
            int PAGE_MAX = 2;
			Font font = g.GetFont(null);

			long score_record = apdat_.GetNetHighScore();

			long score_max_record = apdat_.GetHighScore();
			if (page_ == 1)
			{
				score_record = apdat_.GetMoneyNetHighScore();
				score_max_record = apdat_.GetMoneyHighScore();
			}

			if (state_ == STATE_TOP)
			{
				apdat_.DrawWindow(g, 200, 170, 0, LT("ハイスコア") + " " + (page_ + 1) + "/" + PAGE_MAX);
				apdat_.DrawBox(g, 27, 75, 213, 200);
				// frame_ % 20 / 5 cycles 0 to 3, moving the left arrow left and the right arrow
				// right by up to 3 pixels.
				GameView.AddTouch(g, 1, 26 - (frame_ % 20 / 5), 42, apdat_.resCom2_.seb[11], 3, 16);
				GameView.AddTouch(g, 1, 211 + (frame_ % 20 / 5), 42, apdat_.resCom2_.seb[11], 2, 18);
				string str = "最高クリアポイント";
				if (page_ == 1)
				{
					str = StringUtil.Replace(LT("<0>年までの最高資金"), JString.ValueOf(15));
				}
				int offsetY = -9;
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(str, 120 - font.StringWidthF(str) / 2.0f, 68 + offsetY);

				// Per-page record text is stored in sysSave_.strs at the page index.
				string resultBuf = apdat_.sysSave_.strs[0 + page_];

				offsetY = 72;
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
				g.DrawString(resultBuf, 120 - font.StringWidthF(resultBuf) / 2.0f, 94 + offsetY - 6);

				offsetY = 68;
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("ﾊｲｽｺｱ", 58, 118 + offsetY - 6);

				string scoreBuf = string.Empty;
				if (!GameDefines.ISForShenHe)
				{
					if (page_ == 0)
					{
						scoreBuf = UNI("P", (long)score_max_record);
					}
					else if (page_ == 1)
					{
						scoreBuf = YEN("万円", (long)score_max_record);
					}
				}
				else
				{
					if (page_ == 0)
					{ scoreBuf = UNI("点", (long)score_max_record); }
					else if (page_ == 1)
					{ scoreBuf = YEN("万円", (long)score_max_record); }
				}

				// In languages other than Japanese, page 0 gets the translated point unit appended
				// to the score.
				if (!Jp())
				{
					if (page_ == 0)
					{ scoreBuf += LT("点"); }
				}
				g.SetColor(Graphics.GetColorOfRGB(200, 100, 60));
				g.DrawString(scoreBuf, 186 - font.StringWidthF(scoreBuf), 118 + offsetY - 6);


				int start = 40;
				int end = 200;
				int x = start;//背景

				// Tiles the 80-pixel background from x = 40: it draws at 40 and 120 and stops once
				// x reaches 200.
				do
				{
					g.DrawImage(apdat_.resArea_.img[0], x, 84, 0, 0, 80, 68);
					x += 80;
				} while (x < end);

				int buildingX = 0;


				// Row per page holding a lower and an upper threshold. A zero score shows only
				// image 4 in the middle slot. Otherwise the score is tested against the upper
				// threshold first, then the lower one. For example, 50000 on page 1 is not above
				// 100000 but is above 20000, so it gets 16, 21, 31.
				long[][] buildingLvScore = new long[][]{
				new long[]{ 99999999, 20000	}, 
				new long[]{ 20000, 100000	} 
			};
				if (score_max_record == 0)
				{
					building[0] = -1;
					building[1] = 4;
					building[2] = -1;
				}
				else if (score_max_record > buildingLvScore[page_ % 2][1])   // スコアが高い  
				{
					building[0] = 18;
					building[1] = 22;
					building[2] = 32;
				}
				else if (score_max_record > buildingLvScore[page_ % 2][0])   // スコアが真ん中
				{
					building[0] = 16;
					building[1] = 21;
					building[2] = 31;
				}
				else										// スコアが低い
				{
					building[0] = 17;
					building[1] = 20;
					building[2] = 1;
				}


				// Slot j is drawn at x = j * 52 + 44 + offX, so slot spacing does not depend on
				// empty slots.
				for (int j = 0; j < BUILDING_MAX; ++j)
				{
					aa_imgId = building[j];
					if (aa_imgId == -1) 
					{
						buildingX += BUILDING_SPACE;
						continue; 
					}
					int offX = 0;
					int offY = 0;
					// Per-image offsets shift each building from its slot position; unlisted
					// images use no offset.
					switch (aa_imgId)
					{
						case 4:
							offX = 13;				
							offY = 24;
							break;

						case 18:
							offX = 0;				
							offY = 7;
							break;
						case 22:
							offX = 0;				
							offY = -1;
							break;
						case 32:
							offX = 0;				
							offY = 19;
							break;

						case 16:
							offX = 0;				
							offY = 14;
							break;
						case 21:
							offX = 3;				
							offY = 12;
							break;
						case 31:
							offX = 0;				
							offY = 21;
							break;

						case 17:
							offX = 0;				
							offY = 30;
							break;
						case 20:
							offX = 6;				
							offY = 21;
							break;
						case 1:
							offX = 0;				
							offY = 24;
							break;
						default:
							break;
					}
					
					g.DrawImage(apdat_.resArea_.img[aa_imgId], 
						j * BUILDING_SPACE + 44 + offX, 
						100 + offY);
				}
				
			}
		}

		public override bool Resume()
		{
			base.Resume();
			return true;
		}

		public override bool Finish()
		{
			base.Finish();
			// Setting the field to null means a second Finish call skips Dispose.
			if (resEvent_ != null) resEvent_.Dispose();
			resEvent_ = null;

			return true;
		}

		private void ChangeState(int state)
		{
			state_ = state;
			SetSoftLabel();
		}

		private void SetSoftLabel()
		{
			// state_ selects the row, so it must be a valid index into softLabels_.
			int[] tmp = softLabels_[state_];
			if (tmp == null) return;

			int left = tmp[0];
			int right = tmp[1];
			SetSoftLabel(main.AppData.softLabels_[left], main.AppData.softLabels_[right], null, null);
		}

		/// <summary>
		/// The touch value get and set overrides replace the base handling entirely, so this form
		/// reports 0 for every type and ignores writes.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			return 0;
		}

		public override void SetTouchValue(int type, int value)
		{
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
