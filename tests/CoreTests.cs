/*
 * Tests the core helpers: credentials written to and read from XML and checked by EnsureCorrect;
 * points parsed from page text and compared; numbers, times and text pulled from page markup;
 * countdowns that stop at zero; stream reading and rewinding; and Id parsing and comparison. Each
 * fact builds its own inputs inline, so no state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using SOLTALIX;
using SOLTALIX.Extensions;
using Xunit;

namespace SOLTALIX.Tests
{
    public class CoreTests
    {
        [Fact]
        public void CredentionalsSurviveXmlAndIncompleteOnesAreRejected()
        {
            var document = new XmlDocument();
            var root = document.CreateElement("session");
            document.AppendChild(root);
            ICredentionals saved = new Credentionals("ts1.example", "aldo", "secret");
            saved.SaveState(document, root);

            ICredentionals loaded = new Credentionals();
            loaded.LoadState(document.DocumentElement);

            Assert.Equal("ts1.example", loaded.Domain);
            Assert.Equal("aldo", loaded.Login);
            Assert.Equal("secret", loaded.Password);
            // A complete set read back must pass EnsureCorrect. Each blank case below is expected
            // to throw ArgumentNullException whose ParamName names the blank field, and a password
            // of only spaces counts as blank.
            loaded.EnsureCorrect();

            var blankPassword = new Credentionals("ts1.example", "aldo", "  ");
            Assert.Equal("Password", Assert.Throws<ArgumentNullException>(() => blankPassword.EnsureCorrect()).ParamName);
            Assert.Equal("Domain", Assert.Throws<ArgumentNullException>(() => new Credentionals("", "aldo", "secret").EnsureCorrect()).ParamName);
            Assert.Throws<ArgumentNullException>(() => ((ICredentionals) null).EnsureCorrect());
        }

        [Fact]
        public void PointsAreReadFromShortAndLongPageText()
        {
            Assert.Equal(new Point(12, -34), "(12|-34)".ToPoint());
            // This is the long, markup form of the coordinates, and ToPoint is expected to give
            // the same point from it as from (12|-34).
            Assert.Equal(new Point(12, -34), "<span class=\"coordinateX\">(12</span><span>|</span><span>-34)</span>".ToPoint());
            // Text with no point gives int.MinValue for both coordinates instead of an error. An
            // empty Point, by contrast, throws InvalidOperationException when X is read.
            Assert.Equal(new Point(int.MinValue, int.MinValue), "no point".ToPoint());
            Assert.Throws<InvalidOperationException>(() => new Point().X);
        }

        [Fact]
        public void PointsCompareByValueAndByDistance()
        {
            Assert.True(new Point(3, 4) == new Point(3, 4));
            Assert.True(new Point(3, 4) != new Point(4, 3));
            Assert.Contains(new Point(3, 4), new HashSet<Point> {new Point(3, 4)});
            Point none = null;
            Assert.True(new Point(3, 4) != none);
            Assert.True(none == null);
            // From (0,0) to (1,1) the distance is the square root of 2, about 1.414, and the test
            // expects it as 1.4.
            Assert.Equal(1.4, new Point(0, 0).Distance(new Point(1, 1)));
            // (3,4) and (0,5) both lie 5 from the origin and are expected to compare as equal.
            // (1,1), about 1.41 from the origin, sorts before (0,5).
            Assert.Equal(0, new Point(3, 4).CompareTo(new Point(0, 5)));
            Assert.True(new Point(1, 1).CompareTo(new Point(0, 5)) < 0);
            Assert.Equal("12|-34", new Point(12, -34).ToString());
            Assert.Equal("Empty", new Point().ToString());

            var point = new Point();
            // A point stays empty until both X and Y are set, so setting X alone leaves IsEmpty
            // true.
            point.X = 1;
            Assert.True(point.IsEmpty);
            point.Y = 2;
            Assert.False(point.IsEmpty);
        }

        [Fact]
        public void NumbersTimesAndTextAreReadFromPageText()
        {
            // ToInt takes the first signed number in the text, here -12, and ignores the later 5.
            // Text with no number gives int.MinValue.
            Assert.Equal(-12, "abc -12 x 5".ToInt());
            Assert.Equal(int.MinValue, "none".ToInt());
            // 1:02:05 reads as 1 h 2 min 5 s, which is 3725 s. A two-part value like 25:11 reads
            // as hours and minutes, keeping hours above 23. Text with no colon time gives
            // TimeSpan.Zero.
            Assert.Equal(TimeSpan.FromSeconds(3725), "1:02:05".ToTimeSpan());
            Assert.Equal(TimeSpan.FromHours(25) + TimeSpan.FromMinutes(11), "25:11".ToTimeSpan());
            Assert.Equal(TimeSpan.Zero, "in 5 hrs.".ToTimeSpan());
            // Tabs and line breaks are dropped and the HTML entities are decoded, with &nbsp;
            // becoming a space, which gives A &B„.
            Assert.Equal("A &B„", "\tA&nbsp;&amp;\r\nB&bdquo;".RemoveTrashSymbols());
            // GetStringBeforeValue keeps the trimmed text in front of the given number, so Attack
            // 12 troops with 12 gives Attack.
            Assert.Equal("Attack", "Attack 12 troops".GetStringBeforeValue(12));
        }

        [Fact]
        public void TimeCountsDownAndStopsAtZero()
        {
            var left = TimeSpan.FromSeconds(1);
            // Dec takes off one second but does not go below zero, and Inc adds one second.
            left = left.Dec();
            Assert.Equal(TimeSpan.Zero, left);
            Assert.Equal(TimeSpan.Zero, left.Dec());
            Assert.False(left.IsPositive());
            Assert.Equal(TimeSpan.FromSeconds(1), left.Inc());
        }

        [Fact]
        public void StreamsAreReadFromTheStartAndRewound()
        {
            var stream = new MemoryStream(Encoding.UTF8.GetBytes("page"));
            // The stream is left at position 2, yet ReadString is expected to read from the start
            // and leave Position at 0. A null stream reads as an empty string.
            stream.Seek(2, SeekOrigin.Begin);

            Assert.Equal("page", stream.ReadString());
            Assert.Equal(0, stream.Position);
            Assert.Equal("page", stream.Copy().ReadString());
            Assert.Equal(Encoding.UTF8.GetBytes("page"), stream.ReadBytes());
            Assert.Equal(string.Empty, ((Stream) null).ReadString());
        }

        [Fact]
        public void IdsAreParsedAndCompared()
        {
            // Ids compare by value, so a parsed Id and a constructed Id are equal and hash alike.
            // Non-numeric text throws FormatException.
            Assert.Equal(new Id(7), Id.Parse("7"));
            Assert.True(Id.Parse("7") == new Id(7));
            Assert.Contains(Id.Parse("7"), new HashSet<Id> {new Id(7)});
            Id none = null;
            Assert.True(none == null);
            Assert.True(none != new Id(7));
            Assert.True(new Id(3).CompareTo(new Id(7)) < 0);
            Assert.Throws<FormatException>(() => Id.Parse("seven"));
        }
    }
}
