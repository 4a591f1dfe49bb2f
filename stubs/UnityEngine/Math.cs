// Stand-in for the Unity engine, not Unity itself: Vector3, Quaternion (kept as Euler angles) and Random.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		/// <summary>A zero vector stays zero.</summary>
		public static Vector3 Normalize(Vector3 value) {
			float length = Distance(value, zero);
			return length > 1e-5f ? value * (1f / length) : zero;
		}

		public override string ToString() {
			return "(" + x.ToString("f1") + ", " + y.ToString("f1") + ", " + z.ToString("f1") + ")";
		}
	}

	/// <summary>A rotation held as Euler angles in 0..360, applied z, then x, then y as Unity does.</summary>
	public struct Quaternion {
		Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }
		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler(float x, float y, float z) {
			Quaternion rotation;
			rotation.angles = new Vector3(Wrap(x), Wrap(y), Wrap(z));
			return rotation;
		}

		static float Wrap(float degrees) {
			degrees %= 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 v) {
			float z = rotation.angles.z * MathF.PI / 180f, x = rotation.angles.x * MathF.PI / 180f, y = rotation.angles.y * MathF.PI / 180f;
			v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
			v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
			return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, -v.x * MathF.Sin(y) + v.z * MathF.Cos(y));
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			// The result can equal min but never max, because NextDouble stays below 1; Unity's
			// float Range can also return max.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
