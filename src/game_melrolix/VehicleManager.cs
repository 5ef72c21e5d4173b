/*
 * Posts a top-help message announcing service for the bus, train or helicopter for each of tenant
 * ids 6, 7 and 8 that the player's store has, checked in that order.
 */
using data_melrolix;

namespace game_melrolix
{
	/// <summary>
	/// バス・電車・ヘリの運行
	/// </summary>
	public class VehicleManager
	{
		private static VehicleManager instance;
		/// <summary>
		/// This array is paired by index with VEHICLE_NAME, so both must keep the same length and
		/// order.
		/// </summary>
		private static readonly int[] VEHICLE_TENANT = { 6, 7, 8 };
		private static readonly string[] VEHICLE_NAME = { "バス", "電車", "ヘリ" };

		public static VehicleManager GetInstance()
		{
			if (instance == null) instance = new VehicleManager();
			return instance;
		}

		/// <summary>
		/// 乗り物の発着所があれば今月の運行を始める
		/// </summary>
		public void Start_vehicle()
		{
			for (int i = 0; i < VEHICLE_TENANT.Length; i++)
			{
				if (PlayerData.GetInstance().ChTenantExistDepart(VEHICLE_TENANT[i]))
				{
					main.AppData.GetInstance().frmTest_.Regist_topHelp(VEHICLE_NAME[i] + "の運行が始まりました", 30);
				}
			}
		}
	}
}
