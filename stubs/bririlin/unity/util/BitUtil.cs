// Stand-in for the maker's framework (bririlin): flag bits (the bit argument is a mask).
namespace bririlin.unity.util
{
	public class BitUtil
	{
		public static bool Check(int flag, int bit)
		{
			return (flag & bit) != 0;
		}

		public static int On(int flag, int bit)
		{
			return flag | bit;
		}

		public static int Off(int flag, int bit)
		{
			return flag & ~bit;
		}
	}
}
