/*
 * Tuple-keyed price grid with grid key 4, used by the multi-key tests.
 */
using Sellerix.Example;
using Sellerix.Storage.Items.Grids;

namespace Sellerix.Tests {
    public class PairGrid : TupleGSI<(byte, short), PriceRow> {

        public override byte GridKey => 4;
    }
}
