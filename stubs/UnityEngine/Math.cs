/*
 * Stand-in for the Unity 4 engine's math types, with only the members the game's scripts, the scene
 * stand-in and the example call. System.Numerics and System.Random do the arithmetic.
 */
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 ClampMagnitude(Vector3 v, float maxLength) { return v.magnitude > maxLength ? v.normalized * maxLength : v; }
		/// <summary>
		/// Unity's Vector3.ToString prints one decimal place ("F1"); this stub prints two.
		/// </summary>
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	// x, y, z and w as in the engine; rotations compose and turn vectors as unit quaternions do.
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		N.Quaternion n { get { return new N.Quaternion(x, y, z, w); } }
		static Quaternion Of(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		// Turns about z, then x, then y, as the engine's Euler angles do.
		public static Quaternion Euler(Vector3 euler) {
			return Of(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}
		public static Quaternion Inverse(Quaternion q) { return Of(N.Quaternion.Inverse(q.n)); }
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler(new Vector3(-Mathf.Asin(f.y) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0));
		}
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Mathf.Acos(Mathf.Min(System.Math.Abs(N.Quaternion.Dot(from.n, to.n)), 1f)) * 2f * Mathf.Rad2Deg;
			return angle == 0f ? to : Of(N.Quaternion.Slerp(from.n, to.n, Mathf.Min(1f, maxDegreesDelta / angle)));
		}
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, up = this * new Vector3(0, 1, 0), right = this * new Vector3(1, 0, 0);
				return new Vector3(Degrees(Mathf.Atan2(-f.y, Mathf.Sqrt(f.x * f.x + f.z * f.z))), Degrees(Mathf.Atan2(f.x, f.z)), Degrees(Mathf.Atan2(right.y, up.y)));
			}
		}
		static float Degrees(float radians) { return (radians * Mathf.Rad2Deg + 360f) % 360f; }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return Of(a.n * b.n); }
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.n);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		/// <summary>
		/// Unlike Unity, whose Color equality allows a tiny tolerance, this stub compares the four
		/// channels exactly.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode(); }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)System.Math.PI / 180f, Rad2Deg = 180f / (float)System.Math.PI;
		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Min(float a, float b) { return System.Math.Min(a, b); }
		public static float Asin(float f) { return (float)System.Math.Asin(f); }
		public static float Acos(float f) { return (float)System.Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		/// <summary>
		/// NextDouble stays below 1, so this float form never returns max, while Unity's float
		/// Range can.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		// As in the engine, the int form never returns max, and returns min when max is not above it.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}
}
