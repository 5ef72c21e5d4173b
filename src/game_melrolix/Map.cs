/*
 * Holds the store grid as a lazily created singleton of FLOOR_NUM by HOUSE_NUM Tenant cells,
 * indexed [floor][house]. Every cell of a placed object stores its origin cell's address in
 * body_x[0] and body_y[0], so GetOrigin, Remove and Serialize can resolve any cell to the object
 * that owns it. Put itself checks neither bounds nor overlap, so CanPut has to be called first.
 * The class also converts between cell addresses and screen coordinates.
 */
using System;
using java.io;
using bririlin.unity.util;
using data_melrolix;

namespace game_melrolix
{
	/// <summary>
	/// 店のマップ（20フロア x 30区画、1マス32ピクセル、アドレス15,5がマップの中央）
	/// </summary>
	public class Map
	{
		public const int FLOOR_NUM = 20;
		public const int HOUSE_NUM = 30;
		public const int CHIP_SIZE = 32;
		public static int SCREEN_H_START = 16;
		public static int flg_cameraFlg = 1;
		private static Map instance;
		public Tenant[][] tenant;

		private Map()
		{
			tenant = new Tenant[FLOOR_NUM][];
			for (int i = 0; i < FLOOR_NUM; i++)
			{
				tenant[i] = new Tenant[HOUSE_NUM];
				for (int j = 0; j < HOUSE_NUM; j++)
				{
					tenant[i][j] = new Tenant(j, i);
				}
			}
		}

		public static Map GetInstance()
		{
			if (instance == null) instance = new Map();
			return instance;
		}

		/// <summary>
		/// アドレスのマスの左下の画面座標（上が+）
		/// </summary>
		public Vector3D GetScreenPosFromAddress(int houseNumber, int floor, Vector3D result)
		{
			if (result == null) result = new Vector3D();
			// Address (15, 6) maps to (0, 0). Each house to the right adds 32 to x, and each floor
			// up adds 32 to y.
			result.Set((houseNumber - 15) * CHIP_SIZE, (floor - 6) * CHIP_SIZE, 0);
			return result;
		}

		/// <summary>
		/// 画面座標のマスのアドレス {区画, フロア}（マスの上端の線はそのマス：テナント一覧は左下 + 32 を狙う）
		/// </summary>
		public int[] GetAddressFromScreen(float x, float y, int[] result)
		{
			if (result == null) result = new int[2];
			// A cell includes its top edge. y of 0 gives floor 5, any y above 0 up to 32 gives
			// floor 6, and x from 0 to 31 gives house 15.
			result[0] = (int)MathF.Floor(x / CHIP_SIZE) + 15;
			result[1] = (int)MathF.Ceiling(MathF.Round(y) / CHIP_SIZE) + 5;
			return result;
		}

		/// <summary>
		/// テナントが置かれているマスの数
		/// </summary>
		public int GetSetSpaceTenantArea()
		{
			int num = 0;
			for (int i = 0; i < FLOOR_NUM; i++)
			{
				for (int j = 0; j < HOUSE_NUM; j++)
				{
					if (tenant[i][j].flg_exist && tenant[i][j].tenantData != null) num += tenant[i][j].size_yoko[0];
				}
			}
			return num;
		}

		/// <summary>
		/// アドレスにあるものの原点のマス（何もなければnull）
		/// </summary>
		public Tenant GetOrigin(int house, int floor)
		{
			// Out-of-range addresses return null instead of throwing, so callers can pass the
			// cursor address unchecked.
			if (house < 0 || house >= HOUSE_NUM || floor < 0 || floor >= FLOOR_NUM) return null;
			Tenant t = tenant[floor][house];
			if (!t.flg_exist) return null;
			return tenant[t.body_y[0]][t.body_x[0]];
		}

