// Stand-in for Unity's value types (Vector3, Quaternion, Mathf, Color, Color32, Rect, LayerMask,
// RaycastHit, KeyCode, SendMessageOptions), as Unity defines them: left-handed, Y up, Z forward,
// angles in degrees. Unity is the host engine and is not rebuilt; only the members the scripts call.
using System;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude {
			get { return (float) Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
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

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {

		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Turns about z, then x, then y.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) {
			return Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);
		}

		static Quaternion Axis(float degrees, float ax, float ay, float az) {
			var half = degrees * Math.PI / 360;
			var s = (float) Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(half));
		}

		/// <summary>
		/// The inverse of Euler, each angle in 0..360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				return new Vector3(
					Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) {
			var d = (float) (radians * 180 / Math.PI) % 360;
			return d < 0 ? d + 360 : d;
		}

		/// <summary>
		/// Faces forward with Y kept up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			// A zero vector gives the identity rotation, as in Unity, but without the log message
			// Unity writes for it.
			var f = forward.normalized;
			return Euler(new Vector3(-Degrees(Math.Asin(f.y)), Degrees(Math.Atan2(f.x, f.z)), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			var dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			var sign = dot < 0 ? -1 : 1;
			dot *= sign;
			double wa = 1 - t, wb = t * sign;
			if (dot < 0.9995f) {
				var theta = Math.Acos(dot);
				wa = Math.Sin((1 - t) * theta) / Math.Sin(theta);
				wb = Math.Sin(t * theta) / Math.Sin(theta) * sign;
			}
			var q = new Quaternion((float) (wa * a.x + wb * b.x), (float) (wa * a.y + wb * b.y),
				(float) (wa * a.z + wb * b.z), (float) (wa * a.w + wb * b.w));
			var n = (float) Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>
		/// Rotates v: v + w·t + u × t, with u the vector part and t = 2·(u × v).
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var tx = 2 * (q.y * v.z - q.z * v.y);
			var ty = 2 * (q.z * v.x - q.x * v.z);
			var tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public static class Mathf {

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0, 1);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}

		public static float Pow(float f, float p) {
			return (float) Math.Pow(f, p);
		}

		/// <summary>
		/// Halves round to the even number, so 2.5 gives 2.
		/// </summary>
		public static int RoundToInt(float f) {
			return (int) Math.Round(f);
		}

		public static float MoveTowards(float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
	}

	public struct Color32 {

		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct LayerMask {

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}
	}

	public struct RaycastHit {

		/// <summary>
		/// Always 0 in this stub, since nothing sets it; in Unity it is the distance from the ray's
		/// origin to the hit point.
		/// </summary>
		public float distance { get; }
	}

	/// <summary>
	/// Only three of Unity's key codes, with Unity's numbers.
	/// </summary>
	public enum KeyCode {
		Tab = 9, Space = 32, LeftShift = 304
	}

	public enum SendMessageOptions {
		RequireReceiver, DontRequireReceiver
	}
}
