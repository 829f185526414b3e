/*
 * Checks a count grid whose keys run from 1 up to its count. The count survives a save and reload,
 * rows are read by byte key, and lowering the count stops at zero.
 */
using Sellerix.Example;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class StaticGridTests {

        private readonly MemoryStorageInstance _instance = new MemoryStorageInstance("EN", new TestLogger());

        private CountGrid NewGrid() {
            var grid = new CountGrid();
            grid.Init(new StorageKey(3L), 1, _instance, new TestLogger());
            return grid;
        }

        [Fact]
        public void Count_GivesTheKeysAndSurvivesReload() {
            var grid = NewGrid();
            // A count of 3 gives the keys 1, 2 and 3, so LastKey equals the count.
            grid.ChangeCount(3);
            _instance.Save(grid);

            var loaded = _instance.Get<CountGrid>(grid.SK, 1);
            Program.SaveRow(_instance, loaded.GetInnerStorageKey(2), 70, new TestLogger());

            Assert.Equal(3, loaded.Count);
            Assert.Equal(3, loaded.LastKey);
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.Keys);
            Assert.Equal(70, loaded.Get((byte)2).Price);
        }

        [Fact]
        public void ChangeCount_NeverGoesBelowZero() {
            var grid = NewGrid();
            grid.ChangeCount(2);
            // 2 - 5 would be -3, but the count stays at 0 and no keys remain.
            grid.ChangeCount(-5);

            Assert.Equal(0, grid.Count);
            Assert.Empty(grid.Keys);
        }
    }
}