		/// <summary>
		/// 置くマス（階段は2フロア、それ以外は横にサイズ分）が空いているか
		/// </summary>
		public bool CanPut(ChipModel model, int house, int floor, Tenant ignore)
		{
			// Stairs take their own floor and the one above; every other model takes one floor.
			// All models take size_yoko_ houses to the right.
			int h = IsStep(model) ? 2 : 1;
			for (int f = floor; f < floor + h; f++)
			{
				for (int x = house; x < house + model.size_yoko_; x++)
				{
					if (x < 0 || x >= HOUSE_NUM || f < 0 || f >= FLOOR_NUM) return false;
					// A cell owned by ignore counts as free, which lets a moved object overlap its
					// own old cells.
					if (tenant[f][x].flg_exist && GetOrigin(x, f) != ignore) return false;
				}
			}
			return true;
		}

		public Tenant Put(ChipModel model, int house, int floor)
		{
			int h = IsStep(model) ? 2 : 1;
			for (int f = floor; f < floor + h; f++)
			{
				for (int x = house; x < house + model.size_yoko_; x++)
				{
					Tenant t = tenant[f][x];
					t.Clear();
					t.flg_exist = true;
					if (IsStep(model)) t.chip_step = model;
					else t.chip_tenant = model;
					// Every cell points at the origin, the leftmost cell on the lowest floor, and
					// that origin cell is returned.
					t.body_x[0] = house;
					t.body_y[0] = floor;
					t.body_x[1] = house;
					t.body_y[1] = floor;
					t.size_yoko[0] = model.size_yoko_;
				}
			}
			return tenant[floor][house];
		}

		public void Remove(Tenant origin)
		{
			// Uses the given cell's own coordinates as the origin key, so it must be passed the
			// origin cell as GetOrigin returns it.
			int ox = origin.house_number;
			int oy = origin.floor;
			for (int i = 0; i < FLOOR_NUM; i++)
			{
				for (int j = 0; j < HOUSE_NUM; j++)
				{
					Tenant t = tenant[i][j];
					if (t.flg_exist && t.body_x[0] == ox && t.body_y[0] == oy) t.Clear();
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < FLOOR_NUM; i++)
			{
				for (int j = 0; j < HOUSE_NUM; j++)
				{
					tenant[i][j].Clear();
				}
			}
		}

		public static bool IsStep(ChipModel model)
		{
			return model.type_ == 2 || model.type_ == 3;
		}

		/// <summary>
		/// 置かれているもの（原点のマス）を書き出す
		/// </summary>
		public void Serialize(OutputStream os)
		{
			int num = 0;
			// Pass 0 counts origin cells. Pass 1 writes that count, then for each object its model
			// id, house, floor, a TenantData flag and the data itself; Deserialize reads the same
			// layout.
			for (int pass = 0; pass < 2; pass++)
			{
				if (pass == 1) StreamUtil.WriteInt(os, num);
				for (int i = 0; i < FLOOR_NUM; i++)
				{
					for (int j = 0; j < HOUSE_NUM; j++)
					{
						Tenant t = tenant[i][j];
						if (!t.flg_exist || t.body_x[0] != j || t.body_y[0] != i) continue;
						if (pass == 0)
						{
							num++;
							continue;
						}
						ChipModel model = t.chip_tenant != null ? t.chip_tenant : t.chip_step;
						StreamUtil.WriteInt(os, model.id_);
						StreamUtil.WriteInt(os, j);
						StreamUtil.WriteInt(os, i);
						StreamUtil.WriteBoolean(os, t.tenantData != null);
						if (t.tenantData != null) t.tenantData.Serialize(os);
					}
				}
			}
		}

		public void Deserialize(InputStream s)
		{
			Clear();
			main.AppData apdat = main.AppData.GetInstance();
			int num = StreamUtil.ReadInt(s);
			for (int k = 0; k < num; k++)
			{
				// The saved model id indexes chipModels_K_ directly. Each TenantData is recreated
				// and registered with PlayerData again.
				ChipModel model = apdat.chipModels_K_[StreamUtil.ReadInt(s)];
				int house = StreamUtil.ReadInt(s);
				int floor = StreamUtil.ReadInt(s);
				Tenant t = Put(model, house, floor);
				if (StreamUtil.ReadBoolean(s))
				{
					t.tenantData = new TenantData(t, model);
					t.tenantData.Deserialize(s);
					PlayerData.GetInstance().SetTenantData(t.tenantData);
				}
			}
		}
	}
}
