/*
 * Holds the four resource costs, the crop upkeep and the build or training time for one item. Each
 * value is set once in the constructor, and nothing in the class changes it afterwards.
 */
using System;

namespace SOLTALIX.Travian.Entities.Buildings
{
    /// <summary>
    /// Resources, upkeep and time needed to build or train one item.
    /// </summary>
    public sealed class ConstructRequirements
    {
        public ConstructRequirements(int lumber, int clay, int iron, int crop, int cropConsumption, TimeSpan duration)
        {
            Lumber = lumber;
            Clay = clay;
            Iron = iron;
            Crop = crop;
            CropConsumption = cropConsumption;
            Duration = duration;
        }

        public int Lumber { get; private set; }

        public int Clay { get; private set; }

        public int Iron { get; private set; }

        public int Crop { get; private set; }

        public int CropConsumption { get; private set; }

        public TimeSpan Duration { get; private set; }
    }
}
