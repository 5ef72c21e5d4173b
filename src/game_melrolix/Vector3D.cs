/*
 * A mutable float vector whose Set and Add change this instance in place, so Set(v) copies v's
 * values rather than sharing v.
 */
namespace game_melrolix
{
	/// <summary>
	/// 3次元ベクトル
	/// </summary>
	public class Vector3D
	{
		public float x;
		public float y;
		public float z;

		public void Set(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public void Set(Vector3D v)
		{
			Set(v.x, v.y, v.z);
		}

		public void Add(Vector3D v)
		{
			x += v.x;
			y += v.y;
			z += v.z;
		}
	}
}
