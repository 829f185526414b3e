/*
 * Shared logic for arrays and lists: one element data type, resolved once, writes, reads and
 * parses every element, and subclasses only build the sequence in Create.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sellerix.ByteParser.DataTypes.Generic {
    /// <summary>
    /// An int count, then each element. Size is the count's; text is the elements joined by ';',
    /// and empty text is an empty sequence.
    /// </summary>
    public abstract class SequenceDataType<TSequence, T> : BaseDataType<TSequence> where TSequence : class, IEnumerable<T> {

        private readonly BaseDataType<T> _element = BaseLibrary.GetValue<T>();

        protected abstract TSequence Create(IEnumerable<T> elements);

        public override byte Size => sizeof(int);

        public override object GetDefaultObject => Create(Enumerable.Empty<T>());

        /// <summary>
        /// A null on either side, even on both, counts as changed; otherwise elements are compared
        /// with Equals.
        /// </summary>
        public override bool IsObjectsChanged(object oldObject, object newObject) =>
            !(oldObject is TSequence oldSequence && newObject is TSequence newSequence && oldSequence.SequenceEqual(newSequence));

        public override void WriteData(BinaryWriter writer, TSequence data) {
            // Enumerates once, so the written count matches the elements written.
            var elements = data.ToList();
            writer.Write(elements.Count);

            foreach (var element in elements)
                _element.WriteData(writer, element);
        }

        /// <summary>
        /// ToList forces every read now, in order, before the reader moves on.
        /// </summary>
        protected override TSequence Read(BinaryReader reader) =>
            Create(Enumerable.Range(0, reader.ReadInt32()).Select(_ => (T)_element.ToObject(reader)).ToList());

        /// <summary>
        /// "1;2" gives two elements; without the empty check, "" would parse as one element.
        /// </summary>
        public override TSequence CustomParse(string value) =>
            Create(value.Length == 0 ? Enumerable.Empty<T>() : value.Split(';').Select(_element.CustomParse));
    }
}
