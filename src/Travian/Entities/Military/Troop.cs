/*
 * A counted group of one trooper class with an optional display name. Setting Count raises a
 * property notification, and static unit data is looked up by class.
 */
using System.Globalization;

namespace SOLTALIX.Travian.Entities.Military
{
    public sealed class Troop : NotifyPropertyChangedBase
    {
        private int count;

        public Troop(int count, TrooperClass trooperClass)
        {
            this.count = count;
            Class = trooperClass;
        }

        public Troop(int count, TrooperClass trooperClass, string name) : this(count, trooperClass)
        {
            Name = name;
        }

        public int Count
        {
            get { return count; }
            set
            {
                // Notifies on every set, even when the value is unchanged. The constructor writes
                // the field directly and raises nothing.
                count = value;
                PublishPropertyChanged("Count");
            }
        }

        public string Name { get; private set; }

        public UnitInfo UnitInfo
        {
            // Reads the shared table, which throws KeyNotFoundException for a class that is not
            // registered there.
            get { return TroopsLibrary.Troops[Class]; }
        }

        public TrooperClass Class { get; private set; }

        public override string ToString()
        {
            // Name is null when the two-argument constructor was used, which leaves a blank
            // between the parts, e.g. "5  [Hero]".
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} [{2}]", Count, Name, Class);
        }
    }
}
