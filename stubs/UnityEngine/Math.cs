// Stand-in for the Unity engine (UnityEngine): vectors, colours and maths, as far as the game's scripts use them.
namespace UnityEngine {

	public struct Vector2 {
		public float x;

		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float)System.Math.Sqrt(x * x + y * y); }
		}

		public static float Dot(Vector2 a, Vector2 b) {
			return a.x * b.x + a.y * b.y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(float d, Vector2 a) {
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator /(Vector2 a, float d) {
			return new Vector2(a.x / d, a.y / d);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ")";
		}
	}

	public struct Vector3 {
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Magnitude(Vector3 a) {
			return (float)System.Math.Sqrt(Dot(a, a));
		}

		public static Vector3 Normalize(Vector3 a) {
			float m = Magnitude(a);
			return m > 1E-05f ? a * (1 / m) : new Vector3(0, 0, 0);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return Magnitude(a - b);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a) {
			return a * d;
		}

		public override string ToString() {
			return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ")";
		}
	}

	/// <summary>Keeps the euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public Quaternion(Vector3 eulerAngles) {
			this.eulerAngles = eulerAngles;
		}
	}

	public struct Color {
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color black {
			get { return new Color(0, 0, 0, 1); }
		}

		public override string ToString() {
			return "RGBA(" + r.ToString("0.###") + ", " + g.ToString("0.###") + ", " + b.ToString("0.###") + ", " + a.ToString("0.###") + ")";
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0, 1);
		}

		public static float Pow(float f, float p) {
			return (float)System.Math.Pow(f, p);
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static float Min(float a, float b) {
			return a < b ? a : b;
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		/// <summary>The upper bound is excluded, as with Unity's integer Range.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}
}
