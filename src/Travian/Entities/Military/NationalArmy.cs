/*
 * Builds a fixed eleven-slot army for one nation: ten consecutive trooper classes derived from the
 * nation value, followed by the hero. Slots are reached by position or by class. Setting by class
 * only updates an existing slot. The army copies itself by counts and saves and loads its counts
 * as XML attributes T1 to T11.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace SOLTALIX.Travian.Entities.Military
{
    public class NationalArmy : Army, IXmlPersist
    {
        private readonly TravNations nation;

        public NationalArmy(TravNations nation)
        {
            this.nation = nation;
            // Each nation gets a block of ten classes, e.g. a nation value of 2 gives offset 10
            // and classes 11 to 20.
            int offset = (10*(((int) nation) - 1));

            for (int i = 1; i <= 10; i++)
            {
                var troopClass = (TrooperClass) (i + offset);
                var troop = new Troop(0, troopClass);
                Troops.Add(troop);
            }
            // The hero is added last, so it always sits at index 10, after the ten nation classes.
            Troop hero = new Troop(0, TrooperClass.Hero);
            Troops.Add(hero);
        }

        public Troop this[int index]
        {
            get { return Troops[index]; }
            // Replaces the object at that position with no class check, unlike SetTroop.
            set { Troops[index] = value; }
        }

        protected override void SetTroop(Troop troop)
        {
            Troop existTroop = Troops.SingleOrDefault(t => t.Class == troop.Class);
            if (existTroop == null)
            {
                string msg = string.Format(CultureInfo.InvariantCulture, "The nation '{0}' has no troop class '{1}'",
                                           nation, troop.Class);
                // Unlike the base class, an unknown class is rejected instead of appended, which
                // keeps the eleven slots fixed.
                throw new ArgumentException(msg);
            }
            existTroop.Count = troop.Count;
        }

        public NationalArmy Clone()
        {
            var clone = new NationalArmy(nation);
            // Indices 0 to 10 cover all eleven slots. The clone holds new Troop objects, so
            // changing its counts leaves this army unchanged.
            clone[0].Count = this[0].Count;
            clone[1].Count = this[1].Count;
            clone[2].Count = this[2].Count;
            clone[3].Count = this[3].Count;
            clone[4].Count = this[4].Count;
            clone[5].Count = this[5].Count;
            clone[6].Count = this[6].Count;
            clone[7].Count = this[7].Count;
            clone[8].Count = this[8].Count;
            clone[9].Count = this[9].Count;
            clone[10].Count = this[10].Count;

            return clone;
        }

        void IXmlPersist.LoadState(XmlElement fromRootElement)
        {
            // Attribute T1 maps to index 0, on up to T11 for the hero at index 10. int.Parse
            // throws when an attribute is not a number.
            foreach (int nInd in Enumerable.Range(1, Troops.Count))
            {
                Troops[nInd - 1].Count = int.Parse(fromRootElement.GetAttribute("T" + nInd));
            }
        }

        void IXmlPersist.SaveState(XmlDocument document, XmlElement toRootElement)
        {
            foreach (int nInd in Enumerable.Range(1, Troops.Count))
            {
                // Uses the same T-numbering as LoadState, so a saved element loads back into an
                // army of the same nation.
                toRootElement.SetAttribute("T" + nInd, Troops[nInd - 1].Count.ToString());
            }
        }
    }
}
