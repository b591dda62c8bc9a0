// Stand-in for the Unity engine's value types and maths: only what the game's scripts call.
using System;

namespace UnityEngine {
	public struct Rect {
		/// <summary>
		/// Keeps none of its arguments, unlike Unity's Rect, which stores position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height) {}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Angles in degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

		private static Quaternion Turn(float degrees, float x, float y, float z) {
			var sin = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(degrees * MathF.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public struct Matrix4x4 {
		/// <summary>
		/// A matrix not made by TRS has no values, so its indexer throws, and copies share one
		/// array; Unity's matrix holds its sixteen values itself, and its default reads all zeros.
		/// </summary>
		private float[] values;
		public float this[int row, int column] => values[row * 4 + column];

		// Translation, then rotation, then scale: a point is scaled first.
		public static Matrix4x4 TRS(Vector3 position, Quaternion q, Vector3 scale) {
			float[] rotation = {
				1 - 2 * (q.y * q.y + q.z * q.z), 2 * (q.x * q.y - q.z * q.w), 2 * (q.x * q.z + q.y * q.w),
				2 * (q.x * q.y + q.z * q.w), 1 - 2 * (q.x * q.x + q.z * q.z), 2 * (q.y * q.z - q.x * q.w),
				2 * (q.x * q.z - q.y * q.w), 2 * (q.y * q.z + q.x * q.w), 1 - 2 * (q.x * q.x + q.y * q.y)};
			float[] scales = { scale.x, scale.y, scale.z }, offsets = { position.x, position.y, position.z };
			var matrix = new Matrix4x4 { values = new float[16] };
			for (var row = 0; row < 3; row++) {
				for (var column = 0; column < 3; column++) {
					matrix.values[row * 4 + column] = rotation[row * 3 + column] * scales[column];
				}
				matrix.values[row * 4 + 3] = offsets[row];
			}
			matrix.values[15] = 1;
			return matrix;
		}
	}

	public static class Mathf {
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Log(float f, float p) => MathF.Log(f, p);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();
		// The upper bound is left out.
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
