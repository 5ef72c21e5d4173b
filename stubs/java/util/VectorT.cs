// Stand-in for the Java-compat layer: java.util.Vector<T>.
using System.Collections.Generic;

namespace java.util
{
	public class Vector<T>
	{
		private List<T> list_ = new List<T>();

		public void Clear()
		{
			list_.Clear();
		}

		/// <summary>
		/// Returns void; Java's add returns true.
		/// </summary>
		public void Add(T t)
		{
			list_.Add(t);
		}

		public int Size()
		{
			return list_.Count;
		}

		public T ElementAt(int i)
		{
			return list_[i];
		}
	}
}
