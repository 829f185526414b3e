/*
 * Rebuilds the array from the elements that SequenceDataType reads or parses.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sellerix.ByteParser.DataTypes.Generic {
    public class ArrayDataType<T> : SequenceDataType<T[], T> {

        protected override T[] Create(IEnumerable<T> elements) => elements.ToArray();
    }
}
