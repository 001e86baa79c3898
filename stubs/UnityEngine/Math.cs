// A plain stand-in for the Unity engine: the vector, rotation and number math that the scripts use.
using System;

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

		public static Vector2 down => new Vector2(0, -1);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		/// <summary>
		/// Exact comparison here, unlike Unity, where == holds for vectors that are only
		/// approximately equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

		public override bool Equals(object other) => other is Vector2 v && this == v;
		public override int GetHashCode() => (x, y).GetHashCode();

		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		// Steps at most maxDistanceDelta toward target and lands exactly on it once it is that close.
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0)
			{
				return target;
			}
			return current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public void Normalize()
		{
			float length = (float)Math.Sqrt(x * x + y * y + z * z);
			// Only a zero length gives the zero vector here; Unity also zeroes vectors too short
			// to normalize.
			this = length > 0 ? this * (1 / length) : new Vector3();
		}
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

		// Unity turns around z first, then x, then y.
		public static Quaternion Euler(Vector3 euler) =>
			AngleAxis(euler.y, new Vector3(0, 1)) * AngleAxis(euler.x, new Vector3(1, 0)) * AngleAxis(euler.z, Vector3.forward);

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis.Normalize();
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// Turns the point: q * p * q⁻¹.
		public static Vector3 operator *(Quaternion q, Vector3 p)
		{
			Quaternion r = q * new Quaternion(p.x, p.y, p.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// max is left out, as in Unity.
		public static int Range(int min, int max) => generator.Next(min, max);
		/// <summary>
		/// The result never reaches max here, since NextDouble stays below 1; Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}
}
