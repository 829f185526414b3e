/*
 * Checks grids keyed by several values: a (byte, short) tuple and the Slot struct. A shared helper
 * saves one price row per key, registers the keys, then saves and reloads the grid. The tests read
 * rows back by key, by key text and by a packed number.
 */
using System.Linq;
using Sellerix.Example;
using Sellerix.Storage.Items;
using Sellerix.Storage.Items.Grids;
using Xunit;

namespace Sellerix.Tests {
    public class MultiKeyGridTests {

        private readonly MemoryStorageInstance _instance = new MemoryStorageInstance("EN", new TestLogger());

        /// <summary>
        /// Saves a row of price 10, 20... per key, sets the keys twice and loads the grid back.
        /// </summary>
        private TGrid SaveAndLoad<TKey, TGrid>(params TKey[] keys) where TKey : struct where TGrid : MultiKeyDynamicGSI<TKey, PriceRow>, new() {
            var grid = new TGrid();
            grid.Init(new StorageKey(6L), 1, _instance, new TestLogger());
            // Price is ten times the key's position plus one, so the first key gets 10 and the
            // second 20.
            for (var i = 0; i < keys.Length; i++)
                Program.SaveRow(_instance, grid.GetInnerStorageKey(keys[i]), (i + 1) * 10, new TestLogger());

            // The first TrySetKeys changes the key set and returns true; the same keys again
            // change nothing and return false.
            Assert.True(grid.TrySetKeys(keys.Select(k => grid.GetInnerStorageKey(k))));
            Assert.False(grid.TrySetKeys(keys.Select(k => grid.GetInnerStorageKey(k))));
            // Only the saved grid is reloaded below, so the key list checked next comes from
            // storage, not from this instance.
            _instance.Save(grid);

            var loaded = _instance.Get<TGrid>(grid.SK, 1);
            Assert.Equal(keys, loaded.Keys);
            return loaded;
        }

        [Fact]
        public void TupleKeys_AreReadByKeyTextAndNumber() {
            var grid = SaveAndLoad<(byte, short), PairGrid>((1, 2), (3, 4));

            Assert.Equal(2, grid.InnerGridPrimaryKeyLength);
            Assert.Equal(10, grid.Get(((byte)1, (short)2)).Price);
            Assert.Equal(20, grid.Get("(3, 4)").Price);
            // The parts are packed low byte first: 3 + 4 * 256 = 1027 selects the key (3, 4).
            Assert.Equal(20, ((PriceRow)grid.Get(3 + 4 * 256L)).Price);
        }

        [Fact]
        public void DtoKeys_AreReadByKeyTextAndNumber() {
            var grid = SaveAndLoad<Slot, SlotGrid>(new Slot { Shelf = 1, Place = 2 }, new Slot { Shelf = 3, Place = 300 });

            Assert.Equal(2, grid.InnerGridPrimaryKeyLength);
            Assert.Equal(10, grid.Get(new Slot { Shelf = 1, Place = 2 }).Price);
            Assert.Equal(20, grid.Get("3, 300").Price);
            // Likewise 1 + 2 * 256 = 513 selects Slot (1, 2), and the key text is the values
            // joined by ", ".
            Assert.Equal(10, ((PriceRow)grid.Get(1 + 2 * 256L)).Price);
        }
    }
}
