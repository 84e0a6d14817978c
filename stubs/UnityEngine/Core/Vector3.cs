// Stand-in for Unity 5 (engine): UnityEngine.Vector3, called members only (real math).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public void Set(float newX, float newY, float newZ)
		{
			x = newX;
			y = newY;
			z = newZ;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized
		{
			get { return Normalize(this); }
		}

		public void Normalize()
		{
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 value)
		{
			float m = value.magnitude;
			return m > kEpsilon ? value / m : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float SqrMagnitude(Vector3 a) { return a.sqrMagnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// Angle in degrees between two directions.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float fDenominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			// A zero-length vector gives 0 here, while Unity 5 normalizes both vectors first, so a
			// zero vector gets a dot of 0 and an angle of 90 there.
			if (fDenominator < 1E-15f)
				return 0f;
			float fDot = Mathf.Clamp(Dot(from, to) / fDenominator, -1f, 1f);
			return (float)Math.Acos(fDot) * Mathf.Rad2Deg;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m < float.Epsilon)
				return target;
			return current + d / m * maxDistanceDelta;
		}

		// Spherical interpolation: the direction turns along the great circle, the length is lerped.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float fLenA = a.magnitude;
			float fLenB = b.magnitude;
			if (fLenA < kEpsilon || fLenB < kEpsilon)
				return Lerp(a, b, t);
			Vector3 dirA = a / fLenA;
			Vector3 dirB = b / fLenB;
			float fLen = fLenA + (fLenB - fLenA) * t;
			return RotateDirection(dirA, dirB, t * Angle(dirA, dirB) * Mathf.Deg2Rad) * fLen;
		}

		// Turns current towards target by at most maxRadiansDelta, and changes its length by at
		// most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float fLenCur = current.magnitude;
			float fLenTar = target.magnitude;
			if (fLenCur < kEpsilon || fLenTar < kEpsilon)
				return MoveTowards(current, target, maxMagnitudeDelta);
			Vector3 dirCur = current / fLenCur;
			Vector3 dirTar = target / fLenTar;
			float fAngle = Angle(dirCur, dirTar) * Mathf.Deg2Rad;
			float fTurn = Math.Min(fAngle, maxRadiansDelta);
			float fLen = Mathf.MoveTowards(fLenCur, fLenTar, maxMagnitudeDelta);
			return RotateDirection(dirCur, dirTar, fTurn) * fLen;
		}

		// Turns unit vector from towards unit vector to by the given angle (radians).
		private static Vector3 RotateDirection(Vector3 from, Vector3 to, float fRadians)
		{
			float fTotal = Angle(from, to) * Mathf.Deg2Rad;
			if (fTotal < 1E-06f)
				return from;
			Vector3 axis = Cross(from, to);
			if (axis.sqrMagnitude < 1E-12f)
			{
				// Opposite directions: turn about any axis at right angles to from.
				axis = Cross(from, Math.Abs(from.x) < 0.9f ? right : up);
			}
			axis = Normalize(axis);
			Vector3 perp = Cross(axis, from);
			return from * (float)Math.Cos(fRadians) + perp * (float)Math.Sin(fRadians);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (!(other is Vector3))
				return false;
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
