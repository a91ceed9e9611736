// Stand-in for the Unity engine (not Unity itself): the vectors, rotations and rectangles that src/
// uses. Angles are in degrees; Euler angles turn about z, then x, then y.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>
		/// Zero decimals are dropped here, so a whole-number vector prints as (0, 0, 40); Unity
		/// prints a fixed number of decimals.
		/// </summary>
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Quaternion {
		const double Degrees = 180 / Math.PI;
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion About(double degrees, float ax, float ay, float az) {
			var s = (float)Math.Sin(degrees / Degrees / 2);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees / Degrees / 2));
		}

		public static Quaternion Euler(float x, float y, float z) {
			return About(y, 0, 1, 0) * About(x, 1, 0, 0) * About(z, 0, 0, 1);
		}

		/// <summary>Each from 0 to 360.</summary>
		public Vector3 eulerAngles {
			get {
				float Angle(double radians) { return (float)((radians * Degrees + 360) % 360); }
				return new Vector3(Angle(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Angle(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Angle(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		/// <summary>Faces along forward with no roll; identity for a zero vector.</summary>
		public static Quaternion LookRotation(Vector3 forward) {
			return Euler((float)(Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * Degrees),
				(float)(Math.Atan2(forward.x, forward.z) * Degrees), 0);
		}

		/// <summary>t is clamped to 0..1; the shorter way round.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			var dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			double wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				var angle = Math.Acos(dot);
				wa = Math.Sin(wa * angle) / Math.Sin(angle);
				wb = Math.Sin(t * angle) / Math.Sin(angle);
			}
			var q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Matrix4x4 {
		/// <summary>
		/// A Matrix4x4 made without TRS or identity has no array, so reading an element throws; in
		/// Unity the default matrix is all zeros.
		/// </summary>
		float[] m;

		public float this[int row, int column] { get { return m[row * 4 + column]; } }

		public static Matrix4x4 identity { get { return TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1, 1, 1)); } }

		/// <summary>Scales, then rotates, then moves.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			return new Matrix4x4 { m = new[] { x.x, y.x, z.x, pos.x, x.y, y.y, z.y, pos.y, x.z, y.z, z.z, pos.z, 0, 0, 0, 1 } };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Prints only the four numbers, with up to one decimal, as "(1024, 80, 128, 128)"; Unity
		/// labels each field as x:, y:, width: and height:, with fixed decimals.
		/// </summary>
		public override string ToString() { return FormattableString.Invariant($"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})"); }
	}
}
