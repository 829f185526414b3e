/*
 * Enum-keyed price grid with grid key 3; Shade.None is left out of its keys.
 */
using System.Collections.Generic;
using Sellerix.Example;
using Sellerix.Storage.Items.Grids;

namespace Sellerix.Tests {
    public class ShadeGrid : EnumKeyGSI<Shade, PriceRow> {

        public override byte GridKey => 3;

        protected override HashSet<Shade> ExcludeInnerKeys => new HashSet<Shade> { Shade.None };
    }
}
