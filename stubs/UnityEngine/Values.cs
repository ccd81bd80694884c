// Stand-in for Unity's engine: the value types and maths that Kitty Cat Care's scripts call. Written from those calls, not Unity's code.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static float Distance (Vector2 a, Vector2 b) { return Vector3.Distance (a, b); }
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) { return Vector3.Lerp (a, b, t); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)System.Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp (t, 0, 1); }
	}

	public struct Quaternion {
		/// <summary>
		/// This Quaternion has no fields, so a rotation carries no data, unlike Unity's
		/// four-component quaternion.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
	}

	public struct Rect {
		internal float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }

		/// <summary>
		/// Unity's float Range can return max, but here NextDouble stays below 1, so max is never
		/// reached unless min equals max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}
}
