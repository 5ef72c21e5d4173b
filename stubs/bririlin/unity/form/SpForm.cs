// Stand-in for the maker's framework (bririlin): the form that shows an exception's text.
using System;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class SpForm : FormBase
	{
		private Exception e_;

		public SpForm(Exception e) : base(-1)
		{
			e_ = e;
		}

		public override void Draw(Graphics g)
		{
			string text = e_ == null ? "null" : e_.GetType().Name + ": " + e_.Message;
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				g.DrawString(lines[i], 0, 16 * i);
			}
		}
	}
}
