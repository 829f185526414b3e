/*
 * Price grid keyed by the Slot struct, with grid key 5.
 */
using Sellerix.Example;
using Sellerix.Storage.Items.Grids;

namespace Sellerix.Tests {
    public class SlotGrid : DtoDynamicGSI<Slot, PriceRow> {

        public override byte GridKey => 5;
    }
}
