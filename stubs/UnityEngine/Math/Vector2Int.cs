// Stand-in for the engine's Vector2Int (UnityEngine): a 2D vector of integers.
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Vector2Int, this stub has no == or !=, zero, one, * operator, magnitude or
    /// conversion to Vector2.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Vector2Int : IEquatable<Vector2Int>, IFormattable
    {
        [DataMember] public int x;
        [DataMember] public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int sqrMagnitude { get { return x * x + y * y; } }

        public static Vector2Int operator +(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x + b.x, a.y + b.y); }
        public static Vector2Int operator -(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x - b.x, a.y - b.y); }

        public override bool Equals(object other)
        {
            return other is Vector2Int v && Equals(v);
        }

        public bool Equals(Vector2Int other)
        {
            return x == other.x && y == other.y;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.InvariantCulture;
            }
            return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ")";
        }
    }
}
