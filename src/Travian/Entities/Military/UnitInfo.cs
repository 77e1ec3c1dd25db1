/*
 * Read-only data for one trooper class: its type, training requirements, corps and velocity, all
 * set once by the constructor.
 */
using SOLTALIX.Travian.Entities.Buildings;

namespace SOLTALIX.Travian.Entities.Military
{
    public sealed class UnitInfo
    {
        public UnitInfo(TrooperClass type, ConstructRequirements trainingSet, Corps corps, int velocity)
        {
            Type = type;
            // May be null, as for the hero entry in TroopsDictionary.
            TrainingSet = trainingSet;
            Corps = corps;
            Velocity = velocity;
        }

        public int Velocity { get; private set; }

        public TrooperClass Type { get; private set; }

        public ConstructRequirements TrainingSet { get; private set; }

        public Corps Corps { get; private set; }
    }
}
