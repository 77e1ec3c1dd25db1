/*
 * Builds a fixed lookup from trooper class to UnitInfo, holding the hero plus ten classes each in
 * the Roman, Teutons and Gauls regions, 31 entries in all. Each private Add method creates one
 * UnitInfo and wraps it in a key-value pair whose key is the same class as the UnitInfo's Type.
 * The constructor adds every pair in turn, and the indexer is the only way to read them.
 * TroopsLibrary keeps one shared instance that Troop.UnitInfo reads.
 */
using System.Collections.Generic;
using SOLTALIX.Extensions;
using SOLTALIX.Travian.Entities.Buildings;

namespace SOLTALIX.Travian.Entities.Military
{
    public class TroopsDictionary
    {
        /// <summary>
        /// Filled once in the constructor. Nothing else writes to it, so its contents never change
        /// afterwards.
        /// </summary>
        private readonly IDictionary<TrooperClass, UnitInfo> troopsDictionary;

        public TroopsDictionary()
        {
            troopsDictionary = new Dictionary<TrooperClass, UnitInfo>();

            // Adding a pair goes through the collection form of Add, which throws
            // ArgumentException on a class already present, so each class can be registered only
            // once.
            troopsDictionary.Add(AddHero());

            #region Roman

            // Entries are found by class, so the order of these calls does not change any lookup
            // result.
            troopsDictionary.Add(AddLegionnaire());
            troopsDictionary.Add(AddPraetorian());
            troopsDictionary.Add(AddImperian());
            troopsDictionary.Add(AddLegati());
            troopsDictionary.Add(AddImperatoris());
            troopsDictionary.Add(AddCaesaris());
            troopsDictionary.Add(AddRomanRam());
            troopsDictionary.Add(AddRomanCatapult());
            troopsDictionary.Add(AddRomanSenator());
            troopsDictionary.Add(AddRomanSettler());

            #endregion

            #region Teutons

            troopsDictionary.Add(AddClubswinger());
            troopsDictionary.Add(AddSpearman());
            troopsDictionary.Add(AddAxeman());
            troopsDictionary.Add(AddScout());
            troopsDictionary.Add(AddPaladin());
            troopsDictionary.Add(AddTeutonicKnight());
            troopsDictionary.Add(AddTeotonicRam());
            troopsDictionary.Add(AddTeutonicCatapult());
            troopsDictionary.Add(AddTeutonicSenator());
            troopsDictionary.Add(AddTeutonicSettler());

            #endregion

            #region Gauls

            troopsDictionary.Add(AddPhalanx());
            troopsDictionary.Add(AddSwordsman());
            troopsDictionary.Add(AddPathfinder());
            troopsDictionary.Add(AddThunder());
            troopsDictionary.Add(AddDruidrider());
            troopsDictionary.Add(AddHaeduan());
            troopsDictionary.Add(AddGallicRam());
            troopsDictionary.Add(AddTrebuchet());
            troopsDictionary.Add(AddChieftain());
            troopsDictionary.Add(AddGallicSettler());

            #endregion
        }

        public UnitInfo this[TrooperClass type]
        {
            // Throws KeyNotFoundException for a class that none of the Add methods registers.
            get { return troopsDictionary[type]; }
        }

        #region Add troops

