namespace surface
{
	/// <summary>
	/// マルチタッチパネル
	/// </summary>
	public class GamePad
	{
	}
}
