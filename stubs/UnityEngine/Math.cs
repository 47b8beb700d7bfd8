// Stand-in for the Unity engine's math types (not the engine itself), with only the members the game's
// scripts call.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 right
		{
			get { return new Vector2(1, 0); }
		}

		public static Vector2 operator *(Vector2 v, float d)
		{
			return new Vector2(v.x * d, v.y * d);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	/// <summary>
	/// Only w is kept here, unlike Unity, whose Quaternion also has x, y and z; identity still has
	/// w = 1, as Unity's (0, 0, 0, 1) does.
	/// </summary>
	public struct Quaternion
	{
		public float w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1 }; }
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black
		{
			get { return new Color(0, 0, 0, 1); }
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		// 1 for zero and above, -1 below
		public static float Sign(float f)
		{
			return f >= 0 ? 1 : -1;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		// Either end may come out
		public static float Range(float min, float max)
		{
			return min + (max - min) * random.Next(1 << 24) / ((1 << 24) - 1);
		}

		// Never returns max
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