        private static KeyValuePair<TrooperClass, UnitInfo> AddRomanSettler()
        {
            // Village corps with velocity 5, like the other two settlers. Its time string goes
            // through the ToTimeSpan extension.
            var unitInfo = new UnitInfo(TrooperClass.RomanSettler,
                               new ConstructRequirements(5800, 5300, 7200, 5500, 1, "7:28:20".ToTimeSpan()),
                               Corps.Village, 5);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.RomanSettler, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddRomanSenator()
        {
            // Has the same first value, 30750, and the same time string, "25:11:40", as Chieftain,
            // but its velocity is 4 where Chieftain's is 5.
            var unitInfo = new UnitInfo(TrooperClass.RomanSenator,
                               new ConstructRequirements(30750, 27200, 45000, 37500, 5, "25:11:40".ToTimeSpan()),
                               Corps.Village, 4);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.RomanSenator, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddRomanCatapult()
        {
            // RomanCatapult, TeutonicCatapult and Trebuchet all share the time string "2:30:00",
            // Defense corps and velocity 3.
            var unitInfo = new UnitInfo(TrooperClass.RomanCatapult,
                               new ConstructRequirements(950, 1350, 600, 90, 6,"2:30:00".ToTimeSpan()),
                               Corps.Defense, 3);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.RomanCatapult, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddRomanRam()
        {
            // Defense corps with velocity 4, like the other rams. Its "1:16:40" falls between the
            // Teutonic "1:10:00" and the Gallic "1:23:20".
            var unitInfo = new UnitInfo(TrooperClass.RomanRam,
                               new ConstructRequirements(900, 360, 500, 70, 3,"1:16:40".ToTimeSpan()),
                               Corps.Defense, 4);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.RomanRam, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddCaesaris()
        {
            // CavalryOffensive with velocity 10, the same as Paladin.
            var unitInfo = new UnitInfo(TrooperClass.Caesaris,
                               new ConstructRequirements(550, 640, 800, 180, 4,"0:58:40".ToTimeSpan()),
                               Corps.CavalryOffensive, 10);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Caesaris, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddImperatoris()
        {
            // CavalryOffensive with velocity 14, between Haeduan's 13 and Legati's 16.
            var unitInfo = new UnitInfo(TrooperClass.Imperatoris,
                               new ConstructRequirements(550, 440, 320, 100, 3, "0:44:00".ToTimeSpan()),
                               Corps.CavalryOffensive, 14);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Imperatoris, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddLegati()
        {
            // Shares the time string "0:22:40" and the values 20, 40 and 2 with Pathfinder. Its
            // velocity of 16 equals Druidrider's.
            var unitInfo = new UnitInfo(TrooperClass.Legati,
                               new ConstructRequirements(140, 160, 20, 40, 2, "0:22:40".ToTimeSpan()),
                               Corps.CavalryOffensive, 16);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Legati, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddImperian()
        {
            // Offensive corps with velocity 7, the same as Clubswinger, Spearman and Phalanx.
            var unitInfo = new UnitInfo(TrooperClass.Imperian,
                               new ConstructRequirements(150, 160, 210, 80, 1, "0:32:00".ToTimeSpan()),
                               Corps.Offensive, 7);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Imperian, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddPraetorian()
        {
            // Velocity 5 is the lowest among the Offensive corps entries.
            var unitInfo = new UnitInfo(TrooperClass.Praetorian,
                               new ConstructRequirements(100, 130, 160, 70, 1, "0:29:20".ToTimeSpan()), Corps.Offensive,
                               5);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Praetorian, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddLegionnaire()
        {
            // The first Roman entry: Offensive corps with velocity 6.
            var unitInfo = new UnitInfo(TrooperClass.Legionnaire,
                               new ConstructRequirements(120, 100, 150, 30, 1, "0:26:40".ToTimeSpan()), Corps.Offensive,
                               6);

            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Legionnaire, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddHero()
        {
            // The only entry built with a null TrainingSet, so any code reading the hero's
            // TrainingSet gets null. It is also the only entry in Corps.Other.
            var unitInfo = new UnitInfo(TrooperClass.Hero, null, Corps.Other, 19);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Hero, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddClubswinger()
        {
            // Its "0:12:00" is the shortest time string of all registered entries.
            var unitInfo = new UnitInfo(TrooperClass.Clubswinger,
                               new ConstructRequirements(95, 75, 40, 40, 1, "0:12:00".ToTimeSpan()), Corps.Offensive, 7);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Clubswinger, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddSpearman()
        {
            // Shares the time string "0:18:40" with Scout. Offensive corps with velocity 7.
            var unitInfo = new UnitInfo(TrooperClass.Spearman,
                               new ConstructRequirements(145, 70, 85, 40, 1, "0:18:40".ToTimeSpan()), Corps.Offensive, 7);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Spearman, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddAxeman()
        {
            // Offensive corps with velocity 6, like Legionnaire and Swordsman.
            var unitInfo = new UnitInfo(TrooperClass.Axeman,
                               new ConstructRequirements(130, 120, 170, 70, 1, "0:20:00".ToTimeSpan()), Corps.Offensive, 6);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Axeman, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddScout()
        {
            // Velocity 9 is the highest among the Offensive corps entries and equals
            // TeutonicKnight's.
            var unitInfo = new UnitInfo(TrooperClass.Scout,
                               new ConstructRequirements(160, 100, 50, 50, 1, "0:18:40".ToTimeSpan()), Corps.Offensive, 9);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Scout, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddPaladin()
        {
            // CavalryOffensive with velocity 10, matching Caesaris.
            var unitInfo = new UnitInfo(TrooperClass.Paladin,
                               new ConstructRequirements(370, 270, 290, 75, 2, "0:40:00".ToTimeSpan()),
                               Corps.CavalryOffensive, 10);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Paladin, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTeutonicKnight()
        {
            // Velocity 9 is the lowest among the CavalryOffensive entries.
            var unitInfo = new UnitInfo(TrooperClass.TeutonicKnight,
                               new ConstructRequirements(450, 515, 480, 80, 3, "0:49:20".ToTimeSpan()),
                               Corps.CavalryOffensive, 9);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.TeutonicKnight, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTeutonicSettler()
        {
            // Its "8:36:40" is the longest of the three settler time strings.
            var unitInfo = new UnitInfo(TrooperClass.TeutonicSettler,
                               new ConstructRequirements(7200, 5500, 5800, 6500, 1, "8:36:40".ToTimeSpan()),
                               Corps.Village, 5);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.TeutonicSettler, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTeutonicSenator()
        {
            // Village corps with velocity 4. Its "19:35:00" is shorter than the "25:11:40" shared
            // by RomanSenator and Chieftain.
            var unitInfo = new UnitInfo(TrooperClass.TeutonicSenator,
                               new ConstructRequirements(35500, 26600, 25000, 27200, 4, "19:35:00".ToTimeSpan()),
                               Corps.Village, 4);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.TeutonicSenator, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTeutonicCatapult()
        {
            // Belongs to the catapult group with time "2:30:00", Defense corps and velocity 3.
            var unitInfo = new UnitInfo(TrooperClass.TeutonicCatapult,
                               new ConstructRequirements(900, 1200, 600, 60, 6, "2:30:00".ToTimeSpan()),
                               Corps.Defense, 3);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.TeutonicCatapult, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTeotonicRam()
        {
            // Registers TrooperClass.TeutonicRam. Its "1:10:00" is the shortest of the three ram
            // time strings.
            var unitInfo = new UnitInfo(TrooperClass.TeutonicRam,
                               new ConstructRequirements(1000, 300, 350, 70, 3, "1:10:00".ToTimeSpan()), Corps.Defense,
                               4);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.TeutonicRam, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddSwordsman()
        {
            // Offensive corps with velocity 6 and time string "0:24:00".
            var unitInfo = new UnitInfo(TrooperClass.Swordsman,
                               new ConstructRequirements(140, 150, 185, 60, 1, "0:24:00".ToTimeSpan()), Corps.Offensive, 6);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Swordsman, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddPathfinder()
        {
            // CavalryOffensive with velocity 17, second only to Thunder in that corps.
            var unitInfo = new UnitInfo(TrooperClass.Pathfinder,
                               new ConstructRequirements(170, 150, 20, 40, 2, "0:22:40".ToTimeSpan()),
                               Corps.CavalryOffensive, 17);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Pathfinder, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddThunder()
        {
            // Velocity 19 is the highest among the CavalryOffensive entries and matches the
            // hero's.
            var unitInfo = new UnitInfo(TrooperClass.Thunder,
                               new ConstructRequirements(350, 450, 230, 60, 2, "0:41:20".ToTimeSpan()),
                               Corps.CavalryOffensive, 19);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Thunder, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddDruidrider()
        {
            // CavalryOffensive with velocity 16, the same as Legati.
            var unitInfo = new UnitInfo(TrooperClass.Druidrider,
                               new ConstructRequirements(360, 330, 280, 120, 2, "0:42:40".ToTimeSpan()),
                               Corps.CavalryOffensive, 16);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Druidrider, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddHaeduan()
        {
            // CavalryOffensive with velocity 13 and time string "0:52:00".
            var unitInfo = new UnitInfo(TrooperClass.Haeduan,
                               new ConstructRequirements(500, 620, 675, 170, 3, "0:52:00".ToTimeSpan()),
                               Corps.CavalryOffensive, 13);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Haeduan, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddGallicRam()
        {
            // Its "1:23:20" is the longest of the three ram time strings. Defense corps with
            // velocity 4.
            var unitInfo = new UnitInfo(TrooperClass.GallicRam,
                               new ConstructRequirements(950, 555, 330, 75, 3, "1:23:20".ToTimeSpan()), Corps.Defense, 4);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.GallicRam, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddTrebuchet()
        {
            // The Gallic member of the group sharing "2:30:00", Defense corps and velocity 3.
            var unitInfo = new UnitInfo(TrooperClass.Trebuchet,
                               new ConstructRequirements(960, 1450, 630, 90, 6, "2:30:00".ToTimeSpan()), Corps.Defense,
                               3);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Trebuchet, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddChieftain()
        {
            // Village corps with velocity 5. It shares its first value and its time string with
            // RomanSenator.
            var unitInfo = new UnitInfo(TrooperClass.Chieftain,
                               new ConstructRequirements(30750, 45400, 31000, 37500, 4, "25:11:40".ToTimeSpan()),
                               Corps.Village, 5);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Chieftain, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddGallicSettler()
        {
            // Its "6:18:20" is the shortest of the three settler time strings.
            var unitInfo = new UnitInfo(TrooperClass.GallicSettler,
                               new ConstructRequirements(5500, 7000, 5300, 4900, 1, "6:18:20".ToTimeSpan()),
                               Corps.Village, 5);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.GallicSettler, unitInfo);
        }

        private static KeyValuePair<TrooperClass, UnitInfo> AddPhalanx()
        {
            // Registered first in the Gauls region even though it is defined last here. Offensive
            // corps with velocity 7.
            var unitInfo = new UnitInfo(TrooperClass.Phalanx,
                               new ConstructRequirements(100, 130, 55, 30, 1, "0:17:20".ToTimeSpan()), Corps.Offensive, 7);
            return new KeyValuePair<TrooperClass, UnitInfo>(TrooperClass.Phalanx, unitInfo);
        }
        #endregion
    }
}
