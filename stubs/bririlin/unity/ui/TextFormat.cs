// Stand-in for the maker's framework (bririlin): a text format.
namespace bririlin.unity.ui
{
	public class TextFormat
	{
		private string format_;

		public static TextFormat Create(string format)
		{
			TextFormat f = new TextFormat();
			f.format_ = format;
			return f;
		}

		public override string ToString()
		{
			return format_;
		}
	}
}
