/*
 * Immutable 2D vector wrapping a Unity Vector2. Every operation returns a new instance and leaves
 * both operands unchanged. Components are stored as floats, so values given as doubles lose
 * precision, and getters widen them back to double.
 */
using System;
using System.Runtime.CompilerServices;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Global
{
	public class Vector2D
	{
		private readonly Vector2 vector;

		public Vector2D(double x, double y)
		{
			// Narrowing to float here means, for example, a double x is rounded to the nearest
			// float before storage.
			vector = new Vector2((float)x, (float)y);
		}

		public Vector2D(float x, float y)
		{
			vector = new Vector2(x, y);
		}

		public Vector2D subtract(Vector2D vector2)
		{
			return new Vector2D(vector.x - vector2.vector.x, vector.y - vector2.vector.y);
		}

		public Vector2D add(Vector2D vector2)
		{
			return new Vector2D(vector.x + vector2.vector.x, vector.y + vector2.vector.y);
		}

		public double distanceTo(Vector2D vector2)
		{
			// A Euclidean distance computed in double from the float components. For example,
			// (0,0) to (3,4) gives 5.
			return Math.Sqrt(Math.Pow(vector.x - vector2.vector.x, 2) + Math.Pow(vector.y - vector2.vector.y, 2));
		}

		/// <returns> perpendicular vector rotated 90 degrees clockwise. </returns>
		public Vector2D normalVector()
		{
			// For example, (3,4) becomes (4,-3).
			return new Vector2D(vector.y, -vector.x);
		}

		public override bool Equals(object obj)
		{
			// With an object operand this is a reference comparison, since Vector2D defines no ==
			// operator.
			if (this == obj)
			{
				return true;
			}
			if (!(obj is Vector2D))
			{
				return false;
			}
			// Exact float comparison: components that differ by any rounding error make the
			// vectors unequal.
			return vector.x == ((Vector2D)obj).vector.x && vector.y == ((Vector2D)obj).vector.y;
		}

		public override int GetHashCode()
		{
			// Delegates to Vector2's hash, so vectors with equal components hash the same,
			// consistent with Equals.
			return vector.GetHashCode();
		}

		public override string ToString()
		{
			return "(" + vector.x + ", " + vector.y + ")";
		}

		public double getX()
		{
			return vector.x;
		}

		public double getY()
		{
			return vector.y;
		}
	}

}
