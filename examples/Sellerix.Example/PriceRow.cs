using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Items.Grids;

namespace Sellerix.Example {
    /// <summary>
    /// The caller's grid row: a price and its currency.
    /// </summary>
    public class PriceRow : GridRowStorageItem {

        [Data(Desc = "Price", Index = 0)]
        public int Price => Get<int>(0);

        [Data(Desc = "Currency", Index = 1)]
        public string Currency => Get<string>(1);
    }
}
