/*
 * Holds a list of troops that can be looked up by trooper class, checked for emptiness, printed as
 * counts and enumerated. The indexer's setter goes through the virtual SetTroop, so subclasses
 * decide how a write by class is applied.
 */
using System.Collections.Generic;
using System.Linq;

namespace SOLTALIX.Travian.Entities.Military
{
    public class Army : IEnumerable<Troop>
    {
        /// <summary>
        /// Subclasses fill this list directly. Its insertion order sets the order of enumeration
        /// and of ToString.
        /// </summary>
        protected readonly IList<Troop> Troops;

        public Army()
        {
            Troops = new List<Troop>();
        }

        public ArmyType Category { get; set; }

        public bool IsEmpty
        {
            // True when every troop has a zero count, and also when the list holds no troops at
            // all.
            get { return Troops.All(t => t.Count == 0); }
        }

        public Troop this[TrooperClass troopClass]
        {
            // Returns null for an absent class. Add does no duplicate check, so if two troops
            // share a class, SingleOrDefault throws here and in SetTroop.
            get { return Troops.SingleOrDefault(t => t.Class == troopClass); }
            set { SetTroop(value); }
        }

        public override string ToString()
        {
            // Joins counts in list order, e.g. troops with counts 0, 5 and 2 give "0|5|2".
            return string.Join("|", Troops.Select(t => t.Count));
        }

        public IEnumerator<Troop> GetEnumerator()
        {
            return Troops.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Troops.GetEnumerator();
        }

        public void Add(Troop troop)
        {
            Troops.Add(troop);
        }

        public void Clear()
        {
            Troops.Clear();
        }

        protected virtual void SetTroop(Troop troop)
        {
            Troop existTroop = Troops.SingleOrDefault(t => t.Class == troop.Class);
            if (existTroop == null)
            {
                Troops.Add(troop);
            }
            else
            {
                // Only Count is copied onto the stored troop, so the passed object and its Name
                // are not kept.
                existTroop.Count = troop.Count;
            }
        }
    }
}
