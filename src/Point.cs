/*
 * A settable integer point that may be empty, with change notification, value equality, a rounded
 * distance and ordering by distance from the origin. Emptiness is a flag kept beside nullable
 * fields. A new empty point becomes non-empty only once both X and Y have been set, and setting
 * IsEmpty to true clears both. Reading X or Y while the flag is set throws.
 */
using System;
using System.Globalization;

namespace SOLTALIX
{
    public class Point : NotifyPropertyChangedBase, IComparable<Point>
    {
        /// <summary>
        /// One shared instance. Point is settable, so a change to X or Y here is seen by every user
        /// of Empty.
        /// </summary>
        public static readonly Point Empty = new Point ();
        
        private int? x;
        private int? y;
        private bool isEmpty;

        public Point ()
        {
            isEmpty = true;
        }

        public Point (int x, int y)
        {
            X = x;
            Y = y;
            isEmpty = false;
        }

        public bool IsEmpty {
            get{ return isEmpty; }
            // Setting false keeps whatever x and y hold. If either is null, reading X or Y then
            // throws from Nullable.Value.
            set {
                isEmpty = value;
                if (isEmpty) {
                    x = null;
                    y = null;
                }
            }
        }

        public int Y {
            get {
                if (IsEmpty) {
                    throw new InvalidOperationException ("Point is empty.");
                }
                return y.Value; 
            }
            set {
                y = value;
                if (x != null) {
                    isEmpty = false;
                }
                PublishPropertyChanged ("Y");
            } 
        }

        public int X {
            get {
                if (IsEmpty) {
                    throw new InvalidOperationException ("Point is empty.");
                }
                return x.Value; 
            }
            set { 
                x = value; 
                if (y != null) {
                    isEmpty = false;
                }
                PublishPropertyChanged ("X");
            } 
        }

        public static bool operator == (Point lsh, Point rsh)
        {
            // Compares the raw nullable fields, so two empty points are equal; two nulls are
            // equal, a null and a point are not.
            if (object.ReferenceEquals (lsh, null) || object.ReferenceEquals (rsh, null))
                return object.ReferenceEquals (lsh, rsh);
            return lsh.x == rsh.x && lsh.y == rsh.y;
        }

        public static bool operator != (Point lsh, Point rsh)
        {
            return !(lsh == rsh);
        }

        public bool Equals (Point other)
        {
            if (object.ReferenceEquals (null, other))
                return false;
            if (object.ReferenceEquals (this, other))
                return true;
            return other == this;
        }

        public override bool Equals (object obj)
        {
            var point = obj as Point;
            if (object.ReferenceEquals (point, null))
                return false;
            return this == point;
        }

        /// <summary>
        /// Orders by rounded distance from (0,0), so (3,4) and (4,3) both measure 5.0 and compare
        /// as equal, while == says they differ.
        /// </summary>
        public int CompareTo (Point other)
        {
            var thisHypot = Distance (new Point (0, 0));
            var otherHypot = other.Distance (new Point (0, 0));
            return thisHypot.CompareTo (otherHypot);
        }

        public override int GetHashCode ()
        {
            // From the same raw fields that == compares, so equal points hash alike.
            return (x.GetHashCode () * 397) ^ y.GetHashCode ();
        }

        public override string ToString ()
        {
            if (!isEmpty) {
                // Writes "3|4" for x 3 and y 4, the inner form that the short branch of ToPoint
                // reads between parentheses.
                return string.Format (CultureInfo.InvariantCulture, "{0}|{1}", x, y);
            } else {
                return "Empty";
            }
        }

        /// <summary>
        /// Both points must be non-empty. Rounds to tenths: (0,0) to (1,1) is 1.414..., and
        /// Round(14.14) / 10 gives 1.4.
        /// </summary>
        public double Distance (Point other)
        {
            var rawDistance = Math.Sqrt (Math.Pow (X - other.X, 2) + Math.Pow (Y - other.Y, 2));
            return Math.Round (rawDistance * 10) / 10;
        }
    }
}
