using System;

namespace Pelnelin
{
	/// <summary>
	/// An (x, y) pair of ints compared by value, usable as a dictionary or set key.
	/// </summary>
	public struct DalIndex : IEquatable<DalIndex>
	{
		public int x;
		public int y;

		public DalIndex(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public bool Equals(DalIndex other)
		{
			return x == other.x && y == other.y;
		}

		public override bool Equals(object obj)
		{
			return obj is DalIndex other && Equals(other);
		}

		public override int GetHashCode()
		{
			return unchecked(x * 397) ^ y;
		}
	}
}
