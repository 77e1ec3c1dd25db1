/*
 * Wraps an integer identifier with change notification. Equals, ==, CompareTo and GetHashCode all
 * work from the integer alone, so two Id objects holding the same number count as equal and hash
 * alike. The parameterless constructor gives -1, and Parse builds an Id from text.
 */
using System;

namespace SOLTALIX
{
    public class Id : NotifyPropertyChangedBase, IComparable<Id>
    {
        private int value;

        public Id ()
        {
            value = -1;
        }

        public Id (int value)
        {
            this.value = value;
        }

        public int Value {
            get{ return value; } 
            // Raises PropertyChanged on every set, even when the number is unchanged.
            set { 
                this.value = value;
                PublishPropertyChanged ("Value");
            } 
        }

        public override string ToString ()
        {
            return value.ToString ();
        }

        public override bool Equals (object obj)
        {
            var id = obj as Id;
            if (object.ReferenceEquals (id, null)) {
                return false;
            }
            return Value == id.Value;
        }

        #region IComparable implementation

        /// <summary>
        /// other must not be null, because its Value is read directly.
        /// </summary>
        public int CompareTo (Id other)
        {
            return Value.CompareTo (other.Value);
        }

        public bool Equals (Id other)
        {
            if (object.ReferenceEquals (null, other))
                return false;
            if (object.ReferenceEquals (this, other))
                return true;
            return other.value == value;
        }

        public override int GetHashCode ()
        {
            return value.GetHashCode ();
        }

        public static bool operator == (Id m1, Id m2)
        {
            // Two nulls are equal; a null and an id are not.
            if (object.ReferenceEquals (m1, null))
                return object.ReferenceEquals (m2, null);
            // This resolves to Equals(Id), so any non-null m2 is compared by number.
            return m1.Equals (m2);
        }

        public static bool operator != (Id m1, Id m2)
        {
            return !(m1 == m2);
        }

        #endregion

        /// <summary>
        /// int.Parse throws on text that is not a plain integer, such as "" or "12a".
        /// </summary>
        public static Id Parse (string assignedVillageId)
        {
            return new Id (int.Parse (assignedVillageId));
        }
    }
}
