// Stand-in for the Unity engine (not Unity's code): the values that the game's scripts use, with
// Unity's conventions (Euler angles applied Z, X, then Y and read back in 0..360; matrices indexed
// column by column).
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		/// <summary>The angle in degrees, 0 to 180, between two directions.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-15f)
				return 0;
			return (float)(Math.Acos(Math.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / Math.PI);
		}

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) => new Vector3(
			Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
			Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
			Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));

		/// <summary>
		/// Writes up to three decimals with trailing zeros dropped, so (1, 0.5, 0) prints as "(1,
		/// 0.5, 0)"; Unity prints a fixed number of decimals instead.
		/// </summary>
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 twice = Vector3.Cross(axis, v) * 2;
			return v + twice * q.w + Vector3.Cross(axis, twice);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			axis = axis * (float)Math.Sin(half);
			return new Quaternion(axis.x, axis.y, axis.z, (float)Math.Cos(half));
		}

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 axis = Vector3.Cross(fromDirection, toDirection);
			float w = fromDirection.magnitude * toDirection.magnitude + Vector3.Dot(fromDirection, toDirection);
			if (w < 1e-6f)
				return AngleAxis(180, Math.Abs(fromDirection.x) > Math.Abs(fromDirection.z) ? new Vector3(-fromDirection.y, fromDirection.x, 0) : new Vector3(0, -fromDirection.z, fromDirection.y));
			float length = (float)Math.Sqrt(Vector3.Dot(axis, axis) + w * w);
			return new Quaternion(axis.x / length, axis.y / length, axis.z / length, w / length);
		}

		public Vector3 eulerAngles
		{
			get
			{
				// Rows of the rotation matrix Ry * Rx * Rz that give the three angles back.
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
				double ax = Math.Asin(Math.Clamp(-m12, -1, 1));
				double ay = Math.Abs(m12) < 0.9999f ? Math.Atan2(m02, m22) : Math.Atan2(-m20, m00);
				double az = Math.Abs(m12) < 0.9999f ? Math.Atan2(m10, m11) : 0;
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
	}

	[InlineArray(16)]
	struct Elements
	{
		float first;
	}

	/// <summary>A 4 × 4 matrix; element [row + 4 × column].</summary>
	public struct Matrix4x4
	{
		Elements elements;

		public float this[int index]
		{
			get => elements[index];
			set => elements[index] = value;
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m[0] = m[5] = m[10] = m[15] = 1;
				return m;
			}
		}

		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			Matrix4x4 m = identity;
			m[0] = 2 / (right - left);
			m[5] = 2 / (top - bottom);
			m[10] = -2 / (zFar - zNear);
			m[12] = -(right + left) / (right - left);
			m[13] = -(top + bottom) / (top - bottom);
			m[14] = -(zFar + zNear) / (zFar - zNear);
			return m;
		}

		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			Matrix4x4 m = new Matrix4x4();
			float focal = 1 / (float)Math.Tan(fov * Math.PI / 360);
			m[0] = focal / aspect;
			m[5] = focal;
			m[10] = (zFar + zNear) / (zNear - zFar);
			m[11] = -1;
			m[14] = 2 * zFar * zNear / (zNear - zFar);
			return m;
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = identity;
			Vector3[] columns = { q * new Vector3(s.x, 0, 0), q * new Vector3(0, s.y, 0), q * new Vector3(0, 0, s.z), pos };
			for (int column = 0; column < 4; column++)
			{
				m[column * 4] = columns[column].x;
				m[column * 4 + 1] = columns[column].y;
				m[column * 4 + 2] = columns[column].z;
			}
			return m;
		}
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

		/// <summary>Moves toward the target as a critically damped spring that settles in about
		/// smoothTime, one frame (Time.deltaTime) a call, never overshooting.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / Math.Max(0.0001f, smoothTime);
			float step = omega * Time.deltaTime;
			float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
			float change = current - target;
			float pull = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * pull) * decay;
			float output = target + (change + pull) * decay;
			if (target - current > 0 == output > target)
			{
				output = target;
				currentVelocity = 0;
			}
			return output;
		}

		/// <summary>SmoothDamp for angles in degrees: takes the short way round.</summary>
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float delta = ((target - current) % 360 + 540) % 360 - 180;
			return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);

		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) => min + (max - min) * generator.Next(0x1000001) / 0x1000000;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	/// <summary>
	/// Self is 0 here, whereas Unity's Space has World as 0 and Self as 1.
	/// </summary>
	public enum Space
	{
		Self,
	}

	/// <summary>
	/// Escape is 0 here, unlike Unity, where KeyCode.Escape is 27; parsing by name, as the
	/// example's key command does, gives the same member either way.
	/// </summary>
	public enum KeyCode
	{
		Escape,
	}
}
