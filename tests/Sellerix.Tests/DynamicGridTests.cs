/*
 * Tests the example's price grid against a fresh in-memory store. Rows read back through the saved
 * grid's keys by several key forms. TrySetKeys reports whether the key set changed, an unknown key
 * gives a default row and logs an error, and an empty grid exports one default row.
 */
using System.Linq;
using Microsoft.Extensions.Logging;
using Sellerix.Example;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class DynamicGridTests {

        private readonly TestLogger _log = new TestLogger();

        private readonly MemoryStorageInstance _instance;

        /// <summary>
        /// xUnit builds the class for each test, so every test starts with an empty store.
        /// </summary>
        public DynamicGridTests() => _instance = new MemoryStorageInstance("EN", _log);

        /// <summary>
        /// Quantities 1 and 10 cost 480 and 300 in SavePrices.
        /// </summary>
        private PriceGrid SavePrices() => Program.SavePrices(_instance, new StorageKey(2L), new short[] { 1, 10 }, _log);

        [Fact]
        public void Rows_AreReadThroughTheSavedKeys() {
            // Reads the grid back from its stored bytes, not from the saved object, so the round
            // trip is covered.
            var grid = _instance.Get<PriceGrid>(SavePrices().SK, 1);

            Assert.Equal(2, grid.Count);
            Assert.Equal(new short[] { 1, 10 }, grid.Keys);
            Assert.True(grid.ContainsInnerKey(10));
            Assert.Equal(300, grid.Get((short)10).Price);
            Assert.Equal(480, ((PriceRow)grid.Get(1L)).Price);
            Assert.Equal(300, grid.Get("10").Price);
            Assert.Equal(new[] { 300, 480 }, grid.Get(new short[] { 1, 10 }).Select(row => row.Price).OrderBy(p => p));
            Assert.True(grid.TryGet(1, out var first));
            Assert.Equal(480, first.Price);

            grid.PreLoadWithLocalized("EN", "DE");

            Assert.Equal(300, grid.Values[10].Price);
            Assert.Equal(2, grid.BaseValues.Count);
        }

        [Fact]
        public void TrySetKeys_IsFalseForTheSameKeys() {
            var grid = SavePrices();

            Assert.False(grid.TrySetKeys(new short[] { 1, 10 }.Select(k => (IStorageKey)grid.GetInnerStorageKey(k))));
            Assert.True(grid.TrySetKeys(new[] { grid.GetInnerStorageKey(1) }));
        }

        [Fact]
        public void UnknownKey_GivesTheDefaultRow() {
            var grid = SavePrices();

            // 7 is not a key, so Price is the default 0.
            Assert.Equal(0, grid.Get((short)7).Price);
            Assert.Contains(LogLevel.Error, _log.Levels);
            Assert.False(grid.TryGet(7, out _));
        }

        [Fact]
        public void EmptyGrid_ExportsOneDefaultRow() {
            var grid = new PriceGrid();
            grid.Init(new StorageKey(2L), 1, _instance, _log);

            var export = Assert.Single(grid.GetExportGroupData());

            Assert.Equal("1", export.Key);
            // Currency is "", the string data type's default.
            Assert.Equal("", ((PriceRow)Assert.Single(export.Value).Value).Currency);
        }
    }
}
