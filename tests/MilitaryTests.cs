/*
 * Checks the military types against the unit catalogue. A NationalArmy built for a nation exposes
 * that nation's units in fixed slot order. Its class indexer updates a stored troop in place and
 * rejects other nations' classes, while a plain Army simply gains entries by class. The tests also
 * cover cloning, the pipe-separated ToString, an XML save and load round trip, and reading home
 * troops from a saved overview page.
 */
using System;
using System.Linq;
using System.Xml;
using SOLTALIX.Travian.Entities;
using SOLTALIX.Travian.Entities.Military;
using Xunit;

namespace SOLTALIX.Tests
{
    public class MilitaryTests
    {
        [Fact]
        public void NationalArmyHoldsTheNationsUnitsFromTheCatalogue()
        {
            var army = new NationalArmy(TravNations.Teutons);

            // Each nation fills 11 slots. The hero is the last slot, index 10, and it has no
            // training set.
            Assert.Equal(11, army.Count());
            Assert.Equal(TrooperClass.Spearman, army[1].Class);
            Assert.Equal(7, army[1].UnitInfo.Velocity);
            Assert.Equal(Corps.Offensive, army[1].UnitInfo.Corps);
            Assert.Equal(TimeSpan.Parse("0:18:40"), army[1].UnitInfo.TrainingSet.Duration);
            Assert.Equal(TrooperClass.Hero, army[10].Class);
            Assert.Null(army[10].UnitInfo.TrainingSet);
            Assert.Equal(TrooperClass.GallicSettler, new NationalArmy(TravNations.Gauls)[9].Class);
            Assert.Equal(TrooperClass.Legionnaire, new NationalArmy(TravNations.Romans)[0].Class);
        }

        [Fact]
        public void ArmySetsTroopsByClassOnlyForItsNation()
        {
            var gauls = new NationalArmy(TravNations.Gauls);
            var phalanx = gauls[TrooperClass.Phalanx];
            // Assert.Same below shows the setter copies the count into the troop already stored
            // rather than swapping in the new object.
            gauls[TrooperClass.Phalanx] = new Troop(25, TrooperClass.Phalanx);

            Assert.Same(phalanx, gauls[TrooperClass.Phalanx]);
            Assert.Equal(25, phalanx.Count);
            // Legionnaire is not a Gallic class, so the nation's army refuses it.
            Assert.Throws<ArgumentException>(() => gauls[TrooperClass.Legionnaire] = new Troop(5, TrooperClass.Legionnaire));

            var army = new Army();
            Assert.True(army.IsEmpty);
            army[TrooperClass.Scout] = new Troop(3, TrooperClass.Scout);
            // A second set for the same class leaves one entry, as Assert.Single checks.
            army[TrooperClass.Scout] = new Troop(4, TrooperClass.Scout);
            Assert.Single(army);
            Assert.False(army.IsEmpty);
            // A class that was never set reads as null, not as an exception.
            Assert.Null(army[TrooperClass.Axeman]);
        }

        [Fact]
        public void NationalArmyIsClonedAndKeptInXml()
        {
            var army = new NationalArmy(TravNations.Romans);
            army[TrooperClass.Praetorian] = new Troop(30, TrooperClass.Praetorian);
            army[TrooperClass.Hero] = new Troop(1, TrooperClass.Hero);

            var clone = army.Clone();
            // Changing the original after cloning must not reach the clone. The clone still shows
            // 30 in slot 2, which is Praetorian at index 1, and the hero's 1 in the last slot.
            army[TrooperClass.Praetorian] = new Troop(31, TrooperClass.Praetorian);
            Assert.Equal("0|30|0|0|0|0|0|0|0|0|1", clone.ToString());

            var document = new XmlDocument();
            var root = document.CreateElement("army");
            document.AppendChild(root);
            ((IXmlPersist) army).SaveState(document, root);
            // Attributes are named T plus the one-based slot, so Praetorian at index 1 is saved as
            // T2.
            Assert.Equal("31", root.GetAttribute("T2"));

            var loaded = new NationalArmy(TravNations.Romans);
            ((IXmlPersist) loaded).LoadState(root);
            Assert.Equal(army.ToString(), loaded.ToString());
        }

        [Fact]
        public void VillageHomeTroopsAreReadFromTheOverviewPage()
        {
            var troops = new VillageTroops(Pages.Load("overview.html"));

            troops.UpdateInfo();
            // Reading the page twice must not duplicate entries, which the three-item list below
            // confirms.
            troops.UpdateInfo();

            Assert.Equal("Troops:", troops.BoardTitle);
            Assert.Equal(new[] {"39 Spearman [Spearman]", "4 Paladin [Paladin]", "1 Hero [Hero]"},
                         troops.Select(t => t.ToString()));
            Assert.Equal(4, troops[TrooperClass.Paladin].Count);
        }
    }
}
