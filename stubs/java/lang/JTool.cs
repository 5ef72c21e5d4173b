// Stand-in for the Java-compat layer: Java's new T[a][b]... as jagged arrays.
using System;

namespace java.lang
{
	public class JTool
	{
		// T = int[][]... ; dims の数だけの段を作る
		public static T MakeArray<T>(int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type arrayType, int[] dims, int level)
		{
			Type elem = arrayType.GetElementType();
			Array a = Array.CreateInstance(elem, dims[level]);
			if (level + 1 < dims.Length && elem.IsArray)
			{
				for (int i = 0; i < dims[level]; i++)
				{
					a.SetValue(Make(elem, dims, level + 1), i);
				}
			}
			return a;
		}
	}
}
