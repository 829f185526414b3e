/*
 * Rebuilds a List from the elements that SequenceDataType reads or parses.
 */
using System.Collections.Generic;

namespace Sellerix.ByteParser.DataTypes.Generic {
    public class ListDataType<T> : SequenceDataType<List<T>, T> {

        protected override List<T> Create(IEnumerable<T> elements) => new List<T>(elements);
    }
}
