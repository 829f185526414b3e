/*
 * Checks an enum-keyed grid of price rows. Rows saved under each member's inner storage key are
 * read back by enum value, by member name and by number, and the number zero parses to the
 * excluded first member.
 */
using Sellerix.Example;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class EnumGridTests {

        [Fact]
        public void Rows_AreReadByValueNameAndNumber() {
            var instance = new MemoryStorageInstance("EN", new TestLogger());
            var grid = new ShadeGrid();
            grid.Init(new StorageKey(4L), 1, instance, new TestLogger());
            // Price is ten times the member's number, so Red, Green and Blue get 10, 20 and 30,
            // and Get(3L) reaches Blue.
            foreach (var shade in grid.Keys)
                Program.SaveRow(instance, grid.GetInnerStorageKey(shade), (int)shade * 10, new TestLogger());

            Assert.Equal(new[] { Shade.Red, Shade.Green, Shade.Blue }, grid.Keys);
            Assert.Equal(10, grid.Get(Shade.Red).Price);
            Assert.Equal(20, grid.Get("Green").Price);
            Assert.Equal(30, ((PriceRow)grid.Get(3L)).Price);
        }

        [Fact]
        public void NumberZero_ParsesToTheExcludedFirstMember() {
            var grid = new ShadeGrid();

            Assert.Equal(Shade.None, grid.Parse(0L));
            Assert.False(grid.ContainsInnerKey(Shade.None));
        }
    }
}
