/*
 * Tests how the SQLite repository maps attributed entity classes to tables. It covers create,
 * read, list, update and delete round trips, the created, updated and deleted notifications, and
 * the refusal of types that cannot be mapped. VillageRecord uses string, int, long, float, double,
 * bool, DateTime and TimeSpan fields, plus one unmarked property. VillageWithTextPopulation shares
 * the Villages table but declares Population as text. Each test has its own temporary database
 * file, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SOLTALIX.Database;
using SOLTALIX.Database.SQLite3;
using Xunit;

namespace SOLTALIX.Tests
{
    /// <summary>
    /// TableName is given explicitly, which lets two classes map to the same Villages table.
    /// </summary>
    [EntityTable(TableName = "Villages")]
    public class VillageRecord : Entity
    {
        [EntityField] public string Name { get; set; }
        [EntityField] public int Population { get; set; }
        [EntityField] public long Crop { get; set; }
        [EntityField] public float Loyalty { get; set; }
        [EntityField] public double Distance { get; set; }
        [EntityField] public bool IsCapital { get; set; }
        [EntityField] public DateTime Founded { get; set; }
        [EntityField] public TimeSpan TravelTime { get; set; }
        /// <summary>
        /// This property has no EntityField, so it is expected to come back null after a read.
        /// </summary>
        public string NotStored { get; set; }
    }

    [EntityTable(TableName = "Villages")]
    public class VillageWithTextPopulation : Entity
    {
        [EntityField] public string Population { get; set; }
    }

    /// <summary>
    /// This class has no EntityTable, so creating it is expected to throw
    /// InvalidEntityTypeException.
    /// </summary>
    public class UnmarkedRecord : Entity
    {
    }

    /// <summary>
    /// EntityTable has no TableName here, and the nullable int field is what Create is expected to
    /// refuse.
    /// </summary>
    [EntityTable]
    public class RecordWithNullable : Entity
    {
        [EntityField] public int? Count { get; set; }
    }

    public sealed class DatabaseTests : IDisposable
    {
        /// <summary>
        /// A new Guid for each test instance keeps the databases apart. xUnit builds one instance
        /// per test, so Dispose runs after each test.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");

        public void Dispose()
        {
            File.Delete(path);
        }

        private static VillageRecord NewVillage(string name)
        {
            // Crop is 8,000,000,000, above the int limit of 2,147,483,647, to exercise a long
            // column. The 1.5 s travel time checks that fractional seconds survive storage.
            return new VillageRecord
                {
                    Id = Guid.NewGuid(), Name = name, Population = 512, Crop = 8000000000L, Loyalty = 99.5f,
                    Distance = 12.25, IsCapital = true, Founded = new DateTime(2026, 12, 1, 8, 30, 0),
                    TravelTime = TimeSpan.FromSeconds(1.5), NotStored = "lost"
                };
        }

        [Fact]
        public void EntitiesAreStoredAndReadBackByAnotherRepository()
        {
            var created = new List<VillageRecord>();
            var first = NewVillage("Northwatch");
            var second = NewVillage("Southgate");
            using (var repository = new SQLiteRepository(path))
            {
                // Creating from an array notifies once for each entity, in order. The collected
                // list is checked after the repository has been disposed.
                repository.WhenCreated<VillageRecord>().Subscribe(created.Add);
                repository.Create(new[] {first, second});
            }

            Assert.Equal(new[] {first, second}, created);
            // A second repository opened on the same file reads what the first one wrote.
            using (var repository = new SQLiteRepository(path))
            {
                var read = repository.Read<VillageRecord>(first.Id);
                Assert.Equal("Northwatch", read.Name);
                Assert.Equal(512, read.Population);
                Assert.Equal(8000000000L, read.Crop);
                Assert.Equal(99.5f, read.Loyalty);
                Assert.Equal(12.25, read.Distance);
                Assert.True(read.IsCapital);
                Assert.Equal(first.Founded, read.Founded);
                Assert.Equal(TimeSpan.FromSeconds(1.5), read.TravelTime);
                Assert.Null(read.NotStored);
                Assert.Equal(new[] {"Northwatch", "Southgate"}, repository.All<VillageRecord>().Select(v => v.Name).OrderBy(n => n));
                // Reading an Id that was never stored returns null instead of throwing.
                Assert.Null(repository.Read<VillageRecord>(Guid.NewGuid()));
            }
        }

        [Fact]
        public void EntitiesAreUpdatedAndDeletedWithNotifications()
        {
            var village = NewVillage("Northwatch");
            var updated = new List<VillageRecord>();
            var deleted = new List<VillageRecord>();
            using (var repository = new SQLiteRepository(path))
            {
                repository.WhenUpdated<VillageRecord>().Subscribe(updated.Add);
                repository.WhenDeleted<VillageRecord>().Subscribe(deleted.Add);
                repository.Create(village);
                repository.Create(NewVillage("Southgate"));

                // Only the first village is changed, and the listing shows the second one
                // untouched.
                village.Name = "Eastmarch";
                village.Loyalty = 42.5f;
                repository.Update(village);
                Assert.Equal("Eastmarch", repository.Read<VillageRecord>(village.Id).Name);
                Assert.Equal(42.5f, repository.Read<VillageRecord>(village.Id).Loyalty);
                Assert.Equal(new[] {"Eastmarch", "Southgate"}, repository.All<VillageRecord>().Select(v => v.Name).OrderBy(n => n));

                // After Delete, the row is gone from both Read and All. The update and delete
                // streams each received only this village.
                repository.Delete(village);
                Assert.Null(repository.Read<VillageRecord>(village.Id));
                Assert.Single(repository.All<VillageRecord>());
            }

            Assert.Equal(new[] {village}, updated);
            Assert.Equal(new[] {village}, deleted);
        }

        [Fact]
        public void TypesThatCannotBeMappedAreRefused()
        {
            using (var repository = new SQLiteRepository(path))
            {
                Assert.Throws<InvalidEntityTypeException>(() => repository.Create(new UnmarkedRecord()));
                Assert.Throws<InvalidEntityTypeException>(() => repository.Create(new RecordWithNullable()));

                // A table is needed to read, update or delete, but not to list.
                Assert.Throws<InvalidEntityTypeException>(() => repository.Read<VillageRecord>(Guid.NewGuid()));
                Assert.Throws<InvalidEntityTypeException>(() => repository.Update(NewVillage("Northwatch")));
                Assert.Empty(repository.All<VillageRecord>());

                // Creating a VillageRecord makes the Villages table with a numeric Population.
                // Reading that table as VillageWithTextPopulation should then fail with a message
                // that names the property, its type and the nvarchar(255) column a string property
                // needs.
                repository.Create(NewVillage("Northwatch"));
                var error = Assert.Throws<InvalidEntityTypeException>(() => repository.All<VillageWithTextPopulation>());
                Assert.Contains("Property 'Population' from type '" + typeof (VillageWithTextPopulation) + "'", error.Message);
                Assert.Contains("Expected 'nvarchar(255)' type", error.Message);
            }
        }
    }
}
