/*
 * Describes one map cell by house number and floor. Clear empties the placement fields and the hit
 * flag but keeps house_number and floor, so the same cell object can be filled again.
 */
using data_melrolix;

namespace game_melrolix
{
	/// <summary>
	/// マップの1マス（テナント・設備・階段が置かれる）
	/// </summary>
	public class Tenant
	{
		public bool flg_exist;
		public ChipModel chip_tenant;
		public ChipModel chip_step;
		public int[] body_x = new int[2];   // [0] 本体の原点 [1] 階段の原点
		public int[] body_y = new int[2];
		public TenantData tenantData;
		public bool flg_hitCursor;
		public int house_number;
		public int floor;
		public int[] size_yoko = new int[1];

		public Tenant(int house_number, int floor)
		{
			this.house_number = house_number;
			this.floor = floor;
		}

		public void Clear()
		{
			flg_exist = false;
			chip_tenant = null;
			chip_step = null;
			tenantData = null;
			flg_hitCursor = false;
			size_yoko[0] = 0;
		}
	}
}
