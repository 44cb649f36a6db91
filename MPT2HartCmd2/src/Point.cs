/*
 * Holds a float X/Y pair. Ordering compares X alone, so sorting orders points by X, and points
 * with equal X compare as 0 whatever their Y.
 */
using System;

// ReSharper disable once CheckNamespace
namespace MPT2HartCmd2
{
    public struct Point : IComparable<Point>
    {
        public Point(float x, float y)
        {
            _x = x;
            _y = y;
        }

        private float _x;

        private float _y;

        public float X { get { return _x; } set { _x = value; } }

        public float Y { get { return _y; } set { _y = value; } }

        public override string ToString()
        {
            return string.Format("X={0}, Y={1}", _x.ToString(), _y.ToString());
        }

        public int CompareTo(Point other)
        {
            return X.CompareTo(other.X);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType()) return false;
            Point p = (Point) obj;
            return (X.Equals(p.X)) && (Y.Equals(p.Y));
        }

        /// <summary>
        /// Hashing X alone stays consistent with Equals, which needs both X and Y to match, since
        /// equal points always share X.
        /// </summary>
        public override int GetHashCode()
        {
            return X.GetHashCode();
        }
    }
}
