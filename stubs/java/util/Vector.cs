// Stand-in for the Java-compat layer: java.util.Vector (untyped; elements compared with Equals).
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		private List<object> list_ = new List<object>();

		public void AddElement(object o)
		{
			list_.Add(o);
		}

		public object ElementAt(int i)
		{
			// An index out of range throws ArgumentOutOfRangeException here, not Java's
			// ArrayIndexOutOfBoundsException.
			return list_[i];
		}

		public void InsertElementAt(object o, int index)
		{
			list_.Insert(index, o);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}

		public bool RemoveElement(object o)
		{
			int i = IndexOf(o);
			if (i < 0) return false;
			list_.RemoveAt(i);
			return true;
		}

		public int Size()
		{
			return list_.Count;
		}

		public int IndexOf(object o)
		{
			for (int i = 0; i < list_.Count; i++)
			{
				if (o == null ? list_[i] == null : o.Equals(list_[i])) return i;
			}
			return -1;
		}
	}
}
