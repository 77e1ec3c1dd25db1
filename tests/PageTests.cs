/*
 * Runs the page readers against saved HTML. MovementCollection parses troop movements, counts them
 * down on each Tick and reports finished ones through Completeds. Hero reads the header shown on
 * any page. PositionDetails reads a village's name, coordinates, capital marker and owner, raising
 * PropertyChanged as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using SOLTALIX.Communication;
using SOLTALIX.Travian.Entities.Heroic;
using SOLTALIX.Travian.Entities.Movements;
using SOLTALIX.Travian.Entities.Navigation;
using Xunit;

namespace SOLTALIX.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Throwing from WhenNavigated makes the details test fail if PositionDetails reads it
        /// during construction or Update.
        /// </summary>
        private sealed class SiteBrowser : ISiteBrowser
        {
            public IObservable<string> WhenNavigated
            {
                get { throw new NotSupportedException(); }
            }
        }

        [Fact]
        public void MovementsAreReadCountedDownAndReportedWhenComplete()
        {
            var movements = new MovementCollection(Pages.Load("overview.html"));
            var completed = new List<Movement>();
            // Subscribing before any Tick means no completion can be missed.
            movements.Completeds.Subscribe(e => completed.Add(e.CompletedMovement));

            movements.UpdateInfo();

            Assert.Equal("Troop movements:", movements.BoardTitle);
            var attack = movements.First();
            Assert.Equal(MoveType.T5, attack.Type);
            Assert.Equal(3, attack.Count);
            Assert.Equal("Attack", attack.Title);
            Assert.Equal("Arriving attacking troops", attack.FullName);
            Assert.False(attack.IsToVillage);
            // The attack arrives in one second, so it finishes within the next two ticks.
            Assert.Equal(TimeSpan.FromSeconds(1), attack.Duration);
            var reinforcement = movements.Last();
            Assert.Equal(MoveType.T1, reinforcement.Type);
            Assert.Equal(12, reinforcement.Count);
            Assert.True(reinforcement.IsToVillage);
            Assert.Equal(TimeSpan.Parse("1:10:00"), reinforcement.Duration);

            // One tick takes a second off each movement. The attack reaches zero here but is not
            // yet reported.
            movements.Tick();
            Assert.Empty(completed);
            Assert.Equal(TimeSpan.Zero, attack.Duration);

            // The movement is reported and removed on the tick after it reached zero. The
            // reinforcement has then lost two seconds, going from 1:10:00 to 1:09:58.
            movements.Tick();
            Assert.Equal(new[] {attack}, completed);
            Assert.Equal(new[] {reinforcement}, movements);
            Assert.Equal(TimeSpan.Parse("1:09:58"), reinforcement.Duration);

            // Re-reading the page gives 2 movements, not 1 plus 2, so the collection is rebuilt
            // rather than appended to.
            movements.UpdateInfo();
            Assert.Equal(2, movements.Count());
        }

        [Fact]
        public void HeroHeaderIsReadFromAnyPage()
        {
            var hero = new Hero(Pages.Load("overview.html"));

            hero.UpdateInfo();

            Assert.Equal("hero_image.php?uid=7", hero.HeroHeader.HeroUri);
            Assert.Equal("Aldo the Bold", hero.HeroHeader.HeroName);
        }

        [Fact]
        public void PositionDetailsAreReadFromTheDetailsPage()
        {
            var details = new PositionDetails(new SiteBrowser());
            var changed = new List<string>();
            details.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            details.Update(Pages.Load("position.html").DocumentNode);

            Assert.Equal("Northwatch", details.Name);
            Assert.Equal(new SOLTALIX.Point(12, -34), details.Location);
            Assert.Equal("(capital)", details.IsCapital);
            Assert.Equal("Aldo", details.Player.Name);
            Assert.Equal("spieler.php?uid=7", details.Player.Url);
            // Only these three properties raise PropertyChanged. Player changes without a
            // notification.
            Assert.Equal(new[] {"Name", "Location", "IsCapital"}, changed);

            var village = new HtmlDocument();
            // The heading holds whitespace and a non-breaking space before the coordinates, and it
            // has no capital marker.
            village.LoadHtml("<div><h1 class=\"titleInHeader\">\r\n\tSouthgate&nbsp;<span class=\"coordinates\">(-5|7)</span></h1>"
                             + "<table id=\"village_info\"><tr><td><a href=\"spieler.php?uid=9\">Bera</a></td></tr></table></div>");
            details.Update(village.DocumentNode);

            Assert.Equal("Southgate", details.Name);
            Assert.Equal(new SOLTALIX.Point(-5, 7), details.Location);
            // With no marker on the page, IsCapital becomes empty rather than keeping "(capital)".
            Assert.Equal(string.Empty, details.IsCapital);
            Assert.Equal("Bera", details.Player.Name);
        }
    }
}
