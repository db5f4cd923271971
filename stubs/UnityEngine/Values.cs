// Stand-in for Unity's engine: vectors, angles, colours, random numbers and the console.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		/// <summary>
		/// A writable field here, where Unity's Vector3.up is a read-only property.
		/// </summary>
		public static Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public void Normalize () {
			// A zero vector becomes NaN here, while Unity's Normalize leaves a vector that short
			// at zero.
			this = this * (1 / MathF.Sqrt (sqrMagnitude));
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator * (float f, Vector3 a) {
			return a * f;
		}

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	// keeps its Euler angles
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public struct Color {
		public float r, g, b;
		public static Color red = new Color { r = 1 };
		public static Color green = new Color { g = 1 };
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		// max excluded
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		// max included
		public static float Range (float min, float max) {
			return min + value * (max - min);
		}

		public static float value { get { return random.Next (16777217) / 16777216f; } }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine ("warning: " + message);
		}

		// no renderer: nothing is drawn
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) {
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) {
		}
	}
}
