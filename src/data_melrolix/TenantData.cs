/*
 * Holds the live state of one opened tenant and turns it into money and customers. SetParamData
 * derives the five parameters from the model scaled by level, plus bonus points, plus equipped
 * services, and must run again after any of those change. Update is called per tick, Update_week,
 * Update_month and Update_year per calendar step, and they post sales and upkeep into PlayerData
 * and AppData. Serialize and Deserialize write and read the same fields in the same order; the
 * derived parameters are rebuilt on load.
 */
using java.io;
using bririlin.unity.util;
using form;
using game_melrolix;
using GameUtil = game_melrolix.GameUtil;
using main;

namespace data_melrolix
{
	/// <summary>
	/// 出店したテナントの状態
	/// </summary>
	public class TenantData
	{
		public static int LV_MAX = 10;
		public const int SLOT_MAX = 10;
		// 1人の客を迎えるのに要るポイント
		private const int SERVE_POINT = 50000;

		public Tenant parent;
		public ChipModel model_;
		public int tenant_lv;
		public int tenant_numCustomer;
		public int num_serviceEquip;
		public int number_shop;
		public int service_knowhow;
		public int slot_release;
		/// <summary>
		/// Service index per slot into AppData.service, or -1 for an empty slot.
		/// </summary>
		public int[] service_id = new int[SLOT_MAX];
		public bool[] service_onOff = new bool[SLOT_MAX];
		/// <summary>
		/// Entries 0 to 4 are added to the matching param_ entry in SetParamData; entry 5 is the
		/// unspent point pool.
		/// </summary>
		public int[] tenant_bonusParam = new int[6];    // [0]品質 [1]話題 [4]単価 [5]残りポイント
		/// <summary>
		/// Row 0 is this year's monthly sales, row 1 last year's; Update_year moves row 0 into row
		/// 1.
		/// </summary>
		public int[][] report_month_plus = { new int[12], new int[12] };
		private int[] param_ = new int[5];                // [0]品質 [1]話題 [2]接客 [3]癒し [4]単価
		/// <summary>
		/// Accumulated serving progress; one customer is served each time it reaches SERVE_POINT.
		/// </summary>
		private int serve_;

		public TenantData(Tenant parent, ChipModel model)
		{
			this.parent = parent;
			model_ = model;
			for (int i = 0; i < SLOT_MAX; i++)
			{
				service_id[i] = -1;
			}
			// Bit 0 is set and one slot is open from the start; Click_slotRelease sets the next
			// bit.
			slot_release = 1;
			num_serviceEquip = 1;
			SetParamData();
		}

		/// <summary>
		/// パラメータ = モデルの値をレベルで伸ばし、ボーナスと装備サービスを足す
		/// </summary>
		public void SetParamData()
		{
			int[] lvParam = GetParamLv(tenant_lv);
			for (int i = 0; i < param_.Length; i++)
			{
				// Only the first five bonus entries are read here, since param_ has five entries.
				param_[i] = lvParam[i] + tenant_bonusParam[i];
			}
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < SLOT_MAX; i++)
			{
				if (service_id[i] == -1) continue;
				Service service = apdat.service[service_id[i]];
				// Each equipped service adds its value_ to the single parameter index given by
				// service.param_.
				param_[service.param_] += service.value_;
			}
		}

		/// <summary>
		/// レベル lv のときのモデルのパラメータ
		/// </summary>
		public int[] GetParamLv(int lv)
		{
			int[] ret = new int[param_.Length];
			for (int i = 0; i < ret.Length; i++)
			{
				// Integer math grows the value by a tenth per level: base 25 at level 3 gives 25 *
				// 13 / 10 = 32.
				ret[i] = model_.param_[i] * (10 + lv) / 10;
			}
			return ret;
		}

		/// <summary>
		/// 品質と景気に比例した速さで客を迎え、単価を売上と資金に加える
		/// </summary>
		public void Update()
		{
			PlayerData p_data = PlayerData.GetInstance();
			// Example: quality 100 and business_value 200 add 20000 per call, so the third call
			// reaches 60000, serves one customer and keeps 10000.
			serve_ += GetQuality() * p_data.business_value;
			// At most one customer is served per call; the remainder carries over.
			if (serve_ < SERVE_POINT) return;
			serve_ -= SERVE_POINT;

			AppData apdat = AppData.GetInstance();
			int month = apdat.save_.ints[2];
			int price = GetIncome();
			report_month_plus[0][month] += price;
			p_data.AddReportMonthPlus(price, PlayerData.REPORT_TENANT, true);
			// A negative amount is passed, so the sale is added to funds.
			apdat.SubMoney(-price);
			tenant_numCustomer++;
			p_data.numCustomer_year++;
			p_data.depart_month_numCustomer[month]++;
			p_data.CntCustomerAllTime();

			// 見つけた客の誰かが店内に来る
			int index = GameUtil.Random(apdat.customer.Length);
			// A random customer row appears at this tenant only if the player has found it and it
			// is not already inside the store.
			if (p_data.customer_find[index] && !apdat.customer[index].flg_inDepart)
			{
				Vector3D pos = Map.GetInstance().GetScreenPosFromAddress(parent.house_number, parent.floor, null);
				HumanManager.GetInstance().Appear(apdat.customer[index], pos);
			}
		}

