/*
 * Holds a single static flag shared across the program, starting false.
 */
namespace Assets.Scripts.data
{
	/// <summary>
	/// レコードストア作成済みフラグ
	/// </summary>
	public static class MonkeyForBanhao
	{
		public static bool IsCreateRecordStoreOK;
	}
}
