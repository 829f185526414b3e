using Sellerix.Storage.Items.Grids;

namespace Sellerix.Example {
    /// <summary>
    /// The caller's dynamic grid: prices by a short key, such as a quantity.
    /// </summary>
    public class PriceGrid : ShortDynamicGSI<PriceRow> {

        public override byte GridKey => 1;
    }
}
