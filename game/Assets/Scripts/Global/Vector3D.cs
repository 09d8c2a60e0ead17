/*
 * Immutable 3D vector wrapping a Unity Vector3 with float components. Getters widen values to
 * double. getXYVector projects onto the x-y plane as a Vector2D, and inRadius tests closeness axis
 * by axis.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Global
{
	public class Vector3D
	{
		private readonly Vector3 vector;

		/// <summary>
		/// Chains to the double constructor, giving the origin.
		/// </summary>
		public Vector3D() : this(0, 0, 0)
		{
		}

		public Vector3D(double x, double y, double z)
		{
			vector = new Vector3((float)x, (float)y, (float)z);
		}

		public Vector3D(float x, float y, float z)
		{
			vector = new Vector3(x, y, z);
		}

		public Vector3D(Vector3 vector)
		{
			this.vector = vector;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!(obj is Vector3D))
			{
				return false;
			}
			// Exact float equality on all three components, as in Vector2D.
			return vector.x == ((Vector3D)obj).vector.x && vector.y == ((Vector3D)obj).vector.y && vector.z == ((Vector3D)obj).vector.z;
		}

		public override int GetHashCode()
		{
			return vector.GetHashCode();
		}

		public override string ToString()
		{
			return "(" + vector.x + "," + vector.y + "," + vector.z + ")";
		}

		public Vector2D getXYVector()
		{
			// Discards z. For example, (1,2,3) becomes (1, 2).
			return new Vector2D(vector.x, vector.y);
		}

		public double getX()
		{
			return vector.x;
		}

		public double getY()
		{
			return vector.y;
		}

		public double getZ()
		{
			return vector.z;
		}

		public bool inRadius(Vector3D vector, double range)
		{
			// Each axis is tested independently with Interval.isInOpenRange, and all three must
			// pass. The accepted region is therefore bounded per axis, not by a Euclidean
			// distance.
			return Interval.isInOpenRange(vector.getX(), getX(), range) && Interval.isInOpenRange(vector.getY(), getY(), range) && Interval.isInOpenRange(vector.getZ(), getZ(), range);
		}
	}

}