		/// <summary>
		/// 装備したサービスの数だけノウハウがたまる
		/// </summary>
		public void Update_week()
		{
			for (int i = 0; i < SLOT_MAX; i++)
			{
				// Adds one point per equipped slot each week, and stops once the total reaches 30.
				if (service_id[i] != -1 && service_knowhow < 30) service_knowhow++;
			}
		}

		/// <summary>
		/// 維持費を支払う
		/// </summary>
		public void Update_month()
		{
			PlayerData p_data = PlayerData.GetInstance();
			p_data.AddReportMonthMinus(GetUpkeep(), PlayerData.REPORT_TENANT, true);
			AppData.GetInstance().SubMoney(GetUpkeep());
		}

		/// <summary>
		/// 今年の売上を去年に回す
		/// </summary>
		public void Update_year()
		{
			for (int i = 0; i < 12; i++)
			{
				report_month_plus[1][i] = report_month_plus[0][i];
				report_month_plus[0][i] = 0;
			}
		}

		public int GetQuality()
		{
			return param_[0];
		}

		public int GetTopic()
		{
			return param_[1];
		}

		public int GetServing()
		{
			return param_[2];
		}

		public int GetRomance()
		{
			return param_[3];
		}

		public int GetIncome()
		{
			return param_[4];
		}

		public int GetUpkeep()
		{
			return model_.upkeep_[0];
		}

		/// <summary>
		/// レベルアップ：ボーナスポイントを得てレベルアップ画面を開く
		/// </summary>
		public void Tenant_lvUp(ChipModel model)
		{
			// Levels run from 0 to LV_MAX - 1, so level 9 is the cap and further calls do nothing.
			if (tenant_lv >= LV_MAX - 1) return;
			tenant_lv++;
			// Each level-up adds 3 points to the unspent pool.
			tenant_bonusParam[5] += 3;
			SetParamData();
			PlayerData.GetInstance().SetDepartData();
			SubForm sf = new SubForm(SubForm.TYPE_TENANT_LVUP, model.id_);
			sf.SetTenant(parent);
			AppData.GetInstance().frmTest_.Push(sf);
		}

		/// <summary>
		/// 次のサービス枠が開けられるか（枠 n はレベル 2n で開く）
		/// </summary>
		public bool ChSlotRelease()
		{
			// Opening slot n needs level 2n: with 1 slot open level 2 is needed, with 3 open level
			// 6; no more than SLOT_MAX.
			return num_serviceEquip < SLOT_MAX && tenant_lv >= num_serviceEquip * 2;
		}

		/// <summary>
		/// Does not check ChSlotRelease; the caller must do that first.
		/// </summary>
		public void Click_slotRelease()
		{
			slot_release = BitUtil.On(slot_release, 1 << num_serviceEquip);
			num_serviceEquip++;
			AppData.GetInstance().frmTest_.Regist_topHelp("サービス枠が増えました", 30);
		}

		/// <summary>
		/// The field order here must match Deserialize exactly.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteInt(os, tenant_lv);
			StreamUtil.WriteInt(os, tenant_numCustomer);
			StreamUtil.WriteInt(os, num_serviceEquip);
			StreamUtil.WriteInt(os, number_shop);
			StreamUtil.WriteInt(os, service_knowhow);
			StreamUtil.WriteInt(os, slot_release);
			StreamUtil.WriteInt(os, serve_);
			for (int i = 0; i < SLOT_MAX; i++)
			{
				StreamUtil.WriteInt(os, service_id[i]);
				StreamUtil.WriteBoolean(os, service_onOff[i]);
			}
			for (int i = 0; i < tenant_bonusParam.Length; i++)
			{
				StreamUtil.WriteInt(os, tenant_bonusParam[i]);
			}
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 12; j++)
				{
					StreamUtil.WriteInt(os, report_month_plus[i][j]);
				}
			}
		}

		public void Deserialize(InputStream s)
		{
			tenant_lv = StreamUtil.ReadInt(s);
			tenant_numCustomer = StreamUtil.ReadInt(s);
			num_serviceEquip = StreamUtil.ReadInt(s);
			number_shop = StreamUtil.ReadInt(s);
			service_knowhow = StreamUtil.ReadInt(s);
			slot_release = StreamUtil.ReadInt(s);
			serve_ = StreamUtil.ReadInt(s);
			for (int i = 0; i < SLOT_MAX; i++)
			{
				service_id[i] = StreamUtil.ReadInt(s);
				service_onOff[i] = StreamUtil.ReadBoolean(s);
			}
			for (int i = 0; i < tenant_bonusParam.Length; i++)
			{
				tenant_bonusParam[i] = StreamUtil.ReadInt(s);
			}
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 12; j++)
				{
					report_month_plus[i][j] = StreamUtil.ReadInt(s);
				}
			}
			// param_ is not saved, so it is rebuilt from the loaded level, bonus points and
			// services.
			SetParamData();
		}
	}
}
