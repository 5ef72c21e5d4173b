// Stand-in for the maker's framework (bririlin): a touch event (type 0 press, 2 release, 5 click).
namespace bririlin.unity.surface
{
	public class TouchEvent
	{
		public TouchComponent component;
		public int type;
	}
}
